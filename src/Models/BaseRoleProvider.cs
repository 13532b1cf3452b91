/*
 * Answers ASP.NET role checks from the database. Each lookup opens its own BaseContext and returns
 * the RoleStaff of every Passport row whose LoginStaff equals the user name. IsUserInRole searches
 * that array. Managing roles or listing their members throws NotSupportedException.
 */
namespace GalleTra.Models
{
    using System;
    using System.Linq;
    using System.Web.Security;

    // Роли пользователя: RoleStaff его учётной записи (Passport) по логину
    public class BaseRoleProvider : RoleProvider
    {
        public override string[] GetRolesForUser(string username)
        {
            using (BaseContext server = new BaseContext())
            {
                // ToArray runs the query before the context is disposed. Several rows with one
                // login give several roles, and an unknown login gives an empty array.
                return server.Passport.Where(e => e.LoginStaff == username).Select(e => e.RoleStaff).ToArray();
            }
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            // The match is case-sensitive, so roles {"Admin"} with "admin" returns false.
            return GetRolesForUser(username).Contains(roleName);
        }

        public override string ApplicationName { get; set; }
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override void CreateRole(string roleName) => throw new NotSupportedException();
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => throw new NotSupportedException();
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) => throw new NotSupportedException();
        public override string[] GetAllRoles() => throw new NotSupportedException();
        public override string[] GetUsersInRole(string roleName) => throw new NotSupportedException();
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override bool RoleExists(string roleName) => throw new NotSupportedException();
    }
}

/*
 * Seeds the database with a first administrator account when the Passport table is empty. It adds
 * the Default company and staff record only if they are missing. SecureController.Default calls it
 * on each visit to the login page, so the seeding runs before any sign-in.
 */
using GalleTra.Models;
using System;
using System.Configuration;
using System.Linq;

namespace GalleTra.Controllers
{
    public static class DefaultOptions
    {

        //Опеределение базового контекста
        public static BaseContext getModelContext()
        {
            return new BaseContext();
        }
        // Фоматирование базы
        public static void CreateStructure()
        {
            // A separate context that is disposed at the end, so nothing added here stays tracked
            // by the controllers' contexts.
            BaseContext tempBase = getModelContext();
            // первое добавление
            if (tempBase.Passport.ToList().Count <= 0)
            {
                Company tempCompany = new Company();
                Staff tempStaff = new Staff();
                Passport tempPassport = new Passport();
                tempCompany.NameCompany = "Default";
                tempCompany.AddressCompany = "Default";
                tempStaff.NameStaff = "Default";
                tempStaff.NameCompany = "Default";
                tempStaff.ContractStatus = "Ещё не заключен";
                tempPassport.NameStaff = "Default";
                tempPassport.LoginStaff = ConfigurationManager.AppSettings["DefaultLogin"];
                // The password is built as name + login + configured password before processing,
                // the same order SecureStatus uses, so the seeded account signs in with the
                // DefaultLogin and DefaultPassword settings.
                tempPassport.PasswordStaff = Algoritm.getSecuretyPassword(tempPassport.NameStaff + tempPassport.LoginStaff + ConfigurationManager.AppSettings["DefaultPassword"]);
                tempPassport.RoleStaff = "Администратор";
                // компания и сотрудник могли остаться после удаления всех учётных записей
                if (tempBase.Company.Find(tempCompany.NameCompany) == null)
                    tempBase.Entry(tempCompany).State = System.Data.Entity.EntityState.Added;
                // Find looks up by key value, here the name, so a rerun after all accounts are
                // deleted does not insert duplicates.
                if (tempBase.Staff.Find(tempStaff.NameStaff) == null)
                    tempBase.Entry(tempStaff).State = System.Data.Entity.EntityState.Added;
                tempBase.Entry(tempPassport).State = System.Data.Entity.EntityState.Added;
                // One SaveChanges commits every entity added above together.
                tempBase.SaveChanges();
            }
            tempBase.Dispose();
        }

    }
}

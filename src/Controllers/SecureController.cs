using GalleTra.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace GalleTra.Controllers
{
    /// <summary>
    /// Anonymous access is required here, otherwise nobody could reach the login form.
    /// </summary>
    [AllowAnonymous]
    public class SecureController : Controller
    {
        BaseContext server = new BaseContext(); // создание соединения

        // GET: /Secure/
        [HttpGet]
        public ActionResult Default()
        {
            // Opening the login page always ends the current session.
            FormsAuthentication.SignOut(); // выход из системы 
            // Each visit to the login page reseeds the default administrator if no accounts exist.
            DefaultOptions.CreateStructure(); // форматирование базы данных и выставление дефолтных значений
            return View();
        }

        // POST: /Secure/
        [HttpPost]
        public ActionResult SecureStatus(string loginStaff, string passwordStaff)
        {
            // First throws when no account has this login; the catch shows the same message as a
            // wrong password, so both cases look identical.
            try
            {
                // вытаскиваем данные из базы если они есть
                Passport tempPassport = server.Passport.Where(e => e.LoginStaff == loginStaff).First();
                if (tempPassport != null)
                {
                    // The hash is rebuilt from the stored name and login plus the entered
                    // password, in the same order as at creation.
                    passwordStaff = Algoritm.getSecuretyPassword(tempPassport.NameStaff + tempPassport.LoginStaff + passwordStaff);
                    // проверяем правильность введённого
                    if (tempPassport.LoginStaff == loginStaff && tempPassport.PasswordStaff == passwordStaff)
                    {
                        ViewBag.erroreLogin = null; // сбрасываем
                        string[] roles = Roles.GetRolesForUser(tempPassport.LoginStaff);
                        // false gives a non-persistent cookie that does not outlive the browser
                        // session.
                        FormsAuthentication.SetAuthCookie(tempPassport.LoginStaff, false);
                        return RedirectToAction("Default", "Default");
                    }
                    else
                    {
                        // если есть, то форма не сохраняется
                        ViewBag.erroreLogin = "Неправильный логин или пароль!";
                        // запретить выгружать формы в случае неправильного логина
                        FormsAuthentication.SignOut();
                        return View("Default");
                    }
                }
            }
            catch
            {
                ViewBag.erroreLogin = "Неправильный логин или пароль!";
                // запретить выгружать формы в случае неправильного логина
                FormsAuthentication.SignOut();
                return View("Default");
            }

            FormsAuthentication.SignOut(); // не обработанная сессия
            return RedirectToAction("Default", "Secure");
        }
        // Override
        protected override void Dispose(bool disposing)
        {
            server.Dispose();
            base.Dispose(disposing);
        }
    }
}

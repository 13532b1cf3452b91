/*
 * Administrator pages for login accounts stored as Passport rows. Default lists them.
 * ClickButtonList reads which list button was pressed and returns the Create, Edit or Delete form,
 * filled with drop-down data. The matching Submit action then inserts, updates or removes the row
 * and redirects back to the list. One BaseContext per controller instance serves these actions and
 * is released in Dispose. Create and Edit store a password only after passing it through
 * Algoritm.getSecuretyPassword, with the name and login placed in front.
 */
using GalleTra.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
namespace GalleTra.Controllers
{
    public class PassportController : Controller
    {
        /// <summary>
        /// Shared by all actions of this controller instance and disposed together with it.
        /// </summary>
        BaseContext server = new BaseContext(); // создание соединения

        [HttpGet]// для вывода данных 
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult Default()
        {
            // Null-conditional access, so the view receives a null model if the Passport set is
            // null.
            return View(server.Passport?.ToList());
        }
        // Для чтения данных
        [HttpPost]// для считывания 
        [Authorize(Roles = "Администратор")]
        public ActionResult ClickButtonList()
        {
            // Only the first posted form key is read. It is expected to be the pressed button's
            // name, written as action:id, for example "edit:5".
            string action = Request.Form.Keys[0].ToString(); //  читаю код из формы для панели браузера
            string[] checkAction = action.Split(':');  // первое что считаем, а затем значение
            // The id is parsed for every action, create included. The key therefore needs an
            // integer after the colon: "edit:5" gives 5, while a missing colon or a non-number
            // throws.
            int id = Int32.Parse(checkAction[1]);
            if (checkAction[0] == "create") // добавление
            {
                List<string> nameStaff = new List<string>();
                foreach (Staff value in server.Staff)
                    nameStaff.Add(value.NameStaff);
                ViewBag.nameStaff = new SelectList(nameStaff);
                ViewBag.roleStaff = new SelectList(new string[] { "Гость", "Сотрудник", "Администратор" });
                return View("Create");
            }

            else if (checkAction[0] == "edit") // обновление
            {

                // First throws if no row has this id.
                Passport passport = server.Passport.Where(e => e.Id == id).First();
                List<string> nameCompany = new List<string>();
                foreach (Company value in server.Company)
                    nameCompany.Add(value.NameCompany);

                List<string> nameStaff = new List<string>();
                foreach (Staff value in server.Staff)
                    nameStaff.Add(value.NameStaff);
                ViewBag.nameStaff = new SelectList(nameStaff);
                ViewBag.roleStaff = new SelectList(new string[] { "Гость", "Сотрудник", "Администратор" });
                return View("Edit", passport);
            }
            else if (checkAction[0] == "delete") // удаление 
            {
                Passport passport = server.Passport.Where(e => e.Id == id).First();
                List<string> nameCompany = new List<string>();
                foreach (Company value in server.Company)
                    nameCompany.Add(value.NameCompany);


                List<string> nameStaff = new List<string>();
                foreach (Staff value in server.Staff)
                    nameStaff.Add(value.NameStaff);
                ViewBag.nameStaff = new SelectList(nameStaff);
                ViewBag.roleStaff = new SelectList(new string[] { "Гость", "Сотрудник", "Администратор" });
                return View("Delete", passport);
            }
            // An unrecognised prefix renders the view named after this action, with no model.
            return View();
        }

        // Для добавления
        [ChildActionOnly]
        [Authorize(Roles = "Администратор")]
        public ActionResult Create()
        {
            // ChildActionOnly blocks direct URL requests. The form is normally reached through
            // View("Create") in ClickButtonList.
            return View();
        }
        [HttpPost]
        [Authorize(Roles = "Администратор")]
        public ActionResult CreateSubmit(string selectedButton, Passport passport)
        {
            // Any other button value, such as cancel, leaves the database untouched and goes back
            // to the list.
            if (selectedButton == "Сохранить")
            {
                // Проверка данных
                ViewBag.ErrorMessage = "";
                // Проверяем на пустоту главные данные
                if (passport.NameStaff != null && passport.LoginStaff != null && passport.PasswordStaff != null && passport.RoleStaff != null)
                {

                    // Name and login are put before the typed password in the same order as
                    // SecureStatus and CreateStructure. Changing this order would stop existing
                    // accounts from signing in.
                    passport.PasswordStaff = Algoritm.getSecuretyPassword(passport.NameStaff + passport.LoginStaff + passport.PasswordStaff);
                    server.Entry(passport).State = EntityState.Added;
                    server.SaveChanges();
                    return RedirectToAction("Default", "Passport");
                }
                else
                {
                    ViewBag.ErrorMessage = "Для успешного сохранения формы все поля должны быть заполнены!";
                    // ViewBag does not survive between requests, so the drop-downs are rebuilt.
                    // The posted passport is passed back so the entered values stay in the form.
                    ViewBag.nameStaff = new SelectList(server.Staff.Select(e => e.NameStaff).ToList());
                    ViewBag.roleStaff = new SelectList(new string[] { "Гость", "Сотрудник", "Администратор" });
                    return View("Create", passport);
                }
            }
            else
                return RedirectToAction("Default", "Passport");
        }

        // Для обновления
        [ChildActionOnly]
        [Authorize(Roles = "Администратор")]
        public ActionResult Edit()
        {
            return View();
        }
        [HttpPost]
        [Authorize(Roles = "Администратор")]
        public ActionResult EditSubmit(string selectedButton, Passport passport)
        {
            if (selectedButton == "Сохранить")
            {
                // Проверка данных
                ViewBag.ErrorMessage = "";
                // Проверяем на пустоту главные данные
                if (passport.NameStaff != null && passport.LoginStaff != null && passport.PasswordStaff != null && passport.RoleStaff != null)
                {
                    // Uses the same derivation as CreateSubmit, taken from the name, login and
                    // password just submitted. The stored value therefore follows whatever the
                    // form sends.
                    passport.PasswordStaff = Algoritm.getSecuretyPassword(passport.NameStaff + passport.LoginStaff + passport.PasswordStaff);
                    // Modified writes every property to the row matching the posted Id.
                    server.Entry(passport).State = EntityState.Modified;
                    server.SaveChanges();
                    return RedirectToAction("Default", "Passport");
                }
                else
                {
                    ViewBag.ErrorMessage = "Для успешного сохранения формы все поля должны быть заполнены!";
                    ViewBag.nameStaff = new SelectList(server.Staff.Select(e => e.NameStaff).ToList());
                    ViewBag.roleStaff = new SelectList(new string[] { "Гость", "Сотрудник", "Администратор" });
                    return View("Edit", passport);
                }
            }
            else
                return RedirectToAction("Default", "Passport");



        }

        // Для удаления
        [ChildActionOnly]
        [Authorize(Roles = "Администратор")]
        public ActionResult Delete()
        {
            return View();
        }
        [HttpPost]
        [Authorize(Roles = "Администратор")]
        public ActionResult DeleteSubmit(string selectedButton, Passport passport)
        {
            if (selectedButton == "Удалить")
            {
                // The row is reloaded by the posted Id, which is the only field of the posted
                // model used here. First throws if the row no longer exists.
                Passport tempPassport = server.Passport.Where(e => e.Id == passport.Id).First();
                server.Entry(tempPassport).State = EntityState.Deleted;
                server.SaveChanges();
                return RedirectToAction("Default", "Passport");
            }
            else
                return RedirectToAction("Default", "Passport");
        }

        // Override
        protected override void Dispose(bool disposing)
        {
            // The context is released before the base controller is disposed.
            server.Dispose();
            base.Dispose(disposing);
        }

    }
}

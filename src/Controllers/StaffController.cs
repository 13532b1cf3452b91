/*
 * Lists staff records and handles creating, editing and deleting them through one form post whose
 * first key has the shape "action:id". That post opens the matching form, with company names and
 * contract statuses supplied through ViewBag. Each submit action checks the caption of the clicked
 * button. On a match it marks the bound entity as Added, Modified or Deleted on the shared
 * context, saves, and redirects to Default. Any other button redirects without saving. One
 * BaseContext per controller instance serves every query and is disposed together with the
 * controller.
 */
using GalleTra.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace GalleTra.Controllers
{
    public class StaffController : Controller
    {
        /// <summary>
        /// Shared by all actions of this controller instance and released in Dispose.
        /// </summary>
        BaseContext server = new BaseContext();

        [HttpGet]
        [Authorize(Roles = "Гость, Сотрудник, Администратор")]
        public ActionResult Default()
        {
            // If the Staff set is null, the null-conditional passes a null model to the view
            // instead of throwing.
            return View(server.Staff?.ToList());
        }

        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult ClickButtonList()
        {
            // Only the first posted form key is read, so the form must post one named button whose
            // name carries the command. For example, "edit:7" gives whatDo "edit" and id 7, and
            // any further keys are ignored.
            string key = Request.Form.Keys[0].ToString();
            string[] parts = key.Split(':');
            string whatDo = parts[0];
            // A key with no colon fails on parts[1], and a non-numeric id makes int.Parse throw. A
            // create button therefore still needs a numeric id part such as "create:0", although
            // that branch never uses it.
            int id = int.Parse(parts[1]);
            switch (whatDo)
            {
                case "create":
                    {
                        List<string> companies = new List<string>();
                        // Enumerating the set queries the database, and the company names become
                        // the options of the company dropdown.
                        foreach (Company company in server.Company)
                        {
                            companies.Add(company.NameCompany);
                        }
                        // These fixed status choices are repeated in every branch and in both
                        // submit error paths, so all copies must change together.
                        List<string> statuses = new List<string>
                        {
                            "Ещё не заключен",
                            "Заключен",
                            "Расторгнут"
                        };
                        ViewBag.NameCompany = new SelectList(companies);
                        ViewBag.ContractStatus = new SelectList(statuses);
                        return View("Create");
                    }
                case "edit":
                    {
                        // First throws if no Staff row has this id.
                        Staff staff = server.Staff.Where(e => e.Id == id).First();
                        List<string> companies = new List<string>();
                        foreach (Company company in server.Company)
                        {
                            companies.Add(company.NameCompany);
                        }
                        List<string> statuses = new List<string>
                        {
                            "Ещё не заключен",
                            "Заключен",
                            "Расторгнут"
                        };
                        ViewBag.NameCompany = new SelectList(companies);
                        ViewBag.ContractStatus = new SelectList(statuses);
                        return View("Edit", staff);
                    }
                case "delete":
                    {
                        // The delete form receives the same dropdown lists as the edit form, so it
                        // can render the same fields.
                        Staff staff = server.Staff.Where(e => e.Id == id).First();
                        List<string> companies = new List<string>();
                        foreach (Company company in server.Company)
                        {
                            companies.Add(company.NameCompany);
                        }
                        List<string> statuses = new List<string>
                        {
                            "Ещё не заключен",
                            "Заключен",
                            "Расторгнут"
                        };
                        ViewBag.NameCompany = new SelectList(companies);
                        ViewBag.ContractStatus = new SelectList(statuses);
                        return View("Delete", staff);
                    }
                default:
                    // An unknown command renders the view named after this action.
                    return View();
            }
        }
        
        // ********************************************************** //
        // ТАБЛИЦА "Staff"
        // CREATE
        // ********************************************************** //
        [ChildActionOnly]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult Create()
        {
            // ChildActionOnly blocks direct requests; the form page is reached through
            // ClickButtonList returning View("Create").
            return View();
        }
        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult CreateSubmit(string selectedButton, Staff staff)
        {
            // The posted submit button's value binds to selectedButton. Only the save caption
            // persists; any other value, including null, returns to the list.
            if (selectedButton == "Сохранить")
            {
                ViewBag.ErrorMessage = "";                
                // MVC binds empty text inputs as null by default, so a blank field in any of these
                // three fails the check.
                if ((staff.NameCompany != null) && (staff.NameStaff != null) && (staff.ContractStatus != null))
                { 
                    // Marking the bound object Added makes SaveChanges insert it as a new row.
                    server.Entry(staff).State = System.Data.Entity.EntityState.Added;
                    server.SaveChanges();
                    return RedirectToAction("Default", "Staff");
                }
                else
                {
                    ViewBag.ErrorMessage = "Для успешного сохранения формы все поля должны быть заполнены!";
                    // ViewBag does not survive between requests, so the lists are rebuilt before
                    // the form is shown again with the posted values and the error message.
                    ViewBag.NameCompany = new SelectList(server.Company.Select(e => e.NameCompany).ToList());
                    ViewBag.ContractStatus = new SelectList(new string[] { "Ещё не заключен", "Заключен", "Расторгнут" });
                    return View("Create", staff);
                }
            }
            else
            {
                return RedirectToAction("Default", "Staff");
            }
        }
        // ********************************************************** //
        // ТАБЛИЦА "Staff"
        // EDIT
        // ********************************************************** //
        [ChildActionOnly]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult Edit()
        {
            return View();
        }
        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult EditSubmit(string selectedButton, Staff staff)
        {
            if (selectedButton == "Сохранить")
            {
                ViewBag.ErrorMessage = "";                
                if ((staff.NameCompany != null) && (staff.NameStaff != null) && (staff.ContractStatus != null))
                {
                    // Marking the object Modified makes SaveChanges update every mapped column of
                    // the row with the posted Id, using the bound values.
                    server.Entry(staff).State = System.Data.Entity.EntityState.Modified;
                    server.SaveChanges();
                    return RedirectToAction("Default", "Staff");
                }
                else
                {
                    ViewBag.ErrorMessage = "Для успешного сохранения формы все поля должны быть заполнены!";
                    ViewBag.NameCompany = new SelectList(server.Company.Select(e => e.NameCompany).ToList());
                    ViewBag.ContractStatus = new SelectList(new string[] { "Ещё не заключен", "Заключен", "Расторгнут" });
                    return View("Edit", staff);
                }
            }
            else
            {
                return RedirectToAction("Default", "Staff");
            }
        }
        // ********************************************************** //
        // ТАБЛИЦА "Staff"
        // DELETE
        // ********************************************************** //
        [ChildActionOnly]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult Delete()
        {
            return View();
        }
        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult DeleteSubmit(string selectedButton, Staff staff)
        {
            if (selectedButton == "Удалить")
            {
                // The row is reloaded by the posted Id instead of attaching the posted object;
                // First throws if that row no longer exists.
                Staff staffToDelete = server.Staff.Where(e => e.Id == staff.Id).First();
                server.Entry(staffToDelete).State = System.Data.Entity.EntityState.Deleted;
                server.SaveChanges();
                return RedirectToAction("Default", "Staff");
            }
            else
            {
                return RedirectToAction("Default", "Staff");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the context before the base controller's own cleanup.
            server.Dispose();
            base.Dispose(disposing);
        }
    }
}

/*
 * Lists companies and runs their create, edit and delete forms over one database context. The list
 * posts a button whose name encodes an action and an id. ClickButtonList decodes that name and
 * renders the matching form, whose Submit action sets the entity state, saves and redirects back
 * to the list.
 */
using System.Linq;
using System.Web.Mvc;
using GalleTra.Models;

namespace GalleTra.Controllers
{
    public class CompanyController : Controller
    {
        [HttpGet]
        [Authorize(Roles = "Гость, Сотрудник, Администратор")]
        public ActionResult Default()
        {
            return View(server.Company?.ToList());
        }

        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult ClickButtonList()
        {
            // Only the first posted key is read, so the pressed button's name must come first,
            // shaped as action:id.
            var value = Request.Form.Keys[0].ToString();
            
            var col = value.Split(':');

            var whatDo = col[0];
            // col[1] is parsed for every action, so create also needs a number; "edit:5" gives
            // whatDo "edit" and id 5.
            var id = int.Parse(col[1]);

            switch (whatDo)
            {
                case "create":
                    return View("Create");

                case "edit":
                    // Edit and Delete are child-only, so their views are rendered from here with
                    // the loaded entity.
                    var toEdit = server.Company.Where(e => e.Id == id).First();
                    return View("Edit", toEdit);

                case "delete":
                    var toDelete = server.Company.Where(e => e.Id == id).First();
                    return View("Delete", toDelete);
            }

            // An unknown action word renders the view named after this action.
            return View();
        }

        [HttpGet]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult CreateSubmit(string selectedButton, Company company)
        {
            if (selectedButton == "Сохранить")
            {
                try
                {
                    // Id comes from the database, so the form must fill NameCompany, which is the
                    // key.
                    server.Entry(company).State = System.Data.Entity.EntityState.Added;
                    server.SaveChanges();
                    return RedirectToAction("Default", "Company");
                }
                catch
                {
                    return View("Errore");
                }
            }
            else
            {
                return RedirectToAction("Default", "Company");
            }
        }

        [ChildActionOnly]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult Edit()
        {
            return View();
        }

        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult EditSubmit(string selectedButton, Company company)
        {
            if (selectedButton == "Сохранить")
            {
                try
                {
                    // The posted object is matched on NameCompany, and all its mapped columns are
                    // overwritten with the form values.
                    server.Entry(company).State = System.Data.Entity.EntityState.Modified;
                    server.SaveChanges();
                    return RedirectToAction("Default", "Company");
                }
                catch
                {
                    return View("Errore");
                }
            }
            else
            {
                return RedirectToAction("Default", "Company");
            }
        }

        [ChildActionOnly]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult Delete()
        {
            return View();
        }

        [HttpPost]
        [Authorize(Roles = "Сотрудник, Администратор")]
        public ActionResult DeleteSubmit(string selectedButton, Company company)
        {
            if (selectedButton == "Удалить")
            {
                // Deleting needs only the key, so the form must post NameCompany.
                server.Entry(company).State = System.Data.Entity.EntityState.Deleted;
                server.SaveChanges();
                return RedirectToAction("Default", "Company");
            }
            else
            {
                return RedirectToAction("Default", "Company");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The context belongs to this controller instance and is released with it.
            server.Dispose();
            base.Dispose(disposing);
        }

        private BaseContext server = new BaseContext();
    }
}

/*
 * Shows the default view to any user in one of the three listed roles.
 */
using System.Web.Mvc;

namespace GalleTra.Controllers
{
    [Authorize(Roles = "Гость, Сотрудник, Администратор")]
    public class DefaultController : Controller
    {
        [HttpGet]
        public ActionResult Default()
        {
            return View();
        }
    }
}

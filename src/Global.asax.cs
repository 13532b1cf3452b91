/*
 * Registers the application's URL routes in the global route table when the web application
 * starts.
 */
using System.Web.Routing;

namespace GalleTra
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}

/*
 * Registers a single route made of a controller and an action, defaulting to Secure/Default. Paths
 * with a third segment match no route.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace GalleTra
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}",
                defaults: new { controller = "Secure", action = "Default"}
            );
        }
    }
}

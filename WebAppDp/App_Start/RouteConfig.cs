/*
 * Registers MVC routes: requests for .axd handler resources skip routing, and only routes declared
 * by attributes are mapped.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebAppDp
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapMvcAttributeRoutes();
        }
    }
}

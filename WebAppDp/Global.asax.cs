/*
 * On startup, registers MVC areas and then the routes in the global route table.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebAppDp
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {

            AreaRegistration.RegisterAllAreas();
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}

/*
 * Serves the site root, rendering the Main view with the title "Home Page".
 */
using System.Web.Mvc;
namespace WebAppDp.Controllers
{
    [RoutePrefix("")]
    public class HomeController : Controller
    {
        [Route()]
        public ActionResult Index()
        {
            ViewBag.Title = "Home Page";
            return View("Main");
        }
    }
}

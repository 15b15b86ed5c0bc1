/*
 * Runs once when the application starts: it registers the Web API configuration, global filters
 * and MVC routes, then creates the CustomerContact table if it is absent.
 */
using newwwww.Models;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace newwwww
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            using (var de = new Database1Entities3())
            {
                // The statement uses SQLite syntax, and IF NOT EXISTS makes each restart leave an
                // existing table and its rows as they are.
                de.Database.ExecuteSqlCommand("CREATE TABLE IF NOT EXISTS CustomerContact (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Email TEXT, Phone TEXT, Company TEXT, PassWord TEXT, Address TEXT)");
            }
        }
    }
}

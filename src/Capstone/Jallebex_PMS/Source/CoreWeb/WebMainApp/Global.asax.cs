using EVROTRA.JALLEBEX.PMS.BAL;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebMainApp
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            // Splitting on ';' means no statement may hold a semicolon inside a string or body.
            // All statements run on every start, so each must be rerunnable.
            foreach (string sql in File.ReadAllText(Server.MapPath("~/App_Data/schema.sql")).Split(';'))
            {
                if (sql.Trim() != "")
                {
                    Db.Exec(sql);
                }
            }
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Login", action = "Login", id = UrlParameter.Optional });
        }
    }
}

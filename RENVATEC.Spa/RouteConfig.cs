/*
 * Registers MVC's global error filter and the default MVC route.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace RENVATEC.Spa
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            // Shows the Error view for unhandled MVC action exceptions when custom errors are
            // enabled.
            filters.Add(new HandleErrorAttribute());
        }
    }

    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // "/" maps to Home/Index, and "/Orders/List" maps to the List action of the Orders
            // controller with no id.
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", action = "Index", id = UrlParameter.Optional } // Parameter defaults
            );

        }
    }
}

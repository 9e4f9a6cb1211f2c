/*
 * Registers before application start an MVC route whose defaults send a request without controller
 * or action to HotTowel's Index.
 */
using System.Web.Mvc;
using System.Web.Routing;

[assembly: WebActivator.PreApplicationStartMethod(typeof(RENVATEC.Spa.App_Start.HotTowelRouteConfig), "RegisterHotTowelPreStart")]

namespace RENVATEC.Spa.App_Start {
    public static class HotTowelRouteConfig {
        public static void RegisterHotTowelPreStart() {
            // With these defaults "/" resolves to HotTowel/Index, and id may be omitted.
            RouteTable.Routes.MapRoute("HotTowelMvc", "{controller}/{action}/{id}", new {
                controller = "HotTowel", action = "Index", id = System.Web.Mvc.UrlParameter.Optional
            });
        }
    }
}

using RENVATEC.Spa.Controllers;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.WebHost;
using System.Web.Routing;
using System.Web.SessionState;

[assembly: WebActivator.PreApplicationStartMethod(typeof(RENVATEC.Spa.App_Start.BreezeWebApiConfig), "RegisterBreezePreStart")]

namespace RENVATEC.Spa.App_Start
{
    /// <summary>
    /// This code configures Breeze Web API-specific services.
    /// </summary>
    public static class BreezeWebApiConfig
    {
        public static void RegisterBreezePreStart()
        {
            // The API needs session state; this host gives it only to handlers that ask for it.
            RouteTable.Routes.MapHttpRoute(
                "BreezeApi",
                "api/{controller}/{action}"
            ).RouteHandler = new SessionRouteHandler();
        }
    }

    internal class SessionRouteHandler : IRouteHandler
    {
        public System.Web.IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new SessionControllerHandler(requestContext.RouteData);
        }
    }

    internal class SessionControllerHandler : HttpControllerHandler, IRequiresSessionState
    {
        public SessionControllerHandler(RouteData routeData) : base(routeData) { }
    }
}

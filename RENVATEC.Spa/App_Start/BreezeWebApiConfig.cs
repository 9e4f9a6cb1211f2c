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

        /// <summary>
        /// An action that sends its own answer and ends the response keeps it: on this host the
        /// request may go on after Response.End, and Web API's copy of its own status then fails.
        /// </summary>
        public override async System.Threading.Tasks.Task ProcessRequestAsync(System.Web.HttpContext context)
        {
            try
            {
                await base.ProcessRequestAsync(context);
            }
            catch (System.Web.HttpException)
            {
                if (!HeadersSent(context.Response))
                {
                    throw;
                }
            }
        }

        private static bool HeadersSent(System.Web.HttpResponse response)
        {
            try
            {
                response.StatusCode = response.StatusCode;
                return false;
            }
            catch (System.Web.HttpException)
            {
                return true;
            }
        }
    }
}

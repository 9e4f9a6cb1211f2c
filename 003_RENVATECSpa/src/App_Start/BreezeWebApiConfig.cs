using RENVATEC.Spa.Controllers;
using System.Net.Http.Formatting;
using System.Web.Http;

namespace RENVATEC.Spa.App_Start
{
    /// <summary>
    /// This code configures Breeze Web API-specific services.
    /// </summary>
    public static class BreezeWebApiConfig
    {
        public static void RegisterBreezePreStart()
        {
            GlobalConfiguration.Configuration.Routes.MapHttpRoute(
                "BreezeApi",
                "api/{controller}/{action}"
            );
        }
    }
}

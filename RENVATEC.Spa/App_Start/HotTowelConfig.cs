using System.Web.Optimization;
using System.Web.Mvc;
using System.Web.Http;

[assembly: WebActivator.PreApplicationStartMethod(typeof(RENVATEC.Spa.App_Start.HotTowelConfig), "PreStart")]

namespace RENVATEC.Spa.App_Start
{
    //This code is called before the application is started
    public static class HotTowelConfig
    {
        /// <summary>
        /// WebActivator finds this method by its name string, so renaming it silently skips bundle
        /// registration.
        /// </summary>
        public static void PreStart()
        {
            //Register the View Applications JS/CSS Bundles
            BundleConfig.RegisterBundles(BundleTable.Bundles);
        }
    }
}

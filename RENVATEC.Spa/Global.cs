/*
 * Startup builds one static Unity container, loads its registrations from the application's bin
 * folder, and registers MVC areas, Web API routes, MVC filters and MVC routes. It then installs
 * the container as both the MVC controller factory and the Web API dependency resolver. Each
 * session gets a SessionObject under "SmartQualitySession", which SessionActionFilterAttribute
 * reads. When a session ends, QDAS licenses held for it are checked in and data services stored in
 * it are disposed. Init makes session state required on every request, so the session exists for
 * both the filter and these handlers.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Http;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using Unity;
using RENVATEC.Unity;
using RENVATECStrings;
using System.Net.Http;
using QDAS;
using RENVATEC.Data;
using RENVATEC.Service;

namespace RENVATEC.Spa
{
    public class SessionObject
    {
        public string Uid { get; set; }
        public DateTime created { get; set; }
        /// <summary>
        /// Null until some other code assigns a user. The filter answers 403 while it stays null.
        /// </summary>
        public RENVATECUser SPFuser { get; set; }

        public bool Licensed {get; set;}
    }

    public class MvcApplication : HttpApplication, IContainerAccessor
    {
        private static readonly RENVATECLogger logger = new RENVATECLogger();

        /// <summary>
        /// Shared by all HttpApplication instances. It is read directly by ConfigureApi and lazily
        /// by the Container property.
        /// </summary>
        private static UnityContainer _Container;

        #region Global Methods
        protected void Application_Start()
        {
            _Container = new UnityContainer();
            UnityFactory.Initialize(_Container, System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "bin");

            AreaRegistration.RegisterAllAreas();

            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);

            // The Container property returns the instance assigned above, because _Container is
            // already set.
            IControllerFactory controllerFactory = new RENVATECControllerFactory(Container);

            ControllerBuilder.Current.SetControllerFactory(controllerFactory);
            // Must run after _Container is assigned, because it passes the field directly and
            // would otherwise hand null to IoCContainer, which throws ArgumentNullException.
            ConfigureApi(GlobalConfiguration.Configuration);
        }

        private void ConfigureApi(HttpConfiguration i_Configuration)
        {
            i_Configuration.DependencyResolver = new IoCContainer(_Container);
        }

        /// <summary>
        /// Closing the application
        /// </summary>
        protected void Application_End()
        {
            // After this, any read of Container lazily creates a new, empty container.
            _Container = null;
        }

        IUnityContainer IContainerAccessor.Container
        {
            get { return Container; }
        }

        // Use this to access the UnityContainer/Container accordingly in the app.
        public static IUnityContainer Container
        {
            get { return _Container ?? (_Container = new UnityContainer()); }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            DateTime startTime = DateTime.Now;

            SessionObject sessObject = new SessionObject();

            // Uses local time in a 12-hour format, e.g. 14:05:09 is logged as "02:05:09 PM".
            logger.LogInfo("Session_Start time of init: " + startTime.ToString("hh:mm:ss tt"));
            sessObject.created = startTime;
            
            sessObject.Uid = Session.SessionID;
            // Starts unlicensed, so the filter rejects API calls until this flag is set elsewhere.
            sessObject.Licensed = false;

            HttpContext.Current.Session["SmartQualitySession"] = sessObject;

            logger.LogInfo("Session Created for:" + sessObject.Uid);

           
        }

        protected void Session_End(object sender, EventArgs e)
        {
            SessionObject sessObject = Session["SmartQualitySession"] as SessionObject;

            foreach (string key in Session.Keys)
            {
                object sessPart = Session[key];

                logger.LogInfo("Session Ending for Object: " + sessPart.GetType());

                // An exact type comparison, so subclasses of QDASService are not matched.
                if (sessPart.GetType() == typeof(QDASService) && sessObject != null)
                {
                    // Licenses are checked in only for a licensed session with a user. The two
                    // license types are tested separately, so a user with both gets two check-ins.
                    if(sessObject.Licensed && sessObject.SPFuser != null)
                    {
                        QDASService _QDASServices = sessPart as QDASService;

                        if (sessObject.SPFuser.HasProductViewLicense)
                        {
                            _QDASServices.CheckinLicense(RENVATECLicType.RENVATECProductLic);
                        }
                        if (sessObject.SPFuser.HasPulseViewLicense)
                        {
                            _QDASServices.CheckinLicense(RENVATECLicType.RENVATECPulseLic);
                        }
                    }
                }

                if (sessPart.GetType() == typeof(RENVATECDataService))
                {
                    RENVATECDataService _viewDataService = sessPart as RENVATECDataService;
                    try
                    {
                        _viewDataService.Dispose();
                    }
                    catch (Exception exp)
                    {
                        // The exception is swallowed and only a fixed message is logged, so the
                        // loop continues with the remaining keys.
                        logger.LogInfo("Having problems Disposing something here");
                    }
                }
            }
            
        }

        /// <summary>
        /// Runs once for each HttpApplication instance ASP.NET creates, so each instance gets its
        /// own handler.
        /// </summary>
        public override void Init()
        {
            // Needed to enable the Session_End event
            this.PostAuthenticateRequest +=
            new EventHandler(MvcApplication_PostAuthenticateRequest);
            base.Init();
        }

        /// <summary>
        /// Required gives every request read-write session access, which also causes Session_Start
        /// to run for new clients.
        /// </summary>
        void MvcApplication_PostAuthenticateRequest(Object sender, EventArgs e)
        {
            // Force session on for every connection
            System.Web.HttpContext.Current.SetSessionStateBehavior(SessionStateBehavior.Required);
        }

        #endregion


    }
}

/*
 * Rejects Web API actions with a 403 Forbidden response when the session holds no object under
 * "SmartQualitySession", when that object has no user, or when it is not marked licensed.
 * Session_Start in Global.cs creates the object with Licensed false and no user, so both must be
 * set elsewhere before any call gets through. Each rejection is logged and then assigned to
 * actionContext.Response, which stops Web API from running the action. Any exception is logged and
 * rethrown.
 */
using System;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Net.Http;
using System.Net;
using RENVATECStrings;
using RENVATECStrings.Properties;

namespace RENVATEC.Spa.Controllers
{
    public class SessionActionFilterAttribute: ActionFilterAttribute
    {
        private readonly RENVATECLogger logger;

        public SessionActionFilterAttribute()
        {
            logger = new RENVATECLogger();
        }

        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
        }

        /// <summary>
        /// Validate session and authorization
        /// </summary>
        /// <param name="actionContext">HTTP action context</param>
         public override void OnActionExecuting(HttpActionContext actionContext)
        {
            try
            {
                
                // The session is reachable here only because MvcApplication sets session state to
                // Required after authentication on every request. Without that, Current.Session
                // would be null and this lookup would throw, ending up in the catch below.
                var _sess = System.Web.HttpContext.Current.Session["SmartQualitySession"] as SessionObject;
                if (_sess == null)
                {

                    // Session
                    var resp = new HttpResponseMessage(HttpStatusCode.Forbidden)
                    {
                        Content = new StringContent(Resources.Client_SessionStateError),
                        ReasonPhrase = "There was an error determining session state."
                    };
                    logger.LogError("[SESSIONACTIONFILTER] " + resp.ReasonPhrase, null);
                    // Setting a response in OnActionExecuting short-circuits the pipeline, so the
                    // controller action never runs and the client receives this 403 with the
                    // localized body text.
                    actionContext.Response = resp;

                    base.OnActionExecuting(actionContext);
                }

                else if (_sess.SPFuser == null)
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.Forbidden)
                    {
                        Content = new StringContent(Resources.Client_SessionTimeout),
                        ReasonPhrase = "The session has timed out. Check config for session state settings."
                    };
                    logger.LogError("[SESSIONACTIONFILTER] " + resp.ReasonPhrase, null);
                    actionContext.Response = resp;

                    base.OnActionExecuting(actionContext);
                }

                else if (!_sess.Licensed)
                {
                    // Licensed starts out false in Session_Start, so requests keep getting this
                    // 403 until some other code sets it to true.
                    var resp = new HttpResponseMessage(HttpStatusCode.Forbidden)
                    {
                        Content = new StringContent(Resources.Client_SessionLicenseError),
                        ReasonPhrase = "There was an error establishing the session license. This session may not be licensed."
                    };
                    logger.LogError("[SESSIONACTIONFILTER] " + resp.ReasonPhrase, null);
                    actionContext.Response = resp;

                    base.OnActionExecuting(actionContext);
                }
            }
            catch (Exception e)
            {
                logger.LogError("[SESSIONACTIONFILTER] Session not created", e);
                // A bare throw rethrows the same exception with its original stack trace once it
                // has been logged.
                throw;
            }

        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceModel;
using System.Web;
using System.Web.Http;
using System.Xml;
using Breeze.WebApi;
using RENVATEC.Data;
using RENVATEC.Data.Models;
using RENVATEC.Unity.Attributes;
using RENVATEC.Service.Interfaces;
using RENVATEC.Data.Interfaces;
using Newtonsoft.Json.Linq;
using RENVATEC.Spa.Helper;
using System.Text;
using System.Globalization;
using RENVATEC.Service;

namespace RENVATEC.Spa.Controllers
{
    /// <summary>
    ///  RENVATEC Web api.
    /// </summary>
    [IoC(IocBehavior.Instance, Lifetime = IocLifetime.PerRequest)]
    [BreezeController]
    public class BreezeController : ApiController
    {
        #region private fields

        /// <summary>
        /// Main data service; nearly every non-QDAS and non-pulse action delegates to it, and it
        /// also supplies the SPF session used to prime the product cache.
        /// </summary>
        private readonly IMMSDataService _renvatecDataService;
        /// <summary>
        /// Breeze repository built over the same data service instance, used only by SaveChanges so
        /// that Breeze saves go through the same service state as the other calls.
        /// </summary>
        private readonly DataRepository _dataRepository;
        /// <summary>
        /// Quality-statistics service: license checkout, parts, characteristics, charts and session
        /// state; disconnected by Logout.
        /// </summary>
        private readonly IQDASService serviceQDAS;
        /// <summary>
        /// Product/part service: product cache, part trees, revisions, CAD files, color maps and
        /// the current factory used by the pulse actions.
        /// </summary>
        private readonly ISPFService serviceSPF;
        /// <summary>
        /// Data server service: configured and connected by InitializeDataServerService, closed by
        /// Logout, and queried for VOD frames, machine hubs, sensor data and hub events.
        /// </summary>
        private readonly IDataServerService serviceDataServer;
        /// <summary>
        /// Pulse service: hub lists, sensor state summaries, dashboard/EC configuration and EC
        /// status messages.
        /// </summary>
        private readonly IPulseService servicePulse;
        /// <summary>
        /// Pulse broker client: configured and connected by InitializePulseBrokerService, then
        /// asked for live sensor states.
        /// </summary>
        private readonly IMMSEdgeClientService servicePulseBroker;
        /// <summary>
        /// Logger that records entry, exit and error lines for each action; created by the
        /// constructor rather than injected.
        /// </summary>
        private readonly RENVATECLogger logger;
        private string UiCultureString = "en";

        #endregion

        #region Constructor

        /// <summary>
        /// RENVATECLogin Web API constructor.
        /// </summary>
        /// <param name="renvatecDataService">The service of data from RENVATECData.</param>
        /// <param name="serviceQdas">The service of QDAS.</param>
        public BreezeController(
            IMMSDataService renvatecDataService,
            IQDASService serviceQdas,
            ISPFService serviceSPF,
            IDataServerService serviceDataServer,
            IPulseService servicePulse,
            IMMSEdgeClientService servicePulseBroker
            )
        {
            // The logger is created here on every construction; with a per-request lifetime, each
            // request gets its own logger instance.
            this.logger = new RENVATECLogger();
            this._renvatecDataService = renvatecDataService;
            // The repository wraps the same injected data service, so SaveChanges and the direct
            // service calls act on one service object.
            this._dataRepository = new DataRepository(renvatecDataService);
            this.serviceQDAS = serviceQdas;
            this.serviceSPF = serviceSPF;
            this.serviceDataServer = serviceDataServer;
            this.servicePulse = servicePulse;
            this.servicePulseBroker = servicePulseBroker;
        }

        #endregion

        /// <summary>
        /// Returns every resource string for the requested language as a key/value dictionary. Any
        /// key that the language's set lacks is filled from the English set.
        /// </summary>
        [HttpGet]
        public object GetResoureceStrings(string languageName)
        {
            try
            {
                // GetResourceSet is called with createIfNotExists and tryParents both true, so a
                // culture with no resources of its own may resolve to its parent or neutral set.
                // An invalid languageName makes new CultureInfo throw, which ends in the catch
                // block.
                var resourceList = RENVATECStrings.Properties.Resources.ResourceManager.GetResourceSet(new CultureInfo(languageName), true, true);
                // The English set is loaded separately so it can supply defaults for keys the
                // requested culture does not define.
                var resourceListForDefault = RENVATECStrings.Properties.Resources.ResourceManager.GetResourceSet(new CultureInfo("en"), true, true);
                Dictionary<string, string> dict = new Dictionary<string, string>();
                Dictionary<string, string> dicDefault = new Dictionary<string, string>();
                foreach (DictionaryEntry res in resourceList)
                {
                    dict.Add(res.Key.ToString(), res.Value.ToString());
                }
                foreach (DictionaryEntry res in resourceListForDefault)
                {
                    dicDefault.Add(res.Key.ToString(), res.Value.ToString());
                }
                // Merges the two sets, and the requested language wins on each shared key. For
                // example, a requested set with 10 keys and an English set with 12 keys gives 12
                // entries: the 10 localized ones plus the 2 English ones that were missing.
                foreach (string key in dicDefault.Keys)
                {
                    if (!dict.ContainsKey(key))
                    { dict.Add(key, dicDefault[key]); }
                }

                return dict;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                // On any failure the client receives null rather than an error response, so
                // callers must test for null.
                return null;
            }

        }

        #region Breeze

        /// <summary>
        /// Save changes.
        /// </summary>
        /// <param name="saveBundle">The save bundle.</param>
        /// <returns>Save result.</returns>
        [SessionActionFilter]
        [HttpPost]
        public SaveResult SaveChanges(JObject saveBundle)
        {
            // Builds the log label for this action. It fills the RENVATECLoggerAPIBaseFormat
            // resource with the declaring type's full name and the method name, and uses an empty
            // string when ReflectedType is null. Every action below that logs entry and exit
            // builds its label the same way.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // The save bundle goes unchanged to the Breeze repository, which returns the
                // SaveResult the Breeze client expects.
                var ret = _dataRepository.SaveChanges(saveBundle);
                logger.LogBreezeAPIExit(apiName);
                return ret;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                // The exception is logged and the exit is recorded before it is rethrown, so the
                // caller still sees the failure as an error response.
                throw ex;
            }
        }

        /// <summary>
        /// Get configuration.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The config.</returns>
        [SessionActionFilter]
        [HttpGet]
        public object GetConfig(string key)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Returns the raw value stored under key, exactly as AppSettings.GetAppSetting
                // returns it; nothing is converted or checked here.
                var ret = AppSettings.GetAppSetting(key);
                logger.LogBreezeAPIExit(apiName);
                return ret;
            }
            catch (Exception ex)
            {
                logger.LogBreezeAPIExit(apiName);
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }


        /// <summary>
        /// Get configuration.
        /// </summary>
        /// <param name="key">The key string.</param>
        /// <param name="val">The val string.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public bool WriteConfig(string key, string val)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Persists the value through AppSettings.SetAppSetting. This action is exposed
                // over HTTP GET, and a failure is reported as false rather than as an error.
                AppSettings.SetAppSetting(key, val);
                logger.LogBreezeAPIExit(apiName);
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return false;
            }
        }

        /// <summary>
        /// Login to RENVATEC and get current login user data.
        /// </summary>
        /// <param name="userName">The login user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="isDomainAccount">If login user is domain account, this value is true.</param>
        /// <returns>Current login user data.</returns>
        [HttpGet]
        public RENVATECUser Login(string userName, string password, bool isDomainAccount, string languageName)
        {
            // Logs the user in and returns the user record. Login never throws to the client: both
            // a rejected login and an exception come back as a RENVATECUser with an empty
            // SPFLoginName and the reason in Note.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            RENVATECUser user;
            try
            {

                logger.LogBreezeAPIEnter(apiName);
                // The culture goes into the session before anything else, so localized messages
                // later in this request, and in later requests of the same session, use the chosen
                // language.
                HttpContext.Current.Session["UICulture"] = languageName;
                // The parameters combine the caller's arguments with server settings.
                // CreateRENVATECParameter returns null if building them fails, and that null is
                // passed on to the service login.
                var parameters = CreateRENVATECParameter(userName, password, isDomainAccount, languageName);
                // A null user from the data service means the credentials were rejected.
                user = _renvatecDataService.Login(parameters);
                if (user == null)
                {
                    // Builds the failure placeholder; the client can recognise a failed login by
                    // the empty SPFLoginName.
                    user = new RENVATECUser();
                    user.SPFLoginName = "";
                    // The current language must be set before the resource property is read, so
                    // that Controller_LoginFailed resolves in the session's culture rather than
                    // the thread default.
                    RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                    user.Note = RENVATECStrings.Properties.Resources.Controller_LoginFailed;
                    logger.LogBreezeAPIExit(apiName);
                    return user;
                }
                else
                {
                    // The login time is stamped in UTC.
                    user.LoginTime = DateTime.UtcNow;
                    // Permissions are attached only after a successful login, and they come from
                    // the data service, which now holds the logged-in state.
                    user.Permissions = _renvatecDataService.GetLoginUserPermissions();
                    user.SetPlantView(true);

                    // CheckLicense sets the license flags (HasProductViewLicense,
                    // HasPulseViewLicense, FactoryCountLic) on this user object, based on its
                    // Can... capability properties. Its own failures are logged and swallowed, so
                    // login continues either way.
                    CheckLicense(user);
                    // The SessionObject is read from the session and receives the user below.
                    // GetSessionCurrentUser and therefore GetCurrentUser read this same object in
                    // later requests.
                    SessionObject session = HttpContext.Current.Session["SmartQualitySession"] as SessionObject;
                    session.Licensed = true;

                    // Stores the full user, permissions and license flags included, so later
                    // actions can reuse it without another call to the data service.
                    session.SPFuser = user;
                    logger.LogBreezeAPIExit(apiName);
                    return user;
                }
            }
            catch (Exception ex)
            {
                // Any exception during login becomes a placeholder user whose Note carries the
                // exception message; the client gets a normal response, not an HTTP error.
                logger.LogError(ex.Message, ex);
                user = new RENVATECUser();
                user.SPFLoginName = "";
                user.Note = ex.Message;
                logger.LogBreezeAPIExit(apiName);
                return user;
            }
        }

        /// <summary>
        /// Returns the client's host name. It starts from Request.UserHostName, which is normally
        /// the client address. When that is non-empty, Dns.GetHostEntry resolves it and the
        /// resolved HostName is used instead. If the lookup throws, the method returns an empty
        /// string, and an empty UserHostName is returned unchanged.
        /// </summary>
        private string GetHostName()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var hostName = HttpContext.Current.Request.UserHostName;
                System.Net.IPHostEntry hostEntry = null;
                if (!String.IsNullOrEmpty(hostName))
                {
                    // For an IP address string, Dns.GetHostEntry performs a reverse lookup. This
                    // is a network call, so it adds DNS latency to every login.
                    hostEntry = System.Net.Dns.GetHostEntry(hostName);
                }
                if (hostEntry != null)
                {
                    hostName = hostEntry.HostName;
                }
                logger.LogBreezeAPIExit(apiName);
                return hostName;
            }
            catch (Exception ex)
            {

                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return string.Empty;
            }
        }

        /// <summary>
        /// Assembles the login parameter object from the method arguments, the server's
        /// configuration values and the resolved client host name. It returns null if any step
        /// throws.
        /// </summary>
        private RENVATECParameters CreateRENVATECParameter(string userName, string password, bool isDomainAccount, string culture)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                RENVATECParameters parameters = new RENVATECParameters();
                parameters.UserName = userName;
                // The password is passed through RENVATECApplication.UnboxingJSString before it is
                // stored, instead of being used exactly as received.
                parameters.Password = RENVATECApplication.UnboxingJSString(password);
                // The server, vault, file server, site and debug values are read from
                // configuration on every call, so changes made through WriteConfig take effect at
                // the next login.
                parameters.ServerName = AppSettings.GetAppSetting("ServerName");
                parameters.VaultPath = AppSettings.GetAppSetting("VaultPath");
                parameters.FileServerName = AppSettings.GetAppSetting("FileServerName");
                parameters.SiteName = AppSettings.GetAppSetting("SiteName");
                parameters.FileSiteName = AppSettings.GetAppSetting("FileSiteName");
                parameters.DebugLevel = AppSettings.GetAppSetting("DebugLevel");
                parameters.DebugLogDirectory = AppSettings.GetAppSetting("DebugLogDirectory");
                // GetHostName swallows its own exceptions and returns an empty string, so a failed
                // DNS lookup never stops a login.
                parameters.HostName = GetHostName();
                parameters.IsDomainAccount = isDomainAccount;
                parameters.Culture = culture;
                logger.LogBreezeAPIExit(apiName);
                return parameters;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Logout RENVATEC.
        /// </summary>
        /// <returns>If success, return tru, else return false.</returns>
        [HttpGet]
        public string[] Logout()
        {
            // Logs out and returns a two-element status array: element 0 is "True" or "False", and
            // element 1 is a localized confirmation or the exception message.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // The array is created before the try block so that both the success path and the
            // failure path fill the same two slots.
            var status = new string[2];
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Session.Abandon only marks the session for removal at the end of the request.
                // That is why the session's UICulture can still be read a few lines later to
                // localize the confirmation.
                HttpContext.Current.Session.Abandon();
                // The teardown runs in a fixed order: data service logout, then QDAS disconnect,
                // then data server close. If one step throws, the later steps are skipped and the
                // status becomes "False".
                _renvatecDataService.LogOut();
                serviceQDAS.Disconnect();
                serviceDataServer.close();
                status[0] = "True";
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                status[1] = RENVATECStrings.Properties.Resources.Controller_Logout;

            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                status[0] = "False";
                status[1] = ex.Message;
            }
            // The exit is logged after the try/catch, so it is recorded whether or not the logout
            // succeeded.
            logger.LogBreezeAPIExit(apiName);
            return status;
        }

        /// <summary>
        /// Get RENVATEC initialize data.
        /// </summary>
        /// <returns>RENVATEC initialize data.</returns>
        [HttpGet]
        public string GetRENVATECInitialData()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var appVersion = RENVATECAssemblyInfo.GetObj().GetAppVersion();
                var appBuildDate = RENVATECAssemblyInfo.GetObj().EntryAssemblyAttrib("builddate");
                var appBuildNumber = VersionInfo.BuildNumber.ToString();
                var appMercurialRevision = VersionInfo.MercurialRevision;
                var appCopyright = RENVATECAssemblyInfo.GetObj().EntryAssemblyAttrib("copyright");
                var isLoginWithDomainAccount = false;
                // LogonUserIdentity is read only for authenticated requests; for anonymous ones
                // the flag stays false.
                WindowsIdentity currentUser = HttpContext.Current.Request.IsAuthenticated ? HttpContext.Current.Request.LogonUserIdentity : null;
                if (currentUser != null)
                {
                    // The flag is true only when the Windows identity is authenticated and is not
                    // the anonymous identity.
                    isLoginWithDomainAccount = currentUser.IsAuthenticated && !currentUser.IsAnonymous;
                }
                var state = string.Format("{0},{1},{2},{3},{4},{5}", appVersion, appBuildDate, appBuildNumber, appMercurialRevision, appCopyright, isLoginWithDomainAccount);
                logger.LogBreezeAPIExit(apiName);
                return state;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
            }

            // Reached only after an exception, which the client sees as an empty string.
            return "";
        }

        /// <summary>
        /// Get custom pages.
        /// </summary>
        /// <returns>Custom pages.</returns>
        [HttpGet]
        public IQueryable<CustomPage> GetCustomPages()
        {
            // Reads custom tab definitions from the CustomTabs element of
            // ~/Settings/ServerSettings.xml and returns those that define name, url and title.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var pages = new List<CustomPage>();
                var appSettingsPath = HttpContext.Current.Server.MapPath("~/Settings/") + "ServerSettings.xml";
                // When the settings file is absent, the result is an empty list rather than null,
                // so the client can treat this as "no custom pages".
                if (!File.Exists(appSettingsPath))
                {
                    return pages.AsQueryable();
                }
                var xmlDoc = new XmlDocument();
                // Setting XmlResolver to null stops the document from resolving external entities
                // or DTD references while it loads.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(appSettingsPath);
                // The expected layout is a ServerSettings root containing a CustomTabs element; if
                // either is missing, the list stays empty.
                var rootNode = xmlDoc.SelectSingleNode("ServerSettings");
                if (rootNode != null)
                {
                    var customTabsNode = rootNode.SelectSingleNode("CustomTabs");
                    if (customTabsNode != null)
                    {
                        var customTabsChildNodes = customTabsNode.ChildNodes;
                        if (customTabsChildNodes != null & customTabsChildNodes.Count > 0)
                        {
                            for (int i = 0; i < customTabsChildNodes.Count; i++)
                            {
                                // Every child of CustomTabs is cast to XmlElement. A child that is
                                // not an element, such as an XML comment, fails the cast and sends
                                // the method to the catch block, which returns null.
                                var xmlElement = (XmlElement)customTabsChildNodes[i];
                                var tab = new CustomPage();
                                tab.Name = xmlElement.GetAttribute("name");
                                tab.Url = xmlElement.GetAttribute("url");
                                tab.Title = xmlElement.GetAttribute("title");
                                // GetAttribute returns an empty string for a missing attribute, so
                                // a tab that lacks any of name, url or title is skipped silently.
                                if (!string.IsNullOrEmpty(tab.Name) && !string.IsNullOrEmpty(tab.Url) && !string.IsNullOrEmpty(tab.Title))
                                {
                                    pages.Add(tab);
                                }
                            }
                        }
                    }
                }
                logger.LogBreezeAPIExit(apiName);
                return pages.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
            }
            // Reached only after an exception; the client then receives null instead of a list.
            return null;
        }

        /// <summary>
        /// Delete Directories on iis
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult DeleteFilesOnIIS([FromUri] string[] directorys)
        {
            // Deletes each listed directory and everything under it, but only for paths that lie
            // strictly inside the site's ~/Uploads folder, where DownloadProgramFiles stores its
            // downloads.
            var result = new BreezeQueryResult();
            try
            {
                var uploadsFolder = HttpContext.Current.Server.MapPath("~/Uploads/");
                // A null array throws here and is reported through the result as IsSuccess false.
                foreach (var directory in directorys)
                {
                    // Each path is checked just before its own deletion. When a later entry fails
                    // the check, entries earlier in the array have already been deleted, and the
                    // result reports only the failure.
                    if (!IsInsideFolder(directory, uploadsFolder))
                    {
                        throw new UnauthorizedAccessException("Access to the path '" + directory + "' is denied.");
                    }
                    // Delete(true) is recursive. A directory that does not exist throws
                    // DirectoryNotFoundException, which ends the loop and is reported as a
                    // failure.
                    new DirectoryInfo(directory).Delete(true);
                }
                // The success message is a fixed English string and is not localized.
                result.IsSuccess = true;
                result.Message = "Delete files successfully!";
                return result;

            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Decides whether path lies strictly below baseFolder. Both are normalized with
        /// Path.GetFullPath, which resolves relative paths against the process's current directory
        /// and collapses ".." segments. The base gets exactly one trailing separator, so a sibling
        /// folder such as "Uploads2" cannot match the prefix "Uploads\".
        /// </summary>
        private static bool IsInsideFolder(string path, string baseFolder)
        {
            var basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Example with base C:\site\Uploads: "C:\site\Uploads\abc" gives true,
            // "C:\site\Uploads\..\bin" normalizes to "C:\site\bin" and gives false, and
            // "C:\site\Uploads" itself is shorter than the base-with-separator and gives false.
            // The comparison ignores case.
            return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Send password reset email out.
        /// </summary>
        [HttpGet]
        public bool SendPasswordEmailOut(string userName, string email)
        {
            // Returns false only when both userName and email are null or empty; any other input
            // returns true.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                if (string.IsNullOrEmpty(userName) && string.IsNullOrEmpty(email))
                {
                    return false;
                }

                logger.LogBreezeAPIExit(apiName);
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Get Validate Code
        /// </summary>
        [HttpGet]
        public string[] GetValidateCode()
        {
            // Produces a validation code and its image. The result is a two-element array: element
            // 0 is the image as a data URI and element 1 is the plain code text.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                ValidateCode validateCode = new ValidateCode();
                // The argument 5 is the requested length of the code.
                string sValidateCode = validateCode.CreateValidateCode(5);
                byte[] bImage = validateCode.CreateValidateGraphic(sValidateCode);
                // The bytes are Base64-encoded behind a "data:image/png;base64," prefix, so the
                // client can use element 0 directly as an image source.
                string imgPre = "data:image/png;base64," + Convert.ToBase64String(bImage, 0, bImage.Length);
                string[] result = new string[] { imgPre, sValidateCode };
                logger.LogBreezeAPIExit(apiName);
                return result;

            }
            catch (Exception ex)
            {

                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }

        }
        #endregion

        #region RENVATEC Common Interfaces

        #region Factory & SubFactory

        /// <summary>
        /// Get factories.
        /// </summary>
        /// <returns>The factories according to the user's login info.</returns>
        [HttpGet]
        public IQueryable<RENVATECFactory> GetFactories()
        {
            // Returns the factories from the data service as a queryable; a null list or an
            // exception gives null.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var factories = _renvatecDataService.GetFactories();
                logger.LogBreezeAPIExit(apiName);
                // The null check keeps AsQueryable from being called on a null list.
                return factories == null ? null : factories.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Set current factory.
        /// </summary>
        /// <param name="factoryName">The current factory name.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public bool SetCurrentFactory(string factoryName)
        {
            // Passes the selected factory name to the data service; any exception is logged and
            // reported as false.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                _renvatecDataService.SetCurrentFactory(factoryName);
                logger.LogBreezeAPIExit(apiName);
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return false;
            }
        }

        /// <summary>
        /// Get sub-factories.
        /// </summary>
        /// <param name="factoryUid">The factory uid.</param>
        /// <returns>Sub-factories belong to the factory.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECSubFactory> GetSubFactories(string factoryUid)
        {
            // Returns the sub-factories of the given factory UID; a null list or an exception
            // gives null.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var subFactories = _renvatecDataService.GetSubFactories(factoryUid);
                logger.LogBreezeAPIExit(apiName);
                return subFactories == null ? null : subFactories.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        #endregion

        #region Programs

        /// <summary>
        /// Set program-machine relationship.
        /// </summary>
        /// <param name="programsJson">The programs json.</param>
        /// <param name="machinesJson">The machines json.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public bool SetProgramsMachinesRel(string programsJson, string machinesJson)
        {
            // Deserializes two JSON lists, programs and machines, and hands both to the data
            // service to set their relationships. Unlike most actions, it writes no entry or exit
            // log lines.
            try
            {
                var programs = JsonHelper.ToObject<List<RENVATECProgram>>(programsJson);
                var machines = JsonHelper.ToObject<List<RENVATECMachine>>(machinesJson);
                // Any failure here or in deserialization is logged and reported to the client as
                // false.
                _renvatecDataService.SetProgramsMachinesRel(programs, machines);
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Set program-machine relationship.
        /// </summary>
        /// <param name="programUID">The program UID.</param>
        /// <param name="machineUID">The machine UID.</param>
        /// <param name="isAddRelationship">If true, add the relationship, else remove it.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult SetProgramMachineRel(string programUID, string machineUID, bool isAddRelationship = true)
        {
            // Adds or removes one program–machine link. isAddRelationship defaults to true, so a
            // request that omits it adds the link.
            var result = new BreezeQueryResult();
            try
            {
                _renvatecDataService.SetProgramMachineRel(programUID, machineUID, isAddRelationship);
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Get program scheduler.
        /// </summary>
        /// <returns>The current program scheduler.</returns>
        [SessionActionFilter]
        [HttpGet]
        public object GetProgramScheduler()
        {
            try
            {
                // Returns the scheduler object exactly as the data service provides it; errors are
                // logged and rethrown.
                return _renvatecDataService.GetProgramScheduler();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Download program.
        /// </summary>
        /// <param name="programUID">The program UID.</param>
        /// <param name="machineUID">The machine UID.</param>
        [SessionActionFilter]
        [HttpGet]
        public string[] DownloadProgram(string programUID, string machineUID)
        {
            // Returns four strings: status ("True" or "False"), message, first path and second
            // path. The path slots stay empty when the service returns fewer paths.
            var result = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
            try
            {
                // Only the first two paths returned by the service are passed to the client. For
                // example, a service result of three paths fills slots 2 and 3 with the first two.
                var paths = _renvatecDataService.DownloadProgram(programUID, machineUID);
                result[0] = "True";
                result[1] = "Download files successfully.";
                if (paths != null && paths.Count > 0)
                {
                    result[2] = paths[0];
                }
                if (paths != null && paths.Count > 1)
                {
                    result[3] = paths[1];
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result[0] = "False";
                result[1] = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Download program files from ProgramUID.
        /// </summary>
        /// <param name="programUID">The program UID.</param>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult DownloadProgramFiles(string programUID)
        {
            // Downloads every file of a program, plus its picture if it has one, into a new folder
            // under ~/Uploads, and returns that folder's physical path in Message.
            var result = new BreezeQueryResult();
            try
            {
                var paths = _renvatecDataService.DownloadProgramFiles(programUID);
                // A new GUID folder per call keeps concurrent downloads apart. Because the folder
                // lies inside Uploads, DeleteFilesOnIIS can remove it later.
                var path = HttpContext.Current.Server.MapPath("~/Uploads/" + Guid.NewGuid() + "/");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                string fileName = "";
                WebResponse response = null;
                // The program record is fetched with an empty version string.
                RENVATECProgram program = _renvatecDataService.GetProgramData(programUID, "");
                // The picture URL is added to the download list only when the program has a
                // picture file name.
                if (!string.IsNullOrEmpty(program.RENVATECProgramPictureFile))
                {
                    paths.Add(program.RENVATECFilePictureURL);
                }
                foreach (var item in paths)
                {
                    // The file name is the text after the last '/'. For example, ".../files/a.prg"
                    // gives "a.prg"; a URL that ends in '/' gives an empty name and is skipped.
                    fileName = item.Substring(item.LastIndexOf('/') + 1);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        var request = (HttpWebRequest)WebRequest.Create(item);
                        response = request.GetResponse();
                        // A response whose content type starts with "text/" counts as saved
                        // without being written. Every other content type is streamed to disk by
                        // SaveBinaryFile.
                        var saved = response.ContentType.ToLower().StartsWith("text/") || SaveBinaryFile(response, path + fileName);
                        // The response is closed before the outcome is checked, so a failed save
                        // does not leave the response open.
                        response.Close();
                        // A failed write throws an IOException whose message is the file name, and
                        // that name becomes result.Message. Files saved before the failure remain
                        // in the folder.
                        if (!saved)
                            throw new IOException(fileName);
                    }
                }

                result.IsSuccess = true;
                // On success, Message carries the physical folder path, not a URL.
                result.Message = path;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Copies a web response body into fileName in 1 KB chunks and replaces any file already
        /// there. It returns false instead of throwing when any step fails.
        /// </summary>
        private bool SaveBinaryFile(WebResponse response, string fileName)
        {
            bool saved = true;
            byte[] buffer = new byte[1024];

            try
            {
                // An existing file is deleted first so that File.Create starts from an empty file.
                if (System.IO.File.Exists(fileName))
                    System.IO.File.Delete(fileName);

                // Both streams are in using blocks, so they are closed even when the copy throws.
                using (Stream source = response.GetResponseStream())
                using (Stream destination = System.IO.File.Create(fileName))
                {
                    int count;
                    // Read returns 0 at the end of the stream, which ends the loop; each pass
                    // writes only the count bytes actually read.
                    while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Write from the source to the destination.
                        destination.Write(buffer, 0, count);
                    }
                }
            }
            catch
            {
                // Every exception, whether from deleting, opening or copying, is reported through
                // the false return value.
                saved = false;
            }

            return saved;
        }


        /// <summary>
        /// Push all programs.
        /// </summary>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult PushPrograms()
        {
            var result = new BreezeQueryResult();
            try
            {
                // true with a null UID asks the data service to run the download task for all
                // programs.
                _renvatecDataService.RunProgramDownloadTask(true, null);
                result.IsSuccess = true;
                // The success message is a fixed English string.
                result.Message = "The routines were successfully pushed.";
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Push program to connected machines.
        /// </summary>
        /// <param name="programUID">The program uid.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult PushProgram(string programUID)
        {
            var result = new BreezeQueryResult();
            try
            {
                // false with a specific UID asks the data service to run the download task for
                // that one program only.
                _renvatecDataService.RunProgramDownloadTask(false, programUID);
                result.IsSuccess = true;
                result.Message = "The routine is successfully pushed.";
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Refresh factory data.
        /// </summary>
        /// <param name="factoryUID">The factory Uid.</param>
        /// <param name="isRefreshStatus">If true, refresh machines' status only, else reload all factory data.</param>
        /// <returns>Current factory data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public RENVATECFactory RefreshFactoryData(string factoryUID, bool isRefreshStatus)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // isRefreshStatus is passed straight through. Per the parameter description, true
                // refreshes only machine status and false reloads all factory data.
                var factory = _renvatecDataService.RefreshFactoryData(factoryUID, isRefreshStatus);
                logger.LogBreezeAPIExit(apiName);
                return factory;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                // An exception is logged and becomes null for the client.
                return null;
            }
        }

        /// <summary>
        /// Get Machines.
        /// </summary>
        /// <param name="factoryUID">The factory UID that machines blong to.</param>
        /// <param name="machineUID">The machine Uid.</param>
        /// <returns>Current factory data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECProgram> GetMachineData(string factoryUID, string machineUID)
        {
            // Returns the programs linked to one machine, ordered by name and then by version
            // number.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
              System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
              ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
              : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var machine = _renvatecDataService.GetMachineData(factoryUID, machineUID);
                // Returns null when the machine is not found or has no program links, so the
                // client sees null rather than an empty list.
                if (machine == null || machine.RENVATECMachineProgramRels == null || machine.RENVATECMachineProgramRels.Count == 0)
                {
                    return null;
                }
                // Each link contributes its program; sorting happens in memory after the service
                // call.
                var result = machine.RENVATECMachineProgramRels.Select(p => p.RENVATECProgram).OrderBy(p => p.Name).ThenBy(p => p.VersionNumber).ToList();
                logger.LogBreezeAPIExit(apiName);
                return result.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Get Machines.
        /// </summary>
        /// <param name="factoryUID">The factory UID that machines blong to.</param>
        /// <param name="machinesJson">The machines' json string list.</param>
        /// <returns>Current factory data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECProgram> GetMachinesData(string factoryUID, string machinesJson)
        {
            // Collects the programs linked to any of the machines listed in machinesJson, without
            // duplicates, and returns them ordered by name.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
              System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
              ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
              : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var programs = new List<RENVATECProgram>();
                // Only the UID of each deserialized machine is used; the full record is fetched
                // from the data service for each machine.
                var machines = JsonHelper.ToObject<List<RENVATECMachine>>(machinesJson);
                machines.ForEach(p =>
                {
                    // One data service call per machine in the list.
                    var machine = _renvatecDataService.GetMachineData(factoryUID, p.UID);
                    if (machine != null)
                    {
                        machine.RENVATECMachineProgramRels.Select(r => r.RENVATECProgram).ToList().ForEach(r =>
                        {
                            // A program is added only if no program with the same UID is already
                            // collected, so the first occurrence wins. For example, machine A with
                            // P1,P2 and machine B with P2,P3 give P1,P2,P3.
                            if (programs.FirstOrDefault(w => w.UID == r.UID) == null)
                            {
                                programs.Add(r);
                            }
                        });
                    }
                });
                logger.LogBreezeAPIExit(apiName);
                // The final order is by name only, unlike GetMachineData, which also orders by
                // version.
                return programs.OrderBy(p => p.Name).AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }


        /// <summary>
        /// Get RENVATEC programs.
        /// </summary>
        /// <param name="factoryUID">The factory UID that programs belong to.</param>
        /// <param name="displayCount">The count of records per page to display.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="keyword">Program name keywords</param>
        /// <param name="isCacheData">If true, get RENVATEC programs from cache, else from RENVATECData.</param>
        /// <returns>Programs of the specified factory.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECProgram> GetFactoryPrograms(string factoryUID, int displayCount, int pageIndex, string keyword, bool isCacheData = false)
        {
            // Returns the factory's programs, optionally filtered by a name keyword and cut to one
            // page. The first item of the page carries in its Note the total number of matching
            // programs.
            try
            {
                // isCacheData chooses between cached data and a fresh load; the decision is made
                // inside the data service.
                var programs = _renvatecDataService.GetFactoryPrograms(factoryUID, isCacheData);
                if (programs == null)
                {
                    return null;
                }
                // Programs are ordered by name and then by version before any filtering, so pages
                // are stable for the same data.
                var allPrograms = programs.OrderBy(p => p.Name).ThenBy(p => p.VersionNumber).ToList();
                if (allPrograms.Count == 0)
                {
                    return null;
                }
                // A pageIndex below 1 returns every program, and the keyword is not applied on
                // this path.
                if (pageIndex < 1)
                {
                    return allPrograms.AsQueryable();
                }
                if (!string.IsNullOrEmpty(keyword))
                {
                    // The keyword filter is a case-insensitive substring match on the program
                    // name.
                    allPrograms = allPrograms.Where(p => p.Name.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                }
                // Keeps the items whose list position lies in [(pageIndex-1)*displayCount,
                // pageIndex*displayCount). For example, 10 per page and page 3 keep positions 20
                // through 29. Position is found with IndexOf on the filtered list.
                var pagedPrograms = allPrograms.Where(p => allPrograms.IndexOf(p) >= (pageIndex - 1) * displayCount && allPrograms.IndexOf(p) < pageIndex * displayCount).ToList();

                if (pagedPrograms.Count > 0)
                {
                    // The total count of filtered programs, not the page count, goes into the
                    // first item's Note. For example, 23 matches give "23" whatever the page size.
                    pagedPrograms[0].Note = allPrograms.Count.ToString();
                    return pagedPrograms.AsQueryable();
                }
                // A page past the end returns null rather than an empty list.
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                return null;
            }
        }


        /// <summary>
        /// Save user's factory restrict.
        /// </summary>
        /// <param name="userUID">The user's UID.</param>
        /// <param name="facotoriesJson">Factories json.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult SaveUserFactoryRestrict(string userUID, string facotoriesJson)
        {
            // Saves the factories a user is restricted to. It returns a BreezeQueryResult with a
            // localized success message or the exception text.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var factories = JsonHelper.ToObject<List<RENVATECFactory>>(facotoriesJson);
                // When the JSON deserializes to null, the service call is skipped but success is
                // still reported.
                if (factories != null)
                {
                    _renvatecDataService.SetUserFactoryRestrict(userUID, factories);
                }
                result.IsSuccess = true;
                // The session language is set before the resource is read so the success message
                // is localized.
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                result.Message = RENVATECStrings.Properties.Resources.Controller_SaveUserFactoryRestrict;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
        }

        /// <summary>
        /// Get program data.
        /// </summary>
        /// <param name="programUidOrName">The program UID or name.</param>
        /// <param name="programVersion">The program version number.</param>
        /// <returns>The program's data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public RENVATECProgram GetProgramData(string programUidOrName, string programVersion)
        {
            try
            {
                // The argument may be a UID or a name, and programVersion selects the version; the
                // data service resolves both.
                return _renvatecDataService.GetProgramData(programUidOrName, programVersion);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Set program data.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult SetProgramData(string programUID, string programsFilesJson, string restoreFilesJson, string facotoriesJson)
        {
            // Deserializes three JSON lists (program files, restore files, factories) and passes
            // them to the data service together with the program UID.
            var result = new BreezeQueryResult();
            try
            {
                var programFiles = JsonHelper.ToObject<List<RENVATECFile>>(programsFilesJson);
                var restoreFiles = JsonHelper.ToObject<List<RENVATECFile>>(restoreFilesJson);
                var factories = JsonHelper.ToObject<List<RENVATECFactory>>(facotoriesJson);
                _renvatecDataService.SetProgramData(programUID, programFiles, restoreFiles, factories);
                result.IsSuccess = true;
                // The success message is a fixed English string, unlike the localized messages of
                // the user and role actions.
                result.Message = "Upload program files successfully!";
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }
        #endregion

        #region Users & Roles

        /// <summary>
        /// Save user role.
        /// </summary>
        /// <param name="userUid">The user's UID.</param>
        /// <param name="renvatecRoleJson">The inspector role.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult SaveUserRENVATECRole(string userUid, string renvatecRoleJson)
        {
            // Replaces a user's roles with the roles deserialized from JSON, then returns a
            // localized confirmation or the exception text.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var roles = JsonHelper.ToObject<List<RENVATECRole>>(renvatecRoleJson);
                _renvatecDataService.SetUserRoles(userUid, roles);
                result.IsSuccess = true;
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                result.Message = RENVATECStrings.Properties.Resources.Controller_SaveUserInspctRole;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
        }

        /// <summary>
        /// Get users.
        /// </summary>
        /// <returns>Users list.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECUser> GetUsers()
        {
            // Returns all users. The entry that matches the logged-in user gets the permissions
            // stored in the session copied onto it.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var users = _renvatecDataService.GetUsers();
                // GetCurrentUser prefers the session copy and falls back to the data service.
                var currentUser = GetCurrentUser();
                // The match compares SPFLoginName exactly, so it is case-sensitive here, whereas
                // GetUserData compares without regard to case.
                var listUser = users != null && currentUser != null ? users.FirstOrDefault(p => p.SPFLoginName == currentUser.SPFLoginName) : null;
                if (listUser != null && currentUser != null)
                {
                    // The session copy holds the permissions attached at login, so only the
                    // current user's entry carries them.
                    listUser.Permissions = currentUser.Permissions;
                }
                logger.LogBreezeAPIExit(apiName);
                // The cast gives the conditional expression a single type when the users list is
                // null.
                return users != null ? users.AsQueryable() : (IQueryable<RENVATECUser>)null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Get user data.
        /// </summary>
        /// <param name="userUidOrName">The user's UID.</param>
        /// <returns>Current user.</returns>
        [SessionActionFilter]
        [HttpGet]
        public RENVATECUser GetUserData(string userUidOrName)
        {
            // Returns one user by UID or name. If that user is the logged-in user, the record
            // carries the permissions held in the session.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var user = _renvatecDataService.GetUserData(userUidOrName);
                var currentUser = GetCurrentUser();
                // The comparison ignores case and uses the current culture's rules.
                if (user != null &&
                    currentUser != null &&
                    string.Equals(user.SPFLoginName, currentUser.SPFLoginName, StringComparison.CurrentCultureIgnoreCase))
                {
                    user.Permissions = currentUser.Permissions;
                }
                logger.LogBreezeAPIExit(apiName);
                return user;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Get RENVATEC roles.
        /// </summary>
        /// <returns>Roles list.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECRole> GetRENVATECRoles()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // The list starts empty, so an exception from the service yields an empty queryable
            // instead of null.
            IList<RENVATECRole> roles = new List<RENVATECRole>();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                roles = _renvatecDataService.GetRENVATECRoles();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
            }
            // The exit is logged once after the try/catch, whichever path ran.
            logger.LogBreezeAPIExit(apiName);
            return roles.AsQueryable();
        }

        /// <summary>
        /// Get user RENVATEC roles.
        /// </summary>
        /// <param name="userUid">The user UID</param>
        /// <returns>User roles list.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECRole> GetUserRENVATECRoles(string userUid)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // As with the role list, the empty default means a failed service call returns no
            // roles rather than null.
            IList<RENVATECRole> roles = new List<RENVATECRole>();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                roles = _renvatecDataService.GetUserRENVATECRoles(userUid);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
            }
            logger.LogBreezeAPIExit(apiName);
            return roles.AsQueryable();
        }
        #endregion

        #region Options

        /// <summary>
        /// Get RENVATEC Options.
        /// </summary>
        /// <returns>Current option data.</returns>
        [HttpGet]
        public object GetRENVATECOptions()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Returns the option data exactly as the data service provides it; errors are
                // logged and rethrown.
                var options = _renvatecDataService.GetRENVATECOptions();
                logger.LogBreezeAPIExit(apiName);
                return options;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Lock user account.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <returns>If success, return true, else return false.</returns>
        [HttpGet]
        public BreezeQueryResult LockUser(string userName)
        {
            // Locks the named account on the configured server and site, then returns a localized
            // confirmation or the exception text.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Server and site names come from configuration, not from the request, so the
                // client can supply only the user name.
                var serverName = AppSettings.GetAppSetting("ServerName");
                var siteName = AppSettings.GetAppSetting("SiteName");
                _renvatecDataService.LockUser(userName, serverName, siteName);
                result.IsSuccess = true;
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                result.Message = RENVATECStrings.Properties.Resources.Controller_LockUser;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
        }
        #endregion

        #region Reports

        /// <summary>
        /// Get program's last downloading file names.
        /// </summary>
        /// <param name="programUID">The program UID.</param>
        /// <returns>The last download file names.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECFile> GetProgramTerminatedFiles(string programUID)
        {
            try
            {
                // A null list gives null; an exception is logged and rethrown.
                var files = _renvatecDataService.GetProgramTerminatedFiles(programUID);
                return files == null ? null : files.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }


        /// <summary>
        /// Get currency symbol
        /// </summary>
        [HttpGet]
        public string GetCurrencySymbol(string productionCurrency)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // The currency code is mapped to its symbol by the data service's
                // CurrencyCodeMapper.
                var currencySymbol = _renvatecDataService.CurrencyCodeMapper(productionCurrency);
                logger.LogBreezeAPIExit(apiName);
                return currencySymbol;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine rate chart data.
        /// </summary>
        /// <param name="machineUID">The machinie UID.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <returns>Machine using detail chart data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateMachineUsingDetailChartData(string machineUID, string startDate, string endDate)
        {
            try
            {
                // Both dates go through GetDateTime, so missing or unparsable text becomes the
                // current UTC time and does not cause an error.
                var reportDatas = _renvatecDataService.CreateMachineUsingDetailChartData(machineUID, GetDateTime(startDate), GetDateTime(endDate));
                if (reportDatas != null)
                {
                    return reportDatas.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine using detail text.
        /// </summary>
        /// <param name="machineUID">The machine UID.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns>Machine using detai text.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECExecuteRecord> CreateMachineUsingDetailTextData(string machineUID, string startDate, string endDate, int displayCount, int pageIndex, bool isGetFromDB)
        {
            // Returns one page of execution records for a machine and period. The first record's
            // Note holds the total number of pages.
            try
            {
                // isGetFromDB is passed to the data service, which decides where the records come
                // from.
                var datas = _renvatecDataService.CreateMachineUsingDetailTextData(machineUID, GetDateTime(startDate), GetDateTime(endDate), isGetFromDB);
                if (datas == null)
                {
                    return null;
                }
                // Page 0 is treated as page 1.
                if (pageIndex == 0)
                {
                    pageIndex++;
                }
                // A displayCount of 0 returns every record unpaged; this also keeps the page-count
                // division below from ever dividing by zero.
                if (displayCount == 0)
                {
                    return datas.AsQueryable();
                }
                // Keeps the records at positions [(pageIndex-1)*displayCount,
                // pageIndex*displayCount) of the full list.
                var pagedData = datas.Where(p => datas.IndexOf(p) >= (pageIndex - 1) * displayCount && datas.IndexOf(p) < pageIndex * displayCount).ToList();

                if (pagedData.Count > 0)
                {
                    // Page count is the ceiling of count/displayCount, with a minimum of 1. For
                    // example, 23 records at 10 per page give 2 plus 1 for the remainder 3, which
                    // is "3"; 7 records at 10 per page give 7/10 = 0, which becomes "1".
                    pagedData[0].Note = (datas.Count / displayCount > 0 ? datas.Count / displayCount + (datas.Count % displayCount > 0 ? 1 : 0) : 1).ToString();
                    return pagedData.AsQueryable();
                }
                // A page past the end returns null.
                return null;

            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine using detail text excel
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public void CreateMachineUsingDetailTextExcel(string machineUID, string startDate, string endDate)
        {
            // Streams the machine's execution records for the period as an HTML table that is
            // downloaded with an Excel content type and an .xls file name. The data is always read
            // with isGetFromDB set to true.
            try
            {
                var datas = _renvatecDataService.CreateMachineUsingDetailTextData(machineUID, GetDateTime(startDate), GetDateTime(endDate), true);
                // The session language is applied before the column captions are read from
                // resources.
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                var sb = new StringBuilder(string.Empty);
                sb.Append("<table border=\"1\" width=\"100%\">");
                // The title cell spans 5 columns, matching the five data columns that follow.
                sb.Append("<tr height=\"80\">" + "<td colspan=\"5\" align=\"center\" style='font-size:40px'><b>" + RENVATECStrings.Properties.Resources.Client_MachineUsageDetailedText + "</b></td>" + "</tr>");
                sb.Append("<tr height=\"40\" align=\"center\"><td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_Number + "</td>"
                   + "<td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_MachineName + "</td>"
                   + "<td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_ProgramName + "</td>"
                   + "<td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_StartTime + "</td>"
                   + "<td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_Duration + "</td></tr>");
                for (int i = 0; i < datas.Count; i++)
                {
                    // The first column is a 1-based row number; the other four come from each
                    // record.
                    sb.Append("<tr height=\"40\" align=\"center\"><td>" + (i + 1).ToString() + "</td>"
                        + "<td>" + datas[i].RENVATECMachine.Name + "</td>"
                        + "<td>" + datas[i].RENVATECExecuteRecordRoutineName + "</td>"
                        + "<td>" + datas[i].RENVATECExecuteRecordStartTimeString + "</td>"
                        + "<td>" + datas[i].RENVATECExecuteRecordDuration + "</td></tr>"
                    );
                }
                sb.Append("</table>");
                // Response charset and encoding are set to UTF-8 so that localized captions keep
                // their characters.
                HttpContext.Current.Response.Charset = "UTF-8";
                HttpContext.Current.Response.ContentEncoding = Encoding.UTF8;
                // Sends the table as an attachment named MachineUsingDetailText.xls, URL-encoded
                // in UTF-8.
                HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode("MachineUsingDetailText.xls", Encoding.UTF8));
                HttpContext.Current.Response.ContentType = "application/ms-excel";
                HttpContext.Current.Response.Write(sb);
                // Flush sends the table, and Response.End then stops the response, so Web API
                // writes nothing after the table.
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.End();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine using pie chart data.
        /// </summary>
        /// <param name="machineUID">The machinie UID.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="workTime">Work time.</param>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateMachineUsingPieChartData(string machineUID, string startDate, string endDate, string workTime)
        {
            try
            {
                // Unlike the detail actions, this passes the date strings and workTime through
                // unparsed; the data service interprets them.
                var reportDatas = _renvatecDataService.CreateMachineUsingPieChartData(machineUID, startDate, endDate, workTime);
                if (reportDatas != null)
                {
                    return reportDatas.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine using up-time chart data.
        /// </summary>
        /// <param name="machineUID">The machinie UID.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        [SessionActionFilter]
        [HttpGet]
        public RENVATECReportData CreateMachineUsingUptimeChartData(string machineUID, string startDate, string endDate)
        {
            try
            {
                // Combines the uptime entries into one object. DataList is the Data values joined
                // by ';' and Content is the names joined by ';' in the same order; for example,
                // Data 5 and 3 with names Run and Idle give "5;3" and "Run;Idle".
                var reportData = _renvatecDataService.CreateMachineUsingUptimeChartData(machineUID, GetDateTime(startDate), GetDateTime(endDate));
                if (reportData.Count > 0)
                {
                    return new RENVATECReportData { DataList = string.Join(";", reportData.Select(p => p.Data.ToString()).ToArray()), Content = string.Join(";", reportData.Select(p => p.Name).ToArray()) };
                }
                // An empty result gives null rather than an object with empty strings.
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine using rate chart data.
        /// </summary>
        /// <param name="machinesJson">The machines' json.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="workTime">Work time.</param>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateMachineUsingRateChartData(string machinesJson, string startDate, string endDate, string workTime)
        {
            try
            {
                // An empty or missing machine list returns null without calling the data service.
                var machines = JsonHelper.ToObject<List<RENVATECMachine>>(machinesJson);
                if (machines == null || machines.Count == 0)
                {
                    return null;
                }
                var reportDatas = _renvatecDataService.CreateMachineUsingRateChartData(machines, startDate, endDate, workTime);
                if (reportDatas != null)
                {
                    return reportDatas.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine using effective chart data.
        /// </summary>
        /// <param name="machinesJson">The machines' json.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="workTime">Work time.</param>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateMachineUsingEffectiveChartData(string machinesJson, string startDate, string endDate, string workTime)
        {
            try
            {
                // The same machine-list check applies: no machines means null and no service call.
                var machines = JsonHelper.ToObject<List<RENVATECMachine>>(machinesJson);
                if (machines == null || machines.Count == 0)
                {
                    return null;
                }
                var reportDatas = _renvatecDataService.CreateMachineUsingEffectiveChartData(machines, startDate, endDate, workTime);
                if (reportDatas != null)
                {
                    return reportDatas.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create machine status hours report data.
        /// </summary>
        /// <param name="machinesJson">The machines' json.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="workTime">Work time.</param>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateMachineStatusHours(string machinesJson, string startDate, string endDate, string workTime)
        {
            try
            {
                // Machines, raw date strings and workTime go to the data service unparsed.
                var machines = JsonHelper.ToObject<List<RENVATECMachine>>(machinesJson);
                if (machines == null || machines.Count == 0)
                {
                    return null;
                }
                var reportDatas = _renvatecDataService.CreateMachineStatusHours(machines, startDate, endDate, workTime);
                return reportDatas == null ? null : reportDatas.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create user rate chart data.
        /// </summary>
        /// <param name="usersJson">The users' json.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        [SessionActionFilter]
        [HttpGet]
        public RENVATECReportData CreateUserRateChartData(string usersJson, string startDate, string endDate, string workTimeUnit)
        {
            try
            {
                // An empty or missing user list returns null without calling the service.
                var users = JsonHelper.ToObject<List<RENVATECUser>>(usersJson);
                if (users == null || users.Count == 0)
                {
                    return null;
                }
                // Dates are parsed with GetDateTime, while workTimeUnit is passed through as text.
                var reportData = _renvatecDataService.CreateUserRateChartData(users, GetDateTime(startDate), GetDateTime(endDate), workTimeUnit);
                if (reportData.Count > 0)
                {
                    // Produces three parallel ';'-joined strings: DataList from Data, DataList1
                    // from Data2 and Content from Name. The nth value of each list belongs to the
                    // same entry.
                    return new RENVATECReportData { DataList = string.Join(";", reportData.Select(p => p.Data.ToString()).ToArray()), DataList1 = string.Join(";", reportData.Select(p => p.Data2.ToString()).ToArray()), Content = string.Join(";", reportData.Select(p => p.Name).ToArray()) };
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Create measurment qualifed chart data.
        /// </summary>
        /// <param name="machinesJson">The machines' json.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateMeasurementQualifiedChartData(string machinesJson, string startDate, string endDate)
        {
            try
            {
                // An empty or missing machine list returns null before any service call.
                var machines = JsonHelper.ToObject<List<RENVATECMachine>>(machinesJson);
                if (machines == null || machines.Count == 0)
                {
                    return null;
                }
                var reportDatas = _renvatecDataService.CreateMeasurementQualifiedChartData(machines, GetDateTime(startDate), GetDateTime(endDate));
                if (reportDatas != null)
                {
                    return reportDatas.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }



        /// <summary>
        /// Create measurment qualifed chart data by factory.
        /// </summary>
        /// <param name="dateFilter">date filter</param>
        /// <returns>Return a collection of measurment qualifed chart data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateMeasurementQualifiedChartDataByFilter(string dateFilter)
        {
            try
            {
                // The whole date filter string is interpreted by the data service.
                var reportDatas = _renvatecDataService.CreateMeasurementQualifiedChartDataByFilter(dateFilter);
                if (reportDatas != null)
                {
                    return reportDatas.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// Get notifications.
        /// </summary>
        /// <param name="days">Day count.</param>
        /// <returns>Notifications.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECInfoNotify> GetNotifications(int days)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // The days count is passed through unchanged; a null result gives null.
                var notifies = _renvatecDataService.GetNotifications(days);
                logger.LogBreezeAPIExit(apiName);
                return notifies == null ? null : notifies.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Search measurement report.
        /// </summary>
        /// <param name="machinesJson">The machines' json.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="displayCount">Reports display count.</param>
        /// <param name="pageIndex">Pagination index.</param>
        /// <param name="keyword">The key words.</param>
        /// <param name="isOutTolerance">If true, find out of tolerance reports.</param>
        /// <returns>Search result.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReport> SearchMeasurementReport(string machinesJson, string startDate, string endDate, int displayCount,
            int pageIndex, string keyword, bool isOutTolerance, bool isGetFromDB)
        {
            // Searches measurement reports for the listed machines and period. It can keep only
            // out-of-tolerance reports, filter by keywords and cut to one page. The first report's
            // Note holds the page count.
            try
            {
                var machines = JsonHelper.ToObject<List<RENVATECMachine>>(machinesJson);
                // Dates go through GetDateTime, so missing or unparsable dates become the current
                // UTC time.
                var reports = _renvatecDataService.SearchMeasurementReport(machines, GetDateTime(startDate), GetDateTime(endDate), isGetFromDB);
                if (reports == null)
                {
                    return null;
                }
                // A negative displayCount or pageIndex returns every report, and neither the
                // tolerance filter nor the keyword filter is applied on this path.
                if (displayCount < 0 || pageIndex < 0)
                {
                    return reports.AsQueryable();
                }
                if (isOutTolerance)
                {
                    // Keeps only reports in which not every dimension is within tolerance.
                    reports = reports.Where(p => !p.IsAllDimensionsInTolerance).ToList();
                }
                // Keeps reports whose file name contains every space-separated keyword; an empty
                // keyword leaves the list unchanged.
                reports = GetReportsByKeyword(reports, keyword);
                if (pageIndex == 0)
                {
                    pageIndex += 1;
                }
                // With a displayCount of 0, the page range [(p-1)*0, p*0) is empty, so the method
                // returns null below and never reaches the division.
                var pagedReports = reports.Where(p => reports.IndexOf(p) >= (pageIndex - 1) * displayCount && reports.IndexOf(p) < pageIndex * displayCount).ToList();

                if (pagedReports.Count > 0)
                {
                    // Page count is the ceiling of count/displayCount, with a minimum of 1. For
                    // example, 41 reports at 20 per page give 2 plus 1, which is "3".
                    pagedReports[0].Note = (reports.Count / displayCount > 0 ? reports.Count / displayCount + (reports.Count % displayCount > 0 ? 1 : 0) : 1).ToString();
                    return pagedReports.AsQueryable();
                }
                return null;

            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Search measurement report by machine.
        /// </summary>
        /// <param name="machineUID">The machine UID.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="isGetFromDB">If true, get report data from DB.</param>
        /// <returns>Search result.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReport> SearchMeasurementReportByMachine(string machineUID, string startDate, string endDate, bool isGetFromDB)
        {
            try
            {
                // The one machine UID is wrapped in a placeholder machine that carries only its
                // UID, so the list-based search can be reused. No paging or filtering is applied.
                var machines = new List<RENVATECMachine>();
                var machine = new RENVATECMachine();
                machine.UID = machineUID;
                machines.Add(machine);
                var reports = _renvatecDataService.SearchMeasurementReport(machines, GetDateTime(startDate), GetDateTime(endDate), isGetFromDB);

                if (reports == null)
                {
                    return null;
                }
                return reports.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Search measurement report by machine.
        /// </summary>
        /// <param name="queryCount">Query count.</param>
        /// <returns>Get the specfied count of measurment reports.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReport> SearchMeasurementReportByCount(string queryCount)
        {
            try
            {
                // The requested count is passed as text, and the data service decides how many
                // reports to return.
                var reports = _renvatecDataService.SearchMeasurementReportByCount(queryCount);
                if (reports != null)
                {
                    return reports.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Search log data.
        /// </summary>
        /// <param name="usersJson">The login user json.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="displayCount">Reports display count.</param>
        /// <param name="pageIndex">Pagination index.</param>
        /// <param name="keyword">The key words.</param>
        /// <returns>Search result.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECActivity> SearchLogData(string usersJson, string startDate, string endDate, int displayCount,
            int pageIndex, string keyword, bool isGetFromDB)
        {
            try
            {
                // Deserializes the users whose activity to search, then asks the data service for
                // their log entries in the period.
                var users = JsonHelper.ToObject<List<RENVATECUser>>(usersJson);
                // The fourth argument is always null and the last is always true.
                var logDatas = _renvatecDataService.SearchLogData(GetDateTime(startDate), GetDateTime(endDate), users, null, isGetFromDB, true);
                if (!string.IsNullOrEmpty(keyword))
                {
                    // The keyword filter is a case-insensitive substring match on the Operation
                    // text.
                    logDatas = logDatas.Where(p => p.Operation.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                }
                // Page 0 is treated as page 1.
                if (pageIndex == 0)
                {
                    pageIndex += 1;
                }
                // The same position-range paging as the report search is used; a displayCount of 0
                // gives an empty page, so the method returns null.
                var pagedData = logDatas.Where(p => logDatas.IndexOf(p) >= (pageIndex - 1) * displayCount && logDatas.IndexOf(p) < pageIndex * displayCount).ToList();

                if (pagedData.Count > 0)
                {
                    // Stores the page count, the ceiling of total/displayCount with a minimum of
                    // 1, in the first entry's Note.
                    pagedData[0].Note = (logDatas.Count / displayCount > 0 ? logDatas.Count / displayCount + (logDatas.Count % displayCount > 0 ? 1 : 0) : 1).ToString();
                    return pagedData.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Log data to excel
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public void LogDataToExcel(string usersJson, string startDate, string endDate, string keyword)
        {
            // Exports the filtered activity log as an HTML table with an Excel content type,
            // always reading with isGetFromDB set to true and without paging.
            try
            {
                var users = JsonHelper.ToObject<List<RENVATECUser>>(usersJson);
                var datas = _renvatecDataService.SearchLogData(GetDateTime(startDate), GetDateTime(endDate), users, null, true, true);
                if (!string.IsNullOrEmpty(keyword))
                {
                    datas = datas.Where(p => p.Operation.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                }
                // The session language is applied so the title and column captions are localized.
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                var sb = new StringBuilder(string.Empty);
                sb.Append("<table border=\"1\" width=\"100%\">");
                // The title spans 3 columns, matching the date, user and operation columns.
                sb.Append("<tr height=\"80\">" + "<td colspan=\"3\" align=\"center\" style='font-size:40px'><b>" + RENVATECStrings.Properties.Resources.Client_Log + "</b></td>" + "</tr>");
                sb.Append("<tr height=\"40\" align=\"center\"><td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_DateTime + "</td>"
                   + "<td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_UserName + "</td>"
                   + "<td style='background-color:#8DEEEE'>" + RENVATECStrings.Properties.Resources.Client_Operation + "</td></tr>");
                for (int i = 0; i < datas.Count; i++)
                {
                    // Dates use the "MMMM dd, yyyy HH:mm" pattern: full month name in the thread's
                    // current culture, two-digit day, four-digit year and 24-hour time.
                    sb.Append("<tr height=\"40\" align=\"center\"><td>" + datas[i].OperationDate.ToString("MMMM dd, yyyy HH:mm") + "</td>"
                        + "<td>" + datas[i].UserName + "</td>"
                        + "<td>" + datas[i].Operation + "</td></tr>"
                    );
                }
                sb.Append("</table>");
                HttpContext.Current.Response.Charset = "UTF-8";
                HttpContext.Current.Response.ContentEncoding = Encoding.UTF8;
                // The attachment is named Log.xls.
                HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode("Log.xls", Encoding.UTF8));
                HttpContext.Current.Response.ContentType = "application/ms-excel";
                HttpContext.Current.Response.Write(sb);
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.End();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }
        /// <summary>
        /// Table download
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public void GetReportFileURL(string reportUID)
        {
            // Downloads the report file from the URL stored for the report and relays it to the
            // client as an attachment. An empty URL ends the request with no body.
            try
            {
                var fileURL = _renvatecDataService.GetReportFileURL(reportUID);
                if (string.IsNullOrEmpty(fileURL))
                {
                    return;
                }
                // The file name is everything after the last '/' of the URL.
                var index = fileURL.LastIndexOf("/") + 1;
                var fileName = fileURL.Substring(index, fileURL.Length - index);

                Stream stream = null;
                // Fetches the file with a plain web request and returns without output if no
                // stream comes back.
                stream = ((HttpWebRequest)WebRequest.Create(fileURL)).GetResponse().GetResponseStream();
                if (stream == null)
                {
                    return;
                }
                var memoryStream = new MemoryStream();
                // The file is copied through a 65536-byte buffer into memory.
                var data = new byte[0x10000];
                int chunkSize;
                while ((chunkSize = stream.Read(data, 0, data.Length)) > 0)
                {
                    memoryStream.Write(data, 0, chunkSize);
                }
                stream.Close();
                // The whole file is held in memory as one byte array before it is written to the
                // response.
                var fileByte = memoryStream.ToArray();
                memoryStream.Close();
                var response = HttpContext.Current.Response;
                response.ContentType = "application/octet-stream";
                // The file name is URL-encoded in UTF-8 in the Content-Disposition header.
                response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                response.BinaryWrite(fileByte);
                response.Flush();
                // Response.End stops the response after the binary body, so Web API writes nothing
                // after the file.
                response.End();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get machine temperatures.
        /// </summary>
        /// <param name="machineUID">The machine uid string.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECMachineTemperature> GetMachineTemperatures(string machineUID, string startDate, string endDate)
        {
            try
            {
                IList<RENVATECMachineTemperature> results = null;
                if (results != null)
                {
                    return results.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// create factories dashboard report data
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECFactory> CreateFactoriesDashboardReportData(string dateFilter)
        {
            // The date filter goes to the data service; a null list gives null.
            try
            {
                var factories = _renvatecDataService.CreateFactoriesDashboardReportData(dateFilter);
                if (factories != null)
                {
                    return factories.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the production currency codes known to the factories; a null list gives null.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<string> GetFactoryProductionCurrencyList()
        {
            try
            {
                var factories = _renvatecDataService.GetFactoryProductionCurrencyList();
                if (factories != null)
                {
                    return factories.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the machine category names; a null list gives null.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<string> GetMachineCategories()
        {
            try
            {
                var machinecategories = _renvatecDataService.GetMachineCategories();
                if (machinecategories != null)
                {
                    return machinecategories.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the types within the named machine category; a null list gives null.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<string> GetMachineCategoryTypes(string categoryName)
        {
            try
            {
                var machinecategories = _renvatecDataService.GetMachineCategoryTypes(categoryName);
                if (machinecategories != null)
                {
                    return machinecategories.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns device performance data across factories for the date filter; a null list gives
        /// null.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateDevicePerformanceDataForFactories(string dateFilter)
        {
            try
            {
                var programs = _renvatecDataService.CreateDevicePerformanceDataForFactories(dateFilter);
                if (programs != null)
                {
                    return programs.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns operator performance data across factories for the date filter. Unlike its
        /// device counterpart, this action carries no SessionActionFilter attribute.
        /// </summary>
        [HttpGet]
        public IQueryable<RENVATECReportData> CreateOperatorPerformanceDataForFactories(string dateFilter)
        {
            try
            {
                var programs = _renvatecDataService.CreateOperatorPerformanceDataForFactories(dateFilter);
                if (programs != null)
                {
                    return programs.AsQueryable();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }
        #region QDAS

        /// <summary>
        /// get qdas url
        /// </summary>
        /// <returns>qdas url</returns>
        [SessionActionFilter]
        [HttpGet]
        public object GetQdasUrl()
        {
            // Returns the statistics application's entry URL, built from the QDasServerName and
            // QDasSiteName settings followed by "main.html".
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // CombineUrl receives the three segments in order: server name, site name, page.
                var qdasUrl = RENVATECApplication.CombineUrl(new string[] { AppSettings.GetAppSetting("QDasServerName"), AppSettings.GetAppSetting("QDasSiteName"), "main.html" });
                logger.LogBreezeAPIExit(apiName);
                return qdasUrl;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                // The client receives a fixed message; the real error appears only in the log, as
                // its message text.
                throw new Exception("Error loading QS-STAT.");
            }
        }


        /// <summary>
        /// Initializes products list cache if cache has expired
        /// </summary>
        /// <returns>The Q-DAS parts list.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECPart> GetQdasPartsList()
        {
            // Returns the part list by reading all parts from the QDAS service and passing them to
            // the product service. Both services are prepared first.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Sets QDASEnabled from configuration. Its BreezeQueryResult is not checked, and
                // it catches its own errors, so a bad setting does not stop this method.
                InitializeQDASRepository();
                // The product cache is primed with the data service's SPF session before any
                // product lookups.
                serviceSPF.InitializeProductsCache(_renvatecDataService.GetSPFSession());
                var qdasProducts = serviceQDAS.GetAllParts();
                // The product service turns the QDAS parts into the returned part list.
                var products = serviceSPF.GetQdasPartsList(qdasProducts);
                logger.LogBreezeAPIExit(apiName);
                return products == null ? null : products.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the QDASEnabled setting into serviceQDAS.QDASEnabled and returns a localized
        /// confirmation.
        /// </summary>
        [HttpGet]
        public BreezeQueryResult InitializeQDASRepository()
        {

            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // bool.Parse accepts "True" or "False" in any letter case. A missing value or any
                // other text throws, which is reported as IsSuccess false with the exception
                // message.
                serviceQDAS.QDASEnabled = bool.Parse(AppSettings.GetAppSetting("QDASEnabled"));
                result.IsSuccess = true;
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                result.Message = RENVATECStrings.Properties.Resources.Controller_QdasInitialization;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Initializes products list cache if cache has expired
        /// </summary>
        /// <returns>The products list.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECPart> GetProductsList()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // The cache is primed before GetProductsList reads from it.
                serviceSPF.InitializeProductsCache(_renvatecDataService.GetSPFSession());
                IList<RENVATECPart> products = serviceSPF.GetProductsList();
                logger.LogBreezeAPIExit(apiName);
                return products == null ? null : products.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Returns the tree of Products (BOMs since the roots are respective RENVATECPart objects), Parts, CADRevisions, InspectionPlans, Characteristics associated with the selected Product.
        /// </summary>
        /// <returns>product tree</returns>
        [SessionActionFilter]
        [HttpGet]
        public RENVATECPart GetProductTree([FromUri] RENVATECPart selectedProduct)
        {
            // Returns the product's part tree for the product bound from the query string; only
            // its UID is used.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                RENVATECPart result = serviceSPF.GetProductPartTree(selectedProduct.UID);
                logger.LogBreezeAPIExit(apiName);
                return result == null ? null : result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Get all released revisions and return list of CADRevisions.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<MMSCADRevision> GetPartRevisions([FromUri] string partUID)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                IList<MMSCADRevision> revisions = serviceSPF.GetRevisions(partUID);
                // A null revision list is iterated as an empty list, so the loop never sees null.
                foreach (MMSCADRevision rev in revisions ?? new List<MMSCADRevision>())
                {
                    // Each revision's inspection plans are replaced by a copy sorted newest
                    // version first.
                    IList<RENVATECInspectionPlan> IPlans = rev.InspectionPlans.OrderByDescending(s => s.Version).ToList();
                    rev.InspectionPlans = IPlans;
                }
                logger.LogBreezeAPIExit(apiName);
                return revisions == null ? null : revisions.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Get downloadable CAD file
        /// </summary>
        [HttpGet]
        public void GetCadFile([FromUri] string cadFileUrl)
        {
            // Fetches CAD file bytes through the product service and sends them as an attachment
            // with the fixed name "cadfile".
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var fileBinary = serviceSPF.GetCadFile(cadFileUrl);

                var response = HttpContext.Current.Response;
                response.ContentType = "application/octet-stream";
                response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode("cadfile", System.Text.Encoding.UTF8));
                // When no bytes come back, the response still goes out as an empty attachment.
                if (fileBinary != null) response.BinaryWrite(fileBinary);
                response.Flush();
                response.End();
                logger.LogBreezeAPIExit(apiName);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Get current revisions and return object containing list of CADRevisions.
        /// </summary>
        [HttpGet]
        public IQueryable<MMSCADRevision> GetQdasStatus()
        {
            // Returns the current revisions with quality data merged in, based on the
            // characteristics and their status from the QDAS service.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                IList<MMSCADRevision> revisions = serviceSPF.GetCurrentRevisions();
                if (revisions != null)
                {
                    foreach (MMSCADRevision rev in revisions)
                    {
                        // Every revision is marked as loaded before its characteristics are looked
                        // up.
                        rev.QdasDataLoaded = true; //default for control
                        // Characteristics are looked up by revision UID; a null result leaves the
                        // revision without QDAS data.
                        IDictionary<string, QDASCharacteristic> chars = serviceQDAS.GetCharacteristicsWithStatus(rev.UID);
                        if (chars != null)
                        {
                            // The product service copies the matching QDAS data onto the revision.
                            serviceSPF.MatchQdasData(rev, chars);
                        }
                    }
                }
                // Logs the current user name together with the QDAS service's session state.
                logger.LogInfo(GetCurrentUserName() + "  " + serviceQDAS.getSessionState());
                logger.LogBreezeAPIExit(apiName);
                return revisions == null ? null : revisions.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Gets list of available chart types
        /// </summary>
        [HttpGet]
        public IQueryable<QDASChartType> GetChartTypes()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                List<QDASChartType> chartTypes = serviceQDAS.GetChartTypes();
                logger.LogBreezeAPIExit(apiName);
                // A null chart type list gives null.
                return chartTypes == null ? null : chartTypes.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Get statistical data formatted for drawing a chart
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult getQDASChart([FromUri] QDASChartRequest chartRequest)
        {
            // Builds chart data through the QDAS service and returns it as the Message of a
            // BreezeQueryResult instead of returning a typed object.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            var breezeQueryResult = new BreezeQueryResult();

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // The product cache is primed before the chart request is handled.
                serviceSPF.InitializeProductsCache(_renvatecDataService.GetSPFSession());
                var jsonChart = serviceQDAS.GetChart(chartRequest);
                breezeQueryResult.Message = jsonChart;
                // IsSuccess reflects only whether chart JSON came back; a null chart gives
                // IsSuccess false with a null Message.
                breezeQueryResult.IsSuccess = jsonChart != null;
                logger.LogBreezeAPIExit(apiName);
                return breezeQueryResult;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                breezeQueryResult.IsSuccess = false;
                breezeQueryResult.Message = ex.Message;
                logger.LogBreezeAPIExit(apiName);
                return breezeQueryResult;
            }
        }

        /// <summary>
        /// Get list of hub  color combination criteria
        /// </summary>
        [HttpGet]
        public ColorMapCriteria GetColorMapCriteria([FromUri] string colorMapId)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Looks up the color map criteria by identifier through the product service.
                ColorMapCriteria result = serviceSPF.GetColorMapCriteria(colorMapId);
                logger.LogBreezeAPIExit(apiName);
                return result == null ? null : result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Save color map criteria to service 
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public string SetColorMapCriteria([FromUri] ColorMapCriteria colorMapCriteria)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Returns the product service's result string. On any failure it returns the
                // string "false", which the client must tell apart from a normal message.
                var messageResult = serviceSPF.SetColorMapCriteria(colorMapCriteria);
                logger.LogBreezeAPIExit(apiName);
                return messageResult;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return "false";
            }
        }

        /// <summary>
        /// Convert string to DateTime.
        /// </summary>
        private DateTime GetDateTime(string strDate)
        {
            // Parses a client date string with the current culture and
            // DateTimeStyles.AdjustToUniversal, so a value that carries a time zone designator is
            // converted to UTC.
            DateTime outDate = DateTime.UtcNow;
            // Null, empty or unparsable input falls back to the current UTC time, so a missing
            // start or end date quietly becomes "now".
            if (!DateTime.TryParse(strDate, null, DateTimeStyles.AdjustToUniversal, out outDate))
            {
                outDate = DateTime.UtcNow;
            }
            return outDate;
        }

        /// <summary>
        /// Get measurement reports by keyword.
        /// </summary>
        /// <param name="reports">measurement reports</param>
        /// <param name="keyword">keyword</param>
        private IList<RENVATECReport> GetReportsByKeyword(IList<RENVATECReport> reports, string keyword)
        {
            // Keeps the reports whose RENVATECReportReportFile contains every space-separated word
            // of keyword, ignoring case. For example, "abc 12" keeps "ABC_0012.pdf" but not
            // "ABC_0034.pdf".
            IList<RENVATECReport> retReports = new List<RENVATECReport>();
            if (string.IsNullOrEmpty(keyword) || reports == null || reports.Count == 0)
            {
                // An empty keyword, or an empty or null list, returns the input list itself
                // unchanged.
                return reports;
            }
            // The split is on single spaces, so consecutive spaces produce empty words. An empty
            // word is found in every string, so it rejects nothing.
            var words = keyword.Split(' ');
            reports.ForEach(p =>
            {
                bool isContainKeyword = true;
                words.ForEach(r =>
                {
                    // Once one word is missing, the flag stays false for the remaining words.
                    isContainKeyword = isContainKeyword && !(p.RENVATECReportReportFile.IndexOf(r, StringComparison.OrdinalIgnoreCase) < 0);
                }
                 );
                if (isContainKeyword)
                {
                    retReports.Add(p);
                }
            }
            );
            return retReports;
        }

        /// <summary>
        /// check license usage
        /// </summary>
        private void CheckLicense(RENVATECUser loginUser)
        {
            // Checks out licenses for the capabilities the user has: product and pulse views each
            // get a yes/no checkout, and the factory view gets a license count. Exceptions are
            // logged and swallowed so login can continue.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Skips all checkouts when there is no user or no QDAS service.
                if (loginUser == null || serviceQDAS == null)
                {
                    logger.LogBreezeAPIExit(apiName);
                    return;
                }
                // A license is checked out only when the user has the matching capability, so the
                // license flags of a user without a capability keep their existing values.
                if (loginUser.CanProductView)
                {
                    loginUser.HasProductViewLicense = serviceQDAS.CheckoutLicense(RENVATECLicType.RENVATECProductLic);
                }
                if (loginUser.CanPulseView)
                {
                    loginUser.HasPulseViewLicense = serviceQDAS.CheckoutLicense(RENVATECLicType.RENVATECPulseLic);
                }
                if (loginUser.CanFactoryView)
                {
                    loginUser.FactoryCountLic = serviceQDAS.CheckLicenseCount(RENVATECLicType.RENVATECFactoryLic);
                }
                logger.LogBreezeAPIExit(apiName);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
            }
        }

        /// <summary>
        /// release license usage
        /// </summary>
        private void ReleaseLicense()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                RENVATECUser loginUser = GetSessionCurrentUser();
                if (loginUser == null)
                {
                    logger.LogBreezeAPIExit(apiName);
                    return;
                }
                if (loginUser.HasProductViewLicense)
                {
                    serviceQDAS.CheckinLicense(RENVATECLicType.RENVATECProductLic);
                }
                if (loginUser.HasPulseViewLicense)
                {
                    serviceQDAS.CheckinLicense(RENVATECLicType.RENVATECPulseLic);
                }
                logger.LogBreezeAPIExit(apiName);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
            }
        }

        /// <summary>
        /// Reads the user stored by Login in the session's SessionObject; it returns null when the
        /// session holds no such object.
        /// </summary>
        private RENVATECUser GetSessionCurrentUser()
        {
            RENVATECUser user = null;
            var session = HttpContext.Current.Session["SmartQualitySession"] as SessionObject;
            if (session != null)
            {
                user = session.SPFuser;
            }
            return user;
        }

        /// <summary>
        /// Returns the session user when present, and otherwise asks the data service for its
        /// current user.
        /// </summary>
        private RENVATECUser GetCurrentUser()
        {
            var user = GetSessionCurrentUser();
            if (user == null)
            {
                user = _renvatecDataService.GetCurrentUser();
            }
            return user;
        }

        /// <summary>
        /// Returns the current user's SPFLoginName, or an empty string when no user is known; used
        /// for log lines.
        /// </summary>
        private string GetCurrentUserName()
        {
            var user = GetCurrentUser();
            if (user == null)
            {
                return string.Empty;
            }

            return user.SPFLoginName;
        }

        /// <summary>
        /// Asks the data server whether VOD frames exist for the criteria bound from the query
        /// string; any failure returns false.
        /// </summary>
        [HttpGet]
        public bool VODFramesExist([FromUri] UXVODCriteria uxVODCriteria)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var exists = serviceDataServer.VODFramesExist(uxVODCriteria);
                logger.LogBreezeAPIExit(apiName);
                return exists;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return false;
            }
        }

        /// <summary>
        /// Returns VOD frame metadata as a JSON string in Message, logging both the request
        /// criteria and the serialized metadata.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult getVODFrameMetaData([FromUri] UXVODCriteria criteria)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                logger.LogInfo("BreezeController[getVODFrameMetaData] Criteria: " + criteria.ToString());
                // The metadata is serialized twice, once for the log line and once for the result
                // message.
                var vodMetaData = serviceDataServer.getVODFrameMetaData(criteria);
                logger.LogInfo("BreezeController[getVODFrameMetaData] VOD metadata: " + JsonHelper.ToJson(vodMetaData));
                result.Message = JsonHelper.ToJson(vodMetaData);
                // IsSuccess is true whenever serialization produced a non-null string.
                result.IsSuccess = result.Message != null;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Sends the data server's bytes for the frame id as an attachment named "vod.bin".
        /// </summary>
        [HttpGet]
        public void getVODFrame([FromUri] long id)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var fileBinary = serviceDataServer.getVODFrame(id);

                var response = HttpContext.Current.Response;
                response.ContentType = "application/octet-stream";
                response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode("vod.bin", System.Text.Encoding.UTF8));
                // BinaryWrite followed by Flush and End sends the bytes and stops the response.
                response.BinaryWrite(fileBinary);
                response.Flush();
                response.End();

                logger.LogBreezeAPIExit(apiName);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }

        /// <summary>
        /// Sends the theoretical binary for the id; it uses the same "vod.bin" attachment name as
        /// getVODFrame.
        /// </summary>
        [HttpGet]
        public void getTheoreticalBinary([FromUri] long id)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var fileBinary = serviceDataServer.getTheoreticalBinary(id);

                var response = HttpContext.Current.Response;
                response.ContentType = "application/octet-stream";
                response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode("vod.bin", System.Text.Encoding.UTF8));
                response.BinaryWrite(fileBinary);
                response.Flush();
                response.End();

                logger.LogBreezeAPIExit(apiName);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                throw ex;
            }
        }
        #endregion

        #region PULSE

        /// <summary>
        /// Configures the data server client from four settings and connects it. The properties
        /// must be assigned before connect() is called, because connect uses them.
        /// </summary>
        [HttpGet]
        public BreezeQueryResult InitializeDataServerService()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // bool.Parse throws on a missing or non-boolean DataServerEnabled value, which is
                // reported as IsSuccess false.
                serviceDataServer.enabled = bool.Parse(AppSettings.GetAppSetting("DataServerEnabled"));
                serviceDataServer.bindingType = AppSettings.GetAppSetting("DataServerBindingType");
                serviceDataServer.dataServerName = AppSettings.GetAppSetting("DataServerName");
                serviceDataServer.dataServerSiteName = AppSettings.GetAppSetting("DataServerSiteName");
                serviceDataServer.connect();
                result.IsSuccess = true;
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                result.Message = RENVATECStrings.Properties.Resources.Controller_DataServerInitialization;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Configures the pulse broker client from five BriveFenBroker... settings, including the
        /// port, and then connects it.
        /// </summary>
        [HttpGet]
        public BreezeQueryResult InitializePulseBrokerService()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                servicePulseBroker.enabled = bool.Parse(AppSettings.GetAppSetting("BriveFenBrokerEnabled"));
                servicePulseBroker.bindingType = AppSettings.GetAppSetting("BriveFenBrokerBindingType");
                servicePulseBroker.serverName = AppSettings.GetAppSetting("BriveFenBrokerServerName");
                servicePulseBroker.portNumber = AppSettings.GetAppSetting("BriveFenBrokerPortNumber");
                servicePulseBroker.siteName = AppSettings.GetAppSetting("BriveFenBrokerSiteName");
                servicePulseBroker.connect();
                result.IsSuccess = true;
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                result.Message = RENVATECStrings.Properties.Resources.Controller_RENVATECEdgeClientServiceInitialization;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Prepares the product cache, then the data server connection, then the broker connection.
        /// A failed step stops the sequence and returns IsSuccess false with a localized message.
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult InitializePulseServices()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            var result = new BreezeQueryResult();
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                serviceSPF.InitializeProductsCache(_renvatecDataService.GetSPFSession());
                // The result of the data server step is reused and overwritten by each later step.
                result = InitializeDataServerService();

                if (!result.IsSuccess)
                {
                    RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                    // The localized exception goes to the catch block below, which copies its
                    // message into the result, so the broker step is never attempted.
                    throw new Exception(RENVATECStrings.Properties.Resources.Pulse_DataServerService);
                }

                result = InitializePulseBrokerService();
                if (!result.IsSuccess)
                {
                    logger.LogBreezeAPIExit(apiName);
                    RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                    // A broker failure produces its own localized message in the same way.
                    throw new Exception(RENVATECStrings.Properties.Resources.Pulse_EdgeClientService);
                }
                result.IsSuccess = true;
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                // On full success, the message is the edge-client initialization text.
                result.Message = RENVATECStrings.Properties.Resources.Controller_RENVATECEdgeClientServiceInitialization;
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Get Pulse Machines
        /// </summary>
        /// <param name="factoryUID">The factory UID that machines blong to.</param>
        /// <param name="reloadFactory">If true, reload factory.</param>
        /// <returns>Pulse machines.</returns>
        [SessionActionFilter]
        [HttpGet]
        public PulseFactory GetPulseMachines(string factoryUID, bool reloadFactory)
        {
            // Builds the pulse view of a factory. Each machine gets its hubs, its selected sensors
            // with live states and a summary state, and machines with pulse data are sorted first.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Starts from the factory the product service holds as current. With
                // reloadFactory, the factory is instead reloaded from the data service and stored
                // back as current.
                RENVATECFactory factory = serviceSPF.GetCurrentFactory();
                if (reloadFactory)
                {
                    factory = _renvatecDataService.RefreshFactoryData(factoryUID, false);
                    serviceSPF.SetCurrentFactory(factory);
                }
                var result = new PulseFactory() { UID = factory.UID, Name = factory.Name };
                // Hub assignments for all machines are fetched in one call and matched to machines
                // by UID below.
                var machineHubsResult = serviceDataServer.GetMachineHubs(factory.RENVATECMachines);
                foreach (var machine in factory.RENVATECMachines)
                {
                    // HasPulseData starts false and becomes true only when a hub record matches
                    // the machine.
                    var machineData = new PulseMachine()
                    {
                        UID = machine.UID,
                        Name = machine.Name,
                        RENVATECMachineType = machine.RENVATECMachineType,
                        RENVATECMachineStandardTime = machine.RENVATECMachineStandardTime,
                        RENVATECMachinePictureFile = machine.RENVATECMachinePictureFile,
                        RENVATECFilePictureURL = machine.RENVATECFilePictureURL,
                        RENVATECFactoryUID = factory.UID,
                        HasPulseData = false
                    };
                    machineData.RENVATECFilePictureSmallURL = machine.RENVATECFilePictureSmallURL;
                    // Associate Pulse machine with machine hub if machine has associated hub(s).
                    var machineHub = machineHubsResult.FirstOrDefault(x => x.UID == machine.UID);
                    if (machineHub != null)
                    {
                        machineData.HasPulseData = true;
                        machineData.PulseHubs = machineHub.PulseHubs;

                        // Gathers the sensors of all the machine's hubs into one list, so the
                        // broker can be asked for their states in one call.
                        var pulseSensors = new List<PulseSensor>();

                        foreach (var hub in machineData.PulseHubs)
                        {
                            pulseSensors.AddRange(hub.PulseSensors);
                        }

                        // The broker returns the sensors with their current states, and only those
                        // marked IsSelected are kept on the machine.
                        foreach (var pulseSensor in servicePulseBroker.GetSensorStates(pulseSensors))
                        {
                            if (pulseSensor.IsSelected)
                            {
                                machineData.PulseSensors.Add(pulseSensor);
                            }
                        }

                        // The machine's summary state is computed from its selected sensors only.
                        machineData.PulseTypeStates = servicePulse.GetMachineSensorStates(machineData.PulseSensors);
                    }

                    result.PulseMachines.Add(machineData);
                }

                // Orders machines with pulse data first, then by MachinePulseState ascending. The
                // sorted copy replaces the original list.
                var newPulseMachines = result.PulseMachines.OrderByDescending(h => h.HasPulseData).ThenBy(s => s.PulseTypeStates.MachinePulseState).ToList();
                result.PulseMachines.Clear();
                result.PulseMachines = new List<PulseMachine>(newPulseMachines);

                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (EndpointNotFoundException exception)
            {
                logger.LogError(exception.Message, null);
                logger.LogBreezeAPIExit(apiName);
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                throw new Exception(RENVATECStrings.Properties.Resources.Pulse_ServiceEndpointException);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                // Any other failure becomes the generic localized pulse error; the original text
                // appears only in the log.
                throw new Exception(RENVATECStrings.Properties.Resources.Pulse_GeneralException);
            }
        }

        /// <summary>
        /// Save Pulse Machine Hubs
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public bool SavePulseMachineHubs(string machineUID, string machineName, string hubsJson)
        {
            // Saves the hub list deserialized from JSON as the machine's hub relationship and
            // returns the data server's boolean result.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var pulseHubs = JsonHelper.ToObject<List<PulseHub>>(hubsJson);
                var machineHub = serviceDataServer.SetMachineHubRelationship(machineUID, machineName, pulseHubs);
                logger.LogBreezeAPIExit(apiName);
                return machineHub;
            }
            catch (EndpointNotFoundException exception)
            {
                logger.LogError(exception.Message, null);
                logger.LogBreezeAPIExit(apiName);
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                throw new Exception(RENVATECStrings.Properties.Resources.Pulse_ServiceEndpointException);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                // Save failures other than an unreachable endpoint become the localized save
                // error.
                throw new Exception(RENVATECStrings.Properties.Resources.Pulse_SaveException);
            }
        }

        /// <summary>
        /// Get Machine Sensor Data
        /// </summary>
        [HttpGet]
        public IQueryable<PulseChartData> GetSensorData(string sensorId, int selectedTimeSpan)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // The sensor id and time span go to the data server unchanged; null comes back as
                // null.
                var sensors = serviceDataServer.GetSensorData(sensorId, selectedTimeSpan);

                if (sensors == null)
                {
                    logger.LogBreezeAPIExit(apiName);
                    return null;
                }
                logger.LogBreezeAPIExit(apiName);
                return sensors.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Set Available Pulse Hubs
        /// </summary>
        [HttpPost]
        public string SetAvailablePulseHubs(IList<PulseHub> hubs)
        {
            // Receives the hub list in the POST body and returns the pulse service's result
            // string, or null on failure.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var result = servicePulse.SetAvailablePulseHubs(hubs);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Get Assigned Pulse Hubs
        /// </summary>
        [HttpGet]
        public IList<PulseHub> GetAssignedPulseHubs()
        {
            // Reads the assigned hubs under a service account taken from configuration. It logs
            // in, primes the product cache, reads the hubs, and always logs out afterwards.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            IList<PulseHub> result = null;
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // The account credentials come from the SPFPulseUsername and SPFPulsePassword
                // settings, not from the request.
                string userName = AppSettings.GetAppSetting("SPFPulseUsername");
                string password = AppSettings.GetAppSetting("SPFPulsePassword");
                // Login sets the session culture to English and stores the service user in the
                // session. Its result is not checked; a failed login shows up only in the calls
                // that follow.
                Login(userName, password, false, "en");
                serviceSPF.InitializeProductsCache(_renvatecDataService.GetSPFSession());
                // The product service supplies every assigned hub, which the pulse service then
                // turns into the returned list.
                var allHubs = serviceSPF.GetAllAssignedHubs();
                result = servicePulse.GetAssignedPulseHubs(allHubs);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            finally
            {
                // Logout runs in finally, so the session is abandoned and the services are
                // disconnected even after an exception.
                Logout();
            }
        }

        /// <summary>
        /// Get EC Service Settings
        /// </summary>
        [HttpGet]
        public PulseConfig GetECServiceConfig()
        {
            // Passes five configuration values (three processing intervals in seconds, data server
            // name and site name) to the pulse service, which builds the config object.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                string pulseInterval = AppSettings.GetAppSetting("PulseProcessingIntervalInSeconds");
                string renvatecWebInterval = AppSettings.GetAppSetting("RENVATECWebProcessingIntervalInSeconds");
                string dataServerInterval = AppSettings.GetAppSetting("DataServerProcessingIntervalInSeconds");
                string dataServerName = AppSettings.GetAppSetting("DataServerName");
                string dataServerSiteName = AppSettings.GetAppSetting("DataServerSiteName");

                var result = servicePulse.GetPulseConfig(pulseInterval, renvatecWebInterval, dataServerInterval, dataServerName, dataServerSiteName);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Get Available Pulse Hubs
        /// </summary>
        [HttpGet]
        public IList<PulseHub> GetAvailablePulseHubs()
        {
            // Returns the available hubs, each marked as assigned or not, with its sensors
            // replaced by their live states from the broker.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var hubs = servicePulse.GetAvailablePulseHubs();
                var hubsAssigned = serviceDataServer.GetAssignedHubs();

                foreach (PulseHub pulseHub in hubs)
                {
                    if (hubsAssigned != null)
                    {
                        // A hub is assigned when its UID appears in the data server's assigned
                        // list; if that list is null, the flags are left unchanged.
                        pulseHub.IsAssigned = hubsAssigned.ToList().Exists(uid => uid == pulseHub.UID);
                    }
                    // Each hub's sensor list is replaced by the broker's copy with current states.
                    pulseHub.PulseSensors = servicePulseBroker.GetSensorStates(pulseHub.PulseSensors);
                }

                logger.LogBreezeAPIExit(apiName);
                return hubs;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }


        /// <summary>
        /// Get Dashboard Interval
        /// </summary>
        [HttpGet]
        public PulseDashboardConfig GetPulseDashboardConfig()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Both dashboard values are read as raw setting strings and interpreted by the
                // pulse service.
                string enabled = AppSettings.GetAppSetting("PulseDashboardRefreshEnabled");
                string interval = AppSettings.GetAppSetting("PulseDashboardRefreshIntervalInSeconds");
                var result = servicePulse.GetPulseDashboardConfig(enabled, interval);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Set EC Service status messages
        /// </summary>
        /// <param name="statusData">The status messages.</param>
        [HttpPost]
        public string SetECServiceStatus(IList<RENVATECStatus> statusData)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Forwards the posted status messages to the pulse service and returns its result
                // string, or null on failure.
                var result = servicePulse.SetECStatusMessages(statusData);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Get EC Service status messages, newest first
        /// </summary>
        [HttpGet]
        public IList<RENVATECStatus> GetECServiceStatusMessages()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Messages are ordered by Time, newest first.
                var messages = servicePulse.GetECStatusMessages().OrderByDescending(m => m.Time).ToList();
                logger.LogBreezeAPIExit(apiName);
                return messages;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Get latest hub events from web blog storage
        /// </summary>
        /// <param name="hubsJson">json enc</param>
        [HttpGet]
        public IQueryable<PulseEvent> GetPulseEvents(string hubsJson)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // hubsJson must be a JSON array of hub identifier strings.
                var hubs = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(hubsJson);
                // Asks the data server for at most 25 of the latest events across these hubs.
                var events = serviceDataServer.GetLatestHubEventsForWeb(hubs, 25);
                logger.LogBreezeAPIExit(apiName);
                return events.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }


        /// <summary>
        /// Get Default Hub
        /// </summary>
        [HttpGet]
        public PulseHub GetDefaultHub()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Reads the settings of one hub, identified by a fixed identifier written into the
                // code.
                var hub = serviceDataServer.GetHubSettings("A244C5F9-B80B-4230-AA3A-BC97EBAB4837");
                logger.LogBreezeAPIExit(apiName);
                return hub;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }


        /// <summary>
        /// Get Hubs
        /// </summary>
        [HttpGet]
        public IList<PulseHub> GetHubs()
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Returns the pulse service's hub list directly.
                return servicePulse.GetHubs();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Set Default Hub
        /// </summary>
        [HttpGet]
        public bool SetDefaultHub(string hubsJson)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // Only the first hub of the deserialized array is used; an empty array throws and
                // is reported as the localized save error.
                var pulseHubs = JsonHelper.ToObject<List<PulseHub>>(hubsJson);
                var result = serviceDataServer.SetDefaultHub(pulseHubs[0]);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                RENVATECApplication.Current.SetCurrentLanguage(HttpContext.Current.Session["UICulture"] as string);
                throw new Exception(RENVATECStrings.Properties.Resources.Pulse_SaveException);
            }
        }

        /// <summary>
        /// get factory pulse data.
        /// </summary>
        /// <param name="factoryUID">factory UID data.</param>
        /// <param name="reloadFactory">If true, reload factory.</param>
        /// <returns>pulse factory data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public PulseFactory GetPulseFactoryData(string factoryUID, bool reloadFactory)
        {
            // Builds the factory's machine list with hub assignments, like GetPulseMachines but
            // without sensor states, summary states or sorting. A failure returns null instead of
            // throwing.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);
                RENVATECFactory factory = serviceSPF.GetCurrentFactory();
                // With reloadFactory, the factory is reloaded from the data service and stored as
                // the product service's current factory.
                if (reloadFactory)
                {
                    factory = _renvatecDataService.RefreshFactoryData(factoryUID, false);
                    serviceSPF.SetCurrentFactory(factory);
                }
                var result = new PulseFactory() { UID = factory.UID, Name = factory.Name };
                var machineHubsResult = serviceDataServer.GetMachineHubs(factory.RENVATECMachines);
                foreach (var machine in factory.RENVATECMachines)
                {
                    var machineData = new PulseMachine()
                    {
                        UID = machine.UID,
                        Name = machine.Name,
                        RENVATECMachineType = machine.RENVATECMachineType,
                        RENVATECMachineStandardTime = machine.RENVATECMachineStandardTime,
                        RENVATECMachinePictureFile = machine.RENVATECMachinePictureFile,
                        RENVATECFilePictureURL = machine.RENVATECFilePictureURL,
                        RENVATECFactoryUID = factory.UID
                    };
                    machineData.RENVATECFilePictureSmallURL = machine.RENVATECFilePictureSmallURL;
                    var machineHub = machineHubsResult.FirstOrDefault(x => x.UID == machine.UID);
                    // HasPulseData is set only for machines that have a hub record; the others
                    // keep PulseMachine's default value.
                    if (machineHub != null)
                    {
                        machineData.HasPulseData = true;
                        machineData.PulseHubs = machineHub.PulseHubs;
                    }

                    result.PulseMachines.Add(machineData);
                }

                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Get Pulse event report data
        /// </summary>
        /// <param name="hubsJson">The hubs json.</param>
        /// <param name="eventsJson">The events json.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The endDate.</param>
        /// <param name="numberOfEvents">The numberOfEvents</param>
        /// <param name="selectedEventsOption">byDate or byCount.</param>
        /// <returns>Pulse event report data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IList<PulseEventReport> GetPulseEventReportData(string hubsJson, string eventsJson, string startDate, string endDate, string numberOfEvents, string selectedEventsOption)
        {
            // Maps the requested event type names to numeric event ids, then reads matching hub
            // events either by date range or as the latest N events.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                // hubsJson holds reporting hub objects and eventsJson holds a list of event type
                // names.
                var hubs = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PulseReportingMachineHub>>(hubsJson);
                var events = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(eventsJson);
                var eventIds = new List<int>() { };
                var pulseEventIds = new PulseEventTypeIds();

                // Each recognised name adds its id list. Unknown names are ignored, and a name
                // that appears twice adds its ids twice.
                foreach (var eventType in events)
                {
                    switch (eventType)
                    {
                        case "temperatureEvent":
                            eventIds.AddRange(pulseEventIds.TemperatureEventIdList);
                            break;
                        case "humidityEvent":
                            eventIds.AddRange(pulseEventIds.HumidityEventIdList);
                            break;
                        case "crashEvent":
                            eventIds.AddRange(pulseEventIds.CrashEventIdList);
                            break;
                        case "vibrationEvent":
                            eventIds.AddRange(pulseEventIds.VibrationEventIdList);
                            break;
                        case "pressureEvent":
                            eventIds.AddRange(pulseEventIds.PressureEventIdList);
                            break;
                        case "lightEvent":
                            eventIds.AddRange(pulseEventIds.LightEventIdList);
                            break;
                        // "pcdmisEvent" adds two id lists.
                        case "pcdmisEvent":
                            eventIds.AddRange(pulseEventIds.PCDMISEventIdList);
                            eventIds.AddRange(pulseEventIds.PCDMISControllerEventList);
                            break;
                    }
                }

                IList<PulseEventReport> result;
                // Only the exact text "byDate" selects the date range; any other value, including
                // null, selects the latest-N mode.
                if (selectedEventsOption == "byDate")
                {
                    result = serviceDataServer.GetHubEventsByDate(hubs, eventIds, GetDateTime(startDate), GetDateTime(endDate));
                }
                else
                {
                    // Convert.ToInt32 turns a null count into 0, and non-numeric text throws,
                    // which is logged and returns null.
                    result = serviceDataServer.GetLatestHubEventsForReporting(hubs, eventIds, Convert.ToInt32(numberOfEvents));
                }

                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }

        /// <summary>
        /// Returns each listed hub's last update data; hubsJson must be a JSON array of hub
        /// identifier strings.
        /// </summary>
        public IList<PulseHub> GetHubDataTimeStamp(string hubsJson)
        {
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);

            try
            {
                logger.LogBreezeAPIEnter(apiName);
                var hubs = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(hubsJson);
                var result = serviceDataServer.GetHubLastUpdateData(hubs);
                logger.LogBreezeAPIExit(apiName);
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, null);
                logger.LogBreezeAPIExit(apiName);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Session state initialize
        /// </summary>
        [SessionActionFilter]
        [HttpGet]
        public bool GetSessionState()
        {
            // The body does nothing but logging and returns true.
            string apiName = string.Format(RENVATECStrings.Properties.Resources.RENVATECLoggerAPIBaseFormat,
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType != null
                ? System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName
                : string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                logger.LogBreezeAPIEnter(apiName);

                logger.LogBreezeAPIExit(apiName);
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                logger.LogBreezeAPIExit(apiName);
                return false;
            }
        }
        #region Workflow

        /// <summary>
        /// Get workflows.
        /// </summary>
        /// <returns>Current workflows.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECWorkflow> GetWorkflows()
        {
            // A null workflow list gives null; errors are logged and rethrown.
            try
            {
                var workflows = _renvatecDataService.GetWorkflows();
                return workflows == null ? null : workflows.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get workflow steps.
        /// </summary>
        /// <param name="workflowUid">The workflow UID.</param>
        /// <returns>Workflow steps belong to the specified workflow.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECWorkflowStep> GetWorkflowSteps(string workflowUid)
        {
            // Returns the steps of the given workflow, or null when the service returns none.
            try
            {
                var steps = _renvatecDataService.GetWorkflowSteps(workflowUid);
                return steps == null ? null : steps.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Delete workflow.
        /// </summary>
        /// <param name="workflowUid">The workflow UID.</param>
        /// <param name="workflowObjectUid">The workflow object UID.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult DeleteWorkflow(string workflowUid, string workflowObjectUid)
        {
            // Deletes the workflow attached to the given object and reports the outcome in a
            // BreezeQueryResult.
            var result = new BreezeQueryResult();
            try
            {
                _renvatecDataService.DeleteWorkflow(workflowUid, workflowObjectUid);
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Pause/resume workflow.
        /// </summary>
        /// <param name="workflowUid">The workflow UID.</param>
        /// <param name="workflowObjectUid">The workflow object UID.</param>
        /// <param name="workflowStatus">Pause operate or resume operate.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult PauseResumeWorkflow(string workflowUid, string workflowObjectUid, int workflowStatus)
        {
            // Pauses or resumes a workflow. The integer is cast straight to WorkflowStatus, so the
            // client must send that enum's numeric value.
            var result = new BreezeQueryResult();
            try
            {
                _renvatecDataService.PauseResumeWorkflow(workflowUid, workflowObjectUid, (WorkflowStatus)workflowStatus);
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }

        }

        /// <summary>
        /// Get my workflow steps.
        /// </summary>
        /// <returns>My workflow steps.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECWorkflowStep> GetMyWorkflowSteps()
        {
            try
            {
                // Returns the steps assigned to the current user, as the data service decides.
                var steps = _renvatecDataService.GetMyWorkflowSteps();
                return steps == null ? null : steps.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get actions for my task.
        /// </summary>
        /// <param name="workflowStepUid">The workflow step UID.</param>
        /// <returns>Actions for the task.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECWorkflowStepAction> GetActionsForMyTask(string workflowStepUid)
        {
            try
            {
                // A null action list throws on AsQueryable, and that exception is logged and
                // returned as null like any other error.
                return _renvatecDataService.GetActionsForMyTask(workflowStepUid).AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Perform workflow step.
        /// </summary>
        /// <param name="workflowStepUid">The workflow step UID.</param>
        /// <param name="workflowStepActionType">The workflow step action.</param>
        /// <param name="pstrMsgToNextStep">The message for the next task.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult PerformWorkflowStep(string workflowStepUid, int workflowStepActionType, string pstrMsgToNextStep)
        {
            var result = new BreezeQueryResult();
            try
            {
                // Performs the chosen action on the step and always passes an empty string as the
                // third argument; the message goes to the next step.
                _renvatecDataService.PerformWorkflowStep(workflowStepUid, workflowStepActionType, "", pstrMsgToNextStep);
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Reassign workflow step.
        /// </summary>
        /// <param name="workflowStepUid">The workflow step UID.</param>
        /// <param name="userUID">The user UID.</param>
        /// <param name="roleUID">The role UID.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult ReassignWorkflowStep(string workflowStepUid, string userUID, string roleUID)
        {
            // Reassigns a step to a user, a role or both. The assignee list contains whichever of
            // the two UIDs is non-empty, and may be empty.
            var result = new BreezeQueryResult();
            try
            {
                IList<string> inspectList = new List<string>();
                if (!string.IsNullOrEmpty(userUID))
                {
                    inspectList.Add(userUID);
                }

                if (!string.IsNullOrEmpty(roleUID))
                {
                    inspectList.Add(roleUID);
                }
                // Both UIDs go to the service in one list, user first.
                _renvatecDataService.ReassignWorkflowStep(workflowStepUid, inspectList);
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Update workflow.
        /// </summary>
        /// <param name="workflowJson">The workflow json.</param>
        /// <param name="workflowStepJson">The workflow step json.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult UpdateWorkflow(string workflowJson, string workflowStepJson)
        {
            // Deserializes a workflow and one of its steps from JSON and passes both to the data
            // service in a single update.
            var result = new BreezeQueryResult();
            try
            {
                var workflow = JsonHelper.ToObject<RENVATECWorkflow>(workflowJson);
                var workflowStep = JsonHelper.ToObject<RENVATECWorkflowStep>(workflowStepJson);
                _renvatecDataService.UpdateWorkflow(workflow, workflowStep);
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Get workflow is active.
        /// </summary>
        /// <param name="objUid">The machine uid or program uid.</param>
        /// <returns>If machine or program has active workflow, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public bool GetObjWorkflowIsActive(string objUid)
        {
            try
            {
                // Reports whether the machine or program with this UID has an active workflow.
                return _renvatecDataService.GetObjWorkflowIsActive(objUid);
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get machine or program's workflow templates.
        /// </summary>
        /// <param name="objUid">The workflow object's UID.</param>
        /// <returns>Workflow template that machine or program has.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECWorkflow> GetObjWorkflowTemplates(string objUid)
        {
            try
            {
                // Returns the workflow templates available to the object, or null when there are
                // none.
                var workflows = _renvatecDataService.GetObjWorkflowTemplates(objUid);
                return workflows == null ? null : workflows.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get machine or program active workflow steps.
        /// </summary>
        /// <param name="objUid">The workflow object's UID.</param>
        /// <returns>The specified machine or program active workflow step data.</returns>
        [SessionActionFilter]
        [HttpGet]
        public IQueryable<RENVATECWorkflowStep> GetActiveWorkflowSteps(string objUid)
        {
            try
            {
                // Returns the object's active workflow steps, or null when there are none.
                var data = _renvatecDataService.GetActiveWorkflowSteps(objUid);
                return data == null ? null : data.AsQueryable();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Attach workflow template to object
        /// </summary>
        /// <param name="objUID">The workflow object UID.</param>
        /// <param name="workflowTemplateUID">The workflow template UID.</param>
        /// <returns>If success, return true, else return false.</returns>
        [SessionActionFilter]
        [HttpGet]
        public BreezeQueryResult AttachWorkflowToObject(string objUID, string workflowTemplateUID)
        {
            // Attaches the template to the object; any error is logged and returned in Message
            // with IsSuccess false.
            var result = new BreezeQueryResult();
            try
            {
                _renvatecDataService.AttachWorkflowToObject(objUID, workflowTemplateUID);
                result.IsSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message, ex);
                result.IsSuccess = false;
                result.Message = ex.Message;
                return result;
            }
        }

        #endregion

        #endregion
    }
}

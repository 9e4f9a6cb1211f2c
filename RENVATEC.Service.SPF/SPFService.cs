/*
 * Serves a session's part, revision, colour-map and machine-hub data by passing calls to a
 * PartRepositorySPF, which InitializeProductsCache builds from an SPFSession. Until that call,
 * most methods return null (or false) without touching the repository. GetRevisions caches its
 * result so that GetCurrentRevisions can return it later. SetCurrentFactory and GetCurrentFactory
 * keep a factory between calls, so each instance carries state from one call to the next.
 * GetCadFile works apart from the repository and downloads bytes directly over HTTP or HTTPS.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;

using RENVATEC.Data;
using RENVATEC.Data.Models;
using RENVATEC.Data.Interfaces;
using SPF.Client.Administration;
using RENVATEC.Unity.Attributes;

namespace RENVATEC.Service.SPF
{
    /// <summary>
    /// The lifetime is per session, so the fields below persist across every call made on one
    /// instance during that lifetime.
    /// </summary>
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public class SPFService : ISPFService
    {
        private readonly RENVATECLogger logger;
        /// <summary>
        /// Stays null until InitializeProductsCache runs, and each later call to it replaces the
        /// repository.
        /// </summary>
        private PartRepositorySPF partRepositorySPFContext;
        /// <summary>
        /// Holds the last GetRevisions result, or null if that call got bad input or has not run.
        /// </summary>
        private IList<MMSCADRevision> currentRevisions;
        private RENVATECFactory currentFactory;

        private DateTime initSessionDate;

        public SPFService()
        {
            logger = new RENVATECLogger();

            // Logged in 12-hour form with AM/PM, so an instance created at 14:05:09 logs "02:05:09
            // PM".
            initSessionDate = DateTime.Now;

            logger.LogInfo("Singleton created for [SPFService] " +
                          "time of init: " + initSessionDate.ToString("hh:mm:ss tt"));
        }

        public bool InitializeProductsCache(SPFSession spfSession)
        {
            // Always reports true, because no failure from building the repository is caught here.
            partRepositorySPFContext = new PartRepositorySPF(spfSession);
            return true;
        }

        public IList<RENVATECPart> GetProductsList()
        {
            if (partRepositorySPFContext == null)
            {
                return null;
            }
            else
            {
                return partRepositorySPFContext.GetAllProducts();
            }
        }

        public IList<RENVATECPart> GetQdasPartsList(IDictionary<string, QDASPart> qdasParts)
        {
            if (partRepositorySPFContext == null)
            {
                return null;
            }
            else
            {
                return partRepositorySPFContext.GetQdasParts(qdasParts);
            }
        }

        public RENVATECPart GetProductPartTree(string productId)
        {
            if (partRepositorySPFContext == null)
            {
                return null;
            }
            else
            {
                return partRepositorySPFContext.GetProduct(productId, false);
            }
        }

        public IList<MMSCADRevision> GetRevisions(string productId)
        {
            // Cleared before the input checks, so a call with a null productId also discards
            // revisions cached by an earlier call.
            currentRevisions = null;

            if (productId == null || partRepositorySPFContext == null)
            {
                return null;
            }

            currentRevisions = partRepositorySPFContext.buildRevisions(productId);

            return currentRevisions;
        }

        /// <summary>
        /// Returns exactly what the latest GetRevisions call stored, including null.
        /// </summary>
        public IList<MMSCADRevision> GetCurrentRevisions()
        {
            if (currentRevisions == null)
            {
                return null;
            }

            return currentRevisions;
        }

        public MMSCADRevision MatchQdasData(MMSCADRevision revisionData, 
            IDictionary<string, QDASCharacteristic> qdasCharacteristics)
        {
            if (revisionData == null)
            {
                return null;
            }

            return partRepositorySPFContext.matchQdasData(revisionData, qdasCharacteristics);
        }

        public byte[] GetCadFile(string cadFileUrl)
        {
            if (cadFileUrl == null)
            {
                return null;
            }

            Uri cadFileUri;
            if (!Uri.TryCreate(cadFileUrl, UriKind.Absolute, out cadFileUri) ||
                (cadFileUri.Scheme != Uri.UriSchemeHttp && cadFileUri.Scheme != Uri.UriSchemeHttps))
            {
                return null;
            }

            // The client is disposed once the download returns or throws, and download errors are
            // not caught here, so they reach the caller.
            using (WebClient webClient = new WebClient())
            {
                return webClient.DownloadData(cadFileUri);
            }
        }

        public ColorMapCriteria GetColorMapCriteria(string colorMapId)
        {
            if (colorMapId == null || partRepositorySPFContext == null)
            {
                return null;
            }

            return partRepositorySPFContext.getColorMapCriteria(colorMapId);
        }

        public string SetColorMapCriteria(ColorMapCriteria colorMapCriteria)
        {
            if (colorMapCriteria == null)
            {
                return null;
            }

            return partRepositorySPFContext.setColorMapCriteria(colorMapCriteria);
        }

        public RENVATECFactory GetMachineHubData(RENVATECFactory factory)
        {
            if (partRepositorySPFContext == null)
            {
                return null;
            }
            else
            {
                return partRepositorySPFContext.getMachineHubData(factory);          
            }
        }

        public bool SetMachineHubData(string machineUID, IList<PulseHub> hubs)
        {
            if (partRepositorySPFContext == null)
            {
                return false;
            }

            // True means only that the repository existed and the call did not throw; the
            // repository's own result is not checked.
            partRepositorySPFContext.setMachineHubData(machineUID,hubs);

            return true;
        }

        public IList<PulseHub> GetAllAssignedHubs()
        {
            if (partRepositorySPFContext == null)
            {
                return null;
            }

            return partRepositorySPFContext.GetAllAssignedHubs();
        }
        
        /// <summary>
        /// Independent of the repository, so this can be set and read before
        /// InitializeProductsCache.
        /// </summary>
        public void SetCurrentFactory(RENVATECFactory factory)
        {
            currentFactory = factory;
        }
        
        public RENVATECFactory GetCurrentFactory()
        {
            return currentFactory;
        }
    }
}

/*
 * Connects lazily: the first data call through Client opens a channel and starts a QDAS session.
 * It keeps the session id in sessionId for every later call until Disconnect ends the session, and
 * the next call then starts a new one. While QDASEnabled is false, data calls return null without
 * touching the service. Licence calls depend on neither that flag nor the session, and each opens
 * and aborts its own channel.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using RENVATEC.Data;
using RENVATEC.Data.Models;
using RENVATEC.Service.Interfaces;
using RENVATEC.Unity.Attributes;

namespace QDAS
{
    /// <summary>
    /// The session's client of the QDAS web service (Web.config endpoint IQdas_Web_ServicePort) and
    /// of the licence server (endpoint LicenseServer). While QDAS isn't enabled it answers nothing.
    /// </summary>
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public class QDASService : IQDASService
    {
        /// <summary>
        /// Set together by Client and cleared by Disconnect; sessionId means something only while
        /// client is non-null.
        /// </summary>
        private ChannelFactory<IQdas_Web_Service> factory;
        private IQdas_Web_Service client;
        private int sessionId;

        public bool QDASEnabled { get; set; }

        /// <summary>The web service, connected on first use.</summary>
        private IQdas_Web_Service Client
        {
            get
            {
                // Only the first access connects; later accesses reuse the channel and session id.
                if (client == null)
                {
                    factory = new ChannelFactory<IQdas_Web_Service>("IQdas_Web_ServicePort");
                    client = factory.CreateChannel();
                    sessionId = client.Connect();
                }
                return client;
            }
        }

        public void Disconnect()
        {
            if (client != null)
            {
                // The server session ends before the factory closes; nulling client makes the next
                // Client access reconnect.
                client.Disconnect(sessionId);
                factory.Close();
                client = null;
            }
        }

        /// <summary>The parts by number, the SPF revision UID.</summary>
        public IDictionary<string, QDASPart> GetAllParts()
        {
            // Keys come from the part number, so a duplicate number makes ToDictionary throw
            // ArgumentException.
            return QDASEnabled ? Client.GetParts(sessionId).ToDictionary(p => p.number) : null;
        }

        /// <summary>The characteristics of the revision's part by name, "dimension.feature".</summary>
        public IDictionary<string, QDASCharacteristic> GetCharacteristicsWithStatus(string revisionUID)
        {
            return QDASEnabled ? Client.GetCharacteristics(sessionId, revisionUID).ToDictionary(c => c.name) : null;
        }

        public List<QDASChartType> GetChartTypes()
        {
            return QDASEnabled ? Client.GetChartTypes(sessionId) : null;
        }

        public string GetChart(QDASChartRequest chartRequest)
        {
            return QDASEnabled ? Client.GetChart(sessionId, chartRequest.charId, chartRequest.chartType) : null;
        }

        public string getSessionState()
        {
            // Reads the field, not Client, so asking for the state never opens a connection.
            return client == null ? "Not connected" : client.GetSessionState(sessionId);
        }

        public bool CheckoutLicense(RENVATECLicType licType)
        {
            return License(l => l.Checkout(licType.ToString()));
        }

        public void CheckinLicense(RENVATECLicType licType)
        {
            License(l =>
            {
                l.Checkin(licType.ToString());
                // Returning true only lets this void call fit License<T>.
                return true;
            });
        }

        public int CheckLicenseCount(RENVATECLicType licType)
        {
            return License(l => l.GetLicenseCount(licType.ToString()));
        }

        private static T License<T>(System.Func<ILicenseService, T> call)
        {
            // A new factory per call; Abort in finally releases it whether the call returns or
            // throws.
            var licenseFactory = new ChannelFactory<ILicenseService>("LicenseServer");
            try
            {
                return call(licenseFactory.CreateChannel());
            }
            finally
            {
                licenseFactory.Abort();
            }
        }
    }
}

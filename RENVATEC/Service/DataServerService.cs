/*
 * Each session holds one channel to the data server, which connect builds from the client endpoint
 * named by bindingType with its host replaced by dataServerName; the settings must be set before
 * connect. close aborts the channel, and connect always closes first, so it can be called again to
 * rebuild. When the channel is absent, every query answers null, false or an empty list instead of
 * calling. Event reports are fetched by hub UID and then joined back to the machine data the
 * caller passed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using RENVATEC.Data.Models;
using RENVATEC.Service.Interfaces;
using RENVATEC.Unity.Attributes;

namespace RENVATEC.Service
{
    /// <summary>
    /// The session's client of the data server: the Web.config endpoint that bindingType names
    /// (basic or wsHttp), its address on dataServerName. While not enabled it answers nothing.
    /// </summary>
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public class DataServerService : IDataServerService
    {
        /// <summary>The hub whose settings are the default hub's.</summary>
        private const string DefaultHubUID = "A244C5F9-B80B-4230-AA3A-BC97EBAB4837";
        /// <summary>
        /// Set together by connect and cleared together by close; a null client is what every query
        /// treats as not connected.
        /// </summary>
        private ChannelFactory<IDataServer> factory;
        private IDataServer client;

        public bool enabled { get; set; }
        public string bindingType { get; set; }
        public string dataServerName { get; set; }
        public string dataServerSiteName { get; set; }

        /// <summary>Opens the endpoint, its address moved to dataServerName.</summary>
        public void connect()
        {
            // Dropping any earlier channel first means a disabled service ends up with none.
            close();
            if (!enabled)
            {
                return;
            }
            var clients = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            Uri configured = clients.Endpoints.Cast<ChannelEndpointElement>().Single(e => e.Name == bindingType).Address;
            factory = new ChannelFactory<IDataServer>(bindingType, new EndpointAddress("http://" + dataServerName + configured.AbsolutePath));
            client = factory.CreateChannel();
            // The result is discarded; calling once here makes an unreachable server fail inside
            // connect rather than on a later query.
            client.GetAssignedHubs();
        }

        public void close()
        {
            if (factory != null)
            {
                // Abort drops the channel at once, without a graceful close exchange with the
                // server.
                factory.Abort();
                factory = null;
                client = null;
            }
        }

        public bool VODFramesExist(UXVODCriteria criteria)
        {
            // Fetches the whole metadata list only to test that it is non-empty.
            return client != null && client.GetVODFrameMetaData(criteria).Count > 0;
        }

        public IList<VODFrameMetaData> getVODFrameMetaData(UXVODCriteria criteria)
        {
            return client == null ? null : client.GetVODFrameMetaData(criteria);
        }

        public byte[] getVODFrame(long id)
        {
            return client == null ? null : client.GetVODFrame(id);
        }

        public byte[] getTheoreticalBinary(long id)
        {
            return client == null ? null : client.GetTheoreticalBinary(id);
        }

        public IList<PulseMachine> GetMachineHubs(IList<RENVATECMachine> machines)
        {
            // Only the machines' UIDs are sent; without a channel the answer is an empty list, not
            // null.
            return client == null ? new List<PulseMachine>() : client.GetMachineHubs(machines.Select(m => m.UID).ToList());
        }

        public bool SetMachineHubRelationship(string machineUID, string machineName, List<PulseHub> hubs)
        {
            return client != null && client.SetMachineHubs(machineUID, machineName, hubs);
        }

        public IList<PulseChartData> GetSensorData(string sensorId, int selectedTimeSpan)
        {
            return client == null ? null : client.GetSensorData(sensorId, selectedTimeSpan);
        }

        public IList<string> GetAssignedHubs()
        {
            return client == null ? null : client.GetAssignedHubs();
        }

        public IList<PulseEvent> GetLatestHubEventsForWeb(List<string> hubs, int count)
        {
            // An empty event-id list is passed as the filter.
            return client == null ? new List<PulseEvent>() : client.GetLatestEvents(hubs, new List<int>(), count);
        }

        public PulseHub GetHubSettings(string hubUID)
        {
            return client == null ? null : client.GetHubSettings(hubUID);
        }

        /// <summary>The hub's settings become the default hub's.</summary>
        public bool SetDefaultHub(PulseHub hub)
        {
            // The settings are stored under the fixed DefaultHubUID, whatever UID the passed hub
            // carries.
            return client != null && client.SetHubSettings(DefaultHubUID, hub);
        }

        public IList<PulseEventReport> GetHubEventsByDate(List<PulseReportingMachineHub> hubs, List<int> eventIds, DateTime startDate, DateTime endDate)
        {
            // Only the hub UIDs go to the server; Reports joins each returned event back to its
            // machine.
            return client == null ? null : Reports(hubs, client.GetEventsByDate(hubs.Select(h => h.HubUID).ToList(), eventIds, startDate, endDate));
        }

        public IList<PulseEventReport> GetLatestHubEventsForReporting(List<PulseReportingMachineHub> hubs, List<int> eventIds, int count)
        {
            return client == null ? null : Reports(hubs, client.GetLatestEvents(hubs.Select(h => h.HubUID).ToList(), eventIds, count));
        }

        public IList<PulseHub> GetHubLastUpdateData(List<string> hubs)
        {
            return client == null ? null : client.GetHubLastUpdates(hubs);
        }

        /// <summary>The events, each with the machine the report names its hub by.</summary>
        private static IList<PulseEventReport> Reports(List<PulseReportingMachineHub> hubs, List<PulseEvent> events)
        {
            return events.Select(e =>
            {
                // Every returned event's HubUID must appear in hubs, or First throws
                // InvalidOperationException; if a UID appears twice, the first entry's machine is
                // used.
                PulseReportingMachineHub hub = hubs.First(h => h.HubUID == e.HubUID);
                return new PulseEventReport
                {
                    HubUID = e.HubUID, EventTypeId = e.EventTypeId, TimeStamp = e.TimeStamp, Value = e.Value, Message = e.Message,
                    MachineUID = hub.MachineUID, MachineName = hub.MachineName
                };
            }).ToList();
        }
    }
}

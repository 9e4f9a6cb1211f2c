using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENVATEC.Data.Models;
using RENVATEC.Service.Interfaces;
using RENVATEC.Unity.Attributes;

namespace RENVATEC.Service
{
    /// <summary>
    /// What the edge-client service posts (its hubs and status messages), kept once for the
    /// application: it posts in its own session and the browser reads in another.
    /// </summary>
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerApplication)]
    public class PulseService : IPulseService
    {
        private readonly object gate = new object();
        private List<PulseHub> availableHubs = new List<PulseHub>();
        private readonly List<RENVATECStatus> statusMessages = new List<RENVATECStatus>();

        /// <summary>The hubs the edge-client service sees now take the place of those it posted before.</summary>
        public string SetAvailablePulseHubs(IList<PulseHub> hubs)
        {
            lock (gate)
            {
                availableHubs = hubs.ToList();
                return availableHubs.Count + " hubs";
            }
        }

        /// <summary>A copy of the posted hubs, which the caller may change.</summary>
        public IList<PulseHub> GetAvailablePulseHubs()
        {
            lock (gate)
            {
                return JsonHelper.ToObject<List<PulseHub>>(JsonHelper.ToJson(availableHubs));
            }
        }

        public IList<PulseHub> GetHubs()
        {
            return GetAvailablePulseHubs();
        }

        /// <summary>The hubs SPF assigns, each as the edge-client service posted it when it did.</summary>
        public IList<PulseHub> GetAssignedPulseHubs(IList<PulseHub> allHubs)
        {
            IList<PulseHub> posted = GetAvailablePulseHubs();
            return allHubs.Select(h => posted.FirstOrDefault(p => p.UID == h.UID) ?? h).ToList();
        }

        public string SetECStatusMessages(IList<RENVATECStatus> statusData)
        {
            lock (gate)
            {
                statusMessages.AddRange(statusData);
                return statusMessages.Count + " messages";
            }
        }

        public IList<RENVATECStatus> GetECStatusMessages()
        {
            lock (gate)
            {
                return statusMessages.ToList();
            }
        }

        /// <summary>The most urgent state of the sensors, overall and per sensor type (offline without sensors).</summary>
        public PulseTypeStates GetMachineSensorStates(List<PulseSensor> sensors)
        {
            var states = new PulseTypeStates();
            if (sensors.Count > 0)
            {
                states.MachinePulseState = sensors.Min(s => s.State);
                states.TypeStates = sensors.GroupBy(s => s.SensorType ?? string.Empty).ToDictionary(g => g.Key, g => g.Min(s => s.State));
            }
            return states;
        }

        public PulseConfig GetPulseConfig(string pulseInterval, string renvatecWebInterval, string dataServerInterval, string dataServerName, string dataServerSiteName)
        {
            return new PulseConfig
            {
                PulseProcessingIntervalInSeconds = pulseInterval,
                RENVATECWebProcessingIntervalInSeconds = renvatecWebInterval,
                DataServerProcessingIntervalInSeconds = dataServerInterval,
                DataServerName = dataServerName,
                DataServerSiteName = dataServerSiteName
            };
        }

        public PulseDashboardConfig GetPulseDashboardConfig(string enabled, string interval)
        {
            return new PulseDashboardConfig { Enabled = bool.Parse(enabled), IntervalInSeconds = int.Parse(interval, CultureInfo.InvariantCulture) };
        }
    }
}

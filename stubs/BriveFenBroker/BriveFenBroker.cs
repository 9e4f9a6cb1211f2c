// Stand-in for the sensor broker (it can't be had here): a WCF service on this machine that
// implements the contract of Service.RENVATECEdgeClient over broker.json in its data folder: sensor
// states and settings, events per hub and the version. Usage: BriveFenBroker.exe ADDRESS DATA_FOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Service.RENVATECEdgeClient.BriveFenBrokerService;

namespace BriveFenBroker
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class BriveFenBroker : IBriveFenBrokerService
    {
        private readonly string folder;

        public BriveFenBroker(string folder)
        {
            this.folder = folder;
        }

        public static void Main(string[] args)
        {
            var host = new ServiceHost(new BriveFenBroker(args[1]), new Uri(args[0]));
            host.AddServiceEndpoint(typeof(IBriveFenBrokerService), new BasicHttpBinding(), "");
            host.Open();
            Console.WriteLine("Sensor broker stand-in: " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public List<SensorSettings> getSensorSettings(List<Guid> sensorGuids)
        {
            return Read().Settings.Where(s => sensorGuids.Contains(s.SensorGuid)).ToList();
        }

        /// <summary>The states of the sensors it knows.</summary>
        public List<SensorState> getSensorStates(List<Guid> sensorGuids)
        {
            Data data = Read();
            return sensorGuids.Where(g => data.States.ContainsKey(g)).Select(g => new SensorState { SensorGuid = g, State = data.States[g] }).ToList();
        }

        public List<RENVATECPulseEvent> getEventData(string hubID)
        {
            List<RENVATECPulseEvent> events;
            return Read().Events.TryGetValue(hubID, out events) ? events : new List<RENVATECPulseEvent>();
        }

        public RENVATECPulseVersion getVersion()
        {
            return new RENVATECPulseVersion { Version = Read().Version };
        }

        public Task<List<SensorSettings>> getSensorSettingsAsync(List<Guid> sensorGuids)
        {
            return Task.FromResult(getSensorSettings(sensorGuids));
        }

        public Task<List<SensorState>> getSensorStatesAsync(List<Guid> sensorGuids)
        {
            return Task.FromResult(getSensorStates(sensorGuids));
        }

        public Task<List<RENVATECPulseEvent>> getEventDataAsync(string hubID)
        {
            return Task.FromResult(getEventData(hubID));
        }

        public Task<RENVATECPulseVersion> getVersionAsync()
        {
            return Task.FromResult(getVersion());
        }

        private Data Read()
        {
            string file = Path.Combine(folder, "broker.json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(file)) : new Data();
        }

        public class Data
        {
            public Dictionary<Guid, int> States = new Dictionary<Guid, int>();
            public List<SensorSettings> Settings = new List<SensorSettings>();
            public Dictionary<string, List<RENVATECPulseEvent>> Events = new Dictionary<string, List<RENVATECPulseEvent>>();
            public string Version = "1.0";
        }
    }
}

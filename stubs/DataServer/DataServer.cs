// Stand-in for the data server (it can't be had here): a WCF service on this machine with the
// operations DataServerService calls. It keeps what it is sent, and what its data folder holds,
// in data.json there (hubs and their sensors, machine-hub links, readings, events, hub settings,
// VOD frame metadata); a frame's bytes are vod/<id>.bin, a theoretical binary's theoretical/<id>.bin.
// Usage: DataServer.exe ADDRESS DATA_FOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Newtonsoft.Json;
using RENVATEC.Data.Models;
using RENVATEC.Service;

namespace DataServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class DataServer : IDataServer
    {
        private readonly string folder;

        public DataServer(string folder)
        {
            this.folder = folder;
        }

        public static void Main(string[] args)
        {
            var host = new ServiceHost(new DataServer(args[1]), new Uri(args[0]));
            host.AddServiceEndpoint(typeof(IDataServer), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "");
            host.Open();
            Console.WriteLine("Data server stand-in: " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public List<VODFrameMetaData> GetVODFrameMetaData(UXVODCriteria criteria)
        {
            return Read().VODFrames.Where(f => f.MachineUID == criteria.MachineUID && f.TimeStamp >= criteria.StartDate && f.TimeStamp <= criteria.EndDate)
                .OrderBy(f => f.TimeStamp).ToList();
        }

        public byte[] GetVODFrame(long id)
        {
            return File.ReadAllBytes(Path.Combine(folder, "vod", id + ".bin"));
        }

        public byte[] GetTheoreticalBinary(long id)
        {
            return File.ReadAllBytes(Path.Combine(folder, "theoretical", id + ".bin"));
        }

        public List<PulseMachine> GetMachineHubs(List<string> machineUIDs)
        {
            Data data = Read();
            return data.MachineHubs.Where(m => machineUIDs.Contains(m.MachineUID)).Select(m => new PulseMachine
            {
                UID = m.MachineUID,
                Name = m.MachineName,
                PulseHubs = m.HubUIDs.Select(uid => data.Hubs.FirstOrDefault(h => h.UID == uid) ?? new PulseHub { UID = uid }).ToList()
            }).ToList();
        }

        /// <summary>The machine's hubs become these; the hubs are kept as sent.</summary>
        public bool SetMachineHubs(string machineUID, string machineName, List<PulseHub> hubs)
        {
            Data data = Read();
            data.MachineHubs.RemoveAll(m => m.MachineUID == machineUID);
            data.MachineHubs.Add(new MachineHubs { MachineUID = machineUID, MachineName = machineName, HubUIDs = hubs.Select(h => h.UID).ToList() });
            data.Hubs.RemoveAll(h => hubs.Any(sent => sent.UID == h.UID));
            data.Hubs.AddRange(hubs);
            Write(data);
            return true;
        }

        public List<PulseChartData> GetSensorData(string sensorId, int hours)
        {
            DateTime since = DateTime.UtcNow.AddHours(-hours);
            return Read().Readings.Where(r => r.SensorUID == sensorId && r.TimeStamp >= since).OrderBy(r => r.TimeStamp)
                .Select(r => new PulseChartData { TimeStamp = r.TimeStamp, Value = r.Value }).ToList();
        }

        public List<string> GetAssignedHubs()
        {
            return Read().MachineHubs.SelectMany(m => m.HubUIDs).Distinct().ToList();
        }

        public PulseHub GetHubSettings(string hubUID)
        {
            PulseHub hub;
            return Read().HubSettings.TryGetValue(hubUID, out hub) ? hub : null;
        }

        public bool SetHubSettings(string hubUID, PulseHub hub)
        {
            Data data = Read();
            data.HubSettings[hubUID] = hub;
            Write(data);
            return true;
        }

        public List<PulseEvent> GetLatestEvents(List<string> hubUIDs, List<int> eventTypeIds, int count)
        {
            return Events(hubUIDs, eventTypeIds).Take(count).ToList();
        }

        public List<PulseEvent> GetEventsByDate(List<string> hubUIDs, List<int> eventTypeIds, DateTime startDate, DateTime endDate)
        {
            return Events(hubUIDs, eventTypeIds).Where(e => e.TimeStamp >= startDate && e.TimeStamp <= endDate).ToList();
        }

        /// <summary>Each hub with the time of its latest event or of its sensors' latest reading.</summary>
        public List<PulseHub> GetHubLastUpdates(List<string> hubUIDs)
        {
            Data data = Read();
            return hubUIDs.Select(uid =>
            {
                PulseHub hub = data.Hubs.FirstOrDefault(h => h.UID == uid) ?? new PulseHub { UID = uid, PulseSensors = new List<PulseSensor>() };
                var sensors = (hub.PulseSensors ?? new List<PulseSensor>()).Select(s => s.UID).ToList();
                hub.LastUpdate = data.Events.Where(e => e.HubUID == uid).Select(e => e.TimeStamp)
                    .Concat(data.Readings.Where(r => sensors.Contains(r.SensorUID)).Select(r => r.TimeStamp)).DefaultIfEmpty().Max();
                return hub;
            }).ToList();
        }

        /// <summary>The hubs' events of those types (any type for none), newest first.</summary>
        private IEnumerable<PulseEvent> Events(List<string> hubUIDs, List<int> eventTypeIds)
        {
            return Read().Events.Where(e => hubUIDs.Contains(e.HubUID) && (eventTypeIds.Count == 0 || eventTypeIds.Contains(e.EventTypeId)))
                .OrderByDescending(e => e.TimeStamp);
        }

        private Data Read()
        {
            string file = Path.Combine(folder, "data.json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(file)) : new Data();
        }

        private void Write(Data data)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "data.json"), JsonConvert.SerializeObject(data, Formatting.Indented));
        }

        public class Data
        {
            public List<PulseHub> Hubs = new List<PulseHub>();
            public List<MachineHubs> MachineHubs = new List<MachineHubs>();
            public List<Reading> Readings = new List<Reading>();
            public List<PulseEvent> Events = new List<PulseEvent>();
            public Dictionary<string, PulseHub> HubSettings = new Dictionary<string, PulseHub>();
            public List<VODFrameMetaData> VODFrames = new List<VODFrameMetaData>();
        }

        public class MachineHubs
        {
            public string MachineUID;
            public string MachineName;
            public List<string> HubUIDs;
        }

        public class Reading
        {
            public string SensorUID;
            public DateTime TimeStamp;
            public double Value;
        }
    }
}

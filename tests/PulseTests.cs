/*
 * Drives the pulse and VOD actions of the site over HTTP and checks their JSON answers. The
 * constructor first seeds the object store with a factory of three machines and hub h2, whose
 * crash sensor is tied to machine m3. It then writes readings, events and VOD frames to
 * dataserver/data.json with their binary files, and sensor states to broker/broker.json, all under
 * the fixture's run directory. Times are minute offsets from one UtcNow per instance, so the
 * relative windows in the tests line up with the seeded data. Each test signs in as admin, and the
 * shared Site collection keeps these tests from running in parallel against the one site.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>Pulse and VOD over the data server and sensor broker stand-ins.</summary>
    [Collection("Site")]
    public class PulseTests
    {
        /// <summary>
        /// Hub UIDs. Hubs() gives Hub1 the temperature and light sensors and every other UID the
        /// crash sensor, so a test picks a sensor set by picking a hub.
        /// </summary>
        private const string Hub1 = "11111111-1111-1111-1111-111111111111", Hub2 = "22222222-2222-2222-2222-222222222222";
        /// <summary>
        /// Sensor UIDs. They key both the readings in data.json and the states in broker.json (Temp
        /// 1, Light 2, Crash 0).
        /// </summary>
        private const string Temp = "aaaaaaaa-0000-0000-0000-000000000001", Light = "aaaaaaaa-0000-0000-0000-000000000002", Crash = "aaaaaaaa-0000-0000-0000-000000000003";
        private readonly SiteFixture site;
        private readonly HttpClient client;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own base time, and
        /// Time() offsets from it.
        /// </summary>
        private readonly DateTime now = DateTime.UtcNow;

        public PulseTests(SiteFixture site)
        {
            this.site = site;
            // Only hub h2 and its crash sensor are in the store up front, linked to m3. Hub1
            // exists only in the JSON that the tests post or save.
            TestStore.WithAdmin()
                .Object("RENVATECFactory", "plant", "Plant", "IMMSFactory")
                .Object("RENVATECMachine", "m1", "CMM-1", "IMMSMachine").Object("RENVATECMachine", "m2", "CMM-2", "IMMSMachine").Object("RENVATECMachine", "m3", "CMM-3", "IMMSMachine")
                .Rel("RENVATECFactoryMachine", "plant", "m1").Rel("RENVATECFactoryMachine", "plant", "m2").Rel("RENVATECFactoryMachine", "plant", "m3")
                .Object("RENVATECPulseHub", "h2", "Hub two", "IMMSPulseHub", "HubUID", Hub2)
                .Object("RENVATECPulseSensor", "s3", "Crash", "IMMSPulseSensor", "SensorUID", Crash, "SensorType", "crash", "IsSelected", "True")
                .Rel("RENVATECPulseHubSensor", "h2", "s3").Rel("RENVATECMachinePulseHub", "m3", "h2")
                .WriteTo(site);
            // Temp readings lie 30, 90 and 300 minutes back. The events lie 10, 20 and 30 minutes
            // back and three days back. The single VOD frame belongs to m1 and points to
            // theoretical id 70.
            Write("dataserver/data.json", new JObject
            {
                ["Readings"] = new JArray(Reading(Temp, -30, 20.5), Reading(Temp, -90, 21.5), Reading(Temp, -300, 19)),
                ["Events"] = new JArray(Event(Hub1, 1, -10), Event(Hub1, 10, -20), Event(Hub2, 5, -30), Event(Hub1, 2, -60 * 24 * 3)),
                ["VODFrames"] = new JArray(new JObject { ["Id"] = 7, ["MachineUID"] = "m1", ["TimeStamp"] = "2026-03-02T10:00:00Z", ["TheoreticalId"] = 70 })
            });
            // The file names follow the frame id 7 and theoretical id 70 that the VOD test
            // requests.
            Write("dataserver/vod/7.bin", "frame seven");
            Write("dataserver/theoretical/70.bin", "theoretical seventy");
            // Per-sensor states that the machine and hub answers are expected to echo.
            Write("broker/broker.json", new JObject { ["States"] = new JObject { [Temp] = 1, [Light] = 2, [Crash] = 0 } });
            client = site.NewClient();
            client.SignIn("admin", "admin");
        }

        [Fact]
        public void ServicesInitializeAndAStoppedBrokerIsReported()
        {
            Assert.Equal("Data server initialization..", (string)client.GetJson("/api/Breeze/InitializeDataServerService")["Message"]);
            Assert.Equal("RENVATEC edge client service initialization..", (string)client.GetJson("/api/Breeze/InitializePulseBrokerService")["Message"]);
            Assert.True((bool)client.GetJson("/api/Breeze/InitializePulseServices")["IsSuccess"]);
            // Saving m3 with Hub2 answers the literal text true, not a JSON object.
            Assert.Equal("true", client.Get("/api/Breeze/SavePulseMachineHubs?machineUID=m3&machineName=CMM-3&hubsJson=" + Hubs(Hub2)));

            // Keeps the configured broker port so the finally block can restore it for the other
            // tests of the collection.
            string port = (string)client.GetJson("/api/Breeze/GetConfig?key=BriveFenBrokerPortNumber");
            // Binding port 0 lets the OS choose a free port. Stopping the listener at once leaves
            // a port that nothing listens on, so the broker connection is refused.
            var closed = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            client.Get("/api/Breeze/WriteConfig?key=BriveFenBrokerPortNumber&val=" + closedPort);
            try
            {
                var result = client.GetJson("/api/Breeze/InitializePulseServices");
                // With the broker unreachable, initialization reports failure and names the edge
                // client service.
                Assert.False((bool)result["IsSuccess"]);
                Assert.Equal("Pulse edge client service", (string)result["Message"]);
                // Only CMM-3 has pulse data here. Both its sensor and the machine are expected in
                // state 3, not the broker file's 0, when the broker cannot be reached.
                var machines = client.GetJson("/api/Breeze/GetPulseMachines?factoryUID=plant&reloadFactory=true")["PulseMachines"];
                Assert.Equal(new[] { "CMM-3:3:3" }, machines.Where(m => (bool)m["HasPulseData"]).Select(m => m["Name"] + ":" + m["PulseSensors"][0]["State"] + ":" + m["PulseTypeStates"]["MachinePulseState"]));
            }
            finally
            {
                // Restored even if an assertion fails, since the config outlives this test.
                client.Get("/api/Breeze/WriteConfig?key=BriveFenBrokerPortNumber&val=" + port);
            }
        }

        [Fact]
        public void PostedHubsStatusMessagesAndConfig()
        {
            client.GetJson("/api/Breeze/InitializePulseServices");
            client.Get("/api/Breeze/SavePulseMachineHubs?machineUID=m1&machineName=CMM-1&hubsJson=" + Hubs(Hub1));
            var edge = site.NewClient();
            // A client that never signed in posts both hubs. The URL-encoded text from Hubs() is
            // decoded back into a JSON array for the body.
            edge.PostJson("/api/Breeze/SetAvailablePulseHubs", JArray.Parse(WebUtility.UrlDecode(Hubs(Hub1, Hub2))));

            var available = client.GetJson("/api/Breeze/GetAvailablePulseHubs");
            // Hub1 counts as assigned because m1 was just saved with it. Hub2 is expected
            // unassigned here, although the store links h2 to m3.
            Assert.Equal(new[] { Hub1 + ":True", Hub2 + ":False" }, available.Select(h => h["UID"] + ":" + h["IsAssigned"]));
            // Hub1's sensor states come from broker.json: Temp 1, Light 2.
            Assert.Equal(new[] { 1, 2 }, available[0]["PulseSensors"].Select(s => (int)s["State"]));
            Assert.Equal(2, edge.GetJson("/api/Breeze/GetHubs").Count());
            // Asked from a client without sign-in. The one hub answered is Hub2 with the single
            // crash sensor from the seeded store.
            var assigned = site.NewClient().GetJson("/api/Breeze/GetAssignedPulseHubs").Single();
            Assert.Equal(Hub2, (string)assigned["UID"]);
            Assert.Equal("Crash", (string)assigned["PulseSensors"].Single()["Name"]);

            // Posted oldest first, while the read-back below expects newest first.
            edge.PostJson("/api/Breeze/SetECServiceStatus", JArray.Parse("[{\"Time\":\"2026-03-02T10:00:00Z\",\"Message\":\"old\"},{\"Time\":\"2026-03-02T11:00:00Z\",\"Message\":\"new\"}]"));
            Assert.Equal(new[] { "new", "old" }, client.GetJson("/api/Breeze/GetECServiceStatusMessages").Take(2).Select(m => (string)m["Message"]));
            // The processing interval is a string in the edge config but an int in the dashboard
            // config. The data server is expected at localhost on the site port plus two.
            Assert.Equal("30", (string)client.GetJson("/api/Breeze/GetECServiceConfig")["PulseProcessingIntervalInSeconds"]);
            Assert.Equal("localhost:" + (site.Port + 2), (string)client.GetJson("/api/Breeze/GetECServiceConfig")["DataServerName"]);
            Assert.Equal(30, (int)client.GetJson("/api/Breeze/GetPulseDashboardConfig")["IntervalInSeconds"]);
        }

        [Fact]
        public void MachinesWithHubsComeFirstByTheirStateAndReadingsFollowTheSpan()
        {
            client.GetJson("/api/Breeze/InitializePulseServices");
            Assert.Equal("true", client.Get("/api/Breeze/SavePulseMachineHubs?machineUID=m1&machineName=CMM-1&hubsJson=" + Hubs(Hub1)));
            Assert.Equal("true", client.Get("/api/Breeze/SavePulseMachineHubs?machineUID=m3&machineName=CMM-3&hubsJson=" + Hubs(Hub2)));

            var factory = client.GetJson("/api/Breeze/GetPulseMachines?factoryUID=plant&reloadFactory=true");
            // Machines with hubs come first, ascending by machine state. CMM-3 takes its crash
            // sensor's 0, CMM-1 takes the 1 of its only selected sensor, and CMM-2, which has no
            // hub, gets 3.
            Assert.Equal(new[] { "CMM-3:True:0", "CMM-1:True:1", "CMM-2:False:3" }, factory["PulseMachines"].Select(m => m["Name"] + ":" + m["HasPulseData"] + ":" + m["PulseTypeStates"]["MachinePulseState"]));
            // Only selected sensors are listed, so Light is left out of CMM-1.
            Assert.Equal(new[] { Temp }, factory["PulseMachines"][1]["PulseSensors"].Select(s => (string)s["UID"]));
            // Factory data keeps the machines in name order rather than state order.
            var data = client.GetJson("/api/Breeze/GetPulseFactoryData?factoryUID=plant&reloadFactory=false");
            Assert.Equal(new[] { "CMM-1:True", "CMM-2:False", "CMM-3:True" }, data["PulseMachines"].Select(m => m["Name"] + ":" + m["HasPulseData"]));

            // Span 1 takes the 30-minute reading but not the 90-minute one. Span 2 adds the
            // 90-minute reading but not the 300-minute one, and lists them oldest first.
            Assert.Equal(new[] { 20.5 }, client.GetJson("/api/Breeze/GetSensorData?sensorId=" + Temp + "&selectedTimeSpan=1").Select(r => (double)r["Value"]));
            Assert.Equal(new[] { 21.5, 20.5 }, client.GetJson("/api/Breeze/GetSensorData?sensorId=" + Temp + "&selectedTimeSpan=2").Select(r => (double)r["Value"]));
        }

        [Fact]
        public void DefaultHubAndEventsByTypeAndTime()
        {
            client.GetJson("/api/Breeze/InitializePulseServices");
            // Answers the text true, and Hub2, the only hub posted, becomes the default.
            Assert.Equal("true", client.Get("/api/Breeze/SetDefaultHub?hubsJson=" + Hubs(Hub2)));
            Assert.Equal(Hub2, (string)client.GetJson("/api/Breeze/GetDefaultHub")["UID"]);

            // A plain array of hub UIDs, unlike the hub objects that Hubs() builds.
            string hubs = WebUtility.UrlEncode("[\"" + Hub1 + "\",\"" + Hub2 + "\"]");
            // Events of both hubs, newest first: 10, 20 and 30 minutes back, then three days back.
            Assert.Equal(new[] { 1, 10, 5, 2 }, client.GetJson("/api/Breeze/GetPulseEvents?hubsJson=" + hubs).Select(e => (int)e["EventTypeId"]));
            // Machine-to-hub pairs for the report. The report rows echo the machine names given
            // here.
            string reporting = WebUtility.UrlEncode("[{\"MachineUID\":\"m1\",\"MachineName\":\"CMM-1\",\"HubUID\":\"" + Hub1 + "\"},{\"MachineUID\":\"m3\",\"MachineName\":\"CMM-3\",\"HubUID\":\"" + Hub2 + "\"}]");
            string types = WebUtility.UrlEncode("[\"temperatureEvent\",\"crashEvent\"]");
            // A two-hour window. The type 2 event falls out by date because it is three days old.
            // The type 10 event lies inside the window yet is expected absent, so the listed event
            // types leave ids 1 and 5.
            var byDate = client.GetJson("/api/Breeze/GetPulseEventReportData?hubsJson=" + reporting + "&eventsJson=" + types + "&startDate=" + Time(-120)
                + "&endDate=" + Time(0) + "&numberOfEvents=0&selectedEventsOption=byDate");
            Assert.Equal(new[] { "CMM-1:1", "CMM-3:5" }, byDate.Select(e => e["MachineName"] + ":" + e["EventTypeId"]));
            // Without dates, the three newest matching events come back. Type 10 is again left
            // out, so the three-day-old type 2 takes third place.
            var latest = client.GetJson("/api/Breeze/GetPulseEventReportData?hubsJson=" + reporting + "&eventsJson=" + types + "&startDate=&endDate=&numberOfEvents=3&selectedEventsOption=byNumber");
            Assert.Equal(new[] { 1, 5, 2 }, latest.Select(e => (int)e["EventTypeId"]));
            var stamps = client.GetJson("/api/Breeze/GetHubDataTimeStamp?hubsJson=" + hubs);
            // Hub1's newest event is 10 minutes old. The one-second tolerance absorbs the
            // whole-second format of Time().
            Assert.Equal(DateTime.Parse(Time(-10), null, DateTimeStyles.AdjustToUniversal), (DateTime)stamps[0]["LastUpdate"], TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void VodFramesAndTheirBinaries()
        {
            // Only the data server service is initialized for VOD.
            client.GetJson("/api/Breeze/InitializeDataServerService");
            // A one-day window around the single frame at 10:00 that day.
            string criteria = "uxVODCriteria.MachineUID=m1&uxVODCriteria.StartDate=2026-03-02T00:00:00Z&uxVODCriteria.EndDate=2026-03-03T00:00:00Z";

            Assert.Equal("true", client.Get("/api/Breeze/VODFramesExist?" + criteria));
            // m2 has no frames, so the same window answers false.
            Assert.Equal("false", client.Get("/api/Breeze/VODFramesExist?" + criteria.Replace("m1", "m2")));
            // This action binds its criteria under the name criteria, so the prefix is swapped.
            var meta = client.GetJson("/api/Breeze/getVODFrameMetaData?" + criteria.Replace("uxVODCriteria.", "criteria."));
            // Message carries the frame list as a JSON string, which is parsed a second time.
            Assert.Equal(70, (int)JArray.Parse((string)meta["Message"]).Single()["TheoreticalId"]);
            // The frame body is the text of dataserver/vod/7.bin.
            Assert.Equal("frame seven", client.GetAsync("/api/Breeze/getVODFrame?id=7").Result.Content.ReadAsStringAsync().Result);
            Assert.Equal("theoretical seventy", client.GetAsync("/api/Breeze/getTheoreticalBinary?id=70").Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Builds the URL-encoded, compact JSON hub list that the save and set actions take. Name
        /// is Hub followed by the UID's first character. Hub1 gets Temp selected and Light
        /// unselected, and any other UID gets Crash selected.
        /// </summary>
        private static string Hubs(params string[] uids)
        {
            return WebUtility.UrlEncode(new JArray(uids.Select(uid => new JObject
            {
                ["UID"] = uid,
                ["Name"] = "Hub " + uid[0],
                ["PulseSensors"] = uid == Hub1
                    ? new JArray(Sensor(Temp, "Temperature", "temperature", true), Sensor(Light, "Light", "light", false))
                    : new JArray(Sensor(Crash, "Crash", "crash", true))
            })).ToString(Newtonsoft.Json.Formatting.None));
        }

        private static JObject Sensor(string uid, string name, string type, bool selected)
        {
            return new JObject { ["UID"] = uid, ["Name"] = name, ["SensorType"] = type, ["IsSelected"] = selected };
        }

        /// <summary>
        /// Minutes are relative to now and negative for the past.
        /// </summary>
        private JObject Reading(string sensor, int minutes, double value)
        {
            return new JObject { ["SensorUID"] = sensor, ["TimeStamp"] = Time(minutes), ["Value"] = value };
        }

        private JObject Event(string hub, int type, int minutes)
        {
            return new JObject { ["HubUID"] = hub, ["EventTypeId"] = type, ["TimeStamp"] = Time(minutes), ["Message"] = "event " + type };
        }

        /// <summary>
        /// Formats now plus the offset as whole seconds with a literal Z. This holds because now is
        /// UTC.
        /// </summary>
        private string Time(int minutes)
        {
            return now.AddMinutes(minutes).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes under the fixture's run directory and creates the folders first. A JObject is
        /// written through ToString, which gives indented JSON.
        /// </summary>
        private void Write(string relative, object content)
        {
            string path = Path.Combine(site.RunDir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content.ToString(), Encoding.UTF8);
        }
    }
}

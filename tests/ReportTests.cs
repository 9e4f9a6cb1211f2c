/*
 * Checks the usage, measurement, activity log, notification and dashboard reports that are
 * computed from seeded run and report records. The constructor writes a store with two machines in
 * factory Plant, a second factory South tied to jane, options with WarningDays 10, nine runs and
 * six reports. Some records are fixed in March 2025, some are placed relative to the current time,
 * and one run and one report belong to a machine UID that is not in the store. The fixed-date
 * checks use Range, a 48-hour window, while the date-filter checks rely on the records near now.
 * Each test starts signed in as admin.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>Reports computed from the runs and measurement reports the machines recorded.</summary>
    [Collection("Site")]
    public class ReportTests
    {
        /// <summary>
        /// Two days, from 2 March 00:00 to 4 March 00:00 UTC. With workTime 8 that gives 16 working
        /// hours and 32 offline hours.
        /// </summary>
        private const string Range = "&startDate=2025-03-02T00:00:00Z&endDate=2025-03-04T00:00:00Z";
        /// <summary>
        /// URL-encoded list of both machines for the per-machine charts.
        /// </summary>
        private static readonly string Machines = WebUtility.UrlEncode("[{\"UID\":\"m1\"},{\"UID\":\"m2\"}]");
        private readonly SiteFixture site;
        private readonly HttpClient client;

        public ReportTests(SiteFixture site)
        {
            this.site = site;
            client = site.NewClient();
            DateTime now = DateTime.UtcNow;
            // m2 expires in 5 days and m1 in 60, so only m2 falls inside the 7-day notice. r0
            // starts one second before Range and is left out, though it runs into it. r5 starts
            // exactly at Range's end and is counted. r6, r8, p4 and p6 lie minutes before now, r7
            // starts one second into the current year, and p5 lies ten days back.
            TestStore.WithAdmin().User("jane", "pw").User("joe", "pw")
                .Object("RENVATECFactory", "plant", "Plant", "IMMSFactory")
                .Object("RENVATECMachine", "m1", "CMM-1", "IMMSMachine", "ExpiryDate", Time(now.AddDays(60)))
                .Object("RENVATECMachine", "m2", "CMM-2", "IMMSMachine", "ExpiryDate", Time(now.AddDays(5)))
                .Rel("RENVATECFactoryMachine", "plant", "m1").Rel("RENVATECFactoryMachine", "plant", "m2")
                .Object("RENVATECFactory", "south", "South", "IMMSFactory").Rel("RENVATECUserFactory", "jane", "south")
                .Object("RENVATECOptions", "options", "Options", "IMMSOptions", "WarningDays", "10")
                .Object("RENVATECExecuteRecord", "r0", "r0", "IMMSExecuteRecord", Run("m1", "2025-03-01T23:59:59Z", 3600, "Housing", "jane", "Completed"))
                .Object("RENVATECExecuteRecord", "r1", "r1", "IMMSExecuteRecord", Run("m1", "2025-03-02T08:00:00Z", 3600, "Housing", "jane", "Completed"))
                .Object("RENVATECExecuteRecord", "r2", "r2", "IMMSExecuteRecord", Run("m1", "2025-03-02T10:00:00Z", 1800, "Cover", "joe", "Error"))
                .Object("RENVATECExecuteRecord", "r3", "r3", "IMMSExecuteRecord", Run("m1", "2025-03-03T08:00:00Z", 7200, "Housing", "joe", "Completed"))
                .Object("RENVATECExecuteRecord", "r4", "r4", "IMMSExecuteRecord", Run("m2", "2025-03-03T09:00:00Z", 3600, "Cover", "jane", "Completed"))
                .Object("RENVATECExecuteRecord", "r5", "r5", "IMMSExecuteRecord", Run("m2", "2025-03-04T00:00:00Z", 360, "Edge", "jane", "Completed"))
                .Object("RENVATECExecuteRecord", "r6", "r6", "IMMSExecuteRecord", Run("m2", Time(now.AddMinutes(-1)), 1800, "Cover", "joe", "Error"))
                .Object("RENVATECExecuteRecord", "r7", "r7", "IMMSExecuteRecord", Run("m1", now.Year + "-01-01T00:00:01Z", 3600, "Housing", "jane", "Completed"))
                .Object("RENVATECReport", "p1", "p1", "IMMSReport", Report("m1", "2025-03-02T09:00:00Z", "reports/housing-1.pdf", true))
                .Object("RENVATECReport", "p2", "p2", "IMMSReport", Report("m1", "2025-03-03T09:00:00Z", "reports/housing-2.pdf", false))
                .Object("RENVATECReport", "p3", "p3", "IMMSReport", Report("m2", "2025-03-03T10:00:00Z", "reports/cover-1.pdf", true))
                .Object("RENVATECReport", "p4", "p4", "IMMSReport", Report("m2", Time(now.AddMinutes(-2)), "reports/today.pdf", false))
                .Object("RENVATECReport", "p5", "p5", "IMMSReport", Report("m1", Time(now.AddDays(-10)), "reports/old.pdf", false))
                .Object("RENVATECExecuteRecord", "r8", "r8", "IMMSExecuteRecord", Run("deleted", Time(now.AddMinutes(-3)), 600, "Cover", "jane", "Error"))
                .Object("RENVATECReport", "p6", "p6", "IMMSReport", Report("deleted", Time(now.AddMinutes(-3)), "reports/deleted.pdf", false))
                .WriteTo(site);
            client.SignIn("admin", "admin");
        }

        [Fact]
        public void MachineUsageFollowsTheRunsInTheRange()
        {
            // Minutes of r1, r2 and r3 in start order; r0 is not among them.
            Assert.Equal(new[] { 60.0, 30.0, 120.0 }, Data(client.GetJson("/api/Breeze/CreateMachineUsingDetailChartData?machineUID=m1" + Range)));
            // Busy is 1 + 0.5 + 2 = 3.5 h. Idle is 8 h × 2 days − 3.5 = 12.5 h. Offline is 48 − 16
            // = 32 h.
            Assert.Equal(new[] { "Busy:3.5", "Idle:12.5", "Offline:32" }, Points(client.GetJson("/api/Breeze/CreateMachineUsingPieChartData?machineUID=m1&workTime=8" + Range)));
            var uptime = client.GetJson("/api/Breeze/CreateMachineUsingUptimeChartData?machineUID=m1" + Range);
            // Hours per routine in name order: Cover 0.5 from r2, and Housing 1 + 2 = 3 from r1
            // and r3.
            Assert.Equal("Cover;Housing", (string)uptime["Content"]);
            Assert.Equal("0.5;3", (string)uptime["DataList"]);
            // Busy hours over working hours. CMM-1 gives 3.5/16 = 21.875 %. CMM-2 gives (1 h of r4
            // + 0.1 h of r5)/16 = 6.875 %. Both are rounded to two places.
            Assert.Equal(new[] { "CMM-1:21.88", "CMM-2:6.88" }, Points(client.GetJson("/api/Breeze/CreateMachineUsingRateChartData?machinesJson=" + Machines + "&workTime=8" + Range)));
            // The effective rate leaves out runs with status Error. CMM-1 drops r2 and gets 3/16 =
            // 18.75 %, and CMM-2 has no error run in Range.
            Assert.Equal(new[] { "CMM-1:18.75", "CMM-2:6.88" }, Points(client.GetJson("/api/Breeze/CreateMachineUsingEffectiveChartData?machinesJson=" + Machines + "&workTime=8" + Range)));
            var status = client.GetJson("/api/Breeze/CreateMachineStatusHours?machinesJson=" + Machines + "&workTime=8" + Range);
            // The first machine's busy and idle hours, the same 3.5 and 12.5 as the pie.
            Assert.Equal(new[] { 3.5, 12.5 }, new[] { (double)status[0]["Data"], (double)status[0]["Data2"] });
            var users = client.GetJson("/api/Breeze/CreateUserRateChartData?usersJson=" + WebUtility.UrlEncode("[{\"SPFLoginName\":\"jane\"},{\"SPFLoginName\":\"joe\"}]") + "&workTimeUnit=minute" + Range);
            Assert.Equal("jane;joe", (string)users["Content"]);
            // Minutes per operator: jane has r1 60 + r4 60 + r5 6 = 126, and joe has r2 30 + r3
            // 120 = 150. Their shares of 276 are 45.65 % and 54.35 %.
            Assert.Equal("126;150", (string)users["DataList"]);
            Assert.Equal("45.65;54.35", (string)users["DataList1"]);
            // An empty machine list answers JSON null rather than an empty array.
            Assert.Equal("null", client.Get("/api/Breeze/CreateMachineUsingRateChartData?machinesJson=[]&workTime=8" + Range));
        }

        [Fact]
        public void DetailedRunsArePagedAndWrittenToExcel()
        {
            // Two rows per page over m1's three runs in Range, oldest first.
            var page1 = client.GetJson("/api/Breeze/CreateMachineUsingDetailTextData?machineUID=m1&displayCount=2&pageIndex=1&isGetFromDB=true" + Range);
            var page2 = client.GetJson("/api/Breeze/CreateMachineUsingDetailTextData?machineUID=m1&displayCount=2&pageIndex=2&isGetFromDB=false" + Range);

            Assert.Equal(new[] { "Housing", "Cover" }, page1.Select(r => (string)r["RENVATECExecuteRecordRoutineName"]));
            // The first row's Note is 2, which equals the page count for three rows at two per
            // page.
            Assert.Equal("2", (string)page1[0]["Note"]);
            // The start time shows r1's UTC clock time.
            Assert.Equal("2025-03-02 08:00:00", (string)page1[0]["RENVATECExecuteRecordStartTimeString"]);
            Assert.Equal("01:00:00", (string)page1[0]["RENVATECExecuteRecordDuration"]);
            Assert.Equal("CMM-1", (string)page1[0]["RENVATECMachine"]["Name"]);
            // Page 2 holds only r3, whose 7200 s shows as 02:00:00.
            Assert.Equal("02:00:00", (string)page2.Single()["RENVATECExecuteRecordDuration"]);

            HttpResponseMessage excel = client.GetAsync("/api/Breeze/CreateMachineUsingDetailTextExcel?machineUID=m1" + Range).Result;
            Assert.Equal("application/ms-excel", excel.Content.Headers.ContentType.MediaType);
            Assert.Contains("MachineUsingDetailText.xls", excel.Content.Headers.GetValues("Content-Disposition").Single());
            // Three data rows plus two more rows. The machine that is not in the store below gives
            // just those two.
            Assert.Equal(2 + 3, Regex.Matches(excel.Content.ReadAsStringAsync().Result, "<tr").Count);

            // A machine absent from the store yields null rows but still an Excel sheet.
            Assert.Equal("null", client.Get("/api/Breeze/CreateMachineUsingDetailTextData?machineUID=deleted&displayCount=2&pageIndex=1&isGetFromDB=true" + Range));
            string none = client.Get("/api/Breeze/CreateMachineUsingDetailTextExcel?machineUID=deleted" + Range);
            Assert.Equal(2, Regex.Matches(none, "<tr").Count);
        }

        [Fact]
        public void MeasurementReportsCountAndSearch()
        {
            var qualified = client.GetJson("/api/Breeze/CreateMeasurementQualifiedChartData?machinesJson=" + Machines + Range);
            // In- and out-of-tolerance counts in Range. CMM-1 has p1 in and p2 out, and CMM-2 has
            // p3 in, while p4 and p5 fall outside.
            Assert.Equal(new[] { "CMM-1:1:1", "CMM-2:1:0" }, qualified.Select(d => d["Name"] + ":" + d["Data"] + ":" + d["Data2"]));
            // The by-filter chart works on the current factory, which is set here by name.
            client.Get("/api/Breeze/SetCurrentFactory?factoryName=Plant");
            var today = client.GetJson("/api/Breeze/CreateMeasurementQualifiedChartDataByFilter?dateFilter=today");
            // Only p4 is from today: one out-of-tolerance report on CMM-2. p6 of the absent
            // machine is not counted.
            Assert.Equal(new[] { "CMM-1:0:0", "CMM-2:0:1" }, today.Select(d => d["Name"] + ":" + d["Data"] + ":" + d["Data2"]));

            // Minus one for both paging values returns every match, newest first.
            Assert.Equal(new[] { "p3", "p2", "p1" }, Search("&displayCount=-1&pageIndex=-1&keyword=&isOutTolerance=false"));
            // p2 is the only report in Range that is out of tolerance.
            Assert.Equal(new[] { "p2" }, Search("&displayCount=10&pageIndex=1&keyword=&isOutTolerance=true"));
            // cover occurs only in p3's file name.
            Assert.Equal(new[] { "p3" }, Search("&displayCount=10&pageIndex=1&keyword=cover&isOutTolerance=false"));
            // The second page of two, in newest-first order, holds the third report, p1.
            Assert.Equal(new[] { "p1" }, Search("&displayCount=2&pageIndex=2&keyword=&isOutTolerance=false"));
            Assert.Equal(new[] { "p2", "p1" }, client.GetJson("/api/Breeze/SearchMeasurementReportByMachine?machineUID=m1&isGetFromDB=true" + Range).Select(r => (string)r["UID"]));
            // The two newest reports overall. p6 is newer than p5 but is skipped, since its
            // machine is not in the store.
            Assert.Equal(new[] { "p4", "p5" }, client.GetJson("/api/Breeze/SearchMeasurementReportByCount?queryCount=2").Select(r => (string)r["UID"]));

            // Places the report file in the site's vault folder so the download can read it.
            string vaultFile = site.SitePath("App_Data/Vault/reports/housing-1.pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(vaultFile));
            File.WriteAllText(vaultFile, "%PDF report");
            // Downloaded three times, and each time the same content and file name are expected.
            for (int download = 0; download < 3; download++)
            {
                HttpResponseMessage file = client.GetAsync("/api/Breeze/GetReportFileURL?reportUID=p1").Result;
                Assert.Equal("%PDF report", file.Content.ReadAsStringAsync().Result);
                Assert.Contains("housing-1.pdf", file.Content.Headers.GetValues("Content-Disposition").Single());
            }
            // An absolute URL to the same vault file on the site, which GetCadFile is expected to
            // fetch.
            string cadUrl = WebUtility.UrlEncode("http://localhost:" + site.Port + "/Vault/reports/housing-1.pdf");
            Assert.Equal("%PDF report", client.GetAsync("/api/Breeze/GetCadFile?cadFileUrl=" + cadUrl).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ActivityLogShowsSignInsAndChanges()
        {
            // Adds CMM-3 as admin, which logs a change after the constructor's sign-in.
            var body = new JObject { ["entities"] = new JArray(SignInTests.Entity("RENVATECMachine", "Added", "-1", "Name", "CMM-3")) };
            client.PostJson("/api/Breeze/SaveChanges", body);
            // jane's sign-in is logged under jane, so the admin filter below leaves it out.
            site.NewClient().SignIn("jane", "pw");
            string range = "&startDate=" + Time(DateTime.UtcNow.AddHours(-1)) + "&endDate=" + Time(DateTime.UtcNow.AddHours(1));
            string admin = WebUtility.UrlEncode("[{\"SPFLoginName\":\"admin\"}]");

            var log = client.GetJson("/api/Breeze/SearchLogData?usersJson=" + admin + "&displayCount=10&pageIndex=1&keyword=&isGetFromDB=true" + range);
            // Newest first: the addition, then admin's sign-in. The first row's Note of 1 equals
            // the page count for two rows at ten per page.
            Assert.Equal(new[] { "Added RENVATECMachine CMM-3", "Signed in" }, log.Select(a => (string)a["Operation"]));
            Assert.Equal("admin", (string)log[0]["UserName"]);
            Assert.Equal("1", (string)log[0]["Note"]);
            // Page 2 at one row per page holds the older entry.
            Assert.Equal(new[] { "Signed in" }, client.GetJson("/api/Breeze/SearchLogData?usersJson=" + admin + "&displayCount=1&pageIndex=2&keyword=&isGetFromDB=true" + range).Select(a => (string)a["Operation"]));
            // An empty user list applies no user filter, so the keyword matches both admin's and
            // jane's sign-ins.
            Assert.Equal(2, client.GetJson("/api/Breeze/SearchLogData?usersJson=[]&displayCount=10&pageIndex=1&keyword=signed&isGetFromDB=true" + range).Count());

            HttpResponseMessage excel = client.GetAsync("/api/Breeze/LogDataToExcel?usersJson=" + admin + "&keyword=" + range).Result;
            Assert.Contains("Log.xls", excel.Content.Headers.GetValues("Content-Disposition").Single());
            // Two log rows plus two more rows.
            Assert.Equal(2 + 2, Regex.Matches(excel.Content.ReadAsStringAsync().Result, "<tr").Count);
        }

        [Fact]
        public void NotificationsListWhatNeedsAttentionLately()
        {
            var notifies = client.GetJson("/api/Breeze/GetNotifications?days=7");

            // Only CMM-2 appears: its expiry in 5 days, error run r6 and report p4. m1's expiry is
            // 60 days off and p5 is 10 days old. r8 and p6 of the absent machine are left out.
            Assert.Equal(new[] { "Expiry:CMM-2", "Error:CMM-2", "Report:CMM-2" }, notifies.Select(n => n["Type"] + ":" + n["Name"]));
            Assert.Equal("reports/today.pdf", (string)notifies[2]["Content"]);
        }

        [Fact]
        public void DashboardsAnswerPerFactoryMachineAndOperator()
        {
            var factory = client.GetJson("/api/Breeze/CreateFactoriesDashboardReportData?dateFilter=today")[0];
            // Today's figures for the first factory: r6's 0.5 h and p4 out of tolerance. r8 of the
            // absent machine adds nothing.
            Assert.Equal(new[] { 0.5, 0, 1 }, new[] { (double)factory["RunHours"], (double)factory["ReportsInTolerance"], (double)factory["ReportsOutOfTolerance"] });
            Assert.Equal(new[] { "CMM-1:0:0", "CMM-2:0.5:1" }, client.GetJson("/api/Breeze/CreateDevicePerformanceDataForFactories?dateFilter=today").Select(d => d["Name"] + ":" + d["Data"] + ":" + d["Data2"]));
            // Only joe ran a known machine today, with r6, because jane's r8 belongs to the absent
            // machine.
            Assert.Equal(new[] { "joe:0.5:1" }, client.GetJson("/api/Breeze/CreateOperatorPerformanceDataForFactories?dateFilter=today").Select(d => d["Name"] + ":" + d["Data"] + ":" + d["Data2"]));
            HttpClient jane = site.NewClient();
            jane.SignIn("jane", "pw");
            // jane is tied to South, which has no machines, so her answer is empty.
            Assert.Empty(jane.GetJson("/api/Breeze/CreateOperatorPerformanceDataForFactories?dateFilter=today"));

            double[] hours = new[] { "today", "week", "month", "year" }.Select(f => (double)client.GetJson("/api/Breeze/CreateFactoriesDashboardReportData?dateFilter=" + f)[0]["RunHours"]).ToArray();
            // Wider date filters are expected to give no fewer hours, so the list is already in
            // ascending order.
            Assert.Equal(hours.OrderBy(h => h), hours);
            // The year holds r6's 0.5 h and r7's 1 h.
            Assert.Equal(1.5, hours[3]);
        }

        /// <summary>
        /// Searches the reports of both machines in Range. The caller appends the paging, keyword
        /// and tolerance options, and the UIDs come back in answer order.
        /// </summary>
        private string[] Search(string query)
        {
            return client.GetJson("/api/Breeze/SearchMeasurementReport?machinesJson=" + Machines + "&isGetFromDB=true" + Range + query).Select(r => (string)r["UID"]).ToArray();
        }

        /// <summary>
        /// Property name and value pairs for a run record. Duration is in seconds.
        /// </summary>
        private static string[] Run(string machine, string start, int seconds, string routine, string user, string status)
        {
            return new[] { "MachineUID", machine, "StartTime", start, "Duration", seconds.ToString(), "RoutineName", routine, "Operator", user, "Status", status };
        }

        /// <summary>
        /// Property pairs for a report record. The tolerance flag becomes the text True or False.
        /// </summary>
        private static string[] Report(string machine, string date, string file, bool inTolerance)
        {
            return new[] { "MachineUID", machine, "ReportDate", date, "ReportFile", file, "IsAllDimensionsInTolerance", inTolerance.ToString() };
        }

        /// <summary>
        /// UTC text with a literal Z and whole seconds. Callers pass UtcNow-based times.
        /// </summary>
        private static string Time(DateTime time)
        {
            return time.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }

        private static double[] Data(JToken points)
        {
            return points.Select(p => (double)p["Data"]).ToArray();
        }

        /// <summary>
        /// The invariant culture keeps the decimal point a dot, so expected texts such as 3.5 hold
        /// under any machine culture.
        /// </summary>
        private static string[] Points(JToken points)
        {
            return points.Select(p => p["Name"] + ":" + ((double)p["Data"]).ToString(CultureInfo.InvariantCulture)).ToArray();
        }
    }
}

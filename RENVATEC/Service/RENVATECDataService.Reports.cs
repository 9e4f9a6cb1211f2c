using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENVATEC.Data;
using RENVATEC.Data.Models;
using SPF.Client.Schema.Interface;

namespace RENVATEC.Service
{
    /// <summary>
    /// Reports, computed from what the machines recorded in the store: RENVATECExecuteRecord objects
    /// (IMMSExecuteRecord: MachineUID, RoutineName, Operator, StartTime, Duration in seconds, Status
    /// "Completed" or "Error") and RENVATECReport objects (IMMSReport: MachineUID, ReportDate,
    /// ReportFile in the vault, IsAllDimensionsInTolerance). A record counts when it starts within
    /// the range, both ends included.
    /// </summary>
    public partial class RENVATECDataService
    {
        private readonly Dictionary<string, object> lastResults = new Dictionary<string, object>();

        /// <summary>One point per run: its start time and its duration in minutes.</summary>
        public IList<RENVATECReportData> CreateMachineUsingDetailChartData(string machineUID, DateTime startDate, DateTime endDate)
        {
            return Runs(startDate, endDate, machineUID).Select(r => new RENVATECReportData { Name = TimeText(r.Start), Data = r.Hours * 60 }).ToList();
        }

        /// <summary>The runs in order of their start (none for an unknown machine); without isGetFromDB the last answer to the same query.</summary>
        public IList<RENVATECExecuteRecord> CreateMachineUsingDetailTextData(string machineUID, DateTime startDate, DateTime endDate, bool isGetFromDB)
        {
            IObject machineObject = session.GetObjectByUID(machineUID);
            if (machineObject == null)
            {
                return new List<RENVATECExecuteRecord>();
            }
            RENVATECMachine machine = ToMachine(machineObject, null, false);
            return Cached("Runs", machineUID + startDate.Ticks + endDate.Ticks, isGetFromDB, () => Runs(startDate, endDate, machineUID).Select(r => new RENVATECExecuteRecord
            {
                RENVATECMachine = machine,
                RENVATECExecuteRecordRoutineName = r.RoutineName,
                RENVATECExecuteRecordStartTimeString = TimeText(r.Start),
                RENVATECExecuteRecordDuration = TimeSpan.FromHours(r.Hours).ToString("c")
            }).ToList());
        }

        /// <summary>Hours busy (running), idle (the rest of the work time) and offline (the rest of the days).</summary>
        public IList<RENVATECReportData> CreateMachineUsingPieChartData(string machineUID, string startDate, string endDate, string workTime)
        {
            DateTime start = ParseDate(startDate), end = ParseDate(endDate);
            double busy = Runs(start, end, machineUID).Sum(r => r.Hours);
            double idle = Math.Max(0, WorkHours(start, end, workTime) - busy);
            return new List<RENVATECReportData>
            {
                new RENVATECReportData { Name = RENVATECStrings.Properties.Resources.Client_Busy, Data = busy },
                new RENVATECReportData { Name = RENVATECStrings.Properties.Resources.Client_Idle, Data = idle },
                new RENVATECReportData { Name = RENVATECStrings.Properties.Resources.Client_OffLine, Data = Math.Max(0, (end - start).TotalHours - busy - idle) }
            };
        }

        /// <summary>Hours run per part (routine).</summary>
        public IList<RENVATECReportData> CreateMachineUsingUptimeChartData(string machineUID, DateTime startDate, DateTime endDate)
        {
            return Runs(startDate, endDate, machineUID).GroupBy(r => r.RoutineName).OrderBy(g => g.Key)
                .Select(g => new RENVATECReportData { Name = g.Key, Data = g.Sum(r => r.Hours) }).ToList();
        }

        /// <summary>Per machine, the hours run as a percentage of the work time.</summary>
        public IList<RENVATECReportData> CreateMachineUsingRateChartData(List<RENVATECMachine> machines, string startDate, string endDate, string workTime)
        {
            return PerMachine(machines, startDate, endDate, workTime, (runs, work) => Percent(runs.Sum(r => r.Hours), work), null);
        }

        /// <summary>Per machine, the hours of runs that ended without error as a percentage of the work time.</summary>
        public IList<RENVATECReportData> CreateMachineUsingEffectiveChartData(List<RENVATECMachine> machines, string startDate, string endDate, string workTime)
        {
            return PerMachine(machines, startDate, endDate, workTime, (runs, work) => Percent(runs.Where(r => r.Status != "Error").Sum(r => r.Hours), work), null);
        }

        /// <summary>Per machine, the hours busy (Data) and idle within the work time (Data2).</summary>
        public IList<RENVATECReportData> CreateMachineStatusHours(List<RENVATECMachine> machines, string startDate, string endDate, string workTime)
        {
            return PerMachine(machines, startDate, endDate, workTime, (runs, work) => runs.Sum(r => r.Hours),
                (runs, work) => Math.Max(0, work - runs.Sum(r => r.Hours)));
        }

        /// <summary>Per user, the time run as operator (Data, in minutes when workTimeUnit says so, else hours) and its share of all their runs in percent (Data2).</summary>
        public IList<RENVATECReportData> CreateUserRateChartData(List<RENVATECUser> users, DateTime startDate, DateTime endDate, string workTimeUnit)
        {
            List<Run> runs = Runs(startDate, endDate, null).Where(r => users.Any(u => u.SPFLoginName == r.Operator)).ToList();
            double unit = string.Equals(workTimeUnit, "minute", StringComparison.OrdinalIgnoreCase) ? 60 : 1;
            return users.Select(u => new RENVATECReportData
            {
                Name = u.SPFLoginName,
                Data = runs.Where(r => r.Operator == u.SPFLoginName).Sum(r => r.Hours) * unit,
                Data2 = Percent(runs.Where(r => r.Operator == u.SPFLoginName).Sum(r => r.Hours), runs.Sum(r => r.Hours))
            }).ToList();
        }

        /// <summary>Per machine, its reports in tolerance (Data) and out of tolerance (Data2).</summary>
        public IList<RENVATECReportData> CreateMeasurementQualifiedChartData(List<RENVATECMachine> machines, DateTime startDate, DateTime endDate)
        {
            List<RENVATECReport> reports = Reports(startDate, endDate).ToList();
            return machines.Select(m => session.GetObjectByUID(m.UID)).Where(m => m != null).Select(m => new RENVATECReportData
            {
                Name = m.Name,
                Data = reports.Count(r => r.RENVATECMachine.UID == m.UID && r.IsAllDimensionsInTolerance),
                Data2 = reports.Count(r => r.RENVATECMachine.UID == m.UID && !r.IsAllDimensionsInTolerance)
            }).ToList();
        }

        /// <summary>The same for the current factory's machines (all machines before one is set) over the filter's period.</summary>
        public IList<RENVATECReportData> CreateMeasurementQualifiedChartDataByFilter(string dateFilter)
        {
            DateTime start = PeriodStart(dateFilter);
            List<RENVATECMachine> machines = currentFactory != null ? currentFactory.RENVATECMachines.ToList() : Machines().ToList();
            return CreateMeasurementQualifiedChartData(machines, start, DateTime.UtcNow);
        }

        /// <summary>The machines' reports, newest first; without isGetFromDB the last answer to the same query.</summary>
        public IList<RENVATECReport> SearchMeasurementReport(List<RENVATECMachine> machines, DateTime startDate, DateTime endDate, bool isGetFromDB)
        {
            string key = string.Join(",", machines.Select(m => m.UID)) + startDate.Ticks + endDate.Ticks;
            return Cached("Reports", key, isGetFromDB, () => Reports(startDate, endDate).Where(r => machines.Any(m => m.UID == r.RENVATECMachine.UID))
                .OrderByDescending(r => r.RENVATECReportDate).ToList());
        }

        /// <summary>The latest reports, as many as queryCount says.</summary>
        public IList<RENVATECReport> SearchMeasurementReportByCount(string queryCount)
        {
            return Reports(DateTime.MinValue, DateTime.MaxValue).OrderByDescending(r => r.RENVATECReportDate).Take(int.Parse(queryCount, CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>The URL of the report's file on the file server.</summary>
        public string GetReportFileURL(string reportUID)
        {
            IObject report = session.GetObjectByUID(reportUID);
            return report == null ? null : VaultUrl(Property(report, "IMMSReport", "ReportFile"));
        }

        /// <summary>The activities of those users (all users for none) and operations (all for none) in the range.</summary>
        public IList<RENVATECActivity> SearchLogData(DateTime startDate, DateTime endDate, List<RENVATECUser> users, IList<string> operations, bool isGetFromDB, bool isNewestFirst)
        {
            string key = (users == null ? "" : string.Join(",", users.Select(u => u.SPFLoginName))) + startDate.Ticks + endDate.Ticks;
            List<RENVATECActivity> activities = Cached("Log", key, isGetFromDB, () => session.QueryObjects(ActivityClass).Select(a => new RENVATECActivity
            {
                OperationDate = ParseDate(Property(a, "IMMSActivity", "OperationDate")),
                UserName = Property(a, "IMMSActivity", "UserName"),
                Operation = Property(a, "IMMSActivity", "Operation")
            }).Where(a => a.OperationDate >= startDate && a.OperationDate <= endDate
                && (users == null || users.Count == 0 || users.Any(u => u.SPFLoginName == a.UserName))
                && (operations == null || operations.Count == 0 || operations.Contains(a.Operation))).OrderBy(a => a.OperationDate).ToList());
            return isNewestFirst ? Enumerable.Reverse(activities).ToList() : activities;
        }

        /// <summary>
        /// Out-of-tolerance reports and runs ended in error over the last days, and machines whose
        /// expiry date (IMMSMachine.ExpiryDate) is within the options' WarningDays (else days) from now.
        /// </summary>
        public IList<RENVATECInfoNotify> GetNotifications(int days)
        {
            DateTime now = DateTime.UtcNow, since = now.AddDays(-days);
            string warningDays;
            int warning = ((Dictionary<string, string>)GetRENVATECOptions()).TryGetValue("WarningDays", out warningDays) ? int.Parse(warningDays, CultureInfo.InvariantCulture) : days;
            List<IObject> machines = session.QueryObjects(MachineClass).ToList();
            var machineNames = machines.ToDictionary(m => m.UID, m => m.Name);
            var notifies = Reports(since, now).Where(r => !r.IsAllDimensionsInTolerance).Select(r => new RENVATECInfoNotify
            {
                Type = "Report", Name = r.RENVATECMachine.Name, Content = r.RENVATECReportReportFile, Date = r.RENVATECReportDate
            }).Concat(Runs(since, now, null).Where(r => r.Status == "Error" && machineNames.ContainsKey(r.MachineUID)).Select(r => new RENVATECInfoNotify
            {
                Type = "Error", Name = machineNames[r.MachineUID], Content = r.RoutineName, Date = r.Start
            })).ToList();
            foreach (IObject machine in machines)
            {
                string expiry = Property(machine, "IMMSMachine", "ExpiryDate");
                if (!string.IsNullOrEmpty(expiry) && ParseDate(expiry) <= now.AddDays(warning))
                {
                    notifies.Add(new RENVATECInfoNotify { Type = "Expiry", Name = machine.Name, Content = RENVATECStrings.Properties.Resources.Client_ExpiringDate, Date = ParseDate(expiry) });
                }
            }
            return notifies.OrderByDescending(n => n.Date).ToList();
        }

        /// <summary>Per factory the user sees, the hours run and the reports in and out of tolerance over the filter's period.</summary>
        public IList<RENVATECFactory> CreateFactoriesDashboardReportData(string dateFilter)
        {
            DateTime start = PeriodStart(dateFilter), end = DateTime.UtcNow;
            List<Run> runs = Runs(start, end, null).ToList();
            List<RENVATECReport> reports = Reports(start, end).ToList();
            IList<RENVATECFactory> factories = GetFactories();
            foreach (RENVATECFactory factory in factories)
            {
                var machineUIDs = factory.RENVATECMachines.Select(m => m.UID).ToList();
                factory.RunHours = runs.Where(r => machineUIDs.Contains(r.MachineUID)).Sum(r => r.Hours);
                factory.ReportsInTolerance = reports.Count(r => machineUIDs.Contains(r.RENVATECMachine.UID) && r.IsAllDimensionsInTolerance);
                factory.ReportsOutOfTolerance = reports.Count(r => machineUIDs.Contains(r.RENVATECMachine.UID) && !r.IsAllDimensionsInTolerance);
            }
            return factories;
        }

        /// <summary>Per machine of the user's factories, the hours run (Data) and the runs (Data2) over the filter's period.</summary>
        public IList<RENVATECReportData> CreateDevicePerformanceDataForFactories(string dateFilter)
        {
            List<Run> runs = Runs(PeriodStart(dateFilter), DateTime.UtcNow, null).ToList();
            return GetFactories().SelectMany(f => f.RENVATECMachines).Select(m => new RENVATECReportData
            {
                Name = m.Name, Data = runs.Where(r => r.MachineUID == m.UID).Sum(r => r.Hours), Data2 = runs.Count(r => r.MachineUID == m.UID)
            }).ToList();
        }

        /// <summary>Per operator, the hours run (Data) and the runs (Data2) on the machines of the user's factories over the filter's period.</summary>
        public IList<RENVATECReportData> CreateOperatorPerformanceDataForFactories(string dateFilter)
        {
            var machineUIDs = GetFactories().SelectMany(f => f.RENVATECMachines).Select(m => m.UID).ToList();
            return Runs(PeriodStart(dateFilter), DateTime.UtcNow, null).Where(r => machineUIDs.Contains(r.MachineUID)).GroupBy(r => r.Operator).OrderBy(g => g.Key)
                .Select(g => new RENVATECReportData { Name = g.Key, Data = g.Sum(r => r.Hours), Data2 = g.Count() }).ToList();
        }

        private class Run
        {
            public string MachineUID;
            public string RoutineName;
            public string Operator;
            public string Status;
            public DateTime Start;
            public double Hours;
        }

        /// <summary>The runs starting in the range, of that machine (all for null), in order of their start.</summary>
        private IEnumerable<Run> Runs(DateTime start, DateTime end, string machineUID)
        {
            return session.QueryObjects("RENVATECExecuteRecord").Select(o => new Run
            {
                MachineUID = Property(o, "IMMSExecuteRecord", "MachineUID"),
                RoutineName = Property(o, "IMMSExecuteRecord", "RoutineName"),
                Operator = Property(o, "IMMSExecuteRecord", "Operator"),
                Status = Property(o, "IMMSExecuteRecord", "Status"),
                Start = ParseDate(Property(o, "IMMSExecuteRecord", "StartTime")),
                Hours = o.Interfaces["IMMSExecuteRecord"].Properties["Duration"].ToDouble() / 3600
            }).Where(r => r.Start >= start && r.Start <= end && (machineUID == null || r.MachineUID == machineUID)).OrderBy(r => r.Start).ToList();
        }

        /// <summary>The reports dated in the range, each with its machine; those of a machine that is gone are left out.</summary>
        private IEnumerable<RENVATECReport> Reports(DateTime start, DateTime end)
        {
            var machines = session.QueryObjects(MachineClass).ToDictionary(m => m.UID, m => ToMachine(m, null, false));
            return session.QueryObjects("RENVATECReport").Where(o => machines.ContainsKey(Property(o, "IMMSReport", "MachineUID"))).Select(o => new RENVATECReport
            {
                UID = o.UID,
                RENVATECMachine = machines[Property(o, "IMMSReport", "MachineUID")],
                RENVATECReportDate = ParseDate(Property(o, "IMMSReport", "ReportDate")),
                RENVATECReportReportFile = Property(o, "IMMSReport", "ReportFile"),
                IsAllDimensionsInTolerance = IsTrue(o, "IMMSReport", "IsAllDimensionsInTolerance")
            }).Where(r => r.RENVATECReportDate >= start && r.RENVATECReportDate <= end).ToList();
        }

        private IList<RENVATECReportData> PerMachine(List<RENVATECMachine> machines, string startDate, string endDate, string workTime,
            Func<List<Run>, double, double> data, Func<List<Run>, double, double> data2)
        {
            DateTime start = ParseDate(startDate), end = ParseDate(endDate);
            double work = WorkHours(start, end, workTime);
            List<Run> allRuns = Runs(start, end, null).ToList();
            return machines.Select(m => session.GetObjectByUID(m.UID)).Where(m => m != null).Select(m =>
            {
                List<Run> runs = allRuns.Where(r => r.MachineUID == m.UID).ToList();
                return new RENVATECReportData { Name = m.Name, Data = data(runs, work), Data2 = data2 == null ? 0 : data2(runs, work) };
            }).ToList();
        }

        /// <summary>The work time of the range: workTime hours per day of it.</summary>
        private static double WorkHours(DateTime start, DateTime end, string workTime)
        {
            return (end - start).TotalDays * double.Parse(workTime, CultureInfo.InvariantCulture);
        }

        private static double Percent(double part, double whole)
        {
            return whole <= 0 ? 0 : Math.Round(100 * part / whole, 2);
        }

        /// <summary>The start of the filter's period: today, this week (from Monday), this month or this year.</summary>
        private static DateTime PeriodStart(string dateFilter)
        {
            DateTime today = DateTime.UtcNow.Date;
            string filter = (dateFilter ?? string.Empty).ToLowerInvariant();
            if (filter.Contains("week"))
            {
                return today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            }
            if (filter.Contains("month"))
            {
                return new DateTime(today.Year, today.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            }
            return filter.Contains("year") ? new DateTime(today.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc) : today;
        }

        private static DateTime ParseDate(string date)
        {
            DateTime parsed;
            return DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parsed) ? parsed : DateTime.UtcNow;
        }

        private static string TimeText(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>The answer read last for the same kind and key, unless the store must be read.</summary>
        private List<T> Cached<T>(string kind, string key, bool isGetFromDB, Func<List<T>> read)
        {
            object last;
            if (isGetFromDB || !lastResults.TryGetValue(kind + key, out last))
            {
                last = read();
                lastResults[kind + key] = last;
            }
            return (List<T>)last;
        }
    }
}

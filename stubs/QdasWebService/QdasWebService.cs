// Stand-in for the QDAS web service (the server can't be had here): a WCF service on this machine
// with the operations QDASService calls, answering from the .dfq files that the site's
// POST /HotTowel/QDASDFQUpload stores. Of a file it reads the part fields K1001 (number) and
// K1002 (name) and, per characteristic n, K2002/n (name), K2110/n and K2111/n (lower and upper
// limits) and the measured values K0001/n. Usage: QdasWebService.exe ADDRESS DFQ_FOLDER
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using QDAS;
using RENVATEC.Data.Models;

namespace QdasWebService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class QdasWebService : IQdas_Web_Service
    {
        private static readonly List<QDASChartType> ChartTypes = new List<QDASChartType>
        {
            new QDASChartType { id = 1, name = "Value chart" },
            new QDASChartType { id = 2, name = "Histogram" }
        };

        private readonly string folder;
        private readonly HashSet<int> sessions = new HashSet<int>();
        private int lastSession;

        public QdasWebService(string folder)
        {
            this.folder = folder;
        }

        public static void Main(string[] args)
        {
            var host = new ServiceHost(new QdasWebService(args[1]), new Uri(args[0]));
            host.AddServiceEndpoint(typeof(IQdas_Web_Service), new BasicHttpBinding(), "");
            host.Open();
            Console.WriteLine("QDAS web service stand-in: " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public int Connect()
        {
            lock (sessions)
            {
                sessions.Add(++lastSession);
                return lastSession;
            }
        }

        public string GetSessionState(int sessionId)
        {
            lock (sessions)
            {
                return sessions.Contains(sessionId) ? "Connected" : "Not connected";
            }
        }

        public void Disconnect(int sessionId)
        {
            lock (sessions)
            {
                sessions.Remove(sessionId);
            }
        }

        public List<QDASPart> GetParts(int sessionId)
        {
            return Read().Select(p => p.Part).ToList();
        }

        public List<QDASCharacteristic> GetCharacteristics(int sessionId, string partNumber)
        {
            return Read().Where(p => p.Part.number == partNumber).SelectMany(p => p.Characteristics).Select(c => c.Characteristic).ToList();
        }

        public List<QDASChartType> GetChartTypes(int sessionId)
        {
            return ChartTypes;
        }

        /// <summary>Type 1: the values in order with the limits; type 2: the values counted in ten bins from the lowest to the highest of values and limits.</summary>
        public string GetChart(int sessionId, int charId, int chartType)
        {
            Dfq.Char found = Read().SelectMany(p => p.Characteristics).FirstOrDefault(c => c.Characteristic.charId == charId);
            if (found == null || ChartTypes.All(t => t.id != chartType))
            {
                return null;
            }
            QDASCharacteristic characteristic = found.Characteristic;
            if (chartType == 1)
            {
                return JsonConvert.SerializeObject(new { characteristic.charId, characteristic.name, characteristic.lower, characteristic.upper, values = found.Values });
            }
            double low = Math.Min(characteristic.lower, found.Values.DefaultIfEmpty(characteristic.lower).Min());
            double width = (Math.Max(characteristic.upper, found.Values.DefaultIfEmpty(characteristic.upper).Max()) - low) / 10;
            var bins = Enumerable.Range(0, 10).Select(i => new
            {
                from = low + i * width,
                to = low + (i + 1) * width,
                count = found.Values.Count(v => Math.Min(9, (int)((v - low) / width)) == i)
            });
            return JsonConvert.SerializeObject(new { characteristic.charId, characteristic.name, bins });
        }

        /// <summary>
        /// One part per part number (K1001) from the newest file of it, in the order of the parts' first
        /// uploads; a file without K1001 is left out. Ids count from 1, a characteristic's is part id × 1000 + n.
        /// </summary>
        private List<Dfq> Read()
        {
            var parts = new List<Dfq>();
            var uploads = (Directory.Exists(folder) ? Directory.GetFiles(folder, "*.dfq") : new string[0]).OrderBy(File.GetLastWriteTimeUtc).ThenBy(f => f)
                .Select(file => File.ReadAllLines(file).Select(l => Regex.Match(l, @"^K(\d{4})(?:/(\d+))?\s+(.*)$")).Where(m => m.Success)
                    .Select(m => new { Key = m.Groups[1].Value, Index = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0, Value = m.Groups[3].Value.Trim() }).ToList())
                .GroupBy(fields => fields.Where(f => f.Key == "1001").Select(f => f.Value).FirstOrDefault()).Where(g => g.Key != null).Select(g => g.Last());
            foreach (var fields in uploads)
            {
                var dfq = new Dfq { Part = new QDASPart { id = parts.Count + 1 } };
                dfq.Part.number = fields.Where(f => f.Key == "1001").Select(f => f.Value).FirstOrDefault();
                dfq.Part.name = fields.Where(f => f.Key == "1002").Select(f => f.Value).FirstOrDefault();
                foreach (var index in fields.Where(f => f.Index > 0).Select(f => f.Index).Distinct())
                {
                    Func<string, string> field = key => fields.Where(f => f.Key == key && f.Index == index).Select(f => f.Value).FirstOrDefault();
                    var found = new Dfq.Char
                    {
                        Characteristic = new QDASCharacteristic
                        {
                            charId = dfq.Part.id * 1000 + index,
                            name = field("2002"),
                            lower = Number(field("2110")),
                            upper = Number(field("2111"))
                        },
                        Values = fields.Where(f => f.Key == "0001" && f.Index == index).Select(f => Number(f.Value)).ToList()
                    };
                    found.Characteristic.status = Status(found);
                    dfq.Characteristics.Add(found);
                }
                parts.Add(dfq);
            }
            return parts;
        }

        /// <summary>"0" when a value is out of the limits, "1" when one lies in the outer tenth of the tolerance, else "2"; "" without values.</summary>
        private static string Status(Dfq.Char found)
        {
            QDASCharacteristic c = found.Characteristic;
            double margin = (c.upper - c.lower) / 10;
            if (found.Values.Count == 0)
            {
                return string.Empty;
            }
            if (found.Values.Any(v => v < c.lower || v > c.upper))
            {
                return "0";
            }
            return found.Values.Any(v => v < c.lower + margin || v > c.upper - margin) ? "1" : "2";
        }

        private static double Number(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }

        private class Dfq
        {
            public QDASPart Part;
            public List<Char> Characteristics = new List<Char>();

            public class Char
            {
                public QDASCharacteristic Characteristic;
                public List<double> Values;
            }
        }
    }
}

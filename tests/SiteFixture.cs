/*
 * Runs the site once for a whole xUnit collection. The constructor launches start.sh through bash
 * with PORT and RUN_DIR set, then reads its standard output until the back-end announcement and
 * keeps the URL that follows as BaseUrl. Tests create cookie-keeping clients through NewClient and
 * reach run-folder files through SitePath. Dispose sends SIGTERM to the script and deletes the run
 * folder. The HttpClient extensions make blocking GET and POST calls: each fails the test on a
 * non-success status and can parse the answer as JSON.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>
    /// Starts the site once for all tests the way the README's start command does (start.sh), in a
    /// run folder of its own and on free ports, and stops it at the end.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// The bash process running start.sh, kept so Dispose can signal it by its process Id.
        /// </summary>
        private readonly Process start;

        public SiteFixture()
        {
            // Climbs two folders above the test assembly's folder; start.sh and the sources the
            // tests read are looked up from here.
            Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
            // A fresh GUID in N format (32 hex digits, no dashes) gives each fixture its own temp
            // folder, so repeated runs never share site files.
            RunDir = Path.Combine(Path.GetTempPath(), "renvatec-tests-" + Guid.NewGuid().ToString("N"));
            // Port is the first of five consecutive free ports, and only this first one is handed
            // to start.sh.
            Port = FreePorts();
            // UseShellExecute must be false for standard output to be redirected and for the
            // environment variables below to reach the script; the redirect feeds the ReadLine
            // loop.
            var info = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables["PORT"] = Port.ToString();
            info.EnvironmentVariables["RUN_DIR"] = RunDir;
            // ASP.NET may restart the site (dropping its sessions) on a Web.config save through WriteConfig; Mono only at times.
            info.EnvironmentVariables["MONO_MANAGED_WATCHER"] = "disabled";
            start = Process.Start(info);
            string line;
            // Skips every line until the announcement. ReadLine returns null once start.sh closes
            // its output, which also ends the loop.
            while ((line = start.StandardOutput.ReadLine()) != null && !line.StartsWith("RENVATEC back end: "))
            {
            }
            // A null line means output ended without the announcement, so construction fails and
            // no test in the collection runs.
            if (line == null)
            {
                throw new InvalidOperationException("start.sh ended before the site answered");
            }
            // Everything after the prefix is taken as the base URL, exactly as printed.
            BaseUrl = line.Substring("RENVATEC back end: ".Length);
        }

        public string Root { get; private set; }
        public string RunDir { get; private set; }
        public int Port { get; private set; }
        public string BaseUrl { get; private set; }

        public string SitePath(string relative)
        {
            return Path.Combine(RunDir, "site", relative);
        }

        /// <summary>A browser of its own: its cookies (the session) are kept between calls.</summary>
        public HttpClient NewClient()
        {
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(BaseUrl) };
        }

        public void Dispose()
        {
            // Waits for the kill command itself, then gives the script up to 20 seconds to exit
            // before its run folder is removed.
            Process.Start("kill", "-TERM " + start.Id).WaitForExit();
            start.WaitForExit(20000);
            // Recursive, so everything the tests wrote under SitePath goes too.
            Directory.Delete(RunDir, true);
        }

        /// <summary>A port with the four after it free too (start.sh's stand-ins and FastCGI take them).</summary>
        private static int FreePorts()
        {
            var random = new Random();
            while (true)
            {
                // Next's upper bound is exclusive, so the first port is 20000 to 39999 and the
                // last checked is at most 40003.
                int port = random.Next(20000, 40000);
                try
                {
                    // Each of the five ports is bound on loopback and released at once. A
                    // SocketException on any of them drops the candidate and the loop tries
                    // another random port.
                    for (int i = 0; i < 5; i++)
                    {
                        var listener = new TcpListener(IPAddress.Loopback, port + i);
                        listener.Start();
                        listener.Stop();
                    }
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }
    }

    /// <summary>
    /// Classes marked with the Site collection share one SiteFixture instance, and xUnit runs their
    /// tests one after another rather than in parallel.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    public static class HttpClientExtensions
    {
        public static string Get(this HttpClient client, string url)
        {
            // Blocks on the async calls. The body is read before the assertion, so a failure
            // message carries the server's own text.
            HttpResponseMessage response = client.GetAsync(url).Result;
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, url + " answered " + (int)response.StatusCode + ": " + body);
            return body;
        }

        public static JToken GetJson(this HttpClient client, string url)
        {
            return JToken.Parse(client.Get(url));
        }

        public static JToken SignIn(this HttpClient client, string userName, string password, bool isDomainAccount = false)
        {
            // Sign-in is a GET with the credentials in the query string; the client's cookie
            // container keeps the resulting session for later calls. The bool is written as True
            // or False.
            return client.GetJson("/api/Breeze/Login?userName=" + userName + "&password=" + password
                + "&isDomainAccount=" + isDomainAccount + "&languageName=en");
        }

        public static JToken PostJson(this HttpClient client, string url, JToken body)
        {
            // The JToken is sent as its ToString text, UTF-8 encoded, with the application/json
            // content type.
            HttpResponseMessage response = client.PostAsync(url, new StringContent(body.ToString(), System.Text.Encoding.UTF8, "application/json")).Result;
            string answer = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, url + " answered " + (int)response.StatusCode + ": " + answer);
            return JToken.Parse(answer);
        }
    }
}

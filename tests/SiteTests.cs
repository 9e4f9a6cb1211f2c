/*
 * Calls the site over HTTP as a browser would, each test using a cookie-keeping client from the
 * shared fixture. Checks cover both the answers and side effects on disk. Files a test writes
 * under SitePath are served back by the site, and files the site writes, such as Web.config and
 * uploads, are read back by the test. Some endpoints answer 403 until the client has signed in.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>The calls that need no outside server, made as the browser makes them.</summary>
    [Collection("Site")]
    public class SiteTests
    {
        private readonly SiteFixture site;
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with a fresh client and
        /// no session.
        /// </summary>
        private readonly HttpClient client;

        public SiteTests(SiteFixture site)
        {
            this.site = site;
            client = site.NewClient();
        }

        [Fact]
        public void ShellPageLinksBundlesServedInIncludeOrder()
        {
            foreach (string page in new[] { "/", "/HotTowel/Index" })
            {
                string html = client.Get(page);
                Assert.Contains("src=\"/scripts/vendor\"", html);
                Assert.Contains("href=\"/Content/css\"", html);
            }
            // CreateDirectory is a no-op when the folder already exists.
            Directory.CreateDirectory(site.SitePath("scripts"));
            File.WriteAllText(site.SitePath("scripts/Q.js"), "var q;");
            File.WriteAllText(site.SitePath("scripts/toastr.js"), "var toastr;");
            File.WriteAllText(site.SitePath("scripts/sammy-0.7.4.js"), "var sammy;");
            File.WriteAllText(site.SitePath("scripts/other.js"), "var other;");

            // The bundle holds sammy, toastr, then Q, each followed by a newline, and leaves out
            // other.js: only named files are joined, in the bundle's own order rather than name or
            // write order.
            string vendor = client.Get("/scripts/vendor");

            Assert.Equal("var sammy;\nvar toastr;\nvar q;\n", vendor);
            // No stylesheet files exist, so the css bundle is an empty body that still has a
            // success status.
            Assert.Equal("", client.Get("/Content/css"));
        }

        [Fact]
        public void ResourceStringsFallBackToEnglish()
        {
            var english = client.GetJson("/api/Breeze/GetResoureceStrings?languageName=en");
            var german = client.GetJson("/api/Breeze/GetResoureceStrings?languageName=de");

            // Maps each data element's name attribute to its value text from the resource file in
            // the sources under Root.
            var resx = XDocument.Load(Path.Combine(site.Root, "RENVATECStrings/Properties/Resources.resx")).Root.Elements("data")
                .ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
            // Collects every string literal passed to GetString in Resources.cs. The sorted list
            // must equal the sorted resx keys, so each accessor has an entry and each entry an
            // accessor.
            var declared = Regex.Matches(File.ReadAllText(Path.Combine(site.Root, "RENVATECStrings/Properties/Resources.cs")), "GetString\\(\"(\\w+)\"");
            Assert.Equal(declared.Cast<Match>().Select(m => m.Groups[1].Value).OrderBy(n => n), resx.Keys.OrderBy(n => n));
            // The English answer is one flat JSON object whose properties match the resx pairs
            // exactly.
            Assert.Equal(resx, ((JObject)english).Properties().ToDictionary(p => p.Name, p => (string)p.Value));
            // German has no strings of its own here, so its answer must match the English text
            // exactly.
            Assert.Equal(english.ToString(), german.ToString());
        }

        [Fact]
        public void ConfigIsReadAndWrittenInWebConfigBySignedInUsers()
        {
            // Before sign-in, reading and writing config are both refused with 403.
            Assert.Equal(HttpStatusCode.Forbidden, client.GetAsync("/api/Breeze/GetConfig?key=SPFPulsePassword").Result.StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, client.GetAsync("/api/Breeze/WriteConfig?key=ServerName&val=elsewhere").Result.StatusCode);
            client.SignIn("admin", "admin");

            // GetConfig answers a JSON string, hence the quotes, while WriteConfig answers a bare
            // JSON boolean.
            Assert.Equal("\"localhost\"", client.Get("/api/Breeze/GetConfig?key=ServerName"));
            Assert.Equal("true", client.Get("/api/Breeze/WriteConfig?key=SomeKey&val=x"));

            Assert.Equal("\"x\"", client.Get("/api/Breeze/GetConfig?key=SomeKey"));
            // The new key must appear as an add element in the run folder's Web.config, with the
            // spacing before the slash exactly as shown.
            Assert.Contains("<add key=\"SomeKey\" value=\"x\" />", File.ReadAllText(site.SitePath("Web.config")));
        }

        [Fact]
        public void InitialDataComesFromTheWebAssembly()
        {
            string data = (string)client.GetJson("/api/Breeze/GetRENVATECInitialData");

            // The answer is one comma-separated string. Every field is fixed except the second,
            // which must be digits shaped like yyyy-MM-dd.
            Assert.Matches(@"^1\.0\.0\.0,\d{4}-\d\d-\d\d,0,0,Copyright © RENVATEC,False$", data);
        }

        [Fact]
        public void CustomPagesAreTheCompleteTabsOfServerSettings()
        {
            // With no settings file in the run folder, the endpoint answers an empty array.
            string settings = site.SitePath("Settings/ServerSettings.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(settings));
            Assert.Equal("[]", client.Get("/api/Breeze/GetCustomPages"));
            // Two tabs are written, but the one without a url attribute must be left out of the
            // answer.
            File.WriteAllText(settings, "<ServerSettings><Settings ServerName=\"localhost\" /><CustomTabs>"
                + "<Tab name=\"Help\" url=\"http://localhost/help\" title=\"Help pages\" /><Tab name=\"NoUrl\" title=\"t\" /></CustomTabs></ServerSettings>");
            try
            {
                var pages = (JArray)client.GetJson("/api/Breeze/GetCustomPages");

                Assert.Single(pages);
                Assert.Equal("Help", (string)pages[0]["Name"]);
                Assert.Equal("http://localhost/help", (string)pages[0]["Url"]);
                Assert.Equal("Help pages", (string)pages[0]["Title"]);
            }
            finally
            {
                // Deleted in finally so later tests in the shared run folder see no settings file,
                // even after a failed assertion.
                File.Delete(settings);
            }
        }

        [Fact]
        public void ValidateCodeIsAnImageAndANewFiveDigitCode()
        {
            var first = client.GetJson("/api/Breeze/GetValidateCode");
            var second = client.GetJson("/api/Breeze/GetValidateCode");

            // Each answer is a two-element array: a PNG data URL, then the code.
            Assert.StartsWith("data:image/png;base64,", (string)first[0]);
            // Substring(22) skips exactly the 22-character data URL prefix before decoding; more
            // than 100 bytes rules out an empty image.
            Assert.True(Convert.FromBase64String(((string)first[0]).Substring(22)).Length > 100);
            Assert.Matches("^[0-9]{5}$", (string)first[1]);
            // Two calls in a row must yield different codes.
            Assert.NotEqual((string)first[1], (string)second[1]);
        }

        [Fact]
        public void PasswordMailNeedsANameOrAnAddress()
        {
            // With neither name nor address the answer is false; an address alone is enough for
            // true.
            Assert.Equal("false", client.Get("/api/Breeze/SendPasswordEmailOut?userName=&email="));
            Assert.Equal("true", client.Get("/api/Breeze/SendPasswordEmailOut?userName=&email=a@b.c"));
        }

        [Fact]
        public void UploadsLandInTheUploadsFolder()
        {
            var upload = Post("/HotTowel/Upload", "Filedata", "part.txt", "one");
            Assert.True((bool)upload["Success"]);
            Assert.Equal("part.txt", (string)upload["Filename"]);
            // UploadPath is an absolute folder on disk, and the uploaded file sits there under its
            // posted name.
            Assert.Equal("one", File.ReadAllText(Path.Combine((string)upload["UploadPath"], "part.txt")));
            Assert.StartsWith(site.SitePath("Uploads"), (string)upload["UploadPath"]);
            var page = Post("/HotTowel/Upload", "Filedata", "notes.aspx", "two");
            // Removing the run folder's site prefix leaves a rooted path that the client resolves
            // against BaseUrl. Appending the file name directly relies on UploadPath ending in a
            // separator, and the .aspx comes back as the text written.
            Assert.Equal("two", client.Get(((string)page["UploadPath"]).Substring(site.SitePath("").Length) + "notes.aspx"));

            // This upload takes the file from a part named Filename and stores it under
            // Uploads/QDAS as a 36-character GUID with dashes plus .dfq, not under the posted
            // name.
            var dfq = Post("/HotTowel/QDASDFQUpload", "Filename", "x.dfq", "K1001 1");
            Assert.Matches("^[0-9a-f-]{36}\\.dfq$", (string)dfq["Filename"]);
            Assert.Equal("K1001 1", File.ReadAllText(site.SitePath("Uploads/QDAS/" + (string)dfq["Filename"])));

            // A post with no file part still gets JSON with Success false and a fixed error text.
            // It is read directly, without the extension methods' status check.
            var none = JObject.Parse(client.PostAsync("/HotTowel/Upload", new MultipartFormDataContent { { new StringContent("x"), "other" } }).Result.Content.ReadAsStringAsync().Result);
            Assert.False((bool)none["Success"]);
            Assert.Equal("File upload error!", (string)none["Error"]);
        }

        [Fact]
        public void PostedFilesEndUpInTheFolderTheAnswerNames()
        {
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", "a.bin");
            content.Add(new ByteArrayContent(new byte[] { 4, 5 }), "file", "b.bin");
            // Two parts share one field name. The answer is not parsed as JSON; a regex pulls the
            // single-quoted FilePath naming the new folder under Uploads.
            string answer = client.PostAsync("/api/Upload/PostFile", content).Result.Content.ReadAsStringAsync().Result;

            string folder = Regex.Match(answer, "'FilePath': '/Uploads/([^']+)/'").Groups[1].Value;
            // Sorting by length removes any dependence on directory listing order, so the two-byte
            // file must come first.
            var files = Directory.GetFiles(site.SitePath("Uploads/" + folder)).Select(File.ReadAllBytes).OrderBy(b => b.Length).ToList();
            Assert.Equal(new[] { new byte[] { 4, 5 }, new byte[] { 1, 2, 3 } }, files);
        }

        [Fact]
        public void GuardedActionsAnswerForbiddenWithoutSignIn()
        {
            HttpResponseMessage response = client.GetAsync("/api/Breeze/GetSessionState").Result;

            Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
            // Without a session the answer is 403 with a plain-text message, not JSON.
            Assert.Equal("Your session has expired, please log in again.", response.Content.ReadAsStringAsync().Result);
        }

        private JObject Post(string url, string field, string fileName, string text)
        {
            // Sends one multipart file part under the given field and file name, then parses the
            // answer as a JSON object regardless of status.
            var content = new MultipartFormDataContent();
            content.Add(new StringContent(text), field, fileName);
            return JObject.Parse(client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result);
        }
    }
}

/*
 * Checks programs end to end: creating them with SaveChanges, uploading their files, attaching
 * those files with SetProgramData, and then listing, linking and delivering them. Before every
 * test the constructor writes a factory "plant" with three machines, whose download paths sit
 * under RunDir/machines/m1..m3, plus an options object holding the program schedule. It then signs
 * a new client in as admin. Tests build programs through the helpers at the end: AddProgram gives
 * a real UID, Upload gives the server's upload handle for a file, and SetFiles attaches uploads
 * and restores older files. Delivery tests then read the copied files straight from the machine
 * folders on disk.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>Programs: their files in the vault, machine links, download and push.</summary>
    [Collection("Site")]
    public class ProgramTests
    {
        private readonly SiteFixture site;
        private readonly HttpClient client;
        /// <summary>
        /// Root of the machine folders; the tests read delivered files from here and delete them.
        /// </summary>
        private readonly string machines;

        public ProgramTests(SiteFixture site)
        {
            this.site = site;
            client = site.NewClient();
            machines = Path.Combine(site.RunDir, "machines");
            // The "0 2 * * *" scheduler string is read back unchanged in the last test.
            TestStore.WithAdmin()
                .Object("RENVATECFactory", "plant", "Plant", "IMMSFactory")
                .Object("RENVATECMachine", "m1", "CMM-1", "IMMSMachine", "DownloadPath", Path.Combine(machines, "m1"))
                .Object("RENVATECMachine", "m2", "CMM-2", "IMMSMachine", "DownloadPath", Path.Combine(machines, "m2"))
                .Object("RENVATECMachine", "m3", "CMM-3", "IMMSMachine", "DownloadPath", Path.Combine(machines, "m3"))
                .Object("RENVATECOptions", "options", "Options", "IMMSOptions", "ProgramScheduler", "0 2 * * *")
                .Rel("RENVATECFactoryMachine", "plant", "m1").Rel("RENVATECFactoryMachine", "plant", "m2").Rel("RENVATECFactoryMachine", "plant", "m3")
                .WriteTo(site);
            client.SignIn("admin", "admin");
        }

        [Fact]
        public void FilesAreVersionedInTheVaultAndRestored()
        {
            // Version "1" is what GetProgramData is queried with below.
            string program = AddProgram("QC001", "1");
            // The picture is uploaded like any file but is expected as the program's picture, not
            // in its file list.
            SetFiles(program, new[] { Upload("a.prg", "a1"), Upload("b.prg", "b1"), Upload("pic.png", "png") }, "[]");

            var data = client.GetJson("/api/Breeze/GetProgramData?programUidOrName=QC001&programVersion=1");
            // Each entry reads Name:Version:IsCurrent.
            Assert.Equal(new[] { "a.prg:1:True", "b.prg:1:True" }, Files(data));
            Assert.Equal("pic.png", (string)data["RENVATECProgramPictureFile"]);
            // The stored URL serves the uploaded text.
            Assert.Equal("a1", Download((string)data["RENVATECFiles"][0]["RENVATECFileURL"]));
            // displayCount=0 lists every program of the factory (see the paging test).
            var listed = client.GetJson("/api/Breeze/GetFactoryPrograms?factoryUID=plant&displayCount=0&pageIndex=0&keyword=");
            Assert.Equal("QC001", (string)listed.Single()["Name"]);

            // A new set that holds only a.prg: a.prg becomes version 2 and current. The older
            // a.prg and b.prg stay listed but are no longer current, and the picture is kept.
            SetFiles(program, new[] { Upload("a.prg", "a2") }, "[]");
            // Looked up by UID with an empty version, unlike the name-and-version lookup above.
            data = client.GetJson("/api/Breeze/GetProgramData?programUidOrName=" + program + "&programVersion=");
            Assert.Equal(new[] { "a.prg:2:True", "a.prg:1:False", "b.prg:1:False" }, Files(data));
            Assert.Equal("pic.png", (string)data["RENVATECProgramPictureFile"]);

            // Index 1 is a.prg version 1.
            string first = (string)data["RENVATECFiles"][1]["UID"];
            // Restoring that UID with no uploads makes it current and a.prg version 2 not current;
            // b.prg, which was not named, stays not current.
            SetFiles(program, new JObject[0], "[{\"UID\":\"" + first + "\"}]");
            data = client.GetJson("/api/Breeze/GetProgramData?programUidOrName=" + program + "&programVersion=");
            Assert.Equal(new[] { "a.prg:2:False", "a.prg:1:True", "b.prg:1:False" }, Files(data));
        }

        [Fact]
        public void FactoryProgramsArePagedAndFiltered()
        {
            // Created out of name order, to show that listing sorts them.
            foreach (string name in new[] { "QC003", "QC001", "XY002" })
            {
                SetFiles(AddProgram(name, "1"), new JObject[0], "[]");
            }

            // pageIndex is 1-based and pages are sorted by name: two per page gives QC001 and
            // QC003, then XY002 on page 2.
            Assert.Equal(new[] { "QC001", "QC003" }, Page(2, 1, ""));
            // On a paged request the first entry's Note carries the total count, 3.
            Assert.Equal("3", (string)client.GetJson(PageUrl(2, 1, ""))[0]["Note"]);
            Assert.Equal(new[] { "XY002" }, Page(2, 2, ""));
            // pageIndex 0 ignores displayCount and returns all three.
            Assert.Equal(new[] { "QC001", "QC003", "XY002" }, Page(2, 0, ""));
            // The keyword "qc" is expected to match QC001 and QC003, so the match ignores case.
            Assert.Equal(new[] { "QC001", "QC003" }, Page(5, 1, "qc"));

            // With isCacheData the count still comes on a paged request; on an unpaged one, no
            // entry carries a Note.
            Assert.Equal("3", (string)client.GetJson(PageUrl(2, 1, "") + "&isCacheData=true")[0]["Note"]);
            Assert.All(client.GetJson(PageUrl(2, 0, "") + "&isCacheData=true"), p => Assert.Null((string)p["Note"]));
        }

        [Fact]
        public void MachineLinksAreAnsweredByTheMachineActions()
        {
            string p1 = AddProgram("QC001", "1"), p2 = AddProgram("QC002", "1");
            // Links both programs to both m1 and m2 in one call.
            client.GetJson("/api/Breeze/SetProgramsMachinesRel?programsJson=" + Json("[{\"UID\":\"" + p1 + "\"},{\"UID\":\"" + p2 + "\"}]")
                + "&machinesJson=" + Json("[{\"UID\":\"m1\"},{\"UID\":\"m2\"}]"));
            // isAddRelationship=false removes the QC002–m2 link.
            Assert.True((bool)client.GetJson("/api/Breeze/SetProgramMachineRel?programUID=" + p2 + "&machineUID=m2&isAddRelationship=false")["IsSuccess"]);
            // Without the flag the call adds a link, here QC002–m3.
            client.GetJson("/api/Breeze/SetProgramMachineRel?programUID=" + p2 + "&machineUID=m3");

            Assert.Equal(new[] { "QC001", "QC002" }, Names(client.GetJson("/api/Breeze/GetMachineData?factoryUID=plant&machineUID=m1")));
            Assert.Equal(new[] { "QC001" }, Names(client.GetJson("/api/Breeze/GetMachineData?factoryUID=plant&machineUID=m2")));
            // Several machines give the union of their programs: QC001 from m2 and QC002 from m3.
            Assert.Equal(new[] { "QC001", "QC002" }, Names(client.GetJson("/api/Breeze/GetMachinesData?factoryUID=plant&machinesJson=" + Json("[{\"UID\":\"m2\"},{\"UID\":\"m3\"}]"))));
            // The second machine in the refreshed factory is expected to have QC001 as its first
            // program link.
            Assert.Equal(p1, (string)client.GetJson("/api/Breeze/RefreshFactoryData?factoryUID=plant&isRefreshStatus=false")["RENVATECMachines"][1]["RENVATECMachineProgramRels"][0]["RENVATECProgram"]["UID"]);
        }

        [Fact]
        public void ProgramsAreDeliveredToTheirLinkedMachinesOnly()
        {
            string program = AddProgram("QC001", "1");
            SetFiles(program, new[] { Upload("a.prg", "a1"), Upload("b.prg", "b1") }, "[]");
            client.GetJson("/api/Breeze/SetProgramMachineRel?programUID=" + program + "&machineUID=m1");
            client.GetJson("/api/Breeze/SetProgramMachineRel?programUID=" + program + "&machineUID=m2");

            // DownloadProgram copies to the named machine even though m3 is not linked. The answer
            // is a flag, a message, then one path per copied file.
            var download = client.GetJson("/api/Breeze/DownloadProgram?programUID=" + program + "&machineUID=m3").Values<string>().ToArray();
            Assert.Equal(new[] { "True", "Download files successfully.", Path.Combine(machines, "m3", "a.prg"), Path.Combine(machines, "m3", "b.prg") }, download);
            Assert.Equal("b1", File.ReadAllText(download[3]));
            // Removes m3's copies, so the check after the push shows that the push did not write
            // there.
            Directory.Delete(Path.Combine(machines, "m3"), true);

            // PushProgram is expected to write only to the linked machines, m1 and m2.
            Assert.True((bool)client.GetJson("/api/Breeze/PushProgram?programUID=" + program)["IsSuccess"]);
            Assert.Equal("a1", File.ReadAllText(Path.Combine(machines, "m1", "a.prg")));
            Assert.Equal("a1", File.ReadAllText(Path.Combine(machines, "m2", "a.prg")));
            Assert.False(Directory.Exists(Path.Combine(machines, "m3")));
            // After the push, both file names are listed.
            Assert.Equal(new[] { "a.prg", "b.prg" }, client.GetJson("/api/Breeze/GetProgramTerminatedFiles?programUID=" + program).Select(f => (string)f["Name"]));

            // A machine saved with an empty download path.
            var noPath = new JObject { ["entities"] = new JArray(SignInTests.Entity("RENVATECMachine", "Added", "-1", "Name", "CMM-4", "RENVATECMachineDownloadPath", "")) };
            string m4 = (string)client.PostJson("/api/Breeze/SaveChanges", noPath)["KeyMappings"][0]["RealValue"];
            client.GetJson("/api/Breeze/SetProgramMachineRel?programUID=" + program + "&machineUID=" + m4);
            // Once it is linked, a download to it answers "False" as its first element.
            Assert.Equal("False", (string)client.GetJson("/api/Breeze/DownloadProgram?programUID=" + program + "&machineUID=" + m4)[0]);
            SetFiles(program, new[] { Upload("a.prg", "a2") }, "[]");
            // After a new a.prg version, PushPrograms pushes every program and m1 gets the new
            // text.
            Assert.True((bool)client.GetJson("/api/Breeze/PushPrograms")["IsSuccess"]);
            Assert.Equal("a2", File.ReadAllText(Path.Combine(machines, "m1", "a.prg")));
            // The list then holds just one entry, m2's a.prg.
            Assert.Equal(Path.Combine(machines, "m2", "a.prg"), (string)client.GetJson("/api/Breeze/GetProgramTerminatedFiles?programUID=" + program).Single()["RENVATECFilePath"]);
        }

        [Fact]
        public void ProgramFilesAndPictureAreFetchedFromTheFileServer()
        {
            string program = AddProgram("QC001", "1");
            SetFiles(program, new[] { Upload("a.prg", "a1"), Upload("pic.png", "png") }, "[]");

            // Copies the program's files and picture into a folder whose path comes back in
            // Message.
            var result = client.GetJson("/api/Breeze/DownloadProgramFiles?programUID=" + program);

            Assert.True((bool)result["IsSuccess"]);
            string folder = (string)result["Message"];
            // The folder is expected under the site's Uploads folder.
            Assert.StartsWith(site.SitePath("Uploads"), folder);
            Assert.Equal("a1", File.ReadAllText(Path.Combine(folder, "a.prg")));
            Assert.Equal("png", File.ReadAllText(Path.Combine(folder, "pic.png")));
            // The scheduler string comes from the options object as a quoted JSON string.
            Assert.Equal("\"0 2 * * *\"", client.Get("/api/Breeze/GetProgramScheduler"));
        }

        private string AddProgram(string name, string version)
        {
            // The new entity uses the temporary key "-1"; the first key mapping gives the real UID
            // the server assigned.
            var body = new JObject { ["entities"] = new JArray(SignInTests.Entity("RENVATECProgram", "Added", "-1", "Name", name, "VersionNumber", version)) };
            return (string)client.PostJson("/api/Breeze/SaveChanges", body)["KeyMappings"][0]["RealValue"];
        }

        private JObject Upload(string fileName, string text)
        {
            // The upload field is "Filedata" here, not "Filename" as in the DFQ upload.
            var content = new MultipartFormDataContent { { new StringContent(text), "Filedata", fileName } };
            var answer = JObject.Parse(client.PostAsync("/HotTowel/Upload", content).Result.Content.ReadAsStringAsync().Result);
            // Keeps only the upload path and file name, the two fields that SetProgramData is
            // given here.
            return new JObject { ["UploadPath"] = answer["UploadPath"], ["Filename"] = answer["Filename"] };
        }

        private void SetFiles(string program, JObject[] files, string restoreJson)
        {
            // Every JSON argument is URL-encoded, and the factory is always plant; the parameter
            // names are passed exactly as the server reads them.
            var result = client.GetJson("/api/Breeze/SetProgramData?programUID=" + program + "&programsFilesJson=" + Json(new JArray(files).ToString())
                + "&restoreFilesJson=" + Json(restoreJson) + "&facotoriesJson=" + Json("[{\"UID\":\"plant\"}]"));
            // On failure, the server's message becomes the assertion message.
            Assert.True((bool)result["IsSuccess"], (string)result["Message"]);
        }

        private string[] Page(int displayCount, int pageIndex, string keyword)
        {
            return Names(client.GetJson(PageUrl(displayCount, pageIndex, keyword)));
        }

        private static string PageUrl(int displayCount, int pageIndex, string keyword)
        {
            // The keyword goes in without encoding, so it must be plain text without & or spaces.
            return "/api/Breeze/GetFactoryPrograms?factoryUID=plant&displayCount=" + displayCount + "&pageIndex=" + pageIndex + "&keyword=" + keyword;
        }

        private static string[] Names(JToken programs)
        {
            return programs.Select(p => (string)p["Name"]).ToArray();
        }

        private static string[] Files(JToken program)
        {
            // IsCurrent prints as "True" or "False", which is the form the assertions expect.
            return program["RENVATECFiles"].Select(f => f["Name"] + ":" + f["RENVATECFileVersion"] + ":" + f["IsCurrent"]).ToArray();
        }

        private static string Download(string url)
        {
            // A new WebClient carries none of the signed-in client's cookies, so the file URL must
            // be readable without that session.
            return new WebClient().DownloadString(url);
        }

        private static string Json(string json)
        {
            return WebUtility.UrlEncode(json);
        }
    }
}

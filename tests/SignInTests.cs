/*
 * Covers sign-in and sign-out, saving entities through SaveChanges, and the user, role, factory
 * restriction, currency and upload-folder actions. Each test first writes its own store to the
 * site. Entity builds an entity in the shape SaveChanges takes, using negative temporary UIDs for
 * additions. Save posts a batch and returns the parsed answer, while SaveRefused posts a batch
 * expected to fail and returns the response text. ReportTests reuses Entity.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>Sign-in and the core data over the SPF stand-in's store.</summary>
    [Collection("Site")]
    public class SignInTests
    {
        private readonly SiteFixture site;
        private readonly HttpClient client;

        public SignInTests(SiteFixture site)
        {
            this.site = site;
            client = site.NewClient();
        }

        [Fact]
        public void SignInOpensTheGuardedActionsAndSignOutClosesThem()
        {
            TestStore.WithAdmin().WriteTo(site);

            // The signed-in admin is expected with three permissions, in this order, and no
            // product view license.
            var user = client.SignIn("admin", "admin");
            Assert.Equal("admin", (string)user["SPFLoginName"]);
            Assert.Equal(new[] { "ProductView", "PulseView", "FactoryView" }, user["Permissions"].Values<string>());
            Assert.False((bool)user["HasProductViewLicense"]);
            // GetSessionState answers the text true while the session holds.
            Assert.Equal("true", client.Get("/api/Breeze/GetSessionState"));

            // Logout answers a two-element array. After it, the session-guarded action returns 403
            // Forbidden.
            Assert.Equal(new[] { "True", "Logout" }, client.GetJson("/api/Breeze/Logout").Values<string>());
            Assert.Equal(HttpStatusCode.Forbidden, client.GetAsync("/api/Breeze/GetSessionState").Result.StatusCode);
        }

        /// <summary>
        /// Covers a wrong password, empty fields, an unknown user, a locked user, and a regular
        /// account signed in with the domain flag.
        /// </summary>
        [Theory]
        [InlineData("admin", "wrong", false)]
        [InlineData("", "", false)]
        [InlineData("nobody", "x", false)]
        [InlineData("locked", "locked", false)]
        [InlineData("admin", "", true)]
        public void RefusedSignInsAnswerLoginFailed(string userName, string password, bool isDomainAccount)
        {
            // The locked user is given its correct password, so only the lock can refuse it.
            TestStore.WithAdmin().User("locked", "locked", locked: true).WriteTo(site);

            var user = client.SignIn(userName, password, isDomainAccount);

            // A refusal is a user object with an empty name and Note Login failed, not an HTTP
            // error, and no session is opened.
            Assert.Equal("", (string)user["SPFLoginName"]);
            Assert.Equal("Login failed", (string)user["Note"]);
            Assert.Equal(HttpStatusCode.Forbidden, client.GetAsync("/api/Breeze/GetSessionState").Result.StatusCode);
        }

        [Fact]
        public void DomainAccountSignsInByName()
        {
            TestStore.WithAdmin().User("DOMAIN\\jane", "unused", domainAccount: true).WriteTo(site);

            // The backslash travels as %5C in the query. The domain account signs in with an empty
            // password.
            Assert.Equal("DOMAIN\\jane", (string)client.SignIn("DOMAIN%5Cjane", "", true)["SPFLoginName"]);
        }

        [Fact]
        public void SavedFactoriesAndMachinesAreAnsweredAsSaved()
        {
            TestStore.WithAdmin().WriteTo(site);
            client.SignIn("admin", "admin");

            // Negative UIDs are temporary keys that other entities of the same batch refer to, as
            // the hall and both machines point to factory -1.
            var saved = Save(Entity("RENVATECFactory", "Added", "-1", "Name", "Plant", "RENVATECFactoryProductionCurrency", "EUR"),
                Entity("RENVATECSubFactory", "Added", "-2", "Name", "Hall", "RENVATECFactoryUID", "-1"),
                Entity("RENVATECMachine", "Added", "-3", "Name", "CMM-1", "RENVATECFactoryUID", "-1", "RENVATECSubFactoryUID", "-2", "RENVATECMachineCategory", "CMM", "RENVATECMachineType", "Bridge"),
                Entity("RENVATECMachine", "Added", "-4", "Name", "CMM-2", "RENVATECFactoryUID", "-1", "RENVATECMachineCategory", "CMM", "RENVATECMachineType", "Arm"));
            // KeyMappings keep the posted order, so indexes 0, 1 and 3 are the factory, the hall
            // and the second machine.
            string factory = (string)saved["KeyMappings"][0]["RealValue"];
            string hall = (string)saved["KeyMappings"][1]["RealValue"];
            string second = (string)saved["KeyMappings"][3]["RealValue"];
            Assert.Equal("-1", (string)saved["KeyMappings"][0]["TempValue"]);
            // References to temporary keys come back rewritten to the real factory UID.
            Assert.Equal(factory, (string)saved["Entities"][2]["RENVATECFactoryUID"]);

            var factories = client.GetJson("/api/Breeze/GetFactories");
            Assert.Equal("Plant", (string)factories.Single()["Name"]);
            // Machines are nested under their factory.
            Assert.Equal(new[] { "CMM-1", "CMM-2" }, factories[0]["RENVATECMachines"].Select(m => (string)m["Name"]));
            Assert.Equal(hall, (string)client.GetJson("/api/Breeze/GetSubFactories?factoryUid=" + factory).Single()["UID"]);
            Assert.Equal(hall, (string)client.GetJson("/api/Breeze/RefreshFactoryData?factoryUID=" + factory + "&isRefreshStatus=false")["RENVATECMachines"][0]["RENVATECSubFactoryUID"]);
            // Categories are distinct across machines, and the types of CMM come sorted, Arm
            // before Bridge.
            Assert.Equal(new[] { "CMM" }, client.GetJson("/api/Breeze/GetMachineCategories").Values<string>());
            Assert.Equal(new[] { "Arm", "Bridge" }, client.GetJson("/api/Breeze/GetMachineCategoryTypes?categoryName=CMM").Values<string>());

            // Moving the second machine to category Arm adds Arm to the list.
            Save(Entity("RENVATECMachine", "Modified", second, "Name", "CMM-2b", "RENVATECFactoryUID", factory, "RENVATECMachineCategory", "Arm", "RENVATECMachineType", "Portable"));
            Assert.Equal(new[] { "Arm", "CMM" }, client.GetJson("/api/Breeze/GetMachineCategories").Values<string>());
            // A deleted entity is sent with only its UID and a name.
            Save(Entity("RENVATECMachine", "Deleted", second, "Name", "CMM-2b"));
            Assert.Equal(new[] { "CMM-1" }, client.GetJson("/api/Breeze/GetFactories")[0]["RENVATECMachines"].Select(m => (string)m["Name"]));

            // Deleting the factory also leaves no categories, though CMM-1 was never deleted on
            // its own.
            Save(Entity("RENVATECFactory", "Deleted", factory, "Name", "Plant"));
            Assert.Empty(client.GetJson("/api/Breeze/GetFactories"));
            Assert.Empty(client.GetJson("/api/Breeze/GetMachineCategories"));
        }

        [Fact]
        public void NameClashesAreRefusedWithTheirDaoText()
        {
            TestStore.WithAdmin().Object("RENVATECFactory", "f1", "Plant", "IMMSFactory")
                .Object("RENVATECMachine", "m1", "CMM-1", "IMMSMachine").WriteTo(site);
            client.SignIn("admin", "admin");

            // Name checks ignore case, so plant clashes with Plant.
            Assert.Contains("Factory name exists", SaveRefused(Entity("RENVATECFactory", "Added", "-1", "Name", "plant")));
            Assert.Contains("Machine name exists", SaveRefused(Entity("RENVATECMachine", "Added", "-1", "Name", "CMM-1")));
            Assert.Contains("Account exists", SaveRefused(Entity("RENVATECUser", "Added", "-1", "SPFLoginName", "admin")));
            // Saving f1 under its own name is not treated as a clash with itself.
            Save(Entity("RENVATECFactory", "Modified", "f1", "Name", "Plant"));
        }

        [Fact]
        public void RefusedCallsLeaveTheStoreAsItWas()
        {
            // jane holds the administrators role and factory f1. Program p1 has one current file,
            // and workflow release has one step, so each refused call has real targets next to
            // unknown ones.
            TestStore.WithAdmin().User("jane", "pw").Rel("RENVATECUserRole", "jane", "administrators")
                .Object("RENVATECFactory", "f1", "North", "IMMSFactory").Object("RENVATECFactory", "f2", "South", "IMMSFactory").Rel("RENVATECUserFactory", "jane", "f1")
                .Object("RENVATECMachine", "m1", "CMM-1", "IMMSMachine")
                .Object("RENVATECProgram", "p1", "QC001", "IMMSProgram", "Version", "1")
                .Object("RENVATECFile", "a1", "a.prg", "IMMSFile", "FileName", "a.prg", "Version", "1", "VaultFile", "p1/1/a.prg", "IsCurrent", "True", "IsPicture", "False")
                .Rel("RENVATECProgramFile", "p1", "a1")
                .Object("RENVATECWorkflow", "release", "Release", "IMMSWorkflow", "IsTemplate", "True", "ObjectClass", "RENVATECMachine")
                .Object("RENVATECWorkflowStep", "s1", "Prepare", "IMMSWorkflowStep", "StepNumber", "1", "Assignees", "jane", "Actions", "Approve")
                .Rel("RENVATECWorkflowStep", "release", "s1").WriteTo(site);
            client.SignIn("admin", "admin");
            // A snapshot of the store file, compared after the refused calls.
            string store = File.ReadAllText(site.SitePath("App_Data/SPF/localhost.RENVATEC.xml"));
            // One unknown UID next to a valid one, and the whole call is expected to fail.
            string unknown = WebUtility.UrlEncode("[{\"UID\":\"unknown\"},{\"UID\":\"f2\"}]");

            Assert.False((bool)client.GetJson("/api/Breeze/SaveUserFactoryRestrict?userUID=jane&facotoriesJson=" + unknown)["IsSuccess"]);
            Assert.False((bool)client.GetJson("/api/Breeze/SaveUserRENVATECRole?userUid=jane&renvatecRoleJson=" + unknown)["IsSuccess"]);
            // A batch with a case-insensitive clash, so the factory West must not be saved either.
            Assert.Contains("Machine name exists", SaveRefused(Entity("RENVATECFactory", "Added", "-1", "Name", "West"), Entity("RENVATECMachine", "Added", "-2", "Name", "cmm-1")));
            // An upload path that does not exist refuses the program update.
            Assert.False((bool)client.GetJson("/api/Breeze/SetProgramData?programUID=p1&programsFilesJson="
                + WebUtility.UrlEncode("[{\"UploadPath\":\"/nowhere\",\"Filename\":\"a.prg\"}]") + "&restoreFilesJson=[]&facotoriesJson=[]")["IsSuccess"]);
            Assert.False((bool)client.GetJson("/api/Breeze/DeleteWorkflow?workflowUid=release&workflowObjectUid=unknown")["IsSuccess"]);
            Assert.False((bool)client.GetJson("/api/Breeze/AttachWorkflowToObject?objUID=unknown&workflowTemplateUID=release")["IsSuccess"]);
            // This action answers a JSON string, hence the quotes.
            Assert.Equal("\"false\"", client.Get("/api/Breeze/SetColorMapCriteria?colorMapType=deviation&revisionId=unknown"));
            // The store file text must be unchanged after all the refused calls.
            Assert.Equal(store, File.ReadAllText(site.SitePath("App_Data/SPF/localhost.RENVATEC.xml")));

            var saved = Save(Entity("RENVATECUser", "Added", "-1", "SPFLoginName", "joe", "Password", "secret"));
            // The password is not echoed back, yet signing in with it works.
            Assert.Null((string)saved["Entities"][0]["Password"]);
            Assert.Equal("joe", (string)site.NewClient().SignIn("joe", "secret")["SPFLoginName"]);
        }

        [Fact]
        public void FactoryRestrictionLimitsTheUsersFactories()
        {
            TestStore.WithAdmin().User("jane", "pw").Rel("RENVATECUserRole", "jane", "administrators")
                .Object("RENVATECFactory", "f1", "North", "IMMSFactory").Object("RENVATECFactory", "f2", "South", "IMMSFactory").WriteTo(site);
            client.SignIn("admin", "admin");

            // jane is limited to South (f2), while admin still sees both factories.
            var result = client.GetJson("/api/Breeze/SaveUserFactoryRestrict?userUID=jane&facotoriesJson=" + WebUtility.UrlEncode("[{\"UID\":\"f2\"}]"));
            Assert.True((bool)result["IsSuccess"]);
            Assert.Equal(new[] { "North", "South" }, client.GetJson("/api/Breeze/GetFactories").Select(f => (string)f["Name"]));

            var jane = site.NewClient();
            jane.SignIn("jane", "pw");
            Assert.Equal(new[] { "South" }, jane.GetJson("/api/Breeze/GetFactories").Select(f => (string)f["Name"]));
        }

        [Fact]
        public void UsersRolesLockingAndOptions()
        {
            // Role viewers carries only ProductView, and the options hold a scheduler text.
            TestStore.WithAdmin().User("jane", "pw").Object("RENVATECRole", "viewers", "Viewer", "IMMSRole", "Permissions", "ProductView")
                .Object("RENVATECOptions", "options", "Options", "IMMSOptions", "ProgramScheduler", "0 2 * * *").WriteTo(site);
            client.SignIn("admin", "admin");

            Assert.Equal(new[] { "admin", "jane" }, client.GetJson("/api/Breeze/GetUsers").Select(u => (string)u["SPFLoginName"]));
            // The user lookup matches names regardless of case.
            Assert.Equal("jane", (string)client.GetJson("/api/Breeze/GetUserData?userUidOrName=JANE")["UID"]);
            Assert.Equal(new[] { "Administrator", "Viewer" }, client.GetJson("/api/Breeze/GetRENVATECRoles").Select(r => (string)r["Name"]));
            Assert.Empty(client.GetJson("/api/Breeze/GetUserRENVATECRoles?userUid=jane"));

            Assert.True((bool)client.GetJson("/api/Breeze/SaveUserRENVATECRole?userUid=jane&renvatecRoleJson=" + WebUtility.UrlEncode("[{\"UID\":\"viewers\"}]"))["IsSuccess"]);
            Assert.Equal(new[] { "Viewer" }, client.GetJson("/api/Breeze/GetUserRENVATECRoles?userUid=jane").Select(r => (string)r["Name"]));
            // jane's permissions now come only from the Viewer role.
            Assert.Equal(new[] { "ProductView" }, site.NewClient().SignIn("jane", "pw")["Permissions"].Values<string>());
            Assert.Equal("0 2 * * *", (string)client.GetJson("/api/Breeze/GetRENVATECOptions")["ProgramScheduler"]);

            // Called from a client that never signed in.
            Assert.Equal("User locked", (string)site.NewClient().GetJson("/api/Breeze/LockUser?userName=jane")["Message"]);
            // Once locked, jane's correct password is refused.
            Assert.Equal("Login failed", (string)site.NewClient().SignIn("jane", "pw")["Note"]);
        }

        [Fact]
        public void CurrenciesComeFromDotNetsCultureData()
        {
            // Asked before any sign-in, and the symbol comes back as a JSON string.
            Assert.Equal("\"€\"", client.Get("/api/Breeze/GetCurrencySymbol?productionCurrency=EUR"));
            TestStore.WithAdmin().WriteTo(site);
            client.SignIn("admin", "admin");
            // The list is checked only for a few common codes, not as a whole.
            var codes = client.GetJson("/api/Breeze/GetFactoryProductionCurrencyList").Values<string>().ToList();
            Assert.Contains("USD", codes);
            Assert.Contains("EUR", codes);
            Assert.Contains("CNY", codes);
        }

        [Fact]
        public void OnlyFoldersUnderUploadsAreDeleted()
        {
            TestStore.WithAdmin().WriteTo(site);
            client.SignIn("admin", "admin");
            string inside = site.SitePath("Uploads/old");
            string outside = site.SitePath("App_Data/keep");
            Directory.CreateDirectory(inside);
            Directory.CreateDirectory(outside);

            // A folder under Uploads is deleted and answered with success.
            Assert.True((bool)client.GetJson("/api/Breeze/DeleteFilesOnIIS?directorys=" + WebUtility.UrlEncode(inside))["IsSuccess"]);
            Assert.False((bool)client.GetJson("/api/Breeze/DeleteFilesOnIIS?directorys=" + WebUtility.UrlEncode(outside))["IsSuccess"]);
            // A path that starts under Uploads but climbs out with .. is refused like any outside
            // path.
            Assert.False((bool)client.GetJson("/api/Breeze/DeleteFilesOnIIS?directorys=" + WebUtility.UrlEncode(site.SitePath("Uploads/../App_Data/keep")))["IsSuccess"]);

            Assert.False(Directory.Exists(inside));
            Assert.True(Directory.Exists(outside));
        }

        /// <summary>
        /// Builds an entity in the Breeze save shape: its UID, the given name and value pairs, and
        /// entityAspect holding the type name qualified with :#RENVATEC.Data.Models and the entity
        /// state. properties must come in pairs, because an odd count throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static JObject Entity(string type, string state, string uid, params string[] properties)
        {
            var entity = new JObject { ["UID"] = uid };
            for (int i = 0; i < properties.Length; i += 2)
            {
                entity[properties[i]] = properties[i + 1];
            }
            entity["entityAspect"] = new JObject { ["entityTypeName"] = type + ":#RENVATEC.Data.Models", ["entityState"] = state };
            return entity;
        }

        /// <summary>
        /// Posts the batch with empty save options and returns the parsed answer.
        /// </summary>
        private JToken Save(params JObject[] entities)
        {
            return client.PostJson("/api/Breeze/SaveChanges", new JObject { ["entities"] = new JArray(entities), ["saveOptions"] = new JObject() });
        }

        /// <summary>
        /// Posts directly rather than through PostJson, so the failing status can be checked. It
        /// returns the body that carries the error text.
        /// </summary>
        private string SaveRefused(params JObject[] entities)
        {
            var body = new JObject { ["entities"] = new JArray(entities), ["saveOptions"] = new JObject() };
            HttpResponseMessage response = client.PostAsync("/api/Breeze/SaveChanges", new StringContent(body.ToString(), System.Text.Encoding.UTF8, "application/json")).Result;
            Assert.False(response.IsSuccessStatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }
    }
}

/*
 * Checks over HTTP that the site builds its product, revision, CAD, colour-map, Q-DAS and licence
 * answers from the store the constructor writes. xUnit makes a new instance for each test, so
 * before every test the store is rewritten and a fresh client signs in as admin. The "Site"
 * collection shares one SiteFixture and keeps these tests from running in parallel with others in
 * that collection. The store holds a product tree rooted at engine (engine → head → cover, engine
 * → bolt). Cover's revision A leads through its version A1 to a CAD view, a program and an
 * inspection plan with one circle feature and two dimensions.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>Products, revisions and colour maps from the store; QDAS parts, status and charts; licences.</summary>
    [Collection("Site")]
    public class ProductTests
    {
        /// <summary>
        /// Shared fixture that gives the port, site paths and new clients; the store is written
        /// into it.
        /// </summary>
        private readonly SiteFixture site;
        /// <summary>
        /// A new client per test, so its sign-in session is not shared with other tests.
        /// </summary>
        private readonly HttpClient client;

        public ProductTests(SiteFixture site)
        {
            this.site = site;
            client = site.NewClient();
            // Item takes a type, a UID, a name and property strings of the form
            // "Interface.Property=value", or a bare interface name; Rel links the first UID to the
            // second. All later assertions trace back to these values, so changing one changes the
            // expected JSON below.
            TestStore.WithAdmin()
                .Item("SPFDesignDocMaster", "engine", "Engine", "IMMSExternalProduct.RENVATECProductProductID=engine")
                .Item("SPFDesignDocMaster", "head", "Head", "IMMSExternalProduct.RENVATECProductProductID=engine")
                .Item("SPFDesignDocMaster", "cover", "Cover", "IMMSExternalProduct.RENVATECProductProductID=engine", "ISPFDocumentMaster")
                .Item("SPFDesignDocMaster", "bolt", "Bolt", "IMMSExternalProduct.RENVATECProductProductID=engine")
                .Rel("RENVATECProductStructure", "engine", "head").Rel("RENVATECProductStructure", "head", "cover").Rel("RENVATECProductStructure", "engine", "bolt")
                .Item("SPFDesignDocRevision", "coverA", "Cover A", "IMMSExternalProductRevision.ProductRevisionRevision=A", "ISPFDocumentRevision.SPFRevState=Released")
                .Item("SPFDesignDocVersion", "coverA1", "Cover A 1", "ISPFDocumentVersion")
                .Rel("DocumentMasterRevision", "cover", "coverA").Rel("DocumentRevisionVersion", "coverA", "coverA1")
                .Item("SPFDesignDocVersion", "cad", "Cover CAD", "ISPFDocumentVersion")
                .Item("RENVATECCADFile", "cadfile", "cover.obj", "IMMSCADFile")
                .Item("MMSmyVRView", "view", "view", "IMMSmyVRView.MMSmyVRViewRemoteFileName=cad/cover.obj")
                .Item("RENVATECInspectionPlan", "plan", "Plan", "IMMSInspectionPlan.RENVATECPlannerRevision=1")
                .Item("RENVATECProgram", "program", "Program", "IMMSProgram.RENVATECProgramVersion=2")
                .Item("RENVATECFeature", "cir1", "CIR1", "IMMSFeature.RENVATECFeatureFeatureType=circle", "IMMSFeaturePoint1.RENVATECFeaturePoint1_X=1.5",
                    "IMMSFeatureVector1.RENVATECFeatureVector1_K=1")
                .Item("RENVATECDimension", "d1", "D1", "IMMSDimension.RENVATECDimensionUID=d1", "IMMSDimension.RENVATECDimensionDimensionType=location",
                    "IMMSDimensionLocation.RENVATECDimensionLocationAdditionalAxis=X,0.1;Flatness,0.01;V,1")
                .Item("RENVATECDimension", "d2", "D2", "IMMSDimension.RENVATECDimensionUID=d2", "IMMSDimensionAngle")
                .Rel("RENVATECDocumentContent", "coverA1", "cad").Rel("RENVATECDocumentContent", "cad", "cadfile").Rel("RENVATECDocumentContent", "cadfile", "view")
                .Rel("RENVATECDocumentContent", "coverA1", "plan").Rel("RENVATECDocumentContent", "coverA1", "program")
                .Rel("RENVATECDocumentContent", "plan", "cir1").Rel("RENVATECDocumentContent", "cir1", "d1").Rel("RENVATECDocumentContent", "cir1", "d2")
                .WriteTo(site);
            // Signs in only after the store is written, so the session sees the new data.
            client.SignIn("admin", "admin");
        }

        [Fact]
        public void ProductsTreesAndRevisionsComeFromTheStore()
        {
            // All four items carry product ID engine, yet only engine itself is expected in the
            // products list.
            Assert.Equal(new[] { "engine:Engine" }, client.GetJson("/api/Breeze/GetProductsList").Select(p => p["UID"] + ":" + p["Name"]));
            var tree = client.GetJson("/api/Breeze/GetProductTree?UID=engine");
            // Children come back in the order of the Rel calls above: head first, then bolt.
            Assert.Equal(new[] { "Head", "Bolt" }, tree["PartChildren"].Select(p => (string)p["Name"]));
            Assert.Equal("Cover", (string)tree["PartChildren"][0]["PartChildren"].Single()["Name"]);
            // A leaf must give a JSON null, not an empty array: Value<JArray> on an empty array
            // would return the array and fail this check.
            Assert.Null(tree["PartChildren"][1]["PartChildren"].Value<JArray>());

            // Revision fields come from the properties of coverA: RevisionNumber from
            // ProductRevisionRevision=A, RevisionState from SPFRevState=Released.
            var revision = client.GetJson("/api/Breeze/GetPartRevisions?partUID=cover").Single();
            Assert.Equal(new[] { "coverA", "A", "Released" }, new[] { (string)revision["UID"], (string)revision["RevisionNumber"], (string)revision["RevisionState"] });
            // The CAD URL follows the content chain coverA1 → cad → cadfile → view and joins the
            // view's remote file name "cad/cover.obj" to /Vault/ on the site's own port.
            Assert.Equal("http://localhost:" + site.Port + "/Vault/cad/cover.obj", (string)revision["CadFileUrl"]);
            // The program is expected first, then the plan: Program gets DataType Python and
            // version 2 from RENVATECProgramVersion; Plan gets CIM and version 1 from
            // RENVATECPlannerRevision.
            Assert.Equal(new[] { "Program:Python:2", "Plan:CIM:1" }, revision["InspectionPlans"].Select(p => p["Name"] + ":" + p["DataType"] + ":" + p["Version"]));
            // Index 1 is the plan, so this is its only feature, cir1.
            var feature = revision["InspectionPlans"][1]["Features"].Single();
            // FeatureType is expected upper-cased ("circle" → "CIRCLE"); X and K come from
            // Point1_X=1.5 and Vector1_K=1.
            Assert.Equal(new[] { "CIRCLE", "1.5", "1" }, new[] { (string)feature["FeatureType"], (string)feature["Location"]["X"], (string)feature["Direction"]["K"] });
            // d1's axis list "X,0.1;Flatness,0.01;V,1" is expected to yield D1.X and D1.FL but
            // nothing for V, and d2's angle interface yields D2.A. The expected order is by name,
            // not the order of the axis list.
            Assert.Equal(new[] { "D1.FL", "D1.X", "D2.A" }, feature["Dimensions"].Select(d => (string)d["Name"]));

            // Unknown UIDs are not errors: the tree comes back as an object with a null UID, and
            // the revision list comes back empty.
            var blank = client.GetJson("/api/Breeze/GetProductTree?UID=unknown");
            Assert.Null((string)blank["UID"]);
            Assert.Empty(client.GetJson("/api/Breeze/GetPartRevisions?partUID=unknown"));
        }

        [Fact]
        public void CadFilesComeFromTheFileServerOnly()
        {
            // Places the file at the disk path that matches the /Vault/cad/cover.obj URL the store
            // produces.
            string file = site.SitePath("App_Data/Vault/cad/cover.obj");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "v 0 0 0");

            // The URL is passed URL-encoded, because it carries its own scheme, host and path.
            HttpResponseMessage cad = client.GetAsync("/api/Breeze/GetCadFile?cadFileUrl=" + WebUtility.UrlEncode("http://localhost:" + site.Port + "/Vault/cad/cover.obj")).Result;
            Assert.Equal("v 0 0 0", cad.Content.ReadAsStringAsync().Result);
            // The attachment header is expected to name "cadfile".
            Assert.Contains("cadfile", cad.Content.Headers.GetValues("Content-Disposition").Single());
            Assert.Equal("", client.GetAsync("/api/Breeze/GetCadFile?cadFileUrl=" + WebUtility.UrlEncode("file://" + file)).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ColorMapsAreSavedAndReadBack()
        {
            // Every value here must read back unchanged. Only the spaces in the dates need
            // escaping; they become %20 when the request is sent.
            string criteria = "colorMapType=deviation&numberCycles=3&cyclesPerSecond=2&startDate=2026-03-02 08:00 AM&endDate=2026-03-02 05:30 PM"
                + "&negativeLowerValue=-0.5&positiveLowerValue=0.25&negativeStepCount=4&positiveStepCount=6&revisionId=coverA"
                + "&positionX=1&positionY=2&positionZ=3&targetX=4&targetY=5&targetZ=6&orientationW=0.5&orientationX=0.1&orientationY=0.2&orientationZ=0.3";

            client.GetJson("/api/Breeze/GetProductsList");
            // The answer is a JSON string holding a link to the saved colour map.
            string link = (string)client.GetJson("/api/Breeze/SetColorMapCriteria?" + criteria.Replace(" ", "%20"));

            // The id is everything after the "#/colormap/" marker; the next line proves that the
            // link is nothing but the site root plus that fragment.
            string id = link.Substring(link.IndexOf("#/colormap/") + "#/colormap/".Length);
            Assert.Equal("http://localhost:" + site.Port + "/#/colormap/" + id, link);
            var read = (JObject)client.GetJson("/api/Breeze/GetColorMapCriteria?colorMapId=" + id);
            Assert.Equal(id, (string)read["colorMapId"]);
            // Walks every name=value pair of the criteria and checks the stored value against it.
            foreach (string pair in criteria.Split('&'))
            {
                string[] parts = pair.Split('=');
                double number;
                // Numeric values are compared after a round-trip through double: "-0.5" reads back
                // as -0.5 and prints "-0.5". Dates and colorMapType do not parse as numbers, so
                // they must match as exact strings.
                Assert.Equal(parts[1], double.TryParse(parts[1], out number) ? ((double)read[parts[0]]).ToString() : (string)read[parts[0]]);
            }
            Assert.Equal(new[] { "cover", "engine" }, new[] { (string)read["partId"], (string)read["productId"] });

            // Saves again with the encoded endDate emptied. The Replace must match the %20 form,
            // because it runs after the spaces are escaped.
            link = (string)client.GetJson("/api/Breeze/SetColorMapCriteria?" + criteria.Replace(" ", "%20").Replace("endDate=2026-03-02%2005:30%20PM", "endDate="));
            read = (JObject)client.GetJson("/api/Breeze/GetColorMapCriteria?colorMapId=" + link.Substring(link.IndexOf("#/colormap/") + "#/colormap/".Length));
            // An empty endDate is expected to read back as null, while startDate is kept as sent.
            Assert.Equal(new[] { "2026-03-02 08:00 AM", null }, new[] { (string)read["startDate"], (string)read["endDate"] });
        }

        [Fact]
        public void QdasPartsStatusAndChartsComeFromTheDfqFiles()
        {
            // Q-DAS setup answers with a fixed message.
            Assert.Equal("Qdas initialization..", (string)client.GetJson("/api/Breeze/InitializeQDASRepository")["Message"]);
            // The answer is a quoted JSON string with no scheme, pointing at the port just above
            // the site's.
            Assert.Equal("\"localhost:" + (site.Port + 1) + "/QDAS/main.html\"", client.Get("/api/Breeze/GetQdasUrl"));
            // CreateDirectory makes sure the upload folder exists and returns it. Deleting its
            // files clears DFQ uploads left by earlier tests, so the parts list starts empty.
            foreach (string old in Directory.GetFiles(Directory.CreateDirectory(site.SitePath("Uploads/QDAS")).FullName))
            {
                File.Delete(old);
            }
            // With no uploads there is a single placeholder entry, not an empty list.
            var none = client.GetJson("/api/Breeze/GetQdasPartsList").Single();
            Assert.Equal(new object[] { "No matching qdas parts found", 1 }, new object[] { (string)none["Name"], (int)none["QDASPartId"] });

            // Q-DAS K-fields: K1001 is the part number, K1002 the part description, K2001/n and
            // K2002/n a characteristic's number and description, K2110/K2111 its lower and upper
            // limits, and K0001/n its measured values.
            Upload("K1001 coverA\nK1002 Cover\nK2001/1 1\nK2002/1 D1.X.CIR1\nK2110/1 9.9\nK2111/1 10.1\nK2001/2 2\nK2002/2 D2.A.CIR1\nK2110/2 0\nK2111/2 1\n"
                + "K2001/3 3\nK2002/3 D1.FL.TOP\nK2110/3 0\nK2111/3 0.1\nK0001/1 10.0\nK0001/1 10.2\nK0001/2 0.5\nK0001/3 0.095\n");
            var part = client.GetJson("/api/Breeze/GetQdasPartsList").Single();
            // The name joins the product path from the tree with the revision number: Engine >
            // Head > Cover, then ".A".
            Assert.Equal(new object[] { "coverA", "Engine > Head > Cover.A", 1 }, new object[] { (string)part["UID"], (string)part["Name"], (int)part["QDASPartId"] });

            client.GetJson("/api/Breeze/GetPartRevisions?partUID=cover");
            // Index 1 is the plan's feature; its status "0" equals the lowest of its dimensions'
            // statuses.
            var feature = client.GetJson("/api/Breeze/GetQdasStatus").Single()["InspectionPlans"][1]["Features"].Single();
            Assert.Equal("0", (string)feature["Status"]);
            // D1.X holds 10.2, outside 9.9–10.1, and is expected at 0. D2.A holds 0.5 inside 0–1
            // and is expected at 2. D1.FL holds 0.095, inside 0–0.1 but near its top, and is
            // expected at 1. charIds 1001–1003 follow characteristics 1–3. D1.FL.TOP still lands
            // on D1.FL of CIR1.
            Assert.Equal(new[] { "D1.FL:1:1003", "D1.X:0:1001", "D2.A:2:1002" }, feature["Dimensions"].Select(d => d["Name"] + ":" + d["Characteristic"]["status"] + ":" + d["Characteristic"]["charId"]));

            Assert.Equal(new[] { "Value chart", "Histogram" }, client.GetJson("/api/Breeze/GetChartTypes").Select(t => (string)t["name"]));
            // chartType=1 for characteristic 1001 is expected to return that characteristic's two
            // values, 10.0 and 10.2.
            var chart = client.GetJson("/api/Breeze/getQDASChart?charId=1001&chartType=1");
            Assert.True((bool)chart["IsSuccess"]);
            // Message is itself a JSON string, so it is parsed a second time.
            Assert.Equal(new[] { 10.0, 10.2 }, JObject.Parse((string)chart["Message"])["values"].Values<double>());

            // A file with no K1001 part number must add no part.
            Upload("K1002 No number\nK2001/1 1\nK2002/1 D1.X.CIR1\nK0001/1 1\n");
            // Re-uploads coverA with only characteristic 1 and a value inside its limits.
            Upload("K1001 coverA\nK1002 Cover\nK2001/1 1\nK2002/1 D1.X.CIR1\nK2110/1 9.9\nK2111/1 10.1\nK0001/1 10.0\n");
            Assert.Equal("coverA", (string)client.GetJson("/api/Breeze/GetQdasPartsList").Single()["UID"]);
            feature = client.GetJson("/api/Breeze/GetQdasStatus").Single()["InspectionPlans"][1]["Features"].Single();
            // Only the latest file counts: D1.X now gets status 2. Dimensions missing from that
            // file have an empty status and charId 0, and the parts list still holds a single
            // coverA.
            Assert.Equal(new[] { "D1.FL::0", "D1.X:2:1001", "D2.A::0" }, feature["Dimensions"].Select(d => d["Name"] + ":" + d["Characteristic"]["status"] + ":" + d["Characteristic"]["charId"]));
        }

        [Fact]
        public void LicencesAreRefusedAndSignInGoesOn()
        {
            // SignIn returns the user object. A second client is used so that the test reads its
            // answer directly.
            var user = site.NewClient().SignIn("admin", "admin");

            Assert.Equal("admin", (string)user["SPFLoginName"]);
            Assert.False((bool)user["HasProductViewLicense"]);
            Assert.False((bool)user["HasPulseViewLicense"]);
            Assert.Equal(0, (int)user["FactoryCountLic"]);
        }

        /// <summary>
        /// Posts one DFQ text as a multipart file named part.dfq under field "Filename".
        /// </summary>
        private void Upload(string dfq)
        {
            var content = new MultipartFormDataContent { { new StringContent(dfq), "Filename", "part.dfq" } };
            // A plain substring match, so it depends on the server writing "Success":true with no
            // spaces.
            Assert.Contains("\"Success\":true", client.PostAsync("/HotTowel/QDASDFQUpload", content).Result.Content.ReadAsStringAsync().Result);
        }
    }
}

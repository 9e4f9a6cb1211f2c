/*
 * Builds an in-memory XML store of objects and relations, then saves it as the site's store file
 * under App_Data/SPF in the run folder. Each builder method appends one element to the shared
 * Store root and returns the same instance, so calls chain. WriteTo comes last, and saving
 * replaces any earlier file.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RENVATEC.Tests
{
    /// <summary>Writes the SPF site store the site reads (the store format of the README).</summary>
    public class TestStore
    {
        private readonly XElement root = new XElement("Store");

        /// <summary>The administrator admin/admin whose role grants every permission.</summary>
        public static TestStore WithAdmin()
        {
            // The role's Permissions value is one semicolon-separated string. The user is tied to
            // the role by a relation whose ends are the user UID and the role UID.
            return new TestStore()
                .User("admin", "admin")
                .Object("RENVATECRole", "administrators", "Administrator", "IMMSRole", "Permissions", "ProductView;PulseView;FactoryView")
                .Rel("RENVATECUserRole", "admin", "administrators");
        }

        public TestStore User(string name, string password, bool locked = false, bool domainAccount = false)
        {
            // The name doubles as the UID, so relations and step assignees refer to users by name;
            // bools are written as True or False.
            return Object("SPFUser", name, name, "ISPFUser", "Password", password, "Locked", locked.ToString(), "DomainAccount", domainAccount.ToString());
        }

        /// <summary>An object with one interface; properties as name, value pairs.</summary>
        public TestStore Object(string classDef, string uid, string name, string interfaceName, params string[] properties)
        {
            // Properties are read pairwise: element 2i is a name and 2i+1 its value, so Password,
            // pw gives one property. A trailing name without a value is dropped because Length / 2
            // rounds down.
            root.Add(new XElement("Object", new XAttribute("UID", uid), new XAttribute("ClassDefUID", classDef), new XAttribute("Name", name),
                new XAttribute("LastUpdated", "2026-01-01T00:00:00Z"),
                new XElement("Interface", new XAttribute("Name", interfaceName),
                    Enumerable.Range(0, properties.Length / 2).Select(i =>
                        new XElement("Property", new XAttribute("Name", properties[2 * i]), new XAttribute("Value", properties[2 * i + 1]))))));
            return this;
        }

        /// <summary>An object with any interfaces: each value "Interface.Property=Value", or "Interface" for one without properties.</summary>
        public TestStore Item(string classDef, string uid, string name, params string[] values)
        {
            // Values are grouped by the text before the first dot, giving one Interface per
            // prefix. Only values containing = become properties: for IMMSWorkflow.IsTemplate=True
            // the name is IsTemplate and the value True.
            root.Add(new XElement("Object", new XAttribute("UID", uid), new XAttribute("ClassDefUID", classDef), new XAttribute("Name", name),
                new XAttribute("LastUpdated", "2026-01-01T00:00:00Z"),
                values.GroupBy(v => v.Split('.')[0]).Select(face => new XElement("Interface", new XAttribute("Name", face.Key),
                    face.Where(v => v.Contains("=")).Select(v => new XElement("Property",
                        new XAttribute("Name", v.Substring(face.Key.Length + 1, v.IndexOf('=') - face.Key.Length - 1)),
                        new XAttribute("Value", v.Substring(v.IndexOf('=') + 1))))))));
            return this;
        }

        public TestStore Rel(string relDef, string end1, string end2)
        {
            // The relation UID is the three strings joined without a separator, so adding the same
            // relation twice repeats the UID.
            root.Add(new XElement("Rel", new XAttribute("UID", relDef + end1 + end2), new XAttribute("DefUID", relDef),
                new XAttribute("End1", end1), new XAttribute("End2", end2)));
            return this;
        }

        public void WriteTo(SiteFixture site)
        {
            // App_Data/SPF must already exist under the run folder, because Save does not create
            // folders.
            new XDocument(root).Save(site.SitePath("App_Data/SPF/localhost.RENVATEC.xml"));
        }
    }
}

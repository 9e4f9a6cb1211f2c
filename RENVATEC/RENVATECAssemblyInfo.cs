using System;
using System.Linq;
using System.Reflection;
using System.Web;

namespace RENVATEC
{
    /// <summary>
    /// Reads the attributes of the application's entry assembly (for the web site, the assembly of
    /// its HttpApplication class).
    /// </summary>
    public class RENVATECAssemblyInfo
    {
        private static readonly RENVATECAssemblyInfo instance = new RENVATECAssemblyInfo();

        public static RENVATECAssemblyInfo GetObj()
        {
            return instance;
        }

        public static Assembly EntryAssembly
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry == null && HttpContext.Current != null && HttpContext.Current.ApplicationInstance != null)
                {
                    // Global.asax compiles to a class derived from the site's own application class.
                    entry = HttpContext.Current.ApplicationInstance.GetType().BaseType.Assembly;
                }
                return entry;
            }
        }

        public string GetAppVersion()
        {
            return EntryAssembly.GetName().Version.ToString();
        }

        /// <summary>An AssemblyMetadata value of that key, else the text of the attribute Assembly{name}Attribute.</summary>
        public string EntryAssemblyAttrib(string name)
        {
            foreach (object attribute in EntryAssembly.GetCustomAttributes(false))
            {
                var metadata = attribute as AssemblyMetadataAttribute;
                if (metadata != null && string.Equals(metadata.Key, name, StringComparison.OrdinalIgnoreCase))
                {
                    return metadata.Value;
                }
                if (string.Equals(attribute.GetType().Name, "Assembly" + name + "Attribute", StringComparison.OrdinalIgnoreCase))
                {
                    return attribute.GetType().GetProperties().Where(p => p.PropertyType == typeof(string))
                        .Select(p => (string)p.GetValue(attribute)).FirstOrDefault();
                }
            }
            return string.Empty;
        }
    }

    /// <summary>The build number and revision of the entry assembly's version.</summary>
    public static class VersionInfo
    {
        public static int BuildNumber
        {
            get { return RENVATECAssemblyInfo.EntryAssembly.GetName().Version.Build; }
        }

        public static string MercurialRevision
        {
            get { return RENVATECAssemblyInfo.EntryAssembly.GetName().Version.Revision.ToString(); }
        }
    }
}

using System.Globalization;
using Microsoft.Win32;

namespace RENVATEC
{
    /// <summary>A language of the application: its culture name and the name it shows.</summary>
    public class AppLanguage
    {
        public AppLanguage(string key)
        {
            Key = key;
            Name = new CultureInfo(key).NativeName;
        }

        public string Key { get; private set; }
        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>Values of the application's registry key, HKEY_CURRENT_USER\Software\RENVATEC (or a sub-key of it).</summary>
    public static class RegAction
    {
        private const string ApplicationKey = @"Software\RENVATEC";

        public static void SetRegValue(string subKey, string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath(subKey)))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>The value, or null when there is none.</summary>
        public static string GetRegValue(string subKey, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath(subKey)))
            {
                return key == null ? null : key.GetValue(name) as string;
            }
        }

        private static string KeyPath(string subKey)
        {
            return string.IsNullOrEmpty(subKey) ? ApplicationKey : ApplicationKey + @"\" + subKey;
        }
    }
}

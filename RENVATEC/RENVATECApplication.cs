using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using RENVATECStrings.Properties;

namespace RENVATEC
{
    /// <summary>
    /// Application-wide helpers: the UI language the Resources read, and string helpers.
    /// </summary>
    public class RENVATECApplication
    {
        private static readonly RENVATECApplication current = new RENVATECApplication();

        private List<AppLanguage> availableLanguages;

        public static RENVATECApplication Current
        {
            get { return current; }
        }

        /// <summary>The languages the Resources have: English, and each culture with a satellite assembly beside them.</summary>
        public IList<AppLanguage> AvailableLanguages
        {
            get
            {
                if (availableLanguages == null)
                {
                    string folder = Path.GetDirectoryName(typeof(Resources).Assembly.Location);
                    availableLanguages = new[] { "en" }.Concat(Directory.GetDirectories(folder).Select(Path.GetFileName)
                        .Where(c => File.Exists(Path.Combine(folder, c, "RENVATECStrings.resources.dll"))))
                        .Select(c => new AppLanguage(c)).ToList();
                }
                return availableLanguages;
            }
        }

        /// <summary>The language stored in the registry value CurrentLanguage, English when it holds none of the available ones.</summary>
        public AppLanguage CurrentLanguage
        {
            get
            {
                string key = RegAction.GetRegValue(null, "CurrentLanguage");
                return AvailableLanguages.FirstOrDefault(l => l.Key == key) ?? AvailableLanguages[0];
            }
        }

        /// <summary>The Resources string of that key in the current language.</summary>
        public string GetAppResource(string key)
        {
            return Resources.ResourceManager.GetString(key, new CultureInfo(CurrentLanguage.Key));
        }

        /// <summary>Sets the UI culture that RENVATECStrings.Properties.Resources reads; no name keeps the current one.</summary>
        public void SetCurrentLanguage(string languageName)
        {
            if (!string.IsNullOrEmpty(languageName))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(languageName);
            }
        }

        /// <summary>A value that arrives as a quoted JavaScript string literal is read as that literal; any other passes unchanged.</summary>
        public static string UnboxingJSString(string value)
        {
            if (value == null || value.Length < 2 || !(value[0] == '"' || value[0] == '\'') || value[value.Length - 1] != value[0])
            {
                return value;
            }
            return System.Text.RegularExpressions.Regex.Unescape(value.Substring(1, value.Length - 2));
        }

        /// <summary>The parts joined by single slashes.</summary>
        public static string CombineUrl(string[] parts)
        {
            return string.Join("/", parts.Where(p => !string.IsNullOrEmpty(p)).Select(p => p.Trim('/')));
        }
    }
}

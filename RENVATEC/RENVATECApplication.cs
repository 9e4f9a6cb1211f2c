using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace RENVATEC
{
    /// <summary>
    /// Application-wide helpers: the UI language the Resources read, and string helpers.
    /// </summary>
    public class RENVATECApplication
    {
        private static readonly RENVATECApplication current = new RENVATECApplication();

        public static RENVATECApplication Current
        {
            get { return current; }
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

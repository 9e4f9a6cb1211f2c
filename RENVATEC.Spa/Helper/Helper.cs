/*
 * ValidateCode builds numeric verification codes and renders them as noisy JPEG images.
 * AppSettings reads and writes appSettings and connection strings in the application's root
 * web.config. A string from CreateValidateCode is meant to be passed to CreateValidateGraphic. The
 * static size methods give the matching image layout, e.g. a width of 48 for 4 digits. Each
 * AppSettings method opens the configuration afresh, so the values returned reflect the file at
 * the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.IO;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Http;
using System.Web.Http.Filters;
using RENVATECStrings.Properties;
using RENVATECStrings;



namespace RENVATEC.Spa.Helper
{
    /// <summary>
    /// CreateValidateCode does not check MaxLength or MinLength itself, so callers must keep
    /// lengths within 1 to 10.
    /// </summary>
    public class ValidateCode
    {
        public int MaxLength
        {
            get { return 10; }
        }


        public int MinLength
        {
            get { return 1; }
        }


        /// <summary>
        /// Returns i_Length decimal digits. One cryptographic random number sets a base seed, and
        /// each position gets its own seeded Random whose value is at least 10^min(i_Length, 9)
        /// digits long. A single digit is then picked from that value. A length of 0 returns an
        /// empty string.
        /// </summary>
        public string CreateValidateCode(int i_Length)
        {
            var arrRandom = new int[i_Length];
            var intRandomNum = new int[i_Length];
            var strRandom = "";
            var seedBytes = new byte[4];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(seedBytes);
            }
            // The modulus keeps the later additions from overflowing. For i_Length 4 it is
            // 2147483647 - 40000, so intStart is at most 2147443646 and reaches at most 2147483646
            // after four steps of 10000.
            var intStart =
                (int)(BitConverter.ToUInt32(seedBytes, 0) % (uint)(int.MaxValue - i_Length * 10000));

            var arrSeed = new int[i_Length];
            for (var i = 0; i < i_Length; i++)
            {
                intStart += 10000;
                arrSeed[i] = intStart;
            }

            for (var i = 0; i < i_Length; i++)
            {
                var objRandom = new Random(arrSeed[i]);
                // Capped at 10^9 because 10^10 does not fit in an int. For i_Length 4 the bound is
                // 10000, so each value has at least 5 digits.
                var intLowBoundary = (int)Math.Pow(10, Math.Min(i_Length, 9));
                arrRandom[i] = objRandom.Next(intLowBoundary, int.MaxValue);
            }

            for (var i = 0; i < i_Length; i++)
            {
                var strSeed = arrRandom[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
                var intLength = strSeed.Length;
                var objRandom = new Random();
                // The upper bound of Next is exclusive, so a 5-digit value yields a position from
                // 0 to 3.
                var intLocation = objRandom.Next(0, intLength - 1);
                intRandomNum[i] = int.Parse(strSeed.Substring(intLocation, 1));
            }

            for (var i = 0; i < i_Length; i++)
            {
                strRandom += intRandomNum[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return strRandom;
        }


        /// <summary>
        /// The bitmap is 12 pixels per character wide and 22 pixels high, e.g. 4 characters give
        /// 48x22. It gets 25 silver noise lines, the gradient text, 100 random pixels and a border,
        /// and is returned as JPEG bytes.
        /// </summary>
        public byte[] CreateValidateGraphic(string validateCode)
        {
            using (var image = new Bitmap((int)Math.Ceiling((validateCode.Length * 12.0)), 22))
            {
                var g = Graphics.FromImage(image);
                try
                {
                    var random = new Random();
                    g.Clear(Color.White);
                    var pen = new Pen(Color.Silver);

                    for (var i = 0; i < 25; i++)
                    {
                        var x1 = random.Next(image.Width);
                        var x2 = random.Next(image.Width);
                        var y1 = random.Next(image.Height);
                        var y2 = random.Next(image.Height);

                        g.DrawLine(pen, x1, y1, x2, y2);
                    }

                    var font = new Font("Arial", 12, (FontStyle.Bold | FontStyle.Italic));
                    var brush = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height),
                    Color.Blue, Color.DarkRed, 1.2f, true);
                    g.DrawString(validateCode, font, brush, 3, 2);
                    font.Dispose();
                    brush.Dispose();

                    for (var i = 0; i < 100; i++)
                    {
                        var x = random.Next(image.Width);
                        var y = random.Next(image.Height);

                        // Random.Next() is never negative, so as a packed ARGB value its alpha
                        // byte ranges from 0 to 127.
                        image.SetPixel(x, y, Color.FromArgb(random.Next()));
                    }

                    g.DrawRectangle(pen, 0, 0, image.Width - 1, image.Height - 1);
                    pen.Dispose();

                    using (var ms = new System.IO.MemoryStream())
                    {
                        image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        return ms.ToArray();
                    }
                }
                finally
                {
                    g.Dispose();
                    image.Dispose();
                }
            }
        }



        /// <summary>
        /// Truncates where CreateValidateGraphic rounds up, but length*12.0 is always whole, so the
        /// two widths agree, e.g. 5 gives 60.
        /// </summary>
        public static int GetImageWidth(int i_ValidateNumLength)
        {
            return (int)(i_ValidateNumLength * 12.0);
        }



        public static double GetImageHeight()
        {
            return 22.5;
        }
    }


    /// <summary>
    /// Summary description for AppSettings
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// A missing key yields an empty string rather than null.
        /// </summary>
        public static string GetAppSetting(string key)
        {
            var objectConfigurationManager =
                WebConfigurationManager.OpenWebConfiguration("~");

            var appSettings = objectConfigurationManager.AppSettings;

            return appSettings.Settings[key] == null
                   ? string.Empty
                   : appSettings.Settings[key].Value;
        }

        /// <summary>
        /// If name is empty or not defined, the first name in the collection is used instead. For
        /// example, with names [A, B] and a request for C, the connection string A is returned. If
        /// the collection is empty, an empty string is returned.
        /// </summary>
        public static string GetConnectionString(string name)
        {
            var connName = GetConnectionStringNames();
            if (connName.Count == 0) return string.Empty;

            if (string.IsNullOrEmpty(name) || !connName.Contains(name))
                name = connName.FirstOrDefault();

            if (string.IsNullOrEmpty(name)) return string.Empty;

            var objectConfigurationManager =
                WebConfigurationManager.OpenWebConfiguration("~");
            var connectionString =
                objectConfigurationManager.ConnectionStrings.ConnectionStrings;

            return connectionString[name] == null
                ? string.Empty
                : connectionString[name].ConnectionString;
        }

        public static List<string> GetConnectionStringNames()
        {
            var objectConfigurationManager =
                WebConfigurationManager.OpenWebConfiguration("~");
            var connectionString =
                objectConfigurationManager.ConnectionStrings.ConnectionStrings;
            var connNames = new List<string>();

            for (var index = 0; index < connectionString.Count; index++)
            {
                connNames.Add(connectionString[index].Name);
            }
            return connNames;
        }


        /// <summary>
        /// Adds the key if it is missing, otherwise overwrites it, then writes the whole
        /// configuration back to web.config. Writing web.config makes ASP.NET restart the
        /// application.
        /// </summary>
        public static void SetAppSetting(string key, string value)
        {
            var objectConfigurationManager =
                WebConfigurationManager.OpenWebConfiguration("~");

            var appSettings = objectConfigurationManager.AppSettings;

            if (appSettings.Settings[key] == null)
            {
                appSettings.Settings.Add(key, value);
            }
            else
            {
                appSettings.Settings[key].Value = value;
            }


            objectConfigurationManager.Save(ConfigurationSaveMode.Full);
        }


        /// <summary>
        /// Encrypts the appSettings section with the RSA provider. ForceSave makes the next Save
        /// write the section even if nothing else changed.
        /// </summary>
        private static void ProtectSettings(AppSettingsSection appSetting)
        {
            appSetting.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
            appSetting.SectionInformation.ForceSave = true;
        }
    }
    
    
}

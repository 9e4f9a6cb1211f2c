/*
 * Checks two static string helpers of RENVATECApplication, and how its current language follows
 * the registry value or falls back to English.
 */
using System.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>
    /// Plain static calls, with no site or sign-in involved.
    /// </summary>
    public class RENVATECApplicationTests
    {
        /// <summary>
        /// A matching pair of double or single quotes is removed, and an escaped double quote
        /// inside becomes a plain one. An unmatched opening quote leaves the text unchanged, and
        /// null stays null.
        /// </summary>
        [Theory]
        [InlineData("\"pa\\\"ss\"", "pa\"ss")]
        [InlineData("'secret'", "secret")]
        [InlineData("plain", "plain")]
        [InlineData("\"unclosed", "\"unclosed")]
        [InlineData(null, null)]
        public void QuotedJavaScriptLiteralsAreUnboxed(string value, string expected)
        {
            Assert.Equal(expected, RENVATECApplication.UnboxingJSString(value));
        }

        [Fact]
        public void UrlPartsAreJoinedBySingleSlashes()
        {
            // Leading and trailing slashes of the parts collapse, so exactly one slash joins each
            // pair.
            Assert.Equal("http://localhost:8081/QDAS/main.html", RENVATECApplication.CombineUrl(new[] { "http://localhost:8081/", "/QDAS/", "main.html" }));
        }
    }
}

namespace RENVATEC.Tests
{
    /// <summary>The languages of the server-settings tool, the current one kept in the registry.</summary>
    public class LanguageTests
    {
        [Fact]
        public void CurrentLanguageIsTheRegistrysWhenAvailableElseEnglish()
        {
            RENVATECApplication application = RENVATECApplication.Current;
            // English is the only language offered.
            Assert.Equal(new[] { "en" }, application.AvailableLanguages.Select(l => l.Key));

            // An unknown code still yields the first language, and the registry keeps the unknown
            // value instead of being corrected.
            RegAction.SetRegValue(null, "CurrentLanguage", "xx");
            Assert.Same(application.AvailableLanguages[0], application.CurrentLanguage);
            Assert.Equal("xx", RegAction.GetRegValue(null, "CurrentLanguage"));

            RegAction.SetRegValue(null, "CurrentLanguage", "en");
            Assert.Same(application.AvailableLanguages[0], application.CurrentLanguage);
            // Resources resolve through the current language.
            Assert.Equal("OK", application.GetAppResource("Common_OK"));
        }
    }
}

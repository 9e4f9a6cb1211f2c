using Xunit;

namespace RENVATEC.Tests
{
    public class RENVATECApplicationTests
    {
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
            Assert.Equal("http://localhost:8081/QDAS/main.html", RENVATECApplication.CombineUrl(new[] { "http://localhost:8081/", "/QDAS/", "main.html" }));
        }
    }
}

using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace SPSilverlight.SharePoint.Tests
{
    public class WebPartTests
    {
        private static string Output(Control part)
        {
            part.FindControl("none");
            return ((Literal)part.Controls[0]).Text;
        }

        [Fact]
        public void SilverlightPartEncodesSourceAndJoinsInitParams()
        {
            var part = new SLWebPart { XAPFile = "a&b.xap" };
            part.InitInformation.Add("a", "1");
            part.InitInformation.Add("b", "2");
            string html = Output(part);
            Assert.Contains("<object data=\"data:application/x-silverlight,\"", html);
            Assert.Contains("name=\"source\" value=\"a&amp;b.xap\"", html);
            Assert.Contains("value=\"a=1,b=2\"", html);
        }

        [Fact]
        public void ChartValueConnectionPassesNumbersOnly()
        {
            var provider = new TestProvider();
            provider.FindControl("none");
            ((TextBox)provider.Controls[0]).Text = "42";
            var consumer = new SLWebPartConnection();
            consumer.GetSomeParameter(provider.ProvideData());
            Assert.Contains("value=\"ChartValue=42\"", Output(consumer));

            var other = new SLWebPartConnection();
            other.GetSomeParameter("abc");
            Assert.DoesNotContain("ChartValue", Output(other));

            Assert.Equal("", new TestProvider().ProvideData());
        }
    }
}

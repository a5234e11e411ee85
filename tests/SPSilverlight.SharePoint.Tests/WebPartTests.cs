/*
 * Builds each web part's child controls, then reads the HTML it rendered into a Literal and checks
 * it with substring asserts. The serializer test runs a local HttpListener that echoes the phrase
 * query value inside a title element, so the encoded feed text is predictable.
 */
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace SPSilverlight.SharePoint.Tests
{
    public class WebPartTests
    {
        private static string Output(Control part)
        {
            // FindControl calls EnsureChildControls, so the part's child controls exist before
            // Controls[0] is read.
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
            // The ampersand in the file name must come out HTML-encoded.
            Assert.Contains("name=\"source\" value=\"a&amp;b.xap\"", html);
            // Init entries are joined as key=value pairs separated by commas, in the order they
            // were added.
            Assert.Contains("value=\"a=1,b=2\"", html);
        }

        [Fact]
        public void ChartValueConnectionPassesNumbersOnly()
        {
            var provider = new TestProvider();
            // The provider's child TextBox exists only after this call.
            provider.FindControl("none");
            ((TextBox)provider.Controls[0]).Text = "42";
            var consumer = new SLWebPartConnection();
            consumer.GetSomeParameter(provider.ProvideData());
            Assert.Contains("value=\"ChartValue=42\"", Output(consumer));

            var other = new SLWebPartConnection();
            // Non-numeric text adds no ChartValue entry.
            other.GetSomeParameter("abc");
            Assert.DoesNotContain("ChartValue", Output(other));

            // A provider whose children were never built returns an empty string.
            Assert.Equal("", new TestProvider().ProvideData());
        }

        private class HostedSerializer : SLSerializer
        {
            /// <summary>
            /// Gives the serializer a context with a request for localhost and a response that
            /// discards output.
            /// </summary>
            protected override HttpContext Context { get { return new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null)); } }
        }

        [Fact]
        public void SerializerPutsEncodedFeedsInHiddenBlock()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18080/");
            listener.Start();
            var server = Task.Run(() =>
            {
                // Answers exactly two requests, one for each feed; the listener stops only after
                // both are served.
                for (int i = 0; i < 2; i++)
                {
                    var context = listener.GetContext();
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                        writer.Write("<title>" + context.Request.QueryString["phrase"] + "</title>");
                }
            });
            var part = new HostedSerializer { SearchAddress = "http://127.0.0.1:18080/search.atom" };
            part.FindControl("none");
            server.Wait();
            listener.Stop();
            // The serializer's HTML is in the second child control.
            string html = ((Literal)part.Controls[1]).Text;
            Assert.Contains("function ToggleVisible(id)", html);
            Assert.Contains("<span id='serialparent' style=\"visibility: hidden\"", html);
            // The echoed title for phrase sampleuser appears encoded as
            // &lt;title&gt;sampleuser&lt;/title&gt;.
            Assert.Contains("<div id=\"sampleuser\">&lt;title&gt;sampleuser&lt;/title&gt;</div>", html);
            Assert.Contains("<div id=\"sampleevent\">&lt;title&gt;sampleevent&lt;/title&gt;</div>", html);
        }
    }
}

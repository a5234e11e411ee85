/*
 * Fetches two search results from a configurable search address and renders them under the
 * Silverlight object drawn by the base part. Each result is HTML-encoded and wrapped in a div
 * named after its search phrase, and both divs sit in a hidden span that a clickable header
 * toggles. Both downloads run synchronously with WebClient inside CreateChildControls, so every
 * render makes two requests, and a failed download throws out of child-control creation.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net;

namespace SPSilverlight.SharePoint
{
    public class SLSerializer : SLWebPart
    {
        private string _ControlId;

        [System.ComponentModel.Category("Custom Settings")]
        [System.ComponentModel.DefaultValue("Page")]
        [Personalizable()]
        [WebBrowsable()]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Control ID")]
        public string ControlId
        {
            get { return _ControlId; }
            set { _ControlId = value; }
        }

        private string _SearchAddress = "http://search.twitter.com/search.atom";

        [System.ComponentModel.Category("Custom Settings")]
        [System.ComponentModel.DefaultValue("http://search.twitter.com/search.atom")]
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable()]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Search Address")]
        public string SearchAddress
        {
            get { return _SearchAddress; }
            set { _SearchAddress = value; }
        }
       
        protected override void CreateChildControls()
        {
            // The base call adds the Silverlight object literal first, so the search output
            // renders after it.
            base.CreateChildControls();
            Literal c = new Literal();
            string twitterData = GetTwitterData("sampleuser");
            string twitterData2 = GetTwitterData("sampleevent");
            // Encoding makes the downloaded feed markup show as literal text inside the div
            // instead of being parsed by the browser as HTML.
            twitterData = this.Context.Server.HtmlEncode(twitterData);
            twitterData2 = this.Context.Server.HtmlEncode(twitterData2);
            string holder = @"<div id=""{0}"">{1}</div>";
            // The phrase doubles as the div id, so 'sampleuser' yields id="sampleuser".
            c.Text = string.Format(holder, "sampleuser", twitterData);
            c.Text += string.Format(holder, "sampleevent", twitterData2);

            // Visibility hidden, not display none, so the span still takes up layout space while
            // hidden.
            c.Text = "<div onclick='ToggleVisible(\"serialparent\");'>The DATA</div><span id='serialparent' style=\"visibility: hidden\"  >" + c.Text + "</span>";
            // The script is prepended so that ToggleVisible appears in the markup before the
            // header that calls it on click.
            c.Text = "<script type=\"text/javascript\">function ToggleVisible(id) { var s = document.getElementById(id).style; s.visibility = s.visibility == 'hidden' ? 'visible' : 'hidden'; }</script>" + c.Text;
            this.Controls.Add(c);
        }

        private string GetTwitterData(string phrase)
        {
            // The phrase is inserted into the query as-is, so a SearchAddress of X and the phrase
            // 'sampleuser' give X?phrase=sampleuser&since_id=… .
            var url = string.Format("{0}?phrase={1}&since_id=4011522937", SearchAddress, phrase);
            var wc = new System.Net.WebClient();
            return wc.DownloadString(new System.Uri(url));
        }
    }
}

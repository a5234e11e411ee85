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
       
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            Literal c = new Literal();
            string twitterData = GetTwitterData("sampleuser");
            string twitterData2 = GetTwitterData("sampleevent");
            twitterData = this.Context.Server.HtmlEncode(twitterData);
            twitterData2 = this.Context.Server.HtmlEncode(twitterData2);
            string holder = @"<div id=""{0}"">{1}</div>";
            c.Text = string.Format(holder, "sampleuser", twitterData);
            c.Text += string.Format(holder, "sampleevent", twitterData2);

            c.Text = "<div onclick='ToggleVisible(\"serialparent\");'>The DATA</div><span id='serialparent' style=\"visibility: hidden\"  >" + c.Text + "</span>";
            this.Controls.Add(c);
        }

        private string GetTwitterData(string phrase)
        {
            var url = string.Format("http://search.twitter.com/search.atom?phrase={0}&since_id=4011522937", phrase);
            var wc = new System.Net.WebClient();
            var data = wc.DownloadString(new System.Uri(url));
            return data;
        }
    }
}

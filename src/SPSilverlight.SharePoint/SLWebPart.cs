/*
 * Renders a Silverlight plug-in object that loads the XAP path and passes the InitInformation
 * entries to the control as its initParams. Subclasses add to InitInformation or append their own
 * controls after calling base.CreateChildControls. The dictionary is read only once, when child
 * controls are created, so entries must be in place before that happens.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

namespace SPSilverlight.SharePoint
{
    public class SLWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {

        /// <summary>
        /// Public and shared with subclasses; Dictionary keys are unique, so adding a key a second
        /// time throws.
        /// </summary>
        public IDictionary<string, string> InitInformation = new Dictionary<string, string>();

        private string _XAPFile;
        [System.ComponentModel.Category("Custom Settings")]
        [System.ComponentModel.DefaultValue("Page")]
        [Personalizable()]
        [WebBrowsable()]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("XAP File")]
        public string XAPFile
        {
            get { return _XAPFile; }
            set { _XAPFile = value; }
        }

        private string CreateControlHTML(string controlLocation, IDictionary<string, string> parameters)
        {
            // The width and height are fixed at 550 by 300. When the plug-in can't load, the
            // browser shows the link and image inside the object element instead.
            string html = @"<object data=""data:application/x-silverlight,"" type=""application/x-silverlight-2"" width=""550"" height=""300"">
			    <param name=""source"" value=""{0}""/>
			    <param name=""background"" value=""transparent"" />
			    <param name=""windowless"" value=""true"" />
			    <param name=""initParams""
				value=""{1}"" />
    			<param name=""minRuntimeVersion"" value=""2.0.31005.0"" />
    			<param name=""autoUpgrade"" value=""true"" />
			   	<a href=""http://go.microsoft.com/fwlink/?LinkID=124807"" style=""text-decoration: none;"">
     			    <img src=""../SilverlightAssets-old/images/NoSilverlight.jpg"" alt=""Get Microsoft Silverlight"" style=""border-style: none""/>
			    </a>
		    </object>";
            // Both values go into quoted attributes, so they are attribute-encoded. The parameter
            // string is joined before it is encoded, so the commas and equals signs still reach
            // the plug-in.
            html = string.Format(html, HttpUtility.HtmlAttributeEncode(controlLocation), HttpUtility.HtmlAttributeEncode(CreateParametersString(parameters)));
            return html;
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            Literal c = new Literal();
            c.Text = CreateControlHTML(XAPFile, InitInformation);
            this.Controls.Add(c);
        }

        /// <summary>
        /// Joins the entries as key=value pairs separated by commas, in the dictionary's
        /// enumeration order. For example, {a:1, b:2} becomes "a=1,b=2", and an empty dictionary
        /// gives an empty string.
        /// </summary>
        private string CreateParametersString(IDictionary<string, string> parameters)
        {
            string result = string.Empty;
            string parameter;
            foreach (KeyValuePair<string, string> item in parameters)
            {
                parameter = string.Format("{0}={1}", item.Key, item.Value);
                // The comma goes only between entries, never before the first one.
                if (result.Length > 0)
                    result += ",";
                result += parameter;
            }
            return result;
        }
    }
}

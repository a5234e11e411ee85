/*
 * Shows a text box and an Apply button, and offers the text box's current text to connected
 * consumers as a "Chart Value", the same name that SLWebPartConnection consumes. The button's
 * postback carries the typed value back to the server.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SPSilverlight.SharePoint
{
    public class TestProvider : WebPart
    {

        private TextBox _tb;
        private Button _btn;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            _tb = new TextBox();
            _btn = new Button { Text = "Apply" };
            _btn.Click += new EventHandler(_btn_Click);
            this.Controls.Add(_tb);
            this.Controls.Add(_btn);
        }

        private void _btn_Click(object sender, EventArgs e)
        {
            
        }

        [ConnectionProvider("Chart Value")]
        public String ProvideData()
        {
            try
            {
                // _tb stays null until CreateChildControls runs; until then, consumers receive an
                // empty string.
                if (_tb != null)
                    return _tb.Text;
                else
                    return string.Empty;
            }
            catch (Exception)
            {
                
            }
            return string.Empty;
        }
    }
}

/*
 * A connection consumer that, when the provided string parses as a double, passes it to the
 * Silverlight control as its ChartValue init parameter.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SPSilverlight.SharePoint
{
    public class SLWebPartConnection : SLWebPart
    {
        [ConnectionConsumer("Chart Value")]
        public void GetSomeParameter(string chartValue)
        {
            try
            {
                double number;
                // With the current culture, "3.5" is added and "abc" is ignored.
                if (double.TryParse(chartValue, out number))
                    InitInformation.Add("ChartValue", chartValue);
            }
            catch (Exception ex)
            {
                // A second ChartValue makes Dictionary.Add throw; the exception is caught and its
                // details are written to the response.
                this.Context.Response.Write("Exception: " + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}

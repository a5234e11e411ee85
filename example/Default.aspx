<%-- Stands in for the SharePoint web part page: it hosts the parts, connects "Chart Value" and renders each part's contents as a zone would. --%>
<%@ Page Language="C#" %>
<%@ Register Assembly="SPSilverlight.SharePoint" Namespace="SPSilverlight.SharePoint" TagPrefix="sp" %>
<script runat="server">
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Form1.SetRenderMethodDelegate(delegate(HtmlTextWriter writer, Control form)
        {
            foreach (Control part in form.Controls)
                foreach (Control child in part.Controls)
                    child.RenderControl(writer);
        });
    }

    protected override void OnLoadComplete(EventArgs e)
    {
        base.OnLoadComplete(e);
        Chart.GetSomeParameter(Provider.ProvideData());
    }
</script>
<html>
<body>
<form id="Form1" runat="server">
<sp:TestProvider ID="Provider" runat="server" />
<sp:SLWebPartConnection ID="Chart" runat="server" XAPFile="ClientBin/Chart.xap" />
<sp:SLSerializer ID="Serializer" runat="server" XAPFile="ClientBin/Serializer.xap" SearchAddress="http://127.0.0.1:8080/stubs/search.ashx" />
</form>
</body>
</html>

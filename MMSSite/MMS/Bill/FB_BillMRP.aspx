<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillMRP" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>物料需求</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="物料需求"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_MRPList" runat="server" AutoGenerateColumns="True"></cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

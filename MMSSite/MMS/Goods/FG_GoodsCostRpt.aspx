<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsCostRpt" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>款式成本报表</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="款式成本报表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><table id="tbl_CostRpt" runat="server" border="1"></table></td></tr>
<tr><td align="center"><cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server" IsAutoClickDisable="False"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
</table>
</form>
</body>
</html>

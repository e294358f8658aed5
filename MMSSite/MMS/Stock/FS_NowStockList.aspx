<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Stock.FS_NowStockList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>现存量管理</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="现存量列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit>
<input type="hidden" id="tb_QueryFilterString" runat="server"></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_NowStockList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szOMID" HeaderText="原料/材料编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szOMName" HeaderText="原料/材料名称"></asp:BoundColumn>
<asp:BoundColumn DataField="fStockNum" HeaderText="库存数量"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="单位"></asp:TemplateColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="库管员"></asp:BoundColumn>
<asp:BoundColumn DataField="szParentMaterialID" HeaderText="父件材料"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsItemList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>款式材料</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="款式材料列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server" IsAutoClickDisable="True"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_GoodsItemList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szTypeName" HeaderText="类别"></asp:BoundColumn>
<asp:BoundColumn DataField="szOriginalID" HeaderText="原料"></asp:BoundColumn>
<asp:BoundColumn DataField="szMaterialID" HeaderText="材料"></asp:BoundColumn>
<asp:BoundColumn HeaderText="宽*长"></asp:BoundColumn>
<asp:BoundColumn DataField="fNum" HeaderText="数量"></asp:BoundColumn>
<asp:BoundColumn DataField="fUnitDosage" HeaderText="单件用量"></asp:BoundColumn>
<asp:BoundColumn DataField="fWidth" HeaderText="宽" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="fLength" HeaderText="长" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="fDosage" HeaderText="用量"></asp:BoundColumn>
<asp:BoundColumn DataField="szGoodsID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="szSpecUnit" Visible="False"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

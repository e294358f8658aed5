<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>成衣资料管理</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="款式列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonCopy id="TORRETOButtonCopy1" runat="server"></cc1:TORRETOButtonCopy>
<cc1:TORRETOButtonDataSet id="TORRETOButtonDataSet1" runat="server" Text="材料设置"></cc1:TORRETOButtonDataSet>
<cc1:TORRETOButtonCost id="TORRETOButtonCost1" runat="server"></cc1:TORRETOButtonCost>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit>
<input type="hidden" id="tb_QueryFilterString" runat="server">
<input type="button" id="bt_refurbish" runat="server" style="display:none"></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_GoodsList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="款号"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="款名"></asp:BoundColumn>
<asp:BoundColumn DataField="szMemo" HeaderText="备注"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="录入人"></asp:BoundColumn>
<asp:BoundColumn DataField="dtRecordTime" HeaderText="录入时间"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

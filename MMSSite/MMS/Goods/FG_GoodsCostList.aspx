<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsCostList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>货品成本</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="款式成本列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonCost id="TORRETOButtonCost1" runat="server"></cc1:TORRETOButtonCost>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server" QueryPage="FG_GoodsQuery.aspx"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit>
<input type="hidden" id="tb_QueryFilterString" runat="server">
<input type="button" id="bt_refurbish" runat="server" style="display:none"></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_GoodsList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="款号"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="款名"></asp:BoundColumn>
<asp:BoundColumn DataField="szMemo" HeaderText="备注"></asp:BoundColumn>
<asp:BoundColumn DataField="fAllCost" HeaderText="总成本"></asp:BoundColumn>
<asp:BoundColumn DataField="fOutFactoryCost" HeaderText="出厂成本"></asp:BoundColumn>
<asp:BoundColumn DataField="fMarketCost" HeaderText="市场成本"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="录入人"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

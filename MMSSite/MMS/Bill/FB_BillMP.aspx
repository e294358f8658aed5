<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillMP" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>生产计划</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="生产计划"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButton id="TORRETOButton1" runat="server" Text="全选"></cc1:TORRETOButton>
<cc1:TORRETOButtonCompute id="TORRETOButtonCompute1" runat="server" Text="计算物料需求"></cc1:TORRETOButtonCompute>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_GoodsList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate>
<cc1:TORRETOCheckBox id="cb_Select" runat="server"></cc1:TORRETOCheckBox>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="szBillID" HeaderText="订单号"></asp:BoundColumn>
<asp:BoundColumn DataField="szGoodsID" HeaderText="款号"></asp:BoundColumn>
<asp:BoundColumn HeaderText="款名"></asp:BoundColumn>
<asp:BoundColumn DataField="nNum" HeaderText="数量"></asp:BoundColumn>
<asp:BoundColumn DataField="fPrice" HeaderText="单价"></asp:BoundColumn>
<asp:BoundColumn DataField="nNum" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="dtRecordTime" HeaderText="录入时间"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

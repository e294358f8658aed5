<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillItemList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>订单款式</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
<script language="javascript">
// 退出时刷新打开本窗口的订单列表
function refurbish()
{
	if (window.opener != null && window.opener.document.getElementById('bt_refurbish') != null)
		window.opener.document.getElementById('bt_refurbish').click();
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="订单款式列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server" InputType="AddEdit"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server" InputType="AddEdit"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server" InputType="AddEdit"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server" IsAutoClickDisable="True"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_BillItemList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szBillID" HeaderText="订单号"></asp:BoundColumn>
<asp:BoundColumn DataField="szGoodsID" HeaderText="款号"></asp:BoundColumn>
<asp:BoundColumn HeaderText="款名"></asp:BoundColumn>
<asp:BoundColumn DataField="nNum" HeaderText="数量"></asp:BoundColumn>
<asp:BoundColumn DataField="fPrice" HeaderText="单价"></asp:BoundColumn>
<asp:BoundColumn HeaderText="金额"></asp:BoundColumn>
<asp:BoundColumn DataField="szMemo" HeaderText="备注"></asp:BoundColumn>
<asp:BoundColumn DataField="dtRecordTime" HeaderText="录入时间"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

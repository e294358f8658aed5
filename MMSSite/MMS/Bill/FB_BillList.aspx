<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>订单管理</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="订单列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonDataSet id="TORRETOButtonDataSet1" runat="server" Text="款式维护"></cc1:TORRETOButtonDataSet>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit>
<input type="hidden" id="tb_QueryFilterString" runat="server">
<input type="button" id="bt_refurbish" runat="server" style="display:none"></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_BillList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="订单号"></asp:BoundColumn>
<asp:BoundColumn DataField="szSales" HeaderText="销售员"></asp:BoundColumn>
<asp:BoundColumn DataField="fEarnest" HeaderText="定金"></asp:BoundColumn>
<asp:BoundColumn DataField="fTotalMoney" HeaderText="总金额"></asp:BoundColumn>
<asp:BoundColumn DataField="szState" HeaderText="状态"></asp:BoundColumn>
<asp:BoundColumn DataField="szCustom" HeaderText="客户"></asp:BoundColumn>
<asp:BoundColumn DataField="szShouGoodsMan" HeaderText="收货人"></asp:BoundColumn>
<asp:BoundColumn DataField="szShouGoodsManTel" HeaderText="收货人电话"></asp:BoundColumn>
<asp:BoundColumn DataField="dPreShouGoodsDate" HeaderText="预计收货日期" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
<asp:BoundColumn DataField="dPrePayDate" HeaderText="预计付款日期" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
<asp:BoundColumn DataField="dFaGoodsDate" HeaderText="发货日期" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
<asp:BoundColumn DataField="dPayDate" HeaderText="付款日期" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="录入人"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

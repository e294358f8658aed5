<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillMPList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>生产计划</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="生产计划订单列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonCompute id="TORRETOButtonCompute1" runat="server" Text="生产计划"></cc1:TORRETOButtonCompute>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server" QueryPage="FB_BillQuery.aspx"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit>
<input type="hidden" id="tb_QueryFilterString" runat="server"></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_BillList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="订单号"></asp:BoundColumn>
<asp:BoundColumn DataField="szSales" HeaderText="销售员"></asp:BoundColumn>
<asp:BoundColumn DataField="szState" HeaderText="状态"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="录入人"></asp:BoundColumn>
<asp:BoundColumn DataField="szCustom" HeaderText="客户"></asp:BoundColumn>
<asp:BoundColumn DataField="dPreShouGoodsDate" HeaderText="预计收货日期" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

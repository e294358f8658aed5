<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>订单查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td><cc1:TORRETOLabel id="TORRETOLabel1" runat="server" Text="订单号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="TORRETOLabel13" runat="server" Text="(可用%)"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel2" runat="server" Text="销售员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Sales" runat="server" InputType="Other" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td>
<td><cc1:TORRETOLabel id="TORRETOLabel14" runat="server" Text="(可多选)"></cc1:TORRETOLabel></td></tr>
<tr><td></td><td><cc1:TORRETOLabel id="lb_Bdt" runat="server" Text="起始"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOLabel id="lb_Edt" runat="server" Text="截止"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel3" runat="server" Text="定金"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BEarnest" runat="server" InputType="Other" DataType="Money"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOTextBox id="tb_EEarnest" runat="server" InputType="Other" DataType="Money"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel4" runat="server" Text="总金额"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BTotalMoney" runat="server" InputType="Other" DataType="Money"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOTextBox id="tb_ETotalMoney" runat="server" InputType="Other" DataType="Money"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel5" runat="server" Text="状态"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_State" runat="server" InputType="Other" TableName="tblSimpleData" IDField="szDataID" NameField="szName" SqlFilter="szTypeID = 'BillState'" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td>
<td><cc1:TORRETOLabel id="TORRETOLabel15" runat="server" Text="(可多选)"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel6" runat="server" Text="收货人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ShouGoodsMan" runat="server" InputType="Other"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="TORRETOLabel16" runat="server" Text="(可用%)"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel7" runat="server" Text="预计收货日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BPreShouGoodsDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOTextBox id="tb_EPreShouGoodsDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel8" runat="server" Text="预计付款日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BPrePayDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOTextBox id="tb_EPrePayDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel9" runat="server" Text="发货日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BFaGoodsDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOTextBox id="tb_EFaGoodsDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel10" runat="server" Text="收货日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BShouGoodsDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOTextBox id="tb_EShouGoodsDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel11" runat="server" Text="付款日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BPayDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOTextBox id="tb_EPayDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel12" runat="server" Text="录入人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Owner" runat="server" InputType="Other" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td>
<td><cc1:TORRETOLabel id="TORRETOLabel17" runat="server" Text="(可多选)"></cc1:TORRETOLabel></td></tr>
<tr><td colspan="3" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

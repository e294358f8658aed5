<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>款式查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td><cc1:TORRETOLabel id="TORRETOLabel1" runat="server" Text="款号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel2" runat="server" Text="款名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Bdt" runat="server" Text="录入时间从"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Bdt" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Edt" runat="server" Text="到"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Edt" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel4" runat="server" Text="录入人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Owner" runat="server" InputType="Other" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.OperatorQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>操作员查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabel id="lb_Operator" runat="server" Text="操作员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_EmployeeID" runat="server" Text="员工"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_EmployeeID" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName" InputType="Other"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td></td><td><cc1:TORRETOCheckBox id="cb_ActiveFlag" runat="server" Text="允许登录" InputType="Other"></cc1:TORRETOCheckBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="维护人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Owner" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="true" InputType="Other"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

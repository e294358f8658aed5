<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.EmployeeQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>员工查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_name" runat="server" Text="姓名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_sex" runat="server" Text="性别"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_sex" runat="server" InputType="Other"><Items>
<asp:ListItem Value=""></asp:ListItem>
<asp:ListItem Value="男">男</asp:ListItem>
<asp:ListItem Value="女">女</asp:ListItem>
</Items></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_DepartmentID" runat="server" Text="部门"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_DepartmentID" runat="server" InputType="Other"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_JoinCompanyDateBegin" runat="server" Text="入职日期从"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_JoinCompanyDateBegin" runat="server" DataType="Date" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_JoinCompanyDateEnd" runat="server" Text="到"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_JoinCompanyDateEnd" runat="server" DataType="Date" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_BirthdayBegin" runat="server" Text="出生日期从"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BirthdayBegin" runat="server" DataType="Date" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_BirthdayEnd" runat="server" Text="到"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BirthdayEnd" runat="server" DataType="Date" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

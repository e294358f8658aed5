<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.EmployeeEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>员工维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="员工维护"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="OnlyAdd"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_name" runat="server" Text="姓名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_sex" runat="server" Text="性别"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_sex" runat="server"><Items>
<asp:ListItem Value=""></asp:ListItem>
<asp:ListItem Value="男">男</asp:ListItem>
<asp:ListItem Value="女">女</asp:ListItem>
</Items></cc1:TORRETOComboBox></td>
<td><cc1:TORRETOLabel id="lb_Birthday" runat="server" Text="出生日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Birthday" runat="server" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_IDCard" runat="server" Text="身份证号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_IDCard" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Tel" runat="server" Text="电话"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Tel" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Email" runat="server" Text="电子邮件"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Email" runat="server" DataType="Email"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_JoinCompanyDate" runat="server" Text="入职日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_JoinCompanyDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_DepartmentID" runat="server" Text="部门"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_DepartmentID" runat="server"></cc1:TORRETOComboBox></td>
<td><cc1:TORRETOLabel id="lb_Address" runat="server" Text="地址"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Address" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Memo" runat="server" Text="备注"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBoxMultiLine id="tb_Memo" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="维护人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Owner" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_RecordTime" runat="server" Text="维护时间"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_RecordTime" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="4"><cc1:TORRETOCheckBox id="cb_Continue" runat="server" Text="继续新增" InputType="OnlyAdd"></cc1:TORRETOCheckBox>
<cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonBack id="TORRETOButtonBack1" runat="server"></cc1:TORRETOButtonBack></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.SimpleTypeQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>简单数据类型查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabel id="lb_TypeID" runat="server" Text="类型标识"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_TypeID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Name" runat="server" Text="名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Module" runat="server" Text="模块"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_Module" runat="server" InputType="Other"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_DefaultFlag" runat="server" Text="系统默认"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_DefaultFlag" runat="server" InputType="Other"><Items>
<asp:ListItem Value=""></asp:ListItem>
<asp:ListItem Value="1">是</asp:ListItem>
<asp:ListItem Value="0">否</asp:ListItem>
</Items></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="维护人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Owner" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="true" InputType="Other"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

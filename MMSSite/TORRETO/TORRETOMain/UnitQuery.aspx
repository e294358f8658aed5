<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.UnitQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>计量单位查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Name" runat="server" Text="名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_IsBaseUnit" runat="server" Text="类型"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_IsBaseUnit" runat="server" InputType="Other"><Items>
<asp:ListItem Value=""></asp:ListItem>
<asp:ListItem Value="0">基本</asp:ListItem>
<asp:ListItem Value="1">组合</asp:ListItem>
<asp:ListItem Value="2">换算</asp:ListItem>
</Items></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_BaseUnit" runat="server" Text="基本单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_BaseUnit" runat="server" TableName="tblUnit" IDField="szID" NameField="szName" IsMultiSelect="true" InputType="Other"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="维护人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Owner" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="true" InputType="Other"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.RightSetQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>权限查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel1" runat="server" Text="权限编号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel2" runat="server" Text="权限名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel3" runat="server" Text="模块"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_Module" runat="server" InputType="Other"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel4" runat="server" Text="备注"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Memo" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

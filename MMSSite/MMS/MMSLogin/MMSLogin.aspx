<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.MMSLogin.MMSLogin" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>MMS 登录</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="2"><cc1:TORRETOLabel id="TORRETOLabel1" runat="server" Text="MMS 物料管理系统"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_UserID" runat="server" Text="操作员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_UserID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Password" runat="server" Text="密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxPassword id="tb_Password" runat="server" InputType="Other"></cc1:TORRETOTextBoxPassword></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server" Text="登录" InputType="Other"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
</table>
</form>
</body>
</html>

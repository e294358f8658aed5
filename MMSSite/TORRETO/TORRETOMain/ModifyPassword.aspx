<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.ModifyPassword" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>修改密码</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="修改密码"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="操作员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Password" runat="server" Text="旧密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxPassword id="tb_OldPassword" runat="server" InputType="Other"></cc1:TORRETOTextBoxPassword></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_NewPassword1" runat="server" Text="新密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxPassword id="tb_NewPassword1" runat="server" InputType="Other"></cc1:TORRETOTextBoxPassword></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_NewPassword2" runat="server" Text="确认新密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxPassword id="tb_NewPassword2" runat="server" InputType="Other"></cc1:TORRETOTextBoxPassword></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server" InputType="Other"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.MMSLogin.DesktopInfo" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>在线用户</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabel id="lb_OnlineUser" runat="server" Text="在线用户："></cc1:TORRETOLabel></td>
<td><cc1:TORRETOHyperLink id="hl_OnlineUserCount" runat="server"></cc1:TORRETOHyperLink></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.RaldeDex.ErrorPage" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>错误</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" width="90%">
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="错误信息"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><div id="ErrorMessage" runat="server"></div></td></tr>
<tr><td align="center"><cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.MMSLogin.MMSMain" %>
<%@ Register TagPrefix="uc1" TagName="PortalNewGoodsList" Src="PortalNewGoodsList.ascx" %>
<html>
<head>
<title>MMS 物料管理系统</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
<link href="MMSMain.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="right">
<tr><td><iframe src="DesktopInfo.aspx" width="200" height="40" frameborder="0" scrolling="no"></iframe></td></tr>
<tr><td><uc1:PortalNewGoodsList id="PortalNewGoodsList1" runat="server"></uc1:PortalNewGoodsList></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.MMSLogin.MMSExit" %>
<html>
<head>
<title>退出系统</title>
</head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>

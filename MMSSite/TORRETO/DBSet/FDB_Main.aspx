<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.DBSet.FDB_Main" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>数据库设置</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="2"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="数据库设置"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ServerName" runat="server" Text="服务器名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ServerName" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_DataBaseName" runat="server" Text="数据库名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_DataBaseName" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_MasterLoginID" runat="server" Text="管理员登录名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_MasterLoginID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_MasterPwd" runat="server" Text="管理员密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_MasterPwd" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_DatabaseLoginID" runat="server" Text="数据库登录名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_DatabaseLoginID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_DatabasePwd" runat="server" Text="数据库密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_DatabasePwd" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButton id="bt_CreateDB" runat="server" Text="创建数据库" InputType="Other"></cc1:TORRETOButton>
<cc1:TORRETOButton id="bt_Test" runat="server" Text="测试连接" InputType="Other"></cc1:TORRETOButton>
<cc1:TORRETOButton id="bt_Save" runat="server" Text="保存" InputType="Other"></cc1:TORRETOButton></td></tr>
<tr><td colspan="2"><asp:Label id="Label1" runat="server" Text="修改数据库设置的用户名和密码"></asp:Label></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OldLoginID" runat="server" Text="原用户名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OldLoginID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OldPwd" runat="server" Text="原密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OldPwd" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_NewLoginID" runat="server" Text="新用户名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_NewLoginID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_NewPwd" runat="server" Text="新密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_NewPwd" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_NewPwd1" runat="server" Text="确认新密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_NewPwd1" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButton id="bt_ModifyLogin" runat="server" Text="修改" InputType="Other"></cc1:TORRETOButton>
<cc1:TORRETOButton id="bt_Exit" runat="server" Text="退出" InputType="Other"></cc1:TORRETOButton></td></tr>
</table>
</form>
</body>
</html>

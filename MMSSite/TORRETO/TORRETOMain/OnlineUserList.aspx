<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.OnlineUserList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>在线用户列表</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="在线用户列表"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_OnlineUserList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="序号"></asp:BoundColumn>
<asp:BoundColumn DataField="szLoginID" HeaderText="操作员"></asp:BoundColumn>
<asp:BoundColumn DataField="szEmployeeName" HeaderText="员工"></asp:BoundColumn>
<asp:BoundColumn DataField="szIPAddress" HeaderText="IP地址"></asp:BoundColumn>
<asp:BoundColumn DataField="dtLoginTime" HeaderText="登录时间"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.OperatorList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>操作员列表</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="操作员列表"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonDataSet id="TORRETOButtonDataSet1" runat="server" Text="权限设置"></cc1:TORRETOButtonDataSet>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_OperatorList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="操作员"></asp:BoundColumn>
<asp:BoundColumn DataField="szPassword" HeaderText="密码"></asp:BoundColumn>
<asp:BoundColumn DataField="szEmployeeID" HeaderText="员工"></asp:BoundColumn>
<asp:BoundColumn DataField="szActiveFlag" HeaderText="允许登录"></asp:BoundColumn>
<asp:BoundColumn DataField="szMemo" HeaderText="备注"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="维护人"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
<input type="hidden" id="tb_QueryFilterString" runat="server">
</form>
</body>
</html>

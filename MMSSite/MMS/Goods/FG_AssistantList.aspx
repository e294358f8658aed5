<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_AssistantList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>辅料资料管理</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="辅料列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_AssistantList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szTypeID" HeaderText="类别"></asp:BoundColumn>
<asp:BoundColumn DataField="szID" HeaderText="编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="名称"></asp:BoundColumn>
<asp:BoundColumn DataField="szUnitID" HeaderText="单位"></asp:BoundColumn>
<asp:BoundColumn DataField="szMemo" HeaderText="备注"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="录入人"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

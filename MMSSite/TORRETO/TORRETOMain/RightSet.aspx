<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.RightSet" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>操作员权限设置</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="操作员权限设置"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server"></cc1:TORRETOButtonOk>
<cc1:TORRETOButton id="TORRETOButtonSelectAll" runat="server" Text="全选"></cc1:TORRETOButton>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server" IsAutoClickDisable="true"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_RightList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate>
<cc1:TORRETOCheckBox id="cb_Right" runat="server"></cc1:TORRETOCheckBox>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="szID" HeaderText="权限编号"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="权限名称"></asp:BoundColumn>
<asp:BoundColumn DataField="szModule" HeaderText="模块"></asp:BoundColumn>
<asp:BoundColumn DataField="szMemo" HeaderText="备注"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
<input type="hidden" id="tb_QueryFilterString" runat="server">
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.RaldeDex.TORRETOHelp" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>查询帮助</title>
<base target="_self">
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" width="100%">
<tr><td colspan="2"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="查询帮助"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel1" runat="server" Text="编码或名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_FilterValue" runat="server" InputType="Other" onchange="document.forms[0].submit();"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="2">
<cc1:TORRETODataGrid id="TORRETODataGrid1" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:TemplateColumn HeaderText="选择">
<ItemTemplate><cc1:TORRETOCheckBox id="cb_Select" runat="server" InputType="Other"></cc1:TORRETOCheckBox></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="szID" HeaderText="编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="名称"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid>
</td></tr>
<tr><td colspan="2" align="center">
<cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel>
</td></tr>
</table>
</form>
</body>
</html>

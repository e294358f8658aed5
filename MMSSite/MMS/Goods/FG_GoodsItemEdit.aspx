<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsItemEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>款式材料维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="2"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="款式材料维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td colspan="2"><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="NotInput" Visible="False"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_GoodsID" runat="server" Text="款号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_GoodsID" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OriginalID" runat="server" Text="原料编码" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_OriginalID" runat="server" TableName="tblOriginal" IDField="szID" NameField="szName" NameTextBox="tb_OriginalName" IsMustInput="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OriginalName" runat="server" Text="原料名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OriginalName" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_MaterialID" runat="server" Text="材料编码" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_MaterialID" runat="server" TableName="tblMaterial" IDField="szID" NameField="szName" NameTextBox="tb_MaterialName" IsMustInput="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_MaterialName" runat="server" Text="材料名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_MaterialName" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Width" runat="server" Text="宽"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Width" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Length" runat="server" Text="长"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Length" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_SpecUnit" runat="server" Text="单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_SpecUnit" runat="server"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Num" runat="server" Text="数量"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Num" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_WasteRate" runat="server" Text="损耗(%)"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_WasteRate" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Memo" runat="server" Text="备注"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxMultiLine id="tb_Memo" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="录入人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Owner" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_RecordTime" runat="server" Text="录入时间"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_RecordTime" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOCheckBox id="cb_Continue" runat="server" Text="继续新增" InputType="OnlyAdd"></cc1:TORRETOCheckBox>
<cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonBack id="TORRETOButtonBack1" runat="server"></cc1:TORRETOButtonBack></td></tr>
</table>
</form>
</body>
</html>

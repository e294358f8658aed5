<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_MachiningEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>加工费用维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="2"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="加工费用维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Name" runat="server" Text="名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Type" runat="server" Text="类别"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_Type" runat="server"></cc1:TORRETOComboBox></td></tr>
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

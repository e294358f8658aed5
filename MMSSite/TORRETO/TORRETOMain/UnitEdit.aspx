<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.UnitEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>计量单位维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="计量单位维护"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="OnlyAdd"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Name" runat="server" Text="名称"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_UnitType" runat="server" Text="类型"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_UnitType" runat="server" AutoPostBack="true"><Items>
<asp:ListItem Value=""></asp:ListItem>
<asp:ListItem Value="0">基本</asp:ListItem>
<asp:ListItem Value="1">组合</asp:ListItem>
<asp:ListItem Value="2">换算</asp:ListItem>
</Items></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ConversionNum" runat="server" Text="换算数量"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ConversionNum" runat="server" DataType="Decimal"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_BaseUnit" runat="server" Text="基本单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_BaseUnit" runat="server" TableName="tblUnit" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_SplitUnit1" runat="server" Text="组合单位1"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_SplitUnit1" runat="server" TableName="tblUnit" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_SplitOperator" runat="server" Text="操作符"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_SplitOperator" runat="server"><Items>
<asp:ListItem Value=""></asp:ListItem>
<asp:ListItem Value="/">/</asp:ListItem>
</Items></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_SplitUnit2" runat="server" Text="组合单位2"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_SplitUnit2" runat="server" TableName="tblUnit" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Memo" runat="server" Text="备注"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxMultiLine id="tb_Memo" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="维护人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Owner" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_RecordTime" runat="server" Text="维护时间"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_RecordTime" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="2"><cc1:TORRETOCheckBox id="cb_Continue" runat="server" Text="继续新增" InputType="OnlyAdd"></cc1:TORRETOCheckBox>
<cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonBack id="TORRETOButtonBack1" runat="server"></cc1:TORRETOButtonBack></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Stock.FS_OutStockEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>出库单维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="4"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="出库单维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="OnlyAdd" IsMustInput="True"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_OMID" runat="server" Text="原料/材料"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_OMID" runat="server" IsMustInput="True" TableName="tblStockNow" IDField="szOMID" NameField="szOMName"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_NowNum" runat="server" Text="现存量"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_NowNum" runat="server" InputType="NotInput"></cc1:TORRETOTextBox>
<input type="button" id="bt_getnowstocknum" runat="server" value="取现存量"></td>
<td><cc1:TORRETOLabel id="lb_NowNumUnit" runat="server" Text="库存单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_NowNumUnit" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OutNum" runat="server" Text="数量"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OutNum" runat="server" DataType="Quantity" IsMustInput="True"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_OutNumUnit" runat="server" Text="数量单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_OutNumUnit" runat="server" IsMustInput="True"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OutEmployeeID" runat="server" Text="出库经办人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_OutEmployeeID" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td>
<td><cc1:TORRETOLabel id="lb_OutDate" runat="server" Text="出库日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OutDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Memo" runat="server" Text="备注"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBoxMultiLine id="tb_Memo" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="录入人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Owner" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_RecordTime" runat="server" Text="录入时间"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_RecordTime" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="4" align="center"><cc1:TORRETOCheckBox id="cb_Continue" runat="server" Text="继续新增" InputType="OnlyAdd"></cc1:TORRETOCheckBox>
<cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonBack id="TORRETOButtonBack1" runat="server"></cc1:TORRETOButtonBack></td></tr>
</table>
</form>
</body>
</html>

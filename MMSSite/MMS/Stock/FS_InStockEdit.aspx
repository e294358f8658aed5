<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Stock.FS_InStockEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>入库单维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="4"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="入库单维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="OnlyAdd" IsMustInput="True"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_OMID" runat="server" Text="原料/材料"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_OMID" runat="server" IsMustInput="True" SqlString="select szID, szName from tblOriginal union select szID, szName from tblMaterial"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_InNum" runat="server" Text="数量"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_InNum" runat="server" DataType="Quantity" IsMustInput="True"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_InNumUnit" runat="server" Text="数量单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_InNumUnit" runat="server" IsMustInput="True"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_InPrice" runat="server" Text="价格"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_InPrice" runat="server" DataType="Price"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_InPriceUnit" runat="server" Text="价格单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_InPriceUnit" runat="server"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PositionID" runat="server" Text="库位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_PositionID" runat="server"></cc1:TORRETOComboBox></td>
<td><cc1:TORRETOLabel id="lb_ManufacturerName" runat="server" Text="厂商"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ManufacturerName" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_InEmployeeID" runat="server" Text="入库经办人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_InEmployeeID" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td>
<td><cc1:TORRETOLabel id="lb_InDate" runat="server" Text="入库日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_InDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_QAID" runat="server" Text="质检员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_QAID" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td>
<td><cc1:TORRETOLabel id="lb_QADate" runat="server" Text="质检日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_QADate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td></tr>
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

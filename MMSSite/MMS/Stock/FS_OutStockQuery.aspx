<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Stock.FS_OutStockQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>出库单查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td><cc1:TORRETOLabel id="TORRETOLabel1" runat="server" Text="编码"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel2" runat="server" Text="原料/材料编码"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBox id="tb_OMID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel4" runat="server" Text="原料/材料"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBoxHelp id="tb_OMID_Help" runat="server" InputType="Other" SqlString="select szID, szName from tblOriginal union select szID, szName from tblMaterial" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel5" runat="server" Text="出库日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BOutDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="TORRETOLabel8" runat="server" Text="至"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_EOutDate" runat="server" InputType="Other" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel6" runat="server" Text="出库经办人"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBoxHelp id="tb_OutEmployeeID" runat="server" InputType="Other" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel7" runat="server" Text="录入人"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBoxHelp id="tb_Owner" runat="server" InputType="Other" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td colspan="4" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Stock.FS_NowStockQuery" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>现存量查询</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td><cc1:TORRETOLabel id="TORRETOLabel2" runat="server" Text="原料/材料编码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OMID" runat="server" InputType="Other"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel4" runat="server" Text="原料/材料"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_OMID_Help" runat="server" InputType="Other" TableName="tblStockNow" IDField="szOMID" NameField="szOMName" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="TORRETOLabel8" runat="server" Text="库管员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Owner" runat="server" InputType="Other" TableName="tblEmployee" IDField="szID" NameField="szName" IsMultiSelect="True"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonQueryOk id="TORRETOButtonQueryOk1" runat="server"></cc1:TORRETOButtonQueryOk>
<cc1:TORRETOButtonQueryCancel id="TORRETOButtonQueryCancel1" runat="server"></cc1:TORRETOButtonQueryCancel></td></tr>
</table>
</form>
</body>
</html>

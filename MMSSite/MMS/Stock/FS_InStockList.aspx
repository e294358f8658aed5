<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Stock.FS_InStockList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>入库单管理</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="入库单列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit>
<input type="hidden" id="tb_QueryFilterString" runat="server"></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_InStockList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szOMID" HeaderText="原料/材料编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szOMName" HeaderText="原料/材料名称"></asp:BoundColumn>
<asp:BoundColumn DataField="fInNum" HeaderText="数量"></asp:BoundColumn>
<asp:BoundColumn DataField="szInNumUnit" HeaderText="数量单位"></asp:BoundColumn>
<asp:BoundColumn DataField="fInPrice" HeaderText="价格"></asp:BoundColumn>
<asp:BoundColumn DataField="szInPriceUnit" HeaderText="价格单位"></asp:BoundColumn>
<asp:BoundColumn DataField="szPositionID" HeaderText="库位"></asp:BoundColumn>
<asp:BoundColumn DataField="dtInDate" HeaderText="入库日期" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
<asp:BoundColumn DataField="szInEmployeeID" HeaderText="入库经办人"></asp:BoundColumn>
<asp:BoundColumn DataField="szQAID" HeaderText="质检员"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

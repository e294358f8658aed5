<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillItemEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>订单款式维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="4"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="订单款式维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_BillID" runat="server" Text="订单号"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_BillID" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td>
<td rowspan="6"><cc1:TORRETOLabel id="lb_PicturePreView" runat="server" Text="图片预览"></cc1:TORRETOLabel></td>
<td rowspan="6"><cc1:TORRETOImage id="img_PicturePreView" runat="server"></cc1:TORRETOImage></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_GoodsID" runat="server" Text="款号" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_GoodsID" runat="server" InputType="OnlyAdd" IsMustInput="True" TableName="tblGoods" IDField="szID" NameField="szName" DisplayField="ID" NameTextBox="tb_GoodsName"></cc1:TORRETOTextBoxHelp>
<input type="button" id="bt_getgoodscost" runat="server" value="取成本"></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_GoodsName" runat="server" Text="款名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_GoodsName" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Num" runat="server" Text="数量"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Num" runat="server" DataType="IntQuantity"></cc1:TORRETOTextBox>
<cc1:TORRETOLabel id="lb_NumUnit" runat="server" Text="单位"></cc1:TORRETOLabel>
<cc1:TORRETOTextBox id="tb_NumUnit" runat="server" InputType="NotInput" Text="个"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Price" runat="server" Text="单价"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Price" runat="server" DataType="Price"></cc1:TORRETOTextBox>
<cc1:TORRETOLabel id="lb_PriceUnit" runat="server" Text="单位"></cc1:TORRETOLabel>
<cc1:TORRETOTextBox id="tb_PriceUnit" runat="server" InputType="NotInput" Text="元/个"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OutFactoryCost" runat="server" Text="出厂成本"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OutFactoryCost" runat="server" InputType="NotInput" DataType="Money"></cc1:TORRETOTextBox>
<cc1:TORRETOLabel id="lb_MarketCost" runat="server" Text="市场成本"></cc1:TORRETOLabel>
<cc1:TORRETOTextBox id="tb_MarketCost" runat="server" InputType="NotInput" DataType="Money"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PackagingType" runat="server" Text="包装方式"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOCheckBoxList id="cbl_PackagingType" runat="server"></cc1:TORRETOCheckBoxList></td></tr>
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

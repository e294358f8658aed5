<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Bill.FB_BillEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>订单维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table align="center">
<tr><td colspan="4"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="订单维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="订单号" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="OnlyAdd" IsMustInput="True"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Sales" runat="server" Text="销售员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_Sales" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Custom" runat="server" Text="客户"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Custom" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_State" runat="server" Text="状态"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_State" runat="server"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PickupType" runat="server" Text="提货方式"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_PickupType" runat="server"></cc1:TORRETOComboBox></td>
<td><cc1:TORRETOLabel id="lb_PayType" runat="server" Text="付款方式"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_PayType" runat="server"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PayCondition" runat="server" Text="付款条件"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_PayCondition" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Earnest" runat="server" Text="定金"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Earnest" runat="server" DataType="Money"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_TotalMoney" runat="server" Text="总金额"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_TotalMoney" runat="server" InputType="NotInput" DataType="Money"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_FaGoodsAddr" runat="server" Text="发货地址"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_FaGoodsAddr" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ShouGoodsMan" runat="server" Text="收货人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ShouGoodsMan" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_ShouGoodsManTel" runat="server" Text="收货人电话"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ShouGoodsManTel" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ShouGoodsAddr" runat="server" Text="收货地址"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBox id="tb_ShouGoodsAddr" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PreShouGoodsDate" runat="server" Text="预计收货日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_PreShouGoodsDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_PrePayDate" runat="server" Text="预计付款日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_PrePayDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_FaGoodsDate" runat="server" Text="发货日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_FaGoodsDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_ShouGoodsDate" runat="server" Text="收货日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ShouGoodsDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PayDate" runat="server" Text="付款日期"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_PayDate" runat="server" DataType="Date"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_PackagingType" runat="server" Text="包装方式"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOCheckBoxList id="cbl_PackagingType" runat="server"></cc1:TORRETOCheckBoxList></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_QAID" runat="server" Text="质检员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_QAID" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td>
<td><cc1:TORRETOLabel id="lb_QAData" runat="server" Text="质检时间"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_QAData" runat="server" DataType="DateTime"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Picture" runat="server" Text="名片"></cc1:TORRETOLabel></td>
<td colspan="3"><input type="file" id="objPicture" runat="server">
<div id="div_image" runat="server"><cc1:TORRETOImage id="img_PicturePreView" runat="server"></cc1:TORRETOImage></div></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Memo" runat="server" Text="备注"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBoxMultiLine id="tb_Memo" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="录入人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Owner" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_RecordTime" runat="server" Text="录入时间"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_RecordTime" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="4" align="center"><cc1:TORRETOCheckBox id="cb_Continue" runat="server" Text="继续新增" InputType="OnlyAdd"></cc1:TORRETOCheckBox>
<cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonBack id="TORRETOButtonBack1" runat="server"></cc1:TORRETOButtonBack>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server" Visible="False"></cc1:TORRETOButtonQuery></td></tr>
</table>
</form>
</body>
</html>

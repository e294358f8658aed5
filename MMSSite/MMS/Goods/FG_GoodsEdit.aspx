<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>款式维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table align="center">
<tr><td colspan="2"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="款式维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="款号" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="AddCopy" IsMustInput="True"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Name" runat="server" Text="款名"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Picture" runat="server" Text="图片"></cc1:TORRETOLabel></td>
<td><input type="file" id="objPicture" runat="server"></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PicturePreView" runat="server" Text="图片预览"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOImage id="img_PicturePreView" runat="server"></cc1:TORRETOImage></td></tr>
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

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Material.FM_MaterialEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>材料维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table align="center">
<tr><td colspan="4"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="材料维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="编码" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="OnlyAdd" IsMustInput="True"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Name" runat="server" Text="名称" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Name" runat="server" IsMustInput="True"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Type" runat="server" Text="类别" IsMustInput="True"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_Type" runat="server" AutoPostBack="True" IsMustInput="True"></cc1:TORRETOComboBox></td>
<td></td>
<td><cc1:TORRETOCheckBox id="cb_IsCanSplit" runat="server" Text="可拆分" AutoPostBack="True"></cc1:TORRETOCheckBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Spec" runat="server" Text="规格"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Spec" runat="server" DataType="Numeric"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_SpecUnit" runat="server" Text="规格单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_SpecUnit" runat="server"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Price" runat="server" Text="购价"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Price" runat="server" DataType="Price"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_PriceUnit" runat="server" Text="价格单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_PriceUnit" runat="server"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_StandardUnit" runat="server" Text="库存单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_StandardUnit" runat="server"></cc1:TORRETOComboBox></td>
<td><cc1:TORRETOLabel id="lb_FetchUnit" runat="server" Text="领料单位"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOComboBox id="ddl_FetchUnit" runat="server"></cc1:TORRETOComboBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_ParentMaterialID" runat="server" Text="父件材料"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_ParentMaterialID" runat="server" TableName="tblMaterial" IDField="szID" NameField="szName" SqlFilter="szIsCanSplit = '1'"></cc1:TORRETOTextBoxHelp>
<input type="button" id="bt_getparentMaterialinfo" runat="server" value="取父件信息"></td>
<td><cc1:TORRETOLabel id="lb_NeedNum" runat="server" Text="组装需量"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_NeedNum" runat="server" DataType="IntQuantity"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Picture" runat="server" Text="图片"></cc1:TORRETOLabel></td>
<td colspan="3"><input type="file" id="objPicture" runat="server"></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_PicturePreView" runat="server" Text="图片预览"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOImage id="img_PicturePreView" runat="server"></cc1:TORRETOImage></td></tr>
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

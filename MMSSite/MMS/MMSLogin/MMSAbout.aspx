<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.MMSLogin.MMSAbout" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>关于 MMS</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td colspan="2"><cc1:TORRETOLabel id="lb_ProductName" runat="server" Text="MMS 物料管理系统"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_VersionNo" runat="server"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOLabel id="tb_VersionNo" runat="server"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_LegalCompanyName" runat="server"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOLabel id="tb_LegalCompanyName" runat="server"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_LegalUserCount" runat="server"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOLabel id="tb_LegalUserCount" runat="server"></cc1:TORRETOLabel></td></tr>
<tr><td colspan="2"><cc1:TORRETOTextBoxMultiLine id="mtb_About" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_NeedSoft" runat="server"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOLabel id="lb_Framework" runat="server"></cc1:TORRETOLabel><br>
<cc1:TORRETOLabel id="lb_IE" runat="server"></cc1:TORRETOLabel></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Guidance" runat="server"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOHyperLink id="hl_Http" runat="server"></cc1:TORRETOHyperLink><br>
<cc1:TORRETOLabel id="lb_Tel" runat="server"></cc1:TORRETOLabel>
<cc1:TORRETOLabel id="lb_Mobile" runat="server"></cc1:TORRETOLabel><br>
<cc1:TORRETOHyperLink id="hl_Email1" runat="server"></cc1:TORRETOHyperLink><br>
<cc1:TORRETOHyperLink id="hl_Email2" runat="server"></cc1:TORRETOHyperLink></td></tr>
<tr><td colspan="2"><cc1:TORRETOLabel id="lb_Limit" runat="server"></cc1:TORRETOLabel></td></tr>
<tr><td colspan="2"><cc1:TORRETOTextBoxMultiLine id="tb_Limit" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_RegCode" runat="server" Text="注册码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_RegCode1" runat="server" InputType="Other"></cc1:TORRETOTextBox>
<cc1:TORRETOLabel id="lb_Split1" runat="server" Text="-"></cc1:TORRETOLabel>
<cc1:TORRETOTextBox id="tb_RegCode2" runat="server" InputType="Other"></cc1:TORRETOTextBox>
<cc1:TORRETOLabel id="lb_Split2" runat="server" Text="-"></cc1:TORRETOLabel>
<cc1:TORRETOTextBox id="tb_RegCode3" runat="server" InputType="Other"></cc1:TORRETOTextBox>
<cc1:TORRETOLabel id="lb_Split3" runat="server" Text="-"></cc1:TORRETOLabel>
<cc1:TORRETOTextBox id="tb_RegCode4" runat="server" InputType="Other"></cc1:TORRETOTextBox>
<cc1:TORRETOLabel id="lb_Split4" runat="server" Text="-"></cc1:TORRETOLabel>
<cc1:TORRETOTextBox id="tb_RegCode5" runat="server" InputType="Other"></cc1:TORRETOTextBox>
<cc1:TORRETOButton id="bt_Register" runat="server" Text="注册" InputType="Other"></cc1:TORRETOButton></td></tr>
<tr><td colspan="2"><cc1:TORRETOLabel id="lb_CopyRight" runat="server"></cc1:TORRETOLabel></td></tr>
<tr><td colspan="2" align="center"><cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
</table>
</form>
</body>
</html>

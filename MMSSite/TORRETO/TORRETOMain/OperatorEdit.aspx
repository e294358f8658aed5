<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.OperatorEdit" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>操作员维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
<script language="javascript">function SetPasswordText(sPassword) { document.all("tb_Password").value = sPassword; }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="操作员维护"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOLabel id="lb_ID" runat="server" Text="操作员"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_ID" runat="server" InputType="OnlyAdd"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Password" runat="server" Text="密码"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxPassword id="tb_Password" runat="server"></cc1:TORRETOTextBoxPassword></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_EmployeeID" runat="server" Text="员工"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBoxHelp id="tb_EmployeeID" runat="server" TableName="tblEmployee" IDField="szID" NameField="szName"></cc1:TORRETOTextBoxHelp></td>
<td colspan="2"><cc1:TORRETOCheckBox id="cb_ActiveFlag" runat="server" Text="允许登录"></cc1:TORRETOCheckBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_FunctionRight" runat="server" Text="功能权限"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOCheckBoxList id="cbl_FunctionRight" runat="server"></cc1:TORRETOCheckBoxList></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Memo" runat="server" Text="备注"></cc1:TORRETOLabel></td>
<td colspan="3"><cc1:TORRETOTextBoxMultiLine id="tb_Memo" runat="server"></cc1:TORRETOTextBoxMultiLine></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Owner" runat="server" Text="维护人"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Owner" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_RecordTime" runat="server" Text="维护时间"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_RecordTime" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="4"><cc1:TORRETOCheckBox id="cb_Continue" runat="server" Text="继续新增" InputType="OnlyAdd"></cc1:TORRETOCheckBox>
<cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonBack id="TORRETOButtonBack1" runat="server"></cc1:TORRETOButtonBack></td></tr>
</table>
</form>
</body>
</html>

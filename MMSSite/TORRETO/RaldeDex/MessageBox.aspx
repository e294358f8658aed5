<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.RaldeDex.MessageBox" %>
<html>
<head>
<title>提示</title>
<base target="_self">
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center" width="100%">
<tr><td id="td_Icon" width="24" valign="top" style="font-weight:bold"></td>
<td><asp:TextBox id="messagetext" runat="server" TextMode="MultiLine" ReadOnly="True" Rows="3" Width="100%" CssClass="TextBoxMultiLine"></asp:TextBox></td></tr>
<tr><td colspan="2" align="center">
<input id="bt_Ok" type="button" class="Button" value="确定" onclick="window.returnValue='T';window.close();">
<input id="bt_Cancel" type="button" class="Button" value="取消" onclick="window.returnValue='F';window.close();">
</td></tr>
</table>
<script language="javascript">
// 显示 window.dialogArguments 中的标题、信息、类型(yes 时只有确定按钮)和图标
var oDialog = window.dialogArguments;
if (null != oDialog)
{
	document.title = ('' != oDialog.title) ? oDialog.title : '提示';
	document.all('messagetext').value = oDialog.message;
	document.all('td_Icon').innerText = ('info' == oDialog.icon) ? 'i' : '!';
	if ('yes' == oDialog.type) document.all('bt_Cancel').style.display = 'none';
}
window.returnValue = 'F';
document.all('bt_Ok').focus();
</script>
</form>
</body>
</html>

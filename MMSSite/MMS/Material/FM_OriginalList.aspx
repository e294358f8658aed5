<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Material.FM_OriginalList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>原辅料资料管理</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="原料列表"></cc1:TORRETOLabelTitle></td></tr>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server" TransferPage="FM_OriginalEdit.aspx"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit>
<input type="hidden" id="tb_QueryFilterString" runat="server"></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_OriginalList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="名称"></asp:BoundColumn>
<asp:BoundColumn DataField="fPrice" HeaderText="购价"></asp:BoundColumn>
<asp:BoundColumn DataField="fSpec" HeaderText="规格"></asp:BoundColumn>
<asp:BoundColumn DataField="szStandardUnit" HeaderText="库存单位"></asp:BoundColumn>
<asp:BoundColumn DataField="szPriceUnit" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="szSpecUnit" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="szFetchUnit" HeaderText="领料单位"></asp:BoundColumn>
<asp:BoundColumn DataField="szIsCollectStat" HeaderText="统计"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="录入人"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
</form>
</body>
</html>

<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.UnitList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>计量单位列表</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="计量单位列表"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_UnitList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="编号"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="名称"></asp:BoundColumn>
<asp:BoundColumn DataField="szUnitType" HeaderText="类型"></asp:BoundColumn>
<asp:BoundColumn DataField="szSplitUnit1" HeaderText="组合单位1"></asp:BoundColumn>
<asp:BoundColumn DataField="szSplitOperator" HeaderText="操作符"></asp:BoundColumn>
<asp:BoundColumn DataField="szSplitUnit2" HeaderText="组合单位2"></asp:BoundColumn>
<asp:BoundColumn DataField="fConversionNum" HeaderText="换算数量"></asp:BoundColumn>
<asp:BoundColumn DataField="szBaseUnit" HeaderText="基本单位"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="维护人"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
<input type="hidden" id="tb_QueryFilterString" runat="server">
</form>
</body>
</html>

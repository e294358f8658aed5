<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.Goods.FG_GoodsCostSet" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>款式成本维护</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
<script language="javascript">
// 退出时刷新打开本窗口的成本列表
function refurbish()
{
	if (window.opener != null && window.opener.document.getElementById('bt_refurbish') != null)
		window.opener.document.getElementById('bt_refurbish').click();
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td colspan="6"><cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="款式成本维护"></cc1:TORRETOLabelTitle></td></tr>
<tr><td colspan="6"><cc1:TORRETODataGrid id="dg_GoodsItemCost" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="TypeName" HeaderText="类别"></asp:BoundColumn>
<asp:BoundColumn DataField="szID" HeaderText="编码"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="名称"></asp:BoundColumn>
<asp:BoundColumn DataField="Dosage" HeaderText="无损用量"></asp:BoundColumn>
<asp:BoundColumn DataField="Spec" HeaderText="规格"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="损耗(%)"><ItemTemplate>
<cc1:TORRETOTextBox id="tb_WasteRate" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fWasteRate") %>'></cc1:TORRETOTextBox>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="fRealDosage" HeaderText="计划用量"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="价格"><ItemTemplate>
<cc1:TORRETOTextBox id="tb_Price" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fPrice") %>'></cc1:TORRETOTextBox>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="PriceUnit" HeaderText="价格单位"></asp:BoundColumn>
<asp:BoundColumn DataField="fMoney" HeaderText="金额"></asp:BoundColumn>
<asp:BoundColumn DataField="TypeID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="MaterialID" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="Dosage" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="DosageSpecUnit" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="Spec" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="SpecUnit" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="FetchUnit" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="PriceUnit" Visible="False"></asp:BoundColumn>
<asp:BoundColumn DataField="fRealDosage" Visible="False"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
<tr><td colspan="3"><cc1:TORRETODataGrid id="dg_AssistantCost" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szTypeID" HeaderText="辅料类别"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="辅料名称"></asp:BoundColumn>
<asp:BoundColumn DataField="szUnitID" HeaderText="单位"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="数量"><ItemTemplate>
<cc1:TORRETOTextBox id="tb_Num" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fNum") %>'></cc1:TORRETOTextBox>
</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="金额"><ItemTemplate>
<cc1:TORRETOTextBox id="tb_Money" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fMoney") %>'></cc1:TORRETOTextBox>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="szID" Visible="False"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td>
<td colspan="3"><cc1:TORRETODataGrid id="dg_MachiningCost" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szTypeID" HeaderText="加工类别"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="加工名称"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="金额"><ItemTemplate>
<cc1:TORRETOTextBox id="tb_Money" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fMoney") %>'></cc1:TORRETOTextBox>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="szID" Visible="False"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Machining" runat="server" Text="加工费用"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Machining" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Factory" runat="server" Text="工厂成本"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Factory" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Sell" runat="server" Text="销售费用"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Sell" runat="server"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_Manage" runat="server" Text="管理费用"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Manage" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_Logistics" runat="server" Text="后勤费用"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_Logistics" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_AllCost" runat="server" Text="总成本"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_AllCost" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_OutOperator" runat="server" Text="出厂运算"></cc1:TORRETOLabel></td>
<td><cc1:TORRETORadioButtonList id="rbl_OutOperator" runat="server">
<asp:ListItem Value="+">+</asp:ListItem>
<asp:ListItem Value="-">-</asp:ListItem>
<asp:ListItem Value="*">*</asp:ListItem>
<asp:ListItem Value="/">/</asp:ListItem>
</cc1:TORRETORadioButtonList></td>
<td><cc1:TORRETOLabel id="lb_OutWarp" runat="server" Text="出厂系数"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OutWarp" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_OutFactoryCost" runat="server" Text="出厂成本"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_OutFactoryCost" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td><cc1:TORRETOLabel id="lb_TaxOperator" runat="server" Text="税率运算"></cc1:TORRETOLabel></td>
<td><cc1:TORRETORadioButtonList id="rbl_TaxOperator" runat="server">
<asp:ListItem Value="+">+</asp:ListItem>
<asp:ListItem Value="-">-</asp:ListItem>
<asp:ListItem Value="*">*</asp:ListItem>
<asp:ListItem Value="/">/</asp:ListItem>
</cc1:TORRETORadioButtonList></td>
<td><cc1:TORRETOLabel id="lb_TaxWarp" runat="server" Text="税率系数"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_TaxWarp" runat="server"></cc1:TORRETOTextBox></td>
<td><cc1:TORRETOLabel id="lb_MarketCost" runat="server" Text="市场成本"></cc1:TORRETOLabel></td>
<td><cc1:TORRETOTextBox id="tb_MarketCost" runat="server" InputType="NotInput"></cc1:TORRETOTextBox></td></tr>
<tr><td colspan="6" align="center"><cc1:TORRETOButtonCost id="TORRETOButtonCost1" runat="server" Text="取价"></cc1:TORRETOButtonCost>
<cc1:TORRETOButtonCompute id="TORRETOButtonCompute1" runat="server" Text="测算"></cc1:TORRETOButtonCompute>
<cc1:TORRETOButtonOk id="TORRETOButtonOk1" runat="server" Text="保存"></cc1:TORRETOButtonOk>
<cc1:TORRETOButtonDataSet id="TORRETOButtonDataSet1" runat="server" Text="成本报表"></cc1:TORRETOButtonDataSet>
<cc1:TORRETOButtonCopy id="TORRETOButtonCopy1" runat="server"></cc1:TORRETOButtonCopy>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server" IsAutoClickDisable="True"></cc1:TORRETOButtonExit></td></tr>
</table>
</form>
</body>
</html>

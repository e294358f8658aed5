<%@ Page language="c#" AutoEventWireup="false" Inherits="torreto.TORRETOMain.EmployeeList" %>
<%@ Register TagPrefix="cc1" Namespace="torreto.IxveTia.Web.UI.WebControl" Assembly="MMS" %>
<html>
<head>
<title>员工列表</title>
<link href="../../Resource/TORRETO/CSS/TORRETO.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="Form1" method="post" runat="server">
<cc1:TORRETOLabelTitle id="TORRETOLabelTitle1" runat="server" Text="员工列表"></cc1:TORRETOLabelTitle>
<table>
<tr><td><cc1:TORRETOButtonAdd id="TORRETOButtonAdd1" runat="server"></cc1:TORRETOButtonAdd>
<cc1:TORRETOButtonEdit id="TORRETOButtonEdit1" runat="server"></cc1:TORRETOButtonEdit>
<cc1:TORRETOButtonView id="TORRETOButtonView1" runat="server"></cc1:TORRETOButtonView>
<cc1:TORRETOButtonDelete id="TORRETOButtonDelete1" runat="server"></cc1:TORRETOButtonDelete>
<cc1:TORRETOButtonQuery id="TORRETOButtonQuery1" runat="server"></cc1:TORRETOButtonQuery>
<cc1:TORRETOButtonPrint id="TORRETOButtonPrint1" runat="server"></cc1:TORRETOButtonPrint>
<cc1:TORRETOButtonExit id="TORRETOButtonExit1" runat="server"></cc1:TORRETOButtonExit></td></tr>
<tr><td><cc1:TORRETODataGrid id="dg_EmployeeList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="szID" HeaderText="编号"></asp:BoundColumn>
<asp:BoundColumn DataField="szName" HeaderText="姓名"></asp:BoundColumn>
<asp:BoundColumn DataField="szSex" HeaderText="性别"></asp:BoundColumn>
<asp:BoundColumn DataField="dBirthday" HeaderText="出生日期"></asp:BoundColumn>
<asp:BoundColumn DataField="szTel" HeaderText="电话"></asp:BoundColumn>
<asp:BoundColumn DataField="dJoinCompanyDate" HeaderText="入职日期"></asp:BoundColumn>
<asp:BoundColumn DataField="szDepartmentID" HeaderText="部门"></asp:BoundColumn>
<asp:BoundColumn DataField="szAddress" HeaderText="地址"></asp:BoundColumn>
<asp:BoundColumn DataField="szOwnerID" HeaderText="维护人"></asp:BoundColumn>
</Columns>
</cc1:TORRETODataGrid></td></tr>
</table>
<input type="hidden" id="tb_QueryFilterString" runat="server">
</form>
</body>
</html>

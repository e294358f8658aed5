<%@ Control language="c#" AutoEventWireup="false" Inherits="torreto.MMSLogin.PortalNewGoodsList" %>
<%@ Register TagPrefix="uc1" TagName="PortalHeader" Src="PortalHeader.ascx" %>
<table id="Table1" runat="server">
<tr><td><uc1:PortalHeader id="PortalHeader1" runat="server"></uc1:PortalHeader></td></tr>
<tr><td><div id="divList" runat="server"></div></td></tr>
</table>

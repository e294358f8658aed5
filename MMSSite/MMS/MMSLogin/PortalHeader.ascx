<%@ Control language="c#" AutoEventWireup="false" Inherits="torreto.MMSLogin.PortalHeader" %>
<asp:Label id="lb_Title" runat="server"></asp:Label>

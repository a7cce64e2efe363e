<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingNoAccessTab" %>
<wx:GroupBox id="gbNoAccess" runat="server" Text="You have no access to the tabs of this hearing." />

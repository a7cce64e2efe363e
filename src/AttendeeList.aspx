<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.AttendeeList" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnRemove" runat="server" Text="Remove" OnClick="OnRemoveAttendees" />
	<wx:Button id="btnClose" runat="server" Text="Close" OnClick="OnCloseAttendee" />
</wx:NavigationBar>
<wx:Grid id="gdAttendeeList" runat="server" Bind="PlanHearingAttendeeCollection">
	<wx:GridColumn id="gcKey" runat="server" Bind="PlanHearingAttendee.PlanHearingAttendeeKey" Key="true" />
	<wx:GridColumn id="gcHearing" runat="server" Bind="PlanHearingAttendee.PlanHearing.PlanHearingKey" />
	<wx:GridColumn id="gcName" runat="server" Bind="PlanHearingAttendee.Name" />
	<wx:GridColumn id="gcTitle" runat="server" Bind="PlanHearingAttendee.Title" />
</wx:Grid>

<%@ Control Language="c#" %>
<wx:Grid id="gdAttendee" runat="server" Bind="PlanHearing.HearingAttendees">
	<wx:GridColumn id="gcAttendeeKey" runat="server" Bind="PlanHearingAttendee.PlanHearingAttendeeKey" Key="true" HideAlways="true" />
	<wx:GridColumn id="gcAttendeeName" runat="server" Bind="PlanHearingAttendee.Name" />
	<wx:GridColumn id="gcAttendeeTitle" runat="server" Bind="PlanHearingAttendee.Title" />
	<wx:GridColumn id="gcAttendeeComments" runat="server" Bind="PlanHearingAttendee.Comments" />
</wx:Grid>

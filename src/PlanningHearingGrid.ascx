<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.PlanningHearingGrid" %>
<wx:Button id="btnAddHearing" runat="server" Text="Add" OnClick="OnAddNewPlanHearing" />
<wx:Grid id="gdPlanHearing" runat="server" ZoomMoniker="Welririx.CDR.Planning.HearingInfoViewerApplet" OnZoomClosed="ReloadPlanHearingCollection">
	<wx:GridColumn id="KEY" runat="server" Bind="PlanHearing.PlanHearingKey" Key="true" />
	<wx:GridColumn id="TYPE" runat="server" Bind="PlanHearing.HearingType.HearingType" />
	<wx:GridColumn id="NAME" runat="server" Bind="PlanHearing.Name" />
	<wx:GridColumn id="LOCATION" runat="server" Bind="PlanHearing.Location" />
	<wx:GridColumn id="SCHDTTM" runat="server" Bind="PlanHearing.ScheduleDateTime" />
	<wx:GridColumn id="STARTDTTM" runat="server" Bind="PlanHearing.StartDateTime" />
	<wx:GridColumn id="COMPDTTM" runat="server" Bind="PlanHearing.CompleteDateTime" />
	<wx:GridColumn id="RESULTDESC" runat="server" Bind="PlanHearing.HearingResult.Code" />
</wx:Grid>

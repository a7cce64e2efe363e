<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.HearingLookup" %>
<wx:SearchGridLayout id="SearchGridLayout1" runat="server">
	<wx:NavigationBar id="NavigationBar1" runat="server">
		<wx:MenuCommand id="mcmdSchedule" runat="server" Text="Reschedule" OnClick="OpenScheduleDateTimeWindow" />
		<wx:MenuCommand id="mcmdLocation" runat="server" Text="Change Location" OnClick="OpenScheduleLocationWindow" />
		<wx:MenuCommand id="mcmdRecordResults" runat="server" Text="Record Results" OnClick="OnRecordResults" />
		<wx:MenuCommand id="mcmdAddAttendee" runat="server" Text="Add Attendee" OnClick="OnAddNewAttendee" />
		<wx:MenuCommand id="mcmdRemoveAttendees" runat="server" Text="Remove Attendees" OnClick="OnRemoveAttendees" />
		<wx:MenuCommand id="mcmdDelete" runat="server" Text="Delete" OnClick="OnDeleteHearings" />
	</wx:NavigationBar>
	<wx:GroupBox id="GroupBox1" runat="server" Text="Search">
		<wx:EditBox id="ebHearingKey" runat="server" Bind="PlanHearing.PlanHearingKey" />
		<wx:EditBox id="ebName" runat="server" Bind="PlanHearing.Name" />
		<wx:EditBox id="ebLocation" runat="server" Bind="PlanHearing.Location" />
		<wx:EditBox id="ebScheduleOn" runat="server" Bind="PlanHearing.ScheduleDateTime" DataType="Date" />
		<wx:EditBox id="ebDocketNum" runat="server" Bind="PlanHearing.DocketNumber" />
		<wx:EditBox id="ebHearingType" runat="server" Bind="PlanHearing.HearingType.HearingType" OnPopup="OnHearingTypePopup" />
		<wx:EditBox id="ebApplicationType" runat="server" Bind="PlanHearing.Application.ApplicationType.ApplicationType" />
		<wx:EditBox id="ebApplicationNum" runat="server" Bind="PlanHearing.Application.ApplicationNumber" />
		<wx:EditBox id="ebResult" runat="server" Bind="PlanHearing.HearingResult.Code" />
		<wx:Button id="btnClearResult" runat="server" Text="Clear Result" OnClick="OnSelect" />
		<wx:CheckBox id="cbNoResult" runat="server" Text="No Result" OnChange="OnResultChange" />
	</wx:GroupBox>
	<wx:Grid id="gdHearingList" runat="server" ZoomMoniker="Welririx.CDR.Planning.HearingInfoViewerApplet">
		<wx:GridColumn id="gcKey" runat="server" Bind="PlanHearing.PlanHearingKey" Key="true" />
		<wx:GridColumn id="gcHearingType" runat="server" Bind="PlanHearing.HearingType.HearingType" />
		<wx:GridColumn id="gcName" runat="server" Bind="PlanHearing.Name" />
		<wx:GridColumn id="gcLocation" runat="server" Bind="PlanHearing.Location" />
		<wx:GridColumn id="gcSchedule" runat="server" Bind="PlanHearing.ScheduleDateTime" />
		<wx:GridColumn id="gcApplication" runat="server" Bind="PlanHearing.Application.ApplicationNumber" />
		<wx:GridColumn id="gcResult" runat="server" Bind="PlanHearing.HearingResult.Code" />
		<wx:GridColumn id="gcCompleteDate" runat="server" Bind="PlanHearing.CompleteDateTime" />
	</wx:Grid>
</wx:SearchGridLayout>

<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.HearingListforResults" %>
<wx:SearchGridLayout id="SearchGridLayout1" runat="server">
	<wx:NavigationBar id="NavigationBar1" runat="server">
		<wx:MenuCommand id="mcmdRecordResult" runat="server" Text="Record Result" OnClick="OnRecordResult" />
		<wx:MenuCommand id="mcmdDelete" runat="server" Text="Delete" OnClick="OnDeleteHearings" />
	</wx:NavigationBar>
	<wx:GroupBox id="GroupBox1" runat="server" Text="Search">
		<wx:EditBox id="ebHearingKey" runat="server" Bind="PlanHearing.PlanHearingKey" />
		<wx:EditBox id="ebName" runat="server" Bind="PlanHearing.Name" />
		<wx:EditBox id="ebLocation" runat="server" Bind="PlanHearing.Location" />
		<wx:EditBox id="ebScheduleOn" runat="server" Bind="PlanHearing.ScheduleDateTime" DataType="Date" />
		<wx:EditBox id="ebDocketNum" runat="server" Bind="PlanHearing.DocketNumber" />
		<wx:EditBox id="ebHearingType" runat="server" Bind="PlanHearing.HearingType" OnPopup="OnHearingTypePopup" />
		<wx:EditBox id="ebApplicationType" runat="server" Bind="PlanHearing.Application.ApplicationType.ApplicationType" />
		<wx:EditBox id="ebApplicationNum" runat="server" Bind="PlanHearing.Application.ApplicationNumber" />
		<wx:EditBox id="ebGroupName" runat="server" Bind="PlanHearing.Application.ApplicationGroup.ApplicationGroupName" OnPopup="OnGroupNamePopup" />
		<wx:EditBox id="ebResult" runat="server" Bind="PlanHearing.HearingResult.Code" />
		<wx:CheckBox id="cbNoResult" runat="server" Text="No Result" />
	</wx:GroupBox>
	<wx:Grid id="gdHearingList" runat="server" ZoomMoniker="Welririx.CDR.Planning.HearingInfoViewerApplet">
		<wx:GridColumn id="gridColumn1" runat="server" Bind="PlanHearing.PlanHearingKey" Key="true" />
		<wx:GridColumn id="gcHearingType" runat="server" Bind="PlanHearing.HearingType.HearingType" />
		<wx:GridColumn id="gcName" runat="server" Bind="PlanHearing.Name" />
		<wx:GridColumn id="gcSchedule" runat="server" Bind="PlanHearing.ScheduleDateTime" />
		<wx:GridColumn id="gcApplication" runat="server" Bind="PlanHearing.Application.ApplicationNumber" />
		<wx:GridColumn id="gcResult" runat="server" Bind="PlanHearing.HearingResult.Code" />
	</wx:Grid>
</wx:SearchGridLayout>

<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.CreateHearing" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="button1" runat="server" Text="Save" OnClick="OnSaveHearing" />
	<wx:Button id="button2" runat="server" Text="Close" OnClick="OnCloseHearing" />
	<wx:Button id="btnSOP" runat="server" Text="SOP" OnClick="OpenSOPWindow" />
</wx:NavigationBar>
<wx:GroupBox id="GroupBox2" runat="server" Text="Hearing">
	<wx:EditBox id="ebAPNumber" runat="server" Bind="PlanHearing.Application.ApplicationNumber" />
	<wx:DropDownBox id="ddbHearingType" runat="server" Bind="PlanHearing.HearingType.HearingTypeKey" OnChange="OnHearingTypeChange" Visible="false" />
	<wx:EditBox id="ebHearingType" runat="server" Bind="PlanHearing.HearingType.HearingType" Visible="false" />
	<wx:EditBox id="ebName" runat="server" Bind="PlanHearing.Name" Required="true" />
	<wx:EditBox id="ebLocation" runat="server" Bind="PlanHearing.Location" Required="true" />
	<wx:EditBox id="ebScheduleOn" runat="server" Bind="PlanHearing.ScheduleDateTime" DataType="DateTime" Required="true" />
	<wx:EditBox id="ebDocketNumber" runat="server" Bind="PlanHearing.DocketNumber" />
	<wx:EditBox id="ebComments" runat="server" Bind="PlanHearing.Comments" />
</wx:GroupBox>
<wx:Grid id="gdAttendee" runat="server" Bind="PlanHearing.HearingAttendees" OnRowDelete="OnDeleteAttendee">
	<wx:GridColumn id="gridColumn1" runat="server" Bind="PlanHearingAttendee.PlanHearingAttendeeKey" Key="true" HideAlways="true" />
	<wx:GridColumn id="gcAttendeeName" runat="server" Bind="PlanHearingAttendee.Name" />
	<wx:GridColumn id="gcAttendeeTitle" runat="server" Bind="PlanHearingAttendee.Title" />
</wx:Grid>
<wx:Grid id="gdLog" runat="server" Bind="PlanHearingLog" OnRowAdd="OnLogAdd" OnRowChange="OnLogChange" OnRowDelete="OnDeleteLog">
	<wx:GridColumn id="gcLogKey" runat="server" Bind="PlanHearingLog.HearingLogKey" Key="true" HideAlways="true" />
	<wx:GridColumn id="gcLogType" runat="server" Bind="PlanHearingLog.LogType" />
	<wx:GridColumn id="gcLogDate" runat="server" Bind="PlanHearingLog.LogDateTime" />
	<wx:GridColumn id="gcLogBy" runat="server" Bind="PlanHearingLog.LoggedBy" />
	<wx:GridColumn id="gcComments" runat="server" Bind="PlanHearingLog.Comments" />
</wx:Grid>

<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.HearingResults" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="button1" runat="server" Text="Save" OnClick="OnSaveRecording" />
	<wx:Button id="button2" runat="server" Text="Close" OnClick="OnCloseRecording" />
</wx:NavigationBar>
<wx:GroupBox id="GroupBox1" runat="server" Text="Hearing">
	<wx:EditBox id="ebDocketNumber" runat="server" Bind="PlanHearing.DocketNumber" />
	<wx:EditBox id="ebHearingType" runat="server" Bind="PlanHearing.HearingType.HearingType" />
	<wx:EditBox id="ebPlanningNumber" runat="server" Bind="PlanHearing.Application.ApplicationNumber" />
	<wx:EditBox id="ebStartOn" runat="server" Bind="PlanHearing.StartDateTime" DataType="DateTime" />
	<wx:EditBox id="ebCompleteOn" runat="server" Bind="PlanHearing.CompleteDateTime" DataType="DateTime" />
	<wx:EditBox id="ebRecordBy" runat="server" Bind="PlanHearing.RecordedByName" />
	<wx:EditBox id="ebResult" runat="server" Bind="PlanHearing.HearingResult.Code" OnPopup="OnResultCodePopup" />
	<wx:EditBox id="ebResultNotes" runat="server" Bind="PlanHearing.ResultNotes" />
</wx:GroupBox>
<wx:Grid id="gdLog" runat="server" Bind="PlanHearingLog">
	<wx:GridColumn id="gcLogKey" runat="server" Bind="PlanHearingLog.HearingLogKey" Key="true" HideAlways="true" />
	<wx:GridColumn id="gcLogType" runat="server" Bind="PlanHearingLog.LogType" />
	<wx:GridColumn id="gcLogDate" runat="server" Bind="PlanHearingLog.LogDateTime" />
	<wx:GridColumn id="gcLogBy" runat="server" Bind="PlanHearingLog.LoggedBy" />
</wx:Grid>

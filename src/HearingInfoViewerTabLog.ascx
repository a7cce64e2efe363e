<%@ Control Language="c#" %>
<wx:Grid id="gdLog" runat="server" Bind="PlanHearing.HearingLogs" OnRowAdd="OnLogAdd" OnRowChange="OnLogChange">
	<wx:GridColumn id="gcLogKey" runat="server" Bind="PlanHearingLog.HearingLogKey" Key="true" HideAlways="true" />
	<wx:GridColumn id="gcLogType" runat="server" Bind="PlanHearingLog.LogType" />
	<wx:GridColumn id="gcLogDate" runat="server" Bind="PlanHearingLog.LogDateTime" />
	<wx:GridColumn id="gcLogBy" runat="server" Bind="PlanHearingLog.LoggedBy" />
	<wx:GridColumn id="gcComments" runat="server" Bind="PlanHearingLog.Comments" />
</wx:Grid>

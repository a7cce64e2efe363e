<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingDetailLog" %>
<wx:GroupBox id="GroupBox1" runat="server" Text="Detail">
	<wx:EditBox id="ebDescription" runat="server" Bind="Detail.Description" />
</wx:GroupBox>
<wx:Grid id="gDetailsLog" runat="server" Bind="DetailLog">
	<wx:GridColumn id="gridColumn1" runat="server" Bind="HearingDetailLog.ChangedOn" />
	<wx:GridColumn id="gridColumn2" runat="server" Bind="HearingDetailLog.ChangedBy" />
	<wx:GridColumn id="gridColumn3" runat="server" Bind="HearingDetailLog.Description" />
</wx:Grid>

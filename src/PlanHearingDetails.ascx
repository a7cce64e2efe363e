<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingDetailsViewer" %>
<wx:Grid id="gridHearingDetails" runat="server" Bind="PlanHearing.Details" OnRowAdd="OnAddHearingDetail" ZoomMoniker="Welririx.CDR.Planning.PlanHearingViewerDetailApplet">
	<wx:GridColumn id="gcKey" runat="server" Bind="HearingDetail.HearingDetailKey" Key="true" />
	<wx:GridColumn id="gridColumn1" runat="server" Bind="HearingDetail.HearingDetailType.Description" />
	<wx:GridColumn id="gcComments" runat="server" Bind="HearingDetail.Comments" />
</wx:Grid>

<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingApplicationDetails" %>
<wx:Grid id="gridApplicationDetails" runat="server" Bind="PlanHearing.Application.ApplicationDetails" OnRowAdd="OnAddDetail">
	<wx:GridColumn id="gcKey" runat="server" Bind="ApplicationDetail.ApplicationDetailKey" Key="true" />
	<wx:GridColumn id="gridColumn1" runat="server" Bind="ApplicationDetail.ApplicationDetailType.Description" />
	<wx:GridColumn id="gcComments" runat="server" Bind="ApplicationDetail.Comments" />
</wx:Grid>

<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingDetailsPopup" %>
<wx:NavigationBar id="PageNavBar" runat="server">
	<wx:Button id="NavBarSelectButton" runat="server" Text="Select" OnClick="OnGridSelected" />
</wx:NavigationBar>
<wx:Grid id="HearingDetailTypeGrid" runat="server" OnRowSelected="OnRowSelected">
	<wx:GridColumn id="gridColumn1" runat="server" Bind="HearingDetailType.HearingDetailTypeKey" Key="true" HideAlways="true" />
	<wx:GridColumn id="gridColumn2" runat="server" Bind="HearingDetailType.Description" />
	<wx:GridColumn id="intName" runat="server" Bind="HearingDetailType.AddOnConditionFormula.HandlerDisplayName" />
	<wx:GridColumn id="gridColumn3" runat="server" Bind="HearingDetailType.DisplayOrder" />
	<wx:GridColumn id="gridColumn4" runat="server" Bind="HearingDetailType.PagePath" HideAlways="true" />
	<wx:GridColumn id="gridColumn5" runat="server" Bind="HearingDetailType.ClassName" HideAlways="true" />
</wx:Grid>

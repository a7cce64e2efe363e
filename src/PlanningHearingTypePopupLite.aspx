<%@ Page Language="c#" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSelect" runat="server" Text="Select" OnClick="OnSelectLite" />
	<wx:Button id="btnCancel" runat="server" Text="Cancel" OnClick="OnValidate" />
</wx:NavigationBar>
<wx:Grid id="gdSearch" runat="server" Bind="PlanHearingTypeCollection">
	<wx:GridColumn id="gridColumn1" runat="server" Bind="PlanHearingType.HearingTypeKey" Key="true" />
	<wx:GridColumn id="gcHearingType" runat="server" Bind="PlanHearingType.HearingType" />
	<wx:GridColumn id="gcDescription" runat="server" Bind="PlanHearingType.Description" />
</wx:Grid>

<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.PlanningHearingTypePopup" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSelect" runat="server" Text="Select" OnClick="OnSelect" />
	<wx:Button id="btnCancel" runat="server" Text="Cancel" OnClick="OnValidate" />
</wx:NavigationBar>
<wx:GroupBox id="GroupBox1" runat="server" Text="Search">
	<wx:EditBox id="ebHearingType" runat="server" Bind="PlanHearingType.HearingType" />
	<wx:CheckBox id="ckEffectiveOnly" runat="server" Text="Effective Only" Checked="true" />
	<wx:Button id="btnSearch" runat="server" Text="Search" OnClick="PerformSearch" />
	<wx:Button id="btnClear" runat="server" Text="Clear" OnClick="OnClear" />
</wx:GroupBox>
<wx:Grid id="gdSearch" runat="server">
	<wx:GridColumn id="gridColumn1" runat="server" Bind="PlanHearingType.HearingTypeKey" Key="true" />
	<wx:GridColumn id="gcApplicationType" runat="server" Bind="PlanHearingType.ApplicationType" HideAlways="true" />
	<wx:GridColumn id="gcHearingType" runat="server" Bind="PlanHearingType.HearingType" />
	<wx:GridColumn id="gcDescription" runat="server" Bind="PlanHearingType.Description" />
	<wx:GridColumn id="gcEffectiveDate" runat="server" Bind="PlanHearingType.EffectiveDate" />
	<wx:GridColumn id="gcExpireDate" runat="server" Bind="PlanHearingType.ExpireDate" />
</wx:Grid>

<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingViewerDetail" %>
<wx:NavigationBar id="nbDetail" runat="server">
	<wx:Button id="btPrevious" runat="server" Text="Previous" OnClick="OnPreviousRecord" />
	<wx:Button id="btNext" runat="server" Text="Next" OnClick="OnNextRecord" />
	<wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnSave" />
	<wx:Button id="btnSaveClose" runat="server" Text="Save &amp; Close" OnClick="OnClickSaveAndClose" />
</wx:NavigationBar>
<wx:TabPane id="tpViewerDetail" runat="server" CurrentTab="tbDetail">
	<wx:TabPage id="tbDetail" runat="server" Text="Detail" Method="Rule_swpDetails" />
	<wx:TabPage id="tbComment" runat="server" Text="Comments" Method="OnSelectComments" />
</wx:TabPane>

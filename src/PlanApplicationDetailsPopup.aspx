<%@ Page Language="c#" %>
<wx:NavigationBar id="PageNavBar" runat="server">
	<wx:Button id="NavBarSelectButton" runat="server" Text="Select" OnClick="OnGridSelected" />
	<wx:Button id="btnCancel" runat="server" Text="Cancel" OnClick="OnCancel" />
</wx:NavigationBar>
<wx:Grid id="ApplicationDetailTypeGrid" runat="server" OnRowSelected="OnRowSelected">
	<wx:GridColumn id="gcKey" runat="server" Bind="ApplicationDetailType.ApplicationDetailTypeKey" Key="true" HideAlways="true" />
	<wx:GridColumn id="gcDescription" runat="server" Bind="ApplicationDetailType.Description" />
	<wx:GridColumn id="gcClassName" runat="server" Bind="ApplicationDetailType.ClassName" HideAlways="true" />
</wx:Grid>

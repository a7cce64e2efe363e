<%@ Page Language="c#" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSelect" runat="server" Text="Select" OnClick="OnSelect" />
	<wx:Button id="btnCancel" runat="server" Text="Cancel" OnClick="OnCancel" />
</wx:NavigationBar>
<wx:Grid id="gdApplicationGroup" runat="server">
	<wx:GridColumn id="gcKey" runat="server" Bind="ApplicationGroup.ApplicationGroupKey" Key="true" />
	<wx:GridColumn id="gcName" runat="server" Bind="ApplicationGroup.ApplicationGroupName" />
</wx:Grid>

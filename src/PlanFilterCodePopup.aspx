<%@ Page Language="c#" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSelect" runat="server" Text="Select" OnClick="OnSelect" />
	<wx:Button id="btnCancel" runat="server" Text="Cancel" OnClick="OnCancel" />
</wx:NavigationBar>
<wx:EditBox id="ebCode" runat="server" />
<wx:Button id="btnSearch" runat="server" Text="Search" OnClick="OnSearch" />
<wx:Grid id="gdFilterCode" runat="server">
	<wx:GridColumn id="gcCode" runat="server" Bind="FilterCode.Code" Key="true" />
	<wx:GridColumn id="gcDescription" runat="server" Bind="FilterCode.Description" />
</wx:Grid>

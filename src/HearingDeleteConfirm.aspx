<%@ Page Language="c#" %>
<wx:NavigationBar id="NavigationBar1" runat="server" Text="Delete the selected hearings with their attendees, logs and details?">
	<wx:Button id="btnOK" runat="server" Text="OK" OnClick="OnDeleteConfirmOK" />
	<wx:Button id="btnCancel" runat="server" Text="Cancel" OnClick="OnDeleteConfirmCancel" />
</wx:NavigationBar>

<%@ Page Language="c#" %>
<wx:EditBox id="ebHearingLocation" runat="server" Required="true" />
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnScheduleLocationSave" />
	<wx:Button id="btnClose" runat="server" Text="Close" OnClick="ClosePopupNoAction" />
</wx:NavigationBar>

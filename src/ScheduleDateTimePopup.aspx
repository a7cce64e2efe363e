<%@ Page Language="c#" %>
<wx:EditBox id="ebScheduleDateTime" runat="server" DataType="DateTime" Required="true" />
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnScheduleDateTimeSave" />
	<wx:Button id="btnClose" runat="server" Text="Close" OnClick="ClosePopupNoAction" />
</wx:NavigationBar>

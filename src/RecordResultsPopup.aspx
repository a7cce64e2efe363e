<%@ Page Language="c#" %>
<wx:EditBox id="ebResult" runat="server" Required="true" />
<wx:EditBox id="ebResultDate" runat="server" DataType="Date" Required="true" />
<wx:EditBox id="ebRecordBy" runat="server" />
<wx:EditBox id="ebResultNotes" runat="server" />
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnRecordResultsSave" />
	<wx:Button id="btnClose" runat="server" Text="Close" OnClick="ClosePopupNoAction" />
</wx:NavigationBar>

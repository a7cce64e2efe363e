<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.HearingInfoViewer" %>
<wx:NavigationBar id="nbHearing" runat="server">
	<wx:Button id="btPrevious" runat="server" Text="Previous" OnClick="OnPreviousRecord" />
	<wx:Button id="btNext" runat="server" Text="Next" OnClick="OnNextRecord" />
	<wx:Button id="btEdit" runat="server" Text="Edit" OnClick="OnEdit" />
	<wx:Button id="btSave" runat="server" Text="Save" OnClick="OnSaveRecord" />
	<wx:Button id="btnSOP" runat="server" Text="SOP" OnClick="OpenSOPWindow" />
	<wx:Button id="btReports" runat="server" Text="Reports" />
	<wx:Button id="btClose" runat="server" Text="Close" OnClick="OnCloseHearing" />
</wx:NavigationBar>
<wx:TabPane id="tpHearingInfo" runat="server" CurrentTab="tabPage1">
	<wx:TabPage id="tabPage1" runat="server" Text="Information" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpInformation" />
	<wx:TabPage id="tabPage2" runat="server" Text="Results" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpResults" />
	<wx:TabPage id="tabPage3" runat="server" Text="Attendees" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpAttendees" />
	<wx:TabPage id="tabPage4" runat="server" Text="Log" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpLog" />
	<wx:TabPage id="tabPage5" runat="server" Text="Attachments" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpAttachments" />
	<wx:TabPage id="tpgHearingDetailsPage" runat="server" Text="Hearing Details" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpHearingDetails" />
	<wx:TabPage id="tpgApplDetailsPage" runat="server" Text="Application Details" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpApplicationDetails" />
	<wx:TabPage id="tabPageHidden" runat="server" Text="Hearing" Moniker="Welririx.CDR.Planning.HearingInfoViewerApplet" Method="Rule_swpPermission" />
</wx:TabPane>

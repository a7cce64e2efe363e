<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.PlanningHearingLogGridUpdate" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnSaveLog" runat="server" Text="Save" OnClick="OnClickSaveEventLog" />
	<wx:Button id="btnCloseLog" runat="server" Text="Close" OnClick="OnCloseLogGrid" />
</wx:NavigationBar>
<wx:GroupBox id="GroupBox1" runat="server" Text="Log">
	<wx:EditBox id="ebLogType" runat="server" Bind="Log.LogType" Required="true" />
	<wx:EditBox id="ebLogFromDate" runat="server" Bind="Log.LogDateTime" DataType="DateTime" Required="true" />
	<wx:EditBox id="ebStartedBy" runat="server" Bind="Log.LoggedBy" />
	<wx:HTMLComments id="HTMLComments1" runat="server" Bind="Log.Comments" />
</wx:GroupBox>

<%@ Page Language="c#" %>
<wx:GroupBox id="GroupBox1" runat="server" Text="Application">
	<wx:EditBox id="ebApplicationNumber" runat="server" Bind="PlanningApplication.ApplicationNumber" />
	<wx:EditBox id="ebApplicationType" runat="server" Bind="PlanningApplication.ApplicationType.ApplicationType" />
	<wx:EditBox id="ebStatus" runat="server" Bind="PlanningApplication.PlanApplicationStatus.Description" />
</wx:GroupBox>
<wx:UserControlContainer id="uccHearings" runat="server" />
<wx:Button id="btnClose" runat="server" Text="Close" OnClick="OnClose" />

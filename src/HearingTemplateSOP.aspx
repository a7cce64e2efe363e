<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.HearingTemplateSOP" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="btnCloseSOP" runat="server" Text="Close" OnClick="OnCloseSOP" />
</wx:NavigationBar>
<wx:GroupBox id="GroupBox1" runat="server" Text="Standard Operation Procedures">
	<wx:HTMLComments id="htmlSOP" runat="server" Bind="PlanHearing.HearingType.StandardOperationProcedure" />
</wx:GroupBox>

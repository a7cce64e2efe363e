<%@ Page Language="c#" Inherits="Welririx.CDR.Planning.HearingAttendee" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="button1" runat="server" Text="Save" OnClick="OnSaveAttendee" />
	<wx:Button id="button2" runat="server" Text="Close" OnClick="OnCloseAttendee" />
</wx:NavigationBar>
<wx:GroupBox id="GroupBox1" runat="server" Text="Attendee">
	<wx:EditBox id="ebAttendeeName" runat="server" Bind="PlanHearingAttendee.Name" Required="true" />
	<wx:EditBox id="ebAttendeeTitle" runat="server" Bind="PlanHearingAttendee.Title" />
	<wx:HTMLComments id="htmlAttndComments" runat="server" Bind="PlanHearingAttendee.Comments" />
</wx:GroupBox>

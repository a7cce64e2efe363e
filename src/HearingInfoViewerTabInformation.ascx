<%@ Control Language="c#" %>
<wx:EditBox id="ebApplicationNumber" runat="server" Bind="PlanHearing.Application.ApplicationNumber" />
<wx:Button id="btnApplicationViewer" runat="server" Text="Application" OnClick="OnApplicationViewer" />
<wx:EditBox id="ebHearingType" runat="server" Bind="PlanHearing.HearingType.HearingType" />
<wx:EditBox id="ebName" runat="server" Bind="PlanHearing.Name" Required="true" />
<wx:EditBox id="ebLocation" runat="server" Bind="PlanHearing.Location" Required="true" />
<wx:EditBox id="ebScheduleOn" runat="server" Bind="PlanHearing.ScheduleDateTime" DataType="DateTime" Required="true" />
<wx:EditBox id="ebDocketNumber" runat="server" Bind="PlanHearing.DocketNumber" />
<wx:EditBox id="ebComments" runat="server" Bind="PlanHearing.Comments" />
<wx:Button id="btnSaveInformation" runat="server" Text="Save" OnClick="ProcessHearing" />

<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingViewerDetailsTab" %>
<wx:EditBox id="ebDetailType" runat="server" Bind="HearingDetail.HearingDetailType.Description" />
<wx:EditBox id="ebDescription" runat="server" Bind="HearingDetail.Description" Required="true" />
<wx:UserControlContainer id="UserControlUcc" runat="server" />

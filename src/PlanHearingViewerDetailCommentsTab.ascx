<%@ Control Language="c#" Inherits="Welririx.CDR.Planning.PlanHearingViewerDetailCommentsTab" %>
<wx:HTMLComments id="hcComments" runat="server" Bind="HearingDetail.Comments" />

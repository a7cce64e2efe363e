<%@ Control Language="c#" %>
<wx:EditBox id="ebStartOn" runat="server" Bind="PlanHearing.StartDateTime" DataType="DateTime" />
<wx:EditBox id="ebCompleteOn" runat="server" Bind="PlanHearing.CompleteDateTime" DataType="DateTime" OnChange="OnResultTextCompDtChange" />
<wx:EditBox id="ebRecordBy" runat="server" Bind="PlanHearing.RecordedByName" />
<wx:EditBox id="ebResult" runat="server" Bind="PlanHearing.HearingResult.Code" OnChange="OnResultTextCompDtChange" OnPopup="OnResultCodePopup" />
<wx:HTMLComments id="HTMLCommentsResultNotes" runat="server" Bind="PlanHearing.ResultNotes" />

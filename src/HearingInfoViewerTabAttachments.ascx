<%@ Control Language="c#" %>
<wx:AttachmentsCtl id="AttachmentsCtl1" runat="server" />

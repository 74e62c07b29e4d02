<%@ Page Language="C#" AutoEventWireup="true" Inherits="BraraRia.N_MAIL.MailViewPage" %>
<%-- Stand-in for the platform's mail viewer: one mail of AFFAIR, by its AFID. --%>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>邮件</title>
<%-- The link a mail's text gives to its business page (相关业务功能) opens the page of the site it names. --%>
<script type="text/javascript">function GT_showModalDialog(title, url) { window.open('<%= ResolveUrl("~/") %>' + url); }</script>
</head>
<body>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>发件人</th><td id="mailFrom"><asp:Literal ID="litFrom" runat="server" /></td></tr>
<tr><th>时间</th><td id="mailTime"><asp:Literal ID="litTime" runat="server" /></td></tr>
<tr><th>收件人</th><td id="mailTo"><asp:Literal ID="litTo" runat="server" /></td></tr>
<tr><th>抄送</th><td id="mailCopy"><asp:Literal ID="litCopy" runat="server" /></td></tr>
<tr><th>主题</th><td id="mailTitle"><asp:Literal ID="litTitle" runat="server" /></td></tr>
</table>
<div id="mailContent"><asp:Literal ID="litContent" runat="server" /></div>
<p><input type="button" value="关闭" onclick="window.close();" /></p>
</body>
</html>

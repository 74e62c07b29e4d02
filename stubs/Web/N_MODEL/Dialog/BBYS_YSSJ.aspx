<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="BraraRia.N_MODEL.Dialog.BBYS_YSSJ" %>
<%-- Stand-in for the platform's report style window (按复制内容导入): the rows copied from a sheet are pasted under the layout's header and saved back to the page that opened it. --%>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><asp:Literal ID="litTitle" runat="server" /></title></head>
<body>
<form runat="server">
<h3><asp:Literal ID="litFormTitle" runat="server" /></h3>
<table border="1" cellspacing="0" cellpadding="3"><tr><asp:Literal ID="litHeader" runat="server" /></tr></table>
<p>粘贴复制的内容（每行一条，各列以制表符分隔，依上表列序）：</p>
<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="15" Columns="100" />
<p><asp:Button ID="btnSave" runat="server" Text="保存" /> <input type="button" value="关闭" onclick="window.close();" /></p>
<asp:Literal ID="litMessage" runat="server" />
</form>
</body>
</html>

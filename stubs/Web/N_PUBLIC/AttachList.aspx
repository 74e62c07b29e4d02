<%@ Page Language="C#" AutoEventWireup="true" Inherits="BraraRia.N_MODEL.Dialog.AttachListPage" %>
<%-- Stand-in for the platform's attachment window: the files of a document group, added, downloaded and deleted here. --%>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>附件</title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Literal ID="litMessage" runat="server" />
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>文件名</th><th>大小</th><th>上传人</th><th>上传时间</th><th></th></tr>
<asp:Literal ID="litRows" runat="server" />
</table>
<p><asp:FileUpload ID="fupFile" runat="server" /> <asp:Button ID="btnUpload" runat="server" Text="上传" />
<input type="button" value="关闭" onclick="window.close();" /></p>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="BraraRia.N_PUBLIC.SelectStaffPage" %>
<%-- Stand-in for the platform's staff picker: lists RSRYJBXX, a click writes the person into the opener's fields. --%>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择人员</title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtFilter" runat="server" /> <asp:Button ID="btnFind" runat="server" Text="查询" />
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>工号</th><th>姓名</th><th>部门</th></tr>
<asp:Literal ID="litRows" runat="server" />
</table>
</form>
</body>
</html>

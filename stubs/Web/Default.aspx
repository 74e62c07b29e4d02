<%@ Page Language="C#" AutoEventWireup="true" Inherits="BraraRia.Host.StartPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Modules</title></head>
<body>
<p>Signed in as <asp:Literal ID="litUser" runat="server" /> (<a href="Login.aspx">change user</a>)</p>
<asp:Literal ID="litModules" runat="server" />
</body>
</html>

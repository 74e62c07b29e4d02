<%@ Page Language="C#" AutoEventWireup="true" Inherits="BraraRia.Host.LoginPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Sign in</title></head>
<body>
<h2>Sign in</h2>
<p>Choose a user:</p>
<form method="post">
<ul>
<asp:Literal ID="litUsers" runat="server" />
</ul>
</form>
</body>
</html>

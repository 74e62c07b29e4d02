<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostQueryPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CostQueryPage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>CostQueryPage</title>
</head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

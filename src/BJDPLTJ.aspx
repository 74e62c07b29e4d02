<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BatchPriceAdjustPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.BatchPriceAdjustPage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>BJDPLTJ</title>
</head>
<body>
<form id="form1" runat="server">
    <table>
        <tr><td>报价单ID</td><td><gt:gtTextBox ID="txtBJDID" runat="server" /></td></tr>
    </table>
</form>
</body>
</html>

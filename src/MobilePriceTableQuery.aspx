<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BSVC_XLXSBJ.cs" Inherits="BraraRia.CableSalesQuote.MobilePriceTableQuery" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>MobilePriceTableQuery</title>
</head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LeadInBidData.aspx.cs" Inherits="BraraRia.CableSalesQuote.QuoteQuickEntryHelp" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>LeadInBidData</title>
</head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

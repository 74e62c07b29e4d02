<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="XLXSBJ_AFZNRDR.aspx.cs" Inherits="BraraRia.CableSalesQuote.QuoteCopyImportPage" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>XLXSBJ_AFZNRDR</title>
</head>
<body>
<form id="form1" runat="server">
    <asp:Button ID="btnSubmit" runat="server" Text="btnSubmit" OnClick="btnSubmit_Click" />
    <asp:HiddenField ID="hdnTableData" runat="server" />
</form>
</body>
</html>

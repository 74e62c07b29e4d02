<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="H5XLXSJBGCJMX.aspx.cs" Inherits="BraraRia.CableSalesQuote.H5XLXSJBGCJMX" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>H5XLXSJBGCJMX</title>
</head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_XLXSBJD_JG7JFB.cs" Inherits="BraraRia.CableSalesQuote.H5XLXSJBGSX" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>H5XLXSJBGSX</title>
</head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="H5XLXSJBGCJ.aspx.cs" Inherits="BraraRia.CableSalesQuote.H5XLXSJBGCJ" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>H5XLXSJBGCJ</title>
</head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>

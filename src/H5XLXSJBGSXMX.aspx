<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="H5XLXSJBGSXMX.aspx.cs" Inherits="BraraRia.CableSalesQuote.H5CablePriceQueryPage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title></title>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:HiddenField ID="txtGH" runat="server" />
</form>
</body>
</html>

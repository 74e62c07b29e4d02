<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BatchPriceAdjustPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.BatchPriceAdjustPage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>批量调价</title>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td>报价单ID</td><td><gt:gtTextBox ID="txtBJDID" runat="server" /></td></tr>
    </table>
</form>
</body>
</html>

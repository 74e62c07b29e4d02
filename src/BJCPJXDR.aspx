<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BJCPJXDR.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteImportPage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>线缆报价深度解析导入</title>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td>报价单ID</td><td><gt:gtTextBox ID="txtBJDID" runat="server" /></td></tr>
        <tr><td></td><td><gt:gtTextBox ID="txtBJU059" runat="server" /></td></tr>
    </table>
</form>
</body>
</html>

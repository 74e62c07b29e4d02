<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostQueryPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CostQueryPage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>材料成本查询</title>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td>材料成本查询选项</td><td><gt:gtTextBox ID="CostOptionTextBox" runat="server" /></td></tr>
    </table>
</form>
</body>
</html>

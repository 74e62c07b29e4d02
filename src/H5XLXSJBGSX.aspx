<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="XLXSBJ_Entities.cs" Inherits="BraraRia.CableSalesQuote.H5XLXSJBGSX" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>线缆销售价格表查询(H5)</title>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:HiddenField ID="txtGH" runat="server" />
</form>
</body>
</html>

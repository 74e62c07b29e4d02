<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="XLXSBJ_AFZNRDR.aspx.cs" Inherits="BraraRia.CableSalesQuote.QuoteCopyImportPage" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <title>按复制内容导入报价产品</title>
</head>
<body>
<form id="form1" runat="server">
    <textarea id="txtPasteContent" rows="20" cols="100"></textarea>
    <asp:Button ID="btnSubmit" runat="server" Text="确定" OnClick="btnSubmit_Click" OnClientClick="return FillTableData();" />
    <asp:HiddenField ID="hdnTableData" runat="server" />
    <script type="text/javascript">
    // The pasted rows (copied cells: model, spec, voltage level, quantity, tab separated) go to hdnTableData as the JSON list of quote items.
    function FillTableData() {
        var lines = document.getElementById('txtPasteContent').value.split(/\r?\n/);
        var items = [];
        for (var i = 0; i < lines.length; i++) {
            if (lines[i].replace(/\s/g, '') === '') continue;
            var cells = lines[i].split('\t');
            items.push({ ModelId: (cells[0] || '').trim(), SpecId: (cells[1] || '').trim(), PriceLevelId: (cells[2] || '').trim(), QuoteQuantity: (cells[3] || '').trim() });
        }
        document.getElementById('hdnTableData').value = items.length > 0 ? JSON.stringify(items) : '';
        return true;
    }
    </script>
</form>
</body>
</html>

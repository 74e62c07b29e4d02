<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="QuotePasteImportPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.QuotePasteImportPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="SubmitButton" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ItemTable" runat="server">
    </asp:Table>
    <table id="myTable" runat="server">
        <tr runat="server"><td runat="server"><div id="divTitle"></div><textarea id="txtPaste" rows="20" cols="120"></textarea></td></tr>
    
    </table>
    <script type="text/javascript">
        // The rows pasted from a sheet (a line each, cells split by tabs, in the columns shown)
        // go to txttabledata as the import reads them: a record of the titles, then a record a
        // row named by the titles, its sequence number first (once the page's fields are there).
        window.addEventListener('load', function () {
            var field = function (id) { return document.querySelector('[id$="_' + id + '"]'); };
            var titles = field('txtTitle').value.split(',').filter(function (t) { return t !== ''; });
            document.getElementById('divTitle').innerHTML = titles.slice(1).join(' | ');
            if (field('txttabledata').value === '') field('txttabledata').value = '[]';
            document.getElementById('txtPaste').oninput = function () {
                var head = {}, data = [head], n = 0;
                titles.forEach(function (t, i) { head[i] = t; });
                this.value.split(/\r?\n/).forEach(function (line) {
                    if (line.trim() === '') return;
                    var cells = line.split('\t'), row = {};
                    row[titles[0]] = String(++n);
                    for (var i = 1; i < titles.length; i++) row[titles[i]] = (cells[i - 1] || '').trim();
                    data.push(row);
                });
                field('txttabledata').value = JSON.stringify(data);
            };
        });
    </script>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txttabledata" runat="server" />
    <asp:HiddenField ID="txtCols" runat="server" />
    <asp:HiddenField ID="txtTitle" runat="server" />
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="ModelQuotePage.aspx.cs" Inherits="BraraRia.CableSalesQuote.ModelQuotePage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh" runat="server" Text="" style="display:none" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJFLID" runat="server" Text="报价分类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJFLID" runat="server" OnSelectedIndexChanged="cbxBJFLID_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLXHID" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLXHID" runat="server" OnTextChanged="txtXLXHID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="trCPMLSpace" runat="server"><td runat="server"></td></tr>
        <tr id="trCPMLLine" runat="server"><td runat="server"><gt:gtLabel ID="lblCPML" runat="server" Text="--产品目录---" /></td></tr>
        <tr id="trCPML" runat="server"><td runat="server"><asp:LinkButton ID="lblDWZS" runat="server" Text="对外展示目录" OnClick="lblDWZS_Click" /> <asp:LinkButton ID="lblTJ" runat="server" Text="调价目录" OnClick="lblTJ_Click" /></td></tr>
        <tr id="trXHJDDZBSpace" runat="server"><td runat="server"></td></tr>
        <tr id="trXHJDDZBline" runat="server"><td runat="server"><gt:gtLabel ID="lblXHJDDZ" runat="server" Text="--型号加点对照表---" /></td></tr>
        <tr id="trXHJDDZB" runat="server"><td runat="server"><asp:LinkButton ID="lblXHJDDZB" runat="server" Text="型号加点对照表" OnClick="lblXHJDDZB_Click" /></td></tr>
        <tr id="trJGMLSpace" runat="server"><td runat="server"></td></tr>
        <tr id="trJGMLLine" runat="server"><td runat="server"><gt:gtLabel ID="lblJGB" runat="server" Text="--价格表---" /></td></tr>
        <tr id="trJGML" runat="server"><td runat="server"><asp:LinkButton ID="lblBJJGB" runat="server" Text="报价价格表" OnClick="lblBJJGB_Click" /> <gt:gtLabel ID="lblMH" runat="server" Text="：" /> <gt:gtComboBox ID="cbxBJJGB" runat="server" OnSelectedIndexChanged="cbxBJJGB_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr id="trJJYZ1Space" runat="server"><td runat="server"></td></tr>
        <tr id="trJJYZ1Line" runat="server"><td runat="server"><gt:gtLabel ID="lblJGBTJYZ" runat="server" Text="--价格表调价因子---" /></td></tr>
        <tr id="trJJYZ1" runat="server"><td runat="server"><asp:LinkButton ID="lblJJYZ01" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ02" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ03" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ04" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ05" runat="server" Text="" OnCommand="lblJJYZ_command" /></td></tr>
        <tr id="trJJYZ2Space" runat="server"><td runat="server"></td></tr>
        <tr id="trJJYZ2" runat="server"><td runat="server"><asp:LinkButton ID="lblJJYZ06" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ07" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ08" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ09" runat="server" Text="" OnCommand="lblJJYZ_command" /> <asp:LinkButton ID="lblJJYZ10" runat="server" Text="" OnCommand="lblJJYZ_command" /></td></tr>
        <tr id="trSYJGB1Space" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB1Line" runat="server"><td runat="server"><gt:gtLabel ID="lblSYJGB" runat="server" Text="--所依价格表---" /></td></tr>
        <tr id="trSYJGB1" runat="server"><td runat="server"><asp:LinkButton ID="lblSY01" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY02" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY03" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY04" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY05" runat="server" Text="" OnCommand="lblSY_command" /></td></tr>
        <tr id="trSYJGB2Space" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB2" runat="server"><td runat="server"><asp:LinkButton ID="lblSY06" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY07" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY08" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY09" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY10" runat="server" Text="" OnCommand="lblSY_command" /></td></tr>
        <tr id="trSYJGB3Space" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB3" runat="server"><td runat="server"><asp:LinkButton ID="lblSY11" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY12" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY13" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY14" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY15" runat="server" Text="" OnCommand="lblSY_command" /></td></tr>
        <tr id="trSYJGB4Space" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB4" runat="server"><td runat="server"><asp:LinkButton ID="lblSY16" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY17" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY18" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY19" runat="server" Text="" OnCommand="lblSY_command" /> <asp:LinkButton ID="lblSY20" runat="server" Text="" OnCommand="lblSY_command" /></td></tr>
        <tr id="trBJYZ1Space" runat="server"><td runat="server"></td></tr>
        <tr id="trBJYZ1Line" runat="server"><td runat="server"><gt:gtLabel ID="lblBJDTJYZ" runat="server" Text="--报价单调价因子---" /></td></tr>
        <tr id="trBJYZ1" runat="server"><td runat="server"><asp:LinkButton ID="lblBJYZ01" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ02" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ03" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ04" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ05" runat="server" Text="" OnCommand="lblBJYZ_command" /></td></tr>
        <tr id="trBJYZ2Space" runat="server"><td runat="server"></td></tr>
        <tr id="trBJYZ2" runat="server"><td runat="server"><asp:LinkButton ID="lblBJYZ06" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ07" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ08" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ09" runat="server" Text="" OnCommand="lblBJYZ_command" /> <asp:LinkButton ID="lblBJYZ10" runat="server" Text="" OnCommand="lblBJYZ_command" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>

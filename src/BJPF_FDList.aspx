<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJPF_FDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJPF_FDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnCalcByMaxLength" runat="server" Text="最大长度匹配" OnClick="btnCalcByMaxLength_Click" />
    <gt:gtToolButton ID="btnRecycleAllReels" runat="server" Text="回收所有盘具" OnClick="btnHSSYPJ_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMX_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSBJDMX_XLBZID" HeaderText="标准" Visible="False" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="BJMS" HeaderText="报价米数" />
            <asp:BoundField DataField="XLXSBJDMXFD_PJPPQK" HeaderText="盘具匹配情况" />
            <asp:BoundField DataField="XLXSBJDMXFD_XLFDYQ" HeaderText="分段要求" />
            <asp:BoundField DataField="XLXSBJDMXFD_XLWJ" HeaderText="线缆外径" />
            <asp:BoundField DataField="XLXSBJDMXFD_ZXWQBS" HeaderText="最小弯曲倍数" />
            <asp:BoundField DataField="XLXSBJDMXFD_PJZJE" HeaderText="盘费盘价总金额" />
            <asp:BoundField DataField="XLXSBJDMXFD_PJZPZ" HeaderText="盘费盘价总盘重" />
            <asp:BoundField DataField="XLXSBJDMXFD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDMXFD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>

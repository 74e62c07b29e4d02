<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true"
    CodeBehind="XLBJD_WBBJDANXXList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDANXXList" %>

<asp:content id="Searchbar" runat="server" contentplaceholderid="MasterSearchBar">
</asp:content>
<asp:content id="SmallToolbar" runat="server" contentplaceholderid="MasterSmallToolbar">
</asp:content>
<asp:content id="LargeToolbar" runat="server" contentplaceholderid="MasterLargeToolbar">
    <table id="tbl1" runat="server" width="100%" cellpadding="0" cellspacing="0" style="background-color: #B5D2F7;">
        <tr>
            <td align="left" >
                <gt:gtToolButton ID="btnZDYGZ" runat="server" ImageUrl="~/Public/Images/class.gif" Text="自定义规则" onclick="btnZDYGZ_Click"></gt:gtToolButton>
            </td>
        </tr>
    </table>
</asp:content>
<asp:content id="Content" runat="server" contentplaceholderid="MasterCenter">
        <gt:gtGridView ID="grdContentGrid" runat="server" Width="99%" 
            Height="100%" AutoGenerateColumns="False" 
            DataKeyNames="XLWBBJDANXX_ANLX,XLWBBJDANXX_ANXX" 
            OnRowDataBound="moduleGV_RowDataBound" 
            onpageindexchanging="moduleGV_PageIndexChanging">
            <Columns>
                <asp:CommandField ShowSelectButton="True">
                    <ItemStyle HorizontalAlign="Center" Width="10%" Wrap="False" />
                </asp:CommandField>
                <asp:TemplateField>
                    <HeaderTemplate>
                        <%# myPubCTL.GridViewMultiCheckBoxTitleRender(((TGridViewEx)((System.Web.UI.Control)Container).Parent.Parent))%>
                    </HeaderTemplate>
                    <ItemTemplate>
                        <%# myPubCTL.GridViewMultiCheckBoxRender(((System.Web.UI.Control)Container), ((System.Web.UI.WebControls.GridViewRow)Container).DataItemIndex)%>
                    </ItemTemplate>
                    <HeaderStyle HorizontalAlign="Center" Width="3%" Wrap="False" />
                    <ItemStyle HorizontalAlign="Center" Width="2%" Wrap="False" />
                </asp:TemplateField>
                <asp:BoundField DataField="XLWBBJDANXX_ANLX" HeaderText="按钮类型" />
                <asp:BoundField DataField="XLWBBJDANXX_ANXX" HeaderText="按钮选项" />
                <asp:BoundField DataField="XLWBBJDANXX_WHR" HeaderText="维护人" />
                <asp:BoundField DataField="XLWBBJDANXX_WHSJ" HeaderText="维护时间"/>
            </Columns>
        </gt:gtGridView>
</asp:content>

<asp:content id="Info" runat="server" contentplaceholderid="MasterInfo"></asp:content>

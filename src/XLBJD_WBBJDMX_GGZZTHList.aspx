<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true"
    CodeBehind="XLBJD_WBBJDMX_GGZZTHList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDMX_GGZZTHList" %>

<asp:content id="Searchbar" runat="server" contentplaceholderid="MasterSearchBar"></asp:content>
<asp:content id="SmallToolbar" runat="server" contentplaceholderid="MasterSmallToolbar"></asp:content>
<asp:content id="LargeToolbar" runat="server" contentplaceholderid="MasterLargeToolbar"></asp:content>
<asp:content id="Content" runat="server" contentplaceholderid="MasterCenter">
        <gt:gtGridView ID="grdContentGrid" runat="server" Width="99%" 
            Height="100%" AutoGenerateColumns="False" DataKeyNames="XLXSBJDXTHDZQD_XH" 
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
                <asp:BoundField DataField="XLXSBJDXTHDZQD_XH" HeaderText="退货类型" />
                <asp:BoundField DataField="XLXSBJDXTHDZQD_THQGGZF" HeaderText="退货起规格字符" />
                <asp:BoundField DataField="XLXSBJDXTHDZQD_THHGGZF" HeaderText="退货后规格字符" />
                <asp:BoundField DataField="XLXSBJDXTHDZQD_WHR" HeaderText="维护人" />
                <asp:BoundField DataField="XLXSBJDXTHDZQD_WHSJ" HeaderText="维护时间"/>
            </Columns>
        </gt:gtGridView>
</asp:content>

<asp:content id="Info" runat="server" contentplaceholderid="MasterInfo"></asp:content>

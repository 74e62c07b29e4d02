<%@ Page Language="C#" MasterPageFile="~/MasterControl/SimpleGrid.Master"  AutoEventWireup="true" 
    Inherits="BraraRia.CableSalesQuote.PriceFactorValueListPage" Codebehind="TZYZBJ_YZZList.aspx.cs" %>
<%@ Register Assembly="BraraRia.N_CONTROL" Namespace="BraraRia.N_CONTROL" TagPrefix="cc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="cphHead" runat="server">
</asp:Content>
<asp:Content ID="ContentForm" ContentPlaceHolderID="cphForm" runat="server">
    <form id="form1" runat="server">
    <cc1:gtGridView ID="grdContentGrid" runat="server" Width="100%" OverFlow="false">
        <Columns>
            <asp:TemplateField HeaderText="调价因子编码">
                <ItemTemplate>
                    <cc1:gtLabel ID="lbDataKeyName0" runat="server" Text='<%#Eval("XLXSBJDYZZ_YZID") %>' ></cc1:gtLabel>
                </ItemTemplate>
                <HeaderStyle HorizontalAlign="Center" Width="25px" />
                <ItemStyle HorizontalAlign="Center" Width="25px" />
            </asp:TemplateField>
            <asp:BoundField DataField="XLXSBJDYZZ_JGBID" HeaderText="调价表编号" />
            <cc1:gtFieldEx DataField="XLXSTZYZ_YZMC" HeaderText="调价因子名称" 
        DbFieldName="XLXSTZYZ_YZMC" ControlType="4" HorizontalAlign="Left" 
        SortExpression="XLXSTZYZ_YZMC">
                <HeaderStyle HorizontalAlign="Center" Width="120px" />
                <ItemStyle HorizontalAlign="Left" Width="120px" />
            </cc1:gtFieldEx>
            <cc1:gtFieldEx DataField="XLXSTZYZ_JJFS" HeaderText="调价方式" 
        DbFieldName="XLXSTZYZ_JJFS" ControlType="4" HorizontalAlign="Center" 
        SortExpression="XLXSTZYZ_JJFS">
                <HeaderStyle HorizontalAlign="Center" Width="60px" />
                <ItemStyle HorizontalAlign="Center" Width="60px" />
            </cc1:gtFieldEx>
            <cc1:gtFieldEx DataField="XLXSBJDYZZ_YZZ" HeaderText="因子值" 
        DbFieldName="XLXSBJDYZZ_YZZ" ControlType="8" HorizontalAlign="Right" 
        SortExpression="XLXSBJDYZZ_YZZ">
                <HeaderStyle HorizontalAlign="Right" Width="90px" Height="20px" />
                <ItemStyle HorizontalAlign="Right" Width="90px" />
            </cc1:gtFieldEx>
            <cc1:gtFieldEx DataField="XLXSBJDYZZ_MINC" HeaderText="最小值" 
        DbFieldName="XLXSBJDYZZ_MINC" ControlType="8" HorizontalAlign="Right" 
        SortExpression="XLXSBJDYZZ_MINC">
                <HeaderStyle HorizontalAlign="Right" Width="60px" Height="20px" />
                <ItemStyle HorizontalAlign="Right" Width="60px" />
            </cc1:gtFieldEx>
            <cc1:gtFieldEx DataField="XLXSBJDYZZ_MAXC" HeaderText="最大值" 
        DbFieldName="XLXSBJDYZZ_MAXC" ControlType="8" HorizontalAlign="Right" 
        SortExpression="XLXSBJDYZZ_MAXC">
                <HeaderStyle HorizontalAlign="Right" Width="60px" Height="20px" />
                <ItemStyle HorizontalAlign="Right" Width="60px" />
            </cc1:gtFieldEx>
            <cc1:gtFieldEx DataField="XLXSBJDYZZ_WHRID" HeaderText="维护人工号" 
        DbFieldName="XLXSBJDYZZ_WHRID" ControlType="4" HorizontalAlign="Left" 
        SortExpression="XLXSBJDYZZ_WHRID">
                <HeaderStyle HorizontalAlign="Left" Width="80px" />
                <ItemStyle HorizontalAlign="Left" Width="80px" />
            </cc1:gtFieldEx>
            <cc1:gtFieldEx DataField="XLXSBJDYZZ_WHR" HeaderText="维护人" 
        DbFieldName="XLXSBJDYZZ_WHR" ControlType="4" HorizontalAlign="Left" 
        SortExpression="XLXSBJDYZZ_WHR">
                <HeaderStyle HorizontalAlign="Left" Width="120px" />
                <ItemStyle HorizontalAlign="Left" Width="120px" />
            </cc1:gtFieldEx>
            <cc1:gtFieldEx DataField="XLXSBJDYZZ_WHSJ" HeaderText="维护时间" 
        DbFieldName="XLXSBJDYZZ_WHSJ" ControlType="15" HorizontalAlign="Right" 
        SortExpression="XLXSBJDYZZ_WHSJ">
                <HeaderStyle HorizontalAlign="Right" Width="80px" Height="20px" />
                <ItemStyle HorizontalAlign="Right" Width="80px" />
            </cc1:gtFieldEx>
        </Columns>
      
    </cc1:gtGridView> 
    </form>
</asp:Content>

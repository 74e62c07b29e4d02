<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true"
    CodeBehind="BJCPFZGX_SZFZFInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJCPFZGX_SZFZFInfo" %>

<asp:content id="Searchbar" runat="server" contentplaceholderid="MasterSearchBar"></asp:content>
<asp:content id="SmallToolbar" runat="server" contentplaceholderid="MasterSmallToolbar"></asp:content>
<asp:content id="LargeToolbar" runat="server" contentplaceholderid="MasterLargeToolbar"></asp:content>
<asp:content id="Center" runat="server" contentplaceholderid="MasterCenter">
	
</asp:content>
<asp:content id="Info" runat="server" contentplaceholderid="MasterInfo">
    <table border="0" cellpadding="0" cellspacing="0" width="100%">
        <tr>
            <td>
                 <table id="tbl1" runat="server" width="100%" cellpadding="2" cellspacing="0" style="background: #B5D2F7;
                    margin-top: 10px;">
                    <tr id="Tr1">
                        <td width="140">
                            <gt:gtLabel runat="server" ID="lblYZID" Width="100%" HorizontalAlign="Right" Text="必要检验指标"></gt:gtLabel></td>
                        <td width="100" style="background-color:White;">
                            <gt:gtNumTextBox runat="server" ID="txtYZZ" DecimalPlaces="2" MaxLength="5" Width="100%" NumberFormat="Currency">
                            </gt:gtNumTextBox>

                            <gt:gtLabel runat="server" ID="lblDW" Width="100%" HorizontalAlign="Right" Text="%"></gt:gtLabel>
                        </td>
                    </tr>
                </table>

                <table  width="100%" cellpadding="2" cellspacing="0" style="background: #B5D2F7;
                    margin-top: 10px;">
                    <tr id="Tr3">
                        <td align="center">
                            <gt:gtToolButton runat="server" ID="btnQD" ImageUrl="~/Public/Images/check.gif"
                                Text="确定" OnClick="btnOK_Click">
                            </gt:gtToolButton>

                            <gt:gtToolButton runat="server" ID="btnQX" ImageUrl="~/Public/Images/quit.gif" Text="取消"
                                OnClick="btnQX_Click">
                            </gt:gtToolButton>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>

        <asp:HiddenField ID="txtYZID" runat="server" />
        <asp:HiddenField ID="txtYZJGBID" runat="server" />
        <asp:HiddenField ID="txtTJYS" runat="server" />
        <asp:HiddenField ID="txtHasYZJL" runat="server" />
 
	
</asp:content>

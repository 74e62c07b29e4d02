<%@ Page Language="C#" MasterPageFile="~/MasterControl/SingleMaster.Master" codebehind="TZYZJJ2.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorCardPage" %>
<%@ Register Assembly="BraraRia.N_CONTROL" Namespace="BraraRia.N_CONTROL" TagPrefix="cc1" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphHead" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="cphForm" runat="server">
    <form id="form1" runat="server">
    <asp:ScriptManager ID="OverallScriptManager" runat="server" AsyncPostBackTimeout="180">
    </asp:ScriptManager>
    <table id="tableContent" cellpadding="0" class="tableDetailInfoMain">
        <tr>
            <td>
                <hr class="SplitLine" />
            </td>
        </tr>
        <tr>
            <td class="tCells">
            </td>
        </tr>
        <tr>
         <td class="tCells">
               <asp:HiddenField ID="hiddenJJFS" runat="server" />
               <asp:HiddenField ID="hiddenAction" runat="server" />
               <asp:HiddenField ID="hiddenOLDYZID" runat="server" />
               <asp:HiddenField ID="hiddenOLDPJLX" runat="server" />
            </td>
        </tr>
        <tr>
            <td>
                <table border="0" cellpadding="-1" cellspacing="-1" class="tableDetailInfoMainD">
                    <tr>
                        <td nowrap="nowrap" class="tCells">
                            ·<asp:Label ID="lblYZID" runat="server" Text="调价因子编码"></asp:Label>
                            ：<span class="require">*</span>
                        </td>
                        <td  class="tCells" colspan="3">
                          <cc1:gtDropDownList AutoCommit="true" ID="cbxYZID" runat="server" Width="350px" 
                         >
                          </cc1:gtDropDownList>
                          <cc1:gtTextBox ID="txtOLD_YZID" IsNull="true" DataType="String" DbField="OLD_YZID" ShowRedFlag="false"
                                Visible="false" runat="server"></cc1:gtTextBox>&nbsp;
                       </td>
                     </tr>
                    <tr>
                        <td class="tCells" nowrap="nowrap">
                            ·<asp:Label ID="lblPJLX" runat="server" Text="付款方式"></asp:Label>
                            ：<span class="require">*</span>
                        </td>
                        <td  class="tCells">
                           <cc1:gtDropDownList AutoCommit="true" ID="cbxPJLX" runat="server" AutoPostBack="true" 
                           Width="120px">
                           </cc1:gtDropDownList>
                           <cc1:gtTextBox ID="txtOLD_PJLX" IsNull="true" DataType="String" DbField="OLD_PJLX" ShowRedFlag="false"
                                Visible="False" runat="server"></cc1:gtTextBox>&nbsp;
                        </td>
                    </tr>
                    <tr>
                        <td class="tCells" nowrap="nowrap">
                            ·<asp:Label ID="lblYZZ" runat="server" Text="因子值"></asp:Label>
                            ：<span class="require">*</span>
                        </td>
                        <td colspan="3" class="tCells">
                        <cc1:gtNumTextBox ID="txtYZZ" runat="server" Text="<%# Bind('XLXSBJDYZZ_YZZ') %>" 
                                 IsNull="False" DB="DbDataTable" DBErrorMessage="因子值不能为空." DataType="String" DbField="XLXSBJDYZZ_YZZ"
                                DefaultValue="0" DisplayName="因子值" DisplayType="8" Enable="true" IsDBNullValue="False"
                                Limit="0" RegularExpErrorMessage="计价浮动范围为0到100之间的整数" RegularExpression="" Width="180px"></cc1:gtNumTextBox>&nbsp;
                       </td>
                    </tr>
                       <tr style="display: none">
                        <td class="tCells">
                            维护人：
                        </td>
                        <td colspan="3" class="tCells">
                             <cc1:gtTextBox ID="txtWHR" runat="server" Text="<%# Bind('XLXSBJDYZZ_WHR') %>" IsNull="True"
                                DB="DbDataTable" DBErrorMessage="" DataType="String" DbField="XLXSBJDYZZ_WHR" DefaultValue=""
                                DisplayName="维护人" DisplayType="14" Enable="false" IsDBNullValue="False" Limit="0"
                                 Width="60px"></cc1:gtTextBox>&nbsp;
                            <asp:HiddenField ID="txtWHRID" runat="server" />&nbsp;
                            维护时间:<cc1:gtDateTextBox ID="datWHSJ" runat="server" Text="<%# Bind('XLXSBJDYZZ_WHSJ') %>" IsNull="True"
                                DB="DbDataTable" DBErrorMessage="" DataType="String" DbField="XLXSBJDYZZ_WHSJ"
                                 DefaultValue=""  DisplayName="维护时间" DisplayType="14" Enable="false" IsDBNullValue="False"  Width="70px"></cc1:gtDateTextBox>&nbsp;
                        </td>
                    </tr>
                    <tr>
                    <td colspan="4">&nbsp</td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>
        <gt:gtTextBox ID="txtYZID" runat="server" />
    <gt:gtLabel ID="GtLabel7" runat="server" Text="调价因子名称" />
    <gt:gtTextBox ID="txtYZMC" runat="server" />
    <gt:gtLabel ID="lblJJFS" runat="server" Text="调价方式" />
    <gt:gtComboBox ID="cbxJJFS" runat="server" />
    <gt:gtLabel ID="GtLabel8" runat="server" Text="" />
    <gt:gtLabel ID="lblMINC" runat="server" Text="最小值" />
    <gt:gtTextBox ID="txtMINC" runat="server" />
    <gt:gtLabel ID="GtLabel1" runat="server" Text="最大值" />
    <gt:gtTextBox ID="txtMAXC" runat="server" />
    <gt:gtLabel ID="GtLabel5" runat="server" Text="" />
    <gt:gtLabel ID="GtLabel6" runat="server" Text="" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <table>
        <tr id="rowMinMaxC" runat="server"><td runat="server"></td></tr>
        <tr id="rowWhrWhsj" runat="server"><td runat="server"></td></tr>
    </table>
    <gt:gtLabel ID="GtLabel3" runat="server" Text="" />
</form>
</asp:Content>

/*
 * Keeps the quotation-detail grid's column filters in twelve hidden fields and re-queries the
 * detail rows when the filter row changes. The column-filter handler copies each trimmed filter
 * cell into its hidden field and updates the pager's record count. It then copies the page
 * position and every filter into entity.XLXSBJDMX, runs its Query and rebinds grdQuotationItems.
 * IsFilterState and ClearFilterCtrl read and reset the same twelve fields. The file also declares
 * the page's display settings and caches, some of them static, and two property-bag classes whose
 * members default to empty strings and zeros.
 */
using System;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销量后台按表格过滤条件初始化表格的信息
    /// </summary>
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Cell positions come from grdQuotationItems.GetIndexByFieldName, so a renamed field name
        /// changes which filter cell each hidden field reads.
        /// </summary>
        protected void grdXLBJDMX_ColumnFilter(object sender, N_CONTROL.ColumnFilterEventArgs e)
        {
            // The early return happens only when every stored filter and every filter cell is
            // empty. Example: a stored filter of "A" with a cell still reading "A" fails the test,
            // because "A" is not "", so the rows are queried again.
            if (txtXSSXFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XSSX")].Text.Trim()) && txtXSSXFilter.Value.Equals("") &&
                    txtXLXHIDFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLXHID")].Text.Trim()) && txtXLXHIDFilter.Value.Equals("") &&
                        txtXLGGIDFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLGGID")].Text.Trim()) && txtXLGGIDFilter.Value.Equals("") &&
                            txtXLBZIDFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLBZID")].Text.Trim()) && txtXLBZIDFilter.Value.Equals("") &&
                                txtDYDJIDFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_DYDJID")].Text.Trim()) && txtDYDJIDFilter.Value.Equals("") &&
                                    txtXLYSIDFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLYSID")].Text.Trim()) && txtXLYSIDFilter.Value.Equals("") &&
                                        txtBJCPFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_BJCP")].Text.Trim()) && txtBJCPFilter.Value.Equals("") &&
                                            txtCPMLFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_CPMLMC")].Text.Trim()) && txtCPMLFilter.Value.Equals("") &&
                                                txtZHCPMLFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_ZHCPMLMC")].Text.Trim()) && txtZHCPMLFilter.Value.Equals("") &&
                                                    txtJGBBJFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_JGBBJ")].Text.Trim()) && txtJGBBJFilter.Value.Equals("") &&
                                                        txtZDXJJCLFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_ZDXJJCL")].Text.Trim()) && txtZDXJJCLFilter.Value.Equals("") &&
                                                            txtBZFilter.Value.Equals(e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_BZ")].Text.Trim()) && txtBZFilter.Value.Equals(""))
            {
                //没有变化的值.
                return;
            }
            // Values are trimmed before storing, so the hidden fields never keep leading or
            // trailing spaces from the grid.
            txtXSSXFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XSSX")].Text.Trim();
            txtXLXHIDFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLXHID")].Text.Trim();
            txtXLGGIDFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLGGID")].Text.Trim();
            txtXLBZIDFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLBZID")].Text.Trim();
            txtDYDJIDFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_DYDJID")].Text.Trim();
            txtXLYSIDFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_XLYSID")].Text.Trim();
            txtBJCPFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_BJCP")].Text.Trim();
            txtCPMLFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_CPMLMC")].Text.Trim();
            txtZHCPMLFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_ZHCPMLMC")].Text.Trim();
            txtJGBBJFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_JGBBJ")].Text.Trim();
            txtZDXJJCLFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_ZDXJJCL")].Text.Trim();
            txtBZFilter.Value = e.FilterRow.Cells[grdQuotationItems.GetIndexByFieldName("XLXSBJDMX_BZ")].Text.Trim();

            // The argument order differs from the assignments above: JGBBJ and ZDXJJCL come before
            // CPML and ZHCPML. Any change must follow SetRecordCount's own parameter order.
            SetRecordCount(pgBar, txtBJDID.Text.Trim(), txtXSSXFilter.Value, txtXLXHIDFilter.Value, txtXLGGIDFilter.Value, txtXLBZIDFilter.Value,
                                            txtDYDJIDFilter.Value, txtXLYSIDFilter.Value, txtBJCPFilter.Value, txtJGBBJFilter.Value, txtZDXJJCLFilter.Value, 
                                                txtCPMLFilter.Value,txtZHCPMLFilter.Value, txtBZFilter.Value);

            // Read after SetRecordCount, so the entity gets the pager's page index and size as
            // they stand after that call.
            entity.XLXSBJDMX.curPageIndex = pgBar.CurrentPageIndex;
            entity.XLXSBJDMX.curPageSize = pgBar.PageSize;

            entity.XLXSBJDMX.sXSSXFilter = txtXSSXFilter.Value;
            entity.XLXSBJDMX.sXLXHIDFilter = txtXLXHIDFilter.Value;
            entity.XLXSBJDMX.sXLGGIDFilter = txtXLGGIDFilter.Value;
            entity.XLXSBJDMX.sXLBZIDFilter = txtXLBZIDFilter.Value;
            entity.XLXSBJDMX.sDYDJIDFilter = txtDYDJIDFilter.Value;
            entity.XLXSBJDMX.sXLYSIDFilter = txtXLYSIDFilter.Value;
            entity.XLXSBJDMX.sBJCPFilter = txtBJCPFilter.Value;
            entity.XLXSBJDMX.sCPMLFilter = txtCPMLFilter.Value;
            entity.XLXSBJDMX.sZHCPMLFilter = txtZHCPMLFilter.Value;
            entity.XLXSBJDMX.sJGBBJFilter = txtJGBBJFilter.Value;
            entity.XLXSBJDMX.sZDXJJCLFilter = txtZDXJJCLFilter.Value;            
            entity.XLXSBJDMX.sBZFilter = txtBZFilter.Value;
            // These two filters come from page parameters rather than the grid, so they stay the
            // same whatever the user types into the filter row.
            entity.XLXSBJDMX.sBZBJDIDFilter = PageParam.GetRTrimString("BZBJDID");
            entity.XLXSBJDMX.sCPCFXLBZ = PageParam.GetRTrimString("CPCFXLBZ");
            entity.XLXSBJDMX.BJDID = txtBJDID.Text.Trim();
            // Query runs only after every filter, the page position and BJDID are set; the grid is
            // then bound to the resulting Entites.
            entity.XLXSBJDMX.Query();

            grdQuotationItems.DataSource = entity.XLXSBJDMX.Entites;
            grdQuotationItems.DataBind();
        }

        /// <summary>
        /// 是否是过滤状态.
        /// </summary>
        /// <returns></returns>
        private bool IsFilterState()
        {
            // Returns true as soon as any one of the twelve fields holds a non-whitespace value.
            // Example: only txtBZFilter set to "x" gives true, while all twelve blank gives false.
            if (txtXSSXFilter.Value.Trim().Equals("") && txtXLXHIDFilter.Value.Trim().Equals("") &&
                txtXLGGIDFilter.Value.Trim().Equals("") && txtXLBZIDFilter.Value.Trim().Equals("") &&
                 txtDYDJIDFilter.Value.Trim().Equals("") && txtXLYSIDFilter.Value.Trim().Equals("") &&
                  txtBJCPFilter.Value.Trim().Equals("") && txtJGBBJFilter.Value.Trim().Equals("") &&
                   txtZDXJJCLFilter.Value.Trim().Equals("") && txtCPMLFilter.Value.Trim().Equals("") &&
                    txtZHCPMLFilter.Value.Trim().Equals("") && txtBZFilter.Value.Trim().Equals(""))
            {
                return false;
            }
            else
                return true;
        }

        private void ClearFilterCtrl()
        {
            // Resets the same twelve fields that IsFilterState checks, so IsFilterState returns
            // false right after this call.
            txtXSSXFilter.Value = "";
            txtXLXHIDFilter.Value = "";
            txtXLGGIDFilter.Value = "";
            txtXLBZIDFilter.Value = "";
            txtDYDJIDFilter.Value = "";
            txtXLYSIDFilter.Value = "";
            txtBJCPFilter.Value = "";
            txtCPMLFilter.Value = "";
            txtZHCPMLFilter.Value = "";
            txtJGBBJFilter.Value = "";
            txtZDXJJCLFilter.Value = "";
            txtBZFilter.Value = "";
        }

        #region Entity
        /// <summary>
        /// One bill object per page instance; the column-filter handler writes its XLXSBJDMX query
        /// settings and reads its results.
        /// </summary>
        private XLBJD_BDOBill entity = new XLBJD_BDOBill();
        #endregion

        #region  导出表头数
        /// <summary>
        /// Sheet页名称
        /// </summary>
        public string LowerQuoteColorText = "";
        /// <summary>
        /// These instance fields start empty and are only declared here.
        /// </summary>
        public string HigherQuoteColorText = "";

        /// <summary>
        /// Sheet页表头数
        /// </summary>
        public string ZeroQuoteColorText = "";

        /// <summary>
        /// 铜线价+加工费
        /// </summary>
        public string MinPriceColorText = "";

        /// <summary>
        /// 备注显示
        /// </summary>
        public string tmpBZTXYS = "";

        /// <summary>
        /// 整单线价价差
        /// </summary>
        public double MinPriceLimit = 0;
        #endregion

        #region 显示位数
        /// <summary>
        /// Static, so the value is shared by every page instance and request in the application
        /// domain, and a change affects all users.
        /// </summary>
        public static int DecimalPlaces = 5;
        #endregion

        #region 打开报价单界面的修改报价SheetView表格的总显示行数
        /// <summary>
        /// Instance field, unlike the static DecimalPlaces above, so each page instance starts at 5
        /// on its own.
        /// </summary>
        public int QuoteDecimalPlaces = 5;
        #endregion

        #region 打开报价单界面是否允许显示附加信息
        /// <summary>
        /// Static flag shared across all requests; the default is false.
        /// </summary>
        public static bool ShowFJXX = false;
        #endregion

        #region 打开报价单界面是否显示总导线价价差
        /// <summary>
        /// Static flag shared across all requests; the default is true.
        /// </summary>
        public static bool bZDXSFJXX = true;
        #endregion

        #region 打开报价单界面修改报价文档的普通列行数 ---- 增加追加信息
        /// <summary>
        /// Private per-instance counts, set to 30 here and 66 below.
        /// </summary>
        private int sConColumnsCount = 30;
        #endregion

        #region 打开报价单界面修改报价文档的报价表添加列定义行数
        private int sAddColumnsCount = 66;
        #endregion

        #region 打开报价单界面修改报价文档的一些读取显示项目字典定义
        /// <summary>
        /// Static dictionary, so entries added by one request stay visible to every later request
        /// in the same application domain.
        /// </summary>
        public static Dictionary<string, string> dicReadBBYS = new Dictionary<string, string>();
        #endregion

        #region 打开报价单界面修改报价文档--生成材料编码存储字典
        /// <summary>
        /// Per-instance dictionary that starts empty on every request.
        /// </summary>
        private Dictionary<string, string> dicCPML = new Dictionary<string, string>();
        #endregion

        #region 打开报价单界面修改报价文档--调价步长系数字典
        /// <summary>
        /// Per-instance map from a string key to TJYZEntity, so each holds two adjustment factor
        /// values. It starts empty on every request.
        /// </summary>
        private Dictionary<string, TJYZEntity> conditionRules = new Dictionary<string, TJYZEntity>();
        #endregion

        #region 打开报价单界面修改报价文档时---判断报表是否汇总数据的状态
        /// <summary>
        /// 报价文档时---判断报表是否汇总数据的状态
        /// </summary>
        private string sReportTag = "N";
        #endregion
    }

    #region 铜价处理字段定义
    
    /// <summary>
    /// 用铜标识 实体定义
    /// </summary>
    public class XLCLQDLEntity
    {
        /// <summary>
        /// 材料清单
        /// </summary>
        public string CLQDL
        {
            get { return _CLQDL; }
            set {  _CLQDL= value; }
        }
        
        /// <summary>
        /// 材料来源
        /// </summary>
        public string LMMC
        {
            get { return _LMMC; }
            set { _LMMC = value; }
        }
        
        /// <summary>
        /// 报价获取
        /// </summary>
        public string BJHQ
        {
            get { return _BJHQ; }
            set { _BJHQ = value; }
        }
        
        /// <summary>
        /// 材料编码
        /// </summary>
        public string BJCLID
        {
            get { return _BJCLID; }
            set { _BJCLID = value; }
        }

        /// <summary>
        /// 物料编码
        /// </summary>
        public string WLID
        {
            get { return _WLID; }
            set { _WLID = value; }
        }

        /// <summary>
        /// 总材料数量
        /// </summary>
        public double CLSL
        {
            get { return _CLSL; }
            set { _CLSL = value; }
        }
        /// <summary>
        /// 损耗
        /// </summary>
        public double SHL
        {
            get { return _SHL; }
            set { _SHL = value; }
        }
        /// <summary>
        /// 按当天铜价折算后的价格比例
        /// </summary>
        public double CLJGBL
        {
            get { return _CLJGBL; }
            set { _CLJGBL = value; }
        }
        /// <summary>
        /// 材料价格
        /// </summary>
        public double CLJG
        {
            get { return _CLJG; }
            set { _CLJG = value; }
        }       

        /// <summary>
        /// Backing fields start as string.Empty and 0, so a new instance returns no null string
        /// unless a caller assigns null.
        /// </summary>
        private string _CLQDL = string.Empty;
        private string _LMMC = string.Empty;
        private string _BJHQ = string.Empty;
        private string _BJCLID = string.Empty;
        private string _WLID = string.Empty;
        private double _CLSL = 0;
        private double _SHL = 0;
        private double _CLJGBL = 0;
        private double _CLJG = 0;
    }

    /// <summary>
    /// 调价处理字段定义
    /// </summary>
    public class TJYZEntity
    {
        /// <summary>
        /// 缓存ID
        /// </summary>
        public string YZID
        {
            get { return this._YZID; }
            set { this._YZID = value; }
        }
     
        /// <summary>
        /// 调整必增大因子值
        /// </summary>
        public double TJBZDYZZ
        {
            get { return this._TJBZDYZZ; }
            set { this._TJBZDYZZ = value; }
        }

        /// <summary>
        /// 调整必增小因子值
        /// </summary>
        public double TJBZXYZZ
        {
            get { return this._TJBZXYZZ; }
            set { this._TJBZXYZZ = value; }
        }

        /// <summary>
        /// Defaults are an empty YZID and both factor values at 0 until a caller sets them.
        /// </summary>
        private string _YZID = string.Empty;
        private double _TJBZDYZZ = 0;
        private double _TJBZXYZZ = 0;
    }
    #endregion
}

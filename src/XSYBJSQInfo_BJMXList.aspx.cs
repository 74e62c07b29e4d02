/*
 * Shows the detail lines of one header record, identified by page parameter XLXSBJD_BJDID, in a
 * grid whose new, copy, edit, delete, view and query buttons are disabled, and opens a follow-up
 * dialog for that header. Page_Load configures the page, limits the decimals of column
 * XLXSBJDMX_CPBJ from option BJU002, and on the first request loads the lines. It shows btnBJLR
 * only to users who may open module 100860008. The query and paging handlers both rebuild the SQL
 * before the base class runs it. The button handler reads the header's category settings and
 * passes them to that module as Y/N flags and strings.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XSYBJSQInfo_BJMXList : SingleGridBase
    {
        /// <summary>
        /// A new entity is created for every request, so its QuerySelSql must be set again on each
        /// query or paging postback.
        /// </summary>
        private XSYBJSQInfo_BJMXentity entity = new XSYBJSQInfo_BJMXentity();
        protected System.Web.UI.WebControls.Table CustomButton;
        protected BraraRia.N_CONTROL.gtToolButton btnBJLR;
        protected BraraRia.N_CONTROL.gtGridView ContentGrid;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860061;
            UMName = "销售员报价申请";
            CurMaster = this.Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            // 设置键值
            DataKeyNames = new string[2] { "XLXSBJDMX_BJDID", "XLXSBJDMX_XH" };

            // 按钮权限
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableQueryBtn = false;

            //报价单明细产品报价
            int price2 = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            // Clamps the decimal places to the range 0 to 8, with 5 used when the option is empty.
            // For example, "12" becomes 8 and "-3" becomes 0.
            if (price2 < 0)
                price2 = 0;
            else
                if (price2 > 8)
                    price2 = 8;
            ContentGrid.FindColumnExByFieldName("XLXSBJDMX_CPBJ").NumberDecimalPlace = price2;

            InitPage();
            // The client double-click handler returns false, so double-clicking a row triggers no
            // further client action.
            ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }

            // Button visibility is decided only on the first request. Later postbacks keep
            // whatever was set then.
            if (!IsPostBack)

            {

                if (CheckLL())

                {

                    btnBJLR.Visible = true;

                }

                else

                {

                    btnBJLR.Visible = false;



                }

            }

        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // Must precede the base call so that the base query runs against this header's detail
            // lines.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
            
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
            
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySql();
            // Clears the selection so the same row index is not left selected on the new page.
            ModuleGV.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Looks up the header's XLXSBJD_BJFLID, loads that category through XLBJDUtils.GetBJFLXX,
        /// converts its boolean checks into "Y"/"N" strings, and opens module 100860008 in view
        /// mode with those values plus BJDID.
        /// </summary>
        protected void btnBJLR_Click(object sender, EventArgs e)
        {
            TPageParams PageParam = new TPageParams();
            PageParam.CallAction = TPageCallAction.View;
            PageParam.UrlPath = "XLBJD_BJLRList.aspx";

            PageParam.AddString("BJDID", this.PageParam.GetRTrimString("XLXSBJD_BJDID"));



            string JCLID = "";
            TDatabase  dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlERP = new SqlBuilder(dbERP);
            sqlERP.Clear();
            sqlERP.Add("select XLXSBJD_BJFLID ");
            sqlERP.Add("  from XLXSBJD ");
            sqlERP.Add(" where XLXSBJD_BJDID = :pBJDID ");
            sqlERP.ParamByName("pBJDID").Value = this.PageParam.GetRTrimString("XLXSBJD_BJDID").Trim();



            System.Data.DataSet dsBJOP = dbERP.OpenDataSet(sqlERP);
            // If the header row is missing, JCLID stays empty and is passed to GetBJFLXX
            // unchanged.
            if (dsBJOP.Tables[0].Rows.Count > 0)
            {
                JCLID = dsBJOP.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            }
            string XSLJ = "";
            string XSJGBJJ = "";
            string XSJCL = "";
            string BJJCLLX = "";
            string TZCLFS = "";
            string XSBJDHQLJ = "";
            string XSLJJCL = "";
            string LJJCLLX = "";
            string XSTZCPBJ = "";
            string XSTZBJJE = "";
            string BJDHQLY = "";
            string TBJCLID = "";
            string LBJCLID = "";
            string XSJGBBJJCE = "";
            string XSZDXJ = "";
            string ZDXJJCLLX = "";
            if (BJJCLLX.Equals(""))
            {
                ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(JCLID);
                XSLJ ="N";
                if (bjflxx.XSLJ()) XSLJ = "Y";
                XSJGBJJ = "N";
                if (bjflxx.XSJGBJJChecked()) XSJGBJJ = "Y"; ;
                XSJCL = "N";
                if (bjflxx.XSJCL()) XSJCL = "Y";  ;
                BJJCLLX = bjflxx.XLXSBJFL_BJJCLLX;
                TZCLFS = bjflxx.XLXSBJFL_TZCLHQ;
                XSBJDHQLJ = "N";
                if (bjflxx.XSBJDHQLJ()) XSBJDHQLJ = "Y";
                XSLJJCL = "N";
                if (bjflxx.XSLJJCL()) XSLJJCL = "Y";
                XSTZCPBJ = bjflxx.XLXSBJFL_XSTZCPBJ;
                XSTZBJJE = bjflxx.XLXSBJFL_XSTZBJJE;
                BJDHQLY = bjflxx.XLXSBJFL_BJDHQLY;
                TBJCLID = bjflxx.XLXSBJFL_TBJCLID;
                LBJCLID = bjflxx.XLXSBJFL_LBJCLID;
                XSJGBBJJCE = bjflxx.XLXSBJFL_XSJGBBJJCE;
                XSZDXJ=bjflxx.XLXSBJFL_XSZDXJ;
                ZDXJJCLLX = bjflxx.XLXSBJFL_ZDXJJCLLX;
            }
            PageParam.AddString("JCLLX", BJJCLLX.Trim());
            PageParam.AddString("LJJCLLX", LJJCLLX.Trim());
            PageParam.AddString("XSBJDHQLJ", XSBJDHQLJ.Trim());
            PageParam.AddString("XSLJ", XSLJ.Trim());
            PageParam.AddString("XSLJJCL", XSLJJCL.Trim());
            PageParam.AddString("XSJCL", XSJCL.Trim());
            PageParam.AddString("XSJGBBJJCE", XSJGBBJJCE.Trim());
            PageParam.AddString("XSZDXJ", XSZDXJ.Trim());
            PageParam.AddString("ZDXJJCLLX", ZDXJJCLLX.Trim());
            OpenModuleDialog(100860008, PageParam);

        }


        private string GetQuerySql()
        {

            string sBJDID = PageParam.GetRTrimString("XLXSBJD_BJDID");
            string sSql = "select XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_BJCP, XLXSBJDMX_BJSL, XLXSBJDMX_CPBJ," +
                "XLXSBJDMX_TZQBJJE ";
            // Doubles single quotes and treats a null ID as empty. For example, the ID O'1 becomes
            // 'O''1'. Rows sort by XLXSBJDMX_XSSX, then by XLXSBJDMX_XH.
            sSql = sSql + " from XLXSBJDMX " + " where 1=1 and XLXSBJDMX_BJDID ='" + (sBJDID ?? "").Replace("'", "''") + "'" +
                    "  order by XLXSBJDMX_XSSX,XLXSBJDMX_XH";

            return sSql;
        }

        public MasterSingleGrid Master
        {
            get
            {
                // The cast throws if the page uses a master page of another type.
                return (MasterSingleGrid)this.Page.Master;
            }
        }

     
        /// <summary>
        /// True only when module 100860008 is active and the current user's rights on it include
        /// Open, which is the same module btnBJLR_Click opens. GetUserRight runs even when the
        /// module is inactive.
        /// </summary>
        private bool CheckLL()
        {
               UserRight pUR = OpRightUtils.GetUserRight(tSession.UserId, 100860008);
               return DSActiveModule.IsActiveModule(100860008) && (pUR.Open); 
        }



    }

}

/*
 * Lists, for a chosen date, the price row in force for each material linked to a quote material
 * whose XLXSBJCL_BJHQ is '2', and lets the user edit one row or write prices for several rows at
 * once. Page_Load connects the SingleGridBase framework to the entity, query entity and grid, sets
 * button rights and runs the first query. Every query, page change and refresh rebuilds the SQL
 * through GetSQL, which also loads its bind parameters into entity.Param. Batch price entry goes
 * from the btnPLTZ menu to the WLHQ_PLSZInfo.aspx dialog, which is given the client ids of the two
 * hidden fields and btnCallBack; btnCallBack_Click then reads those fields and writes the prices.
 * btnUpdatePrice asks for confirmation and then writes purchase prices from
 * MaterialQuote.GetCGPri. Both write paths either update today's XLXSWLHQ row, or insert a row
 * starting today and close the previous open row on the day before.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Rights;
using System.Data.SqlClient;
using System.Text;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Drawing;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Grid page on SingleGridBase; the base class runs query, paging, delete and dialog handling
    /// through the overrides below, using the members assigned in Page_Load.
    /// </summary>
    public class WLHQList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtButton btnGRWJGRefer;
        protected gtToolButton btnUpdatePrice;
        protected gtToolButton btnPLTZ;
        protected gtButton btnCallBack;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds "CLJG" or "CGJG" for the batch dialog's result. btnPLTZ_MenuItemClick clears it
        /// before opening the dialog, and btnCallBack_Click chooses its pricing branch from it.
        /// </summary>
        protected HiddenField txtCallBackFlag;
        /// <summary>
        /// Holds the number entered in the batch dialog. btnCallBack_Click parses it with
        /// StrToFloat and uses it as the new XLXSWLHQ_HSJG for "CLJG" or the new XLXSWLHQ_HSCGJG
        /// for "CGJG".
        /// </summary>
        protected HiddenField txtCallBackNum;
        /// <summary>
        /// Gives typed access to the master page so the toolbar switches and StandardEditButton can
        /// be reached without casting.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }
        /// <summary>
        /// Given to the base as CurEntity. GetSQL fills its QuerySelSql and adds to its Param
        /// collection before each grid bind.
        /// </summary>
        MaterialQuote entity = new MaterialQuote();
        /// <summary>
        /// Given to the base as CurQueryEntity. GetSQL, getPSCLWL and the date checks read the
        /// query conditions from its fields (CKRQ, BJCL, WLID, PSQK and others).
        /// </summary>
        ItemMarketPriceQuery qryEntity = new ItemMarketPriceQuery();
        #region PageEvent
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID is also the module id passed to GetRights below, so the rights read there
            // belong to this value.
            UMID = 100860032;
            UMName = "线缆销售报价物料行情";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            // WLHQInfo.aspx is the detail page that OpenInfo also opens; WLHQQuery.aspx is the
            // query page. Both open as 750 by 600 dialogs through PageWidth and PageHeight.
            sURLTarget = "WLHQInfo.aspx";
            sQueryURLTarget = "WLHQQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // New, copy and delete are turned off on the master toolbar. Editing goes through
            // StandardEditButton_Click, and price changes go through btnPLTZ and btnUpdatePrice.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            // The client id of btnGRWJGRefer is given to the base as the refresh target. Its
            // handler runs the query again and restores the selected row.
            this.sRefreshClientID = this.btnGRWJGRefer.ClientID;
            // These keys are read back from grdContentGrid.DataKeys: XLXSWLHQ_WLID and
            // XLXSWLHQ_YXQS identify a row, HQJCL, XLXSWLHQ_HSJG and XLXSWLHQ_HSCGJG drive the red
            // cell in moduleGV_RowDataBound, and XLXSBJCL_TYBZ blocks work on stopped materials.
            this.DataKeyNames = new string[] { "XLXSWLHQ_WLID", "XLXSWLHQ_YXQS","HQJCL", "XLXSWLHQ_HSJG", "XLXSWLHQ_HSCGJG", "XLXSBJCL_TYBZ" };//此处定义表的唯一序列编号--多个序列编号的时候使用','分隔--
            if (!this.IsPostBack)
            {
                // The query date defaults to today on first load. The first list therefore shows
                // the prices in force today, and Master_OnStandardQuery shows the price buttons.
                this.CurQueryEntity.FieldByName("CKRQ").Value = System.DateTime.Now.Date.ToString();
                // A caller that passes XLXSCLHQ_BJCLID limits the first list to that quote
                // material. It fills the BJCL condition, which GetSQL matches exactly and not with
                // like.
                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("XLXSCLHQ_BJCLID")))
                {
                    this.CurQueryEntity.FieldByName("BJCL").Value = this.PageParam.GetRTrimString("XLXSCLHQ_BJCLID");
                }
            }
            // All six price columns use XLBJDUtils.BJCLPriceDecimal. btnCallBack_Click rounds the
            // prices it derives to the same precision, so written and shown values agree.
            this.grdContentGrid.FindColumnExByFieldName("XLXSWLHQ_WSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.grdContentGrid.FindColumnExByFieldName("XLXSWLHQ_HSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.grdContentGrid.FindColumnExByFieldName("XLXSWLHQ_WSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.grdContentGrid.FindColumnExByFieldName("XLXSWLHQ_HSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.grdContentGrid.FindColumnExByFieldName("XLXSWLHQ_WSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.grdContentGrid.FindColumnExByFieldName("XLXSWLHQ_HSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            base.InitPage();//此为通用的框架页面初始化方法--主要包括快捷键，菜单等的处理--
            // Clearing OnClientClick and attaching StandardEditButton_Click makes Edit post back
            // to this page. The selection and stopped-material checks then run before the edit
            // dialog opens.
            this.Master.StandardEditButton.OnClientClick = "";
            this.Master.StandardEditButton.Click += new EventHandler(this.StandardEditButton_Click);//添加编辑事件
            //按钮权限设置
            bool b0 = false;
            bool b1 = false;
            bool b2 = false;
            bool b3 = false;
            // GetRights fills four flags for UMID. Of these, b1 decides whether both price buttons
            // are enabled.
            this.tSession.GetRights(this.UMID, out b0, out b1, out b2, out b3);
            // BJU013 is read as text and compared with "0", "1" and "2" here and in
            // btnPLTZ_DropDown and btnCallBack_Click.
            string SUP_PriSourceType = GetOption("BJU013");
            btnUpdatePrice.Enabled = false;
            // btnUpdatePrice is enabled only when BJU013 is not "1" and b1 is true. For example,
            // BJU013 "2" with b1 true enables it, and BJU013 "1" disables it whatever the rights.
            if (SUP_PriSourceType.Equals("1") || !b1)
            {
                btnUpdatePrice.Enabled = false;
            }
            else
            {
                btnUpdatePrice.Enabled = true;
            }
            if (b1)
            {
                btnPLTZ.Enabled = true;
            }
            else
            {
                btnPLTZ.Enabled = false;
            }
            // The query runs automatically only on first load. Later requests requery through the
            // query, paging, refresh and callback handlers.
            if (!this.IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        #endregion
        #region GridEvent
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // InitEntityByCondition runs first, so the date checks below and GetSQL read the
            // current conditions. Each date check compares CKRQ with today after ConvertDate. The
            // price buttons show only when today is being viewed, because both write paths write
            // rows dated today.
            this.InitEntityByCondition();
            // btnUpdatePrice also needs MaterialQuote.CheckModule to pass for module "100486007"
            // and the current user. btnPLTZ below depends on the date alone.
            if (CMISproConvert.ConvertDate(CurQueryEntity.FieldByName("CKRQ").Value.Trim()).Equals(CMISproConvert.ConvertDate(DateTime.Now)) && MaterialQuote.CheckModule("100486007", tSession.UserId))
            {
                btnUpdatePrice.Visible = true;
            }
            else
            {
                btnUpdatePrice.Visible = false;
            }
            if (CMISproConvert.ConvertDate(CurQueryEntity.FieldByName("CKRQ").Value.Trim()).Equals(CMISproConvert.ConvertDate(DateTime.Now)))
            {
                btnPLTZ.Visible = true;
            }
            else
            {
                btnPLTZ.Visible = false;
            }
            // GetSQL both returns the SQL and adds parameters to entity.Param, so it has to run
            // before the base query and GridDataBind use the entity.
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            base.Master_OnStandardQuery(sender, e);
            this.entity.GridDataBind(this.grdContentGrid, tSession);
        }
        /// <summary>
        /// 删除前
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Copies the selected row's keys into entity.Param under OLD_ names before the base
            // delete runs.
            entity.Param.Add("OLD_XLXSWLHQ_WLID", this.grdContentGrid.SelectedDataKey["OLD_XLXSWLHQ_WLID"].ToString());
            entity.Param.Add("OLD_XLXSWLHQ_YXQS", this.grdContentGrid.SelectedDataKey["XLXSWLHQ_YXQS"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// 自定义删除提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }
        /// <summary>
        /// 删除后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is rebuilt only after the base delete succeeds. The SQL is rebuilt first,
            // because GridDataBind reads QuerySelSql. The selection is then cleared, since the old
            // index may now point at a different row.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            this.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            this.entity.GridDataBind(this.grdContentGrid, tSession);
            this.grdContentGrid.SelectedIndex = -1;
            return true;
        }
        /// <summary>
        /// 绑定Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // LinkPageParam is reset to this row's XLXSWLHQ_WLID and XLXSWLHQ_YXQS before
                // base.moduleGV_RowDataBound runs, so the base call below sees the keys of the row
                // being bound.
                LinkPageParam.AddString("XLXSWLHQ_WLID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSWLHQ_WLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSWLHQ_YXQS", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSWLHQ_YXQS"].ToString().Trim());
                // True only when both XLXSWLHQ_HSJG and XLXSWLHQ_HSCGJG are zero. In that case
                // GetSQL has produced an HQJCL of 0 that carries no meaning, so no highlight is
                // wanted.
                bool BJH_HSJG = CMISproConvert.StrToFloat(this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSWLHQ_HSJG"].ToString().Trim()) == 0 && CMISproConvert.StrToFloat(this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSWLHQ_HSCGJG"].ToString().Trim()) == 0;
                // The cell used is one position to the right of the HQJCL column's index in
                // Columns, so the red colour lands on the HQJCL cell.
                int iBJCL = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("HQJCL")) + 1;
                // Red when HQJCL is zero or below, unless both prices are zero. For example, HSJG
                // 95 and HSCGJG 100 give HQJCL -5, which is red. HSJG 100 and HSCGJG 0 give HQJCL
                // 0 from the SQL case, which is also red. When both are 0, the cell stays
                // uncoloured.
                if (CMISproConvert.StrToFloat(this.grdContentGrid.DataKeys[e.Row.RowIndex]["HQJCL"].ToString().Trim()) <= 0 && !BJH_HSJG)
                {
                    e.Row.Cells[iBJCL].BackColor = Color.Red;
                }
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// OnPageIndexChanging;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt before the base paging, because paging binds the entity again.
            // The selection is cleared because row indexes differ on the new page.
            this.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region private method
        /// <summary>
        /// Builds the list query from the conditions in CurQueryEntity. Each condition that is not
        /// empty appends one clause and adds a matching parameter to entity.Param. The caller must
        /// store the result in entity.EntityTable.QuerySelSql before the grid binds.
        /// </summary>
        private string GetSQL()
        {
            StringBuilder strSQL = new StringBuilder();
            // BJCL is shown as the trimmed quote material id and its name joined by '|'. Missing
            // tax rates and prices come back as 0.0 through isnull.
            strSQL.AppendLine(" select XLXSBJCLWL_WLID as XLXSWLHQ_WLID,WL_MC,WL_GG,WL_TZ, WL_CL, isnull(XLXSBJCL_ZZSL,0.0) as XLXSBJCL_ZZSL,  rtrim(XLXSBJCL_BJCLID)||'|'||XLXSBJCL_BJCLMC as BJCL,  ");
            strSQL.AppendLine(" isnull(XLXSWLHQ_WSJG,0.0) as XLXSWLHQ_WSJG ,isnull(XLXSWLHQ_HSJG,0.0) as XLXSWLHQ_HSJG ,XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,isnull(XLXSWLHQ_BZ, ' ') as XLXSWLHQ_BZ ,isnull(XLXSWLHQ_WHRID, ' ') as XLXSWLHQ_WHRID,isnull(XLXSWLHQ_WHR, ' ') as XLXSWLHQ_WHR , XLXSWLHQ_WHSJ, ");
            strSQL.AppendLine(" isnull(XLXSWLHQ_WSJGF,0.0) as XLXSWLHQ_WSJGF ,isnull(XLXSWLHQ_HSJGF,0.0) as XLXSWLHQ_HSJGF,isnull(XLXSWLHQ_WSCGJG,0.0) as XLXSWLHQ_WSCGJG ,isnull(XLXSWLHQ_HSCGJG,0.0) as XLXSWLHQ_HSCGJG,isnull(XLXSBJCL_TYBZ,'N') as XLXSBJCL_TYBZ, ");
            // HQJCL is (HSJG - HSCGJG) / HSCGJG, passed through RoundFix with 14, times 100. It is
            // 0 when HSCGJG is 0, which avoids a division by zero. For example, HSJG 110 and
            // HSCGJG 100 give (10/100)*100 = 10.
            strSQL.AppendLine(" case  when isnull(XLXSWLHQ_HSCGJG,0.0) = 0.0 then 0.0 else RoundFix((isnull(XLXSWLHQ_HSJG,0.0) - isnull(XLXSWLHQ_HSCGJG,0.0))/isnull(XLXSWLHQ_HSCGJG,0.0),14)*100 end as HQJCL, ");
            strSQL.AppendLine(" XLXSBJCL_QYRQ,isnull(XLXSBJCL_TYBZ,'N') as XLXSBJCL_TYBZ,XLXSBJCL_TYRQ ");
            // XLXSBJCLWL is the driving table and the price rows are left-joined. A linked
            // material with no price in force on CKRQ still appears, with zero prices and a null
            // XLXSWLHQ_WLID, which the HQWS filter relies on.
            strSQL.AppendLine(" from XLXSBJCLWL left join ");
            strSQL.AppendLine(" ( ");
            strSQL.AppendLine(" select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG,XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,XLXSWLHQ_BZ,XLXSWLHQ_WHRID,XLXSWLHQ_WHR,XLXSWLHQ_WHSJ ");
            strSQL.AppendLine(" from XLXSWLHQ, ");
            strSQL.AppendLine(" ( ");
            // For each material, picks the latest XLXSWLHQ_YXQS among rows with a blank
            // XLXSWLHQ_JGBID that started on or before CKRQ and are open or end on or after it.
            // For example, with rows from day 1 to day 9 and from day 10 open-ended, CKRQ day 5
            // picks the day 1 row and day 12 picks the day 10 row.
            strSQL.AppendLine(" select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS ");
            strSQL.AppendLine(" from XLXSWLHQ ");
            strSQL.AppendLine(" where XLXSWLHQ_JGBID=' ' ");
            strSQL.AppendLine(" and XLXSWLHQ_YXQS<=:pCKRQ and (XLXSWLHQ_YXQZ is null or XLXSWLHQ_YXQZ>=:pCKRQ) ");
            // pCKRQ is added while the SQL is still being built. The same parameter is used in
            // both comparisons on the line above.
            this.entity.Param.Add("pCKRQ", this.CurQueryEntity.FieldByName("CKRQ").Value);
            strSQL.AppendLine(" group by XLXSWLHQ_WLID ");
            strSQL.AppendLine(" ) b ");
            // The outer query joins back to XLXSWLHQ on material and start date, keeping the
            // blank-XLXSWLHQ_JGBID filter. Only the row in force is returned for each material.
            strSQL.AppendLine(" where XLXSWLHQ_JGBID=' ' ");
            strSQL.AppendLine(" and XLXSWLHQ_WLID=WLID ");
            strSQL.AppendLine(" and XLXSWLHQ_YXQS=maxYXQS ");
            strSQL.AppendLine(" ) a on XLXSWLHQ_WLID=XLXSBJCLWL_WLID ");
            strSQL.AppendLine("  left join WL on WL_WLID = XLXSBJCLWL_WLID ");
            strSQL.AppendLine("  left join XLXSBJCL on XLXSBJCL_BJCLID = XLXSBJCLWL_BJCLID ");
            // Keeps only links to a quote material that has a name that is not blank and has
            // XLXSBJCL_BJHQ = '2'.
            strSQL.AppendLine(" where isnull(XLXSBJCL_BJCLMC, ' ')<> ' ' and XLXSBJCL_BJHQ = '2' ");//报价材料存在,报价后缀为线缆,根据查询条件查询物料行情，带出行情数据
            // BJCLID, BJCLMC and the material fields match anywhere in the value through like
            // '%text%'. The BJCL condition at the next group matches the id exactly.
            if (!CurQueryEntity.FieldByName("BJCLID").Value.Trim().Equals(""))
            {
                strSQL.AppendLine("                   and XLXSBJCL_BJCLID like :BJCLID ");
                this.entity.Param.Add("BJCLID", $"%{CurQueryEntity.FieldByName("BJCLID").Value.Trim()}%");
            }
            if (!CurQueryEntity.FieldByName("BJCLMC").Value.Trim().Equals(""))
            {
                strSQL.AppendLine("                   and XLXSBJCL_BJCLMC like :pBJCLMC ");
                this.entity.Param.Add("pBJCLMC", $"%{CurQueryEntity.FieldByName("BJCLMC").Value.Trim()}%");
            }
            if (!CurQueryEntity.FieldByName("BJCL").Value.Trim().Equals(""))
            {
                strSQL.AppendLine("           and XLXSBJCL_BJCLID = :pBJCL");
                this.entity.Param.Add("pBJCL", CurQueryEntity.FieldByName("BJCL").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("WLID").Value.Trim().Equals(""))
            {
                strSQL.AppendLine(" and XLXSBJCLWL_WLID like :pWLID ");
                this.entity.Param.Add("pWLID", $"%{CurQueryEntity.FieldByName("WLID").Value.Trim()}%" );
            }
            if (!CurQueryEntity.FieldByName("WLMC").Value.Trim().Equals(""))
            {
                strSQL.AppendLine(" and WL_MC like :pWLMC ");
                this.entity.Param.Add("pWLMC", $"%{CurQueryEntity.FieldByName("WLMC").Value.Trim()}%");
            }
            if (!CurQueryEntity.FieldByName("GGXH").Value.Trim().Equals(""))
            {
                strSQL.AppendLine(" and WL_GG like :pGGXH ");
                this.entity.Param.Add("pGGXH", $"%{CurQueryEntity.FieldByName("GGXH").Value.Trim()}%" );
            }
            if (!CurQueryEntity.FieldByName("TH").Value.Trim().Equals(""))
            {
                strSQL.AppendLine(" and WL_TZ like :pTH ");
                this.entity.Param.Add("pTH", $"%{CurQueryEntity.FieldByName("TH").Value.Trim()}%");
            }
            if (!CurQueryEntity.FieldByName("CZ").Value.Trim().Equals(""))
            {
                strSQL.AppendLine(" and WL_CL like :pCZ ");
                this.entity.Param.Add("pCZ", $"%{CurQueryEntity.FieldByName("CZ").Value.Trim()}%");
            }
            // PSQK needs the list of material ids from getPSCLWL. "已派生材料物料" keeps only the
            // materials in that list, "未派生材料物料" drops them, and any other value adds no clause.
            if (!CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals(""))
            {
                string sWLIDList = "";
                getPSCLWL(ref sWLIDList);
                if (CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals("已派生材料物料"))
                {
                    // The ids come from the database and are joined into an or-list by
                    // GetWhereEqual, with quotes doubled.
                    strSQL.AppendLine(" and  " + GetWhereEqual("XLXSBJCLWL_WLID", sWLIDList));
                }
                else if (CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals("未派生材料物料"))
                {
                    strSQL.AppendLine(" and  " + GetWhereNotEqual("XLXSBJCLWL_WLID", sWLIDList));
                }
            }
            // With HQWS "TRUE", only materials with no price row in force on CKRQ remain, because
            // the left join left XLXSWLHQ_WLID null.
            if (CurQueryEntity.FieldByName("HQWS").Value.Trim().ToUpper().Equals("TRUE"))
            {
                strSQL.AppendLine(" and isnull(XLXSWLHQ_WLID,' ') = ' ' ");
            }
            // Rows whose quote material is marked 'Y' in XLXSBJCL_TYBZ are hidden unless XSTYCL is
            // "TRUE".
            if (!CurQueryEntity.FieldByName("XSTYCL").Value.Trim().ToUpper().Equals("TRUE"))
            {
                strSQL.AppendLine(" and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
            }
            strSQL.AppendLine(" order by XLXSWLHQ_WLID  ");
            return strSQL.ToString();
        }
        /// <summary>
        /// Fills sWLIDList with every material id that is not blank found in columns
        /// XLXSCLQDWL_WLID01 to XLXSCLQDWL_WLID80 of XLXSCLQDWL, joined by commas. The list is left
        /// unchanged (empty from GetSQL) when PSQK is empty or no rows come back. Duplicates can
        /// remain, because union all keeps repeats across columns. A repeated id only repeats a
        /// term in the clause that is built from the list.
        /// </summary>
        private void getPSCLWL(ref string sWLIDList)
        {
            this.InitEntityByCondition();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder strSQL = new SqlBuilder(db);
            strSQL.Clear();
            if (!CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals(""))
            {
                strSQL.Add("  select WLID00 from  ( ");
                // PadLeft(2, '0') gives the column suffixes "01" to "80", so j = 7 reads
                // XLXSCLQDWL_WLID07.
                for (int j = 1; j <= 80; j++)
                {
                    if (j != 1)
                    {
                        strSQL.Add(" union all  ");
                    }
                    // ISNULL turns a null into ' ', which the outer filter then drops together
                    // with real blanks.
                    strSQL.Add("  select distinct ISNULL(XLXSCLQDWL_WLID" + j.ToString().PadLeft(2, '0') + ",' ') as WLID00 from  XLXSCLQDWL where 1 = 1   ");
                }
                strSQL.Add(" ) c where 1=1 and c.WLID00 <> ' ' ");
                DataSet dateSet = db.OpenDataSet(strSQL);
                if (dateSet != null && dateSet.Tables.Count > 0 && dateSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dateSet.Tables[0].Rows.Count; i++)
                    {
                        if (!dateSet.Tables[0].Rows[i][0].ToString().Trim().Equals(""))
                        {
                            sWLIDList = sWLIDList + dateSet.Tables[0].Rows[i][0].ToString().Trim() + ",";
                        }
                    }
                    // Removes the trailing comma left by the loop. For example, "A1,B2," becomes
                    // "A1,B2".
                    sWLIDList = sWLIDList.TrimStart(',').TrimEnd(',');
                }
            }
        }
        /// <summary>
        /// Turns a comma-separated list into an or-chain of equalities, doubling single quotes
        /// first so values cannot end the string literal. For example, ("F", "A1,B'2") becomes
        /// "A1,B''2" and then "(F='A1' or F='B''2')". Values that contain commas are split.
        /// </summary>
        public string GetWhereEqual(string p_FieldName, string p_Values)
        {
            p_Values = p_Values.Replace("'", "''");
            p_Values = p_Values.Replace(",", "' or " + p_FieldName + "='");
            p_Values = (p_FieldName + "='" + p_Values + "'");
            p_Values = "(" + p_Values + ")";
            return p_Values;
        }
        /// <summary>
        /// Same as GetWhereEqual, but builds an and-chain of inequalities. For example, ("F",
        /// "A1,B2") becomes "(F&lt;&gt;'A1' and F&lt;&gt;'B2')", which matches values equal to
        /// neither.
        /// </summary>
        public string GetWhereNotEqual(string p_FieldName, string p_Values)
        {
            p_Values = p_Values.Replace("'", "''");
            p_Values = p_Values.Replace(",", "' and " + p_FieldName + "<>'");
            p_Values = (p_FieldName + "<>'" + p_Values + "'");
            p_Values = "(" + p_Values + ")";
            return p_Values;
        }
        /// <summary>
        /// 打开详细页面
        /// </summary>
        /// <param name="tpCallAction">TPageCallAction enum--主要在详细界面显示的时候用来判断当前界面的显示方式</param>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            // Reads the selected row's keys directly, so the caller has to make sure SelectedIndex
            // is 0 or more. StandardEditButton_Click checks this before calling.
            this.InitEntityByCondition();
            //得到页面参数
            string XLXSWLHQ_WLID = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSWLHQ_WLID"].ToString().Trim();
            string XLXSWLHQ_YXQS = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSWLHQ_YXQS"].ToString().Trim();

            TPageParams PageParam = new TPageParams();//实例化页面参数对象
            PageParam.UrlPath = "WLHQInfo.aspx";//设置目标页面
            PageParam.AddString("XLXSWLHQ_WLID", XLXSWLHQ_WLID);
            PageParam.AddString("XLXSWLHQ_YXQS", XLXSWLHQ_YXQS);
            // The call action tells WLHQInfo.aspx how to show the row. StandardEditButton_Click
            // passes Edit.
            PageParam.CallAction = tpCallAction;
            base.OpenDialog(PageParam);//弹出窗口(刷新和关闭都在js中实现)
        }
        protected void btnGRWJGRefer_Click(object sender, EventArgs e)
        {
            // The index is saved because moduleGV_PageIndexChanging sets SelectedIndex to -1. It
            // is restored afterwards so the row chosen before the refresh stays selected.
            int iIndex = this.grdContentGrid.SelectedIndex;
            this.moduleGV_PageIndexChanging(null, null);
            this.grdContentGrid.SelectedIndex = iIndex;
        }
        protected void btnCallBack_Click(object sender, EventArgs e)
        {
            // Runs only when rows are checked or one row is selected. Otherwise the handler does
            // nothing and shows no message.
            if (!string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs) || this.grdContentGrid.SelectedIndex > -1)
            {
                string[] index;
                // Checked rows take priority when the grid has check boxes. RemoveEmptyEntries
                // drops empty pieces, so "0,3," gives the rows 0 and 3.
                if (this.grdContentGrid.CheckBox && !string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs))
                {
                    index = this.grdContentGrid.CheckedRowIndexs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    index = new[] { this.grdContentGrid.SelectedIndex.ToString() };
                }
                string WLID = "";
                bool isHaveHQ = false;
                bool isReplaceDay = true;
                // Both options and the CheckModule result are read once, before the loop, and hold
                // for every material in the batch.
                string CGUHQCGZDJGLYFS = GetOption(100486007, "CGU009");//行情中采购最低价格来源方式(0-全部采购 1-采购报价中的典型采购)
                string SUP_PriSourceType = GetOption("BJU013");//采购订单取采购价方式(1-使用报价管理中的销售报价销售行情中的采购价格保存到采购系统 2-生成采购单时系统根据物料取当前采购价格)
                bool CGUHQCGZDJGLYFSFZQX = MaterialQuote.CheckModule("100486007", tSession.UserId);//调整权限是否有制定行情采购最低价格来源方式权限
                // zzl is a percentage used to derive the prices without the tax rate from the
                // entered price. It falls back to 13 when a material has no price row or its
                // XLXSBJCL_ZZSL is 0.
                double zzl = 13;
                double wsjg = 0;
                double hsjg = 0;
                double wsjgf = 0;
                double hsjgf = 0;
                double wscgjg = 0;
                double hscgjg = 0;
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder strSQL = new SqlBuilder(db);
                strSQL.Clear();
                for (int i = 0; i < index.Length; i++)
                {
                    WLID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(index[i])]["XLXSWLHQ_WLID"].ToString().Trim();
                    strSQL.Clear();
                    // The first query takes the newest row for the material by XLXSWLHQ_YXQS,
                    // whatever its date, as the baseline. It also brings the tax rate through the
                    // quote-material join.
                    strSQL.Add("select XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG,XLXSBJCL_ZZSL from XLXSWLHQ ");
                    strSQL.Add(" left join XLXSBJCLWL on XLXSBJCLWL_WLID = XLXSWLHQ_WLID ");
                    strSQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID = XLXSBJCLWL_BJCLID ");
                    strSQL.Add(" where XLXSWLHQ_JGBID =' '  and XLXSWLHQ_WLID = :pWLID order by XLXSWLHQ_YXQS desc ");
                    strSQL.ParamByName("pWLID").Value = WLID;
                    DataSet dateSet = db.OpenDataSet(strSQL);
                    if (dateSet.Tables[0].Rows.Count > 0)
                    {
                        isHaveHQ = true;
                        zzl = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSBJCL_ZZSL"].ToString().Trim());
                        wsjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_WSJG"].ToString().Trim());
                        hsjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_HSJG"].ToString().Trim());
                        wsjgf = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_WSJGF"].ToString().Trim());
                        hsjgf = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_HSJGF"].ToString().Trim());
                        wscgjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_WSCGJG"].ToString().Trim());
                        hscgjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_HSCGJG"].ToString().Trim());
                        strSQL.Clear();
                        // The second query looks for a row that starts today. If one exists, its
                        // values replace the baseline and isReplaceDay marks that it will be
                        // updated in place, not inserted.
                        strSQL.Add("select XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG from XLXSWLHQ ");
                        strSQL.Add(" where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS = Convert(datetime,:pRQ) and XLXSWLHQ_WLID = :pWLID  order by XLXSWLHQ_YXQS desc ");
                        strSQL.ParamByName("pRQ").Value = CMISproConvert.ConvertDate(DateTime.Now);
                        strSQL.ParamByName("pWLID").Value = WLID;
                        DataSet dateSet2 = db.OpenDataSet(strSQL);
                        if (dateSet2.Tables[0].Rows.Count > 0)
                        {
                            isReplaceDay = true;
                            wsjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_WSJG"].ToString().Trim());
                            hsjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_HSJG"].ToString().Trim());
                            wsjgf = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_WSJGF"].ToString().Trim());
                            hsjgf = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_HSJGF"].ToString().Trim());
                            wscgjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_WSCGJG"].ToString().Trim());
                            hscgjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_HSCGJG"].ToString().Trim());
                        }
                        else
                        {
                            isReplaceDay = false;
                        }
                    }
                    else
                    {
                        // A material with no price row starts from all zero prices and the
                        // fallback rate of 13.
                        isHaveHQ = false;
                        wsjg = 0;
                        hsjg = 0;
                        wsjgf = 0;
                        hsjgf = 0;
                        wscgjg = 0;
                        hscgjg = 0;
                        zzl = 13;
                    }
                    if (zzl == 0)
                    {
                        zzl = 13;
                    }
                    // For "CLJG", the entered number becomes XLXSWLHQ_HSJG and XLXSWLHQ_WSJG is
                    // derived from it. For example, 113 with zzl 13 gives 113 / 1.13 = 100,
                    // rounded to BJCLPriceDecimal places. XLXSWLHQ_WSJGF and XLXSWLHQ_HSJGF keep
                    // their baseline values.
                    if (txtCallBackFlag.Value.Equals("CLJG"))
                    {
                        hsjg = CMISproConvert.StrToFloat(txtCallBackNum.Value);
                        wsjg = NumberUtils.RoundX(hsjg / (1 + (zzl / 100)), XLBJDUtils.BJCLPriceDecimal);
                        // When a new row will be inserted, the purchase prices are refreshed from
                        // GetCGPri if the user passes CheckModule and BJU013 is not "1". Otherwise
                        // the values read from the newest row are carried forward.
                        if (!isHaveHQ || !isReplaceDay)
                        {
                            if (CGUHQCGZDJGLYFSFZQX && !SUP_PriSourceType.Equals("1"))
                            {
                                hscgjg = MaterialQuote.GetCGPri(true, WLID, CGUHQCGZDJGLYFS);
                                wscgjg = MaterialQuote.GetCGPri(false, WLID, CGUHQCGZDJGLYFS);
                            }
                        }
                    }
                    else if (txtCallBackFlag.Value.Equals("CGJG"))
                    {
                        // For "CGJG", the entered number becomes XLXSWLHQ_HSCGJG and
                        // XLXSWLHQ_WSCGJG is derived the same way. For example, 56.5 with zzl 13
                        // gives 50. The other prices keep their baseline values.
                        hscgjg = CMISproConvert.StrToFloat(txtCallBackNum.Value);
                        wscgjg = NumberUtils.RoundX(hscgjg / (1 + (zzl / 100)), XLBJDUtils.BJCLPriceDecimal);
                    }
                    // There are three outcomes for each material: an older row but none today
                    // inserts a row for today and closes the previous one, a row today is updated
                    // in place, and no row at all inserts a first row for today.
                    if (isHaveHQ)
                    {
                        if (!isReplaceDay)
                        {
                            strSQL.Clear();
                            strSQL.Add(" insert into XLXSWLHQ(  ");
                            strSQL.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID, XLXSWLHQ_WSJG,XLXSWLHQ_HSJG, XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF, XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ,");
                            strSQL.Add("  XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG, ");
                            strSQL.Add("  XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ  )");
                            strSQL.Add(" values(");
                            strSQL.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG,:XLXSWLHQ_HSJG, :XLXSWLHQ_WSJGF, :XLXSWLHQ_HSJGF, :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ,");
                            strSQL.Add("  :XLXSWLHQ_HSCGJG,:XLXSWLHQ_WSCGJG, ");
                            strSQL.Add("  :XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ )");
                            strSQL.ParamByName("XLXSWLHQ_WSJG").Value = wsjg;
                            strSQL.ParamByName("XLXSWLHQ_HSJG").Value = hsjg;
                            strSQL.ParamByName("XLXSWLHQ_WSJGF").Value = wsjgf;
                            strSQL.ParamByName("XLXSWLHQ_HSJGF").Value = hsjgf;
                            strSQL.ParamByName("XLXSWLHQ_WSCGJG").Value = wscgjg;
                            strSQL.ParamByName("XLXSWLHQ_HSCGJG").Value = hscgjg;
                            strSQL.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                            strSQL.ParamByName("XLXSWLHQ_BZ").Value = "";
                            strSQL.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                            strSQL.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                            strSQL.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                            strSQL.ParamByName("XLXSWLHQ_WLID").Value = WLID;
                            // The new row is inserted before the previous one is closed. The
                            // update below looks only at rows starting on or before yesterday, so
                            // it cannot pick the row just inserted.
                            db.ExecSQL(strSQL);
                            strSQL.Clear();
                            // Sets XLXSWLHQ_YXQZ to yesterday on the latest row that starts on or
                            // before yesterday and is still open. The date ranges stay in
                            // sequence, and GetSQL's date filter finds a single row in force.
                            strSQL.Add(" update XLXSWLHQ set XLXSWLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                            strSQL.Add("  where XLXSWLHQ_JGBID=' '");
                            strSQL.Add("   and XLXSWLHQ_WLID=:pWLID");
                            strSQL.Add("   and XLXSWLHQ_YXQS=");
                            strSQL.Add("  (");
                            strSQL.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                            strSQL.Add("       from XLXSWLHQ");
                            strSQL.Add("       where XLXSWLHQ_JGBID=' ' ");
                            strSQL.Add("       and XLXSWLHQ_WLID=:pWLID");
                            strSQL.Add("       and XLXSWLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                            strSQL.Add("   )");
                            strSQL.Add("   and XLXSWLHQ_YXQZ is null ");
                            strSQL.ParamByName("pWLID").Value = WLID;
                            strSQL.ParamByName("pYXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                            db.ExecSQL(strSQL);
                        }
                        else
                        {
                            strSQL.Clear();
                            strSQL.Add(" update XLXSWLHQ ");
                            strSQL.Add(" set XLXSWLHQ_WSJG = :XLXSWLHQ_WSJG,XLXSWLHQ_HSJG=:XLXSWLHQ_HSJG,XLXSWLHQ_HSJGF=:XLXSWLHQ_HSJGF,XLXSWLHQ_WSJGF=:XLXSWLHQ_WSJGF, ");
                            strSQL.Add(" XLXSWLHQ_HSCGJG=:XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG=:XLXSWLHQ_WSCGJG, ");
                            strSQL.Add("   XLXSWLHQ_YXQS = :XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ = :XLXSWLHQ_YXQZ, XLXSWLHQ_BZ = :XLXSWLHQ_BZ, XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ");
                            // Matches today's row by start date and material and overwrites every
                            // price, the maintainer and the maintenance time.
                            strSQL.Add("  where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID ");
                            strSQL.ParamByName("XLXSWLHQ_WSJG").Value = wsjg;
                            strSQL.ParamByName("XLXSWLHQ_HSJG").Value = hsjg;
                            strSQL.ParamByName("XLXSWLHQ_WSJGF").Value = wsjgf;
                            strSQL.ParamByName("XLXSWLHQ_HSJGF").Value = hsjgf;
                            strSQL.ParamByName("XLXSWLHQ_WSCGJG").Value = wscgjg;
                            strSQL.ParamByName("XLXSWLHQ_HSCGJG").Value = hscgjg;
                            strSQL.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                            strSQL.ParamByName("XLXSWLHQ_BZ").Value = "";
                            strSQL.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                            strSQL.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                            strSQL.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                            strSQL.ParamByName("pRQ").Value = CMISproConvert.ConvertDate(DateTime.Now);
                            strSQL.ParamByName("pWLID").Value = WLID;
                            db.ExecSQL(strSQL);
                        }
                    }
                    else
                    {
                        // With no earlier row, the inserted row is the material's first. There is
                        // nothing to close.
                        strSQL.Clear();
                        strSQL.Add(" insert into XLXSWLHQ(  ");
                        strSQL.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID, XLXSWLHQ_WSJG,XLXSWLHQ_HSJG, XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF, XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ,");
                        strSQL.Add("  XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG, ");
                        strSQL.Add("  XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ  )");
                        strSQL.Add(" values(");
                        strSQL.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG,:XLXSWLHQ_HSJG, :XLXSWLHQ_WSJGF, :XLXSWLHQ_HSJGF, :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ,");
                        strSQL.Add("  :XLXSWLHQ_HSCGJG,:XLXSWLHQ_WSCGJG, ");
                        strSQL.Add("  :XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ )");
                        strSQL.ParamByName("XLXSWLHQ_WSJG").Value = wsjg;
                        strSQL.ParamByName("XLXSWLHQ_HSJG").Value = hsjg;
                        strSQL.ParamByName("XLXSWLHQ_WSJGF").Value = wsjgf;
                        strSQL.ParamByName("XLXSWLHQ_HSJGF").Value = hsjgf;
                        strSQL.ParamByName("XLXSWLHQ_WSCGJG").Value = wscgjg;
                        strSQL.ParamByName("XLXSWLHQ_HSCGJG").Value = hscgjg;
                        strSQL.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                        strSQL.ParamByName("XLXSWLHQ_BZ").Value = "";
                        strSQL.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                        strSQL.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                        strSQL.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                        strSQL.ParamByName("XLXSWLHQ_WLID").Value = WLID;
                        db.ExecSQL(strSQL);
                    }
                }
                this.ShowMessage("更新完成！");
                // The grid is refreshed after all writes, so the new prices and HQJCL highlights
                // show at once with the selection kept.
                this.btnGRWJGRefer_Click(null, null);
            }
        }
        #endregion
        /// <summary>
        /// The menu is built again on every drop-down from BJU013. "1" offers only "CLJG", "2"
        /// offers only "CGJG", "0" offers both, and any other value leaves the menu empty.
        /// MenuAreaUpdate then redraws it.
        /// </summary>
        protected void btnPLTZ_DropDown(object sender, EventArgs e)
        {
            string SUP_PriSourceType = GetOption("BJU013");//采购订单取采购价方式(1-使用报价管理中的销售报价销售行情中的采购价格保存到采购系统 2-生成采购单时系统根据物料取当前采购价格)
            this.btnPLTZ.Nodes.Clear();
            if (SUP_PriSourceType.Equals("1"))
            {
                btnPLTZ.Nodes.Add(new gtTreeNode("CLJG", "材料价格"));
            }
            else if (SUP_PriSourceType.Equals("2"))
            {
                this.btnPLTZ.Nodes.Add(new gtTreeNode("CGJG", "采购价格"));
            }
            else if (SUP_PriSourceType.Equals("0"))
            {
                btnPLTZ.Nodes.Add(new gtTreeNode("CLJG", "材料价格"));
                this.btnPLTZ.Nodes.Add(new gtTreeNode("CGJG", "采购价格"));
            }
            this.MenuAreaUpdate();
        }

        protected void btnPLTZ_MenuItemClick(object sender, string ItemIndex)
        {
            // A selection or at least one checked row is required before any check or dialog runs.
            if (string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs) && this.grdContentGrid.SelectedIndex <= -1)
            {
                this.ShowMessage("请选择需要处理的记录！");
                return;
            }
            string[] index;
            // Stopped materials block the whole action. With no checked rows, the selected row is
            // tested. Otherwise each checked row is tested, and the first stopped one ends the
            // action with its material id in the message.
            if (string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs))
            {
                string XLXSBJCL_TYBZ = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJCL_TYBZ"].ToString().Trim();
                if (XLXSBJCL_TYBZ.Equals("Y"))
                {
                    this.ShowMessage("物料对应的报价材料已停用！");
                    return;
                }
            }
            else
            {
                string[] sarr = this.grdContentGrid.CheckedRowIndexs.Split(",".ToCharArray());
                int j;
                string iRow;
                int iIndex;
                string XLXSBJCL_TYBZ, XLXSWLHQ_WLID;
                for (j = 0; j < sarr.Length; j++)
                {
                    iRow = sarr[j];
                    iIndex = CMISproConvert.StrToInt(iRow);
                    XLXSBJCL_TYBZ = this.grdContentGrid.DataKeys[iIndex]["XLXSBJCL_TYBZ"].ToString().Trim();
                    XLXSWLHQ_WLID = this.grdContentGrid.DataKeys[iIndex]["XLXSWLHQ_WLID"].ToString().Trim();
                    if (XLXSBJCL_TYBZ.Equals("Y"))
                    {
                        this.ShowMessage("物料[" + XLXSWLHQ_WLID + "]对应的报价材料已停用！");
                        return;
                    }
                }
            }
            // The rows that will be written are chosen the same way as in btnCallBack_Click, so
            // the checks here cover the same rows the callback will process.
            if (this.grdContentGrid.CheckBox && !string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs))
            {
                index = this.grdContentGrid.CheckedRowIndexs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                index = new[] { this.grdContentGrid.SelectedIndex.ToString() };
            }
            string sWLIDS = "";
            for (int i = 0; i < index.Length; i++)
            {
                sWLIDS = sWLIDS + this.grdContentGrid.DataKeys[CMISproConvert.StrToInt(index[i])]["XLXSWLHQ_WLID"].ToString().Trim() + ",";
            }
            // Builds a comma list of the selected material ids for the XLXSBJCL_JGYBJCLID check
            // below. For example, rows with ids A1 and B2 give "A1,B2".
            sWLIDS = sWLIDS.TrimEnd(',');

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder strSQL = new SqlBuilder(db);
            strSQL.Clear();
            // Finds any selected material whose quote material has an XLXSBJCL_JGYBJCLID that is
            // not blank. If one is found, the whole batch is refused, and the message names the
            // first such quote material as "【id|name】".
            strSQL.Add("select A.XLXSBJCL_BJCLID,A.XLXSBJCL_BJCLMC from XLXSBJCLWL ");
            strSQL.Add(" left join XLXSBJCL A on A.XLXSBJCL_BJCLID = XLXSBJCLWL_BJCLID  ");
            strSQL.Add(" LEFT JOIN XLXSBJCL B ON A.XLXSBJCL_JGYBJCLID = B.XLXSBJCL_BJCLID  ");
            strSQL.Add(" where 1 = 1 and ISNULL(A.XLXSBJCL_JGYBJCLID, ' ') <> ' '  ");
            strSQL.Add(" and  " + CMISproDataBase.GetWhereEqual("XLXSBJCLWL_WLID", sWLIDS));
            DataSet dateSet = db.OpenDataSet(strSQL);
            if (dateSet.Tables[0].Rows.Count > 0)
            {
                string sBJCLID = "【" + dateSet.Tables[0].Rows[0][0].ToString().Trim() + "|" + dateSet.Tables[0].Rows[0][1].ToString().Trim() + "】";
                this.ShowMessage(sBJCLID + "下的物料应通过填写加工费维护价格，不允许批量调整！");
                return;
            }
            // The hidden fields are cleared before the dialog opens, so btnCallBack_Click sees
            // only values set for this batch.
            txtCallBackFlag.Value = "";
            txtCallBackNum.Value = "";

            // An item that is not recognised falls through without opening a dialog.
            switch (ItemIndex)
            {
                case "CLJG": //设置材料价格
                    this.UpdatePrice_CLJG();
                    return;
                case "CGJG": //设置采购价格
                    this.UpdatePrice_CGJG();
                    return;
            }
        }
        //设置价格
        private void UpdatePrice_CLJG()
        {
            // Passes FLAG and the client ids of the two hidden fields and of btnCallBack to
            // WLHQ_PLSZInfo.aspx. UpdatePrice_CGJG differs only in its FLAG value.
            TPageParams PageParam = new TPageParams();
            PageParam.UrlPath = "WLHQ_PLSZInfo.aspx";
            PageParam.AddString("FLAG", "CLJG");
            PageParam.AddString("txtCallBackFlagCID", txtCallBackFlag.ClientID);
            PageParam.AddString("txtCallBackNumCID", txtCallBackNum.ClientID);
            PageParam.AddString("btnCallBackCID", this.btnCallBack.ClientID);
            this.OpenDialog(PageParam);
        }
        private void UpdatePrice_CGJG()
        {
            TPageParams PageParam = new TPageParams();
            PageParam.UrlPath = "WLHQ_PLSZInfo.aspx";
            PageParam.AddString("FLAG", "CGJG");
            PageParam.AddString("txtCallBackFlagCID", txtCallBackFlag.ClientID);
            PageParam.AddString("txtCallBackNumCID", txtCallBackNum.ClientID);
            PageParam.AddString("btnCallBackCID", this.btnCallBack.ClientID);
            this.OpenDialog(PageParam);
        }
        #region 更新物料采购价格
        /// <summary>
        /// 更新物料采购价格
        /// </summary>
        protected void btnUpdatePrice_Click(object sender, EventArgs e)
        {
            // Checks the selection and stopped materials the same way as btnPLTZ_MenuItemClick,
            // but does not check XLXSBJCL_JGYBJCLID here. That check is made per material inside
            // the loop.
            if (string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs) && this.grdContentGrid.SelectedIndex <= -1)
            {
                this.ShowMessage("请选择需要处理的记录！");
                return;
            }
            string[] index;
            if (string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs))
            {
                string XLXSBJCL_TYBZ = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJCL_TYBZ"].ToString().Trim();
                if (XLXSBJCL_TYBZ.Equals("Y"))
                {
                    this.ShowMessage("物料对应的报价材料已停用！");
                    return;
                }
            }
            else
            {
                string[] sarr = this.grdContentGrid.CheckedRowIndexs.Split(",".ToCharArray());
                int j;
                string iRow;
                int iIndex;
                string XLXSBJCL_TYBZ, XLXSWLHQ_WLID;
                for (j = 0; j < sarr.Length; j++)
                {
                    iRow = sarr[j];
                    iIndex = CMISproConvert.StrToInt(iRow);
                    XLXSBJCL_TYBZ = this.grdContentGrid.DataKeys[iIndex]["XLXSBJCL_TYBZ"].ToString().Trim();
                    XLXSWLHQ_WLID = this.grdContentGrid.DataKeys[iIndex]["XLXSWLHQ_WLID"].ToString().Trim();
                    if (XLXSBJCL_TYBZ.Equals("Y"))
                    {
                        this.ShowMessage("物料[" + XLXSWLHQ_WLID + "]对应的报价材料已停用！");
                        return;
                    }
                }
            }

            if (this.grdContentGrid.CheckBox && !string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs))
            {
                index = this.grdContentGrid.CheckedRowIndexs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                index = new[] { this.grdContentGrid.SelectedIndex.ToString() };
            }
            string sMsg = "将用最新进价更新选中记录的采购价格，是否继续？";
            // The confirmation takes two requests. When IsQD has no answer yet, Ask is called and
            // nothing is written in this request. The writes run only on a request where IsQD
            // already holds an answer other than "N".
            Confirm.Register("IsQD", sMsg);
            this.Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                this.Confirm.Ask("IsQD");
            }
            else
            {
                if (this.Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                string WLID, strSQL;
                string CGUHQCGZDJGLYFS = GetOption(100486007, "CGU009");//行情中采购最低价格来源方式(0-全部采购 1-采购报价中的典型采购)
                bool isHaveHQ = false;
                bool isReplaceDay = true;
                double wsjg = 0;
                double hsjg = 0;
                double wsjgf = 0;
                double hsjgf = 0;
                double wscgjg = 0;
                double hscgjg = 0;
                for (int i = 0; i < index.Length; i++)
                {
                    // Each material is handled on its own, and results are not rolled back if a
                    // later one fails.
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder strSQLInfo = new SqlBuilder(db);
                    strSQLInfo.Clear();
                    WLID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(index[i])]["XLXSWLHQ_WLID"].ToString().Trim();
                    //获取物料是否设置定制类报价材料
                    strSQLInfo.Clear();
                    // Reads the first quote material linked to the material. If that quote
                    // material has an XLXSBJCL_JGYBJCLID that is not blank, the material is
                    // skipped without a message.
                    strSQLInfo.Add("select XLXSBJCLWL_BJCLID from XLXSBJCLWL ");
                    strSQLInfo.Add(" where XLXSBJCLWL_WLID = :pWLID  ");
                    strSQLInfo.ParamByName("pWLID").Value = WLID;
                    DataSet dateSetWLBJ = db.OpenDataSet(strSQLInfo);
                    if (dateSetWLBJ.Tables[0].Rows.Count > 0)
                    {
                        //存在定制类报价材料不更新
                        strSQL = "select top 1 XLXSBJCL_BJCLID  FROM XLXSBJCL WHERE XLXSBJCL_BJCLID = '"+ dateSetWLBJ.Tables[0].Rows[0][0].ToString().Trim().Replace("'", "''") + "' and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' ' ";
                        if (CMISproDataBase.ExistsRecord("DBERP", strSQL))
                        {
                            continue;
                        }
                    }
                    strSQLInfo.Clear();
                    // Newest row by XLXSWLHQ_YXQS as the baseline, as in btnCallBack_Click. A row
                    // that starts today, found next, overrides it.
                    strSQLInfo.Add("select XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG from XLXSWLHQ ");
                    strSQLInfo.Add(" where XLXSWLHQ_JGBID =' '  and XLXSWLHQ_WLID = :pWLID order by XLXSWLHQ_YXQS desc ");
                    strSQLInfo.ParamByName("pWLID").Value = WLID;
                    DataSet dateSet = db.OpenDataSet(strSQLInfo);
                    if (dateSet.Tables[0].Rows.Count > 0)
                    {
                        isHaveHQ = true;
                        wsjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_WSJG"].ToString().Trim());
                        hsjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_HSJG"].ToString().Trim());
                        wsjgf = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_WSJGF"].ToString().Trim());
                        hsjgf = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_HSJGF"].ToString().Trim());
                        wscgjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_WSCGJG"].ToString().Trim());
                        hscgjg = CMISproConvert.StrToFloat(dateSet.Tables[0].Rows[0]["XLXSWLHQ_HSCGJG"].ToString().Trim());
                    }
                    else
                    {
                        isHaveHQ = false;
                        wsjg = 0;
                        hsjg = 0;
                        wsjgf = 0;
                        hsjgf = 0;
                        wscgjg = 0;
                        hscgjg = 0;
                    }
                    strSQLInfo.Clear();
                    strSQLInfo.Add("select XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG from XLXSWLHQ ");
                    strSQLInfo.Add(" where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS = Convert(datetime,:pRQ) and XLXSWLHQ_WLID = :pWLID  order by XLXSWLHQ_YXQS desc ");
                    strSQLInfo.ParamByName("pRQ").Value = CMISproConvert.ConvertDate(DateTime.Now);
                    strSQLInfo.ParamByName("pWLID").Value = WLID;
                    DataSet dateSet2 = db.OpenDataSet(strSQLInfo);
                    if (dateSet2.Tables[0].Rows.Count > 0)
                    {
                        isReplaceDay = true;
                        wsjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_WSJG"].ToString().Trim());
                        hsjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_HSJG"].ToString().Trim());
                        wsjgf = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_WSJGF"].ToString().Trim());
                        hsjgf = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_HSJGF"].ToString().Trim());
                        wscgjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_WSCGJG"].ToString().Trim());
                        hscgjg = CMISproConvert.StrToFloat(dateSet2.Tables[0].Rows[0]["XLXSWLHQ_HSCGJG"].ToString().Trim());
                    }
                    else
                    {
                        isReplaceDay = false;
                    }
                    // Both purchase prices are replaced from GetCGPri for every material that
                    // reaches this point, whatever was read above. The first argument chooses
                    // which of the two prices is returned.
                    hscgjg = MaterialQuote.GetCGPri(true, WLID, CGUHQCGZDJGLYFS);
                    wscgjg = MaterialQuote.GetCGPri(false, WLID, CGUHQCGZDJGLYFS);
                    if (isHaveHQ)
                    {
                        // An older row with none today gets a new row for today, carrying the
                        // other prices and holding the new purchase prices, and the previous open
                        // row is closed on the day before.
                        if (!isReplaceDay)
                        {
                            strSQLInfo.Clear();
                            strSQLInfo.Add(" insert into XLXSWLHQ(  ");
                            strSQLInfo.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID, XLXSWLHQ_WSJG,XLXSWLHQ_HSJG, XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF, XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ,");
                            strSQLInfo.Add("  XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG, ");
                            strSQLInfo.Add("  XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ  )");
                            strSQLInfo.Add(" values(");
                            strSQLInfo.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG,:XLXSWLHQ_HSJG, :XLXSWLHQ_WSJGF, :XLXSWLHQ_HSJGF, :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ,");
                            strSQLInfo.Add("  :XLXSWLHQ_HSCGJG,:XLXSWLHQ_WSCGJG, ");
                            strSQLInfo.Add("  :XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ )");
                            strSQLInfo.ParamByName("XLXSWLHQ_WSJG").Value = wsjg;
                            strSQLInfo.ParamByName("XLXSWLHQ_HSJG").Value = hsjg;
                            strSQLInfo.ParamByName("XLXSWLHQ_WSJGF").Value = wsjgf;
                            strSQLInfo.ParamByName("XLXSWLHQ_HSJGF").Value = hsjgf;
                            strSQLInfo.ParamByName("XLXSWLHQ_WSCGJG").Value = wscgjg;
                            strSQLInfo.ParamByName("XLXSWLHQ_HSCGJG").Value = hscgjg;
                            strSQLInfo.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                            strSQLInfo.ParamByName("XLXSWLHQ_BZ").Value = "";
                            strSQLInfo.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                            strSQLInfo.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                            strSQLInfo.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                            strSQLInfo.ParamByName("XLXSWLHQ_WLID").Value = WLID;
                            db.ExecSQL(strSQLInfo);
                            strSQLInfo.Clear();
                            strSQLInfo.Add(" update XLXSWLHQ set XLXSWLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                            strSQLInfo.Add("  where XLXSWLHQ_JGBID=' '");
                            strSQLInfo.Add("   and XLXSWLHQ_WLID=:pWLID");
                            strSQLInfo.Add("   and XLXSWLHQ_YXQS=");
                            strSQLInfo.Add("  (");
                            strSQLInfo.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                            strSQLInfo.Add("       from XLXSWLHQ");
                            strSQLInfo.Add("       where XLXSWLHQ_JGBID=' ' ");
                            strSQLInfo.Add("       and XLXSWLHQ_WLID=:pWLID");
                            strSQLInfo.Add("       and XLXSWLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                            strSQLInfo.Add("   )");
                            strSQLInfo.Add("   and XLXSWLHQ_YXQZ is null ");
                            strSQLInfo.ParamByName("pWLID").Value = WLID;
                            strSQLInfo.ParamByName("pYXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                            db.ExecSQL(strSQLInfo);
                        }
                    }
                    else
                    {
                        // A material with no row first gets a row for today with all prices zero.
                        // The update at the next block then writes the GetCGPri purchase prices
                        // into it.
                        strSQLInfo.Clear();
                        strSQLInfo.Add(" insert into XLXSWLHQ(  ");
                        strSQLInfo.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID, XLXSWLHQ_WSJG,XLXSWLHQ_HSJG, XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF, XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ,");
                        strSQLInfo.Add("  XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG, ");
                        strSQLInfo.Add("  XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ  )");
                        strSQLInfo.Add(" values(");
                        strSQLInfo.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG,:XLXSWLHQ_HSJG, :XLXSWLHQ_WSJGF, :XLXSWLHQ_HSJGF, :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ,");
                        strSQLInfo.Add("  :XLXSWLHQ_HSCGJG,:XLXSWLHQ_WSCGJG, ");
                        strSQLInfo.Add("  :XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ )");
                        strSQLInfo.ParamByName("XLXSWLHQ_WSJG").Value = 0;
                        strSQLInfo.ParamByName("XLXSWLHQ_HSJG").Value = 0;
                        strSQLInfo.ParamByName("XLXSWLHQ_WSJGF").Value = 0;
                        strSQLInfo.ParamByName("XLXSWLHQ_HSJGF").Value = 0;
                        strSQLInfo.ParamByName("XLXSWLHQ_WSCGJG").Value = 0;
                        strSQLInfo.ParamByName("XLXSWLHQ_HSCGJG").Value = 0;
                        strSQLInfo.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                        strSQLInfo.ParamByName("XLXSWLHQ_BZ").Value = "";
                        strSQLInfo.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                        strSQLInfo.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                        strSQLInfo.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                        strSQLInfo.ParamByName("XLXSWLHQ_WLID").Value = WLID;
                        db.ExecSQL(strSQLInfo);
                    }
                    //(2)如果更新采购价格又更新当前材料现行行情；

                    if (isReplaceDay || !isHaveHQ)
                    {
                        strSQLInfo.Clear();
                        strSQLInfo.Add(" update XLXSWLHQ ");
                        strSQLInfo.Add(" set XLXSWLHQ_WSJG = :XLXSWLHQ_WSJG,XLXSWLHQ_HSJG=:XLXSWLHQ_HSJG,XLXSWLHQ_HSJGF=:XLXSWLHQ_HSJGF,XLXSWLHQ_WSJGF=:XLXSWLHQ_WSJGF, ");
                        strSQLInfo.Add(" XLXSWLHQ_HSCGJG=:XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG=:XLXSWLHQ_WSCGJG, ");
                        strSQLInfo.Add("   XLXSWLHQ_YXQS = :XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ = :XLXSWLHQ_YXQZ, XLXSWLHQ_BZ = :XLXSWLHQ_BZ, XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ");
                        strSQLInfo.Add("  where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID ");
                        strSQLInfo.ParamByName("XLXSWLHQ_WSJG").Value = wsjg;
                        strSQLInfo.ParamByName("XLXSWLHQ_HSJG").Value = hsjg;
                        strSQLInfo.ParamByName("XLXSWLHQ_WSJGF").Value = wsjgf;
                        strSQLInfo.ParamByName("XLXSWLHQ_HSJGF").Value = hsjgf;
                        strSQLInfo.ParamByName("XLXSWLHQ_WSCGJG").Value = wscgjg;
                        strSQLInfo.ParamByName("XLXSWLHQ_HSCGJG").Value = hscgjg;
                        strSQLInfo.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.ConvertDate(DateTime.Now);
                        strSQLInfo.ParamByName("XLXSWLHQ_BZ").Value = "";
                        strSQLInfo.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                        strSQLInfo.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                        strSQLInfo.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                        strSQLInfo.ParamByName("pRQ").Value = CMISproConvert.ConvertDate(DateTime.Now);
                        strSQLInfo.ParamByName("pWLID").Value = WLID;
                        db.ExecSQL(strSQLInfo);
                    }
                }
                this.ShowMessage("更新完成！");
                this.btnGRWJGRefer_Click(null, null);
            }
        }
        #endregion
        #region 编辑界面
        /// <summary>
        /// 编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void StandardEditButton_Click(object sender, EventArgs e)
        {
            // Editing needs a single selected row. Checked rows alone are not enough, because
            // OpenInfo reads SelectedIndex.
            if (this.grdContentGrid.SelectedIndex < 0)//未选中要操作的数据
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }
            string XLXSBJCL_TYBZ = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJCL_TYBZ"].ToString().Trim();
            // A row whose quote material is marked 'Y' in XLXSBJCL_TYBZ cannot be opened for
            // editing.
            if (XLXSBJCL_TYBZ.Equals("Y"))
            {
                this.ShowMessage("物料对应的报价材料已停用！");
                return;
            }
            this.OpenInfo(TPageCallAction.Edit);
        }
        #endregion
    }
}

/*
 * Lists the price range rows stored for one quote material, chosen by the BJCLID page parameter,
 * in a single grid page built on SingleGridBase. Page_Load fills the base class settings on every
 * request and runs the standard query only on first load. Paging and the refresh button rebuild
 * the same select through GetQuerySelSQL before the base class runs it. The master toolbar's
 * query, new, copy and delete buttons are switched off. Two toolbar buttons open dialogs for the
 * material's ranges, and each dialog is handed the refresh button's client id; btnRefresh_Click
 * reloads the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.CableSalesQuote;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.BaseData;
using BraraRia.N_MODEL.Worksheet;
using BraraRia.N_MODEL.WorkFlowx;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    public class MaterialQuoteRangeList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnFD;
        protected gtToolButton btnKR;
        protected gtButton btnRefresh;
        protected gtGridView grdContentGrid;

        /// <summary>
        /// A single entity instance serves querying, binding and delete, and its
        /// EntityTable.QuerySelSql must be set before each base query or paging call because the
        /// select depends on the current BJCLID.
        /// </summary>
        private MaterialQuoteRangeEntity entity = new MaterialQuoteRangeEntity();
        new public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }
        #region 事件
        /// <summary>
        /// Every base setting is assigned before base.InitPage, on postbacks too, so that InitPage
        /// sees the module id, grid, entity and data keys.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860012;
            this.UMName = "线缆销售报价材料";
            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            this.sURLTarget = "XLXSBJCL_HQFDInfo.aspx"; //弹出窗口的主页面，可以根据情况，修改该变量,根据模块的主页面的名字
            this.PageHeight = 500;
            this.PageWidth = 700;

            //页面参数初始化
            this.CurMaster.EnableQueryBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;

            // The two key columns together identify a row, and BeforeDelete and RowDataBound both
            // read them from the grid's data keys.
            this.DataKeyNames = new string[] { "XLXSCLHQFD_CLHQDH", "XLXSCLHQFD_BJCLID" };
            string BJCLID = PageParam.GetRTrimString("BJCLID"); 
            //根据当前是否已经使用设定分段按钮是否显示
            Boolean used = PageParam.GetBool("USED");
            if (used == true)
            { btnFD.Visible = false; btnKR.Visible =true; }
            else
            { btnFD.Visible = true; btnKR.Visible =false; }
            // All four price columns show the same number of decimal places, taken from
            // XLBJDUtils.BJCLPriceDecimal.
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQFD_HSJGS").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQFD_HSJGZ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQFD_CLJGS").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQFD_CLJGZ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            base.InitPage();

            //界面初始化显示数据
           if (!IsPostBack)
                Master_OnStandardQuery(null, null);
        }

        /// <summary>
        /// The select is replaced first, then the base query runs it, and the result is bound to
        /// the grid with the page's session.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL();
            base.Master_OnStandardQuery(sender, e);
            this.entity.GridDataBind(this.grdContentGrid,this.tSession);
        }

        /// <summary>
        /// Resetting SelectedIndex stops a row selected on the old page from staying selected on
        /// the new one.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL();
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);

        }


        /// <summary>
        /// 删除前设置选中行的主键参数
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // SelectedDataKey is read without a check, so a row must be selected before delete
            // runs.
            entity.Param.Add("XLXSCLHQFD_CLHQDH", grdContentGrid.SelectedDataKey["XLXSCLHQFD_CLHQDH"].ToString());
            entity.Param.Add("XLXSCLHQFD_BJCLID", grdContentGrid.SelectedDataKey["XLXSCLHQFD_BJCLID"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            bool DeleteSuccess = base.Master_BeforeDeleteAction(sender, e);

            return DeleteSuccess;
        }
        #endregion

        #region 控件事件

        /// <summary>
        /// For data rows only, both keys are trimmed and added to LinkPageParam as CLHQDH and
        /// BJCLID before the base handler runs, and header and footer rows are skipped.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("CLHQDH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLHQFD_CLHQDH"].ToString().Trim());
                LinkPageParam.AddString("BJCLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLHQFD_BJCLID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);

        }
        #endregion

        #region 自定义函数
        /// <summary>
        /// A null BJCLID becomes an empty string and single quotes are doubled, so A'1 becomes the
        /// literal 'A''1'. Rows come back in ascending XLXSCLHQFD_HSJGS order.
        /// </summary>
        private string GetQuerySelSQL()
        {
            string BJCLID = PageParam.GetRTrimString("BJCLID"); 

            string SelSql;
            SelSql = "select XLXSCLHQFD_BJCLID,XLXSCLHQFD_CLHQDH,XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ,XLXSCLHQFD_WHR,XLXSCLHQFD_WHRID,XLXSCLHQFD_WHSJ from XLXSCLHQFD where  XLXSCLHQFD_BJCLID='" + (BJCLID ?? "").Replace("'", "''") + "'order by XLXSCLHQFD_HSJGS ";
            return SelSql;
        }
        #endregion

        #region 分段 开放生成价格表分段
            //分段设置 分段设置之前先检查该材料是否已经使用
        protected void btnFD_Click(object sender, EventArgs e)
        {
         
            string strBJCLID = PageParam.GetRTrimString("BJCLID"); 
            
            string strMsg ="";

            TDatabase db =TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
         
            // A row is found only when the material appears in XLXSJGBPZCLHQFD and the matching
            // XLXSJGBPZJGB row has a price table id. isnull turns a null XLXSJGBPZJGB_JGBID into '
            // ', which then fails the <> ' ' test.
            sql.Add("   select top 1 XLXSJGBPZCLHQFD_BJCLID from XLXSJGBPZCLHQFD " );
            sql.Add("           where XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
            sql.Add(" and exists(select 1 from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH=XLXSJGBPZCLHQFD_JGBPZDH and XLXSJGBPZJGB_CLHQZH=XLXSJGBPZCLHQFD_CLHQZH and isnull(XLXSJGBPZJGB_JGBID,' ')<>' ')");

            sql.ParamByName("pBJCLID").Value = strBJCLID;
            DataSet dsBJD = db.OpenDataSet(sql);
            // Any returned row means the ranges are already in use, so only a message is shown and
            // no dialog opens.
            if (dsBJD.Tables[0].Rows.Count>0)
            { 
                strMsg = "材料行情分段已被使用，不允许再次分段！\r\n";
                ShowMessage(strMsg);
            }
            else
            {
            TPageParams pp = new TPageParams();
            pp.CallAction = TPageCallAction.Dialog;
            pp.UrlPath = "XLXSBJCL_HQFDSZInfo.aspx";
            pp.AddString("BJCLID", strBJCLID);
            pp.AddString("btnRefresh1CID", btnRefresh.ClientID);
            OpenDialog(pp);
            }
        }

        /// <summary>
        /// Opens a different dialog with the same two parameters, with no usage check first.
        /// </summary>
        protected void btnKR_Click(object sender, EventArgs e)
        {
            string strBJCLID = PageParam.GetRTrimString("BJCLID"); 

            TPageParams pp = new TPageParams();
            pp.CallAction = TPageCallAction.Dialog;
            pp.UrlPath = "XLXSBJCL_HQFDKRInfo.aspx";
            pp.AddString("BJCLID", strBJCLID);
            pp.AddString("btnRefresh1CID", btnRefresh.ClientID);
            OpenDialog(pp);
        }
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler with null arguments to rebuild the select, clear the
            // selection and reload through the base class.
            moduleGV_PageIndexChanging(null, null);
        }
        #endregion

    }
}

/*
 * Lists every distinct non-blank XLXSBJD_XMMC item and flags it Y or N. An item is Y when
 * XLXSBJZDBJYXX holds an 'XM' row for it with a positive sequence number. Page_Load wires the grid
 * and both entities into SingleGridBase, disables the new, copy, view, edit and delete buttons,
 * and queries only on the first request. Both the query and paging handlers rebuild the SQL
 * through GetQuerySql, so the current XM filter always applies. Double-clicking a row toggles its
 * flag: an N item gets an inserted row numbered after the current maximum, and a Y item has its
 * rows deleted.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class SalesQuoteConfigList : SingleGridBase
    {
        protected BraraRia.N_CONTROL.gtGridView ContentGrid;

        /// <summary>
        /// Shared by all handlers. GetQuerySql overwrites its QuerySelSql and adds to its Param on
        /// each call.
        /// </summary>
        QuoteBusinessEntity entity = new QuoteBusinessEntity();
        SalesQuoteInfoQueryEntity queryentity = new SalesQuoteInfoQueryEntity();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860062;
            this.UMName = "销售报价业务配置";//用于界面上显示模块名称
            this.CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            sQueryURLTarget = "XSBJYWPZ_BJYXXQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            // The double-click handler reads XM and BJY back from the selected row through these
            // keys.
            this.DataKeyNames = new string[] { "XM", "BJY" };
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;            

            base.InitPage();
            // Only the first request queries automatically. Later postbacks refresh through the
            // query, paging and double-click handlers.
            if (!IsPostBack)
            {
                this.Master_OnStandardQuery(null, null);
            }                        
        } 

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
            // Clearing the selection after rebinding keeps a stale row index from pointing at
            // different data.
            ContentGrid.SelectedIndex = -1;
        }

        /// <summary>
        /// Also called with null arguments by the double-click handler, to rebuild the SQL after a
        /// toggle.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetQuerySql()
        {
            InitEntityByCondition();
            StringBuilder str = new StringBuilder();
            // BJY is 'Y' only when a matching row has XLXSBJZDBJYXX_XH above 0. No row, or an XH
            // of null or 0, gives 'N'.
            str.AppendLine(" select a.XM as XM,case when isnull(XLXSBJZDBJYXX_XH,0)>0 then 'Y' else 'N' end as BJY, ");
            str.AppendLine(" XLXSBJZDBJYXX_WHR,XLXSBJZDBJYXX_WHRID,XLXSBJZDBJYXX_WHSJ ");
            str.AppendLine(" from ( select distinct XLXSBJD_XMMC as XM from XLXSBJD ");
            str.AppendLine(" where 1=1 ) a");
            str.AppendLine(" left join XLXSBJZDBJYXX on XLXSBJZDBJYXX_XXLX='XM' and XLXSBJZDBJYXX_XXNR=a.XM ");
            str.AppendLine(" where isnull(a.XM,' ')<>' ' ");

            // Adds the filter only for a non-blank value. The trimmed value is wrapped for a
            // contains match, so "abc" becomes "%abc%".
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XM").Value.Trim()))
            {
                str.AppendLine(" and a.XM like :XM ");
                entity.Param.Add("XM", "%" + CurQueryEntity.FieldByName("XM").Value.Trim() + "%");
            }
            // Flagged items come first, newest sequence first, then all items by name.
            str.AppendLine(" order by isnull(XLXSBJZDBJYXX_XH,0) desc,a.XM ");
            return str.ToString();
        }

        /// <summary>
        /// Returns the current maximum sequence plus one. A max of 7 gives 8. An empty table gives
        /// a null max, which reads as an empty string and returns 1.
        /// </summary>
        private double GetMaxXH()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder dbSal = new SqlBuilder(DB);

            dbSal.Add("select max(XLXSBJZDBJYXX_XH) as MAXXH from XLXSBJZDBJYXX");
            DataSet dsTMCMean = DB.OpenDataSet(dbSal);
            if (dsTMCMean.Tables[0].Rows.Count > 0)
            {
                if (string.IsNullOrEmpty(dsTMCMean.Tables[0].Rows[0][0].ToString().Trim()))
                {
                    return 1;
                }
                else
                {
                    return CMISproConvert.StrToFloat(dsTMCMean.Tables[0].Rows[0][0].ToString().Trim()) + 1; 
                }
            }
            else
            {
                return 1;
            }            
        }

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {            
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql_insert = new SqlBuilder(DB);

            // Reads the flag of the selected row to choose between insert and delete.
            string BJYStatus = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["BJY"].ToString().Trim();            
            if(BJYStatus=="N")
            {
                //新增

                try
                {
                    DB.BeginTrans();
                    sql_insert.Clear();
                    sql_insert.Add("insert into XLXSBJZDBJYXX(XLXSBJZDBJYXX_XXLX,XLXSBJZDBJYXX_XH,XLXSBJZDBJYXX_XXNR,XLXSBJZDBJYXX_WHR,XLXSBJZDBJYXX_WHRID,XLXSBJZDBJYXX_WHSJ)");
                    sql_insert.Add(" values('XM',:pXH,:pXM, :XLXSBJZDBJYXX_WHR, :XLXSBJZDBJYXX_WHRID, :XLXSBJZDBJYXX_WHSJ)");
                    // The new row gets max+1, so under the descending sort it is listed first
                    // among flagged items.
                    sql_insert.ParamByName("pXH").Value = GetMaxXH();
                    sql_insert.ParamByName("pXM").Value = ContentGrid.SelectedDataKey["XM"].ToString().Trim();

                    sql_insert.ParamByName("XLXSBJZDBJYXX_WHR").Value = tSession.UserName;
                    sql_insert.ParamByName("XLXSBJZDBJYXX_WHRID").Value = tSession.UserId;
                    sql_insert.ParamByName("XLXSBJZDBJYXX_WHSJ").Value = DateTime.Now;
                    DB.ExecSQL(sql_insert);
                    DB.CommitTrans();
                }
                catch (Exception ex)
                {
                    // The error message is shown before the transaction is rolled back.
                    ShowMessage(ex.Message);
                    DB.RollbackTrans();
                }                
            }
            else
            {
                //删除
                sql_insert.Clear();
                // Removes every 'XM' row for this item. This statement runs outside any explicit
                // transaction.
                sql_insert.Add("delete from XLXSBJZDBJYXX where XLXSBJZDBJYXX_XXLX='XM'and XLXSBJZDBJYXX_XXNR=:pXM");
                sql_insert.ParamByName("pXM").Value = ContentGrid.SelectedDataKey["XM"].ToString().Trim();                
                DB.ExecSQL(sql_insert);
            }
            // Rebuilds the query SQL and passes null arguments on to the paging handler, then
            // refreshes the form area.
            moduleGV_PageIndexChanging(null, null);
            FormAreaUpdate();
        }

        /// <summary>
        /// Casts the page's master to MasterSingleGrid so that its button switches can be set.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master; }
        }

    }
}

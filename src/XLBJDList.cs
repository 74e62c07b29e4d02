/*
 * Lists cable sales quote headers from XLXSBJD in a paged grid, filtered through a query entity,
 * blanking extension values per row and routing deletes and workflow actions. Page_Load registers
 * the grid, entities and target pages with SingleGridBase, loads display rules into static
 * dictionaries on the first request and binds through Master_OnStandardQuery. The query, paging,
 * refresh and post-delete paths each call InitEntityByCondition and set QuerySelSql from
 * GetQuerySql before binding. moduleGV_RowDataBound blanks cells using those dictionaries and
 * dicYHZBLMBJFL, which HidLMByJS rebuilds on every load. Delete, submit and workflow handlers read
 * the quote id from the selected row's data keys, so a row must be selected.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_PUBLIC.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_PUBLIC;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Extends SingleGridBase. Page_Load fills the base members, and the virtual handlers below
    /// override the base query, delete, attachment and workflow steps, mostly calling the base
    /// version as part of their own work.
    /// </summary>
    public class XLBJDList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnZBZT;
        protected gtButton btnGRWJGRefer;
        protected gtGridView ContentGrid;

        /// <summary>
        /// Narrows base.Master to MasterSingleGrid so Page_Load can reach EnableAttachBtn and
        /// StandardCopyButton.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        Quotation entity = new Quotation();
        QuotePriceQuery queryentity = new QuotePriceQuery();
        /// <summary>
        /// Static, so one instance is shared by every request for this page in the application.
        /// Maps an extension column name (XLXSBJKZXXSZ_DYZD, such as KZSZ01) to a comma list of
        /// step ids in which that column's value may show. Entries are added only when the key is
        /// absent, so the first value loaded for a column stays for the life of the application.
        /// </summary>
        public static Dictionary<string,string> dicFJXSXSBZ=new Dictionary<string,string>();
        /// <summary>
        /// Static and filled like dicFJXSXSBZ, but maps a column name to a comma list of quote
        /// category ids (XLXSBJKZXXSZ_SYBJFLID) for which the column's value may show.
        /// </summary>
        public static Dictionary<string, string> dicFJXXSYBJFL=new Dictionary<string,string>();
        public static Dictionary<string,string> dicZBLMBJFL=new Dictionary<string,string>();
        /// <summary>
        /// Instance field, so it starts empty on each request; HidLMByJS fills it during Page_Load
        /// before any row is bound.
        /// </summary>
        private Dictionary<string, string> dicYHZBLMBJFL = new Dictionary<string, string>();

        /// <summary>
        /// Comma-terminated list of column names such as "KZZF01,KZZF03," whose stored codes are
        /// turned into display text through GetZFSelected; it is replaced as a whole on each
        /// non-postback load and, being static, is seen by all requests.
        /// </summary>
        public static string sFJXXSZ="";
        public string sYZBSPTJ="N";
        public string sYZBSPTH="N";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers the module id, title, grid, entities, dialog size and the detail and query
            // pages with the base page on every request.
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            PageHeight = 500; PageWidth = 700;
            sURLTarget = "XLBJDInfo.aspx";
            sQueryURLTarget = "XLBJDQuery.aspx";
            // Keys read back through ContentGrid.DataKeys. The quote id drives every handler
            // below, and XLXSBJD_BJFLID and XLXSBJD_CLHQJGBID drive row formatting in
            // moduleGV_RowDataBound.
            DataKeyNames = new string[] { 
                "XLXSBJD_BJDID", "XLXSBJD_CLHQJGBID", "XLXSBJD_BJFLID","XLXSBJD_XMMC","XLXSBJD_BJRQ","XLXSBJD_ZJE"
               
            };
            // With option BJU010 set to "Y", the client id of btnGRWJGRefer is handed to
            // sRefreshClientID; that button's handler rebinds the grid and keeps the current
            // selection.
            if (GetOption("BJU010").Equals("Y"))
                sRefreshClientID = btnGRWJGRefer.ClientID;
            Master.EnableAttachBtn = true;

            // First-visit defaults only. SW "W" makes GetQuerySql add the workflow agent condition
            // on XLXSBJD_WFAWAITER for the current user, and this PXFS value orders by quote date
            // and then id, ascending.
            if (!Page.IsPostBack)
            {
                CurQueryEntity.FieldByName("SW").Value = "W";
                CurQueryEntity.FieldByName("PXFS").Value = "报价日期正序↑";
            }
            // Decimal places for the TJ and LJ price columns are taken from
            // XLBJDUtils.BJCLPriceDecimal on every request.
            ContentGrid.FindColumnExByFieldName("XLXSBJD_TJ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            ContentGrid.FindColumnExByFieldName("XLXSBJD_LJ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            InitPage();
            // HidLMByJS must run before any binding, because moduleGV_RowDataBound reads
            // dicYHZBLMBJFL for each row.
            HidLMByJS();
            if (!this.IsPostBack)
            {
                // First load only: three reads of XLXSBJKZXXSZ, each limited to rows with LBXS
                // "Y", fill sFJXXSZ, dicFJXSXSBZ and dicFJXXSYBJFL in turn.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add("select XLXSBJKZXXSZ_MJSQL, XLXSBJKZXXSZ_SRFS,XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ ");
                sql.Add("where 1=1 ");
                // Keeps rows with non-blank MJSQL text and an SRFS other than "A". GetZFSelected
                // applies the same test, so a column listed here also finds its lookup query
                // there.
                sql.Add("  and  rtrim(convert(varchar(4000),isnull(XLXSBJKZXXSZ_MJSQL ,' ')))||' ' <> ' ' and  isnull(XLXSBJKZXXSZ_SRFS,' ') <> 'A' ");
                sql.Add("  and isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y'");
                DataSet ds = db.OpenDataSet(sql);
                string sFJXXSZTemp = "";
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                    {
                        // Each DYZD gets a trailing comma; rows KZZF01 and KZZF03 give
                        // "KZZF01,KZZF03,".
                        sFJXXSZTemp += ds.Tables[0].Rows[n]["XLXSBJKZXXSZ_DYZD"].ToString().Trim() + ",";
                    }

                }
                // Assigned only after the loop finishes, so the static string is swapped in one
                // step rather than built up in place.
                sFJXXSZ = sFJXXSZTemp;

                sql.Clear();
                sql.Add(" select XLXSBJKZXXSZ_XSBZ,XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ ");
                sql.Add(" where 1=1 ");
                sql.Add(" and isnull(XLXSBJKZXXSZ_XSBZ,' ') <> ' '");
                sql.Add(" and isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y'");
                ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string sXSBZJGZ;
                    string strZD;
                    for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                    {
                        sXSBZJGZ = ds.Tables[0].Rows[n]["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                        strZD = ds.Tables[0].Rows[n]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                        // If two config rows name the same column, only the first is kept. Keys
                        // from earlier requests are also kept, because the static dictionary is
                        // never cleared.
                        if (!dicFJXSXSBZ.ContainsKey(strZD))
                            dicFJXSXSBZ.Add(strZD, sXSBZJGZ);
                    }

                }
                sql.Clear();
                sql.Add(" select XLXSBJKZXXSZ_SYBJFLID,XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ ");
                sql.Add(" where 1=1 ");
                sql.Add(" and isnull(XLXSBJKZXXSZ_SYBJFLID,' ') <> ' '");
                sql.Add(" and isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y'");
                ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string sSYBJFL;
                    string strZD;
                    for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                    {
                        sSYBJFL = ds.Tables[0].Rows[n]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                        strZD = ds.Tables[0].Rows[n]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                        // Same first-wins rule as dicFJXSXSBZ, here for the category list of each
                        // column.
                        if (!dicFJXXSYBJFL.ContainsKey(strZD))
                            dicFJXXSYBJFL.Add(strZD, sSYBJFL);
                    }

                }

              

            }

            // Clears the copy button's client script and attaches btnCopyEx_Click. Handlers added
            // in code must be attached again on every request, or the postback click never reaches
            // them.
            this.Master.StandardCopyButton.OnClientClick = "";
            this.Master.StandardCopyButton.Click += new EventHandler(btnCopyEx_Click);

            // Only the first load binds here; postbacks rebind through the query, paging, refresh
            // and delete handlers.
            if (!this.IsPostBack)
                Master_OnStandardQuery(null, null);
            // When CheckModule reports module 100860008 inactive or not openable for this user,
            // the two columns found by field name are hidden.
            if (!CheckModule("100860008") )
            {
                int colIndex;
                int column;

                colIndex = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("XLXSBJD_LRL"));//利润率
                column = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("XLXSBJD_ZDXJJCL"));//最低限价
                ContentGrid.Columns[colIndex].Visible = false;
                ContentGrid.Columns[column].Visible = false;
            }
            // Same rule for module 100860068 and the ZDFXYQR column, which GetQuerySql derives
            // from XLXSBJD_ZDQRRGH.
            if (!CheckModule("100860068"))
            {
                int colIndex;


                colIndex = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("ZDFXYQR"));
                ContentGrid.Columns[colIndex].Visible = false;
               
            }
            // btnZBZT is shown only when the logged-in user id is exactly "SUPERVISOR".
            if (tSession.UserId.Equals("SUPERVISOR"))
                btnZBZT.Visible = true;
            else
                btnZBZT.Visible = false;
        }
        /// <summary>
        /// Blocks submission of the selected quote with two checks before deferring to the base.
        /// The category id is read from the database because the grid key XLXSBJD_BJFLID may hold
        /// "id|name", as GetQuerySql builds it.
        /// </summary>
        protected override bool CanSubmit()
        {
            string strBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
            string strMXBH="";
            string sBJFLID = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(db);
            sql1.Clear();
            sql1.Add(" SELECT XLXSBJD_BJFLID FROM XLXSBJD WHERE XLXSBJD_BJDID=:pXLXSBJD_BJDID ");
            sql1.ParamByName("pXLXSBJD_BJDID").Value = strBJDID;
            DataSet ds1 = db.OpenDataSet(sql1);
            if (ds1.Tables[0].Rows.Count>0)
            {
                sBJFLID = ds1.Tables[0].Rows[0][0].ToString().Trim();
            }
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(sBJFLID);
            // A category whose XTCPBJYZ is "Y" or "5" makes different prices for the same product
            // a hard stop. ConfirmWFAction handles "Z" and "6" with a yes/no question instead.
            if (bjflxx.XLXSBJFL_XTCPBJYZ.Trim().Equals("Y") || bjflxx.XLXSBJFL_XTCPBJYZ.Trim().Equals("5"))
            {
                XLBJD_BDOBill.JudgeDifBJCP(strBJDID,GetOption("BJU003"),
                    ref strMXBH,bjflxx.XLXSBJFL_XTCPBJYZ.Trim());
                // JudgeDifBJCP returns through strMXBH the display numbers of the products whose
                // prices disagree; any non-empty result stops submission with a message that lists
                // them.
                if (!strMXBH.Equals(""))
                {
                    ShowMessage(
                        string.Format("显示序号为【" + strMXBH + "】的相同报价产品的报价不同，不允许提交！"));
                    return false;
                }
            }

            // strMXBH is still empty here, because a non-empty value above has already returned.
            // JudgeDifBJZJE puts a complete message into it, which is shown as it is.
            XLBJD_BDOBill.JudgeDifBJZJE(strBJDID,ref strMXBH);
            if (!strMXBH.Equals(""))
            {
                ShowMessage(strMXBH);
                return false;
            }
            return base.CanSubmit();

        }
        /// <summary>
        /// Refuses deletion when material usage rows (XLXSBJYLZD) or a BJD row already exist for
        /// the quote. Both queries are built with string.Format, so apostrophes in the id are
        /// doubled to keep the SQL literal intact.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
       
            string strBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();

            string sql = string.Format(
                "select top 1 XLXSBJYLZD_BJDID from XLXSBJYLZD where XLXSBJYLZD_BJDID='{0}'",strBJDID.Replace("'", "''"));
            if (CMISproDataBase.ExistsRecord("DBERP", sql))
            {
                ShowMessage("已申请材料用量制定，不允许删除！");
                return false;
            }
            sql = string.Format("select 1 from BJD where BJD_BJDID='{0}'",strBJDID.Replace("'", "''"));
            if (CMISproDataBase.ExistsRecord("DBERP", sql))
            {
                ShowMessage("报价单已反馈，不允许删除！");
                return false;
            }
            // Puts the quote id into the entity's Param and calls UpdateTJBZ with "Delete", both
            // before handing over to the base delete check.
            CurEntity.Param.Add("XLXSBJD_BJDID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
            XLBJDUtils.UpdateTJBZ(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim(), "Delete");
            return base.Master_BeforeDeleteAction(sender, e);
        }
        
        protected override void AfterDelete(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            // The base delete runs first, then XLBJDUtils.AfterDeleteBJD works on the same
            // database object. The quote id comes from ContentGrid.SelectedIndex, which must still
            // point at the deleted row at this point.
            base.AfterDelete(db, ref ActionIsDone);

            SqlBuilder sql = new SqlBuilder(db);
            XLBJDUtils.AfterDeleteBJD(db, sql, ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
        }

        /// <summary>
        /// Once the base reports success, the grid is queried again so the deleted row disappears.
        /// The selection is reset to -1 because the old index no longer refers to that quote.
        /// </summary>
        protected  override bool  Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (base.Master_AfterDeleteAction(sender, e))
            {
                InitEntityByCondition();
                entity.EntityTable.QuerySelSql = GetQuerySql();
                entity.GridDataBind(ContentGrid, tSession);
                ContentGrid.SelectedIndex = -1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// InitEntityByCondition runs before the base query handler, and QuerySelSql is set after
        /// it, then bound here directly.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            base.Master_OnStandardQuery(sender, e);
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }
        /// <summary>
        /// QuerySelSql is set before the base paging handler runs. The selection is cleared because
        /// an index on the old page would point at a different quote on the new one.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// For each data row, turns ids into display names and blanks extension cells that should
        /// not show for the row's step, category or user role. Cell positions are fixed: cell 0
        /// holds the step id, the fifth and fourth cells from the end hold user id lists, cell 6
        /// takes a market-price suffix, and each extension group is assumed to be contiguous from
        /// its 01 column. Reordering grid columns therefore changes which cells are touched.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The step id must be read before cell 0 is overwritten with the step name just
                // below.
                string sBH = e.Row.Cells[0].Text.Trim();
                string sBJFL = ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJFLID"].ToString().Trim();
                // The category key may come as "id|name" from GetQuerySql; "A01|Cable" is cut to
                // "A01" for the list checks.
                if (sBJFL.Contains("|"))
                    sBJFL = sBJFL.Split('|')[0];
                e.Row.Cells[0].Text = _curWorkFlow.GetWPName("XLXSBJ_BJD", sBH);
                // Each of the two cells holds user ids that GetUserNames turns into names in
                // place.
                e.Row.Cells[e.Row.Cells.Count - 5].Text = _curWorkFlow.UserInfo.GetUserNames(e.Row.Cells[e.Row.Cells.Count - 5].Text.Trim());
                e.Row.Cells[e.Row.Cells.Count - 4].Text = _curWorkFlow.UserInfo.GetUserNames(e.Row.Cells[e.Row.Cells.Count - 4].Text.Trim());
                // Quotes whose CLHQJGBID key is one of two fixed ids get ",id|label" appended to
                // cell 6; other values leave the cell unchanged.
                if (ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_CLHQJGBID"].ToString().Trim().Equals("ZZZZZZZZ"))
                {
                    e.Row.Cells[6].Text = e.Row.Cells[6].Text.Trim() + ",ZZZZZZZZ|基础材料行情";
                }
                else if (ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_CLHQJGBID"].ToString().Trim().Equals("YYYYYYYY"))
                {
                    e.Row.Cells[6].Text = e.Row.Cells[6].Text.Trim() + ",YYYYYYYY|报价单材料行情";
                }
                int colIndex;
                colIndex = this.ContentGrid.Columns.IndexOf(this.ContentGrid.FindColumnByFieldName("KZSZ01"));
                // Covers KZSZ01 to KZSZ04. A cell is blanked when its column has a step list that
                // lacks this row's step, or a category list that lacks this row's category. A
                // column with neither entry is left alone.
                for (int n = 1; n < 5; n++)
                {
                    string strZD;
                    strZD = "KZSZ" + n.ToString().PadLeft(2, '0');
                    if (dicFJXSXSBZ.ContainsKey(strZD))
                    {
                        string sXSBZ;
                        // Wrapping both the list and the id in commas makes the test match whole
                        // items only. With the list "S1,S2" and step "S3", ",S1,S2," lacks ",S3,",
                        // so the cell is cleared, while "S1" cannot match inside "S10".
                        sXSBZ = "," + dicFJXSXSBZ[strZD] + ",";
                        if (!sXSBZ.Contains("," + sBH + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(strZD))
                    {
                        string sSYBJFL;
                        sSYBJFL = "," + dicFJXXSYBJFL[strZD] + ",";
                        if (!sSYBJFL.Contains("," + sBJFL + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                    

                }

                colIndex = this.ContentGrid.Columns.IndexOf(this.ContentGrid.FindColumnByFieldName("KZZF01"));
                // Covers KZZF01 to KZZF10. Codes are translated first and blanking comes after, so
                // a hidden cell ends empty even when it was translated.
                for (int n = 1; n < 11; n++)
                {
                    string strZD;
                    
                    strZD = "KZZF" + n.ToString().PadLeft(2, '0');

                    // This is a substring test on sFJXXSZ. Column names are padded to two digits,
                    // so "KZZF01" does not match inside "KZZF10".
                    if (sFJXXSZ.Contains(strZD))
                        e.Row.Cells[colIndex + n - 1].Text = GetZFSelected(strZD, e.Row.Cells[colIndex + n - 1].Text.Trim());
                    if (dicFJXSXSBZ.ContainsKey(strZD))
                    {
                        string sXSBZ;
                        sXSBZ = "," + dicFJXSXSBZ[strZD] + ",";
                        if (!sXSBZ.Contains("," + sBH + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(strZD))
                    {
                        string sSYBJFL;
                        sSYBJFL = "," + dicFJXXSYBJFL[strZD] + ",";
                        if (!sSYBJFL.Contains("," + sBJFL + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                 

                }
                colIndex = this.ContentGrid.Columns.IndexOf(this.ContentGrid.FindColumnByFieldName("KZRQ01"));
                // Date extension fields KZRQ01 to KZRQ04 follow the same step and category rules,
                // without translation.
                for (int n = 1; n < 5; n++)
                {
                    string strZD;
                    
                    strZD = "KZRQ" + n.ToString().PadLeft(2, '0');
                    if (dicFJXSXSBZ.ContainsKey(strZD))
                    {
                        string sXSBZ;
                        sXSBZ = "," + dicFJXSXSBZ[strZD] + ",";
                        if (!sXSBZ.Contains("," + sBH + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(strZD))
                    {
                        string sSYBJFL;
                        sSYBJFL = "," + dicFJXXSYBJFL[strZD] + ",";
                        if (!sSYBJFL.Contains("," + sBJFL + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                  

                }
                colIndex = this.ContentGrid.Columns.IndexOf(this.ContentGrid.FindColumnByFieldName("KZWB01"));
                // Text extension fields KZWB01 to KZWB04 follow the same rules.
                for (int n = 1; n < 5; n++)
                {
                    string strZD;
                   
                    strZD = "KZWB" + n.ToString().PadLeft(2, '0');
                    if (dicFJXSXSBZ.ContainsKey(strZD))
                    {
                        string sXSBZ;
                        sXSBZ = "," + dicFJXSXSBZ[strZD] + ",";
                        if (!sXSBZ.Contains("," + sBH + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(strZD))
                    {
                        string sSYBJFL;
                        sSYBJFL = "," + dicFJXXSYBJFL[strZD] + ",";
                        if (!sSYBJFL.Contains("," + sBJFL + ","))
                        {
                            e.Row.Cells[colIndex + n - 1].Text = "";
                        }
                    }
                   

                }

                // dicYHZBLMBJFL maps a column to the categories for which the current user's role
                // hides it (filled by HidLMByJS).
                foreach (string sZB in dicYHZBLMBJFL.Keys)
                {
                    // Uses the category with any "|name" removed. A match blanks the mapped column
                    // whatever the row's step is.
                    if (("," + dicYHZBLMBJFL[sZB] + ",").Contains("," + sBJFL + ","))
                    {
                        // The column index is looked up by field name for each match instead of
                        // being assumed to sit next to the extension groups.
                        colIndex = this.ContentGrid.Columns.IndexOf(this.ContentGrid.FindColumnByFieldName(sZB));
                        e.Row.Cells[colIndex].Text = "";
                    }
                }

               

                // Sets the workflow id, instance and quote id on LinkPageParam for this row before
                // the base handler runs.
                LinkPageParam.AddString("WFID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFID"].ToString().Trim());
                LinkPageParam.AddString("WFINST", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFINST"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJD_BJDID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJDID"].ToString().Trim());

            }
            // The base handler runs after all cell rewriting, so it sees the display text rather
            // than the raw ids.
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void BeforeAttach()
        {
            // Attachments are saved against the XLXSBJD row of the selected quote. The condition
            // is built as text, so apostrophes in the id are doubled.
            attDoc.WorkTableName = "XLXSBJD";
            attDoc.UpdCondition = string.Format(
                " XLXSBJD_BJDID='{0}'",
                ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim().Replace("'", "''"));
            base.BeforeAttach();
        }

        protected override void Master_BeforeAction(BraraRia.N_WORKFLOW.TWorkflow Sender, TWFAction Action, ref bool CanAction)
        {
            base.Master_BeforeAction(Sender, Action, ref CanAction);
            // The base check runs first. The step option is then read for every action, but PDF
            // export through XLBJDInfo.PDFDC happens only on Submit when the option is "Y".
            string sPDF = Sender.GetWPOption(Sender.WFID, Sender.WPID, "生成PDF附件").ToString().Trim();
            if (Action==TWFAction.Submit)
            {
                if (sPDF.Equals("Y"))
                    XLBJDInfo.PDFDC(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
            }
         
        }

        /// <summary>
        /// Runs only when the action actually completed. It records the auto-confirm user, appends
        /// a progress log, copies the new workflow state onto the quote and starts follow-up
        /// dispatch, contract and pre-award handling. The quote id is read again from the selected
        /// row for each statement.
        /// </summary>
        protected override void Master_wfAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            base.Master_wfAfterActionEvent(Sender, Action, ActionIsDone);

            if (!ActionIsDone) return;

            string sWPID="";
            string sGHSQID = "";
            SqlBuilder sql = new SqlBuilder(Sender.dbe);
            sql.Clear();
            // This read comes before the workflow update further down, so XLXSBJD_WPID here is the
            // step stored before this method writes Sender.WPID over it. Columns 2 (BJJSJD) and 3
            // (ZB) are used later by index.
            sql.Add("select XLXSBJD_WPID,XLXSBJD_BJSQDH,XLXSBJD_BJJSJD,XLXSBJD_ZB from XLXSBJD where XLXSBJD_BJDID=:pBJDID");
            sql.ParamByName("pBJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
           DataSet ds= Sender.dbe.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sWPID = ds.Tables[0].Rows[0][0].ToString().Trim();

                sGHSQID = ds.Tables[0].Rows[0][1].ToString().Trim();
            }

            // A string of step ids from the quote config. String.Contains is a substring test, so
            // an id found inside a longer listed id also matches, and an empty sWPID matches any
            // non-empty list.
            string sZDQRWPID = XLBJDUtils.GetQuotationConfig(100860068).AutoConfirmTaskId;
            if (!sZDQRWPID.Equals(""))
            {
                if (Action == TWFAction.Submit)
                {
                    // This check uses sWPID, the stored step; the later block uses Sender.WPID. On
                    // a match the current user id and the converted current time are saved as the
                    // confirmer and confirm time.
                    if (sZDQRWPID.Contains(sWPID))
                    {
                        sql.Clear();
                        sql.Add("update XLXSBJD  set XLXSBJD_ZDQRRGH=:pZDQRRGH ,XLXSBJD_ZDQRSJ=:pZDQRSJ WHERE  XLXSBJD_BJDID=:pBJDID");
                        sql.ParamByName("pZDQRRGH").Value = tSession.UserId;
                        sql.ParamByName("pZDQRSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                        sql.ParamByName("pBJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
                        Sender.dbe.ExecSQL(sql);
                    }
                }
            }

                string sWPAName = "";
                string sTemp;
                // The log is appended only when the quote has an application number and
                // CheckXSYBJSQ_SS returns true. A non-empty sGHSQID also means row 0 exists for
                // the reads below.
                if (!sGHSQID.Equals("") && XLBJDInfo.CheckXSYBJSQ_SS())
                {
                    sWPAName = ds.Tables[0].Rows[0][2].ToString().Trim();
                     sTemp = @tSession.UserName + " " + Sender.WAend.ToString().Trim() + " " + Sender.GetWPName(Sender.WFID, sWPID) + " " + @Sender.GetWFActionName(Action);
                    // Each entry holds user name, Sender.WAend, the stored step's name and the
                    // action name, separated by spaces. With an existing log, "old" becomes
                    // "old\r\n" followed by the new entry.
                    if (!sWPAName.Equals("")) sWPAName += "\r\n";
                    sWPAName += sTemp;
                    sql.Clear();
                    sql.Add(" update XLXSBJD set XLXSBJD_BJJSJD = :pJSJD where XLXSBJD_BJDID = :pBJDID ");
                    sql.ParamByName("pJSJD").Value = sWPAName;
                    sql.ParamByName("pBJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
                    Sender.dbe.ExecSQL(sql);
                }

                // Copies six workflow fields from Sender, so the WFAWAITER, WFHANDLER and WPID
                // filters in GetQuerySql reflect the new state on the next query.
                sql.Clear();
                sql.Add(" update XLXSBJD");
                sql.Add(" set XLXSBJD_WFID = :XLXSBJD_WFID, ");
                sql.Add("     XLXSBJD_WPID = :XLXSBJD_WPID, ");
                sql.Add("     XLXSBJD_WFAWAITER = :XLXSBJD_WFAWAITER, ");
                sql.Add("     XLXSBJD_WFHANDLER = :XLXSBJD_WFHANDLER, ");
                sql.Add("     XLXSBJD_WFINST = :XLXSBJD_WFINST, ");
                sql.Add("     XLXSBJD_ACTNAME = :XLXSBJD_ACTNAME ");
                sql.Add(" where XLXSBJD_BJDID = :XLXSBJD_BJDID ");
                sql.ParamByName("XLXSBJD_WFID").Value = Sender.WFID;
                sql.ParamByName("XLXSBJD_WFINST").Value = Sender.WFInst;
                sql.ParamByName("XLXSBJD_WPID").Value = Sender.WPID;
                sql.ParamByName("XLXSBJD_WFAWAITER").Value = Sender.Awaiter;
                sql.ParamByName("XLXSBJD_WFHANDLER").Value = Sender.Handler;
                sql.ParamByName("XLXSBJD_ACTNAME").Value = Sender.GetWFActionName(Action);
                sql.ParamByName("XLXSBJD_BJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();

                Sender.dbe.ExecSQL(sql);

            string strBJDID=ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
            // When WFGetBZSWID returns "ZZZZ" for the new step, InsBJPS returns a new record id
            // and a send flag by ref, and dispatch happens only when the flag is set.
            string swfid = TWorkflow.Utils.WFGetBZSWID(Sender.WFID, Sender.WPID);
            if (swfid == "ZZZZ")
            {
                string strPSBJDID = "";
                bool bisSend = false;
                XLBJD_BDOBill.InsBJPS(sql, Sender.dbe, Sender, Action, strBJDID, tSession, "100860000", ref strPSBJDID, ref bisSend);
                if (bisSend)
                {
                    XLBJD_BDOBill.DispatchtoZZZZ(strPSBJDID, tSession);

                }
            }

            // The second auto-confirm check tests Sender.WPID, the step reached, and on Submit
            // stores the getZDZDLX result for the quote.
            if (!sZDQRWPID.Equals(""))
            {
                if (Action == TWFAction.Submit)
                {
                    if (sZDQRWPID.Contains(Sender.WPID))
                    {
                        sql.Clear();
                        sql.Add("update XLXSBJD  set XLXSBJD_ZDZDLX=:pZDZDLX  WHERE  XLXSBJD_BJDID=:pBJDID");
                        sql.ParamByName("pZDZDLX").Value = XLBJD_BDOBill.getZDZDLX(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
                        sql.ParamByName("pBJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
                        Sender.dbe.ExecSQL(sql);
                    }
                }
            }


            // With option BJU068 set to "W", the action name is sent through HLXTUtils.DataSend
            // for every completed action.
            if (base.GetOption("BJU068").Equals("W"))
                BraraRia.N_PUBLIC2.HLXTUtils.DataSend(Sender.WFID, Sender.WFInst.ToString(), Sender.GetWFActionName(Action), "XLBJDFS");
            // This tests Sender.WPID directly, while the dispatch block above tests the
            // WFGetBZSWID result.
            if (Sender.WPID.Equals("ZZZZ"))
                XLBJDUtils.UpdateQuoteCompletion(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());

            // The contract option is read from the step reached (Sender.WPID), and a contract is
            // generated only on Submit.
            string sGenerateContract = Sender.GetWPOption(Sender.WFID, Sender.WPID, "自动生成合同").ToString().Trim();
            if(Action==TWFAction.Submit)
            {
                if(sGenerateContract.Equals("Y"))
                   XLBJDInfo.GeneratXSHTByBJD(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim(), tSession.UserId, tSession.UserName);
            }
            // The variable is reused. On Submit this option is read from sWPID, the step stored
            // before the action, so leaving a flagged step sets XLXSBJD_YZBSP to "Y".
            sGenerateContract = Sender.GetWPOption(Sender.WFID, sWPID, "预中标审批").ToString().Trim();
            if(Action==TWFAction.Submit)
            {
                if (sGenerateContract.Equals("Y"))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJD  set XLXSBJD_YZBSP=:XLXSBJD_YZBSP  WHERE  XLXSBJD_BJDID=:pBJDID");
                    sql.ParamByName("XLXSBJD_YZBSP").Value = "Y";
                    sql.ParamByName("pBJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
                    Sender.dbe.ExecSQL(sql);
                }
            }

            if (Action == TWFAction.Reject || Action == TWFAction.Pullback)
            {
                // On reject or pull back the option is read from the step arrived at (Sender.WPID),
                // and arriving at a flagged step resets the flag to "N" and deletes the material
                // plan rows for this quote.
                sGenerateContract = Sender.GetWPOption(Sender.WFID, Sender.WPID, "预中标审批").ToString().Trim();
                if (sGenerateContract.Equals("Y"))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJD  set XLXSBJD_YZBSP=:XLXSBJD_YZBSP  WHERE  XLXSBJD_BJDID=:pBJDID");
                    sql.ParamByName("XLXSBJD_YZBSP").Value = "N";
                    sql.ParamByName("pBJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
                    Sender.dbe.ExecSQL(sql);

                    BraraRia.N_PUBLIC2.XLBJCLUtils.DeleteXLZCJH("XSBJ", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
                }
            }
            // Runs after all the updates above. The application is dispatched with "ZZZZ" when
            // column 3 (XLXSBJD_ZB) is "Y", otherwise with "0060".
            if (swfid == "ZZZZ")
            {
                if (!sGHSQID.Trim().Equals("") && XLBJDInfo.CheckXSYBJSQ_SS())
                {
                    string sSSPD = ds.Tables[0].Rows[0][3].ToString().Trim();
                    if (sSSPD.Equals("Y"))
                        XLBJD_BDOBill.DispatchXLBJSQ(sGHSQID, "ZZZZ", tSession);
                    else
                        XLBJD_BDOBill.DispatchXLBJSQ(sGHSQID, "0060", tSession);

                }
            }
        }
       /// <summary>
       /// Supplies the report function GETCPBJ, matched without regard to case or surrounding
       /// spaces. Params is split on commas. With at least five parts, the first five go to
       /// XLBJDUtils.GetProductPrice and extra parts are ignored, so "a,b,c,d,e,f" uses a to e.
       /// Fewer than five give "0". ValueType "N" is set for this function only.
       /// </summary>
       protected override void OnReportUnknownFunction(string Name, string Params, ref string ValueType, ref string Value,TDatabase db)
        {
            string[] vParams= Params.Split(',');
            if (Name.Trim().ToUpper() == "GETCPBJ")
            {
                ValueType = "N";
                if (vParams.Length >= 5)
                {
                    Value = XLBJDUtils.GetProductPrice(vParams[0], vParams[1], vParams[2],
                        vParams[3], vParams[4]).ToString();
                }
                else
                {
                    Value = "0";
                }
            }
          
        }

       /// <summary>
       /// Adds the parameter name to the list after the base names, so the workflow can ask for it
       /// through Master_wfOnGetParamEvent.
       /// </summary>
       protected override void Master_wfOnGetParamName(ref List<string> ParamList)
       {
           base.Master_wfOnGetParamName(ref ParamList);
           ParamList.Add("自动撞单");

       }

       protected override void Master_wfOnGetParamEvent(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess)
       {
           base.Master_wfOnGetParamEvent(Sender, ParamName, ref Value, ref Succeess);
           // The answer is "Y" when getZDZDLX returns a non-empty value for the selected quote and
           // "N" otherwise. Succeess marks the parameter as resolved.
           if (ParamName == "自动撞单")
           {
               if (ParamName == "自动撞单")
               {
                   string strBJDID =
                       ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
                   string strZDZDLX=XLBJD_BDOBill.getZDZDLX(strBJDID);

                   if (strZDZDLX.Equals(""))
                   {
                       Value = "N";
                   }
                   else
                   {
                       Value = "Y";
                   }
                   Succeess = true;
               }
           }
       }

       /// <summary>
       /// On Submit, asks the user instead of blocking when the category's XTCPBJYZ is "Z" or "6"
       /// and JudgeDifBJCP reports products with different prices. Other actions, and the
       /// no-conflict case, go straight to the base.
       /// </summary>
       protected override bool ConfirmWFAction(TWFAction Action)
       {
           if (Action == TWFAction.Submit)
           {
               string strBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
               string strMXBH = "";
               string sBJFLID = "";
               TDatabase db = TContextDatabases.GetDatabase("DBERP");
               SqlBuilder sql1 = new SqlBuilder(db);
               sql1.Clear();
               sql1.Add(" SELECT XLXSBJD_BJFLID FROM XLXSBJD WHERE XLXSBJD_BJDID=:pXLXSBJD_BJDID ");
               sql1.ParamByName("pXLXSBJD_BJDID").Value = strBJDID;
               DataSet ds1 = db.OpenDataSet(sql1);
               if (ds1.Tables[0].Rows.Count > 0)
               {
                   sBJFLID = ds1.Tables[0].Rows[0][0].ToString().Trim();
               }
               ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(sBJFLID);
               if (bjflxx.XLXSBJFL_XTCPBJYZ.Trim().Equals("Z") || bjflxx.XLXSBJFL_XTCPBJYZ.Trim().Equals("6"))
               {
                   XLBJD_BDOBill.JudgeDifBJCP(strBJDID, GetOption("BJU003"), ref strMXBH, bjflxx.XLXSBJFL_XTCPBJYZ.Trim());
                   if (!strMXBH.Equals(""))
                   {
                       Confirm.Register("ask", "显示序号为" + strMXBH + "的相同报价产品的报价不同，是否确认提交？");
                       Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                       // Confirm spans two requests. An empty value means the question has not
                       // been asked, so Ask shows it and the action stops. The reply arrives on
                       // the next postback: "N" clears and cancels, "Y" clears and falls through
                       // to the base check.
                       if (Confirm.GetValue("ask").Trim().Equals(""))
                       {
                           Confirm.Ask("ask");
                           return false;
                       }
                       else if (Confirm.GetValue("ask").Trim().Equals("N"))
                       {
                           Confirm.Clear();
                           return false;
                       }
                       else if (Confirm.GetValue("ask").Trim().Equals("Y"))
                       {
                           Confirm.Clear();
                       }
                   }
               }


           }
           return base.ConfirmWFAction(Action);
       }

        #region 页面独立代码函数区(所有自定义函数均在此处添加)
        private void HidLMByJS()
        {
            // The user's staff record supplies RYID for the role lookups, and the quote config
            // supplies the three role ids, each left empty when not configured.
            BraraRia.N_PUBLIC.UserInfo tTYGXX = StaffDirectory.GetRYXXByGH(tSession.UserId);
            String sSQXJYJS = String.Empty;
            String sSQSJYJS = String.Empty;
            String sSQHJYJS = String.Empty;
            BidFormConfig xlxsbjpzxx = XLBJDUtils.GetQuotationConfig(100860000);
            if (!String.IsNullOrEmpty(xlxsbjpzxx.SubordinateRoleId)) sSQXJYJS = xlxsbjpzxx.SubordinateRoleId;
            if (!String.IsNullOrEmpty(xlxsbjpzxx.SuperiorRoleId)) sSQSJYJS = xlxsbjpzxx.SuperiorRoleId;
            if (!String.IsNullOrEmpty(xlxsbjpzxx.PeerRoleId)) sSQHJYJS = xlxsbjpzxx.PeerRoleId;

            Dictionary<string, string> dicLM = new Dictionary<string, string>();
            // This is the only mapping, so only rows whose LMID is "txtBZ" add entries, all under
            // the grid field XLXSBJD_BZ.
            dicLM.Add("txtBZ", "XLXSBJD_BZ");

            // RYID is placed into the SQL text with string.Format, so apostrophes are doubled
            // first.
            string sRYID = Convert.ToString((object)tTYGXX.RYID).Replace("'", "''");
            Boolean beXJL = CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and "
                + CMISproDataBase.GetWhereEqual("URROLEID", sSQXJYJS), sRYID));
            Boolean beSJL = CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and "
                + CMISproDataBase.GetWhereEqual("URROLEID", sSQSJYJS), sRYID));
            Boolean beHJL = CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and "
                + CMISproDataBase.GetWhereEqual("URROLEID", sSQHJYJS), sRYID));
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select distinct XLXSBJFLJSLM_BJFLID,XLXSBJFLJSLM_LMID from XLXSBJFLJSLM where XLXSBJFLJSLM_YCBZ='Y' and XLXSBJFLJSLM_LMLX='W'   ");
            // The "1<>1" seed lets each matched role add its own OR term. A user in the
            // subordinate and peer roles gets "and ( 1<>1 or JSLX='X' or JSLX='H' )". A user in
            // none of the three gets the JSLX 'Q' rows instead.
            if (beXJL || beSJL || beHJL)
            {
                sql.Add(" and ( 1<>1 ");
                if (beXJL) sql.Add(" or XLXSBJFLJSLM_JSLX='X' ");
                if (beSJL) sql.Add("  or XLXSBJFLJSLM_JSLX='S' ");
                if (beHJL) sql.Add("  or XLXSBJFLJSLM_JSLX='H' ");
                sql.Add(" ) ");
            }
            else
            {
                sql.Add(" and  XLXSBJFLJSLM_JSLX='Q' ");
            }
            DataSet ds = db.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sBJFL = ds.Tables[0].Rows[i]["XLXSBJFLJSLM_BJFLID"].ToString().Trim();
                string sLM = ds.Tables[0].Rows[i]["XLXSBJFLJSLM_LMID"].ToString().Trim();
                if (dicLM.ContainsKey(sLM))
                {
                    sLM = dicLM[sLM];
                    // Categories for the same column are joined with commas: rows A and then B
                    // give "A,B", which moduleGV_RowDataBound tests item by item.
                    if (!dicYHZBLMBJFL.ContainsKey(sLM))
                        dicYHZBLMBJFL.Add(sLM, sBJFL);
                    else
                        dicYHZBLMBJFL[sLM] += "," + sBJFL;
                }
            }

        }
        /// <summary>
        /// Each list-visible extension config row, taken in XLXSBJKZXXSZ_BH order, makes its grid
        /// column visible and sets its header to MC. It is called from GetQuerySql, so this runs
        /// every time the query is built.
        /// </summary>
        private void SetFJXX()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ where isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y' order by XLXSBJKZXXSZ_BH");
            DataSet ds = db.OpenDataSet(sql);
            for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
            {
                ContentGrid.FindColumnByFieldName(ds.Tables[0].Rows[n][1].ToString().Trim()).Visible = true;
                ContentGrid.FindColumnByFieldName(ds.Tables[0].Rows[n][1].ToString().Trim()).HeaderText = ds.Tables[0].Rows[n][0].ToString().Trim();
            }
        
        }

        /// <summary>
        /// Turns a stored code list into display text using the field's configured lookup query.
        /// With no config row, sValue comes back unchanged; with a config row but no matching code,
        /// the result is empty.
        /// </summary>
        private string GetZFSelected(string sZDM, string sValue)
        {
            string stemp=sValue;
             TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSBJKZXXSZ_MJSQL, XLXSBJKZXXSZ_SRFS from XLXSBJKZXXSZ ");
            sql.Add("where XLXSBJKZXXSZ_DYZD = :pDYZD ");
            sql.Add("  and  rtrim(convert(varchar(4000),isnull(XLXSBJKZXXSZ_MJSQL ,' ')))||' ' <> ' ' and  isnull(XLXSBJKZXXSZ_SRFS,' ') <> 'A' ");
            sql.ParamByName("pDYZD").Value = sZDM.Trim();
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Commas are added on both ends so that each lookup code matches only as a whole
                // item in the stored value.
                sValue = "," + sValue + ",";
                stemp="";
                string sMJSQL = ds.Tables[0].Rows[0][0].ToString().Trim();
                string sSRFS = ds.Tables[0].Rows[0][1].ToString().Trim();

                sql.Clear();
                // The configured query text runs as it is. Its first column is taken as the code
                // and its second as the display name.
                sql.Add(sMJSQL);
                DataSet dsT = db.OpenDataSet(sql);
                // In mode "B", the first code found gives "code|name" and the loop stops. In any
                // other mode, the names of all codes found are joined. For example, value "A,C"
                // with rows (A,Alpha), (B,Beta), (C,Gamma) gives "Alpha,Gamma".
                if (sSRFS.Trim().Equals("B"))
                {
                    for (int n = 0; n < dsT.Tables[0].Rows.Count; n++)
                    {
                        if (sValue.Trim().Contains("," + dsT.Tables[0].Rows[n][0].ToString().Trim() + ","))
                        {
                            stemp += dsT.Tables[0].Rows[n][0].ToString().Trim() + "|" + dsT.Tables[0].Rows[n][1].ToString().Trim();
                            break;
                        }

                    }
                }
                else
                {
                    for (int n = 0; n < dsT.Tables[0].Rows.Count; n++)
                    {
                        if (sValue.Trim().Contains("," + dsT.Tables[0].Rows[n][0].ToString().Trim() + ","))
                        {
                            stemp += dsT.Tables[0].Rows[n][1].ToString().Trim() + ",";
                        }

                    }
                }

                // Removes the trailing comma left by the multi-value loop; a mode "B" result has
                // none.
                stemp = stemp.TrimEnd(',');

            }
            return stemp;
        }
        
        /// <summary>
        /// Returns the select text and, as it goes, adds a named parameter to entity.Param for each
        /// filter that uses one, so the text and the parameters must be used together. Display
        /// columns join id and name as "id|name", which moduleGV_RowDataBound splits on '|'.
        /// </summary>
        private string GetQuerySql()
        {
            SetFJXX();
            // Only quotes with a blank XLXSBJD_YWLX are listed. The price table join is limited to
            // XLXSJGB_MXBH values JGB and JGE.
            String sql = " select XLXSBJD_BJDID, "
+ " case when isnull(XLXSBJFL_BJFLID,' ')=' ' then XLXSBJD_BJFLID else rtrim(XLXSBJD_BJFLID)||'|'||XLXSBJFL_BJFLMC end as XLXSBJD_BJFLID, "
+ " case isnull(XLXSBJD_JGBID,' ') when ' ' then ' ' else rtrim(XLXSBJD_JGBID)||'|'||XLXSJGB_JGBMC end as XSJGB,"
+ "XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_CLHQJGBID,";
            // XSCBXKHID returns false only for customer source "KH" with requirement "Q"; in that
            // case XHDW shows the using unit only. Otherwise it shows the customer and falls back
            // to the unit when KHID is blank.
            bool blXSCBXKHID = XSCBXKHID();
            if(blXSCBXKHID) sql += " case isnull(XLXSBJD_KHID,' ') when ' ' then rtrim(XLXSBJD_SYDWID)||'|'||GS_GSMC else rtrim(XLXSBJD_KHID)||'|'||KH_MC end as XHDW,";
            else sql += " case isnull(XLXSBJD_SYDWID,' ') when ' ' then ' ' else rtrim(XLXSBJD_SYDWID)||'|'||GS_GSMC end as XHDW,";
            sql += " case isnull(XLXSBJD_XSBMID,' ') when ' ' then ' ' else rtrim(XLXSBJD_XSBMID)||'|'||BM_MC end as XSBM,"
                + "XLXSBJD_FKSM, "
+ " case isnull(XLXSBJD_XSQYID,' ') when ' ' then ' ' else rtrim(XLXSBJD_XSQYID)||'|'||XSQY_XSQYMC end as XSQY,"
+ "  XLXSBJD_TXY, XLXSBJD_KH, XLXSBJD_KHLXR, XLXSBJD_LXDH, XLXSBJD_CZ, XLXSBJD_XMMC, XLXSBJD_XXDZ, XLXSBJD_BZ,XLXSBJD_ZJE,XLXSBJD_LRL, "
+ " XLXSBJD_BJRQ, XLXSBJD_XSJLMC,XLXSBJD_CZJSXY,XLXSBJD_KHDH,XLXSBJD_LRL,XLXSBJD_ZDXJJCL,XLXSBJD_SQR, "
+ " XLXSBJD_FKQXNR,XLXSBJD_FKRQ,case when isnull(XLXSBJD_ZDQRRGH,' ')<>' ' then 'Y' else 'N' end as ZDFXYQR, case isnull(XLXSBJD_ZBZT,' ') when 'Y' then '全部中标' when 'P' then '部分中标' when 'N' then '未中标' when 'F' then '废标' when 'Q' then '弃标' else ' ' end as FKJG, "
+ "   XLXSBJKZXX_KZSZ01 as KZSZ01, XLXSBJKZXX_KZSZ02 as KZSZ02, XLXSBJKZXX_KZSZ03 as KZSZ03, XLXSBJKZXX_KZSZ04 as KZSZ04, XLXSBJKZXX_KZSZ05 as KZSZ05, "
+ "   XLXSBJKZXX_KZZF01 as KZZF01, XLXSBJKZXX_KZZF02 as KZZF02, XLXSBJKZXX_KZZF03 as KZZF03, XLXSBJKZXX_KZZF04 as KZZF04, XLXSBJKZXX_KZZF05 as KZZF05, "
+ "   XLXSBJKZXX_KZZF06 as KZZF06, XLXSBJKZXX_KZZF07 as KZZF07, XLXSBJKZXX_KZZF08 as KZZF08, XLXSBJKZXX_KZZF09 as KZZF09, XLXSBJKZXX_KZZF10 as KZZF10, "
+ "   XLXSBJKZXX_KZRQ01 as KZRQ01, XLXSBJKZXX_KZRQ02 as KZRQ02, XLXSBJKZXX_KZRQ03 as KZRQ03, XLXSBJKZXX_KZRQ04 as KZRQ04, XLXSBJKZXX_KZRQ05 as KZRQ05, "
+ "   XLXSBJKZXX_KZWB01 as KZWB01, XLXSBJKZXX_KZWB02 as KZWB02, XLXSBJKZXX_KZWB03 as KZWB03, XLXSBJKZXX_KZWB04 as KZWB04, XLXSBJKZXX_KZWB05 as KZWB05, "
+ " XLXSBJD_DOCGRPID,XLXSBJD_FJS,XLXSBJD_WHR, XLXSBJD_WHRID, XLXSBJD_WHSJ, XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, "
+ " XLXSBJD_ACTNAME "
+ " from XLXSBJD "
+ " left join XLXSBJKZXX on XLXSBJKZXX_BJDID = XLXSBJD_BJDID "
+ " left join GS on GS_SYDWID=XLXSBJD_SYDWID left join BM on BM_BMID=XLXSBJD_XSBMID "
+ " left join XLXSBJFL on XLXSBJD_BJFLID=XLXSBJFL_BJFLID left join XSQY on XSQY_XSQYID=XLXSBJD_XSQYID left join KH on KH_KHID=XLXSBJD_KHID "
+ " left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID and XLXSJGB_MXBH in ('JGB','JGE') "
+ " where 1=1 " 
+" and isnull(XLXSBJD_YWLX,' ') = ' ' ";
            // SW "W" adds the workflow agent condition for the current user, "H" matches the user
            // inside the comma-wrapped handler list, and "A" or any other value adds no workflow
            // filter.
            switch (CurQueryEntity.FieldByName("SW").Value.Trim())
            {
                case "W":
                    sql += "\r\n and " + _curWorkFlow.GetWhereAgent("XLXSBJ_BJD", tSession.UserId, "XLXSBJD_WFAWAITER", "XLXSBJD_WFID", "XLXSBJD_WPID");
                    break;
                case "H":
                    sql += "\r\n and XLXSBJD_WFHANDLER LIKE :XLXSBJD_WFHANDLER ";
                    // Handlers are stored as a comma-wrapped list, so "%,id,%" matches the whole
                    // id and not a longer id that contains it.
                    entity.Param.Add("XLXSBJD_WFHANDLER", "%," + tSession.UserId + ",%");
                    break;
                case "A":
                    break;
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()))
            {
                sql += " \r\n and XLXSBJD_WFAWAITER like :pWFAWITER  ";
                entity.Param.Add("pWFAWITER", string.Format("%,{0},%", CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("STATE").Value.Trim()))
            {
                // The STATE field filters on the quote's current workflow step id.
                sql += "\r\n and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", CurQueryEntity.FieldByName("STATE").Value.Trim());
            }
           
            if (!CurQueryEntity.FieldByName("XHDW").Value.Trim().Equals(""))
            {
                // One parameter is used twice, so the text matches either the company name or the
                // customer name.
                sql += "\r\n and (GS_GSMC like :pXHDW or KH_MC like :pXHDW) ";
                entity.Param.Add("pXHDW", "%" + CurQueryEntity.FieldByName("XHDW").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("XSBM").Value.Trim().Equals(""))
            {
                sql += "\r\n and " + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", CurQueryEntity.FieldByName("XSBM").Value.Trim());
            }
            // With option HJU006 set, only quotes for that sales department or with no department
            // are listed.
            if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
            {
                sql += " and ("+CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", GetOption("HJU006").Trim());
                sql += "      or isnull(XLXSBJD_XSBMID, ' ') = ' ')";
            }
            
            if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
            {
                sql += "\r\n and (XLXSBJD_TXY = :pTXY) ";
                entity.Param.Add("pTXY", CurQueryEntity.FieldByName("TXY").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                sql += "\r\n and (XLXSBJD_KH like :pKH) ";
                entity.Param.Add("pKH", "%" + CurQueryEntity.FieldByName("KH").Value.Trim() + "%");
            }
            
            if (!CurQueryEntity.FieldByName("SQRGH").Value.Trim().Equals(""))
            {
                sql += " and " + CMISproDataBase.GetWhereEqual("XLXSBJD_SQRGH", CurQueryEntity.FieldByName("SQRGH").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                sql += "\r\n and " + CMISproDataBase.GetWhereLike("XLXSBJD_XMMC", CurQueryEntity.FieldByName("XM").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("BJDID").Value.Trim().Equals(""))
            {
                sql += "\r\n and XLXSBJD_BJDID like :pBJDID ";
                entity.Param.Add("pBJDID", "%" + CurQueryEntity.FieldByName("BJDID").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("BJFLID").Value.Trim().Equals(""))
            {
                sql += "\r\n and XLXSBJD_BJFLID = :pBJFLID ";
                entity.Param.Add("pBJFLID", CurQueryEntity.FieldByName("BJFLID").Value.Trim());
            }
            if(!CurQueryEntity.FieldByName("BJBZ").Value.Trim().Equals(""))
            {
                sql += "\r\n and XLXSBJD_BZ like :pBJBZ ";
                entity.Param.Add("pBJBZ", '%' + CurQueryEntity.FieldByName("BJBZ").Value.Trim() + '%');
               
            }
            if (!CurQueryEntity.FieldByName("KHDH").Value.Trim().Equals(""))
            {
                sql += "\r\n and XLXSBJD_KHDH like :pKHDH ";
                entity.Param.Add("pKHDH", '%' + CurQueryEntity.FieldByName("KHDH").Value.Trim() + '%');
            }
            // A blank bound or "0" means no bound. A value that cannot be parsed becomes 0 through
            // StrToFloat's default.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJZJES").Value.Trim()) && !CurQueryEntity.FieldByName("BJZJES").Value.Trim().Equals("0"))
            {
                sql += "\r\n and XLXSBJD_ZJE >=:pBJZJES ";
                entity.Param.Add("pBJZJES",CMISproConvert.StrToFloat(CurQueryEntity.FieldByName("BJZJES").Value.Trim(),0));
            }
            if(!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJZJEZ").Value.Trim()) && !CurQueryEntity.FieldByName("BJZJEZ").Value.Trim().Equals("0"))
            {
                sql += "\r\n and XLXSBJD_ZJE <=:pBJZJEZ ";
                entity.Param.Add("pBJZJEZ",CMISproConvert.StrToFloat(CurQueryEntity.FieldByName("BJZJEZ").Value.Trim(),0));
            }
           
            // "已生成" lists only quotes that have a matching XLZCJH row, "未生成" only those that have
            // none; any other value adds nothing.
            if (CurQueryEntity.FieldByName("ZCJHSCQK").Value.Trim() == "已生成")
            {
                sql += "and exists(select  1 from XLZCJH where XLZCJH_YWDH=XLXSBJD_BJDID )";
            }
            else if (CurQueryEntity.FieldByName("ZCJHSCQK").Value.Trim() == "未生成")
            {
                sql += "and not exists(select  1 from XLZCJH where XLZCJH_YWDH=XLXSBJD_BJDID )";
            }
            // With option BJU012 set, only quotes in that category or with no category are listed.
            if (!string.IsNullOrEmpty(GetOption("BJU012").Trim()))
            {
                sql += " and (" + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", GetOption("BJU012").Trim());
                sql += "      or isnull(XLXSBJD_BJFLID, ' ') = ' ')";
            }
            // The two flag fields are checkbox values compared against "TRUE" after upper-casing.
            if(CurQueryEntity.FieldByName("ZDFXYQR").Value.ToUpper().Trim().Equals("TRUE"))
            {
                sql += " and isnull(XLXSBJD_ZDQRRGH,' ')<>' ' ";
            }

            if (CurQueryEntity.FieldByName("JCFZCS").Value.ToUpper().Trim().Equals("TRUE"))
            {
                sql += " and isnull(XLXSBJD_FZBZ,'N') ='Y' ";
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("FKJG").Value.Trim()))
            {
                sql += "\r\n and " + CMISproDataBase.GetWhereEqual("XLXSBJD_ZBZT", CurQueryEntity.FieldByName("FKJG").Value.Trim());
            }
            // Quote date and feedback date compare by day, while maintenance time compares to the
            // minute.
            sql += CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(),
                CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(),
                DateTimeType.dyyMMdd, DateTimeType.dyyMMdd);
            sql += CMISproDataBase.GetTimeConditionSQL("XLXSBJD_WHSJ", CurQueryEntity.FieldByName("WHSJS").Value.ToString().Trim(),
                CurQueryEntity.FieldByName("WHSJZ").Value.ToString().Trim(),
                DateTimeType.dyyMMddhhmm, DateTimeType.dyyMMddhhmm);
            sql += CMISproDataBase.GetTimeConditionSQL("XLXSBJD_FKRQ", CurQueryEntity.FieldByName("FKRQS").Value.ToString().Trim(),
                CurQueryEntity.FieldByName("FKRQZ").Value.ToString().Trim(),
                DateTimeType.dyyMMdd, DateTimeType.dyyMMdd);
            string strTemp;
            string strTempZD;
            string strParamZD;
            // Numeric extensions KZSZ01 to KZSZ05 must match exactly, with null stored as 0. A
            // search value of "0" is treated as no filter, so it cannot be used to find zeros.
            for (int n = 1; n <= 5; n++)
            {
                strTemp = n.ToString().PadLeft(2, '0');
                strTempZD = "KZSZ" + strTemp;
                strTemp = CurQueryEntity.FieldByName(strTempZD).Value.ToString().Trim();
                if (!string.IsNullOrEmpty(strTemp) && strTemp != "0")
                {
                    strParamZD = "pKZSZ" + n.ToString().PadLeft(2, '0');
                    sql += string.Format(" and isnull(XLXSBJKZXX_KZSZ{0},0) = :{1} ", n.ToString().PadLeft(2, '0'), strParamZD);
                    entity.Param.Add(strParamZD, CMISproConvert.StrToFloat(strTemp));
                }
            }
            // Fields named KZZFnn1 search the text anywhere in the stored value.
            for (int n = 1; n <= 10; n++)
            {
                strTemp = n.ToString().PadLeft(2, '0');
                strTempZD = "KZZF" + strTemp + "1";
                strTemp = CurQueryEntity.FieldByName(strTempZD).Value.ToString().Trim();
                if (!string.IsNullOrEmpty(strTemp))
                {
                    strParamZD = "p" + strTempZD;
                    sql += string.Format(" and isnull(XLXSBJKZXX_KZZF{0},' ') like :{1} ", n.ToString().PadLeft(2, '0'), strParamZD);
                    entity.Param.Add(strParamZD, "%" + strTemp + "%");
                }
            }
            // Fields named KZZFnn2 match a whole item of the comma list. With a stored value of
            // "A,BC", a search for "B" fails here (",A,BC," against "%,B,%") but passes the
            // KZZFnn1 search.
            for (int n = 1; n <= 10; n++)
            {
                strTemp = n.ToString().PadLeft(2, '0');
                strTempZD = "KZZF" + strTemp + "2";
                strTemp = CurQueryEntity.FieldByName(strTempZD).Value.ToString().Trim();
                if (!string.IsNullOrEmpty(strTemp))
                {
                    strParamZD = "p" + strTempZD;
                    sql += string.Format(" and ','||Rtrim(isnull(XLXSBJKZXX_KZZF{0},' '))||','  like :{1} ", n.ToString().PadLeft(2, '0'), strParamZD);
                    entity.Param.Add(strParamZD, "%," + strTemp + ",%");
                }
            }
            for (int n = 1; n <= 5; n++)
            {
                strTemp = n.ToString().PadLeft(2, '0');
                strTempZD = "KZWB" + strTemp;
                strTemp = CurQueryEntity.FieldByName(strTempZD).Value.ToString().Trim();
                if (!string.IsNullOrEmpty(strTemp))
                {
                    strParamZD = "pKZWB" + n.ToString().PadLeft(2, '0');
                    sql += string.Format(" and isnull(XLXSBJKZXX_KZWB{0},' ') like :{1} ", n.ToString().PadLeft(2, '0'),strParamZD);
                    entity.Param.Add(strParamZD,"%" + strTemp + "%");
                }
            }
            // Date extensions add a range on each KZRQ column from the fields named with suffix S
            // (start) and Z (end).
            for (int n = 1; n <= 5; n++)
            {
                strTemp = n.ToString().PadLeft(2, '0');
                strTempZD = "KZRQ" + strTemp;
                sql += CMISproDataBase.GetTimeConditionSQL("XLXSBJKZXX_KZRQ" + n.ToString().PadLeft(2, '0'), CurQueryEntity.FieldByName(strTempZD + "S").Value.Trim(),
                    CurQueryEntity.FieldByName(strTempZD + "Z").Value.Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd);
            }

            // Four sort values map to an ORDER BY clause; any other value falls back to date and
            // then id ascending, the same as the Page_Load default.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价单号倒序↓"))
            {
                sql += " order by XLXSBJD_BJDID desc ";
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价单号正序↑"))
            {
                sql += " order by XLXSBJD_BJDID ";
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期倒序↓"))
            {
                sql += " order by XLXSBJD_BJRQ DESC, XLXSBJD_BJDID DESC ";
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期正序↑"))
            {
                sql += " order by XLXSBJD_BJRQ, XLXSBJD_BJDID ";
            }
            else
            {
                sql += " order by XLXSBJD_BJRQ, XLXSBJD_BJDID ";
            }
            return sql;
        }
        //检查模块状态权限
        private bool CheckModule(string sUMID)
        {
            // Returns false when the module is inactive or when the user's right on it lacks Open.
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight tRight = OpRightUtils.GetUserRight(@tSession.UserId,iUMID);
            if (!DSActiveModule.IsActiveModule(iUMID) || !tRight.Open)
            {
               
                return false;
            }
            return true;
        }
        private bool XSCBXKHID()
        {
            // Reads the quote config for module 100860000; only the combination of source "KH" and
            // requirement "Q" returns false.
            BidFormConfig xlxsbjxz = XLBJDUtils.GetQuotationConfig(100860000);
            if (xlxsbjxz.CustomerSource == "KH" && xlxsbjxz.CustomerRequirement == "Q")
                return false;
            return true;
        }
        protected void btnCopyEx_Click(object sender, EventArgs e)
        {
            // Copying requires a selected row. The detail page opens with CopyFromList "Y" and the
            // source quote's workflow id, instance and quote id.
            if (ContentGrid.SelectedIndex == -1)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            TPageParams tPageParams = new TPageParams();
            tPageParams.UrlPath = sURLTarget;
            tPageParams.CallAction = TPageCallAction.TransitReport;
            tPageParams.AddString("CopyFromList", "Y");
            tPageParams.AddString("WFID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_WFID"].ToString().Trim());
            tPageParams.AddString("WFINST", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_WFINST"].ToString().Trim());
            tPageParams.AddString("XLXSBJD_BJDID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
            OpenDialog(tPageParams);
            return;
        }


        protected void btnGRWJGRefer_Click(object sender, EventArgs e)
        {
            // Rebinds through the paging handler with null arguments and then restores the
            // selection that the handler cleared.
            int sik = ContentGrid.SelectedIndex;
            moduleGV_PageIndexChanging(null, null);
            ContentGrid.SelectedIndex = sik;
        }
        protected void btnZBZT_Click(object sender, EventArgs e)
        {
            Confirm.Register("ask",
              "将更新报价单反馈结果历史数据，是否确认？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // Uses the same two-request confirm. Any non-empty reply other than "N" runs the
            // update, and only "Y" clears the confirm state first.
            if (Confirm.GetValue("ask").Trim().Equals(""))
            {
                Confirm.Ask("ask");
            }
            else if (Confirm.GetValue("ask").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("ask").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add(" merge into XLXSBJD tag ");
                sql.Add(" using( ");
                // Sets the result per quote from its detail lines. All lines "Y" gives Y; any "Y"
                // or "P" gives P. If every line is N, F or Q but not all F and not all Q, the
                // result is N; all F gives F and all Q gives Q. Examples: Y,N,N gives P; N,F gives
                // N; F,F gives F; N plus a blank line gives blank.
                sql.Add(" select XLXSBJDMX_BJDID as BJDID,case when ZMXSL=ZBMXSL then 'Y' when (isnull(ZBMXSL,0)+isnull(PBMXSL,0))>0 then 'P' ");
                sql.Add(" when (ZMXSL<>isnull(FBMXSL,0) and ZMXSL<>isnull(QBMXSL,0) AND WZBMXSL = ZMXSL) then 'N' ");
                sql.Add(" when ZMXSL=FBMXSL then 'F' when ZMXSL=QBMXSL then 'Q' else ' ' end as FKJG ");
                sql.Add(" from ");
                sql.Add(" (SELECT XLXSBJDMX_BJDID,count(1) as ZMXSL,sum(case when isnull(XLXSBJDMX_ZB,' ')='Y' then 1 else 0 end) as ZBMXSL, ");
                sql.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ')='P' then 1 else 0 end) as PBMXSL, ");
                sql.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ') in ('N','F','Q') then 1 else 0 end) as WZBMXSL, ");
                sql.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ')='F' then 1 else 0 end) as FBMXSL, ");
                sql.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ')='Q' then 1 else 0 end) as QBMXSL ");
                sql.Add(" from XLXSBJDMX ");
                sql.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
                // Only quotes whose result is still blank are counted, and the ON clause repeats
                // the test, so results already set are never overwritten.
                sql.Add(" where isnull(XLXSBJD_ZBZT,' ') = ' ' ");
                sql.Add(" group by XLXSBJDMX_BJDID) ZBA ");
                sql.Add(" ) sor ");
                sql.Add(" on(XLXSBJD_BJDID = sor.BJDID and isnull(XLXSBJD_ZBZT,' ') = ' ') ");
                sql.Add(" when matched then update set XLXSBJD_ZBZT = sor.FKJG ");
                db.ExecSQL(sql);
                ShowMessage("更新成功！");
            }
        }
        #endregion
    }
}

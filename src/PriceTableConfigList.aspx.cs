/*
 * Lists the rows of table XLXSJGBPZ in a single grid on top of SingleGridBase, and derives segment
 * group codes for a selected row. Page_Load hands the grid, the entity and the key column to the
 * base class, and every query, page change and post-delete refresh reloads the grid from the SQL
 * that GetSql builds. Row binding swaps stored codes for display text and expands each
 * comma-separated ID list into ID|name pairs. Deletion is split across the base hooks: a guard,
 * key hand-off and child-row cleanup. The derive button may rebuild four-character base-36 group
 * codes before opening a dialog page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// JGB
    /// </summary>
    public class PriceTableConfigList : N_MODEL.Page.SingleGridBase
    {
        protected System.Web.UI.WebControls.Table tblToolButton;
        protected System.Web.UI.WebControls.TableRow TableRow1;
        protected BraraRia.N_CONTROL.gtToolButton DeriveButton;
        /// <summary>
        /// Grid whose DataKeys, read at SelectedIndex, supply the XLXSJGBPZ_JGBPZDH value that the
        /// delete hooks and the derive button act on.
        /// </summary>
        protected BraraRia.N_CONTROL.gtGridView grdGrid;

        /// <summary>
        /// Single entity instance shared by every handler on this page; its QuerySelSql is reset to
        /// GetSql() before each load so the grid query never depends on what an earlier handler
        /// left there.
        /// </summary>
        private PriceTableConfig entity = new PriceTableConfig();
    
        /// <summary>
        /// Hides the base Master with a typed cast so MasterSingleGrid members such as
        /// EnableQueryBtn can be used directly; the cast throws if the page runs under a different
        /// master type.
        /// </summary>
        public new N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (N_MODEL.Page.MasterSingleGrid)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860036;
            UMName = "线缆销售报价价格目录配置";

            // These base-class properties are set on every request, including postbacks, and must
            // be in place before InitPage runs, since they name the master, grid and entity that
            // the base wiring uses.
            CurMaster = Master;
            ModuleGV = grdGrid;
            CurEntity = entity;

            sURLTarget = "PriceListConfigPage.aspx";
            PageHeight = 600;
            PageWidth = 750;

            // The key column must stay in DataKeyNames, because RowDataBound, the delete hooks and
            // btnPSJGB_Click all read DataKeys[...]["XLXSJGBPZ_JGBPZDH"] and would fail without
            // it.
            DataKeyNames = new string[] { "XLXSJGBPZ_JGBPZDH" };

            Master.EnableQueryBtn = false;

            InitPage();

            // The first load runs the standard query itself, since the query button is disabled
            // above; postbacks keep the grid as it is until a handler reloads it.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// Query hook: installs the fixed SQL, lets the base handler run, then binds the grid
        /// through the entity with the current session.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // Set before the base call so that any base logic reading QuerySelSql sees this page's
            // SQL.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdGrid, tSession);
        }

        /// <summary>
        /// Paging reuses the same SQL, so the grid still lists every row in key order after a page
        /// change.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);

            // Selection is cleared because SelectedIndex indexes the current page's DataKeys; a
            // stale index would point the delete and derive actions at a row on the new page.
            grdGrid.SelectedIndex = -1;
        }

        /// <summary>
        /// Display formatting for data rows only; header, footer and pager rows go straight to the
        /// base handler.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // GridView renders an empty bound cell as "&nbsp;", so both forms count as empty
                // and keep their raw text. Codes other than those listed are also shown unchanged.
                if (e.Row.Cells[1].Text.Trim() != "" && e.Row.Cells[1].Text.Trim() != "&nbsp;")
                {
                    // Each code is compared after Trim, so " JGB " also matches; the replacement
                    // text is written without padding.
                    if (e.Row.Cells[1].Text.Trim().Equals("JGB")) e.Row.Cells[1].Text = "报价价格表";
                    else if (e.Row.Cells[1].Text.Trim().Equals("JGC")) e.Row.Cells[1].Text = "基价价格表";
                }
                // The second formatted cell maps codes 1 and 2 to descriptive text that keeps the
                // code as a prefix before "|", for example "1|...".
                if (e.Row.Cells[2].Text.Trim() != "" && e.Row.Cells[2].Text.Trim() != "&nbsp;")
                {
                    if (e.Row.Cells[2].Text.Trim().Equals("1")) e.Row.Cells[2].Text = "1|表价(出厂价)=基价(材料价)&调价";
                    else if (e.Row.Cells[2].Text.Trim().Equals("2")) e.Row.Cells[2].Text = "2|表价(区域价)=基价(出厂价)&调价";
                }
                // The fourth formatted cell holds a comma-separated ID list; GetBJCLXX turns it
                // into ID|name pairs, costing one database lookup per ID on every bound row.
                if (e.Row.Cells[4].Text.Trim() != "" && e.Row.Cells[4].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[4].Text = GetBJCLXX(e.Row.Cells[4].Text.Trim());
                }
                // The row's key is recorded in LinkPageParam before the base handler runs;
                // DataKeys is indexed by RowIndex, which counts rows on the current page.
                LinkPageParam.AddString("XLXSJGBPZ_JGBPZDH", grdGrid.DataKeys[e.Row.RowIndex]["XLXSJGBPZ_JGBPZDH"].ToString().Trim());
            }

            // The base handler runs after the cell text is changed, so it sees the display values
            // rather than the raw codes.
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Passes the selected row's key to the entity through Param before the base delete, so the
        /// delete acts on the row selected in the grid.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Relies on a row being selected; with SelectedIndex at -1, DataKeys[-1] throws.
            entity.Param.Add("XLXSJGBPZ_JGBPZDH", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSJGBPZ_JGBPZDH"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Delete guard: returns false when the base check fails, or when the selected row already
        /// has a derived price table, which the message reports to the user.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeDeleteAction(sender, e)) 
            {
                return false;
            }

            // The key is trimmed and then has single quotes doubled before it is embedded in the
            // SQL string below.
            string jgbpzdh = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSJGBPZ_JGBPZDH"].ToString().Trim();

            // A group row counts as derived only when XLXSJGBPZJGB_JGBID is neither null nor
            // blank; isnull turns null into a space so one comparison covers both cases.
            string sql = string.Format("select top 1 XLXSJGBPZJGB_CLHQZH from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = '{0}' and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '", jgbpzdh.Replace("'", "''"));
            if (CMISproDataBase.ExistsRecord("DBERP", sql))
            {
                ShowMessage("已派生价格表，不允许删除！");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the base after-delete first, then removes the row's group codes and segment
        /// breakdown with the same TDatabase the base hook received.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);

            // Child rows are matched on the key still held at SelectedIndex, which is why the grid
            // is not rebound until Master_AfterDeleteAction.
            db.ExecSQL(string.Format("delete from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH='{0}'",
                grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSJGBPZ_JGBPZDH"].ToString().Trim().Replace("'", "''")));

            db.ExecSQL(string.Format("delete from XLXSJGBPZCLHQFD where XLXSJGBPZCLHQFD_JGBPZDH='{0}'",
                grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSJGBPZ_JGBPZDH"].ToString().Trim().Replace("'", "''")));
        }

        /// <summary>
        /// After a delete that the base accepts, reloads the grid from GetSql and clears the
        /// selection, since the deleted row's index no longer refers to it.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(grdGrid, tSession);
            grdGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// Builds the only grid query: every XLXSJGBPZ row, ordered by key, with a CPML column
        /// formed as "catalogue id|catalogue name". The left join keeps rows whose catalogue is
        /// missing in XLXSCPML.
        /// </summary>
        private string GetSql()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine(" select XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_MXBH,XLXSJGBPZ_TJYS,XLXSJGBPZ_CPMLID,");
            strSql.AppendLine(" XLXSJGBPZ_BJCLIDS,XLXSJGBPZ_BZ,XLXSJGBPZ_WHR,XLXSJGBPZ_WHRID,XLXSJGBPZ_WHSJ,");
            // rtrim removes trailing padding from the catalogue ID before the "|" separator is
            // joined on.
            strSql.AppendLine(" rtrim(XLXSJGBPZ_CPMLID)||'|'||XLXSCPML_CPMLMC as CPML ");
            strSql.AppendLine(" from XLXSJGBPZ ");
            strSql.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGBPZ_CPMLID ");
            strSql.AppendLine(" where 1=1 order by XLXSJGBPZ_JGBPZDH");
            return strSql.ToString(); 
        }

        /// <summary>
        /// Expands a comma-separated ID list into "ID|name" pairs joined by commas. For example
        /// "A1, B2" gives "A1|name1,B2|name2", and an ID with no match gives "ID|".
        /// </summary>
        private string GetBJCLXX(string sBJCLIDList)
        {
            string tmpBJCLIDList = sBJCLIDList.Trim();
            string[] aBJCLID = tmpBJCLIDList.Split(',');
            string result = "";

            for (int i = 0; i < aBJCLID.Length; i++)
            {
                // Each piece ends with a comma, and the trailing one is cut by TrimEnd; an empty
                // list still yields one "|" pair, because Split returns one empty element.
                result = result + aBJCLID[i].Trim() + "|" + GetBJCLMC(aBJCLID[i].Trim()) + ",";
            }

            return result.TrimEnd(',');
        }

        /// <summary>
        /// Looks up one name by ID with a bound parameter and returns the first match, trimmed, or
        /// "" when no row matches.
        /// </summary>
        private string GetBJCLMC(string sBJCLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJCLID=:pBJCLID ");
            SQL.ParamByName("pBJCLID").Value = sBJCLID.Trim();
            DataSet ds = db.OpenDataSet(SQL);
            string result = "";

            if (ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0][0].ToString().Trim();
            }

            return result;
        }

        /// <summary>
        /// Derive action for the selected row: checks the selection and the stored ID list,
        /// rebuilds the group codes only if no price table has been derived from them, then opens
        /// the dialog page. If the key no longer matches a row, the handler does nothing.
        /// </summary>
        protected void btnPSJGB_Click(object sender, EventArgs e)
        {
            if (grdGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            string jgbpzdh = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSJGBPZ_JGBPZDH"].ToString().Trim();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            // One query fetches everything the later steps need: the catalogue ID, type and ID
            // list from the joined XLXSCPML, plus the row's ID list and the values passed on to
            // the dialog.
            SQL.Add("select XLXSJGBPZ_CPMLID,XLXSCPML_CPMLLX,XLXSCPML_CPMLIDS,XLXSJGBPZ_BJCLIDS,XLXSJGBPZ_MXBH,XLXSJGBPZ_TJYS");
            SQL.Add(" from XLXSJGBPZ");
            SQL.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGBPZ_CPMLID");
            SQL.Add(" where XLXSJGBPZ_JGBPZDH=:pJGBPZDH");
            SQL.ParamByName("pJGBPZDH").Value = jgbpzdh;
            DataSet ds = db.OpenDataSet(SQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Without an ID list there is nothing to combine, so the handler stops before
                // touching the group tables.
                if (ds.Tables[0].Rows[0]["XLXSJGBPZ_BJCLIDS"].ToString().Trim().Equals(""))
                {
                    ShowMessage("请先维护行情分段材料！");
                    return;
                }

                // 如果今后报价价格表没有派生，则重新生成材料行情分段，
                // 否则使用已派生价格表对应的行情分段
                string chk_sql = string.Format("select top 1 XLXSJGBPZJGB_CLHQZH from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = '{0}' and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '", jgbpzdh.Replace("'", "''"));
                // Regeneration happens only when no group row has a derived table; otherwise the
                // existing codes are kept, and the dialog still opens with them.
                if (!CMISproDataBase.ExistsRecord("DBERP", chk_sql))
                {
                    // The ID list is split and trimmed once; each element becomes one alias of
                    // XLXSCLHQFD in both generated inserts, so the number of IDs sets the number
                    // of self-joins.
                    string[] aBJCLID = ds.Tables[0].Rows[0]["XLXSJGBPZ_BJCLIDS"].ToString().Trim().Split(',');
                    //检查行情分组定义是否过多
                    SQL.Clear();
                    // Counts the segment rows of each listed ID so that the number of combinations
                    // can be checked before the cross join is run.
                    SQL.Add("select XLXSCLHQFD_BJCLID as BJCLID,count(1) as CNT");
                    SQL.Add(" from XLXSCLHQFD");
                    SQL.Add(" where " + CMISproDataBase.GetWhereEqual("XLXSCLHQFD_BJCLID", ds.Tables[0].Rows[0]["XLXSJGBPZ_BJCLIDS"].ToString().Trim()));
                    SQL.Add(" group by XLXSCLHQFD_BJCLID");
                    DataSet dsTemp1 = db.OpenDataSet(SQL);
                    double dCount = 0.00;
                    // dCount ends as the product of the per-ID counts, which is the number of rows
                    // the cross join will produce. For example, counts 3, 4 and 2 give 24 group
                    // codes; if no ID has segment rows, dCount stays 0.
                    for (int i = 0; i < dsTemp1.Tables[0].Rows.Count; i++)
                    {
                        if (i == 0) dCount = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[i]["CNT"].ToString());
                        else dCount = dCount * CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[i]["CNT"].ToString());
                    }
                    // 36*36*36*36 is 1679616, the number of distinct four-character base-36 codes.
                    // Because row numbers start at 1, the largest allowed count, 1679615, still
                    // fits in four characters, and the first digit never passes 35.
                    if (dCount >= 36 * 36 * 36 * 36)
                    {
                        ShowMessage("待生成的材料行情分组个数过多，当下最多只能存储1679615个！操作中止！");
                        return;
                    }

                    // Old group rows for this key are deleted before the insert, so a rebuild
                    // replaces the set instead of adding duplicate codes.
                    db.ExecSQL(string.Format("delete from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH='{0}'",
                        jgbpzdh.Replace("'", "''")));
                    SQL.Clear();
                    // Inserts one XLXSJGBPZJGB row per combination, stamped with the current user
                    // ID, user name and time. CLHQZH is the combination's row number written as
                    // four base-36 digits.
                    SQL.Add("insert into XLXSJGBPZJGB(XLXSJGBPZJGB_JGBPZDH,XLXSJGBPZJGB_CLHQZH,XLXSJGBPZJGB_WHRID,XLXSJGBPZJGB_WHR,XLXSJGBPZJGB_WHSJ) ");
                    SQL.Add("select :pJGBPZDH,CLHQZH,:pWHRID,:pWHR,:pWHSJ ");
                    SQL.Add("from ");
                    SQL.Add("( ");
                    SQL.Add(" select  ");
                    SQL.Add("      case ");
                    // Each CASE maps one digit value 0-35 to 0-9 and then A-Z, or to null when out
                    // of range. Reading digits from the 36^3 place down to the units, with /
                    // truncating as integer division, XH = 37 gives 0, 0, 1, 1, which is "0011".
                    SQL.Add("           when XH/36/36/36= 0 then '0' when XH/36/36/36= 1 then '1' when XH/36/36/36= 2 then '2' when XH/36/36/36= 3 then '3' when XH/36/36/36= 4 then '4'	");
                    SQL.Add("		    when XH/36/36/36= 5 then '5' when XH/36/36/36= 6 then '6' when XH/36/36/36= 7 then '7' when XH/36/36/36= 8 then '8' when XH/36/36/36= 9 then '9'	");
                    SQL.Add("		    when XH/36/36/36=10 then 'A' when XH/36/36/36=11 then 'B' when XH/36/36/36=12 then 'C' when XH/36/36/36=13 then 'D' when XH/36/36/36=14 then 'E'	");
                    SQL.Add("		    when XH/36/36/36=15 then 'F' when XH/36/36/36=16 then 'G' when XH/36/36/36=17 then 'H' when XH/36/36/36=18 then 'I' when XH/36/36/36=19 then 'J'	");
                    SQL.Add("		    when XH/36/36/36=20 then 'K' when XH/36/36/36=21 then 'L' when XH/36/36/36=22 then 'M' when XH/36/36/36=23 then 'N' when XH/36/36/36=24 then 'O'	");
                    SQL.Add("		    when XH/36/36/36=25 then 'P' when XH/36/36/36=26 then 'Q' when XH/36/36/36=27 then 'R' when XH/36/36/36=28 then 'S' when XH/36/36/36=29 then 'T'	");
                    SQL.Add("		    when XH/36/36/36=30 then 'U' when XH/36/36/36=31 then 'V' when XH/36/36/36=32 then 'W' when XH/36/36/36=33 then 'X' when XH/36/36/36=34 then 'Y'	");
                    SQL.Add("		    when XH/36/36/36=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add("      end || ");
                    SQL.Add("      case ");
                    SQL.Add("           when MOD(XH/36/36,36)= 0 then '0' when MOD(XH/36/36,36)= 1 then '1' when MOD(XH/36/36,36)= 2 then '2' when MOD(XH/36/36,36)= 3 then '3' when MOD(XH/36/36,36)= 4 then '4'	");
                    SQL.Add("		    when MOD(XH/36/36,36)= 5 then '5' when MOD(XH/36/36,36)= 6 then '6' when MOD(XH/36/36,36)= 7 then '7' when MOD(XH/36/36,36)= 8 then '8' when MOD(XH/36/36,36)= 9 then '9'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=10 then 'A' when MOD(XH/36/36,36)=11 then 'B' when MOD(XH/36/36,36)=12 then 'C' when MOD(XH/36/36,36)=13 then 'D' when MOD(XH/36/36,36)=14 then 'E'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=15 then 'F' when MOD(XH/36/36,36)=16 then 'G' when MOD(XH/36/36,36)=17 then 'H' when MOD(XH/36/36,36)=18 then 'I' when MOD(XH/36/36,36)=19 then 'J'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=20 then 'K' when MOD(XH/36/36,36)=21 then 'L' when MOD(XH/36/36,36)=22 then 'M' when MOD(XH/36/36,36)=23 then 'N' when MOD(XH/36/36,36)=24 then 'O'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=25 then 'P' when MOD(XH/36/36,36)=26 then 'Q' when MOD(XH/36/36,36)=27 then 'R' when MOD(XH/36/36,36)=28 then 'S' when MOD(XH/36/36,36)=29 then 'T'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=30 then 'U' when MOD(XH/36/36,36)=31 then 'V' when MOD(XH/36/36,36)=32 then 'W' when MOD(XH/36/36,36)=33 then 'X' when MOD(XH/36/36,36)=34 then 'Y'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add("      end || ");
                    SQL.Add("      case ");
                    SQL.Add("           when MOD(XH/36,36)= 0 then '0' when MOD(XH/36,36)= 1 then '1' when MOD(XH/36,36)= 2 then '2' when MOD(XH/36,36)= 3 then '3' when MOD(XH/36,36)= 4 then '4'	");
                    SQL.Add("		    when MOD(XH/36,36)= 5 then '5' when MOD(XH/36,36)= 6 then '6' when MOD(XH/36,36)= 7 then '7' when MOD(XH/36,36)= 8 then '8' when MOD(XH/36,36)= 9 then '9'	");
                    SQL.Add("		    when MOD(XH/36,36)=10 then 'A' when MOD(XH/36,36)=11 then 'B' when MOD(XH/36,36)=12 then 'C' when MOD(XH/36,36)=13 then 'D' when MOD(XH/36,36)=14 then 'E'	");
                    SQL.Add("		    when MOD(XH/36,36)=15 then 'F' when MOD(XH/36,36)=16 then 'G' when MOD(XH/36,36)=17 then 'H' when MOD(XH/36,36)=18 then 'I' when MOD(XH/36,36)=19 then 'J'	");
                    SQL.Add("		    when MOD(XH/36,36)=20 then 'K' when MOD(XH/36,36)=21 then 'L' when MOD(XH/36,36)=22 then 'M' when MOD(XH/36,36)=23 then 'N' when MOD(XH/36,36)=24 then 'O'	");
                    SQL.Add("		    when MOD(XH/36,36)=25 then 'P' when MOD(XH/36,36)=26 then 'Q' when MOD(XH/36,36)=27 then 'R' when MOD(XH/36,36)=28 then 'S' when MOD(XH/36,36)=29 then 'T'	");
                    SQL.Add("		    when MOD(XH/36,36)=30 then 'U' when MOD(XH/36,36)=31 then 'V' when MOD(XH/36,36)=32 then 'W' when MOD(XH/36,36)=33 then 'X' when MOD(XH/36,36)=34 then 'Y'	");
                    SQL.Add("		    when MOD(XH/36,36)=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add("      end || ");
                    SQL.Add("      case  ");
                    SQL.Add("		    when MOD(XH,36)= 0 then '0' when MOD(XH,36)= 1 then '1' when MOD(XH,36)= 2 then '2' when MOD(XH,36)= 3 then '3' when MOD(XH,36)= 4 then '4'	");
                    SQL.Add("		    when MOD(XH,36)= 5 then '5' when MOD(XH,36)= 6 then '6' when MOD(XH,36)= 7 then '7' when MOD(XH,36)= 8 then '8' when MOD(XH,36)= 9 then '9'	");
                    SQL.Add("		    when MOD(XH,36)=10 then 'A' when MOD(XH,36)=11 then 'B' when MOD(XH,36)=12 then 'C' when MOD(XH,36)=13 then 'D' when MOD(XH,36)=14 then 'E'	");
                    SQL.Add("		    when MOD(XH,36)=15 then 'F' when MOD(XH,36)=16 then 'G' when MOD(XH,36)=17 then 'H' when MOD(XH,36)=18 then 'I' when MOD(XH,36)=19 then 'J'	");
                    SQL.Add("		    when MOD(XH,36)=20 then 'K' when MOD(XH,36)=21 then 'L' when MOD(XH,36)=22 then 'M' when MOD(XH,36)=23 then 'N' when MOD(XH,36)=24 then 'O'	");
                    SQL.Add("		    when MOD(XH,36)=25 then 'P' when MOD(XH,36)=26 then 'Q' when MOD(XH,36)=27 then 'R' when MOD(XH,36)=28 then 'S' when MOD(XH,36)=29 then 'T'	");
                    SQL.Add("		    when MOD(XH,36)=30 then 'U' when MOD(XH,36)=31 then 'V' when MOD(XH,36)=32 then 'W' when MOD(XH,36)=33 then 'X' when MOD(XH,36)=34 then 'Y'	");
                    SQL.Add("		    when MOD(XH,36)=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add(" end as CLHQZH");
                    SQL.Add(" from");
                    SQL.Add(" (");
                    // row_number orders by every alias's ID and segment code in alias order. The
                    // second insert repeats this ordering, so both inserts give each combination
                    // the same XH and the same code.
                    SQL.Add("  select row_number() over(order by");
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        // The last alias omits the trailing comma so that the generated ORDER BY
                        // list stays valid SQL.
                        if (k == aBJCLID.Length - 1) SQL.Add("  bjcl" + k.ToString() + ".XLXSCLHQFD_BJCLID,bjcl" + k.ToString() + ".XLXSCLHQFD_CLHQDH");
                        else SQL.Add("  bjcl" + k.ToString() + ".XLXSCLHQFD_BJCLID,bjcl" + k.ToString() + ".XLXSCLHQFD_CLHQDH,");
                    }
                    SQL.Add("                        ) as XH");
                    SQL.Add("  from ");
                    // Aliases bjcl0..bjclN-1 are listed in FROM with no join condition, so each
                    // result row picks one segment for every ID, which is a full cross product.
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        if (k == aBJCLID.Length - 1) SQL.Add("  XLXSCLHQFD bjcl" + k.ToString());
                        else SQL.Add("  XLXSCLHQFD bjcl" + k.ToString() + ",");
                    }
                    SQL.Add("  where 1=1 ");
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        // Each alias is restricted to one ID; the ID text is embedded with single
                        // quotes doubled rather than bound as a parameter.
                        SQL.Add("  and bjcl" + k.ToString() + ".XLXSCLHQFD_BJCLID='" + aBJCLID[k].Trim().Replace("'", "''") + "'");
                    }
                    SQL.Add(" ) a ");
                    SQL.Add(") b  ");
                    // These named parameters appear in the SELECT added above, and their values
                    // are bound only after the whole statement text has been built.
                    SQL.ParamByName("pJGBPZDH").Value = jgbpzdh;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    db.ExecSQL(SQL);

                    // The segment breakdown for this key is cleared before it is rebuilt, matching
                    // the group rows just regenerated.
                    db.ExecSQL(string.Format("delete from XLXSJGBPZCLHQFD where XLXSJGBPZCLHQFD_JGBPZDH='{0}'",
                        jgbpzdh.Replace("'", "''")));
                    SQL.Clear();
                    // Stores, for every code, one row per listed ID with the segment chosen for
                    // that ID, which spreads each wide combination row into N narrow rows.
                    SQL.Add("insert into XLXSJGBPZCLHQFD(XLXSJGBPZCLHQFD_JGBPZDH,XLXSJGBPZCLHQFD_CLHQZH,XLXSJGBPZCLHQFD_BJCLID,XLXSJGBPZCLHQFD_CLHQDH) ");
                    SQL.Add("select :pJGBPZDH,CLHQZH, ");
                    SQL.Add(" case");
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        // The alias columns are numbered from 1 here, unlike bjcl0 in the first
                        // insert, so that the suffix k+1 matches the IDX_ID value that selects it.
                        SQL.Add("  when IDX_ID=" + Convert.ToString(k + 1) + " then BJCLID" + Convert.ToString(k + 1));
                    }
                    SQL.Add(" end as BJCLID,");
                    SQL.Add(" case");
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        SQL.Add("  when IDX_ID=" + Convert.ToString(k + 1) + " then CLHQDH" + Convert.ToString(k + 1));
                    }
                    SQL.Add(" end as CLHQDH ");
                    SQL.Add("from ");
                    SQL.Add("( ");
                    SQL.Add(" select ");
                    SQL.Add("      case ");
                    // Same base-36 encoding as the first insert; it has to stay identical so that
                    // the codes stored here match those in XLXSJGBPZJGB.
                    SQL.Add("           when XH/36/36/36= 0 then '0' when XH/36/36/36= 1 then '1' when XH/36/36/36= 2 then '2' when XH/36/36/36= 3 then '3' when XH/36/36/36= 4 then '4'	");
                    SQL.Add("		    when XH/36/36/36= 5 then '5' when XH/36/36/36= 6 then '6' when XH/36/36/36= 7 then '7' when XH/36/36/36= 8 then '8' when XH/36/36/36= 9 then '9'	");
                    SQL.Add("		    when XH/36/36/36=10 then 'A' when XH/36/36/36=11 then 'B' when XH/36/36/36=12 then 'C' when XH/36/36/36=13 then 'D' when XH/36/36/36=14 then 'E'	");
                    SQL.Add("		    when XH/36/36/36=15 then 'F' when XH/36/36/36=16 then 'G' when XH/36/36/36=17 then 'H' when XH/36/36/36=18 then 'I' when XH/36/36/36=19 then 'J'	");
                    SQL.Add("		    when XH/36/36/36=20 then 'K' when XH/36/36/36=21 then 'L' when XH/36/36/36=22 then 'M' when XH/36/36/36=23 then 'N' when XH/36/36/36=24 then 'O'	");
                    SQL.Add("		    when XH/36/36/36=25 then 'P' when XH/36/36/36=26 then 'Q' when XH/36/36/36=27 then 'R' when XH/36/36/36=28 then 'S' when XH/36/36/36=29 then 'T'	");
                    SQL.Add("		    when XH/36/36/36=30 then 'U' when XH/36/36/36=31 then 'V' when XH/36/36/36=32 then 'W' when XH/36/36/36=33 then 'X' when XH/36/36/36=34 then 'Y'	");
                    SQL.Add("		    when XH/36/36/36=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add("      end || ");
                    SQL.Add("      case ");
                    SQL.Add("           when MOD(XH/36/36,36)= 0 then '0' when MOD(XH/36/36,36)= 1 then '1' when MOD(XH/36/36,36)= 2 then '2' when MOD(XH/36/36,36)= 3 then '3' when MOD(XH/36/36,36)= 4 then '4'	");
                    SQL.Add("		    when MOD(XH/36/36,36)= 5 then '5' when MOD(XH/36/36,36)= 6 then '6' when MOD(XH/36/36,36)= 7 then '7' when MOD(XH/36/36,36)= 8 then '8' when MOD(XH/36/36,36)= 9 then '9'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=10 then 'A' when MOD(XH/36/36,36)=11 then 'B' when MOD(XH/36/36,36)=12 then 'C' when MOD(XH/36/36,36)=13 then 'D' when MOD(XH/36/36,36)=14 then 'E'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=15 then 'F' when MOD(XH/36/36,36)=16 then 'G' when MOD(XH/36/36,36)=17 then 'H' when MOD(XH/36/36,36)=18 then 'I' when MOD(XH/36/36,36)=19 then 'J'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=20 then 'K' when MOD(XH/36/36,36)=21 then 'L' when MOD(XH/36/36,36)=22 then 'M' when MOD(XH/36/36,36)=23 then 'N' when MOD(XH/36/36,36)=24 then 'O'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=25 then 'P' when MOD(XH/36/36,36)=26 then 'Q' when MOD(XH/36/36,36)=27 then 'R' when MOD(XH/36/36,36)=28 then 'S' when MOD(XH/36/36,36)=29 then 'T'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=30 then 'U' when MOD(XH/36/36,36)=31 then 'V' when MOD(XH/36/36,36)=32 then 'W' when MOD(XH/36/36,36)=33 then 'X' when MOD(XH/36/36,36)=34 then 'Y'	");
                    SQL.Add("		    when MOD(XH/36/36,36)=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add("      end || ");
                    SQL.Add("      case ");
                    SQL.Add("           when MOD(XH/36,36)= 0 then '0' when MOD(XH/36,36)= 1 then '1' when MOD(XH/36,36)= 2 then '2' when MOD(XH/36,36)= 3 then '3' when MOD(XH/36,36)= 4 then '4'	");
                    SQL.Add("		    when MOD(XH/36,36)= 5 then '5' when MOD(XH/36,36)= 6 then '6' when MOD(XH/36,36)= 7 then '7' when MOD(XH/36,36)= 8 then '8' when MOD(XH/36,36)= 9 then '9'	");
                    SQL.Add("		    when MOD(XH/36,36)=10 then 'A' when MOD(XH/36,36)=11 then 'B' when MOD(XH/36,36)=12 then 'C' when MOD(XH/36,36)=13 then 'D' when MOD(XH/36,36)=14 then 'E'	");
                    SQL.Add("		    when MOD(XH/36,36)=15 then 'F' when MOD(XH/36,36)=16 then 'G' when MOD(XH/36,36)=17 then 'H' when MOD(XH/36,36)=18 then 'I' when MOD(XH/36,36)=19 then 'J'	");
                    SQL.Add("		    when MOD(XH/36,36)=20 then 'K' when MOD(XH/36,36)=21 then 'L' when MOD(XH/36,36)=22 then 'M' when MOD(XH/36,36)=23 then 'N' when MOD(XH/36,36)=24 then 'O'	");
                    SQL.Add("		    when MOD(XH/36,36)=25 then 'P' when MOD(XH/36,36)=26 then 'Q' when MOD(XH/36,36)=27 then 'R' when MOD(XH/36,36)=28 then 'S' when MOD(XH/36,36)=29 then 'T'	");
                    SQL.Add("		    when MOD(XH/36,36)=30 then 'U' when MOD(XH/36,36)=31 then 'V' when MOD(XH/36,36)=32 then 'W' when MOD(XH/36,36)=33 then 'X' when MOD(XH/36,36)=34 then 'Y'	");
                    SQL.Add("		    when MOD(XH/36,36)=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add("      end || ");
                    SQL.Add("      case  ");
                    SQL.Add("		    when MOD(XH,36)= 0 then '0' when MOD(XH,36)= 1 then '1' when MOD(XH,36)= 2 then '2' when MOD(XH,36)= 3 then '3' when MOD(XH,36)= 4 then '4'	");
                    SQL.Add("		    when MOD(XH,36)= 5 then '5' when MOD(XH,36)= 6 then '6' when MOD(XH,36)= 7 then '7' when MOD(XH,36)= 8 then '8' when MOD(XH,36)= 9 then '9'	");
                    SQL.Add("		    when MOD(XH,36)=10 then 'A' when MOD(XH,36)=11 then 'B' when MOD(XH,36)=12 then 'C' when MOD(XH,36)=13 then 'D' when MOD(XH,36)=14 then 'E'	");
                    SQL.Add("		    when MOD(XH,36)=15 then 'F' when MOD(XH,36)=16 then 'G' when MOD(XH,36)=17 then 'H' when MOD(XH,36)=18 then 'I' when MOD(XH,36)=19 then 'J'	");
                    SQL.Add("		    when MOD(XH,36)=20 then 'K' when MOD(XH,36)=21 then 'L' when MOD(XH,36)=22 then 'M' when MOD(XH,36)=23 then 'N' when MOD(XH,36)=24 then 'O'	");
                    SQL.Add("		    when MOD(XH,36)=25 then 'P' when MOD(XH,36)=26 then 'Q' when MOD(XH,36)=27 then 'R' when MOD(XH,36)=28 then 'S' when MOD(XH,36)=29 then 'T'	");
                    SQL.Add("		    when MOD(XH,36)=30 then 'U' when MOD(XH,36)=31 then 'V' when MOD(XH,36)=32 then 'W' when MOD(XH,36)=33 then 'X' when MOD(XH,36)=34 then 'Y'	");
                    SQL.Add("		    when MOD(XH,36)=35 then 'Z' ");
                    SQL.Add("		    else null ");
                    SQL.Add("        end as CLHQZH,");
                    // Exposes each alias's ID and segment code as BJCLIDk and CLHQDHk, so the
                    // outer CASE expressions can pick one pair by position.
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        if (k == aBJCLID.Length - 1) SQL.Add("  BJCLID" + Convert.ToString(k + 1) + ",CLHQDH" + Convert.ToString(k + 1));
                        else SQL.Add("  BJCLID" + Convert.ToString(k + 1) + ",CLHQDH" + Convert.ToString(k + 1) + ",");
                    }
                    SQL.Add("        from ");
                    SQL.Add("        (");
                    SQL.Add("         select row_number() over(order by");
                    // The ORDER BY alias order must match the first insert; changing either one
                    // alone would attach a segment breakdown to a different code.
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        if (k == aBJCLID.Length - 1) SQL.Add("  bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_BJCLID,bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_CLHQDH");
                        else SQL.Add("  bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_BJCLID,bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_CLHQDH,");
                    }
                    SQL.Add("                        ) as XH,");
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        if (k == aBJCLID.Length - 1) SQL.Add("  bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_BJCLID as BJCLID" + Convert.ToString(k + 1) + ",bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_CLHQDH as CLHQDH" + Convert.ToString(k + 1));
                        else SQL.Add("  bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_BJCLID as BJCLID" + Convert.ToString(k + 1) + ",bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_CLHQDH as CLHQDH" + Convert.ToString(k + 1) + ",");
                    }
                    SQL.Add("         from");
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        if (k == aBJCLID.Length - 1) SQL.Add("  XLXSCLHQFD bjcl" + Convert.ToString(k + 1));
                        else SQL.Add("  XLXSCLHQFD bjcl" + Convert.ToString(k + 1) + ",");
                    }
                    SQL.Add("        where 1=1");
                    for (int k = 0; k < aBJCLID.Length; k++)
                    {
                        SQL.Add("  and bjcl" + Convert.ToString(k + 1) + ".XLXSCLHQFD_BJCLID='" + aBJCLID[k].Trim().Replace("'", "''") + "'");
                    }
                    SQL.Add("        ) a");
                    // The combination rows are cross joined with IDX, and only rows with IDX_ID
                    // below N+1 are kept, where N is the number of IDs. Each kept IDX_ID k selects
                    // the kth ID and its segment, so with 3 IDs and 24 combinations the expected
                    // 72 rows need IDX_ID values 1 to 3.
                    SQL.Add(" ) b,IDX ");
                    SQL.Add("where IDX_ID<" + Convert.ToString(aBJCLID.Length + 1) + " ");
                    SQL.ParamByName("pJGBPZDH").Value = jgbpzdh;
                    db.ExecSQL(SQL);
                }

                // Reached whether or not the codes were rebuilt. It opens
                // PriceCatalogQuoteGroupPage.aspx with the key and the fields fetched above, all
                // trimmed strings, including the catalogue type and ID list from the left join.
                N_MISPRO.TPageParams dlgParam = new N_MISPRO.TPageParams();
                dlgParam.UrlPath = "PriceCatalogQuoteGroupPage.aspx";
                dlgParam.AddString("JGBPZDH", jgbpzdh);
                dlgParam.AddString("CPMLID", ds.Tables[0].Rows[0]["XLXSJGBPZ_CPMLID"].ToString().Trim());
                dlgParam.AddString("CPMLLX", ds.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim());
                dlgParam.AddString("CPMLIDS", ds.Tables[0].Rows[0]["XLXSCPML_CPMLIDS"].ToString().Trim());
                dlgParam.AddString("BJCLIDS", ds.Tables[0].Rows[0]["XLXSJGBPZ_BJCLIDS"].ToString().Trim());
                dlgParam.AddString("MXBH", ds.Tables[0].Rows[0]["XLXSJGBPZ_MXBH"].ToString().Trim());
                dlgParam.AddString("TJYS", ds.Tables[0].Rows[0]["XLXSJGBPZ_TJYS"].ToString().Trim());
                this.OpenDialog(dlgParam);
            }
        }
    }
}

/*
 * Lists the JZJ price-adjustment factor rows of XLXSTZYZ in a grid and opens the price-table
 * dialogs that belong to each factor. Every grid event (standard query, delete, sort, page change)
 * first calls InitEntityByCondition and GetSQL and puts that statement on the shared entity before
 * the base class queries or binds. GetSQL can also compute a CLQDTX flag per factor, and
 * RowDataBound uses it to colour a link in the price-table column. A dialog opens either from that
 * link, through hidden fields posted back to btnJGBTZ_Click, or from the btnTJB drop-down menu.
 * Both routes end in OpenDetailDialog, which picks the list page by the row's TJYS.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Grid list page built on SingleGridBase; this class supplies the SQL, row rendering and
    /// dialog routing, and the base class runs the query, paging, sorting and delete flow.
    /// </summary>
    public class CablePriceFactorList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtButton btnGRWJGRefer;
        protected gtButton btnJGBTZ;
        protected gtToolButton btnTJB;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Hidden fields read by btnJGBTZ_Click: price-table ID, TJYS, factor ID and CLQDTX flag of
        /// the clicked row.
        /// </summary>
        protected HiddenField txtJGBID;
        protected HiddenField txtTJYS;
        protected HiddenField txtTJYZID;
        protected HiddenField txtCLQDTX;

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load, so this class and the base work on
        /// the same instance; its QuerySelSql is what the base binds.
        /// </summary>
        private CablePriceFactorEntity entity = new CablePriceFactorEntity();
        /// <summary>
        /// Handed to the base as CurQueryEntity; GetSQL reads its CLQDTX condition.
        /// </summary>
        private CablePriceFactorQuery queryentity = new CablePriceFactorQuery();

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// Runs on every request, including postbacks, because the base-class wiring set here is
        /// not kept between requests.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860004;
            UMName = "线缆销售报价价格表调价因子";
            CurMaster = Master;
            ModuleGV = this.grdContentGrid;
            CurEntity = this.entity;
            CurQueryEntity = this.queryentity;
            this.sURLTarget = "TZYZJJInfo.aspx";
            this.sQueryURLTarget = "TZYZJJQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;

            // New, copy and delete are turned off on the master toolbar.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            // The base gets the refresh button's client ID so a client-side refresh can post back
            // to btnGRWJGRefer_Click.
            this.sRefreshClientID = this.btnGRWJGRefer.ClientID;

            // Every key that RowDataBound and the button handlers read from DataKeys must appear
            // here, or the lookup fails. CLQDTX is the column computed in GetSQL. XLXSTZYZ_JGBID
            // is not a key; RowDataBound reads it from its grid column.
            DataKeyNames = new string[]{"XLXSTZYZ_MXBH", "XLXSTZYZ_YZID", "XLXSTZYZ_TJYS", "XLXSJGB_YXQS",
                                       "XLXSJGB_YXQZ", "XLXSJGB_JGBMC", "XLXSJGB_BZ", "XLXSTZYZ_YZMC", "CLQDTX"};

            // InitPage is called after all of the settings above are assigned.
            this.InitPage();

            if (!Page.IsPostBack)
            {
                // Only the first GET loads the grid; on postbacks the grid events rebuild the
                // query themselves.
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// QuerySelSql must be set before the base query runs, so the base uses this page's
        /// statement; the explicit bind afterwards fills grdContentGrid with the result.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);

        }

        /// <summary>
        /// Puts the selected row's MXBH and YZID into entity.Param ahead of the base delete. It
        /// needs a selected row, since SelectedDataKey is read without a check.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSTZYZ_MXBH", grdContentGrid.SelectedDataKey["XLXSTZYZ_MXBH"].ToString());
            entity.Param.Add("XLXSTZYZ_YZID", grdContentGrid.SelectedDataKey["XLXSTZYZ_YZID"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base reports the delete as not done, the grid is left as it is.
            if (base.Master_AfterDeleteAction(sender, e) == false)
            {
                return false;
            }
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // The selection is cleared because the deleted row's index no longer points at the
            // same record.
            this.grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void moduleGV_Sorting(object sender, GridViewSortEventArgs e)
        {
            // The statement is rebuilt before the base sorts, so the sort applies to the current
            // conditions.
            this.InitEntityByCondition();
            string sql = GetSQL();
            entity.EntityTable.QuerySelSql = sql;
            base.moduleGV_Sorting(sender, e);
        }

        /// <summary>
        /// For each data row, rewrites cell 4 to show price-table dates and name, and turns the
        /// XLXSTZYZ_JGBID cell into a CellClick link whose colour depends on CLQDTX.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                int gI = this.grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSTZYZ_JGBID"));

                string biaoshi = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_TJYS"].ToString();
                string yinzi = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_YZID"].ToString().Trim();
                // Cell 4's text is read before it is rewritten below, so the link gets the plain
                // factor name without the appended dates.
                string yinzimingcheng = e.Row.Cells[4].Text.Trim();
                string bZclqdtx = grdContentGrid.DataKeys[e.Row.RowIndex]["CLQDTX"].ToString().Trim();

                string yxqs = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_YXQZ"].ToString().Trim();
                // Despite the variable name, this holds XLXSJGB_JGBMC, which is appended as the
                // third part.
                string bz = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty date shows as "--". With both dates and the name empty, a cell "F1"
                // becomes "F1|--至--".
                if (yxqs.Equals("")) yxqs = "--"; else yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals("")) yxqz = "--"; else yxqz = CMISproConvert.ConvertDate(yxqz);

                if (bz.Equals(""))
                {
                    e.Row.Cells[4].Text = e.Row.Cells[4].Text.Trim() + "|" + yxqs + "至" + yxqz;
                }
                else
                {
                    e.Row.Cells[4].Text = e.Row.Cells[4].Text.Trim() + "|" + yxqs + "至" + yxqz + "|" + bz;
                }

                // Rows flagged Y by GetSQL get a different link colour. The four CellClick
                // arguments are the same in both branches.
                if (bZclqdtx.Equals("Y"))
                {
                    e.Row.Cells[gI].Text = "<A href='#' style=\"color:#ffbd09;\" onclick=\"CellClick('{0}','{1}','{2}','{3}') \"><U>" + e.Row.Cells[gI].Text.Trim() + "</U></A>";
                    // Each argument goes through JsArg, so quotes or markup in the values cannot
                    // end the script string or the onclick attribute. The name is HTML-decoded
                    // first, because cell text is HTML-encoded.
                    e.Row.Cells[gI].Text = string.Format(e.Row.Cells[gI].Text, JsArg(HttpUtility.HtmlDecode(yinzimingcheng)), JsArg(biaoshi), JsArg(yinzi), JsArg(bZclqdtx));
                }
                else
                {
                    e.Row.Cells[gI].Text = "<A href='#' style=\"color:blue;\" onclick=\"CellClick('{0}','{1}','{2}','{3}') \"><U>" + e.Row.Cells[gI].Text.Trim() + "</U></A>";
                    e.Row.Cells[gI].Text = string.Format(e.Row.Cells[gI].Text, JsArg(HttpUtility.HtmlDecode(yinzimingcheng)), JsArg(biaoshi), JsArg(yinzi), JsArg(bZclqdtx));
                }

                // These two keys of the row are added to LinkPageParam for the base class to use
                // when it links the row.
                this.LinkPageParam.AddString("XLXSTZYZ_MXBH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_MXBH"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSTZYZ_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_YZID"].ToString().Trim());

            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// A value as a quoted argument of the inline onclick handler: escaped for the script string,
        /// then for the double-quoted attribute.
        /// </summary>
        private static string JsArg(string value)
        {
            // The JavaScript escaping runs first and the attribute encoding second. The browser
            // decodes the attribute before it runs the script, so the script sees the
            // JavaScript-escaped text.
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value));
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            // The selection is cleared before paging, so no row on the new page looks selected.
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Builds the grid's select statement. When the query condition CLQDTX equals "TRUE" after
        /// trimming, in any case, it first runs three lookups that collect factor IDs to flag Y.
        /// Otherwise every row gets CLQDTX 'N'.
        /// </summary>
        private string GetSQL()
        {
            Dictionary<string, string> ydyz = new Dictionary<string, string>();
            Dictionary<string, string> ycyz = new Dictionary<string, string>();
            Dictionary<string, string> ywyz = new Dictionary<string, string>();
            // The three dictionaries are used only as sets of YZIDs. Add throws if one lookup
            // returns the same YZID twice.
            if (this.CurQueryEntity.FieldByName("CLQDTX").Value.Trim().ToUpper().Equals("TRUE"))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql2 = new SqlBuilder(db);
                sql2.Clear();
                sql2.Add("select XLXSTZYZ_YZID from XLXSTZYZ");
                // This lookup finds TJYS 1 factors where some XLXSCLQD row with WPID 'ZZZZ' has no
                // XLXSJGBYZZ1 row of that price table and factor matching on XHID, GGID, BZID and
                // DYDJID.
                sql2.Add(" where XLXSTZYZ_TJYS = '1' and XLXSTZYZ_MXBH='JZJ'");
                sql2.Add("   and exists(select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ'");
                sql2.Add("                and not exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ1_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID ");
                sql2.Add("                               and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID)");
                sql2.Add("             )");
                DataSet ds = db.OpenDataSet(sql2);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ydyz.Add(ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "");
                }

                sql2.Clear();
                sql2.Add("select XLXSTZYZ_YZID from XLXSTZYZ");
                // For TJYS 4 the match uses XHID and DYDJID only. A factor-table row whose DYDJID
                // is a single space also counts as a match for any voltage, so such an XLXSCLQD
                // row is not flagged.
                sql2.Add(" where XLXSTZYZ_TJYS = '4' and XLXSTZYZ_MXBH='JZJ'");
                sql2.Add("   and exists(select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ'");
                sql2.Add("                and not exists(select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ4_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSCLQD_DYDJID=XLXSJGBYZZ4_DYDJID)");
                sql2.Add("                and not exists(select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ4_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSJGBYZZ4_DYDJID=' ')");
                sql2.Add("             )");
                ds = db.OpenDataSet(sql2);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ycyz.Add(ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "");
                }

                sql2.Clear();
                sql2.Add("select XLXSTZYZ_YZID from XLXSTZYZ");
                // For TJYS 9 the match uses XHID, GGID and DYDJID. A blank-DYDJID row also counts
                // as a match, as in the TJYS 4 lookup.
                sql2.Add(" where XLXSTZYZ_TJYS = '9' and XLXSTZYZ_MXBH='JZJ'");
                sql2.Add("   and exists(select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ'");
                sql2.Add("                and not exists(select 1 from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ9_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ9_XLGGID and XLXSCLQD_DYDJID=XLXSJGBYZZ9_DYDJID)");
                sql2.Add("                and not exists(select 1 from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ9_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ9_XLGGID and XLXSJGBYZZ9_DYDJID=' ')");
                sql2.Add("             )");
                DataSet ds2 = db.OpenDataSet(sql2);
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ywyz.Add(ds2.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "");
                }
            }

            string ClqdExpr = "";
            // The flagged IDs become a CASE branch each. Example: IDs A1 and O'K give "case
            // XLXSTZYZ_YZID when 'A1' then 'Y' when 'O''K' then 'Y'  else 'N' end as CLQDTX,".
            // Doubling the single quote keeps the literal intact.
            if (ydyz.Keys.Count > 0 || ycyz.Keys.Count > 0 || ywyz.Keys.Count > 0)
            {
                ClqdExpr = " case XLXSTZYZ_YZID ";
                foreach (string s in ydyz.Keys)
                {
                    string yz = s.Replace("'", "''");
                    // If the same ID sits in two sets it gets two branches. Both yield 'Y', so the
                    // result is the same.
                    ClqdExpr += string.Format("when '{0}' then 'Y' ", yz);
                }
                foreach (string s in ycyz.Keys)
                {
                    string yz = s.Replace("'", "''");
                    ClqdExpr += string.Format("when '{0}' then 'Y' ", yz);
                }
                foreach (string s in ywyz.Keys)
                {
                    string yz = s.Replace("'", "''");
                    ClqdExpr += string.Format("when '{0}' then 'Y' ", yz);
                }
                ClqdExpr += " else 'N' end as CLQDTX,";
            }
            else
            {
                ClqdExpr = " 'N' as CLQDTX,";
            }

            string Result = "";
            // The select text ends each fragment with a space or a line break, so that adjacent
            // fragments do not run together. JJFS joins the trimmed TJYZID, '|' and a label for
            // the JD/JJ/KD/SX codes; any other code is shown as stored. The left joins keep
            // factors that have no price table or no material.
            Result = " select XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC," + ClqdExpr + "\r\n " +
                     "rtrim(XLXSTZYZ_TJYZID)||'|'||(case XLXSTZYZ_JJFS when 'JD' then '乘以(1+加点(%))' when 'JJ' then '加价(元)' when 'KD' then '除以(1-扣点(%))' when 'SX' then '上点除、下点乘' else XLXSTZYZ_JJFS end) as JJFS,\r\n" +
                     "   XLXSTZYZ_XSXH, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,XLXSTZYZ_TJYS,\r\n" +
                     " XLXSTZYZ_JGBID,XLXSBJCL_BJCLMC as BJCLMC,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_BZ,XLXSJGB_JGBMC,XLXSTZYZ_YZZBT,isnull(XLXSTZYZ_FGQCP,'N') AS XLXSTZYZ_FGQCP " +
                     "  from XLXSTZYZ left join XLXSJGB on XLXSJGB_MXBH='JZJ' and XLXSTZYZ_TJYS=XLXSJGB_TJYS and XLXSJGB_JGBID=XLXSTZYZ_JGBID \r\n" +
                     " left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSTZYZ_BJCLID \r\n" +
                     " where XLXSTZYZ_MXBH='JZJ' " +
                     "  order by XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_XSXH  \r\n";
            return Result;
        }

        /// <summary>
        /// Opens the list page for one price table by the factor's TJYS. TJYS 1, 4 and 9 also pass
        /// TJYZID and YCLQDCXWSZ ("True" only when CLQDTX is "Y"). TJYS 8, A, B and C pass TJYZID,
        /// and 2, 3, 5, 6 and 7 pass only JGBID. A single space opens a plain dialog. The
        /// comparison does not trim, so any other value, including a padded one, opens nothing.
        /// </summary>
        protected void OpenDetailDialog(string sJGBID, string sTJYS, string sTJYZID, string sCLQDTX)
        {
            TPageParams pageparams;
            if (sTJYS.Equals(" "))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJ_YZZList.aspx";
                pageparams.AddString("JGBID", sJGBID);
                OpenDialog(pageparams);
            }
            else if (sTJYS.Equals("1"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "CLQDYZList.aspx";
                pageparams.AddString("JGBID", sJGBID);
                pageparams.AddString("TJYZID", sTJYZID);
                if (sCLQDTX.Equals("Y"))
                    pageparams.AddString("YCLQDCXWSZ", "True");
                else
                    pageparams.AddString("YCLQDCXWSZ", "False");
                // The numbers passed to OpenFuncModuleDialog differ per branch, and each branch
                // keeps its own.
                OpenFuncModuleDialog(100860017, pageparams);
            }
            else if (sTJYS.Equals("2"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "../Components/N_XLBJCL/TZYZJJ2List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                OpenFuncModuleDialog(102579011, pageparams);
            }
            else if (sTJYS.Equals("3"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJ3List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                OpenFuncModuleDialog(100860026, pageparams);
            }
            else if (sTJYS.Equals("4"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJ4List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                pageparams.AddString("TJYZID", sTJYZID);
                if (sCLQDTX.Equals("Y"))
                    pageparams.AddString("YCLQDCXWSZ", "True");
                else
                    pageparams.AddString("YCLQDCXWSZ", "False");
                OpenFuncModuleDialog(100860047, pageparams);
            }
            else if (sTJYS.Equals("5"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJ5List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                OpenFuncModuleDialog(100860058, pageparams);
            }
            else if (sTJYS.Equals("6"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "../Components/N_XLBJCL/TZYZJJ6List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                OpenFuncModuleDialog(102579010, pageparams);
            }
            else if (sTJYS.Equals("7"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "../Components/N_XLBJCL/TZYZJJ7List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                OpenFuncModuleDialog(102579009, pageparams);
            }
            else if (sTJYS.Equals("8"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJ8List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                pageparams.AddString("TJYZID", sTJYZID);
                OpenFuncModuleDialog(100860096, pageparams);
            }
            else if (sTJYS.Equals("9"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJ9List.aspx";
                pageparams.AddString("JGBID", sJGBID);
                pageparams.AddString("TJYZID", sTJYZID);
                if (sCLQDTX.Equals("Y"))
                    pageparams.AddString("YCLQDCXWSZ", "True");
                else
                    pageparams.AddString("YCLQDCXWSZ", "False");
                OpenFuncModuleDialog(100860160, pageparams);
            }
            else if (sTJYS.Equals("A"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJAList.aspx";
                pageparams.AddString("JGBID", sJGBID);
                pageparams.AddString("TJYZID", sTJYZID);
                OpenFuncModuleDialog(100860164, pageparams);
            }
            else if (sTJYS.Equals("B"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJBList.aspx";
                pageparams.AddString("JGBID", sJGBID);
                pageparams.AddString("TJYZID", sTJYZID);
                OpenFuncModuleDialog(100860165, pageparams);
            }
            else if (sTJYS.Equals("C"))
            {
                pageparams = new TPageParams();
                pageparams.UrlPath = "TZYZJJCList.aspx";
                pageparams.AddString("JGBID", sJGBID);
                pageparams.AddString("TJYZID", sTJYZID);
                OpenFuncModuleDialog(100860166, pageparams);
            }
        }

        /// <summary>
        /// Refills the drop-down with the price tables that share the selected row's TJYS. It does
        /// nothing without a selection. The list is cleared first, so entries do not pile up across
        /// openings.
        /// </summary>
        protected void btnTJB_OnDropDown(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
                return;
            btnTJB.Nodes.Clear();

            string XLXSTZYZ_TJYS = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_TJYS"].ToString();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC ");
            sql.Add("from XLXSJGB ");
            // TJYS is passed as the bound parameter :pTJYS, not joined into the SQL text.
            sql.Add("where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS=:pTJYS ");
            sql.Add("order by XLXSJGB_JGBID ");
            sql.ParamByName("pTJYS").Value = XLXSTZYZ_TJYS;
            DataSet ds2 = db.OpenDataSet(sql);
            for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
            {
                string jgbid = ds2.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs = ds2.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = ds2.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc = ds2.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                if (yxqs.Equals("")) yxqs = "--"; else yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals("")) yxqz = "--"; else yxqz = CMISproConvert.ConvertDate(yxqz);
                string jgbxx = "";
                if (jgbmc.Equals(""))
                {
                    jgbxx = jgbid + "|" + yxqs + "至" + yxqz;
                }
                else
                {
                    jgbxx = jgbid + "|" + yxqs + "至" + yxqz + "|" + jgbmc;
                }
                // The node key is the bare JGBID. The text uses the same "id|start至end[|name]"
                // layout as the grid cell, with empty dates shown as "--".
                btnTJB.Nodes.Add(new gtTreeNode(jgbid, jgbxx));
            }

            // Refreshes the menu area so the rebuilt node list is shown.
            MenuAreaUpdate();
        }

        /// <summary>
        /// Opens TZYZ_JGBInfo.aspx in Add mode for a new price table of the selected row's TJYS,
        /// with a readable TJYSMC label. A TJYS outside 1–9 and A–C gets an empty label. The TJYS
        /// passed on is the untrimmed key value.
        /// </summary>
        protected void btnTJB_Click(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            string XLXSTZYZ_TJYS = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_TJYS"].ToString();
            String TJYSMC = "";
            if (XLXSTZYZ_TJYS.Trim().Equals("1"))
            {
                TJYSMC = "型号&规格&电压&标准";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("2"))
            {
                TJYSMC = "产品用途&电压等级分类&报价材料";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("3"))
            {
                TJYSMC = "销售区域&导体材料&线缆型号&主芯截面";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("4"))
            {
                TJYSMC = "型号&电压等级&芯线结构&主芯截面范围";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("5"))
            {
                TJYSMC = "型号&电压等级&主芯截面范围&总芯数范围";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("6"))
            {
                TJYSMC = "型号&电压等级&报价材料";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("7"))
            {
                TJYSMC = "报价材料";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("8"))
            {
                TJYSMC = "材料重量";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("9"))
            {
                TJYSMC = "型号&规格&电压等级";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("A"))
            {
                TJYSMC = "产品目录&规格";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("B"))
            {
                TJYSMC = "主芯截面范围";
            }
            else if (XLXSTZYZ_TJYS.Trim().Equals("C"))
            {
                TJYSMC = "产品特性";
            }
            else { }
            TPageParams pageparams = new TPageParams();
            pageparams.UrlPath = "TZYZ_JGBInfo.aspx";
            pageparams.CallAction = TPageCallAction.Add;
            pageparams.AddString("MXBH", "JZJ");
            pageparams.AddString("TJYS", XLXSTZYZ_TJYS);
            pageparams.AddString("TJYSMC", TJYSMC);
            OpenDialog(pageparams);
        }

        /// <summary>
        /// ItemIndex is the key of the clicked node, which btnTJB_OnDropDown set to the price
        /// table's JGBID.
        /// </summary>
        protected void btnTJB_MenuItemClick(object sender, string ItemIndex)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            string JGBID = ItemIndex;
            string XLXSTZYZ_TJYS = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_TJYS"].ToString();
            string XLXSTZYZ_YZID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_YZID"].ToString().Trim();
            string CLQDTX = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["CLQDTX"].ToString().Trim();
            OpenDetailDialog(JGBID, XLXSTZYZ_TJYS, XLXSTZYZ_YZID, CLQDTX);
        }

        /// <summary>
        /// Reruns the page-change handler to reload the data with the current conditions. That
        /// handler sets SelectedIndex to -1, so the saved index is put back afterwards.
        /// </summary>
        protected void btnGRWJGRefer_Click(object sender, EventArgs e)
        {
            int si = this.grdContentGrid.SelectedIndex;
            moduleGV_PageIndexChanging(null, null);
            this.grdContentGrid.SelectedIndex = si;
        }

        /// <summary>
        /// Reads the values posted in the hidden fields and opens the same dialog as the menu
        /// route. TJYS is not trimmed, matching OpenDetailDialog's exact comparisons.
        /// </summary>
        protected void btnJGBTZ_Click(object sender, EventArgs e)
        {
            string JGBID = txtJGBID.Value.Trim();
            string XLXSTZYZ_TJYS = txtTJYS.Value;
            string XLXSTZYZ_TJYZID = txtTJYZID.Value.Trim();
            string CLQDTX = txtCLQDTX.Value.Trim();
            OpenDetailDialog(JGBID, XLXSTZYZ_TJYS, XLXSTZYZ_TJYZID, CLQDTX);
        }
    }

}

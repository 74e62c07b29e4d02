/*
 * Shows the materials of one quote that have a quantity but no unit price, together with their
 * names and item details, in a grid with no actions. Page_Load switches off the master's buttons
 * and row double-click, and on the first load it runs the standard query itself.
 * Master_OnStandardQuery and moduleGV_PageIndexChanging both let the base class run a query that
 * returns no rows, then bind the grid to the table that GetTable builds. GetTable reads up to 80
 * numbered material slots per XLXSBJDCLCB row for the BJDID page parameter, collects distinct
 * material ids, and looks up each one's name and item detail. The report overrides reuse GetTable
 * and the grid columns under the name XLXSBJDMXCLCB.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    #region 用户代码列表
    public class XLBJD_JGQSCLList : SingleGridBase
    {
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }
        /// <summary>
        /// Supplies the grid binding and the query SQL that both handlers overwrite before calling
        /// the base class.
        /// </summary>
        private SalesMaterialQuoteEntity entity = new SalesMaterialQuoteEntity();

        protected gtGridView grdContentGrid;
        protected HiddenField txtBJCLID;
        protected HiddenField txtBJCLMC;
        protected HiddenField txtWLXX;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860044;
            this.UMName = "价格缺失材料";
            this.CurMaster = this.Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            this.PageWidth = 700;
            this.PageHeight = 500;

            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;

            this.InitPage();

            // Makes a row double-click return false on the client, because no view or edit page is
            // offered.
            this.ModuleGV.OnClientDblClick = "return false;";

            if (!Page.IsPostBack)
            {
                // Only the first load runs the query directly; later postbacks reach the data
                // through the query and paging handlers.
                this.Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition 1<>1 is never true, so the base query returns no rows and the grid's
            // rows come only from GetTable.
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";

            base.Master_OnStandardQuery(sender, e);

            DataSet dsTmp = GetTable();

            // The grid is bound twice: first through the entity with the session, then with the
            // computed table and its row count.
            entity.GridDataBind(grdContentGrid, tSession);
            entity.GridDataBind(grdContentGrid, dsTmp.Tables[0], dsTmp.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = dsTmp;
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // This follows the same pattern as the standard query. Resetting SelectedIndex keeps a
            // selection from carrying over to the new page.
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";

            base.moduleGV_PageIndexChanging(sender, e);
            this.grdContentGrid.SelectedIndex = -1;

            DataSet dsTmp = GetTable();

            entity.GridDataBind(grdContentGrid, tSession);
            entity.GridDataBind(grdContentGrid, dsTmp.Tables[0], dsTmp.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = dsTmp;
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

            }
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void ReportRecordSetAdd()
        {
            // The result is registered under the same report name that ReportDataSetAdd uses for
            // its field list.
            DataSet dsTmp = GetTable();

            this.AddUserReportDataSet("XLXSBJDMXCLCB", dsTmp);
            base.ReportRecordSetAdd();
        }
        protected override void ReportDataSetAdd()
        {
            DataSet dsTmp = GetTable();

            int i;
            string FieldName;
            // Adds one string field ('S') per grid column, using its DataField and header text.
            // Every column must be a BoundField, or the cast throws InvalidCastException.
            for (i = 0; i < this.grdContentGrid.Columns.Count; i++)
            {
                FieldName = ((BoundField)this.grdContentGrid.Columns[i]).DataField.Trim();
                string FieldDesc = this.grdContentGrid.Columns[i].HeaderText;
                this.AddUserReportField("XLXSBJDMXCLCB", FieldName, FieldDesc, "S");
            }
            base.ReportDataSetAdd();
        }
        /// <summary>
        /// Returns a DataSet with one empty table when the quote has no XLXSBJDCLCB row, so
        /// callers can read Tables[0].
        /// </summary>
        private DataSet GetTable()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");

            DataSet dsTmp = new DataSet();

            System.Collections.Generic.List<string> bjclList = new System.Collections.Generic.List<string>();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);

            qry.Clear();
            qry.Add("select XLXSBJDCLCB_BJDID, XLXSBJDCLCB_XH");
            // Builds a single select for the 80 slot triples of quantity, material id and unit
            // price, with two-digit suffixes from 01 to 80 (for example XLXSBJDCLCB_CLSL01,
            // _CLID01 and _CLDJ01).
            for (int i = 1; i <= 80; i++)
            {
                qry.Add(string.Format(",XLXSBJDCLCB_CLSL{0}", i.ToString().PadLeft(2, '0').Trim()));
                qry.Add(string.Format(",XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim()));
                qry.Add(string.Format(",XLXSBJDCLCB_CLDJ{0}", i.ToString().PadLeft(2, '0').Trim()));
            }
            qry.Add(" from XLXSBJDCLCB ");
            qry.Add(" where XLXSBJDCLCB_BJDID=:pBJDID ");
            qry.ParamByName("pBJDID").Value = sBJDID;
            DataSet rsTmp = db.OpenDataSet(qry);

            if (rsTmp.Tables.Count > 0)
            {
                foreach (DataRow row in rsTmp.Tables[0].Rows)
                {
                    for (int i = 1; i <= 80; i++)
                    {
                        // A slot with a blank id is skipped whatever its price or quantity.
                        string sBJCLID = row[string.Format("XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim();
                        if (sBJCLID.Equals(string.Empty))
                            continue;

                        // A slot is listed only when its parsed price is exactly 0 and its
                        // quantity is positive. For example, CLDJ 0 with CLSL 12.5 is listed, but
                        // CLDJ 0 with CLSL 0 is not.
                        double dJG = CMISproConvert.StrToFloat(row[string.Format("XLXSBJDCLCB_CLDJ{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim());
                        double dCLSL = CMISproConvert.StrToFloat(row[string.Format("XLXSBJDCLCB_CLSL{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim());

                        //价格为空
                        if (dJG == 0 && dCLSL > 0)
                        {
                            // The Contains check keeps each stored id once across all rows and
                            // slots of the quote.
                            if (!bjclList.Contains(sBJCLID))
                                bjclList.Add(sBJCLID);
                        }
                    }
                }

                DataTable tmp = new DataTable();
                tmp.Columns.Add("BJCLID", typeof(string));
                tmp.Columns.Add("BJCLMC", typeof(string));
                tmp.Columns.Add("WLXX", typeof(string));

                // The default string comparison orders ids as text, so "10" sorts before "9".
                bjclList.Sort();//以材料编号顺序排序

                for (int i = 0; i < bjclList.Count; i++)
                {
                    DataRow row = tmp.NewRow();

                    string sBJCLIDView = bjclList[i];
                    string sBJCLID = "";
                    string sWLID = "";
                    // A stored value may hold a material id and an item id as id|item, and only
                    // the first two parts are used. For example, "C01|W200" gives BJCLID C01 and
                    // WLID W200, while "C01" gives C01 and an empty WLID.
                    if (sBJCLIDView.Contains("|"))
                    {
                        sBJCLID = sBJCLIDView.Split('|')[0];
                        sWLID = sBJCLIDView.Split('|')[1];
                    }
                    else
                        sBJCLID = sBJCLIDView;

                    // Each listed material costs two more queries, one for the item detail and one
                    // for the name.
                    string sWLXX = GetWLXX(sWLID);
                    string sBJCLMC = GetBJCLMC(sBJCLID);

                    row["BJCLID"] = sBJCLID;
                    row["BJCLMC"] = sBJCLMC;
                    row["WLXX"] = sWLXX;
                    tmp.Rows.Add(row);
                }

                dsTmp.Tables.Add(tmp);
            }

            return dsTmp;
        }
        /// <summary>
        /// Returns the trimmed name for a material id, or an empty string when no XLXSBJCL row
        /// matches.
        /// </summary>
        private string GetBJCLMC(string sBJCLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Add(" select XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJCLID=:pBJCLID ");
            qry.ParamByName("pBJCLID").Value = sBJCLID.Trim();
            DataSet rsTmp = db.OpenDataSet(qry);
            if (rsTmp.Tables[0].Rows.Count > 0)
                return rsTmp.Tables[0].Rows[0]["XLXSBJCL_BJCLMC"].ToString().Trim();
            else
                return "";
        }
        /// <summary>
        /// Returns '1|材料行情' when XLXSBJCL_BJHQ is '1' and '2|物料行情' for any other value, including
        /// null. It returns an empty string when the id has no row.
        /// </summary>
        private string GetBJCLHQ(string sBJCLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Add(" select case XLXSBJCL_BJHQ when '1' then '1|材料行情' else '2|物料行情' end as XLXSBJCL_BJHQ from XLXSBJCL where XLXSBJCL_BJCLID=:pBJCLID ");
            qry.ParamByName("pBJCLID").Value = sBJCLID.Trim();
            DataSet rsTmp = db.OpenDataSet(qry);
            if (rsTmp.Tables[0].Rows.Count > 0)
                return rsTmp.Tables[0].Rows[0]["XLXSBJCL_BJHQ"].ToString().Trim();
            else
                return "";
        }

        /// <summary>
        /// 获取物料信息
        /// </summary>
        /// <param name="sWLID">物料编号</param>
        /// <returns>物料信息:WLID|WL_MC|WL_GG</returns>
        private string GetWLXX(string sWLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            qry.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet rsTmp = db.OpenDataSet(qry);
            // When no WL row matches, only the trimmed id comes back, with no name or spec parts.
            if (rsTmp.Tables[0].Rows.Count > 0)
                return sWLID.Trim() + "|" + rsTmp.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + rsTmp.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            else
                return sWLID.Trim();
        }
        /// <summary>
        /// Joins the XLXH, XLGG, XLBZ and DYDJ values, skipping empty ones and putting two
        /// &amp;nbsp; before each. For example, XLXH A and DYDJ B give
        /// "&amp;nbsp;&amp;nbsp;A&amp;nbsp;&amp;nbsp;B". The XLBZ value comes from GetXLBZXX, not
        /// straight from the page parameter.
        /// </summary>
        private string GetBJCP()
        {
            string sBJ = "";

            string sXLXH = PageParam.GetRTrimString("XLXHID");
            string sXLGG = PageParam.GetRTrimString("XLGGID");
            string sXLBZ = GetXLBZXX(PageParam.GetRTrimString("XLBZID"));
            string sDYDJ = PageParam.GetRTrimString("DYDJID");

            if (!(sXLXH.Equals("")))
            {
                sBJ = sBJ + "&nbsp;" + "&nbsp;" + sXLXH;
            }
            if (!(sXLGG.Equals("")))
            {
                sBJ = sBJ + "&nbsp;" + "&nbsp;" + sXLGG;
            }
            if (!(sXLBZ.Equals("")))
            {
                sBJ = sBJ + "&nbsp;" + "&nbsp;" + sXLBZ;
            }
            if (!(sDYDJ.Equals("")))
            {
                sBJ = sBJ + "&nbsp;" + "&nbsp;" + sDYDJ;
            }
            // Trim removes only whitespace, so a leading &nbsp; pair stays in the result.
            sBJ = sBJ.Trim();
            return sBJ;
        }
        /// <summary>
        /// Returns "id|type name", built in the database with rtrim and || concatenation, or an
        /// empty string when no XLBZ row has that id.
        /// </summary>
        private string GetXLBZXX(string sXLBZID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Clear();
            //基础标准选项显示
            qry.Add(" select rtrim(XLBZ_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ_XLBZID from XLBZ where XLBZ_XLBZID= :pXLBZID  ");
            qry.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet rsTmp = db.OpenDataSet(qry);
            if (rsTmp.Tables[0].Rows.Count > 0)
            {
                return rsTmp.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Pads the fractional part of a string with a single dot with zeros to x digits; a longer
        /// fraction is kept as it is. Any other string gets "." and x zeros appended when x &gt; 0.
        /// For example, ("3.5", 3) gives "3.500", ("7", 2) gives "7.00", and ("7", 0) gives "7".
        /// </summary>
        private string strPadRight(string s, int x)
        {
            string sTmp = s;
            if ((sTmp.Split('.')).Length == 2)
                sTmp = ((sTmp.Split('.'))[0] + "." + (sTmp.Split('.'))[1].PadRight(x, '0'));
            else
            {
                string sa = "0";
                if (x > 0)
                {
                    sa = sa.PadRight(x, '0');
                    sTmp = sTmp + "." + sa;
                }
            }
            return sTmp;
        }
    }
    #endregion
}

/*
 * Shows, for one product named by the page parameters XLXHID, XLGGID, XLBZID and DYDJID, a
 * read-only grid with one row per material column of its material list: material, tax-inclusive
 * price, quantity, SHL, CLJGBL and computed cost, and puts the sum of the costs in
 * txtMaterialCost. Page_Load sets up the base grid page, and on the first request it runs the
 * standard query. The query and paging overrides both blank the entity's own query, let the base
 * run, then bind the DataSet that GetTable builds. GetTable sorts the material columns by their
 * XLXSBJCL_BJHQ flag. Flag-1 prices come from a joined price subquery. Flag-2 prices pass through
 * rows written to V_XLXSCLQDWLHQ, read back and deleted within the same call, and their values are
 * written into the final SQL as literals. The refresh button reruns the paging path, and the
 * product link opens the module for the matching structure table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Application;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class CLYLZD_CBZSList : SingleGridBase
    {
        protected Table AddTable;
        protected gtButton btnRefreshCost;
        protected LinkButton lblProductInfo;
        protected gtLabel lblMaterialCost;
        protected gtNumTextBox txtMaterialCost;
        protected gtLabel lblUnit;
        protected gtGridView grdContentGrid;
        protected HiddenField txtBJCLID;
        protected HiddenField txtMaterialName;
        protected HiddenField txtMaterialInfo;

        /// <summary>
        /// Shared by the query and paging handlers. Its EntityTable query is replaced before each
        /// base call, and it binds the grid afterwards.
        /// </summary>
        private CLYLZD_CBZSEntity entity = new CLYLZD_CBZSEntity();
        /// <summary>
        /// Typed view of the page's master. A master of any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }

        /// <summary>
        /// Runs on every request. It fills the base page's module settings, switches off the
        /// master's query, attach, new, view, edit, copy and delete buttons, and calls
        /// base.InitPage(). After that it formats grid columns, and only the first request runs the
        /// query and builds the product caption.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860064;
            this.UMName = "实时含税料价追溯";
            this.CurMaster = this.Master;
            this.ModuleGV = this.grdContentGrid;
            this.CurEntity = this.entity;
            this.PageWidth = 700;
            this.PageHeight = 500;

           
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;
            this.Master.EnableNewBtn = false;
            this.Master.EnableViewBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;

            base.InitPage();

            // The client handler returns false, so double-clicking a row does nothing in the
            // browser.
            this.ModuleGV.OnClientDblClick = "return false;";

            // px0 is only a sort key from GetTable (1 when the material's quantity is non-zero),
            // so its column stays hidden.
            this.grdContentGrid.FindColumnByFieldName("px0").Visible = false;

            // Option BJU002 of module 100860000 sets the decimal places of both the CLCB column
            // and the total box. It is looked up again for each use, and the null check leaves the
            // grid's defaults in place when the option is absent.
            if (GetOption(100860000, "BJU002") != null)
            {
                this.grdContentGrid.FindColumnExByFieldName("CLCB").NumberDecimalPlace = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);

                this.txtMaterialCost.DecimalPlaces = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);
            }

            // Option BJU003 supplies the unit text. For example, a value of km gives the headers
            // "材料用量(Kg/km)" and "材料成本(元/km)" and the label "元/km".
            if (GetOption(100860000, "BJU003") != null)
            {
                this.grdContentGrid.FindColumnByFieldName("CLSL").HeaderText = "材料用量(Kg/" + GetOption(100860000, "BJU003") + ")";
                this.grdContentGrid.FindColumnByFieldName("CLCB").HeaderText = "材料成本(元/" + GetOption(100860000, "BJU003") + ")";

                this.lblUnit.Text = "元/" + GetOption(100860000, "BJU003") + "";
            }

            // On postbacks the grid is refilled only by the query, paging and refresh handlers,
            // not here. The caption is built once, and the raw XLBZID is replaced by the "id|name"
            // text from GetXLBZXX.
            if (!this.IsPostBack)
            {
                this.Master_OnStandardQuery(null, null);

                //产品型号
                string sXLXHID = PageParam.GetRTrimString("XLXHID");
                //产品规格
                string sXLGGID = PageParam.GetRTrimString("XLGGID");
                string sXLBZID = PageParam.GetRTrimString("XLBZID");
                string sDYDJID = PageParam.GetRTrimString("DYDJID");

                this.lblProductInfo.Text = GetBJCP(sXLXHID, sXLGGID, GetXLBZXX(sXLBZID), sDYDJID);
            }
            // Set on every request, after the first-load query, so the price column always uses
            // XLBJDUtils.BJCLPriceDecimal.
            this.grdContentGrid.FindColumnExByFieldName("CLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
        }

        /// <summary>
        /// The 1&lt;&gt;1 condition makes the base query return no rows. The real rows come from
        /// GetTable, which also refills txtMaterialCost. The grid is bound first through the
        /// session, then with the built table and its row count, and its DataSource is set last.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";

            base.Master_OnStandardQuery(sender, e);

            DataSet dsList = GetTable();

            this.entity.GridDataBind(this.grdContentGrid, this.tSession);
            this.entity.GridDataBind(this.grdContentGrid, dsList.Tables[0], dsList.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = dsList;
        }

        /// <summary>
        /// Follows the same steps as the standard query. SelectedIndex is set to -1 so that no row
        /// stays selected after the page changes; btnRefreshCLHQTZ_Click restores it.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";

            base.moduleGV_PageIndexChanging(sender, e);

            this.grdContentGrid.SelectedIndex = -1;

            DataSet dsList = GetTable();

            this.entity.GridDataBind(this.grdContentGrid, this.tSession);
            this.entity.GridDataBind(this.grdContentGrid, dsList.Tables[0], dsList.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = dsList;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Works in three stages. It reads each material column's label, material id and BJHQ flag.
        /// When flag-2 columns exist, it stages and reads back their current prices. It then runs
        /// one query over the product's material list in which every computed column is a CASE
        /// keyed on the column label. It also resets txtMaterialCost and sums CLCB into it.
        /// </summary>
        private DataSet GetTable()
        {
            //产品型号
            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            //产品规格
            string sXLGGID = PageParam.GetRTrimString("XLGGID");
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");

            //存放能匹配到的材料编号，key:材料清单列(如:"第1列"),value:材料编码
            Dictionary<string, string> curBJHQCLID = new Dictionary<string, string>();
            //存放匹配不到的材料编号，key:材料清单列(如:"第1列"),value:材料编码
            Dictionary<string, string> noBJHQCLID = new Dictionary<string, string>();

            // Stays null unless a flag-2 column exists and a material list row is found. Every
            // later flag-2 branch checks it and falls back to blank text and a price of 0.0.
            DataSet ds = null;

            #region 获取结果
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder Q = new SqlBuilder(db);
            Q.Clear();
            // One row per material column of the product's material list with XLXSCLQD_WPID
            // 'ZZZZ'. Rows with a blank column label are dropped, and the rest are ordered by
            // label.
            Q.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ");
            Q.Add(" from XLJGCZBLM");
            Q.Add(" left join XLXSCLQD on XLXSCLQD_JGCZBID=XLJGCZBLM_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID  ");
            Q.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            Q.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            Q.Add("   and XLXSCLQD_WPID='ZZZZ'");
            Q.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            Q.Add(" order by XLJGCZBLM_CLQDL");
            Q.ParamByName("pXLXHID").Value = sXLXHID;
            Q.ParamByName("pXLGGID").Value = sXLGGID;
            Q.ParamByName("pXLBZID").Value = sXLBZID;
            Q.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsBJHQ = db.OpenDataSet(Q);
            // Flag "1" goes to curBJHQCLID and flag "2" to noBJHQCLID. Any other value, including
            // the empty text of an unmatched left join, is skipped, so that label gets no WHEN
            // branch and its CASE columns come out NULL. A repeated label makes Dictionary.Add
            // throw ArgumentException.
            for (int i = 0; i < dsBJHQ.Tables[0].Rows.Count; i++)
            {
                if (dsBJHQ.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("1"))
                    curBJHQCLID.Add(
                        dsBJHQ.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(),
                        dsBJHQ.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim()
                    );
                else if (dsBJHQ.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                    noBJHQCLID.Add(
                        dsBJHQ.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(),
                        dsBJHQ.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim()
                    );
            }

            // The staging round-trip is needed only when at least one column takes its price
            // through the per-material path.
            if (noBJHQCLID.Keys.Count > 0)
            {
                //检查当前是否有含税价格
                Q.Clear();
                // Reads the material list key (JGCZBID, version, XH and DRHH) for the four product
                // ids. Only the first row returned is used.
                Q.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH");
                Q.Add(" from XLXSCLQD ");
                Q.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                Q.ParamByName("pXLXHID").Value = sXLXHID;
                Q.ParamByName("pXLGGID").Value = sXLGGID;
                Q.ParamByName("pXLBZID").Value = sXLBZID;
                Q.ParamByName("pDYDJID").Value = sDYDJID;
                DataSet dsBB = db.OpenDataSet(Q);

                if (dsBB.Tables[0].Rows.Count > 0)
                {
                    string JGCZBID = dsBB.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                    string JGCZBBBID = dsBB.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                    string JGCZBXH = dsBB.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString().Trim();
                    string DRHH = dsBB.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString().Trim();

                    // Server time, stored as the staging row's timestamp.
                    DateTime dtTime = MISproUtils.GetServerTime();
                    // The new id is a fresh one from the counter. The insert, the merges, the
                    // read-back and the delete all filter on this id, so rows of other calls, even
                    // of calls running at the same time, stay apart.
                    int id = CMISproDataBase.NewID("DBERP", "V_XLXSCLQDWLHQ");

                    Q.Clear();
                    // Copies the material list key into staging rows tagged with this call's id
                    // and HSBZ 'Y'. The merges and the read-back match on exactly these values.
                    Q.Add(@"insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)
                                    select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD
                                    where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_JGCZBXH=:pJGCZBXH and XLXSCLQD_DRHH=:pDRHH
                                     ");

                    Q.ParamByName("pID").Value = id;
                    Q.ParamByName("pTime").Value = dtTime;
                    Q.ParamByName("pHSBZ").Value = "Y";
                    Q.ParamByName("pJGCZBID").Value = JGCZBID;
                    Q.ParamByName("pJGCZBBBID").Value = JGCZBBBID;
                    Q.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(JGCZBXH);
                    Q.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(DRHH);
                    db.ExecSQL(Q);

                    // The merge is assembled from pieces. mergeSql opens the source select,
                    // mergeSql0 adds per-column select items, and mergeSql1 ends that list and
                    // names XLXSCLQDWL. mergeSql2 adds per-column price joins, mergeSql3 holds the
                    // filter, the match condition and the update head, and mergeSql4 adds
                    // per-column SET items. Pieces 0, 2 and 4 are rebuilt for each batch.
                    string mergeSql = " merge into V_XLXSCLQDWLHQ tar"
                        + "   using ("
                        + "   select XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,  ";
                    string mergeSql0 = string.Empty;
                    string mergeSql1 = " ' ' as MJBZ from XLXSCLQDWL ";
                    string mergeSql2 = string.Empty;
                    string mergeSql3 = " where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH "
                        + " ) sor"
                        + "   on ("
                        + "   XLXSCLQDWL_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ and V_XLXSCLQDWLHQ_ID=:pID "
                        + "   )"
                        + " when matched then update set V_XLXSCLQDWLHQ_HSBZ=:pHSBZ";
                    string mergeSql4 = string.Empty;

                    // Counts the columns added to the current batch. When the count reaches a
                    // multiple of 25 or the last column, one merge is sent. For example, 60
                    // columns give merges after columns 25, 50 and 60.
                    int j = 0;

                    foreach (string sKey in noBJHQCLID.Keys)
                    {
                        string sCLQDL = sKey;

                        // The column number comes from stripping 第 and 列 from the label. For
                        // example, "第3列" gives "3", which builds names such as XLXSCLQDWL_WLID3,
                        // HSJG3, c3, a3 and V_XLXSCLQDWLHQ_JG3.
                        mergeSql0 += string.Format("XLXSCLQDWL_WLID{0},", sCLQDL.Replace("第", "").Replace("列", ""));

                        //含税价格
                        mergeSql0 += string.Format("isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", sCLQDL.Replace("第", "").Replace("列", ""));
                        // For each material, the joined subquery keeps the price row with
                        // XLXSWLHQ_JGBID blank and the latest start date that is on or before
                        // today and whose end date is on or after today or empty. A material with
                        // no such row yields a price of 0 through the isnull.
                        mergeSql2 += " left join";
                        mergeSql2 += " (";
                        mergeSql2 += "  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG";
                        mergeSql2 += "    from XLXSWLHQ,";
                        mergeSql2 += "    (";
                        mergeSql2 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                        mergeSql2 += "       from XLXSWLHQ";
                        mergeSql2 += "      where XLXSWLHQ_JGBID=' '";
                        mergeSql2 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        mergeSql2 += "      group by XLXSWLHQ_WLID";
                        mergeSql2 += string.Format(") a{0} ", sCLQDL.Replace("第", "").Replace("列", ""));
                        mergeSql2 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                        mergeSql2 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sCLQDL.Replace("第", "").Replace("列", ""));

                       
                        // Each SET item starts with a comma because it follows the fixed "update
                        // set V_XLXSCLQDWLHQ_HSBZ=:pHSBZ" in mergeSql3.
                        mergeSql4 += string.Format("  ,V_XLXSCLQDWLHQ_JG{0} = HSJG{0} ", sCLQDL.Replace("第", "").Replace("列", ""));

                        j++;

                        if (j % 25 == 0 || (j == noBJHQCLID.Count))
                        {
                            Q.Clear();
                            Q.Add(mergeSql);
                            Q.Add(mergeSql0);
                            Q.Add(mergeSql1);
                            Q.Add(mergeSql2);
                            Q.Add(mergeSql3);
                            Q.Add(mergeSql4);
                            Q.ParamByName("pID").Value = id;
                            Q.ParamByName("pHSBZ").Value = "Y";
                            Q.ParamByName("pRQ").Value = DateTime.Now.Date;
                            Q.ParamByName("pJGCZBID").Value = JGCZBID;
                            Q.ParamByName("pJGCZBBBID").Value = JGCZBBBID;
                            Q.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(JGCZBXH);
                            Q.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(DRHH);
                            db.ExecSQL(Q);

                            // Clearing the buffers keeps the next batch from repeating columns the
                            // previous merge already set.
                            mergeSql0 = string.Empty;
                            mergeSql2 = string.Empty;
                            mergeSql4 = string.Empty;
                        }
                    }
                    
                    // Reads back one row per XLXSCLQDWL row of the material list. For each flag-2
                    // column it returns the material id and the staged price, with 0 when nothing
                    // was staged. The left join is limited to this call's id and HSBZ 'Y'. Only
                    // the first row is used later.
                    Q.Clear();
                    Q.Add("select ");
                    bool first = true;
                    foreach (string sKey in noBJHQCLID.Keys)
                    {
                        string sCLQDL = sKey;

                        if (!first)
                            Q.Add(",");
                        first = false;

                        Q.Add(string.Format("XLXSCLQDWL_WLID{0},isnull(a.V_XLXSCLQDWLHQ_JG{0},0) as HSJG{0}", sCLQDL.Replace("第", "").Replace("列", "")));
                    }

                    Q.Add(" from XLXSCLQDWL");
                    Q.Add(" left join");
                    Q.Add(" V_XLXSCLQDWLHQ a  on ");
                    Q.Add(" XLXSCLQDWL_JGCZBID=a.V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=a.V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=a.V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=a.V_XLXSCLQDWLHQ_DRHH and a.V_XLXSCLQDWLHQ_HSBZ='Y' and a.V_XLXSCLQDWLHQ_ID =:pID ");
                    Q.Add(" where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH");

                    Q.ParamByName("pID").Value = id;
                    Q.ParamByName("pRQ").Value = DateTime.Now.Date;
                    Q.ParamByName("pJGCZBID").Value = JGCZBID;
                    Q.ParamByName("pJGCZBBBID").Value = JGCZBBBID;
                    Q.ParamByName("pJGCZBXH").Value = JGCZBXH;
                    Q.ParamByName("pDRHH").Value = DRHH;
                    ds = db.OpenDataSet(Q);

                    // Removes this call's staging rows once they have been read, so the table
                    // holds them only for the length of this method.
                    Q.Clear();
                    Q.Add("delete from V_XLXSCLQDWLHQ where V_XLXSCLQDWLHQ_ID=:pID  ");
                    Q.ParamByName("pID").Value = id;
                    db.ExecSQL(Q);
                }
            }

            // xl builds the grid's final query. Each computed column below comes from the same
            // pair of loops over curBJHQCLID and then noBJHQCLID.
            SqlBuilder xl = new SqlBuilder(db);

            xl.Clear();
            xl.Add("select XLJGCZBLM_BJCLID,bjcl.XLXSBJCL_BJCLMC,");

            // A CASE needs at least one WHEN, so when neither dictionary has entries each column
            // falls back to a constant.
            if ((curBJHQCLID.Count != 0) || (noBJHQCLID.Count != 0))
            {
                xl.Add(" case ");
                foreach (string sKey in curBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", sCLQDL));
                }
                foreach (string sKey in noBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    // Flag-2 rows show "id|name|spec" for the material in the read-back row, with
                    // single quotes doubled so the text stays a valid SQL literal. Flag-1 rows
                    // show a blank.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                        xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then '{1}' ", sCLQDL, GetWLXX(ds.Tables[0].Rows[0]["XLXSCLQDWL_WLID" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()).Replace("'", "''")));
                    else
                        xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", sCLQDL));
                }
                xl.Add(" end as WLXX, ");
            }
            else
            {
                xl.Add(" ' '  as WLXX, ");
            }
            // Flag-1 prices come from HSJG of the curbjdhq join, with NULL treated as 0.0. Flag-2
            // prices are the read-back values written straight into the SQL as numbers.
            if ((curBJHQCLID.Count != 0) || (noBJHQCLID.Count != 0))
            {
                xl.Add(" case ");
                foreach (string sKey in curBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0) ", sCLQDL));
                }
                foreach (string sKey in noBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then {1} ", sCLQDL, ds.Tables[0].Rows[0]["HSJG" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    }
                    else
                    {
                        xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", sCLQDL));
                    }
                }
                xl.Add("  end as CLJG, ");
            }
            else
            {
                xl.Add("  0 as CLJG, ");
            }

            // The material list keeps its quantities in numbered columns. For example, label "第3列"
            // reads XLXSCLQD_SL3.
            if ((curBJHQCLID.Count != 0) || (noBJHQCLID.Count != 0))
            {
                xl.Add(" case ");
                foreach (string sKey in curBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (string sKey in noBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }

                xl.Add(" end as CLSL, ");
            }
            else
            {
                xl.Add(" 0 as CLSL, ");
            }

            // Gives 1 for materials with a non-zero quantity and 0 otherwise. The query sorts by
            // this column descending, so materials in use come first.
            if ((curBJHQCLID.Count != 0) || (noBJHQCLID.Count != 0))
            {
                xl.Add(" case ");
                foreach (string sKey in curBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then ( case when XLXSCLQD_SL{1}  = 0 then 0 else 1 end) ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (string sKey in noBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then ( case when XLXSCLQD_SL{1}  = 0 then 0 else 1 end) ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }

                xl.Add(" end as px0, ");
            }
            else
            {
                xl.Add(" 0 as px0, ");
            }

            // XLXSCLQD_SHL{n} is a percentage: the cost formula below scales by (1+SHL/100).
            if ((curBJHQCLID.Count != 0) || (noBJHQCLID.Count != 0))
            {
                xl.Add(" case ");
                foreach (string sKey in curBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (string sKey in noBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }
                xl.Add(" end as SHL, ");
            }
            else
            {
                xl.Add(" 0 as SHL, ");
            }

            if ((curBJHQCLID.Count != 0) || (noBJHQCLID.Count != 0))
            {
                xl.Add(" case ");
                foreach (string sKey in curBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (string sKey in noBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }
                xl.Add(" end as CLJGBL, ");
            }
            else
            {
                xl.Add(" 0 as CLJGBL, ");
            }

            // The cost is price * quantity * (1+SHL/100) * CLJGBL. For example, a price of 50, a
            // quantity of 2, an SHL of 5 and a CLJGBL of 1 give 50*2*1.05*1 = 105. Flag-2 rows use
            // the same formula with the literal price, or 0.0 when nothing was read back.
            if ((curBJHQCLID.Count != 0) || (noBJHQCLID.Count != 0))
            {
                xl.Add(" case ");
                foreach (string sKey in curBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", sCLQDL,
                        sCLQDL.Replace("第", "").Replace("列", "")));
                }

                foreach (string sKey in noBJHQCLID.Keys)
                {
                    string sCLQDL = sKey;
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then {2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ",
                            sCLQDL, sCLQDL.Replace("第", "").Replace("列", ""), ds.Tables[0].Rows[0]["HSJG" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    }
                    else
                    {
                        xl.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", sCLQDL));
                    }
                }
                xl.Add("  end as CLCB ");
            }
            else
            {
                xl.Add("  0 as CLCB ");
            }

            // Material list rows are paired with the XLJGCZBLM column rows of the same structure
            // table and version. Material names come from XLXSBJCL, and flag-1 prices come from
            // the SQL that XLBJD_CLHQTZ.GetBJRHQSql returns.
            xl.Add(" from XLXSCLQD, ");
            xl.Add(" XLJGCZBLM");
            xl.Add(" left join XLXSBJCL bjcl on bjcl.XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            xl.Add(" left join ");
            xl.Add(" (");
            xl.Add(XLBJD_CLHQTZ.GetBJRHQSql().ToString());
            xl.Add(" ) curbjdhq on curbjdhq.XLXSBJCL_BJCLID=bjcl.XLXSBJCL_BJCLID ");
            xl.Add("where XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            xl.Add("  and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            xl.Add("  and XLXSCLQD_WPID='ZZZZ'");

            // Materials with a quantity come first, then the rest in column-label and material-id
            // order.
            xl.Add(" order by px0 desc,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID ");
            // pBJRQ receives today's date, alongside the four product ids.
            xl.ParamByName("pBJRQ").Value = DateTime.Now.Date;
            xl.ParamByName("pXLXHID").Value = sXLXHID;
            xl.ParamByName("pXLGGID").Value = sXLGGID;
            xl.ParamByName("pXLBZID").Value = sXLBZID;
            xl.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsXL = db.OpenDataSet(xl);

            // The total is reset and then summed over every row's CLCB, so it always matches the
            // rows just built, including on page changes and refreshes.
            this.txtMaterialCost.Value = 0;
            for (int i = 0; i < dsXL.Tables[0].Rows.Count; i++)
            {
                this.txtMaterialCost.Value += CMISproConvert.StrToFloat(dsXL.Tables[0].Rows[i]["CLCB"].ToString());
            }
            #endregion

            return dsXL;
        }

        /// <summary>
        /// 通过物料编号得到物料信息
        /// </summary>
        private string GetWLXX(string sWLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder Q = new SqlBuilder(db);
            Q.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            Q.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet ds = db.OpenDataSet(Q);
            if (ds.Tables[0].Rows.Count > 0)
                return sWLID.Trim() + "|" + ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            else return sWLID.Trim();
        }

        /// <summary>
        /// Joins the non-empty parts in argument order, each HTML-encoded and preceded by two
        /// &amp;nbsp; entities. For example, ("M","S","","") gives
        /// "&amp;nbsp;&amp;nbsp;M&amp;nbsp;&amp;nbsp;S". Trim leaves the entities in place because
        /// they are not whitespace characters.
        /// </summary>
        private string GetBJCP(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            string result = "";

            if (!sXLXHID.Equals(""))
            {
                result += "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sXLXHID);
            }

            if (!sXLGGID.Equals(""))
            {
                result += "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sXLGGID);
            }

            if (!sXLBZID.Equals(""))
            {
                result += "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sXLBZID);
            }

            if (!sDYDJID.Equals(""))
            {
                result += "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sDYDJID);
            }

            result = result.Trim();

            return result;
        }

        /// <summary>
        /// Returns "id|type name", built in SQL with rtrim and ||, for the given XLBZID, or "" when
        /// no row matches. An empty result is then left out of the caption by GetBJCP.
        /// </summary>
        private string GetXLBZXX(string sXLBZID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder Q0 = new SqlBuilder(db);
            Q0.Clear();
            Q0.Add(" select rtrim(XLBZ_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ_XLBZID from XLBZ where XLBZ_XLBZID= :pXLBZID  ");
            Q0.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet ds0 = db.OpenDataSet(Q0);
            if (ds0.Tables[0].Rows.Count > 0)
            {
                return ds0.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }

        /// <summary>
        /// 刷新材料含税价格
        /// </summary>
        protected void btnRefreshCLHQTZ_Click(object sender, EventArgs e)
        {
            // The paging handler resets SelectedIndex to -1, so the index is saved first and
            // restored after the grid is rebuilt with fresh prices.
            int iRowIndex = this.grdContentGrid.SelectedIndex;
            this.moduleGV_PageIndexChanging(null, null);
            this.grdContentGrid.SelectedIndex = iRowIndex;
        }

        /// <summary>
        /// Looks up the structure table id and version of the product's material list with WPID
        /// 'ZZZZ'. If one is found, it opens module 100860002 on CLQDList.aspx in view mode. If
        /// none is found, it shows a message and opens nothing.
        /// </summary>
        protected void lblBJCP_Click(object sender, EventArgs e)
        {
            string sValue = "";

            string sValue1 = "";

            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            string sXLGGID = PageParam.GetRTrimString("XLGGID");
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");


            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder Q = new SqlBuilder(db);
            Q.Clear();
            Q.Add(" select XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID  as JGCZBBBID");
            Q.Add(" from XLXSCLQD where 1=1 and XLXSCLQD_WPID ='ZZZZ'  ");
            Q.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
            Q.Add(" and XLXSCLQD_XLGGID = :pXLGGID ");
            Q.Add(" and XLXSCLQD_XLBZID = :pXLBZID ");
            Q.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
            Q.ParamByName("pXLXHID").Value = sXLXHID;
            Q.ParamByName("pXLGGID").Value = sXLGGID;
            Q.ParamByName("pXLBZID").Value = sXLBZID;
            // An empty DYDJID is sent as a single space; the other ids are passed as read.
            Q.ParamByName("pDYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;

            DataSet ds = db.OpenDataSet(Q);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first match is used: sValue becomes "id|version", and the version is
                // also passed on its own.
                sValue1 = ds.Tables[0].Rows[0]["JGCZBBBID"].ToString().Trim();
                sValue = ds.Tables[0].Rows[0]["JGCZBID"].ToString().Trim() + "|" + sValue1;
            }
            else
            {
                ShowMessage("未查询到结构尺重表信息，请在100860014|线缆销售报价材料用量模块检查该记录是否补充完整并流转结束！");
                return;
            }

            TPageParams pp = new TPageParams();
            pp.UrlPath = "CLQDList.aspx";
            pp.CallAction = TPageCallAction.View;
            pp.AddString("JGCZBIDFromJGCZBML", sValue);
            pp.AddString("JGCZBBBIDFromJGCZBML", sValue1);
            OpenFuncModuleDialog(100860002, pp);
        }
    }
}

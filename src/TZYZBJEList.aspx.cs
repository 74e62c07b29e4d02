/*
 * Lists price-adjustment rows from XLXSBJDYZZE for one JGBID, one grid row per XLXHID/DYDJID/ZXJM
 * range/BJSL range, with one pivoted value column per factor (YZID). On the first request
 * Page_Load configures the SingleGridBase, seeds the query entity from page parameters and either
 * runs the query or leaves the grid empty. Master_OnStandardQuery calls GetSQL, which first runs
 * InitGridView. InitGridView loads the factor rows into dsTJYS1, adds a grid column per factor and
 * rebuilds the hidden fields txtTJYZList ("YZID|name(unit)" entries joined by commas) and
 * txtFirstYZID. Those hidden fields then feed row links, the new-form parameters, the row dialogs,
 * single-row delete and bulk delete. Separate buttons delete every row matching the current
 * filters, or copy XLXSBJDYZZ7 data into XLXSJGBYZZ4 for a JZJ factor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJEList : SingleGridBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity; GetSQL writes both its QuerySelSql and its Param
        /// collection before each bind or paging call.
        /// </summary>
        private PriceFactorZone entity = new PriceFactorZone();
        private PriceFactorZoneQuery queryentity = new PriceFactorZoneQuery();
        /// <summary>
        /// Factor rows from the last InitGridView call. GetSQL reads them right after InitGridView
        /// fills them, emitting one TZYZ_&lt;YZID&gt; pivot column per row, so both loops in GetSQL
        /// stay in step with the grid columns.
        /// </summary>
        private System.Data.DataSet dsTJYS1 = new System.Data.DataSet();

        /// <summary>
        /// Hides the base Master with a typed cast, so the button and right properties of
        /// MasterSingleGrid can be reached directly.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        /// <summary>
        /// Configuration runs on every request. Query seeding and the first query run only on the
        /// initial GET, because postbacks keep the query entity state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and display name that the base class uses for this list.
            UMID = 100860086;
            UMName = "按型号电压主芯截面范围报价数量区间调报价";  

            CurMaster = Master;
            ModuleGV = grdContentGrid;

            CurEntity = entity;
            CurQueryEntity = queryentity;

            // Card and query pages the base class opens for insert/edit and for the query dialog.
            sURLTarget = "TZYZBJEInfo.aspx";
            sQueryURLTarget = "TZYZBJEQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;

            //基类属性
            DataKeyNames = new string[] {
                 "XLXSBJDYZZE_JGBID"
                ,"minYZID"
                ,"XLXSBJDYZZE_XLXHID"
                ,"XLXSBJDYZZE_DYDJID"
                ,"XLXSBJDYZZE_ZXJMSX"
                ,"XLXSBJDYZZE_ZXJMXX"
                ,"XLXSBJDYZZE_BJSLSX"
                ,"XLXSBJDYZZE_BJSLXX"
            };

            // JGBID stays a data key, so row links, delete and dialogs can still read it from
            // DataKeys, but its column is not shown.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZE_JGBID").Visible = false;

            //查询过来的值
            if (!IsPostBack)
            {
                // An explicit JGBID parameter wins. Otherwise the lowest XLXSJGB_JGBID for BJD/E
                // is used, or "" when none exists; an empty value later makes GetSQL filter with
                // 1<>1 and return no rows.
                if (!PageParam.GetRTrimString("JGBID").Equals("")) CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                // YCLQDCXWSZ is kept as the text "True"/"False". InitControl and
                // ContentGrid_RowDoubleClick compare it exactly with "True", while GetSQL
                // upper-cases it before comparing with "TRUE".
                if (!PageParam.GetRTrimString("YCLQDCXWSZ").Equals("")) CurQueryEntity.FieldByName("YCLQDCXWSZ").Value =  PageParam.GetRTrimString("YCLQDCXWSZ");
                else CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = "False";

                // ContainsKey is true even for an empty value. setBtnVisibled applies the same
                // presence test to hide the sync button.
                if (PageParam.ContainsKey("XLXHID")) CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
                if (PageParam.ContainsKey("DYDJID")) CurQueryEntity.FieldByName("DYDJID").Value = PageParam.GetRTrimString("DYDJID");

                // SQDH is stored in the CLYLZDDH field. A non-empty value switches GetSQL to the
                // requisition branch, and InitControl disables every button except New.
                if (!PageParam.GetRTrimString("SQDH").Equals("")) CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim();

                if (!PageParam.GetRTrimString("XLXHID").Equals("")) CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
            }

            // Runs on every request, after the first-load query values have been placed on
            // CurQueryEntity.
            InitPage();

            if (!IsPostBack)
            {
                // The query runs immediately when a JGBID was passed or the base asks for default
                // execution. Otherwise the grid stays empty, and New/Copy are rewired to show an
                // alert instead of opening the card form.
                if (!PageParam.GetRTrimString("JGBID").Equals("")) Master_OnStandardQuery(null, null);
                else if (IsDefaultExecute) Master_OnStandardQuery(null, null);
                else
                {
                    setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                    Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                }
            }
        }

        /// <summary>
        /// Order matters here. GetSQL rebuilds the factor columns and hidden fields and fills
        /// entity.Param before the base query and bind. The button scripts and new-form parameters
        /// come afterwards, so they use the hidden-field values that GetSQL has just refreshed.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();

            // GetSQL also adds every named parameter to entity.Param, so this assignment has to
            // come before the base query and GridDataBind use the entity.
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);

            // With no JGBID the grid is empty, so New and Copy only alert. With a JGBID they open
            // the card form client-side and return false to cancel the postback.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());

            // Called after the client scripts are set, so the read-only modes can still disable
            // the same buttons.
            InitControl();

            // 设置新增窗口的参数
            TPageParams lSetParam = new TPageParams();
            // The card form receives the current JGBID, the full factor list and the first factor
            // id. XLXHID is passed only when it came in as a page parameter.
            lSetParam.AddString("XLXSBJDYZZE_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            lSetParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            lSetParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals("")) lSetParam.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(lSetParam);
        }


        /// <summary>
        /// One grid row aggregates several XLXSBJDYZZE rows, one per factor. The delete therefore
        /// matches the selected row's whole key tuple and removes every row whose YZID is among the
        /// known factor ids, not only minYZID.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {

            // GetKnownTJYZList drops hidden-list entries whose YZID is not a BJD/E factor in
            // XLXSTZYZ. The result is turned into an id list for GetWhereEqual.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(GetKnownTJYZList());

            // DYDJID is compared through isnull(param,' '), and the parameter itself is a single
            // space when the key is empty. For example, a grid key "" becomes " " and matches rows
            // stored with a blank DYDJID.
            entity.EntityTable.DeleteSql =
                " delete from XLXSBJDYZZE where XLXSBJDYZZE_JGBID =:XLXSBJDYZZE_JGBID "
                + " and XLXSBJDYZZE_XLXHID=:XLXSBJDYZZE_XLXHID "
                + " and XLXSBJDYZZE_DYDJID=isnull(:XLXSBJDYZZE_DYDJID,' ') "
                + " and XLXSBJDYZZE_ZXJMSX=:XLXSBJDYZZE_ZXJMSX "
                + " and XLXSBJDYZZE_ZXJMXX=:XLXSBJDYZZE_ZXJMXX "
                + " and XLXSBJDYZZE_BJSLSX=:XLXSBJDYZZE_BJSLSX "
                + " and XLXSBJDYZZE_BJSLXX=:XLXSBJDYZZE_BJSLXX "
                + " and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZE_YZID", sYZIDList); 


            // Every value is read from SelectedDataKey, so a row must be selected. All values are
            // trimmed to match what the grid keys hold.
            entity.Param.Add("XLXSBJDYZZE_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZE_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZE_XLXHID", grdContentGrid.SelectedDataKey["XLXSBJDYZZE_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZE_DYDJID", grdContentGrid.SelectedDataKey["XLXSBJDYZZE_DYDJID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZE_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZE_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZE_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZE_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZE_ZXJMXX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZE_BJSLSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZE_BJSLSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZE_BJSLXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZE_BJSLXX"].ToString().Trim());

            // The base delete runs last, after DeleteSql and every parameter it references are in
            // place.
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// The grid is refreshed only when the base delete step reports success; otherwise false is
        /// passed straight back.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e)) { return false; }

            InitEntityByCondition();

            //重新查询
            entity.EntityTable.QuerySelSql = GetSQL();

            entity.GridDataBind(grdContentGrid, tSession);
            // Clears the selection so that no index from the old row set points at a different row
            // after rebinding.
            grdContentGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// Each data row gets its key tuple, its representative YZID and both hidden-field values
        /// in LinkPageParam before the base handler runs for that row.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZE_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZE_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZE_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZE_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZE_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZE_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZE_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZE_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZE_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZE_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZE_BJSLSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZE_BJSLSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZE_BJSLXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZE_BJSLXX"].ToString().Trim());
                // minYZID is the smallest factor id in the group, produced by min() in GetSQL. It
                // is sent as the row's XLXSBJDYZZE_YZID.
                LinkPageParam.AddString("XLXSBJDYZZE_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);

        }
        /// <summary>
        /// Paging rebuilds the SQL and parameters before the base handler rebinds. The refresh,
        /// bulk-delete and row-delete paths also call this method with null arguments to re-query.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();

            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// A read-only mode is entered when YCLQDCXWSZ is "True" or a requisition number (CLYLZDDH)
        /// is set. The Right* flags are set only on the first load, while the Enabled states are
        /// reapplied on every call. Outside those modes every button is enabled again.
        /// </summary>
        private void InitControl()
        {

            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                if (!IsPostBack)
                {
                    // In requisition mode New stays allowed. Only the YCLQDCXWSZ mode without a
                    // requisition number turns New off.
                    if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())) Master.RightNewBtn = false;
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }
                if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())) Master.StandardNewButton.Enabled = false;
                Master.StandardCopyButton.Enabled = false;
                Master.StandardEditButton.Enabled = false;
                Master.StandardDeleteButton.Enabled = false;
                Master.StandardViewButton.Enabled = false;
                GtToolButton1.Enabled = false;
            }
            else
            {
                Master.StandardNewButton.Enabled = true;
                Master.StandardCopyButton.Enabled = true;
                Master.StandardEditButton.Enabled = true;
                Master.StandardDeleteButton.Enabled = true;
                Master.StandardViewButton.Enabled = true;
                GtToolButton1.Enabled = true;
            }
            
        }

        /// <summary>
        /// True only when the module id, converted to an int, is active and the user's right for it
        /// has Open. The right lookup runs even when the module is inactive.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            // 先判断模块激活，再判断用户权限
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight lUserRight = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && lUserRight.Open;
        }

        /// <summary>
        /// The sync button shows only when all of these hold: TJYZID is a single id (non-empty, no
        /// comma), no requisition number is set, module 100860047 passes CheckModule, and no XLXHID
        /// parameter was given.
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {

            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")) && !PageParam.GetRTrimString("TJYZID").Contains(",") && CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim().Equals("") && CheckModule("100860047") && !PageParam.ContainsKey("XLXHID")) btnTBSJ.Visible = true;

            else btnTBSJ.Visible = false;
        }

        /// <summary>
        /// An empty hidden list returns "" with no database call. Otherwise only entries whose id
        /// part before '|' exists as a BJD/E factor are kept, in their original order. Example:
        /// "A|x(元),B|y(%)" with known ids {A} gives "A|x(元)".
        /// </summary>
        private string GetKnownTJYZList()
        {
            string sList = txtTJYZList.Value.Trim();
            if (sList.Equals("")) return sList;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSTZYZ_YZID from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='E' ");
            DataSet ds = db.OpenDataSet(sql);

            HashSet<string> lYZIDs = new HashSet<string>();
            foreach (DataRow row in ds.Tables[0].Rows) lYZIDs.Add(row[0].ToString().Trim());

            return string.Join(",", sList.Split(',').Where(s => lYZIDs.Contains(s.Split('|')[0].Trim())).ToArray());
        }

        /// <summary>
        /// Returns the lowest JGBID for BJD/E by sort order, or "" when the table has no such row.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='E' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }

            return "";
        }

        /// <summary>
        /// Builds the pivot query. An outer select renames the grouped columns and formats the
        /// category. The inner query groups the YZZE source, which comes from one of three
        /// branches, by key and category, and sums each factor into its own column. Every named
        /// parameter is added to entity.Param along the way.
        /// </summary>
        private string GetSQL()
        {
            // InitGridView must run first, because it fills dsTJYS1, txtTJYZList and txtFirstYZID,
            // which the rest of this method reads.
            InitEntityByCondition();
            InitGridView();

            // Built from the full hidden list, unlike the delete paths, which first filter it
            // through GetKnownTJYZList.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" select :pJGBID as XLXSBJDYZZE_JGBID, XLXSBJDYZZE_XLXHID as XLXHID,XLXSBJDYZZE_DYDJID as DYDJID,  ");
            sb.AppendLine(" XLXSBJDYZZE_ZXJMSX as ZXJMSX, XLXSBJDYZZE_ZXJMXX as ZXJMXX,XLXSBJDYZZE_BJSLSX as BJSLSX, XLXSBJDYZZE_BJSLXX as BJSLXX, ");
            sb.AppendLine(" XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, ");
            sb.AppendLine(" XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_BJSLSX,  XLXSBJDYZZE_BJSLXX");
            // Category is shown as "CPMLID|CPMLMC", or as a single space when neither category
            // join found a row.
            sb.AppendLine(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC ");
            sb.AppendLine(" ,minYZID");

            // Outer projection of each pivot column. The names must match the TZYZ_<YZID> aliases
            // produced in the inner loop below.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sb.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            // Grouping collapses the per-factor rows of one key into one grid row. min(YZID) gives
            // the id that row links and dialogs use.
            sb.AppendLine(" select  XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_BJSLXX, XLXSBJDYZZE_BJSLSX, min(XLXSBJDYZZE_YZID) as minYZID ");
            // The category from the exact-DYDJID join (AA) is preferred; the blank-DYDJID join
            // (BB) is the fallback.
            sb.AppendLine(" ,case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID ");

            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivot step: for factor F, only rows with YZID F add their YZZ and all others add
                // 0. For a group holding (F1,5) and (F2,3), this gives TZYZ_F1=5 and TZYZ_F2=3.
                // The id is written into the SQL as literal text taken from the factor rows.
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZE_YZID WHEN '{0}' THEN XLXSBJDYZZE_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // Not-yet-set mode. The source is built from XLXSCLQD rows with WPID 'ZZZZ' that have
            // no XLXSBJDYZZE row for any listed factor, checked both by exact DYDJID and by blank
            // DYDJID. Each row gets zero ranges, the first factor id and value 0.
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
            {
                string sYZIDUnion = txtTJYZList.Value;
                string[] arrYZIDUnion = sYZIDUnion.Split(',');

                sb.AppendLine(" from (");
                sb.AppendLine(" select :pJGBID as XLXSBJDYZZE_JGBID,XLXSCLQD_XLXHID as XLXSBJDYZZE_XLXHID,0 as XLXSBJDYZZE_ZXJMSX,0 as XLXSBJDYZZE_ZXJMXX,0 as XLXSBJDYZZE_BJSLSX,0 as XLXSBJDYZZE_BJSLXX,XLXSCLQD_DYDJID as XLXSBJDYZZE_DYDJID,:pFirstYZID as XLXSBJDYZZE_YZID,0 as XLXSBJDYZZE_YZZ");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                sb.AppendLine("   from XLXSCLQD ");
                sb.AppendLine("   where 1=1 ");
                // One parameter per hidden-list entry (pUnionYZID0, pUnionYZID1, …), holding the
                // id before '|'. An empty list still yields one entry, so pUnionYZID0 is "".
                for (int i = 0; i < arrYZIDUnion.Length; i++)
                {
                    string sYZIDParam = "pUnionYZID" + i;
                    entity.Param.Add(sYZIDParam, arrYZIDUnion[i].Split('|')[0]);

                    sb.AppendLine(" and not exists(select 1 from XLXSBJDYZZE where XLXSBJDYZZE_JGBID = :pJGBID and XLXSBJDYZZE_XLXHID=XLXSCLQD_XLXHID ");
                    sb.AppendLine(string.Format(" and XLXSBJDYZZE_YZID=:{0} ", sYZIDParam));
                    sb.AppendLine("                     and XLXSBJDYZZE_DYDJID=XLXSCLQD_DYDJID)");

                    sb.AppendLine(" and not exists(select 1 from XLXSBJDYZZE where XLXSBJDYZZE_JGBID = :pJGBID and XLXSBJDYZZE_XLXHID=XLXSCLQD_XLXHID ");
                    sb.AppendLine(string.Format(" and XLXSBJDYZZE_YZID=:{0} ", sYZIDParam));
                    sb.AppendLine("                     and XLXSBJDYZZE_DYDJID=' ')");
                    
                }
                sb.AppendLine(" and XLXSCLQD_WPID='ZZZZ' ) YZZE");
            }
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                // Requisition mode. Stored rows for the JGBID whose XLXHID appears on the
                // requisition are unioned with requisition lines that have no stored row. The
                // union also removes duplicate rows.
                sb.AppendLine(" from ( ");
                sb.AppendLine("  select :pJGBID as XLXSBJDYZZE_JGBID,XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_BJSLXX, XLXSBJDYZZE_BJSLSX, ");
                sb.AppendLine("  XLXSBJDYZZE_YZID,XLXSBJDYZZE_YZZ ");
                sb.AppendLine("         from XLXSBJDYZZE");
                sb.AppendLine("         where  XLXSBJDYZZE_JGBID = :pJGBID ");
                // A stored row with a blank DYDJID matches any requisition DYDJID, because the
                // case expression then compares the requisition column with itself.
                sb.AppendLine("         and exists(select 1 from XLXSBJYLZDMX where "
                                                + " XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSBJDYZZE_XLXHID "
                                                + " and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSBJDYZZE_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZE_DYDJID end) ");
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZE_YZID", sYZIDList));
                }
                sb.AppendLine("  union ");
                sb.AppendLine("  select :pJGBID as XLXSBJDYZZE_JGBID,XLXSBJYLZDMX_XLXHID as XLXSBJDYZZE_XLXHID,XLXSBJYLZDMX_DYDJID as XLXSBJDYZZE_DYDJID, ");
                sb.AppendLine("  0 as XLXSBJDYZZE_ZXJMSX,0 as XLXSBJDYZZE_ZXJMXX,0 as XLXSBJDYZZE_BJSLXX,0 as XLXSBJDYZZE_BJSLSX, ");
                // When the left join finds no stored row, YZID is null and is replaced by
                // pFirstYZID, so the line falls into the first factor's pivot column with a null
                // value.
                sb.AppendLine(" case when isnull(XLXSBJDYZZE_YZID,' ') = ' ' then  :pFirstYZID else  XLXSBJDYZZE_YZID end as XLXSBJDYZZE_YZID,XLXSBJDYZZE_YZZ");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                sb.AppendLine("         from XLXSBJYLZDMX ");
                sb.AppendLine("         left join XLXSBJDYZZE on  XLXSBJYLZDMX_XLXHID = XLXSBJDYZZE_XLXHID and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSBJDYZZE_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZE_DYDJID end ");
                sb.AppendLine("         and XLXSBJDYZZE_JGBID = :pJGBID  ");
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZE_YZID", sYZIDList));
                }
                // Keeps only requisition lines without a matching stored row; matched lines come
                // from the first half of the union.
                sb.AppendLine("          where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJDYZZE_YZID,' ') = ' '");
                sb.AppendLine("         ) YZZE ");

                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
            }
            else sb.AppendLine(" from XLXSBJDYZZE YZZE");

            // Two category lookups per row, one by exact DYDJID (AA) and one by blank DYDJID (BB);
            // the inner select picks between them.
            sb.AppendLine(" left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZE.XLXSBJDYZZE_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZE.XLXSBJDYZZE_DYDJID, ' ')  ");
            sb.AppendLine(" left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZE.XLXSBJDYZZE_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   ");

            // With no JGBID the query is still valid but returns nothing.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where YZZE.XLXSBJDYZZE_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZE.XLXSBJDYZZE_YZID", sYZIDList));
            }
            // Each range bound is skipped when it is "0" or empty, so zero can never act as a
            // bound. Lower-range fields (…SDY/…SXY, …ZDY/…ZXY) limit ZXJMXX and ZXJMSX
            // respectively. Example: ZXJMSDY=10 and ZXJMSXY=50 keep rows with ZXJMXX between 10
            // and 50.
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_ZXJMXX >= :pZXJMSDY ");
                entity.Param.Add("pZXJMSDY", CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_ZXJMXX <= :pZXJMSXY ");
                entity.Param.Add("pZXJMSXY", CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_ZXJMSX >= :pZXJMZDY ");
                entity.Param.Add("pZXJMZDY", CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_ZXJMSX <= :pZXJMZXY ");
                entity.Param.Add("pZXJMZXY", CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim());
            }
            // The BJSL bounds follow the same pattern: …SDY/…SXY limit BJSLXX and …ZDY/…ZXY limit
            // BJSLSX.
            if (CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_BJSLXX >= :pBJSLSDY ");
                entity.Param.Add("pBJSLSDY", CurQueryEntity.FieldByName("BJSLSDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_BJSLXX <= :pBJSLSXY ");
                entity.Param.Add("pBJSLSXY", CurQueryEntity.FieldByName("BJSLSXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_BJSLSX >= :pBJSLZDY ");
                entity.Param.Add("pBJSLZDY", CurQueryEntity.FieldByName("BJSLZDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and YZZE.XLXSBJDYZZE_BJSLSX <= :pBJSLZXY ");
                entity.Param.Add("pBJSLZXY", CurQueryEntity.FieldByName("BJSLZXY").Value.Trim());
            }
            // Both category columns are part of the grouping, so the case expression in the inner
            // select can read them.
            sb.AppendLine(" group by YZZE.XLXSBJDYZZE_XLXHID, YZZE.XLXSBJDYZZE_DYDJID,YZZE.XLXSBJDYZZE_ZXJMXX, YZZE.XLXSBJDYZZE_ZXJMSX,YZZE.XLXSBJDYZZE_BJSLXX, YZZE.XLXSBJDYZZE_BJSLSX " +
                ",AA.XLXSBJTJXHML_CPMLID,BB.XLXSBJTJXHML_CPMLID ");
            sb.AppendLine(" ) a ");
            sb.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID ");
            sb.AppendLine(" where 1=1 ");
            // The category filter applies after the XLXSCPML join. The literal "空" selects rows
            // without a category; any other value must equal the category id.
            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    sb.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '");
                }
                else {
                    sb.AppendLine("and isnull(XLXSCPML_CPMLID,' ')= :pCPMLID ");
                    entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value);
                
                }
            }
            // The sort order matches the grouping key, so rows of one XLXHID and DYDJID appear
            // together with their ranges in order.
            sb.AppendLine(" order by XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID,XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_ZXJMSX,XLXSBJDYZZE_BJSLXX, XLXSBJDYZZE_BJSLSX  ");

            // Added once here, though pJGBID is referenced in several places above.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return sb.ToString();
        }

        /// <summary>
        /// Loads the BJD/E factors for the current JGBID, limited to the TJYZID parameter's ids
        /// when one is given. The method then rebuilds dsTJYS1, the dynamic columns and the hidden
        /// list from scratch. When no rows come back, txtFirstYZID keeps its earlier value.
        /// </summary>
        private void InitGridView()
        {
           
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='E' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            // Sorting by YZID first makes the first row the one recorded as txtFirstYZID.
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(sql);

            dsTJYS1 = ds;

            txtTJYZList.Value = "";

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string sUnit = "";
                int iAlignment = 2;
                // The unit and decimal places depend on JJFS: JJ gives "(元)" with 2 decimals, MX
                // or DX give "(X)" with 4, and anything else gives "(%)" with 2.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sUnit = "(元)";
                    iAlignment = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sUnit = "(X)";
                    iAlignment = 4;

                }
                else
                {
                    sUnit = "(%)";
                    iAlignment = 2;
                }

                // iAlignment is passed as the decimal-place count of the numeric AddColumn
                // overload. "(X)" is dropped from the header but kept in the hidden list. Example:
                // name N with JJFS MX gives header "N" and list entry "id|N(X)".
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit.Replace("(X)", ""), iAlignment, 80);
                // Entry format "YZID|name(unit)". Entries are comma-joined, and code elsewhere
                // splits on ',' and then on '|'.
                txtTJYZList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit + ",";
            }
            // Removes the trailing separator left by the loop.
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');

        }

        /// <summary>
        /// Opens the card page for the selected grid row, which must exist, with its key tuple,
        /// minYZID as the factor id, both hidden lists and the YCLQDCXWSZ flag ("Y"/"N").
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ)
        {
            TPageParams tParams = new TPageParams();

            tParams.UrlPath = "TZYZBJEInfo.aspx";
            tParams.AddString("XLXSBJDYZZE_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_JGBID"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_XLXHID"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_DYDJID"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_ZXJMSX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_ZXJMXX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_BJSLSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_BJSLSX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_BJSLXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_BJSLXX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_YZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            tParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            tParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            tParams.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);


            tParams.CallAction = tpCallAction;
            base.OpenDialog(tParams);
        }

        /// <summary>
        /// Same dialog, but with a caller-chosen factor id in place of minYZID.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ,string sYZID)
        {
            TPageParams tParams = new TPageParams();

            tParams.UrlPath = "TZYZBJEInfo.aspx";
            tParams.AddString("XLXSBJDYZZE_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_JGBID"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_XLXHID"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_DYDJID"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_ZXJMSX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_ZXJMXX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_BJSLSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_BJSLSX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_BJSLXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_BJSLXX"].ToString().Trim());
            tParams.AddString("XLXSBJDYZZE_YZID", sYZID);
            tParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            tParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            tParams.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);

            tParams.CallAction = tpCallAction;
            base.OpenDialog(tParams);
        }

        /// <summary>
        /// Returns the YZID of the first stored row, in database order since there is no ORDER BY,
        /// for the selected row's XLXHID, DYDJID and JGBID among known factor ids. Returns "" when
        /// there is none.
        /// </summary>
        private string GetCLFirstYZ()
        {
            string sJGBID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_JGBID"].ToString().Trim();
            string sXLXHID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_XLXHID"].ToString().Trim();
            string sDYDJID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZE_DYDJID"].ToString().Trim();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(GetKnownTJYZList());

            string sSQL =  "select XLXSBJDYZZE_YZID from XLXSBJDYZZE where XLXSBJDYZZE_XLXHID = :pXLXHID "
                    + " and XLXSBJDYZZE_DYDJID = :pDYDJID "
                    + " and XLXSBJDYZZE_JGBID = :pJGBID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZE_YZID", sYZIDList);

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(sSQL);
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            sql.ParamByName("pJGBID").Value = sJGBID;

            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }

            return "";
        }

        #region 添加列
        /// <summary>
        /// Every AddColumn overload adds a BoundField to Columns and a matching gtGridView_Column
        /// to ColumnsEx. The ColumnsEx entry is inserted at index 0, so later columns come first in
        /// ColumnsEx.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField newColumn = new BoundField();
            newColumn.DataField = sDataField;
            newColumn.HeaderText = HeadText;
            newColumn.ItemStyle.Width = Width;
            newColumn.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(newColumn);

            gtGridView_Column gCol = new gtGridView_Column();
            gCol.DataField = sDataField;
            gCol.EditType = TEditType.CheckBox;
            grdContentGrid.ColumnsEx.Insert(0, gCol);
        }

        /// <summary>
        /// Read-only column with hover hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField newColumn = new BoundField();
            newColumn.DataField = sDataField;
            newColumn.HeaderText = HeadText;
            newColumn.ItemStyle.Width = Width;
            newColumn.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(newColumn);

            gtGridView_Column gCol = new gtGridView_Column();
            gCol.DataField = sDataField;
            gCol.EditType = TEditType.ReadOnly;
            gCol.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, gCol);
        }

        /// <summary>
        /// Right-aligned numeric text column that shows NumberDecimalPlace decimals. InitGridView
        /// uses this overload for the factor columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText,int NumberDecimalPlace, int Width)
        {
            BoundField newColumn = new BoundField();
            newColumn.DataField = sDataField;
            newColumn.HeaderText = HeadText;
            newColumn.ItemStyle.Width = Width;
            newColumn.HeaderStyle.Width = Width;
            newColumn.ItemStyle.HorizontalAlign =HorizontalAlign.Right;
            grdContentGrid.Columns.Add(newColumn);

            gtGridView_Column gCol = new gtGridView_Column();
            gCol.DataField = sDataField;
            gCol.EditType = TEditType.Text;
            gCol.ShowHint = true;
            gCol.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, gCol);
        }

        /// <summary>
        /// Width is 125 for DateTime and 72 for the other date kinds.
        /// </summary>
        void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField newColumn = new BoundField();
            newColumn.DataField = sDataField;
            newColumn.HeaderText = HeadText;
            newColumn.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            newColumn.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            grdContentGrid.Columns.Add(newColumn);

            gtGridView_Column gCol = new gtGridView_Column();
            gCol.DataField = sDataField;
            gCol.EditType = TEditType.DateTime;
            gCol.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, gCol);
        }
        #endregion

        /// <summary>
        /// Not-yet-set mode always opens for editing. Requisition mode views the first stored
        /// factor row if one exists and otherwise edits. Normal mode views.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            InitEntityByCondition();

            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True") OpenInfo(TPageCallAction.Edit, "Y");
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                string sCLFirstYZ = GetCLFirstYZ();
                // A requisition line with no stored row has no factor to view, so it opens in edit
                // mode with "Y".
                if (!sCLFirstYZ.Equals("")) OpenInfo(TPageCallAction.View, "N", sCLFirstYZ);
                else OpenInfo(TPageCallAction.Edit, "Y");
            }
            else OpenInfo(TPageCallAction.View, "N");
        }

        /// <summary>
        /// Re-queries through the paging handler, which rebuilds the SQL and rebinds.
        /// </summary>
        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null,null);
        }

        /// <summary>
        /// Deletes every XLXSBJDYZZE row that matches the current query filters, then refreshes.
        /// The confirm takes two passes: the first click registers the question, asks and returns,
        /// and the next pass reads "Y" or "N".
        /// </summary>
        protected void btnSCSC_Click(object sender, EventArgs e)
        {
            #region 确保操作
            String strComment = "将删除所有当前查询结果记录，是否继续？";

            Confirm.Register("IsQD", strComment);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;



            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }
            #endregion


            // An empty factor list means no query has run for this page state.
            if (txtTJYZList.Value.Trim().Equals(""))
            {
                ShowMessage("请先查询调价表！");
                return;
            }

            InitEntityByCondition();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("delete from XLXSBJDYZZE");
            sql.Add(" where 1=1 and  XLXSBJDYZZE_JGBID = :pJGBID  ");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                sql.Add(" and XLXSBJDYZZE_XLXHID = :pXLXHID ");
                sql.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sql.Add(" and XLXSBJDYZZE_DYDJID = :pDYDJID ");
                sql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
            }
            string sYZIDList = TZYZBJAInfo.GetYZIDList(GetKnownTJYZList());
            // Limits the delete to known factor ids. When none are known, no YZID condition is
            // added and every factor's rows in range are removed.
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZE_YZID", sYZIDList));
            }
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_ZXJMXX  >= :pZXJMSDY ");
                sql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();

            }
            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_ZXJMXX  <= :pZXJMSXY ");
                sql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();

            }
            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_ZXJMSX  >= :pZXJMZDY ");
                sql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();

            }
            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_ZXJMSX  <= :pZXJMZXY ");
                sql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();

            }
            if (CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_BJSLXX  >= :pBJSLSDY ");
                sql.ParamByName("pBJSLSDY").Value = CurQueryEntity.FieldByName("BJSLSDY").Value.Trim();

            }
            if (CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_BJSLXX  <= :pBJSLSXY ");
                sql.ParamByName("pBJSLSXY").Value = CurQueryEntity.FieldByName("BJSLSXY").Value.Trim();

            }
            if (CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_BJSLSX  >= :pBJSLZDY ");
                sql.ParamByName("pBJSLZDY").Value = CurQueryEntity.FieldByName("BJSLZDY").Value.Trim();

            }
            if (CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
            {
                sql.Add(" and XLXSBJDYZZE_BJSLSX  <= :pBJSLZXY ");
                sql.ParamByName("pBJSLZXY").Value = CurQueryEntity.FieldByName("BJSLZXY").Value.Trim();

            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                sql.Add(" and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSBJDYZZE_XLXHID "
                    + " and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSBJDYZZE_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZE_DYDJID end) ");
                sql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
            }
            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                // Recomputes the grid's category per row with the same rule as GetSQL: AA by exact
                // DYDJID, else BB by blank DYDJID, then checked against XLXSCPML, with ' ' when
                // absent.
                string sCPMLExpr = " isnull((select max(XLXSCPML_CPMLID) from XLXSCPML where XLXSCPML_CPMLID = isnull("
                    + "(select max(AA.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML AA where AA.XLXSBJTJXHML_XLXHID = XLXSBJDYZZE_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(XLXSBJDYZZE_DYDJID, ' ')),"
                    + "(select max(BB.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML BB where BB.XLXSBJTJXHML_XLXHID = XLXSBJDYZZE_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '))),' ') ";
                if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    sql.Add(" and" + sCPMLExpr + "= ' ' ");
                }
                else
                {
                    sql.Add(" and" + sCPMLExpr + "= :pCPMLID ");
                    sql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value;
                }
            }
            // Runs as a single statement without an explicit transaction, then re-queries so the
            // grid shows what remains.
            db.ExecSQL(sql);
            moduleGV_PageIndexChanging(null, null);
        }


        /// <summary>
        /// Copies factor values into the price-table factor XLXSTZYZ with MXBH 'JZJ' and TJYS '4'.
        /// No such factor gives a message. Exactly one asks for confirmation, then replaces its
        /// XLXSJGBYZZ4 rows. More than one opens a dialog to choose the target.
        /// </summary>
        protected void btnTBSJ_Click(object sender, EventArgs e)
        {

            InitEntityByCondition();

            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS = '4' ");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count == 0)
            {
                ShowMessage("不存在调价因素为【4|型号&电压等级&芯线结构&主芯截面范围】的价格表调价因子！");
                return;
            }
            else if (ds.Tables[0].Rows.Count == 1)
            {
                // The source factor is the TJYZID page parameter; setBtnVisibled shows this button
                // only when it is a single id.
                string sTJYZID = PageParam.GetRTrimString("TJYZID");
                string sTJYZMC = CLQDYZList.GetFactorName(sTJYZID, "BJD");
                string sComment = "将同步【" + sTJYZMC + "】报价单因子调价表数据至【" + ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim() + "】价格表因子调价表，是否确认？";

                Confirm.Register("IsQD", sComment);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;

                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                else
                {
                    return;
                }
                try
                {
                    // The delete and insert share one transaction, so an exception rolls both back
                    // and the target keeps its old rows.
                    db.BeginTrans();

                    sql.Clear();
                    sql.Add(" delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID = :pYZID  ");
                    sql.ParamByName("pJGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                    sql.ParamByName("pYZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                    db.ExecSQL(sql);

                    sql.Clear();
                    sql.Add(" insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                    // Source rows are read from XLXSBJDYZZ7 by the current JGBID and the TJYZID
                    // parameter. Each copy is stamped with the target JGBID/YZID, the session user
                    // and the current time.
                    sql.Add(" select :XLXSJGBYZZ4_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,:XLXSJGBYZZ4_YZID,XLXSBJDYZZ7_YZZ,:XLXSJGBYZZ4_WHR,:XLXSJGBYZZ4_WHRID,:XLXSJGBYZZ4_WHSJ from XLXSBJDYZZ7 ");
                    sql.Add(" where XLXSBJDYZZ7_JGBID = :XLXSBJDYZZ7_JGBID and XLXSBJDYZZ7_YZID = :XLXSBJDYZZ7_YZID ");
                    sql.ParamByName("XLXSJGBYZZ4_JGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                    sql.ParamByName("XLXSJGBYZZ4_YZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                    sql.ParamByName("XLXSBJDYZZ7_JGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                    sql.ParamByName("XLXSBJDYZZ7_YZID").Value = sTJYZID;
                    sql.ParamByName("XLXSJGBYZZ4_WHR").Value = tSession.UserName;
                    sql.ParamByName("XLXSJGBYZZ4_WHRID").Value = tSession.UserId;
                    sql.ParamByName("XLXSJGBYZZ4_WHSJ").Value = DateTime.Now;
                    db.ExecSQL(sql);

                    db.CommitTrans();
                    ShowMessage("同步成功！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    db.RollbackTrans();
                    return;
                }
            }
            else if (ds.Tables[0].Rows.Count > 1)
            {
                // With several targets the choice is left to the selection dialog, which receives
                // the source table, factor id and name, and LY "BJD".
                string sTJYZID = PageParam.GetRTrimString("TJYZID");
                string sTJYZMC = CLQDYZList.GetFactorName(sTJYZID, "BJD");

                TPageParams tParams = new TPageParams();
                tParams.UrlPath = "TZYZBJ_YZXZInfo.aspx";
                tParams.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                tParams.AddString("TJYZID", sTJYZID);
                tParams.AddString("TJYZMC", sTJYZMC);
                tParams.AddString("LY", "BJD");
             
                base.OpenDialog(tParams);
            }

         

        }



        /// <summary>
        /// Menu index 0 opens the first view list and 1 the second. Other numbers do nothing, and
        /// non-numeric text makes int.Parse throw.
        /// </summary>
        protected void btnBJEBSY_MenuItemClick(object sender, string ItemIndex)
        {
            switch (int.Parse(ItemIndex))
            {
                case 0:
                    btnCPYT();
                    break;
                case 1:
                    btnXLJBXHID();
                    break;
            }
        }


        /// <summary>
        /// Opens a fixed component list page in view mode, with no parameters.
        /// </summary>
        private void btnCPYT()
        {
            TPageParams tParams = new TPageParams();
            tParams.CallAction = TPageCallAction.View;

            tParams.UrlPath = "../components/N_XLXSBJ/TZYZBJE_BSY1List.aspx";
            base.OpenDialog(tParams);
        }


        /// <summary>
        /// Same as btnCPYT, but for the second component list page.
        /// </summary>
        private void btnXLJBXHID()
        {
            TPageParams tParams = new TPageParams();

            tParams.CallAction = TPageCallAction.View;

            tParams.UrlPath = "../components/N_XLXSBJ/TZYZBJE_BSY2List.aspx";
            base.OpenDialog(tParams);
        }
    }
}

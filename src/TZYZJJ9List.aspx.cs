/*
 * Lists the stored values of table XLXSJGBYZZ9 for one JGBID as a pivot grid, with one row per
 * XLXHID/XLGGID/DYDJID combination and one numeric column TZYZ_<YZID> per XLXSTZYZ factor of that
 * JGBID. A query first runs InitGridView, which loads the factors into dsTJYS1 and the hidden
 * fields txtTJYZList and txtFirstYZID and adds the grid columns; GetSQL then reads those to build
 * the pivot SQL. The query fields pick one of three row sources: XLXSCLQD when YCLQDCXWSZ is
 * "True", XLXSBJYLZDMX lines when CLYLZDDH is set, or the table itself. A bulk dialog writes
 * "YZID|value|flag" items into txtTJYZValue and clicks btnRefresh1, whose handler inserts,
 * overwrites or adds the values in one transaction. Single-row delete, delete of everything the
 * query matches, detail dialogs and a hand-off back to the owner page complete the page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.WorkflowIF;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.CableSalesQuote;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ9List : SingleGridBase
    {
        /// <summary>
        /// Entity the base grid runs: GetSQL and BeforeDelete fill its QuerySelSql, DeleteSql and
        /// Param before each base call.
        /// </summary>
        private PriceFactor entity = new PriceFactor();
        /// <summary>
        /// Holds the filter fields read through FieldByName everywhere (JGBID, YCLQDCXWSZ,
        /// CLYLZDDH, XLXHID, XLXHIDJQPP, XLGGID, DYDJID, CPMLID).
        /// </summary>
        private ListPriceByCoreStructureQuery queryentity = new ListPriceByCoreStructureQuery();
        /// <summary>
        /// Factor rows loaded by InitGridView; GetSQL loops over Tables[0], so InitGridView must
        /// run first, because this starting DataSet has no table and indexing it would throw.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();

        /// <summary>
        /// Casts the base master to MasterSingleGrid so the Standard*Button and Right*Btn members
        /// used below can be reached.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }

        /// <summary>
        /// Runs on every request: sets the base configuration, seeds the query fields from page
        /// parameters on the first load, calls InitPage, then either runs the query at once or
        /// leaves New/Copy showing only an alert.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //基本参数设置
            UMID = 100860160;			//设置模块ID
            UMName = "按型号规格电压调表价";
            CurMaster = Master;	//设置当前Master
            ModuleGV = grdContentGrid;			//设置当前ModuleGrid
            CurEntity = entity;		//设置当前Entity
            CurQueryEntity = queryentity;	//设置当前查询CurQueryEntity

            sURLTarget = "TZYZJJ9Info.aspx";
            sQueryURLTarget = "TZYZJJ9Query.aspx";


            PageHeight = 600;
            PageWidth = 750;

            // Every key named here is read back by name from DataKeys in the row, delete, detail
            // and bulk-set code. The SELECT from GetSQL must return each of these columns: JGBID
            // is echoed from :pJGBID and minYZID comes from min(); a rename must change both
            // places.
            DataKeyNames = new string[] { "XLXSJGBYZZ9_JGBID", "minYZID", "XLXSJGBYZZ9_XLXHID", "XLXSJGBYZZ9_XLGGID", "XLXSJGBYZZ9_DYDJID" };

            // Any exception from the lookup is swallowed, so the page still loads when the column
            // cannot be found.
            try
            {
                grdContentGrid.FindColumnByFieldName("XLXSJGBYZZ9_JGBID").Visible = false;
            }
            catch { }

            // Seeding happens only on the first load; later postbacks rely on the query entity's
            // own state.
            if (!IsPostBack)
            {
                // An explicit JGBID parameter wins; otherwise GetDefaultJGBID supplies the lowest
                // matching JGBID, or "" when there is none, which later makes GetSQL return no
                // rows.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();

                // Defaults to the string "False" so the later comparisons against "True" always
                // find a defined value.
                if (!PageParam.GetRTrimString("YCLQDCXWSZ").Equals(""))
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = PageParam.GetRTrimString("YCLQDCXWSZ");
                else
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = "False";

                // XLXHID and DYDJID are copied whenever the key exists, even with an empty value;
                // SQDH and the second XLXHID check below copy only non-empty values.
                if (PageParam.ContainsKey("XLXHID"))
                    CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");

                if (PageParam.ContainsKey("DYDJID"))
                    CurQueryEntity.FieldByName("DYDJID").Value = PageParam.GetRTrimString("DYDJID");

                // The SQDH parameter becomes the CLYLZDDH field, which switches GetSQL,
                // InitControl, the bulk set and the double-click into the XLXSBJYLZDMX mode.
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                    CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim();

                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                    CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");

            }


            CanDeleteCheckedRows = true;
            // Called only after every base setting above has been assigned, including
            // CanDeleteCheckedRows.
            InitPage();

            // A passed JGBID always triggers the first query; without one, IsDefaultExecute
            // decides whether the default JGBID is queried at once.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                        Master_OnStandardQuery(null, null);
                else
                {
                    if (IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    { 
                        // With no query run, btnTBZJGB visibility still follows the seeded JGBID,
                        // and New/Copy only pop an alert instead of opening the card form.
                        setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }

        }

        /// <summary>
        /// Query pipeline: build the SQL, which also rebuilds the factor columns and hidden lists,
        /// run the base query, bind the grid, then set button scripts, button state and new-form
        /// parameters from the refreshed values.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();

            // Must be assigned before base.Master_OnStandardQuery runs; GetSQL also adds the named
            // parameters to entity.Param at the same time.
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdContentGrid, tSession);

            // An empty JGBID means GetSQL produced "where 1<>1", so New/Copy stay blocked with an
            // alert; otherwise they open the card form in INSERT or COPY mode on the client.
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


            InitControl();

            // Parameters for the new/copy form are built after GetSQL so TJYZList
            // ("YZID|name+unit,...") and FirstYZID reflect the factors just loaded.
            TPageParams p = new TPageParams(); 
            p.AddString("XLXSJGBYZZ9_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());            
            p.AddString("TJYZList", txtTJYZList.Value.Trim());
            p.AddString("FirstYZID", txtFirstYZID.Value.Trim());                                               
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                p.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());

            SetNewFormParam(p); 
        }

        /// <summary>
        /// Deletes every factor value of the selected combination, limited to the YZIDs in
        /// txtTJYZList that still belong to the row's JGBID. Blank XLGGID/DYDJID keys become a
        /// single space to match rows stored with ' '; e.g. an empty XLGGID key gives parameter "
        /// ", and isnull(' ',' ') compares equal to the stored ' '.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // GetTJYZListOfJGB keeps only list items whose YZID belongs to the selected row's
            // JGBID before GetYZIDList turns them into the value list for GetWhereEqual.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(GetTJYZListOfJGB(grdContentGrid.SelectedDataKey["XLXSJGBYZZ9_JGBID"].ToString().Trim(), txtTJYZList.Value.Trim()));
            entity.EntityTable.DeleteSql = @" delete from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID =:XLXSJGBYZZ9_JGBID  and XLXSJGBYZZ9_XLXHID=:XLXSJGBYZZ9_XLXHID and XLXSJGBYZZ9_XLGGID=isnull(:XLXSJGBYZZ9_XLGGID,' ') and XLXSJGBYZZ9_DYDJID=isnull(:XLXSJGBYZZ9_DYDJID,' ') and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", sYZIDList);
            entity.Param.Add("XLXSJGBYZZ9_JGBID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ9_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ9_XLXHID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ9_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ9_XLGGID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ9_XLGGID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSJGBYZZ9_XLGGID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ9_DYDJID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ9_DYDJID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSJGBYZZ9_DYDJID"].ToString().Trim());
            
            // The base call runs DeleteSql with the parameters just added.
            base.BeforeDelete(db, ref ActionIsDone);
        }


        /// <summary>
        /// After a successful base delete, rebuilds the SQL and rebinds so the grid shows the
        /// remaining rows; returns false at once when the base step fails.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Clears the selection so later handlers do not read DataKeys for a row that no longer
            // exists.
            grdContentGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// Before the base builds each data row, loads that row's keys into LinkPageParam so the
        /// row's link opens the detail page for that combination.
        /// </summary>
        protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBYZZ9_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ9_JGBID"].ToString().Trim());             
                LinkPageParam.AddString("XLXSJGBYZZ9_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ9_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ9_XLGGID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ9_XLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ9_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ9_DYDJID"].ToString().Trim());                
                // The detail page receives minYZID, the lowest factor id stored for the group, as
                // the YZID to open.
                LinkPageParam.AddString("XLXSJGBYZZ9_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());                                                
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// 表格翻页
        /// </summary>
        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // Paging and every refresh (called with null arguments from the buttons below) rebuild
            // QuerySelSql from the current query fields, which also re-adds the factor columns via
            // InitGridView, before the base changes the page.
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }


        /// <summary>
        /// Read-only mode applies when YCLQDCXWSZ is "True" or CLYLZDDH is set. In that mode only
        /// New survives, and only when CLYLZDDH is set; e.g. CLYLZDDH "X" with YCLQDCXWSZ "False"
        /// keeps New but disables Copy, Edit, Delete, View and GtToolButton1.
        /// </summary>
        private void InitControl()
        {
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                if (!IsPostBack)
                {
                    // The condition covers only the RightNewBtn assignment; the four Right*Btn
                    // lines after it always run in this mode, and only on the first load.
                    if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                        Master.RightNewBtn = false;
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }

                // The same split holds here: only StandardNewButton depends on CLYLZDDH, while the
                // other buttons are disabled on every request in this mode.
                if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                    Master.StandardNewButton.Enabled = false;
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
        /// True only when the TJYZID parameter names exactly one factor (non-empty, no comma) and
        /// neither CLYLZDDH nor YCLQDCXWSZ mode is active. E.g. TJYZID "A1" gives true, while
        /// "A1,A2" gives false. The result must agree across GetSQL's three WHR/WHSJ spots and
        /// InitGridView's column add, or the select and group by stop matching.
        /// </summary>
        private bool XSWHR()
        {
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",") && string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())
                && !CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Converts the module id, then returns true only when the module is active and the current
        /// user's rights include Open.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int idUMID = CMISproConvert.StrToInt(sUMID);
            UserRight fUserRight = OpRightUtils.GetUserRight(tSession.UserId, idUMID);
            return DSActiveModule.IsActiveModule(idUMID) && fUserRight.Open;
        }

        /// <summary>
        /// Shows btnTBZJGB only when an XLJGBID parameter exists and the JGBID being shown equals
        /// the JGBID the page was opened with; querying another JGBID hides it again.
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLJGBID")) && PageParam.GetRTrimString("JGBID").Equals(sJGBID))
                btnTBZJGB.Visible = true;
            else
                btnTBZJGB.Visible = false;
        }

        /// <summary>
        /// Builds a two-level query. The inner block "a" groups the chosen source YZZ9 by
        /// combination and pivots each factor into a summed TZYZ_&lt;YZID&gt; column. The outer
        /// block adds the catalogue name and the CPMLID filter. Every named parameter it uses is
        /// added to entity.Param along the way.
        /// </summary>
        private string GetSQL()
        {
            // InitGridView must run before the column loops below, because it refreshes dsTJYS1,
            // txtTJYZList and txtFirstYZID.
            InitEntityByCondition();
            InitGridView();

            // This filter uses the whole current list, unlike the delete paths, which first
            // intersect the list with the row's JGBID.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            StringBuilder sb = new StringBuilder();
            // JGBID is echoed from :pJGBID rather than read from a table, so placeholder rows from
            // XLXSCLQD or XLXSBJYLZDMX still carry the queried JGBID as their data key.
            sb.AppendLine(" select :pJGBID as XLXSJGBYZZ9_JGBID, XLXSJGBYZZ9_XLXHID as XLXHID, XLXSJGBYZZ9_XLGGID as XLGGID, XLXSJGBYZZ9_DYDJID as DYDJID,  ");
            sb.AppendLine(" XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID ");
            // CPMLMC reads "CPMLID|name" when a catalogue resolved, otherwise ' '.
            sb.AppendLine(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC ");
            sb.AppendLine(" ,minYZID");
            // WHR/WHSJ come from the grouped data only in XSWHR mode; otherwise blank constants
            // keep the outer column list fixed.
            if (XSWHR())
            {
                sb.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
                sb.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }
            // One outer column per factor row, in the same order as the inner sums.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sb.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            // minYZID is the smallest factor id stored for the combination and becomes the data
            // key used to open the detail page.
            sb.AppendLine(" select  XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID, min(XLXSJGBYZZ9_YZID) as minYZID ");
            // Catalogue lookup prefers AA (same DYDJID) and falls back to BB (DYDJID ' ').
            sb.AppendLine(" ,case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID ");
            if (XSWHR())
            {
                sb.AppendLine(" ,XLXSJGBYZZ9_WHR as WHR,XLXSJGBYZZ9_WHSJ as WHSJ ");
            }
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivot step: for factors F1 and F2, a combination storing only F1=3.5 yields
                // TZYZ_F1 3.5 and TZYZ_F2 0, so a missing factor shows 0, not null.
                sb.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ9_YZID WHEN '{0}' THEN XLXSJGBYZZ9_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // YCLQDCXWSZ mode: the rows are distinct XLXSCLQD combinations with WPID 'ZZZZ' that
            // lack the listed factors, each given the first factor id and value 0, so they appear
            // as all-zero rows.
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
            {
                string[] TJYZList = txtTJYZList.Value.Split(',');
                sb.AppendLine("  from (");
                sb.AppendLine(" select distinct :pJGBID as XLXSJGBYZZ9_JGBID,XLXSCLQD_XLXHID as XLXSJGBYZZ9_XLXHID,XLXSCLQD_XLGGID as XLXSJGBYZZ9_XLGGID,XLXSCLQD_DYDJID as XLXSJGBYZZ9_DYDJID,:pFirstYZID as XLXSJGBYZZ9_YZID,0 as XLXSJGBYZZ9_YZZ");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                sb.AppendLine("   from XLXSCLQD ");
                sb.AppendLine("   where 1=1 ");
                // Per listed factor i, a combination is excluded if it already has an exact row
                // for pTJYZID<i> or an XLXHID-wide row with blank XLGGID and DYDJID. E.g.
                // "F1|A(元),F2|B" gives pTJYZID0=F1 and pTJYZID1=F2. An empty list splits into one
                // "" element, so pTJYZID0 is "".
                for (int i = 0; i < TJYZList.Length; i++)
                {
                    sb.AppendLine(" and not exists(select 1 from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID = :pJGBID and XLXSJGBYZZ9_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSCLQD_XLGGID ");
                    sb.AppendLine(string.Format(" and XLXSJGBYZZ9_YZID=:pTJYZID{0} ", i));
                    sb.AppendLine("                     and XLXSJGBYZZ9_DYDJID=XLXSCLQD_DYDJID)");

                    sb.AppendLine(" and not exists(select 1 from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID = :pJGBID and XLXSJGBYZZ9_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ9_XLGGID=' ' ");
                    sb.AppendLine(string.Format(" and XLXSJGBYZZ9_YZID=:pTJYZID{0} ", i));
                    sb.AppendLine("                     and XLXSJGBYZZ9_DYDJID=' ')");
                    entity.Param.Add("pTJYZID" + i.ToString(), TJYZList[i].Split('|')[0]);
                }
                sb.AppendLine(" and XLXSCLQD_WPID='ZZZZ' ) YZZ9");
            }
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                sb.AppendLine(" from ( ");
                sb.AppendLine("  select :pJGBID as XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID, XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ ");
                sb.AppendLine("         from XLXSJGBYZZ9");
                sb.AppendLine("         where  XLXSJGBYZZ9_JGBID = :pJGBID ");
                sb.AppendLine("         and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ9_XLXHID ");
                // A blank stored DYDJID makes the case compare the line's DYDJID with itself, so
                // an XLXHID-wide row matches every voltage line of that model.
                sb.AppendLine("         and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ9_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ9_DYDJID end) ");
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", sYZIDList));
                }
                //--- 型号或电压等级无记录，型号补上
                sb.AppendLine("  union ");
                sb.AppendLine("  select :pJGBID as XLXSJGBYZZ9_JGBID,XLXSBJYLZDMX_XLXHID as XLXSJGBYZZ9_XLXHID,' ' as XLXSJGBYZZ9_XLGGID,XLXSBJYLZDMX_DYDJID as XLXSJGBYZZ9_DYDJID, ");
                // Placeholders take pFirstYZID as their factor id and a blank XLGGID.
                sb.AppendLine(" case when isnull(XLXSJGBYZZ9_YZID,' ') = ' ' then  :pFirstYZID else  XLXSJGBYZZ9_YZID end as XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                sb.AppendLine("         from XLXSBJYLZDMX ");
                sb.AppendLine("         left join XLXSJGBYZZ9 on  XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ9_XLXHID and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ9_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ9_DYDJID end ");
                sb.AppendLine("         and XLXSJGBYZZ9_JGBID = :pJGBID  ");
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", sYZIDList));
                }
                // The isnull test keeps only the SQDH lines for which the left join found no
                // stored row, so the two halves of the union do not overlap.
                sb.AppendLine("          where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSJGBYZZ9_YZID,' ') = ' '");
    
                sb.AppendLine("         ) YZZ9 ");

                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
            }
            else
                sb.AppendLine(" from XLXSJGBYZZ9 YZZ9");
            // AA matches the catalogue row for the exact DYDJID and BB the DYDJID-independent one;
            // both feed the CPMLID case and the group by.
            sb.AppendLine(" left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZ9.XLXSJGBYZZ9_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZ9.XLXSJGBYZZ9_DYDJID, ' ')  ");
            sb.AppendLine(" left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZ9.XLXSJGBYZZ9_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   ");
            // An empty JGBID keeps the column shape but returns no rows.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where YZZ9.XLXSJGBYZZ9_JGBID = :pJGBID ");
            }
            // XLXHIDJQPP other than TRUE means substring match, so "YJV" also matches "YJV22";
            // TRUE switches to GetWhereEqual on the raw value.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sb.AppendLine(" and  YZZ9.XLXSJGBYZZ9_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ9.XLXSJGBYZZ9_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                }
            }
            // XLGGID is a substring match, while DYDJID is an exact match.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
            {
                sb.AppendLine(" and YZZ9.XLXSJGBYZZ9_XLGGID like :pXLGGID ");
                entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sb.AppendLine(" and YZZ9.XLXSJGBYZZ9_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }

            // Only factors from the current list are counted, so the grid never shows values for
            // factors it has no column for.
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ9.XLXSJGBYZZ9_YZID", sYZIDList));
            }
            // Both CPMLIDs are grouped because the CPMLID case reads them; in XSWHR mode WHR/WHSJ
            // also split groups by maintainer and time.
            sb.AppendLine(" group by YZZ9.XLXSJGBYZZ9_XLXHID, YZZ9.XLXSJGBYZZ9_XLGGID, YZZ9.XLXSJGBYZZ9_DYDJID,AA.XLXSBJTJXHML_CPMLID,BB.XLXSBJTJXHML_CPMLID ");
            if (XSWHR())
            {
                sb.AppendLine(" , XLXSJGBYZZ9_WHR, XLXSJGBYZZ9_WHSJ ");
            }

            sb.AppendLine(" ) a ");

            // Joining XLXSCPML supplies the name for CPMLMC, and the CPMLID filter below tests
            // this joined id.
            sb.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID");
            sb.AppendLine(" where 1=1 ");
            // "空" selects rows whose catalogue did not resolve; any other non-empty value must
            // equal the joined id exactly.
            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    sb.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '");
                }
                else
                {
                    sb.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=:pCPMLID");
                    entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value);
                }
            }
            sb.AppendLine(" order by XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID  ");

            // pJGBID is added last but used by every branch above.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return sb.ToString();
        }

        /// <summary>
        /// Loads the factors (MXBH 'JZJ', TJYS '9') of the current JGBID, optionally narrowed to
        /// the TJYZID parameter, sorted by YZID then XSXH. It adds one numeric column per factor
        /// and rebuilds txtTJYZList and txtFirstYZID. E.g. rows (F1,A,JJ) and (F2,B,JD) give
        /// "F1|A(元),F2|B(%)" with first id F1.
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='9' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(sql);
            // Kept in the field so GetSQL can emit one pivot column per loaded factor.
            dsTJYS1 = ds;
            // Reset before concatenating so each call rebuilds the list; with no factor rows it
            // stays empty and txtFirstYZID keeps its previous value.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string sJJFS = "";
                int NumberDecimalPlace1 = XLBJDUtils.JGBYZZDecimal;
                // JJ factors show "(元)" with 5 decimals; JD/KD show "(%)" with the default
                // JGBYZZDecimal; any other kind gets no suffix and the default decimals.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    NumberDecimalPlace1 = 5;
                    sJJFS = "(元)";

                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    sJJFS = "(%)";
                }
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJFS, NumberDecimalPlace1, 80);

                // The suffixed name travels in the list, so consumers must split on '|' and take
                // part 0 for the id.
                txtTJYZList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJFS + ",";
            }
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
            // The maintainer and time columns exist only when XSWHR holds, matching the columns
            // GetSQL selects.
            if (XSWHR())
            {
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
            }
        }

        /// <summary>
        /// Keeps the items of a "YZID|name,..." list whose YZID belongs to the given JGBID,
        /// preserving order and text. E.g. "F1|A,F2|B,F9|C" against a JGBID owning F1 and F2
        /// returns "F1|A,F2|B". An empty list splits into one "" item, and the method returns ""
        /// unless a factor id is itself empty.
        /// </summary>
        private string GetTJYZListOfJGB(string sJGBID, string sTJYZList)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSTZYZ_YZID from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='9' and XLXSTZYZ_JGBID = :pJGBID");
            sql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(sql);
            HashSet<string> yzids = new HashSet<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
                yzids.Add(row[0].ToString().Trim());
            List<string> items = new List<string>();
            foreach (string item in sTJYZList.Split(','))
            {
                if (yzids.Contains(item.Split('|')[0].Trim()))
                    items.Add(item);
            }
            return string.Join(",", items.ToArray());
        }

        /// <summary>
        /// Returns the lowest JGBID of XLXSJGB with MXBH 'JZJ' and TJYS '9' after trimming, or ""
        /// when none exists.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(@"SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='9' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Opens TZYZJJ9Info.aspx for the selected row, passing its keys, minYZID as YZID, the
        /// factor list and the mode flag. SelectedIndex must point to a row, or the DataKeys
        /// indexer throws.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction,string sYCLQDCXWSZ)
        {
            TPageParams p = new TPageParams();
            p.UrlPath = "TZYZJJ9Info.aspx";
            p.AddString("XLXSJGBYZZ9_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_JGBID"].ToString().Trim());
            p.AddString("XLXSJGBYZZ9_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_XLXHID"].ToString().Trim());
            p.AddString("XLXSJGBYZZ9_XLGGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_XLGGID"].ToString().Trim());
            p.AddString("XLXSJGBYZZ9_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_DYDJID"].ToString().Trim());            
            p.AddString("XLXSJGBYZZ9_YZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            p.AddString("TJYZList", txtTJYZList.Value.Trim());
            p.AddString("FirstYZID", txtFirstYZID.Value.Trim());            
            p.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            p.CallAction = tpCallAction;
            OpenDialog(p);
        }

        /// <summary>
        /// Same dialog, but with a caller-chosen YZID instead of minYZID.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ, string sYZID)
        {
            TPageParams p = new TPageParams();
            p.UrlPath = "TZYZJJ9Info.aspx";
            p.AddString("XLXSJGBYZZ9_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_JGBID"].ToString().Trim());
            p.AddString("XLXSJGBYZZ9_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_XLXHID"].ToString().Trim());
            p.AddString("XLXSJGBYZZ9_XLGGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_XLGGID"].ToString().Trim());
            p.AddString("XLXSJGBYZZ9_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_DYDJID"].ToString().Trim());
            p.AddString("XLXSJGBYZZ9_YZID", sYZID);
            p.AddString("TJYZList", txtTJYZList.Value.Trim());
            p.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            p.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            p.CallAction = tpCallAction;
            OpenDialog(p);
        }

        /// <summary>
        /// Returns the first stored factor id for the selected combination among the factors of its
        /// JGBID in the current list, or "" when nothing is stored. A blank XLGGID becomes ' ',
        /// while DYDJID is passed as it stands.
        /// </summary>
        private string GetCLFirstYZ()
        {
            string sJGBID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_JGBID"].ToString().Trim();
            string sXLXHID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_XLXHID"].ToString().Trim();
            string sXLGGID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_XLGGID"].ToString().Trim();
            string sDYDJID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ9_DYDJID"].ToString().Trim();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(GetTJYZListOfJGB(sJGBID, txtTJYZList.Value.Trim()));
            string sSubSql = "select XLXSJGBYZZ9_YZID from XLXSJGBYZZ9 where XLXSJGBYZZ9_XLXHID = :pXLXHID and XLXSJGBYZZ9_XLGGID = :pXLGGID and XLXSJGBYZZ9_DYDJID =:pDYDJID  and XLXSJGBYZZ9_JGBID = :pJGBID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", sYZIDList);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(sSubSql);
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID.Equals("") ? " " : sXLGGID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            sql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";

        }

        /// <summary>
        /// Every AddColumn overload adds a BoundField to Columns and a matching edit description to
        /// ColumnsEx. Insert(0) puts each new description first, so ColumnsEx order is the reverse
        /// of add order. This overload always uses the CheckBox edit type.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField Col = new BoundField();
            Col.DataField = sDataField;
            Col.HeaderText = HeadText;
            Col.ItemStyle.Width = Width;
            Col.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(Col);

            gtGridView_Column colCheckBox = new gtGridView_Column();
            colCheckBox.DataField = sDataField;
            colCheckBox.EditType = TEditType.CheckBox;

            grdContentGrid.ColumnsEx.Insert(0, colCheckBox);
        }

        /// <summary>
        /// Text edit type with hints, for plain columns such as WHR.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField Col = new BoundField();
            Col.DataField = sDataField;
            Col.HeaderText = HeadText;
            Col.ItemStyle.Width = Width;
            Col.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(Col);

            gtGridView_Column colCheckBox = new gtGridView_Column();
            colCheckBox.DataField = sDataField;
            colCheckBox.EditType = TEditType.Text;
            colCheckBox.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, colCheckBox);
        }

        /// <summary>
        /// Number edit type, right-aligned, with the given decimals; used for every factor column.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField Col = new BoundField();
            Col.DataField = sDataField;
            Col.HeaderText = HeadText;
            Col.ItemStyle.Width = Width;
            Col.HeaderStyle.Width = Width;
            Col.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(Col);

            gtGridView_Column colCheckBox = new gtGridView_Column();
            colCheckBox.DataField = sDataField;
            colCheckBox.EditType = TEditType.Number;
            colCheckBox.ShowHint = true;
            colCheckBox.NumberDecimalPlace = NumberDecimalPlace;           
            grdContentGrid.ColumnsEx.Insert(0, colCheckBox);
        }

        /// <summary>
        /// DateTime edit type; width 125 for DateTime kinds and 72 for the rest.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField Col = new BoundField();
            Col.DataField = sDataField;
            Col.HeaderText = HeadText;

            Col.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            Col.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            grdContentGrid.Columns.Add(Col);

            gtGridView_Column colCheckBox = new gtGridView_Column();
            colCheckBox.DataField = sDataField;
            colCheckBox.EditType = TEditType.DateTime;
            colCheckBox.DateTimeEditKins = DateTimeKind;

            grdContentGrid.ColumnsEx.Insert(0, colCheckBox);

        }

        /// <summary>
        /// Applies the bulk dialog's items "YZID|value|flag" from txtTJYZValue; a flag of "Y" adds
        /// to stored values, anything else overwrites. Checked rows are handled one combination at
        /// a time; with none checked, set-based statements cover the whole query scope. Each path
        /// runs in one transaction and ends with a refresh.
        /// </summary>
        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();

            string[] sdgSelList;

            // CheckedRowIndexs is a comma-separated list of row indexes on the current page, ""
            // when none are checked.
            if (!grdContentGrid.CheckedRowIndexs.Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql1 = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();
                    sdgSelList = grdContentGrid.CheckedRowIndexs.Split(',');
                    for (int i = 0; i < sdgSelList.Length; i++)
                    {
                        string sJGBID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sdgSelList[i])]["XLXSJGBYZZ9_JGBID"].ToString().Trim();
                        string sXLXHID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sdgSelList[i])]["XLXSJGBYZZ9_XLXHID"].ToString().Trim();
                        string sXLGGID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sdgSelList[i])]["XLXSJGBYZZ9_XLGGID"].ToString().Trim();
                        string sDYDJID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sdgSelList[i])]["XLXSJGBYZZ9_DYDJID"].ToString().Trim();

                        // Empty items are skipped; e.g. "F1|2.5|Y,F2|1|N," yields two items and a
                        // trailing blank.
                        string[] sklYZList = txtTJYZValue.Value.Split(',');
                        for (int j = 0; j < sklYZList.Length; j++)
                        {
                            if (!sklYZList[j].Trim().Equals(""))
                            {
                                bool exists = false;
                                // In CLYLZDDH mode the flag named exists becomes true when the
                                // lookup finds no stored row, which sends the item to the insert
                                // branch.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                                {
                                    SqlBuilder sqlExists = new SqlBuilder(db);
                                    sqlExists.Add("select 1 from XLXSJGBYZZ9 where XLXSJGBYZZ9_XLXHID = :pXLXHID and XLXSJGBYZZ9_XLGGID = :pXLGGID and XLXSJGBYZZ9_DYDJID =:pDYDJID  and XLXSJGBYZZ9_JGBID = :pJGBID and XLXSJGBYZZ9_YZID = :pYZID ");
                                    sqlExists.ParamByName("pXLXHID").Value = sXLXHID;
                                    sqlExists.ParamByName("pXLGGID").Value = sXLGGID.Equals("") ? " " : sXLGGID;
                                    sqlExists.ParamByName("pDYDJID").Value = sDYDJID;
                                    sqlExists.ParamByName("pJGBID").Value = sJGBID;
                                    sqlExists.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                    if (db.OpenDataSet(sqlExists).Tables[0].Rows.Count == 0)
                                        exists = true;
                                }
                                // YCLQDCXWSZ mode always inserts, because its rows are
                                // placeholders that are not stored yet.
                                if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim() == "True" || exists)//原差量清单查询
                                {
                                    sql1.Clear();
                                    sql1.Add("insert into XLXSJGBYZZ9(XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_XLXHID,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID,XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_WHR,XLXSJGBYZZ9_WHRID,XLXSJGBYZZ9_WHSJ)");
                                    sql1.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                    sql1.ParamByName("pJGBID").Value = sJGBID;
                                    sql1.ParamByName("pXLXHID").Value = sXLXHID;
                                    sql1.ParamByName("pXLGGID").Value = sXLGGID;
                                    sql1.ParamByName("pDYDJID").Value = sDYDJID;
                                    sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                    // StrToFloat falls back to 0 for an unparseable value; an item
                                    // with fewer than two '|' parts throws, which rolls back the
                                    // whole run.
                                    sql1.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sklYZList[j].Split('|')[1], 0);
                                    sql1.ParamByName("pWHR").Value = tSession.UserName;
                                    sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                    sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                    db.ExecSQL(sql1);
                                }
                                else
                                {
                                    // Part 2 picks the mode: e.g. stored 3 with "F1|2|N" becomes 2
                                    // through delete plus insert, and "F1|2|Y" becomes 5.
                                    // Accumulating when no row exists updates nothing.
                                    if (!sklYZList[j].Split('|')[2].Equals("Y"))
                                    {//覆盖
                                        //1、删除该型号规格电压等级的该表价项目
                                        sql1.Clear();
                                        sql1.Add("delete from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID=:pJGBID and XLXSJGBYZZ9_XLXHID=:pXLXHID and XLXSJGBYZZ9_XLGGID=:pXLGGID and XLXSJGBYZZ9_DYDJID=:pDYDJID ");
                                        sql1.Add("   and XLXSJGBYZZ9_YZID=:pYZID");
                                        sql1.ParamByName("pJGBID").Value = sJGBID;
                                        sql1.ParamByName("pXLXHID").Value = sXLXHID;
                                        sql1.ParamByName("pXLGGID").Value = sXLGGID;
                                        sql1.ParamByName("pDYDJID").Value = sDYDJID;
                                        //当前项目
                                        sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                        db.ExecSQL(sql1);

                                        //2、
                                        sql1.Clear();
                                        sql1.Add("insert into XLXSJGBYZZ9(XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_XLXHID,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID,XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_WHR,XLXSJGBYZZ9_WHRID,XLXSJGBYZZ9_WHSJ)");
                                        sql1.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                        sql1.ParamByName("pJGBID").Value = sJGBID;
                                        sql1.ParamByName("pXLXHID").Value = sXLXHID;
                                        sql1.ParamByName("pXLGGID").Value = sXLGGID;
                                        sql1.ParamByName("pDYDJID").Value = sDYDJID;
                                        sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                        sql1.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sklYZList[j].Split('|')[1], 0);
                                        sql1.ParamByName("pWHR").Value = tSession.UserName;
                                        sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                        sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                        db.ExecSQL(sql1);
                                    }
                                    else
                                    {//累加
                                        //1、
                                        sql1.Clear();
                                        sql1.Add("update XLXSJGBYZZ9 set XLXSJGBYZZ9_YZZ=XLXSJGBYZZ9_YZZ+:pYZZ,XLXSJGBYZZ9_WHR=:pWHR,XLXSJGBYZZ9_WHRID=:pWHRID,XLXSJGBYZZ9_WHSJ=:pWHSJ");
                                        sql1.Add(" where XLXSJGBYZZ9_JGBID=:pJGBID and XLXSJGBYZZ9_XLXHID=:pXLXHID and XLXSJGBYZZ9_XLGGID=:pXLGGID and XLXSJGBYZZ9_DYDJID=:pDYDJID ");
                                        sql1.Add("   and XLXSJGBYZZ9_YZID=:pYZID");
                                        sql1.ParamByName("pJGBID").Value = sJGBID;
                                        sql1.ParamByName("pXLXHID").Value = sXLXHID;
                                        sql1.ParamByName("pXLGGID").Value = sXLGGID;
                                        sql1.ParamByName("pDYDJID").Value = sDYDJID;
                                        //当前项目
                                        sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                        sql1.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sklYZList[j].Split('|')[1], 0);
                                        sql1.ParamByName("pWHR").Value = tSession.UserName;
                                        sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                        sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                        db.ExecSQL(sql1);
                                    }
                                }
                            }
                        }
                    }
                    // Commits only after every checked row and item succeeded; any exception rolls
                    // back all of them.
                    db.CommitTrans();
                    base.ShowMessage("设置完成！");
                }
                catch (Exception ex)
                {
                    // The exception text is shown before the rollback, and the refresh at the end
                    // still runs.
                    base.ShowMessage(ex.Message);
                    db.RollbackTrans();

                }
            }
            else
            {
                // No rows checked: each item applies to every combination the current query fields
                // cover, and the mode decides the statements.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql1 = new SqlBuilder(db);

                try
                {
                    db.BeginTrans();

                    string[] sklYZList = txtTJYZValue.Value.Split(',');
                    for (int j = 0; j < sklYZList.Length; j++)
                    {
                        if (!sklYZList[j].Trim().Equals(""))
                        {
                            // CLYLZDDH mode, step one: inserts a 0-valued row with blank XLGGID
                            // for each SQDH line that has no row for this factor, so the merge
                            // below has targets to update.
                            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                            {
                                sql1.Clear();
                                sql1.Add("insert into XLXSJGBYZZ9(XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_XLXHID,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID,XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_WHR,XLXSJGBYZZ9_WHRID,XLXSJGBYZZ9_WHSJ)");
                                sql1.Add(" select distinct :pJGBID ,XLXSBJYLZDMX_XLXHID,' ' as XLGGID ,XLXSBJYLZDMX_DYDJID,:pYZID, 0,:pWHR,:pWHRID,:pWHSJ ");
                                sql1.Add("  from XLXSBJYLZDMX ");
                                sql1.Add("  left join XLXSJGBYZZ9 on XLXSJGBYZZ9_XLXHID = XLXSBJYLZDMX_XLXHID ");
                                sql1.Add("   and XLXSJGBYZZ9_XLGGID = ' ' and XLXSJGBYZZ9_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ9_JGBID = :pJGBID  and XLXSJGBYZZ9_YZID= :pYZID");
                                sql1.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSJGBYZZ9_YZID,' ') = ' ' ");
                                sql1.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                sql1.ParamByName("pWHR").Value = tSession.UserName;
                                sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                sql1.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(sql1);

                                sql1.Clear();
                                // Step two: the merge has only a matched branch, so it updates and
                                // never inserts. Its source keeps rows whose XLXHID and exact
                                // DYDJID appear in the SQDH, narrowed by the XLXHID, DYDJID and
                                // CPMLID fields.
                                sql1.Add(" merge into");
                                sql1.Add(" XLXSJGBYZZ9 tar");
                                sql1.Add(" using(");
                                sql1.Add(" select distinct  XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID, XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ");
                                sql1.Add(" from XLXSJGBYZZ9 ");
                                sql1.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ9_XLXHID");
                                sql1.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBYZZ9_DYDJID");
                                sql1.Add(" where XLXSJGBYZZ9_JGBID = :pJGBID ");
                                sql1.Add(" and exists(");
                                sql1.Add(" select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ9_XLXHID");
                                sql1.Add(" and XLXSBJYLZDMX_DYDJID = XLXSJGBYZZ9_DYDJID)");
                                sql1.Add("and XLXSJGBYZZ9_YZID=:pYZID");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    sql1.Add(" and XLXSJGBYZZ9_XLXHID = :pXLXHID ");
                                    sql1.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    sql1.Add(" and XLXSJGBYZZ9_DYDJID = :pDYDJID ");
                                    sql1.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                // CPMLID "空" keeps combinations with no catalogue entry under
                                // either the exact or blank DYDJID; any other value accepts a
                                // match under either one.
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        sql1.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ9_DYDJID,' '))");
                                        sql1.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        sql1.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ9_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql1.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql1.Add("     )");
                                        sql1.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }
                                sql1.Add(" ) sor ");                            
                                sql1.Add(" on  (tar.XLXSJGBYZZ9_JGBID = :pJGBID");
                                sql1.Add(" and tar.XLXSJGBYZZ9_XLXHID = sor.XLXSJGBYZZ9_XLXHID");
                                sql1.Add(" and tar.XLXSJGBYZZ9_XLGGID = sor.XLXSJGBYZZ9_XLGGID");
                                sql1.Add(" and tar.XLXSJGBYZZ9_DYDJID = sor.XLXSJGBYZZ9_DYDJID");
                                sql1.Add("   and tar.XLXSJGBYZZ9_YZID = sor.XLXSJGBYZZ9_YZID )");
                                sql1.Add("   when matched then update set  ");
                                // Overwrite sets the value, while accumulate adds it; e.g. stored
                                // 1.5 plus "F1|0.5|Y" gives 2.0.
                                if (!sklYZList[j].Split('|')[2].Equals("Y"))
                                    sql1.Add(" tar.XLXSJGBYZZ9_YZZ =:pYZZ,");
                                else
                                    sql1.Add(" tar.XLXSJGBYZZ9_YZZ =tar.XLXSJGBYZZ9_YZZ +:pYZZ,");
                                sql1.Add(" tar.XLXSJGBYZZ9_WHR=:pWHR,tar.XLXSJGBYZZ9_WHRID=:pWHRID,tar.XLXSJGBYZZ9_WHSJ=:pWHSJ ");
                                sql1.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                sql1.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sklYZList[j].Split('|')[1], 0);
                                sql1.ParamByName("pWHR").Value = tSession.UserName;
                                sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                sql1.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(sql1);
                            }
                            else if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                            {
                                sql1.Clear();
                                //插入型号存量销售清单中存在的型号电压等级
                                sql1.Add("insert into XLXSJGBYZZ9(XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_XLXHID,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID,XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_WHR,XLXSJGBYZZ9_WHRID,XLXSJGBYZZ9_WHSJ)");
                                sql1.Add(" select :pJGBID ,XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_DYDJID ,:pYZID ,:pYZZ ,:pWHR,:pWHRID,:pWHSJ");
                                sql1.Add("   from XLXSCLQD ");
                                sql1.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                                sql1.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                                sql1.Add(" where not exists(select 1 from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID = :pJGBID and XLXSJGBYZZ9_YZID=:pYZID and XLXSJGBYZZ9_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSCLQD_XLGGID ");
                                sql1.Add("                     and  XLXSJGBYZZ9_DYDJID=XLXSCLQD_DYDJID)");
                                sql1.Add(" and not exists(select 1 from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID = :pJGBID and XLXSJGBYZZ9_YZID=:pYZID and XLXSJGBYZZ9_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ9_XLGGID=' ' ");
                                sql1.Add("                     and  XLXSJGBYZZ9_DYDJID=' ')");
                                sql1.Add(" and XLXSCLQD_WPID='ZZZZ'");
                                // XLXHID is an exact match here, unlike the grid's substring
                                // match.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    sql1.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
                                    sql1.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    sql1.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
                                    sql1.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        sql1.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' '))");
                                        sql1.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        sql1.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql1.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql1.Add("     )");
                                        sql1.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }
                                sql1.Add(" group by XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_DYDJID ");
                                sql1.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                sql1.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sklYZList[j].Split('|')[1], 0);
                                sql1.ParamByName("pWHR").Value = tSession.UserName;
                                sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                db.ExecSQL(sql1);
                            }
                            else
                            {
                                //插入相同型号规格电压等级的数据
                                sql1.Clear();
                                sql1.Add("insert into XLXSJGBYZZ9(XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_XLXHID,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID,XLXSJGBYZZ9_YZID,XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_WHR,XLXSJGBYZZ9_WHRID,XLXSJGBYZZ9_WHSJ)");
                                sql1.Add(" select distinct :pJGBID,a.XLXSJGBYZZ9_XLXHID, a.XLXSJGBYZZ9_XLGGID, a.XLXSJGBYZZ9_DYDJID, :pYZID,0,:pWHR,:pWHRID,:pWHSJ ");
                                sql1.Add(" from XLXSJGBYZZ9 a");
                                sql1.Add(" where a.XLXSJGBYZZ9_JGBID = :pJGBID ");
                                sql1.Add("   and a.XLXSJGBYZZ9_YZID<>:pYZID");
                                sql1.Add("   and not exists(select 1 from XLXSJGBYZZ9 b where b.XLXSJGBYZZ9_JGBID=:pJGBID and b.XLXSJGBYZZ9_XLXHID=a.XLXSJGBYZZ9_XLXHID and b.XLXSJGBYZZ9_XLGGID=a.XLXSJGBYZZ9_XLGGID and b.XLXSJGBYZZ9_DYDJID=a.XLXSJGBYZZ9_DYDJID and b.XLXSJGBYZZ9_YZID=:pYZID)");
                                sql1.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                sql1.ParamByName("pWHR").Value = tSession.UserName;
                                sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                db.ExecSQL(sql1);
                                //其他同型号电压等级有数据的表价项目
                                sql1.Clear();
                                // Step two: updates this factor's rows for the combinations picked
                                // by the XLXHID, DYDJID and CPMLID fields. The XLGGID query field
                                // is not applied, so every XLGGID passing the other filters is
                                // included.
                                sql1.Add("update XLXSJGBYZZ9 set ");
                                if (!sklYZList[j].Split('|')[2].Equals("Y"))
                                    sql1.Add(" XLXSJGBYZZ9_YZZ=:pYZZ,");
                                else
                                    sql1.Add(" XLXSJGBYZZ9_YZZ=XLXSJGBYZZ9_YZZ+:pYZZ,");
                                sql1.Add(" XLXSJGBYZZ9_WHR=:pWHR,XLXSJGBYZZ9_WHRID=:pWHRID,XLXSJGBYZZ9_WHSJ=:pWHSJ");                              
                                sql1.Add(" from");
                                sql1.Add(" (select  XLXSJGBYZZ9_XLXHID as XLXHID, XLXSJGBYZZ9_XLGGID as XLGGID, XLXSJGBYZZ9_DYDJID as DYDJID");
                                sql1.Add("    from XLXSJGBYZZ9");
                                sql1.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ9_XLXHID");
                                sql1.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBYZZ9_DYDJID");
                                sql1.Add(" where XLXSJGBYZZ9_JGBID = :pJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    sql1.Add(" and XLXSJGBYZZ9_XLXHID = :pXLXHID ");
                                    sql1.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    sql1.Add(" and XLXSJGBYZZ9_DYDJID = :pDYDJID ");
                                    sql1.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        sql1.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ9_DYDJID,' '))");
                                        sql1.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        sql1.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ9_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql1.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql1.Add("     )");
                                        sql1.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }
                                sql1.Add(" ) a");                            
                                sql1.Add(" where XLXSJGBYZZ9_JGBID = :pJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                                sql1.Add("   and XLXSJGBYZZ9_XLXHID=a.XLXHID and XLXSJGBYZZ9_XLGGID=a.XLGGID and  XLXSJGBYZZ9_DYDJID=a.DYDJID ");                        
                                sql1.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                sql1.ParamByName("pYZID").Value = sklYZList[j].Split('|')[0].Trim();
                                sql1.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sklYZList[j].Split('|')[1], 0);
                                sql1.ParamByName("pWHR").Value = tSession.UserName;
                                sql1.ParamByName("pWHRID").Value = tSession.UserId;
                                sql1.ParamByName("pWHSJ").Value = DateTime.Now;
                                db.ExecSQL(sql1);
                            }
                        }
                    }

                    db.CommitTrans();
                    base.ShowMessage("设置完成！");
                }
                catch (Exception ex)
                {
                    base.ShowMessage(ex.Message);
                    db.RollbackTrans();

                }

            }
            // Rebuilds and rebinds the grid whether the transaction committed or rolled back.
            moduleGV_PageIndexChanging(null, null);//复原

        }

        /// <summary>
        /// YCLQDCXWSZ rows open read-only with "Y". CLYLZDDH rows open for edit at their first
        /// stored factor, or read-only when nothing is stored yet. Plain rows open for edit at
        /// minYZID.
        /// </summary>
        protected void grdContentGrid_RowDoubleClick(Object sender, RowDoubleClickEventArgs e)
        {
            // Called before the mode fields are read, so the mode test uses the current query
            // fields.
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                OpenInfo(TPageCallAction.View, "Y");
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                string sCLFirstYZ = GetCLFirstYZ();
                if (!sCLFirstYZ.Equals(""))
                    OpenInfo(TPageCallAction.Edit, "N", sCLFirstYZ);
                else
                    OpenInfo(TPageCallAction.View, "Y");
            }
            else
                OpenInfo(TPageCallAction.Edit, "N");
        }

        /// <summary>
        /// Called from the client after the detail dialog changes data; refreshes through the
        /// paging path.
        /// </summary>
        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Opens the bulk dialog only when a JGBID is being shown. The dialog receives the client
        /// ids it needs to fill txtTJYZValue and click btnRefresh1, plus the checked row indexes
        /// and the TJYZID parameter.
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();            
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                // Cleared first so a cancelled dialog cannot make btnRefresh1 apply the previous
                // items again.
                txtTJYZValue.Value = "";
                TPageParams p = new TPageParams();
                p.UrlPath = "CLQDYZ_PLSZList.aspx";
                p.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                p.AddString("SelIndexs", grdContentGrid.CheckedRowIndexs);
                p.AddString("TJYZValueCID", txtTJYZValue.ClientID);
                p.AddString("btnRefresh1CID", btnRefresh1.ClientID);
                p.AddString("TJYS", "9");
                p.AddString("YZID", PageParam.GetRTrimString("TJYZID"));                                
                OpenDialog(p);
            }
        }

        /// <summary>
        /// Deletes every stored row the current query covers after a two-round confirm. The first
        /// click finds no answer, asks and returns; the next postback carries Y or N. The WHERE
        /// clause repeats GetSQL's filters against the stored table.
        /// </summary>
        protected void btnSCSC_Click(object sender, EventArgs e)
        {
            string Msg = "将删除所有当前查询结果记录，是否继续？";
            Confirm.Register("IsQD", Msg);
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
            
            // Requires a prior query, since the factor limit below comes from txtTJYZList.
            if (txtTJYZList.Value.Trim().Equals(""))
            {
                ShowMessage("请先查询调价表！");               
                return;
            }
            InitEntityByCondition();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            //删除表价明细表数据
            sql.Clear();
            sql.Add("delete from XLXSJGBYZZ9");
            sql.Add(" where 1=1 and  XLXSJGBYZZ9_JGBID = :pJGBID ");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sql.Add(" and XLXSJGBYZZ9_XLXHID like :pXLXHID ");
                    sql.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                }
            }           
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
            {
                sql.Add(" and XLXSJGBYZZ9_XLGGID like :pXLGGID ");
                sql.ParamByName("pXLGGID").Value = "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%";
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sql.Add(" and XLXSJGBYZZ9_DYDJID = :pDYDJID ");
                sql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
            }
            // Only factors of the current JGBID from the current list are deleted, as in the
            // single-row delete.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(GetTJYZListOfJGB(CurQueryEntity.FieldByName("JGBID").Value.Trim(), txtTJYZList.Value.Trim()));
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", sYZIDList));
            }        
            // The SQDH condition repeats GetSQL's rule that a blank stored DYDJID matches every
            // voltage line of the model.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                sql.Add(" and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ9_XLXHID "
                    + " and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ9_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ9_DYDJID end) ");
                sql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
            }
            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                // Resolves the catalogue as the grid does: AA's id, else BB's, kept only if it
                // exists in XLXSCPML, else ' '. E.g. no AA and BB 'C1' present in XLXSCPML gives
                // 'C1'; if 'C1' is missing there, the row counts as "空".
                string sCPMLExpr = " isnull((select max(XLXSCPML_CPMLID) from XLXSCPML where XLXSCPML_CPMLID = isnull("
                    + "(select max(AA.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML AA where AA.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ9_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(XLXSJGBYZZ9_DYDJID, ' ')),"
                    + "(select max(BB.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML BB where BB.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ9_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '))),' ') ";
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
            // Runs as one statement with no explicit transaction, then refreshes the grid.
            db.ExecSQL(sql);
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// After the same two-round confirm, asks the opening page to click the button whose client
        /// id arrived as btnRefreshTBCID, then closes this dialog. The sync and recalculation named
        /// in the message run in that page's handler.
        /// </summary>
        protected void btnTBZJGB_Click(object sender, EventArgs e)
        {
            string Msg = "当前数据将同步至价格表【" + PageParam.GetRTrimString("XLJGBMC") + "】的" + PageParam.GetRTrimString("XLJGBTJYZMC") + "中，并重算表价，是否继续？";
            Confirm.Register("IsQD", Msg);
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
           
            DialogOperationScript dos = new DialogOperationScript(this);
            dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshTBCID"));
            dos.CloseSelf();
            dos.Execute();
        }
    }
}

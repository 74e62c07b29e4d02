/*
 * Lists the stored values of XLXSJGBYZZ8 for one price table (JGBID), pivoted so that each factor
 * becomes a numeric column on every XLXHID/XLGGID/XLBZID/DYDJID combination, and offers batch
 * setting, imports and syncs on those rows. Every query goes through GetSQL. GetSQL first calls
 * InitGridView, which loads the factor rows into dsTJYS8, adds one grid column per factor and
 * refills the hidden factor list; it then builds the pivot statement and binds its parameters on
 * the shared entity. The hidden fields carry state across postbacks and into dialogs. When the
 * page is opened with SQDH, rows come from XLXSBJYLZDMX detail lines left-joined to the stored
 * values. The handlers that write through their own SQL run in one DBERP transaction and call
 * XLBJDUtils.SyncSpecHistoryByGroupYzz8 before committing; on an exception they show its message
 * and roll back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Declaration;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.TableCache.Declaration;
using BraraRia.N_WORKFLOW.BaseInfo;
using BraraRia.N_CONTROL;
using System.Text;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The query and paging overrides below set entity.EntityTable.QuerySelSql from GetSQL before
    /// they call their base handler, so the statement matches the current query fields and the
    /// current factor list.
    /// </summary>
    public class TZYZJJ8List : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected Table CustomButton;
        /// <summary>
        /// The client IDs of btnRefresh1 and btnRefresh2 are handed to the batch and import
        /// dialogs; btnRefresh1_Click applies whatever is in txtTJYZValue when it runs.
        /// </summary>
        protected gtButton btnRefresh1;
        protected gtButton btnRefresh2;
        protected gtToolButton BatchSetButton;
        protected gtToolButton BatchSetOtherButton;
        protected gtToolButton ImportButton;
        /// <summary>
        /// setBtnVisibled recomputes the visibility of SyncPriceTableButton and btnTBSJ on the
        /// first load and after every query.
        /// </summary>
        protected gtToolButton SyncPriceTableButton;
        protected gtToolButton btnTBSJ;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Holds the ID of the first factor row InitGridView read, or empty when the price table
        /// has no matching factors; btnDRCLQD_Click refuses to import while it is empty.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds every factor as ID|header entries joined by commas, e.g. F1|A(元),F2|B(%); it is
        /// rebuilt on each GetSQL call and passed on to the edit form, the row links and the delete
        /// filter.
        /// </summary>
        protected HiddenField txtTJYZList;
        /// <summary>
        /// Its client ID is handed to the batch dialog; btnRefresh1_Click reads it as
        /// comma-separated ID|value|flag entries, where flag Y means add to the stored value and
        /// any other flag means replace it.
        /// </summary>
        protected HiddenField txtTJYZValue;

        /// <summary>
        /// Edit entity shared by the grid query, the delete statement and every named parameter
        /// that GetSQL, BeforeDelete and AddEntityParams put into entity.Param.
        /// </summary>
        private SpecPriceAdjustEntity entity = new SpecPriceAdjustEntity();
        /// <summary>
        /// Query-condition entity; its JGBID field decides which price table every query, import
        /// and sync works on, and an empty JGBID makes GetSQL return no rows.
        /// </summary>
        private WeightSurchargeQueryModel qryEntity = new WeightSurchargeQueryModel();
        /// <summary>
        /// Factor rows loaded by InitGridView; GetSQL reads column 0 of each row to emit one
        /// TZYZ_&lt;ID&gt; pivot column, so InitGridView must run before those loops in the same
        /// request.
        /// </summary>
        private DataSet dsTJYS8 = new DataSet();

        /// <summary>
        /// Runs on every request: the base wiring, the data keys and the column hiding repeat each
        /// time, while the query defaults and the initial query happen only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            //如果模块编码，模块名称，报表格式如果不一样，请自行修改。
            UMID = 100860096;
            UMName = "按材料重量每吨加价调表价";

            CurMaster = Master;                     // 当前主窗体(必须)     
            ModuleGV = ContentGrid;                 // 当前已创建好的列表对象(必须)
            CurEntity = entity;                     // 编辑实体(必须)
            CurQueryEntity = qryEntity;             // 查询实体
            sURLTarget = "TZYZJJ8Info.aspx";        // 模块配置的编辑界面  ---当前页面跳转到的目标页面
            sQueryURLTarget = "TZYZJJ8Query.aspx";  // 模块配置的查询界面(模块自动配置的查询页面的名称)---当前页面跳转到的目标页面
            PageHeight = 600;
            PageWidth = 750;

            // The first five keys identify one pivoted row, and minYZID supplies a factor ID for
            // the edit form; BeforeDelete, RowDataBound, OpenInfo, GetCLFirstYZ and
            // btnRefresh1_Click read these names, so they must match the aliases GetSQL selects.
            this.DataKeyNames = new string[] { "XLXSJGBYZZ8_JGBID", "XLXSJGBYZZ8_XLXHID", "XLXSJGBYZZ8_XLGGID", "XLXSJGBYZZ8_XLBZID", "XLXSJGBYZZ8_DYDJID","minYZID" };

            // GetSQL selects :pJGBID as this column, so every row shows the same value and the
            // column is hidden.
            ContentGrid.FindColumnByFieldName("XLXSJGBYZZ8_JGBID").Visible = false;
            
            if (!IsPostBack)
            {
                // A JGBID page parameter wins over the default; GetDefaultJGBID returns the
                // smallest matching price table ID, or empty when none exists.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();

                // Turns on exact matching of XLXHID, so GetSQL and btnRefresh1_Click compare with
                // = or IN instead of LIKE.
                CurQueryEntity.FieldByName("XLXHIDJQPP").Value = "True";
                // Pre-fills the XLXHID filter from the page parameter so the first query is
                // limited to it.
                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                    qryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
            }
            
            CanDeleteCheckedRows = true;

            InitPage();
            InitControl();

            // On first load the query runs at once when a JGBID was passed or IsDefaultExecute is
            // set; otherwise the grid stays empty, and new and copy only raise an alert until the
            // user queries.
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
                        // Even without a query, the sync buttons are set to match the JGBID chosen
                        // above.
                        setBtnVisibled(qryEntity.FieldByName("JGBID").Value.Trim());

                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        /// <summary>
        /// GetSQL must run before the base query, because it fills QuerySelSql, the entity
        /// parameters and the dynamic factor columns the bound data needs.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);

            // Binds the grid from the entity; the TZYZ_ columns that InitGridView added during
            // GetSQL display the pivoted factor values.
            entity.GridDataBind(ContentGrid, tSession);

            // With no price table chosen, new and copy only raise an alert; with one, they open
            // the card form in INSERT or COPY mode and return false so the click does not post
            // back.
            if (qryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            setBtnVisibled(qryEntity.FieldByName("JGBID").Value.Trim());
            
            //设置页面初始化参数
            TPageParams InitParams = new TPageParams();

            // Passes the queried JGBID and the factor list that InitGridView rebuilt during
            // GetSQL, so the edit form opens with the same factor set the grid shows.
            InitParams.AddString("XLXSJGBYZZ8_JGBID", qryEntity.FieldByName("JGBID").Value.Trim());
            InitParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            InitParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());// 用于传递调价因子列表到添加修改界面中 
            // XLXHID is forwarded only when the page was opened with that parameter, not when the
            // user typed it into the query.
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                InitParams.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());

            //将数据设置到编辑界面参数中
            SetNewFormParam(InitParams);
        }


        /// <summary>
        /// Builds a delete that removes, for the selected row's five key values, every stored
        /// factor row whose YZID is in the current factor list. Example: with F1 and F2 listed, the
        /// clause is XLXSJGBYZZ8_YZID in (:pDelYZID0,:pDelYZID1). With an empty list GetWhereIn
        /// yields 1&lt;&gt;1 and nothing is deleted.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Reads the same hidden list the grid columns were built from, so the delete covers
            // the factors currently displayed.
            string strFirstYZ_IDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());    
            string[] arrFirstYZID = SplitIDList(strFirstYZ_IDList);

            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID=:XLXSJGBYZZ8_JGBID"
                + " and XLXSJGBYZZ8_XLXHID =:XLXSJGBYZZ8_XLXHID and XLXSJGBYZZ8_XLGGID =:XLXSJGBYZZ8_XLGGID"
                + " and XLXSJGBYZZ8_XLBZID=:XLXSJGBYZZ8_XLBZID and XLXSJGBYZZ8_DYDJID=:XLXSJGBYZZ8_DYDJID"
                + " and " + GetWhereIn("XLXSJGBYZZ8_YZID", arrFirstYZID, "pDelYZID");
            // These parameter names must match the placeholders GetWhereIn wrote: the same prefix,
            // with indexes 0 to n-1 in array order.
            AddEntityParams("pDelYZID", arrFirstYZID);

            // The key values come from SelectedDataKey, so a row must be selected before this
            // runs.
            entity.Param.Add("XLXSJGBYZZ8_JGBID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ8_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ8_XLXHID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ8_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ8_XLGGID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ8_XLGGID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ8_XLBZID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ8_XLBZID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ8_DYDJID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ8_DYDJID"].ToString());

            // The base handler runs only after the statement and all its parameters are in place.
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Re-queries only when the base delete succeeded; the grid is rebound with a fresh GetSQL
        /// statement and the selection is cleared so no deleted row stays selected.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            bool Result = base.Master_AfterDeleteAction(sender, e);

            if (!Result)
                return false;

            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);

            ContentGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// Rebuilds the statement and clears the selection before the base handler pages the grid;
        /// several handlers call this with null arguments to re-run the query after writing data.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// For every data row, this loads LinkPageParam with that row's keys, its minYZID as the
        /// factor ID and the factor list before the base handler runs; header and footer rows skip
        /// this step.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBYZZ8_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ8_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ8_XLXHID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ8_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ8_XLGGID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ8_XLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ8_XLBZID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ8_XLBZID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ8_DYDJID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ8_DYDJID"].ToString());
                LinkPageParam.AddString("XLXSJGBYZZ8_YZID", ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            }


            base.moduleGV_RowDataBound(sender, e);
       }


        /// <summary>
        /// With SQDH present, the Right* flags are cleared once on first load, the five standard
        /// buttons are disabled on every request, and import and batch set are hidden. Without
        /// SQDH, only BatchSetOtherButton is hidden.
        /// </summary>
        private void InitControl()
        {
            if (PageParam.ContainsKey("SQDH"))
            {
                if (!IsPostBack)
                {
                    Master.RightNewBtn = false;
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }

                Master.StandardNewButton.Enabled = false;
                Master.StandardCopyButton.Enabled = false;
                Master.StandardEditButton.Enabled = false;
                Master.StandardDeleteButton.Enabled = false;
                Master.StandardViewButton.Enabled = false;

                ImportButton.Visible = false;
                BatchSetButton.Visible = false;
            }
            else
            {
                BatchSetOtherButton.Visible = false;
            }
        }


        /// <summary>
        /// True only for a single TJYZID (non-empty, no comma) outside an SQDH request; GetSQL and
        /// InitGridView both call it, so the WHR/WHSJ columns appear in the statement and in the
        /// grid together. Example: F1 gives true; F1,F2 or an empty value gives false.
        /// </summary>
        private bool XSWHR()
        {
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",") && string.IsNullOrEmpty(PageParam.GetRTrimString("SQDH")))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Converts the module code, then requires both that the module is active and that the
        /// current user has the Open right on it.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int UMID = CMISproConvert.StrToInt(sUMID);
            UserRight UserRight = OpRightUtils.GetUserRight(tSession.UserId, UMID);

            return DSActiveModule.IsActiveModule(UMID) && UserRight.Open;
        }

        /// <summary>
        /// Turns a comma list into trimmed entries, with null treated as empty. Empty pieces are
        /// dropped before trimming, so a blank piece survives as an empty string: " a, ,b" gives a,
        /// an empty entry and b, while "a,,b" gives a and b.
        /// </summary>
        private static string[] SplitIDList(string sValues)
        {
            string[] values = (sValues ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < values.Length; i++)
                values[i] = values[i].Trim();
            return values;
        }

        /// <summary>
        /// Writes an IN clause with one numbered placeholder per value, e.g. (F, [x,y], p) gives "
        /// F in (:p0,:p1) "; an empty array gives " 1&lt;&gt;1 ", which matches nothing instead of
        /// leaving an empty IN list. The values never enter the text, so the caller must bind
        /// prefix plus index itself.
        /// </summary>
        private static string GetWhereIn(string sField, string[] values, string sParamPrefix)
        {
            if (values.Length == 0)
                return " 1<>1 ";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                    sb.Append(",");
                sb.Append(":").Append(sParamPrefix).Append(i);
            }
            return " " + sField + " in (" + sb.ToString() + ") ";
        }

        /// <summary>
        /// Binds the values that GetWhereIn numbered, on the shared entity; call it with the same
        /// prefix and the same array.
        /// </summary>
        private void AddEntityParams(string sParamPrefix, string[] values)
        {
            for (int i = 0; i < values.Length; i++)
                entity.Param.Add(sParamPrefix + i, values[i]);
        }

        /// <summary>
        /// Builds a three-level pivot. The innermost level picks distinct stored rows, or with SQDH
        /// detail lines left-joined to stored rows, and applies all filters. The middle level
        /// groups by the four key columns, keeps the smallest YZID as minYZID and sums YZZ into one
        /// TZYZ_&lt;ID&gt; column per factor. The outer level adds the XLBZ label and orders by the
        /// keys.
        /// </summary>
        private string GetSQL()
        {
            InitEntityByCondition();

            //初始化ContentGrid列
            InitGridView();

            // InitGridView has just refreshed txtTJYZList and dsTJYS8, so the factor IDs read here
            // and the pivot columns below come from the same factor rows.
            string strTJYZList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            string[] arrTJYZID = SplitIDList(strTJYZList);

            StringBuilder SQL = new StringBuilder();
            // JGBID comes from the parameter rather than a column, so every row shows the queried
            // table; XLBZ is shown as ID|type name.
            SQL.AppendLine("select :pJGBID as XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,RTRIM(XLXSJGBYZZ8_XLBZID)|| '|' || XLBZ_XLBZLXMC as XLBZ,XLXSJGBYZZ8_DYDJID");
            SQL.AppendLine(" ,minYZID");
            // When WHR/WHSJ are not shown, blank constants keep both column names in the result
            // anyway.
            if (XSWHR())
            {
                SQL.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
                SQL.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }
            // Emits one output column per factor row, in the order InitGridView loaded them,
            // matching the grid columns it added.
            for (int i = 0; i < dsTJYS8.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(String.Format(",TZYZ_{0}",dsTJYS8.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from ");
            SQL.AppendLine(" ( ");
            // minYZID is the smallest factor ID stored for the key; row links, OpenInfo and the
            // delete key use it.
            SQL.AppendLine(" select XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID,min(XLXSJGBYZZ8_YZID) as minYZID ");
            if (XSWHR())
            {
                SQL.AppendLine(" ,WHR,WHSJ ");
            }
            for (int i = 0; i < dsTJYS8.Tables[0].Rows.Count; i++)
            {
                // Pivot step: each factor's value lands in its own column, and other factors
                // contribute 0. Example: rows (K,F1,3) and (K,F2,5) give one row K with TZYZ_F1=3,
                // TZYZ_F2=5 and minYZID=F1. The factor IDs are written into the text as literals,
                // not as parameters.
                SQL.AppendLine(String.Format(",sum(CASE XLXSJGBYZZ8_YZID WHEN '{0}' THEN XLXSJGBYZZ8_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS8.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from ");
            SQL.AppendLine(" (");
            // distinct drops fully identical rows before summing, so a duplicated stored value is
            // not counted twice.
            SQL.AppendLine("   select distinct XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ");
            if (XSWHR())
            {
                SQL.AppendLine(" ,XLXSJGBYZZ8_WHR as WHR,XLXSJGBYZZ8_WHSJ as WHSJ ");
            }
           
            //需受理单明细
            if (PageParam.ContainsKey("SQDH"))
            {
                // The detail lines of the SQDH request drive the rows. The left join keeps every
                // line even without stored values; such a line gets YZZ 0 and the fixed YZID
                // 'JZ08'.
                SQL.AppendLine(" from ( ");
                SQL.AppendLine(" select :pJGBID as XLXSJGBYZZ8_JGBID,XLXSBJYLZDMX_XLXHID as XLXSJGBYZZ8_XLXHID, ");
                SQL.AppendLine(" XLXSBJYLZDMX_XLGGID as XLXSJGBYZZ8_XLGGID,XLXSBJYLZDMX_XLBZID as XLXSJGBYZZ8_XLBZID,XLXSBJYLZDMX_DYDJID as XLXSJGBYZZ8_DYDJID, ");
                SQL.AppendLine(" case when isnull(XLXSJGBYZZ8_YZID,' ') = ' ' then  'JZ08' else  XLXSJGBYZZ8_YZID end as XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ");
                SQL.AppendLine(" from (  select distinct ");
                SQL.AppendLine(" XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_YZID,isnull(XLXSJGBYZZ8_YZZ,0) as XLXSJGBYZZ8_YZZ ");
                SQL.AppendLine(" from XLXSBJYLZDMX ");
                SQL.AppendLine(" left join XLXSJGBYZZ8 on XLXSJGBYZZ8_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ8_XLGGID = XLXSBJYLZDMX_XLGGID ");
                SQL.AppendLine(" and XLXSJGBYZZ8_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ8_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ8_JGBID = :pJGBID ");

                // The factor filter goes into the join condition, not the WHERE clause, so lines
                // without matching factors are still kept. Its prefix pLJYZID differs from pTJYZID
                // below because the same IDs are bound twice in one statement.
                if (!String.IsNullOrEmpty(strTJYZList))
                {
                    SQL.AppendLine(" and " + GetWhereIn("XLXSJGBYZZ8_YZID", arrTJYZID, "pLJYZID"));
                    AddEntityParams("pLJYZID", arrTJYZID);
                }

                SQL.AppendLine(" where XLXSBJYLZDMX_SQDH = :pSQDH ");
                SQL.AppendLine("  ) ab ) YZZ1");

                entity.Param.Add("pSQDH", PageParam.GetRTrimString("SQDH"));
            }
            else
                SQL.AppendLine("    from XLXSJGBYZZ8 YZZ1");

            // With no price table, 1<>1 keeps the statement valid while returning no rows.
            if (string.IsNullOrEmpty(qryEntity.FieldByName("JGBID").Value.Trim()))
            {
                SQL.AppendLine(" where 1<>1 ");
            }
            else
            {
                SQL.AppendLine(" where YZZ1.XLXSJGBYZZ8_JGBID = :pJGBID ");
            }
            // With exact matching off, XLXHID is a substring LIKE search, e.g. AB matches XAB1;
            // with it on, two or more comma-separated IDs become an IN list and a single one an
            // equality.
            if (!qryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!String.IsNullOrEmpty(qryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    SQL.AppendLine(" and YZZ1.XLXSJGBYZZ8_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + qryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                String sXLXHID = qryEntity.FieldByName("XLXHID").Value.Trim();//不为空查询相同型号，或记录型号
                if (!String.IsNullOrEmpty(sXLXHID))
                {
                    string[] ss = sXLXHID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // Example: "A, B" gives IN (:pXLXHIDL0,:pXLXHIDL1) bound to A and B, while "A"
                    // gives = :pXLXHID bound to A.
                    if (ss.Length >= 2)
                    {
                        string[] arrXLXHID = SplitIDList(sXLXHID);
                        SQL.AppendLine(" and " + GetWhereIn("YZZ1.XLXSJGBYZZ8_XLXHID", arrXLXHID, "pXLXHIDL"));
                        AddEntityParams("pXLXHIDL", arrXLXHID);
                    }
                    else
                    {
                        SQL.AppendLine(" and YZZ1.XLXSJGBYZZ8_XLXHID = :pXLXHID ");
                        entity.Param.Add("pXLXHID", sXLXHID);
                    }
                }
            }
            // DYDJID is always treated as a list, so a single value becomes IN (:pDYDJIDL0).
            if (!String.IsNullOrEmpty(qryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                string[] arrDYDJID = SplitIDList(qryEntity.FieldByName("DYDJID").Value.Trim());
                SQL.AppendLine(" and " + GetWhereIn("YZZ1.XLXSJGBYZZ8_DYDJID", arrDYDJID, "pDYDJIDL"));
                AddEntityParams("pDYDJIDL", arrDYDJID);
            }
            // XLGG is matched with LIKE against XLGGID, while XLBZID needs an exact match.
            if (!String.IsNullOrEmpty(qryEntity.FieldByName("XLGG").Value.Trim()))
            {
                SQL.AppendLine(" and YZZ1.XLXSJGBYZZ8_XLGGID like :pXLGGID ");
                entity.Param.Add("pXLGGID", "%" + qryEntity.FieldByName("XLGG").Value.Trim() + "%");
            }
            if (!String.IsNullOrEmpty(qryEntity.FieldByName("XLBZID").Value.Trim()))
            {
                SQL.AppendLine(" and YZZ1.XLXSJGBYZZ8_XLBZID = :pXLBZID ");
                entity.Param.Add("pXLBZID",qryEntity.FieldByName("XLBZID").Value.Trim());
            }
            // Limits the summed rows to the factors that the grid has columns for.
            if (!String.IsNullOrEmpty(strTJYZList))
            {
                SQL.AppendLine(" and " + GetWhereIn("YZZ1.XLXSJGBYZZ8_YZID", arrTJYZID, "pTJYZID"));
                AddEntityParams("pTJYZID", arrTJYZID);
            }

            SQL.AppendLine("   ) tmp");
            SQL.AppendLine(" group by XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID");
            if (XSWHR())
            {
                SQL.AppendLine(" , WHR, WHSJ ");
            }
            SQL.AppendLine(" ) a ");
            SQL.AppendLine(" left join XLBZ on XLBZ_XLBZID=XLXSJGBYZZ8_XLBZID ");
            SQL.AppendLine(" where 1=1 ");
            SQL.AppendLine(" order by XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID");

            // pJGBID is bound last, but it serves every :pJGBID placeholder above: in the outer
            // select, in the SQDH join and in the filter.
            entity.Param.Add("pJGBID", qryEntity.FieldByName("JGBID").Value.Trim());

            return SQL.ToString();
        }

        /// <summary>
        /// 初始化列表显示控件
        /// </summary>
        private void InitGridView()
        {
            // Reads the factor rows of the queried price table with the fixed MXBH and TJYS
            // values, optionally limited to the TJYZID page parameter, ordered by YZID and then
            // XSXH.
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Clear();
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='8' ");
            SQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            // TJYZID may list several IDs; each one is bound as pTJYZID0..n-1 to match
            // GetWhereIn's placeholders.
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                string[] arrTJYZID = SplitIDList(PageParam.GetRTrimString("TJYZID").Trim());
                SQL.Add(" and " + GetWhereIn("XLXSTZYZ_YZID", arrTJYZID, "pTJYZID"));
                for (int j = 0; j < arrTJYZID.Length; j++)
                    SQL.ParamByName("pTJYZID" + j).Value = arrTJYZID[j];
            }
            SQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            SQL.ParamByName("pJGBID").Value = qryEntity.FieldByName("JGBID").Value.Trim();
            DataSet _DataSet = DataBase.OpenDataSet(SQL);

            // Kept for GetSQL, which emits one pivot column per row of this table.
            dsTJYS8 = _DataSet;

            // Both hidden fields are cleared and rebuilt on each call, so they describe only the
            // rows just read.
            txtTJYZList.Value = "";
            txtFirstYZID.Value = "";
            for (int i = 0; i < _DataSet.Tables[0].Rows.Count; i++)
            {
                // The first row in query order becomes txtFirstYZID.
                if (i == 0)
                    txtFirstYZID.Value = _DataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                // Unit and precision follow JJFS: JJ gives 5 decimals and the (元) suffix, JD or KD
                // give 2 decimals and (%), and any other value gives 2 decimals and no suffix.
                // Example: F1 named A with JJ becomes column TZYZ_F1 headed A(元) and the list
                // entry F1|A(元).
                string JJFSDW = "";
                int NumberDecimalPlace = 2;
                if (_DataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    NumberDecimalPlace = 5;
                    JJFSDW = "(元)";
                }
                else if (_DataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || _DataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    JJFSDW = "(%)";
                }

                // The column field name TZYZ_<ID> must equal the alias GetSQL gives the pivot
                // column.
                AddColumn("TZYZ_" + _DataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), _DataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + JJFSDW, NumberDecimalPlace, 80);
                txtTJYZList.Value = txtTJYZList.Value + _DataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + _DataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + JJFSDW + ",";
            }
            // Drops the trailing comma, so an empty factor set leaves an empty string.
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');

            // The maintainer columns appear only under the same XSWHR condition that GetSQL uses
            // to select real WHR/WHSJ values.
            if (XSWHR())
            {
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
            }
        }

        /// <summary>
        /// 获取型钢调价表表头默认基价表
        /// </summary>
        /// <returns></returns>
        private string GetDefaultJGBID()
        {
            // Picks the smallest XLXSJGB_JGBID with the fixed MXBH and TJYS values, or an empty
            // string when none exists; an empty result later makes GetSQL return no rows.
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);

            SQL.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='8' order by XLXSJGB_JGBID");
            DataSet DataSet = DataBase.OpenDataSet(SQL);
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                return DataSet.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// 获取调价因子名称
        /// </summary>
        /// <param name="sTJYZID"></param>
        /// <param name="sMXBH"></param>
        /// <returns></returns>
        public static string GetTJYZMC(string sTJYZID, string sMXBH)
        {
            // Looks up a factor's name by MXBH and ID; returns the name from the first row
            // returned, or an empty string when no row matches.
            string sYZID = "";
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);

            SQL.Clear();
            SQL.Add(" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = :pMXBH and XLXSTZYZ_YZID = :pYZID ");
            SQL.ParamByName("pMXBH").Value = sMXBH;
            SQL.ParamByName("pYZID").Value = sTJYZID;
            DataSet _DataSet = DataBase.OpenDataSet(SQL);
            if (_DataSet.Tables[0].Rows.Count > 0)
            {
                sYZID = _DataSet.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }

            return sYZID;
        }

        /// <summary>
        /// The sync button appears only when the page was opened with a target price table
        /// (XLJGBID) and the queried table is the one passed in JGBID. 同步数据 (btnTBSJ) appears
        /// only when the page was opened for a single factor (TJYZID, no comma), outside a request
        /// (no SQDH), and the user may open the kind-A quotation factor module it writes into.
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {
            // Called on first load and after every query with the trimmed query JGBID, so both
            // buttons follow the table currently queried.
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("XLJGBID")) && PageParam.GetRTrimString("JGBID").Equals(sJGBID))
                SyncPriceTableButton.Visible = true;
            else
                SyncPriceTableButton.Visible = false;

            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")) && !PageParam.GetRTrimString("TJYZID").Contains(",")
                && !PageParam.ContainsKey("SQDH") && CheckModule("100860041"))
                btnTBSJ.Visible = true;
            else
                btnTBSJ.Visible = false;
        }

        /// <summary>
        /// Opens the info form for the selected row, so ContentGrid.SelectedIndex must point at a
        /// row; Add also passes CLYLZDSZ=Y, and BJDID is forwarded only when the page received it.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            TPageParams tpParams = new TPageParams();
            tpParams.UrlPath = "TZYZJJ8Info.aspx";
            tpParams.AddString("XLXSJGBYZZ8_JGBID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_JGBID"].ToString().Trim());
            tpParams.AddString("XLXSJGBYZZ8_XLXHID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_XLXHID"].ToString().Trim());
            tpParams.AddString("XLXSJGBYZZ8_XLGGID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_XLGGID"].ToString().Trim());
            tpParams.AddString("XLXSJGBYZZ8_XLBZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_XLBZID"].ToString().Trim());
            tpParams.AddString("XLXSJGBYZZ8_DYDJID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_DYDJID"].ToString());
            tpParams.AddString("XLXSJGBYZZ8_YZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            tpParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            if (PageParam.ContainsKey("BJDID"))
                tpParams.AddString("BJDID", this.PageParam.GetRTrimString("BJDID"));

            if (tpCallAction == TPageCallAction.Add)
            {
                tpParams.AddString("CLYLZDSZ", "Y");
            }

            tpParams.CallAction = tpCallAction;

            OpenDialog(tpParams);
        }

        /// <summary>
        /// Returns the first stored factor ID for the selected row's keys among the listed factors,
        /// or an empty string when there is none; an empty factor list yields 1&lt;&gt;1 and so an
        /// empty result.
        /// </summary>
        private string GetCLFirstYZ()
        {
            string sJGBID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_JGBID"].ToString().Trim();
            string sXLXHID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_XLXHID"].ToString().Trim();
            string sXLGGID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_XLGGID"].ToString().Trim();
            string sXLBZID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_XLBZID"].ToString().Trim();
            string sDYDJID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ8_DYDJID"].ToString().Trim();
            String strTJYZList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            string[] arrTJYZID = SplitIDList(strTJYZList);

            string sql = @"select XLXSJGBYZZ8_YZID from XLXSJGBYZZ8 where XLXSJGBYZZ8_XLXHID = :pXLXHID and XLXSJGBYZZ8_XLGGID = :pXLGGID
                                            and XLXSJGBYZZ8_XLBZID = :pXLBZID and XLXSJGBYZZ8_DYDJID =:pDYDJID  and XLXSJGBYZZ8_JGBID = :pJGBID  and" + GetWhereIn("XLXSJGBYZZ8_YZID", arrTJYZID, "pTJYZID");

            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Add(sql);
            for (int i = 0; i < arrTJYZID.Length; i++)
                SQL.ParamByName("pTJYZID" + i).Value = arrTJYZID[i];
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pXLGGID").Value = sXLGGID;
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            SQL.ParamByName("pJGBID").Value = sJGBID;

            DataSet DataSet = DataBase.OpenDataSet(SQL);

            if (DataSet.Tables[0].Rows.Count > 0)
            {
                return DataSet.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        #region ======================================================界面事件
        /// <summary>
        /// Under SQDH a row may come from a detail line with no stored factor rows, so the form
        /// opens in Edit only when GetCLFirstYZ finds one and in Add otherwise; without SQDH the
        /// row opens in View.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (PageParam.ContainsKey("SQDH"))
            {
                string sYZID = GetCLFirstYZ();
                if (!sYZID.Equals(""))
                    OpenInfo(TPageCallAction.Edit);
                else
                    OpenInfo(TPageCallAction.Add);
            }
            else
                OpenInfo(TPageCallAction.View);
        }

        /// <summary>
        /// Re-runs the grid query through moduleGV_PageIndexChanging.
        /// </summary>
        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Requires a queried price table, then opens the batch dialog with the checked row
        /// indexes, the client IDs of txtTJYZValue and btnRefresh1, and the TJYZID page parameter
        /// as YZID. txtTJYZValue is cleared first so that values left from an earlier batch are not
        /// applied again.
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            if (qryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            txtTJYZValue.Value = "";
            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = "TZYZJJ8_PLSZList.aspx";
            PageParams.AddString("JGBID", qryEntity.FieldByName("JGBID").Value.Trim());
            PageParams.AddString("SelIndexs", ContentGrid.CheckedRowIndexs);
            PageParams.AddString("TJYZValueCID", this.txtTJYZValue.ClientID);
            PageParams.AddString("btnRefresh1CID", this.btnRefresh1.ClientID);
            PageParams.AddString("TJYS", "8");
            PageParams.AddString("YZID", PageParam.GetRTrimString("TJYZID"));
            OpenDialog(PageParams);
        }

        /// <summary>
        /// Opens the import dialog for the queried price table; the refresh button it receives
        /// under the key btnRefresh1CID is btnRefresh2.
        /// </summary>
        protected void btnDRWJ_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            if (qryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = "TZYZJJ8_DRJGB.aspx";
            PageParams.AddString("JGBID", qryEntity.FieldByName("JGBID").Value.Trim());
            PageParams.AddString("btnRefresh1CID", this.btnRefresh2.ClientID);
            OpenDialog(PageParams);
        }

        /// <summary>
        /// Menu item 1 runs btnTBYZZ_Click; any other item does nothing.
        /// </summary>
        protected void btnPLSZ_MenuItemClick(object sender, string ItemIndex)
        {
            switch (ItemIndex)
            {
                case "1":
                    btnTBYZZ_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Only the DRCLQD item is handled, and it runs btnDRCLQD_Click.
        /// </summary>
        protected void btnDRWJ_MenuItemClick(object sender, string ItemIndex)
        {
            switch (ItemIndex)
            {
                case "DRCLQD":
                    btnDRCLQD_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// For each listed factor, inserts a zero-valued row for every XLXSCLQD line whose WPID is
        /// 'ZZZZ' and which has no row yet for this JGBID, factor and key; existing values are left
        /// untouched. Example: factors F1 and F2 with three lines, one already holding F1, give
        /// five inserts.
        /// </summary>
        protected void btnDRCLQD_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            if (qryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            // An empty txtFirstYZID means InitGridView found no factors; passing this check
            // therefore also means txtTJYZList below is not empty.
            if (txtFirstYZID.Value.Trim().Equals(""))
            {
                ShowMessage("没有适用的调价因子！");
                return;
            }

            // Two-step confirmation: with no answer yet it asks and stops, N clears and stops, and
            // Y clears and falls through to the import.
            Confirm.Register("IsQD", "将按照材料清单数据生成待设置记录，是否继续？");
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

            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            try
            {
                DataBase.BeginTrans();
                SqlBuilder SQL = new SqlBuilder(DataBase);

                // Each entry is ID|header, so Split('|')[0] yields the factor ID.
                string[] strArray = txtTJYZList.Value.Split(',');
                for (int i = 0; i < strArray.Length; i++)
                {
                    //导入数据
                    SQL.Clear();
                    SQL.Add("insert into XLXSJGBYZZ8(XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ)");
                    SQL.Add(" select :pJGBID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,:pYZID,0,:pWHR,:pWHRID,:pWHSJ ");
                    SQL.Add("   from XLXSCLQD ");
                    // The not exists check makes the import repeatable: a second run inserts
                    // nothing new.
                    SQL.Add(" where not exists(select 1 from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID=:pJGBID and XLXSJGBYZZ8_YZID=:pYZID and XLXSJGBYZZ8_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ8_XLGGID=XLXSCLQD_XLGGID");
                    SQL.Add("                     and XLXSJGBYZZ8_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ8_DYDJID=XLXSCLQD_DYDJID)");
                    SQL.Add(" and XLXSCLQD_WPID='ZZZZ' ");

                    SQL.ParamByName("pJGBID").Value = qryEntity.FieldByName("JGBID").Value.Trim();
                    SQL.ParamByName("pYZID").Value = strArray[i].Split('|')[0];
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    DataBase.ExecSQL(SQL);
                }

                // Runs inside the transaction, so a failure here also rolls back the inserts.
                XLBJDUtils.SyncSpecHistoryByGroupYzz8(DataBase, this.tSession);

                DataBase.CommitTrans();
                ShowMessage("导入材料清单数据完成！");
                moduleGV_PageIndexChanging(null, null);
            }
            catch (Exception ex)
            {
                // The message is shown before the rollback, and the grid is not re-queried on
                // failure.
                ShowMessage(ex.Message);
                DataBase.RollbackTrans();
                return;
            }
        }

        /// <summary>
        /// Builds the confirmation from the XLJGBMC and XLJGBTJYZMC page parameters. After Y it
        /// does no database work itself: it clicks the opener's button whose client ID came in
        /// btnRefreshTBCID and closes this dialog.
        /// </summary>
        protected void btnTBZJGB_Click(object sender, EventArgs e)
        {
            string msg = "当前数据将同步至价格表【" + PageParam.GetRTrimString("XLJGBMC") + "】的" + PageParam.GetRTrimString("XLJGBTJYZMC") + "中，并重算表价，是否继续？";

            Confirm.Register("IsQD", msg);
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

            // Registers the owner click and the close, and Execute then sends both.
            DialogOperationScript dos = new DialogOperationScript(this);

            /*父窗口操作*/
            dos.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshTBCID"));
            dos.CloseSelf();

            dos.Execute();
        }

        /// <summary>
        /// Copies the current price table's values for the TJYZID factor into XLXSBJDYZZA under the
        /// single factor row with MXBH BJD and TJYS A. When no such row exists it shows a message;
        /// when there are several it opens a selection dialog instead.
        /// </summary>
        protected void btnTBSJ_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            if (qryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Clear();
            
            SQL.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS = 'A' ");
            DataSet _DataSet = DataBase.OpenDataSet(SQL);
            if (_DataSet.Tables[0].Rows.Count == 0)
            {
                ShowMessage("不存在调价因素为【A|型号&规格&电压&标准】的报价单调价因子！");
                return;
            }
            else if (_DataSet.Tables[0].Rows.Count == 1)
            {
                // The confirmation names both factors, so this lookup runs on each pass, before
                // the answer is known.
                string sTJYZID = PageParam.GetRTrimString("TJYZID");
                string sTJYZMC = GetTJYZMC(sTJYZID, "JZJ");
                string msgStr = "将同步【" + sTJYZMC + "】价格表因子调价表数据至【" + _DataSet.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim() + "】报价单因子调价表，是否确认？";

                Confirm.Register("IsQD", msgStr);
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
                    try
                    {
                        DataBase.BeginTrans();

                        SQL.Clear();
                        // Replace, not merge: all of the target's rows for that JGBID and factor
                        // are deleted first, then every source row for the queried JGBID and
                        // TJYZID is inserted, inside one transaction.
                        SQL.Add(" delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID = :pYZID ");
                        SQL.ParamByName("pJGBID").Value = _DataSet.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        SQL.ParamByName("pYZID").Value = _DataSet.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        DataBase.ExecSQL(SQL);

                        SQL.Clear();
                        SQL.Add(" insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                        // The select order XLGGID, DYDJID, XLBZID matches the insert column list,
                        // which puts DYDJID before XLBZID.
                        SQL.Add(" select :XLXSBJDYZZA_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_XLBZID,:XLXSBJDYZZA_YZID,XLXSJGBYZZ8_YZZ,:XLXSBJDYZZA_WHR,:XLXSBJDYZZA_WHRID,:XLXSBJDYZZA_WHSJ from XLXSJGBYZZ8 ");
                        SQL.Add(" where XLXSJGBYZZ8_JGBID = :XLXSJGBYZZ8_JGBID and XLXSJGBYZZ8_YZID = :XLXSJGBYZZ8_YZID ");
                        SQL.ParamByName("XLXSBJDYZZA_JGBID").Value = _DataSet.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZA_YZID").Value = _DataSet.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        SQL.ParamByName("XLXSJGBYZZ8_JGBID").Value = qryEntity.FieldByName("JGBID").Value.Trim();
                        // The TJYZID page parameter is the single factor that setBtnVisibled
                        // requires before it shows this button.
                        SQL.ParamByName("XLXSJGBYZZ8_YZID").Value = sTJYZID;
                        SQL.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
                        SQL.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
                        SQL.ParamByName("XLXSBJDYZZA_WHSJ").Value = DateTime.Now;
                        DataBase.ExecSQL(SQL);

                        XLBJDUtils.SyncSpecHistoryByGroupYzz8(DataBase, this.tSession);
                        DataBase.CommitTrans();
                        ShowMessage("同步成功！");
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                        DataBase.RollbackTrans();
                        return;
                    }
                }
            }
            else if (_DataSet.Tables[0].Rows.Count > 1)
            {
                // With several candidate targets, the choice moves to the selection dialog, which
                // receives the source JGBID, the factor ID and name, LY=JGB and TJYS 8.
                string sTJYZID = PageParam.GetRTrimString("TJYZID");
                string sTJYZMC = GetTJYZMC(sTJYZID, "JZJ");

                TPageParams tpParams = new TPageParams();
                tpParams.UrlPath = "TZYZJJ_YZXZInfo.aspx";
                tpParams.AddString("JGBID", qryEntity.FieldByName("JGBID").Value.Trim());
                tpParams.AddString("TJYZID", sTJYZID);
                tpParams.AddString("TJYZMC", sTJYZMC);
                tpParams.AddString("LY", "JGB");
                tpParams.AddString("TJYS", "8");

                OpenDialog(tpParams);
            }
        }

        /// <summary>
        /// Applies the txtTJYZValue entries (ID|value|flag). With checked rows, each entry is
        /// written to the keys of each checked row; with none, it goes to the rows of the price
        /// table that the XLXHID and DYDJID query filters select. Flag Y adds the value to the
        /// stored one, and any other flag replaces it.
        /// </summary>
        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            // CheckedRowIndexs is a comma list of grid row indexes, empty when nothing is checked.
            if (!ContentGrid.CheckedRowIndexs.Equals(""))
            {
                TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DataBase);
                try
                {
                    DataBase.BeginTrans();
                    {
                        string CheckedRowIndexList = ContentGrid.CheckedRowIndexs; 
                        string[] CheckedRowIndex = CheckedRowIndexList.Split(',');
                        for (int i = 0; i < CheckedRowIndex.Length; i++)
                        {
                            // The indexes address ContentGrid.DataKeys, which holds only the rows
                            // currently bound.
                            string sJGBID = ContentGrid.DataKeys[CMISproConvert.StrToInt(CheckedRowIndex[i])]["XLXSJGBYZZ8_JGBID"].ToString().Trim();
                            string sXLXHID = ContentGrid.DataKeys[CMISproConvert.StrToInt(CheckedRowIndex[i])]["XLXSJGBYZZ8_XLXHID"].ToString().Trim();
                            string sXLGGID = ContentGrid.DataKeys[CMISproConvert.StrToInt(CheckedRowIndex[i])]["XLXSJGBYZZ8_XLGGID"].ToString().Trim();
                            string sXLBZID = ContentGrid.DataKeys[CMISproConvert.StrToInt(CheckedRowIndex[i])]["XLXSJGBYZZ8_XLBZID"].ToString().Trim();
                            string sDYDJID = ContentGrid.DataKeys[CMISproConvert.StrToInt(CheckedRowIndex[i])]["XLXSJGBYZZ8_DYDJID"].ToString().Trim();

                            string[] strArray = txtTJYZValue.Value.Split(',');
                            for (int j = 0; j < strArray.Length; j++)
                            {
                                // Blank entries are skipped; an empty txtTJYZValue splits into one
                                // blank entry and so writes nothing.
                                if (!strArray[j].Trim().Equals(""))
                                {
                                    // Replace: delete, then insert, so the row exists afterwards
                                    // even if it did not before. Example: F1|2.5|N leaves one F1
                                    // row for the key, with value 2.5.
                                    if (!strArray[j].Split('|')[2].Equals("Y"))
                                    {
                                        //清除已有数据
                                        SQL.Clear();
                                        SQL.Add("delete from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID=:pJGBID and XLXSJGBYZZ8_XLXHID=:pXLXHID and XLXSJGBYZZ8_XLGGID=:pXLGGID ");
                                        SQL.Add("   and XLXSJGBYZZ8_XLBZID=:pXLBZID and XLXSJGBYZZ8_DYDJID=:pDYDJID ");
                                        SQL.Add("   and XLXSJGBYZZ8_YZID=:pYZID");
                                        SQL.ParamByName("pJGBID").Value = sJGBID;
                                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                                        SQL.ParamByName("pXLGGID").Value = sXLGGID;
                                        SQL.ParamByName("pXLBZID").Value = sXLBZID;
                                        SQL.ParamByName("pDYDJID").Value = sDYDJID;
                                        SQL.ParamByName("pYZID").Value = strArray[j].Split('|')[0].Trim();
                                        DataBase.ExecSQL(SQL);

                                        //插入新数据
                                        SQL.Clear();
                                        SQL.Add("insert into XLXSJGBYZZ8(XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ)");
                                        SQL.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                        SQL.ParamByName("pJGBID").Value = sJGBID;
                                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                                        SQL.ParamByName("pXLGGID").Value = sXLGGID;
                                        SQL.ParamByName("pXLBZID").Value = sXLBZID;
                                        SQL.ParamByName("pDYDJID").Value = sDYDJID;
                                        SQL.ParamByName("pYZID").Value = strArray[j].Split('|')[0].Trim();
                                        SQL.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strArray[j].Split('|')[1], 0);
                                        SQL.ParamByName("pWHR").Value = tSession.UserName;
                                        SQL.ParamByName("pWHRID").Value = tSession.UserId;
                                        SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                                        DataBase.ExecSQL(SQL);
                                    }
                                    else
                                    {

                                        // Add: only an update, so a key with no stored row for
                                        // this factor still has none afterwards. Example: a stored
                                        // 3 and F1|2.5|Y give 5.5.
                                        SQL.Clear();
                                        SQL.Add("update XLXSJGBYZZ8 set XLXSJGBYZZ8_YZZ=XLXSJGBYZZ8_YZZ+:pYZZ,XLXSJGBYZZ8_WHR=:pWHR,XLXSJGBYZZ8_WHRID=:pWHRID,XLXSJGBYZZ8_WHSJ=:pWHSJ");
                                        SQL.Add(" where XLXSJGBYZZ8_JGBID=:pJGBID and XLXSJGBYZZ8_XLXHID=:pXLXHID and XLXSJGBYZZ8_XLGGID=:pXLGGID");
                                        SQL.Add("   and XLXSJGBYZZ8_XLBZID=:pXLBZID and XLXSJGBYZZ8_DYDJID=:pDYDJID ");
                                        SQL.Add("   and XLXSJGBYZZ8_YZID=:pYZID");
                                        SQL.ParamByName("pJGBID").Value = sJGBID;
                                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                                        SQL.ParamByName("pXLGGID").Value = sXLGGID;
                                        SQL.ParamByName("pXLBZID").Value = sXLBZID;
                                        SQL.ParamByName("pDYDJID").Value = sDYDJID;
                                        SQL.ParamByName("pYZID").Value = strArray[j].Split('|')[0].Trim();
                                        SQL.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strArray[j].Split('|')[1], 0);
                                        SQL.ParamByName("pWHR").Value = tSession.UserName;
                                        SQL.ParamByName("pWHRID").Value = tSession.UserId;
                                        SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                                        DataBase.ExecSQL(SQL);
                                    }
                                }
                            }

                        }
                    }
                    XLBJDUtils.SyncSpecHistoryByGroupYzz8(DataBase, this.tSession);

                    DataBase.CommitTrans();
                    ShowMessage("设置完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    DataBase.RollbackTrans();
                    return;
                }
            }
            else
            {
                TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DataBase);
                try
                {
                    DataBase.BeginTrans();
                    string[] strArray = txtTJYZValue.Value.Split(',');
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        //添加没有的，其他相同调价因子全部更改
                        if (!strArray[i].Trim().Equals(""))
                        {
                            //插入缺少的
                            SQL.Clear();
                            // First gives every key that holds any other factor in this price
                            // table a zero row for this factor, so the update below has a row to
                            // set; keys that already hold it are skipped by not exists. This
                            // insert ignores the query filters.
                            SQL.Add("insert into XLXSJGBYZZ8(XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ)");
                            SQL.Add(" select distinct :pJGBID,a.XLXSJGBYZZ8_XLXHID, a.XLXSJGBYZZ8_XLGGID, a.XLXSJGBYZZ8_XLBZID, a.XLXSJGBYZZ8_DYDJID,:pYZID,0, :pWHR,:pWHRID,:pWHSJ ");
                            SQL.Add(" from XLXSJGBYZZ8 a");
                            SQL.Add(" where a.XLXSJGBYZZ8_JGBID = :pJGBID ");
                            SQL.Add("   and a.XLXSJGBYZZ8_YZID<>:pYZID");
                            SQL.Add("   and not exists(select 1 from XLXSJGBYZZ8 b where b.XLXSJGBYZZ8_JGBID=:pJGBID and b.XLXSJGBYZZ8_XLXHID=a.XLXSJGBYZZ8_XLXHID and b.XLXSJGBYZZ8_XLGGID=a.XLXSJGBYZZ8_XLGGID ");
                            SQL.Add("                    and b.XLXSJGBYZZ8_XLBZID=a.XLXSJGBYZZ8_XLBZID and b.XLXSJGBYZZ8_DYDJID=a.XLXSJGBYZZ8_DYDJID and b.XLXSJGBYZZ8_YZID=:pYZID)");
                            SQL.ParamByName("pJGBID").Value = qryEntity.FieldByName("JGBID").Value.Trim();
                            SQL.ParamByName("pYZID").Value = strArray[i].Split('|')[0].Trim();
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                            DataBase.ExecSQL(SQL);

                            //更新相同型号规格调价因子值
                            SQL.Clear();
                            // Then sets or adds the value on this factor's rows; the joined
                            // subquery limits them to keys that pass the XLXHID and DYDJID
                            // filters, the only filters applied here.
                            SQL.Add("update XLXSJGBYZZ8 set ");
                            // Flag Y adds, so a stored 3 plus 2.5 gives 5.5; otherwise the stored
                            // 3 becomes 2.5. A zero row just inserted above ends at 2.5 either
                            // way.
                            if (!strArray[i].Split('|')[2].Equals("Y"))
                                SQL.Add(" XLXSJGBYZZ8_YZZ=:pYZZ,");
                            else
                                SQL.Add(" XLXSJGBYZZ8_YZZ=XLXSJGBYZZ8_YZZ+:pYZZ,");
                            SQL.Add(" XLXSJGBYZZ8_WHR=:pWHR,XLXSJGBYZZ8_WHRID=:pWHRID,XLXSJGBYZZ8_WHSJ=:pWHSJ");
                            SQL.Add(" from");
                            SQL.Add(" (select XLXSJGBYZZ8_XLXHID as XLXHID, XLXSJGBYZZ8_XLGGID as XLGGID, XLXSJGBYZZ8_XLBZID as XLBZID, XLXSJGBYZZ8_DYDJID as DYDJID");
                            SQL.Add("    from XLXSJGBYZZ8");
                            SQL.Add(" where XLXSJGBYZZ8_JGBID = :pJGBID and XLXSJGBYZZ8_YZID=:pYZID ");
                            string sXLXHID = qryEntity.FieldByName("XLXHID").Value.Trim();
                            if (!String.IsNullOrEmpty(sXLXHID))
                            {
                                // Same XLXHID rules as GetSQL: LIKE when exact matching is off, IN
                                // for two or more IDs and equality for one.
                                if (!qryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                                {
                                    SQL.Add(" and XLXSJGBYZZ8_XLXHID like :pXLXHID ");
                                    SQL.ParamByName("pXLXHID").Value = "%" + sXLXHID + "%";
                                }
                                else if (sXLXHID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length >= 2)
                                {
                                    string[] arrXLXHID = SplitIDList(sXLXHID);
                                    SQL.Add(" and " + GetWhereIn("XLXSJGBYZZ8_XLXHID", arrXLXHID, "pXLXHIDL"));
                                    for (int k = 0; k < arrXLXHID.Length; k++)
                                        SQL.ParamByName("pXLXHIDL" + k).Value = arrXLXHID[k];
                                }
                                else
                                {
                                    SQL.Add(" and XLXSJGBYZZ8_XLXHID = :pXLXHID ");
                                    SQL.ParamByName("pXLXHID").Value = sXLXHID;
                                }
                            }
                            if (!String.IsNullOrEmpty(qryEntity.FieldByName("DYDJID").Value.Trim()))
                            {
                                string[] arrDYDJID = SplitIDList(qryEntity.FieldByName("DYDJID").Value.Trim());
                                SQL.Add(" and " + GetWhereIn("XLXSJGBYZZ8_DYDJID", arrDYDJID, "pDYDJIDL"));
                                for (int k = 0; k < arrDYDJID.Length; k++)
                                    SQL.ParamByName("pDYDJIDL" + k).Value = arrDYDJID[k];
                            }
                            SQL.Add(" ) a");
                            SQL.Add(" where XLXSJGBYZZ8_JGBID = :pJGBID and XLXSJGBYZZ8_YZID=:pYZID ");
                            SQL.Add("   and XLXSJGBYZZ8_XLXHID=a.XLXHID and XLXSJGBYZZ8_XLGGID=a.XLGGID and XLXSJGBYZZ8_XLBZID=a.XLBZID and XLXSJGBYZZ8_DYDJID=a.DYDJID");
                            SQL.ParamByName("pJGBID").Value = qryEntity.FieldByName("JGBID").Value.Trim();
                            SQL.ParamByName("pYZID").Value = strArray[i].Split('|')[0].Trim();
                            SQL.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strArray[i].Split('|')[1], 0);
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                            DataBase.ExecSQL(SQL);
                        }
                    }
                    XLBJDUtils.SyncSpecHistoryByGroupYzz8(DataBase, this.tSession);

                    DataBase.CommitTrans();
                    ShowMessage("设置完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    DataBase.RollbackTrans();
                    return;
                }
            }
            // Re-queries after both branches; on an exception the handler returns early, so the
            // grid keeps its earlier data.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// After a Y confirmation, for each listed factor merges into XLXSJGBYZZ8 one row per
        /// distinct key of the SQDH detail lines; the value is taken from the same XLXHID and
        /// XLGGID already stored under this JGBID and factor.
        /// </summary>
        protected void btnTBYZZ_Click(object sender, EventArgs e)
        {
            string msgStr = "将同步与当前查询结果相同型号规格记录的因子值，是否确认？";

            Confirm.Register("IsQD", msgStr);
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
                // The conditions are loaded only after a Y answer, right before they are read.
                InitEntityByCondition();
                String strTJYZList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
                String JGBID = qryEntity.FieldByName("JGBID").Value.Trim();
                String SQDH = PageParam.GetRTrimString("SQDH");

                TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DataBase);

                // With an empty factor list, nothing is written and no message appears.
                if (!String.IsNullOrEmpty(strTJYZList))
                {
                    try
                    {
                        DataBase.BeginTrans();
                        // The pieces are used exactly as split, without trimming.
                        foreach (String YZID in strTJYZList.Split(','))
                        {
                            SQL.Clear();
                            SQL.Add(" merge into XLXSJGBYZZ8 tag ");
                            SQL.Add(" using( ");
                            SQL.Add(" select distinct XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,isnull(YZZ,0) as YZZ ");
                            SQL.Add(" from XLXSBJYLZDMX ");
                            // YZZ is the largest stored value for the same XLXHID and XLGGID
                            // across any XLBZID and DYDJID, or 0 when there is none. Example:
                            // stored 3 for (X,G,B1,D1) and 5 for (X,G,B2,D2); a line (X,G,B3,D3)
                            // gets 5, and the (X,G,B1,D1) row itself is updated to 5 if it is a
                            // detail-line key.
                            SQL.Add(" left join (select XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,MAX(XLXSJGBYZZ8_YZZ) as YZZ ");
                            SQL.Add(" from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID = :pJGBID and XLXSJGBYZZ8_YZID = :pYZID ");
                            SQL.Add(" group by XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID) b on XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ8_XLXHID and XLXSBJYLZDMX_XLGGID = XLXSJGBYZZ8_XLGGID ");
                            SQL.Add(" where XLXSBJYLZDMX_SQDH = :pSQDH ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (XLXSJGBYZZ8_JGBID = :pJGBID and XLXSJGBYZZ8_YZID = :pYZID ");
                            SQL.Add(" and XLXSJGBYZZ8_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ8_XLGGID = XLXSBJYLZDMX_XLGGID ");
                            SQL.Add(" and XLXSJGBYZZ8_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ8_DYDJID = XLXSBJYLZDMX_DYDJID) ");
                            // Matched rows are overwritten and unmatched keys inserted, so after
                            // the merge every detail-line key has a row for the factor.
                            SQL.Add(" when matched then update set XLXSJGBYZZ8_YZZ = YZZ,XLXSJGBYZZ8_WHR = :pWHR,XLXSJGBYZZ8_WHRID = :pWHRID,XLXSJGBYZZ8_WHSJ = :pWHSJ ");
                            SQL.Add(" when not matched then insert ");
                            SQL.Add(" (XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID, ");
                            SQL.Add(" XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ) ");
                            SQL.Add(" values(:pJGBID,:pYZID,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID, ");
                            SQL.Add(" YZZ,:pWHR,:pWHRID,:pWHSJ)");

                            SQL.ParamByName("pJGBID").Value = JGBID;
                            SQL.ParamByName("pYZID").Value = YZID;
                            SQL.ParamByName("pSQDH").Value = SQDH;
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                            DataBase.ExecSQL(SQL);
                        }

                        XLBJDUtils.SyncSpecHistoryByGroupYzz8(DataBase, this.tSession);
                        DataBase.CommitTrans();
                        ShowMessage("同步完成！");
                        moduleGV_PageIndexChanging(null, null);
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                        DataBase.RollbackTrans();
                        return;
                    }
                }
            }
        }
        #endregion

        #region ======================================================扩充gridview列
        /// <summary>
        /// 添加扩充列
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        /// <param name="Width"></param>
        /// <param name="CheckBox"></param>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField nColumn = new BoundField();
            nColumn.DataField = sDataField;
            nColumn.HeaderText = HeadText;
            nColumn.ItemStyle.Width = Width;
            nColumn.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(nColumn);

            gtGridView_Column glColumn = new gtGridView_Column();
            glColumn.DataField = sDataField;
            glColumn.EditType = TEditType.Text;
            // Each overload appends its BoundField to Columns but inserts its extended settings at
            // position 0 of ColumnsEx, so ColumnsEx ends up in the reverse order of the added
            // columns.
            ContentGrid.ColumnsEx.Insert(0, glColumn);
        }

        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField nColumn = new BoundField();
            nColumn.DataField = sDataField;
            nColumn.HeaderText = HeadText;
            nColumn.ItemStyle.Width = Width;
            nColumn.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(nColumn);

            gtGridView_Column glColumn = new gtGridView_Column();
            glColumn.DataField = sDataField;
            glColumn.EditType = TEditType.Text;
            // A text column with ShowHint; InitGridView uses it for the maintainer name.
            glColumn.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, glColumn);
        }

        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField nColumn = new BoundField();
            nColumn.DataField = sDataField;
            nColumn.HeaderText = HeadText;
            nColumn.ItemStyle.Width = Width;
            nColumn.HeaderStyle.Width = Width;
            // Numeric factor columns are right-aligned and show NumberDecimalPlace decimals;
            // InitGridView passes 5 for JJ and 2 otherwise.
            nColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(nColumn);

            gtGridView_Column glColumn = new gtGridView_Column();
            glColumn.DataField = sDataField;
            glColumn.EditType = TEditType.Number;
            glColumn.ShowHint = true;
            glColumn.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, glColumn);
        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField nColumn = new BoundField();
            nColumn.DataField = sDataField;
            nColumn.HeaderText = HeadText;
            // DateTime columns get width 125, and any other kind gets 72.
            nColumn.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            nColumn.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            ContentGrid.Columns.Add(nColumn);

            gtGridView_Column glColumn = new gtGridView_Column();
            glColumn.DataField = sDataField;
            glColumn.EditType = TEditType.DateTime;
            glColumn.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, glColumn);
        }
        #endregion ======================================================

        /// <summary>
        /// 引用原页面母版页
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                // Hides the inherited Master so that the Standard*Button and Right* members
                // resolve on it; the cast throws InvalidCastException if the page's master is not
                // a MasterSingleGrid.
                return (MasterSingleGrid)base.Master;
            }
        }
    }
}

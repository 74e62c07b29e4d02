/*
 * Lists regional freight-rate settings for cable sales quotes, one grid layout per calculation
 * method '1' to '4', chosen through the query entity's YFJSFS field. Page_Load wires the grid,
 * entity and query entity into the SingleGridBase base, then InitNewBtnClientClick copies the
 * method into the hidden txtYFJSFS and sets which buttons show. Every rebuild of the list runs
 * InitGridView, which adds method-specific columns and stores their interval codes in hidden
 * fields, and then GetSQL, which turns those codes into one summed column each and filters regions
 * by method. Row links, insert, delete and the delete of detail rows read txtYFJSFS, so it must be
 * set before any of them run.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    //定义一下专靠查询实体不能保存数据的对象
    public class BJYF_M:BraraRia.N_MODEL.Page.TBaseNamedQuery
    {
        /// <summary>
        /// Adds YFJSFS to the base query fields; BJYFList sets it to "1" on the first load and
        /// reads it as the current calculation method.
        /// </summary>
        public BJYF_M()
            : base()
        {
            //附加的实体属性，类似查询条件的设置
            this.AddFieldDefs("YFJSFS", "运费计算方式", false);
        }
    }

    /// <summary>
    /// Single-grid list page whose columns, SQL, row links and buttons are rebuilt on each request
    /// from the current calculation method.
    /// </summary>
    public class BJYFList : BraraRia.N_MODEL.Page.SingleGridBase
    { 
        protected Table CustomButton;
        protected N_CONTROL.gtToolButton btnYFJZQJ;
        protected N_CONTROL.gtToolButton btnSYCPML;
        protected N_CONTROL.gtToolButton btnDR;
        protected N_CONTROL.gtButton btnRefresh;
        protected N_CONTROL.gtButton btnInsert;
        protected N_CONTROL.gtGridView grdContentGrid;
        /// <summary>
        /// Comma-separated weight-interval codes written by InitGridView for method 1 and read by
        /// GetSQL to add one YFDJ_ column per code; empty for the other methods.
        /// </summary>
        protected HiddenField txtYFJZQHList;
        /// <summary>
        /// Same role for method 3, feeding the YL_ columns.
        /// </summary>
        protected HiddenField txtYLJZQHList;
        /// <summary>
        /// Same role for method 4 with piece-interval codes, feeding the YFJJ_ columns.
        /// </summary>
        protected HiddenField txtYFJJQHList;
        /// <summary>
        /// Current method copied from the query entity by InitNewBtnClientClick; when the method is
        /// not '1' to '4' it stays empty and the method branches in InitGridView, GetSQL,
        /// AfterDelete and btnInsert_Click are skipped.
        /// </summary>
        protected HiddenField txtYFJSFS;

        RegionFreightRatio entity = new RegionFreightRatio();               //数据库中存储实体
        BJYF_M qryEntity = new BJYF_M();            //查询专用实体

        /// <summary>
        /// 当前页面Master，仅为当前页面代码提供便捷的编程对象
        /// </summary>
        public N_MODEL.Page.MasterSingleGrid Master
        {
            get
            {
                // The as-cast gives null when the master page is not a MasterSingleGrid.
                return this.Page.Master as N_MODEL.Page.MasterSingleGrid;
            }
        }
        #region //页面事件
        //--------------------页面事件--------------------
        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //定义页面ID
            this.UMID = 100860071;
            this.UMName = "线缆销售报价单运费";

            //------------------设置数据库结构载入基本属性------------------
            //在基类中声明要使用的属性
            this.CurMaster = this.Master;
            //指定列表
            this.ModuleGV = grdContentGrid;
            //指定实体
            this.CurEntity = entity;
            this.CurQueryEntity = qryEntity;
            this.sQueryURLTarget = "BJYFQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            Master.EnableCopyBtn = false;
            //指定主键列表
            DataKeyNames = new string[] {  "XLXSBJDQYFZB_XZQHID","XLXSBJDQYFB_YFJZQH",
                                             "XLXSBJDQYFZB_YFJSFS","XLXSBJDQYFZB_YSJL","XLXSBJDQYFZB_DQYFXX"};
            //------------------设置完毕------------------

            //初始化页面控件
            if (!IsPostBack)
            { 
               // Set before InitPage and InitNewBtnClientClick so the first render already uses
               // method 1.
               CurQueryEntity.FieldByName("YFJSFS").Value = "1";
            }                    
            //iniPage为必须的初始化
            InitPage();
            // Runs on every request, not only the first, because it clears and re-copies
            // txtYFJSFS, and ASP.NET raises postback event handlers after Page_Load.
            InitNewBtnClientClick();
            if (!IsPostBack)
            {
                // The initial query is forced only on first load; postbacks reach the list through
                // the query, paging, refresh or delete handlers.
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// 综合查询
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            //初始化针对本页面的查询条件
            InitEntityByCondition();
            // InitGridView must come before GetSQL: it fills the hidden code lists that GetSQL
            // turns into summed columns, so the bound fields and the selected aliases match.
            InitGridView();
            //可能需要修改查询实体的SQL
            this.entity.EntityTable.QuerySelSql = GetSQL();

            // QuerySelSql is assigned before both the base handler and GridDataBind run.
            base.Master_OnStandardQuery(sender, e);

            //从数据库中检索出数据
            entity.GridDataBind(grdContentGrid, tSession);
        }

        /// <summary>
        /// 删除前检查
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            // A region row can hold '3,4' when it serves both method 3 and method 4, and the WHERE
            // in GetSQL lists it on both pages; deleting it from one page first rewrites the
            // stored method to the other, e.g. on the method 3 page '3,4' becomes '4'.
            if (grdContentGrid.SelectedDataKey["XLXSBJDQYFZB_YFJSFS"].ToString().Trim().Equals("3,4"))
            { 
                if(this.txtYFJSFS.Value.Trim().Equals("3"))
                {
                    db.ExecSQL(String.Format("UPDATE XLXSBJDQYFZB SET  XLXSBJDQYFZB_YFJSFS = '4' where XLXSBJDQYFZB_XZQHID = '{0}'", 
                         this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDQYFZB_XZQHID"].ToString().Trim().Replace("'", "''")));
                }
                else if (this.txtYFJSFS.Value.Trim().Equals("4"))
                { 
                    db.ExecSQL(String.Format("UPDATE XLXSBJDQYFZB SET  XLXSBJDQYFZB_YFJSFS = '3' where XLXSBJDQYFZB_XZQHID = '{0}'",
                       this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDQYFZB_XZQHID"].ToString().Trim().Replace("'", "''")));
                }
            }
            // The parameters carry the region ID and the page's method, not the row's stored
            // value; for a '3,4' row on the method 4 page YFJSFS is passed as '4'.
            entity.Param.Add("XLXSBJDQYFZB_XZQHID", grdContentGrid.SelectedDataKey["XLXSBJDQYFZB_XZQHID"].ToString().Trim()); 
            entity.Param.Add("XLXSBJDQYFZB_YFJSFS", this.txtYFJSFS.Value.Trim());

            // The base delete runs only after the rewrite above and the parameters are in place.
            base.BeforeDelete(db, ref ActionIsDone);          
        }

        /// <summary>
        /// 删除后执行，如果需要删除其它表或删除图档时用
        /// </summary>
        protected override void AfterDelete(N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            // Base delete first, then the region's detail rows: XLXSBJDQYFB for methods 1 and 3,
            // XLXSBJDQYFB4 for method 4; for method 2 no detail table is deleted here.
            base.AfterDelete(db, ref ActionIsDone);

            if (this.txtYFJSFS.Value.Trim().Equals("1")||this.txtYFJSFS.Value.Trim().Equals("3"))
                db.ExecSQL(String.Format("delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID = '{0}'", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDQYFZB_XZQHID"].ToString().Trim().Replace("'", "''")));
            else if (this.txtYFJSFS.Value.Trim().Equals("4"))
                db.ExecSQL(String.Format("delete from XLXSBJDQYFB4 where XLXSBJDQYFB4_XZQHID = '{0}'", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDQYFZB_XZQHID"].ToString().Trim().Replace("'", "''"))); 
        }

        /// <summary>
        /// 删除后执行
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base action fails, nothing is refreshed and false is returned.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;

            //初始化针对本页面的查询条件
            InitEntityByCondition();
            // Columns and SQL are rebuilt in the same order as in the standard query before
            // rebinding.
            InitGridView();
            //可能需要修改查询实体的SQL
            entity.EntityTable.QuerySelSql = GetSQL();

            entity.GridDataBind(grdContentGrid, tSession);

            // Clears the selection so no row stays selected after the rebind.
            grdContentGrid.SelectedIndex = -1;

            return true;
        }
        //--------------------页面事件--------------------
        #endregion

        #region //列表事件
        //--------------------列表事件--------------------
        /// <summary>
        /// 绑定后执行事件
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get a link; header and footer rows go straight to the base.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The weight card BJYF_YJYZInfo is used when the row's own method is '1' or the
                // page is in method 3; method 3 is tested on the page value because a '3,4' row
                // would not equal '3'.
                if (grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim().Equals("1")||this.txtYFJSFS.Value.Trim().Equals("3"))
                {
                    LinkPageParam.UrlPath = "BJYF_YJYZInfo.aspx";
                    LinkPageParam.AddString("XLXSBJDQYFZB_YSJL", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFZB_YSJL"].ToString().Trim());
                    // A region without detail rows has a null min(), which ToString and Trim turn
                    // into empty; that empty code is then sent as a single space.
                    LinkPageParam.AddString("XLXSBJDQYFB_YFJZQH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFB_YFJZQH"].ToString().Trim().Equals("")?" ":grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFB_YFJZQH"].ToString().Trim()); 
                    LinkPageParam.AddString("XLXSBJDQYFZB_DQYFXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFZB_DQYFXX"].ToString().Trim()); 
                }
                else if (grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim().Equals("2"))
                {
                    // Ratio card, only for rows stored as '2'; it gets no keys beyond the two
                    // added after the branches.
                    LinkPageParam.UrlPath = "BJYF_JEBLInfo.aspx"; 
                }
                else if (this.txtYFJSFS.Value.Trim().Equals("4"))
                { 
                    // Piece-count card; reached for rows stored as '4' or '3,4' when the page is
                    // in method 4.
                    LinkPageParam.UrlPath = "BJYF_YJYJInfo.aspx";
                    LinkPageParam.AddString("XLXSBJDQYFZB_YSJL", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFZB_YSJL"].ToString().Trim());

                }
                // Every data row gets its region ID and its stored method string, which can be
                // '3,4'.
                LinkPageParam.AddString("XLXSBJDQYFZB_XZQHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFZB_XZQHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDQYFZB_YFJSFS", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim()); 
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// 换页事件
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //初始化针对本页面的查询条件
            InitEntityByCondition();
            // Columns and SQL are rebuilt and the selection cleared before the base paging handler
            // runs.
            InitGridView();
            //可能需要修改查询实体的SQL
            entity.EntityTable.QuerySelSql = GetSQL();

            grdContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        //--------------------列表事件--------------------
        #endregion

        #region //自定义函数
        /// <summary>
        /// 打开新增
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            TPageParams LinkPageParam1 = new TPageParams(); 
            // Add action on a fresh TPageParams, unlike the row links, which use LinkPageParam.
            LinkPageParam1.CallAction = N_MISPRO.TPageCallAction.Add;
            // Methods 1 and 3 share the weight card, method 2 opens the ratio card and method 4
            // the piece card.
            if (this.txtYFJSFS.Value.Trim().Equals("1"))
            {
                LinkPageParam1.UrlPath = "BJYF_YJYZInfo.aspx";  
            }
            else if (this.txtYFJSFS.Value.Trim().Equals("2"))
            { 
                LinkPageParam1.UrlPath = "BJYF_JEBLInfo.aspx";  
            }
            else if (this.txtYFJSFS.Value.Trim().Equals("3"))
            { 
                LinkPageParam1.UrlPath = "BJYF_YJYZInfo.aspx";  
            }
            else if (this.txtYFJSFS.Value.Trim().Equals("4"))
            { 
                // Method 4 needs at least one row in XLXSBJDQYFB4SY1, which the message calls the
                // applicable product catalogue; with none, the message is shown and no dialog
                // opens.
                if (!N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP",
                     "SELECT 1 FROM XLXSBJDQYFB4SY1 WHERE 1=1"))
                { 
                     base.ShowMessage("适用产品目录不允许为空！");  
                     return;
                }
                LinkPageParam1.UrlPath = "BJYF_YJYJInfo.aspx";  
            }
            // The page's method is passed to the card being opened.
            LinkPageParam1.AddString("XLXSBJDQYFZB_YFJSFS", this.txtYFJSFS.Value.Trim());
            this.OpenDialog(LinkPageParam1);
        }

        /// <summary>
        /// 打开区间管理界面
        /// </summary>
        protected void btnYFJZQJ_Click(object sender, EventArgs e)
        {
            TPageParams LinkPageParam1 = new TPageParams();
            // Reads the method from the query entity rather than txtYFJSFS; InitNewBtnClientClick
            // makes the two equal for methods '1' to '4'.
            if(this.CurQueryEntity.FieldByName("YFJSFS").Value.Trim().Equals("4"))
                LinkPageParam1.UrlPath = "BJYFJJQJList.aspx"; 
            else
            { 
               LinkPageParam1.UrlPath = "BJYFJZQJList.aspx"; 
               // The weight-interval list is told which method opened it.
               LinkPageParam1.AddString("YFJSFS", this.txtYFJSFS.Value.Trim());
            }
            // The dialog gets btnRefresh's client ID; btnRefresh_Click rebuilds the grid, so
            // changed intervals can show as new columns.
            this.OpenDialogClickBtn(LinkPageParam1, btnRefresh.ClientID);
        }

        /// <summary>
        /// 打开适用产品目录管理界面
        /// </summary>
        protected void btnSYCPML_Click(object sender, EventArgs e)
        {
            TPageParams LinkPageParam1 = new TPageParams(); 
            // Product catalogue list; its button is visible only in method 4.
            LinkPageParam1.UrlPath = "BJYFSYCPMLList.aspx";  
            this.OpenDialogClickBtn(LinkPageParam1, btnRefresh.ClientID);
        }
        /// <summary>
        /// 刷新按鈕
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        { 
            // Refresh reuses the page-change path, which rebuilds columns and SQL and clears the
            // selection.
            moduleGV_PageIndexChanging(null, null);  
        }

        /// <summary>
        /// 打开导入
        /// </summary>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams LinkPageParam1 = new TPageParams();
            // Import dialog; its button is visible only in method 1, and no refresh button ID is
            // passed.
            LinkPageParam1.UrlPath = "BJYFDRInfo.aspx";
            this.OpenDialog(LinkPageParam1);
        }

        //拼接SQL
        private string GetSQL()
        {
            // Splitting an empty list gives one empty item, which the Trim checks below skip;
            // after InitGridView at most one of the three lists is non-empty.
            string[] ArrYFJZQH = this.txtYFJZQHList.Value.Split(',');
            string[] ArrYLJZQH = this.txtYLJZQHList.Value.Split(',');
            string[] ArrYFJJQH = this.txtYFJJQHList.Value.Split(',');

            System.Text.StringBuilder Sql = new System.Text.StringBuilder();
            Sql.AppendLine("select XLXSBJDQYFZB_XZQHID,XLXSBJDQYFZB_YFJSFS,XLXSBJDQYFZB_YSJL, ");
            Sql.AppendLine("       XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL,XLXSBJDQYFZB_WHR,XLXSBJDQYFZB_WHRID,XLXSBJDQYFZB_WHSJ,XLXSBJDQYFZB_DQYFXX, ");
            // XZQHXX builds a region label from up to three XZQH levels: parent ID '86' gives the
            // region's own province; a parent ID whose last four characters are '0000', e.g.
            // '120000', gives the parent's province plus the region's city; anything else gives
            // the grandparent's province, the parent's city and the region's county, with missing
            // parts as trimmed blanks.
            Sql.AppendLine(" case when isnull(xmd1.XZQH_FID,' ')='86' then isnull(xmd1.XZQH_PROVINCE,' ') when SUBSTRING(xmd1.XZQH_FID, LEN(xmd1.XZQH_FID) - 3, 4) = '0000' then rtrim(isnull(xmd2.XZQH_PROVINCE,' '))||rtrim(isnull(xmd1.XZQH_CITY,' ')) ");
            Sql.AppendLine(" else rtrim(isnull(xmd3.XZQH_PROVINCE,' '))||rtrim(isnull(xmd2.XZQH_CITY,' '))||rtrim(isnull(xmd1.XZQH_COUNTY,' ')) end as XZQHXX ");

            // The XLXSBJDQYFB_YFJZQH alias supplies the data key column named in DataKeyNames.
            // Methods 1 and 3 join XLXSBJDQYFB and need the aggregate because the query is grouped.
            // The other methods have no such join, so a blank is selected.
            if (this.txtYFJSFS.Value.Trim().Equals("1")||this.txtYFJSFS.Value.Trim().Equals("3"))
                Sql.AppendLine(" ,min(XLXSBJDQYFB_YFJZQH) as XLXSBJDQYFB_YFJZQH");
            else
                Sql.AppendLine(" ,' ' as XLXSBJDQYFB_YFJZQH");
            // One pivot column per weight-interval code: list '01,02' adds sums aliased YFDJ_01
            // and YFDJ_02, the names InitGridView bound for method 1; each sum takes the freight
            // value of the matching detail row and 0.0 for the others.
            for (int i = 0; i < ArrYFJZQH.Length; i++)
            {
                if (!ArrYFJZQH[i].Trim().Equals(""))
                {
                    Sql.AppendLine(String.Format(",sum(case when XLXSBJDQYFB_YFJZQH='{0}' then XLXSBJDQYFB_YFDJ else 0.0 end) as YFDJ_{0}", ArrYFJZQH[i].Trim()));
                } 
            }
            // Same pivot for method 3, taking XLXSBJDQYFB_YSFL into YL_ columns.
            for (int i = 0; i < ArrYLJZQH.Length; i++)
            {
                if (!ArrYLJZQH[i].Trim().Equals(""))
                {
                    Sql.AppendLine(String.Format(",sum(case when XLXSBJDQYFB_YFJZQH='{0}' then XLXSBJDQYFB_YSFL else 0.0 end) as YL_{0}", ArrYLJZQH[i].Trim()));
                } 
            }
            // Same pivot for method 4 over XLXSBJDQYFB4 into YFJJ_ columns.
            for (int i = 0; i < ArrYFJJQH.Length; i++)
            {
                if (!ArrYFJJQH[i].Trim().Equals(""))
                {
                    Sql.AppendLine(String.Format(",sum(case when XLXSBJDQYFB4_YFJJQH='{0}' then XLXSBJDQYFB4_YSFL else 0.0 end) as YFJJ_{0}", ArrYFJJQH[i].Trim()));
                }
            }
            Sql.AppendLine(" from XLXSBJDQYFZB ");

            // The detail join matches the pivot: XLXSBJDQYFB4 for method 4, XLXSBJDQYFB for 1 and
            // 3, none for 2; left joins keep regions without detail rows, and their sums come out
            // as 0.0 because a null code falls to the else branch.
            if (this.txtYFJSFS.Value.Trim().Equals("4"))
                Sql.AppendLine(" left join XLXSBJDQYFB4 on XLXSBJDQYFB4_XZQHID =XLXSBJDQYFZB_XZQHID");
            if (this.txtYFJSFS.Value.Trim().Equals("1")||this.txtYFJSFS.Value.Trim().Equals("3"))
                Sql.AppendLine(" left join XLXSBJDQYFB on XLXSBJDQYFB_XZQHID = XLXSBJDQYFZB_XZQHID"); 
            // Three self-joins walk the region tree: xmd1 is the region, xmd2 its parent, xmd3 its
            // grandparent.
            Sql.AppendLine(" left join XZQH xmd1 on xmd1.XZQH_XZQHID=XLXSBJDQYFZB_XZQHID ");
            Sql.AppendLine(" left join XZQH xmd2 on xmd2.XZQH_XZQHID=xmd1.XZQH_FID ");
            Sql.AppendLine(" left join XZQH xmd3 on xmd3.XZQH_XZQHID=xmd2.XZQH_FID");

            // Wrapping both sides in commas matches whole codes in a list: stored '3,4' becomes
            // ',3,4,' and matches '%,3,%' and '%,4,%', while a stored '34' would match neither.
            Sql.AppendLine("where ',' || RTRIM(XLXSBJDQYFZB_YFJSFS) || ',' LIKE '%,' || :pYFJSFS || ',%' ");


            // The parameter comes from the query entity, while the column and join choices above
            // come from txtYFJSFS.
            entity.Param.Add("pYFJSFS", CurQueryEntity.FieldByName("YFJSFS").Value.Trim());



            // Every non-aggregated selected column, including each one used in the XZQHXX
            // expression, is grouped, so each region yields one row.
            Sql.AppendLine(" group by XLXSBJDQYFZB_XZQHID,XLXSBJDQYFZB_YFJSFS,XLXSBJDQYFZB_YSJL,XLXSBJDQYFZB_DQYFXX,XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL,XLXSBJDQYFZB_WHR,XLXSBJDQYFZB_WHRID,XLXSBJDQYFZB_WHSJ,xmd1.XZQH_FID,xmd1.XZQH_PROVINCE,xmd2.XZQH_PROVINCE,xmd3.XZQH_PROVINCE,xmd1.XZQH_CITY,xmd2.XZQH_CITY, xmd1.XZQH_COUNTY");

            Sql.AppendLine(" order by XLXSBJDQYFZB_XZQHID");
            return Sql.ToString();
        }


        //初始化表格
        private void InitGridView()
        { 
            // All three code lists are cleared first so a list from an earlier method cannot add
            // columns in GetSQL.
            this.txtYFJZQHList.Value = "";
            this.txtYFJJQHList.Value = "";
            this.txtYLJZQHList.Value = "";
            if (this.txtYFJSFS.Value.Trim().Equals("1"))
            {
                // Method 1: weight intervals become YFDJ_ price columns in 元/吨, followed by the
                // regional freight floor column.
                this.grdContentGrid.FindColumnByFieldName("XLXSBJDQYFZB_YSJL").Visible = false;
                BraraRia.N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                N_MISPRO.Data.SqlBuilder SQL = new N_MISPRO.Data.SqlBuilder(db);
                SQL.Clear();
                SQL.Add("select XLXSBJYFJZQJ_YFJZQH, XLXSBJYFJZQJ_YFJZQJMC ");
                SQL.Add("  from XLXSBJYFJZQJ");
                SQL.Add(" where 1=1");
                SQL.Add(" order by XLXSBJYFJZQJ_YFJZQH");
                DataSet ds = db.OpenDataSet(SQL);
                // Intervals are read in code order, so columns and the code list follow it; codes
                // '01' and '02' give the list '01,02' once the trailing comma is trimmed.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    this.AddColumn("YFDJ_" + ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim(),
                       ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQJMC"].ToString().Trim() + "(元/吨)", 2, 120);
                    this.txtYFJZQHList.Value += ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim() + ",";
                }
                this.AddColumn("XLXSBJDQYFZB_DQYFXX", "地区运费下限", 2, 80);
                this.txtYFJZQHList.Value = this.txtYFJZQHList.Value.TrimEnd(',');
                this.txtYFJJQHList.Value = "";
                this.txtYLJZQHList.Value = "";
            }
            else if (this.txtYFJSFS.Value.Trim().Equals("2"))
            {
                // Method 2 has no intervals; it shows copper and aluminium percentage columns
                // instead.
                this.grdContentGrid.FindColumnByFieldName("XLXSBJDQYFZB_YSJL").Visible = false;
                this.AddColumn("XLXSBJDQYFZB_TCPBL", "铜产品(%)", 2, 80);
                this.AddColumn("XLXSBJDQYFZB_LCPBL", "铝产品(%)", 2, 80);  
                this.txtYLJZQHList.Value = "";
                this.txtYFJZQHList.Value = "";
                this.txtYFJJQHList.Value = "";
            }
            else if (this.txtYFJSFS.Value.Trim().Equals("3"))
            {
                // Method 3 shows YSJL and turns the same weight intervals into YL_ columns in
                // 元/吨/Km.
                this.grdContentGrid.FindColumnByFieldName("XLXSBJDQYFZB_YSJL").Visible = true;
                BraraRia.N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                N_MISPRO.Data.SqlBuilder SQL = new N_MISPRO.Data.SqlBuilder(db);
                SQL.Clear();
                SQL.Add("select XLXSBJYFJZQJ_YFJZQH, XLXSBJYFJZQJ_YFJZQJMC ");
                SQL.Add("  from XLXSBJYFJZQJ");
                SQL.Add(" where 1=1");
                SQL.Add(" order by XLXSBJYFJZQJ_YFJZQH");
                DataSet ds = db.OpenDataSet(SQL);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    this.AddColumn("YL_" + ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim(),
                       ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQJMC"].ToString().Trim() + "(元/吨/Km)", 2, 120);
                    this.txtYLJZQHList.Value += ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim() + ",";
                }
                this.txtYLJZQHList.Value = this.txtYLJZQHList.Value.TrimEnd(',');
                this.txtYFJZQHList.Value = "";
                this.txtYFJJQHList.Value = "";
            }
            else if (this.txtYFJSFS.Value.Trim().Equals("4"))
            { 
                // Method 4 shows YSJL and reads the piece-interval table XLXSBJYFJJQJ for YFJJ_
                // columns in 元/件/Km.
                this.grdContentGrid.FindColumnByFieldName("XLXSBJDQYFZB_YSJL").Visible = true;
                BraraRia.N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                N_MISPRO.Data.SqlBuilder SQL = new N_MISPRO.Data.SqlBuilder(db);
                SQL.Clear();
                SQL.Add("select XLXSBJYFJJQJ_YFJJQH, XLXSBJYFJJQJ_YFJJQJMC ");
                SQL.Add("  from XLXSBJYFJJQJ");
                SQL.Add(" where 1=1");
                SQL.Add(" order by XLXSBJYFJJQJ_YFJJQH");
                DataSet ds = db.OpenDataSet(SQL);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    this.AddColumn("YFJJ_" + ds.Tables[0].Rows[i]["XLXSBJYFJJQJ_YFJJQH"].ToString().Trim(),
                       ds.Tables[0].Rows[i]["XLXSBJYFJJQJ_YFJJQJMC"].ToString().Trim() + "(元/件/Km)", 2, 120);
                    this.txtYFJJQHList.Value += ds.Tables[0].Rows[i]["XLXSBJYFJJQJ_YFJJQH"].ToString().Trim()+",";
                }
                this.txtYFJJQHList.Value = this.txtYFJJQHList.Value.TrimEnd(',');
                this.txtYFJZQHList.Value = "";
                this.txtYLJZQHList.Value = "";
            }
            // Maintainer and maintenance-time columns come last for every method, including an
            // unrecognised one.
            this.AddColumn("XLXSBJDQYFZB_WHR", "维护人", 72);
            this.AddColumn("XLXSBJDQYFZB_WHSJ", "维护时间", N_CONTROL.TDateTimeEditKinds.DateTime);
        } 

        /// <summary>
        /// 按计算方式初始化按鈕
        /// </summary>
        private void InitNewBtnClientClick()
        {
            // Cleared first so a method outside '1' to '4' leaves it empty.
            this.txtYFJSFS.Value = "";
            // Import stays hidden unless method 1 turns it back on.
            this.btnDR.Visible = false;
            // InitEntityByCondition runs before the query entity's YFJSFS is read below.
            InitEntityByCondition();
            if (this.CurQueryEntity.FieldByName("YFJSFS").Value.Trim().Equals("1"))
            {
                // For each known method the interval button's visibility is set, the method is
                // copied to txtYFJSFS, and the toolbar's client click is replaced by one that
                // clicks btnInsert and returns false, which cancels the toolbar button's own
                // submit.
                this.btnYFJZQJ.Visible = true;
                this.btnDR.Visible = true;
                this.txtYFJSFS.Value = CurQueryEntity.FieldByName("YFJSFS").Value.Trim();
                //改变工具栏的新增按钮，让新增产生点击打开页面的操作
                this.Master.StandardNewButton.OnClientClick = "document.getElementById('" + btnInsert.ClientID + "').click();return false;";
            }
            else if (this.CurQueryEntity.FieldByName("YFJSFS").Value.Trim().Equals("2"))
            {
                // Method 2 has no intervals, so the interval button is hidden.
                this.btnYFJZQJ.Visible = false;
                this.txtYFJSFS.Value = CurQueryEntity.FieldByName("YFJSFS").Value.Trim();
                //改变工具栏的新增按钮，让新增产生点击打开页面的操作
                this.Master.StandardNewButton.OnClientClick = "document.getElementById('" + btnInsert.ClientID + "').click();return false;";
            }
            else if (this.CurQueryEntity.FieldByName("YFJSFS").Value.Trim().Equals("3"))
            {
                this.btnYFJZQJ.Visible = true;
                this.txtYFJSFS.Value = CurQueryEntity.FieldByName("YFJSFS").Value.Trim();
                //改变工具栏的新增按钮，让新增产生点击打开页面的操作
                this.Master.StandardNewButton.OnClientClick = "document.getElementById('" + btnInsert.ClientID + "').click();return false;";
            }
            else if (this.CurQueryEntity.FieldByName("YFJSFS").Value.Trim().Equals("4"))
            {
                this.btnYFJZQJ.Visible = true;
                this.txtYFJSFS.Value = CurQueryEntity.FieldByName("YFJSFS").Value.Trim();
                //改变工具栏的新增按钮，让新增产生点击打开页面的操作
                this.Master.StandardNewButton.OnClientClick = "document.getElementById('" + btnInsert.ClientID + "').click();return false;";
            } 
            // Only method 4 shows the product catalogue button and relabels the interval button
            // for piece intervals.
            if (this.CurQueryEntity.FieldByName("YFJSFS").Value.Trim().Equals("4"))
            {
                this.btnSYCPML.Visible = true;
                this.btnYFJZQJ.Caption = "运费计件区间";
            }
            else
            {
                this.btnSYCPML.Visible = false;
                this.btnYFJZQJ.Caption = "运费计重区间";
            }
            // The method the list's 新增 hands its card (btnInsert_Click) is handed also to the
            // 新增 of a card opened for a row.
            TPageParams newParam = new TPageParams();
            // Carries the page's method, which is empty for an unrecognised one.
            newParam.AddString("XLXSBJDQYFZB_YFJSFS", this.txtYFJSFS.Value.Trim());
            SetNewFormParam(newParam);
        }  

        /// <summary>
        /// 往表格中添加列
        /// </summary>
        /// <param name="sDataField">DataField名称</param>
        /// <param name="HeadText">列名称</param>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // Text column: the BoundField goes to the end of Columns while its extended settings
            // go to the front of ColumnsEx, so ColumnsEx holds the columns added here in reverse
            // order.
            BoundField _bfield = new BoundField();
            _bfield.DataField = sDataField;
            _bfield.HeaderText = HeadText;
            _bfield.ItemStyle.Width = Width;
            _bfield.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(_bfield);

            N_CONTROL.gtGridView_Column _colEx = new N_CONTROL.gtGridView_Column();
            _colEx.DataField = sDataField;
            _colEx.EditType = N_CONTROL.TEditType.Text;            
            _colEx.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, _colEx);
        }    


        /// <summary>
        /// 往表格中添加列
        /// </summary>
        /// <param name="sDataField">DataField名称</param>
        /// <param name="HeadText">列名称</param> 
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Numeric column: right-aligned, with Number editing and the given decimal places;
            // every interval, percentage and floor column here uses 2.
            BoundField _bfield = new BoundField();
            _bfield.DataField = sDataField;
            _bfield.HeaderText = HeadText;
            _bfield.ItemStyle.Width = Width;
            _bfield.HeaderStyle.Width = Width;
            _bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(_bfield);

            N_CONTROL.gtGridView_Column _colEx = new N_CONTROL.gtGridView_Column();
            _colEx.DataField = sDataField;
            _colEx.EditType = N_CONTROL.TEditType.Number;
            _colEx.ShowHint = true;
            _colEx.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, _colEx);
        }

        /// <summary>
        /// 往表格中添加年月列
        /// </summary>
        /// <param name="sDataField">DataField名称</param>
        /// <param name="HeadText">列名称</param>
        private void AddColumn(string sDataField, string HeadText, N_CONTROL.TDateTimeEditKinds DateTimeKind)
        {
            // Date column: width 125 for the DateTime kind, 72 otherwise; InitGridView uses
            // DateTime for the maintenance time.
            BoundField _bfield = new BoundField();
            _bfield.DataField = sDataField;
            _bfield.HeaderText = HeadText;
            _bfield.ItemStyle.Width = (DateTimeKind == N_CONTROL.TDateTimeEditKinds.DateTime ? 125 : 72);
            _bfield.HeaderStyle.Width = (DateTimeKind == N_CONTROL.TDateTimeEditKinds.DateTime ? 125 : 72);
            grdContentGrid.Columns.Add(_bfield);

            N_CONTROL.gtGridView_Column _colEx = new N_CONTROL.gtGridView_Column();
            _colEx.DataField = sDataField;
            _colEx.EditType = N_CONTROL.TEditType.DateTime;
            _colEx.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, _colEx);
        }  
        //--------------------自定义函数--------------------
        #endregion  
}
}

// 面向行的单表维护！
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class CLQDList
        : SingleGridBase // 默认页面基类可修改！
    {
        /// <summary>
        /// Typed access to the master page: the inherited Page.Master is cast to MasterSingleGrid,
        /// so Page_Load can switch the toolbar buttons and assign CurMaster without casting each
        /// time.
        /// </summary>
        public MasterSingleGrid Master // 变成公共属性！默认页面基类可修改！
        {
            get { return (MasterSingleGrid)((Page)this).Master; }
        }

        // 当前页面特殊属性和方法定义
        private SizeWeightEntity entity = new SizeWeightEntity();
        /// <summary>
        /// Query-form entity. Page_Load assigns it to CurQueryEntity, and every handler below reads
        /// its fields (JGCZBID, JGCZBBBID, PXFS, XLXHID, XLGGID, ST, DYDJ, XSBJCLWL and the two
        /// JQPP flags) through that property.
        /// </summary>
        private CableQuoteQuery queryentity = new CableQuoteQuery();

        /// <summary>
        /// Maps a column label from XLJGCZBLM_CLQDL, in the form "第05列", to the display name of
        /// that material column. IfExistMC_Get clears and refills it for the current JGCZBID and
        /// version, and initGrid and SetColumnsVisible read it. Because it is an instance field, it
        /// is empty on every new request until IfExistMC_Get runs.
        /// </summary>
        private Dictionary<string, string> dicHeaderText = new Dictionary<string, string>();
        /// <summary>
        /// Holds the labels whose linked XLXSBJCL_BJHQ is "2", a subset of dicHeaderText.
        /// GetQuerySql decides from this map which of the 80 XLXSCLWLnn columns select a real WL
        /// value and which WLnn aliases get joined, so GetQuerySql must run after IfExistMC_Get.
        /// </summary>
        private Dictionary<string, string> dicHeaderTextCLWL = new Dictionary<string, string>();

        //页面事件处理函数
        protected void Page_Load(object sender, EventArgs e)
        {
            // 设置模块号、模块名称
            this.UMID = 100860002;
            UMName = "线缆销售报价材料清单";
            
            // 必须的初始化
            this.CurMaster = this.Master;
            // These assignments point the base class at this page's grid, entity and query entity.
            // They come before InitPage and before any query handler, since those work through
            // CurEntity and CurQueryEntity rather than through the private fields.
            this.ModuleGV = this.ContentGrid;
            this.CurEntity = this.entity; // 实体类
            this.CurQueryEntity = this.queryentity; // 查询界面实体类

            PageHeight = 600; PageWidth = 750;		// 默认对话框大小
            // 前后端程序地址设置
            this.sURLTarget = "CLQDInfo.aspx";	// 默认值为目录+"Info.aspx"
            this.sQueryURLTarget = "CLQDQuery.aspx";	// 默认值为目录+"Query.aspx"

            // The four key columns identify a row. Every DataKeys lookup in this class reads the
            // values by these names: delete checks, row links, and ratio updates. Renaming one
            // here means changing those lookups as well.
            this.DataKeyNames = new string[] {"XLXSCLQD_XLXHID","XLXSCLQD_XLGGID","XLXSCLQD_XLBZID", "XLXSCLQD_DYDJID"
            };			// 数据表关键字
            // The weight column header gets the unit text from option BJU003 appended to it.
            // GetQuerySql selects the same option as JLDW, so the header and the data column show
            // the same unit.
            this.ContentGrid.FindColumnByFieldName("XLXSCLQD_CLZL").HeaderText = "材料重量(Kg/" + GetOption("BJU003") + ")";
            this.Master.EnableAttachBtn = false; //公用附件框显示
            // New, Copy and Edit are switched off on the master toolbar. On this page, rows are
            // changed through the custom actions further down and through delete.
            this.Master.EnableNewBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableEditBtn = false;
            // ScriptTimeout is in seconds, so a request may run for up to an hour. The batch
            // recalculations below can rewrite every XLXSCLQD row with XLXSCLQD_WPID='ZZZZ'. The
            // same value is assigned again after InitPage.
            Server.ScriptTimeout = 3600;
            this.CanDeleteCheckedRows = true;
            
            #region 请购导入
            if (!IsPostBack)
            {
                // On the first load, a JGCZBIDFromJGCZBML page parameter presets the table and
                // version filters. The grid then opens already narrowed to that table.
                if (!PageParam.GetRTrimString("JGCZBIDFromJGCZBML").Equals(""))
                {
                    CurQueryEntity.FieldByName("JGCZBID").Value = PageParam.GetRTrimString("JGCZBIDFromJGCZBML");
                    CurQueryEntity.FieldByName("JGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBIDFromJGCZBML");
                }
                // The default sort mode makes GetQuerySql end with "order by
                // XLXSCLQD_XLXHID,XLXSCLQD_XH".
                CurQueryEntity.FieldByName("PXFS").Value = "型号+序号"; //排序默认按型号
            }
            #endregion

            // 页面数据初始化！
            this.InitPage(); // 页面初值设置，在数据源绑定之前
            Server.ScriptTimeout = 3600;

            if (!IsPostBack)
            {
                // On the first load, a passed table id always triggers a query. Without one, the
                // query runs when IsDefaultExecute is set. Otherwise the grid stays unbound: the
                // else branch only prepares headers and visibility, and with no JGCZBID every
                // material-item column ends up hidden.
                if (!PageParam.GetRTrimString("JGCZBIDFromJGCZBML").Equals(""))
                {
                    this.Master_OnStandardQuery(null, null);
                }
                else
            {
                if (IsDefaultExecute)
                    this.Master_OnStandardQuery(null, null);
                else
                {
                    IfExistMC_Get();
                    
                    initGrid();
                }
                }
            }
        }           
        
        /// <summary>
        /// Reads the four key values of the row at SelectedIndex, so a row must be selected when
        /// this runs. The row may not be deleted if XLXSJGBMX has any row with the same key, and
        /// the first referencing XLXSJGBMX_JGBID is named in the message. It may also not be
        /// deleted if its XLXSCLQD_WFHANDLER is not blank. After both checks pass, the key goes
        /// into CurEntity.Param and the base delete runs.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            #region 已经过工作流判断
            string sql = "";
            //销售价格表使用判断
            sql = "select top 1 XLXSJGBMX_JGBID from XLXSJGBMX where XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJID";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);

            DataSet ds;
            sqladd.Add(sql);
            sqladd.ParamByName("pXLXHID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim();
            sqladd.ParamByName("pXLGGID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim();
            sqladd.ParamByName("pXLBZID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim();
            sqladd.ParamByName("pDYDJID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim();
            // The query is "select top 1", so at most one referencing row comes back. Its first
            // column is the JGBID shown in the refusal message.
            ds = dberp.OpenDataSet(sqladd);
            //判断该记录是否已被使用，已被销售价格表引用，不可删除
            if (ds != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count >= 1)
            {
                ShowMessage("【" + ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim() + "  " +
                                    ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim() + "  " +
                                    ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim() + "  " +
                                    ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim() +
                                    "】已被销售价格表【" + ds.Tables[0].Rows[0][0].ToString().Trim() + "】使用，不允许删除！");
                return false;
            }

            // The same SqlBuilder is reused: Clear drops the previous text, and the four
            // parameters are assigned again for the second statement.
            sqladd.Clear();
            sqladd.Add(" select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID and isnull(XLXSCLQD_WFHANDLER,' ')<>' ' ");
            sqladd.ParamByName("pXLXHID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim();
            sqladd.ParamByName("pXLGGID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim();
            sqladd.ParamByName("pXLBZID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim();
            sqladd.ParamByName("pDYDJID").Value = ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim();
            ds = dberp.OpenDataSet(sqladd);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ShowMessage("已经过工作流转，不允许直接删除！");
                return false;



            }
            #endregion



            // 在删除检查之前自动赋值。缺省主键值
            //点击删除单个记录时
            this.CurEntity.Param.Add("XLXSCLQD_XLXHID", ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim());
            // The base delete action takes the row key from CurEntity.Param. All four entries must
            // be present before base.Master_BeforeDeleteAction is called.
            this.CurEntity.Param.Add("XLXSCLQD_XLGGID", ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim());
            this.CurEntity.Param.Add("XLXSCLQD_XLBZID", ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim());
            this.CurEntity.Param.Add("XLXSCLQD_DYDJID", ((GridView)this.ContentGrid).DataKeys[((GridView)this.ContentGrid).SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim());

            return base.Master_BeforeDeleteAction(sender, e); // 执行默认操作
        }

        // 删除后的处理
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid refresh runs only when the base delete reports success. The order is:
            // reload conditions, rebuild the header maps, rebuild the SQL, then rebind.
            if (base.Master_AfterDeleteAction(sender, e) == true)
            {
                this.InitEntityByCondition();
                IfExistMC_Get();
                initGrid();

                // GetQuerySql appends each filter value to entity.Param while it writes the
                // matching placeholder. The SQL text and its parameters are therefore produced
                // together, right before GridDataBind uses them.
                this.entity.EntityTable.QuerySelSql = GetQuerySql();
                this.entity.GridDataBind(this.ContentGrid, this.tSession);
                // Clears the selection after rebinding, so an index that pointed at the deleted
                // row does not now point at whichever row moved into its place.
                this.ContentGrid.SelectedIndex = -1;

                return true;
            }
            else 
                return false;
        }
        // 按查询条件查询
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The order matters. InitEntityByCondition loads the query fields. IfExistMC_Get fills
            // the two header maps. initGrid writes headers from them. GetQuerySql uses
            // dicHeaderTextCLWL to choose its columns and joins.
            InitEntityByCondition();
            base.Master_OnStandardQuery(sender, e);
            IfExistMC_Get();
            initGrid();

            //==============注意：使用GridDataBind方法作数据绑定的时候，在构造Select 语句时就必须先构造Where语句！
            entity.EntityTable.QuerySelSql = GetQuerySql();
            // As the base-class note above says, the WHERE part must already be inside QuerySelSql
            // when GridDataBind builds its select.
            entity.GridDataBind(this.ContentGrid, this.tSession);
        }


        // 点击页码以改变页面显示时操作
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebuilds the same state as a standard query, but leaves the binding to the base
            // page-change handler, which is called last with the new QuerySelSql. Other handlers
            // here call this method with null arguments to refresh the grid after batch changes.
            InitEntityByCondition();
            IfExistMC_Get();
            initGrid();

            //==============注意：使用GridDataBind方法作数据绑定的时候，在构造Select 语句时就必须先构造Where语句！
            entity.EntityTable.QuerySelSql = GetQuerySql();

            // Resets the selection before the page changes, so a row index from the old page is
            // not carried over.
            this.ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        // 数据绑定和设置链接参数处理事件
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // For data rows, the row's four key values are pushed into LinkPageParam before the
            // base handler runs. Header and footer rows are skipped, because DataKeys has entries
            // only for data rows.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //查看                
                this.LinkPageParam.AddString("XLXSCLQD_XLXHID", ((GridView)this.ContentGrid).DataKeys[e.Row.RowIndex]["XLXSCLQD_XLXHID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSCLQD_XLGGID", ((GridView)this.ContentGrid).DataKeys[e.Row.RowIndex]["XLXSCLQD_XLGGID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSCLQD_XLBZID", ((GridView)this.ContentGrid).DataKeys[e.Row.RowIndex]["XLXSCLQD_XLBZID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSCLQD_DYDJID", ((GridView)this.ContentGrid).DataKeys[e.Row.RowIndex]["XLXSCLQD_DYDJID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e); // 调用默认工作
        }


        //处理SQL语句
        private string GetQuerySql()
        {
            #region SQL语句构造
            // Builds the grid's select. It first reads XLJGCZBML_CZBLX for the chosen table,
            // because under the "尺重表内容导入行号" sort mode that type decides both an extra join and the
            // ORDER BY. If the table is not found, czblx stays "" and falls through to the default
            // order.
            string czblx = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            sqladd.Clear();
            //哪些尺重表格式类型要显示该功能
            sqladd.Add(" SELECT XLJGCZBML_CZBLX from XLJGCZBML ");
            sqladd.Add(" where XLJGCZBML_JGCZBID=:pJGCZBID ");
            // Only the text before the first '|' of the JGCZBID field is used. For example,
            // "A01|something" becomes "A01", and a value without '|' is used whole. GetQuerySql,
            // IfExistMC_Get and the other handlers split the field the same way.
            sqladd.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
            DataSet ds = dberp.OpenDataSet(sqladd);

            // Only the first returned row is read. With no row, czblx remains empty.
            if (ds.Tables[0].Rows.Count > 0)
            {
                czblx = ds.Tables[0].Rows[0][0].ToString().Trim();
            }

            //确定尺重表类型格式来显示是否显示列 end
            string qrysql =
            " select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID,RTRIM(XLXSCLQD_XLBZID)||'|'|| XLBZ_XLBZLXMC as XLBZ, XLXSCLQD_DYDJID,'" + GetOption("BJU003") + @"' as JLDW, XLXSCLQD_CLZL," +
            @" XLXSCLQD_SL01, XLXSCLQD_SL02, XLXSCLQD_SL03, XLXSCLQD_SL04, XLXSCLQD_SL05, XLXSCLQD_SL06, XLXSCLQD_SL07, XLXSCLQD_SL08, XLXSCLQD_SL09, XLXSCLQD_SL10," +
            @" XLXSCLQD_SL11, XLXSCLQD_SL12, XLXSCLQD_SL13, XLXSCLQD_SL14, XLXSCLQD_SL15, XLXSCLQD_SL16, XLXSCLQD_SL17, XLXSCLQD_SL18, XLXSCLQD_SL19, XLXSCLQD_SL20," +
            @" XLXSCLQD_SL21, XLXSCLQD_SL22, XLXSCLQD_SL23, XLXSCLQD_SL24, XLXSCLQD_SL25, XLXSCLQD_SL26, XLXSCLQD_SL27, XLXSCLQD_SL28, XLXSCLQD_SL29, XLXSCLQD_SL30," +
            @" XLXSCLQD_SL31, XLXSCLQD_SL32, XLXSCLQD_SL33, XLXSCLQD_SL34, XLXSCLQD_SL35, XLXSCLQD_SL36, XLXSCLQD_SL37, XLXSCLQD_SL38, XLXSCLQD_SL39, XLXSCLQD_SL40," +
            @" XLXSCLQD_SL41, XLXSCLQD_SL42, XLXSCLQD_SL43, XLXSCLQD_SL44, XLXSCLQD_SL45, XLXSCLQD_SL46, XLXSCLQD_SL47, XLXSCLQD_SL48, XLXSCLQD_SL49, XLXSCLQD_SL50," +
            @" XLXSCLQD_SL51, XLXSCLQD_SL52, XLXSCLQD_SL53, XLXSCLQD_SL54, XLXSCLQD_SL55, XLXSCLQD_SL56, XLXSCLQD_SL57, XLXSCLQD_SL58, XLXSCLQD_SL59, XLXSCLQD_SL60," +
            @" XLXSCLQD_SL61, XLXSCLQD_SL62, XLXSCLQD_SL63, XLXSCLQD_SL64, XLXSCLQD_SL65, XLXSCLQD_SL66, XLXSCLQD_SL67, XLXSCLQD_SL68, XLXSCLQD_SL69, XLXSCLQD_SL70," +
            " XLXSCLQD_SL71, XLXSCLQD_SL72, XLXSCLQD_SL73, XLXSCLQD_SL74, XLXSCLQD_SL75, XLXSCLQD_SL76, XLXSCLQD_SL77, XLXSCLQD_SL78, XLXSCLQD_SL79, XLXSCLQD_SL80,\r\n";
            // After the fixed 80 quantity columns, this loop always adds 80 XLXSCLWLnn columns, so
            // the result shape does not depend on the template. For i=7 the label is "第07列". If
            // that label is in dicHeaderTextCLWL, the column is "WLID07|name spec" read through
            // alias WL07; otherwise it is a blank literal. Each piece ends with a comma because
            // more columns follow.
            for (int i = 1; i <= 80; i++)
            {
                if (dicHeaderTextCLWL.ContainsKey("第" + i.ToString().PadLeft(2, '0') + "列"))
                    qrysql += String.Format("RTRIM(XLXSCLQDWL_WLID{0}) || '|' ||  RTRIM(ISNULL(WL{0}.WL_MC,' ')) || ' ' || RTRIM(ISNULL(WL{0}.WL_GG,' ')) as XLXSCLWL{0},\r\n", i.ToString().PadLeft(2, '0'));
                else
                    qrysql += String.Format("' ' as XLXSCLWL{0},", i.ToString().PadLeft(2, '0'));

            }
            // XLXSCLQDWL is matched on table, version, XLXSCLQD_JGCZBXH and the import row number
            // XLXSCLQD_DRHH. These are the columns that supply the XLXSCLQDWL_WLIDnn values used
            // in the select list.
            qrysql +=
            @" XLXSCLQD_CPMLID,XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ "
          + @" from XLXSCLQD "
          + @" left join XLBZ on XLBZ_XLBZID = XLXSCLQD_XLBZID "
          +" LEFT JOIN XLXSCLQDWL ON XLXSCLQDWL_JGCZBID = XLXSCLQD_JGCZBID AND XLXSCLQDWL_JGCZBBBID = XLXSCLQD_JGCZBBBID and XLXSCLQD_JGCZBXH = XLXSCLQDWL_JGCZBXH AND XLXSCLQDWL_DRHH = XLXSCLQD_DRHH ";

            // The join added here must agree with the ORDER BY chosen further down. Type B joins
            // XLJGCZBNR and sorts by its DRHH. Types Z, A, C and G join XLXHJGCZBNR and sort by
            // its JGCZBXH and DRHH. Any other type adds no join and falls back to model plus
            // sequence order.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("尺重表内容导入行号"))
            {
                if (czblx.Equals("B"))//步进式，取 XLJGCZBNR_DRHH
                {
                    qrysql +=" left join XLJGCZBNR on XLJGCZBNR_JGCZBID = XLXSCLQD_JGCZBID "
                        + " and XLJGCZBNR_JGCZBBBID = XLXSCLQD_JGCZBBBID "
                        + " and XLJGCZBNR_DRHH =  XLXSCLQD_DRHH ";
                }
                else if (czblx.Equals("Z") || czblx.Equals("A") || czblx.Equals("C") || czblx.Equals("G"))//普通
                {
                    // XLXHJGCZBNR is also matched on JGCZBXH, so rows of different models that
                    // share an import row number each meet their own content row.
                    qrysql +=" left join XLXHJGCZBNR on XLXHJGCZBNR_JGCZBID = XLXSCLQD_JGCZBID "
                        + " and XLXHJGCZBNR_JGCZBBBID = XLXSCLQD_JGCZBBBID "
                        + " and XLXHJGCZBNR_JGCZBXH = XLXSCLQD_JGCZBXH  " //解决转入单个型号（非首个型号）,导入行号的问题
                        + " and XLXHJGCZBNR_DRHH = XLXSCLQD_DRHH ";//若有多个型号用到了 不同的材料，则第一行的材料重量会带到其他型号下。需要做数据订正
                }

            }
            // Aliases WLnn are joined for exactly the labels for which the select loop emitted a
            // WLnn reference. Both loops test the same map, so every alias that is referenced is
            // also defined.
            for (int i = 1; i <= 80; i++)
            {
                if (dicHeaderTextCLWL.ContainsKey("第" + i.ToString().PadLeft(2, '0') + "列"))
                    qrysql += String.Format(" LEFT JOIN WL WL{0} ON WL{0}.WL_WLID =XLXSCLQDWL_WLID{0}  \r\n", i.ToString().PadLeft(2, '0'));

            }

            // The WPID literal is always applied, and "1=1" lets every optional condition below
            // begin with " and".
            qrysql += " where 1=1  and XLXSCLQD_WPID ='ZZZZ' ";
            #region 加查询条件
            // A condition and its parameter are added only when the field is non-empty. The
            // parameter name written here must match the placeholder in the appended text.
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                qrysql += "\r\n and XLXSCLQD_JGCZBID = :pJGCZBID ";
                entity.Param.Add("pJGCZBID", CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
            }

            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim()))
            {
                qrysql += "\r\n and XLXSCLQD_JGCZBBBID = :pJGCZBBBID ";
                entity.Param.Add("pJGCZBBBID", CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            }

            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("CPMLID").Value.Trim()))
            {
                qrysql += "\r\n and XLXSCLQD_CPMLID = :pCPMLID ";
                entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value.Trim());
            }

            #region 型号全匹配

            // Unless XLXHIDJQPP reads "TRUE" (case-insensitive), the model filter is a substring
            // match. For example, "YJV" becomes the pattern "%YJV%". With "TRUE", it is an exact
            // comparison.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {


                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    qrysql += "\r\n and XLXSCLQD_XLXHID like :pXLXHID ";
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    qrysql += "\r\n and XLXSCLQD_XLXHID = :pXLXHID ";
                    entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
                }
            }
            #endregion

            #region 规格全匹配
            // Both the column and the input have '*' replaced by '×' before comparing, so input
            // "3*4" matches a stored "3×4". In the partial-match mode, the input is wrapped in '%'
            // on both sides.
            if (!CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {


                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    qrysql += "  and replace(XLXSCLQD_XLGGID,'*','×') like :pXLGGID ";
                    entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                }
            }
            else
            {

                string xlggid = CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!String.IsNullOrEmpty(xlggid))
                {
                    // In exact mode, a value with two or more non-empty comma-separated parts is
                    // passed whole to CMISproDataBase.GetWhereEqual. For example, "3*4,3*6"
                    // becomes "3×4,3×6" before the call. A single part uses one equality
                    // parameter.
                    string[] xlgi = xlggid.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
                    if (xlgi.Length >= 2)
                    {
                        qrysql += "  and " + CMISproDataBase.GetWhereEqual(" replace(XLXSCLQD_XLGGID,'*','×')", xlggid.Replace('*', '×'));
                    }
                    else
                    {
                        qrysql += "  and replace(XLXSCLQD_XLGGID,'*','×') = :pXLGGID ";
                        entity.Param.Add("pXLGGID", CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                    }
                }
            }
           


            #endregion;

            // ST is compared with XLXSCLQD_XLBZID, and DYDJ with XLXSCLQD_DYDJID. Both are exact
            // matches.
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                qrysql += "\r\n and XLXSCLQD_XLBZID = :pST ";
                entity.Param.Add("pST", CurQueryEntity.FieldByName("ST").Value.Trim());
            }
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                qrysql += "\r\n and XLXSCLQD_DYDJID = :pDYDJ ";
                entity.Param.Add("pDYDJ", CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }
            // Any PXFS value other than the two known texts, including an empty one, gets the
            // model plus sequence order.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("型号+序号"))
            {
                qrysql += " order by XLXSCLQD_XLXHID,XLXSCLQD_XH ";
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("尺重表内容导入行号"))
            {
                // Sorting by XLJGCZBNR_DRHH is valid only because the type-B join above added that
                // table. The Z, A, C and G branch likewise relies on the XLXHJGCZBNR join.
                if (czblx.Equals("B"))//步进式，取 XLJGCZBNR_DRHH
                {
                    qrysql += " order by XLJGCZBNR_DRHH ";
                }
                else if (czblx.Equals("Z") || czblx.Equals("A") || czblx.Equals("C") || czblx.Equals("G"))//普通
                {
                    qrysql += " order by XLXHJGCZBNR_JGCZBXH,XLXHJGCZBNR_DRHH  ";
                }
                else
                {
                    qrysql += " order by XLXSCLQD_XLXHID,XLXSCLQD_XH ";
                }

            }
            else
            {
                qrysql += " order by XLXSCLQD_XLXHID,XLXSCLQD_XH ";
            }
            #endregion

            return qrysql;
            #endregion
        }

        #region 根据选择的模板显示材料列
        /// <summary>
        /// Rebuilds both header maps for the chosen table and version, then sets column visibility.
        /// The grid layout is interleaved: the material column for label i sits at index 2i+4 and
        /// its material-item column at 2i+5. For i=1 that is 6 and 7; for i=80 it is 164 and 165.
        /// The grid must therefore have at least 166 columns in that order.
        /// </summary>
        public void IfExistMC_Get()
        {
            this.dicHeaderText.Clear();
            this.dicHeaderTextCLWL.Clear();
            if (this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim() == "")
            {
                // With no table chosen, all 80 material-item columns are hidden. The material
                // columns keep whatever visibility they already had.
                for (int i = 1; i <= 80; i++)
                {
                    this.ContentGrid.Columns[2 * i + 5].Visible = false;
                }
            }
            else
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqladd = new SqlBuilder(dberp);
                sqladd.Add(" select XLXSBJCL_BJHQ,XLJGCZBLM_CLQDL, ");
                // The display name comes from the linked XLXSBJCL_BJCLMC when a material id is
                // set, and otherwise from the table's own XLJGCZBLM_CZBLMMC.
                sqladd.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then XLJGCZBLM_CZBLMMC else XLXSBJCL_BJCLMC end as CLMC");
                sqladd.Add(" from XLJGCZBLM ");
                sqladd.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                sqladd.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and  XLJGCZBLM_JGCZBBBID =:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                sqladd.Add(" order by XLJGCZBLM_CLQDL ");
                sqladd.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                sqladd.ParamByName("pJGCZBBBID").Value = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
                DataSet ds = dberp.OpenDataSet(sqladd);
                // Rows arrive ordered by label and only with a non-blank label. Labels must be
                // unique within a table and version, because Dictionary.Add throws on a duplicate
                // key.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    dicHeaderText.Add(ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds.Tables[0].Rows[i]["CLMC"].ToString().Trim());

                    // Only labels whose material has XLXSBJCL_BJHQ equal to "2" get a
                    // material-item column. This second map drives both the WL joins and the
                    // item-column visibility.
                    if (ds.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2") )
                    {
                        dicHeaderTextCLWL.Add(ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds.Tables[0].Rows[i]["CLMC"].ToString().Trim());
                    }
                }

                // Visibility is applied only on this path, once dicHeaderText is filled.
                SetColumnsVisible(); 
            }
            
        }

        /// <summary>
        /// Copies names from dicHeaderText into the headers of the material columns at 2i+4. A
        /// label that is missing or has a blank name leaves that column's existing header
        /// untouched.
        /// </summary>
        private void initGrid()
        {
            for (int i = 1; i <= 80; i++)
            {
                string cl = "第" + i.ToString().PadLeft(2, '0') + "列";
                string ht = "";
                if (this.dicHeaderText.ContainsKey(cl))
                {
                    ht = this.dicHeaderText[cl].Trim();
                }
                if (ht != "")
                {
                    this.ContentGrid.Columns[2 * i - 1 + 5].HeaderText = ht;
                }
            }
        }
        // 点击[查询]按钮以显示列头
        private void SetColumnsVisible()
        {
            // With an empty map, for example when the table has no labelled columns, no visibility
            // is changed here.
            if (this.dicHeaderText.Count > 0)
            {
                for (int i = 1; i <= 80; i++)
                {
                    string cl = "第" + i.ToString().PadLeft(2, '0') + "列";
                    string ht = "";
                    if (this.dicHeaderText.ContainsKey(cl))
                    {
                        ht = this.dicHeaderText[cl].Trim();
                    }
                    // Item columns are shown only when the XSBJCLWL query field is "TRUE" and the
                    // label is in dicHeaderTextCLWL. Otherwise they are hidden.
                    if (!this.CurQueryEntity.FieldByName("XSBJCLWL").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                    {
                        this.ContentGrid.Columns[2 * i + 5].Visible = false;    //物料列
                    }
                    else
                    {
                        this.ContentGrid.Columns[2 * i + 5].Visible = dicHeaderTextCLWL.ContainsKey(cl);    //物料列
                    }

                    // A material column is visible exactly when its label has a non-blank name.
                    this.ContentGrid.Columns[2 * i - 1 + 5].Visible = (ht != "");    //材料列
                }
            }
        }

        #endregion

        #region 请购导入

        /// <summary>
        /// Returns true when an XLXSCLQD row with all four key values exists, and false on an empty
        /// or missing result.
        /// </summary>
        private bool IsExistsJL(string sXLXHID,string sXLGGID,string sST,string sDYDJ)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            sqladd.Clear();
            sqladd.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:XLXSCLQD_XLXHID and XLXSCLQD_XLGGID=:XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID ");
            sqladd.ParamByName("XLXSCLQD_XLXHID").Value = sXLXHID;
            sqladd.ParamByName("XLXSCLQD_XLGGID").Value = sXLGGID;
            sqladd.ParamByName("XLXSCLQD_XLBZID").Value = sST;
            sqladd.ParamByName("XLXSCLQD_DYDJID").Value = sDYDJ;
            DataSet ds = dberp.OpenDataSet(sqladd);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the trimmed XLXSBJCL_BJCLMC for the id, or "" when no row is found.
        /// </summary>
        private string GetBJCLMC(string sBJCLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            sqladd.Add("select XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJCLID=:pBJCLID ");
            sqladd.ParamByName("pBJCLID").Value = sBJCLID.Trim();
            DataSet ds = dberp.OpenDataSet(sqladd);
            string rtn = "";
            if(ds.Tables[0].Rows.Count >0)
            {
                rtn = ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return rtn;
        }

        /// <summary>
        /// Returns distinct table and version pairs, with the table name, that have WPID rows whose
        /// four key values appear in XLXSJGBYZZ1 for the given JGBID and YZID. An empty sJGCZBID
        /// leaves out the table condition and returns every such pair. That is how the append
        /// action covers all tables at once.
        /// </summary>
        private DataSet GetJGCZBbyYZXX(string sJGCZBID, string sJGCZBBBID, string sYZID, string sJGBID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            sqladd.Clear();
            sqladd.Add(@" select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_JGCZBMC as JGCZBMC  from XLXSCLQD  
                        left join XLJGCZBML on XLXSCLQD_JGCZBID=XLJGCZBML_JGCZBID and XLXSCLQD_JGCZBBBID=XLJGCZBML_JGCZBBBID
                        where XLXSCLQD_WPID='ZZZZ' and exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID
                        and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID)  ");
            if(!string.IsNullOrEmpty(sJGCZBID))
            {
                sqladd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                sqladd.ParamByName("pJGCZBID").Value = sJGCZBID;
                sqladd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            }
            sqladd.Add(" order by XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBID");
            // pJGBID and pYZID are assigned after the optional condition. Their placeholders are
            // in the first statement text, so they are needed in both cases.
            sqladd.ParamByName("pJGBID").Value = sJGBID;
            sqladd.ParamByName("pYZID").Value = sYZID;
            return dberp.OpenDataSet(sqladd);

        }

        /// <summary>
        /// Returns the labels in a table and version already tied to this material. The caller
        /// treats one row as "reuse this column", none as "append a new column", and more than one
        /// as an error.
        /// </summary>
        private DataSet GetCLQDLbyBJCLID(string sJGCZBID, string sJGCZBBBID, string sBJCLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            sqladd.Clear();
            sqladd.Add(@"select XLJGCZBLM_CLQDL 
                                from XLJGCZBLM 
                                where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and XLJGCZBLM_BJCLID=:pBJCLID ");
            sqladd.ParamByName("pJGCZBID").Value = sJGCZBID;
            sqladd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            sqladd.ParamByName("pBJCLID").Value = sBJCLID;
            return dberp.OpenDataSet(sqladd);
        }

        /// <summary>
        /// Takes characters 2 and 3 of each label of column type '4'; for example, "第12列" gives
        /// "12". Because the labels are zero-padded to two digits, the string maximum equals the
        /// numeric maximum. The result is 0 when no row exists or the text does not parse.
        /// </summary>
        private int GetMaxCLQDL(string sJGCZBID, string sJGCZBBBID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            sqladd.Clear();
            sqladd.Add(@"select max(SUBSTRING(XLJGCZBLM_CLQDL,2,2)) 
                                from XLJGCZBLM 
                                where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and XLJGCZBLM_ZDLMLX='4' 
                                group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID ");
            sqladd.ParamByName("pJGCZBID").Value = sJGCZBID;
            sqladd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            DataSet ds = dberp.OpenDataSet(sqladd);
            int num = 0;
            if (ds.Tables[0].Rows.Count > 0)
                num = CMISproConvert.StrToInt(ds.Tables[0].Rows[0][0].ToString().Trim(), 0);

            return num;
        }

        /// <summary>
        /// Fills the append-material dropdown. Each node value is "YZID|BJCLID|YZMC|JGBID", and
        /// btnZJCLLM_MenuItemClick splits it back by position, so none of the four parts may
        /// contain '|'. MenuAreaUpdate then re-renders the menu area with the new nodes.
        /// </summary>
        protected void btnZJCLLM_DropDown(object sender, EventArgs e)
        {   
            #region 下拉列表

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            sqladd.Clear();
            //只取因子表中设置为材料类别为科重表中的最细颗粒度的因子
            sqladd.Add("select distinct XLXSTZYZ_XSXH,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID from XLXSTZYZ where ISNULL(XLXSTZYZ_BJCLID,' ')<>' ' and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            // Candidate factors are those with a material id, XLXSTZYZ_MXBH 'JZJ' and
            // XLXSTZYZ_TJYS '1', listed in display order.
            DataSet ds = dberp.OpenDataSet(sqladd);
            this.btnAppendMaterial.Nodes.Clear();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string sYZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sYZMC = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string sJGBID = ds.Tables[0].Rows[i]["XLXSTZYZ_JGBID"].ToString().Trim();
                    string sBJCLID = ds.Tables[0].Rows[i]["XLXSTZYZ_BJCLID"].ToString().Trim();
                    this.btnAppendMaterial.Nodes.Add(new gtTreeNode(sYZID + "|" + sBJCLID + "|" + sYZMC + "|" + sJGBID, sYZMC));
                }
            }

            this.MenuAreaUpdate();
            #endregion
        }
        /// <summary>
        /// Appends a factor's material as a column to every affected table and then copies the
        /// factor values into that column. The work takes two round trips: the first click
        /// registers and asks the confirmation, and the repost with the answer carries out the
        /// change. All inserts and updates share one transaction, so any error undoes the whole
        /// batch.
        /// </summary>
        protected void btnZJCLLM_MenuItemClick(object sender, string sValue)
        {
            Dictionary<string, string> dicCLQDL = new Dictionary<string, string>();
           
            // The parts are read by position, in the order btnZJCLLM_DropDown joined them: factor
            // id, material id, factor name, price table id.
            string sYZID = sValue.Split('|')[0];
            string sBJCLID = sValue.Split('|')[1];
            string sYZMC = sValue.Split('|')[2];
            string sJGBID = sValue.Split('|')[3];

            //先获取标准材料名称
            string sBJCLMC = GetBJCLMC(sBJCLID);

            InitEntityByCondition();

            string sMsgContent = "";
            // An empty table filter means the change will reach every table covered by that price
            // table, and the message says so.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                sMsgContent = string.Format("将对所有存在【{0}】调价表覆盖产品的尺重表追加材料栏目【{1}】，是否继续？",sJGBID,sBJCLMC);
            }
            else
                sMsgContent = string.Format("将对当前尺重表追加材料栏目【{0}】，是否继续？" , sBJCLMC);

            Confirm.Register("IsQD", sMsgContent);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // An empty answer means the question has not been asked yet. "N" cancels. Any other
            // answer goes on to the update, and "Y" also clears the stored answer first.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                // The current table filter is passed through. When it is empty, GetJGCZBbyYZXX
                // returns all matching tables.
                DataSet dsjgcz = GetJGCZBbyYZXX(CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0], CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim(), sYZID, sJGBID);
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqladd = new SqlBuilder(dberp);
               
                if (dsjgcz.Tables[0].Rows.Count > 0)
                {
                    try
                    {
                        // The transaction covers the column inserts for all tables and the value
                        // updates that follow.
                        dberp.BeginTrans();
                        for (int i = 0; i < dsjgcz.Tables[0].Rows.Count; i++)
                        {
                            string sJGCZBID = dsjgcz.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();
                            string sJGCZBBBID = dsjgcz.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                            string sJGCZBMC = dsjgcz.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim();
                            DataSet ds = GetCLQDLbyBJCLID(sJGCZBID, sJGCZBBBID, sBJCLID);
                            // More than one column for the same material makes the target column
                            // ambiguous. The exception rolls back all columns already inserted for
                            // earlier tables in this batch.
                            if (ds.Tables[0].Rows.Count > 1)
                            {
                                string sErr = string.Format("【{0}|{1}|{2}】存在多个{3}栏目，无法继续追加材料栏目！", sJGCZBID, sJGCZBMC, sJGCZBBBID, sBJCLMC);
                                throw new Exception(sErr);
                            }
                            else if (ds.Tables[0].Rows.Count == 1)
                                dicCLQDL.Add(sJGCZBID + "|" + sJGCZBBBID, ds.Tables[0].Rows[0][0].ToString().Trim());
                            else
                            {
                                //判断当前尺重表格式材料列号是否已经大于80了
                                int maxnum = GetMaxCLQDL(sJGCZBID, sJGCZBBBID);
                                
                                // The quantity columns only go up to SL80, so a table whose
                                // highest type-4 label is already 80 cannot take another column.
                                if (maxnum >= 80)
                                {
                                    string sErr = string.Format("【{0}|{1}|{2}】已有材料栏目数量大于等于80，无法继续追加材料栏目！", sJGCZBID, sJGCZBMC, sJGCZBBBID);
                                    throw new Exception(sErr);
                                }
                                else
                                {
                                    // The new label is one past the current maximum. For example,
                                    // a maximum of 12 gives "第13列".
                                    maxnum += 1;
                                    dicCLQDL.Add(sJGCZBID + "|" + sJGCZBBBID, "第" + maxnum.ToString().PadLeft(2, '0') + "列");
                                    //把计算因子对应的每个材料追加为尺重表的材料栏目
                                    sqladd.Clear();
                                    sqladd.Add(@" insert into XLJGCZBLM(XLJGCZBLM_JGCZBID,XLJGCZBLM_WHRID,XLJGCZBLM_WHR,XLJGCZBLM_WHSJ,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLJGCZBLM_HLMLX,XLJGCZBLM_ZDLMLX,XLJGCZBLM_JGCZBBBID)
                                                       values(:pJGCZBID,:pWHRID,:pWHR,:pWHSJ,:pCZBLMBH,:pCZBLMMC,:pCLQDL,:pBJCLID,:pHLMLX,:pZDLMLX,:pJGCZBBBID)");
                                    // This condition is passed as text, not as parameters, so
                                    // single quotes in the ids are doubled.
                                    string strWhere = "XLJGCZBLM_JGCZBID ='" + sJGCZBID.Replace("'", "''") + "' and XLJGCZBLM_JGCZBBBID='" + sJGCZBBBID.Replace("'", "''") + "'"; 
                                    // The item number is the current maximum XLJGCZBLM_CZBLMBH for
                                    // the table and version plus one, padded to two digits. For
                                    // example, 9 gives "10".
                                    int maxCZBLMBH = CMISproDataBase.GetMaxXH("DBERP", "XLJGCZBLM", "XLJGCZBLM_CZBLMBH", strWhere) + 1;
                                    sqladd.ParamByName("pJGCZBID").Value = sJGCZBID;
                                    sqladd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                                    sqladd.ParamByName("pWHRID").Value = tSession.UserId;
                                    sqladd.ParamByName("pWHR").Value = tSession.UserName;
                                    sqladd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    sqladd.ParamByName("pCZBLMBH").Value = maxCZBLMBH.ToString().PadLeft(2, '0');
                                    sqladd.ParamByName("pCZBLMMC").Value = sBJCLMC;
                                    sqladd.ParamByName("pCLQDL").Value = "第" + maxnum.ToString().PadLeft(2, '0') + "列";
                                    sqladd.ParamByName("pBJCLID").Value = sBJCLID;
                                    sqladd.ParamByName("pHLMLX").Value = "Z";
                                    // ZDLMLX '4' is the column type GetMaxCLQDL counts, so the
                                    // inserted label is included in the next maximum.
                                    sqladd.ParamByName("pZDLMLX").Value = "4";
                                    dberp.ExecSQL(sqladd);
                                }
                            }
                        }

                        //应该把计算因子对应的每个材料应该取节点价格表XLXSJGBYZZ1的对应因子值更新到尺重表下的那个材料栏目，必须覆盖
                        foreach (string tmp in dicCLQDL.Keys)
                        {
                            // The dictionary key is "table|version", split back here.
                            // GetJGCZBbyYZXX returns distinct pairs, so each key is added once.
                            string sJGCZBID = tmp.Split('|')[0];
                            string sJGCZBBBID = tmp.Split('|')[1];
                            string sCLQDL = dicCLQDL[tmp];
                            sqladd.Clear();
                            // Substring(1, 2) takes the two digits of the label. For example,
                            // "第13列" selects column XLXSCLQD_SL13.
                            sqladd.Add(@"update XLXSCLQD set XLXSCLQD_SL" + sCLQDL.Substring(1, 2) + @" = 0 
                                                 where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID ");
                            sqladd.ParamByName("pJGCZBID").Value = sJGCZBID;
                            sqladd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            // The column is zeroed for the whole table and version first. The
                            // merge below sets only rows with a matching XLXSJGBYZZ1 entry, so the
                            // other rows end at 0 instead of keeping an old value.
                            dberp.ExecSQL(sqladd);  //先执行一下清0
                            sqladd.Clear();
                            // The merge matches on the four key columns plus WPID, table and
                            // version. It overwrites the column with XLXSJGBYZZ1_YZZ and leaves
                            // unmatched rows at the 0 just written.
                            sqladd.Add(String.Format(@"merge into XLXSCLQD tar 
                                                using (  
                                                        select XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZZ from XLXSJGBYZZ1 
                                                        where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_YZID=:pYZID
                                                        ) sor
                                                        on ( tar.XLXSCLQD_XLXHID=sor.XLXSJGBYZZ1_XLXHID and tar.XLXSCLQD_XLGGID=sor.XLXSJGBYZZ1_XLGGID
                                                             and tar.XLXSCLQD_XLBZID=sor.XLXSJGBYZZ1_XLBZID and tar.XLXSCLQD_DYDJID=sor.XLXSJGBYZZ1_DYDJID
                                                        and tar.XLXSCLQD_WPID='ZZZZ' and tar.XLXSCLQD_JGCZBID=:pJGCZBID and tar.XLXSCLQD_JGCZBBBID=:pJGCZBBBID) 
                                                        when matched then 
                                                        update set tar.XLXSCLQD_SL{0}=sor.XLXSJGBYZZ1_YZZ ", sCLQDL.Substring(1,2)));
                            sqladd.ParamByName("pJGBID").Value = sJGBID;
                            sqladd.ParamByName("pYZID").Value = sYZID;
                            sqladd.ParamByName("pJGCZBID").Value = sJGCZBID;
                            sqladd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            dberp.ExecSQL(sqladd);
                        }

                        ShowMessage("追加材料栏目成功！");
                        // The success message is queued before the commit. If CommitTrans throws,
                        // the catch rolls back and shows the error instead.
                        dberp.CommitTrans();
                        moduleGV_PageIndexChanging(null, null);
                    }
                    catch (Exception err)
                    {
                        // A rollback here also covers the label rows inserted earlier in this
                        // batch.
                        dberp.RollbackTrans();
                        ShowMessage(err.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Runs when btnRefresh1 is triggered. Its client id is handed to the ratio dialog by
        /// btnSZCLJGBL_Click. It expects txtCLMXList to hold comma-separated column numbers and
        /// txtCLJGBL to hold one ratio, and sets XLXSCLQD_CLJGBLnn to that ratio for each listed
        /// column on each chosen row. If txtCLMXList is empty, it just clears both fields and
        /// requeries.
        /// </summary>
        protected void btnRefreshDR_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtCLMXList.Value.Trim()))
            {
                string[] strSelectedRows;
                // In checkbox mode with checked rows, those row indexes are used. Otherwise only
                // the selected row is used.
                if (this.ContentGrid.CheckBox && !string.IsNullOrEmpty(this.ContentGrid.CheckedRowIndexs))
                    strSelectedRows = this.ContentGrid.CheckedRowIndexs.Split(',');
                else
                {
                    strSelectedRows = new string[1];
                    strSelectedRows[0] = this.ContentGrid.SelectedIndex.ToString();
                }
                for (int i = 0; i < strSelectedRows.Length; i++)
                {
                    string sXLXHID = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(strSelectedRows[i])]["XLXSCLQD_XLXHID"].ToString().Trim();
                    string sXLGGID = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(strSelectedRows[i])]["XLXSCLQD_XLGGID"].ToString().Trim();
                    string sST = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(strSelectedRows[i])]["XLXSCLQD_XLBZID"].ToString().Trim();
                    string sDYDJ = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(strSelectedRows[i])]["XLXSCLQD_DYDJID"].ToString().Trim();

                    TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sqladd = new SqlBuilder(dberp);
                    // Each row gets its own transaction. When a later row fails, the rows before
                    // it stay committed.
                    dberp.BeginTrans();
                    try
                    {
                        string clxxsql = "";
                        // A blank or unparseable ratio falls back to 1.
                        double cljgbl = CMISproConvert.StrToFloat(this.txtCLJGBL.Value.Trim(), 1);
                        string[] sCLMXArr = this.txtCLMXList.Value.Trim().Split(',');
                        for (int j = 0; j < sCLMXArr.Length; j++)
                        {
                            if (clxxsql.Equals(""))
                            {
                                // Each number is parsed and padded to two digits. For example,
                                // list "3,12" with ratio 0.8 gives "XLXSCLQD_CLJGBL03 =0.8 ,
                                // XLXSCLQD_CLJGBL12 =0.8".
                                clxxsql = " XLXSCLQD_CLJGBL" + CMISproConvert.StrToInt(sCLMXArr[j].Trim()).ToString().PadLeft(2, '0') + " =" + cljgbl;
                            }
                            else
                            {
                                clxxsql = clxxsql + " , XLXSCLQD_CLJGBL" + CMISproConvert.StrToInt(sCLMXArr[j].Trim()).ToString().PadLeft(2, '0') + " =" + cljgbl;
                            }

                        }

                        if (!clxxsql.Equals(""))
                        {
                            sqladd.Clear();
                            sqladd.Add("update XLXSCLQD set " + clxxsql + " where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                            sqladd.ParamByName("pXLXHID").Value = sXLXHID;
                            sqladd.ParamByName("pXLGGID").Value = sXLGGID;
                            sqladd.ParamByName("pXLBZID").Value = sST;
                            sqladd.ParamByName("pDYDJID").Value = sDYDJ;
                            dberp.ExecSQL(sqladd);
                            dberp.CommitTrans();
                        }
                    }
                    catch (Exception err)
                    {
                        // On failure, both fields are cleared, the current row is rolled back, and
                        // the method returns before the requery below.
                        txtCLMXList.Value = "";
                        txtCLJGBL.Value = "";
                        dberp.RollbackTrans();
                        ShowMessage(err.Message);
                        return;
                    }
                }
            }

            // The fields are cleared so a later repost does not apply the same ratios again. The
            // requery and FormAreaUpdate then show the new values.
            txtCLMXList.Value = "";
            txtCLJGBL.Value = "";
            this.Master_OnStandardQuery(null, null);
            FormAreaUpdate();
        }

        /// <summary>
        /// Opens the ratio dialog for the chosen table and version. The hidden fields are cleared
        /// first, so btnRefreshDR_Click sees only what the dialog sets.
        /// </summary>
        protected void btnSZCLJGBL_Click(object sender, EventArgs e)
        {
            this.txtCLJGBL.Value = "";

            this.txtCLMXList.Value = "";
            this.InitEntityByCondition();

            // Either checked rows in checkbox mode or a selected row is required, because
            // btnRefreshDR_Click resolves the target rows from these.
            if ((!this.ContentGrid.CheckBox || string.IsNullOrEmpty(this.ContentGrid.CheckedRowIndexs)) && this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择记录！");
                return;
            }

            TPageParams pp = new TPageParams();
            pp.UrlPath = "CLQD_SZCLJGBL.aspx";
            pp.AddString("JGCZBID", this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
            pp.AddString("JGCZBBBID", this.CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            // The dialog receives btnRefresh1's client id. That button's handler,
            // btnRefreshDR_Click, applies the chosen ratios.
            pp.AddString("RefreshCtrlID", this.btnRefresh1.ClientID.Trim());
            this.OpenDialog(pp);
        }

        #endregion

        #region 计算材料重量
        /// <summary>
        /// Asks for confirmation with the same two-round-trip pattern as the append action, then
        /// recomputes weights for the current table or for all tables. Unlike the append action,
        /// this path opens no transaction here.
        /// </summary>
        protected void btnJSCLZL_OnClick(object sender, EventArgs e)
        {
            InitEntityByCondition();
            string sMsgContent = "";
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                sMsgContent = "将按结构尺重表依次重新计算材料重量，是否继续？";
            }
            else
                sMsgContent = "将重新计算当前结构尺重表下的材料重量，是否继续？";
            

            Confirm.Register("IsQD", sMsgContent);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqladd = new SqlBuilder(dberp);
                // The grid is reloaded afterwards through moduleGV_PageIndexChanging with null
                // arguments.
                UpdateCLZL(dberp, sqladd);

                ShowMessage("材料重量计算完成！");
                moduleGV_PageIndexChanging(null, null);
            }
        }

        /// <summary>
        /// With a table filter, only that table and version are recomputed. Without one, each
        /// distinct table and version with WPID rows is recomputed in turn, in table id order.
        /// </summary>
        protected void UpdateCLZL(TDatabase dberp, SqlBuilder sql)
        {
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                UpdatCLZL(dberp, sql, CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0], CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            }
            else
            {
                sql.Clear();
                // The same SqlBuilder is reused inside the loop. UpdatCLZL clears it each time,
                // and the result set has already been read into ds.
                sql.Add("select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID from XLXSCLQD where XLXSCLQD_WPID ='ZZZZ' order by XLXSCLQD_JGCZBID ");
                DataSet ds = dberp.OpenDataSet(sql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string sJGCZBID = ds.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();
                    string sJGCZBBBID = ds.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                    UpdatCLZL(dberp, sql, sJGCZBID, sJGCZBBBID);
                }
            }

        }

        /// <summary>
        /// Recomputes three weights for every WPID row of one table and version. Each counted
        /// column contributes SLnn*CLJGBLnn*(1+SHLnn/100). CLZL sums all counted columns, TZL sums
        /// those whose material has JTZ 'Y', and LZL sums those with JLZ 'Y'. Worked example: with
        /// SL01=10, CLJGBL01=1 and SHL01=2, column 01 gives 10.2. With SL03=5, CLJGBL03=0.8 and
        /// SHL03=0, column 03 gives 4. So CLZL is 14.2; TZL is 10.2 if only 01 has JTZ 'Y', and LZL
        /// is 4 if only 03 has JLZ 'Y'.
        /// </summary>
        public static void UpdatCLZL(TDatabase dberp, SqlBuilder sql, string sJGCZBID, string sJGCZBBBID)
        {
            sql.Clear();

            sql.Add(@" select XLJGCZBLM_CLQDL,XLXSBJCL_JTZ,XLXSBJCL_JLZ ");
            sql.Add(" from XLJGCZBLM ");
            sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            // Columns with a blank label are skipped. A material with XLXSBJCL_BJJZ 'N' is
            // excluded, while a missing material or a null BJJZ still counts, because of
            // isnull(...,'Y').
            sql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID =:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            //不计重的材料不考虑
            sql.Add("  and isnull(XLXSBJCL_BJJZ,'Y')<>'N'");
            sql.Add(" order by XLJGCZBLM_CLQDL ");
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            DataSet ds = dberp.OpenDataSet(sql);



            // The statement is built piece by piece, and the column number comes from the label
            // with 第 and 列 removed. For example, "第03列" gives SL03, CLJGBL03 and SHL03.
            sql.Clear();
            sql.Add("update XLXSCLQD set ");
            if (ds.Tables[0].Rows.Count > 0)
            {
                sql.Add("XLXSCLQD_CLZL=(");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (i == 0)
                        sql.Add(String.Format(@"XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                    else
                        sql.Add(String.Format(@"+XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                }
                sql.Add("), ");

                // TZL and LZL start from the literal 0, so a table with no JTZ or no JLZ materials
                // still gets a valid expression, equal to 0.
                sql.Add("XLXSCLQD_TZL=0");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[i]["XLXSBJCL_JTZ"].ToString().Trim().Equals("Y"))
                    {
                        sql.Add("+" + String.Format(@"XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                    }
                }
                sql.Add(", ");
                sql.Add("XLXSCLQD_LZL=0");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[i]["XLXSBJCL_JLZ"].ToString().Trim().Equals("Y"))
                    {
                        sql.Add("+" + String.Format(@"XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                    }
                }
            }
            else
                sql.Add("XLXSCLQD_CLZL=0,XLXSCLQD_TZL=0,XLXSCLQD_LZL=0");

            // The update is limited to WPID rows of the one table and version.
            sql.Add(" where XLXSCLQD_WPID ='ZZZZ' and XLXSCLQD_JGCZBID = :pJGCZBID and  XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            dberp.ExecSQL(sql);
        }

        #endregion



        #region 计算因子损耗率
        /// <summary>
        /// Recomputes the SHLnn rates. First all 80 rates are set to 0, for one table or for every
        /// WPID row. Then, by the factor type in sTJYS ("2", "6" or "7"), the matching factor
        /// values are summed per label and written into SHLnn. Any other sTJYS leaves the rates at
        /// 0.
        /// </summary>
        public static void UpdateSHL(TDatabase dberp, SqlBuilder sql, string sJGCZBID, string sJGCZBBBID, string sTJYS)
        {
            //因子类型是型号才能走到这个方法
            //清0所有的损耗率，部分损耗率的材料栏目可以不显示，但必须保证所有的损耗率材料栏目均是0
            if (!String.IsNullOrEmpty(sJGCZBID))
            {
                sql.Clear();
                sql.Add("update XLXSCLQD set ");
                // SHL01 to SHL79 are emitted with trailing commas, and SHL80 is written separately
                // so the SET list does not end in a comma. The same split is used in every
                // 80-column list in this method.
                for (int i = 1; i < 80; i++)
                {
                    sql.Add(String.Format(@"XLXSCLQD_SHL{0}=0,", i.ToString().PadLeft(2, '0')));
                }
                sql.Add("XLXSCLQD_SHL80=0 ");
                sql.Add("where XLXSCLQD_WPID='ZZZZ'");
                sql.Add("  and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                dberp.ExecSQL(sql);
            }
            else
            {
                sql.Clear();
                sql.Add("update XLXSCLQD set ");
                for (int i = 1; i < 80; i++)
                {
                    sql.Add(String.Format(@"XLXSCLQD_SHL{0}=0,", i.ToString().PadLeft(2, '0')));
                }
                sql.Add("XLXSCLQD_SHL80=0 ");
                sql.Add("where XLXSCLQD_WPID='ZZZZ'");
                dberp.ExecSQL(sql);
            }

            if (!String.IsNullOrEmpty(sJGCZBID))
            {
                // Type 2 matches factor rows through the model's XLXHB_CPYT. A DYDJFL or DTCLID
                // value of ' ' matches any row; otherwise it must equal the row's value. BJCLID
                // must equal the column's material. YZZ values are first summed across all type-2
                // factors per matching key.
                if (sTJYS.Equals("2"))
                {
                    sql.Clear();
                    sql.Add(" merge into XLXSCLQD tar ");
                    sql.Add(" using ( ");
                    sql.Add(" select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,");
                    for (int i = 1; i < 80; i++)
                    {
                        // This pivot turns one joined row per label into 80 columns per key.
                        // sum(case ... ) adds YZZ into SHLnn when the label is "第nn列". When all
                        // contributions are null, the sum is null and the update's isnull turns it
                        // into 0.
                        sql.Add(String.Format(@"sum(case when XLJGCZBLM_CLQDL='{0}' then YZZ else 0 end) as SHL{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add(" sum(case when XLJGCZBLM_CLQDL='第80列' then YZZ else 0 end) as SHL80");
                    sql.Add(" from XLXSCLQD");
                    sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                    sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                    sql.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    sql.Add(" left join");
                    sql.Add(" (select XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_DTCLID,XLXSJGBYZZ2_BJCLID,sum(XLXSJGBYZZ2_YZZ) as YZZ");
                    sql.Add("  from XLXSTZYZ,XLXSJGBYZZ2");
                    sql.Add("  where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='2' and XLXSJGBYZZ2_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ2_YZID=XLXSTZYZ_YZID");
                    sql.Add("  group by XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_DTCLID,XLXSJGBYZZ2_BJCLID");
                    sql.Add("  ) JGBYZZ2 on XLXSJGBYZZ2_CPYT=XLXHB_CPYT and (XLXSJGBYZZ2_DYDJFL=' ' or XLXSJGBYZZ2_DYDJFL=XLDYDJB_DYDJFL) and (XLXSJGBYZZ2_DTCLID=' ' or XLXSJGBYZZ2_DTCLID=XLXHB_DTCLID) and XLXSJGBYZZ2_BJCLID=XLJGCZBLM_BJCLID");
                    sql.Add(" where XLXSCLQD_WPID='ZZZZ'");
                    sql.Add("   and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sql.Add(" group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
                    sql.Add(" ) sor ");
                    sql.Add(" on( ");
                    // The source is grouped by the four key columns, so each target row matches at
                    // most one source row.
                    sql.Add("  XLXSCLQD_XLXHID=XLXHID and XLXSCLQD_XLGGID=XLGGID and XLXSCLQD_XLBZID=XLBZID and XLXSCLQD_DYDJID=DYDJID");
                    sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                    sql.Add("   and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sql.Add(" ) ");
                    sql.Add(" when matched then update set ");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"XLXSCLQD_SHL{0}=isnull(SHL{0},0),", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add("XLXSCLQD_SHL80=isnull(SHL80,0) ");
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    dberp.ExecSQL(sql);
                }
                else if (sTJYS.Equals("6"))
                {
                    sql.Clear();
                    sql.Add(" merge into XLXSCLQD tar ");
                    sql.Add(" using ( ");
                    sql.Add(" select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"sum(case when XLJGCZBLM_CLQDL='{0}' then YZZ else 0 end) as SHL{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add(" sum(case when XLJGCZBLM_CLQDL='第80列' then YZZ else 0 end) as SHL80");
                    sql.Add(" from XLXSCLQD");
                    sql.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    sql.Add(" left join");
                    sql.Add(" (select XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID,sum(XLXSJGBYZZ6_YZZ) as YZZ");
                    sql.Add("  from XLXSTZYZ,XLXSJGBYZZ6");
                    sql.Add("  where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='6' and XLXSJGBYZZ6_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ6_YZID=XLXSTZYZ_YZID");
                    sql.Add("  group by XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID");
                    // Type 6 matches by model id and voltage list. A DYDJIDS of ' ' matches all
                    // rows. Otherwise both sides are wrapped in commas before the LIKE, so list
                    // "A,B" matches "B" through ",A,B," LIKE "%,B,%" but does not match "AB".
                    sql.Add("  ) JGBYZZ6 on XLXSJGBYZZ6_XLXHID=XLXSCLQD_XLXHID and (XLXSJGBYZZ6_DYDJIDS = ' ' or ',' || rtrim(XLXSJGBYZZ6_DYDJIDS) || ',' like '%,' || rtrim(XLXSCLQD_DYDJID) || ',%')  and XLXSJGBYZZ6_BJCLID=XLJGCZBLM_BJCLID");
                    sql.Add(" where XLXSCLQD_WPID='ZZZZ'");
                    sql.Add("   and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID ");
                    sql.Add(" group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
                    sql.Add(" ) sor ");
                    sql.Add(" on( ");
                    sql.Add("  XLXSCLQD_XLXHID=XLXHID and XLXSCLQD_XLGGID=XLGGID and XLXSCLQD_XLBZID=XLBZID and XLXSCLQD_DYDJID=DYDJID");
                    sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                    sql.Add("   and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sql.Add(" ) ");
                    sql.Add(" when matched then update set ");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"XLXSCLQD_SHL{0}=isnull(SHL{0},0),", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add("XLXSCLQD_SHL80=isnull(SHL80,0) ");
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    dberp.ExecSQL(sql);
                }
                else if (sTJYS.Equals("7"))
                {
                    // Type 7 matches by material only, so every row of the table gets the same
                    // summed value for each column whose material has a factor.
                    sql.Clear();
                    sql.Add(" merge into XLXSCLQD tar ");
                    sql.Add(" using ( ");
                    sql.Add(" select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"sum(case when XLJGCZBLM_CLQDL='{0}' then YZZ else 0 end) as SHL{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add(" sum(case when XLJGCZBLM_CLQDL='第80列' then YZZ else 0 end) as SHL80");
                    sql.Add(" from XLXSCLQD");
                    sql.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    sql.Add(" left join");
                    sql.Add(" (select XLXSJGBYZZ7_BJCLID,sum(XLXSJGBYZZ7_YZZ) as YZZ");
                    sql.Add("  from XLXSTZYZ,XLXSJGBYZZ7");
                    sql.Add("  where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='7' and XLXSJGBYZZ7_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ7_YZID=XLXSTZYZ_YZID");
                    sql.Add("  group by XLXSJGBYZZ7_BJCLID");
                    sql.Add("  ) JGBYZZ7 on  XLXSJGBYZZ7_BJCLID=XLJGCZBLM_BJCLID");
                    sql.Add(" where XLXSCLQD_WPID='ZZZZ'");
                    sql.Add("   and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID ");
                    sql.Add(" group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
                    sql.Add(" ) sor ");
                    sql.Add(" on( ");
                    sql.Add("  XLXSCLQD_XLXHID=XLXHID and XLXSCLQD_XLGGID=XLGGID and XLXSCLQD_XLBZID=XLBZID and XLXSCLQD_DYDJID=DYDJID");
                    sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                    sql.Add("   and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sql.Add(" ) ");
                    sql.Add(" when matched then update set ");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"XLXSCLQD_SHL{0}=isnull(SHL{0},0),", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add("XLXSCLQD_SHL80=isnull(SHL80,0) ");
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    dberp.ExecSQL(sql);
                }
            }
            else  //重算所有尺重表的损耗率
            {
                // The same three branches as above, without the table and version condition. Every
                // WPID row is updated.
                if (sTJYS.Equals("2"))
                {
                    sql.Clear();
                    sql.Add(" merge into XLXSCLQD tar ");
                    sql.Add(" using ( ");
                    sql.Add(" select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"sum(case when XLJGCZBLM_CLQDL='{0}' then YZZ else 0 end) as SHL{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add(" sum(case when XLJGCZBLM_CLQDL='第80列' then YZZ else 0 end) as SHL80");
                    sql.Add(" from XLXSCLQD");
                    sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                    sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                    sql.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    sql.Add(" left join");
                    sql.Add(" (select XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_DTCLID,XLXSJGBYZZ2_BJCLID,sum(XLXSJGBYZZ2_YZZ) as YZZ");
                    sql.Add("  from XLXSTZYZ,XLXSJGBYZZ2");
                    sql.Add("  where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='2' and XLXSJGBYZZ2_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ2_YZID=XLXSTZYZ_YZID");
                    sql.Add("  group by XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_DTCLID,XLXSJGBYZZ2_BJCLID");
                    sql.Add("  ) JGBYZZ2 on XLXSJGBYZZ2_CPYT=XLXHB_CPYT and (XLXSJGBYZZ2_DYDJFL=' ' or XLXSJGBYZZ2_DYDJFL=XLDYDJB_DYDJFL) and (XLXSJGBYZZ2_DTCLID=' ' or XLXSJGBYZZ2_DTCLID=XLXHB_DTCLID) and XLXSJGBYZZ2_BJCLID=XLJGCZBLM_BJCLID");
                    sql.Add(" where XLXSCLQD_WPID='ZZZZ'");
                    sql.Add(" group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
                    sql.Add(" ) sor ");
                    sql.Add(" on( ");
                    sql.Add("  XLXSCLQD_XLXHID=XLXHID and XLXSCLQD_XLGGID=XLGGID and XLXSCLQD_XLBZID=XLBZID and XLXSCLQD_DYDJID=DYDJID");
                    sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                    sql.Add(" ) ");
                    sql.Add(" when matched then update set ");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"XLXSCLQD_SHL{0}=isnull(SHL{0},0),", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add("XLXSCLQD_SHL80=isnull(SHL80,0) ");
                    dberp.ExecSQL(sql);
                }
                else if (sTJYS.Equals("6"))
                {
                    sql.Clear();
                    sql.Add(" merge into XLXSCLQD tar ");
                    sql.Add(" using ( ");
                    sql.Add(" select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"sum(case when XLJGCZBLM_CLQDL='{0}' then YZZ else 0 end) as SHL{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add(" sum(case when XLJGCZBLM_CLQDL='第80列' then YZZ else 0 end) as SHL80");
                    sql.Add(" from XLXSCLQD");
                    sql.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    sql.Add(" left join");
                    sql.Add(" (select XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID,sum(XLXSJGBYZZ6_YZZ) as YZZ");
                    sql.Add("  from XLXSTZYZ,XLXSJGBYZZ6");
                    sql.Add("  where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='6' and XLXSJGBYZZ6_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ6_YZID=XLXSTZYZ_YZID");
                    sql.Add("  group by XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID");
                    sql.Add("  ) JGBYZZ6 on XLXSJGBYZZ6_XLXHID=XLXSCLQD_XLXHID and (XLXSJGBYZZ6_DYDJIDS = ' ' or ',' || rtrim(XLXSJGBYZZ6_DYDJIDS) || ',' like '%,' || rtrim(XLXSCLQD_DYDJID) || ',%')  and XLXSJGBYZZ6_BJCLID=XLJGCZBLM_BJCLID");
                    sql.Add(" where XLXSCLQD_WPID='ZZZZ' ");
                    sql.Add(" group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
                    sql.Add(" ) sor ");
                    sql.Add(" on( ");
                    sql.Add("  XLXSCLQD_XLXHID=XLXHID and XLXSCLQD_XLGGID=XLGGID and XLXSCLQD_XLBZID=XLBZID and XLXSCLQD_DYDJID=DYDJID");
                    sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                    sql.Add(" ) ");
                    sql.Add(" when matched then update set ");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"XLXSCLQD_SHL{0}=isnull(SHL{0},0),", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add("XLXSCLQD_SHL80=isnull(SHL80,0) ");
                    dberp.ExecSQL(sql);
                }
                else if (sTJYS.Equals("7"))
                {
                    sql.Clear();
                    sql.Add(" merge into XLXSCLQD tar ");
                    sql.Add(" using ( ");
                    sql.Add(" select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"sum(case when XLJGCZBLM_CLQDL='{0}' then YZZ else 0 end) as SHL{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add(" sum(case when XLJGCZBLM_CLQDL='第80列' then YZZ else 0 end) as SHL80");
                    sql.Add(" from XLXSCLQD");
                    sql.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    sql.Add(" left join");
                    sql.Add(" (select XLXSJGBYZZ7_BJCLID,sum(XLXSJGBYZZ7_YZZ) as YZZ");
                    sql.Add("  from XLXSTZYZ,XLXSJGBYZZ7");
                    sql.Add("  where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='7' and XLXSJGBYZZ7_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ7_YZID=XLXSTZYZ_YZID");
                    sql.Add("  group by XLXSJGBYZZ7_BJCLID");
                    sql.Add("  ) JGBYZZ6 on  XLXSJGBYZZ7_BJCLID=XLJGCZBLM_BJCLID");
                    sql.Add(" where XLXSCLQD_WPID='ZZZZ' ");
                    sql.Add(" group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
                    sql.Add(" ) sor ");
                    sql.Add(" on( ");
                    sql.Add("  XLXSCLQD_XLXHID=XLXHID and XLXSCLQD_XLGGID=XLGGID and XLXSCLQD_XLBZID=XLBZID and XLXSCLQD_DYDJID=DYDJID");
                    sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                    sql.Add(" ) ");
                    sql.Add(" when matched then update set ");
                    for (int i = 1; i < 80; i++)
                    {
                        sql.Add(String.Format(@"XLXSCLQD_SHL{0}=isnull(SHL{0},0),", i.ToString().PadLeft(2, '0')));
                    }
                    sql.Add("XLXSCLQD_SHL80=isnull(SHL80,0) ");
                    dberp.ExecSQL(sql);
                }
            }
        }

        /// <summary>
        /// Same weight formula as the table-wide UpdatCLZL, restricted further to the one row given
        /// by the four key values.
        /// </summary>
        public static void UpdatCLZL(TDatabase dberp, SqlBuilder sql, string sJGCZBID, string sJGCZBBBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            sql.Clear();
            sql.Add(" select XLJGCZBLM_CLQDL,XLXSBJCL_JTZ,XLXSBJCL_JLZ ");
            sql.Add(" from XLJGCZBLM ");
            sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            sql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID =:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            //不计重的材料不考虑
            sql.Add("  and isnull(XLXSBJCL_BJJZ,'Y')<>'N'");
            sql.Add(" order by XLJGCZBLM_CLQDL ");
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            DataSet ds = dberp.OpenDataSet(sql);
            sql.Clear();
            sql.Add("update XLXSCLQD set ");
            if (ds.Tables[0].Rows.Count > 0)
            {
                sql.Add("XLXSCLQD_CLZL=(");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (i == 0)
                        sql.Add(String.Format(@"XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                    else
                        sql.Add(String.Format(@"+XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                }
                sql.Add("), ");

                sql.Add("XLXSCLQD_TZL=0");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[i]["XLXSBJCL_JTZ"].ToString().Trim().Equals("Y"))
                    {
                        sql.Add("+" + String.Format(@"XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                    }
                }
                sql.Add(", ");
                sql.Add("XLXSCLQD_LZL=0");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[i]["XLXSBJCL_JLZ"].ToString().Trim().Equals("Y"))
                    {
                        sql.Add("+" + String.Format(@"XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                    }
                }
            }
            else
                sql.Add("XLXSCLQD_CLZL=0,XLXSCLQD_TZL=0,XLXSCLQD_LZL=0");

            // The WPID, table and version conditions are kept together with the row key, so the
            // update cannot reach a row under a different table.
            sql.Add(" where XLXSCLQD_WPID ='ZZZZ' and XLXSCLQD_JGCZBID = :pJGCZBID and  XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
            sql.Add("   and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID");
            sql.Add("   and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            dberp.ExecSQL(sql);
        }



        /// <summary>
        /// Lists the factors that set loss rates (XLXSTZYZ_TJYS 2, 6 or 7 under 'JZJ') and stops
        /// with a message when there are none. After confirmation, it rebuilds the rates and then
        /// the weights. That order matters, because the weight formula reads SHLnn.
        /// </summary>
        protected void btnJSSHL_OnClick(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqladd = new SqlBuilder(dberp);
            
            //确定因子类型只能是型号的因子
            sqladd.Add("select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_TJYS from XLXSTZYZ ");
            sqladd.Add("where XLXSTZYZ_MXBH='JZJ' and (XLXSTZYZ_TJYS='2' or XLXSTZYZ_TJYS='6' or XLXSTZYZ_TJYS='7') ");
            sqladd.Add("order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            DataSet ds = dberp.OpenDataSet(sqladd);
            if (ds.Tables[0].Rows.Count == 0)
            {
                this.ShowMessage("还没有指定调整材料损耗率的因子！");
                return;
            }

            // Only the first factor's type, by display order, is passed to UpdateSHL. The merge
            // for that type sums every factor of that type. Factor names of all listed types still
            // appear in the confirmation text.
            string sTJYS = ds.Tables[0].Rows[0]["XLXSTZYZ_TJYS"].ToString().Trim();
            string sYZ = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sYZ = sYZ + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + ",";
            }
            sYZ = sYZ.TrimEnd(new char[] { ',' });

            this.InitEntityByCondition();

            string sMsgContent = "";
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                sMsgContent = string.Format("所有尺重表下的材料损耗率都将全部清0，并按【{0}】重新设置，是否继续？", sYZ);
            }
            else
                sMsgContent = string.Format("当前尺重表下的材料损耗率将全部清0，并按【{0}】重新设置，是否继续？", sYZ);


            Confirm.Register("IsQD", sMsgContent);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                // UpdateSHL receives an empty table id when no filter is set, which selects its
                // all-tables branch.
                UpdateSHL(dberp,sqladd,CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0],CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim(),sTJYS);

                // Weights are recomputed with the same table filter, right after the rates.
                UpdateCLZL(dberp, sqladd);

                ShowMessage("材料损耗率计算完成、材料重量也一并更新了！");
            }
        }
        #endregion

        #region 排序
        protected void btnPX_MenuItemClick(object sender, string ItemIndex)
        {
            // int.Parse throws on a non-numeric item index. Only index 0 has an action, and other
            // indexes do nothing.
            var nIndex = int.Parse(ItemIndex);
            switch (nIndex)
            {
                case 0:  //型号+标准+规格+电压等级
                    sort_XHBZGGDY();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Renumbers XLXSCLQD_XH for all WPID rows by model, standard, XLGGB_XH, spec and voltage,
        /// inside one transaction.
        /// </summary>
        private void sort_XHBZGGDY()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            try
            {
                dberp.BeginTrans();

                sql.Clear();
                sql.Add(" merge into XLXSCLQD a  ");
                sql.Add(" using   ");
                sql.Add("( ");
                // The spec is joined to XLGGB after '*' is replaced by '×'. If that join yields
                // several rows for one key, row_number gives each a number, and min keeps the
                // first, so each key receives one XH. For example, three keys with no duplicates
                // get 1, 2 and 3.
                sql.Add("  select XLXHID,XLGGID,XLBZID,DYDJID,min(XH) AS XH from ");
                sql.Add("   ( ");
                sql.Add("       select ");
                sql.Add("       XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID, ");
                sql.Add("       XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID, ");
                sql.Add("       row_number()  ");
                sql.Add("       over(order by XLXSCLQD_XLXHID,XLXSCLQD_XLBZID,XLGGB_XH,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID ) as XH ");
                sql.Add("     from XLXSCLQD");
                sql.Add("     left join XLGGB on XLGGB_XLGGID=replace(XLXSCLQD_XLGGID,'*','×') ");
                sql.Add("     where XLXSCLQD_WPID = 'ZZZZ' ");
                sql.Add("   ) c ");
                sql.Add("  group by XLXHID,XLGGID,XLBZID,DYDJID ");
                sql.Add("      ) b ");
                sql.Add(" on( ");
                sql.Add("       a.XLXSCLQD_XLXHID=b.XLXHID  ");
                sql.Add("       and a.XLXSCLQD_XLGGID=b.XLGGID ");
                sql.Add("       and a.XLXSCLQD_XLBZID=b.XLBZID    ");
                sql.Add("       and a.XLXSCLQD_DYDJID=b.DYDJID    ");
                sql.Add(" ) ");
                sql.Add(" when matched then update set a.XLXSCLQD_XH=b.XH ");
                dberp.ExecSQL(sql);
                // The grid is reloaded and the form area refreshed before CommitTrans, using the
                // same connection that holds the open transaction.
                moduleGV_PageIndexChanging(null, null);
                FormAreaUpdate();
                this.ShowMessage("已按照型号、标准、规格、电压等级排序");

                dberp.CommitTrans();
            }
            catch (Exception err)
            {
                // Any failure in the merge or the reload rolls back the renumbering and shows the
                // error.
                dberp.RollbackTrans();
                ShowMessage(err.Message);
            }
        }
        #endregion
    }
}

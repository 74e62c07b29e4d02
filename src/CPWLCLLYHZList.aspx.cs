/*
 * Lists the material codes held under one product material catalog (CPWLML) from the query. When
 * the weight view is on, it also shows per-material usage taken from weight-table quantity
 * columns. Standard queries and paging give the framework a query that never returns rows, then
 * bind a DataSet built by GetTable, which also rebuilds the grid columns; Getfield lists the same
 * columns as report fields. The import button opens a report-designer dialog seeded by OpenBB.
 * Saving the layout posts it back to this page, and Page_Load passes it to ReadBBYS, which
 * replaces the catalog's rows in one transaction. SayYes spreads a confirmation over two postbacks
 * through txtInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO;
using BraraRia.N_COMPRESS;

namespace BraraRia.CableSalesQuote
{
    public class CPWLCLLYHZList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table AddTable;
        /// <summary>
        /// Import button; its ClientID goes to SayYes as the button the confirm script clicks again
        /// once the user accepts.
        /// </summary>
        protected gtToolButton btnDR;
        protected gtToolButton CalcWeightButton;
        protected gtButton btnRefresh;
        /// <summary>
        /// Its Columns and ColumnsEx are cleared and rebuilt on every GetTable call, so the visible
        /// columns always match the table last built.
        /// </summary>
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Carries the confirm answer between postbacks: the script built by SayYes sets it to
        /// 'true' before re-clicking the button, and clears it on the following request.
        /// </summary>
        protected HiddenField txtInfo;

        //实体
        private MaterialUsageSummaryEntity entity = new MaterialUsageSummaryEntity();
        //查询实体
        MaterialUsageQuery queryentity = new MaterialUsageQuery();

        /// <summary>
        /// 当前列表对应的主窗体
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                // Throws InvalidCastException if the page's master is not a MasterSingleGrid, so
                // every use of Master below depends on that master page.
                return (MasterSingleGrid)this.Page.Master;
            }
        }

        #region 页面


        /// <summary>
        /// 页面事件初始化事
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //UMID，必须进行设置，否则处理数据时会出现问题；
            UMID = 100860045;
            // UMID and UMName identify the module to the base class, so they must be set before
            // InitPage runs further down.
            UMName = "产品物料材料用量汇总";	
            //将主界面的表格对象赋给当前指针
            CurMaster = this.Master;
            //将当前功能模块的表格对象付给该模块的表格对象
            this.ModuleGV = this.grdContentGrid;
            //当前的单据的实体类
            CurEntity = entity;
            //查询实体类
            CurQueryEntity = queryentity;							
            //查询URL
            sQueryURLTarget = "CPWLCLLYHZQuery.aspx";
            // No edit target is set, and the new, edit, view, copy and delete buttons are turned
            // off below, so the page is read-only apart from its own buttons.
            sURLTarget = "";
            //弹出的URL尺寸
            PageHeight = 600;
            PageWidth = 750;
            //关闭相应按钮
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            if (!IsPostBack)
            {
                // Only on the first request is the weight view defaulted to off. GetTable then
                // builds just the six fixed columns until btnZS_Click stores "Y".
                CurQueryEntity.FieldByName("ZSBZ").Value = "N";
            }
            //初始化主界面参数
            InitPage();
            //双击事件的js处理
            ModuleGV.OnClientDblClick = "return false;";

            // A BBYS form value marks the background POST sent by the designer's OnSave script
            // from OpenBB. BBYS carries the encoded layout and CPWLML the catalog it belongs to.
            if( Request.Form["BBYS"] != null)
            {
                string BBYS = Request.Form["BBYS"].ToString();
                string WLMLBH = Request.Form["CPWLML"].ToString();
                ReadBBYS(BBYS, WLMLBH);
            }
        }

        /// <summary>
        /// 主界面查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The select set just below never returns a row (1<>1), so the base query binds
            // nothing. Every grid row comes from GetTable instead, which reads CPWLML and ZSBZ
            // from the current query entity.
            InitEntityByCondition();
            //不加载
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCPWLMX where 1<>1";			
            //执行查询
            base.Master_OnStandardQuery(sender, e);

            //取数
            DataSet dt = GetTable();
            //绑定数据
            entity.GridDataBind(this.grdContentGrid, tSession);
            // The in-memory table from GetTable is bound with its own row count as the total, so
            // the row count shown is the number of rows in that table.
            entity.GridDataBind(this.grdContentGrid, dt.Tables[0], dt.Tables[0].Rows.Count);
            grdContentGrid.DataSource = dt; 
        }

       

        /// <summary>
        /// 翻页按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging follows the same pattern as the standard query: an empty base select, then
            // the grid is rebound from a freshly built GetTable result.
            InitEntityByCondition();
            //是否加载
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCPWLMX where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);
            // Clears the selection so a row index from the previous page does not stay highlighted
            // on the new one.
            grdContentGrid.SelectedIndex = -1;

            //取数
            DataSet dt = GetTable();
            //绑定数据
            entity.GridDataBind(this.grdContentGrid, tSession);
            entity.GridDataBind(this.grdContentGrid, dt.Tables[0], dt.Tables[0].Rows.Count);
            grdContentGrid.DataSource = dt; 
        }
        


        /// <summary>
        /// 如果带有序号需设置该事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Kept only so row numbering and other base-class row handling still run for this
            // grid.
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// 报表记录级添加
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            // The dataset name "CX_CPWLCLYLHZ" must match the name ReportDataSetAdd uses when it
            // registers fields, or the fields would not attach to this data.
            InitEntityByCondition();
            //取数
            DataSet dt = GetTable();

            //表名
            AddUserReportDataSet("CX_CPWLCLYLHZ", dt);

            //添表
            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// 报表对应列添加
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            // Getfield returns pairs joined by ';', each written as field,caption. For example,
            // "WLXX,物料信息;XLBZ,标准" registers two string ("S") fields. An empty result registers
            // nothing.
            string sFields = Getfield();

            if (!sFields.Equals(""))
            {
                string[] sSegmentSet = sFields.Split(';');
                foreach (string sSegment in sSegmentSet)
                {
                    // Index 0 is the column name and index 1 the caption, so a segment must
                    // contain exactly one comma for the caption to be read whole.
                    AddUserReportField("CX_CPWLCLYLHZ", sSegment.Split(',')[0], sSegment.Split(',')[1], "S");
                }
            }

            //添列
            base.ReportDataSetAdd();
        }
        #endregion

        #region 方法

        /// <summary>
        /// Checks whether any material in the catalog sits on a weight-table usage column of type
        /// '4' that has no quote material (BJCLID) assigned. It shows a message naming the first
        /// such material, weight table and column, and returns true so that btnZS_Click stops. It
        /// returns false when every such column is matched.
        /// </summary>
        private bool IFCZKB(string sCPWLMLID)
        {
            //物料所属尺重表:尚未匹配对应的报价材料
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDatabase);
            //PType Date Int Float Blob String
            tSQL.Clear();
            // The joins resolve each material's model through XSBJXHTH. When the substitute model
            // is blank or null, the material's own model is used, and the material list (XLXSCLQD)
            // is then matched on model, spec, standard and voltage class.
            tSQL.Add("select top 1 XLXSCPWLMX_WLID,WL_MC,XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC ");
            tSQL.Add(" from XLXSCPWLMX ");
            tSQL.Add(" left join WL on WL_WLID = XLXSCPWLMX_WLID ");
            tSQL.Add(" left join XLXLB on XLXLB_WLID=XLXSCPWLMX_WLID ");
            tSQL.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
            tSQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end and XLXSCLQD_XLGGID=XLXLB_XLGGID and XLXSCLQD_XLBZID=XLXLB_XLBZID and XLXSCLQD_DYDJID=XLXLB_DYDJID ");
            tSQL.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID ");
            tSQL.Add(" where XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
            // Only list rows with WPID 'ZZZZ' and a non-blank weight-table id qualify, and only
            // their usage columns of type '4' whose BJCLID is blank.
            tSQL.Add(" and XLXSCLQD_WPID='ZZZZ' and isnull(XLXSCLQD_JGCZBID,' ')<>' ' and XLJGCZBLM_ZDLMLX='4' and isnull(XLJGCZBLM_BJCLID,' ')=' '");

            tSQL.ParamByName("pCPWLMLID").Value = sCPWLMLID;
            DataSet dsBJ = tDatabase.OpenDataSet(tSQL);
            // "top 1" means at most one offending row is reported, even if several columns are
            // unmatched.
            if (dsBJ.Tables[0].Rows.Count > 0)
            {
                //物料编码  物料所属尺重表【尺重表】的用量栏目【第几列】尚未匹配报价材料
                string sWLID = dsBJ.Tables[0].Rows[0]["XLXSCPWLMX_WLID"].ToString().Trim();
                // The table id and version, and the column number and name, are each joined with
                // '|' so the message shows both parts.
                string sCZBID = dsBJ.Tables[0].Rows[0]["XLJGCZBLM_JGCZBID"].ToString().Trim() + "|" + dsBJ.Tables[0].Rows[0]["XLJGCZBLM_JGCZBBBID"].ToString().Trim();
                string sCZBLM = dsBJ.Tables[0].Rows[0]["XLJGCZBLM_CZBLMBH"].ToString().Trim() + "|" + dsBJ.Tables[0].Rows[0]["XLJGCZBLM_CZBLMMC"].ToString().Trim();

                ShowMessage(sWLID + "物料所属尺重表【" + sCZBID + "】的用量栏目【" + sCZBLM + "】尚未匹配报价材料！");
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 统一取数方法
        /// </summary>
        /// <returns></returns>
        private DataSet GetTable()
        {
            // Builds the data behind both the grid and the report. Every column added to
            // tempDataTable gets a matching grid column through AddColumn, in the same order. The
            // six fixed columns sit at indexes 0 to 5.
            InitEntityByCondition();
            //先清除
            grdContentGrid.Columns.Clear();
            //加载数据
            DataTable tempDataTable = new DataTable();
            tempDataTable.Columns.Add("XLXSCPWLMX_WLID", typeof(string));
            AddColumn("XLXSCPWLMX_WLID", "物料编码", 100);
            tempDataTable.Columns.Add("WLXX", typeof(string));
            AddColumn("WLXX", "物料信息", 200);
            tempDataTable.Columns.Add("XLXLB_XLXHID", typeof(string));
            AddColumn("XLXLB_XLXHID", "型号", 120);
            tempDataTable.Columns.Add("XLXLB_XLGGID", typeof(string));
            AddColumn("XLXLB_XLGGID", "规格", 120);
            tempDataTable.Columns.Add("XLBZ", typeof(string));
            AddColumn("XLBZ", "标准", 80);
            tempDataTable.Columns.Add("XLXLB_DYDJID", typeof(string));
            AddColumn("XLXLB_DYDJID", "电压等级", 80);
            // In the weight view JLDW and CLZL take indexes 6 and 7, so the dynamic material
            // columns added afterwards start at index 8. The weight loop further down relies on
            // that offset.
            if (CurQueryEntity.FieldByName("ZSBZ").Value.Trim().Equals("Y"))
            {
                tempDataTable.Columns.Add("JLDW", typeof(string));
                AddColumn("JLDW", "尺重表计量单位", 100);
                tempDataTable.Columns.Add("CLZL", typeof(double));
                // Three decimal places match the rounding applied to the row total before it is
                // written to CLZL.
                AddColumn("CLZL", "材料重量", 3, 80);

                //动态列
                TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSQL = new SqlBuilder(tDatabase);
                tSQL.Clear();
                // Collects the distinct quote materials (id and name) referenced by type '4'
                // columns for this catalog, ordered by id. Each one becomes a numeric column named
                // after its id.
                tSQL.Add("select distinct XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL, ");
                tSQL.Add("(select distinct XLJGCZBLM_BJCLID from XLXSCPWLMX ");
                tSQL.Add(" left join XLXLB on XLXLB_WLID=XLXSCPWLMX_WLID ");
                tSQL.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                tSQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end and XLXSCLQD_XLGGID=XLXLB_XLGGID and XLXSCLQD_XLBZID=XLXLB_XLBZID and XLXSCLQD_DYDJID=XLXLB_DYDJID ");
                tSQL.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID ");
                tSQL.Add(" where XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
                tSQL.Add(" and XLXSCLQD_WPID='ZZZZ' and isnull(XLXSCLQD_JGCZBID,' ')<>' ' and XLJGCZBLM_ZDLMLX='4') A " +
                    " where XLXSBJCL_BJCLID = A.XLJGCZBLM_BJCLID " +
                    " order by XLXSBJCL_BJCLID");
                tSQL.ParamByName("pCPWLMLID").Value = CurQueryEntity.FieldByName("CPWLML").Value.Trim();
                DataSet dsBase = tDatabase.OpenDataSet(tSQL);

                string sCLID = "";
                int iCLSL = 0;
                // iCLSL is the number of dynamic material columns. It stays 0 when the catalog has
                // no matched columns, and then rows carry only the eight leading values.
                if (dsBase.Tables[0].Rows.Count > 0 )
                {
                    iCLSL = dsBase.Tables[0].Rows.Count;
                    foreach (DataRow drModuleList in dsBase.Tables[0].Rows)
                    {
                        if (!sCLID.Equals(""))
                        {
                            sCLID += ",";
                        }
                        tempDataTable.Columns.Add(drModuleList[0].ToString().Trim(), typeof(double));
                        // Six decimal places match the 6-place rounding of each per-material
                        // amount computed below.
                        AddColumn(drModuleList[0].ToString().Trim(), drModuleList[1].ToString().Trim(), 6, 100);
                        // sCLID is used only to test whether any dynamic column exists. Its
                        // comma-joined content is not read anywhere else.
                        sCLID += drModuleList[0].ToString().Trim();
                    }
                }

                //材料数据
                tSQL.Clear();
                dsBase.Clear();
                // Loads one row per material in the catalog with descriptive fields, the resolved
                // model, standard shown as "id|type name", the list's CLZL value and the weight
                // table's unit code.
                tSQL.Add("select XLXSCPWLMX_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,XLXLB_XLGGID,rtrim(XLBZ_XLBZID) || '|' || XLBZ_XLBZLXMC as XLBZ,XLXLB_DYDJID,XLXSCLQD_CLZL,XLJGCZBML_CZBJLDW ");
                tSQL.Add(" from XLXSCPWLMX left join WL on WL_WLID = XLXSCPWLMX_WLID ");
                tSQL.Add(" left join XLXLB on XLXLB_WLID = XLXSCPWLMX_WLID ");
                tSQL.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                tSQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end and XLXSCLQD_XLGGID=XLXLB_XLGGID and XLXSCLQD_XLBZID=XLXLB_XLBZID and XLXSCLQD_DYDJID=XLXLB_DYDJID ");
                tSQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBML_JGCZBBBID=XLXSCLQD_JGCZBBBID ");
                tSQL.Add(" left join XLBZ on XLBZ_XLBZID =  XLXLB_XLBZID  where 1=1 ");
                tSQL.Add(" and  XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
                tSQL.ParamByName("pCPWLMLID").Value = CurQueryEntity.FieldByName("CPWLML").Value.Trim();
                tSQL.Add(" order by XLXSCPWLMX_WLID ");
                DataSet dsCL = tDatabase.OpenDataSet(tSQL);
                int iCLData = 0;
                if (dsCL.Tables[0].Rows.Count > 0)
                {
                    iCLData = dsCL.Tables[0].Rows.Count;
                    string sJLDW = "";
                    foreach (DataRow drModuleList in dsCL.Tables[0].Rows)
                    {
                        string sRowText = "";
                        string sXHData = "";
                        // Unit code "1" maps to Km and "2" to M. sJLDW is declared outside the
                        // loop, so any other code leaves the unit from the previous row in place.
                        string sJLDW2 = drModuleList["XLJGCZBML_CZBJLDW"].ToString().Trim();
                        if (sJLDW2.Equals("1")) sJLDW = "Km"; else if (sJLDW2.Equals("2")) sJLDW = "M";
                        // The default unit comes from option BJU003 through XLBJDUtils and falls
                        // back to "Km" when empty.
                        string sMRDW = string.IsNullOrEmpty(XLBJDUtils.GetDefaultBJU003(GetOption("BJU003"))) ? "Km" : XLBJDUtils.GetDefaultBJU003(GetOption("BJU003"));
                        string sBS = "1";
                        
                        // If the weight-table unit differs from the default, quantities are
                        // scaled. For example, a table in Km shown against a default of M gives
                        // 1000, and a table in M against Km gives 0.001. Other codes keep 1.
                        if (!sJLDW.Equals(sMRDW))
                        {
                            if (sJLDW2.Equals("1")) sBS = "1000";
                            else if (sJLDW2.Equals("2")) sBS = "0.001";
                        }
                        sXHData = drModuleList["WL_MC"].ToString().Trim() + " " + drModuleList["WL_GG"].ToString().Trim() + " " + drModuleList["WL_TZ"].ToString().Trim() + " " + drModuleList["WL_CL"].ToString().Trim();
                        // The value order must match the column order built above: WLID,
                        // description, model, spec, standard, voltage, JLDW, then sBS. sBS goes
                        // into CLZL as a temporary multiplier that the weight loop reads and later
                        // overwrites with the row total.
                        List<object> lstRowValue = new List<object>(new object[] { drModuleList["XLXSCPWLMX_WLID"].ToString().Trim(), sXHData, drModuleList["XLXLB_XLXHID"].ToString().Trim(), drModuleList["XLXLB_XLGGID"].ToString().Trim() });
                        lstRowValue.AddRange(new object[] { drModuleList["XLBZ"].ToString().Trim(), drModuleList["XLXLB_DYDJID"].ToString().Trim(), sJLDW, sBS });
                        if (!sCLID.Equals(""))
                        {
                            for (int iRow = 0; iRow < iCLSL; iRow++)
                            {
                                // Each dynamic material column starts as "0". The weight loop
                                // overwrites it when the list has quantities.
                                lstRowValue.Add("0");
                            }
                        }

                        DataRow newRow = tempDataTable.NewRow();
                        // ItemArray converts each string to its column's type, so "0" and sBS
                        // become doubles in the numeric columns.
                        newRow.ItemArray = lstRowValue.ToArray();
                        tempDataTable.Rows.Add(newRow);
                    }
                }
                //按照材料循环，取材料数据
                //1.按照物料循环
                //2.根据物料编码，备用型号，备用规格，获取型号规格标准，电压等级，从XLXSCLQD 取 材料数量
                if (iCLData > 0)
                {
                    #region  尺重表数据

                    // One statement is reused for every material-and-quote-material pair, and only
                    // its three parameters change. It returns each matching list row together with
                    // the column label (CLQDL) that names which SL column holds the quantity.
                    tSQL.Clear();
                    tSQL.Add("select XLJGCZBLM_BJCLID,XLJGCZBLM_CLQDL,XLXLB_WLID,XLXSCLQD_CLZL, ");
                    tSQL.Add("XLXSCLQD_SL01,XLXSCLQD_SL02,XLXSCLQD_SL03,XLXSCLQD_SL04,XLXSCLQD_SL05,XLXSCLQD_SL06,XLXSCLQD_SL07,XLXSCLQD_SL08,XLXSCLQD_SL09,XLXSCLQD_SL10,");
                    tSQL.Add("XLXSCLQD_SL11,XLXSCLQD_SL12,XLXSCLQD_SL13,XLXSCLQD_SL14,XLXSCLQD_SL15,XLXSCLQD_SL16,XLXSCLQD_SL17,XLXSCLQD_SL18,XLXSCLQD_SL19,XLXSCLQD_SL20,");
                    tSQL.Add("XLXSCLQD_SL21,XLXSCLQD_SL22,XLXSCLQD_SL23,XLXSCLQD_SL24,XLXSCLQD_SL25,XLXSCLQD_SL26,XLXSCLQD_SL27,XLXSCLQD_SL28,XLXSCLQD_SL29,XLXSCLQD_SL30,");
                    tSQL.Add("XLXSCLQD_SL31,XLXSCLQD_SL32,XLXSCLQD_SL33,XLXSCLQD_SL34,XLXSCLQD_SL35,XLXSCLQD_SL36,XLXSCLQD_SL37,XLXSCLQD_SL38,XLXSCLQD_SL39,XLXSCLQD_SL40,");
                    tSQL.Add("XLXSCLQD_SL41,XLXSCLQD_SL42,XLXSCLQD_SL43,XLXSCLQD_SL44,XLXSCLQD_SL45,XLXSCLQD_SL46,XLXSCLQD_SL47,XLXSCLQD_SL48,XLXSCLQD_SL49,XLXSCLQD_SL50,");
                    tSQL.Add("XLXSCLQD_SL51,XLXSCLQD_SL52,XLXSCLQD_SL53,XLXSCLQD_SL54,XLXSCLQD_SL55,XLXSCLQD_SL56,XLXSCLQD_SL57,XLXSCLQD_SL58,XLXSCLQD_SL59,XLXSCLQD_SL60,");
                    tSQL.Add("XLXSCLQD_SL61,XLXSCLQD_SL62,XLXSCLQD_SL63,XLXSCLQD_SL64,XLXSCLQD_SL65,XLXSCLQD_SL66,XLXSCLQD_SL67,XLXSCLQD_SL68,XLXSCLQD_SL69,XLXSCLQD_SL70,");
                    tSQL.Add("XLXSCLQD_SL71,XLXSCLQD_SL72,XLXSCLQD_SL73,XLXSCLQD_SL74,XLXSCLQD_SL75,XLXSCLQD_SL76,XLXSCLQD_SL77,XLXSCLQD_SL78,XLXSCLQD_SL79,XLXSCLQD_SL80 ");
                    tSQL.Add("from XLXSCLQD ");
                    tSQL.Add("left join  ");
                    tSQL.Add("(select case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,  ");
                    tSQL.Add("  XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_WLID");
                    tSQL.Add("  from XLXLB left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    tSQL.Add("  ) XLXLB ");
                    tSQL.Add("on XLXLB_XLXHID = XLXSCLQD_XLXHID and XLXLB_XLGGID = XLXSCLQD_XLGGID and XLXLB_XLBZID = XLXSCLQD_XLBZID and XLXLB_DYDJID = XLXSCLQD_DYDJID ");
                    tSQL.Add("left join XLXSCPWLMX on XLXSCPWLMX_WLID = XLXLB_WLID  ");
                    tSQL.Add("left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID  ");
                    tSQL.Add("where XLXSCPWLMX_CPWLMLID = :pCPWLMLID and  XLXLB_WLID = :pWLID and XLJGCZBLM_BJCLID = :pCLID ");
                    tSQL.Add(" and XLJGCZBLM_ZDLMLX='4'  and XLXSCLQD_WPID='ZZZZ'  and isnull(XLXSCLQD_JGCZBID,' ')<>' ' ");
                    // Outer loop over materials in table order; inner loop over dynamic columns.
                    // That makes one database round trip per material per quote material.
                    for (int i = 0; i < iCLData; i++)
                    {
                        string sWPID = tempDataTable.Rows[i]["XLXSCPWLMX_WLID"].ToString().Trim();
                        double dclzl = 0;
                        for (int j = 0; j < iCLSL; j++)
                        {
                            double dZL = 0;
                            string csCLZL = "0";
                            double dCLZL = 0;
                            string sLie = "";
                            // Column j+8 is the j-th dynamic column, whose name is the
                            // quote-material id used as pCLID.
                            string sColCLID = tempDataTable.Columns[j + 8].ColumnName.Trim();
                            // Reads back the unit multiplier stored in CLZL when the row was
                            // created; the total weight replaces it after the inner loop.
                            double dBS = CMISproConvert.StrToFloat(tempDataTable.Rows[i]["CLZL"].ToString().Trim());

                            tSQL.ParamByName("pCPWLMLID").Value = CurQueryEntity.FieldByName("CPWLML").Value.Trim();
                            tSQL.ParamByName("pWLID").Value = sWPID;
                            tSQL.ParamByName("pCLID").Value = sColCLID;
                            dsCL.Clear();
                            // dsCL is reassigned to the new result on each pass. The material rows
                            // loaded earlier are no longer needed, because the table already holds
                            // their values.
                            dsCL = tDatabase.OpenDataSet(tSQL);
                            if (dsCL.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow drModuleList in dsCL.Tables[0].Rows)
                                {
                                    //删除列，第，
                                    sLie = drModuleList["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("列","");
                                    // The label turns into a column name. With "列" removed and "第"
                                    // replaced, a label "第05列" becomes "XLXSCLQD_SL05", which
                                    // indexes one of the eighty SL columns selected above.
                                    sLie = sLie.Replace("第", "XLXSCLQD_SL");
                                    dCLZL = CMISproConvert.StrToFloat(drModuleList[sLie].ToString().Trim());
                                    dZL += dCLZL;
                                }
                                // Quantities from every matching list row are summed, then scaled
                                // once. For example, 0.3 + 0.2 with a multiplier of 1000 gives
                                // 500.
                                dZL = dZL * dBS;

                                dZL = NumberUtils.RoundX(dZL, 6);

                                // A non-zero amount is written with up to six decimals, padded to
                                // six places, so 500 becomes "500.000000". Zero, or no matching
                                // row, leaves "0".
                                if (!(dZL == 0))
                                    csCLZL = strPadRight(dZL.ToString("0.######").Trim(), 6);
                            }
                            // The row total adds the unrounded-for-display amount dZL, not the
                            // padded string, and is rounded to three places after the inner loop.
                            dclzl += dZL;
                            tempDataTable.Rows[i][j + 8] = csCLZL;
                        }
                        //总重量3位小数,多余截取
                        dclzl = NumberUtils.RoundX(dclzl, 3);
                        // A total of 0.5 prints as "0.5" and is padded to "0.500". Zero stays "0".
                        string sSLVal = dclzl.ToString().Trim();
                        if (sSLVal.Equals("") || sSLVal.Equals("0"))
                            sSLVal = "0";
                        else
                            sSLVal = strPadRight(sSLVal, 3);

                        // Overwrites the multiplier kept in CLZL with the formatted total. Later
                        // reads of CLZL see the total, not the multiplier.
                        tempDataTable.Rows[i]["CLZL"] = sSLVal;
                    }
                    #endregion
                }

            }
            else
            {
                #region 尺重表无数据
                // Without the weight view, only the six fixed columns are filled, and no
                // weight-table or list joins are needed.
                TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSQL = new SqlBuilder(tDatabase);
                tSQL.Clear();

                tSQL.Add("select XLXSCPWLMX_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,XLXLB_XLGGID,rtrim(XLBZ_XLBZID) || '|' || XLBZ_XLBZLXMC as XLBZ ,XLXLB_DYDJID ");
                tSQL.Add(" from XLXSCPWLMX left join WL on WL_WLID = XLXSCPWLMX_WLID ");
                tSQL.Add(" left join XLXLB on XLXLB_WLID = XLXSCPWLMX_WLID ");
                tSQL.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                tSQL.Add(" left join XLBZ on XLBZ_XLBZID =  XLXLB_XLBZID  where 1=1 ");
                tSQL.Add(" and  XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
                tSQL.ParamByName("pCPWLMLID").Value = CurQueryEntity.FieldByName("CPWLML").Value.Trim();
                tSQL.Add(" order by XLXSCPWLMX_WLID ");
                DataSet dsCL = tDatabase.OpenDataSet(tSQL);
                if (dsCL.Tables[0].Rows.Count > 0)
                {
                    string sRowText = "";
                    string sXHData = "";
                    foreach (DataRow drModuleList in dsCL.Tables[0].Rows)
                    {
                        sXHData = drModuleList["WL_MC"].ToString().Trim() + " " + drModuleList["WL_GG"].ToString().Trim() + " " + drModuleList["WL_TZ"].ToString().Trim() + " " + drModuleList["WL_CL"].ToString().Trim();
                        DataRow newRow = tempDataTable.NewRow();
                        // The six values follow the fixed column order set at the top of GetTable.
                        newRow.ItemArray = new object[] { drModuleList["XLXSCPWLMX_WLID"].ToString().Trim(), sXHData, drModuleList["XLXLB_XLXHID"].ToString().Trim(), drModuleList["XLXLB_XLGGID"].ToString().Trim(), drModuleList["XLBZ"].ToString().Trim(), drModuleList["XLXLB_DYDJID"].ToString().Trim() };
                        tempDataTable.Rows.Add(newRow);
                    }
                }
                #endregion
            }
            // The result always holds exactly one table, which callers read as Tables[0].
            DataSet ds = new DataSet();
            ds.Tables.Add(tempDataTable);
            return ds;
        }
        //获取物料动态属性
        private string Getfield()
        {
            // Lists report fields as "field,caption" pairs joined by ';', in the same order as the
            // columns GetTable creates. It reads the same ZSBZ flag and catalog from the query
            // entity.
            InitEntityByCondition();
            string sFields = "";
            sFields += "XLXSCPWLMX_WLID,物料编码";
            sFields += ";WLXX,物料信息";
            sFields += ";XLXLB_XLXHID,型号";
            sFields += ";XLXLB_XLGGID,规格";
            sFields += ";XLBZ,标准";
            sFields += ";XLXLB_DYDJID,电压等级";
            if (CurQueryEntity.FieldByName("ZSBZ").Value.Trim().Equals("Y"))
            {
                sFields += ";JLDW,尺重表计量单位";
                sFields += ";CLZL,材料重量";


                //动态列
                TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSQL = new SqlBuilder(tDatabase);
                tSQL.Clear();
                // Same source as GetTable's dynamic-column query, except that the weight-table
                // unit code is also selected as part of each distinct row.
                tSQL.Add("select distinct XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLJGCZBML_CZBJLDW from XLXSBJCL, ");
                tSQL.Add("(select distinct XLJGCZBLM_BJCLID,XLJGCZBML_CZBJLDW from XLXSCPWLMX ");
                tSQL.Add(" left join XLXLB on XLXLB_WLID=XLXSCPWLMX_WLID ");
                tSQL.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                tSQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end and XLXSCLQD_XLGGID=XLXLB_XLGGID and XLXSCLQD_XLBZID=XLXLB_XLBZID and XLXSCLQD_DYDJID=XLXLB_DYDJID ");
                tSQL.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID ");
                tSQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBML_JGCZBBBID=XLXSCLQD_JGCZBBBID ");
                tSQL.Add(" where XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
                tSQL.Add(" and XLXSCLQD_WPID='ZZZZ' and isnull(XLXSCLQD_JGCZBID,' ')<>' ' and XLJGCZBLM_ZDLMLX='4') A " +
                    " where XLXSBJCL_BJCLID = A.XLJGCZBLM_BJCLID " +
                    " order by XLXSBJCL_BJCLID");
                tSQL.ParamByName("pCPWLMLID").Value = CurQueryEntity.FieldByName("CPWLML").Value.Trim();
                DataSet dsBase = tDatabase.OpenDataSet(tSQL);
                if (dsBase.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drModuleList in dsBase.Tables[0].Rows)
                    {
                        // Each quote material adds its id as the field name and its name as the
                        // caption, matching the DataTable column named after the same id.
                        sFields += ";" + drModuleList["XLXSBJCL_BJCLID"].ToString().Trim() + "," + drModuleList["XLXSBJCL_BJCLMC"].ToString().Trim();
                    }
                }
            }
            return sFields;
        }

        /// <summary>
        /// Asks for confirmation across two postbacks. If the hidden field does not hold "true", it
        /// registers a script that shows confirm(sMessage) after a timeout and returns false.
        /// Accepting sets the field to 'true' and clicks btnSaveName, which repeats the server
        /// handler. On that repeat the field is "true", so a script clearing it is registered and
        /// the method returns true.
        /// </summary>
        public static bool SayYes(string sMessage, HiddenField txtConfirmValue, string btnSaveName, Page page)
        {
            StringBuilder sbScript = new StringBuilder();
            sbScript.Append("function ClearConfirmValue(txtName)");
            sbScript.Append("{ ");
            sbScript.Append("   var txtConfirmValue = document.getElementById(txtName);");
            sbScript.Append("   txtConfirmValue.value = '';");
            sbScript.Append("} ");
            sbScript.Append("function ShowConfirm(sMessage,btnName,txtName)");
            sbScript.Append("{ ");
            sbScript.Append("   try ");
            sbScript.Append("   { ");
            sbScript.Append("      var btnRunAfterConfirm = document.getElementById(btnName);");
            sbScript.Append("      if(btnRunAfterConfirm == null)");
            sbScript.Append("      { ");
            sbScript.Append("          alert('传入的按钮错误！');return;");
            sbScript.Append("      }");
            sbScript.Append("      var txtConfirmValue = document.getElementById(txtName);");
            sbScript.Append("      if(txtConfirmValue == null)");
            sbScript.Append("      {");
            sbScript.Append("         alert('传入控件错误！');return;");
            sbScript.Append("      }");
            sbScript.Append("      if(confirm(sMessage))");
            sbScript.Append("      { ");
            sbScript.Append("         txtConfirmValue.value = 'true'; ");
            sbScript.Append("         btnRunAfterConfirm.click(); ");
            sbScript.Append("      } ");
            sbScript.Append("    } ");
            sbScript.Append("   catch(e) ");
            sbScript.Append("   {} ");
            sbScript.Append("} ");
            sbScript.Append("function RunClearConfirmValue() ");
            sbScript.Append("{ ");
            sbScript.Append("   ClearConfirmValue('" + txtConfirmValue.ClientID + "');");
            sbScript.Append("} ");
            sbScript.Append("function RunShowConfirm() ");
            sbScript.Append("{ ");
            // Line breaks in the message are turned into \r escapes so the JavaScript string
            // literal stays on one line.
            sbScript.Append("   ShowConfirm('" + sMessage.Replace("\r\n", "\\r").Replace("\n", "\\r") + "','" + btnSaveName + "','" + txtConfirmValue.ClientID + "');");
            sbScript.Append("} ");
            sbScript.Append("function RunOne() ");
            sbScript.Append("{ ");
            // The 1 ms timeout defers the call until after the startup script block has run.
            sbScript.Append("   window.setTimeout(\"RunClearConfirmValue()\",1);");
            sbScript.Append("} ");
            sbScript.Append("function RunTwo() ");
            sbScript.Append("{ ");
            sbScript.Append("   window.setTimeout(\"RunShowConfirm()\",1);");
            sbScript.Append("} ");
            // Any value other than exactly "true" after trimming, including empty, counts as not
            // yet confirmed.
            bool b = (txtConfirmValue.Value.Trim() == "true" ? true : false);
            if (b)
            {
                sbScript.Append("RunOne(); ");
                // The two branches register under different keys, so a page has at most one clear
                // script and one confirm script per type.
                page.ClientScript.RegisterStartupScript(page.GetType(), "RunClearConfirmValue", sbScript.ToString(), true);
                return true;
            }
            else
            {
                sbScript.Append("RunTwo();");
                page.ClientScript.RegisterStartupScript(page.GetType(), "RunShowConfirm", sbScript.ToString(), true);
                return false;
            }
        }

        /// <summary>
        /// Opens the report-style dialog with an initial layout and a save handler. The layout is
        /// encoded as text, then zlib-compressed, then Base64, which is the reverse of the decoding
        /// in ReadBBYS. The handler posts the edited layout back to this page together with
        /// sCPWLML.
        /// </summary>
        protected void OpenBB(string sCPWLML)
        {
            string sWizard = "";
            string sSave = "";
            string sReportWizard = "";
            string sEncodedReport = "";

            string stemplate = "";
            // The starting layout places a header cell at row 1, column 1. ReadBBYS reads material
            // codes from column 1 starting at row 2, just below that header.
            stemplate = "<?xml version=\"1.0\" encoding=\"GB2312\"?><Report Version=\"1.3\" Name=\"新报表\" Created=\"2020-11-05 10:22:13\" Modified=\"2020-11-05 10:22:13\" PaperWidth=\"8268\" PaperHeight=\"11693\" RowCount=\"1\" ColumnCount=\"7\"><DataSets></DataSets><Variables></Variables><AliasList></AliasList><Images></Images><Rows></Rows><Columns><Column Column=\"4\" Width=\"1271\"/></Columns><Cells><Style Type=\"A\" DisplayFormat=\"\" FontName=\"宋体\" FontSize=\"9\" FontColor=\"#000000\" FontBold=\"N\" FontItalic=\"N\" FontUnderline=\"N\" FontStrikeout=\"N\" LeftBorderStyle=\"0\" LeftBorderColor=\"#000000\" LeftBorderWidth=\"0\" TopBorderStyle=\"0\" TopBorderColor=\"#000000\" TopBorderWidth=\"0\" RightBorderStyle=\"0\" RightBorderColor=\"#000000\" RightBorderWidth=\"0\" BottomBorderStyle=\"0\" BottomBorderColor=\"#000000\" BottomBorderWidth=\"0\" DiagLT2RBStyle=\"0\" DiagLT2RBColor=\"#000000\" DiagLT2RBWidth=\"0\" DiagLB2RTStyle=\"0\" DiagLB2RTColor=\"#000000\" DiagLB2RTWidth=\"0\" Color=\"#FFFFFF\" Transparent=\"N\" Pattern=\"1\" PatternColor=\"#000000\" HAlignment=\"A\" VAlignment=\"C\" LeftMargin=\"39\" TopMargin=\"39\" RightMargin=\"39\" BottomMargin=\"39\" ThreePartText=\"N\" TextControl=\"C\" LineSpace=\"1\" Locked=\"N\" Preview=\"Y\" Print=\"Y\" SmallFontWordWrap=\"N\" FormatFont=\"N\"><Cell Row=\"0\" Column=\"0\" Name=\"新报表\"/></Style><Style FontSize=\"12\" FontBold=\"Y\" HAlignment=\"C\"><Cell Row=\"1\" Column=\"1\" Value=\"物料编码\"/></Style></Cells></Report>";

            byte[] b = new byte[0];
            // Encoding.Default depends on the server's system code page; ReadBBYS decodes with the
            // same encoding, so both sides must run under the same setting.
            b = System.Text.Encoding.Default.GetBytes(stemplate);
            //压缩数据
            byte[] bb = ZlibCompress.CompressBytes(b);
            //转换字符串
            sEncodedReport = Convert.ToBase64String(bb);

            try
            {
                // sJS switches the designer control to design mode and loads the encoded layout
                // into it.
                string sJS = string.Format("document.all.ActiveXBBForBBYS.OperationType = 'DesignReport';document.all.ActiveXBBForBBYS.EncodedReport = '{0}';", sEncodedReport);
                // On save, SaveBB URL-encodes BBYS (the control's EncodedReport) and CPWLML into a
                // POST body and sends it with Sys.Net.WebRequest. When the request completes, it
                // clicks the opener's 'ctl00_CPHButton_btnRefresh' element, closes the dialog
                // window, and alerts on a timeout or abort.
                sSave = " <script language='JavaScript' for='ActiveXBBForBBYS' event='OnSave'>" +
                        "   function AddPostParam1(sParamsPref, sParamName, sParamValue)" +
                        "   {" +
                        "  if (sParamsPref.length > 0)" +
                        "  sParamsPref += '&';" +
                        "  return sParamsPref + encodeURIComponent(sParamName) + '=' + " +
                        "  encodeURIComponent(sParamValue);" +
                        "   }" +
                        "  function ShowCodeClassDialog1(executor, eventArgs)" +
                        "  {   " +
                        "     top._GT_CURRENT.owner.document.getElementById('ctl00_CPHButton_btnRefresh').click();" +
                        "    top._GT_CURRENT.owner.GT_MinWindow._close();" +
                        "  if (executor.get_responseAvailable())" +
                        "  {" +
                        "  }" +
                        "  else" +
                        "  {" +
                        "     if (executor.get_timedOut()) " +
                        "    {" +
                        "        alert('连接超时！');" +
                        "    }" +
                        "    else if (executor.get_aborted())" +
                        "    {" +
                        "        alert('操作被终止！');" +
                        "    }     " +
                        "    " +
                        "  }" +
                        "  }" +
                        "  function SaveBB(sBBYS)" +
                        "  {  " +
                        "  var sParams = '';" +
                        "  sParams = AddPostParam1(sParams, 'BBYS', sBBYS);" +
                        "  sParams = AddPostParam1(sParams, 'CPWLML', '" + sCPWLML + "');" +
                        "  var wRequest = " +
                        "  new Sys.Net.WebRequest();" +
                        "  wRequest.set_url('../../components/N_XLXSBJ/CPWLCLLYHZList.aspx');" +
                        "  wRequest.set_httpVerb('POST');" +
                        "  wRequest.set_body(sParams);" +
                        "  wRequest.add_completed(ShowCodeClassDialog1);" +
                        "  wRequest.invoke();" +
                        "  }  " +
                        "  " +
                        "  SaveBB(ActiveXBBForBBYS.EncodedReport);" +
                        "  </script>  ";
                TPageParams pageParams = new TPageParams();
                pageParams.Title = "按复制内容导入";
                pageParams.UrlPath = "../N_MODEL/Dialog/BBYS_YSSJ.aspx";
                pageParams.AddString("BBLink", "Y");
                pageParams.AddExtString("sRun", sJS.Trim());
                pageParams.AddExtString("Save", sSave);
                pageParams.AddExtString("Wizard", sWizard);
                pageParams.AddExtString("ReportWizard", sReportWizard);
                pageParams.AddString("FormTitle", "报表样式");
                // The script strings go to the dialog page as extra parameters; sWizard and
                // sReportWizard are passed empty.
                OpenFuncModuleDialog(100210034, pageParams);
            }
            catch
            {
                // Any failure while preparing the dialog becomes a fixed message, and the method
                // returns without opening anything.
                ShowMessage("打开报表失败！");
                return;
            }
        }
        //16区按复制内容导入 
        public void ReadBBYS(string sRep, string sCPWLML)
        {
            // Maps each layout row number, as text, to the value of its column-1 cell. A row that
            // has cells but none in column 1 keeps "" and is still inserted.
            Dictionary<string, string> dictRow = new Dictionary<string, string>();

            dictRow.Clear();

            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tDelSQL = new SqlBuilder(tDatabase);
            // Deletes every existing row of the catalog. It runs inside the same transaction as
            // the inserts below, so a failure leaves the old rows in place.
            tDelSQL.Add("delete from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
            tDelSQL.ParamByName("pCPWLMLID").Value = sCPWLML;
            TDatabase tDatabase1 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDatabase1);

            // Reverses OpenBB's encoding: Base64, then zlib decompression, then text in
            // Encoding.Default. A layout that decodes to blank text changes nothing.
            byte[] b = Convert.FromBase64String(sRep);
            string sZip = "";
            string sValue = "";
            string sRow = "";
            string sWLID = "";
            string sCPWLMLBH = sCPWLML;
            //解压缩字符串
            byte[] by = new byte[0];
            by = ZlibCompress.DecompressBytes(b);
            sZip = System.Text.Encoding.Default.GetString(by, 0, by.Length);
            if (!string.IsNullOrEmpty(sZip.Trim()))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver stops XmlDocument from resolving external DTDs or entities
                // while the posted layout is parsed.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(sZip);
                //<Report Version="1.3" Name="新报表" Created="2020-11-05 10:22:13" Modified="2020-11-05 10:22:13" PaperWidth="8268" PaperHeight="11693" RowCount="110" ColumnCount="8">
                XmlNode xnReport = xmlDoc.SelectSingleNode("Report");
                // Expects the root element Report, with Cells elements whose children are Style
                // elements that in turn contain the Cell elements read below.
                XmlNodeList xnlCell = xnReport.SelectNodes("Cells");

                try
                {
                    tDatabase1.BeginTrans();
                    // The delete runs first inside the transaction, so the inserts that follow
                    // fully replace the catalog's materials.
                    tDatabase1.ExecSQL(tDelSQL);

                    foreach (XmlNode xn in xnlCell)
                    {
                        for (int i = 0; i < xn.ChildNodes.Count; i++)
                        {
                            XmlNode xnn = xn.ChildNodes[i];
                            for (int j = 0; j < xnn.ChildNodes.Count; j++)
                            {
                                // Rows 0 and 1 are skipped: row 0 holds the report name and row 1
                                // the header, as in the template from OpenBB. Row "2" parses to 2
                                // and is kept.
                                if (float.Parse(xnn.ChildNodes[j].Attributes["Row"].Value.Trim()) >= 2)
                                {
                                    sRow = xnn.ChildNodes[j].Attributes["Row"].Value.Trim();
                                    // The dictionary keys each row once. Several styled cells on
                                    // the same row update a single entry, and any column-1 value
                                    // found sets that row's code.
                                    if (!dictRow.ContainsKey(sRow))
                                        dictRow.Add(sRow, "");
                                    XmlAttribute xaValue = xnn.ChildNodes[j].Attributes["Value"];
                                    sValue = xaValue == null ? "" : xaValue.Value.Trim();
                                    // Only column "1" supplies the material code; other columns
                                    // just cause their row to be registered.
                                    if (xnn.ChildNodes[j].Attributes["Column"].Value.Trim() == "1")
                                    {
                                        dictRow[sRow] = sValue;
                                    }
                                }
                            }
                        }
                    }

                    // Inserts one material row per layout row, in the order the rows were first
                    // seen, stamped with the session user's name and id.
                    foreach (KeyValuePair<string, string> kvRow in dictRow)
                    {
                        string sWLBH;
                        string sTIME;
                        sWLBH = kvRow.Value;
                        sTIME = sCPWLMLBH;
                        tSQL.Clear();
                        tSQL.Add(" insert into XLXSCPWLMX  ");
                        tSQL.Add("              (XLXSCPWLMX_CPWLMLID,XLXSCPWLMX_WLID,XLXSCPWLMX_WHR,XLXSCPWLMX_WHRID,XLXSCPWLMX_WHSJ) ");
                        tSQL.Add("  values(");
                        tSQL.Add("          :XLXSCPWLMX_CPWLMLID,:XLXSCPWLMX_WLID,:XLXSCPWLMX_WHR,:XLXSCPWLMX_WHRID,:XLXSCPWLMX_WHSJ");
                        tSQL.Add("          )");
                        // The catalog id posted by the dialog becomes the owning key of every
                        // inserted row.
                        tSQL.ParamByName("XLXSCPWLMX_CPWLMLID").Value = sTIME;
                        tSQL.ParamByName("XLXSCPWLMX_WLID").Value = sWLBH;
                        tSQL.ParamByName("XLXSCPWLMX_WHR").Value = tSession.UserName;
                        tSQL.ParamByName("XLXSCPWLMX_WHRID").Value = tSession.UserId;
                        // The maintenance time is the server's current time, converted by
                        // CMISproConvert.
                        tSQL.ParamByName("XLXSCPWLMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                        tDatabase1.ExecSQL(tSQL);
                    }
                    tDatabase1.CommitTrans();

                }
                catch (Exception ex)
                {
                    // Any exception, including a failed insert, rolls back the delete too, and the
                    // exception text is shown to the user.
                    tDatabase1.RollbackTrans();
                    ShowMessage(ex.Message);
                    return;
                }
            }
        }

        //小数点位数补零
        private string strPadRight(string s, int x)
        {
            // Pads the fractional part with zeros to x digits without truncating. For example,
            // "1.5" with x=3 gives "1.500" and "2" with x=3 gives "2.000". A longer fraction such
            // as "1.23456" with x=3 stays unchanged.
            string rtnStr = s;

            // Exactly one '.' counts as having a fraction. Otherwise ".000…" is appended when x >
            // 0, and with x = 0 the input is returned unchanged.
            if (rtnStr.Split('.').Length == 2)
            {
                rtnStr = rtnStr.Split('.')[0] + "." + rtnStr.Split('.')[1].PadRight(x, '0');
            }
            else
            {
                string str = "0";
                if (x > 0)
                {
                    str = str.PadRight(x, '0');
                    rtnStr = rtnStr + "." + str;
                }
            }
            return rtnStr;
        }

        /// <summary>
        /// Every overload adds a BoundField to Columns and inserts a gtGridView_Column at index 0
        /// of ColumnsEx. The extended list therefore ends up in reverse order of the calls. This
        /// overload always sets the edit type to Number.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bfield);

            gtGridView_Column gridColumn = new gtGridView_Column();
            gridColumn.DataField = sDataField;
            gridColumn.EditType = TEditType.Number;
            // Insert(0, …) reverses the extended list relative to Columns; each entry is matched
            // to its field by DataField.
            grdContentGrid.ColumnsEx.Insert(0, gridColumn);
        }

        /// <summary>
        /// Plain text column with a hover hint, used for the six fixed columns and JLDW.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bfield);

            gtGridView_Column gridColumn = new gtGridView_Column();
            gridColumn.DataField = sDataField;
            gridColumn.EditType = TEditType.Text;
            gridColumn.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, gridColumn);
        }

        /// <summary>
        /// Right-aligned text column with a hover hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, string sRight, int Width)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(bfield);

            gtGridView_Column gridColumn = new gtGridView_Column();
            gridColumn.DataField = sDataField;
            gridColumn.EditType = TEditType.Text;
            gridColumn.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, gridColumn);
        }

        /// <summary>
        /// Right-aligned numeric column that hides zeros and shows NumberDecimalPlace decimals: 3
        /// for the total weight and 6 for each material column.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(bfield);

            gtGridView_Column gridColumn = new gtGridView_Column();
            gridColumn.DataField = sDataField;
            gridColumn.EditType = TEditType.Number;
            gridColumn.ShowHint = true;
            gridColumn.ShowZero = false;
            gridColumn.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, gridColumn);
        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            // Date-time columns are 125 wide and date-only columns 72.
            bfield.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            bfield.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            grdContentGrid.Columns.Add(bfield);

            gtGridView_Column gridColumn = new gtGridView_Column();
            gridColumn.DataField = sDataField;
            gridColumn.EditType = TEditType.DateTime;
            gridColumn.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, gridColumn);
        }
        #endregion


        /// <summary>
        /// Imports material codes for the queried catalog through the report designer. A catalog
        /// must be chosen first. When it already has rows, SayYes must confirm clearing them; the
        /// first pass returns, and the re-click after confirming reaches OpenBB.
        /// </summary>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            InitEntityByCondition(); 
            if (CurQueryEntity.FieldByName("CPWLML").Value.Trim().Equals(""))
            {
                ShowMessage("请先选择产品物料目录进行查询！");
            }
            else
            {
                TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSQL = new SqlBuilder(tDatabase);
                tSQL.Add("select  1 from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
                tSQL.ParamByName("pCPWLMLID").Value = CurQueryEntity.FieldByName("CPWLML").Value.Trim();
                DataSet dsExists = tDatabase.OpenDataSet(tSQL);
                // With no existing rows the dialog opens at once, since ReadBBYS then has nothing
                // to delete.
                if (dsExists.Tables[0].Rows.Count > 0)
                {
                    if (!SayYes("是否清空已有记录重新导入？", txtInfo, btnDR.ClientID, this))
                        return;
                }

                // The catalog id is written into the dialog's save script, and ReadBBYS receives
                // it back as CPWLML.
                OpenBB(CurQueryEntity.FieldByName("CPWLML").Value.Trim());
            }
        }
        

        /// <summary>
        /// Turns on the weight view: it requires a catalog and stops if IFCZKB finds an unmatched
        /// usage column. It then loads the stored query condition, sets ZSBZ to "Y", saves it, and
        /// re-runs the query so GetTable adds the weight columns.
        /// </summary>
        protected void btnZS_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            //先判断，如果没物料绑定报价材料，跳出提示
            if (CurQueryEntity.FieldByName("CPWLML").Value.Trim().Equals(""))
            {
                ShowMessage("请先选择产品物料目录进行查询！");
            }
            else
            {
                //材料量重 根据尺重表动态属性展示 + 动态属性 计算
                if (IFCZKB(CurQueryEntity.FieldByName("CPWLML").Value.Trim())) return;
                //加载查询条件
                LoadQueryCondition();
                //编辑查询条件
                queryentity.FieldByName("ZSBZ").Value = "Y";
                //保存查询条件
                UpdateQueryCondition();
                //重新加载
                Master_OnStandardQuery(null, null);
                // Runs after the re-query, so the refreshed area shows the grid built with the new
                // ZSBZ value.
                FormAreaUpdate();
            }
          
        }

        /// <summary>
        /// Re-runs the query with the stored condition, so rows written by ReadBBYS appear without
        /// changing any query setting.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            Master_OnStandardQuery(null, null);
            FormAreaUpdate();
        }


    }
}

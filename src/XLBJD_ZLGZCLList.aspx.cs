/*
 * Builds a read-only grid for one quotation, named by the BJDID page parameter, that shows each
 * detail row's quoted product data plus one weight column for each configured material the
 * quotation uses. Page_Load runs InitGrid first, which fills the two material dictionaries that
 * GetSQLDataSet reads. The query and paging handlers then replace the base query with an empty one
 * and bind the rows that GetSQLDataSet computes. GetSQLDataSet scales each of the 80 material
 * quantity slots by a unit-conversion factor and sums them into that material's column. The report
 * handlers reuse the same data set and grid columns.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;//DLL
using BraraRia.N_PUBLIC;




using System.Collections.Generic;
using BraraRia.N_WORKFLOW.N_Utilities;
using BraraRia.N_MODEL.Entity;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_ZLGZCLList : SingleGridBase
    {
        /// <summary>
        /// Casts the page's master to MasterSingleGrid; an InvalidCastException follows if the page
        /// runs under another master type.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return ((MasterSingleGrid)((Page)this).Master); }
        }

        private WatchedMaterialWeightManager entity = new WatchedMaterialWeightManager();
        /// <summary>
        /// Maps a material ID to the generated column name that holds its weight; InitGrid fills it
        /// and GetSQLDataSet reads it, so InitGrid must run first on every request.
        /// </summary>
        Dictionary<string, string> dicBJCLCloums_Index = new Dictionary<string, string>();//材料列索引
        /// <summary>
        /// Maps the same material IDs to their display names, which become the column headers.
        /// </summary>
        Dictionary<string, string> dicBJCLCloums_Iname = new Dictionary<string, string>();//材料列名
        protected void Page_Load(object sender, EventArgs e)
        {
            //通过ummc 100860000 取UMID值
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = this.Master;

            ModuleGV = ContentGrid;
            CurEntity = entity; 

            PageHeight = 600;
            PageWidth = 750;

            // Every standard toolbar action is switched off, so the page only displays data.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;


            InitPage();

           
            // Double-clicking a row does nothing on the client.
            ModuleGV.OnClientDblClick = "return false;";

            //初始化表格
            InitGrid();

            // Data is queried here only on the first request; postbacks get their data through the
            // overridden query and paging handlers.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
            

        }

        //更新表头信息
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition is never true, so the base query returns no rows; the grid's real rows
            // come from GetSQLDataSet below.
            entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";

            base.Master_OnStandardQuery(sender, e);

            DataSet dsGrid = GetSQLDataSet();

            // Binds twice: first with tSession, then with the computed table and its row count.
            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, dsGrid.Tables[0], dsGrid.Tables[0].Rows.Count);

            ContentGrid.DataSource = dsGrid;
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
            // Clears the selection so that a row index from the old page is not carried over to
            // the new one.
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);

            DataSet dsGrid = GetSQLDataSet();

            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, dsGrid.Tables[0], dsGrid.Tables[0].Rows.Count);

            ContentGrid.DataSource = dsGrid;
        }

        protected override void ReportRecordSetAdd()//创建报表记录集
        {
            DataSet dsGrid = GetSQLDataSet();
            // The name CX_XLXSBJDMX_GZCL ties this record set to the fields that ReportDataSetAdd
            // registers.
            AddUserReportDataSet("CX_XLXSBJDMX_GZCL", dsGrid);
            
            //调用基类的方法
            base.ReportRecordSetAdd();
        }
        protected override void ReportDataSetAdd()//创建报表数据集
        {
            DataSet dsGrid = GetSQLDataSet();
            for (int i = 0; i < ContentGrid.Columns.Count; i++)
            {
                // Every grid column is cast to BoundField; AddColumn adds only BoundFields, and
                // any other column type would throw InvalidCastException. Each field is registered
                // with its header text as its caption.
                string vFieldName = ((BoundField)this.ContentGrid.Columns[i]).DataField.Trim();
                string vFieldCaption = ContentGrid.Columns[i].HeaderText;//显示文字从属性中读取
                AddUserReportField("CX_XLXSBJDMX_GZCL", vFieldName, vFieldCaption, "S");
            }
            //调用基类的方法
            base.ReportDataSetAdd();
        }
        /// <summary>
        /// Returns one table of quotation detail rows with one extra column per used material. That
        /// column holds the sum, over the 80 material slots, of each slot quantity times the row's
        /// conversion factor. The method depends on the dictionaries InitGrid fills, and it adds a
        /// grid column for each material every time it runs.
        /// </summary>
        private DataSet GetSQLDataSet()
        {
            //工作量 总净重=每米导体电阻重xL 改为 按计量单位计算
            string sGLBJDID = PageParam.GetRTrimString("BJDID");
            // Company option BJU003 is the base length unit that every row's unit is converted to.
            string sMSZLDW = GetOption(102579008, "BJU003");//米数重量单位
            string sJSDW="";
            double dXHDZL = 1;
            string sBJCLID = "";
            string sFlag = "";//是否工作量取材 Y是 N不是
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            
            DataSet dsResult = new DataSet(); ;

            //表明细
            sql.Clear();
            
            /*2.查询所有明细表 按销售顺序 备料单*/
            sql.Add("select XLXSBJDMX_XSSX, XLXSBJDMX_XH, XLXSBJDMX_BJDID, ");
            sql.Add("  XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,rtrim(XLXSBJDMX_XLBZID)|| '|'|| rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSBJDMX_DYDJID, ");
            sql.Add("  rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC)  as XLYS,");
            sql.Add("  XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL ");
            int i = 1;
            for (; i <= 80; i++)
            {
                // PadLeft yields the two-digit suffixes 01 to 80, for example CLID07 and CLSL07.
                sql.Add(string.Format(" ,XLXSBJDCLCB_CLID{0},XLXSBJDCLCB_CLSL{0} ", i.ToString().PadLeft(2, '0').Trim()));
            }
            sql.Add("  ,1 as px from  XLXSBJDCLCB  ");
            // The query starts from the material cost table and left-joins the detail, colour and
            // standard tables. A cost row with no matching detail row therefore still appears,
            // with empty detail fields.
            sql.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJDCLCB_BJDID and XLXSBJDMX_XH = XLXSBJDCLCB_XH ");
            sql.Add(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
            sql.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
            sql.Add(" where XLXSBJDCLCB_BJDID = :pBJDID ");
            sql.Add(" order by XLXSBJDMX_XSSX ");
            sql.ParamByName("pBJDID").Value = sGLBJDID; 
            dsResult = db.OpenDataSet(sql);

            //增加材料列
            foreach (string sCLID in dicBJCLCloums_Index.Keys)
            {
                // Columns.Add with only a name creates a string column, so the sums below are
                // stored as text and re-parsed on each addition.
                dsResult.Tables[0].Columns.Add(dicBJCLCloums_Index[sCLID]);
                AddColumn(dicBJCLCloums_Index[sCLID], dicBJCLCloums_Iname[sCLID]+"(Kg)", 6, 120, true, false, "");
            }

            //为备料数量附值
            for (i = 1; i <= dsResult.Tables[0].Rows.Count; i++)
            {
                sJSDW = dsResult.Tables[0].Rows[i-1]["XLXSBJDMX_JLDW"].ToString().Trim();//计量单位
                // A row's factor is the unit conversion times its XLXSBJDMX_BJSL value. For
                // example, unit KM with base unit M and BJSL 2 gives 1000 × 2 = 2000, so a slot
                // quantity of 0.5 adds 1000 to its material column.
                sFlag = dsResult.Tables[0].Rows[i - 1]["XLXSBJDMX_BJSL"].ToString().Trim();//是否导体取材
                //根据计量单位取得单位取材量 20130301 要先把计量单位转换成以吨为计量的单位数量 再计算 备料数量(t)=注塑材料数量(kg)*计量单位数量*单位系数/1000(之前已计算)
                dXHDZL = GetUnitConversionFactor(sJSDW, sMSZLDW) * CMISproConvert.StrToFloat(sFlag);//导体重量=SL*单位SL导体重量

                //根据材料列循环备料数量
                for (int j = 1; j <= 80; j++)
                {
                    // Slots whose ID is empty, or is not among the used configured materials, are
                    // skipped by the lookup below.
                    sBJCLID = dsResult.Tables[0].Rows[i - 1][string.Format("XLXSBJDCLCB_CLID{0}", j.ToString().Trim().PadLeft(2,'0'))].ToString().Trim();//材料ID 需要截取
                    // Only the text before the first '|' is the ID; a value without '|' is kept
                    // whole.
                    sBJCLID = sBJCLID.Split('|').GetValue(0).ToString().Trim();//只能是|

                    // The product is added to what the column already holds, so a material that
                    // appears in several slots of one row is summed.
                    if (dicBJCLCloums_Index.ContainsKey(sBJCLID))
                    {
                        //xlxsbjdcl_clsl已是以吨为单位的量 没有乘以/1000
                        dsResult.Tables[0].Rows[i - 1][dicBJCLCloums_Index[sBJCLID]] =
                            (CMISproConvert.StrToFloat(dsResult.Tables[0].Rows[i-1][dicBJCLCloums_Index[sBJCLID]].ToString().Trim()) +
                            CMISproConvert.StrToFloat(
                            dsResult.Tables[0].Rows[i - 1][string.Format("XLXSBJDCLCB_CLSL{0}", j.ToString().Trim().PadLeft(2,'0'))].ToString().Trim())
                            * dXHDZL);
                    }

                }
            }

            

            return dsResult;
        }

        /// <summary>
        /// Returns how many base units, BJU003 as normalised by XLBJDUtils.GetsJSDW, one source
        /// unit equals. With base M, KM gives 1000, M gives 1, and a unit listed in GetLenJLDWTD
        /// gives its table value. With base KM those become 1, 0.001 and 0.001 times the table
        /// value. An unknown source unit gives 0, which zeroes the row's weights, and a base unit
        /// other than KM or M keeps the default 1. The table lookup uses the unit without
        /// upper-casing it.
        /// </summary>
        public static double GetUnitConversionFactor(string sSource, string sBJU003)//sSource 明细计量单位 sBJU003 公司参数 单位长度
        {
            double dSL = 1;//不需要转换 就返回1;

            //统一计量单位
            string sSourceJLDW = XLBJDUtils.GetsJSDW(sSource, sBJU003);
            string sBJU003JLDW = XLBJDUtils.GetsJSDW(sBJU003, sBJU003);//基本计量单位
            Dictionary<string, double> dicTDSL = XLBJDUtils.GetLenJLDWTD();

            if (sBJU003JLDW.ToUpper().Equals("KM"))
            {
                if (sSourceJLDW.ToUpper().Equals("KM")) dSL = 1;
                else if (sSourceJLDW.ToUpper().Equals("M")) dSL = 0.001;
                else if (dicTDSL.ContainsKey(sSourceJLDW)) dSL = 0.001 * dicTDSL[sSourceJLDW];
                else dSL = 0;
            }
            else if (sBJU003JLDW.ToUpper().Equals("M"))
            { 
                 if (sSourceJLDW.ToUpper().Equals("KM")) dSL = 1000;
                 else if (sSourceJLDW.ToUpper().Equals("M")) dSL = 1;
                 else if (dicTDSL.ContainsKey(sSourceJLDW)) dSL =  dicTDSL[sSourceJLDW];
                 else dSL = 0;     
            }

            return dSL;
        }

        /// <summary>
        /// Rebuilds both material dictionaries on every request. It reads the configured materials
        /// named by the ZLGZCLS parameter, collects the distinct material IDs used in any slot of
        /// the quotation's cost rows, and keeps only the configured materials that are used.
        /// </summary>
        private void InitGrid()
        {//添加材料列
            //2013-1-16:在添中材料时要插入列，所以清空字典 bjcb列加宽
            dicBJCLCloums_Index.Clear();
            dicBJCLCloums_Iname.Clear();

            string sGLBJDID = PageParam.GetRTrimString("BJDID");
            string sZLBJDCLS = PageParam.GetRTrimString("ZLGZCLS");//配置的注塑材料

            Dictionary<string, string> dicZLXLCLS = new Dictionary<string, string>();//注塑材料类别（配置）
            dicZLXLCLS.Clear();
            Dictionary<string, string> dicBJDCL = new Dictionary<string,string>();//报价单材料
            dicBJDCL.Clear();
            string sCLID = "";
            string sCLID2 = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            /*1.查询报价单配置材料*/
            sql.Clear();
            sql.Add(" select distinct XLXSBJCL_BJCLID ,XLXSBJCL_BJCLMC from XLXSBJCL where 1=1 ");
            // GetWhereEqual builds the condition on XLXSBJCL_BJCLID from the ZLGZCLS value, and
            // the results are ordered by ID.
            sql.Add(" and "+ CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID", sZLBJDCLS));
            sql.Add(" order by XLXSBJCL_BJCLID ");
            DataSet dsZLBJCL = db.OpenDataSet(sql);
            if (dsZLBJCL.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dsZLBJCL.Tables[0].Rows)
                {
                    // Keyed by material ID; Dictionary.Add throws ArgumentException if an ID
                    // repeats.
                    dicZLXLCLS.Add(row[0].ToString().Trim(), row[1].ToString().Trim());

                }

            }

            sql.Clear();
            sql.Add("select XLXSBJDCLCB_BJDID, XLXSBJDCLCB_XH");
            int i = 1;
            for (; i <= 80; i++)
            {
                sql.Add(string.Format(",XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim()));
            }
            sql.Add(" from XLXSBJDCLCB ");
            sql.Add(" where XLXSBJDCLCB_BJDID=:pBJDID ");
            sql.ParamByName("pBJDID").Value = sGLBJDID;
            DataSet dsBJDCL = db.OpenDataSet(sql);
            // With no cost rows for the quotation, no material columns are created at all.
            if (dsBJDCL.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dsBJDCL.Tables[0].Rows)
                {
                    for (i = 1; i <= 80; i++)
                    {
                        sCLID = row[string.Format("XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim();
                        if (sCLID.Equals(""))
                        {
                            continue;
                        }
                        else if(sCLID.Contains("|"))
                        {
                            sCLID2 = sCLID.Split('|')[0];
                        }
                        else
                        {
                            sCLID2 = sCLID;
                        }
                        // A material found in several slots or rows is recorded only once.
                        if (!dicBJDCL.ContainsKey(sCLID2))
                        {
                            dicBJDCL.Add(sCLID2, sCLID2);
                        }
                        
                    }

                }

                // j counts every configured material, used or not, so a column name from
                // GetPseCode depends on the material's position in the configured list. For
                // example, if the second configured material is unused, the third still gets
                // GetPseCode(2).
                int j = 0;
                string sColumn = "";
                foreach (string sKey in dicZLXLCLS.Keys)
                {
                    if (dicBJDCL.ContainsKey(sKey))
                    {
                        //根据材料顺序取列名
                        sColumn =XLBJDUtils.GetPseCode(j);
                        dicBJCLCloums_Index.Add(sKey, sColumn);
                        dicBJCLCloums_Iname.Add(sKey, dicZLXLCLS[sKey]);
                    }
                    j++;
                }

                

            }
            
        }

        /// <summary>
        /// Adds a right-aligned BoundField for display, plus a matching number-edit column in
        /// ColumnsEx that holds the decimal places and the sub-bit and zero display settings. The
        /// hint title is set only when it is non-empty.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool ShowSubBit, bool ShowZero, string sHintTitle)
        {
            BoundField colNew = new BoundField();
            colNew.DataField = sDataField;
            colNew.HeaderText = HeadText;
            colNew.ItemStyle.Width = Width;
            colNew.HeaderStyle.Width = Width;
            colNew.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(colNew);

            gtGridView_Column col = new gtGridView_Column();
            col.DataField = sDataField;
            col.EditType = TEditType.Number;
            col.NumberDecimalPlace = NumberDecimalPlace;
            col.ShowSubBit = ShowSubBit;
            col.ShowZero = ShowZero;
            col.ShowHint = true;

            if (!sHintTitle.Equals(""))
            {
                col.HintTitle = sHintTitle;
            }

            // Inserting at index 0 places each new extended column before the earlier ones, so
            // ColumnsEx holds them in reverse order of addition.
            this.ContentGrid.ColumnsEx.Insert(0,col);

        }
    }
}

/*
 * Shows the detail lines of one quote, chosen by the BJDID page parameter, in a grid, and works
 * out a freight amount and a total freight percentage for the opener page. Page_Load sets up the
 * SingleGridBase host on every request. On first load, InitControl fills the header boxes from an
 * aggregate query and then raises txtYZ_TextChanged. That handler looks up a rate and formula with
 * GetYJYLXX, evaluates the formula, and ends in btnRefresh_Click. btnRefresh_Click runs CalcZDYF
 * and rebinds the grid with SQL from GetQuerySql. The server controls txtYJ, txtYZ, txtYFJE and
 * txtBJZJE carry values between these steps and across postbacks. btnQR sends the total back to
 * the opener.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Orm.Enum;
using BraraRia.N_MISPRO.Orm.Linq;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Orm.Attributes;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS.Page;
using System.Data.SqlClient;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Grid page whose rows only appear when the YFJSFS page parameter contains "4"; in any other
    /// case the grid binds to a query that returns no rows.
    /// </summary>
    public class BJYF_YZYJList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected gtButton btnRefresh;
        protected gtLabel lblXSSX;
        protected gtNumTextBox txtZDYF;
        protected gtLabel lblZDYFDW;
        protected gtLabel lblXLWJ;
        protected gtTextBox txtXZQH;
        protected gtLabel lblYSJL;
        protected gtLabel lblYF;
        protected gtNumTextBox txtYF;
        protected gtLabel lblYF_DW;
        protected gtLabel lblYZ;
        protected gtNumTextBox txtYZ;
        protected gtLabel lblYZ_DW;
        protected gtLabel lblYJ;
        protected gtNumTextBox txtYJ;
        protected gtLabel lblYJ_DW;
        protected gtLabel lblYL;
        protected gtNumTextBox txtYL;
        protected gtLabel lblYL_DW;
        protected gtLabel lblCLZZL;
        protected gtNumTextBox txtCLZZL;
        protected gtLabel lblCZZL_DW;
        protected gtLabel lblYFJE;
        protected gtNumTextBox txtYFJE;
        protected gtLabel lblBJZJE;
        protected gtNumTextBox txtBJZJE;
        protected gtGridView ContentGrid;
        protected System.Web.UI.WebControls.HiddenField txtTJYZList;
        protected System.Web.UI.WebControls.HiddenField txtXZQHID;
        protected System.Web.UI.WebControls.HiddenField txtYFJSGS;

        /// <summary>
        /// Receives the SQL text and the bind parameters that GetQuerySql adds, and binds
        /// ContentGrid.
        /// </summary>
        private QuoteFactorOpinion entity = new QuoteFactorOpinion();
        /// <summary>
        /// Supplies the XLXHID, XLGGID, XLBZID and DYDJID filter values and the two exact-match
        /// flags that GetQuerySql reads.
        /// </summary>
        private FreightModelQuery queryentity = new FreightModelQuery();
        public BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            // The cast throws InvalidCastException if the page's master is not a MasterSingleGrid.
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks, so the host settings, disabled buttons
            // and header texts below are set again each time.
            UMID = 100860084;
            UMName = "按运距运重运距运件调运费";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            PageHeight = 600;
            PageWidth = 750;
            sQueryURLTarget = "BJYF_YZYJQuery.aspx";
            // This two-part key is what moduleGV_RowDataBound and grdContentGrid_RowDoubleClick
            // read back through ContentGrid.DataKeys.
            DataKeyNames = new string[] { "XLXSBJDMX_BJDID", "XLXSBJDMX_XH" };            
            Master.EnableAttachBtn = false;
            CurMaster.EnableNewBtn = false;
            CurMaster.EnableCopyBtn = false;
            CurMaster.EnableEditBtn = false;
            CurMaster.EnableDeleteBtn = false;
            CurMaster.EnableWorkflowBtn = false;
            CurMaster.EnableViewBtn = false;
            // The host properties above are all assigned before InitPage is called.
            InitPage();
            // The BJYF column is a percentage, since GetQuerySql multiplies it by 100, so the
            // header is the YZMC parameter followed by "%".
            ContentGrid.FindColumnByFieldName("BJYF").HeaderText = PageParam.GetRTrimString("YZMC") + "%";
            lblYF.Text = PageParam.GetRTrimString("YZMC") + "：";
            if (!IsPostBack)
            {
                // InitControl triggers a grid rebind through txtYZ_TextChanged, and the standard
                // query then binds the grid once more.
                InitControl();
                Master_OnStandardQuery(null, null);
            }
        }
        
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition is loaded before the base query runs. QuerySelSql is assigned after
            // the base call, so the grid binds with the SQL from GetQuerySql.
            InitEntityByCondition();
                      
            base.Master_OnStandardQuery(sender, e);                        
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(
            object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt on each page change because it depends on txtYJ and on the
            // current query fields. Clearing SelectedIndex stops a row selected on the old page
            // from staying selected on the new page.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped because they have no DataKeys entry for
            // their RowIndex.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //明细表键值
                LinkPageParam.AddString(
                        "XLXSBJDMX_BJDID",
                        ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim());
                LinkPageParam.AddString(
                        "XLXSBJDMX_XH",
                        ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim());
                // XZQHID is forwarded from this page's own parameters, not taken from the row.
                LinkPageParam.AddString("XZQHID", PageParam.GetRTrimString("XZQHID"));
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// 初始化界面控件
        /// </summary>
        private void InitControl()
        {
            // Repeats the button settings from Page_Load for the first load.
            CurMaster.EnableNewBtn = false;
            CurMaster.EnableCopyBtn = false;
            CurMaster.EnableEditBtn = false;
            CurMaster.EnableDeleteBtn = false;
            CurMaster.EnableWorkflowBtn = false;
            CurMaster.EnableViewBtn = false;
            //根据父页面传参获取报价单ID
            string sBJDID = PageParam.GetRTrimString("BJDID");
            //运距换算单位
            Dictionary<string, double> dicYJHSDW = XLBJDUtils.GetLenJLDWTD();
            //获取基础设置中心规范
            BidFormConfig xBJPZXX = XLBJDUtils.GetQuotationConfig(100860071);
            // This formula code picks the amount expression. "2" multiplies quantity by
            // XLXSBJDMX_CPBJ. "3" multiplies quantity by XLXSBJDMX_JGBBJ and then by
            // DealCoefficient. Any other value multiplies quantity by XLXSBJDMX_JGBBJ.
            // GetQuerySql, CalcZDYF and the labels at the end of this method use the same
            // three-way choice.
            string sYFJSGS = xBJPZXX.PrepaidCalcFormula;
            //总金额
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlERP = new SqlBuilder(dbERP);
            sqlERP.Clear();
            sqlERP.Add("select XLXSBJD_XZQHID, ");
            if (sYFJSGS.Equals("2")) sqlERP.Add("sum(XLXSBJDMX_BJSL*XLXSBJDMX_CPBJ) as JGBBJZJE,");
            else if (sYFJSGS.Equals("3")) sqlERP.Add("sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * " + XLBJDUtils.DealCoefficient + " as JGBBJZJE,");
            else sqlERP.Add("sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as JGBBJZJE,");
            // MAX collapses the region's distance to one value per group, and isnull turns a
            // missing XLXSBJDQYFZB row into 0.
            sqlERP.Add(" MAX(isnull(XLXSBJDQYFZB_YSJL,0.0)) as XLXSBJDQYFZB_YSJL, ");
            //运费计算方式=4：按项目分类
            if (PageParam.GetRTrimString("YFJSFS").Contains("4"))
            {
                // In mode "4" the weight is the sum of XLXSBJDMX_CLZL over the lines kept by the
                // where clause below. Otherwise the header's XLXSBJD_ZZL is used and grouped on.
                sqlERP.Add(" sum(XLXSBJDMX_CLZL) as XLXSBJD_ZZL");
            }
            else
            {
                sqlERP.Add(" XLXSBJD_ZZL");
            }
            sqlERP.Add(" from XLXSBJD ");
            sqlERP.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID=XLXSBJD_BJDID ");
            // The region distance table is joined on the quote's region ID, so every detail line
            // of one quote gets the same distance.
            sqlERP.Add(" left join XLXSBJDQYFZB on XLXSBJDQYFZB_XZQHID = XLXSBJD_XZQHID ");
            if (PageParam.GetRTrimString("YFJSFS").Contains("4"))
            {
                //取产品目录名称
                sqlERP.Add(" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ') ");
                sqlERP.Add(" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' ' ");
                sqlERP.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ");
            }
            sqlERP.Add(" where XLXSBJD_BJDID=:pBJDID ");
            //运费计算方式=4：按项目分类
            if (PageParam.GetRTrimString("YFJSFS").Contains("4"))
            {
                // This is the exact complement of the grid's filter. It keeps lines with quantity
                // <= 0, lines whose unit is not a length unit, and lines whose catalog has no
                // XLXSBJDQYFB4SY1 row. So txtBJZJE and the weight cover only the lines that are
                // not shown in the grid.
                sqlERP.Add(" and ( XLXSBJDMX_BJSL<=0 or ");
                sqlERP.Add(" ( XLXSBJDMX_JLDW not in ('Km', '千米','M','米') ");
                // Every unit key from GetLenJLDWTD also counts as a length unit, so each one is
                // excluded here as well.
                foreach (string sYJHSHW in dicYJHSDW.Keys)
                {
                    sqlERP.Add(string.Format(" and XLXSBJDMX_JLDW <> '{0}' ", sYJHSHW));
                }
                sqlERP.Add(" ) ");
                sqlERP.Add(" or not exists(select 1 from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID = XLXSCPML_CPMLID )) ");
                sqlERP.Add(" group by XLXSBJD_XZQHID");
            }
            else sqlERP.Add("group by XLXSBJD_ZZL,XLXSBJD_XZQHID");

            sqlERP.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = dbERP.OpenDataSet(sqlERP);
            // Only the first row is read. If the quote yields no row, every header box keeps its
            // current value and no calculation is triggered.
            if (ds.Tables[0].Rows.Count > 0)
            {
                //总重量
                double dbZZL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_ZZL"].ToString());
                // The stored weight is divided by 1000 before display, so 2500 becomes 2.5. The
                // weight box txtYZ starts from that same value.
                txtCLZZL.Value = dbZZL / 1000;
                txtYZ.Value = txtCLZZL.Value;
                //区划ID
                txtXZQHID.Value = ds.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim();
                //区划名称
                txtXZQH.Text = GetXZQHMC(ds.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim());
                //报价金额
                txtBJZJE.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["JGBBJZJE"].ToString().Trim());
                //运距
                txtYJ.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDQYFZB_YSJL"].ToString().Trim());
                // The label shows the distance with a "Km" suffix, for example 12.5 gives
                // "12.5Km".
                lblYSJL.Text = txtYJ.Value.ToString().Trim() + "Km";

                // Called directly with null arguments so that the rate lookup, freight evaluation,
                // grid rebind and total all run once the header values are in place.
                txtYZ_TextChanged(null, null);
            }
            // Only codes "2" and "3" relabel the total and the BJJE column header; any other code
            // keeps the labels from the markup.
            if (sYFJSGS.Equals("2")) { lblBJZJE.Text = "报价总金额："; ContentGrid.FindColumnByFieldName("BJJE").HeaderText = "报价金额(元)"; }
            else if (sYFJSGS.Equals("3")) { lblBJZJE.Text = "厂价总金额："; ContentGrid.FindColumnByFieldName("BJJE").HeaderText = "厂价金额(元)"; }
            
        }

        /// <summary>
        /// 获取查询SQL
        /// </summary>
        /// <returns></returns>
        private string GetQuerySql()
        {
            string sSQL = "";
            // Here the test is exact equality with "3", while the other branches test whether "4"
            // is contained. The query always returns zero rows but has the same column list, so
            // the grid still has every field it binds to.
            if (PageParam.GetRTrimString("YFJSFS").Equals("3"))
            {
                sSQL = " select ' '  AS XLXSBJDMX_BJDID,0 AS XLXSBJDMX_XH,0 AS XLXSBJDMX_XSSX,' ' AS XLXSBJDMX_XLXHID,' ' AS XLXSBJDMX_XLGGID,' ' AS XLXSBJDMX_XLBZID, ' ' as XLBZ,' ' AS XLXSBJDMX_DYDJID,";
                sSQL += "        0 AS BJMS,' ' AS XLXSBJDMXFD_PJPPQK,' ' AS XLXSBJDMXFD_XLFDYQ,";
                sSQL += " 0 as YFJE,0 as BJJE, 0 as BJYF,";
                sSQL += "        ' ' AS XLXSBJDMXFD_WHR,NULL AS XLXSBJDMXFD_WHSJ ";
                sSQL += "   from XLXSBJDMX where 1<>1 ";
                return sSQL;

            }
            else
            {
                //获取基础设置中心规范
                BidFormConfig xBJPZXX = XLBJDUtils.GetQuotationConfig(100860071);
                string sYFJSGS = xBJPZXX.PrepaidCalcFormula; 
                //报价ID
                string sBJDID = PageParam.GetRTrimString("BJDID"); 
                //运距换算单位
                Dictionary<string, double> dicYJHSDW = XLBJDUtils.GetLenJLDWTD();
                //运费比例计算公式
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlERP = new SqlBuilder(dbERP);
                sqlERP.Clear();
                // Only the formula of the first band, ordered by XLXSBJYFJJQJ_YFJJQH, is used for
                // every line. It stays empty when the table has no rows.
                sqlERP.Add("select top 1 XLXSBJYFJJQJ_YFJSGS from XLXSBJYFJJQJ where 1=1 order by XLXSBJYFJJQJ_YFJJQH");
                DataSet ds = dbERP.OpenDataSet(sqlERP);
                string sXLXSBJYFJJQJ_YFJSGS = "";
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sXLXSBJYFJJQJ_YFJSGS = ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_YFJSGS"].ToString().Trim();
                }


                sSQL = " select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID, "
                        + " case when isnull(XLBZ_XLBZID,' ') = ' ' then ' ' else rtrim(XLBZ_XLBZID) || '|' || rtrim(XLBZ_XLBZLXMC) end as XLBZ,"
                        + "XLXSBJDMX_DYDJID, "
                        + " (case when XLXSBJDMX_JLDW in ('Km', '千米') then 1000 when XLXSBJDMX_JLDW in ('M', '米') then 1 ";
                foreach (string sYJHSHW in dicYJHSDW.Keys)
                {
                    sSQL += string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sYJHSHW, dicYJHSDW[sYJHSHW]);
                }
                sSQL += " else 0 end ) * XLXSBJDMX_BJSL as BJMS,XLXSBJDMXFD_PJPPQK,XLXSBJDMXFD_XLFDYQ,";
                if (PageParam.GetRTrimString("YFJSFS").Contains("4"))
                {
                    //计算方式：4：按项目分类
                    if (sYFJSGS.Equals("2")) sSQL += " YFJE,XLXSBJDMX_BJSL * XLXSBJDMX_CPBJ as BJJE,";
                    else if (sYFJSGS.Equals("3")) sSQL += " YFJE,XLXSBJDMX_BJSL * XLXSBJDMX_JGBBJ * " + XLBJDUtils.DealCoefficient + " as BJJE,";
                    else sSQL += " YFJE,XLXSBJDMX_BJSL * XLXSBJDMX_JGBBJ as BJJE,";
                    // BJYF is freight as a percentage of quantity times XLXSBJDMX_JGBBJ, passed to
                    // ROUNDFIX with 2. For example, YFJE 150 on an amount of 10000 gives 1.5. A
                    // zero product gives 0, which avoids division by zero.
                    sSQL += " case when XLXSBJDMX_BJSL * XLXSBJDMX_JGBBJ = 0 then 0 else ROUNDFIX(C.YFJE/(XLXSBJDMX_BJSL * XLXSBJDMX_JGBBJ)*100,2) end as BJYF, ";
                }
                else
                {
                    // Outside mode "4" the money columns are constant zeros, and the where clause
                    // below returns no rows.
                    sSQL += " 0 as YFJE,0 as BJJE, 0 as BJYF,";
                }
                sSQL += "        XLXSBJDMXFD_WHR,XLXSBJDMXFD_WHSJ "
                        + "   from XLXSBJDMX ";
                sSQL += "  left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ";
                //运费计算方式=4：按项目分类
                if (PageParam.GetRTrimString("YFJSFS").Contains("4"))
                {
                    sSQL += " left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID " +
                            " left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID " +
                            "                      and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH " +
                            " left join ( " +
                            "               select XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH," +
                            "                      sum(" + sXLXSBJYFJJQJ_YFJSGS.Replace("运距", txtYJ.Value.ToString().Trim())
                                                         .Replace("运率", "XLXSBJDMXZP_YSFL")
                                                         .Replace("运件", "XLXSBJDMXZP_DS") +
                            ")" +
                            "                          as YFJE " +
                            "                 from XLXSBJDMXZP " +
                            "                where XLXSBJDMXZP_BJDID = :pBJDID " +
                            "                group by XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH " +
                            "               ) C on C.XLXSBJDMXZP_BJDID = XLXSBJDMX_BJDID " +
                            "                  and C.XLXSBJDMXZP_BJDXH = XLXSBJDMX_XH ";
                    //取产品目录名称
                    sSQL += " left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ') ";
                    sSQL += " left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' ' ";
                    sSQL += " left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ";
                    // Keeps lines with a positive quantity whose unit is a length unit or a
                    // dictionary unit, and whose catalog has an XLXSBJDQYFB4SY1 row. CalcZDYF
                    // applies the same condition, so its total covers the same lines that appear
                    // here.
                    sSQL += "  where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_BJSL>0 and (XLXSBJDMX_JLDW in ('Km', '千米','M','米') ";
                    // One pBJDID parameter serves both the subquery C filter and the outer where
                    // clause.
                    this.entity.Param.Add("pBJDID", sBJDID);
                    foreach (string sYhSHW in dicYJHSDW.Keys)
                    {
                        sSQL += string.Format(" or XLXSBJDMX_JLDW='{0}'", sYhSHW);
                    }

                    //主标准(能查询的)产品目录
                    sSQL += " ) and exists(select 1 from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID = XLXSCPML_CPMLID )";

                    // When the XLXHIDJQPP flag is not "TRUE" (compared in upper case), the model
                    // is matched with LIKE '%value%'. When it is "TRUE", two or more
                    // comma-separated IDs go through GetWhereEqual with the whole string, and a
                    // single ID is compared with =.
                    if (!queryentity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                    {
                        if (!string.IsNullOrEmpty(queryentity.FieldByName("XLXHID").Value.Trim()))
                        {
                            sSQL += " \r\n and XLXSBJDMX_XLXHID like :pXLXHID ";
                            this.entity.Param.Add("pXLXHID", "%" + queryentity.FieldByName("XLXHID").Value.Trim() + "%");
                        }
                    }
                    else
                    {
                        string strXlxhids = queryentity.FieldByName("XLXHID").Value.Trim();
                        if (!string.IsNullOrEmpty(strXlxhids))
                        { 
                            string[] aXlxhids = strXlxhids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (aXlxhids.Length >= 2) sSQL += " \r\n  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XLXHID", strXlxhids);
                            else
                            {
                                sSQL += " \r\n and XLXSBJDMX_XLXHID = :pXLXHID ";
                                this.entity.Param.Add("pXLXHID", strXlxhids);
                            }
                        }
                    }

                    if (!queryentity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                    {
                        if (!string.IsNullOrEmpty(queryentity.FieldByName("XLGGID").Value.Trim()))
                        {
                            sSQL += "  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ";
                            // In both the LIKE branch and the exact branch, "*" in the typed spec
                            // is replaced with "×" before matching XLXSBJXLGGTHB_XLGGIDCH. For
                            // example, 3*2.5 becomes %3×2.5%.
                            this.entity.Param.Add("pXLGGID", "%" + queryentity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                        }
                    }
                    else
                    {
                        string strXlggids = queryentity.FieldByName("XLGGID").Value.Trim();
                        if (!string.IsNullOrEmpty(strXlggids))
                        {
                            string[] arXlggids = strXlggids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (arXlggids.Length >= 2) sSQL += "  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_XLGGIDCH", strXlggids.Replace('*', '×'));
                            else
                            {
                                sSQL += "  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ";
                                this.entity.Param.Add("pXLGGID", queryentity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                            }
                        }
                    }

                    // The XLBZID filter uses plain equality with no LIKE option.
                    if (!string.IsNullOrEmpty(queryentity.FieldByName("XLBZID").Value.Trim()))
                    {
                        sSQL += " \r\n and XLXSBJDMX_XLBZID = :pXLBZID ";
                        this.entity.Param.Add("pXLBZID", queryentity.FieldByName("XLBZID").Value.Trim());
                    }
                    
                    if (!string.IsNullOrEmpty(queryentity.FieldByName("DYDJID").Value.Trim()))
                    {
                        sSQL += " and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_DYDJID", queryentity.FieldByName("DYDJID").Value.Trim());
                    }
                    // Rows are sorted by display order and then by line number.
                    sSQL += " order by XLXSBJDMX_XSSX,XLXSBJDMX_XH ";
                }
                else
                {
                    sSQL += " left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID " +
                            " left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH ";
                    // The joins are still added so the column list stays valid, but 1 <> 1 returns
                    // no rows.
                    sSQL += " where 1 <> 1 ";
                }
            }
            return sSQL;
        }

        /// <summary>
        /// 获取运距运率等信息
        /// </summary>
        /// <param name="sXZQHID">行政区划ID</param>
        /// <param name="fZZL">重量</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetYJYLXX(string sXZQHID, double fZZL, string sBJU025)
        {
            Dictionary<string, string> gcDic = new Dictionary<string, string>();
            gcDic.Add("YFYL", "");
            gcDic.Add("YFJSGS", "");
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlERP = new SqlBuilder(dbERP);
            sqlERP.Add("select XLXSBJDQYFB_YSFL,XLXSBJYFJZQJ_YFJSGS3 ");
            sqlERP.Add(" from XLXSBJDQYFB,XLXSBJYFJZQJ ");
            sqlERP.Add("where XLXSBJYFJZQJ_YFJZQH=XLXSBJDQYFB_YFJZQH ");
            sqlERP.Add("  and XLXSBJDQYFB_XZQHID=:pXZQHID ");
            // When the BJU025 option is "2", the band's lower bound is exclusive and its upper
            // bound inclusive; otherwise it is the reverse. An upper bound of 0 means the band has
            // no top. For example, take weight 5 with bands 0–5 and 5–10. Option "2" picks 0–5,
            // and any other value picks 5–10.
            if (sBJU025.Equals("2"))
            {
                sqlERP.Add("  and XLXSBJYFJZQJ_YFJZXX<:pZZL ");
                sqlERP.Add("  and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>=:pZZL) ");
            }
            else
            {
                sqlERP.Add("  and XLXSBJYFJZQJ_YFJZXX<=:pZZL ");
                sqlERP.Add("  and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>:pZZL) ");
            }
            sqlERP.Add("order by XLXSBJDQYFB_YFJZQH");
            sqlERP.ParamByName("pXZQHID").Value = sXZQHID;
            sqlERP.ParamByName("pZZL").Value = fZZL;
            DataSet ds = dbERP.OpenDataSet(sqlERP);
            // If more than one band matches, the lowest XLXSBJDQYFB_YFJZQH wins because of the
            // ordering.
            if (ds.Tables[0].Rows.Count > 0)
            {
                gcDic["YFYL"] = ds.Tables[0].Rows[0]["XLXSBJDQYFB_YSFL"].ToString().Trim();
                gcDic["YFJSGS"] = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJSGS3"].ToString().Trim();
            }
            return gcDic;
        }

        /// <summary>
        /// 取行政区划名称
        /// </summary>
        /// <param name="sXZQHID"></param>
        /// <returns></returns>
        private string GetXZQHMC(string sXZQHID)
        {
            string sXZQBMC = "";
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlERP = new SqlBuilder(dbERP);
            sqlERP.Clear();
            // Only XZQH_PROVINCE, XZQH_CITY and XZQH_COUNTY are read from this row.
            sqlERP.Add(" select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
            sqlERP.ParamByName("pXZQHID").Value = sXZQHID;
            DataSet ds = dbERP.OpenDataSet(sqlERP);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The three parts are trimmed and joined with no separator. An unknown region ID
                // gives an empty name.
                sXZQBMC = ds.Tables[0].Rows[0]["XZQH_PROVINCE"].ToString().Trim() + ds.Tables[0].Rows[0]["XZQH_CITY"].ToString().Trim() + ds.Tables[0].Rows[0]["XZQH_COUNTY"].ToString().Trim();
            }
            return sXZQBMC;
        }

        /// <summary>
        /// 计算总调运费
        /// </summary>
        private void CalcZDYF()
        {
            //根据父页面传参获取报价单ID
            string sBJDID = PageParam.GetRTrimString("BJDID");

            //运距换算单位
            Dictionary<string, double> dicYJHSDW = XLBJDUtils.GetLenJLDWTD();

            //获取基础设置中心规范
            BidFormConfig xBJPZXX = XLBJDUtils.GetQuotationConfig(100860071);
            string sYFJSGS = xBJPZXX.PrepaidCalcFormula;
            //运费比例计算公式
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlERP = new SqlBuilder(dbERP);
            sqlERP.Clear();
            sqlERP.Add("select top 1 XLXSBJYFJJQJ_YFJSGS from XLXSBJYFJJQJ where 1=1 order by XLXSBJYFJJQJ_YFJJQH");
            DataSet ds = dbERP.OpenDataSet(sqlERP);
            string sXLXSBJYFJJQJ_YFJSGS = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                sXLXSBJYFJJQJ_YFJSGS = ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_YFJSGS"].ToString().Trim();
            }

            //取报价单的运费金额
            sqlERP.Clear();
            sqlERP.Add(" select XLXSBJDMX_XH, ");
            // The amount expression follows the same formula-code choice as InitControl, so both
            // sides of the sum are priced the same way.
            if (sYFJSGS.Equals("2")) sqlERP.Add(" XLXSBJDMX_BJSL * XLXSBJDMX_CPBJ as BJJE ");
            else if (sYFJSGS.Equals("3")) sqlERP.Add(" XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ * " + XLBJDUtils.DealCoefficient + " as BJJE ");
            else sqlERP.Add(" XLXSBJDMX_BJSL * XLXSBJDMX_JGBBJ as BJJE ");
            sqlERP.Add(" FROM XLXSBJDMX ");
            //取产品目录名称
            sqlERP.Add(" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')");
            sqlERP.Add(" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '");
            sqlERP.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ");
            // This matches the grid's where clause from GetQuerySql, but the queryentity filters
            // are left out.
            sqlERP.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_BJSL>0 and (XLXSBJDMX_JLDW in ('Km', '千米','M','米') ");
            foreach (string sYJHSHW in dicYJHSDW.Keys)
            {
                sqlERP.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", sYJHSHW));
            }
            sqlERP.Add(" ) and exists(select 1 from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID = XLXSCPML_CPMLID )");
            sqlERP.ParamByName("pBJDID").Value = sBJDID;
            ds = dbERP.OpenDataSet(sqlERP);
            
            string sBJDH = "";
            double dbYFJE = 0;
            double dbBJJE = 0;
            //运距运重
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    dbBJJE += CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["BJJE"].ToString().Trim());
                    sBJDH += ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                    sBJDH += ",";
                }
                sBJDH = sBJDH.TrimEnd(',');
                sqlERP.Clear();
                // Uses the same token substitution as subquery C in GetQuerySql, so it depends on
                // the current txtYJ value.
                sqlERP.Add(" select sum(" + sXLXSBJYFJJQJ_YFJSGS.Replace("运距", txtYJ.Value.ToString().Trim())
                                                     .Replace("运率", "XLXSBJDMXZP_YSFL")
                                                     .Replace("运件", "XLXSBJDMXZP_DS") +
                                  ") as YFJE ");
                sqlERP.Add(" FROM XLXSBJDMXZP ");
                // This runs only when at least one line qualified, so the IN list is never empty.
                sqlERP.Add(" where XLXSBJDMXZP_BJDID = :pBJDID and  XLXSBJDMXZP_BJDXH in ("+ sBJDH +") group by XLXSBJDMXZP_BJDID");
                sqlERP.ParamByName("pBJDID").Value = sBJDID;
                ds = dbERP.OpenDataSet(sqlERP);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    dbYFJE += CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["YFJE"].ToString().Trim());
                }
            }

            //总调运费
            if (txtBJZJE.Value.Equals(0) && dbBJJE.Equals(0))
            {
                txtZDYF.Value = 0;
            }
            else txtZDYF.Value = NumberUtils.RoundX((txtYFJE.Value + dbYFJE) / (txtBJZJE.Value + dbBJJE) * 100, 2);
        }

        /// <summary>
        /// Handlers on this page call this with null arguments after every recalculation, and the
        /// edit dialog opened from a grid row is given this button's client ID.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            CalcZDYF();
            // The paging handler is reused to rebuild the SQL and clear the selection before
            // rebinding.
            moduleGV_PageIndexChanging(null, null);
            FormAreaUpdate();
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            //运重ID
            string sYZID = PageParam.GetRTrimString("YZID");
            // The value passed back is the YZID parameter, the total percentage and the fixed
            // suffix "N,N,N", separated by "|".
            string sParam = sYZID + "|" + txtZDYF.Value.ToString() + "|N,N,N";
            DialogOperationScript dialogScript = new DialogOperationScript(this);
            // The opener control and button are found by the client IDs this page received as
            // parameters. The value is set before the opener's button is clicked, and Execute is
            // called after all three actions are set up.
            dialogScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), sParam);
            dialogScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            dialogScript.CloseSelf();
            dialogScript.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        protected void txtYJ_TextChanged(object sender, EventArgs e)
        {
            // A change of distance does not look up the band again, because the band depends only
            // on weight. Only the formula already held in txtYFJSGS is evaluated again.
            if (!txtYFJSGS.Value.Trim().Equals(""))
                {
                    // These tokens differ from the ones GetQuerySql uses. Distance is formatted
                    // with 3 decimals and weight with 6, so 12.5 becomes "12.500" and 2.5 becomes
                    // "2.500000".
                    string sYFJSGS = txtYFJSGS.Value.Replace("运率", txtYL.Value.ToString())
                                                        .Replace("运距", txtYJ.Value.ToString("F3"))
                                                         .Replace("运重", txtYZ.Value.ToString("F6"));
                    double dbYFJE = 0.0;
                    BraraRia.N_MISPRO.Utility.gtExpression cal = new gtExpression();
                    // The evaluated amount is rounded to 15 decimals with NumberUtils.RoundX.
                    dbYFJE = NumberUtils.RoundX(cal.Evaluate(sYFJSGS), 15);
                    txtYFJE.Value = dbYFJE;
                    // The percentage is freight over txtBJZJE, times 100, rounded to 2 decimals.
                    // For example, 150 on 5000 gives 3. A zero amount gives 0 instead of dividing.
                    if (txtBJZJE.Value != 0)
                    {
                        txtYF.Value = NumberUtils.RoundX(txtYFJE.Value / txtBJZJE.Value * 100, 2);
                    }
                    else
                    {
                        txtYF.Value = 0;
                    }
                }
            // The grid's subquery and CalcZDYF both use the new distance, so a refresh always
            // follows.
            btnRefresh_Click(null, null);
        }

        protected void txtYZ_TextChanged(object sender, EventArgs e)
        {
            //运率
            Dictionary<string, string> dicYflYFJSGS = GetYJYLXX(txtXZQHID.Value, txtYZ.Value,
                GetOption(100860071, "BJU025"));
            // The rate is overwritten even when no band matched, in which case it is converted
            // from an empty string.
            txtYL.Value = CMISproConvert.StrToFloat(dicYflYFJSGS["YFYL"]);
            // The formula of the band the weight falls in replaces the one held in the hidden
            // field, so the rate and the formula evaluated come from the same band.
            if (!dicYflYFJSGS["YFJSGS"].Trim().Equals(""))
            {
                txtYFJSGS.Value = dicYflYFJSGS["YFJSGS"];
            }
            if (!txtYFJSGS.Value.Trim().Equals(""))
            {
                // Evaluates in the same way as txtYJ_TextChanged, but with the rate and formula
                // from the band just looked up.
                string sYFJSGS = txtYFJSGS.Value.Replace("运率", txtYL.Value.ToString())
                                                    .Replace("运距", txtYJ.Value.ToString("F3"))
                                                     .Replace("运重", txtYZ.Value.ToString("F6"));
                double dbYFJE = 0.0;
                BraraRia.N_MISPRO.Utility.gtExpression cal = new gtExpression();
                dbYFJE = NumberUtils.RoundX(cal.Evaluate(sYFJSGS), 15);
                txtYFJE.Value = dbYFJE;
                if (txtBJZJE.Value != 0)
                {
                    txtYF.Value = NumberUtils.RoundX(txtYFJE.Value / txtBJZJE.Value * 100, 2);
                }
                else
                {
                    txtYF.Value = 0;
                }
            }
            // The grid and total are refreshed because txtYZ_TextChanged may have changed the rate
            // and formula.
            btnRefresh_Click(null, null);
        }

        protected void grdContentGrid_RowDoubleClick(
            object sender, RowDoubleClickEventArgs e)
        {
            // Opens the line edit page in Edit mode and passes the selected row's two-part key and
            // the XZQHID parameter.
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "BJYF_YJZPList.aspx";
            pageParams.CallAction = TPageCallAction.Edit;
            //明细ID
            pageParams.AddString("XLXSBJDMX_BJDID",
                    ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJDMX_BJDID"].ToString().Trim());
            pageParams.AddString("XLXSBJDMX_XH",
                    ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJDMX_XH"].ToString().Trim());
            pageParams.AddString("XZQHID",
                    PageParam.GetRTrimString("XZQHID"));

            // btnRefresh's client ID is passed along, as this page itself receives btnRefreshCID
            // from its opener, so a refresh can be triggered when the dialog closes.
            OpenDialogClickBtn(pageParams, btnRefresh.ClientID);
        }
    }
}

/*
 * Two modal dialog pages for cable sales quotes, both working through direct SQL on the DBERP
 * database. The first splits a quote detail line's awarded quantity: it shows what is still
 * unsplit plus the product price, checks the entered quantity against the remainder on confirm,
 * then inserts a new split row or updates the one named by the CFXH parameter before refreshing
 * the opener and closing. The second resolves a contract number and name, then copies an external
 * quote's pending rows into that contract's XSHTBDXL lines inside one transaction and closes.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    #region XML mapping
    /// <summary>
    /// Has no code of its own; its binding to table XLXSBJDMX in DBERP comes only from the TableMap
    /// attribute.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false)]
    public class DRWLJCPEntity : EntityManager
    {
        public DRWLJCPEntity()
        {
        }
    }
    #endregion

    /// <summary>
    /// Dialog for one split of a quote detail line, identified by the BJDID and BJDXH page
    /// parameters; CFXH selects an existing split to edit, and an empty value or "0" means a new
    /// split.
    /// </summary>
    public class CXBJD_CFInfo : SingleCardBase
    {
        protected Table LayoutTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtSL;
        protected HiddenField ProductPriceField;

        #region page overrides
        public MasterSingleCard Master
        {
            get { return ((MasterSingleCard)Page.Master); }
        }
        #endregion
        /// <summary>
        /// Handed to the base page as CurEntity on every load.
        /// </summary>
        QuoteFeedbackManager entity = new QuoteFeedbackManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The identity, master and entity are set before InitPage runs, and this happens on
            // postbacks too, not only on the first request.
            this.UMID = 100860046;
            UMName = "线缆销售报价反馈";//标题名称
            CurMaster = Master;
            CurEntity = entity;

            Master.EnableAttachBtn = false;

            //设置窗体页面的宽高
            PageWidth = 420;
            PageHeight = 180;

            // 设置Master
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            // All standard master toolbar buttons are switched off, so the page's own confirm and
            // cancel buttons are the only actions.
            Master.EnableSaveBtn = false;

            InitPage();
            // Defaults are filled only on the first request, so a quantity typed by the user is
            // not overwritten when a button posts back.
            if (!IsPostBack)
            {

                InitControl();

            }
        }

        #region 初始化
        private void InitControl()
        {
            // A positive CFSL parameter later replaces the computed remainder in the quantity box.
            double fZBSL = CMISproConvert.StrToFloat(PageParam.GetRTrimString("CFSL"));
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJDXH = PageParam.GetRTrimString("BJDXH");
            TDatabase ERPDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL_ERP = new SqlBuilder(ERPDB);
            TSQL_ERP.Clear();
            // Remainder = awarded quantity ZBSL minus the sum of every split already stored for
            // this line; ISNULL turns "no splits yet" into 0. Example: ZBSL 100 with splits of 30
            // and 20 gives CFSL 50.
            TSQL_ERP.Add(@" SELECT 
                            xdm.XLXSBJDMX_ZBSL - ISNULL(a.HJCFSL, 0) AS CFSL,XLXSBJDMX_CPBJ
                        FROM 
                            XLXSBJDMX xdm
                        LEFT JOIN (
                            SELECT 
                                XLXSBJFKCFMX_BJDID,
                                XLXSBJFKCFMX_BJDXH,
                                SUM(XLXSBJFKCFMX_CFSL) AS HJCFSL
                            FROM 
                                XLXSBJFKCFMX
                            WHERE 
                                XLXSBJFKCFMX_BJDID = :pBJDID 
                                AND XLXSBJFKCFMX_BJDXH = :pBJDXH
                            GROUP BY 
                                XLXSBJFKCFMX_BJDID,
                                XLXSBJFKCFMX_BJDXH
                        ) a 
                        ON 
                            a.XLXSBJFKCFMX_BJDID = xdm.XLXSBJDMX_BJDID 
                            AND a.XLXSBJFKCFMX_BJDXH = xdm.XLXSBJDMX_XH
                        WHERE 
                            xdm.XLXSBJDMX_BJDID = :pBJDID AND xdm.XLXSBJDMX_XH = :pBJDXH");
            TSQL_ERP.ParamByName("pBJDID").Value = sBJDID;
            TSQL_ERP.ParamByName("pBJDXH").Value = sBJDXH;
            DataSet ds = ERPDB.OpenDataSet(TSQL_ERP);
            // If the detail line is not found, the quantity box and the price field keep their
            // existing values.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtSL.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["CFSL"].ToString());
                // The price is also kept in a hidden field for the page.
                ProductPriceField.Value = ds.Tables[0].Rows[0]["XLXSBJDMX_CPBJ"].ToString();
            }

            // Applied after the query, so a CFSL parameter above zero takes precedence over the
            // computed remainder.
            if (fZBSL > 0)
            {
                txtSL.Value = fZBSL;
            }
        }
        #endregion

        #region 按钮事件
        protected void btnQR_Click(object sender, EventArgs e)
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJDXH = PageParam.GetRTrimString("BJDXH");
            string sCFXH = PageParam.GetRTrimString("CFXH");
            string sXLYSID = PageParam.GetRTrimString("XLYSID");
            string sWLID = PageParam.GetRTrimString("WLID");
            TDatabase ERPDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL_ERP = new SqlBuilder(ERPDB);
            TSQL_ERP.Clear();
            // Same remainder query as on load, but built in pieces so the current split can be
            // left out of the sum.
            TSQL_ERP.Add(@" SELECT XLXSBJDMX_ZBSL - ISNULL(HJCFSL,0) AS CFSL,XLXSBJDMX_CPBJ FROM XLXSBJDMX ");
            TSQL_ERP.Add(@" LEFT JOIN (SELECT XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_BJDXH,SUM(XLXSBJFKCFMX_CFSL) AS HJCFSL FROM XLXSBJFKCFMX ");
            TSQL_ERP.Add(@"   WHERE XLXSBJFKCFMX_BJDID=:pBJDID AND XLXSBJFKCFMX_BJDXH=:pBJDXH ");
            // When editing, the split's own stored quantity is excluded, so it is checked only
            // against the other splits. Example: ZBSL 100, splits 301 = 30 and 302 = 20; editing
            // 302 gives a remainder of 70, so 80 is rejected and 70 is accepted.
            if (!sCFXH.Equals("") && !sCFXH.Equals("0"))
            {
                TSQL_ERP.Add(@" AND XLXSBJFKCFMX_CFXH <> :pCFXH ");
                TSQL_ERP.ParamByName("pCFXH").Value = sCFXH;
            }
            TSQL_ERP.Add(@"   GROUP BY XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_BJDXH) A ");
            TSQL_ERP.Add(@" ON XLXSBJFKCFMX_BJDID=XLXSBJDMX_BJDID AND XLXSBJFKCFMX_BJDXH=XLXSBJDMX_XH ");
            TSQL_ERP.Add(@"   WHERE XLXSBJDMX_BJDID=:pBJDID AND XLXSBJDMX_XH=:pBJDXH ");
            TSQL_ERP.ParamByName("pBJDID").Value = sBJDID;
            TSQL_ERP.ParamByName("pBJDXH").Value = sBJDXH;
            DataSet ds = ERPDB.OpenDataSet(TSQL_ERP);
            // Stays 0 when the detail line is not found; the check below is then skipped and the
            // stored amount ZBJE becomes 0.
            double fCPBJ = 0;
            if (ds.Tables[0].Rows.Count > 0)
            {
                fCPBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_CPBJ"].ToString());
                // Rejects a quantity larger than the remainder and returns before anything is
                // written; a value equal to the remainder passes.
                if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["CFSL"].ToString()) < txtSL.Value)
                {
                    ShowMessage("拆分数量总和超过中标数量，请调整拆分数量！");
                    return;
                }
            }
            // The same blank-or-"0" test as above decides between adding a new row and updating
            // the existing split.
            if (sCFXH.Equals("") || sCFXH.Equals("0"))
            {
                TSQL_ERP.Clear();
                TSQL_ERP.Add(@" INSERT INTO XLXSBJFKCFMX
                            ( 
                                XLXSBJFKCFMX_BJDID,
                                XLXSBJFKCFMX_BJDXH,
                                XLXSBJFKCFMX_CFXH,
                                XLXSBJFKCFMX_XLYSID,
                                XLXSBJFKCFMX_WLID,
                                XLXSBJFKCFMX_CFSL,
                                XLXSBJFKCFMX_ZBSL,
                                XLXSBJFKCFMX_ZBJE,
                                XLXSBJFKCFMX_WHR,
                                XLXSBJFKCFMX_WHSJ,
                                XLXSBJFKCFMX_WHRID
                            ) VALUES (
                                :XLXSBJFKCFMX_BJDID,
                                :XLXSBJFKCFMX_BJDXH,
                                :XLXSBJFKCFMX_CFXH,
                                :XLXSBJFKCFMX_XLYSID,
                                :XLXSBJFKCFMX_WLID,
                                :XLXSBJFKCFMX_CFSL,
                                :XLXSBJFKCFMX_ZBSL,
                                :XLXSBJFKCFMX_ZBJE,
                                :XLXSBJFKCFMX_WHR,
                                :XLXSBJFKCFMX_WHSJ,
                                :XLXSBJFKCFMX_WHRID
                            )");
                // The next split number is the current maximum for this BJDID and BJDXH plus one;
                // the ID is quoted for the string filter, and BJDXH goes in as an integer.
                int iCFXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJFKCFMX", "XLXSBJFKCFMX_CFXH", string.Format("XLXSBJFKCFMX_BJDID ='{0}' AND XLXSBJFKCFMX_BJDXH ={1}", sBJDID.Replace("'", "''"), CMISproConvert.StrToInt(sBJDXH))) + 1;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_BJDID").Value = sBJDID;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_BJDXH").Value = sBJDXH;
                // A result of 1 (a maximum of 0) is moved into a block tied to the line: BJDXH 3
                // gives 1 + 300 = 301, and a later split on the same line then gets 302 from the
                // maximum 301.
                if (iCFXH == 1) iCFXH += CMISproConvert.StrToInt(sBJDXH) * 100;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_CFXH").Value = iCFXH;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_XLYSID").Value = sXLYSID;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_WLID").Value = sWLID;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_CFSL").Value = txtSL.Value;
                // The split quantity and ZBSL are stored as the same entered value.
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_ZBSL").Value = txtSL.Value;
                // Amount = quantity × product price, e.g. 50 × 12.5 = 625.
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_ZBJE").Value = txtSL.Value * fCPBJ;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_WHR").Value = tSession.UserName;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_WHSJ").Value = DateTime.Now;
                TSQL_ERP.ParamByName("XLXSBJFKCFMX_WHRID").Value = tSession.UserId;
                ERPDB.ExecSQL(TSQL_ERP);
            }
            else
            {
                TSQL_ERP.Clear();
                // Only quantity and amount change on edit; the maintainer columns written on
                // insert are left as they were.
                TSQL_ERP.Add(@" UPDATE XLXSBJFKCFMX SET XLXSBJFKCFMX_CFSL=:pCFSL ,XLXSBJFKCFMX_ZBSL=:pCFSL ,XLXSBJFKCFMX_ZBJE=:pZBJE 
                            where XLXSBJFKCFMX_BJDID=:pBJDID and XLXSBJFKCFMX_BJDXH=:pBJDXH and XLXSBJFKCFMX_CFXH=:pCFXH ");
                TSQL_ERP.ParamByName("pBJDID").Value = sBJDID;
                TSQL_ERP.ParamByName("pBJDXH").Value = sBJDXH;
                TSQL_ERP.ParamByName("pCFXH").Value = sCFXH;
                TSQL_ERP.ParamByName("pCFSL").Value = txtSL.Value;
                // The amount is recalculated with the current product price read above.
                TSQL_ERP.ParamByName("pZBJE").Value = txtSL.Value * fCPBJ;
                ERPDB.ExecSQL(TSQL_ERP);
            }

            var dialogScript = new DialogOperationScript(this);
            // Presses the opener's control named in the RefreshCtrlID parameter, then closes this
            // dialog; the queued steps run on Execute.
            dialogScript.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            dialogScript.CloseSelf();
            dialogScript.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything.
            CloseWindow();
        }
        #endregion
    }

    #region XML mapping
    /// <summary>
    /// Has no code of its own; its binding to table XLXSBJYLZDMX comes only from the TableMap
    /// attribute, with UseWhr set to false.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYLZDMX", Umid = 100860122, IsWorkFlow = false, UseWhr = false)]
    public class QuoteReserveEntity : EntityManager
    {
        public QuoteReserveEntity()
        {
        }
    }
    #endregion

    /// <summary>
    /// Dialog that imports the pending rows of the external quote given by WBBJDID into the lines
    /// of a sales contract chosen in txtHTBH.
    /// </summary>
    public class ExternalQuoteContractImportPage : SingleCardBase
    {
        protected Table LayoutTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected gtLabel SupplierLabel;
        protected gtTextBox txtHTBH;
        protected gtTextBox txtHTMC;

        #region page overrides
        public MasterSingleCard Master
        {
            get { return ((MasterSingleCard)Page.Master); }
        }
        #endregion

        /// <summary>
        /// Handed to the base page as CurEntity.
        /// </summary>
        OuterQuotationDetailManager entity = new OuterQuotationDetailManager();

        string sWBBJDID = ""; //传过来的外部标价单ID
        string sXLBJDID = ""; //传过来的内部线缆标价单ID

        #region 页面
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.UMID = 100860043;
            UMName = "外部线缆产品导入";//标题名称
            CurMaster = Master;
            CurEntity = entity;

            //设置窗体页面的宽高
            PageHeight = 180;
            PageWidth = 420;

            // 设置Master
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            
            sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            // An empty SELBJDID becomes a single space, the same value the queries here use for an
            // empty BJDID column.
            sXLBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            InitPage();

            // Contract fields are prefilled only on the first request, so a number typed before
            // pressing OK survives the postback.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            #region 初始化外部标价单关联合同
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL = new SqlBuilder(DB);
            DataSet dset = new DataSet();
            TSQL.Clear();
            // Takes the number and name from HTGD when HTGD has the linked number, and otherwise
            // from HT, where only rows whose HT_HTBG is N or null can join.
            TSQL.Add(" select case when isnull(HTGD_HTBH,' ')=' ' then HT_HTBH else HTGD_HTBH end as HTBH, case when isnull(HTGD_HTBH,' ')=' ' then HT_MC else HTGD_MC end as HTMC ");
            TSQL.Add("  from XLWBBJDML ");
            TSQL.Add("   left join HTGD on HTGD_HTBH=XLWBBJDML_HTBH ");
            TSQL.Add("   left join HT on HT_HTBH=XLWBBJDML_HTBH and isnull(HT_HTBG,'N')='N' ");
            TSQL.Add("   where 1=1 ");
            TSQL.Add("   and XLWBBJDML_WBBJDID =:pWBBJDID ");
            // Only header rows of the external quote whose BJDID is a single space are read; the
            // import's insert and final update use the same filter.
            TSQL.Add("   and XLWBBJDML_BJDID = ' ' ");
            TSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            dset = DB.OpenDataSet(TSQL);

            // Only the first returned row is shown, so with several headers the row order decides
            // which contract appears.
            if (dset.Tables[0].Rows.Count > 0)
            {
                txtHTBH.Text = dset.Tables[0].Rows[0]["HTBH"].ToString().Trim();
                txtHTMC.Text = dset.Tables[0].Rows[0]["HTMC"].ToString().Trim();
            }
            #endregion

            #region 初始化合同号
            // When the external quote has no linked contract, the HTBH page parameter is used as a
            // fallback.
            if (txtHTBH.Text.Trim().Equals(""))
            {
                if (!String.IsNullOrEmpty(PageParam.GetRTrimString("HTBH")))
                {
                    txtHTBH.Text = PageParam.GetRTrimString("HTBH");
                    // Called directly to fill the contract name; the handler reads only txtHTBH,
                    // so the null arguments are never used.
                    txtHTBH_TextChanged(null, null);
                }
            }
            #endregion
        }
        #endregion

        #region 按钮事件
        // 确认
        protected void btnOK_Click(object sender, EventArgs e)
        {
            string sHTBH = txtHTBH.Text.Trim();

            // A blank name means the number was not found by the lookup, so the import stops
            // before touching the database.
            if (txtHTMC.Text.Trim().Equals(""))
            {
                ShowMessage("合同信息不合法，不允许导入！");
                return;
            }

            #region 导入相关处理
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL = new SqlBuilder(DB);
            DataSet dset = new DataSet();
            TSQL.Clear();
            // Only HT is checked, so a number whose name came from HTGD alone is still rejected
            // here.
            TSQL.Add(" select 1 from HT ");
            TSQL.Add(" where HT_HTBH=:pHTBH ");
            TSQL.ParamByName("pHTBH").Value = sHTBH;
            dset = DB.OpenDataSet(TSQL);

            if (!(dset.Tables[0].Rows.Count > 0))
            {
                ShowMessage("合同信息不存在，不允许导入！");
                return;
            }

            // The new lines are numbered after this value, and every later statement picks them
            // out with XH > maxXH.
            int maxXH = 0;

            TSQL.Clear();
            TSQL.Add("  select max(XSHTBDXL_XH) as MaxXH  from XSHTBDXL where XSHTBDXL_HTBH=:pHTBH ");
            TSQL.ParamByName("pHTBH").Value = sHTBH;
            dset = DB.OpenDataSet(TSQL);

            if (dset.Tables[0].Rows.Count > 0)
            {
                // MAX over no rows returns NULL, which becomes an empty string, so maxXH stays 0
                // for a contract with no lines yet.
                if (!(dset.Tables[0].Rows[0]["MaxXH"].ToString().Trim().Equals("")))
                {
                    maxXH = CMISproConvert.StrToInt(dset.Tables[0].Rows[0]["MaxXH"].ToString().Trim());
                }
            }

            try
            {
                // The insert, the four LMNR05 passes, the ID copy and the header update either all
                // commit or all roll back; the checks above run outside the transaction.
                DB.BeginTrans();

                #region 从外部线缆标价单明细插入到合同标定线缆中
                TSQL.Clear();
                TSQL.Add(" insert into XSHTBDXL( ");
                TSQL.Add("                  XSHTBDXL_HTBH,XSHTBDXL_XH, ");
                TSQL.Add("                  XSHTBDXL_LMNR01,XSHTBDXL_LMNR02,XSHTBDXL_LMNR03,XSHTBDXL_LMNR04, ");
                TSQL.Add("                  XSHTBDXL_LMNR05, ");
                TSQL.Add("                  XSHTBDXL_LMNR06,XSHTBDXL_LMNR07,XSHTBDXL_LMNR08, ");
                TSQL.Add("                  XSHTBDXL_BZ,XSHTBDXL_WHR,XSHTBDXL_WHRID,XSHTBDXL_WHSJ ");
                TSQL.Add("              ) ");
                // Rows are numbered in XLWBBJDMX_DRHH order: with maxXH 5, three detail rows get
                // XH 6, 7 and 8.
                TSQL.Add(" select :pHTBH as HTBH,:maxXH+row_number() over(order by XLWBBJDMX_DRHH) as XH, ");
                TSQL.Add("          XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_DYDJID,XLWBBJDMX_XLBZID, ");
                TSQL.Add("          XLWBBJDMX_XLYSID, ");
                // LMNR01–05 receive the model, spec, voltage, BZ and YS IDs and LMNR06 the unit;
                // quantity and price are stored as text with six decimals after ltrim, e.g. 12.5
                // becomes "12.500000".
                TSQL.Add("  XLWBBJDMX_JLDW,ltrim(CONVERT(CHAR(60),STR(XLWBBJDMX_BJSL,20,6))) as BJSL,ltrim(CONVERT(CHAR(60),STR(XLWBBJDMX_CPBJ,20,6))) as CPBJ, ");
                TSQL.Add("  XLWBBJDMX_BZ,:pWHR,:pWHRID,:pWHSJ ");
                TSQL.Add(" from XLWBBJDMX ");
                TSQL.Add(" where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=' ' ");
                TSQL.ParamByName("pHTBH").Value = sHTBH;
                TSQL.ParamByName("maxXH").Value = maxXH;
                TSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                TSQL.ParamByName("pWHR").Value = tSession.UserName;
                TSQL.ParamByName("pWHRID").Value = tSession.UserId;
                TSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                DB.ExecSQL(TSQL);
                #endregion

                #region 更新线缆预算
                #region 预算专用（有型号）
                // Four passes fill LMNR05 only where it is still blank, so the first pass that
                // finds a match wins and the order matters. This one matches a XLXSBJCPYS row by
                // the model's CPYT where both XLJBXHID and XXJGID are blank.
                TSQL.Clear();
                // The subquery is used as one value, so it relies on at most one matching row;
                // when none matches, isnull keeps the current blank and a later pass can fill it.
                TSQL.Add("update XSHTBDXL set XSHTBDXL_LMNR05=");
                TSQL.Add(" isnull((select XLXSBJCPYS_XLYSID from XLXSBJCPYS");
                TSQL.Add("   where exists(select 1 from XLXHB where XLXHB_XLXHID=XSHTBDXL_LMNR01 and XLXHB_CPYT=XLXSBJCPYS_CPYT) ");
                TSQL.Add("     and XLXSBJCPYS_XLJBXHID=' ' and XLXSBJCPYS_XXJGID=' '");
                TSQL.Add(" ),XSHTBDXL_LMNR05) ");
                TSQL.Add("      where XSHTBDXL_HTBH=:pHTBH ");
                TSQL.Add("   and XSHTBDXL_XH>:maxXH and isnull(XSHTBDXL_LMNR05,' ')=' ' ");
                TSQL.ParamByName("pHTBH").Value = sHTBH;
                TSQL.ParamByName("maxXH").Value = maxXH;
                DB.ExecSQL(TSQL);
                #endregion

                #region 预算专用（无型号）
                TSQL.Clear();
                TSQL.Add("update XSHTBDXL set XSHTBDXL_LMNR05=");
                TSQL.Add(" isnull((select XLXSBJCPYS_XLYSID from XLXSBJCPYS");
                TSQL.Add("   where exists(select 1 from XLXHB where XLXHB_XLXHID=XSHTBDXL_LMNR01 and XLXHB_CPYT=XLXSBJCPYS_CPYT) ");
                // Second pass: CPYT and the model's XLJBXHID must both match a row whose XLJBXHID
                // is set and whose XXJGID is blank.
                TSQL.Add("     and exists(select 1 from XLXHB where XLXHB_XLXHID=XSHTBDXL_LMNR01 and XLXHB_XLJBXHID=XLXSBJCPYS_XLJBXHID)");
                TSQL.Add("     and XLXSBJCPYS_XLJBXHID<>' ' and XLXSBJCPYS_XXJGID=' '");
                TSQL.Add(" ),XSHTBDXL_LMNR05) ");
                TSQL.Add("      where XSHTBDXL_HTBH=:pHTBH ");
                TSQL.Add("   and XSHTBDXL_XH>:maxXH and isnull(XSHTBDXL_LMNR05,' ')=' ' ");
                TSQL.ParamByName("pHTBH").Value = sHTBH;
                TSQL.ParamByName("maxXH").Value = maxXH;
                DB.ExecSQL(TSQL);
                #endregion

                #region 预算专用（有细节）
                TSQL.Clear();
                TSQL.Add("update XSHTBDXL set XSHTBDXL_LMNR05=");
                TSQL.Add(" isnull((select XLXSBJCPYS_XLYSID from XLXSBJCPYS");
                TSQL.Add("   where exists(select 1 from XLXHB where XLXHB_XLXHID=XSHTBDXL_LMNR01 and XLXHB_CPYT=XLXSBJCPYS_CPYT) ");
                TSQL.Add("     and exists(select 1 from XLXHB where XLXHB_XLXHID=XSHTBDXL_LMNR01 and XLXHB_XLJBXHID=XLXSBJCPYS_XLJBXHID)");
                TSQL.Add("     and XLXSBJCPYS_XLJBXHID<>' ' and XLXSBJCPYS_XXJGID<>' '");
                // Third pass also needs the spec, with '*' replaced by '×', to have the same
                // XXJGID in XLGGB.
                TSQL.Add("     and exists(select 1 from XLGGB where XLGGB_XLGGID=replace(XSHTBDXL_LMNR02,'*','×') and XLGGB_XXJGID=XLXSBJCPYS_XXJGID)");
                TSQL.Add(" ),XSHTBDXL_LMNR05) ");
                TSQL.Add("      where XSHTBDXL_HTBH=:pHTBH ");
                TSQL.Add("   and XSHTBDXL_XH>:maxXH and isnull(XSHTBDXL_LMNR05,' ')=' ' ");
                TSQL.ParamByName("pHTBH").Value = sHTBH;
                TSQL.ParamByName("maxXH").Value = maxXH;
                DB.ExecSQL(TSQL);
                #endregion

                #region 无预算使用百科用
                TSQL.Clear();
                // Any new line still blank after the three passes gets 'BK'.
                TSQL.Add("update XSHTBDXL set XSHTBDXL_LMNR05='BK' ");
                TSQL.Add("      where XSHTBDXL_HTBH=:pHTBH ");
                TSQL.Add("   and XSHTBDXL_XH>:maxXH and isnull(XSHTBDXL_LMNR05,' ')=' ' ");
                TSQL.ParamByName("pHTBH").Value = sHTBH;
                TSQL.ParamByName("maxXH").Value = maxXH;
                DB.ExecSQL(TSQL);
                #endregion
                #endregion

                #region 更新合同标定线缆中的内部线型ID、规格ID、电压等级ID等 的显示代码列
                TSQL.Clear();
                TSQL.Add(" update XSHTBDXL set ");
                // Copies the LMNR columns into the ID columns; this runs after the LMNR05 passes,
                // so XLYSID receives the filled value.
                TSQL.Add("              XSHTBDXL_XLXHID=XSHTBDXL_LMNR01,XSHTBDXL_XLGGID=XSHTBDXL_LMNR02,");
                TSQL.Add("              XSHTBDXL_DYDJID=XSHTBDXL_LMNR03,XSHTBDXL_XLBZID=XSHTBDXL_LMNR04, ");
                TSQL.Add("              XSHTBDXL_XLYSID=XSHTBDXL_LMNR05, ");
                // LMNR10 gets the smallest WLID among XLXLB rows matching all five attributes,
                // counting only rows where neither the row nor its WL entry has TYBZ = 'Y'; with
                // no match it becomes NULL.
                TSQL.Add(" XSHTBDXL_LMNR10 = (  ");
                TSQL.Add(" select minWLID from  ");
                // For models listed in XSBJXHTH the group is exposed under XSBJXHTH_BJXLXHID
                // rather than its own model ID.
                TSQL.Add(" (select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID, minWLID  ");
                TSQL.Add(" from (  ");
                TSQL.Add(" select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID,min(XLXLB_WLID)as minWLID  ");
                TSQL.Add(" from XLXLB  ");
                TSQL.Add(" where 1=1  ");
                TSQL.Add(" and isnull(XLXLB_TYBZ,' ')<> 'Y'  ");
                TSQL.Add(" and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y') ");
                TSQL.Add(" and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                TSQL.Add(" group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID ");
                TSQL.Add(" ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID  ");
                TSQL.Add(" union all ");
                TSQL.Add(" select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,min(XLXLB_WLID)as minWLID ");
                TSQL.Add(" from XLXLB  ");
                TSQL.Add(" where isnull(XLXLB_TYBZ,' ')<>'Y'  ");
                TSQL.Add(" and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y') ");
                // Models without an XSBJXHTH entry are matched under their own XLXHID.
                TSQL.Add(" and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                TSQL.Add(" group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID ");
                TSQL.Add(" ) ");
                TSQL.Add(" a where a.XLXHID= XSHTBDXL_LMNR01 and a.XLGGID=replace(XSHTBDXL_LMNR02,'*','×')  ");
                // BZ and YS are compared with null as a single space, while the spec is compared
                // after replacing '*' with '×'.
                TSQL.Add(" and a.DYDJID=XSHTBDXL_LMNR03 and isnull(a.XLBZID,' ')= XSHTBDXL_LMNR04 and isnull(a.XLYSID,' ') = XSHTBDXL_LMNR05 ");
                TSQL.Add(" ), ");
                TSQL.Add("              XSHTBDXL_WHR=:pWHR,XSHTBDXL_WHRID=:pWHRID, XSHTBDXL_WHSJ = :pWHSJ ");
                TSQL.Add("      where XSHTBDXL_HTBH=:pHTBH ");
                TSQL.Add("   and XSHTBDXL_XH>:maxXH ");

                TSQL.ParamByName("pHTBH").Value = sHTBH;
                TSQL.ParamByName("maxXH").Value = maxXH;
                TSQL.ParamByName("pWHR").Value = tSession.UserName;
                TSQL.ParamByName("pWHRID").Value = tSession.UserId;
                TSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                DB.ExecSQL(TSQL);
                #endregion

                #region 更新外部标价单内侧的合同编号
                TSQL.Clear();
                TSQL.Add("update XLWBBJDML set");
                TSQL.Add("            XLWBBJDML_HTBH=:pHTBH");
                TSQL.Add("        where XLWBBJDML_WBBJDID=:pWBBJDID ");
                // Links the external quote header to the contract, using the same header filter as
                // the insert.
                TSQL.Add("          and XLWBBJDML_BJDID=' ' ");
                TSQL.ParamByName("pHTBH").Value = sHTBH;
                TSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                DB.ExecSQL(TSQL);
                #endregion

                // 事务提交
                DB.CommitTrans();
                ShowMessage("导入销售合同线缆标的成功！");
            }
            catch (Exception ex)
            {
                // Everything written since BeginTrans is undone; the return keeps the dialog open
                // so the user can read the message.
                DB.RollbackTrans();
                ShowMessage("导入销售合同线缆标的出现异常！错误信息：" + ex.ToString().Trim());
                return;
            }
            #endregion

            // 关闭模态窗口
            DialogOperationScript dialogScript = new DialogOperationScript(this);
            // Reached only after a commit; unlike the split dialog, no opener control is pressed
            // before closing.
            dialogScript.CloseSelf();
            dialogScript.Execute();
        }

        // 取消
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without importing.
            CloseWindow();
        }

        /// <summary>
        /// 合同号改变
        /// </summary>
        protected void txtHTBH_TextChanged(object sender, EventArgs e)
        {
            #region 查询合同号是否存在并返回其名称
            TDatabase DB2 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL2 = new SqlBuilder(DB2);
            DataSet dset = new DataSet();
            string sHTBH = txtHTBH.Text.Trim();

            // Any failure during either lookup clears the name and shows a message instead of
            // throwing, which makes OK refuse the import.
            try
            {
                #region 从合同归档里查询
                TSQL2.Clear();
                TSQL2.Add("select HTGD_MC from HTGD where HTGD_HTBH = :pHTBH");
                TSQL2.ParamByName("pHTBH").Value = sHTBH;
                dset = DB2.OpenDataSet(TSQL2);

                // HTGD is checked first, so its name wins when both tables have the number.
                if (dset.Tables[0].Rows.Count > 0)
                {
                    txtHTMC.Text = dset.Tables[0].Rows[0][0].ToString().Trim();
                }
                #endregion
                else // 从销售合同中查询是否存在
                {
                    #region 从合同里查询
                    TSQL2.Clear();
                    TSQL2.Add("select HT_MC from HT where HT_HTBH = :pHTBH");
                    TSQL2.ParamByName("pHTBH").Value = sHTBH;
                    dset = DB2.OpenDataSet(TSQL2);

                    // Only when HTGD has no row is HT searched; if neither has the number, the
                    // name is cleared.
                    if (dset.Tables[0].Rows.Count > 0)
                    {
                        txtHTMC.Text = dset.Tables[0].Rows[0][0].ToString().Trim();
                    }
                    #endregion
                    else
                    {
                        // 合同信息不存在
                        txtHTMC.Text = "";
                    }
                }
            }
            catch
            {
                // 合同信息为空
                txtHTMC.Text = "";
                ShowMessage("数据库连接失败，请联系系统管理员！");
            }
            #endregion
        }
        #endregion
    }
}

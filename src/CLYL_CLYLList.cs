/*
 * Edits the material usage of one quoted cable product in a dialog grid and saves it into the
 * material list table XLXSCLQD and, where needed, the material item table XLXSCLQDWL. Page_Load
 * derives ConversionMode from the default BJU003 unit option and the unit in the CZBJLDW
 * parameter. It also sets column headers, read-only state and visibility from the CanE and BJU005
 * settings, and on the first request queries and binds the grid. grdSHD_CalculateField uses
 * ConversionMode to keep the per-length usage CZBYL and the list usage SL in step. Master_OnOK
 * checks every row, then writes both tables in one transaction and closes the dialog.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility.ExtendedAttribute;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.BLL;

namespace BraraRia.CableSalesQuote
{
    #region CLYL_CLYLList
    public class CLYL_CLYLList : OperationBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnCKWLYL;
        protected gtLabel LblQuoteProduct;
        protected gtPageControl Tab;
        protected gtPagePanel DetailPagePanel;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView DetailGrid;

        /// <summary>
        /// Entity bound to the grid through the list set; Master_OnQuery fills its filter fields
        /// before each query.
        /// </summary>
        private CLYL_CLYL entity = new CLYL_CLYL();

        /// <summary>
        /// 数量转换方式
        /// </summary>
        public string ConversionMode = "MUL";

        #region 重要内部属性

        public MasterOperation Master
        {
            get { return (MasterOperation)base.Master; }
        }
        #endregion
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860014;
            this.UMName = "线缆销售报价材料用量";

            this.CurMaster = Master;
            this.Tabs = Tab;

            this.PageHeight = 500;
            this.PageWidth = 700;
            this.CurMaster.BtnQueryVisible = false;
            this.CurMaster.BtnReportVisible = false;
            this.AddListSetMap(new ListSet(DetailPagePanel.ID, null, DetailGrid, entity, UPSHD));

            // Headers show the units in use: CZBYL shows the CZBJLDW text as given, and SL shows
            // "Kg/" plus the default BJU003 unit with 'M' lowered, so "KM" appears as "Km" and "M"
            // as "m".
            DetailGrid.FindColumnByFieldName("CZBYL").HeaderText = "尺重表用量(" + PageParam.GetRTrimString("CZBJLDW") + ")";
            DetailGrid.FindColumnByFieldName("SL").HeaderText = "材料清单用量(Kg/" + XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).Replace('M', 'm') + ")";


            // The list unit (default BJU003) and the part of CZBJLDW after the first '/' are
            // compared case-insensitively: KM with KM and M with M give FIX, list KM with table M
            // gives DIV, list M with table KM gives MUL. Any other pair keeps MUL and makes CZBYL
            // read-only, so only SL can be typed.
            if (XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).ToUpper().Equals("KM") && PageParam.GetRTrimString("CZBJLDW").Split(new char[] { '/' })[1].ToUpper().Equals("KM"))
            {
                ConversionMode = "FIX";
            }
            else if (XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).ToUpper().Equals("KM") && PageParam.GetRTrimString("CZBJLDW").Split(new char[] { '/' })[1].ToUpper().Equals("M"))
            {
                ConversionMode = "DIV";
            }
            else if (XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).ToUpper().Equals("M") && PageParam.GetRTrimString("CZBJLDW").Split(new char[] { '/' })[1].ToUpper().Equals("M"))
            {
                ConversionMode = "FIX";
            }
            else if (XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).ToUpper().Equals("M") && PageParam.GetRTrimString("CZBJLDW").Split(new char[] { '/' })[1].ToUpper().Equals("KM"))
            {
                ConversionMode = "MUL";
            }
            else
            {
                DetailGrid.FindColumnByFieldName("CZBYL").ReadOnly = true;
            }

            // Unless CanE is exactly "Y", the dialog is view-only: OK and cancel are hidden and
            // the editable columns are locked.
            if (!PageParam.GetRTrimString("CanE").Equals("Y"))
            {
                CurMaster.BtnOK.Visible = false;
                CurMaster.BtnCancel.Visible = false;

                DetailGrid.FindColumnByFieldName("SL").ReadOnly = true;
                DetailGrid.FindColumnByFieldName("CLJGBL").ReadOnly = true;
                DetailGrid.FindColumnByFieldName("SHL").ReadOnly = true;
                DetailGrid.FindColumnByFieldName("CLWL").ReadOnly = true;
            }
            else
            {
                // With option BJU005 set to "Y", SL is locked and only CZBYL can be typed, so SL
                // is filled from it by grdSHD_CalculateField.
                if (GetOption("BJU005").Equals("Y"))
                    DetailGrid.FindColumnByFieldName("SL").ReadOnly = true;
            }

            // BJHQ and CLWL are shown only if the JGCZBID/JGCZBBBID pair has at least one material
            // whose BJHQ is '2'; single quotes in both parameters are doubled before they go into
            // the literal.
            if ((!CMISproDataBase.ExistsRecord("DBERP",
                    string.Format("select 1 from XLJGCZBLM left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID where XLJGCZBLM_JGCZBID='{0}' and XLJGCZBLM_JGCZBBBID='{1}' and XLXSBJCL_BJHQ='2'",
                                            PageParam.GetRTrimString("JGCZBID").Replace("'", "''"), PageParam.GetRTrimString("JGCZBBBID").Replace("'", "''")))))
            {
                DetailGrid.FindColumnByFieldName("BJHQ").Visible = false;
                DetailGrid.FindColumnByFieldName("CLWL").Visible = false;
            }
            else
            {
                DetailGrid.FindColumnByFieldName("BJHQ").Visible = true;
                DetailGrid.FindColumnByFieldName("CLWL").Visible = true;
            }

            InitPage();
            DetailGrid.EnabledToolBar = false;

            CurMaster.PnlQuery.Visible = false;

            if (!this.IsPostBack)
            {
                LblQuoteProduct.Text = PageParam.GetRTrimString("XLXHID") + "-" + PageParam.GetRTrimString("DYDJID") + " " + PageParam.GetRTrimString("XLGGID") + " " + PageParam.GetRTrimString("XLBZ");

                Master_OnQuery();
                GridDataBind();
            }
        }
        #endregion
        #region 主控区事件

        /// <summary>
        /// 查询
        /// </summary>
        protected override void Master_OnQuery()
        {
            // Limits the query to the one product named by the page parameters and passes
            // ConversionMode as sHSFS, so ConversionMode must be set before this runs, as
            // Page_Load does.
            entity.sXLXHID = PageParam.GetRTrimString("XLXHID");
            entity.sXLGGID = PageParam.GetRTrimString("XLGGID");
            entity.sXLBZID = PageParam.GetRTrimString("XLBZID");
            entity.sDYDJID = PageParam.GetRTrimString("DYDJID");
            entity.sJGCZBID = PageParam.GetRTrimString("JGCZBID");
            entity.sJGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");
            entity.sHSFS = ConversionMode;

            base.Master_OnQuery();

            // Clears any row selection after the rows are reloaded.
            DetailGrid.SelectedIndex = -1;
        }
        #endregion
        #region 定制Grid区事件

        /// <summary>
        /// 自定义模块列表绑定
        /// </summary>
        protected override void GridDataBind()
        {
            base.GridDataBind();
        }
        protected override bool DataLogicValid()
        {
            return base.DataLogicValid();
        }
        /// <summary>
        /// 保存材料用量设置
        /// </summary>
        protected override bool Master_OnOK()
        {
            // Base validation runs first; if it fails, none of the checks or writes below happen.
            bool bValid = base.Master_OnOK();
            if (!bValid) return false;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            string sXLGGID = PageParam.GetRTrimString("XLGGID");
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");
            string sJGCZBID = PageParam.GetRTrimString("JGCZBID");
            string sJGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");

            // Nothing is saved if XLXHID, XLGGID or XLBZID is empty or the grid has no rows; an
            // empty DYDJID is allowed.
            if (sXLXHID.Equals("") || sXLGGID.Equals("") || sXLBZID.Equals("") || DetailGrid.NewRows.Count == 0)
            {
                return false;
            }

            int i = 0;

            double dCZBYL, dSL, dCLJGBL, dSHL;
            // This first pass validates every row before any SQL runs, so one bad row leaves both
            // tables untouched. The limits are: CZBYL and SL at least 0, ratio CLJGBL above 0 and
            // at most 1, loss rate SHL from 0 up to but not including 100.
            for (i = 0; i < DetailGrid.NewRows.Count; i++)
            {
                dCZBYL = CMISproConvert.StrToFloat(DetailGrid.GetValueByFieldName("CZBYL", DetailGrid.NewRows[i]).ToString());
                dSL = CMISproConvert.StrToFloat(DetailGrid.GetValueByFieldName("SL", DetailGrid.NewRows[i]).ToString());
                dCLJGBL = CMISproConvert.StrToFloat(DetailGrid.GetValueByFieldName("CLJGBL", DetailGrid.NewRows[i]).ToString());
                dSHL = CMISproConvert.StrToFloat(DetailGrid.GetValueByFieldName("SHL", DetailGrid.NewRows[i]).ToString());
                // The list column label loses the characters 第 and 列, so "第3列" becomes "3"; that
                // suffix names the XLXSCLQD columns written below, hence the digits-only check.
                string sDRLH = DetailGrid.GetValueByFieldName("XLJGCZBLM_CLQDL", DetailGrid.NewRows[i]).ToString().Trim().Replace("第", "").Replace("列", "");
                if (!IsColumnSuffix(sDRLH))
                {
                    ShowMessage("材料清单列无效！");
                    return false;
                }
                // A row priced by material quote ("2|物料行情") with a positive SL needs a chosen
                // material; with SL at 0 it may stay empty.
                if (DetailGrid.GetValueByFieldName("BJHQ", DetailGrid.NewRows[i]).ToString().Trim().Equals("2|物料行情")
                    && DetailGrid.GetValueByFieldName("CLWL", DetailGrid.NewRows[i]).ToString().Trim().Equals("")
                    && dSL > 0)
                {
                    ShowMessage(string.Format("{0}|{1}--需要指定材料物料！", DetailGrid.GetValueByFieldName("XLXSBJCL_BJCLID", DetailGrid.NewRows[i]).ToString().Trim(), DetailGrid.GetValueByFieldName("XLXSBJCL_BJCLMC", DetailGrid.NewRows[i]).ToString().Trim()));
                    return false;
                }
                if (dCZBYL < 0)
                {
                    ShowMessage("尺重表用量不允许小于0！");
                    return false;
                }
                if (dSL < 0)
                {
                    ShowMessage("材料清单用量不允许小于0！");
                    return false;
                }
                if (dCLJGBL > 1)
                {
                    ShowMessage("材料用量比例不允许大于1！");
                    return false;
                }
                if (dCLJGBL <= 0)
                {
                    ShowMessage("材料用量比例不允许小于等于0！");
                    return false;
                }
                if (dSHL < 0)
                {
                    ShowMessage("材料损耗率不允许小于0！");
                    return false;
                }
                if (dSHL >= 100)
                {
                    ShowMessage("材料损耗率不允许大于等于100%！");
                    return false;
                }
            }

            try
            {
                // Both tables change inside one transaction; any exception rolls all of it back in
                // the catch block.
                db.BeginTrans();

                SqlBuilder sql = new SqlBuilder(db);

                sql.Clear();
                // Builds one UPDATE whose SET list has three columns per grid row, named by that
                // row's suffix. For example, suffix 3 with SL 12.5, ratio 1 and loss 2 adds
                // XLXSCLQD_SL3=12.5,XLXSCLQD_CLJGBL3=1,XLXSCLQD_SHL3=2. Only the last row omits
                // the trailing comma.
                sql.Add("update XLXSCLQD set ");
                for (i = 0; i < DetailGrid.NewRows.Count; i++)
                {
                    string sDRLH = DetailGrid.GetValueByFieldName("XLJGCZBLM_CLQDL", DetailGrid.NewRows[i]).ToString().Trim().Replace("第", "").Replace("列", "");
                    dSL = CMISproConvert.StrToFloat(DetailGrid.GetValueByFieldName("SL", DetailGrid.NewRows[i]).ToString());
                    dCLJGBL = CMISproConvert.StrToFloat(DetailGrid.GetValueByFieldName("CLJGBL", DetailGrid.NewRows[i]).ToString());
                    dSHL = CMISproConvert.StrToFloat(DetailGrid.GetValueByFieldName("SHL", DetailGrid.NewRows[i]).ToString());
                    if (i != DetailGrid.NewRows.Count - 1)
                    {
                        sql.Add(string.Format("XLXSCLQD_SL{0}={1},XLXSCLQD_CLJGBL{0}={2},XLXSCLQD_SHL{0}={3}, ", sDRLH, dSL, dCLJGBL, dSHL));
                    }
                    else
                    {
                        sql.Add(string.Format("XLXSCLQD_SL{0}={1},XLXSCLQD_CLJGBL{0}={2},XLXSCLQD_SHL{0}={3} ", sDRLH, dSL, dCLJGBL, dSHL));
                    }
                }
                sql.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                // An empty DYDJID is bound as a single space, the same substitution every
                // statement here uses for this key.
                sql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                db.ExecSQL(sql);


                //处理物料
                bool isProcWL = false;
                // Material item rows are handled only when the JGCZBID/JGCZBBBID pair has a BJHQ
                // '2' material, the same test that shows the CLWL column in Page_Load.
                if (CMISproDataBase.ExistsRecord("DBERP",
                    string.Format("select 1 from XLJGCZBLM left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID where XLJGCZBLM_JGCZBID='{0}' and XLJGCZBLM_JGCZBBBID='{1}' and XLXSBJCL_BJHQ='2'",
                                            sJGCZBID.Replace("'", "''"), sJGCZBBBID.Replace("'", "''"))))
                {
                    string sWLID;
                    // isProcWL becomes true if any row has a material chosen; it also selects the
                    // message shown after commit.
                    for (i = 0; i < DetailGrid.NewRows.Count; i++)
                    {
                        sWLID = DetailGrid.GetValueByFieldName("CLWL", DetailGrid.NewRows[i]).ToString().Trim();
                        if (!sWLID.Equals(""))
                        {
                            isProcWL = true;
                        }
                    }

                    //有物料则处理
                    if (isProcWL)
                    {
                        sql.Clear();
                        // Reads XLXSCLQD_JGCZBXH and XLXSCLQD_DRHH from the first matching
                        // XLXSCLQD row; together with JGCZBID and JGCZBBBID they form the key of
                        // the XLXSCLQDWL row.
                        sql.Add("select XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                        sql.ParamByName("pXLXHID").Value = sXLXHID;
                        sql.ParamByName("pXLGGID").Value = sXLGGID;
                        sql.ParamByName("pXLBZID").Value = sXLBZID;
                        sql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                        DataSet ds_XLXSCLQD = db.OpenDataSet(sql);
                        double dJGCZBXH = CMISproConvert.StrToFloat(ds_XLXSCLQD.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString());
                        double dDRHH = CMISproConvert.StrToFloat(ds_XLXSCLQD.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString());

                        double dDRHH_TMP = dDRHH;
                        // A DRHH of 0 is replaced by a new number below every existing negative
                        // DRHH under this JGCZBID: the lowest one minus 1, so existing -1 and -3
                        // give -4, or -1 when no row is found. The new number and JGCZBXH are then
                        // written back to the product's XLXSCLQD rows.
                        if (dDRHH_TMP == 0)
                        {
                            //查出最小导入行号
                            sql.Clear();
                            sql.Add("select min(XLXSCLQD_DRHH) as minDRHH ");
                            sql.Add(" from XLXSCLQD");
                            sql.Add(" where XLXSCLQD_JGCZBID=:pJGCZBID");
                            sql.Add("   and XLXSCLQD_DRHH<0");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                            DataSet ds_MINDRH = db.OpenDataSet(sql);
                            if (ds_MINDRH.Tables[0].Rows.Count > 0)
                            {
                                dDRHH_TMP = CMISproConvert.StrToFloat(ds_MINDRH.Tables[0].Rows[0][0].ToString()) - 1;
                            }
                            else
                            {
                                dDRHH_TMP = -1;
                            }

                            sql.Clear();
                            sql.Add("update XLXSCLQD set XLXSCLQD_JGCZBXH=:pJGCZBXH,XLXSCLQD_DRHH=:pDRHH ");
                            sql.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
                            sql.ParamByName("pJGCZBXH").Value = dJGCZBXH;
                            sql.ParamByName("pDRHH").Value = dDRHH_TMP;
                            sql.ParamByName("pXLXHID").Value = sXLXHID;
                            sql.ParamByName("pXLGGID").Value = sXLGGID;
                            sql.ParamByName("pXLBZID").Value = sXLBZID;
                            sql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                            db.ExecSQL(sql);
                        }


                        //先删除对应的
                        sql.Clear();
                        // Deletes the existing XLXSCLQDWL row with this key so the insert below
                        // replaces it instead of adding a second one.
                        sql.Add("delete from XLXSCLQDWL where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID");
                        sql.Add("   and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH");
                        sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                        sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                        sql.ParamByName("pJGCZBXH").Value = dJGCZBXH;
                        sql.ParamByName("pDRHH").Value = dDRHH_TMP;
                        db.ExecSQL(sql);


                        sql.Clear();
                        // The column list adds XLXSCLQDWL_WLID plus each row's suffix, and the
                        // values list adds :pWLID0, :pWLID1 and so on in the same row order, so
                        // the i-th parameter fills the i-th row's column. For example, suffixes 2
                        // and 5 give WLID2=:pWLID0 and WLID5=:pWLID1. Rows without a material
                        // store an empty string.
                        sql.Add("insert into XLXSCLQDWL(XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH");
                        for (i = 0; i < DetailGrid.NewRows.Count; i++)
                        {
                            string sDRLH = DetailGrid.GetValueByFieldName("XLJGCZBLM_CLQDL", DetailGrid.NewRows[i]).ToString().Trim().Replace("第", "").Replace("列", "");
                            sql.Add(string.Format(",XLXSCLQDWL_WLID{0} ", sDRLH));
                        }
                        sql.Add(") ");
                        sql.Add("values (:pJGCZBID,:pJGCZBBBID,:pJGCZBXH,:pDRHH");
                        for (i = 0; i < DetailGrid.NewRows.Count; i++)
                        {
                            sql.Add(string.Format(",:pWLID{0} ", i));
                        }
                        sql.Add(") ");
                        sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                        sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                        sql.ParamByName("pJGCZBXH").Value = dJGCZBXH;
                        sql.ParamByName("pDRHH").Value = dDRHH_TMP;
                        for (i = 0; i < DetailGrid.NewRows.Count; i++)
                        {
                            sWLID = DetailGrid.GetValueByFieldName("CLWL", DetailGrid.NewRows[i]).ToString().Trim();
                            sql.ParamByName("pWLID" + i).Value = sWLID;
                        }
                        db.ExecSQL(sql);
                    }
                    //无物料则删除已存储的
                    else
                    {
                        // With no material chosen in any row, this removes every XLXSCLQDWL row
                        // whose four key columns match an XLXSCLQD row of this product.
                        sql.Clear();
                        sql.Add("delete from XLXSCLQDWL ");
                        sql.Add("where exists(select 1 from XLXSCLQD ");
                        sql.Add("              where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                        sql.Add("                and XLXSCLQD_JGCZBID=XLXSCLQDWL_JGCZBID and XLXSCLQD_JGCZBBBID=XLXSCLQDWL_JGCZBBBID and XLXSCLQD_JGCZBXH=XLXSCLQDWL_JGCZBXH and XLXSCLQD_DRHH=XLXSCLQDWL_DRHH");
                        sql.Add("             )");
                        sql.ParamByName("pXLXHID").Value = sXLXHID;
                        sql.ParamByName("pXLGGID").Value = sXLGGID;
                        sql.ParamByName("pXLBZID").Value = sXLBZID;
                        sql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                        db.ExecSQL(sql);
                    }
                }


                db.CommitTrans();


                if (isProcWL)
                    ShowMessage("已完成材料用量+材料物料的设置！");
                else
                    ShowMessage("已完成材料用量的设置！");

                // After commit, clicks the opener's refresh button when its client ID was passed
                // in btnRefreshCID, then closes the dialog.
                DialogOperationScript script = new DialogOperationScript(this);

                if (!PageParam.GetRTrimString("btnRefreshCID").Equals(""))
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                script.CloseSelf();
                script.Execute();
            }
            catch (Exception ex)
            {
                // Shows the error text and undoes every statement of this save before reporting
                // failure.
                ShowMessage(ex.Message);

                db.RollbackTrans();
                return false;
            }

            return false;
        }

        /// <summary>
        /// True only for a non-empty string of the digits 0 to 9, so "12" passes while "", "1a" or
        /// "-1" fail.
        /// </summary>
        private static bool IsColumnSuffix(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            foreach (char c in s)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }
        #endregion

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow
                && Tab.ActiveTabIndex == 1)
            {
            }
            base.Grid_RowDataBound(sender, e);
        }


        /// <summary>
        /// Supplies each row's CLWL drop-down: materials linked to the row's XLXSBJCL_BJCLID,
        /// listed only when that material's BJHQ is '2', ordered by material ID.
        /// </summary>
        protected void grdSHD_GetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {
            if (e.EventFieldName == "CLWL")
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add("select XLXSBJCLWL_WLID, ");
                // The display name joins WL_MC, WL_GG, WL_TZ and WL_CL with two spaces between
                // them, with each null replaced by a space and trailing spaces trimmed.
                sql.Add("rtrim(rtrim(rtrim(rtrim(isnull(WL_MC,' '))||'  '||rtrim(isnull(WL_GG,' ')))||'  '||rtrim(isnull(WL_TZ,' ')))||'  '||rtrim(isnull(WL_CL,' '))) as Name ");
                sql.Add("from XLXSBJCLWL ");
                sql.Add("left join WL on WL_WLID=XLXSBJCLWL_WLID ");
                sql.Add("left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
                sql.Add("where XLXSBJCLWL_BJCLID=:pBJCLID ");
                sql.Add("  and XLXSBJCL_BJHQ='2' ");
                sql.Add("order by XLXSBJCLWL_WLID");
                sql.ParamByName("pBJCLID").Value = e.RowData["XLXSBJCL_BJCLID"].ToString().Trim();
                DataSet ds = db.OpenDataSet(sql);

                e.DropDownItems.Clear();
                // A blank first entry is added only when materials exist, letting the user clear
                // the choice; with none found, the list stays empty.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    e.DropDownItems.Add(new ListItem("", ""));
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i]["Name"].ToString().Trim(),
                            ds.Tables[0].Rows[i]["XLXSBJCLWL_WLID"].ToString().Trim()));
                }

            }
        }

        /// <summary>
        /// When one of CZBYL and SL is edited, this handler returns the other through ResultPairs.
        /// After a CZBYL edit, FIX copies the value, MUL divides by 1000 and DIV multiplies by
        /// 1000; an SL edit does the inverse. For example, in MUL (list per M, table per KM) CZBYL
        /// 2500 gives SL 2.5, and SL 2.5 gives CZBYL 2500.
        /// </summary>
        protected void grdSHD_CalculateField(object sender, CalculateFieldEventArgs e)
        {
            //数量转换方式:FIX固定不转换,DIV除以1000,MUL乘以1000

            double dCZBYL, dSL;
            if (e.EventFieldName.Equals("CZBYL"))
            {
                dCZBYL = CMISproConvert.StrToFloat(e.RowData["CZBYL"].ToString().Trim(), 0);

                dSL = CMISproConvert.StrToFloat(e.RowData["SL"].ToString().Trim(), 0);
                if (ConversionMode.Equals("FIX"))
                {
                    dSL = dCZBYL;
                }
                else if (ConversionMode.Equals("MUL"))
                {
                    dSL = dCZBYL / 1000.0;
                }
                else if (ConversionMode.Equals("DIV"))
                {
                    dSL = dCZBYL * 1000.0;
                }

                e.ResultPairs.Add("SL", dSL.ToString());
            }
            else if (e.EventFieldName.Equals("SL"))
            {
                dCZBYL = CMISproConvert.StrToFloat(e.RowData["CZBYL"].ToString().Trim(), 0);

                dSL = CMISproConvert.StrToFloat(e.RowData["SL"].ToString().Trim(), 0);
                if (ConversionMode.Equals("FIX"))
                {
                    dCZBYL = dSL;
                }
                else if (ConversionMode.Equals("MUL"))
                {
                    dCZBYL = dSL * 1000.0;
                }
                else if (ConversionMode.Equals("DIV"))
                {
                    dCZBYL = dSL / 1000.0;
                }

                e.ResultPairs.Add("CZBYL", dCZBYL.ToString());
            }
        }

        /// <summary>
        /// Opens CLYL_DRYLList.aspx as a read-only dialog (CanE "N") for the GCID and CPWLID passed
        /// to this page, naming this page as the caller in FromPage.
        /// </summary>
        protected void btnCKWLYL_Click(object sender, EventArgs e)
        {
            TPageParams pp = new TPageParams();
            pp.UrlPath = "CLYL_DRYLList.aspx";
            pp.AddString("CanE", "N");
            pp.AddString("FromPage", "CLYL_CLYLList");
            pp.AddString("GCID", PageParam.GetRTrimString("GCID"));
            pp.AddString("CPWLID", PageParam.GetRTrimString("CPWLID"));
            OpenDialog(pp);
        }
    }
    #endregion
}

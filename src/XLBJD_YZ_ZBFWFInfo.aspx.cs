/*
 * Runs a pop-up dialog for a cable sales quote. It works out a tiered service fee and the
 * adjustment value derived from it, then hands the chosen value back to the opening page. On the
 * first request Page_Load binds a grid of fee tiers for the quote's project name, and InitControl
 * fills the inputs from page parameters and the database. The tiered fee is computed two ways: per
 * tier during grid row binding, and as a total in GetZBFWF, which InitControl and the ratio-change
 * handler both call. OK writes the range and an encoded value string into the opener's controls,
 * clicks its refresh button and closes the dialog.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC.WebFunctions;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.WebFunctions.WebData;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid dialog: the grid lists fee tiers, and the form holds the ratio, the amounts and
    /// the resulting value.
    /// </summary>
    public class CableQuoteFeeAdjustPage : SingleGridBase
    {
        protected Table ButtonTable;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblSZFW;
        protected gtComboBox cbxSZFW;
        protected HtmlTableRow DiscountRatioRow;
        protected gtLabel lblZBFWFXFBL;
        protected gtNumTextBox txtZKBL;
        protected gtLabel GtLabel1;
        protected HtmlTableRow QuoteAmountRow;
        protected gtLabel lblBJJE;
        protected gtNumTextBox txtBJJE;
        protected gtLabel GtLabel3;
        protected HtmlTableRow TotalAmountRow;
        protected gtLabel lblJE;
        protected gtNumTextBox txtJE;
        protected gtLabel GtLabel4;
        protected HtmlTableRow YzRow;
        protected gtLabel lblYZID;
        protected gtNumTextBox txtYZZ;
        protected gtLabel lblDW;
        protected gtLabel lblJSGS;
        protected gtCheckBox chkYBJ;
        protected gtCheckBox chkWG;
        protected gtCheckBox chkFWG;
        protected gtGridView grdContentGrid;
        protected HiddenField txtZJE;

        /// <summary>
        /// Shared by query, paging and binding; GetSQL adds its SQL parameter to this entity, so
        /// GetSQL must run before each bind.
        /// </summary>
        RatioRangeClass entity = new RatioRangeClass();
        public MasterSingleGrid Master { get { return (MasterSingleGrid)((Page)this).Master; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";

            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            PageHeight = 600;
            PageWidth = 700;
            //标准工具栏
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableQueryBtn = false;
            Master.EnablePrintBtn = false;
            // moduleGV_RowDataBound reads these keys back to compute each tier's fee; ZBFWF is the
            // placeholder column produced by GetSQL.
            DataKeyNames = new string[] { "XLXSZBFWFL_ZBJES", "XLXSZBFWFL_ZBJEZ", "XLXSZBFWFL_FL", "ZBFWF" };   //指定Gridview对应数据库表的主键字段

            this.InitPage();

            // The query and control setup run only on the first request; postbacks keep control
            // state, and the handlers below recompute from it.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null); //标准查询
                InitControl();
            }
        }

        #region 数据查询处理
        //标准查询
        protected override void Master_OnStandardQuery(object sender, System.EventArgs e)
        {
            // The SQL is rebuilt before the base query because GetSQL also binds the pXMMC
            // parameter.
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        #region 明细框GRIDVIEW事件处理

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                double dZBJES = CMISproConvert.StrToFloat(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSZBFWFL_ZBJES"].ToString().Trim());
                double dZBJEZ = CMISproConvert.StrToFloat(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSZBFWFL_ZBJEZ"].ToString().Trim());
                double dZBFWFXFBL = CMISproConvert.StrToFloat(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSZBFWFL_FL"].ToString().Trim());

                // The quote amount is divided by 10000 to match the tier bounds, which GetZBFWF
                // multiplies by 10000, so the table stores bounds in units of ten thousand.
                double dBJDJE = CMISproConvert.StrToFloat(this.PageParam.GetRTrimString("BJDJE")) / 10000;      //实际报价单金额

                // A row whose start is at or above the quote keeps 0.0 from the SQL. A fully
                // passed tier shows its full width times its rate; the tier containing the quote
                // shows only the part up to the quote. For example, a quote of 2,500,000 becomes
                // 250, and tier 100–500 at 0.8 gives (250−100)×0.8/100 = 1.2.
                if (dBJDJE > dZBJES)
                {
                    if (dBJDJE>dZBJEZ)
                    {
                        e.Row.Cells[3].Text = NumberUtils.RoundX((dZBJEZ - dZBJES) * dZBFWFXFBL / 100, 6).ToString();
                    } 
                    else
                    {
                        e.Row.Cells[3].Text = NumberUtils.RoundX((dBJDJE - dZBJES) * dZBFWFXFBL / 100, 6).ToString();
                    }
                   
                }
            }
            // The base handling runs after cell 3 has been filled.
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging rebinds from the entity's SQL, so the SQL is rebuilt, and the selection is
            // cleared so it does not point at a row from the earlier data.
            entity.EntityTable.QuerySelSql = this.GetSQL();
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion
        #endregion
        private string GetSQL()
        {
            System.Text.StringBuilder sSql = new System.Text.StringBuilder();
            // The constant 0.0 AS ZBFWF gives the grid a fee column (cell 3) and a data key, which
            // RowDataBound fills row by row.
            sSql.AppendLine("select XLXSZBFWFL_ZBJES,XLXSZBFWFL_ZBJEZ,XLXSZBFWFL_FL,0.0 AS ZBFWF");
            sSql.AppendLine(" FROM XLXSZBFWFL ");
            sSql.AppendLine(" WHERE XLXSZBFWFL_XMMC=:pXMMC ");
            sSql.AppendLine(" ORDER BY XLXSZBFWFL_ZBJES ");
            string sXMMC=this.PageParam.GetRTrimString("XMMC");
            // When the project name has no tier rows, it is replaced by a single space, which
            // selects the default tier set; GetZBFWF falls back the same way.
            if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("SELECT 1 FROM XLXSZBFWFL WHERE XLXSZBFWFL_XMMC='{0}'", (sXMMC ?? "").Replace("'", "''"))))
            {
                sXMMC = " ";
            }
            // The project name is bound as a parameter on the entity, so the query text stays
            // fixed.
            entity.Param.Add("pXMMC",sXMMC);  //项目名称
            return sSql.ToString();
        }
        private void InitControl()
        {
            // Paging is off, so the whole tier schedule shows on one page.
            this.grdContentGrid.AllowPaging = false;
            //报价单价格等级类型
            string sJGBBJBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM")) ? "表价" : PageParam.GetRTrimString("JGBBJBM");

            YzRow.Style["height"] = "15px";

            // The hidden field keeps the full quote amount across postbacks; the discounted amount
            // below is derived from it.
            txtZJE.Value = PageParam.GetRTrimString("BJDJE");

            //设置范围
            cbxSZFW.ClearItems();

            // The range options depend on PLSZAll and FromXHDYSX, and "Y" is always offered; the
            // value selected afterwards has to be one of the items added here.
            if (PageParam.GetRTrimString("PLSZAll").Equals("N"))
                cbxSZFW.Items.Add(new ListItem("勾选记录", "N"));
            cbxSZFW.Items.Add(new ListItem("整单记录", "Y"));

            if (PageParam.ContainsKey("FromXHDYSX"))
                cbxSZFW.Items.Add(new ListItem("所查记录", "C"));
            if (PageParam.GetRTrimString("PLSZAll").Equals("D"))
                cbxSZFW.Items.Add(new ListItem("当前记录", "D"));
            
            cbxSZFW.SelectedValue = PageParam.GetRTrimString("PLSZAll");

            //源折标识
            chkYBJ.Text = "有" + sJGBBJBM;
            //源折
            lblYZID.Text = PageParam.GetRTrimString("YZMC") + "：";
            //最小金额
            lblJE.Text = PageParam.GetRTrimString("YZMC") + "总金额：";
            string jzfs = PageParam.GetRTrimString("JJFS");
            // The unit label is chosen by pricing-method code, and codes not listed leave the
            // label unchanged. MX and DX also switch to four decimals, which the value rounding
            // below then uses.
            if (jzfs.Equals("JD") || jzfs.Equals("KD") || jzfs.Equals("SX") || jzfs.Equals("DD") || jzfs.Equals("MD") || jzfs.Equals("MP"))
            {
                lblDW.Text = "%";
            }
            else if (jzfs.Equals("JJ"))
            {
                //根据源折ID取该源折信息
                AdjustFactorInfo ytzView = XLBJDUtils.GetYZXXByYZID(PageParam.GetRTrimString("YZID"));

                //1.通过金额 2.通过比例
                if (ytzView.XLXSTZYZ_TJLX == "1")
                    lblDW.Text = "元";
                else
                    lblDW.Text = "";
            }
            else if (jzfs.Equals("MX") || jzfs.Equals("DX"))
            {
                lblDW.Text = "";
                txtYZZ.DecimalPlaces = 4;
            }
            //源折公式
            lblJSGS.Text = PageParam.GetRTrimString("YZMC") + "*折扣比例/报价总金额";
            //源折值
            txtYZZ.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("DefYZZ"), 0d);
            //默认统计范围
            string sMRTJFW = ","+PageParam.GetRTrimString("MRTJFW")+",";
            // The list is wrapped in commas so tokens match exactly: "1,3" becomes ",1,3," and
            // ticks the first and third boxes, while "11" ticks none.
            if (sMRTJFW.Contains(",1,"))
                chkYBJ.Checked = true;
            if (sMRTJFW.Contains(",2,"))
                chkWG.Checked = true;
            if (sMRTJFW.Contains(",3,"))
                chkFWG.Checked = true;

            // The ratio starts at 80 each time the dialog opens. The DefYZZ value set above is
            // replaced at the end, once the fee is known.
            txtZKBL.Value = 80;
            double dZKBL=0;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            string sBJDID = this.PageParam.GetRTrimString("BJDID");
            string sBJDXHList = this.PageParam.GetRTrimString("BJDXHList");
            // A column name cannot be a parameter, so it is built from YZID with "BJ" removed and
            // every character other than a letter, digit or underscore stripped. For example,
            // "BJ12" reads column XLXSBJDYZZ0_YZZ12.
            string sYZField = Regex.Replace(this.PageParam.GetRTrimString("YZID").Replace("BJ", ""), "[^A-Za-z0-9_]", "");
            sql.Clear();
            sql.Add(string.Format("select top 1 XLXSBJDYZZ0_YZZ{0} from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID=:pBJDID ", sYZField));
            if (!string.IsNullOrEmpty(sBJDXHList))
            {
                sql.Add(" and XLXSBJDYZZ0_XH=:pXH ");
                // When several serial numbers are passed, only the first is used.
                sql.ParamByName("pXH").Value = sBJDXHList.Split(',')[0];
            }
            sql.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsZK = dberp.OpenDataSet(sql);
            // If no row is found, dZKBL stays 0 and the full quote amount is used.
            if (dsZK.Tables[0].Rows.Count > 0)
            {
                dZKBL = CMISproConvert.StrToFloat(dsZK.Tables[0].Rows[0][0].ToString().Trim());
            }
            // dZKBL is a percentage: a quote of 1,000,000 with 5 gives 950,000.
            txtBJJE.Value = CMISproConvert.StrToFloat(txtZJE.Value) * (1 - dZKBL / 100);
            txtJE.Value = GetZBFWF(dberp, PageParam.GetRTrimString("XMMC"),txtBJJE.Value, txtZKBL.Value,txtYZZ.DecimalPlaces);
            // The value is fee × ratio / discounted amount. For example, a fee of 37,000 with
            // ratio 80 on 950,000 gives 3.1158 at four decimals. When the amount is zero, the
            // double division is not finite.
            txtYZZ.Value = NumberUtils.RoundX(txtJE.Value * txtZKBL.Value / txtBJJE.Value, txtYZZ.DecimalPlaces);
        }

        /// <summary>
        /// Computes a progressive fee on dZBJE. It uses the project's tier rows, falls back to the
        /// default tier set, and finally to a built-in band table.
        /// </summary>
        public static double GetZBFWF(TDatabase dberp, string sXMMC, double dZBJE,double dZBFWFXFBL,int decimalPlaces)
        {
            dZBFWFXFBL = dZBFWFXFBL / 100;
            double dZBFWF = 0;
            SqlBuilder sql = new SqlBuilder(dberp);
            try
            {

                sql.Clear();
                // Bounds are multiplied by 10000, so tiers compare directly with the currency
                // amount passed in.
                sql.Add(" select XLXSZBFWFL_ZBJES*10000 AS XLXSZBFWFL_ZBJES, XLXSZBFWFL_ZBJEZ*10000 AS XLXSZBFWFL_ZBJEZ, XLXSZBFWFL_FL ");
                sql.Add(" from XLXSZBFWFL ");
                sql.Add(" where XLXSZBFWFL_XMMC=:pXMMC ");
                sql.Add(" order by XLXSZBFWFL_ZBJES ");
                sql.ParamByName("pXMMC").Value = sXMMC;
                DataSet ds = dberp.OpenDataSet(sql);
                // No rows for the project falls back to the single-space project name, the same
                // default GetSQL uses.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sql.Clear();
                    sql.Add(" select XLXSZBFWFL_ZBJES*10000 AS XLXSZBFWFL_ZBJES, XLXSZBFWFL_ZBJEZ*10000 AS XLXSZBFWFL_ZBJEZ, XLXSZBFWFL_FL ");
                    sql.Add(" from XLXSZBFWFL ");
                    sql.Add(" where XLXSZBFWFL_XMMC=' ' ");
                    sql.Add(" order by XLXSZBFWFL_ZBJES ");
                    ds = dberp.OpenDataSet(sql);
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each tier consumes min(remaining, width), and the last row absorbs whatever
                    // remains, whatever its end. Only widths are used, so the sorted rows are
                    // taken as contiguous from the first start. For example, 3,000,000 with tiers
                    // 0–1,000,000 at 1.5 and 1,000,000–5,000,000 at 1.1 gives 15,000 + 22,000 =
                    // 37,000.
                    double dLeft = dZBJE;
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        double dZBJES = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSZBFWFL_ZBJES"].ToString());
                        double dZBJEZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSZBFWFL_ZBJEZ"].ToString());
                        double dZBFWFXFBL0 = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSZBFWFL_FL"].ToString());
                        
                        // Stops once the amount has been used up, so later tiers add nothing.
                        if (dLeft <= 0)
                        {
                            break;
                        }
                        double dSPJE = 0;
                        if(i==ds.Tables[0].Rows.Count-1)
                        {
                            dSPJE = dLeft;
                        }
                        else
                        {
                            dSPJE = Math.Min(dLeft, dZBJEZ - dZBJES);
                        }
                        dZBFWF += dSPJE * dZBFWFXFBL0 / 100;
                        dLeft -= dSPJE;
                        
                    }
                }
                else
                {
                    // Used when neither the project nor the default set has rows. Each band
                    // charges the part of the amount between its lower and upper bound at its
                    // rate. For example, 300 gives 100×1.5/100 + 200×1.1/100 = 3.7.
                    double[] dtopArr = new double[]{
                        0, 100, 
                        500, 1000, 
                        5000, 10000, 
                        100000
                    };
                    double[] dbottomArr = new double[]{
                        100, 500, 
                        1000, 5000, 
                        10000, 100000, 
                        double.MaxValue
                    };
                    double[] dXFBLArr = new double[]{
                        1.5, 1.1, 
                        0.8, 0.5, 
                        0.25, 0.05, 
                        0.01
                    };
                    double dLeft = dZBJE;
                    for (int i = 0; i < dtopArr.Length; i++)
                    {
                        if (dLeft <= 0)
                        {
                            break;
                        }
                        double dSPJE = 0;
                        // An amount above the band takes the full width; one inside the band takes
                        // the part above the lower bound; one below leaves 0, which is skipped.
                        if (dZBJE > dbottomArr[i])
                        {
                            dSPJE = dbottomArr[i] - dtopArr[i];
                        }
                        else if (dZBJE > dtopArr[i])
                        {
                            dSPJE = dZBJE - dtopArr[i];
                        }
                        if (dSPJE > 0)
                        {
                            dZBFWF += dSPJE * dXFBLArr[i] / 100;
                        }
                    }
                }
                
                
            }
            catch(Exception ex)
            {
                // Callers receive a base Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
            return dZBFWF;
        }

        #region 按钮事件
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // An empty range stops the dialog before anything is sent back.
            if (cbxSZFW.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("调价范围--不允许为空！");
                return;
            }
            //最小值
            if (!PageParam.GetRTrimString("MinYZZ").Equals(""))
            {
                // Each bound is checked only when its parameter is non-empty; a value equal to the
                // bound passes.
                if (txtYZZ.Value < CMISproConvert.StrToFloat(PageParam.GetRTrimString("MinYZZ"), 0d))
                {
                    this.ShowMessage(string.Format("不允许低于设置的调价最小值{0}！", PageParam.GetRTrimString("MinYZZ")));
                    return;
                }
            }

            //最大值
            if (!PageParam.GetRTrimString("MaxYZZ").Equals(""))
            {
                if (txtYZZ.Value > CMISproConvert.StrToFloat(PageParam.GetRTrimString("MaxYZZ"), 0d))
                {
                    this.ShowMessage(string.Format("不允许高于设置的调价最大值{0}！", PageParam.GetRTrimString("MaxYZZ")));
                    return;
                }
            }
            string sYZID = PageParam.GetRTrimString("YZID");
            // Encoded as "YZID|value|flags", with three Y/N flags in checkbox order, for example
            // "…|3.1158|Y,N,N".
            string sYZZList = sYZID + "|" + txtYZZ.Value.ToString() + "|" + (chkYBJ.Checked ? "Y" : "N") + "," + (chkWG.Checked ? "Y" : "N") + "," + (chkFWG.Checked ? "Y" : "N");
            DialogOperationScript dos = new DialogOperationScript(this);
            // The opener's control IDs arrive as page parameters. The values are set before the
            // refresh button is clicked so the opener's postback reads them, and Execute at the
            // end emits the queued script.
            dos.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), cbxSZFW.SelectedValue.Trim());  //设置范围--备注变量
            dos.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), sYZZList);  //统一修改源折值--备注变量
            dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));  //隐藏按钮被单击
            dos.CloseSelf();        //关闭窗口
            dos.Execute();
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
        protected void chkWG_OnCheckedChanged(object sender, EventArgs e)
        {
            // The two boxes are mutually exclusive; the grid is rebound through the paging
            // handler.
            if (chkWG.Checked)
                chkFWG.Checked = false;
            this.FormAreaUpdate();
            this.moduleGV_PageIndexChanging(null, null);
        }
        protected void chkFWG_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG.Checked)
                chkWG.Checked = false;
            this.FormAreaUpdate();
            this.moduleGV_PageIndexChanging(null, null);
        }
        protected void txtZKBL_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the fee and the value with the new ratio, keeping the discounted amount
            // InitControl set.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            txtJE.Value = GetZBFWF(dberp, PageParam.GetRTrimString("XMMC"),txtBJJE.Value, txtZKBL.Value,txtYZZ.DecimalPlaces);
            txtYZZ.Value = NumberUtils.RoundX(txtJE.Value * txtZKBL.Value / txtBJJE.Value, txtYZZ.DecimalPlaces);
            this.FormAreaUpdate();
            this.moduleGV_PageIndexChanging(null, null);
        }
        #endregion
    }
}

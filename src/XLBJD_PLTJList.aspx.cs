/*
 * A grid for adjusting the prices of one quote's lines. BindLines loads the lines, optionally
 * filtered by model and voltage, and shows their total. Prices are recomputed by CalcLine in three
 * places: per cell edit (grdPLTJ_CalculateField), for many rows at once (btnTZ_Click), and again
 * for every edited row on OK. Master_OnOK writes those rows, then has the helper classes recompute
 * the dependent quote figures in the same transaction. The total box txtTZHJE is always the sum of
 * the grid's BJJE column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 批量调价（按型号电压筛选明细）：报价单的明细（可按型号、电压等级筛选）按调整比例（勾选的行，未勾选时全部未锁定的行）或逐行的调整比例、产品报价调价，
    /// 确定后写回明细（报价金额 = 数量 × 产品报价 + 调整金额，禁超额与禁超比例重算）和报价单合计，
    /// 关闭时点击报价单的刷新按钮。
    /// </summary>
    public class XLBJD_PLTJList : OperationBase
    {
        protected ScriptManager ScriptManager1;
        protected gtLabel lblXMMC;
        protected gtTextBox txtXMMC;
        protected gtLabel lblBJDJE;
        protected gtNumTextBox txtBJDJE;
        protected gtLabel lblTZHJE;
        protected gtNumTextBox txtTZHJE;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected gtLabel lblDYDJID;
        protected gtTextBox txtDYDJID;
        protected gtButton btnCX;
        protected gtLabel lblTZBL;
        protected gtNumTextBox txtTZBL;
        protected gtButton btnTZ;
        protected gtAjaxGridView grdPLTJ;

        public MasterOperation Master
        {
            get { return (MasterOperation)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "批量调价";
            CurMaster = Master;
            PageHeight = 500;
            PageWidth = 800;
            Master.BtnQueryVisible = false;
            Master.BtnReportVisible = false;

            InitPage();

            grdPLTJ.EnabledToolBar = false;
            if (!IsPostBack)
            {
                Master.PnlQuery.Visible = false;
                txtXMMC.Text = PageParam.GetRTrimString("XMMC");
                // A blank or non-numeric BJDJE parameter shows as 0.
                txtBJDJE.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("BJDJE"), 0);
                // The JGBBJ column header takes the opener's label when one is passed.
                if (!PageParam.GetRTrimString("JGBBJBM").Equals(""))
                    grdPLTJ.FindColumnByFieldName("XLXSBJDMX_JGBBJ").HeaderText = PageParam.GetRTrimString("JGBBJBM");
                BindLines();
            }
        }

        protected void btnCX_Click(object sender, EventArgs e)
        {
            BindLines();
        }

        /// <summary>报价单的明细（型号、电压等级包含所填的内容），按显示顺序</summary>
        private void BindLines()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,XLXSBJDMX_BJSL,XLXSBJDMX_JGBBJ,XLXSBJDMX_TZQCPBJ,");
            SQL.Add("       XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,isnull(XLXSBJDMX_BJSDBZ,'N') as XLXSBJDMX_BJSDBZ ");
            SQL.Add("  from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and isnull(XLXSBJDMX_XLXHID,' ') like :pXLXHID and isnull(XLXSBJDMX_DYDJID,' ') like :pDYDJID ");
            SQL.Add(" order by XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
            SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
            SQL.ParamByName("pXLXHID").Value = "%" + txtXLXHID.Text.Trim() + "%";
            SQL.ParamByName("pDYDJID").Value = "%" + txtDYDJID.Text.Trim() + "%";
            DataSet ds = db.OpenDataSet(SQL);
            grdPLTJ.DataSource = ds.Tables[0];
            grdPLTJ.DataBind();
            txtTZHJE.Value = SumBJJE();
        }

        /// <summary>
        /// Reads a grid cell as a number; a blank or unreadable cell counts as 0.
        /// </summary>
        private double Num(int iRow, string sField)
        {
            return CMISproConvert.StrToFloat(grdPLTJ.GetValueByFieldName(sField, iRow).Trim(), 0);
        }

        /// <summary>
        /// Adds the BJJE of every grid row and rounds the sum to 2 decimals.
        /// </summary>
        private double SumBJJE()
        {
            double dSum = 0;
            foreach (GridViewRow row in grdPLTJ.NewRows)
                dSum += Num(row.RowIndex, "XLXSBJDMX_BJJE");
            return NumberUtils.RoundX(dSum, 2);
        }

        /// <summary>
        /// 按调整比例算出一行的产品报价与金额（同报价单明细：产品报价 = 调整前产品报价 × (1 + 比例/100)，
        /// 按报价分类的小数位数取整）；bByCPBJ 时产品报价是手输的，比例由它反算
        /// </summary>
        private Dictionary<string, string> CalcLine(double dTZQCPBJ, double dTZCPBJ, double dCPBJ, double dBJSL, double dTZBJJE, bool bByCPBJ)
        {
            // Price typed by hand: the ratio is derived from it. For example, base 200 and price
            // 210 give (210 − 200) × 100 / 200 = 5. A zero base gives ratio 0 instead of dividing
            // by zero.
            if (bByCPBJ)
                dTZCPBJ = dTZQCPBJ == 0 ? 0 : NumberUtils.RoundX((dCPBJ - dTZQCPBJ) * 100 / dTZQCPBJ, 15);
            else
                dCPBJ = XLBJDUtils.RoundSZ(dTZQCPBJ * (1 + dTZCPBJ / 100), CMISproConvert.StrToInt(PageParam.GetRTrimString("CPBJMRXSWS")));
            // Quantity 3 at 210 gives 630. BJJE then adds the line's own adjustment TZBJJE, so −10
            // makes 620.
            double dTZQBJJE = NumberUtils.RoundX(dBJSL * dCPBJ, 2);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("XLXSBJDMX_TZCPBJ", dTZCPBJ.ToString("F6"));
            dic.Add("XLXSBJDMX_CPBJ", dCPBJ.ToString());
            dic.Add("XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString());
            dic.Add("XLXSBJDMX_BJJE", (dTZQBJJE + dTZBJJE).ToString());
            return dic;
        }

        protected void grdPLTJ_CalculateField(object sender, CalculateFieldEventArgs e)
        {
            // Editing CPBJ derives the ratio from the price. Editing any other field, the ratio
            // included, derives the price from the ratio.
            Func<string, double> Val = f => CMISproConvert.StrToFloat(e.RowData[f].Trim(), 0);
            Dictionary<string, string> dic = CalcLine(Val("XLXSBJDMX_TZQCPBJ"), Val("XLXSBJDMX_TZCPBJ"), Val("XLXSBJDMX_CPBJ"),
                Val("XLXSBJDMX_BJSL"), Val("XLXSBJDMX_TZBJJE"), e.EventFieldName.Equals("XLXSBJDMX_CPBJ"));
            double dSum = CMISproConvert.StrToFloat(dic["XLXSBJDMX_BJJE"], 0);
            // The edited row uses its freshly computed BJJE, and every other row uses its grid
            // value.
            foreach (GridViewRow row in grdPLTJ.NewRows)
                if (row.RowIndex != e.RowIndex) dSum += Num(row.RowIndex, "XLXSBJDMX_BJJE");
            foreach (KeyValuePair<string, string> kv in dic)
                e.ResultPairs[kv.Key] = kv.Value;
            txtTZHJE.Value = NumberUtils.RoundX(dSum, 2);
        }

        /// <summary>调整比例加到勾选的明细（未勾选时全部明细）上；报价锁定的明细不调</summary>
        protected void btnTZ_Click(object sender, EventArgs e)
        {
            // Commas are wrapped around the list so Contains matches whole indexes. For "1,11",
            // the check for row 1 looks for ",1," and does not hit ",11,".
            string sChecked = "," + grdPLTJ.CheckedRows + ",";
            foreach (GridViewRow row in grdPLTJ.NewRows)
            {
                int i = row.RowIndex;
                // An empty CheckedRows means every row is adjusted.
                if (!grdPLTJ.CheckedRows.Trim().Equals("") && !sChecked.Contains("," + i + ","))
                    continue;
                // Lines locked with Y are left as they are.
                if (grdPLTJ.GetValueByFieldName("XLXSBJDMX_BJSDBZ", i).Trim().Equals("Y"))
                    continue;
                // The entered ratio is added to the line's current ratio. For example, 5 + 3 = 8
                // on base 200 gives 216. The price argument is 0 because it is recomputed.
                Dictionary<string, string> dic = CalcLine(Num(i, "XLXSBJDMX_TZQCPBJ"), Num(i, "XLXSBJDMX_TZCPBJ") + txtTZBL.Value,
                    0, Num(i, "XLXSBJDMX_BJSL"), Num(i, "XLXSBJDMX_TZBJJE"), false);
                foreach (KeyValuePair<string, string> kv in dic)
                    grdPLTJ.EditNewRow(i, kv.Key, kv.Value);
            }
            txtTZHJE.Value = SumBJJE();
        }

        /// <summary>改过的明细写回，禁超额、禁超比例与报价单合计重算，关闭并刷新报价单</summary>
        protected override bool Master_OnOK()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            try
            {
                db.BeginTrans();
                foreach (GridViewRow row in grdPLTJ.NewRows)
                {
                    // Only rows marked E are written; other rows are left untouched in the table.
                    if (row.Attributes["EditAction"] != "E")
                        continue;
                    int i = row.RowIndex;
                    // Each written row is recomputed from its stored ratio, so the price saved is
                    // the one the ratio gives.
                    Dictionary<string, string> dic = CalcLine(Num(i, "XLXSBJDMX_TZQCPBJ"), Num(i, "XLXSBJDMX_TZCPBJ"), Num(i, "XLXSBJDMX_CPBJ"),
                        Num(i, "XLXSBJDMX_BJSL"), Num(i, "XLXSBJDMX_TZBJJE"), false);
                    SQL.Clear();
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_TZCPBJ=:pTZCPBJ,XLXSBJDMX_CPBJ=:pCPBJ,XLXSBJDMX_TZQBJJE=:pTZQBJJE,XLXSBJDMX_BJJE=:pBJJE,");
                    SQL.Add("       XLXSBJDMX_WHR=:pWHR,XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ=:pWHSJ ");
                    // A line is identified by the quote id and its line number XH.
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH ");
                    SQL.ParamByName("pTZCPBJ").Value = CMISproConvert.StrToFloat(dic["XLXSBJDMX_TZCPBJ"], 0);
                    SQL.ParamByName("pCPBJ").Value = CMISproConvert.StrToFloat(dic["XLXSBJDMX_CPBJ"], 0);
                    SQL.ParamByName("pTZQBJJE").Value = CMISproConvert.StrToFloat(dic["XLXSBJDMX_TZQBJJE"], 0);
                    SQL.ParamByName("pBJJE").Value = CMISproConvert.StrToFloat(dic["XLXSBJDMX_BJJE"], 0);
                    SQL.ParamByName("pWHR").Value = CurSession.UserName;
                    SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pXH").Value = Num(i, "XLXSBJDMX_XH");
                    db.ExecSQL(SQL);
                }
                // Runs after all line updates, inside the same transaction, so it sees the new
                // amounts.
                XLBJD_CLHQTZList.UpdateLJJCL(db, SQL, sBJDID, PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"),
                    PageParam.GetRTrimString("CPBJMRXSWS"), GetOption("BJU002"));
                XLBJDUtils.UpdateXLXSBJD(db, SQL, sBJDID, PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"),
                    PageParam.GetRTrimString("ZDXJJCLLX"), PageParam.GetRTrimString("JYF"), PageParam.GetRTrimString("YSJDID"),
                    PageParam.GetRTrimString("GYSID"), PageParam.GetRTrimString("YFWLID"), PageParam.GetRTrimString("BJHYF"));
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                // Any failure undoes the line updates and the recalculation together, and the
                // window stays open with the message.
                db.RollbackTrans();
                ShowMessage("批量调价出现错误：" + ex.Message);
                return false;
            }
            // The window is closed here; both paths return false.
            CloseWindow();
            return false;
        }
    }
}

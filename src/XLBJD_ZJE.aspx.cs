/*
 * Backs a small dialog that changes a quotation's total amount and spreads the change over the
 * detail rows in XLXSBJDMX. Page_Load sets up the page, and on the first request only, InitControl
 * fills the amounts from page parameters. When the wholesale option is on, InitControl also reads
 * an amount from XLXSBJD. txtTZHZJE_OnTextChanged keeps the difference box current. btnQR_Click
 * checks the new total against the fixed, freight and wholesale amounts and asks for confirmation.
 * It then rewrites row amounts, unit prices and ratio columns in one transaction, refreshes the
 * owner window and closes the dialog.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW.Model;
using Newtonsoft.Json;
using System.Linq;
using System.Xml.Serialization;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_ZJEInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected gtCheckBox chkAGXMXFT;
        protected gtLabel lblYF;
        protected gtNumTextBox txtYSFY;
        protected gtLabel lblZJE;
        protected gtNumTextBox txtZJE;
        protected gtLabel lblTZHZJE;
        protected gtNumTextBox txtTZHZJE;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtTZJE;
        protected gtLabel lblPFZJE;
        protected gtNumTextBox txtPFZJE;

        /// <summary>
        /// Number of decimal digits used to round the JGBBJJCE amounts in btnQR_Click. Page_Load
        /// resets it from option BJU002 on every request. Because it is static, all page instances
        /// share the last value assigned.
        /// </summary>
        public static int iXSWS = 5;
        private BidTotalAmountEntity entity = new BidTotalAmountEntity();
        /// <summary>
        /// Typed view of the master page. The cast throws if the page runs under a master of
        /// another type, so the toolbar switches in Page_Load depend on MasterSingleCard.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;

            //直接屏蔽顶部工具条
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            // An empty BJU002 option falls back to 5, and the result is clamped to the range 0 to
            // 8. For example, "12" gives 8 and "-3" gives 0.
            iXSWS = !string.IsNullOrEmpty(GetOption("BJU002")) ? CMISproConvert.StrToInt(GetOption("BJU002")) : 5;
            if (iXSWS < 0)
                iXSWS = 0;
            else
            if (iXSWS > 8) iXSWS = 8;

            InitPage();

            // Controls are filled only on the first request. On postbacks they keep their posted
            // values, and btnQR_Click relies on those values.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// Fills the amount boxes from the ZJE and YSFY page parameters. It shows or hides the
        /// freight controls, the checkbox and the wholesale controls according to the BJHYF and
        /// GXMX flags and the quotation config.
        /// </summary>
        private void InitControl()
        {

            string
            lsZJE = PageParam.GetRTrimString("ZJE"),
            lsYSFY = PageParam.GetRTrimString("YSFY");


            txtZJE.Value = CMISproConvert.StrToFloat(lsZJE);
            // The adjusted total starts at 0, so the user has to enter it. btnQR_Click rejects a
            // value that is not above the wholesale total, or not above 0 when the wholesale
            // option is off.
            txtTZHZJE.Value = 0;
            txtYSFY.Value = CMISproConvert.StrToFloat(lsYSFY);

            if (PageParam.GetRTrimString("BJHYF").Equals("Y"))
            {
                lblYF.Style["display"] = "block";
                txtYSFY.Style["display"] = "block";
                lblZJE.Text = "报价产品总金额：";
                lblTZHZJE.Text = "调整后报价产品总金额：";
                // With freight on, the displayed current total excludes freight: ZJE 1100 and YSFY
                // 100 show 1000.
                txtZJE.Value = CMISproConvert.StrToFloat(lsZJE) - CMISproConvert.StrToFloat(lsYSFY);
            }
            else
            {
                lblYF.Style["display"] = "none";
                txtYSFY.Style["display"] = "none";
                lblZJE.Text = "当前报价总金额：";
                lblTZHZJE.Text = "调整后报价总金额：";
            }

            // When GXMX is "Y", the checkbox is shown and pre-checked. btnQR_Click uses the row
            // lists only when GXMX is "Y" and the box is still checked.
            if (PageParam.GetRTrimString("GXMX").Equals("Y"))
            {
                chkAGXMXFT.Checked = true;
                chkAGXMXFT.Visible = true;
            }
            else
            {
                chkAGXMXFT.Checked = false;
                chkAGXMXFT.Visible = false;
            }

            if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y")
            {
                txtPFZJE.Visible = true;
                lblPFZJE.Visible = true;
                // Reads XLXSBJD_PJZJE for the quotation named by page parameter BJDID into
                // txtPFZJE. btnQR_Click later subtracts this amount from both totals.
                TDatabase _tDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder _tSql = new SqlBuilder(_tDatabase);
                _tSql.Clear();
                _tSql.Add("select XLXSBJD_PJZJE from XLXSBJD where XLXSBJD_BJDID=:pBJDID  ");
                _tSql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                DataSet _PJDS = _tDatabase.OpenDataSet(_tSql);
                if (_PJDS.Tables[0].Rows.Count > 0)
                {
                    txtPFZJE.Value = CMISproConvert.StrToFloat(_PJDS.Tables[0].Rows[0][0].ToString(), 0);
                }
            }
            else
            {
                txtPFZJE.Visible = false;
                lblPFZJE.Visible = false;
            }
        }

        /// <summary>
        /// Shows the adjusted total minus the current total, so 1200 and 1000 give 200. This box is
        /// for display only, and btnQR_Click never reads it.
        /// </summary>
        protected void txtTZHZJE_OnTextChanged(object sender, EventArgs e)
        {
            //调整差额
            txtTZJE.Value = txtTZHZJE.Value - txtZJE.Value;
        }


        /// <summary>
        /// Works in stages: a range check, then the sum of amounts that must stay unchanged
        /// (ldSDJE), then a check that the new total leaves room above them. After that comes a
        /// yes/no confirmation and finally the transaction that spreads the new total. A failed
        /// check shows a message and returns before anything is written.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y")
            {
                // With wholesale pricing, the new total must exceed the wholesale total, because
                // that amount is later taken out of both totals.
                if (txtTZHZJE.Value <= txtPFZJE.Value)
                {
                    ShowMessage("调整后报价总金额--不允许小于等于盘费总金额！");
                    return;
                }
            }
            else
            {
                //防止keep数据为0
                txtPFZJE.Value = 0;
                if (txtTZHZJE.Value <= 0)
                {
                    ShowMessage("调整后报价总金额--不允许小于等于0！");
                    return;
                }
            }


            // These values come from page parameters set by the opener. When ticked mode is
            // active, the reallocation is limited to the rows in sBJDXHList. Rows in
            // sBJDXHList_GX_SD are counted in the fixed amount. JCLLX and LJJCLLX choose the ratio
            // formulas.
            String lsBJDXHList = PageParam.GetRTrimString("sBJDXHList"),
            lsBJDXHList_GX_SD = PageParam.GetRTrimString("sBJDXHList_GX_SD"),
            lsBJDXHList_GX_WSD = PageParam.GetRTrimString("sBJDXHList_GX_WSD"),
            lsBJDID = PageParam.GetRTrimString("BJDID"),
          lsJCLLX = PageParam.GetRTrimString("JCLLX"),
          lsLJJCLLX = PageParam.GetRTrimString("LJJCLLX"),
          lsCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS"),
          lsGZBJMRXSWS = Math.Pow(10, -1 * CMISproConvert.StrToFloat(lsCPBJMRXSWS)).ToString("F9");

            TDatabase _tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _tSql = new SqlBuilder(_tDatabase);

            Dictionary<string, double> ldicLenJLDWTD = XLBJDUtils.GetLenJLDWTD();

            DataSet _ds;
            double ldSDJE = 0;
            double ldNGXJE = 0.0;
            double ldGXSDJE = 0.0;

            // In ticked mode, the fixed amount is the sum of the sBJDXHList_GX_SD rows plus every
            // row outside sBJDXHList, each sum rounded to 2 digits; for example, 150 + 300 gives
            // 450. Otherwise the fixed amount is the sum of rows whose XLXSBJDMX_BJSDBZ is 'Y'.
            if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
            {
                _tSql.Clear();
                _tSql.Add("select sum(XLXSBJDMX_BJJE)");
                _tSql.Add(" from XLXSBJDMX ");
                _tSql.Add("where XLXSBJDMX_BJDID=:pBJDID");
                _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", lsBJDXHList_GX_SD));
                _tSql.ParamByName("pBJDID").Value = lsBJDID;
                _ds = _tDatabase.OpenDataSet(_tSql);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    ldGXSDJE = NumberUtils.RoundX(CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0][0].ToString()), 2);
                }

                ldNGXJE = 0.0;
                _tSql.Clear();
                _tSql.Add("select sum(XLXSBJDMX_BJJE)");
                _tSql.Add(" from XLXSBJDMX ");
                _tSql.Add("where XLXSBJDMX_BJDID=:pBJDID");
                _tSql.Add("  and " + XLBJDUtils.GetWhereNotEqual("XLXSBJDMX_XH", lsBJDXHList));
                _tSql.ParamByName("pBJDID").Value = lsBJDID;
                _ds = _tDatabase.OpenDataSet(_tSql);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    ldNGXJE = NumberUtils.RoundX(CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0][0].ToString()), 2);
                }

                ldSDJE = ldGXSDJE + ldNGXJE;
            }
            else
            {
                _tSql.Clear();
                _tSql.Add("select sum(XLXSBJDMX_BJJE)");
                _tSql.Add(" from XLXSBJDMX ");
                _tSql.Add("where XLXSBJDMX_BJDID=:pBJDID");
                _tSql.Add("  and XLXSBJDMX_BJSDBZ='Y'");
                _tSql.ParamByName("pBJDID").Value = lsBJDID;
                _ds = _tDatabase.OpenDataSet(_tSql);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    ldSDJE = NumberUtils.RoundX(CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0][0].ToString()), 2);
                }
            }

            // After removing freight (when BJHYF is "Y") and the fixed amount, the new total must
            // stay positive. For example, a total of 1000 with freight 100 and fixed 950 leaves
            // -50. The message then shows 1050 and the method returns.
            if (ldSDJE > 0)
            {
                if (PageParam.GetRTrimString("BJHYF").Equals("Y"))
                {
                    if (txtTZHZJE.Value - txtYSFY.Value - ldSDJE <= 0)
                    {
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            ShowMessage(string.Format("调整后报价总金额--必须高于运费+已锁定报价的明细+未勾选明细总金额【{0}】！", txtYSFY.Value + ldSDJE));
                        }
                        else
                        {
                            ShowMessage(string.Format("调整后报价总金额--必须高于运费+已锁定报价的明细总金额【{0}】！", txtYSFY.Value + ldSDJE));
                        }
                        return;
                    }
                }
                else
                {
                    if (txtTZHZJE.Value - ldSDJE <= 0)
                    {
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            ShowMessage(string.Format("调整后报价总金额--必须高于已锁定报价的明细+未勾选明细总金额【{0}】！", ldSDJE));
                        }
                        else
                        {
                            ShowMessage(string.Format("调整后报价总金额--必须高于已锁定报价的明细总金额【{0}】！", ldSDJE));
                        }
                        return;

                    }
                }

            }
            else
            {
                // With nothing fixed, only the freight check remains. Without freight, no further
                // check is made here.
                if (PageParam.GetRTrimString("BJHYF").Equals("Y"))
                {
                    if (txtTZHZJE.Value - txtYSFY.Value <= 0)
                    {

                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            ShowMessage("调整后报价总金额--不允许小于运费+未勾选总金额！");
                        }
                        else
                        {
                            ShowMessage("调整后报价总金额--不允许小于运费！");
                        }


                        return;
                    }
                }
            }

            // An empty stored IsQD answer only triggers Ask. An answer of "N" clears it. The
            // update branch runs only when the stored answer is neither empty nor "N".
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            String strMsg = "";
            if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
            {
                strMsg = "将按勾选明细报价金额的比例分摊调整金额，是否继续？";
            }
            else
            {
                strMsg = "将按明细报价金额的比例分摊调整金额，是否继续？";
            }
            Confirm.Register("IsQD", strMsg);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
                Confirm.Ask("IsQD");
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    Confirm.Clear();
                try
                {
                    // Removes the wholesale total from both the new and the current total; it is 0
                    // when wholesale pricing is off. The reduced new total is the value bound to
                    // pTZHZJE.
                    txtTZHZJE.Value = txtTZHZJE.Value - txtPFZJE.Value;
                    txtZJE.Value = txtZJE.Value - txtPFZJE.Value;
                    //调整后金额不变不需要重算
                    if (txtZJE.Value != 0)
                    {
                        // All six statements below share one transaction. CommitTrans runs only
                        // after the last one, and the catch block rolls back.
                        _tDatabase.BeginTrans();

                        #region 计算报价金额
                        // Spreads the free part of the new total over unfixed rows: BJSL not 0,
                        // BJSDBZ not 'Y', and in ticked mode only sBJDXHList rows. Each row gets
                        // its share of the header XLXSBJD_ZJE less the fixed, freight and
                        // wholesale amounts. Example: header 1100 and fixed 100 give a base of
                        // 1000. A 300 row then has a share of 0.3, and with pTZHZJE 900 it gets
                        // 0.3 × (900 − 100) = 240. If the base is 0 or less, every such row is set
                        // to 0.
                        _tSql.Clear();
                        _tSql.Add("merge into XLXSBJDMX tag ");
                        _tSql.Add(" using  ");
                        _tSql.Add("       (  ");
                        //计算公式调整：减去盘费总金额
                        _tSql.Add("           select CASE WHEN (XLXSBJD_ZJE-:pBJSDZJE-:pYSFY-:pPJJE) <=0 THEN 0 ELSE  RoundFix(RoundFix(XLXSBJDMX_BJJE/(XLXSBJD_ZJE-:pBJSDZJE-:pYSFY-:pPJJE),16) * (:pTZHZJE-:pBJSDZJE),2) END as BJJE,XLXSBJDMX_BJDID,XLXSBJDMX_XH from XLXSBJDMX  ");
                        _tSql.Add("           left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_BJSL<>0 and XLXSBJDMX_BJSDBZ<>'Y' ");

                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", lsBJDXHList));
                        }

                        _tSql.Add("        ) sor      ");
                        _tSql.Add("on (tag.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID");
                        _tSql.Add("and tag.XLXSBJDMX_XH = sor.XLXSBJDMX_XH");
                        _tSql.Add("and tag.XLXSBJDMX_BJDID = :pBJDID");
                        _tSql.Add("and tag.XLXSBJDMX_BJSL <> 0");
                        _tSql.Add("and isnull(tag.XLXSBJDMX_BJSDBZ,' ')<>'Y'");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("tag.XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.Add(")");
                        _tSql.Add(" when matched then update set tag.XLXSBJDMX_BJJE = sor.BJJE, tag.XLXSBJDMX_BJTJCZ = 'BJZJETZ' ");
                        _tSql.ParamByName("pBJDID").Value = lsBJDID;
                        _tSql.ParamByName("pTZHZJE").Value = txtTZHZJE.Value;
                        _tSql.ParamByName("pBJSDZJE").Value = ldSDJE;


                        // pYSFY and pPJJE are bound to 0 when their feature is off, so the same
                        // SQL text serves every mode.
                        if (PageParam.GetRTrimString("BJHYF").Equals("Y"))
                        {
                            _tSql.ParamByName("pYSFY").Value = txtYSFY.Value;
                        }
                        else
                        {
                            _tSql.ParamByName("pYSFY").Value = 0;
                        }
                        if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y")
                        {
                            _tSql.ParamByName("pPJJE").Value = txtPFZJE.Value;
                        }
                        else
                        {
                            _tSql.ParamByName("pPJJE").Value = 0;
                        }
                        _tDatabase.ExecSQL(_tSql);
                        #endregion

                        //明细重算调整前金额
                        _tSql.Clear();
                        // Separates the base part from the TZBJJE part: a row of 240 with TZBJJE
                        // 10 gets a TZQBJJE of 230.
                        _tSql.Add("update XLXSBJDMX  set XLXSBJDMX_TZQBJJE = XLXSBJDMX_BJJE -XLXSBJDMX_TZBJJE ");
                        _tSql.Add(" WHERE XLXSBJDMX.XLXSBJDMX_BJDID = :pBJDID  AND XLXSBJDMX_BJSL <> 0         ");
                        _tSql.Add("  and XLXSBJDMX_BJSDBZ<>'Y'");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.ParamByName("pBJDID").Value = lsBJDID;
                        _tDatabase.ExecSQL(_tSql);

                        //调整后金额/报价数量，按报价小数位取整
                        _tSql.Clear();
                        // Computes the unit price from the base part and snaps it to the
                        // CPBJMRXSWS step. For example, base 230, quantity 3 and step 0.01 give
                        // 76.666…, which is scaled to 7666.66… and passed to RoundFix with 0
                        // digits. The result is then multiplied back by 0.01.
                        _tSql.Add("merge into XLXSBJDMX tag ");
                        _tSql.Add(" using  (  ");
                        _tSql.Add("           select  XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJDID,XLXSBJDMX_XH from XLXSBJDMX  ");
                        _tSql.Add("           left join XLXSBJD on XLXSBJD_BJDID  = XLXSBJDMX_BJDID where XLXSBJDMX_BJDID = :pBJDID ");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.Add("        ) sor      ");
                        _tSql.Add(" on( tag.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID AND tag.XLXSBJDMX_XH=sor.XLXSBJDMX_XH            ");
                        _tSql.Add(" AND tag.XLXSBJDMX_BJDID = :pBJDID AND tag.XLXSBJDMX_BJSL <> 0 ");
                        _tSql.Add(" and isnull(tag.XLXSBJDMX_BJSDBZ,' ')<>'Y' ");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("tag.XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.Add(string.Format(" ) when matched then update set tag.XLXSBJDMX_CPBJ = RoundFix((sor.XLXSBJDMX_TZQBJJE/tag.XLXSBJDMX_BJSL)/{0},0)*{0} ", lsGZBJMRXSWS));
                        _tSql.ParamByName("pBJDID").Value = lsBJDID;
                        //执行
                        _tDatabase.ExecSQL(_tSql);

                        //调整前报价金额
                        _tSql.Clear();
                        // Rebuilds the base part as the snapped price times the quantity, rounded
                        // to 2 digits, so the stored amount matches price × quantity. As a result,
                        // a row can end slightly off the value produced by the first merge.
                        _tSql.Add("merge into XLXSBJDMX tag ");
                        _tSql.Add(" using  (  ");
                        _tSql.Add("           select  XLXSBJDMX_CPBJ,XLXSBJDMX_BJDID,XLXSBJDMX_XH from XLXSBJDMX  ");
                        _tSql.Add("           left join XLXSBJD on XLXSBJD_BJDID  = XLXSBJDMX_BJDID where XLXSBJDMX_BJDID = :pBJDID  ");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.Add("        ) sor      ");
                        _tSql.Add(" on( tag.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID AND tag.XLXSBJDMX_XH=sor.XLXSBJDMX_XH            ");
                        _tSql.Add(" AND tag.XLXSBJDMX_BJDID = :pBJDID AND tag.XLXSBJDMX_BJSL <> 0 ");
                        _tSql.Add(" and isnull(tag.XLXSBJDMX_BJSDBZ,' ')<>'Y'");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("tag.XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.Add(") when matched then update set tag.XLXSBJDMX_TZQBJJE = RoundFix(sor.XLXSBJDMX_CPBJ*tag.XLXSBJDMX_BJSL,2) ");
                        _tSql.ParamByName("pBJDID").Value = lsBJDID;
                        //执行
                        _tDatabase.ExecSQL(_tSql);

                        //明细重算(加上调整前金额)
                        _tSql.Clear();
                        // Adds the TZBJJE part back onto the rebuilt base to give the final row
                        // amount. Because of the roundings above, the sum of the rows can differ
                        // slightly from the new total.
                        _tSql.Add("update XLXSBJDMX  set XLXSBJDMX_BJJE = XLXSBJDMX_TZQBJJE + XLXSBJDMX_TZBJJE ");
                        _tSql.Add(" WHERE XLXSBJDMX.XLXSBJDMX_BJDID = :pBJDID  AND XLXSBJDMX_BJSL <> 0         ");
                        _tSql.Add("  and XLXSBJDMX_BJSDBZ<>'Y'");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.ParamByName("pBJDID").Value = lsBJDID;
                        _tDatabase.ExecSQL(_tSql);

                        //重算：调整单价系数,较基本价提高比例、较计价材料提高比例、较过账材料提高比例
                        _tSql.Clear();
                        // Recomputes the ratio columns from the final amounts. TZCPBJ is the
                        // percent change of CPBJ over TZQCPBJ, so 110 against 100 gives 10; it is
                        // 0 when TZQCPBJ is 0.
                        _tSql.Add(" update XLXSBJDMX set ");
                        _tSql.Add(@" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*RoundFix((XLXSBJDMX_CPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ, 6) end,");

                        // JCLLX chooses how JGBBJJCL and JGBBJJCE compare the amount with JGBBJ ×
                        // BJSL. Mode 1 divides the gap by the amount, so 120 against 100 gives
                        // 16.67 and 20. Mode 2 divides the reverse gap by the cost. Mode 3 gives
                        // cost over amount and sets JCE to 0, and mode 4 divides the gap by the
                        // cost. Any other value writes 0. Each branch ends with a comma because a
                        // CLCBJCL assignment always follows.
                        if (lsJCLLX.Equals("1"))
                        {
                            //较计成价提高比例
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_BJJE=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJJE-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/XLXSBJDMX_BJJE,2) end,");
                            //较计成价提高金额
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCE =RoundFix(XLXSBJDMX_BJJE-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                        }
                        else if (lsJCLLX.Equals("2"))
                        {
                            //较计成价提高比例
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-XLXSBJDMX_BJJE)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                            //较计成价提高金额
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-XLXSBJDMX_BJJE," + iXSWS + "), ");
                        }
                        else if (lsJCLLX.Equals("3"))
                        {
                            //较计成价提高比例
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_BJJE=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/XLXSBJDMX_BJJE,2) end,");
                            //较计成价提高金额
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCE =0, ");
                        }
                        else if (lsJCLLX.Equals("4"))
                        {
                            //较计成价提高比例
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJJE-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                            //较计成价提高金额
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCE =RoundFix(XLXSBJDMX_BJJE-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                        }
                        else
                        {
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCL=0,");
                            _tSql.Add(@"XLXSBJDMX_JGBBJJCE=0,");
                        }
                        // LJJCLLX chooses the CLCBJCL formula. Mode 1 uses CLCB × BJSL against the
                        // amount. Modes 2 to 4 use BJDHQCLCB × BJSL, dividing the gap by the
                        // amount, dividing it by that cost, or giving cost over amount. Any other
                        // value writes 0. This is the last assignment in the list, so it has no
                        // trailing comma.
                        if (lsLJJCLLX.Equals("1"))
                        {
                            _tSql.Add(@"XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJJE=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJJE-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJJE),2) end");
                        }
                        else if (lsLJJCLLX.Equals("2"))
                        {
                            _tSql.Add(@"XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJJE=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJJE-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJJE),2) end");
                        }
                        else if (lsLJJCLLX.Equals("3"))
                        {
                            _tSql.Add(@"XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJJE-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                        }
                        else if (lsLJJCLLX.Equals("4"))
                        {
                            _tSql.Add(@"XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJJE=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJJE),2) end");
                        }
                        else
                        {
                            _tSql.Add("XLXSBJDMX_CLCBJCL=0");
                        }

                        _tSql.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                        _tSql.Add("  and XLXSBJDMX_BJSL <> 0         ");
                        _tSql.Add("  and XLXSBJDMX_BJSDBZ<>'Y'");
                        if (PageParam.GetRTrimString("GXMX").Equals("Y") && chkAGXMXFT.Checked)
                        {
                            _tSql.Add("  and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", lsBJDXHList));
                        }
                        _tSql.ParamByName("pBJDID").Value = lsBJDID;

                        String lssql = _tSql.Text;
                        _tDatabase.ExecSQL(_tSql);
                        _tDatabase.CommitTrans();
                    }

                    // Runs after commit, and also when the current total is 0 and nothing was
                    // recalculated. It clicks the owner page's button named by page parameter
                    // btnRefresh1, closes this dialog and sends the script.
                    DialogOperationScript _DialogOperationScript = new DialogOperationScript(this);
                    _DialogOperationScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1"));
                    _DialogOperationScript.CloseSelf();
                    _DialogOperationScript.Execute();
                }
                catch (Exception ex)
                {
                    // The message includes the full exception text. RollbackTrans discards any
                    // statements already run in the open transaction.
                    ShowMessage("调整报价总金额出现异常，请联系系统管理员！错误原因：" + ex);
                    _tDatabase.RollbackTrans();
                }
            }
        }


        /// <summary>
        /// Closes the dialog without writing anything to the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

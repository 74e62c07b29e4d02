/*
 * Edits one pricing condition of a cable sales quote in a dialog and then recalculates the quote.
 * The TJYS page parameter picks the condition: B for sales unit, 8 for payment term, 1 for receipt
 * type. Page_Load and InitControl show only that row and fill its combo box. btnQR_Click writes
 * the chosen value to the XLXSBJD header, copies the matching factor values into the quote's
 * XLXSBJDYZZ0 row through one of the three static upd methods, and runs the quote calculation, all
 * in one transaction. After commit, a client script refreshes the opening window through its named
 * button and closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_ZDTJYSInfo : SingleCardBase
    {
        protected Table layoutTable;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected HtmlTableRow rowSalesUnit;
        protected gtLabel lblSYDWID;
        protected gtComboBox cbxSYDWID;
        protected HtmlTableRow rowPaymentTerm;
        protected gtLabel lblFKQXNR;
        protected gtComboBox cbxFKQXNR;
        protected HtmlTableRow rowReceiptType;
        protected gtLabel lblPJLX;
        protected gtComboBox cbxPJLX;

        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }

        /// <summary>
        /// Maps to the XLXSBJD table in DBERP through the TableMap attribute, under the same UMID
        /// that Page_Load assigns. It adds no members, so its behaviour comes from EntityManager,
        /// and the page hands its instance to the base class as CurEntity.
        /// </summary>
        [TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
        public class XLBJD_ZDTJYS : EntityManager
        {

        }

        private XLBJD_ZDTJYS entity = new XLBJD_ZDTJYS();

        /// <summary>
        /// Every request sets the module identity and dialog size and turns off every master
        /// toolbar button before base.InitPage is called, so btnQR is the only way this dialog
        /// writes data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            this.CurMaster = Master;
            this.CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            base.InitPage();

            // Combo lists and their preselection from page parameters are built only on the first
            // request, so a postback does not reset the user's choice to the passed-in value.
            if (!Page.IsPostBack)
            {
                InitControl();
            }
        }

        private void InitControl()
        {
            // All three rows start hidden and at most one is shown, chosen by TJYS. Any other TJYS
            // value leaves the dialog with no editable field.
            this.rowSalesUnit.Visible = false;
            this.rowPaymentTerm.Visible = false;
            this.rowReceiptType.Visible = false;
            if (PageParam.GetRTrimString("TJYS").Equals("B"))
            {
                this.rowSalesUnit.Visible = true;
                // Lists every GS row by GS_SYDWID with GS_GSMC as text, then preselects the
                // quote's current SYDWID taken from the page parameters.
                TComboBox.SetComboBox("DBERP", this.cbxSYDWID, "select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID", false);
                this.cbxSYDWID.SelectedValue = this.PageParam.GetRTrimString("SYDWID");
            }
            else if (PageParam.GetRTrimString("TJYS").Equals("8"))
            {
                this.rowPaymentTerm.Visible = true;
                // Offers each non-blank payment term from XLXSBJDYZZ8 whose factor is set up for
                // BJD in XLXSTZYZ under the same JGBID and is linked to category BJFLID through
                // XLXSBJFLYZ; the term is both value and text. BJFLID is pasted into the SQL text,
                // so its single quotes are doubled to keep the literal intact, e.g. A'B is written
                // as 'A''B'.
                TComboBox.SetComboBox("DBERP", this.cbxFKQXNR, " select XLXSBJDYZZ8_FKQXNR as ID,XLXSBJDYZZ8_FKQXNR as NAME from XLXSBJDYZZ8 where XLXSBJDYZZ8_FKQXNR<>' '  and exists ( select 1 from XLXSTZYZ where XLXSBJDYZZ8_JGBID = XLXSTZYZ_JGBID and XLXSTZYZ_YZID = XLXSBJDYZZ8_YZID and XLXSTZYZ_MXBH ='BJD'  and exists ( select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = '" + this.PageParam.GetRTrimString("BJFLID").Replace("'", "''") + "' and XLXSBJFLYZ_YZID = XLXSTZYZ_YZID )) order by ID", true);
                this.cbxFKQXNR.SelectedValue = this.PageParam.GetRTrimString("FKQXNR");
            }
            else if (PageParam.GetRTrimString("TJYS").Equals("1"))
            {
                this.rowReceiptType.Visible = true;
                // Same filter as the payment-term branch but over XLXSBJDYZZ1. The left join to
                // SFPJ supplies the receipt type name, so a type with no SFPJ row still appears,
                // with a null name.
                TComboBox.SetComboBox("DBERP", this.cbxPJLX, " select XLXSBJDYZZ1_PJLX,SFPJ_PJMC from XLXSBJDYZZ1 left join SFPJ on SFPJ_PJLX=XLXSBJDYZZ1_PJLX where 1=1  and exists ( select 1 from XLXSTZYZ where XLXSBJDYZZ1_JGBID = XLXSTZYZ_JGBID and XLXSTZYZ_YZID = XLXSBJDYZZ1_YZID and XLXSTZYZ_MXBH ='BJD'  and exists ( select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = '" + this.PageParam.GetRTrimString("BJFLID").Replace("'", "''") + "' and XLXSBJFLYZ_YZID = XLXSTZYZ_YZID ))  order by XLXSBJDYZZ1_PJLX", true);
                this.cbxPJLX.SelectedValue = this.PageParam.GetRTrimString("PJLX");
            }
        }


        /// <summary>
        /// Copies the sales-unit factor values into the quote's XLXSBJDYZZ0 row. The query returns
        /// every factor set up for BJD with TJYS 'B' and linked to category sBJFLID, left-joined to
        /// its value for sSYDWID. A factor with no value row still comes back, and isnull turns its
        /// value into 0, so its column is reset rather than left holding an old value. The caller's
        /// SqlBuilder is cleared and reused for each statement, and all writes go through the
        /// caller's dberp, inside its open transaction.
        /// </summary>
        public static void updBJDYZZB(TDatabase dberp, SqlBuilder sql, string sSYDWID, string sBJFLID, string sBJDID)
        {
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID,isnull(XLXSBJDYZZB_YZZ,0) as YZZ from XLXSTZYZ");
            sql.Add(" left join XLXSBJDYZZB on XLXSBJDYZZB_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZB_YZID=XLXSTZYZ_YZID and XLXSBJDYZZB_SYDWID=:pSYDWID");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='B'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            sql.ParamByName("pSYDWID").Value = sSYDWID;
            sql.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(sql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String YZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                String YZZ = ds.Tables[0].Rows[i]["YZZ"].ToString().Trim();

                sql.Clear();
                // The factor id names the target column, with every "BJ" removed: YZID BJ05 and
                // value 1.5 give "update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ05=1.5". A column name
                // cannot be a bound parameter, and the value is also written into the text, so it
                // has to read as a numeric literal.
                sql.Add(String.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}={1} where XLXSBJDYZZ0_BJDID=:pBJDID", YZID.Replace("BJ", ""), YZZ));
                sql.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(sql);
            }
        }

        /// <summary>
        /// Same steps as updBJDYZZB for the payment-term factors (TJYS '8'), reading values from
        /// XLXSBJDYZZ8 for term sFKQXNR. Keep the three methods in step when changing the column
        /// naming or the defaulting to 0.
        /// </summary>
        public static void updBJDYZZ8(TDatabase dberp, SqlBuilder sql, string sFKQXNR, string sBJFLID, string sBJDID)
        {
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID,isnull(XLXSBJDYZZ8_YZZ,0) as YZZ from XLXSTZYZ");
            sql.Add(" left join XLXSBJDYZZ8 on XLXSBJDYZZ8_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ8_YZID=XLXSTZYZ_YZID and XLXSBJDYZZ8_FKQXNR=:pFKQXNR");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='8'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            sql.ParamByName("pFKQXNR").Value = sFKQXNR;
            sql.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(sql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String YZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                String YZZ = ds.Tables[0].Rows[i]["YZZ"].ToString().Trim();

                sql.Clear();
                sql.Add(String.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}={1} where XLXSBJDYZZ0_BJDID=:pBJDID", YZID.Replace("BJ", ""), YZZ));
                sql.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(sql);
            }
        }

        /// <summary>
        /// Same steps as updBJDYZZB for the receipt-type factors (TJYS '1'), reading values from
        /// XLXSBJDYZZ1 for receipt type sPJLX.
        /// </summary>
        public static void updBJDYZZ1(TDatabase dberp, SqlBuilder sql, string sPJLX, string sBJFLID, string sBJDID)
        {
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID,isnull(XLXSBJDYZZ1_YZZ,0) as YZZ from XLXSTZYZ");
            sql.Add(" left join XLXSBJDYZZ1 on XLXSBJDYZZ1_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ1_YZID=XLXSTZYZ_YZID and XLXSBJDYZZ1_PJLX=:pPJLX");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='1'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            sql.ParamByName("pPJLX").Value = sPJLX;
            sql.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(sql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String YZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                String YZZ = ds.Tables[0].Rows[i]["YZZ"].ToString().Trim();

                sql.Clear();
                sql.Add(String.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}={1} where XLXSBJDYZZ0_BJDID=:pBJDID", YZID.Replace("BJ", ""), YZZ));
                sql.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(sql);
            }            
        }


        /// <summary>
        /// Runs the header update for the active TJYS, then the factor-column update, then
        /// CalcAfterBJDYZZChange in one transaction on DBERP. The client script is built only after
        /// CommitTrans, so the opener is refreshed only for committed data.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            string Message = "";

            try
            {
                dberp.BeginTrans();
                if (PageParam.GetRTrimString("TJYS").Equals("B"))
                {
                    // Only the sales-unit branch rejects an empty choice. It rolls back the
                    // transaction it just opened and returns, so no recalculation runs. The other
                    // two branches write whatever is selected.
                    if (cbxSYDWID.SelectedValue.Trim().Equals(""))
                    {
                        dberp.RollbackTrans();
                        ShowMessage("销售单位--不允许为空！");
                        return;
                    }

                    sql.Clear();
                    sql.Add("update XLXSBJD set XLXSBJD_SYDWID=:pSYDWID where XLXSBJD_BJDID=:pBJDID");
                    sql.ParamByName("pSYDWID").Value = cbxSYDWID.SelectedValue.Trim();
                    sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                    dberp.ExecSQL(sql);
                    // The factor columns are filled after the header update, inside the same
                    // transaction, using the same trimmed combo value as lookup key.
                    updBJDYZZB(dberp, sql, cbxSYDWID.SelectedValue.Trim(), PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("BJDID"));
                }
                else if (PageParam.GetRTrimString("TJYS").Equals("8"))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJD set XLXSBJD_FKQXNR=:pFKQXNR where XLXSBJD_BJDID=:pBJDID");
                    sql.ParamByName("pFKQXNR").Value = cbxFKQXNR.SelectedValue.Trim();
                    sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                    dberp.ExecSQL(sql);
                    updBJDYZZ8(dberp, sql, cbxFKQXNR.SelectedValue.Trim(), PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("BJDID"));
                }
                else if (PageParam.GetRTrimString("TJYS").Equals("1"))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJD set XLXSBJD_PJLX=:pPJLX where XLXSBJD_BJDID=:pBJDID");
                    sql.ParamByName("pPJLX").Value = cbxPJLX.SelectedValue.Trim();
                    sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                    dberp.ExecSQL(sql);
                    updBJDYZZ1(dberp, sql, cbxPJLX.SelectedValue.Trim(), PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("BJDID"));
                }
                // Recalculates the quote from the refreshed factor columns, using options BJU002
                // and BJU003 and the current user. It fills Message by ref, which the catch block
                // puts before the exception text. This step also runs when TJYS matches none of
                // the three branches.
                XLBJDCalcUtils.CalcAfterBJDYZZChange(dberp, sql, PageParam.GetRTrimString("BJDID"), 1, "", false,false,false, "",DateTime.MinValue, base.GetOption("BJU002"), base.GetOption("BJU003"), tSession.UserId, tSession.UserName, ref Message);
                dberp.CommitTrans();


                // The script clicks the opener's button whose id arrives in the btnRefreshCLHQTZ
                // parameter, shows the done message and closes the dialog. The queued steps are
                // sent together by Execute.
                DialogOperationScript script = new DialogOperationScript(this);
                script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCLHQTZ"));
                script.ShowMessage("已重新完成报价计算！");
                script.CloseSelf();
                script.Execute();
            }
            catch (Exception ex)
            {
                // Message may already hold text from the calculation step. The rollback undoes
                // every update made since BeginTrans.
                ShowMessage(Message + " "+ ex.Message);
                dberp.RollbackTrans();
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Leaves without writing anything to the database.
            CloseWindow();
        }
    }
}

/*
 * Runs a small dialog that records bid-win feedback for a sales quote, either for ticked detail
 * lines or for the whole quote. Page_Load configures the page and, on the first request only,
 * InitControl copies the BJDID and BJDXHList page parameters into hidden fields, optionally
 * splitting the line list into detail and stored-split sequence lists, and fills the choice
 * controls. btnQR_Click later reads those hidden fields back and, in one transaction, runs MERGE
 * statements that set win status, quantity and amount on the split table and the quote detail
 * table, then updates the quote header through XLBJDUtils. After the commit it may write the
 * XLXSBJDMX_BJWS flag, then signals the opening window and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Info.WriteData;
using BraraRia.N_MODEL.Info.SQLBuilder;
using BraraRia.N_MODEL.Info.FieldValue;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Acl;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.Engine;
namespace BraraRia.CableSalesQuote
{
    public class CXBJD_PLBJFKInfo : SingleCardBase
    {
        protected Table QuoteTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel ProductPriceLabel;
        protected gtComboBox ScopeComboBox;
        protected gtLabel GtLabel1;
        protected gtComboBox WinStatusComboBox;
        protected gtCheckBox QuoteCompletedCheckBox;
        /// <summary>
        /// Holds the quote id from the BJDID page parameter. InitControl writes it once, and
        /// btnQR_Click reads it back on postback for every :pBJDID parameter and for UpdateBJWS.
        /// </summary>
        protected HiddenField txtBJDID;
        /// <summary>
        /// Comma list of quote detail sequence numbers. When PolicySurcharge is Y, InitControl
        /// rewrites it to bare detail numbers with the |-suffixes removed. An empty value means the
        /// whole quote.
        /// </summary>
        protected HiddenField txtBJDXHList;
        /// <summary>
        /// Stored-split sequence numbers, taken from entries whose part after | converts to a
        /// positive number. It is filled only when PolicySurcharge is Y.
        /// </summary>
        protected HiddenField txtCFXHList;
        /// <summary>
        /// Detail sequence numbers that own the entries in txtCFXHList, appended in the same loop
        /// step.
        /// </summary>
        protected HiddenField SplitLineIdList;
        protected HiddenField txtInfo;
        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load.
        /// </summary>
        QuoteFeedbackEntity entity = new QuoteFeedbackEntity();
        /// <summary>
        /// Casts base.Master to MasterSingleCard; the cast throws if the page runs under a master
        /// of another type.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        /// <summary>
        /// Assigns identity, size, entity and toolbar settings on every request, postbacks
        /// included, and only then calls base.InitPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860046;
            this.UMName = "线缆销售报价反馈";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 180;
            this.PageWidth = 420;
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            base.InitPage();
            // Controls are filled only on the first request. On postback the hidden fields and
            // combo selections come back from the form, and rerunning InitControl would reset
            // them, for example WinStatusComboBox back to Y.
            if (!this.IsPostBack)
            {
                InitControl();
            }
        }

        protected override void SetControlState()
        {
            base.SetControlState();
        }
        #region 事件
        /// <summary>
        /// Copies the page parameters into hidden fields, reshapes the line list when the
        /// PolicySurcharge config is Y, and sets up the scope, win-status and checkbox controls.
        /// </summary>
        private void InitControl()
        {
            txtBJDID.Value = PageParam.GetRTrimString("BJDID");
            txtBJDXHList.Value = PageParam.GetRTrimString("BJDXHList");
            {
                // Each BJDXHList entry has the form detail|split. For "3|0,5|2,7" the loop gives
                // txtBJDXHList "3,5,7", txtCFXHList "2" and SplitLineIdList "5". Entry 3|0 adds
                // only 3, because 0 is not positive. Entry 5|2 adds 5 to the two detail lists and
                // 2 to the split list. Entry 7 has no | part.
                if (XLBJDUtils.GetQuotationConfig(this.UMID).PolicySurcharge.Trim().Equals("Y"))
                {
                    //1、BJDXHList格式：报价单明细序号|报价明细产品存放序号,
                    //2、txtBJDXHList格式：报价单明细序号|,txtCFXHList格式：报价明细产品存放序号,SplitLineIdList格式：组成产品序号,
                    string[] sBJCPMXXH = txtBJDXHList.Value.Split(',');
                    string sBJCPMXXHList_new = "";
                    string sCFXHList_new = "";
                    string sCFMXXHList_new = "";
                    for (int i = 0; i < sBJCPMXXH.Length; i++)
                    {
                        sBJCPMXXHList_new = sBJCPMXXHList_new + sBJCPMXXH[i].Trim().Split('|')[0].Trim() + ",";
                        if (sBJCPMXXH[i].Trim().Split('|').Length > 1)
                        {
                            // A split part that converts to 0 or less, with 0 passed as the
                            // fallback, leaves the line out of both split lists.
                            if (CMISproConvert.StrToInt(sBJCPMXXH[i].Trim().Split('|')[1], 0) > 0)
                            {
                                sCFXHList_new = sCFXHList_new + sBJCPMXXH[i].Trim().Split('|')[1].Trim() + ",";
                                sCFMXXHList_new = sCFMXXHList_new + sBJCPMXXH[i].Trim().Split('|')[0].Trim() + ",";
                            }
                        }
                    }
                    // Drops the trailing comma. An empty BJDXHList splits into one empty entry,
                    // which produces "," and trims back to empty, so whole-quote mode survives the
                    // rewrite.
                    sBJCPMXXHList_new = sBJCPMXXHList_new.TrimEnd(',');
                    sCFXHList_new = sCFXHList_new.TrimEnd(',');
                    sCFMXXHList_new = sCFMXXHList_new.TrimEnd(',');
                    txtBJDXHList.Value = sBJCPMXXHList_new;
                    txtCFXHList.Value = sCFXHList_new;
                    SplitLineIdList.Value = sCFMXXHList_new;
                }
            }
            //选中行
            ScopeComboBox.ClearItems();
            ScopeComboBox.Items.Add(new ListItem("勾选记录", "C"));
            ScopeComboBox.Items.Add(new ListItem("整单记录", "A"));
            // Scope only shows the mode: C when lines were passed, A for the whole quote. The
            // combo is disabled, and btnQR_Click decides the mode from txtBJDXHList, not from this
            // combo.
            if(!txtBJDXHList.Value.Trim().Equals(""))
                ScopeComboBox.SelectedValue="C";
            else
                ScopeComboBox.SelectedValue="A";
            ScopeComboBox.Enabled = false;
            
            //是否中标
            WinStatusComboBox.ClearItems();
            WinStatusComboBox.Items.Add(new ListItem("全部中标", "Y"));
            WinStatusComboBox.Items.Add(new ListItem("部分中标", "P"));
            WinStatusComboBox.Items.Add(new ListItem("未中标", "N"));
            WinStatusComboBox.Items.Add(new ListItem("废标", "F"));
            WinStatusComboBox.Items.Add(new ListItem("弃标", "Q"));
            // Defaults to Y. Later, Y and P price the won quantity, while N, F and Q write zero
            // quantity and zero amount.
            WinStatusComboBox.SelectedValue = "Y";

            // The checkbox starts hidden and is shown only when ThreeVersionPaymentFlag is not Y.
            // Its Visible state later decides whether btnQR_Click calls UpdateBJWS.
            QuoteCompletedCheckBox.Visible = false;
            bool bxBJWS = false;
            BidFormConfig mXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(this.UMID);
            if (mXLXSBJPZXX.ThreeVersionPaymentFlag == "Y")
            {
                bxBJWS = true;
            }
            if (!bxBJWS)
            {
                //是否标记网上--begin
                QuoteCompletedCheckBox.Visible = true;
                {
                    string sBJWS1 = string.Empty;
                    TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder SQL = new SqlBuilder(DBERP);
                    SQL.Clear();
                    // Reads the first detail row of the quote with its header left-joined in. When
                    // the quote has no detail rows nothing is read, and the checkbox keeps its
                    // current state.
                    SQL.Add(@"select top 1 XLXSBJDMX_BJWS,XLXSBJD_JZBJHS from XLXSBJDMX left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID where XLXSBJDMX_BJDID=:pBJDID ");
                    SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                    DataSet DSC = DBERP.OpenDataSet(SQL);
                    if (DSC.Tables[0].Rows.Count > 0)
                    {
                        sBJWS1 = DSC.Tables[0].Rows[0][0].ToString().Trim();
                        // Checked unless the header's XLXSBJD_JZBJHS is Y. A null value from a
                        // missing header row turns into an empty string and also leaves the box
                        // checked.
                        QuoteCompletedCheckBox.Checked = !DSC.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                    }
                }
                //是否标记网上--end
            }
        }

        /// <summary>
        /// Writes Y or N, taken from the checkbox, into XLXSBJDMX_BJWS of every detail row of the
        /// quote, not only the selected lines.
        /// </summary>
        private void UpdateBJWS(TDatabase dberp, string sBJDID)
        {
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("update XLXSBJDMX set XLXSBJDMX_BJWS=:pBJWS "
                + " where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.ParamByName("pBJWS").Value = QuoteCompletedCheckBox.Checked ? "Y" : "N";
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// Keeps only the parts that parse as numbers and rewrites them in canonical form before
        /// they are pasted into IN (...). For example, " 4, x,3.0000" becomes "4,3.0000". If nothing
        /// parses, the result is empty and the SQL would read "in ()".
        /// </summary>
        private string SafeIdList(string value)
        {
            List<string> ids = new List<string>();
            foreach (string part in value.Split(','))
            {
                decimal id;
                // The invariant culture fixes '.' as the decimal point whatever the server
                // culture. Commas cannot reach TryParse, because the value was already split on
                // them.
                if (decimal.TryParse(part.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out id))
                    ids.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids);
        }

        /// <summary>
        /// Saves the feedback. All MERGE statements and the header update run in one DBERP
        /// transaction. On any exception the message is shown, the transaction is rolled back and
        /// the method returns with the dialog open. Only after a commit does it touch BJWS and
        /// close the dialog.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // Guards an empty selection; every item added in InitControl carries a non-empty
            // value.
            if (WinStatusComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("中标--不允许为空！");
                return;
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            // One SqlBuilder is reused for every statement. Each statement starts with Clear and
            // sets its own parameters before ExecSQL.
            SqlBuilder SQL = new SqlBuilder(dberp);
            try
            {
                dberp.BeginTrans();
            
                // There are three paths: PolicySurcharge Y with split entries selected,
                // PolicySurcharge Y without them, and plain quotes that only update the detail
                // table.
                if (XLBJDUtils.GetQuotationConfig(this.UMID).PolicySurcharge.Trim().Equals("Y"))
                {
                    //更新拆分表
                    if (!txtCFXHList.Value.Trim().Equals(""))
                    {
                            SQL.Clear();
                            SQL.Add(" merge into XLXSBJFKCFMX tar  ");
                            SQL.Add(" using( select ");
                            // Won in full (Y) or in part (P) takes the split quantity as the won
                            // quantity and price times quantity as the won amount. For example,
                            // CPBJ 12.5 and CFSL 4 give ZBSL 4 and ZBJE roundfix(50, 2). Any other
                            // status writes 0.
                            if (WinStatusComboBox.SelectedValue.Trim().Equals("Y") || WinStatusComboBox.SelectedValue.Trim().Equals("P"))
                                SQL.Add(" XLXSBJFKCFMX_CFSL as ZBSL,roundfix(XLXSBJDMX_CPBJ*XLXSBJFKCFMX_CFSL,2) as ZBJE ,");
                            else
                                SQL.Add(" 0 as ZBSL,0 as ZBJE ,");
                            SQL.Add(" XLXSBJFKCFMX_BJDXH ,XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_CFSL,XLXSBJFKCFMX_CFXH ");
                            SQL.Add(" from XLXSBJDMX LEFT JOIN XLXSBJFKCFMX ON XLXSBJFKCFMX_BJDID=XLXSBJDMX_BJDID AND " +
                                " XLXSBJFKCFMX_BJDXH=XLXSBJDMX_XH  where XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtCFXHList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJFKCFMX_CFXH in (" + SafeIdList(txtCFXHList.Value) + ") ");
                            SQL.Add(" ) sor ");
                            // Matches on quote, detail and split sequence, and repeats the quote
                            // id and split filter on the target side. There is no WHEN NOT
                            // MATCHED, so rows that do not match are left untouched.
                            SQL.Add(" on (tar.XLXSBJFKCFMX_BJDID = sor.XLXSBJFKCFMX_BJDID and tar.XLXSBJFKCFMX_BJDXH = sor.XLXSBJFKCFMX_BJDXH AND tar.XLXSBJFKCFMX_CFXH = sor.XLXSBJFKCFMX_CFXH ");
                            SQL.Add(" and  tar.XLXSBJFKCFMX_BJDID = :pBJDID ");
                            if (!txtCFXHList.Value.Trim().Equals(""))
                                SQL.Add(" and tar.XLXSBJFKCFMX_CFXH in (" + SafeIdList(txtCFXHList.Value) + ") ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(" tar.XLXSBJFKCFMX_ZBZT=:pZB, ");
                            SQL.Add(" tar.XLXSBJFKCFMX_ZBSL = sor.ZBSL ,");
                            SQL.Add(" tar.XLXSBJFKCFMX_ZBJE = sor.ZBJE ,");
                            SQL.Add(" tar.XLXSBJFKCFMX_WHR=:XLXSBJFKCFMX_WHR, ");
                            SQL.Add(" tar.XLXSBJFKCFMX_WHRID=:XLXSBJFKCFMX_WHRID, ");
                            SQL.Add(" tar.XLXSBJFKCFMX_WHSJ=:XLXSBJFKCFMX_WHSJ ");

                            SQL.ParamByName("pZB").Value = WinStatusComboBox.SelectedValue.Trim();
                            // Maintainer name and id come from the session; the time comes from
                            // the web server clock.
                            SQL.ParamByName("XLXSBJFKCFMX_WHR").Value = this.tSession.UserName;
                            SQL.ParamByName("XLXSBJFKCFMX_WHRID").Value = this.tSession.UserId;
                            SQL.ParamByName("XLXSBJFKCFMX_WHSJ").Value = DateTime.Now;
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Value;
                            dberp.ExecSQL(SQL);

                            //更新报价单明细表
                            //更新报价单明细表——存放序号是组成产品
                            SQL.Clear();
                            SQL.Add("MERGE INTO XLXSBJDMX tar");
                            SQL.Add(" using(  ");
                            SQL.Add(" SELECT XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_BJDXH,SUM(XLXSBJFKCFMX_ZBSL) AS ZBSL,SUM(XLXSBJFKCFMX_ZBJE) AS ZBJE ");
                            SQL.Add(" FROM XLXSBJFKCFMX ");
                            SQL.Add(" where XLXSBJFKCFMX_BJDID=:pBJDID ");
                            if (!SplitLineIdList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJFKCFMX_BJDXH in (" + SafeIdList(SplitLineIdList.Value) + ") ");
                            else
                                SQL.Add(" and 1<>1 ");
                            SQL.Add(" GROUP BY XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_BJDXH ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (tar.XLXSBJDMX_BJDID = sor.XLXSBJFKCFMX_BJDID and tar.XLXSBJDMX_XH = sor.XLXSBJFKCFMX_BJDXH ");
                            SQL.Add(" and  tar.XLXSBJDMX_BJDID = :pBJDID ");
                            if (!SplitLineIdList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJDMX_XH in (" + SafeIdList(SplitLineIdList.Value) + ") ");
                            else
                                SQL.Add(" and 1<>1 ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(" tar.XLXSBJDMX_ZB=:pZB, ");
                            SQL.Add(" tar.XLXSBJDMX_ZBSL = sor.ZBSL ,");
                            SQL.Add(" tar.XLXSBJDMX_ZBJE = sor.ZBJE, ");
                            SQL.Add(" tar.XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                            SQL.Add(" tar.XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                            SQL.Add(" tar.XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");

                            SQL.ParamByName("pZB").Value = WinStatusComboBox.SelectedValue.Trim();
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Value;
                            SQL.ParamByName("XLXSBJDMX_WHR").Value = this.tSession.UserName;
                            SQL.ParamByName("XLXSBJDMX_WHRID").Value = this.tSession.UserId;
                            SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                            dberp.ExecSQL(SQL);

                            //更新报价单明细表——存放序号是空是成品
                            SQL.Clear();
                            SQL.Add(" merge into XLXSBJDMX tar  ");
                            SQL.Add(" using( select ");
                            if (WinStatusComboBox.SelectedValue.Trim().Equals("Y") || WinStatusComboBox.SelectedValue.Trim().Equals("P"))
                                SQL.Add(" XLXSBJDMX_BJSL as ZBSL,roundfix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2) as ZBJE ,");
                            else
                                SQL.Add(" 0 as ZBSL,0 as ZBJE ,");
                            SQL.Add(" XLXSBJDMX_XH ,XLXSBJDMX_BJDID ");
                            SQL.Add(" from XLXSBJDMX  where XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtBJDXHList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJDMX_XH in (" + SafeIdList(txtBJDXHList.Value) + ") ");
                            if (!SplitLineIdList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJDMX_XH not in (" + SafeIdList(SplitLineIdList.Value) + ") ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH and tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID ");
                            SQL.Add(" and  tar.XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtBJDXHList.Value.Trim().Equals(""))
                                SQL.Add(" and tar.XLXSBJDMX_XH in (" + SafeIdList(txtBJDXHList.Value) + ") ");
                            if (!SplitLineIdList.Value.Trim().Equals(""))
                                SQL.Add(" and tar.XLXSBJDMX_XH not in (" + SafeIdList(SplitLineIdList.Value) + ") ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(" tar.XLXSBJDMX_ZB=:pZB, ");
                            SQL.Add(" tar.XLXSBJDMX_ZBSL = sor.ZBSL ,");
                            SQL.Add(" tar.XLXSBJDMX_ZBJE = sor.ZBJE ,");
                            SQL.Add(" tar.XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                            SQL.Add(" tar.XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                            SQL.Add(" tar.XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");

                            SQL.ParamByName("pZB").Value = WinStatusComboBox.SelectedValue.Trim();
                            SQL.ParamByName("XLXSBJDMX_WHR").Value = this.tSession.UserName;
                            SQL.ParamByName("XLXSBJDMX_WHRID").Value = this.tSession.UserId;
                            SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Value;
                            dberp.ExecSQL(SQL);
                    }
                    else
                    {
                        //更新拆分表
                            SQL.Clear();
                            SQL.Add(" merge into XLXSBJFKCFMX tar  ");
                            SQL.Add(" using( select XLXSBJFKCFMX_CFXH,");
                            if (WinStatusComboBox.SelectedValue.Trim().Equals("Y") || WinStatusComboBox.SelectedValue.Trim().Equals("P"))
                                SQL.Add(" XLXSBJFKCFMX_CFSL as ZBSL,roundfix(XLXSBJDMX_CPBJ*XLXSBJFKCFMX_CFSL,2) as ZBJE ,");
                            else
                                SQL.Add(" 0 as ZBSL,0 as ZBJE ,");
                            SQL.Add(" XLXSBJDMX_XH ,XLXSBJDMX_BJDID ");
                            // The left join gives detail lines without split rows a null
                            // XLXSBJFKCFMX_CFXH. Under SQL null comparison such a source row
                            // matches no target row and changes nothing.
                            SQL.Add(" from XLXSBJDMX LEFT JOIN XLXSBJFKCFMX ON XLXSBJFKCFMX_BJDID=XLXSBJDMX_BJDID AND " +
                                " XLXSBJFKCFMX_BJDXH=XLXSBJDMX_XH  where XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtBJDXHList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJDMX_XH in (" + SafeIdList(txtBJDXHList.Value) + ") ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (tar.XLXSBJFKCFMX_CFXH = sor.XLXSBJFKCFMX_CFXH and tar.XLXSBJFKCFMX_BJDID = sor.XLXSBJDMX_BJDID AND tar.XLXSBJFKCFMX_BJDXH=sor.XLXSBJDMX_XH ");
                            SQL.Add(" and  tar.XLXSBJFKCFMX_BJDID = :pBJDID ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(" tar.XLXSBJFKCFMX_ZBZT=:pZB, ");
                            SQL.Add(" tar.XLXSBJFKCFMX_ZBSL = sor.ZBSL ,");
                            SQL.Add(" tar.XLXSBJFKCFMX_ZBJE = sor.ZBJE ,");
                            SQL.Add(" tar.XLXSBJFKCFMX_WHR=:XLXSBJFKCFMX_WHR, ");
                            SQL.Add(" tar.XLXSBJFKCFMX_WHRID=:XLXSBJFKCFMX_WHRID, ");
                            SQL.Add(" tar.XLXSBJFKCFMX_WHSJ=:XLXSBJFKCFMX_WHSJ ");

                            SQL.ParamByName("pZB").Value = WinStatusComboBox.SelectedValue.Trim();
                            SQL.ParamByName("XLXSBJFKCFMX_WHR").Value = this.tSession.UserName;
                            SQL.ParamByName("XLXSBJFKCFMX_WHRID").Value = this.tSession.UserId;
                            SQL.ParamByName("XLXSBJFKCFMX_WHSJ").Value = DateTime.Now;
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Value;
                            dberp.ExecSQL(SQL);

                            //更新报价单明细表
                            SQL.Clear();
                            SQL.Add(" merge into XLXSBJDMX tar  ");
                            SQL.Add(" using( select ");
                            if (WinStatusComboBox.SelectedValue.Trim().Equals("Y") || WinStatusComboBox.SelectedValue.Trim().Equals("P"))
                                SQL.Add(" XLXSBJDMX_BJSL as ZBSL,roundfix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2) as ZBJE ,");
                            else
                                SQL.Add(" 0 as ZBSL,0 as ZBJE ,");
                            SQL.Add(" XLXSBJDMX_XH ,XLXSBJDMX_BJDID ");
                            SQL.Add(" from XLXSBJDMX  where XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtBJDXHList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJDMX_XH in (" + SafeIdList(txtBJDXHList.Value) + ") ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH and tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID ");
                            SQL.Add(" and  tar.XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtBJDXHList.Value.Trim().Equals(""))
                                SQL.Add(" and tar.XLXSBJDMX_XH in (" + SafeIdList(txtBJDXHList.Value) + ") ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(" tar.XLXSBJDMX_ZB=:pZB, ");
                            SQL.Add(" tar.XLXSBJDMX_ZBSL = sor.ZBSL ,");
                            SQL.Add(" tar.XLXSBJDMX_ZBJE = sor.ZBJE ,");
                            SQL.Add(" tar.XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                            SQL.Add(" tar.XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                            SQL.Add(" tar.XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");

                            SQL.ParamByName("pZB").Value = WinStatusComboBox.SelectedValue.Trim();
                            SQL.ParamByName("XLXSBJDMX_WHR").Value = this.tSession.UserName;
                            SQL.ParamByName("XLXSBJDMX_WHRID").Value = this.tSession.UserId;
                            SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Value;
                            dberp.ExecSQL(SQL);
                    }
                }
                else
                {
                    //更新报价单明细表
                            SQL.Clear();
                            SQL.Add(" merge into XLXSBJDMX tar  ");
                            SQL.Add(" using( select ");
                            if (WinStatusComboBox.SelectedValue.Trim().Equals("Y") || WinStatusComboBox.SelectedValue.Trim().Equals("P"))
                                SQL.Add(" XLXSBJDMX_BJSL as ZBSL,roundfix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2) as ZBJE ,");
                            else
                                SQL.Add(" 0 as ZBSL,0 as ZBJE ,");
                            SQL.Add(" XLXSBJDMX_XH ,XLXSBJDMX_BJDID ");
                            SQL.Add(" from XLXSBJDMX  where XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtBJDXHList.Value.Trim().Equals(""))
                                SQL.Add(" and XLXSBJDMX_XH in (" + SafeIdList(txtBJDXHList.Value) + ") ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH and tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID ");
                            SQL.Add(" and  tar.XLXSBJDMX_BJDID = :pBJDID ");
                            if (!txtBJDXHList.Value.Trim().Equals(""))
                                SQL.Add(" and tar.XLXSBJDMX_XH in (" + SafeIdList(txtBJDXHList.Value) + ") ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(" tar.XLXSBJDMX_ZB=:pZB, ");
                            SQL.Add(" tar.XLXSBJDMX_ZBSL = sor.ZBSL ,");
                            SQL.Add(" tar.XLXSBJDMX_ZBJE = sor.ZBJE ,");
                            SQL.Add(" tar.XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                            SQL.Add(" tar.XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                            SQL.Add(" tar.XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");

                            SQL.ParamByName("pZB").Value = WinStatusComboBox.SelectedValue.Trim();
                            SQL.ParamByName("XLXSBJDMX_WHR").Value = this.tSession.UserName;
                            SQL.ParamByName("XLXSBJDMX_WHRID").Value = this.tSession.UserId;
                            SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                            SQL.ParamByName("pBJDID").Value = txtBJDID.Value;
                            dberp.ExecSQL(SQL);
                }
                //更新父表
                XLBJDUtils.UpdateQuoteSummaryStatus(dberp, txtBJDID.Value);

                dberp.CommitTrans();
            }
            catch(Exception e1)
            {
                ShowMessage(e1.Message);
                dberp.RollbackTrans();
                return;
            }
            //是否标记网上--begin
            {
                // Runs only after a successful commit and outside the transaction. An exception
                // here is not handled by the catch above.
                if (QuoteCompletedCheckBox.Visible)
                {
                    UpdateBJWS(dberp, txtBJDID.Value);
                }
            }

            //关闭子窗口
            DialogOperationScript jScript = new DialogOperationScript(this);
            // Whole-quote mode writes Y into the owner control whose id comes from the NeedQRCID
            // parameter. Line mode instead clicks the owner button named by the RefreshCtrlID
            // parameter.
            if (txtBJDXHList.Value.Trim().Equals(""))
            {                
                    jScript.SetOwnerControlValue(PageParam.GetRTrimString("NeedQRCID"), "Y");                
            }
            else
            {

                    jScript.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            }

            // CloseSelf and Execute come after the owner action has been added to the script.
            jScript.CloseSelf();
            jScript.Execute();
        }

        /// <summary>
        /// Closes without saving. In whole-quote mode it first writes N into the owner control
        /// named by NeedQRCID, so that control holds N after a cancel and Y after a confirm.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            DialogOperationScript jScript = new DialogOperationScript(this);

            if (txtBJDXHList.Value.Trim().Equals(""))
            {                
                    jScript.SetOwnerControlValue(PageParam.GetRTrimString("NeedQRCID"), "N");                
            }
            //仅仅关闭，不处理父页面
            jScript.CloseSelf();
            jScript.Execute();
        }
        #endregion
    }
}

/*
 * A small dialog copies one adjustment factor's value rows between the quote factor table
 * XLXSBJDYZZA and a price-list factor table, inside a single transaction. Page_Load keeps the
 * opener's parameters in hidden fields and fills the target-factor list; btnQD_Click reads those
 * hidden fields later. The LY parameter sets the direction. "JGB" copies from XLXSJGBYZZ8 or
 * XLXSJGBYZZ1 into XLXSBJDYZZA and then rebuilds the spec adjustment data through XLBJDUtils. Any
 * other value copies from XLXSBJDYZZA into XLXSJGBYZZ1. The copy happens only after a Yes/No
 * confirmation, which btnQD_Click drives over repeated calls.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Common;
namespace BraraRia.CableSalesQuote
{
    public class FactorSelectCard : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxYZID;
        protected gtLabel lblTB;
        /// <summary>
        /// These hidden fields are filled only on the first request, so on a postback they are the
        /// only source of the opener's list ID, factor ID, factor name and direction.
        /// </summary>
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        protected HiddenField txtYZMC;
        protected HiddenField txtLY;
        private TZYZJJ_YZXZEntity entity = new TZYZJJ_YZXZEntity();
        /// <summary>
        /// Hides the base Master with a typed view; the explicit cast throws if the page runs under
        /// a master of another type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860017;
            UMName = "因子选择";
            CurMaster = Master;
            CurEntity = entity;
          
            this.PageHeight = 180;
            this.PageWidth = 420;

            // Every standard toolbar action is turned off on each request, so the page's own
            // confirm (btnQD) and cancel (btnQX) buttons are its only actions.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            InitPage();
            // Page parameters are read and the list is filled only once; postbacks keep the hidden
            // field values and the list items.
            if (!IsPostBack)
            {
                //区域价格表配置明细表明细ID
                txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                txtYZID.Value = PageParam.GetRTrimString("TJYZID");
                txtYZMC.Value = PageParam.GetRTrimString("TJYZMC");
                txtLY.Value = PageParam.GetRTrimString("LY");
                // LY decides the direction: "JGB" means the dialog was opened from a price list
                // and writes to the quote table.
                if (txtLY.Value.Equals("JGB"))
                {
                    lblTB.Text = "同步调价表数据至报价单因子调价表";
                }
                else
                {
                    lblTB.Text = "同步调价表数据至价格表因子调价表";
                }

                // Holds the source factor's default target factor, or stays empty when none is
                // set.
                string mrtbyz = "";
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder ssql = new SqlBuilder(db);
                ssql.Clear();
                // isnull turns a null into a space, so the filter drops both null and blank
                // defaults, and distinct collapses repeats.
                ssql.Add(" select distinct XLXSTZYZ_MRTBYZ from XLXSTZYZ where isnull(XLXSTZYZ_MRTBYZ,' ') <> ' ' and XLXSTZYZ_YZID = :pYZID ");
                ssql.ParamByName("pYZID").Value = txtYZID.Value;

                DataSet DsResult = db.OpenDataSet(ssql);
                // A default is taken only when exactly one distinct value exists; for example,
                // rows holding "A01" and "A02" give two rows, and nothing is preselected.
                if (DsResult.Tables[0].Rows.Count == 1)
                {
                    mrtbyz = DsResult.Tables[0].Rows[0]["XLXSTZYZ_MRTBYZ"].ToString().Trim();
                }

                ssql.Clear();
                ssql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                ssql.Add("  from XLXSTZYZ");

                // The choices are the factors of the table this dialog writes to: 'BJD'/'A' rows
                // for the quote direction, and 'JZJ'/'1' rows for the price-list direction. The
                // same filters are used again in btnQD_Click.
                if (txtLY.Value.Equals("JGB"))
                {
                    ssql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='A' ");
                }
                else
                    ssql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");

                ssql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                ssql.ParamByName("pJGBID").Value = txtJGBID.Value;
                DsResult = db.OpenDataSet(ssql);
                // Each item shows the factor name and carries the factor ID as its value.
                cbxYZID.ClearItems();
                for (int i = 0; i < DsResult.Tables[0].Rows.Count; i++)
                {
                    cbxYZID.Items.Add(new ListItem(DsResult.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim(), DsResult.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                // Preselects the single default found above; if there is none, the list keeps its
                // own first selection.
                if (!mrtbyz.Equals("")) cbxYZID.SelectedValue = mrtbyz;
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // A blank selection stops before any confirmation or database work.
            if (cbxYZID.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("请选择调价因子！");
                return;
            }
            // The prompt names the source factor from the hidden name field and the target from
            // the selected list text, worded for the current direction.
            string sMsg = "";
            //确认
            if (txtLY.Value.Equals("JGB"))
            {
                sMsg = "将同步【" + txtYZMC.Value.Trim() + "】价格表因子调价表数据至【" + cbxYZID.SelectedItem.Text.Trim() + "】报价单因子调价表，是否确认？";
            }
            else
            {
                sMsg = "将同步【" + txtYZMC.Value.Trim() + "】报价单因子调价表数据至【" + cbxYZID.SelectedItem.Text.Trim() + "】价格表因子调价表，是否确认？";
            }
            // Confirmation takes several calls: an empty answer shows the question and returns,
            // "N" clears and stops, and "Y" clears and goes on. Because the answer is cleared, the
            // next click asks again.
            Confirm.Register("IsQD", sMsg);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder ssql = new SqlBuilder(db);
                try
                {
                    // The target lookup, the delete, the insert and, in the JGB direction, the
                    // spec rebuild all run in this one transaction.
                    db.BeginTrans();

                    if (txtLY.Value.Equals("JGB"))
                    {
                        // The target list ID is taken from the first XLXSTZYZ row of the chosen
                        // factor; if no row matches, it stays "" and the delete and insert use
                        // that empty ID.
                        string sJGBID = "";
                        ssql.Clear();
                        ssql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS = 'A' and  XLXSTZYZ_YZID = :pYZID ");
                        ssql.ParamByName("pYZID").Value = cbxYZID.SelectedValue.Trim();

                        DataSet DsResult = db.OpenDataSet(ssql);
                        if (DsResult.Tables[0].Rows.Count > 0)
                        {
                            sJGBID = DsResult.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        }

                        // Existing target rows for this list and factor are removed first, so a
                        // repeated sync replaces the rows instead of adding duplicates.
                        ssql.Clear();
                        ssql.Add(" delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID = :pYZID ");
                        ssql.ParamByName("pJGBID").Value = sJGBID;
                        ssql.ParamByName("pYZID").Value = cbxYZID.SelectedValue.Trim();
                        db.ExecSQL(ssql);

                        ssql.Clear();
                        ssql.Add(" insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                        // Key columns and YZZ values are copied from the source factor's rows; the
                        // target list ID, factor ID, maintainer and time come from parameters.
                        // The source is the table of the list that opened the dialog: rule 8 (TJYS "8") or rule 1.
                        string sYZZ = PageParam.GetRTrimString("TJYS").Equals("8") ? "XLXSJGBYZZ8" : "XLXSJGBYZZ1";
                        // Only the table name is spliced in with string.Format, and it is one of
                        // the two literals above; every value is bound as a parameter. For
                        // example, TJYS "8" gives XLXSJGBYZZ8_XLXHID.
                        ssql.Add(string.Format(" select :XLXSBJDYZZA_JGBID,{0}_XLXHID,{0}_XLGGID,{0}_DYDJID,{0}_XLBZID,:XLXSBJDYZZA_YZID,{0}_YZZ,:XLXSBJDYZZA_WHR,:XLXSBJDYZZA_WHRID,:XLXSBJDYZZA_WHSJ from {0} ", sYZZ));
                        // Source rows are those of the opener's list and factor; the parameter
                        // names keep the XLXSJGBYZZ1 prefix even when reading XLXSJGBYZZ8.
                        ssql.Add(string.Format(" where {0}_JGBID = :XLXSJGBYZZ1_JGBID and {0}_YZID = :XLXSJGBYZZ1_YZID ", sYZZ));
                        ssql.ParamByName("XLXSBJDYZZA_JGBID").Value = sJGBID;
                        ssql.ParamByName("XLXSBJDYZZA_YZID").Value = cbxYZID.SelectedValue.Trim();
                        ssql.ParamByName("XLXSJGBYZZ1_JGBID").Value = txtJGBID.Value.Trim();
                        ssql.ParamByName("XLXSJGBYZZ1_YZID").Value = txtYZID.Value.Trim();
                        ssql.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
                        ssql.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
                        ssql.ParamByName("XLXSBJDYZZA_WHSJ").Value = DateTime.Now;
                        db.ExecSQL(ssql);

                        //因子调价完成后，根据产品表的状态 重组线缆规格调价表
                        if (sYZZ.Equals("XLXSJGBYZZ8")) XLBJDUtils.SyncSpecHistoryByGroupYzz8(db, tSession);
                        else XLBJDUtils.SyncSpecHistoryAll(db, tSession);

                    }
                    else
                    {
                        // Reverse direction: the target list is the chosen factor's 'JZJ'/'1' row,
                        // and the source is the opener's XLXSBJDYZZA rows.
                        string sJGBID = "";
                        ssql.Clear();
                        ssql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS = '1' and  XLXSTZYZ_YZID = :pYZID ");
                        ssql.ParamByName("pYZID").Value = cbxYZID.SelectedValue.Trim();

                        DataSet DsResult = db.OpenDataSet(ssql);
                        if (DsResult.Tables[0].Rows.Count > 0)
                        {
                            sJGBID = DsResult.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        }

                        ssql.Clear();
                        // Clears the target price-list rows for this list and factor before the
                        // copy below.
                        ssql.Add(" delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID = :pYZID ");
                        ssql.ParamByName("pJGBID").Value = sJGBID;
                        ssql.ParamByName("pYZID").Value = cbxYZID.SelectedValue.Trim();
                        db.ExecSQL(ssql);

                        ssql.Clear();
                        ssql.Add(" insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                        // Copies the model, spec, voltage, standard and YZZ values; the target
                        // IDs, the current user and the current time are stamped as parameters.
                        ssql.Add(" select :XLXSJGBYZZ1_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,:XLXSJGBYZZ1_YZID,XLXSBJDYZZA_YZZ,:XLXSJGBYZZ1_WHR,:XLXSJGBYZZ1_WHRID,:XLXSJGBYZZ1_WHSJ from XLXSBJDYZZA ");
                        ssql.Add(" where XLXSBJDYZZA_JGBID = :XLXSBJDYZZA_JGBID and XLXSBJDYZZA_YZID = :XLXSBJDYZZA_YZID ");
                        ssql.ParamByName("XLXSJGBYZZ1_JGBID").Value = sJGBID;
                        ssql.ParamByName("XLXSJGBYZZ1_YZID").Value = cbxYZID.SelectedValue.Trim();
                        ssql.ParamByName("XLXSBJDYZZA_JGBID").Value = txtJGBID.Value.Trim();
                        ssql.ParamByName("XLXSBJDYZZA_YZID").Value = txtYZID.Value.Trim();
                        ssql.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                        ssql.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                        ssql.ParamByName("XLXSJGBYZZ1_WHSJ").Value = DateTime.Now;
                        db.ExecSQL(ssql);

                    }

                    // The window closes only after a commit; on any exception the error is shown,
                    // the work is rolled back and the dialog stays open.
                    db.CommitTrans();

                    this.ShowMessage("同步成功！");
                    CloseWindow();

                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                    db.RollbackTrans();
                }
            }

        }

        /// <summary>
        /// Closes without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

/*
 * A dialog card that copies the XLXSJGBYZZ5 factor rows of one model, within one price table, onto
 * one or more other models. The price table ID and the factor list arrive as page parameters and
 * are stored in hidden fields when a new record starts. The source-model combo lists the models
 * that already have rows for that table. btnOK validates the input and asks for confirmation
 * through a round trip. It then, in one transaction, deletes each target model's rows and inserts
 * copies of the source model's rows, stamped with the current user and time. btnQX only closes the
 * dialog.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ5_AXHKCInfo : SingleCardBase
    {
        protected Table Table1;
        protected gtToolButton btnOK;
        protected gtToolButton btnQX;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel2;
        protected gtTextBox txtXLXHID;
        protected HiddenField txtTJYZID;
        protected HiddenField txtJGBID;

        #region Properties

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        #endregion

        /// <summary>
        /// Card entity that is handed to the framework as CurEntity.
        /// </summary>
        TZYZJJ5_AXHKC entity = new TZYZJJ5_AXHKC();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860058;
            UMName = "按型号电压主芯截面范围总芯数范围调表价";
            CurMaster = Master;
            CurEntity = entity;
            // Dialog size given to the framework: a height of 400 and a width of 500.
            PageHeight = 400;
            PageWidth = 500;

            // The toolbar buttons for copy, insert, attach, cancel, delete, edit, save and print
            // are switched off, so the work is done through btnOK and btnQX instead.
            Master.EnableCopyBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnableAttachBtn = false;

            Master.EnableCancelBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableSaveBtn = false;

            Master.EnablePrintBtn = false;
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        protected override void SetControlState()
        {
            base.SetControlState();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            // The price table ID stored here is the one that btnOK later uses to scope its delete
            // and its copy.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ5_JGBID");
            txtTJYZID.Value = PageParam.GetRTrimString("TJYZList");
        }

        protected override void SetComboxItems()
        {
            // Lists the distinct models that already have rows in XLXSJGBYZZ5 for the price table
            // named in the page parameter, with any single quotes doubled before the ID is placed
            // in the SQL literal.
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select distinct XLXSJGBYZZ5_XLXHID as ID,XLXSJGBYZZ5_XLXHID as Name from XLXSJGBYZZ5 where  1=1 and XLXSJGBYZZ5_JGBID='" + PageParam.GetRTrimString("XLXSJGBYZZ5_JGBID").Replace("'", "''") + "' order by ID ", false);

            base.SetComboxItems();
        }

        private void InitControls()
        {

            

        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            // Both a source model and some target text are required before the confirmation is
            // raised.
            if (cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("所依型号不允许为空！");
                return;

            }
            if (txtXLXHID.Text.Trim().Equals(""))
            {
                ShowMessage("扩充型号不允许为空！");
                return;
            }

            // The prompt names the source model and warns that the target models' existing rows
            // will be cleared first.
            string sConfirmX = "将清空扩充型号下已经设置的记录，并按型号【" + cbxXLXHID.SelectedValue.Trim() + "】的设置记录进行扩充，是否继续？";
            Confirm.Register("IsQD", sConfirmX);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;

            // Confirmation takes a round trip. An empty answer means the question has not been
            // asked yet, so the handler asks it and returns. On a later pass, 'N' aborts and 'Y'
            // continues. Both clear the stored answer, so the next attempt asks again.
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
            }
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            try
            {
                // Target models come from the comma-separated text, so 'A, ,B' gives 'A', ' ' and
                // 'B', and the blank entry is skipped below.
                string[] xlxhids = txtXLXHID.Text.Split(new char[] { ',' });
                string xlxhid = cbxXLXHID.SelectedValue.Trim();
                // The deletes and inserts for all targets share one transaction, so a failure at
                // one target also undoes the targets already processed.
                db.BeginTrans();


                SqlBuilder sql = new SqlBuilder(db);




                for (int i = 0; i < xlxhids.Length; i++)
                {
                    if (string.IsNullOrEmpty(xlxhids[i].Trim()))
                    {
                        continue;
                    }

                    // Skipping the source model itself keeps its own rows from being deleted and
                    // then copied from an empty set.
                    if (xlxhids[i].Trim().Equals(cbxXLXHID.SelectedValue.Trim()))
                    {
                        continue;
                    }

                    // A target that is missing from XLXHB, or whose TYBZ flag is 'Y', stops the
                    // whole run: the message is shown and the transaction is rolled back with
                    // nothing committed.
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_XLXHID='{0}'", xlxhids[i].Trim().Replace("'", "''"))))
                    {
                        ShowMessage("扩充型号【"+xlxhids[i].Trim()+"】不存在或已停用！");
                        db.RollbackTrans();
                        return;
                    }

                    // The target model's existing rows under this price table are removed first,
                    // so the copy replaces them rather than adding to them.
                    sql.Clear();
                    sql.Add("delete from XLXSJGBYZZ5 where XLXSJGBYZZ5_JGBID = :pJGBID and XLXSJGBYZZ5_XLXHID = :pXLXHID ");
                    sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    sql.ParamByName("pXLXHID").Value = xlxhids[i].Trim();
                    db.ExecSQL(sql);

                    sql.Clear();
                    // Copies each source-model row of this price table and keeps its factor ID,
                    // voltage, section and core-count ranges and factor value, but puts in the
                    // target model and the current user, user ID and time as maintainer.
                    sql.Add("insert into  XLXSJGBYZZ5 (XLXSJGBYZZ5_JGBID, XLXSJGBYZZ5_YZID,XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXSSX, XLXSJGBYZZ5_ZXSXX,");
                    sql.Add("XLXSJGBYZZ5_YZZ, XLXSJGBYZZ5_WHR, XLXSJGBYZZ5_WHRID, XLXSJGBYZZ5_WHSJ )  ");
                    sql.Add("select XLXSJGBYZZ5_JGBID, XLXSJGBYZZ5_YZID,:XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXSSX, XLXSJGBYZZ5_ZXSXX,");
                    sql.Add("XLXSJGBYZZ5_YZZ, :XLXSJGBYZZ5_WHR, :XLXSJGBYZZ5_WHRID, :XLXSJGBYZZ5_WHSJ from XLXSJGBYZZ5 where XLXSJGBYZZ5_JGBID = :pJGBID and XLXSJGBYZZ5_XLXHID = :pXLXHID ");
                    sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    sql.ParamByName("XLXSJGBYZZ5_XLXHID").Value = xlxhids[i].Trim();
                    sql.ParamByName("XLXSJGBYZZ5_WHR").Value = tSession.UserName;
                    sql.ParamByName("XLXSJGBYZZ5_WHRID").Value = tSession.UserId;
                    sql.ParamByName("XLXSJGBYZZ5_WHSJ").Value = DateTime.Now;
                    db.ExecSQL(sql);
                }



                




                // The commit happens only after every target is processed; the dialog then reports
                // success and closes itself.
                db.CommitTrans();

                ShowMessage("按型号扩充成功！");


                DialogOperationScript closeScript = new DialogOperationScript(this);
                closeScript.CloseSelf();
                closeScript.Execute();
            }
            catch (Exception E1)
            {

                // Any exception shows its message and rolls back, so none of the targets are
                // changed by this click.
                ShowMessage(E1.Message);

                db.RollbackTrans();

            }

        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without touching the database.
            DialogOperationScript closeScript = new DialogOperationScript(this);
            closeScript.CloseSelf();
            closeScript.Execute();
        }
    }
}

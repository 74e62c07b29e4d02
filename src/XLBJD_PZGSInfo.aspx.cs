/*
 * Edits one XLXSBJDDRZ record, keyed by XLXSBJDDRZ_PZXH, through SingleCardBase, and keeps the
 * XLXSBJDDR rows sharing that key in step. The key, name and maintainer fields are read-only on
 * screen and filled by code: new and copied records get the next key at save time, and every save
 * stamps the current user and time. A copy keeps its source key in view state so AfterSave can
 * clone the source's XLXSBJDDR rows under the new key; a delete removes the rows under the deleted
 * key.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_PZGSInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtPZXH;
        protected gtLabel GtLabel3;
        protected gtTextBox txtPZMC;
        protected gtLabel GtLabel4;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;

        private QuoteConfigRecord entity = new QuoteConfigRecord();                    //定义要显示的实体名称

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";

            this.CurMaster = Master;                                            //页面框架
            this.CurEntity = (EntityManager)entity;               				//显示在页面的实体

            this.PageHeight = 400;                                              //设置页面高度
            this.PageWidth = 500;                                               //设置页面宽度

            InitPage();
        }

        /// <summary>
        /// These four are disabled after the base sets control states, so they stay read-only in
        /// every mode and are filled by LoadRecord or the new, copy and save hooks below.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtPZXH.Enabled = false;
            txtPZMC.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters; on postbacks it is the
            // value in the number box, which after an add or copy save holds the newly assigned
            // key.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDDRZ_PZXH", PageParam.GetRTrimString("XLXSBJDDRZ_PZXH"));
            }
            else
            {
                entity.Param.Add("XLXSBJDDRZ_PZXH", this.txtPZXH.Value);
            }

            base.LoadRecord();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            // The source key is stored before the base copy runs and before BeforeSave overwrites
            // the number box with the new key.
            ViewState["CopyPZXH"] = txtPZXH.Value;
            base.OnCopyRecorder();

            txtPZMC.Text = "";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            return true;
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // Example: if the highest existing XLXSBJDDRZ_PZXH is 7, a new or copied record gets
            // key 8 and name 配置格式8; edits keep their key and name.
            if (ControlState == TControlState.Add
                || ControlState == TControlState.Copy)
            {
                txtPZXH.Value = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDDRZ", "XLXSBJDDRZ_PZXH", "") + 1;
                txtPZMC.Text = "配置格式" + txtPZXH.Value.ToString().Trim();
            }

            return true;
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);

            // Only a copy clones detail rows; an add saves just this record and an edit leaves the
            // XLXSBJDDR rows untouched.
            if (ControlState == TControlState.Copy)
            {
                SqlBuilder SQL = new SqlBuilder(db);

                // Each source row is inserted again under the new key with its EXCELLM, BJLM and
                // BZ values kept and the current user and time as maintainer.
                SQL.Add("insert into XLXSBJDDR(XLXSBJDDR_PZXH,XLXSBJDDR_EXCELLM,XLXSBJDDR_BJLM,XLXSBJDDR_BZ,XLXSBJDDR_WHR,XLXSBJDDR_WHRID,XLXSBJDDR_WHSJ)");
                SQL.Add(" select :pPZXH,XLXSBJDDR_EXCELLM,XLXSBJDDR_BJLM,XLXSBJDDR_BZ,:pWHR,:pWHRID,:pWHSJ ");
                SQL.Add(" from XLXSBJDDR where XLXSBJDDR_PZXH=:pCopyPZXH ");

                SQL.ParamByName("pPZXH").Value = txtPZXH.Value;
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                // The source key is the one shown when the copy was started, not the number
                // box, which already holds the new key.
                SQL.ParamByName("pCopyPZXH").Value = ViewState["CopyPZXH"];
                db.ExecSQL(SQL);
            }
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);

            // The XLXSBJDDR rows are deleted through the same db object, using the key still held
            // in the number box.
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("delete from XLXSBJDDR where XLXSBJDDR_PZXH=:pPZXH");
            SQL.ParamByName("pPZXH").Value = txtPZXH.Value;
            db.ExecSQL(SQL);
        }
    }
}

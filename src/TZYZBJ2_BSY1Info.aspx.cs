/*
 * Edits one record of the product-usage list stored in table XLXSBJDYZZ2BSY1, relying on
 * SingleCardBase for loading, new, copy, validation and save. Page_Load configures the base page,
 * and the overrides fill in the current user and time and reject a product usage that is already
 * in the table. The hidden field txtOLDCPYT holds the key the record was loaded or last saved
 * with. LoadRecord uses it as the key on postbacks, DataLogicValid compares the combo box against
 * it, and Master_AfterSaveAction refreshes it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Utility;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ2_BSY1Info : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtComboBox cbxCPYT;
        protected gtLabel GtLabel18;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Holds the record's key value from before editing, or an empty string for a copied
        /// record.
        /// </summary>
        protected HiddenField txtOLDCPYT;
        private ApplicableProductUsage entity = new ApplicableProductUsage();

        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860021;
            UMName = "按导体材料电压区间报价数量区间调报价";
            CurMaster = Master;
            CurEntity = entity;
            Master.EnableAttachBtn = false;
            this.PageWidth = 500;
            this.PageHeight = 400;
            InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters. On postbacks it comes
            // from the hidden field, which keeps the stored key even after the user changes the
            // combo box.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("XLXSBJDYZZ2BSY1_CPYT", PageParam.GetRTrimString("XLXSBJDYZZ2BSY1_CPYT"));
            }
            else
            {
                CurEntity.Param.Add("XLXSBJDYZZ2BSY1_CPYT", txtOLDCPYT.Value);
            }
            base.LoadRecord();
        }


        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // New records are stamped with the current user's name, the user's id and the current
            // time.
            txtWHR.Text = tSession.UserName;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtWHRID.Value = tSession.UserId;
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // Clearing the old key means the key-change check in DataLogicValid is skipped for the
            // copy, and the Add/Copy duplicate check applies instead.
            txtOLDCPYT.Value = "";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // The maintainer and time fields are filled only in code, so the user cannot edit
            // them.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        protected override void SetComboxItems()
        {
            // Lists each product usage code with its name from XLCPYT, ordered by code.
            TComboBox.SetComboBox("DBERP", cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", false);
            base.SetComboxItems();
        }

        protected override bool DataLogicValid()
        {
            // Runs only when an existing record's usage has changed. For example, if the old value
            // is "A" and "B" is selected, the query checks whether "B" is already listed. Single
            // quotes are doubled before the value is placed into the SQL text.
            if (!txtOLDCPYT.Value.Trim().Equals(cbxCPYT.SelectedValue.Trim()) && !txtOLDCPYT.Value.Equals(""))
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ2BSY1 where  XLXSBJDYZZ2BSY1_CPYT = '{0}'", cbxCPYT.SelectedValue.Trim().Replace("'", "''"))))
                {
                    ShowMessage("此产品用途已经指定为不适用产品，请重新选择！");
                    return false;
                }
            }

            // New and copied records are checked every time, whatever the old key holds.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ2BSY1 where  XLXSBJDYZZ2BSY1_CPYT = '{0}'", cbxCPYT.SelectedValue.Trim().Replace("'", "''"))))
                {
                    ShowMessage("此产品用途已经指定为不适用产品，请重新选择！");
                    return false;
                }

            }
            
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            return base.Master_BeforeSaveAction(sender, e);
        }

        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save, the saved usage becomes the old key. A later save with the same value
            // then skips the key-change check.
            txtOLDCPYT.Value = cbxCPYT.SelectedValue.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        private void InitControl()
        {
            
        }
    }
}

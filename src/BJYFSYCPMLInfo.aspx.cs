/*
 * Edits one product catalog entry of the freight catalog table XLXSBJDQYFB4SY1, keyed by the
 * catalog ID chosen in cbxCPMLID. As with the other card pages, LoadRecord loads by the original
 * key, from the page parameter on first load and from the hidden txtOLD_CPMLID on postback, and
 * Master_AfterSaveAction refreshes that key after each save. SetComboxItems limits the catalog
 * choices according to the edit state. BeforeDelete blocks removal of the last catalog entry while
 * any region still uses freight method 4.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public class BJYFSYCPMLInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtComboBox cbxCPMLID;
        protected gtLabel GtLabel3;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtOLD_CPMLID;

        private FreightProductCategory entity = new FreightProductCategory();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            InitPage();
        }

        #region overides
        protected override void SetControlState()
        {
            base.SetControlState();

            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        /// <summary>
        /// The original ID is kept in the hidden field because changing the combo selection would
        /// otherwise lose the row to reload.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("OLDCPMLID", PageParam.GetRTrimString("XLXSBJDQYFB4SY1_CPMLID"));
            }
            else
            {
                entity.Param.Add("OLDCPMLID", txtOLD_CPMLID.Value);
            }

            base.LoadRecord();

            txtOLD_CPMLID.Value = cbxCPMLID.SelectedValue.Trim();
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
            base.OnCopyRecorder();

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// In Edit state the list is reloaded with only the record's current catalog, so the key
        /// cannot be switched to another catalog. Single quotes in the value are doubled, because
        /// it is placed straight into the SQL text. Add and Copy states list only catalogs whose
        /// XLXSCPML_TYBZ is not 'Y'.
        /// </summary>
        protected override void SetComboxItems()
        {
            base.SetComboxItems();

            // 初始化控件
            if (ControlState == TControlState.Edit)
            {
                TComboBox.SetComboBox("DBERP", cbxCPMLID,
                    string.Format("SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML WHERE XLXSCPML_CPMLID = '{0}'",
                    cbxCPMLID.SelectedValue.Trim().Replace("'", "''")), false);
            }
            else
            {
                TComboBox.SetComboBox("DBERP", cbxCPMLID,
                    "SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML WHERE XLXSCPML_TYBZ <> 'Y'", false);
            }
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLD_CPMLID.Value = cbxCPMLID.SelectedValue.Trim();

            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// The row count covers the whole table, not the row being deleted, so the check fires when
        /// at most one entry exists.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            TDatabase erp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(erp);

            SQL.Add("SELECT XLXSBJDQYFB4SY1_CPMLID FROM XLXSBJDQYFB4SY1 WHERE 1=1");
            DataSet ds = erp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count <= 1 && CMISproDataBase.ExistsRecord("DBERP", "SELECT 1 FROM XLXSBJDQYFZB WHERE ',' || XLXSBJDQYFZB_YFJSFS || ',' LIKE '%,4,%'"))
            {
                ShowMessage("存在运费计算方式为“4|运距运件”的地区，不允许删除最后一条适用产品目录记录！");
                // This returns before base.BeforeDelete is called and leaves ActionIsDone
                // unchanged.
                return;
            }

            base.BeforeDelete(db, ref ActionIsDone);
        }
        #endregion

    }
}

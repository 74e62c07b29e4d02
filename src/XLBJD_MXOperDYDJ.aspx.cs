/*
 * Edits the DYDJFL and XH fields of one XLDYDJB row, chosen by the DYDJID page parameter. On first
 * load, InitControls fills the DYDJFL list and the row's current values. btnQD_Click writes both
 * values back, then makes the opener's refresh control fire and closes this dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_MXOperDYDJ : SingleCardBase
    {
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = entity;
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

            InitPage();
            // Controls are filled only on first load, so postbacks keep the user's edits.
            if (!IsPostBack)
            {
                InitControls();     
            }
        }

        private VoltageLevelEntity entity = new VoltageLevelEntity(); 

        private void InitControls()
        {
            // Offers only DYDJFL values from rows whose TYBZ is not 'Y', with a null TYBZ counted
            // as 'N'; each distinct value serves as both ID and text.
            TComboBox.SetComboBox("DBERP", cbxDYDJFL, "select distinct XLDYDJB_DYDJFL as ID,XLDYDJB_DYDJFL as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID",false);

            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);

            oSQL.Clear();
            oSQL.Add("select XLDYDJB_DYDJFL,XLDYDJB_XH from XLDYDJB where XLDYDJB_DYDJID=:pDYDJID");
            oSQL.ParamByName("pDYDJID").Value = PageParam.GetRTrimString("DYDJID");
            DataSet ods = oDatabase.OpenDataSet(oSQL);

            txtDYDJID.Text = PageParam.GetRTrimString("DYDJID");

            // When no row matches, the combo and XH keep their defaults, while the ID box still
            // shows the parameter.
            if (ods.Tables[0].Rows.Count > 0)
            {
                cbxDYDJFL.SelectedValue = ods.Tables[0].Rows[0]["XLDYDJB_DYDJFL"].ToString().Trim();
                txtXH.Value = CMISproConvert.StrToFloat(ods.Tables[0].Rows[0]["XLDYDJB_XH"].ToString());
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);

            // Updates by the same DYDJID parameter, and no row changes when nothing matches.
            oSQL.Add("update XLDYDJB set XLDYDJB_DYDJFL=:pDYDJFL,XLDYDJB_XH=:pXH where XLDYDJB_DYDJID=:pDYDJID");
            oSQL.ParamByName("pDYDJFL").Value = cbxDYDJFL.SelectedValue.Trim();
            oSQL.ParamByName("pXH").Value = txtXH.Value;
            oSQL.ParamByName("pDYDJID").Value = PageParam.GetRTrimString("DYDJID");
            oDatabase.ExecSQL(oSQL);

            // The update runs first; then a click on the opener's control named by RefreshCtrlID
            // and the closing of this dialog are queued, and Execute is called.
            var dxss = new DialogOperationScript(this);
            dxss.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            dxss.CloseSelf();

            dxss.Execute();
        }
    }
}

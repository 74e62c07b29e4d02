using System;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Query form of the material usage request list (CLYLZDSQList). Each control carries the name
    /// of the RequestNamedQuery field it sets; the list builds its SQL from those fields.
    /// </summary>
    public class CLYLZDSQQuery : SingleQueryBase
    {
        RequestNamedQuery queryentity = new RequestNamedQuery();

        protected Table QueryTalbe;
        protected gtComboBox cbxSW;
        protected gtComboBox cbxWFAWAITER;
        protected gtCheckedDropDownList cbxWPID;
        protected gtTextBox txtBJDID;
        protected gtDateTimeTextBox datSQRQS;
        protected gtDateTimeTextBox datSQRQZ;

        public MasterSingleQuery Master
        {
            get { return ((MasterSingleQuery)Page.Master); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860064;
            UMName = "查询";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        private void InitControl()
        {
            WorkFlowUtils.SetCombox_WFSW(UMID, tSession, cbxSW);
            StaffDirectory.SetComboBox_GH(cbxWFAWAITER, "", true, true);
            // The steps of the request's workflow (XLXSBJYLZD_WFID), the list compares XLXSBJYLZD_WPID.
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJYLZD", cbxWPID);
        }
    }
}

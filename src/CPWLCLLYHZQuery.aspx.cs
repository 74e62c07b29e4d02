/*
 * Runs a query page where the user picks a product material catalogue from a combo box filled from
 * table XLXSCPWLML on the DBERP database key. Page_Load hands the module id, title, master, query
 * table and a MaterialUsageQuery entity to the single-query base class, then calls InitPage.
 * QueryLogicValid blocks a query with no catalogue picked. The catalogue button opens
 * CPWLMLList.aspx as a dialog and passes btnRefresh's client id, and btnRefresh_Click reloads the
 * combo.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    ///<summary>
    ///产品物料材料用量汇总查询页面
    ///</summary>
    public class CPWLCLLYHZQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {

        protected System.Web.UI.WebControls.Table ButtonTable;
        protected System.Web.UI.WebControls.TableCell TableCell3;
        protected BraraRia.N_CONTROL.gtButton btnRefresh;
        protected System.Web.UI.WebControls.Table QueryTalbe;

        public BraraRia.N_MODEL.Page.MasterSingleQuery Master { get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)base.Master; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These values are set on every request, before the InitPage call at the end of
            // Page_Load.
            UMID = 100860045;
            UMName = "产品物料材料用量汇总";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = query;

            PageHeight = 420;
            PageWidth = 430;
            // Filling the combo only on the first request means a postback does not clear the item
            // the user picked.
            if (!IsPostBack)
            {
                InitControls();
            }

            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // An empty or blank selected value means no catalogue was chosen, so the query stops
            // here with a message.
            if (cbxCPWLML.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("产品物料目录不允许为空！");
                return false;
            }
            // The flag is forced to "N" before the base check runs, and only once the catalogue
            // check has passed.
            txtZFBZ.Text="N";
            return base.QueryLogicValid();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            cbxCPWLML.ClearItems();
            // The first column, the right-trimmed catalogue id, is the item value and the second,
            // the catalogue name, is the item text.
            TComboBox.SetComboBox("DBERP", cbxCPWLML, "select rtrim(XLXSCPWLML_CPWLMLID),XLXSCPWLML_CPWLMLMC from XLXSCPWLML ", false);
        }

        protected void btnCPWLML_OnClick(object sender, EventArgs e)
        {
            TPageParams param = new TPageParams();
            param.UrlPath = "CPWLMLList.aspx";
            OpenDialogClickBtn(param, btnRefresh.ClientID);
        }
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the catalogue list, which picks up catalogues added or removed in the list
            // dialog.
            cbxCPWLML.ClearItems();
            TComboBox.SetComboBox("DBERP", cbxCPWLML, "select XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC from XLXSCPWLML ", false);
        }
       
        protected System.Web.UI.WebControls.LinkButton lblCPWLML;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPWLML;
        protected BraraRia.N_CONTROL.gtTextBox txtZFBZ;
        private MaterialUsageQuery query = new MaterialUsageQuery(); 



    }


}

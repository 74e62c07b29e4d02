/*
 * Query page whose controls feed a SalesQuoteDefaultQueryEntity: models, spec, type and a DYDJ
 * selection, plus an exact-match box that governs how models are compared. A comma-separated entry
 * with two or more non-empty models needs exact match. Changing the text ticks the box, and
 * QueryLogicValid refuses the query if the box is unticked. InitControl fills the DYDJ and type
 * lists on the first request only.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    public class XSBJYWPZ_MRXHDYQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected TableCell TableCell3;
        protected gtCheckBox chkXLXHIDJQPP;
        protected gtLabel GtLabel12;
        protected gtTextBox txtXLGG;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxXLBZ;
        protected gtLabel GtLabel9;
        protected gtCheckedDropDownList drpDYDJID;

        private SalesQuoteDefaultQueryEntity queryentity = new SalesQuoteDefaultQueryEntity();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062;
            base.UMName = "销售报价业务配置";//系统功能中UM_NAME
            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;
            if (!this.IsPostBack)
            {
                InitControl();
            }
            base.InitPage();
        }
        protected override bool QueryLogicValid()
        {
            string omvstrWhat = this.txtXLXHID.Text.Trim();
            // RemoveEmptyEntries means "YJV,VV" counts as two models but "YJV," or ",YJV" counts
            // as one, so only a real multi-model entry triggers the rule.
            string[] tempDate = omvstrWhat.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (tempDate.Length >= 2 && !this.chkXLXHIDJQPP.Checked)
            {
                this.ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }

            return base.QueryLogicValid();
        }
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            // Only DYDJ rows not marked 'Y' are listed (null counts as 'N'), in XLDYDJB_XH order,
            // with the ID used as both text and value.
            SQL.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ");
            DataSet ds = db.OpenDataSet(SQL);
            // The list is cleared first so its items are never added twice.
            this.drpDYDJID.Items.Clear();
            for (int Index = 0; Index < ds.Tables[0].Rows.Count; Index++)
            {
                string strX = ds.Tables[0].Rows[Index]["ID"].ToString().Trim();
                string strY = ds.Tables[0].Rows[Index]["Name"].ToString().Trim();
                this.drpDYDJID.Items.Add(new ListItem(strY, strX));
            }
            // The type list shows names with IDs as values, ordered by XLBZ_DZSC, then XLBZ_PX,
            // then ID.
            TComboBox.SetComboBox("DBERP", cbxXLBZ, " select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as Name from XLBZ where 1=1 order by XLBZ_DZSC,XLBZ_PX,ID ", true);
        }
        #region 查询控件事件
        protected void txtXLXHID_OnTextChanged(Object Sender, EventArgs e)
        {
            if (!this.txtXLXHID.Text.Trim().Equals(""))
            {
                string omvstrWhat = this.txtXLXHID.Text.Trim();
                string[] tempDate = omvstrWhat.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // This only ever ticks the box and never clears it, so a single model keeps
                // whatever match mode the user chose.
                if (tempDate.Length >= 2)
                {
                    if (!this.chkXLXHIDJQPP.Checked)
                    {
                        this.chkXLXHIDJQPP.Checked = true;
                    }

                }
            }
        }
        protected void chkXLXHIDJQPP_OnCheckedChanged(Object Sender, EventArgs e)
        {
            string omvstrWhat = this.txtXLXHID.Text.Trim();
            string[] tempDate = omvstrWhat.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // With two or more models, the box's new state is left as it is here. QueryLogicValid
            // is what stops an unticked multi-model query.
            if (tempDate.Length >= 2)
            {
                return;
            }

            txtXLXHID_OnTextChanged(null, null);
        }
        #endregion
    }
}

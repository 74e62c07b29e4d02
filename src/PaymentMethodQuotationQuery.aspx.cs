/*
 * Runs as a query form that makes the user pick one price table before querying. Page_Load hands
 * the master page, query table and query entity to the base class, then calls InitPage on every
 * request. On the first request only, InitControl fills the combo box from XLXSJGB rows where
 * XLXSJGB_MXBH is 'BJD' and XLXSJGB_TJYS is '1'. QueryLogicValid stops the query while no table is
 * selected.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class PaymentMethodQuotationQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;

        PaymentMethodPriceQuery queryentity = new PaymentMethodPriceQuery();
        
        //主控件
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860019;
            this.UMName = "按付款方式调报价";

            // These three are assigned on every request, before InitPage runs.
            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = this.queryentity;
            if (!IsPostBack)
            {
                this.InitControl();
            }
            this.InitPage();
        }

        /// <summary>
        /// Returns false and shows a message when the combo's selected value is blank; otherwise
        /// the base class decides.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (this.cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='1' order by XLXSJGB_JGBID");
            DataSet DS = db.OpenDataSet(SQL);
            // Existing items are cleared first, so each row is added only once.
            this.cbxJGBID.ClearItems();
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                string JGBID = DS.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = DS.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = DS.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = DS.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty start or end date is shown as "--"; any other value goes through
                // CMISproConvert.ConvertDate.
                if (YXQS.Equals("")) YXQS = "--";else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--";else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                // The item value is always the bare JGBID. Only the text varies. With JGBID "P01",
                // both dates empty and no name, the text is "P01|--至--". With a name, "|" and the
                // name are appended.
                if (JGBMC.Equals(""))
                    this.cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID+"|"+YXQS+"至"+YXQZ, JGBID));
                else this.cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID+"|"+YXQS+"至"+YXQZ+"|"+JGBMC, JGBID));
            }
        }
    }
}

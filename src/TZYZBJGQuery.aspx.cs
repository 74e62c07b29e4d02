/*
 * Runs a conductor price-adjustment query page. On every request, Page_Load hands the master page,
 * the query table and the query entity to the SingleQueryBase base class, then calls InitPage. On
 * the first request only, it fills three combo boxes from the DBERP database. Before a query runs,
 * QueryLogicValid requires a cbxJGBID selection and rejects negative bounds, then defers to the
 * base check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Security;
using BraraRia.N_MODEL.Page;
using System.Data.SqlClient;
using BraraRia.N_MISPROAS.Service;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJGQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel32;
        protected BraraRia.N_CONTROL.gtTextBox txtXXJGID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxDTCLID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMSDY;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMSXY;
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMZDY;
        protected BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMZXY;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtNumTextBox txtBJSLSDY;
        protected BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtBJSLSXY;
        protected BraraRia.N_CONTROL.gtLabel GtLabel10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtBJSLZDY;
        protected BraraRia.N_CONTROL.gtLabel GtLabel11;
        protected BraraRia.N_CONTROL.gtNumTextBox txtBJSLZXY;

        /// <summary>
        /// Hides the inherited Master with a typed view; the cast throws InvalidCastException if
        /// the page uses another master type.
        /// </summary>
        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)base.Master;
            }
        }
        /// <summary>
        /// The Cur* properties are set before InitPage on postbacks too, so the base class always
        /// has them; the lists are built only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
           

            UMID = 100860133;
            this.UMName = "按电压芯线结构导体材料主芯截面报价数量";

            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }

            this.InitPage();
        }

        //查询逻辑验证
        protected override bool QueryLogicValid()
        {

            // Item values are the trimmed XLXSJGB_JGBID, so an empty value means nothing usable
            // was chosen.
            if (this.cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("调价表--不允许为空！");
                return false;
            }

            // Only negatives are rejected; zero passes, and no lower bound is compared with its
            // upper bound here.
            if (this.txtZXJMSDY.Value < 0 || this.txtZXJMSXY.Value < 0 || this.txtZXJMZDY.Value < 0 || this.txtZXJMZXY.Value < 0)
            {
                this.ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }

            if (this.txtBJSLSDY.Value < 0 || this.txtBJSLSXY.Value < 0 || this.txtBJSLZDY.Value < 0 || this.txtBJSLZXY.Value < 0)
            {
                this.ShowMessage("报价数量查询不允许小于0！");
                return false;
            }

            return base.QueryLogicValid();
        }


        private void InitControl()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder t = new SqlBuilder(database);
            // Only rows with MXBH 'BJD' and TJYS 'G' are listed, in ID order, which is the order
            // the combo box shows.
            t.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='G' order by XLXSJGB_JGBID");
            DataSet ds = database.OpenDataSet(t);
            // Clearing first keeps the rows from being appended to items already in the list.
            cbxJGBID.ClearItems ();
            for (Int32 i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
            {
                string jgbid = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // An empty start or end date is shown as "--". For example, ID "A1" with no start
                // date and no name gives the text "A1|--至" followed by the converted end date.
                if (yxqs.Equals(""))
                    yxqs = "--";
                else
                    yxqs = CMISproConvert.ConvertDate(yxqs);

                if (yxqz.Equals(""))
                    yxqz = "--";
                else
                    yxqz = CMISproConvert.ConvertDate(yxqz);

                // The name segment is appended only when the name is non-empty; either way the
                // item value is just the ID.
                if (jgbmc.Equals(""))
                {
                    this.cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(jgbid + "|" + yxqs + "至" + yxqz, jgbid));
                }
                else
                {
                    this.cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(jgbid + "|" + yxqs + "至" + yxqz + "|" + jgbmc, jgbid));
                }
            }

            // Only material rows whose XLDTCLB_WLID equals a single space are offered.
            TComboBox.SetComboBox("DBERP", cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true);
            // A null XLDYDJB_TYBZ counts as 'N', so only grades flagged 'Y' are left out. The
            // grade ID serves as both value and text, and the list is sorted by XLDYDJB_XH rather
            // than by ID.
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
        }

        /// <summary>
        /// Created at field initialisation, so it already exists when Page_Load assigns it to
        /// CurQueryEntity.
        /// </summary>
        private ConductorPriceAdjustQuery queryentity = new ConductorPriceAdjustQuery();

    }
}

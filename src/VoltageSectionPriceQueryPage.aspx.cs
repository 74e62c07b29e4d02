/*
 * Query page for price-adjustment conditions. It registers its condition table and query entity
 * with the base class, fills the four combo boxes on the first request, and rejects a query that
 * has no cbxJGBID value or any negative section or quantity bound before handing on to the base
 * validation.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using System.Data;
namespace BraraRia.CableSalesQuote
{
    public class VoltageSectionPriceQueryPage : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel12;
        protected gtComboBox cbxXLYSID;
        protected gtLabel GtLabel5;
        protected gtNumTextBox txtZXJMSDY;
        protected gtLabel GtLabel6;
        protected gtNumTextBox txtZXJMSXY;
        protected gtLabel GtLabel7;
        protected gtNumTextBox txtZXJMZDY;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtZXJMZXY;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtBJSLSDY;
        protected gtLabel GtLabel9;
        protected gtNumTextBox txtBJSLSXY;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtBJSLZDY;
        protected gtLabel GtLabel11;
        protected gtNumTextBox txtBJSLZXY;

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }
        private CablePriceAdjustmentQuery queryentity = new CablePriceAdjustmentQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860135;
            UMName = "按型号电压颜色主芯截面范围报价数量区间/报价数量";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            // Combos are filled only on the first request, and postbacks keep their items and
            // selections; InitPage runs on every request after that.
            if (!IsPostBack)
            {
                InitControl();
               
            }
            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // Each check shows its message and returns false, so only the first failure is
            // reported, and the base check runs only when all three pass.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            // All four section bounds and all four quantity bounds must be zero or more; zero
            // itself passes.
            if (txtZXJMSDY.Value < 0 || txtZXJMSXY.Value < 0 || txtZXJMZDY.Value < 0 || txtZXJMZXY.Value < 0)
            {
                ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }

            if (txtBJSLSDY.Value < 0 || txtBJSLSXY.Value < 0 || txtBJSLZDY.Value < 0 || txtBJSLZXY.Value < 0)
            {
                ShowMessage("报价数量查询不允许小于0！");
                return false;
            }
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Q = new SqlBuilder(DBERP);
            // Only XLXSJGB rows with XLXSJGB_MXBH 'BJD' and XLXSJGB_TJYS 'H' are offered, ordered
            // by ID.
            Q.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='H' order by XLXSJGB_JGBID");
            DataSet ds = DBERP.OpenDataSet(Q);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string tjybm = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string tjybmx = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string tjybmz = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string tjybmm = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty start or end dates show as "--"; others go through
                // CMISproConvert.ConvertDate. E.g. ID T1 with no dates and no name gives the text
                // "T1|--至--" and the value "T1"; a name is appended after another "|".
                if (tjybmx.Equals("")) tjybmx = "--";
                else tjybmx = CMISproConvert.ConvertDate(tjybmx);
                if (tjybmz.Equals("")) tjybmz = "--";
                else tjybmz = CMISproConvert.ConvertDate(tjybmz);

                //如果调价表名称为空
                if (tjybmm.Equals(""))
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(tjybm + "|" + tjybmx + "至" + tjybmz, tjybm));
                }
                else
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(tjybm + "|" + tjybmx + "至" + tjybmz + "|" + tjybmm, tjybm));
                }
            }
            // The model and voltage combos leave out rows whose TYBZ flag is 'Y', with a null flag
            // counting as 'N'. The voltage combo is ordered by XLDYDJB_XH, and the third combo
            // lists every XLYSB row with XLYSB_XLYSMC as its text.
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            TComboBox.SetComboBox("DBERP", cbxXLYSID, "select XLYSB_XLYSID as ID,XLYSB_XLYSMC as Name from XLYSB where 1=1 order by ID ", true);
        }

    }


}

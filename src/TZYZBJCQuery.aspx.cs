/*
 * Serves the query form for the price adjustment table. On first load it fills the table combo
 * from XLXSJGB rows with MXBH 'BJD' and TJYS 'C', and fills the product catalog combo from
 * XLXSCPML. On every load it sets the module id, name, master, query table and query entity before
 * InitPage runs. A query is refused while no table is selected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJCQuery : SingleQueryBase
    {
        /// <summary>
        /// Filter values for this form live here; the base class receives it through
        /// CurQueryEntity.
        /// </summary>
        private AdjustmentTableQuery queryentity = new AdjustmentTableQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments run on postbacks too, and they come before InitPage, which runs at
            // the end of every load.
            UMID = 100860072;
            UMName = "按产品目录&主芯截面范围&产品特性调报价";
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // Combos are filled only on first load, so a postback does not rebuild the lists and
            // reset what the user picked.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // An empty table id stops the query here, before any base validation runs.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)((Page)this).Master; }
        }



        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='C' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            // Cleared first so the combo holds only the rows read by this call.
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string sYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // A blank validity date shows as "--". Example: id "T01", empty start, an end date
                // shown as D gives the text "T01|--至D".
                if (sYXQS.Equals("")) sYXQS = "--";
                else sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals("")) sYXQZ = "--";
                else sYXQZ = CMISproConvert.ConvertDate(sYXQZ);

                // The item value is always the bare table id; the name is appended to the text
                // only when it is not blank.
                if (sJGBMC.Equals(""))
                {
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                }
                else
                {
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + "|" + sJGBMC, sJGBID));
                }
            }

            TComboBox.SetComboBox("DBERP", cbxCPML, "select XLXSCPML_CPMLID,XLXSCPML_CPMLMC  from XLXSCPML where 1=1 order by XLXSCPML_CPMLID", true);
        }
    }
}

/*
 * Query form for price-table details. It registers the module and the query table, fills the combo
 * boxes once on first load, then calls InitPage on every request. The combos offer standards,
 * XLXHID values, voltage ids and the price tables. Each price-table entry shows its validity
 * period and name but keeps only the table id as its value. The query entity is the same type the
 * list page reads in GetSQL, so conditions entered here share its field names.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    public class CX_JGBMXQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtXH;
        protected gtLabel lblXLXHID;
        protected gtComboBox cbxXLXHID;
        protected gtLabel lblXLGGID;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel6;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel4;
        protected gtDateTimeTextBox datCKRQ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtBZ;

        /// <summary>
        /// Same query entity type as on the list page, so fields such as JGBID, XH and CKRQ match
        /// what its GetSQL reads.
        /// </summary>
        PriceTableDetailQuery queryentity = new PriceTableDetailQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860009;
            UMName = "线缆销售报价价格表查询";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                // Combos are filled on first load only.
                InitControl();
            }

            InitPage();
        }

        private void InitControl()
        {
            TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", true);
            // XLXHID and DYDJID lists use the id as both value and text. The DYDJID query uses
            // distinct to drop repeated ids.
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where 1=1 order by ID ", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
            // 价格表
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Only XLXSJGB rows with MXBH 'JGB' are listed. A blank first item lets the
            // price-table condition stay empty.
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JGB' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            cbxJGBID.Items.Add(new ListItem("", ""));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string jgbid = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty validity dates show as "--", so a table with no end date reads as
                // id|start至--.
                if (yxqs.Equals(""))
                    yxqs = "--";
                else
                    yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals(""))
                    yxqz = "--";
                else
                    yxqz = CMISproConvert.ConvertDate(yxqz);
                // The label is id|start至end, with |name appended only when the name is non-empty.
                // The item value is always the bare id.
                if (jgbmc.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz, jgbid));
                else
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz + "|" + jgbmc, jgbid));
            }
        }

        public MasterSingleQuery Master { get { return (MasterSingleQuery)base.Master; } }
    }
}

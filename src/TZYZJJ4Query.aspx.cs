/*
 * A query page whose combo boxes are filled from DBERP. The first load lists price tables, and the
 * chosen price table then decides which product catalogue entries appear. Every request hands the
 * master page, the query table and a PriceItemQuery to the SingleQueryBase base before InitPage
 * runs. QueryLogicValid screens the input ahead of the base validation. Two handlers keep
 * txtCLYLZDDH and chkYCLQDCXWSZ from being used together.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.WorkFlow;

using BraraRia.N_WORKFLOW.Define;
using BraraRia.N_WORKFLOW.Management;

using BraraRia.N_PUBLIC;
using BraraRia.N_COMPRESS;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ4Query : SingleQueryBase
    {
        /// <summary>
        /// Protected controls are bound by ID from the page markup. QueryTalbe is passed to the
        /// base as the query table.
        /// </summary>
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel14;
        protected gtComboBox cbxCPMLID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtXLXHID;
        protected TableCell TableCell3;
        protected gtCheckBox chkXLXHIDJQPP;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxDYDJID;
        protected gtCheckBox chkYCLQDCXWSZ;
        protected gtLabel GtLabel16;
        protected gtTextBox txtCLYLZDDH;
        protected gtLabel GtLabel3;
        protected gtTextBox txtXLJGID;
        protected gtLabel GtLabel5;
        protected gtNumTextBox txtZXJMSDY;
        protected gtLabel GtLabel6;
        protected gtNumTextBox txtZXJMSXY;
        protected gtLabel GtLabel7;
        protected gtNumTextBox txtZXJMZDY;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtZXJMZXY;

        public MasterSingleQuery Master
        {
            // Casts the base master page, so a master of any other type throws
            // InvalidCastException when this property is read.
            get { return (MasterSingleQuery)base.Master; }
        }
        /// <summary>
        /// One query object per page instance, passed to the base on every load.
        /// </summary>
        private PriceItemQuery queryentity = new PriceItemQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860047;
            UMName = "按型号电压芯线结构主芯截面范围调表价";

            // These assignments run on every request, postbacks included, so the base has them
            // before InitPage.
            CurMaster = Master;
            CurQueryTable = QueryTalbe;               //-- 传入表格
            CurQueryEntity = (TBaseNamedQuery)queryentity;         // --传入主体
            // Only the combo filling is limited to the first load, so postbacks keep the user's
            // selections.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // Checks run in order and stop at the first failure, each with its own message; the
            // first requires a price table to be chosen.
            if (cbxJGBID.SelectedValue.Trim() == "")
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            string xlxh = txtXLXHID.Text.Trim();
            // Empty entries are dropped, so 'A,,B' counts as two models and needs the exact-match
            // box, while 'A,' counts as one and passes.
            string[] ss = xlxh.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ss.Length > 1 && !chkXLXHIDJQPP.Checked)
            {
                ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }

            // Any of the four section bounds below 0 rejects the query. Base validation runs only
            // after every check here has passed.
            if (txtZXJMSDY.Value < 0 || txtZXJMSXY.Value < 0 || txtZXJMZDY.Value < 0 || txtZXJMZXY.Value < 0)
            {
                ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }
            return base.QueryLogicValid();
        }

        /// <summary>
        /// 初始化调价表和电压等级
        /// </summary>
        private void InitControl()
        {
            ///初始化调价表
            TDatabase ormDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ormSQL = new SqlBuilder(ormDatabase);
            // Lists the price tables with MXBH 'JZJ' and TJYS '4', ordered by ID.
            ormSQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where ");
            ormSQL.Add("XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='4' order by XLXSJGB_JGBID");

            DataSet dataset = ormDatabase.OpenDataSet(ormSQL);

            //---更新某表的控件值
            cbxJGBID.ClearItems();

            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string JGBID = dataset.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs = dataset.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = dataset.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = dataset.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty validity dates show as '--'; others pass through
                // CMISproConvert.ConvertDate. Example: ID A1 with no dates and no name gives the
                // text 'A1|--至--' and the value A1; a name adds '|name' to the text.
                if (yxqs.Equals(""))
                    yxqs = "--";
                else
                    yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals(""))
                    yxqz = "--";
                else
                    yxqz = CMISproConvert.ConvertDate(yxqz);
                if (JGBMC.Equals(""))
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + yxqs + "至" + yxqz, JGBID));
                else
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + yxqs + "至" + yxqz+"|"+JGBMC, JGBID));
            }
            // Refills the product catalogue combo for whichever price table is now selected. The
            // handler never reads its arguments, so passing nulls is harmless.
            cbxJGBID_SelectedIndexChanged(null, null);
            // The voltage list skips rows whose TYBZ is 'Y', treating a null TYBZ as 'N', and
            // follows XH order. ID and display text are both DYDJID.
            TComboBox.SetComboBox("DBERP", cbxDYDJID,
                                      "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
        }

        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ormSQL = new SqlBuilder(database);
            ormSQL.Clear();
            ormSQL.Add("SELECT DISTINCT  XLXSCPML_CPMLID,XLXSCPML_CPMLMC");
            ormSQL.Add(" FROM XLXSJGBYZZ4 ");
            // AA matches the model with its voltage, comparing a null voltage as a single space;
            // BB matches the model's blank-voltage entry. The catalogue comes from AA when one is
            // found and otherwise from BB. Rows left without a catalogue are dropped by the where
            // clause.
            ormSQL.Add(" LEFT JOIN XLXSBJTJXHML AA ON AA.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ4_XLXHID AND AA.XLXSBJTJXHML_DYDJID = isnull( XLXSJGBYZZ4_DYDJID, ' ' )");
            ormSQL.Add(" LEFT JOIN XLXSBJTJXHML BB ON BB.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ4_XLXHID AND BB.XLXSBJTJXHML_DYDJID = ' '");
            ormSQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end");
            ormSQL.Add(" where XLXSJGBYZZ4_JGBID=:pJGBID and ISNULL(XLXSCPML_CPMLID, ' ') <>' '");
            ormSQL.Add(" ORDER BY XLXSCPML_CPMLID");

            ormSQL.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
            DataSet dataset = database.OpenDataSet(ormSQL);

            cbxCPMLID.ClearItems();
            // A blank item and a '空' item always come before the catalogue IDs, so the list is
            // never empty even when the query returns no rows.
            cbxCPMLID.Items.Add(new ListItem("", ""));
            cbxCPMLID.Items.Add(new ListItem("空", "空"));
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string cpmlid = dataset.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim();
                string cpmlmc = dataset.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                if (!cpmlid.Equals(""))
                    cbxCPMLID.Items.Add(new ListItem(cpmlmc, cpmlid));
            }
        }

        protected void txtCLYLZDDH_OnTextChanged(object Sender, EventArgs e)
        {
            // A value in this text box clears and disables the check box. Emptying the text box
            // enables the check box again without re-checking it.
            if (!string.IsNullOrEmpty(txtCLYLZDDH.Text.Trim()))
            {
                chkYCLQDCXWSZ.Checked = false;
                chkYCLQDCXWSZ.Enabled = false;
            }
            else
            {
                chkYCLQDCXWSZ.Enabled = true;
            }
        }

        protected void chkYCLQDCXWSZ_OnCheckedChanged(object Sender, EventArgs e)
        {
            // Checking the box clears the text box; unchecking leaves the text box alone.
            if (chkYCLQDCXWSZ.Checked)
                txtCLYLZDDH.Text = "";
        }



    }
}

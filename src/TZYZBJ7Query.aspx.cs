/*
 * Builds the search conditions for a price-adjustment query. PriceAdjustQueryFields registers the
 * filter fields, and on every request Page_Load hands that entity, the master page and QueryTalbe
 * to the SingleQueryBase machinery. On the first load, InitControl fills the price-table combo
 * from XLXSJGB. It then calls the price-table selection handler directly, so the product-catalogue
 * combo matches the selected table, and fills the model and voltage combos from their own tables.
 * QueryLogicValid requires a price table and non-negative bounds before deferring to the base
 * check. The checkbox and order-number handlers keep those two inputs from both being set.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Registers eleven query fields in a fixed order. JGBID is the only one passed false as a
    /// third argument. The four ZXJM fields are bounds whose labels end in &gt;= or &lt;=, and they
    /// match the four numeric boxes that QueryLogicValid checks.
    /// </summary>
    public class PriceAdjustQueryFields : TBaseNamedQuery
    {
        public PriceAdjustQueryFields()
        {
            this.AddFieldDefs("JGBID", "调价表", false);
            this.AddFieldDefs("CPMLID", "产品目录");
            this.AddFieldDefs("XLXHID", "型号");
            this.AddFieldDefs("DYDJID", "电压等级");
            this.AddFieldDefs("XLJGID", "芯线结构");
            this.AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            this.AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            this.AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            this.AddFieldDefs("ZXJMZXY", "主芯截面止<=");
            this.AddFieldDefs("YCLQDCXWSZ", "依材料清单查询未设置型号+电压");
            this.AddFieldDefs("CLYLZDDH", "材料用量制定单号");
            
        }
    }
    public partial class TZYZBJ7Query : SingleQueryBase
    {
        /// <summary>
        /// One instance per page object, handed to the base class as CurQueryEntity on every
        /// request.
        /// </summary>
        private PriceAdjustQueryFields queryentity = new PriceAdjustQueryFields();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID =100860031;
            UMName = "按型号电压芯线结构主芯截面范围调报价";
 
            // The page object is rebuilt for each request, so these members are assigned on every
            // load, including postbacks, before InitPage is called.
            CurMaster = Master;
            CurQueryTable = QueryTalbe; 
            CurQueryEntity = queryentity;
            
            // Lists are built only on the first load; InitControl clears the price-table combo, so
            // rebuilding it on a postback would discard the user's choice.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

   

        /// <summary>
        /// Checks run in order and the first failure shows its message and returns false. For
        /// example, a main-core start lower bound of -1 fails here even when a table is picked.
        /// Zero is accepted; only values below zero are rejected.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            else if (txtZXJMSDY.Value < 0 || txtZXJMSXY.Value < 0 || txtZXJMZDY.Value < 0 || txtZXJMZXY.Value < 0)
            {
                ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }
            else
                return base.QueryLogicValid();
        }



        /// <summary>
        /// Loads only XLXSJGB rows with MXBH 'BJD' and TJYS '7', ordered by JGBID. Each item's
        /// value is the JGBID, and its text is ID|start至end, plus |name when a name exists. For
        /// example, ID J01 with both dates and the name blank shows as "J01|--至--".
        /// </summary>
        private void InitControl()
        {
          
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL1 = new SqlBuilder(DB);
            TSQL1.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='7' order by XLXSJGB_JGBID");
            DataSet DataSet1 = DB.OpenDataSet(TSQL1);

            cbxJGBID.ClearItems();
            for (int i = 0; i < DataSet1.Tables[0].Rows.Count; i++)
            {
                String sMXBH = DataSet1.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                String sYXQS = DataSet1.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                String sYXQZ = DataSet1.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                String sMXMC = DataSet1.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // A blank validity date is shown as "--" rather than passed to ConvertDate.
                if (sYXQS.Equals("")) sYXQS = "--"; else sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals("")) sYXQZ = "--"; else sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
                if (sMXMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(sMXBH + "|" + sYXQS + "至" + sYXQZ, sMXBH));
                else
                    cbxJGBID.Items.Add(new ListItem(sMXBH + "|" + sYXQS + "至" + sYXQZ + "|" + sMXMC, sMXBH));
            }


            // The handler ignores sender and e, so nulls are passed. This fills the catalogue
            // combo for whatever price table is selected after loading; if no rows were loaded, it
            // queries with an empty JGBID.
            cbxJGBID_SelectedIndexChanged(null, null);
          

            TComboBox.SetComboBox("DBERP", cbxXLXHID, @"select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, @"select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
        }

        /// <summary>
        /// Lists the distinct product catalogues reachable from the selected table's XLXSBJDYZZ7
        /// rows. AA matches on both model and voltage, with a null voltage treated as ' '. BB
        /// matches the model with a blank voltage. The CASE takes AA's catalogue when present and
        /// otherwise BB's, and rows that resolve to no catalogue are dropped.
        /// </summary>
        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL1 = new SqlBuilder(DB);
            TSQL1.Clear();
            TSQL1.Add("SELECT DISTINCT  XLXSCPML_CPMLID,XLXSCPML_CPMLMC");
            TSQL1.Add(" FROM XLXSBJDYZZ7 ");
            TSQL1.Add(" LEFT JOIN XLXSBJTJXHML AA ON AA.XLXSBJTJXHML_XLXHID = XLXSBJDYZZ7_XLXHID AND AA.XLXSBJTJXHML_DYDJID = isnull( XLXSBJDYZZ7_DYDJID, ' ' )");
            TSQL1.Add(" LEFT JOIN XLXSBJTJXHML BB ON BB.XLXSBJTJXHML_XLXHID = XLXSBJDYZZ7_XLXHID AND BB.XLXSBJTJXHML_DYDJID = ' '");
            TSQL1.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end");
            TSQL1.Add(" where XLXSBJDYZZ7_JGBID=:pJGBID and ISNULL(XLXSCPML_CPMLID, ' ') <>' '");
            TSQL1.Add(" ORDER BY XLXSCPML_CPMLID");
            TSQL1.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
            DataSet DataSet1 = DB.OpenDataSet(TSQL1);
            cbxCPMLID.ClearItems();
            // Two fixed leading items come before the query rows: a blank entry and a literal 空
            // entry whose value is the same text.
            cbxCPMLID.Items.Add(new ListItem("", ""));
            cbxCPMLID.Items.Add(new ListItem("空", "空"));
            for (int i = 0; i < DataSet1.Tables[0].Rows.Count; i++)
            {
                String sMXBH = DataSet1.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim();
                String sMXMC = DataSet1.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                if (!sMXBH.Equals(""))  cbxCPMLID.Items.Add(new ListItem(sMXMC, sMXBH));
            }
        }

        /// <summary>
        /// A non-blank order number (after trimming) unchecks and disables the checkbox. Clearing
        /// it re-enables the box but leaves it unchecked.
        /// </summary>
        protected void txtCLYLZDDH_OnTextChanged(object Sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txtCLYLZDDH.Text.Trim()))
            {
                chkYCLQDCXWSZ.Checked = false;
                chkYCLQDCXWSZ.Enabled = false;
            }
            else
            {
                chkYCLQDCXWSZ.Enabled = true;
            }
        }

        /// <summary>
        /// Checking the box clears the order number; unchecking leaves the text box untouched.
        /// </summary>
        protected void chkYCLQDCXWSZ_OnCheckedChanged(object Sender, EventArgs e)
        {
            if (chkYCLQDCXWSZ.Checked) txtCLYLZDDH.Text = "";
        }
        #region Web Form Designer generated code


        /// <summary>
        /// Direct cast of the page's master; a page placed under a different master type throws
        /// InvalidCastException here.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)((Page)this).Master; }
        }

        #endregion

    }
}

/*
 * Defines a query for adjustment rules stored in table XLXSTZYZ, alongside a web query page for
 * adjusting quote prices. PriceRuleEntity builds the rule SQL from a price-table id, an adjustment
 * basis code and an optional rule id, and it clears its result table before each run. TZYZBJAQuery
 * fills its filter controls from the DBERP database on the first request only. It refills the
 * product-category list from the chosen price table and keeps related filters consistent through
 * postback handlers. Before a query runs, QueryLogicValid demands a price table, and it demands
 * exact matching when several models are entered.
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
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Ctrl;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Maps the entity to table XLXSTZYZ in DBERP; its query lists the adjustment rules of one
    /// price table for one adjustment basis.
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSTZYZ", IsWf = false, IsWhr = true, IsAttach = false)]
    public class PriceRuleEntity : EntityObject
    {
        //加价方式(JJFS)：加价(元）JJ，加点(%) JD，扣点(%) KD,下点(%) MD,乘以系数MX,除以系数DX,乘以(%) MP
        public string sJGBID = "";
        /// <summary>
        /// AdjustBasisCode and sJGBID are always bound as parameters, while RuleId is optional.
        /// </summary>
        public string AdjustBasisCode = "";
        /// <summary>
        /// When RuleId is left empty, SetQuerySql adds no rule filter, and every rule of the price
        /// table and basis is returned.
        /// </summary>
        public string RuleId = "";

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder Sql = base.SetQuerySql();
            // The CASE turns the stored JJFS code into a readable formula label; for example, a
            // row with 'KD' shows 除以(1-扣点(%)). Any code not listed yields a single space.
            Sql.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,case XLXSTZYZ_JJFS when 'JJ' then '加价(元)' when 'JD' then '乘以(1+加点(%))' when 'KD' then '除以(1-扣点(%))' when 'MD' then '乘以(1-下点(%))' when 'DD' then '除以(1+下点(%))' ");
            // YZZ and XDZ are constant columns (0.0 and 'N') returned for every row; they are not
            // read from the table.
            Sql.Add(" when 'MX' then '乘以(系数)' when 'DX' then '除以(系数)' when 'MP' then '乘以(%)' else ' ' end as JJFS,0.0 as YZZ,'N' as XDZ");
            Sql.Add(" from XLXSTZYZ ");
            // Only rows of model number 'BJD' are read; both parameters are bound at the end from
            // AdjustBasisCode and sJGBID.
            Sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS=:pTJYS ");
            Sql.Add("   and XLXSTZYZ_JGBID=:pJGBID");
            if(!string.IsNullOrEmpty(RuleId))
            {
                // RuleId goes in through GetWhereEqual rather than as a bound parameter, and only
                // when it is non-empty.
                Sql.Add(" and "+CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", RuleId));
            }
            // Rules come back in their XSXH display order, with YZID breaking ties.
            Sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            Sql.ParamByName("pJGBID").Value = sJGBID;
            Sql.ParamByName("pTJYS").Value = AdjustBasisCode;
            return Sql;
        }

        public override bool Querying(SqlBuilder sql)
        {
            // Columns and rows are both cleared, so a rerun, possibly with a different RuleId,
            // starts from an empty table and keeps nothing from the previous result.
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);
        }
    }

    /// <summary>
    /// Both managers carry the same mapping (table XLXSTZYZ, Umid 100860041) and add no members;
    /// all their behaviour comes from EntityManager and the attribute.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860041, IsWorkFlow = false)]
    public class PriceRuleManager : EntityManager
    {
    }

    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860041, IsWorkFlow = false)]
    public class PriceRuleDetailManager : EntityManager
    {
    }

    public class TZYZBJAQuery : SingleQueryBase
    {
        /* 自动生成的界面主控件，请不要随意修改！ */
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel14;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPMLID;
        protected BraraRia.N_CONTROL.gtLabel lblXLXHID;
        protected BraraRia.N_CONTROL.gtTextBox txtXLXHID;
        protected System.Web.UI.WebControls.TableCell TableCell3;
        protected BraraRia.N_CONTROL.gtCheckBox chkXLXHIDJQPP;
        protected BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected BraraRia.N_CONTROL.gtTextBox GtTextBox1;
        protected BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLBZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected BraraRia.N_CONTROL.gtCheckedDropDownList drpDYDJID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel13;
        protected BraraRia.N_CONTROL.gtComboBox cbxTJDH;
        protected BraraRia.N_CONTROL.gtCheckBox chkYCLQDCXWSZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel16;
        protected BraraRia.N_CONTROL.gtTextBox txtCLYLZDDH;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPYT;
        protected BraraRia.N_CONTROL.gtLabel GtLabel10;
        protected BraraRia.N_CONTROL.gtCheckedDropDownList drpXLTXID;
        protected BraraRia.N_CONTROL.gtCheckBox chkRDT;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtComboBox cbxDTCLID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJFL;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox txtXLJGID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZJMS;
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZJMZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel11;
        protected BraraRia.N_CONTROL.gtCheckedDropDownList drpKZCL;
        protected BraraRia.N_CONTROL.gtCheckBox chkYZZWSZ;

        /* 自动生成的代码，请不要随意修改！ */
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is the same Umid as in the managers' mappings.
            UMID = 100860041;
            UMName ="按型号规格电压等级标准调报价";
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = (TBaseNamedQuery)this.queryentity;
            // Lists are loaded only on the first request, so postbacks keep the user's selections;
            // InitPage runs on every request.
            if (!IsPostBack) 
            {
                InitControl();
            }
            InitPage(); 
        }
        
        protected override bool QueryLogicValid()
        {
            // A price table is mandatory; otherwise the query is refused with a message.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            string sXLXHID = txtXLXHID.Text.Trim();
            // Models are comma-separated and empty entries are dropped. So "A,B" counts 2 and
            // needs exact matching, while "A,," counts 1 and passes.
            string[] sstrArr = sXLXHID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sstrArr.Length >= 2 && !chkXLXHIDJQPP.Checked )
            {
                ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }
            return base.QueryLogicValid();
        }

        /// <summary>
        /// Created with the page and handed to the base query as a TBaseNamedQuery in Page_Load.
        /// </summary>
        private PriceRuleModel queryentity = new PriceRuleModel();

        /*自动生成的初始化控件，请不要随意修改！ */
        private void InitControl()
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Sql = new SqlBuilder(Database);
            // Only price tables of model 'BJD' and basis 'A' are offered.
            Sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='A' order by XLXSJGB_JGBID");
            DataSet DataSet = Database.OpenDataSet(Sql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
            {
                string sJGBID = DataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string sYXQS = DataSet.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sYXQZ = DataSet.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sJGBMC = DataSet.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // A missing validity date shows as "--". So a table P1 with no start date reads
                // "P1|--至" followed by the converted end date, and the name is appended after
                // another "|" only when present.
                if (sYXQS.Equals("")) sYXQS = "--";
                else sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals("")) sYXQZ = "--";
                else sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
                if (sJGBMC.Equals(""))
                {
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                }
                else
                {
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + "|" + sJGBMC, sJGBID));
                }
            }
            // Clearing the builder before each new Add keeps earlier SQL text from being sent
            // again.
            Sql.Clear(); DataSet.Clear();
            // Voltage levels flagged TYBZ = 'Y' are excluded, while a null flag counts as 'N' and
            // is kept; each id doubles as its display text.
            Sql.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ");
            DataSet = Database.OpenDataSet(Sql);
            drpDYDJID.Items.Clear();
            for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
            {
                string ID = DataSet.Tables[0].Rows[i]["ID"].ToString().Trim();
                string Name = DataSet.Tables[0].Rows[i]["Name"].ToString().Trim();
                drpDYDJID.Items.Add(new ListItem(Name, ID));
            }
            Sql.Clear(); DataSet.Clear();
            Sql.Add("select distinct XLXHB_XLTXID from XLXHB where 1=1 order by XLXHB_XLTXID ");
            DataSet = Database.OpenDataSet(Sql);
            drpXLTXID.Items.Clear();
            for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
            {
                string ID = DataSet.Tables[0].Rows[i]["XLXHB_XLTXID"].ToString().Trim();
                // Blank XLTXID values are skipped.
                if (!ID.Equals(""))  drpXLTXID.Items.Add(new ListItem(ID, ID));
            }
            drpXLTXID.ShowValue = false;
            Sql.Clear(); DataSet.Clear();
            // Only KZCL rows whose WLID is a single space are listed.
            Sql.Add("select XLKZCLB_KZCLID,XLKZCLB_WLMC from XLKZCLB where XLKZCLB_WLID =' ' order by XLKZCLB_KZCLID ");
            DataSet = Database.OpenDataSet(Sql);
            drpKZCL.Items.Clear();
            for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
            {
                string ID = DataSet.Tables[0].Rows[i]["XLKZCLB_KZCLID"].ToString().Trim();
                string Name = DataSet.Tables[0].Rows[i]["XLKZCLB_WLMC"].ToString().Trim();
                drpKZCL.Items.Add(new ListItem(Name, ID));
            }
            // Fills cbxCPMLID for the price table now selected. It must run after cbxJGBID is
            // filled above, or the category list would be built for no selection.
            cbxJGBID_SelectedIndexChanged(null,null);

            TComboBox.SetComboBox("DBERP", cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", true);
            TComboBox.SetComboBox("DBERP", cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJFL, "select distinct XLDYDJB_DYDJFL as ID,XLDYDJB_DYDJFL as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID", true);
            // Only XLBZ ids shorter than 10 characters are offered.
            TComboBox.SetComboBox("DBERP", cbxXLBZ, " select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as Name from XLBZ where 1=1 and len(XLBZ_XLBZID) < 10 order by XLBZ_DZSC,XLBZ_PX,ID ", true);
            // Lists each distinct non-blank TJDH found in XLXSBJDYZZA.
            TComboBox.SetComboBox("DBERP", cbxTJDH, "select distinct XLXSBJDYZZA_TJDH AS ID,XLXSBJDYZZA_TJDH AS MC from XLXSBJDYZZA where 1=1 and isnull(XLXSBJDYZZA_TJDH,' ') <> ' ' order by XLXSBJDYZZA_TJDH", true);
        }

        /// <summary>
        /// Rebuilds the product-category list whenever the price table changes, and also once from
        /// InitControl.
        /// </summary>
        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Sql = new SqlBuilder(Database);
            Sql.Clear();
            Sql.Add("SELECT DISTINCT  XLXSCPML_CPMLID,XLXSCPML_CPMLMC");
            Sql.Add(" FROM XLXSBJDYZZA ");
            // The category of each priced model is looked up twice. AA matches the row's voltage
            // level, with a null level compared as a space, and BB matches the model's entry with
            // a blank level.
            Sql.Add(" LEFT JOIN XLXSBJTJXHML AA ON AA.XLXSBJTJXHML_XLXHID = XLXSBJDYZZA_XLXHID AND AA.XLXSBJTJXHML_DYDJID = isnull( XLXSBJDYZZA_DYDJID, ' ' )");
            Sql.Add(" LEFT JOIN XLXSBJTJXHML BB ON BB.XLXSBJTJXHML_XLXHID = XLXSBJDYZZA_XLXHID AND BB.XLXSBJTJXHML_DYDJID = ' '");
            // AA's category wins when found, otherwise BB's is used, and rows with neither are
            // dropped by the ISNULL test below. For example, model X priced at level 10kV, with no
            // 10kV entry but a blank-level entry, gets the blank-level category.
            Sql.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end");
            Sql.Add(" where XLXSBJDYZZA_JGBID=:pJGBID and ISNULL(XLXSCPML_CPMLID, ' ') <>' '");
            Sql.Add(" ORDER BY XLXSCPML_CPMLID");
            Sql.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
            DataSet DataSet = Database.OpenDataSet(Sql);
            cbxCPMLID.ClearItems();
            // The list always starts with a blank entry and a literal "空" entry, ahead of the
            // categories found.
            cbxCPMLID.Items.Add(new ListItem("", ""));
            cbxCPMLID.Items.Add(new ListItem("空", "空"));
            for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
            {
                string sCPMLID = DataSet.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim();
                string sCPMLMC = DataSet.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                if (!sCPMLID.Equals(""))  cbxCPMLID.Items.Add(new ListItem(sCPMLMC, sCPMLID));
            }
        }

        /// <summary>
        /// Ticks exact matching automatically as soon as two or more models are entered, the same
        /// rule that QueryLogicValid enforces.
        /// </summary>
        protected void txtXLXHID_OnTextChanged(object Sender, EventArgs e)
        {
            if (!txtXLXHID.Text.Trim().Equals(""))
            {
                string sXLXHID = txtXLXHID.Text.Trim();
                string[] sstrArr = sXLXHID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (sstrArr.Length >= 2 )
                {
                    if (!chkXLXHIDJQPP.Checked)
                    {
                        chkXLXHIDJQPP.Checked = true;
                    }
                }
            }
        }
        
        protected void chkXLXHIDJQPP_OnCheckedChanged(object Sender, EventArgs e)
        {
            // With two or more models nothing is changed here; an unticked box is still caught by
            // QueryLogicValid at query time.
            string sXLXHID = txtXLXHID.Text.Trim();
            string[] sstrArr = sXLXHID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sstrArr.Length >= 2)
            {

            }
            else
            {
                txtXLXHID_OnTextChanged(null,null);
            }
        }

        /// <summary>
        /// Typed text and chkYCLQDCXWSZ exclude each other. Typing text unticks and locks the box,
        /// and emptying the text unlocks the box without ticking it.
        /// </summary>
        protected void txtCLYLZDDH_OnTextChanged(object Sender, EventArgs e)
        {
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
            // Ticking the box clears the text, so these handlers leave at most one of the two
            // filters set.
            if (chkYCLQDCXWSZ.Checked) txtCLYLZDDH.Text = "";
        }

        /// <summary>
        /// Returns the master page typed as MasterSingleQuery; the cast throws InvalidCastException
        /// if the page uses another master type.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }
    }
}

/*
 * Defines an entity mapped to a DBERP table, a named query's field list, a grid list page and two
 * query pages for cable sales quoting. The list page builds its own select SQL and puts it on its
 * shared entity before each standard query, page change and successful delete, then binds the
 * grid. The grid's single data key is read into link parameters for each data row and into delete
 * parameters for the selected row. Both query pages fill a price-table combo box from XLXSJGB on
 * first load and require a price table before the base query validation runs. In each Page_Load,
 * module identity, master and entity are assigned before InitPage is called.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using System.Data.SqlClient;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Binds the entity to table XLXSJGBYZZ1 in database DBERP under UMID 100860017, with
    /// IsWorkFlow and UseWhr both false.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ1", Umid = 100860017, IsWorkFlow = false, UseWhr = false)]
    public class TZYZJJ_YZXZEntity : EntityManager
    {
        /// <summary>
        /// Empty constructor; all behaviour comes from EntityManager together with the TableMap
        /// attribute above.
        /// </summary>
        public TZYZJJ_YZXZEntity() { }
    }
    public class PriceItemQuery : TBaseNamedQuery
    {
        public PriceItemQuery()
            :
            base()
        {
            // Each call registers a field key with its caption; only JGBID passes false as a third
            // argument, and the rest use the default.
            this.AddFieldDefs("JGBID", "调价表", false);
            this.AddFieldDefs("CPMLID", "产品目录");
            this.AddFieldDefs("XLXHID", "型号");
            this.AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            this.AddFieldDefs("DYDJID", "电压等级");
            this.AddFieldDefs("XLJGID", "芯线结构");
            // These four keys bound the main-core cross-section range: its start from above and
            // below, then its end from above and below.
            this.AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            this.AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            this.AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            this.AddFieldDefs("ZXJMZXY", "主芯截面止<=");
            this.AddFieldDefs("YCLQDCXWSZ", "依材料清单查询未设置型号+电压");
            this.AddFieldDefs("CLYLZDDH", "材料用量制定单号");

        }
    }
    /// <summary>
    /// List page over table XLXSBJDYZZEBSY2, keyed by XLXSBJDYZZEBSY2_XLJBXHID.
    /// </summary>
    public class TZYZBJE_BSY2List : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        /// <summary>
        /// Shared by every handler below; its EntityTable.QuerySelSql is overwritten with
        /// GetQuerySelSQL before each query or rebind.
        /// </summary>
        private TZYZBJE_BSY2 entity = new TZYZBJE_BSY2();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The module id and name match those of TZYZBJEQuery below.
            this.UMID = 100860086;
            UMName = "按型号电压主芯截面范围报价数量区间调报价";
            this.CurMaster = this.Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;

            // Detail page opened from the grid, with a width of 750 and a height of 600.
            this.sURLTarget = "TZYZBJE_BSY2Info.aspx";
            this.PageWidth = 750;
            this.PageHeight = 600;
            // Single key that RowDataBound and BeforeDelete read back through
            // grdContentGrid.DataKeys.
            this.DataKeyNames = new string[] { "XLXSBJDYZZEBSY2_XLJBXHID" };
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;

            this.InitPage();
            // On first load the standard query is run directly with null arguments, so the grid is
            // filled without a user action.
            if (!Page.IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }


        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL must be set before the base call so the base query and the following
            // GridDataBind both use this select.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind((GridView)grdContentGrid, tSession);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows have an entry in DataKeys at their RowIndex; header and footer rows
            // are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Passes the trimmed key of each bound row into LinkPageParam under the same
                // column name.
                this.LinkPageParam.AddString("XLXSBJDYZZEBSY2_XLJBXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZEBSY2_XLJBXHID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Clearing the selection keeps an index picked on the old page from pointing at a
            // different row on the new one.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Needs a selected row: the key is read at SelectedIndex and placed in entity.Param
            // before the base delete runs.
            entity.Param.Add("XLXSBJDYZZEBSY2_XLJBXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZEBSY2_XLJBXHID"].ToString().Trim());
           
            base.BeforeDelete(db, ref  ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // When the base reports failure nothing is rebound and false is returned; otherwise
            // the grid is requeried and its selection cleared.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;

            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind((GridView)grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Adds nothing to the base behaviour.
            base.AfterDelete(db, ref  ActionIsDone);
        }
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder sb = new StringBuilder();

            // Selects five columns; "where 1=1" gets no further condition, so every row of the
            // table is returned, ordered by key.
            sb.AppendLine("    select XLXSBJDYZZEBSY2_XLJBXHID, XLXSBJDYZZEBSY2_BZ,   ");
            sb.AppendLine("            XLXSBJDYZZEBSY2_WHR, XLXSBJDYZZEBSY2_WHRID,XLXSBJDYZZEBSY2_WHSJ from XLXSBJDYZZEBSY2  ");
            sb.AppendLine("where 1=1 ");

            sb.AppendLine(" order by XLXSBJDYZZEBSY2_XLJBXHID ");
            return sb;
        }
        /// <summary>
        /// Hides the base Master with a typed cast; a master page of another type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)Page.Master;
            }
        }
    }
    /// <summary>
    /// Query page with price table, product catalogue, model, voltage, a checkbox, a text box and
    /// four main-core and four quote-quantity bounds.
    /// </summary>
    public class TZYZBJEQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel14;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPMLID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected BraraRia.N_CONTROL.gtCheckBox chkYCLQDCXWSZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel16;
        protected BraraRia.N_CONTROL.gtTextBox txtCLYLZDDH;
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


        private PriceFactorZoneQuery queryentity = new PriceFactorZoneQuery();
        public new MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860086;
            UMName = "按型号电压主芯截面范围报价数量区间调报价";
            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = queryentity;
            // InitControl runs only on the first request and before InitPage; postbacks keep
            // whatever the controls already hold.
            if (!Page.IsPostBack)
            {
                InitControl();//预先设置界面
            }
            this.InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // Checks run in order and the first failure shows its message and returns false: empty
            // price table, then any negative section bound, then any negative quantity bound; e.g.
            // -1 in txtBJSLZDY passes the first two checks and fails the third.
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
            else if (txtBJSLSDY.Value <0|| txtBJSLSXY.Value <0 || txtBJSLZDY.Value < 0 || txtBJSLZXY.Value < 0)
            {
                ShowMessage("报价数量查询不允许小于0！");
                return false;
            }
            else
                return base.QueryLogicValid();
        }
        private void InitControl()
        {
            // Loads price tables whose XLXSJGB_MXBH is 'BJD' and XLXSJGB_TJYS is 'E'; each item's
            // value is the id.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='E' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string jgbid = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Blank dates show as "--", so an id A1 with a start date, no end date and no name
                // displays as "A1|<converted start>至--"; a name, when present, is appended after
                // another "|".
                if (yxqs.Equals("")) yxqs = "--"; else yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals("")) yxqz = "--"; else yxqz = CMISproConvert.ConvertDate(yxqz);
                if (jgbmc.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz, jgbid));
                else
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz + "|" + jgbmc, jgbid));
            }
            // Calls the change handler directly so the catalogue combo matches the price table
            // selected after loading.
            cbxJGBID_SelectedIndexChanged(null,null);

            // Model and voltage lists leave out rows whose TYBZ is 'Y', with null treated as 'N';
            // voltages are ordered by XLDYDJB_XH rather than by id.
            TComboBox.SetComboBox("DBERP", cbxXLXHID , "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
        }
        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Lists the distinct catalogues reachable from rows of XLXSBJDYZZE under the selected
            // price table.
            sql.Clear();

            sql.Add("SELECT DISTINCT  XLXSCPML_CPMLID,XLXSCPML_CPMLMC");
            sql.Add(" FROM XLXSBJDYZZE ");
            //有配置特价型号有配置按电压
            sql.Add(" LEFT JOIN XLXSBJTJXHML AA ON AA.XLXSBJTJXHML_XLXHID = XLXSBJDYZZE_XLXHID AND AA.XLXSBJTJXHML_DYDJID = isnull( XLXSBJDYZZE_DYDJID, ' ' )");
            //有配置特价型号但没有配置按电压
            sql.Add(" LEFT JOIN XLXSBJTJXHML BB ON BB.XLXSBJTJXHML_XLXHID = XLXSBJDYZZE_XLXHID AND BB.XLXSBJTJXHML_DYDJID = ' '");
            // AA's catalogue wins over BB's: a model with an AA row in C1 and a BB row in C2 is
            // listed under C1, and only BB applies when AA has no match.
            sql.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end");
            // Rows with no resolved catalogue are dropped, because the null or blank id becomes a
            // single space and fails the test.
            sql.Add(" where XLXSBJDYZZE_JGBID=:pJGBID and ISNULL(XLXSCPML_CPMLID, ' ') <>' '");
            sql.Add(" ORDER BY XLXSCPML_CPMLID");
            // The price table id is bound as a named parameter, not concatenated into the SQL.
            sql.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
            DataSet ds = db.OpenDataSet(sql);
            cbxCPMLID.ClearItems();
            // The list always begins with a blank item and an item whose text and value are both
            // "空", then one item per non-blank catalogue id, shown by name.
            cbxCPMLID.Items.Add(new ListItem("", ""));
            cbxCPMLID.Items.Add(new ListItem("空", "空"));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string cpmlid = ds.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim();
                string cpmlmc = ds.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                if (!cpmlid.Equals("")) cbxCPMLID.Items.Add(new ListItem(cpmlmc, cpmlid));
            }

        }
        protected void txtCLYLZDDH_OnTextChanged(Object Sender, EventArgs e)
        {
            // Text in txtCLYLZDDH and the checkbox exclude each other: entering text unchecks and
            // disables the box, and clearing the text enables it again.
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
        protected void chkYCLQDCXWSZ_OnCheckedChanged(Object Sender, EventArgs e)
        {
            // Checking the box clears the text, the other half of the same rule.
            if (chkYCLQDCXWSZ.Checked) txtCLYLZDDH.Text = "";
        }
    }
    /// <summary>
    /// Query page that offers only the price-table selection.
    /// </summary>
    public class TZYZBJDQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGBID;


        private PriceAdjustQuery queryentity = new PriceAdjustQuery();

        public new MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860085;
            UMName = "按颜色主芯截面范围调报价";
            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = queryentity;
            if (!Page.IsPostBack)
            {
                InitControl();//预先设置界面
            }
            this.InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // The price table is the only check made here before the base validation.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            else
                return base.QueryLogicValid();
        }
        private void InitControl()
		{
            // Same loading as TZYZBJEQuery, but for XLXSJGB_TJYS 'D', and no other combo box is
            // refreshed afterwards.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='D' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string jgbid   = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs    = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz    = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc    = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                if (yxqs.Equals("")) yxqs = "--"; else yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals("")) yxqz = "--"; else yxqz = CMISproConvert.ConvertDate(yxqz);
                if (jgbmc.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz, jgbid));
                else
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz+"|"+jgbmc, jgbid));
            }
		}
    }
}

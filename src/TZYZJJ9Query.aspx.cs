/*
 * Condition page for a table-price adjustment query. It filters on the chosen JGBID table, a
 * product catalog, model ids, a spec, voltage grade, a material document and core section bounds.
 * InitControl fills the table list and then calls cbxJGBID_SelectedIndexChanged itself, so the
 * catalog list matches the first selected table. That handler rebuilds the catalog list from the
 * selected table's rows. QueryLogicValid requires a table, and requires exact matching when more
 * than one model id is entered. The two last handlers keep the material-document text and the
 * chkYCLQDCXWSZ box from being used together.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Common;
using BraraRia.N_MISPRO.ERP;
using BraraRia.N_MISPRO.AppModule;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ9Query : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }
        #region 页面变量

        /// <summary>
        /// Becomes the shared CurQueryEntity read by the base class.
        /// </summary>
        private ListPriceByCoreStructureQuery queryentity = new ListPriceByCoreStructureQuery();

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
           
            UMID = 100860160;   //按型号规格价格增减系数--调价--查询
            UMName = "按型号规格电压调表价";
            // 常用变量初始化
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            
            CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // A table must be chosen before any other check.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("调价表--不允许为空！");
                return false;
            }
            string strXLXHIDS = txtXLXHID.Text.Trim();
            // Splits on commas and drops empty entries: "A,,B," gives two ids and needs exact
            // matching, while "A," gives one and passes.
            string[] sarrXLXHIDS = strXLXHIDS.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if(sarrXLXHIDS.Length >= 2 && chkXLXHIDJQPP.Checked == false)
            {
                this.ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }
           

            return base.QueryLogicValid();
          
        }
        
        private void InitControl()
        {
            //调价表的有效起始及终止之间JGB+有效日期
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Uses the MXBH code 'JZJ' and the TJYS code '9', unlike the sibling pages.
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='9' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                if (YXQS.Equals("")) YXQS = "--";
                else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--";
                else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                if(JGBMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                else
                    cbxJGBID.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
            }
            // Called directly with null arguments to fill cbxCPMLID for the table now selected. If
            // the list is empty, the catalog query runs with an empty pJGBID.
            cbxJGBID_SelectedIndexChanged(null,null);
          
            // Voltage grades exclude rows whose TYBZ is 'Y'.
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);

        }

        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the distinct catalogs reachable from the selected table's XLXSJGBYZZ9 rows.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("SELECT DISTINCT  XLXSCPML_CPMLID,XLXSCPML_CPMLMC");
            sql.Add(" FROM XLXSJGBYZZ9 "); //按型号规格同导体电压增减系数调价
            // Join AA matches the model and the row's voltage, with a null voltage compared as '
            // '. Join BB matches the model with a blank voltage. The CASE takes AA's catalog and
            // falls back to BB's when AA has none.
            sql.Add(" LEFT JOIN XLXSBJTJXHML AA ON AA.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ9_XLXHID AND AA.XLXSBJTJXHML_DYDJID = isnull( XLXSJGBYZZ9_DYDJID, ' ' )");
            sql.Add(" LEFT JOIN XLXSBJTJXHML BB ON BB.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ9_XLXHID AND BB.XLXSBJTJXHML_DYDJID = ' '");
            sql.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end");
            // Rows whose catalog could not be resolved are dropped, because a null catalog id
            // becomes ' '.
            sql.Add(" where XLXSJGBYZZ9_JGBID=:pJGBID and ISNULL(XLXSCPML_CPMLID, ' ') <>' '");
            sql.Add(" ORDER BY XLXSCPML_CPMLID");
            sql.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
            DataSet ds = db.OpenDataSet(sql);
            // The list is rebuilt each time and always starts with an empty item and an item whose
            // text and value are both "空", ahead of the queried catalogs.
            cbxCPMLID.ClearItems();
            cbxCPMLID.Items.Add(new ListItem("", ""));
            cbxCPMLID.Items.Add(new ListItem("空", "空"));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string CPMLID = ds.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim();
                string CPMLMC = ds.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                // Skips ids that trim to empty.
                if (!CPMLID.Equals(""))
                    cbxCPMLID.Items.Add(new ListItem(CPMLMC, CPMLID));
            }
        }
       

        protected void txtCLYLZDDH_OnTextChanged(Object Sender, EventArgs e)
        {
            // Typing a document number unchecks and disables the box; clearing the text re-enables
            // the box but leaves it unchecked.
            if (!string.IsNullOrEmpty(txtCLYLZDDH.Text.Trim()))
            {
                chkYCLQDCXWSZ.Checked = false;
                chkYCLQDCXWSZ.Enabled = false;
            }else
            {
                chkYCLQDCXWSZ.Enabled = true;

            }
        }
        protected void chkYCLQDCXWSZ_OnCheckedChanged(Object Sender, EventArgs e)
        {
            // Checking the box clears the document text; unchecking it leaves the text as it is.
            if (chkYCLQDCXWSZ.Checked)
                txtCLYLZDDH.Text = "";
        }

    }
}

/*
 * Query page for per-ton material-weight price adjustment. On the first load it fills the
 * price-table dropdown, the voltage-level checklist and a third combo box from the DBERP database.
 * On every request it hands the master page, the query table and the query model to
 * SingleQueryBase, then calls InitPage. Before a query runs, QueryLogicValid requires a price
 * table to be chosen. When several comma-separated models are entered, it also requires the
 * exact-match box to be ticked.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.CacheEntity;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Common;
using BraraRia.N_MODEL.DEMO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ8Query : SingleQueryBase
    {
        #region Fields

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected global::BraraRia.N_CONTROL.gtLabel lblXLXHID;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLXHID;
        protected global::System.Web.UI.WebControls.TableCell TableCell3;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkXLXHIDJQPP;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected global::BraraRia.N_CONTROL.gtTextBox GtTextBox1;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel13;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLBZ;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList drpDYDJID;

        #endregion

        /// <summary>
        /// Query model handed to the base class as CurQueryEntity; a fresh instance exists for each
        /// page object, so for each request.
        /// </summary>
        private WeightSurchargeQueryModel queryentity = new WeightSurchargeQueryModel();
        protected global::System.Web.UI.WebControls.Table QueryTalbe;

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID and UMName are set on every request, postbacks included, before the base-class
            // wiring below.
            UMID = 100860096;
            this.UMName = "按材料重量每吨加价调表价";

            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            // Lists are queried only on the first load; InitControl clears each list before
            // filling it, so rerunning it on a postback would wipe the user's selections.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // A blank or whitespace-only price-table selection stops the query with a message
            // before any other check runs.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false ;
            }
            else
            {
                string strqueryxhbh = this.txtXLXHID.Text.Trim();
                //获取序列型号多个查询
                string[] temp;
                char[] splitter = { ',' };
                // RemoveEmptyEntries drops empty pieces, so "A,,B" counts as two models and needs
                // the exact-match box, while "A," counts as one model and passes.
                temp = strqueryxhbh.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                if (temp.Length >= 2 && !this.chkXLXHIDJQPP.Checked)
                {
                    ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                    return false;
                }
                // The base class's own validation runs only after both local checks pass.
                return base.QueryLogicValid();
            }
                
           
        }

        void InitControl()
        {
            // Both queries below share one database handle and one SqlBuilder; the builder is
            // cleared between them so the second SQL is not appended to the first.
            TDatabase _DbSerial = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TdsSQLSerial = new SqlBuilder(_DbSerial);
            //调价表
            TdsSQLSerial.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='8' order by XLXSJGB_JGBID");
            DataSet _dss = _DbSerial.OpenDataSet(TdsSQLSerial);
            cbxJGBID.ClearItems();
            for (int i = 0; i < _dss.Tables[0].Rows.Count; i++)
            {

                string id = _dss.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string riqi = _dss.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string riqi1 = _dss.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string mingcheng = _dss.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Missing dates display as "--". For example, ID J01 with no start date and no
                // name becomes "J01|--至" followed by the converted end date, with the bare ID as
                // the item value.
                if (riqi.Equals(""))
                    riqi = "--";
                else
                    riqi = CMISproConvert.ConvertDate(riqi);

                if (riqi1.Equals(""))
                    riqi1 = "--";
                else
                    riqi1 = CMISproConvert.ConvertDate(riqi1);

                // The name is added as a third "|" segment only when it is non-empty.
                if (mingcheng.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(id + '|' + riqi + "至" + riqi1, id));
                else
                    cbxJGBID.Items.Add(new ListItem(id + '|' + riqi + "至" + riqi1 + '|' + mingcheng, id));
            }
            TdsSQLSerial.Clear();
            _dss.Clear();


            //电压等级
            TdsSQLSerial.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ");
            // Voltage levels whose XLDYDJB_TYBZ is 'Y' are excluded, and a null flag counts as
            // 'N'. The ID serves as both text and value, and rows follow XLDYDJB_XH order.
            _dss = _DbSerial.OpenDataSet(TdsSQLSerial);
            this.drpDYDJID.Items.Clear();
            for (int i = 0; i < _dss.Tables[0].Rows.Count; i++)
            {
                string id = _dss.Tables[0].Rows[i]["ID"].ToString().Trim();
                string mc = _dss.Tables[0].Rows[i]["Name"].ToString().Trim();

                this.drpDYDJID.Items.Add(new ListItem(mc, id));
            }
            // The third combo lists XLBZ rows whose IDs are shorter than 10 characters, ordered by
            // XLBZ_DZSC, then XLBZ_PX, then ID.
            TComboBox.SetComboBox("DBERP", cbxXLBZ, " select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as Name from XLBZ where 1=1 AND len(XLBZ_XLBZID) < 10  order by XLBZ_DZSC,XLBZ_PX,ID ", true);
        }
        public MasterSingleQuery Master
        {
            get
            {
                // The cast throws InvalidCastException if the page's master is not a
                // MasterSingleQuery, so this page must use that master.
                return (MasterSingleQuery)this.Page.Master;
            }
        }
    }

}

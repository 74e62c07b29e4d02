/*
 * Query page for module 100860062. It registers its control table and a SalesQuoteQuery entity
 * with SingleQueryBase and fills the filter drop-downs on first load. It blocks multi-model
 * searches unless exact model matching is ticked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Page;
using Newtonsoft.Json;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Linq;

namespace BraraRia.CableSalesQuote
{
    public partial class XSBJYWPZ_BJXDWLQuery : SingleQueryBase 
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860062;
            this.UMName = "销售报价业务配置";
            base.CurMaster = Master;
            //把列表赋值进来
            base.CurQueryTable = QueryTalbe;
            //调用实体类
            base.CurQueryEntity = (TBaseNamedQuery)queryentity;
            if (!IsPostBack)
            {
                InitControl();
            }

            //以下必须放在最后
            base.InitPage();

        }      
        protected override bool QueryLogicValid()
        {
            // txtXLXHID is split on commas with empty pieces dropped. "A,B" counts as two models
            // and needs chkXLXHIDJQPP ticked, while "A," counts as one. Only input that passes
            // reaches the base validation.
            string StrXLXHID = txtXLXHID.Text.Trim();
            string[] array = StrXLXHID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (array.Length >= 2 && chkXLXHIDJQPP.Checked == false)
            {
                this.ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }
            return base.QueryLogicValid();
        }
        private void InitControl()
        {

            //电压等级
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            // The voltage list is built by hand for the checked drop-down. Levels with
            // XLDYDJB_TYBZ = 'Y' are left out, a null flag counts as 'N', and items follow
            // XLDYDJB_XH order.
            SqlBuilder sql = new SqlBuilder(tdb);
            sql.Clear();
            sql.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ");
            DataSet dsid = tdb.OpenDataSet(sql);
            // Items are cleared before the rows are added, so the list holds only this query's
            // levels.
            cbxDYDJID.Items.Clear();
            for (int i = 0; i < dsid.Tables[0].Rows.Count; i++)
            {
                string ID = dsid.Tables[0].Rows[i]["ID"].ToString().Trim();
                string Name = dsid.Tables[0].Rows[i]["Name"].ToString().Trim();
                cbxDYDJID.Items.Add(new ListItem(Name, ID));
            }

            TComboBox.SetComboBox("DBERP", cbxXLBZ, " select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as Name from XLBZ where 1=1 order by XLBZ_DZSC,XLBZ_PX,ID ", true);

            // cbxYS is emptied, then refilled from XLYSB in XLYSB_XSXH, XLYSB_XLYSID order.
            cbxYS.ClearItems();
            TComboBox.SetComboBox("DBERP", cbxYS, "select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1 order by XLYSB_XSXH,XLYSB_XLYSID", false);

        }

        private SalesQuoteQuery queryentity = new SalesQuoteQuery();
    }
}

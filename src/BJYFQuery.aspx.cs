/*
 * Backs a freight query page that requires a freight calculation method to be chosen before any
 * query runs. Page_Load wires the module ID, the master, the query table and a BJYF_M entity into
 * SingleQueryBase and calls InitPage. Only on the first request does it fill the method combo.
 * QueryLogicValid blocks a query with an empty method and otherwise defers to the base check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    public class BJYFQuery : SingleQueryBase
    {
        protected Table QueryTable;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxYFJSFS;

        private BJYF_M qryEntity = new BJYF_M();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
            CurMaster = Master;
            CurQueryTable = QueryTable;
            CurQueryEntity = qryEntity;
            InitPage();
            if (!IsPostBack)
            {
                InitControl(); 
            }
        }

        protected override bool QueryLogicValid()
        {
            // An empty or whitespace-only selection stops the query with a message; the base
            // validation runs only once a value is chosen.
            if (cbxYFJSFS.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("运费计算方式不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }

        #region 方法

        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)this.Page.Master;
            }
        }

        private void InitControl()
        {
            // Codes 1 and 2 are always offered. Codes 3 and 4 are added only when module 100860084
            // is active, which is the same UMID the distance/weight freight query page sets.
            cbxYFJSFS.ClearItems();
            cbxYFJSFS.Items.Add(new ListItem("运价运重", "1"));
            cbxYFJSFS.Items.Add(new ListItem("运金比例", "2"));
            if(DSActiveModule.IsActiveModule(100860084))
            {
                cbxYFJSFS.Items.Add(new ListItem("运距运重", "3"));
                cbxYFJSFS.Items.Add(new ListItem("运距运件", "4"));
            }
        }
        #endregion

    }
}

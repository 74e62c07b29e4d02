/*
 * Backs a query page whose only added rule is that a summary mode must be chosen in cbxHZFS.
 * InitControl fills cbxHZFS with five fixed options on the first request. Page_Load registers the
 * page identifiers, query table and a QuoteProfitQuery entity with the base class before calling
 * InitPage. The check boxes take part only through the page markup and the base class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价利润 XLBJD_BJLR
    /// </summary>
    public class XLBJD_BJLRQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxHZFS;
        protected System.Web.UI.WebControls.TableCell TableCell1;
        protected BraraRia.N_CONTROL.gtCheckBox chkXSMX;
        protected System.Web.UI.WebControls.TableCell TableCell2;
        protected BraraRia.N_CONTROL.gtCheckBox chkXSXJ;
        protected System.Web.UI.WebControls.TableCell TableCell3;
        protected BraraRia.N_CONTROL.gtCheckBox chkWGXJ;
        new public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)base.Master; }
        }

        /// <summary>
        /// 页面加载方法
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These values and the query table and entity are set before base.InitPage() runs, and
            // the options are filled only when the page is not a postback.
            UMID = 100860008;
            UMName = @"线缆销售报价单价差 ";
            this.CurMaster = Master;
            base.CurQueryTable = QueryTalbe;
            base.CurQueryEntity = queryentity;
            base.InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// Blocks the query with a message when the selected summary mode value is blank, then
        /// defers to the base checks.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (cbxHZFS.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("汇总方式不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }

        //这里会初始化汇总方式，回传不丢失值
        private void InitControl()
        {
            // Clearing first keeps the five options, valued "1" to "5", from being added a second
            // time.
            cbxHZFS.ClearItems();
            cbxHZFS.Items.Add(new System.Web.UI.WebControls.ListItem("产品目录", "1"));
            cbxHZFS.Items.Add(new System.Web.UI.WebControls.ListItem("产品用途", "2"));
            cbxHZFS.Items.Add(new System.Web.UI.WebControls.ListItem("产品用途+铜铝产品", "3"));
            cbxHZFS.Items.Add(new System.Web.UI.WebControls.ListItem("非外购品按产品目录汇总+外购品合并汇总", "4"));
            cbxHZFS.Items.Add(new System.Web.UI.WebControls.ListItem("包号+产品目录", "5"));
        }

        /// <summary>
        /// This field is created with the page, so it is not null when Page_Load passes it to the
        /// base as CurQueryEntity.
        /// </summary>
        private QuoteProfitQuery queryentity = new QuoteProfitQuery();
    }
}

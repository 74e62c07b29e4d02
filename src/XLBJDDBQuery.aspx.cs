/*
 * Sets up the query-condition page for comparing quotes. On every request, Page_Load sets the
 * page's node id and title and hands the master page, the query table and the query entity to the
 * base class, and only then calls InitPage. On the first request only, it also fills the four
 * comparison dropdowns for quantity, list price, quote price and quote amount.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utils;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class XLBJDDBQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected BraraRia.N_CONTROL.gtComboBox QuantityComboBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox ListPriceComboBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox QuotePriceComboBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtComboBox QuoteAmountComboBox;

        /// <summary>
        /// 查询实体对象
        /// </summary>
        QuoteFieldsQuery queryentity = new QuoteFieldsQuery();

        public MasterSingleQuery Master
        {
            // The cast throws InvalidCastException if the page's master is not a
            // MasterSingleQuery, so the page must be hosted in that master.
            get { return (MasterSingleQuery)this.Page.Master; }

        }

        protected new void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860042;  //表单管理节点
            UMName = "报价单对比分析 ";

            CurMaster = Master;                 //设置自己的主模板窗体
            CurQueryTable = QueryTalbe;         //查询页面表 也可在查询页面Query标记TABLEID="gtTableBG"
            CurQueryEntity = queryentity;       //PageCode传入查询实体类,必须在InitPage前设置

            // This runs on every request, after the three Cur* values above are set. The dropdown
            // filling below runs only on the first request, so it is not repeated on postbacks.
            InitPage();

            if (!IsPostBack)
            {
                //查询条件页面初始化
                InitControl();
            }
        }

        /// <summary>
        /// Returns the base result unchanged, so this page adds no query-condition checks of its
        /// own.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            return base.QueryLogicValid();
        }



        /// <summary>
        /// Each of the four dropdowns gets the same three items, with text equal to value: an empty
        /// item for no condition, "相同" and "不同". ClearItems runs first so that a second call does
        /// not duplicate the entries.
        /// </summary>
        void InitControl()
        {
            QuantityComboBox.ClearItems();
            QuantityComboBox.Items.Add(new ListItem("", ""));
            QuantityComboBox.Items.Add(new ListItem("相同", "相同"));
            QuantityComboBox.Items.Add(new ListItem("不同", "不同"));
            QuantityComboBox.ShowValue = false;

            ListPriceComboBox.ClearItems();
            ListPriceComboBox.Items.Add(new ListItem("", ""));
            ListPriceComboBox.Items.Add(new ListItem("相同", "相同"));
            ListPriceComboBox.Items.Add(new ListItem("不同", "不同"));
            ListPriceComboBox.ShowValue = false;

            QuotePriceComboBox.ClearItems();
            QuotePriceComboBox.Items.Add(new ListItem("", ""));
            QuotePriceComboBox.Items.Add(new ListItem("相同", "相同"));
            QuotePriceComboBox.Items.Add(new ListItem("不同", "不同"));
            QuotePriceComboBox.ShowValue = false;

            QuoteAmountComboBox.ClearItems();
            QuoteAmountComboBox.Items.Add(new ListItem("", ""));
            QuoteAmountComboBox.Items.Add(new ListItem("相同", "相同"));
            QuoteAmountComboBox.Items.Add(new ListItem("不同", "不同"));
            QuoteAmountComboBox.ShowValue = false;
        }
}

}

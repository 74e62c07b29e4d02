/*
 * Query-condition page for the sales quote business configuration. On first load it fills the
 * sales-rep and series combo boxes from DBERP, and then InitPage runs on every load, using the
 * settings assigned beforehand.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

//引用库文件
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class SalesQuoteBusinessConfigQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel SeriesLabel;
        protected gtComboBox SeriesComboBox;
        protected gtLabel SalesRepLabel;
        protected gtComboBox SalesRepComboBox;
        protected gtLabel SellingPriceLabel;
        protected gtTextBox SellingPriceTextBox;

        private CableSpecQuery queryentity = new CableSpecQuery();

        //窗体装载
        protected void Page_Load(object sender, EventArgs e)
        {
            //====需要写的
            UMID = 100860062; //必须写
            UMName = "销售报价业务配置"; //必须写 功能菜单名称
            CurMaster = Master;
            CurQueryTable = QueryTalbe;

            CurQueryEntity = queryentity;

      

            //页面装载时的状态（只有第１次装载时才执行）
            if (!Page.IsPostBack)
            {
                // The combo boxes are filled only on first load, so a selection made before a
                // postback is not reset.
                InitControl();
            }
            InitPage();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {

            // Options come from XLYSB with XLYSID as the value and XLYSMC as the text, ordered by
            // XSXH and then ID.
            TComboBox.SetComboBox("DBERP", SalesRepComboBox, "select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1 order by XLYSB_XSXH,XLYSB_XLYSID", true);

            // Series options are the distinct XLJBXHID values in XLXSBJCPYS, each used as both the
            // ID and the display name.
            TComboBox.SetComboBox("DBERP", SeriesComboBox, "select distinct XLXSBJCPYS_XLJBXHID AS ID,XLXSBJCPYS_XLJBXHID AS NAME from XLXSBJCPYS where 1=1 order by ID ", true);
            SeriesComboBox.ShowValue = false;
           
          
           
        }

        //主控件
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }
    }

}

/*
 * A query page that, on every request, hands its query table, a ModelSpecQuery model and the typed
 * master page to the SingleQueryBase base class and then calls InitPage. Only the first request
 * fills the two drop-downs; postbacks skip that step.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace BraraRia.CableSalesQuote
{    
    /// <summary>
    /// 线缆自重尺重表
    /// </summary>
	public class JGCZBNRQuery :BraraRia.N_MODEL.Page.SingleQueryBase
    {

        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel lblXLXHID;
        protected BraraRia.N_CONTROL.gtTextBox txtXLXHID;
        protected BraraRia.N_CONTROL.gtLabel lblXLGGID;
        protected BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected BraraRia.N_CONTROL.gtLabel lblST;
        protected BraraRia.N_CONTROL.gtComboBox cbxST;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtTextBox txtDYDJID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxPS;

        /// <summary>
        /// Page data model, created fresh with each page instance and passed to the base class as
        /// CurQueryEntity on every load.
        /// </summary>
        private ModelSpecQuery queryentity = new ModelSpecQuery();

        /// <summary>
        /// 线缆销售报价查询页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments run before InitPage at the end of this method, so the base class
            // already holds them when InitPage is called.
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";

            //添加Master页面的实例到标准类的页面对象中。如果想获取Master里面的一些信息，直接获取这个类的页面控件对象：CurMaster才能访问，而不能使用Master
            CurMaster = this.Master;

            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity; //传入具体的页面数据模型对象

            #region 设置控件的初始数据，如下拉菜单

            // Filling the drop-downs only on the first request means postbacks do not rebuild
            // them.
            if (!IsPostBack)
            {
                this.InitControl();
            }
            #endregion

           // Runs on every request, postbacks included.
           InitPage();

        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            // Loads cbxST from the XLBZ table in DBERP, ordered by XLBZ_PX and then XLBZ_XLBZID.
            N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);
            // Clearing first leaves exactly two entries, a blank one and "重复的线缆物料", whose text and
            // value are the same.
            cbxPS.ClearItems();
            cbxPS.Items.Add(new ListItem("", ""));
            cbxPS.Items.Add(new ListItem("重复的线缆物料", "重复的线缆物料"));
        }

        /// <summary>
        /// 页面对象定义
        /// </summary>
        public N_MODEL.Page.MasterSingleQuery Master
        {
            get
            {
                // Hides Page.Master with a typed cast, which throws InvalidCastException if the
                // master page is not a MasterSingleQuery.
                return (N_MODEL.Page.MasterSingleQuery)base.Master;
            }
        }
    }
}

/*
 * Query page whose only work is to register its module id, name, master, query entity and table
 * with SingleQueryBase; the base class does the rest through InitPage.
 */
using System;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Converter;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_WORKFLOW.Dialog;

// 相关参数: UMID=100860162,UMName=按产品外径及报价数量匹配盘具物料

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 按产品外径及报价数量匹配盘具物料 的摘要说明。
    /// </summary>
    public class PackingDrumMatchQuery : SingleQueryBase
    {
        /// <summary>
        /// Handed to the base class as CurQueryEntity; nothing else on this page reads it.
        /// </summary>
        private ProductSizeQuantityRangeQuery queryentity = new ProductSizeQuantityRangeQuery();

        protected Table QueryTalbe;

        protected gtLabel GtLabel1;
        protected gtNumTextBox txtCPWJXX;

        protected gtLabel GtLabel2;
        protected gtNumTextBox txtCPWJSX;

        protected gtLabel GtLabel3;
        protected gtNumTextBox txtBJSLXX;

        protected gtLabel GtLabel4;
        protected gtNumTextBox txtBJSLSX;

        protected gtLabel GtLabel5;
        protected gtTextBox txtPJWLID;

        
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // No lists are filled and IsPostBack is not checked, so every request runs the same
            // wiring before InitPage.
            UMID = 100860162;
            UMName = "按产品外径及报价数量匹配盘具物料";
            CurMaster = Master;
            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;

            InitPage();
        }

        /// <summary>
        /// 访问母版页，以便自动关联其属性、方法、控件等
        /// </summary>
        public new MasterSingleQuery Master
        {
            // Gives typed access to the master page; the cast throws if the master is of another
            // type.
            get { return (MasterSingleQuery)base.Master; }
        }
    }
}

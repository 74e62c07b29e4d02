/*
 * Sets up a single-query page. Page_Load assigns the module id and name, the master, the
 * QueryTalbe table and a TZYZBJ_M query entity to base-class properties, then calls InitPage.
 */
using System;
using BraraRia.N_MODEL.Page;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 快速检索界面
    /// </summary>
    public partial class TZYZBJQuery : SingleQueryBase
    {
        /// <summary>
        /// 重写基类方法，返回具体的母版
        /// </summary>
        public new MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        /// <summary>
        /// Created along with the page, so each request starts with a fresh entity holding the
        /// single CLQDTX field definition.
        /// </summary>
        private TZYZBJ_M queryentity = new TZYZBJ_M();
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="sender">事件的发送者</param>
        /// <param name="e">传递的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860005;
            this.UMName = "线缆销售报价报价单调价因子";
            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;

            InitPage();
        }
    }
}

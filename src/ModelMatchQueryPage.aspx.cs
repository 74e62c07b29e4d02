/*
 * Query page for the quote model markup lookup table. On every load, Page_Load gives the master
 * page, the query table and a ModelMatchQueryEntity to SingleQueryBase before InitPage runs. The
 * sort-order list is filled only on the first load, so a postback does not reset the user's
 * choice. Validation adds no rule of its own beyond the base check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	public partial class ModelMatchQueryPage : SingleQueryBase
	{
		public new MasterSingleQuery Master
		{
			get{
				return (MasterSingleQuery)this.Page.Master;
			}
		}

		#region 查询条件实体
		/// <summary>
		/// Each page instance builds its own criteria object, which Page_Load passes to
		/// CurQueryEntity.
		/// </summary>
		private ModelMatchQueryEntity qryEntity = new ModelMatchQueryEntity();
		#endregion
		
        #region 自动生成代码--自定义事件
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID=100860038;
            this.UMName="报价单型号加点对照表";

            CurMaster=Master;
            CurQueryTable=this.QueryTable;             
            CurQueryEntity=this.qryEntity;

            // The list is refilled only on the first request, so a postback keeps the selected
            // sort order.
            if(!this.IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }
        /// <summary>
        /// 查询条件逻辑检查
        /// </summary>
        protected override bool QueryLogicValid()
        {
            return base.QueryLogicValid();
        }
        /// <summary>
        /// 初始化下列列表
        /// </summary>
        private void InitControl()
        {
            //排序方式
            this.cbxPXFS.ClearItems();
            // The sort codes skip 2. Codes 0 and 1 sort by the price-table model and codes 3 and 4
            // sort by the quote model, so any code that reads PXFS must use these values.
            this.cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("价格表线缆型号正序↑", "0"));
            this.cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("价格表线缆型号倒序↓", "1"));
            this.cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("报价单线缆型号正序↑", "3"));
            this.cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("报价单线缆型号倒序↓", "4"));
        }
        #endregion

    }
}

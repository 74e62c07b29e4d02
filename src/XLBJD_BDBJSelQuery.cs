/*
 * A query-condition page for the cable sales quote module. On each load it sets the menu ID and
 * name, the master page, the condition table and a QuoteComparisonQuery instance that keeps the
 * entered conditions, then calls InitPage. The quote category list is filled only on the first
 * request, so a posted-back selection is not replaced by reloading it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_BDBJSelQuery : SingleQueryBase
    {
        private QuoteComparisonQuery queryentity = new QuoteComparisonQuery();

         protected Table QueryTalbe;
         protected gtLabel lblBH;
         protected gtComboBox cbxBJFLID;
         protected gtLabel GtLabel1;
         protected gtTextBox txtKH;
         protected gtLabel GtLabel2;
         protected gtTextBox txtXM;
        public new MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)(this.Page.Master); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;//这是菜单标识用于权限判定，如果为0或者不存在则判定为不需要权限的
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;//指定模块中的页面查询条件表格控件实例
            CurQueryEntity = queryentity; //指定模块中的用于保存查询条件数据的实例
           
            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();//初始化页面
        }

        private void InitControl()
        {
            // Lists every quote category, ordered by display sequence and then ID, and appends
            // "(停用)" to the name when the stop flag is 'Y'.
            TComboBox.SetComboBox("DBERP", cbxBJFLID, string.Format("select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL  order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID "), true);
        }
    }
}

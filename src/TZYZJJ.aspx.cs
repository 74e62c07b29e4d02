/*
 * A query page with one checkbox condition. Page_Load sets the function ID and name, passes the
 * master page, the QueryTalbe table and a CablePriceFactorQuery entity to SingleQueryBase, and
 * then calls InitPage on every request without any first-request setup.
 */
namespace BraraRia.CableSalesQuote
{
    //引用命名空间
    #region

    using BraraRia.N_CONTROL;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_MISPRO.Data;
    using System;

    #endregion

    public class TZYZJJQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtCheckBox chkCLQDTX;

        #region Properties

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }

        #endregion

        //初始化窗体
        #region

        protected void Page_Load(object sender, EventArgs e)
        {
            //设置页头
            //设置功能UMID与窗体名称
            UMID = 100860004;
            UMName = "线缆销售报价价格表调价因子";
            //具体页面进行设置


            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            //在InitPage方法中，将框架对象初始化

            InitPage();
        }

        #endregion

        #region Event Handler

        #endregion

        #region Fields

        /// <summary>
        /// Entity whose single field is CLQDTX, which matches the chkCLQDTX checkbox on this page.
        /// </summary>
        private CablePriceFactorQuery queryentity = new CablePriceFactorQuery();

        #endregion
    }
}

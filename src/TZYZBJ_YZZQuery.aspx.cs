/*
 * Query page for the factors of one price table; the price-table combo is filled on first load,
 * and a query is refused until a table is chosen.
 */
using System;
using System.Collections.Generic;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价调价因子，界面处理单元
    /// </summary>
    public class PriceFactorQueryPage : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;

        public new MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }

        //数据容器对象，名称queryentity
        private PriceAdjustmentQuery3 queryentity = new PriceAdjustmentQuery3();

        protected void Page_Load(object sender, EventArgs e)
        {
            //用户的维度ID：用于确定【按钮功能权限】范围
            UMID = 100860005;
            UMName = "线缆销售报价报价单调价因子";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();
        }
        //查询逻辑效验
        protected override bool QueryLogicValid()
        {
            //2、检查数据库表中是否满足约束条件
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                // An empty selection, which includes an empty combo, stops the query with a
                // message before the base checks run.
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            return base.QueryLogicValid();
        }
        //初始化控制条件列表
        private void InitControl()
        {
            // Fills the combo from the BJD price records, skipping any record with a non-empty
            // AdjustRule.
            List<PriceTableRecord> jgbmlxxList = XLBJDUtils.GetPriceRecordList("BJD");
            cbxJGBID.ClearItems();
            foreach (PriceTableRecord temp in jgbmlxxList)
            {
                if (!temp.AdjustRule.Equals(""))
                {
                    continue;
                }
                string sJGBID = temp.PriceTableId;
                string sYXQS = temp.ValidFrom;
                string sYXQZ = temp.ValidTo;
                string sJGBMC = temp.PriceTableName;
                // Empty validity dates show as "--", while others are formatted. The item text is
                // ID|from至to, with |name appended when a name exists, and the item value is the
                // ID. Example: ID P1 with no dates and no name gives "P1|--至--".
                if (sYXQS.Equals(""))
                    sYXQS = "--";
                else
                    sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals(""))
                    sYXQZ = "--";
                else
                    sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
                if (sJGBMC.Equals(""))
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                }
                else
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + "|" + sJGBMC, sJGBID));
                }
            }
        }
    }


}

/*
 * Builds the query page for price-table adjustment factors. On first load, cbxJGBID is filled from
 * XLBJDUtils.GetPriceRecordList("JZJ"), keeping only records whose AdjustRule equals JGFS_YZJJ. On
 * every request, Page_Load sets the master, QueryTalbe and a PriceListFactorQuery entity on the
 * SingleQueryBase base before InitPage. QueryLogicValid blocks the query until a price table is
 * picked.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Common;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;


namespace BraraRia.CableSalesQuote
{
    public partial class PriceAdjustFactorQuery : SingleQueryBase
    {

        protected Table QueryTalbe;
        /// <summary>
        /// 调价方式“因子加价”：价格表不按分组设置调价因子（XLXSJGB_TJYS 为空），因子值按价格表维护在
        /// XLXSJGBYZZ，对应因子的 XLXSTZYZ_TJYS 也为空（见 TZYZJJ_YZZList）
        /// </summary>
        private const string JGFS_YZJJ = "";

        protected gtLabel GtLabel4;

        protected gtComboBox cbxJGBID;


        PriceListFactorQuery queryentity = new PriceListFactorQuery();

        public MasterSingleQuery Master
        {

            get
            {

                return (MasterSingleQuery)base.Master;
            }
        }

        /// <summary>

        /// 页面装载

        /// </summary>

        protected void Page_Load(object sender, EventArgs e)
        {

            UMID = 100860004;

            UMName = "线缆销售报价价格表调价因子";

            // These are set on postbacks too, so the base always has its master, table and entity
            // before InitPage runs.
            CurMaster = Master;

            CurQueryTable = QueryTalbe;

            CurQueryEntity = queryentity;

            if (!IsPostBack)
            {

                //初始化控件

                InitControl();

            }

            InitPage();



        }


        /// <summary>

        /// 检查查询逻辑

        /// </summary>

        protected override bool QueryLogicValid()
        {
            // A selection that is empty after trimming stops the query with a message; otherwise
            // the base rules decide.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {

                ShowMessage("调价表--不允许为空！");

                return false;
            }
            return base.QueryLogicValid();
        }



        /// <summary>

        /// 初始化下拉框

        /// </summary>

        private void InitControl()
        {

            List<PriceTableRecord> jgblist = XLBJDUtils.GetPriceRecordList("JZJ");

            cbxJGBID.ClearItems();

            foreach (PriceTableRecord s in jgblist)
            {
                // Records with any other adjust rule are skipped, so the combo box can end up with
                // fewer entries than jgblist.
                if (s.AdjustRule.Equals(JGFS_YZJJ))
                {


                    string jgbid = s.PriceTableId;

                    string yxqs = s.ValidFrom;

                    string yxqz = s.ValidTo;

                    string jgbmc = s.PriceTableName;

                    // A missing validity bound shows as --, and a present one goes through
                    // CMISproConvert.ConvertDate. The item text is ID|start至end, with |name
                    // appended only when a name exists, while the item value stays the plain ID
                    // that QueryLogicValid checks.
                    if (yxqs.Equals("")) yxqs = "--";
                    else yxqs = CMISproConvert.ConvertDate(yxqs);

                    if (yxqz.Equals("")) yxqz = "--";
                    else yxqz = CMISproConvert.ConvertDate(yxqz);

                    if (jgbmc.Equals(""))
                        cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz, jgbid));
                    else
                        cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz + "|" + jgbmc, jgbid));



                }

            }


        }





    }


}

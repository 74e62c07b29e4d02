/*
 * Query page for adjusting quotes by model. Its filters are a required price-list combo, a text
 * field for the usage-order number, a model text field and two checked lists of adjustment
 * factors. On the first load InitControl fills the price lists and factors before InitPage runs.
 * QueryLogicValid refuses to query until a price list is chosen, and then defers to the base
 * checks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ4Query : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel16;
        protected gtTextBox txtCLYLZDDH;
        protected gtLabel GtXLXH;
        protected gtTextBox txtXLXH;
        protected gtLabel GtYZZYSZ;
        protected gtCheckedDropDownList drpYZZYSZ;
        protected gtLabel GtYZZWSZ;
        protected gtCheckedDropDownList drpYZZWSZ;

        /// <summary>
        /// Handed to the base page as CurQueryEntity, together with QueryTalbe as the filter table.
        /// </summary>
        private MaterialUsageFactorQuery queryentity = new MaterialUsageFactorQuery();
        public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860028;
            UMName = "按型号调报价";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }
        //重载查询类的输入合法性验证
        protected override bool QueryLogicValid()
        {
            // Only the price list is required here. Every other rule comes from the base
            // implementation.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            //绑定调价表下拉框
            SQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='4' order by XLXSJGB_JGBID");
            DataSet ds = DB.OpenDataSet(SQL);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string mJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string mYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string mYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string mJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // Empty validity dates are shown as "--", and others are formatted by ConvertDate.
                // For example, ID "J01" with no dates and no name gives the text "J01|--至--". The
                // name is appended after another "|" only when present.
                if (mYXQS.Equals("")) mYXQS = "--";
                else mYXQS = CMISproConvert.ConvertDate(mYXQS);
                if (mYXQZ.Equals("")) mYXQZ = "--";
                else mYXQZ = CMISproConvert.ConvertDate(mYXQZ);

                if (mJGBMC.Equals(""))
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(
                        mJGBID + "|" + mYXQS + "至" + mYXQZ + "", mJGBID));
                }
                else
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(
                        mJGBID + "|" + mYXQS + "至" + mYXQZ + "|" + mJGBMC + "", mJGBID));
                }
               
            }

            SQL.Clear();
            ds.Clear();
            // Loads the adjustment factors with the same "BJD"/"4" filter, ordered by factor ID
            // and then display sequence.
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='4' ");
            SQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            ds = DB.OpenDataSet(SQL);

            drpYZZYSZ.Items.Clear();
            drpYZZWSZ.Items.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string mYZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string mYZMC = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                // Factors with an empty ID are skipped. Both checked lists receive identical
                // name/ID items, so they offer the same choices.
                if (!mYZID.Equals(""))
                {
                    drpYZZYSZ.Items.Add(new System.Web.UI.WebControls.ListItem(
                      mYZMC, mYZID));
                    drpYZZWSZ.Items.Add(new System.Web.UI.WebControls.ListItem(
                    mYZMC, mYZID));
                }
            }

        }
    }
}

/*
 * Query page for quote-material market prices. Page_Load binds ItemMarketPriceQuery as the query
 * entity and fills the combos on first load. QueryLogicValid refuses to run a query without a
 * reference date. txtBJCL_OnTextChanged rebuilds QuoteMaterialCombo from the code and name boxes,
 * and the reference date decides whether TodayQuoteCheck can be ticked.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using BraraRia.N_MISPRO.Extend;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW; 

namespace BraraRia.CableSalesQuote
{
    public class WLHQQuery : SingleQueryBase
    {
        protected Table QueryTable;
        protected gtLabel GtLabel3;
        protected gtDateTimeTextBox ReferenceDateBox;
        protected gtLabel GtLabel1;
        protected gtTextBox txtBJCLID;
        protected gtLabel GtLabel9;
        protected gtTextBox QuoteMaterialNameText;
        protected gtLabel GtLabel10;
        protected gtComboBox QuoteMaterialCombo;
        protected gtCheckBox chkXSTYCL;
        protected gtLabel GtLabel2;
        protected gtTextBox txtWLID;
        protected gtLabel GtLabel4;
        protected gtTextBox MaterialNameText;
        protected gtLabel GtLabel5;
        protected gtTextBox SpecModelText;
        protected gtLabel GtLabel6;
        protected gtTextBox txtTH;
        protected gtLabel GtLabel7;
        protected gtTextBox MaterialQualityText;
        protected gtLabel GtLabel8;
        protected gtComboBox DerivedStatusCombo;
        protected gtCheckBox TodayQuoteCheck;

        /// <summary>
        /// Set as CurQueryEntity in Page_Load, along with CurMaster and CurQueryTable, before
        /// InitPage is called.
        /// </summary>
        private ItemMarketPriceQuery qryEntity = new ItemMarketPriceQuery();

        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860032;
            UMName = "线缆销售报价物料行情";
            CurMaster = Master;
            CurQueryTable = QueryTable;

            CurQueryEntity = qryEntity;
            InitPage();

            if (!IsPostBack)
            {
                InitControls();
            }
        }

        protected override bool QueryLogicValid()
        {
            // An empty reference date stops the query with a message; otherwise the base class's
            // checks decide.
            if (ReferenceDateBox.Text.Equals("")) { ShowMessage("参考日期不允许为空！"); return false; }

            return base.QueryLogicValid();
        }

        private void InitControls()
        {
            // Called with null sender and args, which the handler never reads, to fill
            // QuoteMaterialCombo on first load.
            txtBJCL_OnTextChanged(null, null);

            // A blank first item, then two status options whose text and value are the same
            // string.
            DerivedStatusCombo.ClearItems(); DerivedStatusCombo.Items.Add(new ListItem("", ""));
            DerivedStatusCombo.Items.Add(new ListItem("已派生材料物料", "已派生材料物料"));
            DerivedStatusCombo.Items.Add(new ListItem("未派生材料物料", "未派生材料物料"));

            // TodayQuoteCheck is enabled only when the date box text equals today's short date
            // string in the server's culture, so a date in any other format keeps it disabled.
            if (ReferenceDateBox.Text.Trim().Equals(System.DateTime.Now.ToShortDateString().Trim()))
                TodayQuoteCheck.Enabled = true;
            else
                TodayQuoteCheck.Enabled = false;
        }

        protected void txtBJCL_OnTextChanged(object sender, System.EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);

            string sBJCLID = txtBJCLID.Text.Trim();
            string sBJCLMC = QuoteMaterialNameText.Text.Trim();
            string Curid = QuoteMaterialCombo.SelectedValue.Trim();
            int iFinded = 0;

            // A given code or name is matched as a substring, for example 'CU' becomes LIKE
            // '%CU%', and both filters apply together when both are filled. Both branches list
            // only entries with a non-blank name and BJHQ '2', with active ones first because 'N'
            // sorts before 'Y'. Item text is 'id|name', with '(停用)' appended when TYBZ is 'Y'.
            if (!sBJCLID.Equals("") || !sBJCLMC.Equals(""))
            {
                QuoteMaterialCombo.ClearItems();
                sSQL.Clear();
                sSQL.Add(" select XLXSBJCL_BJCLID, rtrim(XLXSBJCL_BJCLID)||'|'||XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end as BJCLMC from XLXSBJCL ");
                sSQL.Add(" where 1 = 1 and isnull(XLXSBJCL_BJCLMC,' ')<>' ' and XLXSBJCL_BJHQ='2' ");

                if (!sBJCLID.Equals(""))
                {
                    sSQL.Add(" and XLXSBJCL_BJCLID like :pBJCLID");
                    sSQL.ParamByName("pBJCLID").Value = "%" + sBJCLID + "%";
                }

                if (!sBJCLMC.Equals(""))
                {
                    sSQL.Add(" and XLXSBJCL_BJCLMC like :pBJCLMC");
                    sSQL.ParamByName("pBJCLMC").Value = "%" + sBJCLMC + "%";
                }

                sSQL.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");

                DataSet DS = dberp.OpenDataSet(sSQL);
                QuoteMaterialCombo.Items.Add(new ListItem("", ""));

                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    this.QuoteMaterialCombo.Items.Add(new ListItem(DS.Tables[0].Rows[i][1].ToString().Trim(), DS.Tables[0].Rows[i][0].ToString().Trim()));

                    // The previous selection is restored only if its id is still among the
                    // filtered results.
                    if (DS.Tables[0].Rows[i][0].ToString().Trim().Equals(Curid))
                    {
                        iFinded = 1;
                    }
                }

                if (1 == iFinded)
                {
                    this.QuoteMaterialCombo.SelectedValue = Curid;
                }

                QuoteMaterialCombo.ShowValue = false;
            }
            else
            {
                // Unlike the filtered branch, this one does not restore the previous selection.
                QuoteMaterialCombo.ClearItems();
                sSQL.Clear();
                sSQL.Add(" select XLXSBJCL_BJCLID, ");
                sSQL.Add(" rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC) || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end  as Name");
                sSQL.Add(" from XLXSBJCL where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and  XLXSBJCL_BJHQ='2' ");
                sSQL.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
                DataSet DS = dberp.OpenDataSet(sSQL);
                QuoteMaterialCombo.Items.Add(new ListItem("", ""));

                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    this.QuoteMaterialCombo.Items.Add(new ListItem(DS.Tables[0].Rows[i][1].ToString().Trim(), DS.Tables[0].Rows[i][0].ToString().Trim()));
                }

                QuoteMaterialCombo.ShowValue = false;
            }
        }

        protected void OndatCKRQChanged(object Sender, EventArgs e)
        {
            // Changing the date always clears TodayQuoteCheck, then enables it only when the date
            // is today's.
            TodayQuoteCheck.Checked = false;
            if (ReferenceDateBox.Text.Trim().Equals(System.DateTime.Now.ToShortDateString().Trim()))
                TodayQuoteCheck.Enabled = true;
            else
                TodayQuoteCheck.Enabled = false;
        }

        protected void cbxBJCL_OnSelectChanged(object Sender, EventArgs e)
        {
            // Picking an entry marked '(停用)' ticks chkXSTYCL; picking an active entry leaves the
            // box unchanged, so it is never cleared here.
            string sName = QuoteMaterialCombo.SelectedItem.Text;
            if (sName.Contains("(停用)")) chkXSTYCL.Checked = true;
        }
    }
}

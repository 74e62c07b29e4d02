/*
 * Drives the search form for cable sales quote materials. Page_Load hands the master, QueryTable
 * and a QuoteMaterialQuery entity to SingleQueryBase before InitPage. On the first request,
 * InitControls fills the three combo boxes. txtBJCL_OnTextChanged rebuilds the material combo from
 * the id and name text boxes each time it runs, and it is also reused for the initial fill.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLXSBJCLQuery : SingleQueryBase
    {
        protected Table QueryTable;
        protected gtLabel GtLabel8;
        protected gtTextBox txtBJCLID;
        protected gtLabel GtLabel9;
        protected gtTextBox txtBJCLMC;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxMaterial;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxJGCZBLMUsed;
        protected gtCheckBox chkWQR;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxPXFS;

        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)this.Page.Master;
            }
        }

        private QuoteMaterialQuery qryEntity = new QuoteMaterialQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860012;
            UMName = "线缆销售报价材料";

            base.CurMaster = this.Master;
            base.CurQueryTable = QueryTable;
            base.CurQueryEntity = this.qryEntity;

            base.InitPage();
            if (!Page.IsPostBack)
            {
                InitControls();
            }
        }

        protected override bool QueryLogicValid()
        {
            // Adds no checks of its own; validity is whatever SingleQueryBase decides.
            return base.QueryLogicValid();
        }

        private void InitControls()
        {
            // Called with null arguments to reuse the rebuild logic, which reads neither sender
            // nor e. It uses whatever the two text boxes hold; when both are empty, it loads the
            // full list.
            txtBJCL_OnTextChanged(null, null);

            //已关联的材料库价格
            cbxJGCZBLMUsed.ClearItems();
            // A blank first item leaves the linked-price filter unset; "Y" and "N" are the
            // submitted values.
            cbxJGCZBLMUsed.Items.Add(new ListItem("", ""));
            cbxJGCZBLMUsed.Items.Add(new ListItem("已关联", "Y"));
            cbxJGCZBLMUsed.Items.Add(new ListItem("未关联", "N"));

            //排序方式
            cbxPXFS.ClearItems();
            // Unlike the filter above, this list has no blank entry; the submitted values are "0"
            // for code order and "1" for name order.
            cbxPXFS.Items.Add(new ListItem("材料编码", "0"));
            cbxPXFS.Items.Add(new ListItem("材料名称", "1"));
        }

        /// <summary>
        /// Rebuilds cbxMaterial from XLXSBJCL, skipping materials whose name is null or blank. Each
        /// item shows "ID|name" and carries the trimmed id as its value, after a leading blank
        /// item. A non-empty text box acts as a contains filter, and both combine with "and": id
        /// "12" with name "cu" matches A123 only if its name also contains cu.
        /// </summary>
        protected void txtBJCL_OnTextChanged( object sender,EventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            
            string sBJCLID = this.txtBJCLID.Text.Trim();
            string sBJCLMC = this.txtBJCLMC.Text.Trim();
            string sBJCL = cbxMaterial.SelectedValue.Trim();
            int flag = 0;//下拉框是否存在之前的材料

            if (!sBJCLID.Equals("") || !sBJCLMC.Equals(""))
            {
                cbxMaterial.ClearItems();
                SQL.Clear();
                SQL.Add(" select XLXSBJCL_BJCLID, rtrim(XLXSBJCL_BJCLID)||'|'||XLXSBJCL_BJCLMC as BJCLMC from XLXSBJCL ");
                SQL.Add(" where 1 = 1 and isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
                if (!sBJCLID.Equals(""))
                {
                    SQL.Add(" and XLXSBJCL_BJCLID like :pBJCLID");
                    SQL.ParamByName("pBJCLID").Value = "%" + sBJCLID + "%";
                }
                if (!sBJCLMC.Equals(""))
                {
                    SQL.Add(" and XLXSBJCL_BJCLMC like :pBJCLMC");
                    SQL.ParamByName("pBJCLMC").Value = "%" + sBJCLMC + "%";
                }
                SQL.Add(" order by XLXSBJCL_BJCLID");

                DataSet dataSet = db.OpenDataSet(SQL);

                cbxMaterial.Items.Add(new ListItem("", ""));
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    cbxMaterial.Items.Add(new ListItem(dataSet.Tables[0].Rows[i][1].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                    // The earlier selection is restored only if its id is still in the filtered
                    // list; otherwise it is not reselected.
                    if (dataSet.Tables[0].Rows[i][0].ToString().Trim().Equals(sBJCL))
                    {
                        flag = 1;
                    }
                }
                if (1 == flag)
                {
                    cbxMaterial.SelectedValue = sBJCL;
                }
                cbxMaterial.ShowValue = false;
            }
            else
            {
                // With both text boxes empty, the full list is loaded and the earlier selection is
                // not reapplied.
                cbxMaterial.ClearItems();
                SQL.Clear();
                SQL.Add(" select XLXSBJCL_BJCLID, ");
                SQL.Add(" rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC) as Name");
                SQL.Add(" from XLXSBJCL where isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
                SQL.Add(" order by XLXSBJCL_BJCLID");

                DataSet dataSet = db.OpenDataSet(SQL);

                cbxMaterial.Items.Add(new ListItem("", ""));
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    cbxMaterial.Items.Add(new ListItem(dataSet.Tables[0].Rows[i][1].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                }
                cbxMaterial.ShowValue = false;
            }
        }
    }
}

/*
 * Sets up a single-query page for quote materials. Page_Load hands the module id, name, master,
 * query table and a MaterialItemQuery to the base class before InitPage runs. Only on the first
 * load does it fill the two combo boxes. The material combo lists XLXSBJCL rows from the DBERP
 * database, and the derived-status combo holds fixed choices.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;


namespace BraraRia.CableSalesQuote
{
    public partial class CLWLQuery : SingleQueryBase
    {
        MaterialItemQuery qryEntity = new MaterialItemQuery();

        public MasterSingleQuery Master
        {
            get
            {
                return ((MasterSingleQuery)(base.Master));
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //添加权限代码 UMID
            base.UMID = 100860013;
            UMName = "线缆销售报价材料物料";
            base.CurMaster = this.Master;
            base.CurQueryTable = QueryTable;
            base.CurQueryEntity = this.qryEntity;

            base.InitPage();           //以上部分勿删

            if (!IsPostBack)
            {
                InitControls();
            }
        }

        private void InitControls()
        {
            TDatabase gtDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder gtSql = new SqlBuilder(gtDatabase);
            MaterialComboBox.ClearItems();
            gtSql.Clear();
            gtSql.Add(" select XLXSBJCL_BJCLID, ");
            // Display text is id|name|Kg, followed by (停用) when XLXSBJCL_TYBZ is Y and by a space
            // otherwise. For an active row A01 named 铜, the Trim below turns "A01|铜|Kg " into
            // A01|铜|Kg.
            gtSql.Add(" rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC)||'|'||'Kg' || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end  as Name");
            gtSql.Add(" from XLXSBJCL where isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
            // A missing flag counts as N, and N sorts before Y, so active materials come first and
            // each group is ordered by id.
            gtSql.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
            DataSet dsGXD = gtDatabase.OpenDataSet(gtSql);
            //添加空行
            MaterialComboBox.Items.Add(new ListItem("", ""));
            for (int i = 0; i < dsGXD.Tables[0].Rows.Count; i++)
            {
                // Column 1 (the built name) becomes the item text and column 0 (the id) the value,
                // so a selection yields the bare id.
                MaterialComboBox.Items.Add(new ListItem(dsGXD.Tables[0].Rows[i][1].ToString().Trim(), dsGXD.Tables[0].Rows[i][0].ToString().Trim()));
            }
            MaterialComboBox.ShowValue = false;

            DerivedStatusComboBox.ClearItems();
            DerivedStatusComboBox.Items.Add(new ListItem("", ""));
            // Both status options use the same string for text and value.
            DerivedStatusComboBox.Items.Add(new ListItem("已派生材料物料", "已派生材料物料"));
            DerivedStatusComboBox.Items.Add(new ListItem("未派生材料物料", "未派生材料物料"));
        }

 
    }
}

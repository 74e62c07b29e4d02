/*
 * Handlers on a quotation page that work with the material usage request rows linked to a quote in
 * XLXSBJYLZD, and that toggle the quote's "定" status by renaming its ID. The drop-down handler
 * rebuilds a one-item menu and enables its revise item only when the linked rows pass a workflow
 * check and the quotation config allows it; choosing the item calls UpdateBJCPByCLCYZD.
 * btnDZ_Click works out the new ID, then rewrites it in the header and a fixed list of related
 * tables through UpdateSQL_BJDID inside one transaction before reloading the page. The other
 * handlers open dialogs and pass btnRefresh1 as the refresh target.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.Login;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Menu;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.Public;
using BraraRia.N_MISPROAS.Handler;
using BraraRia.N_PUBLIC.EventManager;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.ExternalDLL.JSON;
using Newtonsoft.Json;

using BraraRia.N_PUBLIC2.Public2;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 战略2.0需求，添加云例子报价案例修订功能
        /// </summary>
        protected void btnYLZDFP_DropDown(object sender, EventArgs e)
        {
            // The nodes are cleared first so that repeated drop-downs do not stack duplicate
            // items, and Nodes[0] below always refers to the item added here.
            btnYLZDFP.Nodes.Clear();
            btnYLZDFP.Nodes.Add(new gtTreeNode("XDBJCP", "修订报价产品"));

            //如果是“结案”数据，不允许修订产品
            bool lBool = true;
            TDatabase zJXCdatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder zJXCsql = new SqlBuilder(zJXCdatabase);
            zJXCsql.Clear();
            zJXCsql.Add(" select XLXSBJYLZD_SQDH,XLXSBJYLZD_WPID,XLXSBJYLZD_WFID from XLXSBJYLZD where XLXSBJYLZD_BJDID=:pBJDID ");
            zJXCsql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet zDataSet = zJXCdatabase.OpenDataSet(zJXCsql);
            if (zDataSet.Tables[0].Rows.Count > 0)
            {
                string bzs = "";
                foreach (DataRow Dr in zDataSet.Tables[0].Rows)
                {
                    bzs = BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID(Dr["XLXSBJYLZD_WFID"].ToString().Trim(), Dr["XLXSBJYLZD_WPID"].ToString().Trim());
                    // A row passes if either test holds: WFGetBZSWID returns "0060" or the WPID is
                    // "ZZZZ".
                    if (!bzs.Equals("0060") && !Dr["XLXSBJYLZD_WPID"].ToString().Trim().Equals("ZZZZ")) lBool = false;

                }
            }
            else
            {
                // With no linked request rows there is nothing to revise, so the item stays
                // disabled.
                lBool = false;
            }
            btnYLZDFP.Nodes[0].Enabled = lBool;


            //新类例子报价案例模式启用，不能修订产品
            string ls_XLXSBJPZ_CLYLZJFS = string.Empty;
            BidFormConfig zXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860014);
            if (!string.IsNullOrEmpty(zXLXSBJPZXX.MaterialFeeMethod)) ls_XLXSBJPZ_CLYLZJFS = zXLXSBJPZXX.MaterialFeeMethod;
            // This check runs after the row check, so material fee method "4" disables the item
            // whatever the rows gave.
            if (ls_XLXSBJPZ_CLYLZJFS.Equals("4")) btnYLZDFP.Nodes[0].Enabled = false;

            // It is called last, once both checks have set the item's state.
            base.MenuAreaUpdate();
        }
        protected void btnYLZDFP_MenuItemClick(object sender, string value)
        {
            switch (value)
            {
                case "XDBJCP":

                    // This uses the quote ID currently in the text box.
                    UpdateBJCPByCLCYZD(txtBJDID.Text.Trim());
                    break;
                default:
                    break;
            }
        }
        //修改相关表头单号
        public static void UpdateSQL_BJDID(string sTableName, string sDZBJDID, string sBJDID)
        {
            // The table name forms both the table and its ID column, so every table passed in must
            // have a column named <table>_BJDID. For example, "XLXSBJDMX" gives "update XLXSBJDMX
            // set XLXSBJDMX_BJDID=…". The old and new IDs are bound as parameters, and only the
            // table name is concatenated.
            TDatabase sPubDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder zTSQL;
            string sSql;
            zTSQL = new SqlBuilder(sPubDatabase);
            sSql = " update " + sTableName + " set " + sTableName + "_BJDID=:pDZBJDID" +
                   " where " + sTableName + "_BJDID=:pBJDID ";
            zTSQL.Clear();
            zTSQL.Add(sSql);
            zTSQL.ParamByName("pBJDID").Value = sBJDID;
            zTSQL.ParamByName("pDZBJDID").Value = sDZBJDID;
            sPubDatabase.ExecSQL(zTSQL);
        }

        //如果目前是“定”就还原，如果不是“定”就加“定”
        protected void btnDZ_Click(object sender, EventArgs e)
        {
            TDatabase sPubDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder zTSQL;
            string sSql;
            String sDZBJDID = "";
            String sDZ = "N";

            zTSQL = new SqlBuilder(sPubDatabase);

            // The branch follows the stored DZ flag, not whether the ID text ends in "定". Single
            // quotes are doubled so the ID can sit inside the SQL literal.
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJD where XLXSBJD_DZ='Y' and XLXSBJD_BJDID='" + txtBJDID.Text.Trim().Replace("'", "''") + "'"))
            {
                // Replace removes every "定" in the ID, not only a trailing one, so "AB定" becomes
                // "AB", and sDZ stays "N".
                sDZBJDID = txtBJDID.Text.Trim().Replace("定", "");
            }
            else
            {
                sDZBJDID = txtBJDID.Text.Trim() + "定";
                sDZ = "Y";
                // If SubStringFunc with limit 20 returns something other than the suffixed ID, the
                // new ID is too long. A message is shown and nothing is written.
                if (!sDZBJDID.Equals(XLBJDUtils.SubStringFunc(sDZBJDID, 20)))
                {
                    base.ShowMessage("报价单号长度超长，无法增加“定”！");
                    return;
                }
            }

            try
            {
                // The header and all related tables are renamed together. Any exception rolls
                // back, shows the message and returns before the text box changes.
                sPubDatabase.BeginTrans();
                zTSQL.Clear();
                sSql = " update XLXSBJD set XLXSBJD_BJDID=:pDZBJDID,XLXSBJD_DZ=:pDZ where XLXSBJD_BJDID=:pBJDID ";
                zTSQL.Add(sSql);
                // The text box still holds the old ID here. It is only replaced after the commit.
                zTSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                zTSQL.ParamByName("pDZBJDID").Value = sDZBJDID;
                zTSQL.ParamByName("pDZ").Value = sDZ;
                sPubDatabase.ExecSQL(zTSQL);

                //更新相关的报价单号
                UpdateSQL_BJDID("XLXSBJDMX", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDYZZ0", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDMXFD", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDMXZP", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDCLCB", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDJJYZ", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDCLHQ", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDWLHQ", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDBDMX", sDZBJDID, txtBJDID.Text.Trim());

                UpdateSQL_BJDID("XLWBBJDML", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLWBBJDLM", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLWBBJDNR", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLWBBJDMX", sDZBJDID, txtBJDID.Text.Trim());

                UpdateSQL_BJDID("XLXSBJDYZZC", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJZDCZ", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJKZXX", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJDGYJD", sDZBJDID, txtBJDID.Text.Trim());

                UpdateSQL_BJDID("XLXSBJYLZD", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJFKCFMX", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("BJDCLYLBL", sDZBJDID, txtBJDID.Text.Trim());

                UpdateSQL_BJDID("CLYLZDFP", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJAIWDJXRW", sDZBJDID, txtBJDID.Text.Trim());
                UpdateSQL_BJDID("XLXSBJAIWD", sDZBJDID, txtBJDID.Text.Trim());
                sPubDatabase.CommitTrans();
            }
            catch (Exception ex)
            {
                sPubDatabase.RollbackTrans();
                base.ShowMessage(ex.Message);
                return;
            }

            // The text box gets the new ID only after a successful commit, so the refresh below
            // loads the renamed quote.
            txtBJDID.Text = sDZBJDID;

            btnOnlyRefresh_Click(null, null);
        }

        protected void btnCLCYZD_Click(object sender, EventArgs e)
        {
            TDatabase zTDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder zTSQL = new SqlBuilder(zTDatabase);
            zTSQL.Clear();
            zTSQL.Add(" select XLXSBJYLZD_SQDH,XLXSBJYLZD_WFID,XLXSBJYLZD_WFINST from XLXSBJYLZD where XLXSBJYLZD_BJDID=:pBJDID ");
            zTSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet zDataSet = zTDatabase.OpenDataSet(zTSQL);
            // If several request rows exist, only the first row's SQDH, WFID and WFINST are passed
            // on.
            if (zDataSet.Tables[0].Rows.Count > 0)
            {
                TPageParams PageParams = new TPageParams();
                // An existing request opens the info page in edit mode with its workflow
                // identifiers. With no request row, the else branch opens the operation page with
                // only the quote ID.
                PageParams.CallAction = TPageCallAction.Edit;
                PageParams.UrlPath = "../Components/N_XLBJCL/CLYLZDSQInfo.aspx";
                PageParams.AddString("XLXSBJYLZD_SQDH", zDataSet.Tables[0].Rows[0]["XLXSBJYLZD_SQDH"].ToString().Trim());
                PageParams.AddString("WFID", zDataSet.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim());
                PageParams.AddString("WFINST", zDataSet.Tables[0].Rows[0]["XLXSBJYLZD_WFINST"].ToString().Trim());
                OpenModuleDialog(102579007, PageParams, btnRefresh1.ClientID);
            }
            else
            {
                TPageParams PageParams = new TPageParams();
                PageParams.UrlPath = "../Components/N_XLBJCL/CLYLZDSQOper.aspx";
                PageParams.AddString("BJDID", txtBJDID.Text.Trim());
                OpenModuleDialog(102579007, PageParams, btnRefresh1.ClientID);
            }
        }
        /// <summary>
        /// This opens the distribution list page for the current quote ID under module 102579014,
        /// which differs from the 102579007 used for the request dialogs.
        /// </summary>
        protected void btnYLZDFP_Click(object sender, EventArgs e)
        {
            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = "../Components/N_XLBJCL/CLYLZDPFList.aspx";
            PageParams.AddString("BJDID", txtBJDID.Text.Trim());
            OpenModuleDialog(102579014, PageParams, btnRefresh1.ClientID);
        }
    }

}

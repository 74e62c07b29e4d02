/*
 * Import page for one quote. It copies the BJDID page parameter into txtBJDID and, on the first
 * request, fills txtBJU059 with a comma-separated column order. That order is read from the
 * XLXSBJPZ row whose MDID equals this page's UMID, and falls back to a fixed five-column default.
 */
using System;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Data;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class CableQuoteImportPage : HelpBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected gtTextBox txtBJDID;
        protected gtTextBox txtBJU059;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860140;
            UMName = "线缆报价深度解析导入";

            if (this.PageParam.ContainsKey("BJDID"))
            {
                // The value must be present and non-blank after trimming; otherwise txtBJDID keeps
                // its previous text.
                string bjdid = PageParam.GetRTrimString("BJDID").Trim();
                if (!(bjdid.Equals("")))
                    this.txtBJDID.Text = bjdid;
            }
            InitPage();
            if (!Page.IsPostBack)
            {
                // Set only on the first request, so a user's edit survives postbacks.
                txtBJU059.Text = GetDefaultColumnOrderFromConfigTable();
            }
        }

        /// <summary>
        /// Maps each known code to its column caption, drops unknown and repeated codes, and pads
        /// the list to five entries with 不导入. Example: a stored "K, E,K,X" gives
        /// 技术规范书ID,包号,不导入,不导入,不导入. A missing or blank row, or any exception, gives the default; a
        /// list with no known codes gives five 不导入 entries instead.
        /// </summary>
        private string GetDefaultColumnOrderFromConfigTable()
        {
            string defaultOrder = "包号,报价产品,技术规范书ID,计量单位,数量";
            Dictionary<string, string> zdmDescMap = new Dictionary<string, string>();
            zdmDescMap.Add("E", "包号");
            zdmDescMap.Add("1", "报价产品");
            zdmDescMap.Add("K", "技术规范书ID");
            zdmDescMap.Add("4", "计量单位");
            zdmDescMap.Add("5", "数量");

            try
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder commandSQL = new SqlBuilder(db);
                commandSQL.Clear();
                commandSQL.Add(" select XLXSBJPZ_FZNRDRLM from XLXSBJPZ where XLXSBJPZ_MDID = 100860140 ");
                DataSet dSet = db.OpenDataSet(commandSQL);
                if (dSet == null || dSet.Tables.Count == 0 || dSet.Tables[0].Rows.Count == 0)
                    return defaultOrder;
                string zdmStr = dSet.Tables[0].Rows[0]["XLXSBJPZ_FZNRDRLM"].ToString().Trim();
                if (zdmStr.Equals(""))
                    return defaultOrder;
                List<string> orderList = new List<string>();
                foreach (string zdm in zdmStr.Split(','))
                {
                    string zdm2 = zdm.Trim();
                    if (zdm2 == "E" || zdm2 == "1" || zdm2 == "K" || zdm2 == "4" || zdm2 == "5")
                    {
                        if (!orderList.Contains(zdmDescMap[zdm2]))
                        {
                            orderList.Add(zdmDescMap[zdm2]);
                        }
                    }
                }
                // Only five distinct codes are accepted, so the list can never grow past five.
                while (orderList.Count < 5)
                    orderList.Add("不导入");
                return string.Join(",", orderList.ToArray());
            }
            catch
            {
                return defaultOrder;
            }
        }
    }
}

/*
 * Lists the sales-quote configuration records in a grid and opens related setup dialogs from its
 * toolbar buttons. Page_Load fills in the base page settings (module id, detail page, key field)
 * on every request, and runs the query only on the first one. The query, paging and after-delete
 * paths all give the shared entity the SQL from GetSql before the grid is bound. While rows are
 * bound, moduleGV_RowDataBound turns stored codes and id lists into display text; some of it comes
 * from a lookup query for each row. The remaining handlers open dialogs, a few through
 * OpenModuleDialog with a module id.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XSBJYWPZList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnBJCPYS;
        protected gtToolButton btnMRJLDW;
        protected gtToolButton btnBJXDBZ;
        protected gtToolButton btnBJCPWL;
        protected gtToolButton btnBJCPMRBZDY;
        protected gtToolButton btnWGCP;
        protected gtGridView grdXSBJYWPZ;

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// A new instance is created with each page instance, so its query text must be set again
        /// before every bind; this is why each query path calls GetSql first.
        /// </summary>
        SalesQuoteConfig entity = new SalesQuoteConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            // These settings are assigned on every request, postbacks included, before InitPage,
            // so InitPage sees them each time.
            UMID = 100860062;
            UMName = "销售报价业务配置";
            CurMaster = this.Master;
            ModuleGV = this.grdXSBJYWPZ;
            CurEntity = entity;
            sURLTarget = "XSBJYWPZInfo.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // Both the detail link and the delete read this key from the grid's DataKeys.
            DataKeyNames = new string[] { "XLXSBJPZ_MDID" };
            Master.EnableQueryBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
			// The button is shown only when module 102577006 is active, and
			// btnBJXDBZ_MenuItemClick opens that same module id.
			if (TableCache.DSActiveModule.IsActiveModule(102577006))
				btnBJXDBZ.Visible = true;
			else
				btnBJXDBZ.Visible = false;
            InitPage();
            // Only the first request queries; on postbacks the grid keeps what was bound before.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL has to be in place before the base query runs; the grid is then bound with
            // it.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdXSBJYWPZ, tSession);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // Selection is cleared after paging so the old selected index does not pick a row on
            // the new page.
            grdXSBJYWPZ.SelectedIndex = -1;
        }
        /// <summary>
        /// 超链接事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column positions are looked up again for every data row by field name, so each
                // of these fields must be bound to a column in the grid.
                int KHJSLY = grdXSBJYWPZ.Columns.IndexOf(grdXSBJYWPZ.FindColumnByFieldName("XLXSBJPZ_KHJSLY"));
                int XMJSLY = grdXSBJYWPZ.Columns.IndexOf(grdXSBJYWPZ.FindColumnByFieldName("XLXSBJPZ_XMJSLY"));

                int CLYLZJFS = grdXSBJYWPZ.Columns.IndexOf(grdXSBJYWPZ.FindColumnByFieldName("XLXSBJPZ_CLYLZJFS"));
                int ZDBMIDS = grdXSBJYWPZ.Columns.IndexOf(grdXSBJYWPZ.FindColumnByFieldName("XLXSBJPZ_ZDBMIDS"));
                int ZDRGHS = grdXSBJYWPZ.Columns.IndexOf(grdXSBJYWPZ.FindColumnByFieldName("XLXSBJPZ_ZDRGHS"));
                int BMYSLIST = grdXSBJYWPZ.Columns.IndexOf(grdXSBJYWPZ.FindColumnByFieldName("XLXSBJPZ_BMYSLIST"));

                int WBPPZXSX = grdXSBJYWPZ.Columns.IndexOf(grdXSBJYWPZ.FindColumnByFieldName("XLXSBJPZ_WBPPZXSX"));

                // An empty bound cell shows as "&nbsp;", so both that and the empty string are
                // left as they are.
                if (e.Row.Cells[KHJSLY].Text.Trim() != ""
                    && e.Row.Cells[KHJSLY].Text.Trim() != "&nbsp;")
                {
                    // A code that matches nothing yields an empty string, so the cell is blanked
                    // rather than keeping the raw code.
                    e.Row.Cells[KHJSLY].Text = GetKHJSLY(e.Row.Cells[KHJSLY].Text.Trim());
                }
                if (e.Row.Cells[XMJSLY].Text.Trim() != ""
                    && e.Row.Cells[XMJSLY].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[XMJSLY].Text = GetXMJSLY(e.Row.Cells[XMJSLY].Text.Trim());
                }

                if (e.Row.Cells[CLYLZJFS].Text.Trim() != ""
                    && e.Row.Cells[CLYLZJFS].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[CLYLZJFS].Text = GetCLYLZJFS(e.Row.Cells[CLYLZJFS].Text.Trim());
                }

                if (e.Row.Cells[ZDBMIDS].Text.Trim() != ""
                    && e.Row.Cells[ZDBMIDS].Text.Trim() != "&nbsp;")
                {
                    // GetZDBMIDS and GetZDRGHS each run a database query for every row whose cell
                    // is not empty.
                    e.Row.Cells[ZDBMIDS].Text = GetZDBMIDS(e.Row.Cells[ZDBMIDS].Text.Trim());
                }

                if (e.Row.Cells[ZDRGHS].Text.Trim() != ""
                    && e.Row.Cells[ZDRGHS].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[ZDRGHS].Text = GetZDRGHS(e.Row.Cells[ZDRGHS].Text.Trim());
                }

                if (e.Row.Cells[BMYSLIST].Text.Trim() != ""
                    && e.Row.Cells[BMYSLIST].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[BMYSLIST].Text = GetBMYSLIST(e.Row.Cells[BMYSLIST].Text.Trim());
                }

                if (e.Row.Cells[WBPPZXSX].Text.Trim() != ""
                    && e.Row.Cells[WBPPZXSX].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[WBPPZXSX].Text = GetWBPPZXSX(e.Row.Cells[WBPPZXSX].Text.Trim());
                }

                // Stores this row's key before the base handler runs for the same row.
                LinkPageParam.AddString("XLXSBJPZ_MDID", grdXSBJYWPZ.DataKeys[e.Row.RowIndex]["XLXSBJPZ_MDID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// 删除记录之前事件
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The key comes from the selected row, so a row must be selected; with SelectedIndex
            // at -1 the DataKeys index is out of range.
            entity.Param.Add("XLXSBJPZ_MDID", grdXSBJYWPZ.DataKeys[grdXSBJYWPZ.SelectedIndex]["XLXSBJPZ_MDID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // Returns true without calling the base version, so this step never stops a delete.
            return true;
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // A false from the base version is passed on, and the grid is not rebound.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(grdXSBJYWPZ, tSession);
            // Selection is cleared because the deleted row's index may now point at another row.
            grdXSBJYWPZ.SelectedIndex = -1;
            return true;
        }
        /// <summary>
        /// 取查询语句
        /// </summary>
        /// <returns></returns>
        private string GetSql()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendLine(" select XLXSBJPZ_MDID,XLXSBJPZ_BJFLIDS,XLXSBJPZ_KHJSLY, ");
            // ISNULL turns missing flag values into 'N' so the grid always gets a value.
            sbSql.AppendLine(" XLXSBJPZ_XMJSLY,ISNULL(XLXSBJPZ_KHBT,'N') as XLXSBJPZ_KHBT,ISNULL(XLXSBJPZ_XMBT,'N') as XLXSBJPZ_XMBT,XLXSBJPZ_CLYLZJFS,ISNULL(XLXSBJPZ_ALMXZBJCL,'N') as XLXSBJPZ_ALMXZBJCL, ");
            sbSql.AppendLine(" XLXSBJPZ_ZDBMIDS,XLXSBJPZ_ZDRGHS,ISNULL(XLXSBJPZ_SQXMBAGL,'N') as XLXSBJPZ_SQXMBAGL, ");
            // Codes Q and H become display text; any other value, null included, becomes a single
            // space.
            sbSql.AppendLine(" case XLXSBJPZ_XZKHYQ when 'Q' then  '报价前维护' else case XLXSBJPZ_XZKHYQ when 'H' then '报价后维护' else ' ' end  end  as XLXSBJPZ_XZKHYQ, ");
            sbSql.AppendLine(" case XLXSBJPZ_XZXMYQ when 'Q' then  '报价前维护' else case XLXSBJPZ_XZXMYQ when 'H' then '报价后维护' else ' ' end  end  as XLXSBJPZ_XZXMYQ, ");
            sbSql.AppendLine(" XLXSBJPZ_BMYSLIST, ");
            sbSql.AppendLine(" XLXSBJPZ_WBPPZXSX, ");
            // XLXSBJCL is joined twice under two aliases so that each of the two ids gets its own
            // name. The left joins keep config rows that have neither id. The raw ids are also
            // selected again below.
            sbSql.AppendLine(" case isnull(XLXSBJPZ_TBJCLID, ' ') when ' ' then ' ' else rtrim(XLXSBJPZ_TBJCLID)||'|'||rtrim(bjcla.XLXSBJCL_BJCLMC) end as TBJCLMC, ");
            sbSql.AppendLine(" case isnull(XLXSBJPZ_LBJCLID, ' ') when ' ' then ' ' else rtrim(XLXSBJPZ_LBJCLID)||'|'||rtrim(bjclb.XLXSBJCL_BJCLMC) end as LBJCLMC, ");
            sbSql.AppendLine(" XLXSBJPZ_TBJCLID, XLXSBJPZ_LBJCLID, ");
            sbSql.AppendLine(" XLXSBJPZ_WHR,XLXSBJPZ_WHRID,XLXSBJPZ_WHSJ ");
            sbSql.AppendLine(" from XLXSBJPZ ");
            sbSql.AppendLine(" left join XLXSBJCL bjcla on bjcla.XLXSBJCL_BJCLID = XLXSBJPZ_TBJCLID  ");
            sbSql.AppendLine(" left join XLXSBJCL bjclb on bjclb.XLXSBJCL_BJCLID = XLXSBJPZ_LBJCLID  ");
            sbSql.AppendLine(" where 1=1 order by XLXSBJPZ_MDID ");
            return sbSql.ToString();
        }

        /// <summary>
        /// 根据参数ID返回参数描述
        /// </summary>
        /// <param name="sBJFLIDS"></param>
        /// <returns></returns>
        private string GetBJFLIDS(string sBJFLIDS)
        {
            // Builds "id|name" pairs in XSXH-then-id order. For example, rows (01, a) and (02, b)
            // give "01|a,02|b,", and the final TrimEnd drops the last comma; no rows give "".
            string strZDRYList = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(db);

            vSQL.Add(@" select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL ");
            vSQL.Add(@" where 1 = 1 and  "
                        + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", sBJFLIDS));
            vSQL.Add(@" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
            System.Data.DataSet table = db.OpenDataSet(vSQL);
            if (table.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < table.Tables[0].Rows.Count; i++)
                {
                    strZDRYList = strZDRYList + table.Tables[0].Rows[i][0].ToString().Trim() + "|" + table.Tables[0].Rows[i][1].ToString().Trim() + ",";
                }
            }
            strZDRYList = strZDRYList.TrimEnd(',');
            return strZDRYList;
        }
        //返回客户检索来源描述
        private string GetKHJSLY(string sKHJSLY)
        {
            string strReturn = "";
            // The empty string, and any code other than the two listed, give "".
            if (sKHJSLY.Equals(""))
            {
                strReturn = "";
            } 
            else if (sKHJSLY.Equals("KH"))
            {
                strReturn = "客户";
            }
            else if (sKHJSLY.Equals("KHXX"))
            {
                strReturn = "售前客户";
            }
            return strReturn;
        }
        //返回项目检索来源描述
        private string GetXMJSLY(string sXMJSLYID)
        {
            string strReturn = "";
            // Only YXXM has display text; any other code returns "".
            if (sXMJSLYID.Equals(""))
            {
                strReturn = "";
            }
            else if (sXMJSLYID.Equals("YXXM"))
            {
                strReturn = "售前项目";
            }
            return strReturn;
        }
        //返回材料用量追加方式描述
        private string GetCLYLZJFS(string sCLYLZJFS)
        {
            string strReturn = "";
            if (sCLYLZJFS.Equals(""))
            {
                strReturn = "";
            }
            else
            {
                // Each digit 0 to 3 is replaced where it stands by itself plus "|" and its text,
                // so "0,2" becomes "0|<text>,2|<text>"; separators and other characters stay as
                // they are. The inserted texts hold no digits, so later replacements do not touch
                // earlier ones.
                strReturn = sCLYLZJFS.Replace("0", "0|销售报价单明细无清单触发").Replace("1", "1|销售价格表明细无清单触发").Replace("2", "2|销售报价单明细无清单人为挑选触发").Replace("3", "3|销售报价单明细无表价人为挑选触发");
            }
            return strReturn;
        }

        private string GetZDBMIDS(string sBMIDList)
        {
            string strReturn = "";

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            // The filter is built by CMISproDataBase.GetWhereEqual from the raw cell value.
            sql.Add(@" select BM_BMID, BM_MC from BM where 1=1");
            sql.Add(@" and "
                       + CMISproDataBase.GetWhereEqual("BM_BMID", sBMIDList));
            System.Data.DataSet table = db.OpenDataSet(sql);
            for (int i = 0; i < table.Tables[0].Rows.Count; i++)
            {
                // Each row adds ",id|name", so rows (A, x) and (B, y) give ",A|x,B|y", and
                // TrimStart removes the leading comma to leave "A|x,B|y". No rows give "". There
                // is no order by, so the pairs follow whatever order the query returns.
                strReturn = strReturn + "," + table.Tables[0].Rows[i][0].ToString().Trim() + "|" + table.Tables[0].Rows[i][1].ToString().Trim();
            }
            //去掉最左边和最右边的逗号
            strReturn = strReturn.TrimStart(',');
            strReturn = strReturn.TrimEnd(',');

            return strReturn;
        }

        private string GetZDRGHS(string sGHList)
        {
            string strReturn = "";

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            sql.Add(@" select RSRYJBXX_GH, RSRYJBXX_RYMC from RSRYJBXX where 1=1");
            sql.Add(@" and "
                      + CMISproDataBase.GetWhereEqual("RSRYJBXX_GH", sGHList));
            System.Data.DataSet table = db.OpenDataSet(sql);
            for (int i = 0; i < table.Tables[0].Rows.Count; i++)
            {
                // Joined the same way as in GetZDBMIDS, from RSRYJBXX_GH and RSRYJBXX_RYMC.
                strReturn = strReturn + "," + table.Tables[0].Rows[i][0].ToString().Trim() + "|" + table.Tables[0].Rows[i][1].ToString().Trim();
            }
            //去掉最左边和最右边的逗号
            strReturn = strReturn.TrimStart(',');
            strReturn = strReturn.TrimEnd(',');

            return strReturn;
        }

        /// <summary>
        /// 返回编码要素描述
        /// </summary>
        private string GetBMYSLIST(string sBMYSLIST)
        {
            string strReturn = "";
            // Tokens are replaced wherever they occur, so other tokens and separators pass through
            // unchanged.
            strReturn = sBMYSLIST.Replace("XZQHID", "项目所在地简称");
            strReturn = strReturn.Replace("BJFLTZM", "报价分类特征码");
            return strReturn;
        }

        private string GetWBPPZXSX(string sWBPPZXSX)
        {
            string strReturn = "";
            // Codes A to D map to text; anything else returns "".
            if (sWBPPZXSX.Equals(""))
            {
                strReturn = "";
            }
            else if (sWBPPZXSX.Equals("A"))
            {
                strReturn = "线缆销售材料清单";
            }
            else if (sWBPPZXSX.Equals("B"))
            {
                strReturn = "线缆销售价格表";
            }
            else if (sWBPPZXSX.Equals("C"))
            {
                strReturn = "先材料清单再价格表";
            }
            else if (sWBPPZXSX.Equals("D"))
            {
                strReturn = "先价格表再材料清单";
            }
            return strReturn;
        }

        protected void btnBJCPYS_MenuItemClick(object sender, string ItemIndex) {
            TPageParams tParams;
            // Only "CPYT" opens a dialog; any other item does nothing.
            switch (ItemIndex)
            {
                case "CPYT": 
                    tParams = new TPageParams();
                    tParams.UrlPath = "XSBJYWPZ_CPYSList.aspx";
                    OpenDialog(tParams);
                    break;
            }
        }
        protected void btnBJXDBZ_MenuItemClick(object sender, string ItemIndex)
        {
            TPageParams pageParams = new TPageParams();
            // Both items open the same list under module 102577006 and differ only in the PPLX
            // value: A for XHML and B for BZ. Other items do nothing.
            switch (ItemIndex)
            {
                case "XHML":
					pageParams.UrlPath = "../Components/N_XLBJPZ/XDBZSZList.aspx";
                    pageParams.AddString("PPLX", "A"); 
                    OpenModuleDialog(102577006, pageParams);
                    break;
                case "BZ":
					pageParams.UrlPath = "../Components/N_XLBJPZ/XDBZSZList.aspx";
                    pageParams.AddString("PPLX", "B"); 
                    OpenModuleDialog(102577006, pageParams);
                    break;
            }
        }
        protected void btnBJCPWL_Click(object sender, EventArgs e) {
            TPageParams tParams = new TPageParams();
            // None: the dialog returns nothing, so this page does not refresh when it closes.
            tParams.CallAction = TPageCallAction.None;
            tParams.UrlPath = "XSBJYWPZ_BJXDWLList.aspx";
            OpenDialog(tParams);
        }
        protected void btnBJCPMRBZDY_Click(object sender, EventArgs e) {
            TPageParams tParams = new TPageParams();
            // As in btnBJCPWL_Click, no refresh follows when this dialog closes.
            tParams.CallAction = TPageCallAction.None;
            tParams.UrlPath = "XSBJYWPZ_MRXHDYList.aspx";
            OpenDialog(tParams);
        }

        protected void btnMRJLDW_MenuItemClick(object sender, string ItemIndex)
        {
            TPageParams tParams;
            // Only JBXHSZ opens a dialog, under module 102577008.
            switch (ItemIndex)
            {
                case "JBXHSZ":
                    tParams = new TPageParams();
                    tParams.UrlPath = "../Components/N_XLBJPZ/AJBXHSZJLDWList.aspx";
                    OpenModuleDialog(102577008, tParams);
                    break;
            }
        }
        protected void btnWGCP_Click(object sender, EventArgs e)
        {
            TPageParams tParams = new TPageParams();
            // Opened through OpenModuleDialog under module 102577009, with no refresh afterwards.
            tParams.CallAction = TPageCallAction.None;
            tParams.UrlPath = "../Components/N_XLBJPZ/WGCPList.aspx";
            OpenModuleDialog(102577009,tParams);
        }
    }
}

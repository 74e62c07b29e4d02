/*
 * Builds and drives the page's left query tree, the grid pager handlers, and the JGBXHDYML rows
 * that the tree lists. InitQueryTreeView creates the fixed detail nodes, an optional price-party
 * node and a root1 node, grouped by product catalog or product use depending on
 * XLBJDUtils.ExistXSCPML. When a node expands, one of the two SQL builders writes a SELECT into
 * entity.TreeQuerySelSql, and TreeViewAddNodeBySQL runs it to add child nodes. That shared field
 * must be set before the fill runs, or no children are added. Selecting a node sets hidden fields
 * and re-runs QueryGrid_OnQuery; ACPYTDR and ACPMLDR rebuild the JGBXHDYML rows that the builders
 * read.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPROAS.SysData;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Document;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_MXOper : OperationBase
    {
        /// <summary>
        /// 获取价格方的名称
        /// </summary>
        /// <param name="sJGFID">价格方ID</param>
        /// <returns>价格方</returns>
        private string sGetJGFJGB(string sJGFID)
        {
            // Stays empty when no XLXSJGBMX row matches, so the caller then shows a node with
            // blank text.
            string sJGB = "";
            // 获取报价的管理级别
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            // Only rows with detail code 'JGF' are searched, so the ID is looked up as a price
            // party and not as an ordinary price table.
            sql.Add(" select XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_JGBID = :pJGFID and XLXSJGB_MXBH = 'JGF' ");
            sql.ParamByName("pJGFID").Value = sJGFID;
            DataSet ds0 = db.OpenDataSet(sql);
            // Only the first matching row is used; its name is trimmed before it is returned.
            if (ds0.Tables[0].Rows.Count>0)
            {
                sJGB = ds0.Tables[0].Rows[0]["XLXSJGB_JGBMC"].ToString().Trim();
            }
            return sJGB;
        }

        /// <summary>
        /// 价格方导入产品用途
        /// </summary>
        /// <param name="sJGBID">价格方ID</param>
        /// <param name="sMXBH">明细表头</param>
        private void ACPYTDR(string sJGBID,string sMXBH)
        {
            // Replaces every product-use row (JGBXHDYML_HFLX '1') for the given price table and
            // detail code with model/voltage pairs taken from that table's source rows.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(db);
            try
            {
                // The delete and the insert share one transaction, so a failed insert leaves the
                // earlier rows in place instead of an empty list.
                db.BeginTrans();
                // 先删除当前管理级别下的型号明细目录
                tSQL.Clear();
                // Clears the rows for this exact ID and detail-code pair only; rows kept under
                // other detail codes are untouched.
                tSQL.Add(" delete from JGBXHDYML where JGBXHDYML_JGBID = :pJGBID and JGBXHDYML_MXBH = :pMXBH ");
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                tSQL.ParamByName("pMXBH").Value = sMXBH;
                db.ExecSQL(tSQL);

                // 在导入
                tSQL.Clear();
                tSQL.Add(" insert into JGBXHDYML(JGBXHDYML_JGBID, JGBXHDYML_MXBH, JGBXHDYML_XLXHID, JGBXHDYML_DYDJID, JGBXHDYML_HFLX,JGBXHDYML_HFYWBH,");
                tSQL.Add(" JGBXHDYML_WHR, JGBXHDYML_WHRID, JGBXHDYML_WHSJ)");
                // Each new row is stamped '1' and stores the model's product use from XLXHB as the
                // grouping key, along with the current user and time.
                tSQL.Add(" select distinct :pJGBID,:pMXBH, XLXHDYDJ_XLXHID,XLXHDYDJ_DYDJID,'1',XLXHB_CPYT,:pWHR,:pWHRID,:pWHSJ ");
                tSQL.Add(" from ");
                // For detail code "JGE" the pairs come from XLXSCLQD rows with a fixed WPID value;
                // otherwise they come from the XLXSJGBMX rows of this price table.
                if (sMXBH.Equals("JGE"))
                    tSQL.Add(" (select distinct XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_DYDJID as DYDJID from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' ) a , ");
                else
                    tSQL.Add(" (select distinct XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_DYDJID as DYDJID from XLXSJGBMX where XLXSJGBMX_JGBID= :pJGBID ) a, ");
                tSQL.Add(" XLXHDYDJ ");
                tSQL.Add(" left join XLXHB on XLXHB_XLXHID=XLXHDYDJ_XLXHID ");
                tSQL.Add(" where 1=1 ");
                // A source pair matches XLXHDYDJ either on both model and voltage, or on model
                // alone when its voltage is a single space. In the second case every voltage
                // recorded for that model is imported.
                tSQL.Add(" and ((XLXHDYDJ_XLXHID = XLXHID and XLXHDYDJ_DYDJID = DYDJID) or (XLXHDYDJ_XLXHID = XLXHID and DYDJID = ' ')) ");
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                tSQL.ParamByName("pMXBH").Value = sMXBH;
                tSQL.ParamByName("pWHR").Value = CurSession.UserName;
                tSQL.ParamByName("pWHRID").Value = CurSession.UserId;
                tSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                db.ExecSQL(tSQL);
                // Committed only after both statements succeed.
                db.CommitTrans();
            }
            catch (Exception e)
            {
                // The message is shown before the rollback, so the user sees the database error
                // text while the partial work is still being undone.
                ShowMessage("按产品用途导入型号电压目录失败，请和系统管理员联系：" + e.Message);
                db.RollbackTrans();
            }
        }

        /// <summary>
        /// 价格方导入产品目录
        /// </summary>
        /// <param name="sJGBID">价格方ID</param>
        /// <param name="sMXBH">明细表头</param>
        private void ACPMLDR(string sJGBID, string sMXBH)
        {
            // Same delete-then-insert rebuild as ACPYTDR, but for product-catalog rows
            // (JGBXHDYML_HFLX '2'), grouped by the catalog ID from XLXSBJXHML.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(db);
            try
            {
                db.BeginTrans();
                // 先删除当前管理级别下的型号明细目录
                tSQL.Clear();
                tSQL.Add(" delete from JGBXHDYML where JGBXHDYML_JGBID = :pJGBID and JGBXHDYML_MXBH = :pMXBH ");
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                tSQL.ParamByName("pMXBH").Value = sMXBH;
                db.ExecSQL(tSQL);

                // 在导入
                tSQL.Clear();
                tSQL.Add(" insert into JGBXHDYML(JGBXHDYML_JGBID, JGBXHDYML_MXBH, JGBXHDYML_XLXHID, JGBXHDYML_DYDJID, JGBXHDYML_HFLX,JGBXHDYML_HFYWBH,");
                tSQL.Add(" JGBXHDYML_WHR, JGBXHDYML_WHRID, JGBXHDYML_WHSJ)");
                // The first branch takes pairs that have a catalog entry and stores
                // XLXSBJXHML_CPMLID as the grouping key.
                tSQL.Add(" select distinct :pJGBID,:pMXBH, XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID,'2',XLXSBJXHML_CPMLID,:pWHR,:pWHRID,:pWHSJ ");
                tSQL.Add(" from ");
                if (sMXBH.Equals("JGE"))
                    tSQL.Add(" (select distinct XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_DYDJID as DYDJID from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' ) a , ");
                else
                    tSQL.Add(" (select distinct XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_DYDJID as DYDJID from XLXSJGBMX where XLXSJGBMX_JGBID= :pJGBID ) a, ");
                tSQL.Add(" XLXSBJXHML ");
                tSQL.Add(" where 1=1 ");
                // A catalog entry with a single-space voltage applies to every voltage of that
                // model, just as XLXHDYDJ is matched in ACPYTDR.
                tSQL.Add(" and ((XLXSBJXHML_XLXHID = XLXHID and XLXSBJXHML_DYDJID = DYDJID) or (XLXSBJXHML_XLXHID = XLXHID and XLXSBJXHML_DYDJID = ' ')) ");
                // UNION ALL appends a second set: source pairs with no catalog entry at all.
                // DISTINCT applies within each branch only.
                tSQL.Add(" union all ");
                if (sMXBH.Equals("JGE"))
                {
                    // Uncatalogued pairs are stored with a single-space key, which
                    // GetTreeQuerySelSQLByCPML lists under the "<NULL>" node.
                    tSQL.Add(" select distinct :pJGBID,:pMXBH, XLXSCLQD_XLXHID,XLXSCLQD_DYDJID,'2',' ',:pWHR,:pWHRID,:pWHSJ ");
                    tSQL.Add(" from XLXSCLQD ");
                    tSQL.Add(" left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSCLQD_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSCLQD_DYDJID, ' ')  ");
                    tSQL.Add(" left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSCLQD_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' ' ");
                    // A pair counts as uncatalogued only if neither its exact-voltage join (XHMLA)
                    // nor its blank-voltage join (XHMLB) finds a catalog ID.
                    tSQL.Add(" where XLXSCLQD_WPID='ZZZZ' and isnull(XHMLA.XLXSBJXHML_CPMLID,' ')=' ' and isnull(XHMLB.XLXSBJXHML_CPMLID,' ')=' ' ");
                }
                else
                {
                    tSQL.Add(" select distinct :pJGBID,:pMXBH, XLXSJGBMX_XLXHID,XLXSJGBMX_DYDJID,'2',' ',:pWHR,:pWHRID,:pWHSJ ");
                    tSQL.Add(" from XLXSJGBMX ");
                    tSQL.Add(" left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSJGBMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSJGBMX_DYDJID, ' ')  ");
                    tSQL.Add(" left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSJGBMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' ' ");
                    // Same test as the JGE branch, applied to this price table's XLXSJGBMX rows.
                    tSQL.Add(" where XLXSJGBMX_JGBID= :pJGBID and isnull(XHMLA.XLXSBJXHML_CPMLID,' ')=' ' and isnull(XHMLB.XLXSBJXHML_CPMLID,' ')=' ' ");
                }
                // The parameters are set after the full text is built, so the ones used in both
                // union branches get a single value each.
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                tSQL.ParamByName("pMXBH").Value = sMXBH;
                tSQL.ParamByName("pWHR").Value = CurSession.UserName;
                tSQL.ParamByName("pWHRID").Value = CurSession.UserId;
                tSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                db.ExecSQL(tSQL);
                db.CommitTrans();
            }
            catch (Exception e)
            {
                ShowMessage("按产品目录导入型号电压目录失败，请和系统管理员联系：" + e.Message);
                db.RollbackTrans();
            }
        }

        //每页多少记录
        private void pgBar_PageSizeChanged(object sender, EventArgs e)
        {
            // The page size is saved per user and page only when the session has a database ID.
            if (CurSession.DbId != "")
            {
                TGtPager.SavePageSize(TContextDatabases.GetDatabase("DBERP"), CurSession.UserId, UMID, "XLBJD_MXOper.aspx", pgBar);
            }
        }

        //第几页
        private void pgBar_PageChanged(object sender, EventArgs e)
        {
            // Limits a page to at most 800 rows before the grid is queried again; for example, a
            // requested size of 1000 is cut to 800.
            if (pgBar.PageSize > 800)
                pgBar.PageSize = 800;

            QueryGrid_OnQuery();
        }

        //******************************************************************
        //** Tree 左树操作
        //******************************************************************

        protected void LeftQueryTree_SelectedNodeChanged(object sender, gtTreeViewNodeEventArgs e)
        {
            // The top "报价明细" node shows the current detail (txtCURMX "Y") with no sort and no
            // price-group search.
            if (e.Node.Depth == 0 && e.Node.Value.Trim().Equals("root0"))  //报价明细
            {
                txtCURMX.Value = "Y";
                CurrentDetailSort.Value = "";
                PriceGroupSearch.Value = "N";
                QueryGrid_OnQuery();
            }
            else if (e.Node.Depth == 1 && e.Node.Value.Trim().Equals("root0_nd1"))  //按产品排序
            {
                // The "按产品排序" child shows the same detail, with CurrentDetailSort set to "CP".
                txtCURMX.Value = "Y";
                CurrentDetailSort.Value = "CP";
                PriceGroupSearch.Value = "N";
                QueryGrid_OnQuery();
            }
            else if (e.Node.Depth == 2 && !e.Node.Value.Trim().Equals(""))
            {
                // Any other depth-2 node with a value is a model/voltage leaf, so the grid
                // switches from the current detail to a model query.
                txtCURMX.Value = "N";
                // The leaf value has the form model#@#voltage or model#@#voltage#@#JGF. For
                // example, "X1#@#D1#@#JGF" gives the model code X1, the price level D1, and three
                // parts, so the price-group search is turned on.
                string[] s = System.Text.RegularExpressions.Regex.Split(e.Node.Value.Trim(), "#@#", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                ModelCodeBox.Text = s[0].Trim();
                if (s.Length > 1)
                    PriceLevelCombo.SelectedValue = s[1].Trim();

                // BillAreaUpdate runs after the model code and price level are filled in, but
                // before the price-group flag and txtSelXHID are set.
                BillAreaUpdate();
                if (s.Length > 2)
                    PriceGroupSearch.Value = "Y";
                else
                    PriceGroupSearch.Value = "N";
                txtSelXHID.Value = s[0].Trim();
                QueryGrid_OnQuery();
            }
        }

        protected void LeftQueryTree_TreeNodePopulate(object sender, gtTreeViewNodeEventArgs e)
        {
            // Lazily fills a node's children when it is expanded.
            if (e.Node == null)
                return;

            if (!string.IsNullOrEmpty(e.Node.Value))
            {
                // The builder is chosen the same way InitQueryTreeView chooses how root1 is
                // grouped, so the child query matches the branch type.
                if (XLBJDUtils.ExistXSCPML())
                    entity.TreeQuerySelSql = GetTreeQuerySelSQLByCPML(e.Node.Value.Trim());
                else
                    entity.TreeQuerySelSql = GetTreeQuerySelSQL(e.Node.Value.Trim());
            }
            // With no SQL the node is left unchanged; this happens when the node value is empty
            // and no earlier query was stored.
            if (string.IsNullOrEmpty(entity.TreeQuerySelSql))
                return;

            e.Node.ChildNodes.Clear();
            // Adds one child per row that the stored SQL returns, then expands the node so the
            // children show at once.
            TreeViewAddNodeBySQL(LeftQueryTree, e.Node);
            e.Node.Expand();
        }

        protected void LeftQueryTree_TreeNodeMenuClick(object sender, gtTreeViewMenuClickEventArgs e)
        {
            // Handles the tree's context-menu commands: REFRESH rebuilds the model/voltage table
            // and root1, and the EDIT commands open edit dialogs.
            string sMenuValue = e.MenuValue.Trim();

            // 刷新节点
            if (sMenuValue.Trim().Equals("REFRESH"))
            {
                // 重置型号电压
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSQL = new SqlBuilder(db);
                // Empties XLXHDYDJ completely before it is rebuilt. The delete and the insert are
                // not in a transaction, so a failed insert leaves the table empty.
                db.ExecSQL("delete from XLXHDYDJ where 1=1");

                tSQL.Clear();
                // Refills the table with distinct model/voltage pairs from XLXSCLQD rows that have
                // the fixed WPID value, taking the AC/DC field from XLDYDJB when a matching
                // voltage row exists.
                tSQL.Add("insert into XLXHDYDJ(XLXHDYDJ_XLXHID,XLXHDYDJ_DYDJID,XLXHDYDJ_ACDC,XLXHDYDJ_WHR,XLXHDYDJ_WHRID,XLXHDYDJ_WHSJ) ");
                tSQL.Add("select XLXHID,DYDJID,XLDYDJB_ACDC as ACDC,:pWHR,:pWHRID,:pWHSJ ");
                tSQL.Add("from ");
                tSQL.Add("(");
                tSQL.Add(" select distinct XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_DYDJID as DYDJID");
                tSQL.Add(" from XLXSCLQD where XLXSCLQD_WPID='ZZZZ'");
                tSQL.Add(") a left join XLDYDJB on XLDYDJB_DYDJID=DYDJID ");
                // Pairs with a blank or null model or voltage are skipped.
                tSQL.Add("where isnull(XLXHID,' ')<>' ' and isnull(DYDJID,' ')<>' ' ");
                tSQL.ParamByName("pWHR").Value = CurSession.UserName;
                tSQL.ParamByName("pWHRID").Value = CurSession.UserId;
                tSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                db.ExecSQL(tSQL);

                // Rebuilds only the product-use grouping under root1; the rootJGF node keeps its
                // current children.
                gtTreeViewNode rootNode0 = LeftQueryTree.FindNodeByValue("root1");
                rootNode0.ChildNodes.Clear();
                BuildCPYTChilds(rootNode0);
            }
            // 编辑产品用途
            else if (sMenuValue.Trim().Equals("EDITCPYT"))
            {
                string sCPYT = e.Node.Value.Trim();
                // Nodes for a missing product use carry "<NULL>" or end in "|<NULL>", and there is
                // nothing to edit for them.
                if (sCPYT.Equals("<NULL>") || sCPYT.EndsWith("|<NULL>"))
                {
                    ShowMessage("未指定产品用途，操作终止！");
                    return;
                }

                // The product-use ID is the second '|' part; for example, "H|C01" gives "C01". A
                // value with no '|' would throw here.
                string sCPYTID = sCPYT.Split('|')[1].Trim();

                TPageParams pParams = new TPageParams();
                pParams.UrlPath = "XLBJD_MXOperCPYT.aspx";
                pParams.CallAction = TPageCallAction.Edit;
                pParams.AddString("CPYT", sCPYTID);
                // Each dialog receives the refresh button's client ID as RefreshCtrlID.
                pParams.AddString("RefreshCtrlID", btnRefreshCPYT.ClientID.Trim());
                OpenDialog(pParams);
            }
            // 编辑型号
            else if (sMenuValue.Trim().Equals("EDITXLXH") || sMenuValue.Trim().Equals("EDITDYDJ"))
            {
                string sXHDYDJ = e.Node.Value.Trim();
                // Menu nodes use the same model#@#voltage value as the leaves. If there is no
                // voltage part, the voltage ID passed to the dialog is empty.
                string[] cXHDYDJ = System.Text.RegularExpressions.Regex.Split(e.Node.Value.Trim(), "#@#", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string sXLXHID = cXHDYDJ[0].Trim();
                string sDYDJID = "";
                if (cXHDYDJ.Length > 1)
                    sDYDJID = cXHDYDJ[1].Trim();

                if (sMenuValue.Trim().Equals("EDITXLXH"))
                {
                    TPageParams pParams = new TPageParams();
                    pParams.UrlPath = "XLBJD_MXOperXLXH.aspx";
                    pParams.CallAction = TPageCallAction.Edit;
                    pParams.AddString("XLXHID", sXLXHID);
                    pParams.AddString("RefreshCtrlID", btnRefreshCPYT.ClientID.Trim());
                    OpenDialog(pParams);
                }
                else if (sMenuValue.Trim().Equals("EDITDYDJ"))
                {
                    TPageParams pParams = new TPageParams();
                    pParams.UrlPath = "XLBJD_MXOperDYDJ.aspx";
                    pParams.CallAction = TPageCallAction.Edit;
                    pParams.AddString("DYDJID", sDYDJID);
                    pParams.AddString("RefreshCtrlID", btnRefreshCPYT.ClientID.Trim());
                    OpenDialog(pParams);
                }
            }
        }

        protected void SetQueryTreeDispaly()
        {
            // 获取系统和播放类型
            string sLRattri, sVisible, js;
            // With an empty layout attribute, the second script branch runs and uses the default
            // 14 percent tree width.
            sLRattri = "";

            // 获取系统类型
            sVisible = "";
            // On the system with this fixed ID the tree is hidden ("Y"); on every other system it
            // is shown.
            if (SystemUtils.GetSysId().Equals("0510008703"))
            {
                sVisible = "Y";//隐藏
            }
            else
            {
                sVisible = "N";//不隐藏
            }

            //展示窗体
            js = string.Empty;
            if (!sLRattri.Trim().Equals(""))
            {
                // Takes the tree width as a percentage with the "%" stripped. The script only
                // resizes when CPHFormDIV has a width greater than zero.
                js = "var perWidth = " + sLRattri.Replace("%", "") + ";";
                js += "if(perWidth>0 && document.getElementById('CPHFormDIV').clientWidth>0)";
                js += "{";
                js += "var treeWidth = (perWidth/100*document.getElementById('CPHFormDIV').clientWidth).toFixed(2);            ";
                js += "$get('splitDivScroll').style.width = treeWidth+'px';";
                js += "$get('splitTd').style.height = document.getElementById('CPHFormDIV').clientHeight - 3+'px';";

                // 隐藏树
                if (sVisible.Trim().Equals("") || sVisible.Trim().Equals("Y"))
                {
                    js += "$get('splitTd').style.width = '0px';";
                    js += "$get('splitDiv').style.left = '0px';";
                    js += "$get('splitDiv').style.display = 'none';";
                    js += "$get('splitDivScroll').style.display = 'none';";
                    // When hidden, the tree and its splitter get zero width and display none, and
                    // the form takes 99.5 percent of the container.
                    js += "var formWidth = ((100 - 0.5)/100*document.getElementById('CPHFormDIV').clientWidth).toFixed(2);";
                }
                else
                {
                    js += "$get('splitTd').style.width = treeWidth+'px'; ";
                    js += "$get('splitDiv').style.left = treeWidth+'px';";
                    // When shown, the form takes what remains after the tree and half a percent.
                    // For example, a 1000px container with a 14 percent tree gives a 140px tree
                    // and a 855px form.
                    js += "var formWidth = ((100 - perWidth - 0.5)/100*document.getElementById('CPHFormDIV').clientWidth).toFixed(2);";
                }
                js += "$get('splitTd').style.display = 'block';";
                js += "$get('TreeForm').style.width = formWidth+'px';";
                js += "}";
                js += "else {";
                // Fallback when the container has no measured width yet: only the CSS width is
                // set, and the splitter is hidden if the tree should be hidden.
                js += "$get('splitTd').style.width ='" + sLRattri + "';";
                if (sVisible.Trim().Equals("") || sVisible.Trim().Equals("Y"))
                {
                    js += "$get('splitDiv').style.display = 'none';";
                    js += "$get('splitDivScroll').style.display = 'none';";
                }
                else
                {
                }
                js += "}";
                AjaxRunScript("setTreeVisible", js);
            }
            else
            {
                // Default layout: the tree takes 14 percent of CPHFormDIV, using the same
                // hide/show rules as above.
                js = " var perWidth=14;";
                js += "if(perWidth>0 && document.getElementById('CPHFormDIV').clientWidth>0)";
                js += "{";
                js += "var treeWidth = (perWidth/100*document.getElementById('CPHFormDIV').clientWidth).toFixed(2);            ";
                js += "$get('splitDivScroll').style.width = treeWidth+'px';";
                js += "$get('splitTd').style.height = document.getElementById('CPHFormDIV').clientHeight - 3+'px';";

                // 隐藏树
                if (sVisible.Trim().Equals("") || sVisible.Trim().Equals("Y"))
                {
                    js += "$get('splitTd').style.width = '0px';";
                    js += "$get('splitDiv').style.left = '0px';";
                    js += "$get('splitDiv').style.display = 'none';";
                    js += "$get('splitDivScroll').style.display = 'none';";
                    js += "var formWidth = ((100 - 0.5)/100*document.getElementById('CPHFormDIV').clientWidth).toFixed(2);";
                }
                else
                {
                    js += "$get('splitTd').style.width = treeWidth+'px';";
                    js += "$get('splitDiv').style.left = treeWidth+'px';";
                    js += "var formWidth = ((100 - perWidth - 0.5)/100*document.getElementById('CPHFormDIV').clientWidth).toFixed(2);";
                }
                js += "$get('splitTd').style.display = 'block';";
                js += "$get('TreeForm').style.width = formWidth+'px';";
                js += "}";
                js += "else {";
                js += "$get('splitTd').style.width ='14%';";
                if (sVisible.Trim().Equals("") || sVisible.Trim().Equals("Y"))
                {
                    js += "$get('splitDiv').style.display = 'none';";
                    js += "$get('splitDivScroll').style.display = 'none';";
                }
                else
                {
                }
                js += "}";
                // Both branches register their script under the same key, "setTreeVisible".
                AjaxRunScript("setTreeVisible", js);
            }
        }

        /// <summary>
        /// 初始化左树结构
        /// </summary>
        protected void InitQueryTreeView()
        {
            // Top-level nodes are added in this order: the detail root with its sort child, then
            // an optional price-party node, then root1.
            LeftQueryTree.ExpandImageToolTip = "展开";
            LeftQueryTree.CollapseImageToolTip = "收起";
            LeftQueryTree.ExpandDepth = 1;

            gtTreeViewNode nodeMX = TreeViewAddNode(LeftQueryTree, null, "报价明细", "root0", "", true, false, false);
            TreeViewAddNode(LeftQueryTree, nodeMX, "按产品排序", "root0_nd1", "", true, false, false);
            // The tree is grouped by product catalog when XLBJDUtils.ExistXSCPML is true, and by
            // product use otherwise.
            if (XLBJDUtils.ExistXSCPML())
            {
                // The price-party node appears only when the page has a JGFID parameter. Its text
                // is the name looked up in the database.
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGFID")))
                {
                    // 显示价格方的名称
                    string sJGFJGB;
                    sJGFJGB = sGetJGFJGB(PageParam.GetRTrimString("JGFID"));
                    // Its value "rootJGF" tells the SQL builders to list rows for the whole price
                    // party instead of one group.
                    gtTreeViewNode nodeJGF = TreeViewAddNode(LeftQueryTree, null, sJGFJGB, "rootJGF", "", true, true, false);
                    BuildCPMLChilds(nodeJGF);
                }
                // Both root1 and rootJGF load on demand, and each gets its first level of children
                // right away.
                gtTreeViewNode node1 = TreeViewAddNode(LeftQueryTree, null, "产品目录", "root1", "", true, true, false);
                BuildCPMLChilds(node1);
            }
            else
            {
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGFID")))
                {
                        // 显示价格方的名称
                        string sJGFJGB;
                        sJGFJGB = sGetJGFJGB(PageParam.GetRTrimString("JGFID"));
                        gtTreeViewNode nodeJGF = TreeViewAddNode(LeftQueryTree, null, sJGFJGB, "rootJGF", "", true, true, false);
                        BuildCPYTChilds(nodeJGF);
                }
                gtTreeViewNode node1 = TreeViewAddNode(LeftQueryTree, null, "产品用途", "root1", "", true, true, false);
                BuildCPYTChilds(node1);
            }
        }

        /// <summary>
        /// 左树表达式生成
        /// </summary>
        /// <param name="gtLeftTree">指定树控件</param>
        /// <param name="fatherNode">树父结点</param>
        /// <param name="sText">显示文本</param>
        /// <param name="sValue">目录编号</param>
        /// <param name="sImgUrl">图片</param>
        /// <param name="bSelectAction">是否选择以后驱动</param>
        /// <param name="bPopulateOnDemand">是否要往下展开</param>
        /// <param name="bNeedExpandChildrenNode">是否要直接往下展开一层目录</param>
        /// <returns>是否往下展开</returns>
        private gtTreeViewNode TreeViewAddNode(gtAjaxTreeView gtLeftTree, gtTreeViewNode fatherNode, string sText, string sValue, string sImgUrl, bool bSelectAction, bool bPopulateOnDemand, bool bNeedExpandChildrenNode)
        {
            // Creates a node, attaches it under the parent or at the top level, and can fill its
            // children at once from entity.TreeQuerySelSql.
            gtTreeViewNode node;
            if (string.IsNullOrEmpty(sImgUrl))
            {
                node = new gtTreeViewNode(sText, sValue);
            }
            else
            {
                node = new gtTreeViewNode(sText, sValue, sImgUrl);
            }

            node.ToolTip = sText;
            node.PopulateOnDemand = bPopulateOnDemand;
            // The test runs before the node is added, so only the first node of an empty tree
            // becomes the selected node.
            if (gtLeftTree.Nodes.Count <= 0)
                gtLeftTree.SelectedNode = node;
            if (fatherNode == null)
            {
                gtLeftTree.Nodes.Add(node);
            }
            else
            {
                fatherNode.ChildNodes.Add(node);
            }

            // Nodes with no select action can still be expanded but do not fire
            // SelectedNodeChanged.
            if (!bSelectAction)
            {
                node.SelectAction = System.Web.UI.WebControls.TreeNodeSelectAction.None;
            }

            // 往下展开
            if (bNeedExpandChildrenNode)
            {
                // Uses whatever SQL is currently stored in entity.TreeQuerySelSql, so the caller
                // must set it first.
                TreeViewAddNodeBySQL(gtLeftTree, node);
            }

            return node;
        }

        /// <summary>
        /// 指定SQL表达式生成特定树
        /// </summary>
        /// <param name="gtLeftTree">指定树控件</param>
        /// <param name="rootNode">父结点</param>
        private void TreeViewAddNodeBySQL(gtAjaxTreeView gtLeftTree, gtTreeViewNode rootNode)
        {
            // 清除所有子节点
            rootNode.ChildNodes.Clear();
            // With no stored SQL the node is still cleared, so any old children are removed.
            if (string.IsNullOrEmpty(entity.TreeQuerySelSql))
                return;


            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            try
            {
                // 查询根节点
                SqlBuilder sql = new SqlBuilder(db);
                sql.Text = entity.TreeQuerySelSql;
                System.Data.Common.DbDataReader reader = db.OpenReader(sql);
                try
                {
                    // Column 0 is the node text and column 1 is the node value. Column 2, if
                    // present, is "Y" or "N" for whether the node can expand. Column 3, if
                    // present, is the image URL.
                    while (reader.Read())
                    {
                        bool hasChild;
                        // With fewer than three columns, every row is treated as having children.
                        // The builders below return 'N', so their rows become leaves.
                        if (reader.FieldCount >= 3)
                            hasChild = reader.GetValue(2).ToString().Trim() == "Y" ? true : false;
                        else
                            hasChild = true;

                        // 判断是否有一级的图片
                        if (reader.FieldCount >= 4)
                        {
                            TreeViewAddNode(gtLeftTree, rootNode, reader.GetValue(0).ToString(), reader.GetValue(1).ToString(), reader.GetValue(3).ToString().Trim(), true, hasChild, false);
                        }
                        else
                        {
                            TreeViewAddNode(gtLeftTree, rootNode, reader.GetValue(0).ToString(), reader.GetValue(1).ToString(), null, true, hasChild, false);
                        }
                    }

                    reader.Close();
                }
                catch
                {
                    // A failure while reading keeps the nodes already added, closes the reader and
                    // shows no message.
                    if (reader != null && !reader.IsClosed)
                        reader.Close();
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="sValue">原始值</param>
        /// <returns>转义后的值</returns>
        private static string QuoteSqlValue(string sValue)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; for
            // example, "O'B" becomes "O''B". Null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 获取树SQL
        /// </summary>
        /// <param name="sCPYTXX">产品用途信息</param>
        /// <returns>返还SQL</returns>
        private string GetTreeQuerySelSQL(string sCPYTXX)
        {
            // 产品用途类型：JGB_价格表，JGE_JGE表，JGF_JGF表
            string sFlag = "";

            // 价格方/价格表/JGE的价格表ID
            string sJGBID = PageParam.GetRTrimString("JGBID");
            // A value with the "JGF|" prefix comes from the price-party branch, so rows are read
            // under the JGFID parameter with detail code "JGF".
            if (sCPYTXX.Contains("JGF|"))
            {
                sJGBID = PageParam.GetRTrimString("JGFID");//价格方ID
                sFlag = "JGF";
            }
            else
            {
                // Otherwise the JGBID parameter is used, with detail code "JGE" or "JGB" depending
                // on XLBJDUtils.IsJGEJGB.
                if (XLBJDUtils.IsJGEJGB(sJGBID))
                    sFlag = "JGE";
                else
                    sFlag = "JGB";
            }
            // Removes the prefix so the rest of the value is parsed the same way for both
            // branches.
            sCPYTXX = sCPYTXX.Replace("JGF|", "");

            // 加载按产品用途展示的SQL
            string strSQL = "select rtrim(JGBXHDYML_XLXHID)||' '||rtrim(JGBXHDYML_DYDJID) as Text,rtrim(JGBXHDYML_XLXHID)||'#@#'||rtrim(JGBXHDYML_DYDJID) ";
            if (sFlag.Equals("JGF"))
                strSQL += " ||'#@#JGF' ";
            strSQL += " as Value,'N' as HasChild from JGBXHDYML ";
            strSQL += " left join XLXHB on XLXHB_XLXHID=JGBXHDYML_XLXHID ";
            strSQL += " left join XLDYDJB on XLDYDJB_DYDJID=JGBXHDYML_DYDJID ";
            // sFlag is always one of three fixed literals, so only the ID needs quoting. HFLX '1'
            // limits the rows to those written by ACPYTDR.
            strSQL += " where 1=1 and JGBXHDYML_JGBID = '" + QuoteSqlValue(sJGBID) + "' and JGBXHDYML_MXBH = '" + sFlag + "' and JGBXHDYML_HFLX = '1'"; //1---产品用途

            // The root nodes list every row; any other node adds filters taken from its value.
            if (!sCPYTXX.Equals("root1") && !sCPYTXX.Equals("rootJGF"))
            {
                if (sCPYTXX.Trim().Equals("<NULL>"))
                    strSQL += " and isnull(XLXHB_CPYT,' ')=' '";
                else
                {
                    // "H|<NULL>" lists models with no product use in voltage class H. A bare
                    // "<NULL>" applies no voltage-class filter.
                    if (sCPYTXX.Trim().EndsWith("|<NULL>"))
                    {
                        strSQL += " and isnull(XLXHB_CPYT,' ')=' '";

                        // 获取当前电压等级代码
                        string[] sCurCPML = sCPYTXX.Trim().Split('|');
                        string strDYDJFL = sCurCPML[0].Trim();
                        if (!strDYDJFL.Equals(""))
                            strSQL += " and XLDYDJB_DYDJFL='" + QuoteSqlValue(strDYDJFL) + "'";
                    }
                    else
                    {
                        // 获取当前节点的产品用途和电压等级
                        string[] sCurCPML = sCPYTXX.Trim().Split('|');
                        // "H|C01" filters on product use C01 and voltage class H. An empty first
                        // part drops the voltage-class filter.
                        string strDYDJFL = sCurCPML[0].Trim();
                        string strCPYT = sCurCPML[1].Trim();
                        strSQL += " and XLXHB_CPYT='" + QuoteSqlValue(strCPYT) + "'";
                        if (!strDYDJFL.Equals(""))
                            strSQL += " and XLDYDJB_DYDJFL='" + QuoteSqlValue(strDYDJFL) + "'";
                    }
                }
            }

            // Leaves are sorted by model number, then by voltage order. Rows with no matching
            // model or voltage row sort by null.
            strSQL += " order by XLXHB_XLXHBH,XLDYDJB_XH";

            return strSQL;
        }

        /// <summary>
        /// 获取树SQL，按产品目录展示
        /// </summary>
        /// <param name="sCPMLXX">产品目录信息</param>
        /// <returns>返还SQL</returns>
        private string GetTreeQuerySelSQLByCPML(string sCPMLXX)
        {
            // 产品用途类型：JGB_价格表，JGE_JGE表，JGF_JGF表
            string sFlag = "";

            // 价格方/价格表/JGE的价格表ID
            string sJGBID = PageParam.GetRTrimString("JGBID");
            // The price-party prefix and the table type are resolved the same way as in
            // GetTreeQuerySelSQL.
            if (sCPMLXX.Contains("JGF|"))
            {
                sJGBID = PageParam.GetRTrimString("JGFID");//价格方ID
                sFlag = "JGF";
            }
            else
            {
                if (XLBJDUtils.IsJGEJGB(sJGBID))
                    sFlag = "JGE";
                else
                    sFlag = "JGB";
            }
            sCPMLXX = sCPMLXX.Replace("JGF|", "");

            // 加载按产品目录展示的SQL
               string   sSQL = "select rtrim(JGBXHDYML_XLXHID)||' '||rtrim(JGBXHDYML_DYDJID) as Text,rtrim(JGBXHDYML_XLXHID)||'#@#'||rtrim(JGBXHDYML_DYDJID) ";
            if (sFlag.Equals("JGF"))
                sSQL += " ||'#@#JGF' ";
            sSQL += " as Value,'N' as HasChild from  ";
                sSQL +=" JGBXHDYML" ;
            sSQL += " left join XLXHB on XLXHB_XLXHID=JGBXHDYML_XLXHID ";
            sSQL += " left join XLDYDJB on XLDYDJB_DYDJID=JGBXHDYML_DYDJID ";

            // HFLX '2' limits the rows to those written by ACPMLDR.
            sSQL += " where 1=1 and JGBXHDYML_JGBID = '" + QuoteSqlValue(sJGBID) + "' and JGBXHDYML_MXBH = '" + sFlag + "' and JGBXHDYML_HFLX = '2'";

            if (!sCPMLXX.Equals("root1") && !sCPMLXX.Equals("rootJGF"))
            {
                // "<NULL>" lists the pairs that ACPMLDR stored with a single-space key. Any other
                // value is used as a catalog ID to match HFYWBH exactly.
                if (sCPMLXX.Equals("<NULL>"))
                    sSQL += " and isnull(JGBXHDYML_HFYWBH,' ' ) = ' '";
                else if (!string.IsNullOrEmpty(sCPMLXX))
                {
                        sSQL += " and JGBXHDYML_HFYWBH='" + QuoteSqlValue(sCPMLXX) + "'";
                }
            }

            sSQL += " order by XLXHB_XLXHBH,XLDYDJB_XH";

            return sSQL;
        }
    }
}

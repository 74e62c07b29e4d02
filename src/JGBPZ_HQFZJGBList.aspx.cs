/*
 * Lists the price tables of one model number and TJYS value that have no product catalog id, and
 * attaches the double-clicked table to a product catalog. Every toolbar button is off, so the grid
 * is filled on the first request and on paging. A double-click asks for confirmation and then runs
 * one transaction whose path depends on the JGBID page parameter: without it the chosen table
 * becomes a product catalog table and gets its market ranges from the configuration; with it the
 * chosen table replaces the old one, taking over its ranges and its place in JGCIDS lists. After
 * commit a button on the owning page is clicked and the dialog closes.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    using BraraRia.N_MODEL.Page;
    using BraraRia.N_MODEL.Manage;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Caching;


	public class PriceTableList : SingleGridBase
	{
        protected N_CONTROL.gtGridView PriceGrid;

        private PriceCatalogConfig entity = new PriceCatalogConfig();
        public MasterSingleGrid Master { get { return (MasterSingleGrid)this.Page.Master; } }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860036;
            UMName = "线缆销售报价价格目录配置";

            CurMaster = Master;
            ModuleGV = PriceGrid;

            CurEntity = entity;

            PageHeight = 600;
            PageWidth = 750;

            // The double-click handler reads these three keys from DataKeys, so each must stay in
            // this list and in the query's column list.
            DataKeyNames = new string[] {"XLXSJGB_JGBID", "XLXSJGB_JGBMC", "XLXSJGB_BJLY"}; // 设置一组主键
            Master.EnableQueryBtn = false; // 查询
            Master.EnableNewBtn = false; // 新建
            Master.EnableCopyBtn = false; // 复制
            Master.EnableEditBtn = false; // 修改
            Master.EnableViewBtn = false; // 查看
            Master.EnableDeleteBtn = false; // 删除

            InitPage(); // 页面初始化

            ModuleGV.OnClientDblClick = "return false;"; // 这个dblclick的返回影响到单击
            // With the query button off, this first-request query is what fills the grid.
            if (!this.IsPostBack)
            {
                Master_OnStandardQuery(null, null); // 刷新数据
            }
        }


        #region 用代码覆盖设计器中的处理程序
        /// <summary>
        /// 执行查询。
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL is set before the base query runs and the grid is bound after it.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(PriceGrid, tSession);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // GetSql is called again so the paged query keeps its text and parameters; clearing
            // the selection stops a row picked on one page from pointing at a different row on the
            // next.
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            PriceGrid.SelectedIndex = -1;
        }
        #endregion

        private string GetSql()
        {
            // A null or blank catalog id is mapped to a single space, so only tables not yet
            // attached to a product catalog are listed.
            string SQLStr = 
                " select XLXSJGB_JGBID, XLXSJGB_JGBMC, XLXSJGB_YXQS, XLXSJGB_YXQZ, XLXSJGB_BZ,  \r\n" +
                "  XLXSJGB_WHR, XLXSJGB_WHRID, XLXSJGB_WHSJ,XLXSJGB_BJLY  \r\n" +
                " from XLXSJGB   where isnull(XLXSJGB_CPMLID,' ')=' '  \r\n";
            SQLStr += " and XLXSJGB_MXBH=:pMXBH ";
            // Each filter value is registered on entity.Param in the same step as its placeholder,
            // keeping query text and values paired.
            entity.Param.Add("pMXBH", PageParam.GetRTrimString("MXBH"));

            SQLStr += " and XLXSJGB_TJYS=:pTJYS ";
            entity.Param.Add("pTJYS", PageParam.GetRTrimString("TJYS"));

            SQLStr += " order by XLXSJGB_JGBID ";
            return SQLStr;
        }

        protected void grdJGB_RowDoubleClick(object sender, N_CONTROL.RowDoubleClickEventArgs e)
        {
            // An empty JGBID page parameter selects the branch that turns the chosen table into a
            // product catalog table; a value selects the branch that replaces that table.
            string oldJGBID = PageParam.GetRTrimString("JGBID");//原产品价格表id
            string oldJGBMC = PageParam.GetRTrimString("JGBMC");//原产品价格表名称

            if (oldJGBID.Equals(""))//为产品目录价格表
            {
                Confirm.Register("IsQD", "被选中的价格表现为非产品目录价格表，将被设置材料行情范围成为产品目录价格表，是否继续？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                // An empty answer means the question has not been answered, so it is asked and
                // nothing else happens in this request; N clears the answer and stops; any other
                // answer goes on to the update.
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                }
                else
                {
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }

                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder m_sql = new SqlBuilder(db);
                    try
                    {
                        db.BeginTrans();
                        string allCPML = "";//计算了产品目录后的产品目录串值
                        // For CPMLLX Y, PriceTableConfig.GetJGCIDS builds the list written to
                        // JGCIDS from the JGBPZDH, CLHQZH, CPMLIDS and BJCLIDS page parameters; a
                        // non-empty error text ends the handler before any of the updates below.
                        // Otherwise allCPML stays empty.
                        if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))//当新加入的价格表是属性原引用材料型号价格表时，需要重新计算材料的产品目录集合
                        {
                            string calcErrorMsg = "";
                            allCPML = PriceTableConfig.GetJGCIDS(db, m_sql, PageParam.GetRTrimString("JGBPZDH"),
                                PageParam.GetRTrimString("CLHQZH"), PageParam.GetRTrimString("CPMLIDS"), PageParam.GetRTrimString("BJCLIDS"), ref calcErrorMsg);
                            if (!(calcErrorMsg.Equals("")))
                            {
                                ShowMessage(calcErrorMsg);
                                db.CommitTrans();
                                return;
                            }
                        }

                        // The chosen table's id, name and source come from the grid's selected
                        // row; any error from here on is caught below and rolls the transaction
                        // back.
                        string selNewJGBID = PriceGrid.DataKeys[PriceGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
                        string selNewJGBMC = PriceGrid.DataKeys[PriceGrid.SelectedIndex]["XLXSJGB_JGBMC"].ToString().Trim();
                        string selNewBJLY = PriceGrid.DataKeys[PriceGrid.SelectedIndex]["XLXSJGB_BJLY"].ToString().Trim();//价格表来源

                        //将共享出来的基础价格表在当前产品族上引入或挂接
                        m_sql.Clear();
                        // The source flag is set by case: with CPMLLX Y it becomes C; otherwise a
                        // table whose source is C becomes J, and any other source is left as it
                        // is.
                        if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))//原引用材料型号价格表
                        {
                            m_sql.Add("update XLXSJGB set XLXSJGB_CPMLID=:pCPMLID,XLXSJGB_JGCIDS=:pJGCIDS,XLXSJGB_BJLY='C' where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                        }
                        else if (selNewBJLY.Equals("C"))
                        {
                            m_sql.Add("update XLXSJGB set XLXSJGB_CPMLID=:pCPMLID,XLXSJGB_JGCIDS=:pJGCIDS,XLXSJGB_BJLY='J' where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                        }
                        else
                        {
                            m_sql.Add("update XLXSJGB set XLXSJGB_CPMLID=:pCPMLID,XLXSJGB_JGCIDS=:pJGCIDS where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                        }
                        m_sql.ParamByName("pCPMLID").Value = PageParam.GetRTrimString("CPMLID");
                        m_sql.ParamByName("pJGBID").Value = selNewJGBID;
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pJGCIDS").Value = allCPML;
                        db.ExecSQL(m_sql);

                        //1将共享出来的基础价格表替换掉原材料型号价格表上挂接的价格表
                        m_sql.Clear();
                        // The configuration entry found by JGBPZDH and CLHQZH is pointed at the
                        // chosen table, with its name copied too.
                        m_sql.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=:pJGBID,XLXSJGBPZJGB_JGBMC=:pJGBMC where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_CLHQZH=:pCLHQZH ");
                        m_sql.ParamByName("pJGBID").Value = selNewJGBID;
                        m_sql.ParamByName("pJGBMC").Value = selNewJGBMC;
                        m_sql.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                        m_sql.ParamByName("pCLHQZH").Value = PageParam.GetRTrimString("CLHQZH");
                        db.ExecSQL(m_sql);

                        //2将共享的基础价格表上的行情范围替换到原材料型号价格表的行情范围上
                        m_sql.Clear();
                        // Removing the chosen table's existing ranges first means a repeated run
                        // leaves one set, not duplicates.
                        m_sql.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pJGBID").Value = selNewJGBID;
                        db.ExecSQL(m_sql);

                        m_sql.Clear();
                        // The ranges are copied from the market ranges in XLXSCLHQFD listed in the
                        // configuration for this JGBPZDH and CLHQZH, matched on BJCLID and CLHQDH,
                        // and stored under the page's model number and the chosen table, stamped
                        // with the current user and time.
                        m_sql.Add("insert into XLXSJGBCLHQFD(XLXSJGBCLHQFD_MXBH,XLXSJGBCLHQFD_JGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,XLXSJGBCLHQFD_WHRID,XLXSJGBCLHQFD_WHR,XLXSJGBCLHQFD_WHSJ) ");
                        m_sql.Add("select :pMXBH,:pJGBID,XLXSCLHQFD_BJCLID,XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ,:pWHRID,:pWHR,:pWHSJ");
                        m_sql.Add(" from XLXSJGBPZCLHQFD,XLXSCLHQFD");
                        m_sql.Add(" where XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                        m_sql.Add("   and XLXSJGBPZCLHQFD_CLHQZH=:pCLHQZH");
                        m_sql.Add("   and XLXSCLHQFD_BJCLID=XLXSJGBPZCLHQFD_BJCLID");
                        m_sql.Add("   and XLXSCLHQFD_CLHQDH=XLXSJGBPZCLHQFD_CLHQDH");
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pJGBID").Value = selNewJGBID;
                        m_sql.ParamByName("pWHRID").Value = tSession.UserId;
                        m_sql.ParamByName("pWHR").Value = tSession.UserName;
                        m_sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        m_sql.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                        m_sql.ParamByName("pCLHQZH").Value = PageParam.GetRTrimString("CLHQZH");
                        db.ExecSQL(m_sql);
                        db.CommitTrans();
                        ShowMessage("引用完成！");
                        // Runs only after the commit has succeeded, marking XLXSJGB as changed for
                        // the cache.
                        CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                        // Clicks the owner page's button whose id arrives in btnRefresh1CID, then
                        // closes this dialog; Execute sends both actions.
                        DialogOperationScript dos = new DialogOperationScript(this);
                        dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                        dos.CloseSelf();
                        dos.Execute();
                    }
                    catch (Exception ee)
                    {
                        // Any failure rolls back every statement of this transaction, so the
                        // tables are left as they were before the double-click.
                        ShowMessage(ee.Message);
                        db.RollbackTrans();
                    }
                }
            }
            else//为一般价格表
            {
                // Here the selected row is read before the question, since its id and name appear
                // in the confirmation text next to the old table's.
                string selNewJGBID = PriceGrid.DataKeys[PriceGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
                string selNewJGBMC = PriceGrid.DataKeys[PriceGrid.SelectedIndex]["XLXSJGB_JGBMC"].ToString().Trim();
                string selNewBJLY = PriceGrid.DataKeys[PriceGrid.SelectedIndex]["XLXSJGB_BJLY"].ToString().Trim();//价格表来源

                string Message = "";
                Message = "将用价格表【" + selNewJGBID + "|" + selNewJGBMC + "】替换价格表【" + oldJGBID + "|" + oldJGBMC + "】，是否继续？";

                Confirm.Register("IsQD", Message);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                }
                else
                {
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
 
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder m_sql = new SqlBuilder(db);
                    try
                    {
                        db.BeginTrans();
 
                        // A single space, not an empty string, is written to JGCIDS of both the
                        // chosen table and the released old table.
                        string allCPML = " ";//所有产品价格表串值

                        //将共享出来的基础价格表在当前产品族上引入或挂接
                        m_sql.Clear();
                        if (selNewBJLY.Equals("C"))
                        {
                            m_sql.Add("update XLXSJGB set XLXSJGB_CPMLID=:pCPMLID,XLXSJGB_JGCIDS=:pJGCIDS,XLXSJGB_BJLY='J' where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                        }
                        else
                        {
                            m_sql.Add("update XLXSJGB set XLXSJGB_CPMLID=:pCPMLID,XLXSJGB_JGCIDS=:pJGCIDS where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                        }
                        m_sql.ParamByName("pCPMLID").Value = PageParam.GetRTrimString("CPMLID");
                        m_sql.ParamByName("pJGBID").Value = selNewJGBID;
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pJGCIDS").Value = allCPML;
                        db.ExecSQL(m_sql);

                        //1将共享出来的基础价格表替换掉原材料型号价格表上挂接的价格表
                        m_sql.Clear();
                        // Only the configuration entry that pointed at the old table is moved to
                        // the chosen one, with its name copied too.
                        m_sql.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=:pJGBID,XLXSJGBPZJGB_JGBMC=:pJGBMC where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_JGBID = :pOLDJGBID ");
                        m_sql.ParamByName("pJGBID").Value = selNewJGBID;
                        m_sql.ParamByName("pJGBMC").Value = selNewJGBMC;
                        m_sql.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                        m_sql.ParamByName("pOLDJGBID").Value = oldJGBID;
                        db.ExecSQL(m_sql);

                        //2将原的基础价格表上的行情范围复制到新的价格表的行情范围上
                        m_sql.Clear();
                        // Order matters: the chosen table's ranges are cleared, the old table's
                        // ranges are copied to it, and only then are the old ones deleted;
                        // deleting first would leave nothing to copy.
                        m_sql.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pJGBID").Value = selNewJGBID;
                        db.ExecSQL(m_sql);

                        m_sql.Clear();
                        m_sql.Add("insert into XLXSJGBCLHQFD(XLXSJGBCLHQFD_MXBH,XLXSJGBCLHQFD_JGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,XLXSJGBCLHQFD_WHRID,XLXSJGBCLHQFD_WHR,XLXSJGBCLHQFD_WHSJ) ");
                        // The copy keeps the old rows' model number and their BJCLID, HSJGS,
                        // HSJGZ, CLJGS and CLJGZ values, and changes only the table id and the
                        // maintainer fields.
                        m_sql.Add("select XLXSJGBCLHQFD_MXBH,:pNEWJGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,:pWHRID,:pWHR,:pWHSJ");
                        m_sql.Add(" from XLXSJGBCLHQFD");
                        m_sql.Add(" where XLXSJGBCLHQFD_MXBH=:pMXBH");
                        m_sql.Add("   and XLXSJGBCLHQFD_JGBID=:pOLDJGBID");
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pOLDJGBID").Value = oldJGBID;
                        m_sql.ParamByName("pNEWJGBID").Value = selNewJGBID;
                        m_sql.ParamByName("pWHRID").Value = tSession.UserId;
                        m_sql.ParamByName("pWHR").Value = tSession.UserName;
                        m_sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        db.ExecSQL(m_sql);

                        //3将原价格表上的行情范围删除
                        m_sql.Clear();
                        m_sql.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pJGBID").Value = oldJGBID;
                        db.ExecSQL(m_sql);

                        //4将原价格表的产品目录清空
                        m_sql.Clear();
                        // With its catalog id set to null, the old table matches the null-or-blank
                        // filter in GetSql and appears in this list again.
                        m_sql.Add("update XLXSJGB set XLXSJGB_CPMLID=null,XLXSJGB_JGCIDS=:pJGCIDS where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                        m_sql.ParamByName("pCPMLID").Value = PageParam.GetRTrimString("CPMLID");
                        m_sql.ParamByName("pJGBID").Value = oldJGBID;
                        m_sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        m_sql.ParamByName("pJGCIDS").Value = allCPML;
                        db.ExecSQL(m_sql);

                        //5批量替换系统环境中所有价格表串值中的旧价格表id
                        m_sql.Clear();
                        // The comma list is wrapped in commas so only the whole old id is replaced
                        // (12 is not touched inside 123); the second REPLACE catches an id listed
                        // twice in a row, and the wrapping commas are cut off again. Limited to
                        // rows with MXBH JGB.
                        string sJGCIDS = "REPLACE(REPLACE(','||XLXSJGB_JGCIDS||',', ','||:pOLDJGBID||',', ','||:pNEWJGBID||','), ','||:pOLDJGBID||',', ','||:pNEWJGBID||',')";
                        // substring from position 2 with length len - 2 drops the wrapping commas:
                        // with JGCIDS 12,123, old 12 and new 45, the wrapped text ,12,123, becomes
                        // ,45,123, and is stored as 45,123.
                        m_sql.Add(" update XLXSJGB set XLXSJGB_JGCIDS = substring(" + sJGCIDS + ", 2, len(" + sJGCIDS + ") - 2)");
                        m_sql.Add(" where ','||XLXSJGB_JGCIDS||',' like '%,'||:pOLDJGBID||',%' and XLXSJGB_MXBH='JGB'  ");
                        m_sql.ParamByName("pOLDJGBID").Value = oldJGBID;
                        m_sql.ParamByName("pNEWJGBID").Value = selNewJGBID;
                        db.ExecSQL(m_sql);

                        // The success message, cache notice and dialog script follow the commit,
                        // as in the other branch.
                        db.CommitTrans();
                        ShowMessage("替换完成！");
                        CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                        DialogOperationScript dos = new DialogOperationScript(this);
                        dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                        dos.CloseSelf();
                        dos.Execute();
                    }
                    catch (Exception ee)
                    {
                        ShowMessage(ee.Message);
                        db.RollbackTrans();
                    }
                }
            }
        }
    }
}

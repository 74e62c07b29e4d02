/*
 * Lists the material-quote groups of one price catalog, chosen by the JGBPZDH page parameter, in a
 * grid that carries five columns for every quote material named by BJCLIDS. InitGridView and
 * GetSql each read the same XLXSBJCL rows in the same id order, so the column built for material i
 * binds to the SQL aliases ending in i. Both run again before every query, page change and
 * refresh. The toolbar handlers pass the catalog's page parameters and the selected row's data
 * keys to a dialog, together with btnRefresh's client id so the grid reloads once the dialog
 * closes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.RemotingCall;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceCatalogQuoteGroupPage : SingleGridBase
    {
        /// <summary>
        /// Carries the grid's SQL and its bind parameters from GetSql to GridDataBind; as a page
        /// field it exists for one request only.
        /// </summary>
        CoreStructureConfig entity = new CoreStructureConfig();

        public MasterSingleGrid Master
        {
            get
            {
                return ((MasterSingleGrid)(base.Master));
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            //添加权限代码 UMID
            base.UMID = 100860036;
            UMName = "线缆销售报价价格目录配置";
            base.CurMaster = this.Master;
            base.ModuleGV = this.QuoteGroupGrid;             //主数据源 
            base.CurEntity = this.entity;             //设置数据实体 
            PageHeight = 600;
            PageWidth = 750;
            //实体表对应数据源的主键 DataKeyNames
            base.DataKeyNames = new string[] { "XLXSJGBPZJGB_CLHQZH", "XLXSJGBPZJGB_JGBID", "XLXSJGBPZJGB_JGBMC" };

            //添加模块页面特殊权限控制代码
            Master.EnableQueryBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableDeleteBtn = false;
            InitPage();

            // The client handler only returns false, so a double click on a row triggers nothing
            // on this page.
            ModuleGV.OnClientDblClick = "return false;";                            //双击执行的函数
            if (!IsPostBack)
            {
                // On first load the standard query is called directly with null arguments, which
                // fills the grid even though the query button is disabled above.
                Master_OnStandardQuery(null, null);           //主界面查询
            }
        }

        /// <summary>
        /// Columns are rebuilt and the SQL with its parameters is assigned before the base handler
        /// runs and before binding. This keeps the BoundFields matched to exactly the aliases
        /// GetSql selects for the current material list.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(QuoteGroupGrid, tSession);
        }

        /// <summary>
        /// Repeats the column and SQL rebuild of the standard query before the base paging logic.
        /// The selection is then reset to -1, so the button handlers report that nothing is
        /// selected instead of acting on whatever row holds the same index on the new page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            QuoteGroupGrid.SelectedIndex = -1;
        }

        /// <summary>
        /// Builds one SELECT with a join block per quote material. Suppose BJCLIDS resolves to
        /// materials A and B. The select list gains CLHQDH1, HSJGS1, HSJGZ1, CLJGS1 and CLJGZ1,
        /// plus the same set with suffix 2. The FROM list gains bjcl1, clhqfd1, bjcl2 and clhqfd2.
        /// Parameters pBJCLID1 = A and pBJCLID2 = B are added, and rows are ordered by HSJGS1,
        /// HSJGS2. With no materials, only the group columns are selected and rows are ordered by
        /// group number.
        /// </summary>
        private string GetSql()
        {
            TDatabase gtDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder gtSql = new SqlBuilder(gtDatabase);
            gtSql.Clear();
            gtSql.Add("select XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC ");
            gtSql.Add("  from XLXSBJCL");
            // The material filter comes from CMISproDataBase.GetWhereEqual over BJCLIDS.
            // InitGridView and btnCLHQTZ_DropDown use the same filter and the same order, which
            // keeps the numbering of columns and aliases in step.
            gtSql.Add(" where " + CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID", PageParam.GetRTrimString("BJCLIDS")));
            gtSql.Add(" order by XLXSBJCL_BJCLID");
            DataSet bjclDataSet = gtDatabase.OpenDataSet(gtSql);
            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" select XLXSJGBPZJGB_CLHQZH,XLXSJGBPZJGB_JGBID,XLXSJGBPZJGB_JGBMC,");
            for (int i = 0; i < bjclDataSet.Tables[0].Rows.Count; i++)
            {
                // Every generated line ends with a comma because the fixed remark and maintainer
                // columns always follow the last material block.
                sql.AppendLine(string.Format("bjcl{0}.XLXSJGBPZCLHQFD_CLHQDH as CLHQDH{0},", Convert.ToString(i + 1)));
                sql.AppendLine(string.Format("clhqfd{0}.XLXSCLHQFD_HSJGS as HSJGS{0},clhqfd{0}.XLXSCLHQFD_HSJGZ as HSJGZ{0},", Convert.ToString(i + 1)));
                sql.AppendLine(string.Format("clhqfd{0}.XLXSCLHQFD_CLJGS as CLJGS{0},clhqfd{0}.XLXSCLHQFD_CLJGZ as CLJGZ{0},", Convert.ToString(i + 1)));
            }
            sql.AppendLine(" XLXSJGBPZJGB_BZ,XLXSJGBPZJGB_WHR,XLXSJGBPZJGB_WHRID,XLXSJGBPZJGB_WHSJ");
            sql.AppendLine(" from XLXSJGBPZJGB");
            for (int i = 0; i < bjclDataSet.Tables[0].Rows.Count; i++)
            {
                // Tables are joined by comma, so the WHERE conditions below act as inner joins. A
                // group that lacks a matching row for any one listed material drops out of the
                // result.
                sql.AppendLine(string.Format(",XLXSJGBPZCLHQFD bjcl{0},XLXSCLHQFD clhqfd{0}", Convert.ToString(i + 1)));
            }
            sql.AppendLine(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
            for (int i = 0; i < bjclDataSet.Tables[0].Rows.Count; i++)
            {
                // bjcl{i} is this catalog's segment row for the group and material i. clhqfd{i} is
                // that material's row for the same segment, which supplies the taxed and untaxed
                // start and end prices.
                sql.AppendLine(string.Format(" and bjcl{0}.XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH", Convert.ToString(i + 1)));
                sql.AppendLine(string.Format(" and bjcl{0}.XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH", Convert.ToString(i + 1)));
                sql.AppendLine(string.Format(" and bjcl{0}.XLXSJGBPZCLHQFD_BJCLID=:pBJCLID{0}", Convert.ToString(i + 1)));
                sql.AppendLine(string.Format(" and clhqfd{0}.XLXSCLHQFD_BJCLID=:pBJCLID{0}", Convert.ToString(i + 1)));
                sql.AppendLine(string.Format(" and clhqfd{0}.XLXSCLHQFD_CLHQDH=bjcl{0}.XLXSJGBPZCLHQFD_CLHQDH", Convert.ToString(i + 1)));
                // Parameter names use the same 1-based suffix as the aliases, so pBJCLID2 carries
                // the id of the second material row.
                entity.Param.Add("pBJCLID" + Convert.ToString(i + 1), bjclDataSet.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim());
            }
            if (bjclDataSet.Tables[0].Rows.Count > 0)
            {
                sql.AppendLine(" order by ");
                // The first n-1 sort keys are written with a trailing comma and the last without,
                // which gives a valid list. With one material, only HSJGS1 is written.
                for (int j = 0; j < bjclDataSet.Tables[0].Rows.Count-1; j++)
                {
                    sql.AppendLine(string.Format(" HSJGS{0}, ", Convert.ToString(j + 1)));
                }
                sql.AppendLine(string.Format(" HSJGS{0} ", Convert.ToString(bjclDataSet.Tables[0].Rows.Count)));
            }
            else
            {
                sql.AppendLine(" order by XLXSJGBPZJGB_CLHQZH");
            }
            // pJGBPZDH is added once, although the main table and every bjcl block refer to it by
            // name.
            entity.Param.Add("pJGBPZDH", PageParam.GetRTrimString("JGBPZDH"));
            return sql.ToString();
        }
     
        /// <summary>
        /// Rebuilds the dynamic columns from the same material query that GetSql uses. The data
        /// fields CLHQDH1, HSJGS1 and so on must match GetSql's aliases exactly, as must the three
        /// fixed fields at the end.
        /// </summary>
        private void InitGridView()
        {
            TDatabase gtDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder gtSql = new SqlBuilder(gtDatabase);
            gtSql.Clear();
            gtSql.Add("select XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC ");
            gtSql.Add("  from XLXSBJCL");
            gtSql.Add(" where " + CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID", PageParam.GetRTrimString("BJCLIDS")));
            gtSql.Add(" order by XLXSBJCL_BJCLID");
            DataSet bjclDataSet = gtDatabase.OpenDataSet(gtSql);
            // The markup's own columns (group number, price table id and name) stay; the columns
            // added below are removed first, so a postback does not add them a second time.
            while (QuoteGroupGrid.Columns.Count > 3) QuoteGroupGrid.Columns.RemoveAt(3);
            // ColumnsEx is emptied for the same reason, since every AddColumn call inserts into
            // it.
            QuoteGroupGrid.ColumnsEx.Clear();
            for (int i = 0; i < bjclDataSet.Tables[0].Rows.Count; i++)
            {
                // The segment column's header is the material name followed by 段号, which labels
                // each block by its material. The four price columns take their decimal places
                // from XLBJDUtils.BJCLPriceDecimal.
                AddColumn("CLHQDH" + Convert.ToString(i + 1), bjclDataSet.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim() + "段号", 150);
                AddColumn("HSJGS" + Convert.ToString(i + 1), "含税价格始", XLBJDUtils.BJCLPriceDecimal,80);
                AddColumn("HSJGZ" + Convert.ToString(i + 1), "含税价格终", XLBJDUtils.BJCLPriceDecimal, 80);
                AddColumn("CLJGS" + Convert.ToString(i + 1), "无税价格始", XLBJDUtils.BJCLPriceDecimal, 80);
                AddColumn("CLJGZ" + Convert.ToString(i + 1), "无税价格终", XLBJDUtils.BJCLPriceDecimal, 80);
            }
            AddColumn("XLXSJGBPZJGB_BZ", "备注", 150);
            AddColumn("XLXSJGBPZJGB_WHR", "维护人", 72);
            AddColumn("XLXSJGBPZJGB_WHSJ", "维护时间", TDateTimeEditKinds.DateTimeNoSeconds);
           
        }
        

        /// <summary>
        /// Adds a text column in two places: a BoundField appended to Columns, and a
        /// gtGridView_Column for the same field. Each AddColumn overload inserts its
        /// gtGridView_Column at index 0, so ColumnsEx ends up in the reverse of the order the
        /// columns were added.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bdf = new BoundField();
            bdf.DataField = sDataField;
            bdf.HeaderText = HeadText;
            bdf.ItemStyle.Width = Width;
            bdf.HeaderStyle.Width = Width;
            QuoteGroupGrid.Columns.Add(bdf);

            gtGridView_Column gcol = new gtGridView_Column();
            gcol.DataField = sDataField;
            gcol.EditType = TEditType.Text;
            gcol.ShowHint = true;
            QuoteGroupGrid.ColumnsEx.Insert(0, gcol);
        }
        // 增加列
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bdf = new BoundField();
            bdf.DataField = sDataField;
            bdf.HeaderText = HeadText;
            bdf.ItemStyle.Width = Width;
            bdf.HeaderStyle.Width = Width;
            // Numeric columns are right-aligned, and their gtGridView_Column takes the Number edit
            // type with the caller's decimal places.
            bdf.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            QuoteGroupGrid.Columns.Add(bdf);

            gtGridView_Column gcol = new gtGridView_Column();
            gcol.DataField = sDataField;
            gcol.EditType = TEditType.Number;
            gcol.ShowHint = true;
            gcol.NumberDecimalPlace = NumberDecimalPlace;
            QuoteGroupGrid.ColumnsEx.Insert(0, gcol);
        }
        //增加列
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bdf = new BoundField();
            bdf.DataField = sDataField;
            bdf.HeaderText = HeadText;
            // Width is 125 for DateTimeNoSeconds and 72 for any other kind, applied to both the
            // item and the header.
            bdf.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds) ? 125 : 72;
            bdf.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds) ? 125 : 72;
            QuoteGroupGrid.Columns.Add(bdf);

            gtGridView_Column gcol = new gtGridView_Column();
            gcol.DataField = sDataField;
            gcol.EditType = TEditType.DateTime;
            gcol.DateTimeEditKins = DateTimeKind;
            QuoteGroupGrid.ColumnsEx.Insert(0, gcol);
        }

        /// <summary>
        /// Opens the price table info page in Edit mode for the selected group. When that row
        /// already has a price table id and CPMLLX is Y, the handler returns without any message,
        /// whereas btnYYJGB_Click shows one in the same case.
        /// </summary>
        protected void btnPSJGB_Click(object sender, EventArgs e)
        {
            if (QuoteGroupGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            else
            {
                if (!QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_JGBID"].ToString().Trim().Equals(""))
                {
                        if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))
                        {
                            return;
                        }
                }
                TPageParams pageparam = new TPageParams();
                pageparam.UrlPath = "JGBPZ_HQFZJGBInfo.aspx";
                pageparam.CallAction = TPageCallAction.Edit;
                pageparam.AddString("JGBPZDH", PageParam.GetRTrimString("JGBPZDH"));
                pageparam.AddString("CPMLID", PageParam.GetRTrimString("CPMLID"));
                pageparam.AddString("CLHQZH", QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_CLHQZH"].ToString().Trim());
                pageparam.AddString("CPMLLX", PageParam.GetRTrimString("CPMLLX"));
                pageparam.AddString("CPMLIDS", PageParam.GetRTrimString("CPMLIDS"));
                pageparam.AddString("BJCLIDS", PageParam.GetRTrimString("BJCLIDS"));
                pageparam.AddString("MXBH", PageParam.GetRTrimString("MXBH"));
                pageparam.AddString("TJYS", PageParam.GetRTrimString("TJYS"));
                pageparam.AddString("JGBID", QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_JGBID"].ToString().Trim());
                pageparam.AddString("JGBMC", QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_JGBMC"].ToString().Trim());
                //调起来的页面再关闭后 刷新用，单据页刷新按钮的ID 如果是弹起来的表格界面在关闭后刷新
                pageparam.AddString("btnRefresh1CID", btnRefresh.ClientID);
                OpenDialog(pageparam);
            }
        }
        /// <summary>
        /// Opens the price table list page for the selected group without setting CallAction. The
        /// check for an existing price table applies only when CPMLLX is Y; for any other value, a
        /// group that already has a price table id still opens.
        /// </summary>
        protected void btnYYJGB_Click(object sender, EventArgs e)
        {
            if (QuoteGroupGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            else
            {
                    if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))
                    {
                        if (!QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_JGBID"].ToString().Trim().Equals(""))
                        {
                            ShowMessage("所选材料行情分组已存在价格表！");
                            return;
                        }
                    }
                TPageParams pageparam = new TPageParams();
                pageparam.UrlPath = "JGBPZ_HQFZJGBList.aspx";
                pageparam.AddString("JGBPZDH", PageParam.GetRTrimString("JGBPZDH"));
                pageparam.AddString("CPMLID", PageParam.GetRTrimString("CPMLID"));
                pageparam.AddString("CLHQZH", QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_CLHQZH"].ToString().Trim());
                pageparam.AddString("CPMLLX", PageParam.GetRTrimString("CPMLLX"));
                pageparam.AddString("CPMLIDS", PageParam.GetRTrimString("CPMLIDS"));
                pageparam.AddString("BJCLIDS", PageParam.GetRTrimString("BJCLIDS"));
                pageparam.AddString("MXBH", PageParam.GetRTrimString("MXBH"));
                pageparam.AddString("TJYS", PageParam.GetRTrimString("TJYS"));
                pageparam.AddString("JGBID", QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_JGBID"].ToString().Trim());
                pageparam.AddString("JGBMC", QuoteGroupGrid.DataKeys[QuoteGroupGrid.SelectedIndex]["XLXSJGBPZJGB_JGBMC"].ToString().Trim());
                //调起来的页面再关闭后 刷新用，单据页刷新按钮的ID 如果是弹起来的表格界面在关闭后刷新
                pageparam.AddString("btnRefresh1CID", btnRefresh.ClientID);
                OpenDialog(pageparam);
            }
        }
        /// <summary>
        /// Fills the adjustment menu each time it drops down, clearing the old nodes first so
        /// repeated openings do not pile up entries. Each node's value is the material id and its
        /// text is id|name, drawn from the same material filter the grid uses.
        /// </summary>
        protected void btnCLHQTZ_DropDown(object sender, EventArgs e)
        {
            MaterialQuoteAdjustButton.Nodes.Clear();
            TDatabase gtDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder gtSql = new SqlBuilder(gtDatabase);
            gtSql.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC ");
            gtSql.Add("from XLXSBJCL ");
            gtSql.Add("where " + CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID", PageParam.GetRTrimString("BJCLIDS")));
            gtSql.Add("order by XLXSBJCL_BJCLID");
            DataSet ds = gtDatabase.OpenDataSet(gtSql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                MaterialQuoteAdjustButton.Nodes.Add(
                    new gtTreeNode(
                    ds.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim()
                    ));
            }
            base.MenuAreaUpdate();
        }
        /// <summary>
        /// Treats the string it receives as the material id and looks up that material's name for
        /// the dialog title. The id goes to the dialog as SelBJCLID alongside the catalog
        /// parameters, and OpenDialogClickBtn is given btnRefresh's client id.
        /// </summary>
        protected void btnCLHQTZ_MenuItemClick(object sender, string ItemIndex)
        {
            string sBJCLID = ItemIndex;
            string sBJCLMC = GetBJCLMC(sBJCLID);
            TPageParams pageparam = new TPageParams();
            pageparam.UrlPath = "JGBPZ_CLHQTZList.aspx";
            pageparam.Title = "调整【" + sBJCLID + "|" + sBJCLMC + "】材料行情范围";
            pageparam.AddString("JGBPZDH", PageParam.GetRTrimString("JGBPZDH"));
            pageparam.AddString("CPMLID", PageParam.GetRTrimString("CPMLID"));
            pageparam.AddString("CPMLLX", PageParam.GetRTrimString("CPMLLX"));
            pageparam.AddString("CPMLIDS", PageParam.GetRTrimString("CPMLIDS"));
            pageparam.AddString("BJCLIDS", PageParam.GetRTrimString("BJCLIDS"));
            pageparam.AddString("MXBH", PageParam.GetRTrimString("MXBH"));
            pageparam.AddString("TJYS", PageParam.GetRTrimString("TJYS"));
            pageparam.AddString("SelBJCLID", sBJCLID);

            OpenDialogClickBtn(pageparam, btnRefresh.ClientID);
        }
        // 取报价材料名称
        private string GetBJCLMC(string sBJCLID)
        {
            // Reads the name through a bound parameter. An unknown id yields an empty string, so
            // the title reads 调整【X|】材料行情范围.
            TDatabase gtDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder gtSql = new SqlBuilder(gtDatabase);
            gtSql.Add("select XLXSBJCL_BJCLMC ");
            gtSql.Add("from XLXSBJCL ");
            gtSql.Add("where XLXSBJCL_BJCLID=:pBJCLID");
            gtSql.ParamByName("pBJCLID").Value = sBJCLID;
            DataSet ds = gtDatabase.OpenDataSet(gtSql);

            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            else
                return "";
        }
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler with null arguments, so a refresh rebuilds the columns and
            // SQL and also clears the selection.
            moduleGV_PageIndexChanging(null, null);
        }
    }
}

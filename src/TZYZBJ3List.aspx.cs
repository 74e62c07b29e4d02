/*
 * Lists the quantity-band price adjustments for one price table, selected by JGBID, and spreads
 * each adjustment factor's value into its own grid column. On each query, GetSQL first calls
 * InitGridView. InitGridView reads the factors set up for that table from XLXSTZYZ, adds one
 * numeric column per factor, fills two hidden fields and keeps the rows in dsTJYS1. GetSQL then
 * builds a grouped query with one sum per factor. Page_Load hooks the page, entities and grid into
 * SingleGridBase and takes JGBID from the URL or, failing that, from the first XLXSJGB table. Grid
 * keys and hidden-field values are passed as page parameters to the detail and new forms.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_MODEL.Org.Database.MsSql;
using BraraRia.N_MODEL.Org.Entity;
using BraraRia.N_MODEL.Org.Database.MsSql.Implement;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using System.Text;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 按产品用途电压等级分类报价-数量区间调价表-列表
    /// </summary>
    public class TZYZBJ3List : SingleGridBase
    {
        protected gtToolButton btnBJ3BSY;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Set by InitGridView to the ID of the first factor returned, or left unchanged when there
        /// are none; sent to other pages as FirstYZID.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds comma-separated "ID|name(unit)" entries, one per factor, in query order;
        /// InitGridView rebuilds it on every call.
        /// </summary>
        protected HiddenField txtTJYZList;

        private QuotePriceFactorEntity entity = new QuotePriceFactorEntity();
        private ProductUseQuoteAdjustQuery queryentity = new ProductUseQuoteAdjustQuery();

        /// <summary>
        /// Holds the factor rows from the latest InitGridView call. GetSQL reads column 0 (the
        /// factor ID) from it to name the pivot columns, so InitGridView has to run first; until
        /// then the DataSet has no tables.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();
        /// <summary>
        /// 显示数据，设定页面信息
        /// </summary>
        /// <param name="sender">事件触发的对象</param>
        /// <param name="e">传入参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860022;
            this.UMName = "按产品用途电压等级分类报价数量区间调报价";

            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            this.sURLTarget = "TZYZBJ3Info.aspx";
            this.sQueryURLTarget = "TZYZBJ3Query.aspx";

            this.PageHeight = 600;
            this.PageWidth = 750;

            // BeforeDelete and RowDataBound read these keys. A grid row is identified by price
            // table, product use, voltage class and the quantity bounds; minYZID is the smallest
            // factor ID within that group.
            this.DataKeyNames = new string[] { "XLXSBJDYZZ3_JGBID", "minYZID", "XLXSBJDYZZ3_CPYT", "XLXSBJDYZZ3_DYDJFL", "XLXSBJDYZZ3_BJSLSX", "XLXSBJDYZZ3_BJSLXX" };
            // The SQL selects the :pJGBID parameter as this column, so every row carries the same
            // value and showing it would add nothing.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ3_JGBID").Visible = false;
            // JGBID is chosen before InitPage runs, so the query entity already holds the price
            // table when the page initialises.
            if (!Page.IsPostBack)
            {
                if (PageParam.GetRTrimString("JGBID").Equals(""))
                    this.CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                else
                    this.CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
            }
            base.InitPage();

            if (!Page.IsPostBack)
            {
                // A JGBID given in the URL always runs the query; without one, the query runs only
                // when default execution is enabled.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    if (this.IsDefaultExecute)//执行默认查询
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        // With no query run yet, New and Copy only show an alert instead of
                        // opening the form.
                        this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }

            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The order matters: conditions are set first, then the SQL (building it also rebuilds
            // the factor columns), then the base query runs, then the grid is bound.
            base.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);

            this.entity.GridDataBind(grdContentGrid,tSession);

            // An empty JGBID means the SQL uses "where 1<>1", so the grid stays empty and creating
            // rows is blocked.
            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                this.Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                this.Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            // The new and copy forms receive the table ID and the factor list built by
            // InitGridView during GetSQL above.
            TPageParams paraList = new TPageParams();
            paraList.AddString("XLXSBJDYZZ3_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            paraList.AddString("TJYZList", this.txtTJYZList.Value.Trim());
            paraList.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            SetNewFormParam(paraList);
        }
        protected override void BeforeDelete(TDatabase db, ref Boolean ActionIsDone)
        {
            //处理数据
            entity.Param.Add("XLXSBJDYZZ3_JGBID", ((GridView)grdContentGrid).SelectedDataKey["XLXSBJDYZZ3_JGBID"].ToString().Trim());
            // A blank product use or voltage class is sent as a single space instead of an empty
            // string. The table ID and the two bounds are only trimmed.
            entity.Param.Add("XLXSBJDYZZ3_CPYT", ((GridView)grdContentGrid).SelectedDataKey["XLXSBJDYZZ3_CPYT"].ToString().Trim().Equals("") ? " " : ((GridView)grdContentGrid).SelectedDataKey["XLXSBJDYZZ3_CPYT"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ3_DYDJFL", ((GridView)grdContentGrid).SelectedDataKey["XLXSBJDYZZ3_DYDJFL"].ToString().Trim().Equals("") ? " " : ((GridView)grdContentGrid).SelectedDataKey["XLXSBJDYZZ3_DYDJFL"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ3_BJSLSX", ((GridView)grdContentGrid).SelectedDataKey["XLXSBJDYZZ3_BJSLSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ3_BJSLXX", ((GridView)grdContentGrid).SelectedDataKey["XLXSBJDYZZ3_BJSLXX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override Boolean Master_AfterDeleteAction(Object sender, EventArgs e)
        {
            // When the base delete reports failure, the grid is not reloaded.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            else
            {
                // Reloads with the current conditions and clears the selection, so the selected
                // index does not land on whichever row now fills the deleted row's place.
                base.InitEntityByCondition();
                this.entity.EntityTable.QuerySelSql = GetSQL();
                this.entity.GridDataBind(grdContentGrid,tSession);
                ((GridView)grdContentGrid).SelectedIndex = -1;
                return true;
            }
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's link carries its group key, plus minYZID as the factor ID that
                // the detail page opens on.
                this.LinkPageParam.AddString("XLXSBJDYZZ3_JGBID", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3_JGBID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZ3_CPYT", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3_CPYT"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZ3_DYDJFL", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3_DYDJFL"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZ3_BJSLSX", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3_BJSLSX"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZ3_BJSLXX", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3_BJSLXX"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZ3_YZID", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim()); 
                this.LinkPageParam.AddString("TJYZList", this.txtTJYZList.Value.Trim());
                this.LinkPageParam.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL and columns are rebuilt before the base paging logic runs, so the new page
            // is read with the same pivot columns.
            base.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = GetSQL();
            ((GridView)grdContentGrid).SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }


        /// <summary>
        /// Builds a pivot query. Example: with factors A and B, the outer select adds TZYZ_A and
        /// TZYZ_B, and the inner select adds sum(CASE XLXSBJDYZZ3_YZID WHEN 'A' THEN
        /// XLXSBJDYZZ3_YZZ ELSE 0 END) for each. The rows for one product use, voltage class and
        /// quantity band become one grid row. A factor with no row in a group shows 0.
        /// </summary>
        private string GetSQL()
        {
            base.InitEntityByCondition();
            InitGridView();

            StringBuilder s = new StringBuilder();
            // CPYT combines the trimmed product-use code and name, e.g. "code|name"; XLCPYT_CPYTMC
            // comes from the left join below.
            s.AppendLine("select :pJGBID as XLXSBJDYZZ3_JGBID, RTRIM(XLXSBJDYZZ3_CPYT)|| '|' || RTRIM(XLCPYT_CPYTMC) as CPYT, XLXSBJDYZZ3_DYDJFL as DYDJFL, XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL,XLXSBJDYZZ3_BJSLSX,XLXSBJDYZZ3_BJSLXX ");
            s.AppendLine(" ,minYZID");

            // Adds one outer column per factor row, so the grid columns added in InitGridView and
            // these SQL columns share the same names.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                s.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            s.AppendLine(" from ");
            s.AppendLine(" ( ");

            s.AppendLine(" select XLXSBJDYZZ3_BJSLSX,XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL,XLXSBJDYZZ3_BJSLXX,min(XLXSBJDYZZ3_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                s.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ3_YZID WHEN '{0}' THEN XLXSBJDYZZ3_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            s.AppendLine(" from XLXSBJDYZZ3 ");
            if (string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                // Returns no rows when no price table is chosen, instead of every table's rows.
                s.AppendLine(" where 1<>1 ");
            }
            else
            {
                s.AppendLine(" where XLXSBJDYZZ3_JGBID = :pJGBID ");
            }

            // The table ID is not grouped on, because the where clause already limits the rows to
            // one table.
            s.AppendLine(" group by XLXSBJDYZZ3_BJSLSX,XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL ");//此SQL 把调整要素明细挪到页头展示了 
            s.AppendLine(" ) a ");
            // Because this is a left join, rows whose product use has no XLCPYT entry still
            // appear, with a null name.
            s.AppendLine(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ3_CPYT ");
            s.AppendLine(" where 1=1 ");
            s.AppendLine(" order by XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_BJSLSX ");
            // Binds the one parameter used both in the select list and in the where clause.
            entity.Param.Add("pJGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return s.ToString();
        }

        /// <summary>
        /// Loads the factors for the chosen table where MXBH is 'BJD' and TJYS is '3', sorted by ID
        /// and then XSXH, and adds a grid column for each one.
        /// </summary>
        private void InitGridView()
        {
            //初始化表格，根据调价要素初始化字段
            TDatabase tDataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsqlGrid = new SqlBuilder(tDataBase);
            tsqlGrid.Clear();
            tsqlGrid.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            tsqlGrid.Add("  from XLXSTZYZ");
            tsqlGrid.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='3' ");
            tsqlGrid.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            tsqlGrid.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            tsqlGrid.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = tDataBase.OpenDataSet(tsqlGrid);
            dsTJYS1 = ds;

            // Cleared first because the rebuilt list is appended to below.
            txtTJYZList.Value = "";//用于存储调价要素与 小数点位数对应关系

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string sTemp = "";
                int iPoint = 2;
                // Maps the pricing method to a unit and a decimal count: JJ gives (元) with 2
                // places; MX or DX give (X) with 4 places; any other value gives (%) with 2
                // places.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sTemp = "(元)";
                    iPoint = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sTemp = "(X)";
                    iPoint = 4;
                }
                else
                {
                    sTemp = "(%)";
                    iPoint = 2;
                }

                // The header drops "(X)" but keeps (元) and (%). Example: factor F1 named N with
                // method MX gets column TZYZ_F1, header "N", 4 decimals and width 80, and adds
                // "F1|N(X)," to the list.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sTemp.Replace("(X)", ""), iPoint, 80);
                this.txtTJYZList.Value = this.txtTJYZList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sTemp + ",";
            }
            // Removes the trailing comma; with no factors the list stays empty.
            this.txtTJYZList.Value = this.txtTJYZList.Value.TrimEnd(',');
        }

        /// <summary>
        /// Returns the first price-table ID (sorted ascending) for MXBH 'BJD' and TJYS '3', or an
        /// empty string when there is none.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase tDataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(tDataBase);
            tsql.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='3' order by XLXSJGB_JGBID");
            DataSet ds = tDataBase.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }
        #region 比价单调整比例
        /// <summary>
        /// 产品用途相同  电压等级分类 相同 的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ItemIndex"></param>
        protected void btnBJ3BSY_MenuItemClick(object sender, string ItemIndex)
        {
            // The menu index is parsed as an integer, and a non-numeric value throws. Indices 0, 1
            // and 2 each open a different dialog; any other number does nothing.
            switch (int.Parse(ItemIndex))
            {
                case 0:
                    btnCPYT();//按产品用途
                    break;
                case 1:
                    btnXLXHGG();//按型号规格
                    break;
                case 2:
                    btnXLJBXHID();//按简报型号ID
                    break;
                default:
                    break;
            }
        }
        private void btnCPYT()
        {
            TPageParams pageParams = new TPageParams();
            // The three dialogs are opened the same way, with the confirm action; only the target
            // page differs.
            pageParams.CallAction = TPageCallAction.pcaConfirm;
            pageParams.UrlPath = "../components/N_XLXSBJ/TZYZBJ3_BSY1List.aspx";
            OpenDialog(pageParams);
        }
        private void btnXLXHGG()
        {
            TPageParams pageParams = new TPageParams();
            pageParams.CallAction = TPageCallAction.pcaConfirm;
            pageParams.UrlPath = "../components/N_XLXSBJ/TZYZBJ3_BSY2List.aspx";
            OpenDialog(pageParams);
        }
        private void btnXLJBXHID()
        {
            TPageParams pageParams = new TPageParams();
            pageParams.CallAction = TPageCallAction.pcaConfirm;
            pageParams.UrlPath = "../components/N_XLXSBJ/TZYZBJ3_BSY3List.aspx";
            OpenDialog(pageParams);
        }
        #endregion

        #region 空的HTMLtable
        /// <summary>
        /// Each AddColumn overload adds a BoundField to the visible columns and inserts a matching
        /// extended definition at index 0 of ColumnsEx. As a result, ColumnsEx lists the added
        /// columns in reverse order.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            boundfield.ItemStyle.Width = Width;
            boundfield.HeaderStyle.Width = Width;
            ((GridView)this.grdContentGrid).Columns.Add(boundfield);

            gtGridView_Column columnEX = new gtGridView_Column();
            columnEX.DataField = sDataField;
            columnEX.EditType = TEditType.CheckBox;
            this.grdContentGrid.ColumnsEx.Insert(0, columnEX);//插入第一列
        }
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            boundfield.ItemStyle.Width = Width;
            boundfield.HeaderStyle.Width = Width;
            ((GridView)this.grdContentGrid).Columns.Add(boundfield);

            gtGridView_Column columnEX = new gtGridView_Column();
            columnEX.DataField = sDataField;
            columnEX.EditType = TEditType.Text;
            columnEX.ShowHint = true;
            this.grdContentGrid.ColumnsEx.Insert(0, columnEX);//插入第一列
        }
        /// <summary>
        /// This overload is the one used for factor columns: numbers are right-aligned and the
        /// decimal places are set on the extended column.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            boundfield.ItemStyle.Width = Width;
            boundfield.HeaderStyle.Width = Width;
            boundfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ((GridView)this.grdContentGrid).Columns.Add(boundfield);

            gtGridView_Column columnEX = new gtGridView_Column();
            columnEX.DataField = sDataField;
            columnEX.EditType = TEditType.Number;
            columnEX.ShowHint = true;
            columnEX.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, columnEX);//插入第一列
        }
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            // Date-time columns are 125 wide; any other date kind is 72 wide.
            boundfield.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            boundfield.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            ((GridView)this.grdContentGrid).Columns.Add(boundfield);

            gtGridView_Column columnEX = new gtGridView_Column();
            columnEX.DataField = sDataField;
            columnEX.EditType = TEditType.DateTime;
            columnEX.DateTimeEditKins = DateTimeKind;
            this.grdContentGrid.ColumnsEx.Insert(0, columnEX);//插入第一列
        }
        /// <summary>
        /// 得到页面母版
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                // Casting to MasterSingleGrid means this page needs that master page; any other
                // master makes the cast throw.
                return (MasterSingleGrid)this.Page.Master;
            }
        }
        #endregion
    }
}

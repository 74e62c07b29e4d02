/*
 * Shows a price table's adjustment factor values as a grid with one row per conductor material,
 * voltage range and quote quantity range, and one numeric column per factor. Page_Load picks the
 * price table ID (from the page parameter, otherwise the first matching table) before the first
 * query. Each query, delete refresh or page change rebuilds the SQL through GetSQL. GetSQL calls
 * InitGridView first, which reads the factor list into dsTJYS1, adds the factor columns and fills
 * two hidden fields. The pivot SQL is then built from that list. The hidden fields and key values
 * are passed to the New/Copy form and to each row's link.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using System.Text;


namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ2List : SingleGridBase
    {
        protected gtToolButton btnBJ2BSY;
        protected gtGridView grdContentGrid;
        protected HiddenField txtFirstYZID;
        protected HiddenField quoteVoltageListField;

        /// <summary>
        /// Data entity whose query SQL and parameters are replaced by GetSQL before each bind.
        /// </summary>
        private VoltageFactorEntity entity = new VoltageFactorEntity();
        private PriceAdjustmentQuery queryentity = new PriceAdjustmentQuery();
        /// <summary>
        /// Factor list from the most recent InitGridView call. It starts with no tables, so GetSQL
        /// must fill it through InitGridView before indexing Tables[0].
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Configures the shared single-grid base: module ID and name, grid, entities, card and
            // query page URLs, dialog size, and row keys.
            UMID = 100860021;
            UMName = "按导体材料电压区间报价数量区间调报价";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJ2Info.aspx";
            sQueryURLTarget = "TZYZBJ2Query.aspx";
            PageHeight = 600;
            PageWidth = 750;
            DataKeyNames = new string[] { "XLXSBJDYZZ2_JGBID", "minYZID", "XLXSBJDYZZ2_DTCLID", "XLXSBJDYZZ2_DYSX", "XLXSBJDYZZ2_DYXX", "XLXSBJDYZZ2_BJSLSX", "XLXSBJDYZZ2_BJSLXX" };//注意 必须跟查询结果集一致
            // The price table ID stays in the data keys for deletes and row links but is hidden as
            // a column.
            this.grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ2_JGBID").Visible = false;

            if (!IsPostBack)
            {
                // The query entity's table ID must be set before InitPage and before any SQL is
                // built, because GetSQL and InitGridView both filter on it.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                }
                else
                {
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                }
            }

            InitPage();

            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else
                {
                    if (IsDefaultExecute)
                    {
                        Master_OnStandardQuery(null, null);
                    }
                    else
                    {
                        // With no table chosen and no automatic query, New and Copy only show an
                        // alert instead of opening the card form.
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL must run before the base query so the entity already holds this page's pivot
            // SQL and pJGBID parameter.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid,tSession);
            // The button scripts are chosen again on each query: the card form opens only when a
            // table ID is set.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }
            // The card form for New/Copy gets the table ID, the factor list string and the first
            // factor ID that InitGridView just wrote.
            TPageParams pp = new TPageParams();
            pp.AddString("XLXSBJDYZZ2_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pp.AddString("TJYZList", quoteVoltageListField.Value.Trim());
            pp.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(pp);
            
        }


        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSBJDYZZ2_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ2_JGBID"].ToString().Trim());
            // A blank material ID is passed as a single space rather than an empty string. The
            // other key values are passed trimmed, as shown in the grid.
            entity.Param.Add("XLXSBJDYZZ2_DTCLID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ2_DTCLID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZ2_DTCLID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ2_DYSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZ2_DYSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ2_DYXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZ2_DYXX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ2_BJSLSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZ2_BJSLSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ2_BJSLXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZ2_BJSLXX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete reports failure, the grid is left as it was and no refresh runs.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid,tSession);
            // Clearing the selection stops SelectedDataKey from pointing at a row that was removed
            // or has shifted.
            grdContentGrid.SelectedIndex = -1;

            return true;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZ2_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ2_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ2_DTCLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ2_DTCLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ2_DYSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ2_DYSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ2_DYXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ2_DYXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ2_BJSLSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ2_BJSLSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ2_BJSLXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ2_BJSLXX"].ToString().Trim());
                // Each row's link carries its six grouping keys and the smallest factor ID in its
                // group, passed as YZID. It also carries the page-wide factor list and first
                // factor ID. All of these are set before the base handler runs.
                LinkPageParam.AddString("XLXSBJDYZZ2_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", quoteVoltageListField.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt before the base changes the page, so paging reads the same pivot
            // columns.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Builds a pivot query. The inner part groups XLXSBJDYZZ2 rows and sums each factor's
        /// value into its own column TZYZ_{id}, with 0 where the group has no row for that factor.
        /// The outer part adds the table ID, display voltages and the material label.
        /// </summary>
        private string GetSQL()
        {
            InitEntityByCondition();
            InitGridView();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("select :pJGBID as XLXSBJDYZZ2_JGBID,XLXSBJDYZZ2_DYSX,XLXSBJDYZZ2_DYXX,XLXSBJDYZZ2_DYJLDW,XLXSBJDYZZ2_BJSLSX,XLXSBJDYZZ2_BJSLXX,XLXSBJDYZZ2_DTCLID, rtrim(XLXSBJDYZZ2_DTCLID)|| '|' || rtrim(XLDTCLB_WLMC) as DTCL, ");
            // Voltages are kept when the unit is 'V' and divided by 1000.0 otherwise. For example,
            // a stored upper limit of 35000 with another unit shows as 35.
            sb.AppendLine(" case XLXSBJDYZZ2_DYJLDW when 'V' then XLXSBJDYZZ2_DYSX else XLXSBJDYZZ2_DYSX/1000.0 end as DYSX,");
            sb.AppendLine(" case XLXSBJDYZZ2_DYJLDW when 'V' then XLXSBJDYZZ2_DYXX else XLXSBJDYZZ2_DYXX/1000.0 end as DYXX");
            sb.AppendLine(" ,minYZID");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // The outer column list must name the same TZYZ_ aliases, in the same order, as
                // the sums built below.
                sb.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            sb.AppendLine(" select XLXSBJDYZZ2_DTCLID,XLXSBJDYZZ2_DYSX,XLXSBJDYZZ2_DYXX,XLXSBJDYZZ2_DYJLDW,XLXSBJDYZZ2_BJSLSX,XLXSBJDYZZ2_BJSLXX,min(XLXSBJDYZZ2_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                string factorId = dsTJYS1.Tables[0].Rows[i][0].ToString().Trim();
                // Single quotes in the factor ID are doubled inside the string literal. The alias
                // uses the ID unchanged.
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ2_YZID WHEN '{0}' THEN XLXSBJDYZZ2_YZZ ELSE 0 END) as TZYZ_{1}", factorId.Replace("'", "''"), factorId));
            }
            sb.AppendLine(" from XLXSBJDYZZ2 ");
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                // With no table ID the query returns no rows but still has every column, so the
                // grid can bind.
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where XLXSBJDYZZ2_JGBID = :pJGBID ");
            }
            sb.AppendLine(" group by XLXSBJDYZZ2_DTCLID,XLXSBJDYZZ2_DYSX,XLXSBJDYZZ2_DYXX,XLXSBJDYZZ2_DYJLDW,XLXSBJDYZZ2_BJSLSX,XLXSBJDYZZ2_BJSLXX ");
            sb.AppendLine(" ) a ");
            // The left join keeps groups that have no material record. Only material rows whose
            // WLID is a single space are matched.
            sb.AppendLine(" left join XLDTCLB on XLDTCLB_DTCLID=XLXSBJDYZZ2_DTCLID and XLDTCLB_WLID =' ' ");
            sb.AppendLine(" where 1=1 ");
            sb.AppendLine(" order by XLXSBJDYZZ2_DTCLID,XLXSBJDYZZ2_DYXX,XLXSBJDYZZ2_DYSX,XLXSBJDYZZ2_BJSLXX,XLXSBJDYZZ2_BJSLSX ");
            // The same pJGBID parameter serves both the selected column and the filter.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sb.ToString();
        }

        private void InitGridView()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlselect = new SqlBuilder(database);
            sqlselect.Clear();
            // Loads the factors of type 'BJD' with TJYS '2' for the current table, ordered by ID
            // and then display order. The filled DataSet becomes dsTJYS1.
            sqlselect.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sqlselect.Add("  from XLXSTZYZ");
            sqlselect.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='2' ");
            sqlselect.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            sqlselect.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sqlselect.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = database.OpenDataSet(sqlselect);
            dsTJYS1 = ds;
            quoteVoltageListField.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The first factor ID is written only when at least one factor exists. Otherwise
                // the hidden field keeps its previous value.
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sUnit = "";
                int numberDecimalPlace = 2;
                // The pricing mode sets the unit and decimals: JJ gives (元) and 2 places, MX or DX
                // gives (X) and 4 places, and any other mode gives (%) and 2 places.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sUnit = "(元)";
                    numberDecimalPlace = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sUnit = "(X)";
                    numberDecimalPlace = 4;
                }
                else
                {
                    sUnit = "(%)";
                    numberDecimalPlace = 2;
                }
                // The grid header drops the "(X)" suffix, but the hidden list keeps it. For
                // example, factors A (长度, JJ) and B (系数, MX) give headers "长度(元)" and "系数" and the
                // list "A|长度(元),B|系数(X)".
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim()+ sUnit.Replace("(X)",""), numberDecimalPlace, 80);
                quoteVoltageListField.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit + ",";
            }
            // Each entry ends with a comma, and the trailing one is removed. With no factors the
            // list stays empty.
            quoteVoltageListField.Value = quoteVoltageListField.Value.TrimEnd(',');
        }

        private string GetDefaultJGBID()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlselect = new SqlBuilder(database);
            // Returns the lowest table ID of type 'BJD' with TJYS '2', or an empty string when
            // none exist. With an empty string, GetSQL returns no rows.
            sqlselect.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='2' order by XLXSJGB_JGBID");
            DataSet ds = database.OpenDataSet(sqlselect);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }


        protected void btnBJ2BSY_MenuItemClick(object sender, string ItemIndex)
        {
            // ItemIndex must be numeric, or Int32.Parse throws. Only item 1 has an action.
            switch (Int32.Parse(ItemIndex))
            {
                case 1:
                    btnCPYT();
                    break;
            }
        }

        private void btnCPYT()
        {
            TPageParams Param = new TPageParams();
            // Opens the other page in add mode as a dialog. No parameters from this grid are
            // passed.
            Param.CallAction = TPageCallAction.Add;
            Param.UrlPath = "../components/N_XLXSBJ/TZYZBJ2_BSY1List.aspx";
            OpenDialog(Param);
        }

        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Adds a right-aligned bound column of the given width.
            BoundField bdfield = new BoundField();
            bdfield.DataField = sDataField;
            bdfield.HeaderText = HeadText;
            bdfield.ItemStyle.Width = Width;
            bdfield.HeaderStyle.Width = Width;
            bdfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.grdContentGrid.Columns.Add(bdfield);
            gtGridView_Column curCol = new gtGridView_Column();
            curCol.DataField = sDataField;
            curCol.EditType = TEditType.Number;
            curCol.ShowHint = true;
            curCol.NumberDecimalPlace = NumberDecimalPlace;
            // The numeric edit settings are inserted at the front of ColumnsEx, so they end up in
            // the reverse of the order in which the bound columns were appended.
            this.grdContentGrid.ColumnsEx.Insert(0,curCol);
        }


    }
}

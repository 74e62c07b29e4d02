/*
 * Lists XLXSJGBYZZ2 values for one price table, with one grid column for each adjustment factor
 * defined for that table. Page_Load passes its grid, entities and form targets to the base class
 * and picks the JGBID. That JGBID comes from the page parameter or, failing that, from
 * GetDefaultJGBID. On the first request it then runs the query or makes the New and Copy buttons
 * show an alert. The query, delete and paging handlers all rebuild the SQL through GetSQL before
 * binding. GetSQL first calls InitGridView, which loads the factors into dsTJYS1, adds their
 * columns and fills txtTJYZList. The SQL then pivots the factor rows into one TZYZ_<id> column per
 * factor. Bind parameters build up in entity.Param.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ2List : SingleGridBase
    {
        protected gtGridView ContentGrid;
        /// <summary>
        /// Holds the factor list as "id|caption,id|caption". It is passed to the card form through
        /// the new-form parameters and the row links.
        /// </summary>
        protected HiddenField txtTJYZList;

        TZYZJJ2Entity entity = new TZYZJJ2Entity();
        MaterialLossByProductUseQuery qryEntity = new MaterialLossByProductUseQuery();

        /// <summary>
        /// Starts with no tables; InitGridView fills it with one row per factor, and GetSQL reads
        /// it.
        /// </summary>
        System.Data.DataSet dsTJYS1 = new System.Data.DataSet();

        //主控件
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860025;
            this.UMName = "按产品用途电压等级分类导体材料调材料损耗";

            this.CurMaster = this.Master;
            this.ModuleGV = this.ContentGrid;
            this.CurEntity = this.entity;
            this.CurQueryEntity = this.qryEntity;
            this.sURLTarget = "TZYZJJ2Info.aspx";
            this.sQueryURLTarget = "TZYZJJ2Query.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;

            this.Master.EnableCopyBtn = false;

            //行双击快捷处理
            this.DataKeyNames = new string[] { 
                "XLXSJGBYZZ2_JGBID", "XLXSJGBYZZ2_CPYT", "XLXSJGBYZZ2_DYDJFL",
                "XLXSJGBYZZ2_BJCLID", "XLXSJGBYZZ2_DTCLID" };

            if (!this.IsPostBack)
            {
                // A JGBID passed in the page parameters wins over the default table.
                if (!PageParam.GetRTrimString("JGBID").Equals("")) this.CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else this.CurQueryEntity.FieldByName("JGBID").Value = this.GetDefaultJGBID();                
            }
            this.InitPage();

            if (!this.IsPostBack)
            {
                // A JGBID passed in the parameters triggers an immediate query. Otherwise the
                // query runs only when IsDefaultExecute is set. Until then, New and Copy just show
                // an alert.
                if (!PageParam.GetRTrimString("JGBID").Equals("")) this.Master_OnStandardQuery(null,null);
                else
                {
                    if (!this.IsDefaultExecute)
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }                    
                    else this.Master_OnStandardQuery(null, null);
                }
            }
        }

        /// <summary>
        /// Sets the pivot SQL before the base query runs, then binds the grid. New and Copy open
        /// the card form only once a JGBID is set. The card form receives that JGBID and the factor
        /// list.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = this.GetSQL();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(this.ContentGrid, tSession);

            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            TPageParams fp = new TPageParams();
            fp.AddString("XLXSJGBYZZ2_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            fp.AddString("TJYZList", txtTJYZList.Value.Trim());
            base.SetNewFormParam(fp);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The delete keys come from the selected row's data keys, under the same names as
            // DataKeyNames.
            entity.Param.Add("XLXSJGBYZZ2_JGBID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ2_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ2_CPYT", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ2_CPYT"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ2_DYDJFL", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ2_DYDJFL"].ToString());
            entity.Param.Add("XLXSJGBYZZ2_BJCLID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ2_BJCLID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ2_DTCLID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ2_DTCLID"].ToString());    
            
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete reports failure, nothing is refreshed. Otherwise the grid is
            // requeried and the selection cleared, so no stale row stays selected.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;

            entity.EntityTable.QuerySelSql = this.GetSQL();
            entity.GridDataBind(this.ContentGrid, tSession);
            this.ContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt before the base paging handler runs, so the new page uses the
            // current conditions and factor columns.
            entity.EntityTable.QuerySelSql = this.GetSQL();
            this.ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);            
        }        

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get link parameters. They are taken from that row's DataKeys plus the
            // current factor list.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBYZZ2_JGBID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ2_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ2_CPYT", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ2_CPYT"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ2_DYDJFL", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ2_DYDJFL"].ToString());
                LinkPageParam.AddString("XLXSJGBYZZ2_DTCLID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ2_DTCLID"].ToString());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        private string GetSQL()
        {
            // InitGridView must run before the loops below, because dsTJYS1 has no table until it
            // is filled there.
            base.InitEntityByCondition();

            this.InitGridView();

            StringBuilder SQL = new StringBuilder();
            // The JGBID is selected back from the :pJGBID parameter, because the inner query
            // groups without that column.
            SQL.AppendLine("select :pJGBID as XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_BJCLID,XLXSJGBYZZ2_DTCLID,");
            SQL.AppendLine(" rtrim(XLXSJGBYZZ2_CPYT)|| '|' || XLCPYT_CPYTMC as CPYT,");
            SQL.AppendLine(" rtrim(XLXSJGBYZZ2_DTCLID)|| '|' || rtrim(XLDTCLB_WLMC) as DTCL, ");
            SQL.AppendLine(" rtrim(XLXSJGBYZZ2_BJCLID)|| '|' || XLXSBJCL_BJCLMC as BJCL ");

            // Each factor adds one output column. For factor id "A1", that column is TZYZ_A1.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from ");
            SQL.AppendLine(" ( ");
            SQL.AppendLine(" select XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_BJCLID,XLXSJGBYZZ2_DTCLID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // This turns factor rows into columns. For id "A1" it emits sum(CASE
                // XLXSJGBYZZ2_YZID WHEN 'A1' THEN XLXSJGBYZZ2_YZZ ELSE 0 END) as TZYZ_A1. A group
                // with no "A1" row therefore shows 0.
                SQL.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ2_YZID WHEN '{0}' THEN XLXSJGBYZZ2_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from XLXSJGBYZZ2 ");
            // A blank JGBID gives "where 1<>1", which returns no rows. :pJGBID is still bound
            // below, because the select list refers to it.
            if (string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                SQL.AppendLine(" where 1<>1 ");
            }
            else
            {
                SQL.AppendLine(" where XLXSJGBYZZ2_JGBID = :pJGBID ");
            }

            // The CPYT and DYDJFL filters are added only when they are non-blank, and each one
            // adds its own parameter.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CPYT").Value.Trim()))
            {
                SQL.AppendLine(" and XLXSJGBYZZ2_CPYT = :pCPYT ");
                entity.Param.Add("pCPYT", this.CurQueryEntity.FieldByName("CPYT").Value.Trim());
            }

            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
            {
                SQL.AppendLine(" and XLXSJGBYZZ2_DYDJFL = :pDYDJFL ");
                entity.Param.Add("pDYDJFL", this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim());
            }

            SQL.AppendLine(" group by XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_BJCLID,XLXSJGBYZZ2_DTCLID ");
            SQL.AppendLine(" ) a ");
            SQL.AppendLine(" left join XLCPYT on XLCPYT_CPYT=XLXSJGBYZZ2_CPYT");
            SQL.AppendLine(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYZZ2_BJCLID");
            // The XLDTCLB join only matches rows whose XLDTCLB_WLID is a single space.
            SQL.AppendLine(" left join XLDTCLB on XLDTCLB_DTCLID=XLXSJGBYZZ2_DTCLID and XLDTCLB_WLID =' '  ");
            SQL.AppendLine(" where 1=1  ");
            SQL.AppendLine(" order by XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_BJCLID");

            // pJGBID is added on every call, including when it is blank.
            entity.Param.Add("pJGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return SQL.ToString();
        }

        /// <summary>
        /// Loads the factors of the current JGBID, ordered by XLXSTZYZ_XSXH and then id. Each
        /// factor gets a right-aligned numeric column and an entry in txtTJYZList.
        /// </summary>
        private void InitGridView()
        {            
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='2' ");
            SQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            SQL.Add("order by XLXSTZYZ_XSXH, XLXSTZYZ_YZID ");
            SQL.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            dsTJYS1 = db.OpenDataSet(SQL);
            // The hidden field is reset before being rebuilt from the current factors.
            txtTJYZList.Value = "";

            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                string sXS = "";
                int dot = 2;
                // JJFS "JJ" gives 5 decimals and the "(元)" suffix. "JD" or "KD" gives 2 decimals
                // and "(%)". Any other value gives 2 decimals and no suffix.
                if (dsTJYS1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ")) { dot = 5; sXS = "(元)"; }
                else if (dsTJYS1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD")
                    || dsTJYS1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD")) sXS = "(%)";
                // The int, int arguments pick the overload that takes decimal places, so dot
                // becomes NumberDecimalPlace and 80 the width.
                this.AddColumn("TZYZ_" + dsTJYS1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), dsTJYS1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sXS, dot, 80);
                // For factors A1 "Name" (JJ) and B2 "X" (KD), this builds "A1|Name(元),B2|X(%),".
                txtTJYZList.Value += dsTJYS1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + dsTJYS1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sXS + ",";
            }
            // Strips the trailing comma, giving "A1|Name(元),B2|X(%)". With no factors the value
            // stays "".
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
        }

        //取得缺省的调价表
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);

            SQL.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='2' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }

        //增加跟调价引子有关的列
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // Each overload appends a BoundField to Columns and inserts its gtGridView_Column at
            // index 0 of ColumnsEx. This overload marks the column as Number.
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            Column.ItemStyle.Width = Width;
            Column.HeaderStyle.Width = Width;
            this.ContentGrid.Columns.Add(Column);

            gtGridView_Column ColItem = new gtGridView_Column();
            ColItem.DataField = sDataField;
            ColItem.EditType = TEditType.Number;
            this.ContentGrid.ColumnsEx.Insert(0, ColItem);
        }

        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // This overload is a text column with a hint.
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            Column.ItemStyle.Width = Width;
            Column.HeaderStyle.Width = Width;
            this.ContentGrid.Columns.Add(Column);

            gtGridView_Column ColItem = new gtGridView_Column();
            ColItem.DataField = sDataField;
            ColItem.EditType = TEditType.Text;
            ColItem.ShowHint = true;
            this.ContentGrid.ColumnsEx.Insert(0, ColItem);
        }

        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // This overload is a right-aligned text column with a hint and a set number of decimal
            // places. InitGridView uses it for every factor.
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            Column.ItemStyle.Width = Width;
            Column.HeaderStyle.Width = Width;
            Column.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.ContentGrid.Columns.Add(Column);

            gtGridView_Column ColItem = new gtGridView_Column();
            ColItem.DataField = sDataField;
            ColItem.EditType = TEditType.Text;
            ColItem.ShowHint = true;
            ColItem.NumberDecimalPlace = NumberDecimalPlace;
            this.ContentGrid.ColumnsEx.Insert(0, ColItem);
        }

        //时间批量录入框
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            // A DateTime column is 125 wide; every other date/time kind is 72.
            Column.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            Column.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            this.ContentGrid.Columns.Add(Column);

            gtGridView_Column ColItem = new gtGridView_Column();
            ColItem.DataField = sDataField;
            ColItem.EditType = TEditType.DateTime;
            ColItem.DateTimeEditKins = DateTimeKind;
            this.ContentGrid.ColumnsEx.Insert(0, ColItem);
        }
    }
}

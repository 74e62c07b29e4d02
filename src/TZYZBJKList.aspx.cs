/*
 * Shows, for one price table id (JGBID), a pivot of XLXSBJDYZZK factor values. There is one row
 * per XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID pair and one numeric column TZYZ_<id> per adjustment
 * factor in XLXSTZYZ. Every query, paging or post-delete rebind goes through GetSQL, which first
 * calls InitGridView to reload the factors into dsTJYS1, add their grid columns and rewrite the
 * two hidden fields; only then does it generate the SQL columns from dsTJYS1. The hidden factor
 * list and first factor id are passed to the card pages, and the same list limits which rows a
 * delete removes.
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
using System.Xml.Linq;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS.WorkFlow;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJKList : SingleGridBase
    {
        #region 变量定义

        protected gtGridView grdContentGrid;
        /// <summary>
        /// Id of the first factor InitGridView loads, passed on as FirstYZID to the card form and
        /// the row links.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated 'YZID|name(unit)' entries rebuilt by InitGridView. GetSQL derives its
        /// factor filter from it, and it is passed on as TJYZList.
        /// </summary>
        protected HiddenField AdjustFactorListField;

        private VoltageAdjustmentFactor entity = new VoltageAdjustmentFactor();
        private PriceAdjustmentQuery3 queryentity = new PriceAdjustmentQuery3();

        #endregion

        #region 方法

        /// <summary>
        /// 建立一个要增加的列(TZYZ_1）
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // Every overload appends the BoundField to Columns but inserts its gtGridView_Column
            // at index 0 of ColumnsEx. After adding A then B, Columns ends A, B while ColumnsEx
            // starts B, A. This overload makes the cell a text edit.
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            Column.ItemStyle.Width = Width;            
            Column.HeaderStyle.Width = Width;
            // 将此列插入到现有列的最后
            grdContentGrid.Columns.Add(Column);
            gtGridView_Column newColumnInfo = new gtGridView_Column();
            newColumnInfo.DataField = sDataField;
            //1-弹出文本框
            newColumnInfo.EditType = TEditType.Text;
            grdContentGrid.ColumnsEx.Insert(0, newColumnInfo);
        }
       
        /// <summary>
        /// 建立一个要增加的列(TZYZ_1）
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // Read-only variant with a hover hint, otherwise built like the other overloads.
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            Column.ItemStyle.Width = Width;            
            Column.HeaderStyle.Width = Width;
            // 将此列插入到后置列的最后
            grdContentGrid.Columns.Add(Column);
            gtGridView_Column newColumnInfo = new gtGridView_Column();
            newColumnInfo.DataField = sDataField;
            //0-显示文本(默认)
            newColumnInfo.EditType = TEditType.ReadOnly;
            newColumnInfo.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, newColumnInfo);
        }

        /// <summary>
        /// 建立一个要增加的列(TZYZ_1）
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Numeric variant used by InitGridView: right-aligned, with a hint, and
            // NumberDecimalPlace digits, for example 4 for an MX or DX factor.
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            Column.ItemStyle.Width = Width;            
            Column.HeaderStyle.Width = Width;
            Column.ItemStyle.HorizontalAlign = HorizontalAlign.Right; 
            // 将此列插入到后置列的最后
            grdContentGrid.Columns.Add(Column);
            gtGridView_Column newColumnInfo = new gtGridView_Column();
            newColumnInfo.DataField = sDataField;
            // 3-数字输入框
            newColumnInfo.EditType = TEditType.Number;
            newColumnInfo.ShowHint = true;
            newColumnInfo.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, newColumnInfo);
        }

        /// <summary>
        /// 建立一个要增加的列(TZYZ_1）
        /// </summary>
       private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            // Date-time variant whose item and header width is 125 for TDateTimeEditKinds.DateTime
            // and 72 for any other kind.
            BoundField Column = new BoundField();
            Column.DataField = sDataField;
            Column.HeaderText = HeadText;
            Column.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;            
            Column.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72; 
            // 将此列插入到后置列的最后
            grdContentGrid.Columns.Add(Column);
            gtGridView_Column newColumnInfo = new gtGridView_Column();
            newColumnInfo.DataField = sDataField;
            // 2-日期时间编辑框
            newColumnInfo.EditType = TEditType.DateTime;
            newColumnInfo.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, newColumnInfo);
        }

        private void InitControl()
        {
        }

        /// <summary>
        /// Picks the smallest XLXSJGB_JGBID with XLXSJGB_MXBH 'BJD' and XLXSJGB_TJYS 'K', trimmed;
        /// for ids 'B2' and 'B1' it returns 'B1'. With no such row it returns an empty string,
        /// which makes GetSQL match nothing.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='K' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        private string GetSQL()
        {
            // InitGridView must run before the loops below, because they read the factor ids from
            // dsTJYS1, which InitGridView refills.
            InitEntityByCondition();
            InitGridView();
            // Reads the hidden list that InitGridView has just rewritten from the same rows as
            // dsTJYS1.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(AdjustFactorListField.Value.Trim());
            string sJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            StringBuilder sb = new StringBuilder();
            // :pJGBID is used twice, as the selected XLXSBJDYZZK_JGBID and in the inner where
            // clause. The single entity.Param entry added at the end fills both.
            sb.AppendLine(" select :pJGBID as XLXSBJDYZZK_JGBID,rtrim(XLXSBJDYZZK_DTLX)||'|'||XLDTCLB_WLMC as DTLX,");
            sb.AppendLine(" XLXSBJDYZZK_DYDJID,XLXSBJDYZZK_DTLX ");
            sb.AppendLine(" ,minYZID");
            foreach (DataRow row in dsTJYS1.Tables[0].Rows)
            {
                sb.AppendLine(string.Format(",TZYZ_{0}", row[0].ToString().Trim()));
            }
            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            // Folds each group's factor rows into columns. With factors 01 and 02, a group with
            // YZZ 5 for 01 and no row for 02 gives TZYZ_01 = 5 and TZYZ_02 = 0, because the ELSE 0
            // branch also feeds the sum. minYZID, the smallest factor id in the group, becomes a
            // row key.
            sb.AppendLine(" select  XLXSBJDYZZK_JGBID,XLXSBJDYZZK_DTLX,XLXSBJDYZZK_DYDJID,XLDTCLB_WLMC, min(XLXSBJDYZZK_YZID) as minYZID ");
            foreach (DataRow row in dsTJYS1.Tables[0].Rows)
            {
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZK_YZID WHEN '{0}' THEN XLXSBJDYZZK_YZZ ELSE 0 END) as TZYZ_{0}", row[0].ToString().Trim()));
            }
            sb.AppendLine(" from XLXSBJDYZZK");
            sb.AppendLine(" left join XLDTCLB on XLDTCLB_DTCLID=XLXSBJDYZZK_DTLX and XLDTCLB_WLID =' ' ");
            // With no price table id, the where clause is 1<>1 and the query returns no rows.
            if (string.IsNullOrEmpty(sJGBID))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where XLXSBJDYZZK_JGBID = :pJGBID ");
            }
            // Limits the summed rows to the listed factors; an empty list adds no filter.
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZK_YZID", sYZIDList));
            }
            sb.AppendLine(" group by XLXSBJDYZZK_JGBID,XLXSBJDYZZK_DTLX,XLXSBJDYZZK_DYDJID,XLDTCLB_WLMC ");
            sb.AppendLine(" ) a ");
            sb.AppendLine(" where 1=1 ");
            sb.AppendLine(" order by XLXSBJDYZZK_DTLX,XLXSBJDYZZK_DYDJID  ");

            entity.Param.Add("pJGBID", sJGBID);
            return sb.ToString();
        }

        /// <summary>
        /// Loads the factors of one price table with XLXSTZYZ_MXBH 'BJD' and XLXSTZYZ_TJYS 'K',
        /// ordered by id and then XLXSTZYZ_XSXH. A non-empty TJYZID page parameter narrows them
        /// further. GetAdjustFactorList and InitGridView both read these rows, so they see the same
        /// factors in the same order.
        /// </summary>
        private DataSet OpenAdjustFactors(string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='K' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = sJGBID;
            return db.OpenDataSet(sql);
        }

        /// <summary>
        /// Builds the same 'YZID|name(unit)' list as InitGridView without touching the grid. JJ
        /// gives (元/Kg), MX or DX gives (X), and anything else gives (%). Rows (01, A, JJ) and (02,
        /// B, DX) give "01|A(元/Kg),02|B(X)", with a comma placed before every entry but the first.
        /// </summary>
        private string GetAdjustFactorList(string sJGBID)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in OpenAdjustFactors(sJGBID).Tables[0].Rows)
            {
                string sJJFS = row["XLXSTZYZ_JJFS"].ToString().Trim();
                string sUnit = sJJFS.Equals("JJ") ? "(元/Kg)" : ((sJJFS.Equals("MX") || sJJFS.Equals("DX")) ? "(X)" : "(%)");
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(row["XLXSTZYZ_YZID"].ToString().Trim()).Append("|").Append(row["XLXSTZYZ_YZMC"].ToString().Trim()).Append(sUnit);
            }
            return sb.ToString();
        }

        private void InitGridView()
        {
            // Reloads the factors for the queried price table and keeps them in dsTJYS1 for
            // GetSQL. The hidden list is cleared first so each call starts from nothing.
            DataSet ds = OpenAdjustFactors(CurQueryEntity.FieldByName("JGBID").Value.Trim());
            dsTJYS1 = ds;
            AdjustFactorListField.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow row = ds.Tables[0].Rows[i];
                string sYZID = row["XLXSTZYZ_YZID"].ToString().Trim();
                string sYZMC = row["XLXSTZYZ_YZMC"].ToString().Trim();
                string sJJFS = row["XLXSTZYZ_JJFS"].ToString().Trim();

                // Only the first row, in OpenAdjustFactors order, sets txtFirstYZID.
                if (i == 0)
                {
                    txtFirstYZID.Value = sYZID;
                }

                string sUnit;
                int iDecimalPlace;
                if (sJJFS.Equals("JJ"))
                {
                    sUnit = "(元/Kg)";
                    iDecimalPlace = 2;
                }
                else if (sJJFS.Equals("MX") || sJJFS.Equals("DX"))
                {
                    sUnit = "(X)";
                    iDecimalPlace = 4;
                }
                else
                {
                    sUnit = "(%)";
                    iDecimalPlace = 2;
                }

                // The header drops the (X) suffix while the hidden list keeps it. An MX factor
                // named B with id 02 gets the header "B", 4 decimal places and the list entry
                // "02|B(X)".
                AddColumn("TZYZ_" + sYZID, sYZMC + sUnit.Replace("(X)", ""), iDecimalPlace, 80);
                AdjustFactorListField.Value = AdjustFactorListField.Value + sYZID + "|" + sYZMC + sUnit + ",";
            }
            // Each entry was written with a trailing comma, so the last one is trimmed; with no
            // factors the value stays an empty string.
            AdjustFactorListField.Value = AdjustFactorListField.Value.TrimEnd(',');
        }

        #endregion

        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860152;
            UMName = "按导体类型电压等级/材料重量调报价";

            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJKInfo.aspx";
            sQueryURLTarget = "TZYZBJKQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            DataKeyNames = new string[] { "XLXSBJDYZZK_JGBID", "minYZID", "XLXSBJDYZZK_DTLX", "XLXSBJDYZZK_DYDJID" };

            // The price table id is a data key but is not shown as a column.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZK_JGBID").Visible = false;

            // Seeds the query entity's JGBID before InitPage, on first load only: from the JGBID
            // page parameter when given, otherwise from GetDefaultJGBID.
            if (!IsPostBack)
            {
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

            // After InitPage, the first load queries at once when a JGBID was passed or
            // IsDefaultExecute is set. Otherwise New and Copy only raise an alert.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else if (IsDefaultExecute)
                {
                    Master_OnStandardQuery(null, null);
                }
                else
                {
                    Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                    Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                }
            }
        }

        /// <summary>
        /// The SQL is rebuilt before the base query and the bind, and with it the grid columns and
        /// hidden fields. New and Copy open the card form only when a price table id is set.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);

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

            InitControl();

            // Passes the price table id, factor list and first factor id as GetSQL just rebuilt
            // them, so this has to come after that call.
            TPageParams newFormParam = new TPageParams();
            newFormParam.AddString("XLXSBJDYZZK_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            newFormParam.AddString("TJYZList", AdjustFactorListField.Value.Trim());
            newFormParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(newFormParam);
        }

        /// <summary>
        /// Deletes a whole grid row. The statement covers every XLXSBJDYZZK row of the selected
        /// JGBID, DTLX and DYDJID whose factor is in the list GetAdjustFactorList rebuilds from the
        /// database, so one grid row with two factors removes two rows. The SQL and parameters are
        /// set before the base call.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string sYZIDList = TZYZBJAInfo.GetYZIDList(GetAdjustFactorList(grdContentGrid.SelectedDataKey["XLXSBJDYZZK_JGBID"].ToString().Trim()));
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZK  where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID   and XLXSBJDYZZK_DTLX =:XLXSBJDYZZK_DTLX  and XLXSBJDYZZK_DYDJID =:XLXSBJDYZZK_DYDJID and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZK_YZID", sYZIDList);
            entity.Param.Add("XLXSBJDYZZK_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZK_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZK_DTLX", grdContentGrid.SelectedDataKey["XLXSBJDYZZK_DTLX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZK_DYDJID", grdContentGrid.SelectedDataKey["XLXSBJDYZZK_DYDJID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// If the base step reports failure, returns false without rebinding. Otherwise it rebuilds
        /// the SQL, rebinds and clears the selection.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // For each data row, puts the three keys, the factor list and the first factor id into
            // LinkPageParam before the base handler, with minYZID passed as XLXSBJDYZZK_YZID.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataKey rowKey = grdContentGrid.DataKeys[e.Row.RowIndex];
                LinkPageParam.AddString("XLXSBJDYZZK_JGBID", rowKey["XLXSBJDYZZK_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZK_DTLX", rowKey["XLXSBJDYZZK_DTLX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZK_DYDJID", rowKey["XLXSBJDYZZK_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZK_YZID", rowKey["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", AdjustFactorListField.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilds the SQL and grid columns before the base paging call, and clears the selection
        /// left from the previous page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Casts the page's master to MasterSingleGrid for the button settings above.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((Page)this).Master; }
        }
        #endregion
        /// <summary>
        /// Factor rows from the last InitGridView call. GetSQL's two loops take each factor id from
        /// column 0 to name a TZYZ_ column.
        /// </summary>
        DataSet dsTJYS1 = new DataSet();

        
    }
}

/*
 * Lists adjustment factor values per sales unit for one price table, chosen by JGBID. The id comes
 * from the page parameter or, failing that, from GetDefaultJGBID. Every query goes through GetSQL.
 * GetSQL first calls InitGridView, which loads that table's factors, adds three grid columns per
 * factor and fills txtTJYZList and txtFirstYZID. It then builds a pivot query with a value,
 * minimum and maximum column for each factor. The table id and both hidden fields go to the card
 * form for new rows and in each row's link; with no table id, New and Copy only show an alert.
 */
using System;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJBList : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        protected HiddenField txtFirstYZID;
        protected HiddenField txtTJYZList;

        PriceAdjustFactor entity = new PriceAdjustFactor();
        /// <summary>
        /// queryentity holds the JGBID condition that GetSQL, InitGridView and the button logic all
        /// read.
        /// </summary>
        QuoteListQuery queryentity = new QuoteListQuery();
        /// <summary>
        /// InitGridView fills this set. GetSQL reads its first column, the factor ids, to generate
        /// the pivot columns, so InitGridView must run before those loops.
        /// </summary>
        System.Data.DataSet dsTJYS1 = new System.Data.DataSet();

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        #region 初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860054;
            UMName = "按销售单位调报价";

            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            sURLTarget = "TZYZBJBInfo.aspx";
            sQueryURLTarget = "TZYZBJBQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;

            // minYZID is kept as a key because each row's link passes it on as XLXSBJDYZZB_YZID.
            DataKeyNames = new string[] { "XLXSBJDYZZB_JGBID", "minYZID", "XLXSBJDYZZB_SYDWID" };
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZB_JGBID").Visible = false; 

            if (!IsPostBack)
            {
                // On the first request, the table id is set before InitPage. A URL value wins;
                // otherwise the first id from GetDefaultJGBID is used, which is empty when no
                // table exists.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                
            }

            InitPage();

            if (!IsPostBack)
            {
                // The first request queries at once when the id came from the URL or when
                // IsDefaultExecute is set. Otherwise New and Copy are made to alert instead of
                // opening the card.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    if (IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }
        #endregion

        #region MasterPage Events Handling
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);

            // With an empty id, New and Copy only alert. With an id, they open the card in INSERT
            // or COPY mode and return false, so no postback follows.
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

            // This is built after GetSQL because InitGridView, called inside it, has just refilled
            // the two hidden fields passed here.
            TPageParams pi = new TPageParams();
            pi.AddString("XLXSBJDYZZB_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pi.AddString("TJYZList", txtTJYZList.Value.Trim());
            pi.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            
            SetNewFormParam(pi);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The selected row's table id and sales unit go into the entity parameters before the
            // base delete runs.
            entity.Param.Add("XLXSBJDYZZB_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZB_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZB_SYDWID", grdContentGrid.SelectedDataKey["XLXSBJDYZZB_SYDWID"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            // After a successful delete, the SQL is rebuilt and the grid rebound. The selection is
            // cleared because the old row index no longer matches.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;

            return true;
        }
          

        #endregion

        #region ModuleGrid Event Handling

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // For each data row, the card link carries the table id, the sales unit, the
                // unit's smallest factor id as YZID, and the shared factor list.
                LinkPageParam.AddString("XLXSBJDYZZB_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZB_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZB_SYDWID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZB_SYDWID"].ToString().Trim());

               LinkPageParam.AddString("XLXSBJDYZZB_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());

                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }
       

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        #endregion

        #region Private Methods

        private string GetSQL()
        {
            InitEntityByCondition();
            InitGridView();
           
            StringBuilder sb = new StringBuilder();

            // The table id is selected as a constant parameter because the grouped inner query
            // drops it. SYDWID shows the trimmed unit id and company name joined by "|".
            sb.AppendLine("select :pJGBID as XLXSBJDYZZB_JGBID, RTRIM(XLXSBJDYZZB_SYDWID)|| '|' || RTRIM(GS_GSMC) as SYDWID, XLXSBJDYZZB_SYDWID ");
            sb.AppendLine(" ,minYZID");
            // Adds a value, minimum and maximum column for each factor, named by the trimmed
            // factor id: factor "A1" gives TZYZ_A1, MINTZYZ_A1 and MAXTZYZ_A1.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                //     -- 调整增值  最小值 最大值
                sb.AppendLine(string.Format(",TZYZ_{0},MINTZYZ_{0},MAXTZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            // Groups by sales unit, so each result row is one unit and minYZID is the smallest
            // factor id that unit has.
            sb.AppendLine(" select XLXSBJDYZZB_SYDWID ,min(XLXSBJDYZZB_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Only rows whose YZID equals this factor add to its column; all other rows add 0.
                // Example: a unit with rows (A1, YZZ 5) and (B2, YZZ 3) gets TZYZ_A1 = 5 and
                // TZYZ_B2 = 3.
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZB_YZID WHEN '{0}' THEN XLXSBJDYZZB_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
                sb.AppendLine(string.Format(",MAX(CASE XLXSBJDYZZB_YZID WHEN '{0}' THEN XLXSBJDYZZB_MINC ELSE 0 END) as MINTZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
                sb.AppendLine(string.Format(",MAX(CASE XLXSBJDYZZB_YZID WHEN '{0}' THEN XLXSBJDYZZB_MAXC ELSE 0 END) as MAXTZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
                
            }
            sb.AppendLine(" from XLXSBJDYZZB ");

            // An empty id keeps the generated column list but matches no rows.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where XLXSBJDYZZB_JGBID = :pJGBID ");
            }
            sb.AppendLine(" group by XLXSBJDYZZB_SYDWID  ");
            sb.AppendLine(" ) a ");
            // The left join keeps units with no GS row in the result.
            sb.AppendLine(" left join GS on GS_SYDWID = XLXSBJDYZZB_SYDWID ");
            sb.AppendLine(" where 1=1 ");
            sb.AppendLine(" order by XLXSBJDYZZB_SYDWID");

            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

          
            return sb.ToString();

        }

        /// <summary>
        /// Loads the factors of kind BJD and TJYS B for the current price table, ordered by factor
        /// id and XSXH, into dsTJYS1, and records the first factor id in txtFirstYZID. JJFS picks
        /// the unit and the number of decimals: JJ gives "(元)" and 2, MX or DX give "(X)" and 4,
        /// and any other value gives "(%)" and 2. Example: factor A1 named N with JJFS MX gets
        /// header "N" with 4 decimals and list entry "A1|N(X)".
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='B' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");

            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            System.Data.DataSet ds = db.OpenDataSet(sql);
            dsTJYS1 = ds;
            // The list is cleared first because it is built by appending "id|name+unit," for each
            // factor.
            this.txtTJYZList.Value = "";
            string sDW = "";
            int xZero;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    this.txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                sDW = "";
               xZero = 2;
               if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
               {
                   sDW = "(元)";
                   xZero = 2;
               }
               else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") ||
                   ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
               {
                   sDW = "(X)";
                   xZero = 4;
               }
               else
               {
                   sDW = "(%)";
                   xZero = 2;
               }

               // The header drops "(X)", but the list entry below keeps it. This call uses the
               // four-argument overload with decimals, while the minimum and maximum columns use
               // the three-argument text overload.
               AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sDW.Replace("(X)", ""), xZero, 80);
               AddColumn("MINTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "最小值", 80);
               AddColumn("MAXTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "最大值", 80);
               

                this.txtTJYZList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sDW+",";
            }
            // Removes the trailing comma, leaving for example "A1|N(X),B2|M(%)".
            this.txtTJYZList.Value = this.txtTJYZList.Value.TrimEnd(',');
        }

        /// <summary>
        /// Returns the lowest BJD/B price table id in ascending order, or an empty string when
        /// there is none.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='B' order by XLXSJGB_JGBID");
            System.Data.DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// Adds a fixed-width column edited as a number, without setting its alignment.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            System.Web.UI.WebControls.BoundField c = new System.Web.UI.WebControls.BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            c.ItemStyle.Width = Width;
            c.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(c);

            gtGridView_Column col = new gtGridView_Column();
            col.DataField = sDataField;
            col.EditType = TEditType.Number;
            // ColumnsEx entries are inserted at the front, so their order is the reverse of the
            // Columns order.
            grdContentGrid.ColumnsEx.Insert(0, col);
        }

        /// <summary>
        /// A right-aligned text column with hints, used for the minimum and maximum columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            System.Web.UI.WebControls.BoundField c = new System.Web.UI.WebControls.BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            c.ItemStyle.Width = Width;
            c.HeaderStyle.Width = Width;
            c.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(c);

            gtGridView_Column col = new gtGridView_Column();
            col.DataField = sDataField;
            col.EditType = TEditType.Text;
            col.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, col);
        }

        /// <summary>
        /// Works like the text overload but is edited as a number with the given decimal places; it
        /// is used for factor values.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            System.Web.UI.WebControls.BoundField c = new System.Web.UI.WebControls.BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            c.ItemStyle.Width = Width;
            c.HeaderStyle.Width = Width;
            c.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(c);

            gtGridView_Column col = new gtGridView_Column();
            col.DataField = sDataField;
            col.EditType = TEditType.Number;
            col.ShowHint = true;
            col.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, col);
        }

        private void AddColumn(String sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            System.Web.UI.WebControls.BoundField c = new System.Web.UI.WebControls.BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            // The width is 125 for DateTimeNoSeconds and 72 for any other kind.
            c.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds) ? 125 : 72;
            c.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds) ? 125 : 72;
            grdContentGrid.Columns.Add(c);

            gtGridView_Column col = new gtGridView_Column();
            col.DataField = sDataField;
            col.EditType = TEditType.DateTime;
            col.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, col);
        }
       
        #endregion
    }
}

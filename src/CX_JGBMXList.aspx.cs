/*
 * Shows price-table detail rows in a read-only grid, because the new, edit, copy, delete and view
 * buttons are switched off. A query and a page change take the same path. InitGridView adds the
 * columns, InitEntityByCondition loads the query conditions, and GetSQL builds the statement and
 * stores it as the entity's QuerySelSql. The base handler then runs. GetSQL picks one of three
 * statements depending on which page parameter arrived. Extra factor columns appear only when a
 * JGBID is chosen and CheckRight passes.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class CX_JGBMXList : SingleGridBase
    {
        /// <summary>
        /// Grid registered as ModuleGV; every column is added in code by the AddColumn overloads.
        /// </summary>
        protected gtGridView ContentGrid;

        /// <summary>
        /// Receives the SQL text and bind parameters built by GetSQL and binds its result to
        /// ContentGrid.
        /// </summary>
        PriceCatalogDetailEntity entity = new PriceCatalogDetailEntity();
        /// <summary>
        /// Holds the query conditions that GetSQL reads through CurQueryEntity, including the CKRQ
        /// reference date defaulted below.
        /// </summary>
        PriceTableDetailQuery qryEntity = new PriceTableDetailQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id, grid, entities and target pages are assigned on every request, postbacks
            // included, ahead of InitPage.
            UMID = 100860009;
            UMName = "线缆销售报价价格表查询";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;

            sURLTarget = "CX_JGBMXInfo.aspx";
            sQueryURLTarget = "CX_JGBMXQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;

            // All three statements in GetSQL select these four keys, and moduleGV_RowDataBound
            // reads each of them back per row to build link parameters.
            DataKeyNames = new string[]{"XLXSJGBMX_JGBID","XLXSJGBMX_XH","XLXSJGBMX_YXQS","XLXSJGBMX_YXQZ"};

            // Every editing button is disabled, leaving querying and opening linked rows.
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;

            if (!IsPostBack)
            {
                // On first load the reference date defaults to today. In GetSQL's general branch
                // this keeps only rows valid today, so a row whose YXQZ lies before today is
                // dropped.
                qryEntity.FieldByName("CKRQ").Value = DateTime.Now.Date.ToString();
            }

            InitPage();
            if (!IsPostBack)
            {
                // With IsDefaultExecute the query runs at once. A caller passing XLJGB_JGBMXList
                // or XLJGB_JGBMXList_JJ also gets an immediate query, but with the query button
                // disabled. In those two branches GetSQL reads only JGBIDS from the page
                // parameters, not the query conditions.
                if (IsDefaultExecute)
                    Master_OnStandardQuery(null, null);
                else if (PageParam.ContainsKey("XLJGB_JGBMXList") || PageParam.ContainsKey("XLJGB_JGBMXList_JJ"))
                {
                    Master.EnableQueryBtn = false;
                    Master_OnStandardQuery(null, null);
                }
            }
        }

        /// <summary>
        /// Columns and conditions are prepared first, then the statement is stored on the entity,
        /// and only after that do the base handler and GridDataBind run.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitGridView();
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, this.tSession);
        }
        /// <summary>
        /// Paging repeats the column and SQL setup of a standard query. It clears the selected row
        /// (index -1) so a selection on the old page does not carry to the new one.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitGridView();
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();

            ContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// For each data row, the four key values are trimmed and put into LinkPageParam together
        /// with CX=True. The validity keys are passed as YXQS and YXQZ, without the column prefix.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBMX_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBMX_XH", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_XH"].ToString().Trim());
                LinkPageParam.AddString("YXQS", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_YXQS"].ToString().Trim());
                LinkPageParam.AddString("YXQZ", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_YXQZ"].ToString().Trim());
                LinkPageParam.AddString("CX", "True");
            }

            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Builds one of three selects. XLJGB_JGBMXList keeps only rows whose XLXHID, XLGGID,
        /// XLBZID and DYDJID combination repeats across the JGBIDS tables. XLJGB_JGBMXList_JJ
        /// returns every row of those tables. Otherwise the user's query conditions are applied as
        /// bind parameters.
        /// </summary>
        private string GetSQL()
        {
            StringBuilder sql = new StringBuilder();
            string jgbids;
            if (PageParam.ContainsKey("XLJGB_JGBMXList"))
            {
                jgbids = PageParam.GetRTrimString("JGBIDS");
                // Subquery b collects the combinations found more than once among the chosen
                // tables. Joining a back on all four fields keeps every row of those groups. For
                // example, if tables T1 and T2 each hold the same combination, both rows are
                // shown, while a combination seen once is dropped. A null in any of the four
                // fields never matches the join.
                sql.AppendLine(" select XLXSJGBMX_JGBID,XLXSJGBMX_XH,a.XLXSJGBMX_XLXHID,a.XLXSJGBMX_XLGGID,a.XLXSJGBMX_XLBZID,a.XLXSJGBMX_DYDJID, ");
                // XLBZ joins the standard id and its XLBZLXMC name with '|'.
                sql.AppendLine(" XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,a.XLXSJGBMX_XLBZID || '|' || XLBZ_XLBZLXMC as XLBZ");
                sql.AppendLine(" from XLXSJGBMX a, ");
                sql.AppendLine("           (select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID ");
                sql.AppendLine("               from XLXSJGBMX ");
                sql.AppendLine("               where 1 = 1 AND " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgbids));
                sql.AppendLine("                   group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID ");
                sql.AppendLine("                   having count(XLXSJGBMX_XLXHID)>1 ");
                sql.AppendLine("            ) b ");
                sql.AppendLine("       left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
                sql.AppendLine("       where  1 = 1 AND " + CMISproDataBase.GetWhereEqual("a.XLXSJGBMX_JGBID", jgbids));
                sql.AppendLine("           and a.XLXSJGBMX_XLXHID=b.XLXSJGBMX_XLXHID ");
                sql.AppendLine("           and a.XLXSJGBMX_XLGGID=b.XLXSJGBMX_XLGGID ");
                sql.AppendLine("           and a.XLXSJGBMX_XLBZID=b.XLXSJGBMX_XLBZID ");
                sql.AppendLine("           and a.XLXSJGBMX_DYDJID=b.XLXSJGBMX_DYDJID ");
                sql.AppendLine("        order by a.XLXSJGBMX_JGBID, a.XLXSJGBMX_XH ");
            }
            else if (PageParam.ContainsKey("XLJGB_JGBMXList_JJ"))
            {
                // Same columns as the first branch, but with no duplicate filter and no ORDER BY,
                // so row order is left to the database.
                jgbids = PageParam.GetRTrimString("JGBIDS");
                sql.AppendLine("select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,");
                sql.AppendLine("       XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLXSJGBMX_XLBZID || '|' || XLBZ_XLBZLXMC as XLBZ ");
                sql.AppendLine("from XLXSJGBMX ");
                sql.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
                sql.AppendLine("where 1=1 ");
                sql.AppendLine("      AND " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgbids));
            }
            else
            {
                // Only when a JGBID is chosen and CheckRight passes are the ten YZZ values of
                // XLXSJGBYZZ0 added, under the TZYZ_ prefix used for the factor columns in
                // InitGridView. The left join on table id and sequence keeps detail rows that have
                // no match, with those columns left null.
                if (!CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals("") && CheckRight())
                {
                    sql.AppendLine("select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,");
                    sql.AppendLine("       XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLXSJGBMX_XLBZID || '|' || XLBZ_XLBZLXMC as XLBZ ");
                    sql.AppendLine(" ,XLXSJGBYZZ0_YZZ01 as TZYZ_JZ01,XLXSJGBYZZ0_YZZ02 as TZYZ_JZ02,XLXSJGBYZZ0_YZZ03 as TZYZ_JZ03,XLXSJGBYZZ0_YZZ04 as TZYZ_JZ04,XLXSJGBYZZ0_YZZ05 as TZYZ_JZ05 ");
                    sql.AppendLine(" ,XLXSJGBYZZ0_YZZ06 as TZYZ_JZ06,XLXSJGBYZZ0_YZZ07 as TZYZ_JZ07,XLXSJGBYZZ0_YZZ08 as TZYZ_JZ08,XLXSJGBYZZ0_YZZ09 as TZYZ_JZ09,XLXSJGBYZZ0_YZZ10 as TZYZ_JZ10 ");
                    sql.AppendLine(" from XLXSJGBMX ");
                    sql.AppendLine(" left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                }
                else
                {
                    sql.AppendLine("select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,");
                    sql.AppendLine("       XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLXSJGBMX_XLBZID || '|' || XLBZ_XLBZLXMC as XLBZ ");
                    sql.AppendLine(" from XLXSJGBMX ");
                }
                // Shared tail for both general selects: the standard-name join, then the optional
                // filters.
                sql.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
                sql.AppendLine("where 1=1 ");
                // A filter is added only when its trimmed condition is non-empty, and its value is
                // bound as a parameter. Text filters wrap the value in % for a contains match, so
                // XLXHID "ab" becomes "%ab%".
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sql.AppendLine(" and XLXSJGBMX_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", string.Format("%{0}%", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                }
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    sql.AppendLine(" and XLXSJGBMX_XLGGID like :pXLGGID ");
                    entity.Param.Add("pXLGGID", string.Format("%{0}%", CurQueryEntity.FieldByName("XLGGID").Value.Trim()));
                }
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
                {
                    // The standard filter is an exact match on the XLBZID picked in the query
                    // form.
                    sql.AppendLine(" and XLXSJGBMX_XLBZID = :pST ");
                    entity.Param.Add("pST", CurQueryEntity.FieldByName("ST").Value.Trim());
                }
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
                {
                    sql.AppendLine(" and XLXSJGBMX_DYDJID like :pDYDJ ");
                    entity.Param.Add("pDYDJ", string.Format("%{0}%", CurQueryEntity.FieldByName("DYDJ").Value.Trim()));
                }
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
                {
                    sql.AppendLine(" and XLXSJGBMX_JGBID = :pJGBID ");
                    entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                }
                // A sequence of "0" is treated like an empty one, so no XH filter is applied.
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("XH").Value.Trim()) && !CurQueryEntity.FieldByName("XH").Value.Trim().Equals("0"))
                {
                    sql.AppendLine(" and XLXSJGBMX_XH = :pXH ");
                    entity.Param.Add("pXH", CurQueryEntity.FieldByName("XH").Value.Trim());
                }
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("CKRQ").Value.Trim()))
                {
                    // Null validity bounds are replaced by 1900-01-01 and 2099-12-31, so an
                    // open-ended row counts as valid. A row is kept when CKRQ lies within the
                    // bounds, inclusive. Unlike the other filters, the untrimmed value is bound
                    // here.
                    sql.AppendLine(" and isnull(XLXSJGBMX_YXQS, convert(datetime, '1900-01-01')) <= :pCKRQ");
                    sql.AppendLine(" and isnull(XLXSJGBMX_YXQZ, convert(datetime, '2099-12-31')) >= :pCKRQ");
                    entity.Param.Add("pCKRQ", CurQueryEntity.FieldByName("CKRQ").Value);
                }
                if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("BZ").Value.Trim()))
                {
                    sql.AppendLine(" and XLXSJGBMX_BZ like :pBZ ");
                    entity.Param.Add("pBZ", string.Format("%{0}%", CurQueryEntity.FieldByName("BZ").Value.Trim()));
                }
                // Sorted by table id, then sequence.
                sql.AppendLine("order by XLXSJGBMX_JGBID, XLXSJGBMX_XH");
            }
            return sql.ToString();
        }
        private void InitGridView()
        {
            // Decimal places come from option BJU002 of module 100860001, with 5 used when the
            // option is empty. The value is clamped to 0–8, so 10 becomes 8 and -1 becomes 0.
            int js = string.IsNullOrEmpty(GetOption(100860001, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860001, "BJU002"));
            if (js < 0) js = 0; else if (js > 8) js = 8;
            // Factor columns are added before the fixed price columns. This happens only under the
            // same condition that makes GetSQL select the TZYZ columns: CheckRight passes and a
            // JGBID is chosen.
            if (CheckRight())
            {
                InitEntityByCondition();
                if (!CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
                {
                    // Reads XLXSTZYZ rows with MXBH 'JZJ' that are linked to the chosen table
                    // through XLXSJGBYZ, sorted by XSXH. Each row gives one column named TZYZ_
                    // plus its YZID.
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sql = new SqlBuilder(db);
                    sql.Clear();
                    sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                    sql.Add("  from XLXSTZYZ");
                    sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' ");
                    sql.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID)");
                    sql.Add(" order by XLXSTZYZ_XSXH");
                    sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                    DataSet ds = db.OpenDataSet(sql);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Factors with JJFS 'JJ' get a (元) header and js decimals. Every other
                        // kind gets a (%) header and 2 decimals. Both are 80 wide.
                        if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                            AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + "(元)", js, 80);
                        else
                            AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + "(%)", 2, 80);
                    }
                }
            }
            // These fixed columns are added on every call, whether or not factor columns were
            // added.
            AddColumn("XLXSJGBMX_WSBJ", "无税表价", js, 80);
            AddColumn("XLXSJGBMX_HSBJ", "含税表价", js, 80);
            AddColumn("XLXSJGBMX_BZ", "备注", 150);
            AddColumn("XLXSJGBMX_WHR", "维护人", 72);
            AddColumn("XLXSJGBMX_WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
        }
        /// <summary>
        /// True only when module 100860001 is active and the user's right on it has Open set.
        /// </summary>
        private bool CheckRight()
        {
            UserRight right = OpRightUtils.GetUserRight(tSession.UserId, 100860001);
            return DSActiveModule.IsActiveModule(100860001) && right.Open;
        }
        /// <summary>
        /// Adds a bound column of the given width plus an extension entry with CheckBox edit type.
        /// Like the other overloads, it inserts the extension at index 0, so ColumnsEx ends up in
        /// reverse order of Columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(column);

            gtGridView_Column columnEx = new gtGridView_Column();
            columnEx.DataField = sDataField;
            columnEx.EditType = TEditType.CheckBox;
            ContentGrid.ColumnsEx.Insert(0, columnEx);
        }
        /// <summary>
        /// Text column: plain bound field with hint display on its extension entry.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(column);

            gtGridView_Column columnEx = new gtGridView_Column();
            columnEx.DataField = sDataField;
            columnEx.EditType = TEditType.Text;
            columnEx.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, columnEx);
        }
        /// <summary>
        /// Numeric column: right-aligned, with a Number extension that carries the decimal places.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            column.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(column);

            gtGridView_Column columnEx = new gtGridView_Column();
            columnEx.DataField = sDataField;
            columnEx.EditType = TEditType.Number;
            columnEx.ShowHint = true;
            columnEx.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, columnEx);
        }
        /// <summary>
        /// Date column: width is 125 for DateTime and 72 for any other kind, on both item and
        /// header.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            column.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            ContentGrid.Columns.Add(column);

            gtGridView_Column columnEx = new gtGridView_Column();
            columnEx.DataField = sDataField;
            columnEx.EditType = TEditType.DateTime;
            columnEx.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, columnEx);
        }

        /// <summary>
        /// Typed view of the page master, used to switch buttons on and off.
        /// </summary>
        public MasterSingleGrid Master { get { return (MasterSingleGrid)base.Master; } }
    }
}

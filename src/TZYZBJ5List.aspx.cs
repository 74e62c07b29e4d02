/*
 * Shows one editable grid of adjustment-factor values for a chosen price table (JGBID). Each row
 * is one combination of region, model, standard, voltage grade and section range, with one numeric
 * column per adjustment factor. Page_Load settles the query values, then runs a query that goes
 * InitEntityByCondition, GetSQL and a grid bind. GetSQL first calls InitGridView, which loads the
 * factors, adds their columns and fills dsTJYS1 and the hidden fields txtTJYZList and txtFirstYZID
 * that the rest of the page reads. When a CLYLZDDH value is set, rows come from the XLXSBJYLZDMX
 * lines for that number, merged with any stored values, and copy, edit, delete and view are turned
 * off.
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
using System.Data.SqlClient;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.WorkFlow;
using BraraRia.N_COMPRESS.Utility;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.Extenders;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Grid list page on SingleGridBase; Page_Load hands the grid, entities and target pages to the
    /// base class, which drives the standard query, delete and paging events overridden below.
    /// </summary>
    public class TZYZBJ5List : SingleGridBase
    {
        /// <summary>
        /// Grid whose factor columns are added at run time by InitGridView each time GetSQL builds
        /// the query.
        /// </summary>
        protected BraraRia.N_CONTROL.gtGridView grdContentGrid;
        /// <summary>
        /// Holds the id of the first factor row InitGridView read. It is only overwritten when at
        /// least one factor row exists, so with none it keeps its earlier value.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-joined "id|name(unit)" entries, one per factor. Example: factors F1 with JJFS JJ
        /// and F2 with JJFS MX give "F1|name1(元),F2|name2(X)". TZYZBJAInfo.GetYZIDList turns this
        /// into the id list used in every filter below.
        /// </summary>
        protected HiddenField txtTJYZList;

        public new BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)base.Master; }
        }
        /// <summary>
        /// The page's CurEntity; query text, delete text and bind parameters are all set on it
        /// before the base handlers run.
        /// </summary>
        private PriceFactorByRegionEntity entity = new PriceFactorByRegionEntity();
        /// <summary>
        /// The page's CurQueryEntity; its JGBID and CLYLZDDH fields decide which table is shown and
        /// whether the processing-document branch is used.
        /// </summary>
        private PriceTableQueryModel queryentity = new PriceTableQueryModel();
        /// <summary>
        /// Starts with no tables, so GetSQL must run InitGridView before its loops read Tables[0];
        /// InitGridView replaces it with the factor result.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();

        //暂不用
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // Every overload adds a plain BoundField for display and a matching gtGridView_Column
            // for editing. The extended column goes in at index 0 of ColumnsEx, so later calls sit
            // ahead of earlier ones there, while Columns keeps the order of the calls.
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bfield);


            gtGridView_Column gvfield = new gtGridView_Column();
            gvfield.DataField = sDataField;
            gvfield.EditType = TEditType.CheckBox;
            grdContentGrid.ColumnsEx.Insert(0, gvfield);
        }

        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bfield);


            gtGridView_Column gvfield = new gtGridView_Column();
            gvfield.DataField = sDataField;
            gvfield.EditType = TEditType.Text;
            gvfield.ShowHint = true;    //鼠标悬浮值太长时，用ToolTip显示SQL裁减后的数据
            grdContentGrid.ColumnsEx.Insert(0, gvfield);
        }

        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            // Number columns are right-aligned in the display field; the edit column below rounds
            // to the given decimal places.
            bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(bfield);


            gtGridView_Column gvfield = new gtGridView_Column();
            gvfield.DataField = sDataField;
            gvfield.EditType = TEditType.Number;
            gvfield.ShowHint = true;
            // InitGridView passes 4 for factors priced as MX or DX and 2 for all others.
            gvfield.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, gvfield);
        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            // Full date-time cells get 125 pixels and date-only cells get 72, for both item and
            // header.
            bfield.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            bfield.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            grdContentGrid.Columns.Add(bfield);

            gtGridView_Column gvfield = new gtGridView_Column();
            gvfield.DataField = sDataField;
            gvfield.EditType = TEditType.DateTime;
            gvfield.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, gvfield);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id, title and the detail and query pages the base class opens; the detail
            // page is TZYZBJ5Info.aspx, the same page OpenInfo uses.
            UMID = 100860029;
            UMName = "按销售区域型号标准电压主芯截面范围调报价";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJ5Info.aspx";
            sQueryURLTarget = "TZYZBJ5Query.aspx";
            PageHeight = 600;
            PageWidth = 750;

            // The seven grouping keys plus minYZID, the smallest factor id in the row's group.
            // BeforeDelete, RowDataBound, OpenInfo and GetCLFirstYZ all read these keys, so the
            // names must match the aliases GetSQL selects.
            DataKeyNames = new string[] { "XLXSBJDYZZ5_JGBID", "minYZID", "XLXSBJDYZZ5_XSQYID", "XLXSBJDYZZ5_XLXHID", "XLXSBJDYZZ5_XLBZID",
                "XLXSBJDYZZ5_DYDJID", "XLXSBJDYZZ5_ZXJMSX", "XLXSBJDYZZ5_ZXJMXX" };

            // Every row carries the same queried JGBID (GetSQL selects :pJGBID for it), so the
            // column is kept as a key but hidden.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ5_JGBID").Visible = false;
            if (!IsPostBack)
            {
                // On the first request a JGBID page parameter wins; otherwise the lowest matching
                // table from GetDefaultJGBID is used, which may be "" when none exists.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();

                // The SQDH page parameter fills CLYLZDDH, which switches GetSQL and InitControl
                // into processing-document mode.
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                    CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim();
            }

            //SINGLE GRID PAGE
            InitPage();

            // Queries at once when a JGBID was passed or the module auto-loads. Otherwise new and
            // copy only show an alert, because no table is chosen and the factor columns do not
            // exist yet.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else if (IsDefaultExecute)//查看的页面是否自动加载主表数据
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

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The query text must be on the entity before the base query runs. GetSQL also
            // registers pJGBID and, in document mode, pSQDH and pFirstYZID.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);
            // Binds after the base query so the factor columns InitGridView just added are in the
            // grid when rows arrive.
            entity.GridDataBind(grdContentGrid, tSession);




            // New and copy open the card form only when a table is chosen; with an empty JGBID
            // they stay as alerts.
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

            // Runs after the query so button states follow the CLYLZDDH value in use for this
            // request.
            InitControl();

            //页面参数传递新增
            TPageParams pageParams = new TPageParams();
            // Parameters for the new form; txtTJYZList and txtFirstYZID were already refilled by
            // GetSQL earlier in this call.
            pageParams.AddString("XLXSBJDYZZ5_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());

            // XLXHID is forwarded only when the page received it.
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
            {
                pageParams.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            }

            base.SetNewFormParam(pageParams);
        }


        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Removes every stored row of the selected group whose factor id is in the current
            // list, so all factor cells of one grid row go together. Blank region and standard
            // keys are sent as a single space, the same value GetSQL gives to rows that come only
            // from a processing document.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            entity.EntityTable.DeleteSql = "  delete from XLXSBJDYZZ5 where XLXSBJDYZZ5_JGBID =:XLXSBJDYZZ5_JGBID and XLXSBJDYZZ5_XSQYID=isnull(:XLXSBJDYZZ5_XSQYID,' ') and XLXSBJDYZZ5_XLXHID=:XLXSBJDYZZ5_XLXHID and XLXSBJDYZZ5_XLBZID=isnull(:XLXSBJDYZZ5_XLBZID,' ') " +
                        " and XLXSBJDYZZ5_DYDJID=:XLXSBJDYZZ5_DYDJID and XLXSBJDYZZ5_ZXJMSX=:XLXSBJDYZZ5_ZXJMSX and XLXSBJDYZZ5_ZXJMXX=:XLXSBJDYZZ5_ZXJMXX and " +
                       CMISproDataBase.GetWhereEqual("XLXSBJDYZZ5_YZID", sYZIDList);
            entity.Param.Add("XLXSBJDYZZ5_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ5_XSQYID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_XSQYID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_XSQYID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ5_XLXHID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ5_XLBZID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_XLBZID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_XLBZID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ5_DYDJID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ5_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ5_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// After a successful delete the query is rebuilt and rebound, and the selection is cleared
        /// so the removed row's index is not reused.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;

            return true;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get link parameters; the detail link opens on the group's minYZID
            // together with the factor list and the first factor id.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZ5_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ5_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ5_XSQYID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ5_XSQYID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ5_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ5_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ5_XLBZID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ5_XLBZID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ5_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ5_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ5_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ5_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ5_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ5_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebuilds the query text and clears the selection before the base handler changes the
            // page, so the new page uses the current factor columns and no row stays selected.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }


        private string GetSQL()
        {
            // InitEntityByCondition and InitGridView must run before the id list and dsTJYS1 are
            // read below; InitGridView also resets txtTJYZList.
            InitEntityByCondition();


            //生成调整的原值的列
            InitGridView();

            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            StringBuilder sbsql = new StringBuilder();

            // Outer select: display columns join each id to its name with '|', and the raw key
            // columns are repeated for DataKeyNames.
            sbsql.AppendLine(" select :pJGBID as XLXSBJDYZZ5_JGBID, rtrim(XLXSBJDYZZ5_XSQYID)|| '|' || XSQY_XSQYMC as XSQYID, XLXSBJDYZZ5_XLXHID as XLXHID, rtrim(XLXSBJDYZZ5_XLBZID)|| '|' || XLBZ_XLBZLXMC as XLBZID, ");
            sbsql.AppendLine(" XLXSBJDYZZ5_DYDJID as DYDJID,XLXSBJDYZZ5_ZXJMSX as ZXJMSX, XLXSBJDYZZ5_ZXJMXX as ZXJMXX, ");
            sbsql.AppendLine(" XLXSBJDYZZ5_XSQYID, XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID, ");
            sbsql.AppendLine(" XLXSBJDYZZ5_DYDJID,XLXSBJDYZZ5_ZXJMSX, XLXSBJDYZZ5_ZXJMXX ");
            sbsql.AppendLine(" ,minYZID");
            // One output column TZYZ_<id> per factor row, in the order InitGridView read them.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                //每个调价元子列名称格式为：TZYZ_元件编码
                sbsql.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sbsql.AppendLine(" from ");
            sbsql.AppendLine(" ( ");
            // Inner query pivots stored rows into one row per group. Example: a group with (F1,
            // 1.5) and (F2, 3) gives minYZID F1, TZYZ_F1 1.5 and TZYZ_F2 3, and a factor with no
            // stored row shows 0.
            sbsql.AppendLine(" select  XLXSBJDYZZ5_XSQYID, XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID,XLXSBJDYZZ5_DYDJID,XLXSBJDYZZ5_ZXJMSX, XLXSBJDYZZ5_ZXJMXX,min(XLXSBJDYZZ5_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                //按调价原子列进行取值
                sbsql.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ5_YZID WHEN '{0}' THEN XLXSBJDYZZ5_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            #region  如果选择了处理依据单，则优先取处理依据单中的型号|标志|电压等级...否则取原调价表中的数据

            // Document branch: the union takes stored rows of this table that match a document
            // line by model, standard and voltage grade, where a blank stored standard matches
            // any. It adds document lines with no stored row at all.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                sbsql.AppendLine("  from (  ");

                sbsql.AppendLine("  select :pJGBID as  XLXSBJDYZZ5_JGBID,XLXSBJDYZZ5_XSQYID, XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID,XLXSBJDYZZ5_DYDJID,XLXSBJDYZZ5_ZXJMSX, XLXSBJDYZZ5_ZXJMXX, ");
                sbsql.AppendLine("  XLXSBJDYZZ5_YZID,XLXSBJDYZZ5_YZZ from XLXSBJDYZZ5 where  XLXSBJDYZZ5_JGBID = :pJGBID  ");
                sbsql.AppendLine("  and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ5_XLXHID and XLXSBJYLZDMX_XLBZID = case when isnull(XLXSBJDYZZ5_XLBZID,' ') = ' ' then XLXSBJYLZDMX_XLBZID else XLXSBJDYZZ5_XLBZID end  ");
                sbsql.AppendLine("  and XLXSBJYLZDMX_DYDJID = XLXSBJDYZZ5_DYDJID)  ");

                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sbsql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ5_YZID", sYZIDList));
                }
                sbsql.AppendLine("  union  ");

                // Lines with no stored match get a blank region, 0 for both section limits, the
                // first factor id and a value of 0, so they still show as one grid row.
                sbsql.AppendLine("  select :pJGBID as  XLXSBJDYZZ5_JGBID, ' ' as XLXSBJDYZZ5_XSQYID,XLXSBJYLZDMX_XLXHID as XLXSBJDYZZ5_XLXHID,XLXSBJYLZDMX_XLBZID as XLXSBJDYZZ5_XLBZID, ");
                sbsql.AppendLine("  XLXSBJYLZDMX_DYDJID as XLXSBJDYZZ5_DYDJID,0 as XLXSBJDYZZ5_ZXJMSX,0 as XLXSBJDYZZ5_ZXJMXX, ");
                sbsql.AppendLine("  case when isnull(XLXSBJDYZZ5_YZID,' ') = ' ' then  :pFirstYZID else  XLXSBJDYZZ5_YZID end as XLXSBJDYZZ5_YZID,isnull(XLXSBJDYZZ5_YZZ,0) as XLXSBJDYZZ5_YZZ  ");
                sbsql.AppendLine("   from XLXSBJYLZDMX   ");
                sbsql.AppendLine("   left join XLXSBJDYZZ5   ");
                sbsql.AppendLine("   on  XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ5_XLXHID and XLXSBJYLZDMX_XLBZID = case when isnull(XLXSBJDYZZ5_XLBZID,' ') = ' ' then XLXSBJYLZDMX_XLBZID else XLXSBJDYZZ5_XLBZID end  ");
                sbsql.AppendLine("   and XLXSBJYLZDMX_DYDJID = XLXSBJDYZZ5_DYDJID and XLXSBJDYZZ5_JGBID = :pJGBID   ");
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sbsql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ5_YZID", sYZIDList));
                }
                // The left join also checks JGBID and the factor list, so only lines with no
                // stored row for this table and these factors survive the isnull filter.
                sbsql.AppendLine("  where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJDYZZ5_YZID,' ') = ' '  ");

                sbsql.AppendLine("  ) YZZ5 ");

                // Parameters used only by the document branch; txtFirstYZID was set by
                // InitGridView above.
                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
            }
            else
                sbsql.AppendLine(" from XLXSBJDYZZ5 ");
            #endregion

            // With no table chosen the query still runs and builds its columns but returns no
            // rows.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sbsql.AppendLine(" where 1<>1 ");
            }
            else
            {
                sbsql.AppendLine(" where XLXSBJDYZZ5_JGBID = :pJGBID ");
            }
            // This factor filter applies to both sources, so groups are built only from the
            // factors listed in txtTJYZList.
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sbsql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ5_YZID", sYZIDList));
            }
            // Grouping by the six key columns makes one grid row per combination, matching the
            // keys BeforeDelete and OpenInfo use.
            sbsql.AppendLine(" group by XLXSBJDYZZ5_XSQYID, XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID,XLXSBJDYZZ5_DYDJID,XLXSBJDYZZ5_ZXJMSX, XLXSBJDYZZ5_ZXJMXX ");
            sbsql.AppendLine(" ) a ");
            // Left joins keep rows whose region or standard has no name record; the display
            // columns then lose the name part.
            sbsql.AppendLine(" left join XSQY on XSQY_XSQYID=XLXSBJDYZZ5_XSQYID ");
            sbsql.AppendLine(" left join XLBZ on XLBZ_XLBZID=XLXSBJDYZZ5_XLBZID ");
            sbsql.AppendLine(" where 1=1 ");
            sbsql.AppendLine(" order by XLXSBJDYZZ5_XSQYID, XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID,XLXSBJDYZZ5_DYDJID,XLXSBJDYZZ5_ZXJMSX, XLXSBJDYZZ5_ZXJMXX ");

            // Added last but used both in the outer select and in the document branch, so it has
            // to be present on every path.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sbsql.ToString();
        }

        //按调价原子列，调整调价原子内容
        private void InitGridView()
        {
            // Reads the factors of the current table where MXBH is 'BJD' and TJYS is '5', limited
            // to a TJYZID page parameter when one is given.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder bondsql = new SqlBuilder(db);
            bondsql.Clear();
            bondsql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            bondsql.Add("  from XLXSTZYZ");
            bondsql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='5' ");
            bondsql.Add(" and XLXSTZYZ_JGBID = :pJGBID");

            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                bondsql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }

            // Ordered by id then XSXH, so the column order, txtTJYZList and txtFirstYZID all
            // follow the ids.
            bondsql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            bondsql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            DataSet ds = db.OpenDataSet(bondsql);
            // Kept so GetSQL can emit one pivot column per factor in this same order.
            dsTJYS1 = ds;

            // Cleared before rebuilding so factors from an earlier request or table do not carry
            // over.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string sUnit = "";
                int iDigit = 2;
                // JJ gives the unit (元) with 2 decimals, MX or DX give (X) with 4, and any other
                // value gives (%) with 2.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sUnit = "(元)";
                    iDigit = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sUnit = "(X)";
                    iDigit = 4;
                }
                else
                {
                    sUnit = "(%)";
                    iDigit = 2;
                }
                // The grid header drops the "(X)" marker, but the txtTJYZList entry below keeps
                // it.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit.Replace("(X)", ""), iDigit, 80);
                txtTJYZList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit + ",";
            }
            // Removes the comma left after the last entry; with no factors the list stays "".
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
        }

        //直接进入该页面时，显示默认调价表中数据
        private string GetDefaultJGBID()
        {
            // Picks the lowest JGBID among tables with MXBH 'BJD' and TJYS '5', or "" when there
            // are none.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='5' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }
        //选择处理依据单情况下，进行功能项控制
        private void InitControl()
        {
            // In document mode the copy, view, edit and delete rights are turned off on the first
            // request, and the buttons are disabled on every call. Otherwise the buttons are
            // turned back on, because the same page instance can switch modes between queries.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                if (!IsPostBack)
                {
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }
                Master.StandardCopyButton.Enabled = false;
                Master.StandardEditButton.Enabled = false;
                Master.StandardDeleteButton.Enabled = false;
                Master.StandardViewButton.Enabled = false;
            }
            else
            {
                Master.StandardCopyButton.Enabled = true;
                Master.StandardEditButton.Enabled = true;
                Master.StandardDeleteButton.Enabled = true;
                Master.StandardViewButton.Enabled = true;
            }
        }

         //获取型号|标志|电压等级，第一个调价原子的值
        private string GetCLFirstYZ()
        {
            // Needs a selected row. It looks up a stored factor id for the row's model, standard
            // and voltage grade in this table within the current factor list, ignoring region and
            // section range. It returns the first id found, or "" when there is none.
            string sJGBID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_JGBID"].ToString().Trim();
            string sXLXHID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XLXHID"].ToString().Trim();
            string sXLBZID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XLBZID"].ToString().Trim();
            string sDYDJID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_DYDJID"].ToString().Trim();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            string sSql = "select XLXSBJDYZZ5_YZID from XLXSBJDYZZ5 where XLXSBJDYZZ5_XLXHID = :pXLXHID and XLXSBJDYZZ5_XLBZID = :pXLBZID and XLXSBJDYZZ5_DYDJID = :pDYDJID  and XLXSBJDYZZ5_JGBID = :pJGBID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ5_YZID", sYZIDList);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder DataSQL = new SqlBuilder(db);
            DataSQL.Add(sSql);
            DataSQL.ParamByName("pXLXHID").Value = sXLXHID;
            DataSQL.ParamByName("pXLBZID").Value = sXLBZID;
            DataSQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(DataSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        //打开详细表单
        private void OpenInfo(TPageCallAction tpCallAction, string sCLYLZDSQ)
        {
            // Opens the detail page for the selected row on the group's minYZID. The keys, factor
            // list, first factor id and the CLYLZDSQ flag go with it.
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "TZYZBJ5Info.aspx";
            pageParams.AddString("XLXSBJDYZZ5_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_JGBID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_XSQYID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XSQYID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XLXHID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_XLBZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XLBZID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_DYDJID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_ZXJMSX"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_YZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());

            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            pageParams.AddString("CLYLZDSQ", sCLYLZDSQ);
            pageParams.CallAction = tpCallAction;
            base.OpenDialog(pageParams);

        }

        //打开详细表单
        private void OpenInfo(TPageCallAction tpCallAction, string sCLYLZDSQ, string sYZID)
        {
            // Same as the overload above, but the factor id is given by the caller rather than
            // taken from minYZID.
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "TZYZBJ5Info.aspx";
            pageParams.AddString("XLXSBJDYZZ5_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_JGBID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_XSQYID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XSQYID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XLXHID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_XLBZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_XLBZID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_DYDJID"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_ZXJMSX"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim());
            pageParams.AddString("XLXSBJDYZZ5_YZID", sYZID);
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            pageParams.AddString("CLYLZDSQ", sCLYLZDSQ);
            pageParams.CallAction = tpCallAction;
            base.OpenDialog(pageParams);

        }

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // In document mode, a row with a stored value opens in dialog mode on that factor with
            // flag "N", and a row without one opens in add mode with flag "Y". Without a document,
            // the row always opens in dialog mode on its minYZID.
            InitEntityByCondition();

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                string sCLFirstYZ = GetCLFirstYZ();
                if (!sCLFirstYZ.Equals(""))
                    OpenInfo(TPageCallAction.Dialog, "N", sCLFirstYZ);
                else
                    OpenInfo(TPageCallAction.Add, "Y");
            }
            else
                OpenInfo(TPageCallAction.Dialog, "N");
        }
    }
}

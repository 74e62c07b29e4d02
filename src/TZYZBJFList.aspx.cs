/*
 * Lists the XLXSBJDYZZF price factor rows of one adjustment table (JGBID), one row per voltage
 * level, core structure, conductor material and quantity range, with one column per factor. The
 * table id comes from a JGBID page parameter or from the first matching XLXSJGB row. Each query
 * runs InitEntityByCondition and then GetSQL. GetSQL calls InitGridView, which reads the table's
 * factors from XLXSTZYZ, adds a numeric grid column for each and records them in hidden fields. It
 * then pivots XLXSBJDYZZF so each factor's value lands in a TZYZ_<id> column. Row keys and the
 * factor list go to TZYZBJFInfo.aspx as link and new-form parameters. btnSCSC deletes every row
 * matching the current filters.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJFList : SingleGridBase
    {
        /// <summary>
        /// Grid entity; GetSQL writes its query SQL and adds its named parameters to entity.Param.
        /// </summary>
        private VoltageFactorPriceEntity entity = new VoltageFactorPriceEntity();
        /// <summary>
        /// Holds the filters JGBID, DYDJID, XXJGID and the four quantity bounds that GetSQL and
        /// btnSCSC read.
        /// </summary>
        private TZYZBJF_M queryentity = new TZYZBJF_M();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860089;
            UMName = "按导体材料电压芯线结构报价数量区间/报价数量";
            CurMaster = this.Master;
            this.ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJFInfo.aspx";
            sQueryURLTarget = "TZYZBJFQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;
            // Composite row key read by name in BeforeDelete and moduleGV_RowDataBound. Each name
            // must be a column of GetSQL's outer select. minYZID is the smallest factor id within
            // the grouped row.
            this.DataKeyNames = new string[] {"XLXSBJDYZZF_JGBID",
            "minYZID","XLXSBJDYZZF_DYDJID","XLXSBJDYZZF_XXJGID","XLXSBJDYZZF_DTCLID"
            ,"XLXSBJDYZZF_BJSLSX","XLXSBJDYZZF_BJSLXX"};

            //列表JGBID隐藏
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZF_JGBID").Visible = false;

            //初始化
            if (!IsPostBack)
            {
                // The table id must be on the query entity before InitPage. A JGBID page parameter
                // wins. Otherwise the first table with MXBH 'BJD' and TJYS 'F' is used, or "" if
                // there is none.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }

            // Runs between the two first-load blocks, so the query entity already carries JGBID
            // when InitPage runs.
            InitPage();

            // An automatic query runs on first load only when a JGBID parameter was given or
            // IsDefaultExecute is set. Otherwise New and Copy show an alert instead of opening the
            // card form.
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
        /// Order matters: the filters are loaded and the pivot SQL is built, which also adds the
        /// factor columns, before the base query and the bind.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);

            // New and Copy open the card form only once a table id is set; otherwise they just
            // alert.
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

            // Gives the card form opened by New or Copy the table id, the factor list and the
            // first factor id collected by InitGridView.
            TPageParams _NewFormParam = new TPageParams();
            _NewFormParam.AddString("XLXSBJDYZZF_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            _NewFormParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            _NewFormParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(_NewFormParam);

        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Key values of the selected row go to entity.Param for the base delete.
            entity.Param.Add("XLXSBJDYZZF_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZF_JGBID"].ToString().Trim());  //删除时，明细设值
            // A blank voltage level id is passed as a single space, not as an empty string.
            entity.Param.Add("XLXSBJDYZZF_DYDJID", grdContentGrid.SelectedDataKey["XLXSBJDYZZF_DYDJID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZF_DYDJID"].ToString().Trim());//删除时，明细设值
            entity.Param.Add("XLXSBJDYZZF_XXJGID", grdContentGrid.SelectedDataKey["XLXSBJDYZZF_XXJGID"].ToString().Trim());  //删除时，明细设值
            entity.Param.Add("XLXSBJDYZZF_DTCLID", grdContentGrid.SelectedDataKey["XLXSBJDYZZF_DTCLID"].ToString().Trim());  //删除时，明细设值
            entity.Param.Add("XLXSBJDYZZF_BJSLSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZF_BJSLSX"].ToString().Trim());  //删除时，明细设值
            entity.Param.Add("XLXSBJDYZZF_BJSLXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZF_BJSLXX"].ToString().Trim());  //删除时，明细设值
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// After a successful base delete, rebuilds the SQL, rebinds and clears the selection. If
        /// the base reports failure, it returns false with no refresh.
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
            // Only data rows get link parameters; the base handler runs for every row type.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZF_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZF_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZF_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZF_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZF_XXJGID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZF_XXJGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZF_DTCLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZF_DTCLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZF_BJSLSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZF_BJSLSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZF_BJSLXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZF_BJSLXX"].ToString().Trim());
                // The grouped row's minYZID is sent as XLXSBJDYZZF_YZID.
                LinkPageParam.AddString("XLXSBJDYZZF_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilds the SQL and factor columns for the current filters, and clears the selection,
        /// before the base paging handler runs.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// True only when the module id, converted from the string, is active and the current user
        /// has the Open right on it.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            //检查是否含有指定的模块，并且用户有权限！
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight oUserRight = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && oUserRight.Open;
        }

        /// <summary>
        /// Returns the lowest-ordered table id with MXBH 'BJD' and TJYS 'F', or "" when no such
        /// table exists.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='F' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // First column of the first row; the query orders rows by table id.
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((Page)this).Master; }
        }

        /// <summary>
        /// Factor rows from the last InitGridView call. GetSQL reads Tables[0], so InitGridView
        /// must fill this first; the empty DataSet starts with no tables.
        /// </summary>
        DataSet dsTJYS1 = new DataSet();
        private string GetSQL()
        {
            // InitGridView must run before the loops below, because it fills dsTJYS1.
            InitEntityByCondition();
            InitGridView();
            StringBuilder sb = new StringBuilder();
            // The table id is selected from the parameter because the inner grouping drops it, and
            // the grid key needs it. Material shows as "id|name" when a name exists, otherwise as
            // the bare id.
            sb.AppendLine(" select :pJGBID as XLXSBJDYZZF_JGBID, XLXSBJDYZZF_DYDJID as DYDJID,  ");
            sb.AppendLine(" XLXSBJDYZZF_XXJGID as XXJGID,case when isnull(XLDTCLB_WLMC,' ')=' ' then  XLXSBJDYZZF_DTCLID else rtrim(XLXSBJDYZZF_DTCLID)||'|'|| XLDTCLB_WLMC end as DTCLID, XLXSBJDYZZF_BJSLSX as BJSLSX, XLXSBJDYZZF_BJSLXX as BJSLXX, ");
            sb.AppendLine(" XLXSBJDYZZF_DYDJID, ");
            sb.AppendLine(" XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID, XLXSBJDYZZF_BJSLSX,  XLXSBJDYZZF_BJSLXX");
            sb.AppendLine(" ,minYZID");
            // One TZYZ_<factor id> column per factor row, matching the aliases produced by the
            // inner query.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sb.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            // Groups to one row per voltage level, core structure, material and quantity range.
            sb.AppendLine(" select  XLXSBJDYZZF_DYDJID, XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID, XLXSBJDYZZF_BJSLXX, XLXSBJDYZZF_BJSLSX, min(XLXSBJDYZZF_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivots values by factor. Example: with factors A and B, a group holding A=1.5
                // and B=2 yields TZYZ_A 1.5 and TZYZ_B 2, and a factor with no row in the group
                // yields 0.
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZF_YZID WHEN '{0}' THEN XLXSBJDYZZF_YZZ ELSE 0 END) as TZYZ_{0}",
                    dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sb.AppendLine(" from XLXSBJDYZZF ");
            // With no table id, 1<>1 returns no rows, while the columns still build.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where XLXSBJDYZZF_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sb.AppendLine(" and XLXSBJDYZZF_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XXJGID").Value.Trim()))
            {
                // Core structure matches as a substring: "%" + value + "%".
                sb.AppendLine(" and XLXSBJDYZZF_XXJGID like :pXXJGID ");
                entity.Param.Add("pXXJGID", "%"+ CurQueryEntity.FieldByName("XXJGID").Value.Trim()+"%");
            }
            // BJSLSDY and BJSLSXY bound BJSLXX from below and above; BJSLZDY and BJSLZXY do the
            // same for BJSLSX. "0" or empty means no bound. Example: BJSLSDY "100" with BJSLSXY
            // "0" adds only BJSLXX >= 100.
            if (CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZF_BJSLXX >= :pBJSLSDY ");
                entity.Param.Add("pBJSLSDY", CurQueryEntity.FieldByName("BJSLSDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZF_BJSLXX <= :pBJSLSXY ");
                entity.Param.Add("pBJSLSXY", CurQueryEntity.FieldByName("BJSLSXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZF_BJSLSX >= :pBJSLZDY ");
                entity.Param.Add("pBJSLZDY", CurQueryEntity.FieldByName("BJSLZDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZF_BJSLSX <= :pBJSLZXY ");
                entity.Param.Add("pBJSLZXY", CurQueryEntity.FieldByName("BJSLZXY").Value.Trim());
            }
            sb.AppendLine(" group by  XLXSBJDYZZF_DYDJID, XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID,XLXSBJDYZZF_BJSLXX, XLXSBJDYZZF_BJSLSX ");
            sb.AppendLine(" ) a ");
            // A left join, so rows whose material has no XLDTCLB entry with WLID ' ' are kept and
            // show the bare id.
            sb.AppendLine(" left join (SELECT DISTINCT XLDTCLB_DTCLID,XLDTCLB_WLMC FROM XLDTCLB WHERE XLDTCLB_WLID =' ') DTCLB ON XLDTCLB_DTCLID=XLXSBJDYZZF_DTCLID ");
            sb.AppendLine(" where 1=1 ");
            sb.AppendLine(" order by XLXSBJDYZZF_DTCLID,XLXSBJDYZZF_DYDJID,XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_BJSLXX, XLXSBJDYZZF_BJSLSX  ");
            // Added in every case, even when JGBID is empty, because the outer select always
            // references :pJGBID.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sb.ToString();
        }

        /// <summary>
        /// 根据条件参数，初始化GridView
        /// </summary>
        void InitGridView()
        {
            // Reads the factors defined for the current table. A TJYZID page parameter narrows
            // this to that one factor.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='F' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and XLXSTZYZ_YZID = :pYZID ");
                sql.ParamByName("pYZID").Value = PageParam.GetRTrimString("TJYZID").Trim();
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(sql);
            dsTJYS1 = ds;
            // The list is rebuilt from scratch. txtFirstYZID is set only when at least one factor
            // exists, so otherwise it keeps its previous value.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sJJFS = "";
                int iNumberDecimalPlace = 2;
                // JJ shows "(元)" with 2 decimals. MX or DX shows "(X)" with 4 decimals. Any other
                // code shows "(%)" with 2 decimals.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sJJFS = "(元)";
                    iNumberDecimalPlace = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") ||
                    ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sJJFS = "(X)";
                    iNumberDecimalPlace = 4;
                }
                else
                {
                    sJJFS = "(%)";
                    iNumberDecimalPlace = 2;
                }
                // The header drops "(X)" but keeps the other suffixes. Example: factor F1 named Cu
                // with MX gives the header "Cu", the list entry "F1|Cu(X)" and 4 decimals.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJFS.Replace("(X)", ""), iNumberDecimalPlace, 80);
                txtTJYZList.Value += "" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJFS + ",";
            }
            // Final form is "id|name(suffix),id|name(suffix)" with no trailing comma; btnSCSC
            // treats an empty value as "no query yet".
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
        }


        /// <summary>
        /// Each AddColumn overload adds a BoundField and a gtGridView_Column for the same field,
        /// inserted at the front of ColumnsEx. This one sets the CheckBox edit type.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {

            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(column);

            //类型是关键
            BraraRia.N_CONTROL.gtGridView_Column gtGV = new BraraRia.N_CONTROL.gtGridView_Column();
            gtGV.DataField = sDataField;
            gtGV.EditType = TEditType.CheckBox;
            this.grdContentGrid.ColumnsEx.Insert(0, gtGV);
        }

        /// <summary>
        /// Read-only text column that shows a hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(column);

            //类型是关键
            BraraRia.N_CONTROL.gtGridView_Column gtGV = new BraraRia.N_CONTROL.gtGridView_Column();
            gtGV.DataField = sDataField;
            gtGV.EditType = TEditType.ReadOnly;
            gtGV.ShowHint = true;      //注意，只读文本模式，显示有提示信息
            this.grdContentGrid.ColumnsEx.Insert(0, gtGV);
        }

        /// <summary>
        /// Right-aligned number column with the given decimal places; InitGridView uses this
        /// overload.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            column.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
            grdContentGrid.Columns.Add(column);

            //类型是关键
            BraraRia.N_CONTROL.gtGridView_Column gtGV = new BraraRia.N_CONTROL.gtGridView_Column();
            gtGV.DataField = sDataField;
            gtGV.EditType = TEditType.Number;
            gtGV.ShowHint = true;
            gtGV.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, gtGV);
        }

        /// <summary>
        /// Width is 125 for the DateTime kind and 72 for any other kind.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {

            BoundField column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            column.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            grdContentGrid.Columns.Add(column);

            //类型是关键
            BraraRia.N_CONTROL.gtGridView_Column gtGV = new BraraRia.N_CONTROL.gtGridView_Column();
            gtGV.DataField = sDataField;
            gtGV.EditType = TEditType.DateTime;
            gtGV.DateTimeEditKins = DateTimeKind;
            this.grdContentGrid.ColumnsEx.Insert(0, gtGV);
        }

        /// <summary>
        /// Deletes every row matching the current filters after a yes/no confirm.
        /// </summary>
        protected void btnSCSC_Click(object sender, EventArgs e)
        {
            string sIsQD = "将删除所有当前查询结果记录，是否继续？";

            Confirm.Register("IsQD", sIsQD);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // With no answer yet it asks. "N" clears and stops. Any other answer, "Y" included,
            // clears and proceeds.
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
                // An empty factor list means no query has loaded a table's factors in this page.
                if (txtTJYZList.Value.Trim().Equals(""))
                {
                    ShowMessage("请先查询调价表！");
                    return;
                }
                InitEntityByCondition();
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add("delete from XLXSBJDYZZF");
                // Uses the same filter conditions as GetSQL's inner query, so it removes every
                // stored row behind the groups currently listed.
                sql.Add(" where 1=1 and  XLXSBJDYZZF_JGBID = :pJGBID  ");
                sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                {
                    sql.Add(" and XLXSBJDYZZF_DYDJID = :pDYDJID ");
                    sql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                }
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XXJGID").Value.Trim()))
                {
                    sql.Add(" and XLXSBJDYZZF_XXJGID like :pXXJGID ");
                    sql.ParamByName("pXXJGID").Value = "%" + CurQueryEntity.FieldByName("XXJGID").Value.Trim() + "%";
                }
                if (CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSBJDYZZF_BJSLXX  >= :pBJSLSDY ");
                    sql.ParamByName("pBJSLSDY").Value = CurQueryEntity.FieldByName("BJSLSDY").Value.Trim();
                }
                if (CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSBJDYZZF_BJSLXX  <= :pBJSLSXY ");
                    sql.ParamByName("pBJSLSXY").Value = CurQueryEntity.FieldByName("BJSLSXY").Value.Trim();
                }
                if (CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSBJDYZZF_BJSLSX  >= :pBJSLZDY ");
                    sql.ParamByName("pBJSLZDY").Value = CurQueryEntity.FieldByName("BJSLZDY").Value.Trim();
                }
                if (CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSBJDYZZF_BJSLSX  <= :pBJSLZXY ");
                    sql.ParamByName("pBJSLZXY").Value = CurQueryEntity.FieldByName("BJSLZXY").Value.Trim();
                }
                db.ExecSQL(sql);
                // Reuses the paging handler to rebuild the SQL and clear the selection after the
                // delete.
                moduleGV_PageIndexChanging(null, null);
            }
        }
    }
}

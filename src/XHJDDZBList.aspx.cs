/*
 * Lists the rows of the XLXSJGBXHDZB table in a grid, filtered on the JGBXLXHID and BJDXLXHID
 * columns either by exact match or by a contains match, and sorted by a PXFS code. The grid can
 * also be refreshed, cleared and copied from here. Every query path (first load, standard query,
 * paging, refresh and after delete) calls InitEntityByCondition and then GetSql before binding,
 * because GetSql rebuilds both the SQL text and its parameters from CurQueryEntity. When the page
 * gets an XLXHID parameter, the list opens filtered to it, and a copy button clones the checked
 * rows onto that XLXHID. Before copying, each row is checked for an exact duplicate and for an
 * overlapping ZXJMXX–ZXJMSX range. Copy and both delete buttons use a two-postback Confirm
 * pattern: the first click asks the question, and the click that carries the answer does the work
 * and then refreshes the grid.
 */
using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Debug;
using BraraRia.N_PUBLIC.JSON;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线材报价功能-报价单型号加点对照表
    /// </summary>
    public class XHJDDZBList : SingleGridBase
    {
        #region 控件

        protected Table CustomButton;
        protected gtToolButton btnDR;
        protected gtToolButton btnDXKCB;
        protected gtToolButton btnFZZXH;
        protected gtToolButton btnSCSC;
        protected gtToolButton btnSCSY;
        protected gtButton btnRefresh;
        protected gtGridView grdXLXSJGBXHDZB;

        #endregion
        #region 成员变量

        /// <summary>
        /// Table entity bound to the grid; GetSql and Master_BeforeDeleteAction add their values to
        /// its Param collection before the base class runs the query or the delete.
        /// </summary>
        CableModelPriceMapping entity  = new CableModelPriceMapping();
        /// <summary>
        /// Holds the query fields read by GetSql and SCSC: JGBXLXHID, BJDXLXHID, the match flags
        /// JGBXHJQPP and BJDXHJQPP, and the sort code PXFS.
        /// </summary>
        ModelMatchQueryEntity qryEntity = new ModelMatchQueryEntity();

        #endregion
        #region 属性
        /// <summary>
        /// Direct cast, so a master page that is not a MasterSingleGrid throws InvalidCastException
        /// on first access.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {

            // These base-class settings are assigned on every request, postbacks included, and all
            // of them are set before InitPage and InitControls run further down.
            UMID        = 100860038;
            UMName      = "报价单型号加点对照表";
            CurMaster   = Master;        //最好Master可以和当前页面的名称一致,这样可以不用设置这项.
            ModuleGV    = grdXLXSJGBXHDZB;//设置主体模块对应的Grid控件
            CurEntity   = entity;      //设置主体模块对应的实体类
            CurQueryEntity = qryEntity;//设置查询条件对应的实体类


            sURLTarget  = "XHJDDZBInfo.aspx";
            sQueryURLTarget = "XHJDDZBQuery.aspx";
            PageHeight  = 600;          //新开窗口的长度   
            PageWidth   = 750;          //新开窗口的宽度  

            CanDeleteCheckedRows = true;  //允许批量删除

            // These seven columns are kept as data keys for every grid row. Row binding, delete
            // and copy all read exactly these seven, and the copy routine's duplicate check
            // compares on the same seven, so together they act as the row's identity.
            DataKeyNames = new string[] { "XLXSJGBXHDZB_JGBXLXHID", "XLXSJGBXHDZB_BJDXLXHID" ,
                "XLXSJGBXHDZB_DYDJID", "XLXSJGBXHDZB_DZHDYDJID","XLXSJGBXHDZB_XXJGID",
                "XLXSJGBXHDZB_ZXJMXX", "XLXSJGBXHDZB_ZXJMSX"};


            // Defaults apply only on first load, so a query posted back later keeps the user's
            // choices. PXFS "0" sorts by JGBXLXHID ascending, and "True" in both flags makes
            // GetSql use equality rather than LIKE.
            if (!IsPostBack)
            {
                CurQueryEntity.FieldByName("PXFS").Value = "0";
                CurQueryEntity.FieldByName("JGBXHJQPP").Value = "True";
                CurQueryEntity.FieldByName("BJDXHJQPP").Value = "True";

                // With an XLXHID page parameter, the BJDXLXHID filter is pre-filled so the first
                // query shows only rows for that id, using an exact match because of the default
                // flag above.
                if ( !string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
                {
                    CurQueryEntity.FieldByName("BJDXLXHID").Value = PageParam.GetRTrimString("XLXHID");
                } 
            }
             
 
            InitPage();

            InitControls();

            if (!IsPostBack)
            {

                // The first load queries at once, passing null sender and args; later loads rely
                // on the postback events.
                Master_OnStandardQuery(null, null);
            }
        }
 
        /// <summary>
        /// The SQL and its parameters are rebuilt from the current conditions before the base query
        /// runs; the grid is then bound from the entity.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSql();

            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind (this.grdXLXSJGBXHDZB, tSession);
        }

        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // SQL is rebuilt here as well, because paging re-runs the query and the text must
            // carry the current filters and parameters.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);

            // Clearing the selection means a row index chosen on the previous page does not point
            // at a different record on the new one.
            grdXLXSJGBXHDZB.SelectedIndex = -1;
        }


        /// <summary>
        /// For data rows only, the seven key values of the bound row are added to LinkPageParam
        /// before the base handler runs. Header and footer rows have no DataKeys entry and are
        /// skipped.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBXHDZB_JGBXLXHID", grdXLXSJGBXHDZB.DataKeys[e.Row.RowIndex]["XLXSJGBXHDZB_JGBXLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBXHDZB_BJDXLXHID", grdXLXSJGBXHDZB.DataKeys[e.Row.RowIndex]["XLXSJGBXHDZB_BJDXLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBXHDZB_DYDJID", grdXLXSJGBXHDZB.DataKeys[e.Row.RowIndex]["XLXSJGBXHDZB_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBXHDZB_DZHDYDJID", grdXLXSJGBXHDZB.DataKeys[e.Row.RowIndex]["XLXSJGBXHDZB_DZHDYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBXHDZB_XXJGID", grdXLXSJGBXHDZB.DataKeys[e.Row.RowIndex]["XLXSJGBXHDZB_XXJGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBXHDZB_ZXJMXX", grdXLXSJGBXHDZB.DataKeys[e.Row.RowIndex]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBXHDZB_ZXJMSX", grdXLXSJGBXHDZB.DataKeys[e.Row.RowIndex]["XLXSJGBXHDZB_ZXJMSX"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        #region 删除数据行

        /// <summary>
        /// Requires a selected grid row: DataKeys is indexed by SelectedIndex, and a value of -1
        /// throws. The seven keys of that row go into entity.Param for the base delete.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            entity.Param.Add("XLXSJGBXHDZB_JGBXLXHID", this.grdXLXSJGBXHDZB.DataKeys[this.grdXLXSJGBXHDZB.SelectedIndex]["XLXSJGBXHDZB_JGBXLXHID"].ToString().Trim());
            entity.Param.Add("XLXSJGBXHDZB_BJDXLXHID", this.grdXLXSJGBXHDZB.DataKeys[this.grdXLXSJGBXHDZB.SelectedIndex]["XLXSJGBXHDZB_BJDXLXHID"].ToString().Trim());
            string sDYDJID = this.grdXLXSJGBXHDZB.DataKeys[this.grdXLXSJGBXHDZB.SelectedIndex]["XLXSJGBXHDZB_DYDJID"].ToString().Trim();
            string sDZHDYDJID = this.grdXLXSJGBXHDZB.DataKeys[this.grdXLXSJGBXHDZB.SelectedIndex]["XLXSJGBXHDZB_DZHDYDJID"].ToString().Trim();
            string sXXJGID = this.grdXLXSJGBXHDZB.DataKeys[this.grdXLXSJGBXHDZB.SelectedIndex]["XLXSJGBXHDZB_XXJGID"].ToString().Trim();
            // Trimmed blank IDs are turned back into a single space. The copy routine applies the
            // same substitution to DYDJID, DZHDYDJID and XXJGID before using them as query values.
            if (sDYDJID.Trim().Equals(""))
            {
                sDYDJID = " ";
            }
            if (sDZHDYDJID.Trim().Equals(""))
            {
                sDZHDYDJID = " ";
            }
            if (sXXJGID.Trim().Equals(""))
            {
                sXXJGID = " "; 
            }

            entity.Param.Add("XLXSJGBXHDZB_DYDJID", sDYDJID);
            entity.Param.Add("XLXSJGBXHDZB_DZHDYDJID", sDZHDYDJID);
            entity.Param.Add("XLXSJGBXHDZB_XXJGID", sXXJGID);
            entity.Param.Add("XLXSJGBXHDZB_ZXJMXX", this.grdXLXSJGBXHDZB.DataKeys[this.grdXLXSJGBXHDZB.SelectedIndex]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim());
            entity.Param.Add("XLXSJGBXHDZB_ZXJMSX", this.grdXLXSJGBXHDZB.DataKeys[this.grdXLXSJGBXHDZB.SelectedIndex]["XLXSJGBXHDZB_ZXJMSX"].ToString().Trim());
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// Adds nothing to the base behaviour; this is the override point for work inside the
        /// delete's database call.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// If the base step reports failure, false is returned at once and the grid is not
        /// reloaded. On success the grid is re-queried with the current filters, rebound and its
        /// selection cleared.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            bool bOk = base.Master_AfterDeleteAction(sender, e);
            if (!bOk)
            {
                return false;
            }

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(this.grdXLXSJGBXHDZB, tSession);

            this.grdXLXSJGBXHDZB.SelectedIndex = -1;
           
            return true;
        }

        #endregion

        /// <summary>
        /// 得到SQL语句
        /// </summary>
        /// <returns></returns>
        private string GetSql()
        {
            // When an XLXHID page parameter exists, it is handed to SetNewFormParam on every
            // query, so each rebuild of the SQL also repeats this call.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                TPageParams tpaTemp = new TPageParams();
                tpaTemp.AddString("XLXHID", PageParam.GetRTrimString("XLXHID"));
                SetNewFormParam(tpaTemp);
            }

            StringBuilder sb = new StringBuilder();
            // ZXJMXX, ZXJMSX, DYDJID and XXJGID are selected twice, once under their full names
            // and once under a short alias, so the result carries both column names.
            sb.AppendLine(" select XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_XLXHJD,XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_ZB,XLXSJGBXHDZB_ZC, ");
            sb.AppendLine(" XLXSJGBXHDZB_R,XLXSJGBXHDZB_S,XLXSJGBXHDZB_WDZ,XLXSJGBXHDZB_FY,XLXSJGBXHDZB_FS,XLXSJGBXHDZB_U,XLXSJGBXHDZB_FSJD,XLXSJGBXHDZB_QX, ");
            sb.AppendLine(" XLXSJGBXHDZB_90,XLXSJGBXHDZB_105,XLXSJGBXHDZB_YZZ, ");
            sb.AppendLine(" XLXSJGBXHDZB_YZZJSFS,XLXSJGBXHDZB_ZXJMXX, XLXSJGBXHDZB_ZXJMXX as ZXJMXX,XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_ZXJMSX as ZXJMSX,");
            sb.AppendLine(" XLXSJGBXHDZB_DYDJID, XLXSJGBXHDZB_DYDJID as DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_XXJGID as XXJGID, ");
            sb.AppendLine(" XLXSJGBXHDZB_B1B2,XLXSJGBXHDZB_ZS,XLXSJGBXHDZB_NH,XLXSJGBXHDZB_22KZ,XLXSJGBXHDZB_P,XLXSJGBXHDZB_F,XLXSJGBXHDZB_IA,XLXSJGBXHDZB_62KZ,XLXSJGBXHDZB_CLCBYSJDZ, ");
            sb.AppendLine(" XLXSJGBXHDZB_WHR,XLXSJGBXHDZB_WHRID,XLXSJGBXHDZB_WHSJ ");
            sb.AppendLine(" from XLXSJGBXHDZB ");
            // The where 1=1 clause lets each optional filter below be appended with a leading
            // "and" whether or not an earlier one was added.
            sb.AppendLine(" where 1=1  ");

            // An empty value adds no condition. When the flag is "True" the test is equality; any
            // other flag value gives a contains match, so "YJV" becomes the LIKE parameter
            // "%YJV%". The parameter is stored in entity.Param, not in the SQL text.
            if (!CurQueryEntity.FieldByName("JGBXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("JGBXHJQPP").Value.Equals("True"))
                {
                    sb.AppendLine(" and XLXSJGBXHDZB_JGBXLXHID = :pXLXSJGBXHDZB_JGBXLXHID ");
                    entity.Param.Add("pXLXSJGBXHDZB_JGBXLXHID", CurQueryEntity.FieldByName("JGBXLXHID").Value);
                }
                else
                {
                    sb.AppendLine(" and XLXSJGBXHDZB_JGBXLXHID like :pXLXSJGBXHDZB_JGBXLXHID ");
                    entity.Param.Add("pXLXSJGBXHDZB_JGBXLXHID", "%" + CurQueryEntity.FieldByName("JGBXLXHID").Value + "%");
                }
            }

            // Same rule for the BJDXLXHID column, driven by the BJDXHJQPP flag.
            if (!CurQueryEntity.FieldByName("BJDXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("BJDXHJQPP").Value.Equals("True"))
                {
                    sb.AppendLine(" and XLXSJGBXHDZB_BJDXLXHID = :pXLXSJGBXHDZB_BJDXLXHID ");
                    entity.Param.Add("pXLXSJGBXHDZB_BJDXLXHID", CurQueryEntity.FieldByName("BJDXLXHID").Value);
                }
                else
                {
                    sb.AppendLine(" and XLXSJGBXHDZB_BJDXLXHID like :pXLXSJGBXHDZB_BJDXLXHID ");
                    entity.Param.Add("pXLXSJGBXHDZB_BJDXLXHID", "%" + CurQueryEntity.FieldByName("BJDXLXHID").Value + "%");
                }
            }


            // Sort codes: "0" sorts by JGBXLXHID ascending, "1" by JGBXLXHID descending, "3" by
            // BJDXLXHID ascending and "4" by BJDXLXHID descending. Any other value, "2" included,
            // sorts by both columns ascending.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("0"))
            {
                sb.AppendLine("  order by XLXSJGBXHDZB_JGBXLXHID ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("1"))
            {
                sb.AppendLine("  order by XLXSJGBXHDZB_JGBXLXHID desc ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("3"))
            {
                sb.AppendLine("  order by XLXSJGBXHDZB_BJDXLXHID ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("4"))
            {
                sb.AppendLine("  order by XLXSJGBXHDZB_BJDXLXHID desc ");
            }
            else
            {
                sb.AppendLine("  order by XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The copy button is hidden by default. With an XLXHID parameter the import and DXKCB
        /// buttons are hidden, and the copy button is shown with the target id in its caption. Its
        /// width grows 6 per character, so a 6-character id gives 58 + 36 = 94.
        /// </summary>
        private void InitControls()
        {
            btnFZZXH.Visible = false;
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                btnDR.Visible = false; 
                btnDXKCB.Visible = false;
                btnFZZXH.Caption = "复制至" + PageParam.GetRTrimString("XLXHID");
                btnFZZXH.Width = 58 + PageParam.GetRTrimString("XLXHID").Length * 6;
                btnFZZXH.Visible = true;
            } 
        }

        //判断是否可复制到当前的报价单线缆型号
        private bool CanCopyByBJDXLXHID(string sJGBXLXHID, string sBJDXLXHID, string sDYDJID, string sDZHDYDJID, string sXXJGID, string sZXJMXX, string sZXJMSX)
        {
            // Returns false when the target row would clash. ZXJMSX parses to 0 when it is empty
            // or unparseable, and 0 means the range has no upper bound. The result is false if
            // source and target ids are equal, or if any existing row with the same five keys has
            // a range that overlaps ZXJMXX–ZXJMSX.
            double dZXJMSX = CMISproConvert.StrToFloat(sZXJMSX, 0);


            // Copying a row onto its own JGBXLXHID value is refused before any database call.
            if (sJGBXLXHID.Equals(sBJDXLXHID))
                return false;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlSelect = new SqlBuilder(db);
            sqlSelect.Clear();
            sqlSelect.Add("select XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_DYDJID, XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_ZXJMXX, XLXSJGBXHDZB_ZXJMSX ");
            sqlSelect.Add("from XLXSJGBXHDZB ");
            sqlSelect.Add("where XLXSJGBXHDZB_JGBXLXHID=:pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID=:pBJDXLXHID   ");
            sqlSelect.Add(" and XLXSJGBXHDZB_DYDJID=:pDYDJID and XLXSJGBXHDZB_DZHDYDJID=:pDZHDYDJID and XLXSJGBXHDZB_XXJGID=:pXXJGID ");
            // There are three overlap cases. In the first, the existing lower bound lies in the
            // new range. In the second, the existing upper bound lies in it, or is open. In the
            // third, the existing range encloses the new one. Example, new range 10–25: an
            // existing 20–30 matches the first case and blocks the copy. An existing 1–5 matches
            // none of them and allows it.
            sqlSelect.Add(" and ((XLXSJGBXHDZB_ZXJMXX>=:pZXJMXX ");
            // pZXJMSX appears in the SQL only when the new upper bound is non-zero. Its value is
            // set under the same test below, so the text and the parameter set stay in step.
            if (dZXJMSX != 0)
            {
                sqlSelect.Add("   and XLXSJGBXHDZB_ZXJMXX<=:pZXJMSX ");
            }
            sqlSelect.Add("        ) ");
            sqlSelect.Add("     or (");
            if (dZXJMSX != 0)
            {
                sqlSelect.Add("     XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX<=:pZXJMSX ");
            }
            else
            {
                // For an open new range (upper bound 0), an existing row overlaps if its upper
                // bound reaches the new lower bound or is also open.
                sqlSelect.Add("     (XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX) or (XLXSJGBXHDZB_ZXJMSX=0) ");
            }
            sqlSelect.Add("        ) ");

            if (dZXJMSX != 0)
                sqlSelect.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and (XLXSJGBXHDZB_ZXJMSX=0 or XLXSJGBXHDZB_ZXJMSX>=:pZXJMSX))");
            else
                sqlSelect.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX=0)");
            sqlSelect.Add("      ) ");
            sqlSelect.ParamByName("pJGBXLXHID").Value = sJGBXLXHID;
            sqlSelect.ParamByName("pBJDXLXHID").Value = sBJDXLXHID;
            sqlSelect.ParamByName("pDYDJID").Value = sDYDJID;
            sqlSelect.ParamByName("pDZHDYDJID").Value = sDZHDYDJID;
            sqlSelect.ParamByName("pXXJGID").Value = sXXJGID;

            sqlSelect.ParamByName("pZXJMXX").Value = sZXJMXX;
            if (dZXJMSX != 0)
                sqlSelect.ParamByName("pZXJMSX").Value = sZXJMSX;

            // Any matching row means a conflict, so the copy is refused.
            DataSet ds = db.OpenDataSet(sqlSelect);
            if (ds.Tables[0].Rows.Count > 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Opens the Excel import dialog and passes it the client id of btnRefresh.
        /// </summary>
        protected void btnDRXHJDDZB_Click(object sender, EventArgs e)
        {
            TPageParams param = new TPageParams();
            param.UrlPath = "XHJDDZB_DR.aspx";
            param.Title = "导入Excel文件";
            param.AddString("btnRefreshCID", this.btnRefresh.ClientID);
            OpenDialog(param);
        }

        protected void btnDXKCB_Click(object sender, EventArgs e)
        {
            TPageParams param = new TPageParams();
            param.UrlPath = "DXKCBList.aspx";
            param.Title = "等芯扩充表";
            OpenDialog(param);
        }

        /// <summary>
        /// Reuses the page-change handler with null arguments, which rebuilds the SQL from the
        /// current conditions and clears the selection.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        protected void btnFZZXH_Click(object sender, EventArgs e)
        {
            // Requires the grid to show checkboxes and at least one row to be checked.
            // CheckedRowIndexs is a comma-separated list of grid row indexes, for example "0,3,4".
            if (!grdXLXSJGBXHDZB.CheckBox || string.IsNullOrEmpty(grdXLXSJGBXHDZB.CheckedRowIndexs))
            {
                ShowMessage("请勾选记录！");
                return;
            } 

            string[] aIndex = grdXLXSJGBXHDZB.CheckedRowIndexs.Split(',');
            // The whole selection is rejected if any checked row already has the target XLXHID as
            // its BJDXLXHID, because copying it would target itself.
            for (int i = 0; i < aIndex.Length; i++)
            {
                string sBJDXLXHID = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_BJDXLXHID"].ToString().Trim();
                if (sBJDXLXHID.Equals(PageParam.GetRTrimString("XLXHID")))
                {
                    ShowMessage(string.Format("不允许勾选报价单线缆型号为{0}的记录！",sBJDXLXHID));
                    return; 
                }
            }

            string isqd = string.Format("将按勾选记录复制{0}报价单线缆型号对照记录，是否继续？", PageParam.GetRTrimString("XLXHID"));
            Confirm.Register("IsQD", isqd);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // An empty answer means this is the first click, so the question is asked and nothing
            // else happens. The answer arrives on the next postback, which re-enters this handler
            // and takes the Y or N branch.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }

                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();

                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sqlExec = new SqlBuilder(db);

                    // All inserts run in one transaction. Any exception rolls back every row
                    // copied in this pass, and its message is shown.
                    db.BeginTrans();
                    try
                    {

                        string sJGBXLXHID_NOT = string.Empty;
                        string sJGBXLXHID_IDT = string.Empty;

                        for (int i = 0; i < aIndex.Length; i++)
                        {
                            string sJGBXLXHID = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_JGBXLXHID"].ToString().Trim();
                            string sBJDXLXHID = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_BJDXLXHID"].ToString().Trim();
                            string sXLXHID = PageParam.GetRTrimString("XLXHID");
                            string sDYDJID = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_DYDJID"].ToString().Trim();
                            string sDZHDYDJID = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_DZHDYDJID"].ToString().Trim();
                            string sXXJGID = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_XXJGID"].ToString().Trim();
                            string sZXJMXX = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim();
                            string sZXJMSX = grdXLXSJGBXHDZB.DataKeys[CMISproConvert.StrToInt(aIndex[i])]["XLXSJGBXHDZB_ZXJMSX"].ToString().Trim();

                            // Blank IDs are turned into a single space before they are used in the
                            // existence check, the overlap check and the insert, as in the delete
                            // path.
                            if (sDYDJID.Trim().Equals(""))
                            {
                                sDYDJID = " ";
                            }
                            if (sDZHDYDJID.Trim().Equals(""))
                            {
                                sDZHDYDJID = " ";
                            }
                            if (sXXJGID.Trim().Equals(""))
                            {
                                sXXJGID = " ";
                            }

                            // An exact match on all seven keys, with the target XLXHID, means the
                            // rule already exists. It is listed as not copied and skipped.
                            SqlBuilder sqlExists = new SqlBuilder(db);
                            sqlExists.Clear();
                            sqlExists.Add(@"select 1 from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID=:pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID =:pBJDXLXHID and XLXSJGBXHDZB_ZXJMXX=:pZXJMXX
	                                                                                and XLXSJGBXHDZB_ZXJMSX=:pZXJMSX and XLXSJGBXHDZB_DYDJID=:pDYDJID and XLXSJGBXHDZB_DZHDYDJID=:pDZHDYDJID and XLXSJGBXHDZB_XXJGID=:pXXJGID");
                            sqlExists.ParamByName("pJGBXLXHID").Value = sJGBXLXHID;
                            sqlExists.ParamByName("pBJDXLXHID").Value = sXLXHID;
                            sqlExists.ParamByName("pZXJMXX").Value = sZXJMXX;
                            sqlExists.ParamByName("pZXJMSX").Value = sZXJMSX;
                            sqlExists.ParamByName("pDYDJID").Value = sDYDJID;
                            sqlExists.ParamByName("pDZHDYDJID").Value = sDZHDYDJID;
                            sqlExists.ParamByName("pXXJGID").Value = sXXJGID;
                            if (db.OpenDataSet(sqlExists).Tables[0].Rows.Count > 0)
                            {
                                 // Entries are built as 【JGB target XXJG lower-upper DYDJ
                                 // DZHDYDJ】、 and joined into one string for the final message.
                                 sJGBXLXHID_NOT = sJGBXLXHID_NOT+ string.Format("【{0} {1} {2} {3}-{4} {5} {6}】、", sJGBXLXHID, sXLXHID, sXXJGID, sZXJMXX,sZXJMSX, sDYDJID, sDZHDYDJID);
                            }
                            else if (CanCopyByBJDXLXHID(sJGBXLXHID, sXLXHID, sDYDJID, sDZHDYDJID, sXXJGID, sZXJMXX, sZXJMSX))
                            {
                                sqlExec.Clear();
                                // Insert-select: the source row is located by its own BJDXLXHID,
                                // and all of its data columns are copied under the target XLXHID.
                                // The three maintainer columns are replaced with the current user
                                // and the server time.
                                sqlExec.Add(@"insert into XLXSJGBXHDZB
                                                (XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,
                                                 XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_ZB,XLXSJGBXHDZB_ZC,XLXSJGBXHDZB_R,XLXSJGBXHDZB_S,XLXSJGBXHDZB_WDZ,XLXSJGBXHDZB_90,XLXSJGBXHDZB_105, XLXSJGBXHDZB_YZZJSFS,
                                                 XLXSJGBXHDZB_FY,XLXSJGBXHDZB_XLXHJD,XLXSJGBXHDZB_FS,XLXSJGBXHDZB_U,XLXSJGBXHDZB_FSJD,
                                                 XLXSJGBXHDZB_QX,XLXSJGBXHDZB_B1B2,XLXSJGBXHDZB_ZS,XLXSJGBXHDZB_NH,XLXSJGBXHDZB_22KZ,XLXSJGBXHDZB_P,XLXSJGBXHDZB_F,XLXSJGBXHDZB_IA,XLXSJGBXHDZB_62KZ,	
                                                 XLXSJGBXHDZB_YZZ,XLXSJGBXHDZB_WHR,XLXSJGBXHDZB_WHRID,XLXSJGBXHDZB_WHSJ
                                                 )
                                                select XLXSJGBXHDZB_JGBXLXHID,:pXLXHID,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,
                                                 XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_ZB,XLXSJGBXHDZB_ZC,XLXSJGBXHDZB_R,XLXSJGBXHDZB_S,XLXSJGBXHDZB_WDZ,XLXSJGBXHDZB_90,XLXSJGBXHDZB_105, XLXSJGBXHDZB_YZZJSFS,
                                                 XLXSJGBXHDZB_FY,XLXSJGBXHDZB_XLXHJD,XLXSJGBXHDZB_FS,XLXSJGBXHDZB_U,XLXSJGBXHDZB_FSJD,
                                                 XLXSJGBXHDZB_QX,XLXSJGBXHDZB_B1B2,XLXSJGBXHDZB_ZS,XLXSJGBXHDZB_NH,XLXSJGBXHDZB_22KZ,XLXSJGBXHDZB_P,XLXSJGBXHDZB_F,XLXSJGBXHDZB_IA,XLXSJGBXHDZB_62KZ,	
                                                 XLXSJGBXHDZB_YZZ,:pWHR,:pWHRID,:pWHSJ
                                                from   XLXSJGBXHDZB
                                                where  XLXSJGBXHDZB_JGBXLXHID=:pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID =:pBJDXLXHID and XLXSJGBXHDZB_ZXJMXX=:pZXJMXX
	                                                   and XLXSJGBXHDZB_ZXJMSX=:pZXJMSX and XLXSJGBXHDZB_DYDJID=:pDYDJID and XLXSJGBXHDZB_DZHDYDJID=:pDZHDYDJID and XLXSJGBXHDZB_XXJGID=:pXXJGID ");
                                sqlExec.ParamByName("pXLXHID").Value = sXLXHID;
                                sqlExec.ParamByName("pJGBXLXHID").Value = sJGBXLXHID;
                                sqlExec.ParamByName("pBJDXLXHID").Value = sBJDXLXHID;
                                sqlExec.ParamByName("pZXJMXX").Value = sZXJMXX;
                                sqlExec.ParamByName("pZXJMSX").Value = sZXJMSX;
                                sqlExec.ParamByName("pDYDJID").Value = sDYDJID;
                                sqlExec.ParamByName("pDZHDYDJID").Value = sDZHDYDJID;
                                sqlExec.ParamByName("pXXJGID").Value = sXXJGID;
                                sqlExec.ParamByName("pWHR").Value = tSession.UserName;
                                sqlExec.ParamByName("pWHRID").Value = tSession.UserId;
                                sqlExec.ParamByName("pWHSJ").Value = DateTime.Now;
                                db.ExecSQL(sqlExec);
                            }
                            else
                            {
                                sJGBXLXHID_IDT = sJGBXLXHID_IDT +string.Format("【{0} {1} {2} {3}-{4} {5} {6}】、", sJGBXLXHID, sXLXHID, sXXJGID, sZXJMXX,sZXJMSX, sDYDJID, sDZHDYDJID);
                            }
                        }
                        db.CommitTrans();

                        //通知页面明细处理结果
                        string sRes = string.Empty;
                        // Clashes and existing rules are reported together in one message; "复制成功！"
                        // is shown only when neither list has an entry.
                        if (!string.IsNullOrEmpty(sJGBXLXHID_IDT))
                        {
                            sRes += "如下规则因关键字重复或主芯界面区间重叠未复制成功:" + sJGBXLXHID_IDT + "\n";
                        }
                        if (!string.IsNullOrEmpty(sJGBXLXHID_NOT))
                        {
                            sRes += "因如下规则已存在未复制成功:" + sJGBXLXHID_NOT;
                        }
                        if (!string.IsNullOrEmpty(sRes))
                            ShowMessage(sRes);
                        else
                            ShowMessage("复制成功！");


                    }
                    catch (Exception ex)
                    {
                        db.RollbackTrans();
                        ShowMessage(ex.Message);
                    }

                }

                // Reached after a Y answer, even when the copy failed and was rolled back. An N
                // answer returns earlier without refreshing.
                btnRefresh_Click(null, null);
            } 
        }

        /// <summary>
        /// Deletes only the rows matching the current query conditions, after a Y answer on the
        /// second postback; the grid is refreshed afterwards.
        /// </summary>
        protected void btnSCSC_Click(object sender, EventArgs e)
        {
            Confirm.Register("TJ", "确认删除所查记录？");
            if (Confirm.GetValue("TJ").Trim().Equals(""))
            {
                Confirm.Ask("TJ");
            }
            else
            {
                if (Confirm.GetValue("TJ").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }

                if (Confirm.GetValue("TJ").Trim().Equals("Y"))
                {
                    Confirm.Clear();

                    SCSC(); 
                }

                btnRefresh_Click(null, null);

            } 
        } 

        /// <summary>
        /// Deletes every row of XLXSJGBXHDZB regardless of the filters, as a single statement
        /// without an explicit transaction.
        /// </summary>
        protected void btnSCSY_Click(object sender, EventArgs e)
        {
            Confirm.Register("TJ", "将清空报价单型号加点对照表记录，是否确认？");
            if (Confirm.GetValue("TJ").Trim().Equals(""))
            {
                Confirm.Ask("TJ");
            }
            else
            {
                if (Confirm.GetValue("TJ").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }

                if (Confirm.GetValue("TJ").Trim().Equals("Y"))
                {
                    Confirm.Clear(); 

                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sqlExec = new SqlBuilder(db);

                    sqlExec.Clear();
                    sqlExec.Add(" delete from XLXSJGBXHDZB where 1=1 ");
                    db.ExecSQL(sqlExec);
                }

                btnRefresh_Click(null, null);

            } 
        }

        /// <summary>
        /// Applies the same filter rules as GetSql, with the parameters set directly on the
        /// SqlBuilder, but adds no sort. When both filter fields are empty, the where clause is
        /// just 1=1, so every row is deleted.
        /// </summary>
        private void SCSC()
        {
            // Called first, as in every query path, before CurQueryEntity is read for the filters
            // below.
            InitEntityByCondition(); 

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlExec = new SqlBuilder(db);
            sqlExec.Add(" delete from XLXSJGBXHDZB ");
            sqlExec.Add(" where 1=1  ");

            if (!CurQueryEntity.FieldByName("JGBXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("JGBXHJQPP").Value.Equals("True"))
                {
                    sqlExec.Add(" and XLXSJGBXHDZB_JGBXLXHID = :pXLXSJGBXHDZB_JGBXLXHID ");
                    sqlExec.ParamByName("pXLXSJGBXHDZB_JGBXLXHID").Value = CurQueryEntity.FieldByName("JGBXLXHID").Value;
                }
                else
                {
                    sqlExec.Add(" and XLXSJGBXHDZB_JGBXLXHID like :pXLXSJGBXHDZB_JGBXLXHID ");
                    sqlExec.ParamByName("pXLXSJGBXHDZB_JGBXLXHID").Value = "%" + CurQueryEntity.FieldByName("JGBXLXHID").Value + "%"; 
                }
            }
             
            if (!CurQueryEntity.FieldByName("BJDXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("BJDXHJQPP").Value.Equals("True"))
                {
                    sqlExec.Add(" and XLXSJGBXHDZB_BJDXLXHID = :pXLXSJGBXHDZB_BJDXLXHID ");
                    sqlExec.ParamByName("pXLXSJGBXHDZB_BJDXLXHID").Value = CurQueryEntity.FieldByName("BJDXLXHID").Value;
                }
                else
                {
                    sqlExec.Add(" and XLXSJGBXHDZB_BJDXLXHID like :pXLXSJGBXHDZB_BJDXLXHID ");
                    sqlExec.ParamByName("pXLXSJGBXHDZB_BJDXLXHID").Value = "%" + CurQueryEntity.FieldByName("BJDXLXHID").Value + "%"; 
                }
            } 

            db.ExecSQL(sqlExec); 
        }
    }
}

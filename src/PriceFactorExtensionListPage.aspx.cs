/*
 * Lists the TJYZJDKCB rows that belong to one YZID, filtered and sorted by the query entity's
 * conditions, and lets the user delete rows, bulk-set TJYZJDKCB_JDZ, open an import dialog or
 * rebuild the whole set from XLXSJGBXHDZB. The YZID arrives as a page parameter and is kept in the
 * hidden txtYZID field; GetSql, the batch update, the import dialog and the rebuild all read it
 * from there. Every grid refresh runs InitEntityByCondition, then GetSql, then a bind. GetSql and
 * btnRefreshPLTZ_Click repeat the same filter logic, so a change to one must be made in the other
 * too.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using System.Text;
namespace BraraRia.CableSalesQuote
{
    public class PriceFactorExtensionListPage : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnDR;
        protected gtToolButton btnSyncQuote;
        protected gtToolButton btnBatchAdjust;
        protected gtButton btnRefresh;
        protected gtButton btnRefreshPLTZ;
        protected gtGridView grdTJYZJDKCB;
        protected HiddenField txtYZID;
        protected HiddenField txtBatchAdjustPoints;

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }
        /// <summary>
        /// Handed to the base class as CurEntity; GetSql and Master_BeforeDeleteAction put their
        /// bind values into its Param collection, and its EntityTable.QuerySelSql holds the list
        /// query used by every bind.
        /// </summary>
        private CableVoltageUpgrade entity = new CableVoltageUpgrade();
        private CableExpansionQuery qryEntity = new CableExpansionQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Grid, master, entities, dialog targets and dialog size are registered with the base
            // class on every request, ahead of InitPage.
            UMID = 100860130;
            UMName = "调价因子加点扩充表";
            CurMaster = Master;
            ModuleGV = grdTJYZJDKCB;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "CableFactorExpansionPage.aspx";
            sQueryURLTarget = "AdjustmentFactorExpansionQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;

            CanDeleteCheckedRows = true;

            // These eight columns together identify one row. moduleGV_RowDataBound,
            // Master_BeforeDeleteAction and btnRefreshPLTZ_Click read exactly these keys from
            // DataKeys, so those reads must be kept in step with this list.
            DataKeyNames = new string[] { 
            "TJYZJDKCB_KCQXLXHID",
            "TJYZJDKCB_KCHXLXHID",
            "TJYZJDKCB_DYDJID",
            "TJYZJDKCB_KCHDYDJID",
            "TJYZJDKCB_XXJGID",
            "TJYZJDKCB_ZXJMXX",
            "TJYZJDKCB_ZXJMSX",
            "TJYZJDKCB_YZID"};


            // Query defaults are seeded only on the first request and before InitPage: sort mode
            // 0, exact matching for both model IDs, and a preset KCHXLXHID filter when an XLXHID
            // parameter is passed. On postbacks the user's own conditions stand.
            if (!IsPostBack)
            {
                CurQueryEntity.FieldByName("PXFS").Value = "0";
                CurQueryEntity.FieldByName("KCQXHJQPP").Value = "True";
                CurQueryEntity.FieldByName("KCHXHJQPP").Value = "True";
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
                {
                    CurQueryEntity.FieldByName("KCHXLXHID").Value = PageParam.GetRTrimString("XLXHID");
                }
            }
            InitPage();
            // Copied into the hidden field on every request that carries YZID; without the
            // parameter the field keeps the value the form posted back.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("YZID")))
            {
                txtYZID.Value = PageParam.GetRTrimString("YZID");
               
            }
            InitControls();
            // The first load runs the query itself, after InitPage and InitControls have set up
            // the master, grid and YZID.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        #region override

        /// <summary>
        /// The SQL is rebuilt from the current conditions before the base query runs; the grid is
        /// then bound through the entity with the session.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdTJYZJDKCB, tSession);
        }

        /// <summary>
        /// Also serves as the refresh path for btnRefresh, the batch update and the rebuild, which
        /// call it with null arguments. The SQL is regenerated first so paging uses current
        /// filters, and the selection is cleared because the old index may point to a different row
        /// afterwards.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            grdTJYZJDKCB.SelectedIndex = -1;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Each data row's eight trimmed key values go into LinkPageParam before the base
                // handler runs, so the base handler sees this row's keys.
                LinkPageParam.AddString("TJYZJDKCB_KCQXLXHID", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_KCQXLXHID"].ToString().Trim());
                LinkPageParam.AddString("TJYZJDKCB_KCHXLXHID", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_KCHXLXHID"].ToString().Trim());
                LinkPageParam.AddString("TJYZJDKCB_DYDJID", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("TJYZJDKCB_KCHDYDJID", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_KCHDYDJID"].ToString().Trim());
                LinkPageParam.AddString("TJYZJDKCB_XXJGID", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_XXJGID"].ToString().Trim());
                LinkPageParam.AddString("TJYZJDKCB_ZXJMXX", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("TJYZJDKCB_ZXJMSX", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("TJYZJDKCB_YZID", this.grdTJYZJDKCB.DataKeys[e.Row.RowIndex]["TJYZJDKCB_YZID"].ToString().Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The selected row's keys become the entity's delete parameters. Blank DYDJID,
            // KCHDYDJID and XXJGID values are replaced by a single space, e.g. a key of "" is sent
            // as " ", the same blank value the isnull(...,' ') fallback uses in the batch update;
            // the other five keys are sent trimmed as they are.
            entity.Param.Add("TJYZJDKCB_KCQXLXHID", this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_KCQXLXHID"].ToString().Trim());
            entity.Param.Add("TJYZJDKCB_KCHXLXHID", this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_KCHXLXHID"].ToString().Trim());
            string TJYZJDKCB_DYDJID = this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_DYDJID"].ToString().Trim();
            string TJYZJDKCB_KCHDYDJID = this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_KCHDYDJID"].ToString().Trim();
            string TJYZJDKCB_XXJGID = this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_XXJGID"].ToString().Trim();

            if (TJYZJDKCB_DYDJID.Trim().Equals(""))
            {
                TJYZJDKCB_DYDJID = " ";
            }

            if (TJYZJDKCB_KCHDYDJID.Trim().Equals(""))
            {
                TJYZJDKCB_KCHDYDJID = " ";
            }


            if (TJYZJDKCB_XXJGID.Trim().Equals(""))
            {
                TJYZJDKCB_XXJGID = " ";
            }

            entity.Param.Add("TJYZJDKCB_DYDJID", TJYZJDKCB_DYDJID);
            entity.Param.Add("TJYZJDKCB_KCHDYDJID", TJYZJDKCB_KCHDYDJID);
            entity.Param.Add("TJYZJDKCB_XXJGID", TJYZJDKCB_XXJGID);
            entity.Param.Add("TJYZJDKCB_ZXJMXX", this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_ZXJMXX"].ToString().Trim());
            entity.Param.Add("TJYZJDKCB_ZXJMSX", this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_ZXJMSX"].ToString().Trim());
            entity.Param.Add("TJYZJDKCB_YZID", this.grdTJYZJDKCB.DataKeys[this.grdTJYZJDKCB.SelectedIndex]["TJYZJDKCB_YZID"].ToString().Trim());

            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // Returns false when the base post-delete step reports failure; otherwise it
            // re-queries and rebinds so the deleted rows disappear, and clears the selection
            // because the old index no longer maps to the same row.
            if (base.Master_AfterDeleteAction(sender, e) == false) return false;
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(grdTJYZJDKCB, tSession);
            grdTJYZJDKCB.SelectedIndex = -1;
            return true;
        }
        #endregion

        /// <summary>
        /// Builds the list query for one YZID and adds its bind values to entity.Param. When a YZID
        /// is known it is also passed to SetNewFormParam under the name YZID.
        /// </summary>
        private string GetSql()
        {
            if (!string.IsNullOrEmpty(this.txtYZID.Value.Trim()))
            {
                TPageParams pageparam = new TPageParams();
                pageparam.AddString("YZID", this.txtYZID.Value.Trim());
                this.SetNewFormParam(pageparam);
            }

            StringBuilder str = new StringBuilder();
            str.AppendLine(" select TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_YZID,TJYZJDKCB_JDZ, ");
            str.AppendLine(" TJYZJDKCB_ZXJMXX, TJYZJDKCB_ZXJMXX as ZXJMXX,TJYZJDKCB_ZXJMSX,TJYZJDKCB_ZXJMSX as ZXJMSX,");
            str.AppendLine(" TJYZJDKCB_DYDJID, TJYZJDKCB_DYDJID as DYDJID,TJYZJDKCB_KCHDYDJID,TJYZJDKCB_XXJGID,TJYZJDKCB_XXJGID as XXJGID, ");
            str.AppendLine(" TJYZJDKCB_WHR,TJYZJDKCB_WHRID,TJYZJDKCB_WHSJ ");
            str.AppendLine(" from TJYZJDKCB ");
            str.AppendLine(" where TJYZJDKCB_YZID=:pYZID  ");

            entity.Param.Add("pYZID", this.txtYZID.Value.Trim());

            // Each model-ID filter applies only when its condition is non-empty. A matching flag
            // of "True" gives an exact compare; any other value gives a contains search, e.g.
            // KCQXLXHID "ABC" binds "%ABC%".
            if (!CurQueryEntity.FieldByName("KCQXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("KCQXHJQPP").Value.Equals("True"))
                {
                    str.AppendLine(" and TJYZJDKCB_KCQXLXHID = :pTJYZJDKCB_KCQXLXHID ");
                    entity.Param.Add("pTJYZJDKCB_KCQXLXHID", CurQueryEntity.FieldByName("KCQXLXHID").Value);
                }
                else
                {
                    str.AppendLine(" and TJYZJDKCB_KCQXLXHID like :pTJYZJDKCB_KCQXLXHID ");
                    entity.Param.Add("pTJYZJDKCB_KCQXLXHID", "%" + CurQueryEntity.FieldByName("KCQXLXHID").Value + "%");
                }
            }
            if (!CurQueryEntity.FieldByName("KCHXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("KCHXHJQPP").Value.Equals("True"))
                {
                    str.AppendLine(" and TJYZJDKCB_KCHXLXHID = :pTJYZJDKCB_KCHXLXHID ");
                    entity.Param.Add("pTJYZJDKCB_KCHXLXHID", CurQueryEntity.FieldByName("KCHXLXHID").Value);
                }
                else
                {
                    str.AppendLine(" and TJYZJDKCB_KCHXLXHID like :pTJYZJDKCB_KCHXLXHID ");
                    entity.Param.Add("pTJYZJDKCB_KCHXLXHID", "%" + CurQueryEntity.FieldByName("KCHXLXHID").Value + "%");
                }
            }
            //排序方式
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("0"))
            {
                // PXFS 0, the default set in Page_Load, sorts ascending by KCQXLXHID and 1 sorts
                // it descending; 3 and 4 do the same for KCHXLXHID.
                str.AppendLine("  order by TJYZJDKCB_KCQXLXHID ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("1"))
            {
                str.AppendLine("  order by TJYZJDKCB_KCQXLXHID desc ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("3"))
            {
                str.AppendLine("  order by TJYZJDKCB_KCHXLXHID ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("4"))
            {
                str.AppendLine("  order by TJYZJDKCB_KCHXLXHID desc ");
            }
            else
            {
                // Any other PXFS value, 2 included, sorts by both model-ID columns.
                str.AppendLine("  order by TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID ");
            }
            return str.ToString();
        }

        private void InitControls()
        {
            // With an XLXHID parameter the import button is hidden; the same parameter presets the
            // KCHXLXHID filter in Page_Load.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                btnDR.Visible = false;
            }
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Sets TJYZJDKCB_JDZ for the current YZID to the value in txtBatchAdjustPoints, limited by
        /// the same model-ID filters as GetSql, then refreshes the grid. InitEntityByCondition runs
        /// first so the filters reflect the posted conditions.
        /// </summary>
        protected void btnRefreshPLTZ_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Q = new SqlBuilder(DBERP);

            Q.Clear();
            Q.Add(" update TJYZJDKCB set TJYZJDKCB_JDZ=:pJDZ ");
            Q.Add(" where TJYZJDKCB_YZID=:pYZID  ");
            Q.ParamByName("pYZID").Value = this.txtYZID.Value.Trim();
            Q.ParamByName("pJDZ").Value = CMISproConvert.StrToFloat(txtBatchAdjustPoints.Value.Trim());

            if (!CurQueryEntity.FieldByName("KCQXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("KCQXHJQPP").Value.Equals("True"))
                {
                    Q.Add(" and TJYZJDKCB_KCQXLXHID = :pTJYZJDKCB_KCQXLXHID ");
                    Q.ParamByName("pTJYZJDKCB_KCQXLXHID").Value = CurQueryEntity.FieldByName("KCQXLXHID").Value;
                }
                else
                {
                    Q.Add(" and TJYZJDKCB_KCQXLXHID like :pTJYZJDKCB_KCQXLXHID ");
                    Q.ParamByName("pTJYZJDKCB_KCQXLXHID").Value = "%" + CurQueryEntity.FieldByName("KCQXLXHID").Value + "%";
                }
            }
            if (!CurQueryEntity.FieldByName("KCHXLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("KCHXHJQPP").Value.Equals("True"))
                {
                    Q.Add(" and TJYZJDKCB_KCHXLXHID = :pTJYZJDKCB_KCHXLXHID ");
                    Q.ParamByName("pTJYZJDKCB_KCHXLXHID").Value = CurQueryEntity.FieldByName("KCHXLXHID").Value;
                }
                else
                {
                    Q.Add(" and TJYZJDKCB_KCHXLXHID like :pTJYZJDKCB_KCHXLXHID ");
                    Q.ParamByName("pTJYZJDKCB_KCHXLXHID").Value = "%" + CurQueryEntity.FieldByName("KCHXLXHID").Value + "%";
                }
            }

            // With checked rows the update is narrowed to those rows. The clause starts as "1<>1"
            // so each row can append " or (...)" the same way; e.g. checked indexes "0,2" add two
            // OR groups whose parameters end in 0 and 1. With no checked rows, every row passing
            // the filters is updated.
            if (grdTJYZJDKCB.CheckBox && !string.IsNullOrEmpty(grdTJYZJDKCB.CheckedRowIndexs))
            {
                Q.Add("and (1<>1 ");
                string[] dAry = grdTJYZJDKCB.CheckedRowIndexs.Split(',');
                for (int i = 0; i < dAry.Length; i++)
                {
                    // Each entry of CheckedRowIndexs is converted to an int and used as a DataKeys
                    // index; the loop counter i, not that index, numbers the parameters.
                    int rowIndex = CMISproConvert.StrToInt(dAry[i]);
                    // Null parameters fall back to a single space for the ID columns and to 0 for
                    // the two ZXJM bounds.
                    Q.Add(string.Format(" or (TJYZJDKCB_KCQXLXHID=isnull(:pKCQXLXHID{0},' ') and TJYZJDKCB_KCHXLXHID=isnull(:pKCHXLXHID{0},' ') and TJYZJDKCB_XXJGID=isnull(:pXXJGID{0},' ')  and TJYZJDKCB_ZXJMXX=isnull(:pZXJMXX{0},0)  and TJYZJDKCB_ZXJMSX=isnull(:pZXJMSX{0},0) and TJYZJDKCB_DYDJID=isnull(:pDYDJID{0},' ') and TJYZJDKCB_KCHDYDJID=isnull(:pKCHDYDJID{0},' ') and TJYZJDKCB_YZID=:pRowYZID{0}) ", i));
                    Q.ParamByName("pKCQXLXHID" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_KCQXLXHID"].ToString().Trim();
                    Q.ParamByName("pKCHXLXHID" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_KCHXLXHID"].ToString().Trim();
                    Q.ParamByName("pXXJGID" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_XXJGID"].ToString().Trim();
                    Q.ParamByName("pZXJMXX" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_ZXJMXX"].ToString().Trim();
                    Q.ParamByName("pZXJMSX" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_ZXJMSX"].ToString().Trim();
                    Q.ParamByName("pDYDJID" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_DYDJID"].ToString().Trim();
                    Q.ParamByName("pKCHDYDJID" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_KCHDYDJID"].ToString().Trim();
                    Q.ParamByName("pRowYZID" + i).Value = grdTJYZJDKCB.DataKeys[rowIndex]["TJYZJDKCB_YZID"].ToString().Trim();
                }
                Q.Add(" ) ");
            }
            DBERP.ExecSQL(Q);

            // Rebinds through the paging handler so the new values appear.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Opens the import dialog with the current YZID and the client ID of btnRefresh, whose
        /// handler rebinds the grid.
        /// </summary>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CableExpansionImportPage.aspx";
            pageParams.Title = "导入Excel文件";
            pageParams.AddString("YZID", this.txtYZID.Value.Trim());
            pageParams.AddString("btnRefreshCID", btnRefresh.ClientID);
            OpenDialog(pageParams);
        }

        /// <summary>
        /// Opens the batch-adjust dialog with the client IDs of txtBatchAdjustPoints and
        /// btnRefreshPLTZ; btnRefreshPLTZ_Click later reads the value from that field. PLSZAll is
        /// "N" when the grid has checked rows and "Y" otherwise, the same test that decides whether
        /// the update is limited to checked rows.
        /// </summary>
        protected void btnPLTZ_Click(object sender, EventArgs e)
        {
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "PriceFactorMarkupBatchPage.aspx";
            pageParams.Title = "批量调整加点值";
            pageParams.AddString("txtPLTZJDZ", txtBatchAdjustPoints.ClientID);

            if (grdTJYZJDKCB.CheckBox && !string.IsNullOrEmpty(grdTJYZJDKCB.CheckedRowIndexs))
            {
                pageParams.AddString("PLSZAll", "N");
            }
            else
            {
                pageParams.AddString("PLSZAll", "Y");
            }
            pageParams.AddString("btnRefreshCID", btnRefreshPLTZ.ClientID);
            OpenDialog(pageParams);
        }
     
        /// <summary>
        /// Runs over two round trips. With no answer recorded for IsQD it asks and returns; on the
        /// next postback "N" just clears the prompt, and "Y" replaces all TJYZJDKCB rows of this
        /// YZID with rows copied from XLXSJGBXHDZB.
        /// </summary>
        protected void btnTBZDZB_Click(object sender, EventArgs e)
        {
            string message = string.Format("将删除当前因子扩充表记录，并同步报价单型号加点对照表记录，是否确认？");
            Confirm.Register("IsQD", message);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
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

                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder Q = new SqlBuilder(db);
                    // The delete and insert share one transaction, so a failing insert rolls back
                    // the delete and the old rows remain; the exception message is shown instead
                    // of the success message.
                    db.BeginTrans();
                    try
                    {
                        Q.Clear();
                        Q.Add(" delete from TJYZJDKCB where TJYZJDKCB_YZID=:pYZID ");
                        Q.ParamByName("pYZID").Value = txtYZID.Value.Trim();
                        db.ExecSQL(Q);

                        Q.Clear();
                        Q.Add(@"insert into TJYZJDKCB
                                        (TJYZJDKCB_KCQXLXHID,
                                            TJYZJDKCB_KCHXLXHID,
                                            TJYZJDKCB_XXJGID,
                                            TJYZJDKCB_ZXJMXX,
                                            TJYZJDKCB_ZXJMSX,
                                            TJYZJDKCB_DYDJID,
                                            TJYZJDKCB_KCHDYDJID,
                                            TJYZJDKCB_YZID,
                                            TJYZJDKCB_JDZ,
                                            TJYZJDKCB_WHR,
                                            TJYZJDKCB_WHRID,
                                            TJYZJDKCB_WHSJ
                                         )
                                        select XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,
                                         :pYZID,XLXSJGBXHDZB_YZZ,:pWHR,:pWHRID,:pWHSJ
                                        from  XLXSJGBXHDZB
                                        where  1=1 ");

                        // Every inserted row gets the current YZID and is stamped with the session
                        // user's name, user ID and the current time; TJYZJDKCB_JDZ takes
                        // XLXSJGBXHDZB_YZZ.
                        Q.ParamByName("pYZID").Value = txtYZID.Value.Trim();
                        Q.ParamByName("pWHR").Value = tSession.UserName;
                        Q.ParamByName("pWHRID").Value = tSession.UserId;
                        Q.ParamByName("pWHSJ").Value = DateTime.Now;
                        db.ExecSQL(Q);

                        db.CommitTrans();
                        ShowMessage("同步成功！");
                    }
                    catch (Exception ex)
                    {
                        db.RollbackTrans();
                        ShowMessage(ex.Message);
                    }
                }
                // The grid is refreshed after any non-empty answer other than "N", whether the
                // sync committed or rolled back.
                btnRefresh_Click(null, null);
            }
        }

    }
}

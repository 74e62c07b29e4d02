/*
 * Lists the rows of table XLXSJGBDXKCB in a grid, keyed by the pair XLXSJGBDXKCB_XLXHID and
 * XLXSJGBDXKCB_XXJGID. Page_Load fills the SingleGridBase fields, seeds the query defaults on
 * first load and then runs the standard query. Every path that rebinds the grid (standard query,
 * paging, after delete) first calls InitEntityByCondition and then GetSql. GetSql adds its bind
 * parameter to entity.Param and picks the sort order from the query entity. Deleting checked rows
 * runs one parameterised delete per row, while single-row delete passes the selected keys to the
 * base through entity.Param.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 加点对照表
    /// </summary>
    public class DXKCBList : SingleGridBase
    {
        /// <summary>
        /// Grid that shows the list; it is handed to the base as ModuleGV and carries the
        /// two-column data keys.
        /// </summary>
        protected BraraRia.N_CONTROL.gtGridView ModelPointGrid;

        /// <summary>
        /// Hides the base Master with the typed master page; the cast throws if the page uses a
        /// different master type.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master;
            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860038;
            UMName = "报价单型号加点对照表";
            CurMaster = Master;
            ModuleGV = ModelPointGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "DXKCBInfo.aspx";
            sQueryURLTarget = "DXKCBQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            CanDeleteCheckedRows = true;
            // Composite key: the row data-bound handler and both delete branches read each row's
            // two key values from DataKeys by these names.
            DataKeyNames = new string[] {"XLXSJGBDXKCB_XLXHID", "XLXSJGBDXKCB_XXJGID" }; 

            // The defaults are seeded before InitPage and the first query, so on the first request
            // GetSql sees PXFS "0" (ascending order) and XHJQPP "True" (exact match).
            if (!IsPostBack)
            {
                CurQueryEntity.FieldByName("PXFS").Value = "0";
                CurQueryEntity.FieldByName("XHJQPP").Value = "True";
            }

            InitPage();

            if (!IsPostBack)
            {
                // The first query runs only on the initial GET; on postbacks the grid is rebound
                // by paging, query and delete events instead.
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// The SQL text must be set on the entity before the base query runs, and the grid is
        /// rebound from the entity afterwards.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ModelPointGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // Clears the selection because the old index would point at a different row on the new
            // page.
            ModelPointGrid.SelectedIndex = -1;
        }

        protected override void moduleGV_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            // Only data rows carry keys; header and footer rows skip straight to the base handler.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBDXKCB_XLXHID", ModelPointGrid.DataKeys[e.Row.RowIndex]["XLXSJGBDXKCB_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBDXKCB_XXJGID", ModelPointGrid.DataKeys[e.Row.RowIndex]["XLXSJGBDXKCB_XXJGID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override bool Master_BeforeDeleteAction(object sender, System.EventArgs e)
        {

            TDatabase ODBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(ODBERP);

            // Checked mode: CheckedRowIndexs is a comma-separated list of row indexes, so "0,3"
            // deletes the rows at grid indexes 0 and 3, one statement each.
            if (ModelPointGrid.CheckBox && !string.IsNullOrEmpty(ModelPointGrid.CheckedRowIndexs))
            {

                string[] arrChecked = ModelPointGrid.CheckedRowIndexs.Split(',');
                for (int i = 0; i < arrChecked.Length; i++)
                {
                    string strXLXHID = ModelPointGrid.DataKeys[CMISproConvert.StrToInt(arrChecked[i])]["XLXSJGBDXKCB_XLXHID"].ToString().Trim();
                    string strXXJGID = ModelPointGrid.DataKeys[CMISproConvert.StrToInt(arrChecked[i])]["XLXSJGBDXKCB_XXJGID"].ToString().Trim();
                    // An empty XXJGID key is sent as a single space rather than as an empty
                    // string.
                    if (strXXJGID.Trim().Equals(""))
                    {
                        strXXJGID = " ";
                    }
                    // One SqlBuilder is reused, so it is cleared before each row's statement and
                    // parameters are added.
                    SQL.Clear();
                    SQL.Add(" delete from XLXSJGBDXKCB where XLXSJGBDXKCB_XLXHID=:XLXSJGBDXKCB_XLXHID and  XLXSJGBDXKCB_XXJGID=:XLXSJGBDXKCB_XXJGID ");
                    SQL.ParamByName("XLXSJGBDXKCB_XLXHID").Value = strXLXHID;
                    SQL.ParamByName("XLXSJGBDXKCB_XXJGID").Value = strXXJGID;

                    // Each delete is executed right away, before the base delete action is called.
                    ODBERP.ExecSQL(SQL);
                }

                return base.Master_BeforeDeleteAction(sender, e);
            }
            else
            {
                // Single-row branch: reads DataKeys at SelectedIndex, so a row must be selected
                // here.
                entity.Param.Add("XLXSJGBDXKCB_XLXHID", ModelPointGrid.DataKeys[ModelPointGrid.SelectedIndex]["XLXSJGBDXKCB_XLXHID"].ToString().Trim());
                string selectedXXJGID = ModelPointGrid.DataKeys[ModelPointGrid.SelectedIndex]["XLXSJGBDXKCB_XXJGID"].ToString().Trim();
                entity.Param.Add("XLXSJGBDXKCB_XXJGID", selectedXXJGID);
                return base.Master_BeforeDeleteAction(sender, e);

            }
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, System.EventArgs e)
        {
            // If the base after-delete step fails, the grid is left as it was and false is passed
            // back.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(ModelPointGrid, tSession);
            // Deleted rows shift the indexes, so the old selection is cleared after rebinding.
            ModelPointGrid.SelectedIndex = -1;
            return true;
        }

        DXKCBEntity entity = new DXKCBEntity();
        /// <summary>
        /// Handed to the base as CurQueryEntity; GetSql reads the filter and sort fields through
        /// that property.
        /// </summary>
        ModelPointEntity qryEntity = new ModelPointEntity();

        /// <summary>
        /// Builds the list query. "where 1=1" lets each filter be appended with "and". For example,
        /// XLXHID "YJV" with XHJQPP "False" adds a like filter bound to "%YJV%".
        /// </summary>
        private string GetSql()
        {
            string strSQL = string.Empty;
            strSQL = @" select XLXSJGBDXKCB_XLXHID, XLXSJGBDXKCB_XXJGID, XLXSJGBDXKCB_KCHXXJGID,
                             XLXSJGBDXKCB_WHR,XLXSJGBDXKCB_WHRID,XLXSJGBDXKCB_WHSJ 
                     from XLXSJGBDXKCB 
                     where 1=1 ";

            // An empty XLXHID adds no filter, so every row is listed.
            if (!CurQueryEntity.FieldByName("XLXHID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("XHJQPP").Value.Equals("True"))
                {
                    strSQL += " and XLXSJGBDXKCB_XLXHID = :pXLXSJGBDXKCB_XLXHID";
                    entity.Param.Add("pXLXSJGBDXKCB_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value);
                }
                else
                {
                    strSQL += " and XLXSJGBDXKCB_XLXHID like :pXLXSJGBDXKCB_XLXHID";
                    entity.Param.Add("pXLXSJGBDXKCB_XLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value + "%");
                }
            }

            // PXFS "1" sorts descending. "0" and any other value sort ascending by
            // XLXSJGBDXKCB_XLXHID.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("0"))
            {
                strSQL += " order by XLXSJGBDXKCB_XLXHID ";
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("1"))
            {
                strSQL += " order by XLXSJGBDXKCB_XLXHID desc ";
            }
            else
            {
                strSQL += " order by XLXSJGBDXKCB_XLXHID ";
            }

            return strSQL;
        }
    }
}

/*
 * Lists default mapping records keyed by four IDs (XLXHID, XLGGID, XLBZID, DYDJID) in a grid, with
 * linked detail and query pages. Standard query, paging and after-delete each rebuild the query
 * text and bind values through GetSql before the grid is bound. Row binding and delete pass the
 * XLXHID and XLGGID of a row to the base page. On the first, non-postback request the page runs a
 * standard query itself.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO.Query;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.TableCache;
using System.Linq;
using System.Text;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class SalesQuoteDefaultListPage : SingleGridBase
    {
        protected gtGridView grdGrid;

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062; UMName = "销售报价业务配置";
            CurMaster = Master;
            base.ModuleGV = grdGrid;
            base.CurEntity = entity;
            base.CurQueryEntity = queryentity;
            sURLTarget = "XSBJYWPZ_MRXHDYInfo.aspx";
            sQueryURLTarget = "XSBJYWPZ_MRXHDYQuery.aspx";
            PageHeight = 500;
            PageWidth = 700;
            // The DataKeys lookups in RowDataBound and BeforeDelete rely on these key column
            // names.
            DataKeyNames = new string[] { "XLXSBJCPMRBZDY_XLXHID", "XLXSBJCPMRBZDY_XLGGID", "XLXSBJCPMRBZDY_XLBZID", "XLXSBJCPMRBZDY_DYDJID" };
            InitPage();
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        #region 基本方法和事件

        /// <summary>
        /// 在Master_OnStandardQuery,moduleGV_PageIndexChanging事件中设置实体的数据表查询语句
        /// </summary>
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            // GetSql both returns the SQL text and adds bind values to entity.Param, so it runs
            // after the entity is initialised for the current condition.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdGrid, tSession);
        }

        /// <summary>
        /// 翻页,需要重新设置数据表查询语句
        /// </summary>
        protected override void moduleGV_PageIndexChanging(Object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // Clearing the selection after paging stops a row index from the previous page from
            // staying selected.
            grdGrid.SelectedIndex = -1;
        }

        protected override void moduleGV_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                // Each data row hands its model and spec IDs to LinkPageParam before the base
                // handler builds the row.
                LinkPageParam.AddString("XLXSBJCPMRBZDY_XLXHID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJCPMRBZDY_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJCPMRBZDY_XLGGID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJCPMRBZDY_XLGGID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Reads the keys of the selected grid row, so a row must be selected before deletion
            // reaches this point.
            entity.Param.Add("XLXSBJCPMRBZDY_XLXHID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJCPMRBZDY_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJCPMRBZDY_XLGGID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJCPMRBZDY_XLGGID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 删除成功后的操作，需要重新设置数据表查询语句
        /// </summary>
        protected override Boolean Master_AfterDeleteAction(Object sender, EventArgs e)
        {
            // When the base delete reports failure, the method returns false without re-querying
            // or rebinding.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(grdGrid, tSession);
            grdGrid.SelectedIndex = -1;
            return true;
        }

        private string GetSql()
        {
            StringBuilder sql = new StringBuilder();
            // rtrim and || build a display column of the form "XLBZID|type name" from the joined
            // XLBZ row.
            sql.AppendLine(@" select XLXSBJCPMRBZDY_XLXHID,XLXSBJCPMRBZDY_XLGGID,XLXSBJCPMRBZDY_XLBZID,rtrim(XLXSBJCPMRBZDY_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZID,XLXSBJCPMRBZDY_DYDJID,");
            sql.AppendLine(@" XLXSBJCPMRBZDY_WHR,XLXSBJCPMRBZDY_WHRID,XLXSBJCPMRBZDY_WHSJ ");
            sql.AppendLine(@" from XLXSBJCPMRBZDY ");
            sql.AppendLine(@" left join XLBZ on XLBZ_XLBZID=XLXSBJCPMRBZDY_XLBZID");
            // "1=1" lets every optional filter below start with " and".
            sql.AppendLine(" where 1=1");
            // When the XLXHIDJQPP flag is not "TRUE" (case-insensitive), XLXHID is matched as a
            // substring, e.g. "YJV" becomes "%YJV%". When the flag is set, matching is exact.
            // Input with two or more comma-separated entries, such as "A,B", goes through
            // GetWhereEqual, while a single value uses "= :pXLXHID".
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sql.AppendLine(" \r\n and XLXSBJCPMRBZDY_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                string sXLXHID = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(sXLXHID))
                {
                    string[] s = sXLXHID.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (s.Length >= 2)
                    {
                        sql.AppendLine(" \r\n  and " + CMISproDataBase.GetWhereEqual("XLXSBJCPMRBZDY_XLXHID", sXLXHID));
                    }
                    else
                    {
                        sql.AppendLine("  \r\n and XLXSBJCPMRBZDY_XLXHID = :pXLXHID ");
                        entity.Param.Add("pXLXHID", sXLXHID);
                    }
                }
            }
            // DYDJID goes through GetWhereEqual, XLGG is matched as a substring of XLGGID, and
            // XLBZID must match exactly. Empty conditions add no filter.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJCPMRBZDY_DYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGG").Value.Trim()))
            {
                sql.AppendLine(" and XLXSBJCPMRBZDY_XLGGID like :pXLGGID ");
                entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGG").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLBZID").Value.Trim()))
            {
                sql.AppendLine(" and XLXSBJCPMRBZDY_XLBZID = :pXLBZID ");
                entity.Param.Add("pXLBZID", CurQueryEntity.FieldByName("XLBZID").Value.Trim());
            }
            // Sorting by all four key columns keeps the row order stable across pages.
            sql.AppendLine(" order by XLXSBJCPMRBZDY_XLXHID,XLXSBJCPMRBZDY_XLGGID,XLXSBJCPMRBZDY_XLBZID,XLXSBJCPMRBZDY_DYDJID ");
            return sql.ToString();
        }
        #endregion

        private CableSpecMapping entity = new CableSpecMapping();
        private SalesQuoteDefaultQueryEntity queryentity = new SalesQuoteDefaultQueryEntity();

    }
}

/*
 * Lists the XLXSBJXDWL rows as a grid in which each row is keyed by five columns (XLXHID, XLGGID,
 * XLBZID, DYDJID, XLYSID), with the linked detail and query pages set in Page_Load. First load,
 * standard query, paging and delete each put GetSql's text into entity.EntityTable.QuerySelSql.
 * GetSql also adds the bind values for its named parameters to entity.Param, so the text and its
 * values always land on the same entity before the grid is bound. For each data row, the five keys
 * are copied into LinkPageParam for the row links. Before a delete, the selected row's keys go
 * into entity.Param.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.UserProControl;
using System.Text;

namespace BraraRia.CableSalesQuote
{
    public class XSBJYWPZ_BJXDWLList : SingleGridBase
    {
        protected gtGridView grdGrid;

        //定义变量
        private CableQuoteItemEntity entity = new CableQuoteItemEntity(); // 单据管理实体创建
        private SalesQuoteQuery queryentity = new SalesQuoteQuery();

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062;
            base.UMName = "销售报价业务配置";//系统功能中UM_NAME
            this.CurMaster = Master;
            this.ModuleGV = this.grdGrid;

            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            base.sURLTarget = "XSBJYWPZ_BJXDWLInfo.aspx";
            base.sQueryURLTarget = "XSBJYWPZ_BJXDWLQuery.aspx";
            this.PageHeight = 500;
            this.PageWidth = 700;
            // Each name must be a column returned by GetSql, because DataKeys reads its values
            // from the bound rows. RowDataBound and BeforeDelete read these five keys by name.
            this.DataKeyNames = new string[] { "XLXSBJXDWL_XLXHID", "XLXSBJXDWL_XLGGID", "XLXSBJXDWL_XLBZID", "XLXSBJXDWL_DYDJID", "XLXSBJXDWL_XLYSID" };
            this.CanDeleteCheckedRows = true;

            base.InitPage();
            if (!this.IsPostBack)
            {                
                // Only on the first request is the grid filled here, through the same path a
                // standard query takes.
                Master_OnStandardQuery(null, null);
            }
        }
        #region 查询
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();
            // The query text is rebuilt from the current conditions on every query and is set
            // before the base handler and GridDataBind run.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);

            //根据条件绑定列表值
            entity.GridDataBind(this.grdGrid, this.tSession);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // Clearing the selection after a page change stops a row index from the old page from
            // staying selected on the new one. BeforeDelete reads SelectedIndex as the row to
            // delete.
            this.grdGrid.SelectedIndex = -1;
        }
        #endregion
        #region 显示列表
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The keys are added before the base handler runs for this row. Header, footer and
                // pager rows are skipped because they have no DataKeys entry.
                this.LinkPageParam.AddString("XLXSBJXDWL_XLXHID", this.grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJXDWL_XLXHID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJXDWL_XLGGID", this.grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJXDWL_XLGGID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJXDWL_XLBZID", this.grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJXDWL_XLBZID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJXDWL_DYDJID", this.grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJXDWL_DYDJID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJXDWL_XLYSID", this.grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJXDWL_XLYSID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion
        #region 删除
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Keys are taken from the row at SelectedIndex, trimmed, and handed to the entity
            // under the same column names before the base delete runs.
            this.entity.Param.Add("XLXSBJXDWL_XLXHID", this.grdGrid.DataKeys[this.grdGrid.SelectedIndex]["XLXSBJXDWL_XLXHID"].ToString().Trim());
            this.entity.Param.Add("XLXSBJXDWL_XLGGID", this.grdGrid.DataKeys[this.grdGrid.SelectedIndex]["XLXSBJXDWL_XLGGID"].ToString().Trim());
            this.entity.Param.Add("XLXSBJXDWL_XLBZID", this.grdGrid.DataKeys[this.grdGrid.SelectedIndex]["XLXSBJXDWL_XLBZID"].ToString().Trim());
            this.entity.Param.Add("XLXSBJXDWL_DYDJID", this.grdGrid.DataKeys[this.grdGrid.SelectedIndex]["XLXSBJXDWL_DYDJID"].ToString().Trim());
            this.entity.Param.Add("XLXSBJXDWL_XLYSID", this.grdGrid.DataKeys[this.grdGrid.SelectedIndex]["XLXSBJXDWL_XLYSID"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base after-delete step reports failure, the grid is left as it is and false
            // is passed through.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            //根据条件绑定列表值
            entity.EntityTable.QuerySelSql = GetSql();
            // GetSql is rerun here without InitEntityByCondition, so the filter is rebuilt from
            // the query entity as it stands. The grid is then rebound and the selection cleared,
            // since the selected row was the one deleted.
            entity.GridDataBind(this.grdGrid, this.tSession);
            this.grdGrid.SelectedIndex = -1;
            return true;
        }
        #endregion
        #region 类方法
        /// <summary>
        /// Builds the select text for the grid and, along the way, adds a bind value to
        /// entity.Param for each named parameter it uses. XLXSBJXDWL is left-joined to XLYSB, XLBZ
        /// and WL, so rows with no matching type, colour or material row still appear.
        /// </summary>
        private string GetSql()
        {
            StringBuilder sCmdText = new StringBuilder();
            // The XLBZID and XLYSID display columns are built as "id|name"; for example, an ID of
            // "01  " with name "A" gives "01|A". WLBM is a single space when XLXSBJXDWL_WLID is
            // null.
            sCmdText.AppendLine(" select XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_XLYSID,rtrim(XLXSBJXDWL_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZID,XLXSBJXDWL_DYDJID,rtrim(XLXSBJXDWL_XLYSID)||'|'||XLYSB_XLYSMC as XLYSID, isnull(XLXSBJXDWL_WLID,' ') as WLBM,");
            // WLXX is a single space when there is no material ID. Otherwise WL_MC, WL_GG, WL_TZ
            // and WL_CL are each trimmed and joined with two spaces, and the result is
            // right-trimmed so missing trailing parts leave no spaces at the end.
            sCmdText.AppendLine(" case when isnull(XLXSBJXDWL_WLID,' ') = ' ' then ' ' else rtrim(rtrim(isnull(WL_MC,' '))||'  '||rtrim(isnull(WL_GG,' '))||'  '||rtrim(isnull(WL_TZ,' '))||'  '||rtrim(isnull(WL_CL,' '))) end as WLXX,");
            sCmdText.AppendLine(" XLXSBJXDWL_WHR,XLXSBJXDWL_WHRID,XLXSBJXDWL_WHSJ ");
            sCmdText.AppendLine(" from XLXSBJXDWL ");
            sCmdText.AppendLine(" left join XLYSB on XLYSB_XLYSID=XLXSBJXDWL_XLYSID");
            sCmdText.AppendLine(" left join XLBZ on XLBZ_XLBZID=XLXSBJXDWL_XLBZID");
            sCmdText.AppendLine(" left join WL on WL_WLID=XLXSBJXDWL_WLID");
            // The always-true condition lets every optional filter below be appended with a
            // leading " and ".
            sCmdText.AppendLine(" where 1=1");
            #region 查询条件
            // The flag is read as text and counts as set only when it equals "TRUE" in any letter
            // case. Anything else, including an empty value, selects the contains match on the
            // model.
            if (!this.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                //型号
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sCmdText.AppendLine(" and XLXSBJXDWL_XLXHID like :pXLXHID ");
                    // For a contains match the trimmed input is wrapped in %, so "YJV" matches any
                    // model that contains YJV.
                    this.entity.Param.Add("pXLXHID", "%" + this.CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                string omvstrWhat = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(omvstrWhat))
                {
                    string[] tempDate = omvstrWhat.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // For an exact match the input is split on commas with empty pieces dropped.
                    // "YJV,VV" gives two entries and goes to GetWhereEqual with the whole trimmed
                    // string, while "YJV" gives one entry and is bound as a single equality
                    // parameter.
                    if (tempDate.Length >= 2)
                    {
                        sCmdText.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJXDWL_XLXHID", omvstrWhat));
                    }
                    else
                    {
                        sCmdText.AppendLine(" and XLXSBJXDWL_XLXHID = :pXLXHID ");
                        this.entity.Param.Add("pXLXHID", omvstrWhat);
                    }
                }
            }

            // 规格
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
            {
                // Spec here and material ID below use contains matches. Type and colour use
                // equality, and level goes through GetWhereEqual like a multi-model entry.
                sCmdText.AppendLine(" and XLXSBJXDWL_XLGGID like :pXLGGID ");
                this.entity.Param.Add("pXLGGID", "%" + this.CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%");
            }
            // 类型
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLBZ").Value.Trim()))
            {
                sCmdText.AppendLine(" and XLXSBJXDWL_XLBZID = :pXLBZID ");
                this.entity.Param.Add("pXLBZID", this.CurQueryEntity.FieldByName("XLBZ").Value.Trim());
            }
            // 级别
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                sCmdText.AppendLine(" and " +  CMISproDataBase.GetWhereEqual("XLXSBJXDWL_DYDJID", this.CurQueryEntity.FieldByName("DYDJ").Value.Trim()));                
            }
            // 颜色
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("YS").Value.Trim()))
            {
                sCmdText.AppendLine(" and XLXSBJXDWL_XLYSID = :pXLYSID ");
                this.entity.Param.Add("pXLYSID", this.CurQueryEntity.FieldByName("YS").Value.Trim());
            }
            // 物料ID
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("WLID").Value.Trim()))
            {
                sCmdText.AppendLine(" and XLXSBJXDWL_WLID like :pWLID ");
                this.entity.Param.Add("pWLID", "%" + this.CurQueryEntity.FieldByName("WLID").Value.Trim() + "%");
            }
            #endregion
            // Rows are sorted by the five key columns, in DataKeyNames order.
            sCmdText.AppendLine(" order by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID ");
            return sCmdText.ToString();
        }
        #endregion
    }
}

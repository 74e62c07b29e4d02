/*
 * Maintains cable-model extra-attribute rows in XLXHCPTXWH through a grid that also has a separate
 * query page. Query, paging and after-delete refresh each call InitEntityByCondition first, then
 * GetSql. GetSql reads the XLXHID and XLXHFJSX query fields and adds bound parameters for them.
 * Rows are keyed by model ID plus attribute, and both values feed the row links and the delete.
 * The import dialog receives btnRefresh's ClientID; that button's handler reloads the grid through
 * the paging handler.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using System;
using System.Text;
using System.Web.UI.WebControls;
namespace BraraRia.CableSalesQuote
{
    public class CableModelAttributeList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnDR;
        protected gtButton btnRefresh;
        protected gtGridView ContentGrid;

        /// <summary>
        /// entity holds the SQL, parameters and binding; qryEntity supplies the filter values
        /// GetSql reads through CurQueryEntity.
        /// </summary>
        private ProductModelAttribute entity = new ProductModelAttribute();
        private ModelTypeQueryDefs qryEntity = new ModelTypeQueryDefs();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860167;
            UMName = "线缆型号附加属性维护";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "XLXHCPTXWHInfo.aspx";
            sQueryURLTarget = "XLXHCPTXWHQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 600;
            // Lets checked rows be deleted in bulk, as well as the selected one.
            CanDeleteCheckedRows = true;
            // A composite key: a model ID alone does not identify a row, so both parts are read
            // wherever a record is addressed.
            DataKeyNames = new string[] { "XLXHCPTXWH_XLXHID", "XLXHCPTXWH_XLXHFJSX" };
            base.InitPage();

            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        public new N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (N_MODEL.Page.MasterSingleGrid)base.Master; }
        }

        #region Master_OnStandardQuery 标准查询事件
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            // Must run before GetSql, which reads CurQueryEntity to decide which filters and
            // parameters to add.
            this.InitEntityByCondition();//条件的保存
            entity.EntityTable.QuerySelSql = this.GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
        }
        #endregion

        #region ModuleGV_PageIndexChanging 表格翻页事件
        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();//条件的保存
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // Cleared because the selected index belonged to the previous page's rows.
            ContentGrid.SelectedIndex = -1;
        }
        #endregion

        #region ModuleGV_RowDataBound 行数据绑定事件
        protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Both key parts are added for every data row before the base handler runs.
                LinkPageParam.AddString("XLXHCPTXWH_XLXHID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXHCPTXWH_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXHCPTXWH_XLXHFJSX", ContentGrid.DataKeys[e.Row.RowIndex]["XLXHCPTXWH_XLXHFJSX"].ToString().Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion

        #region Master_BeforeDeleteAction 删除前的验证事件
        protected override bool Master_BeforeDeleteAction(Object sender, EventArgs e)
        {
            // The parameters are added before the base check, so they are set whether that check
            // passes or not.
            entity.Param.Add("XLXHCPTXWH_XLXHID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXHCPTXWH_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXHCPTXWH_XLXHFJSX", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXHCPTXWH_XLXHFJSX"].ToString().Trim());
            return base.Master_BeforeDeleteAction(sender, e);
        }
        #endregion

        #region Master_AfterDeleteAction 删除后事件
        protected override bool Master_AfterDeleteAction(Object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            this.InitEntityByCondition();//条件的保存
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(ContentGrid, tSession);
            // The selection is cleared after rebinding because the deleted row's position no
            // longer holds it.
            ContentGrid.SelectedIndex = -1;
            return true;
        }
        #endregion

        #region GetSql 获取查询语句（事件中）
        private string GetSql()
        {
            StringBuilder tSql = new StringBuilder();
            tSql.AppendLine(" select XLXHCPTXWH_XLXHID,XLXHCPTXWH_XLXHFJSX,");
            tSql.AppendLine(" XLXHCPTXWH_WHR,XLXHCPTXWH_WHRID,XLXHCPTXWH_WHSJ ");
            tSql.AppendLine(" from XLXHCPTXWH ");
            tSql.AppendLine(" where 1=1 ");
            //线缆型号
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                tSql.AppendLine(" and XLXHCPTXWH_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }

            //线缆附加属性
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHFJSX").Value.Trim()))
            {
                tSql.AppendLine(" and XLXHCPTXWH_XLXHFJSX like :pXLXHFJSX ");
                // Substring match: "abc" becomes "%abc%". The model ID above must match exactly.
                entity.Param.Add("pXLXHFJSX", "%" + CurQueryEntity.FieldByName("XLXHFJSX").Value.Trim() + "%");
            }
            tSql.AppendLine(" order by XLXHCPTXWH_XLXHID,XLXHCPTXWH_XLXHFJSX");
            return tSql.ToString();
        }
        #endregion

        #region btnDR_Click 导入EXCEL按钮事件
        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams Params = new TPageParams();
            Params.UrlPath = "DRXLXHCPTXWH.aspx";
            Params.Title = "导入Excel文件";
            // Passes the ClientID of the hidden refresh button to the import page.
            Params.AddString("btnRefreshCID", btnRefresh.ClientID);
            OpenDialog(Params);
        }
        #endregion
        
        #region btnRefresh_Click 刷新数据事件
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads through the paging path, which saves the conditions, rebuilds the SQL and
            // clears the selection.
            moduleGV_PageIndexChanging(null, null);
        }
        #endregion
    }
}

/*
 * Lists every XLXSBJCL material whose XLXSBJCL_BJRHQ is 'Y' against the XLXSBJFL category given in
 * the BJFLID page parameter, and a double-click on a row adds or removes that material's
 * XLXSBJFLBJRHQCL link. Page_Load connects the page to the base grid machinery and runs the query
 * on first load. The query, paging and double-click paths all rebuild the SQL through GetQuerySql,
 * which also puts the category id into entity.Param. The grid's data key is the material id, and
 * the double-click handler reads it back from the selected row.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class BJFL_BJRHQCLList : SingleGridBase
    {
        protected gtGridView ContentGrid;

        private ClassificationQuote entity = new ClassificationQuote();               
               
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860023;
            UMName = "线缆销售报价分类";                                

            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;
            DataKeyNames = new string[] { "XLXSBJCL_BJCLID" };

            // All standard toolbar buttons are turned off, including the query area, so the
            // double-click toggle is the only change this page can make.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;//隐藏查询区
                          
            InitPage();

            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((Page)this).Master; }
        }

        /// <summary>
        /// The base query runs first and the SQL is set afterwards, so the bind on the next line
        /// uses the statement from GetQuerySql.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {            
            base.Master_OnStandardQuery(sender, e);

            entity.EntityTable.QuerySelSql =GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }

        /// <summary>
        /// The SQL and its parameter are set before the base paging call so that the rebind for the
        /// new page uses them. Setting SelectedIndex to -1 keeps a row from the old page from
        /// staying selected.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);            
        }

        /// <summary>
        /// Returns the list SQL and, as a side effect, adds pBJFLID to entity.Param, so the
        /// statement only works when it is run through entity. The left join keeps every flagged
        /// material: BJRQHQ is 'Y' when a link row exists for this category, and WHRID, WHR and
        /// WHSJ then come from that link row instead of the material row.
        /// </summary>
        private string GetQuerySql()
        {
            string sSql = @" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,
  case when XLXSBJFLBJRHQCL_BJCLID is null then 'N' else 'Y' end as BJRQHQ,
  case when XLXSBJFLBJRHQCL_BJCLID is null then XLXSBJCL_WHRID else XLXSBJFLBJRHQCL_WHRID end as WHRID,
  case when XLXSBJFLBJRHQCL_BJCLID is null then XLXSBJCL_WHR else XLXSBJFLBJRHQCL_WHR end as WHR,
 case when XLXSBJFLBJRHQCL_BJCLID is null then XLXSBJCL_WHSJ else XLXSBJFLBJRHQCL_WHSJ end as WHSJ
  from XLXSBJCL 
 left join XLXSBJFLBJRHQCL on XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSBJCL_BJCLID
  where XLXSBJCL_BJRHQ='Y'
  order by XLXSBJCL_BJCLID ";
            entity.Param.Add("pBJFLID", PageParam.GetRTrimString("BJFLID"));
            return sSql;
        }

        /// <summary>
        /// Toggles the link for the selected material. An existing link is deleted; otherwise a
        /// link is inserted with the session user and the current time. If the category's
        /// XLXSBJFL_JGBTJYSS is '3', a message is shown instead and the method returns before
        /// refreshing. For example, a row showing BJRQHQ 'N' becomes 'Y' after one double-click and
        /// 'N' again after the next.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            //说明：XLXSBJFL_JGBTJYSS-表价调价因素
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            string sBJFLID= PageParam.GetRTrimString("BJFLID");
            // The key comes from DataKeyNames set in Page_Load, which holds only XLXSBJCL_BJCLID.
            string sBJCLID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJCL_BJCLID"].ToString().Trim();
            SqlBuilder existSql = new SqlBuilder(db);
            existSql.Add("select 1 from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=:pBJCLID");
            existSql.ParamByName("pBJFLID").Value = sBJFLID;
            existSql.ParamByName("pBJCLID").Value = sBJCLID;
            if (db.OpenDataSet(existSql).Tables[0].Rows.Count > 0)
            {
                SqlBuilder deleteSql = new SqlBuilder(db);
                deleteSql.Add("delete from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=:pBJCLID");
                deleteSql.ParamByName("pBJFLID").Value = sBJFLID;
                deleteSql.ParamByName("pBJCLID").Value = sBJCLID;
                db.ExecSQL(deleteSql);
            }
            else
            {
                SqlBuilder checkSql = new SqlBuilder(db);
                checkSql.Add(@"select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID and XLXSBJFL_JGBTJYSS='3'");
                checkSql.ParamByName("pBJFLID").Value = sBJFLID;
                if (db.OpenDataSet(checkSql).Tables[0].Rows.Count > 0)
                {
                    ShowMessage("价格表调价因素“3|表价(现行价)=基价(出厂价+材料价价差)&调价”暂不支持设置报价日行情材料！");
                    return;
                }
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add(@"insert into XLXSBJFLBJRHQCL(XLXSBJFLBJRHQCL_BJFLID,XLXSBJFLBJRHQCL_BJCLID,XLXSBJFLBJRHQCL_WHRID,XLXSBJFLBJRHQCL_WHR,XLXSBJFLBJRHQCL_WHSJ)");
                sql.Add(@" values(:XLXSBJFLBJRHQCL_BJFLID,:XLXSBJFLBJRHQCL_BJCLID,:XLXSBJFLBJRHQCL_WHRID,:XLXSBJFLBJRHQCL_WHR,:XLXSBJFLBJRHQCL_WHSJ)");
                sql.ParamByName("XLXSBJFLBJRHQCL_BJFLID").Value = sBJFLID;
                sql.ParamByName("XLXSBJFLBJRHQCL_BJCLID").Value = sBJCLID;
                sql.ParamByName("XLXSBJFLBJRHQCL_WHR").Value = tSession.UserName;
                sql.ParamByName("XLXSBJFLBJRHQCL_WHRID").Value = tSession.UserId;
                sql.ParamByName("XLXSBJFLBJRHQCL_WHSJ").Value = DateTime.Now;
                db.ExecSQL(sql);
            }

            // Reuses the paging override to reset the SQL and clear the selection, then
            // FormAreaUpdate redraws the form area.
            moduleGV_PageIndexChanging(null, null);
            FormAreaUpdate();
        }
    }   
}

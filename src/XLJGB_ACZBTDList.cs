/*
 * Shows, for the price table given by the JGBID page parameter, each JGCZBID and JGCZBBBID pair
 * its details use, with the latest maintenance time, and lets the user synchronize checked rows.
 * The standard toolbar buttons and row double-click are switched off, so the grid serves only for
 * selecting rows. Synchronizing reads a decimal-places option. When the JJLY parameter is "D", it
 * makes one MaterialMarketPriceList.SaveOrderDetail call; otherwise it calls
 * MaterialMarketPriceList.DoCLCB for each checked row's pair. The grid is then queried again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

using Newtonsoft.Json;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.GSysMisPro;
using BraraRia.N_PUBLIC;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLJGB_ACZBTDList : SingleGridBase
    {
        private SalesPriceDetailManager entity = new SalesPriceDetailManager();

        protected Table CustomButton;
        protected gtToolButton btnCZBTB;
        protected gtGridView grdContentGrid;


        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)(this.Page.Master); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860001;//这是菜单标识用于权限判定，如果为0或者不存在则判定为不需要权限的
            UMName = "线缆销售报价价格表";
            CurMaster = Master;
            ModuleGV = grdContentGrid;//指定模块中的GridView实例.
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;

            // Each row is keyed by JGCZBID and JGCZBBBID, which the sync handler reads from
            // DataKeys.
            DataKeyNames = new string[] { "JGCZBID", "JGCZBBBID" };

            Master.EnableNewBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableCopyBtn = false; 
            Master.EnableEditBtn = false;
            Master.EnableQueryBtn = false;
            Master.EnablePrintBtn = false;


            InitPage();//初始化页面
            // Double-click returns false on the client, so double-clicking a row does nothing.
            ModuleGV.OnClientDblClick = "return false;";

            if (!IsPostBack)
            {

                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = QuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = QuerySql();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 获得查询SQL
        /// </summary>
        /// <returns></returns>
        private string QuerySql()
        {
            // The inner query joins XLXSJGBMX to XLXSCLQD on XLXHID, XLGGID, XLBZID and DYDJID,
            // counting a null DYDJID as a space. It keeps rows whose XLXSCLQD_WPID equals 'ZZZZ'
            // and whose JGCZBID is not empty, then groups by JGCZBID and JGCZBBBID to keep the
            // latest XLXSJGBMX_WHSJ. Names are then added from XLJGCZBML by a left join.
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("   select JGCZBID,JGCZBBBID,XLJGCZBML_JGCZBMC as JGCZBMC,BJZJWHSJ ");
            sql.AppendLine("   from ( ");
            sql.AppendLine("         select XLXSCLQD_JGCZBID as JGCZBID,XLXSCLQD_JGCZBBBID as JGCZBBBID,max(XLXSJGBMX_WHSJ) as BJZJWHSJ "); //记录最后一次报价的单据
            sql.AppendLine("         from XLXSJGBMX ");
            sql.AppendLine("             left join XLXSCLQD on XLXSCLQD_XLXHID = XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID = XLXSJGBMX_XLGGID ");
            sql.AppendLine("                     and XLXSCLQD_XLBZID = XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID =  isnull(XLXSJGBMX_DYDJID,' ') ");
            sql.AppendLine("             where XLXSJGBMX_JGBID = :pJGBID  ");
            sql.AppendLine("                 and XLXSCLQD_WPID ='ZZZZ'  ");
            sql.AppendLine("                 and isnull(XLXSCLQD_JGCZBID,' ')<>' '  ");
            sql.AppendLine("             group by XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID ");
            sql.AppendLine("         ) a  ");
            sql.AppendLine("       left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            sql.AppendLine("       where 1 =1  ");
            sql.AppendLine("  order by JGCZBID,JGCZBBBID ");

            // The parameter is added on every call, since both querying and paging rebuild the SQL
            // here.
            entity.Param.Add("pJGBID",PageParam.GetRTrimString("JGBID"));
            return sql.ToString();
        }

        protected void btnCZBTB_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                ShowMessage("请勾选需要同步的记录！");
                return;
            }
            // JGBHSMW comes from option BJU002. It defaults to 5 when unset and is clamped to 0
            // through 8, so "12" becomes 8 and "-2" becomes 0.
            int JGBHSMW = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (JGBHSMW<0)
                JGBHSMW = 0;
            else if (JGBHSMW > 8)
                JGBHSMW = 8;
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sMXBH = PageParam.GetRTrimString("MXBH");
            string JGBLY = PageParam.GetRTrimString("JJLY");
            string FLMBSEQ = GetOption(100860000, "BJU003");
            string sJGCZBID = "";
            string sJGCZBBBID = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            if (grdContentGrid.CheckBox && !string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                string indexs = grdContentGrid.CheckedRowIndexs;
                String[] Idxs = indexs.Split(',');
                try
                {
                    // For source "D", a single SaveOrderDetail call handles the price table, and
                    // no checked row's keys are read.
                    if (JGBLY.Equals("D"))//报价单带入
                    {
                        MaterialMarketPriceList.SaveOrderDetail(db, sMXBH,sJGBID, false, JGBHSMW,PageParam.GetRTrimString("JSBLFS"), tSession.UserId, tSession.UserName, FLMBSEQ);
                    }
                    else
                    {
                        foreach (String iStr in Idxs)
                        {
                            // The checked indexes are comma-separated row positions on the current
                            // grid page, used to fetch that row's DataKeys.
                            int iIndex = CMISproConvert.StrToInt(iStr.Trim());
                            sJGCZBID = grdContentGrid.DataKeys[iIndex]["JGCZBID"].ToString().Trim();
                            sJGCZBBBID = grdContentGrid.DataKeys[iIndex]["JGCZBBBID"].ToString().Trim();
                            MaterialMarketPriceList.DoCLCB(db, sMXBH,sJGBID, tSession.UserId, tSession.UserName, sJGCZBID, sJGCZBBBID, JGBHSMW,PageParam.GetRTrimString("JSBLFS"), FLMBSEQ);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the handler with its message, so the completion notice and
                    // the grid refresh are skipped.
                    ShowMessage("同步出现异常，请联系系统管理员。原因：" + ex.Message);
                    return;
                }
            }
            ShowMessage("同步完成！");
            // Reuses the paging handler to rebuild the query and clear the selection after
            // syncing.
            moduleGV_PageIndexChanging(null, null);
        }
    }
}

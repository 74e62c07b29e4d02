/*
 * Lists 'JGB' price tables that the owner record, given by the JGBID and MXBH parameters, can
 * choose from, excluding the owner itself. Tables already chosen appear first, in the order they
 * are stored. The owner's comma-separated XLXSJGB_JGBIDS list is the shared state. GetJGBIDS
 * parses it into an ID→position map, which GetQuerySql uses for sorting and
 * ContentGrid_RowDoubleClick uses to toggle the clicked table in or out before writing the list
 * back. The query is assigned to the entity before every binding, as the entity is recreated with
 * each page instance.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Caching;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 产品目录选择价格表作业
    /// </summary>
    public partial class JGBML_SelJGBList : SingleGridBase
    {
        PriceTableSelectEntity entity = new PriceTableSelectEntity();

        new public MasterSingleGrid Master { get { return (MasterSingleGrid)base.Master; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            //页面初始化
            UMID = 100860018;
            UMName = "线缆销售报价价格目录";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            //设置窗口参数
            PageHeight = 600;
            PageWidth = 750;
            //关键字段
            DataKeyNames = new string[] { "XLXSJGB_JGBID" };
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;
            InitPage();
            if (!IsPostBack)
            {
                // The first request binds the grid by calling the query override directly.
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The query is set again before the base paging handler runs, and the grid selection
            // is cleared.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetQuerySql()
        {
            // Example: a stored list "T2,T1" gives {T2:"1", T1:"2"}. The query then sorts T2 and
            // T1 first (SY 'Y', PX 1 and 2), followed by all other tables with PX 0.
            Dictionary<string, string> dicSelIDS = GetJGBIDS(PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("MXBH"));
            string strSql = " select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC, ";
            if (dicSelIDS.Count > 0)
            {
                string strIDS = "";
                strSql += "case ";
                foreach (string strKey in dicSelIDS.Keys)
                {
                    if (!strIDS.Equals("")) strIDS += ",";
                    // Single quotes in each ID are doubled before it is placed inside an SQL
                    // string literal. The positions are embedded as numbers.
                    strIDS = strIDS + "'" + strKey.Replace("'", "''") + "'";
                    strSql = strSql + " when XLXSJGB_JGBID = '" + strKey.Replace("'", "''") + "' then " + dicSelIDS[strKey];
                }
                strSql += " else 0 end as PX, ";
                strSql = strSql + " case when XLXSJGB_JGBID in (" + strIDS + ") then 'Y' else 'N' end as SY ";
            }
            else
            {
                // With nothing chosen, every row gets PX 0 and SY 'N', so only start date and ID
                // decide the order.
                strSql += " 0 as PX, 'N' as SY ";
            }
            // Only tables with XLXSJGB_TJYS '1' are listed, and the owner's own ID is excluded.
            strSql = strSql + " from XLXSJGB where XLXSJGB_MXBH='JGB' and XLXSJGB_TJYS='1' and XLXSJGB_JGBID<>'" + PageParam.GetRTrimString("JGBID").Replace("'", "''") + "' ";
            // When option BJU016 is set, a table is listed only if it has no catalog or its
            // catalog passes the GetWhereEqual condition built from the option value.
            if (!GetOption("BJU016").Equals(""))
            {
                strSql = strSql + " and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", GetOption("BJU016")) + ") ";
            }
            strSql += " order by SY desc ,PX,XLXSJGB_YXQS desc,XLXSJGB_JGBID  ";
            return strSql;
        }

        /// <summary>
        /// 获取已经选择的价格表ID和选择顺序
        /// </summary>
        /// <param name="sJGBID">价格表ID</param>
        /// <param name="sMXBH">明细表ID</param>
        /// <returns></returns>
        private Dictionary<string, string> GetJGBIDS(string sJGBID, string sMXBH)
        {
            // Returns an empty map if the owner row is missing or its list is blank.
            Dictionary<string, string> dicJGBIDS = new Dictionary<string, string>();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            SQL.Add(" select XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_JGBID = :pJGBID and XLXSJGB_MXBH = :pMXBH ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet dataSet = db.OpenDataSet(SQL);
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                string strJGBIDS = dataSet.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                if (!strJGBIDS.Equals(""))
                {
                    int iPX = 1;
                    foreach (string strID in strJGBIDS.Split(','))
                    {
                        // Items are not trimmed. A repeated ID keeps its first position, but iPX
                        // still advances for it, so "A,B,A,C" gives A→1, B→2, C→4.
                        if (!dicJGBIDS.ContainsKey(strID)) dicJGBIDS.Add(strID, iPX.ToString().Trim());
                        iPX++;
                    }
                }
            }
            return dicJGBIDS;
        }

        /// <summary>
        /// Toggles the clicked table: a listed ID is removed, and any other ID is added with the
        /// position "0". Only the keys are joined back with commas, so the position values are
        /// never stored.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            string strJGBID = PageParam.GetRTrimString("JGBID");
            string strIDS = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            Dictionary<string, string> dicJGBIDS = GetJGBIDS(PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("MXBH"));
            if (dicJGBIDS.ContainsKey(strIDS)) dicJGBIDS.Remove(strIDS);
            else
            {
                 dicJGBIDS.Add(strIDS, "0");
            }
            string strJGBIDS = "";
            if (dicJGBIDS.Count > 0)
            {
                foreach (string strKey in dicJGBIDS.Keys)
                {
                    if (!strJGBIDS.Equals("")) strJGBIDS += ",";
                    strJGBIDS += strKey;
                }
            }
            SQL.Clear();
            // The update runs without a transaction. If no owner row matches JGBID and MXBH,
            // nothing changes.
            SQL.Add("update XLXSJGB set XLXSJGB_JGBIDS = :pJGBIDS where XLXSJGB_JGBID=:pJGBID and XLXSJGB_MXBH = :pMXBH");
            SQL.ParamByName("pJGBIDS").Value = strJGBIDS;
            SQL.ParamByName("pJGBID").Value = strJGBID;
            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            db.ExecSQL(SQL);
            // The cache is told that XLXSJGB changed before the grid is rebound, so the new list
            // order shows at once.
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            moduleGV_PageIndexChanging(null, null);
            base.FormAreaUpdate();
        }
    }
}

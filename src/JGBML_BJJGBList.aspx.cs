/*
 * Lists XLXSJGB rows with XLXSJGB_MXBH 'JGB' for the catalogs in the multiCPMLIDS parameter.
 * Double-clicking a row adds the caller's JGBID table to that row's comma-separated XLXSJGB_JGCIDS
 * list, or removes it if already listed. GetQuerySql is assigned to the entity before every
 * binding, because the entity is created anew with each page instance. moduleGV_RowDataBound
 * rewrites the JGCIDS cell as "ID|name" items using names loaded once per request into dicJGCID.
 * ContentGrid_RowDoubleClick works inside a transaction: it refuses duplicate products, asks
 * before replacing a table of the same catalog, updates the list, commits and then rebinds the
 * grid. btnIns opens an add dialog, and btnRefresh rebinds the grid after that dialog.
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
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 价格目录报价价格表明细作业
    /// </summary>
    public partial class JGBML_BJJGBList : SingleGridBase
    {
        JGBML_BJJGB entity = new JGBML_BJJGB();
        /// <summary>
        /// Maps each trimmed XLXSJGB_JGBID of the 'JGC' rows to its trimmed name. Being an instance
        /// field, it is filled at most once per request, on the first data row. If the query
        /// returns no rows it stays empty and is queried again for each row.
        /// </summary>
        Dictionary<string, string> dicJGCID = new Dictionary<string, string>();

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
            // The standard buttons are all off: rows are added through btnIns and changed only by
            // double-clicking.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;
            InitPage();
            if (!IsPostBack)
            {
                // The first request binds the grid by calling the query override directly with
                // null arguments.
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (dicJGCID.Count == 0)
                {
                    //获取基价价格表价ID对应的名称
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder SQL = new SqlBuilder(db);
                    SQL.Add("select XLXSJGB_JGBID,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JGC' order by XLXSJGB_JGBID");
                    DataSet dataSet = db.OpenDataSet(SQL);
                    // Dictionary.Add throws if two 'JGC' rows have the same trimmed ID.
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        dicJGCID.Add(dataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim(), dataSet.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim());
                    }
                }
                // The column is looked up by field name for every row, so the grid must contain a
                // column bound to XLXSJGB_JGCIDS; otherwise IndexOf gives -1 and the cell lookup
                // fails.
                int iGridColIdx = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("XLXSJGB_JGCIDS"));
                if (!e.Row.Cells[iGridColIdx].Text.Trim().Equals(""))
                {
                    // For example, the cell "A1,B2" with dicJGCID holding only A1→"X" becomes
                    // "A1|X,B2". IDs without a known name are kept bare, and the trailing comma is
                    // trimmed afterwards.
                    string[] strJGCIDS = e.Row.Cells[iGridColIdx].Text.Trim().Split(',');
                    string strResult = "";
                    for (int i = 0; i < strJGCIDS.Length; i++)
                    {
                        if (dicJGCID.ContainsKey(strJGCIDS[i].Trim()))
                        {
                            strResult = strResult + strJGCIDS[i].Trim() + "|" + dicJGCID[strJGCIDS[i].Trim()] + ",";
                        }
                        else
                        {
                            strResult = strResult + strJGCIDS[i].Trim() + ",";
                        }
                    }
                    e.Row.Cells[iGridColIdx].Text = strResult.TrimEnd(',');
                }
            }
            // The base handler runs after the cell text has been rewritten.
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The entity is recreated on every request, so its query must be set again before the
            // base paging handler runs. Clearing SelectedIndex drops the grid selection.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetQuerySql()
        {
            // CPML shows "catalog ID|catalog name", or a single space when XLXSJGB_CPMLID is null
            // or blank. The left join keeps price tables that have no matching catalog row.
            string strSql = " select case when isnull(XLXSJGB_CPMLID,' ')=' ' then ' ' else rtrim(XLXSJGB_CPMLID)||'|'||XLXSCPML_CPMLMC end as CPML, ";
            strSql = strSql + " XLXSJGB_JGBID,XLXSJGB_JGBMC,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGCIDS,XLXSJGB_BZ,XLXSJGB_WHR,XLXSJGB_WHSJ ";
            strSql = strSql + " from XLXSJGB left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID where XLXSJGB_MXBH='JGB' ";
            // The catalog filter is whatever CMISproDataBase.GetWhereEqual builds for
            // XLXSJGB_CPMLID from the multiCPMLIDS parameter.
            strSql = strSql + " and " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", PageParam.GetRTrimString("multiCPMLIDS"));
            // Rows are ordered by catalog, then newest start date. A null end date is treated as
            // 9999-12-31 so it sorts first among equal start dates, then rows are ordered by ID.
            strSql += " order by isnull(XLXSJGB_CPMLID,' '),XLXSJGB_YXQS desc,ISNULL(XLXSJGB_YXQZ,'9999-12-31') desc,XLXSJGB_JGBID";
            return strSql;
        }

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            // The JGBID parameter is the table being toggled in the list, and strJGBID is the
            // clicked row that owns the list.
            string strJGCID = PageParam.GetRTrimString("JGBID");
            string strJGBID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            try
            {
                // From here, every early exit and every exception rolls the transaction back; only
                // the normal path commits.
                db.BeginTrans();
                SQL.Clear();
                SQL.Add("select XLXSJGB_JGCIDS from XLXSJGB where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=:pJGBID");
                SQL.ParamByName("pJGBID").Value = strJGBID;
                DataSet dataSet = db.OpenDataSet(SQL);
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    string strJGCIDS = dataSet.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();//基价价格表
                    string strAddIDS = "";//加入的
                    string strCancelMessage = "";//取消加入问询
                    // Both sides are wrapped in commas so that only whole IDs match. With the list
                    // "A,AB,C" and the ID "AB", ",A,AB,C," becomes ",A,C," and then "A,C"; without
                    // the wrapping, "A" would also match inside "AB". Replace removes every
                    // occurrence of the ID.
                    if (("," + strJGCIDS + ",").Contains("," + strJGCID + ","))
                    {
                        strAddIDS = ("," + strJGCIDS + ",").Replace("," + strJGCID + ",", ",");
                        strAddIDS = strAddIDS.TrimStart(',').TrimEnd(',');//记录替换后反向去除前后逗号
                    }
                    else
                    {
                        //判重
                        SQL.Clear();
                        // Finds detail rows of the tables already in the list that share XLXHID,
                        // XLGGID, XLBZID and DYDJID with a detail row of the table being added.
                        // Any hit lists each conflicting row as "【table】model spec standard
                        // grade", rolls back and adds nothing.
                        SQL.Add("select XLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID");
                        SQL.Add(" from XLXSJGBMX a");
                        SQL.Add(" where " + CMISproDataBase.GetWhereEqual("a.XLXSJGBMX_JGBID", strJGCIDS));//基价价格表
                        SQL.Add("  and exists(select 1 from XLXSJGBMX b where b.XLXSJGBMX_JGBID=:pJGCID");//报价价格表
                        SQL.Add("             and b.XLXSJGBMX_XLXHID=a.XLXSJGBMX_XLXHID and b.XLXSJGBMX_XLGGID=a.XLXSJGBMX_XLGGID");
                        SQL.Add("             and b.XLXSJGBMX_XLBZID=a.XLXSJGBMX_XLBZID and b.XLXSJGBMX_DYDJID=a.XLXSJGBMX_DYDJID)");
                        SQL.Add(" order by XLXSJGBMX_JGBID,XLXSJGBMX_XH");
                        SQL.ParamByName("pJGCID").Value = strJGCID;//报价价格表
                        DataSet dSet = db.OpenDataSet(SQL);
                        if (dSet.Tables[0].Rows.Count > 0)
                        {
                            string strMessage = "与已有基价价格表存在重复产品，无法加入报价价格表！";
                            for (int i = 0; i < dSet.Tables[0].Rows.Count; i++)
                            {
                                strMessage = strMessage + "\r\n【" + dSet.Tables[0].Rows[i]["XLXSJGBMX_JGBID"].ToString().Trim() + "】" +
                                    dSet.Tables[0].Rows[i]["XLXSJGBMX_XLXHID"].ToString().Trim() + " " +
                                    dSet.Tables[0].Rows[i]["XLXSJGBMX_XLGGID"].ToString().Trim() + " " +
                                    dSet.Tables[0].Rows[i]["XLXSJGBMX_XLBZID"].ToString().Trim() + " " +
                                    dSet.Tables[0].Rows[i]["XLXSJGBMX_DYDJID"].ToString().Trim();
                            }
                            ShowMessage(strMessage);
                            db.RollbackTrans();
                            return;
                        }

                        //如果当前价格目录已经存在价格表，询问是否替换
                        SQL.Clear();
                        // Splits the tables already listed into those whose catalog equals the
                        // singleCPMLID parameter, which are to be replaced, and all others, which
                        // are kept.
                        SQL.Add("select XLXSJGB_JGBID,XLXSJGB_CPMLID from XLXSJGB where 1=1 and " + CMISproDataBase.GetWhereEqual("XLXSJGB_JGBID", strJGCIDS));//基价价格表
                        SQL.Add(" order by XLXSJGB_JGBID");
                        DataSet dSett = db.OpenDataSet(SQL);
                        string strTHJGCIDS = "";
                        string strBHTHJGBIDS = "";
                        for (int i = 0; i < dSett.Tables[0].Rows.Count; i++)
                        {
                            if (dSett.Tables[0].Rows[i]["XLXSJGB_CPMLID"].ToString().Trim().Equals(PageParam.GetRTrimString("singleCPMLID")))
                            {
                                strTHJGCIDS = strTHJGCIDS + dSett.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + ",";
                            }
                            else
                            {
                                strBHTHJGBIDS = strBHTHJGBIDS + dSett.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + ",";
                            }
                        }
                        strTHJGCIDS = strTHJGCIDS.TrimEnd(',');
                        strBHTHJGBIDS = strBHTHJGBIDS.TrimEnd(',');
                        // Example: the list is "J1,J2", J1 has the singleCPMLID catalog and J3 is
                        // being added. strTHJGCIDS becomes "J1", strAddIDS becomes "J2,J3", and a
                        // confirmation is required. If no table matches, the new ID is simply
                        // appended ("J1,J2,J3"); an empty list gives just "J3".
                        if (!strTHJGCIDS.Equals(""))
                        {
                            strCancelMessage = string.Format("价格表【{0}】已经作为产品目录【{1}】的基价价格表加入报价价格表，是否替换为当前价格表【{2}】？", strTHJGCIDS, PageParam.GetRTrimString("singleCPMLID"), strJGCID);
                            if (strBHTHJGBIDS.Equals("")) strAddIDS = strJGCID;
                            else strAddIDS = strBHTHJGBIDS + "," + strJGCID;
                        }
                        else
                        {
                            if (strJGCIDS.Equals("")) strAddIDS = strJGCID;
                            else strAddIDS = strJGCIDS + "," + strJGCID;
                        }
                    }
                    // The first run finds no answer, so it asks, rolls back and returns. A later
                    // run of this handler reads the answer: N clears it and stops, while Y clears
                    // it and goes on to the update. All queries are run again on that later run,
                    // so the lists are rebuilt from current data.
                    if (!strCancelMessage.Equals(""))
                    {
                        Confirm.Register("ask", strCancelMessage);
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        if (Confirm.GetValue("ask").Trim().Equals(""))
                        {
                            Confirm.Ask("ask");
                            db.RollbackTrans();
                            return;
                        }
                        else if (Confirm.GetValue("ask").Trim().Equals("N"))
                        {
                            Confirm.Clear();
                            db.RollbackTrans();
                            return;
                        }
                        else if (Confirm.GetValue("ask").Trim().Equals("Y"))
                        {
                            Confirm.Clear();
                        }
                    }
                    SQL.Clear();
                    // If the owning row was not found earlier, no update happens, but the empty
                    // transaction is still committed.
                    SQL.Add("update XLXSJGB set XLXSJGB_JGCIDS=:pJGCIDS where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=:pJGBID");
                    SQL.ParamByName("pJGCIDS").Value = strAddIDS;
                    SQL.ParamByName("pJGBID").Value = strJGBID;
                    db.ExecSQL(SQL);
                }
                db.CommitTrans();
                // Table XLXSJGB is reported as changed only after the commit succeeds.
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            }
            catch (Exception ex)
            {
                // An exception's message is shown and the work is rolled back. Execution then
                // continues to the rebind below.
                ShowMessage(ex.Message);
                db.RollbackTrans();
            }
            // The grid is rebound after a commit or an exception; the early returns above skip
            // this.
            moduleGV_PageIndexChanging(null, null);
            base.FormAreaUpdate();
        }

        /// <summary>
        /// Opens JGBMLInfo.aspx in add mode with FLID=JGB and FROM=BJJGBList. DefCPMLID is passed
        /// only when multiCPMLIDS holds a single value, that is, one with no comma. btnRefresh's
        /// client ID is handed to the dialog, and its handler rebinds the grid.
        /// </summary>
        protected void btnIns_Click(object sender, EventArgs e)
        {
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "JGBMLInfo.aspx";
            pageParams.CallAction = TPageCallAction.Add;
            pageParams.AddString("FLID", "JGB");
            pageParams.AddString("FROM", "BJJGBList");
            if (!PageParam.GetRTrimString("multiCPMLIDS").Contains(",")) pageParams.AddString("DefCPMLID", PageParam.GetRTrimString("multiCPMLIDS"));
            OpenDialogClickBtn(pageParams, btnRefresh.ClientID);
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Rebinds through the paging override, which sets the query again first.
            moduleGV_PageIndexChanging(null, null);
        }
    }
}

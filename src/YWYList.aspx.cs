/*
 * Lists sales staff in a grid with search, sorting, paging and delete, building its SELECT from
 * the filter fields of a query entity. Page_Load hands the grid, entity, query entity and target
 * pages to the SingleGridBase base class, then on the first request sets the default sort and runs
 * the first query. Each path that reloads data (standard query, paging, after delete) first calls
 * InitEntityByCondition and then GetSQL, which writes the SQL text and adds its bind parameters to
 * entity.Param. While rows bind, the comma-separated region IDs in column 7 are expanded into
 * "id|name" pairs, with one KHDQ lookup per ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO.Other;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.GQuery;
using BraraRia.N_MISPRO.Data;
using System.Text;
using BraraRia.N_MISPRO.FlowContent;
using BraraRia.N_MODEL.Classes;
using BraraRia.N_MODEL.Common;
using BraraRia.N_PUBLIC.CommonPublic;
using BraraRia.N_PUBLIC.Configs;
using BraraRia.N_PUBLIC.FileExcel;
using BraraRia.N_PUBLIC.UPublic;
using BraraRia.N_PUBLIC.UPublic.CheckException;
using System.Web.SessionState;

namespace BraraRia.CableSalesQuote
{
    public class YWYList : SingleGridBase
    {        
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Row entity whose EntityTable.QuerySelSql and Param collection each query and delete path
        /// fills before acting.
        /// </summary>
        XSY entity = new XSY();
        /// <summary>
        /// Holds the search fields (SFTY, XSQY, BMID, PXFS and others) that GetSQL reads through
        /// CurQueryEntity.
        /// </summary>
        SalesPersonQuery qryEntity = new SalesPersonQuery();
        /// <summary>
        /// Hides the base Master so this page sees its master page typed as MasterSingleGrid; the
        /// cast fails at run time if the page uses another master.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return ((MasterSingleGrid)base.Master);
            }
        }
        /// <summary>
        /// The base-class settings are assigned on every request, postbacks included, before
        /// InitPage runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860006;
            UMName = "线缆销售报价销售员";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "YWYInfo.aspx";
            sQueryURLTarget = "YWYQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            DataKeyNames = new string[] { "XSY_TXY" };
            if (!IsPostBack)
            {
                // Only on the first load, so a sort order the user picks later survives postbacks;
                // "XM" sorts by XSY_TXY in GetSQL.
                CurQueryEntity.FieldByName("PXFS").Value = "XM";
            }
            InitPage();
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        /// <summary>
        /// The SQL and its parameters are set before the base query runs and before the grid is
        /// bound to the result.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Passes the selected row's key to the delete as a parameter; this needs a selected
            // row, because SelectedDataKey is null when none is selected.
            entity.Param.Add("XSY_TXY", grdContentGrid.SelectedDataKey["XSY_TXY"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base step reports failure, the grid is neither reloaded nor cleared.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Clears the selection so the deleted row's old index does not point at another row in
            // the reloaded data.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        protected override void moduleGV_Sorting(object sender, GridViewSortEventArgs e)
        {
            base.moduleGV_Sorting(sender, e);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // An empty GridView cell renders as "&nbsp;", so both it and the empty string are
                // left unchanged.
                if (e.Row.Cells[7].Text.Trim() != "" && e.Row.Cells[7].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[7].Text = GetDQXX(e.Row.Cells[7].Text.Trim());
                }
                // Stores this row's XSY_TXY key in LinkPageParam before the base handler, which
                // runs after this block.
                LinkPageParam.AddString("XSY_TXY", grdContentGrid.DataKeys[e.Row.RowIndex]["XSY_TXY"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebuilds the SQL and parameters before the base handler changes the page, and drops
            // the selection so it does not carry over to the new page.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        private string GetSQL()
        {
            StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendLine("select XSY_TXY, XSY_ZJM, XSY_ZZ, XSY_SJ, XSY_DH, XSY_WHR, XSY_WHRID, XSY_WHSJ, XSY_XSYBH, XSY_QYRQ, XSY_TYRQ, XSY_TYBZ,");
            // A null or blank XSY_BMID gives a single space; otherwise the column reads as
            // "ID|department name". XSQY and XSY_YH below use the same pattern.
            strSql.AppendLine(" case isnull(XSY_BMID,' ') when ' ' then ' ' else rtrim(XSY_BMID)||'|'||BM_MC end as XSBM, ");
            strSql.AppendLine(" case isnull(XSY_XSQYID,' ') when ' ' then ' ' else rtrim(XSY_XSQYID)||'|'||XSQY_XSQYMC end as XSQY, ");
            strSql.AppendLine(" XSY_DQ, ");
            strSql.AppendLine("       XSY_RSGWMC, XSY_SJXSYBH, SJ.SJXSYMC as SJXSYMC,");            
            strSql.AppendLine("       XSY_RYID,XSY_GH,XSY_RYMC,case isnull(XSY_GH,' ') when ' ' then ' ' else rtrim(XSY_GH)||'|'||rtrim(XSY_RYMC) end as XSY_YH ");
            strSql.AppendLine("from XSY ");
            strSql.AppendLine("left join BM on BM_BMID=XSY_BMID ");
            strSql.AppendLine("left join XSQY on XSQY_XSQYID=XSY_XSQYID ");
            strSql.AppendLine(" ");
            // Self-join: each row's XSY_SJXSYBH is matched to another row's XSY_XSYBH, and that
            // row's XSY_TXY comes back as SJXSYMC.
            strSql.AppendLine("left join (select XSY_TXY as SJXSYMC, XSY_XSYBH as XSYBH from XSY) SJ on SJ.XSYBH=XSY_SJXSYBH ");
            // "1=1" lets each filter below start with "and" whether or not filters come before it.
            strSql.AppendLine("where 1=1 ");
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("SFTY").Value.Trim()))
            {
                // A null XSY_TYBZ counts as 'N'.
                strSql.AppendLine(" and isnull(XSY_TYBZ,'N') = :pSFTY ");
                entity.Param.Add("pSFTY", CurQueryEntity.FieldByName("SFTY").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XSQY").Value.Trim()))
            {
                strSql.AppendLine(" and " + CMISproDataBase.GetWhereLead("XSY_XSQYID", CurQueryEntity.FieldByName("XSQY").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BMID").Value.Trim()))
            {
                strSql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XSY_BMID", CurQueryEntity.FieldByName("BMID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XSYBM").Value.Trim()))
            {
                strSql.AppendLine("and  XSY_XSYBH like :pXSY_XSYBH ");
                // Wrapped in % on both sides, so the value matches anywhere in the field; the
                // other LIKE filters below do the same.
                entity.Param.Add("pXSY_XSYBH", "%" + CurQueryEntity.FieldByName("XSYBM").Value.ToString().Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XSYXM").Value.Trim()))
            {
                strSql.AppendLine("and  XSY_TXY like :pXSY_TXY ");
                entity.Param.Add("pXSY_TXY", "%" + CurQueryEntity.FieldByName("XSYXM").Value.ToString().Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("SJXSYBM").Value.Trim()))
            {
                strSql.AppendLine("and  XSY_SJXSYBH like :pXSY_SJXSYBH ");
                entity.Param.Add("pXSY_SJXSYBH", "%" + CurQueryEntity.FieldByName("SJXSYBM").Value.ToString().Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("SJXSYXM").Value.Trim()))
            {
                strSql.AppendLine("and  SJXSYMC like :SJXSYMC ");
                entity.Param.Add("SJXSYMC", "%" + CurQueryEntity.FieldByName("SJXSYXM").Value.ToString().Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("GH").Value.Trim()))
            {
                strSql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XSY_GH", CurQueryEntity.FieldByName("GH").Value.Trim()));
            }  
            // PXFS picks the sort order: "XM" sorts by XSY_TXY, "BH" by number, "QYXSY" by region
            // then number, "BMXSY" by department then number, and any other value falls back to
            // XSY_TXY.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("XM"))
            {
                strSql.AppendLine(" order by XSY_TXY");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("BH"))
            {
                strSql.AppendLine(" order by XSY_XSYBH");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("QYXSY"))
            {
                strSql.AppendLine(" order by XSY_XSQYID,XSY_XSYBH");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("BMXSY"))
            {
                strSql.AppendLine(" order by XSY_BMID,XSY_XSYBH");
            }
            else
            {
                strSql.AppendLine(" order by XSY_TXY");
            }    
            return strSql.ToString();
        }
        /// <summary>
        /// Turns "01, 02" into "01|A,02|B", where A and B are the KHDQ_DQMC names that GetDQMC
        /// finds, or empty text when none is found. Each piece is trimmed, and TrimEnd removes the
        /// trailing comma. An empty piece, as in "01,", still yields a "|" entry.
        /// </summary>
        private string GetDQXX(string sDQIDList)
        {
            string sDQID = sDQIDList.Trim();
            string[] arrDQID;
            string sDQ = "";
            char[] cSplit = { ',' };
            arrDQID = sDQID.Split(cSplit);
            for (int i = 0; i < arrDQID.Length; i++)
            {
                sDQ = sDQ
                    + arrDQID[i].Trim() + "|"
                    + GetDQMC(arrDQID[i].Trim()) + ",";
            }
            return sDQ.TrimEnd(cSplit);
        }
        private string GetDQMC(string sDQID)
        {
            // Opens a separate query on the "DBERP" database each time it is called, once for
            // every region ID in every bound row.
            TDatabase myDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(myDatabase);
            qry.Add("select KHDQ_DQMC from KHDQ where KHDQ_DQID=:pDQID ");
            qry.ParamByName("pDQID").Value = sDQID.Trim();
            DataSet ds = myDatabase.OpenDataSet(qry);
            string sResult = "";
            // An ID with no KHDQ row gives an empty name rather than an error, and only the first
            // matching row is used.
            if (ds.Tables[0].Rows.Count > 0)
            {
                sResult = ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return sResult;
        }
    }
}

/*
 * Shows a read-only dialog grid. Page_Load turns off every master toolbar button and row
 * double-click, then queries once on the first request. GetSql pairs XLJGCZBNR rows of the table
 * and version named in PageParam (JGCZBID, JGCZBBBID) with XLXSCLQD rows that point at some other
 * table and version but share the same XLXHID, XLGGID, XLBZID and DYDJID values. The two button
 * handlers write "Y" or "N" into an owner control, optionally click an owner button and close the
 * dialog. Both the owner control and the owner button are named in PageParam.
 */
using System;
using System.Text;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价结构尺重表
    /// </summary>
    public class PriceSplitList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected System.Web.UI.WebControls.Table tblToolButton;
        protected BraraRia.N_CONTROL.gtToolButton btnYesSplit;
        protected BraraRia.N_CONTROL.gtToolButton btnNoSplit;
        protected BraraRia.N_CONTROL.gtGridView grdGRID;

        /// <summary>
        /// Handed to the base as CurEntity; GetSql's text is stored in its EntityTable before each
        /// query.
        /// </summary>
        private PriceSplitEntity entity = new PriceSplitEntity();

        public new BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";
            CurMaster = Master;
            ModuleGV = grdGRID;
            CurEntity = entity;

            PageHeight = 600;
            PageWidth = 750;
            // Every master button is turned off before InitPage, so the page only lists rows.
            Master.EnableQueryBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableDeleteBtn = false;

            base.InitPage();

            // Client script that returns false on double-click, so double-clicking a row does
            // nothing.
            ModuleGV.OnClientDblClick = "return false;";

            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql =GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdGRID, tSession);
        }

        /// <summary>
        /// Paging runs the query again with the same SQL, and the selection is cleared because the
        /// row indexes now belong to another page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            grdGRID.SelectedIndex = -1;
        }

        private string GetSql()
        {
            // Option is either "A" or "B" and decides how the size text in XLJGCZBNR_LMNR02 is
            // normalised, both in the select list and in the join condition.
            string Option = base.GetOption(100860020, "XLJGU007");
            // The IDs are formatted straight into SQL literals, so every single quote is doubled
            // first.
            string sJGCZBID = PageParam.GetRTrimString("JGCZBID").Replace("'", "''");
            string sJGCZBBBID = PageParam.GetRTrimString("JGCZBBBID").Replace("'", "''");

            System.Text.StringBuilder SQL = new System.Text.StringBuilder();
            // Builds "ID|version" strings, so one value comparison can match a table and its
            // version together.
            SQL.AppendLine(" select rtrim(XLJGCZBNR_JGCZBID)||'|'||rtrim(XLJGCZBNR_JGCZBBBID) as DPSCZB ,  ");
            SQL.AppendLine("XLXHJGCZBML_JGCZBXH,XLJGCZBNR_DRHH AS DPSHH,");
            SQL.AppendLine("XLXHJGCZBML_XLXHID AS XLXHID,   ");
            // Option "A": x becomes X, X becomes *, and * becomes ×, so "3x2.5" reads "3×2.5".
            // Option "B" ends every form as *, so "3×2.5" reads "3*2.5". With any other Option
            // there is no XLGGID column and no size condition.
            if (Option.Equals("A"))
                SQL.AppendLine("   REPLACE(REPLACE(REPLACE(XLJGCZBNR_LMNR02,'x','X'),'X','*'),'*','×') as XLGGID, ");
            else if (Option.Equals("B"))
                SQL.AppendLine("    REPLACE(REPLACE(REPLACE(XLJGCZBNR_LMNR02,'x','X'),'X','*'),'×','*') as XLGGID,");
            SQL.AppendLine("rtrim(XLXHJGCZBML_XLBZID)||'|'|| rtrim(XLBZ_XLBZLXMC) AS XLBZID,XLXHJGCZBML_DYDJID AS DYDJID, ");
            SQL.AppendLine("rtrim(XLXSCLQD_JGCZBID)||'|'||rtrim(XLXSCLQD_JGCZBBBID) as YPSCZB, ");
            SQL.AppendLine("XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH AS YPSHH");
            // XLXSCLQD is joined to XLJGCZBNR through the where conditions below. The left joins
            // keep rows that have no matching XLXHJGCZBML or XLBZ row, and those columns come back
            // null.
            SQL.AppendLine("from XLXSCLQD,XLJGCZBNR");
            SQL.AppendLine(" left join XLXHJGCZBML on XLXHJGCZBML_JGCZBID=XLJGCZBNR_JGCZBID and XLXHJGCZBML_XLXHID=XLJGCZBNR_LMNR01");
            SQL.AppendLine("                        and XLXHJGCZBML_DYDJID=XLJGCZBNR_LMNR04 and XLXHJGCZBML_XLBZID=XLJGCZBNR_LMNR03");
            SQL.AppendLine("left join  XLBZ ON XLBZ_XLBZID=XLXHJGCZBML_XLBZID    ");
            // The "in" list holds a single value, so the first condition keeps only the requested
            // table and version, and the second drops XLXSCLQD rows that already point at it.
            SQL.AppendLine(string.Format("where rtrim(XLJGCZBNR_JGCZBID)||'|'||rtrim(XLJGCZBNR_JGCZBBBID) in (rtrim('{0}')||'|'||rtrim('{1}'))",
                sJGCZBID, sJGCZBBBID));
            SQL.AppendLine(string.Format("  and rtrim(XLXSCLQD_JGCZBID)||'|'||rtrim(XLXSCLQD_JGCZBBBID) not in (rtrim('{0}')||'|'||rtrim('{1}')) ", 
                sJGCZBID, sJGCZBBBID));
            SQL.AppendLine(" and XLJGCZBNR_LMNR01=XLXSCLQD_XLXHID  ");
            if (Option.Equals("A"))
                SQL.AppendLine("  and REPLACE(REPLACE(REPLACE(XLJGCZBNR_LMNR02,'x','X'),'X','*'),'*','×') =XLXSCLQD_XLGGID ");
            else if (Option.Equals("B"))
                SQL.AppendLine("and REPLACE(REPLACE(REPLACE(XLJGCZBNR_LMNR02,'x','X'),'X','*'),'×','*') =XLXSCLQD_XLGGID ");
            SQL.AppendLine("  and XLJGCZBNR_LMNR03=XLXSCLQD_XLBZID   ");
            SQL.AppendLine("  and XLJGCZBNR_LMNR04=XLXSCLQD_DYDJID  ");
            // Keeps only XLXSCLQD rows whose WPID is null or equal to 'ZZZZ'.
            SQL.AppendLine(" and isnull(XLXSCLQD_WPID,'ZZZZ')='ZZZZ' ");
            SQL.AppendLine(" order by XLJGCZBNR_JGCZBID,XLJGCZBNR_JGCZBBBID,XLJGCZBNR_DRHH");

            return SQL.ToString();
        }

        /// <summary>
        /// Sends "Y" back to the owner page. Each step runs only if its PageParam key is present,
        /// and Execute is called after all the steps have been added.
        /// </summary>
        protected void btnFGCFCP_Click(object sender, EventArgs e)
        {
            DialogOperationScript DialogOp = new DialogOperationScript(this);
            if (this.PageParam.ContainsKey("txtFGBZ"))
                DialogOp.SetOwnerControlValue(this.PageParam.GetRTrimString("txtFGBZ"), "Y");
            if (this.PageParam.ContainsKey("btnCRCLQD"))
                DialogOp.ClickOwnerButton(this.PageParam.GetRTrimString("btnCRCLQD"));
            DialogOp.CloseSelf();
            DialogOp.Execute();
        }
        /// <summary>
        /// Does the same as the "Y" handler but writes "N" to the owner control.
        /// </summary>
        protected void btnTGCFCP_Click(object sender, EventArgs e)
        {
            DialogOperationScript DialogOp = new DialogOperationScript(this);
            if (this.PageParam.ContainsKey("txtFGBZ"))
                DialogOp.SetOwnerControlValue(this.PageParam.GetRTrimString("txtFGBZ"), "N");
            if (this.PageParam.ContainsKey("btnCRCLQD"))
                DialogOp.ClickOwnerButton(this.PageParam.GetRTrimString("btnCRCLQD"));
            DialogOp.CloseSelf();
            DialogOp.Execute();

        }
    }
}

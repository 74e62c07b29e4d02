/*
 * Dialog that spreads the amount in txtDCKJF over the small 中压 line groups of one quote (page
 * parameter BJDID) and writes the rate into the factor column picked by YZID. On first load the
 * amount comes from option BJU039. txtDCKJF_OnTextChanged then computes the totals and a uniform
 * rate and runs the grid query from GetSQL, and the grid shows per-group rates. btnOK_Click reruns
 * the grouping, writes the uniform or per-group rate into XLXSBJDYZZ0 and triggers the quote
 * recalculation. GetSQL and the two inline queries share joins, filters and having clause, so the
 * grid matches what is written only while they agree.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_YZ_KJFInfo : SingleGridBase
    {
        /// <summary>
        /// Entity behind the grid; GetSQL adds the pBJDID parameter to this object.
        /// </summary>
        private XLBJD_YZ_KJF entity = new XLBJD_YZ_KJF();
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";
            base.CurMaster = Master;
            base.ModuleGV = grdContentGrid;
            base.CurEntity = entity;
            PageHeight = 600;
            PageWidth = 700;
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableQueryBtn = false;
            Master.EnablePrintBtn = false;
            // BJSL is a data key so moduleGV_RowDataBound can read each group's summed quantity
            // through DataKeys.
            this.DataKeyNames = new string[] { "XLXHID", "XLGGID", "XLBZID", "DYDJID", "BJSL", "MMKJF" };
            base.InitPage();
            if (!IsPostBack)
            {
                // On first load only, option BJU039 seeds the amount. BJU047 picks the mode: "T"
                // ticks chkTS (uniform rate) and any other value ticks chkFGGS (per-group rate).
                double BJU039 = CMISproConvert.StrToFloat(GetOption("BJU039"));
                string BJU047 = GetOption("BJU047");
                if (BJU047=="T") chkTS.Checked = true;
                else chkFGGS.Checked = true;
                txtDCKJF.Value = BJU039;
                // Called directly with null arguments so the totals and the grid are filled before
                // the user edits anything.
                this.txtDCKJF_OnTextChanged(null, null);
            }
        }

        /// <summary>
        /// Fresh SQL from GetSQL is installed before the base query handler runs; the grid is then
        /// bound through the entity with the session.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(this.grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The shown rate is the amount divided by the group's normalised quantity, rounded
                // to 2 places, and 0 when either is not positive. For example, amount 200 and BJSL
                // 300 give 0.67. It replaces the 0.0 placeholder in cell 5 whichever mode box is
                // ticked.
                double BJSL = CMISproConvert.StrToFloat(grdContentGrid.DataKeys[e.Row.RowIndex]["BJSL"].ToString().Trim());
                double MMKJF = 0;
                if (BJSL > 0 && txtDCKJF.Value>0)
                { 
                    MMKJF = txtDCKJF.Value / BJSL;
                    MMKJF = NumberUtils.RoundX(MMKJF, 2);
                }
                e.Row.Cells[5].Text = MMKJF.ToString("F2");
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();
            // The SQL is rebuilt so the base handler requeries the same quote on the new page. The
            // selection is dropped so its index does not point at a row on another page.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// Returns one row per model, spec, XLBZID and voltage for the quote's lines. Specs are
        /// reached through the substitution table XLXSBJXLGGTHB. The catalog is the
        /// voltage-specific XLXSBJXHML row (XHMLA), falling back to the blank-voltage row (XHMLB).
        /// </summary>
        private string GetSQL()
        {
            string BJDID = PageParam.GetRTrimString("BJDID");
            StringBuilder sqlsb = new StringBuilder();

            sqlsb.AppendLine("select XLXSBJDMX_XLXHID as XLXHID, XLXSBJDMX_XLGGID as XLGGID, XLXSBJDMX_XLBZID as XLBZID, XLXSBJDMX_DYDJID as DYDJID,");
            // Quantities are normalised before summing: 千米, Km and 公里 are multiplied by 1000, 百米
            // by 100, and any other unit is taken as is.
            sqlsb.AppendLine("       sum(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) as BJSL,");
            // Placeholder column; moduleGV_RowDataBound writes the real rate into the grid.
            sqlsb.AppendLine("       0.0 as MMKJF");
            sqlsb.AppendLine("from XLXSBJDMX ");
            sqlsb.AppendLine("left join XLXHB on XLXSBJDMX_XLXHID=XLXHB_XLXHID");
            sqlsb.AppendLine("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID");
            sqlsb.AppendLine("left join XLGGB on XLGGB_XLGGID= XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ=isnull(XLXHB_XLGGJDGZ,'0')");
            sqlsb.AppendLine("left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')");
            sqlsb.AppendLine("left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' ' ");
            sqlsb.AppendLine("left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end");
            sqlsb.AppendLine("where XLXSBJDMX_BJDID=:pBJDID and (XLGGB_GGZXS=3 or XLGGB_GGZXS=1) and XLXSCPML_CPMLMC like '%中压%'");
            sqlsb.AppendLine("group by XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID,XLGGB_GGZXS");
            // A group is kept only if small: under 300 for GGZXS 3, under 500 for GGZXS 1. For
            // example, 0.25 千米 of a GGZXS 3 spec sums to 250 and stays; 0.4 千米 (400) is dropped.
            sqlsb.AppendLine("having  (XLGGB_GGZXS = 3 AND SUM(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) < 300)");
            sqlsb.AppendLine("    OR (XLGGB_GGZXS = 1 AND SUM(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) < 500)");
            sqlsb.AppendLine("order by XLXSBJDMX_XLXHID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID");

            // The quote id is bound as a parameter on the entity rather than placed in the SQL
            // text.
            entity.Param.Add("pBJDID", BJDID);
            return sqlsb.ToString();
        }
        /// <summary>
        /// When the grouping query returns no groups, nothing is written and the dialog just
        /// closes.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            string BJDID = PageParam.GetRTrimString("BJDID");
            string YZID = PageParam.GetRTrimString("YZID");
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlcz = new SqlBuilder(tdb);
            sqlcz.Clear();
            sqlcz.Add(@"  select sum(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) as BJSL,XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID,XLGGB_GGZXS
                        from XLXSBJDMX 
                        left join XLXHB on XLXSBJDMX_XLXHID=XLXHB_XLXHID
                        left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID
                        left join XLGGB on XLGGB_XLGGID= XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ=isnull(XLXHB_XLGGJDGZ,'0')
                        left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')
                        left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' ' 
                        left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end
                        where XLXSBJDMX_BJDID=:pBJDID and (XLGGB_GGZXS=3 or XLGGB_GGZXS=1) and XLXSCPML_CPMLMC like '%中压%'
                        group by XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID,XLGGB_GGZXS
                        having  (XLGGB_GGZXS = 3 AND SUM(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) < 300)
                            OR (XLGGB_GGZXS = 1 AND SUM(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) < 500)");
            sqlcz.ParamByName("pBJDID").Value = BJDID;
            DataSet dscz = tdb.OpenDataSet(sqlcz);
            if (dscz.Tables[0].Rows.Count > 0)
            {
                // YZID with every "BJ" removed becomes part of a column name, which cannot be
                // bound as a parameter, so only letters, digits and underscores pass. For example,
                // "BJ12" targets XLXSBJDYZZ0_YZZ12.
                if (!Regex.IsMatch(YZID.Replace("BJ", ""), "^[A-Za-z0-9_]+$"))
                    throw new Exception("报价因子参数无效！");
                sqlcz.Clear();
                // The factor is cleared for every line of the quote first, so lines outside the
                // qualifying groups end with 0 instead of an earlier value.
                sqlcz.Add("update XLXSBJDYZZ0  ");
                sqlcz.Add(string.Format(" set XLXSBJDYZZ0_YZZ{0}=0 ", YZID.Replace("BJ", "")));
                sqlcz.Add(" where XLXSBJDYZZ0_BJDID=:pBJDID ");
                sqlcz.ParamByName("pBJDID").Value = BJDID;
                tdb.ExecSQL(sqlcz);

                for (int i = 0; i < dscz.Tables[0].Rows.Count; i++)
                {
                    double BJSL = CMISproConvert.StrToFloat(dscz.Tables[0].Rows[i]["BJSL"].ToString().Trim());
                    double DJ = 0;
                    // Uses the per-group rate (amount / group quantity, 2 places). With chkTS
                    // ticked, txtTSKJF replaces it, but only inside this branch, so zero quantity
                    // or amount still yields 0. With neither box ticked the per-group rate is
                    // used.
                    if (BJSL > 0 && txtDCKJF.Value > 0)
                    {
                        DJ = txtDCKJF.Value / BJSL;
                        DJ = NumberUtils.RoundX(DJ, 2);
                        if (chkTS.Checked) DJ = txtTSKJF.Value;
                    }
                    string JXHID = dscz.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim();
                    string XLGGID = dscz.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim();
                    string XLBZID = dscz.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim();
                    string DYDJID = dscz.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim();
                    sqlcz.Clear();
                    // The merge matches the factor rows to each detail line of this group by quote
                    // id and line number XH. It only updates matched rows and never inserts;
                    // round(:pDJ,2) stores 2 decimals.
                    sqlcz.Add(@" 	merge into XLXSBJDYZZ0 tar
	                            USING ( SELECT XLXSBJDMX_BJDID, XLXSBJDMX_XH,XLXSBJDMX_BJSL FROM XLXSBJDMX
			                            WHERE XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XLXHID = :pXLXHID AND XLXSBJDMX_XLGGID = :pXLGGID 
				                             AND XLXSBJDMX_XLBZID = :pXLBZID  AND XLXSBJDMX_DYDJID = :pDYDJID ) sor
	                            on(
                                    XLXSBJDYZZ0_BJDID=:pBJDID
		                            and  XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID
		                            and XLXSBJDYZZ0_XH=XLXSBJDMX_XH
	                            ) ");
                    sqlcz.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}=round(:pDJ,2) ", YZID.Replace("BJ", "")));
                    sqlcz.ParamByName("pBJDID").Value = BJDID;
                    sqlcz.ParamByName("pXLXHID").Value = JXHID;
                    sqlcz.ParamByName("pXLGGID").Value = XLGGID;
                    sqlcz.ParamByName("pXLBZID").Value = XLBZID;
                    sqlcz.ParamByName("pDYDJID").Value = DYDJID;
                    sqlcz.ParamByName("pDJ").Value = DJ;
                    tdb.ExecSQL(sqlcz);
                }

                string slog = "";
                // After all rates are written, the shared recalculation runs with options BJU002
                // and BJU003 and the current user. Any text returned in slog aborts the click with
                // an exception.
                XLBJDCalcUtils.CalcAfterBJDYZZChange(tdb, sqlcz, BJDID, 1, "", false, false, false, ""
                    , DateTime.MinValue, GetOption("BJU002"), GetOption("BJU003"), tSession.UserId, tSession.UserName, ref slog);

                if (!slog.Equals("")) throw new Exception(slog);
            }
            // Closes the dialog through page script, whether or not any group qualified.
            DialogOperationScript script = new DialogOperationScript(this);
            script.CloseSelf();
            script.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Cancel closes the window without writing anything.
            CloseWindow();
        }
        /// <summary>
        /// Recomputes the summary boxes from the grouping query. Num is the group count, so the
        /// total is Num × amount, spread over all normalised quantity for the uniform rate. For
        /// example, amount 200 with groups of 100 and 300 gives total 400, quantity 400 and a
        /// uniform rate of 1.00, while the grid shows 2.00 and 0.67.
        /// </summary>
        protected void txtDCKJF_OnTextChanged(object sender, EventArgs e)
        {
            string BJDID = PageParam.GetRTrimString("BJDID");
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlstr = new SqlBuilder(tdb);
            sqlstr.Clear();
            sqlstr.Add(@"  select sum(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) as BJSL,XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID,XLGGB_GGZXS
                        from XLXSBJDMX  
                        left join XLXHB on XLXSBJDMX_XLXHID=XLXHB_XLXHID
                        left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID
                        left join XLGGB on XLGGB_XLGGID= XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ=isnull(XLXHB_XLGGJDGZ,'0')
                        left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')
                        left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' ' 
                        left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end
                        where XLXSBJDMX_BJDID=:pBJDID and (XLGGB_GGZXS=3 or XLGGB_GGZXS=1) and XLXSCPML_CPMLMC like '%中压%'
                        group by XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID,XLGGB_GGZXS
                        having  (XLGGB_GGZXS = 3 AND SUM(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) < 300)
                            OR (XLGGB_GGZXS = 1 AND SUM(case when XLXSBJDMX_JLDW in ('千米','Km','公里') then  XLXSBJDMX_BJSL*1000 when   XLXSBJDMX_JLDW in ('百米') then  XLXSBJDMX_BJSL*100  else XLXSBJDMX_BJSL end) < 500)");
            sqlstr.ParamByName("pBJDID").Value = BJDID;
            DataSet ds= tdb.OpenDataSet(sqlstr);

            double DJSUM = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                DJSUM += CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["BJSL"].ToString().Trim());
            int Num = ds.Tables[0].Rows.Count;
            txtZKJF.Value = Num * txtDCKJF.Value;
            // With zero quantity the uniform rate keeps its previous value instead of dividing by
            // zero.
            if (DJSUM != 0)
                txtTSKJF.Value = NumberUtils.RoundX(Num * txtDCKJF.Value/ DJSUM, 2);
            txtBJSL.Value = DJSUM;
            // Refreshes the form area and reruns the grid query so the shown rates follow the new
            // amount.
            FormAreaUpdate();
            Master_OnStandardQuery(null, null);
        }
        protected void chkTS_OnCheckedChanged(object sender, EventArgs e)
        {
            // Ticking one mode box clears the other. Unticking can leave both clear, which
            // btnOK_Click handles like the per-group mode.
            if (chkTS.Checked)
                chkFGGS.Checked = false;
            FormAreaUpdate();
            Master_OnStandardQuery(null, null);
        }
        protected void chkFGGS_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFGGS.Checked)
                chkTS.Checked = false;
            FormAreaUpdate();
            Master_OnStandardQuery(null, null);
        }
    }
}

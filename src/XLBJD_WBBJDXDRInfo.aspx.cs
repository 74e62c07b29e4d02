/*
 * Turns pasted worksheet text into one or more outside quotes under the current quote. Each row of
 * the paste becomes one XLWBBJDNR content row. Rows are grouped by a count from option BJU069, and
 * each group gets its own new id and directory record. GetDRLM gives the column order that maps
 * each pasted cell to a column key, which decides whether the cell is stored as a number. All
 * inserts and the final completion of the directories run in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 复制内容导入: rows copied from a worksheet (a tab between cells, a line a row, the cells in
    /// the order of the import columns shown) become an outside quote's content (XLWBBJDNR) under
    /// its directory (XLWBBJDML, stamped with the time of txtTimeSpan) and columns (XLWBBJDLM), and
    /// its lines. On closing the opener's btnOpenFZR finds them by that time and the user.
    /// </summary>
    public class XLBJD_WBBJDXDRInfo : SingleCardBase
    {
        protected Table LayoutTable;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblLM;
        protected gtTextBox txtFZNR;

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            PageHeight = 500;
            PageWidth = 750;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            InitPage();
            if (!IsPostBack)
            {
                // The label lists the import columns in paste order. Each shows its display name
                // from GetAllGDLM, or its key when it has none.
                Dictionary<string, string> dicAllGDLM = XLBJD_WBBJDDRList.GetAllGDLM(sBJDID);
                lblLM.Text = string.Join(" | ", GetDRLM().Keys.Select(k => dicAllGDLM.ContainsKey(k) ? dicAllGDLM[k] : k).ToArray());
            }
        }

        private string sBJDID
        {
            // A blank BJDID becomes a single space, just as blank cells are stored as " " below.
            get { return PageParam.GetRTrimString("BJDID").Equals("") ? " " : PageParam.GetRTrimString("BJDID"); }
        }

        /// <summary>The import columns in the order of the pasted cells (as the list's report layout).</summary>
        private Dictionary<string, string> GetDRLM()
        {
            BidFormConfig tPZXX = XLBJDUtils.GetQuotationConfig(100860000);
            return XLBJD_WBBJDDRList.GetDRLM(PageParam.GetRTrimString("XSYXJ"), PageParam.GetRTrimString("XSYSCP"), PageParam.GetRTrimString("XSYZ"),
                PageParam.GetRTrimString("XSBH"), PageParam.GetRTrimString("XSCPBJXJ"), tPZXX.SalesProductCategory, tPZXX.SalesPositionList,
                XLBJDUtils.HasAnyQuoteLinkRecords(), sBJDID);
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // Removing \r lets both \r\n and \n line ends split cleanly, and blank lines are
            // dropped. For example, "A\tB\r\n\r\nC" gives [A,B] and [C].
            List<string[]> rows = txtFZNR.Text.Replace("\r", "").Split('\n')
                .Where(s => s.Trim().Length > 0).Select(s => s.Split('\t')).ToList();
            if (rows.Count == 0)
            {
                ShowMessage("请粘贴要导入的内容！");
                return;
            }
            string sXSYXJ = PageParam.GetRTrimString("XSYXJ");
            string sXSCPBJXJ = PageParam.GetRTrimString("XSCPBJXJ");
            // The import time is the text after the last '|', or the whole value when there is
            // none.
            string sDRSJ = PageParam.GetRTrimString("txtTimeSpan").Split('|').Last();
            // Quantities, prices, limits and factor values are taken as numbers, as the report import does.
            List<string> lDRLM = GetDRLM().Keys.ToList();
            Dictionary<string, string> dicYZZ = XLWBBJDUtils.GetBidYzzLmMapFor(sBJDID);
            // Numeric keys are 5 and 6 always, B when XSYXJ is Y, G and H when XSCPBJXJ is Y, plus
            // every key found in dicYZZ.
            Func<string, bool> bSZ = k => k == "5" || k == "6" || (sXSYXJ == "Y" && k == "B")
                || (sXSCPBJXJ == "Y" && (k == "G" || k == "H")) || dicYZZ.ContainsKey(k);
            // BJU069: rows of one outside quote; more rows go to further ones.
            int iRcount = CMISproConvert.StrToInt(GetOption(100860043, "BJU069"));
            // A value of zero or less uses one outside quote for all rows. For 7 rows with 3 per
            // quote, new ids start at rows 0, 3 and 6, giving groups of 3, 3 and 1.
            if (iRcount <= 0) iRcount = rows.Count;
            List<string> lWBBJDID = new List<string>();

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tDS = new SqlBuilder(dbERP);
            try
            {
                dbERP.BeginTrans();
                for (int i = 0; i < rows.Count; i++)
                {
                    if (i % iRcount == 0)
                    {
                        // The directory is inserted before the first content row of its group;
                        // lWBBJDID.Last() is always the current group's id.
                        lWBBJDID.Add(XLWBBJDUtils.GetNewWBBJDID());
                        XLBJD_WBBJDDRList.InsertWBBJDML(sBJDID, lWBBJDID.Last(), PageParam.GetRTrimString("HTBH"), sDRSJ, tSession);
                    }
                    // The statement is rebuilt for each row, always listing the 25 content columns
                    // LMNR01 to LMNR25.
                    tDS.Clear();
                    tDS.Add("insert into XLWBBJDNR (XLWBBJDNR_BJDID, XLWBBJDNR_WBBJDID, XLWBBJDNR_DRHH");
                    for (int j = 1; j <= 25; j++) tDS.Add(", XLWBBJDNR_LMNR" + j.ToString().PadLeft(2, '0'));
                    tDS.Add(") values (:pBJDID, :pWBBJDID, :pDRHH");
                    for (int j = 1; j <= 25; j++) tDS.Add(", :pLMNR" + j.ToString().PadLeft(2, '0'));
                    tDS.Add(")");
                    tDS.ParamByName("pBJDID").Value = sBJDID;
                    tDS.ParamByName("pWBBJDID").Value = lWBBJDID.Last();
                    // Row numbers run from 1 through the whole paste and do not restart for each
                    // outside quote.
                    tDS.ParamByName("pDRHH").Value = i + 1;
                    for (int j = 0; j < 25; j++)
                    {
                        // Missing cells become empty, and cells past the 25th are dropped. Numeric
                        // conversion applies only to positions that have a column key.
                        string sValue = j < rows[i].Length ? rows[i][j].Trim() : "";
                        if (j < lDRLM.Count && bSZ(lDRLM[j])) sValue = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                        // Empty values are stored as a single space.
                        tDS.ParamByName("pLMNR" + (j + 1).ToString().PadLeft(2, '0')).Value = sValue.Equals("") ? " " : sValue;
                    }
                    dbERP.ExecSQL(tDS);
                }
                // One group number, the current maximum plus 1, is shared by every directory of
                // this import. Each directory also gets the total row count, its position i + 1
                // and the number of directories.
                int iMLFZH = CMISproDataBase.GetMaxXH("DBERP", "XLWBBJDML", "XLWBBJDML_MLFZH", "") + 1;
                for (int i = 0; i < lWBBJDID.Count; i++)
                    XLBJD_WBBJDDRList.ComplementXLWBBJDML(lWBBJDID[i], sBJDID, sDRSJ, rows.Count.ToString(), i + 1, lWBBJDID.Count, iMLFZH,
                        sXSYXJ, PageParam.GetRTrimString("XSYZ"), PageParam.GetRTrimString("XSYSCP"), PageParam.GetRTrimString("XSBH"), sXSCPBJXJ, "Y", tSession);
                dbERP.CommitTrans();
            }
            catch (Exception ex)
            {
                // Any failure undoes every directory and content row of this paste, and the window
                // stays open.
                dbERP.RollbackTrans();
                ShowMessage(ex.Message);
                return;
            }
            CloseWindow();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindowNoQuery();
        }
    }
}

/*
 * Reads the two keys from page parameters on every access, loads the directory row into two
 * labels, then pivots the XLWBBJDNR lines into a new DataTable and binds it to the grid. The
 * table's columns are named from the XLWBBJDLM rows. Only the first load queries. The generate
 * button hands the same keys to XLBJD_WBBJDNRList.DobtnWBBJDMX_Click and, on success, closes the
 * dialog with the callback argument "OPEN". The three queries and that call all use the same
 * sBJDID value, so a blank BJDID is matched as a single space everywhere.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 查看导入内容 of a picture import (module 100860053): the outside quote's directory row
    /// (XLWBBJDML_BJDID, XLWBBJDML_WBBJDID) with its content under its columns; 生成明细 makes
    /// the outside quote's lines as XLBJD_WBBJDNRList does and answers "OPEN", on which the opener
    /// opens them.
    /// </summary>
    public class XLBJD_WBPICNRInfo : SingleCardBase
    {
        protected gtToolButton btnSCMX;
        protected gtToolButton btnQX;
        protected gtLabel lblWBBJDMC;
        protected gtLabel lblPICNAME;
        protected gtGridView grdNR;

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        private string sWBBJDID { get { return PageParam.GetRTrimString("XLWBBJDML_WBBJDID"); } }
        /// <summary>
        /// A parameter that reads as empty becomes one space, and that space is what all three
        /// queries and DobtnWBBJDMX_Click receive.
        /// </summary>
        private string sBJDID { get { return PageParam.GetRTrimString("XLWBBJDML_BJDID").Equals("") ? " " : PageParam.GetRTrimString("XLWBBJDML_BJDID"); } }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860053;
            UMName = "按外部报价单图片导入";
            CurMaster = Master;
            PageHeight = 600;
            PageWidth = 750;
            // Every master button is off, so the page's only actions are its own generate and
            // cancel buttons.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnableSaveBtn = false;
            InitPage();
            // Postbacks from those buttons do not query again.
            if (!IsPostBack) ShowContent();
        }

        private void ShowContent()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLWBBJDML_WBBJDMC, XLWBBJDML_PICNAME from XLWBBJDML where XLWBBJDML_WBBJDID = :pWBBJDID and XLWBBJDML_BJDID = :pBJDID");
            sql.ParamByName("pWBBJDID").Value = sWBBJDID;
            sql.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsML = db.OpenDataSet(sql);
            // With no directory row the labels stay as they are, and the grid is still built from
            // the lines.
            if (dsML.Tables[0].Rows.Count > 0)
            {
                lblWBBJDMC.Text = dsML.Tables[0].Rows[0]["XLWBBJDML_WBBJDMC"].ToString().Trim();
                lblPICNAME.Text = dsML.Tables[0].Rows[0]["XLWBBJDML_PICNAME"].ToString().Trim();
            }
            // The content under the names of its columns (LMBH 01 is LMNR01 ...).
            sql.Clear();
            sql.Add("select XLWBBJDLM_LMBH, XLWBBJDLM_LMMC from XLWBBJDLM where XLWBBJDLM_WBBJDID = :pWBBJDID and XLWBBJDLM_BJDID = :pBJDID order by XLWBBJDLM_LMBH");
            sql.ParamByName("pWBBJDID").Value = sWBBJDID;
            sql.ParamByName("pBJDID").Value = sBJDID;
            DataTable dtLM = db.OpenDataSet(sql).Tables[0];
            sql.Clear();
            sql.Add("select * from XLWBBJDNR where XLWBBJDNR_WBBJDID = :pWBBJDID and XLWBBJDNR_BJDID = :pBJDID order by XLWBBJDNR_DRHH");
            sql.ParamByName("pWBBJDID").Value = sWBBJDID;
            sql.ParamByName("pBJDID").Value = sBJDID;
            DataTable dtNR = db.OpenDataSet(sql).Tables[0];
            DataTable dt = new DataTable();
            dt.Columns.Add("行号", typeof(string));
            List<string> lLMNR = new List<string>();
            foreach (DataRow lm in dtLM.Rows)
            {
                // Column number 3 gives XLWBBJDNR_LMNR03 and 12 gives XLWBBJDNR_LMNR12; a number
                // of three or more digits is left as it is.
                string sLMNR = "XLWBBJDNR_LMNR" + lm["XLWBBJDLM_LMBH"].ToString().Trim().PadLeft(2, '0');
                string sName = lm["XLWBBJDLM_LMMC"].ToString().Trim();
                // A column whose field is not in XLWBBJDNR is skipped. So is a repeated name,
                // including one named 行号, because DataTable column names must be unique; the first
                // column with a name keeps it.
                if (!dtNR.Columns.Contains(sLMNR) || dt.Columns.Contains(sName)) continue;
                dt.Columns.Add(sName, typeof(string));
                // lLMNR[i] feeds table column i+1, since column 0 holds the line number.
                lLMNR.Add(sLMNR);
            }
            foreach (DataRow nr in dtNR.Rows)
            {
                DataRow dr = dt.NewRow();
                // The import line number goes through double, so a stored 3.00 shows as 3 and 2.50
                // as 2.5.
                dr[0] = Convert.ToDouble(nr["XLWBBJDNR_DRHH"]).ToString();
                // A null content value shows as an empty string.
                for (int i = 0; i < lLMNR.Count; i++) dr[i + 1] = nr[lLMNR[i]].ToString().Trim();
                dt.Rows.Add(dr);
            }
            grdNR.DataSource = dt;
            grdNR.DataBind();
        }

        protected void btnSCMX_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            bool bOK = XLBJD_WBBJDNRList.DobtnWBBJDMX_Click(sWBBJDID, sBJDID, new Dictionary<string, string>(), tSession,
                GetOption(100860000, "BJU003"), XLBJDUtils.GetDefaultXLBZID(), ref sErrMsg);
            // The message is shown whether or not generation succeeded.
            if (!sErrMsg.Equals("")) ShowMessage(sErrMsg);
            // On failure the dialog stays open with the message.
            if (bOK)
            {
                DialogOperationScript dialog = new DialogOperationScript(this);
                dialog.SetCallbackArgument("OPEN");
                dialog.CloseSelf();
                dialog.Execute();
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Cancel closes without setting the OPEN callback argument.
            CloseWindowNoQuery();
        }
    }
}

/*
 * Dialog page that lets the user switch the price table of an existing quote. On first load it
 * fills a combo box with price tables found for the quote category, date and sales region passed
 * in page parameters, filtered by a configured option. Confirming writes the chosen table and its
 * two looked-up values to the quote header. It then reruns the quote recalculation inside the same
 * DBERP transaction and commits only if that recalculation returns no message. Cancelling just
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_JGMLXZ : SingleCardBase
    {
        /// <summary>
        /// Entity instance handed to the base page as CurEntity on every load.
        /// </summary>
        private XLBJD_JGMLXZEntity entity = new XLBJD_JGMLXZEntity();
        public MasterSingleCard Master 	//   (必须)
        {
            get { return (MasterSingleCard)base.Master; }
        }
        protected Table tbl1;	// (必须)
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxJGBID;
        /// <summary>
        /// Every request configures the base page and turns off all nine master toolbar buttons
        /// before InitPage. The combo is filled only on the first request, so the selection
        /// survives the postback raised by the confirm button.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = this.Master;
            CurEntity = entity;
            PageHeight = 200;
            PageWidth = 500;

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
                InitControl();
            }
        }

        private void SetcbxJGBID()
        {
            string strJGBQX = GetOption(100860018, "BJU053");
            Dictionary<string, string> tDic = XLBJDUtils.GetJGBIDByXSQYID("", PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("BJRQ"), PageParam.GetRTrimString("XSQYID"));
            cbxJGBID.ClearItems();
            foreach (KeyValuePair<string, string> item in tDic)
            {
                // An empty option value admits every price table. Otherwise a table is listed only
                // when its key occurs as a substring of the option text; for example, option
                // "P01,P02" admits key "P01" and rejects "P03".
                if (strJGBQX.Contains(item.Key) || strJGBQX.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(item.Value, item.Key));
            }
            
        }

        private void InitControl()
        {
            SetcbxJGBID();
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            // Nothing is written when no price table is selected.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择价格表！");
                return;
            }
            string sBJDID = PageParam.GetRTrimString("BJDID");
            TDatabase tDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(tDb);
            try
            {
                tDb.BeginTrans();
                //更新价格表ID
                Dictionary<string, string> tDic = XLBJDInfo.GetTLJByRQ(PageParam.GetRTrimString("BJRQ"), PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("HSBZ") == "Y", cbxJGBID.SelectedValue.Trim());
                // StrToFloat with default 0 turns an unparsable value into 0. A missing TJ or LJ
                // key makes the indexer throw, which lands in the catch and rolls back. Only an
                // HSBZ of exactly "Y" passes true to the lookup.
                double dTJ = CMISproConvert.StrToFloat(tDic["TJ"], 0);
                double dLJ = CMISproConvert.StrToFloat(tDic["LJ"], 0);
                tSql.Clear();
                tSql.Add("update XLXSBJD set XLXSBJD_JGBID=:pJGBID,XLXSBJD_TJ=:pTJ,XLXSBJD_LJ=:pLJ where XLXSBJD_BJDID=:pBJDID");
                tSql.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
                tSql.ParamByName("pTJ").Value = dTJ;
                tSql.ParamByName("pLJ").Value = dLJ;
                tSql.ParamByName("pBJDID").Value = sBJDID;
                tDb.ExecSQL(tSql);
                string sMsg = "";
                // Recalculates the quote from its new header using options BJU002, BJU003 and
                // BJU018 and the current user. Any message it returns is treated as failure and
                // thrown, which also undoes the header update.
                XLBJDCalcUtils.CalcAfterBJDHQChange(tDb, tSql, sBJDID, 1, GetOption("BJU002"), GetOption("BJU003"), GetOption("BJU018"), tSession.UserId, tSession.UserName, CalcAction.ReCalc, "", ref sMsg);
                if (!string.IsNullOrEmpty(sMsg)) throw new Exception(sMsg);
                // Commit precedes CloseWindow, so the dialog closes only after a successful save.
                tDb.CommitTrans();
                CloseWindow();
            }
            catch(Exception ex)
            {
                // The message shows the full exception text. The rollback then undoes both the
                // header update and any recalculation writes.
                ShowMessage("切换价格表出现异常，请联系系统管理员！" + "错误原因：" + ex);
                tDb.RollbackTrans();
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

/*
 * Handles the quote page's link clicks and its module permission checks. Most link handlers fill a
 * TPageParams with the quote ID, the category and the current selection, then open a dialog or
 * module dialog. Some also pass the ClientID of a refresh button along. The project and customer
 * links first query DBERP and choose between viewing an existing record and adding one prefilled
 * from the quote. The Check helpers combine whether a module number is active with the user's Open
 * right on it. InsertCLQDorJGBMX opens DBERP and delegates the insert to
 * InsertCostLinesAndPriceItems.
 */
#region using 命名空间
using System;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Data;
using Newtonsoft.Json;
using BraraRia.N_MODEL.Model_N_XLXSBJD;
using BraraRia.N_PUBLIC.XLXSBJD;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MODEL.Define;
using BraraRia.N_PUBLIC.XLJH;
using BraraRia.N_PUBLIC.SQXM;
using BraraRia.N_MISPRO.Utility;
#endregion

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region 类型为[：超连接：][40]的方法
        /// <summary>
        /// 项目编码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void linkXM_Click(object sender, EventArgs e)
        {
            // The lookup is keyed by the trimmed quote ID. The left join keeps the quote row even
            // when no YXXM project matches; the YXXM columns are then DBNull, whose ToString gives
            // "".
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSBJD_XMID,XLXSBJD_KH,XLXSBJD_XMMC,YXXM_WFID, YXXM_WFINST ");
            sql.Add("from XLXSBJD ");
            sql.Add("left join YXXM on YXXM_XMID = XLXSBJD_XMID ");
            sql.Add("where XLXSBJD_BJDID = :pBJDID ");
            sql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet ds = db.OpenDataSet(sql);
            // With no quote row nothing opens. Only the first row is read.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A non-empty workflow ID means a project with a workflow exists, so it opens in
                // View mode with the project ID, WFID and WFInst.
                if (!ds.Tables[0].Rows[0]["YXXM_WFID"].ToString().Trim().Equals(""))
                {
                    TPageParams pParams = new TPageParams();
                    pParams.CallAction = TPageCallAction.View;
                    pParams.UrlPath = "../Components/N_SQXM/SQXMDJInfo.aspx"; //目的页面
                    pParams.AddString("YXXM_XMID", ds.Tables[0].Rows[0]["XLXSBJD_XMID"].ToString().Trim()); //值传值
                    pParams.AddString("WFID", ds.Tables[0].Rows[0]["YXXM_WFID"].ToString().Trim());
                    pParams.AddString("WFInst", ds.Tables[0].Rows[0]["YXXM_WFINST"].ToString().Trim());
                    OpenModuleDialog(100958000, pParams);
                }
                else
                {
                    // Without a workflow, a non-empty project name opens the project page in Add
                    // mode, prefilled from the quote. If the workflow ID and the project name are
                    // both empty, nothing opens.
                    if (!ds.Tables[0].Rows[0]["XLXSBJD_XMMC"].ToString().Trim().Equals(""))
                    {
                        TPageParams pParams = new TPageParams();
                        pParams.CallAction = TPageCallAction.Add;
                        pParams.UrlPath = "../Components/N_SQXM/SQXMDJInfo.aspx"; //目的页面
                        pParams.AddString("XLXSBJD_BJDID", txtBJDID.Text.Trim());
                        pParams.AddString("XLXSBJD_KH", ds.Tables[0].Rows[0]["XLXSBJD_KH"].ToString().Trim()); //值传值
                        pParams.AddString("XLXSBJD_XMMC", ds.Tables[0].Rows[0]["XLXSBJD_XMMC"].ToString().Trim());
                        // The third argument hands btnRefreshCLHQTZ's ClientID to the module
                        // dialog. The View branch above passes no such ID.
                        OpenModuleDialog(100958000, pParams, btnRefreshCLHQTZ.ClientID);
                    }
                }
            }
        }
        /// <summary>
        /// 付款说明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblFKSM_Click(object sender, EventArgs e)
        {
            TPageParams pParams = new TPageParams();
            pParams.UrlPath = "XLBJD_MsgDefList.aspx"; //目的页面
            pParams.Title = "付款说明信息类助手";
            // "FKSM" tells the shared message list page which field to list; lblBZ_Click differs
            // only by "BZ" and its title. The ClientIDs of txtZDM, txtSMID and btnCODECLASS are
            // passed along as strings.
            pParams.AddString("XLXSBJSM_ZDM", "FKSM"); //值传值
            pParams.AddString("txtZDM", txtZDM.ClientID);
            pParams.AddString("txtSMID", txtSMID.ClientID);
            pParams.AddString("btnCODECLASS", btnCODECLASS.ClientID.Trim());
            OpenDialog(pParams);
        }
        /// <summary>
        /// 备注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblBZ_Click(object sender, EventArgs e)
        {
            TPageParams pParams = new TPageParams();
            pParams.UrlPath = "XLBJD_MsgDefList.aspx"; //目的页面
            pParams.Title = "报价备注信息类助手";
            pParams.AddString("XLXSBJSM_ZDM", "BZ"); //值传值
            pParams.AddString("txtZDM", txtZDM.ClientID);
            pParams.AddString("txtSMID", txtSMID.ClientID);
            pParams.AddString("btnCODECLASS", btnCODECLASS.ClientID.Trim());
            OpenDialog(pParams);
        }

        /// <summary>
        /// 客户编码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void linkKH_Click(object sender, EventArgs e)
        {
            // A blank customer name makes the link do nothing.
            if (!txtCustomer.Text.Trim().Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("select KHXX_CRMKHID, KHXX_MC ");
                sql.Add("from KHXX ");
                // This is an exact match on the trimmed name. If several customers share that
                // name, only the first row's CRM ID is used.
                sql.Add("where KHXX_MC = :pMC ");
                sql.ParamByName("pMC").Value = txtCustomer.Text.Trim();
                DataSet ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count>0)
                {
                    TPageParams pParams = new TPageParams();
                    pParams.CallAction = TPageCallAction.View;
                    pParams.UrlPath = "../Components/N_SQKH/KHDJInfo.aspx"; //目的页面
                    pParams.AddString("CRMKHID", ds.Tables[0].Rows[0]["KHXX_CRMKHID"].ToString().Trim());
                    OpenModuleDialog(100956000, pParams);
                }
                else
                {
                    // With no matching customer, the customer page opens in Add mode. It gets the
                    // FromXLXSBJD marker and the typed name under KH.
                    TPageParams pParams = new TPageParams();
                    pParams.CallAction = TPageCallAction.Add;
                    pParams.UrlPath = "../Components/N_SQKH/KHDJInfo.aspx"; //目的页面
                    pParams.AddString("FromXLXSBJD", "FromXLXSBJD");
                    pParams.AddString("KH", txtCustomer.Text.Trim());
                    OpenModuleDialog(100956000, pParams);
                }
            }
        }

        /// <summary>
        /// 销售单位调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void linkSYDWID_Click(object sender, EventArgs e)
        {
            TPageParams pParams = new TPageParams();
            pParams.UrlPath = "XLBJD_ZDTJYSInfo.aspx"; //目的页面
            pParams.Title = "销售单位调整";
            // TJYS picks the adjustment kind on the shared XLBJD_ZDTJYSInfo page: "B" here, "8"
            // for payment term and "1" for payment method. Each handler also sends its own combo's
            // current value under its own key.
            pParams.AddString("TJYS", "B");
            pParams.AddString("BJDID", txtBJDID.Text.Trim());
            pParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            pParams.AddString("SYDWID", cbxSYDWID.SelectedValue.Trim());
            pParams.AddString("btnRefreshCLHQTZ", btnRefreshCLHQTZ.ClientID);
            OpenDialog(pParams);
        }
        /// <summary>
        /// 付款期限内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void linkFKQXNR_Click(object sender, EventArgs e)
        {
            TPageParams pParams = new TPageParams();
            pParams.UrlPath = "XLBJD_ZDTJYSInfo.aspx"; //目的页面
            pParams.Title = "付款期限调整";
            pParams.AddString("TJYS", "8");
            pParams.AddString("BJDID", txtBJDID.Text.Trim());
            pParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            pParams.AddString("FKQXNR", cbxFKQXNR.SelectedValue.Trim());
            pParams.AddString("btnRefreshCLHQTZ", btnRefreshCLHQTZ.ClientID);
            OpenDialog(pParams);
        }

        /// <summary>
        /// 付款期限调整表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblFKQXTJB_OnClientClick(object sender, EventArgs e)
        {
            string sJGBID = string.Empty;
            // This takes the first price record from the "BJD" list whose AdjustRule is "8"; the
            // break stops at that first match. If no record matches, sJGBID stays empty and no
            // dialog opens.
            List<PriceTableRecord> jgbmlxxlist = XLBJDUtils.GetPriceRecordList("BJD");
            foreach (PriceTableRecord item in jgbmlxxlist)
            {
                if (item.AdjustRule.Equals("8"))
                {
                    sJGBID = item.PriceTableId;
                    break;
                }
            }

            if(!sJGBID.Trim().Equals(""))
            {
                TPageParams pParams = new TPageParams();
                pParams.UrlPath = "TZYZBJ8List.aspx"; //目的页面
                pParams.AddString("JGBID", sJGBID);
                // This opens module 100860039, the same number CheckFKQXTJB tests, and passes
                // btnRefreshFKQXTJB's ClientID.
                OpenFuncModuleDialog(100860039, pParams, btnRefreshFKQXTJB.ClientID);
            }
        }

        /// <summary>
        /// 付款方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblPJLX_Click(object sender, EventArgs e)
        {
            TPageParams pParams = new TPageParams();
            pParams.UrlPath = "XLBJD_ZDTJYSInfo.aspx"; //目的页面
            pParams.Title = "付款方式调整";
            pParams.AddString("TJYS", "1");
            pParams.AddString("BJDID", txtBJDID.Text.Trim());
            pParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            pParams.AddString("PJLX", cbxPJLX.SelectedValue.Trim());
            pParams.AddString("btnRefreshCLHQTZ", btnRefreshCLHQTZ.ClientID);
            OpenDialog(pParams);
        }

        /// <summary>
        /// This is true only when module 100860008 is active and the user's right on it has Open.
        /// GetUserRight runs before the &amp;&amp; expression, so it is called even when the module
        /// is inactive. The other fixed-number Check helpers below follow the same pattern.
        /// </summary>
        private bool CheckLL()
        {
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, 100860008);
            return DSActiveModule.IsActiveModule(100860008)
                    && ur.Open;
        }
        /// <summary>
        /// This applies the same active-and-Open test to module 100860010.
        /// </summary>
        private bool CheckCLCB()
        {
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, 100860010);
            return DSActiveModule.IsActiveModule(100860010)
                    && ur.Open;
        }
        /// <summary>
        /// This applies the same active-and-Open test to module 100860024.
        /// </summary>
        private bool CheckLJ()
        {
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, 100860024);
            return DSActiveModule.IsActiveModule(100860024)
                    && ur.Open;
        }
        /// <summary>
        /// This is the generic form of the checks above: the module number arrives as a string and
        /// is converted with CMISproConvert.StrToInt. For example, "100860008" gives the same
        /// result as CheckLL.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID)
                    && ur.Open;
        }
        /// <summary>
        /// This applies the same test to module 100860039, the module the payment-term adjustment
        /// table link opens.
        /// </summary>
        private bool CheckFKQXTJB()
        {
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, 100860039);
            return DSActiveModule.IsActiveModule(100860039)
                    && ur.Open;
        }
        /// <summary>
        /// This applies the same active-and-Open test to module 102579014.
        /// </summary>
        private bool CheckYLZDFP()
        {
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, 102579014);
            return DSActiveModule.IsActiveModule(102579014)
                    && ur.Open;
        }
        /// <summary>
        /// This applies the same active-and-Open test to module 100860125.
        /// </summary>
        private bool CheckAFZNRDRBJCP()
        {
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, 100860125);
            return DSActiveModule.IsActiveModule(100860125)
                    && ur.Open;
        }
        /// <summary>
        /// Unlike the other checks, this one is static and ignores user rights. It only reports
        /// whether module 102709000 is active.
        /// </summary>
        public static bool CheckXSYBJSQ_SS()
        {
            return DSActiveModule.IsActiveModule(102709000);
        }

        /// <summary>
        /// This is static, so it takes the session as a parameter instead of reading CurSession. It
        /// creates the DBERP handle and a fresh SqlBuilder, then passes them with the unchanged
        /// arguments to InsertCostLinesAndPriceItems.
        /// </summary>
        public static void InsertCLQDorJGBMX(string sBJDID, string sJGBID, 
                                                     string sJGCIDS, CMISproSession cSession)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            InsertCostLinesAndPriceItems(db, sql, sBJDID, sJGBID, sJGCIDS, cSession);
        }

        #endregion
    }
}

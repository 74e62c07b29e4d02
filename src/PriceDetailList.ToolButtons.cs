/*
 * Handles the toolbar buttons of a price table detail page. Two handlers find the current price
 * table key, first from hidden fields and otherwise from the query entity and page parameters,
 * then read its XLXSJGB header row. One opens a dialog page to sync by difference table. The other
 * expands the table through ExpandModelPoints inside a transaction, with a yes/no confirmation
 * carried across postbacks by Confirm. An import dropdown builds two menu items and sends the
 * chosen index to ImportCopyContent or DR_Excel. The refresh handlers rebind the grid through
 * moduleGV_PageIndexChanging, and btnRefreshTB_Click first re-saves the detail rows inside a
 * transaction.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_PUBLIC.Pager;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using static BraraRia.CableSalesQuote.Mac;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : SingleGridBase
    {
        #region "ACZB同步"
        /// <summary>
        /// 按差值表同步
        /// </summary>     
        protected void btnACZBTD_Click(object sender, System.EventArgs e)
        {
            // The keys are read from page fields first and are replaced below only when the price
            // table ID field is empty.
            string sMXBH = DetailCodeField.Value.Trim();
            string sJGBID = txtJGBID.Value.Trim();
            string sBJLY = txtBJLY.Value.Trim();
            string sJGCZBID = txtJGCZBID.Value.Trim();
            string sJGCZBBBID = txtJGCZBBBID.Value.Trim();

            // As a fallback, InitEntityByCondition fills CurQueryEntity. A non-empty JGBID page
            // parameter then overrides both keys: entity JGBID "A1" with parameter JGBID "B2"
            // gives sJGBID "B2", and sMXBH comes from the MXBH parameter even if that is empty.
            if (sJGBID.Equals(""))
            {
                this.InitEntityByCondition();
                string sJGBID1 = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sMXBH1 = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sJGBID1 = PageParam.GetRTrimString("JGBID");
                    sMXBH1 = PageParam.GetRTrimString("MXBH");
                }
                sMXBH = sMXBH1;
                sJGBID = sJGBID1;
                // Only the text before the first '|' is kept, so "12|v3" becomes "12".
                sJGCZBID = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                sJGCZBBBID = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
            }

            // If the ID is still empty after the fallback, no price table is selected and the
            // handler stops with a message.
            if (sJGBID.Equals(""))
            {
                this.ShowMessage("请先查询价格表！");
                return;
            }
            // sBJLY is read only from txtBJLY and never from the fallback. A source type of "D"
            // blocks the sync.
            if (sBJLY.Equals("D"))
            {
                this.ShowMessage("直接导入类型的价格表不允许同步！");
                return;
            }

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            // The header row keyed by MXBH and JGBID supplies the JSBLFS and JJLY values passed to
            // the dialog. When no row matches, the click does nothing and shows no message.
            sql.Add("select XLXSJGB_JSBLFS as JSBLFS,XLXSJGB_JJLY from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
            sql.ParamByName("pMXBH").Value = sMXBH;
            sql.ParamByName("pJGBID").Value = sJGBID;
            DataSet dt = DB.OpenDataSet(sql);
            if (dt.Tables[0].Rows.Count > 0)
            {                
                TPageParams pageParam = new TPageParams();
                pageParam.UrlPath = "XLJGB_ACZBTDList.aspx";
                pageParam.AddString("MXBH", sMXBH);
                pageParam.AddString("JGBID", sJGBID);
                pageParam.AddString("JSBLFS", dt.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                pageParam.AddString("JJLY", dt.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim());
                // The client ID of the refresh button is passed to the dialog page along with the
                // keys.
                pageParam.AddString("btnRefreshCID", btnRefresh.ClientID);
                OpenDialog(pageParam);
            }
        }
        #endregion

        #region "加点对照表"
        /// <summary>
        /// 将型号加点对照表扩充价格表
        /// </summary>     
        protected void btnXHJDDZKC_Click(object sender, System.EventArgs e)
        {
            // The keys are resolved the same way as in the sync handler, but the source type is
            // not checked here.
            string sMXBH = DetailCodeField.Value.Trim();
            string sJGBID = txtJGBID.Value.Trim();
            string sBJLY = txtBJLY.Value.Trim();
            string sJGCZBID = txtJGCZBID.Value.Trim();
            string sJGCZBBBID = txtJGCZBBBID.Value.Trim();
            if (sJGBID.Equals(""))
            {
                this.InitEntityByCondition();
                string sJGBID1 = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sMXBH1 = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sJGBID1 = PageParam.GetRTrimString("JGBID");
                    sMXBH1 = PageParam.GetRTrimString("MXBH");
                }
                sMXBH = sMXBH1;
                sJGBID = sJGBID1;
                sJGCZBID = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                sJGCZBBBID = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
            }
            if (sJGBID.Equals(""))
            {
                this.ShowMessage("请先查询价格表！");
                return;
            }

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            string sJGBIDS = "";
            string sJSBLFS = "";
            string sTJYS = "";
            sql.Clear();
            sql.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_JSBLFS as JSBLFS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pMXBH").Value = sMXBH;
            DataSet dt = DB.OpenDataSet(sql);
            // Without a header row there is no prompt and no expansion.
            if (dt.Tables[0].Rows.Count > 0)
            {
                sJGBIDS = dt.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                sJSBLFS = dt.Tables[0].Rows[0]["JSBLFS"].ToString().Trim();
                sTJYS = dt.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();

                // The answer to "ask" comes back on a later postback. "N" clears it and does
                // nothing, "Y" runs the expansion, and an empty value means this is the first
                // pass, which decides whether to ask.
                if (Confirm.GetValue("ask").Trim().Equals("N"))
                {
                    Confirm.Clear();//新增或修改后，在此处清空消息框信息
                }
                else if (Confirm.GetValue("ask").Trim().Equals("Y"))//如果确认修改
                {
                    Confirm.Clear();//新增或修改后，在此处清空消息框信息
                    // The expansion runs in one transaction and gets decimal option BJU002, the
                    // current user, and option XLJGU007. It reports through two ref strings:
                    // ErrorMSG for the main failure, and sSPACZB for an equal-core expansion
                    // failure that is appended to the success message.
                    try
                    {
                        DB.BeginTrans();
                        string sSPACZB = string.Empty;
                        string ErrorMSG = string.Empty;
                        MacLog.TraceFormat("DoXHJDDZKC-Begin");
                        ExpandModelPoints(DB, sql, sJGBID, sJSBLFS,
                            GetOption("BJU002"), tSession.UserName, tSession.UserId,
                            ref sSPACZB, ref ErrorMSG, GetOption(102579000, "XLJGU007"));
                        MacLog.TraceFormat("DoXHJDDZKC-End");
                        if (!string.IsNullOrEmpty(ErrorMSG))
                        {
                            // pendingSyncFlag picks the wording: "Y" for after a sync, "D" for
                            // after an import, and anything else for a plain expansion.
                            if (pendingSyncFlag.Equals("Y")) this.ShowMessage("同步完成！但按型号加点对照表扩充失败！原因如下：\r\n" + ErrorMSG);
                            else if (pendingSyncFlag.Equals("D")) this.ShowMessage("导入完成！但按型号加点对照表扩充失败！原因如下：\r\n" + ErrorMSG);
                            else this.ShowMessage("扩充失败！原因如下：" + ErrorMSG);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(sSPACZB)) sSPACZB = "但按等芯扩充表扩充失败！原因如下：\r\n" + sSPACZB;
                            if (pendingSyncFlag.Equals("Y")) this.ShowMessage("同步完成！" + sSPACZB);
                            else if (pendingSyncFlag.Equals("D")) this.ShowMessage("导入并扩充完成！" + sSPACZB);
                            else this.ShowMessage("扩充成功！" + sSPACZB);
                        }
                        // The grid refresh runs before the commit, so an exception thrown while
                        // refreshing rolls back the expansion as well.
                        btnRefresh_Click(null, null);
                        DB.CommitTrans();
                    }
                    catch (Exception ee)
                    {
                        // Any exception from the expansion or the refresh undoes the transaction.
                        // The flag-dependent message includes the exception text.
                        DB.RollbackTrans();
                        if (pendingSyncFlag.Equals("Y")) this.ShowMessage("同步完成！但按型号加点对照表导入出现异常：" + ee.Message);
                        else if (pendingSyncFlag.Equals("D")) this.ShowMessage("导入完成！但按型号加点对照表导入出现异常：" + ee.Message);
                        else this.ShowMessage("按型号加点对照表导入出现异常：" + ee.Message);
                    }
                }
                else if (Confirm.GetValue("ask").Trim().Equals(""))
                {
                    // The user is asked only when JGBIDS is non-empty and TJYS is not "1". For
                    // example, an empty JGBIDS or a TJYS of "1" skips the prompt and expands at
                    // once.
                    if (!sJGBIDS.Equals("") && !sTJYS.Equals("1"))
                    {
                        Confirm.Register("ask", "将按型号加点对照表扩充价格表明细产品，是否继续？");
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        // Ask is called only while no answer is stored. The reply arrives on the
                        // next postback and lands in the "Y" or "N" branch above.
                        if (Confirm.GetValue("ask").Trim().Equals(""))
                        {
                            Confirm.Ask("ask");
                        }
                    }
                    else
                    {
                        // This unprompted path repeats the confirmed branch step for step,
                        // including the refresh before the commit.
                        try
                        {
                            DB.BeginTrans();
                            string sSPACZB = string.Empty;
                            string ErrorMSG = string.Empty;
                            MacLog.TraceFormat("DoXHJDDZKC-Begin");
                            ExpandModelPoints(DB, sql, sJGBID, sJSBLFS,
                                GetOption("BJU002"), tSession.UserName, tSession.UserId,
                                ref sSPACZB, ref ErrorMSG, GetOption(102579000, "XLJGU007"));
                            MacLog.TraceFormat("DoXHJDDZKC-End");

                            if (!string.IsNullOrEmpty(ErrorMSG))
                            {
                                if (pendingSyncFlag.Equals("Y")) this.ShowMessage("同步完成！但按型号加点对照表扩充失败！原因如下：\r\n" + ErrorMSG);
                                else if (pendingSyncFlag.Equals("D")) this.ShowMessage("导入完成！但按型号加点对照表扩充失败！原因如下：\r\n" + ErrorMSG);
                                else this.ShowMessage("扩充失败！原因如下：" + ErrorMSG);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(sSPACZB)) sSPACZB = "但按等芯扩充表扩充失败！原因如下：\r\n" + sSPACZB;
                                if (pendingSyncFlag.Equals("Y")) this.ShowMessage("同步完成！" + sSPACZB);
                                else if (pendingSyncFlag.Equals("D")) this.ShowMessage("导入并扩充完成！" + sSPACZB);
                                else this.ShowMessage("扩充成功！" + sSPACZB);
                            }
                            btnRefresh_Click(null, null);
                            DB.CommitTrans();
                        }
                        catch (Exception ee)
                        {
                            DB.RollbackTrans();
                            if (pendingSyncFlag.Equals("Y")) this.ShowMessage("同步完成！但按型号加点对照表导入出现异常：" + ee.Message);
                            else if (pendingSyncFlag.Equals("D")) this.ShowMessage("导入完成！但按型号加点对照表导入出现异常：" + ee.Message);
                            else this.ShowMessage("按型号加点对照表导入出现异常：" + ee.Message);
                        }

                    }
                }
            }
        }
        #endregion

        protected void btnDR_MenuItemClick(object sender, string ItemIndex)
        {
            // ItemIndex must be numeric, or int.Parse throws. Indices other than 0 and 1 fall
            // through the switch with no action.
            switch (int.Parse(ItemIndex))
            {
                case 0:
                    ImportCopyContent();
                    break;
                case 1:
                    DR_Excel();
                    break;
            }
        }

        protected void btnDR_DropDown(object sender, EventArgs e)
        {
            // The nodes are cleared first so that each dropdown starts from exactly the two items
            // added here.
            btnDR.Nodes.Clear();
            //添加所需菜单项目
            btnDR.Nodes.Add(new BraraRia.N_CONTROL.gtTreeNode("0", "按复制内容导入"));
            btnDR.Nodes.Add(new BraraRia.N_CONTROL.gtTreeNode("1", "按Excel文件导入"));

            this.MenuAreaUpdate();
        }

        #region "刷新按钮"
        /// <summary>
        /// 刷新按钮响应方法
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // The refresh reuses the paging handler with null arguments to rebind the grid.
            this.moduleGV_PageIndexChanging(null, null);
        }

        protected void btnRefreshTB_Click(object sender, EventArgs e)
        {
            // Option BJU003 is read under 100860000 and passed unchanged to SaveOrderDetail.
            string sBJU003 = GetOption(100860000, "BJU003");
            // Decimal digits default to 5 when BJU002 is empty and are clamped to the range 0 to
            // 8. For example, "12" gives 8 and "-1" gives 0.
            int DecimalDigit = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (DecimalDigit < 0) DecimalDigit = 0;
            else if (DecimalDigit > 8) DecimalDigit = 8;//最多8位小数
            string JSBLFS = "";
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            sql.Add("select XLXSJGB_JSBLFS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
            sql.ParamByName("pMXBH").Value = DetailCodeField.Value.Trim();
            sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            DataSet dt = DB.OpenDataSet(sql);
            // When no header row exists, JSBLFS stays empty and is still passed to the save.
            if (dt.Tables[0].Rows.Count > 0)
            {
                JSBLFS = dt.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
            }
            try
            {
                DB.BeginTrans();
                // The detail rows are re-saved for the keys in the page fields. On an exception
                // the message is shown and the transaction is rolled back, and the grid below is
                // refreshed in either case.
                MaterialMarketPriceList.SaveOrderDetail(DB, DetailCodeField.Value.Trim(), txtJGBID.Value.Trim(), false, DecimalDigit, JSBLFS,
                tSession.UserId, tSession.UserName, sBJU003);
                this.ShowMessage("同步完成！");
                DB.CommitTrans();
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
                DB.RollbackTrans();
            }
            this.moduleGV_PageIndexChanging(null, null);
        }
        #endregion
    }
}

/*
 * Synchronizes and imports price-table data for the price-list query page, writing to the DBERP
 * database through SqlBuilder statements. SyncPriceTable is the main entry. It checks that a table
 * has been queried and asks the user to confirm through the page's Confirm dialog. It then either
 * queues the work on an async service or runs it in a transaction, moving the XLXSJGB_TJZT status
 * from ' ' to 'W' or 'J', and then to 'S' or 'F'. SyncOrImportFactoryPrice and SyncOrImportPrice
 * act on a 'TB' (sync) or 'DR' (import) flag, each wrapping its clearing, copying and
 * recalculation steps in one transaction. Every confirm step asks and returns while no answer is
 * stored, so the work completes only on a later call that finds an answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Gen;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Services;
using System.Data;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Security;
using BraraRia.N_MODEL.Xml;
using BraraRia.N_MISPROAS.Schedule;
using static BraraRia.CableSalesQuote.Mac;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 价格表 查询列表页面
    /// </summary>
    public partial class PriceDetailList : SingleGridBase
    {

        #region 
        #region 通知成功 避免阻塞UI线程
        //提示成功--异步
        private void SyncPriceTable(string sMXBH, string sJGBID, string sJGCZBID, string sJGCZBBBID, int iXSWS, string sJSBLFS, string sJJLY, string sJGBIDS)
        {
            // sJGBID must be non-null, because Equals is called on it. An empty id stops the
            // method with a prompt to query a price table first, before any database work.
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
                return;
            }

            // Reads the BJU003 option once. It is passed as the batch value to every pricing call
            // below, in both the async and synchronous paths.
            string sJGU003 = GetOption(100860000, "BJU003");

            //获取同步区域价价格表--
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            // An empty sJGBIDS means this table has no source list, so the full sync path runs. A
            // non-empty one sends control to the merge path in the else branch further down.
            if (sJGBIDS.Equals(""))
            {
                // Syncing by calc table only happens when both the calc table id and its version
                // id are non-blank. If either is blank, the whole table is synced.
                bool bUpdateByJCZB = false;
                if (!sJGCZBID.Trim().Equals("") && !sJGCZBBBID.Trim().Equals(""))
                    bUpdateByJCZB = true;
                SqlBuilder sql = new SqlBuilder(dberp);
                DataSet dsTBQY = null;
                bool bNeedTB = false;
                sql.Clear();
                // Finds the other tables of the same detail number with XLXSJGB_TJYS '2' whose
                // comma-separated XLXSJGB_JGBIDS list contains the current table id. These are the
                // related tables offered for a combined sync.
                sql.Add("select XLXSJGB_JGBID,XLXSJGB_JGBMC,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_TJYS='2'");
                // Wrapping the stored list in commas makes the match whole-id only. For example,
                // with sJGBID "A1" the pattern is "%,A1,%": a list "B2,A1" becomes ",B2,A1," and
                // matches, while "A10" becomes ",A10," and does not.
                sql.Add("  and isnull(XLXSJGB_JGBIDS,' ')<>' ' and ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like :pJGBID");
                sql.Add(" order by XLXSJGB_JGBID");
                sql.ParamByName("pMXBH").Value = sMXBH;
                sql.ParamByName("pJGBID").Value = "%," + sJGBID + ",%";
                dsTBQY = dberp.OpenDataSet(sql);
                // With related tables present, the prompt lists each one as id|name and asks
                // whether to sync them too. Otherwise a simpler prompt asks whether to continue at
                // all.
                if (dsTBQY.Tables[0].Rows.Count > 0)
                {
                    string ss;
                    if (!bUpdateByJCZB)
                        ss = "是否一并执行如下区域价的同步操作？" + "\r\n";
                    else
                        ss = "将同步当前价格表下尺重表【" + sJGCZBID.Trim() + "|" + sJGCZBBBID.Trim() + "】包含产品的基价、表价，是否一并执行如下区域价的同步操作？" + "\r\n";

                    for (int i = 0; i < dsTBQY.Tables[0].Rows.Count; i++)
                    {
                        ss = ss + dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + "|" + dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim() + "\r\n";
                    }
                    // Register sets the question text, and GetValue returns the stored answer. An
                    // empty answer means the user has not been asked yet.
                    Confirm.Register("IsQD", ss);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        // Ask shows the dialog and the method returns without changing anything.
                        // The sync only proceeds when the method runs again and GetValue holds "Y"
                        // or "N".
                        Confirm.Ask("IsQD");
                        return;
                    }
                    else
                    {
                        // In the related-tables case, "N" does not stop the sync. It clears the
                        // answer and goes on with bNeedTB false, so only the current table is
                        // synced. Any other non-empty answer also leaves bNeedTB false.
                        if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                        {
                            Confirm.Clear();
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                        {
                            bNeedTB = true;
                            Confirm.Clear();
                        }
                    }
                }
                else
                {
                    string ss;
                    if (!bUpdateByJCZB)
                        ss = "将同步当前价格表的基价、表价，是否继续？";
                    else
                        ss = "将同步当前价格表下尺重表【" + sJGCZBID.Trim() + "|" + sJGCZBBBID.Trim() + "】包含产品的基价、表价，是否继续？";

                    Confirm.Register("IsQD", ss);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return;
                    }
                    else
                    {
                        // In the no-related-tables case, "N" cancels the whole sync, after
                        // clearing the stored answer so the next run asks again.
                        if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                        {
                            Confirm.Clear();
                            return;
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                        {
                            Confirm.Clear();
                        }
                    }
                }

                // Resets the row before either path runs: it records the requesting user, nulls
                // both timestamps and blanks the status.
                sql.Clear();
                sql.Add("update XLXSJGB set ");
                sql.Add(" XLXSJGB_TJRGH=:pTJRGH,XLXSJGB_TJKSSJ=null,XLXSJGB_TJWCSJ=null,");
                sql.Add(" XLXSJGB_TJZT=' '");
                sql.Add(" where XLXSJGB_MXBH=:pMXBH");
                sql.Add("   and XLXSJGB_JGBID=:pJGBID");
                sql.ParamByName("pMXBH").Value = sMXBH;
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pTJRGH").Value = this.tSession.UserId;
                dberp.ExecSQL(sql);
                // Signals that XLXSJGB changed after each update here, so cached copies of the
                // table are refreshed.
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");

                // When CheckJGBTJServ returns true, the work is handed to the async service and
                // the page returns at once. Otherwise the sync runs inline within this request.
                if (XLBJDUtils.CheckJGBTJServ())
                {
                    //异步方式
                    ServiceParams args = new ServiceParams();
                    // Packs every input the inline path would use into PriceListSubmitArgs, so the
                    // queued job can repeat the same work without the page.
                    PriceListSubmitArgs pJGB = new PriceListSubmitArgs();
                    pJGB.JGBID = sJGBID;
                    pJGB.DetailNo = sMXBH;
                    pJGB.AdjustSource = sJJLY;
                    pJGB.DecimalPlaces = iXSWS;
                    pJGB.CalcTableId = sJGCZBID;
                    pJGB.CalcTableVersionId = sJGCZBBBID;
                    pJGB.SettlementRatioMode = sJSBLFS;
                    Dictionary<string, string> dic2 = new Dictionary<string, string>();
                    // All related tables are added to RelatedPriceLists, keyed by id with their
                    // source list as the value, even when the user declined. bNeedTB tells the job
                    // whether to use them.
                    for (int i = 0; i < dsTBQY.Tables[0].Rows.Count; i++)
                    {
                        // Dictionary.Add throws on a duplicate key, so two rows with the same
                        // trimmed XLXSJGB_JGBID would end the method with an exception here.
                        dic2.Add(dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim(), dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBIDS"].ToString().Trim());
                    }
                    pJGB.RelatedPriceLists = dic2;
                    pJGB.UpdateByCalcTable = bUpdateByJCZB;
                    pJGB.bNeedTB = bNeedTB;
                    pJGB.ReferenceCode = GetOption(102579000, "XLJGU007");
                    pJGB.BatchNo = sJGU003;
                    args.Add("objJGB", pJGB);
                    // Queues the AsyncDoJGBTJ job with the packed arguments under "objJGB". The
                    // status is set to 'W' only after the enqueue call returns.
                    ServiceProgress progress = AsyncService.Enqueue("N_XLXSBJ",
                         100860077, "AsyncDoJGBTJ", args);
                    //修改价格表状态
                    sql.Clear();
                    sql.Add("update XLXSJGB set ");
                    sql.Add(" XLXSJGB_TJZT='W'");
                    sql.Add(" where XLXSJGB_MXBH=:pMXBH");
                    sql.Add("   and XLXSJGB_JGBID=:pJGBID");
                    sql.ParamByName("pMXBH").Value = sMXBH;
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    ShowMessage("正在同步，请稍后查看！");
                }
                else
                {
                    // Marks the table 'J' with a server-time start before BeginTrans, so this
                    // update lies outside the transaction that a failure rolls back.
                    sql.Clear();
                    sql.Add("update XLXSJGB set XLXSJGB_TJZT='J',");
                    sql.Add("       XLXSJGB_TJKSSJ=:pTJKSSJ");
                    sql.Add(" where XLXSJGB_MXBH=:pMXBH");
                    sql.Add("   and XLXSJGB_JGBID=:pJGBID");
                    sql.ParamByName("pMXBH").Value = sMXBH;
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    sql.ParamByName("pTJKSSJ").Value = MISproUtils.GetServerTime();
                    dberp.ExecSQL(sql);
                    string sTBQYJGB = "";
                    string sTBQYJGBW = "";
                    try
                    {
                        dberp.BeginTrans();

                        // sJJLY "D" uses SaveOrderDetail with false. Any other value recalculates
                        // through DoCLCB.
                        if (sJJLY.Equals("D")) //无台账同步 - 无起订量、无台账导入、同步价格为- 出厂价×(1-权益比例)
                        {
                            MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, false, iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, sJGU003);
                        }
                        else
                        {
                            // The overload that takes the calc table id and version limits the
                            // recalculation to that calc table. The other overload covers the
                            // whole price table.
                            if (bUpdateByJCZB)
                                MaterialMarketPriceList.DoCLCB(dberp, sMXBH, sJGBID, this.tSession.UserId, this.tSession.UserName, sJGCZBID, sJGCZBBBID, iXSWS, sJSBLFS, sJGU003);
                            else
                                MaterialMarketPriceList.DoCLCB(dberp, sMXBH, sJGBID, this.tSession.UserId, this.tSession.UserName, iXSWS, sJSBLFS, sJGU003);
                        }
                        // Only when detail rows with a non-zero XLXSJGBMX_SYXH exist does
                        // ExpandModelPointsWithMessage run. It can append text to sTBQYJGBW, which
                        // the final message shows.
                        if (HasDetailRecord(dberp, sJGBID, true))
                            ExpandModelPointsWithMessage(dberp, sql, sJGBID, sJSBLFS, "" + iXSWS, this.tSession.UserName, this.tSession.UserId, ref sTBQYJGBW, GetOption(102579000, "XLJGU007"));

                        //调整区域价表的价格表针对供货地折扣的基价
                        if (bNeedTB && dsTBQY != null)
                        {
                            // Each related table is updated with its own source list. Only tables
                            // for which TryUpdateCostPrices returns true are listed in sTBQYJGB,
                            // so failed ones are missing from the success message.
                            for (int i = 0; i < dsTBQY.Tables[0].Rows.Count; i++)
                            {
                                if (MaterialMarketPriceList.TryUpdateCostPrices(dberp, sMXBH, dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim(), dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBIDS"].ToString().Trim(), iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, sJGU003))
                                {
                                    sTBQYJGB = sTBQYJGB + dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + "|" + dsTBQY.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim() + "\r\n";
                                }
                            }
                        }

                        // The commit covers the recalculation and all related-table updates
                        // together. A failure in any of them rolls back all of them.
                        dberp.CommitTrans();
                        CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    }
                    catch (System.Exception ex)
                    {
                        // On any exception the message is shown, the transaction is rolled back
                        // and the status is set to 'F'. The method then returns before the grid
                        // refresh.
                        ShowMessage(ex.Message);
                        dberp.RollbackTrans();

                        sql.Clear();
                        sql.Add("update XLXSJGB set XLXSJGB_TJZT='F'");
                        sql.Add(" where XLXSJGB_MXBH=:pMXBH");
                        sql.Add("   and XLXSJGB_JGBID=:pJGBID");
                        sql.ParamByName("pMXBH").Value = sMXBH;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");

                        return;
                    }
                    // The 'S' status and finish time are written after the commit, as a separate
                    // statement.
                    sql.Clear();
                    sql.Add("update XLXSJGB set XLXSJGB_TJZT='S',");
                    sql.Add("       XLXSJGB_TJWCSJ=:pTJWCSJ");
                    sql.Add(" where XLXSJGB_MXBH=:pMXBH");
                    sql.Add("   and XLXSJGB_JGBID=:pJGBID");
                    sql.ParamByName("pMXBH").Value = sMXBH;
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    sql.ParamByName("pTJWCSJ").Value = MISproUtils.GetServerTime();
                    dberp.ExecSQL(sql);
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");

                    // With no related table synced, the plain completion message is shown,
                    // followed by any text from ExpandModelPointsWithMessage. Otherwise the
                    // message lists the synced related tables.
                    if (sTBQYJGB.Trim().Equals(""))
                        ShowMessage("同步完成！" + sTBQYJGBW);
                    else
                        ShowMessage("完成当前价格表同步，以及如下区域价的同步！" + "\r\n" + sTBQYJGB.Trim());

                }
            }
            else
            {
                // Detail rows with a non-zero XLXSJGBMX_SYXH are checked before the clearing
                // below, so the flag reflects the table's state before this sync.
                string sHasSYXH = "";
                if (HasDetailRecord(dberp, sJGBID, true))
                    sHasSYXH = "Y";
                else
                    sHasSYXH = "N";
                // Clearing, merging from the source tables and SaveOrderDetail with true run in
                // one transaction. An exception rolls back all three and returns before the grid
                // refresh.
                try
                {
                    dberp.BeginTrans();
                    // The TraceFormat pairs bracket each step, so timings of the three steps can
                    // be read from the log.
                    MacLog.TraceFormat("TBCLCB_ClearJG-Begin", new object[0]);
                    TBCLCB_ClearJG(dberp, sJGBID);
                    MacLog.TraceFormat("TBCLCB_ClearJG-End", new object[0]);
                    MacLog.TraceFormat("TBCLCB_CCJasJJ-Begin", new object[0]);
                    MergeDetailPrices(dberp, this.tSession, sJGBID, sJGBIDS);
                    MacLog.TraceFormat("TBCLCB_CCJasJJ-End", new object[0]);
                    MacLog.TraceFormat("DoCPJJ-Begin", new object[0]);
                    MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, true, iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, sJGU003);
                    MacLog.TraceFormat("DoCPJJ-End", new object[0]);
                    dberp.CommitTrans();
                }
                catch (System.Exception ex)
                {
                    ShowMessage(ex.Message);
                    dberp.RollbackTrans();
                    return;
                }
                // When such rows existed, pendingSyncFlag is set to "Y" before btnXHJDDZKC_Click
                // is called directly with null arguments. Otherwise only the completion message is
                // shown.
                if (sHasSYXH.Equals("Y"))
                {
                    pendingSyncFlag = "Y";
                    btnXHJDDZKC_Click(null, null);
                }
                else
                    ShowMessage("同步完成！");
            }
            // Re-runs the standard query and refreshes the form area. Every path reaches this line
            // except the early returns above.
            Master_OnStandardQuery(null, null);
            FormAreaUpdate();
        }

        //提示出厂价不成功，台账导入出厂价--同步
        private void SyncOrImportFactoryPrice(TDatabase dberp, string sMXBH, string sJGBID, string sJGBIDS, string sFLAG, int iXSWS, string sJSBLFS)
        {
            // Reads the same BJU003 batch option as SyncPriceTable, for the SaveOrderDetail calls.
            // sFLAG values other than "TB" and "DR" do nothing.
            string sJGU003 = GetOption(100860000, "BJU003");

            // The "TB" sync keeps existing rows unless sJGBIDS is non-empty, in which case
            // TBCLCB_ClearJG runs first. It then merges prices from the source tables and
            // recalculates with SaveOrderDetail false, all in one transaction.
            if (sFLAG.Equals("TB"))
            {
                try //增加事务控制，以免出错
                {
                    dberp.BeginTrans();
                    //清空所有价，导入出厂价后，重新算
                    if (!sJGBIDS.Equals(""))
                    {
                        TBCLCB_ClearJG(dberp, sJGBID);
                    }

                    //同步出厂价，没有台账没有起订量
                    MergeDetailPrices(dberp, this.tSession, sJGBID, sJGBIDS);

                    //产品价调整
                    MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, false, iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, sJGU003);
                    dberp.CommitTrans();
                }
                catch (System.Exception ex)
                {
                    // A failed step rolls back every change in the transaction and skips both the
                    // success message and the refresh.
                    ShowMessage(ex.Message);
                    dberp.RollbackTrans();
                    return;
                }
                ShowMessage("同步出厂价完成！");
                Master_OnStandardQuery(null, null);
                FormAreaUpdate();
            }
            else if (sFLAG.Equals("DR"))
            {
                //台账导入出厂价清上一次的数据，若是同步的话不需要清整次价格表 2015-7-12
                try //增加事务控制，以免出错
                {
                    dberp.BeginTrans();

                    //2016  判断是否有数据，如果有数据给出提示，不直接清空数据
                    if (HasDetailRecord(dberp, sJGBID, false))
                    {
                        string ss = "已有数据将清空，按所依出厂价重新导入，是否继续？";

                        Confirm.Register("IsQD", ss);
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        if (Confirm.GetValue("IsQD").Trim().Equals(""))
                        {
                            // The transaction has already begun, so asking or declining rolls it
                            // back before returning. No transaction is left open across the
                            // postback.
                            Confirm.Ask("IsQD");
                            dberp.RollbackTrans();
                            return;
                        }
                        else
                        {
                            if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                            {
                                Confirm.Clear();
                                dberp.RollbackTrans();
                                return;
                            }
                            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                            {
                                Confirm.Clear();
                            }
                        }
                    }

                    //2016  老的方式，临时的表，没有自动更新的记录 性能优化用 1、清空明细表和辅料表 最大序号记录表不清空
                    SqlBuilder sql = new SqlBuilder(dberp);
                    // Deletes all detail rows and all XLXSJGBYZZ0 rows for this table before
                    // importing, inside the same transaction.
                    sql.Clear();
                    sql.Add("delete from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    sql.Clear();
                    sql.Add("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:pJGBID");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    //2.导入出厂价
                    InsertCLCB_CCJasJJ(dberp, this.tSession, sJGBID, sJGBIDS);

                    //产品价调整
                    MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, true, iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, sJGU003);
                    JGBMLInfo.UpdateDetailSortOrderByMode(dberp, sJGBID, sMXBH);

                    dberp.CommitTrans();

                }
                catch (System.Exception ex)
                {
                    ShowMessage(ex.Message);
                    dberp.RollbackTrans();
                    return;
                }
                ShowMessage("导入出厂价完成！");
                Master_OnStandardQuery(null, null);
                FormAreaUpdate();
            }
        }

        //提示不成功，台账导入出厂价--同步，两级架构取数
        private void SyncOrImportPrice(TDatabase dberp, string sMXBH, string sJGBID, string sJGBIDS, string sFLAG, int iXSWS, string sJSBLFS)
        {
            // This variant recalculates through XLBJDCalcUtils.UpdateJGBTJYS_3 and
            // MaterialMarketPriceList.DoCPJJ instead of MergeDetailPrices and SaveOrderDetail.
            string sJGU003 = GetOption(100860000, "BJU003");
            SqlBuilder sql = new SqlBuilder(dberp);

            // As in the factory-price method, clearing happens only when sJGBIDS is non-empty. The
            // recalculation then uses the source list with an empty string and 0 for its last two
            // arguments.
            if (sFLAG.Equals("TB"))
            {
                try //增加事务控制，以免出错
                {
                    dberp.BeginTrans();
                    //清空所有价，导入出厂价后，重新算
                    if (!sJGBIDS.Equals(""))
                    {
                        TBCLCB_ClearJG(dberp, sJGBID);
                    }

                    //同步出厂价，没有台账没有起订量
                    XLBJDCalcUtils.UpdateJGBTJYS_3(dberp, sql, sJGBID, iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, sJGBIDS, "", 0);

                    //产品价调整
                    MaterialMarketPriceList.DoCPJJ(dberp, sMXBH, sJGBID, false, "", "", iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, 0, sJGU003);
                    dberp.CommitTrans();
                }
                catch (System.Exception ex)
                {
                    ShowMessage(ex.Message);
                    dberp.RollbackTrans();
                    return;
                }
                ShowMessage("同步完成！");
                Master_OnStandardQuery(null, null);
                FormAreaUpdate();
            }
            else if (sFLAG.Equals("DR"))
            {
                //台账导入出厂价清上一次的数据，若是同步的话不需要清整次价格表 2015-7-12
                try //增加事务控制，以免出错
                {
                    dberp.BeginTrans();
                    sql.Clear();
                    // isnull turns an empty table's null maximum into 0. The prompt therefore
                    // appears only when some row has an XLXSJGBMX_XH above 0; rows whose values
                    // are all 0 are deleted without asking.
                    sql.Add("select isnull(max(XLXSJGBMX_XH),0.0) from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    DataSet ds = dberp.OpenDataSet(sql);
                    double dMaxXh = 0;
                    // StrToFloat falls back to 0 when the value cannot be parsed, which also skips
                    // the prompt.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dMaxXh = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString(), 0);
                    }
                    if (dMaxXh > 0)
                    {
                        Confirm.Register("IsQD", "已有数据将清空，按所依出厂价重新导入，是否继续？");
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        if (Confirm.GetValue("IsQD").Trim().Equals(""))
                        {
                            Confirm.Ask("IsQD");
                            dberp.RollbackTrans();
                            return;
                        }
                        else
                        {
                            if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                            {
                                Confirm.Clear();
                                dberp.RollbackTrans();
                                return;
                            }
                            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                            {
                                Confirm.Clear();
                            }
                        }
                    }
                    sql.Clear();
                    sql.Add("delete from XLXSJGBMX where XLXSJGBMX_JGBID = :XLXSJGBMX_JGBID ");
                    sql.ParamByName("XLXSJGBMX_JGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    sql.Clear();
                    sql.Add("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID = :XLXSJGBYZZ0_JGBID ");
                    sql.ParamByName("XLXSJGBYZZ0_JGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);

                    //三级升两级
                    sql.Clear();
                    // Copies rows from the source tables into this table, with the target id bound
                    // as a parameter and every other column taken from the source row.
                    sql.Add("  INSERT INTO XLXSJGBMX( XLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_XH, ");
                    sql.Add("           XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_JLDW, XLXSJGBMX_WHR, XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ, ");
                    sql.Add("           XLXSJGBMX_BZ,XLXSJGBMX_HSJJ, XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM) ");
                    sql.Add("       SELECT :pXLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, ");
                    sql.Add("           XLXSJGBMX_XH,");
                    sql.Add("           XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_JLDW, XLXSJGBMX_WHR, XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ,  ");
                    // The source XLXSJGBMX_HSBJ and XLXSJGBMX_WSBJ values fill both the ...JJ and
                    // ...BJ columns, and the same holds for their ...M variants. The new rows
                    // start with matching values in both column sets.
                    sql.Add("           XLXSJGBMX_BZ,XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSBJM,XLXSJGBMX_WSBJM");
                    sql.Add("           FROM XLXSJGBMX");
                    sql.Add("           WHERE 1 = 1  ");
                    // The source filter is text built by GetWhereEqual from sJGBIDS and appended
                    // to the statement, not a bound parameter.
                    sql.Add("           AND " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBIDS));
                    sql.ParamByName("pXLXSJGBMX_JGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);

                    //-----------------BJGMXHS-----------系数表更新---------------
                    //----2016-03-1 计算系统的价格 系数表
                    XLBJDCalcUtils.UpdateJGBTJYS_3(dberp, sql, sJGBID, iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, sJGBIDS, "", 0);
                    //-----------------BJGMXHS-----------系数表更新---------------

                    //2015-7-21-产品价调整 2016  性能优
                    MaterialMarketPriceList.DoCPJJ(dberp, sMXBH, sJGBID, true, "", "", iXSWS, sJSBLFS, this.tSession.UserId, this.tSession.UserName, 0, sJGU003);

                    //2016
                    JGBMLInfo.UpdateDetailSortOrderByMode(dberp, sJGBID, sMXBH);

                    dberp.CommitTrans();

                }
                catch (System.Exception ex)
                {
                    ShowMessage(ex.Message);
                    dberp.RollbackTrans();
                    return;
                }
                ShowMessage("导入完成！");
                Master_OnStandardQuery(null, null);
                FormAreaUpdate();
            }
        }

        /// <summary>
        /// Returns true when at least one detail row exists for the table. With bSYXHOnly set, only
        /// rows whose XLXSJGBMX_SYXH is not 0 count.
        /// </summary>
        private static bool HasDetailRecord(TDatabase dberp, string sJGBID, bool bSYXHOnly)
        {
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID");
            if (bSYXHOnly)
                sql.Add("  and XLXSJGBMX_SYXH<>0");
            sql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(sql);
            return ds.Tables[0].Rows.Count > 0;
        }

        //清空区域基价表的辅料价格，并从来源价格表复制
        public static void CopyPriceComponents(TDatabase dberp, string sJGBID, string sJGBIDS)
        {
            // Replaces this table's XLXSCLHQ rows with copies of the rows stored under sJGBIDS.
            // The delete comes first so that no old rows remain for the target.
            SqlBuilder sql = new SqlBuilder(dberp);

            sql.Clear();
            sql.Add(" delete from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID ");
            sql.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(sql);

            sql.Clear();
            sql.Add(" insert into ");
            sql.Add(" XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_WSJGF,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ) ");
            sql.Add(" select :pJGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_WSJGF,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ ");
            sql.Add(" from XLXSCLHQ ");
            // sJGBIDS is compared with = as one value here, not searched as a comma list. A value
            // such as "A,B" matches only rows whose stored id is exactly "A,B".
            sql.Add(" where XLXSCLHQ_JGBID=:pJGBIDS ");
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pJGBIDS").Value = sJGBIDS;
            // The delete and the insert are separate statements with no transaction opened in this
            // method. Any atomicity depends on a transaction the caller has already begun.
            dberp.ExecSQL(sql);
        }
        #endregion

        #endregion
    }

}

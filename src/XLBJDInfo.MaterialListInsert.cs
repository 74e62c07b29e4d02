/*
 * Generates material-list and price-book records from the detail lines of a cable sales quote.
 * InsertCostLinesAndPriceItems first checks a module right. It then reads the configured material
 * fee method. One branch withdraws stale material-list work items, inserts one XLXSCLQD row for
 * each new model/spec/standard/voltage combination found in the quote details, and starts and
 * submits an XLXSBJCLYL workflow for each row. The other branch bulk-inserts XLXSJGBMX price rows
 * whose costs are summed from the material-list columns. UpdateCLQDWorkflow copies a workflow's
 * current state onto matching material-list rows, and InsertCLCBandJJYZ opens the DBERP database
 * and forwards to an overload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_WORKFLOW;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        /// <summary>
        /// 插入材料请单和精工备明细
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sJGBID"></param>
        /// <param name="sJGCIDS"></param>
        /// <param name="cSession"></param>
        public static void InsertCostLinesAndPriceItems(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sJGBID, string sJGCIDS, CMISproSession cSession)
        {
           

            //插入请单之前先控制录入对象权限
            UserRight cOpRight1 = OpRightUtils.GetUserRight(cSession.UserId, 102579008);
            // Both conditions must hold: module 102579008 must be active and the user must have
            // its Open right. Otherwise the method returns at once and neither the material-list
            // branch nor the price-book branch runs.
            bool ActiveModule1 = DSActiveModule.IsActiveModule(102579008) && cOpRight1.Open;

            if (!ActiveModule1)
                return;

            // These two flags select the branches: the first gates the material-list workflow
            // section, the second gates the price-book insert at the end.
            bool IsCLYLZJFS_QDorJGB = false;
            bool IsCLYLZJFS_JGB = false;

            // This option value is written verbatim as the unit of every price-book row inserted
            // below.
            string sBJUO03 = cSession.GetOption(100860000, "BJU003");
            // Only the keys of this dictionary are used here: each one is accepted as an extra
            // length unit when the price-book insert filters quote details.
            Dictionary<string, double> dic = XLBJDUtils.GetLenJLDWTD();
            BidFormConfig ainfo = XLBJDUtils.GetQuotationConfig(100860014);
            if (!string.IsNullOrEmpty(ainfo.MaterialFeeMethod))
            {
                string CLYLZJFS = ainfo.MaterialFeeMethod;
                // Contains is used rather than equality, so a method value such as "01" enables
                // both branches, while "1" alone enables only the price-book insert.
                if (CLYLZJFS.Contains("0")) IsCLYLZJFS_QDorJGB = true;
                if (CLYLZJFS.Contains("1")) IsCLYLZJFS_JGB = true;
            }

            //提交材料清单工作流;再插入明细 [BZ] LIKE '%由报价单明细记录%' 用于标识xlxscld 来源于和 报价单
            if (TWorkflow.Utils.QYWFByWFVID("XLXSBJCLYL") && IsCLYLZJFS_QDorJGB)
            {
                TWorkflow wfCLQD = new TWorkflow(cSession, null);
                wfCLQD.UMID = 102579008;
                wfCLQD.CurUserID = cSession.UserId;
                // This workflow id scopes both the cleanup query and the delete below. The step id
                // from step "0010" limits cleanup to material lists still waiting at that step.
                string sCLQDWFID = wfCLQD.GetWFID("XLXSBJCLYL");
                string sWPID_clql = TWorkflow.Utils.WFGetYHSWID(sCLQDWFID, "0010");


                #region 如果报价单明细统计出来没有这个材料清单的 先把之前的待办的 作废了

                //如果报价单明细统计出来没有这个材料清单的（取消选择的引列 取消选择的防火等级 取消选择的材质等可能会发生）应该把他之前待办的都作废;不然进办公桌会先提交材料清单工作流，再提交报价单工作流
                SQL.Clear();
                SQL.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
                SQL.Add("       XLXSCLQD_WFID,XLXSCLQD_WFINST,XLXSCLQD_WFAWAITER");
                SQL.Add("  from XLXSCLQD");
                SQL.Add(" where XLXSCLQD_WFID=:pWFID");
                SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSCLQD_WPID", sWPID_clql));
                SQL.Add("   and XLXSCLQD_BJDID=:pBJDID");
                // A material-list row is stale when no quote detail of this quote has the same
                // sequence number and all four keys. Blank standard and voltage ids are compared
                // as a single space, because that is how the material list holds them.
                SQL.Add("   and not exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=XLXSCLQD_BJDXH");
                SQL.Add("                  and XLXSBJDMX_XLXHID=XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=XLXSCLQD_XLGGID and isnull(XLXSBJDMX_XLBZID,' ')=XLXSCLQD_XLBZID and isnull(XLXSBJDMX_DYDJID,' ')=XLXSCLQD_DYDJID)");
                SQL.ParamByName("pWFID").Value = sCLQDWFID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // Each stale row's instance is loaded with its first pending user. It is withdrawn
                // only when that user has the accept-work right, so rows failing the check keep
                // both their instance and their record.
                DataSet clqdResultDS001 = dberp.OpenDataSet(SQL);
                if (clqdResultDS001.Tables[0].Rows.Count > 0)
                {
                    Dictionary<double, string> dicWFID = new Dictionary<double,string>();
                    for (int i = 0; i < clqdResultDS001.Tables[0].Rows.Count; i++)
                    {
                        double clqdWFINST = CMISproConvert.StrToFloat(clqdResultDS001.Tables[0].Rows[i]["XLXSCLQD_WFINST"].ToString());
                        // Awaiters are held comma-wrapped, so trimming the outer commas and
                        // splitting keeps the first user, e.g. ",u1,u2," becomes "u1".
                        string lqdWFAWAITER = clqdResultDS001.Tables[0].Rows[i]["XLXSCLQD_WFAWAITER"].ToString().Trim().TrimStart(',').TrimEnd(',').Split(',')[0].Trim();
                        wfCLQD.WFInfo(sCLQDWFID, clqdWFINST, lqdWFAWAITER);
                        bool Hadclqd003 = wfCLQD.WFRights.HasRight(TWFRight.wr_AcceptWork);
                        if (Hadclqd003)
                        {
                            wfCLQD.WFDelete(sCLQDWFID, clqdWFINST,"");
                            // Instances are keyed by number, and only those withdrawn here are
                            // collected for the record delete.
                            dicWFID.Add(clqdWFINST, sCLQDWFID);
                        }
                    }

                    //删除掉记录
                    if (dicWFID.Keys.Count > 0)
                    {
                        SQL.Clear();
                        SQL.Add("delete from XLXSCLQD");
                        SQL.Add(" where XLXSCLQD_WFID=:pWFID");
                        SQL.Add("   and (");
                        // The flag keeps "or" off the first term. For instances 12 and 15 the
                        // clause becomes "( XLXSCLQD_WFINST=12 or XLXSCLQD_WFINST=15 )", always
                        // combined with the workflow id.
                        bool is001 = true;
                        foreach (double appwfins in dicWFID.Keys)
                        {
                            double appWfints = (double)appwfins;
                            if (is001)
                            {
                                SQL.Add(string.Format(" XLXSCLQD_WFINST={0} ", appWfints));
                                is001 = false;
                            }
                            else
                                SQL.Add(string.Format(" or XLXSCLQD_WFINST={0} ", appWfints));
                        }
                        SQL.Add("  )");
                        SQL.ParamByName("pWFID").Value = sCLQDWFID;
                        dberp.ExecSQL(SQL);
                    }
                }

                #endregion end 

                SQL.Clear();
                SQL.Add("select min(XLXSBJDMX_XH) as minXH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID ");
                SQL.Add("from XLXSBJDMX ");
                SQL.Add("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                SQL.Add("where XLXSBJDMX_BJDID=:pBJDID ");
                // The not-exists test looks at material-list rows of any quote. A combination
                // already listed anywhere is therefore not inserted again.
                SQL.Add("  and not exists(select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID ");
                SQL.Add("                                          and XLXSCLQD_XLBZID=isnull(XLXSBJDMX_XLBZID,' ') and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ')) ");
                SQL.Add("  and exists(select 1 from XLXHB where XLXHB_XLXHID = XLXSBJDMX_XLXHID )");
                // The substitute spec, reached through the left join, must exist in XLGGB. Details
                // whose spec has no substitute mapping get a null here and drop out.
                SQL.Add("  and exists(select 1 from XLGGB where XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH )");

                SQL.Add("group by XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID ");
                // Each combination keeps its lowest sequence number, and rows are processed in
                // that order, so material lists are created in quote line order.
                SQL.Add("order by minXH");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet ds = dberp.OpenDataSet(SQL); //明细中查找临时表过滤了权限

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // A blank voltage id becomes a single space. This lets the isnull(...,' ')
                    // comparisons above match the row, and lets UpdateCLQDWorkflow find it by
                    // equality.
                    string sDYDJID = ds.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim().Equals("")?" ":ds.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim();
                    SQL.Clear();
                    SQL.Add("insert into XLXSCLQD(XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_BZ,XLXSCLQD_WHR,XLXSCLQD_WHRID,XLXSCLQD_WHSJ,");
                    SQL.Add("XLXSCLQD_BJDID,XLXSCLQD_BJDXH,");
                    SQL.Add("XLXSCLQD_CLJGBL01,XLXSCLQD_CLJGBL02,XLXSCLQD_CLJGBL03,XLXSCLQD_CLJGBL04,XLXSCLQD_CLJGBL05,XLXSCLQD_CLJGBL06,XLXSCLQD_CLJGBL07,XLXSCLQD_CLJGBL08,XLXSCLQD_CLJGBL09,XLXSCLQD_CLJGBL10,");
                    SQL.Add("XLXSCLQD_CLJGBL11,XLXSCLQD_CLJGBL12,XLXSCLQD_CLJGBL13,XLXSCLQD_CLJGBL14,XLXSCLQD_CLJGBL15,XLXSCLQD_CLJGBL16,XLXSCLQD_CLJGBL17,XLXSCLQD_CLJGBL18,XLXSCLQD_CLJGBL19,XLXSCLQD_CLJGBL20,");
                    SQL.Add("XLXSCLQD_CLJGBL21,XLXSCLQD_CLJGBL22,XLXSCLQD_CLJGBL23,XLXSCLQD_CLJGBL24,XLXSCLQD_CLJGBL25,XLXSCLQD_CLJGBL26,XLXSCLQD_CLJGBL27,XLXSCLQD_CLJGBL28,XLXSCLQD_CLJGBL29,XLXSCLQD_CLJGBL30,");
                    SQL.Add("XLXSCLQD_CLJGBL31,XLXSCLQD_CLJGBL32,XLXSCLQD_CLJGBL33,XLXSCLQD_CLJGBL34,XLXSCLQD_CLJGBL35,XLXSCLQD_CLJGBL36,XLXSCLQD_CLJGBL37,XLXSCLQD_CLJGBL38,XLXSCLQD_CLJGBL39,XLXSCLQD_CLJGBL40,");
                    SQL.Add("XLXSCLQD_CLJGBL41,XLXSCLQD_CLJGBL42,XLXSCLQD_CLJGBL43,XLXSCLQD_CLJGBL44,XLXSCLQD_CLJGBL45,XLXSCLQD_CLJGBL46,XLXSCLQD_CLJGBL47,XLXSCLQD_CLJGBL48,XLXSCLQD_CLJGBL49,XLXSCLQD_CLJGBL50,");
                    SQL.Add("XLXSCLQD_CLJGBL51,XLXSCLQD_CLJGBL52,XLXSCLQD_CLJGBL53,XLXSCLQD_CLJGBL54,XLXSCLQD_CLJGBL55,XLXSCLQD_CLJGBL56,XLXSCLQD_CLJGBL57,XLXSCLQD_CLJGBL58,XLXSCLQD_CLJGBL59,XLXSCLQD_CLJGBL60,");
                    SQL.Add("XLXSCLQD_CLJGBL61,XLXSCLQD_CLJGBL62,XLXSCLQD_CLJGBL63,XLXSCLQD_CLJGBL64,XLXSCLQD_CLJGBL65,XLXSCLQD_CLJGBL66,XLXSCLQD_CLJGBL67,XLXSCLQD_CLJGBL68,XLXSCLQD_CLJGBL69,XLXSCLQD_CLJGBL70,");
                    SQL.Add("XLXSCLQD_CLJGBL71,XLXSCLQD_CLJGBL72,XLXSCLQD_CLJGBL73,XLXSCLQD_CLJGBL74,XLXSCLQD_CLJGBL75,XLXSCLQD_CLJGBL76,XLXSCLQD_CLJGBL77,XLXSCLQD_CLJGBL78,XLXSCLQD_CLJGBL79,XLXSCLQD_CLJGBL80) ");
                    SQL.Add("values(:XLXSCLQD_XLXHID,:XLXSCLQD_XLGGID,:XLXSCLQD_XLBZID,:XLXSCLQD_DYDJID,:XLXSCLQD_BZ,:XLXSCLQD_WHR,:XLXSCLQD_WHRID,:XLXSCLQD_WHSJ,");
                    SQL.Add("       :XLXSCLQD_BJDID,:XLXSCLQD_BJDXH,");
                    // All 80 price-ratio columns start at 1.0. The cost sum in the price-book
                    // branch therefore starts as price times quantity times one plus loss percent.
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    SQL.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0)");
                    SQL.ParamByName("XLXSCLQD_XLXHID").Value = ds.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim();
                    SQL.ParamByName("XLXSCLQD_XLGGID").Value = ds.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim();
                    SQL.ParamByName("XLXSCLQD_XLBZID").Value = ds.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim();
                    SQL.ParamByName("XLXSCLQD_DYDJID").Value = sDYDJID;
                    // The remark embeds "quote id|lowest sequence", e.g. "[Q1|3]", which is the
                    // marker used to recognise quote-generated material lists.
                    SQL.ParamByName("XLXSCLQD_BZ").Value = string.Format("由报价单明细记录[{0}]自动生成。", sBJDID + "|" + ds.Tables[0].Rows[i]["minXH"].ToString().Trim());
                    SQL.ParamByName("XLXSCLQD_WHR").Value = cSession.UserName;
                    SQL.ParamByName("XLXSCLQD_WHRID").Value = cSession.UserId;
                    SQL.ParamByName("XLXSCLQD_WHSJ").Value = DateTime.Now;
                    SQL.ParamByName("XLXSCLQD_BJDID").Value = sBJDID;
                    SQL.ParamByName("XLXSCLQD_BJDXH").Value = ds.Tables[0].Rows[i]["minXH"].ToString().Trim();
                    dberp.ExecSQL(SQL);

                    //提交
                    TWorkflow wf1 = new TWorkflow(cSession, null);
                    wf1.UMID = 102579008;
                    wf1.CurUserID = cSession.UserId;
                    // A fresh instance is created for each inserted row. Its start state is
                    // written onto the row before the submit attempt, so the row carries workflow
                    // data even when the submit is skipped.
                    wf1.WFNewInst(wf1.GetWFID("XLXSBJCLYL"), cSession.UserId);
                    UpdateCLQDWorkflow(dberp, SQL, wf1, wf1.GetWFActionName(TWFAction.Start), ds.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim(), sDYDJID);
                    string wfID1 = wf1.WFID;
                    double wfInst1 = wf1.WFInst;
                    string wfAwaiter1 = wf1.Awaiter;
                    string wfNextAwaiter1 = "";
                    wf1.Enabled = true;
                    string wfUserId1;
                    string[] s1 = wfAwaiter1.Split(',');
                    try
                    {
                        // For an awaiter like ",u1," the split gives "", "u1", "", so index 1 is
                        // the first user. If there are fewer than two parts, the indexer throws
                        // and the session user is used instead.
                        wfUserId1 = s1[1];
                    }
                    catch
                    {
                        wfUserId1 = cSession.UserId;
                    }
                    wf1.CurUserID = wfUserId1;
                    wf1.WFInfo(wfID1, wfInst1, wfUserId1);
                    TWFActionParam wfActionParam4 = new TWFActionParam();
                    wfActionParam4.sOpinion = "报价单自动提交！";
                    wfActionParam4.sNextWFID = wfID1;
                    string wfNextWPID = "";
                    TStrings tsWFNextWP = new TStrings();
                    // The next-step list after the start step is read. When it has more than one
                    // entry, the second entry's name becomes the target step.
                    tsWFNextWP.Text = wf1.WFGetNextWFP(wfID1, wf1.WFGetStartWPID(wfID1));
                    try
                    {
                        if (tsWFNextWP.Count > 1)
                        {
                            wfNextWPID = tsWFNextWP.Names(1).Trim();
                        }
                    }
                    catch
                    {
                        // Any failure reading the step list skips only this row's submit. The
                        // inserted row and its started instance stay as they are.
                        continue;
                    }

                    wfActionParam4.sNextWPID = wfNextWPID;
                    wfActionParam4.sNextNotifier = "";
                    // A target step of "ZZZZ" skips the submit. So does a next awaiter that is
                    // empty or longer than 250 characters.
                    if (!wfNextWPID.Trim().Equals("ZZZZ"))
                    {
                        wfNextAwaiter1 = wf1.WFGetNextAwaiter(wfID1, wfNextWPID);
                        if (wfNextAwaiter1.Trim().Equals("") || wfNextAwaiter1.Trim().Length>250)
                            continue;//跳出本次循环continue;跳出整体循环break;
                    }
                    else
                    {
                        continue;
                    }
                    // The awaiter is wrapped in commas, the same format that is parsed at the
                    // awaiter lookups above.
                    wfActionParam4.sNextAwaiter = "," + wfNextAwaiter1 + ",";
                    // The workflow state is "9" when the target is a stop step and "0" otherwise.
                    // The step state below is "9" only if the current user's work on this instance
                    // is already done.
                    if (!wf1.WFIsStopWPID(wfID1, wfNextWPID)) wfActionParam4.sWFState = "0";
                    else wfActionParam4.sWFState = "9";
                    if (wf1.WFWorkIsDone(wfID1, wfInst1, wfUserId1))
                    {
                        wfActionParam4.sWPState = "9";
                    }
                    else
                    {
                        wfActionParam4.sWPState = "0";
                    }
                    wf1.WFSubmit(wfID1, wfInst1, wfUserId1, wfActionParam4);
                    // The post-submit state is written through the workflow's own database object
                    // and a new builder, not the shared SQL builder.
                    UpdateCLQDWorkflow(wf1.dbe, new SqlBuilder(wf1.dbe), wf1, wf1.GetWFActionName(TWFAction.Submit), ds.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim(), sDYDJID);
                }
            }

            //明细直接插入精工备模板
            #region 材料请单生成 精工备明细  判断是否已经存在相同的引列干线端和本公司定义的防火控制区域对应
            if((string.IsNullOrEmpty(sJGCIDS.Trim())&&!XLBJDUtils.IsJGEJGB(sJGBID.Trim()))&&IsCLYLZJFS_JGB) 
            {
                // This branch runs only when sJGCIDS is blank, IsJGEJGB is false for sJGBID, and
                // the fee method contains "1". It is a single insert-select with no per-row loop.
                SQL.Clear();
                SQL.Add("insert into XLXSJGBMX( ");
                SQL.Add("XLXSJGBMX_JGBID,XLXSJGBMX_XH, ");
                SQL.Add("XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, ");
                SQL.Add("XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_JLDW, ");
                SQL.Add("XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ, ");
                SQL.Add("XLXSJGBMX_BZ,XLXSJGBMX_WHRID,XLXSJGBMX_WHR,XLXSJGBMX_WHSJ) ");

                SQL.Add("select :pJGBID as JGBID, ");
                // New sequence numbers continue after the current maximum for this price book,
                // ordered by lowest quote sequence. With a maximum of 5 and three new combinations
                // they are 6, 7 and 8; an empty book starts at 1.
                SQL.Add("(select isnull(max(XLXSJGBMX_XH),0.0) from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID)+row_number() ");
                SQL.Add("over(order by minXH) as XH, ");
                // Single quotes in the unit option are doubled because the value is spliced into
                // the SQL text as a literal.
                SQL.Add("XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,a.XLXSJGB_YXQS as JGBYXQS,a.XLXSJGB_YXQZ as JGBYXQZ,'" + (sBJUO03 ?? "").Replace("'", "''") + "',");
                // The same excluding-tax and including-tax cost goes into both the base-price and
                // quoted-price columns. A combination without material-list cost gets 0.
                SQL.Add("isnull(WSCLCB,0.0) as WSCLCB,isnull(CLCB,0.0) as CLCB, ");
                SQL.Add("isnull(WSCLCB,0.0) as WSCPJJ,isnull(CLCB,0.0) as CPJJ, ");
                SQL.Add("'由报价单明细记录['||rtrim(XLXSBJDMX_BJDID)||'|'||rtrim(convert(char,minXH))||']自动生成。' as BZ, ");
                SQL.Add(":pWHRID,:pWHR,:pWHSJ ");
                
                // Source a is the 'JGB' header of the price book linked to the quote in XLXSBJD,
                // not sJGBID itself. It is comma-joined, so if no such header exists, nothing is
                // inserted.
                SQL.Add("from ");
                //改为要插入精工备的报价单关联精工备
                SQL.Add("(select XLXSJGB_YXQS,XLXSJGB_YXQZ from XLXSJGB where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=(select XLXSBJD_JGBID from XLXSBJD where XLXSBJD_BJDID=:pBJDID)) a, ");

                // Source c is the quote details grouped by the four keys and the substitute spec,
                // each with its lowest sequence number.
                SQL.Add("(select XLXSBJDMX_BJDID,min(XLXSBJDMX_XH) as minXH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJXLGGTHB_XLGGIDCH ");
                SQL.Add(" from XLXSBJDMX left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID where XLXSBJDMX_BJDID=:pBJDID ");
                // Only length-measured details qualify: the four fixed unit names plus every key
                // from the unit dictionary, with single quotes doubled.
                SQL.Add(" and (XLXSBJDMX_JLDW in ('Km','M','千米','米')  ");
                foreach (string sLengjlDW in dic.Keys)
                {
                    SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", sLengjlDW.Replace("'", "''")));
                }
                SQL.Add(" )");
               
                SQL.Add(" group by XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJXLGGTHB_XLGGIDCH ");
                SQL.Add(") c ");
                SQL.Add("left join ");
                SQL.Add(" (");
                // Source lf sums one cost per material-list combination across every labelled
                // column. Cost is price × quantity × (1 + loss%/100) × price ratio. For example,
                // price 10, quantity 2, loss 5 and ratio 1.0 give 10×2×1.05×1.0 = 21.
                SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
                SQL.Add(" sum(");
                SQL.Add(" isnull(XLXSCLHQ_WSJG,0.0)");
                SQL.Add("     *(case ");
                for (int i = 1; i <= 80; i++)
                {
                    // Each loop writes 80 WHEN branches that map a column label to its numbered
                    // field. For i = 5, the label '第05列' selects XLXSCLQD_SL05; the same pattern
                    // selects SHL05 and CLJGBL05 in the other loops.
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                SQL.Add("     end)");
                SQL.Add("     *(1+(case ");
                for (int i = 1; i <= 80; i++)
                {
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                SQL.Add("       end)/100.0)");
                SQL.Add("     *(case ");
                for (int i = 1; i <= 80; i++)
                {
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                SQL.Add("       end)");
                SQL.Add(" ) as WSCLCB,");
                SQL.Add(" sum(");
                // This is the including-tax cost, built the same way from XLXSCLHQ_HSJG.
                SQL.Add(" isnull(XLXSCLHQ_HSJG,0.0)");
                SQL.Add("     *(case ");
                for (int i = 1; i <= 80; i++)
                {
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                SQL.Add("     end)");
                SQL.Add("     *(1+(case ");
                for (int i = 1; i <= 80; i++)
                {
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                SQL.Add("       end)/100.0)");
                SQL.Add("     *(case ");
                for (int i = 1; i <= 80; i++)
                {
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                SQL.Add("       end)");
                SQL.Add(" ) as CLCB");
                // Template rows are matched by template id and version, and rows with a blank
                // column label are excluded. A label outside the 80 branches makes its product
                // null, and that product is ignored by sum.
                SQL.Add(" from XLXSCLQD,XLJGCZBLM");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                SQL.Add(" left join");
                SQL.Add(" (");
                SQL.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG");
                SQL.Add(" from XLXSCLHQ");
                // Prices come only from this price book's quotations, keyed by material id. A
                // material with no price counts as 0.
                SQL.Add(" where XLXSCLHQ_JGBID=:pJGBID");
                SQL.Add(" ) b on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
                SQL.Add(" where XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                SQL.Add(" group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
                // lf is joined on the four keys with blanks compared as a single space, matching
                // how the material-list branch stores them.
                SQL.Add(" ) lf on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=isnull(XLXSBJDMX_XLBZID,' ') and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ') ");
                SQL.Add("where XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("  and exists(select 1 from XLXHB where XLXHB_XLXHID = XLXSBJDMX_XLXHID )");
                SQL.Add("  and exists(select 1 from XLGGB where XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH )");
                // Combinations already present in this price book are left out, so running this
                // again only adds new combinations.
                SQL.Add("  and not exists(select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=XLXSBJDMX_XLXHID and XLXSJGBMX_XLGGID=XLXSBJDMX_XLGGID ");
                SQL.Add("                                          and isnull(XLXSJGBMX_XLBZID,' ')=isnull(XLXSBJDMX_XLBZID,' ') and isnull(XLXSJGBMX_DYDJID,' ')=isnull(XLXSBJDMX_DYDJID,' ')) ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pWHRID").Value = cSession.UserId;
                SQL.ParamByName("pWHR").Value = cSession.UserName;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                string sJGBSQL = SQL.Text;
                dberp.ExecSQL(SQL);
                
            }
            #endregion
        }

        /// <summary>
        /// 回写材料清单的工作流状态
        /// </summary>
        private static void UpdateCLQDWorkflow(TDatabase db, SqlBuilder sql, TWorkflow wf, string sActName,
            string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Copies the workflow's current step, awaiter, handler, instance, workflow id and the
            // given action name onto material-list rows.
            sql.Clear();
            sql.Add("update XLXSCLQD set XLXSCLQD_WPID=:pWPID, XLXSCLQD_WFAWAITER=:pWFAWAITER, XLXSCLQD_WFHANDLER=:pWFHANDLER ,XLXSCLQD_WFINST=:pWFINST,XLXSCLQD_WFID=:pWFID,XLXSCLQD_ACTNAME=:pACTNAME");
            // Rows are matched by the four keys alone, not by quote, so every material list with
            // that combination is updated. The voltage id must already be normalised to a single
            // space when blank.
            sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sql.ParamByName("pWPID").Value = wf.WPID;
            sql.ParamByName("pWFAWAITER").Value = wf.Awaiter;
            sql.ParamByName("pWFHANDLER").Value = wf.Handler;
            sql.ParamByName("pWFINST").Value = wf.WFInst;
            sql.ParamByName("pWFID").Value = wf.WFID;
            sql.ParamByName("pACTNAME").Value = sActName;
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            db.ExecSQL(sql);
        }

        /// <summary>
        /// 核对报价材料差异情况
        /// </summary>
        /// <param name="tmpState"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sJGBID"></param>
        /// <param name="sUserID"></param>
        /// <param name="sUserMC"></param>
        /// <param name="sBJU003"></param>
        /// <param name="bHSBZ"></param>
        public static void InsertCLCBandJJYZ(
          TControlState tmpState, string sBJDID,
          string sJGBID, string sUserID, string sUserMC, string sBJU003, bool bHSBZ)
        {
            // Opens the DBERP database with a new builder, looks up the quotation date for the
            // quote, and forwards everything to the overload that takes a database.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tmpSQL = new SqlBuilder(db);
            InsertCLCBandJJYZ(db, tmpSQL, tmpState, sBJDID, sJGBID, GetQuotationDate(sBJDID),
                sUserID, sUserMC, sBJU003, bHSBZ);
        }
    }
}

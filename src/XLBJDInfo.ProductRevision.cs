/*
 * Revises the products on a quotation's lines from the approved material-usage request lines, then
 * reprices them. The method asks for confirmation across two postbacks. It reads the matching
 * request lines once and reuses that row set in each later loop. Inside one database transaction
 * it runs numbered steps: overwrite each line's product fields, resync spec and material-price
 * data, recompute each line's price, cost and factors, regenerate cost items, update material
 * cost, then delete and recompute usage ratios and line totals. On success it refreshes the line
 * list and commits; on an exception it rolls back and reports the step reached.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW.Page;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 依“材料用量制定申请”修订后的产品更新对应的明细产品，并重新报价
        /// </summary>
        private void ReviseQuoteProducts(string sBJDID)
        {
            //判断是否存在修订后产品正在派生用量中
            string sPSZL = "";
            // This checks every product in the table, not only the ones on this quotation. It only
            // adds a warning to the prompt and never blocks the revision.
            if (ExitsCZBPS())
            {
                // The warning text is spliced into the middle of the confirmation prompt, so with
                // no deriving products the prompt reads as if the bracketed part were absent.
                sPSZL = "【存在修订后产品正在派生用量中】";
            }

            // This method runs twice. The first pass finds no answer, asks and returns. The
            // postback with "Y" or "N" runs it again, so nothing before this point may change
            // data.
            Confirm.Register("IsQD", "将依“材料用量制定申请”修订后的产品更新对应的明细产品" + sPSZL + "，并重新报价，是否继续？");
            // YesNo buttons make the stored answer "Y" or "N", which the branches below test for.
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // An empty answer means the question has not been asked yet in this round. A value
            // other than "", "N" or "Y" matches none of the branches, and the revision goes on
            // without clearing the answer.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                // Ask shows the prompt, and the return ends this pass with nothing written.
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                // Clearing the answer makes the next click on the revise action ask again instead
                // of reusing this "N".
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                // The answer is cleared before any work starts, so a later run of this method asks
                // the question again.
                Confirm.Clear();
            }

            // sStep records the last step entered. "0" in the error message means the failure
            // happened before step 1 started, in BeginTrans.
            string sStep = "0";
            // These per-row holders are declared once and overwritten on every loop iteration.
            // sXHS is the only one that builds up across rows.
            string sXH = "";
            string sXHS = "";
            string sXLXHID = "";
            string sXLGGID = "";
            string sXLBZID = "";
            string sDYDJID = "";
            string sXLYS = "";
            string sDZSC = "";
            string sXDBZ = "";

            // Every query and update in this method goes through this one handle, and so do the
            // helpers that are passed DBERP, which is what lets them share the transaction opened
            // below.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            // One builder is reused for every statement. Each use starts with Clear, because the
            // text and parameters from the previous statement, or from a helper that was given
            // slq, would otherwise still be attached.
            SqlBuilder slq = new SqlBuilder(DBERP);

            #region 取报价单中，修订的点
            slq.Clear();
            // isnull turns a missing catalog name into a single space. The Trim when each row is
            // read turns it into an empty string, so the line's catalog columns are set to ""
            // rather than null.
            slq.Add(" SELECT XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,isnull(CPMLMC,' ') as XLXSCPML_CPMLMC ,XLXSBJDMX_BJCPSD,isnull(ZHCPMLMC,' ') as ZHCPMLMC,  ");
            slq.Add("       XLXSBJYLZD_BJDID,XLXSBJYLZDMX_BJDXH, ");
            slq.Add("       XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID, XLXSBJYLZDMX_BJDDYDJID, ");
            slq.Add("       XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_XDXLBZID, XLXSBJYLZDMX_DYDJID, ");
            slq.Add("       XLXSBJYLZDMX_DZSC, ");
            slq.Add("       XLXSBJDMX_BZ,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_XLYSID  ");
            slq.Add("  from  XLXSBJYLZDMX ");
            slq.Add(" left join XLXSBJYLZD ON XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH  ");
            // The quotation line is matched on both quotation ID and line number (BJDXH). That is
            // what ties each request line to exactly one quotation line, or to none.
            slq.Add(" left join XLXSBJDMX ON XLXSBJDMX_BJDID =  XLXSBJYLZD_BJDID and XLXSBJDMX_XH = XLXSBJYLZDMX_BJDXH ");
            ////取出相应型号的产品目录(区分电压等级)
            slq.Add(" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJYLZDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJYLZDMX_DYDJID, ' ')  ");
            ////取出相应型号的产品目录(不区分电压等级)
            slq.Add(" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJYLZDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '   ");
            ////取产品目录
            slq.Add(" left join " +
                    "\r\n                        (select DY.XLXSCPML_CPMLID as CPMLID ,DY.XLXSCPML_CPMLMC as CPMLMC ,min(ZH.XLXSCPML_CPMLMC) as ZHCPMLMC\r\n" +
                    "\t                        from XLXSCPML DY \r\n" +
                    "\t                        left join  XLXSCPML ZH  on   ','||rtrim(ZH.XLXSCPML_CPMLIDS)||',' like '%,'||rtrim(DY.XLXSCPML_CPMLID)||',%' \r\n" +
                    "\t                        group by DY.XLXSCPML_CPMLID,DY.XLXSCPML_CPMLMC\r\n" +
                    "                        ) CPML on CPML.CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ");
            // The joins above choose the catalog: the entry for the line's voltage grade (A) wins,
            // and the entry stored with a blank grade (B) is the fallback. CPML adds the smallest
            // combined-catalog name whose CPMLIDS list contains the ID. For example, a CPMLIDS of
            // "3,12" becomes ",3,12,", which matches ",12," but not ",1,".
            slq.Add(" where 1=1 ");
            // A null BZDBZ is treated as 'N', so only lines explicitly flagged are skipped.
            slq.Add(" and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='N'   ");
            // Lines flagged WGCPBZ = 'Y' are left out. Because the quotation line is left-joined,
            // a request line with no matching quotation line still passes through here, and its
            // updates then affect no rows.
            slq.Add(" and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N' ");
            // Because this filter is on a column of the left-joined request header, request lines
            // without a header never pass, so that join behaves like an inner join.
            slq.Add(" and XLXSBJYLZD_BJDID=:pBJDID ");
            slq.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsBJYLZD = DBERP.OpenDataSet(slq);



            #endregion

            // When no revised lines match, nothing is written, no transaction is opened and no
            // message is shown.
            if (dsBJYLZD.Tables[0].Rows.Count > 0)
            {
                // The category settings are read once from the selected category. Steps 1, 2 and 5
                // take their price-source, material-ID, base-price-type and decimal settings from
                // this object.
                ComponentCategoryInfo vBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
                //定义变量，提供值到相应的计算提供参数
                double fBJSL = 0;
                // These are declared before the try but are only set inside it, at the steps that
                // use them.
                string sBJFLID = "";
                string sXSQYID = "";
                string sPJLX = "";
                string sFKQX = "";
                string sSYDWID = "";
                string sLJJCLLX = "";
                string sJCLLX = "";
                string sCPBJMRXSWS = "";
                string sCPMLMC = "";
                string sZHCPMLMC = "";
                string sCPBJSD = "";


                // The transaction is opened inside the try, so a failure in BeginTrans itself also
                // reaches the rollback with step "0".
                try
                {
                    // All seven steps share this one transaction. Any exception rolls back every
                    // line's product, price, factor and ratio changes together.
                    DBERP.BeginTrans();
                    #region 更新明细数据
                    sStep = "1";
                    //这里是更新明细
                    int i;
                    // i is declared outside the loop and reused by every later loop over the same
                    // row set.
                    for (i = 0; i < dsBJYLZD.Tables[0].Rows.Count; i++)
                    {
                        // ToString on a null column yields "", so after Trim a null value is
                        // passed to the update as an empty string.
                        sXLXHID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                        sXLGGID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                        sXLBZID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                        sDYDJID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                        sDZSC = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_DZSC"].ToString().Trim();
                        sXH = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_BJDXH"].ToString().Trim();
                        sXDBZ = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XDXLBZID"].ToString().Trim();
                        sCPMLMC = dsBJYLZD.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                        sZHCPMLMC = dsBJYLZD.Tables[0].Rows[i]["ZHCPMLMC"].ToString().Trim();
                        // BJCPSD is read only to decide below whether the BJCP column is
                        // rewritten.
                        sCPBJSD = dsBJYLZD.Tables[0].Rows[i]["XLXSBJDMX_BJCPSD"].ToString().Trim();

                        slq.Clear();
                        // XDXLXHID and XLXHID are both given the same revised model parameter.
                        slq.Add("update XLXSBJDMX set XLXSBJDMX_XLXHID = :pXLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID=:pXLXSBJDMX_XLGGID,XLXSBJDMX_XDXLXHID = :pXLXSBJDMX_XLXHID, ");
                        // The revised XDXLBZID value comes from the request line's XDXLBZID
                        // column, held in sXDBZ, not from XLBZID.
                        slq.Add("   XLXSBJDMX_XLBZID= :pXLXSBJDMX_XLBZID, XLXSBJDMX_XDXLBZID= :pXLXSBJDMX_XDXLBZID,XLXSBJDMX_DYDJID=:pXLXSBJDMX_DYDJID,");
                        slq.Add("   XLXSBJDMX_DZSC= :pXLXSBJDMX_DZSC,XLXSBJDMX_CPMLMC=:pCPMLMC,XLXSBJDMX_ZHCPMLMC=:pZHCPMLMC,XLXSBJDMX_GYKH=:pGYKH,");
                        // The maintainer name, ID and time are stamped on every revised line.
                        slq.Add("   XLXSBJDMX_WHR= :pWHR, XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ = :pWHSJ ");
                        //固定产品
                        if ((!sCPBJSD.Equals("Y")) && (base.GetOption("BJU011").Trim() == "Y"))
                        {
                            // This optional SET part must be added before the WHERE clause below.
                            // Appended after it, the statement text would no longer be valid.
                            slq.Add(",XLXSBJDMX_BJCP=:pBJCP ");
                            // The key is built from the revised model, spec and voltage grade. A
                            // line flagged BJCPSD = "Y" keeps its current BJCP.
                            slq.ParamByName("pBJCP").Value = XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID);
                        }
                        // The WHERE clause is added only after the optional BJCP column, so the
                        // statement stays well formed whichever branch ran.
                        slq.Add("   where 1 = 1 and XLXSBJDMX_BJDID=:pXLXSBJDMX_BJDID and XLXSBJDMX_XH=:pXLXSBJDMX_XH  ");
                        slq.ParamByName("pXLXSBJDMX_BJDID").Value = sBJDID;
                        slq.ParamByName("pXLXSBJDMX_XH").Value = sXH;
                        slq.ParamByName("pXLXSBJDMX_XLXHID").Value = sXLXHID;
                        slq.ParamByName("pXLXSBJDMX_XLGGID").Value = sXLGGID;
                        slq.ParamByName("pXLXSBJDMX_XLBZID").Value = sXLBZID;
                        slq.ParamByName("pXLXSBJDMX_XDXLBZID").Value = sXDBZ;
                        slq.ParamByName("pXLXSBJDMX_DYDJID").Value = sDYDJID;
                        slq.ParamByName("pXLXSBJDMX_DZSC").Value = sDZSC;
                        slq.ParamByName("pCPMLMC").Value = sCPMLMC;
                        slq.ParamByName("pZHCPMLMC").Value = sZHCPMLMC;

                        if (XLBJDUtils.ExistSupplyCustomer())
                        {
                            // The supplier customer code is looked up from the revised XLBZID, not
                            // the line's previous value.
                            slq.ParamByName("pGYKH").Value = XLBJDUtils.GetSupplierCustomerCode(sXLBZID);
                        }
                        else
                        {
                            // With no supplier-customer setup, GYKH is overwritten with an empty
                            // string rather than left as it was.
                            slq.ParamByName("pGYKH").Value = "";
                        }



                        slq.ParamByName("pWHR").Value = CurSession.UserName;
                        slq.ParamByName("pWHRID").Value = CurSession.UserId;
                        // The maintenance time uses this machine's clock, while the price-update
                        // time below uses MISproUtils.GetServerTime, so the two can differ.
                        slq.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        // One update runs per request line. After the loop, the spec-history sync
                        // and the material-price refresh run once for the whole quotation, so they
                        // see every revised line.
                        DBERP.ExecSQL(slq);
                    }

                    ////按报价单明细，批量同步线缆规格记录
                    XLBJDUtils.SyncSpecHistoryByQuoteDetail(DBERP, CurSession, sBJDID);

                    //刷新报价单材料价格
                    XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(DBERP, slq, vBJFLXX.XLXSBJFL_BJDHQLY, sBJDID, datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked, vBJFLXX.XLXSBJFL_TBJCLID
                        , vBJFLXX.XLXSBJFL_LBJCLID, AdjustmentBox.Value, LeftoverNumBox.Value, CurSession.UserName, CurSession.UserId);

                    #endregion

                    #region 更新价格表报价及成本
                    sStep = "2";
                    // The same dictionary object is refilled for each row and passed to the cost
                    // calculation.
                    Dictionary<string, string> dicJG = new Dictionary<string, string>();
                    // These totals are passed by ref and are not reset between rows. Only the two
                    // flags below are set back to "N" for each row.
                    double sCLZL = 0; double sJGBBJ = 0; double sJGBJJ = 0; double sCLCB = 0; double sBJDHQCLCB = 0;
                    // These flags are filled by the cost calculation and written back to the
                    // line's WGCPBZ and JGFBZ columns.
                    string sWGCPBZ = "";
                    string sJGBZ = "";
                    for (i = 0; i < dsBJYLZD.Tables[0].Rows.Count; i++)
                    {
                        sXH = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_BJDXH"].ToString().Trim();
                        sXLXHID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                        sXLGGID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                        sXLBZID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                        sDYDJID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();

                        // Clear is required because Add throws on a key that already exists from
                        // the previous row.
                        dicJG.Clear();
                        dicJG.Add("sXH", sXH);
                        // Quantity and unit are passed as the raw trimmed strings from the
                        // quotation line, not parsed here.
                        dicJG.Add("fBJSL", dsBJYLZD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim());
                        dicJG.Add("sJLDW", dsBJYLZD.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim());
                        // Every value goes in as a string, so numbers are converted with ToString
                        // and the tax-inclusive check box becomes "Y" or "N".
                        dicJG.Add("iXSWS", DecimalPlaces.ToString().Trim());
                        dicJG.Add("sXSQYID", cbxXSQYID.SelectedValue.Trim());
                        dicJG.Add("sBJFLID", CategoryCombo.SelectedValue.Trim());
                        dicJG.Add("sJGBID", cbxJGBID.SelectedValue.Trim());
                        dicJG.Add("sBJDHQLY", vBJFLXX.XLXSBJFL_BJDHQLY);
                        dicJG.Add("sBJRQ", datQuotationDate.Text.Trim());
                        dicJG.Add("sJGBIDS", txtJGBIDS.Text.Trim());
                        // The key is named fJZBJHS even though its value is the "Y" or "N" text.
                        dicJG.Add("fJZBJHS", TaxInclusiveCheck.Checked ? "Y" : "N");
                        dicJG.Add("sLJJCLLX", vBJFLXX.XLXSBJFL_LJJCLLX);
                        dicJG.Add("sJCLLX", vBJFLXX.XLXSBJFL_BJJCLLX);
                        dicJG.Add("sBJLY", txtBJLY.Text.Trim());
                        dicJG.Add("sJSBLFS", txtJSBLFS.Text.Trim());
                        dicJG.Add("sTZCLHQ", vBJFLXX.XLXSBJFL_TZCLHQ);
                        dicJG.Add("sJGCIDS", txtJGCIDS.Text.Trim());
                        dicJG.Add("sJGBTJYS", txtJGBTJYS.Text.Trim());
                        dicJG.Add("sTBJCLID", vBJFLXX.XLXSBJFL_TBJCLID);
                        dicJG.Add("sLBJCLID", vBJFLXX.XLXSBJFL_LBJCLID);
                        dicJG.Add("sTJ", AdjustmentBox.Value.ToString());
                        dicJG.Add("sLJ", LeftoverNumBox.Value.ToString());
                        // The BJU003 and BJU018 option values are passed through without trimming.
                        dicJG.Add("sBJU003", GetOption("BJU003"));
                        dicJG.Add("sBJU018", GetOption("BJU018"));
                        sWGCPBZ = "N";
                        sJGBZ = "N";
                        // A fresh dictionary is used for each row, so an empty result leaves that
                        // line's factor row untouched instead of reusing the previous line's
                        // values.
                        Dictionary<string, double> vJZ = new Dictionary<string, double>();
                        // The calculation returns its results only through the ref arguments:
                        // price-table price, base price, material cost, quotation material cost,
                        // material weight, the factor dictionary and the two flags. They are
                        // written to the database right after.
                        XLBJDUtils.UpdateBjdDetailCosts(DBERP
                                        , slq
                                        , sBJDID
                                        , sXLXHID
                                        , sXLGGID
                                        , sXLBZID
                                        , sDYDJID
                                        , dicJG
                                        , ref sJGBBJ
                                        , ref sJGBJJ
                                        , ref sCLCB
                                        , ref sBJDHQCLCB
                                        , ref sCLZL
                                        , ref vJZ
                                        , ref sWGCPBZ
                                        , ref sJGBZ);
                        //更新报价单基价因子值
                        if (vJZ.Count > 0)
                        {
                            slq.Clear();
                            // One update sets all ten factor values of the line's base-price
                            // factor row. A line with no such row is updated nowhere, and no error
                            // is raised.
                            slq.Add("update XLXSBJDJJYZ set XLXSBJDJJYZ_YZZ01=:pYZZ01,XLXSBJDJJYZ_YZZ02=:pYZZ02,XLXSBJDJJYZ_YZZ03=:pYZZ03,XLXSBJDJJYZ_YZZ04=:pYZZ04,XLXSBJDJJYZ_YZZ05=:pYZZ05,");
                            slq.Add("                       XLXSBJDJJYZ_YZZ06=:pYZZ06,XLXSBJDJJYZ_YZZ07=:pYZZ07,XLXSBJDJJYZ_YZZ08=:pYZZ08,XLXSBJDJJYZ_YZZ09=:pYZZ09,XLXSBJDJJYZ_YZZ10=:pYZZ10 ");
                            // The row is matched by quotation ID and quotation line number, the
                            // same key as the line update that follows.
                            slq.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=:pBJDXH");

                            slq.ParamByName("pBJDID").Value = sBJDID;
                            slq.ParamByName("pBJDXH").Value = sXH;
                            // Every key JZ01 to JZ10 must be present. A missing key throws, which
                            // rolls back the whole revision and reports step 2.
                            slq.ParamByName("pYZZ01").Value = vJZ["JZ01"];
                            slq.ParamByName("pYZZ02").Value = vJZ["JZ02"];
                            slq.ParamByName("pYZZ03").Value = vJZ["JZ03"];
                            slq.ParamByName("pYZZ04").Value = vJZ["JZ04"];
                            slq.ParamByName("pYZZ05").Value = vJZ["JZ05"];
                            slq.ParamByName("pYZZ06").Value = vJZ["JZ06"];
                            slq.ParamByName("pYZZ07").Value = vJZ["JZ07"];
                            slq.ParamByName("pYZZ08").Value = vJZ["JZ08"];
                            slq.ParamByName("pYZZ09").Value = vJZ["JZ09"];
                            slq.ParamByName("pYZZ10").Value = vJZ["JZ10"];
                            // The statement is cleared right after, before the line's price and
                            // cost update is built on the same builder.
                            DBERP.ExecSQL(slq);
                        }


                        slq.Clear();
                        // This writes the results just returned by UpdateBjdDetailCosts to the
                        // same quotation line.
                        slq.Add("update XLXSBJDMX set ");
                        slq.Add("   XLXSBJDMX_JGBBJ = :pJGBBJ, ");
                        // Both TZ flags are set back to 'N' every time the values are recomputed
                        // here.
                        slq.Add("   XLXSBJDMX_JGBBJTZ = 'N', ");
                        slq.Add("   XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,");
                        slq.Add("   XLXSBJDMX_JGBJJ = :pJGBJJ, ");
                        slq.Add("   XLXSBJDMX_CLCB = :pCLCB, ");
                        slq.Add("   XLXSBJDMX_BJDHQCLCB = :pBJDHQCLCB, ");
                        slq.Add("   XLXSBJDMX_BJDHQCLCBTZ = 'N', ");
                        slq.Add("   XLXSBJDMX_WGCPBZ = :pWGCPBZ, ");
                        slq.Add("   XLXSBJDMX_JGFBZ = :pJGBZ, ");
                        slq.Add("   XLXSBJDMX_CLZL = :pCLZL ");
                        slq.Add(" where 1=1 ");
                        slq.Add("   and XLXSBJDMX_BJDID = :pBJDID ");
                        slq.Add("   and XLXSBJDMX_XH = :pXH ");
                        slq.ParamByName("pJGBBJ").Value = sJGBBJ;
                        // The price-table update time comes from GetServerTime, while the other
                        // computed values come from the calculation above.
                        slq.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                        slq.ParamByName("pJGBJJ").Value = sJGBJJ;
                        slq.ParamByName("pCLCB").Value = sCLCB;
                        slq.ParamByName("pBJDHQCLCB").Value = sBJDHQCLCB;
                        slq.ParamByName("pCLZL").Value = sCLZL;
                        slq.ParamByName("pWGCPBZ").Value = sWGCPBZ;
                        // The parameter named pJGBZ fills the JGFBZ column.
                        slq.ParamByName("pJGBZ").Value = sJGBZ;
                        slq.ParamByName("pBJDID").Value = sBJDID;
                        slq.ParamByName("pXH").Value = sXH;
                        DBERP.ExecSQL(slq);
                    }
                    #endregion

                    #region 重新生成报价单因子值
                    // Step 3 reads the header selections for quotation category, sales region,
                    // pricing type, payment terms and using unit from the page controls, not from
                    // the database.
                    sStep = "3";
                    sBJFLID = CategoryCombo.SelectedValue.Trim();
                    sXSQYID = cbxXSQYID.SelectedValue.Trim();
                    sPJLX = cbxPJLX.SelectedValue.Trim();
                    sFKQX = cbxFKQXNR.SelectedValue.Trim();
                    sSYDWID = cbxSYDWID.SelectedValue.Trim();
                    // The header values above are read once for all rows. sBJFLID is also passed
                    // to step 5, so step 3 must run before it.
                    for (i = 0; i < dsBJYLZD.Tables[0].Rows.Count; i++)
                    {
                        sXH = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_BJDXH"].ToString().Trim();
                        sXLXHID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                        sXLGGID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                        sXLBZID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                        sDYDJID = dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                        sXLYS = dsBJYLZD.Tables[0].Rows[i]["XLXSBJDMX_XLYSID"].ToString().Trim();
                        // The quantity string is parsed with StrToFloat for the cost-item call,
                        // while step 2 passed the same field as text.
                        fBJSL = CMISproConvert.StrToFloat(dsBJYLZD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim());
                        // The line number string is converted with StrToInt, and a fixed "N" is
                        // passed in the second-to-last position.
                        XLBJDUtils.InsertBJDCostItems(DBERP
                            , slq
                            , sBJFLID
                            , sBJDID
                            , CMISproConvert.StrToInt(sXH)
                            , fBJSL
                            , sXLXHID
                            , sXLGGID
                            , sXLBZID
                            , sDYDJID
                            , sXSQYID
                            , sPJLX
                            , sFKQX
                            , sSYDWID
                            , dsBJYLZD.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim()
                            , GetOption("BJU003")
                            , "N"
                            , sXLYS);
                    }
                    #endregion

                    #region 更新材料成本和基价因子

                    sStep = "4";
                    // The Add control state is passed to InsertCLCBandJJYZ together with the
                    // selected price table and the tax-inclusive flag.
                    TControlState vctBJTJQDBJEX = TControlState.Add;
                    // This call is not given DBERP or slq, unlike the other steps.
                    InsertCLCBandJJYZ(vctBJTJQDBJEX, sBJDID, cbxJGBID.SelectedValue.Trim(), CurSession.UserId, CurSession.UserName
                        , GetOption("BJU003"), TaxInclusiveCheck.Checked);

                    #endregion

                    #region 删除材料用量比例，重新计算报价单明细

                    sStep = "5";
                    // These three category settings are used only by UpdateBJDMX below.
                    sLJJCLLX = vBJFLXX.XLXSBJFL_LJJCLLX;
                    sJCLLX = vBJFLXX.XLXSBJFL_BJJCLLX;
                    sCPBJMRXSWS = vBJFLXX.XLXSBJFL_CPBJMRXSWS;
                    for (i = 0; i < dsBJYLZD.Tables[0].Rows.Count; i++)
                    {
                        // sXHS starts empty and only grows here, so the list holds exactly the
                        // quotation lines from the request rows.
                        sXHS += dsBJYLZD.Tables[0].Rows[i]["XLXSBJYLZDMX_BJDXH"].ToString().Trim() + ",";
                    }

                    // Line numbers 3 and 7 build "3,7,", which trims to "3,7". With no rows this
                    // code is never reached, because of the row check above.
                    sXHS = sXHS.TrimStart(',').TrimEnd(',');
                    // Usage ratios are deleted only for the listed lines. Ratios on other lines of
                    // the quotation are left as they are.
                    XLBJDUtils.DeleteBJDCLYLBL(DBERP, sBJDID, sBJFLID, sXHS);

                    // The quotation lines in sXHS are recomputed with the page's decimal places.
                    // The trailing literals fix the remaining options for this call, ending with
                    // true.
                    XLBJDUtils.UpdateBJDMX(DBERP
                    , slq
                    , sBJFLID
                    , sBJDID
                    , DecimalPlaces
                    , sJCLLX
                    , sLJJCLLX
                    , sCPBJMRXSWS
                    , sXHS
                    , 0
                    , false, false, false, "", DateTime.MinValue, true);
                    #endregion

                    #region 调用重新计算使用数
                    sStep = "6";
                    // The BJU002 and BJU003 options are read again here rather than reused from
                    // earlier steps.
                    XLBJDCalcUtils.Check_UpdBJSLYZZ(DBERP, slq, sBJDID, sBJFLID, GetOption("BJU002"), GetOption("BJU003"));
                    #endregion

                    #region 更新完成
                    // Step 7 is reached only after all database steps above have run without an
                    // exception.
                    sStep = "7";
                    // The line list is refreshed and the success message queued before the commit.
                    // If CommitTrans throws, the catch rolls back and also reports step 7.
                    btnRefreshDRBJDMX_Click(null, null);
                    // The message is queued on the page before the commit, so it is shown as
                    // success only if the commit that follows does not throw.
                    ShowMessage("修订完成！");
                    // Only this commit makes the changes from all steps permanent. Any exception
                    // before it leads to the rollback below.
                    DBERP.CommitTrans();
                    #endregion
                }
                catch (Exception ex)
                {
                    // The rollback runs whatever step failed. The catch does not rethrow, so the
                    // page stays on the same postback and shows the error message.
                    DBERP.RollbackTrans();
                    // The message carries the step number and the full exception text, for example
                    // "2|...", which points to the price and cost update.
                    ShowMessage("修订报价产品出现异常，请联系系统管理员。详细信息：" + sStep + "|" + ex.ToString().Trim());
                }
            }
        }
        /// <summary>
        /// 判断是否存在正在派生用量的产品
        /// </summary>
        /// <returns></returns>
        private bool ExitsCZBPS()
        {
            // A null status counts as 'R'. Only rows explicitly set to 'I' count as deriving
            // usage.
            return CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLJGCZBML where isnull(XLJGCZBML_PSCLYLZT,'R') = 'I' ");
        }
    }
}

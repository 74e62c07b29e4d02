/*
 * Handles two toolbar actions on a cable sales quote's detail page: batch-adding the checked
 * product rows to the quote, and re-importing product lines from the current price tables. The
 * batch action runs in one database transaction. It inserts one detail row, and possibly one
 * markup-factor row, per checked grid row. It then hands the comma-joined list of new sequence
 * numbers to a chain of XLBJDUtils routines that recompute the rows. Finally it reads those rows
 * back, copies their columns into the matching grid rows, and refreshes the bill and form areas
 * before committing. The import action rebuilds the tree and reloads the grid afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    //线缆销售报价－报价单２详细信息
    public partial class XLBJD_MXOper : OperationBase
    {
        // 按钮操作
        protected void btnPLLR_Click(Object sender, EventArgs e)
        {
            // Entry point for batch entry; it needs the grid in checkbox mode with at least one
            // checked row, otherwise it shows a prompt and inserts nothing.
            if (!QueryGrid.CheckBox || string.IsNullOrEmpty(QueryGrid.CheckedRows))
            {
                ShowMessage("请先勾选记录！");
                return;
            }

            //判断是否存在数量大于０的记录，有的话，就不允许数量大于０
            string sBJSL="";
            // Batch entry only accepts rows whose quantity is still zero or below. Scanning stops
            // at the first checked row with a positive quantity, and sBJSL is then overwritten
            // with a marker string that the check after the loop tests for.
            foreach (GridViewRow aRow in QueryGrid.NewRows)
            {
                if (QueryGrid.RowIsChecked(aRow))
                { 
                    // The quantity is read as text and parsed with StrToFloat, so the comparison
                    // with zero is numeric, not textual.
                    sBJSL=QueryGrid.GetValueByFieldName("XLXSBJDMX_BJSL",aRow).ToString().Trim();
                    if(CMISproConvert.StrToFloat(sBJSL)>0) 
                    {
                        sBJSL="数量大于0"; 
                        break;
                    }
                }
            }
            if(sBJSL.Equals("数量大于0"))
            {
                ShowMessage("批量录入的勾选记录数量不允许大于0！");
                return;
            }

            //确认追加至报价单
            Confirm.Register("IsQD", "勾选产品即将追加至报价单中，是否继续？"); 
            // The confirm runs over two requests. On the first click the stored answer is empty,
            // so the question is shown and the method returns. The second request carries "N",
            // which clears the confirm and stops, or "Y", which clears it and falls through to the
            // insert.
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
            }


            // Decimal places come from option BJU002, defaulting to 5 when unset and clamped to
            // 0..8; for example a setting of 12 becomes 8 and -1 becomes 0.
            int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iXSWS < 0) iXSWS = 0;
            if (iXSWS > 8) iXSWS = 8;

            string sXSSX = "", sXLXHID = "", sXLGGID = "", sXLBZID = "";
            string sDYDJID = "", sJLDW = "", sXH = "";
            // bCKC (the stock checkbox) decides whether the read-back query joins replacement
            // material and stock tables or returns blank or zero placeholders for those columns.
            bool bCKC = ((CheckBox)StockCheck).Checked;
            string sWhere_CKC = GetCODESQL();
            // The default warehouse narrows the stock subquery only when GetCODESQL also returned
            // a non-empty filter.
            string sDEFCKID = GetOption(101363007, "JXSU004");       //默认仓库
            string sBJU003 = GetOption("BJU003");   //采用标准成本要求完善返利
            string sBJU018 = GetOption("BJU018");   //市场取价标准

            Dictionary<string, string> DicPara = new Dictionary<string, string>();
            // Maps each checked grid row's RowIndex (as text) to the detail sequence number
            // inserted for it; the read-back step uses it to pair database rows with grid rows.
            Dictionary<string, string> DicXHForJZ = new Dictionary<string, string>();
            DicXHForJZ.Clear();

            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sBJCPInput = "";
            string sBZ = "";

            // All inserts and follow-up updates share this connection and transaction, so any
            // exception before CommitTrans undoes the whole batch.
            TDatabase MyDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(MyDB);

            string sText = "";
            string sMsg = "";

            try
            {
                MyDB.BeginTrans();                                          //启动数据库事务 

                foreach (GridViewRow aRow in QueryGrid.NewRows)
                {
                    if (QueryGrid.RowIsChecked(aRow))
                    {
                        // RowIndex is unique per grid row, so the later Add into DicXHForJZ cannot
                        // hit a duplicate key within one click.
                        sXH = aRow.RowIndex.ToString().Trim();
                        sXSSX = QueryGrid.GetValueByFieldName("XLXSBJDMX_XSSX", aRow).ToString().Trim();
                        sXLXHID = QueryGrid.GetValueByFieldName("XLXHID", aRow).ToString().Trim();
                        sXLGGID = QueryGrid.GetValueByFieldName("XLGGID", aRow).ToString().Trim();
                        sXLBZID = QueryGrid.GetValueByFieldName("XLBZID", aRow).ToString().Trim();
                        // An empty voltage-grade ID is stored as a single space rather than an
                        // empty string, matching the isnull(...,' ') default in the insert below.
                        sDYDJID = QueryGrid.GetValueByFieldName("DYDJID", aRow).ToString().Trim().Equals("") ? " " : QueryGrid.GetValueByFieldName("DYDJID", aRow).ToString().Trim();
                        // Only the part before the first '|' of the unit field is kept; a value
                        // such as "M|metre" yields "M".
                        sJLDW = QueryGrid.GetValueByFieldName("JLDW", aRow).ToString().Trim().Split('|')[0];
                        sBJCPInput = QueryGrid.GetValueByFieldName("XLXSBJDMX_BJCP", aRow).ToString().Trim();
                        sBZ = QueryGrid.GetValueByFieldName("XLXSBJDMX_BZ", aRow).ToString().Trim();

                        // The sequence number and the display order are each one more than the
                        // current maximum for this quote, read again for every row, so a quote
                        // whose largest XH is 7 gets 8 for the first checked row.
                        int iXSBJDHXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + sBJDID.Replace("'", "''") + "'") + 1;
                        int iXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + sBJDID.Replace("'", "''") + "'") + 1;
                        
                        DicXHForJZ.Add(sXH, iXSBJDHXH.ToString().Trim());

                        double BJCLZL = 0, fJGBBJ = 0, fCLCB = 0, fJGBJJ = 0, fBJDHQCLCB=0;

                        // DicPara is reused across rows and must be cleared first, because
                        // Dictionary.Add throws on a key left over from the previous row.
                        DicPara.Clear();
                        DicPara.Add("sXH", iXSBJDHXH.ToString());
                        // Costs are computed for a quantity of 1, the same quantity written to the
                        // detail row below.
                        DicPara.Add("fBJSL", "1");   //默认报价数量为1，此处计算库存不对
                        DicPara.Add("sJLDW", sJLDW);
                        DicPara.Add("iXSWS", iXSWS.ToString().Trim());
                        DicPara.Add("sXSQYID", PageParam.GetRTrimString("XSQYID"));
                        DicPara.Add("sBJFLID", sBJFLID);
                        DicPara.Add("sJGBID", PageParam.GetRTrimString("JGBID"));
                        DicPara.Add("sBJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
                        DicPara.Add("sBJRQ", PageParam.GetRTrimString("BJRQ"));
                        DicPara.Add("sJGBIDS", PageParam.GetRTrimString("JGBIDS"));
                        DicPara.Add("fJZBJHS", TaxIncludedBox.Text.Trim());
                        DicPara.Add("sLJJCLLX", PageParam.GetRTrimString("LJJCLLX"));
                        DicPara.Add("sJCLLX", PageParam.GetRTrimString("JCLLX"));
                        DicPara.Add("sBJLY", PageParam.GetRTrimString("BJLY"));
                        DicPara.Add("sJSBLFS", PageParam.GetRTrimString("JSBLFS"));
                        DicPara.Add("sTZCLHQ", PageParam.GetRTrimString("NeedUpdBJDHQCLCB"));
                        DicPara.Add("sJGCIDS", PageParam.GetRTrimString("JGCIDS"));
                        DicPara.Add("sJGBTJYS", PageParam.GetRTrimString("JGBTJYS"));
                        DicPara.Add("sTBJCLID", PageParam.GetRTrimString("TBJCLID"));
                        DicPara.Add("sLBJCLID", PageParam.GetRTrimString("LBJCLID"));
                        DicPara.Add("sTJ", PageParam.GetRTrimString("TJ"));
                        DicPara.Add("sLJ", PageParam.GetRTrimString("LJ"));
                        DicPara.Add("sBJU003", sBJU003);
                        DicPara.Add("sBJU018", sBJU018);

                        // Both flags start as "N" and are passed by reference, so
                        // UpdateBjdDetailCosts may switch them before they are stored on the row.
                        string sWGCPBZ = "N";        string sJGFBZ = "N";

                        Dictionary<string, double> dicJZ = new Dictionary<string, double>();

                        // Fills the price-table quote, price-table markup, material cost,
                        // quote-time material cost and material weight through ref parameters,
                        // along with the markup factors in dicJZ. Every value written to the
                        // detail row below comes from here.
                        XLBJDUtils.UpdateBjdDetailCosts(MyDB, MySQL,
                                    sBJDID, sXLXHID, sXLGGID, sXLBZID, sDYDJID,
                                    DicPara, ref fJGBBJ, ref fJGBJJ, ref fCLCB, ref fBJDHQCLCB, ref BJCLZL,
                                    ref dicJZ, ref sWGCPBZ, ref sJGFBZ);

                        // A markup-factor row is written only when factors were returned. Each key
                        // JZ01..JZ10 is then read by indexer, so a missing key throws and rolls
                        // back the batch.
                        if (dicJZ.Count > 0)
                        {
                            //插入加价因子
                            MySQL.Clear();
                            MySQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,");
                            MySQL.Add("                        XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10)");
                            MySQL.Add(" values(:pBJDID,:pBJDXH,:pYZZ01,:pYZZ02,:pYZZ03,:pYZZ04,:pYZZ05,:pYZZ06,:pYZZ07,:pYZZ08,:pYZZ09,:pYZZ10)");
                            MySQL.ParamByName("pBJDID").Value = sBJDID;
                            MySQL.ParamByName("pBJDXH").Value = iXSBJDHXH;
                            MySQL.ParamByName("pYZZ01").Value = dicJZ["JZ01"];
                            MySQL.ParamByName("pYZZ02").Value = dicJZ["JZ02"];
                            MySQL.ParamByName("pYZZ03").Value = dicJZ["JZ03"];
                            MySQL.ParamByName("pYZZ04").Value = dicJZ["JZ04"];
                            MySQL.ParamByName("pYZZ05").Value = dicJZ["JZ05"];
                            MySQL.ParamByName("pYZZ06").Value = dicJZ["JZ06"];
                            MySQL.ParamByName("pYZZ07").Value = dicJZ["JZ07"];
                            MySQL.ParamByName("pYZZ08").Value = dicJZ["JZ08"];
                            MySQL.ParamByName("pYZZ09").Value = dicJZ["JZ09"];
                            MySQL.ParamByName("pYZZ10").Value = dicJZ["JZ10"];
                            MyDB.ExecSQL(MySQL);
                        }

                        MySQL.Clear();
                        MySQL.Add(" insert into XLXSBJDMX( ");
                        MySQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID, ");
                        MySQL.Add("    XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_WGCPBZ,XLXSBJDMX_JGFBZ, ");
                        MySQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL,  ");
                        MySQL.Add("    XLXSBJDMX_JGBBJ,XLXSBJDMX_JGBBJGXSJ,XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLZL, ");
                        MySQL.Add("    XLXSBJDMX_BZ,XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ)");
                        MySQL.Add(" values(");
                        MySQL.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID, ");
                        MySQL.Add("    :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP,:XLXSBJDMX_WGCPBZ,:XLXSBJDMX_JGFBZ, ");
                        MySQL.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, ");
                        MySQL.Add("    :XLXSBJDMX_JGBBJ,:XLXSBJDMX_JGBBJGXSJ,:XLXSBJDMX_JGBJJ, :XLXSBJDMX_CLCB, :XLXSBJDMX_BJDHQCLCB, :XLXSBJDMX_CLZL, ");
                        MySQL.Add("    :XLXSBJDMX_BZ,:XLXSBJDMX_DZSC,:XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ)");

                        MySQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                        MySQL.ParamByName("XLXSBJDMX_XH").Value = iXSBJDHXH;
                        MySQL.ParamByName("XLXSBJDMX_XSSX").Value = iXSSX;
                        MySQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                        MySQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                        MySQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                        MySQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                        MySQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = sXLXHID;
                        MySQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZID;
                        MySQL.ParamByName("XLXSBJDMX_XLYSID").Value = XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID);
                        MySQL.ParamByName("XLXSBJDMX_BJCP").Value = sBJCPInput;
                        MySQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                        // Batch-entered lines always start with quantity 1, regardless of the
                        // quantity shown in the grid.
                        MySQL.ParamByName("XLXSBJDMX_BJSL").Value = 1;                      //批量录入的，数量为1
                        MySQL.ParamByName("XLXSBJDMX_JGBBJ").Value = fJGBBJ;                //标准报价（构成报价）
                        // The quote revision time uses server time, while the maintenance time
                        // further down uses the web host's DateTime.Now.
                        MySQL.ParamByName("XLXSBJDMX_JGBBJGXSJ").Value =MISproUtils.GetServerTime();  //构成报价修订时间
                        MySQL.ParamByName("XLXSBJDMX_JGBJJ").Value = fJGBJJ;                //加工表加价
                        MySQL.ParamByName("XLXSBJDMX_CLCB").Value = fCLCB;                  //材料成本
                        MySQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = fBJDHQCLCB;        //报价单获取材料成本
                        MySQL.ParamByName("XLXSBJDMX_CLZL").Value = BJCLZL;                 //材料重量
                        MySQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = sWGCPBZ;              //完工产品标志（根据明细读取完工产品标准自动计算）
                        MySQL.ParamByName("XLXSBJDMX_JGFBZ").Value = sJGFBZ;                //加工费标准（根据是否手动修改构成报价判断）
                        MySQL.ParamByName("XLXSBJDMX_BZ").Value = sBZ;                      //备注
                        // Products for which IsAutoDiscounted is true are flagged DZSC = "Y" so
                        // they appear in the electronic product list; all others get "N".
                        if (XLBJDUtils.IsAutoDiscounted(sXLBZID))                                //电子产品，增加到电子一览表
                            MySQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                        else
                            MySQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";

                        MySQL.ParamByName("XLXSBJDMX_WHR").Value = CurSession.UserName;
                        MySQL.ParamByName("XLXSBJDMX_WHRID").Value = CurSession.UserId;
                        MySQL.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);

                        MyDB.ExecSQL(MySQL);

                        // Builds the comma-separated sequence list, for example "8,9,10,"; every
                        // follow-up routine below receives this list and the offset 0.
                        sText = sText + iXSBJDHXH.ToString().Trim() + ",";
                    }
                }

                //按序号列表同步线缆销售报价单系列规格同号表
                XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(MyDB, CurSession, sBJDID, sText, 0);

                // The configuration-selection flag is updated only when the selection product
                // catalogue exists; any message it returns goes into sMsg for the error text.
                if (XLBJDUtils.ExistXSCPML())
                {//更新是否选配
                    XLBJDUtils.UpdateBJDMX_CPMLMC(sBJDID, sText, 0, false, ref sMsg);
                }

                //根据替换料情况，替换等级号
                XLBJDUtils.UpdateXDXLBZID(MyDB, MySQL, sBJDID, sText, 0, ref sMsg);

                //去掉行尾多余的逗号
                sText = sText.TrimStart(',').TrimEnd(',');
                // With leading and trailing commas trimmed, an empty list means no row was
                // inserted, so the recalculation and read-back are skipped and only the commit
                // runs.
                if (!sText.Equals(""))
                {

                    //插入替检验值0
                    Dictionary<string, string> dicTJYZList = new Dictionary<string, string>();
                    // The replacement-check value list for the quote category is loaded first,
                    // because AddXLXSBJDYZZ0 uses it to create the zero-value factor rows that the
                    // read-back query joins on.
                    XLBJDUtils.GetDicTJYZList(MyDB, MySQL, sBJFLID, ref dicTJYZList);
                    XLBJDUtils.AddXLXSBJDYZZ0(MyDB, sBJDID, sBJFLID, GetOption("BJU003"), dicTJYZList, true, sText, 0, ref sMsg);



                    //统一更新报价单毛利、毛率、返利信息
                    XLBJDUtils.UpdateBJDMX(MyDB, MySQL, sBJFLID, sBJDID, iXSWS,
                                                  PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"), PageParam.GetRTrimString("CPBJMRXSWS"),
                                                  sText, 0);
                    //更新报价单等级号、标准成本的时间
                    XLBJDUtils.UpdateZDXJGS(MyDB, MySQL, sBJDID, sBJFLID, GetOption("BJU002"), sText, 0);

                    //更新计算公式信息
                    XLBJDUtils.UpdateJSJGS(MyDB, MySQL, sBJDID, sBJFLID, GetOption("BJU002"), sText, 0);
                    //更新表头信息
                    XLBJDUtils.UpdateXLXSBJD(MyDB, MySQL, PageParam.GetRTrimString("BJDID"),
                                                       PageParam.GetRTrimString("JCLLX"),
                                                       PageParam.GetRTrimString("LJJCLLX"),
                                                       PageParam.GetRTrimString("ZDXJJCLLX"),
                                                       PageParam.GetRTrimString("JYF"),
                                                       PageParam.GetRTrimString("YSJDID"),
                                                       PageParam.GetRTrimString("GYSID"),
                                                       PageParam.GetRTrimString("YFWLID"),
                                                       PageParam.GetRTrimString("BJHYF")
                                                       );

                    // Reads back the new detail rows. Column aliases such as TZYZ_BJ01 and WLID
                    // are the grid's DataField names, which is how values are matched to grid
                    // columns below.
                    MySQL.Clear();
                    MySQL.Add(" select ");
                    MySQL.Add(" XLXSBJDYZZ0_YZZ01 as TZYZ_BJ01,XLXSBJDYZZ0_YZZ02 as TZYZ_BJ02,XLXSBJDYZZ0_YZZ03 as TZYZ_BJ03,XLXSBJDYZZ0_YZZ04 as TZYZ_BJ04,XLXSBJDYZZ0_YZZ05 as TZYZ_BJ05,");
                    MySQL.Add(" XLXSBJDYZZ0_YZZ06 as TZYZ_BJ06,XLXSBJDYZZ0_YZZ07 as TZYZ_BJ07,XLXSBJDYZZ0_YZZ08 as TZYZ_BJ08,XLXSBJDYZZ0_YZZ09 as TZYZ_BJ09,XLXSBJDYZZ0_YZZ10 as TZYZ_BJ10,");
                    MySQL.Add(" XLXSBJDYZZ0_YZZ11 as TZYZ_BJ11,XLXSBJDYZZ0_YZZ12 as TZYZ_BJ12,XLXSBJDYZZ0_YZZ13 as TZYZ_BJ13,XLXSBJDYZZ0_YZZ14 as TZYZ_BJ14,XLXSBJDYZZ0_YZZ15 as TZYZ_BJ15,");
                    MySQL.Add(" XLXSBJDYZZ0_YZZ16 as TZYZ_BJ16,XLXSBJDYZZ0_YZZ17 as TZYZ_BJ17,XLXSBJDYZZ0_YZZ18 as TZYZ_BJ18,XLXSBJDYZZ0_YZZ19 as TZYZ_BJ19,XLXSBJDYZZ0_YZZ20 as TZYZ_BJ20,");
                    MySQL.Add(" XLXSBJDMX_TZQCPBJ,");
                    // Adjusted unit price is amount divided by quantity, rounded to 14 places, and
                    // 0 when quantity is 0; for example an amount of 250 with quantity 1 gives
                    // 250.
                    MySQL.Add(" XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJJE, case when XLXSBJDMX_BJSL=0 then 0 else RoundFix(XLXSBJDMX_BJJE/XLXSBJDMX_BJSL,14) end as TZHDJ,");
                    MySQL.Add(" XLXSBJDMX_JGBBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_BJDHQCLCB,");
                    MySQL.Add(" XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_CLZL,XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL, ");
                    //根据选项，显示替换料物料信息
                    if (bCKC)
                    {
                        // With the stock option on, the replacement material ID and its name and
                        // specification are concatenated with a space, and nulls become a space.
                        MySQL.Add(" a.minWLID as WLID,rtrim(ISNULL(WL_MC,' ')) || ' ' || rtrim(ISNULL(WL_GG,' ')) as WL_MC,");
                    }
                    else
                    {
                        MySQL.Add(" ' ' as WLID,' ' as WL_MC,");
                    }
                    MySQL.Add(" XLXSBJDMX_XH,XLXSBJDMX_BJSL,");

                    //根据选项，显示库存量
                    if (bCKC)
                    {
                        MySQL.Add(" MAXKYSL,KYSL,");
                    }
                    else
                    {
                        MySQL.Add(" 0 as MAXKYSL,0 as KYSL,");
                    }
                    MySQL.Add(" 1 as pCOUNT ");
                    MySQL.Add(" from XLXSBJDMX ");

                    // The same-number table maps a detail's specification to
                    // XLXSBJXLGGTHB_XLGGIDCH, which is the specification used when looking up
                    // replacement material.
                    MySQL.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");

                    //取替换料物料信息
                    if (bCKC)
                    {
                        // The subquery picks the smallest active material ID per model,
                        // specification, standard and voltage grade. For models listed in XSBJXHTH
                        // it reports the mapped quote model ID, and for all other models it
                        // reports the model itself. The two halves are combined with union all.
                        MySQL.Add(" left join(select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID  ");
                        MySQL.Add("           from  ( ");
                        MySQL.Add("           select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID) as minWLID ");
                        MySQL.Add("           from XLXLB ");
                        MySQL.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y'  ");
                        MySQL.Add("           and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                        MySQL.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID");
                        MySQL.Add("           ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                        MySQL.Add("           union all ");
                        MySQL.Add("           select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID) as minWLID ");
                        MySQL.Add("           from XLXLB ");
                        MySQL.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                        MySQL.Add("           and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                        MySQL.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                        // The detail row must match on model, mapped specification, standard and
                        // voltage grade; otherwise the material, name and stock columns come back
                        // null.
                        MySQL.Add("           ) a on a.XLXHID= XLXSBJDMX_XLXHID and a.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XLBZID and a.DYDJID=XLXSBJDMX_DYDJID ");
                        MySQL.Add("left join WL on WL_WLID = a.minWLID ");
                    }

                    //取库存量
                    if (bCKC)
                    {
                        // Stock per material is the largest and the total of stock minus allocated
                        // quantity, counting only warehouse rows where that difference is
                        // positive, rounded to 3 places.
                        if (sWhere_CKC.Trim().Equals(""))
                        {
                            MySQL.Add(" left join ");
                            MySQL.Add("( ");
                            MySQL.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                            MySQL.Add("  from KCHZ ");
                            MySQL.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                            MySQL.Add("  group by KCHZ_WLID ");
                            MySQL.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                        }
                        else
                        {
                            MySQL.Add(" left join ");
                            MySQL.Add("( ");
                            MySQL.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                            MySQL.Add("  from KCHZ ");
                            MySQL.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                            MySQL.Add(sWhere_CKC);
                            // When a default warehouse is configured, the stock figures are
                            // limited to that warehouse in addition to the GetCODESQL filter.
                            if (!sDEFCKID.Equals(""))
                            {
                                MySQL.Add("  and " + CMISproDataBase.GetWhereEqual("KCHZ_CKID", sDEFCKID) + " ");
                            }
                            MySQL.Add("  group by KCHZ_WLID ");
                            MySQL.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                        }
                    }

                    MySQL.Add(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH ");
                    MySQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                    // Restricts the read-back to the sequence numbers inserted in this call, using
                    // the trimmed list in sText.
                    MySQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sText));
                    MySQL.Add(" order by XLXSBJDMX_XH ");

                    MySQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                    DataSet dsTemp = MyDB.OpenDataSet(MySQL);
                    // The grid is updated only when rows come back; the transaction is committed
                    // afterwards either way.
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {//更新上次新增报价的行数据

                        // First pass: writes each returned column value straight into the cell
                        // text of the grid row whose recorded sequence number matches the result
                        // row.
                        foreach (GridViewRow aRow in QueryGrid.NewRows)
                        {
                            if (QueryGrid.RowIsChecked(aRow))
                            {
                                for (int n = 0; n < dsTemp.Tables[0].Rows.Count; n++)
                                {
                                    if (DicXHForJZ.ContainsKey(aRow.RowIndex.ToString().Trim()))
                                    {
                                        // A checked row is matched to a result row by comparing
                                        // its recorded sequence number with XLXSBJDMX_XH; checked
                                        // rows without an entry in DicXHForJZ are skipped.
                                        if (DicXHForJZ[aRow.RowIndex.ToString().Trim()].Equals(dsTemp.Tables[0].Rows[n]["XLXSBJDMX_XH"].ToString().Trim()))
                                        {
                                            for (int j = 0; j < dsTemp.Tables[0].Columns.Count; j++)
                                            {
                                                foreach (gtAjaxGridViewColumn aColumn in QueryGrid.Columns)
                                                {
                                                    // Only result columns whose name equals a grid
                                                    // DataField are copied; all other columns, such as
                                                    // pCOUNT when no grid column uses it, are ignored.
                                                    if (aColumn.DataField.Equals(dsTemp.Tables[0].Columns[j].ToString().Trim()))
                                                    {
                                                        QueryGrid.GetCellByFieldName(aColumn.DataField, aRow.RowIndex).Text = dsTemp.Tables[0].Rows[n][j].ToString().Trim();
                                                        break;
                                                    }
                                                }
                                            }
                                            // Each grid row matches at most one result row, so the
                                            // search stops after the first match.
                                            break;
                                        }
                                    }
                                }
                            }
                        }


                        // Second pass: repeats the same matching but goes through EditRow inside
                        // BeginUpdate/EndUpdate, so the values are recorded as row edits as well
                        // as cell text.
                        QueryGrid.BeginUpdate();
                        //更新正在输入的行数据
                        foreach (GridViewRow aRow in QueryGrid.NewRows)
                        {
                            if (QueryGrid.RowIsChecked(aRow))
                            {
                                for (int n = 0; n < dsTemp.Tables[0].Rows.Count; n++)
                                {
                                    if (DicXHForJZ.ContainsKey(aRow.RowIndex.ToString().Trim()))
                                    {
                                        if (DicXHForJZ[aRow.RowIndex.ToString().Trim()].Equals(dsTemp.Tables[0].Rows[n]["XLXSBJDMX_XH"].ToString().Trim()))
                                        {
                                            for (int j = 0; j < dsTemp.Tables[0].Columns.Count; j++)
                                            {
                                                foreach (gtAjaxGridViewColumn aColumn in QueryGrid.Columns)
                                                {
                                                    if (aColumn.DataField.Equals(dsTemp.Tables[0].Columns[j].ToString().Trim()))
                                                    {
                                                        QueryGrid.EditRow(aRow, aColumn.DataField, dsTemp.Tables[0].Rows[n][j].ToString().Trim());
                                                        break;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        QueryGrid.EndUpdate();

                        //重新计算，获取XLXSBJDINFO
                        BillAreaUpdate();
                        // BillAreaUpdate and FormAreaUpdate run before the commit, so they see the
                        // new rows through the same connection.
                        FormAreaUpdate();

                    }
                }

                // Committed only after all inserts, recalculations and grid updates succeed.
                MyDB.CommitTrans();									//提交数据库事务 
            }
            catch (Exception E)
            {
                // Any failure, including a missing markup key or a failed update routine, rolls
                // back every row of the batch. The message then includes sMsg and the full
                // exception text.
                MyDB.RollbackTrans();								//回滚数据库事务 
                ShowMessage("批量录入出现错误！"+sMsg+"；"+E.ToString());
            }
        }

        /// <summary>
        /// Re-imports product lines for the quote from its price tables. It uses ACPMLDR when the
        /// selection product catalogue exists and ACPYTDR otherwise, then rebuilds the tree and
        /// grid.
        /// </summary>
        protected void btnSXSJD_Click(object sender, EventArgs e)
        {
            string GetId, GetNo;
            // Both branches follow the same order: first the import-fee table when JGFID is set,
            // then the price table from JGBID.
            if (XLBJDUtils.ExistXSCPML())
            {//选型产品目录是否存在
                //进口费
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGFID")))
                {
                    // The JGFID value itself is passed as the first argument, together with the
                    // type "JGF".
                    GetNo = PageParam.GetRTrimString("JGFID");
                    ACPMLDR(GetNo, "JGF");
                }

                //经销价或出厂价
                GetId = PageParam.GetRTrimString("JGBID");
                GetNo = "";
                // IsJGEJGB chooses the type passed with JGBID: "JGE" when it is true, "JGB"
                // otherwise.
                if (!XLBJDUtils.IsJGEJGB(GetId))
                    GetNo = "JGB";
                else
                    GetNo = "JGE";

                ACPMLDR(GetId, GetNo);
            }
            else
            {//选型产品
                //进口费
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGFID")))
                {
                    GetNo = PageParam.GetRTrimString("JGFID");
                    ACPYTDR(GetNo, "JGF");
                }

                //经销价或出厂价
                GetId = PageParam.GetRTrimString("JGBID");
                GetNo = "";
                if (!XLBJDUtils.IsJGEJGB(GetId))
                    GetNo = "JGB";
                else
                    GetNo = "JGE";

                ACPYTDR(GetId, GetNo);
            }

            //重新生成树形表
            LeftQueryTree.Nodes.Clear();
            // The tree is rebuilt after its nodes are cleared so it reflects the newly imported
            // products, before the controls are reinitialised.
            InitQueryTreeView();

            // txtCURMX is then set to "Y" to mark the quote header as changed, and the detail sort
            // is cleared before the grid query reloads the rows.
            InitControl();

            //设置报价单表头改变
            txtCURMX.Value = "Y";
            CurrentDetailSort.Value = "";

            // Reloads the grid last, so it shows the rows written by the import.
            QueryGrid_OnQuery();		//重新读单据表格数据集
        }

        // 本功能权限判断
        //*********************************************//
        private bool CheckModule(string sUMID)
        {
            // The module ID string is parsed to an integer and used for both the user-rights
            // lookup and the active-module check.
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight ur = OpRightUtils.GetUserRight(CurSession.UserId, iUMID);
            // Access is granted only when the module is active and the current user's right for it
            // allows Open.
            return DSActiveModule.IsActiveModule(iUMID) && ur.Open;
        }

        //  内部成员
        //*********************************************//
        private void AddChangedField(Dictionary<string,string> dicChangedField, string sEventField, string sEventValue)
        {
            //设置事件变化字段
            if (dicChangedField.ContainsKey(sEventField))
                dicChangedField[sEventField] = sEventValue;
            else
                dicChangedField.Add(sEventField, sEventValue);
        }
    }
}

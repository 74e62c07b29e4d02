/*
 * Provides the data helpers for a quote edit page: an HTML price strip of per-catalog cost totals,
 * reads of quote header values and reference IDs, lists of adjustment factors that are new when
 * the quote category changes, a market price deviation check, dialog parameters, a product filter
 * and PDF generation into the quote's attachment group. Almost every method opens the "DBERP"
 * database, fills a SqlBuilder with a parameterised query and reads only the first table of the
 * returned DataSet. GetZHCPMLHJXX builds cell markup row by row through GetHTMLString, passing a
 * position flag for each cell. PDFDC is static and reads its options through the current session
 * rather than the page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Generic;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Cache;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.ERROR;
using BraraRia.N_MISPRO.MISPROAS;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {

        #region 获取自定义的价格条列表
          /// <summary>
        /// 获取组合产品目录分类信息
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="rowItemsCount">每行项目数</param>
        /// <returns></returns>
        private string GetZHCPMLHJXX(string sBJDID, int rowItemsCount)
        {
           

            // The category of the selected CategoryCombo value decides, at the end, which of the
            // two strings built below is returned.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());



            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            // One result row per ZHCPMLMC group; a null or space-only name is shown under the
            // fixed label. Grouping is still done on the raw column.
            SQL.Add("       select case when isnull(XLXSBJDMX_ZHCPMLMC,' ')=' ' then '无组合产品目录' else XLXSBJDMX_ZHCPMLMC end as ZHCPMLMC,sum(XLXSBJDMX_BJSL) as XLXSBJDMX_BJSL, ");
            // CLCBJE and BJDHQCLCBJE are amount totals (quantity times unit cost). These are the
            // only two amounts the loops below read.
            SQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as CLCBJE,  ");
            SQL.Add("       sum(XLXSBJDMX_BJDHQCLCB) as XLXSBJDMX_BJDHQCLCB,  ");
            SQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDHQCLCBJE  ");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
            SQL.Add(" group by XLXSBJDMX_ZHCPMLMC ");

            SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;

            DataSet ds = db.OpenDataSet(SQL);



            // These are reused for every row, so each iteration overwrites them before they are
            // used.
            double bjdhqclcb = 0;
            double clcb = 0;
            string zhcpmlmc = string.Empty;

            //价格条行情
            string zhcpmlstrhq = string.Empty;
            string trstrhq = string.Empty;

            //价格条最低销售价
            string zhcpmlstrcl = string.Empty;
            string trstrcl = string.Empty;

            // With no detail rows both strings stay empty, so the method returns "" whatever the
            // category says.
            if (ds.Tables[0].Rows.Count > 0)
            {
                int flag;

                //一行显示两个组合产品目录
                if (rowItemsCount == 2)
                {
                    // The flag starts at -4 and flips sign after every row, so rows 0, 2, 4… open
                    // a <tr> and rows 1, 3… close it. With five rows, row 4 opens a row that no
                    // later cell closes.
                    flag = -4;
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Both amounts are rounded to 2 decimals before double.ToString, so 1234.5
                        // prints as "1234.5", not "1234.50".
                        bjdhqclcb = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["BJDHQCLCBJE"].ToString().Trim()), 2);
                        clcb = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["CLCBJE"].ToString().Trim()), 2);
                        zhcpmlmc = ds.Tables[0].Rows[i]["ZHCPMLMC"].ToString().Trim();

                        // Each cell label is "name:amount". The market-cost and material-cost
                        // strips are built side by side and only one of them is kept.
                        zhcpmlstrhq += GetHTMLString((zhcpmlmc + ":" + bjdhqclcb.ToString()), flag);
                        zhcpmlstrcl += GetHTMLString((zhcpmlmc + ":" + clcb.ToString()), flag);
                        flag *= -1;
                    }
                }
                //一行显示 rowItemsCount 个组合产品目录
                else
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // rowItemsCount must be positive, because 0 makes i % 0 throw. For
                        // example, 3 columns and 4 rows give i=0 → -4 (opens a row), i=1 → 6, i=2
                        // → 4 (closes the row) and i=3 → 7, since it is both first in its row and
                        // the last data row. With 1 column every cell gets 7.
                        bool isFirstItem = (i % rowItemsCount == 0);
                        bool isLastItem = ((i % rowItemsCount == (rowItemsCount - 1))||i==(ds.Tables[0].Rows.Count-1));

                        if (isFirstItem && isLastItem)
                            flag = 7;
                        else if (isFirstItem)
                            flag = -4;
                        else if (isLastItem)
                            flag = 4;
                        else
                            flag = 6;

                        bjdhqclcb = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["BJDHQCLCBJE"].ToString().Trim()), 2);
                        clcb = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["CLCBJE"].ToString().Trim()), 2);
                        zhcpmlmc = ds.Tables[0].Rows[i]["ZHCPMLMC"].ToString().Trim();

                        zhcpmlstrhq += GetHTMLString((zhcpmlmc + ":" + bjdhqclcb.ToString()), flag, rowItemsCount);
                        zhcpmlstrcl += GetHTMLString((zhcpmlmc + ":" + clcb.ToString()), flag, rowItemsCount);
                    }
                }
            }

            // If both category checks are true, the market-cost strip wins because it is tested
            // first. If neither is true, nothing is shown.
            if (bjflxx.XSBJDHQLJ())
            {
                return zhcpmlstrhq;
            }
            else if (bjflxx.XSLJ())
            {
                return zhcpmlstrcl;
            }
            else
                return "";
        }

        /// <summary>
        /// 分栏显示型
        /// </summary>
        /// <param name="str"></param>
        /// <param name="flag">单元格位置标志</param>
        /// <returns></returns>
        private string GetHTMLString(string str, int flag)
        {
            // The two-column form fixes the count at 2, which takes the 50% width branch below.
            return GetHTMLString(str, flag, 2);
        }

        /// <summary>
        /// Wraps one label in markup chosen by flag. Flags -1, 1 and 3 change the text itself,
        /// flags -4, 4, 6 and 7 add cell and row tags, and 5 wraps the text in a table.
        /// </summary>
        private string GetHTMLString(string str,int flag,int rowItemsCount)
        {
            // Blank text returns "" before any tag is added, so a blank label produces no cell at
            // all, not even the <tr> it would have opened.
            if (str.Trim().Equals(""))
                return "";

            //需要右移的换行
            if (flag == -1)
                str += "&nbsp;&nbsp;&nbsp;&nbsp;";

            //需要换行的
            if (flag == 1)
                str += "<br>";

            //标题
            if (flag == 3)
                str = "<strong><font color=\"#ff6600\" face=\"黑体\">" + str + "</font></strong>";
            // Column width as a percentage with up to two decimals, for example 3 → "33.33%" and 4
            // → "25%". Only the non-two-column branch uses it.
            string width = (100.0 / rowItemsCount).ToString("0.##") + "%";

            //一行显示两个组合产品目录             
            if (rowItemsCount == 2)
            {
                /*
                 * flag 表示该单元格所处位置
                 * flag: -4 当前行的第一个单元格
                 * flag: 4 同一行的最后一个单元格，同时下移一行
                 */

                if (flag == -4)
                    str = "<tr><td style=\"width: 50%;font-size: 11.5px;\">" + str + "</td>";

                // In two-column mode only -4 and 4 add cell markup. Flags 6 and 7 fall through and
                // leave the text without tags.
                if (flag == 4)
                    str = "<td style=\"width: 50%;font-size: 11.5px;\">" + str + "</td></tr>";
            }
            else
            {
                //当前行的第一个单元格
                if (flag == -4)
                    str = "<tr><td style=\"width: " + width + ";font-size: 11.5px;\">" + str + "</td>";
                //同一行的最后一个单元格，同时下移一行
                else if(flag == 4)
                    str = "<td style=\"width: " + width + ";font-size: 11.5px;\">" + str + "</td></tr>";
                //普通单元格
                else if (flag == 6)
                    str = "<td style=\"width: " + width + ";font-size: 11.5px;\">" + str + "</td>";
                //1个td的一行
                else if (flag == 7)
                    str = "<tr><td style=\"width: " + width + ";font-size: 11.5px;\">" + str + "</td></tr>";

            }
            
            //一个table
            if (flag == 5)
                str = "<table style=\"width: 100%; table-layout: fixed;border-collapse:separate;border-spacing:10px 0px;\">" + str + "</table>";

            // The calls in GetZHCPMLHJXX never pass 5, so its result is a run of <tr> rows with no
            // enclosing table.
            return str;
        }
        #endregion

        #region 报价单编辑时获取值
            //返回 利润率，材料成本加成率，最低限价加成率，价格表报价加成率
            private void GetBJDLRL(string sBJDID,ref double dLRL,ref double dCLCBJCL, ref double dZDXJJCL, ref double dBJLJJCL)
        {
            // Reads the four rates from the quote header. If no header row matches, the ref
            // arguments keep the values the caller passed in.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);

            SQL.Clear();
            SQL.Add("select XLXSBJD_JGBBJLJJCL,XLXSBJD_LRL,XLXSBJD_CLCBJCL,XLXSBJD_ZDXJJCL from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                dLRL = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_LRL"].ToString().Trim()), 2);
                dCLCBJCL = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_CLCBJCL"].ToString().Trim()), 2);
                // This rate is rounded to the number of decimals held in option BJU054. The other
                // three rates always use 2.
                dZDXJJCL = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_ZDXJJCL"].ToString().Trim()), CMISproConvert.StrToInt(GetOption("BJU054")));
                dBJLJJCL = NumberUtils.RoundX(CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_JGBBJLJJCL"].ToString().Trim()), 2);
            }           
        }

        /// <summary>
        /// Fills the four reference IDs from the first XLXSBJDGYJD row for this quote ID and
        /// sequence number and returns true. With no row it returns false and leaves the refs
        /// unchanged.
        /// </summary>
        private bool GetCKCPXX(string sBJDID, string sXH, ref string sCKXLXHID, ref string sCKXLGGID, ref string sCKXLBZID, ref string sCKDYDJID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);

            SQL.Clear();
            SQL.Add("select XLXSBJDGYJD_CKXLXHID,XLXSBJDGYJD_CKXLGGID,XLXSBJDGYJD_CKXLBZID,XLXSBJDGYJD_CKDYDJID from XLXSBJDGYJD where XLXSBJDGYJD_BJDID = :pBJDID and XLXSBJDGYJD_BJDXH=:pBJDXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pBJDXH").Value = sXH;
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sCKXLXHID = ds.Tables[0].Rows[0]["XLXSBJDGYJD_CKXLXHID"].ToString().Trim();
                sCKXLGGID = ds.Tables[0].Rows[0]["XLXSBJDGYJD_CKXLGGID"].ToString().Trim();
                sCKXLBZID = ds.Tables[0].Rows[0]["XLXSBJDGYJD_CKXLBZID"].ToString().Trim();
                sCKDYDJID = ds.Tables[0].Rows[0]["XLXSBJDGYJD_CKDYDJID"].ToString().Trim();
                return true;
            }
            return false;
        }
        #endregion

        #region 获取新增调价因子列表-SQL方式
        /// <summary>
        /// Uses the caller's database and SqlBuilder and clears the builder first, so any query
        /// already in it is discarded. It also empties the dictionary before refilling it.
        /// </summary>
        public static void GetDicTJYZList_NewYZ(TDatabase dberp, SqlBuilder SQL, string sNewBJFLID, string sOldBJFLID, ref Dictionary<string, string> dicTJYZList)
        {
            dicTJYZList.Clear();
            SQL.Clear();
            // The left join keeps factors that have no 'BJD' record in XLXSTZYZ. For those,
            // XLXSTZYZ_TJYS is DBNull, whose ToString is "", so they land in the "sTJYSList_"
            // group.
            SQL.Add(" SELECT XLXSBJFLYZ_YZID,XLXSTZYZ_TJYS FROM XLXSBJFLYZ ");
            SQL.Add(" LEFT JOIN XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID and XLXSTZYZ_MXBH = 'BJD' ");
            SQL.Add(" where 1=1 and XLXSBJFLYZ_BJFLID = :pBJFLID ");
            // The NOT IN subquery drops every factor the old category already has, so only factors
            // new to the new category remain.
            SQL.Add(" and XLXSBJFLYZ_YZID not in (select XLXSBJFLYZ_YZID from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = :pOldBJFL )");
            SQL.ParamByName("pBJFLID").Value = sNewBJFLID;
            SQL.ParamByName("pOldBJFL").Value = sOldBJFLID;

            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sIndex = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each factor's TJYS value is compared with the strings int10Convert36 returns
                    // for 0 to 35. A match gives key "sTJYSList" plus that string. A value that
                    // matches none of the 36 leaves the factor out of the dictionary.
                    for (int localIndex = 0; localIndex <= 35; localIndex++)
                    {
                        sIndex = MaterialQuoteExpansionPage.int10Convert36(localIndex);
                        // This blank test does not depend on localIndex, so it is settled on the
                        // first pass and the break ends the loop at once.
                        if (ds.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(""))
                        {                            
                            if (dicTJYZList.ContainsKey("sTJYSList_"))
                            {
                                // Factor IDs are joined with commas under one key. For example,
                                // blank factors 101 then 102 give "sTJYSList_" = "101,102".
                                dicTJYZList["sTJYSList_"] = dicTJYZList["sTJYSList_"] + "," + ds.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim();
                            }
                            else
                            {
                                dicTJYZList.Add("sTJYSList_", ds.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim());
                            }
                            break;
                        }
                        else if (ds.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(sIndex))
                        {
                            if (dicTJYZList.ContainsKey("sTJYSList" + sIndex))
                            {
                                dicTJYZList["sTJYSList" + sIndex] = dicTJYZList["sTJYSList" + sIndex] + "," + ds.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim();
                            }
                            else
                            {
                                dicTJYZList.Add("sTJYSList" + sIndex, ds.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim());
                            }
                            break;
                        }
                    }                    
                }
            }
        }
        #endregion

        #region 获取新增调价因子列表

        /// <summary>
        /// 获取新报价分类中原报价分类没有的因子，按调价元素分组
        /// </summary>
        /// <param name="sNewBJFLID">新报价分类ID</param>
        /// <param name="sOldBJFLID">原报价分类ID</param>
        /// <param name="dicTJYZList">按调价元素分组的因子ID</param>
        public static void GetDicTJYZList_NewYZ(string sNewBJFLID, string sOldBJFLID, ref Dictionary<string, string> dicTJYZList)
        {
            // Does the same job as the SQL overload, but works from the cached factor lists, keeps
            // the new category's display order and gives blank-TJYS factors with two specific
            // TJMDID values their own keys, "sTJYSListPFBZ" and "sTJYSListPFCPWJ".
            dicTJYZList.Clear();

            //新报价分类的因子（按显示序号）
            List<AdjustFactorInfo> listYZXX = XLBJDUtils.GetBJFLYZOrderByXSXH(sNewBJFLID);

            //原报价分类的因子
            List<CategoryFactorInfo> listBFLYZXX = XLBJDUtils.GetBJFLYZXXByBJFLID(sOldBJFLID);

            // sIndex is reassigned on every pass of the inner loop and only compared within that
            // pass.
            string sIndex = "";
            
            //遍历新报价分类的因子
            foreach (AdjustFactorInfo yzxx in listYZXX)
            {
                // A linear scan against the old category's factor IDs. Any match skips the factor
                // entirely, even when its TJYS differs.
                bool findYZID = false;

                //判断该因子是否已存在于原报价分类中
                foreach (CategoryFactorInfo bfl_yzxx in listBFLYZXX)
                {
                    if (yzxx.XLXSTZYZ_YZID.Equals(bfl_yzxx.FactorId))
                    {
                        findYZID = true;
                        break;
                    }
                }

                if (!findYZID)
                {
                    // The same 0 to 35 search as the SQL version. A blank TJYS is routed by TJMDID
                    // on the first pass, and a non-blank value that matches none of the 36 strings
                    // is dropped.
                    for (int j = 0; j <= 35; j++)
                    {
                        sIndex = MaterialQuoteExpansionPage.int10Convert36(j);

                        //如果 调价元素 为 空
                        if (yzxx.XLXSTZYZ_TJYS.Trim().Equals(""))
                        {
                            //添加因子进集合
                            if (yzxx.XLXSTZYZ_TJMDID.Trim().Equals("100860124"))
                            {
                                if (dicTJYZList.ContainsKey("sTJYSListPFBZ"))
                                {
                                    dicTJYZList["sTJYSListPFBZ"] = dicTJYZList["sTJYSListPFBZ"] + "," + yzxx.XLXSTZYZ_YZID.Trim();
                                }
                                else
                                {
                                    dicTJYZList.Add("sTJYSListPFBZ", yzxx.XLXSTZYZ_YZID.Trim());
                                }
                            }
                            else if (yzxx.XLXSTZYZ_TJMDID.Trim().Equals("100860162"))
                            {
                                if (dicTJYZList.ContainsKey("sTJYSListPFCPWJ"))
                                {
                                    dicTJYZList["sTJYSListPFCPWJ"] = dicTJYZList["sTJYSListPFCPWJ"] + "," + yzxx.XLXSTZYZ_YZID.Trim();
                                }
                                else
                                {
                                    dicTJYZList.Add("sTJYSListPFCPWJ", yzxx.XLXSTZYZ_YZID.Trim());
                                }
                            }
                            else
                            {
                                if (dicTJYZList.ContainsKey("sTJYSList_"))
                                {
                                    dicTJYZList["sTJYSList_"] = dicTJYZList["sTJYSList_"] + "," + yzxx.XLXSTZYZ_YZID.Trim();
                                }
                                else
                                {
                                    dicTJYZList.Add("sTJYSList_", yzxx.XLXSTZYZ_YZID.Trim());
                                }
                            }
                            
                            break;
                        }
                        else if (yzxx.XLXSTZYZ_TJYS.Trim().Equals(sIndex))
                        {
                            //添加因子进集合
                            if (dicTJYZList.ContainsKey("sTJYSList" + sIndex))
                            {
                                dicTJYZList["sTJYSList" + sIndex] = dicTJYZList["sTJYSList" + sIndex] + "," + yzxx.XLXSTZYZ_YZID.Trim();
                            }
                            else
                            {
                                dicTJYZList.Add("sTJYSList" + sIndex, yzxx.XLXSTZYZ_YZID.Trim());
                            }
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region 客户选择是否受限
        /// <summary>
        /// Returns false only when the quote configuration row 100860000 has CustomerSource "KH"
        /// and CustomerRequirement "Q". Every other combination returns true.
        /// </summary>
        private bool XSCBXKHID()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            BidFormConfig XLXSBJPZ = XLBJDUtils.GetQuotationConfig(100860000);    //主键ID为 100860000
            if (XLXSBJPZ.CustomerSource == "KH" && XLXSBJPZ.CustomerRequirement == "Q")// 开户且限制客户
                return false;
            else
                return true;
        }
        #endregion

        #region 取行情校验

        /// <summary>
        /// Shows the market check row only when option BJU022 is a positive threshold and the quote
        /// has at least one material market record. Otherwise the row is hidden. The label starts
        /// green and turns red if either query below finds a record above the threshold.
        /// </summary>
        private void SetHQJCL()
        {
            bool lbExists = false;    //判断报价单明细是否存在行情记录
            TDatabase dbCheck = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder checkSQL = new SqlBuilder(dbCheck);
            checkSQL.Clear();
            checkSQL.Add("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID");
            checkSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            // Only the existence of a row matters here. The top 1 keeps this probe cheap.
            if (dbCheck.OpenDataSet(checkSQL).Tables[0].Rows.Count > 0)
                lbExists = true;
            // A zero or negative threshold hides the check, even when market records exist.
            double dJCL = CMISproConvert.StrToFloat(GetOption("BJU022"));
            if (dJCL > 0 && lbExists)
            {
                this.trHQJCJY.Visible = true;
                this.lblHQJCJY.ForeColor = System.Drawing.Color.Green;
                this.lblHQJCJY.Text = "行情价差校验正常";
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                SQL.Clear();
                SQL.Add(" select 1 from XLXSBJDCLHQ ");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJDCLHQ_BJCLID ");
                SQL.Add(" left join (");
                SQL.Add(" select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG ");
                SQL.Add(" from XLXSCLHQ, ");
                SQL.Add(" ( select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS ");
                // For each material this picks the latest start date among 'ZZZZZZZZ' price
                // entries valid on the quote date (start on or before it, end on or after it or
                // open-ended), then joins back to get that entry's prices.
                SQL.Add(" from XLXSCLHQ where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                SQL.Add(" and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null) ");
                SQL.Add(" group by XLXSCLHQ_BJCLID )a where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS ");
                SQL.Add(" )bjrqclhq on bjrqclhq.BJCLID=XLXSBJDCLHQ_BJCLID ");
                // Only materials flagged XLXSBJCL_BJHQ = '1' are checked.
                SQL.Add(" where XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLXSBJCL_BJCLID and XLXSBJCL_BJHQ='1' ");
                // The deviation is |stored tax-inclusive price − reference price| / reference ×
                // 100, rounded to 2 decimals. For example, 105 against 100 gives 5.00, which
                // exceeds a threshold of 3. A missing or zero reference counts as 0 and, with a
                // positive threshold, never exceeds it.
                SQL.Add(" and case when isnull(bjrqclhq.HSJG,0) = 0 then 0 else Round(abs(XLXSBJDCLHQ_HSJG - bjrqclhq.HSJG)/bjrqclhq.HSJG*100,2) end > :pJCL ");
                SQL.ParamByName("pBJRQ").Value = datQuotationDate.Text.Trim();
                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                SQL.ParamByName("pJCL").Value = dJCL;
                DataSet ds = dberp.OpenDataSet(SQL);

                if (ds.Tables[0].Rows.Count>0)
                {
                    this.lblHQJCJY.ForeColor = System.Drawing.Color.Red;
                    this.lblHQJCJY.Text = "行情价差率超限";
                }
                else
                {

                    // The same builder is cleared and all three parameters are bound again. The
                    // item query runs only when no material exceeded the threshold.
                    SQL.Clear();
                    SQL.Add(" select 1 from XLXSBJDWLHQ ");
                    SQL.Add("left join ");
                    SQL.Add("( ");
                    SQL.Add("   select WLID,XLXSWLHQ_WSJG as CLJG,XLXSWLHQ_HSJG as HSJG ");
                    SQL.Add("   from XLXSWLHQ, ");
                    SQL.Add("       ( ");
                    SQL.Add("           select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS ");
                    SQL.Add("           from XLXSWLHQ ");
                    // Item reference prices come from entries whose JGBID is a single space. The
                    // same deviation formula follows, but it uses RoundFix instead of Round.
                    SQL.Add("           where XLXSWLHQ_JGBID=' ' ");
                    SQL.Add("           and XLXSWLHQ_YXQS<=:pBJRQ and(XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null) ");
                    SQL.Add("           group by XLXSWLHQ_WLID ");
                    SQL.Add("       ) a ");
                    SQL.Add("   where XLXSWLHQ_JGBID=' ' ");
                    SQL.Add("   and XLXSWLHQ_WLID=WLID ");
                    SQL.Add("   and XLXSWLHQ_YXQS=maxYXQS ");
                    SQL.Add(") bjrqwlhq on bjrqwlhq.WLID=XLXSBJDWLHQ_WLID ");
                    SQL.Add(" where XLXSBJDWLHQ_BJDID=:pBJDID ");
                    SQL.Add(" and case when isnull(bjrqwlhq.HSJG,0) = 0 then 0 else RoundFix(abs(XLXSBJDWLHQ_HSJG - bjrqwlhq.HSJG)/bjrqwlhq.HSJG*100,2) end > :pJCL ");
                    SQL.ParamByName("pBJRQ").Value = datQuotationDate.Text.Trim();
                    SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                    SQL.ParamByName("pJCL").Value = dJCL;
                    ds = dberp.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        this.lblHQJCJY.ForeColor = System.Drawing.Color.Red;
                        this.lblHQJCJY.Text = "行情价差率超限";
                    }
                }

            }
            else
                this.trHQJCJY.Visible = false;
        }

        #endregion

        #region 扣率代号链接
        /// <summary>
        /// Returns the stored discount-code URL text, or "" when the quote row does not exist.
        /// </summary>
        private string GetKHDHURL()
        {
            string sKHDHWord = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select XLXSBJD_KHDHURL from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sKHDHWord = ds.Tables[0].Rows[0]["XLXSBJD_KHDHURL"].ToString().Trim();
            }
            return sKHDHWord;
        }
        #endregion

        #region PDF打印 新增

        /// <summary>
        /// 获取报价单与附件组号
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private double GetDOCGRPID(string sBJDID)
        {
            // Returns 0 when no quote row exists. Otherwise it returns whatever StrToFloat makes
            // of the stored group ID.
            double dDocGrpID = 0;
            
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select XLXSBJD_DOCGRPID from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                dDocGrpID = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_DOCGRPID"].ToString().Trim());
            }

            return dDocGrpID;
        }

        /// <summary>
        /// 复制当前的附件生成新文档
        /// </summary>
        /// <param name="dSrcGrp"></param>
        /// <param name="CopyCount"> 复制的份数</param>
        /// <returns></returns>
        private double[] CopyAttach(double dSrcGrp, int CopyCount)
        {
            //为复制后的副本创建新的组ID
            DocGroupResult ret = FileService.CopyGroup(dSrcGrp, CopyCount);
            // Hands back the group ID array from FileService.CopyGroup without checking it.
            return ret.GroupIdArray;
        }

        #endregion

        #region 传参赋值
        /// <summary>
        /// Collects category settings from the selected category and current form values into page
        /// parameters for XLBJD_WGCPBJList.aspx. It then opens that page through
        /// OpenDialogClickBtn, passing the client ID of btnRefreshCLHQTZ.
        /// </summary>
        private void HandleCLCBPageParams(string sWGCPTZBZ)
        {
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "XLBJD_WGCPBJList.aspx";

            pageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            pageParams.AddString("BJDID", txtBJDID.Text.Trim());
            pageParams.AddString("BJRQ", this.datQuotationDate.Text);
            pageParams.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
            pageParams.AddString("JGBIDS", this.txtJGBIDS.Text.Trim());
            pageParams.AddString("JGBBJBM", bjflxx.XLXSBJFL_JGBBJBM);
            pageParams.AddString("JCLLX", bjflxx.XLXSBJFL_BJJCLLX);
            pageParams.AddString("LJJCLLX", bjflxx.XLXSBJFL_LJJCLLX);
            pageParams.AddString("BJDHQLY", bjflxx.XLXSBJFL_BJDHQLY);
            pageParams.AddString("ZDXJJCLLX", bjflxx.XLXSBJFL_ZDXJJCLLX);
            pageParams.AddString("BJLY", this.txtBJLY.Text.Trim());
            pageParams.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
            pageParams.AddString("JGBTJYS", this.txtJGBTJYS.Text.Trim());
            // The tax-inclusive checkbox is sent as "Y" or "N", not as a boolean.
            pageParams.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
            pageParams.AddString("TBJCLID", bjflxx.XLXSBJFL_TBJCLID);
            pageParams.AddString("LBJCLID", bjflxx.XLXSBJFL_LBJCLID);
            pageParams.AddString("TJ", txtTJ.Value.ToString());
            pageParams.AddString("LJ", txtLJ.Value.ToString());
            pageParams.AddString("CPBJMRXSWS", bjflxx.XLXSBJFL_CPBJMRXSWS);
            pageParams.AddString("JYF", bjflxx.XLXSBJFL_JYF);
            pageParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
            pageParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
            pageParams.AddString("YFWLID", bjflxx.XLXSBJFL_YFWLID);
            pageParams.AddString("BJHYF", bjflxx.XLXSBJFL_BJHYF);
            pageParams.AddString("WGCPTZBZ", sWGCPTZBZ);
            pageParams.AddString("XSQYID", cbxXSQYID.SelectedValue.Trim());
            pageParams.AddString("TZCLHQ", bjflxx.XLXSBJFL_TZCLHQ);
            pageParams.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
            OpenDialogClickBtn(pageParams, btnRefreshCLHQTZ.ClientID);
        }
        #endregion

        #region 过滤掉不允许录入报价产品

        /// <summary>
        /// An empty allow-list allows everything. An empty item ID is treated as "0010" before the
        /// check.
        /// </summary>
        public static bool YXLRBJCP(string sLRBJCPWPID, string sWPID)
        {
            bool lYXLRBJCP = true;
            if (sWPID.Equals(""))
                sWPID = "0010";

            if(!sLRBJCPWPID.Equals("")) //允许录入报价产品物品id不为空
            {
                // Both sides are wrapped in commas so only whole entries match. For example, list
                // "0010,00101" becomes ",0010,00101," and item "010" becomes ",010,", which is not
                // found, whereas a plain Contains would match. Entries must be separated by bare
                // commas with no spaces.
                string sData_LRBJCPWPID = ","+sLRBJCPWPID+",";
                sWPID = "," + sWPID + ",";
                if (!sData_LRBJCPWPID.Contains(sWPID))
                    lYXLRBJCP = false;
            }

            return lYXLRBJCP;
        }

        #endregion

        #region PDF打印
        /// <summary>
        /// PDF打印，生成报价单PDF并存入附件组
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        public static void PDFDC(string sBJDID)
        {
            #region 设定报表格式
            string strBBYS_XH = "";  //报表格式ID
            string strBBYS_SM = "";  //报表格式名称

            double dDocGrpID = 0;
            double dFJS = 0;
            double docID = 0;

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            //获取前台设定值
            string sBBYS = BraraRia.N_MISPRO.CMISproSessionManager.GetCurrentSession().GetOption("BJU040"); //报价单PDF打印报表样式ID 若为空，则取BBYS表中的缺省报表
            // With option BJU040 empty, the default report (BBYS_QSBB = 'Y') for this form is
            // used. Otherwise the report whose BBYS_XH equals the option value is used.
            SQL.Clear();
            if (string.IsNullOrEmpty(sBBYS))
            {
                SQL.Add(" select BBYS_XH,BBYS_SM from BBYS where BBYS_UMID = 100860000 and BBYS_FORMID = 'XLBJDInfo' and BBYS_QSBB='Y' ");
            }
            else
            {
                SQL.Add(" select BBYS_XH,BBYS_SM from BBYS where BBYS_UMID = 100860000 and BBYS_FORMID = 'XLBJDInfo' and BBYS_XH=:pXH ");
                SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sBBYS);
            }
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                strBBYS_XH = ds.Tables[0].Rows[0]["BBYS_XH"].ToString().Trim();
                strBBYS_SM = ds.Tables[0].Rows[0]["BBYS_SM"].ToString().Trim();
            }
            else
            {
                // With no matching report definition, nothing is generated and no temp file is
                // created.
                return;
            }
            #endregion

            #region 覆盖生成

            //若已生成附件   1、获取报表名称，若报表名称与原附件名称一致则覆盖（即删除后新增），若不一致则在文件组中添加（即只修改组ID）  2、附件数不变
            //若没有生成附件   1、直接新增文件 2、修改组ID  3、修改附件数


            #region "生成PDF文件"

            string path = AppDomain.CurrentDomain.BaseDirectory + "\\work\\temp";
            // PDFs are built in work\temp under the application base directory, which is created
            // on first use.
            if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
            // A new GUID per call gives each run its own temp file, so concurrent prints do not
            // collide.
            string sTempPDF = path + "\\[" + Guid.NewGuid().ToString() + "].pdf";
            //创建pdf文件流
            System.IO.FileStream fs = new System.IO.FileStream(sTempPDF, System.IO.FileMode.OpenOrCreate);

            // The finally block closes the stream and deletes the temp file on every exit from
            // here, including the early return when the quote row is missing.
            try
            {
                string sReport = GetBBNR(sBJDID, CMISproConvert.StrToFloat(strBBYS_XH));


                // If the report XML has a Report element with a Name attribute, that name replaces
                // the BBYS_SM description as the file name. Any parse failure is swallowed and the
                // description is kept.
                try
                {
                    System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                    xml.LoadXml(sReport);
                    System.Xml.XmlNode root = xml.SelectSingleNode("Report");
                    strBBYS_SM = root.Attributes["Name"].Value.Trim();
                }
                catch
                {
                }
                //获取已有的组编号和附件数
                SQL.Clear();
                SQL.Add(" select XLXSBJD_DOCGRPID,XLXSBJD_FJS from XLXSBJD where XLXSBJD_BJDID=:pBJDID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                ds = dberp.OpenDataSet(SQL);
                if (!(ds.Tables[0].Rows.Count > 0))
                {
                    return;
                }
                else
                {
                    // The second argument is the fallback StrToFloat uses, so an unreadable group
                    // ID or count becomes 0.
                    dDocGrpID = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_DOCGRPID"].ToString().Trim(), 0);
                    dFJS = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_FJS"].ToString().Trim(), 0);

                    // Looks for an existing file named "<report name>.pdf" in the group. If
                    // several match, the last one's ID is kept as the file to replace.
                    if (dDocGrpID != 0)
                    {
                        DocFileInfo[] files = FileService.GetFilesInfo(dDocGrpID);
                        for (int i = 0; i < files.Length; i++)
                        {
                            if (files[i].FileName.Equals(strBBYS_SM + ".pdf"))
                                docID = files[i].FileId;
                        }
                    }
                }
                //创建并将报表放到流中
                BraraRia.N_MISPROAS.MISproAS.ReportService.Rpt2Pdf(sReport, fs);

                //将文件添加到文档组
                DocFileInfo doc = FileService.AddFile(fs, strBBYS_SM + ".pdf", dDocGrpID);
                // The group ID returned by AddFile is stored. This is what records a group for a
                // quote that had 0 before.
                dDocGrpID = doc.GroupId;

                // The attachment count grows only for a PDF with a new name. Replacing a
                // same-named file leaves it unchanged.
                if (0 == docID)//新的PDF文档
                    dFJS += 1;
                //修改附件组号和附件数
                SQL.Clear();
                SQL.Add(" update XLXSBJD set XLXSBJD_DOCGRPID = :pDOCGRPID,XLXSBJD_FJS=:pFJS where XLXSBJD_BJDID = :pBJDID ");
                SQL.ParamByName("pDOCGRPID").Value = dDocGrpID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pFJS").Value = dFJS;
                // The header update runs before the old file is deleted. If adding or updating
                // throws, the previous PDF stays in the group.
                dberp.ExecSQL(SQL);

                //若报表名称与原附件名称一致则覆盖（即删除后新增），若不一致则在文件组中添加（即只修改组ID）  
                if (0 != docID)//删除原来存在的PDF
                    FileService.DeleteFile(dDocGrpID, docID);
                fs.Close();
            }
            finally
            {
                // The stream must be closed before File.Delete, since the open handle would block
                // deletion. Closing it a second time after the close in the try block does no
                // harm.
                fs.Close();
                System.IO.File.Delete(sTempPDF);
            }
            #endregion
            #endregion
        }
        #endregion

    }
}

/*
 * Turns a quotation record (BJD) into a new sales contract: one HT row, one HTMX line per quote
 * line and optionally an XSHTDJKZXX extension row, then starts and submits the contract's
 * workflow. GeneratXSHTByBJD drives everything. It reads two settings, loads the quote joined with
 * department, customer and extension tables, and takes an internal id from GetID and a contract
 * number from GetNewHTBH. The number comes either from the NextPrefixedContractNo suffix scheme or
 * from the NewHTBHEX generator, retried until ExistsHTBH finds it free. IsFirstDeal sets the
 * first-deal flag. All methods are static, and the DBERP database is reached through
 * TContextDatabases.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Web;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Returns true only when the customer has no prior contract activity. Any row from either
        /// half of the query makes the result false.
        /// </summary>
        public static bool IsFirstDeal(string sKHID)
        {
            TDatabase tDbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDbERP);
            tSQL.Clear();
            // The first half counts the customer's HT rows outside workflow step 'ZZZY' whose
            // number has no HTGD row. The second half counts HTGD rows for the customer, so a
            // contract that already has an HTGD row is only seen through that half.
            tSQL.Add("select 1 from HT where HT_KHIDE = :pKHIDE and HT_WPID<>'ZZZY' and not exists(select 1 from HTGD where HTGD_HTBH=HT_HTBH) ");
            tSQL.Add("union all select 1 from HTGD where HTGD_KHIDE = :pKHIDE  ");
            tSQL.ParamByName("pKHIDE").Value = sKHID;
            DataSet DataSet = tDbERP.OpenDataSet(tSQL);
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the internal contract id as the current local yyyyMM followed by a four-digit
        /// sequence. For a month prefix P, if the largest id is P0041 the result is P0042, and with
        /// no id yet this month it is P0001.
        /// </summary>
        public static string GetID()
        {
            TDatabase tDbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDbERP);
            tSQL.Clear();
            // Because ids share a fixed-width shape, the string ordering DESC puts the highest
            // sequence first.
            tSQL.Add("SELECT TOP 1 HT_JJDID FROM HT WHERE HT_JJDID LIKE :pID ORDER BY HT_JJDID DESC");

            string sYYMM = System.DateTime.Now.ToString("yyyyMM");
            tSQL.ParamByName("pID").Value = sYYMM + "%";
            DataSet DataSet = tDbERP.OpenDataSet(tSQL);
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                string sJJDID = DataSet.Tables[0].Rows[0]["HT_JJDID"].ToString();
                // Skips the six prefix characters and parses the next four. This throws if the
                // stored id is shorter than ten characters or those four are not digits.
                int iTH = int.Parse(sJJDID.Substring(6, 4)) + 1;
                // The "0000" format pads to at least four digits, and a value of 10000 or more is
                // written in full.
                return sYYMM + iTH.ToString("0000");
            }
            else
            {
                return sYYMM + "0001";
            }
        }

        /// <summary>
        /// Picks a contract number for category sLBID and using unit sSYDWID. The suffix scheme is
        /// used only when a parent number sZHTBH is given and that category/unit pair has the rule
        /// flag set. Otherwise the number comes from the generator keyed by category. Either way, a
        /// candidate is returned only once ExistsHTBH reports it unused.
        /// </summary>
        public static string GetNewHTBH(string sLBID, string sSYDWID, string sZHTBH, string sXSY, string sKHID)
        {
            // Starts true so each retry loop body runs at least once, and is reset to true after
            // every collision.
            bool isFK = true;
            string sHTBH = string.Empty;
            string sZJM = string.Empty;
            bool bFHTBHGZ = false;
            string sFLHTBH = string.Empty;
            // With no parent number, the lookup is skipped, bFHTBHGZ stays false and the generator
            // branch is used.
            if (!string.IsNullOrEmpty(sZHTBH)) //判断附合同编号是否按照规则
            {
                TDatabase tDbERP = null;
                SqlBuilder tSQL = null;
                try
                {
                    tDbERP = TContextDatabases.GetDatabase("DBERP");
                    tSQL = new SqlBuilder(tDbERP);
                    tSQL.Clear();
                    tSQL.Add("SELECT XSHTFLKZ_FHTBHGZ FROM XSHTFLKZ WHERE XSHTFLKZ_FLID = :pFLID AND XSHTFLKZ_SYDWID = :SYDWID ");
                    tSQL.ParamByName("pFLID").Value = sLBID;
                    tSQL.ParamByName("SYDWID").Value = sSYDWID;
                    System.Data.DataSet DataSet = tDbERP.OpenDataSet(tSQL);
                    if (DataSet.Tables[0].Rows.Count > 0)
                    {
                        string sFHTBHGZ = DataSet.Tables[0].Rows[0]["XSHTFLKZ_FHTBHGZ"].ToString().Trim();

                        // Only the exact trimmed value "1" turns the rule on. A missing row or a
                        // null column (which becomes "") leaves it off.
                        bFHTBHGZ = (sFHTBHGZ == "1");
                    }
                }
                finally
                {
                }
            }

            if (bFHTBHGZ)
            {
                // Produces parent + "-" + next suffix, for example "A100-3" when "A100-2" is the
                // highest existing one.
                sFLHTBH = NextPrefixedContractNo(sZHTBH);
                while (isFK)
                {
                    isFK = false;
                    // ExistsHTBH is called with an empty id, so every HTGD row and every HT row
                    // not marked HT_HTBG 'Y' counts as taken.
                    if (!ExistsHTBH(sFLHTBH, ""))
                    {
                        return sFLHTBH;
                    }
                    // Asks again for the next suffix after a collision, and the loop repeats the
                    // check.
                    sFLHTBH = NextPrefixedContractNo(sZHTBH);
                    isFK = true;
                }
            }
            else
            {
                // Looks up the salesperson's XSY_ZJM by XSY_TXY. It stays empty when no
                // salesperson is given or no row matches, and it is passed on to NewHTBHEX.
                if (!string.IsNullOrEmpty(sXSY))
                {
                    TDatabase tDbERP = null;
                    SqlBuilder tSQL = null;
                    try
                    {
                        tDbERP = TContextDatabases.GetDatabase("DBERP");
                        tSQL = new SqlBuilder(tDbERP);
                        tSQL.Clear();
                        tSQL.Add("SELECT XSY_ZJM FROM XSY WHERE XSY_TXY = :pTXY ");
                        tSQL.ParamByName("pTXY").Value = sXSY;
                        System.Data.DataSet DataSet = tDbERP.OpenDataSet(tSQL);
                        if (DataSet.Tables[0].Rows.Count > 0)
                        {
                            sZJM = DataSet.Tables[0].Rows[0]["XSY_ZJM"].ToString().Trim();
                        }
                    }
                    finally
                    {
                    }
                }

                // The generator key is "XSHTFL" followed by the category id; category "01" gives
                // "XSHTFL01".
                sHTBH = NewHTBHEX("XSHTFL" + sLBID, "合同编号", sKHID, sZJM);
                while (isFK)
                {
                    isFK = false;
                    // Same availability check as in the suffix branch. The loop exits only by
                    // returning a free number.
                    if (!ExistsHTBH(sHTBH, ""))
                    {
                        return sHTBH;
                    }
                    sHTBH = NewHTBHEX("XSHTFL" + sLBID, "合同编号", sKHID, sZJM);
                    isFK = true;
                }
            }

            if (sFLHTBH.Length > 20)
            {
                throw new Exception("合同编号超长！");
            }
            return sFLHTBH;
        }

        /// <summary>
        /// Returns whatever CMISproDataBase.NewDH yields for the key. GetNewHTBH calls it again
        /// after each collision with an existing number.
        /// </summary>
        public static string NewHTBHEX(string sTZM, string sTSXX, string sKHID, string sXSYZJM)
        {
            return CMISproDataBase.NewDH(sTZM);
        }

        public static string NextPrefixedContractNo(string sZHTBH)
        {
            TDatabase tDbERP = null;
            SqlBuilder tSQL = null;
            string sResult = string.Empty;
            try
            {
                tDbERP = TContextDatabases.GetDatabase("DBERP");
                tSQL = new SqlBuilder(tDbERP);
                tSQL.Clear();
                tSQL.Add("SELECT TOP 1 STUFF(HT_HTBH, 1, :I, '') AS BH FROM HT WHERE HT_HTBH LIKE :pHTBH AND ISNUMERIC(STUFF(HT_HTBH, 1, :I, '')) = 1 ORDER BY RIGHT('00000000' + RTRIM(STUFF(HT_HTBH, 1, :I, '')), 8) DESC");
                tSQL.ParamByName("pHTBH").Value = sZHTBH + "-%";
                // Parent length plus one, so the dash is stripped along with the parent.
                tSQL.ParamByName("I").Value = sZHTBH.Length + 1;
                DataSet DataSet = tDbERP.OpenDataSet(tSQL);
                if (DataSet.Tables[0].Rows.Count > 0)
                {
                    sResult = DataSet.Tables[0].Rows[0]["BH"].ToString().Trim();
                }
                if (string.IsNullOrEmpty(sResult))
                {
                    // String concatenation, so the integer 1 is appended as text.
                    return sZHTBH + "-" + 1;
                }
                // The suffix is parsed as a double and incremented. A whole-number suffix prints
                // without decimals, so "10" becomes "11".
                return (sZHTBH + "-" + (Convert.ToDouble(sResult) + 1).ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Creates a contract from quote sBJDID on behalf of staff number sWHRID named sWHR. If the
        /// quote query returns no row, nothing is written and no error is raised. That happens when
        /// the quote is missing, already used, or lacks TBBJFK rows while the setting requires
        /// them. Writes happen in order: HT, then HTMX, then the extension row, then the workflow
        /// submit and HT update.
        /// </summary>
        public static void GeneratXSHTByBJD(string sBJDID, string sWHRID, string sWHR)
        {
            string sHTBKZ = string.Empty;
            string sFLID = string.Empty;

            #region "获取合同编码扩展"
            TDatabase tDbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDbERP);
            tSQL.Clear();
            // Takes the first distinct XSHTKZ_HTBJDKZ value from any unit, with no ordering. Only
            // the value "1" changes behaviour, adding the TBBJFK condition below.
            tSQL.Add(" select distinct XSHTKZ_HTBJDKZ from XSHTKZ where 1=1   ");
            DataSet DataSet = tDbERP.OpenDataSet(tSQL);
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                sHTBKZ = DataSet.Tables[0].Rows[0]["XSHTKZ_HTBJDKZ"].ToString().Trim();
            }
            #endregion

            #region "获取合同分类编码--默认取第1个大类"

            tSQL.Clear();
            // Default category: the lowest-id category not marked 'Y' in XSHTFL_TYBZ and with a
            // blank XSHTFL_HTZCGX. It stays empty when none exists and is bound as :pHTFL in the
            // quote query.
            tSQL.Add(" select XSHTFL_XSHTFLID,XSHTFL_XSHTFLMC from XSHTFL where 1=1 and isnull(XSHTFL_TYBZ,' ')<>'Y' and XSHTFL_HTZCGX=' ' order by XSHTFL_XSHTFLID  ");
            DataSet = tDbERP.OpenDataSet(tSQL);
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                sFLID = DataSet.Tables[0].Rows[0]["XSHTFL_XSHTFLID"].ToString().Trim();
            }

            #endregion

            tSQL.Clear();
            // The HTJE subquery sums each quote's line amounts, rounded to 2. Lines flagged BJWS
            // 'Y' are grossed up by the material's WL_ZZSL percent, so 100 at 13 becomes 113,
            // while unflagged lines count as is. The default category joins only if it has no unit
            // list, the department has no unit, or the unit is in the comma list. Wrapping both in
            // commas makes "U1" match ",U1,U2," but not ",U10,". HTMC and ZHTBH are blank
            // constants. NOT EXISTS skips the quote when the latest HT row of any contract number
            // (max HT_JJDID per HT_HTBH, outside 'ZZZY') names it in HT_BJDID, or in HT_BGQBJDID
            // with a step other than null or 'ZZZZ'.
            tSQL.Add("select BJD_BJDID,BJD_KHID,BJD_KHMC,BJD_BJRQ,BJD_BMID,BJD_BZFS,BJD_XMMC,BJD_TXY,isNull(HTJE,0) as ZBZJE,BJD_TBID, XSHTFL_XSHTFLID as HTFL,\r\n                      convert(char(100),' ') as HTMC, BJD_XMID,BM_SYDWID,BJD_FKFS, XLXSBJD_XZQHID,BJD_SHDD,BJD_LXR,BJD_TEL,BJD_YSFS,KH_KPDWID,\r\n                       XSHTFL_HTZCGX as FLBM,convert(char(20),' ') as ZHTBH,KH_HYID,BJD_DOCGRPID,BJD_FJS, \r\n                       XSHTKZ_HTCFKZ,XSHTKZ_HTJEJJBL,XSHTKZ_DLRQJJTS,XSHTKZ_ZXRWDJR,XSHTFLKZ_HTMCSCGZ,XSHTFLKZ_HTMCSCGZHZ,XSHTKZ_HQJSJGBJJG\r\n                        from BJD \r\n                        left join BM on BM_BMID = BJD_BMID   \r\n                        left join KH on KH_KHID = BJD_KHID  \r\n                        left join XSHTKZ on BM_SYDWID = XSHTKZ_SYDWID  \r\n                        left join XSHTFL on XSHTFL_XSHTFLID = case when isnull(XSHTFL_SYDW,' ') = ' ' \r\n                         or isNull(BM_SYDWID,' ')=' ' or ','||rtrim(XSHTFL_SYDW)||',' like '%,'||rtrim(BM_SYDWID)||',%' then :pHTFL else ' ' end \r\n                       left join XSHTFLKZ on XSHTFLKZ_FLID = XSHTFL_XSHTFLID and XSHTFLKZ_SYDWID =BM_SYDWID \r\n                       left join XLXSBJD on XLXSBJD_BJDID = BJD_BJDID   \r\n                       left join (select BJDMX_BJDID, Round(sum(case when BJDMX_BJWS='Y' then BJDMX_ZBJE*(1+WL_ZZSL/100) else BJDMX_ZBJE end),2) as HTJE\r\n                       from BJDMX  \r\n                       left join WL on WL_WLID = BJDMX_WLID  \r\n                       where 1=1 group by BJDMX_BJDID)A on BJDMX_BJDID=BJD_BJDID\r\n\r\n                       where BJD_BJDID=:pBJDID and not exists(select 1 from HT,(select max(HT_JJDID)as maxJJDID from HT  where HT_WPID<>'ZZZY' group by isNull(HT_HTBH,' '))A \r\n                        where maxJJDID=HT_JJDID and ((HT_BGQBJDID=BJD_BJDID and isNull(HT_WPID,'ZZZZ')<>'ZZZZ') or (HT_BJDID=BJD_BJDID) ))   ");
            // Appended after the WHERE clause, so it acts as one more AND condition.
            if (sHTBKZ == "1") tSQL.Add(" and exists(select 1 from TBBJFK where TBBJFK_BJDID=BJD_BJDID) ");

            tSQL.ParamByName("pHTFL").Value = sFLID;
            tSQL.ParamByName("pBJDID").Value = sBJDID;

            DataSet = tDbERP.OpenDataSet(tSQL);
            // Only the first returned row is used.
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                //部分取值给到综合合同表

                sFLID = DataSet.Tables[0].Rows[0]["HTFL"].ToString().Trim();              //合同分类编码
                // ZHTBH is a blank constant in the query, so sZHTBH is empty here and GetNewHTBH
                // takes its generator branch.
                string sSYDWID = DataSet.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim();   //使用单位 BM_SYDWID
                string sZHTBH = DataSet.Tables[0].Rows[0]["ZHTBH"].ToString().Trim();        //增合同编号 ZHTBH
                string sXSY = DataSet.Tables[0].Rows[0]["BJD_TXY"].ToString().Trim();        //BJD_TXY
                string sKHID = DataSet.Tables[0].Rows[0]["BJD_KHID"].ToString().Trim();      //KH_KHID
                string sTBR = DataSet.Tables[0].Rows[0]["BJD_TBID"].ToString().Trim();       //BJD_TBID
                string sHTMC = DataSet.Tables[0].Rows[0]["HTMC"].ToString().Trim();          //合同名称
                string sXSBMID = DataSet.Tables[0].Rows[0]["BJD_BMID"].ToString().Trim();    //BJD_BMID
                string sHTFLBM = DataSet.Tables[0].Rows[0]["FLBM"].ToString().Trim();        //合同分类的部门
                string sHYID = DataSet.Tables[0].Rows[0]["KH_HYID"].ToString().Trim();       //KH_HYID 行业ID
                string sXMMC = DataSet.Tables[0].Rows[0]["BJD_XMMC"].ToString().Trim();      //BJD_XMMC
                string sBZFS = DataSet.Tables[0].Rows[0]["BJD_BZFS"].ToString().Trim();      //BJD_BZFS
                string sFKFS = DataSet.Tables[0].Rows[0]["BJD_FKFS"].ToString().Trim();      //BJD_FKFS
                string sKPDW = DataSet.Tables[0].Rows[0]["KH_KPDWID"].ToString().Trim();     //开票单位
                string sXZQHID = DataSet.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim();      //地区为市编码
                string sSHDD = DataSet.Tables[0].Rows[0]["BJD_SHDD"].ToString().Trim();      //BJD_SHDD
                string sLXR = DataSet.Tables[0].Rows[0]["BJD_LXR"].ToString().Trim();      //BJD_LXR
                string sLXDH = DataSet.Tables[0].Rows[0]["BJD_TEL"].ToString().Trim();      //BJD_TEL
                string sYSFS = DataSet.Tables[0].Rows[0]["BJD_YSFS"].ToString().Trim();      //BJD_YSFS

                // ZBZJE is the tax-adjusted total from the HTJE subquery, with 0 when the quote
                // has no lines.
                double dbHTJE = CMISproConvert.StrToFloat(DataSet.Tables[0].Rows[0]["ZBZJE"].ToString().Trim());         //ZBZJE
                double dbFJS = CMISproConvert.StrToFloat(DataSet.Tables[0].Rows[0]["BJD_FJS"].ToString().Trim());         //BJD_FJS
                double dbDLGRPID = CMISproConvert.StrToFloat(DataSet.Tables[0].Rows[0]["BJD_DOCGRPID"].ToString().Trim());//BJD_DOCGRPID

                //其他赋值
                string zxbmid = StaffDirectory.GetRYByGH(sWHRID).RZBM;//取人员所在部门编码
                // The id is taken before the number. The same id links the HT row, its HTMX lines,
                // the extension row and the final workflow update.
                string sJJDID = GetID();
                string sNewHTBH = GetNewHTBH(sFLID, sSYDWID, sZHTBH, sXSY, sKHID);

                string sKHYH = string.Empty;
                string sYHZH = string.Empty;
                string sKHKHYH = string.Empty;
                string sKHYHZH = string.Empty;

                //获取开户银行、账户
                GetYHXX(sSYDWID, ref sKHYH, ref sYHZH);
                // Bank name and account for the using unit and for the customer come back through
                // ref parameters. They stay empty if the helpers leave them unset.
                GetKHYHXX(sKHID, ref sKHKHYH, ref sKHYHZH);

                //插入综合合同表开始
                TWorkflow Workflow;
                TWFActionParam WFActionParam = default(TWFActionParam);
                // Receives the text of the steps that follow the workflow's start step, parsed
                // further below.
                TStrings sl = new TStrings();
                CMISproSession tMSession = CMISproSessionManager.GetCurrentSession();

                tSQL.Clear();
                // Besides the bound parameters, the insert writes fixed values: HT_HTYF 0; HT_GD,
                // HT_XKXH, HT_BZHT, HT_HTBG, HT_XBGXY, HT_JXZX, HT_ZBHT and HT_DFXHT 'N';
                // HT_HTBDLX '1'. HT_GDRQ, HT_HTBZ, HT_KHHTBH and HT_DABH are NULL. Parameter names
                // mix HT_ and p prefixes, and each ParamByName call must match the placeholder
                // text exactly.
                tSQL.Add(" insert into HT  \r\n                           (HT_JJDID, HT_XSHTFLID, HT_HTBH, HT_TBID,HT_SYDWID, \r\n                             HT_KHIDE, HT_MC, HT_HTJE, HT_HTYF, HT_XSBMID, \r\n                            HT_DLRQ, HT_GDRQ, HT_HTBZ, HT_FJS, HT_WHR,\r\n                            HT_KHYH,HT_YHZH,HT_KHKHYH,HT_KHYHZH,HT_JGBID,\r\n                            HT_WHSJ, HT_KHHTBH, HT_DABH, HT_DLBMID, HT_WFID, HT_WPID,\r\n                            HT_WFINST, HT_WFHANDLER, HT_WFAWAITER,HT_ACTNAME,\r\n                            HT_XSZRR, HT_GD, HT_DOCGRPID, HT_WHRID, HT_DLRGH,\r\n                            HT_DLR, HT_DLRID, HT_HTFLBM, HT_HYID, HT_XMMC,HT_WGRQ,\r\n                            HT_XKXH, HT_BZHT, HT_SCDL,HT_BJDID,HT_HTBG,HT_XBGXY,HT_JXZX,HT_KPDWID, \r\n                            HT_ZXR,HT_ZXRGH,HT_ZXRID,HT_ZXBMID,\r\n                            HT_FKFS, HT_XZQHID, HT_HTBDLX, HT_DJRQ,HT_XSZRRGH,HT_XSZRRID,HT_BZFS,\r\n                            HT_SHDD,HT_LXR,HT_LXDH,HT_YSFS,HT_KGRQ,HT_ZBHT,HT_ZHTBH,HT_DFXHT) \r\n                           values(:HT_JJDID,:HT_XSHTFLID,:HT_HTBH,:HT_TBID,:pSYDWID,\r\n                                  :HT_KHIDE,:HT_MC,:HT_HTJE,0,:HT_XSBMID,\r\n                                   :HT_DLRQ,NULL,NULL,:HT_FJS,:HT_WHR,\r\n                                   :HT_KHYH,:HT_YHZH,:HT_KHKHYH,:HT_KHYHZH,:HT_JGBID,\r\n                                   :HT_WHSJ,NULL,NULL,:HT_DLBMID,:HT_WFID,:HT_WPID,\r\n                                   :HT_WFINST,:HT_WFHANDLER,:HT_WFAWAITER,:HT_ACTNAME, \r\n                                    :HT_XSZRR,'N',:HT_DOCGRPID,:HT_WHRID,:HT_DLRGH,\r\n                                    :HT_DLR,:HT_DLRID,:HT_HTFLBM,:HT_HYID,:HT_XMMC,:HT_WGRQ,\r\n                                    'N','N',:pSCDL,:HT_BJDID,'N','N','N',:pKPDWID,\r\n                                    :HT_ZXR,:HT_ZXRGH,:HT_ZXRID,:HT_ZXBMID,\r\n                                    :pFKFS, :pXZQHID,'1',:HT_DJRQ,:HT_XSZRRGH,:HT_XSZRRID,:HT_BZFS,\r\n                                    :HT_SHDD, :HT_LXR, :HT_LXDH, :HT_YSFS, :HT_KGRQ,'N',:HT_ZHTBH,'N' )  ");
                tSQL.ParamByName("HT_JJDID").Value = sJJDID;
                tSQL.ParamByName("HT_XSHTFLID").Value = sFLID;
                tSQL.ParamByName("HT_HTBH").Value = sNewHTBH;
                tSQL.ParamByName("HT_TBID").Value = sTBR;
                tSQL.ParamByName("pSYDWID").Value = sSYDWID;
                tSQL.ParamByName("HT_KHIDE").Value = sKHID;
                tSQL.ParamByName("HT_MC").Value = sHTMC;
                tSQL.ParamByName("HT_HTJE").Value = dbHTJE;
                tSQL.ParamByName("HT_XSBMID").Value = sXSBMID;
                tSQL.ParamByName("HT_DLRQ").Value = System.DateTime.Now.Date; //代理日期信息

                tSQL.ParamByName("HT_FJS").Value = dbFJS;
                tSQL.ParamByName("HT_WHR").Value = sWHR;
                tSQL.ParamByName("HT_KHYH").Value = sKHYH;
                tSQL.ParamByName("HT_YHZH").Value = sYHZH;
                tSQL.ParamByName("HT_KHKHYH").Value = sKHKHYH;
                tSQL.ParamByName("HT_KHYHZH").Value = sKHYHZH;
                tSQL.ParamByName("HT_JGBID").Value = "";
                tSQL.ParamByName("HT_WHSJ").Value = System.DateTime.Now;
                tSQL.ParamByName("HT_DLBMID").Value = sXSBMID;  //HT_DLBMID是必填的字段（业务部门）

                #region "工作流参数信息"
                Workflow = new TWorkflow(tMSession, null);
                Workflow.UMID = 100938041;//编辑XSHTBD_BILL时获取到的UMID
                Workflow.CurUserID = sWHRID;
                // Creates the workflow instance before the insert runs, so the HT row is stored
                // already tied to that instance at its start step, with the Start action name.
                Workflow.WFNewInst(Workflow.GetWFID("XSHTDJ"), sWHRID);
                tSQL.ParamByName("HT_WFID").Value = Workflow.WFID;
                tSQL.ParamByName("HT_WPID").Value = Workflow.WPID;
                tSQL.ParamByName("HT_WFINST").Value = Workflow.WFInst;
                tSQL.ParamByName("HT_WFHANDLER").Value = Workflow.Handler;
                tSQL.ParamByName("HT_WFAWAITER").Value = Workflow.Awaiter;
                tSQL.ParamByName("HT_ACTNAME").Value = Workflow.GetWFActionName(TWFAction.Start);
                #endregion

                tSQL.ParamByName("HT_XSZRR").Value = sXSY;
                tSQL.ParamByName("HT_DOCGRPID").Value = dbDLGRPID;
                tSQL.ParamByName("HT_WHRID").Value = sWHRID;
                tSQL.ParamByName("HT_DLRGH").Value = sWHRID;
                tSQL.ParamByName("HT_DLR").Value = sWHR;
                tSQL.ParamByName("HT_DLRID").Value = StaffDirectory.GetRYByGH(sWHRID).RYID;
                tSQL.ParamByName("HT_HTFLBM").Value = sHTFLBM;
                tSQL.ParamByName("HT_HYID").Value = sHYID;
                tSQL.ParamByName("HT_XMMC").Value = sXMMC;
                // Planned completion is one month after today's date.
                tSQL.ParamByName("HT_WGRQ").Value = System.DateTime.Now.Date.AddMonths(1);

                // Evaluated before the insert executes, so the new row is not yet in HT and does
                // not count against the customer.
                if (IsFirstDeal(sKHID)) tSQL.ParamByName("pSCDL").Value = "Y";
                else tSQL.ParamByName("pSCDL").Value = "N";

                tSQL.ParamByName("HT_BJDID").Value = sBJDID; //来源投标保结单
                tSQL.ParamByName("pKPDWID").Value = sKPDW;
                tSQL.ParamByName("HT_ZXR").Value = sWHR;
                tSQL.ParamByName("HT_ZXRGH").Value = sWHRID;
                tSQL.ParamByName("HT_ZXRID").Value = StaffDirectory.GetRYByGH(sWHRID).RYID;
                tSQL.ParamByName("HT_ZXBMID").Value = zxbmid;
                tSQL.ParamByName("pFKFS").Value = sFKFS;
                tSQL.ParamByName("pXZQHID").Value = sXZQHID;
                // ToShortDateString passes the registration and start dates as text in the current
                // culture's short date format.
                tSQL.ParamByName("HT_DJRQ").Value = System.DateTime.Now.Date.ToShortDateString(); //合同登记日期
                // The responsible person's staff number and id are looked up by name using the
                // quote's BJD_TXY value.
                tSQL.ParamByName("HT_XSZRRGH").Value = StaffDirectory.GetRYByRYMC(sXSY).GH; //销售主任部负责人工号
                tSQL.ParamByName("HT_XSZRRID").Value = StaffDirectory.GetRYByRYMC(sXSY).RYID;   //销售主任部负责人ID
                tSQL.ParamByName("HT_BZFS").Value = sBZFS;    //报装方式
                tSQL.ParamByName("HT_SHDD").Value = sSHDD;
                tSQL.ParamByName("HT_LXR").Value = sLXR;
                tSQL.ParamByName("HT_LXDH").Value = sLXDH;
                tSQL.ParamByName("HT_YSFS").Value = sYSFS;
                tSQL.ParamByName("HT_KGRQ").Value = System.DateTime.Now.Date.ToShortDateString(); //开工日期
                tSQL.ParamByName("HT_ZHTBH").Value = sZHTBH;
                tDbERP.ExecSQL(tSQL);

                #region "带出产品明细 保存到合同明细 签订价取投标保结单"
                tSQL.Clear();
                // Copies each quote line into HTMX, numbered from 1 in display order
                // (BJDMX_XLXSBJXSSX, then BJDMX_BJDXH). WL is inner-joined, so lines without a
                // material row are left out. BJWS 'Y' means the stored price excludes tax. For a
                // price of 100 at 13%, a flagged line gives HSJG 113 and WSJG 100, while an
                // unflagged line gives HSJG 100 and WSJG about 88.50. Only the amounts WSJE and
                // KHJE are rounded to 2.
                tSQL.Add(" insert into HTMX\r\n                           (HTMX_JJDID, HTMX_XH, HTMX_WLID, HTMX_JLDW, HTMX_KHWLID,HTMX_YZ,\r\n                           HTMX_HSXS, HTMX_XQSL, HTMX_ZZSL,HTMX_CB, HTMX_LRR, HTMX_KHJQZFS,\r\n                            HTMX_BJDID, HTMX_BJDXH, HTMX_DZSC,HTMX_JSBZ, HTMX_JGBID,HTMX_JGBJG,\r\n                           HTMX_HSJG, HTMX_HSJE, HTMX_WSJG, HTMX_WSJE, HTMX_KHJG, HTMX_KHJE,\r\n                            HTMX_HTYS, HTMX_BZ, HTMX_WHR, HTMX_WHRID, HTMX_WHSJ)\r\n                            select :pJJDID, ROW_NUMBER() over(order by BJDMX_XLXSBJXSSX,BJDMX_BJDXH), BJDMX_WLID, BJDMX_JLDW, BJDMX_KHWLID,XLXSBJDMX_YZ,\r\n                           BJDMX_HSXS, BJDMX_ZBSL, WL_ZZSL,BJDMX_CB, :HTMX_LRR, :HTMX_KHJQZFS, \r\n                           BJDMX_BJDID, BJDMX_BJDXH, BJDMX_DZSC,XLBZ_XLBZLXMC, :HTMX_JGBID,BJDMX_JGBJG,\r\n                           case when BJDMX_BJWS='Y' then BJDMX_JG*(1+WL_ZZSL/100) else BJDMX_JG end as HSJG, \r\n                           case when BJDMX_BJWS='Y' then BJDMX_ZBJE*(1+WL_ZZSL/100) else BJDMX_ZBJE end as HSJE,\r\n                           case when BJDMX_BJWS='Y' then BJDMX_JG else BJDMX_JG/(1+WL_ZZSL/100) end as WSJG, \r\n                           case when BJDMX_BJWS='Y' then BJDMX_ZBJE else round(BJDMX_ZBJE/(1+WL_ZZSL/100),2) end as WSJE, \r\n                           BJDMX_KHJG, round(BJDMX_ZBSL*BJDMX_KHJG,2),XLYSB_XLYSMC,BJDMX_BZ,:XSHTBD_WHR, :XSHTBD_WHRID, :XSHTBD_WHSJ  \r\n                           from BJDMX\r\n                           left join XLXSBJDMX on BJDMX_BJDID=XLXSBJDMX_BJDID and BJDMX_BJDXH=XLXSBJDMX_XH\r\n                           left join XLYSB on XLYSB_XLYSID=XLXSBJDMX_XLYSID \r\n                           left join XLBZ on XLXSBJDMX_XLBZID=XLBZ_XLBZID,WL\r\n                           where BJDMX_BJDID=:pBJDID and BJDMX_WLID=WL_WLID and NE(BJDMX_ZBSL,0) ");
                tSQL.ParamByName("pJJDID").Value = sJJDID;
                tSQL.ParamByName("pBJDID").Value = sBJDID;
                tSQL.ParamByName("HTMX_JGBID").Value = "";
                tSQL.ParamByName("HTMX_KHJQZFS").Value = "5";
                tSQL.ParamByName("HTMX_LRR").Value = sWHR;
                tSQL.ParamByName("XSHTBD_WHR").Value = sWHR;
                tSQL.ParamByName("XSHTBD_WHRID").Value = sWHRID;
                tSQL.ParamByName("XSHTBD_WHSJ").Value = System.DateTime.Now;
                tDbERP.ExecSQL(tSQL);
                #endregion

                #region "合同登记扩展信息保存"
                string sHTDJIDName = string.Empty;
                string sELECTIDName = string.Empty;
                string sHTDJIDName2 = string.Empty;
                string sELECTIDName2 = string.Empty;

                tSQL.Clear();
                // Pairs contract extension fields with quote extension fields that share a name
                // and data type. DYZD holds each side's column suffix.
                tSQL.Add(" select XSHTDJKZXXSZ_DYZD as HTDJDYZD,XLXSBJKZXXSZ_DYZD as BJDDYZD from XSHTDJKZXXSZ,XLXSBJKZXXSZ where XLXSBJKZXXSZ_MC=XSHTDJKZXXSZ_MC and XSHTDJKZXXSZ_SJLX = XLXSBJKZXXSZ_SJLX  ");
                DataSet = tDbERP.OpenDataSet(tSQL);
                for (int iRowIndex = 0; iRowIndex < DataSet.Tables[0].Rows.Count; iRowIndex++)
                {
                    // Both column lists grow in the same order, so column i of the insert takes
                    // column i of the select.
                    sHTDJIDName = "XSHTDJKZXX_" + DataSet.Tables[0].Rows[iRowIndex]["HTDJDYZD"].ToString().Trim();
                    sELECTIDName = "XLXSBJKZXX_" + DataSet.Tables[0].Rows[iRowIndex]["BJDDYZD"].ToString().Trim();
                    if (string.IsNullOrEmpty(sHTDJIDName2))
                        sHTDJIDName2 = sHTDJIDName;
                    else
                        sHTDJIDName2 = sHTDJIDName2 + "," + sHTDJIDName;

                    if (string.IsNullOrEmpty(sELECTIDName2))
                        sELECTIDName2 = sELECTIDName;
                    else
                        sELECTIDName2 = sELECTIDName2 + "," + sELECTIDName;
                }

                // Without any matching field pair, no extension row is written.
                if (!string.IsNullOrEmpty(sHTDJIDName2))
                {
                    tSQL.Clear();
                    // Column names are joined into the SQL text because identifiers cannot be
                    // bound as parameters. Values still go through parameters.
                    tSQL.Add("insert into XSHTDJKZXX(XSHTDJKZXX_JJDID,XSHTDJKZXX_WHR,XSHTDJKZXX_WHRID,XSHTDJKZXX_WHSJ, " + sHTDJIDName2);
                    tSQL.Add(" ) select :pJJDID,:pWHR,:pWHRID,:pWHSJ, " + sELECTIDName2);
                    // Inserts one row per XLXSBJKZXX row of the quote, or none if the quote has
                    // none.
                    tSQL.Add(" from XLXSBJKZXX  where XLXSBJKZXX_BJDID=:pBJDID ");
                    tSQL.ParamByName("pJJDID").Value = sJJDID;
                    tSQL.ParamByName("pBJDID").Value = sBJDID;  //BJDBD_BJDID  XLXSBJKZXX_BJDID
                    tSQL.ParamByName("pWHR").Value = sWHR;
                    tSQL.ParamByName("pWHRID").Value = sWHRID;
                    tSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    tDbERP.ExecSQL(tSQL);
                }
                #endregion

                // 1 means proceed to submit. 2 means reading the next step failed, 3 means the
                // next awaiter was blank or over 250 characters, and 4 means the next step is
                // ZZZZ. Only 1 submits; the others leave the contract at its start step without
                // raising an error.
                int iStartState = 1;

                string sWFID = Workflow.WFID;
                double dbWFInst = Workflow.WFInst;
                string sAwaiter = Workflow.Awaiter;
                string sNextAwaiter = "";
                string sUserID = sWHRID;
                Workflow.Enabled = true;
                Workflow.CurUserID = sUserID;
                // Reloads the instance just created so the submit below acts on it as user sWHRID.
                Workflow.WFInfo(sWFID, dbWFInst, sUserID);

                WFActionParam.sOpinion = "";
                WFActionParam.sNextWFID = sWFID;
                string sNextWPID = "";
                // The next-step text is loaded into TStrings, and the name of its second entry is
                // taken as the next step id.
                sl.Text = Workflow.WFGetNextWFP(sWFID, Workflow.WFGetStartWPID(sWFID));

                try
                {
                    // With one entry or none, sNextWPID stays empty. Any exception while reading
                    // the entry is swallowed and recorded as state 2.
                    if (sl.Count > 1)
                    {
                        sNextWPID = sl.Names(1).Trim();
                    }
                }
                catch
                {
                    iStartState = 2;
                }

                if (iStartState == 1)
                {
                    WFActionParam.sNextWPID = sNextWPID;
                    WFActionParam.sNextNotifier = "";
                    if (!sNextWPID.Trim().Equals("ZZZZ"))
                    {
                        sNextAwaiter = Workflow.WFGetNextAwaiter(sWFID, sNextWPID);
                        // The 250-character limit applies to the trimmed awaiter list before
                        // commas are added.
                        if (sNextAwaiter.Trim().Equals("") || sNextAwaiter.Trim().Length > 250)
                        {
                            iStartState = 3;
                        }
                    }
                    else
                    {
                        iStartState = 4;
                    }

                    if (iStartState == 1)
                    {
                        // Wrapped in commas, for example "A01" becomes ",A01,".
                        WFActionParam.sNextAwaiter = "," + sNextAwaiter + ",";
                        // The flow state is "9" when the next step is a stop step and "0"
                        // otherwise. The step state below follows the same codes, depending on
                        // whether the current user's work is done.
                        if (!Workflow.WFIsStopWPID(sWFID, sNextWPID))
                            WFActionParam.sWFState = "0";
                        else
                            WFActionParam.sWFState = "9";

                        if (Workflow.WFWorkIsDone(sWFID, dbWFInst, sUserID))
                        {
                            WFActionParam.sWPState = "9"; 
                        }
                        else
                        {
                            WFActionParam.sWPState = "0"; 
                        }

                        // After the submit, the HT row is updated with the workflow's new step,
                        // awaiter, handler and instance plus the Send action name. This goes
                        // through the workflow's own database object, not tDbERP.
                        Workflow.WFSubmit(sWFID, dbWFInst, sUserID, WFActionParam);

                        SqlBuilder tSQLWF = new SqlBuilder(Workflow.dbe);
                        tSQLWF.Clear();
                        tSQLWF.Add("update HT set HT_WPID=:pWPID, HT_WFAWAITER=:pWFAWAITER, HT_WFHANDLER=:pWFHANDLER ,HT_WFINST=:pWFINST,HT_WFID=:pWFID,HT_ACTNAME=:pACTNAME where HT_JJDID=:pJJDID  ");
                        tSQLWF.ParamByName("pWPID").Value = Workflow.WPID;
                        tSQLWF.ParamByName("pWFAWAITER").Value = Workflow.Awaiter;
                        tSQLWF.ParamByName("pWFHANDLER").Value = Workflow.Handler;
                        tSQLWF.ParamByName("pWFINST").Value = Workflow.WFInst;
                        tSQLWF.ParamByName("pWFID").Value = Workflow.WFID;
                        tSQLWF.ParamByName("pACTNAME").Value = Workflow.GetWFActionName(TWFAction.Send);
                        tSQLWF.ParamByName("pJJDID").Value = sJJDID;
                        Workflow.dbe.ExecSQL(tSQLWF);
                    }
                }

            }

        }
        /// <summary>
        /// Reports whether contract number sHTBH is already in use. An empty number returns false
        /// without querying. Any HTGD row with the number counts, as does any HT row not marked
        /// HT_HTBG 'Y'. A non-empty sJJDID excludes that contract's own HT row.
        /// </summary>
        public static bool ExistsHTBH(string sHTBH, string sJJDID)
        {
            if (string.IsNullOrEmpty(sHTBH))
                return false;

            TDatabase tDbERP = null;
            SqlBuilder tSQL = null;
            try
            {
                tDbERP = TContextDatabases.GetDatabase("DBERP");
                tSQL = new SqlBuilder(tDbERP);
                tSQL.Clear();
                tSQL.Add("SELECT 1 FROM HTGD WHERE HTGD_HTBH = :pHTBH ");
                tSQL.Add("UNION ALL ");
                tSQL.Add("SELECT 1 FROM HT WHERE HT_HTBH = :pHTBH AND ISNULL(HT_HTBG, 'N') <> 'Y' ");
                if (!string.IsNullOrEmpty(sJJDID))
                {
                    // Appended after the second SELECT, so it narrows only the HT half of the
                    // union. HTGD matches still count.
                    tSQL.Add(" AND HT_JJDID <> :pJJDID ");
                    tSQL.ParamByName("pJJDID").Value = sJJDID;
                }
                tSQL.ParamByName("pHTBH").Value = sHTBH;
                System.Data.DataSet DataSet = tDbERP.OpenDataSet(tSQL);
                return (DataSet.Tables[0].Rows.Count > 0);
            }
            finally
            {
            }
        }
    }
}

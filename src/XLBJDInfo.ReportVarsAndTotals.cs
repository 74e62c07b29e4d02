/*
 * Static helpers and two page methods for a cable quotation page cover several jobs: resolving
 * report variables, ranking a value within a comma-separated list, loading and saving signature
 * images, looking up names in the DBERP database, rounding, and recalculating a quotation header
 * from its detail lines. The four-argument ReportOnUnknownVariable publishes default report values
 * into TLogicContext and then delegates to the overload that answers a variable by name; that
 * overload uses GetBMMC and GetKJDW for the names it resolves. UpdateXLXSBJD runs on the page
 * instance. It sums the XLXSBJDMX lines of the quotation whose ID is in txtBJDID, derives ratios
 * by the ComponentCategoryInfo settings, fills the page's numeric controls and writes the results
 * to the XLXSBJD header through the caller's SqlBuilder. OpenFZDRXInfo hands page and category
 * values to the copy-import dialog.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_COMPRESS;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region 可视化设计器生成的代码
        #endregion

        /// <summary>
        /// Publishes fixed default report values into the logic context before resolving Name, so
        /// later expressions that read BBYear, BBDWID, BBID, START, END, BBMonth, BBQH or SYBBQJ
        /// see defined values: zeros, empty IDs and the default DateTime.
        /// </summary>
        public static void ReportOnUnknownVariable(string Name, ref string ValueType, ref string Value, TDatabase db)
        {
            //1)公共变量

            //字符串
            int sBBYear = 0;  //报表年度
            string sBBID = "";  //报表ID
            string sBBDWID = "";  //报表单位ID
            // The context keys are not always the local names; the dates are stored under START
            // and END, and every value is stored as a string.
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("BBYear", sBBYear.ToString());
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("BBDWID", sBBDWID);
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("BBID", sBBID);
            
            //日期时间型
            System.DateTime BBEND = new System.DateTime();
            // A default DateTime converts to its own string form, using the current culture of
            // ToString, and not to an empty string.
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("END", BBEND.ToString());

            System.DateTime BBSTART= new System.DateTime();
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("START", BBSTART.ToString());

            //数值型
            int BBMonth = 0;
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("BBMonth", BBMonth.ToString());
            int BBQH = 0;  //报表期号  
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("BBQH", BBQH.ToString());

            //布尔型
            bool bSYBBQJ = false;  //报表是否属于区间类型
            // The boolean is stored as "Y" or "N", not as True or False, so readers of SYBBQJ must
            // compare against those letters.
            BraraRia.N_MISPRO.TLogicContext.Current.SetContextVar("SYBBQJ", (bSYBBQJ == true) ? "Y" : "N");

            // Delegates with an empty SQL text; ValueType and Value are passed on by reference, so
            // whatever the overload sets reaches this method's caller.
            ReportOnUnknownVariable("", Name, ref ValueType, ref Value);
        }

        /// <summary>
        /// Answers one variable by name, case-insensitively, and sets ValueType to "S" with a
        /// string Value for USERID, DEPTNAME, KJDWMC, START and END. Any other name leaves both ref
        /// parameters exactly as the caller passed them.
        /// </summary>
        public static void ReportOnUnknownVariable(string sSQL, string Name, ref string ValueType, ref string Value)
        {
            // The session supplies the login user ID for USERID and DEPTNAME.
            CMISproSession MIS = CMISproSessionManager.GetCurrentSession();
            //1)公共变量

            //字符串
            string sBBID = "";  //报表ID
            string sBBDWID = "";  //报表单位ID

            //日期时间型
            System.DateTime BBEND = new System.DateTime();
            // Both dates stay at the DateTime default, so START and END format as 0001-01-01 with
            // the yyyy-MM-dd pattern below.
            System.DateTime BBSTART = new System.DateTime();

            // ToUpper makes the match case-insensitive, so "userid" and "UserId" both resolve; the
            // names are distinct, so at most one branch runs.
            if (Name.ToUpper() == "USERID")//{系统登录号}
            {
                ValueType = "S";
                Value = MIS.UserId;
            }
            if (Name.ToUpper() == "DEPTNAME")//{部门名称}
            {
                ValueType = "S";              
                // Looks up the session user in the user cache; a missing user yields an empty
                // department name instead of an exception.
                TableCache.User u = TableCache.UserUtils.GetUser(MIS.UserId);
                if (u != null)
                {
                    // The department ID is trimmed before the lookup because GetBMMC compares it
                    // with BM_BMID exactly.
                    string BMID = u.RzBmId.Trim();
                    Value = GetBMMC(BMID);
                }
                else
                {
                    Value = "";
                }
            }
            if (Name.ToUpper() == "KJDWMC")//{会计单位名称}
            {
                ValueType = "S";
                // The unit name comes from GetKJDW, which returns an empty string when no BBDW row
                // matches the ID.
                Value = GetKJDW(sBBDWID);
            }
            if (Name.ToUpper() == "START")//{报表开始日期}
            {
                ValueType = "S";
                Value = BBSTART.ToString("yyyy-MM-dd");
            }
            if (Name.ToUpper() == "END")//{报表截止日期}
            {
                ValueType = "S";
                Value = BBEND.ToString("yyyy-MM-dd");
            }
        }

        //排序功能
        public static string Sort(string sValue)
        {
            // Ranks the first comma-separated value among the distinct later values in ascending
            // order and returns the 1-based position as a string. Example: "5,3,5,9" gives the
            // list 3,5,9; 5 is at index 1, so the result is "2". The first value itself is never
            // added to the list.
            System.Collections.Generic.List<double> oList = new System.Collections.Generic.List<double>();

            double dTemp = 0;

            // RemoveEmptyEntries drops blanks such as "5,,3". An empty input leaves the list
            // empty, so IndexOf gives -1 and the result is "0".
            string[] arrValue = sValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arrValue.Length; i++)
            {
                double d = 0;

                if (i == 0)
                {
                    // A first value that does not parse leaves dTemp at 0 from TryParse, so the
                    // method returns "0" at once.
                    if (!double.TryParse(arrValue[i], out dTemp))
                        return dTemp.ToString();
                }
                else
                {
                    // Later values that do not parse are skipped, and Contains uses exact double
                    // equality, so 5 and 5.0 count as one entry.
                    if (double.TryParse(arrValue[i], out d) && !oList.Contains(d))
                        oList.Add(d);
                }
            }

            oList.Sort();

            // A first value missing from the list gives IndexOf -1, so the expression yields "0"
            // as well.
            return Convert.ToString(oList.IndexOf(dTemp) + 1);
        }

        //倒排序
        public static string InvertedSort(string sValue)
        {
            // Same parsing as Sort but ranks in descending order, so the largest value is rank 1.
            System.Collections.Generic.List<double> oList = new System.Collections.Generic.List<double>();

            double dTemp = 0;

            string[] arrValue = sValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arrValue.Length; i++)
            {
                double d = 0;

                if (i == 0)
                {
                    if (!double.TryParse(arrValue[i], out dTemp))
                        return dTemp.ToString();
                }
                else
                {
                    if (double.TryParse(arrValue[i], out d) && !oList.Contains(d))
                        oList.Add(d);
                }
            }

            oList.Sort();

            // Descending rank is Count minus the ascending index. Example: "5,3,5,9" gives the
            // list 3,5,9 with 5 at index 1, so 3 - 1 = "2"; "9,3,5,9" gives 3 - 2 = "1"; a value
            // not in the list gives "0".
            if (oList.IndexOf(dTemp) != -1)
                return Convert.ToString(oList.Count - oList.IndexOf(dTemp));
            else
                return "0";
        }

        /// <summary>
        /// 获取用户签名
        /// </summary>
        /// <param name="sUserID">用户工号</param>
        /// <returns></returns>
        public static byte[] GetUserQM(string sUserID)
        {
            // The empty array is the result whenever no row exists or any step throws, so callers
            // never receive null.
            byte[] userQM = new byte[0];

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            try
            {
                SqlBuilder SQL = new SqlBuilder(dberp);
                // The user number is passed as a bound parameter rather than concatenated into the
                // SQL text.
                SQL.Add("  select YHQMTP_QMTP from YHQMTP where YHQMTP_GH=:pGH ");
                SQL.ParamByName("pGH").Value = sUserID;
                DataSet ds = dberp.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first matching row is used. A DBNull image fails the byte[] cast,
                    // which the catch below turns into the empty array.
                    userQM = (byte[])ds.Tables[0].Rows[0]["YHQMTP_QMTP"];
                }
            }
            catch
            {
                //获取用户签名异常，不做处理，最终返回一个空数组
            }
            return userQM;
        }

        /// <summary>
        /// 处理用户签名的图片地址
        /// </summary>
        /// <param name="pPhoto"></param>
        public static string GetPhoto(System.IO.MemoryStream pPhoto)
        {
            //本函数处理的逻辑是先根据登录用户ID生成临时的文件名称，再根据文件名称保存对应的图片。其中文件名称的命名规则为：TempOA年月日随机数-用户ID.bmp

            Random random = new Random();
            // Writes the given memory stream to a new, uniquely named .bmp file under ~/UploadFile
            // and returns the physical path. The path is returned even when writing fails, because
            // errors are swallowed.
            int iRnd;
            String FileName = "";
            String tempPath = "";
            String FilePath = "";

            CMISproSession MIS = CMISproApp.GetSession();
            string UserID = MIS.UserId;
            if (String.IsNullOrEmpty(UserID))
            {
                // Without a session user ID, "XXXX" is used in the file name so the name pattern
                // stays intact.
                UserID = "XXXX";
            }
            // Generates names until one does not exist yet. The random number, together with the
            // date from ConvertDate, keeps concurrent calls for the same user apart.
            do
            {
                iRnd = random.Next();
                FileName = "TempOA" + BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertDate(DateTime.Now) + Convert.ToString(iRnd) + "-" + UserID + ".bmp";
                tempPath = System.Web.Hosting.HostingEnvironment.MapPath("~/UploadFile");
                FilePath = tempPath + "\\" + FileName;
            } while (System.IO.File.Exists(FilePath));
            // FileMode.Append creates the file when it is missing; since the loop above chose a
            // nonexistent path, this always starts a new file.
            System.IO.FileStream fs = new System.IO.FileStream(FilePath, System.IO.FileMode.Append, System.IO.FileAccess.Write);
            System.IO.MemoryStream stream = null;
            try
            {
                stream = pPhoto;
                // Copies the stream through one buffer sized to its full length and writes that
                // many bytes to the file.
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                stream.Flush();
                fs.Write(bytes, 0, (int)stream.Length);
                fs.Flush();
            }
            catch
            {
            }
            finally
            {
                // The caller's stream is closed here, so the caller cannot reuse pPhoto after this
                // call; the file stream is always closed too.
                if (stream != null)
                {
                    stream.Close();
                }
                fs.Close();
            }
            return FilePath;
        }

        //功能：返回部门名称
        public static string GetBMMC(string sBMID)
        {
            // Returns the trimmed department name for the ID, or an empty string when no BM row
            // matches.
            BraraRia.N_MISPRO.Data.TDatabase dberp = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(dberp);
            SQL.Add("select BM_MC from BM where BM_BMID=:pBMID ");
            SQL.ParamByName("pBMID").Value = sBMID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["BM_MC"].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Collects every AMID whose AMNAME matches and whose type is 'D' and platform is 'N'. It
        /// returns an empty list when none match, never null.
        /// </summary>
        public static System.Collections.Generic.List<int> GetAMIDByAMNAME(string sAMNAME)
        {
            System.Collections.Generic.List<int> Lst = new System.Collections.Generic.List<int>();
            BraraRia.N_MISPRO.Data.TDatabase dberp = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(dberp);
            SQL.Add("select AMID from ACTIVEMODULE");
            SQL.Add(" where AMNAME = :pAMNAME");
            SQL.Add("   and AMTYPE = 'D'");
            SQL.Add("   and AMPLATFORM = 'N'");
            SQL.ParamByName("pAMNAME").Value = sAMNAME;
            DataSet ds = dberp.OpenDataSet(SQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++ )
            {
                // AMID is read as text, trimmed and converted with StrToInt, in row order as
                // returned by the query.
                Lst.Add(BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["AMID"].ToString().Trim()));
            }

            return Lst;
        }

        //功能：返回会计单位名称
        public static string GetKJDW(string sDWID)
        {
            // Resolves a report unit ID to the full name of its accounting unit.
            BraraRia.N_MISPRO.Data.TDatabase dberp = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(dberp);
            SQL.Clear();
            // The left join keeps a BBDW row even without a KJDW match; isnull then supplies a
            // single space, which the Trim below turns into an empty string.
            SQL.Add(" select BBDW_KJDWID, isnull(KJDW_QC,' ') as KJDW_QC from BBDW");
            SQL.Add("   left join KJDW on KJDW_KJDWID=BBDW_KJDWID");
            SQL.Add("  where BBDW_DWID=:pDWID");
            SQL.ParamByName("pDWID").Value = sDWID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["KJDW_QC"].ToString().Trim();
            }
            else
                return "";
        }

        //四舍五入，处理小数点位数
        public static double RoundX(double Num, int Fragment)
        {
            // A non-negative Fragment means decimal places and is handed to NumberUtils.RoundX; a
            // negative Fragment rounds to tens, hundreds and so on.
            if (Fragment >= 0)
                return BraraRia.N_MISPRO.Utility.NumberUtils.RoundX(Num, Fragment);
            else
            {
                // Example: Fragment -2 gives k = 100, and 1234 becomes Math.Round(12.34) * 100 =
                // 1200. Math.Round without a mode rounds halves to even, so 1250 becomes 1200.
                double k = Math.Pow(10, -Fragment);
                return Math.Round(Num / k) * k;
            }
        }

        /// <summary>
        /// Recomputes the totals of the quotation in txtBJDID from its detail lines, shows them in
        /// the page controls and saves them to the XLXSBJD header. The category settings in bjflxx
        /// choose each formula, and bBJSM also refreshes the quotation description. The SqlBuilder
        /// is shared with the caller and cleared before each statement.
        /// </summary>
        private void UpdateXLXSBJD(BraraRia.N_MISPRO.Data.TDatabase dberp, BraraRia.N_MISPRO.Data.SqlBuilder SQL, ComponentCategoryInfo bjflxx, bool bBJSM)
        {
            // Every aggregate starts at 0, so a failed or empty read leaves zero totals, and the
            // zero-divisor guards below then yield 0 ratios.
            double ZJE = 0;
            double LRE = 0;
            double ZDXJ = 0;
            double DXZJE = 0;
            double ZZL = 0;
            double CPJE = 0;
            double CLCB = 0;
            double BJDCLCB = 0;
            double LJF0ZJE = 0;
            double PJZJE = 0;
            double ZJEQDN = 0;
            double LREQDN = 0;
            double CPJEQDN = 0;
            double CLCBQDN = 0;
            double BJDCLCBQDN = 0;
            double ZDXJQDN = 0;
            double LJF0ZJEQDN = 0;
            // The builder may still hold the caller's previous statement, so it must be cleared
            // first.
            SQL.Clear();
            // ZJE, PJZJE, LRE and ZZL sum the stored line values. CPJE, CLCB, BJDCLCB and ZDXJ sum
            // unit values multiplied by the line quantity XLXSBJDMX_BJSL.
            SQL.Add(" select sum(XLXSBJDMX_BJJE) as ZJE,sum(XLXSBJDMX_PJJE) as PJZJE,sum(XLXSBJDMX_JGBBJJCE) as LRE,sum(XLXSBJDMX_CLZL) as ZZL,");
            SQL.Add("       sum(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL) as CPJE,sum(XLXSBJDMX_CLCB*XLXSBJDMX_BJSL) as CLCB,");
            SQL.Add("       sum(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL) as BJDCLCB,sum(XLXSBJDMX_ZDXJ*XLXSBJDMX_BJSL) as ZDXJ ");
            // LJF0ZJE sums line amounts only where the cost column is nonzero. Cost type "1"
            // checks XLXSBJDMX_CLCB; any other type checks XLXSBJDMX_BJDHQCLCB.
            if (bjflxx.XLXSBJFL_LJJCLLX.Equals("1"))
            {
                SQL.Add(" ,sum(case when XLXSBJDMX_CLCB = 0 then 0 else XLXSBJDMX_BJJE end) as LJF0ZJE ");
            }
            else
            {
                SQL.Add(" ,sum(case when XLXSBJDMX_BJDHQCLCB = 0 then 0 else XLXSBJDMX_BJJE end) as LJF0ZJE ");
            }
            // The QDN sums repeat the totals for lines with nonzero XLXSBJDMX_CLZL only, and they
            // are queried only when at least one of the three category flags is "Y".
            if (bjflxx.XLXSBJFL_BJJCLBJRQDWCP.Equals("Y") || bjflxx.XLXSBJFL_LJJCLBJRQDWCP.Equals("Y") || bjflxx.XLXSBJFL_ZDXJJCLBJRQDWCP.Equals("Y"))
            {
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_BJJE ) as ZJEQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_JGBBJJCE ) as LREQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL ) as CPJEQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_CLCB*XLXSBJDMX_BJSL ) as CLCBQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL ) as BJDCLCBQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_ZDXJ*XLXSBJDMX_BJSL ) as ZDXJQDN ");
                if (bjflxx.XLXSBJFL_LJJCLLX.Equals("1"))
                    SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * case when XLXSBJDMX_CLCB = 0 then 0 else XLXSBJDMX_BJJE end ) as LJF0ZJEQDN ");
                else
                    SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * case when XLXSBJDMX_BJDHQCLCB = 0 then 0 else XLXSBJDMX_BJJE end ) as LJF0ZJEQDN ");
            }
            SQL.Add(" from XLXSBJDMX");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
            // The quotation ID comes from the page text box, trimmed, so the page must hold the
            // saved ID before this runs.
            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                
                ZJE = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["ZJE"].ToString(), 0);
                LRE = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["LRE"].ToString(), 0);
                ZZL = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["ZZL"].ToString(), 0);
                CPJE = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["CPJE"].ToString(), 0);
                CLCB = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["CLCB"].ToString(), 0);
                BJDCLCB = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["BJDCLCB"].ToString(), 0);
                ZDXJ = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["ZDXJ"].ToString(), 0);
                LJF0ZJE = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["LJF0ZJE"].ToString(), 0);
                PJZJE= BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["PJZJE"].ToString(), 0);
                // Same condition as when the query was built, because the QDN columns exist in the
                // result only then.
                if (bjflxx.XLXSBJFL_BJJCLBJRQDWCP.Equals("Y") || bjflxx.XLXSBJFL_LJJCLBJRQDWCP.Equals("Y") || bjflxx.XLXSBJFL_ZDXJJCLBJRQDWCP.Equals("Y"))
                {
                    ZJEQDN = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["ZJEQDN"].ToString(), 0);
                    LREQDN = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["LREQDN"].ToString(), 0);
                    CPJEQDN = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["CPJEQDN"].ToString(), 0);
                    CLCBQDN = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["CLCBQDN"].ToString(), 0);
                    BJDCLCBQDN = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["BJDCLCBQDN"].ToString(), 0);
                    ZDXJQDN = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["ZDXJQDN"].ToString(), 0);
                    LJF0ZJEQDN = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["LJF0ZJEQDN"].ToString(), 0);
                }
            }            
            // The displayed total is rounded to 2 places from the sum of all lines, before any QDN
            // replacement, and the three ratio controls are reset to 0. A type code outside the
            // handled values therefore leaves its ratio at 0.
            txtZJE.Value = NumberUtils.RoundX(ZJE, 2);
            txtLRL.Value = 0;
            txtLJJCL.Value = 0;
            txtZDXJJCL.Value = 0;
            //利润率
            if (bjflxx.XLXSBJFL_BJJCLBJRQDWCP.Equals("Y")) 
            { 
                // These overwrites persist: the later estimate and minimum-price sections read the
                // same variables, so moving a section changes the results of those after it.
                ZJE = ZJEQDN;
                LRE = LREQDN;
                CPJE = CPJEQDN;
            }
            // Each type picks its ratio, for example type 1 gives LRE / ZJE * 100. With LRE = 200
            // and ZJE = 1000 that is 20.00. Types 2 and 4 both give LRE / CPJE: the lines store the
            // difference amount as list total minus amount for type 2 and as amount minus list
            // total for type 4, so they give the reduction from and the gain over the list total.
            // A zero divisor gives 0 instead of dividing.
            if (bjflxx.XLXSBJFL_BJJCLLX.Equals("1"))
            {
                if (ZJE == 0)
                    txtLRL.Value = 0;
                else
                    txtLRL.Value = NumberUtils.RoundX(LRE / ZJE * 100, 2);
            }
            else if (bjflxx.XLXSBJFL_BJJCLLX.Equals("2"))
            {
                if (CPJE == 0)
                    txtLRL.Value = 0;
                else
                    txtLRL.Value = NumberUtils.RoundX(LRE / CPJE * 100, 2);
            }
            else if (bjflxx.XLXSBJFL_BJJCLLX.Equals("3"))
            {
                // Type 3 is list total over amount; for example CPJE = 900 and ZJE = 1000 give
                // 90.00.
                if (ZJE == 0) txtLRL.Value = 0;
                else
                    txtLRL.Value = NumberUtils.RoundX(CPJE / ZJE * 100, 2);
            }
            else if (bjflxx.XLXSBJFL_BJJCLLX.Equals("4"))
            {
                if (CPJE == 0) txtLRL.Value = 0;
                else
                    txtLRL.Value = NumberUtils.RoundX(LRE / CPJE * 100, 2);
            }
            //成本估价差率
            if (bjflxx.XLXSBJFL_LJJCLBJRQDWCP.Equals("Y"))
            {
                // With this flag, the cost ratio uses only lines with nonzero weight.
                LJF0ZJE = LJF0ZJEQDN;
                CLCB = CLCBQDN;
                BJDCLCB = BJDCLCBQDN;
            }
            // Type 1 is 100 minus cost over qualifying amount; for example CLCB = 800 and LJF0ZJE
            // = 1000 give 100 - 80.00 = 20.00. Type 2 is the same formula with the quotation-time
            // cost.
            if (bjflxx.XLXSBJFL_LJJCLLX.Equals("1"))
            {
                if (LJF0ZJE == 0)
                    txtLJJCL.Value = 0;
                else
                    txtLJJCL.Value = 100 - NumberUtils.RoundX(CLCB / LJF0ZJE * 100, 2);
            }
            else if (bjflxx.XLXSBJFL_LJJCLLX.Equals("2"))
            {
                if (LJF0ZJE == 0)
                    txtLJJCL.Value = 0;
                else
                    txtLJJCL.Value = 100 - NumberUtils.RoundX(BJDCLCB / LJF0ZJE * 100, 2);
            }
            else if (bjflxx.XLXSBJFL_LJJCLLX.Equals("3"))
            {
                // Type 3 measures how far the qualifying amount exceeds the quotation-time cost;
                // for example 1100 over 1000 gives 110.00 - 100 = 10.00.
                if (BJDCLCB == 0)
                    txtLJJCL.Value = 0;
                else
                    txtLJJCL.Value = NumberUtils.RoundX(LJF0ZJE / BJDCLCB * 100, 2) - 100;
            }
            else if (bjflxx.XLXSBJFL_LJJCLLX.Equals("4"))
            {
                if (LJF0ZJE == 0)
                    txtLJJCL.Value = 0;
                else
                    txtLJJCL.Value = NumberUtils.RoundX(BJDCLCB / LJF0ZJE * 100, 2);
            }
            //估价
            if (bjflxx.XLXSBJFL_BJJCLBJRQDWCP.Equals("Y") || bjflxx.XLXSBJFL_LJJCLBJRQDWCP.Equals("Y"))
            {
                // CPJE may already hold its QDN value from the profit section; here it and BJDCLCB
                // are replaced again if either flag is set.
                CPJE = CPJEQDN;
                BJDCLCB = BJDCLCBQDN;
            }
            // DXZJE is computed only for type "1" with a nonzero CPJE and otherwise stays 0.
            // Example: CPJE = 1000 and BJDCLCB = 850 give 15.00. It is saved as
            // XLXSBJD_JGBBJLJJCL.
            if (bjflxx.XLXSBJFL_BJLJJCLLX.Equals("1"))
            {
                if (CPJE != 0)
                    DXZJE = NumberUtils.RoundX((CPJE - BJDCLCB) / CPJE * 100, 2);
            }
            // The number of decimals for the minimum-price ratios comes from option BJU054,
            // converted with StrToInt.
            int XLXSBJU054 = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(GetOption("BJU054"));
            //最低限价超率
            if (bjflxx.XLXSBJFL_ZDXJJCLBJRQDWCP.Equals("Y"))
            {
                // ZJE is replaced here even if the profit section did not replace it, so the
                // minimum-price ratio may use the weighted-line amount while the displayed total
                // does not.
                ZDXJ = ZDXJQDN;
                ZJE = ZJEQDN;
                BJDCLCB = BJDCLCBQDN;
            }
            // Types 1 and 3 compare the minimum price with the amount, type 2 gives the excess of
            // the amount over the minimum price, type 4 compares the quotation-time cost with the
            // minimum price, and type 5 divides by CPJE scaled by XLBJDUtils.DealCoefficient.
            // Example for type 2: ZJE = 1050 and ZDXJ = 1000 give 105 - 100 = 5.
            if (bjflxx.XLXSBJFL_ZDXJJCLLX.Equals("1"))
            {
                if (ZJE == 0)
                    txtZDXJJCL.Value = 0;
                else
                    txtZDXJJCL.Value = 100 - NumberUtils.RoundX(ZDXJ / ZJE * 100, XLXSBJU054);
            }
            else if (bjflxx.XLXSBJFL_ZDXJJCLLX.Equals("2"))
            {
                if (ZDXJ == 0)
                    txtZDXJJCL.Value = 0;
                else
                    txtZDXJJCL.Value = NumberUtils.RoundX(ZJE / ZDXJ * 100, XLXSBJU054) - 100;
            }
            else if (bjflxx.XLXSBJFL_ZDXJJCLLX.Equals("3"))
            {
                if (ZJE == 0)
                    txtZDXJJCL.Value = 0;
                else
                    txtZDXJJCL.Value = NumberUtils.RoundX(ZDXJ / ZJE * 100, XLXSBJU054);
            }
            else if (bjflxx.XLXSBJFL_ZDXJJCLLX.Equals("4"))
            {
                if (ZDXJ == 0)
                    txtZDXJJCL.Value = 0;
                else
                    txtZDXJJCL.Value = 100 - NumberUtils.RoundX(BJDCLCB / ZDXJ * 100, XLXSBJU054);
            }
            else if (bjflxx.XLXSBJFL_ZDXJJCLLX.Equals("5"))
            {
                // The guard checks only CPJE; the divisor is CPJE multiplied by DealCoefficient.
                if (CPJE == 0)
                    txtZDXJJCL.Value = 0;
                else
                    txtZDXJJCL.Value = NumberUtils.RoundX(ZDXJ / (CPJE * XLBJDUtils.DealCoefficient) * 100, XLXSBJU054);
            }
            // Weight is rounded to 3 places, and this rounded value, not the raw sum, feeds the
            // freight below.
            txtZZL.Value = NumberUtils.RoundX(ZZL, 3);
            //运输费用
            double fYFDJ = 0;
            // A freight unit price is looked up only for categories with the JYF flag "Y", from
            // the selected station, supplier, category material and total weight.
            if (bjflxx.XLXSBJFL_JYF.Equals("Y"))
            {
                fYFDJ = GetYSFY(cbxYSJDID.SelectedValue.Trim(), cbxGYSID.SelectedValue.Trim(), bjflxx.XLXSBJFL_YFWLID, txtZZL.Value);
            }
            // Freight is unit price times rounded weight, so it is 0 whenever freight is not
            // charged.
            txtYSFY.Value = fYFDJ* txtZZL.Value;
     

            // The description stays empty unless bBJSM is set. It also stays empty when the header
            // row is missing, and in that case the update below changes nothing.
            string sBJSM = string.Empty;
            if (bBJSM)
            {
                
                SQL.Clear();
                SQL.Add(" select XLXSBJD_BJSM from XLXSBJD where XLXSBJD_BJDID=:pBJDID ");
                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                DataSet _ds = dberp.OpenDataSet(SQL);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // An empty stored description is replaced by the default text; a non-empty one
                    // is kept as it is.
                    if (_ds.Tables[0].Rows[0]["XLXSBJD_BJSM"].ToString().Trim().Equals(""))
                    {
                        SQL.Clear();
                        // Takes default 'BJSM' texts that are either generic, with a blank
                        // customer, or tied to the current customer. The descending sort on the
                        // customer puts a customer-specific row ahead of the blank one, and the
                        // first row is used.
                        SQL.Add(" select XLXSBJSM_SMNR from XLXSBJSM where XLXSBJSM_MRBZ = 'Y' and XLXSBJSM_ZDM = 'BJSM' ");
                        SQL.Add(" and (isnull(XLXSBJSM_KH,' ')=' ' or isnull(XLXSBJSM_KH,' ')=:pKH) ");
                        SQL.Add(" order by isnull(XLXSBJSM_KH,' ') desc ");
                        SQL.ParamByName("pKH").Value = txtCustomer.Text.Trim();
                        DataSet _ds1 = dberp.OpenDataSet(SQL);
                        if (_ds1.Tables[0].Rows.Count > 0)
                        {
                            sBJSM = _ds1.Tables[0].Rows[0]["XLXSBJSM_SMNR"].ToString().Trim();
                        }
                    }
                    else
                        sBJSM = _ds.Tables[0].Rows[0]["XLXSBJD_BJSM"].ToString().Trim();
                }
            }
            SQL.Clear();
            SQL.Add(" update XLXSBJD set XLXSBJD_ZJE=:pZJE,XLXSBJD_YSFY=:pYSFY,XLXSBJD_LRL=:pLRL,XLXSBJD_ZZL=:pZZL,XLXSBJD_CLCBJCL= :pCLCBJCL, ");
            SQL.Add(" XLXSBJD_JGBBJLJJCL= :pJGBBJLJJCL,XLXSBJD_ZDXJJCL = :pZDXJJCL,XLXSBJD_PJZJE=:pPJZJE ");
            // The description column is set only when bBJSM is true, so otherwise the stored text
            // is left unchanged.
            if (bBJSM)
                SQL.Add(" ,XLXSBJD_BJSM=:pBJSM ");
            SQL.Add(" where XLXSBJD_BJDID=:pBJDID ");
            // The wholesale price total is added to the displayed total only after all ratios are
            // computed, so none of the ratios include it.
            if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y")
                txtZJE.Value += PJZJE;
            // With BJHYF "Y" the saved total includes freight, while txtZJE on the page still
            // shows the total without it.
            if (bjflxx.XLXSBJFL_BJHYF.Equals("Y"))
                SQL.ParamByName("pZJE").Value = txtZJE.Value+txtYSFY.Value;
            else
                SQL.ParamByName("pZJE").Value = txtZJE.Value;
            SQL.ParamByName("pYSFY").Value = txtYSFY.Value;
            SQL.ParamByName("pLRL").Value = txtLRL.Value;
            SQL.ParamByName("pZZL").Value = txtZZL.Value;
            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            // The cost ratio shown in txtLJJCL is saved as XLXSBJD_CLCBJCL, and DXZJE as
            // XLXSBJD_JGBBJLJJCL.
            SQL.ParamByName("pCLCBJCL").Value = txtLJJCL.Value;
            SQL.ParamByName("pJGBBJLJJCL").Value = DXZJE;
            SQL.ParamByName("pZDXJJCL").Value = txtZDXJJCL.Value;
            if (bBJSM)
                SQL.ParamByName("pBJSM").Value = sBJSM;
            SQL.ParamByName("pPJZJE").Value = PJZJE;
            // Runs the update on the caller's database object; no transaction is opened here.
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// 打开按复制内容导入的窗口
        /// </summary>
        protected void OpenFZDRXInfo()
        {
            // Gathers the current quotation, category settings and several module options as
            // string parameters for the copy-import dialog page XLBJD_FZDRXInfo.aspx.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // The value is the user ID and the current time, joined by "|", and is passed to the
            // dialog as txtTimeSpan.
            string sTimeSpan = CurSession.UserId + "|" + DateTime.Now.ToString().Trim();

            TPageParams oPageParams = new TPageParams();

            oPageParams.Title = "按复制内容导入";
            oPageParams.UrlPath = "XLBJD_FZDRXInfo.aspx";
            oPageParams.AddString("BJDID", txtBJDID.Text.Trim());
            oPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            oPageParams.AddString("BJRQ", datQuotationDate.Text);
            oPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
            oPageParams.AddString("JGCIDS", txtJGCIDS.Text.Trim());
            oPageParams.AddString("BJLY", txtBJLY.Text.Trim());
            oPageParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
            oPageParams.AddString("XSQYID", cbxXSQYID.SelectedValue.Trim());
            oPageParams.AddString("PJLX", cbxPJLX.SelectedValue.Trim());
            oPageParams.AddString("FKQXNR", cbxFKQXNR.SelectedValue.Trim());
            oPageParams.AddString("SYDWID", cbxSYDWID.SelectedValue.Trim());
            oPageParams.AddString("BJU003", GetOption("BJU003"));
            // The tax-inclusive check box travels as "Y" or "N", like the category flags.
            oPageParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
            oPageParams.AddString("sDefaultXLBZID", XLBJDUtils.GetDefaultXLBZID());
            oPageParams.AddString("XSYXJ", bjflxx.XLXSBJFL_XSYXJ);
            oPageParams.AddString("XSYZ", bjflxx.XLXSBJFL_XSYZ);
            oPageParams.AddString("XSYSCP", bjflxx.XLXSBJFL_XSYSCP);
            oPageParams.AddString("XSBH", bjflxx.XLXSBJFL_XSFBH);
            oPageParams.AddString("XSCPBJXJ", bjflxx.XLXSBJFL_XSCPBJXJ);
            oPageParams.AddString("TBJCLID", bjflxx.XLXSBJFL_TBJCLID);
            oPageParams.AddString("LBJCLID", bjflxx.XLXSBJFL_LBJCLID);
            oPageParams.AddString("TJ", txtTJ.Value.ToString());
            oPageParams.AddString("LJ", txtLJ.Value.ToString());
            oPageParams.AddString("txtMRBZID", txtMRBZID.Value.ToString());
            oPageParams.AddString("CPBJMRXSWS", bjflxx.XLXSBJFL_CPBJMRXSWS);
            oPageParams.AddString("BJU002", GetOption("BJU002"));
            oPageParams.AddString("BJU018", GetOption("BJU018"));
            oPageParams.AddString("BJU038", GetOption("BJU038"));
            // This option is read through the overload that takes a module number, unlike the
            // options above.
            oPageParams.AddString("XLJGU007", GetOption(102579000, "XLJGU007"));
            oPageParams.AddString("txtTimeSpan", sTimeSpan);
            
            // The dialog is opened together with the client ID of btnRefreshCLHQTZ, the button
            // tied to refreshing the page after the dialog.
            OpenDialogClickBtn(oPageParams, btnRefreshCLHQTZ.ClientID);
        }
    }
}

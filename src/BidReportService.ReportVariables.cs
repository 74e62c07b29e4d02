/*
 * Supplies report-variable values and lookup helpers for the bid report service. The four-argument
 * ReportOnUnknownVariable writes a fixed set of context variables and then hands the name to the
 * other overload, which fills Value and ValueType for a handful of recognised names. Sort and
 * InvertedSort rank the first number of a comma list among the numbers after it. GetPhoto writes a
 * stream out to a uniquely named file on the server. The remaining methods each run a single query
 * against the DBERP database and return the result as strings, bytes or lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Hosting;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class BidReportService : BOBase
    {
        /// <summary>
        /// Stores the context variables with their initial values (zero, empty string, default
        /// DateTime, "N") in the current logic context, then resolves Name through the other
        /// overload with an empty SQL string.
        /// </summary>
        private void ReportOnUnknownVariable(string Name, ref string ValueType, ref string Value, TDatabase db)
        {

            int BBYear = 0;
            string BBDWID = string.Empty;
            string BBID = string.Empty;
            DateTime END = new DateTime();
            DateTime START = new DateTime();
            int BBMonth = 0;
            int BBQH = 0;
            bool SYBBQJ = false;

            TLogicContext.Current.SetContextVar("BBYear", BBYear.ToString());
            TLogicContext.Current.SetContextVar("BBDWID", BBDWID);
            TLogicContext.Current.SetContextVar("BBID", BBID);
            TLogicContext.Current.SetContextVar("END", END.ToString());
            TLogicContext.Current.SetContextVar("START", START.ToString());
            TLogicContext.Current.SetContextVar("BBMonth", BBMonth.ToString());
            TLogicContext.Current.SetContextVar("BBQH", BBQH.ToString());
            TLogicContext.Current.SetContextVar("SYBBQJ", SYBBQJ ? "Y" : "N");

            ReportOnUnknownVariable("", Name, ref ValueType, ref Value);
        }

        /// <summary>
        /// Every branch compares the upper-cased name and sets ValueType to "S". A name that
        /// matches no branch leaves both ref arguments as the caller passed them.
        /// </summary>
        private void ReportOnUnknownVariable(string sSQL, string Name, ref string ValueType, ref string Value)
        {
            CMISproSession Sess = CMISproSessionManager.GetCurrentSession();

            string BBDWID = string.Empty;
            string BBID = string.Empty;
            DateTime END = new DateTime();
            DateTime START = new DateTime();

            if (Name.ToUpper() == "USERID")
            {
                ValueType = "S";
                Value = Sess.UserId;
            }
            if (Name.ToUpper() == "DEPTNAME")
            {
                ValueType = "S";
                // The department name comes from the user's RzBmId through GetBMMC. An unknown
                // user gives an empty string rather than leaving Value unchanged.
                User stUser = UserUtils.GetUser(Sess.UserId);

                if (stUser != null)
                {
                    string BMID = stUser.RzBmId.Trim();
                    Value = GetBMMC(BMID);
                    
                }
                else
                {
                    Value = "";
                }
            }
            if (Name.ToUpper() == "KJDWMC")
            {
                ValueType = "S";
                Value = GetAccountingUnitName(BBDWID);
            }
            if (Name.ToUpper() == "START")
            {
                ValueType = "S";
                Value = START.ToString("yyyy-MM-dd");
            }
            if (Name.ToUpper() == "END")
            {
                ValueType = "S";
                Value = END.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Returns the 1-based ascending rank of the first comma-separated number among the
        /// distinct numeric values after it. Example: "5,3,5,9" keeps 3,5,9 after sorting, and 5
        /// sits at index 1, so "2" is returned. A first value absent from the rest, or an empty
        /// input, gives "0" because IndexOf returns -1.
        /// </summary>
        public string Sort(string sValue)
        {
            List<double> listValue = new List<double>();
            double dbl = 0.0;
            string[] values = sValue.Split(new char[] { ','}, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < values.Length; i++)
            {
                double db = 0.0;
                if (i == 0)  //首次执行,要获取固定值
                {
                    // TryParse leaves dbl at 0 on failure, so this early return always yields "0".
                    if (!double.TryParse(values[i], out dbl)) return dbl.ToString();  //如果获取固定值的第一个值都获取不成功,就相当于目前输出的值没带固定值,直接返回数据
                }
                else  //再次执行就不再获取固定值,剩下的数据必须是数值类型
                {
                    // Non-numeric entries after the first are skipped. Duplicates are dropped, so
                    // equal values share a single rank.
                    if (double.TryParse(values[i], out db))
                    {
                        if (!listValue.Contains(db)) listValue.Add(db);
                    }
                }
            }
            listValue.Sort();    //默认是升序排序
            return Convert.ToString(listValue.IndexOf(dbl) + 1);
        }

        /// <summary>
        /// Ranks the first number from the top as Count minus its ascending index. Example:
        /// "5,3,5,9" gives the list 3,5,9 with 5 at index 1, so 3 - 1 = "2". With "9,3,5,9", 9 is
        /// at index 2, so 3 - 2 = "1".
        /// </summary>
        public string InvertedSort(string sValue)  //倒序排序
        {
            List<double> listValue = new List<double>();
            double dbl = 0.0;
            string[] values = sValue.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < values.Length; i++)
            {
                double db = 0.0;
                if (i == 0)  //首次执行,要获取固定值
                {
                    if (!double.TryParse(values[i], out dbl)) return dbl.ToString();  //如果获取固定值的第一个值都获取不成功,就相当于目前输出的值没带固定值,直接返回数据
                }
                else  //再次执行就不再获取固定值,剩下的数据必须是数值类型
                {
                    if (double.TryParse(values[i], out db))
                    {
                        if (!listValue.Contains(db)) listValue.Add(db);
                    }
                }
            }
            listValue.Sort();    //默认是升序排序
            if (listValue.IndexOf(dbl) != -1)
                return Convert.ToString(listValue.Count - listValue.IndexOf(dbl));
            else
                return "0";  //如果比较出来的此数据不在比较数据之中,就给赋值为0,表示报表输出不带数据        
        }

        /// <summary>
        /// Returns the stored image bytes from the first YHQMTP row for the user, or an empty array
        /// when there is no row. Any failure, including a null column that cannot be cast to
        /// byte[], is swallowed and also gives the empty array.
        /// </summary>
        public byte[] GetUserQM(string sUserID)
        {
            byte[] btFile = new byte[0];

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            try
            {
                SqlBuilder TSql = new SqlBuilder(DB);
                TSql.Add("  select YHQMTP_QMTP from YHQMTP where YHQMTP_GH=:pGH ");
                TSql.ParamByName("pGH").Value = sUserID;

                DataSet ds = DB.OpenDataSet(TSql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    btFile = (byte[])ds.Tables[0].Rows[0]["YHQMTP_QMTP"];
                }
            }
            catch
            { }

            return btFile;
        }

        /// <summary>
        /// Copies the given stream into a new .bmp file under ~/UploadFile and returns the file's
        /// full physical path. The name joins "TempOA", the converted current date, a random
        /// number, "-" and the user ID. The loop draws new random numbers until no file with that
        /// name exists.
        /// </summary>
        public string GetPhoto(System.IO.MemoryStream pPhoto)
        {
            Random ran = new Random();
            int RandKey;
            string fileName = "";
            string f = "";
            string path = "";

            CMISproSession Sess = CMISproApp.GetSession();

            string sUserId = Sess.UserId;
            // A null or empty user ID is replaced by a fixed placeholder so the name keeps the
            // same shape.
            if (string.IsNullOrEmpty(sUserId)) { sUserId = "XXXX"; }

            do
            {
                //返回一个小于所指定最大值的非负随机数
                RandKey = ran.Next();
                //将当前日期和随机数连接起来
                fileName = "TempOA" + CMISproConvert.ConvertDate(DateTime.Now) + Convert.ToString(RandKey) + "-" + sUserId + ".bmp";

                //制定文件的保存再服务器中的路径
                path = HostingEnvironment.MapPath("~/UploadFile");
                f = path + "\\" + fileName;
                //判断文件是否存在
            } while (System.IO.File.Exists(f));

            // The file is created before the copy, so it exists even if the copy fails. Errors
            // during the copy are swallowed and the path is still returned.
            System.IO.FileStream fsImg = new System.IO.FileStream(f, System.IO.FileMode.Append, System.IO.FileAccess.Write);

            System.IO.MemoryStream msImg = null;
            try
            {
                msImg = pPhoto;

                Byte[] Byt = new Byte[(int)msImg.Length];
                msImg.Read(Byt, 0, (int)msImg.Length);

                msImg.Flush();

                fsImg.Write(Byt, 0, (int)msImg.Length);
                fsImg.Flush();
            }
            catch
            { }
            finally
            {
                // Both streams are closed here, including the caller's pPhoto, so the caller
                // cannot use that stream after this call.
                if (msImg != null)
                { msImg.Close(); }
                fsImg.Close();
            }

            return f;
        }

        /// <summary>
        /// Returns the trimmed department name of the first matching BM row, or an empty string.
        /// Unlike GetUserQM, this method lets query errors propagate.
        /// </summary>
        public string GetBMMC(string sBMID)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSql = new SqlBuilder(DB);
            TSql.Add("select BM_MC from BM where BM_BMID=:pBMID ");
            TSql.ParamByName("pBMID").Value = sBMID;
            DataSet ds = DB.OpenDataSet(TSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["BM_MC"].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Collects every module ID with the given name, restricted to the fixed AMTYPE and
        /// AMPLATFORM codes. No match gives an empty list. Each AMID is converted from its trimmed
        /// text with CMISproConvert.StrToInt.
        /// </summary>
        public List<int> GetAMIDByAMNAME(string sAMNAME)
        {
            List<int> lstInt = new List<int>();

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSql = new SqlBuilder(DB);
            TSql.Add("select AMID from ACTIVEMODULE");
            TSql.Add(" where AMNAME = :pAMNAME");
            TSql.Add("   and AMTYPE = 'D'");
            TSql.Add("   and AMPLATFORM = 'N'");
            TSql.ParamByName("pAMNAME").Value = sAMNAME;
            DataSet ds = DB.OpenDataSet(TSql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                lstInt.Add(CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["AMID"].ToString().Trim()));
            }

            return lstInt;
        }

        private string GetAccountingUnitName(string sDWID)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSql = new SqlBuilder(DB);
            TSql.Clear();
            // The left join keeps a BBDW row even without a matching KJDW row. isnull turns the
            // missing name into a single space, which Trim reduces to an empty string, the same
            // result as having no BBDW row at all.
            TSql.Add(" select BBDW_KJDWID, isnull(KJDW_QC,' ') as KJDW_QC from BBDW");
            TSql.Add("   left join KJDW on KJDW_KJDWID=BBDW_KJDWID");
            TSql.Add("  where BBDW_DWID=:pDWID");
            TSql.ParamByName("pDWID").Value = sDWID;
            DataSet ds = DB.OpenDataSet(TSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["KJDW_QC"].ToString().Trim();
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// Builds the code list from BBYS rows of a fixed module and form whose BBYS_XH matches the
        /// configured version serial number, ordered by BBYS_XH. Each row becomes a CodeInfo
        /// holding its trimmed number and description.
        /// </summary>
        public List<CodeInfo> GetListBBYS()
        {
            List<CodeInfo> ListCodes = new List<CodeInfo>();
            string pXLXSBJPZ_BBYSXH = XLBJDUtils.GetQuotationConfig(100860060).VersionSerialNo;  //本业务报表颜色项编号
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSql = new SqlBuilder(DB);
            TSql.Clear();
            TSql.Add(" select BBYS_XH,BBYS_SM from BBYS where BBYS_UMID = 100860000 and BBYS_FORMID = 'XLBJDInfo'");
            TSql.Add(" and " + CMISproDataBase.GetWhereEqual("BBYS_XH", pXLXSBJPZ_BBYSXH));
            TSql.Add(" order by BBYS_XH ");
            DataSet ds = DB.OpenDataSet(TSql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                CodeInfo info = new CodeInfo();
                info.CodeID = ds.Tables[0].Rows[i]["BBYS_XH"].ToString().Trim();
                info.CodeMC = ds.Tables[0].Rows[i]["BBYS_SM"].ToString().Trim();
                ListCodes.Add(info);
            }
            return ListCodes;
        }

        public static void CXTLLWeight(string sBJDID, ref string sTZL, ref string sLZL)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSql = new SqlBuilder(DB);
            TSql.Clear();
            // Each detail row contributes its XLXSBJDMX_CLZL scaled by the matched list row's
            // TZL/CLZL ratio, e.g. 200 × 30 / 100 = 60. A list CLZL of 0 contributes 0. An
            // unmatched row gives NULL, which SUM ignores, and ISNULL turns an all-NULL total into
            // 0.
            TSql.Add("SELECT ISNULL(SUM(CASE WHEN XLXSCLQD_CLZL=0 THEN 0 ELSE XLXSBJDMX_CLZL*XLXSCLQD_TZL/XLXSCLQD_CLZL END),0) AS TZL,");
            TSql.Add("       ISNULL(SUM(CASE WHEN XLXSCLQD_CLZL=0 THEN 0 ELSE XLXSBJDMX_CLZL*XLXSCLQD_LZL/XLXSCLQD_CLZL END),0) AS LZL");
            TSql.Add("  FROM XLXSBJDMX");
            TSql.Add("  LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID AND");
            TSql.Add("       XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID");
            TSql.Add(" WHERE XLXSBJDMX_BJDID=:pBJDID");
            TSql.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = DB.OpenDataSet(TSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sTZL = ds.Tables[0].Rows[0]["TZL"].ToString().Trim();
                sLZL = ds.Tables[0].Rows[0]["LZL"].ToString().Trim();
            }
            else
            {
                sTZL = "0";
                sLZL = "0";
            }
        }

        private DataSet attachmentSettings = new DataSet();
    }
}

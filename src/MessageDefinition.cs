/*
 * Maps rows of table XLXSBJSM in database DBERP, keyed by field name (ZDM) plus message number
 * (SMID), through the SQL held in the TableMap attribute. Insert and update both write 'N' into
 * XLXSBJSM_MRBZ, which has no property of its own. Each string property backs one column, and its
 * ColumnMap ties that column to a page control name, title and length. The static getNewBH builds
 * the next message number for a field name. The number is the current year, the two-digit month
 * and a four-digit sequence, continued from the largest number already stored for that month.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 消息定义实体类
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJSM", Umid = 100860000, IsWorkFlow = false, UseWhr = true,
                QuerySelSql = "select XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,XLXSBJSM_MRBZ, " +
                              "      XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ from XLXSBJSM where 1=1",
                EntitySelSql = "select  XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,XLXSBJSM_MRBZ, " +
                               "       XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ  from XLXSBJSM where XLXSBJSM_ZDM=:XLXSBJSM_ZDM and XLXSBJSM_SMID=:XLXSBJSM_SMID ",
                UpdateSql = " update XLXSBJSM set XLXSBJSM_ZDM=:XLXSBJSM_ZDM,XLXSBJSM_SMID=:XLXSBJSM_SMID,XLXSBJSM_SMZT=:XLXSBJSM_SMZT,XLXSBJSM_SMNR=:XLXSBJSM_SMNR, " +
                            "XLXSBJSM_MRBZ='N', XLXSBJSM_WHR=:XLXSBJSM_WHR,XLXSBJSM_WHRID=:XLXSBJSM_WHRID,XLXSBJSM_WHSJ=:XLXSBJSM_WHSJ \r\n" +
                            " where  XLXSBJSM_ZDM=:XLXSBJSM_ZDM and XLXSBJSM_SMID=:XLXSBJSM_SMID ",
                InsertSql = "   insert into XLXSBJSM(XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,XLXSBJSM_MRBZ, " +
                            "                        XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ)  "+
                            "values(:XLXSBJSM_ZDM, :XLXSBJSM_SMID,:XLXSBJSM_SMZT,:XLXSBJSM_SMNR,'N', " +
                            "                        :XLXSBJSM_WHR,:XLXSBJSM_WHRID,:XLXSBJSM_WHSJ)", 

                DeleteSql = " delete from XLXSBJSM where XLXSBJSM_ZDM=:XLXSBJSM_ZDM and XLXSBJSM_SMID =:XLXSBJSM_SMID "

          )]
    public class MessageDefinition : EntityManager
    {
        private string _XLXSBJSM_ZDM;
        [ColumnMap(DbField = "XLXSBJSM_ZDM", CtrlName = "txtZDM", Type = FieldType.String, DbTitle = "字段名",
            DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 32)]
        public string XLXSBJSM_ZDM
        {
            get { return _XLXSBJSM_ZDM; }
            set { _XLXSBJSM_ZDM = value; }
        }

        // Second half of the composite key, stored as a string though marked Number; getNewBH
        // fills it as a 10-character year-month-sequence value, matching Length 10.
        private string _XLXSBJSM_SMID;
        [ColumnMap(DbField = "XLXSBJSM_SMID", CtrlName = "txtSMID", Type = FieldType.Number, DbTitle = "信息编号",
            DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJSM_SMID
        {
            get { return _XLXSBJSM_SMID; }
            set { _XLXSBJSM_SMID = value; }
        }

        private string _XLXSBJSM_SMZT;
        [ColumnMap(DbField = "XLXSBJSM_SMZT", CtrlName = "txtSMZT", Type = FieldType.String, DbTitle = "说明主题",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
        public string XLXSBJSM_SMZT
        {
            get { return _XLXSBJSM_SMZT; }
            set { _XLXSBJSM_SMZT = value; }
        }

        private string _XLXSBJSM_SMNR;
        [ColumnMap(DbField = "XLXSBJSM_SMNR", CtrlName = "txtSMNR", Type = FieldType.String, DbTitle = "信息内容",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 4000)]
        public string XLXSBJSM_SMNR
        {
            get { return _XLXSBJSM_SMNR; }
            set { _XLXSBJSM_SMNR = value; }
        }

        private string _XLXSBJSM_WHR;
        [ColumnMap(DbField = "XLXSBJSM_WHR", CtrlName = "txtWHR", Type = FieldType.Number, DbTitle = "维护人",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJSM_WHR
        {
            get { return _XLXSBJSM_WHR; }
            set { _XLXSBJSM_WHR = value; }
        }


        private string _XLXSBJSM_WHRID;
        [ColumnMap(DbField = "XLXSBJSM_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJSM_WHRID
        {
            get { return _XLXSBJSM_WHRID; }
            set { _XLXSBJSM_WHRID = value; }
        }



        private string _XLXSBJSM_WHSJ;
        [ColumnMap(DbField = "XLXSBJSM_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间",
            DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 18)]
        public string XLXSBJSM_WHSJ
        {
            get { return _XLXSBJSM_WHSJ; }
            set { _XLXSBJSM_WHSJ = value; }
        }

        /// <summary>
        /// 获取YYYYMMxxxx格式的最新说明编号
        /// </summary>
        /// <returns></returns>
        public static string getNewBH(string sZDM)
        {
            // The month comes back unpadded, for example "3" for March, so every return path pads
            // it to two digits.
            string iNowYear = System.DateTime.Now.Year.ToString(), iNowMonth = System.DateTime.Now.Month.ToString();
            
            try
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");

                SqlBuilder sql = new SqlBuilder(db);
                // MAX over a LIKE match returns the highest number whose text starts with this
                // month's prefix, counted only within the given field name. Sequences therefore
                // restart each month and run separately per field name.
                sql.Add("select max(XLXSBJSM_SMID) as SMID from XLXSBJSM where XLXSBJSM_SMID like :pSMID and XLXSBJSM_ZDM = :pZMD");
                // For month 3 the pattern is the four-digit year, then "03", then the "%"
                // wildcard.
                sql.ParamByName("pSMID").Value = iNowYear.PadLeft(4, '0') + iNowMonth.PadLeft(2, '0') + "%";
                sql.ParamByName("pZMD").Value = sZDM;

                DataSet ds = db.OpenDataSet(sql);

                // An aggregate query still yields one row when nothing matches, with a null SMID.
                // Its text is then empty, Substring(6, -6) throws, and the catch below returns the
                // first number.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string szFormNumber = ds.Tables[0].Rows[0]["SMID"].ToString().Trim();
                    // Strips the six-character year-month prefix to leave the sequence, so a
                    // stored value ending in "0041" gives "0041".
                    szFormNumber = szFormNumber.Substring(6, szFormNumber.Length - 6);
                    // "0041" converts to 41, so the result is the prefix plus "0042". After 9999
                    // the sequence becomes "10000", making the number 11 characters long.
                    if (N_MISPRO.Utility.CMISproConvert.StrToInt(szFormNumber) > 0)
                        return iNowYear + iNowMonth.PadLeft(2, '0') + Convert.ToString(N_MISPRO.Utility.CMISproConvert.StrToInt(szFormNumber) + 1).PadLeft(4, '0');
                    else
                        return iNowYear + iNowMonth.PadLeft(2, '0') + "0001";
                }
                else
                    return iNowYear + iNowMonth.PadLeft(2, '0') + "0001";
            }
            catch
            {
                // Any failure, whether opening the database, running the query or parsing the
                // value, falls back to sequence 0001 for the current month.
                return iNowYear + iNowMonth.PadLeft(2, '0') + "0001";
            }

        }
    }
}

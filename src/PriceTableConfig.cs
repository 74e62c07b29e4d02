/*
 * Maps the XLXSJGBPZ price-table configuration table to an entity. Its TableMap attribute carries
 * the query, load, update, insert and delete SQL, and each property is backed by a private field
 * tied to a column and form control through ColumnMap. The load query selects the key a second
 * time as OLDJGBPZDH, and the update filters on that copy, so the key column itself can be
 * rewritten. Two static helpers sit beside the mapping. GetJGCIDS resolves a price-table id for
 * each product catalog id in a comma list, first reading material segment numbers and then running
 * one joined query per matching configuration row. GetJJLY turns an adjustment-factor code into a
 * price-source letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 实体类PriceTableConfig。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBPZ", Umid = 100860036, IsWorkFlow = false, UseWhr = true,
        QuerySelSql = "select XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_MXBH,XLXSJGBPZ_TJYS,XLXSJGBPZ_CPMLID,       XLXSJGBPZ_BJCLIDS,XLXSJGBPZ_BZ,XLXSJGBPZ_WHR,XLXSJGBPZ_WHRID,XLXSJGBPZ_WHSJ from XLXSJGBPZ where 1=1",
		EntitySelSql = "select XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_JGBPZDH as OLDJGBPZDH,XLXSJGBPZ_MXBH,XLXSJGBPZ_TJYS,XLXSJGBPZ_CPMLID,       XLXSJGBPZ_BJCLIDS,XLXSJGBPZ_BZ,XLXSJGBPZ_WHR,XLXSJGBPZ_WHRID,XLXSJGBPZ_WHSJ  from XLXSJGBPZ where XLXSJGBPZ_JGBPZDH=:XLXSJGBPZ_JGBPZDH ",
		UpdateSql =			      " update XLXSJGBPZ set XLXSJGBPZ_JGBPZDH=:XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_MXBH=:XLXSJGBPZ_MXBH,XLXSJGBPZ_TJYS=:XLXSJGBPZ_TJYS,XLXSJGBPZ_CPMLID=:XLXSJGBPZ_CPMLID,                     XLXSJGBPZ_BJCLIDS=:XLXSJGBPZ_BJCLIDS,XLXSJGBPZ_BZ=:XLXSJGBPZ_BZ,XLXSJGBPZ_WHR=:XLXSJGBPZ_WHR,XLXSJGBPZ_WHRID=:XLXSJGBPZ_WHRID,XLXSJGBPZ_WHSJ=:XLXSJGBPZ_WHSJ \r\n where XLXSJGBPZ_JGBPZDH=:OLDJGBPZDH ",
		InsertSql =				"   insert into XLXSJGBPZ(XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_MXBH,XLXSJGBPZ_TJYS,XLXSJGBPZ_CPMLID,                         XLXSJGBPZ_BJCLIDS,XLXSJGBPZ_BZ,XLXSJGBPZ_WHR,XLXSJGBPZ_WHRID,XLXSJGBPZ_WHSJ)  values(:XLXSJGBPZ_JGBPZDH,:XLXSJGBPZ_MXBH,:XLXSJGBPZ_TJYS,:XLXSJGBPZ_CPMLID,                         :XLXSJGBPZ_BJCLIDS,:XLXSJGBPZ_BZ,:XLXSJGBPZ_WHR,:XLXSJGBPZ_WHRID,:XLXSJGBPZ_WHSJ)",
		DeleteSql =				   " delete from XLXSJGBPZ where XLXSJGBPZ_JGBPZDH=:XLXSJGBPZ_JGBPZDH ")]
    public class PriceTableConfig : EntityManager
    {
        // Configuration number, marked IsKey with Length 6; DeleteSql and EntitySelSql both filter
        // on it.
        private String _XLXSJGBPZ_JGBPZDH;
        /// <summary>
        /// 配置单号
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_JGBPZDH", CtrlName = "txtJGBPZDH", Type = FieldType.String, DbTitle = "配置单号", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 6)]
        public String PriceSheetNo
        {
            get { return _XLXSJGBPZ_JGBPZDH; }
            set { _XLXSJGBPZ_JGBPZDH = value; }
        }

        // Not a real table column: EntitySelSql fills it through the alias OLDJGBPZDH with the key
        // as loaded, and UpdateSql's where clause uses :OLDJGBPZDH, so an update still finds the
        // row after PriceSheetNo has been edited. PrintVisible is false, so it stays off printed
        // output.
        private String _OLDJGBPZDH;
        /// <summary>
        /// 原配置单号
        /// </summary>
        [ColumnMap(DbField = "OLDJGBPZDH", CtrlName = "txtOLDJGBPZDH", Type = FieldType.String, DbTitle = "原配置单号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 6, PrintVisible = false)]
        public String OldPriceSheetNo
        {
            get { return _OLDJGBPZDH; }
            set { _OLDJGBPZDH = value; }
        }

        // Required (IsAllowNull false), at most 3 characters, bound to the combo box cbxMXBH.
        private String _XLXSJGBPZ_MXBH;
        /// <summary>
        /// 价格表类型
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_MXBH", CtrlName = "cbxMXBH", Type = FieldType.String, DbTitle = "价格表类型", DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 3)]
        public String PriceTableType
        {
            get { return _XLXSJGBPZ_MXBH; }
            set { _XLXSJGBPZ_MXBH = value; }
        }

        // Single-character code, required; GetJJLY recognises the codes "0", "1" and "2".
        private String _XLXSJGBPZ_TJYS;
        /// <summary>
        /// 价格表调价因素
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_TJYS", CtrlName = "cbxTJYS", Type = FieldType.String, DbTitle = "价格表调价因素", DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 1)]
        public String AdjustFactor
        {
            get { return _XLXSJGBPZ_TJYS; }
            set { _XLXSJGBPZ_TJYS = value; }
        }

        // GetJGCIDS selects configuration rows by this column against its CPMLIDS list and keys
        // its results by the trimmed value.
        private String _XLXSJGBPZ_CPMLID;
        /// <summary>
        /// 产品目录
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_CPMLID", CtrlName = "cbxCPMLID", Type = FieldType.String, DbTitle = "产品目录", DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 2)]
        public String ProductCategoryId
        {
            get { return _XLXSJGBPZ_CPMLID; }
            set { _XLXSJGBPZ_CPMLID = value; }
        }

        // Comma-separated material ids; GetJGCIDS splits this and adds one segment-table join per
        // element, so every listed id must have been loaded in its first step or the dictionary
        // indexer throws KeyNotFoundException.
        private String _XLXSJGBPZ_BJCLIDS;
        /// <summary>
        /// 行情分段材料
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_BJCLIDS", CtrlName = "cbxBJCLIDS", Type = FieldType.String, DbTitle = "行情分段材料", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public String QuoteMaterialIds
        {
            get { return _XLXSJGBPZ_BJCLIDS; }
            set { _XLXSJGBPZ_BJCLIDS = value; }
        }

        private String _XLXSJGBPZ_BZ;
        /// <summary>
        /// 备注
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public String Remark
        {
            get { return _XLXSJGBPZ_BZ; }
            set { _XLXSJGBPZ_BZ = value; }
        }

        private String _XLXSJGBPZ_WHR;
        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public String MaintainedBy
        {
            get { return _XLXSJGBPZ_WHR; }
            set { _XLXSJGBPZ_WHR = value; }
        }

        private String _XLXSJGBPZ_WHRID;
        /// <summary>
        /// 维护人ID
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String MaintainerId
        {
            get { return _XLXSJGBPZ_WHRID; }
            set { _XLXSJGBPZ_WHRID = value; }
        }

        // Typed as String here, although the ColumnMap declares FieldType.DateTime with Length 18;
        // it is also marked IsKey and not nullable.
        private String _XLXSJGBPZ_WHSJ;
        /// <summary>
        /// 维护时间
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBPZ_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 18)]
        public String MaintainedAt
        {
            get { return _XLXSJGBPZ_WHSJ; }
            set { _XLXSJGBPZ_WHSJ = value; }
        }

        /// <summary>
        /// 根据原材料行情带入对应报价码
        /// </summary>
        /// <param name="dberp">ERP数据库连接对象</param>
        /// <param name="JGBPZDH">价格表配置单号</param>
        /// <param name="CLHQZH">材料行情组号</param>
        /// <param name="CPMLIDS">产品目录ID集合</param>
        /// <param name="BJCLIDS">报价材料ID集合</param>
        /// <param name="sErrorMsg">提示信息集合</param>
        /// <returns>对应报价码集合</returns>
        public static String GetJGCIDS(TDatabase dberp, SqlBuilder SQL, string JGBPZDH, string CLHQZH, string CPMLIDS, string BJCLIDS, ref string sErrorMsg)
        {
            string rtnJGCIDS = "";
            // CPMLIDS is split without checks: null throws here, and an empty string yields one
            // empty id, which later fails the lookup and returns "" with a message.
            string[] arrCPMLIDS = CPMLIDS.Split(',');

            //1、取价格表行情材料分段
            Dictionary<string, string> dicCLHQFD = new Dictionary<string, string>();//Key:报价材料ID,Value:行情段号
            // The shared SqlBuilder is cleared before each query because the method reuses it for
            // every statement. The BJCLIDS filter text comes from CMISproDataBase.GetWhereEqual
            // and is appended right after "and".
            SQL.Clear();
            SQL.Add("select XLXSJGBPZCLHQFD_BJCLID,XLXSJGBPZCLHQFD_CLHQDH ");
            SQL.Add(" from XLXSJGBPZCLHQFD");
            SQL.Add(" where XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
            SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH=:pCLHQZH");
            SQL.Add("   and" + CMISproDataBase.GetWhereEqual("XLXSJGBPZCLHQFD_BJCLID", BJCLIDS));
            SQL.Add(" order by XLXSJGBPZCLHQFD_BJCLID");
            SQL.ParamByName("pJGBPZDH").Value = JGBPZDH;
            SQL.ParamByName("pCLHQZH").Value = CLHQZH;
            DataSet dsClhqfd = dberp.OpenDataSet(SQL);
            for (int iCLHQFDCount = 0; iCLHQFDCount < dsClhqfd.Tables[0].Rows.Count; iCLHQFDCount++)
            {
                // Dictionary.Add throws ArgumentException if two rows share the same trimmed
                // material id.
                dicCLHQFD.Add(dsClhqfd.Tables[0].Rows[iCLHQFDCount]["XLXSJGBPZCLHQFD_BJCLID"].ToString().Trim(), dsClhqfd.Tables[0].Rows[iCLHQFDCount]["XLXSJGBPZCLHQFD_CLHQDH"].ToString().Trim());
            }

            // Maps a trimmed product catalog id to the price table id picked for it in the loop
            // below.
            Dictionary<string, string> dicJGB = new Dictionary<string, string>();
            SQL.Clear();
            // No configuration-number or group filter here: every configuration row whose catalog
            // id is in CPMLIDS is tried in turn.
            SQL.Add("select XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_CPMLID,XLXSJGBPZ_BJCLIDS from XLXSJGBPZ where " + CMISproDataBase.GetWhereEqual("XLXSJGBPZ_CPMLID", CPMLIDS));
            SQL.Add(" order by XLXSJGBPZ_CPMLID");
            DataSet dsJGBPZ = dberp.OpenDataSet(SQL);
            for (int iCount = 0; iCount < dsJGBPZ.Tables[0].Rows.Count; iCount++)
            {
                string sCPMLID = dsJGBPZ.Tables[0].Rows[iCount]["XLXSJGBPZ_CPMLID"].ToString().Trim();
                string sDYJGBPZDH = dsJGBPZ.Tables[0].Rows[iCount]["XLXSJGBPZ_JGBPZDH"].ToString().Trim();

                //2、遍历出对应报价类型下的报价码
                string[] arrBJCLIDS = dsJGBPZ.Tables[0].Rows[iCount]["XLXSJGBPZ_BJCLIDS"].ToString().Trim().Split(',');
                // Builds one query that joins XLXSJGBPZJGB with an aliased copy of the segment
                // table per material id. For BJCLIDS "01,02" the aliases are cpmlclhqfd1 and
                // cpmlclhqfd2, and a price table row qualifies only if its group carries, for both
                // materials, the segment numbers found in step 1.
                SQL.Clear();
                SQL.Add("select XLXSJGBPZJGB_CLHQZH,XLXSJGBPZJGB_JGBID");
                SQL.Add(" from XLXSJGBPZJGB");
                for (int jCount = 0; jCount < arrBJCLIDS.Length; jCount++)
                {
                    SQL.Add(String.Format(" ,XLXSJGBPZCLHQFD cpmlclhqfd{0}", Convert.ToString(jCount + 1)));
                }
                SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pDYJGBPZDH");
                for (int jCount = 0; jCount < arrBJCLIDS.Length; jCount++)
                {
                    SQL.Add(String.Format(" and cpmlclhqfd{0}.XLXSJGBPZCLHQFD_JGBPZDH=XLXSJGBPZJGB_JGBPZDH", Convert.ToString(jCount + 1)));
                    SQL.Add(String.Format(" and cpmlclhqfd{0}.XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH", Convert.ToString(jCount + 1)));
                    SQL.Add(String.Format(" and cpmlclhqfd{0}.XLXSJGBPZCLHQFD_BJCLID=:pBJCLID{0}", Convert.ToString(jCount + 1)));
                    SQL.Add(String.Format(" and cpmlclhqfd{0}.XLXSJGBPZCLHQFD_CLHQDH=:pCLHQDH{0}", Convert.ToString(jCount + 1)));
                }
                // Ordering by group number makes Rows[0] the match with the lowest group number.
                SQL.Add(" order by XLXSJGBPZJGB_CLHQZH");
                SQL.ParamByName("pDYJGBPZDH").Value = sDYJGBPZDH;
                for (int jCount = 0; jCount < arrBJCLIDS.Length; jCount++)
                {
                    SQL.ParamByName("pBJCLID" + Convert.ToString(jCount + 1)).Value = arrBJCLIDS[jCount].Trim();
                    // Segment numbers come from step 1, which was filtered by the caller's JGBPZDH
                    // and CLHQZH, not by this row's own configuration number.
                    SQL.ParamByName("pCLHQDH" + Convert.ToString(jCount + 1)).Value = dicCLHQFD[arrBJCLIDS[jCount].Trim()];
                }
                DataSet dsJGBPZJGB = dberp.OpenDataSet(SQL);
                // A configuration row with no match adds nothing; a catalog id left without an
                // entry is reported in step 3.
                if (dsJGBPZJGB.Tables[0].Rows.Count > 0)
                {
                    // Add throws ArgumentException if a second configuration row with the same
                    // catalog id also finds a match.
                    dicJGB.Add(sCPMLID, dsJGBPZJGB.Tables[0].Rows[0]["XLXSJGBPZJGB_JGBID"].ToString().Trim());
                }
            }

            //3、根据明细每一项产品目录在价格主表中的报价类型找到相应的报价码
            for (int iCount = 0; iCount < arrCPMLIDS.Length; iCount++)
            {
                // Walks catalog ids in the caller's order, so the returned ids line up one-to-one
                // with CPMLIDS. The first id with no entry or an empty entry sets sErrorMsg and
                // returns "", dropping any ids already collected.
                if (!dicJGB.ContainsKey(arrCPMLIDS[iCount].Trim()) || dicJGB[arrCPMLIDS[iCount].Trim()].Equals(""))
                {
                    sErrorMsg = "没有在产品目录[" + arrCPMLIDS[iCount].Trim() + "]下匹配到行情范围适用的价格表！";
                    return "";
                }
                // Example: CPMLIDS "A1,B2" mapped to "7" and "9" builds "7,9," here.
                rtnJGCIDS = rtnJGCIDS + dicJGB[arrCPMLIDS[iCount].Trim()] + ",";
            }
            // Removes the trailing comma left by the loop, turning "7,9," into "7,9".
            rtnJGCIDS = rtnJGCIDS.TrimEnd(',');
            return rtnJGCIDS;
        }

        /// <summary>
        /// 根据价格调价因素取材料价格来源
        /// </summary>
        /// <param name="sTJYS">价格调价因素</param>
        /// <returns>材料行情来源</returns>
        public static string GetJJLY(string sTJYS)
        {
            // Any code other than "0", "1" or "2" returns ""; a null sTJYS throws when Equals is
            // called on it.
            string rtnJJLY = "";
            //钢厂及行业网站报价
            if (sTJYS.Equals("0") || sTJYS.Equals("1"))
            {
                // Codes "0" and "1" both give source "A".
                rtnJJLY = "A";
            }// B—人工报价(调价因素只能是[无系数调价])
            else if (sTJYS.Equals("2"))
            {
                rtnJJLY = "B";
            }
            return rtnJJLY;
        }
    }
}

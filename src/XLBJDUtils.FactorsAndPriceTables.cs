/*
 * Static helpers in the partial XLBJDUtils class read quoting factors, price-table headers and
 * control settings from cached tables, copy a price table in the DBERP database, and compute a
 * linked cost. Each cache lookup follows the same steps: build a cache object, check CacheEnabled,
 * replace the object with the result of GetData(null), then search one of its sorted views with
 * FindRows and map the rows. When caching is disabled, these lookups return empty lists, empty
 * dictionaries, a blank record or null. Category-factor rows are resolved to full factor records
 * by factor ID, and those records feed the sorted factor list and the two key finders. CopyJGBID3
 * checks its input, then copies, recalculates and expands a new table inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Caching;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        //====获取报价分类因子===

        //根据报价分类ID返回报价分类因子
        public static List<CategoryFactorInfo> GetBJFLYZXXByBJFLID(string sBJFLID)
        {
            // Stays empty when caching is disabled or when no row in the view matches the category
            // ID.
            List<CategoryFactorInfo> BJFLYZXXList = new List<CategoryFactorInfo>();
            BJFLYZCache BJFLYZobj = new BJFLYZCache();
            if (BJFLYZobj.CacheEnabled)
            {
                // The object built above is used only to check CacheEnabled and call GetData; the
                // view is read from the returned object, not from the one constructed.
                BJFLYZobj = BJFLYZobj.GetData(null) as BJFLYZCache;
                // FindRows matches the key against the view's sort key and returns every matching
                // row in view order, so one category can yield several factor links.
                foreach (DataRowView rv in BJFLYZobj.ClassYzLinkSortView.FindRows(sBJFLID))
                {
                    CategoryFactorInfo _BJFLYZXX = GetBJFLYZXXObject(rv.Row);
                    BJFLYZXXList.Add(_BJFLYZXX);

                }
            }
            return BJFLYZXXList;
        }

        //获取某报价分类下的所有因子并按序号排序
        public static List<AdjustFactorInfo> GetBJFLYZOrderByXSXH(string sBJFLID)
        {
            // Each category link is resolved to its full factor record with one GetYZXXByYZID call
            // per link. The list is then sorted by TZYZXXComparer after all lookups finish, so the
            // input order does not matter.
            List<AdjustFactorInfo> YZXXList = new List<AdjustFactorInfo>();
            List<CategoryFactorInfo> BJFLYZXXList = GetBJFLYZXXByBJFLID(sBJFLID);
            if (BJFLYZXXList.Count > 0)
            {
                foreach (CategoryFactorInfo _BJFLYZXX in BJFLYZXXList)
                {
                    AdjustFactorInfo _YZXX = GetYZXXByYZID(_BJFLYZXX.FactorId);
                    YZXXList.Add(_YZXX);
                }
            }
            //对因子进行排序
            YZXXList.Sort(new TZYZXXComparer());           
            return YZXXList;
        }


        //根据当前报价分类ID获取不随产品变的因子ID
        public static string GetPrimaryNodeKey(string sBJFLID)
        {
            List<AdjustFactorInfo> YZXXList = new List<AdjustFactorInfo>();
            // Same category lookup as GetBJFLYZOrderByXSXH but unsorted, so "first match" follows
            // the view order of the category links.
            List<CategoryFactorInfo> BJFLYZXXList = XLBJDUtils.GetBJFLYZXXByBJFLID(sBJFLID);
            if (BJFLYZXXList.Count > 0)
            {
                foreach (CategoryFactorInfo _BJFLYZXX in BJFLYZXXList)
                {
                    AdjustFactorInfo _YZXX = XLBJDUtils.GetYZXXByYZID(_BJFLYZXX.FactorId);
                    // Returns on the first factor whose XLXSTZYZ_TJMDID equals this fixed code.
                    // The key joins trimmed ID and name with "|", e.g. ID " 12 " and name "A "
                    // give "12|A".
                    if (_YZXX.XLXSTZYZ_TJMDID.Equals("100860124"))
                        return _YZXX.XLXSTZYZ_YZID.Trim() + "|" + _YZXX.XLXSTZYZ_YZMC.Trim();
                }
            }
            // An empty string covers three cases: caching disabled, no factors in the category, or
            // no factor with the code.
            return "";
        }
        //根据当前报价分类ID获取随机加价因子ID
        public static string GetSecondaryNodeKey(string sBJFLID)
        {
            List<AdjustFactorInfo> YZXXList = new List<AdjustFactorInfo>();
            // Works like GetPrimaryNodeKey and returns the same "ID|name" format, but matches a
            // different XLXSTZYZ_TJMDID code.
            List<CategoryFactorInfo> BJFLYZXXList = XLBJDUtils.GetBJFLYZXXByBJFLID(sBJFLID);
            if (BJFLYZXXList.Count > 0)
            {
                foreach (CategoryFactorInfo _BJFLYZXX in BJFLYZXXList)
                {
                    AdjustFactorInfo _YZXX = XLBJDUtils.GetYZXXByYZID(_BJFLYZXX.FactorId);
                    if (_YZXX.XLXSTZYZ_TJMDID.Equals("100860162")) //随机产品因子    
                        return _YZXX.XLXSTZYZ_YZID.Trim() + "|" + _YZXX.XLXSTZYZ_YZMC.Trim();
                }
            }
            // An empty string means caching is disabled or no factor carries the code.
            return "";
        }


        //获取系列报价所有因子
        public static Dictionary<string, string> GetALLYZIDDic()
        {
            // Maps each trimmed XLXSTZYZ_YZID to its trimmed XLXSTZYZ_YZMC across the whole factor
            // table, with no filter on XLXSTZYZ_MXBH.
            Dictionary<string, string> aldicYZT = new Dictionary<string, string>();
            TZYZCache YZxxobj = new TZYZCache();
            if (YZxxobj.CacheEnabled)
            {
                YZxxobj = YZxxobj.GetData(null) as TZYZCache;
                for (int i = 0; i < YZxxobj.YieldConfigTable.Rows.Count; i++)
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key, so two rows that
                    // share a trimmed factor ID abort the whole call.
                    aldicYZT.Add(YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim());
                }
            }

            return aldicYZT;
        }

        //获取加减价因子，要做扩充的因子
        public static Dictionary<string, string> GetJzjNodeDictionary()
        {
            // Same build as GetALLYZIDDic, but only rows whose XLXSTZYZ_MXBH trims to "JZJ" are
            // kept.
            Dictionary<string, string> aldicYZT = new Dictionary<string, string>();
            TZYZCache YZxxobj = new TZYZCache();
            if (YZxxobj.CacheEnabled)
            {
                YZxxobj = YZxxobj.GetData(null) as TZYZCache;
                for (int i = 0; i < YZxxobj.YieldConfigTable.Rows.Count; i++)
                {
                    // The comparison is exact and case-sensitive after trimming, so "jzj" is not
                    // taken.
                    if (YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_MXBH"].ToString().Trim() == "JZJ")
                        aldicYZT.Add(YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim());
                }
            }
            return aldicYZT;
        }

        //获取报价单因子，不做扩充的因子
        public static Dictionary<string, string> GetBJDYZIDDic()
        {
            // Same build as GetJzjNodeDictionary, but it keeps rows whose XLXSTZYZ_MXBH trims to
            // "BJD". Rows with any other XLXSTZYZ_MXBH value appear only in GetALLYZIDDic.
            Dictionary<string, string> aldicYZT = new Dictionary<string, string>();
            TZYZCache YZxxobj = new TZYZCache();
            if (YZxxobj.CacheEnabled)
            {
                YZxxobj = YZxxobj.GetData(null) as TZYZCache;
                for (int i = 0; i < YZxxobj.YieldConfigTable.Rows.Count; i++)
                {
                    if (YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_MXBH"].ToString().Trim() == "BJD")
                        aldicYZT.Add(YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), YZxxobj.YieldConfigTable.Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim());
                }
            }

            return aldicYZT;
        }
        //--------客户价格表

        //把数据库的一行转化为相应的体征对象 2019-6-31新增
        private static PriceTableRecord GetJGBMLObject(DataRow row)
        {
            // Copies every listed column into the record as a trimmed string, including the time,
            // validity and quantity fields; nothing is parsed here. DBNull.ToString() yields an
            // empty string, so null columns become "". The row must contain every column named, or
            // the DataRow indexer throws.
            PriceTableRecord _JGBMLXX = new PriceTableRecord();

            _JGBMLXX.QuoteSource = row["XLXSJGB_BJLY"].ToString().Trim();
            _JGBMLXX.Remark = row["XLXSJGB_BZ"].ToString().Trim();
            _JGBMLXX.ProductCatalogId = row["XLXSJGB_CPMLID"].ToString().Trim();
            _JGBMLXX.PriceTableId = row["XLXSJGB_JGBID"].ToString().Trim();
            _JGBMLXX.PriceTableIds = row["XLXSJGB_JGBIDS"].ToString().Trim();
            _JGBMLXX.PriceTableName = row["XLXSJGB_JGBMC"].ToString().Trim();
            _JGBMLXX.PriceCategoryIds = row["XLXSJGB_JGCIDS"].ToString().Trim();
            _JGBMLXX.ReferenceSource = row["XLXSJGB_JJLY"].ToString().Trim();
            _JGBMLXX.CalcRatioMode = row["XLXSJGB_JSBLFS"].ToString().Trim();
            _JGBMLXX.CalcFormula = row["XLXSJGB_JSGS"].ToString().Trim();
            _JGBMLXX.DetailNo = row["XLXSJGB_MXBH"].ToString().Trim();
            _JGBMLXX.AdjustStartTime = row["XLXSJGB_TJKSSJ"].ToString().Trim();
            _JGBMLXX.AdjusterNo = row["XLXSJGB_TJRGH"].ToString().Trim();
            _JGBMLXX.AdjustEndTime = row["XLXSJGB_TJWCSJ"].ToString().Trim();
            _JGBMLXX.AdjustRule = row["XLXSJGB_TJYS"].ToString().Trim();
            _JGBMLXX.AdjustStatus = row["XLXSJGB_TJZT"].ToString().Trim();
            _JGBMLXX.Maintainer = row["XLXSJGB_WHR"].ToString().Trim();
            _JGBMLXX.MaintainerId = row["XLXSJGB_WHRID"].ToString().Trim();
            _JGBMLXX.MaintainTime = row["XLXSJGB_WHSJ"].ToString().Trim();
            _JGBMLXX.SalesAreaIds = row["XLXSJGB_XSQYIDS"].ToString().Trim();
            _JGBMLXX.ValidFrom = row["XLXSJGB_YXQS"].ToString().Trim();
            _JGBMLXX.ValidTo = row["XLXSJGB_YXQZ"].ToString().Trim();
            _JGBMLXX.UnsetPriceSource = row["XLXSJGB_WSJGJSLY"].ToString().Trim();
            _JGBMLXX.MakeQuantity = row["XLXSJGB_ZZSL"].ToString().Trim();
            _JGBMLXX.DetailSortMode = row["XLXSJGB_MXPXFS"].ToString().Trim();
          

            return _JGBMLXX;
        }


        //根据报价账号 明细编号获取价格体征 2019-6-21新增
        public static PriceTableRecord GetPriceRecord(string sJGBID, string sMXBH)
        {
            // When nothing matches or caching is disabled, the caller gets this blank record
            // rather than null.
            PriceTableRecord _JGBMLXX = new PriceTableRecord();
            JGBMLCache obj = new JGBMLCache();
            if (obj.CacheEnabled)
            {
                //cache里面有数据
                obj = obj.GetData(null) as JGBMLCache;
                // The two arguments are joined with a comma and split back into a two-element
                // array to form a composite key. A comma inside either argument would produce more
                // than two key parts.
                string s1 = sJGBID + "," + sMXBH;
                foreach (DataRowView rv in obj.ViewByIdAndDetailNo.FindRows(s1.Split(',')))
                {
                    // If several rows match, each one overwrites the previous record, so the last
                    // row in view order is returned.
                    _JGBMLXX = GetJGBMLObject(rv.Row);
                }
            }
            return _JGBMLXX;
        }

        //根据价格表ID获取价格表信息
        public static PriceTableRecord GetPriceRecordById(string sJGBID)
        {
            // A blank record is returned when no header has this ID or caching is disabled.
            PriceTableRecord _JGBMLXX = new PriceTableRecord();
            JGBMLCache obj = new JGBMLCache();
            if (obj.CacheEnabled)
            {
                //cache里面有数据

                obj = obj.GetData(null) as JGBMLCache;

                // The lookup uses ViewByPriceTableId and the single price-table ID. As in
                // GetPriceRecord, the last matching row wins.
                foreach (DataRowView rv in obj.ViewByPriceTableId.FindRows(sJGBID))
                {
                    _JGBMLXX = GetJGBMLObject(rv.Row);

                }


            }
            return _JGBMLXX;

        }
        //根据明细编号获取相应明细的价格 2019-06-21新增
        public static List<PriceTableRecord> GetPriceRecordList(string sMXBH)
        {
            // Collects every header with the given detail number; the list is empty when none
            // match or caching is disabled.
            List<PriceTableRecord> JGBMLXXList = new List<PriceTableRecord>();

            JGBMLCache obj = new JGBMLCache();
            if (obj.CacheEnabled)
            {
                //cache里面有数据
                obj = obj.GetData(null) as JGBMLCache;
                foreach (DataRowView rv in obj.ViewByDetailNo.FindRows(sMXBH))
                {
                    PriceTableRecord _JGBMLXX = GetJGBMLObject(rv.Row);
                    JGBMLXXList.Add(_JGBMLXX);
                }
            }
            // Sorting runs after loading and regardless of count; JGBIDComparer defines the order.
            JGBMLXXList.Sort(new JGBIDComparer());
            return JGBMLXXList;
        }


        //获取控制相关的信息
        public static DataSet GetControlSettings()
        {
            // Hands back the cached ControlSettingsData DataSet.
            KZXXCache obj = new KZXXCache();
            if (obj.CacheEnabled)
            {
                obj = obj.GetData(null) as KZXXCache;
                return obj.ControlSettingsData;
            }
            // A null result means caching is disabled, so callers must check for null before
            // reading tables.
            return null;
        }




        ///复制价格表
        public static CopyJGBID3Data CopyJGBID3(double dTJ, double dLJ, string sJGBID3, string sBJU002, string sJGBID1, string sXLJGU007)
        {

            // The result carries Success, ErrorMessage and NewJGBID. Early validation failures
            // leave NewJGBID unset.
            CopyJGBID3Data cjob = new CopyJGBID3Data();

            // The decimal count defaults to 5 when sBJU002 is null or empty, and otherwise is
            // parsed and clamped to 0..8. For example, "12" becomes 8 and "-3" becomes 0.
            int iFloatDecimal = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            if (iFloatDecimal < 0) iFloatDecimal = 0;
            else if (iFloatDecimal > 8) iFloatDecimal = 8;
            // One SqlBuilder is reused for every statement, so SQL.Clear() must run before each
            // new statement to drop the earlier text and parameters.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            // The session supplies the user ID and name written to the maintainer columns, and the
            // BJU003 option passed to DoCPJJ.
            CMISproSession mis = CMISproSessionManager.GetCurrentSession();

            SQL.Clear();
            // This lookup runs before validation. When the caller passes a blank sJGBID1, it is
            // filled from the source table's XLXSJGB_JGBIDS column.
            SQL.Add(" select  XLXSJGB_JGBIDS as JGBID1  from XLXSJGB  ");
            SQL.Add(" where XLXSJGB_JGBID = :pJGBID3");
            SQL.ParamByName("pJGBID3").Value = sJGBID3;
            DataSet ds_sourceJGB = DBERP.OpenDataSet(SQL);
            if (ds_sourceJGB.Tables[0].Rows.Count > 0 && sJGBID1.Trim().Equals(""))
                sJGBID1 = ds_sourceJGB.Tables[0].Rows[0]["JGBID1"].ToString().Trim();

            // Checks run in order: zero copper or aluminium price, blank source table, then blank
            // base table. Each one returns before any write or ID generation. The zero test is an
            // exact floating-point comparison.
            if (dTJ == 0 || dLJ == 0)
            {
                cjob.Success = false;
                cjob.ErrorMessage = "铜铝价不能为0！";
                return cjob;

            }
            else if (sJGBID3.Trim().Equals(""))
            {
                cjob.Success = false;
                cjob.ErrorMessage = "被复制价格表为空！";
                return cjob;
            }
            else if (sJGBID1.Trim().Equals(""))
            {
                cjob.Success = false;
                cjob.ErrorMessage = "未对应到所依出厂价！";
                return cjob;
            }


            string sJGBMC = "";

            SQL.Clear();
            // Reads the base table's name. If no row exists, the generated name starts with "-".
            SQL.Add(" select XLXSJGB_JGBMC  from XLXSJGB ");
            SQL.Add(" where XLXSJGB_JGBID = :pJGBID1");
            SQL.ParamByName("pJGBID1").Value = sJGBID1;
            DataSet dsFactoryInfo = DBERP.OpenDataSet(SQL);
            if (dsFactoryInfo.Tables[0].Rows.Count > 0)
                sJGBMC = dsFactoryInfo.Tables[0].Rows[0]["XLXSJGB_JGBMC"].ToString().Trim();
            // Example: base name "P", copper 70000 and aluminium 19000 give "P-" + today's
            // converted date + "调价 铜70000、 铝19000". It is cut to 60 characters when bound.
            sJGBMC = sJGBMC + "-" + CMISproConvert.ConvertDate(System.DateTime.Now) + "调价 铜" + dTJ.ToString() + "、 铝" + dLJ.ToString();

            // The ID is taken before the transaction starts, so on a rollback the catch block
            // still reports it in NewJGBID.
            string sNewJGBID = JGBMLInfo.NextPriceTableId();
            try
            {
                // Every statement up to CommitTrans runs in this transaction, and the catch block
                // rolls all of it back. Exceptions thrown earlier, from the first queries or
                // NextPriceTableId, are not caught here and reach the caller.
                DBERP.BeginTrans();
                //复制价格表头

                SQL.Clear();
                // Copies the header of sJGBID3 under the new ID, with a new name, new maintainer
                // fields and a new valid-from. XLXSJGB_JGBIDS is set to sJGBID1 rather than
                // copied. Columns not listed, such as the adjust and valid-to fields, are not
                // copied.
                SQL.Add("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ,XLXSJGB_JSGS,XLXSJGB_MXBH,XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_XSQYIDS,XLXSJGB_JGBMC,XLXSJGB_JGCIDS,XLXSJGB_CPMLID,XLXSJGB_BJLY,XLXSJGB_JSBLFS,XLXSJGB_JJLY,XLXSJGB_MXPXFS)");
                SQL.Add("select :pNewJGBID,:pYXQS,:pWHRID,:pWHR,:pWHSJ,XLXSJGB_JSGS,XLXSJGB_MXBH,XLXSJGB_TJYS,:pJGBID1,XLXSJGB_XSQYIDS,:pNewJGBMC,XLXSJGB_JGCIDS,XLXSJGB_CPMLID,XLXSJGB_BJLY,XLXSJGB_JSBLFS,XLXSJGB_JJLY,XLXSJGB_MXPXFS from XLXSJGB where XLXSJGB_JGBID=:pJGBID3");
                SQL.ParamByName("pNewJGBID").Value = sNewJGBID;
                SQL.ParamByName("pNewJGBMC").Value = SubStringFunc(sJGBMC, 60);
                SQL.ParamByName("pJGBID1").Value = sJGBID1;
                SQL.ParamByName("pJGBID3").Value = sJGBID3;
                SQL.ParamByName("pWHRID").Value = mis.UserId;
                SQL.ParamByName("pWHR").Value = mis.UserName;
                SQL.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                // When IsDefaultValidFromEnabled is true, valid-from is a fixed date constant
                // instead of today.
                if (JGBMLInfo.IsDefaultValidFromEnabled())
                    SQL.ParamByName("pYXQS").Value = CMISproConvert.ConvertDate(CMISproConvert.StrToDateTime("2099-01-01").Date);
                else
                    SQL.ParamByName("pYXQS").Value = CMISproConvert.ConvertDate(System.DateTime.Today);
                DBERP.ExecSQL(SQL);


                //由于是新的价格表 复制时不用判断是否已存在

                SQL.Clear();
                // Copies every XLXSCLHQ row of the source table to the new ID, keeping prices and
                // validity and restamping the maintainer. The time is bound here as a DateTime,
                // while the header used a converted string.
                SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ)");
                SQL.Add(" select :pNewJGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF, XLXSCLHQ_HSJGF,XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,:pWHRID,:pWHR,:pWHSJ from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID3 ");
                SQL.ParamByName("pNewJGBID").Value = sNewJGBID;
                SQL.ParamByName("pWHR").Value = mis.UserName;
                SQL.ParamByName("pWHRID").Value = mis.UserId;
                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                SQL.ParamByName("pJGBID3").Value = sJGBID3;
                DBERP.ExecSQL(SQL);

                //先维铜铝价格 铜铝价只维铜铝的转供价格


                //取出铜铝备件材料ID
                string sTBJCLID = "", sLBJCLID = "";
                // Fills the copper and aluminium material IDs through the ref arguments; the
                // updates below use these IDs.
                JGBMLInfo.GetTLBJCLID(DBERP, SQL, ref sTBJCLID, ref sLBJCLID);

                // These are the values passed to UpdateJGFLD. Only dWSBJ and dBHSBJ ever get
                // non-zero values, from the entered metal price.
                double dBHSCB = 0, dHSJJ = 0, dWSJJ = 0, dBHSJJ = 0, dBHSBJ = 0, dWSBJ = 0;
                string sWXSM = string.Empty;
                double dHTJG = 0;

                SQL.Clear();
                SQL.Add(" select XLXSBJCL_ZZSL from XLXSBJCL  ");
                SQL.Add(" where XLXSBJCL_BJCLID=:pTBJCLID");
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                DataSet dsResult = DBERP.OpenDataSet(SQL);
                // If no XLXSBJCL row exists for copper, the zero values set at declaration are
                // written by UpdateJGFLD. Otherwise dWSBJ is the entered price divided by 1 plus
                // the XLXSBJCL_ZZSL percentage, rounded to BJCLPriceDecimal. Example: 113 with 13
                // gives 100.
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    double dZZSL = CMISproConvert.StrToFloat(dsResult.Tables[0].Rows[0]["XLXSBJCL_ZZSL"].ToString().Trim());
                    double dWHSJG = NumberUtils.RoundX(dTJ / (1 + dZZSL / 100), BJCLPriceDecimal);
                    // The entered copper price goes into dBHSBJ unchanged, and the divided value
                    // into dWSBJ.
                    dBHSCB = 0; dHSJJ = 0; dWSJJ = 0; dBHSJJ = 0; dWSBJ = dWHSJG; dBHSBJ = dTJ;
                    sWXSM = ""; dHTJG = 0;
                }
                //update表XLJGB_JGFLD  
                PriceFieldInfo.UpdateJGFLD(DBERP, SQL, sNewJGBID, sTBJCLID, dBHSCB, dHSJJ, dWSJJ, dBHSJJ, dWSBJ, dBHSBJ, mis.UserName, mis.UserId, sWXSM, dHTJG);



                SQL.Clear();
                SQL.Add(" select XLXSBJCL_ZZSL from XLXSBJCL  ");
                SQL.Add(" where XLXSBJCL_BJCLID=:pLBJCLID");
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
                DataSet dsResult1 = DBERP.OpenDataSet(SQL);
                // Without this reset, the copper values would be written against the aluminium ID
                // whenever no aluminium XLXSBJCL row exists.
                dBHSCB = 0; dHSJJ = 0; dWSJJ = 0; dBHSJJ = 0; dWSBJ = 0; dBHSBJ = 0;
                sWXSM = ""; dHTJG = 0;
                if (dsResult1.Tables[0].Rows.Count > 0)
                {
                    double dZZSL = CMISproConvert.StrToFloat(dsResult1.Tables[0].Rows[0]["XLXSBJCL_ZZSL"].ToString().Trim());
                    // Same division as for copper, applied to dLJ with the aluminium row's
                    // XLXSBJCL_ZZSL.
                    double dWHSJG = NumberUtils.RoundX(dLJ / (1 + dZZSL / 100), BJCLPriceDecimal);
                    // The variables are reset to 0 above, so UpdateJGFLD runs with zeros when no
                    // aluminium row exists; this block sets the prices when a row is found.
                    dBHSCB = 0; dHSJJ = 0; dWSJJ = 0; dBHSJJ = 0; dWSBJ = dWHSJG; dBHSBJ = dLJ;
                    sWXSM = ""; dHTJG = 0;
                }
                //update表XLJGB_JGFLD  
                PriceFieldInfo.UpdateJGFLD(DBERP, SQL, sNewJGBID, sLBJCLID, dBHSCB, dHSJJ, dWSJJ, dBHSJJ, dWSBJ, dBHSBJ, mis.UserName, mis.UserId, sWXSM, dHTJG);

                //复制价格表因子
                SQL.Clear();
                // Copies the factor links of sJGBID3 to the new table. Unlike the earlier copies,
                // the original XLXSJGBYZ maintainer fields are kept.
                SQL.Add("insert into XLXSJGBYZ(XLXSJGBYZ_JGBID,XLXSJGBYZ_YZID,XLXSJGBYZ_BZ,XLXSJGBYZ_WHR,XLXSJGBYZ_WHRID,XLXSJGBYZ_WHSJ)");
                SQL.Add("               select :pJGBID,XLXSJGBYZ_YZID, XLXSJGBYZ_BZ, XLXSJGBYZ_WHR,XLXSJGBYZ_WHRID,XLXSJGBYZ_WHSJ from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pbeforeJGBID");
                SQL.ParamByName("pJGBID").Value = sNewJGBID;
                SQL.ParamByName("pbeforeJGBID").Value = sJGBID3;
                DBERP.ExecSQL(SQL);
                // The notice is sent inside the try, before CommitTrans.
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGBYZ");//日志通知-XLXSJGBYZ表已更新

                //删除扩充暂存表
                SQL.Clear();
                // Clears any XLXSJGBMX and XLXSJGBYZZ0 rows keyed to the new ID, so the detail
                // insert below starts with no rows for it.
                SQL.Add("delete from XLXSJGBMX where XLXSJGBMX_JGBID = :XLXSJGBMX_JGBID ");
                SQL.ParamByName("XLXSJGBMX_JGBID").Value = sNewJGBID;
                DBERP.ExecSQL(SQL);
                SQL.Clear();
                SQL.Add("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID = :XLXSJGBYZZ0_JGBID ");
                SQL.ParamByName("XLXSJGBYZZ0_JGBID").Value = sNewJGBID;
                DBERP.ExecSQL(SQL);



                //扩充价格体征
                SQL.Clear();
                // Details are copied from the base table sJGBID1, not from sJGBID3. In the select
                // list, XLXSJGBMX_HSJJ, XLXSJGBMX_WSJJ, XLXSJGBMX_HSJJM and XLXSJGBMX_WSJJM take
                // the source's HSBJ, WSBJ, HSBJM and WSBJM values. As a result, both price pairs
                // start equal in the new table.
                SQL.Add("  INSERT INTO XLXSJGBMX( XLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_XH, ");
                SQL.Add("           XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_JLDW, XLXSJGBMX_WHR, XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ, ");
                SQL.Add("           XLXSJGBMX_BZ,XLXSJGBMX_HSJJ, XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM,XLXSJGBMX_XSXH) ");
                SQL.Add("       SELECT :pXLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, ");
                SQL.Add("           XLXSJGBMX_XH,");
                SQL.Add("           XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_JLDW, XLXSJGBMX_WHR, XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ,  ");
                SQL.Add("           XLXSJGBMX_BZ,XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSBJM,XLXSJGBMX_WSBJM,XLXSJGBMX_XSXH");
                SQL.Add("           FROM XLXSJGBMX");
                SQL.Add("           WHERE 1 = 1  ");
                SQL.Add("           AND XLXSJGBMX_JGBID = :pSourceJGBID ");
                SQL.ParamByName("pXLXSJGBMX_JGBID").Value = sNewJGBID;
                SQL.ParamByName("pSourceJGBID").Value = sJGBID1;
                DBERP.ExecSQL(SQL);

                //联动客户价格表因子
                string sMXBH = "", sJSBLFS = "";
                SQL.Clear();
                // Reads back the new header inside the same transaction, which picks up the
                // XLXSJGB_JSBLFS and XLXSJGB_MXBH values copied from sJGBID3. Both stay blank if
                // the row is not found.
                SQL.Add(" select  XLXSJGB_JSBLFS,XLXSJGB_MXBH from XLXSJGB  ");
                SQL.Add(" where XLXSJGB_JGBID=:pJGBID  ");
                SQL.ParamByName("pJGBID").Value = sNewJGBID;
                DataSet ds_sourceJGB_1 = DBERP.OpenDataSet(SQL);
                if (ds_sourceJGB_1.Tables[0].Rows.Count > 0)
                {
                    sMXBH = ds_sourceJGB_1.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                    sJSBLFS = ds_sourceJGB_1.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
                }

                // Recalculates the new table against sJGBID1 with the clamped decimals and the
                // XLXSJGB_JSBLFS mode. DoCPJJ then runs with the detail number and the session's
                // BJU003 option; it must follow this step, since it reuses the same new ID and
                // mode.
                XLBJDCalcUtils.UpdateJGBTJYS_3(DBERP, SQL, sNewJGBID, iFloatDecimal, sJSBLFS, mis.UserId, mis.UserName, sJGBID1, "", 0);
                //生成区域价格表差价体征以及价格
                MaterialMarketPriceList.DoCPJJ(DBERP, sMXBH, sNewJGBID, true, "", "", iFloatDecimal, sJSBLFS, mis.UserId, mis.UserName, 0, mis.GetOption(100860000, "BJU003"));

                // ExpandModelPoints runs only when QueryModelPointConflicts returns no rows for
                // the new table.
                DataSet dsCheck = PriceDetailList.QueryModelPointConflicts(sNewJGBID);
                if (dsCheck.Tables[0].Rows.Count == 0)
                {
                    string sMessage1 = string.Empty, sMessage2 = string.Empty;
                    // The two messages come back by ref. sMessage2 takes precedence over
                    // sMessage1, and Success is still set to true. A caller can therefore see
                    // Success true together with a non-empty ErrorMessage.
                    PriceDetailList.ExpandModelPoints(DBERP, SQL, sNewJGBID, sJSBLFS, iFloatDecimal.ToString(), mis.UserName, mis.UserId, ref sMessage1, ref sMessage2, sXLJGU007);
                    if (!string.IsNullOrEmpty(sMessage2))
                        cjob.ErrorMessage = "但按型号加点对照表扩充失败！原因如下：\r\n" + sMessage2;
                    else if (!string.IsNullOrEmpty(sMessage1))
                        cjob.ErrorMessage = "但按等芯扩充表扩充失败！原因如下：\r\n" + sMessage1;

                    cjob.Success = true;
                    cjob.NewJGBID = sNewJGBID;
                }
                else
                {
                    // Placeholders {0} to {4} are filled from the first conflict row's first five
                    // columns, so that result set needs at least five columns. Success becomes
                    // false here, but CommitTrans below still runs, so the new table stays in the
                    // database.
                    string errorMessage = "若依{0}扩充{1}，将会产生重复产品，比如：{1}、{2}、{3}、{4}，操作终止！";
                    errorMessage = string.Format(errorMessage, dsCheck.Tables[0].Rows[0][0].ToString().Trim(), dsCheck.Tables[0].Rows[0][1].ToString().Trim(), dsCheck.Tables[0].Rows[0][2].ToString().Trim(), dsCheck.Tables[0].Rows[0][3].ToString().Trim(), dsCheck.Tables[0].Rows[0][4].ToString().Trim());
                    cjob.Success = false;
                    cjob.NewJGBID = sNewJGBID;
                    cjob.ErrorMessage = errorMessage;
                }
                // Commit runs on both branches. The XLXSJGB notice follows only after a successful
                // commit.
                DBERP.CommitTrans();
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");//日志通知-XLXSJGB表已更新
            }
            catch (Exception E)
            {
                // Any failure inside the try, including in ExpandModelPoints or UpdateJGBTJYS_3,
                // rolls back every write and reports the exception message.
                DBERP.RollbackTrans();
                cjob.Success = false;
                cjob.NewJGBID = sNewJGBID;
                cjob.ErrorMessage = E.Message;
            }

            return cjob;

        }

        //按比价导出 获取当前备件材料的成本
        public static double GetQuoteCostValue(string sBJDID, string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, bool BJHS, string sJGBJLDW, string sBJU003)
        {
            // Stays 0 when no BJDLJXHDZB row maps this model.
            double dFinCBhz=0; 
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            SQL.Clear();
            SQL.Add(" select BJDLJXHDZB_CLQDXLXHID,BJDLJXHDZB_DYDJID,BJDLJXHDZB_LJJDZ from BJDLJXHDZB ");  
            // Rows whose BJDLJXHDZB_DYDJID is null or a space match any sDYDJID. Because ' ' sorts
            // low, descending order puts a row with the exact sDYDJID ahead of the generic row,
            // and only the first row is used.
            SQL.Add(" where BJDLJXHDZB_BJDXLXHID = :pBJDXLXHID and (isnull(BJDLJXHDZB_DYDJID,' ') = ' ' or isnull(BJDLJXHDZB_DYDJID,' ') = :pDYDJID) order by isnull(BJDLJXHDZB_DYDJID,' ') desc ");
            SQL.ParamByName("pBJDXLXHID").Value = sXLXHID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID; 
            DataSet dsLjInfo = DBERP.OpenDataSet(SQL);
            if (dsLjInfo.Tables[0].Rows.Count > 0)
            {
                // The mapped model ID replaces sXLXHID for the cost and unit lookups. The point
                // value multiplies the final result.
                string sAfterXLXHID = dsLjInfo.Tables[0].Rows[0]["BJDLJXHDZB_CLQDXLXHID"].ToString().Trim();
                double dAfterLJJDZ = CMISproConvert.StrToFloat(dsLjInfo.Tables[0].Rows[0]["BJDLJXHDZB_LJJDZ"].ToString().Trim());

                Dictionary<string, double> cb = new Dictionary<string, double>();
                // Set to -1 only on the GetCLCB_BJRHQ path when it reports JgIsZero as 1, which
                // makes the returned cost negative.
                double iFlag = 1;

                //如果当前报价单在备件请单中单号已存在 取 生成备件成本体征表里面的成本
                SQL.Clear();
                // The existence of any XLXSBJDCLHQ row for this quote decides which cost source is
                // used.
                SQL.Add(" select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID = :pBJDID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                if (DBERP.OpenDataSet(SQL).Tables[0].Rows.Count > 0)
                {
                    cb = GetCLCB_BJDHQ(sBJDID, sBJRQ, sAfterXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }

                else
                {
                    cb = GetCLCB_BJRHQ(sBJRQ, sAfterXLXHID, sXLGGID, sXLBZID, sDYDJID );
                    // The dictionary must contain "JgIsZero", or the indexer throws
                    // KeyNotFoundException. The GetCLCB_BJDHQ branch never reads this key.
                    bool bJgZero = (cb["JgIsZero"] == 1 ? true : false);
                    if (bJgZero) iFlag = -1;

                }
                //取得含税成本
                if (BJHS)
                {
                    // BJHS picks the "CLCB" key, while the other branch reads "WSCLCB"; whichever
                    // key is read must exist.
                    dFinCBhz = cb["CLCB"] * iFlag;
                }
                //取得未税成本
                else
                {
                    dFinCBhz = cb["WSCLCB"] * iFlag;
                }
                //计量单位换算比例
                double dRate = GetJLDWHSBL_JG(sBJU003, sJGBJLDW,sBJU003, sAfterXLXHID, sXLGGID, sXLBZID, sDYDJID);

                // The result is cost × iFlag × unit ratio × point value. Example: CLCB 200, iFlag
                // 1, ratio 0.001 and point value 1.05 give 0.21. sBJU003 is passed to
                // GetJLDWHSBL_JG in two argument positions.
                dFinCBhz = dFinCBhz * dRate * dAfterLJJDZ;
            }

            return dFinCBhz;
        }


        //根据报价单型号及电压等级ID 获取材料清单对应的型号以及加点值
        public static void GetLinkedQuoteLimit(string sDYDJID,ref string sXLXHID, ref double dLJJDZ)
        {
            // Runs the same query as GetQuoteCostValue. sXLXHID is both input and output: it holds
            // the quote model on entry.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            SQL.Clear();
            SQL.Add(" select BJDLJXHDZB_CLQDXLXHID,BJDLJXHDZB_DYDJID,BJDLJXHDZB_LJJDZ from BJDLJXHDZB ");  
            SQL.Add(" where BJDLJXHDZB_BJDXLXHID = :pBJDXLXHID and (isnull(BJDLJXHDZB_DYDJID,' ') = ' ' or isnull(BJDLJXHDZB_DYDJID,' ') = :pDYDJID) order by isnull(BJDLJXHDZB_DYDJID,' ') desc ");
            SQL.ParamByName("pBJDXLXHID").Value = sXLXHID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID; 
            DataSet dsLjInfo = DBERP.OpenDataSet(SQL);
            // When no row matches, both ref values keep whatever the caller passed in.
            if (dsLjInfo.Tables[0].Rows.Count > 0)
            {
                // Only the first row is used, which is the exact-match row when one exists.
                sXLXHID = dsLjInfo.Tables[0].Rows[0]["BJDLJXHDZB_CLQDXLXHID"].ToString().Trim();
                dLJJDZ = CMISproConvert.StrToFloat(dsLjInfo.Tables[0].Rows[0]["BJDLJXHDZB_LJJDZ"].ToString().Trim());
            }
        }

        //按设置的小数点位数 四舍五入
        public static double RoundSZ(double dSZ, int dBLWS)
        {
            // Zero or more decimal places go straight to RoundX.
            if (dBLWS >= 0) return NumberUtils.RoundX(dSZ, dBLWS);

            //如果传过来是负数 四舍5入到十位76.25 -1 =>80
            //76.25/10 = 7.625 => 7.625 四舍五入 =》8 * 10
            //如果传过来是负数 四舍5入到百位  1835 -2 =>1800
            double dOneSZ = Math.Pow(10, -1 * dBLWS);
            // For negative dBLWS, the value is scaled down by 10^-dBLWS, rounded to a whole number
            // and scaled back. Example: 7449 with -3 gives 7.449, then 7, then 7000.
            double dstrObj = NumberUtils.RoundX(dSZ / dOneSZ, 0);
            return dstrObj * dOneSZ;
        }


    }

}

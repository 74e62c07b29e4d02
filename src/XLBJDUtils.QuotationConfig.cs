/*
 * Reads quotation configuration, price-table detail rows and factor records, either from in-memory
 * caches or straight from the DBERP database, and turns each DataRow into a typed object whose
 * fields are all trimmed strings. GetQuotationConfig is the hub for configuration: the small
 * accessors each fetch a whole config record by a fixed key, mostly 100860000, and ask it one
 * question. Factor lookups go through GetYZXXByYZID, which both the code-driven list and the
 * price-table list call once per factor id before sorting. No state is kept between calls: each
 * cached lookup builds a new cache object and calls GetData again, and the SQL methods open a new
 * dataset every time.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public partial class XLBJDUtils
    {
        #region XLXSBJPZXX

        /// <summary>
        /// Maps one configuration row onto a BidFormConfig, copying every column as text. Each
        /// value goes through ToString and Trim, so a DBNull column becomes an empty string and
        /// padded values lose their surrounding whitespace. No value is parsed or checked here, so
        /// numeric and flag settings stay strings and callers decide how to read them. Every column
        /// name must exist in the row's table, because the DataRow indexer throws on an unknown
        /// column; a table missing any one of them makes the whole mapping fail instead of leaving
        /// one field empty.
        /// </summary>
        private static BidFormConfig GetObject(DataRow row)
        {
            BidFormConfig obj = new BidFormConfig();
            // Column names and property names are paired by hand on each line, and nothing checks
            // the pairing at compile time, so renaming a column means changing its string literal
            // here.
            obj.DetailBidCalcMode = row["XLXSBJPZ_ALMXZBJCL"].ToString().Trim();
            obj.AppCalcMethod = row["XLXSBJPZ_APPCJSXFS"].ToString().Trim();
            obj.SimilarItemCustomerNameSurcharge = row["XLXSBJPZ_BAXMKHMCCF"].ToString().Trim();
            obj.SimilarItemNameSurcharge = row["XLXSBJPZ_BAXMMCCF"].ToString().Trim();
            obj.SimilarItemNameSameSurcharge = row["XLXSBJPZ_BAXMMCTXYCF"].ToString().Trim();
            obj.VersionSerialNo = row["XLXSBJPZ_BBYSXH"].ToString().Trim();
            obj.BidCategoryIds = row["XLXSBJPZ_BJFLIDS"].ToString().Trim();
            obj.BidSubmitMode = row["XLXSBJPZ_BJSFTJFS"].ToString().Trim();
            obj.BidAdditionalSubmitMode = row["XLXSBJPZ_BJXFTJFS"].ToString().Trim();
            obj.StaffList = row["XLXSBJPZ_BMYSLIST"].ToString().Trim();
            obj.MaterialFeeMethod = row["XLXSBJPZ_CLYLZJFS"].ToString().Trim();
            obj.ProductSurcharge = row["XLXSBJPZ_CPCF"].ToString().Trim();
            obj.ProductSurchargeRatio = row["XLXSBJPZ_CPCFBL"].ToString().Trim();
            obj.ProductSurchargeFormula = row["XLXSBJPZ_CPCFGS"].ToString().Trim();
            obj.ProductCategoryIds = row["XLXSBJPZ_CPMLIDS"].ToString().Trim();
            obj.ProductQuantitySurcharge = row["XLXSBJPZ_CPSLCF"].ToString().Trim();
            obj.ProductQuantitySurchargeFormula = row["XLXSBJPZ_CPSLCFGS"].ToString().Trim();
            obj.ProductSurchargeSeriesFlag = row["XLXSBJPZ_CPCFXLBZ"].ToString().Trim();
            obj.AttachmentFilter = row["XLXSBJPZ_FJSCGS"].ToString().Trim();
            obj.PaymentFieldCategory = row["XLXSBJPZ_FKSZDSCGCXM"].ToString().Trim();
            obj.AuxiliaryCategoryFlag = row["XLXSBJPZ_FZCHYZZ"].ToString().Trim();
            obj.BidUnitSubtotal = row["XLXSBJPZ_BJDWQFZ"].ToString().Trim();
            obj.LargeQuantityThreshold = row["XLXSBJPZ_GGJQSX"].ToString().Trim();
            obj.PeerRoleId = row["XLXSBJPZ_HJYROLEID"].ToString().Trim();
            obj.PriceTableId = row["XLXSBJPZ_JGBID"].ToString().Trim();
            obj.InvoiceSplitFlag = row["XLXSBJPZ_JGBJJFP"].ToString().Trim();
            obj.MeasureConversionPolicy = row["XLXSBJPZ_JLTZHCP"].ToString().Trim();
            obj.PriceTableDefaultAttribute = row["XLXSBJPZ_JGBMRBSX"].ToString().Trim();
            obj.MeasureUnits = row["XLXSBJPZ_JLDWS"].ToString().Trim();
            obj.CustomerTitle = row["XLXSBJPZ_KHBT"].ToString().Trim();
            obj.CustomerSource = row["XLXSBJPZ_KHJSLY"].ToString().Trim();
            obj.CustomerNameSurcharge = row["XLXSBJPZ_KHMCCF"].ToString().Trim();
            obj.CustomerNotificationRule = row["XLXSBJPZ_KHTXYXZ"].ToString().Trim();
            obj.DiscountEnterCode = row["XLXSBJPZ_KSDREJCD"].ToString().Trim();
            obj.CustomerDiscountValueId = row["XLXSBJPZ_KSDYZID"].ToString().Trim();
            obj.DiscountValueType = row["XLXSBJPZ_KSDYZZLX"].ToString().Trim();
            obj.ListMaterialId = row["XLXSBJPZ_LBJCLID"].ToString().Trim();
            obj.CombinedMaterialId = row["XLXSBJPZ_LHJBJCLID"].ToString().Trim();
            obj.IndirectSupplyMaterialId = row["XLXSBJPZ_LDTGSCLID"].ToString().Trim();
            obj.TargetId = row["XLXSBJPZ_MDID"].ToString().Trim();
            obj.DefaultUnitPrice = row["XLXSBJPZ_MRDYDJ"].ToString().Trim();
            obj.DefaultGrossMargin = row["XLXSBJPZ_MRGXLR"].ToString().Trim();
            obj.DefaultCalcMode = row["XLXSBJPZ_MRJSFS"].ToString().Trim();
            obj.DefaultSeriesId = row["XLXSBJPZ_MRXLBZID"].ToString().Trim();
            obj.BatchCondition = row["XLXSBJPZ_PLTJKXX"].ToString().Trim();
            obj.ProductAuxCalc = row["XLXSBJPZ_QYBJCPFZJS"].ToString().Trim();
            obj.DataSourceBidProduct = row["XLXSBJPZ_SJJLYBJCP"].ToString().Trim();
            obj.SuperiorRoleId = row["XLXSBJPZ_SJYROLEID"].ToString().Trim();
            obj.ProjectArchiveLink = row["XLXSBJPZ_SQXMBAGL"].ToString().Trim();
            obj.ThreeVersionPaymentFlag = row["XLXSBJPZ_TBFKZ3BB"].ToString().Trim();
            obj.BaseMaterialId = row["XLXSBJPZ_TBJCLID"].ToString().Trim();
            obj.DirectSupplyMaterialId = row["XLXSBJPZ_TDTGSCLID"].ToString().Trim();
            obj.BidEntryFormula = row["XLXSBJPZ_ZBLRGS"].ToString().Trim();
            obj.ExchangeAllowedFlag = row["XLXSBJPZ_THSFTGKBXH"].ToString().Trim();
            obj.SubmitRequirePriceTable = row["XLXSBJPZ_TJBXYGHJGML"].ToString().Trim();
            obj.AdjustRatioValueId = row["XLXSBJPZ_TZBLYZID"].ToString().Trim();
            obj.AdjustRatioValueType = row["XLXSBJPZ_TZBLYZZLX"].ToString().Trim();
            obj.ExternalBrandRequirement = row["XLXSBJPZ_WBPPZXSX"].ToString().Trim();
            obj.Modifier = row["XLXSBJPZ_WHR"].ToString().Trim();
            obj.ModifierId = row["XLXSBJPZ_WHRID"].ToString().Trim();
            obj.ModifiedTime = row["XLXSBJPZ_WHSJ"].ToString().Trim();
            obj.WxCompanyPriceTableId = row["XLXSBJPZ_WXHYJGBID"].ToString().Trim();
            obj.SpecSurcharge = row["XLXSBJPZ_XHGGCF"].ToString().Trim();
            obj.SpecSurchargeRatio = row["XLXSBJPZ_XHGGCFBL"].ToString().Trim();
            obj.SmallQuantityThreshold = row["XLXSBJPZ_XHJQSX"].ToString().Trim();
            obj.SubordinateRoleId = row["XLXSBJPZ_XJYROLEID"].ToString().Trim();
            obj.ProjectTitle = row["XLXSBJPZ_XMBT"].ToString().Trim();
            obj.ProjectSource = row["XLXSBJPZ_XMJSLY"].ToString().Trim();
            obj.ProjectCustomerNameLimit = row["XLXSBJPZ_XMKHMCXZ"].ToString().Trim();
            obj.ProjectNameSurcharge = row["XLXSBJPZ_XMMCCF"].ToString().Trim();
            obj.ProjectNameAdditionalSurcharge = row["XLXSBJPZ_XMMCCZCF"].ToString().Trim();
            obj.ProjectNameSurchargeFormula = row["XLXSBJPZ_XMMCCZCFGS"].ToString().Trim();
            obj.ProjectNameSpecialSurcharge = row["XLXSBJPZ_XMMCTSCZ"].ToString().Trim();
            obj.SalesProductCategory = row["XLXSBJPZ_XSCPML"].ToString().Trim();
            obj.CustomerRequirement = row["XLXSBJPZ_XZKHYQ"].ToString().Trim();
            obj.DetailSelectionInfo = row["XLXSBJPZ_XZMXKXX"].ToString().Trim();
            obj.ProjectRequirement = row["XLXSBJPZ_XZXMYQ"].ToString().Trim();
            obj.NotifyAccessList = row["XLXSBJPZ_YJTZRYLIST"].ToString().Trim();
            obj.ProductCostFormula1 = row["XLXSBJPZ_YSCPCLCBGS1"].ToString().Trim();
            obj.SplitUnitEnabled = row["XLXSBJPZ_YXFCDJLDW"].ToString().Trim();
            obj.FieldDeptIds = row["XLXSBJPZ_ZDBMIDS"].ToString().Trim();
            obj.AutoAcceptRate = row["XLXSBJPZ_ZDRGHS"].ToString().Trim();
            obj.CustomMeasureUnits = row["XLXSBJPZ_ZDYJLDWS"].ToString().Trim();
            obj.AutoField = row["XLXSBJPZ_ZDZD"].ToString().Trim();
            obj.NetStockAdjustFieldIds = row["XLXSBJPZ_WLQSTZBMIDS"].ToString().Trim();
            obj.NetStockAdjustFormula = row["XLXSBJPZ_WLQSTZRGHS"].ToString().Trim();
            obj.PriceTableAdjustFieldIds = row["XLXSBJPZ_JGPSTZBMIDS"].ToString().Trim();
            obj.PriceTableAdjustFormula = row["XLXSBJPZ_JGPSTZRGHS"].ToString().Trim();
            obj.PeriodAdjustMin = row["XLXSBJPZ_BQKTZZDXJ"].ToString().Trim();
            obj.PeriodAdjustPrice = row["XLXSBJPZ_BQKTZBJ"].ToString().Trim();
            obj.ContactSurcharge = row["XLXSBJPZ_KHLXRCF"].ToString().Trim();
            obj.PhoneSurcharge = row["XLXSBJPZ_LXDHCF"].ToString().Trim();
            obj.OutlierPriceRule = row["XLXSBJPZ_YCJGXGLM"].ToString().Trim();
            obj.ProductFloatSurcharge = row["XLXSBJPZ_CPFDCF"].ToString().Trim();
            obj.DetailNameRatio = row["XLXSBJPZ_MXTMCBL"].ToString().Trim();
            obj.DetailFloatPoints = row["XLXSBJPZ_MXFDS"].ToString().Trim();
            obj.UpFloatSurchargeRatio = row["XLXSBJPZ_XYFDSCFBL"].ToString().Trim();
            obj.DownFloatSurchargeRatio = row["XLXSBJPZ_DYFDSCFBL"].ToString().Trim();
            obj.EffectiveAdjustResponsible = row["XLXSBJPZ_YXTZCZBFZR"].ToString().Trim();
            obj.DefaultTaskOwner = row["XLXSBJPZ_MRZDR"].ToString().Trim();
            obj.AutoFieldUsage = row["XLXSBJPZ_ZDZDYF"].ToString().Trim();
            obj.AutoFieldType = row["XLXSBJPZ_ZDZDLX"].ToString().Trim();
            obj.AutoConfirmTaskId = row["XLXSBJPZ_ZDQRWPID"].ToString().Trim();
            obj.BidYear = row["XLXSBJPZ_BJY"].ToString().Trim();
            obj.CustomerNameItemSurcharge = row["XLXSBJPZ_KHMCXMMCCF"].ToString().Trim();
            obj.ProductQuantitySurchargeRatio = row["XLXSBJPZ_CPSLCFBL"].ToString().Trim();
            obj.RecordSummaryMethod = row["XLXSBJPZ_JLXJXXHZFS"].ToString().Trim();
            obj.ReserveAutoDetailFlag = row["XLXSBJPZ_YLZDMXTZ"].ToString().Trim();
            obj.BidQuantityDefaultValue = row["XLXSBJPZ_BJSLMRYZ"].ToString().Trim();
            obj.WholesaleBidPrice = row["XLXSBJPZ_PFBJRBJ"].ToString().Trim();
            obj.PaymentLogisticsMatch = row["XLXSBJPZ_FKWLPPTX"].ToString().Trim();
            obj.StandardMatchKey = row["XLXSBJPZ_BZDPPDY"].ToString().Trim();
            obj.SalesSupplyCustomer = row["XLXSBJPZ_XSGYKH"].ToString().Trim();
            obj.MeasureBidCompleteTime = row["XLXSBJPZ_JLBJWCSJ"].ToString().Trim();
            obj.SalesStandardInfo = row["XLXSBJPZ_XSZBXX"].ToString().Trim();
            obj.PriceControlField = row["XLXSBJPZ_JGFKZD"].ToString().Trim();
            obj.CustomerLevelControlField = row["XLXSBJPZ_KHJFKZD"].ToString().Trim();
            obj.PriceTableGroupControlField = row["XLXSBJPZ_JGBJGFKZD"].ToString().Trim();
            obj.DefaultProductUse = row["XLXSBJPZ_MRCPYT"].ToString().Trim();
            obj.SalesPositionList = row["XLXSBJPZ_XSPWQD"].ToString().Trim();
            obj.ExternalBidDecimalPlaces = row["XLXSBJPZ_WBBJDJXYS"].ToString().Trim();
            obj.BidRoundingRule = row["XLXSBJPZ_QYBJDXTH"].ToString().Trim();
            obj.ExternalBidOperator = row["XLXSBJPZ_WBBJDDRYZ"].ToString().Trim();
            obj.EffectiveWithdrawalCap = row["XLXSBJPZ_YXQCPWL"].ToString().Trim();
            obj.TabProductLabelSymbol = row["XLXSBJPZ_TCPBSYS"].ToString().Trim();
            obj.ProductLabelSymbol = row["XLXSBJPZ_LCPBSYS"].ToString().Trim();
            obj.CustomerNameSalesRatio = row["XLXSBJPZ_KHMCXSBL"].ToString().Trim();
            obj.DisplayBidLevel = row["XLXSBJPZ_GXXSBJXDWL"].ToString().Trim();
            obj.ConsumptionFeeInput = row["XLXSBJPZ_XHZJSR"].ToString().Trim();
            obj.AuxiliaryInputColumn = row["XLXSBJPZ_FZNRDRLM"].ToString().Trim();
            obj.SubmitGroupSplitRatio = row["XLXSBJPZ_TJGBFZBLBJ"].ToString().Trim();
            obj.PolicySurcharge = row["XLXSBJPZ_ZCCF"].ToString().Trim();
            obj.PrepaidCalcFormula = row["XLXSBJPZ_YFJSGS"].ToString().Trim();
            obj.AverageQualityPriceFlag = row["XLXSBJPZ_PJZLSFJRYZ"].ToString().Trim();
            obj.RepeatProductTagFlag = row["XLXSBJPZ_CFCPBQFBZ"].ToString().Trim();
            obj.AdjustTargetCustomer = row["XLXSBJPZ_BCYZDKH"].ToString().Trim();
            obj.AdjustTargetItem = row["XLXSBJPZ_BCYZDXM"].ToString().Trim();
            obj.ProcessPriceDecimalPlaces = row["XLXSBJPZ_CLJGXSWS"].ToString().Trim();
            // Every property has now been assigned a string, possibly empty, so no field of the
            // returned object is left unset by this method.
            return obj;
        }

        /// <summary>
        /// 通过报价单配置表主键获取记录
        /// </summary>
        /// <param name="iMDID"></param>
        /// <returns></returns>
        public static BidFormConfig GetQuotationConfig(int iMDID)
        {
            // Starts from an empty config so callers always receive a non-null object; when the
            // cache is off or no row has this key, every property keeps what BidFormConfig's
            // constructor gives it.
            BidFormConfig obj = new BidFormConfig();
            // A new cache object is built on every call and is used only to test CacheEnabled and
            // to obtain the populated instance from GetData.
            QuotationConfigCache cache = new QuotationConfigCache();
            if (cache.CacheEnabled)
            {
                // The local is replaced by what GetData returns before the view is read; the
                // explicit cast throws InvalidCastException if GetData returns some other type.
                cache = (QuotationConfigCache)cache.GetData();
                // FindRows returns all rows whose sort key equals iMDID. Each match overwrites
                // obj, so with duplicate keys the last row in view order wins, and with no match
                // the empty object from above is returned.
                foreach (DataRowView rowView in cache.PriceSettingsByMdid.FindRows(iMDID))
                {
                    obj = GetObject(rowView.Row);
                }
            }
            return obj;
        }

        /// <summary>
        /// 计量单位数
        /// </summary>
        public static string GetJLDWS()
        {
            // Each accessor runs the full lookup and mapping again on every call, so reading
            // several settings in a row repeats that work once per setting.
            return GetQuotationConfig(100860000).GetJLDWS();
        }

        /// <summary>
        /// 是否使用项目产品目录
        /// </summary>
        public static bool ExistXSCPML()
        {
            // When key 100860000 has no row, this question is put to an empty config object rather
            // than failing.
            return GetQuotationConfig(100860000).ExistXSCPML();
        }

        /// <summary>
        /// 是否使用供应客户
        /// </summary>
        public static bool ExistSupplyCustomer()
        {
            // Reads the same record as the neighbouring accessors; the answer comes entirely from
            // BidFormConfig's HasSupplyCustomer.
            return GetQuotationConfig(100860000).HasSupplyCustomer();
        }

        /// <summary>
        /// 是否产生附件框
        /// </summary>
        /// <returns></returns>
        public static string GetAttDocFilter()
        {
            // Uses key 100860061 instead of the shared default, so this setting comes from a
            // separate configuration record.
            return GetQuotationConfig(100860061).GetAttDocFilter();
        }

        /// <summary>
        /// 获取明细项目计算方式
        /// </summary>
        /// <returns></returns>
        public static string GetQuoteSummaryMode()
        {
            // This summary-mode getter returns the bid submit mode, while GetQuoteDetailMode below
            // returns the additional submit mode.
            return GetQuotationConfig(100860000).GetBidSubmitMode();
        }

        /// <summary>
        /// 获取小计项目计算方式
        /// </summary>
        /// <returns></returns>
        public static string GetQuoteDetailMode()
        {
            return GetQuotationConfig(100860000).GetBidAdditionalSubmitMode();
        }

        /// <summary>
        /// 获取报价费用可以使用的运算符
        /// </summary>
        /// <param name="iPZMDID"></param>
        /// <returns></returns>
        public static string GetBMYSLIST(int iPZMDID)
        {
            // Unlike its neighbours, the record key comes from the caller, so each configuration
            // record can supply its own list.
            return GetQuotationConfig(iPZMDID).GetBMYSLIST();
        }

        /// <summary>
        /// 获取缺省包装标准ID
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultXLBZID()
        {
            // Returns the default series id of record 100860000 through BidFormConfig's own
            // accessor.
            return GetQuotationConfig(100860000).GetDefaultXLBZID();
        }

        /// <summary>
        /// 获取打印表头备注
        /// </summary>
        /// <returns></returns>
        public static string GetPLTJKXX()
        {
            return GetQuotationConfig(100860000).GetPLTJKXX();
        }

        /// <summary>
        /// 获取是否统计报效与国家毛利
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <returns></returns>
        public static bool HasSummaryItemForGroup(string sJGBID)
        {
            // The result stays false unless the configured value is non-empty and contains the
            // price table's TJYS text.
            bool bResult = false;
            string sTJBXYGHJGML = "";
            //首先获取价格表的统计系数            
            string sTJYS = "";
            // The query goes straight to the DBERP database, bypassing the caches, so it reads
            // current table contents on every call.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            // Only rows for this JGBID whose MXBH equals 'JGB' are selected; the id is bound as
            // the named parameter pJGBID rather than joined into the SQL text.
            SQL.Add(" select XLXSJGB_TJYS from XLXSJGB where XLXSJGB_JGBID =:pJGBID and XLXSJGB_MXBH = 'JGB' ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = DB.OpenDataSet(SQL);
            // The row-count check avoids indexing Rows[0] on an empty result; only the first row
            // is read, and if none matches sTJYS stays empty.
            if (ds.Tables[0].Rows.Count > 0)
            {
                sTJYS = ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
            }
            // Record 100860018 is also the one GetCPLJGS reads; its value has already been trimmed
            // by GetObject.
            BidFormConfig config = GetQuotationConfig(100860018);
            if (!string.IsNullOrEmpty(config.SubmitRequirePriceTable))
                sTJBXYGHJGML = config.SubmitRequirePriceTable;
            // Contains is a plain substring test, not a list lookup: with the setting "A12,B3", a
            // TJYS of "12" or just "1" both match while "C" does not. When no price-table row was
            // found, sTJYS is empty and Contains of an empty string is true, so the result is then
            // true for any non-empty setting.
            if (!sTJBXYGHJGML.Equals("") && sTJBXYGHJGML.Contains(sTJYS))
            {
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// 计量单位转为英文缩写
        /// </summary>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static string GetDefaultBJU003(string sBJU003)
        {
            // Ordinal, exact comparison: only the two literal unit names are mapped, so 千米 gives
            // Km and 米 gives M, while any other text, including either name with surrounding
            // spaces, is returned unchanged. A null argument throws NullReferenceException because
            // Equals is called on it.
            if (sBJU003.Equals("千米")) return "Km";
            else if (sBJU003.Equals("米")) return "M";
            else return sBJU003;
        }

        /// <summary>
        /// 返回空格信息
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string FetEmptyStr(string str)
        {
            // Blank means empty after Trim, so "" and "   " both return a single space, while " a
            // " comes back as is, untrimmed. A null argument throws NullReferenceException at
            // Trim.
            if (str.Trim().Equals(""))
            {
                return " ";
            }
            return str;
        }

        /// <summary>
        /// 取产品路径成本格式
        /// </summary>
        /// <returns></returns>
        public static string GetCPLJGS()
        {
            // The default "1" applies when record 100860018 is absent or its value is empty;
            // because GetObject trims, a whitespace-only value also falls back to "1".
            string bResult = "1";
            BidFormConfig config = GetQuotationConfig(100860018);
            if (!string.IsNullOrEmpty(config.ProductCostFormula1))
                bResult = config.ProductCostFormula1;
            return bResult;
        }
        #endregion

        #region XLXSJGBMX

        /// <summary>
        /// 从价格表明细表获取最高首要序号
        /// </summary>
        /// <param name="sXLXHID">系列型号ID</param>
        /// <param name="sXLGGID">系列规格ID</param>
        /// <param name="sXLBZID">系列标准ID</param>
        /// <param name="sDYDJID">多语种ID</param>
        /// <param name="sJGBID">价格表ID</param>
        /// <param name="iSYXH">输出最高首要序号</param>
        /// <param name="dYSJDZ">输出运算基点值</param>
        /// <param name="dCLCBYSJDZ">输出材料成本运算基点值</param>
        /// <returns>存在还是不存在</returns>
        public static bool ExistedSYJGBMX(string sXLXHID, string sXLGGID, string sXLBZID,
            string sDYDJID, string sJGBID, ref int iSYXH, ref double dYSJDZ, ref double dCLCBYSJDZ)
        {
            //构建SQL明细
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            // All five ids must match exactly; each one is bound as a named parameter.
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Add("select XLXSJGBMX_SYXH,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ ");
            SQL.Add("from XLXSJGBMX ");
            SQL.Add("where  XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID and XLXSJGBMX_JGBID=:pJGBID ");
            //赋参数值
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pXLGGID").Value = sXLGGID;
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            SQL.ParamByName("pJGBID").Value = sJGBID;
            // The query has no ORDER BY, so when several rows match, which one arrives first and
            // gets read is up to the database.
            DataSet ds = DB.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                iSYXH = CMISproConvert.StrToInt(ds.Tables[0].Rows[0]["XLXSJGBMX_SYXH"].ToString().Trim());
                dYSJDZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_YSJDZ"].ToString().Trim());
                dCLCBYSJDZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_CLCBYSJDZ"].ToString().Trim());
                // A stored zero is replaced by 1, so a found row never yields 0 for either base
                // value; for example a stored 0 becomes 1 while 2.5 stays 2.5.
                if (dYSJDZ == 0) dYSJDZ = 1;
                if (dCLCBYSJDZ == 0) dCLCBYSJDZ = 1;
            }
            // The result depends only on iSYXH after the query. If no row matched, all three ref
            // values keep what the caller passed in, so a caller passing a non-zero iSYXH gets
            // true even without a match, while passing 0 makes false mean not found. A found row
            // whose SYXH converts to 0 also returns false, with the base values already
            // overwritten.
            if (iSYXH == 0) return false;
            else return true;
        }

        /// <summary>
        /// 从价格表明细表获取型号规格信息
        /// </summary>
        /// <param name="sJGBID">价格表ID</param>
        /// <param name="iSYXH">输出最高首要序号</param>
        /// <param name="sXLXHID">系列型号ID</param>
        /// <param name="sXLGGID">系列规格ID</param>
        /// <param name="sXLBZID">系列标准ID</param>
        /// <param name="sDYDJID">多语种ID</param>
        public static void GetPriceDetailByOrdinal(string sJGBID, int iSYXH, ref string sXLXHID, ref string sXLGGID, ref string sXLBZID, ref string sDYDJID)
        {
            //构建SQL明细
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Add("select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID ");
            SQL.Add("from XLXSJGBMX ");
            // Rows are matched on the XH column, not the SYXH column that ExistedSYJGBMX reads,
            // with the caller's ordinal as the value.
            SQL.Add("where  XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=:pXH ");
            //赋参数值
            SQL.ParamByName("pXH").Value = iSYXH;
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = DB.OpenDataSet(SQL);
            // Only the first matching row is read. If none matches, all four ref strings are left
            // exactly as the caller passed them, so a miss can be told apart only if they were
            // seeded with recognisable values.
            if (ds.Tables[0].Rows.Count > 0)
            {
                sXLXHID = ds.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim();
                sXLGGID = ds.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim();
                sXLBZID = ds.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim();
                sDYDJID = ds.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Trim();
            }
        }
        #endregion

        #region XLXSTZYZ

        /// <summary>
        /// Copies 23 factor columns into same-named properties as trimmed strings; as in GetObject,
        /// DBNull becomes an empty string and a missing column throws.
        /// </summary>
        private static AdjustFactorInfo GetYZXXObject(DataRow row)
        {
            AdjustFactorInfo obj = new AdjustFactorInfo();
            obj.XLXSTZYZ_ABJCPJYYZZ = row["XLXSTZYZ_ABJCPJYYZZ"].ToString().Trim();
            obj.XLXSTZYZ_BCYTJ = row["XLXSTZYZ_BCYTJ"].ToString().Trim();
            obj.XLXSTZYZ_BJCLID = row["XLXSTZYZ_BJCLID"].ToString().Trim();
            obj.XLXSTZYZ_FGQCP = row["XLXSTZYZ_FGQCP"].ToString().Trim();
            obj.XLXSTZYZ_HCBZ = row["XLXSTZYZ_HCBZ"].ToString().Trim();
            obj.XLXSTZYZ_JGBID = row["XLXSTZYZ_JGBID"].ToString().Trim();
            obj.XLXSTZYZ_JJFS = row["XLXSTZYZ_JJFS"].ToString().Trim();
            obj.XLXSTZYZ_MINC = row["XLXSTZYZ_MINC"].ToString().Trim();
            obj.XLXSTZYZ_MRTJFW = row["XLXSTZYZ_MRTJFW"].ToString().Trim();
            obj.XLXSTZYZ_MRZ = row["XLXSTZYZ_MRZ"].ToString().Trim();
            obj.XLXSTZYZ_MXBH = row["XLXSTZYZ_MXBH"].ToString().Trim();
            obj.XLXSTZYZ_TJLX = row["XLXSTZYZ_TJLX"].ToString().Trim();
            obj.XLXSTZYZ_TJMDID = row["XLXSTZYZ_TJMDID"].ToString().Trim();
            obj.XLXSTZYZ_TJYS = row["XLXSTZYZ_TJYS"].ToString().Trim();
            obj.XLXSTZYZ_TJYZID = row["XLXSTZYZ_TJYZID"].ToString().Trim();
            obj.XLXSTZYZ_TYZZYZID = row["XLXSTZYZ_TYZZYZID"].ToString().Trim();
            obj.XLXSTZYZ_WPIDLIST = row["XLXSTZYZ_WPIDLIST"].ToString().Trim();
            obj.XLXSTZYZ_XSXH = row["XLXSTZYZ_XSXH"].ToString().Trim();
            obj.XLXSTZYZ_YZID = row["XLXSTZYZ_YZID"].ToString().Trim();
            obj.XLXSTZYZ_YZMC = row["XLXSTZYZ_YZMC"].ToString().Trim();
            obj.XLXSTZYZ_YZZBT = row["XLXSTZYZ_YZZBT"].ToString().Trim();
            obj.XLXSTZYZ_YZZZD = row["XLXSTZYZ_YZZZD"].ToString().Trim();
            obj.XLXSTZYZ_ZDWPIDLIST = row["XLXSTZYZ_ZDWPIDLIST"].ToString().Trim();
            return obj;
        }

        /// <summary>
        /// 通过要素ID获取特征要素详情
        /// </summary>
        /// <param name="sYZID">要素ID</param>
        public static AdjustFactorInfo GetYZXXByYZID(string sYZID)
        {
            // Begins with an empty AdjustFactorInfo, which is what the caller gets when the cache
            // is off or the id has no row.
            AdjustFactorInfo objYZXX = new AdjustFactorInfo();
            TZYZCache cache = new TZYZCache();
            if (cache.CacheEnabled)
            {
                cache = (TZYZCache)cache.GetData();
                // Each matching row overwrites the result, so a repeated YZID returns the last row
                // in view order.
                foreach (DataRowView rowView in cache.YieldConfigByYzIdView.FindRows(sYZID))
                {
                    objYZXX = GetYZXXObject(rowView.Row);
                }
            }
            return objYZXX;
        }
        /// <summary>
        /// 通过类别名称和统计要素获取记录集合
        /// </summary>
        /// <param name="sMXBH">明细标号</param>
        /// <param name="sTJYS">统计要素</param>
        /// <returns>特征要素详情集合</returns>
        public static List<AdjustFactorInfo> GetProcessItemsByCodeAndType(string sMXBH, string sTJYS)
        {
            List<AdjustFactorInfo> listYZXX = new List<AdjustFactorInfo>();
            TZYZCache cache = new TZYZCache();
            if (cache.CacheEnabled)
            {
                cache = (TZYZCache)cache.GetData();
                // Joining with a comma and splitting again yields the two-part key the view
                // expects, in the order of its sort columns; for example "JZJ" and "T1" become
                // {"JZJ","T1"}. If either argument contains a comma the key gets more than two
                // parts, as "A,B" with "C" gives three.
                string sKey = sMXBH + "," + sTJYS;
                foreach (DataRowView rowView in cache.YieldByDetailAndConditionView.FindRows(sKey.Split(',')))
                {
                    // Every matching row becomes its own object, and the list keeps the view's
                    // order without further sorting.
                    AdjustFactorInfo obj = new AdjustFactorInfo();
                    obj = GetYZXXObject(rowView.Row);
                    listYZXX.Add(obj);
                }
            }
            // An empty list means either the cache is off or no row matched both parts of the key.
            return listYZXX;
        }

        /// <summary>
        /// 获取报价明细所有的项目
        /// </summary>
        /// <param name="sMXBH">明细标号</param>
        /// <returns>特征要素详情集合</returns>
        public static List<AdjustFactorInfo> GetProcessItemsByCode(string sMXBH)
        {
            List<AdjustFactorInfo> listYZXX = new List<AdjustFactorInfo>();
            Dictionary<string, string> dicYZID = new Dictionary<string, string>();
            // Only the exact, case-sensitive code "JZJ" selects the JZJ node dictionary; any other
            // code, including null, uses the general dictionary.
            if (sMXBH == "JZJ") dicYZID = GetJzjNodeDictionary();
            else dicYZID = GetBJDYZIDDic();
            // Only the dictionary keys are used, as factor ids, and the values are ignored. Each
            // id is looked up on its own, and an id with no cached row still adds an empty
            // AdjustFactorInfo to the list.
            foreach (string sYZID in dicYZID.Keys)
            {
                AdjustFactorInfo obj = GetYZXXByYZID(sYZID);
                listYZXX.Add(obj);
            }
            listYZXX.Sort(new TZYZXXComparer());//按照要素功能表中的顺序一致进行排序
            return listYZXX;
        }
        #endregion

        #region XLXSJGBYZ

        /// <summary>
        /// Maps a link row to its price-table id and factor id, both trimmed strings, with the same
        /// DBNull and missing-column behaviour as the other mappers.
        /// </summary>
        private static JgbYzRecord GetJGBYZXXObject(DataRow row)
        {
            JgbYzRecord obj = new JgbYzRecord();
            obj.JgbId = row["XLXSJGBYZ_JGBID"].ToString().Trim();
            obj.YzId = row["XLXSJGBYZ_YZID"].ToString().Trim();
            return obj;
        }

        /// <summary>
        /// 通过价格表ID获取记录集合
        /// </summary>
        /// <param name="sJGBID">价格表ID</param>
        /// <returns>特征要素详情集合</returns>
        public static List<JgbYzRecord> GetPriceGroupProcessesById(string sJGBID)
        {
            List<JgbYzRecord> listJGBYZXX = new List<JgbYzRecord>();
            JGBYZCache cache = new JGBYZCache();
            if (cache.CacheEnabled)
            {
                // When the cache is off, the method returns the empty list created above.
                cache = (JGBYZCache)cache.GetData();
                JgbYzRecord objJGBYZXX;
                //根据KEY查找对应的表记录
                foreach (DataRowView rowView in cache.StructureFactorView.FindRows(sJGBID))
                {
                    // Every row for the price-table id is added in the view's order, so duplicate
                    // links produce duplicate records.
                    objJGBYZXX = GetJGBYZXXObject(rowView.Row);
                    listJGBYZXX.Add(objJGBYZXX);
                }
            }
            return listJGBYZXX;
        }

        /// <summary>
        /// 通过价格表ID获取记录集合
        /// 并按照要素顺序排序
        /// </summary>
        /// <param name="sJGBID">价格表ID</param>
        /// <returns>特征要素详情集合</returns>
        public static List<AdjustFactorInfo> GetPriceGroupProcessesSorted(string sJGBID)
        {
            List<AdjustFactorInfo> listYZXX = new List<AdjustFactorInfo>();
            // Two-step lookup: the link records supply factor ids, then each id is resolved to its
            // full details through the factor cache.
            List<JgbYzRecord> listJGBYZXX = GetPriceGroupProcessesById(sJGBID);
            if (listJGBYZXX.Count > 0)
            {
                foreach (JgbYzRecord objJGBYZXX in listJGBYZXX)
                {
                    // A link whose factor id has no cached row adds an empty object, and a
                    // repeated id adds a duplicate entry, before the list is sorted.
                    AdjustFactorInfo objYZXX = GetYZXXByYZID(objJGBYZXX.YzId);
                    listYZXX.Add(objYZXX);
                }
            }
            listYZXX.Sort(new TZYZXXComparer());//按照要素功能表中的顺序一致进行排序
            return listYZXX;
        }

        #endregion

        #region XLXSBJFLYZ

        /// <summary>
        /// Maps a category-factor row to a CategoryFactorInfo with two trimmed string fields;
        /// DBNull becomes an empty string and a missing column throws, as in the other mappers.
        /// </summary>
        private static CategoryFactorInfo GetBJFLYZXXObject(DataRow row)
        {
            CategoryFactorInfo obj = new CategoryFactorInfo();
            obj.QuoteCategoryId = row["XLXSBJFLYZ_BJFLID"].ToString().Trim();
            obj.FactorId = row["XLXSBJFLYZ_YZID"].ToString().Trim();
            return obj;
        }
        #endregion
    }
}

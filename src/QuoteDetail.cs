/*
 * Builds the SQL that loads quote detail rows, in one of three shapes. With sCurMX set to "Y" it
 * reads the saved lines of one quote from XLXSBJDMX. Otherwise it reads rows either from the price
 * table XLXSJGBMX or from XLXSCLQD, and XLBJDUtils.IsJGEJGB together with the _JGFCX flag decides
 * which. Every shape emits the same column aliases, filling zeros or nulls where a source has no
 * value, so the result always has one layout. The public fields and properties are read when
 * SetQuerySql runs, so they must be set before it is called. They pick the branch, the filters and
 * the bound parameters. GetDZBZList runs its own query on DBERP to turn a scope list into a quoted
 * id list for an IN clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{

    ///<summary>
    ///实体类: QuoteDetail
    ///</summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJDMX", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false)]
    public class QuoteDetail : EntityObject
    {
        /// <summary>
        /// Bound to :pBJDID, and only in the saved-detail branch.
        /// </summary>
        private string _BJDID = null;//报价单号
        /// <summary>
        /// Passed trimmed to XLBJDUtils.IsJGEJGB to choose between the price-table and XLXSCLQD
        /// branches. It is also bound as :pJGBID when OrgIdList is blank. Trim is called on it
        /// without a null test, so it must be set whenever sCurMX is not "Y".
        /// </summary>
        private string _JGBID = null;//价格表id
        /// <summary>
        /// Exposed as OrgIdList. When it is non-blank it replaces the single JGBID filter with a
        /// list match through CMISproDataBase.GetWhereEqual. It is trimmed without a null test in
        /// the price-table branch.
        /// </summary>
        private string _JGCIDS = null;//价格多选
        /// <summary>
        /// Bound as :pJGFID, and only when _JGFCX is "Y".
        /// </summary>
        private string _JGFID = null;//价格分报价格表
        /// <summary>
        /// Compared with "Y" without a null test whenever sCurMX is not "Y". The value "Y" forces
        /// the price-table branch, filters on _JGFID and makes the XLXSBJDMX_JGFBZ column 'Y'.
        /// </summary>
        private string _JGFCX = null;//价格分报价格表，是否需要处理
        /// <summary>
        /// Read through PricePrecision as the number of decimal places for computed prices. A blank
        /// value means 5, and any other value is clamped to the range 0 to 8.
        /// </summary>
        private string _sBJU002 = null;//系统设置为2的报价时，小数点位数
        /// <summary>
        /// Read through UnitName and written as a literal unit into both unit columns of the
        /// XLXSCLQD branch.
        /// </summary>
        private string _sBJU003 = null;//系统设置为3的报价单位
        /// <summary>
        /// After trimming, "Y" selects the saved-detail query, and anything else selects one of the
        /// two listing queries. Trim is called on it, so it must not be null.
        /// </summary>
        public string sCurMX = ""; //详细默认查询报价明细
        /// <summary>
        /// "CP" after trimming orders saved lines by model, spec, category, level, then XSSX and
        /// XH. Any other value orders by XSSX then XH only.
        /// </summary>
        public string sCurMXPX = "";
        /// <summary>
        /// Model filter for the listing branches. It is ignored whenever sTreeXLXH is non-empty.
        /// </summary>
        public string ModelCode = "";
        /// <summary>
        /// "Y" makes ModelCode an exact match, and any other value makes it a contains match
        /// wrapped in %.
        /// </summary>
        public string ModelExactMatch = "Y";
        /// <summary>
        /// Spec filter. A '*' in it also matches the same text with '×' in place of each '*'.
        /// </summary>
        public string SpecFilter = "";
        /// <summary>
        /// "Y" makes SpecFilter an exact match, and any other value makes it a contains match.
        /// </summary>
        public string SpecExactMatch = "Y";
        /// <summary>
        /// When non-empty, it is matched exactly against the DYDJID column of the listing source.
        /// </summary>
        public string PriceLevelId = "";
        /// <summary>
        /// Sub-spec filter. A '+' in it splits it into parts that are matched in order. A value
        /// without '+' is matched as a leading count followed by '×'.
        /// </summary>
        public string SubSpecFilter = "";
        /// <summary>
        /// When set, it must equal the part of the spec after '×', ending at the string end or at
        /// the first '+'.
        /// </summary>
        public string ShortCodeFilter = "";
        /// <summary>
        /// Takes precedence over ModelCode: when non-empty, only this exact model id is kept.
        /// </summary>
        public string sTreeXLXH = "";
        /// <summary>
        /// Exact XLBZID filter. It is compared with "" by Equals, so it must not be null.
        /// </summary>
        public string CategoryId = "";
        /// <summary>
        /// Comma-separated entries of the form first|key|value, which are turned into an XLBZID IN
        /// list by GetDZBZList. It is compared with "" by Equals, so it must not be null.
        /// </summary>
        public string ScopeStandardList = "";
        /// <summary>
        /// Chooses the XLXSJGBMX_HSBJ column (true) or XLXSJGBMX_WSBJ (false) as the price in the
        /// price-table branch.
        /// </summary>
        public bool IsTaxIncluded = true;
        /// <summary>
        /// A raw SQL fragment inserted after the stock filter and before group by inside the stock
        /// subquery. It must therefore continue a WHERE clause, for example by starting with "and".
        /// When it is blank, WarehouseFilter is ignored.
        /// </summary>
        public string CODESQL = "";
        /// <summary>
        /// Adds a KCHZ_CKID condition to the stock subquery, but only when CODESQL is non-blank.
        /// </summary>
        public string WarehouseFilter = "";
        /// <summary>
        /// When true, every branch joins the smallest material id per product key and its stock
        /// totals. When false, those columns are constants, so the column set is unchanged.
        /// </summary>
        public bool IsStockCheckEnabled = false;

        ///<summary>
        ///报价单ID
        ///获取或设置 报价单ID
        ///</summary>		
        public string BJDID
        {
            get
            {
                return this._BJDID;
            }
            set
            {
                this._BJDID = value;
            }
        }
        ///<summary>
        ///价格表ID
        ///获取或设置 价格表ID
        ///</summary>		
        public string JGBID
        {
            get
            {
                return this._JGBID;
            }
            set
            {
                this._JGBID = value;
            }
        }
        ///<summary>
        ///价格表IDs
        ///获取或设置 价格表IDs
        ///</summary>		
        public string OrgIdList
        {
            // Reads and writes _JGCIDS.
            get
            {
                return this._JGCIDS;
            }
            set
            {
                this._JGCIDS = value;
            }
        }

        ///<summary>
        ///价格分段id
        ///获取或设置 价格分段id
        ///</summary>		
        public string JGFID
        {
            get
            {
                return this._JGFID;
            }
            set
            {
                this._JGFID = value;
            }
        }

        ///<summary>
        ///价格分处理
        ///获取或设置 价格分处理
        ///</summary>		
        public string OrgSubFlag
        {
            // Reads and writes _JGFCX, the flag that routes SetQuerySql to the price-table branch
            // when it is "Y".
            get
            {
                return this._JGFCX;
            }
            set
            {
                this._JGFCX = value;
            }
        }

        /// <summary>
        /// Precision text for price rounding. SetQuerySql parses it and clamps it, so "12" becomes
        /// 8 and "-1" becomes 0.
        /// </summary>
        public string PricePrecision
        {
            get
            {
                return this._sBJU002;
            }
            set
            {
                this._sBJU002 = value;
            }
        }

        /// <summary>
        /// Unit text that the XLXSCLQD branch embeds into both unit columns after doubling any
        /// single quotes.
        /// </summary>
        public string UnitName
        {
            get
            {
                return this._sBJU003;
            }
            set
            {
                this._sBJU003 = value;
            }
        }

        private string _TreeQuerySelSql = null;
        public string TreeQuerySelSql
        {
            get
            {
                return this._TreeQuerySelSql;
            }
            set
            {
                this._TreeQuerySelSql = value;
            }
        }
        /// <summary>
        /// 设置Sql
        /// </summary>
        /// <returns></returns>
        public override SqlBuilder SetQuerySql()
        {
            // A blank precision defaults to 5 decimal places. The clamp below keeps the value
            // between 0 and 8 before it is spliced into RoundFix calls as a bare number.
            int iLen = string.IsNullOrEmpty(PricePrecision) ? 5 : CMISproConvert.StrToInt(PricePrecision);
            if (iLen < 0) iLen = 0;
            if (iLen > 8) iLen = 8;

            // The saved-detail branch appends to whatever the base builder returns. Both listing
            // branches call Clear first, so any base text survives only in the saved-detail
            // branch.
            SqlBuilder sql = base.SetQuerySql();

            //当前子项明细報價
            if (sCurMX.Trim().Equals("Y"))
            {
                sql.Add(@" select ");
                if (IsStockCheckEnabled)
                {
                    // The material id comes from the a subquery joined below, and its display text
                    // is the WL name and spec joined by a space.
                    sql.Add(@" a.minWLID as WLID,rtrim(ISNULL(WL_MC,' ')) || ' ' || rtrim(ISNULL(WL_GG,' ')) as WL_MC,");
                }
                else
                {
                    // Blank placeholders keep the WLID and WL_MC columns present when the stock
                    // joins are skipped.
                    sql.Add(@" ' ' as WLID,' ' as WL_MC,");
                }
                // XLBZID is returned as the category id and the XLBZ type name joined by '|'. For
                // example, id "X" with name "Y" gives "X|Y".
                sql.Add(@" XLXSBJDMX_XLXHID as XLXHID, XLXSBJDMX_XLGGID as XLGGID, rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLBZID,");
                // The unit is selected twice, as OLDJLDW and JLDW, so both columns start with the
                // same stored value.
                sql.Add(@" XLXSBJDMX_DYDJID as DYDJID,XLXSBJDMX_XLYSID as XLYSID,XLXSBJDMX_JLDW as OLDJLDW,XLXSBJDMX_JLDW as JLDW,XLXSBJDMX_BJCP,XLXSBJDMX_WGCPBZ,XLXSBJDMX_BJSL,XLXSBJDMX_JGBBJ,");
                sql.Add(@" XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,");
                // TZHDJ is the amount divided by the quantity, passed to RoundFix with the clamped
                // precision. A zero quantity yields 0 instead of a division by zero. For example,
                // 1000 / 4 with iLen 5 gives 250.
                sql.Add(string.Format(@" case when XLXSBJDMX_BJSL=0 then 0 else RoundFix(XLXSBJDMX_BJJE/XLXSBJDMX_BJSL,{0}) end as TZHDJ,XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL,XLXSBJDMX_TZQZDXJ,XLXSBJDMX_TZZDXJ,XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,", iLen));
                sql.Add(@" XLXSBJDMX_BZ,XLXSBJDMX_WHRID,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ,XLXSBJDMX_XH,XLXSBJDMX_XSSX,'N' as SELDR, ");
                // HasCLQD is 'Y' only when the joined XLXSCLQD row has WPID 'ZZZZ'. When no row
                // joins, isnull turns the null into ' ', which yields 'N'.
                sql.Add(@" XLXSBJDMX_JSJG,case when isnull(XLXSCLQD_WPID,' ')='ZZZZ' then 'Y' else 'N' end as HasCLQD,XLXSBJDMX_JGFBZ,XLXSBJDMX_ZDXJBJDID,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,");
                // When stock checking is on, the stock columns come from the tmpKC subquery.
                // Otherwise they are zeros.
                if (IsStockCheckEnabled) sql.Add(" MAXKYSL,KYSL,");
                else sql.Add(" 0 as MAXKYSL,0 as KYSL,");
                // The twenty YZZ values of the joined XLXSBJDYZZ0 row become TZYZ_BJ01 to
                // TZYZ_BJ20. The listing branches return zeros under the same names.
                sql.Add(@" XLXSBJDYZZ0_YZZ01 as TZYZ_BJ01,XLXSBJDYZZ0_YZZ02 as TZYZ_BJ02,XLXSBJDYZZ0_YZZ03 as TZYZ_BJ03,XLXSBJDYZZ0_YZZ04 as TZYZ_BJ04,XLXSBJDYZZ0_YZZ05 as TZYZ_BJ05, ");
                sql.Add(@" XLXSBJDYZZ0_YZZ06 as TZYZ_BJ06,XLXSBJDYZZ0_YZZ07 as TZYZ_BJ07,XLXSBJDYZZ0_YZZ08 as TZYZ_BJ08,XLXSBJDYZZ0_YZZ09 as TZYZ_BJ09,XLXSBJDYZZ0_YZZ10 as TZYZ_BJ10, ");
                sql.Add(@" XLXSBJDYZZ0_YZZ11 as TZYZ_BJ11,XLXSBJDYZZ0_YZZ12 as TZYZ_BJ12,XLXSBJDYZZ0_YZZ13 as TZYZ_BJ13,XLXSBJDYZZ0_YZZ14 as TZYZ_BJ14,XLXSBJDYZZ0_YZZ15 as TZYZ_BJ15, ");
                sql.Add(@" XLXSBJDYZZ0_YZZ16 as TZYZ_BJ16,XLXSBJDYZZ0_YZZ17 as TZYZ_BJ17,XLXSBJDYZZ0_YZZ18 as TZYZ_BJ18,XLXSBJDYZZ0_YZZ19 as TZYZ_BJ19,XLXSBJDYZZ0_YZZ20 as TZYZ_BJ20 ");
                sql.Add(@" from XLXSBJDMX ");
                // Supplies XLXSBJXLGGTHB_XLGGIDCH, the spec used to match material rows in
                // subquery a.
                sql.Add(@" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                if (IsStockCheckEnabled)
                {
                    // Subquery a takes the smallest XLXLB_WLID per model, spec, category and
                    // level, skipping rows whose TYBZ is 'Y'. Models listed in XSBJXHTH are
                    // reported under XSBJXHTH_BJXLXHID, and other models under their own id. The
                    // two sets are joined by union all.
                    sql.Add(" left join(select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID  ");
                    sql.Add("           from  ( ");
                    sql.Add("           select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID) as minWLID ");
                    sql.Add("           from XLXLB ");
                    sql.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y'  ");
                    sql.Add("           and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    sql.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID");
                    sql.Add("           ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    sql.Add("           union all ");
                    sql.Add("           select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID) as minWLID ");
                    sql.Add("           from XLXLB ");
                    sql.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    sql.Add("           and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    sql.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                    // The spec side is matched against XLGGIDCH from the replacement table. A line
                    // whose spec has no row there gets no material, and its stock columns are
                    // null.
                    sql.Add("           ) a on a.XLXHID= XLXSBJDMX_XLXHID and a.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XLBZID and a.DYDJID=XLXSBJDMX_DYDJID ");
                    sql.Add("left join WL on WL_WLID = a.minWLID ");
                }
                sql.Add(@" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");

                if (IsStockCheckEnabled)
                {
                    // With CODESQL blank, tmpKC groups all KCHZ rows passing the GT filter per
                    // material. MAXKYSL is the largest single KCSL minus FPSL, and KYSL is their
                    // sum, both given to RoundFix with 3. For example, rows of 5 and 7 give
                    // MAXKYSL 7 and KYSL 12.
                    if (CODESQL.Trim().Equals(""))
                    {
                        sql.Add(" left join ");
                        sql.Add("( ");
                        sql.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                        sql.Add("  from KCHZ ");
                        sql.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                        sql.Add("  group by KCHZ_WLID ");
                        sql.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                    }
                    else
                    {
                        sql.Add(" left join ");
                        sql.Add("( ");
                        sql.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                        sql.Add("  from KCHZ ");
                        sql.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                        // CODESQL goes in verbatim, between the GT filter and the group by.
                        sql.Add(this.CODESQL);
                        if (!WarehouseFilter.Equals(""))
                        {
                            // The warehouse condition is added only in this CODESQL branch and is
                            // joined with "and".
                            sql.Add("  and " + CMISproDataBase.GetWhereEqual("KCHZ_CKID", WarehouseFilter) + " ");
                        }
                        sql.Add("  group by KCHZ_WLID ");
                        sql.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                    }
                }
                // The adjustment values row is matched by both quote id and line number XH.
                sql.Add(@" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH ");
                // XLXSCLQD is matched on the four product keys, and a null DYDJID on the line is
                // compared as ' '.
                sql.Add(@" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ')");

                sql.Add(@" where XLXSBJDMX_BJDID = :pBJDID ");
                // Ordering by product key first keeps the lines of the same product together. In
                // both orders, XH breaks ties.
                if (sCurMXPX.Trim().Equals("CP")) sql.Add(@" order by XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XSSX, XLXSBJDMX_XH ");
                else sql.Add(@" order by XLXSBJDMX_XSSX, XLXSBJDMX_XH ");
                // The parameter is bound after the text containing :pBJDID has been added.
                sql.ParamByName("pBJDID").Value = _BJDID;
            }
            else//在价格表返回报价单
            {
                // The price-table query runs when IsJGEJGB rejects the trimmed JGBID or when
                // _JGFCX is "Y". Otherwise the XLXSCLQD query below runs.
                if (!XLBJDUtils.IsJGEJGB(_JGBID.Trim()) || _JGFCX.Equals("Y"))
                {
                    // Clear drops the base text, so this query replaces it entirely.
                    sql.Clear();
                    // XLXSJGBMX_XH is an extra leading column that the saved-detail branch does
                    // not return.
                    sql.Add("select XLXSJGBMX_XH, ");
                    if (IsStockCheckEnabled)
                    {
                        sql.Add("a.minWLID as WLID,rtrim(ISNULL(WL_MC,' ')) || ' ' || rtrim(ISNULL(WL_GG,' ')) as WL_MC, ");
                    }
                    else
                    {
                        sql.Add("' ' as WLID,' ' as WL_MC, ");
                    }
                    sql.Add(@"XLXSJGBMX_XLXHID as XLXHID, XLXSJGBMX_XLGGID as XLGGID, rtrim(XLXSJGBMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLBZID,");
                    sql.Add(@"       XLXSJGBMX_DYDJID as DYDJID,' ' as XLYSID,XLXSJGBMX_JLDW as OLDJLDW,XLXSJGBMX_JLDW as JLDW, ");
                    // The product text is model, a space and spec when the level is blank or '--'.
                    // Otherwise it is model, '-', level, a space and spec. For example, model M,
                    // level L and spec S give "M-L S", and level '--' gives "M S".
                    sql.Add(@" case when (ISNULL(XLXSJGBMX_DYDJID,' ') = ' ' or ISNULL(XLXSJGBMX_DYDJID,' ') = '--') then rtrim(XLXSJGBMX_XLXHID)||' '||rtrim(XLXSJGBMX_XLGGID) else rtrim(XLXSJGBMX_XLXHID)||'-'||rtrim(XLXSJGBMX_DYDJID)||' '||rtrim(XLXSJGBMX_XLGGID) end as XLXSBJDMX_BJCP,");
                    // The WGCPBZ flag is 'Y' when a matching XLWGCP row exists on all four keys.
                    // The quantity starts at 0.
                    sql.Add(@"     CASE WHEN XLWGCP_XLXHID IS NULL THEN 'N' ELSE 'Y' END as XLXSBJDMX_WGCPBZ,  0 as XLXSBJDMX_BJSL, ");
                    // The price is rounded to the clamped precision, taken from the tax-included
                    // or tax-excluded column.
                    if (IsTaxIncluded)
                        sql.Add(@" RoundFix(XLXSJGBMX_HSBJ," + iLen + ") as XLXSBJDMX_JGBBJ, ");
                    else
                        sql.Add(@" RoundFix(XLXSJGBMX_WSBJ," + iLen + ") as XLXSBJDMX_JGBBJ, ");
                    // Zero and null placeholders give this query the same columns, under the same
                    // names, as the saved-detail query.
                    sql.Add(@" 0 as XLXSBJDMX_TZQCPBJ,0 as XLXSBJDMX_TZCPBJ,0 as XLXSBJDMX_CPBJ,0 as XLXSBJDMX_TZQBJJE,0 as XLXSBJDMX_TZBJJE,0 as XLXSBJDMX_BJJE, 0 as TZHDJ, 0 as XLXSBJDMX_JGBJJ,0 as XLXSBJDMX_CLCB,0 as XLXSBJDMX_JGBBJJCL, ");
                    sql.Add(@" 0 as XLXSBJDMX_JGBBJJCE,0 as XLXSBJDMX_CLZL,0 as XLXSBJDMX_TZQZDXJ,0 as XLXSBJDMX_TZZDXJ,0 as XLXSBJDMX_ZDXJ,0 as XLXSBJDMX_ZDXJJCL,0 as XLXSBJDMX_JSJG,null as XLXSBJDMX_BZ,null as XLXSBJDMX_WHRID,null as XLXSBJDMX_WHR,null as XLXSBJDMX_WHSJ,0 as XLXSBJDMX_XH, 0 as XLXSBJDMX_XSSX,'N' as SELDR, ");
                    // The XLXSBJDMX_JGFBZ column becomes 'Y' only when _JGFCX is "Y".
                    string tmp222 = "N";
                    if (_JGFCX.Equals("Y")) tmp222 = "Y";
                    sql.Add(@" 'N' as HasCLQD,'" + tmp222 + @"' AS XLXSBJDMX_JGFBZ,' ' as XLXSBJDMX_ZDXJBJDID,0 as XLXSBJDMX_BJDHQCLCB,0 as XLXSBJDMX_CLCBJCL,0 as XLXSBJDMX_JGBBJLJJCL,");

                    if (IsStockCheckEnabled) sql.Add(" MAXKYSL,KYSL,");
                    else sql.Add(" 0 as MAXKYSL,0 as KYSL,");
                    sql.Add(@" 0 as TZYZ_BJ01,0 as TZYZ_BJ02,0 as TZYZ_BJ03,0 as TZYZ_BJ04,0 as TZYZ_BJ05, ");
                    sql.Add(@" 0 as TZYZ_BJ06,0 as TZYZ_BJ07,0 as TZYZ_BJ08,0 as TZYZ_BJ09,0 as TZYZ_BJ10, ");
                    sql.Add(@" 0 as TZYZ_BJ11,0 as TZYZ_BJ12,0 as TZYZ_BJ13,0 as TZYZ_BJ14,0 as TZYZ_BJ15, ");
                    sql.Add(@" 0 as TZYZ_BJ16,0 as TZYZ_BJ17,0 as TZYZ_BJ18,0 as TZYZ_BJ19,0 as TZYZ_BJ20 ");
                    sql.Add(@"  from XLXSJGBMX ");
                    sql.Add(@" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
                    if (IsStockCheckEnabled)
                    {
                        sql.Add(" left join(select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID  ");
                        sql.Add("           from  ( ");
                        sql.Add("           select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID) as minWLID ");
                        sql.Add("           from XLXLB ");
                        sql.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y'  ");
                        sql.Add("           and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                        sql.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID");
                        sql.Add("           ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                        sql.Add("           union all ");
                        sql.Add("           select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID) as minWLID ");
                        sql.Add("           from XLXLB ");
                        sql.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                        sql.Add("           and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                        sql.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                        sql.Add("           ) a on a.XLXHID= XLXSJGBMX_XLXHID and a.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSJGBMX_XLBZID and a.DYDJID=XLXSJGBMX_DYDJID ");
                        sql.Add("left join WL on WL_WLID = a.minWLID ");
                    }
                    // XLWGCP supplies the WGCPBZ flag. XLDYDJB and XLGGB supply the XH values used
                    // in the final order by.
                    sql.Add(@"  left join XLWGCP on XLWGCP_XLXHID = XLXSJGBMX_XLXHID AND XLWGCP_XLGGID = XLXSJGBMX_XLGGID AND XLWGCP_XLBZID = XLXSJGBMX_XLBZID AND XLWGCP_DYDJID = XLXSJGBMX_DYDJID ");
                    sql.Add(@"  left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
                    sql.Add(@"  left join XLDYDJB ON XLDYDJB_DYDJID = XLXSJGBMX_DYDJID ");
                    sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                    // A spec joins only under its model's XLGGJDGZ rule, which defaults to '0'
                    // when the model has no XLXHB row.
                    sql.Add(@"  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                    if (IsStockCheckEnabled)
                    {
                        if (CODESQL.Trim().Equals(""))
                        {
                            sql.Add(" left join ");
                            sql.Add("( ");
                            sql.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                            sql.Add("  from KCHZ ");
                            sql.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                            sql.Add("  group by KCHZ_WLID ");
                            sql.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                        }
                        else
                        {
                            sql.Add(" left join ");
                            sql.Add("( ");
                            sql.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                            sql.Add("  from KCHZ ");
                            sql.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                            sql.Add(this.CODESQL);
                            if (!WarehouseFilter.Equals(""))
                            {
                                sql.Add("  and " + CMISproDataBase.GetWhereEqual("KCHZ_CKID", WarehouseFilter) + " ");
                            }
                            sql.Add("  group by KCHZ_WLID ");
                            sql.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                        }
                    }
                    // The constant true condition lets every following filter begin with "and".
                    sql.Add(" where 1=1 ");

                    // With _JGFCX "Y", the rows come from the table named by _JGFID. Otherwise
                    // they come from the _JGCIDS list when it is non-blank, or else from the
                    // single _JGBID.
                    if (_JGFCX.Equals("Y"))
                    {
                        sql.Add(" and XLXSJGBMX_JGBID=:pJGFID ");
                        sql.ParamByName("pJGFID").Value = _JGFID;
                    }
                    else
                    {
                        if (!_JGCIDS.Trim().Equals(""))
                            sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", _JGCIDS.Trim()));
                        else
                        {
                            sql.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                            sql.ParamByName("pJGBID").Value = _JGBID;
                        }
                    }

                    //型号条件
                    if (!string.IsNullOrEmpty(sTreeXLXH))
                    {
                        // A tree selection overrides ModelCode and ModelExactMatch completely.
                        sql.Add("  and XLXSJGBMX_XLXHID = :pTreeXLXH ");
                        sql.ParamByName("pTreeXLXH").Value = sTreeXLXH;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ModelCode))
                        {
                            if (ModelExactMatch.Equals("Y"))
                            {
                                sql.Add("  and XLXSJGBMX_XLXHID = :pXLXH ");
                                sql.ParamByName("pXLXH").Value = ModelCode;
                            }
                            else
                            {
                                // A partial model match wraps the value in %, so "AB" matches any
                                // id that contains "AB".
                                sql.Add("  and XLXSJGBMX_XLXHID like :pXLXH ");
                                sql.ParamByName("pXLXH").Value = "%" + ModelCode + "%";
                            }
                        }
                    }
                    if (!CategoryId.Equals(""))
                    {
                        // The category filter is exact and applies on top of any scope list
                        // filter.
                        sql.Add(" and XLXSJGBMX_XLBZID = :pXLBZID ");
                        sql.ParamByName("pXLBZID").Value = CategoryId;
                    }
                    string strDZBZList = string.Empty;
                    // GetDZBZList returns quoted ids such as 'A','B', which become "in ('A','B')".
                    // When it returns an empty string, no scope filter is added at all.
                    if (!ScopeStandardList.Equals(""))
                    {
                        string strDZBZItems = GetDZBZList(ScopeStandardList);
                        strDZBZList = "(" + strDZBZItems + ")";
                        if (!strDZBZItems.Equals(""))
                            sql.Add(" and XLXSJGBMX_XLBZID in " + strDZBZList);
                    }
                    if (!string.IsNullOrEmpty(PriceLevelId))
                    {
                        // The level filter is exact and bound as :pDYDJ.
                        sql.Add("  and XLXSJGBMX_DYDJID = :pDYDJ ");
                        sql.ParamByName("pDYDJ").Value = PriceLevelId;
                    }
                    //规格
                    if (!string.IsNullOrEmpty(SpecFilter))
                    {
                        // A spec containing '*' is tried both as written and with '*' replaced by
                        // '×'. For example, "3*2.5" matches "3*2.5" or "3×2.5".
                        if (SpecFilter.Contains("*"))
                        {
                            if (SpecExactMatch.Equals("Y"))
                            {
                                sql.Add("  and (XLXSJGBMX_XLGGID = :pXLGG or XLXSJGBMX_XLGGID = :pXLGG2)");
                                sql.ParamByName("pXLGG").Value = SpecFilter;
                                sql.ParamByName("pXLGG2").Value = SpecFilter.Replace("*", "×");
                            }
                            else
                            {
                                sql.Add("  and (XLXSJGBMX_XLGGID like :pXLGG or XLXSJGBMX_XLGGID like :pXLGG2)");
                                sql.ParamByName("pXLGG").Value = "%" + SpecFilter + "%";
                                sql.ParamByName("pXLGG2").Value = "%" + SpecFilter.Replace("*", "×") + "%";
                            }
                        }
                        else
                        {
                            // Without '*', one parameter is enough, and it is used as an exact or
                            // a % contains match.
                            if (SpecExactMatch.Equals("Y"))
                            {
                                sql.Add("  and XLXSJGBMX_XLGGID = :pXLGG ");
                                sql.ParamByName("pXLGG").Value = SpecFilter;
                            }
                            else
                            {
                                sql.Add("  and XLXSJGBMX_XLGGID like :pXLGG ");
                                sql.ParamByName("pXLGG").Value = "%" + SpecFilter + "%";
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(SubSpecFilter))
                    {
                        // Each '+' part adds its own condition, and all of them must hold. For
                        // "3+1", pXXJG0a is "3×%" and pXXJG0b is "3*%", so the spec must start
                        // with that count. pXXJG1a is "%+1×%" and pXXJG1b is "%+1*%", so that part
                        // must follow a '+'.
                        if (SubSpecFilter.Contains("+"))
                        {
                            string[] strArr = SubSpecFilter.Split('+');
                            for (int k = 0; k < strArr.Length; k++)
                            {
                                string kStr = strArr[k].Trim();
                                // The part index k is built into the parameter names, so each part
                                // binds distinct parameters.
                                sql.Add(string.Format(" and (XLXSJGBMX_XLGGID like :pXXJG{0}a or XLXSJGBMX_XLGGID like :pXXJG{0}b)", k));
                                if (k == 0)
                                {
                                    sql.ParamByName("pXXJG" + k + "a").Value = kStr + "×%";
                                    sql.ParamByName("pXXJG" + k + "b").Value = kStr + "*%";
                                }
                                else
                                {
                                    sql.ParamByName("pXXJG" + k + "a").Value = "%+" + kStr + "×%";
                                    sql.ParamByName("pXXJG" + k + "b").Value = "%+" + kStr + "*%";
                                }

                            }
                        }
                        else
                        {
                            // "1" keeps specs, preferring the replacement spec when present, that
                            // contain "1×" or contain no '×' at all. The original spec must not
                            // contain '+'.
                            if (SubSpecFilter.Equals("1"))
                            {
                                sql.Add(" and (charindex('1×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))>0 or charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))<=0) ");
                                sql.Add(" and charindex('+',XLXSJGBMX_XLGGID)<=0 ");
                            }
                            else
                            {
                                // Any other value without '+' must appear followed by '×' in the
                                // spec, with no '+' in the original spec. For example, "4" is
                                // searched as "4×".
                                sql.Add(" and charindex(:pXXJG,isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))>0 ");
                                sql.ParamByName("pXXJG").Value = SubSpecFilter + "×";
                                sql.Add(" and charindex('+',XLXSJGBMX_XLGGID)<=0 ");
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(ShortCodeFilter))
                    {
                        // The short code is the text after the first '×'. For "3×2.5", charindex
                        // gives 2, the substring starts at 3 with length 5 - 2, and the result is
                        // "2.5".
                        sql.Add(" and ((charindex('+',XLXSJGBMX_XLGGID)<=0 ");
                        sql.Add("and substring(isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID),charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))+1,len(isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))-charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID)))=:pZJM1 ");
                        sql.ParamByName("pZJM1").Value = ShortCodeFilter;
                        sql.Add("       ) ");
                        // With a '+', the code ends before the '+'. For "3×2.5+1×1.5", the '+' is
                        // at 6, the length is 6 - 2 - 1 = 3, and the code is again "2.5".
                        sql.Add("      or (charindex('+',XLXSJGBMX_XLGGID)>0 ");
                        sql.Add("and substring(isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID),charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))+1,charindex('+',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))-charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSJGBMX_XLGGID))-1)=:pZJM2 ");
                        sql.ParamByName("pZJM2").Value = ShortCodeFilter;
                        sql.Add("          ) ");
                        sql.Add("     ) ");
                    }
                    // XLXHID here is the select alias for the model id. Level and spec display
                    // order come from the joined XLDYDJB and XLGGB rows.
                    sql.Add(" order by XLXHID,XLXSJGBMX_XLBZID,XLDYDJB_XH,XLGGB_XH,XLXSJGBMX_XH ");
                }
                else
                {
                    // This branch lists XLXSCLQD rows with zero prices and a fixed unit, and
                    // rebuilds the builder from empty.
                    sql.Clear();
                    // XLXSCLQD_XH is renamed to XLXSJGBMX_XH, so the first column matches the
                    // price-table query.
                    sql.Add("select XLXSCLQD_XH as XLXSJGBMX_XH, ");
                    if (IsStockCheckEnabled)
                    {
                        sql.Add("a.minWLID as WLID,rtrim(ISNULL(WL_MC,' ')) || ' ' || rtrim(ISNULL(WL_GG,' ')) as WL_MC, ");
                    }
                    else
                    {
                        sql.Add("' ' as WLID,' ' as WL_MC, ");
                    }
                    sql.Add("XLXSCLQD_XLXHID as XLXHID, XLXSCLQD_XLGGID as XLGGID, rtrim(XLXSCLQD_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLBZID, ");
                    // A null unit becomes an empty string. Single quotes are doubled because the
                    // unit is written as an SQL string literal.
                    string strUnit = (_sBJU003 ?? "").Replace("'", "''");
                    sql.Add("       XLXSCLQD_DYDJID as DYDJID,' ' as XLYSID, '" + strUnit + "' as OLDJLDW, '" + strUnit + "' as JLDW,");
                    sql.Add(@" case when (ISNULL(XLXSCLQD_DYDJID,' ') = ' ' or ISNULL(XLXSCLQD_DYDJID,' ') = '--') then rtrim(XLXSCLQD_XLXHID)||' '||rtrim(XLXSCLQD_XLGGID) else rtrim(XLXSCLQD_XLXHID)||'-'||rtrim(XLXSCLQD_DYDJID)||' '||rtrim(XLXSCLQD_XLGGID) end as XLXSBJDMX_BJCP,");
                    sql.Add(@"       CASE WHEN XLWGCP_XLXHID IS NULL THEN 'N' ELSE 'Y' END as XLXSBJDMX_WGCPBZ,  0 as XLXSBJDMX_BJSL, ");
                    // This source has no price, so the price column is fixed at 0.
                    sql.Add(@" 0 as XLXSBJDMX_JGBBJ, ");
                    sql.Add(@" 0 as XLXSBJDMX_TZQCPBJ,0 as XLXSBJDMX_TZCPBJ,0 as XLXSBJDMX_CPBJ,0 as XLXSBJDMX_TZQBJJE,0 as XLXSBJDMX_TZBJJE,0 as XLXSBJDMX_BJJE, 0 as TZHDJ, 0 as XLXSBJDMX_JGBJJ,0 as XLXSBJDMX_CLCB,0 as XLXSBJDMX_JGBBJJCL, ");
                    sql.Add(@" 0 as XLXSBJDMX_JGBBJJCE,0 as XLXSBJDMX_CLZL,0 as XLXSBJDMX_TZQZDXJ,0 as XLXSBJDMX_TZZDXJ,0 as XLXSBJDMX_ZDXJ, 0 as XLXSBJDMX_ZDXJJCL,0 as XLXSBJDMX_JSJG,null as XLXSBJDMX_BZ,null as XLXSBJDMX_WHRID,null as XLXSBJDMX_WHR,null as XLXSBJDMX_WHSJ,0 as XLXSBJDMX_XH, 0 as XLXSBJDMX_XSSX,'N' as SELDR, ");
                    // JGFBZ is always 'N' here, because the _JGFCX "Y" case never reaches this
                    // branch.
                    sql.Add(@" 'N' as HasCLQD,'N' AS XLXSBJDMX_JGFBZ,' ' as XLXSBJDMX_ZDXJBJDID,0 as XLXSBJDMX_BJDHQCLCB,0 as XLXSBJDMX_CLCBJCL,0 as XLXSBJDMX_JGBBJLJJCL,");
                    if (IsStockCheckEnabled) sql.Add(" MAXKYSL,KYSL,");
                    else sql.Add(" 0 as MAXKYSL,0 as KYSL,");
                    sql.Add(@" 0 as TZYZ_BJ01,0 as TZYZ_BJ02,0 as TZYZ_BJ03,0 as TZYZ_BJ04,0 as TZYZ_BJ05, ");
                    sql.Add(@" 0 as TZYZ_BJ06,0 as TZYZ_BJ07,0 as TZYZ_BJ08,0 as TZYZ_BJ09,0 as TZYZ_BJ10, ");
                    sql.Add(@" 0 as TZYZ_BJ11,0 as TZYZ_BJ12,0 as TZYZ_BJ13,0 as TZYZ_BJ14,0 as TZYZ_BJ15, ");
                    sql.Add(@" 0 as TZYZ_BJ16,0 as TZYZ_BJ17,0 as TZYZ_BJ18,0 as TZYZ_BJ19,0 as TZYZ_BJ20 ");
                    sql.Add(@" from XLXSCLQD ");
                    sql.Add(@" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
                    if (IsStockCheckEnabled)
                    {
                        sql.Add(" left join(select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID  ");
                        sql.Add("           from  ( ");
                        sql.Add("           select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID) as minWLID ");
                        sql.Add("           from XLXLB ");
                        sql.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y'  ");
                        sql.Add("           and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                        sql.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID");
                        sql.Add("           ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                        sql.Add("           union all ");
                        sql.Add("           select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID) as minWLID ");
                        sql.Add("           from XLXLB ");
                        sql.Add("           where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                        sql.Add("           and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                        sql.Add("           group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                        sql.Add("           ) a on a.XLXHID= XLXSCLQD_XLXHID and a.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSCLQD_XLBZID and a.DYDJID=XLXSCLQD_DYDJID ");
                        sql.Add("left join WL on WL_WLID = a.minWLID ");
                    }
                    sql.Add(@"  left join XLBZ on XLBZ_XLBZID = XLXSCLQD_XLBZID ");
                    sql.Add(@"  left join XLWGCP on XLWGCP_XLXHID = XLXSCLQD_XLXHID AND XLWGCP_XLGGID = XLXSCLQD_XLGGID AND XLWGCP_XLBZID = XLXSCLQD_XLBZID AND XLWGCP_DYDJID = XLXSCLQD_DYDJID ");
                    sql.Add(@"  left join XLDYDJB ON XLDYDJB_DYDJID = XLXSCLQD_DYDJID  ");
                    sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID ");
                    sql.Add(@"  left join XLGGB on XLGGB_XLGGID = XLXSCLQD_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                    if (IsStockCheckEnabled)
                    {
                        if (CODESQL.Trim().Equals(""))
                        {
                            sql.Add(" left join ");
                            sql.Add("( ");
                            sql.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                            sql.Add("  from KCHZ ");
                            sql.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                            sql.Add("  group by KCHZ_WLID ");
                            sql.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                        }
                        else
                        {
                            sql.Add(" left join ");
                            sql.Add("( ");
                            sql.Add("  select KCHZ_WLID,RoundFix(max(KCHZ_KCSL-KCHZ_FPSL),3) as MAXKYSL,RoundFix(sum(KCHZ_KCSL-KCHZ_FPSL),3) as KYSL");
                            sql.Add("  from KCHZ ");
                            sql.Add("  where GT(KCHZ_KCSL - KCHZ_FPSL, 0) ");
                            sql.Add(this.CODESQL);
                            if (!WarehouseFilter.Equals(""))
                            {
                                sql.Add("  and " + CMISproDataBase.GetWhereEqual("KCHZ_CKID", WarehouseFilter) + " ");
                            }
                            sql.Add("  group by KCHZ_WLID ");
                            sql.Add(") tmpKC on KCHZ_WLID=a.minWLID ");
                        }
                    }
                    sql.Add(" where 1=1 ");
                    // Only rows whose WPID is 'ZZZZ', or null, are listed.
                    sql.Add(" and isnull(XLXSCLQD_WPID,'ZZZZ') = 'ZZZZ' ");
                    //型号条件
                    if (!string.IsNullOrEmpty(sTreeXLXH))
                    {
                        // The model filters mirror the price-table branch, applied to the XLXSCLQD
                        // columns.
                        sql.Add("  and XLXSCLQD_XLXHID = :pTreeXLXH ");
                        sql.ParamByName("pTreeXLXH").Value = sTreeXLXH;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ModelCode))
                        {
                            if (ModelExactMatch.Equals("Y"))
                            {
                                sql.Add("  and XLXSCLQD_XLXHID = :pXLXH ");
                                sql.ParamByName("pXLXH").Value = ModelCode;
                            }
                            else
                            {
                                sql.Add("  and XLXSCLQD_XLXHID like :pXLXH ");
                                sql.ParamByName("pXLXH").Value = "%" + ModelCode + "%";
                            }
                        }
                    }
                    // The category filter is exact, as in the price-table branch.
                    if (!CategoryId.Equals(""))
                    {
                        sql.Add(" and XLXSCLQD_XLBZID = :pXLBZID ");
                        sql.ParamByName("pXLBZID").Value = CategoryId;
                    }
                    string strDZBZList = string.Empty;
                    if (!ScopeStandardList.Equals(""))
                    {
                        // The scope list is resolved through GetDZBZList exactly as in the
                        // price-table branch, and an empty result adds no filter.
                        strDZBZList = "(" + GetDZBZList(ScopeStandardList) + ")";
                        if (!GetDZBZList(ScopeStandardList).Equals(""))
                            sql.Add(" and XLXSCLQD_XLBZID in " + strDZBZList);
                    }
                    if (!string.IsNullOrEmpty(PriceLevelId))
                    {
                        sql.Add("  and XLXSCLQD_DYDJID = :pDYDJ ");
                        sql.ParamByName("pDYDJ").Value = PriceLevelId;
                    }
                    //规格
                    if (!string.IsNullOrEmpty(SpecFilter))
                    {
                        // The spec matching rules are the same as in the price-table branch,
                        // including the '*' to '×' variant.
                        if (SpecFilter.Contains("*"))
                        {
                            if (SpecExactMatch.Equals("Y"))
                            {
                                sql.Add("  and (XLXSCLQD_XLGGID = :pXLGG or XLXSCLQD_XLGGID = :pXLGG2)");
                                sql.ParamByName("pXLGG").Value = SpecFilter;
                                sql.ParamByName("pXLGG2").Value = SpecFilter.Replace("*", "×");
                            }
                            else
                            {
                                sql.Add("  and (XLXSCLQD_XLGGID like :pXLGG or XLXSCLQD_XLGGID like :pXLGG2)");
                                sql.ParamByName("pXLGG").Value = "%" + SpecFilter + "%";
                                sql.ParamByName("pXLGG2").Value = "%" + SpecFilter.Replace("*", "×") + "%";
                            }
                        }
                        else
                        {
                            if (SpecExactMatch.Equals("Y"))
                            {
                                sql.Add("  and XLXSCLQD_XLGGID = :pXLGG ");
                                sql.ParamByName("pXLGG").Value = SpecFilter;
                            }
                            else
                            {
                                sql.Add("  and XLXSCLQD_XLGGID like :pXLGG ");
                                sql.ParamByName("pXLGG").Value = "%" + SpecFilter + "%";
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(SubSpecFilter))
                    {
                        // The sub-spec rules are the same as in the price-table branch, applied to
                        // XLXSCLQD_XLGGID.
                        if (SubSpecFilter.Contains("+"))
                        {
                            string[] strArr = SubSpecFilter.Split('+');
                            for (int k = 0; k < strArr.Length; k++)
                            {
                                string kStr = strArr[k].Trim();
                                sql.Add(string.Format(" and (XLXSCLQD_XLGGID like :pXXJG{0}a or XLXSCLQD_XLGGID like :pXXJG{0}b)", k));
                                if (k == 0)
                                {
                                    sql.ParamByName("pXXJG" + k + "a").Value = kStr + "×%";
                                    sql.ParamByName("pXXJG" + k + "b").Value = kStr + "*%";
                                }
                                else
                                {
                                    sql.ParamByName("pXXJG" + k + "a").Value = "%+" + kStr + "×%";
                                    sql.ParamByName("pXXJG" + k + "b").Value = "%+" + kStr + "*%";
                                }

                            }
                        }
                        else
                        {
                            if (SubSpecFilter.Equals("1"))
                            {
                                sql.Add(" and (charindex('1×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))>0 or charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))<=0) ");
                                sql.Add(" and charindex('+',XLXSCLQD_XLGGID)<=0 ");
                            }
                            else
                            {
                                sql.Add(" and charindex(:pXXJG,isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))>0 ");
                                sql.ParamByName("pXXJG").Value = SubSpecFilter + "×";
                                sql.Add(" and charindex('+',XLXSCLQD_XLGGID)<=0 ");
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(ShortCodeFilter))
                    {
                        // The short-code extraction is the same as in the price-table branch: the
                        // text after '×', up to the end or the first '+'.
                        sql.Add(" and ((charindex('+',XLXSCLQD_XLGGID)<=0 ");
                        sql.Add("and substring(isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID),charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))+1,len(isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))-charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID)))=:pZJM1 ");
                        sql.ParamByName("pZJM1").Value = ShortCodeFilter;
                        sql.Add("       ) ");
                        sql.Add("      or (charindex('+',XLXSCLQD_XLGGID)>0 ");
                        sql.Add("and substring(isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID),charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))+1,charindex('+',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))-charindex('×',isnull(XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLGGID))-1)=:pZJM2 ");
                        sql.ParamByName("pZJM2").Value = ShortCodeFilter;
                        sql.Add("          ) ");
                        sql.Add("     ) ");
                    }
                    // Same ordering as the price-table query, with XLXSCLQD_XH as the final
                    // tie-breaker.
                    sql.Add(" order by XLXHID,XLXSCLQD_XLBZID,XLDYDJB_XH,XLGGB_XH,XLXSCLQD_XH ");
                }
            }

            // The parameters are already bound, so the caller receives a builder ready to run.
            return sql;
        }



        /// <summary>
        /// Turns a list like "x|A|1,y|A|2,z|B|3" into the quoted XLBZ ids that have an XLDZBZ row
        /// for every key. In this example, key A needs a DZSCYQ value of '1' or '2', and key B
        /// needs '3'. The result is a string such as 'K1','K2', or an empty string when nothing
        /// matches.
        /// </summary>
        private string GetDZBZList(string stmpDZBZYQ)
        {
            string strResult = string.Empty;
            string strtmpDZBZYQ = stmpDZBZYQ;


            string[] strArrBBZ = strtmpDZBZYQ.Split(',');
            if (strArrBBZ.Length <= 0) return strResult;
            Dictionary<string, string> DconDZBZ = new Dictionary<string, string>();
            // The lookup uses its own DBERP builder, so the caller's builder and parameters are
            // untouched.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            // Starting from a false condition makes the query return no rows when no valid entry
            // was parsed.
            sql.Add("select distinct XLBZ_XLBZID from XLBZ   where 1<>1 ");
            for (int i = 0; i < strArrBBZ.Length; i++)
            {
                // Entries with fewer than three '|' parts are skipped. Only the second part (the
                // key) and the third part (the value) are used below.
                if (strArrBBZ[i].Split('|').Length < 3)
                {
                    continue;
                }
                string strDZBZID = strArrBBZ[i].Split('|')[0];
                string strBYZL = strArrBBZ[i].Split('|')[1];
                // Values are written as SQL string literals, so their single quotes are doubled.
                string strDYDJID = strArrBBZ[i].Split('|')[2].Replace("'", "''");

                // Values that share a key are collected into one comma list. For example, key A
                // with values 1 and 2 becomes '1','2'.
                if (DconDZBZ.ContainsKey(strBYZL))
                {
                    DconDZBZ[strBYZL] += ",'" + strDYDJID + "'";
                }
                else DconDZBZ.Add(strBYZL, "'" + strDYDJID + "'");
            }
            if (DconDZBZ.Count > 0)
                sql.Add(" or ( ");
            foreach (string sKey in DconDZBZ.Keys)
            {
                // Each key adds one exists clause ending in "and", so an id must satisfy every
                // key. The trailing "1=1" completes the last "and".
                sql.Add(string.Format(" exists( select distinct XLDZBZ_XLBZID from XLDZBZ where XLDZBZ_XLBZID=XLBZ_XLBZID and XLDZBZ_DZSCXM='{0}' and XLDZBZ_DZSCYQ in ({1}) ) and  ", sKey.Replace("'", "''"), DconDZBZ[sKey]));
            }
            if (DconDZBZ.Count > 0)
                sql.Add(" 1=1 ) ");

            // The first table of the result holds the distinct XLBZ_XLBZID values.
            System.Data.DataSet dsTmpDZSCB = db.OpenDataSet(sql);
            if (dsTmpDZSCB.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsTmpDZSCB.Tables[0].Rows.Count; i++)
                {
                    // Each id is trimmed and has its quotes doubled, then it is wrapped in quotes
                    // and followed by a comma.
                    string strTmpDZBZID = dsTmpDZSCB.Tables[0].Rows[i][0].ToString().Trim().Replace("'", "''");
                    strResult += "'" + strTmpDZBZID + "',";
                }
            }
            // The trailing comma is removed. With no rows, the result is an empty string, and the
            // callers then add no IN filter.
            return strResult.TrimEnd(',');
        }
    }
}

/*
 * Computes a material cost for each eligible line of a quote and writes it back to the quote lines
 * (XLXSBJDMX). It copies the lines into the V_XSBJJSJGB work table under one fresh id. Depending
 * on the price list settings and GetCPLJGS, it may remap each row to a substitute product and fill
 * its cost from the material list (XLXSCLQD). A final merge converts that cost from the material
 * list unit to the line's unit and rounds it. Every work-table statement filters on the fresh id
 * plus the quote id, and the finally block deletes those rows. CostListRowsOnePerProduct builds a
 * WHERE fragment used by the cost-list merge when the price list's BJLY is "C".
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.Data;
using System;
using System.Collections.Generic;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// The rows of the cost lists in sJGCIDS for XLXSJGBMX, one per product: a product found in
        /// several of them takes the row of the lowest list id (then the lowest XH), as GetFromJGB does.
        /// Used by the quote's cost merges and by the model price query (CableModelPriceList).
        /// </summary>
        internal static string CostListRowsOnePerProduct(string sJGCIDS)
        {
            // A product is keyed by the four ids XLXHID, XLGGID, XLBZID and DYDJID. A row passes
            // only if no row b for the same product, drawn from the same list filter, has a lower
            // list id, or the same list id and a lower XH. Example: one product sits in list 7 at
            // XH 3 and in list 4 at XH 9. The list 7 row fails because b finds list 4. The list 4
            // row passes, since no row with a lower list id or a lower XH in list 4 exists for it.
            return CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS)
                + " and not exists(select 1 from XLXSJGBMX b where " + CMISproDataBase.GetWhereEqual("b.XLXSJGBMX_JGBID", sJGCIDS)
                + " and b.XLXSJGBMX_XLXHID=XLXSJGBMX.XLXSJGBMX_XLXHID and b.XLXSJGBMX_XLGGID=XLXSJGBMX.XLXSJGBMX_XLGGID"
                + " and b.XLXSJGBMX_XLBZID=XLXSJGBMX.XLXSJGBMX_XLBZID and b.XLXSJGBMX_DYDJID=XLXSJGBMX.XLXSJGBMX_DYDJID"
                + " and (b.XLXSJGBMX_JGBID<XLXSJGBMX.XLXSJGBMX_JGBID or (b.XLXSJGBMX_JGBID=XLXSJGBMX.XLXSJGBMX_JGBID and b.XLXSJGBMX_XH<XLXSJGBMX.XLXSJGBMX_XH)))";
        }

        /// <summary>
        /// 计算报价单产品缓存成本
        /// </summary>
        public static void CalcBJDHQCLCB(TDatabase dberp, SqlBuilder SQL, string sBJDID, int startBJDXH, Boolean bHSBZ, 
            string sJGBID, string sJGBIDS,
            string sJSBLFS, string sBJU002, string sBJU003, string sBJU018,
            string sWHRID, string sWHR, 
            ref string sErrMsg)
        {
            // The id is taken before the try block, so the finally cleanup only runs once it
            // exists. Every later statement on V_XSBJJSJGB binds it as pID together with sBJDID.
            // This confines the reads, updates and the closing delete to the rows this call
            // inserted.
            int aV_XSBJJSJGB_ID = CMISproDataBase.NewID("DBERP", "V_XSBJJSJGB");
            try
            {
                // Server time, not local time, is stamped into V_XSBJJSJGB_TIMESTAMP on every work
                // row inserted below.
                DateTime sysTime = MISproUtils.GetServerTime();

                /**
                 * 1、 查询尺寸转换率  
                 */
                Dictionary<string,double> dLenSCZHL = XLBJDUtils.GetLenJLDWTD();

                /**
                 * 2、 查询价格表的产出组合，料源，材料成本计算方法
                 */
                SQL.Clear();
                // Reads four settings of price list sJGBID: the list ids used as sources (JGCIDS),
                // the source mode (BJLY), the cost method (TJYS) and MXBH. If the price list has
                // no row, all four stay empty strings. TJYS is then not "1", so the simpler else
                // branch further down computes the cost.
                SQL.Add("select XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_MXBH ");
                SQL.Add(" from XLXSJGB ");
                SQL.Add(" where XLXSJGB_JGBID=:pJGBID");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                DataSet dsJGB = dberp.OpenDataSet(SQL);
                string sXLXSJGB_JGCIDS = "";
                string sXLXSJGB_BJLY = "";
                string sXLXSJGB_TJYS = "";
                string sXLXSJGB_MXBH = "";
                // Only the first row is read. Each value is trimmed, so the later string
                // comparisons against "1", "C" and "JGE" ignore surrounding spaces.
                if (dsJGB.Tables[0].Rows.Count > 0)
                {
                    sXLXSJGB_JGCIDS = dsJGB.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                    sXLXSJGB_BJLY = dsJGB.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                    sXLXSJGB_TJYS = dsJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                    sXLXSJGB_MXBH = dsJGB.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                }
                

                /**
                 * 3、 查询报价单中对应的产品类别，是否取预设高报价单和成品价格表判断
                 */
                SQL.Clear();
                // Reads the category of the quote. An unknown quote leaves sXLXSBJD_BJFLID empty,
                // and it is passed to GetBJFLXX as it stands.
                SQL.Add("select XLXSBJD_BJFLID ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dsJGB = dberp.OpenDataSet(SQL);
                string sXLXSBJD_BJFLID = "";
                if (dsJGB.Tables[0].Rows.Count > 0)
                {
                    sXLXSBJD_BJFLID = dsJGB.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                }
                // JJLY "A", combined with the category flags read next, decides whether the
                // cost-list rows start with JGBMXCPBZ 'N' and whether the JGBJJ/JGBBJ prices are
                // also computed and written back.
                string sXLXSJGB_JJLY = XLBJDUtils.GetPriceRecordById(sJGBID).ReferenceSource;  
                // GetBJFLXX is called once per flag with the same category id. Both flags must be
                // "Y" together with JJLY "A" for the 'N' start value in the insert below.
                string sXLXSBJFL_ABJDHQJSBJ = XLBJDUtils.GetBJFLXX(sXLXSBJD_BJFLID).XLXSBJFL_ABJDHQJSBJ;
                string sXLXSBJFL_FJGBCPBJSBJ = XLBJDUtils.GetBJFLXX(sXLXSBJD_BJFLID).XLXSBJFL_FJGBCPBJSBJ;
                /**
                 * 4、初始化V_XSBJJSJGB的数据，主要包括有产品表的额外属性
                 */
                SQL.Clear();
                // Seeds one work row per quote line from startBJDXH onward, skipping lines marked
                // WGCPBZ or JGFBZ. The left join to XLXSCLQD with WPID 'ZZZZ' supplies CLZL, or
                // 0.0 when there is no match. It also sets the XLXSCLQD flag to 'Y' only when the
                // line's own product has a material list row. WGCPBZ and JGFBZ are written as 'N',
                // so the later "<>'Y'" filters admit every seeded row.
                SQL.Add("insert into V_XSBJJSJGB(V_XSBJJSJGB_ID,V_XSBJJSJGB_TIMESTAMP,V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID,V_XSBJJSJGB_WGCPBZ,V_XSBJJSJGB_JGFBZ,V_XSBJJSJGB_CLZL,V_XSBJJSJGB_XLXSCLQD,V_XSBJJSJGB_JGBMXCPBZ) ");
                SQL.Add("select :pID,:pTime,XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,'N','N',isnull(XLXSCLQD_CLZL,0.0),case when XLXSCLQD_XLXHID is null then 'N' else 'Y' end as HasCLQD ");
                // This becomes V_XSBJJSJGB_JGBMXCPBZ, the flag that later restricts the price
                // steps to cost-list products. When all three settings hold it starts as 'N', and
                // only the cost-list merge below turns it to 'Y'. Otherwise every row starts as
                // 'Y'.
                if (sXLXSBJFL_ABJDHQJSBJ == "Y" && sXLXSJGB_JJLY == "A" && sXLXSBJFL_FJGBCPBJSBJ == "Y")
                    SQL.Add(" ,'N' as HasJGBMX ");
                else
                    SQL.Add(" ,'Y' as HasJGBMX ");

                SQL.Add("  from XLXSBJDMX");
                SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ'");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                SQL.Add("   and XLXSBJDMX_XH>=:pstartBJDXH");
                SQL.Add("   and XLXSBJDMX_WGCPBZ<>'Y' and XLXSBJDMX_JGFBZ<>'Y' ");
                // A line whose cost is non-zero and whose BJDHQCLCBTZ flag is 'Y' is left out. It
                // keeps its current cost, because the final merge only touches lines that have a
                // work row. A zero cost is recomputed whatever the flag says.
                SQL.Add("   and (XLXSBJDMX_BJDHQCLCB = 0 or isnull(XLXSBJDMX_BJDHQCLCBTZ,'N') = 'N') ");
                SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                SQL.ParamByName("pTime").Value = sysTime;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pstartBJDXH").Value = startBJDXH;
                dberp.ExecSQL(SQL);

                /**
                 * 5、更新原始表中的报价等级，价格表，材料转移单ID(预先做计算)，计算报价等级对应价格表的材料
                 */

                //解析出小数位数
                int iDecLen = String.IsNullOrEmpty(sBJU002)? 5 : CMISproConvert.StrToInt(sBJU002);
                // The decimal count comes from sBJU002, defaults to 5 when that is empty, and is
                // clamped to 0..8. For example, "12" becomes 8 and "-1" becomes 0. The result is
                // spliced as a literal into every RoundFix call of the final merge.
                if (iDecLen < 0) iDecLen = 0;
                if (iDecLen > 8) iDecLen = 8;

                // The cost-list path runs only when TJYS is "1" and MXBH is not "JGE". Any other
                // combination, including an unknown price list, takes the else branch. That branch
                // costs each line by its own product only.
                if (sXLXSJGB_TJYS == "1" && sXLXSJGB_MXBH!="JGE")
                {
                    SQL.Clear();
                    SQL.Add("merge into V_XSBJJSJGB tar ");
                    SQL.Add("using ");
                    SQL.Add("(");
                    // Builds the source row for each product. SYJGBXH falls back to the row's own
                    // XH when SYXH is 0. Both factors YSJDZ and CLCBYSJDZ fall back to 1.0 when
                    // stored as 0, so a later multiplication by them leaves the cost unchanged.
                    // Example: YSJDZ 0 and CLCBYSJDZ 1.1 give 1.0 and 1.1.
                    SQL.Add(" select XLXSJGBMX_JGBID as SYJGBID,case when XLXSJGBMX_SYXH=0 then XLXSJGBMX_XH else XLXSJGBMX_SYXH end as SYJGBXH,case when XLXSJGBMX_YSJDZ=0 then 1.0 else XLXSJGBMX_YSJDZ end as YSJDZ,case when XLXSJGBMX_CLCBYSJDZ=0 then 1.0 else XLXSJGBMX_CLCBYSJDZ end as CLCBYSJDZ,");
                    SQL.Add("        XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID,XLXSJGBMX_XLBZID as XLBZID,XLXSJGBMX_DYDJID as DYDJID");
                    SQL.Add("   from XLXSJGBMX");
                    SQL.Add("   where 1=1");
                    // With BJLY "C", rows come from every price list in JGCIDS; a product found in
                    // several of them takes the row of the lowest list id (then the lowest XH), as
                    // GetFromJGB does, so each work row has one source row. Otherwise they
                    // come from sJGBID alone. In that case pJGBID is only bound on this path.
                    if (sXLXSJGB_BJLY.Equals("C"))
                        SQL.Add("     and " + CostListRowsOnePerProduct(sXLXSJGB_JGCIDS));
                    else
                    {
                        SQL.Add("     and XLXSJGBMX_JGBID=:pJGBID");
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                    } 
                    // Restricts the source to products that actually have a work row in this call.
                    // This keeps the source set small and matches the ON clause below.
                    SQL.Add("    and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add("                and V_XSBJJSJGB_XLXHID=XLXSJGBMX_XLXHID and V_XSBJJSJGB_XLGGID=XLXSJGBMX_XLGGID");
                    SQL.Add("                and V_XSBJJSJGB_XLBZID=XLXSJGBMX_XLBZID and V_XSBJJSJGB_DYDJID=XLXSJGBMX_DYDJID)");
                    SQL.Add(") sor ");
                    SQL.Add("on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add("    and V_XSBJJSJGB_XLXHID=XLXHID and V_XSBJJSJGB_XLGGID=XLGGID");
                    SQL.Add("    and V_XSBJJSJGB_XLBZID=XLBZID and V_XSBJJSJGB_DYDJID=DYDJID");
                    SQL.Add(") ");
                    // Only matched work rows receive the source list and line, the factors, and
                    // JGBMXCPBZ 'Y'. Rows with no cost-list entry keep their SYJGBID and SYJGBXH
                    // unset and their starting flag.
                    SQL.Add("when matched then update set V_XSBJJSJGB_SYJGBID=SYJGBID,V_XSBJJSJGB_SYJGBXH=SYJGBXH,V_XSBJJSJGB_JGBYSJDZ=YSJDZ,V_XSBJJSJGB_JGBMXCPBZ = 'Y',V_XSBJJSJGB_CLCBYSJDZ=CLCBYSJDZ ");
                    SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);


                    SQL.Clear();
                    
                    // Derives the substitute (QD) product for each row by looking up the cost-list
                    // line it points to. The row keeps its own four ids when that line is not
                    // found, when the line's XH is 0, or when the row's product already has a
                    // material list ('Y'). Otherwise it takes that line's four ids. Example: a row
                    // with XLXSCLQD 'N' pointing at a found line with XH 5 gets the line's product
                    // as its QD ids.
                    SQL.Add(" merge into V_XSBJJSJGB tar \r\n " +
                                        "using (\r\n\t " +
                                            "select V_XSBJJSJGB_ID as ID,V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH\r\n\t " +
                                            ",case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0 or V_XSBJJSJGB_XLXSCLQD='Y') then V_XSBJJSJGB_XLXHID else XLXSJGBMX_XLXHID end as QDXLXHID  \r\n\t " +
                                            ",case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0 or V_XSBJJSJGB_XLXSCLQD='Y') then V_XSBJJSJGB_XLGGID else XLXSJGBMX_XLGGID end as QDXLGGID  \r\n\t " +
                                            ",case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0 or V_XSBJJSJGB_XLXSCLQD='Y') then V_XSBJJSJGB_XLBZID else XLXSJGBMX_XLBZID end as QDXLBZID  \r\n\t " +
                                            ",case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0 or V_XSBJJSJGB_XLXSCLQD='Y') then V_XSBJJSJGB_DYDJID else XLXSJGBMX_DYDJID end as QDDYDJID  \r\n\t " +
                                            "from V_XSBJJSJGB\r\n\t " +
                                            "left join XLXSJGBMX on V_XSBJJSJGB_SYJGBID=XLXSJGBMX_JGBID and V_XSBJJSJGB_SYJGBXH=XLXSJGBMX_XH\r\n\t " +
                                            "where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n\r\n " +
                                            "                                            ) sor\r\n " +
                                            "                                            on(\r\n\t " +
                                            "                                            tar.V_XSBJJSJGB_ID=:pID\r\n\t " +
                                            "                                            and tar.V_XSBJJSJGB_BJDID=:pBJDID\r\n " +
                                            "                                                and tar.V_XSBJJSJGB_WGCPBZ<>'Y'\r\n " +
                                            "                                                and tar.V_XSBJJSJGB_JGFBZ<>'Y'\r\n\t " +
                                            "                                            and tar.V_XSBJJSJGB_ID =sor.ID\r\n\t " +
                                            "                                            and tar.V_XSBJJSJGB_BJDID=sor.BJDID\r\n\t " +
                                            "                                            and tar.V_XSBJJSJGB_BJDXH=sor.BJDXH\r\n " +
                                            "                                            )\r\n " +
                                            "                                            when matched then update set tar.V_XSBJJSJGB_QDXLXHID =sor.QDXLXHID,\r\n\t\t\t\t\t\t\t " +
                                            "                                             tar.V_XSBJJSJGB_QDXLGGID =sor.QDXLGGID,\r\n\t\t\t\t\t\t\t " +
                                            "                                             tar.V_XSBJJSJGB_QDXLBZID =sor.QDXLBZID,\r\n\t\t\t\t\t\t\t " +
                                            "                                             tar.V_XSBJJSJGB_QDDYDJID =sor.QDDYDJID    ");
                    SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);


                    SQL.Clear();
                    // Overwrites the quote lines' product ids with the QD ids. The UpdateCLCB call
                    // that follows then runs while the lines carry the substitute products. The
                    // merge right after that call restores the original ids from the work rows,
                    // which still hold them. An exception between these statements skips the
                    // restore.
                    SQL.Add("merge into XLXSBJDMX tar\r\n " +
                                        "using (\r\n\t " +
                                        "select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t " +
                                           "V_XSBJJSJGB_QDXLXHID as QDXLXHID,V_XSBJJSJGB_QDXLGGID as QDXLGGID,V_XSBJJSJGB_QDXLBZID as QDXLBZID,V_XSBJJSJGB_QDDYDJID as QDDYDJID\r\n\t " +
                                        "from V_XSBJJSJGB\r\n\t " +
                                        "where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n " +
                                        "                                        )sor\r\n " +
                                        "                                        on(\r\n\t " +
                                        "                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t " +
                                        "                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t " +
                                        "                                        and XLXSBJDMX_XH =sor.BJDXH\r\n " +
                                        "                                        )\r\n " +
                                        "                                        when matched then update set XLXSBJDMX_XLXHID =sor.QDXLXHID,\r\n\t\t\t\t\t\t\t " +
                                        "                                         XLXSBJDMX_XLGGID =sor.QDXLGGID,\r\n\t\t\t\t\t\t\t " +
                                        "                                         XLXSBJDMX_XLBZID =sor.QDXLBZID,\r\n\t\t\t\t\t\t\t " +
                                        "                                         XLXSBJDMX_DYDJID =sor.QDDYDJID ");
                    SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);


                    // Called with this quote id, start line, decimal count and unit sBJU003, and
                    // with most other arguments empty or 0. The same call appears in the GetCPLJGS
                    // "3" path and in the else branch.
                    MaterialMarketPriceList.UpdateCLCB(dberp, SQL, sJGBID, "","", iDecLen, sJSBLFS, sWHRID, sWHR, 0, sJGBIDS, "", "", 0,0,sBJDID,startBJDXH, sBJU003);


                    SQL.Clear();
                    // Puts the original four ids back on the quote lines from the unchanged
                    // XLXHID, XLGGID, XLBZID and DYDJID of the work rows. This undoes the
                    // temporary substitution made before UpdateCLCB.
                    SQL.Add("merge into XLXSBJDMX tar\r\n " +
                                        "using (\r\n\t " +
                                        "select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t " +
                                           "V_XSBJJSJGB_XLXHID as XLXHID,V_XSBJJSJGB_XLGGID as XLGGID,V_XSBJJSJGB_XLBZID as XLBZID,V_XSBJJSJGB_DYDJID as DYDJID\r\n\t " +
                                        "from V_XSBJJSJGB\r\n\t " +
                                        "where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n " +
                                        "                                        )sor\r\n " +
                                        "                                        on(\r\n\t " +
                                        "                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t " +
                                        "                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t " +
                                        "                                        and XLXSBJDMX_XH =sor.BJDXH\r\n " +
                                        "                                        )\r\n " +
                                        "                                        when matched then update set XLXSBJDMX_XLXHID =sor.XLXHID,\r\n\t\t\t\t\t\t\t " +
                                        "                                         XLXSBJDMX_XLGGID =sor.XLGGID,\r\n\t\t\t\t\t\t\t " +
                                        "                                         XLXSBJDMX_XLBZID =sor.XLBZID,\r\n\t\t\t\t\t\t\t " +
                                        "                                         XLXSBJDMX_DYDJID =sor.DYDJID ");
                    SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                    /**
                     * 根据材料清单更新材料成本
                     */
                    SQL.Clear();
                    // Fills the cached cost from the material list row of the QD product. It uses
                    // the tax-inclusive JGBHSCB when bHSBZ is true and JGBWSCB otherwise. It also
                    // records sBJU003 as the unit of that cost, which the final merge converts
                    // from. Rows without a matching material list row keep the cost and unit they
                    // had.
                    SQL.Add("merge into V_XSBJJSJGB tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                    SQL.Add("   from XLXSCLQD");
                    SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                    SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    SQL.Add("               )");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                    SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                    SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                    SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                    SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");

                    //成品的价格表风格的话，要求必须匹配后，才允许使用价格表
                    if (XLBJDUtils.GetCPLJGS().Equals("3"))
                    {
                        SQL.Add(" and V_XSBJJSJGB_XLXSCLQD='Y' ");
                    }

                    SQL.Add("    ) ");

                    if (bHSBZ)
                        SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                    else
                        SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                    SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                    dberp.ExecSQL(SQL);


                    /*
                     * 优化技术部计价单时，把报价等级对应价格表的成本和核算商品成本，不应存在产出对应的概念
                     * 报价商品的核算单价，一定要是按产出基的，具体的工艺基的计价单价 = 核算商品成本/jsgdzhl           
                     */
                    if (sXLXSBJFL_ABJDHQJSBJ == "Y" && sXLXSJGB_JJLY == "A") //报价单高获取计算标记 + 精细报价风格
                    {
                        //把优化技术部的核算成本，同时复制给计算成本，此时也应要把金价进行处理
                        SQL.Clear();
                        // For rows that came from the cost list, the material cost just found is
                        // copied into both JGBJJ and JGBBJ. These prices must be set before the
                        // ids are swapped and before CalcUpdateJGBBJ_JGE runs.
                        SQL.Add(" update V_XSBJJSJGB set V_XSBJJSJGB_JGBJJ = V_XSBJJSJGB_BJDHQCLCB,V_XSBJJSJGB_JGBBJ = V_XSBJJSJGB_BJDHQCLCB where V_XSBJJSJGB_ID=:pID" +
                                                           "  and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_JGBMXCPBZ = 'Y' ");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);

                        SQL.Clear();
                        //把原始报价的不同步产品清单通过商品id对应到工艺id，这样便于技术部在计价单里选择不同的工艺品
                        //从此处开始 V_XSBJJSJGB->XLXHID 以及相关属性全部用工艺品来替代，切记切记
                        SQL.Add("update V_XSBJJSJGB  set V_XSBJJSJGB_XLXHID =V_XSBJJSJGB_QDXLXHID ,V_XSBJJSJGB_XLGGID=V_XSBJJSJGB_QDXLGGID,V_XSBJJSJGB_XLBZID =V_XSBJJSJGB_QDXLBZID,V_XSBJJSJGB_DYDJID=V_XSBJJSJGB_QDDYDJID  ");
                        // From here on, flagged rows carry the QD product in their own id columns,
                        // so the following JGE price step works on the substitute product. The
                        // merge from XLXSBJDMX further down sets them back to the quote lines'
                        // current ids.
                        SQL.Add(" where  V_XSBJJSJGB_ID=:pID  and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_JGBMXCPBZ = 'Y' ");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);

                        DataSet dsJGYZ = new DataSet();
                        // dsJGYZ is filled for sJGBID and passed to CalcUpdateJGBBJ_JGE together
                        // with the work id and quote. Its first table is checked for emptiness
                        // right after the call.
                        XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dsJGYZ);
                        CalcUpdateJGBBJ_JGE(dberp, SQL,  dsJGYZ, aV_XSBJJSJGB_ID, sBJDID, sXLXSJGB_MXBH, sJGBID, iDecLen, sJSBLFS, sWHRID, sWHR, sJGBIDS);
                        /*技术部更新的价格表工艺，有可能没有找到对应的金额价格表 ，故此需再进行处理，对成本进行逐条更新处理*/
                        if (dsJGYZ.Tables[0].Rows.Count == 0)
                        {
                            // When that first table has no rows, JGBBJ is set to JGBJJ times
                            // JGBYSJDZ, with 0 treated as 1. Example: JGBJJ 50 and factor 1.2 give
                            // JGBBJ 60. With factor 0, JGBBJ equals JGBJJ.
                            SQL.Clear();
                            SQL.Add(" update V_XSBJJSJGB set V_XSBJJSJGB_JGBBJ =V_XSBJJSJGB_JGBJJ*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end)  where V_XSBJJSJGB_ID=:pID" +
                                                           "  and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_JGBMXCPBZ = 'Y' ");
                            SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);
                        }


                        //回写工艺品
                        SQL.Clear();
                        // Copies the quote lines' current ids back into the flagged work rows,
                        // matching on line number. By this point the earlier restore has put the
                        // original ids back on the lines, so the work rows return to the quoted
                        // products.
                        SQL.Add("merge into V_XSBJJSJGB tar\r\n " +
                                            "using (\r\n\t " +
                                            "select XLXSBJDMX_BJDID as BJDID,XLXSBJDMX_XH as BJDXH,\r\n\t\t " +
                                               "XLXSBJDMX_XLXHID as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,XLXSBJDMX_DYDJID as DYDJID\r\n\t " +
                                            "from XLXSBJDMX\r\n\t " +
                                            "where XLXSBJDMX_BJDID=:pBJDID \r\n " +
                                            "                                        )sor\r\n " +
                                            "                                        on(\r\n " +
                                            "                                            V_XSBJJSJGB_ID=:pID and \r\n\t " +
                                            "                                        V_XSBJJSJGB_BJDID=:pBJDID\r\n\t " +
                                            "                                        and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_JGBMXCPBZ = 'Y'\r\n\t " +
                                            "                                        and V_XSBJJSJGB_BJDXH =sor.BJDXH\r\n " +
                                            "                                        )\r\n " +
                                            "                                        when matched then update set V_XSBJJSJGB_XLXHID =sor.XLXHID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         V_XSBJJSJGB_XLGGID =sor.XLGGID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         V_XSBJJSJGB_XLBZID =sor.XLBZID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         V_XSBJJSJGB_DYDJID =sor.DYDJID ");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);

                        /*
                         * 清除当前报价单中已有的隐含金价
                         */
                        SQL.Clear();
                        // Removes the XLXSBJDJJYZ rows of this quote's flagged cost-list lines. It
                        // only touches lines whose JGBYSJDZ factor is above 1. Lines with a factor
                        // of exactly 1, or with the 0-to-1 default, keep theirs.
                        SQL.Add("delete from XLXSBJDJJYZ \r\n" +
                                                "where exists(\r\n\t\t\t\t " +
                                                "select 1 from V_XSBJJSJGB \r\n\t\t\t\t " +
                                                "where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y'  and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_JGBMXCPBZ = 'Y'\r\n\t\t\t\t " +
                                                "and V_XSBJJSJGB_BJDID=XLXSBJDJJYZ_BJDID and V_XSBJJSJGB_BJDXH =XLXSBJDJJYZ_XH\r\n\t\t\t\t " +
                                                "and V_XSBJJSJGB_JGBYSJDZ>1\r\n\t\t\t " +
                                                ")");

                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);


                    }


                    // Style "2" overwrites the cost of rows without their own material list ('N')
                    // with the QD product's material list cost times JGBYSJDZ. Example: material
                    // cost 100 and factor 1.05 give 105. Rows that never matched the cost list
                    // keep whatever JGBYSJDZ the work row holds.
                    if (XLBJDUtils.GetCPLJGS().Equals("2"))
                    {
                        SQL.Clear();
                        SQL.Add("merge into V_XSBJJSJGB tar ");
                        SQL.Add("using ");
                        SQL.Add("( ");
                        SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                        SQL.Add("   from XLXSCLQD");
                        SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                        SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                        SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                        SQL.Add("               )");
                        SQL.Add(" ) sor ");
                        SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                        SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                        SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                        SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                        SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                        SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                        SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                        SQL.Add("    ) ");
                        if (bHSBZ)
                            SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB*V_XSBJJSJGB_JGBYSJDZ  ,\r\n " +
                                                                    "V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                        else
                            SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB*V_XSBJJSJGB_JGBYSJDZ  ,\r\n " +
                                                                    "V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                        dberp.ExecSQL(SQL);

                    }
                    else if (XLBJDUtils.GetCPLJGS().Equals("3"))
                    {
                        // Style "3" maps products through BJDLJXHDZB in two passes. This pass uses
                        // mapping rows with a blank DYDJID and matches on the model id alone. It
                        // sets the QD model to the mapped material list model, copies the row's
                        // own spec, pack and voltage ids into the QD ids, and stores the factor
                        // LJJDZ. Only rows without their own material list are affected.
                        SQL.Clear();
                        SQL.Add(" merge into V_XSBJJSJGB tag ");
                        SQL.Add(" using (  select BJDLJXHDZB_CLQDXLXHID,BJDLJXHDZB_BJDXLXHID,BJDLJXHDZB_LJJDZ ");
                        SQL.Add(" from BJDLJXHDZB where isnull(BJDLJXHDZB_DYDJID,' ') = ' ' ) sor ");
                        SQL.Add(" on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                        SQL.Add(" and V_XSBJJSJGB_XLXHID = sor.BJDLJXHDZB_BJDXLXHID) ");
                        SQL.Add(" when matched then update set ");
                        SQL.Add(" V_XSBJJSJGB_QDXLXHID= sor.BJDLJXHDZB_CLQDXLXHID,V_XSBJJSJGB_LJJDZ = sor.BJDLJXHDZB_LJJDZ, ");
                        SQL.Add(" V_XSBJJSJGB_QDXLGGID= V_XSBJJSJGB_XLGGID, ");
                        SQL.Add(" V_XSBJJSJGB_QDXLBZID= V_XSBJJSJGB_XLBZID, ");
                        SQL.Add(" V_XSBJJSJGB_QDDYDJID= V_XSBJJSJGB_DYDJID");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);

                        // This second pass uses mapping rows that name a DYDJID and matches on
                        // both model and DYDJID. Because it runs after the blank-DYDJID pass, a
                        // row matching both ends up with the more specific mapping's QD model and
                        // LJJDZ.
                        SQL.Clear();
                        SQL.Add(" merge into V_XSBJJSJGB tag ");
                        SQL.Add(" using (  select BJDLJXHDZB_CLQDXLXHID,BJDLJXHDZB_BJDXLXHID,isnull(BJDLJXHDZB_DYDJID,' ') as DYDJID,BJDLJXHDZB_LJJDZ ");
                        SQL.Add(" from BJDLJXHDZB where isnull(BJDLJXHDZB_DYDJID,' ') <> ' ' ) sor ");
                        SQL.Add(" on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                        SQL.Add(" and V_XSBJJSJGB_XLXHID = sor.BJDLJXHDZB_BJDXLXHID and V_XSBJJSJGB_DYDJID = sor.DYDJID) ");
                        SQL.Add(" when matched then update set ");
                        SQL.Add(" V_XSBJJSJGB_QDXLXHID= sor.BJDLJXHDZB_CLQDXLXHID,V_XSBJJSJGB_LJJDZ = sor.BJDLJXHDZB_LJJDZ, ");
                        SQL.Add(" V_XSBJJSJGB_QDXLGGID= V_XSBJJSJGB_XLGGID, ");
                        SQL.Add(" V_XSBJJSJGB_QDXLBZID= V_XSBJJSJGB_XLBZID, ");
                        SQL.Add(" V_XSBJJSJGB_QDDYDJID= V_XSBJJSJGB_DYDJID");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);


                        //回写工艺品
                        SQL.Clear();
                        // Same temporary swap as on the main path. The quote lines take the QD
                        // ids, UpdateCLCB runs, and the next merge restores the original ids from
                        // the work rows.
                        SQL.Add("merge into XLXSBJDMX tar\r\n " +
                                            "using (\r\n\t " +
                                            "select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t " +
                                               "V_XSBJJSJGB_QDXLXHID as QDXLXHID,V_XSBJJSJGB_QDXLGGID as QDXLGGID,V_XSBJJSJGB_QDXLBZID as QDXLBZID,V_XSBJJSJGB_QDDYDJID as QDDYDJID\r\n\t " +
                                            "from V_XSBJJSJGB\r\n\t " +
                                            "where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n " +
                                            "                                        )sor\r\n " +
                                            "                                        on(\r\n\t " +
                                            "                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t " +
                                            "                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t " +
                                            "                                        and XLXSBJDMX_XH =sor.BJDXH\r\n " +
                                            "                                        )\r\n " +
                                            "                                        when matched then update set XLXSBJDMX_XLXHID =sor.QDXLXHID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         XLXSBJDMX_XLGGID =sor.QDXLGGID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         XLXSBJDMX_XLBZID =sor.QDXLBZID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         XLXSBJDMX_DYDJID =sor.QDDYDJID ");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);


                        MaterialMarketPriceList.UpdateCLCB(dberp, SQL, sJGBID, "","", iDecLen, sJSBLFS, sWHRID, sWHR, 0, sJGBIDS, "", "", 0, 0, sBJDID, startBJDXH, sBJU003);

                        SQL.Clear();
                        // Restores the quote lines' original product ids after the style "3"
                        // UpdateCLCB call, using the work rows' untouched id columns.
                        SQL.Add("merge into XLXSBJDMX tar\r\n " +
                                            "using (\r\n\t " +
                                            "select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t " +
                                               "V_XSBJJSJGB_XLXHID as XLXHID,V_XSBJJSJGB_XLGGID as XLGGID,V_XSBJJSJGB_XLBZID as XLBZID,V_XSBJJSJGB_DYDJID as DYDJID\r\n\t " +
                                            "from V_XSBJJSJGB\r\n\t " +
                                            "where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n " +
                                            "                                        )sor\r\n " +
                                            "                                        on(\r\n\t " +
                                            "                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t " +
                                            "                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t " +
                                            "                                        and XLXSBJDMX_XH =sor.BJDXH\r\n " +
                                            "                                        )\r\n " +
                                            "                                        when matched then update set XLXSBJDMX_XLXHID =sor.XLXHID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         XLXSBJDMX_XLGGID =sor.XLGGID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         XLXSBJDMX_XLBZID =sor.XLBZID,\r\n\t\t\t\t\t\t\t " +
                                            "                                         XLXSBJDMX_DYDJID =sor.DYDJID ");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);

                        // Gives rows without their own material list the material list cost of the
                        // mapped QD product times LJJDZ. Example: cost 80 with LJJDZ 1.25 gives
                        // 100. Rows with their own material list already got their cost in the
                        // earlier merge limited to 'Y' rows.
                        SQL.Clear();
                        SQL.Add("merge into V_XSBJJSJGB tar ");
                        SQL.Add("using ");
                        SQL.Add("( ");
                        SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                        SQL.Add("   from XLXSCLQD");
                        SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                        SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                        SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                        SQL.Add("               )");
                        SQL.Add(" ) sor ");
                        SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                        SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                        SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                        SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                        SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                        SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                        SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                        SQL.Add("    ) ");
                        if (bHSBZ)
                            SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB*V_XSBJJSJGB_LJJDZ  ,\r\n " +
                                                                    "V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                        else
                            SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB*V_XSBJJSJGB_LJJDZ  ,\r\n " +
                                                                    "V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                        dberp.ExecSQL(SQL);

                    }
                    else if (XLBJDUtils.GetCPLJGS().Equals("4"))
                    {

                        // Style "4" costs rows without their own material list as the QD product's
                        // material list cost times CLCBYSJDZ. For rows matched in the cost-list
                        // merge, a stored 0 was already replaced by 1.0. Example: 200 times 1.1
                        // gives 220.
                        SQL.Clear();
                        SQL.Add("merge into V_XSBJJSJGB tar ");
                        SQL.Add("using ");
                        SQL.Add("( ");
                        SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                        SQL.Add("   from XLXSCLQD");
                        SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                        SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                        SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                        SQL.Add("               )");
                        SQL.Add(" ) sor ");
                        SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                        SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                        SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                        SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                        SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                        SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                        SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                        SQL.Add("    ) ");
                        if (bHSBZ)
                            SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB*V_XSBJJSJGB_CLCBYSJDZ  ,\r\n " +
                                                                    "V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                        else
                            SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB*V_XSBJJSJGB_CLCBYSJDZ  ,\r\n " +
                                                                    "V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                        SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                        dberp.ExecSQL(SQL);

                    }
                
                }
                else
                {
                    /**
                     * 计算成本 = 成品价格表中成本
                     */
                    MaterialMarketPriceList.UpdateCLCB(dberp, SQL, sJGBID, "", "", iDecLen, sJSBLFS, sWHRID, sWHR, 0, sJGBIDS, "", "", 0, 0, sBJDID, startBJDXH, sBJU003);


                    /**
                     * 根据材料清单更新材料成本
                     */
                    SQL.Clear();
                    // Without the cost-list method, no substitute product is involved. Each row
                    // takes the material list cost of its own four ids, tax-inclusive when bHSBZ
                    // is true, and its unit is recorded as sBJU003.
                    SQL.Add("merge into V_XSBJJSJGB tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                    SQL.Add("   from XLXSCLQD");
                    SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add("                  and V_XSBJJSJGB_XLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_XLGGID=XLXSCLQD_XLGGID ");
                    SQL.Add("                  and V_XSBJJSJGB_XLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_DYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    SQL.Add("               )");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_XLXHID ");
                    SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_XLGGID ");
                    SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_XLBZID ");
                    SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_DYDJID ");
                    SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    SQL.Add("    ) ");

                    if (bHSBZ)
                        SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                    else
                        SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                    SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                    dberp.ExecSQL(SQL);

                
                
                }

                

                
                /**
                 * 8、 计算好的数据回写到报价单的二部分
                 */
                
                SQL.Clear();
                // Writes the cached costs back to the quote lines. HSBL is a CASE factor that
                // converts a cost per material list unit (CLQDJLDW) into a cost per the line's
                // unit (JLDW). The first matching WHEN wins. CLQDJLDW is compared upper-cased,
                // while JLDW is compared against the exact spellings listed. Example: a cost of
                // 2000 per KM on a line in M gets HSBL 0.001, giving 2 per meter.
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add("using ");
                SQL.Add("( ");
                SQL.Add(" select V_XSBJJSJGB_BJDXH as BJDXH,V_XSBJJSJGB_BJDHQCLCB as BJDHQCLCB,V_XSBJJSJGB_JGBJJ as JGBJJ,V_XSBJJSJGB_JGBBJ as JGBBJ,");
                SQL.Add("        (");
                SQL.Add("        case when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('M', '米') then 0.001");
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0");
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('M', '米')    then 1.0");
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('Km', '千米') then 1.0");
                //键值加括号
                String sKEYVALUE = "(";
               
                // Adds four cases per custom length unit from dLenSCZHL. Judging by how it
                // multiplies, each value is the number of meters in one of that unit. Example: a
                // value of 100 with a cost of 2000 per KM gives 0.001*100 = 0.1, so the line cost
                // is 200. Quotes in a key are doubled before it is embedded in the SQL text.
                foreach(  String sKEY in dLenSCZHL.Keys)
                {
                    String sTKEY = sKEY;
                    String sSQLKEY = sTKEY.Replace("'", "''");
                    SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                    SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and XLXSBJDMX_JLDW='{0}' then {1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                    SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0/{1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                    SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and XLXSBJDMX_JLDW in ('M', '米') then 1.0/{1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                    sKEYVALUE += "'" + sSQLKEY + "',";
                }
                // Drops the trailing comma and closes the parenthesis. This gives an IN list such
                // as ('a','b') of all custom unit keys, used on both sides of the next case.
                sKEYVALUE = sKEYVALUE.TrimEnd(',');
                sKEYVALUE += ")";
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in " + sKEYVALUE + " and XLXSBJDMX_JLDW in " +
                                                            sKEYVALUE + " then 1.0");
                // Weight pairs between tons and kilograms are fixed factors, for example a cost
                // per T on a line in Kg gets 0.001. They are tried only after all length cases
                // above.
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 0.001");
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('T', '吨') then 1000.0");
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 1.0");
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('T', '吨') then 1.0");

               

                // Length-to-weight conversions use CLZL, read as weight per length in the unit
                // sBJU003. In this KM branch, a cost of 5000 per KM with CLZL 250 kg per KM gives
                // 5000*(1/250) = 20 per Kg. Several cases return 0 when CLZL is 0. When sBJU003 is
                // neither a kilometer nor a meter unit, none of these cases exist.
                if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                {
                    //千克要考虑单位重量
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)* 1000.0*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL/1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0/1000.0");
                    // Custom length units against weights in the KM branch scale by the unit's
                    // meters and CLZL. Example: a cost per KG on a line in a unit worth 100
                    // meters, with CLZL 250 per KM, gives 100*250/1000 = 25.
                    foreach (String sKEY in dLenSCZHL.Keys)
                    {
                        String sTKEY = sKEY;
                        String sSQLKEY = sTKEY.Replace("'", "''");
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sSQLKEY, dLenSCZHL[sTKEY]));
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0/1000.0 ", sSQLKEY, dLenSCZHL[sTKEY]));
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and XLXSBJDMX_JLDW in ('KG', '千克', '公斤') then 1000.0/V_XSBJJSJGB_CLZL/{1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and XLXSBJDMX_JLDW in ('T', '吨') then 1000.0*1000.0/V_XSBJJSJGB_CLZL/{1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                    }
                }
                else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                {
                    // The meter branch mirrors the KM branch with CLZL taken per meter. Example: a
                    // cost of 5 per M with CLZL 0.25 kg per M on a Kg line gives 5*(1/0.25) = 20
                    // per Kg.
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*(1/1000.0) end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL*1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL) end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL*1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0");
                    // Custom length units in the meter branch use CLZL per meter directly.
                    // Example: a cost per KG on a line in a 100-meter unit with CLZL 0.25 gives
                    // 100*0.25 = 25.
                    foreach (String sKEY in dLenSCZHL.Keys)
                    {
                        String sTKEY = sKEY;
                        String sSQLKEY = sTKEY.Replace("'", "''");
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL ", sSQLKEY, dLenSCZHL[sTKEY]));
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sSQLKEY, dLenSCZHL[sTKEY]));
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and XLXSBJDMX_JLDW in ('KG', '千克', '公斤') then 1/V_XSBJJSJGB_CLZL/{1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                        SQL.Add(String.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and XLXSBJDMX_JLDW in ('T', '吨') then 1000.0/V_XSBJJSJGB_CLZL/{1} ", sSQLKEY, dLenSCZHL[sTKEY]));
                    }
                }

                //其它相同单位的换算率为1
                SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW)=upper(XLXSBJDMX_JLDW) and upper(V_XSBJJSJGB_CLQDJLDW) not in ('M','KM','米','千米','KG','T','千克','公斤','吨') ");
                SQL.Add("                  and XLXSBJDMX_JLDW not in ('M','Km','米','千米','Kg','T','千克','公斤','吨') ");
                foreach (String sKEY in dLenSCZHL.Keys)
                {
                    String sTKEY = sKEY;
                    SQL.Add(String.Format("and XLXSBJDMX_JLDW<>'{0}' ", sTKEY.Replace("'", "''")));
                }
                SQL.Add("             then 1.0 else 0.0");

                SQL.Add("         end ");
                SQL.Add("        ) as HSBL,V_XSBJJSJGB_CLQDJLDW ");
                SQL.Add("   from V_XSBJJSJGB");
                // The left join supplies each work row's line unit JLDW for HSBL. The outer ON
                // clause then matches the quote line by quote id and line number.
                SQL.Add("   left join XLXSBJDMX on XLXSBJDMX_BJDID=V_XSBJJSJGB_BJDID and XLXSBJDMX_XH=V_XSBJJSJGB_BJDXH");
                SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID ");
                SQL.Add(" ) sor ");
                SQL.Add(" on (XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=BJDXH)");
                // With sBJU018 "Y", costs in length units (M, KM and their Chinese forms) are
                // multiplied by HSBL and then passed to RoundFix. All other units are passed to
                // RoundFix first and then multiplied by HSBL. Without it, every cost is rounded
                // before the factor is applied.
                if(sBJU018.Equals("Y"))
                {
                    SQL.Add(" when matched then update set XLXSBJDMX_BJDHQCLCB= case when upper(V_XSBJJSJGB_CLQDJLDW) in ('M','米','KM','千米') then RoundFix(BJDHQCLCB*HSBL ," + 
                        iDecLen.ToString() + ") else RoundFix(BJDHQCLCB," + iDecLen.ToString() + ")*HSBL end ");
                }
                else
                {
                   SQL.Add(" when matched then update set XLXSBJDMX_BJDHQCLCB=RoundFix(BJDHQCLCB," + iDecLen.ToString() + ")*HSBL");
                }
                // Clears the BJDHQCLCBTZ flag on each updated line. A later run will therefore
                // reselect the line in the seeding insert even when its cost is non-zero.
                SQL.Add(" ,XLXSBJDMX_BJDHQCLCBTZ = 'N' ");

                //将报价单中的价格等级对应价格表的数据回传
                if (sXLXSBJFL_ABJDHQJSBJ == "Y" && sXLXSJGB_JJLY == "A")
                {
                    //优化技术部的隐含金价格的计算过程：
                    //                1、把优化技术部的核算成本，当成本用
                    //                2、调用核算金额的方法，把属性选择完成
                    //                3、把算好的核算成本再对应到计算成本上
                    if (sBJU018.Equals("Y"))
                    {
                        SQL.Add(" ,XLXSBJDMX_JGBJJ= case when upper(V_XSBJJSJGB_CLQDJLDW) in ('M','米','KM','千米') then RoundFix(JGBJJ*HSBL ," +
                         iDecLen.ToString() + ") else RoundFix(JGBJJ," + iDecLen.ToString() + ")*HSBL end ");
                        SQL.Add(" ,XLXSBJDMX_JGBBJ= case when upper(V_XSBJJSJGB_CLQDJLDW) in ('M','米','KM','千米') then RoundFix(JGBBJ*HSBL ," +
                         iDecLen.ToString() + ") else RoundFix(JGBBJ," + iDecLen.ToString() + ")*HSBL end ");
                    }
                    else
                    {
                        SQL.Add(",XLXSBJDMX_JGBJJ=RoundFix(JGBJJ," + iDecLen.ToString() + ")*HSBL");
                        SQL.Add(",XLXSBJDMX_JGBBJ=RoundFix(JGBBJ," + iDecLen.ToString() + ")*HSBL");
                    }
                    SQL.Add(" ,XLXSBJDMX_JGBBJTZ = 'N', XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ ");
                    SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                }
                // pID and pBJDID are bound last because the statement text above is assembled
                // conditionally. Both are referenced in every variant.
                SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

            }
            catch (Exception e)
            {
                // Only the message is kept. The exception is not rethrown, so callers must check
                // sErrMsg. Statements that had already executed are not undone here.
                sErrMsg = e.Message;
            }
            finally
            {
                // Runs on success and on failure. It deletes every work row of this call,
                // identified by the id and quote, so nothing is left in V_XSBJJSJGB for the next
                // run.
                SQL.Clear();
                SQL.Add("delete from V_XSBJJSJGB ");
                SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                SQL.ParamByName("pID").Value = aV_XSBJJSJGB_ID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
            }

        }
    }


}

/*
 * Builds the select for the detail rows of XLWBBJDMX. Callers fill the public string fields, then
 * SetQuerySql appends, in this order, the column list, computed Y/N check flags, twenty extra
 * value columns, the left joins those columns need, the filters and an ordering by XLWBBJDMX_DRHH.
 * The result of XLBJDUtils.IsJGEJGB(sJGBID) picks one of two lookup sources, XLXSCLQD or
 * XLXSJGBMX, and the CLQWSC expression, the join and mismatch filter "5" all follow that same
 * choice. Empty filter fields add nothing, but an empty OutsourcedQuoteId makes the query return
 * no rows.
 */
using System.Data.OracleClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.Web;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Common;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Client;
using BraraRia.N_MISPROAS.Common;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.CableSalesQuote;
using BraraRia.N_WORKFLOW.Client;
using BraraRia.N_WORKFLOW.Common;

namespace BraraRia.CableSalesQuote
{
	[EntityType(Db = "DBERP", Table = "XLWBBJDMX", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false, DocGrpId = "", DocFjs = "")]
	public class XLBJD_WBBJDMXEntity : EntityObject
	{
        /// <summary>
        /// Appends to the builder from the base class. Each parameter value is set right after the
        /// text that names it, and the pieces must keep their order because the case expressions
        /// open in one Add and close in a later one.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder tsql = base.SetQuerySql();
            tsql.Add("   select XLWBBJDMX_DRHH,XLWBBJDMX_BJCP, XLWBBJDMX_WLID, XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,  ");
            // ColumnContent is spliced into a column name, so GetContentColumnSuffix first rejects
            // non-digits; "3" selects XLWBBJDNR_LMNR03. The matching XLWBBJDNR join is added under
            // the same condition further down.
            if (!this.ColumnContent.Equals(""))
                tsql.Add(string.Format("  XLWBBJDNR_LMNR{0} as XLWBBJDNR_LMNR, ", GetContentColumnSuffix(this.ColumnContent)));
            tsql.Add("   RTRIM(XLWBBJDMX_XLBZID)||'|'||RTRIM(XLBZ_XLBZLXMC) AS XLWBBJDMX_XLBZID,XLWBBJDMX_DYDJID,RTRIM(XLWBBJDMX_XLYSID)||'|'||RTRIM(XLYSB_XLYSMC) AS XLWBBJDMX_XLYSID,  XLWBBJDMX_JLDW,XLWBBJDMX_BJSL,XLWBBJDMX_CPBJ,XLWBBJDMX_YXJG,XLWBBJDMX_YSCP,XLWBBJDMX_KHWLID,XLWBBJDMX_YZ, ");
            tsql.Add(" XLWBBJDMX_FBH,XLWBBJDMX_CPBJXJ,XLWBBJDMX_BJJEXJ,XLWBBJDMX_WGCPBZ,XLWBBJDMX_JMBGS,XLWBBJDMX_LSJGBBJ,XLWBBJDMX_BZ,XLWBBJDMX_XDBZ, ");

            // Opens the CLQWSC case. Under IsJGEJGB the row is flagged unless its joined
            // XLXSCLQD_WPID is 'ZZZZ', and a missing join row reads as ' ', so it is flagged too.
            // Otherwise the row is flagged when the XLXSJGBMX join found no price row.
            if (XLBJDUtils.IsJGEJGB(sJGBID))
                tsql.Add("  case when ( isnull(XLXSCLQD_WPID,' ') <> 'ZZZZ' ");
            else
                tsql.Add("   case when ( isnull(XLXSJGBMX_JGBID,' ') = ' '  ");

            // With a non-empty sJGFID the flag also needs that no XLXSJGBMX row under sJGFID
            // matches the model, spec, standard and voltage. This text must sit before the closing
            // parenthesis that follows.
            if (!sJGFID.Equals(""))
            {
                tsql.Add("  and not exists (select 1 from XLXSJGBMX JGBMX WHERE JGBMX.XLXSJGBMX_JGBID = :CLQWSC_JGFID  and JGBMX.XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and JGBMX.XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID ");
                tsql.Add("   and JGBMX.XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and JGBMX.XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' '))");
                tsql.ParamByName("CLQWSC_JGFID").Value = sJGFID;
            }

            // Closes the parenthesis opened at the start of the case and names the result CLQWSC.
            tsql.Add("   ) then 'Y' else 'N' end as CLQWSC,");

            // Each of these three flags is 'N' when the detail's own id is blank, 'Y' when the id
            // is set but the left join found no lookup row, and 'N' otherwise. For example, XLXHID
            // 'A1' with no XLXHB row gives XHBHG 'Y'.
            tsql.Add("   case when isnull(XLWBBJDMX_XLXHID,' ') = ' ' then 'N' when isnull(XLXHB_XLXHID,' ') = ' ' then 'Y' else 'N' end as XHBHG,");
            tsql.Add("   case when isnull(XLWBBJDMX_XLGGID,' ') = ' ' then 'N' when isnull(XLGGB_XLGGID,' ') = ' ' then 'Y' else 'N' end as GGBHG,");
            tsql.Add("   case when isnull(XLWBBJDMX_DYDJID,' ') = ' ' then 'N' when isnull(XLDYDJB_DYDJID,' ') = ' ' then 'Y' else 'N' end as DYDJBHG ");

            tsql.Add("  ,isnull(XLWBBJDMX_ZHCPMLMC,' ') as XLWBBJDMX_ZHCPMLMC,isnull(XLWBBJDMX_CPMLMC,' ') as XLWBBJDMX_CPMLMC,XLWBBJDMX_PWQDID,XLWBBJDMX_PWQDWLMC,XLWBBJDMX_PWQDMS,XLWBBJDMX_GWWLBM ");


            // When the target quote has import factors, the twenty real XLWBBJDMXYZZ columns are
            // selected, and the join added later under the same test supplies them. Otherwise
            // literal zeros stand in, so the result always has YZZ01 through YZZ20.
            if (XLWBBJDUtils.GetWBBJDDRYZList(sTargetBJDID).Length > 0)
            {
                tsql.Add("  ,XLWBBJDMXYZZ_YZZ01,XLWBBJDMXYZZ_YZZ02,XLWBBJDMXYZZ_YZZ03,XLWBBJDMXYZZ_YZZ04,XLWBBJDMXYZZ_YZZ05 ");
                tsql.Add("  ,XLWBBJDMXYZZ_YZZ06,XLWBBJDMXYZZ_YZZ07,XLWBBJDMXYZZ_YZZ08,XLWBBJDMXYZZ_YZZ09,XLWBBJDMXYZZ_YZZ10 ");
                tsql.Add("  ,XLWBBJDMXYZZ_YZZ11,XLWBBJDMXYZZ_YZZ12,XLWBBJDMXYZZ_YZZ13,XLWBBJDMXYZZ_YZZ14,XLWBBJDMXYZZ_YZZ15 ");
                tsql.Add("  ,XLWBBJDMXYZZ_YZZ16,XLWBBJDMXYZZ_YZZ17,XLWBBJDMXYZZ_YZZ18,XLWBBJDMXYZZ_YZZ19,XLWBBJDMXYZZ_YZZ20 ");
            }
            else
            {
                // PadLeft gives two-digit suffixes: i = 1 gives YZZ01, and i = 20 gives YZZ20.
                for (int i = 1; i <= 20; i++)
                    tsql.Add(string.Format(" ,0.0 as XLWBBJDMXYZZ_YZZ{0}", i.ToString().PadLeft(2, '0')));
            }

            tsql.Add("   from XLWBBJDMX ");
            // The XLXSCLQD join exists only on the IsJGEJGB path, which is the only path whose
            // CLQWSC case reads XLXSCLQD_WPID.
            if (XLBJDUtils.IsJGEJGB(sJGBID))
                tsql.Add("   left join XLXSCLQD on XLXSCLQD_XLXHID=XLWBBJDMX_XLXHID and XLXSCLQD_XLGGID=XLWBBJDMX_XLGGID and XLXSCLQD_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSCLQD_DYDJID=isnull(XLWBBJDMX_DYDJID,' ') ");

            tsql.Add("   left join XLXHB on XLXHB_XLXHID=XLWBBJDMX_XLXHID ");
            tsql.Add("   left join XLXSBJXLGGTHB XLXSBJXLGGTHB_GG on XLXSBJXLGGTHB_GG.XLXSBJXLGGTHB_XLGGID = XLWBBJDMX_XLGGID ");
            // The spec is looked up through the substitution table XLXSBJXLGGTHB: the detail's
            // spec id maps to XLXSBJXLGGTHB_XLGGIDCH, and that row must also match the model's
            // XLGGJDGZ, which defaults to '0'. GGBHG is therefore 'Y' when either step finds
            // nothing.
            tsql.Add("   left join XLGGB on XLGGB_XLGGID=isnull(XLXSBJXLGGTHB_GG.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            tsql.Add("   left join XLBZ on XLBZ_XLBZID=XLWBBJDMX_XLBZID ");
            tsql.Add("   left join XLDYDJB on XLDYDJB_DYDJID=XLWBBJDMX_DYDJID ");
            tsql.Add("   left join XLYSB on XLYSB_XLYSID=XLWBBJDMX_XLYSID ");
            // The price-table join is built only off the IsJGEJGB path, matching the CLQWSC case
            // that tests XLXSJGBMX_JGBID.
            if (!XLBJDUtils.IsJGEJGB(sJGBID))
            {
                // With no PriceGroupIds, the join is bound to the single sJGBID. Otherwise the
                // price-table condition comes from CMISproDataBase.GetWhereEqual over
                // PriceGroupIds, and sJGBID is not used in this join.
                if (PriceGroupIds.Equals(""))
                {
                    tsql.Add("   left join XLXSJGBMX on XLXSJGBMX_JGBID = :JOIN_JGBID  and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID ");
                    tsql.ParamByName("JOIN_JGBID").Value = sJGBID;
                }
                else
                    tsql.Add("   left join XLXSJGBMX on " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", PriceGroupIds) + " and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID ");

                // Continues the ON clause of whichever XLXSJGBMX join was just added, so standard
                // and voltage must also match; a null detail value is compared as ' '.
                tsql.Add("   and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ') ");
            }

            if (!ColumnContent.Equals(""))
                tsql.Add("  left join XLWBBJDNR on XLWBBJDNR_BJDID = XLWBBJDMX_BJDID and XLWBBJDNR_WBBJDID = XLWBBJDMX_WBBJDID and XLWBBJDNR_DRHH = XLWBBJDMX_DRHH ");

            if (XLWBBJDUtils.GetWBBJDDRYZList(sTargetBJDID).Length > 0)
            {
                tsql.Add("  left join XLWBBJDMXYZZ on XLWBBJDMXYZZ_WBBJDID=XLWBBJDMX_WBBJDID ");
                tsql.Add("    and XLWBBJDMXYZZ_DRHH=XLWBBJDMX_DRHH and XLWBBJDMXYZZ_BJDID=XLWBBJDMX_BJDID ");
            }

            // 1 = 1 lets every later filter start with "and".
            tsql.Add("   where 1 = 1 ");
            // Detail rows are keyed by the outsourced quote id and sBJDID together. With no
            // OutsourcedQuoteId the always-false 1 <> 1 makes the query return no rows.
            if (!OutsourcedQuoteId.Equals(""))
            {
                tsql.Add("   and XLWBBJDMX_WBBJDID =:XLWBBJDMX_WBBJDID and XLWBBJDMX_BJDID=:XLWBBJDMX_BJDID ");
                tsql.ParamByName("XLWBBJDMX_WBBJDID").Value = OutsourcedQuoteId;
                tsql.ParamByName("XLWBBJDMX_BJDID").Value = sBJDID;
            }
            else
                tsql.Add("  and  1 <> 1 ");

            // The value "空" selects rows whose model id is null or blank; any other non-empty
            // value must match exactly. Standard and voltage below follow the same rule.
            if (!string.IsNullOrEmpty(ModelId))
            {
                if (ModelId.Equals("空"))
                    tsql.Add("  and isnull(XLWBBJDMX_XLXHID,' ') = ' ' ");
                else
                {
                    tsql.Add("  and XLWBBJDMX_XLXHID = :XLWBBJDMX_XLXHID");
                    tsql.ParamByName("XLWBBJDMX_XLXHID").Value = ModelId;
                }
            }

            if (!string.IsNullOrEmpty(StandardId))
            {
                if (StandardId.Equals("空"))
                    tsql.Add("  and isnull(XLWBBJDMX_XLBZID,' ') = ' ' ");
                else
                {
                    tsql.Add("  and XLWBBJDMX_XLBZID = :XLWBBJDMX_XLBZID");
                    tsql.ParamByName("XLWBBJDMX_XLBZID").Value = StandardId;
                }
            }

            if (!string.IsNullOrEmpty(VoltageLevelId))
            {
                if (VoltageLevelId.Equals("空"))
                    tsql.Add("  and isnull(XLWBBJDMX_DYDJID,' ') = ' ' ");
                else
                {
                    tsql.Add("  and XLWBBJDMX_DYDJID = :XLWBBJDMX_DYDJID");
                    tsql.ParamByName("XLWBBJDMX_DYDJID").Value = VoltageLevelId;
                }
            }

            // These four filters have no blank-value form: a non-empty field is always an exact
            // match.
            if (!string.IsNullOrEmpty(sXLYSID))
            {
                tsql.Add("  and XLWBBJDMX_XLYSID = :XLWBBJDMX_XLYSID");
                tsql.ParamByName("XLWBBJDMX_XLYSID").Value = sXLYSID;
            }
            if (!string.IsNullOrEmpty(UnitOfMeasure))
            {
                tsql.Add("  and XLWBBJDMX_JLDW = :XLWBBJDMX_JLDW");
                tsql.ParamByName("XLWBBJDMX_JLDW").Value = UnitOfMeasure;
            }
            if (!string.IsNullOrEmpty(SelectedFlag))
            {
                tsql.Add("  and XLWBBJDMX_XDBZ = :XLWBBJDMX_XDBZ");
                tsql.ParamByName("XLWBBJDMX_XDBZ").Value = SelectedFlag;
            }
            if (!string.IsNullOrEmpty(PurchasedFlag))
            {
                tsql.Add("  and XLWBBJDMX_WGCPBZ = :XLWBBJDMX_WGCPBZ");
                tsql.ParamByName("XLWBBJDMX_WGCPBZ").Value = PurchasedFlag;
            }

            // Both sides have '*' replaced by '×' and the value is wrapped in %, so "3*95" becomes
            // "%3×95%" and matches stored text written with either sign.
            if (!string.IsNullOrEmpty(QuoteProductName))
            {
                tsql.Add("  and replace(XLWBBJDMX_BJCP,'*','×') like :XLWBBJDMX_BJCP");
                tsql.ParamByName("XLWBBJDMX_BJCP").Value = "%" + QuoteProductName.Replace('*', '×') + "%";
            }

            // This filter applies only when the quotation config for 100860000 has
            // SalesProductCategory "Z"; otherwise ComprehensiveCategoryName is ignored.
            if (!string.IsNullOrEmpty(ComprehensiveCategoryName) && XLBJDUtils.GetQuotationConfig(100860000).SalesProductCategory == "Z")
            {
                tsql.Add("  and XLWBBJDMX_ZHCPMLMC like :ZHCPML ");
                tsql.ParamByName("ZHCPML").Value = "%" + ComprehensiveCategoryName + "%";
            }

            // Keeps only rows that fail a lookup. "1" tests the model, "2" the substituted spec,
            // "3" the voltage, "4" any of the three, and "5" the material list or price table.
            // Other values add no filter.
            if (!string.IsNullOrEmpty(MismatchCheckType))
            {
                if (MismatchCheckType.Equals("1"))
                {
                    tsql.Add(" and not exists (select 1 from XLXHB WHERE XLXHB_XLXHID = XLWBBJDMX_XLXHID) ");
                }
                else if (MismatchCheckType.Equals("2"))// 规格
                {
                    // A row is kept when no substitution row for its spec leads to an existing
                    // XLGGB row. Unlike the join above, this test does not compare XLGGJDGZ.
                    tsql.Add(" and not exists (select XLXSBJXLGGTHB_BHG2.XLXSBJXLGGTHB_XLGGID from XLXSBJXLGGTHB XLXSBJXLGGTHB_BHG2 ");
                    tsql.Add("   left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_BHG2.XLXSBJXLGGTHB_XLGGIDCH ");
                    tsql.Add("   where XLXSBJXLGGTHB_BHG2.XLXSBJXLGGTHB_XLGGID = XLWBBJDMX_XLGGID ");
                    tsql.Add("     and isnull(XLGGB.XLGGB_XLGGID,' ')<>' ') ");
                }
                else if (MismatchCheckType.Equals("3"))
                {
                    // A null voltage is compared as ' ', so it passes this filter only if XLDYDJB
                    // holds a ' ' id.
                    tsql.Add(" and not exists (select 1 from XLDYDJB WHERE XLDYDJB_DYDJID = isnull(XLWBBJDMX_DYDJID,' ')) ");
                }
                else if (MismatchCheckType.Equals("4"))
                {
                    // The three tests are joined by OR inside one parenthesis, so one failing
                    // lookup is enough.
                    tsql.Add(" and ( not exists (select 1 from XLXHB WHERE XLXHB_XLXHID = XLWBBJDMX_XLXHID) ");
                    tsql.Add(" or not exists (select XLXSBJXLGGTHB_BHG4.XLXSBJXLGGTHB_XLGGID from XLXSBJXLGGTHB XLXSBJXLGGTHB_BHG4 ");
                    tsql.Add("   left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_BHG4.XLXSBJXLGGTHB_XLGGIDCH ");
                    tsql.Add("   where XLXSBJXLGGTHB_BHG4.XLXSBJXLGGTHB_XLGGID = XLWBBJDMX_XLGGID ");
                    tsql.Add("     and isnull(XLGGB.XLGGB_XLGGID,' ')<>' ') ");
                    tsql.Add(" or not exists (select 1 from XLDYDJB WHERE XLDYDJB_DYDJID = isnull(XLWBBJDMX_DYDJID,' ')) ) ");
                }
                else if (MismatchCheckType.Equals("5"))// 材料清单
                {
                    // Under IsJGEJGB, "5" keeps rows that have no XLXSCLQD row with WPID 'ZZZZ'
                    // for their model, spec, standard and voltage.
                    if (XLBJDUtils.IsJGEJGB(sJGBID))
                        tsql.Add(" and not exists (select 1 from XLXSCLQD WHERE XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_XLXHID=XLWBBJDMX_XLXHID and XLXSCLQD_XLGGID = XLWBBJDMX_XLGGID and XLXSCLQD_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSCLQD_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                    else
                    {
                        // Off that path, the missing-price test uses sJGBID or the PriceGroupIds
                        // condition, the same choice as the join.
                        if (PriceGroupIds == "")
                        {
                            tsql.Add(" and not exists (select 1 from XLXSJGBMX WHERE XLXSJGBMX_JGBID = :BHFCX_JGBID and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                            tsql.ParamByName("BHFCX_JGBID").Value = sJGBID;
                        }
                        else
                            tsql.Add(" and not exists (select 1 from XLXSJGBMX WHERE " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", PriceGroupIds) + " and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                    }

                    // A non-empty sJGFID adds a second missing-price test, so a row is kept only
                    // if neither price id covers it.
                    if (sJGFID != "")
                    {
                        tsql.Add(" and not exists (select 1 from XLXSJGBMX WHERE XLXSJGBMX_JGBID = :BHFCX_JGFID and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                        tsql.ParamByName("BHFCX_JGFID").Value = sJGFID;
                    }
                }

            }

            tsql.Add("order by XLWBBJDMX_DRHH ");

            return tsql;
        }

        /// <summary>
        /// Throws ArgumentException on any non-digit and pads to two characters. "7" gives "07",
        /// and "123" is returned unchanged because PadLeft never truncates.
        /// </summary>
        private static string GetContentColumnSuffix(string columnContent)
        {
            foreach (char c in columnContent)
            {
                if (c < '0' || c > '9')
                    throw new System.ArgumentException("ColumnContent must contain only digits.", "columnContent");
            }
            return columnContent.PadLeft(2, '0');
        }

        /// <summary>
        /// Together with sBJDID, this selects the detail rows. If it is left empty, nothing is
        /// returned.
        /// </summary>
        public string OutsourcedQuoteId = "";
        public string sBJDID = " ";
        /// <summary>
        /// Used only to ask XLWBBJDUtils.GetWBBJDDRYZList whether the real factor columns and their
        /// join are included.
        /// </summary>
        public string sTargetBJDID = "";

        /// <summary>
        /// Decides the IsJGEJGB path and is the price id bound in the join and in filter "5" when
        /// PriceGroupIds is empty.
        /// </summary>
        public string sJGBID = "";
        public string sJGFID = "";
        /// <summary>
        /// When non-empty, it replaces sJGBID in the price join and in filter "5" through
        /// CMISproDataBase.GetWhereEqual.
        /// </summary>
        public string PriceGroupIds = "";

        /// <summary>
        /// Filter fields: an empty value adds no condition.
        /// </summary>
        public string ModelId = "";
        public string StandardId = "";
        public string VoltageLevelId = "";
        public string sXLYSID = "";
        public string UnitOfMeasure = "";
        public string SelectedFlag = "";
        public string PurchasedFlag = "";
        public string QuoteProductName = "";
        public string ComprehensiveCategoryName = "";
        public string MismatchCheckType = "";
        /// <summary>
        /// Digits only. When non-empty it adds the XLWBBJDNR join and one XLWBBJDNR_LMNR column to
        /// the select.
        /// </summary>
        public string ColumnContent = "";
    }
}

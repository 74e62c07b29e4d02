/*
 * Holds the SQL used after a quotation's material prices change. GetBJRHQSql returns subquery text
 * that a caller embeds and binds :pBJRQ for. The two static methods of XLBJD_CLHQTZList each run
 * one UPDATE over every line of one quotation. They only build and execute SQL on the TDatabase
 * and SqlBuilder they are given, so the caller owns the transaction and their order relative to
 * other recalculations.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 材料行情调整：报价日材料行情
    /// </summary>
    public class XLBJD_CLHQTZ
    {
        /// <summary>
        /// 报价日行情子查询：每种报价材料在行情价格表 'ZZZZZZZZ' 中有效期覆盖 :pBJRQ 的最新行情，
        /// 列 XLXSBJCL_BJCLID、WSJG（无税价）、HSJG（含税价）；调用方设置 :pBJRQ
        /// </summary>
        public static string GetBJRHQSql()
        {
            // The inner query keeps, for each material, the largest start date YXQS among the
            // valid 'ZZZZZZZZ' rows. The outer join then returns the row with that start date.
            // Example: valid rows starting at S1 and at a later S2 give only the S2 prices. The
            // single name :pBJRQ appears three times and is bound once by name.
            return " select XLXSCLHQ_BJCLID as XLXSBJCL_BJCLID,XLXSCLHQ_WSJG as WSJG,XLXSCLHQ_HSJG as HSJG "
                 + " from XLXSCLHQ, "
                 + " ( select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS "
                 + "   from XLXSCLHQ where XLXSCLHQ_JGBID='ZZZZZZZZ' "
                 + "   and XLXSCLHQ_YXQS<=:pBJRQ and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null) "
                 + "   group by XLXSCLHQ_BJCLID ) a "
                 + " where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS ";
        }
    }

    /// <summary>
    /// 材料行情调整后，报价单明细的禁超额与禁超比例按新的成本重算
    /// </summary>
    public partial class XLBJD_CLHQTZList
    {
        /// <summary>
        /// 重算报价单明细的价格表报价禁超额、禁超比例（类型 sJCLLX）和料价禁超比例（类型 sLJJCLLX，手动设定的行不变），
        /// 公式同报价单明细的计算：1、4 为金额减进价金额，2 为进价金额减金额，3 为进价金额占金额的比例
        /// </summary>
        public static void UpdateLJJCL(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS, string sBJU002)
        {
            // The builder is cleared first because the caller passes one SqlBuilder through
            // several statements.
            SQL.Clear();
            SQL.Add("update XLXSBJDMX set ");
            // Example with BJJE 110, JGBJJ 10 and BJSL 10. Type 1 gives JCE 10 and JCL 9.09. Type
            // 2 gives JCE -10 and JCL -10. Type 3 gives JCE 0 and JCL 90.91. Type 4 gives JCE 10
            // and JCL 10.
            SQL.Add(" XLXSBJDMX_JGBBJJCE = case when :pJCLLX in ('1','4') then XLXSBJDMX_BJJE-round(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL,2) ");
            SQL.Add("   when :pJCLLX='2' then round(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL,2)-XLXSBJDMX_BJJE else 0 end, ");
            SQL.Add(" XLXSBJDMX_JGBBJJCL = case ");
            SQL.Add("   when :pJCLLX='1' and XLXSBJDMX_BJJE<>0 then round((XLXSBJDMX_BJJE-XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL)*100/XLXSBJDMX_BJJE,2) ");
            SQL.Add("   when :pJCLLX='2' and XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL<>0 then round((XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL-XLXSBJDMX_BJJE)*100/(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL),2) ");
            SQL.Add("   when :pJCLLX='3' and XLXSBJDMX_BJJE<>0 then round(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL*100/XLXSBJDMX_BJJE,2) ");
            SQL.Add("   when :pJCLLX='4' and XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL<>0 then round((XLXSBJDMX_BJJE-XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL)*100/(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL),2) ");
            SQL.Add("   else 0 end, ");
            // Example with BJJE 100, BJSL 10 and BJDHQCLCB 8: type 2 gives 20, type 3 gives 25 and
            // type 4 gives 80. Type 1 computes the same way as type 2, but uses CLCB.
            SQL.Add(" XLXSBJDMX_CLCBJCL = case when isnull(XLXSBJDMX_CLCBJCLSDBZ,'N')='Y' then XLXSBJDMX_CLCBJCL ");
            SQL.Add("   when :pLJJCLLX='1' and XLXSBJDMX_BJJE<>0 then round((XLXSBJDMX_BJJE-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)*100/XLXSBJDMX_BJJE,2) ");
            SQL.Add("   when :pLJJCLLX='2' and XLXSBJDMX_BJJE<>0 then round((XLXSBJDMX_BJJE-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)*100/XLXSBJDMX_BJJE,2) ");
            SQL.Add("   when :pLJJCLLX='3' and XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL<>0 then round((XLXSBJDMX_BJJE-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)*100/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) ");
            SQL.Add("   when :pLJJCLLX='4' and XLXSBJDMX_BJJE<>0 then round(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL*100/XLXSBJDMX_BJJE,2) ");
            SQL.Add("   else 0 end ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
            // The types are trimmed, so " 1" matches '1'. Any other value gives 0 in all three
            // columns, except for rows whose CLCBJCL was set manually.
            SQL.ParamByName("pJCLLX").Value = sJCLLX.Trim();
            SQL.ParamByName("pLJJCLLX").Value = sLJJCLLX.Trim();
            // Every line of the quotation is updated in this one statement.
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// 重算报价单明细的报价累计禁超比例：类型 "1" 为（进价金额 - 数量×报价单行情材料成本）/ 进价金额 × 100，其他类型为 0
        /// </summary>
        public static void UpdateBJLJJCL(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJLJJCLLX)
        {
            SQL.Clear();
            SQL.Add("update XLXSBJDMX set XLXSBJDMX_JGBBJLJJCL = case ");
            // The list amount is rounded to 2 places, both in the zero test and in the division.
            // Example: JGBJJ 10, BJSL 10 and BJDHQCLCB 8 give (100 - 80) / 100 * 100 = 20.
            SQL.Add("   when :pBJLJJCLLX='1' and round(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL,2)<>0 ");
            SQL.Add("   then round((round(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL,2)-XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/round(XLXSBJDMX_JGBJJ*XLXSBJDMX_BJSL,2)*100,2) ");
            SQL.Add("   else 0 end ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.ParamByName("pBJLJJCLLX").Value = sBJLJJCLLX.Trim();
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }
    }
}

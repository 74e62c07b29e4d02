using System.Collections.Generic;
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Units the quote system treats as base measures: the length units M, KM, 米 and 千米 plus
        /// the weight units listed in sJCJLDWList_Weg, all separated by "、".
        /// </summary>
        public static string BaseUnitList = "M、KM、米、千米、KG、T、千克、公斤、吨";
        /// <summary>
        /// Weight-only subset of BaseUnitList, with the same "、" separator.
        /// </summary>
        public static string sJCJLDWList_Weg= "KG、T、千克、公斤、吨";
        public static double ModifiedNum = 0.001;
        /// <summary>
        /// Length-only subset of BaseUnitList; BaseUnitList is exactly this list followed by
        /// sJCJLDWList_Weg.
        /// </summary>
        public static string CastUnitList = "M、KM、米、千米";
        /// <summary>
        /// Number of decimal places kept in intermediate price calculations.
        /// </summary>
        public static int CalcDecimalDigits = 6;
        public static double DealCoefficient = 0.8;
        /// <summary>
        /// Number of decimal places used for price adjustment factor values.
        /// </summary>
        public static int JGBYZZDecimal = 3;

        /// <summary>
        /// 按价格参照表内容批量同步规格替换表
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="tSession"></param>
        /// <param name="sXLJGU007"></param>
        /// <param name="sJGCZBID"></param>
        /// <param name="sJGCZBBBID"></param>
        public static void SyncSpecificationBatch(TDatabase dberp, CMISproSession tSession, string sXLJGU007, string sJGCZBID, string sJGCZBBBID)
        {
            // Copies every distinct non-blank specification of one price reference table version
            // into XLXSBJXLGGTHB. Rows that already exist are left alone, so running it again only
            // adds new specifications.
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("merge into XLXSBJXLGGTHB tag");
            sql.Add("using(");
            sql.Add("select distinct ");
            // sXLJGU007 selects how the multiply sign in a specification is normalised. "A" turns
            // every x, X and * into ×; "B" turns them all into *; any other value keeps the text
            // unchanged. Because of this, "3x2.5" becomes "3×2.5" under A and "3*2.5" under B.
            // Equals throws if sXLJGU007 is null.
            if (sXLJGU007.Equals("A"))
            {
                // The order matters: first lowercase x becomes X, then X becomes *, then * becomes
                // ×. Each step feeds the next, so all three spellings end up as the same sign.
                sql.Add(" replace(replace(replace(XLJGCZBNR_LMNR02,'x','X'),'X','*'),'*','×') as XLGGID ");
            }
            else if (sXLJGU007.Equals("B"))
            {
                // Same chain as for "A", but the last step turns × into *, so the result only ever
                // contains *.
                sql.Add(" replace(replace(replace(XLJGCZBNR_LMNR02,'x','X'),'X','*'),'×','*') as XLGGID ");
            }
            else
            {
                sql.Add(" XLJGCZBNR_LMNR02 as XLGGID ");
            }
            // Blank or NULL specifications are filtered out. isnull maps NULL to a single space,
            // and the comparison with ' ' then drops it.
            sql.Add("  from XLJGCZBNR where XLJGCZBNR_JGCZBID=:pJGCZBID and XLJGCZBNR_JGCZBBBID=:pJGCZBBBID and isnull(XLJGCZBNR_LMNR02,' ')<>' '");
            sql.Add(") sor");
            // The match is on the normalised text, so a specification already stored in the other
            // spelling of the sign is inserted again as a separate row.
            sql.Add("on(sor.XLGGID=tag.XLXSBJXLGGTHB_XLGGID)");
            // The insert-only MERGE never updates existing rows. Their maintainer and timestamp
            // keep the values from when the row was first inserted.
            sql.Add("when not matched then insert(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_WHR,XLXSBJXLGGTHB_WHRID,XLXSBJXLGGTHB_WHSJ) values(sor.XLGGID,:pWHR,:pWHRID,:pWHSJ)");
            // The parameters are bound after the full SQL text is built, because ParamByName looks
            // up parameters that the text has already declared.
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            sql.ParamByName("pWHR").Value = tSession.UserName;
            sql.ParamByName("pWHRID").Value = tSession.UserId;
            sql.ParamByName("pWHSJ").Value = DateTime.Now;
            dberp.ExecSQL(sql);
            sql.Clear();
            // This second pass fills in both the × form (CH) and the * form (XH) of the ID. It
            // only touches rows whose CH column is still blank, so it picks up the rows just
            // inserted and also any older rows that were never filled. It runs as a separate
            // statement with no shared transaction.
            sql.Add("update XLXSBJXLGGTHB set XLXSBJXLGGTHB_XLGGIDCH=replace(XLXSBJXLGGTHB_XLGGID,'*','×'),");
            sql.Add("XLXSBJXLGGTHB_XLGGIDXH=replace(XLXSBJXLGGTHB_XLGGID,'×','*') where isnull(XLXSBJXLGGTHB_XLGGIDCH,' ')=' '");
            dberp.ExecSQL(sql);
        }

        /// <summary>
        /// 是否计折比积和式
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        public static bool IsCostIncluded(string sBJDID)
        {
            // An empty quotation ID counts as "included" and returns true without querying the
            // database. An ID that is not found returns false. A null ID throws.
            if (sBJDID.Equals("")) return true;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("select XLXSBJD_JZBJHS from XLXSBJD where XLXSBJD_BJDID = :pBJDID");
            // The ID is trimmed here but not before the empty check above, so an ID made only of
            // spaces reaches the query and returns false.
            sql.ParamByName("pBJDID").Value = sBJDID.Trim();
            System.Data.DataSet ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only a stored value of exactly "Y", after trimming, counts as true. NULL and any
                // other value give false.
                return ("Y".Equals(ds.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim()));
            }
            return false;
        }

        #region 获取购销报价单调价因子值
        /// <summary>
        /// 新调价规则
        /// 购销报价单-调价因子值处理
        /// 外购产品变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="bWGCP"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ0(string sBJFLID, bool bWGCP, bool bWGCPBZChanged, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Each of the overloads below forwards to a wider overload of the same rule and passes
            // string.Empty as the extra trailing argument.
            return GetBJDYZZ0(sBJFLID, bWGCP, bWGCPBZChanged, sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, string.Empty);
        }

        /// <summary>
        /// 新调价规则
        /// 品牌变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sPJLX"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ1(string sBJFLID, string sPJLX, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            return GetBJDYZZ1(sBJFLID, sPJLX, sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, string.Empty);
        }

        /// <summary>
        /// 新调价规则
        /// 是否需计价15
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="fBJSL"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ2(string sBJFLID, string sDYDJID, double fBJSL, string sXLXHID, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID)
        {
            return GetBJDYZZ2(sBJFLID, sDYDJID, fBJSL, sXLXHID, sBJDJLDW, sBJU003, sXLGGID, sXLBZID, string.Empty);
        }

        /// <summary>
        /// 新调价规则
        /// 绝缘线芯数变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ3(string sBJFLID, double fBJSL, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003)
        {
            return GetBJDYZZ3(sBJFLID, fBJSL, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDJLDW, sBJU003, string.Empty);
        }

        /// <summary>
        /// 新调价规则3A
        /// 扣减因子(直径)变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>        
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns>
        /// TZYZ03-扣减因子(直径)变化后重新获取调价因子
        /// TZYZ04-参与计价的调价因子(直径)
        /// TZYZ06-不参与计价的调价因子(直径)
        /// TZYZ07-不参与计价的调价因子(总价)
        /// </returns>
        public static Dictionary<string, double> GetBJDYZZE(string sBJFLID, string sXLXHID, string sDYDJID, double fZXJM, double fBJSL, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID)
        {
            return GetBJDYZZE(sBJFLID, sXLXHID, sDYDJID, fZXJM, fBJSL, sBJDJLDW, sBJU003, sXLGGID, sXLBZID, string.Empty);
        }

        /// <summary>
        /// 新调价规则3B
        /// 扣减因子(芯数/芯规格)变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZG(string sBJFLID, string sXLXHID, string sDYDJID, string sXXJGID, double fZXJM, double fBJSL, string sBJDJLDW, string sBJU003)
        {

            return GetBJDYZZG(sBJFLID, sXLXHID, sDYDJID, sXXJGID, fZXJM, fBJSL, sBJDJLDW, sBJU003, string.Empty);
        }

        /// <summary>
        /// 新调价规则3C
        /// 扣减因子(绝缘厚度)变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="fBJSL"></param>
        /// <param name="sXXJGID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZF(string sBJFLID, string sDYDJID, string sXXJGID, double fBJSL, string sBJDJLDW, string sBJU003)
        {
            // This overload passes a single space, not an empty string, as sXLXHID, so the product
            // model is blank for rule 3C.
            return GetBJDYZZF(sBJFLID, " ", sDYDJID, sXXJGID, fBJSL, sBJDJLDW, sBJU003);
        }

        /// <summary>
        /// 新调价规则3C - 扩展
        /// 扣减因子(绝缘厚度)变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="fBJSL"></param>
        /// <param name="sXXJGID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZF(string sBJFLID, string sXLXHID, string sDYDJID, string sXXJGID, double fBJSL, string sBJDJLDW, string sBJU003)
        {
            return GetBJDYZZF(sBJFLID, sXLXHID, sDYDJID, sXXJGID, fBJSL, sBJDJLDW, sBJU003, string.Empty);
        }

        /// <summary>
        /// 新调价规则3D
        /// 扣减因子(绝缘厚度)变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="fBJSL"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZH(string sBJFLID, string sXLXHID, string sDYDJID, string sXLYSID, double fZXJM, double fBJSL, string sBJDJLDW, string sBJU003)
        {
            return GetBJDYZZH(sBJFLID, sXLXHID, sDYDJID, sXLYSID, fZXJM, fBJSL, sBJDJLDW, sBJU003, string.Empty);
        }
        
        /// <summary>
        /// 新调价规则4
        /// 根据绝缘状态变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID">绝缘状态</param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ4(string sBJFLID, string sXLXHID, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            return GetBJDYZZ4(sBJFLID, sXLXHID, sBJDJLDW, sBJU003, sXLGGID, sXLBZID, sDYDJID, string.Empty);
        }

        /// <summary>
        /// 新调价规则5
        /// 单价调价系数（系数区域）+绝缘状态+绝缘材料
        /// 是否按照重量称价为Y时-调出因子10
        /// 发生改变后-重新获取调价因子值
        /// </summary>        
        /// <param name="sBJFLID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ5(string sBJFLID, string sXSQYID, string sXLXHID, string sXLBZID, string sDYDJID, double fZXJM, string sBJDJLDW, string sBJU003, string sXLGGID)
        {
            return GetBJDYZZ5(sBJFLID, sXSQYID, sXLXHID, sXLBZID, sDYDJID, fZXJM, sBJDJLDW, sBJU003, sXLGGID, string.Empty);
        }

        /// <summary>
        /// 新调价规则6
        /// 数量变化后-重新获取调价因子值
        /// 特殊：标准产品默认数量发生改变导致区间发生变化
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="fBJSL"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ6(string sBJFLID, double fBJSL, string sBJDJLDW, string sBJU003)
        {
            return GetBJDYZZ6(sBJFLID, fBJSL, sBJDJLDW, sBJU003, string.Empty);
        }

        /// <summary>
        /// 新调价规则7
        /// 导体绞合方式+绝缘压制方式+绝缘状态+数量
        /// 导体组合结构异常后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ7(string sBJFLID, string sXLXHID, string sDYDJID, string sXXJGID, double fZXJM, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID)
        {
            return GetBJDYZZ7(sBJFLID, sXLXHID, sDYDJID, sXXJGID, fZXJM, sBJDJLDW, sBJU003, sXLGGID, sXLBZID, string.Empty);
        }

        /// <summary>
        /// 新调价规则8
        /// 运送分区加价编码（系数+下限为0）+绝缘状态+产品型号+规格标准+绝缘材料
        /// 运送分区加价信息变化后（本质是他们之一变了调）-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ8(string sBJFLID, string sFKQXNR, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            return GetBJDYZZ8(sBJFLID, sFKQXNR, sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, string.Empty);
        }

        /// <summary>
        /// 新调价规则9
        /// 仅适用于特殊：BVV和BVR是两种导体，按照不同的导体结构规则加价
        /// 仅铜导体、绞合类-BVV和BVR绞合方式不同时使用
        /// 根据换算BVV和BVR后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ9(string sBJFLID, string sXLXHID, string sDYDJID, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID)
        {
            return GetBJDYZZ9(sBJFLID, sXLXHID, sDYDJID, sBJDJLDW, sBJU003, sXLGGID, sXLBZID, string.Empty);
        }

        /// <summary>
        /// 新调价规则A
        /// 客户端标识+电压等级+产品型号 发生改变后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZA(string sBJFLID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003)
        {
            return GetBJDYZZA(sBJFLID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDJLDW, sBJU003, string.Empty);
        }

        /// <summary>
        /// 新调价规则B
        /// 线盘属性变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sSYDWID">线盘属性</param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetPriceBySupplyUnit(string sBJFLID, string sSYDWID, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Rule B forwards to GetBJDYZZB even though the method is named after the supply unit.
            return GetBJDYZZB(sBJFLID, sSYDWID, sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, string.Empty);
        }

        /// <summary>
        /// 新调价规则D
        /// 用途方法变化后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLYSID">用途方法</param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZD(string sBJFLID, string sXLYSID, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            return GetBJDYZZD(sBJFLID, sXLYSID, sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, string.Empty);
        }

        /// <summary>
        /// 新调价规则K
        /// 产品尺寸大小 发生改变后-重新获取调价因子值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZK(string sBJFLID, double fBJSL, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            return GetBJDYZZK(sBJFLID, fBJSL, sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, string.Empty);
        }

        /// <summary>
        /// 新调价规则P
        /// 包装方法 发生改变后-重新获取调价因子值
        /// </summary>
        /// <param name="sBZPFYZID">包装方法</param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetPriceByBzRule(string sBZPFYZID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003)
        {
            return GetBJDBZPFYZZ(sBZPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDJLDW, sBJU003, string.Empty);
        }

        /// <summary>
        /// 新调价规则Q
        /// 产品外径(周长) 发生改变后-重新获取调价因子值
        /// </summary>
        /// <param name="sCPWJPFYZID">产品外径</param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetPriceByCpRule(string sCPWJPFYZID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003, double fBJSL)
        {
            // Unlike the other forwarders, the empty string goes in before fBJSL here, because the
            // target overload takes the quantity as its last parameter.
            return GetBJDCPWJPFYZZ(sCPWJPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDJLDW, sBJU003, string.Empty, fBJSL);
        }
        #endregion  

        /// <summary>
        /// Built once, when the class is first used, and shared by all callers.
        /// </summary>
        public static readonly Dictionary<string, string> CableCodeDict = CreateDictionary();
    }

    /// <summary>
    /// 七标拷贝JGBID 返回数据
    /// </summary>
    public class CopyJGBID3Data
    {
        /// <summary>
        /// Defaults to success with an empty new ID and an empty message. Callers only need to set
        /// these fields on failure or when a new ID is created.
        /// </summary>
        private bool _Success = true;

        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }
        private string _NewJGBID = string.Empty;

        public string NewJGBID
        {
            get { return _NewJGBID; }
            set { _NewJGBID = value; }
        }
        private string _ErrorMessage = string.Empty;

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }
    }
}

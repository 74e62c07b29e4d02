/*
 * Updates two weight columns on a quote's detail lines by scaling each line's material weight by
 * ratios from a matching material-list row. It also offers two overloads that pass their arguments
 * straight to RecalculateBidCosts. The shared SqlBuilder is cleared and refilled on each call
 * before it runs on the given database.
 */
namespace BraraRia.CableSalesQuote {
    using System;
    using System.Runtime.CompilerServices;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_PUBLIC2.Common;
    using BraraRia.N_PUBLIC.DBUtils;

    /// <summary>
    /// XLBJDCalcUtils のClassです。
    /// 
    /// </summary>
    public partial class XLBJDCalcUtils {

       //计算报价单资料重量
       public static void CalcQuoteDetailRatios(TDatabase dberp, SqlBuilder SQL, String sBJDID) {
           // The builder is shared with the caller, so clearing it keeps earlier SQL text and
           // parameters out of this statement.
           SQL.Clear();
           SQL.Add("merge into XLXSBJDMX tar ");
           SQL.Add("using( select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_CLZL,XLXSCLQD_TZL,XLXSCLQD_LZL,XLXSCLQD_CLZL from XLXSBJDMX   ");
           SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ' ");
           // Requiring XLXSCLQD_CLZL > 0 drops lines with no matching list row, where the column
           // is NULL, and keeps the divisor in the update from being zero.
           SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSCLQD_CLZL>0 ");
           SQL.Add(" )sor ");
           // Rows are matched on quote ID and line number, and there is no WHEN NOT MATCHED
           // branch, so lines without a usable list row stay unchanged and nothing is inserted.
           SQL.Add(" on( tar.XLXSBJDMX_BJDID=sor.XLXSBJDMX_BJDID    ");
           SQL.Add(" and tar.XLXSBJDMX_XH=sor.XLXSBJDMX_XH )    ");
           // Each weight is the line's CLZL times the list row's share. For example, line CLZL 10
           // with list TZL 3 and CLZL 12 gives round(10*(3/12),8) = 2.5.
           SQL.Add(" when matched then update set tar.XLXSBJDMX_TZL= round(sor.XLXSBJDMX_CLZL*(XLXSCLQD_TZL/XLXSCLQD_CLZL),8) ,tar.XLXSBJDMX_LZL=  round(sor.XLXSBJDMX_CLZL*(XLXSCLQD_LZL/XLXSCLQD_CLZL),8) ");
           SQL.ParamByName("pBJDID").Value = sBJDID;
           dberp.ExecSQL(SQL);
       }

       /// <summary>
       /// 计算报价单获取材料重量、材料基础加工价及铝方坯成
       /// </summary>
       /// <param name="dberp"></param>
       /// <param name="SQL"></param>
       /// <param name="sBJDID">报价单ID</param>
       /// <param name="startBJDXH">开始报价序号 因为可能要计算的是部分序号</param>
       /// <param name="bHSBZ">是否含税</param>
       /// <param name="sBJRQ">报价日期</param>
       /// <param name="sJGBID">分布式用</param>
       /// <param name="sMXBH">分布式用</param>
       /// <param name="sJGBIDS">工程师工艺用 使用多个价格表</param>
       /// <param name="sJGCIDS">是否包含尾径成品的价格</param>
       /// <param name="sBJLY">报价来源</param>
       /// <param name="sTJYS">铜加元素</param>
       /// <param name="sJSBLFS">计算比例方式</param>
       /// <param name="sBJFLID">报价分类</param>
       /// <param name="sBJDHQLY">报价获取来源</param>
       /// <param name="sTZCLHQ">特殊材料获取</param>
       /// <param name="sJGBTJYSS">价格表条件元素</param>
       /// <param name="sWHRID">维护人</param>
       /// <param name="sWHR">维护人名称</param>
       public static void CalcBJDHQCLCB_CLCB_JGBJJ_JGBBJ(TDatabase dberp, SqlBuilder SQL,
           String sBJDID,int startBJDXH,bool bHSBZ, String sBJRQ,String sJGBID,String sMXBH, String sJGBIDS, String sJGCIDS, String sBJLY, String sTJYS, String sJSBLFS, String sBJFLID, 
           String sBJDHQLY, String sTZCLHQ, String sJGBTJYSS, 
           String sBJU002, String sBJU003, String sBJU018, String sWHRID,String sWHR,
           CalcAction Act, ref String sErrMsg) {
           // Forwards all arguments, passing an empty line-number list and an empty string after
           // Act.
           RecalculateBidCosts(dberp, SQL, sBJDID, startBJDXH, bHSBZ, sBJRQ, sJGBID, sMXBH, sJGBIDS, sJGCIDS, sBJLY, sTJYS, sJSBLFS, sBJFLID, 
           sBJDHQLY, sTZCLHQ, sJGBTJYSS, 
           sBJU002, sBJU003, sBJU018, sWHRID, sWHR, "",
           Act, "", ref sErrMsg);
       }

       /// <summary>
       /// Same as the overload above, but the caller also supplies sBJDXHList.
       /// </summary>
       public static void CalcBJDHQCLCB_CLCB_JGBJJ_JGBBJ(TDatabase dberp, SqlBuilder SQL,
           String sBJDID, int startBJDXH, bool bHSBZ, String sBJRQ, String sJGBID, String sMXBH, String sJGBIDS, String sJGCIDS, String sBJLY, String sTJYS, String sJSBLFS, String sBJFLID,
           String sBJDHQLY, String sTZCLHQ, String sJGBTJYSS,
           String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, String sBJDXHList,
           CalcAction Act, ref String sErrMsg) {
           // Passes sBJDXHList through unchanged; the argument after Act is again an empty string.
           RecalculateBidCosts(dberp, SQL, sBJDID, startBJDXH, bHSBZ, sBJRQ, sJGBID, sMXBH, sJGBIDS, sJGCIDS, sBJLY, sTJYS, sJSBLFS, sBJFLID,
           sBJDHQLY, sTZCLHQ, sJGBTJYSS,
           sBJU002, sBJU003, sBJU018, sWHRID, sWHR, sBJDXHList,
           Act, "", ref sErrMsg);
       }
       
    }
 
}

/*
 * Entity whose query reads the rows of XLXSBJDMXZP for one quote id (sBJDID) and sequence
 * (QuoteSeq), ordered by ZPXH. It starts from the base query and adds a select in which RegionId,
 * FileCode and CenterCode are written in as constant columns. The two keys are bound as parameters
 * rather than placed in the SQL text.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.IO.Compression;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_WORKFLOW;
using System.Data.SqlClient;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价单盘费信息
    /// </summary>
    [EntityTypeAttribute(Db = "DBERP", Table = "XLWBBJDMX", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false, DocGrpId = "", DocFjs = "")]
    public class QuoteDetailPictures : EntityObject
    {
        public string sBJDID="";
        public string QuoteSeq="";
        public string FileCode = "0";
        public string CenterCode = "0";
        public string RegionId = "";

        //重载查询语句
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder sql = base.SetQuerySql();
            // RegionId goes inside a quoted literal, so null becomes empty and each single quote
            // is doubled: O'K becomes O''K.
            string region = (RegionId ?? "").Replace("'", "''");
            decimal fileCode, centerCode;
            // The codes are written as bare numbers. Text that parses as a decimal under the
            // invariant culture is printed again in that form, so "12.5" stays 12.5 and "1,000"
            // becomes 1000. Anything else, including empty text, becomes 0.
            string fileCodeSql = decimal.TryParse(FileCode, NumberStyles.Number, CultureInfo.InvariantCulture, out fileCode) ? fileCode.ToString(CultureInfo.InvariantCulture) : "0";
            string centerCodeSql = decimal.TryParse(CenterCode, NumberStyles.Number, CultureInfo.InvariantCulture, out centerCode) ? centerCode.ToString(CultureInfo.InvariantCulture) : "0";
            sql.Add("   select XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,'"+region+"' as XZQHID,"+fileCodeSql+" as XLWJ,"+centerCodeSql+" as ZXWQBS, XLXSBJDMXZP_ZPXH, XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,  ");
            // Known PJCZ codes become "code|name" pairs such as 'QTP|全铁盘'. Any other code, or
            // null, gives an empty string.
            sql.Add("   case XLXSBJDMXZP_PJCZ  when 'TMP' then 'TMP|铁木盘'  when 'QTP' then 'QTP|全铁盘' when 'QMP' then 'QMP|全木盘'  when 'CKTMP' then 'CKTMP|出口铁木盘' ");
            sql.Add("   when 'JGTMP' then 'JGTMP|加固铁木盘' when 'JGCKTMP' then 'JGCKTMP|加固出口铁木盘' else '' end as XLXSBJDMXZP_PJCZ,");
            // PJCC joins PJWJ, PJNJ and PJKD with '×', so 50, 40 and 20 give "50×40×20". A PJWJ of
            // 0 gives a single space instead.
            sql.Add("   XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,XLXSBJDMXZP_PJKD,");
            //                                                               50*40*20
            sql.Add("   case when XLXSBJDMXZP_PJWJ = 0 then ' ' else rtrim(convert(char,XLXSBJDMXZP_PJWJ))||'×'"
                + "||rtrim(convert(char,XLXSBJDMXZP_PJNJ))||'×'||rtrim(convert(char,XLXSBJDMXZP_PJKD)) end as PJCC, ");
            sql.Add("   XLXSBJDMXZP_YSFL,XLXSBJDMXZP_WHR,XLXSBJDMXZP_WHSJ ");
            sql.Add("   from XLXSBJDMXZP ");
            sql.Add("   where 1 = 1 ");
            sql.Add("   and XLXSBJDMXZP_BJDID =:XLXSBJDMXZP_BJDID and XLXSBJDMXZP_BJDXH=:XLXSBJDMXZP_BJDXH ");
            sql.ParamByName("XLXSBJDMXZP_BJDID").Value = sBJDID;
            sql.ParamByName("XLXSBJDMXZP_BJDXH").Value = QuoteSeq;
            sql.Add("order by XLXSBJDMXZP_ZPXH ");
            return sql;
        }

    }
}

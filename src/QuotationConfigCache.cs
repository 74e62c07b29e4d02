/*
 * Caches the rows of XLXSBJPZ from the DBERP database, passing the database, cache name and table
 * name to DbDataCacheBase. FillData runs one query for a fixed list of columns over every row. It
 * publishes the result through two public fields: the table, and a view of it sorted by
 * XLXSBJPZ_MDID. Readers should use the fields only after a fill has run, since both are null
 * until then.
 */
using System.Data;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
  internal class QuotationConfigCache : DbDataCacheBase
  {
    /// <summary>
    /// Replaced on every fill that returns a table. It holds all rows, with no filter by any key.
    /// </summary>
    public DataTable PriceSettingsTable;
    /// <summary>
    /// Sorted on XLXSBJPZ_MDID so a caller can find rows by that value with the view's Find or
    /// FindRows methods. The view shares its rows with PriceSettingsTable.
    /// </summary>
    public DataView PriceSettingsByMdid;

    public QuotationConfigCache()
      : base("DBERP", "N_XLXSBJ_XLXSBJPZ", "XLXSBJPZ")
    {
    }

    /// <summary>
    /// Builds the query with an SqlBuilder on the DBERP connection and opens it as a DataSet. When
    /// a table comes back, it swaps in the new table and view.
    /// </summary>
    protected override void FillData(string subKey)
    {
      TDatabase DB = TContextDatabases.GetDatabase("DBERP");
      SqlBuilder SQL = new SqlBuilder(DB);

      SQL.Clear();

      // This column list is the whole set of cached columns, so indexing a row by a column not
      // listed here throws.
      SQL.Add("select  XLXSBJPZ_MDID,XLXSBJPZ_BJFLIDS,XLXSBJPZ_KHJSLY,XLXSBJPZ_WHR,XLXSBJPZ_WHRID,XLXSBJPZ_WHSJ,XLXSBJPZ_PFBJRBJ,XLXSBJPZ_MRCPYT,XLXSBJPZ_XSPWQD,\n\t" +
                        "                          XLXSBJPZ_XMJSLY,XLXSBJPZ_KHBT,XLXSBJPZ_XMBT,XLXSBJPZ_CLYLZJFS,XLXSBJPZ_ALMXZBJCL,XLXSBJPZ_ZDBMIDS,XLXSBJPZ_BJSLMRYZ,XLXSBJPZ_TCPBSYS,XLXSBJPZ_LCPBSYS,\n\t" +
                        "                          XLXSBJPZ_XZKHYQ,XLXSBJPZ_XZXMYQ,XLXSBJPZ_BMYSLIST,XLXSBJPZ_SQXMBAGL,XLXSBJPZ_KHTXYXZ,XLXSBJPZ_KHMCCF,XLXSBJPZ_BJY,XLXSBJPZ_KHMCXMMCCF,XLXSBJPZ_CPSLCFBL,\n\t" +
                        "                          XLXSBJPZ_XMMCCF,XLXSBJPZ_XMMCCZCF,XLXSBJPZ_XMMCCZCFGS,XLXSBJPZ_XMMCTSCZ,XLXSBJPZ_CPCF,XLXSBJPZ_CPCFBL,XLXSBJPZ_ZDZDLX,XLXSBJPZ_ZDZDYF,XLXSBJPZ_ZDQRWPID,\n\t" +
                        "                          XLXSBJPZ_CPCFGS,XLXSBJPZ_CPSLCF,XLXSBJPZ_CPSLCFGS,XLXSBJPZ_XHGGCF,XLXSBJPZ_XHGGCFBL,XLXSBJPZ_BAXMKHMCCF,XLXSBJPZ_MRZDR,XLXSBJPZ_YLZDMXTZ,XLXSBJPZ_BCYZDKH,XLXSBJPZ_BCYZDXM,\n\t" +
                        "                          XLXSBJPZ_BAXMMCCF,XLXSBJPZ_BAXMMCTXYCF,XLXSBJPZ_WBPPZXSX,XLXSBJPZ_TBJCLID,XLXSBJPZ_LBJCLID,XLXSBJPZ_LHJBJCLID,XLXSBJPZ_SJJLYBJCP,XLXSBJPZ_XSGYKH,\n\t" +
                        "                          XLXSBJPZ_MRGXLR,XLXSBJPZ_XHJQSX,XLXSBJPZ_GGJQSX,XLXSBJPZ_YXFCDJLDW,XLXSBJPZ_JLDWS,XLXSBJPZ_ZDYJLDWS,XLXSBJPZ_XSCPML,XLXSBJPZ_YXQCPWL,XLXSBJPZ_PJZLSFJRYZ,\n\t" +
                        "                          XLXSBJPZ_CPMLIDS,XLXSBJPZ_TDTGSCLID,XLXSBJPZ_LDTGSCLID,XLXSBJPZ_FJSCGS,XLXSBJPZ_APPCJSXFS,XLXSBJPZ_BJSFTJFS,XLXSBJPZ_BJXFTJFS,XLXSBJPZ_JLXJXXHZFS,\n\t" +
                        "                          XLXSBJPZ_ZDRGHS,XLXSBJPZ_MRXLBZID,XLXSBJPZ_XZMXKXX,XLXSBJPZ_YJTZRYLIST,XLXSBJPZ_PLTJKXX,XLXSBJPZ_TJBXYGHJGML,XLXSBJPZ_ZDZD,XLXSBJPZ_XSZBXX,XLXSBJPZ_CFCPBQFBZ,\n\t" +
                        "                          XLXSBJPZ_QYBJCPFZJS,XLXSBJPZ_XMKHMCXZ,XLXSBJPZ_JGBID,XLXSBJPZ_BBYSXH,XLXSBJPZ_MRJSFS,XLXSBJPZ_JGBJJFP,XLXSBJPZ_JLTZHCP,XLXSBJPZ_XJYROLEID,XLXSBJPZ_ZBLRGS,\n\t" +
                        "                          XLXSBJPZ_SJYROLEID,XLXSBJPZ_HJYROLEID,XLXSBJPZ_WXHYJGBID,XLXSBJPZ_TZBLYZID,XLXSBJPZ_KSDYZID,XLXSBJPZ_TZBLYZZLX,XLXSBJPZ_KSDYZZLX,XLXSBJPZ_JLBJWCSJ,\n" +
                        "                              XLXSBJPZ_TBFKZ3BB,XLXSBJPZ_FKSZDSCGCXM,XLXSBJPZ_MRDYDJ,XLXSBJPZ_JGBMRBSX,XLXSBJPZ_KSDREJCD,XLXSBJPZ_FZCHYZZ,XLXSBJPZ_THSFTGKBXH,XLXSBJPZ_BJDWQFZ,XLXSBJPZ_YFJSGS,\n\t" +
                        "                          XLXSBJPZ_YSCPCLCBGS1,XLXSBJPZ_CPCFXLBZ,XLXSBJPZ_WLQSTZBMIDS,XLXSBJPZ_WLQSTZRGHS,XLXSBJPZ_JGPSTZBMIDS,XLXSBJPZ_JGPSTZRGHS,XLXSBJPZ_YXTZCZBFZR,XLXSBJPZ_BZDPPDY,XLXSBJPZ_FKWLPPTX,\n" +
                        "                              XLXSBJPZ_BQKTZZDXJ,XLXSBJPZ_BQKTZBJ,XLXSBJPZ_KHLXRCF,XLXSBJPZ_LXDHCF,XLXSBJPZ_YCJGXGLM,XLXSBJPZ_CPFDCF,XLXSBJPZ_MXTMCBL,XLXSBJPZ_MXFDS,XLXSBJPZ_XYFDSCFBL,XLXSBJPZ_DYFDSCFBL,\n" +
                        "                              XLXSBJPZ_JGFKZD,XLXSBJPZ_KHJFKZD,XLXSBJPZ_JGBJGFKZD,XLXSBJPZ_WBBJDJXYS,XLXSBJPZ_QYBJDXTH,XLXSBJPZ_WBBJDDRYZ,XLXSBJPZ_KHMCXSBL,XLXSBJPZ_GXXSBJXDWL,XLXSBJPZ_XHZJSR,XLXSBJPZ_FZNRDRLM,XLXSBJPZ_TJGBFZBLBJ,XLXSBJPZ_ZCCF,XLXSBJPZ_CLJGXSWS ");

      SQL.Add(" from XLXSBJPZ ");
      // The condition is always true, so every row of the table is loaded.
      SQL.Add(" where 1=1 ");

      SQL.ClassId = "N_XLXSBJ.XLXSBJPZCache";
      SQL.SqlId = "FillData_1";

      DataSet Ds = DB.OpenDataSet(SQL);

      // When the dataset has no table, both fields keep whatever they held before, including null
      // on a first fill.
      if (Ds.Tables.Count > 0)
      {
        PriceSettingsTable = Ds.Tables[0];
        // An empty row filter keeps all rows. Only current rows are shown, so rows deleted from
        // the table after loading drop out of the view.
        PriceSettingsByMdid = new DataView(PriceSettingsTable, "", "XLXSBJPZ_MDID", DataViewRowState.CurrentRows);
      }
    }
  }
}

/*
 * Builds a query over material table XLXSBJCL that returns one row for each material ID in
 * DicCLYL. It adds three computed columns, CLYLBL, CLYL and CLJG, taken from the pipe-separated
 * values stored under each key. Callers fill DicCLYL, sBJDID and SequenceNo before querying.
 * Querying clears the previous columns and rows before the base query runs. BatchSettings declares
 * no members and maps the same XLXSBJDCLCB table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BraraRia.N_MISPRO.Web;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;


using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL.DataCtrl;
using System.Web.UI.HtmlControls;
using BraraRia.N_PUBLIC2.OperatingLibrary;
using BraraRia.N_MISPRO;


namespace BraraRia.CableSalesQuote
{
    [EntityTypeAttribute(Db = "DBERP", Table = "XLXSBJDCLCB", IsWf = false,
        IsWhr = false, IsAttach = false)]

    public class XLBJD_CLYLBL : EntityObject
    {
        public string sBJDID = "";
        public string SequenceNo = "";
        /// <summary>
        /// Keys are material IDs. Each value must hold at least three '|'-separated parts, because
        /// parts 0, 1 and 2 feed CLYLBL, CLYL and CLJG; a shorter value makes Split(...)[1] or [2]
        /// throw IndexOutOfRangeException while the SQL is built.
        /// </summary>
        public Dictionary<string, string> DicCLYL = new Dictionary<string, string>();

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder tSql = base.SetQuerySql();
            tSql.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC ");
            string lsid;
            if (DicCLYL.Count > 0)
            {
                tSql.Add(" ,case ");
                foreach (string XLXSBJJCLMXB_CLID_Local in DicCLYL.Keys)
                {
                    lsid = XLXSBJJCLMXB_CLID_Local;
                    string XLXSBJJCLMXB_CLYLBL_Local = DicCLYL[lsid];
                    string XLXSBJJCLMXB_CLYLBL = XLXSBJJCLMXB_CLYLBL_Local.Split('|')[0];
                    // Example: key "M1" with value "0.5|12|3.2" adds " when XLXSBJCL_BJCLID = 'M1'
                    // then 0.5". Quotes in the key are doubled to stay inside the literal, and
                    // InvariantCulture keeps a '.' decimal separator whatever the server culture.
                    tSql.Add(" when XLXSBJCL_BJCLID = '" + lsid.Replace("'", "''") + "' then " + CMISproConvert.StrToFloat(XLXSBJJCLMXB_CLYLBL).ToString(CultureInfo.InvariantCulture) + " ");
                }
                tSql.Add(" else 0 end as CLYLBL ");
                tSql.Add(" ,case ");
                foreach (string XLXSBJJCLMXB_CLID_Local in DicCLYL.Keys)
                {
                    lsid = XLXSBJJCLMXB_CLID_Local;
                    string XLXSBJJCLMXB_CLYL_Local = DicCLYL[lsid];
                    string XLXSBJJCLMXB_CLYL = XLXSBJJCLMXB_CLYL_Local.Split('|')[1];
                    tSql.Add(" when XLXSBJCL_BJCLID = '" + lsid.Replace("'", "''") + "' then " + CMISproConvert.StrToFloat(XLXSBJJCLMXB_CLYL).ToString(CultureInfo.InvariantCulture) + " ");
                }
                tSql.Add(" else 0 end as CLYL ");
                tSql.Add(" ,case ");
                foreach (string XLXSBJJCLMXB_CLID_Local in DicCLYL.Keys)
                {
                    lsid = XLXSBJJCLMXB_CLID_Local;
                    string XLXSBJJCLMXB_CLJG_Local = DicCLYL[lsid];
                    string XLXSBJJCLMXB_CLJG = XLXSBJJCLMXB_CLJG_Local.Split('|')[2];
                    tSql.Add(" when XLXSBJCL_BJCLID = '" + lsid.Replace("'", "''") + "' then " + CMISproConvert.StrToFloat(XLXSBJJCLMXB_CLJG).ToString(CultureInfo.InvariantCulture) + " ");
                }
                tSql.Add(" else 0 end as CLJG ");
            }
            tSql.Add(" from XLXSBJCL ");
            // "1<>1" starts the OR chain as false, so each key adds one match; with an empty
            // dictionary no rows come back. Rows whose name is null or blank are excluded.
            tSql.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and ( 1<> 1 ");
            if (DicCLYL.Count > 0)
            {
                foreach (string XLXSBJJCLMXB_CLID_Local in DicCLYL.Keys)
                {
                    lsid = XLXSBJJCLMXB_CLID_Local;
                    tSql.Add(" or XLXSBJCL_BJCLID = '" + lsid.Replace("'", "''") + "'");
                }
            }
            tSql.Add(" ) order by XLXSBJCL_BJCLID ");

            tSql.ParamByName("pBJDID").Value = sBJDID;
            // SequenceNo is converted with StrToFloat before being bound, so pXH receives a
            // number, not text.
            tSql.ParamByName("pXH").Value = CMISproConvert.StrToFloat(SequenceNo);

            return tSql;


        }
        # region 重写Querying解决数据源修改后第二次加载时不清空原有匹配物料的问题
        /// <summary>
        /// The column set depends on DicCLYL (the three computed columns exist only when it has
        /// entries), so columns and rows are cleared before base.Querying, or a later load would
        /// keep stale ones.
        /// </summary>
        public override bool Querying(SqlBuilder sql)
        {
            // 1.清空上次列信息
            Entites.Columns.Clear();
            // 2.清空原有数据
            Entites.Clear();
            return base.Querying(sql);
        }
        #endregion
    }

    /// <summary>
    /// Declares no members; maps XLXSBJDCLCB under Umid 100860010 with empty select and update SQL
    /// and a single-space InsertSql.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDCLCB",
        Umid = 100860010, IsWorkFlow = false, UseWhr = false, IsAttach = false,
        QuerySelSql = "", EntitySelSql = "", UpdateSql = "",
        InsertSql = " ")]
    public class BatchSettings : EntityManager
    {


    }
}

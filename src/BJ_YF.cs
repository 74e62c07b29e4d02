/*
 * Maps the freight settings of the cable sales quote to their tables. There is a per-region
 * freight row, a per-region ratio row and a list of product categories, each with TableMap SQL
 * whose parameters are named after the mapped properties. Two query objects list every freight
 * period for one region, left-joined to that region's stored values. RegionFreight and
 * FreightPeriodFactor share table XLXSBJDQYFB. RegionFreight reads and writes only the row whose
 * XLXSBJDQYFB_YFJZQH is a single space, and FreightPeriodFactor reads only the rows where it is
 * not. RegionCode must be set before SetQuerySql runs, and OLDXZQHID or OLDCPMLID must hold the
 * stored key before an update so its WHERE clause finds the row.
 */
using System;
using System.Data.SqlClient;

using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;


namespace BraraRia.CableSalesQuote
{
    #region 运费设置【地区-级次】
    /// <summary>
    /// 运费设置
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDQYFB", Umid = 100860071, IsWorkFlow = false, UseWhr = true,
        QuerySelSql = " select XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YFDJ,XLXSBJDQYFB_YSFL, "
                    + " XLXSBJDQYFB_WHR,XLXSBJDQYFB_WHRID,XLXSBJDQYFB_WHSJ "
                    + " from XLXSBJDQYFB where 1=1",
        EntitySelSql = " select XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YSFL, "
                    + " XLXSBJDQYFB_WHR,XLXSBJDQYFB_WHRID,XLXSBJDQYFB_WHSJ "
                    + " from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:OLDXZQHID and XLXSBJDQYFB_YFJZQH=' '",

        UpdateSql=" update XLXSBJDQYFB set XLXSBJDQYFB_XZQHID=:XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH=' ', "
                + " XLXSBJDQYFB_WHR=:XLXSBJDQYFB_WHR,XLXSBJDQYFB_WHRID=:XLXSBJDQYFB_WHRID,XLXSBJDQYFB_WHSJ=:XLXSBJDQYFB_WHSJ  "
                + " where XLXSBJDQYFB_XZQHID=:OLDXZQHID and XLXSBJDQYFB_YFJZQH=' ' ",

        InsertSql = "   insert into XLXSBJDQYFB(XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH, "
                  + " XLXSBJDQYFB_WHR,XLXSBJDQYFB_WHRID,XLXSBJDQYFB_WHSJ) \r\n values(:XLXSBJDQYFB_XZQHID,' ', "
                  + ":XLXSBJDQYFB_WHR,:XLXSBJDQYFB_WHRID,:XLXSBJDQYFB_WHSJ)", 

        DeleteSql = " delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:XLXSBJDQYFB_XZQHID and XLXSBJDQYFB_YFJZQH=' ' ")]
    public class RegionFreight : EntityManager
    {
        #region 表型注入

        ///<summary>
        /// 地区
        ///</summary>
        private string _XLXSBJDQYFB_XZQHID;
        /// <summary>
        /// RegionFreight keeps one row per region in XLXSBJDQYFB, the row whose XLXSBJDQYFB_YFJZQH
        /// is a single space. InsertSql writes that space, and EntitySelSql, UpdateSql and
        /// DeleteSql all filter on it, so this class never touches the per-period rows of the same
        /// region that FreightPeriodFactor reads. This column is the region key. DeleteSql matches
        /// on its current value, while the select and the update match on OLDXZQHID.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDQYFB_XZQHID", CtrlName = "txtXZQHID", Type = FieldType.String, DbTitle = "地区",
            DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 10)]
        public string XLXSBJDQYFB_XZQHID
        {
            set { _XLXSBJDQYFB_XZQHID = value; }
            get { return _XLXSBJDQYFB_XZQHID; }
        }

        /// <summary>
        /// Bound as :OLDXZQHID in EntitySelSql and UpdateSql, so it must hold the region key as
        /// stored. UpdateSql sets XLXSBJDQYFB_XZQHID to the new value where the old one matches,
        /// which lets an edit change the region. For example, OLDXZQHID 'A' with XLXSBJDQYFB_XZQHID
        /// 'B' moves the header row from A to B. If no stored region matches, the update changes no
        /// row.
        /// </summary>
        private string _OLDXZQHID;
        /// <summary>
        /// PrintVisible is false, and none of the SQL statements above select or write a column by
        /// this name; it serves only as a parameter.
        /// </summary>
        [ColumnMap(DbField = "OLDXZQHID", CtrlName = "txtOLDXZQHID", Type = FieldType.String, DbTitle = "原地区",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OLDXZQHID
        {
            set { _OLDXZQHID = value; }
            get { return _OLDXZQHID; }
        }

        ///<summary>
        /// 维护人
        ///</summary>
        private string _XLXSBJDQYFB_WHR;
        /// <summary>
        /// XLXSBJDQYFB_WHR, XLXSBJDQYFB_WHRID and XLXSBJDQYFB_WHSJ are written by both InsertSql
        /// and UpdateSql, so each save overwrites them with the values currently on the entity.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDQYFB_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDQYFB_WHR
        {
            set { _XLXSBJDQYFB_WHR = value; }
            get { return _XLXSBJDQYFB_WHR; }
        }

        ///<summary>
        /// 维护人
        ///</summary>
        private string _XLXSBJDQYFB_WHRID;
        [ColumnMap(DbField = "XLXSBJDQYFB_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDQYFB_WHRID
        {
            set { _XLXSBJDQYFB_WHRID = value; }
            get { return _XLXSBJDQYFB_WHRID; }
        }

        ///<summary>
        /// 维护时间
        ///</summary>
        private string _XLXSBJDQYFB_WHSJ;
        /// <summary>
        /// Held as a string although mapped as FieldType.DateTime with Length 18; the map marks it
        /// as a non-null key, while the SQL statements identify the row by region alone.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDQYFB_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间",
            DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 18)]
        public string XLXSBJDQYFB_WHSJ
        {
            set { _XLXSBJDQYFB_WHSJ = value; }
            get { return _XLXSBJDQYFB_WHSJ; }
        }

        #endregion
    }
    #endregion

    #region 运费-1级次（地区-运费基准）

    /// <summary>
    /// 运费 1级次设置
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJYFJZQJ", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false)]
    public class FreightPeriodFactor : EntityObject
    {
        #region 表变量注入 XLXSBJYF

        /// <summary>
        /// Region whose per-period values are joined in. SetQuerySql binds it as pXZQHID, so set it
        /// before the query is built. A region with no stored rows still gets every period, each
        /// with zeros.
        /// </summary>
        public string RegionCode = "";
        #endregion

        /// <summary>
        /// Lists every freight period from XLXSBJYFJZQJ in period order, with the region's
        /// XLXSBJDQYFB_YFDJ as YFDJ and XLXSBJDQYFB_YSFL as YL beside it. For example, with periods
        /// 01 and 02 and a stored row only for 01, period 01 shows its values and 02 shows 0 and 0
        /// through isnull.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder Sql = base.SetQuerySql();
            Sql.Add("select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,isnull(XLXSBJDQYFB_YFDJ,0) as YFDJ,isnull(XLXSBJDQYFB_YSFL,0) as YL ");
            Sql.Add(" from XLXSBJYFJZQJ");
            // The region filter and the YFJZQH<>' ' test sit inside the joined subquery, not in
            // the outer WHERE. Placed outside, they would drop periods with no row for the region,
            // turning the left join into an inner one. The <>' ' test also keeps out the
            // single-space row that RegionFreight maintains.
            Sql.Add(" left join (select XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YFDJ,XLXSBJDQYFB_YSFL from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID and XLXSBJDQYFB_YFJZQH<>' ') a");
            Sql.Add("        on a.XLXSBJDQYFB_YFJZQH=XLXSBJYFJZQJ_YFJZQH");
            // Leaves the outer WHERE without conditions, so every period row is returned.
            Sql.Add(" where 1=1 ");
            Sql.Add("order by XLXSBJYFJZQJ_YFJZQH");

            // Fills the :pXZQHID placeholder used in the joined subquery with the current
            // RegionCode.
            Sql.ParamByName("pXZQHID").Value = RegionCode;

            return Sql;
        }

    }

    #endregion

    #region 运费-2级次（地区-运费基准）

    /// <summary>
    /// 运费 2级次设置
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJDQYFB4", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false)]
    public class FreightPeriodSurcharge : EntityObject
    {
        #region 表变量注入 XLXSBJYF

        /// <summary>
        /// Region bound as pXZQHID in SetQuerySql; set it before the query is built.
        /// </summary>
        public string RegionCode = "";
        #endregion

        /// <summary>
        /// Same shape as FreightPeriodFactor.SetQuerySql, but over the XLXSBJYFJJQJ periods and
        /// table XLXSBJDQYFB4. It returns only XLXSBJDQYFB4_YSFL as YSFL, which is 0 where the
        /// region has no row for that period.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder Sql = base.SetQuerySql();
            Sql.Add("select XLXSBJYFJJQJ_YFJJQH,XLXSBJYFJJQJ_YFJJQJMC,isnull(XLXSBJDQYFB4_YSFL,0) as YSFL ");
            Sql.Add(" from XLXSBJYFJJQJ");
            // As in FreightPeriodFactor, the region and non-blank period filters stay inside the
            // left-joined subquery so that periods without a stored value are still listed.
            Sql.Add(" left join (select XLXSBJDQYFB4_YFJJQH,XLXSBJDQYFB4_YSFL from XLXSBJDQYFB4 where XLXSBJDQYFB4_XZQHID=:pXZQHID and XLXSBJDQYFB4_YFJJQH<>' ') a");
            Sql.Add("        on a.XLXSBJDQYFB4_YFJJQH=XLXSBJYFJJQJ_YFJJQH");
            Sql.Add(" where 1=1 ");
            Sql.Add("order by XLXSBJYFJJQJ_YFJJQH");

            Sql.ParamByName("pXZQHID").Value = RegionCode;

            return Sql;
        }


    }

    #endregion

    #region 运费比值设置
    /// <summary>
    /// 运费比值设置
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDQYFZB", Umid = 100860071, IsWorkFlow = false, UseWhr = true,
        QuerySelSql = " select XLXSBJDQYFZB_XZQHID, XLXSBJDQYFZB_YFJSFS,XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL,XLXSBJDQYFZB_YSJL, "
                    + " XLXSBJDQYFZB_WHR,XLXSBJDQYFZB_WHRID,XLXSBJDQYFZB_WHSJ,XLXSBJDQYFZB_DQYFXX "
                    + " from XLXSBJDQYFZB where 1=1",

        EntitySelSql = " select XLXSBJDQYFZB_XZQHID,XLXSBJDQYFZB_YFJSFS,XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL,XLXSBJDQYFZB_YSJL, "
                    + " XLXSBJDQYFZB_WHR,XLXSBJDQYFZB_WHRID,XLXSBJDQYFZB_WHSJ,XLXSBJDQYFZB_DQYFXX "
                    + " from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID=:OLDXZQHID ",

        UpdateSql = " update XLXSBJDQYFZB set XLXSBJDQYFZB_XZQHID=:XLXSBJDQYFZB_XZQHID,XLXSBJDQYFZB_YFJSFS=:XLXSBJDQYFZB_YFJSFS, "
                  + " XLXSBJDQYFZB_TCPBL = :XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL = :XLXSBJDQYFZB_LCPBL, "
                  + " XLXSBJDQYFZB_WHR=:XLXSBJDQYFZB_WHR,XLXSBJDQYFZB_WHRID=:XLXSBJDQYFZB_WHRID,XLXSBJDQYFZB_WHSJ=:XLXSBJDQYFZB_WHSJ,XLXSBJDQYFZB_DQYFXX=:XLXSBJDQYFZB_DQYFXX  "
                  + " where XLXSBJDQYFZB_XZQHID=:OLDXZQHID ",

        InsertSql = "   insert into XLXSBJDQYFZB(XLXSBJDQYFZB_XZQHID,XLXSBJDQYFZB_YFJSFS,XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL, "
                  + " XLXSBJDQYFZB_WHR,XLXSBJDQYFZB_WHRID,XLXSBJDQYFZB_WHSJ,XLXSBJDQYFZB_DQYFXX) \r\n values(:XLXSBJDQYFZB_XZQHID,:XLXSBJDQYFZB_YFJSFS,:XLXSBJDQYFZB_TCPBL,:XLXSBJDQYFZB_LCPBL, "
                  + ":XLXSBJDQYFZB_WHR,:XLXSBJDQYFZB_WHRID,:XLXSBJDQYFZB_WHSJ,:XLXSBJDQYFZB_DQYFXX)",


        DeleteSql = " delete from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID=:XLXSBJDQYFZB_XZQHID and XLXSBJDQYFZB_YFJSFS = :XLXSBJDQYFZB_YFJSFS")]
    public class RegionFreightRatio : EntityManager
    {
        #region 表型注入

        ///<summary>
        /// 地区
        ///</summary>
        private string _XLXSBJDQYFZB_XZQHID;
        // RegionFreightRatio keeps one row per region in XLXSBJDQYFZB. EntitySelSql and UpdateSql
        // find it by OLDXZQHID alone. DeleteSql needs both the current region and
        // XLXSBJDQYFZB_YFJSFS to match, so both must equal the stored values for the delete to
        // reach the row.
        [ColumnMap(DbField = "XLXSBJDQYFZB_XZQHID", CtrlName = "txtXZQHID", Type = FieldType.String, DbTitle = "地区", 
            DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 10)]
        public string XLXSBJDQYFZB_XZQHID
        {
            set { _XLXSBJDQYFZB_XZQHID = value; }
            get { return _XLXSBJDQYFZB_XZQHID; }
        }

        // Holds the stored region for the :OLDXZQHID parameter of EntitySelSql and UpdateSql.
        // UpdateSql can move the row to a new XLXSBJDQYFZB_XZQHID because it matches on this
        // value.
        private string _OLDXZQHID;
        [ColumnMap(DbField = "OLDXZQHID", CtrlName = "txtOLDXZQHID", Type = FieldType.String, DbTitle = "原地区",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible=false)]
        public string OLDXZQHID
        {
            set { _OLDXZQHID = value; }
            get { return _OLDXZQHID; }
        }

        ///<summary>
        /// 运费计算方式
        ///</summary>
        private string _XLXSBJDQYFZB_YFJSFS;
        // Single-character calculation mode, not nullable; it is part of the DeleteSql match and
        // is rewritten by UpdateSql.
        [ColumnMap(DbField = "XLXSBJDQYFZB_YFJSFS", CtrlName = "cbxYFJSFS", Type = FieldType.String, DbTitle = "运费计算方式",
            DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 1)]
        public string XLXSBJDQYFZB_YFJSFS
        {
            set { _XLXSBJDQYFZB_YFJSFS = value; }
            get { return _XLXSBJDQYFZB_YFJSFS; }
        }

        ///<summary>
        /// 地区运费下限(零元)
        ///</summary>
        private string _XLXSBJDQYFZB_DQYFXX;
        // Regional freight lower limit held as a numeric string; it defaults to "0" and is written
        // by both InsertSql and UpdateSql.
        [ColumnMap(DbField = "XLXSBJDQYFZB_DQYFXX", CtrlName = "txtDQYFXX", Type = FieldType.Number, DbTitle = "地区运费下限",
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDQYFZB_DQYFXX
        {
            set { _XLXSBJDQYFZB_DQYFXX = value; }
            get { return _XLXSBJDQYFZB_DQYFXX; }
        }

        ///<summary>
        /// 铜产品(%)
        ///</summary>
        private string _XLXSBJDQYFZB_TCPBL;
        // This field and XLXSBJDQYFZB_LCPBL are the copper and aluminium percentages, held as
        // numeric strings that default to "0".
        [ColumnMap(DbField = "XLXSBJDQYFZB_TCPBL", CtrlName = "txtTCPBL", Type = FieldType.Number, DbTitle = "铜产品(%)",
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDQYFZB_TCPBL
        {
            set { _XLXSBJDQYFZB_TCPBL = value; }
            get { return _XLXSBJDQYFZB_TCPBL; }
        }

        ///<summary>
        /// 铝产品(%)
        ///</summary>
        private string _XLXSBJDQYFZB_LCPBL;
        [ColumnMap(DbField = "XLXSBJDQYFZB_LCPBL", CtrlName = "txtLCPBL", Type = FieldType.Number, DbTitle = "铝产品(%)",
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDQYFZB_LCPBL
        {
            set { _XLXSBJDQYFZB_LCPBL = value; }
            get { return _XLXSBJDQYFZB_LCPBL; }
        }

        ///<summary>
        /// 维护人
        ///</summary>
        private string _XLXSBJDQYFZB_WHR;
        [ColumnMap(DbField = "XLXSBJDQYFZB_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDQYFZB_WHR
        {
            set { _XLXSBJDQYFZB_WHR = value; }
            get { return _XLXSBJDQYFZB_WHR; }
        }

        ///<summary>
        /// 维护人
        ///</summary>
        private string _XLXSBJDQYFZB_WHRID;
        [ColumnMap(DbField = "XLXSBJDQYFZB_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDQYFZB_WHRID
        {
            set { _XLXSBJDQYFZB_WHRID = value; }
            get { return _XLXSBJDQYFZB_WHRID; }
        }

        ///<summary>
        /// 维护时间
        ///</summary>
        private string _XLXSBJDQYFZB_WHSJ;
        // Marked as a non-null key in the map, while the SQL identifies the row by region only;
        // InsertSql and UpdateSql write it on every save.
        [ColumnMap(DbField = "XLXSBJDQYFZB_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间",
            DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 18)]
        public string XLXSBJDQYFZB_WHSJ
        {
            set { _XLXSBJDQYFZB_WHSJ = value; }
            get { return _XLXSBJDQYFZB_WHSJ; }
        }

        #endregion
    }
    #endregion


    /// <summary>
    /// 运费设置 适用产品目录 
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDQYFB4SY1", Umid = 100860071, IsWorkFlow = false, UseWhr = true,
        QuerySelSql = " select XLXSBJDQYFB4SY1_CPMLID, XLXSBJDQYFB4SY1_BZ, "
                    + " XLXSBJDQYFB4SY1_WHR,XLXSBJDQYFB4SY1_WHRID,XLXSBJDQYFB4SY1_WHSJ "
                    + " from XLXSBJDQYFB4SY1 where 1=1",

        EntitySelSql = " select XLXSBJDQYFB4SY1_CPMLID,XLXSBJDQYFB4SY1_CPMLID as OLDCPMLID, XLXSBJDQYFB4SY1_BZ, "
                    + " XLXSBJDQYFB4SY1_WHR,XLXSBJDQYFB4SY1_WHRID,XLXSBJDQYFB4SY1_WHSJ "
                    + " from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID=:OLDCPMLID ",

        UpdateSql = " update XLXSBJDQYFB4SY1 set XLXSBJDQYFB4SY1_CPMLID=:XLXSBJDQYFB4SY1_CPMLID,XLXSBJDQYFB4SY1_BZ=:XLXSBJDQYFB4SY1_BZ, "
                  + " XLXSBJDQYFB4SY1_WHR=:XLXSBJDQYFB4SY1_WHR,XLXSBJDQYFB4SY1_WHRID=:XLXSBJDQYFB4SY1_WHRID,XLXSBJDQYFB4SY1_WHSJ=:XLXSBJDQYFB4SY1_WHSJ  "
                  + " where XLXSBJDQYFB4SY1_CPMLID=:OLDCPMLID ",

        InsertSql = "   insert into XLXSBJDQYFB4SY1(XLXSBJDQYFB4SY1_CPMLID,XLXSBJDQYFB4SY1_BZ, "
                  + " XLXSBJDQYFB4SY1_WHR,XLXSBJDQYFB4SY1_WHRID,XLXSBJDQYFB4SY1_WHSJ) \r\n values(:XLXSBJDQYFB4SY1_CPMLID,:XLXSBJDQYFB4SY1_BZ, "
                  + ":XLXSBJDQYFB4SY1_WHR,:XLXSBJDQYFB4SY1_WHRID,:XLXSBJDQYFB4SY1_WHSJ)",

        DeleteSql = " delete from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID=:XLXSBJDQYFB4SY1_CPMLID ")]
    public class FreightProductCategory : EntityManager
    {
        #region 表型注入

        ///<summary>
        /// 产品目录编号
        ///</summary>
        private string _XLXSBJDQYFB4SY1_CPMLID;
        /// <summary>
        /// FreightProductCategory lists product categories keyed by the two-character
        /// XLXSBJDQYFB4SY1_CPMLID, and its SQL carries no region column. DeleteSql matches the
        /// current key, while EntitySelSql and UpdateSql match the stored one.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDQYFB4SY1_CPMLID", CtrlName = "cbxCPMLID", Type = FieldType.String, DbTitle = "产品目录ID",
            DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 2)]
        public string XLXSBJDQYFB4SY1_CPMLID
        {
            set { _XLXSBJDQYFB4SY1_CPMLID = value; }
            get { return _XLXSBJDQYFB4SY1_CPMLID; }
        }

        /// <summary>
        /// EntitySelSql returns XLXSBJDQYFB4SY1_CPMLID a second time under the alias OLDCPMLID,
        /// which is this field's DbField, so a loaded entity already carries its stored key.
        /// UpdateSql matches on it, which lets the category be changed: a row loaded as '01' and
        /// edited to '02' becomes '02'.
        /// </summary>
        private string _OLDCPMLID;
        [ColumnMap(DbField = "OLDCPMLID", CtrlName = "txtOLD_CPMLID", Type = FieldType.String, DbTitle = "原产品目录ID",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2, PrintVisible = false)]
        public string OLDCPMLID
        {
            set { _OLDCPMLID = value; }
            get { return _OLDCPMLID; }
        }

        ///<summary>
        /// 备注
        ///</summary>
        private string _XLXSBJDQYFB4SY1_BZ;
        [ColumnMap(DbField = "XLXSBJDQYFB4SY1_BZ", CtrlName = "txtBZ", Type = FieldType.String, DbTitle = "备注",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSBJDQYFB4SY1_BZ
        {
            set { _XLXSBJDQYFB4SY1_BZ = value; }
            get { return _XLXSBJDQYFB4SY1_BZ; }
        }

        ///<summary>
        /// 维护人
        ///</summary>
        private string _XLXSBJDQYFB4SY1_WHR;
        [ColumnMap(DbField = "XLXSBJDQYFB4SY1_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDQYFB4SY1_WHR
        {
            set { _XLXSBJDQYFB4SY1_WHR = value; }
            get { return _XLXSBJDQYFB4SY1_WHR; }
        }

        ///<summary>
        /// 维护人
        ///</summary>
        private string _XLXSBJDQYFB4SY1_WHRID;
        [ColumnMap(DbField = "XLXSBJDQYFB4SY1_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDQYFB4SY1_WHRID
        {
            set { _XLXSBJDQYFB4SY1_WHRID = value; }
            get { return _XLXSBJDQYFB4SY1_WHRID; }
        }

        ///<summary>
        /// 维护时间
        ///</summary>
        private string _XLXSBJDQYFB4SY1_WHSJ;
        /// <summary>
        /// Unlike the maintenance-time fields of the classes above, this one is nullable and is not
        /// marked as a key.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDQYFB4SY1_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLXSBJDQYFB4SY1_WHSJ
        {
            set { _XLXSBJDQYFB4SY1_WHSJ = value; }
            get { return _XLXSBJDQYFB4SY1_WHSJ; }
        }

        #endregion
    }
}

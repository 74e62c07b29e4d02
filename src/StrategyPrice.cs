/*
 * Maps quotation line items to the XLXSBJDMX table and builds a query that turns per-material
 * factor rows from XLXSJGBYZZ2 into ten fixed columns. QuotationItem keeps each column in a string
 * property whose ColumnMap attribute ties it to a database field and a control name; its TableMap
 * SQL binds parameters by those same column names. TZYZJJ2Entity carries only a delete statement
 * for XLXSJGBYZZ2. MaterialLossFactorEntity reads its public filter fields inside SetQuerySql, so
 * they must be set before the query is built; FromCostMatrix chooses between two ways of picking
 * which materials are listed.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MODEL.Page;

    // The update, delete and single-row select all locate a row by XLXSBJDMX_BJDID together with
    // XLXSBJDMX_XH, so an update cannot change either of those two values. The update wraps the
    // quantity, price, amount, cost and difference columns in isnull(...,0), so a null parameter
    // is stored as 0 there, while text columns are written as given; the insert passes every value
    // unwrapped. QuerySelSql filters on XLXSBJDMX_BJDID alone and orders by XLXSBJDMX_XH,
    // returning every line of one quotation in sequence, and unlike EntitySelSql it does not
    // select XLXSBJDMX_DZSC.
    [TableMap(Umid=100860000, DB="DBERP", DbTableName="XLXSBJDMX", IsWorkFlow=false, UpdateSql="update XLXSBJDMX set \r\n XLXSBJDMX_BJDID =:XLXSBJDMX_BJDID,\r\nXLXSBJDMX_XH =:XLXSBJDMX_XH,\r\nXLXSBJDMX_XLXHID =:XLXSBJDMX_XLXHID,\r\nXLXSBJDMX_XLGGID =:XLXSBJDMX_XLGGID,\r\nXLXSBJDMX_XLBZID =:XLXSBJDMX_XLBZID,\r\nXLXSBJDMX_XLYSID =:XLXSBJDMX_XLYSID,\r\nXLXSBJDMX_BJCP =:XLXSBJDMX_BJCP,\r\nXLXSBJDMX_JLDW =:XLXSBJDMX_JLDW,\r\nXLXSBJDMX_BJSL =isnull(:XLXSBJDMX_BJSL,0),\r\nXLXSBJDMX_JGBBJ =isnull(:XLXSBJDMX_JGBBJ,0),\r\nXLXSBJDMX_CPBJ =isnull(:XLXSBJDMX_CPBJ,0),\r\nXLXSBJDMX_BJJE =isnull(:XLXSBJDMX_BJJE,0),\r\nXLXSBJDMX_CLCB =isnull(:XLXSBJDMX_CLCB,0),\r\nXLXSBJDMX_JGBBJJCL =isnull(:XLXSBJDMX_JGBBJJCL,0),\r\nXLXSBJDMX_JGBBJJCE =isnull(:XLXSBJDMX_JGBBJJCE,0),\r\nXLXSBJDMX_BZ =:XLXSBJDMX_BZ,\r\nXLXSBJDMX_DZSC =:XLXSBJDMX_DZSC,\r\nXLXSBJDMX_WHRID =:XLXSBJDMX_WHRID,\r\nXLXSBJDMX_WHR =:XLXSBJDMX_WHR,\r\nXLXSBJDMX_WHSJ =:XLXSBJDMX_WHSJ \r\n where XLXSBJDMX_BJDID=:XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH", InsertSql="insert into XLXSBJDMX( XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_JGBBJ, XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_BZ ,XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR ,XLXSBJDMX_WHSJ ) values(:XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID, :XLXSBJDMX_XLBZID,:XLXSBJDMX_XLYSID,:XLXSBJDMX_BJCP,:XLXSBJDMX_JLDW,:XLXSBJDMX_BJSL,:XLXSBJDMX_JGBBJ, :XLXSBJDMX_CPBJ,:XLXSBJDMX_BJJE,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_BZ ,:XLXSBJDMX_DZSC,:XLXSBJDMX_WHRID, :XLXSBJDMX_WHR ,:XLXSBJDMX_WHSJ )", DeleteSql=" delete from XLXSBJDMX where  XLXSBJDMX_BJDID=:XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH", DefaultFilter=" ", EntitySelSql="select XLXSBJDMX_BJDID,XLXSBJDMX_XH, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_JGBBJ, XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_BZ ,XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR ,XLXSBJDMX_WHSJ from XLXSBJDMX  where  XLXSBJDMX_BJDID=:XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH", QuerySelSql="select XLXSBJDMX_BJDID,XLXSBJDMX_XH, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_JGBBJ, XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_BZ ,XLXSBJDMX_WHRID, XLXSBJDMX_WHR ,XLXSBJDMX_WHSJ from XLXSBJDMX  where  XLXSBJDMX_BJDID=:XLXSBJDMX_BJDID order by XLXSBJDMX_XH")]
    public class QuotationItem : EntityManager
    {
        // One backing field per mapped column; each starts as null and the setters store values
        // without checks.
        private string _XLXSBJDMX_BJCP;
        private string _XLXSBJDMX_BJDID;
        private string _XLXSBJDMX_BJJE;
        private string _XLXSBJDMX_BJSL;
        private string _XLXSBJDMX_BZ;
        private string _XLXSBJDMX_CLCB;
        private string _XLXSBJDMX_CPBJ;
        private string _XLXSBJDMX_DZSC;
        private string _XLXSBJDMX_JGBBJ;
        private string _XLXSBJDMX_JGBBJJCE;
        private string _XLXSBJDMX_JGBBJJCL;
        private string _XLXSBJDMX_JLDW;
        private string _XLXSBJDMX_WHR;
        private string _XLXSBJDMX_WHRID;
        private string _XLXSBJDMX_WHSJ;
        private string _XLXSBJDMX_XH;
        private string _XLXSBJDMX_XLBZID;
        private string _XLXSBJDMX_XLGGID;
        private string _XLXSBJDMX_XLXHID;
        private string _XLXSBJDMX_XLYSID;

        [ColumnMap(DbField="XLXSBJDMX_BJCP", CtrlName="txtXLXSBJDMX_BJCP", DbTitle="报价产品", Length=250, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_BJCP
        {
            get
            {
                return this._XLXSBJDMX_BJCP;
            }
            set
            {
                this._XLXSBJDMX_BJCP = value;
            }
        }

        // This value and XLXSBJDMX_XH together form the where clause of the update, delete and
        // entity select, and QuerySelSql uses this value alone to fetch all lines.
        [ColumnMap(DbField="XLXSBJDMX_BJDID", CtrlName="txtBJDID", DbTitle="报价单号", Length=20, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_BJDID
        {
            get
            {
                return this._XLXSBJDMX_BJDID;
            }
            set
            {
                this._XLXSBJDMX_BJDID = value;
            }
        }

        // Declared numeric with default "0"; a null value becomes 0 on update through isnull.
        [ColumnMap(DbField="XLXSBJDMX_BJJE", CtrlName="txtXLXSBJDMX_BJJE", DbTitle="报价金额", Length=8, DefaultValue="0", IsKey=false, IsAllowNull=true, Type=FieldType.Number)]
        public string XLXSBJDMX_BJJE
        {
            get
            {
                return this._XLXSBJDMX_BJJE;
            }
            set
            {
                this._XLXSBJDMX_BJJE = value;
            }
        }

        // Numeric with default "0"; like the other numeric columns, the update turns null into 0.
        [ColumnMap(DbField="XLXSBJDMX_BJSL", CtrlName="txtXLXSBJDMX_BJSL", DbTitle="报价数量", Length=8, DefaultValue="0", IsKey=false, IsAllowNull=true, Type=FieldType.Number)]
        public string XLXSBJDMX_BJSL
        {
            get
            {
                return this._XLXSBJDMX_BJSL;
            }
            set
            {
                this._XLXSBJDMX_BJSL = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_BZ", CtrlName="txtXLXSBJDMX_BZ", DbTitle="备注", Length=250, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_BZ
        {
            get
            {
                return this._XLXSBJDMX_BZ;
            }
            set
            {
                this._XLXSBJDMX_BZ = value;
            }
        }

        // Numeric with default "0", and the update also stores 0 when the value is null.
        [ColumnMap(DbField="XLXSBJDMX_CLCB", CtrlName="txtXLXSBJDMX_CLCB", DbTitle="线缆材料成本", Length=8, DefaultValue="0", IsKey=false, IsAllowNull=true, Type=FieldType.Number)]
        public string XLXSBJDMX_CLCB
        {
            get
            {
                return this._XLXSBJDMX_CLCB;
            }
            set
            {
                this._XLXSBJDMX_CLCB = value;
            }
        }

        // Numeric with default "0"; the update stores 0 in place of null.
        [ColumnMap(DbField="XLXSBJDMX_CPBJ", CtrlName="txtXLXSBJDMX_CPBJ", DbTitle="报价", Length=8, DefaultValue="0", IsKey=false, IsAllowNull=true, Type=FieldType.Number)]
        public string XLXSBJDMX_CPBJ
        {
            get
            {
                return this._XLXSBJDMX_CPBJ;
            }
            set
            {
                this._XLXSBJDMX_CPBJ = value;
            }
        }

        // Length 1 limits this column to a single character. It is read by EntitySelSql but not by
        // QuerySelSql, so it is not filled when lines are fetched by quotation.
        [ColumnMap(DbField="XLXSBJDMX_DZSC", CtrlName="txtXLXSBJDMX_DZSC", DbTitle="定制生产", Length=1, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_DZSC
        {
            get
            {
                return this._XLXSBJDMX_DZSC;
            }
            set
            {
                this._XLXSBJDMX_DZSC = value;
            }
        }

        // Numeric with default "0"; null becomes 0 on update.
        [ColumnMap(DbField="XLXSBJDMX_JGBBJ", CtrlName="txtXLXSBJDMX_JGBBJ", DbTitle="价格表表价", Length=8, DefaultValue="0", IsKey=false, IsAllowNull=true, Type=FieldType.Number)]
        public string XLXSBJDMX_JGBBJ
        {
            get
            {
                return this._XLXSBJDMX_JGBBJ;
            }
            set
            {
                this._XLXSBJDMX_JGBBJ = value;
            }
        }

        // Numeric with default "0"; null becomes 0 on update.
        [ColumnMap(DbField="XLXSBJDMX_JGBBJJCE", CtrlName="txtXLXSBJDMX_JGBBJJCE", DbTitle="价格表表价价差额", Length=8, DefaultValue="0", IsKey=false, IsAllowNull=true, Type=FieldType.Number)]
        public string XLXSBJDMX_JGBBJJCE
        {
            get
            {
                return this._XLXSBJDMX_JGBBJJCE;
            }
            set
            {
                this._XLXSBJDMX_JGBBJJCE = value;
            }
        }

        // The title marks this as a percentage; numeric with default "0", and null becomes 0 on
        // update.
        [ColumnMap(DbField="XLXSBJDMX_JGBBJJCL", CtrlName="txtXLXSBJDMX_JGBBJJCL", DbTitle="价格表表价价差率(%)", Length=8, DefaultValue="0", IsKey=false, IsAllowNull=true, Type=FieldType.Number)]
        public string XLXSBJDMX_JGBBJJCL
        {
            get
            {
                return this._XLXSBJDMX_JGBBJJCL;
            }
            set
            {
                this._XLXSBJDMX_JGBBJJCL = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_JLDW", CtrlName="cbxXLXSBJDMX_JLDW", DbTitle="计量单位", Length=8, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_JLDW
        {
            get
            {
                return this._XLXSBJDMX_JLDW;
            }
            set
            {
                this._XLXSBJDMX_JLDW = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_WHR", CtrlName="txtWHR", DbTitle="维护人", Length=30, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_WHR
        {
            get
            {
                return this._XLXSBJDMX_WHR;
            }
            set
            {
                this._XLXSBJDMX_WHR = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_WHRID", CtrlName="txtWHRID", DbTitle="维护人工号", Length=10, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_WHRID
        {
            get
            {
                return this._XLXSBJDMX_WHRID;
            }
            set
            {
                this._XLXSBJDMX_WHRID = value;
            }
        }

        // Declared as DateTime in ColumnMap yet stored here as a string, with no default value.
        [ColumnMap(DbField="XLXSBJDMX_WHSJ", CtrlName="datWHSJ", DbTitle="维护时间", Length=8, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.DateTime)]
        public string XLXSBJDMX_WHSJ
        {
            get
            {
                return this._XLXSBJDMX_WHSJ;
            }
            set
            {
                this._XLXSBJDMX_WHSJ = value;
            }
        }

        // The only column marked IsKey and the only one with IsAllowNull=false; it orders the
        // lines in QuerySelSql and, together with XLXSBJDMX_BJDID, picks the row for update and
        // delete.
        [ColumnMap(DbField="XLXSBJDMX_XH", CtrlName="txtXLXSBJDMX_XH", DbTitle="序号", Length=8, DefaultValue="0", IsKey=true, IsAllowNull=false, Type=FieldType.Number)]
        public string XLXSBJDMX_XH
        {
            get
            {
                return this._XLXSBJDMX_XH;
            }
            set
            {
                this._XLXSBJDMX_XH = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_XLBZID", CtrlName="cbxXLXSBJDMX_XLBZID", DbTitle="标准", Length=10, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_XLBZID
        {
            get
            {
                return this._XLXSBJDMX_XLBZID;
            }
            set
            {
                this._XLXSBJDMX_XLBZID = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_XLGGID", CtrlName="txtXLXSBJDMX_XLGGID", DbTitle="规格", Length=60, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_XLGGID
        {
            get
            {
                return this._XLXSBJDMX_XLGGID;
            }
            set
            {
                this._XLXSBJDMX_XLGGID = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_XLXHID", CtrlName="txtXLXSBJDMX_XLXHID", DbTitle="型号", Length=40, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_XLXHID
        {
            get
            {
                return this._XLXSBJDMX_XLXHID;
            }
            set
            {
                this._XLXSBJDMX_XLXHID = value;
            }
        }

        [ColumnMap(DbField="XLXSBJDMX_XLYSID", CtrlName="cbxXLXSBJDMX_XLYSID", DbTitle="颜色", Length=10, DefaultValue="", IsKey=false, IsAllowNull=true, Type=FieldType.String)]
        public string XLXSBJDMX_XLYSID
        {
            get
            {
                return this._XLXSBJDMX_XLYSID;
            }
            set
            {
                this._XLXSBJDMX_XLYSID = value;
            }
        }
    }

    /// <summary>
    /// Only the delete statement is declared, keyed on five columns: XLXSJGBYZZ2_JGBID, _CPYT,
    /// _DYDJFL, _BJCLID and _DTCLID. The class adds no members of its own.
    /// </summary>
    [TableMap(Umid=100860025, DB="DBERP", DbTableName="XLXSJGBYZZ2", IsWorkFlow=false, DeleteSql=" delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:XLXSJGBYZZ2_JGBID and XLXSJGBYZZ2_CPYT =:XLXSJGBYZZ2_CPYT and XLXSJGBYZZ2_DYDJFL =:XLXSJGBYZZ2_DYDJFL and XLXSJGBYZZ2_BJCLID=:XLXSJGBYZZ2_BJCLID and XLXSJGBYZZ2_DTCLID =:XLXSJGBYZZ2_DTCLID ", UseWhr=false)]
    public class TZYZJJ2Entity : EntityManager
    {
    }

    /// <summary>
    /// Reads the same XLXSJGBYZZ2 table as TZYZJJ2Entity, but through a query built in SetQuerySql
    /// rather than attribute SQL.
    /// </summary>
    [EntityType(Db="DBERP", Table="XLXSJGBYZZ2", IsWf=false, IsWhr=false, WhrPrefix="", IsAttach=false)]
    public class MaterialLossFactorEntity : EntityObject
    {
        /// <summary>
        /// When true, only materials referenced through XLXSCLQD are listed, ordered by ID; when
        /// false, all materials whose XLXSBJCL_TYBZ is not 'Y' are listed, ordered by name.
        /// </summary>
        public bool FromCostMatrix = false;
        /// <summary>
        /// These filter fields default to empty strings. SetQuerySql calls Trim and Equals on
        /// VoltageLevelClass and sDTCLID, so setting either to null makes query building throw.
        /// </summary>
        public string ProductUse = "";
        public string sDTCLID = "";
        public string VoltageLevelClass = "";
        public string sJGBID = "";

        /// <summary>
        /// Extends the base builder's SQL by appending text in order, then binds the four
        /// parameters, and returns the same builder.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder tsql = base.SetQuerySql();
            // XLXSBJCL is the driving table and the factor subquery is left-joined, so a material
            // with no matching factor rows still appears, with all ten columns turned from null
            // into 0 by isnull.
            tsql.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,");
            tsql.Add("isnull(TZYZ_JZ01,0) as TZYZ_JZ01,isnull(TZYZ_JZ02,0) as TZYZ_JZ02,isnull(TZYZ_JZ03,0) as TZYZ_JZ03,");
            tsql.Add("isnull(TZYZ_JZ04,0) as TZYZ_JZ04,isnull(TZYZ_JZ05,0) as TZYZ_JZ05,isnull(TZYZ_JZ06,0) as TZYZ_JZ06,");
            tsql.Add("isnull(TZYZ_JZ07,0) as TZYZ_JZ07,isnull(TZYZ_JZ08,0) as TZYZ_JZ08,isnull(TZYZ_JZ09,0) as TZYZ_JZ09,");
            tsql.Add("isnull(TZYZ_JZ10,0) as TZYZ_JZ10 ");
            tsql.Add(" from XLXSBJCL");
            tsql.Add(" left join");
            tsql.Add(" (");
            // Pivots factor rows into one row per material: each column sums XLXSJGBYZZ2_YZZ only
            // where XLXSJGBYZZ2_YZID equals its JZ code, and any other ID adds 0 everywhere. For
            // example, rows (M1,'JZ01',1.5), (M1,'JZ03',2) and (M1,'JZ01',0.5) give M1
            // TZYZ_JZ01=2, TZYZ_JZ03=2 and 0 in the other eight columns.
            tsql.Add("  select XLXSJGBYZZ2_BJCLID,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ01' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ01,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ02' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ02,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ03' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ03,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ04' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ04,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ05' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ05,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ06' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ06,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ07' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ07,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ08' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ08,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ09' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ09,");
            tsql.Add("  sum(case XLXSJGBYZZ2_YZID when 'JZ10' then XLXSJGBYZZ2_YZZ else 0 end) as TZYZ_JZ10 ");
            tsql.Add("  from XLXSJGBYZZ2");
            // All four parameters always filter the subquery, whichever branch follows, so factors
            // come from a single combination of JGBID, CPYT, DYDJFL and DTCLID.
            tsql.Add("  where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DYDJFL=:pDYDJFL and XLXSJGBYZZ2_DTCLID=:pDTCLID ");
            tsql.Add("  group by XLXSJGBYZZ2_BJCLID");
            tsql.Add(" ) a on a.XLXSJGBYZZ2_BJCLID=XLXSBJCL_BJCLID");
            // The constant condition lets both branches append clauses that each begin with "and".
            tsql.Add(" where 1=1 ");
            if (this.FromCostMatrix)
            {
                // Keeps only materials named in XLJGCZBLM for XLXSCLQD entries whose cable model
                // has the requested CPYT; the left joins link each entry to its model, voltage
                // level and XLJGCZBLM row.
                tsql.Add(" and XLXSBJCL_BJCLID in ");
                tsql.Add("(");
                tsql.Add(" select XLJGCZBLM_BJCLID from XLXSCLQD");
                tsql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                tsql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                tsql.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID AND XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID  ");
                tsql.Add(" where XLXHB_CPYT=:pCPYT ");
                // The voltage class filter is added only when the value is non-blank after
                // trimming; without it, every voltage level of the product use qualifies.
                if (!this.VoltageLevelClass.Trim().Equals(""))
                {
                    tsql.Add(" and XLDYDJB_DYDJFL=:pDYDJFL");
                }
                // Likewise, the DTCLID filter is added only when that value is non-blank after
                // trimming.
                if (!this.sDTCLID.Trim().Equals(""))
                {
                    tsql.Add(" and XLXHB_DTCLID=:pDTCLID");
                }
                // Treats a null XLJGCZBLM_BJCLID as a single space and then drops it, so entries
                // without a material ID, including unmatched left joins, do not feed the in-list.
                tsql.Add(" and isnull(XLJGCZBLM_BJCLID,' ')<>' '");
                tsql.Add(") ");
                tsql.Add("order by XLXSBJCL_BJCLID");
            }
            else
            {
                // A null XLXSBJCL_TYBZ counts as 'N', so only rows explicitly set to 'Y' are left
                // out.
                tsql.Add(" and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                tsql.Add(" order by XLXSBJCL_BJCLMC");
            }
            // Parameters are bound after all SQL text has been added, so every placeholder used by
            // either branch is already in the statement.
            tsql.ParamByName("pJGBID").Value = this.sJGBID;
            tsql.ParamByName("pCPYT").Value = this.ProductUse;
            // An empty value is bound as a single space, but only an exactly empty string is
            // replaced: a value of "  " is bound unchanged, even though the trimmed test above
            // treats it as blank and omits the voltage filter from the cost-matrix branch.
            tsql.ParamByName("pDYDJFL").Value = this.VoltageLevelClass.Equals("") ? " " : this.VoltageLevelClass;
            // Same rule as the voltage class: an exactly empty DTCLID is bound as a single space,
            // while whitespace-only values pass through unchanged.
            tsql.ParamByName("pDTCLID").Value = this.sDTCLID.Equals("") ? " " : this.sDTCLID;
            return tsql;
        }
    }
}

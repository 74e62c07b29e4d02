/*
 * Maps rows of the XLXSCLHQ price table, joined to the XLXSBJCL material table, onto entity
 * classes whose reads and writes are driven by the SQL in their TableMap attributes and run
 * through the EntityManager base. The list query and the single-entity query return each
 * material's prices, validity dates and maintainer fields, and the entity query also copies the
 * loaded key columns into OLD_ properties. The entity select and the delete take those OLD_ values
 * as parameters, so a row is matched by the key it was loaded with. Every statement, including the
 * insert, pins XLXSCLHQ_JGBID to one fixed literal, so these classes only see and change rows that
 * carry it. A second class reads the same rows under HIS_ aliases and has blank write statements.
 * A static helper checks whether an id occurs in another table.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_MISPRO.Utility;

    // The list query left-joins prices onto materials but tests XLXSCLHQ_JGBID in its where
    // clause, so a material with no price row gets a null there and is dropped. The entity query
    // puts that test and the OLD_ start date in the join instead, so the material row always comes
    // back and missing prices read as 0.0 through isnull. The insert writes the fixed literal and
    // leaves out the four columns ending in 1. The delete matches on the OLD_ values, so a row
    // whose key fields were edited is still removed as it was loaded.
    [
    TableMap(DB = "DBERP", DbTableName = "XLXSCLHQ", Umid = 100860003, IsWorkFlow = false, IsAttach = false, UseWhr = true,
        QuerySelSql = 
        "select XLXSBJCL_BJCLID as XLXSCLHQ_BJCLID, XLXSBJCL_BJCLMC, " +
        "isnull(XLXSCLHQ_WSJG,0.0) as XLXSCLHQ_WSJG," +
        "isnull(XLXSCLHQ_HSJG,0.0) as XLXSCLHQ_HSJG, XLXSCLHQ_YXQS,\r\n" +
        " XLXSCLHQ_YXQZ," +
        "isnull(XLXSCLHQ_BZ, ' ') as XLXSCLHQ_BZ," +
        "isnull(XLXSCLHQ_WHRID, ' ') as XLXSCLHQ_WHRID," + 
        "  isnull(XLXSCLHQ_WHR, ' ') as  XLXSCLHQ_WHR, XLXSCLHQ_WHSJ, \r\n" +
        " isnull(XLXSCLHQ_HSJGF,0.0) as XLXSCLHQ_HSJGF ," +
        " isnull(XLXSCLHQ_WSJGF,0.0) as XLXSCLHQ_WSJGF, \r\n" +
        " isnull(XLXSCLHQ_HSCGJG,0.0) as XLXSCLHQ_HSCGJG ," +
        " isnull(XLXSCLHQ_WSCGJG,0.0) as XLXSCLHQ_WSCGJG, \r\n" +
        " isnull(XLXSCLHQ_WSJG1,0.0) as XLXSCLHQ_WSJG1," +
        "isnull(XLXSCLHQ_HSJG1,0.0) as XLXSCLHQ_HSJG1, \r\n" +
        " XLXSCLHQ_JGYBJCLID1,isnull(XLXSCLHQ_JGBL1,0.0) as XLXSCLHQ_JGBL1 \r\n" +
        " from XLXSBJCL \r\n" +
        " left join XLXSCLHQ on XLXSCLHQ_BJCLID = XLXSBJCL_BJCLID\r\n" +
        " where 1=1 and XLXSCLHQ_JGBID ='ZZZZZZZZ' "
        ,
        EntitySelSql = 
        " select XLXSCLHQ_JGBID, XLXSBJCL_BJCLID as XLXSCLHQ_BJCLID, XLXSCLHQ_BJCLID as OLD_XLXSCLHQ_BJCLID, XLXSBJCL_BJCLMC, " +
        "isnull(XLXSCLHQ_WSJG,0.0) as XLXSCLHQ_WSJG," +
        "isnull(XLXSCLHQ_HSJG,0.0) as XLXSCLHQ_HSJG, XLXSCLHQ_YXQS,XLXSCLHQ_YXQS as OLD_XLXSCLHQ_YXQS, \r\n" +
        " XLXSCLHQ_YXQZ, " +
        "isnull(XLXSCLHQ_BZ, ' ') as XLXSCLHQ_BZ, " +
        "isnull(XLXSCLHQ_WHRID, ' ') as XLXSCLHQ_WHRID, " + 
        "isnull(XLXSCLHQ_WHR, ' ') as XLXSCLHQ_WHR, XLXSCLHQ_WHSJ," +
        "isnull(XLXSBJCL_TYBZ,'N') as XLXSBJCL_TYBZ, \r\n" +
        " isnull(XLXSCLHQ_HSJGF,0.0) as XLXSCLHQ_HSJGF ," +
        " isnull(XLXSCLHQ_WSJGF,0.0) as XLXSCLHQ_WSJGF, \r\n" +
        " isnull(XLXSCLHQ_HSCGJG,0.0) as XLXSCLHQ_HSCGJG ," +
        " isnull(XLXSCLHQ_WSCGJG,0.0) as XLXSCLHQ_WSCGJG, \r\n" +
        " isnull(XLXSCLHQ_WSJG1,0.0) as XLXSCLHQ_WSJG1," +
        "isnull(XLXSCLHQ_HSJG1,0.0) as XLXSCLHQ_HSJG1, \r\n" +
        " XLXSCLHQ_JGYBJCLID1,isnull(XLXSCLHQ_JGBL1,0.0) as XLXSCLHQ_JGBL1 \r\n" +
        " from XLXSBJCL \r\n" +
        " left join  XLXSCLHQ on XLXSCLHQ_BJCLID = XLXSBJCL_BJCLID and " +
        " XLXSCLHQ_YXQS =:OLD_XLXSCLHQ_YXQS and " +
        " XLXSCLHQ_JGBID ='ZZZZZZZZ' \r\n" +
        " where XLXSBJCL_BJCLID =:OLD_XLXSCLHQ_BJCLID "
        ,
        UpdateSql = 
         " update XLXSBJCL set XLXSBJCL_BJCLID = :OLD_XLXSCLHQ_BJCLID where XLXSBJCL_BJCLID=:OLD_XLXSCLHQ_BJCLID \r\n"
        ,
        InsertSql =
        " insert into XLXSCLHQ( \r\n" +
        "   XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID,  XLXSCLHQ_WSJG, XLXSCLHQ_HSJG, XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ, \r\n" +
        "   XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ, XLXSCLHQ_HSJGF, XLXSCLHQ_WSJGF,XLXSCLHQ_HSCGJG,XLXSCLHQ_WSCGJG ) \r\n" +
        " values( \r\n" +
        "   :XLXSCLHQ_BJCLID,'ZZZZZZZZ', :XLXSCLHQ_WSJG, :XLXSCLHQ_HSJG, :XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ, \r\n" +
        "   :XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ, :XLXSCLHQ_HSJGF, :XLXSCLHQ_WSJGF,:XLXSCLHQ_HSCGJG,:XLXSCLHQ_WSCGJG ) ",
        DeleteSql =
        " delete from XLXSCLHQ where XLXSCLHQ_BJCLID =:OLD_XLXSCLHQ_BJCLID and " +
        " XLXSCLHQ_YXQS =:OLD_XLXSCLHQ_YXQS and XLXSCLHQ_JGBID ='ZZZZZZZZ' "
    )]
    public class XLXSCLHQ : EntityManager
    {
        // Marked as a key, yet no shown statement binds it as a parameter: the insert and delete
        // use the fixed literal. A value set here therefore never reaches a write, and only the
        // entity query fills it.
        private string _XLXSCLHQ_JGBID;
        [ColumnMap(DbField = "XLXSCLHQ_JGBID", CtrlName = "", DbTitle = "价格表", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSCLHQ_JGBID
        {
            get { return _XLXSCLHQ_JGBID; }
            set { _XLXSCLHQ_JGBID = value; }
        }

        // Both queries alias XLXSBJCL_BJCLID into this column, not the price-table column. It is
        // therefore filled even when no price row joined. The insert binds it as the new row's
        // material id.
        private string _XLXSCLHQ_BJCLID;
        [ColumnMap(DbField = "XLXSCLHQ_BJCLID", CtrlName = "txtBJCLID", DbTitle = "材料编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 20)]
        public string XLXSCLHQ_BJCLID
        {
            get { return _XLXSCLHQ_BJCLID; }
            set { _XLXSCLHQ_BJCLID = value; }
        }

        // Must hold the material id before the entity query runs, because that query's where
        // clause and the delete both bind it. The load then overwrites it from XLXSCLHQ_BJCLID,
        // which is null when no price row matched.
        private string _OLD_XLXSCLHQ_BJCLID;
        [ColumnMap(DbField = "OLD_XLXSCLHQ_BJCLID", CtrlName = "txtOLD_BJCLID", DbTitle = "原材料编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 20, PrintVisible = false)]
        public string OLD_XLXSCLHQ_BJCLID
        {
            get { return _OLD_XLXSCLHQ_BJCLID; }
            set { _OLD_XLXSCLHQ_BJCLID = value; }
        }


        // Held as a string even though the FieldType is Number. When no price row joined, isnull
        // in the SQL returns 0.0 rather than null, and the same applies to the other price and fee
        // columns.
        private string _XLXSCLHQ_WSJG;
        [ColumnMap(DbField = "XLXSCLHQ_WSJG", CtrlName = "txtWSJG", DbTitle = "材料价格（元/Kg）", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSCLHQ_WSJG
        {
            get { return _XLXSCLHQ_WSJG; }
            set { _XLXSCLHQ_WSJG = value; }
        }

        private string _XLXSCLHQ_HSJG;
        [ColumnMap(DbField = "XLXSCLHQ_HSJG", CtrlName = "txtHSJG", DbTitle = "材料价格（元/Kg）", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSCLHQ_HSJG
        {
            get { return _XLXSCLHQ_HSJG; }
            set { _XLXSCLHQ_HSJG = value; }
        }

        private string _XLXSCLHQ_HSJGF;
        [ColumnMap(DbField = "XLXSCLHQ_HSJGF", CtrlName = "txtHSJGF", DbTitle = "含税加工费", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSCLHQ_HSJGF
        {
            get { return _XLXSCLHQ_HSJGF; }
            set { _XLXSCLHQ_HSJGF = value; }
        }

        private string _XLXSCLHQ_WSJGF;
        [ColumnMap(DbField = "XLXSCLHQ_WSJGF", CtrlName = "txtWSJGF", DbTitle = "无税加工费", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSCLHQ_WSJGF
        {
            get { return _XLXSCLHQ_WSJGF; }
            set { _XLXSCLHQ_WSJGF = value; }
        }

        private string _XLXSCLHQ_HSCGJG;
        [ColumnMap(DbField = "XLXSCLHQ_HSCGJG", CtrlName = "txtHSCGJG", DbTitle = "含税采购价格", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSCLHQ_HSCGJG
        {
            get { return _XLXSCLHQ_HSCGJG; }
            set { _XLXSCLHQ_HSCGJG = value; }
        }


        private string _XLXSCLHQ_WSCGJG;
        [ColumnMap(DbField = "XLXSCLHQ_WSCGJG", CtrlName = "txtWSCGJG", DbTitle = "无税采购价格", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSCLHQ_WSCGJG
        {
            get { return _XLXSCLHQ_WSCGJG; }
            set { _XLXSCLHQ_WSCGJG = value; }
        }

        // Together with the material id and the fixed literal, this start date picks out one row
        // in the entity query and the delete. A material can therefore have several price rows
        // that differ only by start date.
        private string _XLXSCLHQ_YXQS;
        [ColumnMap(DbField = "XLXSCLHQ_YXQS", CtrlName = "datYXQS", Type = FieldType.DateTime, DbTitle = "有效期始", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 100)]
        public string XLXSCLHQ_YXQS
        {
            get { return _XLXSCLHQ_YXQS; }
            set { _XLXSCLHQ_YXQS = value; }
        }

        // Typed String while the live start date is DateTime. The entity query both filters its
        // join by this value and reloads it from the price row. Example: for a material with rows
        // starting on two dates, this value decides which of the two is loaded or deleted.
        private string _OLD_XLXSCLHQ_YXQS;
        [ColumnMap(DbField = "OLD_XLXSCLHQ_YXQS", CtrlName = "txtOLD_YXQS", Type = FieldType.String, DbTitle = "原有效期始", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 100, PrintVisible = false)]
        public string OLD_XLXSCLHQ_YXQS
        {
            get { return _OLD_XLXSCLHQ_YXQS; }
            set { _OLD_XLXSCLHQ_YXQS = value; }
        }

        // Unlike the prices, no isnull wraps this column, so it stays null when no price row
        // joined or the end date is open.
        private string _XLXSCLHQ_YXQZ;
        [ColumnMap(DbField = "XLXSCLHQ_YXQZ", CtrlName = "datYXQZ", Type = FieldType.DateTime, DbTitle = "有效期止", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 100)]
        public string XLXSCLHQ_YXQZ
        {
            get { return _XLXSCLHQ_YXQZ; }
            set { _XLXSCLHQ_YXQZ = value; }
        }

        // Comes from the material table, not the price table, and only the entity query selects
        // it. isnull turns a missing flag into 'N', and the insert never writes it.
        private string _XLXSBJCL_TYBZ;
        [ColumnMap(DbField = "XLXSBJCL_TYBZ", CtrlName = "txtTYBZ", DbTitle = "停用标志", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]
        public string XLXSBJCL_TYBZ
        {
            get { return _XLXSBJCL_TYBZ; }
            set { _XLXSBJCL_TYBZ = value; }
        }

        // This column and both maintainer columns default to a single space, not an empty string,
        // when null. A check for empty text will not see them as blank.
        private string _XLXSCLHQ_BZ;
        [ColumnMap(DbField = "XLXSCLHQ_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSCLHQ_BZ
        {
            get { return _XLXSCLHQ_BZ; }
            set { _XLXSCLHQ_BZ = value; }
        }

        private string _XLXSCLHQ_WHR;
        [ColumnMap(DbField = "XLXSCLHQ_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSCLHQ_WHR
        {
            get { return _XLXSCLHQ_WHR; }
            set { _XLXSCLHQ_WHR = value; }
        }

        private string _XLXSCLHQ_WHRID;
        [ColumnMap(DbField = "XLXSCLHQ_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSCLHQ_WHRID
        {
            get { return _XLXSCLHQ_WHRID; }
            set { _XLXSCLHQ_WHRID = value; }
        }

        private string _XLXSCLHQ_WHSJ;
        [ColumnMap(DbField = "XLXSCLHQ_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSCLHQ_WHSJ
        {
            get { return _XLXSCLHQ_WHSJ; }
            set { _XLXSCLHQ_WHSJ = value; }
        }

        // This column, the one below and the ratio are read by both queries but absent from the
        // insert, so this entity never writes them. Its FieldType is String despite holding an
        // amount.
        private string _XLXSCLHQ_WSJG1;
        [ColumnMap(DbField = "XLXSCLHQ_WSJG1", CtrlName = "txtJGYLWSJG1", DbTitle = "加工原料无税价格1", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSCLHQ_WSJG1
        {
            get { return _XLXSCLHQ_WSJG1; }
            set { _XLXSCLHQ_WSJG1 = value; }
        }

        private string _XLXSCLHQ_HSJG1;
        [ColumnMap(DbField = "XLXSCLHQ_HSJG1", CtrlName = "txtJGYLHSJG1", DbTitle = "加工原料含税价格1", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSCLHQ_HSJG1
        {
            get { return _XLXSCLHQ_HSJG1; }
            set { _XLXSCLHQ_HSJG1 = value; }
        }

        private string _XLXSCLHQ_JGBL1;
        [ColumnMap(DbField = "XLXSCLHQ_JGBL1", CtrlName = "txtJGBL1", DbTitle = "价格比例1", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSCLHQ_JGBL1
        {
            get { return _XLXSCLHQ_JGBL1; }
            set { _XLXSCLHQ_JGBL1 = value; }
        }

        // Read with no isnull, so it is null when absent. Like the other columns ending in 1, it
        // is not in the insert.
        private string _XLXSCLHQ_JGYBJCLID1;
        [ColumnMap(DbField = "XLXSCLHQ_JGYBJCLID1", CtrlName = "txtJGYBJCLID1", DbTitle = "加工原报价材料1", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string XLXSCLHQ_JGYBJCLID1
        {
            get { return _XLXSCLHQ_JGYBJCLID1; }
            set { _XLXSCLHQ_JGYBJCLID1 = value; }
        }

        // Static, so it needs no loaded entity. It queries the RLMZCY table rather than the price
        // table and returns whatever CMISproDataBase.ExistsRecord reports for a select of 1 on
        // RLMZCY_CYDWID.
        public static bool isJYDWUsed(string sJYDWID)
        {
            // A null or empty id short-circuits to false without touching the database.
            if (string.IsNullOrEmpty(sJYDWID)) return false;
            // The id is spliced into the SQL text after doubling each single quote, so an input of
            // O'B becomes 'O''B' inside the literal.
            return CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from RLMZCY where RLMZCY_CYDWID = '{0}'", sJYDWID.Replace("'", "''")));
        }
    }

    /// <summary>
    /// Both queries bind :XLXSCLHQ_BJCLID to one material and return its prices, dates and
    /// maintainer fields under HIS_ aliases. The where clause tests the fixed literal, so a
    /// material without a matching price row yields no rows. The update, insert and delete
    /// statements are a single space each, and the class declares no properties.
    /// </summary>
    [
    TableMap(DB = "DBERP", DbTableName = "XLXSCLHQ", Umid = 100860003, IsWorkFlow = false, IsAttach = false, UseWhr = true,
        QuerySelSql = 
        "select isnull(XLXSCLHQ_WSJG,0.0) as HIS_WSJG,isnull(XLXSCLHQ_HSJG,0.0) as HIS_HSJG, XLXSCLHQ_YXQS AS HIS_YXQS,\r\n" +
        " XLXSCLHQ_YXQZ as HIS_YXQZ,isnull(XLXSCLHQ_BZ, ' ') as HIS_BZ,isnull(XLXSCLHQ_WHRID, ' ') as HIS_WHRID," + 
        "  isnull(XLXSCLHQ_WHR, ' ') as  HIS_WHR, XLXSCLHQ_WHSJ as HIS_WHSJ \r\n" +
        " from XLXSBJCL \r\n" +
        " left join XLXSCLHQ on XLXSCLHQ_BJCLID = XLXSBJCL_BJCLID\r\n" +
        " where 1=1 and XLXSBJCL_BJCLID =:XLXSCLHQ_BJCLID and " +
        " XLXSCLHQ_JGBID ='ZZZZZZZZ' "
        ,
        EntitySelSql =
        " select isnull(XLXSCLHQ_WSJG,0.0) as HIS_WSJG,isnull(XLXSCLHQ_HSJG,0.0) as HIS_HSJG, " +
        "XLXSCLHQ_YXQS as HIS_YXQS, \r\n" +
        "    XLXSCLHQ_YXQZ as HIS_YXQZ, isnull(XLXSCLHQ_BZ, ' ') as HIS_BZ, " +
        "isnull(XLXSCLHQ_WHRID, ' ') as HIS_WHRID, isnull(XLXSCLHQ_WHR, ' ') as HIS_WHR, XLXSCLHQ_WHSJ as HIS_WHSJ \r\n" +
        " from XLXSBJCL \r\n" +
        " left join XLXSCLHQ on XLXSCLHQ_BJCLID = XLXSBJCL_BJCLID\r\n" +
        " where XLXSBJCL_BJCLID =:XLXSCLHQ_BJCLID and " +
        " XLXSCLHQ_JGBID ='ZZZZZZZZ' "
        ,
        UpdateSql = 
        " "
        ,
        InsertSql =
        " "
        ,
        DeleteSql =
        " "
    )]
    public class MaterialPriceHistoryModel : EntityManager
    {
    }
}

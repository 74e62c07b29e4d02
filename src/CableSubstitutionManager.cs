/*
 * Maps one row of the DBERP table XLXSBJDXTHDZQD to an entity with fifteen string properties, one
 * per column, for the shared EntityManager machinery. The TableMap attribute supplies the SQL for
 * insert, update, delete and loading by key. Each ColumnMap attribute ties a property to its
 * column, its form control name, its length and its default. Rows are identified by the pair
 * XLXSBJDXTHDZQD_XH plus XLXSBJDXTHDZQD_THLX, which the update, delete and entity-select
 * statements all filter on. The two one-character flag columns read back as 'N' when stored as
 * null, matching their declared defaults.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    // Insert always writes null to XLXSBJDXTHDZQD_TYRQ and XLXSBJDXTHDZQD_QYRQ, which have no
    // property here. Update never rewrites the two key columns, so changing XH or THLX on a loaded
    // entity makes the update match a different row, or none, rather than renaming the row.
    // QuerySelSql ends in where 1=0, so it returns no rows and only fixes the shape of the result
    // columns. EntitySelSql loads by both key parameters. Both selects turn a null SFYXL or TYBZ
    // into 'N'.
    [TableMap(Umid = 100860043, DB = "DBERP", DbTableName = "XLXSBJDXTHDZQD", IsWorkFlow = false, IsAttach = false,
        InsertSql = "insert into XLXSBJDXTHDZQD(XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THYXJ, " +
                            "XLXSBJDXTHDZQD_THQXHZF, XLXSBJDXTHDZQD_THHXHZF, XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF, " +
                            "XLXSBJDXTHDZQD_THQDYDJZF, XLXSBJDXTHDZQD_THHDYDJZF, XLXSBJDXTHDZQD_BZ, XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID, XLXSBJDXTHDZQD_WHSJ, " +
                            "XLXSBJDXTHDZQD_SFYXL, XLXSBJDXTHDZQD_TYBZ, XLXSBJDXTHDZQD_TYRQ, XLXSBJDXTHDZQD_QYRQ) " +
                  "values(:XLXSBJDXTHDZQD_XH, :XLXSBJDXTHDZQD_THLX, :XLXSBJDXTHDZQD_THYXJ, " +
                            ":XLXSBJDXTHDZQD_THQXHZF, :XLXSBJDXTHDZQD_THHXHZF, :XLXSBJDXTHDZQD_THQGGZF, :XLXSBJDXTHDZQD_THHGGZF, " +
                            ":XLXSBJDXTHDZQD_THQDYDJZF, :XLXSBJDXTHDZQD_THHDYDJZF, :XLXSBJDXTHDZQD_BZ, :XLXSBJDXTHDZQD_WHR, :XLXSBJDXTHDZQD_WHRID, :XLXSBJDXTHDZQD_WHSJ, " +
                            ":XLXSBJDXTHDZQD_SFYXL, :XLXSBJDXTHDZQD_TYBZ, null, null) ",
        UpdateSql = "update XLXSBJDXTHDZQD set XLXSBJDXTHDZQD_THYXJ=:XLXSBJDXTHDZQD_THYXJ, XLXSBJDXTHDZQD_THQXHZF=:XLXSBJDXTHDZQD_THQXHZF, XLXSBJDXTHDZQD_THHXHZF=:XLXSBJDXTHDZQD_THHXHZF, " +
                            "XLXSBJDXTHDZQD_THQGGZF=:XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF=:XLXSBJDXTHDZQD_THHGGZF, " +
                            "XLXSBJDXTHDZQD_THQDYDJZF=:XLXSBJDXTHDZQD_THQDYDJZF, XLXSBJDXTHDZQD_THHDYDJZF=:XLXSBJDXTHDZQD_THHDYDJZF, " +
                            "XLXSBJDXTHDZQD_BZ=:XLXSBJDXTHDZQD_BZ, " +
                            "XLXSBJDXTHDZQD_WHR=:XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID=:XLXSBJDXTHDZQD_WHRID, XLXSBJDXTHDZQD_WHSJ=:XLXSBJDXTHDZQD_WHSJ, " +
                            "XLXSBJDXTHDZQD_SFYXL=:XLXSBJDXTHDZQD_SFYXL, XLXSBJDXTHDZQD_TYBZ=:XLXSBJDXTHDZQD_TYBZ " +
                    "where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX ",
        DeleteSql = "delete from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX ",
        QuerySelSql = @"select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THYXJ, XLXSBJDXTHDZQD_THQXHZF, XLXSBJDXTHDZQD_THHXHZF, 
                            XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF, XLXSBJDXTHDZQD_THQDYDJZF, XLXSBJDXTHDZQD_THHDYDJZF, 
                            XLXSBJDXTHDZQD_BZ, XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID, XLXSBJDXTHDZQD_WHSJ, isnull(XLXSBJDXTHDZQD_SFYXL,'N') as XLXSBJDXTHDZQD_SFYXL, 
                            isnull(XLXSBJDXTHDZQD_TYBZ,'N') as XLXSBJDXTHDZQD_TYBZ from XLXSBJDXTHDZQD where 1=0 ",
        EntitySelSql = @"select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THYXJ, XLXSBJDXTHDZQD_THQXHZF, XLXSBJDXTHDZQD_THHXHZF, 
                            XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF, XLXSBJDXTHDZQD_THQDYDJZF, XLXSBJDXTHDZQD_THHDYDJZF, 
                            XLXSBJDXTHDZQD_BZ, XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID, XLXSBJDXTHDZQD_WHSJ, isnull(XLXSBJDXTHDZQD_SFYXL,'N') as XLXSBJDXTHDZQD_SFYXL, 
                            isnull(XLXSBJDXTHDZQD_TYBZ,'N') as XLXSBJDXTHDZQD_TYBZ from XLXSBJDXTHDZQD " + 
                       " where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX "
    )]
    public class CableSubstitutionManager : EntityManager
    {
        // First half of the composite key: at most 8 characters, not nullable, and defaulting to
        // "0".
        private string _XLXSBJDXTHDZQD_XH;
        [ColumnMap(DbTitle = "序号", DbField = "XLXSBJDXTHDZQD_XH", CtrlName = "txtXH", Type = FieldType.String,
            IsKey = true, IsAllowNull = false, Length = 8, DefaultValue = "0")]
        public string XLXSBJDXTHDZQD_XH
        {
            get { return _XLXSBJDXTHDZQD_XH; }
            set { _XLXSBJDXTHDZQD_XH = value; }
        }

        // Second half of the composite key, titled as the substitution type: at most 30
        // characters, not nullable, and defaulting to empty. Every keyed statement needs both XH
        // and THLX set.
        private string _XLXSBJDXTHDZQD_THLX;
        [ColumnMap(DbTitle = "替换类型", DbField = "XLXSBJDXTHDZQD_THLX", CtrlName = "txtTHLX", Type = FieldType.String,
            IsKey = true, IsAllowNull = false, Length = 30, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_THLX
        {
            get { return _XLXSBJDXTHDZQD_THLX; }
            set { _XLXSBJDXTHDZQD_THLX = value; }
        }

        // Priority is held and mapped as a string of at most 20 characters with default "0", not
        // as a number.
        private string _XLXSBJDXTHDZQD_THYXJ;
        [ColumnMap(DbTitle = "优先级", DbField = "XLXSBJDXTHDZQD_THYXJ", CtrlName = "txtTHYXJ", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 20, DefaultValue = "0")]
        public string XLXSBJDXTHDZQD_THYXJ
        {
            get { return _XLXSBJDXTHDZQD_THYXJ; }
            set { _XLXSBJDXTHDZQD_THYXJ = value; }
        }

        // Model before substitution, at most 500 characters. It pairs with the THH model column
        // below, which holds the value after.
        private string _XLXSBJDXTHDZQD_THQXHZF;
        [ColumnMap(DbTitle = "替换前型号", DbField = "XLXSBJDXTHDZQD_THQXHZF", CtrlName = "txtTHQXHZF", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 500, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_THQXHZF
        {
            get { return _XLXSBJDXTHDZQD_THQXHZF; }
            set { _XLXSBJDXTHDZQD_THQXHZF = value; }
        }

        private string _XLXSBJDXTHDZQD_THHXHZF;
        [ColumnMap(DbTitle = "替换后型号", DbField = "XLXSBJDXTHDZQD_THHXHZF", CtrlName = "txtTHHXHZF", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 500, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_THHXHZF
        {
            get { return _XLXSBJDXTHDZQD_THHXHZF; }
            set { _XLXSBJDXTHDZQD_THHXHZF = value; }
        }

        // Specification before substitution, paired with THHGGZF for the value after. Both allow
        // 500 characters.
        private string _XLXSBJDXTHDZQD_THQGGZF;
        [ColumnMap(DbTitle = "替换前规格", DbField = "XLXSBJDXTHDZQD_THQGGZF", CtrlName = "txtTHQGGZF", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 500, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_THQGGZF
        {
            get { return _XLXSBJDXTHDZQD_THQGGZF; }
            set { _XLXSBJDXTHDZQD_THQGGZF = value; }
        }

        private string _XLXSBJDXTHDZQD_THHGGZF;
        [ColumnMap(DbTitle = "替换后规格", DbField = "XLXSBJDXTHDZQD_THHGGZF", CtrlName = "txtTHHGGZF", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 500, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_THHGGZF
        {
            get { return _XLXSBJDXTHDZQD_THHGGZF; }
            set { _XLXSBJDXTHDZQD_THHGGZF = value; }
        }

        // Voltage grade before substitution, paired with THHDYDJZF for the value after. Both are
        // limited to 200 characters, unlike the 500 allowed for model and specification.
        private string _XLXSBJDXTHDZQD_THQDYDJZF;
        [ColumnMap(DbTitle = "替换前电压等级", DbField = "XLXSBJDXTHDZQD_THQDYDJZF", CtrlName = "txtTHQDYDJZF", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 200, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_THQDYDJZF
        {
            get { return _XLXSBJDXTHDZQD_THQDYDJZF; }
            set { _XLXSBJDXTHDZQD_THQDYDJZF = value; }
        }

        private string _XLXSBJDXTHDZQD_THHDYDJZF;
        [ColumnMap(DbTitle = "替换后电压等级", DbField = "XLXSBJDXTHDZQD_THHDYDJZF", CtrlName = "txtTHHDYDJZF", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 200, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_THHDYDJZF
        {
            get { return _XLXSBJDXTHDZQD_THHDYDJZF; }
            set { _XLXSBJDXTHDZQD_THHDYDJZF = value; }
        }

        // Remark column, the longest here at 2000 characters.
        private string _XLXSBJDXTHDZQD_BZ;
        [ColumnMap(DbTitle = "备注", DbField = "XLXSBJDXTHDZQD_BZ", CtrlName = "txtBZ", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 2000, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_BZ
        {
            get { return _XLXSBJDXTHDZQD_BZ; }
            set { _XLXSBJDXTHDZQD_BZ = value; }
        }

        // Name of the maintainer, at most 30 characters. The next two properties hold the employee
        // number (10 characters) and the maintenance time.
        private string _XLXSBJDXTHDZQD_WHR;
        [ColumnMap(DbTitle = "维护人", DbField = "XLXSBJDXTHDZQD_WHR", CtrlName = "txtWHR", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 30, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_WHR
        {
            get { return _XLXSBJDXTHDZQD_WHR; }
            set { _XLXSBJDXTHDZQD_WHR = value; }
        }

        private string _XLXSBJDXTHDZQD_WHRID;
        [ColumnMap(DbTitle = "维护人工号", DbField = "XLXSBJDXTHDZQD_WHRID", CtrlName = "txtWHRID", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 10, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_WHRID
        {
            get { return _XLXSBJDXTHDZQD_WHRID; }
            set { _XLXSBJDXTHDZQD_WHRID = value; }
        }

        // The ColumnMap marks this column as DateTime with length 18, while the property itself is
        // a string. Any conversion between the two is left to the mapping framework.
        private string _XLXSBJDXTHDZQD_WHSJ;
        [ColumnMap(DbTitle = "维护时间", DbField = "XLXSBJDXTHDZQD_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime,
            IsKey = false, IsAllowNull = true, Length = 18, DefaultValue = "")]
        public string XLXSBJDXTHDZQD_WHSJ
        {
            get { return _XLXSBJDXTHDZQD_WHSJ; }
            set { _XLXSBJDXTHDZQD_WHSJ = value; }
        }

        // One-character flag titled as pre-training, defaulting to "N". Because the selects also
        // map a stored null to "N", reads see "N" in both cases.
        private string _XLXSBJDXTHDZQD_SFYXL;
        [ColumnMap(DbTitle = "是否预训练", DbField = "XLXSBJDXTHDZQD_SFYXL", CtrlName = "txtSFYXL", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 1, DefaultValue = "N")]
        public string XLXSBJDXTHDZQD_SFYXL
        {
            get { return _XLXSBJDXTHDZQD_SFYXL; }
            set { _XLXSBJDXTHDZQD_SFYXL = value; }
        }

        // One-character disable flag, defaulting to "N", with the same null-to-"N" mapping on
        // read. The disable and enable date columns have no property, and insert always sets them
        // to null.
        private string _XLXSBJDXTHDZQD_TYBZ;
        [ColumnMap(DbTitle = "停用", DbField = "XLXSBJDXTHDZQD_TYBZ", CtrlName = "txtTYBZ", Type = FieldType.String,
            IsKey = false, IsAllowNull = true, Length = 1, DefaultValue = "N")]
        public string XLXSBJDXTHDZQD_TYBZ
        {
            get { return _XLXSBJDXTHDZQD_TYBZ; }
            set { _XLXSBJDXTHDZQD_TYBZ = value; }
        }
    }
}

/*
 * Maps rows of table XLXSBJDXTHDZQD, a numbered list of before-and-after model string pairs, onto
 * an EntityManager entity for the DBERP database. The TableMap attribute supplies the SQL for
 * listing, loading, updating, inserting and deleting rows. Each ColumnMapAttribute ties one string
 * property to its column, its screen control and its declared default. A row is addressed by the
 * pair of sequence number and replacement type, and every statement uses :name placeholders that
 * match the property names.
 */
using System;
#region N_TIS Using Block

using BraraRia.N_MODEL.Page;


#endregion


using System.Linq;
using System.Web;
namespace BraraRia.CableSalesQuote
{
    // The list query shows only rows whose type is 'XHZZTH', in sequence order. Update rewrites
    // the two model strings and the maintainer details but neither key, so moving a row to another
    // sequence or type takes a delete and an insert. Insert also stores the constant '0.5' in
    // XLXSBJDXTHDZQD_THYXJ, a column that no property maps.
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDXTHDZQD", Umid = 100860043, IsWorkFlow = false, IsAttach = false, QuerySelSql = @"select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF,  XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='XHZZTH' order by XLXSBJDXTHDZQD_XH ", EntitySelSql = @"select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF,  XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ from XLXSBJDXTHDZQD  where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX ", UpdateSql = @"update XLXSBJDXTHDZQD set XLXSBJDXTHDZQD_THQGGZF=:XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF=:XLXSBJDXTHDZQD_THHGGZF,  XLXSBJDXTHDZQD_WHR= :XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID= :XLXSBJDXTHDZQD_WHRID, XLXSBJDXTHDZQD_WHSJ= :XLXSBJDXTHDZQD_WHSJ  where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX ", InsertSql = @"insert into XLXSBJDXTHDZQD(XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THYXJ,  XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF, XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ) values(:XLXSBJDXTHDZQD_XH, :XLXSBJDXTHDZQD_THLX, '0.5',  :XLXSBJDXTHDZQD_THQGGZF, :XLXSBJDXTHDZQD_THHGGZF, :XLXSBJDXTHDZQD_WHR, :XLXSBJDXTHDZQD_WHRID, :XLXSBJDXTHDZQD_WHSJ) ", DeleteSql = @"delete from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX ")]
    public class ConductorReplacement : EntityManager
    {

        #region*****Entity Props*****
        // First key column, at most 8 characters, with a declared default of "0"; new rows of one
        // type need distinct values here, or they share a key.
        private string _XLXSBJDXTHDZQD_XH;
        [ColumnMapAttribute(DbField = "XLXSBJDXTHDZQD_XH", CtrlName = "txtXH", Type = FieldType.String, DbTitle = "序号", DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDXTHDZQD_XH
        {
            get { return _XLXSBJDXTHDZQD_XH; }
            set { _XLXSBJDXTHDZQD_XH = value; }
        }

        // Second key column. Its default 'XHZZTH' is the value the list query filters on, so rows
        // of any other type can still be loaded by key but never appear in the list.
        private string _XLXSBJDXTHDZQD_THLX;
        [ColumnMapAttribute(DbField = "XLXSBJDXTHDZQD_THLX", CtrlName = "txtTHLX", Type = FieldType.String, DbTitle = "替换类型", DefaultValue = "XHZZTH", IsAllowNull = false, IsKey = true, Length = 20)]
        public string XLXSBJDXTHDZQD_THLX
        {
            get { return _XLXSBJDXTHDZQD_THLX; }
            set { _XLXSBJDXTHDZQD_THLX = value; }
        }

        // The model string before replacement, paired with the after-replacement string below;
        // both may be null and both are overwritten on every update.
        private string _XLXSBJDXTHDZQD_THQGGZF;
        [ColumnMapAttribute(DbField = "XLXSBJDXTHDZQD_THQGGZF", CtrlName = "txtTHQGGZF", Type = FieldType.String, DbTitle = "替换前型号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 500)]
        public string XLXSBJDXTHDZQD_THQGGZF
        {
            get { return _XLXSBJDXTHDZQD_THQGGZF; }
            set { _XLXSBJDXTHDZQD_THQGGZF = value; }
        }

        private string _XLXSBJDXTHDZQD_THHGGZF;
        [ColumnMapAttribute(DbField = "XLXSBJDXTHDZQD_THHGGZF", CtrlName = "txtTHHGGZF", Type = FieldType.String, DbTitle = "替换后型号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 500)]
        public string XLXSBJDXTHDZQD_THHGGZF
        {
            get { return _XLXSBJDXTHDZQD_THHGGZF; }
            set { _XLXSBJDXTHDZQD_THHGGZF = value; }
        }

        // The maintainer name, the ID below and the time are written by both insert and update, so
        // each save replaces the previous maintainer details with what these properties hold.
        private string _XLXSBJDXTHDZQD_WHR;
        [ColumnMapAttribute(DbField = "XLXSBJDXTHDZQD_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDXTHDZQD_WHR
        {
            get { return _XLXSBJDXTHDZQD_WHR; }
            set { _XLXSBJDXTHDZQD_WHR = value; }
        }

        private string _XLXSBJDXTHDZQD_WHRID;
        [ColumnMapAttribute(DbField = "XLXSBJDXTHDZQD_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDXTHDZQD_WHRID
        {
            get { return _XLXSBJDXTHDZQD_WHRID; }
            set { _XLXSBJDXTHDZQD_WHRID = value; }
        }

        private string _XLXSBJDXTHDZQD_WHSJ;
        // The time is kept as a string of up to 18 characters, even though the field type is
        // DateTime.
        [ColumnMapAttribute(DbField = "XLXSBJDXTHDZQD_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLXSBJDXTHDZQD_WHSJ
        {
            get { return _XLXSBJDXTHDZQD_WHSJ; }
            set { _XLXSBJDXTHDZQD_WHSJ = value; }
        }
        #endregion



    }
}

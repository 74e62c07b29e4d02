/*
 * Maps rows of the XLXSBJDYZZ4 table onto an EntityManager subclass: the TableMap attribute
 * carries the select, update, insert and delete SQL, and each ColumnMap attribute ties a string
 * property to a column, a title and a control name. The SQL parameters such as :XLXSBJDYZZ4_JGBID
 * use the same names as the properties. UpdateSql also takes :OLD_XLXSBJDYZZ4_XLXHID, so the old
 * model ID must be set before an update. InsertSql filters on 1 <> 1, so it returns no rows and
 * only the column set. Every property holds plain text with no checks, numbers and times included.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    // Price-factor values keyed by price list, factor and cable model.
    [TableMap(
        DB = "DBERP",
        DbTableName = "XLXSBJDYZZ4",
        Umid = 100860028,
        IsAttach = false,
        IsWorkFlow = false,
        UseWhr = false,
        QuerySelSql = "select XLXSBJDYZZ4_JGBID, XLXSBJDYZZ4_YZID, XLXSBJDYZZ4_XLXHID, XLXSBJDYZZ4_YZZ, XLXSBJDYZZ4_WHR, XLXSBJDYZZ4_WHRID, XLXSBJDYZZ4_WHSJ " +
                        "from XLXSBJDYZZ4 " +
                        "where 1=1 ",
        EntitySelSql = " select XLXSBJDYZZ4_JGBID, XLXSBJDYZZ4_YZID, XLXSTZYZ_JJFS, XLXSBJDYZZ4_XLXHID, " +
                        "    XLXSBJDYZZ4_YZZ, XLXSBJDYZZ4_WHR, XLXSBJDYZZ4_WHRID, XLXSBJDYZZ4_WHSJ " +
                        " from XLXSBJDYZZ4 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ4_YZID and XLXSTZYZ_MXBH='BJD' " +
                        " where XLXSBJDYZZ4_JGBID =:XLXSBJDYZZ4_JGBID and XLXSBJDYZZ4_YZID =:XLXSBJDYZZ4_YZID and XLXSBJDYZZ4_XLXHID=:XLXSBJDYZZ4_XLXHID",
        UpdateSql = " update XLXSBJDYZZ4 " +
                    " set XLXSBJDYZZ4_JGBID = :XLXSBJDYZZ4_JGBID, XLXSBJDYZZ4_XLXHID=:XLXSBJDYZZ4_XLXHID,  " +
                    " XLXSBJDYZZ4_WHR= :XLXSBJDYZZ4_WHR, XLXSBJDYZZ4_WHRID = :XLXSBJDYZZ4_WHRID, XLXSBJDYZZ4_WHSJ=:XLXSBJDYZZ4_WHSJ " +
                    " where XLXSBJDYZZ4_JGBID =:XLXSBJDYZZ4_JGBID and XLXSBJDYZZ4_XLXHID=:OLD_XLXSBJDYZZ4_XLXHID ",
        InsertSql = " select XLXSBJDYZZ4_JGBID from XLXSBJDYZZ4 where 1 <> 1 ",
        DeleteSql = " delete from XLXSBJDYZZ4 where XLXSBJDYZZ4_JGBID =:XLXSBJDYZZ4_JGBID and XLXSBJDYZZ4_XLXHID=:XLXSBJDYZZ4_XLXHID "
        )]
    public class PriceFactorByModelEntity : EntityManager
    {
        /// <summary>
        /// 价格表编号
        /// </summary>
        private string _XLXSBJDYZZ4_JGBID;
        // JGBID is one of three key columns. EntitySelSql, UpdateSql and DeleteSql all filter on
        // it, and the mapping forbids null and allows at most 8 characters.
        [ColumnMap(
            DbField = "XLXSBJDYZZ4_JGBID",
            CtrlName = "txtJGBID",
            DbTitle = "调价表编号",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = false,
            IsKey = true,
            Length = 8)]
        public string XLXSBJDYZZ4_JGBID
        {
            get { return _XLXSBJDYZZ4_JGBID; }
            set { _XLXSBJDYZZ4_JGBID = value; }
        }

        private string _XLXSBJDYZZ4_YZID;
        // YZID is a key that allows null. EntitySelSql filters on it and joins XLXSTZYZ on it, but
        // the where clauses of UpdateSql and DeleteSql do not use it.
        [ColumnMap(
            DbField = "XLXSBJDYZZ4_YZID",
            CtrlName = "cbxYZID",
            DbTitle = "调价因子编码",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = true,
            Length = 10)]
        public string XLXSBJDYZZ4_YZID
        {
            get { return _XLXSBJDYZZ4_YZID; }
            set { _XLXSBJDYZZ4_YZID = value; }
        }

        // Holds the factor ID as it was before an edit; no SQL shown here reads it.
        private string _OLD_XLXSBJDYZZ4_YZID;
        [ColumnMap(
            DbField = "OLD_XLXSBJDYZZ4_YZID",
            CtrlName = "txtOLD_YZID",
            DbTitle = "原调价因子编码",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = false,
            Length = 10)]
        public string OLD_XLXSBJDYZZ4_YZID
        {
            get { return _OLD_XLXSBJDYZZ4_YZID; }
            set { _OLD_XLXSBJDYZZ4_YZID = value; }
        }


        private string _XLXSBJDYZZ4_XLXHID;
        // In UpdateSql this parameter gives the new model ID written to the row, while the row
        // itself is found through the OLD_ value. DeleteSql matches on this current value instead.
        [ColumnMap(
            DbField = "XLXSBJDYZZ4_XLXHID",
            CtrlName = "CableModelCombo",
            DbTitle = "线缆型号ID",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = false,
            IsKey = true,
            Length = 40)]
        public string XLXSBJDYZZ4_XLXHID
        {
            get { return _XLXSBJDYZZ4_XLXHID; }
            set { _XLXSBJDYZZ4_XLXHID = value; }
        }

        // Feeds :OLD_XLXSBJDYZZ4_XLXHID in UpdateSql so the row can be found after the model ID
        // changes.
        private string _OLD_XLXSBJDYZZ4_XLXHID;
        // It must hold the model ID as loaded, before any edit. For example, to move a row from
        // model A to model B, set OLD_XLXSBJDYZZ4_XLXHID to A and XLXSBJDYZZ4_XLXHID to B, with
        // JGBID unchanged.
        [ColumnMap(
            DbField = "OLD_XLXSBJDYZZ4_XLXHID",
            CtrlName = "txtOLD_XLXHID",
            DbTitle = "原线缆型号ID",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = false,
            Length = 40)]
        public string OLD_XLXSBJDYZZ4_XLXHID
        {
            get { return _OLD_XLXSBJDYZZ4_XLXHID; }
            set { _OLD_XLXSBJDYZZ4_XLXHID = value; }
        }

        // Comes from the joined XLXSTZYZ table and is only read; UpdateSql does not write it back.
        private string _XLXSTZYZ_JJFS;
        // Because the join is a left join, this value is null when no XLXSTZYZ row has the same
        // factor ID and MXBH 'BJD'.
        [ColumnMap(
            DbField = "XLXSTZYZ_JJFS",
            CtrlName = "cbxJJFS",
            DbTitle = "调价方式",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = false,
            Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            get { return _XLXSTZYZ_JJFS; }
            set { _XLXSTZYZ_JJFS = value; }
        }

        /// <summary>
        /// 因子值
        /// </summary>
        private string _XLXSBJDYZZ4_YZZ;
        // The value is declared Decimal but held as a string; Length 0 gives no length limit.
        [ColumnMap(
            DbField = "XLXSBJDYZZ4_YZZ",
            CtrlName = "txtYZZ",
            Type = FieldType.Number,
            DbTitle = "因子值",
            DefaultValue = "0",
            IsAllowNull = true,
            IsKey = false,
            Length = 0)]
        public string XLXSBJDYZZ4_YZZ
        {
            // The property does no conversion, so code that computes with the factor must parse
            // this text itself. The mapped default is the text "0".
            get { return _XLXSBJDYZZ4_YZZ; }
            set { _XLXSBJDYZZ4_YZZ = value; }
        }

        /// <summary>
        /// 维护人
        /// </summary>
        private string _XLXSBJDYZZ4_WHR;
        // UpdateSql writes WHR, WHRID and WHSJ along with JGBID and the model ID, so any of these
        // left unset is written as it stands.
        [ColumnMap(
            DbField = "XLXSBJDYZZ4_WHR",
            CtrlName = "txtWHR",
            DbTitle = "维护人",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = false,
            Length = 30)]
        public string XLXSBJDYZZ4_WHR
        {
            get { return _XLXSBJDYZZ4_WHR; }
            set { _XLXSBJDYZZ4_WHR = value; }
        }

        /// <summary>
        /// 维护人ID
        /// </summary>
        private string _XLXSBJDYZZ4_WHRID;
        [ColumnMap(
            DbField = "XLXSBJDYZZ4_WHRID",
            CtrlName = "txtWHRID",
            DbTitle = "维护人工号",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = false,
            Length = 10)]
        public string XLXSBJDYZZ4_WHRID
        {
            get { return _XLXSBJDYZZ4_WHRID; }
            set { _XLXSBJDYZZ4_WHRID = value; }
        }

        /// <summary>
        /// 维护时间
        /// </summary>
        private string _XLXSBJDYZZ4_WHSJ;
        // The mapping types this column as DateTime, but the property holds a string of up to 10
        // characters and passes on whatever text it is given.
        [ColumnMap(
            DbField = "XLXSBJDYZZ4_WHSJ",
            CtrlName = "MakeTimeBox",
            DbTitle = "维护时间",
            Type = FieldType.DateTime,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = false,
            Length = 10)]
        public string XLXSBJDYZZ4_WHSJ
        {
            get { return _XLXSBJDYZZ4_WHSJ; }
            set { _XLXSBJDYZZ4_WHSJ = value; }
        }
    }
}

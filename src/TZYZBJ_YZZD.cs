/*
 * Maps one row of XLXSBJDYZZD onto properties the EntityManager base reads and writes. A row is a
 * factor value keyed by table id, factor id, cable colour id and an upper and lower main-core
 * section bound. TableMap supplies the list, load, update and delete SQL. Each ColumnMap ties a
 * property to a database field, a page control name, a type, a default value and a key flag. The
 * OLD_ properties carry earlier key values that UpdateSql's where clause matches, so an edit can
 * change key columns. XLXSTZYZ_JJFS is filled only by the join in EntitySelSql.
 */
using System;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单因子值实体
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZD", Umid = 100860085, IsWorkFlow = false,IsAttach=false,UseWhr=false,
QuerySelSql=@"select XLXSBJDYZZD_JGBID, XLXSBJDYZZD_YZID, XLXSBJDYZZD_XLYSID,XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX, XLXSBJDYZZD_YZZ, XLXSBJDYZZD_WHR, XLXSBJDYZZD_WHRID, XLXSBJDYZZD_WHSJ 
from XLXSBJDYZZD 
where 1=1 ",
     
EntitySelSql=@" select XLXSBJDYZZD_JGBID, XLXSBJDYZZD_YZID, XLXSTZYZ_JJFS, XLXSBJDYZZD_XLYSID,XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX, 
XLXSBJDYZZD_YZZ, XLXSBJDYZZD_WHR, XLXSBJDYZZD_WHRID, XLXSBJDYZZD_WHSJ 
from XLXSBJDYZZD left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZD_YZID and XLXSTZYZ_MXBH='BJD' 
where XLXSBJDYZZD_JGBID =:XLXSBJDYZZD_JGBID and XLXSBJDYZZD_YZID =:XLXSBJDYZZD_YZID and XLXSBJDYZZD_XLYSID=:XLXSBJDYZZD_XLYSID  and XLXSBJDYZZD_ZXJMSX=:XLXSBJDYZZD_ZXJMSX and XLXSBJDYZZD_ZXJMXX=:XLXSBJDYZZD_ZXJMXX",
UpdateSql = @" update XLXSBJDYZZD 
set XLXSBJDYZZD_JGBID = :XLXSBJDYZZD_JGBID, XLXSBJDYZZD_XLYSID=:XLXSBJDYZZD_XLYSID,   XLXSBJDYZZD_ZXJMSX=:XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX=:XLXSBJDYZZD_ZXJMXX, XLXSBJDYZZD_WHR= :XLXSBJDYZZD_WHR, XLXSBJDYZZD_WHRID = :XLXSBJDYZZD_WHRID, XLXSBJDYZZD_WHSJ=:XLXSBJDYZZD_WHSJ 
where XLXSBJDYZZD_JGBID =:XLXSBJDYZZD_JGBID and XLXSBJDYZZD_XLYSID=:OLD_XLXSBJDYZZD_XLYSID  and XLXSBJDYZZD_ZXJMSX=:OLD_XLXSBJDYZZD_ZXJMSX and XLXSBJDYZZD_ZXJMXX=:OLD_XLXSBJDYZZD_ZXJMXX  ",

       InsertSql = @" select XLXSBJDYZZD_JGBID from XLXSBJDYZZD where 1 <> 1 ",
        DeleteSql = @" delete from XLXSBJDYZZD where XLXSBJDYZZD_JGBID =:XLXSBJDYZZD_JGBID and XLXSBJDYZZD_XLYSID=:XLXSBJDYZZD_XLYSID and XLXSBJDYZZD_ZXJMSX=:XLXSBJDYZZD_ZXJMSX and XLXSBJDYZZD_ZXJMXX=:XLXSBJDYZZD_ZXJMXX ")]
    public class TZYZBJ_YZZD : EntityManager
    {



        // Table id: required, up to 8 characters, and matched by every parameterised statement.
        // UpdateSql sets it and also matches on it, so an update keeps a row under the same table
        // id.
        private String _XLXSBJDYZZD_JGBID;
        /// <summary>
        /// 调价表编号
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public String XLXSBJDYZZD_JGBID
        {
            get
            {
                return this._XLXSBJDYZZD_JGBID;
            }

            set
            {
                this._XLXSBJDYZZD_JGBID = value;

            }
        }

        // Factor id: EntitySelSql loads by it and joins XLXSTZYZ on it. UpdateSql and DeleteSql
        // match by table id, colour and section bounds only.
        private String _XLXSBJDYZZD_YZID;
        /// <summary>
        /// 调价因子编码
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public String XLXSBJDYZZD_YZID
        {
            get
            {
                return this._XLXSBJDYZZD_YZID;
            }

            set
            {
                this._XLXSBJDYZZD_YZID = value;

            }
        }


        // Earlier factor id, bound to the txtOLD_YZID control; like every OLD_ field it is not a
        // key.
        private String _OLD_XLXSBJDYZZD_YZID;
        /// <summary>
        /// 原调价因子编码
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSBJDYZZD_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String OLD_XLXSBJDYZZD_YZID
        {
            get
            {
                return this._OLD_XLXSBJDYZZD_YZID;
            }

            set
            {
                this._OLD_XLXSBJDYZZD_YZID = value;

            }
        }

        // Colour id: a required key. EntitySelSql and DeleteSql match its current value, while
        // UpdateSql writes it as the new value and finds the row through OLD_XLXSBJDYZZD_XLYSID.
        private String _XLXSBJDYZZD_XLYSID;
        /// <summary>
        /// 线缆颜色ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_XLYSID", CtrlName = "cbxXLYSID", DbTitle = "线缆颜色ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 10)]
        public String XLXSBJDYZZD_XLYSID
        {
            get
            {
                return this._XLXSBJDYZZD_XLYSID;
            }

            set
            {
                this._XLXSBJDYZZD_XLYSID = value;

            }
        }


        // Earlier colour id, supplied as UpdateSql's :OLD_XLXSBJDYZZD_XLYSID. Example: with old
        // values C1, 35 and 16 and new colour C2 under table T1, the update finds the T1/C1/35/16
        // row and rewrites its colour to C2.
        private String _OLD_XLXSBJDYZZD_XLYSID;
        /// <summary>
        /// 原线缆颜色ID
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSBJDYZZD_XLYSID", CtrlName = "txtOLD_XLYSID", DbTitle = "原线缆颜色ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String OLD_XLXSBJDYZZD_XLYSID
        {
            get
            {
                return this._OLD_XLXSBJDYZZD_XLYSID;
            }

            set
            {
                this._OLD_XLXSBJDYZZD_XLYSID = value;

            }
        }


        // Main-core section upper bound: declared Number with default 0 but held as a string. As a
        // key, it separates rows that share table and colour.
        private String _XLXSBJDYZZD_ZXJMSX;
        /// <summary>
        /// 主芯截面上限
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_ZXJMSX", CtrlName = "txtZXJMSX", Type = FieldType.Number, DbTitle = "主芯截面上限", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 0)]
        public String XLXSBJDYZZD_ZXJMSX
        {
            get
            {
                return this._XLXSBJDYZZD_ZXJMSX;
            }

            set
            {
                this._XLXSBJDYZZD_ZXJMSX = value;

            }
        }

        // Earlier upper bound for UpdateSql's where clause; declared String with length 22, unlike
        // the Number-typed current bound.
        private String _OLD_XLXSBJDYZZD_ZXJMSX;
        /// <summary>
        /// 原主芯截面上限
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSBJDYZZD_ZXJMSX", CtrlName = "txtOLD_ZXJMSX", Type = FieldType.String, DbTitle = "原主芯截面上限", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 22)]
        public String OLD_XLXSBJDYZZD_ZXJMSX
        {
            get
            {
                return this._OLD_XLXSBJDYZZD_ZXJMSX;
            }

            set
            {
                this._OLD_XLXSBJDYZZD_ZXJMSX = value;

            }
        }


        // Lower bound, paired with the upper bound. EntitySelSql and DeleteSql need both to match
        // exactly, so a band of 16 to 35 is reached only by those two values.
        private String _XLXSBJDYZZD_ZXJMXX;
        /// <summary>
        /// 主芯截面下限
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_ZXJMXX", CtrlName = "txtZXJMXX", Type = FieldType.Number, DbTitle = "主芯截面下限", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 0)]
        public String XLXSBJDYZZD_ZXJMXX
        {
            get
            {
                return this._XLXSBJDYZZD_ZXJMXX;
            }

            set
            {
                this._XLXSBJDYZZD_ZXJMXX = value;

            }
        }

        // Earlier lower bound. Together with the other OLD_ values it lets an edit move a band:
        // old 16/35 with new 25/50 finds the 16/35 row and rewrites it as 25/50.
        private String _OLD_XLXSBJDYZZD_ZXJMXX;
        /// <summary>
        /// 原主芯截面下限
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSBJDYZZD_ZXJMXX", CtrlName = "txtOLD_ZXJMXX", Type = FieldType.String, DbTitle = "原主芯截面下限", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 22)]
        public String OLD_XLXSBJDYZZD_ZXJMXX
        {
            get
            {
                return this._OLD_XLXSBJDYZZD_ZXJMXX;
            }

            set
            {
                this._OLD_XLXSBJDYZZD_ZXJMXX = value;

            }
        }


        // Pricing method from XLXSTZYZ, read only through EntitySelSql's left join on the factor
        // id with MXBH 'BJD'. When no factor row matches, the join yields null. It is not a
        // XLXSBJDYZZD column and is written by no statement.
        private String _XLXSTZYZ_JJFS;
        /// <summary>
        /// 调价方式
        /// </summary>
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public String XLXSTZYZ_JJFS
        {
            get
            {
                return this._XLXSTZYZ_JJFS;
            }

            set
            {
                this._XLXSTZYZ_JJFS = value;

            }
        }

        // Factor value, declared Number with default 0 and held as a string; both select
        // statements read it.
        private String _XLXSBJDYZZD_YZZ;
        /// <summary>
        /// 因子值
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public String XLXSBJDYZZD_YZZ
        {
            get
            {
                return this._XLXSBJDYZZD_YZZ;
            }

            set
            {
                this._XLXSBJDYZZD_YZZ = value;

            }
        }

        // Maintainer name, up to 30 characters; UpdateSql sets it together with WHRID and WHSJ.
        private String _XLXSBJDYZZD_WHR;
        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = default(FieldType), DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public String XLXSBJDYZZD_WHR
        {
            get
            {
                return this._XLXSBJDYZZD_WHR;
            }

            set
            {
                this._XLXSBJDYZZD_WHR = value;

            }
        }

        // Maintainer staff number, up to 10 characters.
        private String _XLXSBJDYZZD_WHRID;
        /// <summary>
        /// 维护人工号
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSBJDYZZD_WHRID
        {
            get
            {
                return this._XLXSBJDYZZD_WHRID;
            }

            set
            {
                this._XLXSBJDYZZD_WHRID = value;

            }
        }

        // Maintenance time: declared DateTime while the property is a string, and this class does
        // no parsing of its own.
        private String _XLXSBJDYZZD_WHSJ;
        /// <summary>
        /// 维护时间
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZD_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSBJDYZZD_WHSJ
        {
            get
            {
                return this._XLXSBJDYZZD_WHSJ;
            }

            set
            {
                this._XLXSBJDYZZD_WHSJ = value;

            }
        }






    }



}

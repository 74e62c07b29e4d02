/*
 * Maps rows of table XLXSBJDYZZK, which hold a factor value for a price table, conductor type and
 * voltage level, onto an EntityManager entity. Loading one row matches those three plus the factor
 * ID, and it left-joins XLXSTZYZ, restricted to MXBH 'BJD', to fetch the factor's pricing method.
 * Update finds its row through the OLD_ conductor-type and voltage-level properties, so an edit
 * can move a row to a new type or level. The insert statement is a select whose condition is never
 * true, so it writes and returns nothing.
 */
using System;
using BraraRia.N_MODEL.Common;
using BraraRia.N_MODEL.Page;
using System.Data.SqlClient;
using BraraRia.N_MODEL.Public;
using BraraRia.N_MODEL.WorkFlow;
using BraraRia.N_MODEL.Engin;
using System.Web.UI.WebControls;
#region N_TIS Using Block


#endregion

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The list query filters nothing by itself (where 1=1) and returns the factor value but not
    /// the pricing method. Delete matches price table, conductor type and voltage level, so it
    /// removes every factor row for that combination. Update sets the price-table ID to the value
    /// it matches on, so that ID never changes, and it replaces a missing factor value with 0.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZK", Umid = 100860152, IsWorkFlow = false, IsAttach = false, UseWhr = false,
 QuerySelSql = @"select XLXSBJDYZZK_JGBID, XLXSBJDYZZK_DTLX,XLXSBJDYZZK_DYDJID,  
 XLXSBJDYZZK_YZID, XLXSBJDYZZK_YZZ, XLXSBJDYZZK_WHR, XLXSBJDYZZK_WHRID, XLXSBJDYZZK_WHSJ 
 from XLXSBJDYZZK 
 where 1=1 ",
EntitySelSql = @" select XLXSBJDYZZK_JGBID, XLXSBJDYZZK_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZK_DTLX,XLXSBJDYZZK_DYDJID,   XLXSBJDYZZK_YZZ, XLXSBJDYZZK_WHR, XLXSBJDYZZK_WHRID, XLXSBJDYZZK_WHSJ  from XLXSBJDYZZK left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZK_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID and XLXSBJDYZZK_YZID =:XLXSBJDYZZK_YZID   and XLXSBJDYZZK_DTLX=:XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID=:XLXSBJDYZZK_DYDJID ",
UpdateSql = @" update XLXSBJDYZZK  set XLXSBJDYZZK_JGBID = :XLXSBJDYZZK_JGBID,  XLXSBJDYZZK_DTLX=:XLXSBJDYZZK_DTLX , XLXSBJDYZZK_DYDJID=:XLXSBJDYZZK_DYDJID, XLXSBJDYZZK_YZZ=isnull(:XLXSBJDYZZK_YZZ,0),  XLXSBJDYZZK_WHR=:XLXSBJDYZZK_WHR, XLXSBJDYZZK_WHRID=:XLXSBJDYZZK_WHRID, XLXSBJDYZZK_WHSJ=:XLXSBJDYZZK_WHSJ  where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID  and XLXSBJDYZZK_DTLX=:OLD_XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID=:OLD_XLXSBJDYZZK_DYDJID ",
InsertSql = @" select XLXSBJDYZZK_JGBID from XLXSBJDYZZK where 1 <> 1 ",
DeleteSql = @" delete from XLXSBJDYZZK where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID  and XLXSBJDYZZK_DTLX=:XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID=:XLXSBJDYZZK_DYDJID  "
 )]
    public class VoltageAdjustmentFactor : EntityManager
    {
        #region*****Entity Props*****
        #region XLXSBJDYZZK_JGBID
        // Key column that no statement here changes; every row lookup, update and delete filters
        // on it.
        private string _XLXSBJDYZZK_JGBID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDYZZK_JGBID
        {
            get
            {
                return _XLXSBJDYZZK_JGBID;
            }
            set
            {
                _XLXSBJDYZZK_JGBID = value;
            }
        }
        #endregion
        #region XLXSBJDYZZK_DTLX
        // Key column; update writes this new value and finds the row by OLD_XLXSBJDYZZK_DTLX. With
        // new value 'B' and old value 'A', the price table's row for 'A' at the same voltage level
        // moves to 'B'.
        private string _XLXSBJDYZZK_DTLX;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_DTLX", CtrlName = "ConductorTypeBox", DbTitle = "导体类型", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJDYZZK_DTLX
        {
            get
            {
                return _XLXSBJDYZZK_DTLX;
            }
            set
            {
                _XLXSBJDYZZK_DTLX = value;
            }
        }
        #endregion
        #region OLD_XLXSBJDYZZK_DTLX
        // Must carry the conductor type as it was loaded. Left null, the update's comparison with
        // null matches no row and the edit is lost. Hidden from printing.
        private string _OLD_XLXSBJDYZZK_DTLX;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZK_DTLX", CtrlName = "txtOLD_DTLX", DbTitle = "原导体类型", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OLD_XLXSBJDYZZK_DTLX
        {
            get
            {
                return _OLD_XLXSBJDYZZK_DTLX;
            }
            set
            {
                _OLD_XLXSBJDYZZK_DTLX = value;
            }
        }
        #endregion
        #region XLXSBJDYZZK_DYDJID
        // Key column that update handles like the conductor type, writing this value and finding
        // the row through OLD_XLXSBJDYZZK_DYDJID.
        private string _XLXSBJDYZZK_DYDJID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_DYDJID", CtrlName = "VoltageLevelBox", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLXSBJDYZZK_DYDJID
        {
            get
            {
                return _XLXSBJDYZZK_DYDJID;
            }
            set
            {
                _XLXSBJDYZZK_DYDJID = value;
            }
        }
        #endregion
        #region OLD_XLXSBJDYZZK_DYDJID
        // Must carry the voltage level as it was loaded, for the same reason as the old conductor
        // type.
        private string _OLD_XLXSBJDYZZK_DYDJID;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZK_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OLD_XLXSBJDYZZK_DYDJID
        {
            get
            {
                return _OLD_XLXSBJDYZZK_DYDJID;
            }
            set
            {
                _OLD_XLXSBJDYZZK_DYDJID = value;
            }
        }
        #endregion
        #region XLXSBJDYZZK_YZID
        // Needed to load one row and to join the pricing method, but update never sets it, so
        // changing it here is not saved.
        private string _XLXSBJDYZZK_YZID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZK_YZID
        {
            get
            {
                return _XLXSBJDYZZK_YZID;
            }
            set
            {
                _XLXSBJDYZZK_YZID = value;
            }
        }
        #endregion
        #region OLD_XLXSBJDYZZK_YZID
        private string _OLD_XLXSBJDYZZK_YZID;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZK_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZK_YZID
        {
            get
            {
                return _OLD_XLXSBJDYZZK_YZID;
            }
            set
            {
                _OLD_XLXSBJDYZZK_YZID = value;
            }
        }
        #endregion
        #region XLXSTZYZ_JJFS
        // Read-only for this entity. It comes only from the joined XLXSTZYZ row when one row is
        // loaded, so it is null when no factor with MXBH 'BJD' matches, and no statement writes it
        // back.
        private string _XLXSTZYZ_JJFS;
        [ColumnMapAttribute(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            get
            {
                return _XLXSTZYZ_JJFS;
            }
            set
            {
                _XLXSTZYZ_JJFS = value;
            }
        }
        #endregion
        #region XLXSBJDYZZK_YZZ
        private string _XLXSBJDYZZK_YZZ;
        // It is kept as a string but typed Number. A blank value becomes 0 on update through
        // isnull, matching the default "0".
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZK_YZZ
        {
            get
            {
                return _XLXSBJDYZZK_YZZ;
            }
            set
            {
                _XLXSBJDYZZK_YZZ = value;
            }
        }
        #endregion
        #region XLXSBJDYZZK_WHR
        // Update writes this maintainer name, the ID and the time below, and the list query
        // returns them too.
        private string _XLXSBJDYZZK_WHR;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZK_WHR
        {
            get
            {
                return _XLXSBJDYZZK_WHR;
            }
            set
            {
                _XLXSBJDYZZK_WHR = value;
            }
        }
        #endregion
        #region XLXSBJDYZZK_WHRID
        private string _XLXSBJDYZZK_WHRID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZK_WHRID
        {
            get
            {
                return _XLXSBJDYZZK_WHRID;
            }
            set
            {
                _XLXSBJDYZZK_WHRID = value;
            }
        }
        #endregion
        #region XLXSBJDYZZK_WHSJ
        private string _XLXSBJDYZZK_WHSJ;
        // The time is kept as a string of up to 10 characters, even though the field type is
        // DateTime.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZK_WHSJ", CtrlName = "UpdateTime", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZK_WHSJ
        {
            get
            {
                return _XLXSBJDYZZK_WHSJ;
            }
            set
            {
                _XLXSBJDYZZK_WHSJ = value;
            }
        }
        #endregion
        #endregion
    }




}

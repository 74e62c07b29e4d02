/*
 * Loads and saves rows of table XLXSBJCPMRBZDY, which pair a cable model ID and a cable
 * specification ID with a cable standard, a voltage level and maintenance details. The SQL for
 * each operation is carried in the TableMap attribute, and each ColumnMap attribute pairs a
 * property with a database field and a control name. The select also returns the two key columns a
 * second time, under the aliases OLDXLXHID and OLDXLGGID, which fill the two "Previous"
 * properties. The update finds its row by those original values, so the model and spec IDs can be
 * changed in the same update.
 */
using BraraRia.N_MISPRO.Web;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// CableSpecMapping
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCPMRBZDY", Umid = 100860062,
        IsWorkFlow = false, UseWhr = true,
        EntitySelSql = "select XLXSBJCPMRBZDY_XLXHID, XLXSBJCPMRBZDY_XLXHID as OLDXLXHID,"
                     + "XLXSBJCPMRBZDY_XLGGID, XLXSBJCPMRBZDY_XLGGID as OLDXLGGID,"
                     + "XLXSBJCPMRBZDY_XLBZID, "
                     + " XLXSBJCPMRBZDY_DYDJID,XLXSBJCPMRBZDY_WHR,XLXSBJCPMRBZDY_WHRID,XLXSBJCPMRBZDY_WHSJ"
                     + " from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID=:XLXSBJCPMRBZDY_XLXHID and XLXSBJCPMRBZDY_XLGGID =:XLXSBJCPMRBZDY_XLGGID ",
        UpdateSql = " update XLXSBJCPMRBZDY set XLXSBJCPMRBZDY_XLXHID=:XLXSBJCPMRBZDY_XLXHID,XLXSBJCPMRBZDY_XLGGID=:XLXSBJCPMRBZDY_XLGGID,"
                     + "XLXSBJCPMRBZDY_XLBZID=isnull(:XLXSBJCPMRBZDY_XLBZID,' '), "
                     + "XLXSBJCPMRBZDY_DYDJID=isnull(:XLXSBJCPMRBZDY_DYDJID,' '),"
                     + "XLXSBJCPMRBZDY_WHR=:XLXSBJCPMRBZDY_WHR,XLXSBJCPMRBZDY_WHRID=:XLXSBJCPMRBZDY_WHRID,XLXSBJCPMRBZDY_WHSJ=:XLXSBJCPMRBZDY_WHSJ "
                     + "\r\n where XLXSBJCPMRBZDY_XLXHID=:OLDXLXHID and XLXSBJCPMRBZDY_XLGGID = :OLDXLGGID ",
        InsertSql = " insert into XLXSBJCPMRBZDY(XLXSBJCPMRBZDY_XLXHID,XLXSBJCPMRBZDY_XLGGID,XLXSBJCPMRBZDY_XLBZID,"
                     + "XLXSBJCPMRBZDY_DYDJID,XLXSBJCPMRBZDY_WHR,XLXSBJCPMRBZDY_WHRID,XLXSBJCPMRBZDY_WHSJ) "
                     + " values(:XLXSBJCPMRBZDY_XLXHID,:XLXSBJCPMRBZDY_XLGGID "
                     + ",isnull(:XLXSBJCPMRBZDY_XLBZID,' '),isnull(:XLXSBJCPMRBZDY_DYDJID,' '), "
                     + ":XLXSBJCPMRBZDY_WHR,:XLXSBJCPMRBZDY_WHRID,:XLXSBJCPMRBZDY_WHSJ)",
        DeleteSql = " delete from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID=:XLXSBJCPMRBZDY_XLXHID and XLXSBJCPMRBZDY_XLGGID=:XLXSBJCPMRBZDY_XLGGID "
        )]
    public class CableSpecMapping : EntityManager
    {
        /// <summary>
        /// 线缆型号ID
        /// </summary>
        private string _CableModelId;
        // Half of the composite key: the select and delete statements find their row by this value
        // together with CableSpecId. The update writes it as the row's new model ID but does not
        // use it to find the row.
        [ColumnMap(DbField = "XLXSBJCPMRBZDY_XLXHID", CtrlName = "cbxXLXHID", Type = FieldType.String, DbTitle = "线缆型号ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40)]
        public string CableModelId
        {
            get
            {
                return _CableModelId;
            }
            set
            {
                _CableModelId = value;
            }
        }


        /// <summary>
        /// 原线缆型号ID
        /// </summary>
        private string _PreviousCableModelId;
        // Filled through the OLDXLXHID alias, so right after a load it equals CableModelId. The
        // update's WHERE clause uses this value, so the row is found even after CableModelId has
        // been edited. Example: a row loaded with model A and spec S1, then changed to model B,
        // runs "set XLXSBJCPMRBZDY_XLXHID=B ... where XLXSBJCPMRBZDY_XLXHID=A and
        // XLXSBJCPMRBZDY_XLGGID=S1".
        [ColumnMap(DbField = "OLDXLXHID", CtrlName = "txtOLDXLXHID", Type = FieldType.String, DbTitle = "原线缆型号ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40)]
        public string PreviousCableModelId
        {
            get
            {
                return _PreviousCableModelId;
            }
            set
            {
                _PreviousCableModelId = value;
            }
        }


        /// <summary>
        /// 线缆规格ID
        /// </summary>
        private string _CableSpecId;
        // Second half of the composite key, paired with CableModelId in the select and delete
        // statements, and allowed up to 60 characters against 40 for the model ID.
        [ColumnMap(DbField = "XLXSBJCPMRBZDY_XLGGID", CtrlName = "txtXLGGID", Type = FieldType.String, DbTitle = "线缆规格ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
        public string CableSpecId
        {
            get
            {
                return _CableSpecId;
            }
            set
            {
                _CableSpecId = value;
            }
        }


        /// <summary>
        /// 原线缆规格ID
        /// </summary>
        private string _PreviousCableSpecId;
        // Holds the spec ID as it was loaded, through the OLDXLGGID alias. The update's WHERE
        // clause matches on it, so a changed CableSpecId is written without losing track of the
        // original row.
        [ColumnMap(DbField = "OLDXLGGID", CtrlName = "txtOLDXLGGID", Type = FieldType.String, DbTitle = "原线缆规格ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
        public string PreviousCableSpecId
        {
            get
            {
                return _PreviousCableSpecId;
            }
            set
            {
                _PreviousCableSpecId = value;
            }
        }


        /// <summary>
        /// 线缆标准ID
        /// </summary>
        private string _CableStandardId;
        // The insert and update wrap this value in isnull(...,' '), so a null standard is stored
        // as a single space rather than as NULL.
        [ColumnMap(DbField = "XLXSBJCPMRBZDY_XLBZID", CtrlName = "cbxXLBZID", Type = FieldType.String, DbTitle = "线缆标准ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string CableStandardId
        {
            get
            {
                return _CableStandardId;
            }
            set
            {
                _CableStandardId = value;
            }
        }


        /// <summary>
        /// 电压等级ID
        /// </summary>
        private string _VoltageLevelId;
        // Handled like CableStandardId: a null voltage level is saved as a single space by both
        // the insert and the update.
        [ColumnMap(DbField = "XLXSBJCPMRBZDY_DYDJID", CtrlName = "cbxDYDJID", Type = FieldType.String, DbTitle = "电压等级ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string VoltageLevelId
        {
            get
            {
                return _VoltageLevelId;
            }
            set
            {
                _VoltageLevelId = value;
            }
        }


        /// <summary>
        /// 维护人
        /// </summary>
        private string _Maintainer;
        // Written exactly as given by the insert and the update, with no isnull substitution,
        // unlike the standard and voltage columns.
        [ColumnMap(DbField = "XLXSBJCPMRBZDY_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string Maintainer
        {
            get
            {
                return _Maintainer;
            }
            set
            {
                _Maintainer = value;
            }
        }


        /// <summary>
        /// 维护人ID
        /// </summary>
        private string _MaintainerId;
        [ColumnMap(DbField = "XLXSBJCPMRBZDY_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintainerId
        {
            get
            {
                return _MaintainerId;
            }
            set
            {
                _MaintainerId = value;
            }
        }


        /// <summary>
        /// 维护时间
        /// </summary>
        private string _MaintenanceTime;
        // Held as a string but mapped with FieldType.DateTime, and the only column here mapped
        // with IsAllowNull false. The insert and update bind it directly to XLXSBJCPMRBZDY_WHSJ.
        [ColumnMap(DbField = "XLXSBJCPMRBZDY_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 18)]
        public string MaintenanceTime
        {
            get
            {
                return _MaintenanceTime;
            }
            set
            {
                _MaintenanceTime = value;
            }
        }

    }



}

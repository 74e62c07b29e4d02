/*
 * Maps one row of table XLJGCZBML to an entity through attributes. TableMap gives the database,
 * the module id and the select, insert, update and delete SQL. Each property's ColumnMap ties a
 * column to a page control, title, type, length and null rule. The :names in the SQL match the
 * DbField values of the properties. The select and update find the row by OLD_XLJGCZBML_JGCZBID,
 * so an update can change the key, while the delete matches on the current key.
 */
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The insert writes the nine mapped columns plus four more with the fixed values 'Y', 'Y', 'Y'
    /// and '1'. The update leaves those four columns untouched, and the select does not read them,
    /// so they never reach this entity.
    /// </summary>
    [TableMap(DB = "DBERP",
        DbTableName = "XLJGCZBML",
        Umid = 100860020,
        IsWorkFlow = false,
        IsAttach = false,
        UseWhr = false,
        EntitySelSql = @" select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_CZBJLDW,XLJGCZBML_XLGGDW, 
 XLJGCZBML_WHRID,XLJGCZBML_WHR,XLJGCZBML_WHSJ,XLJGCZBML_CPMLID,XLJGCZBML_FZR  from XLJGCZBML 
 where XLJGCZBML_JGCZBID =:OLD_XLJGCZBML_JGCZBID",
        InsertSql = @" insert into XLJGCZBML( 
   XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_CZBJLDW,XLJGCZBML_XLGGDW,XLJGCZBML_WHRID,XLJGCZBML_WHR,XLJGCZBML_WHSJ,XLJGCZBML_CPMLID,XLJGCZBML_FZR, 
 XLJGCZBML_XLBZBN,XLJGCZBML_DYDJBN,XLJGCZBML_XLXHBN,XLJGCZBML_GGHLX) values( 
   :XLJGCZBML_JGCZBID,:XLJGCZBML_JGCZBMC,:XLJGCZBML_CZBJLDW,:XLJGCZBML_XLGGDW,:XLJGCZBML_WHRID,:XLJGCZBML_WHR,:XLJGCZBML_WHSJ,:XLJGCZBML_CPMLID,:XLJGCZBML_FZR,  'Y','Y','Y','1')",
        UpdateSql = @" update XLJGCZBML 
 set XLJGCZBML_JGCZBID = :XLJGCZBML_JGCZBID, XLJGCZBML_JGCZBMC= :XLJGCZBML_JGCZBMC,XLJGCZBML_CZBJLDW=:XLJGCZBML_CZBJLDW,XLJGCZBML_XLGGDW=:XLJGCZBML_XLGGDW,
 XLJGCZBML_WHRID=:XLJGCZBML_WHRID,XLJGCZBML_WHR=:XLJGCZBML_WHR,XLJGCZBML_WHSJ=:XLJGCZBML_WHSJ,XLJGCZBML_CPMLID=:XLJGCZBML_CPMLID,XLJGCZBML_FZR=:XLJGCZBML_FZR  where XLJGCZBML_JGCZBID = :OLD_XLJGCZBML_JGCZBID ", 
        DeleteSql = " delete from XLJGCZBML where XLJGCZBML_JGCZBID =:XLJGCZBML_JGCZBID "
        )]
    public class StructureGaugeTable : EntityManager
    {
        #region 模块属性
        /// <summary>
        /// Every backing field is a string, including the one for the maintenance time.
        /// </summary>
        private string _XLJGCZBML_JGCZBID;
        private string _OLD_XLJGCZBML_JGCZBID;
        private string _XLJGCZBML_JGCZBMC;
        private string _XLJGCZBML_CZBJLDW;
        private string _XLJGCZBML_XLGGDW;
        private string _XLJGCZBML_FZR;
        private string _XLJGCZBML_CPMLID;
        private string _XLJGCZBML_WHRID;
        private string _XLJGCZBML_WHR;
        private string _XLJGCZBML_WHSJ;

        /// <summary>
        /// This is the only column marked IsKey, and it is required and at most 10 characters long.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_JGCZBID", CtrlName = "txtJGCZBID", DbTitle = "结构尺重表编号", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 10)]
        public string XLJGCZBML_JGCZBID
        {
            get { return _XLJGCZBML_JGCZBID; }
            set { _XLJGCZBML_JGCZBID = value; }
        }

        /// <summary>
        /// Holds the key as it was before editing. The select and update match on it, so it must
        /// equal the stored key even when XLJGCZBML_JGCZBID carries a new value. It may be null and
        /// is hidden from printing.
        /// </summary>
        [ColumnMap(DbField = "OLD_XLJGCZBML_JGCZBID", CtrlName = "txtOLD_JGCZBID", DbTitle = "原结构尺重表编号", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OLD_XLJGCZBML_JGCZBID
        {
            get { return _OLD_XLJGCZBML_JGCZBID; }
            set { _OLD_XLJGCZBML_JGCZBID = value; }
        }

        /// <summary>
        /// The name is required and may be up to 100 characters.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_JGCZBMC", CtrlName = "txtJGCZBMC", DbTitle = "结构尺重表名称", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 100)]
        public string XLJGCZBML_JGCZBMC
        {
            get { return _XLJGCZBML_JGCZBMC; }
            set { _XLJGCZBML_JGCZBMC = value; }
        }

        /// <summary>
        /// Required and only one character long, bound to cbxCZBJLDW.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_CZBJLDW", CtrlName = "cbxCZBJLDW", DbTitle = "尺重表计量单位", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 1)]
        public string XLJGCZBML_CZBJLDW
        {
            get { return _XLJGCZBML_CZBJLDW; }
            set { _XLJGCZBML_CZBJLDW = value; }
        }

        /// <summary>
        /// Required, up to 10 characters, bound to cbxXLGGDW.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_XLGGDW", CtrlName = "cbxXLGGDW", DbTitle = "线缆规格单位", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 10)]
        public string XLJGCZBML_XLGGDW
        {
            get { return _XLJGCZBML_XLGGDW; }
            set { _XLJGCZBML_XLGGDW = value; }
        }

        /// <summary>
        /// The only column in the mapping besides the maintenance ones that may be null.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_FZR", CtrlName = "txtFZR", DbTitle = "负责人", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLJGCZBML_FZR
        {
            get { return _XLJGCZBML_FZR; }
            set { _XLJGCZBML_FZR = value; }
        }

        /// <summary>
        /// Required, at most two characters, bound to cbxCPMLID.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_CPMLID", CtrlName = "cbxCPMLID", DbTitle = "产品目录", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 2)]
        public string XLJGCZBML_CPMLID
        {
            get { return _XLJGCZBML_CPMLID; }
            set { _XLJGCZBML_CPMLID = value; }
        }

        /// <summary>
        /// The three maintenance columns may be null, and the insert and update write whatever
        /// these properties hold, because UseWhr is false.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人ID", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLJGCZBML_WHRID
        {
            get { return _XLJGCZBML_WHRID; }
            set { _XLJGCZBML_WHRID = value; }
        }

        [ColumnMap(DbField = "XLJGCZBML_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLJGCZBML_WHR
        {
            get { return _XLJGCZBML_WHR; }
            set { _XLJGCZBML_WHR = value; }
        }

        /// <summary>
        /// Declared as FieldType.DateTime with length 0, while the property type is string, so the
        /// value is carried as text.
        /// </summary>
        [ColumnMap(DbField = "XLJGCZBML_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLJGCZBML_WHSJ
        {
            get { return _XLJGCZBML_WHSJ; }
            set { _XLJGCZBML_WHSJ = value; }
        }

        #endregion 模块属性
    }
}

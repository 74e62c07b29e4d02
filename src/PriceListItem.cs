/*
 * Maps one row of table XLXSJGBMX in DBERP (Umid 100860009) to string properties, and each
 * ColumnMap names the page control the property is bound to. The key is the pair JGBID and XH.
 * Every value is held as a string, including numbers and dates, and the class adds no logic beyond
 * storing them.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPRO.Web;
    using BraraRia.N_MODEL.Page;
    using System;
    using System.Web.UI.WebControls;

    /// <summary>
    /// QuerySelSql lists rows and ends in where 1=1, so any filter appended to it has to start with
    /// and. EntitySelSql loads one row by key, matching the stored XH against the OLD_XLXSJGBMX_XH
    /// parameter, and selects XH a second time under that alias. The update, insert and delete
    /// statements are empty strings.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBMX", Umid = 100860009, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        QuerySelSql = "select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,  \r\n  XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ \r\n from XLXSJGBMX \r\n where 1=1 ",
        EntitySelSql = " select XLXSJGBMX_JGBID, XLXSJGBMX_XH, XLXSJGBMX_XH as OLD_XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, \r\n XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLBZ_XLBZID || '|' || XLBZ_XLBZLXMC as XLBZ\r\n from XLXSJGBMX \r\n left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID  where XLXSJGBMX_JGBID =:XLXSJGBMX_JGBID and XLXSJGBMX_XH =:OLD_XLXSJGBMX_XH",
        UpdateSql = "", InsertSql = "", DeleteSql = "")]
    public class PriceListItem : EntityManager
    {
        /// <summary>
        /// One backing field per mapped property, each null until it is set.
        /// </summary>
        private string _XLXSJGBMX_JGBID;
        private string _XLXSJGBMX_XH;
        private string _OLD_XLXSJGBMX_XH;
        private string _XLXSJGBMX_XLXHID;
        private string _XLXSJGBMX_XLGGID;
        private string _XLBZ;
        private string _XLXSJGBMX_DYDJID;
        private string _XLXSJGBMX_YXQS;
        private string _XLXSJGBMX_YXQZ;
        private string _XLXSJGBMX_HSJJ;
        private string _XLXSJGBMX_WSBJ;
        private string _XLXSJGBMX_HSBJ;
        private string _XLXSJGBMX_BZ;
        private string _XLXSJGBMX_WHR;
        private string _XLXSJGBMX_WHRID;
        private string _XLXSJGBMX_WHSJ;

        /// <summary>
        /// First half of the composite key together with XLXSJGBMX_XH. Neither part may be null,
        /// and the ID is limited to 8 characters.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBMX_JGBID", CtrlName = "txtJGBID", DbTitle = "价格表编号", Type = FieldType.String, DefaultValue = "", PrintVisible = false, IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSJGBMX_JGBID
        {
            get { return _XLXSJGBMX_JGBID; }
            set { _XLXSJGBMX_JGBID = value; }
        }

        /// <summary>
        /// Declared as a number column that defaults to 0, but carried as a string like every other
        /// property.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBMX_XH", CtrlName = "txtXH", DbTitle = "序号", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSJGBMX_XH
        {
            get { return _XLXSJGBMX_XH; }
            set { _XLXSJGBMX_XH = value; }
        }

        /// <summary>
        /// Holds the sequence number as it was loaded. Because the single-row query filters on this
        /// value, the row can still be found after XLXSJGBMX_XH is edited.
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBMX_XH", CtrlName = "txtOLD_XH", DbTitle = "原序号", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8, PrintVisible = false)]
        public string OLD_XLXSJGBMX_XH
        {
            get { return _OLD_XLXSJGBMX_XH; }
            set { _OLD_XLXSJGBMX_XH = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_XLXHID", CtrlName = "txtXLXHID", DbTitle = "型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 40)]
        public string XLXSJGBMX_XLXHID
        {
            get { return _XLXSJGBMX_XLXHID; }
            set { _XLXSJGBMX_XLXHID = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_XLGGID", CtrlName = "txtXLGGID", DbTitle = "规格", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 60)]
        public string XLXSJGBMX_XLGGID
        {
            get { return _XLXSJGBMX_XLGGID; }
            set { _XLXSJGBMX_XLGGID = value; }
        }

        /// <summary>
        /// Not a table column: EntitySelSql builds it by joining XLBZ_XLBZID and XLBZ_XLBZLXMC with
        /// a pipe, giving 'id|name'. QuerySelSql does not return it, and the XLXSJGBMX_XLBZID it
        /// selects has no property here.
        /// </summary>
        [ColumnMap(DbField = "XLBZ", CtrlName = "txtST", DbTitle = "标准", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 10)]
        public string XLBZ
        {
            get { return _XLBZ; }
            set { _XLBZ = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_DYDJID", CtrlName = "txtDYDJ", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string XLXSJGBMX_DYDJID
        {
            get { return _XLXSJGBMX_DYDJID; }
            set { _XLXSJGBMX_DYDJID = value; }
        }

        /// <summary>
        /// Start of the validity period, a required DateTime column kept as a string; the end date
        /// below may be null.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBMX_YXQS", CtrlName = "datYXQS", Type = FieldType.DateTime, DbTitle = "有效期始", DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public string XLXSJGBMX_YXQS
        {
            get { return _XLXSJGBMX_YXQS; }
            set { _XLXSJGBMX_YXQS = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_YXQZ", CtrlName = "datYXQZ", Type = FieldType.DateTime, DbTitle = "有效期止", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSJGBMX_YXQZ
        {
            get { return _XLXSJGBMX_YXQZ; }
            set { _XLXSJGBMX_YXQZ = value; }
        }

        /// <summary>
        /// The three price columns are number columns that default to 0 and may be null.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBMX_HSJJ", CtrlName = "txtHSJJ", Type = FieldType.Number, DbTitle = "含税基价", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSJGBMX_HSJJ
        {
            get { return _XLXSJGBMX_HSJJ; }
            set { _XLXSJGBMX_HSJJ = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_WSBJ", CtrlName = "txtWSBJ", Type = FieldType.Number, DbTitle = "无税表价", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSJGBMX_WSBJ
        {
            get { return _XLXSJGBMX_WSBJ; }
            set { _XLXSJGBMX_WSBJ = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_HSBJ", CtrlName = "txtHSBJ", Type = FieldType.Number, DbTitle = "含税表价", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSJGBMX_HSBJ
        {
            get { return _XLXSJGBMX_HSBJ; }
            set { _XLXSJGBMX_HSBJ = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSJGBMX_BZ
        {
            get { return _XLXSJGBMX_BZ; }
            set { _XLXSJGBMX_BZ = value; }
        }

        /// <summary>
        /// The maintainer name, id and time are optional, and both selects read them back.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBMX_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSJGBMX_WHR
        {
            get { return _XLXSJGBMX_WHR; }
            set { _XLXSJGBMX_WHR = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBMX_WHRID
        {
            get { return _XLXSJGBMX_WHRID; }
            set { _XLXSJGBMX_WHRID = value; }
        }

        [ColumnMap(DbField = "XLXSJGBMX_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBMX_WHSJ
        {
            get { return _XLXSJGBMX_WHSJ; }
            set { _XLXSJGBMX_WHSJ = value; }
        }

        /// <summary>
        /// Parameterless constructor; every property stays null until it is set.
        /// </summary>
        public PriceListItem()
        {
        }
    }
}

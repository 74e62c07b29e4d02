/*
 * Maps rows of XLXSBJYLZDMX. The class attribute carries the list, single-row, update, insert and
 * delete SQL, and each property links one column to its page control, title, type, default,
 * nullability and length through ColumnMap. Every parameter in that SQL has the same name as a
 * DbField below. A row holds a quote line's model, specification, standard and voltage grade
 * beside their revised values, then a remark, three maintenance columns and a one-character flag.
 * The list query ends in where 1=1, which every row passes, so any added condition must begin with
 * and.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    #region 报价单修订
    // The select, update, insert and delete statements all key on SQDH plus XH, so those two
    // columns must identify exactly one row.
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYLZDMX", Umid = 100860097, IsWorkFlow = false, UseWhr = true,
           QuerySelSql=@" select XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH,
	                        XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,
	                        XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,
	                        XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,
	                        XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ,XLXSBJYLZDMX_DZSC
                     from   XLXSBJYLZDMX
                     where 1=1",
           EntitySelSql =@" select XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH,
	                         XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,
	                         XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,
	                         XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,
	                         XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ,XLXSBJYLZDMX_DZSC
                      from   XLXSBJYLZDMX
                      where XLXSBJYLZDMX_SQDH=:XLXSBJYLZDMX_SQDH and XLXSBJYLZDMX_XH=:XLXSBJYLZDMX_XH ",          
           UpdateSql = @" update XLXSBJYLZDMX set XLXSBJYLZDMX_BJDXLXHID=:XLXSBJYLZDMX_BJDXLXHID,
                                           XLXSBJYLZDMX_BJDXLGGID=:XLXSBJYLZDMX_BJDXLGGID,     
                                           XLXSBJYLZDMX_BJDXLBZID=:XLXSBJYLZDMX_BJDXLBZID,
                                           XLXSBJYLZDMX_BJDDYDJID=:XLXSBJYLZDMX_BJDDYDJID,
                                           XLXSBJYLZDMX_XLXHID=:XLXSBJYLZDMX_XLXHID,
                                           XLXSBJYLZDMX_XLGGID=:XLXSBJYLZDMX_XLGGID,
                                           XLXSBJYLZDMX_XLBZID=:XLXSBJYLZDMX_XLBZID,
                                           XLXSBJYLZDMX_DYDJID=:XLXSBJYLZDMX_DYDJID,
                                           XLXSBJYLZDMX_BZ=:XLXSBJYLZDMX_BZ,
                                           XLXSBJYLZDMX_WHR=:XLXSBJYLZDMX_WHR,
                                           XLXSBJYLZDMX_WHRID=:XLXSBJYLZDMX_WHRID,
                                           XLXSBJYLZDMX_WHSJ=:XLXSBJYLZDMX_WHSJ,
                                           XLXSBJYLZDMX_DZSC=:XLXSBJYLZDMX_DZSC 
                            where XLXSBJYLZDMX_SQDH=:XLXSBJYLZDMX_SQDH and XLXSBJYLZDMX_XH=:XLXSBJYLZDMX_XH ",
           InsertSql = @" insert into  XLXSBJYLZDMX(XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH,
	                            XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,
	                            XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,
	                            XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,
	                            XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ,XLXSBJYLZDMX_DZSC)
                          values(:XLXSBJYLZDMX_SQDH,:XLXSBJYLZDMX_XH,:XLXSBJYLZDMX_BJDXH,
	                             :XLXSBJYLZDMX_BJDXLXHID,:XLXSBJYLZDMX_BJDXLGGID,:XLXSBJYLZDMX_BJDXLBZID,
	                             :XLXSBJYLZDMX_BJDDYDJID,:XLXSBJYLZDMX_XLXHID,:XLXSBJYLZDMX_XLGGID,
	                             :XLXSBJYLZDMX_XLBZID,:XLXSBJYLZDMX_DYDJID,
	                             :XLXSBJYLZDMX_BZ,:XLXSBJYLZDMX_WHR,:XLXSBJYLZDMX_WHRID,:XLXSBJYLZDMX_WHSJ,:XLXSBJYLZDMX_DZSC)",
           DeleteSql = @" delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH=:XLXSBJYLZDMX_SQDH and XLXSBJYLZDMX_XH=:XLXSBJYLZDMX_XH "
    )]
    public class QuoteProductRevisionEntity : EntityManager
    {
        #region 申请单号
        // The setters below only assign when the value differs; they hold no other logic, so the
        // equality check changes nothing observable.
        private string _XLXSBJYLZDMX_SQDH;

        // A new row starts with ten zeros as its request number, matching the declared length of
        // 10.
        [ColumnMap(DbField = "XLXSBJYLZDMX_SQDH", CtrlName = "txtSQDH", DbTitle = "申请单号",
               Type = FieldType.String, DefaultValue = "0000000000", IsAllowNull = true,
               IsKey = true, Length = 10)]
        public string XLXSBJYLZDMX_SQDH
        {
            // The getter returns the backing field as it is, so a newly constructed object reads
            // null here, not the DefaultValue given in the attribute.
            get { return this._XLXSBJYLZDMX_SQDH; }
            set
            {
                if (this._XLXSBJYLZDMX_SQDH != value)
                {
                    this._XLXSBJYLZDMX_SQDH = value;
                }
            }
        }
        #endregion

        #region 序号
        // UpdateSql's SET list leaves out SQDH, XH and BJDXH, so only InsertSql writes these
        // three, and UpdateSql cannot change them on a saved row.
        private string _XLXSBJYLZDMX_XH;

        // XH is a string here although the column type is Number; callers must supply digits or
        // the database conversion fails.
        [ColumnMap(DbField = "XLXSBJYLZDMX_XH", CtrlName = "txtXH", DbTitle = "序号",
               Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true,
               IsKey = true, Length = 8)]
        public string XLXSBJYLZDMX_XH
        {
            get { return this._XLXSBJYLZDMX_XH; }
            set
            {
                // XH is compared as text, so "1" and "01" count as different values here, although
                // the Number column would hold both as 1.
                if (this._XLXSBJYLZDMX_XH != value)
                {
                    this._XLXSBJYLZDMX_XH = value;
                }
            }
        }
        #endregion

        #region 报价单序号
        // BJDXH is outside the update's SET list as well as every WHERE clause, so no statement in
        // the attribute changes it after the insert.
        private string _XLXSBJYLZDMX_BJDXH;

        // BJDXH is flagged IsKey but is absent from every where clause in the SQL above, so the
        // key flag does not make it part of the row identity.
        [ColumnMap(DbField = "XLXSBJYLZDMX_BJDXH", CtrlName = "txtBJDXH", DbTitle = "报价单序号",
               Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true,
               IsKey = true, Length = 8)]
        public string XLXSBJYLZDMX_BJDXH
        {
            get { return this._XLXSBJYLZDMX_BJDXH; }
            set
            {
                if (this._XLXSBJYLZDMX_BJDXH != value)
                {
                    this._XLXSBJYLZDMX_BJDXH = value;
                }
            }
        }
        #endregion

        #region 报价单型号型号编码
        // Original model id, up to 40 characters, the same length as the revised model XLXHID, so
        // a value copied from one to the other always fits.
        private string _XLXSBJYLZDMX_BJDXLXHID;

        // The fields from here to the revised voltage grade are required; each original value has
        // a revised counterpart below it.
        [ColumnMap(DbField = "XLXSBJYLZDMX_BJDXLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 40)]
        public string XLXSBJYLZDMX_BJDXLXHID
        {
            get { return this._XLXSBJYLZDMX_BJDXLXHID; }
            set
            {
                // The comparison is plain string equality with no trimming or case folding, so "A
                // " and "A" are stored as different values.
                if (this._XLXSBJYLZDMX_BJDXLXHID != value)
                {
                    this._XLXSBJYLZDMX_BJDXLXHID = value;
                }
            }
        }
        #endregion

        #region 报价单型号规格编码
        // Each revised control name is the original one with XD inserted after the prefix. For
        // example, txtXLGGID pairs with txtXDXLGGID, and cbxST pairs with cbxXDST.
        private string _XLXSBJYLZDMX_BJDXLGGID;

        [ColumnMap(DbField = "XLXSBJYLZDMX_BJDXLGGID", CtrlName = "txtXLGGID", DbTitle = "规格",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 60)]
        public string XLXSBJYLZDMX_BJDXLGGID
        {
            get { return this._XLXSBJYLZDMX_BJDXLGGID; }
            set
            {
                if (this._XLXSBJYLZDMX_BJDXLGGID != value)
                {
                    this._XLXSBJYLZDMX_BJDXLGGID = value;
                }
            }
        }
        #endregion

        #region 报价单型号标准id
        // Original standard, up to 10 characters. It starts empty although IsAllowNull is false,
        // so a new row lacks this required value until one is assigned.
        private string _XLXSBJYLZDMX_BJDXLBZID;

        [ColumnMap(DbField = "XLXSBJYLZDMX_BJDXLBZID", CtrlName = "cbxST", DbTitle = "标准",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 10)]
        public string XLXSBJYLZDMX_BJDXLBZID
        {
            get { return this._XLXSBJYLZDMX_BJDXLBZID; }
            set
            {
                if (this._XLXSBJYLZDMX_BJDXLBZID != value)
                {
                    this._XLXSBJYLZDMX_BJDXLBZID = value;
                }
            }
        }
        #endregion

        #region 报价单型号电压等级ID
        // Original voltage grade, up to 20 characters, the same as the revised grade DYDJID.
        private string _XLXSBJYLZDMX_BJDDYDJID;

        [ColumnMap(DbField = "XLXSBJYLZDMX_BJDDYDJID", CtrlName = "cbxDYDJ", DbTitle = "电压等级",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 20)]
        public string XLXSBJYLZDMX_BJDDYDJID
        {
            get { return this._XLXSBJYLZDMX_BJDDYDJID; }
            set
            {
                if (this._XLXSBJYLZDMX_BJDDYDJID != value)
                {
                    this._XLXSBJYLZDMX_BJDDYDJID = value;
                }
            }
        }
        #endregion

        #region 修订型号编码
        // The revised model and the three revised fields after it are in UpdateSql's SET list, so
        // unlike SQDH, XH and BJDXH they can change on a saved row.
        private string _XLXSBJYLZDMX_XLXHID;

        // IsKey is false here, and every WHERE clause in the attribute uses only SQDH and XH, so
        // the revised values never help locate a row.
        [ColumnMap(DbField = "XLXSBJYLZDMX_XLXHID", CtrlName = "cbxXDXLXHID", DbTitle = "修订型号",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 40)]
        public string XLXSBJYLZDMX_XLXHID
        {
            get { return this._XLXSBJYLZDMX_XLXHID; }
            set
            {
                if (this._XLXSBJYLZDMX_XLXHID != value)
                {
                    this._XLXSBJYLZDMX_XLXHID = value;
                }
            }
        }
        #endregion

        #region 修订规格
        // Revised specification, up to 60 characters like the original.
        private string _XLXSBJYLZDMX_XLGGID;

        [ColumnMap(DbField = "XLXSBJYLZDMX_XLGGID", CtrlName = "txtXDXLGGID", DbTitle = "修订规格",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 60)]
        public string XLXSBJYLZDMX_XLGGID
        {
            get { return this._XLXSBJYLZDMX_XLGGID; }
            set
            {
                if (this._XLXSBJYLZDMX_XLGGID != value)
                {
                    this._XLXSBJYLZDMX_XLGGID = value;
                }
            }
        }
        #endregion

        #region 修订标准
        // Revised standard, up to 10 characters like the original.
        private string _XLXSBJYLZDMX_XLBZID;

        [ColumnMap(DbField = "XLXSBJYLZDMX_XLBZID", CtrlName = "cbxXDST", DbTitle = "修订标准",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 10)]
        public string XLXSBJYLZDMX_XLBZID
        {
            get { return this._XLXSBJYLZDMX_XLBZID; }
            set
            {
                if (this._XLXSBJYLZDMX_XLBZID != value)
                {
                    this._XLXSBJYLZDMX_XLBZID = value;
                }
            }
        }
        #endregion

        #region 修订电压等级
        // Every column after this one allows null in its ColumnMap.
        private string _XLXSBJYLZDMX_DYDJID;

        [ColumnMap(DbField = "XLXSBJYLZDMX_DYDJID", CtrlName = "cbxXDDYDJ", DbTitle = "修订电压等级",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
               IsKey = false, Length = 20)]
        public string XLXSBJYLZDMX_DYDJID
        {
            get { return this._XLXSBJYLZDMX_DYDJID; }
            set
            {
                if (this._XLXSBJYLZDMX_DYDJID != value)
                {
                    this._XLXSBJYLZDMX_DYDJID = value;
                }
            }
        }
        #endregion

        #region 备注
        // This setter assigns unconditionally, unlike the other properties; the result is the
        // same.
        private string _XLXSBJYLZDMX_BZ;

        // Up to 250 characters, the longest column on this entity.
        [ColumnMap(DbField = "XLXSBJYLZDMX_BZ", CtrlName = "txtBZ", DbTitle = "备注",
               Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
               IsKey = false, Length = 250)]
        public string XLXSBJYLZDMX_BZ
        {
            get { return this._XLXSBJYLZDMX_BZ; }
            set
            {
                this._XLXSBJYLZDMX_BZ = value;
            }
        }
        #endregion

        #region 维护人
        // This class never sets WHR, WHRID or WHSJ itself. All three reach the table through both
        // InsertSql and UpdateSql with whatever value they hold.
        private string _XLXSBJYLZDMX_WHR;

        [ColumnMap(DbField = "XLXSBJYLZDMX_WHR", CtrlName = "txtWHR"
            , Type = FieldType.String
            , DbTitle = "维护人", DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 30)]
        public string XLXSBJYLZDMX_WHR
        {
            get { return this._XLXSBJYLZDMX_WHR; }
            set
            {
                if (this._XLXSBJYLZDMX_WHR != value)
                {
                    this._XLXSBJYLZDMX_WHR = value;
                }
            }
        }
        #endregion

        #region 维护人ID
        // Maintainer id, up to 10 characters, written alongside the name in WHR by both the insert
        // and the update.
        private string _XLXSBJYLZDMX_WHRID;

        [ColumnMap(DbField = "XLXSBJYLZDMX_WHRID", CtrlName = "txtWHRID"
            , Type = FieldType.String
            , DbTitle = "维护人ID", DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 10)]
        public string XLXSBJYLZDMX_WHRID
        {
            get { return this._XLXSBJYLZDMX_WHRID; }
            set
            {
                if (this._XLXSBJYLZDMX_WHRID != value)
                {
                    this._XLXSBJYLZDMX_WHRID = value;
                }
            }
        }
        #endregion

        #region 维护时间
        // Declared as FieldType.DateTime but held as a string of up to 18 characters. The property
        // does no date parsing and keeps the text it is given.
        private string _XLXSBJYLZDMX_WHSJ;

        // WHSJ is flagged IsKey yet it is updated by UpdateSql and is not used to locate the row.
        [ColumnMap(DbField = "XLXSBJYLZDMX_WHSJ", CtrlName = "datWHSJ"
            , Type = FieldType.DateTime
            , DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true,
            IsKey = true, Length = 18)]
        public string XLXSBJYLZDMX_WHSJ
        {
            get { return this._XLXSBJYLZDMX_WHSJ; }
            set
            {
                if (this._XLXSBJYLZDMX_WHSJ != value)
                {
                    this._XLXSBJYLZDMX_WHSJ = value;
                }
            }
        }
        #endregion

        #region 定制生产
        private string _XLXSBJYLZDMX_DZSC;

        // DZSC holds a single character and defaults to "N" on new rows.
        [ColumnMap(DbField = "XLXSBJYLZDMX_DZSC", CtrlName = "txtDZSC"
            , Type = FieldType.String
            , DbTitle = "定制生产", DefaultValue = "N", IsAllowNull = true,
            IsKey = false, Length = 1)]
        public string XLXSBJYLZDMX_DZSC
        {
            // The setter accepts any string; nothing in this class checks the value against the
            // length of 1.
            get { return this._XLXSBJYLZDMX_DZSC; }
            set
            {
                if (this._XLXSBJYLZDMX_DZSC != value)
                {
                    this._XLXSBJYLZDMX_DZSC = value;
                }
            }
        }
        #endregion
    }
    #endregion
}

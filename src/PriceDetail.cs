/*
 * Maps rows of the XLXSJGBMX detail table in DBERP to an entity and adds static helpers that move
 * adjustment values between numeric text boxes on a page and the XLXSJGBYZZ0 table. The TableMap
 * SQL and ColumnMap properties drive load, insert, update and delete through EntityManager, keyed
 * on JGBID plus XH. The page helpers walk the control tree the same way: they recurse only into
 * Table, TableRow and TableCell and match gtNumTextBox controls by their NAME attribute. SaveTZYZ
 * writes box values to columns named after each factor id, and FillDataToCtls reverses that naming
 * to push the stored values back. Other helpers find the next sequence number, an existing row, a
 * material-list record with its workflow, and ranked XLXSJGBYZZ4 values.
 */
using System;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using System.Data;
using System.Web.UI;
using BraraRia.N_CONTROL;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    // Updates find the row by XLXSJGBMX_XH = :OLD_XLXSJGBMX_XH while also setting XLXSJGBMX_XH, so
    // the sequence number itself can be changed; EntitySelSql copies XH into OLD_XLXSJGBMX_XH on
    // load for this. Delete matches on the current XH instead. A null voltage grade is stored as a
    // single space on both insert and update. A null SYXH becomes 0 on update but ' ' on insert.
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBMX", Umid = 100860001,
        IsWorkFlow = false, IsAttach = false, UseWhr = true,
        QuerySelSql = @"select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,  
 XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_SYXH,XLXSJGBMX_JLDW,  XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM, XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ 
 from XLXSJGBMX 
 where 1=1 ",
     
     EntitySelSql = @" select XLXSJGBMX_JGBID, XLXSJGBMX_XH, XLXSJGBMX_XH as OLD_XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, 
 XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_SYXH,XLXSJGBMX_JLDW, XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM, XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ 
 from XLXSJGBMX 
 where XLXSJGBMX_JGBID =:XLXSJGBMX_JGBID and XLXSJGBMX_XH =:OLD_XLXSJGBMX_XH", 
     
     UpdateSql = @" update XLXSJGBMX 
 set XLXSJGBMX_JGBID = :XLXSJGBMX_JGBID, XLXSJGBMX_XH = :XLXSJGBMX_XH, XLXSJGBMX_XLXHID= :XLXSJGBMX_XLXHID, XLXSJGBMX_XLGGID = :XLXSJGBMX_XLGGID,
 XLXSJGBMX_XLBZID = :XLXSJGBMX_XLBZID, XLXSJGBMX_DYDJID = isnull(:XLXSJGBMX_DYDJID,' '), XLXSJGBMX_YXQS = :XLXSJGBMX_YXQS, XLXSJGBMX_YXQZ = :XLXSJGBMX_YXQZ,  XLXSJGBMX_WSJJ=:XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ=:XLXSJGBMX_HSJJ, XLXSJGBMX_HSBJ=:XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ=:XLXSJGBMX_WSBJ, XLXSJGBMX_BZ=:XLXSJGBMX_BZ,  XLXSJGBMX_SYXH=isnull(:XLXSJGBMX_SYXH,0),XLXSJGBMX_JLDW=:XLXSJGBMX_JLDW,  XLXSJGBMX_HSJJM=:XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM=:XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM=:XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM=:XLXSJGBMX_WSBJM, XLXSJGBMX_WHR = :XLXSJGBMX_WHR, XLXSJGBMX_WHRID = :XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ = :XLXSJGBMX_WHSJ 
 where XLXSJGBMX_JGBID =:XLXSJGBMX_JGBID and XLXSJGBMX_XH = :OLD_XLXSJGBMX_XH ", 
     
     InsertSql = @" insert into XLXSJGBMX( 
     XLXSJGBMX_JGBID, XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, 
     XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_SYXH,XLXSJGBMX_JLDW,     XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM,     XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ  ) 
 values( 
     :XLXSJGBMX_JGBID,:XLXSJGBMX_XH,:XLXSJGBMX_XLXHID,:XLXSJGBMX_XLGGID,:XLXSJGBMX_XLBZID,isnull(:XLXSJGBMX_DYDJID,' '), 
     :XLXSJGBMX_YXQS,:XLXSJGBMX_YXQZ,:XLXSJGBMX_WSJJ,:XLXSJGBMX_HSJJ,:XLXSJGBMX_HSBJ,:XLXSJGBMX_WSBJ,:XLXSJGBMX_BZ,isnull(:XLXSJGBMX_SYXH,' '),:XLXSJGBMX_JLDW,     :XLXSJGBMX_HSJJM,:XLXSJGBMX_HSBJM,:XLXSJGBMX_WSJJM,:XLXSJGBMX_WSBJM,     :XLXSJGBMX_WHR,:XLXSJGBMX_WHRID,:XLXSJGBMX_WHSJ ) ", 
     
     DeleteSql = @" delete from XLXSJGBMX where XLXSJGBMX_JGBID =:XLXSJGBMX_JGBID and XLXSJGBMX_XH =:XLXSJGBMX_XH ")]
    public class PriceDetail : EntityManager
    {
        #region 字段属性[PriceDetail.XLXSJGBMX_JGBID,价格表编号]
        // Price table id. With XLXSJGBMX_XH it forms the composite key used by the entity select,
        // update and delete statements.
        private string _XLXSJGBMX_JGBID;
        [ColumnMap(DbField = "XLXSJGBMX_JGBID",
            CtrlName = "txtJGBID", DbTitle = "价格表编号",
            Type = FieldType.String, DefaultValue = "", PrintVisible = false, 
            IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSJGBMX_JGBID
        {
            get { return _XLXSJGBMX_JGBID; }
            set { _XLXSJGBMX_JGBID = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_XH,序号]
        // Sequence number within one price table. It is declared FieldType.Number but held as a
        // string; getMaxXH proposes the next value for a new row.
        private string _XLXSJGBMX_XH;
        [ColumnMap(DbField = "XLXSJGBMX_XH",
            CtrlName = "txtXH", DbTitle = "序号",
            Type = FieldType.Number, DefaultValue = "0", 
            IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSJGBMX_XH
        {
            get { return _XLXSJGBMX_XH; }
            set { _XLXSJGBMX_XH = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.OLD_XLXSJGBMX_XH, 原序号]
        // Not a table column: it exists only as the alias in EntitySelSql and as the update's
        // WHERE value. It must keep the XH the row was loaded with. If it were overwritten with an
        // edited XH before saving, the update would target the row holding the new number instead
        // of the loaded one.
        private string _OLD_XLXSJGBMX_XH;
        [ColumnMap(DbField = "OLD_XLXSJGBMX_XH", CtrlName = "txtOLD_XH", DbTitle = "原序号",
            Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false,
            Length = 8, PrintVisible = false)]
        public string OLD_XLXSJGBMX_XH
        {
            get { return _OLD_XLXSJGBMX_XH; }
            set { _OLD_XLXSJGBMX_XH = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_XLXHID,型号]
        // Model id. Together with spec, standard and voltage grade it forms the four-part match
        // used by ExistJGBMX and CLQD_DR.
        private string _XLXSJGBMX_XLXHID;
        [ColumnMap(DbField = "XLXSJGBMX_XLXHID",
            CtrlName = "cbxXLXHID", DbTitle = "型号",
            Type = FieldType.String, DefaultValue = "",
            IsAllowNull = false, IsKey = false, Length = 40)]
        public string XLXSJGBMX_XLXHID
        {
            get { return _XLXSJGBMX_XLXHID; }
            set { _XLXSJGBMX_XLXHID = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_XLGGID,规格]
        // Spec text. ExistJGBMX treats '*' and '×' in it as interchangeable; CLQD_DR uses it
        // exactly as given.
        private string _XLXSJGBMX_XLGGID;
        [ColumnMap(DbField = "XLXSJGBMX_XLGGID",
            CtrlName = "txtXLGGID", DbTitle = "规格",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
            IsKey = false, Length = 60)]
        public string XLXSJGBMX_XLGGID
        {
            get { return _XLXSJGBMX_XLGGID; }
            set { _XLXSJGBMX_XLGGID = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_XLBZID, 标准]
        private string _XLXSJGBMX_XLBZID;
        [ColumnMap(DbField = "XLXSJGBMX_XLBZID", CtrlName = "cbxST", DbTitle = "标准",
            Type = FieldType.String, DefaultValue = "",
            IsAllowNull = false, IsKey = false, Length = 10)]
        public string XLXSJGBMX_XLBZID
        {
            get { return _XLXSJGBMX_XLBZID; }
            set { _XLXSJGBMX_XLBZID = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_DYDJID, 电压等级]
        // Optional voltage grade whose blank form is a single space. The SQL isnull and the
        // empty-to-space steps in CLQD_DR and ExistJGBMX keep that form, and GetJGBYZZ4 also tests
        // ' ' for an unset grade.
        private string _XLXSJGBMX_DYDJID;
        [ColumnMap(DbField = "XLXSJGBMX_DYDJID", CtrlName = "cbxDYDJ", DbTitle = "电压等级",
            Type = FieldType.String, DefaultValue = "", 
            IsAllowNull = true, IsKey = false, Length = 20)]
        public string XLXSJGBMX_DYDJID
        {
            get { return _XLXSJGBMX_DYDJID; }
            set { _XLXSJGBMX_DYDJID = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_YXQS, 有效期始]
        // Validity start date, required. It is mapped as FieldType.DateTime but carried as a
        // string, like every field here.
        private string _XLXSJGBMX_YXQS;
        [ColumnMap(DbField = "XLXSJGBMX_YXQS",CtrlName = "datYXQS", Type = FieldType.DateTime, DbTitle = "有效期始", 
            DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public string XLXSJGBMX_YXQS
        {
            get { return _XLXSJGBMX_YXQS; }
            set { _XLXSJGBMX_YXQS = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_YXQZ,有效期止]
        // Validity end date; unlike the start date, it may be null.
        private string _XLXSJGBMX_YXQZ;
        [ColumnMap(DbField = "XLXSJGBMX_YXQZ", CtrlName = "datYXQZ", Type = FieldType.DateTime, DbTitle = "有效期止",
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSJGBMX_YXQZ
        {
            get { return _XLXSJGBMX_YXQZ; }
            set { _XLXSJGBMX_YXQZ = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_WSJJ, 无税基价]
        // The four base price fields are typed Number with default 0 and Length 0, while their M
        // counterparts further down are typed String with length 22.
        private string _XLXSJGBMX_WSJJ;
        [ColumnMap(DbField = "XLXSJGBMX_WSJJ",
            CtrlName = "txtWSCLCB", DbTitle = "无税基价", Type = FieldType.Number,
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSJGBMX_WSJJ
        {
            get { return _XLXSJGBMX_WSJJ; }
            set { _XLXSJGBMX_WSJJ = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_HSJJ,含税基价]
        private string _XLXSJGBMX_HSJJ;
        [ColumnMap(DbField = "XLXSJGBMX_HSJJ",
            CtrlName = "txtCLCB", DbTitle = "含税基价",
            Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false,
            Length = 0)]
        public string XLXSJGBMX_HSJJ
        {
            get { return _XLXSJGBMX_HSJJ; }
            set { _XLXSJGBMX_HSJJ = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_WSBJ, 无税表价]
        private string _XLXSJGBMX_WSBJ;
        [ColumnMap(DbField = "XLXSJGBMX_WSBJ", CtrlName = "txtWSCPJJ",
            Type = FieldType.Number, DbTitle = "无税表价",
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSJGBMX_WSBJ
        {
            get { return _XLXSJGBMX_WSBJ; }
            set { _XLXSJGBMX_WSBJ = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_HSBJ, 含税表价]
        private string _XLXSJGBMX_HSBJ;
        [ColumnMap(DbField = "XLXSJGBMX_HSBJ",
            CtrlName = "txtCPJJ", Type = FieldType.Number,
            DbTitle = "含税表价", DefaultValue = "0",
            IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSJGBMX_HSBJ
        {
            get { return _XLXSJGBMX_HSBJ; }
            set { _XLXSJGBMX_HSBJ = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_BZ, 备注]
        private string _XLXSJGBMX_BZ;
        [ColumnMap(DbField = "XLXSJGBMX_BZ", CtrlName = "txtBZ", DbTitle = "备注",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSJGBMX_BZ
        {
            get { return _XLXSJGBMX_BZ; }
            set { _XLXSJGBMX_BZ = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_SYXH, 所依序号]
        private string _XLXSJGBMX_SYXH;
        [ColumnMap(DbField = "XLXSJGBMX_SYXH",
            CtrlName = "txtSYXH", DbTitle = "所依序号", Type = FieldType.String,DefaultValue = "0",
            IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSJGBMX_SYXH
        {
            get { return _XLXSJGBMX_SYXH; }
            set { _XLXSJGBMX_SYXH = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_JLDW, 计量单位]
        private string _XLXSJGBMX_JLDW;
        [ColumnMap(DbField = "XLXSJGBMX_JLDW",
            CtrlName = "txtJLDW", DbTitle = "计量单位",
            Type = FieldType.String,DefaultValue = "", IsAllowNull = true, IsKey = false, 
            Length = 8)]
        public string XLXSJGBMX_JLDW
        {
            get { return _XLXSJGBMX_JLDW; }
            set { _XLXSJGBMX_JLDW = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_HSJJM, 含税基价M]
        // First of the four M price fields. All four are String-typed with default "0", so no
        // numeric check from FieldType applies to them.
        private string _XLXSJGBMX_HSJJM;
        [ColumnMap(DbField = "XLXSJGBMX_HSJJM",
            CtrlName = "txtHSJJM", DbTitle = "含税基价M",
            Type = FieldType.String,DefaultValue = "0",
            IsAllowNull = true, IsKey = false, Length = 22)]
        public string XLXSJGBMX_HSJJM
        {
            get { return _XLXSJGBMX_HSJJM; }
            set { _XLXSJGBMX_HSJJM = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_HSBJM,含税表价M]
        private string _XLXSJGBMX_HSBJM;
        [ColumnMap(DbField = "XLXSJGBMX_HSBJM",
            CtrlName = "txtHSBJM", DbTitle = "含税表价M", Type = FieldType.String,
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 22)]
        public string XLXSJGBMX_HSBJM
        {
            get { return _XLXSJGBMX_HSBJM; }
            set { _XLXSJGBMX_HSBJM = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_WSJJM，无税基价M]
        private string _XLXSJGBMX_WSJJM;
        [ColumnMap(DbField = "XLXSJGBMX_WSJJM", CtrlName = "txtWSJJM", DbTitle = "无税基价M",
            Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 22)]
        public string XLXSJGBMX_WSJJM
        {
            get { return _XLXSJGBMX_WSJJM; }
            set { _XLXSJGBMX_WSJJM = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_WSBJM,无税表价M]
        private string _XLXSJGBMX_WSBJM;
        [ColumnMap(DbField = "XLXSJGBMX_WSBJM",
            CtrlName = "txtWSBJM", DbTitle = "无税表价M",
            Type = FieldType.String, DefaultValue = "0",
            IsAllowNull = true, IsKey = false, Length = 22)]
        public string XLXSJGBMX_WSBJM
        {
            get { return _XLXSJGBMX_WSBJM; }
            set { _XLXSJGBMX_WSBJM = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_WHR,维护人]
        // Maintainer name, id and time. CLQD_DR fills the same three values on the XLXSCLQD row it
        // creates, taking them from the session and DateTime.Now.
        private string _XLXSJGBMX_WHR;
        [ColumnMap(DbField = "XLXSJGBMX_WHR",
            CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSJGBMX_WHR
        {
            get { return _XLXSJGBMX_WHR; }
            set { _XLXSJGBMX_WHR = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_WHRID, 维护人工号]
        private string _XLXSJGBMX_WHRID;
        [ColumnMap(DbField = "XLXSJGBMX_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBMX_WHRID
        {
            get { return _XLXSJGBMX_WHRID; }
            set { _XLXSJGBMX_WHRID = value; }
        }
        #endregion

        #region 字段属性[PriceDetail.XLXSJGBMX_WHSJ,维护时间]
        private string _XLXSJGBMX_WHSJ;
        [ColumnMap(DbField = "XLXSJGBMX_WHSJ",
            CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBMX_WHSJ
        {
            get { return _XLXSJGBMX_WHSJ; }
            set { _XLXSJGBMX_WHSJ = value; }
        }
        #endregion

        /// <summary>
        /// 根据按钮状态设置控件的可输入性
        /// </summary>
        /// <param name="ct"></param>
        /// <param name="Upctrls"></param>
        public static void SetControlStateBySt(TControlState ct, ControlCollection Upctrls)
        {
            gtNumTextBox gtTxt;
            // Only Table, TableRow and TableCell are descended into. Numeric boxes inside any
            // other container, such as a panel, keep their current state.
            foreach (Control uc in Upctrls)
            {
                if ((uc is Table) || (uc is TableRow) || (uc is TableCell))
                {//Table、TableRow、TableCell类型控件
                    //递归
                    SetControlStateBySt(ct, uc.Controls);
                }
                else if (uc is gtNumTextBox)
                {//自定义数字型文本框
                    // Each numeric box reached must carry a TJYS attribute. AttributeCollection
                    // returns null for a missing key, and Trim on null would throw.
                    gtTxt = (gtNumTextBox)uc;
                    // In Add, Edit, Copy and Approve states, boxes with a non-empty TJYS attribute
                    // stay disabled because their value is filled in from the adjustment definition.
                    // The remaining boxes are editable. Every other state, viewing among them,
                    // makes all numeric boxes read-only.
                    if (ct == TControlState.Add || ct == TControlState.Edit || ct == TControlState.Copy || ct == TControlState.Approve)
                    {//新增、修改、复制或审批时可录入性  范围： 型号、电压等级、规格、价格、质量
                        //遍历调整定义中自动获取价格的位置
                        if (!gtTxt.Attributes["TJYS"].Trim().Equals(""))
                            gtTxt.Enabled = false;
                        else
                            gtTxt.Enabled = true;
                    }
                    else
                    { //其他状态时为只读
                        gtTxt.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// 将界面输入的需调整的运算值同步保存到数据表中
        /// </summary>
        /// <param name="db">数据库连接对象</param>
        /// <param name="sJGBID">价格表号</param>
        /// <param name="fXH">序号</param>
        /// <param name="Upctrls">界面输入控件集合</param>
        /// <returns></returns>
        public static bool SaveTZYZ(TDatabase db, string sJGBID, double fXH, ControlCollection Upctrls, CMISproSession tSession)
        {
            // Steps run in order: remove the old value row, insert a row holding only the key,
            // then fill one column per adjustment factor. Any exception from these steps is caught
            // and reported only as false, so callers must check the result.
            try
            {
                // Deleting first means the following insert starts from one fresh row for this key
                // instead of adding another beside an existing one.
                SqlBuilder sqlDel = new SqlBuilder(db);
                sqlDel.Clear();
                sqlDel.Add("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH=:pXH");
                sqlDel.ParamByName("pJGBID").Value = sJGBID.Trim();
                sqlDel.ParamByName("pXH").Value = fXH;
                db.ExecSQL(sqlDel);

                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID, XLXSJGBYZZ0_XH)");
                sql.Add(" values(:pJGBID, :pXH)");
                sql.ParamByName("pJGBID").Value = sJGBID.Trim();
                sql.ParamByName("pXH").Value = fXH;
                db.ExecSQL(sql);

                //从价格表元值中获取调整元值
                List<AdjustFactorInfo> lsTZList = XLBJDUtils.GetPriceGroupProcessesSorted(sJGBID.Trim());
                //将界面数据保存到数据表中
                string sYZID = "";
                // Factors arrive in the order GetPriceGroupProcessesSorted returns them. Each gets
                // its own UPDATE, so a list of n factors costs n + 2 statements.
                double fValue;
                foreach (AdjustFactorInfo tZYZXX in lsTZList)
                {
                    sYZID = tZYZXX.XLXSTZYZ_YZID.Trim();
                    // A factor with no matching box on the page yields 0, and that 0 is stored.
                    fValue = GetDataFromCtls(sYZID, Upctrls);
                    SqlBuilder sql1 = new SqlBuilder(db);
                    sql1.Clear();
                    sql1.Add("update XLXSJGBYZZ0 set ");
                    // The column is derived from the factor id by removing "JZ": id "JZ03" sets
                    // XLXSJGBYZZ0_YZZ03. The value is formatted into the SQL text by
                    // string.Format. An id whose remainder names no existing column gives an
                    // invalid statement.
                    sql1.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", sYZID.Replace("JZ", ""), fValue));
                    sql1.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH=:pXH ");
                    sql1.ParamByName("pJGBID").Value = sJGBID.Trim();
                    sql1.ParamByName("pXH").Value = fXH;
                    db.ExecSQL(sql1);
                }
                // Reached only after every factor update ran without an exception.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 从页面控件中获取调整元值
        /// </summary>
        /// <param name="sYZID">元值ID</param>
        /// <param name="Upctrls">页面控件集合</param>
        /// <returns></returns>
        private static double GetDataFromCtls(string sYZID, ControlCollection Upctrls)
        {
            // Search is depth-first in control order and stops at the first hit that it can
            // recognise.
            double fValue = 0;
            gtNumTextBox gtTxt;
            foreach (Control uc in Upctrls)
            {
                if ((uc is Table) || (uc is TableRow) || (uc is TableCell))
                {//Table、TableRow、TableCell类型控件
                    //递归
                    fValue = GetDataFromCtls(sYZID, uc.Controls);
                    // A nested result of 0 cannot be told apart from "not found", so scanning goes
                    // on to later siblings. Example: a cell holds JZ02 = 0 and a later cell holds
                    // another JZ02 = 5, and the method returns 5. Two top-level boxes in that
                    // order would return 0.
                    if (fValue != 0)
                        return fValue;
                }
                else if (uc is gtNumTextBox)
                {//自定义数字型文本框
                    gtTxt = (gtNumTextBox)uc;
                    // The name match is exact and case-sensitive, with no trimming. Every numeric
                    // box reached must have a NAME attribute, or Equals on null throws.
                    if (gtTxt.Attributes["NAME"].Equals(sYZID))
                        return gtTxt.Value;
                }
                else
                    continue;
            }
            return 0d;
        }

        /// <summary>
        /// 调整元值回写界面控件中FillDataToCtls
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <param name="dXH"></param>
        /// <param name="Upctrls"></param>
        public static void FillDataToCtls(string sJGBID, double dXH, ControlCollection Upctrls)
        {
            // Unlike SaveTZYZ, it takes no database argument and opens DBERP itself.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);
            // Only YZZ01 to YZZ10 are read, so values saved to higher-numbered factor columns are
            // not shown back on the page.
            sql.Add("select XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,");
            sql.Add("       XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10 ");
            sql.Add(" from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH=:pXH ");
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pXH").Value = dXH;

            DataSet ds = db.OpenDataSet(sql);
            // With no stored row, every box keeps whatever value it already holds. Otherwise only
            // the first returned row is used.
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sYZID;
                double fValue;
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    // Turns the column name back into a factor id, the inverse of the naming in
                    // SaveTZYZ: XLXSJGBYZZ0_YZZ07 becomes JZ07.
                    sYZID = ds.Tables[0].Columns[i].ColumnName.Trim().Replace("XLXSJGBYZZ0_YZZ", "JZ");
                    fValue = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][i].ToString().Trim());
                    // All ten columns are pushed, including factors with no matching box;
                    // SetValueToCtls simply finds nothing for those.
                    SetValueToCtls(sYZID, fValue, Upctrls);
                }
            }
        }

        /// <summary>
        /// 将计量值写回页面控件中
        /// </summary>
        /// <param name="sYZID">元值ID</param>
        /// <param name="dValue">计量值</param>
        /// <param name="Upctrls">页面控件集合</param>
        public static void SetValueToCtls(string sYZID, double dValue, ControlCollection Upctrls)
        {
            gtNumTextBox gtTxt;
            // Unlike GetDataFromCtls, this walk does not stop at a match: every box with the given
            // NAME, at any depth, receives the value.
            foreach (Control uc in Upctrls)
            {
                if ((uc is Table) || (uc is TableRow) || (uc is TableCell))
                {//Table、TableRow、TableCell类型控件
                    //递归
                    SetValueToCtls(sYZID, dValue, uc.Controls);
                }
                else if (uc is gtNumTextBox)
                {//自定义数字型文本框
                    gtTxt = (gtNumTextBox)uc;
                    if (gtTxt.Attributes["NAME"].Equals(sYZID))
                        gtTxt.Value = dValue;
                }
            }
        }

        /// <summary>
        /// 遍历界面控件获取调整元值对应三个元值合计，以供参数调整字典中计量值比较，计算计量值
        /// </summary>
        /// <param name="Upctrls">页面控件集合</param>
        /// <param name="dicTZYZ">参数调整字典</param>
        /// <param name="dicTZYZZ">调整元值字典</param>
        public static void getTZYZZ(ControlCollection Upctrls, Dictionary<string, string> dicTZYZ, ref Dictionary<string, double> dicTZYZZ)
        {
            // dicTZYZ maps a key to a comma-terminated list of box names. Each box whose name plus
            // a trailing comma appears in a value adds its Value to that key's total. Example:
            // {"A": "JZ01,JZ03,"} with JZ01 = 2 and JZ03 = 5 gives A = 7.
            gtNumTextBox gtTxt;
            foreach (Control uc in Upctrls)
            {
                if ((uc is Table) || (uc is TableRow) || (uc is TableCell))
                {//Table、TableRow、TableCell类型控件
                    //递归
                    getTZYZZ(uc.Controls, dicTZYZ, ref dicTZYZZ);
                }
                else if (uc is gtNumTextBox)
                {//自定义数字型文本框
                    gtTxt = (gtNumTextBox)uc;
                    // One box can count toward several keys. A key with no matching box gets no
                    // entry. Totals are added into the dictionary passed in, so values left from
                    // an earlier call grow rather than being replaced.
                    foreach (string sKey in dicTZYZ.Keys)
                    {
                        // This is a substring test, so a name listed last without a trailing comma
                        // is never matched. A name that ends another listed name also matches: Z01
                        // matches inside JZ01,.
                        if (dicTZYZ[sKey].Contains(gtTxt.Attributes["NAME"].Trim() + ","))
                        {
                            if (dicTZYZZ.ContainsKey(sKey))
                                dicTZYZZ[sKey]+= gtTxt.Value;
                            else
                                dicTZYZZ.Add(sKey, gtTxt.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取当前价格表最大序号并加1
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <returns></returns>
        public static int getMaxXH(string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select max(XLXSJGBMX_XH) from XLXSJGBMX where XLXSJGBMX_JGBID=:XLXSJGBMX_JGBID");
            sql.ParamByName("XLXSJGBMX_JGBID").Value = sJGBID.Trim();

            DataSet ds = db.OpenDataSet(sql);
            // MAX over no rows returns one NULL row whose string form is empty, so an empty price
            // table gets 1. Otherwise the result is the largest XH plus one, for example 7 gives
            // 8.
            if(!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString().Trim()))
                return  CMISproConvert.StrToInt(ds.Tables[0].Rows[0][0].ToString().Trim()) + 1;
            else
                return 1;
        }

        /// <summary>
        /// 材料清单导入
        /// </summary>
        /// <param name="sXLXHID">型号</param>
        /// <param name="sXLGGID">规格</param>
        /// <param name="sXLBZID">标准</param>
        /// <param name="sDYDJID">电压等级</param>
        /// <param name="sJGBID">价格表ID</param>
        /// <param name="sXH">序号</param>
        public static void CLQD_DR(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sJGBID, string sXH, CMISproSession tSession)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            // Everything below runs only when Utils.QYWFByWFVID returns true for "XLXSBJCLYL";
            // otherwise the call does nothing.
            if (Utils.QYWFByWFVID("XLXSBJCLYL"))
            {
                // A blank grade becomes a single space to match the stored form. The existence
                // check, the insert and the workflow update all use this same value.
                string sDYDJ = sDYDJID.Equals("") ? " " : sDYDJID;
                SqlBuilder sqlExist = new SqlBuilder(db);
                // The spec is used exactly as given, so '3*95' and '3×95' count as different
                // material-list entries here.
                sqlExist.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                sqlExist.ParamByName("pXLXHID").Value = sXLXHID;
                sqlExist.ParamByName("pXLGGID").Value = sXLGGID;
                sqlExist.ParamByName("pXLBZID").Value = sXLBZID;
                sqlExist.ParamByName("pDYDJID").Value = sDYDJ;
                // An existing material-list row for the same model, spec, standard and grade is
                // left as it is, and no second workflow is started for it.
                if (db.OpenDataSet(sqlExist).Tables[0].Rows.Count == 0)
                {
                    SqlBuilder sql = new SqlBuilder(db);
                    sql.Add("insert into XLXSCLQD(XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_BZ,XLXSCLQD_WHR,XLXSCLQD_WHRID,XLXSCLQD_WHSJ, ");
                    sql.Add("XLXSCLQD_CLJGBL01,XLXSCLQD_CLJGBL02,XLXSCLQD_CLJGBL03,XLXSCLQD_CLJGBL04,XLXSCLQD_CLJGBL05,XLXSCLQD_CLJGBL06,XLXSCLQD_CLJGBL07,XLXSCLQD_CLJGBL08,XLXSCLQD_CLJGBL09,XLXSCLQD_CLJGBL10,");
                    sql.Add("XLXSCLQD_CLJGBL11,XLXSCLQD_CLJGBL12,XLXSCLQD_CLJGBL13,XLXSCLQD_CLJGBL14,XLXSCLQD_CLJGBL15,XLXSCLQD_CLJGBL16,XLXSCLQD_CLJGBL17,XLXSCLQD_CLJGBL18,XLXSCLQD_CLJGBL19,XLXSCLQD_CLJGBL20,");
                    sql.Add("XLXSCLQD_CLJGBL21,XLXSCLQD_CLJGBL22,XLXSCLQD_CLJGBL23,XLXSCLQD_CLJGBL24,XLXSCLQD_CLJGBL25,XLXSCLQD_CLJGBL26,XLXSCLQD_CLJGBL27,XLXSCLQD_CLJGBL28,XLXSCLQD_CLJGBL29,XLXSCLQD_CLJGBL30,");
                    sql.Add("XLXSCLQD_CLJGBL31,XLXSCLQD_CLJGBL32,XLXSCLQD_CLJGBL33,XLXSCLQD_CLJGBL34,XLXSCLQD_CLJGBL35,XLXSCLQD_CLJGBL36,XLXSCLQD_CLJGBL37,XLXSCLQD_CLJGBL38,XLXSCLQD_CLJGBL39,XLXSCLQD_CLJGBL40,");
                    sql.Add("XLXSCLQD_CLJGBL41,XLXSCLQD_CLJGBL42,XLXSCLQD_CLJGBL43,XLXSCLQD_CLJGBL44,XLXSCLQD_CLJGBL45,XLXSCLQD_CLJGBL46,XLXSCLQD_CLJGBL47,XLXSCLQD_CLJGBL48,XLXSCLQD_CLJGBL49,XLXSCLQD_CLJGBL50,");
                    sql.Add("XLXSCLQD_CLJGBL51,XLXSCLQD_CLJGBL52,XLXSCLQD_CLJGBL53,XLXSCLQD_CLJGBL54,XLXSCLQD_CLJGBL55,XLXSCLQD_CLJGBL56,XLXSCLQD_CLJGBL57,XLXSCLQD_CLJGBL58,XLXSCLQD_CLJGBL59,XLXSCLQD_CLJGBL60,");
                    sql.Add("XLXSCLQD_CLJGBL61,XLXSCLQD_CLJGBL62,XLXSCLQD_CLJGBL63,XLXSCLQD_CLJGBL64,XLXSCLQD_CLJGBL65,XLXSCLQD_CLJGBL66,XLXSCLQD_CLJGBL67,XLXSCLQD_CLJGBL68,XLXSCLQD_CLJGBL69,XLXSCLQD_CLJGBL70,");
                    sql.Add("XLXSCLQD_CLJGBL71,XLXSCLQD_CLJGBL72,XLXSCLQD_CLJGBL73,XLXSCLQD_CLJGBL74,XLXSCLQD_CLJGBL75,XLXSCLQD_CLJGBL76,XLXSCLQD_CLJGBL77,XLXSCLQD_CLJGBL78,XLXSCLQD_CLJGBL79,XLXSCLQD_CLJGBL80) ");
                    sql.Add("values(:XLXSCLQD_XLXHID,:XLXSCLQD_XLGGID,:XLXSCLQD_XLBZID,:XLXSCLQD_DYDJID,:XLXSCLQD_BZ,:XLXSCLQD_WHR,:XLXSCLQD_WHRID,:XLXSCLQD_WHSJ, ");
                    // All 80 CLJGBL columns of the new row start at 1.0.
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    sql.Add("       1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0)");
                    sql.ParamByName("XLXSCLQD_XLXHID").Value = sXLXHID;
                    sql.ParamByName("XLXSCLQD_XLGGID").Value = sXLGGID;
                    sql.ParamByName("XLXSCLQD_XLBZID").Value = sXLBZID;
                    sql.ParamByName("XLXSCLQD_DYDJID").Value = sDYDJ;
                    // The remark records the source as the price table id and sequence joined by
                    // |, for example "J0001|3".
                    sql.ParamByName("XLXSCLQD_BZ").Value = string.Format("由价格表明细记录[{0}]自动生成。", sJGBID + "|" + sXH);
                    sql.ParamByName("XLXSCLQD_WHR").Value = tSession.UserName;
                    sql.ParamByName("XLXSCLQD_WHRID").Value = tSession.UserId;
                    sql.ParamByName("XLXSCLQD_WHSJ").Value = DateTime.Now;
                    db.ExecSQL(sql);

                    //调价格表规格图号导入规格图号前拟清单表[需审批通过才能出现在主表]
                    XLBJDUtils.SyncSpecHistoryOne(db, sXLGGID, tSession);

                    //运算处理后启动材料清单拟审批流程
                    TWorkflow WF = new TWorkflow(tSession, new System.Web.Caching.Cache());
                    // UMID and CurUserID are set before WFNewInst starts the instance under the
                    // workflow id looked up for "XLXSBJCLYL".
                    WF.UMID = 102579008;
                    WF.CurUserID = tSession.UserId;
                    WF.WFNewInst(WF.GetWFID("XLXSBJCLYL"), tSession.UserId);
                    // This update reads WPID, Awaiter, Handler, WFInst and WFID from WF only after
                    // WFNewInst, so it records what that call left in them. The action name comes
                    // from the Start action.
                    SqlBuilder sqlWF = new SqlBuilder(db);
                    sqlWF.Add("update XLXSCLQD set XLXSCLQD_WPID=:pWPID, XLXSCLQD_WFAWAITER=:pWFAWAITER, XLXSCLQD_WFHANDLER=:pWFHANDLER ");
                    // The WHERE repeats the four-part match of the existence check, which found no
                    // row before the insert, so it reaches the row just inserted.
                    sqlWF.Add(",XLXSCLQD_WFINST=:pWFINST,XLXSCLQD_WFID=:pWFID,XLXSCLQD_ACTNAME=:pACTNAME where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                    sqlWF.ParamByName("pWPID").Value = WF.WPID;
                    sqlWF.ParamByName("pWFAWAITER").Value = WF.Awaiter;
                    sqlWF.ParamByName("pWFHANDLER").Value = WF.Handler;
                    sqlWF.ParamByName("pWFINST").Value = WF.WFInst;
                    sqlWF.ParamByName("pWFID").Value = WF.WFID;
                    sqlWF.ParamByName("pACTNAME").Value = WF.GetWFActionName(TWFAction.Start);
                    sqlWF.ParamByName("pXLXHID").Value = sXLXHID;
                    sqlWF.ParamByName("pXLGGID").Value = sXLGGID;
                    sqlWF.ParamByName("pXLBZID").Value = sXLBZID;
                    sqlWF.ParamByName("pDYDJID").Value = sDYDJ;
                    db.ExecSQL(sqlWF);
                }
            }
        }

        /// <summary> 检验是否已有价格表明细 </summary>
        /// <param name="sJGBID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <returns></returns>
        public static int ExistJGBMX(string sJGBID,string sXLXHID,string sXLGGID,string sXLBZID,string sDYDJID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);
            // A blank grade becomes a single space so it can equal the stored blank form.
            sDYDJID = sDYDJID.Equals("") ? " " : sDYDJID;
            sql.Clear();
            sql.Add("select XLXSJGBMX_XH from XLXSJGBMX where XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_XLXHID=:pXLXHID and (XLXSJGBMX_XLGGID=:pXLGGID1 or XLXSJGBMX_XLGGID = :pXLGGID2) and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID ");
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            // The spec is tried in two spellings: with every '*' turned into '×', and with every
            // '×' turned into '*'. For "3×95+1×50" these are "3×95+1×50" and "3*95+1*50". A stored
            // spec that mixes both characters, such as "3*95+1×50", equals neither, so it is not
            // found even by an identical argument.
            sql.ParamByName("pXLGGID1").Value = sXLGGID.Replace('*', '×');
            sql.ParamByName("pXLGGID2").Value = sXLGGID.Replace('×', '*');
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;

            DataSet ds = db.OpenDataSet(sql);
            // The query has no ORDER BY, so when several rows match, the database decides which
            // row's XH comes back. -1 signals that no row matched.
            if (ds.Tables[0].Rows.Count > 0)
            {
                    return CMISproConvert.StrToInt(ds.Tables[0].Rows[0][0].ToString().Trim());
            }
            else
            {
                    return -1;
            }
        }

        /// <summary>
        /// 获取价格表有效性参数改变金额
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="sXXJGID"></param>
        /// <param name="fZXJM"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetJGBYZZ4(string sXLXHID, string sDYDJID, string sXXJGID, double fZXJM)
        {
            Dictionary<string, double> dicYZZ4 = new Dictionary<string, double>();
            dicYZZ4.Clear();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_YZID, ");
            // PX ranks rows by specificity: 1 when both voltage grade and XXJGID are set, 2 for
            // grade only, 3 for XXJGID only, 4 for neither. A single space means unset.
            sql.Add(" case  WHEN XLXSJGBYZZ4_DYDJID<>' ' and XLXSJGBYZZ4_XXJGID<>' ' then 1 ");
            sql.Add("   WHEN XLXSJGBYZZ4_DYDJID<>' ' and XLXSJGBYZZ4_XXJGID=' ' then 2 ");
            sql.Add("   WHEN XLXSJGBYZZ4_DYDJID=' ' and XLXSJGBYZZ4_XXJGID<>' ' then 3 ");
            sql.Add("   WHEN XLXSJGBYZZ4_DYDJID=' ' and XLXSJGBYZZ4_XXJGID=' ' then 4 ");
            sql.Add("   END AS PX,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID ");
            sql.Add("   from XLXSJGBYZZ4,XLXSTZYZ ");
            // The join ties each value to a factor with MXBH 'JZJ' in the value's own price table.
            // The method takes no price-table id, so rows from every price table for this model
            // take part.
            sql.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ4_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID and XLXSTZYZ_MXBH='JZJ'");
            sql.Add("   and XLXSJGBYZZ4_XLXHID=:pXLXHID ");
            // fZXJM must lie within [ZXJMXX, ZXJMSX], where ZXJMSX = 0 means no upper bound.
            // Example: with XX 10 and SX 0, any value from 10 up qualifies; with XX 10 and SX 50,
            // the value 60 is excluded.
            sql.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJM and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJM) or XLXSJGBYZZ4_ZXJMSX=0)");
            // Ordering by PX lets the ContainsKey checks below keep the first, and therefore most
            // specific, accepted row for each factor.
            sql.Add(" order by PX,XLXSJGBYZZ4_YZID");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pZXJM").Value = fZXJM;
            DataSet ds = db.OpenDataSet(sql);
            // Example: JZ05 has a PX 2 row for the requested grade with 1.2 and a PX 4 row with
            // 1.0. The PX 2 row comes first, so JZ05 maps to 1.2. With a different grade, the PX 2
            // row is skipped and 1.0 is kept.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // Database values are trimmed but the arguments are not, so an argument with
                    // surrounding spaces never matches. A PX 1 row needs both values to be equal.
                    if (ds.Tables[0].Rows[i]["XLXSJGBYZZ4_DYDJID"].ToString().Trim().Equals(sDYDJID) &&
                        ds.Tables[0].Rows[i]["XLXSJGBYZZ4_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!dicYZZ4.ContainsKey(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                            dicYZZ4.Add(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(),
                                CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    if (ds.Tables[0].Rows[i]["XLXSJGBYZZ4_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!dicYZZ4.ContainsKey(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                            dicYZZ4.Add(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(),
                                CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    if (ds.Tables[0].Rows[i]["XLXSJGBYZZ4_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!dicYZZ4.ContainsKey(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                            dicYZZ4.Add(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(),
                                CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                // PX 4 rows apply unconditionally and act as the fallback when no more specific
                // row was accepted for that factor.
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    if (!dicYZZ4.ContainsKey(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                        dicYZZ4.Add(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(),
                            CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                }
            }
            // An empty dictionary means no row applied. Among equally ranked rows for the same
            // factor, the one the database returns first is kept.
            return dicYZZ4;
        }
    }
}

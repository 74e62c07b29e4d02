/*
 * Maps one row of the XLXSBJCL quote-material table to an object that holds every column as a
 * string. The class-level TableMapAttribute carries the full SQL for listing, loading by key,
 * updating, inserting and deleting rows. Each :name parameter in that SQL has the same name as a
 * column's DbField. Each public property carries a ColumnMapAttribute that ties its column to a
 * form control through CtrlName and records the declared type, title, default, nullability, key
 * flag and length. The class inherits from EntityManager and declares no methods, so it adds no
 * logic of its own.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    // QuerySelSql and EntitySelSql return the same 21 columns, so a listed row and a row loaded by
    // key fill the same properties. The first returns every row ordered by material code; the
    // second returns one row by key. Both read a null VAT rate as 0.0, and UpdateSql writes 0.0
    // when that parameter is null. UpdateSql sets every column, the key included, but finds the
    // row through :XLXSBJCL_OLDBJCLID, so the material code can change while the row is still
    // found by its previous code.
    [TableMapAttribute
  (
    DB = "DBERP",
    DbTableName = "XLXSBJCL",
    Umid = 100860012,
    IsWorkFlow = false,
    IsAttach = false,
    QuerySelSql = "select XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC, XLXSBJCL_BJJZ,XLXSBJCL_JTZ,XLXSBJCL_JLZ, XLXSBJCL_BJHQ,XLXSBJCL_CLHQFD, isnull(XLXSBJCL_ZZSL,0.0) as XLXSBJCL_ZZSL, XLXSBJCL_JGYBJCLID, XLXSBJCL_CGY, XLXSBJCL_HQBDPL,XLXSBJCL_ZCSCPZ,XLXSBJCL_ZCSCID, XLXSBJCL_SFQR,XLXSBJCL_QYRQ, XLXSBJCL_TYBZ, XLXSBJCL_TYRQ, XLXSBJCL_BZ, XLXSBJCL_WHRID, XLXSBJCL_WHR, XLXSBJCL_WHSJ from XLXSBJCL where 1=1 order by XLXSBJCL_BJCLID ",
    EntitySelSql = "select XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC, XLXSBJCL_BJJZ,XLXSBJCL_JTZ,XLXSBJCL_JLZ,XLXSBJCL_BJHQ,XLXSBJCL_CLHQFD,isnull(XLXSBJCL_ZZSL,0.0) as XLXSBJCL_ZZSL, XLXSBJCL_JGYBJCLID, XLXSBJCL_CGY, XLXSBJCL_HQBDPL,XLXSBJCL_ZCSCPZ,XLXSBJCL_ZCSCID, XLXSBJCL_SFQR,XLXSBJCL_QYRQ, XLXSBJCL_TYBZ, XLXSBJCL_TYRQ, XLXSBJCL_BZ, XLXSBJCL_WHRID, XLXSBJCL_WHR, XLXSBJCL_WHSJ from XLXSBJCL where XLXSBJCL_BJCLID=:XLXSBJCL_BJCLID",
    UpdateSql = "UPDATE XLXSBJCL SET XLXSBJCL_BJCLID=:XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC=:XLXSBJCL_BJCLMC,XLXSBJCL_BJJZ=:XLXSBJCL_BJJZ,XLXSBJCL_JTZ=:XLXSBJCL_JTZ,XLXSBJCL_JLZ=:XLXSBJCL_JLZ,XLXSBJCL_BJHQ=:XLXSBJCL_BJHQ,XLXSBJCL_CLHQFD=:XLXSBJCL_CLHQFD, XLXSBJCL_ZZSL = isnull(:XLXSBJCL_ZZSL,0.0), XLXSBJCL_JGYBJCLID=:XLXSBJCL_JGYBJCLID, XLXSBJCL_CGY=:XLXSBJCL_CGY,XLXSBJCL_HQBDPL=:XLXSBJCL_HQBDPL,XLXSBJCL_ZCSCPZ=:XLXSBJCL_ZCSCPZ,XLXSBJCL_ZCSCID=:XLXSBJCL_ZCSCID,XLXSBJCL_SFQR=:XLXSBJCL_SFQR,XLXSBJCL_QYRQ=:XLXSBJCL_QYRQ, XLXSBJCL_TYBZ=:XLXSBJCL_TYBZ, XLXSBJCL_TYRQ=:XLXSBJCL_TYRQ,XLXSBJCL_BZ=:XLXSBJCL_BZ,XLXSBJCL_WHRID=:XLXSBJCL_WHRID,XLXSBJCL_WHR=:XLXSBJCL_WHR,XLXSBJCL_WHSJ=:XLXSBJCL_WHSJ WHERE XLXSBJCL_BJCLID=:XLXSBJCL_OLDBJCLID",
    InsertSql = " insert into XLXSBJCL( "
    + "\r\n   XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ,XLXSBJCL_BJJZ,XLXSBJCL_JTZ,XLXSBJCL_JLZ,XLXSBJCL_CLHQFD,XLXSBJCL_SFQR, "
    + "\r\n   XLXSBJCL_ZZSL,XLXSBJCL_JGYBJCLID,XLXSBJCL_CGY,XLXSBJCL_HQBDPL,XLXSBJCL_ZCSCPZ,XLXSBJCL_ZCSCID,XLXSBJCL_QYRQ,XLXSBJCL_TYBZ,XLXSBJCL_TYRQ,XLXSBJCL_BZ,XLXSBJCL_WHR,XLXSBJCL_WHRID,XLXSBJCL_WHSJ) "
    + "\r\n values( "
    + "\r\n   :XLXSBJCL_BJCLID,:XLXSBJCL_BJCLMC,:XLXSBJCL_BJHQ,:XLXSBJCL_BJJZ,:XLXSBJCL_JTZ,:XLXSBJCL_JLZ,:XLXSBJCL_CLHQFD,:XLXSBJCL_SFQR, "
    + "\r\n   :XLXSBJCL_ZZSL,:XLXSBJCL_JGYBJCLID,:XLXSBJCL_CGY,:XLXSBJCL_HQBDPL,:XLXSBJCL_ZCSCPZ,:XLXSBJCL_ZCSCID,:XLXSBJCL_QYRQ,:XLXSBJCL_TYBZ,:XLXSBJCL_TYRQ,:XLXSBJCL_BZ,:XLXSBJCL_WHR,:XLXSBJCL_WHRID,:XLXSBJCL_WHSJ) ",
    DeleteSql = " delete from XLXSBJCL where XLXSBJCL_BJCLID =:XLXSBJCL_BJCLID "
    )]
    public class CableQuoteMaterialEntity : EntityManager
    {
        // Each backing field is named after its column with a leading underscore. All of them are
        // strings whatever FieldType the column declares, so dates, numbers and flags enter and
        // leave this object as text.
        private string _XLXSBJCL_BJCLID;
        private string _XLXSBJCL_BJCLMC;
        private string _XLXSBJCL_BJJZ;
        private string _XLXSBJCL_JTZ;
        private string _XLXSBJCL_JLZ;
        private string _XLXSBJCL_BJHQ;
        private string _XLXSBJCL_CLHQFD;
        private string _XLXSBJCL_ZZSL;
        private string _XLXSBJCL_JGYBJCLID;
        private string _XLXSBJCL_CGY;
        private string _XLXSBJCL_HQBDPL;
        private string _XLXSBJCL_ZCSCPZ;
        private string _XLXSBJCL_ZCSCID;
        private string _XLXSBJCL_QYRQ;
        private string _XLXSBJCL_SFQR;
        private string _XLXSBJCL_TYBZ;
        private string _XLXSBJCL_TYRQ;
        private string _XLXSBJCL_BZ;
        private string _XLXSBJCL_WHRID;
        private string _XLXSBJCL_WHR;
        private string _XLXSBJCL_WHSJ;

        // This is the only column marked IsKey. EntitySelSql, DeleteSql and the SET part of
        // UpdateSql all bind it by the parameter name XLXSBJCL_BJCLID. It may not be null, and its
        // length of 20 caps the code.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_BJCLID",
          CtrlName = "txtBJCLID",
          Type = FieldType.String,
          DbTitle = "材料编码",
          DefaultValue = "",
          IsAllowNull = false,
          IsKey = true,
          Length = 20
          )]
        public string MaterialCode
        {
            get { return _XLXSBJCL_BJCLID; }
            set { _XLXSBJCL_BJCLID = value; }
        }

        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_BJCLMC",
          CtrlName = "txtBJCLMC",
          Type = FieldType.String,
          DbTitle = "材料名称",
          DefaultValue = "",
          IsAllowNull = false,
          IsKey = false,
          Length = 100
          )]
        public string MaterialName
        {
            get { return _XLXSBJCL_BJCLMC; }
            set { _XLXSBJCL_BJCLMC = value; }
        }

        // Boolean columns here are one-character strings rather than bool, so their defaults are
        // written as the text Y or N. This flag defaults to Y, while the copper and aluminium
        // weight flags default to N.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_BJJZ",
          CtrlName = "chkBJJZ",
          Type = FieldType.Boolean,
          DbTitle = "报价计重",
          DefaultValue = "Y",
          IsAllowNull = true,
          IsKey = false,
          Length = 1
          )]
        public string QuoteByWeight
        {
            get { return _XLXSBJCL_BJJZ; }
            set { _XLXSBJCL_BJJZ = value; }
        }

        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_JTZ",
          CtrlName = "chkJTZ",
          Type = FieldType.Boolean,
          DbTitle = "计铜重",
          DefaultValue = "N",
          IsAllowNull = true,
          IsKey = false,
          Length = 1
          )]
        public string ChargeByCopperWeight
        {
            get { return _XLXSBJCL_JTZ; }
            set { _XLXSBJCL_JTZ = value; }
        }

        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_JLZ",
          CtrlName = "chkJLZ",
          Type = FieldType.Boolean,
          DbTitle = "计铝重",
          DefaultValue = "N",
          IsAllowNull = true,
          IsKey = false,
          Length = 1
          )]
        public string ChargeByAluminumWeight
        {
            get { return _XLXSBJCL_JLZ; }
            set { _XLXSBJCL_JLZ = value; }
        }

        // Unlike the other one-character columns, this one is typed String rather than Boolean,
        // may not be null, and is bound to a combo box.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_BJHQ",
          CtrlName = "cbxBJHQ",
          Type = FieldType.String,
          DbTitle = "报价行情",
          DefaultValue = "",
          IsAllowNull = false,
          IsKey = false,
          Length = 1
          )]
        public string QuoteMarket
        {
            get { return _XLXSBJCL_BJHQ; }
            set { _XLXSBJCL_BJHQ = value; }
        }

        // This is typed Boolean like the flags above, but its default is empty rather than Y or N,
        // so a new row starts with neither value.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_CLHQFD",
          CtrlName = "chkCLHQFD",
          Type = FieldType.Boolean,
          DbTitle = "材料行情分段",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 1
          )]
        public string MarketSegmented
        {
            get { return _XLXSBJCL_CLHQFD; }
            set { _XLXSBJCL_CLHQFD = value; }
        }

        // The column is declared as Number with length 0 but is held as text. The select and
        // update SQL turn a null here into 0.0, so a loaded or updated row never carries a null
        // rate.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_ZZSL",
          CtrlName = "txtZZSL",
          Type = FieldType.Number,
          DbTitle = "增值税率%",
          DefaultValue = "0",
          IsAllowNull = true,
          IsKey = false,
          Length = 0
          )]
        public string VatRate
        {
            get { return _XLXSBJCL_ZZSL; }
            set { _XLXSBJCL_ZZSL = value; }
        }

        // This is bound to a combo box and has the same 20-character length as MaterialCode.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_JGYBJCLID",
          CtrlName = "cbxJGYBJCLID",
          Type = FieldType.String,
          DbTitle = "加工原报价材料ID",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 20
          )]
        public string ProcessedSourceMaterialId
        {
            get { return _XLXSBJCL_JGYBJCLID; }
            set { _XLXSBJCL_JGYBJCLID = value; }
        }

        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_CGY",
          CtrlName = "txtCGY",
          Type = FieldType.String,
          DbTitle = "采购员",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 30
          )]
        public string Buyer
        {
            get { return _XLXSBJCL_CGY; }
            set { _XLXSBJCL_CGY = value; }
        }

        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_HQBDPL",
          CtrlName = "txtHQBDPL",
          Type = FieldType.String,
          DbTitle = "行情变动频率",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 30
          )]
        public string MarketChangeFrequency
        {
            get { return _XLXSBJCL_HQBDPL; }
            set { _XLXSBJCL_HQBDPL = value; }
        }

        // The control names here do not follow the column suffixes: XLXSBJCL_ZCSCPZ binds to
        // cbxZCSC, and XLXSBJCL_ZCSCID binds to cbxZCSCPZ. Any change to either control must
        // follow the CtrlName values, not the column names.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_ZCSCPZ",
          CtrlName = "cbxZCSC",
          Type = FieldType.String,
          DbTitle = "主材市场",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 20
          )]
        public string MainMaterialMarket
        {
            get { return _XLXSBJCL_ZCSCPZ; }
            set { _XLXSBJCL_ZCSCPZ = value; }
        }

        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_ZCSCID",
          CtrlName = "cbxZCSCPZ",
          Type = FieldType.String,
          DbTitle = "主材市场品种",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 10
          )]
        public string MainMaterialMarketVariety
        {
            get { return _XLXSBJCL_ZCSCID; }
            set { _XLXSBJCL_ZCSCID = value; }
        }

        // Dates are typed DateTime with length 0 but kept as strings, so any parsing or formatting
        // happens outside this class.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_QYRQ",
          CtrlName = "datQYRQ",
          Type = FieldType.DateTime,
          DbTitle = "启用日期",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 0
          )]
        public string EnableDate
        {
            get { return _XLXSBJCL_QYRQ; }
            set { _XLXSBJCL_QYRQ = value; }
        }

        // The confirm flag is bound to chkQR, not to a control named after its column suffix SFQR.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_SFQR",
          CtrlName = "chkQR",
          Type = FieldType.Boolean,
          DbTitle = "确认",
          DefaultValue = "N",
          IsAllowNull = true,
          IsKey = false,
          Length = 1
          )]
        public string IsConfirmed
        {
            get { return _XLXSBJCL_SFQR; }
            set { _XLXSBJCL_SFQR = value; }
        }

        // The disabled flag and DisableDate are separate columns, and nothing in this class keeps
        // them consistent. Setting one leaves the other unchanged.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_TYBZ",
          CtrlName = "chkTYBZ",
          Type = FieldType.Boolean,
          DbTitle = "停用",
          DefaultValue = "N",
          IsAllowNull = true,
          IsKey = false,
          Length = 1
          )]
        public string IsDisabled
        {
            get { return _XLXSBJCL_TYBZ; }
            set { _XLXSBJCL_TYBZ = value; }
        }

        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_TYRQ",
          CtrlName = "datTYRQ",
          Type = FieldType.DateTime,
          DbTitle = "停用日期",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 0
          )]
        public string DisableDate
        {
            get { return _XLXSBJCL_TYRQ; }
            set { _XLXSBJCL_TYRQ = value; }
        }

        // The remark allows up to 250 characters, the longest limit among these columns.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_BZ",
          CtrlName = "txtBZ",
          Type = FieldType.String,
          DbTitle = "备注",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 250
          )]
        public string Remark
        {
            get { return _XLXSBJCL_BZ; }
            set { _XLXSBJCL_BZ = value; }
        }

        // The FieldType.String type marks this column for the framework's handling of user IDs, and
        // it is limited to 10 characters. Maintainer holds the name separately, so the two values
        // can drift apart.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_WHRID",
          CtrlName = "txtWHRID",
          Type = FieldType.String,
          DbTitle = "维护人工号",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 10
          )]
        public string MaintainerId
        {
            get { return _XLXSBJCL_WHRID; }
            set { _XLXSBJCL_WHRID = value; }
        }

        // This holds the maintainer's name, up to 30 characters, alongside the 10-character
        // MaintainerId above.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_WHR",
          CtrlName = "txtWHR",
          Type = FieldType.String,
          DbTitle = "维护人",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 30
          )]
        public string Maintainer
        {
            get { return _XLXSBJCL_WHR; }
            set { _XLXSBJCL_WHR = value; }
        }

        // Unlike the other DateTime columns, which declare length 0, this one declares length 8.
        [ColumnMapAttribute
        (
          DbField = "XLXSBJCL_WHSJ",
          CtrlName = "datWHSJ",
          Type = FieldType.DateTime,
          DbTitle = "维护时间",
          DefaultValue = "",
          IsAllowNull = true,
          IsKey = false,
          Length = 8
          )]
        public string MaintainTime
        {
            get { return _XLXSBJCL_WHSJ; }
            set { _XLXSBJCL_WHSJ = value; }
        }
    }
}

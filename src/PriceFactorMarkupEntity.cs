/*
 * Maps rows of table XLXSTZYZ in DBERP: the class's TableMap attribute holds the list query and
 * the single-row select, insert, update and delete SQL, and each ColumnMap ties a property to a
 * column, control, title, length and null rule. Rows are keyed by XLXSTZYZ_MXBH plus
 * XLXSTZYZ_YZID, which the single-row select, update and delete all filter on. That select also
 * returns both keys again under OLD_ aliases and reads a null XLXSTZYZ_QYGYGXXD as 'N'. The update
 * writes only XLXSTZYZ_YZZJDKCJSFS; the insert replaces null parameters with defaults such as 'N'
 * for several flags, 0 for XLXSTZYZ_TJMDID and a space for XLXSTZYZ_TJYS.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.DB;
using BraraRia.N_MODEL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_WORKFLOW;



namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调价因子加点扩充实体。
    /// </summary>
    [TableMap(
    DB = "DBERP",
    DbTableName = "XLXSTZYZ",
    Umid = 100860130,
    IsWorkFlow = false,
    IsAttach = false,
    UseWhr = true,
    QuerySelSql =
    @"select XLXSTZYZ_YZZJDKCJSFS,XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_ABJCPJYYZZ, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,
 XLXSTZYZ_MINC,XLXSTZYZ_TJYS,XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD 
 from XLXSTZYZ 
 where 1=1 ",

    EntitySelSql =
    @" select XLXSTZYZ_YZZJDKCJSFS,XLXSTZYZ_MXBH, XLXSTZYZ_MXBH as OLD_XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZID as OLD_XLXSTZYZ_YZID,XLXSTZYZ_YZMC, XLXSTZYZ_JJFS,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_ABJCPJYYZZ, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR,XLXSTZYZ_XSYZJE, 
 XLXSTZYZ_WHSJ,XLXSTZYZ_MINC,XLXSTZYZ_TJYS,ISNULL(XLXSTZYZ_QYGYGXXD,'N') AS XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD, 
 XLXSTZYZ_MRTJFW,XLXSTZYZ_BJSDTZFSYZZ
 from XLXSTZYZ 
 where XLXSTZYZ_MXBH =:XLXSTZYZ_MXBH and XLXSTZYZ_YZID =:XLXSTZYZ_YZID",

    UpdateSql =
   @" update XLXSTZYZ 
 set XLXSTZYZ_YZZJDKCJSFS=:XLXSTZYZ_YZZJDKCJSFS 
 where XLXSTZYZ_MXBH =:XLXSTZYZ_MXBH and XLXSTZYZ_YZID = :XLXSTZYZ_YZID ",

    InsertSql =
    @" insert into XLXSTZYZ( 
 XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_JJFS,XLXSTZYZ_ABJCPJYYZZ,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,XLXSTZYZ_XSYZJE, XLXSTZYZ_MINC,XLXSTZYZ_TJYS,XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD,
 XLXSTZYZ_MRTJFW,XLXSTZYZ_BJSDTZFSYZZ ) 
 values( 
 :XLXSTZYZ_MXBH, :XLXSTZYZ_YZID, :XLXSTZYZ_YZMC, ISNULL(:XLXSTZYZ_BCYTJ,'N'), :XLXSTZYZ_XSXH, :XLXSTZYZ_JJFS,isnull(:XLXSTZYZ_ABJCPJYYZZ,'N'),isnull(:XLXSTZYZ_YZZBT,'N'),isnull(:XLXSTZYZ_FGQCP,'N'),isnull(:XLXSTZYZ_TJMDID,0), 
 :XLXSTZYZ_BZ, :XLXSTZYZ_WHRID, :XLXSTZYZ_WHR, :XLXSTZYZ_WHSJ,:XLXSTZYZ_XSYZJE, 
 :XLXSTZYZ_MINC,isnull(:XLXSTZYZ_TJYS,' '),:XLXSTZYZ_QYGYGXXD,:XLXSTZYZ_JGBID,:XLXSTZYZ_BJCLID,:XLXSTZYZ_TJYZID,:XLXSTZYZ_WPIDLIST,:XLXSTZYZ_ZDWPIDLIST,ISNULL(:XLXSTZYZ_HCBZ,'N'),:XLXSTZYZ_TJLX,:XLXSTZYZ_TYZZYZID,isnull(:XLXSTZYZ_YZZZD,'N'),
 :XLXSTZYZ_MRTJFW,:XLXSTZYZ_BJSDTZFSYZZ ) 
",
    DeleteSql =
    @" delete from XLXSTZYZ where XLXSTZYZ_MXBH =:XLXSTZYZ_MXBH and XLXSTZYZ_YZID =:XLXSTZYZ_YZID "
    )]
    public class PriceFactorMarkupEntity : EntityManager
    {
        // The backing fields hold whatever the setters receive; no property trims its value,
        // checks its length or applies the ColumnMap DefaultValue.
        private string _XLXSTZYZ_MXBH;
        private string _XLXSTZYZ_YZID;
        private string _XLXSTZYZ_YZMC;
        private string _XLXSTZYZ_TJYZID;
        private string _XLXSTZYZ_JJFS;
        private string _XLXSTZYZ_YZZJDKCJSFS;
        private string _XLXSTZYZ_WHR;
        private string _XLXSTZYZ_WHRID;
        private string _XLXSTZYZ_WHSJ;

        /// <summary>
        /// 模型编号
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_MXBH",
        CtrlName = "txtMXBH",
        DbTitle = "模型编号",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = false,
        IsKey = true,
        Length = 3)]
        public string XLXSTZYZ_MXBH
        {
            // First half of the composite key (Length 3, no nulls); the :XLXSTZYZ_MXBH placeholder
            // in the select, update and delete where clauses uses the same name as this property.
            set { _XLXSTZYZ_MXBH = value; }
            // Getters return the raw backing value, so a property that is never set reads as null
            // rather than the empty DefaultValue.
            get { return _XLXSTZYZ_MXBH; }
        }

        /// <summary>
        /// 调价因子编码
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_YZID",
        CtrlName = "txtYZID",
        DbTitle = "调价因子编码",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = false,
        IsKey = true,
        Length = 10)]
        public string XLXSTZYZ_YZID
        {
            // Second half of the key (Length 10); update and delete touch a row only when both
            // MXBH and YZID equal the stored pair.
            set { _XLXSTZYZ_YZID = value; }
            get { return _XLXSTZYZ_YZID; }
        }

        /// <summary>
        /// 调价因子名称
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_YZMC",
        CtrlName = "txtYZMC",
        DbTitle = "调价因子名称",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = false,
        IsKey = false,
        Length = 30)]
        public string XLXSTZYZ_YZMC
        {
            // Of the mapped statements, only the insert writes this column; UpdateSql leaves a
            // changed name unsaved.
            set { _XLXSTZYZ_YZMC = value; }
            get { return _XLXSTZYZ_YZMC; }
        }

        /// <summary>
        /// 调价因子ID
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_TJYZID",
        CtrlName = "cbxTJYZID",
        DbTitle = "调价因子ID",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = false,
        IsKey = false,
        Length = 10)]
        public string XLXSTZYZ_TJYZID
        {
            // Like the name, this column is written only by the insert, and the update leaves it
            // as stored.
            set { _XLXSTZYZ_TJYZID = value; }
            get { return _XLXSTZYZ_TJYZID; }
        }

        /// <summary>
        /// 调价方式
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_JJFS",
        CtrlName = "cbxJJFS",
        DbTitle = "调价方式",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = false,
        IsKey = false,
        Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            // Length 2 and not nullable per its ColumnMap; the insert passes :XLXSTZYZ_JJFS
            // through with no ISNULL default, unlike the flag columns.
            set { _XLXSTZYZ_JJFS = value; }
            get { return _XLXSTZYZ_JJFS; }
        }

        /// <summary>
        /// 因子值加点扩充计算方式
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_YZZJDKCJSFS",
        CtrlName = "cbxYZZJDKCJSFS",
        DbTitle = "因子值加点扩充计算方式",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = false,
        IsKey = false,
        Length = 1)]
        public string XLXSTZYZ_YZZJDKCJSFS
        {
            // This is the one column UpdateSql sets (Length 1, not nullable). Changing any other
            // property and saving through the update leaves those columns as they were.
            set { _XLXSTZYZ_YZZJDKCJSFS = value; }
            get { return _XLXSTZYZ_YZZJDKCJSFS; }
        }

        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_WHR",
        CtrlName = "txtWHR",
        DbTitle = "维护人",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = true,
        IsKey = false,
        Length = 30)]
        public string XLXSTZYZ_WHR
        {
            // Nullable, as are WHRID and WHSJ; the insert passes all three through as given, and
            // the update SQL never changes them.
            set { _XLXSTZYZ_WHR = value; }
            get { return _XLXSTZYZ_WHR; }
        }

        /// <summary>
        /// 维护人工号
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_WHRID",
        CtrlName = "txtWHRID",
        DbTitle = "维护人工号",
        Type = FieldType.String,
        DefaultValue = "",
        IsAllowNull = true,
        IsKey = false,
        Length = 10)]
        public string XLXSTZYZ_WHRID
        {
            set { _XLXSTZYZ_WHRID = value; }
            get { return _XLXSTZYZ_WHRID; }
        }

        /// <summary>
        /// 维护时间
        /// </summary>
        [ColumnMap(
        DbField = "XLXSTZYZ_WHSJ",
        CtrlName = "datWHSJ",
        DbTitle = "维护时间",
        Type = FieldType.DateTime,
        DefaultValue = "",
        IsAllowNull = true,
        IsKey = false,
        Length = 10)]
        public string XLXSTZYZ_WHSJ
        {
            // Held as a string although its ColumnMap declares FieldType.DateTime; the property
            // does no parsing, so any text is kept as given.
            set { _XLXSTZYZ_WHSJ = value; }
            get { return _XLXSTZYZ_WHSJ; }
        }
    }
}

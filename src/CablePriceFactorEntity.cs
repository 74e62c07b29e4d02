/*
 * Maps one row of table XLXSTZYZ in database DBERP onto an entity with one string property per
 * column. Each property's ColumnMap ties a page control to a field, and the class attribute
 * carries the SQL to list, load, update, insert and delete rows. A row is keyed by the pair
 * XLXSTZYZ_MXBH and XLXSTZYZ_YZID. Loading a single record copies that key into the OLD_
 * properties. Update finds the row by those copies while writing the current key values, so
 * changing a key only works on an entity that was loaded first.
 */
using System;
using BraraRia.N_MODEL.Page;
using System.Web;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_PUBLIC2;
using Newtonsoft.Json;

namespace BraraRia.CableSalesQuote
{
    // QuerySelSql ends in an always-true where 1=1, so any condition placed after it must start
    // with and. It omits XSYZJE, MRTJFW, BJSDTZFSYZZ, TJBZXYZZ, TJBZDYZZ and MRTBYZ, which only
    // EntitySelSql reads. Update rewrites both key columns and locates the row through the OLD_
    // parameters, while Delete matches the current key values. Null parameters get defaults in
    // SQL: TJMDID becomes 0, TJYS becomes a single space, and several flags become 'N'. YZZBT and
    // FGQCP get the 'N' default on insert but not on update.
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860005, IsAttach = false, UseWhr = true, IsWorkFlow = false,
    QuerySelSql = @"select XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_ABJCPJYYZZ, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,
 XLXSTZYZ_MINC,XLXSTZYZ_TJYS,XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD 
 from XLXSTZYZ 
 where 1=1 ",
    EntitySelSql = @" select XLXSTZYZ_MXBH, XLXSTZYZ_MXBH as OLD_XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZID as OLD_XLXSTZYZ_YZID,XLXSTZYZ_YZMC, XLXSTZYZ_JJFS,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_ABJCPJYYZZ, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR,XLXSTZYZ_XSYZJE, 
 XLXSTZYZ_WHSJ,XLXSTZYZ_MINC,XLXSTZYZ_TJYS,ISNULL(XLXSTZYZ_QYGYGXXD,'N') AS XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD, 
 XLXSTZYZ_MRTJFW,XLXSTZYZ_BJSDTZFSYZZ,XLXSTZYZ_TJBZXYZZ,XLXSTZYZ_TJBZDYZZ,XLXSTZYZ_MRTBYZ 
 from XLXSTZYZ 
 where XLXSTZYZ_MXBH =:OLD_XLXSTZYZ_MXBH and XLXSTZYZ_YZID =:OLD_XLXSTZYZ_YZID",
    UpdateSql = @" update XLXSTZYZ 
 set XLXSTZYZ_MXBH = :XLXSTZYZ_MXBH, XLXSTZYZ_YZID = :XLXSTZYZ_YZID, XLXSTZYZ_YZMC= :XLXSTZYZ_YZMC, XLXSTZYZ_JJFS=:XLXSTZYZ_JJFS,XLXSTZYZ_YZZBT=:XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP=:XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID=isnull(:XLXSTZYZ_TJMDID,0),XLXSTZYZ_XSYZJE=:XLXSTZYZ_XSYZJE,
 XLXSTZYZ_BCYTJ=isnull(:XLXSTZYZ_BCYTJ,'N'), XLXSTZYZ_XSXH = :XLXSTZYZ_XSXH, XLXSTZYZ_ABJCPJYYZZ=isnull(:XLXSTZYZ_ABJCPJYYZZ,'N'), XLXSTZYZ_BZ = :XLXSTZYZ_BZ, XLXSTZYZ_WHRID = :XLXSTZYZ_WHRID, XLXSTZYZ_WHR = :XLXSTZYZ_WHR, XLXSTZYZ_WHSJ = :XLXSTZYZ_WHSJ, 
 XLXSTZYZ_MINC=:XLXSTZYZ_MINC,XLXSTZYZ_TJYS=isnull(:XLXSTZYZ_TJYS,' '),XLXSTZYZ_QYGYGXXD=:XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID=:XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID=:XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID=:XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST=:XLXSTZYZ_WPIDLIST, XLXSTZYZ_ZDWPIDLIST=:XLXSTZYZ_ZDWPIDLIST,
 XLXSTZYZ_HCBZ=ISNULL(:XLXSTZYZ_HCBZ,'N'),XLXSTZYZ_TJLX=:XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID=:XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD = isnull(:XLXSTZYZ_YZZZD,'N'),XLXSTZYZ_MRTBYZ=:XLXSTZYZ_MRTBYZ,
 XLXSTZYZ_MRTJFW = :XLXSTZYZ_MRTJFW,XLXSTZYZ_BJSDTZFSYZZ=:XLXSTZYZ_BJSDTZFSYZZ,XLXSTZYZ_TJBZXYZZ=:XLXSTZYZ_TJBZXYZZ,XLXSTZYZ_TJBZDYZZ=:XLXSTZYZ_TJBZDYZZ 
 where XLXSTZYZ_MXBH =:OLD_XLXSTZYZ_MXBH and XLXSTZYZ_YZID = :OLD_XLXSTZYZ_YZID ",
    InsertSql = @" insert into XLXSTZYZ( 
 XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_JJFS,XLXSTZYZ_ABJCPJYYZZ,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,XLXSTZYZ_XSYZJE,XLXSTZYZ_MRTBYZ, XLXSTZYZ_MINC,XLXSTZYZ_TJYS,XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD,
 XLXSTZYZ_MRTJFW,XLXSTZYZ_BJSDTZFSYZZ,XLXSTZYZ_TJBZXYZZ,XLXSTZYZ_TJBZDYZZ ) 
 values( 
 :XLXSTZYZ_MXBH, :XLXSTZYZ_YZID, :XLXSTZYZ_YZMC, ISNULL(:XLXSTZYZ_BCYTJ,'N'), :XLXSTZYZ_XSXH, :XLXSTZYZ_JJFS,isnull(:XLXSTZYZ_ABJCPJYYZZ,'N'),isnull(:XLXSTZYZ_YZZBT,'N'),isnull(:XLXSTZYZ_FGQCP,'N'),isnull(:XLXSTZYZ_TJMDID,0), 
 :XLXSTZYZ_BZ, :XLXSTZYZ_WHRID, :XLXSTZYZ_WHR, :XLXSTZYZ_WHSJ,:XLXSTZYZ_XSYZJE,:XLXSTZYZ_MRTBYZ, 
 :XLXSTZYZ_MINC,isnull(:XLXSTZYZ_TJYS,' '),:XLXSTZYZ_QYGYGXXD,:XLXSTZYZ_JGBID,:XLXSTZYZ_BJCLID,:XLXSTZYZ_TJYZID,:XLXSTZYZ_WPIDLIST,:XLXSTZYZ_ZDWPIDLIST,ISNULL(:XLXSTZYZ_HCBZ,'N'),:XLXSTZYZ_TJLX,:XLXSTZYZ_TYZZYZID,isnull(:XLXSTZYZ_YZZZD,'N'),
 :XLXSTZYZ_MRTJFW,:XLXSTZYZ_BJSDTZFSYZZ,:XLXSTZYZ_TJBZXYZZ,:XLXSTZYZ_TJBZDYZZ ) 
",
    DeleteSql = @" delete from XLXSTZYZ where XLXSTZYZ_MXBH =:XLXSTZYZ_MXBH and XLXSTZYZ_YZID =:XLXSTZYZ_YZID ")]
    public class CablePriceFactorEntity : EntityManager
    {

        // First half of the composite key: required and at most 3 characters. Update and Delete
        // filter on this pair, so they affect every row that shares it.
        [ColumnMap(CtrlName = "cbxMXBH", DbField = "XLXSTZYZ_MXBH", DbTitle = "模型编号", Type = FieldType.String, IsKey = true, DefaultValue = "", IsAllowNull = false, Length = 3)]
        public string XLXSTZYZ_MXBH { get; set; }

        // Holds the model key as it was loaded, because EntitySelSql aliases XLXSTZYZ_MXBH into
        // it. UpdateSql uses it to locate the row. It is not a table column, so Insert leaves it
        // out. If it does not hold the stored key when Update runs, the where clause misses the
        // row being edited.
        [ColumnMap(CtrlName = "txtOLD_MXBH", DbField = "OLD_XLXSTZYZ_MXBH", DbTitle = "原模型编号", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 3, PrintVisible = false)]
        public string OLD_XLXSTZYZ_MXBH { get; set; }

        // Second half of the key, up to 10 characters. Changing it on an existing row relies on
        // OLD_XLXSTZYZ_YZID still holding the stored value.
        [ColumnMap(CtrlName = "txtYZID", DbField = "XLXSTZYZ_YZID", DbTitle = "调价因子编码", Type = FieldType.String, IsKey = true, DefaultValue = "", IsAllowNull = false, Length = 10)]
        public string XLXSTZYZ_YZID { get; set; }

        // Loaded copy of the factor key, paired with OLD_XLXSTZYZ_MXBH in the where clauses of
        // EntitySelSql and UpdateSql. It is hidden from print.
        [ColumnMap(CtrlName = "txtOLD_YZID", DbField = "OLD_XLXSTZYZ_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 10, PrintVisible = false)]
        public string OLD_XLXSTZYZ_YZID { get; set; }

        [ColumnMap(CtrlName = "txtYZMC", DbField = "XLXSTZYZ_YZMC", DbTitle = "调价因子名称", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = false, Length = 30)]
        public string XLXSTZYZ_YZMC { get; set; }

        // Required, and kept separate from the key column XLXSTZYZ_YZID. The SQL writes both as
        // given, with no link between them.
        [ColumnMap(CtrlName = "cbxTJYZID", DbField = "XLXSTZYZ_TJYZID", DbTitle = "调价因子ID", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = false, Length = 10)]
        public string XLXSTZYZ_TJYZID { get; set; }

        [ColumnMap(CtrlName = "cbxTJLX", DbField = "XLXSTZYZ_TJLX", DbTitle = "调价类型", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_TJLX { get; set; }

        [ColumnMap(CtrlName = "cbxTYZZYZID", DbField = "XLXSTZYZ_TYZZYZID", DbTitle = "调因子值方式", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSTZYZ_TYZZYZID { get; set; }

        [ColumnMap(CtrlName = "cbxJJFS", DbField = "XLXSTZYZ_JJFS", DbTitle = "调价方式", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = false, Length = 2)]
        public string XLXSTZYZ_JJFS { get; set; }


        // Declared as a string with default "0", which matches the SQL turning a null parameter
        // into 0 on both insert and update.
        [ColumnMap(CtrlName = "cbxTJMK", DbField = "XLXSTZYZ_TJMDID", DbTitle = "调价模块", Type = FieldType.String, IsKey = false, DefaultValue = "0", IsAllowNull = true, Length = 22)]
        public string XLXSTZYZ_TJMDID { get; set; }

        // A null parameter is stored as one space, not as null. Readers of this column therefore
        // see ' ' when no value was passed.
        [ColumnMap(CtrlName = "cbxTJYS", DbField = "XLXSTZYZ_TJYS", DbTitle = "调价因素", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_TJYS { get; set; }

        // Typed Boolean but held as a string. EntitySelSql returns 'N' for a stored null, but
        // Update writes the parameter unchanged, so a null passed here is saved as null.
        [ColumnMap(CtrlName = "chkSFFZF", DbField = "XLXSTZYZ_QYGYGXXD", DbTitle = "启用工艺工序导航", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_QYGYGXXD { get; set; }

        [ColumnMap(CtrlName = "cbxJGBID", DbField = "XLXSTZYZ_JGBID", DbTitle = "调价表", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 8)]
        public string XLXSTZYZ_JGBID { get; set; }

        // Typed Number but held as a string defaulting to "0". The SQL passes it through unchanged
        // and never compares it with XLXSTZYZ_TJBZDYZZ.
        [ColumnMap(CtrlName = "txtZXYZZ", DbField = "XLXSTZYZ_TJBZXYZZ", DbTitle = "最小因子值", Type = FieldType.Number, IsKey = false, DefaultValue = "0", IsAllowNull = true, Length = 22)]
        public string XLXSTZYZ_TJBZXYZZ { get; set; }

        // Upper counterpart of XLXSTZYZ_TJBZXYZZ, with the same string storage and "0" default.
        // Like the other five columns missing from QuerySelSql, it is read only by a single-record
        // load.
        [ColumnMap(CtrlName = "txtZDYZZ", DbField = "XLXSTZYZ_TJBZDYZZ", DbTitle = "最大因子值", Type = FieldType.Number, IsKey = false, DefaultValue = "0", IsAllowNull = true, Length = 22)]
        public string XLXSTZYZ_TJBZDYZZ { get; set; }

        [ColumnMap(CtrlName = "cbxBJCLID", DbField = "XLXSTZYZ_BJCLID", DbTitle = "报价材料", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 20)]
        public string XLXSTZYZ_BJCLID { get; set; }

        // Free text of up to 250 characters, even though its title names a minimum value. Nothing
        // in the SQL converts or checks it.
        [ColumnMap(CtrlName = "txtMINC", DbField = "XLXSTZYZ_MINC", DbTitle = "最小值", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 250)]
        public string XLXSTZYZ_MINC { get; set; }

        // One-character flag defaulting to "N". A null parameter becomes 'N' on both insert and
        // update.
        [ColumnMap(CtrlName = "chkHCBZ", DbField = "XLXSTZYZ_HCBZ", DbTitle = "互斥", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_HCBZ { get; set; }

        // Same null-to-'N' rule as XLXSTZYZ_HCBZ, applied in both Insert and Update.
        [ColumnMap(CtrlName = "chkBCYTJ", DbField = "XLXSTZYZ_BCYTJ", DbTitle = "不参与调价", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_BCYTJ { get; set; }

        // A null parameter becomes 'N' on insert and update. EntitySelSql reads the stored value
        // without a default.
        [ColumnMap(CtrlName = "chkYZZZD", DbField = "XLXSTZYZ_YZZZD", DbTitle = "因子值只读", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_YZZZD { get; set; }

        // Stored 'N' when its parameter is null, in both write statements.
        [ColumnMap(CtrlName = "chkABJCPJYYZZ", DbField = "XLXSTZYZ_ABJCPJYYZZ", DbTitle = "按报价产品校验因子值", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_ABJCPJYYZZ { get; set; }

        // Absent from QuerySelSql, so only a single-record load returns it. Insert and Update pass
        // it with no null default.
        [ColumnMap(CtrlName = "chkXSYZJE", DbField = "XLXSTZYZ_XSYZJE", DbTitle = "显示因子金额", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_XSYZJE { get; set; }

        // Typed Number but held as a string with default "0" and length 100. The SQL stores it as
        // passed.
        [ColumnMap(CtrlName = "txtXSXH", DbField = "XLXSTZYZ_XSXH", DbTitle = "显示序号", Type = FieldType.Number, IsKey = false, DefaultValue = "0", IsAllowNull = true, Length = 100)]
        public string XLXSTZYZ_XSXH { get; set; }

        // On insert a null becomes 'N'. On update the parameter is written unchanged, so null
        // stays null.
        [ColumnMap(CtrlName = "chkYZZBT", DbField = "XLXSTZYZ_YZZBT", DbTitle = "因子值不为0", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_YZZBT { get; set; }

        // Same insert-only 'N' default as XLXSTZYZ_YZZBT. An update with a null parameter clears
        // the column.
        [ColumnMap(CtrlName = "chkFGQCP", DbField = "XLXSTZYZ_FGQCP", DbTitle = "覆盖全产品", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_FGQCP { get; set; }

        // A single string of up to 250 characters. The SQL stores it whole, without splitting it.
        [ColumnMap(CtrlName = "cbxWPIDLIST", DbField = "XLXSTZYZ_WPIDLIST", DbTitle = "工作流事务", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 250)]
        public string XLXSTZYZ_WPIDLIST { get; set; }

        // Stored as one 250-character string, passed through unchanged like XLXSTZYZ_WPIDLIST.
        [ColumnMap(CtrlName = "cbxZDWPIDLIST", DbField = "XLXSTZYZ_ZDWPIDLIST", DbTitle = "只读事务", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 250)]
        public string XLXSTZYZ_ZDWPIDLIST { get; set; }

        // Only EntitySelSql reads this column. Insert and Update write it with no default.
        [ColumnMap(CtrlName = "drpMRTJFW", DbField = "XLXSTZYZ_MRTJFW", DbTitle = "默认调价范围", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSTZYZ_MRTJFW { get; set; }

        // Typed Boolean with default "N", but unlike most flags the SQL applies no null default.
        // It is also missing from QuerySelSql.
        [ColumnMap(CtrlName = "chkBJSDTZFSYZZ", DbField = "XLXSTZYZ_BJSDTZFSYZZ", DbTitle = "报价手动调整反算因子值", Type = FieldType.Boolean, IsKey = false, DefaultValue = "N", IsAllowNull = true, Length = 1)]
        public string XLXSTZYZ_BJSDTZFSYZZ { get; set; }

        // Read only by EntitySelSql. Insert and Update write the parameter as given.
        [ColumnMap(CtrlName = "cbxMRTBYZ", DbField = "XLXSTZYZ_MRTBYZ", DbTitle = "默认同步因子", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSTZYZ_MRTBYZ { get; set; }

        [ColumnMap(CtrlName = "txtBZ", DbField = "XLXSTZYZ_BZ", DbTitle = "备注", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 250)]
        public string XLXSTZYZ_BZ { get; set; }

        // Maintainer name, up to 30 characters. The SQL writes whatever the property holds.
        [ColumnMap(CtrlName = "txtWHR", DbField = "XLXSTZYZ_WHR", DbTitle = "维护人", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string XLXSTZYZ_WHR { get; set; }

        // Up to 10 characters. It is written alongside XLXSTZYZ_WHR and set independently of it.
        [ColumnMap(CtrlName = "txtWHRID", DbField = "XLXSTZYZ_WHRID", DbTitle = "维护人工号", Type = FieldType.String, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSTZYZ_WHRID { get; set; }

        // Typed DateTime but held as a string. Insert and Update pass it straight into the column,
        // so its text must be a form the database accepts as a date.
        [ColumnMap(CtrlName = "datWHSJ", DbField = "XLXSTZYZ_WHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, IsKey = false, DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSTZYZ_WHSJ { get; set; }
    }

}

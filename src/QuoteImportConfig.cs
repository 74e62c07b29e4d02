/*
 * Maps rows of table XLXSBJDDR in DBERP, each pairing an Excel column label (EXCELLM) with a quote
 * column (BJLM) under a configuration number (PZXH). A TableMap attribute supplies the SQL and
 * ColumnMap attributes bind the properties. The key is the pair PZXH and EXCELLM. Because EXCELLM
 * is part of the key and can be edited, the class carries an extra property,
 * OLD_XLXSBJDDR_EXCELLM, that is not a table column. The single-row select and the update use it
 * in their WHERE clause to find the row as stored, while the SET clause writes the new EXCELLM.
 * Workflow, attachments and UseWhr are all off.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using System.Data.OracleClient;
using BraraRia.N_PUBLIC.FireProof;
using BraraRia.N_MODEL.FireProof;


namespace BraraRia.CableSalesQuote
{
    // The list query has no condition beyond "where 1=1", so it returns every row. The delete
    // matches on XLXSBJDDR_PZXH only, so it removes every Excel-column row sharing that
    // configuration number, not just the one being edited. The insert writes the seven table
    // columns and leaves OLD_XLXSBJDDR_EXCELLM out.
    [TableMap(
        DB = "DBERP",
        DbTableName = "XLXSBJDDR",  //数据库表名
        Umid = 100860000,  //数据库映射表主键,以创建者工号开头100

        #region 增删改查所需SQL语句

        IsWorkFlow = false,                 //流程控制
        IsAttach = false,                    //附件
        UseWhr = false,                     //作业记录
        #region 查询
        QuerySelSql = @"select XLXSBJDDR_PZXH,XLXSBJDDR_EXCELLM,XLXSBJDDR_BJLM,XLXSBJDDR_BZ,XLXSBJDDR_WHR,XLXSBJDDR_WHRID,XLXSBJDDR_WHSJ 
 from XLXSBJDDR 
 where 1=1 ",
        #endregion 查询

        #region 修改
        EntitySelSql = @" select XLXSBJDDR_PZXH,XLXSBJDDR_EXCELLM,XLXSBJDDR_BJLM,XLXSBJDDR_BZ,XLXSBJDDR_WHR,XLXSBJDDR_WHRID,XLXSBJDDR_WHSJ 
 from XLXSBJDDR 
 where XLXSBJDDR_PZXH =:XLXSBJDDR_PZXH and XLXSBJDDR_EXCELLM=:OLD_XLXSBJDDR_EXCELLM ",  //查询单笔记录SQL
        #endregion 修改
        #region 单笔保存
        UpdateSql = @" update XLXSBJDDR 
 set XLXSBJDDR_PZXH = :XLXSBJDDR_PZXH, XLXSBJDDR_EXCELLM = :XLXSBJDDR_EXCELLM, XLXSBJDDR_BJLM= :XLXSBJDDR_BJLM, XLXSBJDDR_BZ=:XLXSBJDDR_BZ, 
   XLXSBJDDR_WHR = :XLXSBJDDR_WHR, XLXSBJDDR_WHRID = :XLXSBJDDR_WHRID, XLXSBJDDR_WHSJ = :XLXSBJDDR_WHSJ 
 where XLXSBJDDR_PZXH =:XLXSBJDDR_PZXH and XLXSBJDDR_EXCELLM = :OLD_XLXSBJDDR_EXCELLM ",         //修改单笔记录SQL
        InsertSql = @" insert into XLXSBJDDR( 
   XLXSBJDDR_PZXH,XLXSBJDDR_EXCELLM,XLXSBJDDR_BJLM,XLXSBJDDR_BZ,XLXSBJDDR_WHR,XLXSBJDDR_WHRID,XLXSBJDDR_WHSJ) 
 values( 
   :XLXSBJDDR_PZXH,:XLXSBJDDR_EXCELLM,:XLXSBJDDR_BJLM,:XLXSBJDDR_BZ,:XLXSBJDDR_WHR,:XLXSBJDDR_WHRID,:XLXSBJDDR_WHSJ) ",            //新增单笔记录SQL
        #endregion 单笔保存
        DeleteSql = @" delete from XLXSBJDDR where XLXSBJDDR_PZXH =:XLXSBJDDR_PZXH "
        #endregion 增删改查所需SQL语句
    )]
    public class QuoteImportConfig : EntityManager
    {
        // Configuration number and first key column. It defaults to "0", must be non-null and fits
        // in 10 characters.
        string _XLXSBJDDR_PZXH;
        [ColumnMap(
            DbField = "XLXSBJDDR_PZXH",
            CtrlName = "txtPZXH",
            DbTitle = "配置序号",
            Type = FieldType.String,
            DefaultValue = "0",
            IsKey = true,
            IsAllowNull = false,
            Length = 10
            )]
        public string XLXSBJDDR_PZXH
        {
            get { return _XLXSBJDDR_PZXH; }
            set { _XLXSBJDDR_PZXH = value; }
        }
        // Second key column, the Excel column label, up to 30 characters. Editing it changes the
        // key, which is why its prior value is kept in a separate property.
        string _XLXSBJDDR_EXCELLM;
        [ColumnMap(
            DbField = "XLXSBJDDR_EXCELLM",
            CtrlName = "txtEXCELLM",
            DbTitle = "EXCEL栏目",
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = true,
            IsAllowNull = false,
            Length = 30
            )]
        public string XLXSBJDDR_EXCELLM
        {
            get { return _XLXSBJDDR_EXCELLM; }
            set { _XLXSBJDDR_EXCELLM = value; }
        }
        // Holds the stored EXCELLM value of the current row and feeds :OLD_XLXSBJDDR_EXCELLM in
        // the select and the update. For example, renaming label A to B under configuration 1
        // means XLXSBJDDR_EXCELLM = B and this property = A, so the update finds PZXH 1 with
        // EXCELLM A and writes B. If this property is left empty or does not match the stored
        // label, no stored row matches. It is nullable and hidden from printing because it is not
        // stored in the table.
        string _OLD_XLXSBJDDR_EXCELLM;
        [ColumnMap(
            DbField = "OLD_XLXSBJDDR_EXCELLM",
            CtrlName = "txtOLD_EXCELLM",
            DbTitle = "原EXCEL栏目",
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,
            Length = 30,
            PrintVisible = false
            )]
        public string OLD_XLXSBJDDR_EXCELLM
        {
            get { return _OLD_XLXSBJDDR_EXCELLM; }
            set { _OLD_XLXSBJDDR_EXCELLM = value; }
        }
        // Quote column, bound to control cbxBJLM. It is required and defaults to "0".
        string _XLXSBJDDR_BJLM;
        [ColumnMap(
            DbField = "XLXSBJDDR_BJLM",
            CtrlName = "cbxBJLM",
            DbTitle = "报价栏目",
            Type = FieldType.String,
            DefaultValue = "0",
            IsKey = false,
            IsAllowNull = false,
            Length = 10
            )]
        public string XLXSBJDDR_BJLM
        {
            get { return _XLXSBJDDR_BJLM; }
            set { _XLXSBJDDR_BJLM = value; }
        }
        string _XLXSBJDDR_BZ;
        [ColumnMap(
            DbField = "XLXSBJDDR_BZ",
            CtrlName = "txtBZ",
            DbTitle = "备注",
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,
            Length = 250
            )]
        public string XLXSBJDDR_BZ
        {
            get { return _XLXSBJDDR_BZ; }
            set { _XLXSBJDDR_BZ = value; }
        }
        // The maintainer, maintainer staff number and maintenance time columns are nullable, and
        // both the insert and the update write them.
        string _XLXSBJDDR_WHR;
        [ColumnMap(
            DbField = "XLXSBJDDR_WHR",         //数据库字段 
            CtrlName = "txtWHR",             //控件
            DbTitle = "维护人",              //列表字段名称 
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,              // false=不允许为空,日期栏位必填
            Length = 30                      // 任何栏位不可超过资料库字段长度
            )]
        public string XLXSBJDDR_WHR
        {
            get { return _XLXSBJDDR_WHR; }
            set { _XLXSBJDDR_WHR = value; }
        }
        string _XLXSBJDDR_WHRID;
        [ColumnMap(
            DbField = "XLXSBJDDR_WHRID",         //数据库字段 
            CtrlName = "txtWHRID",             //控件
            DbTitle = "维护人工号",              //列表字段名称 
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,              // false=不允许为空,日期栏位必填
            Length = 10                      // 任何栏位不可超过资料库字段长度
            )]
        public string XLXSBJDDR_WHRID
        {
            get { return _XLXSBJDDR_WHRID; }
            set { _XLXSBJDDR_WHRID = value; }
        }
        string _XLXSBJDDR_WHSJ;
        [ColumnMap(
            DbField = "XLXSBJDDR_WHSJ",         //数据库字段 
            CtrlName = "datWHSJ",             //控件
            DbTitle = "维护时间",              //列表字段名称 
            Type = FieldType.DateTime,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,              // false=不允许为空,日期栏位必填
            Length = 10                      // 任何栏位不可超过资料库字段长度
            )]
        public string XLXSBJDDR_WHSJ
        {
            get { return _XLXSBJDDR_WHSJ; }
            set { _XLXSBJDDR_WHSJ = value; }
        }
    }
}

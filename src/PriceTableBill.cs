/*
 * Maps a price-table record to the XLXSJGB table of the DBERP database through framework
 * attributes and has no logic of its own. The TableMap attribute on the class supplies the list,
 * single-row, insert, update and delete SQL. Each ColumnMap attribute ties one string property to
 * a column, an input control, a display title, a field type, a length limit and key and null
 * flags. Every SQL placeholder is the colon-prefixed name of a mapped column. Dates are held in
 * strings even where the mapping declares FieldType.DateTime.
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
    // The list query returns only rows whose XLXSJGB_MXBH is 'JGB', sorted by XLXSJGB_JGBID. The
    // single-row select, the update and the delete all locate a row by the pair XLXSJGB_MXBH and
    // XLXSJGB_JGBID. Because the update's SET and WHERE use the same parameters, the two key
    // columns are written back with the values used to find the row, so this SQL cannot move a row
    // to a new key. Workflow and attachments are off, and UseWhr is on.
    [TableMap(
        DB = "DBERP",
        DbTableName = "XLXSJGB",  //数据库表名
        Umid = 100860001,  //数据库映射表主键,以创建者工号开头100

        #region 增删改查所需SQL语句

        IsWorkFlow = false,                 //流程控制
        IsAttach = false,                    //附件
        UseWhr = true,                     //作业记录
        #region 查询
        QuerySelSql = @"select XLXSJGB_MXBH,XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_BZ,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ  
 from XLXSJGB 
 where XLXSJGB_MXBH='JGB' order by XLXSJGB_JGBID ",
        #endregion 查询

        #region 修改
        EntitySelSql = @" select XLXSJGB_MXBH,XLXSJGB_JGBID, XLXSJGB_YXQS, XLXSJGB_YXQZ, XLXSJGB_BZ, XLXSJGB_WHR,XLXSJGB_WHRID, XLXSJGB_WHSJ 
 from XLXSJGB 
 where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID =:XLXSJGB_JGBID ",  //查询单笔记录SQL
        #endregion 修改
        #region 单笔保存
        UpdateSql = @" update XLXSJGB 
 set XLXSJGB_MXBH=:XLXSJGB_MXBH, XLXSJGB_JGBID = :XLXSJGB_JGBID, XLXSJGB_YXQS = :XLXSJGB_YXQS, XLXSJGB_YXQZ= :XLXSJGB_YXQZ, XLXSJGB_BZ = :XLXSJGB_BZ,
   XLXSJGB_WHRID = :XLXSJGB_WHRID, XLXSJGB_WHR = :XLXSJGB_WHR, XLXSJGB_WHSJ = :XLXSJGB_WHSJ 
 where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID =:XLXSJGB_JGBID ",         //修改单笔记录SQL
        InsertSql = @" insert into XLXSJGB( 
   XLXSJGB_MXBH,XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_BZ,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ  ) 
 values( 
   :XLXSJGB_MXBH,:XLXSJGB_JGBID,:XLXSJGB_YXQS,:XLXSJGB_YXQZ,:XLXSJGB_BZ,:XLXSJGB_WHRID,:XLXSJGB_WHR,:XLXSJGB_WHSJ ) ",            //新增单笔记录SQL
        #endregion 单笔保存
        DeleteSql = @" delete from XLXSJGB where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID = :XLXSJGB_JGBID "
        #endregion 增删改查所需SQL语句
    )]
    public class PriceTableBill : EntityManager
    {
        // First half of the composite key (IsKey). It must be non-null and at most 3 characters,
        // and rows shown by the list query hold 'JGB' here.
        string _XLXSJGB_MXBH;
        [ColumnMap(
            DbField = "XLXSJGB_MXBH",
            CtrlName = "txtMXBH",
            DbTitle = "模型编号",
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = true,
            IsAllowNull = false,
            Length = 3
            )]
        public string XLXSJGB_MXBH
        {
            get { return _XLXSJGB_MXBH; }
            set { _XLXSJGB_MXBH = value; }
        }
        // Second key column, at most 8 characters. The list query sorts by it, and together with
        // XLXSJGB_MXBH it identifies one row.
        string _XLXSJGB_JGBID;
        [ColumnMap(
            DbField = "XLXSJGB_JGBID",
            CtrlName = "txtJGBID",
            DbTitle = "价格表编号",
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = true,
            IsAllowNull = false,
            Length = 8
            )]
        public string XLXSJGB_JGBID
        {
            get { return _XLXSJGB_JGBID; }
            set { _XLXSJGB_JGBID = value; }
        }

        // Start of the validity period. It is declared as a required DateTime bound to the datYXQS
        // control, though its value is kept in a string.
        string _XLXSJGB_YXQS;
        [ColumnMap(
            DbField = "XLXSJGB_YXQS",
            CtrlName = "datYXQS",
            DbTitle = "有效期始",
            Type = FieldType.DateTime,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = false,
            Length = 8
            )]
        public string XLXSJGB_YXQS
        {
            get { return _XLXSJGB_YXQS; }
            set { _XLXSJGB_YXQS = value; }
        }

        // End of the validity period. Unlike the start, it may be null, so a row can leave its end
        // open.
        string _XLXSJGB_YXQZ;
        [ColumnMap(
            DbField = "XLXSJGB_YXQZ",
            CtrlName = "datYXQZ",
            DbTitle = "有效期止",
            Type = FieldType.DateTime,
            DefaultValue = "",
            IsAllowNull = true,
            IsKey = false,
            Length = 8
            )]
        public string XLXSJGB_YXQZ
        {
            get { return _XLXSJGB_YXQZ; }
            set { _XLXSJGB_YXQZ = value; }
        }
        string _XLXSJGB_BZ;
        [ColumnMap(
            DbField = "XLXSJGB_BZ",
            CtrlName = "txtBZ",
            DbTitle = "备注",
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,
            Length = 250
            )]
        public string XLXSJGB_BZ
        {
            get { return _XLXSJGB_BZ; }
            set { _XLXSJGB_BZ = value; }
        }
        // The maintainer, maintainer staff number and maintenance time columns are all nullable,
        // and both the insert and the update SQL write them like any other column.
        string _XLXSJGB_WHR;
        [ColumnMap(
            DbField = "XLXSJGB_WHR",         //数据库字段 
            CtrlName = "txtWHR",             //控件
            DbTitle = "维护人",              //列表字段名称 
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,              // false=不允许为空,日期栏位必填
            Length = 30                      // 任何栏位不可超过资料库字段长度
            )]
        public string XLXSJGB_WHR
        {
            get { return _XLXSJGB_WHR; }
            set { _XLXSJGB_WHR = value; }
        }
        string _XLXSJGB_WHRID;
        [ColumnMap(
            DbField = "XLXSJGB_WHRID",         //数据库字段 
            CtrlName = "txtWHRID",             //控件
            DbTitle = "维护人工号",              //列表字段名称 
            Type = FieldType.String,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,              // false=不允许为空,日期栏位必填
            Length = 10                      // 任何栏位不可超过资料库字段长度
            )]
        public string XLXSJGB_WHRID
        {
            get { return _XLXSJGB_WHRID; }
            set { _XLXSJGB_WHRID = value; }
        }
        string _XLXSJGB_WHSJ;
        [ColumnMap(
            DbField = "XLXSJGB_WHSJ",         //数据库字段 
            CtrlName = "datWHSJ",             //控件
            DbTitle = "维护时间",              //列表字段名称 
            Type = FieldType.DateTime,
            DefaultValue = "",
            IsKey = false,
            IsAllowNull = true,              // false=不允许为空,日期栏位必填
            Length = 10                      // 任何栏位不可超过资料库字段长度
            )]
        public string XLXSJGB_WHSJ
        {
            get { return _XLXSJGB_WHSJ; }
            set { _XLXSJGB_WHSJ = value; }
        }
    }
}

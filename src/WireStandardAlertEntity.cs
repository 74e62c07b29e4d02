/*
 * Entity for the XLXSBJBZTXS table, mapped through attributes. The TableMap attribute holds the
 * full select, insert, update and delete SQL, and each property's ColumnMap ties it to a database
 * field and a page control by name. The update statement writes only XLXSBJBZTXS_TXS. The
 * maintainer columns are written only by the insert, so editing a record leaves its original
 * maintainer and time in place.
 */
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
     
    /// <summary>
    /// 线缆标准提醒色
    /// </summary>
    [TableMap(DB="DBERP",DbTableName="XLXSBJBZTXS", 
        Umid=100860062,
        IsWorkFlow=false, 
            QuerySelSql="select XLXSBJBZTXS_XLBZID, XLXSBJBZTXS_TXS,    XLXSBJBZTXS_WHR, XLXSBJBZTXS_WHRID, XLXSBJBZTXS_WHSJ from XLXSBJBZTXS where 1=1 ",
            EntitySelSql="select XLXSBJBZTXS_XLBZID, XLXSBJBZTXS_TXS,   XLXSBJBZTXS_WHR, XLXSBJBZTXS_WHRID, XLXSBJBZTXS_WHSJ from XLXSBJBZTXS where 1=1    and XLXSBJBZTXS_XLBZID = :XLXSBJBZTXS_XLBZID",
            UpdateSql="update XLXSBJBZTXS set    XLXSBJBZTXS_TXS=:XLXSBJBZTXS_TXS   where 1=1     and XLXSBJBZTXS_XLBZID=:XLXSBJBZTXS_XLBZID ", 
            InsertSql="insert into XLXSBJBZTXS(   XLXSBJBZTXS_XLBZID,XLXSBJBZTXS_TXS,    XLXSBJBZTXS_WHR, XLXSBJBZTXS_WHRID, XLXSBJBZTXS_WHSJ )values(    :XLXSBJBZTXS_XLBZID, :XLXSBJBZTXS_TXS,   :XLXSBJBZTXS_WHR, :XLXSBJBZTXS_WHRID, :XLXSBJBZTXS_WHSJ  )",
            DeleteSql="delete from XLXSBJBZTXS where XLXSBJBZTXS_XLBZID=:XLXSBJBZTXS_XLBZID")]
    public class WireStandardAlertEntity : EntityManager
    {
         
	     
	     /// <summary>
	     /// This is the only key and may not be null. Both the entity select and the delete
	     /// statements match on it alone.
	     /// </summary>
	     private string _XLXSBJBZTXS_XLBZID;
	     /// <summary>
	     /// 线缆标准ID
	     /// </summary>
	     [ColumnMap(DbField = "XLXSBJBZTXS_XLBZID", CtrlName = "cbxXLBZID", Type = FieldType.String,DbTitle="线缆标准ID",IsAllowNull=false, IsKey=true,DefaultValue="",Length=10)]
	     public string XLXSBJBZTXS_XLBZID
	     {
	         get { return _XLXSBJBZTXS_XLBZID; }
             set { _XLXSBJBZTXS_XLBZID = value; }
	     }
	     /// <summary>
	     /// This is the only column the update statement changes.
	     /// </summary>
	     private string _XLXSBJBZTXS_TXS;
	     /// <summary>
	     /// 提醒色
	     /// </summary>
	     [ColumnMap(DbField = "XLXSBJBZTXS_TXS", CtrlName = "txtTXS", Type = FieldType.String,DbTitle="提醒色",IsAllowNull=true, IsKey=false,DefaultValue="",Length=10)]
	     public string XLXSBJBZTXS_TXS
	     {
	         get { return _XLXSBJBZTXS_TXS; }
             set { _XLXSBJBZTXS_TXS = value; }
	     }
	     /// <summary>
	     /// This field and the two below are set only by the insert statement, and the update
	     /// leaves them untouched.
	     /// </summary>
	     private string _XLXSBJBZTXS_WHR;
	     /// <summary>
	     /// 维护人
	     /// </summary>
	     [ColumnMap(DbField = "XLXSBJBZTXS_WHR", CtrlName = "txtWHR", Type = FieldType.String,DbTitle="维护人",IsAllowNull=true, IsKey=false,DefaultValue="",Length=30)]
	     public string XLXSBJBZTXS_WHR
	     {
	         get { return _XLXSBJBZTXS_WHR; }
             set { _XLXSBJBZTXS_WHR = value; }
	     }
	     private string _XLXSBJBZTXS_WHRID;
	     /// <summary>
	     /// 维护人工号
	     /// </summary>
	     [ColumnMap(DbField = "XLXSBJBZTXS_WHRID", CtrlName = "txtWHRID", Type = FieldType.String,DbTitle="维护人工号",IsAllowNull=true, IsKey=false,DefaultValue="",Length=10)]
	     public string XLXSBJBZTXS_WHRID
	     {
	         get { return _XLXSBJBZTXS_WHRID; }
             set { _XLXSBJBZTXS_WHRID = value; }
	     }
	     /// <summary>
	     /// The column is mapped as FieldType.DateTime but held as a string, so any conversion is
	     /// left to the mapping layer.
	     /// </summary>
	     private string _XLXSBJBZTXS_WHSJ;
	     /// <summary>
	     /// 维护时间
	     /// </summary>
	     [ColumnMap(DbField = "XLXSBJBZTXS_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime,DbTitle="维护时间",IsAllowNull=true, IsKey=false,DefaultValue="")]
	     public string XLXSBJBZTXS_WHSJ
	     {
	         get { return _XLXSBJBZTXS_WHSJ; }
             set { _XLXSBJBZTXS_WHSJ = value; }
	     }

	     

        
    }
}

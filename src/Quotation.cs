/*
 * Describes a quotation record stored in table XLXSBJD of DBERP through a TableMap attribute on an
 * EntityManager subclass that declares no members of its own. Unlike the other mappings here, it
 * turns on workflow and attachment handling. It gives XLXSBJD_DOCGRPID and XLXSBJD_FJS as its
 * DOCGRPIDFieldName and DOCFJSFieldName.
 */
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
    // The single-row select finds a record by XLXSBJD_WFID and XLXSBJD_WFINST and also returns the
    // workflow columns. Insert and update write none of those workflow columns, and update and
    // delete locate the row by XLXSBJD_BJDID alone. QuerySelSql is empty and DefaultFilter is a
    // single space.
    [TableMap(
        DB = "DBERP",
        DbTableName = "XLXSBJD",  //数据库表名
        Umid = 100860000,  //数据库映射表主键,以创建者工号开头100

        #region 增删改查所需SQL语句

        IsWorkFlow = true,                 //流程控制
        IsAttach = true,                    //附件
        DOCGRPIDFieldName = "XLXSBJD_DOCGRPID",
        DOCFJSFieldName = "XLXSBJD_FJS",
        #region 查询
        QuerySelSql = @"",
        DefaultFilter = @" ",
        #endregion 查询

        #region 修改
        EntitySelSql = @"select XLXSBJD_BJDID, XLXSBJD_SYDWID, XLXSBJD_BJRQ, XLXSBJD_XSJLMC,
    XLXSBJD_TXY, XLXSBJD_KH, XLXSBJD_XMMC, XLXSBJD_XXDZ, XLXSBJD_BZ,XLXSBJD_ZJE,XLXSBJD_LRL, XLXSBJD_FJS, XLXSBJD_DOCGRPID, XLXSBJD_WHR, XLXSBJD_WHRID, XLXSBJD_WHSJ, XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME 
 from XLXSBJD where XLXSBJD_WFID=:XLXSBJD_WFID and XLXSBJD_WFINST=:XLXSBJD_WFINST",  //查询单笔记录SQL
        #endregion 修改

        #region 单笔保存
        UpdateSql = @"update XLXSBJD   set  
 XLXSBJD_BJDID=:XLXSBJD_BJDID,
XLXSBJD_SYDWID=:XLXSBJD_SYDWID,
XLXSBJD_BJRQ=:XLXSBJD_BJRQ,
XLXSBJD_XSJLMC=:XLXSBJD_XSJLMC,
XLXSBJD_TXY=:XLXSBJD_TXY,
XLXSBJD_KH=:XLXSBJD_KH,
XLXSBJD_XMMC=:XLXSBJD_XMMC,
XLXSBJD_XXDZ=:XLXSBJD_XXDZ,
XLXSBJD_BZ=:XLXSBJD_BZ,
XLXSBJD_ZJE=:XLXSBJD_ZJE,
XLXSBJD_LRL=:XLXSBJD_LRL,
XLXSBJD_FJS=:XLXSBJD_FJS,
XLXSBJD_DOCGRPID=:XLXSBJD_DOCGRPID,
XLXSBJD_WHR=:XLXSBJD_WHR,
XLXSBJD_WHRID=:XLXSBJD_WHRID,
XLXSBJD_WHSJ=:XLXSBJD_WHSJ
 where XLXSBJD_BJDID=:XLXSBJD_BJDID ",         //修改单笔记录SQL
        InsertSql = @"insert into XLXSBJD( XLXSBJD_BJDID, XLXSBJD_SYDWID, XLXSBJD_BJRQ, XLXSBJD_XSJLMC,
 XLXSBJD_TXY, XLXSBJD_KH, XLXSBJD_XMMC, XLXSBJD_XXDZ, XLXSBJD_BZ,XLXSBJD_ZJE,XLXSBJD_LRL, XLXSBJD_FJS, XLXSBJD_DOCGRPID, XLXSBJD_WHR, XLXSBJD_WHRID, XLXSBJD_WHSJ) values(:XLXSBJD_BJDID, :XLXSBJD_SYDWID, :XLXSBJD_BJRQ, :XLXSBJD_XSJLMC,
 :XLXSBJD_TXY, :XLXSBJD_KH, :XLXSBJD_XMMC, :XLXSBJD_XXDZ, :XLXSBJD_BZ,:XLXSBJD_ZJE,:XLXSBJD_LRL, :XLXSBJD_FJS, :XLXSBJD_DOCGRPID, :XLXSBJD_WHR, :XLXSBJD_WHRID, :XLXSBJD_WHSJ)",            //新增单笔记录SQL
        #endregion 单笔保存
        DeleteSql = @"delete from XLXSBJD where XLXSBJD_BJDID=:XLXSBJD_BJDID "
        #endregion 增删改查所需SQL语句
    )]
    public class Quotation : EntityManager
    {

    }
}

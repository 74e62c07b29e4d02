/*
 * Maps one row of XLXSBJCLWL, which links a material id to a quote material id with a remark and
 * maintainer fields, for the framework's EntityManager. The TableMap SQL reads the material's
 * name, specification, drawing number, material and unit from WL, and the quote material name from
 * XLXSBJCL, through left joins. Inserts and updates write only the link table's own six columns.
 * Each property's ColumnMap ties a database field to a page control by name, with its title, type,
 * length and nullability.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Interface;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Grid;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    // Reads, updates and deletes find the row by OLD_XLXSBJCLWL_WLID rather than the new id, so an
    // update can change the material id itself. The query list has no filter beyond 1=1 and is
    // ordered by material id.
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCLWL", Umid = 100860013, IsWorkFlow = false, IsAttach = false, UseWhr = true,
        QuerySelSql = @"select XLXSBJCLWL_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW, 
 XLXSBJCLWL_BJCLID,XLXSBJCL_BJCLMC,
 XLXSBJCLWL_BZ,XLXSBJCLWL_WHRID,XLXSBJCLWL_WHR,XLXSBJCLWL_WHSJ
 from XLXSBJCLWL 
 left join WL on WL_WLID=XLXSBJCLWL_WLID
 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID
 where 1=1
 order by XLXSBJCLWL_WLID",
        EntitySelSql = @" select XLXSBJCLWL_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW, 
 XLXSBJCLWL_BJCLID,XLXSBJCL_BJCLMC,
 XLXSBJCLWL_BZ,XLXSBJCLWL_WHRID,XLXSBJCLWL_WHR,XLXSBJCLWL_WHSJ
 from XLXSBJCLWL 
 left join WL on WL_WLID=XLXSBJCLWL_WLID
 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID
 where XLXSBJCLWL_WLID = :OLD_XLXSBJCLWL_WLID
",
        UpdateSql = @" update XLXSBJCLWL 
 set
 XLXSBJCLWL_WLID = :XLXSBJCLWL_WLID,
 XLXSBJCLWL_BJCLID = :XLXSBJCLWL_BJCLID,
 XLXSBJCLWL_BZ = :XLXSBJCLWL_BZ,
 XLXSBJCLWL_WHRID = :XLXSBJCLWL_WHRID,
 XLXSBJCLWL_WHR = :XLXSBJCLWL_WHR,
 XLXSBJCLWL_WHSJ = :XLXSBJCLWL_WHSJ
 where XLXSBJCLWL_WLID = :OLD_XLXSBJCLWL_WLID
",
        InsertSql = @" insert into XLXSBJCLWL
 (XLXSBJCLWL_WLID,XLXSBJCLWL_BJCLID,XLXSBJCLWL_BZ,XLXSBJCLWL_WHRID,XLXSBJCLWL_WHR,XLXSBJCLWL_WHSJ)
 values
 (:XLXSBJCLWL_WLID,:XLXSBJCLWL_BJCLID,:XLXSBJCLWL_BZ,:XLXSBJCLWL_WHRID,:XLXSBJCLWL_WHR,:XLXSBJCLWL_WHSJ)
",
        DeleteSql = @" delete from XLXSBJCLWL where XLXSBJCLWL_WLID = :OLD_XLXSBJCLWL_WLID "
    )]
    public class QuoteMaterial : EntityManager
    {
        // Backing fields, one per mapped property; every value, the maintenance time included, is
        // held as a string.
        private String _XLXSBJCLWL_WLID;
        private String _OLD_XLXSBJCLWL_WLID;
        private String _WL_MC;
        private String _WL_GG;
        private String _WL_TZ;
        private String _WL_CL;
        private String _WL_JLDW;
        private String _XLXSBJCLWL_BJCLID;
        private String _XLXSBJCLWL_BZ;
        private String _XLXSBJCLWL_WHR;
        private String _XLXSBJCLWL_WHRID;
        private String _XLXSBJCLWL_WHSJ;

        // The key column; it may not be null and holds at most 20 characters.
        [ColumnMap(DbField = "XLXSBJCLWL_WLID", CtrlName = "txtWLID", Type = FieldType.String, DbTitle = "物料编码", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 20)]
        public String XLXSBJCLWL_WLID { get { return _XLXSBJCLWL_WLID; } set { _XLXSBJCLWL_WLID = value; } }
        // Holds the id the row was loaded with and fills the :OLD_XLXSBJCLWL_WLID parameter of the
        // select, update and delete. It is not a column of the table and is hidden when printing.
        [ColumnMap(DbField = "OLD_XLXSBJCLWL_WLID", CtrlName = "txtOLD_WLID", DbTitle = "原物料编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public String OLD_XLXSBJCLWL_WLID { get { return _OLD_XLXSBJCLWL_WLID; } set { _OLD_XLXSBJCLWL_WLID = value; } }
        // The WL_ fields come only from the join with WL; no insert or update statement writes
        // them.
        [ColumnMap(DbField = "WL_MC", CtrlName = "txtWLMC", Type = FieldType.String, DbTitle = "物料名称", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 80)]
        public String WL_MC { get { return _WL_MC; } set { _WL_MC = value; } }
        [ColumnMap(DbField = "WL_GG", CtrlName = "txtWLGG", Type = FieldType.String, DbTitle = "规格型号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 80)]
        public String WL_GG { get { return _WL_GG; } set { _WL_GG = value; } }
        [ColumnMap(DbField = "WL_TZ", CtrlName = "txtWLTZ", Type = FieldType.String, DbTitle = "图号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 50)]
        public String WL_TZ { get { return _WL_TZ; } set { _WL_TZ = value; } }
        [ColumnMap(DbField = "WL_CL", CtrlName = "txtWLCL", Type = FieldType.String, DbTitle = "材质", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public String WL_CL { get { return _WL_CL; } set { _WL_CL = value; } }
        [ColumnMap(DbField = "WL_JLDW", CtrlName = "txtJLDW", Type = FieldType.String, DbTitle = "计量单位", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public String WL_JLDW { get { return _WL_JLDW; } set { _WL_JLDW = value; } }

        // Quote material id, bound to the cbxBJCL control. Its name, XLXSBJCL_BJCLMC, is selected
        // by both queries but has no property here.
        [ColumnMap(DbField = "XLXSBJCLWL_BJCLID", CtrlName = "cbxBJCL", DbTitle = "报价材料", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public String XLXSBJCLWL_BJCLID { get { return _XLXSBJCLWL_BJCLID; } set { _XLXSBJCLWL_BJCLID = value; } }
        [ColumnMap(DbField = "XLXSBJCLWL_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public String XLXSBJCLWL_BZ { get { return _XLXSBJCLWL_BZ; } set { _XLXSBJCLWL_BZ = value; } }
        // The three maintainer fields are written by both the insert and the update.
        [ColumnMap(DbField = "XLXSBJCLWL_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public String XLXSBJCLWL_WHR { get { return _XLXSBJCLWL_WHR; } set { _XLXSBJCLWL_WHR = value; } }
        [ColumnMap(DbField = "XLXSBJCLWL_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSBJCLWL_WHRID { get { return _XLXSBJCLWL_WHRID; } set { _XLXSBJCLWL_WHRID = value; } }
        // Mapped as DateTime while the property itself is a string.
        [ColumnMap(DbField = "XLXSBJCLWL_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSBJCLWL_WHSJ { get { return _XLXSBJCLWL_WHSJ; } set { _XLXSBJCLWL_WHSJ = value; } }
    }
}

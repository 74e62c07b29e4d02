/*
 * Maps one row of the ERP table XSY onto string properties, each tagged with a ColumnMap that ties
 * it to a database column, a page control name, a title, a length and a nullability flag. The
 * TableMap attribute on the class holds the list query, the single-record select and the update,
 * insert and delete statements, whose :NAME placeholders use the same names as the DbField values.
 * The key column XSY_TXY can itself be changed. The single-record select copies it into
 * OLD_XSY_TXY, and the update finds the row by that old value while writing the new one. SJXSYMC
 * is display only: a self-join fills it, and no write statement stores it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    // QuerySelSql ends in where 1=1 so more filters can be appended as and clauses. Both selects
    // left-join a second copy of XSY, matching its XSY_XSYBH to this row's XSY_SJXSYBH, and take
    // that row's XSY_TXY as SJXSYMC. UpdateSql locates the row by :OLD_XSY_TXY, while DeleteSql
    // uses the current :XSY_TXY. InsertSql and UpdateSql write the same twenty columns, so keep
    // the two lists in step when adding a column.
    [TableMap(DB = "DBERP", DbTableName = "XSY", Umid = 100860006, IsWorkFlow = false, IsAttach = false, UseWhr = true, TreeQuerySelSql = "",
        QuerySelSql=@"select XSY_TXY, XSY_ZJM, XSY_ZZ, XSY_SJ, XSY_DH, XSY_BMID, XSY_WHR, XSY_WHRID, XSY_WHSJ, XSY_XSYBH, XSY_DQ, XSY_XSQYID, XSY_QYRQ, XSY_TYRQ, XSY_TYBZ,XSY_TCBL, 
  XSY_RSGWMC, XSY_SJXSYBH, SJ.SJXSYMC as SJXSYMC,XSY_RYID,XSY_GH,XSY_RYMC 
 from XSY 
 left join (select XSY_TXY as SJXSYMC, XSY_XSYBH as XSYBH from XSY) SJ on SJ.XSYBH=XSY_SJXSYBH  where 1=1 ",
        EntitySelSql = @" select XSY_TXY,XSY_TXY as OLD_XSY_TXY,XSY_ZJM,XSY_ZZ,XSY_SJ,XSY_DH,XSY_BMID,XSY_WHR,XSY_WHRID,XSY_WHSJ, 
 XSY_DQ,XSY_XSQYID,XSY_XSYBH,XSY_QYRQ,XSY_TYRQ,XSY_TYBZ,XSY_RSGWMC,XSY_SJXSYBH,SJ.SJXSYMC as SJXSYMC,XSY_RYID,XSY_GH,XSY_RYMC 
 from XSY 
 left join (select XSY_TXY as SJXSYMC, XSY_XSYBH as XSYBH from XSY) SJ on SJ.XSYBH=XSY_SJXSYBH  where XSY_TXY =:OLD_XSY_TXY ",
        UpdateSql = @" update XSY 
 set XSY_TXY = :XSY_TXY, XSY_ZJM = :XSY_ZJM, XSY_ZZ = :XSY_ZZ, XSY_SJ= :XSY_SJ, XSY_DH = :XSY_DH, XSY_BMID = :XSY_BMID, XSY_WHR = :XSY_WHR, XSY_WHRID = :XSY_WHRID, XSY_WHSJ = :XSY_WHSJ,
     XSY_DQ = :XSY_DQ, XSY_XSQYID = :XSY_XSQYID, XSY_XSYBH=:XSY_XSYBH,XSY_QYRQ=:XSY_QYRQ,XSY_TYRQ=:XSY_TYRQ,XSY_TYBZ=:XSY_TYBZ,XSY_RSGWMC=:XSY_RSGWMC,XSY_SJXSYBH=:XSY_SJXSYBH 
 ,XSY_RYID=:XSY_RYID,XSY_GH=:XSY_GH,XSY_RYMC=:XSY_RYMC  where XSY_TXY =:OLD_XSY_TXY ",
        InsertSql = @" insert into XSY( 
   XSY_TXY,XSY_ZJM,XSY_ZZ,XSY_SJ,XSY_DH,XSY_BMID,XSY_WHR,XSY_WHRID,XSY_WHSJ, 
   XSY_DQ,XSY_XSQYID,XSY_XSYBH,XSY_QYRQ,XSY_TYRQ,XSY_TYBZ,XSY_RSGWMC,XSY_SJXSYBH,XSY_RYID,XSY_GH,XSY_RYMC) 
 values( 
   :XSY_TXY,:XSY_ZJM,:XSY_ZZ,:XSY_SJ,:XSY_DH,:XSY_BMID,:XSY_WHR,:XSY_WHRID,:XSY_WHSJ, 
   :XSY_DQ,:XSY_XSQYID,:XSY_XSYBH,:XSY_QYRQ,:XSY_TYRQ,:XSY_TYBZ,:XSY_RSGWMC,:XSY_SJXSYBH,:XSY_RYID,:XSY_GH,:XSY_RYMC) ",
        DeleteSql = @" delete from XSY where XSY_TXY =:XSY_TXY ")]
    public class XSY : EntityManager
    {
        // Not the key, but the select statements join on it: another row whose XSY_SJXSYBH equals
        // this value gets this row's XSY_TXY as its SJXSYMC.
        private string _XSY_XSYBH;
        [ColumnMap(DbField = "XSY_XSYBH", CtrlName = "RepCodeBox", DbTitle = "销售员编码",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 10)]
        public string XSY_XSYBH
        {
            get { return this._XSY_XSYBH; }
            set { this._XSY_XSYBH = value; }
        }


        // The only column marked IsKey, and it may not be null. Renaming is possible because
        // UpdateSql matches the stored row through OLD_XSY_TXY rather than through this value.
        private string _XSY_TXY;
        [ColumnMap(DbField = "XSY_TXY", CtrlName = "txtTXY", DbTitle = "销售员姓名",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 30)]
        public string XSY_TXY
        {
            get { return this._XSY_TXY; }
            set { this._XSY_TXY = value; }
        }

        // Not a table column. EntitySelSql fills it with the alias XSY_TXY as OLD_XSY_TXY, so
        // after a load it holds the key as read. UpdateSql uses it to find the row even after
        // XSY_TXY has been edited. InsertSql ignores it, and PrintVisible is false.
        private string _OLD_XSY_TXY;
        [ColumnMap(DbField = "OLD_XSY_TXY", CtrlName = "txtOLD_TXY", DbTitle = "原销售员姓名",
Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30, PrintVisible = false)]
        public string OLD_XSY_TXY
        {
            get { return this._OLD_XSY_TXY; }
            set { this._OLD_XSY_TXY = value; }
        }

        private string _XSY_ZJM;
        [ColumnMap(DbField = "XSY_ZJM", CtrlName = "MnemonicBox", DbTitle = "助记码", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XSY_ZJM
        {
            get { return this._XSY_ZJM; }
            set { this._XSY_ZJM = value; }
        }

        private string _XSY_ZZ;
        [ColumnMap(DbField = "XSY_ZZ", CtrlName = "txtZZ", DbTitle = "住址", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 50)]
        public string XSY_ZZ
        {
            get { return this._XSY_ZZ; }
            set { this._XSY_ZZ = value; }
        }

        private string _XSY_SJ;
        [ColumnMap(DbField = "XSY_SJ", CtrlName = "MobileBox", DbTitle = "移动电话", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string XSY_SJ
        {
            get { return this._XSY_SJ; }
            set { this._XSY_SJ = value; }
        }

        private string _XSY_DH;
        [ColumnMap(DbField = "XSY_DH", CtrlName = "PhoneBox", DbTitle = "固定电话", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string XSY_DH
        {
            get { return this._XSY_DH; }
            set { this._XSY_DH = value; }
        }

        private string _XSY_BMID;
        [ColumnMap(DbField = "XSY_BMID", CtrlName = "DepartmentList", DbTitle = "销售部门",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XSY_BMID
        {
            get { return this._XSY_BMID; }
            set { this._XSY_BMID = value; }
        }

        private string _XSY_DQ;
        [ColumnMap(DbField = "XSY_DQ", CtrlName = "RegionList", DbTitle = "地区",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XSY_DQ
        {
            get { return this._XSY_DQ; }
            set { this._XSY_DQ = value; }
        }

        private string _XSY_XSQYID;
        [ColumnMap(DbField = "XSY_XSQYID", CtrlName = "AreaList", DbTitle = "区域", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XSY_XSQYID
        {
            get { return this._XSY_XSQYID; }
            set { this._XSY_XSQYID = value; }
        }

        private string _XSY_RSGWMC;
        [ColumnMap(DbField = "XSY_RSGWMC", CtrlName = "PositionNameBox", DbTitle = "岗位",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 50)]
        public string XSY_RSGWMC
        {
            get { return this._XSY_RSGWMC; }
            set { this._XSY_RSGWMC = value; }
        }

        // When this is empty or matches no XSY_XSYBH, the left join still returns the row, with
        // SJXSYMC null. If several rows share the matched XSY_XSYBH, the row comes back once per
        // match.
        private string _XSY_SJXSYBH;
        [ColumnMap(DbField = "XSY_SJXSYBH", CtrlName = "SuperiorCodeBox", DbTitle = "上级销售员编码", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XSY_SJXSYBH
        {
            get { return this._XSY_SJXSYBH; }
            set { this._XSY_SJXSYBH = value; }
        }

        // Filled only by the self-join in the select statements. Neither InsertSql nor UpdateSql
        // names it, so a value set here is not saved.
        private string _SJXSYMC;
        [ColumnMap(DbField = "SJXSYMC", CtrlName = "SuperiorNameBox", DbTitle = "上级销售员姓名", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string SJXSYMC
        {
            get { return this._SJXSYMC; }
            set { this._SJXSYMC = value; }
        }

        // Typed as DateTime in the mapping but held as a string with Length 0. The same holds for
        // XSY_TYRQ and XSY_WHSJ.
        private string _XSY_QYRQ;
        [ColumnMap(DbField = "XSY_QYRQ", CtrlName = "StartDateBox",
            Type = FieldType.DateTime, DbTitle = "启用日期", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XSY_QYRQ
        {
            get { return this._XSY_QYRQ; }
            set { this._XSY_QYRQ = value; }
        }

        // A Boolean field stored as a one-character string, with default "N".
        private string _XSY_TYBZ;
        [ColumnMap(DbField = "XSY_TYBZ", CtrlName = "DisabledCheck",
            Type = FieldType.Boolean, DbTitle = "停用", DefaultValue = "N", IsAllowNull = true, IsKey = false, Length = 1)]
        public string XSY_TYBZ
        {
            get { return this._XSY_TYBZ; }
            set { this._XSY_TYBZ = value; }
        }

        private string _XSY_TYRQ;
        [ColumnMap(DbField = "XSY_TYRQ", CtrlName = "EndDateBox",
            Type = FieldType.DateTime, DbTitle = "停用日期", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XSY_TYRQ
        {
            get { return this._XSY_TYRQ; }
            set { this._XSY_TYRQ = value; }
        }

        // Mapped as FieldType.Number but held in a string property, like XSY_WHRID.
        private string _XSY_RYID;
        [ColumnMap(DbField = "XSY_RYID", CtrlName = "txtRYID", DbTitle = "用户ID", Type = FieldType.Number,
            DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XSY_RYID
        {
            get { return this._XSY_RYID; }
            set { this._XSY_RYID = value; }
        }

        private string _XSY_GH;
        [ColumnMap(DbField = "XSY_GH", CtrlName = "EmployeeList", DbTitle = "用户工号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XSY_GH
        {
            get { return this._XSY_GH; }
            set { this._XSY_GH = value; }
        }

        private string _XSY_RYMC;
        [ColumnMap(DbField = "XSY_RYMC", CtrlName = "txtRYMC", DbTitle = "用户名称",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XSY_RYMC
        {
            get { return this._XSY_RYMC; }
            set { this._XSY_RYMC = value; }
        }

        // Both InsertSql and UpdateSql write XSY_WHR, XSY_WHRID and XSY_WHSJ, and nothing in this
        // class sets them, so their values come from whatever sets the properties before saving.
        private string _XSY_WHR;
        [ColumnMap(DbField = "XSY_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 30)]
        public string XSY_WHR
        {
            get { return this._XSY_WHR; }
            set { this._XSY_WHR = value; }
        }

        private string _XSY_WHRID;
        [ColumnMap(DbField = "XSY_WHRID", CtrlName = "txtWHRID", DbTitle="维护人工号", Type = FieldType.Number, DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 10)]
        public string XSY_WHRID
        {
            get { return this._XSY_WHRID; }
            set { this._XSY_WHRID = value; }
        }

        private string _XSY_WHSJ;
        [ColumnMap(DbField = "XSY_WHSJ", CtrlName = "ModifiedTimeBox", DbTitle = "维护时间",
            Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XSY_WHSJ
        {
            get { return this._XSY_WHSJ; }
            set { this._XSY_WHSJ = value; }
        }


        // Leaves every backing field null. The DefaultValue entries live only in the attributes.
        public XSY()
        {
        }
    }
}

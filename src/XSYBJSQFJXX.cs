/*
 * Maps one row of the XLXSBJKZXXSZ settings table onto an EntityManager subclass. The class
 * attribute supplies the SQL, and each property attribute ties a column to a page control. Each
 * settings row points, through its DYZD value, at a column of XLXSBJKZXX: the column name is
 * "XLXSBJKZXX_" plus that value. The static helpers follow that link in the DBERP database. bUsed
 * reports whether any XLXSBJKZXX row already holds a value in the linked column. UpdateLBXSFJXX
 * turns one BJDID's linked values into a multi-line text written to XLXSBJD, using strPadRight to
 * format numbers.
 */
using System;
using System.Data;
using System.Data.Common;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    // Every statement binds parameters as ":" plus the column name, matching the property names,
    // and each of the 21 mapped columns appears in the select, update and insert lists. The update
    // both sets BH and filters on the same :XLXSBJKZXXSZ_BH parameter, so it cannot change a row's
    // key. The list query sorts by BH, then MC; the entity query and the delete match a single BH.
    [TableMap(DB = "DBERP",
    DbTableName = "XLXSBJKZXXSZ",
        Umid = 100860082,
        IsWorkFlow = false,
        IsAttach = false, UseWhr = true,
        QuerySelSql = "select XLXSBJKZXXSZ_BH, " +
                    "XLXSBJKZXXSZ_MC, " +
                    "XLXSBJKZXXSZ_SJLX, " +
                    "XLXSBJKZXXSZ_DYZD, " +
                    "XLXSBJKZXXSZ_BT, " +
                    "XLXSBJKZXXSZ_LBXS," +
                    "XLXSBJKZXXSZ_WHBZ," +
                    "XLXSBJKZXXSZ_XSBZ, " +
                    "XLXSBJKZXXSZ_SRFS," +
                    "XLXSBJKZXXSZ_QSZ," +
                    "XLXSBJKZXXSZ_WIDTH, " +
                    "XLXSBJKZXXSZ_ROWS, " +
                    "XLXSBJKZXXSZ_JLDW, " +
                    "XLXSBJKZXXSZ_BJSX," +
                    "XLXSBJKZXXSZ_MJLB," +
                    "XLXSBJKZXXSZ_MJSQL,   " +
                    "XLXSBJKZXXSZ_SYBJFLID," +
                    "XLXSBJKZXXSZ_ZWCXTJ," +
                    "XLXSBJKZXXSZ_WHRID, " +
                    "XLXSBJKZXXSZ_WHR, " +
                    "XLXSBJKZXXSZ_WHSJ " +
                        "from XLXSBJKZXXSZ " +
                        "order by XLXSBJKZXXSZ_BH, XLXSBJKZXXSZ_MC ",
        EntitySelSql = "select XLXSBJKZXXSZ_BH, " +
                    "XLXSBJKZXXSZ_MC, " +
                    "XLXSBJKZXXSZ_SJLX, " +
                    "XLXSBJKZXXSZ_DYZD, " +
                    "XLXSBJKZXXSZ_BT, " +
                    "XLXSBJKZXXSZ_LBXS," +
                    "XLXSBJKZXXSZ_WHBZ," +
                    "XLXSBJKZXXSZ_XSBZ, " +
                    "XLXSBJKZXXSZ_SRFS," +
                    "XLXSBJKZXXSZ_QSZ," +
                    "XLXSBJKZXXSZ_WIDTH, " +
                    "XLXSBJKZXXSZ_ROWS, " +
                    "XLXSBJKZXXSZ_JLDW, " +
                    "XLXSBJKZXXSZ_BJSX," +
                    "XLXSBJKZXXSZ_MJLB," +
                    "XLXSBJKZXXSZ_MJSQL,  " +
                    "XLXSBJKZXXSZ_SYBJFLID," +
                    "XLXSBJKZXXSZ_ZWCXTJ," +
                    "XLXSBJKZXXSZ_WHRID, " +
                    "XLXSBJKZXXSZ_WHR, " +
                    "XLXSBJKZXXSZ_WHSJ " +
                        "from XLXSBJKZXXSZ " +
                        "where XLXSBJKZXXSZ_BH = :XLXSBJKZXXSZ_BH ",
        
        UpdateSql = "update XLXSBJKZXXSZ set " +
                    "       XLXSBJKZXXSZ_BH=:XLXSBJKZXXSZ_BH," +
                    "       XLXSBJKZXXSZ_MC=:XLXSBJKZXXSZ_MC," +
                    "       XLXSBJKZXXSZ_SJLX=:XLXSBJKZXXSZ_SJLX," +
                    "       XLXSBJKZXXSZ_DYZD=:XLXSBJKZXXSZ_DYZD," +
                    "       XLXSBJKZXXSZ_BT=:XLXSBJKZXXSZ_BT," +
                    "       XLXSBJKZXXSZ_LBXS=:XLXSBJKZXXSZ_LBXS," +
                    "       XLXSBJKZXXSZ_SRFS=:XLXSBJKZXXSZ_SRFS," +
                    "       XLXSBJKZXXSZ_QSZ=:XLXSBJKZXXSZ_QSZ, " +
                    "       XLXSBJKZXXSZ_WIDTH=:XLXSBJKZXXSZ_WIDTH," +
                    "       XLXSBJKZXXSZ_ROWS=:XLXSBJKZXXSZ_ROWS," +
                    "       XLXSBJKZXXSZ_JLDW=:XLXSBJKZXXSZ_JLDW, " +
                    "       XLXSBJKZXXSZ_BJSX=:XLXSBJKZXXSZ_BJSX, " +
                    "       XLXSBJKZXXSZ_MJLB=:XLXSBJKZXXSZ_MJLB, " +
                    "       XLXSBJKZXXSZ_MJSQL=:XLXSBJKZXXSZ_MJSQL, " +
                    "       XLXSBJKZXXSZ_WHBZ=:XLXSBJKZXXSZ_WHBZ," +
                    "       XLXSBJKZXXSZ_XSBZ=:XLXSBJKZXXSZ_XSBZ," +
                    "       XLXSBJKZXXSZ_SYBJFLID =:XLXSBJKZXXSZ_SYBJFLID," +
                    "       XLXSBJKZXXSZ_ZWCXTJ =:XLXSBJKZXXSZ_ZWCXTJ," +
                    "       XLXSBJKZXXSZ_WHRID=:XLXSBJKZXXSZ_WHRID," +
                    "       XLXSBJKZXXSZ_WHR=:XLXSBJKZXXSZ_WHR," +
                    "       XLXSBJKZXXSZ_WHSJ=:XLXSBJKZXXSZ_WHSJ " +
                    " where XLXSBJKZXXSZ_BH=:XLXSBJKZXXSZ_BH ",
        InsertSql = " insert into XLXSBJKZXXSZ(" +
                    "XLXSBJKZXXSZ_BH, " +
                    "XLXSBJKZXXSZ_MC, " +
                    "XLXSBJKZXXSZ_SJLX, " +
                    "XLXSBJKZXXSZ_DYZD, " +
                    "XLXSBJKZXXSZ_BT, " +
                    "XLXSBJKZXXSZ_LBXS, " +
                    "XLXSBJKZXXSZ_SRFS, " +
                    " XLXSBJKZXXSZ_MJLB," +
                    "XLXSBJKZXXSZ_MJSQL," +
                    "XLXSBJKZXXSZ_WHBZ," +
                    "XLXSBJKZXXSZ_XSBZ," +
                    "XLXSBJKZXXSZ_SYBJFLID," +
                    "XLXSBJKZXXSZ_ZWCXTJ, " +
                    "XLXSBJKZXXSZ_QSZ," +
                    "XLXSBJKZXXSZ_WIDTH, " +
                    "XLXSBJKZXXSZ_ROWS, " +
                    "XLXSBJKZXXSZ_JLDW, " +
                    "XLXSBJKZXXSZ_BJSX," +
                    "XLXSBJKZXXSZ_WHRID, " +
                    "XLXSBJKZXXSZ_WHR, " +
                    "XLXSBJKZXXSZ_WHSJ " +
                    ") " +
                    " values(" +
                        ":XLXSBJKZXXSZ_BH, " +
                        ":XLXSBJKZXXSZ_MC, " +
                        ":XLXSBJKZXXSZ_SJLX, " +
                        ":XLXSBJKZXXSZ_DYZD, " +
                        ":XLXSBJKZXXSZ_BT, " +
                        ":XLXSBJKZXXSZ_LBXS, " +
                        ":XLXSBJKZXXSZ_SRFS, " +
                        " :XLXSBJKZXXSZ_MJLB," +
                        ":XLXSBJKZXXSZ_MJSQL," +
                        ":XLXSBJKZXXSZ_WHBZ," +
                        ":XLXSBJKZXXSZ_XSBZ," +
                        ":XLXSBJKZXXSZ_SYBJFLID," +
                        ":XLXSBJKZXXSZ_ZWCXTJ, " +
                        ":XLXSBJKZXXSZ_QSZ," +
                        ":XLXSBJKZXXSZ_WIDTH, " +
                        ":XLXSBJKZXXSZ_ROWS, " +
                        ":XLXSBJKZXXSZ_JLDW, " +
                        ":XLXSBJKZXXSZ_BJSX," +
                        ":XLXSBJKZXXSZ_WHRID, " +
                        ":XLXSBJKZXXSZ_WHR, " +
                        ":XLXSBJKZXXSZ_WHSJ ) ",
                        DeleteSql = "delete from XLXSBJKZXXSZ"+
                " where XLXSBJKZXXSZ_BH = :XLXSBJKZXXSZ_BH ")]
    public class XSYBJSQFJXX : EntityManager
    {
        /******************************
         * 定义实体字段变量
         ******************************/

        private string _XLXSBJKZXXSZ_BH;
        // Backing fields for the mapped properties below; every column is held as a string,
        // including those the attributes type as Boolean, Number or DateTime.
        private string _XLXSBJKZXXSZ_MC;
        private string _XLXSBJKZXXSZ_SJLX;
        private string _XLXSBJKZXXSZ_DYZD;
        private string _XLXSBJKZXXSZ_BT;
        private string _XLXSBJKZXXSZ_LBXS;
        private string _XLXSBJKZXXSZ_SRFS;
        private string _XLXSBJKZXXSZ_MJLB;
        private string _XLXSBJKZXXSZ_MJSQL;
        private string _XLXSBJKZXXSZ_QSZ;
        private string _XLXSBJKZXXSZ_WIDTH;
        private string _XLXSBJKZXXSZ_ROWS;
        private string _XLXSBJKZXXSZ_JLDW;
        private string _XLXSBJKZXXSZ_BJSX;
        private string _XLXSBJKZXXSZ_WHBZ;
        private string _XLXSBJKZXXSZ_XSBZ;
        private string _XLXSBJKZXXSZ_SYBJFLID;
        private string _XLXSBJKZXXSZ_ZWCXTJ;
        private string _XLXSBJKZXXSZ_WHR;
        private string _XLXSBJKZXXSZ_WHRID;
        private string _XLXSBJKZXXSZ_WHSJ;

        // BH is the only column marked IsKey, and it is the value bUsed looks up and every entity
        // statement filters on.
        [ColumnMap(DbField = "XLXSBJKZXXSZ_BH", CtrlName = "txtBH",
            Type = FieldType.String,
            DbTitle = "附加信息编码",
            DefaultValue = "", IsAllowNull = false, IsKey = true,
            Length = 10)]
        public string XLXSBJKZXXSZ_BH
        {
            get { return _XLXSBJKZXXSZ_BH; }
            set { _XLXSBJKZXXSZ_BH = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_MC", CtrlName = "txtKZXXMC",
           Type = FieldType.String,
           DbTitle = "附加信息名称",
           DefaultValue = "", IsAllowNull = false, IsKey = false,
           Length = 30)]
        public string XLXSBJKZXXSZ_MC
        {
            get { return _XLXSBJKZXXSZ_MC; }
            set { _XLXSBJKZXXSZ_MC = value; }
        }
        // SJLX is matched against "A" and "C" in UpdateLBXSFJXX: "A" values get decimal padding,
        // "C" values are shown as short dates, and any other code is shown as stored.
        [ColumnMap(DbField = "XLXSBJKZXXSZ_SJLX", CtrlName = "cbxSJLX",
           Type = FieldType.String,
           DbTitle = "数据类型",
           DefaultValue = "", IsAllowNull = false, IsKey = false,
           Length = 1)]
        public string XLXSBJKZXXSZ_SJLX
        {
            get { return _XLXSBJKZXXSZ_SJLX; }
            set { _XLXSBJKZXXSZ_SJLX = value; }
        }
        // DYZD holds the column suffix that both static helpers append to "XLXSBJKZXX_". For
        // UpdateLBXSFJXX it must name one of the 25 KZSZ/KZZF/KZRQ/KZWB columns that method
        // selects.
        [ColumnMap(DbField = "XLXSBJKZXXSZ_DYZD", CtrlName = "txtKZZD",
           Type = FieldType.String,
           DbTitle = "扩展字段",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 10)]
        public string XLXSBJKZXXSZ_DYZD
        {
            get { return _XLXSBJKZXXSZ_DYZD; }
            set { _XLXSBJKZXXSZ_DYZD = value; }
        }
        // BT, LBXS and ZWCXTJ are typed Boolean for their check-box controls but stored as
        // one-character strings. UpdateLBXSFJXX only counts LBXS when it equals "Y".
        [ColumnMap(DbField = "XLXSBJKZXXSZ_BT", CtrlName = "chkBT",
           Type = FieldType.Boolean,
           DbTitle = "必填",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 1)]
        public string XLXSBJKZXXSZ_BT
        {
            get { return _XLXSBJKZXXSZ_BT; }
            set { _XLXSBJKZXXSZ_BT = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_LBXS", CtrlName = "chkLBXS",
           Type = FieldType.Boolean,
           DbTitle = "在列表中显示",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 1)]
        public string XLXSBJKZXXSZ_LBXS
        {
            get { return _XLXSBJKZXXSZ_LBXS; }
            set { _XLXSBJKZXXSZ_LBXS = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_SRFS", CtrlName = "cbxSRFS",
           Type = FieldType.String,
           DbTitle = "输入方式",
           DefaultValue = "", IsAllowNull = false, IsKey = false,
           Length = 1)]
        public string XLXSBJKZXXSZ_SRFS
        {
            get { return _XLXSBJKZXXSZ_SRFS; }
            set { _XLXSBJKZXXSZ_SRFS = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_MJLB", CtrlName = "txtMJLB",
           Type = FieldType.String,
           DbTitle = "枚举列表",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 4000)]
        public string XLXSBJKZXXSZ_MJLB
        {
            get { return _XLXSBJKZXXSZ_MJLB; }
            set { _XLXSBJKZXXSZ_MJLB = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_MJSQL", CtrlName = "txtMJSQL",
           Type = FieldType.String,
           DbTitle = "SQL命令",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 4000)]
        public string XLXSBJKZXXSZ_MJSQL
        {
            get { return _XLXSBJKZXXSZ_MJSQL; }
            set { _XLXSBJKZXXSZ_MJSQL = value; }
        }
        // The bound control name carries a "_hid" suffix, unlike the other mappings.
        [ColumnMap(DbField = "XLXSBJKZXXSZ_QSZ", CtrlName = "txtQSZ_hid",
            DbTitle = "缺省值",Type = FieldType.String,
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 250)]
        public string XLXSBJKZXXSZ_QSZ
        {
            get { return _XLXSBJKZXXSZ_QSZ; }
            set { _XLXSBJKZXXSZ_QSZ = value; }
        }
        // WIDTH, ROWS and BJSX are typed Number for the page but held as strings here.
        [ColumnMap(DbField = "XLXSBJKZXXSZ_WIDTH", CtrlName = "txtWIDTH",
           Type = FieldType.Number,
           DbTitle = "显示宽度",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 8)]
        public string XLXSBJKZXXSZ_WIDTH
        {
            get { return _XLXSBJKZXXSZ_WIDTH; }
            set { _XLXSBJKZXXSZ_WIDTH = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_ROWS", CtrlName = "txtROWS",
           Type = FieldType.Number,
           DbTitle = "显示行数",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 8)]
        public string XLXSBJKZXXSZ_ROWS
        {
            get { return _XLXSBJKZXXSZ_ROWS; }
            set { _XLXSBJKZXXSZ_ROWS = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_JLDW", CtrlName = "txtJLDW",
           Type = FieldType.String,
           DbTitle = "计量单位",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 8)]
        public string XLXSBJKZXXSZ_JLDW
        {
            get { return _XLXSBJKZXXSZ_JLDW; }
            set { _XLXSBJKZXXSZ_JLDW = value; }
        }
        // BJSX has no Length in its mapping. UpdateLBXSFJXX orders the listed settings by this
        // value, then by BH.
        [ColumnMap(DbField = "XLXSBJKZXXSZ_BJSX", CtrlName = "txtBJSX",
           Type = FieldType.Number,
           DbTitle = "编辑顺序",
           DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string XLXSBJKZXXSZ_BJSX
        {
            get { return _XLXSBJKZXXSZ_BJSX; }
            set { _XLXSBJKZXXSZ_BJSX = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_WHBZ", CtrlName = "cbxWHBZ",
           Type = FieldType.String,
           DbTitle = "维护步骤",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 500)]
        public string XLXSBJKZXXSZ_WHBZ
        {
            get { return _XLXSBJKZXXSZ_WHBZ; }
            set { _XLXSBJKZXXSZ_WHBZ = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_XSBZ", CtrlName = "cbxXSBZ",
           Type = FieldType.String,
           DbTitle = "显示步骤",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 500)]
        public string XLXSBJKZXXSZ_XSBZ
        {
            get { return _XLXSBJKZXXSZ_XSBZ; }
            set { _XLXSBJKZXXSZ_XSBZ = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_SYBJFLID", CtrlName = "cbxSYBJFL",
           Type = FieldType.String,
           DbTitle = "适用报价分类",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 500)]
        public string XLXSBJKZXXSZ_SYBJFLID
        {
            get { return _XLXSBJKZXXSZ_SYBJFLID; }
            set { _XLXSBJKZXXSZ_SYBJFLID = value; }
        }
        [ColumnMap(DbField = "XLXSBJKZXXSZ_ZWCXTJ", CtrlName = "chkCXTJ",
           Type = FieldType.Boolean,
           DbTitle = "查询条件",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 1)]
        public string XLXSBJKZXXSZ_ZWCXTJ
        {
            get { return _XLXSBJKZXXSZ_ZWCXTJ; }
            set { _XLXSBJKZXXSZ_ZWCXTJ = value; }
        }
     
        [ColumnMap(DbField = "XLXSBJKZXXSZ_WHR", CtrlName = "txtWHR",
           Type = FieldType.String,
           DbTitle = "维护人",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 30)]
        public string XLXSBJKZXXSZ_WHR
        {
            get { return _XLXSBJKZXXSZ_WHR; }
            set { _XLXSBJKZXXSZ_WHR = value; }
        }
        // PrintVisible = false is set on this mapping alone.
        [ColumnMap(DbField = "XLXSBJKZXXSZ_WHRID", CtrlName = "txtWHRID",
           Type = FieldType.String, PrintVisible = false,
           DbTitle = "维护人工号",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 10)]
        public string XLXSBJKZXXSZ_WHRID
        {
            get { return _XLXSBJKZXXSZ_WHRID; }
            set { _XLXSBJKZXXSZ_WHRID = value; }
        }
        // Length 23 matches a date-time text such as "yyyy-MM-dd HH:mm:ss.fff".
        [ColumnMap(DbField = "XLXSBJKZXXSZ_WHSJ", CtrlName = "datWHSJ",
           Type = FieldType.DateTime,
           DbTitle = "维护时间",
           DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 23)]
        public string XLXSBJKZXXSZ_WHSJ
        {
            get { return _XLXSBJKZXXSZ_WHSJ; }
            set { _XLXSBJKZXXSZ_WHSJ = value; }
        }
        // Returns true only when a settings row with this BH exists and at least one XLXSBJKZXX
        // row, across the whole table, has a non-empty value in the linked column. A missing
        // settings row returns false. A null sBH throws on Trim.
        public static bool bUsed(string sBH)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            sql.Add("select XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ where XLXSBJKZXXSZ_BH = :pBH ");
            sql.ParamByName("pBH").Value = sBH.Trim();
            DataSet ds = db.OpenDataSet(sql);
            // No settings row with this code means there is no linked column to check, so the
            // result is false.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // For example, DYZD "KZSZ01" gives the column name XLXSBJKZXX_KZSZ01.
                string sBJFJZD = "XLXSBJKZXX_" + ds.Tables[0].Rows[0][0].ToString().Trim();
                // A DYZD containing "KZSZ" selects the numeric test. Every other suffix, such as
                // "KZZF03", gets the text test.
                if (ds.Tables[0].Rows[0][0].ToString().Trim().Contains("KZSZ"))
                {
                    sql.Clear();
                    // Null is treated as 0, so a column counts as used only if some row holds a
                    // nonzero number.
                    sql.Add("select 1 from XLXSBJKZXX where isnull(" + sBJFJZD + ", 0) <>  0 ");
                    DataSet dsA = db.OpenDataSet(sql);
                    if (dsA.Tables[0].Rows.Count > 0) return true; else return false;
                }
                else
                {
                    sql.Clear();
                    // Null is treated as a single space, so a column counts as used only if some
                    // row holds something other than that.
                    sql.Add("select 1 from XLXSBJKZXX where isnull(" + sBJFJZD + ",' ') <> ' '");
                    DataSet dsA = db.OpenDataSet(sql);
                    if (dsA.Tables[0].Rows.Count > 0) return true; else return false;
                }
            }
            else
                return false;
        }
        // Rebuilds XLXSBJD_LBXSFJXX for one BJDID from the settings flagged to show in lists. If
        // no setting has LBXS "Y", nothing is written and the stored text stays as it was.
        public static void UpdateLBXSFJXX(string sBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            sql.Add(" select XLXSBJKZXXSZ_DYZD,XLXSBJKZXXSZ_MC,XLXSBJKZXXSZ_SJLX ");
            // A null LBXS is read as 'N'. The order chosen here (BJSX, then BH) is the order of
            // the lines in the built text.
            sql.Add(" from XLXSBJKZXXSZ where isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y' order by XLXSBJKZXXSZ_BJSX,XLXSBJKZXXSZ_BH ");
            DataSet dsDW = db.OpenDataSet(sql);
            if (dsDW.Tables[0].Rows.Count > 0)
            {
                // Starts empty. If no XLXSBJKZXX row exists for this BJDID, the update below
                // writes an empty string.
                string sFjxx = "";
                sql.Clear();
                sql.Add(" select XLXSBJKZXX_BJDID ");
                // These four loops add 25 columns: KZSZ01–05, KZZF01–10, KZRQ01–05 and KZWB01–05.
                // PadLeft(2, '0') turns 1 into "01", so a DYZD outside these names is not in the
                // result.
                for (int i = 1; i <= 5; i++)
                {
                    sql.Add(" ,XLXSBJKZXX_KZSZ" + i.ToString().PadLeft(2, '0'));
                }
                for (int i = 1; i <= 10; i++)
                {
                    sql.Add(" ,XLXSBJKZXX_KZZF" + i.ToString().PadLeft(2, '0'));
                }
                for (int i = 1; i <= 5; i++)
                {
                    sql.Add(" ,XLXSBJKZXX_KZRQ" + i.ToString().PadLeft(2, '0'));
                }
                for (int i = 1; i <= 5; i++)
                {
                    sql.Add(" ,XLXSBJKZXX_KZWB" + i.ToString().PadLeft(2, '0'));
                }

                sql.Add(" from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
                sql.ParamByName("pBJDID").Value = sBJDID;
                DataSet ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Produces one "name：value" line per listed setting, joined with CRLF. A
                    // setting with an empty value still gives a line ending in the full-width
                    // colon.
                    foreach (DataRow dw in dsDW.Tables[0].Rows)
                    {
                        if (!sFjxx.Equals("")) sFjxx += "\r\n";
                        string sZD = dw["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                        string sMC = dw["XLXSBJKZXXSZ_MC"].ToString().Trim();
                        string sSJLX = dw["XLXSBJKZXXSZ_SJLX"].ToString().Trim();
                        // Only the first row for this BJDID is read. A DYZD naming a column not in
                        // the select list makes this DataRow lookup throw.
                        string sZ = ds.Tables[0].Rows[0]["XLXSBJKZXX_" + sZD].ToString().Trim();
                        if (sSJLX.Equals("A"))
                        {
                            // Empty or exactly "0" is shown as blank. Any other number goes
                            // through strPadRight with 2 places, so "5" becomes "5.00" and "3.1"
                            // becomes "3.10".
                            if (sZ.Equals("") || sZ.Equals("0"))
                                sZ = "";
                            else
                                sZ = strPadRight(sZ, 2);
                        }
                        else if (sSJLX.Equals("C"))
                        {
                            // Non-empty date values are parsed and reduced to the short date
                            // pattern of the current culture.
                            if (!sZ.Equals(""))
                                sZ = CMISproConvert.StrToDateTime(sZ).ToShortDateString().Trim();
                        }
                        sFjxx += sMC + "：" + sZ;
                    }
                }
                // Runs whenever at least one setting is listed, even if no data row matched the
                // BJDID.
                sql.Clear();
                sql.Add(" update XLXSBJD set XLXSBJD_LBXSFJXX = :pLBXSFJXX where XLXSBJD_BJDID = :pBJDID ");
                sql.ParamByName("pLBXSFJXX").Value = sFjxx;
                sql.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(sql);
            }
        }
        // Pads the fractional part to at least x digits. PadRight never truncates, so "12.345"
        // with x = 2 stays "12.345".
        public static string strPadRight(string s, int x)
        {
            string sRetn = s;
            // Splitting on '.' gives exactly two parts only when the text has one dot. "12.5" with
            // x = 2 becomes "12" + "." + "50".
            if (sRetn.Split('.').Length == 2)
            {
                sRetn = sRetn.Split('.')[0] + "." + sRetn.Split('.')[1].PadRight(x, '0');
            }
            else
            {
                // Covers text with no dot: "0".PadRight(x, '0') makes x zeros, so "12" with x = 2
                // becomes "12.00". When x is 0 or less, the text is returned unchanged.
                string str = "0";
                if (x > 0)
                {
                    str = str.PadRight(x, '0');
                    sRetn = sRetn + "." + str;
                }
            }
            return sRetn;
        }
    }
}

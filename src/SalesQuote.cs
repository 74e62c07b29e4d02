/*
 * Maps one sales quote row of table XLXSBJD in database DBERP to string properties, and loads the
 * settings and per-quote rows of its extension fields. The class attribute holds the select,
 * insert, update and delete statements, and each property's ColumnMap ties it to a column and a
 * control name. The statements bind values through :column parameters. The EntitySelSql read also
 * pulls two time columns from XLXSBJYLZD, which no write statement touches. The dsFJXXSZ property
 * and getXLXSBJKZXX each query on first use and keep the DataSet on the instance; the second is
 * keyed on the quote id held in sYBJDID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using BraraRia.N_MODEL.Data;
using BraraRia.N_MODEL.Exceptions;
using BraraRia.N_MODEL.Common;
using BraraRia.N_MODEL.Page; 
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Commons;
using BraraRia.N_MODEL.Page.PageHandle;
using BraraRia.N_MISPROAS.Data;

namespace BraraRia.CableSalesQuote
{
    // QuerySelSql ends in WHERE 1<>1, so it returns no rows, only the column layout. EntitySelSql
    // reads one quote by :XLXSBJD_BJDID and left-joins the XLXSBJYLZD row with the smallest
    // XLXSBJYLZD_SQDH for that quote. With no such row, the two XLXSBJYLZD columns come back null
    // and the quote still loads. InsertSql writes the SQR columns, which UpdateSql leaves out.
    // Neither write statement touches WFID, WPID, WFINST, WFAWAITER, WFHANDLER or ACTNAME. A new
    // property needs a matching edit in each statement that should carry it.
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860061,
        QuerySelSql = "SELECT  XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,  \r\n" +
            "           XLXSBJD_XSBMID,XLXSBJD_KHID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY,XLXSBJD_XZQHID,  \r\n" +
            "           XLXSBJD_WFID, XLXSBJD_WPID, XLXSBJD_WFINST, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME,  \r\n" +
            "           XLXSBJD_WHRID, XLXSBJD_WHR, XLXSBJD_WHSJ,XLXSBJD_DOCGRPID,XLXSBJD_FJS  \r\n" +
            "FROM XLXSBJD WHERE 1<>1  \r\n",
        EntitySelSql = "SELECT XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,XLXSBJYLZD_SQSJ,XLXSBJYLZD_WCSJ,  \r\n" +
            "           XLXSBJD_XSBMID,XLXSBJD_KHID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY,XLXSBJD_XZQHID,  \r\n" +
            "           XLXSBJD_WFID, XLXSBJD_WPID, XLXSBJD_WFINST, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME,  \r\n" +
            "            XLXSBJD_WHRID, XLXSBJD_WHR, XLXSBJD_WHSJ ,XLXSBJD_DOCGRPID ,XLXSBJD_FJS  \r\n" +
            " FROM  XLXSBJD  left join (select min(XLXSBJYLZD_SQDH) as YLZDSQDH,XLXSBJYLZD_BJDID from XLXSBJYLZD where 1=1 group by XLXSBJYLZD_BJDID  ) YLZDSQ  on XLXSBJYLZD_BJDID = XLXSBJD_BJDID left join XLXSBJYLZD on XLXSBJYLZD_SQDH = YLZDSQDH WHERE XLXSBJD_BJDID = :XLXSBJD_BJDID  \r\n",
        UpdateSql = "UPDATE XLXSBJD SET  XLXSBJD_BJDID=:XLXSBJD_BJDID,XLXSBJD_BJFLID=:XLXSBJD_BJFLID, XLXSBJD_JGBID=:XLXSBJD_JGBID,XLXSBJD_CLHQJGBID=:XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ=:XLXSBJD_BJRQ,XLXSBJD_SYDWID=:XLXSBJD_SYDWID,XLXSBJD_XZQHID=:XLXSBJD_XZQHID,   \r\n" +
            "     XLXSBJD_XSBMID=:XLXSBJD_XSBMID,XLXSBJD_KHID=:XLXSBJD_KHID,XLXSBJD_KH=:XLXSBJD_KH,XLXSBJD_XMMC=:XLXSBJD_XMMC,XLXSBJD_FKSM=:XLXSBJD_FKSM,XLXSBJD_BZ=:XLXSBJD_BZ,XLXSBJD_CZJSXY=:XLXSBJD_CZJSXY,XLXSBJD_TXY=:XLXSBJD_TXY, \r\n" +
            "     XLXSBJD_WHRID=:XLXSBJD_WHRID, XLXSBJD_WHR=:XLXSBJD_WHR, XLXSBJD_WHSJ=:XLXSBJD_WHSJ, XLXSBJD_DOCGRPID=:XLXSBJD_DOCGRPID, XLXSBJD_FJS=:XLXSBJD_FJS WHERE XLXSBJD_BJDID = :XLXSBJD_BJDID  \r\n",
        InsertSql = "INSERT INTO XLXSBJD (XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,XLXSBJD_XZQHID,XLXSBJD_SQR,XLXSBJD_SQRID,XLXSBJD_SQRGH,XLXSBJD_SQRQ,\r\n" +
            "                 XLXSBJD_XSBMID,XLXSBJD_KHID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY,XLXSBJD_DOCGRPID,XLXSBJD_FJS, \r\n" +
            "                 XLXSBJD_WHRID, XLXSBJD_WHR, XLXSBJD_WHSJ) \r\n" +
            " VALUES (:XLXSBJD_BJDID,:XLXSBJD_BJFLID, :XLXSBJD_JGBID,:XLXSBJD_CLHQJGBID, :XLXSBJD_BJRQ,:XLXSBJD_SYDWID,:XLXSBJD_XZQHID,:XLXSBJD_SQR,:XLXSBJD_SQRID,:XLXSBJD_SQRGH,:XLXSBJD_SQRQ, \r\n" +
            "                 :XLXSBJD_XSBMID,:XLXSBJD_KHID,:XLXSBJD_KH,:XLXSBJD_XMMC,:XLXSBJD_FKSM,:XLXSBJD_BZ,:XLXSBJD_CZJSXY,:XLXSBJD_TXY,:XLXSBJD_DOCGRPID,:XLXSBJD_FJS, \r\n" +
            "                 :XLXSBJD_WHRID, :XLXSBJD_WHR, :XLXSBJD_WHSJ) \r\n",
        DeleteSql = "DELETE FROM XLXSBJD WHERE XLXSBJD_BJDID = :XLXSBJD_BJDID ", TreeQuerySelSql = "",
        IsWorkFlow = true,IsAttach = true, DOCGRPIDFieldName = "XLXSBJD_DOCGRPID", DOCFJSFieldName = "XLXSBJD_FJS"
        )]
    public class SalesQuote : EntityManager
    {
        #region 构造方法
        public SalesQuote()
        {
        }
        public Dictionary<String, String> sFJXXParams = new Dictionary<String, String>();
        // Id of the quote whose rows are held in _dsFJXX. It starts empty and every getXLXSBJKZXX
        // call rewrites it. Because it is public, changing it from outside changes whether the
        // next call reuses the cached DataSet.
        public string sYBJDID = "";
        #region 附件信息设置:dsFJXXSZ
        // Cache behind dsFJXXSZ; null means not loaded yet.
        private DataSet _dsFJXXSZ = null;
        // Extension-field settings, one row per field, read from XLXSBJKZXXSZ. The getter queries
        // only while the cache is null, so later reads on this instance share one DataSet until
        // the setter replaces it.
        public DataSet dsFJXXSZ
        {
            get
            {
                if (_dsFJXXSZ == null)
                {
                    // Same DBERP database that the class attribute names.
                    TDatabase oConnBus = TContextDatabases.GetDatabase("DBERP");

                    SqlBuilder oSQL = new SqlBuilder(oConnBus);

                    // Cleared first so the statement holds only the fragments added below.
                    oSQL.Clear();
                    // isnull turns a null XLXSBJKZXXSZ_BT into 'N' and exposes it as BT, so
                    // readers of the BT column never see null there.
                    oSQL.Add("select XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_SJLX, XLXSBJKZXXSZ_DYZD, isnull(XLXSBJKZXXSZ_BT,'N') as BT, XLXSBJKZXXSZ_SRFS, ");
                    oSQL.Add("XLXSBJKZXXSZ_MJLB,XLXSBJKZXXSZ_MJSQL,XLXSBJKZXXSZ_WIDTH, XLXSBJKZXXSZ_ROWS, XLXSBJKZXXSZ_JLDW,XLXSBJKZXXSZ_QSZ, ");
                    oSQL.Add("XLXSBJKZXXSZ_WHBZ,XLXSBJKZXXSZ_XSBZ,XLXSBJKZXXSZ_SYBJFLID ");
                    oSQL.Add("from XLXSBJKZXXSZ ");
                    // No filter, so rows for every XLXSBJKZXXSZ_SYBJFLID value come back. That
                    // column is selected so whoever reads the DataSet can pick rows by it.
                    oSQL.Add("where 1=1 ");
                    // XLXSBJKZXXSZ_BJSX decides the order and XLXSBJKZXXSZ_BH breaks ties; code
                    // that walks the rows in sequence relies on this order.
                    oSQL.Add("order by XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_BH ");
                    // Kept so every later get skips the query.
                    _dsFJXXSZ = oConnBus.OpenDataSet(oSQL);
                }
                return _dsFJXXSZ;
            }
            set
            {
                // Assigning null makes the next get run the query again; assigning a DataSet makes
                // gets return it unchanged.
                _dsFJXXSZ = value;
            }
        }

        // Cached result of getXLXSBJKZXX for the id in sYBJDID.
        private DataSet _dsFJXX = null;
        // Returns the XLXSBJKZXX rows for quote sBJDID, querying only when the id differs from the
        // last one asked for or nothing is cached yet. sBJDID must not be null, since Equals is
        // called on it. Example: sYBJDID is "" at start, so getXLXSBJKZXX("Q1") queries. A second
        // "Q1" call returns the same DataSet, and "Q2" queries again and replaces it.
        public DataSet getXLXSBJKZXX(string sBJDID)
        {
            bool bQueryRefresh = true;
            // Reuse needs both conditions: the same id as last time and a DataSet already loaded;
            // either one failing leaves bQueryRefresh true.
            if (sBJDID.Equals(sYBJDID))
                if (_dsFJXX != null)
                    bQueryRefresh = false;
            if (bQueryRefresh)
            {
                TDatabase oConnBus = TContextDatabases.GetDatabase("DBERP");

                SqlBuilder oSQL = new SqlBuilder(oConnBus);

                oSQL.Clear();
                oSQL.Add("select XLXSBJKZXX_BJDID, ");
                oSQL.Add("       XLXSBJKZXX_KZSZ01, XLXSBJKZXX_KZSZ02, XLXSBJKZXX_KZSZ03, XLXSBJKZXX_KZSZ04, XLXSBJKZXX_KZSZ05,    ");
                oSQL.Add("       XLXSBJKZXX_KZRQ01, XLXSBJKZXX_KZRQ02, XLXSBJKZXX_KZRQ03, XLXSBJKZXX_KZRQ04, XLXSBJKZXX_KZRQ05,    ");
                oSQL.Add("       XLXSBJKZXX_KZZF01, XLXSBJKZXX_KZZF02, XLXSBJKZXX_KZZF03, XLXSBJKZXX_KZZF04, XLXSBJKZXX_KZZF05,    ");
                oSQL.Add("       XLXSBJKZXX_KZZF06, XLXSBJKZXX_KZZF07, XLXSBJKZXX_KZZF08, XLXSBJKZXX_KZZF09, XLXSBJKZXX_KZZF10,    ");
                oSQL.Add("       XLXSBJKZXX_KZWB01, XLXSBJKZXX_KZWB02, XLXSBJKZXX_KZWB03, XLXSBJKZXX_KZWB04, XLXSBJKZXX_KZWB05,    ");
                oSQL.Add("       XLXSBJKZXX_WHR, XLXSBJKZXX_WHRID, XLXSBJKZXX_WHSJ ");
                oSQL.Add("from XLXSBJKZXX  ");
                oSQL.Add("where XLXSBJKZXX_BJDID = :pBJDID ");
                // The id goes in as a bound parameter, not as text spliced into the statement.
                oSQL.ParamByName("pBJDID").Value = sBJDID;
                // A quote with no extension row yields no rows, and that empty result is cached
                // like any other.
                _dsFJXX = oConnBus.OpenDataSet(oSQL);
            }
            // Set on both the query and the cache path, so the next call compares against this id.
            this.sYBJDID = sBJDID;
            return _dsFJXX;
        }

        #endregion
        #endregion

        #region 属性定义 - 对应Web界面
        // Primary key: IsKey, not null, up to 20 characters. Its value fills :XLXSBJD_BJDID in
        // EntitySelSql and in the WHERE of UpdateSql and DeleteSql. UpdateSql also writes it back
        // to itself.
        private string _XLXSBJD_BJDID;
        /// <summary>
        /// 报价单单号
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_BJDID", CtrlName="txtBJDID", DbTitle="报价单ID", Type=FieldType.String, DefaultValue = "", IsAllowNull=false, IsKey=true, Length=20)]
        public string XLXSBJD_BJDID
        {
            get { return _XLXSBJD_BJDID; }
            set { _XLXSBJD_BJDID = value; }
        }

        // Required (IsAllowNull false), and carried by both selects, InsertSql and UpdateSql.
        private string _XLXSBJD_BJFLID;
        /// <summary>
        /// 报价分类
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_BJFLID", CtrlName = "cbxBJFLID", DbTitle = "报价分类", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public string XLXSBJD_BJFLID
        {
            get { return _XLXSBJD_BJFLID; }
            set { _XLXSBJD_BJFLID = value; }
        }

        // Returned by both selects but absent from InsertSql and UpdateSql, so a value set here
        // does not reach the table through those statements.
        private string _XLXSBJD_WPID;
        /// <summary>
        /// 状态 
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_WPID", CtrlName = "txtWPID", DbTitle = "流程状态", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 4)]
        public string XLXSBJD_WPID
        {
            get { return _XLXSBJD_WPID; }
            set { _XLXSBJD_WPID = value; }
        }


        // Like XLXSBJD_CLHQJGBID below, read and written by all four select, insert and update
        // statements; both are capped at 8 characters.
        private string _XLXSBJD_JGBID;
        /// <summary>
        /// 价格表ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_JGBID", CtrlName = "txtJGBID", DbTitle = "价格表ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSBJD_JGBID
        {
            get { return _XLXSBJD_JGBID; }
            set { _XLXSBJD_JGBID = value; }
        }

        private string _XLXSBJD_CLHQJGBID;
        /// <summary>
        /// 材料清单价格表ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_CLHQJGBID", CtrlName = "txtCLHQJGBID", DbTitle = "材料清单价格表ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSBJD_CLHQJGBID
        {
            get { return _XLXSBJD_CLHQJGBID; }
            set { _XLXSBJD_CLHQJGBID = value; }
        }

        // Dates are held as strings. FieldType.DateTime with length 0 tells the mapping layer how to
        // convert the text.
        private string _XLXSBJD_BJRQ;
        /// <summary>
        /// 报价日期
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_BJRQ", CtrlName = "datBJRQ", DbTitle = "报价日期", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJD_BJRQ
        {
            get { return _XLXSBJD_BJRQ; }
            set { _XLXSBJD_BJRQ = value; }
        }

        // Capped at 4 characters and carried by all four select, insert and update statements.
        private string _XLXSBJD_SYDWID;
        /// <summary>
        /// 销售单位ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_SYDWID", CtrlName = "cbxSYDWID", DbTitle = "销售单位", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 4)]
        public string XLXSBJD_SYDWID
        {
            get { return _XLXSBJD_SYDWID; }
            set { _XLXSBJD_SYDWID = value; }
        }

        private string _XLXSBJD_XSBMID;
        /// <summary>
        /// 销售部门ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_XSBMID", CtrlName = "cbxXSBMID", DbTitle = "销售部门", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSBJD_XSBMID
        {
            get { return _XLXSBJD_XSBMID; }
            set { _XLXSBJD_XSBMID = value; }
        }

        private string _XLXSBJD_KHID;
        /// <summary>
        /// 客户ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_KHID", CtrlName = "txtKHID", DbTitle = "客户ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSBJD_KHID
        {
            get { return _XLXSBJD_KHID; }
            set { _XLXSBJD_KHID = value; }
        }

        // Customer text kept beside XLXSBJD_KHID. Both are read and written by all four
        // statements, so each is saved as given, and this class does not check that they match.
        private string _XLXSBJD_KH;
        /// <summary>
        /// 客户
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_KH", CtrlName = "txtKH", DbTitle = "客户", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 120)]
        public string XLXSBJD_KH
        {
            get { return _XLXSBJD_KH; }
            set { _XLXSBJD_KH = value; }
        }

        private string _XLXSBJD_XMMC;
        /// <summary>
        /// 项目名称
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_XMMC", CtrlName = "txtXM", DbTitle = "项目", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 160)]
        public string XLXSBJD_XMMC
        {
            get { return _XLXSBJD_XMMC; }
            set { _XLXSBJD_XMMC = value; }
        }

        // Listed in both selects, InsertSql and UpdateSql, so it round-trips like the other quote
        // fields.
        private string _XLXSBJD_XZQHID;
        /// <summary>
        /// 行政区划ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_XZQHID", CtrlName = "txtXZQHID", DbTitle = "行政区划", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_XZQHID
        {
            get { return _XLXSBJD_XZQHID; }
            set { _XLXSBJD_XZQHID = value; }
        }

        private string _XLXSBJD_BZ;
        /// <summary>
        /// 报价备注
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_BZ", CtrlName = "txtBZ", DbTitle = "报价备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSBJD_BZ
        {
            get { return _XLXSBJD_BZ; }
            set { _XLXSBJD_BZ = value; }
        }

        private string _XLXSBJD_FKSM;
        /// <summary>
        /// 付款说明
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_FKSM", CtrlName = "txtFKSM", DbTitle = "付款说明", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1000)]
        public string XLXSBJD_FKSM
        {
            get { return _XLXSBJD_FKSM; }
            set { _XLXSBJD_FKSM = value; }
        }

        // Length 1, so the column holds a single character.
        private string _XLXSBJD_CZJSXY;
        /// <summary>
        /// 有无技术协议
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_CZJSXY", CtrlName = "cbxCZJSXY", DbTitle = "有无技术协议", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]
        public string XLXSBJD_CZJSXY
        {
            get { return _XLXSBJD_CZJSXY; }
            set { _XLXSBJD_CZJSXY = value; }
        }
        
        private string _XLXSBJD_TXY;
        /// <summary>
        /// 销售员
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_TXY", CtrlName = "cbxTXY", DbTitle = "销售员", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJD_TXY
        {
            get { return _XLXSBJD_TXY; }
            set { _XLXSBJD_TXY = value; }
        }

        // Comes only from the joined XLXSBJYLZD row in EntitySelSql. QuerySelSql does not list it
        // and no write statement sets it, so it is read-only for this entity. It is null when the
        // quote has no XLXSBJYLZD row.
        private string _XLXSBJYLZD_SQSJ;
        /// <summary>
        /// 用量制定申请时间
        /// </summary>
        [ColumnMap(DbField = "XLXSBJYLZD_SQSJ", CtrlName = "datYLDZSJQ", DbTitle = "用量制定申请时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 22)]
        public string XLXSBJYLZD_SQSJ
        {
            get { return _XLXSBJYLZD_SQSJ; }
            set { _XLXSBJYLZD_SQSJ = value; }
        }

        // Same source and limits as XLXSBJYLZD_SQSJ: filled only by EntitySelSql's join and never
        // written back.
        private string _XLXSBJYLZD_WCSJ;
        /// <summary>
        /// 用量制定完成时间
        /// </summary>
        [ColumnMap(DbField = "XLXSBJYLZD_WCSJ", CtrlName = "datYLDZSJZ", DbTitle = "用量制定完成时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 22)]
        public string XLXSBJYLZD_WCSJ
        {
            get { return _XLXSBJYLZD_WCSJ; }
            set { _XLXSBJYLZD_WCSJ = value; }
        }
        
        // The four SQR fields are written only by InsertSql. UpdateSql omits them and neither
        // select returns them, so a load through EntitySelSql leaves them unset and later edits
        // are not saved.
        private string _XLXSBJD_SQR;
        /// <summary>
        /// 申请人
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_SQR", CtrlName = "txtSQR", DbTitle = "申请人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_SQR
        {
            get { return _XLXSBJD_SQR; }
            set { _XLXSBJD_SQR = value; }
        }

        private string _XLXSBJD_SQRGH;
        /// <summary>
        /// 申请人工号
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_SQRGH", CtrlName = "txtSQRGH", DbTitle = "申请人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_SQRGH
        {
            get { return _XLXSBJD_SQRGH; }
            set { _XLXSBJD_SQRGH = value; }
        }

        private string _XLXSBJD_SQRID;
        /// <summary>
        /// 申请人ID
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_SQRID", CtrlName = "txtSQRID", DbTitle = "申请人ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_SQRID
        {
            get { return _XLXSBJD_SQRID; }
            set { _XLXSBJD_SQRID = value; }
        }

        // Declared FieldType.String rather than DateTime, unlike the other date fields, so
        // whatever the mapping layer does for DateTime fields does not apply here.
        private string _XLXSBJD_SQRQ;
        /// <summary>
        /// 申请日期
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_SQRQ", CtrlName = "txtSQRQ", DbTitle = "申请日期", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 22)]
        public string XLXSBJD_SQRQ
        {
            get { return _XLXSBJD_SQRQ; }
            set { _XLXSBJD_SQRQ = value; }
        }

        // Named as DOCGRPIDFieldName in the class attribute, which also sets IsAttach; read and
        // written by all four statements.
        private string _XLXSBJD_DOCGRPID;
        /// <summary>
        /// 文档分组号
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_DOCGRPID", CtrlName = "txtDOCGRPID", DbTitle = "文档分组号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_DOCGRPID
        {
            get { return _XLXSBJD_DOCGRPID; }
            set { _XLXSBJD_DOCGRPID = value; }
        }

        // Typed FieldType.Number but held as a string; named as DOCFJSFieldName in the class
        // attribute beside XLXSBJD_DOCGRPID.
        private string _XLXSBJD_FJS;
        /// <summary>
        /// 附件数
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_FJS", CtrlName = "txtFJS", DbTitle = "附件数", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_FJS
        {
            get { return _XLXSBJD_FJS; }
            set { _XLXSBJD_FJS = value; }
        }
       

        // WHRID, WHR and WHSJ are in both InsertSql and UpdateSql, so every update overwrites the
        // columns with whatever the properties hold, including null.
        private string _XLXSBJD_WHRID;
        /// <summary>
        /// 维护人工号
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_WHRID
        {
            get { return _XLXSBJD_WHRID; }
            set { _XLXSBJD_WHRID = value; }
        }

        private string _XLXSBJD_WHR;
        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJD_WHR
        {
            get { return _XLXSBJD_WHR; }
            set { _XLXSBJD_WHR = value; }
        }

        // Typed DateTime like XLXSBJD_BJRQ but with length 100; selected, inserted and updated
        // with the other two maintenance fields.
        private string _XLXSBJD_WHSJ;
        /// <summary>
        /// 维护时间
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 100)]
        public string XLXSBJD_WHSJ
        {
            get { return _XLXSBJD_WHSJ; }
            set { _XLXSBJD_WHSJ = value; }
        }

        #region 工作流属性
        // Like XLXSBJD_WPID, the workflow properties are returned by both selects but written by
        // neither InsertSql nor UpdateSql. The class attribute sets IsWorkFlow.
        private string _XLXSBJD_WFID;
        /// <summary>
        /// 工作流流程
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_WFID", CtrlName = "txtWFID", DbTitle = "工作流号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJD_WFID
        {
            get { return _XLXSBJD_WFID; }
            set { _XLXSBJD_WFID = value; }
        }

        // Up to 30 characters; selected by both read statements only.
        private string _XLXSBJD_WFINST;
        /// <summary>
        /// 工作流实例
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_WFINST", CtrlName = "txtWFINST", DbTitle = "工作流实例号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJD_WFINST
        {
            get { return _XLXSBJD_WFINST; }
            set { _XLXSBJD_WFINST = value; }
        }

        // Up to 250 characters, the widest workflow field; selected by both read statements only,
        // like the others in this region.
        private string _XLXSBJD_WFAWAITER;
        /// <summary>
        /// 工作流待处理人
        /// </summary>
        [ColumnMap(DbField = "XLXSBJD_WFAWAITER", CtrlName = "txtWFAWAITER", DbTitle = "待处理人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSBJD_WFAWAITER
        {
            get { return _XLXSBJD_WFAWAITER; }
            set { _XLXSBJD_WFAWAITER = value; }
        }
        #endregion
        #endregion
    }
}

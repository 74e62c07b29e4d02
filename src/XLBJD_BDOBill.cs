/*
 * Maps a cable sales quote header to table XLXSBJD and builds the paged, filtered query for its
 * detail rows in XLXSBJDMX. The header's properties are bound to columns and page controls through
 * DataMember attributes. Setting the header's BJDID also sets the BJDID of the XLBJD_BDOBillMX
 * instance it owns, so the detail query follows the header's key. The header's static helpers run
 * pre-submit checks: conflicting product prices, a total that differs from its detail rows, and
 * collisions with other quotes. They also run workflow steps after completion: InsBJPS creates the
 * review record and reports through bNeedSend whether DispatchtoZZZZ should then close it, and
 * DispatchXLBJSQ moves the quote request's workflow on. Extended-info members pass through to the
 * shared SalesQuote instance _KZXX.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价单：表头XLXSBJD绑定界面控件，明细XLXSBJDMX按过滤条件分页查询
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJD", IsWf = true, IsWhr = false, IsAttach = true)]
    public class XLBJD_BDOBill : EntityObject
    {
        /// <summary>
        /// Created with the header, so XLXSBJDMX is usable before any assignment; its BJDID is kept
        /// in step by the BJDID setter below.
        /// </summary>
        private XLBJD_BDOBillMX _XLXSBJDMX = new XLBJD_BDOBillMX();
        /// <summary>
        /// Holds the extended-info state behind sFJXXParams, sYBJDID and getXLXSBJKZXX; all three
        /// go through this one instance.
        /// </summary>
        private SalesQuote _KZXX = new SalesQuote();

        /// <summary>报价单明细</summary>
        public XLBJD_BDOBillMX XLXSBJDMX
        {
            get { return _XLXSBJDMX; }
            // An assigned detail object keeps whatever BJDID it already had; the header's key is
            // copied into it only the next time BJDID is set.
            set { _XLXSBJDMX = value; }
        }

        /// <summary>实体表设置（附件、流程）</summary>
        public EntityTypeAttribute EntityTable
        {
            // Exposes the base EntityType settings so a page can read the workflow and attachment
            // flags declared on this class.
            get { return EntityType; }
        }

        /// <summary>允许修改；页面按报价单是否已被引用设置</summary>
        public bool fCanE = true;
        /// <summary>报价分类的校验方式XLXSBJFL_XTCPBJYZ</summary>
        public string fCanSubmit = "";
        /// <summary>是否允许重置铜铝价（Y/N）</summary>
        public string CanResetJG = "";
        /// <summary>选项BJU003：默认计量单位</summary>
        public string sBJU003 = "";

        /// <summary>附加信息参数（字段名、值）</summary>
        public Dictionary<String, String> sFJXXParams
        {
            // There is no setter; the parameters come from the SalesQuote instance and are read
            // here as they stand.
            get { return _KZXX.sFJXXParams; }
        }

        /// <summary>扩展信息缓存对应的报价单ID</summary>
        public string sYBJDID
        {
            get { return _KZXX.sYBJDID; }
            // Writes straight through to _KZXX, the same object that getXLXSBJKZXX uses.
            set { _KZXX.sYBJDID = value; }
        }

        /// <summary>取报价单的扩展信息</summary>
        public DataSet getXLXSBJKZXX(string sBJDID)
        {
            // Pure delegation; the DataSet comes entirely from the SalesQuote instance.
            return _KZXX.getXLXSBJKZXX(sBJDID);
        }

        public override bool CanEdit()
        {
            // Editability depends only on fCanE, which defaults to true until the page lowers it.
            return fCanE;
        }

        [DataMember(DbField = "XLXSBJD_BJDID", DbTitle = "报价单号", IsKey = true, DbType = DbColumnType.VarChar, Len = 20, IsNullable = false, CtlName = "txtBJDID", CtlType = FieldType.String)]
        public string BJDID
        {
            // The value is trimmed on every read, so padded column values come back without
            // trailing blanks.
            get { return GetField("XLXSBJD_BJDID").ToString().Trim(); }
            // Also sets the detail object's BJDID, which SetQuerySql binds to :pBJDID; without
            // this the detail query would look for the previous quote's rows.
            set { SetField("XLXSBJD_BJDID", value); _XLXSBJDMX.BJDID = value; }
        }

        /// <summary>
        /// Every mapped property follows this pattern: column name, title, control name and type in
        /// the attribute, read through GetField and trimmed, written through SetField; numbers and
        /// dates are also exposed as strings.
        /// </summary>
        [DataMember(DbField = "XLXSBJD_BJFLID", DbTitle = "报价分类", DbType = DbColumnType.VarChar, Len = 20, CtlName = "CategoryCombo", CtlType = FieldType.String)]
        public string BJFLID { get { return GetField("XLXSBJD_BJFLID").ToString().Trim(); } set { SetField("XLXSBJD_BJFLID", value); } }

        [DataMember(DbField = "XLXSBJD_BJRQ", DbTitle = "报价日期", DbType = DbColumnType.DateTime, CtlName = "datQuotationDate", CtlType = FieldType.DateTime)]
        public string BJRQ { get { return GetField("XLXSBJD_BJRQ").ToString().Trim(); } set { SetField("XLXSBJD_BJRQ", value); } }

        [DataMember(DbField = "XLXSBJD_JGBID", DbTitle = "价格表", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxJGBID", CtlType = FieldType.String)]
        public string JGBID { get { return GetField("XLXSBJD_JGBID").ToString().Trim(); } set { SetField("XLXSBJD_JGBID", value); } }

        [DataMember(DbField = "XLXSBJD_CLHQJGBID", DbTitle = "材料行情价格表", DbType = DbColumnType.VarChar, Len = 20, CtlName = "txtCLHQJGBID", CtlType = FieldType.String)]
        public string CLHQJGBID { get { return GetField("XLXSBJD_CLHQJGBID").ToString().Trim(); } set { SetField("XLXSBJD_CLHQJGBID", value); } }

        [DataMember(DbField = "XLXSBJD_TJ", DbTitle = "铜价", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtTJ", CtlType = FieldType.Number)]
        public string TJ { get { return GetField("XLXSBJD_TJ").ToString().Trim(); } set { SetField("XLXSBJD_TJ", value); } }

        [DataMember(DbField = "XLXSBJD_LJ", DbTitle = "铝价", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtLJ", CtlType = FieldType.Number)]
        public string LJ { get { return GetField("XLXSBJD_LJ").ToString().Trim(); } set { SetField("XLXSBJD_LJ", value); } }

        [DataMember(DbField = "XLXSBJD_XSQYID", DbTitle = "销售区域", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxXSQYID", CtlType = FieldType.String)]
        public string XSQYID { get { return GetField("XLXSBJD_XSQYID").ToString().Trim(); } set { SetField("XLXSBJD_XSQYID", value); } }

        [DataMember(DbField = "XLXSBJD_SYDWID", DbTitle = "使用单位", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxSYDWID", CtlType = FieldType.String)]
        public string SYDWID { get { return GetField("XLXSBJD_SYDWID").ToString().Trim(); } set { SetField("XLXSBJD_SYDWID", value); } }

        [DataMember(DbField = "XLXSBJD_XSBMID", DbTitle = "销售部门", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxXSBMID", CtlType = FieldType.String)]
        public string XSBMID { get { return GetField("XLXSBJD_XSBMID").ToString().Trim(); } set { SetField("XLXSBJD_XSBMID", value); } }

        [DataMember(DbField = "XLXSBJD_XSJLMC", DbTitle = "销售经理", DbType = DbColumnType.VarChar, Len = 50, CtlName = "cbxXSJLMC", CtlType = FieldType.String)]
        public string XSJLMC { get { return GetField("XLXSBJD_XSJLMC").ToString().Trim(); } set { SetField("XLXSBJD_XSJLMC", value); } }

        [DataMember(DbField = "XLXSBJD_KHID", DbTitle = "客户编号", DbType = DbColumnType.VarChar, Len = 20, CtlName = "txtKHID", CtlType = FieldType.String)]
        public string KHID { get { return GetField("XLXSBJD_KHID").ToString().Trim(); } set { SetField("XLXSBJD_KHID", value); } }

        [DataMember(DbField = "XLXSBJD_KH", DbTitle = "客户", DbType = DbColumnType.VarChar, Len = 200, CtlName = "txtCustomer", CtlType = FieldType.String)]
        public string KH { get { return GetField("XLXSBJD_KH").ToString().Trim(); } set { SetField("XLXSBJD_KH", value); } }

        [DataMember(DbField = "XLXSBJD_XMMC", DbTitle = "项目", DbType = DbColumnType.VarChar, Len = 160, CtlName = "txtXM", CtlType = FieldType.String)]
        public string XMMC { get { return GetField("XLXSBJD_XMMC").ToString().Trim(); } set { SetField("XLXSBJD_XMMC", value); } }

        [DataMember(DbField = "XLXSBJD_TXY", DbTitle = "业务员", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxTXY", CtlType = FieldType.String)]
        public string TXY { get { return GetField("XLXSBJD_TXY").ToString().Trim(); } set { SetField("XLXSBJD_TXY", value); } }

        [DataMember(DbField = "XLXSBJD_KHLXR", DbTitle = "客户联系人", DbType = DbColumnType.VarChar, Len = 50, CtlName = "txtKHLXR", CtlType = FieldType.String)]
        public string KHLXR { get { return GetField("XLXSBJD_KHLXR").ToString().Trim(); } set { SetField("XLXSBJD_KHLXR", value); } }

        [DataMember(DbField = "XLXSBJD_LXDH", DbTitle = "联系电话", DbType = DbColumnType.VarChar, Len = 50, CtlName = "txtLXDH", CtlType = FieldType.String)]
        public string LXDH { get { return GetField("XLXSBJD_LXDH").ToString().Trim(); } set { SetField("XLXSBJD_LXDH", value); } }

        [DataMember(DbField = "XLXSBJD_KHDH", DbTitle = "客户单号", DbType = DbColumnType.VarChar, Len = 50, CtlName = "txtKHDH", CtlType = FieldType.String)]
        public string KHDH { get { return GetField("XLXSBJD_KHDH").ToString().Trim(); } set { SetField("XLXSBJD_KHDH", value); } }

        [DataMember(DbField = "XLXSBJD_XMID", DbTitle = "项目编号", DbType = DbColumnType.VarChar, Len = 20, CtlName = "txtXMID", CtlType = FieldType.String)]
        public string XMID { get { return GetField("XLXSBJD_XMID").ToString().Trim(); } set { SetField("XLXSBJD_XMID", value); } }

        [DataMember(DbField = "XLXSBJD_XZQHID", DbTitle = "行政区划", DbType = DbColumnType.VarChar, Len = 20, CtlName = "txtXZQHID", CtlType = FieldType.String)]
        public string XZQHID { get { return GetField("XLXSBJD_XZQHID").ToString().Trim(); } set { SetField("XLXSBJD_XZQHID", value); } }

        [DataMember(DbField = "XLXSBJD_PJLX", DbTitle = "票据类型", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxPJLX", CtlType = FieldType.String)]
        public string PJLX { get { return GetField("XLXSBJD_PJLX").ToString().Trim(); } set { SetField("XLXSBJD_PJLX", value); } }

        [DataMember(DbField = "XLXSBJD_FKQXNR", DbTitle = "付款期限", DbType = DbColumnType.VarChar, Len = 200, CtlName = "cbxFKQXNR", CtlType = FieldType.String)]
        public string FKQXNR { get { return GetField("XLXSBJD_FKQXNR").ToString().Trim(); } set { SetField("XLXSBJD_FKQXNR", value); } }

        [DataMember(DbField = "XLXSBJD_FKSM", DbTitle = "付款说明", DbType = DbColumnType.VarChar, Len = 500, CtlName = "txtFKSM", CtlType = FieldType.String)]
        public string FKSM { get { return GetField("XLXSBJD_FKSM").ToString().Trim(); } set { SetField("XLXSBJD_FKSM", value); } }

        [DataMember(DbField = "XLXSBJD_CZJSXY", DbTitle = "承兑结算协议", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxCZJSXY", CtlType = FieldType.String)]
        public string CZJSXY { get { return GetField("XLXSBJD_CZJSXY").ToString().Trim(); } set { SetField("XLXSBJD_CZJSXY", value); } }

        [DataMember(DbField = "XLXSBJD_YSJDID", DbTitle = "验收阶段", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxYSJDID", CtlType = FieldType.String)]
        public string YSJDID { get { return GetField("XLXSBJD_YSJDID").ToString().Trim(); } set { SetField("XLXSBJD_YSJDID", value); } }

        [DataMember(DbField = "XLXSBJD_GYSID", DbTitle = "供应商", DbType = DbColumnType.VarChar, Len = 20, CtlName = "cbxGYSID", CtlType = FieldType.String)]
        public string GYSID { get { return GetField("XLXSBJD_GYSID").ToString().Trim(); } set { SetField("XLXSBJD_GYSID", value); } }

        /// <summary>
        /// Transport cost is added to the detail total in JudgeDifBJZJE when the quote category's
        /// BJHYF flag is "Y".
        /// </summary>
        [DataMember(DbField = "XLXSBJD_YSFY", DbTitle = "运输费用", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtYSFY", CtlType = FieldType.Number)]
        public string YSFY { get { return GetField("XLXSBJD_YSFY").ToString().Trim(); } set { SetField("XLXSBJD_YSFY", value); } }

        [DataMember(DbField = "XLXSBJD_LRL", DbTitle = "利润率", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtLRL", CtlType = FieldType.Number)]
        public string LRL { get { return GetField("XLXSBJD_LRL").ToString().Trim(); } set { SetField("XLXSBJD_LRL", value); } }

        /// <summary>
        /// This stored total is what JudgeDifBJZJE compares against the sum of the detail amounts.
        /// </summary>
        [DataMember(DbField = "XLXSBJD_ZJE", DbTitle = "总金额", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtZJE", CtlType = FieldType.Number)]
        public string ZJE { get { return GetField("XLXSBJD_ZJE").ToString().Trim(); } set { SetField("XLXSBJD_ZJE", value); } }

        [DataMember(DbField = "XLXSBJD_ZZL", DbTitle = "总重量", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtZZL", CtlType = FieldType.Number)]
        public string ZZL { get { return GetField("XLXSBJD_ZZL").ToString().Trim(); } set { SetField("XLXSBJD_ZZL", value); } }

        /// <summary>
        /// The header-level value of the same rate that the detail filter sZDXJJCLFilter searches
        /// on each row.
        /// </summary>
        [DataMember(DbField = "XLXSBJD_ZDXJJCL", DbTitle = "最低限价价差率", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtZDXJJCL", CtlType = FieldType.Number)]
        public string ZDXJJCL { get { return GetField("XLXSBJD_ZDXJJCL").ToString().Trim(); } set { SetField("XLXSBJD_ZDXJJCL", value); } }

        [DataMember(DbField = "XLXSBJD_JZBJHS", DbTitle = "基准报价函数", DbType = DbColumnType.VarChar, Len = 200, CtlName = "txtJZBJHS", CtlType = FieldType.String)]
        public string JZBJHS { get { return GetField("XLXSBJD_JZBJHS").ToString().Trim(); } set { SetField("XLXSBJD_JZBJHS", value); } }

        [DataMember(DbField = "XLXSBJD_BJSQDH", DbTitle = "报价申请单号", DbType = DbColumnType.VarChar, Len = 20, CtlName = "txtBJSQDH", CtlType = FieldType.String)]
        public string BJSQDH { get { return GetField("XLXSBJD_BJSQDH").ToString().Trim(); } set { SetField("XLXSBJD_BJSQDH", value); } }

        /// <summary>
        /// Length 200 allows more than one quote number to be stored in this single text column.
        /// </summary>
        [DataMember(DbField = "XLXSBJD_YBJDIDS", DbTitle = "原报价单号", DbType = DbColumnType.VarChar, Len = 200, CtlName = "txtYBJDIDS", CtlType = FieldType.String)]
        public string YBJDIDS { get { return GetField("XLXSBJD_YBJDIDS").ToString().Trim(); } set { SetField("XLXSBJD_YBJDIDS", value); } }

        /// <summary>
        /// A one-character flag column.
        /// </summary>
        [DataMember(DbField = "XLXSBJD_FZBZ", DbTitle = "复制标志", DbType = DbColumnType.VarChar, Len = 1, CtlName = "txtFZBZ", CtlType = FieldType.String)]
        public string FZBZ { get { return GetField("XLXSBJD_FZBZ").ToString().Trim(); } set { SetField("XLXSBJD_FZBZ", value); } }

        [DataMember(DbField = "XLXSBJD_BZ", DbTitle = "备注", DbType = DbColumnType.VarChar, Len = 500, CtlName = "txtBZ", CtlType = FieldType.String)]
        public string BZ { get { return GetField("XLXSBJD_BZ").ToString().Trim(); } set { SetField("XLXSBJD_BZ", value); } }

        [DataMember(DbField = "XLXSBJD_FJS", DbTitle = "附件数", DbType = DbColumnType.Number, DefValue = "0", CtlName = "txtFJS", CtlType = FieldType.Number)]
        public string FJS { get { return GetField("XLXSBJD_FJS").ToString().Trim(); } set { SetField("XLXSBJD_FJS", value); } }

        [DataMember(DbField = "XLXSBJD_SQR", DbTitle = "申请人", DbType = DbColumnType.VarChar, Len = 10, CtlName = "txtSQR", CtlType = FieldType.String)]
        public string SQR { get { return GetField("XLXSBJD_SQR").ToString().Trim(); } set { SetField("XLXSBJD_SQR", value); } }

        [DataMember(DbField = "XLXSBJD_SQRGH", DbTitle = "申请人工号", DbType = DbColumnType.VarChar, Len = 10, CtlName = "txtSQRGH", CtlType = FieldType.String)]
        public string SQRGH { get { return GetField("XLXSBJD_SQRGH").ToString().Trim(); } set { SetField("XLXSBJD_SQRGH", value); } }

        [DataMember(DbField = "XLXSBJD_SQRID", DbTitle = "申请人ID", DbType = DbColumnType.VarChar, Len = 10, CtlName = "txtSQRID", CtlType = FieldType.String)]
        public string SQRID { get { return GetField("XLXSBJD_SQRID").ToString().Trim(); } set { SetField("XLXSBJD_SQRID", value); } }

        [DataMember(DbField = "XLXSBJD_SQRQ", DbTitle = "申请日期", DbType = DbColumnType.DateTime, CtlName = "txtSQRQ", CtlType = FieldType.DateTime)]
        public string SQRQ { get { return GetField("XLXSBJD_SQRQ").ToString().Trim(); } set { SetField("XLXSBJD_SQRQ", value); } }

        [DataMember(DbField = "XLXSBJD_WHR", DbTitle = "维护人", DbType = DbColumnType.VarChar, Len = 50, CtlName = "txtWHR", CtlType = FieldType.String)]
        public string WHR { get { return GetField("XLXSBJD_WHR").ToString().Trim(); } set { SetField("XLXSBJD_WHR", value); } }

        [DataMember(DbField = "XLXSBJD_WHRID", DbTitle = "维护人ID", DbType = DbColumnType.VarChar, Len = 20, CtlName = "txtWHRID", CtlType = FieldType.String)]
        public string WHRID { get { return GetField("XLXSBJD_WHRID").ToString().Trim(); } set { SetField("XLXSBJD_WHRID", value); } }

        [DataMember(DbField = "XLXSBJD_WHSJ", DbTitle = "维护时间", DbType = DbColumnType.DateTime, CtlName = "datWHSJ", CtlType = FieldType.DateTime)]
        public string WHSJ { get { return GetField("XLXSBJD_WHSJ").ToString().Trim(); } set { SetField("XLXSBJD_WHSJ", value); } }

        /// <summary>
        /// 相同报价产品报价不同的明细：报价产品相同而产品报价不同的行，返回其显示序号（逗号分隔）；没有时为空
        /// </summary>
        public static void JudgeDifBJCP(string sBJDID, string sBJU003, ref string sXSSXList, string sXTCPBJYZ)
        {
            // A row is reported when its BJCP is shared with another row of the same quote and the
            // group holds more than one distinct CPBJ. For example, rows with XSSX 1, 2, 3
            // carrying BJCP "A" at prices 10, 10, 12, plus row 4 carrying "B" at 5, give "1,2,3".
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJDMX_XSSX from XLXSBJDMX ");
            // Rows whose BJCP is null or blank are excluded both here and in the grouping
            // subquery, so blank products never count as a shared product.
            SQL.Add(" where XLXSBJDMX_BJDID = :pBJDID and isnull(XLXSBJDMX_BJCP,' ') <> ' ' ");
            SQL.Add("   and XLXSBJDMX_BJCP in (select XLXSBJDMX_BJCP from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID ");
            // count(distinct) ignores NULL values, so a group whose only other value is a NULL
            // CPBJ has a count of 1 and is not reported.
            SQL.Add("        and isnull(XLXSBJDMX_BJCP,' ') <> ' ' group by XLXSBJDMX_BJCP having count(distinct XLXSBJDMX_CPBJ) > 1) ");
            SQL.Add(" order by XLXSBJDMX_XSSX ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(SQL);
            // Whatever the caller passed in through the ref parameter is discarded, so the result
            // is empty when no rows match.
            sXSSXList = "";
            // Numbers are joined with commas in XSSX order, without a leading comma.
            foreach (DataRow row in ds.Tables[0].Rows)
                sXSSXList += (sXSSXList.Equals("") ? "" : ",") + row["XLXSBJDMX_XSSX"].ToString().Trim();
        }

        /// <summary>
        /// 报价单总金额与明细不一致：总金额应为明细报价金额合计（批发报价时加配件金额，报价含运费时加运费），
        /// 相差超过0.01时返回提示，否则为空
        /// </summary>
        public static void JudgeDifBJZJE(string sBJDID, ref string sMsg)
        {
            // Cleared first so the caller gets an empty message when the quote does not exist and
            // the method returns at the row check.
            sMsg = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJD_ZJE,XLXSBJD_PJZJE,XLXSBJD_YSFY,XLXSBJFL_BJHYF,");
            // A correlated sum over this quote's detail amounts; with no detail rows the sum is
            // NULL, whose text is empty and goes through StrToFloat with the fallback 0.
            SQL.Add("       (select sum(XLXSBJDMX_BJJE) from XLXSBJDMX where XLXSBJDMX_BJDID = XLXSBJD_BJDID) as MXZJE,");
            // max() folds the configuration rows for this module id into one value; when there are
            // no such rows it is NULL and never equals "Y".
            SQL.Add("       (select max(XLXSBJPZ_PFBJRBJ) from XLXSBJPZ where XLXSBJPZ_MDID = :pMDID) as PFBJRBJ");
            // A left join keeps the quote row even without a matching category; BJHYF is then null
            // and transport cost is not added.
            SQL.Add("  from XLXSBJD left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID");
            SQL.Add(" where XLXSBJD_BJDID = :pBJDID");
            SQL.ParamByName("pMDID").Value = 100860000;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count == 0) return;
            DataRow dr = ds.Tables[0].Rows[0];
            double dZJE = CMISproConvert.StrToFloat(dr["XLXSBJD_ZJE"].ToString(), 0);
            // The detail sum is rounded to 2 decimals before any additions, matching the precision
            // of the comparison below.
            double dMXZJE = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["MXZJE"].ToString(), 0), 2);
            // When the configuration flag is "Y", the quote's fitting amount PJZJE is part of the
            // expected total.
            if (dr["PFBJRBJ"].ToString().Trim().Equals("Y"))
                dMXZJE += CMISproConvert.StrToFloat(dr["XLXSBJD_PJZJE"].ToString(), 0);
            if (dr["XLXSBJFL_BJHYF"].ToString().Trim().Equals("Y"))
                dMXZJE += CMISproConvert.StrToFloat(dr["XLXSBJD_YSFY"].ToString(), 0);
            // Both sides are rounded to 2 decimals and a gap above 0.01 is reported. Example: ZJE
            // 1050.00, details 990.00, PJZJE 10 with the flag "Y" and YSFY 50 with BJHYF "Y" give
            // 1050.00, so there is no message; with BJHYF "N" the expected total is 1000.00 and
            // the message is set.
            if (Math.Abs(NumberUtils.RoundX(dZJE, 2) - NumberUtils.RoundX(dMXZJE, 2)) > 0.01)
                sMsg = string.Format("报价单总金额【{0}】与明细金额合计【{1}】不一致，请重新计算后再提交！",
                    NumberUtils.RoundX(dZJE, 2), NumberUtils.RoundX(dMXZJE, 2));
        }

        /// <summary>
        /// 自动撞单类型：报价业务配置（模块100860068）勾选的撞单类型中，本单与撞单月份内其他报价单相撞的类型代码，逗号分隔；
        /// 1客户+销售员、2客户名称、3项目名称、5产品、6产品+数量、7仅型号规格、B项目与客户名称、C客户联系人、D客户电话、F客户名称+项目名称
        /// </summary>
        public static string getZDZDLX(string sBJDID)
        {
            // Reads the collision types and the month window from configuration, then runs one
            // count query per configured type and collects the codes whose query finds at least
            // one other quote.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            // Only the first configuration row returned for this module id is used.
            SQL.Add("select XLXSBJPZ_ZDZDLX,XLXSBJPZ_ZDZDYF from XLXSBJPZ where XLXSBJPZ_MDID = :pMDID");
            SQL.ParamByName("pMDID").Value = 100860068;
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count == 0) return "";
            string sZDZDLX = ds.Tables[0].Rows[0]["XLXSBJPZ_ZDZDLX"].ToString().Trim();
            // The month window; 0 or unparsable text means no date limit is applied below.
            int iZDZDYF = CMISproConvert.StrToInt(ds.Tables[0].Rows[0]["XLXSBJPZ_ZDZDYF"].ToString().Trim());
            // No configured types means no checks are run at all.
            if (sZDZDLX.Equals("")) return "";

            // 本单与另一张报价单（撞单月份内）的比较条件，A为本单、B为他单
            Dictionary<string, string> dicTJ = new Dictionary<string, string>();
            // The guard on A's value makes an empty customer id never match other empty ones; B's
            // salesman must also be equal, and a null TXY never compares equal.
            dicTJ.Add("1", "isnull(A.XLXSBJD_KHID,' ') <> ' ' and B.XLXSBJD_KHID = A.XLXSBJD_KHID and B.XLXSBJD_TXY = A.XLXSBJD_TXY");
            dicTJ.Add("2", "isnull(A.XLXSBJD_KH,' ') <> ' ' and B.XLXSBJD_KH = A.XLXSBJD_KH");
            dicTJ.Add("3", "isnull(A.XLXSBJD_XMMC,' ') <> ' ' and B.XLXSBJD_XMMC = A.XLXSBJD_XMMC");
            // Matches when any line of A and any line of B share model and spec; standard and
            // voltage level treat null as blank, so two lines both lacking a standard still match.
            dicTJ.Add("5", "exists(select 1 from XLXSBJDMX MA, XLXSBJDMX MB where MA.XLXSBJDMX_BJDID = A.XLXSBJD_BJDID and MB.XLXSBJDMX_BJDID = B.XLXSBJD_BJDID"
                + " and MB.XLXSBJDMX_XLXHID = MA.XLXSBJDMX_XLXHID and MB.XLXSBJDMX_XLGGID = MA.XLXSBJDMX_XLGGID"
                + " and isnull(MB.XLXSBJDMX_XLBZID,' ') = isnull(MA.XLXSBJDMX_XLBZID,' ') and isnull(MB.XLXSBJDMX_DYDJID,' ') = isnull(MA.XLXSBJDMX_DYDJID,' '))");
            // Same line matching as type 5 with an equal quoted quantity added.
            dicTJ.Add("6", "exists(select 1 from XLXSBJDMX MA, XLXSBJDMX MB where MA.XLXSBJDMX_BJDID = A.XLXSBJD_BJDID and MB.XLXSBJDMX_BJDID = B.XLXSBJD_BJDID"
                + " and MB.XLXSBJDMX_XLXHID = MA.XLXSBJDMX_XLXHID and MB.XLXSBJDMX_XLGGID = MA.XLXSBJDMX_XLGGID"
                + " and isnull(MB.XLXSBJDMX_XLBZID,' ') = isnull(MA.XLXSBJDMX_XLBZID,' ') and isnull(MB.XLXSBJDMX_DYDJID,' ') = isnull(MA.XLXSBJDMX_DYDJID,' ')"
                + " and MB.XLXSBJDMX_BJSL = MA.XLXSBJDMX_BJSL)");
            // Only model and spec are compared; standard and voltage level are ignored, so this is
            // the broadest line match.
            dicTJ.Add("7", "exists(select 1 from XLXSBJDMX MA, XLXSBJDMX MB where MA.XLXSBJDMX_BJDID = A.XLXSBJD_BJDID and MB.XLXSBJDMX_BJDID = B.XLXSBJD_BJDID"
                + " and MB.XLXSBJDMX_XLXHID = MA.XLXSBJDMX_XLXHID and MB.XLXSBJDMX_XLGGID = MA.XLXSBJDMX_XLGGID)");
            // Crosses the two fields: A's project name found as B's customer name, or A's customer
            // name found as B's project name.
            dicTJ.Add("B", "((isnull(A.XLXSBJD_XMMC,' ') <> ' ' and B.XLXSBJD_KH = A.XLXSBJD_XMMC) or (isnull(A.XLXSBJD_KH,' ') <> ' ' and B.XLXSBJD_XMMC = A.XLXSBJD_KH))");
            dicTJ.Add("C", "isnull(A.XLXSBJD_KHLXR,' ') <> ' ' and B.XLXSBJD_KHLXR = A.XLXSBJD_KHLXR");
            dicTJ.Add("D", "isnull(A.XLXSBJD_KHDH,' ') <> ' ' and B.XLXSBJD_KHDH = A.XLXSBJD_KHDH");
            // Both customer and project name must be filled on A and both must be equal on B.
            dicTJ.Add("F", "isnull(A.XLXSBJD_KH,' ') <> ' ' and isnull(A.XLXSBJD_XMMC,' ') <> ' ' and B.XLXSBJD_KH = A.XLXSBJD_KH and B.XLXSBJD_XMMC = A.XLXSBJD_XMMC");

            string sResult = "";
            // Codes follow the configured order and are trimmed; codes with no entry in dicTJ are
            // skipped, and a code listed twice is counted and appended twice.
            foreach (string sLX in sZDZDLX.Split(','))
            {
                string sCode = sLX.Trim();
                if (!dicTJ.ContainsKey(sCode)) continue;
                // The builder from the configuration query is reused, so it is cleared before each
                // count query.
                SQL.Clear();
                SQL.Add("select count(*) from XLXSBJD A, XLXSBJD B");
                // The quote itself is excluded, otherwise every non-empty condition would match
                // its own row.
                SQL.Add(" where A.XLXSBJD_BJDID = :pBJDID and B.XLXSBJD_BJDID <> A.XLXSBJD_BJDID");
                if (iZDZDYF > 0)
                {
                    // Only a lower bound is applied: B's date must be no earlier than N months
                    // before A's date, so quotes dated after A also count. With N = 3, a quote
                    // dated exactly three months before A still qualifies.
                    SQL.Add(" and B.XLXSBJD_BJRQ >= A.XLXSBJD_BJRQ - :pYF * interval '1 month'");
                    SQL.ParamByName("pYF").Value = iZDZDYF;
                }
                // Only condition text taken from dicTJ is appended, since unknown codes were
                // skipped above.
                SQL.Add(" and " + dicTJ[sCode]);
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // Any count above zero adds the code, so the result says which types collided, not
                // how many quotes did.
                if (CMISproConvert.StrToInt(db.OpenDataSet(SQL).Tables[0].Rows[0][0].ToString()) > 0)
                    sResult += (sResult.Equals("") ? "" : ",") + sCode;
            }
            return sResult;
        }

        /// <summary>
        /// 报价完成时生成报价评审记录XLXSBJPS（每张报价单一条，评审号即报价单号）。
        /// 评审还没有指派到结束环节时 bNeedSend 为真，由 DispatchtoZZZZ 指派
        /// </summary>
        public static void InsBJPS(SqlBuilder SQL, TDatabase db, TWorkflow Sender, TWFAction Action, string sBJDID, CMISproSession tSession, string sUMID,
                                   ref string sBJPSID, ref bool bNeedSend)
        {
            // The review id is the trimmed quote id, which keeps the rule of at most one review
            // record per quote.
            sBJPSID = sBJDID.Trim();
            bNeedSend = false;
            SQL.Clear();
            SQL.Add("select XLXSBJPS_WPID from XLXSBJPS where XLXSBJPS_BJPSID = :pBJPSID");
            SQL.ParamByName("pBJPSID").Value = sBJPSID;
            DataSet ds = db.OpenDataSet(SQL);
            // An existing record is never inserted again; it still needs dispatching only if it
            // has not reached the end step, so a finished review is left alone.
            if (ds.Tables[0].Rows.Count > 0)
            {
                bNeedSend = !ds.Tables[0].Rows[0]["XLXSBJPS_WPID"].ToString().Trim().Equals(TWorkflow.EndWPID);
                return;
            }
            SQL.Clear();
            // The new record starts with a blank step id, which is never the end step, so
            // bNeedSend is set to true after the insert.
            SQL.Add("insert into XLXSBJPS(XLXSBJPS_BJPSID,XLXSBJPS_BJDID,XLXSBJPS_UMID,XLXSBJPS_WFID,XLXSBJPS_WFINST,XLXSBJPS_ACTNAME,XLXSBJPS_WPID,XLXSBJPS_WHR,XLXSBJPS_WHRID,XLXSBJPS_WHSJ)");
            SQL.Add(" values(:pBJPSID,:pBJDID,:pUMID,:pWFID,:pWFINST,:pACTNAME,' ',:pWHR,:pWHRID,:pWHSJ)");
            SQL.ParamByName("pBJPSID").Value = sBJPSID;
            SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
            SQL.ParamByName("pUMID").Value = sUMID;
            // The workflow id, instance and action name come from the sender that triggered
            // completion, tying the review to that workflow run.
            SQL.ParamByName("pWFID").Value = Sender.WFID;
            SQL.ParamByName("pWFINST").Value = Sender.WFInst;
            SQL.ParamByName("pACTNAME").Value = Sender.GetWFActionName(Action);
            SQL.ParamByName("pWHR").Value = tSession.UserName;
            SQL.ParamByName("pWHRID").Value = tSession.UserId;
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
            // Runs on the db and SQL objects supplied by the caller rather than on a newly fetched
            // database.
            db.ExecSQL(SQL);
            bNeedSend = true;
        }

        /// <summary>报价评审指派到结束环节ZZZZ，评审人为当前用户</summary>
        public static void DispatchtoZZZZ(string sBJPSID, CMISproSession tSession)
        {
            // Fetches the DBERP database itself instead of receiving the caller's; an id with no
            // review record updates nothing and raises no error.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("update XLXSBJPS set XLXSBJPS_WPID = :pWPID,XLXSBJPS_PSR = :pPSR,XLXSBJPS_PSRID = :pPSRID,XLXSBJPS_PSSJ = :pPSSJ");
            SQL.Add(" where XLXSBJPS_BJPSID = :pBJPSID");
            // Moves the record to the workflow's end step and records the current user and time as
            // the reviewer.
            SQL.ParamByName("pWPID").Value = TWorkflow.EndWPID;
            SQL.ParamByName("pPSR").Value = tSession.UserName;
            SQL.ParamByName("pPSRID").Value = tSession.UserId;
            SQL.ParamByName("pPSSJ").Value = DateTime.Now;
            // Trimmed to match the trimmed id that InsBJPS stored.
            SQL.ParamByName("pBJPSID").Value = sBJPSID.Trim();
            db.ExecSQL(SQL);
        }

        /// <summary>
        /// 报价完成后把报价申请（申请单号即其报价单记录XLXSBJD）的流程指派到环节 sWPID，
        /// 由申请当前的处理人执行；申请已在该环节或流程已结束时不处理
        /// </summary>
        public static void DispatchXLBJSQ(string sSQID, string sWPID, CMISproSession tSession)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            // The quote request is itself a row of XLXSBJD, looked up by the request number, and
            // carries its own workflow id and instance.
            SQL.Add("select XLXSBJD_WFID,XLXSBJD_WFINST from XLXSBJD where XLXSBJD_BJDID = :pBJDID");
            SQL.ParamByName("pBJDID").Value = sSQID.Trim();
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count == 0) return;
            string sWFID = ds.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
            double dWFINST = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString(), 0);
            // A request without a workflow id or instance has nothing to dispatch.
            if (sWFID.Equals("") || dWFINST == 0) return;

            TWorkflow wf = new TWorkflow(tSession, null);
            // Stops when the workflow cannot be loaded for this user, is already finished, or
            // already stands at the target step, so repeated calls do nothing.
            if (!wf.WFInfo(sWFID, dWFINST, tSession.UserId) || wf.IsFinished || wf.WPID.Equals(sWPID)) return;
            // 由申请当前的第一个处理人执行指派
            string[] sAwaiters = wf.Awaiter.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sAwaiters.Length > 0 && !wf.IsAwaiter(tSession.UserId))
                wf.WFInfo(sWFID, dWFINST, sAwaiters[0].Trim());
            string sNextAwaiter = wf.WFGetNextAwaiter(wf.WFID, sWPID);
            // When the target step names no next handler, the request goes to its creator, or to
            // the current user if no creator is recorded.
            if (sNextAwaiter.Equals("")) sNextAwaiter = wf.Creater.Equals("") ? tSession.UserId : wf.Creater;
            // A failed dispatch throws the workflow's message, and the header update below is then
            // never run.
            if (!wf.Dispatch(sWPID, sNextAwaiter, "报价单已完成，报价申请自动指派"))
                throw new Exception(wf.ErrorMessage);

            // Copies the new step, awaiters, handler and action name onto the request row so they
            // match the dispatched workflow.
            SQL.Clear();
            SQL.Add("update XLXSBJD set XLXSBJD_WPID = :pWPID,XLXSBJD_WFAWAITER = :pAWAITER,XLXSBJD_WFHANDLER = :pHANDLER,XLXSBJD_ACTNAME = :pACTNAME");
            SQL.Add(" where XLXSBJD_BJDID = :pBJDID");
            SQL.ParamByName("pWPID").Value = wf.WPID;
            SQL.ParamByName("pAWAITER").Value = wf.Awaiter;
            SQL.ParamByName("pHANDLER").Value = wf.Handler;
            SQL.ParamByName("pACTNAME").Value = wf.GetWFActionName(TWFAction.Dispatch);
            SQL.ParamByName("pBJDID").Value = sSQID.Trim();
            db.ExecSQL(SQL);
        }
    }

    /// <summary>
    /// 报价单明细XLXSBJDMX：按页面的过滤条件（显示序号、型号、规格、标准、电压等级、颜色、报价产品、价格表报价、
    /// 最低限价价差率、产品目录、组合产品目录、备注）查询当前页的明细
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJDMX", IsWf = false, IsWhr = false, IsAttach = false)]
    public class XLBJD_BDOBillMX : EntityObject
    {
        /// <summary>
        /// Set through the header's BJDID setter and bound to :pBJDID in SetQuerySql.
        /// </summary>
        public string BJDID = "";
        /// <summary>当前页（从1开始，同分页控件）和每页行数；行数为0时不分页</summary>
        public int curPageIndex = 0;
        public int curPageSize = 0;
        /// <summary>
        /// Each filter below is skipped when empty; text filters go through AddLike, which chooses
        /// between exact and like matching.
        /// </summary>
        public string sXSSXFilter = "";
        public string sXLXHIDFilter = "";
        public string sXLGGIDFilter = "";
        public string sXLBZIDFilter = "";
        public string sDYDJIDFilter = "";
        public string sXLYSIDFilter = "";
        public string sBJCPFilter = "";
        /// <summary>
        /// Matched as an exact number against the price-list price.
        /// </summary>
        public string sJGBBJFilter = "";
        /// <summary>
        /// May start with a comparison sign such as "&gt;=5"; without a sign it means equality.
        /// </summary>
        public string sZDXJJCLFilter = "";
        /// <summary>
        /// The value "空" selects rows where the catalogue name is not filled; this also holds for
        /// sZHCPMLFilter.
        /// </summary>
        public string sCPMLFilter = "";
        public string sZHCPMLFilter = "";
        public string sBZFilter = "";
        /// <summary>比较的报价单、产品重复的标准、预警因子金额：页面随查询条件一并传入</summary>
        public string sBZBJDIDFilter = "";
        public string sCPCFXLBZ = "";
        public string sXSYZJEFilter = "";
        /// <summary>选项BJU002：价格小数位数</summary>
        public string sBJU002 = "";

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder sql = base.SetQuerySql();
            sql.Add("select * from (");
            // ROW_NUMBER runs inside the filtered subquery, so numbering and paging follow the
            // filtered rows ordered by XSSX and then XH.
            sql.Add(" select ROW_NUMBER()over(order by XLXSBJDMX_XSSX,XLXSBJDMX_XH) as RNum, XLXSBJDMX.*, XLBZ_XLBZMS, XLBZ_XLBZLXMC, XLYSB_XLYSMC ");
            // 各行的报价单因子值（TZYZ_BJ01..BJ20，同 GetQuoteItemsDataSet）
            for (int i = 1; i <= 20; i++)
                sql.Add(string.Format(", XLXSBJDYZZ0_YZZ{0:00} as TZYZ_BJ{0:00} ", i));
            sql.Add(" from XLXSBJDMX ");
            // Left joins keep detail rows that have no factor row, replacement spec, standard or
            // colour entry.
            sql.Add(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            // Supplies XLXSBJXLGGTHB_XLGGIDCH, the spec id that the cross-section range filter
            // looks up.
            sql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
            sql.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
            sql.Add(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID ");
            sql.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
            sql.ParamByName("pBJDID").Value = BJDID;
            if (!sXSSXFilter.Equals(""))
            {
                sql.Add(" and XLXSBJDMX_XSSX = :pXSSX ");
                // Display order is matched as an exact number; unparsable text becomes 0.
                sql.ParamByName("pXSSX").Value = CMISproConvert.StrToFloat(sXSSXFilter, 0);
            }
            AddLike(sql, "XLXSBJDMX_XLXHID", "", "pXLXHID", sXLXHIDFilter);
            // A dash switches to a cross-section range. "2.5-10" gives 2.5 to 10, and "16-" or
            // "16-0" gives 16 with no upper bound. Text beyond a second dash is ignored, and a
            // value without a dash is matched on the spec id.
            if (sXLGGIDFilter.Split('-').Length > 1)
            {
                // 规格按导体截面范围过滤：“2.5-10”即2.5至10，上限为0时不限上限
                double dStart = CMISproConvert.StrToFloat(sXLGGIDFilter.Split('-')[0], 0);
                double dEnd = CMISproConvert.StrToFloat(sXLGGIDFilter.Split('-')[1], 0);
                // Looks up the replacement spec, so a detail spec with no XLXSBJXLGGTHB entry has
                // a null XLGGIDCH and never passes the range filter.
                sql.Add(" and exists(select 1 from XLGGB left join XLDTJMZHB on XLDTJMZHB_DTJMZHID = XLGGB_DTJMZHID ");
                sql.Add("   where XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH and XLDTJMZHB_DTJM1 >= :pStartNum ");
                if (dEnd != 0)
                {
                    sql.Add(" and XLDTJMZHB_DTJM1 <= :pEndNum ");
                    sql.ParamByName("pEndNum").Value = dEnd;
                }
                sql.Add(") ");
                sql.ParamByName("pStartNum").Value = dStart;
            }
            else
                AddLike(sql, "XLXSBJDMX_XLGGID", "", "pXLGGID", sXLGGIDFilter);
            // The standard filter matches either the standard id or its type name.
            AddLike(sql, "XLXSBJDMX_XLBZID", "XLBZ_XLBZLXMC", "pXLBZ", sXLBZIDFilter);
            AddLike(sql, "XLXSBJDMX_DYDJID", "", "pDYDJID", sDYDJIDFilter);
            // The colour filter matches either the colour id or the colour name.
            AddLike(sql, "XLXSBJDMX_XLYSID", "XLYSB_XLYSMC", "pXLYS", sXLYSIDFilter);
            AddLike(sql, "XLXSBJDMX_BJCP", "", "pBJCP", sBJCPFilter);
            if (!sJGBBJFilter.Equals(""))
            {
                sql.Add(" and XLXSBJDMX_JGBBJ = :pJGBBJ ");
                sql.ParamByName("pJGBBJ").Value = CMISproConvert.StrToFloat(sJGBBJFilter);
            }
            if (!sZDXJJCLFilter.Equals(""))
            {
                // 比较符号在前，如“>=5”“<0”；没有符号为等于
                string sOper = sZDXJJCLFilter.StartsWith(">=") ? ">=" : sZDXJJCLFilter.StartsWith("<=") ? "<=" :
                    sZDXJJCLFilter.StartsWith(">") ? ">" : sZDXJJCLFilter.StartsWith("<") ? "<" : "=";
                sql.Add(" and XLXSBJDMX_ZDXJJCL " + sOper + " :pZDXJJCL ");
                sql.ParamByName("pZDXJJCL").Value = CMISproConvert.StrToFloat(sZDXJJCLFilter.Replace(">", "").Replace("<", "").Replace("=", ""), 0);
            }
            // The catalogue filters accept "空" for unfilled rows; otherwise they match like the
            // other text filters.
            AddEmptyOrLike(sql, "XLXSBJDMX_CPMLMC", "pCPMLMC", sCPMLFilter);
            AddEmptyOrLike(sql, "XLXSBJDMX_ZHCPMLMC", "pZHCPMLMC", sZHCPMLFilter);
            AddLike(sql, "XLXSBJDMX_BZ", "", "pBZ", sBZFilter);
            // Closes the filtered subquery, whose rows already carry RNum.
            sql.Add(") MX ");
            if (curPageSize > 0)
            {
                sql.Add(" where RNum between :pStartRow and :pEndRow ");
                // Pages start at 1: page 3 with size 50 gives rows 101 to 150. A page index of 0
                // with a positive size gives -49 to 0, which matches no row.
                sql.ParamByName("pStartRow").Value = curPageSize * (curPageIndex - 1) + 1;
                sql.ParamByName("pEndRow").Value = curPageSize * curPageIndex;
            }
            // Ordering by RNum keeps the XSSX and XH order in the page.
            sql.Add(" order by RNum ");
            return sql;
        }

        /// <summary>首或尾为%时按like，否则按等于；有名称列时编号或名称符合即可</summary>
        private static void AddLike(SqlBuilder sql, string sField, string sNameField, string sParam, string sValue)
        {
            if (sValue.Equals("")) return;
            // Like is used only when % is the first or last character; "YJV%" is a like match,
            // while "Y%V" is compared for equality.
            string sOper = (sValue.StartsWith("%") || sValue.EndsWith("%")) ? " like " : " = ";
            if (sNameField.Equals(""))
                sql.Add(" and " + sField + sOper + ":" + sParam + " ");
            else
                sql.Add(" and (" + sField + sOper + ":" + sParam + " or " + sNameField + sOper + ":" + sParam + ") ");
            sql.ParamByName(sParam).Value = sValue;
        }

        /// <summary>“空”查未填的行，其余同AddLike</summary>
        private static void AddEmptyOrLike(SqlBuilder sql, string sField, string sParam, string sValue)
        {
            // Only the exact text "空" selects blank or null values; an empty filter reaches
            // AddLike and is skipped.
            if (sValue.Equals("空"))
                sql.Add(" and isnull(" + sField + ",' ') = ' ' ");
            else
                AddLike(sql, sField, "", sParam, sValue);
        }
    }
}

/*
 * Holds one quote-approval record as flat string properties plus extension slots, which start as
 * empty strings, zero or true. The workflow constructor loads one header row from XLXSBJD by
 * workflow ID and instance, left-joining lookup tables for display names and a detail count, and
 * copies selected columns into the backing fields. It then stores the workflow ID and instance on
 * inherited members. The parameterless constructor leaves this class's values at their defaults
 * for callers that fill properties themselves. XSYBJSPInfo builds on this type by copying a model
 * into a new instance.
 */
using System;
using System.Data;
using System.Linq;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销量销售报价单审批Model
    /// </summary>
    public class XSYBJSPModel : ModelBase
    {
        #region 声明全局变量
        
        /// <summary>
        /// Every string field starts as string.Empty, so a value never loaded reads as an empty
        /// string rather than null; the setters store whatever they get, including null, with no
        /// checks.
        /// </summary>
        private string _XLXSBJD_BJDID = string.Empty;
        private string _XLXSBJD_BJFLID = string.Empty;
        /// <summary>
        /// _BJFL, _XSDWMC, _BJGSBMMC and the _XSY-prefixed fields hold display values that the
        /// workflow constructor takes from joined lookup tables rather than from XLXSBJD itself.
        /// </summary>
        private string _BJFL = string.Empty;
        private string _XLXSBJD_JGBID = string.Empty;
        private string _XLXSBJD_CLHQJGBID = string.Empty;
        private string _XLXSBJD_BJRQ = string.Empty;
        private string _XLXSBJD_SYDWID = string.Empty;
        private string _XSDWMC = string.Empty;
        private string _XLXSBJD_XSBMID = string.Empty;
        private string _BJGSBMMC = string.Empty;
        private string _XLXSBJD_KH = string.Empty;
        private string _XLXSBJD_XMMC = string.Empty;
        private string _XLXSBJD_XXDZ = string.Empty;
        private string _XLXSBJD_SQR = string.Empty;
        private string _XLXSBJD_FKSM = string.Empty;
        private string _XLXSBJD_BZ = string.Empty;
        private string _XLXSBJD_CZJSXY = string.Empty;
        private string _XLXSBJD_TXY = string.Empty;
        /// <summary>
        /// Amounts and rates from here on are kept as strings, not numbers, so any arithmetic on
        /// them needs parsing first, and an unset amount is an empty string rather than 0.
        /// </summary>
        private string _XLXSBJD_BJZJE = string.Empty;
        private string _XLXSBJD_ZDXJZJE = string.Empty;
        private string _XLXSBJD_ZDXJJCL = string.Empty;
        private string _XLXSBJD_CPJJJE = string.Empty;
        private string _XLXSBJD_BJJCL = string.Empty;
        private string _XLXSBJD_FKQXNR = string.Empty;
        private string _QYBJDJC = string.Empty;
        private string _BJBM = string.Empty;
        private string _XSZJE = string.Empty;
        private string _XSZDXJ = string.Empty;
        private string _XSZDXJJCL = string.Empty;
        private string _JGBBJBM = string.Empty;
        private string _XSJGBBJ = string.Empty;
        private string _XSBJJCL = string.Empty;
        private string _XSDCPDF = string.Empty;
        private string _XSYZJM = string.Empty;
        private string _XSYGSBM = string.Empty;
        private string _XSYLXFS = string.Empty;
        private string _BJMXSL = string.Empty;
        private string _KHLY = string.Empty;
        private string _XMLY = string.Empty;
        private string _QYXZQY = string.Empty;
        private string _XZQYBH = string.Empty;
        private string _XLXSBJD_XZQHID = string.Empty;
        private string _SFID = string.Empty;
        private string _SFMC = string.Empty;
        private string _CSID = string.Empty;
        private string _CSMC = string.Empty;
        private string _XLXSBJYLZD_SQSJ = string.Empty;
        private string _XLXSBJYLZD_WCSJ = string.Empty;
        private string _YLDZ = string.Empty;
        private string _YLZDLC = string.Empty;
        private string _QYXSHT = string.Empty;
        private string _FJSCLX = string.Empty;
        private string _XLXSBJD_JZBJHS = string.Empty;
        private string _XSTLJ = string.Empty;
        private string _TJ = string.Empty;
        private string _LJ = string.Empty;
        private string _TZL = string.Empty;
        private string _LZL = string.Empty;
        private string _MRDYYS = string.Empty;
        private string _XLXSBJD_LBXSFJXX = string.Empty;
        
        #endregion

        //属性
        public string XLXSBJD_BJDID
        {
            get { return _XLXSBJD_BJDID; }
            set { _XLXSBJD_BJDID = value; }
        }
        public string XLXSBJD_BJFLID
        {
            get { return _XLXSBJD_BJFLID; }
            set { _XLXSBJD_BJFLID = value; }
        }
        public string BJFL
        {
            get { return _BJFL; }
            set { _BJFL = value; }
        }
        public string XLXSBJD_JGBID
        {
            get { return _XLXSBJD_JGBID; }
            set { _XLXSBJD_JGBID = value; }
        }
        public string XLXSBJD_CLHQJGBID
        {
            get { return _XLXSBJD_CLHQJGBID; }
            set { _XLXSBJD_CLHQJGBID = value; }
        }
        public string XLXSBJD_BJRQ
        {
            get { return _XLXSBJD_BJRQ; }
            set { _XLXSBJD_BJRQ = value; }
        }
        public string XLXSBJD_SYDWID
        {
            get { return _XLXSBJD_SYDWID; }
            set { _XLXSBJD_SYDWID = value; }
        }
        public string XSDWMC
        {
            get { return _XSDWMC; }
            set { _XSDWMC = value; }
        }

        public string XLXSBJD_XSBMID
        {
            get { return _XLXSBJD_XSBMID; }
            set { _XLXSBJD_XSBMID = value; }
        }
        public string BJGSBMMC
        {
            get { return _BJGSBMMC; }
            set { _BJGSBMMC = value; }
        }
        public string XLXSBJD_KH
        {
            get { return _XLXSBJD_KH; }
            set { _XLXSBJD_KH = value; }
        }
        public string XLXSBJD_XMMC
        {
            get { return _XLXSBJD_XMMC; }
            set { _XLXSBJD_XMMC = value; }
        }
        public string XLXSBJD_XXDZ
        {
            get { return _XLXSBJD_XXDZ; }
            set { _XLXSBJD_XXDZ = value; }
        }
        public string XLXSBJD_SQR
        {
            get { return _XLXSBJD_SQR; }
            set { _XLXSBJD_SQR = value; }
        }
        public string XLXSBJD_FKSM
        {
            get { return _XLXSBJD_FKSM; }
            set { _XLXSBJD_FKSM = value; }
        }
        public string XLXSBJD_BZ
        {
            get { return _XLXSBJD_BZ; }
            set { _XLXSBJD_BZ = value; }
        }
        public string XLXSBJD_CZJSXY
        {
            get { return _XLXSBJD_CZJSXY; }
            set { _XLXSBJD_CZJSXY = value; }
        }
        public string XLXSBJD_TXY
        {
            get { return _XLXSBJD_TXY; }
            set { _XLXSBJD_TXY = value; }
        }
        /// <summary>
        /// BidTotalAmount reads and writes _XLXSBJD_BJZJE; from here on many properties have names
        /// unlike their backing fields, so trace a property through its getter, not by the field
        /// name.
        /// </summary>
        public string BidTotalAmount
        {
            get { return _XLXSBJD_BJZJE; }
            set { _XLXSBJD_BJZJE = value; }
        }
        public string MinPriceTotal
        {
            get { return _XLXSBJD_ZDXJZJE; }
            set { _XLXSBJD_ZDXJZJE = value; }
        }
        public string MinPriceNote
        {
            get { return _XLXSBJD_ZDXJJCL; }
            set { _XLXSBJD_ZDXJJCL = value; }
        }
        public string ProductPriceAmount
        {
            get { return _XLXSBJD_CPJJJE; }
            set { _XLXSBJD_CPJJJE = value; }
        }
        public string BidNote
        {
            get { return _XLXSBJD_BJJCL; }
            set { _XLXSBJD_BJJCL = value; }
        }
        public string PaymentTerms
        {
            get { return _XLXSBJD_FKQXNR; }
            set { _XLXSBJD_FKQXNR = value; }
        }
        public string BidShortName
        {
            get { return _QYBJDJC; }
            set { _QYBJDJC = value; }
        }
        public string BidCode
        {
            get { return _BJBM; }
            set { _BJBM = value; }
        }
        public string SalesTotalAmount
        {
            get { return _XSZJE; }
            set { _XSZJE = value; }
        }
        public string SalesMinPrice
        {
            get { return _XSZDXJ; }
            set { _XSZDXJ = value; }
        }
        public string SalesMinPriceNote
        {
            get { return _XSZDXJJCL; }
            set { _XSZDXJJCL = value; }
        }
        public string PriceListCode
        {
            get { return _JGBBJBM; }
            set { _JGBBJBM = value; }
        }
        public string SalesPriceFlag
        {
            get { return _XSJGBBJ; }
            set { _XSJGBBJ = value; }
        }
        public string SalesBidNote
        {
            get { return _XSBJJCL; }
            set { _XSBJJCL = value; }
        }
        public string SalesProductFile
        {
            get { return _XSDCPDF; }
            set { _XSDCPDF = value; }
        }
        public string XSYZJM
        {
            get { return _XSYZJM; }
            set { _XSYZJM = value; }
        }
        public string XSYGSBM
        {
            get { return _XSYGSBM; }
            set { _XSYGSBM = value; }
        }
        public string XSYLXFS
        {
            get { return _XSYLXFS; }
            set { _XSYLXFS = value; }
        }
        public string BJMXSL
        {
            get { return _BJMXSL; }
            set { _BJMXSL = value; }
        }
        public string CustomerSource
        {
            get { return _KHLY; }
            set { _KHLY = value; }
        }

        public string XMLY
        {
            get { return _XMLY; }
            set { _XMLY = value; }
        }

        public string EnterpriseRegion
        {
            get { return _QYXZQY; }
            set { _QYXZQY = value; }
        }

        public string RegionCode
        {
            get { return _XZQYBH; }
            set { _XZQYBH = value; }
        }

        public string AdminDistrictId
        {
            get { return _XLXSBJD_XZQHID; }
            set { _XLXSBJD_XZQHID = value; }
        }

        public string SFID
        {
            get { return _SFID; }
            set { _SFID = value; }
        }

        public string ProvinceName
        {
            get { return _SFMC; }
            set { _SFMC = value; }
        }

        public string CSID
        {
            get { return _CSID; }
            set { _CSID = value; }
        }

        public string CityName
        {
            get { return _CSMC; }
            set { _CSMC = value; }
        }

        public string ApplyTime
        {
            get { return _XLXSBJYLZD_SQSJ; }
            set { _XLXSBJYLZD_SQSJ = value; }
        }

        public string CompleteTime
        {
            get { return _XLXSBJYLZD_WCSJ; }
            set { _XLXSBJYLZD_WCSJ = value; }
        }

        public string ReserveAddress
        {
            get { return _YLDZ; }
            set { _YLDZ = value; }
        }

        public string ReserveProcess
        {
            get { return _YLZDLC; }
            set { _YLZDLC = value; }
        }

        public string EnterpriseContract
        {
            get { return _QYXSHT; }
            set { _QYXSHT = value; }
        }

        public string AttachmentUploadType
        {
            get { return _FJSCLX; }
            set { _FJSCLX = value; }
        }

        /// <summary>
        /// BuildingQuoteCount is also a string, so an unset count is empty text rather than 0.
        /// </summary>
        public string BuildingQuoteCount
        {
            get { return _XLXSBJD_JZBJHS; }
            set { _XLXSBJD_JZBJHS = value; }
        }
        public string SalesRoute
        {
            get { return _XSTLJ; }
            set { _XSTLJ = value; }
        }
        public string Statistics
        {
            get { return _TJ; }
            set { _TJ = value; }
        }
        public string Accumulated
        {
            get { return _LJ; }
            set { _LJ = value; }
        }
        public string TonnageRate
        {
            get { return _TZL; }
            set { _TZL = value; }
        }
        public string LoadRate
        {
            get { return _LZL; }
            set { _LZL = value; }
        }
        public string DefaultQuoteTemplate
        {
            get { return _MRDYYS; }
            set { _MRDYYS = value; }
        }
        public string ListAttachmentInfo
        {
            get { return _XLXSBJD_LBXSFJXX; }
            set { _XLXSBJD_LBXSFJXX = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public XSYBJSPModel()
            : base()
        {
        }
        /// <summary>
        /// 根据工作流实例ID,检索Model信息
        /// </summary>
        /// <param name="sWFID">工作流程ID</param>
        /// <param name="dWFINST">工作流程实例ID</param>
        public XSYBJSPModel(string sWFID, double dWFINST)
            : base()
        {
            // The database handle is looked up by the fixed key given to GetDatabase; the same
            // handle builds the SQL below and runs it.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder SQL = new SqlBuilder(DB);
            // Clear empties the builder before the Add calls append the statement piece by piece.
            SQL.Clear();
            // Every piece after this one starts with a space, which keeps words apart if the
            // builder joins pieces directly; keep that when adding columns or joins.
            SQL.Add("select XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,XLXSBJD_XSBMID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_XXDZ,XLXSBJD_SQR,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY, ");
            // The nested select counts rows in XLXSBJDMX whose XLXSBJDMX_BJDID equals this
            // header's XLXSBJD_BJDID, so a header with three detail lines gets BJMXSL = 3. Aliases
            // such as BJFL and XSDWMC must match the keys read from the row further down.
            SQL.Add("       XLXSBJFL_BJFLMC as BJFL,GS_GSMC as XSDWMC, B.BM_MC as BJGSBMMC,XSY_ZJM as XSYZJM, A.BM_MC as XSYGSBM,XSY_SJ as XSYLXFS,(select count(XLXSBJDMX_BJDID) as SL from  XLXSBJDMX where 1 = 1 and XLXSBJDMX_BJDID =XLXSBJD_BJDID) as BJMXSL,  ");
            // convert(float, ...) returns XLXSBJD_FJS as a floating value under the alias FJS.
            SQL.Add("       XLXSBJD_WHRID as WHRID, XLXSBJD_WHR as WHR, XLXSBJD_WHSJ as WHSJ, XLXSBJD_DOCGRPID as DOCGRPID, convert(float,XLXSBJD_FJS) as FJS, ");
            // XLXSBJD_WPID has no alias, so the row is read by that full column name below.
            SQL.Add("       XLXSBJD_WFID as WFID, XLXSBJD_WPID, XLXSBJD_WFINST as WFINST, XLXSBJD_WFAWAITER as WFAWAITER, XLXSBJD_WFHANDLER as WFHANDLER, XLXSBJD_ACTNAME as ACTNAME ");
            SQL.Add("  from XLXSBJD ");
            // Left joins keep the header row even when a lookup has no match; the missing names
            // come back as DBNull, which ToString turns into an empty string.
            SQL.Add("  left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID");
            // XSY is matched on XSY_TXY against the header's XLXSBJD_TXY; if several XSY rows
            // share that value the query returns several rows, and only the first is read below.
            SQL.Add("  left join XSY on XSY_TXY = XLXSBJD_TXY");
            // BM is joined twice: alias A follows the XSY row's XSY_BMID and feeds XSYGSBM, alias
            // B follows the header's XLXSBJD_XSBMID and feeds BJGSBMMC, so the two department
            // names can differ.
            SQL.Add("  left join BM A on A.BM_BMID = XSY_BMID");
            SQL.Add("  left join BM B on B.BM_BMID = XLXSBJD_XSBMID");
            SQL.Add("  left join GS on GS_SYDWID = XLXSBJD_SYDWID");
            // Both values are bound as named parameters through ParamByName rather than pasted
            // into the text; the names given there must match the :pWFID and :pWFINST markers.
            SQL.Add(" where XLXSBJD_WFID = :pWFID and XLXSBJD_WFINST = :pWFINST");
            SQL.ParamByName("pWFID").Value = sWFID;
            SQL.ParamByName("pWFINST").Value = dWFINST;
            // Only the first table of the returned set is read.
            System.Data.DataSet DS = DB.OpenDataSet(SQL);
            // With no matching row the loading is skipped and every field keeps its empty default,
            // yet WFID and WFINST are still set after the block, so the object carries the
            // workflow instance even when no record was found.
            if (DS.Tables[0].Rows.Count > 0)
            {
                // ToString().Trim() turns DBNull into an empty string and strips surrounding
                // spaces, so a stored "ABC  " becomes "ABC".
                _XLXSBJD_BJDID = DS.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim();
                _XLXSBJD_BJFLID = DS.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                _XLXSBJD_JGBID = DS.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                _XLXSBJD_CLHQJGBID = DS.Tables[0].Rows[0]["XLXSBJD_CLHQJGBID"].ToString().Trim();
                _XLXSBJD_BJRQ = DS.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                _XLXSBJD_SYDWID = DS.Tables[0].Rows[0]["XLXSBJD_SYDWID"].ToString().Trim();
                _XLXSBJD_XSBMID = DS.Tables[0].Rows[0]["XLXSBJD_XSBMID"].ToString().Trim();
                _XLXSBJD_KH = DS.Tables[0].Rows[0]["XLXSBJD_KH"].ToString().Trim();
                _XLXSBJD_XMMC = DS.Tables[0].Rows[0]["XLXSBJD_XMMC"].ToString().Trim();
                _XLXSBJD_XXDZ = DS.Tables[0].Rows[0]["XLXSBJD_XXDZ"].ToString().Trim();
                _XLXSBJD_SQR = DS.Tables[0].Rows[0]["XLXSBJD_SQR"].ToString().Trim();
                _XLXSBJD_FKSM = DS.Tables[0].Rows[0]["XLXSBJD_FKSM"].ToString().Trim();
                _XLXSBJD_BZ = DS.Tables[0].Rows[0]["XLXSBJD_BZ"].ToString().Trim();
                _XLXSBJD_CZJSXY = DS.Tables[0].Rows[0]["XLXSBJD_CZJSXY"].ToString().Trim();
                _XLXSBJD_TXY = DS.Tables[0].Rows[0]["XLXSBJD_TXY"].ToString().Trim();
                // Each assignment reads its own key from the same row, so their order doesn't
                // matter; a key absent from the select list makes the DataRow indexer throw
                // ArgumentException.
                _BJFL = DS.Tables[0].Rows[0]["BJFL"].ToString().Trim();
                _XSDWMC = DS.Tables[0].Rows[0]["XSDWMC"].ToString().Trim();
                _BJGSBMMC = DS.Tables[0].Rows[0]["BJGSBMMC"].ToString().Trim();
                _XSYZJM = DS.Tables[0].Rows[0]["XSYZJM"].ToString().Trim();
                _XSYGSBM = DS.Tables[0].Rows[0]["XSYGSBM"].ToString().Trim();
                _XSYLXFS = DS.Tables[0].Rows[0]["XSYLXFS"].ToString().Trim();
                // WPID is an inherited member, not a field of this class, and is set only when a
                // row exists.
                WPID = DS.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
            }
            // Taken from the arguments, not the row, and outside the if, so these hold the
            // caller's values whatever the query returned.
            WFID = sWFID;
            WFINST = dWFINST;
        }




        #region 236(0)-1(5)报价单相关字段

        /// <summary>
        /// Text and date slots start as empty strings and number slots as 0; the workflow
        /// constructor sets none of them, so they keep these defaults until a caller assigns them.
        /// </summary>
        private string _ExistFJXX = string.Empty;
        private string _KZZF01 = string.Empty;
        private string _KZZF02 = string.Empty;
        private string _KZZF03 = string.Empty;
        private string _KZZF04 = string.Empty;
        private string _KZZF05 = string.Empty;
        private string _KZZF06 = string.Empty;
        private string _KZZF07 = string.Empty;
        private string _KZZF08 = string.Empty;
        private string _KZZF09 = string.Empty;
        private string _KZZF10 = string.Empty;
        private double _KZSZ01 = 0;
        private double _KZSZ02 = 0;
        private double _KZSZ03 = 0;
        private double _KZSZ04 = 0;
        private double _KZSZ05 = 0;
        private string _KZRQ01 = string.Empty;
        private string _KZRQ02 = string.Empty;
        private string _KZRQ03 = string.Empty;
        private string _KZRQ04 = string.Empty;
        private string _KZRQ05 = string.Empty;
        private string _KZWB01 = string.Empty;
        private string _KZWB02 = string.Empty;
        private string _KZWB03 = string.Empty;
        private string _KZWB04 = string.Empty;
        private string _KZWB05 = string.Empty;
        /// <summary>
        /// Both flags default to true, so a new model reports dispatch and delivery as allowed
        /// until a caller sets them false.
        /// </summary>
        private bool _CanDispatch = true;
        private bool _CanDeliver = true;

        #endregion

        #region 236(0)-1(5)报价单相关属性

        public bool CanDispatch
        {
            get { return _CanDispatch; }
            set { _CanDispatch = value; }
        }
        public bool CanDeliver
        {
            get { return _CanDeliver; }
            set { _CanDeliver = value; }
        }
        /// <summary>
        /// ExistFJXX is held as a string, not a bool, so callers must compare its text.
        /// </summary>
        public string ExistFJXX
        {
            get { return _ExistFJXX; }
            set { _ExistFJXX = value; }
        }

        /// <summary>
        /// ExtendString01 to ExtendString10 map one to one onto _KZZF01 to _KZZF10, keeping the
        /// same number.
        /// </summary>
        public string ExtendString01
        {
            get { return _KZZF01; }
            set { _KZZF01 = value; }
        }

        public string ExtendString02
        {
            get { return _KZZF02; }
            set { _KZZF02 = value; }
        }

        public string ExtendString03
        {
            get { return _KZZF03; }
            set { _KZZF03 = value; }
        }

        public string ExtendString04
        {
            get { return _KZZF04; }
            set { _KZZF04 = value; }
        }

        public string ExtendString05
        {
            get { return _KZZF05; }
            set { _KZZF05 = value; }
        }

        public string ExtendString06
        {
            get { return _KZZF06; }
            set { _KZZF06 = value; }
        }

        public string ExtendString07
        {
            get { return _KZZF07; }
            set { _KZZF07 = value; }
        }

        public string ExtendString08
        {
            get { return _KZZF08; }
            set { _KZZF08 = value; }
        }

        public string ExtendString09
        {
            get { return _KZZF09; }
            set { _KZZF09 = value; }
        }

        public string ExtendString10
        {
            get { return _KZZF10; }
            set { _KZZF10 = value; }
        }

        /// <summary>
        /// ExtendNumber01 to ExtendNumber05 are doubles backed by _KZSZ01 to _KZSZ05; a slot never
        /// set reads 0, which can't be told apart from a stored zero.
        /// </summary>
        public double ExtendNumber01
        {
            get { return _KZSZ01; }
            set { _KZSZ01 = value; }
        }

        public double ExtendNumber02
        {
            get { return _KZSZ02; }
            set { _KZSZ02 = value; }
        }

        public double ExtendNumber03
        {
            get { return _KZSZ03; }
            set { _KZSZ03 = value; }
        }

        public double ExtendNumber04
        {
            get { return _KZSZ04; }
            set { _KZSZ04 = value; }
        }

        public double ExtendNumber05
        {
            get { return _KZSZ05; }
            set { _KZSZ05 = value; }
        }

        /// <summary>
        /// The date slots are plain strings with no parsing or format check, so any text is
        /// accepted and an unset date reads as an empty string.
        /// </summary>
        public string ExtendDate01
        {
            get { return _KZRQ01; }
            set { _KZRQ01 = value; }
        }

        public string ExtendDate02
        {
            get { return _KZRQ02; }
            set { _KZRQ02 = value; }
        }

        public string ExtendDate03
        {
            get { return _KZRQ03; }
            set { _KZRQ03 = value; }
        }

        public string ExtendDate04
        {
            get { return _KZRQ04; }
            set { _KZRQ04 = value; }
        }

        public string ExtendDate05
        {
            get { return _KZRQ05; }
            set { _KZRQ05 = value; }
        }

        /// <summary>
        /// ExtendText01 to ExtendText05 map one to one onto _KZWB01 to _KZWB05.
        /// </summary>
        public string ExtendText01
        {
            get { return _KZWB01; }
            set { _KZWB01 = value; }
        }

        public string ExtendText02
        {
            get { return _KZWB02; }
            set { _KZWB02 = value; }
        }

        public string ExtendText03
        {
            get { return _KZWB03; }
            set { _KZWB03 = value; }
        }

        public string ExtendText04
        {
            get { return _KZWB04; }
            set { _KZWB04 = value; }
        }

        public string ExtendText05
        {
            get { return _KZWB05; }
            set { _KZWB05 = value; }
        }


        #endregion
    }

}

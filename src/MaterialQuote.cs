/*
 * Maps a price row of table XLXSWLHQ in DBERP to an EntityManager subclass and adds three static
 * helpers. The TableMapAttribute carries SQL for listing, loading, inserting, updating and
 * deleting. Every one of these statements is limited to rows whose XLXSWLHQ_JGBID is a single
 * space. Each column is a string field with a property whose ColumnMapAttribute names the column,
 * a control and a type, and the :name parameters in the SQL match these property names. The OLD_
 * properties hold the key values as they were loaded, so the delete and the load can still find
 * the stored row after the user edits the material id or the start date. The helpers check whether
 * a unit id is in use, check module access, and work out a purchase price from the last year of
 * settlements. MaterialQuoteHistory maps the same table with blank SQL.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Entity;
using BraraRia.N_MISPRO.Report;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Security;
using BraraRia.N_MISPRO.Utility;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// MaterialQuote
    /// </summary>
    [TableMapAttribute(
        DB="DBERP",
        DbTableName = "XLXSWLHQ",
        Umid = 100860032,
        IsWorkFlow = false,
        IsAttach = false,
        UseWhr=true,
        QuerySelSql = "select XLXSWLHQ_WLID, WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW,XLXSBJCL_BJCLMC, " +
                      "isnull(XLXSWLHQ_WSJG,0.0) as XLXSWLHQ_WSJG,isnull(XLXSWLHQ_HSJG,0.0) as XLXSWLHQ_HSJG, XLXSWLHQ_YXQS, isnull(XLXSWLHQ_HSJGF,0.0) as XLXSWLHQ_HSJGF , isnull(XLXSWLHQ_WSJGF,0.0) as XLXSWLHQ_WSJGF, " +
                      "isnull(XLXSWLHQ_HSCGJG,0.0) as XLXSWLHQ_HSCGJG, isnull(XLXSWLHQ_WSCGJG,0.0) as XLXSWLHQ_WSCGJG," +
                      "XLXSWLHQ_YXQZ,isnull(XLXSWLHQ_BZ, ' ') as XLXSWLHQ_BZ,isnull(XLXSWLHQ_WHRID, ' ') as XLXSWLHQ_WHRID,  isnull(XLXSWLHQ_WHR, ' ') as  XLXSWLHQ_WHR, XLXSWLHQ_WHSJ " +
                      "from XLXSWLHQ " +
                      "left join XLXSBJCLWL on XLXSBJCLWL_WLID = XLXSWLHQ_WLID\r\n" +
                      "left join WL on WL_WLID=XLXSBJCLWL_WLID\r\n" +
                      "left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID\r\n" +
                      "where 1=1 and XLXSWLHQ_JGBID =' ' ",
        DeleteSql = " delete from XLXSWLHQ where XLXSWLHQ_WLID =:OLD_XLXSWLHQ_WLID and  XLXSWLHQ_YXQS =:OLD_XLXSWLHQ_YXQS and XLXSWLHQ_JGBID =' ' ",
        EntitySelSql = " select XLXSWLHQ_JGBID, XLXSBJCLWL_WLID as XLXSWLHQ_WLID, XLXSWLHQ_WLID as OLD_XLXSWLHQ_WLID, WL_MC,WL_GG,WL_TZ,WL_CL,XLXSBJCLWL_BJCLID, XLXSBJCL_BJCLMC,  isnull(XLXSWLHQ_WSJG,0.0) as XLXSWLHQ_WSJG,isnull(XLXSWLHQ_HSJG,0.0) as XLXSWLHQ_HSJG, XLXSWLHQ_YXQS,XLXSWLHQ_YXQS as OLD_XLXSWLHQ_YXQS, \r\n" +
                       "isnull(XLXSWLHQ_HSJGF,0.0) as XLXSWLHQ_HSJGF , isnull(XLXSWLHQ_WSJGF,0.0) as XLXSWLHQ_WSJGF," +
                       "isnull(XLXSWLHQ_HSCGJG,0.0) as XLXSWLHQ_HSCGJG, isnull(XLXSWLHQ_WSCGJG,0.0) as XLXSWLHQ_WSCGJG,\r\n" +
                       "isnull(XLXSWLHQ_WSJG1,0.0) as XLXSWLHQ_WSJG1,isnull(XLXSWLHQ_HSJG1,0.0) as XLXSWLHQ_HSJG1, \r\n" +
                       "XLXSWLHQ_JGYBJCLID1,isnull(XLXSWLHQ_JGBL1,0.0) as XLXSWLHQ_JGBL1, \r\n" +
                       "XLXSWLHQ_YXQZ, isnull(XLXSWLHQ_BZ, ' ') as XLXSWLHQ_BZ, isnull(XLXSWLHQ_WHRID, ' ') as XLXSWLHQ_WHRID, isnull(XLXSWLHQ_WHR, ' ') as XLXSWLHQ_WHR, XLXSWLHQ_WHSJ, isnull(XLXSBJCL_TYBZ,'N') as XLXSBJCL_TYBZ \r\n" +
                       "from XLXSBJCLWL \r\n" +
                       "left join  XLXSWLHQ on XLXSWLHQ_WLID = XLXSBJCLWL_WLID and  XLXSWLHQ_YXQS =:OLD_XLXSWLHQ_YXQS and  XLXSWLHQ_JGBID =' ' \r\n" +
                       "left join WL on WL_WLID=XLXSBJCLWL_WLID\r\n" +
                       "left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID\r\n" +
                       "where XLXSBJCLWL_WLID =:OLD_XLXSWLHQ_WLID ",
        UpdateSql = " update XLXSBJCLWL set XLXSBJCLWL_WLID = :OLD_XLXSWLHQ_WLID where XLXSBJCLWL_WLID = :OLD_XLXSWLHQ_WLID ",
        InsertSql = " insert into XLXSWLHQ( " +
                    "   XLXSWLHQ_WLID,XLXSWLHQ_JGBID,  XLXSWLHQ_WSJG, XLXSWLHQ_HSJG, XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ, " +
                    "   XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ, XLXSWLHQ_HSJGF, XLXSWLHQ_WSJGF, " +
                    "   XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG ) " +
                    "values( " +
                    "   :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG, :XLXSWLHQ_HSJG, :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ, " +
                    "   :XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ,:XLXSWLHQ_HSJGF, :XLXSWLHQ_WSJGF, " +
                    "   :XLXSWLHQ_HSCGJG,:XLXSWLHQ_WSCGJG ) "
        )]
    public class MaterialQuote : EntityManager
    {
        #region Attributes

        #region 价格表:(XLXSWLHQ_JGBID)
		// Key column. It is never written from this property: InsertSql puts a literal single
		// space in this column, and the other statements filter on that same space. Only rows with
		// that value can be read or deleted through this entity.
		private string _XLXSWLHQ_JGBID;
		/// <summary>
		/// 价格表:(XLXSWLHQ_JGBID)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_JGBID",
		   CtrlName = "",
		   DbTitle = "价格表",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = true,
		   Length = 10
		)]
		public string XLXSWLHQ_JGBID
		{
			get { return _XLXSWLHQ_JGBID; }
			set { _XLXSWLHQ_JGBID = value; }
			}
            #endregion

        #region 物料编码:(XLXSWLHQ_WLID)
		// Key column that must not be empty. EntitySelSql fills it from XLXSBJCLWL_WLID rather
		// than from XLXSWLHQ. It therefore has a value even when the left join finds no price row
		// for the requested start date.
		private string _XLXSWLHQ_WLID;
		/// <summary>
		/// 物料编码:(XLXSWLHQ_WLID)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_WLID",
		   CtrlName = "txtWLID",
		   DbTitle = "物料编码",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = false,
		   IsKey = true,
		   Length = 20
		)]
		public string XLXSWLHQ_WLID
		{
			get { return _XLXSWLHQ_WLID; }
			set { _XLXSWLHQ_WLID = value; }
			}
            #endregion

        #region 原物料编码:(OLD_XLXSWLHQ_WLID)
		// EntitySelSql sets this from the stored XLXSWLHQ_WLID, which is null when no price row
		// matched. DeleteSql, UpdateSql and the load's where clause all bind :OLD_XLXSWLHQ_WLID.
		// It has to hold the loaded value, not the edited one, when those statements run.
		private string _OLD_XLXSWLHQ_WLID;
		/// <summary>
		/// 原物料编码:(OLD_XLXSWLHQ_WLID)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "OLD_XLXSWLHQ_WLID",
		   CtrlName = "txtOLD_WLID",
		   DbTitle = "原物料编码",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = false,
		   IsKey = false,
		   Length = 20,
		  PrintVisible=false
		)]
		public string OLD_XLXSWLHQ_WLID
		{
			get { return _OLD_XLXSWLHQ_WLID; }
			set { _OLD_XLXSWLHQ_WLID = value; }
			}
            #endregion

        #region 物料名称:(WL_MC)
        // The WL_ columns come from left joins to WL in both select statements. InsertSql does not
        // write them, so changes made here are not saved to XLXSWLHQ.
        private string _WL_MC;
        /// <summary>
        /// 物料名称:(WL_MC)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "WL_MC",
           CtrlName = "txtWLMC",
           Type = FieldType.String,
           DbTitle = "物料名称",
           DefaultValue = "",
           IsAllowNull = true,
           IsKey = false,
           Length = 80
        )]
        public string WL_MC
        {
            get { return _WL_MC; }
            set { _WL_MC = value; }
        }
        #endregion

        #region 规格型号:(WL_GG)
        // Read through the WL join only. It is null when XLXSBJCLWL_WLID has no matching WL row.
        private string _WL_GG;
        /// <summary>
        /// 规格型号:(WL_GG)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "WL_GG",
           CtrlName = "txtWLGG",
           Type = FieldType.String,
           DbTitle = "规格型号",
           DefaultValue = "",
           IsAllowNull = true,
           IsKey = false,
           Length = 80
        )]
        public string WL_GG
        {
            get { return _WL_GG; }
            set { _WL_GG = value; }
        }
        #endregion

        #region 图号:(WL_TZ)
        // Read through the WL join only. It is not part of the insert.
        private string _WL_TZ;
        /// <summary>
        /// 图号:(WL_TZ)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "WL_TZ",
           CtrlName = "txtWLTZ",
           Type = FieldType.String,
           DbTitle = "图号",
           DefaultValue = "",
           IsAllowNull = true,
           IsKey = false,
           Length = 50
        )]
        public string WL_TZ
        {
            get { return _WL_TZ; }
            set { _WL_TZ = value; }
        }
        #endregion

        #region 材质:(WL_CL)
        // Read through the WL join only. It is not part of the insert.
        private string _WL_CL;
        /// <summary>
        /// 材质:(WL_CL)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "WL_CL",
           CtrlName = "txtWLCL",
           Type = FieldType.String,
           DbTitle = "材质",
           DefaultValue = "",
           IsAllowNull = true,
           IsKey = false,
           Length = 30
        )]
        public string WL_CL
        {
            get { return _WL_CL; }
            set { _WL_CL = value; }
        }
        #endregion

        #region 报价材料:(XLXSBJCLWL_BJCLID)
		// Only EntitySelSql returns this column. QuerySelSql returns XLXSBJCL_BJCLMC instead, and
		// no property here maps that column. InsertSql does not write it.
		private string _XLXSBJCLWL_BJCLID;
		/// <summary>
		/// 报价材料:(XLXSBJCLWL_BJCLID)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSBJCLWL_BJCLID",
		   CtrlName = "cbxBJCL",
		   DbTitle = "报价材料",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 20
		)]
		public string XLXSBJCLWL_BJCLID
		{
			get { return _XLXSBJCLWL_BJCLID; }
			set { _XLXSBJCLWL_BJCLID = value; }
			}
            #endregion

        #region 无税价格（元/Kg）:(XLXSWLHQ_WSJG)
		// Declared as FieldType.Number but held as a string. Both selects wrap the column in
		// isnull(...,0.0), so a missing price reads as zero, not null, including when the left
		// join finds no row.
		private string _XLXSWLHQ_WSJG;
		/// <summary>
		/// 无税价格（元/Kg）:(XLXSWLHQ_WSJG)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_WSJG",
		   CtrlName = "txtWSJG",
		   DbTitle = "无税价格（元/Kg）",
		   Type = FieldType.Number,
		   DefaultValue = "0",
		   IsAllowNull = true,
		   IsKey = false
		)]
		public string XLXSWLHQ_WSJG
		{
			get { return _XLXSWLHQ_WSJG; }
			set { _XLXSWLHQ_WSJG = value; }
			}
            #endregion

        #region 材料价格（元/Kg）:(XLXSWLHQ_HSJG)
		// Same handling as the other price: a null database value comes back as 0.0 through
		// isnull, and the insert writes whatever string this property holds.
		private string _XLXSWLHQ_HSJG;
		/// <summary>
		/// 材料价格（元/Kg）:(XLXSWLHQ_HSJG)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_HSJG",
		   CtrlName = "txtHSJG",
		   DbTitle = "材料价格（元/Kg）",
		   Type = FieldType.Number,
		   DefaultValue = "0",
		   IsAllowNull = true,
		   IsKey = false
		)]
		public string XLXSWLHQ_HSJG
		{
			get { return _XLXSWLHQ_HSJG; }
			set { _XLXSWLHQ_HSJG = value; }
			}
            #endregion
        #region 含税加工费:(XLXSWLHQ_HSJGF)
        // Written by InsertSql and read as 0.0 when null. QuerySelSql and EntitySelSql both return
        // it.
        private string _XLXSWLHQ_HSJGF;
        /// <summary>
        /// 含税加工费:(XLXSWLHQ_HSJGF)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "XLXSWLHQ_HSJGF",
           CtrlName = "txtHSJGF",
           DbTitle = "含税加工费",
           Type = FieldType.Number,
           DefaultValue = "0",
           IsAllowNull = true,
           IsKey = false
        )]
        public string XLXSWLHQ_HSJGF
        {
            get { return _XLXSWLHQ_HSJGF; }
            set { _XLXSWLHQ_HSJGF = value; }
        }
        #endregion

        #region 无税加工费:(XLXSWLHQ_WSJGF)
        // Treated like the tax-included processing fee: isnull to 0.0 on read and written on
        // insert.
        private string _XLXSWLHQ_WSJGF;
        /// <summary>
        /// 无税加工费:(XLXSWLHQ_WSJGF)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "XLXSWLHQ_WSJGF",
           CtrlName = "txtWSJGF",
           DbTitle = "无税加工费",
           Type = FieldType.Number,
           DefaultValue = "0",
           IsAllowNull = true,
           IsKey = false
        )]
        public string XLXSWLHQ_WSJGF
        {
            get { return _XLXSWLHQ_WSJGF; }
            set { _XLXSWLHQ_WSJGF = value; }
        }
        #endregion


        #region 含税采购价格:(XLXSWLHQ_HSCGJG)
        // Written on insert and read with isnull to 0.0. GetCGPri's bHSBZ flag picks between a
        // tax-included and a tax-free purchase amount. It does not store the result in this
        // property.
        private string _XLXSWLHQ_HSCGJG;
        /// <summary>
        /// 含税采购价格:(XLXSWLHQ_HSCGJG)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "XLXSWLHQ_HSCGJG",
           CtrlName = "txtHSCGJG",
           DbTitle = "含税采购价格",
           Type = FieldType.Number,
           DefaultValue = "0",
           IsAllowNull = true,
           IsKey = false
        )]
        public string XLXSWLHQ_HSCGJG
        {
            get { return _XLXSWLHQ_HSCGJG; }
            set { _XLXSWLHQ_HSCGJG = value; }
        }
        #endregion
        #region 无税采购价格:(XLXSWLHQ_WSCGJG)
        // The tax-free counterpart of the column above. It has the same isnull default and is also
        // written on insert.
        private string _XLXSWLHQ_WSCGJG;
        /// <summary>
        /// 无税采购价格:(XLXSWLHQ_WSCGJG)
        /// </summary>
        [ColumnMapAttribute(
           DbField = "XLXSWLHQ_WSCGJG",
           CtrlName = "txtWSCGJG",
           DbTitle = "无税采购价格",
           Type = FieldType.Number,
           DefaultValue = "0",
           IsAllowNull = true,
           IsKey = false
        )]
        public string XLXSWLHQ_WSCGJG
        {
            get { return _XLXSWLHQ_WSCGJG; }
            set { _XLXSWLHQ_WSCGJG = value; }
        }
        #endregion


        #region 有效期始:(XLXSWLHQ_YXQS)
        // Second key part; it must be set. The load does not filter on this value. EntitySelSql's
        // left join and DeleteSql both use :OLD_XLXSWLHQ_YXQS, so the period to load or delete has
        // to be placed in the OLD_ property first.
        private string _XLXSWLHQ_YXQS;
		/// <summary>
		/// 有效期始:(XLXSWLHQ_YXQS)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_YXQS",
		   CtrlName = "datYXQS",
		   Type = FieldType.DateTime,
		   DbTitle = "有效期始",
		   DefaultValue = "",
		   IsAllowNull = false,
		   IsKey = true,
		   Length = 100
		)]
		public string XLXSWLHQ_YXQS
		{
			get { return _XLXSWLHQ_YXQS; }
			set { _XLXSWLHQ_YXQS = value; }
			}
            #endregion

        #region 原有效期始:(OLD_XLXSWLHQ_YXQS)
		// Declared as FieldType.String while the column it copies is DateTime. The SQL compares it
		// directly with XLXSWLHQ_YXQS. If it is null on load, the join condition finds no price
		// row, and the price columns come back as their isnull defaults.
		private string _OLD_XLXSWLHQ_YXQS;
		/// <summary>
		/// 原有效期始:(OLD_XLXSWLHQ_YXQS)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "OLD_XLXSWLHQ_YXQS",
		   CtrlName = "txtOLD_YXQS",
		   Type = FieldType.String,
		   DbTitle = "原有效期始",
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 100,
		  PrintVisible=false
		)]
		public string OLD_XLXSWLHQ_YXQS
		{
			get { return _OLD_XLXSWLHQ_YXQS; }
			set { _OLD_XLXSWLHQ_YXQS = value; }
			}
            #endregion

        #region 有效期止:(XLXSWLHQ_YXQZ)
		// May be null. No select wraps it in isnull, so an open end date stays null.
		private string _XLXSWLHQ_YXQZ;
		/// <summary>
		/// 有效期止:(XLXSWLHQ_YXQZ)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_YXQZ",
		   CtrlName = "datYXQZ",
		   Type = FieldType.DateTime,
		   DbTitle = "有效期止",
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 100
		)]
		public string XLXSWLHQ_YXQZ
		{
			get { return _XLXSWLHQ_YXQZ; }
			set { _XLXSWLHQ_YXQZ = value; }
			}
            #endregion

        #region 备注:(XLXSWLHQ_BZ)
        // isnull(..., ' ') in both selects means an empty remark reads back as a single space
        // rather than null or an empty string.
        private string _XLXSWLHQ_BZ;
		/// <summary>
		/// 备注:(XLXSWLHQ_BZ)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_BZ",
		   CtrlName = "txtBZ",
		   DbTitle = "备注",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 250
		)]
		public string XLXSWLHQ_BZ
		{
			get { return _XLXSWLHQ_BZ; }
			set { _XLXSWLHQ_BZ = value; }
			}
            #endregion

        #region 维护人:(XLXSWLHQ_WHR)
		// Read with isnull to a single space. It is written on insert together with the id and the
		// time.
		private string _XLXSWLHQ_WHR;
		/// <summary>
		/// 维护人:(XLXSWLHQ_WHR)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_WHR",
		   CtrlName = "txtWHR",
		   DbTitle = "维护人",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 30
		)]
		public string XLXSWLHQ_WHR
		{
			get { return _XLXSWLHQ_WHR; }
			set { _XLXSWLHQ_WHR = value; }
			}
            #endregion

        #region 维护人工号:(XLXSWLHQ_WHRID)
		// Like the name above, a null value reads back as a single space.
		private string _XLXSWLHQ_WHRID;
		/// <summary>
		/// 维护人工号:(XLXSWLHQ_WHRID)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_WHRID",
		   CtrlName = "txtWHRID",
		   DbTitle = "维护人工号",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 10
		)]
		public string XLXSWLHQ_WHRID
		{
			get { return _XLXSWLHQ_WHRID; }
			set { _XLXSWLHQ_WHRID = value; }
			}
            #endregion

        #region 维护时间:(XLXSWLHQ_WHSJ)
		// Written on insert. The selects apply no isnull, so a null time stays null.
		private string _XLXSWLHQ_WHSJ;
		/// <summary>
		/// 维护时间:(XLXSWLHQ_WHSJ)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_WHSJ",
		   CtrlName = "datWHSJ",
		   DbTitle = "维护时间",
		   Type = FieldType.DateTime,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 10
		)]
		public string XLXSWLHQ_WHSJ
		{
			get { return _XLXSWLHQ_WHSJ; }
			set { _XLXSWLHQ_WHSJ = value; }
			}
            #endregion

        #region 停用标志:(XLXSBJCL_TYBZ)
		// Comes from XLXSBJCL through EntitySelSql only, with isnull defaulting to 'N'. It is not
		// written by any statement here.
		private string _XLXSBJCL_TYBZ;
		/// <summary>
		/// 停用标志:(XLXSBJCL_TYBZ)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSBJCL_TYBZ",
		   CtrlName = "txtTYBZ",
		   DbTitle = "停用标志",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 1
		)]
		public string XLXSBJCL_TYBZ
		{
			get { return _XLXSBJCL_TYBZ; }
			set { _XLXSBJCL_TYBZ = value; }
			}
            #endregion

        #region 加工原料无税价格1:(XLXSWLHQ_WSJG1)
		// Returned by EntitySelSql only, with isnull to 0.0. Neither QuerySelSql nor InsertSql
		// includes it. It is typed FieldType.String, unlike the Number-typed prices above.
		private string _XLXSWLHQ_WSJG1;
		/// <summary>
		/// 加工原料无税价格1:(XLXSWLHQ_WSJG1)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_WSJG1",
		   CtrlName = "txtJGYLWSJG1",
		   DbTitle = "加工原料无税价格1",
		   Type = FieldType.String,
		   DefaultValue = "0",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 10
		)]
		public string XLXSWLHQ_WSJG1
		{
			get { return _XLXSWLHQ_WSJG1; }
			set { _XLXSWLHQ_WSJG1 = value; }
			}
            #endregion

        #region 加工原料含税价格1:(XLXSWLHQ_HSJG1)
		// Same as the field above: loaded with isnull to 0.0, but not listed and not inserted.
		private string _XLXSWLHQ_HSJG1;
		/// <summary>
		/// 加工原料含税价格1:(XLXSWLHQ_HSJG1)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_HSJG1",
		   CtrlName = "txtJGYLHSJG1",
		   DbTitle = "加工原料含税价格1",
		   Type = FieldType.String,
		   DefaultValue = "0",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 10
		)]
		public string XLXSWLHQ_HSJG1
		{
			get { return _XLXSWLHQ_HSJG1; }
			set { _XLXSWLHQ_HSJG1 = value; }
			}
            #endregion

        #region 价格比例1:(XLXSWLHQ_JGBL1)
		// Loaded with isnull to 0.0. It is not part of the insert or the list query.
		private string _XLXSWLHQ_JGBL1;
		/// <summary>
		/// 价格比例1:(XLXSWLHQ_JGBL1)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_JGBL1",
		   CtrlName = "txtJGBL1",
		   DbTitle = "价格比例1",
		   Type = FieldType.String,
		   DefaultValue = "0",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 10
		)]
		public string XLXSWLHQ_JGBL1
		{
			get { return _XLXSWLHQ_JGBL1; }
			set { _XLXSWLHQ_JGBL1 = value; }
			}
            #endregion

        #region 加工原报价材料1:(XLXSWLHQ_JGYBJCLID1)
		// Loaded as stored, with no isnull, so it can be null. It is not part of the insert or the
		// list query.
		private string _XLXSWLHQ_JGYBJCLID1;
		/// <summary>
		/// 加工原报价材料1:(XLXSWLHQ_JGYBJCLID1)
		/// </summary>
		[ColumnMapAttribute(
		   DbField = "XLXSWLHQ_JGYBJCLID1",
		   CtrlName = "txtJGYBJCLID1",
		   DbTitle = "加工原报价材料1",
		   Type = FieldType.String,
		   DefaultValue = "",
		   IsAllowNull = true,
		   IsKey = false,
		   Length = 20
		)]
		public string XLXSWLHQ_JGYBJCLID1
		{
			get { return _XLXSWLHQ_JGYBJCLID1; }
			set { _XLXSWLHQ_JGYBJCLID1 = value; }
			}
            #endregion

        #endregion
        // Returns false for null or empty input without touching the database. Otherwise it asks
        // whether any RLMZCY row has RLMZCY_CYDWID equal to the id. Single quotes are doubled
        // before the id is placed into the literal, so an id of A'B is sent as 'A''B'.
        static public Boolean IsBusinessUnitUsed(string sJYDWID)
        {
            if (String.IsNullOrEmpty(sJYDWID))
                return false;
            else
                return CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from RLMZCY where RLMZCY_CYDWID = '{0}'", sJYDWID.Replace("'", "''")));
        }
        #region 检查模块权限
        // The UMID arrives as text and is converted to an int once. That int is used for both the
        // rights lookup and the active-module test.
        static public bool CheckModule(string sUMID,string sUserId)
        {
            int iUmid = CMISproConvert.StrToInt(sUMID);
            UserRight oUser = OpRightUtils.GetUserRight(sUserId, iUmid);  //通过umid到缓存表，查是否有权限  
            // Both conditions must hold. Because of the &&, oUser.Open is only read when
            // IsActiveModule returns true.
            return DSActiveModule.IsActiveModule(iUmid) && oUser.Open;
        }
        #endregion

        #region 获取采购价格
        /// <summary>
        /// 得到最近一年最新采购价格
        /// </summary>
        /// <param name="bHSBZ">含税价格 或 不含税价格</param>
        static public Double GetCGPri(bool bHSBZ, String sWLID, String sCGU009)
        {
            // Defaults used when the query returns no row. The conversion call at the end still
            // runs, with an empty currency id and a price of 0.
            Double dPri = 0;
            String sHBID = "";
            TDatabase oDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTsql = new SqlBuilder(oDb);
            oTsql.Clear();
            // The outer select wraps the aggregated subquery c, which is later narrowed to the
            // single material in sWLID. Only the ZXJG and HBID columns are read back.
            oTsql.Add("select WLID,WLSX_SXXX,WL_MC,WL_GG,WL_TZ,WL_CL,JLDW,HBID,HB_MC,SHSL,SHJE,PJJG,ZJJG,ZGJG,ZXJG ");
            oTsql.Add("  from ( ");
            oTsql.Add("select X.WLID as WLID, WLSX_SXXX, WL_MC, WL_GG, WL_TZ, WL_CL, WL_CWJLDW as JLDW ,");
            // Per material and currency: SHSL sums quantities and SHJE sums amounts rounded to 2
            // places. PJJG is total amount over total quantity, rounded to 4 places, and is 0 when
            // the quantity rounds to 0. Example: settlements of 10 units for 1000 and 30 units for
            // 2400 give PJJG 3400/40 = 85.
            oTsql.Add("  X.HBID as HBID, HB_MC, sum( X.SHSL) as SHSL ,");
            oTsql.Add("  sum( RoundFix(X.SHJE,2)) as SHJE ,");
            oTsql.Add("  Case RoundFix(sum( X.SHSL),3) When 0 Then 0 Else RoundFix(sum( X.SHJE) / sum( X.SHSL),4) End as PJJG ,");
            // ZJJG and ZGJG are the lowest and highest per-settlement unit prices. In the example
            // above they are 80 and 100. A settlement with zero quantity adds 0 rather than
            // dividing by zero.
            oTsql.Add("  min(Case X.SHSL When 0 Then 0 Else RoundFix(X.SHJE / X.SHSL,4) End) as ZJJG , ");
            oTsql.Add("  max(Case X.SHSL When 0 Then 0 Else RoundFix(X.SHJE / X.SHSL,4) End) as ZGJG ");
            // ZXJG is the latest-price figure from subquery A, joined on material and currency. It
            // becomes 0 when A has no matching row.
            oTsql.Add(" ,IsNull(A.ZXJJ,0) as ZXJG ");
            // Subquery X has one row per settlement document, material and currency. Quantity is
            // CGJSMX_FPSL times CGJSMX_HSXS, rounded to 3 places.
            oTsql.Add("from (select CGJSMX_JSDID as SHDID, CGJSMX_WLID as WLID, CGJS_HBID as HBID, HB_MC , ");
            oTsql.Add("             sum(RoundFix(CGJSMX_FPSL * CGJSMX_HSXS,3)) as SHSL, ");
            // bHSBZ picks the amount column, CGJSMX_YBFPJE when true and CGJSMX_YBWSJE when false.
            // The same choice is repeated for subquery C, so the totals and the latest price use
            // the same basis.
            if (bHSBZ)
            { 
                oTsql.Add("           sum(RoundFix(CGJSMX_YBFPJE,2)) as SHJE ");
            }
            else               
            {
                oTsql.Add("           sum(RoundFix(CGJSMX_YBWSJE,2)) as SHJE ");
            }
                oTsql.Add("      from HB, CGJSMX ");
            oTsql.Add("      left join WL on WL_WLID=CGJSMX_WLID");
            oTsql.Add("      ,CGJS ");
            oTsql.Add("      left join GYS on GYS_GYSID=CGJS_GYSID ");
            oTsql.Add("      where CGJS_HBID = HB_HBID and CGJSMX_JSDID = CGJS_JSDID  ");
            // Settlement lines whose rounded inbound amount and inbound quantity are both zero are
            // left out of the totals and of the latest-price subquery C. Subquery B has the same
            // condition, so its latest date always comes from a counted line.
            oTsql.Add("        and ( RoundFix(CGJSMX_BBRKJE,2) <> 0 or RoundFix(CGJSMX_RKSL,3) <> 0 ) ");
            // The department filter is added only when sCGU009 is non-empty, and the same filter
            // is added in C and B. sCGU009 must not be null, because .Equals is called on it.
            if (!sCGU009.Equals(""))
            {
                oTsql.Add(" and " + CMISproDataBase.GetWhereEqual("CGJS_BMID", sCGU009));
            }
            // Restricts lines to the date window bound later, from one year ago to now, and to
            // settlements of type P. The same bounds are repeated in C and B.
            oTsql.Add("         and CGJSMX_KPRQ>=Convert(datetime,:pKSRQ)and CGJSMX_KPRQ<=Convert(datetime,:pJSRQ)and CGJS_LX='P'");
            oTsql.Add("      and WL_WLXT='K'");
            oTsql.Add("      group by CGJSMX_JSDID, CGJSMX_WLID, CGJS_HBID, HB_MC  ) X  ");
            oTsql.Add("left join WL on WL_WLID = X.WLID");
            oTsql.Add("left join WLSX on WLSX_WLID = X.WLID");
            // A finds the latest unit price per material and currency. B gives the latest
            // CGJSMX_KPRQ, and C is joined on that exact date. If several documents share the
            // latest date, Max keeps the highest. For example, 5.2 and 5.0 on that date give 5.2.
            oTsql.Add("left join (select B.WLID as WLID ,B.HB as HB, ");
            oTsql.Add("                  Max(Case RoundFix(SSSL,3) When 0 Then 0 Else RoundFix(JE / SSSL,4) End) as ZXJJ ");
            // C groups by document, material, date and currency, so each document on a given date
            // yields one unit price.
            oTsql.Add("           from (select CGJSMX_JSDID, CGJSMX_WLID as WLID, CGJSMX_KPRQ as RQ , CGJS_HBID as HB, ");
            oTsql.Add("                        sum(RoundFix(CGJSMX_FPSL * CGJSMX_HSXS,3)) as SSSL, ");
            if (bHSBZ)
            {
                oTsql.Add("                      sum(RoundFix(CGJSMX_YBFPJE,2)) as JE");
            }
            else
            {
                oTsql.Add("                      sum(RoundFix(CGJSMX_YBWSJE,2)) as JE");
            }
            oTsql.Add("                 from CGJSMX, CGJS ");
            oTsql.Add("                 left join GYS on GYS_GYSID=CGJS_GYSID ");
            oTsql.Add("                 left join HB on HB_HBID=CGJS_HBID ");
            oTsql.Add("                 where CGJS_JSDID = CGJSMX_JSDID  ");
            oTsql.Add("                   and ( RoundFix(CGJSMX_BBRKJE,2) <> 0 or RoundFix(CGJSMX_RKSL,3) <> 0 )");
            if (!sCGU009.Equals(""))
            {
                oTsql.Add(" and " + CMISproDataBase.GetWhereEqual("CGJS_BMID", sCGU009));
            }
            oTsql.Add("         and CGJSMX_KPRQ>=Convert(datetime,:pKSRQ)and CGJSMX_KPRQ<=Convert(datetime,:pJSRQ)and CGJS_LX='P'");
            oTsql.Add("                 group by CGJSMX_JSDID , CGJSMX_WLID , CGJSMX_KPRQ, CGJS_HBID ) C , ");
            // B yields one maximum date per material and currency, over the same filters as C.
            oTsql.Add("                (select  CGJSMX_WLID as WLID , max(CGJSMX_KPRQ) as RQ, CGJS_HBID as HB ");
            oTsql.Add("                 from CGJSMX, CGJS ");
            oTsql.Add("                 left join GYS on GYS_GYSID=CGJS_GYSID ");
            oTsql.Add("                 left join HB on HB_HBID=CGJS_HBID ");
            oTsql.Add("                 where CGJS_JSDID = CGJSMX_JSDID ");
            oTsql.Add("                   and ( RoundFix(CGJSMX_BBRKJE,2) <> 0 or RoundFix(CGJSMX_RKSL,3) <> 0 )");
            if (!sCGU009.Equals(""))
            {
                oTsql.Add(" and " + CMISproDataBase.GetWhereEqual("CGJS_BMID", sCGU009));
            }
            oTsql.Add("         and CGJSMX_KPRQ>=Convert(datetime,:pKSRQ)and CGJSMX_KPRQ<=Convert(datetime,:pJSRQ)and CGJS_LX='P'");
            oTsql.Add("                 group by CGJSMX_WLID, CGJS_HBID  ) B   ");
            oTsql.Add("           where C.WLID = B.WLID and C.RQ = B.RQ and C.HB = B. HB ");
            oTsql.Add("           group by B.WLID, B.HB  ) A on A.WLID = X.WLID and A.HB = X.HBID ");
            oTsql.Add("where 1=1 ");
            oTsql.Add(" and WL_WLXT='K'");
            oTsql.Add("group by X.WLID, WLSX_SXXX, WL_MC, WL_GG, WL_TZ, WL_CL, WL_CWJLDW, X.HBID, HB_MC, IsNull(A.ZXJJ,0)");
            // Drops material and currency groups whose quantity, amount, lowest price and highest
            // price are all zero.
            oTsql.Add("  having ( sum(X.SHSL)<>0 or sum(RoundFix(X.SHJE ,2))<>0 ");
            oTsql.Add("          or min(Case X.SHSL When 0 Then 0 Else RoundFix(X.SHJE / X.SHSL,4) End)<>0 ");
            oTsql.Add("          or max(Case X.SHSL When 0 Then 0 Else RoundFix(X.SHJE / X.SHSL,4) End)<>0 ");
            oTsql.Add("          ) ");
            oTsql.Add(" ) c ");
            oTsql.Add(" where 1 =  1  ");
            // Narrows the result to the requested material. Each currency with purchases remains a
            // separate row, and ordering by WLID does not rank those rows.
            oTsql.Add(" and c.WLID = :pWLID ");
            oTsql.Add("order by WLID");
            oTsql.ParamByName("pWLID").Value = sWLID;
            // The window runs from exactly one year before now to now, both converted to text by
            // CMISproConvert.ConvertDate and then cast with Convert(datetime, ...) in the SQL.
            oTsql.ParamByName("pKSRQ").Value = CMISproConvert.ConvertDate(DateTime.Now.AddYears(-1));
            oTsql.ParamByName("pJSRQ").Value = CMISproConvert.ConvertDate(DateTime.Now);
            DataSet oDs = oDb.OpenDataSet(oTsql);
            // Only the first returned row is used. Its ZXJG is trimmed and parsed as a number, and
            // its HBID is kept for the conversion below.
            if (oDs.Tables[0].Rows.Count > 0)
            {
                dPri = CMISproConvert.StrToFloat(oDs.Tables[0].Rows[0]["ZXJG"].ToString().Trim());
                sHBID = oDs.Tables[0].Rows[0]["HBID"].ToString().Trim();
            }
            // The price is multiplied by the factor CGUtils.GetHBHL returns for the row's currency
            // id, then rounded to XLBJDUtils.BJCLPriceDecimal places. Example: ZXJG 2.5 with a
            // factor of 7 gives 17.5 before rounding.
            dPri = NumberUtils.RoundX(dPri * CGUtils.GetHBHL(sHBID), XLBJDUtils.BJCLPriceDecimal);
            return dPri;
        }
        #endregion

    }

    #region 历史表

    /// <summary>
    /// MaterialQuoteHistory
    /// </summary>
    [TableMapAttribute(
        DB = "DBERP",
        DbTableName = "XLXSWLHQ",
		Umid=100860032,
        IsWorkFlow = false,
        IsAttach = false,
        UseWhr = true,
            QuerySelSql = "",
        DeleteSql = " ",
        EntitySelSql = "  ",
        UpdateSql = " ",
        InsertSql = " "
        )]
    public class MaterialQuoteHistory : EntityManager
    { }
    #endregion
}

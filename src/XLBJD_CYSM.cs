/*
 * Maps rows of the XLXSBJSM table to string properties. The TableMap attribute carries the query,
 * single-row select, insert, update and delete SQL, and each ColumnMap attribute ties one property
 * to its database column, a control name, a field type, a length and a default value. A row is
 * identified by the pair XLXSBJSM_SMID and XLXSBJSM_ZDM, and the properties only store and return
 * the values given to them.
 */
using System.Data.OracleClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.Web;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Common;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Client;
using BraraRia.N_MISPROAS.Common;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.CableSalesQuote;
using BraraRia.N_WORKFLOW.Client;
using BraraRia.N_WORKFLOW.Common;

namespace BraraRia.CableSalesQuote
{
	#region 界面实体类
	/// <summary>
	/// The SMID and ZDM pair is the key in the where clause of the entity select, update and delete
	/// statements, so both parameters must be set before those run; the list query returns the
	/// whole table ordered by SMID. The insert and update column lists also carry XLXSBJSM_KH, so
	/// Customer is saved and read with every other column.
	/// </summary>
	[TableMap(DB = "DBERP", DbTableName = "XLXSBJSM", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = true,
		QuerySelSql = "select XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,XLXSBJSM_MRBZ,XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ,XLXSBJSM_KH  from XLXSBJSM order by XLXSBJSM_SMID ",
		EntitySelSql = "select XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,XLXSBJSM_MRBZ,XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ,XLXSBJSM_KH from XLXSBJSM where XLXSBJSM_SMID=:XLXSBJSM_SMID and XLXSBJSM_ZDM =:XLXSBJSM_ZDM ",
		UpdateSql = "update XLXSBJSM set  XLXSBJSM_ZDM=:XLXSBJSM_ZDM, XLXSBJSM_SMID=:XLXSBJSM_SMID,XLXSBJSM_SMZT=:XLXSBJSM_SMZT,XLXSBJSM_SMNR=:XLXSBJSM_SMNR,XLXSBJSM_KH=:XLXSBJSM_KH, XLXSBJSM_MRBZ=:XLXSBJSM_MRBZ,XLXSBJSM_WHRID=:XLXSBJSM_WHRID,XLXSBJSM_WHR=:XLXSBJSM_WHR,XLXSBJSM_WHSJ=:XLXSBJSM_WHSJ  where XLXSBJSM_SMID=:XLXSBJSM_SMID and XLXSBJSM_ZDM=:XLXSBJSM_ZDM ",
		InsertSql = "insert into XLXSBJSM(XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,XLXSBJSM_MRBZ,XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ,XLXSBJSM_KH) VALUES(:XLXSBJSM_ZDM,:XLXSBJSM_SMID,:XLXSBJSM_SMZT,:XLXSBJSM_SMNR,:XLXSBJSM_MRBZ,:XLXSBJSM_WHR,:XLXSBJSM_WHRID,:XLXSBJSM_WHSJ,:XLXSBJSM_KH)",
		DeleteSql = "delete from XLXSBJSM where XLXSBJSM_SMID=:XLXSBJSM_SMID and XLXSBJSM_ZDM=:XLXSBJSM_ZDM")]
	public class XLBJD_CYSM : BraraRia.N_MODEL.Page.EntityManager
	{
        #region 界面表字段属性...
        /// <summary>
        /// Each backing field is reached only through the property whose ColumnMap names the same
        /// database column.
        /// </summary>
        private string _XLXSBJSM_SMID;
		private string _XLXSBJSM_ZDM;
		private string _XLXSBJSM_SMZT;
		private string _XLXSBJSM_SMNR;
		private string _XLXSBJSM_MRBZ;
		private string _XLXSBJSM_KH;
		private string _XLXSBJSM_WHRID;
		private string _XLXSBJSM_WHR;
		private string _XLXSBJSM_WHSJ;

		/// <summary>
		/// First key part: declared not-null with a length of 10.
		/// </summary>
		[ColumnMap(DbField = "XLXSBJSM_SMID", CtrlName = "txtSMID", Type = FieldType.String, DbTitle = "意见编号", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 10)]
		public string RemarkId
		{
			get { return _XLXSBJSM_SMID; }
			set { _XLXSBJSM_SMID = value; }
		}

		/// <summary>
		/// Second key part: ColumnMap marks it both as key and as nullable, and the SQL binds it in
		/// every keyed where clause next to SMID.
		/// </summary>
		[ColumnMap(DbField = "XLXSBJSM_ZDM", CtrlName = "txtZDM", Type = FieldType.String, DbTitle = "字段名", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 32)]
		public string FieldName
		{
			get { return _XLXSBJSM_ZDM; }
			set { _XLXSBJSM_ZDM = value; }
		}

		[ColumnMap(DbField = "XLXSBJSM_SMZT", CtrlName = "txtSMZT", Type = FieldType.String, DbTitle = "说明主题", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
		public string RemarkTitle
		{
			get { return _XLXSBJSM_SMZT; }
			set { _XLXSBJSM_SMZT = value; }
		}

		[ColumnMap(DbField = "XLXSBJSM_SMNR", CtrlName = "txtSMNR", Type = FieldType.String, DbTitle = "说明内容", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8000)]
		public string RemarkContent
		{
			get { return _XLXSBJSM_SMNR; }
			set { _XLXSBJSM_SMNR = value; }
		}

		/// <summary>
		/// The column is declared Boolean with a default of "N" and a length of 1, but the property
		/// holds that value as a string.
		/// </summary>
		[ColumnMap(DbField = "XLXSBJSM_MRBZ", CtrlName = "chkMRBZ", Type = FieldType.Boolean, DbTitle = "默认标志", DefaultValue = "N", IsAllowNull = true, IsKey = false, Length = 1)]
		public string DefaultFlag
		{
			get { return _XLXSBJSM_MRBZ; }
			set { _XLXSBJSM_MRBZ = value; }
		}

		[ColumnMap(DbField = "XLXSBJSM_KH", CtrlName = "txtKH", Type = FieldType.String, DbTitle = "客户", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 120)]
		public string Customer
		{
			get { return _XLXSBJSM_KH; }
			set { _XLXSBJSM_KH = value; }
		}

		/// <summary>
		/// PrintVisible is false only on this column, so it is the one mapped field flagged to be
		/// left out of printing.
		/// </summary>
		[ColumnMap(DbField = "XLXSBJSM_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
		public string MaintainerId
		{
			get { return _XLXSBJSM_WHRID; }
			set { _XLXSBJSM_WHRID = value; }
		}

		[ColumnMap(DbField = "XLXSBJSM_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
		public string Maintainer
		{
			get { return _XLXSBJSM_WHR; }
			set { _XLXSBJSM_WHR = value; }
		}

		/// <summary>
		/// The column is declared as DateTime, but the property keeps the value as a string; any
		/// conversion happens outside this class.
		/// </summary>
		[ColumnMap(DbField = "XLXSBJSM_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
		public string MaintainTime
		{
			get { return _XLXSBJSM_WHSJ; }
			set { _XLXSBJSM_WHSJ = value; }
		}
        #endregion
    }
	#endregion
}

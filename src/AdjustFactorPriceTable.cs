/*
 * Maps one row of the XLXSJGB table to string properties and carries the SQL used to read, update,
 * insert and delete that row. Every statement finds a row by the pair XLXSJGB_MXBH and
 * XLXSJGB_JGBID. The statements' :parameter names match the property names, so the values set on
 * these properties are the ones the statements use. Each ColumnMapAttribute links a property to
 * its database field, a control name such as txtMXBH, a title, a type, a nullability flag and a
 * length.
 */
using System;
using System.Web;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
  /// <summary>
  /// 序列型号_价格表
  /// </summary>
  [TableMap(DB="DBERP",DbTableName="XLXSJGB", Umid=100860004, IsWorkFlow = false, UseWhr = true, EntitySelSql=" select XLXSJGB_MXBH,XLXSJGB_JGBID,XLXSJGB_JGBMC, XLXSJGB_YXQS, XLXSJGB_YXQZ, XLXSJGB_BZ, XLXSJGB_WHR,XLXSJGB_WHRID, XLXSJGB_WHSJ,XLXSJGB_TJYS "+
                          "\r\n from XLXSJGB "+
                          "\r\n where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID =:XLXSJGB_JGBID "
                     ,UpdateSql=" update XLXSJGB "+
                          "\r\n set XLXSJGB_MXBH=:XLXSJGB_MXBH,XLXSJGB_JGBID = :XLXSJGB_JGBID,XLXSJGB_JGBMC=:XLXSJGB_JGBMC, XLXSJGB_YXQS = :XLXSJGB_YXQS, XLXSJGB_YXQZ= :XLXSJGB_YXQZ, XLXSJGB_BZ = :XLXSJGB_BZ,"+
                          "\r\n   XLXSJGB_WHRID = :XLXSJGB_WHRID, XLXSJGB_WHR = :XLXSJGB_WHR, XLXSJGB_WHSJ = :XLXSJGB_WHSJ,XLXSJGB_TJYS=isnull(:XLXSJGB_TJYS,' ') "+
                          "\r\n where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID =:XLXSJGB_JGBID "
                     ,InsertSql="insert into XLXSJGB(XLXSJGB_MXBH,XLXSJGB_JGBID, XLXSJGB_JGBMC, XLXSJGB_YXQS, XLXSJGB_YXQZ, XLXSJGB_BZ, XLXSJGB_WHR, XLXSJGB_WHRID, XLXSJGB_WHSJ,XLXSJGB_TJYS) values(:XLXSJGB_MXBH,:XLXSJGB_JGBID, :XLXSJGB_JGBMC, :XLXSJGB_YXQS, :XLXSJGB_YXQZ, :XLXSJGB_BZ, :XLXSJGB_WHR, :XLXSJGB_WHRID, :XLXSJGB_WHSJ,isnull(:XLXSJGB_TJYS,' '))"
					,DeleteSql="delete from XLXSJGB where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID=:XLXSJGB_JGBID")]
	public class AdjustFactorPriceTable:EntityManager
	{
		/// <summary>
		/// Backing fields hold every value as a string, including the columns mapped as
		/// FieldType.DateTime; none is set here, so each starts as null.
		/// </summary>
		private string _XLXSJGB_MXBH;
		private string _XLXSJGB_JGBID;
		private string _XLXSJGB_JGBMC;
		private string _XLXSJGB_TJYS;
		private string _XLXSJGB_YXQS;
		private string _XLXSJGB_YXQZ;
		private string _XLXSJGB_BZ;
		private string _XLXSJGB_WHR;
		private string _XLXSJGB_WHRID;
		private string _XLXSJGB_WHSJ;

		/// <summary>
		/// First half of the composite key. With XLXSJGB_JGBID it forms the where clause of the
		/// select, update and delete statements, so both must be set before any of them runs.
		/// </summary>
		[ColumnMapAttribute(DbField="XLXSJGB_MXBH", CtrlName="txtMXBH", DbTitle="模型编号", Type=FieldType.String, DefaultValue="", IsAllowNull=false, IsKey=true, Length = 3)]  		
		public string XLXSJGB_MXBH { get { return _XLXSJGB_MXBH; } set { _XLXSJGB_MXBH = value;}}
		
		[ColumnMapAttribute(DbField="XLXSJGB_JGBID", CtrlName="txtJGBID", DbTitle="价格表编号", Type=FieldType.String, DefaultValue="", IsAllowNull=false, IsKey=true, Length = 8)]  		
		public string XLXSJGB_JGBID { get { return _XLXSJGB_JGBID; } set { _XLXSJGB_JGBID = value;}}
		
		[ColumnMapAttribute(DbField="XLXSJGB_JGBMC", CtrlName="txtJGBMC", DbTitle="价格表名称", Type=FieldType.String, DefaultValue="", IsAllowNull=false,IsKey =false, Length = 60)]  		
		public string XLXSJGB_JGBMC { get { return _XLXSJGB_JGBMC; } set { _XLXSJGB_JGBMC = value;}}
		
		/// <summary>
		/// Marked nullable, but the insert and update statements wrap it in isnull(...,' '), so a
		/// null value is stored as a single space rather than as NULL.
		/// </summary>
		[ColumnMapAttribute(DbField="XLXSJGB_TJYS", CtrlName="txtTJYS", DbTitle="调价因素", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 1)]  		
		public string XLXSJGB_TJYS { get { return _XLXSJGB_TJYS; } set { _XLXSJGB_TJYS = value;}}
		
        /// <summary>
        /// Start of the validity period, mapped as a date but held as a string; this class does no
        /// parsing and no check against XLXSJGB_YXQZ.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSJGB_YXQS", CtrlName = "datYXQS", DbTitle = "有效期始", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public string XLXSJGB_YXQS { get { return _XLXSJGB_YXQS; } set { _XLXSJGB_YXQS = value; } }

        /// <summary>
        /// Unlike the start date, the end date may be null.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSJGB_YXQZ", CtrlName = "datYXQZ", DbTitle = "有效期止", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSJGB_YXQZ { get { return _XLXSJGB_YXQZ; } set { _XLXSJGB_YXQZ = value; } }

        [ColumnMapAttribute(DbField="XLXSJGB_BZ", CtrlName="txtBZ", DbTitle="备注", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 250)]  		
		public string XLXSJGB_BZ { get { return _XLXSJGB_BZ; } set { _XLXSJGB_BZ = value;}}
		
		/// <summary>
		/// The maintainer name, number and time are ordinary columns that insert and update write
		/// like any other field; nothing in this class fills them.
		/// </summary>
		[ColumnMapAttribute(DbField="XLXSJGB_WHR", CtrlName="txtWHR", DbTitle="维护人", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 30)]  		
		public string XLXSJGB_WHR { get { return _XLXSJGB_WHR; } set { _XLXSJGB_WHR = value;}}
		
		[ColumnMapAttribute(DbField="XLXSJGB_WHRID", CtrlName="txtWHRID", DbTitle="维护人工号", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 10)]  		
		public string XLXSJGB_WHRID { get { return _XLXSJGB_WHRID; } set { _XLXSJGB_WHRID = value;}}

		[ColumnMapAttribute(DbField="XLXSJGB_WHSJ", CtrlName="datWHSJ", DbTitle="维护时间", Type=FieldType.DateTime, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 10)]  		
		public string XLXSJGB_WHSJ { get { return _XLXSJGB_WHSJ; } set { _XLXSJGB_WHSJ = value;}}

	}
}

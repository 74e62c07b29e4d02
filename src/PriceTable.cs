/*
 * Maps one row of the XLXSJGB table to a string-typed entity, declaring through attributes the SQL
 * used to read, insert, update and delete it. The class-level TableMap holds the four statements,
 * whose colon-prefixed parameter names match the DbField names on the properties, so each property
 * is one column slot and has no logic of its own. The pair XLXSJGB_MXBH and XLXSJGB_JGBID is the
 * composite key. An extra OLD_XLXSJGB_JGBID value is filled by the select and read back by the
 * update, so a record must be loaded through EntitySelSql before its key can be renamed.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    // The select lists 25 table columns plus XLXSJGB_JGBID again under the alias
    // OLD_XLXSJGB_JGBID; insert writes the same 25 columns. Update sets XLXSJGB_MXBH to the same
    // parameter its WHERE clause matches on, so only XLXSJGB_JGBID can change. For example, loaded
    // key ("001", "P0000001"), edited to "P0000002", becomes SET JGBID = 'P0000002' WHERE JGBID =
    // 'P0000001'. Delete matches the current XLXSJGB_JGBID, not the OLD copy. Insert and update
    // both wrap XLXSJGB_TJYS in isnull(..., ' '), so a null there is stored as one space.
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGB", Umid = 100860018, IsWorkFlow = false, UseWhr = true, QuerySelSql = "", DefaultFilter = " ", EntitySelSql = @" select XLXSJGB_MXBH,XLXSJGB_JGBID,XLXSJGB_JGBID as OLD_XLXSJGB_JGBID, XLXSJGB_JGBMC, XLXSJGB_YXQS, XLXSJGB_YXQZ, XLXSJGB_BZ, XLXSJGB_WHR,XLXSJGB_WHRID, XLXSJGB_WHSJ,XLXSJGB_JSGS,XLXSJGB_TJYS,XLXSJGB_JJLY,XLXSJGB_BJLY,XLXSJGB_JSBLFS, 
 XLXSJGB_JGBIDS,XLXSJGB_XSQYIDS,XLXSJGB_TJRGH,XLXSJGB_TJZT,XLXSJGB_TJKSSJ,XLXSJGB_TJWCSJ,XLXSJGB_DRZT,XLXSJGB_CPMLID,XLXSJGB_MXPXFS,XLXSJGB_WSJGJSLY,XLXSJGB_ZZSL  from XLXSJGB 
 where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID =:XLXSJGB_JGBID ", UpdateSql = @" update XLXSJGB 
   set XLXSJGB_MXBH=:XLXSJGB_MXBH,XLXSJGB_JGBID = :XLXSJGB_JGBID, XLXSJGB_JGBMC=:XLXSJGB_JGBMC, XLXSJGB_YXQS = :XLXSJGB_YXQS, XLXSJGB_YXQZ= :XLXSJGB_YXQZ, XLXSJGB_BZ = :XLXSJGB_BZ,
    XLXSJGB_WSJGJSLY = :XLXSJGB_WSJGJSLY,XLXSJGB_ZZSL=:XLXSJGB_ZZSL,  
   XLXSJGB_WHRID = :XLXSJGB_WHRID, XLXSJGB_WHR = :XLXSJGB_WHR, XLXSJGB_WHSJ = :XLXSJGB_WHSJ,XLXSJGB_JSGS = :XLXSJGB_JSGS, XLXSJGB_TJYS=isnull(:XLXSJGB_TJYS,' '),XLXSJGB_JJLY=:XLXSJGB_JJLY, XLXSJGB_BJLY = :XLXSJGB_BJLY, XLXSJGB_JSBLFS=:XLXSJGB_JSBLFS, XLXSJGB_JGBIDS=:XLXSJGB_JGBIDS,XLXSJGB_XSQYIDS=:XLXSJGB_XSQYIDS, 
   XLXSJGB_TJRGH=:XLXSJGB_TJRGH,XLXSJGB_TJZT=:XLXSJGB_TJZT,XLXSJGB_TJKSSJ=:XLXSJGB_TJKSSJ,XLXSJGB_TJWCSJ=:XLXSJGB_TJWCSJ,XLXSJGB_DRZT=:XLXSJGB_DRZT,XLXSJGB_CPMLID=:XLXSJGB_CPMLID,XLXSJGB_MXPXFS=:XLXSJGB_MXPXFS 
   where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID =:OLD_XLXSJGB_JGBID ", InsertSql = @"insert into XLXSJGB(XLXSJGB_MXBH,XLXSJGB_JGBID, XLXSJGB_JGBMC, XLXSJGB_YXQS, XLXSJGB_YXQZ, XLXSJGB_BZ, XLXSJGB_WHR, XLXSJGB_WHRID, XLXSJGB_WHSJ,XLXSJGB_JSGS,XLXSJGB_TJYS,XLXSJGB_JJLY,XLXSJGB_BJLY,XLXSJGB_JSBLFS,XLXSJGB_JGBIDS,XLXSJGB_XSQYIDS,XLXSJGB_TJRGH,XLXSJGB_TJZT,XLXSJGB_TJKSSJ,XLXSJGB_TJWCSJ,XLXSJGB_DRZT,XLXSJGB_CPMLID,XLXSJGB_MXPXFS,XLXSJGB_WSJGJSLY,XLXSJGB_ZZSL ) values(:XLXSJGB_MXBH,:XLXSJGB_JGBID, :XLXSJGB_JGBMC, :XLXSJGB_YXQS, :XLXSJGB_YXQZ, :XLXSJGB_BZ, :XLXSJGB_WHR, :XLXSJGB_WHRID, :XLXSJGB_WHSJ,:XLXSJGB_JSGS,isnull(:XLXSJGB_TJYS,' '),:XLXSJGB_JJLY,:XLXSJGB_BJLY,:XLXSJGB_JSBLFS,:XLXSJGB_JGBIDS,:XLXSJGB_XSQYIDS,:XLXSJGB_TJRGH,:XLXSJGB_TJZT,:XLXSJGB_TJKSSJ,:XLXSJGB_TJWCSJ,:XLXSJGB_DRZT,:XLXSJGB_CPMLID,:XLXSJGB_MXPXFS,:XLXSJGB_WSJGJSLY,:XLXSJGB_ZZSL )", DeleteSql = "delete from XLXSJGB where XLXSJGB_MXBH=:XLXSJGB_MXBH and XLXSJGB_JGBID=:XLXSJGB_JGBID")]

    public class PriceTable : EntityManager
    {

        // First half of the composite key, declared non-null with length 3; it appears in the
        // WHERE clause of select, update and delete alike.
        private String _XLXSJGB_MXBH;
        [ColumnMap(DbField = "XLXSJGB_MXBH", CtrlName = "txtMXBH", DbTitle = "模型编号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 3)]

        public String XLXSJGB_MXBH
        {
            get { return _XLXSJGB_MXBH; }
            set { _XLXSJGB_MXBH = value; }
        }


        // Second half of the key, length 8; update writes its new value while locating the row by
        // OLD_XLXSJGB_JGBID.
        private String _XLXSJGB_JGBID;
        [ColumnMap(DbField = "XLXSJGB_JGBID", CtrlName = "txtJGBID", DbTitle = "价格表编号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]

        public String XLXSJGB_JGBID
        {
            get { return _XLXSJGB_JGBID; }
            set { _XLXSJGB_JGBID = value; }
        }

        // Has no table column; it exists only as the select alias and the update WHERE parameter.
        // Marked nullable, non-key and hidden from print. If it is left unset on an entity that
        // was never loaded, the update's WHERE compares against NULL and matches no row.
        private String _OLD_XLXSJGB_JGBID;
        [ColumnMap(DbField = "OLD_XLXSJGB_JGBID", CtrlName = "txtOLDJGBID", DbTitle = "原价格表编号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8,PrintVisible=false)]

        public String OLD_XLXSJGB_JGBID
        {
            get { return _OLD_XLXSJGB_JGBID; }
            set { _OLD_XLXSJGB_JGBID = value; }
        }


        // One of only three properties declared IsAllowNull = false, together with the two key
        // parts.
        private String _XLXSJGB_JGBMC;
        [ColumnMap(DbField = "XLXSJGB_JGBMC", CtrlName = "txtJGBMC", DbTitle = "价格表名称",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 60)]

        public String XLXSJGB_JGBMC
        {
            get { return _XLXSJGB_JGBMC; }
            set { _XLXSJGB_JGBMC = value; }
        }


		private String _XLXSJGB_CPMLID;
		[ColumnMap(DbField = "XLXSJGB_CPMLID", CtrlName = "cbxCPMLID", DbTitle = "产品目录",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]

		public String XLXSJGB_CPMLID
		{
			get { return _XLXSJGB_CPMLID; }
			set { _XLXSJGB_CPMLID = value; }
		}

		// Declared FieldType.DateTime but held as a String, as are all date and number fields
		// here, so any formatting or parsing happens outside this class.
		private String _XLXSJGB_YXQS;
		[ColumnMap(DbField = "XLXSJGB_YXQS", CtrlName = "datYXQS", DbTitle = "有效期始",
			Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]

		public String XLXSJGB_YXQS
		{
			get { return _XLXSJGB_YXQS; }
			set { _XLXSJGB_YXQS = value; }
		}


		private String _XLXSJGB_YXQZ;
		[ColumnMap(DbField = "XLXSJGB_YXQZ", CtrlName = "datYXQZ", DbTitle = "有效期止",
			Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 8)]

		public String XLXSJGB_YXQZ
		{
			get { return _XLXSJGB_YXQZ; }
			set { _XLXSJGB_YXQZ = value; }
		}


		private String _XLXSJGB_BZ;
		[ColumnMap(DbField = "XLXSJGB_BZ", CtrlName = "txtBZ", DbTitle = "备注",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]

		public String XLXSJGB_BZ
		{
			get { return _XLXSJGB_BZ; }
			set { _XLXSJGB_BZ = value; }
		}

		// The only column the SQL guards with isnull, turning a null value into a single space on
		// both insert and update.
		private String _XLXSJGB_TJYS;
		[ColumnMap(DbField = "XLXSJGB_TJYS", CtrlName = "cbxTJYS", DbTitle = "调价因素",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]

		public String XLXSJGB_TJYS
		{
			get { return _XLXSJGB_TJYS; }
			set { _XLXSJGB_TJYS = value; }
		}


		private String _XLXSJGB_JJLY;
		[ColumnMap(DbField = "XLXSJGB_JJLY", CtrlName = "cbxJJLY", DbTitle = "基价来源",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]

		public String XLXSJGB_JJLY
		{
			get { return _XLXSJGB_JJLY; }
			set { _XLXSJGB_JJLY = value; }
		}

		private String _XLXSJGB_BJLY;
		[ColumnMap(DbField = "XLXSJGB_BJLY", CtrlName = "cbxBJLY", DbTitle = "表价来源",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]

		public String XLXSJGB_BJLY
		{
			get { return _XLXSJGB_BJLY; }
			set { _XLXSJGB_BJLY = value; }
		}


		private String _XLXSJGB_JSBLFS;
		[ColumnMap(DbField = "XLXSJGB_JSBLFS", CtrlName = "cbxJSBLFS", DbTitle = "计算保留方式",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]

		public String XLXSJGB_JSBLFS
		{
			get { return _XLXSJGB_JSBLFS; }
			set { _XLXSJGB_JSBLFS = value; }
		}

		private String _XLXSJGB_WSJGJSLY;
		[ColumnMap(DbField = "XLXSJGB_WSJGJSLY", CtrlName = "cbxWSJGLY", DbTitle = "无税价格来源",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]

		public String XLXSJGB_WSJGJSLY
		{
			get { return _XLXSJGB_WSJGJSLY; }
			set { _XLXSJGB_WSJGJSLY = value; }
		}

		// Declared FieldType.Number with DefaultValue "0", the only property whose default is not
		// empty, yet still held as a String.
		private String _XLXSJGB_ZZSL;
		[ColumnMap(DbField = "XLXSJGB_ZZSL", CtrlName = "txtSL", DbTitle = "税率",
			Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]

		public String XLXSJGB_ZZSL
		{
			get { return _XLXSJGB_ZZSL; }
			set { _XLXSJGB_ZZSL = value; }
		}


		// Length 250 while the key XLXSJGB_JGBID is 8, so this column has room for several such
		// values in one string.
		private String _XLXSJGB_JGBIDS;
		[ColumnMap(DbField = "XLXSJGB_JGBIDS", CtrlName = "txtJGBIDS", DbTitle = "基价(出厂价)",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]

		public String XLXSJGB_JGBIDS
		{
			get { return _XLXSJGB_JGBIDS; }
			set { _XLXSJGB_JGBIDS = value; }
		}


		// Also length 250, matching XLXSJGB_JGBIDS; the column is stored and read as one plain
		// string.
		private String _XLXSJGB_XSQYIDS;
		[ColumnMap(DbField = "XLXSJGB_XSQYIDS", CtrlName = "txtXSQYIDS", DbTitle = "适用销售区域",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]

		public String XLXSJGB_XSQYIDS
		{
			get { return _XLXSJGB_XSQYIDS; }
			set { _XLXSJGB_XSQYIDS = value; }
		}


		private String _XLXSJGB_TJRGH;
		[ColumnMap(DbField = "XLXSJGB_TJRGH", CtrlName = "cbxTJR", DbTitle = "调价人",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]

		public String XLXSJGB_TJRGH
		{
			get { return _XLXSJGB_TJRGH; }
			set { _XLXSJGB_TJRGH = value; }
		}

		private String _XLXSJGB_TJZT;
		[ColumnMap(DbField = "XLXSJGB_TJZT", CtrlName = "cbxTJZT", DbTitle = "调价状态",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]

		public String XLXSJGB_TJZT
		{
			get { return _XLXSJGB_TJZT; }
			set { _XLXSJGB_TJZT = value; }
		}

		private String _XLXSJGB_DRZT;
		[ColumnMap(DbField = "XLXSJGB_DRZT", CtrlName = "cbxDRZT", DbTitle = "导入状态",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]

		public String XLXSJGB_DRZT
		{
			get { return _XLXSJGB_DRZT; }
			set { _XLXSJGB_DRZT = value; }
		}

		// DateTime columns here have length 22, while XLXSJGB_YXQS and XLXSJGB_YXQZ use 8 and
		// XLXSJGB_WHSJ uses 10.
		private String _XLXSJGB_TJKSSJ;
		[ColumnMap(DbField = "XLXSJGB_TJKSSJ", CtrlName = "datTJKSSJ", DbTitle = "调价开始时间",
			Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 22)]

		public String XLXSJGB_TJKSSJ
		{
			get { return _XLXSJGB_TJKSSJ; }
			set { _XLXSJGB_TJKSSJ = value; }
		}


		private String _XLXSJGB_TJWCSJ;
		[ColumnMap(DbField = "XLXSJGB_TJWCSJ", CtrlName = "datTJWCSJ", DbTitle = "调价完成时间",
			Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 22)]

		public String XLXSJGB_TJWCSJ
		{
			get { return _XLXSJGB_TJWCSJ; }
			set { _XLXSJGB_TJWCSJ = value; }
		}

		// Length 250, written by both insert and update.
		private String _XLXSJGB_JSGS;
		[ColumnMap(DbField = "XLXSJGB_JSGS", CtrlName = "txtJSGS", DbTitle = "计算公式",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]

		public String XLXSJGB_JSGS
		{
			get { return _XLXSJGB_JSGS; }
			set { _XLXSJGB_JSGS = value; }
		}

		// Paired with XLXSJGB_WHRID and XLXSJGB_WHSJ; all three are plain parameters in both
		// insert and update, so this class fills none of them itself.
		private String _XLXSJGB_WHR;
        [ColumnMap(DbField = "XLXSJGB_WHR", CtrlName = "txtWHR", DbTitle = "维护人",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]

        public String XLXSJGB_WHR
        {
            get { return _XLXSJGB_WHR; }
            set { _XLXSJGB_WHR = value; }
        }

        private String _XLXSJGB_WHRID;
        [ColumnMap(DbField = "XLXSJGB_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]

        public String XLXSJGB_WHRID
        {
            get { return _XLXSJGB_WHRID; }
            set { _XLXSJGB_WHRID = value; }
        }


        private String _XLXSJGB_WHSJ;
        [ColumnMap(DbField = "XLXSJGB_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间",
            Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]

        public String XLXSJGB_WHSJ
        {
            get { return _XLXSJGB_WHSJ; }
            set { _XLXSJGB_WHSJ = value; }
        }
		// Last of the 25 table columns; it is in the select, insert and update lists like the
		// rest.
		private String _XLXSJGB_MXPXFS;
		[ColumnMap(DbField = "XLXSJGB_MXPXFS", CtrlName = "cbxMXPXFS", DbTitle = "明细排序方式",
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 1)]

		public String XLXSJGB_MXPXFS
		{
			get { return _XLXSJGB_MXPXFS; }
			set { _XLXSJGB_MXPXFS = value; }
		}
    }
}

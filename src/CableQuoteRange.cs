/*
 * Maps one row of XLXSBJPJWJSLQJ in DBERP, which ties a product outer-diameter range and a
 * quote-quantity range to a reel material and records maintenance details. The four range bounds
 * together form the row's key. Each bound has an Original twin that is filled from an OLD_ alias
 * in the select. The update statement finds the row by those original values, so the bounds
 * themselves can be edited. Every value is held as a string; the ColumnMap attributes carry the
 * database type, length, nullability, default and bound control name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    // Select and delete match on the four current key columns. Insert writes the eight real
    // columns. Update sets all eight columns but locates the row through the OLD_ parameters, so
    // the old and new key values can differ in one statement.
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJPJWJSLQJ", Umid = 100860162,
    IsWorkFlow = false,
    UseWhr = true,
    EntitySelSql = " select XLXSBJPJWJSLQJ_CPWJXX,XLXSBJPJWJSLQJ_CPWJXX as OLD_XLXSBJPJWJSLQJ_CPWJXX,XLXSBJPJWJSLQJ_CPWJSX,XLXSBJPJWJSLQJ_CPWJSX as OLD_XLXSBJPJWJSLQJ_CPWJSX, XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLXX as OLD_XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLSX,XLXSBJPJWJSLQJ_BJSLSX as OLD_XLXSBJPJWJSLQJ_BJSLSX, XLXSBJPJWJSLQJ_PJWLID,XLXSBJPJWJSLQJ_WHR,XLXSBJPJWJSLQJ_WHRID,XLXSBJPJWJSLQJ_WHSJ from XLXSBJPJWJSLQJ where XLXSBJPJWJSLQJ_CPWJXX=:XLXSBJPJWJSLQJ_CPWJXX and XLXSBJPJWJSLQJ_CPWJSX=:XLXSBJPJWJSLQJ_CPWJSX and XLXSBJPJWJSLQJ_BJSLXX=:XLXSBJPJWJSLQJ_BJSLXX and XLXSBJPJWJSLQJ_BJSLSX=:XLXSBJPJWJSLQJ_BJSLSX",
    UpdateSql = " update XLXSBJPJWJSLQJ set XLXSBJPJWJSLQJ_CPWJXX=:XLXSBJPJWJSLQJ_CPWJXX,XLXSBJPJWJSLQJ_CPWJSX=:XLXSBJPJWJSLQJ_CPWJSX, XLXSBJPJWJSLQJ_BJSLXX=:XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLSX=:XLXSBJPJWJSLQJ_BJSLSX,XLXSBJPJWJSLQJ_PJWLID=:XLXSBJPJWJSLQJ_PJWLID, XLXSBJPJWJSLQJ_WHR=:XLXSBJPJWJSLQJ_WHR,XLXSBJPJWJSLQJ_WHRID=:XLXSBJPJWJSLQJ_WHRID,XLXSBJPJWJSLQJ_WHSJ=:XLXSBJPJWJSLQJ_WHSJ where XLXSBJPJWJSLQJ_CPWJXX=:OLD_XLXSBJPJWJSLQJ_CPWJXX and XLXSBJPJWJSLQJ_CPWJSX=:OLD_XLXSBJPJWJSLQJ_CPWJSX and XLXSBJPJWJSLQJ_BJSLXX=:OLD_XLXSBJPJWJSLQJ_BJSLXX and XLXSBJPJWJSLQJ_BJSLSX=:OLD_XLXSBJPJWJSLQJ_BJSLSX",
    InsertSql = " insert into XLXSBJPJWJSLQJ(XLXSBJPJWJSLQJ_CPWJXX,XLXSBJPJWJSLQJ_CPWJSX,XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLSX,XLXSBJPJWJSLQJ_PJWLID,XLXSBJPJWJSLQJ_WHR,XLXSBJPJWJSLQJ_WHRID,XLXSBJPJWJSLQJ_WHSJ) values(:XLXSBJPJWJSLQJ_CPWJXX,:XLXSBJPJWJSLQJ_CPWJSX,:XLXSBJPJWJSLQJ_BJSLXX,:XLXSBJPJWJSLQJ_BJSLSX,:XLXSBJPJWJSLQJ_PJWLID,:XLXSBJPJWJSLQJ_WHR,:XLXSBJPJWJSLQJ_WHRID,:XLXSBJPJWJSLQJ_WHSJ)",
    DeleteSql = " delete from XLXSBJPJWJSLQJ where XLXSBJPJWJSLQJ_CPWJXX=:XLXSBJPJWJSLQJ_CPWJXX and XLXSBJPJWJSLQJ_CPWJSX=:XLXSBJPJWJSLQJ_CPWJSX and XLXSBJPJWJSLQJ_BJSLXX=:XLXSBJPJWJSLQJ_BJSLXX and XLXSBJPJWJSLQJ_BJSLSX=:XLXSBJPJWJSLQJ_BJSLSX")]

    public class CableQuoteRange : EntityManager
    {
        // One of four non-null key columns, default "0"; select and delete match on its current
        // value.
        private string _ProductDiameterMin;
		///<summary>
		///产品外径下限属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_CPWJXX", CtrlName = "OuterDiameterMin", Type = FieldType.Number, DbTitle = "产品外径下限", IsAllowNull = false, Length = 22, DefaultValue = "0", IsKey = true)]
		public string ProductDiameterMin
		{
			get{ return _ProductDiameterMin;}
			set{ _ProductDiameterMin =value;}
		}

 		// Mapped to the OLD_ alias that EntitySelSql returns next to the real column. Example: a
 		// row loaded with lower diameter 10 and edited to 12 is updated with
 		// XLXSBJPJWJSLQJ_CPWJXX=12 where the column equals 10. It is nullable, is not a key, and
 		// is not used by insert or delete.
 		private string _OriginalProductDiameterMin;
		///<summary>
		///原产品外径下限属性:
		///</summary>
		[ColumnMap(DbField = "OLD_XLXSBJPJWJSLQJ_CPWJXX", CtrlName = "OldOuterDiameterMin", Type = FieldType.Number, DbTitle = "原产品外径下限", IsAllowNull = true, Length = 22, DefaultValue = "0", IsKey = false)]
		public string OriginalProductDiameterMin
		{
			get{ return _OriginalProductDiameterMin;}
			set{ _OriginalProductDiameterMin =value;}
		}

 		// Key column; it keeps the same Number mapping, length and default as the lower bound.
 		private string _ProductDiameterMax;
		///<summary>
		///产品外径上限属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_CPWJSX", CtrlName = "OuterDiameterMax", Type = FieldType.Number, DbTitle = "产品外径上限", IsAllowNull = false, Length = 22, DefaultValue = "0", IsKey = true)]
		public string ProductDiameterMax
		{
			get{ return _ProductDiameterMax;}
			set{ _ProductDiameterMax =value;}
		}

 		// Supplies the OLD_ value that the update's WHERE clause uses for the upper diameter.
 		private string _OriginalProductDiameterMax;
		///<summary>
		///原产品外径上限属性:
		///</summary>
		[ColumnMap(DbField = "OLD_XLXSBJPJWJSLQJ_CPWJSX", CtrlName = "OldOuterDiameterMax", Type = FieldType.Number, DbTitle = "原产品外径上限", IsAllowNull = true, Length = 22, DefaultValue = "0", IsKey = false)]
		public string OriginalProductDiameterMax
		{
			get{ return _OriginalProductDiameterMax;}
			set{ _OriginalProductDiameterMax =value;}
		}

 		// Key column for the lower quantity bound, with a non-null rule and default "0".
 		private string _QuoteQuantityMin;
		///<summary>
		///报价数量下限属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_BJSLXX", CtrlName = "QuantityMin", Type = FieldType.Number, DbTitle = "报价数量下限", IsAllowNull = false, Length = 22, DefaultValue = "0", IsKey = true)]
		public string QuoteQuantityMin
		{
			get{ return _QuoteQuantityMin;}
			set{ _QuoteQuantityMin =value;}
		}

 		// Original quantity lower bound, read through the select alias and used only to locate the
 		// row on update.
 		private string _OriginalQuoteQuantityMin;
		///<summary>
		///原报价数量下限属性:
		///</summary>
		[ColumnMap(DbField = "OLD_XLXSBJPJWJSLQJ_BJSLXX", CtrlName = "OldQuantityMin", Type = FieldType.Number, DbTitle = "原报价数量下限", IsAllowNull = true, Length = 22, DefaultValue = "0", IsKey = false)]
		public string OriginalQuoteQuantityMin
		{
			get{ return _OriginalQuoteQuantityMin;}
			set{ _OriginalQuoteQuantityMin =value;}
		}

 		// Last of the four key columns; a duplicate set of all four bounds would address the same
 		// row.
 		private string _QuoteQuantityMax;
		///<summary>
		///报价数量上限属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_BJSLSX", CtrlName = "QuantityMax", Type = FieldType.Number, DbTitle = "报价数量上限", IsAllowNull = false, Length = 22, DefaultValue = "0", IsKey = true)]
		public string QuoteQuantityMax
		{
			get{ return _QuoteQuantityMax;}
			set{ _QuoteQuantityMax =value;}
		}

 		// Original quantity upper bound for the update's WHERE clause; insert and delete ignore
 		// it.
 		private string _OriginalQuoteQuantityMax;
		///<summary>
		///原报价数量上限属性:
		///</summary>
		[ColumnMap(DbField = "OLD_XLXSBJPJWJSLQJ_BJSLSX", CtrlName = "OldQuantityMax", Type = FieldType.Number, DbTitle = "原报价数量上限", IsAllowNull = true, Length = 22, DefaultValue = "0", IsKey = false)]
		public string OriginalQuoteQuantityMax
		{
			get{ return _OriginalQuoteQuantityMax;}
			set{ _OriginalQuoteQuantityMax =value;}
		}

 		// Nullable string of up to 20 characters, bound to ReelMaterialSelect. It is the only
 		// column outside the key and the maintenance fields that insert and update write.
 		private string _ReelMaterialId;
		///<summary>
		///盘具物料属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_PJWLID", CtrlName = "ReelMaterialSelect", Type = FieldType.String, DbTitle = "盘具物料", IsAllowNull = true, Length = 20, DefaultValue = "", IsKey = false)]
		public string ReelMaterialId
		{
			get{ return _ReelMaterialId;}
			set{ _ReelMaterialId =value;}
		}

 		// Maintainer name of up to 30 characters, bound to txtWHR and written alongside the ID and
 		// time below.
 		private string _MaintainedBy;
		///<summary>
		///维护人属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", IsAllowNull = true, Length = 30, DefaultValue = "", IsKey = false)]
		public string MaintainedBy
		{
			get{ return _MaintainedBy;}
			set{ _MaintainedBy =value;}
		}

 		// Declared as a Number column of length 10 but held as a string with an empty default.
 		private string _MaintainedById;
		///<summary>
		///维护人ID属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_WHRID", CtrlName = "txtWHRID", Type = FieldType.Number, DbTitle = "维护人ID", IsAllowNull = true, Length = 10, DefaultValue = "", IsKey = false)]
		public string MaintainedById
		{
			get{ return _MaintainedById;}
			set{ _MaintainedById =value;}
		}

 		// Declared as a DateTime column but held as a string, with an empty default and a length
 		// of 18.
 		private string _MaintainedAt;
		///<summary>
		///维护时间属性:
		///</summary>
		[ColumnMap(DbField = "XLXSBJPJWJSLQJ_WHSJ", CtrlName = "ModifiedTime", Type = FieldType.DateTime, DbTitle = "维护时间", IsAllowNull = true, Length = 18, DefaultValue = "", IsKey = false)]
		public string MaintainedAt
		{
			get{ return _MaintainedAt;}
			set{ _MaintainedAt =value;}
		}


    }
}

/*
 * Binds one row of table XLXSBJFL in database DBERP to an entity object and adds three static text
 * helpers. The class attribute holds the statements for listing, loading one row, inserting,
 * updating and deleting. Each string property carries column metadata whose DbField names match
 * the named parameters in those statements. The single-row select returns the key a second time as
 * OLDBJFLID, and the update matches on that old value, so an update can also change the category
 * ID. The helpers map hex colour codes to Chinese colour names and translate a formula between
 * factor codes and display names by plain text replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraraRia.N_MODEL.Dao;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;


namespace BraraRia.CableSalesQuote
{
	// Every ":NAME" bind parameter in these statements must match a property's DbField name.
	// Adding or renaming a column therefore means editing the property and each statement that
	// lists it, or the statements and the entity drift apart. QuerySelSql ends in "where 1=1" so
	// that conditions can be appended as "and ..." with no special case for the first one.
	// UpdateSql writes :XLXSBJFL_BJFLID in its set list but filters on :OLDBJFLID. This lets a row
	// whose ID was edited in memory still be found under the ID it had when it was loaded.
	// DeleteSql filters on the current ID.
	[TableMap(DB = "DBERP", DbTableName = "XLXSBJFL", Umid = 100860023, IsWorkFlow = false, UseWhr = true, IsAttach = true,
        DOCGRPIDFieldName = "XLXSBJFL_JGMBGRPID", DOCFJSFieldName = "XLXSBJFL_JGMBFJS",
		QuerySelSql=" select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_BJFLTZM,XLXSBJFL_XSXH,XLXSBJFL_JGBTJYSS,XLXSBJFL_JGBIDS,XLXSBJFL_XSQYIDS, " 
+ " XLXSBJFL_CPMLID,XLXSBJFL_SDJGBCLHQFW,XLXSBJFL_XSJGBJJ, XLXSBJFL_XSJGBBJJCE, XLXSBJFL_BJJCLLX,XLXSBJFL_TZCLHQ,XLXSBJFL_TZJGBBJ,XLXSBJFL_TZBJBJBB,XLXSBJFL_TZBJDHQLJ,XLXSBJFL_TZBJ, " 
+ " XLXSBJFL_ZDXJQZBJDFL,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,XLXSBJFL_JLRBJCP,XLXSBJFL_JGBBJBM,XLXSBJFL_BJDHQLJBM,XLXSBJFL_BJBM,XLXSBJFL_BABZFGDY,XLXSBJFL_JJZJGBXH, "
+ "XLXSBJFL_BJDHQLY,XLXSBJFL_LJJCLLX,XLXSBJFL_BJLJJCLLX,XLXSBJFL_XHGGYMHJS,XLXSBJFL_XSTZZDXJ,XLXSBJFL_ABJDHQJSBJ, "
+ " XLXSBJFL_XSTZCPBJ,XLXSBJFL_XSTZBJJE,XLXSBJFL_XTCPBJYZ,XLXSBJFL_TLJTZGXQTCL,XLXSBJFL_XSCPBJXJ, "
+ "XLXSBJFL_BJCPFZJS,XLXSBJFL_XHABJCSDP,XLXSBJFL_LJJCLPLTJFW,XLXSBJFL_XSYXJ,XLXSBJFL_XSYZ,XLXSBJFL_XSFBH,XLXSBJFL_XSYSCP,"
+ "XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_JLBJDHQ,XLXSBJFL_YXJJCLLX,XLXSBJFL_XSYLRYZID,XLXSBJFL_XSYKJJGHJ,XLXSBJFL_XSYKJJGLM, "
+ "XLXSBJFL_QYRQ,XLXSBJFL_TYBZ,XLXSBJFL_TYRQ,XLXSBJFL_BZ,XLXSBJFL_WHR,XLXSBJFL_WHRID,XLXSBJFL_WHSJ,XLXSBJFL_MRCKC, "
+ "XLXSBJFL_MXBH,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID,XLXSBJFL_ZLGZCLS,XLXSBJFL_BJDYBJTXS,XLXSBJFL_BJQSTXS,XLXSBJFL_ZDXJJCLXX,XLXSBJFL_ZDXJJCLTXS,"
+ "XLXSBJFL_CPBJMRXSWS,XLXSBJFL_TZWLHQ,XLXSBJFL_XSZDXJ,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JMBGSYZID,XLXSBJFL_JGMBGRPID from XLXSBJFL where 1=1",
		EntitySelSql="select XLXSBJFL_BJFLID, XLXSBJFL_BJFLID as OLDBJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_BJFLTZM,XLXSBJFL_XSXH,XLXSBJFL_JGBTJYSS,XLXSBJFL_JGBIDS,XLXSBJFL_XSQYIDS, "
+ "XLXSBJFL_CPMLID,XLXSBJFL_SDJGBCLHQFW,XLXSBJFL_XSJGBJJ,XLXSBJFL_XSJGBBJJCE,XLXSBJFL_BJJCLLX,XLXSBJFL_TZCLHQ,XLXSBJFL_TZBJBJBB,XLXSBJFL_TZJGBBJ,XLXSBJFL_TZBJDHQLJ,XLXSBJFL_TZBJ, "
+ "XLXSBJFL_ZDXJQZBJDFL,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,XLXSBJFL_JLRBJCP,XLXSBJFL_JGBBJBM,XLXSBJFL_BJDHQLJBM,XLXSBJFL_BJBM,XLXSBJFL_BABZFGDY,XLXSBJFL_JJZJGBXH, "
+ "XLXSBJFL_BJDHQLY,XLXSBJFL_LJJCLLX,XLXSBJFL_BJLJJCLLX,XLXSBJFL_XHGGYMHJS,XLXSBJFL_XSTZZDXJ,XLXSBJFL_ABJDHQJSBJ, "
+ "XLXSBJFL_XSTZCPBJ,XLXSBJFL_XSTZBJJE,XLXSBJFL_XTCPBJYZ,XLXSBJFL_TLJTZGXQTCL,XLXSBJFL_XSCPBJXJ, "
+ "XLXSBJFL_BJCPFZJS,XLXSBJFL_XHABJCSDP,XLXSBJFL_LJJCLPLTJFW,XLXSBJFL_XSYXJ,XLXSBJFL_XSYZ,XLXSBJFL_XSFBH,XLXSBJFL_XSYSCP,"
+ "XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_JLBJDHQ,XLXSBJFL_YXJJCLLX,XLXSBJFL_XSYLRYZID,XLXSBJFL_XSYKJJGHJ,XLXSBJFL_XSYKJJGLM, "
+ "XLXSBJFL_QYRQ,XLXSBJFL_TYBZ,XLXSBJFL_TYRQ,XLXSBJFL_BZ,XLXSBJFL_WHR,XLXSBJFL_WHRID,XLXSBJFL_WHSJ,XLXSBJFL_MRCKC, "
+ "XLXSBJFL_MXBH,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID,XLXSBJFL_ZLGZCLS,XLXSBJFL_BJDYBJTXS,XLXSBJFL_BJQSTXS,XLXSBJFL_ZDXJJCLXX,XLXSBJFL_ZDXJJCLTXS,"
+ "XLXSBJFL_CPBJMRXSWS,XLXSBJFL_TZWLHQ,XLXSBJFL_XSZDXJ,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JMBGSYZID,XLXSBJFL_JGMBGRPID  from XLXSBJFL where XLXSBJFL_BJFLID=:XLXSBJFL_BJFLID",
		UpdateSql=" update XLXSBJFL set XLXSBJFL_BJFLID=:XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC=:XLXSBJFL_BJFLMC,XLXSBJFL_XSXH=:XLXSBJFL_XSXH,XLXSBJFL_JGBTJYSS=:XLXSBJFL_JGBTJYSS,XLXSBJFL_JGBIDS=:XLXSBJFL_JGBIDS,XLXSBJFL_XSQYIDS=:XLXSBJFL_XSQYIDS, " 
+ " XLXSBJFL_CPMLID=:XLXSBJFL_CPMLID,XLXSBJFL_SDJGBCLHQFW=:XLXSBJFL_SDJGBCLHQFW,XLXSBJFL_XSJGBJJ=:XLXSBJFL_XSJGBJJ,XLXSBJFL_XSJGBBJJCE=:XLXSBJFL_XSJGBBJJCE,XLXSBJFL_BJJCLLX=:XLXSBJFL_BJJCLLX,XLXSBJFL_TZCLHQ=:XLXSBJFL_TZCLHQ,XLXSBJFL_ABJDHQJSBJ=:XLXSBJFL_ABJDHQJSBJ, " 
+ " XLXSBJFL_TZJGBBJ=:XLXSBJFL_TZJGBBJ,XLXSBJFL_TZBJ=:XLXSBJFL_TZBJ,XLXSBJFL_TZBJDHQLJ=:XLXSBJFL_TZBJDHQLJ,XLXSBJFL_ZDXJQZBJDFL=:XLXSBJFL_ZDXJQZBJDFL, "
+ " XLXSBJFL_ZDXJGS=:XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS=:XLXSBJFL_JSJGS,XLXSBJFL_LJJCLLX=:XLXSBJFL_LJJCLLX,XLXSBJFL_BJLJJCLLX=:XLXSBJFL_BJLJJCLLX,XLXSBJFL_XHGGYMHJS=:XLXSBJFL_XHGGYMHJS,XLXSBJFL_XSTZZDXJ=:XLXSBJFL_XSTZZDXJ,XLXSBJFL_BABZFGDY=:XLXSBJFL_BABZFGDY, " 
+ " XLXSBJFL_BJDHQLY=:XLXSBJFL_BJDHQLY,XLXSBJFL_XSTZCPBJ=:XLXSBJFL_XSTZCPBJ,XLXSBJFL_XSTZBJJE=:XLXSBJFL_XSTZBJJE,XLXSBJFL_XTCPBJYZ=:XLXSBJFL_XTCPBJYZ,XLXSBJFL_TLJTZGXQTCL=:XLXSBJFL_TLJTZGXQTCL,XLXSBJFL_JJZJGBXH=:XLXSBJFL_JJZJGBXH, "
+ "XLXSBJFL_BJCPFZJS=:XLXSBJFL_BJCPFZJS,XLXSBJFL_XHABJCSDP=:XLXSBJFL_XHABJCSDP,XLXSBJFL_LJJCLPLTJFW=:XLXSBJFL_LJJCLPLTJFW,XLXSBJFL_XSYXJ=:XLXSBJFL_XSYXJ,"
+ "XLXSBJFL_XSYZ=:XLXSBJFL_XSYZ,XLXSBJFL_XSFBH=:XLXSBJFL_XSFBH,XLXSBJFL_XSYSCP=:XLXSBJFL_XSYSCP,XLXSBJFL_JLRBJCP=:XLXSBJFL_JLRBJCP,"
+ "XLXSBJFL_JGBBJBM=:XLXSBJFL_JGBBJBM,XLXSBJFL_BJDHQLJBM=:XLXSBJFL_BJDHQLJBM,XLXSBJFL_BJBM=:XLXSBJFL_BJBM, "
+ " XLXSBJFL_JYF=:XLXSBJFL_JYF,XLXSBJFL_YFWLID=:XLXSBJFL_YFWLID,XLXSBJFL_BJHYF=:XLXSBJFL_BJHYF,XLXSBJFL_JLBJDHQ=:XLXSBJFL_JLBJDHQ,XLXSBJFL_YXJJCLLX=:XLXSBJFL_YXJJCLLX,XLXSBJFL_XSYLRYZID=:XLXSBJFL_XSYLRYZID,XLXSBJFL_XSYKJJGHJ=:XLXSBJFL_XSYKJJGHJ,XLXSBJFL_XSYKJJGLM=:XLXSBJFL_XSYKJJGLM, " 
+ " XLXSBJFL_QYRQ=:XLXSBJFL_QYRQ,XLXSBJFL_TYBZ=:XLXSBJFL_TYBZ,XLXSBJFL_TYRQ=:XLXSBJFL_TYRQ,XLXSBJFL_BJFLTZM=:XLXSBJFL_BJFLTZM,XLXSBJFL_TZBJBJBB=:XLXSBJFL_TZBJBJBB,\r\n"
+ "XLXSBJFL_BZ=:XLXSBJFL_BZ, XLXSBJFL_WHR=:XLXSBJFL_WHR,XLXSBJFL_WHRID=:XLXSBJFL_WHRID,XLXSBJFL_WHSJ=:XLXSBJFL_WHSJ,XLXSBJFL_MRCKC=:XLXSBJFL_MRCKC,XLXSBJFL_XSCPBJXJ=:XLXSBJFL_XSCPBJXJ, \r\n"
+ "XLXSBJFL_MXBH=:XLXSBJFL_MXBH,XLXSBJFL_TBJCLID=:XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID=:XLXSBJFL_LBJCLID,XLXSBJFL_ZLGZCLS=:XLXSBJFL_ZLGZCLS,XLXSBJFL_BJDYBJTXS=:XLXSBJFL_BJDYBJTXS,XLXSBJFL_BJQSTXS=:XLXSBJFL_BJQSTXS,XLXSBJFL_ZDXJJCLXX=:XLXSBJFL_ZDXJJCLXX,XLXSBJFL_ZDXJJCLTXS=:XLXSBJFL_ZDXJJCLTXS,\r\n"
+ "XLXSBJFL_CPBJMRXSWS=:XLXSBJFL_CPBJMRXSWS,XLXSBJFL_TZWLHQ=:XLXSBJFL_TZWLHQ,XLXSBJFL_XSZDXJ=:XLXSBJFL_XSZDXJ,XLXSBJFL_ZDXJJCLLX=:XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JMBGSYZID=:XLXSBJFL_JMBGSYZID,XLXSBJFL_JGMBGRPID=:XLXSBJFL_JGMBGRPID  " 
+ " where XLXSBJFL_BJFLID=:OLDBJFLID ",
		InsertSql="  insert into XLXSBJFL(XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_BJFLTZM,XLXSBJFL_XSXH,XLXSBJFL_JGBTJYSS,XLXSBJFL_JGBIDS,XLXSBJFL_XSQYIDS, " 
+ " XLXSBJFL_CPMLID,XLXSBJFL_SDJGBCLHQFW,XLXSBJFL_XSJGBJJ,XLXSBJFL_XSJGBBJJCE,XLXSBJFL_BJJCLLX,XLXSBJFL_TZCLHQ,XLXSBJFL_TZJGBBJ,XLXSBJFL_TZBJDHQLJ,XLXSBJFL_TZBJ,XLXSBJFL_JGBBJBM,XLXSBJFL_BJDHQLJBM,XLXSBJFL_BJBM, "  
+ " XLXSBJFL_ZDXJQZBJDFL,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,XLXSBJFL_JLRBJCP,XLXSBJFL_BABZFGDY,XLXSBJFL_JJZJGBXH,XLXSBJFL_TZBJBJBB, "
+ "XLXSBJFL_BJDHQLY,XLXSBJFL_LJJCLLX,XLXSBJFL_BJLJJCLLX,XLXSBJFL_XHGGYMHJS,XLXSBJFL_XSTZZDXJ,XLXSBJFL_ABJDHQJSBJ,XLXSBJFL_XSCPBJXJ,"
+ " XLXSBJFL_XSTZCPBJ,XLXSBJFL_XSTZBJJE,XLXSBJFL_XTCPBJYZ,XLXSBJFL_TLJTZGXQTCL,XLXSBJFL_YXJJCLLX,XLXSBJFL_XSYLRYZID,XLXSBJFL_XSYKJJGHJ,XLXSBJFL_XSYKJJGLM, "
+ "XLXSBJFL_BJCPFZJS,XLXSBJFL_XHABJCSDP,XLXSBJFL_LJJCLPLTJFW,XLXSBJFL_XSYXJ,XLXSBJFL_XSYZ,XLXSBJFL_XSFBH,XLXSBJFL_XSYSCP,XLXSBJFL_JLBJDHQ, "
+ "XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_XSZDXJ,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JMBGSYZID,XLXSBJFL_JGMBGRPID, "
+ "XLXSBJFL_QYRQ,XLXSBJFL_TYBZ,XLXSBJFL_TYRQ,XLXSBJFL_BZ,XLXSBJFL_WHR,XLXSBJFL_WHRID,XLXSBJFL_WHSJ,XLXSBJFL_MRCKC,XLXSBJFL_MXBH,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID,XLXSBJFL_ZLGZCLS,XLXSBJFL_BJDYBJTXS,XLXSBJFL_BJQSTXS,XLXSBJFL_ZDXJJCLXX,XLXSBJFL_ZDXJJCLTXS,XLXSBJFL_CPBJMRXSWS,XLXSBJFL_TZWLHQ) \r\n"
+ "values(:XLXSBJFL_BJFLID,:XLXSBJFL_BJFLMC,:XLXSBJFL_BJFLTZM,:XLXSBJFL_XSXH,:XLXSBJFL_JGBTJYSS,:XLXSBJFL_JGBIDS,:XLXSBJFL_XSQYIDS, " 
+ " :XLXSBJFL_CPMLID,:XLXSBJFL_SDJGBCLHQFW,:XLXSBJFL_XSJGBJJ,:XLXSBJFL_XSJGBBJJCE,:XLXSBJFL_BJJCLLX,:XLXSBJFL_TZCLHQ,:XLXSBJFL_TZJGBBJ,:XLXSBJFL_TZBJDHQLJ,:XLXSBJFL_TZBJ,:XLXSBJFL_JGBBJBM,:XLXSBJFL_BJDHQLJBM,:XLXSBJFL_BJBM, "  
+ " :XLXSBJFL_ZDXJQZBJDFL,:XLXSBJFL_ZDXJGS,:XLXSBJFL_JSJGS,:XLXSBJFL_JLRBJCP,:XLXSBJFL_BABZFGDY,:XLXSBJFL_JJZJGBXH,:XLXSBJFL_TZBJBJBB, "
+ ":XLXSBJFL_BJDHQLY,:XLXSBJFL_LJJCLLX,:XLXSBJFL_BJLJJCLLX,:XLXSBJFL_XHGGYMHJS,:XLXSBJFL_XSTZZDXJ,:XLXSBJFL_ABJDHQJSBJ,:XLXSBJFL_XSCPBJXJ, "
+ " :XLXSBJFL_XSTZCPBJ,:XLXSBJFL_XSTZBJJE,:XLXSBJFL_XTCPBJYZ,:XLXSBJFL_TLJTZGXQTCL,:XLXSBJFL_YXJJCLLX,:XLXSBJFL_XSYLRYZID,:XLXSBJFL_XSYKJJGHJ,:XLXSBJFL_XSYKJJGLM, "
+ ":XLXSBJFL_BJCPFZJS,:XLXSBJFL_XHABJCSDP,:XLXSBJFL_LJJCLPLTJFW,:XLXSBJFL_XSYXJ,:XLXSBJFL_XSYZ,:XLXSBJFL_XSFBH,:XLXSBJFL_XSYSCP,:XLXSBJFL_JLBJDHQ, " 
+ ":XLXSBJFL_JYF,:XLXSBJFL_YFWLID,:XLXSBJFL_BJHYF,:XLXSBJFL_XSZDXJ,:XLXSBJFL_ZDXJJCLLX,:XLXSBJFL_JMBGSYZID,:XLXSBJFL_JGMBGRPID, "
+ ":XLXSBJFL_QYRQ,:XLXSBJFL_TYBZ,:XLXSBJFL_TYRQ,:XLXSBJFL_BZ, "
+ "  :XLXSBJFL_WHR,:XLXSBJFL_WHRID,:XLXSBJFL_WHSJ, :XLXSBJFL_MRCKC,:XLXSBJFL_MXBH,:XLXSBJFL_TBJCLID,:XLXSBJFL_LBJCLID,:XLXSBJFL_ZLGZCLS,:XLXSBJFL_BJDYBJTXS,:XLXSBJFL_BJQSTXS,:XLXSBJFL_ZDXJJCLXX,:XLXSBJFL_ZDXJJCLTXS,:XLXSBJFL_CPBJMRXSWS,:XLXSBJFL_TZWLHQ)",
		DeleteSql=" delete from XLXSBJFL where XLXSBJFL_BJFLID=:XLXSBJFL_BJFLID "
		)]
	
	public class QuotationCategoryEntity:EntityManager
	{

		#region 字段列表
		// Primary key of the category row, at most 8 characters and not nullable. It is the only
		// column in the where clauses of EntitySelSql and DeleteSql.
		private string _XLXSBJFL_BJFLID;
		[ColumnMap(DbField="XLXSBJFL_BJFLID", CtrlName="txtBJFLID", DbTitle="报价分类号", Type=FieldType.String, DefaultValue="", IsAllowNull=false,IsKey=true,Length=8)]
		public string XLXSBJFL_BJFLID
		{
			set{ _XLXSBJFL_BJFLID=value;}
			get{return _XLXSBJFL_BJFLID;}
		}		

		// Has no column of its own: EntitySelSql fills it by selecting XLXSBJFL_BJFLID again under
		// the alias OLDBJFLID. UpdateSql uses it as the where key. For example, if a row is loaded
		// with ID "A001" and the user changes the ID to "A002", the update sets the ID to "A002"
		// where the ID is "A001". If this value is never loaded, for instance on an object built
		// for insert, the update's where clause has no old ID to match.
		private string _OLDBJFLID;
		// FieldType.String and IsAllowNull=true let this helper value skip the checks applied to
		// real columns.
		[ColumnMap(DbField="OLDBJFLID", CtrlName="txtOLDBJFLID", DbTitle="报价分类号", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=8)]
		public string OLDBJFLID
		{
			set{ _OLDBJFLID=value;}
			get{return _OLDBJFLID;}
		}		

				
		// Display order. It is declared as FieldType.Number but held as a string like every
		// property here, with the text "0" as its default, so any numeric use has to parse it
		// first.
		private string _XLXSBJFL_XSXH;
		[ColumnMap(DbField="XLXSBJFL_XSXH", CtrlName="txtXSXH", DbTitle="显示序号", Type=FieldType.Number, DefaultValue="0", IsAllowNull=false,IsKey=false,Length=22)]
		public string XLXSBJFL_XSXH
		{
			set{ _XLXSBJFL_XSXH=value;}
			get{return _XLXSBJFL_XSXH;}
		}		

		// Category name, up to 30 characters and nullable, unlike the key and XLXSBJFL_MXBH, which
		// are the only columns in this class that are not nullable besides the maintenance time.
		private string _XLXSBJFL_BJFLMC;
		[ColumnMap(DbField="XLXSBJFL_BJFLMC", CtrlName="txtBJFLMC", DbTitle="报价分类名称", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
		public string XLXSBJFL_BJFLMC
		{
			set{ _XLXSBJFL_BJFLMC=value;}
			get{return _XLXSBJFL_BJFLMC;}
		}		
		// Category code of up to 10 characters. It is read, inserted and updated along with the
		// other columns, with no special handling in this class.
		private string _XLXSBJFL_BJFLTZM;
		[ColumnMap(DbField="XLXSBJFL_BJFLTZM", CtrlName="txtBJFLTZM", DbTitle="报价分类特征码", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_BJFLTZM
		{
			set{ _XLXSBJFL_BJFLTZM=value;}
			get{return _XLXSBJFL_BJFLTZM;}
		}		
 
		// Required 3-character code chosen from a combo box (cbx prefix). It is not nullable, so
		// it has to be set before an insert can satisfy the mapping.
		private string _XLXSBJFL_MXBH;
		[ColumnMap(DbField="XLXSBJFL_MXBH", CtrlName="cbxMXBH", DbTitle="价格表类型", Type=FieldType.String, DefaultValue="", IsAllowNull=false,IsKey=false,Length=3)]
		public string XLXSBJFL_MXBH
		{
			set{ _XLXSBJFL_MXBH=value;}
			get{return _XLXSBJFL_MXBH;}
		}		

		// Multi-select fields keep every chosen value in one string of at most 250 characters, so a
		// long selection can go over the column length.
		private string _XLXSBJFL_JGBTJYSS;
		[ColumnMap(DbField="XLXSBJFL_JGBTJYSS", CtrlName="cbxJGBTJYSS", DbTitle="价格表调价因素", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
		public string XLXSBJFL_JGBTJYSS
		{
			set{ _XLXSBJFL_JGBTJYSS=value;}
			get{return _XLXSBJFL_JGBTJYSS;}
		}		

		private string _XLXSBJFL_JGBIDS;
		[ColumnMap(DbField="XLXSBJFL_JGBIDS", CtrlName="cbxJGBIDS", DbTitle="适用价格表", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
		public string XLXSBJFL_JGBIDS
		{
			set{ _XLXSBJFL_JGBIDS=value;}
			get{return _XLXSBJFL_JGBIDS;}
		}		

		private string _XLXSBJFL_XSQYIDS;
		[ColumnMap(DbField="XLXSBJFL_XSQYIDS", CtrlName="cbxXSQYIDS", DbTitle="适用销售区域", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
		public string XLXSBJFL_XSQYIDS
		{
			set{ _XLXSBJFL_XSQYIDS=value;}
			get{return _XLXSBJFL_XSQYIDS;}
		}		

		// Like the other FieldType.Boolean columns in this class, this holds a one-character flag
		// (Length 1) stored as a string, with "N" as its default.
		private string _XLXSBJFL_MRCKC;
		[ColumnMap(DbField="XLXSBJFL_MRCKC", CtrlName="chkMRCKC", DbTitle="默认查库存", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_MRCKC
		{
			set{ _XLXSBJFL_MRCKC=value;}
			get{return _XLXSBJFL_MRCKC;}
		}		
		// Colour setting of up to 10 characters. The hex codes recognised by GetColourMCByID
		// below, such as "#FF0000", are 7 characters long and fit in it.
		private string _XLXSBJFL_BJDYBJTXS;
		[ColumnMap(DbField="XLXSBJFL_BJDYBJTXS", CtrlName="txtBJDYBJTXS", DbTitle="报价低于表价提醒色", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_BJDYBJTXS
		{
			set{ _XLXSBJFL_BJDYBJTXS=value;}
			get{return _XLXSBJFL_BJDYBJTXS;}
		}	
		
		// Another 10-character colour setting of the same form as XLXSBJFL_BJDYBJTXS.
		private string _XLXSBJFL_BJQSTXS;
		[ColumnMap(DbField="XLXSBJFL_BJQSTXS", CtrlName="txtBJQSTXS", DbTitle="表价缺失提醒色", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_BJQSTXS
		{
			set{ _XLXSBJFL_BJQSTXS=value;}
			get{return _XLXSBJFL_BJQSTXS;}
		}		

		// Numeric lower bound kept as text, with the string "0" as its default. Unlike
		// XLXSBJFL_XSXH it gives Length 0 rather than a width.
		private string _XLXSBJFL_ZDXJJCLXX;
		[ColumnMap(DbField="XLXSBJFL_ZDXJJCLXX", CtrlName="txtZDXJJCLXX", DbTitle="最低限价价差率下限", Type=FieldType.Number, DefaultValue="0", IsAllowNull=true,IsKey=false,Length=0)]
		public string XLXSBJFL_ZDXJJCLXX
		{
			set{ _XLXSBJFL_ZDXJJCLXX=value;}
			get{return _XLXSBJFL_ZDXJJCLXX;}
		}		
		
		// Colour paired with the lower bound in XLXSBJFL_ZDXJJCLXX. It has the same 10-character
		// width as the other colour fields.
		private string _XLXSBJFL_ZDXJJCLTXS;
		[ColumnMap(DbField="XLXSBJFL_ZDXJJCLTXS", CtrlName="txtZDXJJCLTXS", DbTitle="超限提醒色", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_ZDXJJCLTXS
		{
			set{ _XLXSBJFL_ZDXJJCLTXS=value;}
			get{return _XLXSBJFL_ZDXJJCLTXS;}
		}			
 
		// Two-character code taken from a combo box.
		private string _XLXSBJFL_CPMLID;
		[ColumnMap(DbField="XLXSBJFL_CPMLID", CtrlName="cbxCPMLID", DbTitle="产品目录", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=2)]
		public string XLXSBJFL_CPMLID
		{
			set{ _XLXSBJFL_CPMLID=value;}
			get{return _XLXSBJFL_CPMLID;}
		}		

		private string _XLXSBJFL_SDJGBCLHQFW;
		[ColumnMap(DbField="XLXSBJFL_SDJGBCLHQFW", CtrlName="chkSDJGBCLHQFW", DbTitle="锁定价格表材料行情范围", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_SDJGBCLHQFW
		{
			set{ _XLXSBJFL_SDJGBCLHQFW=value;}
			get{return _XLXSBJFL_SDJGBCLHQFW;}
		}		

		private string _XLXSBJFL_XSJGBJJ;
		[ColumnMap(DbField="XLXSBJFL_XSJGBJJ", CtrlName="chkXSJGBJJ", DbTitle="显示价格表基价", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSJGBJJ
		{
			set{ _XLXSBJFL_XSJGBJJ=value;}
			get{return _XLXSBJFL_XSJGBJJ;}
		}		

		private string _XLXSBJFL_XSJGBBJJCE;
		[ColumnMap(DbField="XLXSBJFL_XSJGBBJJCE", CtrlName="chkXSJGBBJJCE", DbTitle="显示价格表表价价差额", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSJGBBJJCE
		{
			set{ _XLXSBJFL_XSJGBBJJCE=value;}
			get{return _XLXSBJFL_XSJGBBJJCE;}
		}		

		// One of several one-character formula-type codes picked from combo boxes. The others are
		// XLXSBJFL_YXJJCLLX, XLXSBJFL_LJJCLLX, XLXSBJFL_BJLJJCLLX and XLXSBJFL_ZDXJJCLLX. Each has
		// an empty default, so an unset choice is stored as an empty string or null rather than a
		// code.
		private string _XLXSBJFL_BJJCLLX;
		[ColumnMap(DbField="XLXSBJFL_BJJCLLX", CtrlName="cbxBJJCLLX", DbTitle="表价价差率公式", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_BJJCLLX
		{
			set{ _XLXSBJFL_BJJCLLX=value;}
			get{return _XLXSBJFL_BJJCLLX;}
		}		
		private string _XLXSBJFL_YXJJCLLX;
		[ColumnMap(DbField="XLXSBJFL_YXJJCLLX", CtrlName="cbxYXJJCLLX", DbTitle="意向价价差率公式", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_YXJJCLLX
		{
			set{ _XLXSBJFL_YXJJCLLX=value;}
			get{return _XLXSBJFL_YXJJCLLX;}
		}		

		// ID of up to 10 characters picked from a combo box whose control name (cbxLRYZ) differs
		// from the column suffix.
		private string _XLXSBJFL_XSYLRYZID;
		[ColumnMap(DbField="XLXSBJFL_XSYLRYZID", CtrlName="cbxLRYZ", DbTitle="录入因子", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_XSYLRYZID
		{
			set{ _XLXSBJFL_XSYLRYZID=value;}
			get{return _XLXSBJFL_XSYLRYZID;}
		}		

		// Up to 60 characters chosen in a combo box. This is twice the width of XLXSBJFL_XSYKJJGLM
		// below, so the two need not hold the same kind of value.
		private string _XLXSBJFL_XSYKJJGHJ;
		[ColumnMap(DbField="XLXSBJFL_XSYKJJGHJ", CtrlName="cbxKJJGHJ", DbTitle="可见价格环节", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=60)]
		public string XLXSBJFL_XSYKJJGHJ
		{
			set{ _XLXSBJFL_XSYKJJGHJ=value;}
			get{return _XLXSBJFL_XSYKJJGHJ;}
		}		

		private string _XLXSBJFL_XSYKJJGLM;
		[ColumnMap(DbField="XLXSBJFL_XSYKJJGLM", CtrlName="cbxKJJGLM", DbTitle="可见价格栏目", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
		public string XLXSBJFL_XSYKJJGLM
		{
			set{ _XLXSBJFL_XSYKJJGLM=value;}
			get{return _XLXSBJFL_XSYKJJGLM;}
		}		

		// Boolean flag with default "N". The neighbouring XLXSBJFL_TZWLHQ uses the same pattern.
		private string _XLXSBJFL_TZCLHQ;
		[ColumnMap(DbField="XLXSBJFL_TZCLHQ", CtrlName="chkTZCLHQ", DbTitle="调整材料行情", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TZCLHQ
		{
			set{ _XLXSBJFL_TZCLHQ=value;}
			get{return _XLXSBJFL_TZCLHQ;}
		}		
		
		private string _XLXSBJFL_TZWLHQ;
		[ColumnMap(DbField="XLXSBJFL_TZWLHQ", CtrlName="chkTZWLHQ", DbTitle="调整物料行情", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TZWLHQ
		{
			set{ _XLXSBJFL_TZWLHQ=value;}
			get{return _XLXSBJFL_TZWLHQ;}
		}			

		// Despite sitting among the flags, this is a one-character String code from a combo box
		// whose default is "1", not "N". XLXSBJFL_TZBJDHQLJ and XLXSBJFL_TZBJ below follow the
		// same rule.
		private string _XLXSBJFL_TZJGBBJ;
		[ColumnMap(DbField="XLXSBJFL_TZJGBBJ", CtrlName="cbxTZJGBBJ", DbTitle="调整价格表表价", Type=FieldType.String, DefaultValue="1", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TZJGBBJ
		{
			set{ _XLXSBJFL_TZJGBBJ=value;}
			get{return _XLXSBJFL_TZJGBBJ;}
		}	
		private string _XLXSBJFL_TZBJBJBB;
		[ColumnMap(DbField="XLXSBJFL_TZBJBJBB", CtrlName="chkTZBJBJBB", DbTitle="调整表价报价不变", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TZBJBJBB
		{
			set{ _XLXSBJFL_TZBJBJBB=value;}
			get{return _XLXSBJFL_TZBJBJBB;}
		}	
 		private string _XLXSBJFL_TZBJDHQLJ;
		[ColumnMap(DbField="XLXSBJFL_TZBJDHQLJ", CtrlName="cbxTZBJDHQLJ", DbTitle="调整报价单行情料价", Type=FieldType.String, DefaultValue="1", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TZBJDHQLJ
		{
			set{ _XLXSBJFL_TZBJDHQLJ=value;}
			get{return _XLXSBJFL_TZBJDHQLJ;}
		}	
		private string _XLXSBJFL_TZBJ;
		[ColumnMap(DbField="XLXSBJFL_TZBJ", CtrlName="cbxTZBJ", DbTitle="调整报价", Type=FieldType.String, DefaultValue="1", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TZBJ
		{
			set{ _XLXSBJFL_TZBJ=value;}
			get{return _XLXSBJFL_TZBJ;}
		}	

		// One of three 30-character alias texts, together with XLXSBJFL_BJDHQLJBM and
		// XLXSBJFL_BJBM. All three are nullable with an empty default.
		private string _XLXSBJFL_JGBBJBM;
		[ColumnMap(DbField="XLXSBJFL_JGBBJBM", CtrlName="txtJGBBJBM", DbTitle="价格表表价别名", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
		public string XLXSBJFL_JGBBJBM
		{
			set{ _XLXSBJFL_JGBBJBM=value;}
			get{return _XLXSBJFL_JGBBJBM;}
		}		

		private string _XLXSBJFL_BJDHQLJBM;
		[ColumnMap(DbField="XLXSBJFL_BJDHQLJBM", CtrlName="txtBJDHQLJBM", DbTitle="报价单行情料价别名", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
		public string XLXSBJFL_BJDHQLJBM
		{
			set{ _XLXSBJFL_BJDHQLJBM=value;}
			get{return _XLXSBJFL_BJDHQLJBM;}
		}		

		private string _XLXSBJFL_BJBM;
		[ColumnMap(DbField="XLXSBJFL_BJBM", CtrlName="txtBJBM", DbTitle="报价别名", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
		public string XLXSBJFL_BJBM
		{
			set{ _XLXSBJFL_BJBM=value;}
			get{return _XLXSBJFL_BJBM;}
		}
		
		// Ten-character value chosen in a combo box. It is wider than the 8-character category
		// key.
		private string _XLXSBJFL_ZDXJQZBJDFL;
		[ColumnMap(DbField="XLXSBJFL_ZDXJQZBJDFL", CtrlName="cbxZDXJQZBJDFL", DbTitle="最低限价取自报价的分类", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_ZDXJQZBJDFL
		{
			set{ _XLXSBJFL_ZDXJQZBJDFL=value;}
			get{return _XLXSBJFL_ZDXJQZBJDFL;}
		}	
		
		// Formula text of up to 250 characters. GetZDXJGSMC and GetZDXJGSBM below convert a
		// formula between its coded form and its display form by text replacement. The column's
		// limit applies to whichever form is stored.
		private string _XLXSBJFL_ZDXJGS;
		[ColumnMap(DbField="XLXSBJFL_ZDXJGS", CtrlName="txtValue", DbTitle="最低限价公式", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
		public string XLXSBJFL_ZDXJGS
		{
			set{ _XLXSBJFL_ZDXJGS=value;}
			get{return _XLXSBJFL_ZDXJGS;}
		}	
		
		// Second 250-character formula field, edited in its own text box (txtJSJGSValue) next to
		// XLXSBJFL_ZDXJGS's txtValue.
		private string _XLXSBJFL_JSJGS;
		[ColumnMap(DbField="XLXSBJFL_JSJGS", CtrlName="txtJSJGSValue", DbTitle="结算价公式", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
		public string XLXSBJFL_JSJGS
		{
			set{ _XLXSBJFL_JSJGS=value;}
			get{return _XLXSBJFL_JSJGS;}
		}	

		// One-character code from a combo box with an empty default.
		private string _XLXSBJFL_BJDHQLY;
		[ColumnMap(DbField="XLXSBJFL_BJDHQLY", CtrlName="cbxBJDHQLY", DbTitle="报价单行情来源", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_BJDHQLY
		{
			set{ _XLXSBJFL_BJDHQLY=value;}
			get{return _XLXSBJFL_BJDHQLY;}
		}	
		
		// Number of decimal places, held as text with default "0" and Length 0 like
		// XLXSBJFL_ZDXJJCLXX.
		private string _XLXSBJFL_CPBJMRXSWS;
		[ColumnMap(DbField="XLXSBJFL_CPBJMRXSWS", CtrlName="txtCPBJMRXSWS", DbTitle="报价默认小数位数", Type=FieldType.Number, DefaultValue="0", IsAllowNull=true,IsKey=false,Length=0)]
		public string XLXSBJFL_CPBJMRXSWS
		{
			set{ _XLXSBJFL_CPBJMRXSWS=value;}
			get{return _XLXSBJFL_CPBJMRXSWS;}
		}	
		
		private string _XLXSBJFL_BJCPFZJS;
		[ColumnMap(DbField="XLXSBJFL_BJCPFZJS", CtrlName="cbxBJCPFZJS", DbTitle="报价产品辅助检索", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_BJCPFZJS
		{
			set{ _XLXSBJFL_BJCPFZJS=value;}
			get{return _XLXSBJFL_BJCPFZJS;}
		}		
		private string _XLXSBJFL_BABZFGDY;
		[ColumnMap(DbField="XLXSBJFL_BABZFGDY", CtrlName="chkBABZFGDY", DbTitle="不按标准覆盖电压", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_BABZFGDY
		{
			set{ _XLXSBJFL_BABZFGDY=value;}
			get{return _XLXSBJFL_BABZFGDY;}
		}	

		private string _XLXSBJFL_JJZJGBXH;
		[ColumnMap(DbField="XLXSBJFL_JJZJGBXH", CtrlName="chkJJZJGBXH", DbTitle="仅加载价格型号", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_JJZJGBXH
		{
			set{ _XLXSBJFL_JJZJGBXH=value;}
			get{return _XLXSBJFL_JJZJGBXH;}
		}	
		
		private string _XLXSBJFL_XHABJCSDP;
		[ColumnMap(DbField="XLXSBJFL_XHABJCSDP", CtrlName="chkXHABJCSDP", DbTitle="型号按报价次数倒排", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XHABJCSDP
		{
			set{ _XLXSBJFL_XHABJCSDP=value;}
			get{return _XLXSBJFL_XHABJCSDP;}
		}		

		// Thirty-character selection from a combo box, wider than the one-character codes around
		// it.
		private string _XLXSBJFL_LJJCLPLTJFW;
		[ColumnMap(DbField="XLXSBJFL_LJJCLPLTJFW", CtrlName="cbxLJJCLPLTJFW", DbTitle="料价价差率批量调价范围", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
		public string XLXSBJFL_LJJCLPLTJFW
		{
			set{ _XLXSBJFL_LJJCLPLTJFW=value;}
			get{return _XLXSBJFL_LJJCLPLTJFW;}
		}		

		private string _XLXSBJFL_TLJTZGXQTCL;
		[ColumnMap(DbField="XLXSBJFL_TLJTZGXQTCL", CtrlName="chkTLJTZGXQTCL", DbTitle="铜铝价调整默认更新其他材料", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TLJTZGXQTCL
		{
			set{ _XLXSBJFL_TLJTZGXQTCL=value;}
			get{return _XLXSBJFL_TLJTZGXQTCL;}
		}		

		private string _XLXSBJFL_XSYXJ;
		[ColumnMap(DbField="XLXSBJFL_XSYXJ", CtrlName="chkXSYXJ", DbTitle="显示意向价", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSYXJ
		{
			set{ _XLXSBJFL_XSYXJ=value;}
			get{return _XLXSBJFL_XSYXJ;}
		}		

		private string _XLXSBJFL_XSYZ;
		[ColumnMap(DbField="XLXSBJFL_XSYZ", CtrlName="chkXSYZ", DbTitle="显示印字", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSYZ
		{
			set{ _XLXSBJFL_XSYZ=value;}
			get{return _XLXSBJFL_XSYZ;}
		}		

		private string _XLXSBJFL_XSFBH;
		[ColumnMap(DbField="XLXSBJFL_XSFBH", CtrlName="chkXSBH", DbTitle="显示包号", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSFBH
		{
			set{ _XLXSBJFL_XSFBH=value;}
			get{return _XLXSBJFL_XSFBH;}
		}		
		private string _XLXSBJFL_XSCPBJXJ;
		[ColumnMap(DbField="XLXSBJFL_XSCPBJXJ", CtrlName="chkXSCPBJXJ", DbTitle="显示产品报价限价", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSCPBJXJ
		{
			set{ _XLXSBJFL_XSCPBJXJ=value;}
			get{return _XLXSBJFL_XSCPBJXJ;}
		}		

		private string _XLXSBJFL_XSYSCP;
		[ColumnMap(DbField="XLXSBJFL_XSYSCP", CtrlName="chkXSYSCP", DbTitle="显示原产品", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSYSCP
		{
			set{ _XLXSBJFL_XSYSCP=value;}
			get{return _XLXSBJFL_XSYSCP;}
		}		
 
		private string _XLXSBJFL_XHGGYMHJS;
		[ColumnMap(DbField="XLXSBJFL_XHGGYMHJS", CtrlName="chkXHGGYMHJS", DbTitle="型号规格右模糊检索", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XHGGYMHJS
		{
			set{ _XLXSBJFL_XHGGYMHJS=value;}
			get{return _XLXSBJFL_XHGGYMHJS;}
		}		

		private string _XLXSBJFL_LJJCLLX;
		[ColumnMap(DbField="XLXSBJFL_LJJCLLX", CtrlName="cbxLJJCLLX", DbTitle="料价价差率类型", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_LJJCLLX
		{
			set{ _XLXSBJFL_LJJCLLX=value;}
			get{return _XLXSBJFL_LJJCLLX;}
		}		

		private string _XLXSBJFL_BJLJJCLLX;
		[ColumnMap(DbField="XLXSBJFL_BJLJJCLLX", CtrlName="cbxBJLJJCL", DbTitle="表价料价价差率公式", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_BJLJJCLLX
		{
			set{ _XLXSBJFL_BJLJJCLLX=value;}
			get{return _XLXSBJFL_BJLJJCLLX;}
		}		

		private string _XLXSBJFL_XSTZCPBJ;
		[ColumnMap(DbField="XLXSBJFL_XSTZCPBJ", CtrlName="chkXSTZCPBJ", DbTitle="显示调整报价", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSTZCPBJ
		{
			set{ _XLXSBJFL_XSTZCPBJ=value;}
			get{return _XLXSBJFL_XSTZCPBJ;}
		}		
		
		private string _XLXSBJFL_XSTZZDXJ;
		[ColumnMap(DbField="XLXSBJFL_XSTZZDXJ", CtrlName="chkXSTZZDXJ", DbTitle="显示调整最低限价", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSTZZDXJ
		{
			set{ _XLXSBJFL_XSTZZDXJ=value;}
			get{return _XLXSBJFL_XSTZZDXJ;}
		}			
		
		private string _XLXSBJFL_XSTZBJJE;
		[ColumnMap(DbField="XLXSBJFL_XSTZBJJE", CtrlName="chkXSTZBJJE", DbTitle="显示调整报价金额", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XSTZBJJE
		{
			set{ _XLXSBJFL_XSTZBJJE=value;}
			get{return _XLXSBJFL_XSTZBJJE;}
		}	
		
		// One-character code from a combo box whose control name (cbxBJYZJY) does not follow the
		// column suffix.
		private string _XLXSBJFL_XTCPBJYZ;
		[ColumnMap(DbField="XLXSBJFL_XTCPBJYZ", CtrlName="cbxBJYZJY", DbTitle="报价一致校验", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_XTCPBJYZ
		{
			set{ _XLXSBJFL_XTCPBJYZ=value;}
			get{return _XLXSBJFL_XTCPBJYZ;}
		}		

		// Material ID of up to 20 characters. XLXSBJFL_LBJCLID below has the same shape.
		private string _XLXSBJFL_TBJCLID;
		[ColumnMap(DbField="XLXSBJFL_TBJCLID", CtrlName="cbxTBJCLID", DbTitle="铜报价材料", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=20)]
		public string XLXSBJFL_TBJCLID
		{
			set{ _XLXSBJFL_TBJCLID=value;}
			get{return _XLXSBJFL_TBJCLID;}
		}

		private string _XLXSBJFL_LBJCLID;
		[ColumnMap(DbField="XLXSBJFL_LBJCLID", CtrlName="cbxLBJCLID", DbTitle="铝报价材料", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=20)]
		public string XLXSBJFL_LBJCLID
		{
			set{ _XLXSBJFL_LBJCLID=value;}
			get{return _XLXSBJFL_LBJCLID;}
		}
		
		// Flag with default "N". XLXSBJFL_YFWLID holds a 20-character material ID alongside it,
		// and XLXSBJFL_BJHYF is a further flag.
		private string _XLXSBJFL_JYF;
		[ColumnMap(DbField="XLXSBJFL_JYF", CtrlName="chkJYF", DbTitle="计运费", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_JYF
		{
			set{ _XLXSBJFL_JYF=value;}
			get{return _XLXSBJFL_JYF;}
		}	
		private string _XLXSBJFL_YFWLID;
		[ColumnMap(DbField="XLXSBJFL_YFWLID", CtrlName="cbxYFWLID", DbTitle="运费物料ID", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=20)]
		public string XLXSBJFL_YFWLID
		{
			set{ _XLXSBJFL_YFWLID=value;}
			get{return _XLXSBJFL_YFWLID;}
		}
		
 		private string _XLXSBJFL_BJHYF;
		[ColumnMap(DbField="XLXSBJFL_BJHYF", CtrlName="chkBJHYF", DbTitle="报价含运费", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_BJHYF
		{
			set{ _XLXSBJFL_BJHYF=value;}
			get{return _XLXSBJFL_BJHYF;}
		}	

		private string _XLXSBJFL_JLBJDHQ;
		[ColumnMap(DbField="XLXSBJFL_JLBJDHQ", CtrlName="chkJLBJDHQ", DbTitle="记录报价单行情", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_JLBJDHQ
		{
			set{ _XLXSBJFL_JLBJDHQ=value;}
			get{return _XLXSBJFL_JLBJDHQ;}
		}		
		
		private string _XLXSBJFL_ABJDHQJSBJ;
		[ColumnMap(DbField="XLXSBJFL_ABJDHQJSBJ", CtrlName="chkABJDHQJSBJ", DbTitle="按报价单行情计算表价", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_ABJDHQJSBJ
		{
			set{ _XLXSBJFL_ABJDHQJSBJ=value;}
			get{return _XLXSBJFL_ABJDHQJSBJ;}
		}

		// Up to 250 characters from a multi-select combo box, sharing the single-string storage
		// described for the other 250-character selection fields.
		private string _XLXSBJFL_ZLGZCLS;
		[ColumnMap(DbField="XLXSBJFL_ZLGZCLS", CtrlName="cbxZLGZCLS", DbTitle="重量关注材料", Type=FieldType.String, DefaultValue="", IsAllowNull=true, IsKey=false, Length=250)]
		public string XLXSBJFL_ZLGZCLS
		{
    		set{ _XLXSBJFL_ZLGZCLS=value;}
    		get{return _XLXSBJFL_ZLGZCLS;}
		}					
		
		private string _XLXSBJFL_ZDXJJCLLX;
		[ColumnMap(DbField="XLXSBJFL_ZDXJJCLLX", CtrlName="cbxZDXJJCLLX", DbTitle="最低限价价差率公式", Type=FieldType.String, DefaultValue="", IsAllowNull=true, IsKey=false, Length=1)]
		public string XLXSBJFL_ZDXJJCLLX
		{
    		set{ _XLXSBJFL_ZDXJJCLLX=value;}
    		get{return _XLXSBJFL_ZDXJJCLLX;}
		}			
		
		// Ten-character ID from a combo box, the same width as XLXSBJFL_XSYLRYZID.
		private string _XLXSBJFL_JMBGSYZID;
		[ColumnMap(DbField="XLXSBJFL_JMBGSYZID", CtrlName="cbxJMBGSYZID", DbTitle="截面比公式适用因子", Type=FieldType.String, DefaultValue="", IsAllowNull=true, IsKey=false, Length=10)]
		public string XLXSBJFL_JMBGSYZID
		{
    		set{ _XLXSBJFL_JMBGSYZID=value;}
    		get{return _XLXSBJFL_JMBGSYZID;}
		}			
		
		private string _XLXSBJFL_XSZDXJ;
		[ColumnMap(DbField="XLXSBJFL_XSZDXJ", CtrlName="chkXSDZXJ", DbTitle="显示最低限价", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true, IsKey=false, Length=1)]
		public string XLXSBJFL_XSZDXJ
		{
    		set{ _XLXSBJFL_XSZDXJ=value;}
    		get{return _XLXSBJFL_XSZDXJ;}
		}
 

		// Declared FieldType.DateTime but kept as a string of up to 10 characters. The maintenance
		// time XLXSBJFL_WHSJ allows 18, so the two need not be formatted the same way.
		private string _XLXSBJFL_QYRQ;
		[ColumnMap(DbField="XLXSBJFL_QYRQ", CtrlName="datQYSJ", DbTitle="启用日期", Type=FieldType.DateTime, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_QYRQ
		{
			set{ _XLXSBJFL_QYRQ=value;}
			get{return _XLXSBJFL_QYRQ;}
		}		

				
		// Unlike the other Boolean flags in this class, its default is the empty string, not "N".
		private string _XLXSBJFL_TYBZ;
		[ColumnMap(DbField="XLXSBJFL_TYBZ", CtrlName="chkTYBZ", DbTitle="停用标志", Type=FieldType.Boolean, DefaultValue="", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_TYBZ
		{
			set{ _XLXSBJFL_TYBZ=value;}
			get{return _XLXSBJFL_TYBZ;}
		}		

		private string _XLXSBJFL_TYRQ;
		[ColumnMap(DbField="XLXSBJFL_TYRQ", CtrlName="datTYSJ", DbTitle="停用日期", Type=FieldType.DateTime, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_TYRQ
		{
			set{ _XLXSBJFL_TYRQ=value;}
			get{return _XLXSBJFL_TYRQ;}
		}		

		private string _XLXSBJFL_BZ;
		[ColumnMap(DbField="XLXSBJFL_BZ", CtrlName="txtBZ", DbTitle="备注", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
		public string XLXSBJFL_BZ
		{
			set{ _XLXSBJFL_BZ=value;}
			get{return _XLXSBJFL_BZ;}
		}		

		private string _XLXSBJFL_JLRBJCP;
		[ColumnMap(DbField="XLXSBJFL_JLRBJCP", CtrlName="chkJLRBJCP", DbTitle="仅录入报价产品", Type=FieldType.Boolean, DefaultValue="N", IsAllowNull=true,IsKey=false,Length=1)]
		public string XLXSBJFL_JLRBJCP
		{
			set{ _XLXSBJFL_JLRBJCP=value;}
			get{return _XLXSBJFL_JLRBJCP;}
		}		

		// Name of up to 30 characters, paired with the 10-character ID in XLXSBJFL_WHRID. Like
		// every other column, both are written by the insert and update statements.
		private string _XLXSBJFL_WHR;
		[ColumnMap(DbField="XLXSBJFL_WHR", CtrlName="txtWHR", DbTitle="维护人", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
		public string XLXSBJFL_WHR
		{
			set{ _XLXSBJFL_WHR=value;}
			get{return _XLXSBJFL_WHR;}
		}		

		private string _XLXSBJFL_WHRID;
		[ColumnMap(DbField="XLXSBJFL_WHRID", CtrlName="txtWHRID", DbTitle="维护人ID", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_WHRID
		{
			set{ _XLXSBJFL_WHRID=value;}
			get{return _XLXSBJFL_WHRID;}
		}		

		// Maintenance time, stored as a string of up to 18 characters. It is not nullable and is
		// flagged IsKey, while the SQL where clauses above filter only on the category ID.
		private string _XLXSBJFL_WHSJ;
		[ColumnMap(DbField="XLXSBJFL_WHSJ", CtrlName="datWHSJ", DbTitle="维护时间", Type=FieldType.DateTime, DefaultValue="", IsAllowNull=false,IsKey=true,Length=18)]
		public string XLXSBJFL_WHSJ
		{
			set{ _XLXSBJFL_WHSJ=value;}
			get{return _XLXSBJFL_WHSJ;}
		}	
		
		// Column named by DOCGRPIDFieldName in the TableMap, which also sets IsAttach=true. Its
		// default is the text "0".
		private string _XLXSBJFL_JGMBGRPID;
		[ColumnMap(DbField="XLXSBJFL_JGMBGRPID", CtrlName="txtDOCGRPID", DbTitle="文档分组号", Type=FieldType.String, DefaultValue="0", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_JGMBGRPID
		{
			set{ _XLXSBJFL_JGMBGRPID=value;}
			get{return _XLXSBJFL_JGMBGRPID;}
		}
 
		// Column named by DOCFJSFieldName in the TableMap. It holds a count as a String with
		// default "0".
		private string _XLXSBJFL_JGMBFJS;
		[ColumnMap(DbField="XLXSBJFL_JGMBFJS" ,CtrlName="txtFJS",DbTitle="附件数",Type=FieldType.String, DefaultValue="0", IsAllowNull=true,IsKey=false,Length=10)]
		public string XLXSBJFL_JGMBFJS
		{
			set{ _XLXSBJFL_JGMBFJS=value;}
			get{return _XLXSBJFL_JGMBFJS;}
		}
		#endregion	
		
		
		// Returns the Chinese colour name for one of a fixed set of hex colour codes. It returns
		// the text "无" for "无" and an empty string for anything else.
		public static string GetColourMCByID(string sColorID)
		{
			string sColorMc = "";
			// Matching on a C# string switch is exact and case-sensitive. For example, "#FF0000"
			// gives "红色", but "#ff0000", " #FF0000" or a null argument all fall through to the
			// default.
			switch (sColorID)
			{
				case "#FFFFFF":
					sColorMc = "白色";
					break;
				case "#FF0000":
					sColorMc = "红色";
					break;
				case "#FF6262":
					sColorMc = "浅红色";
					break;
				case "#FF00FF":
					sColorMc = "紫红色";
					break;
				case "#FFFF00":
					sColorMc = "黄色";
					break;
				case "#F5DEB3":
					sColorMc = "浅黄色";
					break;
				case "#008000":
					sColorMc = "绿色";
					break;
				case "#00FFFF":
					sColorMc = "浅绿色";
					break;
				case "#0000FF":
					sColorMc = "蓝色";
					break;
				case "#8784F0":
					sColorMc = "浅蓝色";
					break;
				case "#F0FFFF":
					sColorMc = "天蓝色";
					break;
				case "#808000":
					sColorMc = "橄榄色";
					break;
				case "#800080":
					sColorMc = "紫色";
					break;
				case "#D4D0C8":
					sColorMc = "灰色";
					break;				
				// "无" is the only non-hex input that is recognised, and it maps to itself. A
				// caller can therefore tell a stored "no colour" choice apart from an unknown
				// code, which yields "".
				case "无":
					sColorMc = "无";
					break;
				default:
					sColorMc = "";
					break;
			}
			return sColorMc;
		}
		
		// Turns a formula written with factor codes into display text. It takes each code/name
		// pair from XLBJDUtils.GetALLYZIDDic plus five fixed pairs and replaces every occurrence
		// of the code with the name. GetZDXJGSBM goes the other way. The argument must not be
		// null, because at least the five fixed entries are always looped over and Replace is
		// called on it. An empty string comes back empty.
		public static string GetZDXJGSMC(string sZDXJGS)
		{
			string sZDXJGSMC = sZDXJGS;
			Dictionary<string,string > dicYZID = XLBJDUtils.GetALLYZIDDic();
			// Dictionary.Add throws ArgumentException if the dictionary returned by GetALLYZIDDic
			// already holds any of these five codes, so none of them may appear among its keys.
			dicYZID.Add("CLCB","成本");
			dicYZID.Add("JGBJJ","基价");
			dicYZID.Add("JGBBJ","表价");
			dicYZID.Add("CPBJ","报价");
			dicYZID.Add("ZDXJ","最低限价");
			// Replacement is ordinal and runs one key at a time on the text produced so far. If a
			// code occurs inside a longer code, it is replaced inside it as well. For example,
			// "CPBJ-JGBJJ" becomes "报价-基价" as long as no key from GetALLYZIDDic occurs in that
			// text first.
			foreach (KeyValuePair<string, string> item in dicYZID)
			{
				sZDXJGSMC = sZDXJGSMC.Replace(item.Key, item.Value);
			}
			return sZDXJGSMC;
		}
		
		// Reverse of GetZDXJGSMC: rewrites display names in a formula back to codes. It builds a
		// name-to-code dictionary from the same source plus the five fixed names, then replaces
		// each name with its code. For example, "报价*0.95" becomes "CPBJ*0.95". Like GetZDXJGSMC it
		// calls Replace on the argument, so it must not be null.
		public static string GetZDXJGSBM(string sZDXJGS)
		{
			string sZDXJGSBM = sZDXJGS;
			Dictionary<string, string> dicYZID = XLBJDUtils.GetALLYZIDDic();
			Dictionary<string, string> ddYZMC = new Dictionary<string, string>();
			ddYZMC.Clear();
			// Inverts code→name into name→code. When two codes share one name, only the first code
			// met in enumeration keeps the name. Such a name therefore always converts back to
			// that code, and converting to names and back can then change the formula.
			foreach (var sYZID in dicYZID.Keys)
			{
				if (!ddYZMC.ContainsKey(dicYZID[sYZID]))
				{
					ddYZMC.Add(dicYZID[sYZID], sYZID);
				}
			}
			// These Add calls throw ArgumentException if GetALLYZIDDic already maps some code to
			// one of these five names, because that name is then a key in ddYZMC.
			ddYZMC.Add("成本", "CLCB");
			ddYZMC.Add("基价", "JGBJJ");
			ddYZMC.Add("表价", "JGBBJ");
			ddYZMC.Add("报价", "CPBJ");
			ddYZMC.Add("最低限价", "ZDXJ");
			// Names from GetALLYZIDDic are replaced before the five fixed names, since they were
			// added first. A name that contains another name as a substring is affected by
			// whichever of the two is replaced earlier.
			foreach (KeyValuePair<string, string> item in ddYZMC)
			{
				sZDXJGSBM = sZDXJGSBM.Replace(item.Key, item.Value);
			}
			return sZDXJGSBM;
		}

	
	}
}

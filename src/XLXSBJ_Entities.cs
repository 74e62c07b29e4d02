/*
 * Declares the database-mapped entities and two pages of a cable sales quote module. Most classes
 * are TableMap-annotated EntityManager subclasses with no members, so each one binds only a table,
 * a database and a module ID, while TZYZBJE_BSY2 also carries its full SQL and column mappings.
 * TZYZBJ3_BSY1List is a single-grid list page that rebuilds its query text before the first query,
 * before each page change and after each delete, and it passes the selected row's key on to a
 * detail page and to the delete. CLYL_CLYL runs two lookup queries and then builds a third query
 * that turns 80 numbered material columns into one row per material.
 */
using System;
using System.Text;

using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;

using Newtonsoft.Json;


namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP",
    DbTableName = "XLXSJGBMX",
    Umid = 100860000,
    IsWorkFlow = false,
    IsAttach = false,
    UseWhr = true,

    QuerySelSql =
    " ",

    EntitySelSql =
    " ",

    UpdateSql =
    " ",

    InsertSql =
    " ",

    DeleteSql =
    " "
    )]
    public class XLBJD_JGFLD : EntityManager
    {
        public XLBJD_JGFLD()
        {
        }
    }

    [TableMap(DB = "DBERP",
    DbTableName = "XLXSBJD",
    Umid = 100860000,
    IsWorkFlow = false,
    IsAttach = false,
    UseWhr = false,
    QuerySelSql =
    ""
  )]
    public class QuoteRemarkEntity : EntityManager
    {
        public QuoteRemarkEntity()
        {
        }
    }

    [TableMap(DB = "DBERP",
    DbTableName = "XLXSWLHQ",
    Umid = 100860032,
    IsWorkFlow = false)]
    public class WLHQ_PLSZ : EntityManager
    {
        public WLHQ_PLSZ()
        {
        }
    }

		[TableMap(DB = "DBERP",
		DbTableName = "XLXSBJDYZZ7",
		Umid = 100860031,
		IsWorkFlow = false,
        UseWhr  = false)]
		public class TZYZBJ_YZXZEntity : EntityManager
		{
		    public TZYZBJ_YZXZEntity()
		    {
		    }



		}

		
		 [TableMap(DB = "DBERP",
		      DbTableName = "XLXSBJDYZZEBSY2",
		      Umid = 100860086,
		      IsWorkFlow = false,
		      IsAttach = false,
		      QuerySelSql = "select XLXSBJDYZZEBSY2_XLJBXHID,XLXSBJDYZZEBSY2_XLJBXHID as old_XLXSBJDYZZEBSY2_XLJBXHID, XLXSBJDYZZEBSY2_BZ,   " +
			   "XLXSBJDYZZEBSY2_WHR, XLXSBJDYZZEBSY2_WHRID,XLXSBJDYZZEBSY2_WHSJ from XLXSBJDYZZEBSY2 where 1=1 order by XLXSBJDYZZEBSY2_XLJBXHID " ,
		      EntitySelSql = "select XLXSBJDYZZEBSY2_XLJBXHID,XLXSBJDYZZEBSY2_XLJBXHID as old_XLXSBJDYZZEBSY2_XLJBXHID, XLXSBJDYZZEBSY2_BZ,   " +
			   " XLXSBJDYZZEBSY2_WHR, XLXSBJDYZZEBSY2_WHRID,XLXSBJDYZZEBSY2_WHSJ from XLXSBJDYZZEBSY2 where  XLXSBJDYZZEBSY2_XLJBXHID =:XLXSBJDYZZEBSY2_XLJBXHID " ,
		      UpdateSql = "update XLXSBJDYZZEBSY2 set  XLXSBJDYZZEBSY2_XLJBXHID=:XLXSBJDYZZEBSY2_XLJBXHID, " +
			  "XLXSBJDYZZEBSY2_BZ=:XLXSBJDYZZEBSY2_BZ,   XLXSBJDYZZEBSY2_WHR=:XLXSBJDYZZEBSY2_WHR, XLXSBJDYZZEBSY2_WHRID=:XLXSBJDYZZEBSY2_WHRID,XLXSBJDYZZEBSY2_WHSJ=:XLXSBJDYZZEBSY2_WHSJ from XLXSBJDYZZEBSY2 where XLXSBJDYZZEBSY2_XLJBXHID = :old_XLXSBJDYZZEBSY2_XLJBXHID " ,
		      InsertSql = "insert into XLXSBJDYZZEBSY2(XLXSBJDYZZEBSY2_XLJBXHID, " +
			  "XLXSBJDYZZEBSY2_BZ,  XLXSBJDYZZEBSY2_WHR, XLXSBJDYZZEBSY2_WHRID,XLXSBJDYZZEBSY2_WHSJ ) " +
			  "values(:XLXSBJDYZZEBSY2_XLJBXHID, " +
			  ":XLXSBJDYZZEBSY2_BZ,  :XLXSBJDYZZEBSY2_WHR, :XLXSBJDYZZEBSY2_WHRID, :XLXSBJDYZZEBSY2_WHSJ) " ,
		      DeleteSql = "delete from XLXSBJDYZZEBSY2 where XLXSBJDYZZEBSY2_XLJBXHID=:XLXSBJDYZZEBSY2_XLJBXHID "
		 )]
		public  class TZYZBJE_BSY2 : EntityManager
		{

		    // Key value of the row. The update statement writes it as the new key, so a maintainer
		    // can change the key of an existing row.
		    string _XLXSBJDYZZEBSY2_XLJBXHID;
		    [ColumnMap(DbField = "XLXSBJDYZZEBSY2_XLJBXHID", CtrlName = "cbxXLJBXHID", Type = FieldType.String,
		              DbTitle = "基本型号", DefaultValue = "",
		              IsAllowNull = false, IsKey = true, Length = 40)]
		    public string XLXSBJDYZZEBSY2_XLJBXHID
		    {
		        set { _XLXSBJDYZZEBSY2_XLJBXHID = value; }
		        get { return _XLXSBJDYZZEBSY2_XLJBXHID; }
		    }
		    
		    // Holds the key the row had when it was loaded, because both select statements read
		    // the key a second time under this alias. UpdateSql finds the row through
		    // :old_XLXSBJDYZZEBSY2_XLJBXHID, so this field must keep the loaded value when the key
		    // field is edited, or the update matches no row.
		    string _old_XLXSBJDYZZEBSY2_XLJBXHID;
		    [ColumnMap(DbField = "old_XLXSBJDYZZEBSY2_XLJBXHID", CtrlName = "txtOLDXLJBXHID", Type = FieldType.String,
		              DbTitle = "原基本型号", DefaultValue = "", PrintVisible = false,
		              IsAllowNull = true, IsKey = true, Length = 40)]
		    public string old_XLXSBJDYZZEBSY2_XLJBXHID
		    {
		        set { _old_XLXSBJDYZZEBSY2_XLJBXHID = value; }
		        get { return _old_XLXSBJDYZZEBSY2_XLJBXHID; }
		    }

		    string _XLXSBJDYZZEBSY2_BZ;
		    [ColumnMap(DbField = "XLXSBJDYZZEBSY2_BZ", CtrlName = "txtBZ", Type = FieldType.String,
		              DbTitle = "备注", DefaultValue = "",
		              IsAllowNull = true, IsKey = false, Length = 250)]
		    public string XLXSBJDYZZEBSY2_BZ
		    {
		        set { _XLXSBJDYZZEBSY2_BZ = value; }
		        get { return _XLXSBJDYZZEBSY2_BZ; }
		    }
		    
		    string _XLXSBJDYZZEBSY2_WHR;
		    [ColumnMap(DbField = "XLXSBJDYZZEBSY2_WHR", CtrlName = "txtWHR", Type = FieldType.String,
		              DbTitle = "维护人", DefaultValue = "",
		              IsAllowNull = true, IsKey = false, Length = 30)]
		    public string XLXSBJDYZZEBSY2_WHR
		    {
		        set { _XLXSBJDYZZEBSY2_WHR = value; }
		        get { return _XLXSBJDYZZEBSY2_WHR; }
		    }

		    string _XLXSBJDYZZEBSY2_WHRID;
		    [ColumnMap(DbField = "XLXSBJDYZZEBSY2_WHRID", CtrlName = "txtWHRID", Type = FieldType.String,
		              DbTitle = "维护人工号", DefaultValue = "",
		              IsAllowNull = true, IsKey = false, Length = 10)]
		    public string XLXSBJDYZZEBSY2_WHRID
		    {
		        set { _XLXSBJDYZZEBSY2_WHRID = value; }
		        get { return _XLXSBJDYZZEBSY2_WHRID; }
		    }
		    
		    // Mapped as FieldType.DateTime but stored as a string, so any date formatting or
		    // parsing happens outside this property.
		    string _XLXSBJDYZZEBSY2_WHSJ;
		    [ColumnMap(DbField = "XLXSBJDYZZEBSY2_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime,
		              DbTitle = "维护时间", DefaultValue = "",
		              IsAllowNull = true, IsKey = false, Length = 18)]
		    public string XLXSBJDYZZEBSY2_WHSJ
		    {
		        set { _XLXSBJDYZZEBSY2_WHSJ = value; }
		        get { return _XLXSBJDYZZEBSY2_WHSJ; }
		    }
		    
		    public TZYZBJE_BSY2()
		    {
		    }
		    
		}
		

            
        /// <summary>
        /// Grid list page. Every path that fills the grid first writes
        /// entity.EntityTable.QuerySelSql from GetQuerySelSQL, so the grid always shows the joined
        /// product-usage query.
        /// </summary>
        public class TZYZBJ3_BSY1List : SingleGridBase
        {
        
            protected gtGridView grdContentGrid;
            /// <summary>
            /// Shared by the query, paging and delete handlers. Its QuerySelSql is overwritten
            /// before each use, and its Param carries the key of the row being deleted.
            /// </summary>
            private ProductUsageRecord entity = new ProductUsageRecord();

            protected void Page_Load(object sender, EventArgs e)
            {
                // These settings are assigned before base.InitPage() runs, so they are already in
                // place during that call.
                UMID = 100860022;
                UMName = "按产品用途电压等级分类报价数量区间调报价";

                CurMaster = this.Master;
                ModuleGV = this.grdContentGrid;
                CurEntity = this.entity;

                sURLTarget = "TZYZBJ3_BSY1Info.aspx";
                PageWidth = 750;
                PageHeight = 600;
                // This key name must match the column selected in GetQuerySelSQL and the key read
                // in moduleGV_RowDataBound and BeforeDelete. Renaming it in only one place breaks
                // the DataKeys lookups.
                DataKeyNames = new string[] { "XLXSBJDYZZ3BSY1_CPYT" };
                    
                this.Master.EnableQueryBtn = false;
                this.Master.EnableAttachBtn = false;


                base.InitPage();
                // Fills the grid only on the first request. Postbacks refill it through the query,
                // paging and delete handlers.
                if (!this.IsPostBack)
                {
                    Master_OnStandardQuery(null, null);
                }
            }

            /// <summary>
            /// Casts the page's master. A page hosted in a different master type throws
            /// InvalidCastException here.
            /// </summary>
            public MasterSingleGrid Master
            {
                get { return (MasterSingleGrid)this.Page.Master; }
            }

            protected override void Master_OnStandardQuery(object sender, EventArgs e)
            {
                // The SQL is set before the base query runs and before GridDataBind, so both of
                // them use this statement.
                entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
                base.Master_OnStandardQuery(sender, e);
                entity.GridDataBind(grdContentGrid, tSession);
            }

            /// <summary>
            /// Only data rows have an entry in DataKeys at their RowIndex, so header and footer
            /// rows are skipped. The key is added to LinkPageParam before the base handler
            /// processes the row, and it is trimmed because the SQL itself rtrims the same padded
            /// code.
            /// </summary>
            protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
            {
                //将key字段放入连接中
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //将连接参数写进LinkPageParam中
                    LinkPageParam.AddString("XLXSBJDYZZ3BSY1_CPYT", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3BSY1_CPYT"].ToString().Trim());
                    
                }
                


                base.moduleGV_RowDataBound(sender, e);
            }

            protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
            {
                entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
                // Clears the selection so that an index chosen on the previous page does not point
                // at a different row on the new page.
                grdContentGrid.SelectedIndex = -1;
                base.moduleGV_PageIndexChanging(sender, e);
            }

            protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
            {
                // Requires a selected row. With SelectedIndex at -1, the DataKeys indexer throws
                // before the key reaches entity.Param.
                entity.Param.Add("XLXSBJDYZZ3BSY1_CPYT", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ3BSY1_CPYT"].ToString().Trim());

                base.BeforeDelete(db, ref ActionIsDone);
            }

            protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
            {
                // The grid is refreshed only when the base delete reports success. After that, the
                // selection is cleared because the deleted row's index no longer refers to it.
                if (!base.Master_AfterDeleteAction(sender, e)) return false;

                entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
                entity.GridDataBind(grdContentGrid, tSession);
                grdContentGrid.SelectedIndex = -1;
                return true;
            }
            protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
            {

                base.AfterDelete(db, ref ActionIsDone);
            }


            #region 其他函数

            /// <summary>
            /// Builds the list query. CPYT combines the trimmed usage code with its name, so for
            /// example code "A1" and name "Power" become "A1|Power". The left join keeps usage rows
            /// that have no XLCPYT match, and the rows are sorted by code in descending order.
            /// </summary>
            private StringBuilder GetQuerySelSQL()
            {
                StringBuilder sQuerySelSQL = new StringBuilder();

                sQuerySelSQL.AppendLine("    select rtrim(XLXSBJDYZZ3BSY1_CPYT)|| '|' || XLCPYT_CPYTMC as CPYT,XLXSBJDYZZ3BSY1_CPYT, XLXSBJDYZZ3BSY1_BZ,   ");
                sQuerySelSQL.AppendLine("            XLXSBJDYZZ3BSY1_WHR, XLXSBJDYZZ3BSY1_WHRID,XLXSBJDYZZ3BSY1_WHSJ from XLXSBJDYZZ3BSY1  ");
                sQuerySelSQL.AppendLine(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ3BSY1_CPYT ");

                sQuerySelSQL.AppendLine("where 1=1 ");

                sQuerySelSQL.AppendLine(" order by XLXSBJDYZZ3BSY1_CPYT desc ");

                return sQuerySelSQL;
            }

            #endregion
        }
		

        [TableMap( DB = "DBERP",
	    DbTableName = "XLJGCZBNR",
	    Umid = 100860020,
	    IsWorkFlow = false,
	    IsAttach = false,
	    UseWhr = false,

	    QuerySelSql =
	    "",

	    EntitySelSql =
	    "",

	    InsertSql =
	    "",

	    UpdateSql = "",

	    DeleteSql =
	    " delete from XLJGCZBNR where XLJGCZBNR_JGCZBID=:XLJGCZBNR_JGCZBID and XLJGCZBNR_JGCZBBBID=:XLJGCZBNR_JGCZBBBID and XLJGCZBNR_DRHH = :XLJGCZBNR_DRHH "
	    )]
	    public class JGCZBNR : EntityManager
	    {
	    	/// <summary>
	    	/// Its only SQL is the delete, which needs all three key parts (JGCZBID, JGCZBBBID and
	    	/// DRHH) to identify one row.
	    	/// </summary>
	    	public JGCZBNR()
	    	{
	    	}

	    }

		
		public class H5XLXSJBGSX : HelpBase
		{
		    protected HtmlHead Head1;
		    protected HtmlForm form1;
		    protected ScriptManager ScriptManager1;
		    protected HiddenField txtGH;

		    protected void Page_Load(object sender, EventArgs e)
		    {
		        // The module ID and name are assigned before both InitPage calls that follow.
		        UMID = 100860098;
		        UMName = "线缆销售价格表查询(H5)";

		        ((PageBase)this).InitPage();
		        base.InitPage();
		    }
		}

    [TableMap(DB = "DBERP",
    DbTableName = "XLXSBJDMX",
    Umid = 100860046,
    IsWorkFlow = false,
    IsAttach = false,
    UseWhr = false
    )]
    public class CXBJD : EntityManager
    {
        public CXBJD()
        {
        }
    }

        /// <summary>
        /// Query object for material consumption. The caller sets the public filter fields and then
        /// runs the query, and SetQuerySql reads those fields when it builds the statement.
        /// </summary>
        [EntityType(Db = "DBERP", Table = "XLXSCLQD", IsWf = false, IsWhr = false, IsAttach = false)]
        public class CLYL_CLYL : EntityObject
        {
            /// <summary>
            /// These four IDs select the cable list row, and they are used both by the first lookup
            /// and by the main query.
            /// </summary>
            public string sXLXHID = "";
            public string sXLGGID = "";
            public string sXLBZID = "";
            public string sDYDJID = "";

            public string sJGCZBID = "";
            public string sJGCZBBBID = "";
            /// <summary>
            /// Chooses how CZBYL is derived from the quantity columns: FIX copies the value, MUL
            /// multiplies it by 1000 and DIV divides it by 1000. Only these three values produce a
            /// CZBYL column.
            /// </summary>
            public string sHSFS = "FIX";

            public override SqlBuilder SetQuerySql()
            {
                var tDB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(tDB);

                sql.Clear();
                sql.Add("select XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                // A blank or whitespace-only voltage ID is sent as a single space, so "" and "  "
                // both match a stored " ".
                sql.ParamByName("pDYDJID").Value = (sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim());

                // The first result's Rows[0] is read when at least one cable list row matches
                // the four IDs. With no match, both values are taken as 0 and the main query
                // returns no rows.
                var ds2 = tDB.OpenDataSet(sql);
                // The value of bHasCLQD decides whether the first row is read or both values fall
                // back to 0.
                bool bHasCLQD = ds2.Tables[0].Rows.Count > 0;
                double fJGCZBXH = bHasCLQD ? CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString()) : 0;
                double fDRHH = bHasCLQD ? CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString()) : 0;

                #region 取行情动态列的物料ID
                sql.Clear();
                sql.Add("select XLXSCLQDWL_JGCZBID");
                // Builds the 80 material ID columns with two-digit suffixes. For example, i = 7
                // gives ",XLXSCLQDWL_WLID07" and i = 80 gives ",XLXSCLQDWL_WLID80".
                for (int i = 1; i <= 80; i++)
                {
                    sql.Add(string.Format(",XLXSCLQDWL_WLID{0}", i.ToString().PadLeft(2, '0')));
                }
                sql.Add(" from XLXSCLQDWL ");
                sql.Add("where XLXSCLQDWL_JGCZBID=:pJGCZBID");
                sql.Add("  and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID");
                sql.Add("  and XLXSCLQDWL_JGCZBXH=:pJGCZBXH");
                sql.Add("  and XLXSCLQDWL_DRHH=:pDRHH");
                sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                sql.ParamByName("pJGCZBXH").Value = fJGCZBXH;
                sql.ParamByName("pDRHH").Value = fDRHH;

                // This result can be empty, for example when the first lookup fell back to 0/0. In
                // that case the main query uses a blank CLWLID for every row.
                var ds3 = tDB.OpenDataSet(sql);
                #endregion

                // The main statement is appended to the builder that base.SetQuerySql returns, so
                // whatever it already holds comes first.
                var _sql = base.SetQuerySql();

                _sql.Add(" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,BJHQ, ");
                // When CLWLID is not blank, CLWL becomes the ID, a '|', and then the material's
                // name, spec, feature and remaining field, each trimmed and separated by two
                // spaces. A blank CLWLID gives a single space.
                _sql.Add(" case when isnull(CLWLID,' ')<>' ' then rtrim(CLWLID)||'|'||rtrim(rtrim(rtrim(rtrim(isnull(WL_MC,' '))||'  '||rtrim(isnull(WL_GG,' ')))||'  '||rtrim(isnull(WL_TZ,' ')))||'  '||rtrim(isnull(WL_CL,' '))) else ' ' end as CLWL, ");
                //加入材料消耗列
                _sql.Add(" CZBYL,SL,CLJGBL,SHL,XLJGCZBLM_CLQDL");
                _sql.Add(" from");
                _sql.Add(" (");
                _sql.Add(" select XLXSBJCL_BJCLID, ");
                // When a price-structure column has no linked quote material, the column's own
                // name is shown instead.
                _sql.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then XLJGCZBLM_CZBLMMC else XLXSBJCL_BJCLMC end as XLXSBJCL_BJCLMC,");
                // Stored codes '1' and '2' gain a readable label, for example '1' becomes
                // '1|材料行情'. Any other code passes through unchanged.
                _sql.Add(" case XLXSBJCL_BJHQ when '1' then '1|材料行情' when '2' then '2|物料行情' else XLXSBJCL_BJHQ end as BJHQ,");

                // The CASE with :pWLID placeholders is added only when the material-ID row exists,
                // and the parameters are bound under the same condition further down, so
                // placeholders and bindings always match.
                if (ds3.Tables[0].Rows.Count > 0)
                {
                    _sql.Add("case XLJGCZBLM_CLQDL ");
                    for (int i = 1; i <= 80; i++)
                    {
                        // Maps a column label to its parameter. For i = 5 this adds "when '第05列'
                        // then :pWLID05", so the label stored in XLJGCZBLM_CLQDL picks which of
                        // the 80 material IDs a row gets.
                        _sql.Add(string.Format("when '{0}' then :pWLID{1} ", "第" + i.ToString().PadLeft(2, '0') + "列",
                                               i.ToString().PadLeft(2, '0')));

                    }
                    _sql.Add("else ' ' end as CLWLID, ");

                }
                else
                    _sql.Add(" ' ' as CLWLID, ");

                //判断材料消耗计算方式
                _sql.Add("case XLJGCZBLM_CLQDL ");
                if (sHSFS.Equals("FIX"))
                {
                    for (int i = 1; i <= 80; i++)
                    {
                        _sql.Add(string.Format("when '{0}' then XLXSCLQD_SL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列",
                                               i.ToString().PadLeft(2, '0')));
                    }
                    _sql.Add("else 0.0 end as CZBYL, ");
                }
                else if (sHSFS.Equals("MUL"))
                {
                    for (int i = 1; i <= 80; i++)
                    {
                        // Under MUL, a stored quantity of 0.5 in column 05 yields a CZBYL of 500.
                        // Under DIV, the same value yields 0.0005.
                        _sql.Add(string.Format("when '{0}' then XLXSCLQD_SL{1}*1000 ", "第" + i.ToString().PadLeft(2, '0') + "列",
                                               i.ToString().PadLeft(2, '0')));

                    }
                    _sql.Add("else 0.0 end as CZBYL, ");
                }
                else if (sHSFS.Equals("DIV"))
                {
                    for (int i = 1; i <= 80; i++)
                    {
                        _sql.Add(string.Format("when '{0}' then XLXSCLQD_SL{1}/1000 ", "第" + i.ToString().PadLeft(2, '0') + "列",
                                               i.ToString().PadLeft(2, '0')));

                    }
                    _sql.Add("else 0.0 end as CZBYL, ");
                }

                //将按桌米数计算的材料用量计算出来
                _sql.Add("case XLJGCZBLM_CLQDL ");
                for (int i = 1; i <= 80; i++)
                {
                    _sql.Add(string.Format("when '{0}' then XLXSCLQD_SL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列",
                                           i.ToString().PadLeft(2, '0')));

                }
                _sql.Add("else 0.0 end as SL, ");
                _sql.Add("case XLJGCZBLM_CLQDL ");
                for (int i = 1; i <= 80; i++)
                {
                    // CLJGBL and SHL follow the same label-to-column pattern, reading the
                    // per-column XLXSCLQD_CLJGBL and XLXSCLQD_SHL fields.
                    _sql.Add(string.Format("when '{0}' then XLXSCLQD_CLJGBL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列",
                                           i.ToString().PadLeft(2, '0')));

                }
                _sql.Add("else 0.0 end as CLJGBL, ");
                _sql.Add("case XLJGCZBLM_CLQDL ");
                for (int i = 1; i <= 80; i++)
                {
                    _sql.Add(string.Format("when '{0}' then XLXSCLQD_SHL{1} ", "第" + i.ToString().PadLeft(2, '0') + "列",
                                           i.ToString().PadLeft(2, '0')));

                }
                _sql.Add("else 0.0 end as SHL,XLJGCZBLM_CLQDL ");
                // This comma join pairs each matching cable list row with every price-structure
                // column of the given structure and version. Because the cable list filter
                // normally leaves one row, the result has one row per column label.
                _sql.Add(" from XLXSCLQD,XLJGCZBLM ");
                _sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                // Columns with a blank label are excluded, because without a label none of the
                // CASE branches could match them.
                _sql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                _sql.Add(" and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
                
                _sql.Add(" ) a ");
                // Joins the material master on the chosen ID so that CLWL can be built from its
                // description fields. Rows without a match keep blanks through isnull.
                _sql.Add(" left join WL on WL_WLID=CLWLID");
                // The rows are ordered by label text. Since the two-digit padding makes "第02列"
                // sort before "第10列", text order matches column number.
                _sql.Add(" order by XLJGCZBLM_CLQDL ");
                _sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                _sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                _sql.ParamByName("pXLXHID").Value = sXLXHID;
                _sql.ParamByName("pXLGGID").Value = sXLGGID;
                _sql.ParamByName("pXLBZID").Value = sXLBZID;
                _sql.ParamByName("pDYDJID").Value = (sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim());
                if (ds3.Tables[0].Rows.Count > 0)
                {
                    for (int i = 1; i <= 80; i++)
                    {
                        string sNo = i.ToString().PadLeft(2, '0');
                        // Binds pWLID01 to pWLID80 from the single material-ID row, with trimmed
                        // values, matching the placeholders generated for the CLWLID CASE.
                        _sql.ParamByName("pWLID" + sNo).Value = ds3.Tables[0].Rows[0]["XLXSCLQDWL_WLID" + sNo].ToString().Trim();
                    }
                }

                return _sql;
            }

            public override bool Querying(SqlBuilder sql)
            {
                // Removes both the columns and the rows of Entites before the base query fills it,
                // so a repeated query does not mix its result with the previous one's schema or
                // data.
                Entites.Columns.Clear();
                Entites.Clear();

                return base.Querying(sql);
            }

        }

        /// <summary>
    /// 线缆材料清单
    /// </summary>
    [TableMap(DB = "DBERP",
        DbTableName = "XLXSCLQD",
        Umid = 100860034,
        IsWorkFlow = false,
        IsAttach = false
        )]
    public class CLCB : EntityManager //2014/08/08-线缆价格表(材料成本)
    {
        public CLCB()
        {
        }
    }

    
}

/*
 * Shows the detail rows of one quotation (page parameter BJDID) with base price, adjustment factor
 * values, list price and, optionally, per-material quantity, price and cost, and exports the same
 * data to an .xlsx file. GetSQLDataSet and btnSJDC_Click each build a SQL select and a DataTable
 * side by side, fold the 80 numbered material slots of each row into per-material columns, then
 * drop materials with no nonzero quantity. Batch re-pricing runs from the btnPLTJ menu to a
 * dialog, then btnRefresh2_Click, then PLTJ_JGBYZ, which stages rows in V_XSBJJSJGB, recalculates
 * them in CalcUpdateJGBBJ and merges the results back. The material dictionaries are instance
 * fields that are filled lazily and reused for the rest of one request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Controls;
using BraraRia.N_MISPRO.MISPROAS;
namespace BraraRia.CableSalesQuote
{
	/// <summary>
	/// Single-grid page whose grid keeps only its first seven columns between queries; every column
	/// after them is rebuilt by GetSQLDataSet on each query, page change or refresh, so column
	/// indexes past seven are not stable across postbacks.
	/// </summary>
	public class XLBJD_CLCBInfo : SingleGridBase
	{
		/// <summary>
		/// Entity whose grid binding is reused. Its select SQL is replaced with a query that
		/// returns no rows, so the rows the grid shows come only from the DataTable built in
		/// GetSQLDataSet.
		/// </summary>
		private XLBJD_CLCB entity = new XLBJD_CLCB();
		/// <summary>
		/// Query entity that holds the flag fields XSFBJYY, ZSBJZC, ZSJJZC, GYBZ and XSCLCB.
		/// GetSQLDataSet and btnSJDC_Click read these flags to decide which column groups are
		/// selected, shown and exported.
		/// </summary>
		private MaterialCostQuery queryentity = new MaterialCostQuery();


		protected System.Web.UI.WebControls.Table CustomButton;
		protected BraraRia.N_CONTROL.gtToolButton btnHSJJ;
		protected BraraRia.N_CONTROL.gtToolButton btnSJDC;
		protected BraraRia.N_CONTROL.gtToolButton btnPLTJ;
		protected BraraRia.N_CONTROL.gtButton btnRefresh;
		protected BraraRia.N_CONTROL.gtButton btnRefresh2;
		protected BraraRia.N_CONTROL.gtGridView grdXLBJDMX;
		protected System.Web.UI.WebControls.HiddenField txtPLSZYZList;
		protected System.Web.UI.WebControls.HiddenField txtTZZ;
		protected System.Web.UI.WebControls.HiddenField txtPLSZAll;


		#region 变量

		/// <summary>
		/// Filled by InitDic with factor id mapped to factor name. It is passed to
		/// XLBJD_FBJXQList.BuildExceptionText to turn the stored JSYCBZ code text into readable
		/// text.
		/// </summary>
		Dictionary<string, string> dicJGBTJYZ = new Dictionary<string, string>();  //存储价格表调价因子
		/// <summary>
		/// Keys are material ids normalised by turning '-' into '_' and removing ASCII and
		/// full-width parentheses, so that each key can prefix DataTable column names such as key +
		/// "_SL". Filled by GetSQLDataSet's query branch or by LoadBJCLInfo, whichever runs first.
		/// </summary>
		Dictionary<string, string> dicBJCL = new Dictionary<string, string>(); //存储可能包含在当前明细中的材料
		/// <summary>
		/// Reset on every build. Every material starts at "N" and changes to "Y" as soon as one
		/// slot gives it a nonzero quantity. Materials still at "N" after all rows are read have
		/// their columns removed from the table, and also from the grid or the export map.
		/// </summary>
		Dictionary<string, string> dicBJCL_Visible = new Dictionary<string, string>(); //存储当前明细中，显示栏位为Y时，材料是否需要显示
		/// <summary>
		/// Materials seen in a slot written as "material|item". These get _WLXX, _WLJG and _WLCB
		/// columns; all other materials get _CLJG and _CLCB columns instead.
		/// </summary>
		Dictionary<string, string> dicBJCL_WL = new Dictionary<string, string>(); //存储材料是否存在物料（专指铜铝是否有物料）
		/// <summary>
		/// Maps a normalised item id to its name and spec joined by a space. It supplies the
		/// "id|name spec" label that is written into _WLXX.
		/// </summary>
		Dictionary<string, string> dicCLWL = new Dictionary<string, string>(); //存储物料信息

		#endregion

		/// <summary>
		/// 页面主控类
		/// </summary>
		public MasterSingleGrid Master
		{
			// Casts the page master to the single-grid master type, so that the button switches
			// and query hooks below can be reached.
			get { return (MasterSingleGrid)((System.Web.UI.Page)this).Master; }
		}
		/// <summary>
		/// Configures the base page on every request. On the first request only, it also sets the
		/// query defaults, decides whether the batch-adjust button is shown, and runs the first
		/// query.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			UMID = 100860010;
			this.UMName = "线缆销售报价单表价";
			this.CurMaster = Master;
			this.ModuleGV = grdXLBJDMX;//当前单据网格
			this.CurEntity = entity;//单据业务对象
			this.CurQueryEntity = queryentity;//单据查询条件业务对象
			this.PageHeight = 500;
			this.PageWidth = 700;
			this.sQueryURLTarget = "XLBJD_CLCBQuery.aspx";
			// These keys are read back later: btnRefresh2_Click uses XLXSBJDMX_XH from the checked
			// rows, and btnHSJJ_Click uses the model, spec, standard, voltage and XH keys of the
			// selected row. Each bound row must therefore carry all six keys.
			this.DataKeyNames = new string[] { "XLXSBJDMX_XLXHID", "XLXSBJDMX_XLGGID", "XLXSBJDMX_XLBZID", "XLXSBJDMX_DYDJID"
				,"XLXSBJDMX_XH",  "XLXSBJDMX_JSYCBZ"};

			// Every standard new, copy, view, edit, delete and attach button is switched off, so
			// the page offers only querying, export and the custom actions below.
			Master.EnableNewBtn = false;
			Master.EnableCopyBtn = false;
			Master.EnableViewBtn = false;
			Master.EnableEditBtn = false;
			Master.EnableDeleteBtn = false;
			Master.EnableAttachBtn = false;
			//基价表是否查询负表价原因
			if (!IsPostBack)
			{
				// Defaults for the first request: factor values, the JSYCBZ reason column and the
				// material cost columns are all shown. ZSJJZC and GYBZ are not set here, so
				// material columns and remarks stay off until the query dialog sets them.
				this.CurQueryEntity.FieldByName("XSFBJYY").Value = "True";
				this.CurQueryEntity.FieldByName("ZSBJZC").Value = "True";
				this.CurQueryEntity.FieldByName("XSCLCB").Value = "True";
				//国标查询是否含价格表计算公式
				if (XLBJDUtils.IsJGEJGB(PageParam.GetRTrimString("JGBID"))) {
					this.CurQueryEntity.FieldByName("ISJGE").Value = "Y";
				}
				else {
					this.CurQueryEntity.FieldByName("ISJGE").Value = "N";
				}
			}
			// Runs after every base property and first-request default above has been assigned.
			// The client double-click is then cancelled, so double-clicking a row opens nothing.
			base.InitPage();
			ModuleGV.OnClientDblClick = "return false;";

			if (!IsPostBack)
			{
				// The button stays hidden unless the category row for BJFLID has
				// XLXSBJFL_YXTZJGBYZ = 'Y'. Because this is set only on the first request, the
				// button keeps that visibility on postbacks.
				btnPLTJ.Visible = false;
				TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");
				SqlBuilder sqlFL = new SqlBuilder(tMISPRO);
				sqlFL.Add("select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID and XLXSBJFL_YXTZJGBYZ='Y' ");
				sqlFL.ParamByName("pBJFLID").Value = PageParam.GetRTrimString("BJFLID");
				if (tMISPRO.OpenDataSet(sqlFL).Tables[0].Rows.Count > 0)
					btnPLTJ.Visible = true;
				// The standard query handler is called directly with null arguments, so the grid
				// is filled on first load without the user starting a query.
				Master_OnStandardQuery(null, null);
			}
		}
		protected override void Master_OnStandardQuery(object sender, EventArgs e)
		{
			// The entity's select SQL is replaced with a "1<>1" query before the base query runs.
			// The base handler then does its usual work without loading rows, and the real rows
			// come from GetSQLDataSet.
			InitEntityByCondition();
			entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
			base.Master_OnStandardQuery(sender, e);
			DataSet ds = GetSQLDataSet();
			// The grid is bound twice: first through the session, then with the built table and
			// its row count. After that the dataset is assigned as DataSource, so later events see
			// the same table.
			entity.GridDataBind(grdXLBJDMX, tSession);
			entity.GridDataBind(grdXLBJDMX, ds.Tables[0], ds.Tables[0].Rows.Count);
			grdXLBJDMX.DataSource = ds;
		}
		/// <summary>
		/// Also called with null arguments by btnRefresh_Click and btnRefresh2_Click to rebuild the
		/// grid. The selection is cleared because row positions may change after a rebuild.
		/// </summary>
		protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			InitEntityByCondition();
			entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
			grdXLBJDMX.SelectedIndex = -1;
			base.moduleGV_PageIndexChanging(sender, e);
			DataSet ds = GetSQLDataSet();
			entity.GridDataBind(grdXLBJDMX, tSession);
			entity.GridDataBind(grdXLBJDMX, ds.Tables[0], ds.Tables[0].Rows.Count);
			grdXLBJDMX.DataSource = ds;
		}
		protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
		{
			// InitDic must run before any cell is rewritten, because BuildExceptionText needs the
			// factor names in dicJGBTJYZ.
			InitDic();
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// The cell index is the column's index, plus one when the grid shows its tick column
				// first; -1 when the column is not shown.
				int iIdx = grdXLBJDMX.Columns.IndexOf(grdXLBJDMX.FindColumnByFieldName("XLXSBJDMX_JSYCBZ"));
				// Example: if the reason column is grid column 9 and the tick column is shown, the
				// cell used is cell 10.
				if (iIdx >= 0 && grdXLBJDMX.CheckBox) iIdx++;
				if (iIdx >= 0)
				{
					// Empty values render as "&nbsp;" in a GridView cell. Such cells are left
					// untouched so that no reason text is built for rows without a reason.
					if ((e.Row.Cells[iIdx].Text.Trim() != "") && (e.Row.Cells[iIdx].Text.Trim() != "&nbsp;"))
					{
						e.Row.Cells[iIdx].Text = XLBJD_FBJXQList.BuildExceptionText(e.Row.Cells[iIdx].Text.Trim(), dicJGBTJYZ);
					}
				}
			}
			// The base handler runs after the reason text has been rewritten, so it works on the
			// readable text.
			base.moduleGV_RowDataBound(sender, e);
		}

		protected override void ReportRecordSetAdd()
		{
			// GetSQLDataSet also rebuilds the grid columns as a side effect. The report therefore
			// receives the same rows and the same column set as the grid, under the name
			// CX_XLXSBJDMX_CLCB.
			DataSet dataset = GetSQLDataSet();
			AddUserReportDataSet("CX_XLXSBJDMX_CLCB", dataset);
			base.ReportRecordSetAdd();


		}
		protected override void ReportDataSetAdd()
		{
			DataSet dataset = GetSQLDataSet();
			for (int i = 0; i < grdXLBJDMX.Columns.Count; i++)
			{
				// Each grid column is read as a BoundField, and its data field and header are
				// registered as a report field of type "S". The report field list therefore
				// follows the grid's current column order.
				string sDataField = ((BoundField)grdXLBJDMX.Columns[i]).DataField.Trim();
				string HeadText = grdXLBJDMX.Columns[i].HeaderText;
				AddUserReportField("CX_XLXSBJDMX_CLCB", sDataField, HeadText, "S");
			}
			base.ReportDataSetAdd();
		}

		/// <summary>
		/// 获取查询数据集
		/// </summary>
		/// <returns></returns>
		private DataSet GetSQLDataSet()
		{
			// Builds the grid data for the quotation and rebuilds the dynamic grid columns in step
			// with it. Each column group is added to the SQL, to the DataTable and to the grid
			// together, and each flag decides whether the group appears. Rows are then copied by
			// hand from the query result into the table. XSCLCB decides only whether cost columns
			// are shown in the grid; the cost values are always computed.
			bool bIsXSCLCB = false;
			if (this.CurQueryEntity.FieldByName("XSCLCB").Value == "True") {
				bIsXSCLCB = true;
			}
			// Removes every column added by the previous build. Without this, each query, page
			// change or refresh would append another full set of dynamic columns.
			while (grdXLBJDMX.Columns.Count > 7) { //从最后一列开始，一直到7列的位置
				grdXLBJDMX.Columns.RemoveAt(grdXLBJDMX.Columns.Count - 1);
			} 
			
			DataTable dt = new DataTable();
			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");

			#region 获取材料ID与产品编码

			// Maps an item id to its replacement id (JGYWLID); rows whose JGYWLID is '-' are left
			// out. If an item id appears twice, the first row wins. The slot loop looks up item
			// ids here before it builds the _WLXX label.
			Dictionary<string, string> dicWLID = new Dictionary<string, string>();
			SqlBuilder sqlWL = new SqlBuilder(tMISPRO);
			sqlWL.Clear();
			sqlWL.Add(" select XLXSBJCLWL_WLID,XLXSBJCLWL_JGYWLID ");
			sqlWL.Add(" from XLXSBJCLWL ");
			sqlWL.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
			DataSet dsWL = tMISPRO.OpenDataSet(sqlWL);
			if (dsWL.Tables[0].Rows.Count > 0) {
				foreach (DataRow dr in dsWL.Tables[0].Rows) {
					string sWLID = dr["XLXSBJCLWL_WLID"].ToString().Trim();
					string sJGYWLID = dr["XLXSBJCLWL_JGYWLID"].ToString().Trim();
					if (!dicWLID.ContainsKey(sWLID)) {
						dicWLID.Add(sWLID, sJGYWLID);
					}
				}
			}

			#endregion
			#region 构造查询结果DataTable

			// The select list grows as a single string. Each column group appends its SQL aliases
			// here and adds the matching columns to dt. The joins below are also conditional, so a
			// flag that adds columns must also add the join that supplies them.
			SqlBuilder sql = new SqlBuilder(tMISPRO);
			StringBuilder strSQL = new StringBuilder();
			// Type, standard and colour come back twice: as bare ids and as "id|name" strings
			// built with ||. The table keeps both forms.
			strSQL.AppendLine(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID, rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSBJDMX_DYDJID,");
			strSQL.AppendLine("  XLXSBJDMX_XLYSID,rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC)  as  XLYS,XLXSBJDMX_BJCP,XLXSBJDMX_PWQDID,XLXSBJDMX_PWQDWLMC,XLXSBJDMX_PWQDMS,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_JGBJJ");
			//构造基础字段
			dt.Columns.Add("XLXSBJDMX_BJDID", typeof(string));
			dt.Columns.Add("XLXSBJDMX_XH", typeof(double));
			dt.Columns.Add("XLXSBJDMX_XSSX", typeof(double));
			dt.Columns.Add("XLXSBJDMX_XLXHID", typeof(string));
			dt.Columns.Add("XLXSBJDMX_XLGGID", typeof(string));
			dt.Columns.Add("XLXSBJDMX_XLBZID", typeof(string));
			dt.Columns.Add("XLBZ", typeof(string));
			dt.Columns.Add("XLXSBJDMX_DYDJID", typeof(string));
			dt.Columns.Add("XLXSBJDMX_XLYSID", typeof(string));
			dt.Columns.Add("XLYS", typeof(string));
			dt.Columns.Add("XLXSBJDMX_BJCP", typeof(string));
			// The three PWQD columns are always selected. They are added to the table and the grid
			// only when the configuration's SalesPositionList is "Y", and the row copy below
			// checks the same flag before writing them.
			BidFormConfig pz = XLBJDUtils.GetQuotationConfig(100860000);
			if (pz.SalesPositionList == "Y") {
				dt.Columns.Add("XLXSBJDMX_PWQDID", typeof(string));
				dt.Columns.Add("XLXSBJDMX_PWQDWLMC", typeof(string));
				dt.Columns.Add("XLXSBJDMX_PWQDMS", typeof(string));
				AddColumn("XLXSBJDMX_PWQDID", "配网清单ID", 100);
				AddColumn("XLXSBJDMX_PWQDWLMC", "物料名称", 100);
				AddColumn("XLXSBJDMX_PWQDMS", "描述", 100);
			}
			dt.Columns.Add("XLXSBJDMX_JGBJJ", typeof(double));
			// The HSBZ page parameter picks the header text for the base price column. The number
			// of decimals comes from option BJU002 and falls back to 5 when the option does not
			// parse.
			if (PageParam.GetRTrimString("HSBZ").Equals("Y")) {
				AddColumn("XLXSBJDMX_JGBJJ", "含税基价", CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 5), 80);
			} else {
				AddColumn("XLXSBJDMX_JGBJJ", "无税基价", CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 5), 80);
			}
			//调整因子组
			bool IsZSTZYZ = false;
			// ZSBJZC adds the factor group. All ten stored factor values are selected as TZYZ_JZ01
			// to TZYZ_JZ10, and the table always gets all ten columns. The grid, however, gets a
			// column only for the factors returned below, each named "TZYZ_" plus the factor id.
			IsZSTZYZ = this.CurQueryEntity.FieldByName("ZSBJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (IsZSTZYZ)
			{
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ01 as TZYZ_JZ01 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ02 as TZYZ_JZ02 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ03 as TZYZ_JZ03 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ04 as TZYZ_JZ04 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ05 as TZYZ_JZ05 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ06 as TZYZ_JZ06 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ07 as TZYZ_JZ07 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ08 as TZYZ_JZ08 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ09 as TZYZ_JZ09 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ10 as TZYZ_JZ10 ");
				//动态添加列
				dt.Columns.Add("TZYZ_JZ01", typeof(double));
				dt.Columns.Add("TZYZ_JZ02", typeof(double));
				dt.Columns.Add("TZYZ_JZ03", typeof(double));
				dt.Columns.Add("TZYZ_JZ04", typeof(double));
				dt.Columns.Add("TZYZ_JZ05", typeof(double));
				dt.Columns.Add("TZYZ_JZ06", typeof(double));
				dt.Columns.Add("TZYZ_JZ07", typeof(double));
				dt.Columns.Add("TZYZ_JZ08", typeof(double));
				dt.Columns.Add("TZYZ_JZ09", typeof(double));
				dt.Columns.Add("TZYZ_JZ10", typeof(double));
				sql.Clear();
				sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC,XLXSTZYZ_JJFS ");
				sql.Add("  from XLXSTZYZ");
				sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' ");
				// With a JGBID page parameter, only the factors linked to that price table become
				// grid columns. Without one, every factor with model code JZJ does.
				if (!PageParam.GetRTrimString("JGBID").Equals(""))
				{
					sql.Add("  and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID)");
					sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
				}
				sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
				DataSet ds = tMISPRO.OpenDataSet(sql);
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					string sJJFS = ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
					// The header suffix depends on JJFS: "JJ" adds "(元)", an empty value adds
					// nothing, and any other value adds "(%)". JJ factors take their decimals from
					// option BJU002 (fallback 2); all others use XLBJDUtils.JGBYZZDecimal.
					string s = sJJFS.Equals("JJ") ? "(元)" : sJJFS.Equals("") ? "" : "(%)";
					string HeadText = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + s;
					string sDataField = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
					int NumberDecimalPlace = XLBJDUtils.JGBYZZDecimal;
					if (sJJFS.Equals("JJ"))
						NumberDecimalPlace = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);
					AddColumn(sDataField, HeadText, NumberDecimalPlace, 80);
				}
			}


			// The list price column always follows the factor columns. Like the base price, its
			// header depends on HSBZ and its decimals on BJU002.
			strSQL.AppendLine(" ,XLXSBJDMX_JGBBJ ");
			dt.Columns.Add("XLXSBJDMX_JGBBJ", typeof(double));
			if (PageParam.GetRTrimString("HSBZ").Equals("Y"))
				AddColumn("XLXSBJDMX_JGBBJ", "含税表价", CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 5), 80);
			else
				AddColumn("XLXSBJDMX_JGBBJ", "无税表价", CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 5), 80);
			// JSYCBZ is always selected and always has a table column. The grid column and the row
			// value exist only when XSFBJYY is set; otherwise the column stays empty.
			strSQL.AppendLine(" ,XLXSBJDMX_JSYCBZ ");
			dt.Columns.Add("XLXSBJDMX_JSYCBZ", typeof(string));
			bool IsFBJYY = false;
			IsFBJYY = this.CurQueryEntity.FieldByName("XSFBJYY").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (IsFBJYY)
			{
				AddColumn("XLXSBJDMX_JSYCBZ", "负表价原因", 100);
			}

			#region  材料JG栏位处理

			// Keys have the form "row XH,slot number", for example "3,07". A slot whose key is
			// listed here gets its cost forced to 0 in the row loop. The key is built with a
			// two-digit slot number, so a stored slot number matches only when it is written the
			// same way.
			Dictionary<string, string> dicJZSBJRCBLM = new Dictionary<string, string>();
			bool IsZSJJZC = false;//增设价格栏位
			IsZSJJZC = this.CurQueryEntity.FieldByName("ZSJJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (IsZSJJZC) {
				// The per-row list is loaded only when at least one XLJGCZBLM row has BJRCLCB 'Y'
				// and a non-blank CLQDL. When none exists the dictionary stays empty and no cost
				// is zeroed.
				if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLJGCZBLM where isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ")) {
					sql.Clear();
					sql.Add(" select BJDLJZSBJRCBLM_XH,BJDLJZSBJRCBLM_BJDCLCBLMH from BJDLJZSBJRCBLM where BJDLJZSBJRCBLM_BJDID = :pBJDID ");
					sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
					DataSet dsRCLM = tMISPRO.OpenDataSet(sql);
					if (dsRCLM.Tables[0].Rows.Count > 0) {
						foreach (DataRow dr in dsRCLM.Tables[0].Rows) {
							string sAll = dr["BJDLJZSBJRCBLM_XH"].ToString().Trim() + "," + dr["BJDLJZSBJRCBLM_BJDCLCBLMH"].ToString().Trim();
							if (!dicJZSBJRCBLM.ContainsKey(sAll))
								dicJZSBJRCBLM.Add(sAll, sAll);
						}
					}
				}
				// The unit is option BJU003, placed into the SQL as a quoted literal, so every row
				// shows the same unit.
				strSQL.AppendLine(" ,'" + GetOption(100860000, "BJU003") + "' as JLDW ");
				dt.Columns.Add("JLDW", typeof(string));
				AddColumn("JLDW", "计量单位", 80);
				//材料重量
				strSQL.AppendLine(" ,0 as CLZL ");
				// CLZL is selected as 0 and then overwritten in the row loop with the sum of every
				// matched slot quantity.
				dt.Columns.Add("CLZL", typeof(double));
				AddColumn("CLZL", "材料重量", 3, 80);
				// Decimals for the cost columns: option BJU002, with fallback 2.
				int CLJGNumberDecimalPlace = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);
				//获取物料名称
				if (!(this.dicCLWL.Count > 0)) {
					// Loaded only while the dictionary is empty, so the query runs at most once
					// per page instance. Keys are normalised the same way as material ids, and the
					// first row wins for duplicates.
					sql.Clear();
					sql.Add(" select WL_WLID,WL_MC,WL_GG ");
					sql.Add(" from XLXSBJCLWL ");
					sql.Add(" left join WL on XLXSBJCLWL_WLID = WL_WLID ");
					sql.Add(" where 1=1 ");
					sql.Add(" order by XLXSBJCLWL_WLID ");
					DataSet dsCLWL = tMISPRO.OpenDataSet(sql);
					foreach (DataRow dr in dsCLWL.Tables[0].Rows) {
						string sWLID = dr["WL_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
						string sWLMC = dr["WL_MC"].ToString().Trim() + " " + dr["WL_GG"].ToString().Trim();
						if (!dicCLWL.ContainsKey(sWLID)) { dicCLWL.Add(sWLID, sWLMC); }
					}
				}
				// Finds the materials that this quotation uses with an item. A material counts
				// when any of the 80 slot columns starts with its trimmed id followed by '|'. Keys
				// are normalised.
				if (!(this.dicBJCL_WL.Count > 0)) {
					sql.Clear();
					sql.Add(" select distinct XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC ");
					sql.Add("  from XLXSBJCL ");
					sql.Add("  where 1=1 ");
					sql.Add(" and exists ( select top 1 XLXSBJDCLCB_XH from XLXSBJDCLCB where XLXSBJDCLCB_BJDID =:pBJDID ");
					sql.Add(" and (");
					// Builds 80 OR-ed LIKE tests. Slot numbers are padded to two digits (CLID01 to
					// CLID80) to match the column names.
					for (int j = 1; j <= 80; j++) {
						if (j != 1) sql.Add(" or ");
						sql.Add(string.Format(" XLXSBJDCLCB_CLID{0} like rtrim(XLXSBJCL_BJCLID)||'|%'", j.ToString().PadLeft(2, '0')));
					}
					sql.Add("    ) ");
					sql.Add(" ) ");
					sql.Add(" order by XLXSBJCL_BJCLID ");
					sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
					DataSet ds = tMISPRO.OpenDataSet(sql);
					foreach (DataRow dr in ds.Tables[0].Rows) {
						string sbjclID = dr["XLXSBJCL_BJCLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
						string sbjclMC = dr["XLXSBJCL_BJCLMC"].ToString().Trim();
						if (!dicBJCL_WL.ContainsKey(sbjclID)) {
							this.dicBJCL_WL.Add(sbjclID, sbjclMC);
						}
					}
				}
				// Visibility is rebuilt on every call, because each build adds its material
				// columns again and must decide afresh which of them to keep.
				this.dicBJCL_Visible.Clear();
				// Within one request, the first build fills dicBJCL through the query in the else
				// branch, or LoadBJCLInfo fills it. Later builds reuse it and only add columns.
				if (this.dicBJCL.Count > 0) {
					foreach (string sBJCLID in this.dicBJCL.Keys) {
						string sbjclID = sBJCLID;
						this.dicBJCL_Visible.Add(sbjclID, "N");
						string sbjclMC = this.dicBJCL[sbjclID];
						// The quantity column is typed string, so the slot loop parses its current
						// text and writes back the new sum each time a slot adds to it.
						strSQL.AppendLine(" ,0 as " + sbjclID + "_SL ");
						dt.Columns.Add(sbjclID + "_SL", typeof(string));//材料数量
						AddColumn(sbjclID + "_SL", sbjclMC, 6, 60);//添加显示栏位
						// Materials with items get an item label, an item price and an item cost;
						// other materials get a material price and a material cost. Cost columns
						// are always in the table but are shown in the grid only when XSCLCB is
						// set.
						if (this.dicBJCL_WL.ContainsKey(sbjclID)) {
							//存在物料的材料，物料信息
							strSQL.AppendLine(" ,' ' as " + sbjclID + "_WLXX ");
							strSQL.AppendLine(" ,0 as " + sbjclID + "_WLJG ");
							strSQL.AppendLine(" ,0 as " + sbjclID + "_WLCB ");
							dt.Columns.Add(sbjclID + "_WLXX", typeof(string));
							dt.Columns.Add(sbjclID + "_WLJG", typeof(double));
							dt.Columns.Add(sbjclID + "_WLCB", typeof(double));
							AddColumn(sbjclID + "_WLXX", "材料物料", 80);
							AddColumn(sbjclID + "_WLJG", "物料价格(元/Kg)", XLBJDUtils.BJCLPriceDecimal, 60);
							if (bIsXSCLCB)
								AddColumn(sbjclID + "_WLCB", "物料成本", CLJGNumberDecimalPlace, 60);
						} else {
							// These SQL aliases only widen the result set. The values written into
							// dt for these columns come from the slot loop, not from the aliased
							// constants.
							strSQL.AppendLine(" ,' ' as " + sbjclID + "_CLJG ");
							strSQL.AppendLine(" ,0 as " + sbjclID + "_CLCB ");
							dt.Columns.Add(sbjclID + "_CLJG", typeof(double));
							dt.Columns.Add(sbjclID + "_CLCB", typeof(double));
							AddColumn(sbjclID + "_CLJG", "材料价格(元/Kg)", XLBJDUtils.BJCLPriceDecimal, 60);
							if (bIsXSCLCB)
								AddColumn(sbjclID + "_CLCB", "材料成本", CLJGNumberDecimalPlace, 60);
						}
					}
				} else {
					// First build: materials are found by a plain prefix match on any slot (no '|'
					// required). Each new material is recorded in dicBJCL and set to "N" in the
					// visibility map before its columns are added.
					sql.Clear();
					sql.Add(" select distinct XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC ");
					sql.Add("  from XLXSBJCL ");
					sql.Add("  where 1=1 ");
					sql.Add(" and exists ( select top 1 XLXSBJDCLCB_XH from XLXSBJDCLCB where XLXSBJDCLCB_BJDID =:pBJDID ");
					sql.Add(" and (");
					for (int j = 1; j <= 80; j++) {
						if (j != 1) sql.Add(" or ");
						sql.Add(string.Format(" XLXSBJDCLCB_CLID{0} like rtrim(XLXSBJCL_BJCLID)||'%'", j.ToString().PadLeft(2, '0')));
					}
					sql.Add("     ) ");
					sql.Add(" ) ");
					sql.Add(" order by XLXSBJCL_BJCLID ");
					sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
					DataSet ds = tMISPRO.OpenDataSet(sql);
					foreach (DataRow dr in ds.Tables[0].Rows) {
						string sbjclID = dr["XLXSBJCL_BJCLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
						string sbjclMC = dr["XLXSBJCL_BJCLMC"].ToString().Trim();
						if (!dicBJCL.ContainsKey(sbjclID)) {
							dicBJCL.Add(sbjclID, sbjclMC);
							dicBJCL_Visible.Add(sbjclID, "N");
							strSQL.AppendLine(" ,0 as " + sbjclID + "_SL ");
							dt.Columns.Add(sbjclID + "_SL", typeof(string));
							AddColumn(sbjclID + "_SL", sbjclMC, 6, 60);
							if (this.dicBJCL_WL.ContainsKey(sbjclID)) {
								strSQL.AppendLine(" ,' ' as " + sbjclID + "_WLXX ");
								strSQL.AppendLine(" ,0 as " + sbjclID + "_WLJG ");
								strSQL.AppendLine(" ,0 as " + sbjclID + "_WLCB ");
								dt.Columns.Add(sbjclID + "_WLXX", typeof(string));
								dt.Columns.Add(sbjclID + "_WLJG", typeof(double));
								dt.Columns.Add(sbjclID + "_WLCB", typeof(double));
								AddColumn(sbjclID + "_WLXX", "材料物料", 80);
								AddColumn(sbjclID + "_WLJG", "物料价格(元/Kg)", XLBJDUtils.BJCLPriceDecimal, 60);
								if (bIsXSCLCB) AddColumn(sbjclID + "_WLCB", "物料成本", CLJGNumberDecimalPlace, 60);
							} else {
								strSQL.AppendLine(" ,' ' as " + sbjclID + "_CLJG ");
								strSQL.AppendLine(" ,0 as " + sbjclID + "_CLCB ");
								dt.Columns.Add(sbjclID + "_CLJG", typeof(double));
								dt.Columns.Add(sbjclID + "_CLCB", typeof(double));
								AddColumn(sbjclID + "_CLJG", "材料价格(元/Kg)", XLBJDUtils.BJCLPriceDecimal, 60);
								if (bIsXSCLCB) AddColumn(sbjclID + "_CLCB", "材料成本", CLJGNumberDecimalPlace, 60);
							}
						}
					}
				}

				// All 80 quantity, id and unit price triples are selected from the joined
				// XLXSBJDCLCB row. The row loop reads them by the same padded names.
				for (int j = 1; j <= 80; j++) {
					strSQL.AppendLine(string.Format(" ,XLXSBJDCLCB_CLSL{0},XLXSBJDCLCB_CLID{0},XLXSBJDCLCB_CLDJ{0} ", j.ToString().PadLeft(2, '0').Trim()));
				}
			}
			#endregion
			#region 工艺备注栏位

			bool blkbz = false;
			// GYBZ adds the remark column from XLXSBJYLZDMX through the subquery join below.
			blkbz = this.CurQueryEntity.FieldByName("GYBZ").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (blkbz) {
				AddColumn("XLXSBJYLZDMX_GYBZ", "工艺备注", 100);
				strSQL.AppendLine(" ,XLXSBJYLZDMX_GYBZ ");
				dt.Columns.Add("XLXSBJYLZDMX_GYBZ", typeof(string));
			}
			#endregion

			// A constant '...' column is always selected. It is added to the grid only when the
			// column cap further down is reached.
			strSQL.AppendLine(" ,'...' as LMCXSLF ");
			dt.Columns.Add("LMCXSLF", typeof(string));
			//构建报价单报价明细表查询

			strSQL.AppendLine(" from XLXSBJDMX ");
			// Outer joins keep every detail row of the quotation even when it has no factor,
			// material or remark row. Missing values arrive empty and are read as 0 or as an empty
			// string.
			strSQL.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
			strSQL.AppendLine(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
			if (IsZSTZYZ)
			{
				strSQL.AppendLine(" left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH  ");
			}
			if (IsZSJJZC)
			{
				strSQL.AppendLine(" left join XLXSBJDCLCB on XLXSBJDCLCB_BJDID=XLXSBJDMX_BJDID and XLXSBJDCLCB_XH=XLXSBJDMX_XH  ");
			}
			if (blkbz)
			{
				// The remark subquery also filters by :pBJDID; one parameter value serves both
				// places.
				strSQL.AppendLine(" left join ( select XLXSBJYLZD_BJDID,XLXSBJYLZD_SQDH,XLXSBJYLZDMX_BJDXH,XLXSBJYLZDMX_GYBZ ");
				strSQL.AppendLine(" from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where XLXSBJYLZD_BJDID = :pBJDID ) YLZDMX on XLXSBJYLZD_BJDID = XLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH    ");
			}
			// Rows come back ordered by display order first and then by row number, and the grid
			// shows them in that order.
			strSQL.AppendLine(" where 1=1  and XLXSBJDMX_BJDID = :pBJDID ");
			strSQL.AppendLine(" order by XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
			sql.Clear();
			sql.Add(strSQL.ToString().Trim());
			sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
			DataSet dss = tMISPRO.OpenDataSet(sql);
			if (dss.Tables[0].Rows.Count > 0){
				foreach (DataRow dr in dss.Tables[0].Rows) {
					DataRow drNew = dt.NewRow();
					drNew["XLXSBJDMX_BJDID"] = dr["XLXSBJDMX_BJDID"].ToString().Trim();
					// The row number is kept as trimmed text as well as a number, because it forms
					// the first half of the dicJZSBJRCBLM key.
					string sBJDXH = dr["XLXSBJDMX_XH"].ToString().Trim();
					drNew["XLXSBJDMX_XH"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_XH"].ToString().Trim());
					drNew["XLXSBJDMX_XSSX"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_XSSX"].ToString().Trim());
					drNew["XLXSBJDMX_XLXHID"] = dr["XLXSBJDMX_XLXHID"].ToString().Trim();
					drNew["XLXSBJDMX_XLGGID"] = dr["XLXSBJDMX_XLGGID"].ToString().Trim();
					drNew["XLXSBJDMX_XLBZID"] = dr["XLXSBJDMX_XLBZID"].ToString().Trim();
					drNew["XLBZ"] = dr["XLBZ"].ToString().Trim();
					drNew["XLXSBJDMX_DYDJID"] = dr["XLXSBJDMX_DYDJID"].ToString().Trim();
					drNew["XLXSBJDMX_XLYSID"] = dr["XLXSBJDMX_XLYSID"].ToString().Trim();
					drNew["XLYS"] = dr["XLYS"].ToString().Trim();
					drNew["XLXSBJDMX_BJCP"] = dr["XLXSBJDMX_BJCP"].ToString().Trim();
					// The PWQD values are copied only when the configuration added those columns;
					// the same SalesPositionList check is used here.
					if (pz.SalesPositionList == "Y") {
						drNew["XLXSBJDMX_PWQDID"] = dr["XLXSBJDMX_PWQDID"].ToString().Trim();
						drNew["XLXSBJDMX_PWQDWLMC"] = dr["XLXSBJDMX_PWQDWLMC"].ToString().Trim();
						drNew["XLXSBJDMX_PWQDMS"] = dr["XLXSBJDMX_PWQDMS"].ToString().Trim();
					}
					drNew["XLXSBJDMX_JGBJJ"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_JGBJJ"].ToString().Trim());
					drNew["LMCXSLF"] = dr["LMCXSLF"].ToString().Trim();
					if (IsZSTZYZ){
						drNew["TZYZ_JZ01"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ01"].ToString().Trim());
						drNew["TZYZ_JZ02"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ02"].ToString().Trim());
						drNew["TZYZ_JZ03"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ03"].ToString().Trim());
						drNew["TZYZ_JZ04"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ04"].ToString().Trim());
						drNew["TZYZ_JZ05"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ05"].ToString().Trim());
						drNew["TZYZ_JZ06"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ06"].ToString().Trim());
						drNew["TZYZ_JZ07"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ07"].ToString().Trim());
						drNew["TZYZ_JZ08"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ08"].ToString().Trim());
						drNew["TZYZ_JZ09"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ09"].ToString().Trim());
						drNew["TZYZ_JZ10"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ10"].ToString().Trim());
					}
					if (IsFBJYY)
					{
                        drNew["XLXSBJDMX_JSYCBZ"] = dr["XLXSBJDMX_JSYCBZ"].ToString().Trim();
                    }
					drNew["XLXSBJDMX_JGBBJ"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_JGBBJ"].ToString().Trim());
					// Folds the 80 slots into the per-material columns. Each slot id is
					// normalised. "material|item" goes through the item branch, while a bare
					// material id goes through the material branch. Slots whose material is not in
					// dicBJCL are skipped entirely and add nothing to CLZL.
					if (IsZSJJZC){
						drNew["JLDW"] = dr["JLDW"].ToString().Trim();
						double dSL = 0;
						for (int j = 1; j <= 80; j++) {
							string sXH = sBJDXH + "," + j.ToString().PadLeft(2, '0');
							// Example: slot 05 holding "A-1|M2" becomes "A_1|M2". The material is
							// "A_1", and the item is "M2", or its replacement if dicWLID has one.
							string sCLID = dr["XLXSBJDCLCB_CLID" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
							if (sCLID.Contains("|")) {
								string sbclWLID = sCLID.Split('|')[1];
								if (dicWLID.ContainsKey(sbclWLID)) sbclWLID = dicWLID[sbclWLID];
								sCLID = sCLID.Split('|')[0];
								if (dicBJCL.ContainsKey(sCLID)) {
									//存在物料的材料
									double dSL2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLSL" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									double dCLDJ2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLDJ" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									// A single nonzero quantity in any row is enough to keep this
									// material's columns.
									if (dSL2 != 0) { dicBJCL_Visible[sCLID] = "Y"; }
									// Quantities of several slots that name the same material add
									// up in one row. Example: slots with 1.5 and 2 give 3.5.
									drNew[sCLID + "_SL"] = CMISproConvert.StrToFloat(
										drNew[sCLID + "_SL"].ToString(), 0) + dSL2;

									// The first item seen writes its label. When a later slot of
									// the same material names a different item, "..." is appended,
									// and the label keeps that ending.
									if (dicCLWL.ContainsKey(sbclWLID)) {
										if (drNew[sCLID + "_WLXX"].ToString().Trim().Equals("")) {
											drNew[sCLID + "_WLXX"] = sbclWLID + "|" + dicCLWL[sbclWLID];
										} else if (!drNew[sCLID + "_WLXX"].ToString().Trim().Contains(sbclWLID + "|" + dicCLWL[sbclWLID])) {
											drNew[sCLID + "_WLXX"] = drNew[sCLID + "_WLXX"].ToString().Trim() + "...";
										}
									} else {
										if (drNew[sCLID + "_WLXX"].ToString().Trim().Equals("")) {
											drNew[sCLID + "_WLXX"] = sbclWLID;
										} else if (!drNew[sCLID + "_WLXX"].ToString().Trim().Contains(sbclWLID) || (sbclWLID.Equals("") && !drNew[sCLID + "_WLXX"].ToString().Trim().Equals(""))) {
											drNew[sCLID + "_WLXX"] = drNew[sCLID + "_WLXX"].ToString().Trim() + "...";
										}
									}
									//如果物料信息不止一个，则取消金额计算
									if (drNew[sCLID + "_WLXX"].ToString().EndsWith("...")) drNew[sCLID + "_WLJG"] = 0; else drNew[sCLID + "_WLJG"] = dCLDJ2;
									// Item cost adds up unit price times quantity for each slot.
									// Example: 2 at 10 and then 3 at 12 gives 20 + 36 = 56.
									drNew[sCLID + "_WLCB"] = CMISproConvert.StrToFloat(
										drNew[sCLID + "_WLCB"].ToString(), 0) + (dCLDJ2 * dSL2);
									//报价单材料成本公式含延属价定值获取
									if (dicJZSBJRCBLM.ContainsKey(sXH)) drNew[sCLID + "_WLCB"] = 0;
									dSL += dSL2;
								}
							} else {
								// Materials without an item: _CLJG holds the last slot's unit
								// price, and _CLCB is that price times the total quantity so far.
								// Example: 2 at 10 and then 3 at 12 gives quantity 5, price 12 and
								// cost 60.
								if (dicBJCL.ContainsKey(sCLID)) {
									double dSL2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLSL" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									double dCLDJ2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLDJ" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									if (dSL2 != 0) { dicBJCL_Visible[sCLID] = "Y"; }
									drNew[sCLID + "_SL"] = CMISproConvert.StrToFloat(
										drNew[sCLID + "_SL"].ToString(), 0) + dSL2;
									drNew[sCLID + "_CLJG"] = dCLDJ2;
									//用到个数累加避免出现乘小数变成小数放大问题
									drNew[sCLID + "_CLCB"] = dCLDJ2 * CMISproConvert.StrToFloat(drNew[sCLID + "_SL"].ToString(), 0);
									//报价单材料成本公式含延属价定值获取
									if (dicJZSBJRCBLM.ContainsKey(sXH)) drNew[sCLID + "_CLCB"] = 0;
									// Adds to CLZL only for slots whose material is known, in
									// either branch.
									dSL += dSL2;
								}
							}
						}
						// CLZL holds the total quantity of all matched slots in this row, across
						// all materials.
						drNew["CLZL"] = dSL;
					}

					if (blkbz)
					{
						drNew["XLXSBJYLZDMX_GYBZ"] = dr["XLXSBJYLZDMX_GYBZ"].ToString().Trim();
					}
					dt.Rows.Add(drNew);
				}
			}
			#endregion
			//删除无效栏位
			foreach (string sBJCLID in this.dicBJCL_Visible.Keys) {
				string sbjclID = sBJCLID;
				// Materials with no nonzero quantity in any row lose every column they were given,
				// in both the grid and the table, so the rendered table and the grid stay aligned.
				if (dicBJCL_Visible[sbjclID].Equals("N")) {
					grdXLBJDMX.Columns.Remove(grdXLBJDMX.FindColumnByFieldName(sbjclID + "_SL"));
					if (dt.Columns.Contains(sbjclID + "_SL"))
						dt.Columns.Remove(sbjclID + "_SL");
					if (dicBJCL_WL.ContainsKey(sbjclID)) {
						grdXLBJDMX.Columns.Remove(grdXLBJDMX.FindColumnByFieldName(sbjclID + "_WLXX"));
						grdXLBJDMX.Columns.Remove(grdXLBJDMX.FindColumnByFieldName(sbjclID + "_WLJG"));
						grdXLBJDMX.Columns.Remove(grdXLBJDMX.FindColumnByFieldName(sbjclID + "_WLCB"));
						if (dt.Columns.Contains(sbjclID + "_WLXX"))
							dt.Columns.Remove(sbjclID + "_WLXX");
						if (dt.Columns.Contains(sbjclID + "_WLJG"))
							dt.Columns.Remove(sbjclID + "_WLJG");
						if (dt.Columns.Contains(sbjclID + "_WLCB"))
							dt.Columns.Remove(sbjclID + "_WLCB");
					} else {
						grdXLBJDMX.Columns.Remove(grdXLBJDMX.FindColumnByFieldName(sbjclID + "_CLJG"));
						grdXLBJDMX.Columns.Remove(grdXLBJDMX.FindColumnByFieldName(sbjclID + "_CLCB"));
						if (dt.Columns.Contains(sbjclID + "_CLJG"))
							dt.Columns.Remove(sbjclID + "_CLJG");
						if (dt.Columns.Contains(sbjclID + "_CLCB"))
							dt.Columns.Remove(sbjclID + "_CLCB");
					}
				}
			}

			// Caps the grid at 450 columns. Example: with 500 columns, indexes 499 down to 449 are
			// removed, 449 are kept, and the centred '...' column is added as the 450th. The
			// DataTable keeps every column.
			if (grdXLBJDMX.Columns.Count > 450) {
				for (int j = grdXLBJDMX.Columns.Count - 1; j >= 449; j--) {
					grdXLBJDMX.Columns.Remove(grdXLBJDMX.Columns[j]);
				}
				AddColumn("LMCXSLF", "...", 60, HorizontalAlign.Center);
			}

			// The table is wrapped in a new DataSet, so callers read it as Tables[0].
			DataSet ds1 = new DataSet();
			ds1.Tables.Add(dt);
			return ds1;
		}
		private void InitDic()
		{
			// Loads once per page instance. If the query returns no rows, the dictionary stays
			// empty and the query runs again on the next call, which here means once for every
			// bound row.
			if (dicJGBTJYZ.Count > 0) return;
			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(tMISPRO);
			sql.Clear();
			// Unlike the column query in GetSQLDataSet, this reads every JZJ factor whatever the
			// price table, so the reason text can name any factor.
			sql.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' ");
			DataSet dss = tMISPRO.OpenDataSet(sql);
			if (dss.Tables[0].Rows.Count > 0)
			{
				foreach (DataRow dr in dss.Tables[0].Rows)
				{
					dicJGBTJYZ.Add(dr["XLXSTZYZ_YZID"].ToString().Trim(), dr["XLXSTZYZ_YZMC"].ToString().Trim());
				}
			}
		}
		/// <summary>
		/// 批量价格表调价因子
		/// </summary>
		/// <param name="sBJDID"></param>
		/// <param name="sBJFLID"></param>
		/// <param name="sJGBID"></param>
		/// <param name="sBJDXHList"></param>
		/// <param name="VnewID"></param>
		/// <param name="sYZID"></param>
		/// <param name="YZZ"></param>
		private void PLTJ_JGBYZ(string sBJDID, string sBJFLID, string sJGBID, string sBJDXHList, int VnewID, string sYZID, double YZZ)
		{
			// The factor id is placed straight into a column name. Example: "JZ03" becomes "03"
			// and then XLXSBJDJJYZ_YZZ03. An id that is not digits once "JZ" is removed makes the
			// method return before anything is written.
			if (!System.Text.RegularExpressions.Regex.IsMatch(sYZID.Replace("JZ", ""), "^[0-9]+$")) return;
			ComponentCategoryInfo blxx = XLBJDUtils.GetBJFLXX(sBJFLID);
			AdjustFactorInfo yzxx = XLBJDUtils.GetYZXXByYZID(sYZID);
			string sTJYS = yzxx.XLXSTZYZ_TJYS;
			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(tMISPRO);
			sql.Clear();
			// Reads the quotation header together with its price table and category row. If the
			// quotation is not found, the method returns with no change.
			sql.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS, ");
			sql.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
			sql.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,XLXSBJFL_TZYLBL,");
			sql.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
			sql.Add(" from XLXSBJD ");
			sql.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
			sql.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
			sql.Add(" where XLXSBJD_BJDID=:pBJDID");
			sql.ParamByName("pBJDID").Value = sBJDID;
			DataSet ds = tMISPRO.OpenDataSet(sql);
			if (ds.Tables[0].Rows.Count == 0)
			{
				return;
			}
			// Of the header values, the later steps use the price table model code, the formula
			// ids passed to CalcUpdateJGBBJ, the rounding mode JSBLFS, and the taxed flag JZBJHS.
			string sJGBMXBH = ds.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
			string sJSGS = ds.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
			string sJSGS2 = ds.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
			string sJGBBJLY = ds.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
			string sJSBLFS = ds.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
			bool bIsHSBJ = ds.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");

			//取出保留小数位系统参数
			string sPriceDecimal = GetOption(100860000, "BJU002");
			// An empty option gives 5 decimals, and the value is then clamped to 0 to 8. Example:
			// "10" becomes 8, and "-1" becomes 0.
			int iXSWSPrice = string.IsNullOrEmpty(sPriceDecimal) ? 5 : CMISproConvert.StrToInt(sPriceDecimal);
			if (iXSWSPrice < 0) iXSWSPrice = 0;
			else if (iXSWSPrice > 8) iXSWSPrice = 8;//数据库精度8位小数
			//生成新记录ID,用于控制更新范围
			int iTempID = CMISproDataBase.NewID("DBERP", "V_XSBJJSJGB");
			DateTime dtNow = MISproUtils.GetServerTime();
			// The factor update, the staging insert, the recalculation, both merges and the
			// follow-up updates commit together, or all of them roll back on any exception. The
			// exception message is then shown to the user.
			tMISPRO.BeginTrans();
			try
			{
				//更新调整因子组
				sql.Clear();
				// Row scope, in order of precedence: when VnewID > 0, the rows listed in V_BJDXH
				// under that id; otherwise the rows in sBJDXHList; when both are empty, every row
				// of the quotation.
				sql.Add(string.Format(" update XLXSBJDJJYZ set XLXSBJDJJYZ_YZZ{0}=:pYZZ", sYZID.Replace("JZ", "")));
				sql.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID ");
				if (VnewID > 0)
				{
					sql.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID=:pID and XLXSBJDJJYZ_BJDID=V_BJDXH_BJDID and XLXSBJDJJYZ_XH=V_BJDXH_BJDXH)");
					sql.ParamByName("pID").Value = VnewID;
				}
				else if (!string.IsNullOrEmpty(sBJDXHList))
					sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDJJYZ_XH", sBJDXHList));
				sql.ParamByName("pBJDID").Value = sBJDID;
				sql.ParamByName("pYZZ").Value = YZZ;
				tMISPRO.ExecSQL(sql);


				sql.Clear();
				// Copies the base price and unit of the same rows into staging under iTempID.
				// CalcUpdateJGBBJ then computes list prices from these copies.
				sql.Add("insert into V_XSBJJSJGB(V_XSBJJSJGB_ID,V_XSBJJSJGB_TIMESTAMP,V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_JGBJJ,V_XSBJJSJGB_JGBJLDW) ");
				sql.Add("select :pID,:pTime,XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_JGBJJ,XLXSBJDMX_JLDW ");
				sql.Add("  from XLXSBJDMX");
				sql.Add(" where XLXSBJDMX_BJDID=:pBJDID");
				if (VnewID > 0)
				{
					sql.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID=:pVID and XLXSBJDMX_BJDID=V_BJDXH_BJDID and XLXSBJDMX_XH=V_BJDXH_BJDXH)");
					sql.ParamByName("pVID").Value = VnewID;
				}
				else if (!string.IsNullOrEmpty(sBJDXHList))
					sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
				sql.ParamByName("pID").Value = iTempID;
				sql.ParamByName("pTime").Value = dtNow;
				sql.ParamByName("pBJDID").Value = sBJDID;
				tMISPRO.ExecSQL(sql);

				DataSet dsJGBYZ = new DataSet();
				// When the price table has no factors, nothing is recalculated. The factor value
				// written above is still committed.
				XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dsJGBYZ);
				if (dsJGBYZ.Tables[0].Rows.Count > 0) {
					CalcUpdateJGBBJ(tMISPRO, sql, dsJGBYZ, iTempID, sBJDID, sBJFLID, sJGBMXBH, sJGBID, iXSWSPrice, sJSBLFS, tSession.UserId, tSession.UserName,sJSGS);

					sql.Clear();
					// Writes each staged list price back to its detail row, matched by quotation
					// and row number.
					sql.Add("merge into XLXSBJDMX tar ");
					sql.Add("using(select V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_JGBBJ from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
					sql.Add(" )sor ");
					sql.Add(" on (XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=V_XSBJJSJGB_BJDXH)");
					sql.Add(" when matched then update set XLXSBJDMX_JGBBJ=V_XSBJJSJGB_JGBBJ ");
					sql.ParamByName("pID").Value = iTempID;
					sql.ParamByName("pBJDID").Value = sBJDID;
					tMISPRO.ExecSQL(sql);

					//更新物料成本和材料成本
					sql.Clear();
					// Fills both the taxed and untaxed list price from the one computed value. The
					// rate is the largest ZZSL over all XLXSBJCL rows. Example with rate 13: a
					// taxed 113 gives an untaxed 100, and an untaxed 100 gives a taxed 113.
					sql.Add("merge into XLXSBJDCLCB tar ");
					sql.Add("using(select V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_JGBBJ,(select max(XLXSBJCL_ZZSL) as ZZSL from XLXSBJCL where 1=1) as ZZSL from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
					sql.Add(" )sor ");
					sql.Add(" on (XLXSBJDCLCB_BJDID=:pBJDID and XLXSBJDCLCB_XH=V_XSBJJSJGB_BJDXH)");
					sql.Add(" when matched then update set  ");
					if (bIsHSBJ) {
						sql.Add("  XLXSBJDCLCB_HSJGBBJ=V_XSBJJSJGB_JGBBJ,XLXSBJDCLCB_WSJGBBJ=V_XSBJJSJGB_JGBBJ/(1+isnull(ZZSL,0.0)/100.0)  ");
					} else
						sql.Add("  XLXSBJDCLCB_HSJGBBJ=V_XSBJJSJGB_JGBBJ*(1+isnull(ZZSL,0.0)/100.0),XLXSBJDCLCB_WSJGBBJ=V_XSBJJSJGB_JGBBJ  ");
					sql.ParamByName("pID").Value = iTempID;
					sql.ParamByName("pBJDID").Value = sBJDID;
					tMISPRO.ExecSQL(sql);

					//更新报价单明细表
					XLBJDUtils.UpdateBJDMX(tMISPRO, sql, sBJFLID, sBJDID, iXSWSPrice, blxx.XLXSBJFL_BJJCLLX, blxx.XLXSBJFL_LJJCLLX, blxx.XLXSBJFL_CPBJMRXSWS, sBJDXHList, 0, false, false, false, "", DateTime.MinValue, false, VnewID);
					//更新直叠检测工时
					XLBJDUtils.UpdateZDXJGS(tMISPRO, sql, sBJDID, sBJFLID, GetOption(100860000, "BJU002"), "", 0);
					//更新接检测工时
					XLBJDUtils.UpdateJSJGS(tMISPRO, sql, sBJDID, sBJFLID, GetOption(100860000, "BJU002"), "", 0);
					//更新报价单
					XLBJDUtils.UpdateXLXSBJD(tMISPRO, sql, sBJDID, blxx.XLXSBJFL_BJJCLLX, blxx.XLXSBJFL_LJJCLLX, blxx.XLXSBJFL_ZDXJJCLLX, blxx.XLXSBJFL_JYF, "", "", blxx.XLXSBJFL_YFWLID, blxx.XLXSBJFL_BJHYF);

					
				}
				// Before the commit, the XLBJDUtils follow-ups recalculate detail rows and header
				// totals. Only UpdateBJDMX receives the row scope (list and VnewID); the other
				// calls receive only the quotation and category.
				tMISPRO.CommitTrans();
			}
			catch (Exception ex)
			{
				// After rollback, the user sees the failure message and nothing is rethrown, so
				// the caller still refreshes the grid.
				tMISPRO.RollbackTrans();
				ShowMessage("批量调价失败：" + ex.Message);
			}
			finally
			{
				// Runs after the commit or rollback has finished, so the staging delete is not
				// part of the transaction. It removes this run's rows either way.
				sql.Clear();
				sql.Add("delete from V_XSBJJSJGB ");
				sql.Add("  where V_XSBJJSJGB_ID=:pID");
				sql.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
				sql.ParamByName("pID").Value = iTempID;
				sql.ParamByName("pBJDID").Value = sBJDID;
				tMISPRO.ExecSQL(sql);

				
			}
		}
		protected void btnPLTJ_OnDropDown(object sender, EventArgs e)
		{

			// Rebuilds the menu on each drop-down from the factors linked to the JGBID price
			// table. Nodes are keyed by factor id and follow the factor display order.
			btnPLTJ.Nodes.Clear();
			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(tMISPRO);
				DataSet ds=null;
			sql.Clear();
			sql.Add("select XLXSJGBYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS ");
			sql.Add("   from XLXSJGBYZ");
			sql.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=XLXSJGBYZ_YZID ");
			// A factor with no XLXSTZYZ match has a null TJYS, and the NOT IN test drops it. This
			// outer join therefore keeps only factors that have a matching definition whose TJYS
			// is not 2, 5 or 6.
			sql.Add(" where XLXSJGBYZ_JGBID=:pJGBID and XLXSTZYZ_TJYS not in('2','5','6') ");
			sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
			sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
			ds = tMISPRO.OpenDataSet(sql);
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				string sYZID = ds.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim();
				string sYZMC = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
				string sJJFS = ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
				string sTJYS = ds.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim();
				string strKey = sYZID;
				string strName = sYZMC;
				// Percentage-type methods get a "(%)" suffix. JJ factors get "(元)" only when their
				// TJLX is "1"; any other method gets no suffix.
				if (sJJFS.Equals("JD") || sJJFS.Equals("KD") || sJJFS.Equals("SX") || sJJFS.Equals("DD") || sJJFS.Equals("MD"))
				{
					strName += "(%)";
				}
				else if (sJJFS.Equals("JJ"))
				{
					if (XLBJDUtils.GetYZXXByYZID(sYZID).XLXSTZYZ_TJLX == "1")
						strName += "(元)";
				}
				btnPLTJ.Nodes.Add(new gtTreeNode(sYZID, strName));
			}
			// Refreshes the menu area so the newly built nodes reach the browser.
			MenuAreaUpdate();
		}
		protected void btnPLTJ_MenuItemClick(object sender, string ItemIndex)
		{
			string strKey = ItemIndex;
			string strName = btnPLTJ.Nodes.getTreeNodeByValue(strKey).Text;
			// "C" means every row of the quotation and "N" means only the ticked rows. "C" is
			// chosen when the grid has no tick column or nothing is ticked. The factor list is
			// cleared so that a stale value is not reused.
			if (!grdXLBJDMX.CheckBox || string.IsNullOrEmpty(grdXLBJDMX.CheckedRowIndexs))
				txtPLSZAll.Value = "C";
			else  txtPLSZAll.Value = "N";
			txtPLSZYZList.Value = "";
			//只能单个调价
			string sBJFLID = PageParam.GetRTrimString("BJFLID");
			string sBJDID = PageParam.GetRTrimString("BJDID");
			ComponentCategoryInfo blxx = XLBJDUtils.GetBJFLXX(sBJFLID);
			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(tMISPRO);
			sql.Clear();
			// A key written as "x|id" is reduced to its second part before it is passed on.
			if (strKey.Contains("|")) {
				string sID = strKey.Trim();
				strKey = sID.Split('|')[1];
			}
			TPageParams prms = new TPageParams();
			prms.UrlPath = "XLBJD_JGBYZInfo.aspx";
			prms.AddString("YZID", strKey);
			prms.AddString("YZMC", strName);
			// The dialog receives the scope and the client ids of both hidden fields and of
			// btnRefresh2. btnRefresh2_Click later reads txtPLSZAll and txtPLSZYZList.
			prms.AddString("PLSZAll", txtPLSZAll.Value);
			prms.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
			prms.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
			prms.AddString("btnRefreshCID", btnRefresh2.ClientID);
			OpenDialog(prms);
		}
		protected void btnRefresh_Click(object sender, EventArgs e)
		{
			// The paging handler clears the selection, so the index is saved and put back after
			// the rebuild.
			int iSet = grdXLBJDMX.SelectedIndex;
			moduleGV_PageIndexChanging(null, null);
			grdXLBJDMX.SelectedIndex = iSet;
		}
		protected void btnRefresh2_Click(object sender, EventArgs e)
		{
			string sBJDID = PageParam.GetRTrimString("BJDID");
			string sBJDXHList = "";
			int VnewID = 0;
			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(tMISPRO);

			// "N" builds a comma list of row numbers from the ticked rows' DataKeys and skips
			// empty and "0" values. Example: ticked indexes "0,2" with XH 5 and 9 give "5,9".
			if (txtPLSZAll.Value.Trim().Equals("N"))
			{
				//当前选中行
				string[] iRows = grdXLBJDMX.CheckedRowIndexs.Split(',');
				foreach (string s in iRows)
				{
					int iIdx = CMISproConvert.StrToInt(s.Trim());
					string sBJDXH = grdXLBJDMX.DataKeys[iIdx]["XLXSBJDMX_XH"].ToString().Trim();
					if (!sBJDXH.Equals("") && !sBJDXH.Equals("0"))
					{
						sBJDXHList += sBJDXH + ",";
					}
				}
				sBJDXHList = sBJDXHList.TrimEnd(',');
			}
			else if (txtPLSZAll.Value.Trim().Equals("C"))
			{
				//当前筛选范围内全部记录
				DateTime dtNow = MISproUtils.GetServerTime();
				// "C" takes a new list id (current maximum plus one) and lists rows in V_BJDXH.
				// The WHERE clause filters only by quotation, so every detail row of it is listed.
				VnewID = CMISproDataBase.GetMaxXH("DBERP", "V_BJDXH", "V_BJDXH_ID", "") + 1;
				InitEntityByCondition();
				sql.Clear();
				sql.Add(" insert into V_BJDXH(V_BJDXH_ID,V_BJDXH_TIMESTAMP,V_BJDXH_BJDID,V_BJDXH_BJDXH )");
				sql.Add(" select distinct :pID,:pTime,XLXSBJDMX_BJDID, XLXSBJDMX_XH ");
				sql.Add(" from XLXSBJDMX ");
				sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSBJDMX_XLXHID ");
				sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSBJDMX_DYDJID ");
				sql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
				sql.Add(" left join XLGGB on XLGGB_XLGGID=XLXSBJXLGGTHB_XLGGIDCH  and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
				if (XLBJDUtils.ExistXSCPML())
				{
					sql.Add(" left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ') ");
					sql.Add(" left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' ' ");
					sql.Add(" left join XLXSCPML on XLXSCPML_CPMLID= (case when XHMLA.XLXSBJXHML_CPMLID is null then XHMLB.XLXSBJXHML_CPMLID else XHMLA.XLXSBJXHML_CPMLID end ) ");
				}
				sql.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
				sql.ParamByName("pID").Value = VnewID;
				sql.ParamByName("pTime").Value = dtNow;
				sql.ParamByName("pBJDID").Value = sBJDID;
				tMISPRO.ExecSQL(sql);
			}
			//价格表因子调价
			string[] sArray = txtPLSZYZList.Value.Trim().Split('|');
			// The dialog is expected to leave "factor id|value" in the hidden field. Example:
			// "JZ03|5" gives factor JZ03 and value 5.
			string sYZID = sArray[0].Trim();
			double YZZ = CMISproConvert.StrToFloat(sArray[1]);
			string sBJFLID = PageParam.GetRTrimString("BJFLID");
			string sJGBID = PageParam.GetRTrimString("JGBID");
			//调整
			PLTJ_JGBYZ(sBJDID, sBJFLID, sJGBID, sBJDXHList, VnewID, sYZID, YZZ);

			// The row list written for scope "C" is deleted after the adjustment, whether or not
			// the adjustment succeeded.
			if (VnewID > 0)
			{
				sql.Clear();
				sql.Add("delete from V_BJDXH where V_BJDXH_ID=:pVID and V_BJDXH_BJDID =:pBJDID ");
				sql.ParamByName("pVID").Value = VnewID;
				sql.ParamByName("pBJDID").Value = sBJDID;
				tMISPRO.ExecSQL(sql);
			}

			// Rebuilds the grid so the new list prices show, then refreshes the form area.
			moduleGV_PageIndexChanging(null, null);
			FormAreaUpdate();
		}
		protected void btnHSJJ_Click(object sender, EventArgs e)
		{
			// A selected row is required. Its DataKeys provide model, spec, standard, voltage and
			// row number for the dialog.
			if (grdXLBJDMX.SelectedIndex < 0)
			{
				ShowMessage("请选择处理记录！");
				return;
			}
			string XLXHID = grdXLBJDMX.DataKeys[grdXLBJDMX.SelectedIndex]["XLXSBJDMX_XLXHID"].ToString().Trim();
			string XLGGID = grdXLBJDMX.DataKeys[grdXLBJDMX.SelectedIndex]["XLXSBJDMX_XLGGID"].ToString().Trim();
			string XLBZID = grdXLBJDMX.DataKeys[grdXLBJDMX.SelectedIndex]["XLXSBJDMX_XLBZID"].ToString().Trim();
			string DYDJID = grdXLBJDMX.DataKeys[grdXLBJDMX.SelectedIndex]["XLXSBJDMX_DYDJID"].ToString().Trim();
			string XH = grdXLBJDMX.DataKeys[grdXLBJDMX.SelectedIndex]["XLXSBJDMX_XH"].ToString().Trim();
			TPageParams prms = new TPageParams();
			// IsJGEJGB picks which of the two list pages the dialog opens. All other values are
			// passed through from this page's own parameters.
			if (XLBJDUtils.IsJGEJGB(PageParam.GetRTrimString("JGBID")))
				prms.UrlPath = "XLBJD_JGECBZSList.aspx";
			else
				prms.UrlPath = "XLBJD_CBZSList.aspx";
			prms.CallAction = TPageCallAction.Add;
			prms.AddString("XLXHID", XLXHID);
			prms.AddString("XLGGID", XLGGID);
			prms.AddString("XLBZID", XLBZID);
			prms.AddString("DYDJID", DYDJID);
			prms.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
			prms.AddString("XH", XH);
			prms.AddString("BJRQ", PageParam.GetRTrimString("BJRQ"));
			prms.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
			prms.AddString("JGBID", PageParam.GetRTrimString("JGBID"));
			prms.AddString("JGBIDS", PageParam.GetRTrimString("JGBIDS"));
			prms.AddString("HSBZ", PageParam.GetRTrimString("HSBZ"));
			prms.AddString("BJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
			prms.AddString("TBJCLID", PageParam.GetRTrimString("TBJCLID"));
			prms.AddString("LBJCLID", PageParam.GetRTrimString("LBJCLID"));
			prms.AddString("TJ", PageParam.GetRTrimString("TJ"));
			prms.AddString("LJ", PageParam.GetRTrimString("LJ"));
			prms.AddString("JCLLX", PageParam.GetRTrimString("JCLLX"));
			prms.AddString("LJJCLLX", PageParam.GetRTrimString("LJJCLLX"));
			prms.AddString("BJLY", PageParam.GetRTrimString("BJLY"));
			prms.AddString("CPBJMRXSWS", PageParam.GetRTrimString("CPBJMRXSWS"));
			prms.AddString("TZCLHQ", PageParam.GetRTrimString("TZCLHQ"));
			prms.AddString("CANEDIT", PageParam.GetRTrimString("CANEDIT"));
			prms.AddString("ZDXJJCLLX", PageParam.GetRTrimString("ZDXJJCLLX"));
			prms.AddString("JYF", PageParam.GetRTrimString("JYF"));
			prms.AddString("YSJDID", PageParam.GetRTrimString("YSJDID"));
			prms.AddString("GYSID", PageParam.GetRTrimString("GYSID"));
			prms.AddString("YFWLID", PageParam.GetRTrimString("YFWLID"));
			prms.AddString("BJHYF", PageParam.GetRTrimString("BJHYF"));
			// When TZCLHQ is "Y", btnRefresh's client id is passed as well. The dialog is opened
			// without it otherwise.
			if (PageParam.GetRTrimString("TZCLHQ").Equals("Y"))
				OpenModuleDialog(100860044, prms, btnRefresh.ClientID);
			else
				OpenModuleDialog(100860044, prms);
		}
		protected void btnSJDC_Click(object sender, EventArgs e)
		{
			TDatabase dbQD = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sqlQD = new SqlBuilder(dbQD);
			// Checks whether any detail row has reason code 'A' before exporting.
			sqlQD.Add("select 1 from XLXSBJDMX where isnull(XLXSBJDMX_JSYCBZ,' ' )='A' and XLXSBJDMX_BJDID = :pBJDID");
			sqlQD.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
			if (dbQD.OpenDataSet(sqlQD).Tables[0].Rows.Count > 0)
			{
				Confirm.Register("IsQD", "当前报价单明细存在材料价缺失/有用量栏目未指定材料的产品记录，是否确认导出？");
				// Two-round confirm: an empty answer asks the question and ends this request. The
				// answer comes back on a later request, where "N" clears it and stops, and "Y"
				// clears it and goes on to export.
				if (Confirm.GetValue("IsQD").Trim().Equals(""))
				{
					Confirm.Ask("IsQD");
					return;
				}
				else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
				{
					Confirm.Clear();
					return;
				}
				else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
				{
					Confirm.Clear();
				}
			}
			InitEntityByCondition();
			short iTCPBSYS = 0;
			short iLCPBSYS = 0;
			string UATCPBSYS = string.Empty;
			string UALCPBSYS = string.Empty;
			// Header colours for the two material kinds come from configuration as short colour
			// indexes; an empty or unparsable value gives 0.
			if (!XLBJDUtils.GetQuotationConfig(100860010).TabProductLabelSymbol.Trim().Equals(""))
				iTCPBSYS =(short)CMISproConvert.StrToInt(XLBJDUtils.GetQuotationConfig(100860010).TabProductLabelSymbol.Trim(),0);
			if (!XLBJDUtils.GetQuotationConfig(100860010).ProductLabelSymbol.Trim().Equals(""))
				iLCPBSYS = (short)CMISproConvert.StrToInt(XLBJDUtils.GetQuotationConfig(100860010).ProductLabelSymbol.Trim(),0);

			bool bIsXSCLCB = false;
			if (this.CurQueryEntity.FieldByName("XSCLCB").Value == "True")
			{
				bIsXSCLCB = true;
			}
			int CLJGNumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
			string sExport = PageParam.GetRTrimString("BJDID");
			string sTempFileName = "";
			// The file is named after the quotation id plus a fixed suffix and is written as .xlsx
			// under the temp path.
			sTempFileName = sExport + "报价单表价";
			string pathfile = FileService.CombineTempPath(sTempFileName + ".xlsx");
			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");

			#region 获取材料ID与产品编码

			Dictionary<string, string> dicWLID = new Dictionary<string, string>();
			SqlBuilder sqlWL = new SqlBuilder(tMISPRO);
			sqlWL.Clear();
			sqlWL.Add(" select XLXSBJCLWL_WLID,XLXSBJCLWL_JGYWLID ");
			sqlWL.Add(" from XLXSBJCLWL ");
			sqlWL.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
			DataSet dsWL = tMISPRO.OpenDataSet(sqlWL);
			if (dsWL.Tables[0].Rows.Count > 0) {
				foreach (DataRow dr in dsWL.Tables[0].Rows) {
					string sWLID = dr["XLXSBJCLWL_WLID"].ToString().Trim();
					string sJGYWLID = dr["XLXSBJCLWL_JGYWLID"].ToString().Trim();
					if (!dicWLID.ContainsKey(sWLID)) {
						dicWLID.Add(sWLID, sJGYWLID);
					}
				}
			}

			#endregion
			#region 构造查询结果DataTable

			SqlBuilder sql = new SqlBuilder(tMISPRO);
			DataTable dt = new DataTable();
			//excel栏位及表字段映射
			Dictionary<string, string> dicFildruler = new Dictionary<string, string>();

			// Mirrors the SQL and table build in GetSQLDataSet, but records each exported column
			// and its header in dicFildruler instead of adding grid columns. Any table column
			// missing from dicFildruler is dropped before the file is written.
			StringBuilder strSQL = new StringBuilder();
			strSQL.AppendLine(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID, rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSBJDMX_DYDJID,");
			strSQL.AppendLine("  XLXSBJDMX_XLYSID,rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC)  as  XLYS,XLXSBJDMX_BJCP,XLXSBJDMX_PWQDID,XLXSBJDMX_PWQDWLMC,XLXSBJDMX_PWQDMS,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_JGBJJ");
			//构造基础字段
			dt.Columns.Add("XLXSBJDMX_BJDID", typeof(string));
			dt.Columns.Add("XLXSBJDMX_XH", typeof(double));
			dt.Columns.Add("XLXSBJDMX_XSSX", typeof(double));
			// Row number, quotation id, the bare standard id and the bare colour id are never
			// added to the map, so they are not exported.
			dicFildruler.Add("XLXSBJDMX_XSSX", "显示序号");
		
			dt.Columns.Add("XLXSBJDMX_XLXHID", typeof(string));
			dicFildruler.Add("XLXSBJDMX_XLXHID", "型号");
			dt.Columns.Add("XLXSBJDMX_XLGGID", typeof(string));
			dicFildruler.Add("XLXSBJDMX_XLGGID", "规格");
			dt.Columns.Add("XLXSBJDMX_XLBZID", typeof(string));
			dt.Columns.Add("XLBZ", typeof(string));
			dicFildruler.Add("XLBZ", "标准");
			dt.Columns.Add("XLXSBJDMX_DYDJID", typeof(string));
			dicFildruler.Add("XLXSBJDMX_DYDJID", "电压等级");
			dt.Columns.Add("XLXSBJDMX_XLYSID", typeof(string));
			dt.Columns.Add("XLYS", typeof(string));
			dicFildruler.Add("XLYS", "颜色");
			dt.Columns.Add("XLXSBJDMX_BJCP", typeof(string));
			dicFildruler.Add("XLXSBJDMX_BJCP", "报价产品");
			BidFormConfig pz = XLBJDUtils.GetQuotationConfig(100860000);
			if (pz.SalesPositionList == "Y") {
				dt.Columns.Add("XLXSBJDMX_PWQDID", typeof(string));
				dt.Columns.Add("XLXSBJDMX_PWQDWLMC", typeof(string));
				dt.Columns.Add("XLXSBJDMX_PWQDMS", typeof(string));
				dicFildruler.Add("XLXSBJDMX_PWQDID", "配网清单ID");
				dicFildruler.Add("XLXSBJDMX_PWQDWLMC", "物料名称");
				dicFildruler.Add("XLXSBJDMX_PWQDMS", "描述");
			}
			dt.Columns.Add("XLXSBJDMX_JGBJJ", typeof(double));
			// Here JSYCBZ is selected right after the base price and always kept in the table. It
			// is exported only when XSFBJYY adds it to the map.
			strSQL.AppendLine(" ,XLXSBJDMX_JSYCBZ ");
			if (PageParam.GetRTrimString("HSBZ").Equals("Y")) {
				dicFildruler.Add("XLXSBJDMX_JGBJJ", "含税基价");
			} else {
				dicFildruler.Add("XLXSBJDMX_JGBJJ", "无税基价");
			}
			//调整因子组
			bool IsZSTZYZ = false;
			IsZSTZYZ = this.CurQueryEntity.FieldByName("ZSBJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (IsZSTZYZ) {
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ01 as TZYZ_JZ01 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ02 as TZYZ_JZ02 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ03 as TZYZ_JZ03 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ04 as TZYZ_JZ04 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ05 as TZYZ_JZ05 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ06 as TZYZ_JZ06 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ07 as TZYZ_JZ07 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ08 as TZYZ_JZ08 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ09 as TZYZ_JZ09 ");
				strSQL.AppendLine(",XLXSBJDJJYZ_YZZ10 as TZYZ_JZ10 ");
				//动态添加列
				dt.Columns.Add("TZYZ_JZ01", typeof(double));
				dt.Columns.Add("TZYZ_JZ02", typeof(double));
				dt.Columns.Add("TZYZ_JZ03", typeof(double));
				dt.Columns.Add("TZYZ_JZ04", typeof(double));
				dt.Columns.Add("TZYZ_JZ05", typeof(double));
				dt.Columns.Add("TZYZ_JZ06", typeof(double));
				dt.Columns.Add("TZYZ_JZ07", typeof(double));
				dt.Columns.Add("TZYZ_JZ08", typeof(double));
				dt.Columns.Add("TZYZ_JZ09", typeof(double));
				dt.Columns.Add("TZYZ_JZ10", typeof(double));
				sql.Clear();
				sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC,XLXSTZYZ_JJFS ");
				sql.Add("  from XLXSTZYZ");
				sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' ");
				if (!PageParam.GetRTrimString("JGBID").Equals("")) {
					sql.Add("  and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID)");
					sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
				}
				sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
				DataSet ds = tMISPRO.OpenDataSet(sql);
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
					string sJJFS = ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
					string s = sJJFS.Equals("JJ") ? "(元)" : sJJFS.Equals("") ? "" : "(%)";
					string HeadText = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + s;
					string sDataField = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
					// A factor id returned twice would make Add throw, since each key may be added
					// only once.
					dicFildruler.Add(sDataField, HeadText);
				}
			}

			strSQL.AppendLine(" ,XLXSBJDMX_JGBBJ ");
			dt.Columns.Add("XLXSBJDMX_JGBBJ", typeof(double));
			if (PageParam.GetRTrimString("HSBZ").Equals("Y"))
				dicFildruler.Add("XLXSBJDMX_JGBBJ", "含税表价");
			else
				dicFildruler.Add("XLXSBJDMX_JGBBJ", "无税表价");
			
			dt.Columns.Add("XLXSBJDMX_JSYCBZ", typeof(string));
			bool IsFBJYY = false;
			IsFBJYY = this.CurQueryEntity.FieldByName("XSFBJYY").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (IsFBJYY) {
				dicFildruler.Add("XLXSBJDMX_JSYCBZ", "负表价原因");
			}

			#region  材料JG栏位处理

			Dictionary<string, string> dicJZSBJRCBLM = new Dictionary<string, string>();
			bool IsZSJJZC = false;//增设价格栏位
			IsZSJJZC = this.CurQueryEntity.FieldByName("ZSJJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (IsZSJJZC) {
				if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLJGCZBLM where isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ")) {
					sql.Clear();
					sql.Add(" select BJDLJZSBJRCBLM_XH,BJDLJZSBJRCBLM_BJDCLCBLMH from BJDLJZSBJRCBLM where BJDLJZSBJRCBLM_BJDID = :pBJDID ");
					sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
					DataSet dsRCLM = tMISPRO.OpenDataSet(sql);
					if (dsRCLM.Tables[0].Rows.Count > 0) {
						foreach (DataRow dr in dsRCLM.Tables[0].Rows) {
							string sAll = dr["BJDLJZSBJRCBLM_XH"].ToString().Trim() + "," + dr["BJDLJZSBJRCBLM_BJDCLCBLMH"].ToString().Trim();
							if (!dicJZSBJRCBLM.ContainsKey(sAll))
								dicJZSBJRCBLM.Add(sAll, sAll);
						}
					}
				}
				strSQL.AppendLine(" ,'" + GetOption(100860000, "BJU003") + "' as JLDW ");
				dt.Columns.Add("JLDW", typeof(string));
				dicFildruler.Add("JLDW", "计量单位");
				//材料重量
				strSQL.AppendLine(" ,0 as CLZL ");
				dt.Columns.Add("CLZL", typeof(double));
				dicFildruler.Add("CLZL", "材料重量");
				// Material cost decimals are read here as in GetSQLDataSet, but the export map
				// keeps no formats.
				CLJGNumberDecimalPlace = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);
				//获取物料名称
				if (!(this.dicCLWL.Count > 0)) {
					sql.Clear();
					sql.Add(" select WL_WLID,WL_MC,WL_GG ");
					sql.Add(" from XLXSBJCLWL ");
					sql.Add(" left join WL on XLXSBJCLWL_WLID = WL_WLID ");
					sql.Add(" where 1=1 ");
					sql.Add(" order by XLXSBJCLWL_WLID ");
					DataSet dsCLWL = tMISPRO.OpenDataSet(sql);
					foreach (DataRow dr in dsCLWL.Tables[0].Rows) {
						string sWLID = dr["WL_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
						string sWLMC = dr["WL_MC"].ToString().Trim() + " " + dr["WL_GG"].ToString().Trim();
						if (!dicCLWL.ContainsKey(sWLID)) { dicCLWL.Add(sWLID, sWLMC); }
					}
				}
				// The export finds materials through LoadBJCLInfo, which reads the slot ids
				// directly, rather than the LIKE query used for the grid. It does nothing when
				// dicBJCL is already filled.
				LoadBJCLInfo(sExport, tMISPRO);

				this.dicBJCL_Visible.Clear();
				
					// Every material in dicBJCL gets its columns here; the ones left at "N" are
					// removed after the rows are read.
					foreach (string sBJCLID in this.dicBJCL.Keys) {
						string sbjclID = sBJCLID;
						this.dicBJCL_Visible.Add(sbjclID, "N");
						string sbjclMC = this.dicBJCL[sbjclID];
						strSQL.AppendLine(" ,0 as " + sbjclID + "_SL ");
						dt.Columns.Add(sbjclID + "_SL", typeof(string));//材料数量
						dicFildruler.Add(sbjclID + "_SL", sbjclMC);
						if (this.dicBJCL_WL.ContainsKey(sbjclID)) {
							//存在物料的材料，物料信息
							strSQL.AppendLine(" ,' ' as " + sbjclID + "_WLXX ");
							strSQL.AppendLine(" ,0 as " + sbjclID + "_WLJG ");
							strSQL.AppendLine(" ,0 as " + sbjclID + "_WLCB ");
							dt.Columns.Add(sbjclID + "_WLXX", typeof(string));
							dt.Columns.Add(sbjclID + "_WLJG", typeof(double));
							dt.Columns.Add(sbjclID + "_WLCB", typeof(double));
							dicFildruler.Add(sbjclID + "_WLXX", "材料物料");
							dicFildruler.Add(sbjclID + "_WLJG", "物料价格(元/Kg)");
							if (bIsXSCLCB)
								dicFildruler.Add(sbjclID + "_WLCB", "物料成本");
						} else {
							strSQL.AppendLine(" ,' ' as " + sbjclID + "_CLJG ");
							strSQL.AppendLine(" ,0 as " + sbjclID + "_CLCB ");
							dt.Columns.Add(sbjclID + "_CLJG", typeof(double));
							dt.Columns.Add(sbjclID + "_CLCB", typeof(double));
							dicFildruler.Add(sbjclID + "_CLJG", "材料价格(元/Kg)");
							if (bIsXSCLCB)
								dicFildruler.Add(sbjclID + "_CLCB", "材料成本");
						}
					}
				
					for (int j = 1; j <= 80; j++) {
						strSQL.AppendLine(string.Format(" ,XLXSBJDCLCB_CLSL{0},XLXSBJDCLCB_CLID{0},XLXSBJDCLCB_CLDJ{0} ", j.ToString().PadLeft(2, '0').Trim()));
					}
			}
			#endregion
			#region 工艺备注栏位

			bool blkbz = false;
			blkbz = this.CurQueryEntity.FieldByName("GYBZ").Value.ToString().Trim().ToUpper().Equals("TRUE");
			if (blkbz) {
				dicFildruler.Add("XLXSBJYLZDMX_GYBZ", "工艺备注");
				strSQL.AppendLine(" ,XLXSBJYLZDMX_GYBZ ");
				dt.Columns.Add("XLXSBJYLZDMX_GYBZ", typeof(string));
			}
			#endregion
			//构建报价单报价明细表查询

			strSQL.AppendLine(" from XLXSBJDMX ");
			strSQL.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
			strSQL.AppendLine(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
			if (IsZSTZYZ) {
				strSQL.AppendLine(" left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH  ");
			}
			if (IsZSJJZC) {
				strSQL.AppendLine(" left join XLXSBJDCLCB on XLXSBJDCLCB_BJDID=XLXSBJDMX_BJDID and XLXSBJDCLCB_XH=XLXSBJDMX_XH  ");
			}
			if (blkbz) {
				strSQL.AppendLine(" left join ( select XLXSBJYLZD_BJDID,XLXSBJYLZD_SQDH,XLXSBJYLZDMX_BJDXH,XLXSBJYLZDMX_GYBZ ");
				strSQL.AppendLine(" from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where XLXSBJYLZD_BJDID = :pBJDID ) YLZDMX on XLXSBJYLZD_BJDID = XLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH    ");
			}
			strSQL.AppendLine(" where 1=1  and XLXSBJDMX_BJDID = :pBJDID ");
			strSQL.AppendLine(" order by XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
			sql.Clear();
			sql.Add(strSQL.ToString().Trim());
			sql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
			DataSet dss = tMISPRO.OpenDataSet(sql);
			if (dss.Tables[0].Rows.Count > 0) {
				foreach (DataRow dr in dss.Tables[0].Rows) {
					DataRow drNew = dt.NewRow();
					drNew["XLXSBJDMX_BJDID"] = dr["XLXSBJDMX_BJDID"].ToString().Trim();
					string sBJDXH = dr["XLXSBJDMX_XH"].ToString().Trim();
					drNew["XLXSBJDMX_XH"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_XH"].ToString().Trim());
					drNew["XLXSBJDMX_XSSX"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_XSSX"].ToString().Trim());
					drNew["XLXSBJDMX_XLXHID"] = dr["XLXSBJDMX_XLXHID"].ToString().Trim();
					drNew["XLXSBJDMX_XLGGID"] = dr["XLXSBJDMX_XLGGID"].ToString().Trim();
					drNew["XLXSBJDMX_XLBZID"] = dr["XLXSBJDMX_XLBZID"].ToString().Trim();
					drNew["XLBZ"] = dr["XLBZ"].ToString().Trim();
					drNew["XLXSBJDMX_DYDJID"] = dr["XLXSBJDMX_DYDJID"].ToString().Trim();
					drNew["XLXSBJDMX_XLYSID"] = dr["XLXSBJDMX_XLYSID"].ToString().Trim();
					drNew["XLYS"] = dr["XLYS"].ToString().Trim();
					drNew["XLXSBJDMX_BJCP"] = dr["XLXSBJDMX_BJCP"].ToString().Trim();
					if (pz.SalesPositionList == "Y") {
						drNew["XLXSBJDMX_PWQDID"] = dr["XLXSBJDMX_PWQDID"].ToString().Trim();
						drNew["XLXSBJDMX_PWQDWLMC"] = dr["XLXSBJDMX_PWQDWLMC"].ToString().Trim();
						drNew["XLXSBJDMX_PWQDMS"] = dr["XLXSBJDMX_PWQDMS"].ToString().Trim();
					}
					drNew["XLXSBJDMX_JGBJJ"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_JGBJJ"].ToString().Trim());
					if (IsZSTZYZ) {
						drNew["TZYZ_JZ01"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ01"].ToString().Trim());
						drNew["TZYZ_JZ02"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ02"].ToString().Trim());
						drNew["TZYZ_JZ03"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ03"].ToString().Trim());
						drNew["TZYZ_JZ04"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ04"].ToString().Trim());
						drNew["TZYZ_JZ05"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ05"].ToString().Trim());
						drNew["TZYZ_JZ06"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ06"].ToString().Trim());
						drNew["TZYZ_JZ07"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ07"].ToString().Trim());
						drNew["TZYZ_JZ08"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ08"].ToString().Trim());
						drNew["TZYZ_JZ09"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ09"].ToString().Trim());
						drNew["TZYZ_JZ10"] = CMISproConvert.StrToFloat(dr["TZYZ_JZ10"].ToString().Trim());
					}
					if (IsFBJYY) {
						// The reason code is turned into readable text in the row itself, since no
						// RowDataBound step runs for the export.
						InitDic();
						drNew["XLXSBJDMX_JSYCBZ"] = XLBJD_FBJXQList.BuildExceptionText(dr["XLXSBJDMX_JSYCBZ"].ToString().Trim(), dicJGBTJYZ);
					}
					drNew["XLXSBJDMX_JGBBJ"] = CMISproConvert.StrToFloat(dr["XLXSBJDMX_JGBBJ"].ToString().Trim());
					// The slot folding is the same as in GetSQLDataSet, so the exported
					// quantities, prices and costs match the grid.
					if (IsZSJJZC) {
						drNew["JLDW"] = dr["JLDW"].ToString().Trim();
						double dSL = 0;
						for (int j = 1; j <= 80; j++) {
							string sXH = sBJDXH + "," + j.ToString().PadLeft(2, '0');
							string sCLID = dr["XLXSBJDCLCB_CLID" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
							if (sCLID.Contains("|")) {
								string sbclWLID = sCLID.Split('|')[1];
								if (dicWLID.ContainsKey(sbclWLID)) sbclWLID = dicWLID[sbclWLID];
								sCLID = sCLID.Split('|')[0];
								if (dicBJCL.ContainsKey(sCLID)) {
									//存在物料的材料
									double dSL2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLSL" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									double dCLDJ2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLDJ" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									if (dSL2 != 0) { dicBJCL_Visible[sCLID] = "Y"; }
									drNew[sCLID + "_SL"] = CMISproConvert.StrToFloat(
										drNew[sCLID + "_SL"].ToString(), 0) + dSL2;

									if (dicCLWL.ContainsKey(sbclWLID)) {
										if (drNew[sCLID + "_WLXX"].ToString().Trim().Equals("")) {
											drNew[sCLID + "_WLXX"] = sbclWLID + "|" + dicCLWL[sbclWLID];
										} else if (!drNew[sCLID + "_WLXX"].ToString().Trim().Contains(sbclWLID + "|" + dicCLWL[sbclWLID])) {
											drNew[sCLID + "_WLXX"] = drNew[sCLID + "_WLXX"].ToString().Trim() + "...";
										}
									} else {
										if (drNew[sCLID + "_WLXX"].ToString().Trim().Equals("")) {
											drNew[sCLID + "_WLXX"] = sbclWLID;
										} else if (!drNew[sCLID + "_WLXX"].ToString().Trim().Contains(sbclWLID) || (sbclWLID.Equals("") && !drNew[sCLID + "_WLXX"].ToString().Trim().Equals(""))) {
											drNew[sCLID + "_WLXX"] = drNew[sCLID + "_WLXX"].ToString().Trim() + "...";
										}
									}
									//如果物料信息不止一个，则取消金额计算
									if (drNew[sCLID + "_WLXX"].ToString().EndsWith("...")) drNew[sCLID + "_WLJG"] = 0; else drNew[sCLID + "_WLJG"] = dCLDJ2;
									drNew[sCLID + "_WLCB"] = CMISproConvert.StrToFloat(
										drNew[sCLID + "_WLCB"].ToString(), 0) + (dCLDJ2 * dSL2);
									//报价单材料成本公式含延属价定值获取
									if (dicJZSBJRCBLM.ContainsKey(sXH)) drNew[sCLID + "_WLCB"] = 0;
									dSL += dSL2;
								}
							} else {
								if (dicBJCL.ContainsKey(sCLID)) {
									double dSL2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLSL" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									double dCLDJ2 = CMISproConvert.StrToFloat(dr["XLXSBJDCLCB_CLDJ" + j.ToString().PadLeft(2, '0').Trim()].ToString().Trim());
									if (dSL2 != 0) { dicBJCL_Visible[sCLID] = "Y"; }
									drNew[sCLID + "_SL"] = CMISproConvert.StrToFloat(
										drNew[sCLID + "_SL"].ToString(), 0) + dSL2;
									drNew[sCLID + "_CLJG"] = dCLDJ2;
									drNew[sCLID + "_CLCB"] = dCLDJ2 * CMISproConvert.StrToFloat(drNew[sCLID + "_SL"].ToString(), 0);
									//报价单材料成本公式含延属价定值获取
									if (dicJZSBJRCBLM.ContainsKey(sXH)) drNew[sCLID + "_CLCB"] = 0;
									dSL += dSL2;
								}
							}
						}
						drNew["CLZL"] = dSL;
					}

					if (blkbz) {
						drNew["XLXSBJYLZDMX_GYBZ"] = dr["XLXSBJYLZDMX_GYBZ"].ToString().Trim();
					}
					dt.Rows.Add(drNew);
				}
			}
			#endregion
			//删除无效栏位
			foreach (string sBJCLID in this.dicBJCL_Visible.Keys) {
				string sbjclID = sBJCLID;
				// Removes a hidden material from both the map and the table, so neither its data
				// nor its header reaches the file.
				if (dicBJCL_Visible[sbjclID].Equals("N")) {
					dicFildruler.Remove(sbjclID + "_SL");
					if (dt.Columns.Contains(sbjclID + "_SL"))
						dt.Columns.Remove(sbjclID + "_SL");
					if (dicBJCL_WL.ContainsKey(sbjclID)) {
						dicFildruler.Remove(sbjclID + "_WLXX");
						dicFildruler.Remove(sbjclID + "_WLJG");
						dicFildruler.Remove(sbjclID + "_WLCB");
						if (dt.Columns.Contains(sbjclID + "_WLXX"))
							dt.Columns.Remove(sbjclID + "_WLXX");
						if (dt.Columns.Contains(sbjclID + "_WLJG"))
							dt.Columns.Remove(sbjclID + "_WLJG");
						if (dt.Columns.Contains(sbjclID + "_WLCB"))
							dt.Columns.Remove(sbjclID + "_WLCB");
					} else {
						dicFildruler.Remove(sbjclID + "_CLJG");
						dicFildruler.Remove(sbjclID + "_CLCB");
						if (dt.Columns.Contains(sbjclID + "_CLJG"))
							dt.Columns.Remove(sbjclID + "_CLJG");
						if (dt.Columns.Contains(sbjclID + "_CLCB"))
							dt.Columns.Remove(sbjclID + "_CLCB");
					}
				}
			}
			DataSet ds1 = new DataSet();
			ds1.Tables.Add(dt);
			//调整excel栏位标题
			string sHeadText = "";
			// Two passes. Mapped columns get their header caption behind a marker prefix. Then,
			// walking backwards so RemoveAt does not shift columns not yet visited, the prefix is
			// stripped from marked columns and every unmarked column is removed.
			for (int i = 0; i < ds1.Tables[0].Columns.Count; i++) {
				if (dicFildruler.ContainsKey(ds1.Tables[0].Columns[i].ColumnName)) {
					sHeadText = ds1.Tables[0].Columns[i].ColumnName;
					ds1.Tables[0].Columns[i].Caption = "待处理列&_" + dicFildruler[sHeadText];
				}
			}
			for (int i = ds1.Tables[0].Columns.Count - 1; i >= 0; i--) {
				if (ds1.Tables[0].Columns[i].Caption.StartsWith("待处理列&_")) {
					ds1.Tables[0].Columns[i].Caption = ds1.Tables[0].Columns[i].Caption.Replace("待处理列&_", "");
				} else {
					ds1.Tables[0].Columns.RemoveAt(i);
				}
			}


			#region 打开显示在网页
			// Without rows, no file is written and a message is shown instead.
			if (ds1.Tables[0].Rows.Count > 0)
			{
				//处理错误信息
				string errMsg = "";
				#region 格式重新整理

				NpoiSheetData sheet = new NpoiSheetData();
				sheet.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();
				BraraRia.N_MISPRO.Data.NpoiColumnStyle columnStyle = new NpoiColumnStyle();
				columnStyle.DataFormat = "@";
				// After trimming, the first exported column is XLXSBJDMX_XSSX (A) and the second
				// is XLXSBJDMX_XLXHID (B), so column B, the model, is formatted as text ("@").
				sheet.ColumnStyle.Add("B", columnStyle);
				//将由字符型 设置为 数值行
				sheet.ColumnType = new Dictionary<string, NpoiColumnType>();
				string sColumnref = "";
				string columnSum = "";//求和的列字母标识
				//求金额（基价，物料和材料）
				string jeSum = GetBJJSGS(PageParam.GetRTrimString("JGBID"));
				// The list price formula is used only when material columns exist. Its JGBJJ
				// placeholder later becomes the item cost sum or the base price cell.
				if (!IsZSJJZC) jeSum = "";
				string strJGBBJ = "";
				string strJGBLDJ = "";

				//用于保存物料和材料栏位列ID
				Dictionary<int, string> dCL = new Dictionary<int, string>();
				// Material price columns: lCL keeps their 1-based numbers in order. dCL holds "1"
				// until the first data row with a nonzero price, and then that row's number.
				List<int> lCL = new List<int>();
				// GetLMZF takes a 1-based column number while ColIndexToReference takes the
				// 0-based index, hence i + 1 for the first and i for the second.
				for (int i = 0; i < dicFildruler.Count; i++)
				{
					if (ds1.Tables[0].Columns[i].ColumnName.StartsWith("XLXSBJDMX_XSSX"))
					{
						//表格和excel编号因为中间加了几行空行，必须获取真实得excel列编码用于设置类型样式
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.StartsWith("XLXSBJDMX_JGBJJ"))
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						// Records the letters of the base price and list price columns; formulas
						// are written into those cells.
						strJGBBJ = GetLMZF(i + 1);//基价
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.StartsWith("XLXSBJDMX_JGBBJ"))
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						strJGBLDJ = GetLMZF(i + 1);//表价
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.StartsWith("TZYZ_JZ"))
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						string sCName = ds1.Tables[0].Columns[i].ColumnName;
						sCName = sCName.Replace("TZYZ_", "");
						// Swaps a factor id in the list price formula for its cell. Example:
						// "JGBJJ*(1+(JZ01)/100.00)" with TZYZ_JZ01 in column M becomes
						// "JGBJJ*(1+(Mrow)/100.00)".
						jeSum = jeSum.Replace(sCName, GetLMZF(i + 1) + "row");
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.StartsWith("CLZL"))
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.EndsWith("_SL")) //材料的数量栏位是 材料名称+_SL
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						// Builds a sum of quantity times price. Example: quantity in F, item price
						// in H, quantity in J and material price in K give "+Frow*Hrow+Jrow*Krow";
						// for row 2 this becomes F2*H2+J2*K2.
						columnSum += "+" + GetLMZF(i + 1) + "row";
						string sKey = ds1.Tables[0].Columns[i].ColumnName;
						// The material id is the part of the column name before the first
						// underscore. Header cell row 1 of this column is marked for the matching
						// colour.
						if (IsTCP(sKey.Split('_')[0].Trim())) 
							UATCPBSYS += GetLMZF(i + 1) + "1,";
						else if (IsLCP(sKey.Split('_')[0].Trim()))
							UALCPBSYS += GetLMZF(i + 1) + "1,";
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.EndsWith("_WLJG"))//材料物料价格
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						columnSum += "*" + GetLMZF(i + 1) + "row";//总计需要叠加的列字母标识
						string sKey = ds1.Tables[0].Columns[i].ColumnName;
						if (IsTCP(sKey.Split('_')[0].Trim()))
							UATCPBSYS += GetLMZF(i + 1) + "1,";
						else if (IsLCP(sKey.Split('_')[0].Trim()))
							UALCPBSYS += GetLMZF(i + 1) + "1,";
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.EndsWith("_WLCB")) //材料的物料成本栏位是 材料名称+_WLCB
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						string sKey = ds1.Tables[0].Columns[i].ColumnName;
						if (IsTCP(sKey.Split('_')[0].Trim()))
							UATCPBSYS += GetLMZF(i + 1) + "1,";
						else if (IsLCP(sKey.Split('_')[0].Trim()))
							UALCPBSYS += GetLMZF(i + 1) + "1,";
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.EndsWith("_CLJG"))
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						columnSum += "*" + GetLMZF(i + 1) + "row";
						// Material price columns join the price tracking described above. Each
						// nonzero price after the first is replaced by a formula pointing to the
						// first nonzero cell.
						dCL.Add(i + 1, "1");
						lCL.Add(i + 1);
						string sKey = ds1.Tables[0].Columns[i].ColumnName;
						if (IsTCP(sKey.Split('_')[0].Trim()))
							UATCPBSYS += GetLMZF(i + 1) + "1,";
						else if (IsLCP(sKey.Split('_')[0].Trim()))
							UALCPBSYS += GetLMZF(i + 1) + "1,";
					}
					else if (ds1.Tables[0].Columns[i].ColumnName.EndsWith("_CLCB")) //材料的材料成本栏位是 材料名称+_CLCB
					{
						sColumnref = TExcelData.ColIndexToReference(i);
						sheet.ColumnType.Add(sColumnref, NpoiColumnType.Number);
						string sKey = ds1.Tables[0].Columns[i].ColumnName;
						if (IsTCP(sKey.Split('_')[0].Trim()))
							UATCPBSYS += GetLMZF(i + 1) + "1,";
						else if (IsLCP(sKey.Split('_')[0].Trim()))
							UALCPBSYS += GetLMZF(i + 1) + "1,";
					}
				}
				//处理excel公式
				NpoiCellData currCell = new NpoiCellData();
				// Formulas are keyed by cell reference such as "H5". Data rows start at Excel row
				// 2 because row 1 holds the headers.
				currCell.CellFormula = new Dictionary<string, string>();
				string columnRowSum = "";
				if (!columnSum.Equals("")||!jeSum.Equals(""))
				{
					for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
					{
						//设置excel每行的总计公式
						int iRow = i + 2;//excel内容开始行
						// Example: table row 0 is written to Excel row 2.
						string sRow = iRow.ToString().Trim();
						if (!columnSum.Equals(""))
						{
							//总计
							columnSum = columnSum.TrimStart('+');
							// Trimming the leading '+' is harmless when repeated. The total
							// formula is written into the base price cell of each row.
							columnRowSum = columnSum.Replace("row", sRow);
							currCell.CellFormula.Add(strJGBBJ + sRow, columnRowSum);
							//设置材料物料单价
							foreach (int icl in lCL) {
								// Example: price column H with 0 in row 2, 10 in row 3 and 12 in
								// row 4. Row 3 becomes the reference, and H4 gets the formula
								// "H3".
								double s = CMISproConvert.StrToFloat(ds1.Tables[0].Rows[i][icl - 1].ToString(), 0);
								if (s == 0) {
								} else if (dCL[icl].Equals("1")) {
									dCL[icl] = sRow;
								} else
									currCell.CellFormula.Add(GetLMZF(icl) + sRow, GetLMZF(icl) + dCL[icl]);
							}
						}
						//基价表表金
						if (!jeSum.Equals(""))
						{
							// JGBJJ is replaced only on the first row. After that the template
							// holds only "row" placeholders, which are swapped for each row number
							// in turn.
							if (!columnSum.Equals(""))
								jeSum = jeSum.Replace("JGBJJ", "(" + columnSum + ")");
							else
								jeSum = jeSum.Replace("JGBJJ", strJGBBJ + "row");
							string sJESumRow = jeSum.Replace("row", sRow);
							currCell.CellFormula.Add(strJGBLDJ + sRow, sJESumRow);
						}
					}
				}
				//单元格背景颜色处理
				if (!UATCPBSYS.Equals("") || !UALCPBSYS.Equals("")) {
					// Each marked header cell gets a solid fill: the first kind uses iTCPBSYS and
					// the second iLCPBSYS.
					currCell.CellColor = new Dictionary<string, short>();
					currCell.CellFillPattern = new Dictionary<string, gtFillPattern>();
					// The trailing comma is trimmed before splitting. If only one of the two lists
					// has entries, the other splits into a single empty string.
					string[] errCells = UATCPBSYS.TrimEnd(',').Split(',');
					string[] errCells2 = UALCPBSYS.TrimEnd(',').Split(',');
					foreach (string sCell in errCells)
					{
						columnRowSum = sCell;
						currCell.CellColor.Add(columnRowSum, iTCPBSYS);
						currCell.CellFillPattern.Add(columnRowSum, gtFillPattern.SolidForeground);
					}
					foreach (string sCell in errCells2)
					{
						columnRowSum = sCell;
						currCell.CellColor.Add(columnRowSum, iLCPBSYS);
						currCell.CellFillPattern.Add(columnRowSum, gtFillPattern.SolidForeground);
					}
				}
				#endregion
				// Writes the table, the formulas, the colours and the column types in one call;
				// any failure is reported through errMsg.
				TExcelData.CreateExcel_XLSX_NPOI(pathfile, ds1, true, currCell, sheet, ref errMsg);
				if (errMsg.Equals(""))
				{
					#region 下载

					FileInfo oFile = new FileInfo(pathfile);
					String url = Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?" +
								 "TempFileName=" + oFile.Name + "&FileName=" + sTempFileName + oFile.Extension;
					// The download runs through a hidden zero-size iframe pointing at the temp
					// download handler, so the page stays where it is.
					String sDL = "var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);" +
								 "var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';" +
								 "iJLDCfrm.src = '" + url + "';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
					AJAXRunScript(this, "OPENJLDC", sDL);

					#endregion
				}
				else
				{
					ShowMessage(errMsg);
				}
			}
			else
			{
				ShowMessage("无记录可以导出！");
			}
			#endregion
		}

		#region 颜色原因获取

		/// <summary>
		/// These caches are static, so all page instances in the process share them. Only the write
		/// path is locked. Entries never expire, so a later change to a material's JTZ or JLZ flag
		/// shows only after the process restarts.
		/// </summary>
		private static readonly object _tcpLcpLock = new object();
		private static Dictionary<string, bool> _tcpCache = new Dictionary<string, bool>();
		private static Dictionary<string, bool> _lcpCache = new Dictionary<string, bool>();

		/// <summary>
		/// An empty id gives false. Otherwise the first call for an id queries XLXSBJCL_JTZ = 'Y',
		/// and later calls read the cached answer.
		/// </summary>
		private bool IsTCP(string sBJCLID) {
			if (string.IsNullOrEmpty(sBJCLID)) return false;
			if (!_tcpCache.ContainsKey(sBJCLID)) {
				TDatabase dbCL = TContextDatabases.GetDatabase("DBERP");
				SqlBuilder sqlCL = new SqlBuilder(dbCL);
				sqlCL.Add("select 1 from XLXSBJCL where XLXSBJCL_JTZ='Y' and XLXSBJCL_BJCLID=:pBJCLID");
				sqlCL.ParamByName("pBJCLID").Value = sBJCLID;
				bool bRes = dbCL.OpenDataSet(sqlCL).Tables[0].Rows.Count > 0;
				// The check is repeated inside the lock, because another request may have stored
				// the same id between the first check and this point.
				lock (_tcpLcpLock) { // 防止并发重复写入
					if (!_tcpCache.ContainsKey(sBJCLID))
						_tcpCache.Add(sBJCLID, bRes);
				}
			}
			return _tcpCache[sBJCLID];
		}

		/// <summary>
		/// Same pattern as IsTCP, but tests XLXSBJCL_JLZ = 'Y' and caches into its own dictionary.
		/// </summary>
		private bool IsLCP(string sBJCLID) {
			if (string.IsNullOrEmpty(sBJCLID)) return false;
			if (!_lcpCache.ContainsKey(sBJCLID)) {
				TDatabase dbCL = TContextDatabases.GetDatabase("DBERP");
				SqlBuilder sqlCL = new SqlBuilder(dbCL);
				sqlCL.Add("select 1 from XLXSBJCL where XLXSBJCL_JLZ='Y' and XLXSBJCL_BJCLID=:pBJCLID");
				sqlCL.ParamByName("pBJCLID").Value = sBJCLID;
				bool bRes = dbCL.OpenDataSet(sqlCL).Tables[0].Rows.Count > 0;
				lock (_tcpLcpLock) {
					if (!_lcpCache.ContainsKey(sBJCLID))
						_lcpCache.Add(sBJCLID, bRes);
				}
			}
			return _lcpCache[sBJCLID];
		}
		#endregion

		
		private void LoadBJCLInfo(string sBJDID, TDatabase dberp)
		{
			// Does nothing when dicBJCL is already filled, so only the first caller in a request
			// decides the material set.
			if (dicBJCL.Count > 0) return;
			SqlBuilder sql = new SqlBuilder(dberp);
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("SELECT ");
			// Builds the list CLID01 to CLID80, padded to two digits to match the slot columns.
			for (int i = 1; i <= 80; i++)
			{
				if (i > 1) sb.AppendLine(",");
				sb.Append("XLXSBJDCLCB_CLID").Append(i.ToString().PadLeft(2, '0'));
			}
			sb.AppendLine(" FROM XLXSBJDCLCB WHERE XLXSBJDCLCB_BJDID = :pBJDID");
			sql.Add(sb.ToString());
			sql.ParamByName("pBJDID").Value = sBJDID;
			DataSet dsCLID = dberp.OpenDataSet(sql);
			Dictionary<string, string> dicAllCL = new Dictionary<string, string>();
			Dictionary<string, string> dicAllCLWL = new Dictionary<string, string>();
			foreach (DataRow dr in dsCLID.Tables[0].Rows)
			{
				// 遍历 1~80
				for (int i = 1; i <= 80; i++)
				{
					string sCLID = dr["XLXSBJDCLCB_CLID" + i.ToString().PadLeft(2, '0')].ToString().Trim();
					if (string.IsNullOrEmpty(sCLID)) continue;

					bool bContainWL = sCLID.Contains("|");
					// Only the part before '|' names the material; empty slots and empty material
					// parts are skipped. A material seen with '|' in any slot is also marked as
					// having items.
					string sCLKey = bContainWL ? sCLID.Split('|')[0] : sCLID;

					if (string.IsNullOrEmpty(sCLKey)) continue;

					if (!dicAllCL.ContainsKey(sCLKey))
						dicAllCL.Add(sCLKey, sCLKey);

					if (bContainWL && !dicAllCLWL.ContainsKey(sCLKey))
						dicAllCLWL.Add(sCLKey, sCLKey);
				}
			}

			if (dicAllCL.Count == 0) return;
			// 分批查询
			List<string> allKeys = new List<string>(dicAllCL.Keys);
			// Material ids are looked up 500 bound parameters at a time. Example: 1200 ids give
			// batches of 500, 500 and 200, with parameters pID0 upwards in each batch.
			int batchSize = 500;
			for (int start = 0; start < allKeys.Count; start += batchSize)
			{
				sql.Clear();
				sql.Add(" SELECT XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC ");
				sql.Add(" FROM XLXSBJCL ");
				sql.Add(" WHERE XLXSBJCL_BJCLID IN (");
				int paramIndex = 0;
				int end = Math.Min(start + batchSize, allKeys.Count);
				for (int i = start; i < end; i++)
				{
					if (paramIndex > 0) sql.Add(",");
					string sParam = "pID" + paramIndex.ToString();
					sql.Add(":" + sParam);
					sql.ParamByName(sParam).Value = allKeys[i];
					paramIndex++;
				}
				sql.Add(") ");
				sql.Add(" ORDER BY XLXSBJCL_BJCLID ");
				DataSet ds = dberp.OpenDataSet(sql);
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					string sOriID = dr["XLXSBJCL_BJCLID"].ToString().Trim();
					// Dictionary keys are normalised for use in column names, but membership in
					// the item set is checked against the raw id, because dicAllCLWL was filled
					// with raw ids.
					string sbclID = sOriID.Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
					string sbclMC = dr["XLXSBJCL_BJCLMC"].ToString().Trim();
					if (!dicBJCL.ContainsKey(sbclID))
					{
						dicBJCL.Add(sbclID, sbclMC);
						if (dicAllCLWL.ContainsKey(sOriID) && !dicBJCL_WL.ContainsKey(sbclID))
							dicBJCL_WL.Add(sbclID, sbclMC);
					}
				}
			}
		}

		/// <summary>
		/// Turns a 1-based column number into Excel letters. Examples: 1 gives "A", 26 gives "Z"
		/// (i1 = 1 and i2 = 0, so dicColName[0] + "Z"), 27 gives "AA", and 52 gives "AZ". Numbers
		/// above 702 ("ZZ") have no entry in the map.
		/// </summary>
		public static string GetLMZF(int i)
		{
			string s = "";
			Dictionary<int, string> dicColName = new Dictionary<int, string>();
			dicColName.Add(1, "A");
			dicColName.Add(2, "B");
			dicColName.Add(3, "C");
			dicColName.Add(4, "D");
			dicColName.Add(5, "E");
			dicColName.Add(6, "F");
			dicColName.Add(7, "G");
			dicColName.Add(8, "H");
			dicColName.Add(9, "I");
			dicColName.Add(10, "J");
			dicColName.Add(11, "K");
			dicColName.Add(12, "L");
			dicColName.Add(13, "M");
			dicColName.Add(14, "N");
			dicColName.Add(15, "O");
			dicColName.Add(16, "P");
			dicColName.Add(17, "Q");
			dicColName.Add(18, "R");
			dicColName.Add(19, "S");
			dicColName.Add(20, "T");
			dicColName.Add(21, "U");
			dicColName.Add(22, "V");
			dicColName.Add(23, "W");
			dicColName.Add(24, "X");
			dicColName.Add(25, "Y");
			dicColName.Add(26, "Z");
			dicColName.Add(0, "");
			dicColName.Add(-1, "");
			//存在多少个26进制
			int i1 = i / 26;
			// A remainder of 0 means the last letter is Z, so the leading part steps back by one.
			int i2 = i % 26;
			if (i2 == 0)
				s = dicColName[i1 - 1] + "Z";
			else
				s = dicColName[i1] + dicColName[i2];
			return s;
		}
		/// <summary>
		/// Builds the list price formula used in the export, in terms of JGBJJ and factor ids. It
		/// returns "" for price tables where IsJGEJGB is false.
		/// </summary>
		public static string GetBJJSGS(string sJGBID)
		{
			//导出报价单明细时，拼接基价公式
			string sBJJSGS = "";
			if (!XLBJDUtils.IsJGEJGB(sJGBID)) return sBJJSGS;

			TDatabase tMISPRO = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(tMISPRO);
			sql.Clear();
			// A stored formula on the price table wins; the formula is built from the factors only
			// when none is stored.
			sql.Add("select XLXSJGB_JSGS from XLXSJGB where XLXSJGB_JGBID=:pJGBID ");
			sql.ParamByName("pJGBID").Value = sJGBID;
			DataSet ds = tMISPRO.OpenDataSet(sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				sBJJSGS = ds.Tables[0].Rows[0]["XLXSJGB_JSGS"].ToString().Trim();
			}
			if (sBJJSGS.Equals(""))
			{
				DataSet dsJGBYZ = new DataSet();
				XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dsJGBYZ);
				Dictionary<string, string> dicYZ = new Dictionary<string, string>();
				Dictionary<string, string> dicJJFS = new Dictionary<string, string>();
				string sFirstJJFS = "";
				foreach (DataRow dr in dsJGBYZ.Tables[0].Rows)
				{
					string sTJYZID = dr["XLXSTZYZ_TJYZID"].ToString().Trim();
					string sZJZYZID = dr["XLXSJGBYZ_YZID"].ToString().Trim();
					string sJJFS = dr["XLXSTZYZ_JJFS"].ToString().Trim();
					// When any factor uses the SX method, the method returns "" and no formula is
					// used.
					if (sJJFS.Equals("SX")) return sBJJSGS;
					if (sFirstJJFS.Equals("")) sFirstJJFS = sJJFS;
					if (!dicJJFS.ContainsKey(sTJYZID)) dicJJFS.Add(sTJYZID, sJJFS);
					// Factor ids in the same TJYZ group are summed. Example: JZ01 and JZ02 in one
					// group give "JZ01+JZ02".
					if (dicYZ.ContainsKey(sTJYZID))
					{
						string s = dicYZ[sTJYZID] + "+" + sZJZYZID;
						dicYZ[sTJYZID] = s;
					}
					else
						dicYZ.Add(sTJYZID, sZJZYZID);
				}
				string sJD = "";
				string sJJ = "";
				string sKD = "";
				// JD groups multiply by (1 + sum/100), JJ groups add their sum, and KD groups
				// divide by (1 - sum/100). Groups with other methods are left out.
				foreach (string s in dicYZ.Keys)
				{
					if (dicJJFS[s].Equals("JD"))
					{
						//上浮
						sJD += "*(1+(" + dicYZ[s] + ")/100.00)";
					}
					else if (dicJJFS[s].Equals("JJ"))
					{
						//绝对值
						sJJ += "+" + dicYZ[s];
					}
					else if (dicJJFS[s].Equals("KD"))
					{
						//下浮
						sKD += "/(1-(" + dicYZ[s] + ")/100.00)";
					}
				}
				//JGBJJ*(1+35/100.00)+20
				sBJJSGS = "JGBJJ";
				// Example: JD group "JZ01+JZ02" and JJ group "JZ03". When JJFirst_JGBYZ is true
				// the result is "(JGBJJ+JZ03)*(1+(JZ01+JZ02)/100.00)"; otherwise it is
				// "JGBJJ*(1+(JZ01+JZ02)/100.00)+JZ03".
				if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
				{
					if (!sJJ.Equals(""))
					{
						sBJJSGS += sJJ;
						sBJJSGS = "(" + sBJJSGS + ")";
					}
					if (!sJD.Equals("")) sBJJSGS += sJD;
					if (!sKD.Equals("")) sBJJSGS += sKD;
				}
				else
				{
					if (!sJD.Equals("")) sBJJSGS += sJD;
					if (!sKD.Equals("")) sBJJSGS += sKD;
					if (!sJJ.Equals("")) sBJJSGS += sJJ;
				}
			}
			return sBJJSGS;
		}
		/// <summary>
		/// Writes the list price into every staging row under VnewID, using one MERGE. Factor
		/// values are summed per TJYZ group from the quotation's factor rows, the groups are
		/// combined into overall JD, KD, JJ and SX terms, and the result is rounded according to
		/// sJSBLFS. The sign of the base price is kept.
		/// </summary>
		public static void CalcUpdateJGBBJ(TDatabase dberp, SqlBuilder SQL, DataSet dsJGBYZ, int VnewID, string sBJDID, string sBJFLID, string sMXBH, string sJGBID, int iXSWS, string sJSBLFS, string sWHRID, string sWHR, string sJGBIDS)
		{
			string sBJJSGS = XLBJDUtils.GetJGBJSGS(sJGBID);
			//先按调价因子分类
			string sJD = "";
			string sJJ = "";
			string sKD = "";
			string sYS = "";
			string sSX = "";
			string sDD = "";
			int i = 0;
			for (i = 0; i < dsJGBYZ.Tables[0].Rows.Count; i++)
			{
				if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(""))
				{
					sJD += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
				}
				else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("1"))
				{
					sJJ += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
				}
				else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("3"))
				{
					sKD += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
				}
				else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("4"))
				{
					sSX += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
				}
				else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("5"))
				{
					sDD += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
				}
				else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("8"))
				{
					sYS += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
				}
			}
			sJD = sJD.TrimEnd(',');
			sJJ = sJJ.TrimEnd(',');
			sKD = sKD.TrimEnd(',');
			sYS = sYS.TrimEnd(',');
			sSX = sSX.TrimEnd(',');
			sDD = sDD.TrimEnd(',');
			//将报价公式因子拼接成升级比例公式
			string jdyzz = "1";
			string kdyzz = "1";
			string jjyzz = "0";
			string sxyzz = "1";

			// Reads the first row, so dsJGBYZ must not be empty; PLTJ_JGBYZ checks this before
			// calling. A group is closed only when TJYZID changes, so rows of one group must be
			// next to each other.
			string sTJYZ_PRE = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
			string sJJFS_PRE = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
			//剩余因子
			for (i = 1; i < dsJGBYZ.Tables[0].Rows.Count; i++)
			{
				// When the group changes, the finished group is added to its method's expression.
				// An SX value v counts as 1/(1 - v/100) when v >= 0 and as (1 + v/100) otherwise.
				// Example: 20 gives 1.25 and -20 gives 0.8.
				if (!sTJYZ_PRE.Equals(dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
				{
					//拼接公式
					if (sJJFS_PRE.Equals("JD"))
						jdyzz = jdyzz + "*(1+JDYZZ_" + sTJYZ_PRE + "/100.0)";
					else if (sJJFS_PRE.Equals("KD"))
						kdyzz = kdyzz + "/(1-KDYZZ_" + sTJYZ_PRE + "/100.0)";
					else if (sJJFS_PRE.Equals("JJ"))
						jjyzz = jjyzz + "+JJYZZ_" + sTJYZ_PRE;
					else if (sJJFS_PRE.Equals("SX"))
						sxyzz = sxyzz + "*(case when SXYZZ_" + sTJYZ_PRE
						+ ">=0 then 1/(1-SXYZZ_" + sTJYZ_PRE + "/100.0) else (1+SXYZZ_" + sTJYZ_PRE + "/100.0) end)";
					sTJYZ_PRE = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
					sJJFS_PRE = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
				}
			}
			// The last group is closed after the loop, since no following row triggers it.
			if (sJJFS_PRE.Equals("JD"))
				jdyzz = jdyzz + "*(1+JDYZZ_" + sTJYZ_PRE + "/100.0)";
			else if (sJJFS_PRE.Equals("KD"))
				kdyzz = kdyzz + "/(1-KDYZZ_" + sTJYZ_PRE + "/100.0)";
			else if (sJJFS_PRE.Equals("JJ"))
				jjyzz = jjyzz + "+JJYZZ_" + sTJYZ_PRE;
			else if (sJJFS_PRE.Equals("SX"))
				sxyzz = sxyzz + "*(case when SXYZZ_" + sTJYZ_PRE
						+ ">=0 then 1/(1-SXYZZ_" + sTJYZ_PRE + "/100.0) else (1+SXYZZ_" + sTJYZ_PRE + "/100.0) end)";

			SQL.Clear();
			SQL.Add(" merge into V_XSBJJSJGB tar ");
			SQL.Add(" using (  ");
			SQL.Add("select BJDID,BJDXH," + jdyzz + " as JDYZZ," + kdyzz + " as KDYZZ," + jjyzz + " as JJYZZ," + sxyzz + " as SXYZZ,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10 ");
			SQL.Add(" from ");
			SQL.Add("(");
			SQL.Add(" select XLXSBJDJJYZ_BJDID as BJDID,XLXSBJDJJYZ_XH as BJDXH,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,");
			SQL.Add(" (");
			// The inner select sums each group's value columns. Example: rows (JZ01, g1, JD),
			// (JZ02, g1, JD) and (JZ03, g2, JJ) give "(XLXSBJDJJYZ_YZZ01+XLXSBJDJJYZ_YZZ02) as
			// JDYZZ_g1" and "(XLXSBJDJJYZ_YZZ03) as JJYZZ_g2".
			SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}", dsJGBYZ.Tables[0].Rows[0]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
			sTJYZ_PRE = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
			sJJFS_PRE = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
			for (i = 1; i < dsJGBYZ.Tables[0].Rows.Count; i++)
			{
				if (sTJYZ_PRE.Equals(dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
				{
					SQL.Add(string.Format("+XLXSBJDJJYZ_YZZ{0}", dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
				}
				else
				{
					//生成一部分公式
					if (sJJFS_PRE.Equals("JD"))
						SQL.Add(") as JDYZZ_" + sTJYZ_PRE);
					else if (sJJFS_PRE.Equals("KD"))
						SQL.Add(") as KDYZZ_" + sTJYZ_PRE);
					else if (sJJFS_PRE.Equals("JJ"))
						SQL.Add(") as JJYZZ_" + sTJYZ_PRE);
					else if (sJJFS_PRE.Equals("SX"))
						SQL.Add(") as SXYZZ_" + sTJYZ_PRE);
					sTJYZ_PRE = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
					sJJFS_PRE = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
					SQL.Add(",(");
					SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}", dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
				}
			}
			if (sJJFS_PRE.Equals("JD"))
				SQL.Add(") as JDYZZ_" + sTJYZ_PRE);
			else if (sJJFS_PRE.Equals("KD"))
				SQL.Add(") as KDYZZ_" + sTJYZ_PRE);
			else if (sJJFS_PRE.Equals("JJ"))
				SQL.Add(") as JJYZZ_" + sTJYZ_PRE);
			else if (sJJFS_PRE.Equals("SX"))
				SQL.Add(") as SXYZZ_" + sTJYZ_PRE);
			SQL.Add(" from XLXSBJDJJYZ");
			SQL.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID ");
			SQL.Add(" ) a");
			SQL.Add(" )  sor ");
			SQL.Add(" on( ");
			// A staging row is matched on run id, quotation and row number, so only this run's
			// rows are updated.
			SQL.Add("     V_XSBJJSJGB_ID=:pID ");
			SQL.Add(" and V_XSBJJSJGB_BJDID=:pBJDID ");
			SQL.Add(" and V_XSBJJSJGB_BJDID=sor.BJDID ");
			SQL.Add(" and V_XSBJJSJGB_BJDXH=BJDXH ");
			SQL.Add(" ) ");
			SQL.Add(" when matched then update set ");
			// Model code "JGB" also multiplies by V_XSBJJSJGB_JGBYSJDZ, with 0 treated as 1. For
			// other models that multiplier is absent.
			if (sMXBH == "JGB")
			{
				// C1 and C2 round up to iXSWS decimals by scaling by 10^iXSWS, taking the ceiling
				// and dividing. Example with 2 decimals: 10.333 becomes 1033.3, then 1034, then
				// 10.34.
				if ((sJSBLFS.Equals("C1")) || (sJSBLFS.Equals("C2")))
				{
					//不能小于最低价的取正
					if (sBJJSGS.Equals(""))
					{
						if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
						{
							SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end)*{0},8))/{0}", Math.Pow(10, iXSWS)));
							// The price is computed on the absolute base and then multiplied by
							// -1, 0 or 1 according to the base's sign. A base of 0 therefore
							// always gives 0.
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
						else
						{
							SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end)*{0},8))/{0}", Math.Pow(10, iXSWS)));
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
					}
					else
					{
						// With a stored formula, each JZ is replaced by the matching
						// XLXSBJDJJYZ_YZZ column and JGBJJ by the absolute base rounded to iXSWS.
						// The formula then replaces the built JD, KD, JJ and SX terms.
						SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0}*{1},8))/{1}", sBJJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), Math.Pow(10, iXSWS)));
						SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
					}
				}
				else if (sJSBLFS.Equals("C3"))
				{
					// C3 rounds up to a multiple of 10. Example: 123.4 divided by 10 is 12.34, the
					// ceiling is 13, and the result is 130.
					if (sBJJSGS.Equals(""))
					{
						if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
						{
							SQL.Add(string.Format(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ,{0}))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end),{0})/10)*10", iXSWS.ToString().Trim()));
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
						else
						{
							SQL.Add(string.Format(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ,{0}))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end),{0})/10)*10", iXSWS.ToString().Trim()));
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
					}
					else
					{
						SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0},{1})/10)*10", sBJJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS.ToString().Trim()));
						SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
					}
				}
				else
				{
					// Any other mode rounds to iXSWS decimals with RoundFix. For JGB the
					// multiplier is applied after that rounding.
					if (sBJJSGS.Equals(""))
					{
						if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
						{
							SQL.Add("V_XSBJJSJGB_JGBBJ=(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end))");
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
						else
						{
							SQL.Add("V_XSBJJSJGB_JGBBJ=(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))," + iXSWS + ")*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end))");
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
					}
					else
					{
						SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=RoundFix({0},{1})", sBJJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS));
						SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
					}
				}
			}
			else
			{
				// Outside JGB, the C1, C2 and C3 variants without a stored formula use the
				// absolute base without first rounding it; the default rounding variant still
				// rounds it first.
				if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
				{
					//不能小于最低价的取正
					if (sBJJSGS.Equals(""))
					{
						if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
						{
							SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", Math.Pow(10, iXSWS)));
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
						else
						{
							SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", Math.Pow(10, iXSWS)));
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
					}
					else
					{
						SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0}*{1},8))/{1}", sBJJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), Math.Pow(10, iXSWS)));
						SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
					}
				}
				else if (sJSBLFS.Equals("C3"))
				{
					if (sBJJSGS.Equals(""))
					{
						if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
						{
							SQL.Add(string.Format(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", iXSWS.ToString().Trim()));
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
						else
						{
							SQL.Add(string.Format(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", iXSWS.ToString().Trim()));
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
					}
					else
					{
						SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0},{1})/10)*10", sBJJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS.ToString().Trim()));
						SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
					}
				}
				else
				{
					//四舍五入
					if (sBJJSGS.Equals(""))
					{
						if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
						{
							SQL.Add("V_XSBJJSJGB_JGBBJ=RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")");
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
						else
						{
							SQL.Add("V_XSBJJSJGB_JGBBJ=RoundFix(abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + iXSWS + ")");
							SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
						}
					}
					else
					{
						SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=RoundFix({0},{1})", sBJJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS));
						SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
					}
				}

			}

			// :pBJDID appears both inside the source select and in the match condition; it is
			// bound once.
			SQL.ParamByName("pID").Value = VnewID;
			SQL.ParamByName("pBJDID").Value = sBJDID;

			dberp.ExecSQL(SQL);
		}


		/// <summary>
		/// Each overload appends a BoundField to Columns and inserts the matching extended column
		/// definition at the front of ColumnsEx. This overload sets the CheckBox edit type.
		/// </summary>
		private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
		{
			BoundField bf = new BoundField();
			bf.DataField = sDataField;
			bf.HeaderText = HeadText;
			bf.ItemStyle.Width = Width;
			bf.HeaderStyle.Width = Width;
			this.grdXLBJDMX.Columns.Add(bf);
			gtGridView_Column cl = new gtGridView_Column();
			cl.DataField = sDataField;
			cl.EditType = TEditType.CheckBox;
			this.grdXLBJDMX.ColumnsEx.Insert(0, cl);
		}
		/// <summary>
		/// Plain text column with hover hints.
		/// </summary>
		private void AddColumn(string sDataField, string HeadText, int Width)
		{
			BoundField bf = new BoundField();
			bf.DataField = sDataField;
			bf.HeaderText = HeadText;
			bf.ItemStyle.Width = Width;
			bf.HeaderStyle.Width = Width;
			this.grdXLBJDMX.Columns.Add(bf);
			gtGridView_Column cl = new gtGridView_Column();
			cl.DataField = sDataField;
			cl.EditType = TEditType.Text;
			cl.ShowHint = true;
			this.grdXLBJDMX.ColumnsEx.Insert(0, cl);
		}
		/// <summary>
		/// Text column with a set alignment; used for the '...' column added when the column cap is
		/// reached.
		/// </summary>
		private void AddColumn(string sDataField, string HeadText, int Width, HorizontalAlign Align)
		{
			BoundField bf = new BoundField();
			bf.DataField = sDataField;
			bf.HeaderText = HeadText;
			bf.ItemStyle.Width = Width;
			bf.ItemStyle.HorizontalAlign = Align;
			bf.HeaderStyle.Width = Width;
			this.grdXLBJDMX.Columns.Add(bf);
			gtGridView_Column cl = new gtGridView_Column();
			cl.DataField = sDataField;
			cl.EditType = TEditType.Text;
			cl.ShowHint = true;
			this.grdXLBJDMX.ColumnsEx.Insert(0, cl);
		}
		/// <summary>
		/// Numeric column, right-aligned, shown with the given number of decimals.
		/// </summary>
		private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
		{
			BoundField bf = new BoundField();
			bf.DataField = sDataField;
			bf.HeaderText = HeadText;
			bf.ItemStyle.Width = Width;
			bf.HeaderStyle.Width = Width;
			bf.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
			this.grdXLBJDMX.Columns.Add(bf);
			gtGridView_Column cl = new gtGridView_Column();
			cl.DataField = sDataField;
			cl.EditType = TEditType.Number;
			cl.ShowHint = true;
			cl.NumberDecimalPlace = NumberDecimalPlace;
			this.grdXLBJDMX.ColumnsEx.Insert(0, cl);
		}

		/// <summary>
		/// Date column: 125 wide for date and time, 72 for other kinds.
		/// </summary>
		private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
		{
			BoundField bf = new BoundField();
			bf.DataField = sDataField;
			bf.HeaderText = HeadText;
			bf.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
			bf.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
			this.grdXLBJDMX.Columns.Add(bf);

			gtGridView_Column cl = new gtGridView_Column();
			cl.DataField = sDataField;
			cl.EditType = TEditType.DateTime;
			cl.DateTimeEditKins = DateTimeKind;
			this.grdXLBJDMX.ColumnsEx.Insert(0, cl);
		}
	}
}

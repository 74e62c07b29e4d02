/*
 * Code-behind for a detail page of a cable sales quotation. Page_Load sets module identity, page
 * size and column precision, then on first load fills the tree, filter controls and grid.
 * QueryGrid_OnQuery copies the filter controls, hidden fields, page parameters and options into
 * the shared entity, runs the SQL the entity builds, and binds either all rows or one page of
 * them. InitControl must run before the first query because the query reads the combos and check
 * boxes it fills. OnPreRender sets pager options and schedules client scripts after every request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Mode;
using BraraRia.N_WORKFLOW.Services;
using BraraRia.N_WORKFLOW.Instance;
using BraraRia.N_WORKFLOW.TableCache;
using BraraRia.N_WORKFLOW.Util;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Model;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Engine;
using BraraRia.N_MISPRO.Engine.Inter.Form;
using BraraRia.N_MISPRO.Engine.Logic;
using BraraRia.N_MISPRO.Engine.Logic.Model;
using BraraRia.N_MISPRO.Env;
using BraraRia.N_MISPRO.Exception;
using BraraRia.N_MISPRO.Export;
using BraraRia.N_MISPRO.Listener;
using BraraRia.N_MISPRO.Ole;
using BraraRia.N_MISPRO.Parse;
using BraraRia.N_MISPRO.QueryStatistics;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价单_明细操作界面类
    /// </summary>
    public partial class XLBJD_MXOper : OperationBase
    {
        #region 相关组件定义
        protected Table CustomButton;//卡片按钮
        protected gtButton btnRefreshCPYT;
        protected gtToolButton ProductCategoryButton;
        protected gtToolButton RefreshCatalogButton;
        protected gtToolButton BatchUpdateButton;
        protected gtToolButton btnPLLR;
        protected gtButton btnInsMX;
        protected HtmlInputText txtScrollTop;
        protected gtLabel ModelCodeLabel;
        protected gtTextBox ModelCodeBox;
        protected gtCheckBox ModelCodeRoundCheck;
        protected gtLabel SpecLabel;
        protected gtTextBox SpecBox;
        protected gtCheckBox SpecRoundCheck;
        protected gtLabel StandardLabel;
        protected gtComboBox StandardCombo;
        protected gtTextBox TaxIncludedBox;
        protected gtLabel GtLabel3;
        protected gtComboBox PriceLevelCombo;
        protected gtLabel GtLabel1;
        protected gtTextBox PriceCodeBox;
        protected gtLabel GtLabel2;
        protected gtTextBox ZjmBox;
        protected gtCheckBox StockCheck;
        protected gtCheckBox chkSELDR;
        protected gtLabel ElectricStandardLabel;
        protected gtCheckedDropDownList ElectricStandardCombo;
        protected UpdatePanel UPQueryTree;
        protected gtAjaxTreeView LeftQueryTree;
        protected gtPager pgBar;
        protected gtPageControl Tab;
        protected gtPagePanel DetailTab;
        protected UpdatePanel DetailPanel;
        protected gtAjaxGridView QueryGrid;

        protected HiddenField txtCURMX;   //当前项目列表_储存所有序号
        protected HiddenField CurrentDetailSort;   //当前排序项目列表_储存所有序号
        protected HiddenField txtSelXHID;       //储存左侧树形目录列表中被选中的结点序号
        protected HiddenField txtPLSZYZList;   //批量赋值项目累加
        protected HiddenField QuoteAdjustFlag;   //报价手法
        protected HiddenField QuoteDeductFlag;   //报价算法
        protected HiddenField txtTZZ;
        protected HiddenField QuoteRefPath;   //提资报价单获取路径
        /// <summary>
        /// Its trimmed value is passed to the query as entity.OrgSubFlag.
        /// </summary>
        protected HiddenField PriceGroupSearch;//价格方列表
        #endregion

        #region 页面加载 Page_Load
        /// <summary>
		/// 页面加载
		/// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module number used both for loading the saved page size and for reading the
            // quotation configuration in InitControl.
            UMID = 100860000;
            UMName = "线缆销售报价单";
            Tabs = Tab;
            CurMaster = Master;
            PageWidth = 1300;
            PageHeight = 600;
            // Registers the detail tab, grid, shared entity and update panel as one list set; this
            // runs on every request, postbacks included.
            AddListSetMap(new ListSet(DetailTab.ID, null, QueryGrid, entity, DetailPanel));
            if (!IsPostBack)
            {
                #region 第一次加载页面
                if (CurSession.DbId != "")       //语言经营单元为""时,表示是平台等公共操作,不需要加载页行数控件
                {
                   	// Loads the page size this user last saved for this module and page, then caps
                   	// it at 800, the same value CustomPageSize gets below.
                   	TGtPager.LoadPageSize(TContextDatabases.GetDatabase("DBERP"), CurSession.UserId, UMID, "XLBJD_MXOper.aspx", pgBar);
                    pgBar.MaxPageSize = 800;
                    if (pgBar.PageSize > 800) pgBar.PageSize = 800;
                }
                #endregion
            }
            CustomPageSize = 800;
            // Decimal places for the cost and price columns come from option BJU002, default 5
            // when the option is empty, clamped to 0..8; for example 12 becomes 8 and -3 becomes
            // 0.
            int k = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));	
            if (k < 0) k = 0;											
            else if (k > 8) k = 8;
          	InitGrid(k, PageParam.GetRTrimString("CPBJMRXSWS"),PageParam.GetRTrimString("BJDYZ"),
          	         PageParam.GetRTrimString("YZWPIDList"),PageParam.GetRTrimString("ReadOnlyYZ"),
          	         PageParam.GetRTrimString("BJFLID")); 
            QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").NumberDecimalPlace = k;
            QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCB").NumberDecimalPlace = k;
            QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBJJ").NumberDecimalPlace = k;
            QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJ").NumberDecimalPlace = k;
            // When option BJU030 gives a value of zero or more, the quantity column stops using
            // quantity formatting and takes that many decimals.
            int iBJU030 = CMISproConvert.StrToInt(GetOption("BJU030")); 
			if(iBJU030>=0){
                	QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJSL").NumberIsQuantity = false;
                	QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJSL").NumberDecimalPlace =iBJU030;
			}
            InitPage();
            Master.BtnOK.Visible=false; 
            Master.BtnQueryVisible= false; 
            Master.BtnCancel.Visible= false; 
            Master.BtnReportVisible=false;
            Master.PnlQuery.Visible=false;
            QueryGrid.EnabledToolBar= false; 
            QueryGrid.ReadOnly = false;        //在isPostback判断外定义的话,会导致分页等操作应用不起作用
            if (XLBJDUtils.ExistXSCPML()) LeftQueryTree.UseContextMenu = false; //存在销售产品目录时,不用提示
            if(CheckModule("101363007")){
	            ProductCategoryButton.Visible=true;
	
	            // The button caption is the module name configured for the user's unit; if that is
	            // empty, the active module's name is used instead.
	            String name= BraraRia.N_MISPRO.TableCache.OrgModelUtils.GetModuleName("N",BraraRia.N_MISPRO.TableCache.UserUtils.GetUser(CurSession.UserId).Sydwid,101363007);
	            if (name.Equals("")){
	                ActiveModule modules= BraraRia.N_MISPRO.TableCache.ActiveModuleUtils.GetActiveModule(101363007);
	                if (modules!=null){
	                    name=modules.Name;
	                }
	            }
	
	            // Button width grows with the caption's byte length under the system default
	            // encoding: 58 for up to 6 bytes, otherwise 58 plus 6 per extra byte, so 10 bytes
	            // give (10-6)*6+58 = 82.
	            byte[] bName = System.Text.Encoding.Default.GetBytes(name);
	
	            ProductCategoryButton.Caption=name;
	            if(bName.Length>6){
	                ProductCategoryButton.Width=(bName.Length-6)*6+58;
	            }else {
	                ProductCategoryButton.Width=58;
	            }
            }else{
	            ProductCategoryButton.Visible=false;
            }
            RefreshCatalogButton.Caption="刷新产品用途"; //默认名称
            if(XLBJDUtils.ExistXSCPML()) RefreshCatalogButton.Caption="刷新产品目录"; 
            // InitControl runs before QueryGrid_OnQuery because the query reads the combos and
            // check boxes it fills; txtCURMX is set to "Y" and the sort list is cleared before the
            // first query.
            if (!IsPostBack)
            {
                InitQueryTreeView();
                InitControl();        //对组件赋初始值
                txtCURMX.Value = "Y";	//当前项目列表
                CurrentDetailSort.Value = "";	//当前排序项目列表
                QueryGrid_OnQuery();  //对网格赋值
            }

            #region 批量输入版的明细处理
            // Runs on every request. When chkSELDR is checked, the SELDR column replaces the
            // grid's row check boxes and the batch buttons are hidden; otherwise the reverse.
            if (chkSELDR.Checked)
            {
                QueryGrid.FindColumnByFieldName("SELDR").Visible =true;
                QueryGrid.CheckBox = false;
                btnPLLR.Visible = false;
                BatchUpdateButton.Visible = false;
                MenuAreaUpdate();
            }
            else
            {
                QueryGrid.FindColumnByFieldName("SELDR").Visible = false; 
                QueryGrid.CheckBox = true;
                btnPLLR.Visible = true;
                BatchUpdateButton.Visible = true;
                MenuAreaUpdate();
            }
            #endregion
            // ASP.NET does not keep event subscriptions across postbacks, so the pager handlers
            // are attached again on every request.
            pgBar.PageChanged += pgBar_PageChanged;
            pgBar.PageSizeChanged += pgBar_PageSizeChanged;
        }
        #endregion

        #region 页面相关事件
        #region Form_OnQuery 对报价单明细网格数据进行赋值
        /// <summary>
        /// 对报价单明细网格数据进行赋值
        /// </summary>
        protected  void QueryGrid_OnQuery()
        {
            #region 参数赋值
            // Quotation, price table, org list and price-side ids come from the page parameters,
            // and precision and unit come from options BJU002 and BJU003.
            entity.BJDID = PageParam.GetRTrimString("BJDID");
            entity.JGBID = PageParam.GetRTrimString("JGBID");
            entity.OrgIdList = PageParam.GetRTrimString("JGCIDS");
            entity.JGFID = PageParam.GetRTrimString("JGFID");
            entity.PricePrecision = GetOption("BJU002");
            entity.UnitName = GetOption("BJU003");

            entity.sCurMX = txtCURMX.Value.Trim();
            entity.sCurMXPX = CurrentDetailSort.Value.Trim();
			entity.ModelCode = ModelCodeBox.Text.Trim();
			entity.ModelExactMatch = ModelCodeRoundCheck.Checked?"Y":"N";
			entity.SpecFilter = SpecBox.Text.Trim();
			entity.SpecExactMatch = SpecRoundCheck.Checked?"Y":"N";
			entity.PriceLevelId = PriceLevelCombo.SelectedValue.Trim();
			entity.SubSpecFilter = PriceCodeBox.Text.Trim();
			entity.ShortCodeFilter = ZjmBox.Text.Trim();
			entity.sTreeXLXH = txtSelXHID.Value.Trim();
			// Tax-included is true only when the box text, after trimming, is exactly "Y".
			entity.IsTaxIncluded = TaxIncludedBox.Text.Trim().Equals("Y") ? true : false;
			entity.IsStockCheckEnabled = StockCheck.Checked;
			entity.CategoryId = StandardCombo.SelectedValue.Trim();
            entity.ScopeStandardList = ElectricStandardCombo.SelectedValue.Trim();
            entity.OrgSubFlag = PriceGroupSearch.Value.Trim();
			entity.CODESQL = GetCODESQL();
            entity.WarehouseFilter = GetOption(101363007, "JXSU004");
            #endregion
            #region 数据库处理
            TDatabase Db=TContextDatabases.GetDatabase("DBERP");
            // The full result is loaded into memory and paged here rather than in SQL; the record
            // count drives the pager.
            DataSet ds = Db.OpenDataSet(entity.SetQuerySql());
            pgBar.RecordCount=ds.Tables[0].Rows.Count; 	//分页用
            // Steps back one page when the current page starts past the last row; with 100 rows,
            // page size 50 and page 3, (3-1)*50 = 100 >= 100, so page 2 is shown.
            if(pgBar.CurrentPageIndex!=1 && (pgBar.CurrentPageIndex-1)*pgBar.PageSize >= ds.Tables[0].Rows.Count)	//当分页为第二页的时候,如果需要显示的数据量小于第一页,就直接跳回第一页[分页会用到的代码]
			{
				pgBar.CurrentPageIndex=pgBar.CurrentPageIndex -1;
			}
            // Slicing happens only when the rows exceed one page; otherwise the whole set is
            // bound.
            if(ds.Tables[0].Rows.Count > pgBar.PageSize)
			{
				DataSet dsPage=ds.Clone();
				// The bounds are 1-based and inclusive: page size 50 and page 3 give rows
				// 101..150, matched against i+1.
				int BeginRowIndex=pgBar.PageSize*(pgBar.CurrentPageIndex-1)+1;
				int EndRowRowIndex=pgBar.PageSize*(pgBar.CurrentPageIndex);
				for(int i=0;i<ds.Tables[0].Rows.Count;i++){
					int iCurRowIndex = (i+1);
					if(iCurRowIndex >= BeginRowIndex && iCurRowIndex <= EndRowRowIndex){
						dsPage.Tables[0].ImportRow( ds.Tables[0].Rows[i]);
					}
				}
				QueryGrid.DataSource=dsPage; 
				QueryGrid.DataBind();
				FormAreaUpdate();
			}else{
				QueryGrid.DataSource=ds; 
				QueryGrid.DataBind();
				FormAreaUpdate();
			}
            #endregion
        }
        #endregion
        /// <summary>
        /// 查询处理按钮_按钮事件
        /// </summary>
        protected override void Master_OnQuery()
        {
            // Adds nothing to the base behaviour; the grid itself is refreshed through
            // QueryGrid_OnQuery.
            base.Master_OnQuery();
        }
        /// <summary>
        /// 界面呈现前处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
        	// Only supervisors see the pager's public options, and the saved setting is marked as
        	// not public.
        	pgBar.ShowPublicOpt = isSupervisorUser;
        	pgBar.IsPublic =false;
            base.OnPreRender(e);
            SetQueryTreeDispaly();
            // Schedules the client functions SetScrollTop after 100 ms and TdClick after 300 ms,
            // on every render.
            string jsSetScrollTop = "window.setTimeout('SetScrollTop();', 100);" + "window.setTimeout('TdClick();', 300);";
            AjaxRunScript("SetScrollTop", jsSetScrollTop);
        }
        #region 对组件的初始化处理
        private void InitControl()
        {
            // Price level items use XLDYDJB_DYDJID as both value and text, in XLDYDJB_XH order.
            TComboBox.SetComboBox("DBERP", PriceLevelCombo, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name,XLDYDJB_XH from XLDYDJB where 1=1 order by XLDYDJB_XH", true);          
            TDatabase Db=TContextDatabases.GetDatabase("DBERP");
            SqlBuilder strSql=new SqlBuilder(Db);
            
			#region 对含税标志进行赋值
            // The tax flag comes from the quotation header found by the BJDID page parameter; it
            // defaults to "Y" when no header row exists.
            strSql.Add("select XLXSBJD_JZBJHS from XLXSBJD where XLXSBJD_BJDID=:pBJDID");
            strSql.ParamByName("pBJDID").Value=PageParam.GetRTrimString("BJDID");
            DataSet dstmp=Db.OpenDataSet(strSql);
            if(dstmp.Tables[0].Rows.Count>0){
				TaxIncludedBox.Text=dstmp.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim();
			}else{
				TaxIncludedBox.Text ="Y";  //默认为Y
			}
			#endregion
						
			#region 对默认查库存进行赋值
            // The builder is reused, so Clear is needed to keep earlier SQL from carrying over
            // into the next query.
            strSql.Clear();
            strSql.Add("select XLXSBJFL_MRCKC from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
            strSql.ParamByName("pBJFLID").Value=PageParam.GetRTrimString("BJFLID");
            dstmp=Db.OpenDataSet(strSql);
            // With no row for the BJFLID page parameter, StockCheck keeps its current state.
            if(dstmp.Tables[0].Rows.Count>0){
				StockCheck.Checked =dstmp.Tables[0].Rows[0]["XLXSBJFL_MRCKC"].ToString().Trim().Equals("Y");
			}
            #endregion
            
            #region 对线缆编制下拉框进行赋值
            strSql.Clear();
            strSql.Add(" SELECT XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as CODE,XLBZ_PX FROM XLBZ  ");
            strSql.Add(" WHERE 1 = 1  ");
            strSql.Add(" order by XLBZ_DZSC,XLBZ_PX,ID ");
            dstmp=Db.OpenDataSet(strSql);
            StandardCombo.ClearItems();
            // A blank first item lets the standard filter be left empty.
            StandardCombo.Items.Add(new ListItem("",""));
			if (dstmp.Tables[0].Rows.Count>0){
				for(int i=0;i<dstmp.Tables[0].Rows.Count;i++){
					StandardCombo.Items.Add(new ListItem(dstmp.Tables[0].Rows[i]["CODE"].ToString().Trim(),dstmp.Tables[0].Rows[i]["ID"].ToString().Trim()));
				}
			}
			#endregion
			#region 对导电标准要求进行赋值
			Dictionary<string, string> htSCCP1 = new Dictionary<string, string>();
            htSCCP1.Clear();
            htSCCP1.Add("DTCP", "导体产品");
            htSCCP1.Add("XXCP", "线芯产品");
            htSCCP1.Add("LXCP", "缆芯产品");
            htSCCP1.Add("XLCP", "线缆产品");
            ElectricStandardCombo.ClearItems();
            strSql.Clear();
            strSql.Add(" select distinct XLDZBZ_XLCPZLID,XLDZBZ_DZSCXM,XLDZBZ_DZSCYQ,  ");
            // For rows whose item is 导体材料 and whose product class is not blank, the joined
            // material name is shown; otherwise the requirement code itself is shown.
            strSql.Add(" case when (XLDZBZ_DZSCXM='导体材料' and isnull(XLDZBZ_XLCPZLID,' ')<>' ') then XLDTCLB_WLMC else XLDZBZ_DZSCYQ end as DZSCYQ  ");
            strSql.Add(" from XLDZBZ ");
            strSql.Add(" left join XLDTCLB on XLDTCLB_WLID=' ' and XLDTCLB_DTCLID=XLDZBZ_DZSCYQ ");
            strSql.Add(" order by XLDZBZ_XLCPZLID,XLDZBZ_DZSCXM,XLDZBZ_DZSCYQ ");
            dstmp = Db.OpenDataSet(strSql);
            if (dstmp.Tables[0].Rows.Count > 0)
            {
            	ElectricStandardLabel.Visible = true;
            	ElectricStandardCombo.Visible = true;
            	for (int i = 0; i < dstmp.Tables[0].Rows.Count; i++)
            	{
            		string calcXLCPZLID = dstmp.Tables[0].Rows[i]["XLDZBZ_XLCPZLID"].ToString().Trim();
            		string calcDZSCXM = dstmp.Tables[0].Rows[i]["XLDZBZ_DZSCXM"].ToString().Trim();
            		string calcDZSCYQ = dstmp.Tables[0].Rows[i]["XLDZBZ_DZSCYQ"].ToString().Trim();
            		string calcDZSCYQMC = dstmp.Tables[0].Rows[i]["DZSCYQ"].ToString().Trim();
            		// Item value is product class, item and requirement code joined by "|". The
            		// text swaps a known class code for its label and uses the display name, so a
            		// DTCP row shows "导体产品|导体材料|<name>". Unknown codes drop the class part.
            		string calcCPAndBYJK = calcXLCPZLID + "|" + calcDZSCXM + "|" + calcDZSCYQ;
            		string calcBYJK = string.Empty;
            		if (htSCCP1.ContainsKey(calcXLCPZLID)){
            			calcBYJK = htSCCP1[calcXLCPZLID] + "|" + calcDZSCXM + "|" + calcDZSCYQMC;
            		}else calcBYJK = calcDZSCXM + "|" + calcDZSCYQMC;
            		ElectricStandardCombo.Items.Add(new ListItem(calcBYJK, calcCPAndBYJK));
            	}
            }else{
            	// With no standard rows, the label and combo are hidden.
            	ElectricStandardLabel.Visible = false;
            	ElectricStandardCombo.Visible = false;
            }
            #endregion
            
			#region 对报价配置默认值进行赋值
            // Both exact-match boxes start checked. When the configuration has a TargetId, each
            // stays checked only if its configuration field is "Y", and chkSELDR follows
            // DefaultGrossMargin. Without a TargetId, chkSELDR is left unchanged.
            BidFormConfig pzXLXSBJPZ = XLBJDUtils.GetQuotationConfig(100860000);
            ModelCodeRoundCheck.Checked = true;
            SpecRoundCheck.Checked = true;
			if (!string.IsNullOrEmpty(pzXLXSBJPZ.TargetId))
			{
				if(pzXLXSBJPZ.SmallQuantityThreshold != "Y") ModelCodeRoundCheck.Checked = false;
				if(pzXLXSBJPZ.LargeQuantityThreshold != "Y") SpecRoundCheck.Checked = false;
				if(pzXLXSBJPZ.DefaultGrossMargin != "Y") chkSELDR.Checked = false;
			    else chkSELDR.Checked = true;
			}
			#endregion
			
		}
		#endregion
		#endregion
    }
}

/*
 * Sets up the quote bill page on each request and decides, before posted data is read, whether the
 * detail grid should take in its posted rows. OnInit runs first: when a postback names an event
 * target, it asks IsNonDetailOperation, which matches the target and argument against fixed lists,
 * and sets grid.SkipPostDataProcessing from the answer. Page_Load then fixes decimal places and
 * works out three role flags. On first load it queries them and stores them in ViewState; on
 * postback it reads them back from there. It also fills the constraint text boxes, builds the grid
 * and pager before calling base.InitPage, and shows or hides the additional-info panel. When the
 * form carries a BBYS field, it passes that post's fields to ReadBBYS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Classes;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.WfDoc;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS.Threading;

namespace BraraRia.CableSalesQuote
{
	public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 页初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // The same number is passed to XLBJDUtils.GetQuotationConfig below, so the module id
            // and the configuration lookup stay tied together.
            UMID = 100860000;
            base.UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = entity;
            PageWidth = 1000;
            PageHeight = 600;
            entity.EntityTable.IsAttach = true;
            //开启流程
            entity.EntityTable.IsWf = true;

            // Precision comes from option BJU002, or 5 when the option is empty, and is then
            // clamped to the range 0 to 8. For example, "12" gives 8 and "-1" gives 0.
            DecimalPlaces = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (DecimalPlaces < 0)
                DecimalPlaces = 0;
            else if (DecimalPlaces > 8)
                DecimalPlaces = 8;

            //初始化变量
            HigherQuoteColorText = "";
            LowerQuoteColorText = "";
            ZeroQuoteColorText = "";
            MinPriceColorText = "";
            tmpBZTXYS = "";
            MinPriceLimit = 0;
            #region 选项卡
            if (!IsPostBack)
            {
                #region 条形尾投诉人文档权限
                if (GetOption("BJU070").Trim() =="Y")
                {
                    cbxTXY.Visible = false;
                    acbxTXY.Visible = true;
                }
                else
                {
                    cbxTXY.Visible = true;
                    acbxTXY.Visible = false;
                }
                #endregion

                #region 权限判断

                #region 权限判断
                // All three flags start as "N", so a user who holds none of the configured roles,
                // or a role id the configuration leaves empty, stays "N".
                IsXJY.Value = "N";
                IsSJY.Value = "N";
                IsHJY.Value = "N";

                UserInfo CurUser = StaffDirectory.GetRYXXByGH(CurSession.UserId);
                string XJYROLEID = string.Empty;
                string SJYROLEID = string.Empty;
                string HJYROLEID = string.Empty;

                BidFormConfig _PZXX = XLBJDUtils.GetQuotationConfig(100860000);
                if (!string.IsNullOrEmpty(_PZXX.SubordinateRoleId))
                    XJYROLEID = _PZXX.SubordinateRoleId;

                if (!string.IsNullOrEmpty(_PZXX.SuperiorRoleId))
                    SJYROLEID = _PZXX.SuperiorRoleId;

                if (!string.IsNullOrEmpty(_PZXX.PeerRoleId))
                    HJYROLEID = _PZXX.PeerRoleId;


                // The user id has its single quotes doubled before it is formatted into the SQL
                // text, and the role condition comes from GetWhereEqual. The flag becomes "Y" as
                // soon as one USERROLE row matches.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", XJYROLEID), (CurUser.RYID + "").Replace("'", "''"))))
                {
                    IsXJY.Value = "Y";
                }

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", SJYROLEID), (CurUser.RYID + "").Replace("'", "''"))))
                {
                    IsSJY.Value = "Y";
                }

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", HJYROLEID), (CurUser.RYID + "").Replace("'", "''"))))
                {
                    IsHJY.Value = "Y";
                }
                // The three flags are packed by position into one three-character string, such as
                // "YNY", for the postback branch to unpack.
                ViewState["RoleFlags"] = IsXJY.Value + IsSJY.Value + IsHJY.Value;
                #endregion
                #endregion
            }
            else
            {
                // On postback the role flags come from the server-side page state, not the posted form.
                string roleFlags = ViewState["RoleFlags"] as string ?? "NNN";
                // The positions match the packing above: the first character is IsXJY, the second
                // IsSJY and the third IsHJY. A missing entry decodes as "NNN", so all flags are
                // "N".
                IsXJY.Value = roleFlags.Substring(0, 1);
                IsSJY.Value = roleFlags.Substring(1, 1);
                IsHJY.Value = roleFlags.Substring(2, 1);
            }
            #endregion

            txtBJU074.Value = GetOption("BJU074").Trim();

            #region 表头约束及尾“类”有色设置
            #region 信息单利率系数约束
            LoadTJYZData();
            #endregion
            //初始化报价单编辑区
            ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // The column list depends on the category and the three role flags, so the flags must
            // be settled first. It is computed again after InitPage.
            string ReadOnlyStr = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));

            #region 报价单约束，其它约束不记录隐含域
            if (!IsPostBack)
            {
                // A BBYS form field marks a special post that ReadBBYS handles at the end of
                // Page_Load, so the constraint boxes are filled only on an ordinary first load.
                if (Request.Form["BBYS"] == null)
                {
                    Dictionary<string, string> tmpDic = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());


                    txtBJDYZ.Text = tmpDic["BJDYZ"];
                    txtTJYSList.Text = tmpDic["TJYSList"];
                    txtYZWPIDList.Text = tmpDic["YZWPIDList"];
                    txtReadOnlyYZ.Text = tmpDic["ReadOnlyYZ"];
                    txtZDWPIDList.Text = tmpDic["ZDWPIDList"];
                    txtPFYZID.Text = tmpDic["PFYZ"];
                    txtBTYZ.Text = tmpDic["BTYZ"];
                    txtXSJEYZ.Text = tmpDic["XSJEYZ"];
                    txtFSYZ.Text = tmpDic["FSYZ"];
                    txtTZJGBBJ.Text = tBJFLXX.XLXSBJFL_TZJGBBJ;
                    txtTZBJDHQLJ.Text = tBJFLXX.XLXSBJFL_TZBJDHQLJ;
                }
            }
            else
            {
                // On postback the posted box values are kept, and the dictionary is read again
                // only when txtBJDYZ came back empty. Every key read here must exist in the
                // dictionary, because the Dictionary indexer throws KeyNotFoundException for a
                // missing key.
                if (txtBJDYZ.Text.Trim().Equals(""))
                {

                    Dictionary<string, string> tmpDic = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());


                    txtBJDYZ.Text = tmpDic["BJDYZ"];
                    txtTJYSList.Text = tmpDic["TJYSList"];
                    txtYZWPIDList.Text = tmpDic["YZWPIDList"];
                    txtReadOnlyYZ.Text = tmpDic["ReadOnlyYZ"];
                    txtZDWPIDList.Text = tmpDic["ZDWPIDList"];
                    txtPFYZID.Text = tmpDic["PFYZ"];
                    txtBTYZ.Text = tmpDic["BTYZ"];
                    txtXSJEYZ.Text = tmpDic["XSJEYZ"];
                    txtFSYZ.Text = tmpDic["FSYZ"];
                    txtTZJGBBJ.Text = tBJFLXX.XLXSBJFL_TZJGBBJ;
                    txtTZBJDHQLJ.Text = tBJFLXX.XLXSBJFL_TZBJDHQLJ;
                }
            }
            #endregion
            #region 初始化Grid
            // The grid is built from the trimmed constraint values, whether they were just loaded
            // or posted back, together with ReadOnlyStr. The column precisions set after it
            // override what InitGrid assigned.
            InitGrid(CategoryCombo.SelectedValue.Trim(), DecimalPlaces, txtBJDYZ.Text.Trim(), txtYZWPIDList.Text.Trim(), txtTZJGBBJ.Text.Trim(), txtTZBJDHQLJ.Text.Trim(), txtReadOnlyYZ.Text.Trim(), txtZDWPIDList.Text.Trim(),txtPFYZID.Text.Trim(),ReadOnlyStr);
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").NumberDecimalPlace = DecimalPlaces;
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").NumberDecimalPlace = DecimalPlaces;
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").NumberDecimalPlace = DecimalPlaces;
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").NumberDecimalPlace = DecimalPlaces;
            // A value of zero or more for option BJU030 gives the quantity column that many fixed
            // decimal places and turns off its quantity formatting. A negative value leaves the
            // column as InitGrid made it.
            int num1 = CMISproConvert.StrToInt(GetOption("BJU030"));
            if (num1 >= 0)
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJSL").NumberIsQuantity = false;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJSL").NumberDecimalPlace = num1;
            }
            #endregion

            // Binds the detail grid to the entity's detail collection, so grid rows map to
            // entity.XLXSBJDMX.
            AddListSetMap(new ListSet("", null, grdQuotationItems, entity.XLXSBJDMX));

            entity.fCanSubmit = tBJFLXX.XLXSBJFL_XTCPBJYZ;
            entity.sBJU003 = GetOption("BJU003");
            entity.XLXSBJDMX.sBJU002 = GetOption("BJU002");

            grdQuotationItems.CanDeleteAll = true;

            #region 初始界面
            if (!IsPostBack)
            {
                if (Request.Form["BBYS"] == null)
                {

                    LoadUserandGroup();
                    LoadXMGroup();
                    LoadYZGroup();
                }
            }

            #endregion
            #endregion

            #region 加载页面
            if (!IsPostBack)
            {
                if (this.CurSession.DbId != "")
                {
                    // The maximum page size defaults to 200. When a bill id is passed, it comes
                    // instead from that bill's category field XLXSBJFL_MYHSSX.
                    string maxsize = "200";

                    if (this.PageParam.ContainsKey("XLXSBJD_BJDID"))
                    {
                        object oBJFLID = GetBJFLID(this.PageParam.GetRTrimString("XLXSBJD_BJDID"));
                        ComponentCategoryInfo tmpBJFLXX = XLBJDUtils.GetBJFLXX(oBJFLID.ToString());
                        maxsize = tmpBJFLXX.XLXSBJFL_MYHSSX;
                    }
                        
                    TGtPager.LoadPageSize(TContextDatabases.GetDatabase("DBERP"), CurSession.UserId, UMID, "XLBJDInfo.aspx", this.pgBar);
                    this.pgBar.MaxPageSize = CMISproConvert.StrToInt(maxsize);

                    // A stored page size above the maximum is capped. For example, a saved size of
                    // 500 with a maximum of 200 becomes 200.
                    if (this.pgBar.PageSize > this.pgBar.MaxPageSize)
                        this.pgBar.PageSize = this.pgBar.MaxPageSize;
                }
            }
            txtLJ.DecimalPlaces =
            txtTJ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            #endregion
            // CustomPageSize must be set before base.InitPage runs.
            CustomPageSize = pgBar.MaxPageSize;
            base.InitPage();

            //更新一次ReadOnlyStr，保障新建的栏目能正常显示
            ReadOnlyStr = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));

            txtPTBB.Value = AppRuntime.GtipsVerInt.ToString().Trim();


            if (XLBJDUtils.GetQuotationConfig(100860000).SalesStandardInfo == "Y")
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_WLID").Visible = true;


            if (!IsPostBack)
            {

                bool BDFJ_ShowtXS = false;
                // The panel is shown if any control-setting row passes all three checks; the first
                // such row ends the loop.
                DataSet kZXXDs = XLBJDUtils.GetControlSettings();
                if (kZXXDs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in kZXXDs.Tables[0].Rows)
                    {
                        // A row whose target field occurs anywhere in ReadOnlyStr is skipped. This
                        // is a plain substring test, not a match on a whole list item.
                        if (ReadOnlyStr.Trim().Contains(dr["XLXSBJKZXXSZ_DYZD"].ToString().Trim())) continue;

                        string cs = dr["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                        // The comparison value is txtWPID, or "0010" when that is empty.
                        string kzcs = this.txtWPID.Value.Trim().Equals("") ? "0010" : this.txtWPID.Value.Trim();
                        string kzsjbjflid = dr["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();

                        //报价分类ID
                        string kxtbjflid = this.CategoryCombo.SelectedValue.Trim();

                        // Both sides are wrapped in commas so only whole list items match. For
                        // example, cs "0010,0020" gives ",0010,0020,", which contains ",0020,", so
                        // kzcs "0020" passes, while "002" does not. An empty cs places no limit.
                        string s1 = "," + cs + ",";
                        if (cs != "" && !s1.Contains("," + kzcs + ","))
                            continue;


                        // The same whole-item test applies to the category list, and an empty list
                        // allows every category.
                        string s2 = "," + kzsjbjflid + ",";
                        if (kzsjbjflid != "" && !s2.Contains("," + kxtbjflid + ","))
                            continue;


                        BDFJ_ShowtXS = true;
                        ShowFJXX = true;
                        break;
                    }
                }
                Mac.MacLog.TraceFormat("Page_Load：{0}", BDFJ_ShowtXS ? "Y" : "N");

                this.divFJXXLabel.Visible = BDFJ_ShowtXS;
                this.divFJXX.Visible = BDFJ_ShowtXS;
            }

            // The mode code passed to LoadFJXX follows ControlState: "A" for Add, "C" for Edit,
            // "E" for Browse, and empty otherwise. Only the last case locks the fields. Any
            // exception while loading is caught and ignored, so the rest of Page_Load still runs.
            try
            {
                if (ControlState == TControlState.Add)
                {
                    //表格类增加附加信息
                    LoadFJXX(true, "A", txtBJDID.Text, divFJXX, ReadOnlyStr.Trim());
                    this.setFJXXControlState(divFJXX, true, this.txtBJDID.Text, false, "");//附加信息都可编辑
                }
                else if (ControlState == TControlState.Edit)
                {
                    LoadFJXX(true, "C", txtBJDID.Text, divFJXX,ReadOnlyStr.Trim());
                    this.setFJXXControlState(divFJXX, true, this.txtBJDID.Text, false, "");//附加信息都可编辑
                }
                else if (ControlState == TControlState.Browse)
                {
                    LoadFJXX(true, "E", txtBJDID.Text, divFJXX,ReadOnlyStr.Trim());
                    this.setFJXXControlState(divFJXX, true, this.txtBJDID.Text, false, ""); //附加信息可编辑
                }
                else
                {
                    LoadFJXX(true, "", txtBJDID.Text, divFJXX, ReadOnlyStr.Trim());
                    this.setFJXXControlState(divFJXX, false, this.txtBJDID.Text, false, ""); //附加信息都不可编辑
                }
            }
            catch
            {
            }

            // Runs on every request, after the grid is built and InitPage has run.
            SetGridVisible_BJFLID(CategoryCombo.SelectedValue.Trim());
            WorkFlowId = _CurWorkFlow.GetWFID("XLXSBJ_BJD");

            if (!IsPostBack)
            {
                // The label is shown if the module check fails; otherwise the two links are shown
                // instead.
                if (CheckModule("102579012"))
                {
                    lblZZL.Visible = false;
                    linkZZL.Visible = true;
                    LinkZZLMH.Visible = true;
                }
                else
                {
                    lblZZL.Visible = true;
                    linkZZL.Visible = false;
                    LinkZZLMH.Visible = false;
                }
            }
            



            // For a BBYS post, every field below is read with ToString, so all of them are
            // expected in the same post. HSBZ counts as true only when its trimmed value is "Y".
            if (Request.Form["BBYS"] != null)
            {                
                string sType = Request.Form["BBYS"].ToString();
                string sBJFLID = Request.Form["BJFLID"].ToString();
                string sBJDID = Request.Form["BJDID"].ToString();
                string sBJRQ = Request.Form["BJRQ"].ToString();
                string sJGBID = Request.Form["JGBID"].ToString();
                string sJGCIDS = Request.Form["JGCIDS"].ToString();
                string sXSQYID = Request.Form["XSQYID"].ToString();
                string sPJLX = Request.Form["PJLX"].ToString();
                string sFKQXNR = Request.Form["FKQXNR"].ToString();
                string sSYDWID = Request.Form["SYDWID"].ToString();
                string sBJU003 = Request.Form["BJU003"].ToString();
                bool bHSBZ = Request.Form["HSBZ"].Trim().Equals("Y");
                string sDefaultXLBZID = Request.Form["sDefaultXLBZID"].ToString();
                string sBJLY = Request.Form["BJLY"].ToString();
                string sTBJCLID = Request.Form["TBJCLID"].ToString();
                string sLBJCLID = Request.Form["LBJCLID"].ToString();
                string sTJ = Request.Form["TJ"].ToString();
                string sLJ = Request.Form["LJ"].ToString();
                string sXSWS = Request.Form["CPBJMRXSWS"].ToString();
                txtMRBZID.Value = Request.Form["txtMRBZID"].ToString(); 
                ReadBBYS(sType, sBJFLID, sBJDID, sBJRQ, sJGBID, sJGCIDS, sXSQYID, bHSBZ, sBJLY, sBJU003, sDefaultXLBZID, sPJLX, sFKQXNR, sSYDWID, sTBJCLID, sLBJCLID, sTJ, sLJ, sXSWS);
            }
            // Event handlers are not kept between requests, so the pager handlers are attached
            // again on every load, before control events fire.
            this.pgBar.PageChanged += new EventHandler(this.pgBar_PageChanged);
            this.pgBar.PageSizeChanged += new EventHandler(this.pgBar_PageSizeChanged);

            // The master page's copy button is routed to this page's btnCopyEx_Click.
            gtToolButton tmpBtn = (gtToolButton)CurMaster.FindControl("btnCopy");
            tmpBtn.Click += new EventHandler(btnCopyEx_Click);


            // The value is copied only when the master page actually contains that hidden field.
            HiddenField txtJSCQDOCGRPID1 = (HiddenField)CurMaster.FindControl("txtJSCQDOCGRPID");

            if (txtJSCQDOCGRPID1 != null)
                this.txtJSCQDOCGRPID.Value = txtJSCQDOCGRPID1.Value;

            // Both send buttons share one condition: the N_HLXT8 registration, active module
            // 102551000, and option BJU068 equal to "B".
            btnSend.Visible = BraraRia.N_MISPRO.TableCache.DSMAC.IsRegMAC("N_HLXT8") && BraraRia.N_MISPRO.TableCache.DSActiveModule.IsActiveModule(102551000) && GetOption("BJU068").Equals("B");
            btnQXSend.Visible = BraraRia.N_MISPRO.TableCache.DSMAC.IsRegMAC("N_HLXT8") && BraraRia.N_MISPRO.TableCache.DSActiveModule.IsActiveModule(102551000) && GetOption("BJU068").Equals("B");

        }

        /// <summary>
        /// Runs before posted data is loaded, which is why the grid's skip flag has to be set here
        /// rather than in Page_Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            string eventTarget = Request["__EVENTTARGET"];
            string eventArgument = Request["__EVENTARGUMENT"];

            // With no event target, deleted rows are not kept and the grid processes its posted
            // data as usual.
            if (string.IsNullOrEmpty(eventTarget))
            {
                KeepDeletedRows = false;
                grdQuotationItems.SkipPostDataProcessing = false;

                return;
            }

            // A true result means the grid ignores posted rows for this request.
            grdQuotationItems.SkipPostDataProcessing = IsNonDetailOperation(eventTarget, eventArgument);
        }
        private bool IsNonDetailOperation(string eventTarget, string eventArgument)
        {
            // These targets never need the grid refreshed, and any match returns true. btnMXOper
            // is also skipped unless its argument is "TZBZ".
            string[] noneedRefreshGridEventTargets = {
                                                         "ctl00$CPHButton$btnWJGL", "ctl00$CPHButton$btnBJSM", "ctl00$CPHButton$btnDZ", "ctl00$CPHButton$btnAIZXQK", "ctl00$CPHButton$btnBJLR",
                                                         "ctl00$CPHButton$btnCLCYZD", "ctl00$CPHButton$btnYLZDFP", "ctl00$CPHButton$btnZDFX", "ctl00$CPHButton$btnBJFK",
                                                         "ctl00$CPHButton$btnCXJS","ctl00$btnAttach"
                                                     };
            if (Array.IndexOf<string>(noneedRefreshGridEventTargets, eventTarget) >= 0)
            {
                return true;
            }
            else if (eventTarget == "ctl00$CPHButton$btnMXOper" && eventArgument != "TZBZ") return true;

            // For these targets, only the listed arguments skip the grid. For example, btnBJ with
            // argument "0" returns true, while btnBJ with any other argument returns false. The
            // dictionary is rebuilt on each call.
            Dictionary<string, string[]> customRefresh = new Dictionary<string, string[]>();

            customRefresh.Add("ctl00$CPHButton$btnCLCB",
                              new string[]
                                  {"WGCPBJ", "WBJCPBJ", "GYJDCP", "ctl00$CPHButton$btnCLCB_ArrowDrop"});
            customRefresh.Add("ctl00$CPHButton$btnLJ",
                              new string[]
                                  {
                                      "ctl00$CPHButton$btnLJ", "ctl00$CPHButton$btnLJ_ArrowDrop", "CLHQTZ", "BJDHQLJDC","JGQSCL"
                                  });
            customRefresh.Add("ctl00$CPHButton$btnBJ",
                              new string[] {"ctl00$CPHButton$btnBJ_ArrowDrop", "0"});
            customRefresh.Add("ctl00$CPHButton$btnBDBJ",
                              new string[]
                                  {"ctl00$CPHButton$btnBDBJ_ArrowDrop", "BDBJ", "HBBJ", "CFBJ"});

            if (customRefresh.ContainsKey(eventTarget))
            {
                string[] itemCands = customRefresh[eventTarget];
                return Array.IndexOf<string>(itemCands, eventArgument) >= 0;
            }

            // Any target not listed lets the grid process its posted data.
            return false;
        }
	}
}

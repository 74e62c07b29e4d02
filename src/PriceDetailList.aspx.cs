/*
 * Lists the detail rows of one price table in a grid, controls which toolbar actions are
 * available, and guards editing and deleting of rows. Page_Load sets up the page, seeds the query
 * conditions from page parameters on the first request, and runs the first query when the entry
 * path calls for it. Master_OnStandardQuery loads the price table record, copies its attributes
 * into hidden fields and sets the buttons from them; row links, the edit dialog and new-form
 * parameters later read those same hidden fields. Deleting runs Master_BeforeDeleteAction (refusal
 * checks), BeforeDelete (passes the keys), AfterDelete (removes dependent rows) and
 * Master_AfterDeleteAction (rebinds the grid), in that order.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Form;
using BraraRia.N_MODEL.DialogBox;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Resource;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnPLSZ;
        protected gtToolButton btnXHJDDZKC;
        /// <summary>
        /// Processing menu. Its child nodes 0 to 3 are enabled and disabled one by one in
        /// Master_OnStandardQuery, so the menu must define at least four nodes.
        /// </summary>
        protected gtToolButton btnCLJJ;
        protected gtToolButton btnDR;
        protected gtToolButton btnBJZSDC;
        protected gtToolButton ReviseProductButton;
        protected gtToolButton PriceBindingButton;
        protected gtToolButton btnSJDC;
        protected gtToolButton btnPDFDC;
        protected gtToolButton btnTZJLDW;
        protected gtToolButton sortModeButton;
        protected gtButton btnRefresh;
        protected gtButton btnRefreshTB;
        protected gtGridView ContentGrid;
        protected HiddenField txtYZIDList;
        /// <summary>
        /// These hidden fields hold the attributes of the last queried price table across
        /// postbacks. Row binding and the edit click read them back, so they reflect the last query
        /// and not the current query inputs.
        /// </summary>
        protected HiddenField txtJGBID;
        protected HiddenField txtJGBMC;
        protected HiddenField DetailCodeField;
        protected HiddenField CategoryIds;
        protected HiddenField txtBJLY;
        protected HiddenField ValidFrom;
        protected HiddenField ValidTo;
        protected HiddenField txtJGCZBID;
        protected HiddenField txtJGCZBBBID;
        protected HiddenField txtTJYS;
        protected HiddenField PriceSource;
        protected HiddenField txtJGBIDS;

        #region 页面加载基本配置
        protected void Page_Load(object sender, EventArgs e)
        {
            //>>>>>公开属性配置<<<<<
            UMID = 100860001;    //模块号
            UMName = "线缆销售报价价格表";
            CurMaster = this.Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            // The edit click opens this form as its dialog target, through FormParams.UrlPath.
            sURLTarget = "XLJGB_JGBMXInfo.aspx";
            sQueryURLTarget = "XLJGB_JGBMXQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            //>>>>>公开属性配置结束<<<<<
            //>>>>私有属性配置<<<<<
            DataKeyNames = new string[3] { "XLXSJGBMX_JGBID", "XLXSJGBMX_XH", "XLXSJGB_TJYS" };
            //<<<<私有属性配置结束<<<<
            //界面缺省查询条件
            if (IsPostBack == false)
            {
                // These first-request defaults are set before the page-parameter blocks below. An
                // entry from the directory page or from the tender module therefore overwrites
                // MXBH with its own value.
                qryEntity.FieldByName("MXBH").Value = "JGB";
                qryEntity.FieldByName("XLXHIDJQPP").Value = "True";
            }
            //从价格表目录界面来
            if (PageParam.ContainsKey("FromJGBML"))
            {
                if (IsPostBack == false)
                {
                    // This only runs on the first request, so query values the user changes later
                    // are not reset by the page parameters on postback.
                    qryEntity.FieldByName("MXBH").Value = PageParam.GetRTrimString("MXBH");
                    qryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                }
            }
            //从销售标书模内
            if (PageParam.ContainsKey("XLXHID"))
            {
                if (IsPostBack == false)
                {
                    // Entry with a model id also filters by XLXHID. Further down, this path always
                    // runs the first query automatically.
                    qryEntity.FieldByName("MXBH").Value = PageParam.GetRTrimString("MXBH");
                    qryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                    qryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
                }
            }

            CurEntity.EntityFields["XLXSJGBMX_JGBID"].PrintVisible = false;

            //小数位获取
            int iBJU002 = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            // A blank option gives 5. Any other value is clamped to the range 0 to 8: "12" becomes
            // 8 and "-3" becomes 0.
            if (iBJU002 < 0)
                iBJU002 = 0;
            else if (iBJU002 > 8)
                iBJU002 = 8;

            CanDeleteCheckedRows = true;
            base.InitPage();


            //编辑权限控制：
            pendingSyncFlag = "";
            // Clearing the client script makes the edit button post back to
            // StandardEditButton_Click, which checks quote usage and sync status before it opens
            // the dialog. The handler is attached again on every request because ASP.NET does not
            // keep event wiring across postbacks.
            Master.StandardEditButton.OnClientClick = "";//去除标准编辑OnClientClick脚本
            Master.StandardEditButton.Click += new EventHandler(StandardEditButton_Click);
            SetBtnVisble();

            //初始按钮：
            if (IsPostBack == false)
            {
                // Rules for the first query: entry with XLXHID always queries. Entry from the
                // directory page queries when option BJU034 is "Y" or IsDefaultExecute is set. Any
                // other entry queries only when IsDefaultExecute is set, and otherwise shows an
                // empty grid.
                if (PageParam.ContainsKey("XLXHID"))
                {
                    Master_OnStandardQuery(null, null);
                }
                else if (PageParam.ContainsKey("FromJGBML"))
                {
                    if (GetOption("BJU034") == "Y")
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        if (IsDefaultExecute == true)
                            Master_OnStandardQuery(null, null);
                    }
                }
                else
                {
                    if (IsDefaultExecute == true)
                    {
                        Master_OnStandardQuery(null, null);
                    }
                    else
                    {

                        // No price table is selected yet, so New and Copy only raise a client
                        // alert. Master_OnStandardQuery replaces these scripts once it knows a
                        // table id.
                        Master.StandardNewButton.OnClientClick = "alert('请先查询价格表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询价格表！');";
                        InitGridView();
                    }
                }
            }

            // A form post that carries BBYS must also carry the six other fields read here. A
            // missing one is null, and calling ToString on it throws.
            if (Request.Form["BBYS"] != null)
            {
                string BBYS = Request.Form["BBYS"].ToString();
                string JGBID = Request.Form["JGBID"].ToString();
                string JGCIDS = Request.Form["JGCIDS"].ToString();
                string BJU003 = Request.Form["BJU003"].ToString();
                string sDefaultXLBZID = Request.Form["sDefaultXLBZID"].ToString();
                string YXQS = Request.Form["YXQS"].ToString();
                string YXQZ = Request.Form["YXQZ"].ToString();
                ReadBBYS(BBYS, JGBID, JGCIDS, BJU003, sDefaultXLBZID, YXQS,YXQZ);
            }
            // When the page was opened for a specific table, the query page gets the same
            // FromJGBML flag and JGBID that this page accepts on entry, so queries stay on that
            // table.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
            {
                var QueryPageParam = new TPageParams();
                QueryPageParam.AddString("FromJGBML", "Y");
                QueryPageParam.AddString("JGBID", PageParam.GetRTrimString("JGBID"));
                this.QueryPageParam = QueryPageParam;
            }
        }

     
        #endregion
        #region 界面事件
        //主页面查询事件
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            string BJU035 = GetOption("BJU035");
            string sBJLY = "";
            string sTJYS = "";
            string sJJLY = "";
            string sYXQS = "";
            string sYXQZ = "";
            string sMXBH = "";
            // Table id and detail number come from the query conditions unless page parameters
            // give a JGBID. In that case both values come from the page parameters, so the page
            // stays on that table.
            string sJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string sBBYS = CurQueryEntity.FieldByName("MXBH").Value.Trim();
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
            {
                sJGBID = PageParam.GetRTrimString("JGBID");
                sBBYS = PageParam.GetRTrimString("MXBH");
            }
            PriceTableRecord jgml = XLBJDUtils.GetPriceRecord(sJGBID, sBBYS);
            // An empty PriceTableId means no table matched. The else branch then clears the
            // category ids and hides the import, batch-set, processing and export buttons.
            if (!string.IsNullOrEmpty(jgml.PriceTableId))
            {
                CategoryIds.Value = jgml.PriceCategoryIds;
                sBJLY = jgml.QuoteSource;
                sYXQS = jgml.ValidFrom;
                sYXQZ = jgml.ValidTo;

                txtJGBMC.Value = jgml.PriceTableName;
                sTJYS = jgml.AdjustRule;
                sJJLY = jgml.ReferenceSource;
                sMXBH = jgml.DetailNo;
                // Quote source "J" shows batch set and processing. "C" shows processing only. Any
                // other source shows import and processing. Detail number "JGF" then overrides all
                // of these: for source "J" with "JGF", only import stays visible of the three.
                if (jgml.QuoteSource.Equals("J"))
                {
                    btnDR.Visible = false;

                    btnPLSZ.Visible = true;
                    btnCLJJ.Visible = true;
                }
                else if (jgml.QuoteSource.Equals("C"))
                {
                    btnDR.Visible = false;
                    btnPLSZ.Visible = false;
                    btnCLJJ.Visible = true;
                }
                else
                {
                    btnDR.Visible = true;
                    btnPLSZ.Visible = false;
                    btnCLJJ.Visible = true;

                }
                if (sMXBH.Equals("JGF"))
                {
                    btnDR.Visible = true;
                    btnPLSZ.Visible = false;
                    btnCLJJ.Visible = false;
                }
                // The export button needs all three conditions at once: adjust rule "1", reference
                // source "A" and quote source "J".
                if (jgml.AdjustRule.Equals("1") && jgml.ReferenceSource.Equals("A") && jgml.QuoteSource.Equals("J")) btnBJZSDC.Visible = true;
                else btnBJZSDC.Visible = false;
            }
            else
            {
                CategoryIds.Value = "";
                btnDR.Visible = false;
                btnPLSZ.Visible = false;
                btnCLJJ.Visible = false;
                btnBJZSDC.Visible = false;
            }

            // Hidden by default. The branches below show it again only when module 100860038 is
            // active and the table state allows it.
            btnXHJDDZKC.Visible = false;

            DetailCodeField.Value = sMXBH;
            txtJGBID.Value = sJGBID;
            // The JGCZBID condition can hold several parts joined by '|', and only the first is
            // kept: "A1|B2" stores "A1". An empty value stores "", because Split returns one empty
            // element.
            txtJGCZBID.Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
            txtJGCZBBBID.Value = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
            txtBJLY.Value = sBJLY;
            ValidFrom.Value = sYXQS;
            ValidTo.Value = sYXQZ;
            txtTJYS.Value = sTJYS;
            PriceSource.Value = sJJLY;
            // A non-empty result locks New, Copy, Edit and Delete further down. It is also passed
            // to row links and the edit dialog.
            txtJGBIDS.Value = GetJGBIDS(txtJGBID.Value, DetailCodeField.Value);

            // Product revision is allowed only when the quote source or the reference source is
            // "D".
            if (sBJLY.Equals("D") || sJJLY.Equals("D"))
            {

                ReviseProductButton.Enabled = true;

            }
            else
                ReviseProductButton.Enabled = false;

            // The select SQL is rebuilt from the current conditions before the base query runs.
            // The grid is bound after the base query.
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
            if (sJGBID.Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询价格表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询价格表！');";
            }
            else
            {
                // The return false in the client script cancels the postback, so New and Copy open
                // the card form only on the client.
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";

                // Reference-price tables (source "C") are read-only on this page. The button
                // states are set again on every request, and all four processing nodes are
                // disabled.
                if (txtBJLY.Value.Equals("C"))//参考价
                {
                    if (IsPostBack == false)
                    {
                        // The Right* flags are changed only on the first request. The Enabled
                        // flags below are set on every query.
                        Master.RightNewBtn = false;
                        Master.RightCopyBtn = false;
                        Master.RightEditBtn = false;
                        Master.RightDeleteBtn = false;
                    }

                    Master.StandardNewButton.Enabled = false;
                    Master.StandardCopyButton.Enabled = false;
                    Master.StandardEditButton.Enabled = false;
                    Master.StandardDeleteButton.Enabled = false;
                    btnPLSZ.Enabled = false;
                    btnCLJJ.Nodes[0].Enabled = false;
                    btnCLJJ.Nodes[1].Enabled = false;
                    btnCLJJ.Nodes[2].Enabled = false;
                    btnCLJJ.Nodes[3].Enabled = false;
                    if (DSActiveModule.IsActiveModule(100860038))
                    {
                        // For reference-price tables, the extra button appears only when the
                        // reference source is "D" or "A".
                        if (PriceSource.Value.Equals("D") || PriceSource.Value.Equals("A"))
                        {
                            btnXHJDDZKC.Visible = true;
                        }
                    }



                }
                else
                {
                    // A table that lists linked table ids is locked the same way as a
                    // reference-price table. Without linked ids all four standard buttons are
                    // enabled again.
                    if (!(txtJGBIDS.Value.Trim().Equals("")))
                    {
                        if (IsPostBack == false)
                        {
                            Master.RightNewBtn = false;
                            Master.RightCopyBtn = false;
                            Master.RightEditBtn = false;
                            Master.RightDeleteBtn = false;
                        }

                        Master.StandardNewButton.Enabled = false;
                        Master.StandardCopyButton.Enabled = false;
                        Master.StandardEditButton.Enabled = false;
                        Master.StandardDeleteButton.Enabled = false;
                    }
                    else
                    {
                        Master.StandardNewButton.Enabled = true;
                        Master.StandardCopyButton.Enabled = true;
                        Master.StandardEditButton.Enabled = true;
                        Master.StandardDeleteButton.Enabled = true;
                    }

                    // In state "3" only node 3 is turned off. Batch set and nodes 0 to 2 keep
                    // whatever state the markup or an earlier query left them in.
                    if (txtTJYS.Value.Trim().Equals("3"))//技术状态已经为合并
                    {
                        btnCLJJ.Nodes[3].Enabled = false;//不能再合并价格
                        if (DSActiveModule.IsActiveModule(100860038))
                        {
                            btnXHJDDZKC.Visible = true;
                        }
                    }
                    else
                    {
                        btnPLSZ.Enabled = true;//批量设置可以用
                        btnCLJJ.Nodes[0].Enabled = true;//报价处理可以用

                        btnCLJJ.Nodes[1].Enabled = true;//合并不过来的价格

                        // States "0" and "1" disable batch delete (node 2) and enable merging
                        // (node 3). Later checks can still turn merging off.
                        if (txtTJYS.Value.Trim().Equals("0") || txtTJYS.Value.Trim().Equals("1"))//当前技术状态处理或者已生成
                        {
                            btnCLJJ.Nodes[2].Enabled = false;
                            btnCLJJ.Nodes[3].Enabled = true;//合并价格可以用
                            if (PriceSource.Value.Equals("D") || txtBJLY.Value.Equals("D") || PriceSource.Value.Equals("A"))
                            {
                                // For sources "D" or "A", a table whose own record already lists
                                // linked table ids cannot be merged again.
                                if (XLBJDUtils.GetPriceRecordById(txtJGBID.Value.Trim()).HasJGBIDS())
                                {
                                    btnCLJJ.Nodes[3].Enabled = false;//不能再合并价格
                                }
                                if(DSActiveModule.IsActiveModule(100860038))
                                {
                                    btnXHJDDZKC.Visible = true;
                                }
                                
                            }

                            if (txtTJYS.Value.Trim().Equals("1") && MaterialMarketPriceList.NeedBasePriceAllocation())
                            {
                                // The query finds any table whose comma-separated JGBIDS contains
                                // this table id. Commas are wrapped around both sides so only
                                // whole ids match: ",T1,T2," matches "%,T2,%", but id "T" does not
                                // match. A null list becomes a blank and matches nothing. Quotes
                                // in the id are doubled.
                                if (CMISproDataBase.ExistsRecord("DBERP", string.Format(@"
select top 1 XLXSJGB_JGBID from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like '{0}'
", "%," + txtJGBID.Value.Trim().Replace("'", "''") + ",%")))
                                {
                                    btnCLJJ.Nodes[0].Enabled = false;//报价处理不可以用
                                    btnCLJJ.Nodes[3].Enabled = false;//合并价格不可以用
                                }
                                
                            }
                        }
                        else if (txtTJYS.Value.Trim().Equals("2"))//技术状态为已回改
                        {
                            // State "2" allows batch delete and blocks merging.
                            btnCLJJ.Nodes[2].Enabled = true;//可以批量删除
                            btnCLJJ.Nodes[3].Enabled = false;//合并价格不可以用
                        }
                    }
                    if (!string.IsNullOrEmpty(BJU035))
                    {
                        // When set, option BJU035 lists the states that keep the extra button
                        // visible. This is a substring test: "01" keeps the button for states "0"
                        // and "1". An empty state always passes, because every string contains "".
                        if (!BJU035.Contains(txtTJYS.Value.Trim()))
                        {
                            btnXHJDDZKC.Visible = false;
                        }
                    }

                }
            }
            // These values go to new or copied rows: detail number, table id and both sources,
            // plus the model id when the page was opened with one.
            TPageParams NewFormParam = new TPageParams();
            NewFormParam.AddString("MXBH", sMXBH);
            NewFormParam.AddString("XLXSJGBMX_JGBID", sJGBID);
            NewFormParam.AddString("BJLY", txtBJLY.Value);
            NewFormParam.AddString("JJLY", PriceSource.Value);
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                NewFormParam.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(NewFormParam);
        }
        #region 查询返回
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The selected grid keys are put into the entity parameters before the base delete
            // runs.
            this.entity.Param.Add("XLXSJGBMX_JGBID", ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString());
            this.entity.Param.Add("XLXSJGBMX_XH", ContentGrid.SelectedDataKey["XLXSJGBMX_XH"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        //主页面删除前事件
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            
            // The base check runs first; its refusal stops the delete before the selected keys are
            // read. Any local refusal returns false as well.
            bool bSucc = base.Master_BeforeDeleteAction(sender, e);
            if (bSucc == false) return false;

            // Reads the product keys of the selected row. The sequence key is passed as a number,
            // converted from its grid text.
            TDatabase sqlDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(sqlDB);
            sql.Clear();
            sql.Add("select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=:pXH");
            sql.ParamByName("pJGBID").Value = ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim();
            sql.ParamByName("pXH").Value = CMISproConvert.StrToFloat(ContentGrid.SelectedDataKey["XLXSJGBMX_XH"].ToString());
            DataSet ds = sqlDB.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The check for use by quote sheets is skipped when the table condition is "2".
                if (!GetPriceTableCondition(ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim()).Equals("2"))//如果还没回改
                {
                   
                    string strDP="DBERP";
                    // The row counts as in use when any quote detail on the same table has the
                    // same model, specification, standard and voltage-level ids. Single quotes in
                    // these values are doubled before they are inserted into the SQL text.
                    string strSQL = "select 1 from XLXSBJDMX left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID where XLXSBJD_JGBID='{0}' and XLXSBJDMX_XLXHID='{1}' and XLXSBJDMX_XLGGID='{2}' and XLXSBJDMX_XLBZID='{3}' and XLXSBJDMX_DYDJID='{4}'";
                    object[] obj = new object[]{
                        ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim().Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim().Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim().Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim().Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Replace("'", "''")
                    };

                    if (CMISproDataBase.ExistsRecord(strDP,string.Format(strSQL,obj)))
                    {
                        ShowMessage("已被报价单使用，不允许删除！");
                        return false;
                    }
                }
            }

            sql.Clear();
            // A row that another row names as its source sequence (SYXH) has derived records, and
            // deleting it is refused.
            sql.Add(" select top 1 XLXSJGBMX_XH from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_SYXH=:pXH");
            sql.ParamByName("pJGBID").Value = ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim();
            sql.ParamByName("pXH").Value = CMISproConvert.StrToFloat(ContentGrid.SelectedDataKey["XLXSJGBMX_XH"].ToString());
            ds = sqlDB.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ShowMessage("当前记录已有衍生记录，不允许删除！");
                return false;
            }
            else
            {
                // The table is resolved the same way as in the query. Adjust status "W" or "J"
                // means sync calculation is still running, and deletion is refused.
                InitEntityByCondition();
                string sJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sJGBID = PageParam.GetRTrimString("JGBID");
                    sMXBH = PageParam.GetRTrimString("MXBH");
                }
                PriceTableRecord ml = XLBJDUtils.GetPriceRecord(sJGBID, sMXBH);
                if (ml.AdjustStatus == "W" || ml.AdjustStatus == "J")
                {
                    ShowMessage("正在同步计算中，不允许删除！");
                    return false;
                }
            }
            // Every refusal above has already returned false, so this returns the base result,
            // which is true here.
            return bSucc;
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // After a delete the grid is rebuilt from the current conditions. The selection is
            // cleared so the old index does not point at a row that has moved.
            if (base.Master_AfterDeleteAction(sender, e) == false) return false;
            InitEntityByCondition();
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;
            return true;
        }
        #endregion
        //删除动作之后：
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Removes the rows that share the deleted row's table id and sequence number in three
            // related tables. The sequence number is inserted into the SQL as plain number text.
            db.ExecSQL(string.Format("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID ='{0}' and XLXSJGBYZZ0_XH={1}", ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim().Replace("'", "''"), ContentGrid.SelectedDataKey["XLXSJGBMX_XH"].ToString()));
            db.ExecSQL(string.Format("delete from XLXSJGBCLQD where XLXSJGBCLQD_JGBID ='{0}' and XLXSJGBCLQD_XH={1}", ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim().Replace("'", "''"), ContentGrid.SelectedDataKey["XLXSJGBMX_XH"].ToString()));
            db.ExecSQL(string.Format("delete from XLXSJGBCLQDWL where XLXSJGBCLQDWL_JGBID ='{0}' and XLXSJGBCLQDWL_XH={1}", ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim().Replace("'", "''"), ContentGrid.SelectedDataKey["XLXSJGBMX_XH"].ToString()));

            // This runs after the XLXSJGBCLQD rows are removed. It drops XLXSJGBYLLM rows of the
            // same table that no longer match any remaining XLXSJGBCLQD row on JGCZBID, JGCZBBBID
            // and JJFPSJ.
            db.ExecSQL(string.Format("delete from XLXSJGBYLLM where XLXSJGBYLLM_JGBID='{0}' and not exists(select 1 from XLXSJGBCLQD where XLXSJGBCLQD_JGBID=XLXSJGBYLLM_JGBID and XLXSJGBYLLM_JGCZBID=XLXSJGBCLQD_JGCZBID and XLXSJGBYLLM_JGCZBBBID=XLXSJGBCLQD_JGCZBBBID and XLXSJGBYLLM_JJFPSJ=XLXSJGBCLQD_JJFPSJ)", ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim().Replace("'", "''")));
            
            // The base delete step runs last, after the dependent tables are cleared.
            base.AfterDelete(db, ref ActionIsDone);
        }
        //翻页
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt before the base paging runs, so the new page uses the current
            // conditions. The selection is cleared because it does not carry over between pages.
            InitEntityByCondition();
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        //绑定界面数据单元格动作
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //超链接设置
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //设置链接参数
                LinkPageParam.AddString("XLXSJGBMX_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_JGBID"].ToString().Trim());
                // Each row link takes its keys from the row's data keys and its table attributes
                // from the hidden fields set by the last query. These match the parameters the
                // edit button passes.
                LinkPageParam.AddString("XLXSJGBMX_XH", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_XH"].ToString().Trim());
                LinkPageParam.AddString("TJYS", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_TJYS"].ToString().Trim());
                LinkPageParam.AddString("MXBH", DetailCodeField.Value);
                LinkPageParam.AddString("BJLY", txtBJLY.Value);
                LinkPageParam.AddString("JJLY", PriceSource.Value);
                LinkPageParam.AddString("JGBIDS", txtJGBIDS.Value);
                //负价格以红色显示
                try
                {
                    // The cell index is one more than the column index; a price column at index 4
                    // is cell 5. If any lookup or conversion fails, the catch leaves the row
                    // uncoloured.
                    int iColumnWSBJ = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("XLXSJGBMX_WSBJ")) + 1;
                    int iColumnHSBJ = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("XLXSJGBMX_HSBJ")) + 1;
                    // A row turns red when either price is negative, for example a price without
                    // tax of -2.5.
                    if (CMISproConvert.StrToFloat(ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_WSBJ"].ToString().Trim()) < 0
                        || CMISproConvert.StrToFloat(ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBMX_HSBJ"].ToString().Trim()) < 0)
                    {
                        for (int i = 0; i < e.Row.Cells.Count; i++)
                        {
                            e.Row.Cells[iColumnWSBJ].Style.Add(HtmlTextWriterStyle.Color, "#ff0000");
                            e.Row.Cells[iColumnHSBJ].Style.Add(HtmlTextWriterStyle.Color, "#ff0000");
                        }
                    }
                }
                catch { }
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        //主界面编辑按钮点击事件
        protected void StandardEditButton_Click(object sender, EventArgs e)
        {
            // With no row selected, only a message is shown.
            if (ContentGrid.SelectedIndex < 0)
                ShowMessage("请选择处理记录！");
            else
            {
                string XLXSJGBMX_JGBID = ContentGrid.SelectedDataKey["XLXSJGBMX_JGBID"].ToString().Trim();
                string XLXSJGBMX_XH = ContentGrid.SelectedDataKey["XLXSJGBMX_XH"].ToString().Trim();
              

                // The same check as in delete: a row used by any quote detail on the same table
                // with the same four product ids cannot be edited. Unlike delete, this check runs
                // for every table condition.
                TDatabase sqlDB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(sqlDB);
                sql.Add("select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=:pXH");
                sql.ParamByName("pJGBID").Value = XLXSJGBMX_JGBID;
                sql.ParamByName("pXH").Value = CMISproConvert.StrToFloat(XLXSJGBMX_XH);
                DataSet ds = sqlDB.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string strDP = "DBERP";
                    string strSQL = "select 1 from XLXSBJDMX left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID where XLXSBJD_JGBID='{0}' and XLXSBJDMX_XLXHID='{1}' and XLXSBJDMX_XLGGID='{2}' and XLXSBJDMX_XLBZID='{3}' and XLXSBJDMX_DYDJID='{4}'";
                    object[] obj = new object[]{
                        XLXSJGBMX_JGBID.Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim().Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim().Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim().Replace("'", "''"),
                        ds.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Replace("'", "''")
                    };

                    if (CMISproDataBase.ExistsRecord(strDP, string.Format(strSQL, obj)))
                    {
                        ShowMessage("已被报价单使用，不允许编辑！");
                        return;
                    }
                }

                // Editing is also refused while adjust status is "W" or "J", which the message
                // describes as sync calculation in progress.
                InitEntityByCondition();
                string sJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    sJGBID = PageParam.GetRTrimString("JGBID");
                    sMXBH = PageParam.GetRTrimString("MXBH");
                }
                PriceTableRecord ml = XLBJDUtils.GetPriceRecord(sJGBID, sMXBH);
                if (ml.AdjustStatus == "W" || ml.AdjustStatus == "J")
                {
                    ShowMessage("正在同步计算中，不允许编辑！");
                    return;
                }
                // The dialog gets the same parameters as the row links, so editing from the button
                // and from a link open the form in the same state.
                TPageParams FormParams = new TPageParams();
                FormParams.UrlPath = sURLTarget;
                FormParams.CallAction = TPageCallAction.Edit;
                FormParams.AddString("XLXSJGBMX_JGBID", XLXSJGBMX_JGBID);
                FormParams.AddString("XLXSJGBMX_XH", XLXSJGBMX_XH);
                FormParams.AddString("TJYS", ContentGrid.SelectedDataKey["XLXSJGB_TJYS"].ToString().Trim());
                FormParams.AddString("MXBH", DetailCodeField.Value);
                FormParams.AddString("BJLY", txtBJLY.Value);
                FormParams.AddString("JJLY", PriceSource.Value);
                FormParams.AddString("JGBIDS", txtJGBIDS.Value);
                OpenDialog(FormParams);
            }
        }
        #endregion
        #region 报表USerFunction函数处理
        /// <summary>
        /// Handles the report function GETHSBJ. The name is matched after trimming and
        /// upper-casing, and the result is numeric. At least five comma-separated arguments are
        /// needed: "a,b,c,d,e,f" uses the first five, and fewer than five returns "0". For any
        /// other name, Value is left unchanged.
        /// </summary>
        protected override void OnReportUnknownFunction(string Name, string Params, ref string ValueType, ref string Value, TDatabase db)
        {
            string[] p = Params.Split(',');
            if (Name.Trim().ToUpper() == "GETHSBJ")
            {
                ValueType = "N";
                if (p.Length >= 5)
                {
                    Value = XLBJDUtils.GetHSBJ(p[0], p[1], p[2], p[3], p[4]).ToString();
                }
                else
                {
                    Value = "0";
                }
            }
        }
        #endregion
   }
}

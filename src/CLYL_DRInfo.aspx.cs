/*
 * Lets a user filter cable material rows by category and other fields, tick rows in a grid, and
 * import each ticked row into XLXSCLQD in one DBERP transaction. Page_Load registers the grid, the
 * shared entity and its update panel with the base page on every request, and fills the dropdowns
 * only on the first load. Searching copies the filter inputs into entity and then defers to the
 * base query, which is blocked unless a category is chosen. On OK, DataLogicValid checks the
 * required selections and rejects duplicate model/spec/standard/voltage combinations. Master_OnOK
 * then runs InsertXLXSCLQD, which inserts each row, starts a workflow for it and fills its
 * quantity columns from aggregated calculation results.
 */
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Every override below is a hook of OperationBase; the page's own work is in the private
    /// methods of the region at the end.
    /// </summary>
    public class CLYL_DRInfo : BraraRia.N_MODEL.Page.OperationBase
    {
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtCheckedDropDownList cbxPIID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel16;
        protected BraraRia.N_CONTROL.gtTextBox txtXLWLID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel17;
        protected BraraRia.N_CONTROL.gtTextBox txtWLMC;
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtTextBox txtGGXH;
        protected BraraRia.N_CONTROL.gtLabel GtLabel18;
        protected BraraRia.N_CONTROL.gtTextBox txtTH;
        protected BraraRia.N_CONTROL.gtLabel GtLabel19;
        protected BraraRia.N_CONTROL.gtTextBox txtCZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel20;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel21;
        protected BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel22;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLBZID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtComboBox cbxGCID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPMLID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGCZB;
        protected BraraRia.N_CONTROL.gtPageControl Tab;
        protected BraraRia.N_CONTROL.gtPagePanel pagSHD;
        protected System.Web.UI.UpdatePanel UPSHD;
        protected BraraRia.N_CONTROL.gtAjaxGridView grdSHD;

        /// <summary>
        /// Casts the page's master to MasterOperation, so a master page of any other type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterOperation Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterOperation)this.Page.Master; }
        }

        /// <summary>
        /// Runs on every request: the page settings and the grid registration are repeated on each
        /// postback, while the control filling and group captions happen only on the first load.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.UMID = 100860014;
            this.UMName = "线缆销售报价材料用量";
            this.CurMaster = Master;
            this.Tabs = Tab;
            this.PageHeight = 600;
            this.PageWidth = 750;
            // Links tab page pagSHD to grid grdSHD, the query entity and update panel UPSHD;
            // entity is already non-null here because field initializers run before Page_Load.
            this.AddListSetMap(new BraraRia.N_MODEL.Page.ListSet(pagSHD.ID, null, grdSHD, this.entity, UPSHD));
            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                Master.PnlBill.GroupingText = "单据信息";
                InitControls();
            }
            // Set on every request, after the first-load setup and before InitPage is called.
            this.CustomPageSize = 1000;
            InitPage();
        }

        /// <summary>
        /// Copies the trimmed filter inputs into entity before the base query runs; the material ID
        /// box feeds sWLID. Master_OnOK also calls this after a successful import to reload the
        /// grid.
        /// </summary>
        protected override void Master_OnQuery()
        {
            this.entity.sPIID = this.cbxPIID.SelectedValue.Trim();
            this.entity.sWLID = this.txtXLWLID.Text.Trim();
            this.entity.sWLMC = this.txtWLMC.Text.Trim();
            this.entity.sGGXH = this.txtGGXH.Text.Trim();
            this.entity.sTH = this.txtTH.Text.Trim();
            this.entity.sCZ = this.txtCZ.Text.Trim();
            this.entity.sXLXHID = this.cbxXLXHID.SelectedValue.Trim();
            this.entity.sXLGGID = this.txtXLGGID.Text.Trim();
            this.entity.sXLBZID = this.cbxXLBZID.SelectedValue.Trim();
            this.entity.sDYDJID = this.cbxDYDJID.SelectedValue.Trim();
            base.Master_OnQuery();
        }

        /// <summary>
        /// Passes straight through to the base binding with no extra work.
        /// </summary>
        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        /// <summary>
        /// Adds nothing to the base pre-OK check.
        /// </summary>
        protected override bool Master_OnBeforeOK(object sender, System.EventArgs e)
        {
            return base.Master_OnBeforeOK(sender, e);
        }

        /// <summary>
        /// A blank category stops the query with a message before any base validation runs; any
        /// other value defers to the base check.
        /// </summary>
        protected override bool QueryValid()
        {
            if (this.cbxPIID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择物料类别进行查询！");
                return false;
            }
            return base.QueryValid();
        }

        /// <summary>
        /// Checks run in order and the first failure shows its message and returns false: ticked
        /// rows, factory, product catalog, structure table, then duplicates. CheckedRows is treated
        /// as a comma-separated list of row indexes into grdSHD.NewRows.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (this.grdSHD.CheckedRows.Equals(""))
            {
                ShowMessage("请勾选线缆物料记录！");
                return false;
            }
            if (this.cbxGCID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请指定工厂！");
                return false;
            }
            if (this.cbxCPMLID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请指定产品目录！");
                return false;
            }
            if (this.cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请指定结构尺重表！");
                return false;
            }
            //验证导入记录是否重复
            string[] _checkRows = this.grdSHD.CheckedRows.Split(',');
            // Maps each model|spec|standard|voltage key to the comma-joined material IDs that
            // share it. Example: ticked rows 0 and 2 both give key "A|B|C|D" with IDs W1 and W3,
            // so the entry becomes "W1,W3".
            System.Collections.Generic.Dictionary<string, string> _code_dict = new System.Collections.Generic.Dictionary<string, string>();
            // Holds only the last key seen twice, so when several keys repeat, only that one
            // group's material IDs are reported.
            string _repeatCode = "";
            foreach (string _row in _checkRows)
            {
                string _wlid = this.grdSHD.GetValueByFieldName("XLXLB_WLID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim();

                // The standard column keeps only the text before its first '|', as InsertXLXSCLQD
                // does. The key therefore matches the four values the insert writes: "S1|Name"
                // becomes "S1".
                string _code = this.grdSHD.GetValueByFieldName("XLXLB_XLXHID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim()+"|"+
                    this.grdSHD.GetValueByFieldName("XLXLB_XLGGID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim()+"|"+
                    this.grdSHD.GetValueByFieldName("XLBZ", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim().Split('|')[0].Trim()+"|"+
                    this.grdSHD.GetValueByFieldName("XLXLB_DYDJID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim();
                if (_code_dict.ContainsKey(_code))
                {
                    _repeatCode = _code;
                    _code_dict[_code] = _code_dict[_code] + "," + _wlid;
                }
                else {
                    _code_dict.Add(_code, _wlid);
                }
            }
            // Any repeated key rejects the whole import, so the user must untick all but one row
            // of the reported group.
            if (!_repeatCode.Trim().Equals(""))
            {
                ShowMessage("以下物料的型号、规格、标准、电压等级相同，只能选择其中一个进行导入：\r\n" + _code_dict[_repeatCode].Trim());
                return false;
            }
            return base.DataLogicValid();
        }

        /// <summary>
        /// The insert, workflow start and quantity updates all run inside one DBERP transaction.
        /// The message and the grid refresh follow the commit, so the reloaded grid reflects the
        /// new rows. Any exception shows its message, rolls back and returns false.
        /// </summary>
        protected override bool Master_OnOK()
        {
            BraraRia.N_MISPRO.Data.TDatabase _dberp = null;
            try
            {
                _dberp = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                _dberp.BeginTrans();
                this.InsertXLXSCLQD(_dberp);
                _dberp.CommitTrans();
                ShowMessage("导入成功！");
                this.Master_OnQuery();
                this.GridDataBind();
                FormAreaUpdate();
            }
            catch (System.Exception _e)
            {
                ShowMessage(_e.Message);
                _dberp.RollbackTrans();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hands every row to the base handler.
        /// </summary>
        protected override void Grid_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            { }
            base.Grid_RowDataBound(sender, e);
        }

        #region 自定义方法

        /// <summary>
        /// Holds the query criteria filled by Master_OnQuery. The same instance is registered in
        /// the ListSet, so the base query reads these values.
        /// </summary>
        private CLYL_DR entity = new CLYL_DR();

        /// <summary>
        /// Fills every dropdown from DBERP on the first load. The category list is built by hand as
        /// name/ID items, and most other lists go through SetComboBox.
        /// </summary>
        private void InitControls()
        {
            BraraRia.N_MISPRO.Data.TDatabase _dberp = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            // isnull(..., 'N') keeps rows whose flag is NULL as well as any value other than 'Y';
            // the same filter appears on most queries below.
            string _sql = "select PL_PIID,PL_MC from PL where 1=1 and isnull(PL_TYBZ,'N')<>'Y' order by PL_PIID ";
            System.Data.DataSet _ds = _dberp.OpenDataSet(_sql);
            for (int _i = 0; _i < _ds.Tables[0].Rows.Count; _i++)
            {
                string _value = _ds.Tables[0].Rows[_i]["PL_PIID"].ToString().Trim();
                string _name = _ds.Tables[0].Rows[_i]["PL_MC"].ToString().Trim();
                this.cbxPIID.Items.Add(new System.Web.UI.WebControls.ListItem(_name, _value));
            }

            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", this.cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", true);
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", this.cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", true);
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", this.cbxGCID, "select GC_GCID,GC_GCMC from GC where isnull(GC_TYBZ,'N')<>'Y' order by GC_GCID ", false);
            // Preselects the factory when exactly one is available, so the OK check for a factory
            // passes without a choice.
            if (this.cbxGCID.ItemsCount == 1)
                this.cbxGCID.SelectedIndex = 0;
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", this.cbxCPMLID, "SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' order by XLXSCPML_CPMLID ", false);

            // Lists only structure tables whose CZBLX is 'A', ordered by ID.
            BraraRia.N_MISPRO.Data.SqlBuilder _sqlEx = new BraraRia.N_MISPRO.Data.SqlBuilder(_dberp);
            _sqlEx.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC, XLJGCZBML_JGCZBBBID ");
            _sqlEx.Add(" from XLJGCZBML ");
            _sqlEx.Add(" where XLJGCZBML_CZBLX = 'A'");
            _sqlEx.Add(" order by XLJGCZBML_JGCZBID");
            _ds = null;
            _ds = _dberp.OpenDataSet(_sqlEx);
            this.cbxJGCZB.ClearItems();
            for (int _i = 0; _i < _ds.Tables[0].Rows.Count; _i++)
            {
                string _value = _ds.Tables[0].Rows[_i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                // Item text is "ID|Name|VersionID" and the value is "ID|VersionID"; InsertXLXSCLQD
                // splits the value on '|' into JGCZBID [0] and JGCZBBBID [1]. Example: ID T1, name
                // N and version V2 give text "T1|N|V2" and value "T1|V2".
                this.cbxJGCZB.Items.Add(new System.Web.UI.WebControls.ListItem(_ds.Tables[0].Rows[_i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + _ds.Tables[0].Rows[_i]["XLJGCZBML_JGCZBMC"].ToString().Trim() + "|" + _value, _ds.Tables[0].Rows[_i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + _value));
            }
            // A single table is preselected; otherwise a JGCZBID page parameter, when present, is
            // joined with JGCZBBBID into the same "ID|Version" value shape to preselect it.
            if (this.cbxJGCZB.ItemsCount == 1)
                this.cbxJGCZB.SelectedIndex = 0;
            else
            {
                if(!this.PageParam.GetRTrimString("JGCZBID").Equals(""))
                    this.cbxJGCZB.SelectedValue=this.PageParam.GetRTrimString("JGCZBID")+"|"+this.PageParam.GetRTrimString("JGCZBBBID");
            }
        }

        /// <summary>
        /// For each ticked row this inserts an XLXSCLQD record, starts a workflow instance and
        /// writes its fields back, then fills the quantity columns when the row has a material ID.
        /// Every statement runs on the caller's dberp, so an exception escapes to Master_OnOK,
        /// which rolls the transaction back.
        /// </summary>
        private void InsertXLXSCLQD(BraraRia.N_MISPRO.Data.TDatabase dberp)
        {
            // One builder is reused for each statement and cleared before each new SQL text is
            // assembled.
            BraraRia.N_MISPRO.Data.SqlBuilder _sql = new BraraRia.N_MISPRO.Data.SqlBuilder(dberp);
            if (!this.grdSHD.CheckedRows.Equals(""))
            {
                string[] _checkedRows = this.grdSHD.CheckedRows.Split(',');
                foreach (string _row in _checkedRows)
                {
                    string _xlxhid = this.grdSHD.GetValueByFieldName("XLXLB_XLXHID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim();
                    string _xlggid = this.grdSHD.GetValueByFieldName("XLXLB_XLGGID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim();
                    string _xlbzid = this.grdSHD.GetValueByFieldName("XLBZ", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim().Split('|')[0].Trim();
                    string _dydjid = this.grdSHD.GetValueByFieldName("XLXLB_DYDJID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim();
                    // A blank voltage is stored as a single space. The same value is used in the
                    // insert and in both later WHERE clauses, so the updates match the inserted
                    // row.
                    _dydjid = _dydjid.Equals("") ? " " : _dydjid;
                    string _wlid = this.grdSHD.GetValueByFieldName("XLXLB_WLID", this.grdSHD.NewRows[BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(_row)]).Trim();
                    _sql.Clear();
                    // Besides the row's key fields, the insert stores the chosen factory,
                    // structure table and version, catalog, a fixed note and the current user. All
                    // 80 CLJGBL columns are set to the literal 1.0.
                    _sql.Add("insert into XLXSCLQD (XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WLID,XLXSCLQD_GCID,XLXSCLQD_BZ,XLXSCLQD_WHR,XLXSCLQD_WHRID,XLXSCLQD_WHSJ,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID,");
                    _sql.Add("                  XLXSCLQD_CLJGBL01,XLXSCLQD_CLJGBL02,XLXSCLQD_CLJGBL03,XLXSCLQD_CLJGBL04,XLXSCLQD_CLJGBL05,XLXSCLQD_CLJGBL06,XLXSCLQD_CLJGBL07,XLXSCLQD_CLJGBL08,XLXSCLQD_CLJGBL09,XLXSCLQD_CLJGBL10,");
                    _sql.Add("                  XLXSCLQD_CLJGBL11,XLXSCLQD_CLJGBL12,XLXSCLQD_CLJGBL13,XLXSCLQD_CLJGBL14,XLXSCLQD_CLJGBL15,XLXSCLQD_CLJGBL16,XLXSCLQD_CLJGBL17,XLXSCLQD_CLJGBL18,XLXSCLQD_CLJGBL19,XLXSCLQD_CLJGBL20,");
                    _sql.Add("                  XLXSCLQD_CLJGBL21,XLXSCLQD_CLJGBL22,XLXSCLQD_CLJGBL23,XLXSCLQD_CLJGBL24,XLXSCLQD_CLJGBL25,XLXSCLQD_CLJGBL26,XLXSCLQD_CLJGBL27,XLXSCLQD_CLJGBL28,XLXSCLQD_CLJGBL29,XLXSCLQD_CLJGBL30,");
                    _sql.Add("                  XLXSCLQD_CLJGBL31,XLXSCLQD_CLJGBL32,XLXSCLQD_CLJGBL33,XLXSCLQD_CLJGBL34,XLXSCLQD_CLJGBL35,XLXSCLQD_CLJGBL36,XLXSCLQD_CLJGBL37,XLXSCLQD_CLJGBL38,XLXSCLQD_CLJGBL39,XLXSCLQD_CLJGBL40,");
                    _sql.Add("                  XLXSCLQD_CLJGBL41,XLXSCLQD_CLJGBL42,XLXSCLQD_CLJGBL43,XLXSCLQD_CLJGBL44,XLXSCLQD_CLJGBL45,XLXSCLQD_CLJGBL46,XLXSCLQD_CLJGBL47,XLXSCLQD_CLJGBL48,XLXSCLQD_CLJGBL49,XLXSCLQD_CLJGBL50,");
                    _sql.Add("                  XLXSCLQD_CLJGBL51,XLXSCLQD_CLJGBL52,XLXSCLQD_CLJGBL53,XLXSCLQD_CLJGBL54,XLXSCLQD_CLJGBL55,XLXSCLQD_CLJGBL56,XLXSCLQD_CLJGBL57,XLXSCLQD_CLJGBL58,XLXSCLQD_CLJGBL59,XLXSCLQD_CLJGBL60,");
                    _sql.Add("                  XLXSCLQD_CLJGBL61,XLXSCLQD_CLJGBL62,XLXSCLQD_CLJGBL63,XLXSCLQD_CLJGBL64,XLXSCLQD_CLJGBL65,XLXSCLQD_CLJGBL66,XLXSCLQD_CLJGBL67,XLXSCLQD_CLJGBL68,XLXSCLQD_CLJGBL69,XLXSCLQD_CLJGBL70,");
                    _sql.Add("                  XLXSCLQD_CLJGBL71,XLXSCLQD_CLJGBL72,XLXSCLQD_CLJGBL73,XLXSCLQD_CLJGBL74,XLXSCLQD_CLJGBL75,XLXSCLQD_CLJGBL76,XLXSCLQD_CLJGBL77,XLXSCLQD_CLJGBL78,XLXSCLQD_CLJGBL79,XLXSCLQD_CLJGBL80)");
                    _sql.Add("  values (:XLXSCLQD_XLXHID,:XLXSCLQD_XLGGID,:XLXSCLQD_XLBZID,:XLXSCLQD_DYDJID,:XLXSCLQD_WLID,:XLXSCLQD_GCID,:XLXSCLQD_BZ,:XLXSCLQD_WHR,:XLXSCLQD_WHRID,:XLXSCLQD_WHSJ,:XLXSCLQD_JGCZBID,:XLXSCLQD_JGCZBBBID,:XLXSCLQD_CPMLID,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,");
                    _sql.Add("          1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0,1.0)");
                    _sql.ParamByName("XLXSCLQD_XLXHID").Value = _xlxhid;
                    _sql.ParamByName("XLXSCLQD_XLGGID").Value = _xlggid;
                    _sql.ParamByName("XLXSCLQD_XLBZID").Value = _xlbzid;
                    _sql.ParamByName("XLXSCLQD_DYDJID").Value = _dydjid;
                    _sql.ParamByName("XLXSCLQD_WLID").Value = _wlid;
                    _sql.ParamByName("XLXSCLQD_GCID").Value = this.cbxGCID.SelectedValue.Trim();
                    _sql.ParamByName("XLXSCLQD_BZ").Value = "从线缆物料导入";
                    _sql.ParamByName("XLXSCLQD_WHRID").Value = CurSession.UserId;
                    _sql.ParamByName("XLXSCLQD_WHR").Value = CurSession.UserName;
                    // Uses the web server's local clock, not the database's.
                    _sql.ParamByName("XLXSCLQD_WHSJ").Value = System.DateTime.Now;
                    // The dropdown value has the form "ID|VersionID", built in InitControls, and
                    // its two parts go to separate columns.
                    _sql.ParamByName("XLXSCLQD_JGCZBID").Value = this.cbxJGCZB.SelectedValue.Trim().Split('|')[0].Trim();
                    _sql.ParamByName("XLXSCLQD_JGCZBBBID").Value = this.cbxJGCZB.SelectedValue.Trim().Split('|')[1].Trim();
                    
                    _sql.ParamByName("XLXSCLQD_CPMLID").Value = this.cbxCPMLID.SelectedValue.Trim();
                    dberp.ExecSQL(_sql);

                    //启动流程
                    string _userid=CurSession.UserId;
                    // A new workflow object is made for each row, with the same UMID as the page.
                    // The instance is created from the workflow ID looked up by code XLXSBJCLYL
                    // for the current user.
                    BraraRia.N_WORKFLOW.TWorkflow _wf = new BraraRia.N_WORKFLOW.TWorkflow(this.CurSession,this.Cache);
                    _wf.UMID = 100860014;
                    _wf.WFNewInst(_wf.GetWFID("XLXSBJCLYL"), _userid);
                    _sql.Clear();
                    // Matches on the four key columns, not the material ID, so every XLXSCLQD row
                    // with that model/spec/standard/voltage receives this workflow's fields.
                    _sql.Add("update XLXSCLQD set XLXSCLQD_WPID=:pWPID, XLXSCLQD_WFAWAITER=:pWFAWAITER,XLXSCLQD_WFHANDLER=:pWFHANDLER ,XLXSCLQD_WFINST=:pWFINST,XLXSCLQD_WFID=:pWFID,XLXSCLQD_ACTNAME=:pACTNAME ");
                    _sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
                    _sql.ParamByName("pWPID").Value = _wf.WPID;
                    _sql.ParamByName("pWFAWAITER").Value = _wf.Awaiter;
                    _sql.ParamByName("pWFHANDLER").Value = _wf.Handler;
                    _sql.ParamByName("pWFINST").Value = _wf.WFInst;
                    _sql.ParamByName("pWFID").Value = _wf.WFID;
                    _sql.ParamByName("pACTNAME").Value = _wf.GetWFActionName(BraraRia.N_MISPRO.TWFAction.Start);
                    _sql.ParamByName("pXLXHID").Value = _xlxhid;
                    _sql.ParamByName("pXLGGID").Value = _xlggid;
                    _sql.ParamByName("pXLBZID").Value = _xlbzid;
                    _sql.ParamByName("pDYDJID").Value = _dydjid;
                    dberp.ExecSQL(_sql);

                    // Rows without a material ID skip the quantity fill and keep only what the
                    // insert and the workflow update wrote.
                    if (!_wlid.Trim().Equals(""))
                    { 
                        //获取处理后的数据
                        _sql.Clear();
                        // Pivots calculation results for this factory and product material: each
                        // XLXSBJCLWL mapping row links a result's WLID to a BJCL ID, and the
                        // quantities are summed per ID into SL01..SL80. Example: _i = 7 emits the
                        // condition 'BJCL070000' as SL07. The loop stops at 79 because each of its
                        // lines ends with a comma, and SL80 is added last without one so the
                        // select list ends cleanly before FROM.
                        _sql.Add("select CLYLJSJG_CPWLID as WLID, ");
                        for (int _i = 1; _i < 80; _i++)
                        {
                            _sql.Add(string.Format("sum(case when XLXSBJCLWL_BJCLID='{0}' then CLYLJSJG_SL else 0.0 end) as SL{1}, ", "BJCL" + _i.ToString().PadLeft(2, '0') + "0000", _i.ToString().PadLeft(2, '0')));
                        }
                        _sql.Add("sum(case when XLXSBJCLWL_BJCLID='BJCL800000' then CLYLJSJG_SL else 0.0 end) as SL80 ");
                        _sql.Add(" from CLYLJSJG,XLXSBJCLWL ");
                        _sql.Add(" where CLYLJSJG_GCID=:pGCID ");
                        _sql.Add("   and CLYLJSJG_CPWLID=:pCPWLID ");
                        _sql.Add("   and CLYLJSJG_WLID=XLXSBJCLWL_WLID ");
                        _sql.Add("group by CLYLJSJG_CPWLID");
                        _sql.ParamByName("pGCID").Value = this.cbxGCID.SelectedValue.Trim();
                        _sql.ParamByName("pCPWLID").Value = _wlid.Trim();
                        System.Data.DataSet _ds = dberp.OpenDataSet(_sql);
                        // Grouping by a single fixed CPWLID gives at most one row. When no results
                        // exist, the quantity columns are left untouched.
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            _sql.Clear();
                            _sql.Add("update XLXSCLQD set ");
                            for (int _i = 1; _i < 80; _i++)
                            {
                                // Quantities are written into the SQL text, not bound as
                                // parameters, so exponent formatting is avoided. Example: 0.00001
                                // prints as "1E-05", so it is rewritten with six decimals as
                                // "0.000010".
                                double _sl = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["SL" + _i.ToString().PadLeft(2, '0')].ToString());
                                string _slStr = "0";
                                if (_sl.ToString().ToUpper().Contains("E"))
                                {
                                    _slStr = _sl.ToString("0.000000");
                                }
                                else
                                    _slStr = _sl.ToString();
                                // Each column pair sets SL to the summed quantity, SHL to 0.0 and
                                // CLJGBL to 1.0. Only 01 to 79 carry a trailing comma.
                                _sql.Add(string.Format("XLXSCLQD_SL{0}={1},XLXSCLQD_SHL{0}=0.0,XLXSCLQD_CLJGBL{0}=1.0, ", _i.ToString().PadLeft(2, '0'), _slStr));
                            }
                            double _sl80 = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(_ds.Tables[0].Rows[0]["SL80"].ToString());
                            string _sl80Str = "0";
                            if (_sl80.ToString().ToUpper().Contains("E"))
                            {
                                _sl80Str = _sl80.ToString("0.000000");
                            }
                            else
                                _sl80Str = _sl80.ToString();
                            // The 80th column is written separately, without a trailing comma, so
                            // the SET list ends before the WHERE clause.
                            _sql.Add(string.Format("XLXSCLQD_SL80={0},XLXSCLQD_SHL80=0.0,XLXSCLQD_CLJGBL80=1.0 ", _sl80Str));
                            // Uses the same four-column key as the workflow update, so any
                            // existing row sharing that key is updated too.
                            _sql.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                            _sql.ParamByName("pXLXHID").Value = _xlxhid;
                            _sql.ParamByName("pXLGGID").Value = _xlggid;
                            _sql.ParamByName("pXLBZID").Value = _xlbzid;
                            _sql.ParamByName("pDYDJID").Value = _dydjid;
                            dberp.ExecSQL(_sql);
                        }
                    }
                }
            }
        }

        #endregion
    }
}

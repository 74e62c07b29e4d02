/*
 * Builds a query screen over material list rows for cable quotes, where the user picks a
 * size-weight table, and the list of tables to choose from is narrowed by the other filters on the
 * page. Page_Load gives the base query page its master, query table and query entity on every
 * request. On the first request it fills the combo boxes and then refreshes the table list through
 * the spec handler. The model, spec and match-mode handlers rebuild the list with the same query.
 * Each rebuild keeps the earlier choice if it is still offered and copies the version part of the
 * choice into its own text box. QueryLogicValid stops a query that has no table chosen, or that
 * has several specs without exact matching.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Web;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;//单条件查询,必须要用的命名空间
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
	/// <summary>
	/// 材料清单查询
	/// </summary> 
	public class CLQDQuery : SingleQueryBase
	{
        /// <summary>
        /// Handed to the base class as CurQueryTable in Page_Load.
        /// </summary>
        protected Table QueryTalbe;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected TableCell TableCell3;
        /// <summary>
        /// When checked, the model filter in the table-list lookups compares with = instead of a
        /// %text% LIKE pattern.
        /// </summary>
        protected gtCheckBox chkXLXHIDJQPP;
        protected gtLabel lblXLGGID;
        protected gtTextBox txtXLGGID;
        protected TableCell TableCell2;
        /// <summary>
        /// Does the same for a single spec. txtXLGGID_OnTextChanged ticks it when two or more
        /// comma-separated specs are entered, and QueryLogicValid refuses a multi-spec query while
        /// it is unticked.
        /// </summary>
        protected gtCheckBox chkXLGGIDJQPP;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxCPMLID;
        protected gtLabel lblST;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel5;
        /// <summary>
        /// When not empty, limits the lookups to rows whose XLXSCLQD_JGCZBID equals this text
        /// exactly.
        /// </summary>
        protected gtTextBox txtJGCZBID2;
        protected gtLabel GtLabel2;
        /// <summary>
        /// Each item's value is "JGCZBID|JGCZBBBID", and its text puts the table name between those
        /// two parts.
        /// </summary>
        protected gtComboBox cbxJGCZB;
        protected gtLabel GtLabel3;
        /// <summary>
        /// Filled by cbxJGCZB_SelectedIndexChanged with the part after the first '|' of the chosen
        /// cbxJGCZB value.
        /// </summary>
        protected gtTextBox txtJGCZBBBID;
        protected gtLabel GtLabel6;
        /// <summary>
        /// Filled in InitControl with two fixed choices, each using the same string for text and
        /// value.
        /// </summary>
        protected gtComboBox cbxPXFS;
        protected TableCell TableCell1;
        protected gtCheckBox chkXSBJCLWL;

        /// <summary>
        /// Created with the page and assigned to CurQueryEntity on every request, postbacks
        /// included.
        /// </summary>
        private CableQuoteQuery queryentity = new CableQuoteQuery();

        /// <summary>
        ///获取主模板
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return ((MasterSingleQuery)base.Master); }
        }
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // These base-class values are set on every request before InitPage runs. UMID matches
            // the Umid in the SizeWeightEntity mapping below.
            UMID = 100860002;
            UMName = "查询";
            CurMaster = Master;//主模板
            CurQueryTable = QueryTalbe;//查询表格控件
            CurQueryEntity = queryentity;  
            // Lists are built only on the first request. On postbacks they are not cleared and
            // refilled here, so the posted selections stay.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
            // Runs after InitPage, so the table list built here uses the filter controls as they
            // are at that point, not the unfiltered list from InitControl.
            if (!IsPostBack)
            {
                this.txtXLGGID_OnTextChanged(null, null);
            }
        }
        /// <summary>
        /// 控件检测
        /// </summary>
        protected override bool QueryLogicValid()
        {
            // An empty value means no size-weight table has been chosen. The query is refused with
            // a message, and the base checks are skipped.
            if (this.cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("结构尺重表--不允许为空！");
                return false;
            }
            else
            {
                string XLGGID = this.txtXLGGID.Text.Trim();
                // Blank pieces are dropped by the split. For example, "3*2.5,,4*1.5" gives two
                // specs, so it counts as a multi-spec query.
                var fgid = XLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (fgid.Length >= 2 && !this.chkXLGGIDJQPP.Checked)
                {
                    ShowMessage("多规格查询时，规格精确匹配必须勾选！");
                    return false;
                }
            }
            // Only when both page checks pass does the base class validation decide the result.
            return base.QueryLogicValid();
        }
        /// <summary>
        /// Fills cbxJGCZB with every distinct table/version pair among rows that have the fixed
        /// XLXSCLQD_WPID value, with no other filter. It also loads the standard, order document
        /// and product catalog combos and the sort choices.
        /// </summary>
        private void InitControl()
        {           
            TDatabase _Connection = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _TSQL = new SqlBuilder(_Connection);
            _TSQL.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
            _TSQL.Add("from ");
            _TSQL.Add("( ");
            _TSQL.Add(" select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID  as JGCZBBBID");
            _TSQL.Add(" from XLXSCLQD where 1=1 and XLXSCLQD_WPID ='ZZZZ' ");
            // The left join keeps pairs that have no XLJGCZBML row. Their JGCZBMC is then empty,
            // and the item text reads "ID||version".
            _TSQL.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            _TSQL.Add("order by JGCZBID");
            DataSet _DSet = _Connection.OpenDataSet(_TSQL);
            //句管尺重表
            cbxJGCZB.ClearItems();
            // For a row with JGCZBID "A1", name "N" and version "2", the text is "A1|N|2" and the
            // value is "A1|2".
            for (int i = 0; i < _DSet.Tables[0].Rows.Count; i++)
            {
                string _JGCZBBBID = _DSet.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();

                cbxJGCZB.Items.Add(new ListItem(_DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _DSet.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim() + "|" + _JGCZBBBID,
                            _DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _JGCZBBBID));
            }

            //标准/过滤用料规格
            TComboBox.SetComboBox("DBERP", this.cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);
            //订样单据
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
            //产品目录
            TComboBox.SetComboBox("DBERP", this.cbxCPMLID, "SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where 1=1 order by XLXSCPML_CPMLID ", true);
            cbxPXFS.ClearItems();
            cbxPXFS.Items.Add(new ListItem("型号+序号",                 "型号+序号"));
            cbxPXFS.Items.Add(new ListItem("尺重表内容导入行号", "尺重表内容导入行号"));
            
        }

        /// <summary>
        /// 句管尺寸
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void cbxJGCZB_SelectedIndexChanged(object Sender, EventArgs e)
        {
            // If nothing is chosen, txtJGCZBBBID keeps its previous text.
            if (!cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                // Every value added in this file has the form "ID|version", so index 1 is the
                // version. For example, "A1|2" gives "2".
                txtJGCZBBBID.Text = cbxJGCZB.SelectedValue.Trim().Split('|')[1];
            }
        }
        /// <summary>
        /// 型号改变时
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void txtXLXHID_OnTextChanged(object Sender, EventArgs e)
        {
            // The earlier choice is saved before the list is cleared, so it can be chosen again if
            // the new result still contains it.
            string _OldJGCZBBID = cbxJGCZB.SelectedValue.Trim();//原始值
            int _bOldVal = 0;

            // The list is emptied before the query runs. If no rows come back, it stays empty and
            // the selection handler is not called.
            cbxJGCZB.ClearItems();
            TDatabase _Connection = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _TSQL = new SqlBuilder(_Connection);

            _TSQL.Clear();
            _TSQL.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
            _TSQL.Add("from ");
            _TSQL.Add("( ");
            _TSQL.Add("select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID as JGCZBBBID ");
            _TSQL.Add(" from XLXSCLQD ");
            // The inner query collects distinct table/version pairs from XLXSCLQD. Each non-empty
            // filter below adds one condition with a named parameter.
            _TSQL.Add(" where 1 = 1 and XLXSCLQD_WPID ='ZZZZ'  ");
            if (!this.txtXLXHID.Text.Trim().Equals(""))
            {
                // With exact matching, "YJV" matches only "YJV". Without it, the value becomes
                // "%YJV%" and matches any model that contains it.
                if (chkXLXHIDJQPP.Checked)
                {
                    _TSQL.Add("  and XLXSCLQD_XLXHID = :pXLXHID");
                    _TSQL.ParamByName("pXLXHID").Value = this.txtXLXHID.Text.Trim();
                }
                else
                {
                    _TSQL.Add("  and XLXSCLQD_XLXHID like :pXLXHID");
                    _TSQL.ParamByName("pXLXHID").Value = "%" + this.txtXLXHID.Text.Trim() + "%";
                }
            }

            if (!this.txtXLGGID.Text.Trim().Equals(""))
            {
                string XLGGID = this.txtXLGGID.Text.Trim();
                var fgid = XLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Two or more specs are always matched as an exact IN list, whatever the checkbox
                // says. Here the checkbox is not changed, unlike in the spec handler.
                if (fgid.Length >= 2)
                {
                    AddXLGGIDInList(_TSQL, fgid);
                }
                else
                {
                    // If the text holds only commas, for example ",", the split gives no entries,
                    // and the whole trimmed text is used as the single spec.
                    string _XLGGID1 = fgid.Length > 0 ? fgid[0].Trim() : XLGGID;
                    if (chkXLGGIDJQPP.Checked)
                    {
                        // '*' is changed to '×' on both the column and the parameter, so "3*2.5"
                        // and "3×2.5" count as the same spec.
                        _TSQL.Add("  and replace(XLXSCLQD_XLGGID,'*','×') = :pXLGGID ");
                        _TSQL.ParamByName("pXLGGID").Value = _XLGGID1.Replace('*', '×');
                    }
                    else
                    {
                        _TSQL.Add("  and replace(XLXSCLQD_XLGGID,'*','×') like :pXLGGID ");
                        _TSQL.ParamByName("pXLGGID").Value = "%" + _XLGGID1.Replace('*', '×') + "%";
                    }
                }
            }
            // Each of these filters applies only when its control is not empty. Trimmed values are
            // bound as exact-match parameters.
            if (!this.txtJGCZBID2.Text.Trim().Equals(""))
            {
                _TSQL.Add("  and XLXSCLQD_JGCZBID = :pJGCZBID");
                _TSQL.ParamByName("pJGCZBID").Value = this.txtJGCZBID2.Text.Trim();
            }
            if (!this.cbxST.SelectedValue.Trim().Equals(""))
            {
                _TSQL.Add("  and XLXSCLQD_XLBZID = :pXLBZID");
                _TSQL.ParamByName("pXLBZID").Value = this.cbxST.SelectedValue.Trim();
            }
            if (!this.cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                _TSQL.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                _TSQL.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim();
            }
            // The catalog filter below is added after the join, so it tests XLJGCZBML_CPMLID.
            // Pairs that have no catalog row have a null there and drop out once a catalog is
            // chosen.
            _TSQL.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            _TSQL.Add("where 1=1 ");
            if (!this.cbxCPMLID.SelectedValue.Trim().Equals(""))
            {
                _TSQL.Add("  and XLJGCZBML_CPMLID = :pCPMLID");
                _TSQL.ParamByName("pCPMLID").Value = this.cbxCPMLID.SelectedValue.Trim();
            }
            _TSQL.Add("order by JGCZBID");

            DataSet _DSet = _Connection.OpenDataSet(_TSQL);
            if (_DSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < _DSet.Tables[0].Rows.Count; i++)
                {
                    string _JGCZBBBID = _DSet.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();

                    cbxJGCZB.Items.Add(new ListItem(_DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _DSet.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim() + "|" + _JGCZBBBID,
                                _DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _JGCZBBBID));
                    // The match uses the same composite "JGCZBID|JGCZBBBID" form as the item
                    // values, so the table ID and the version must both be equal.
                    if (_OldJGCZBBID.Equals(_DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _JGCZBBBID))
                    {
                        _bOldVal = 1;
                    }
                }
                // The earlier choice is restored if it is still listed. Otherwise the first item
                // is chosen. In both cases the selection handler is called directly to update
                // txtJGCZBBBID, because setting the selection in code does not raise the event.
                if (1 == _bOldVal)
                {
                    cbxJGCZB.SelectedValue = _OldJGCZBBID;
                    cbxJGCZB_SelectedIndexChanged(null, null);
                }
                else
                {
                    if (cbxJGCZB.ItemsCount >= 1)
                    {
                        cbxJGCZB.SelectedIndex = 0;
                        cbxJGCZB_SelectedIndexChanged(null, null);
                    }
                }
            }
        }
        /// <summary>
        ///规格改变时
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void txtXLGGID_OnTextChanged(object Sender, EventArgs e)
        {
            // Runs the same lookup as txtXLXHID_OnTextChanged. The one difference is that entering
            // several specs also ticks the exact-match checkbox.
            string _OldJGCZBBID = cbxJGCZB.SelectedValue.Trim();//原始值
            int _bOldVal = 0;

            cbxJGCZB.ClearItems();
            TDatabase _Connection = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _TSQL = new SqlBuilder(_Connection);

            _TSQL.Clear();
            _TSQL.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
            _TSQL.Add("from ");
            _TSQL.Add("( ");
            _TSQL.Add("select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID as JGCZBBBID ");
            _TSQL.Add(" from XLXSCLQD");
            _TSQL.Add(" where 1 = 1 and XLXSCLQD_WPID ='ZZZZ'  ");
            if (!this.txtXLXHID.Text.Trim().Equals(""))
            {
                if (chkXLXHIDJQPP.Checked)
                {
                    _TSQL.Add("  and XLXSCLQD_XLXHID = :pXLXHID");
                    _TSQL.ParamByName("pXLXHID").Value = this.txtXLXHID.Text.Trim();
                }
                else
                {
                    _TSQL.Add("  and XLXSCLQD_XLXHID like :pXLXHID");
                    _TSQL.ParamByName("pXLXHID").Value = "%" + this.txtXLXHID.Text.Trim() + "%";
                }
            }

            if (!this.txtXLGGID.Text.Trim().Equals(""))
            {
                string XLGGID = this.txtXLGGID.Text.Trim();
                var fgid = XLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (fgid.Length >= 2)
                {
                    // Ticking it here lets QueryLogicValid accept a multi-spec query without the
                    // user ticking it.
                    if (!chkXLGGIDJQPP.Checked)
                    {
                        chkXLGGIDJQPP.Checked = true;
                    }
                    AddXLGGIDInList(_TSQL, fgid);
                }
                else
                {
                    // Same single-spec handling as in the model handler: when the text is only
                    // commas, the whole trimmed text is used.
                    string _XLGGID1 = fgid.Length > 0 ? fgid[0].Trim() : XLGGID;
                    if (chkXLGGIDJQPP.Checked)
                    {
                        _TSQL.Add("  and replace(XLXSCLQD_XLGGID,'*','×') = :pXLGGID ");
                        _TSQL.ParamByName("pXLGGID").Value = _XLGGID1.Replace('*', '×');
                    }
                    else
                    {
                        _TSQL.Add("  and replace(XLXSCLQD_XLGGID,'*','×') like :pXLGGID ");
                        _TSQL.ParamByName("pXLGGID").Value = "%" + _XLGGID1.Replace('*', '×') + "%";
                    }
                }
            }
            if (!this.txtJGCZBID2.Text.Trim().Equals(""))
            {
                _TSQL.Add("  and XLXSCLQD_JGCZBID = :pJGCZBID");
                _TSQL.ParamByName("pJGCZBID").Value = this.txtJGCZBID2.Text.Trim();
            }
            if (!this.cbxST.SelectedValue.Trim().Equals(""))
            {
                _TSQL.Add("  and XLXSCLQD_XLBZID = :pXLBZID");
                _TSQL.ParamByName("pXLBZID").Value = this.cbxST.SelectedValue.Trim();
            }
            if (!this.cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                _TSQL.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                _TSQL.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim();
            }
            _TSQL.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            _TSQL.Add("where 1=1 ");
            if (!this.cbxCPMLID.SelectedValue.Trim().Equals(""))
            {
                _TSQL.Add("  and XLJGCZBML_CPMLID = :pCPMLID");
                _TSQL.ParamByName("pCPMLID").Value = this.cbxCPMLID.SelectedValue.Trim();

            }
            _TSQL.Add("order by JGCZBID");

            // The rows are turned into items, and the choice is kept or reset, exactly as in the
            // model handler.
            DataSet _DSet = _Connection.OpenDataSet(_TSQL);
            if (_DSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < _DSet.Tables[0].Rows.Count; i++)
                {
                    string _JGCZBBBID = _DSet.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();

                    cbxJGCZB.Items.Add(new ListItem(_DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _DSet.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim() + "|" + _JGCZBBBID,
                                _DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _JGCZBBBID));
                    if (_OldJGCZBBID.Equals(_DSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + _JGCZBBBID))
                    {
                        _bOldVal = 1;
                    }
                }
                if (1 == _bOldVal)
                {
                    cbxJGCZB.SelectedValue = _OldJGCZBBID;
                    cbxJGCZB_SelectedIndexChanged(null, null);
                }
                else
                {
                    if (cbxJGCZB.ItemsCount >= 1)
                    {
                        cbxJGCZB.SelectedIndex = 0;
                        cbxJGCZB_SelectedIndexChanged(null, null);
                    }
                }
            }
        }
        /// <summary>
        /// 多规格条件(参数化)
        /// </summary>
        private static void AddXLGGIDInList(SqlBuilder sql, string[] values)
        {
            // Parameter names are numbered by position. For example, three specs give :pXLGGID0,
            // :pXLGGID1 and :pXLGGID2.
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                names[i] = ":pXLGGID" + i;
            }
            // The IN clause is added before any of its parameters are bound, so ParamByName can
            // find each numbered name.
            sql.Add("  and replace(XLXSCLQD_XLGGID,'*','×') in (" + string.Join(",", names) + ") ");
            for (int i = 0; i < values.Length; i++)
            {
                // Each spec is trimmed and has '*' changed to '×', matching the replace applied to
                // the column. For example, " 4*1.5" becomes "4×1.5".
                sql.ParamByName("pXLGGID" + i).Value = values[i].Trim().Replace('*', '×');
            }
        }
        /// <summary>
        /// //精确匹配--型号
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void chkXLXHIDJQPP_OnCheckedChanged(object Sender, EventArgs e)
        {
            // Rebuilds the table list so the new match mode for the model takes effect at once.
            txtXLXHID_OnTextChanged(null, null);
        }
        /// <summary>
        /// //精确匹配--规格
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void chkXLGGIDJQPP_OnCheckedChanged(object Sender, EventArgs e)
        {
            string XLGGID = this.txtXLGGID.Text.Trim();
            var fgid = XLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // With two or more specs the list already uses an exact IN match whatever the checkbox
            // says, so a change here needs no rebuild.
            if (fgid.Length >= 2)
            {
            }
            else
            {
                // With zero or one spec, the checkbox decides between = and LIKE, so the list is
                // rebuilt.
                txtXLGGID_OnTextChanged(null, null);
            }
        }
	}
	/// <summary>
    /// 实体
	/// </summary>
    [TableMap(DB = "DBERP",//数据表XLXSCLQD在ERP数据库里
                    DbTableName = "XLXSCLQD",
                    Umid = 100860002,
                    IsWorkFlow = false,
                    IsAttach = false,
                    UseWhr = true,
                    QuerySelSql = "",//单条记录的查询sql
                    DefaultFilter = " ",//固定条件
                    EntitySelSql = @"select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_CLZL,
    XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ
 from XLXSCLQD where XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID",//--怎么加载
                    UpdateSql = @"update XLXSCLQD   set  
XLXSCLQD_XLXHID=:XLXSCLQD_XLXHID,
XLXSCLQD_XLGGID=:XLXSCLQD_XLGGID,
XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID,
XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID,
XLXSCLQD_CLZL=:XLXSCLQD_CLZL,
XLXSCLQD_BZ=:XLXSCLQD_BZ,
XLXSCLQD_WHR=:XLXSCLQD_WHR,
XLXSCLQD_WHRID=:XLXSCLQD_WHRID,
XLXSCLQD_WHSJ=:XLXSCLQD_WHSJ
 where XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID ",//--怎么修改

                    InsertSql = @"insert into XLXSCLQD( XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_CLZL,
 XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ) values(:XLXSCLQD_XLXHID, :XLXSCLQD_XLGGID, :XLXSCLQD_XLBZID, :XLXSCLQD_DYDJID, :XLXSCLQD_CLZL,
 :XLXSCLQD_BZ, :XLXSCLQD_WHR, :XLXSCLQD_WHRID, :XLXSCLQD_WHSJ)",//--怎么新增

                    DeleteSql = "delete from XLXSCLQD where XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID "//--怎么删除
                    )]
    public class SizeWeightEntity : EntityManager
	{
	}
    /// <summary>
    /// 实体
    /// </summary>
    [TableMap(DB = "DBERP",
                    DbTableName = "XLXSBJDQYFB",
                    Umid = 100860071,
                    IsWorkFlow = false
           )]
    public class QuoteFreightCondition : EntityManager
    {
    }

}

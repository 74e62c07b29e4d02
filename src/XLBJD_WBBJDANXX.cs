/*
 * Declares data-mapped entities, a query page and a named-query field list for cable sales
 * quoting. The two EntityManager classes with no columns and the rule entity get their table,
 * database and SQL from TableMap and ColumnMap attributes. The rule entity also has static methods
 * that return code-to-description dictionaries of text replacement rules, one of which adds rows
 * read from the XLXHTHGZ table. The query page sets its module identity and query entity on every
 * load, then fills its combo boxes only on the first request. Its text-changed handler rebuilds
 * one combo box from XLXSBJCL, filtered by the ID and name text boxes. XSYBJSQ_M only registers
 * field definitions, and the classes share no state apart from the DBERP database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    #region  线缆销售报价设置
    /// <summary>
    /// The class adds no columns or members of its own; its database, table and Umid come only from
    /// this attribute, and all behaviour is inherited from EntityManager.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860042, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class QuoteComparisonEntity : EntityManager
    {

        public QuoteComparisonEntity()
            : base()
        {
        }


    }
    #endregion
    #region  报价规则维护
    /// <summary>
    /// All SQL for this entity sits in the attribute. EntitySelSql loads one row by ANLX and ANXX
    /// and returns ANXX a second time as old_XLWBBJDANXX_ANXX. UpdateSql matches its WHERE clause
    /// on that old value, so an update can change ANXX itself. If old_XLWBBJDANXX_ANXX is empty or
    /// stale when saving, the update matches no stored row. QuerySelSql lists every row ordered by
    /// ANLX, then XSSX.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDANXX", Umid = 100860043, IsWorkFlow = false, IsAttach = false, QuerySelSql = "select XLWBBJDANXX_ANLX, XLWBBJDANXX_ANXX, XLWBBJDANXX_XSSX,   XLWBBJDANXX_WHR, XLWBBJDANXX_WHRID,XLWBBJDANXX_WHSJ from XLWBBJDANXX where 1=1 order by XLWBBJDANXX_ANLX,XLWBBJDANXX_XSSX ", EntitySelSql = "select XLWBBJDANXX_ANLX, XLWBBJDANXX_ANXX, XLWBBJDANXX_ANXX AS old_XLWBBJDANXX_ANXX, XLWBBJDANXX_XSSX,   XLWBBJDANXX_WHR, XLWBBJDANXX_WHRID,XLWBBJDANXX_WHSJ from XLWBBJDANXX  where XLWBBJDANXX_ANLX=:XLWBBJDANXX_ANLX and XLWBBJDANXX_ANXX=:XLWBBJDANXX_ANXX ", UpdateSql = "update XLWBBJDANXX set XLWBBJDANXX_ANLX=:XLWBBJDANXX_ANLX, XLWBBJDANXX_ANXX=:XLWBBJDANXX_ANXX, XLWBBJDANXX_XSSX=:XLWBBJDANXX_XSSX,  XLWBBJDANXX_WHR= :XLWBBJDANXX_WHR, XLWBBJDANXX_WHRID= :XLWBBJDANXX_WHRID, XLWBBJDANXX_WHSJ= :XLWBBJDANXX_WHSJ where XLWBBJDANXX_ANLX=:XLWBBJDANXX_ANLX and XLWBBJDANXX_ANXX=:old_XLWBBJDANXX_ANXX ", InsertSql = "insert into XLWBBJDANXX(XLWBBJDANXX_ANLX, XLWBBJDANXX_ANXX, XLWBBJDANXX_XSSX,  XLWBBJDANXX_WHR, XLWBBJDANXX_WHRID,XLWBBJDANXX_WHSJ) values(:XLWBBJDANXX_ANLX, :XLWBBJDANXX_ANXX, :XLWBBJDANXX_XSSX, :XLWBBJDANXX_WHR, :XLWBBJDANXX_WHRID, :XLWBBJDANXX_WHSJ) ", DeleteSql = "delete from XLWBBJDANXX where XLWBBJDANXX_ANLX=:XLWBBJDANXX_ANLX and XLWBBJDANXX_ANXX=:XLWBBJDANXX_ANXX ")]
    public class XLBJD_WBBJDANXX : EntityManager
    {

        #region  按钮类型
        /// <summary>
        /// ANLX and ANXX together identify a row in the select, update and delete statements, even
        /// though neither ColumnMap sets IsKey.
        /// </summary>
        private System.String _XLWBBJDANXX_ANLX;
        [ColumnMap(DbField = "XLWBBJDANXX_ANLX", CtrlName = "txtANLX", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 2, DbTitle = "按钮类型")]
        public System.String XLWBBJDANXX_ANLX
        {
            get { return _XLWBBJDANXX_ANLX; }
            set { _XLWBBJDANXX_ANLX = value; }
        }
        #endregion

        #region  按钮信息
        private System.String _XLWBBJDANXX_ANXX;
        /// <summary>
        /// Bound to the cbxANXX control. It is limited to 10 characters and may not be null,
        /// because it forms half of the row identity used by the SQL.
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDANXX_ANXX", CtrlName = "cbxANXX", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 10, DbTitle = "按钮信息")]
        public System.String XLWBBJDANXX_ANXX
        {
            get { return _XLWBBJDANXX_ANXX; }
            set { _XLWBBJDANXX_ANXX = value; }
        }
        #endregion

        #region  旧按钮信息
        private System.String _old_XLWBBJDANXX_ANXX;
        /// <summary>
        /// This is not a table column. It appears only as an alias in EntitySelSql and as a
        /// parameter in UpdateSql, and InsertSql never writes it. It is hidden from print output.
        /// </summary>
        [ColumnMap(DbField = "old_XLWBBJDANXX_ANXX", CtrlName = "txtOLDANXX", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, DbTitle = "旧按钮信息", PrintVisible = false)]
        public System.String old_XLWBBJDANXX_ANXX
        {
            get { return _old_XLWBBJDANXX_ANXX; }
            set { _old_XLWBBJDANXX_ANXX = value; }
        }
        #endregion

        #region  显示顺序
        private System.String _XLWBBJDANXX_XSSX;
        /// <summary>
        /// The mapping types this as a number, but it is held as a string. QuerySelSql sorts by it
        /// within each ANLX.
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDANXX_XSSX", CtrlName = "txtXSSX", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 0, DbTitle = "显示顺序")]
        public System.String XLWBBJDANXX_XSSX
        {
            get { return _XLWBBJDANXX_XSSX; }
            set { _XLWBBJDANXX_XSSX = value; }
        }
        #endregion

        #region  维护人
        /// <summary>
        /// The WHR, WHRID and WHSJ fields are written by both InsertSql and UpdateSql, so the
        /// caller must set them before every save for the stored values to change.
        /// </summary>
        private System.String _XLWBBJDANXX_WHR;
        [ColumnMap(DbField = "XLWBBJDANXX_WHR", CtrlName = "txtWHR", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30, DbTitle = "维护人")]
        public System.String XLWBBJDANXX_WHR
        {
            get { return _XLWBBJDANXX_WHR; }
            set { _XLWBBJDANXX_WHR = value; }
        }
        #endregion

        #region  维护人工号
        private System.String _XLWBBJDANXX_WHRID;
        [ColumnMap(DbField = "XLWBBJDANXX_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, DbTitle = "维护人工号")]
        public System.String XLWBBJDANXX_WHRID
        {
            get { return _XLWBBJDANXX_WHRID; }
            set { _XLWBBJDANXX_WHRID = value; }
        }
        #endregion

        #region  维护时间
        private System.String _XLWBBJDANXX_WHSJ;
        /// <summary>
        /// The mapping types this as a date-time, but it is held as a string of up to 18
        /// characters.
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDANXX_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18, DbTitle = "维护时间")]
        public System.String XLWBBJDANXX_WHSJ
        {
            get { return _XLWBBJDANXX_WHSJ; }
            set { _XLWBBJDANXX_WHSJ = value; }
        }
        #endregion

        /// <summary>
        /// 按钮。0：NH-替换为N-
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetAnxxReplaceRules(string sTZLX)
        {
            // The trimmed sTZLX picks the rule set. "01" gives the fixed model-name rules plus one
            // rule per XLXHTHGZ row. "02" gives the specification rules. Any other value returns
            // an empty dictionary. A null sTZLX throws at Trim.
            Dictionary<String, String> dict = new Dictionary<String, String>();
            dict.Clear();


            if (sTZLX.Trim().Equals("01"))
            {
                dict.Add("0", "NH-替换为N-");
                dict.Add("1", "ZR-替换为ZC-");
                dict.Add("2", "ZN-替换为ZCN-");
                dict.Add("C", "ZRN-替换为ZCN-");
                dict.Add("D", "ZRNH-替换为ZCN-");
                dict.Add("3", "WDZ-替换为WDZC-");
                dict.Add("4", "WDZN-替换为WDZCN-");
                dict.Add("8", "NH-替换为ZCN-");
                dict.Add("9", "ZRC-替换为ZC-");
                dict.Add("A", "ZRB-替换为ZB-");
                dict.Add("B", "ZRA-替换为ZA-");
                dict.Add("E", "WDZ-替换为WDZB-");
                dict.Add("F", "WDZC-替换为WDZB-");
                dict.Add("G", "N-替换为NH-");
                dict.Add("H", "ZR-A-替换为ZA-");
                dict.Add("I", "ZR-B-替换为ZB-");
                dict.Add("J", "ZR-C-替换为ZC-");
                dict.Add("K", "WD-替换为WDZC-");
                dict.Add("L", "NHA-替换为ZAN-");
                dict.Add("M","WDZB2-替换为WDZA-");
                dict.Add("5", "去除空格");
                dict.Add("6", "去除中文");
                dict.Add("7", "型号替换");

                // Each XLXHTHGZ row becomes key "N" plus the trimmed XLXHTHGZ_XH, with the value
                // THQ + "替换为" + THH. For example, XH "1", THQ "A" and THH "B" give the entry "N1"
                // → "A替换为B". The "N" prefix keeps these keys apart from the fixed keys, which are
                // 0–9 and A–M.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder psql = new SqlBuilder(db);
                psql.Clear();
                psql.Add(" SELECT XLXHTHGZ_XH,XLXHTHGZ_THQ,XLXHTHGZ_THH FROM XLXHTHGZ WHERE 1=1 ");
                DataSet dset = db.OpenDataSet(psql);
                for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
                {
                    string sXH = "N" + dset.Tables[0].Rows[i]["XLXHTHGZ_XH"].ToString().Trim();
                    string sVal = dset.Tables[0].Rows[i]["XLXHTHGZ_THQ"].ToString().Trim() + "替换为" + dset.Tables[0].Rows[i]["XLXHTHGZ_THH"].ToString().Trim();
                    // Dictionary.Add throws on a duplicate key, so the trimmed XLXHTHGZ_XH values
                    // must be unique for this method to return at all.
                    dict.Add(sXH, sVal);
                }
            }
            else if (sTZLX.Trim().Equals("02"))
            {
                dict.Clear();
                // This branch holds the same eight entries as GetDefaultCableReplaceRules, plus
                // the keys A and B.
                dict.Add("1", "去除非数值字符");//1
                dict.Add("2", "1*截面");//2
                dict.Add("3", "x/X替换为*");//3
                dict.Add("6", "x/X替换为×");//6
                dict.Add("4", "去除.0");//4
                dict.Add("7", "去除mm2、mm");//7
                dict.Add("8", "E或者PE替换为1或1*");//8
                dict.Add("A", "（）替换为()");//替换全角括号，变为半角括号
                dict.Add("B", "芯替换为*1");
                dict.Add("9", "去除空格");//9
            }

            return dict;
        }
        /// <summary>
        /// Returns a fresh dictionary of eight specification rules on each call, with no database
        /// access. It is the "02" set of GetAnxxReplaceRules without keys A and B.
        /// </summary>
        public static Dictionary<string, string> GetDefaultCableReplaceRules()
        {
            Dictionary<String, String> dict = new Dictionary<String, String>();
            dict.Clear();

            dict.Add("1", "去除非数值字符");//1
            dict.Add("2", "1*截面");//2
            dict.Add("3", "x/X替换为*");//3
            dict.Add("6", "x/X替换为×");//6
            dict.Add("4", "去除.0");//4
            dict.Add("7", "去除mm2、mm");//7
            dict.Add("8", "E或者PE替换为1或1*");//8
            dict.Add("9", "去除空格");//9

            return dict;
        }
        /// <summary>
        /// 型号名称。0：NH-替换为N-
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetModelReplaceRules()
        {
            // Returns 14 fixed entries: the keys 0–9 and A–D of the "01" set. It has no E–M keys
            // and no database rows.
            Dictionary<String, String> dict = new Dictionary<String, String>();
            dict.Clear();

            dict.Add("0", "NH-替换为N-");
            dict.Add("1", "ZR-替换为ZC-");
            dict.Add("2", "ZN-替换为ZCN-");
            dict.Add("3", "WDZ-替换为WDZC-");
            dict.Add("4", "WDZN-替换为WDZCN-");
            dict.Add("8", "NH-替换为ZCN-");
            dict.Add("9", "ZRC-替换为ZC-");
            dict.Add("A", "ZRB-替换为ZB-");
            dict.Add("B", "ZRA-替换为ZA-");
            dict.Add("C", "ZRN-替换为ZCN-");
            dict.Add("D", "ZRNH-替换为ZCN-");
            dict.Add("5", "去除空格");
            dict.Add("6", "去除中文");
            dict.Add("7", "型号替换");

            return dict;
        }
        /// <summary>
        /// Returns the same rules as GetModelReplaceRules without keys 5 ("去除空格") and 6 ("去除中文"),
        /// which leaves 12 entries.
        /// </summary>
        public static Dictionary<string, string> GetModelReplaceRulesNoTrim()
        {
            Dictionary<String, String> dict = new Dictionary<String, String>();
            dict.Clear();

            dict.Add("0", "NH-替换为N-");
            dict.Add("1", "ZR-替换为ZC-");
            dict.Add("2", "ZN-替换为ZCN-");
            dict.Add("3", "WDZ-替换为WDZC-");
            dict.Add("4", "WDZN-替换为WDZCN-");
            dict.Add("8", "NH-替换为ZCN-");
            dict.Add("9", "ZRC-替换为ZC-");
            dict.Add("A", "ZRB-替换为ZB-");
            dict.Add("B", "ZRA-替换为ZA-");
            dict.Add("C", "ZRN-替换为ZCN-");
            dict.Add("D", "ZRNH-替换为ZCN-");
            dict.Add("7", "型号替换");

            return dict;
        }

    }
    #endregion
    #region  尺寸重量明细查询
    /// <summary>
    /// The protected control fields are bound to the page markup by name, so renaming a field
    /// breaks that binding.
    /// </summary>
    public class JGCZBMLQuery : SingleQueryBase
    {

        protected System.Web.UI.WebControls.Table QueryTable;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxCZBLX;
        protected gtLabel GtLabel5;
        protected gtTextBox txtJGCZBID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtJGCZBMC;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxCPMLID;
        protected gtLabel GtLabel6;
        protected gtComboBox cbxSYXLXHID;
        protected gtLabel lblXLBZID;
        protected gtComboBox cbxXLBZID;
        protected gtLabel GtLabel8;
        protected gtTextBox txtBJCLID;
        protected gtLabel GtLabel9;
        protected gtTextBox txtBJCLMC;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxBJCL;
        protected gtLabel GtLabel10;
        protected gtComboBox cbxCLYLPSQK;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxPXFS;

        /// <summary>
        /// Created with the page and handed to the base class as CurQueryEntity on every load.
        /// </summary>
        private CableWeightTableQuery qryEntity = new CableWeightTableQuery();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // UMID, UMName, the master, the query table and the entity are all assigned before
            // InitPage runs, so the base class has them when it builds the page.
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";
            CurMaster = this.Master;
            CurQueryTable = QueryTable;
            CurQueryEntity = qryEntity;

            InitPage();
            // Controls are filled only on the first request. Postbacks keep the user's selections
            // from view state instead of rebuilding the lists.
            if (!IsPostBack)
            {
                InitControls();
            }
        }

        protected override bool QueryLogicValid()
        {
            return base.QueryLogicValid();
        }

        /// <summary>
        /// Fills the fixed lists and the database-backed combo boxes. The handler call below
        /// populates cbxBJCL; it uses neither sender nor e, so passing null for both is harmless.
        /// </summary>
        private void InitControls()
        {
            //（创建方式）
            cbxCZBLX.ClearItems();
            cbxCZBLX.Items.Add(new System.Web.UI.WebControls.ListItem("自主策划", "Z"));
            cbxCZBLX.Items.Add(new System.Web.UI.WebControls.ListItem("材料用量(直接维护)", "A"));
            cbxCZBLX.Items.Add(new System.Web.UI.WebControls.ListItem("材料用量(Excel导入)", "B"));
            cbxCZBLX.Items.Add(new System.Web.UI.WebControls.ListItem("结构工艺(成套计算)", "C"));
            cbxCZBLX.Items.Add(new System.Web.UI.WebControls.ListItem("结构工艺(临时编制)", "G"));
            txtBJCL_OnTextChanged(null, null);

            //（排序方式）
            cbxPXFS.ClearItems();
            cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("尺重表表号", "0"));
            cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("导入时间倒序↓", "1"));
            //（材料用量派生情况）
            cbxCLYLPSQK.ClearItems();
            // The empty first item lets the user leave this condition unset.
            cbxCLYLPSQK.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
            cbxCLYLPSQK.Items.Add(new System.Web.UI.WebControls.ListItem("已派生", "已派生"));
            cbxCLYLPSQK.Items.Add(new System.Web.UI.WebControls.ListItem("未派生", "未派生"));
            //（产品目录）
            TComboBox.SetComboBox("DBERP", cbxCPMLID, "select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML where 1=1 and XLXSCPML_SJY = 'Y' order by XLXSCPML_CPMLID", true);
            //（线缆标准）
            TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);
            //（使用线缆型号）
            TComboBox.SetComboBox("DBERP", cbxSYXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);

        }

        /// <summary>
        /// Rebuilds cbxBJCL from XLXSBJCL. When the ID or name box has text, each non-empty box
        /// adds a LIKE '%text%' condition, and both must match. Otherwise all rows are listed. Both
        /// branches start with an empty item and "未设置". Example: with ID text "12" and "A123"
        /// previously selected, the list holds the IDs containing "12", and "A123" is selected
        /// again.
        /// </summary>
        protected void txtBJCL_OnTextChanged(object sender, System.EventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder psql = new SqlBuilder(db);

            String _BJCLID = txtBJCLID.Text.Trim();
            String _BJCLMC = txtBJCLMC.Text.Trim();
            // The previous selection is read before ClearItems, because clearing the items
            // discards it.
            String _BJCL = cbxBJCL.SelectedValue.Trim();
            int check = 0;
            if (!_BJCLID.Equals("") || (!_BJCLMC.Equals("")))
            {
                cbxBJCL.ClearItems();
                psql.Clear();
                // The displayed text is the right-trimmed ID, "|", then the name, built with the
                // || operator. The item value is the ID alone.
                psql.Add(" select XLXSBJCL_BJCLID, rtrim(XLXSBJCL_BJCLID)||'|'||XLXSBJCL_BJCLMC as BJCLMC from XLXSBJCL ");
                // Rows whose name is null or a single space are left out, in both branches.
                psql.Add(" where 1 = 1 and isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
                if (!_BJCLID.Equals(""))
                {
                    psql.Add(" and XLXSBJCL_BJCLID like :pBJCLID");
                    psql.ParamByName("pBJCLID").Value = "%" + _BJCLID + "%";
                }
                if (!_BJCLMC.Equals(""))
                {
                    psql.Add(" and XLXSBJCL_BJCLMC like :pBJCLMC");
                    psql.ParamByName("pBJCLMC").Value = "%" + _BJCLMC + "%";
                }
                psql.Add(" order by XLXSBJCL_BJCLID");
                DataSet mydata = db.OpenDataSet(psql);
                cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
                cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem("未设置", "未设置"));
                for (int i = 0; i < mydata.Tables[0].Rows.Count; i++)
                {
                    cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem(mydata.Tables[0].Rows[i][1].ToString().Trim(), mydata.Tables[0].Rows[i][0].ToString().Trim()));
                    if (mydata.Tables[0].Rows[i][0].ToString().Trim().Equals(_BJCL))
                    {
                        check = 1;
                    }
                }
                // The old value is restored only if it appears in the new list. Otherwise the
                // selection is left unset.
                if (1 == check)
                {
                    cbxBJCL.SelectedValue = _BJCL;
                }
                cbxBJCL.ShowValue = false;
            }
            else
            {
                // The unfiltered branch does not restore the previous selection, so the first item
                // ends up selected.
                cbxBJCL.ClearItems();
                psql.Clear();
                psql.Add(" select XLXSBJCL_BJCLID, ");
                psql.Add(" rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC) as Name");
                psql.Add(" from XLXSBJCL where isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
                psql.Add(" order by XLXSBJCL_BJCLID");
                DataSet mydata = db.OpenDataSet(psql);
                cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
                cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem("未设置", "未设置"));
                for (int i = 0; i < mydata.Tables[0].Rows.Count; i++)
                {
                    cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem(mydata.Tables[0].Rows[i][1].ToString().Trim(), mydata.Tables[0].Rows[i][0].ToString().Trim()));
                }
                cbxBJCL.ShowValue = false;
            }
        }

        /// <summary>
        /// Casts the page's master page. A page that uses any other master type gets an
        /// InvalidCastException here.
        /// </summary>
        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)this.Page.Master;
            }
        }


    }
    #endregion
    #region  有报价信息
    /// <summary>
    /// Registers the field codes and titles for this named query. The three workflow fields pass
    /// false as a third argument, and the quote fields use the two-argument form.
    /// </summary>
    public class XSYBJSQ_M : TBaseNamedQuery
    {
        public XSYBJSQ_M()
        {
            //流程相关
            AddFieldDefs("SW", "事务", false);
            AddFieldDefs("WFAWAITER", "待处理人", false);
            AddFieldDefs("STATE", "流程状态", false);

            //报价方案相关
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
            AddFieldDefs("KH", "客户");
            AddFieldDefs("XM", "项目");
            AddFieldDefs("TXY", "销售员");
            AddFieldDefs("XSBM", "销售部门");
            AddFieldDefs("BJDID", "报价单号");
            AddFieldDefs("BJBZ", "报价备注");
        }
    }
    #endregion
    #region  报价方案新建/修改（明细）
    /// <summary>
    /// Maps to the same XLXSBJDMX table as QuoteComparisonEntity but under Umid 100860061. It
    /// declares no columns and relies entirely on EntityManager.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860061, UseWhr = false, IsWorkFlow = false)]
    public class XSYBJSQInfo_BJMXentity : EntityManager
    {

        public XSYBJSQInfo_BJMXentity() : base() { }

    }
    #endregion
}

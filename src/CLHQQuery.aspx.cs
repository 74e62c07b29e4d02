/*
 * Runs a material-quote market-data query page: every request passes the page id, name, master,
 * query table and query entity to the base query page, and the first load also fills the dropdowns
 * from the XLXSBJCL table. Ticking chkCXByJGCZB enables the cbxXLXHID, cbxDYDJID and cbxJGCZB
 * dropdowns. cbxJGCZB is reloaded from XLXSCLQD whenever the checkbox or either of the other two
 * dropdowns changes, filtered by whichever of them is set. Choosing a cbxJGCZB entry copies the
 * part after its "|" into txtJGCZBBBID. QueryLogicValid blocks a query until a reference date is
 * entered and, with the checkbox ticked, a cbxJGCZB entry is chosen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Exception;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Constant;
using BraraRia.N_PUBLIC2.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Web单表查询界面。
    /// </summary>
    public partial class CLHQQuery : SingleQueryBase
    {
        /// <summary>
        /// A single instance per page object, handed to the base class as CurQueryEntity on every
        /// load.
        /// </summary>
        private CableMaterialQuery qryEntity = new CableMaterialQuery();

        /// <summary>
        ///获取Master。
        /// </summary>
        public new MasterSingleQuery Master
        {
            // Hides the base Master with a typed view; the cast throws InvalidCastException if the
            // page runs under a master of another type.
            get { return (MasterSingleQuery)base.Master; }
        }

        /// <summary>
        /// 页面初始化。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments run on every request, postbacks included, and always before
            // InitPage is called further down.
            UMID = 100860003;
            this.UMName = "线缆销售报价材料行情";

            this.CurMaster = Master;
            this.CurQueryTable = QueryTable;
            this.CurQueryEntity = qryEntity;
            
            // The lists on this page are built on the first load only. On a postback they keep
            // their items and the values the user chose.
            if (!IsPostBack)
            {
            cbxBJHQ.ClearItems();
            // The leading item has an empty value, so the list starts with no choice made.
            cbxBJHQ.Items.Add(new ListItem("", ""));
            cbxBJHQ.Items.Add(new ListItem("材料行情", "1"));
            cbxBJHQ.Items.Add(new ListItem("物料行情", "2"));                   
            
            cbxPXFS.ClearItems();            
            cbxPXFS.Items.Add(new ListItem("材料编码", "ID"));
            cbxPXFS.Items.Add(new ListItem("材料名称", "MC"));
            cbxPXFS.Items.Add(new ListItem("按维护时间倒排", "AWHSJDP"));

            // The query only tests whether any XLXSBJCL row has XLXSBJCL_BJHQ = '2', the same
            // value as the second cbxBJHQ item; when one exists, two more sort options are added,
            // otherwise cbxPXFS keeps three.
            TDatabase Datase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Datase);
            sql.Clear();
            sql.Add("select  top 1 XLXSBJCL_BJHQ from XLXSBJCL where XLXSBJCL_BJHQ = '2' ");
            DataSet dataSet = Datase.OpenDataSet(sql);
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                cbxPXFS.Items.Add(new ListItem("行情价差率↓+材料编码", "HQJCLD+ID"));
                cbxPXFS.Items.Add(new ListItem("行情价差率↓+材料名称", "HQJCLD+MC"));
            }

            // The list holds a blank item, a fixed literal item, then each distinct stored value.
            // DBNull turns into "" through ToString and is skipped. Trimming happens after the SQL
            // distinct, so stored values that differ only by surrounding spaces add items with the
            // same text.
            cbxHQBDPL.ClearItems();
            cbxHQBDPL.Items.Add(new ListItem("", ""));
            cbxHQBDPL.Items.Add(new ListItem("未设置", "未设置"));
            sql.Clear();
            sql.Add(" select distinct XLXSBJCL_HQBDPL as HQBDPL from XLXSBJCL ");
            dataSet = Datase.OpenDataSet(sql);
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                string strHQBDPL;
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    strHQBDPL = row["HQBDPL"].ToString().Trim();
                    if (!string.IsNullOrEmpty(strHQBDPL))
                    {
                        cbxHQBDPL.Items.Add(new ListItem(strHQBDPL, strHQBDPL));
                    }
                }

            }
            
            }

            // InitPage runs on every request, after the Cur* fields above are set; InitControl
            // follows only on the first load.
            InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 重载基类方法，实现查询前的相关逻辑验证。
        /// </summary>
        /// <returns>若允许查询返回True，否则返回False。</returns>
        protected override bool QueryLogicValid()
        {
            // Only an exactly empty text counts as a missing date. The date check comes first, so
            // the cbxJGCZB message appears only once a date is present; when both checks pass, the
            // base class decides.
            if (datCKRQ.Text.Equals(""))
            {
                ShowMessage("参考日期不允许为空！");
                return false;
            }
            else if (chkCXByJGCZB.Checked && cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("按结构尺重表查询报价材料时，结构尺重表不允许为空！");
                return false;
            }
            else
            {
                return base.QueryLogicValid();
            }

        }
        /// <summary>
        /// 界面控件功能逻辑
        /// </summary>
        private void InitControl()
        {
            // The dependent controls start disabled; the handler call at the end re-enables them
            // if chkCXByJGCZB is already ticked.
            cbxXLXHID.Enabled = false;
            cbxDYDJID.Enabled = false;
            cbxJGCZB.Enabled = false;
            chkYLWLBXS.Enabled = false;

            // A plain string comparison with today's ToShortDateString under the current culture,
            // so the date text must match that exact format for chkHQWS to be enabled.
            if (datCKRQ.Text.Trim().Equals(System.DateTime.Now.ToShortDateString().Trim()))
                chkHQWS.Enabled = true;
            else
                chkHQWS.Enabled = false;
           
            // Called with null arguments; IsPostBack is false here, so the handler leaves
            // chkYLWLBXS checked or unchecked as it was and only sets enablement and lists.
            chkCXByJGCZB_CheckedChanged(null, null);
        }

        /// <summary>
        /// 按结构尺重表查价格复选框勾选事件
        /// </summary>
        protected void chkCXByJGCZB_CheckedChanged(object Sender, EventArgs e)
        {
            // On a postback chkYLWLBXS follows chkCXByJGCZB; during the first-load call from
            // InitControl it is left alone.
            if (IsPostBack)
            {
                if (chkCXByJGCZB.Checked)
                {
                    chkYLWLBXS.Checked = true;
                }
                else
                {
                    chkYLWLBXS.Checked = false;
                }
            }

            if (chkCXByJGCZB.Checked)
            {
                cbxXLXHID.Enabled = true;
                cbxDYDJID.Enabled = true;
                cbxJGCZB.Enabled = true;
                // cbxJGCZB.Tag alternates between dtSearch while the checkbox is ticked and Normal
                // when it is cleared.
                cbxJGCZB.Tag = gtComboBox.DTagStates.dtSearch;
                chkYLWLBXS.Enabled = true;

                TComboBox.SetComboBox("DBERP", cbxXLXHID, "select distinct XLXSCLQD_XLXHID as ID,XLXSCLQD_XLXHID as NAME from XLXSCLQD where 1 = 1 and XLXSCLQD_WPID ='ZZZZ' order by ID ", true);

                // Besides the XLXSCLQD_WPID restriction shared by these queries, voltage values
                // made of a single space are left out.
                TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLXSCLQD_DYDJID as ID,XLXSCLQD_DYDJID as NAME from XLXSCLQD where 1 = 1 and XLXSCLQD_WPID ='ZZZZ' and XLXSCLQD_DYDJID <> ' ' order by ID ", true);

                TDatabase Datase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(Datase);
                // The inner select gives distinct ID/version pairs that pass the filters. The left
                // join adds the catalog name, so a pair with no XLJGCZBML row still appears with
                // an empty name.
                sql.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
                sql.Add("from ");
                sql.Add("( ");
                sql.Add(" select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID  as JGCZBBBID");
                sql.Add(" from XLXSCLQD where 1=1 and XLXSCLQD_WPID ='ZZZZ' ");
                if (!cbxXLXHID.SelectedValue.Trim().Equals(""))
                {
                    sql.Add("  and XLXSCLQD_XLXHID = :pXLXHID");
                    sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                }
                if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
                {
                    sql.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                    sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
                }
                sql.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
                sql.Add("order by JGCZBID");
                DataSet DataSet = Datase.OpenDataSet(sql);

                cbxJGCZB.ClearItems();
                for (int count = 0; count < DataSet.Tables[0].Rows.Count; count++)
                {
                    string strJGCZBBBID = DataSet.Tables[0].Rows[count]["JGCZBBBID"].ToString().Trim();
                    // Text is "ID|name|version" and value is "ID|version"; for ID A01, name X,
                    // version 2 the text is "A01|X|2", the value "A01|2", and
                    // cbxJGCZB_SelectedIndexChanged later takes "2".
                    cbxJGCZB.Items.Add(new ListItem(DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + DataSet.Tables[0].Rows[count]["JGCZBMC"].ToString().Trim() + "|" + strJGCZBBBID, DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + strJGCZBBBID));
                }
                // With exactly one structure table it is selected at once and its version copied,
                // so the user need not pick it.
                if (cbxJGCZB.ItemsCount == 1)
                {
                    cbxJGCZB.SelectedIndex = 0;
                    cbxJGCZB_SelectedIndexChanged(null, null);
                }
            }

            else
            {
                // Clears the three selections and disables the controls; the cbxJGCZB items loaded
                // earlier stay in the list.
                cbxXLXHID.SelectedValue = "";
                cbxDYDJID.SelectedValue = "";
                cbxJGCZB.SelectedValue = "";
                cbxJGCZB.Tag = gtComboBox.DTagStates.Normal;
                cbxXLXHID.Enabled = false;
                cbxDYDJID.Enabled = false;
                cbxJGCZB.Enabled = false;
                chkYLWLBXS.Enabled = false;
            }
        }

        /// <summary>
        /// 结构尺重表查价格选项改变事件
        /// </summary>        
        protected void cbxJGCZB_SelectedIndexChanged(object Sender, EventArgs e)
        {
            if (!cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                // Index 1 of the value split on "|" is the version part; an empty selection leaves
                // txtJGCZBBBID unchanged.
                txtJGCZBBBID.Text = cbxJGCZB.SelectedValue.Trim().Split('|')[1];
            }
        }

       /// <summary>
       /// 线缆型号下拉框事件
       /// </summary>
       protected void cbxXLXHID_CheckedChanged(object Sender, EventArgs e)
        {
            // The current selection is saved before the list is cleared, so it can be restored if
            // the rebuilt list still holds the same "ID|version" value.
            string CBXJGCZBValue = cbxJGCZB.SelectedValue.Trim();
            int markFlag = 0;
            cbxJGCZB.ClearItems();
            TDatabase Datase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Datase);
            sql.Clear();
            sql.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
            sql.Add("from ");
            sql.Add("( ");
            sql.Add("select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID as JGCZBBBID ");
            sql.Add(" from XLXSCLQD ");
            sql.Add(" where 1 = 1 and XLXSCLQD_WPID ='ZZZZ'  ");
            if (!cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                sql.Add("  and XLXSCLQD_XLXHID = :pXLXHID");
                sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            }
            if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                sql.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            }
            sql.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            sql.Add("order by JGCZBID");
            DataSet DataSet = Datase.OpenDataSet(sql);
            // With no matching rows the list stays empty and txtJGCZBBBID keeps its old text.
            if (DataSet.Tables[0].Rows.Count > 0)
            {                
                for (int count = 0; count < DataSet.Tables[0].Rows.Count; count++)
                {
                    string strJGCZBBBID = DataSet.Tables[0].Rows[count]["JGCZBBBID"].ToString().Trim();
                    cbxJGCZB.Items.Add(new ListItem(DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + DataSet.Tables[0].Rows[count]["JGCZBMC"].ToString().Trim() + "|" + strJGCZBBBID, DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + strJGCZBBBID));
                    if (CBXJGCZBValue.Equals(DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + strJGCZBBBID))
                    {
                        markFlag = 1;
                    }
                }

                // Example: with "A01|2" selected, narrowing the model filter keeps "A01|2"
                // selected if it still matches. If it drops out and exactly one other pair remains
                // while a model or voltage filter is set, that pair is selected instead.
                if (1 == markFlag)
                {
                    cbxJGCZB.SelectedValue = CBXJGCZBValue;
                    cbxJGCZB_SelectedIndexChanged(null, null);
                }
                else
                {
                if ((!cbxXLXHID.SelectedValue.Trim().Equals("")) || (!cbxDYDJID.SelectedValue.Trim().Equals("")))
                {
                    if (cbxJGCZB.ItemsCount == 1)
                    {
                        cbxJGCZB.SelectedIndex = 0;
                        cbxJGCZB_SelectedIndexChanged(null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
       /// 电压等级下拉框事件
       /// </summary>
       protected void cbxDYDJID_CheckedChanged(object Sender, EventArgs e)
        {
            // Same rebuild-and-restore steps as cbxXLXHID_CheckedChanged, so a change to one of
            // these handlers needs the same change in the other.
            string CBXJGCZBValue = cbxJGCZB.SelectedValue.Trim();
            int markFlag = 0;
            cbxJGCZB.ClearItems();
            TDatabase Datase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Datase);
            sql.Clear();
            sql.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
            sql.Add("from ");
            sql.Add("( ");
            sql.Add("select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID as JGCZBBBID ");
            sql.Add(" from XLXSCLQD ");
            sql.Add(" where 1 = 1 and XLXSCLQD_WPID ='ZZZZ'  ");
            if (!cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                sql.Add("  and XLXSCLQD_XLXHID = :pXLXHID");
                sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            }
            if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                sql.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            }
            sql.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            sql.Add("order by JGCZBID");
            DataSet DataSet = Datase.OpenDataSet(sql);
            if (DataSet.Tables[0].Rows.Count > 0)
            {                
                for (int count = 0; count < DataSet.Tables[0].Rows.Count; count++)
                {
                    string strJGCZBBBID = DataSet.Tables[0].Rows[count]["JGCZBBBID"].ToString().Trim();
                    cbxJGCZB.Items.Add(new ListItem(DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + DataSet.Tables[0].Rows[count]["JGCZBMC"].ToString().Trim() + "|" + strJGCZBBBID, DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + strJGCZBBBID));
                    if (CBXJGCZBValue.Equals(DataSet.Tables[0].Rows[count]["JGCZBID"].ToString().Trim() + "|" + strJGCZBBBID))
                    {
                        markFlag = 1;
                    }
                }

                if(1 == markFlag)
                {
                    cbxJGCZB.SelectedValue = CBXJGCZBValue;
                    cbxJGCZB_SelectedIndexChanged(null, null);
                }
                else
                {
                if ((!cbxXLXHID.SelectedValue.Trim().Equals("")) || (!cbxDYDJID.SelectedValue.Trim().Equals("")))
                {
                    if (cbxJGCZB.ItemsCount == 1)
                    {
                        cbxJGCZB.SelectedIndex = 0;
                        cbxJGCZB_SelectedIndexChanged(null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
       /// 参考日期改变事件
       /// </summary>
       protected void OndatCKRQChanged(object Sender, EventArgs e)
        {
            // Any date change unticks chkHQWS; it stays enabled only when the new date text equals
            // today's short date string.
            chkHQWS.Checked = false;
            if (datCKRQ.Text.Trim().Equals(System.DateTime.Now.ToShortDateString().Trim()))
                chkHQWS.Enabled = true;
            else
                chkHQWS.Enabled = false;
        }
    }
}

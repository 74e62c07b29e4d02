/*
 * Drives a query page that collects filters for a summary statistics report and checks them before
 * the SingleQueryBase machinery runs the query. Page_Load wires the page's master, query entity
 * and table into the base class on every request, but fills the dropdowns through InitControls
 * only on the first load. When a query is run, QueryLogicValid requires a cbxBJFLID and a cbxHZFS
 * value and checks, through LogicValidBJFLID, that the chosen cbxBJFLID rows agree on their three
 * non-empty formula columns. It also rejects chkXSMX and chkDTCLZS both being ticked.
 * OncbxCPYT_Changed and the two checkbox handlers keep the cbxXH list and the checkbox pair in
 * step between postbacks.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

// 相关参数: UMID=100860063,UMName=查询

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售_报价单汇总统计表查询 的摘要说明。
    /// </summary>
    public class BJDTJQuery : SingleQueryBase
    {
        /// <summary>
        /// Handed to the base class as CurQueryEntity in Page_Load, so the query machinery reads
        /// its filter values through this instance.
        /// </summary>
        private QuoteStatisticsQuery queryentity = new QuoteStatisticsQuery();
        protected Table QueryTalbe;/// QueryTable（查询页表格控件）
        protected gtLabel GtLabel13;/// GtLabel13（Label）
        protected gtCheckedDropDownList cbxBJFLID;/// cbxBJFLID（带选中框的下拉框）
        protected gtLabel GtLabel2;/// GtLabel2（Label）
        protected gtComboBox cbxHZFS;/// cbxHZFS（下拉控件）
        protected gtLabel GtLabel5;/// GtLabel5（Label）
        protected gtDateTimeTextBox datBJRQS;/// datBJRQS（日历选择框）
        protected gtLabel GtLabel6;/// GtLabel6（Label）
        protected gtDateTimeTextBox datBJRQZ;/// datBJRQZ（日历选择框）
        protected gtLabel GtLabel3;/// GtLabel3（Label）
        protected TableCell TableCell12;/// TableCell12（TableCell）
        protected gtCheckedDropDownList cbxWFState;/// cbxWFState（带选中框的下拉框）
        protected gtLabel GtLabel7;/// GtLabel7（Label）
        protected gtTextBox txtKH;/// txtKH（文字文本框）
        protected gtLabel GtLabel8;/// GtLabel8（Label）
        protected gtTextBox txtXM;/// txtXM（文字文本框）
        protected gtLabel GtLabel12;/// GtLabel12（Label）
        protected gtComboBox cbxXSBM;/// cbxXSBM（下拉控件）
        protected gtLabel GtLabel11;/// GtLabel11（Label）
        protected gtComboBox cbxTXY;/// cbxTXY（下拉控件）
        protected gtLabel GtLabel10;/// GtLabel10（Label）
        protected gtTextBox txtXSDW;/// txtXSDW（文字文本框）
        protected gtLabel GtLabel1;/// GtLabel1（Label）
        protected gtComboBox cbxCPYT;/// cbxCPYT（下拉控件）
        protected gtLabel GtLabel4;/// GtLabel4（Label）
        protected gtCheckedDropDownList cbxXH;/// cbxXH（带选中框的下拉框）
        protected gtCheckBox chkXSMX;/// chkXSMX（复选框）
        protected gtCheckBox chkDTCLZS;/// chkDTCLZS（复选框）
        protected gtCheckBox chkDCBJCXSY;/// chkDCBJCXSY（复选框）

        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments run on every request, postbacks included, and come before InitPage
            // so the base class sees this page's module id, name, master, query entity and table
            // when it initialises.
            UMID = 100860063;
            UMName = "查询";
            CurMaster = Master;
            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;
            InitPage();

            // Lists are built only on the first load, so on postback the controls keep their items
            // and the user's selections; rebuilding them here would reset those choices.
            if (!IsPostBack)
            {
                InitControls();
            }
        }

        /// <summary>
        /// 页面查询逻辑控制
        /// </summary>
        protected override bool QueryLogicValid()
        {
            // An empty cbxBJFLID selection is rejected first, so LogicValidBJFLID is only ever
            // called with a non-empty value.
            if (cbxBJFLID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择报价分类！");
                return false;
            }
            else
            {
                // LogicValidBJFLID returns "BJ", "LJ" or "XJ" for the first formula column whose
                // non-empty values conflict, or an empty string when they agree, and each code
                // maps to its own message below.
                string sRet = LogicValidBJFLID(cbxBJFLID.SelectedValue);
                if (sRet.Equals("BJ"))
                {
                    ShowMessage("所选报价分类的非空价差率公式不一致！");
                    return false;
                }
                else if (sRet.Equals("LJ"))
                {
                    ShowMessage("所选报价分类的非空料价价差率公式不一致！");
                    return false;
                }
                else if (sRet.Equals("XJ"))
                {
                    ShowMessage("所选报价分类的非空最低限价价差率公式不一致！");
                    return false;
                }
                else if (cbxHZFS.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("请选择汇总方式！");
                    return false;
                }
                else if (chkXSMX.Checked && chkDTCLZS.Checked)
                {
                    ShowMessage("显示明细和产品分导体材料展示不能同时展示！");
                    return false;
                }
            }

            // The base class applies its own validation only after every page-specific check has
            // passed.
            return base.QueryLogicValid();
        }

        #region private method
        /// <summary>
        /// Fills every filter control from the DBERP database, and is called only from Page_Load on
        /// the first request.
        /// </summary>
        private void InitControls()
        {
            // 填充工作流状态
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxWFState);

            TDatabase erpdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder erpsql = new SqlBuilder(erpdb);

            // 汇总方式
            cbxHZFS.ClearItems();
            cbxHZFS.Items.Add(new ListItem("型号", "XH"));
            cbxHZFS.Items.Add(new ListItem("客户", "KH"));
            // The KHFL option is offered only when the configuration for 100860000 has
            // CustomerSource "KHXX" or "KH"; for any other source the list goes straight from KH
            // to TXY.
            BidFormConfig XlBJDpz = XLBJDUtils.GetQuotationConfig(100860000);
            if (XlBJDpz.CustomerSource == "KHXX" || XlBJDpz.CustomerSource == "KH")
            {
                cbxHZFS.Items.Add(new ListItem("客户分类", "KHFL"));
            }
            cbxHZFS.Items.Add(new ListItem("销售员", "TXY"));
            cbxHZFS.Items.Add(new ListItem("部门", "BM"));
            cbxHZFS.Items.Add(new ListItem("项目所在地(省/直辖市/自治区)", "XMSZD_PRO"));
            cbxHZFS.Items.Add(new ListItem("项目所在地(市/区/盟/州)", "XMSZD_CIY"));
            cbxHZFS.Items.Add(new ListItem("产品目录", "CPMLID"));
            // The CPXLID option and its two combined forms are added only when the CPXLDZB table
            // has at least one row, and an empty table leaves them out.
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from CPXLDZB where 1=1 "))
            {
                cbxHZFS.Items.Add(new ListItem("产品系列", "CPXLID"));
                cbxHZFS.Items.Add(new ListItem("项目所在地(省/直辖市/自治区)+产品系列", "XMSZD_PROCPXLID"));
                cbxHZFS.Items.Add(new ListItem("项目所在地(市/区/盟/州)+产品系列", "XMSZD_CIYCPXLID"));
            }
            cbxHZFS.Items.Add(new ListItem("产品目录+电压等级分类", "CPMLIDDYDJFL"));
            cbxHZFS.Items.Add(new ListItem("产品用途", "CPYT"));
            cbxHZFS.Items.Add(new ListItem("产品用途+电压等级分类", "CPYTDYDJFL"));
            cbxHZFS.ShowValue = false;

            // 报价分类
            erpsql.Clear();
            // The 1 = 1 predicate lets every later filter be appended as " and ..." without
            // tracking whether a where clause already exists. Rows whose XLXSBJFL_TYBZ is 'Y' get
            // a suffix on their name, and a null flag is treated as a blank, so those names stay
            // unchanged.
            erpsql.Add("select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL where 1 = 1  ");
            // When option BJU012 is non-empty, the list is narrowed to the ids it names; an empty
            // option leaves every row in.
            if (!GetOption("BJU012").Equals(""))
            {
                erpsql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012")));
            }
            erpsql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
            DataSet dst = erpdb.OpenDataSet(erpsql);
            cbxBJFLID.ClearItems();
            if (dst.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
                {
                    // Column 0 is the id used as the item value and column 1 is the display name,
                    // following the order of the select.
                    string sID = dst.Tables[0].Rows[i][0].ToString().Trim();
                    string sValue = dst.Tables[0].Rows[i][1].ToString().Trim();
                    cbxBJFLID.Items.Add(new ListItem(sValue, sID));
                }
            }
            // When there is exactly one cbxBJFLID item it is preselected, so the user can query
            // without picking it. With zero or several items nothing is selected.
            if (cbxBJFLID.Items.Count == 1)
            {
                cbxBJFLID.SelectedIndex = 0;
            }

            // 销售部门
            string sSqllXSBM = " SELECT BM_BMID,BM_MC FROM BM where 1=1 ";
            // Option HJU006 limits the department list. It is trimmed before use, so an option
            // holding only spaces counts as empty.
            if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
            {
                sSqllXSBM = sSqllXSBM + " and " + CMISproDataBase.GetWhereEqual("BM_BMID", GetOption("HJU006").Trim()); ;
            }
            sSqllXSBM += " order by BM_BMID";
            TComboBox.SetComboBox("DBERP", cbxXSBM, sSqllXSBM, true);

            // 投标员
            erpsql.Clear();
            dst.Clear();
            // Only rows with XSY_TYBZ = 'N' are listed.
            erpsql.Add("select XSY_TXY,XSY_ZJM from XSY where 1=1 and XSY_TYBZ = 'N' ");
            if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
            {
                // The opening parenthesis here is closed in the next Add, giving "and (BMID match
                // or BMID blank)", so people with no department stay visible whatever HJU006
                // holds.
                erpsql.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", GetOption("HJU006").Trim()));
                erpsql.Add(" or isnull(XSY_BMID, ' ') = ' ') ");
            }
            erpsql.Add(" order by XSY_ZJM ");
            dst = erpdb.OpenDataSet(erpsql);
            cbxTXY.ClearItems();
            // The blank first item, which lets this filter be left empty, is added only when at
            // least one row was found; with no rows the list stays completely empty.
            if (dst.Tables[0].Rows.Count > 0)
            {
                cbxTXY.Items.Add(new ListItem("", ""));
                for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
                {
                    string sID2 = dst.Tables[0].Rows[i][0].ToString().Trim();
                    string sValue2 = dst.Tables[0].Rows[i][1].ToString().Trim();
                    // When XSY_ZJM is blank, the text is derived from the id through ConvertZJM.
                    // Each item shows "text|id" and keeps the id as its value; for example, ZJM
                    // "ABC" with id "1001" gives text "ABC|1001" and value "1001".
                    if (sValue2.Equals("")) sValue2 = CMISproConvert.ConvertZJM(sID2).Trim();
                    cbxTXY.Items.Add(new ListItem(sValue2 + "|" + sID2, sID2));
                }
            }

            // 产品用途
            TComboBox.SetComboBox("DBERP", cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", true);

            // 型号
            erpsql.Clear();
            dst.Clear();
            // isnull maps a null flag to 'N', so models with no flag are kept and only those
            // flagged 'Y' are dropped.
            erpsql.Add("select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' ");
            // cbxCPYT has just been filled above, so this filters by whatever value SetComboBox
            // left selected. OncbxCPYT_Changed rebuilds the same list when the user picks another
            // value.
            if (!cbxCPYT.SelectedValue.Trim().Equals(""))
            {
                // Single quotes are doubled so that the value stays inside the SQL string literal.
                erpsql.Add(" and XLXHB_CPYT = '" + cbxCPYT.SelectedValue.Replace("'", "''") + "' ");
            }
            erpsql.Add(" order by ID ");
            dst = erpdb.OpenDataSet(erpsql);
            cbxXH.ClearItems();
            for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
            {
                string id = dst.Tables[0].Rows[i]["ID"].ToString().Trim();
                string name = dst.Tables[0].Rows[i]["Name"].ToString().Trim();
                cbxXH.Items.Add(new ListItem(name, id));
            }
            cbxXH.ShowValue = false;
        }

        // 判断报价分类是否正常
        private string LogicValidBJFLID(string sBJFLID)
        {
            TDatabase erpdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder erpsql = new SqlBuilder(erpdb);
            erpsql.Clear();
            erpsql.Add("select XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_ZDXJJCLLX from XLXSBJFL " +
                " where 1=1 and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", sBJFLID));
            DataSet dst = erpdb.OpenDataSet(erpsql);
            if (dst.Tables[0].Rows.Count > 0)
            {
                string sBJJCLLX = "";
                string sLJJCLLX = "";
                string sZDXJJCLLX = "";
                foreach (DataRow dr in dst.Tables[0].Rows)
                {
                    string sTBBJJCLLX = dr["XLXSBJFL_BJJCLLX"].ToString().Trim();
                    string sTBLJJCLLX = dr["XLXSBJFL_LJJCLLX"].ToString().Trim();
                    string sTBZDXJJCLLX = dr["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                    if (!sBJJCLLX.Equals("") && !sTBBJJCLLX.Equals("") && !sBJJCLLX.Equals(sTBBJJCLLX))
                        return "BJ";

                    if (!sLJJCLLX.Equals("") && !sTBLJJCLLX.Equals("") && !sLJJCLLX.Equals(sTBLJJCLLX))
                        return "LJ";

                    if (!sZDXJJCLLX.Equals("") && !sTBZDXJJCLLX.Equals("") && !sZDXJJCLLX.Equals(sTBZDXJJCLLX))
                        return "XJ";

                    // The running values are updated only after the three checks, so a row is
                    // compared with earlier rows and never with itself.
                    if (!sTBBJJCLLX.Equals("")) sBJJCLLX = sTBBJJCLLX;
                    if (!sTBLJJCLLX.Equals("")) sLJJCLLX = sTBLJJCLLX;
                    if (!sTBZDXJJCLLX.Equals("")) sZDXJJCLLX = sTBZDXJJCLLX;
                }
            }

            return "";
        }
        #endregion

        /// <summary>
        /// 产品用途
        /// </summary>
        protected void OncbxCPYT_Changed(object sender, EventArgs e)
        {
            // The old items are cleared first, so the list reflects only the new cbxCPYT value; an
            // empty value lists every model not flagged 'Y'.
            cbxXH.ClearItems();
            TDatabase erpdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder erpsql = new SqlBuilder(erpdb);
            erpsql.Add("select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' ");
            if (!cbxCPYT.SelectedValue.Trim().Equals(""))
            {
                erpsql.Add(" and XLXHB_CPYT = '" + cbxCPYT.SelectedValue.Replace("'", "''") + "' ");
            }
            // Unlike InitControls, no order by is added here, so items come in whatever order the
            // database returns.
            DataSet dst = erpdb.OpenDataSet(erpsql);
            for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
            {
                string id = dst.Tables[0].Rows[i]["ID"].ToString().Trim();
                string name = dst.Tables[0].Rows[i]["Name"].ToString().Trim();
                cbxXH.Items.Add(new ListItem(name, id));
            }
            cbxXH.ShowValue = false;
        }

        //显示明细和产品分导体材料展示互斥
        protected void chkXSMX_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking chkXSMX while chkDTCLZS is ticked unticks chkDTCLZS, so the box just ticked
            // wins.
            if (chkXSMX.Checked && chkDTCLZS.Checked)
                chkDTCLZS.Checked = false;
        }

        protected void chkDTCLZS_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors the handler above: ticking chkDTCLZS while chkXSMX is ticked unticks
            // chkXSMX.
            if (chkXSMX.Checked && chkDTCLZS.Checked)
                chkXSMX.Checked = false;
        }


        /// <summary>
        /// 访问母版页，以便自动关联其属性、方法、控件等
        /// </summary>
        public new MasterSingleQuery Master
        {
            // Hides the base Master with a typed cast, which Page_Load stores in CurMaster. If the
            // page's master is not a MasterSingleQuery, the cast throws InvalidCastException.
            get { return (MasterSingleQuery)base.Master; }
        }
    }
}

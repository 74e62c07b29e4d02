/*
 * Query page that sets up a single-query base class and keeps one checked dropdown in sync with
 * the filter fields. Every request hands the master page, the query table and a query entity to
 * the base before InitPage runs. The static dropdowns are bound only on the first request.
 * setCbxJGCZB rebuilds the checked dropdown from a parameterized query whose conditions come from
 * the filter controls. It runs when the base asks for dropdown refresh and from the change
 * handlers on several filters. QueryLogicValid adds a rule for comma-separated spec input before
 * deferring to the base check.
 */
#region **************************** 命名空间 ***************************
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using System.Linq;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_WORKFLOW.Creator;
using BraraRia.N_WORKFLOW.Execute;
using BraraRia.N_WORKFLOW.Daemon;
using BraraRia.N_WORKFLOW.Execute.Interface;
using BraraRia.N_WORKFLOW.Execute.Common;
using BraraRia.N_WORKFLOW.Xml;
using BraraRia.N_MODEL.Manager;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

#endregion************************** 命名空间 ***************************

namespace BraraRia.CableSalesQuote
{
    public class XLJGB_PLDRQuery : SingleQueryBase
    {
        #region **************************** Form 公共变量 ***************************
        protected Table QueryTalbe;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected TableCell TableCell3;
        protected gtCheckBox chkXLXHIDJQPP;
        protected gtLabel lblXLGGID;
        protected gtTextBox txtXLGGID;
        protected TableCell TableCell2;
        protected gtCheckBox chkXLGGIDJQPP;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxCPMLID;
        protected gtLabel lblST;
        protected gtComboBox cbxST;
        protected gtLabel lblBZMC;
        protected gtTextBox txtBZMC;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel5;
        protected gtComboBox cbxGYFLSSGC;
        protected gtLabel GtLabel2;
        protected gtCheckedDropDownList cbxJGCZB;
        protected TableCell TableCell1;
        protected gtCheckBox chkFJDDZB;
        protected TableCell TableCell4;
        protected gtCheckBox chkJCXFDZBZ;

        /// <summary>
        /// Handed to the base through CurQueryEntity on every load, so the base reads filter state
        /// through this instance.
        /// </summary>
        private StructureWeightQuery queryentity = new StructureWeightQuery();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master;}
        }
        #endregion

        #region **************************** Form 活动 ***************************
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fixed page identifier parsed from a constant string; it is assigned on every
            // request, postbacks included.
            UMID = Convert.ToInt32("100860001");
            UMName = "线缆销售报价价格表";
            
            // These three assignments must precede InitPage on each request, because the base
            // works on whatever they reference.
            CurMaster = Master;
            CurQueryTable = QueryTalbe;        
            CurQueryEntity = queryentity;

            // Static lists are bound once, so a postback keeps whatever the controls retained
            // instead of resetting the user's choices.
            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();
        }

        //初始化
        private void InitControl()
        {
            //绑定线缆标准
            TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);

            //绑定电压等级
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);

            //绑定产品目录
            TComboBox.SetComboBox("DBERP", cbxCPMLID, @"SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where 1=1 order by XLXSCPML_CPMLID ", true);

            //绑定工艺分类所属工厂
            TComboBox.SetComboBox("DBERP", cbxGYFLSSGC, @"SELECT GC_GCID,GC_GCMC FROM GC where 1=1 and ISNULL(GC_TYBZ,'N') <> 'Y' order by GC_GCID ", true);
        }

        /// <summary>
        /// 重载查询条件校验
        /// </summary>
        protected override bool QueryLogicValid()
        {
            string strXLGGID = txtXLGGID.Text.Trim();
            // RemoveEmptyEntries ignores stray commas. "A,B" yields 2 entries and triggers the
            // rule, while "A," yields 1 and passes.
            string[] strArrXLGGID = strXLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strArrXLGGID.Length >= 2)
            {
                // With two or more specs, setCbxJGCZB filters with an IN list, which only matches
                // whole values. The exact-match box must be checked so the check box agrees with
                // that behaviour.
                if (!chkXLGGIDJQPP.Checked)
                {
                    ShowMessage("多规格查询时，规格精确匹配必须勾选！");
                    return false;
                }
            }
            return base.QueryLogicValid();
        }

        //重新设置动态下拉框
        protected override void SetComboxItems()
        {
            // The base calls this hook to refresh dynamic lists. Here that means only rebuilding
            // the checked dropdown.
            setCbxJGCZB();
        }
        /// <summary>
        /// Saves the current value, clears the items, and re-adds one item per distinct result row
        /// with text "id|name|version" and value "id|version". The saved value is restored only if
        /// one of the new items has it.
        /// </summary>
        private void setCbxJGCZB()
        {
            //清空之前的选择
            string strSaveValue = cbxJGCZB.SelectedValue.Trim();
            // Set to 1 when the saved value is among the new items, so the selection is not set to
            // a value that no longer exists.
            int iVlaueContanis = 0;
            cbxJGCZB.ClearItems();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(@"select distinct XLJGCZBML_JGCZBID as JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,XLJGCZBML_JGCZBBBID as JGCZBBBID ");
            sql.Add(@"from XLJGCZBML ");
            sql.Add(@"left join XLGYFL on XLJGCZBML_GYFLBM = XLGYFL_GYFLBM ");
            sql.Add("where exists ");
            sql.Add("( ");
            sql.Add("select 1 ");
            sql.Add(" from XLXSCLQD ");
            sql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
            sql.Add(" left join XLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID and len(XLBZ_XLBZID) < 10 ");
            // The EXISTS subquery ties each candidate to rows that share both its id and its
            // version. The text-box and standard filters below are appended inside this subquery
            // until the closing bracket.
            sql.Add(" where 1 = 1 and XLXSCLQD_WPID ='ZZZZ' and XLXSCLQD_JGCZBID=XLJGCZBML_JGCZBID  and XLXSCLQD_JGCZBBBID=XLJGCZBML_JGCZBBBID  ");
            if (!txtXLXHID.Text.Trim().Equals(""))
            {
                // An empty model box adds no condition. Otherwise the box chooses between an
                // equality match and a substring match with % on both sides.
                if (chkXLXHIDJQPP.Checked)
                {
                    sql.Add("  and XLXSCLQD_XLXHID = :pXLXHID");
                    sql.ParamByName("pXLXHID").Value = txtXLXHID.Text.Trim();
                }
                else
                {
                    sql.Add("  and XLXSCLQD_XLXHID like :pXLXHID");
                    sql.ParamByName("pXLXHID").Value = "%" + txtXLXHID.Text.Trim() + "%";
                }
            }
            if (!txtXLGGID.Text.Trim().Equals(""))
            {
                string strXLGGID = txtXLGGID.Text.Trim();
                string[] strArrXLGGID = strXLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // For input "A*B, C" this builds ":pXLGGID0,:pXLGGID1" and binds "A×B" and "C".
                // Each item is trimmed, and '*' is replaced with '×' so typed asterisks compare
                // with the stored character.
                if (strArrXLGGID.Length >= 2)
                {
                    string strXLGGIDParams = "";
                    for (int i = 0; i < strArrXLGGID.Length; i++)
                    {
                        if (i > 0)
                        {
                            strXLGGIDParams += ",";
                        }
                        strXLGGIDParams += ":pXLGGID" + i;
                    }
                    sql.Add("  and XLXSBJXLGGTHB_XLGGIDCH in (" + strXLGGIDParams + ") ");
                    for (int i = 0; i < strArrXLGGID.Length; i++)
                    {
                        sql.ParamByName("pXLGGID" + i).Value = strArrXLGGID[i].Trim().Replace('*', '×');
                    }
                }
                else 
                {
                    // A single spec follows the exact-match box, using equality or a LIKE with %
                    // on both sides. The same '*' to '×' replacement applies.
                    if (chkXLGGIDJQPP.Checked)
                    {
                        sql.Add("  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        sql.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim().Replace('*', '×');
                    }
                    else
                    {
                        sql.Add("  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                        sql.ParamByName("pXLGGID").Value = "%" + txtXLGGID.Text.Trim().Replace('*', '×') + "%";
                    }
                }

            }
            if (!cbxST.SelectedValue.Trim().Equals(""))
            {

                sql.Add("  and XLXSCLQD_XLBZID = :pXLBZID");
                sql.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();

            }
            if (!txtBZMC.Text.Trim().Equals(""))
            {
                // Matches against the left-joined XLBZ row, which joins only ids shorter than 10
                // characters. Rows without a joined row fail this LIKE.
                sql.Add("  and XLBZ_XLBZLXMC like :pBZMC ");
                sql.ParamByName("pBZMC").Value = "%" + txtBZMC.Text.Trim() + "%";
            }
            if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                sql.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            }
            // Closes the subquery, so the conditions that follow apply to the outer XLJGCZBML row.
            sql.Add(")  ");
            if (!cbxCPMLID.SelectedValue.Trim().Equals(""))
            {
                sql.Add("  and XLJGCZBML_CPMLID = :pCPMLID");
                sql.ParamByName("pCPMLID").Value = cbxCPMLID.SelectedValue.Trim();
            }
            if (!cbxGYFLSSGC.SelectedValue.Trim().Equals(""))
            {

                // Both the stored list and the pattern are wrapped in commas, so only whole items
                // match. For example, ",01,02," matches "%,02,%", while selecting "2" does not
                // match it.
                sql.Add("  and (',' + isnull(XLGYFL_GCLIST,'') + ',') like :pGYFLSSGC");
                sql.ParamByName("pGYFLSSGC").Value ="%," + cbxGYFLSSGC.SelectedValue.Trim() + ",%";
            }
            sql.Add("order by XLJGCZBML_JGCZBID");
            DataSet ds = db.OpenDataSet(sql);
            // With no rows the dropdown stays cleared, and the earlier selection is dropped.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string strJGCZBBBID = ds.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                    cbxJGCZB.Items.Add(new ListItem(ds.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim() + "|" + strJGCZBBBID, ds.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + strJGCZBBBID));
                    if (strSaveValue.Equals(ds.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + strJGCZBBBID))
                    {
                        iVlaueContanis = 1;
                    }
                }
                // If the saved value is missing from the new items, the dropdown is left without a
                // restored selection.
                if (1 == iVlaueContanis)
                {
                    cbxJGCZB.SelectedValue = strSaveValue;
                }
            }
        }
        #endregion
        /// <summary>
        /// Each change handler rebuilds the dropdown so its choices follow the edited filter. The
        /// IsPostBack guard skips the rebuild on a first request.
        /// </summary>
        protected void txtXLXHID_OnTextChanged(Object Sender, EventArgs e)
        {
            if (!IsPostBack) return;
            setCbxJGCZB();
        }
        protected void txtXLGGID_OnTextChanged(Object Sender, EventArgs e)
        {
            if (!IsPostBack) return;
            setCbxJGCZB();
        }

        protected void chkXLXHIDJQPP_OnCheckedChanged(Object Sender, EventArgs e)
        {
            if (!IsPostBack) return;
            setCbxJGCZB();
        }
        /// <summary>
        /// Despite its name, this handler is wired to the factory dropdown and refreshes the list
        /// when that selection changes.
        /// </summary>
        protected void cbxGYFLSSGC_OnCheckedChanged(Object Sender, EventArgs e)
        {
            if (!IsPostBack) return;
            setCbxJGCZB();
        }

        //规格精确匹配选项框进行关联
        protected void chkXLGGIDJQPP_OnCheckedChanged(Object Sender, EventArgs e)
        {
            string strXLGGID = txtXLGGID.Text.Trim();
            string[] strArrXLGGID = strXLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // With two or more specs the query uses the IN list whatever the box says, so a toggle
            // cannot change the results and no rebuild is done.
            if (strArrXLGGID.Length >= 2)
            {
                return;
            }
            // Reuses the text-change handler with null arguments. That handler ignores both
            // arguments and keeps its own postback guard.
            txtXLGGID_OnTextChanged(null, null);
        }

    }
}

/*
 * Holds a table mapping for XLCPYT and two pages of the cable sales quote. XLBJD_PLTJQuery is a
 * query form. On first load it shows or hides optional filter rows according to the quote
 * classification passed in BJFLID. It also fills two multi-select lists from the detail lines of
 * the quote in txtBJDID. CableTypeEditPage is a small dialog bound through MXOperCPYT: it shows
 * one CPYT code passed as a page parameter, saves that code's display sequence back to XLCPYT,
 * then asks the opening page to refresh and closes itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.HRNote;
using BraraRia.N_MISPRO.Code;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_MISPRO.Interface;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Filter;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.WorkFlow;
using BraraRia.N_PUBLIC.Page.WorkFlow;
using BraraRia.N_PUBLIC.Page.Attach;
using BraraRia.N_CONTROL.Page.Builder;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Maps the class to table XLCPYT in DBERP under module 100860000, with workflow, WHERE
    /// handling and attachments switched off; it adds no members, so CableTypeEditPage uses it only
    /// as the CurEntity the base card expects.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLCPYT", Umid = 100860000, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = "", EntitySelSql = "", UpdateSql = "", InsertSql = " ")]
    public class MXOperCPYT : EntityManager
    {
        #region Constructors
        #endregion
    }

    #region Page  查询处理
    public class XLBJD_PLTJQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel5;
        protected gtTextBox txtXLJGID;
        protected gtLabel GtLabel10;
        protected gtTextBox txtXLGG;
        protected TableRow trJMBGS;
        protected gtLabel GtLabel11;
        protected gtTextBox txtJMBGS;
        protected gtLabel GtLabel6;
        protected gtNumTextBox txtZJMS;
        protected gtLabel GtLabel7;
        protected gtNumTextBox txtZJMZ;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtBJSLS;
        protected gtLabel lblBJSLS;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtBJSLZ;
        protected gtLabel lblBJSLZ;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtBJJES;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtBJJEZ;
        protected TableRow trLSBJS;
        protected gtLabel GtLabel12;
        protected gtNumTextBox txtLSBJS;
        protected TableRow trLSBJZ;
        protected gtLabel GtLabel13;
        protected gtNumTextBox txtLSBJZ;
        protected gtLabel GtLabel4;
        protected gtCheckedDropDownList drpCPYT;
        protected TableRow trBH;
        protected gtLabel lblBH;
        protected gtCheckedDropDownList cbxBH;
        protected TableRow trXJBJ;
        protected gtCheckBox chkJTZCEWF;
        protected gtLabel GtLabel9;
        protected gtTextBox txtBJDID;
        protected gtCheckBox chkXTBJCP;

        /// <summary>
        /// Filter entity handed to the base class as CurQueryEntity through a cast to
        /// TBaseNamedQuery.
        /// </summary>
        BatchQueryEntity queryentity = new BatchQueryEntity();

        protected void Page_Load(object sender, EventArgs e)
        {

            // InitPage runs after these assignments, so it sees this module id, master, query
            // table and query entity.
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = (TBaseNamedQuery)queryentity;

            InitPage();

            // Row visibility and list contents are set up only on the first request and are not
            // rebuilt on postbacks.
            if (!IsPostBack)
            {
                InitControls();
            }
        }
        private void InitControls()
        {
            // Every optional filter row starts hidden and is revealed only when a non-empty BJFLID
            // is passed and the matching classification flag is set; with no BJFLID all five rows
            // stay hidden.
            trBH.Visible = false;
            trXJBJ.Visible = false;
            trLSBJS.Visible = false;
            trLSBJZ.Visible = false;
            trJMBGS.Visible = false;
            if (!PageParam.GetRTrimString("BJFLID").Equals(""))
            {
                if (XLBJDUtils.GetBJFLXX(PageParam.GetRTrimString("BJFLID")).XSBHChecked()) trBH.Visible = true;
                if (XLBJDUtils.GetBJFLXX(PageParam.GetRTrimString("BJFLID")).XSCPBJXJChecked()) trXJBJ.Visible = true;
                // The JMBGS row shows when XLXSBJFL_JMBGSYZID is non-empty; the LSBJ pair shows
                // only when XLXSBJFL_XSLSBJ equals "Y" exactly, since Equals is case-sensitive.
                if (!XLBJDUtils.GetBJFLXX(PageParam.GetRTrimString("BJFLID")).XLXSBJFL_JMBGSYZID.Equals("")) trJMBGS.Visible = true;
                if (XLBJDUtils.GetBJFLXX(PageParam.GetRTrimString("BJFLID")).XLXSBJFL_XSLSBJ.Equals("Y")) { trLSBJS.Visible = true; trLSBJZ.Visible = true; }
            }
            // Both quantity range labels show the unit name read from option BJU003.
            string strBJUnitName = GetOption("BJU003");
            lblBJSLS.Text = strBJUnitName;
            lblBJSLZ.Text = strBJUnitName;

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Distinct covers all four selected columns, so one CPYT code gives one dropdown entry
            // per distinct XLDYDJB_DYDJFL value; nulls become a single space, which the Trim below
            // turns into empty text.
            SQL.Add(" select distinct ");
            SQL.Add(" isnull(XLXHB_CPYT,' ') as XLXHB_CPYT,isnull(XLCPYT_CPYTMC,' ') as XLCPYT_CPYTMC, ");
            SQL.Add(" isnull(XLDYDJB_DYDJFL,' ') as XLDYDJB_DYDJFL,isnull(XLCPYT_XSSX,-1) as PX ");
            SQL.Add(" from XLXHDYDJ ");
            SQL.Add(" left join XLXHB on XLXHB_XLXHID=XLXHDYDJ_XLXHID ");
            SQL.Add(" left join XLCPYT on XLCPYT_CPYT=XLXHB_CPYT ");
            SQL.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXHDYDJ_DYDJID ");
            SQL.Add(" where 1=1 ");
            // Keeps only XLXHDYDJ rows whose XLXHID and DYDJID pair occurs in a detail line of the
            // quote whose id is in txtBJDID.
            SQL.Add(" and exists( select 1 from XLXSBJDMX where XLXSBJDMX_BJDID =:pBJDID and XLXSBJDMX_XLXHID = XLXHB_XLXHID and XLXSBJDMX_DYDJID = XLXHDYDJ_DYDJID)");
            // Codes without an XLCPYT_XSSX sort as -1, ahead of any non-negative sequence, then by
            // code and DYDJFL.
            SQL.Add(" order by isnull(XLCPYT_XSSX,-1),isnull(XLXHB_CPYT,' '),isnull(XLDYDJB_DYDJFL,' ') ");
            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            drpCPYT.ClearItems();
            for(int i=0;i< dsTemp.Tables[0].Rows.Count; i++)
            {
                // Item text is the CPYT name and item value the CPYT code.
                drpCPYT.Items.Add(new ListItem(dsTemp.Tables[0].Rows[i]["XLCPYT_CPYTMC"].ToString().Trim(), dsTemp.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim()));
            }

            SQL.Clear();
            // The isnull(...,' ')<>' ' test drops null and single-space FBH values, so each filled
            // FBH appears once, in ascending order.
            SQL.Add("select distinct XLXSBJDMX_FBH from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and isnull(XLXSBJDMX_FBH,' ')<>' '  order by XLXSBJDMX_FBH ");
            SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            dsTemp = dberp.OpenDataSet(SQL);
            cbxBH.ClearItems();
            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
            {
                cbxBH.Items.Add(new ListItem(dsTemp.Tables[0].Rows[i]["XLXSBJDMX_FBH"].ToString().Trim(), dsTemp.Tables[0].Rows[i]["XLXSBJDMX_FBH"].ToString().Trim()));
            }
        }
        #region Override
        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page runs
        /// under another master type.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }
        #endregion
    }
    #endregion

    #region Page   操作产品用途
    public class CableTypeEditPage : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtLabel lblCPYT;
        protected gtTextBox txtCPYT;
        protected gtTextBox txtCPYTMC;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtXSSX;

        /// <summary>
        /// Bound only as CurEntity; this page reads and writes XLCPYT itself with SqlBuilder.
        /// </summary>
        MXOperCPYT entity = new MXOperCPYT();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = entity;

            // Fixes the dialog size and turns off every master toolbar button, leaving btnQD as
            // the only way to save.
            this.PageHeight = 180;
            this.PageWidth = 420;
            //按钮状态
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            InitPage();
            if (!IsPostBack)
            {
                //实体数据加载
                InitControls();
            }
        }

        /// <summary>
        /// The code box always shows the CPYT parameter, while name and sequence are filled only
        /// when an XLCPYT row exists for it and otherwise stay blank.
        /// </summary>
        private void InitControls()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLCPYT_CPYTMC,XLCPYT_XSSX from XLCPYT where XLCPYT_CPYT=:pCPYT");
            SQL.ParamByName("pCPYT").Value = PageParam.GetRTrimString("CPYT");
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            txtCPYT.Text = PageParam.GetRTrimString("CPYT");
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                txtCPYTMC.Text = dsTemp.Tables[0].Rows[0]["XLCPYT_CPYTMC"].ToString().Trim();
                txtXSSX.Value = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLCPYT_XSSX"].ToString());
            }
        }

        /// <summary>
        /// Updates only XLCPYT_XSSX for the code from the CPYT parameter, not from the text box, so
        /// no row changes when that code is absent. The update runs before the script, so the
        /// owner's refresh sees the new value. That refresh is triggered by clicking the control
        /// named in RefreshCtrlID, and the dialog then closes.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("update XLCPYT set XLCPYT_XSSX=:pXSSX where XLCPYT_CPYT=:pCPYT");
            SQL.ParamByName("pXSSX").Value = txtXSSX.Value;
            SQL.ParamByName("pCPYT").Value = PageParam.GetRTrimString("CPYT");
            dberp.ExecSQL(SQL);
            DialogOperationScript script = new DialogOperationScript(this);
            script.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            script.CloseSelf();
            script.Execute();
        }
        #region Override
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
        #endregion
    }
    #endregion
}

/*
 * Links one XLJGCZBLM row, keyed by the JGCZBID, JGCZBBBID and CZBLMBH page parameters, to a quote
 * material and, optionally, to a material kind and material code, all read from and written to the
 * DBERP database. On first load InitControl fills the three combo boxes and preselects values,
 * either from page parameters or from the only existing XLXSBJCLDH mapping. The selection handlers
 * call each other in a chain: quote material, then kind, then code. The last handler sets the
 * must-select tags on both kind and code. Confirm either opens an add-material dialog, whose new
 * id comes back through txtCLID and btnRefresh, or saves inside a transaction and then refreshes
 * and closes.
 */
using System;
using System.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.DataAccess;

namespace BraraRia.CableSalesQuote
{
    public class JGCZBLMInfo : SingleCardBase
    {
        protected System.Web.UI.WebControls.Table ContentTable;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        /// <summary>
        /// Its client id is handed to the add-material dialog in btnQR_Click, so clicking it
        /// reloads the lists with the id the dialog left in txtCLID.
        /// </summary>
        protected gtButton btnRefresh;
        protected gtLabel lblBJCLMC;
        protected gtTextBox txtBJCLMC;
        protected gtLabel lblBJCL;
        protected gtComboBox cbxBJCL;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxXLCLZLID;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxXLCLID;
        protected System.Web.UI.WebControls.HiddenField txtCLMC;
        /// <summary>
        /// Its client id is passed to the add-material dialog, which fills its value;
        /// btnRefresh_Click reads that value back.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtCLID;

        #region 视图动态获取

        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The same module number is used in GetSFXZPZ to fetch the quotation configuration.
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            // Every standard card toolbar button is turned off, so the page's own btnQR and btnQX
            // are the only ways to save or leave.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // InitPage runs on every request, but InitControl only runs on the first load, so
            // postbacks keep the user's current selections.
            InitPage();

            if (!IsPostBack)
                InitControl();

        }

        /// <summary>
        /// Rebuilds all three combo boxes from the database and applies page parameters;
        /// btnRefresh_Click and a blank search in txtBJCLMC_OnTextChanged also call it to reset the
        /// page.
        /// </summary>
        private void InitControl()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);

            #region 初始化报价材料下拉框
            // The add-material entry is offered only when this returns "Y".
            String allowAddCL = GetSFXZPZ();

            cbxBJCL.ClearItems();
            sql.Clear();
            sql.Add(" select XLXSBJCL_BJCLID, ");
            // Display text is "id|name", with the "(停用)" suffix when TYBZ is 'Y'; btnQR_Click
            // later tests that suffix to reject disabled materials.
            sql.Add(" case isnull(XLXSBJCL_BJCLID,' ') when ' ' then ' ' else rtrim(XLXSBJCL_BJCLID)||'|'||XLXSBJCL_BJCLMC " +
                "|| case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end end as BJCLMC");
            sql.Add(" from XLXSBJCL");
            sql.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' '");
            // A null TYBZ counts as 'N', and 'N' sorts before 'Y', so active materials are listed
            // before disabled ones.
            sql.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
            DataSet ds = dberp.OpenDataSet(sql);

            // When added, the add entry is at index 0, ahead of all database rows.
            if (allowAddCL.Equals("Y"))
                cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem("新增报价材料", "新增报价材料"));

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // Example: with the add entry and no material rows the count is 1, so the add entry is
            // selected. With at least two items the BJCLID page parameter is applied. With no add
            // entry and a single row, no value is set here.
            if (cbxBJCL.ItemsCount < 2)
            {
                if (allowAddCL.Equals("Y"))
                    cbxBJCL.SelectedValue = "新增报价材料";
            }
            else
            {
                cbxBJCL.SelectedValue = PageParam.GetRTrimString("BJCLID");
            }
            cbxBJCL.ShowValue = false;
            #endregion

            #region 初始化线材材料种类下拉框选项
            cbxXLCLZLID.ClearItems();
            // The blank first entry means no kind; the btnQR_Click checks require kind and code to
            // be both blank or both set.
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("导体材料", "DTCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("绝缘材料", "JYCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("护套材料", "HTCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("铠装材料", "KZCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("填充材料", "TCCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("外护材料", "WHCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("屏蔽材料", "PBCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("绕包材料", "RBCL"));
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("辅助材料", "FZCL"));
            // DTCP has no source table of its own; GetXLCLZLID maps it to DTCL wherever codes are
            // queried or saved.
            cbxXLCLZLID.Items.Add(new System.Web.UI.WebControls.ListItem("导体产品", "DTCP"));
            #endregion

            #region 初始化材料代号选项
            // Unions the nine material tables, keeping only rows whose WLID is a single blank, and
            // tags each row with its kind.
            sql.Clear();
            sql.Add(" select 'DTCL' as XLCLZLID,XLDTCLB_DTCLID as XLCLID,XLDTCLB_XLXTCLID as XLXTCLID,XLDTCLB_WLMC as XLCLMC from XLDTCLB where XLDTCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'JYCL' as XLCLZLID,XLJYCLB_JYCLID as XLCLID,XLJYCLB_XLXTCLID as XLXTCLID,XLJYCLB_WLMC as XLCLMC from XLJYCLB where XLJYCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'HTCL' as XLCLZLID,XLHTCLB_HTCLID as XLCLID,XLHTCLB_XLXTCLID as XLXTCLID,XLHTCLB_WLMC as XLCLMC from XLHTCLB where XLHTCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'KZCL' as XLCLZLID,XLKZCLB_KZCLID as XLCLID,XLKZCLB_XLXTCLID as XLXTCLID,XLKZCLB_WLMC as XLCLMC from XLKZCLB where XLKZCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'WHCL' as XLCLZLID,XLWHCLB_WHCLID as XLCLID,XLWHCLB_XLXTCLID as XLXTCLID,XLWHCLB_WLMC as XLCLMC from XLWHCLB where XLWHCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'PBCL' as XLCLZLID,XLPBCLB_PBCLID as XLCLID,XLPBCLB_XLXTCLID as XLXTCLID,XLPBCLB_WLMC as XLCLMC from XLPBCLB where XLPBCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'TCCL' as XLCLZLID,XLTCCLB_TCCLID as XLCLID,XLTCCLB_XLXTCLID as XLXTCLID,XLTCCLB_WLMC as XLCLMC from XLTCCLB where XLTCCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'RBCL' as XLCLZLID,XLRBCLB_RBCLID as XLCLID,XLRBCLB_XLXTCLID as XLXTCLID,XLRBCLB_WLMC as XLCLMC from XLRBCLB where XLRBCLB_WLID=' ' ");
            sql.Add("                    union all ");
            sql.Add("                   select 'FZCL' as XLCLZLID,XLFZCLB_FZCLID as XLCLID,XLFZCLB_XLXTCLID as XLXTCLID,XLFZCLB_WLMC as XLCLMC from XLFZCLB where XLFZCLB_WLID=' ' ");
            sql.Add(" order by XLCLZLID,XLCLID");
            DataSet dsCLDH = dberp.OpenDataSet(sql);

            // The unfiltered list is loaded first so the preselection below can set any code; the
            // kind handler at the end then narrows the list to the chosen kind.
            cbxXLCLID.ClearItems();
            cbxXLCLID.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
            for (int i = 0; i < dsCLDH.Tables[0].Rows.Count; i++)
            {
                cbxXLCLID.Items.Add(new System.Web.UI.WebControls.ListItem(dsCLDH.Tables[0].Rows[i]["XLCLMC"].ToString().Trim(), dsCLDH.Tables[0].Rows[i]["XLCLID"].ToString().Trim()));
            }
            #endregion

            #region 初始化线材材料种类与报价材料选择
            // Page parameters win if either one is non-blank. Otherwise the kind and code are
            // taken from XLXSBJCLDH only when exactly one mapping row exists for BJCLID. Zero or
            // several rows leave both blank.
            if (PageParam.GetRTrimString("XLCLZLID").Equals("") == false ||
                PageParam.GetRTrimString("XLCLID").Equals("") == false)
            {
                cbxXLCLZLID.SelectedValue = PageParam.GetRTrimString("XLCLZLID");
                cbxXLCLID.SelectedValue = PageParam.GetRTrimString("XLCLID");
            }
            else
            {
                sql.Clear();
                sql.Add(" SELECT  XLXSBJCLDH_XLCLZLID,XLXSBJCLDH_XLCLID ");
                sql.Add(" from XLXSBJCLDH");
                sql.Add(" where XLXSBJCLDH_BJCLID =:pXLXSBJCLDH_BJCLID");
                sql.Add(" order by XLXSBJCLDH_XLCLZLID,XLXSBJCLDH_XLCLID");
                sql.ParamByName("pXLXSBJCLDH_BJCLID").Value = PageParam.GetRTrimString("BJCLID");
                DataSet dsXLCLID = dberp.OpenDataSet(sql);
                if (dsXLCLID.Tables[0].Rows.Count == 1)
                {
                    cbxXLCLZLID.SelectedValue = dsXLCLID.Tables[0].Rows[0][0].ToString().Trim();
                    cbxXLCLID.SelectedValue = dsXLCLID.Tables[0].Rows[0][1].ToString().Trim();
                }
            }

            // Called directly with null arguments to filter the code list and set the tags for the
            // current selections.
            cbxXLCLZLID_OnSelectedIndexChanged(null, null);
            #endregion
        }

        /// <summary>
        /// Builds the next id as "BJCL" plus CZBLMBH plus a four-digit counter. Example: with
        /// CZBLMBH "01" and highest id "BJCL010007", Substring(6) gives "0007", which becomes 8,
        /// producing "BJCL010008". If nothing matches, the counter is "0000".
        /// </summary>
        private string GetNewBJCLID(TDatabase dberp)
        {
            SqlBuilder sql = new SqlBuilder(dberp);
            String ssql = "";
            String vbjclid = "";

            sql.Clear();
            sql.Add(" select XLXSBJCL_BJCLID from XLXSBJCL ");
            // The length filter of 10 and the descending order make the first row the highest
            // matching id.
            sql.Add(" where LEN(rtrim(XLXSBJCL_BJCLID)) = 10 and XLXSBJCL_BJCLID like :pBJCLID order by XLXSBJCL_BJCLID desc ");
            sql.ParamByName("pBJCLID").Value = "BJCL" + PageParam.GetRTrimString("CZBLMBH") + "%";
            DataSet dsBJCLID = dberp.OpenDataSet(sql);
            if (dsBJCLID.Tables[0].Rows.Count > 0)
            {
                vbjclid = dsBJCLID.Tables[0].Rows[0]["XLXSBJCL_BJCLID"].ToString().Trim();
                if (vbjclid.Equals(""))
                {
                    ssql = "BJCL" + PageParam.GetRTrimString("CZBLMBH") + "0000";
                }
                else
                {
                    vbjclid = vbjclid.Substring(6);
                    ssql = "BJCL" + PageParam.GetRTrimString("CZBLMBH")
                         + Convert.ToString(CMISproConvert.StrToInt(vbjclid) + 1).PadLeft(4, '0');
                }
            }
            else
            {
                ssql = "BJCL" + PageParam.GetRTrimString("CZBLMBH") + "0000";
            }

            return ssql;
        }

        /// <summary>
        /// Returns true when at least one XLXSBJCLDH row has the given kind, code and quote
        /// material; btnQR_Click uses it so the same mapping is not inserted twice.
        /// </summary>
        private bool ExistsXLXSBJCLDH(TDatabase dberp, String sXLCLZLID,
                String sXLCLID, String sBJCL)
        {
            SqlBuilder sql = new SqlBuilder(dberp);

            sql.Clear();
            sql.Add(" select top 1 XLXSBJCLDH_XLCLZLID from XLXSBJCLDH ");
            sql.Add(" where XLXSBJCLDH_XLCLZLID = :pXLCLZLID ");
            sql.Add("   and XLXSBJCLDH_XLCLID = :pXLCLID ");
            sql.Add("   and XLXSBJCLDH_BJCLID = :pBJCLID ");
            sql.ParamByName("pXLCLZLID").Value = sXLCLZLID;
            sql.ParamByName("pXLCLID").Value = sXLCLID;
            sql.ParamByName("pBJCLID").Value = sBJCL;
            DataSet ds = dberp.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0) { return true; } else { return false; }

        }

        /// <summary>
        /// Returns the trimmed name of the given quote material, or an empty string when no row
        /// matches.
        /// </summary>
        private String GetBJCLMC(String sBJCLID)
        {
            String ssql = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);

            sql.Clear();
            sql.Add(" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL ");
            sql.Add(" where  XLXSBJCL_BJCLID = :pBJCLID ");
            sql.ParamByName("pBJCLID").Value = sBJCLID;
            DataSet dsBJCL = dberp.OpenDataSet(sql);

            if (dsBJCL.Tables[0].Rows.Count > 0)
            {
                ssql = dsBJCL.Tables[0].Rows[0]["XLXSBJCL_BJCLMC"].ToString().Trim();
            }

            return ssql;
        }

        private String GetSFXZPZ()
        {
            // Defaults to "Y" and is replaced by the configured DetailBidCalcMode for module
            // 100860020 only when that value is non-empty.
            String rtnValue = "Y";

            BidFormConfig PZXX = XLBJDUtils.GetQuotationConfig(100860020);
            if (!String.IsNullOrEmpty(PZXX.DetailBidCalcMode))
                rtnValue = PZXX.DetailBidCalcMode;

            return rtnValue;
        }

        /// <summary>
        /// Maps "DTCP" to "DTCL" and passes every other kind through unchanged; for example "JYCL"
        /// stays "JYCL".
        /// </summary>
        private String GetXLCLZLID(String sXLCLZLID)
        {
            String retValue = sXLCLZLID;

            if (sXLCLZLID.Equals("DTCP") || sXLCLZLID.Equals("DTCL"))
            {
                retValue = "DTCL";
            }

            return retValue;
        }
        #endregion

        #region 材料检索
        /// <summary>
        /// 報價材料名称检索
        /// </summary>
        protected void txtBJCLMC_OnTextChanged(object sender, EventArgs e)
        {
            String sChooseCLID = cbxBJCL.SelectedValue.Trim();
            int iExists = 0;

            // A non-blank search refills the quote material list by name; blank text calls
            // InitControl to rebuild all the lists.
            if (txtBJCLMC.Text.Trim().Equals("") == false)
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dberp);

                cbxBJCL.ClearItems();
                sql.Clear();
                sql.Add(" select XLXSBJCL_BJCLID,case isnull(XLXSBJCL_BJCLID,' ') when ' ' then ' ' else rtrim(XLXSBJCL_BJCLID)||'|'||XLXSBJCL_BJCLMC" +
                        "||case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end end as BJCLMC from XLXSBJCL ");
                sql.Add(" where XLXSBJCL_BJCLMC like :pBJCLMC");
                sql.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
                // Wildcards on both sides match the text anywhere in the name, and the value is
                // bound as a parameter.
                sql.ParamByName("pBJCLMC").Value = "%" + txtBJCLMC.Text.Trim() + "%";
                DataSet ds = dberp.OpenDataSet(sql);

                // Unlike InitControl, this path adds the add entry without consulting GetSFXZPZ.
                cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem("新增报价材料", "新增报价材料"));
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    cbxBJCL.Items.Add(new System.Web.UI.WebControls.ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                    // Records whether the page's BJCLID appears among the matches, so it can stay
                    // selected.
                    if (ds.Tables[0].Rows[i][0].ToString().Trim().Equals(PageParam.GetRTrimString("BJCLID")))
                    {
                        iExists = 1;
                    }
                }

                if (iExists == 1)
                {
                    cbxBJCL.SelectedValue = PageParam.GetRTrimString("BJCLID");
                }
                else
                {
                    // Index 0 is the add entry, so index 1 is the first match. With no matches,
                    // only the add entry remains and it is selected.
                    if (cbxBJCL.ItemsCount >= 2)
                    {
                        cbxBJCL.SelectedIndex = 1;
                    }
                    else
                    {
                        cbxBJCL.SelectedValue = "新增报价材料";
                    }
                }

                cbxBJCL.ShowValue = false;
                // Runs the material handler so kind and code follow the new selection.
                cbxBJCL_OnSelectedIndexChanged(null, null);
            }
            else { InitControl(); }
        }
        #endregion

        #region 改变下拉框检索
        /// <summary>
        /// 報價材料选择更改触发检索
        /// </summary>
        protected void cbxBJCL_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);

            // Prefills kind and code only when a real material is chosen and no kind is set yet,
            // so a kind the user already picked is kept. The mapping must have exactly one row.
            if (cbxBJCL.SelectedValue.Trim().Equals("新增报价材料") == false && cbxXLCLZLID.SelectedValue.Trim().Equals(""))
            {
                sql.Clear();
                sql.Add(" SELECT  XLXSBJCLDH_XLCLZLID,XLXSBJCLDH_XLCLID ");
                sql.Add(" from XLXSBJCLDH");
                sql.Add(" where XLXSBJCLDH_BJCLID =:pXLXSBJCLDH_BJCLID");
                sql.Add(" order by XLXSBJCLDH_XLCLZLID,XLXSBJCLDH_XLCLID");
                sql.ParamByName("pXLXSBJCLDH_BJCLID").Value = cbxBJCL.SelectedValue.Trim();
                DataSet dsXLCLID = dberp.OpenDataSet(sql);
                if (dsXLCLID.Tables[0].Rows.Count == 1)
                {
                    cbxXLCLZLID.SelectedValue = dsXLCLID.Tables[0].Rows[0][0].ToString().Trim();
                    cbxXLCLID.SelectedValue = dsXLCLID.Tables[0].Rows[0][1].ToString().Trim();
                }
            }

            // Always rerun so the code list and tags match the current kind.
            cbxXLCLZLID_OnSelectedIndexChanged(null, null);
        }
        /// <summary>
        /// 线材种类选择更改触发检索
        /// </summary>
        protected void cbxXLCLZLID_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            // Captured before the list is cleared so the previous code can be reselected once the
            // filtered list is built.
            String sChooseID = cbxXLCLID.SelectedValue.Trim();

            // A blank kind leaves the code list with only its blank entry and clears the code.
            if (cbxXLCLZLID.SelectedValue.Trim().Equals(""))
            {
                if (cbxXLCLID.SelectedValue.Trim().Equals(""))
                {
                    cbxXLCLZLID.Tag = gtComboBox.DTagStates.Normal;
                    cbxXLCLID.Tag = gtComboBox.DTagStates.Normal;
                }
                else
                {
                    cbxXLCLZLID.Tag = gtComboBox.DTagStates.MustSelect;
                    cbxXLCLID.Tag = gtComboBox.DTagStates.MustSelect;
                }

                cbxXLCLID.ClearItems();
                cbxXLCLID.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
                cbxXLCLID.SelectedValue = "";
            }
            else
            { 
                // A non-blank kind makes both boxes mandatory and reloads the codes for that kind
                // only.
                cbxXLCLZLID.Tag = gtComboBox.DTagStates.MustSelect;
                cbxXLCLID.Tag = gtComboBox.DTagStates.MustSelect;
                sql.Clear();
                sql.Add(" SELECT  XLCLID, XLCLMC ");
                sql.Add(" from  (");
                sql.Add(" select 'DTCL' as XLCLZLID,XLDTCLB_DTCLID as XLCLID,XLDTCLB_XLXTCLID as XLXTCLID,XLDTCLB_WLMC as XLCLMC from XLDTCLB where XLDTCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'JYCL' as XLCLZLID,XLJYCLB_JYCLID as XLCLID,XLJYCLB_XLXTCLID as XLXTCLID,XLJYCLB_WLMC as XLCLMC from XLJYCLB where XLJYCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'HTCL' as XLCLZLID,XLHTCLB_HTCLID as XLCLID,XLHTCLB_XLXTCLID as XLXTCLID,XLHTCLB_WLMC as XLCLMC from XLHTCLB where XLHTCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'KZCL' as XLCLZLID,XLKZCLB_KZCLID as XLCLID,XLKZCLB_XLXTCLID as XLXTCLID,XLKZCLB_WLMC as XLCLMC from XLKZCLB where XLKZCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'WHCL' as XLCLZLID,XLWHCLB_WHCLID as XLCLID,XLWHCLB_XLXTCLID as XLXTCLID,XLWHCLB_WLMC as XLCLMC from XLWHCLB where XLWHCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'PBCL' as XLCLZLID,XLPBCLB_PBCLID as XLCLID,XLPBCLB_XLXTCLID as XLXTCLID,XLPBCLB_WLMC as XLCLMC from XLPBCLB where XLPBCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'TCCL' as XLCLZLID,XLTCCLB_TCCLID as XLCLID,XLTCCLB_XLXTCLID as XLXTCLID,XLTCCLB_WLMC as XLCLMC from XLTCCLB where XLTCCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'RBCL' as XLCLZLID,XLRBCLB_RBCLID as XLCLID,XLRBCLB_XLXTCLID as XLXTCLID,XLRBCLB_WLMC as XLCLMC from XLRBCLB where XLRBCLB_WLID=' ' ");
                sql.Add("                    union all ");
                sql.Add("                   select 'FZCL' as XLCLZLID,XLFZCLB_FZCLID as XLCLID,XLFZCLB_XLXTCLID as XLXTCLID,XLFZCLB_WLMC as XLCLMC from XLFZCLB where XLFZCLB_WLID=' ' ");
                // Same nine-table union as in InitControl, wrapped so it can be filtered by kind.
                sql.Add("       ) a ");
                sql.Add(" where XLCLZLID =:pXLCLZLID");
                sql.Add(" order by XLCLZLID,XLCLID");
                // Normalized so that choosing DTCP lists the DTCL codes.
                sql.ParamByName("pXLCLZLID").Value = GetXLCLZLID(cbxXLCLZLID.SelectedValue.Trim());
                DataSet ds = dberp.OpenDataSet(sql);

                cbxXLCLID.ClearItems();
                cbxXLCLID.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    cbxXLCLID.Items.Add(new System.Web.UI.WebControls.ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                }

                // The earlier code is restored only when the filtered list has real rows.
                if (cbxXLCLID.ItemsCount >= 2)
                {
                    cbxXLCLID.SelectedValue = sChooseID;
                }
            }

            // This handler recomputes both tags from the final selections, so its result overrides
            // the tags set above.
            cbxXLCLID_OnSelectedIndexChanged(null, null);

        }
        /// <summary>
        /// 线材代号选择更改触发检索
        /// </summary>
        protected void cbxXLCLID_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Both boxes are Normal only when kind and code are both blank; any other combination
            // makes both MustSelect.
            if (cbxXLCLID.SelectedValue.Trim().Equals(""))
            {
                if (cbxXLCLZLID.SelectedValue.Trim().Equals(""))
                {
                    cbxXLCLZLID.Tag = gtComboBox.DTagStates.Normal;
                    cbxXLCLID.Tag = gtComboBox.DTagStates.Normal;
                }
                else
                {
                    cbxXLCLZLID.Tag = gtComboBox.DTagStates.MustSelect;
                    cbxXLCLID.Tag = gtComboBox.DTagStates.MustSelect;
                }
            }
            else { cbxXLCLZLID.Tag = gtComboBox.DTagStates.MustSelect; cbxXLCLID.Tag = gtComboBox.DTagStates.MustSelect; }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 点击事件：确认按钮
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            Boolean bUpdateCL = false;

            // The add entry with a non-blank CZBLMBH opens module 100860012 (XLXSBJCLInfo.aspx)
            // and returns without saving. If CZBLMBH is blank, the check below rejects the add
            // entry instead.
            if (cbxBJCL.SelectedValue.Trim().Equals("新增报价材料")
                && PageParam.GetRTrimString("CZBLMBH").Equals("") == false)
            {
                TPageParams Params = new TPageParams();
                Params.CallAction = TPageCallAction.TAB;
                Params.UrlPath = "XLXSBJCLInfo.aspx";
                Params.AddString("CLMC", PageParam.GetRTrimString("BJCLMC"));
                Params.AddString("txtCLID", this.txtCLID.ClientID);
                OpenModuleDialog(100860012, Params, btnRefresh.ClientID.ToString());

                return;
            }

            #region 相关验证
            // Kind and code must be both set or both blank.
            if (cbxXLCLZLID.SelectedValue.Trim().Equals("") && cbxXLCLID.SelectedValue.Trim().Equals("") == false)
            {
                ShowMessage("材料代号不为空，材料种类也不允许为空！");
                return;
            }
            if (cbxXLCLZLID.SelectedValue.Trim().Equals("") == false && cbxXLCLID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("材料种类不为空，材料代号也不允许为空！");
                return;
            }
            if (String.IsNullOrEmpty(cbxBJCL.SelectedValue) || cbxBJCL.SelectedValue.Trim().Equals("新增报价材料"))
            {
                ShowMessage("报价材料不允许为空！");
                return;
            }
            // Relies on the "(停用)" suffix that the material queries append to the display text.
            if (cbxBJCL.SelectedItem.Text.Contains("(停用)"))
            {
                ShowMessage("报价材料已停用！");
                return;
            }
            #endregion

            String sXLCLZLIDVal = cbxXLCLZLID.SelectedValue.Trim();
            String sXLCLIDVal = cbxXLCLID.SelectedValue.Trim();
            String sBJCLIDVal = cbxBJCL.SelectedValue.Trim();
            
            try
            {
                // The update and the optional mapping insert share one transaction. On any
                // exception the error text is shown and both are rolled back.
                dberp.BeginTrans();

                sql.Clear();
                // Writes the selection and the maintainer's name, id and time to the single row
                // identified by the three page keys.
                sql.Add("update XLJGCZBLM set XLJGCZBLM_BJCLID= :pBJCL,XLJGCZBLM_XLCLZLID=:pXLCLZLID,XLJGCZBLM_XLCLID=:pXLCLID, ");
                sql.Add("       XLJGCZBLM_WHR= :pWHR, ");
                sql.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                sql.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");
                sql.Add("  where XLJGCZBLM_JGCZBID= :pJGCZBID ");
                sql.Add("  and XLJGCZBLM_JGCZBBBID= :pJGCZBBBID ");
                sql.Add("  and XLJGCZBLM_CZBLMBH= :pCZBLMBH ");
                sql.ParamByName("pBJCL").Value = cbxBJCL.SelectedValue.Trim();
                sql.ParamByName("pXLCLZLID").Value = sXLCLZLIDVal;
                sql.ParamByName("pXLCLID").Value = sXLCLIDVal;
                sql.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                sql.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                sql.ParamByName("pCZBLMBH").Value = PageParam.GetRTrimString("CZBLMBH");
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sql);

                // Set only after the update succeeds; it triggers UpdatCLZL after the transaction
                // ends.
                bUpdateCL = true;
                
                // A mapping is added only when both kind and code are given. The kind is
                // normalized in both the check and the insert, so DTCP is stored as DTCL.
                if (sXLCLZLIDVal.Equals("") == false && sXLCLIDVal.Equals("") == false)
                {
                    if (!ExistsXLXSBJCLDH(dberp, GetXLCLZLID(sXLCLZLIDVal), sXLCLIDVal, sBJCLIDVal))
                    {
                        sql.Clear();
                        sql.Add("   insert into XLXSBJCLDH(XLXSBJCLDH_XLCLZLID,XLXSBJCLDH_XLCLID,XLXSBJCLDH_BJCLID,XLXSBJCLDH_BZ,XLXSBJCLDH_WHR,XLXSBJCLDH_WHRID,XLXSBJCLDH_WHSJ) ");
                        sql.Add(" values(:XLXSBJCLDH_XLCLZLID, :XLXSBJCLDH_XLCLID, :XLXSBJCLDH_BJCLID, :XLXSBJCLDH_BZ, :XLXSBJCLDH_WHR, :XLXSBJCLDH_WHRID, :XLXSBJCLDH_WHSJ)");
                        sql.ParamByName("XLXSBJCLDH_XLCLZLID").Value = GetXLCLZLID(sXLCLZLIDVal);
                        sql.ParamByName("XLXSBJCLDH_XLCLID").Value = sXLCLIDVal;
                        sql.ParamByName("XLXSBJCLDH_BJCLID").Value = sBJCLIDVal;
                        // Remark text is "JGCZBID|JGCZBMC" followed by a fixed suffix.
                        sql.ParamByName("XLXSBJCLDH_BZ").Value = PageParam.GetRTrimString("JGCZBID") + "|"
                            + PageParam.GetRTrimString("JGCZBMC") + "(栏目设置自动添加)";
                        sql.ParamByName("XLXSBJCLDH_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJCLDH_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJCLDH_WHSJ").Value = DateTime.Now.ToString();
                        dberp.ExecSQL(sql);
                    }
                }

                dberp.CommitTrans();
            }
            catch (Exception ex)
            {
                ShowMessage("选择报价材料出错，请联系系统管理员！错误原因："
                        + ex);
                dberp.RollbackTrans();
            }

            if (bUpdateCL)
            {
                // Runs outside the transaction, reusing the same connection and SqlBuilder.
                CLQDList.UpdatCLZL(dberp, sql, PageParam.GetRTrimString("JGCZBID"),
                    PageParam.GetRTrimString("JGCZBBBID"));
            }
            
            // Clicks the owner control named by the RefreshCtrlID page parameter, then closes this
            // dialog; this also runs after the error path.
            DialogOperationScript d = new DialogOperationScript(this);
            d.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            d.CloseSelf();
            d.Execute();
        }

        /// <summary>
        ///  点击事件：取消按钮
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything.
            CloseWindow();
        }

        /// <summary>
        /// 点击事件：刷新按钮
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // txtCLID holds the id left by the add-material dialog. When it is non-blank, the
            // lists are rebuilt and that new material replaces the page's BJCLID selection.
            String vCLID = this.txtCLID.Value.Trim();
            if (vCLID.Equals("") == false)
            {
                InitControl();
                cbxBJCL.SelectedValue = vCLID;
            }
            
            // Runs whether or not a new id arrived, so the form area is redrawn after the
            // postback.
            FormAreaUpdate();
        }
        #endregion

        /// <summary>
        /// 单卡片主控
        /// </summary>
        public new MasterSingleCard Master
        {
            // Hides the base Master with a cast to MasterSingleCard so Page_Load can reach its
            // Enable*Btn switches.
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// Assigned to CurEntity on every Page_Load.
        /// </summary>
        OrgControlBlock entity = new OrgControlBlock();
    }
}

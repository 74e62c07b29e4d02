/*
 * A dialog page sets a structure table (JGCZBID with its BBID) on the XLXSCLQD rows of one BJDID
 * whose awaiter column names the current user. SetComboxItems fills three dropdowns, and
 * InitControl preselects them from page parameters on first load. On OK, the page splits the
 * chosen structure value and runs one UPDATE, narrowed by the other two dropdowns and the
 * unassigned-only checkbox, then refreshes the opener and closes. txtJGCZBSX_OnTextChanged reloads
 * the structure list filtered by StructureFilterBox and keeps the selection if it is still listed.
 * CLYL_DRYL builds a filtered, joined query over CLYLJSJG from its public fields, and CLYL_DRYL2
 * is a bare table mapping.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.WCtrl;
using BraraRia.N_CONTROL.WCtrl.UIComponent;
using BraraRia.N_PUBLIC.ApplicationSecurity;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_COMPRESS.WebCtrl;


using PdfSharp.Drawing;
using PdfSharp.Pdf;


namespace BraraRia.CableSalesQuote
{
    public class CLYL_JGCZBInfo : SingleCardBase
    {
        protected Table ItemTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected gtLabel ItemCodeLabel;
        protected gtCheckedDropDownList ItemCodeDropDown;
        protected gtLabel PriceLevelLabel;
        protected gtCheckedDropDownList PriceLevelDropDown;
        protected gtLabel StructureFilterLabel;
        protected gtTextBox StructureFilterBox;
        protected gtLabel StructureLabel;
        protected gtComboBox StructureDropDown;
        protected gtLabel GtLabel1;
        protected gtCheckBox OnlyUnassignedCheck;
        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load.
        /// </summary>
        private CableQuoteItemTable entity = new CableQuoteItemTable();

        public new MasterSingleCard Master
        {
            // Hard cast: a master page of any other type throws InvalidCastException on first
            // access.
            get { return (MasterSingleCard)base.Master; }
        }

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860014;
            UMName = "线缆销售报价材料用量";
            CurMaster = Master;
            CurEntity = entity;

            //界面设置
            PageHeight = 400;
            PageWidth = 500;

            // Every toolbar button on the master is turned off. The page acts through btnOK_Click,
            // btnQX_Click and the filter handler instead.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // InitPage runs on every request, after UMID, CurMaster, CurEntity and the toolbar
            // flags are set. InitControl runs only on the first load, so postbacks keep the user's
            // choices.
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }
        #endregion

        #region

        protected override void SetControlState()
        {
            base.SetControlState();
        }
        #endregion

        #region SetComboxItems

        /// <summary>
        /// Fills the structure, XLXHID and DYDJID dropdowns. Each structure item displays
        /// "ID|MC|BBID" but carries the value "ID|BBID". btnOK_Click splits that value and
        /// txtJGCZBSX_OnTextChanged matches it, so the two formats must stay in step.
        /// </summary>
        protected override void SetComboxItems()
        {
            //加载结构尺寸表下拉列表;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
            sql.Add(" from XLJGCZBML ");
            // Only structure tables whose CZBLX is 'A' are offered, the same condition the
            // text-changed handler uses.
            sql.Add(" where XLJGCZBML_CZBLX = 'A'");
            sql.Add(" order by XLJGCZBML_JGCZBID");
            DataSet ds = db.OpenDataSet(sql);
            StructureDropDown.ClearItems();
            for(int i = 0;i<ds.Tables[0].Rows.Count;i++)
            {
                string sJGCZBID = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim();
                string sJGCZBMC = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim();
                string sJGCZBBBID = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                StructureDropDown.Items.Add(new ListItem(sJGCZBID + "|" + sJGCZBMC + "|" + sJGCZBBBID,sJGCZBID + "|" + sJGCZBBBID));
            }

            //信号线型号
            string sBJDID = PageParam.GetRTrimString("BJDID").Trim();
            sql.Clear();
            // ID and MC read the same column, so each item's text equals its value.
            sql.Add("select distinct XLXSCLQD_XLXHID as ID ");
            sql.Add(" ,XLXSCLQD_XLXHID as MC from XLXSCLQD ");
            // A null BJDID in the table is compared as a single space.
            sql.Add(" where isnull(XLXSCLQD_BJDID,' ') = :pBJDID ");
            sql.Add(" and XLXSCLQD_WFAWAITER like :pDCLR ");
            sql.Add(" order by ID ");
            sql.ParamByName("pBJDID").Value = sBJDID;
            // The user id is matched with a comma on each side. For example, the awaiter list
            // ",U12,U3," matches user U3 but not user U1.
            sql.ParamByName("pDCLR").Value = "%," + tSession.UserId + ",%";
            ItemCodeDropDown.ClearItems();
            ds.Clear();
            ds = db.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sID = ds.Tables[0].Rows[i]["ID"].ToString().Trim();
                string sMC = ds.Tables[0].Rows[i]["MC"].ToString().Trim();      
                ItemCodeDropDown.Items.Add(new ListItem(sMC,sID));
            }

            //订样等级
            sql.Clear();
            // Same BJDID and awaiter conditions as the XLXHID list, so this dropdown also offers
            // only values from rows whose awaiter column names this user.
            sql.Add("select distinct XLXSCLQD_DYDJID as ID ");
            sql.Add(" ,XLXSCLQD_DYDJID as MC from XLXSCLQD ");
            sql.Add(" where isnull(XLXSCLQD_BJDID,' ') = :pBJDID ");
            sql.Add(" and XLXSCLQD_WFAWAITER like :pDCLR ");
            sql.Add(" order by ID ");
            sql.ParamByName("pBJDID").Value = sBJDID;
            sql.ParamByName("pDCLR").Value = "%," + tSession.UserId + ",%";
            PriceLevelDropDown.ClearItems();
            ds.Clear();
            ds = db.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sID = ds.Tables[0].Rows[i]["ID"].ToString().Trim();
                string sMC = ds.Tables[0].Rows[i]["MC"].ToString().Trim();
                PriceLevelDropDown.Items.Add(new ListItem(sMC, sID));
            }
            base.SetComboxItems();

        }

        #endregion

        #region InitControl

        /// <summary>
        /// Preselects each dropdown from its page parameter when one is given. The JGCZB parameter
        /// must be in the "ID|BBID" form to match a structure item value. The unassigned-only box
        /// starts checked, so by default OK changes only rows that have no structure table yet.
        /// </summary>
        private void InitControl()
        {            
            string sXLXHID = PageParam.GetRTrimString("XLXHID").Trim();
            if (!sXLXHID.Trim().Equals(""))
                ItemCodeDropDown.SelectedValue = sXLXHID;

            string sDYDJID = PageParam.GetRTrimString("DYDJID").Trim();
            if (!sDYDJID.Trim().Equals(""))
                PriceLevelDropDown.SelectedValue = sDYDJID;

            string sCZBID = PageParam.GetRTrimString("JGCZB").Trim();
            if (!sCZBID.Trim().Equals(""))
                StructureDropDown.SelectedValue = sCZBID;
            OnlyUnassignedCheck.Checked = true;
        }
        #endregion

        #region btnOK_Click
        /// <summary>
        /// Writes the chosen structure table to the matching XLXSCLQD rows in one UPDATE. On
        /// success it clicks the opener's refresh button, whose client id comes from the
        /// btnRefreshClientID parameter, and closes. On any exception it shows the message, and the
        /// dialog stays open without refreshing the opener.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            //检查界面录入的信息是否符合企业界面数据录入要求
            if (StructureDropDown.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("结构尺重表--不允许为空！");
                return;
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            string sBJDID;
            string sJGCZBID;
            string sJGCZBBBID;
            string sXLXHID;
            string sDYDJID;
            try
            {
                sBJDID = PageParam.GetRTrimString("BJDID").Trim();
                // A value such as "S1|V2" splits into JGCZBID "S1" and BBID "V2". A value with no
                // '|' throws at index 1, and the catch reports that as a message.
                sJGCZBID = StructureDropDown.SelectedValue.Trim().Split('|')[0].Trim();
                sJGCZBBBID = StructureDropDown.SelectedValue.Trim().Split('|')[1].Trim();
                sXLXHID = ItemCodeDropDown.SelectedValue.Trim();
                sDYDJID = PriceLevelDropDown.SelectedValue.Trim();

                sql.Add(" update XLXSCLQD set XLXSCLQD_JGCZBID = :pJGCZBID,XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
                sql.Add(" where isnull(XLXSCLQD_BJDID,' ') = :pBJDID ");
                sql.Add(" and XLXSCLQD_WFAWAITER like :pDCLR ");

                if (OnlyUnassignedCheck.Checked)
                {
                    // When checked, only rows with a blank or null JGCZBID are updated and rows
                    // that already have a table are left alone. When unchecked, every matching row
                    // is overwritten.
                    sql.Add(" and isnull(XLXSCLQD_JGCZBID, ' ') = ' ' ");
                }

                // An empty XLXHID or DYDJID selection adds no condition, so the update covers
                // every value of that column within the BJDID and user scope.
                if (!sXLXHID.Equals(""))
                {
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSCLQD_XLXHID", sXLXHID));
                }

                if (!sDYDJID.Equals(""))
                {
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSCLQD_DYDJID", sDYDJID));
                }

                sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                sql.ParamByName("pBJDID").Value = sBJDID;
                // Same comma-wrapped awaiter match as the dropdown queries, so only rows that name
                // the current user are changed.
                sql.ParamByName("pDCLR").Value = "%," + tSession.UserId + ",%";
                db.ExecSQL(sql);


            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                return;
            }
            DialogOperationScript op = new DialogOperationScript(this);
            //返回给父页面需要刷新的控件ClientID
            op.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshClientID"));
            //关闭模式窗口
            op.CloseSelf();
            op.Execute();
        }
        #endregion

        #region btnQX_Click

        /// <summary>
        /// Closes without changing data or refreshing the opener.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            base.CloseWindow();
        }
        #endregion

        #region txtJGCZBSX_OnTextChanged

        /// <summary>
        /// Reloads the structure list using the filter text. The previous selection is kept if it
        /// is still among the results; otherwise the first item is selected.
        /// </summary>
        protected void txtJGCZBSX_OnTextChanged(Object Sender, EventArgs e)
        {
            // Read before the list is cleared so it can be restored afterwards.
            string sJGCZBIDLX = StructureDropDown.SelectedValue.Trim();
            int iRecCount = 0;
            StructureDropDown.ClearItems();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
            sql.Add(" from XLJGCZBML ");
            sql.Add(" where XLJGCZBML_CZBLX = 'A'");
            if (!StructureFilterBox.Text.Trim().Equals(""))
            {
                sql.Add("  and (XLJGCZBML_JGCZBID like :pJGCZB or XLJGCZBML_JGCZBMC like :pJGCZB ) ");
                // The text is wrapped in wildcards, so any ID or name containing it matches.
                sql.ParamByName("pJGCZB").Value = "%" + StructureFilterBox.Text.Trim() + "%";
            }
            sql.Add(" order by XLJGCZBML_JGCZBID");
            DataSet ds = db.OpenDataSet(sql);
            // With no matching rows, the list stays empty and nothing is selected.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string sJGCZBID = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim();
                    string sJGCZBMC = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim();
                    string sJGCZBBBID = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();

                    StructureDropDown.Items.Add(new ListItem(sJGCZBID + "|" + sJGCZBMC + "|" + sJGCZBBBID, sJGCZBID + "|" + sJGCZBBBID));
                    if (sJGCZBIDLX.Equals(sJGCZBID + "|" + sJGCZBBBID))
                    {
                        iRecCount = 1;
                    }
                }

                // Example: a previous value "S1|V2" stays selected when the filter "S" still lists
                // it. A filter "X" that leaves only "X9|V1" selects that first item instead.
                if (1 == iRecCount)
                {
                    StructureDropDown.SelectedValue = sJGCZBIDLX;
                }
                else
                {
                    if (StructureDropDown.ItemsCount >= 1)
                        StructureDropDown.SelectedIndex = 0;
                }
            }

        }
        #endregion
    }
    #region class CLYL_DRYL
    /// <summary>
    /// The public string fields act as filters: a blank one adds no condition, and SetQuerySql
    /// turns the rest into SQL.
    /// </summary>
    [EntityType(Db = "DBERP", Table = "CLYLJSJG", IsWf = false, IsWhr = false, IsAttach = false)]
    public class CLYL_DRYL : EntityObject
    {
        public String sGCID = "";
        public String ProductItemId = "";
        public String sCPWLID = "";
        public String ProductMaterialName = "";
        public String ProductMaterialSpec = "";
        public String sWLID = "";
        public String MaterialName = "";
        public String MaterialSpec = "";
        public String sFromPage = "";

        public override BraraRia.N_MISPRO.Data.SqlBuilder SetQuerySql()
        {

            #region
            SqlBuilder sql = base.SetQuerySql();
            sql.Add("select CLYLJSJG_GCID,CLYLJSJG_CPWLID,");
            // Description of the product material from WL alias a: WL_MC, WL_GG, WL_TZ and WL_CL
            // joined by two spaces, then '|' and WL_JLDW, e.g. "Cu  2.5  T  X|kg". Null parts
            // become a space before trimming.
            sql.Add("rtrim(rtrim(rtrim(rtrim(isnull(a.WL_MC,' '))||'  '||rtrim(isnull(a.WL_GG,' ')))||'  '||rtrim(isnull(a.WL_TZ,' ')))||'  '||rtrim(isnull(a.WL_CL,' ')))||'|'||rtrim(isnull(a.WL_JLDW,' ')) as CPWLXX, ");
            sql.Add("       CLYLJSJG_WLID,");
            // The same description for the CLYLJSJG_WLID material, through alias b.
            sql.Add("rtrim(rtrim(rtrim(rtrim(isnull(b.WL_MC,' '))||'  '||rtrim(isnull(b.WL_GG,' ')))||'  '||rtrim(isnull(b.WL_TZ,' ')))||'  '||rtrim(isnull(b.WL_CL,' ')))||'|'||rtrim(isnull(b.WL_JLDW,' ')) as WLXX,");
            sql.Add("       CLYLJSJG_SL as SL, ");
            sql.Add("       case when isnull(XLXSBJCLWL_BJCLID,' ')=' ' then ' ' else rtrim(XLXSBJCLWL_BJCLID)||'|'||XLXSBJCL_BJCLMC end as BJCL ");
            sql.Add(" from CLYLJSJG ");
            sql.Add("left join WL a on a.WL_WLID=CLYLJSJG_CPWLID ");
            sql.Add("left join WL b on b.WL_WLID=CLYLJSJG_WLID ");
            sql.Add("left join XLXSBJCLWL on XLXSBJCLWL_WLID=CLYLJSJG_WLID ");
            sql.Add("left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
            // Requiring a non-blank XLXSBJCLWL link drops rows whose WLID has none, so that left
            // join filters like an inner join. A WLID linked several times yields one row per
            // link.
            sql.Add(" where CLYLJSJG_GCID=:pGCID and isnull(XLXSBJCLWL_WLID,' ')<>' ' ");
            sql.Add(" and isnull(XLXSBJCLWL_BJCLID,' ')<>' ' ");

            if (!ProductItemId.Equals(""))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereLead("a.WL_PIID", ProductItemId));
            }

            // From the two named list pages, CPWLID must match exactly. From any other sFromPage
            // value, it matches as a substring.
            if (sFromPage.Equals("CLYL_CLYLList") || sFromPage.Equals("CLYLList"))
            {
                if (!sCPWLID.Equals(""))
                {
                    sql.Add(" and CLYLJSJG_CPWLID = :pCPWLID ");
                    sql.ParamByName("pCPWLID").Value = sCPWLID;
                }
            }
            else
            {
                if (!sCPWLID.Equals(""))
                {
                    sql.Add(" and CLYLJSJG_CPWLID like :pCPWLID ");
                    sql.ParamByName("pCPWLID").Value = "%" + sCPWLID+"%";
                }
            }

            // The name, GG and WLID filters are all substring matches, so "2.5" finds a GG value
            // such as "3x2.5".
            if (!ProductMaterialName.Equals(""))
            {
                sql.Add(" and a.WL_MC like :pCPWLMC ");
                sql.ParamByName("pCPWLMC").Value = "%" + ProductMaterialName + "%";
            }

            if (!ProductMaterialSpec.Equals(""))
            {
                sql.Add(" and a.WL_GG like :pCPWLGG ");
                sql.ParamByName("pCPWLGG").Value = "%" + ProductMaterialSpec + "%";
            }

            if (!sWLID.Equals(""))
            {
                sql.Add(" and CLYLJSJG_WLID like :pWLID ");
                sql.ParamByName("pWLID").Value = "%" + sWLID+"%";
            }

            if (!MaterialName.Equals(""))
            {
                sql.Add(" and b.WL_MC like :pWLMC ");
                sql.ParamByName("pWLMC").Value = "%" + MaterialName + "%";
            }

            if (!MaterialSpec.Equals(""))
            {
                sql.Add(" and b.WL_GG like :pWLGG ");
                sql.ParamByName("pWLGG").Value = "%" + MaterialSpec + "%";
            }

            // The two list pages also order by XLXSBJCLWL_BJCLID within each product material;
            // other callers get no BJCLID level in the ordering.
            if (sFromPage.Equals("CLYL_CLYLList") || sFromPage.Equals("CLYLList"))
            {
                sql.Add(" order by CLYLJSJG_GCID,CLYLJSJG_CPWLID,XLXSBJCLWL_BJCLID,CLYLJSJG_WLID ");
            }
            else
                sql.Add(" order by CLYLJSJG_GCID,CLYLJSJG_CPWLID,CLYLJSJG_WLID ");

            // GCID is always bound and is always an equality condition, so every query is limited
            // to a single GCID value.
            sql.ParamByName("pGCID").Value = sGCID;

            return sql;
            #endregion
        }

        public override bool Querying(BraraRia.N_MISPRO.Data.SqlBuilder sql)
        {
            // Columns and rows are cleared before the base query runs, so each call starts from an
            // empty Entites table.
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);

        }

    }

    /// <summary>
    /// Bare mapping of XLXSCLWLYL in DBERP. Its Umid 100860014 is the same value the page above
    /// sets as UMID.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSCLWLYL", Umid = 100860014, IsWorkFlow = false)]
    public class CLYL_DRYL2 : EntityManager
    {
        public CLYL_DRYL2()
        {

        }
    }

    #endregion
}

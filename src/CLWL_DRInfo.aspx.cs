/*
 * A pop-up page imports material IDs into the XLXSBJCLWL table, and the same file declares a
 * column-mapped entity for XLXSCLQD and a plain key holder. On the first request, Page_Load
 * configures the base card, disables every master toolbar button and fills a plant list and two
 * category lists. The confirm handler checks that all three lists have a selection and then runs
 * one INSERT…SELECT. That statement copies the distinct material IDs found in CLYLJSJG for the
 * chosen plant and categories, skipping any ID that XLXSBJCLWL already holds, and the window then
 * closes. The page builds the insert itself rather than going through the entity or the key class.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Control;
using BraraRia.N_PUBLIC.TreeView;
using BraraRia.N_COMPRESS;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.Service;
using BraraRia.N_WORKFLOW.DAO;
using BraraRia.N_WORKFLOW.Util;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Maps to table XLXSCLQD in DBERP with Umid 100860014 and IsWorkFlow false. The class body is
    /// empty, and CLYL derives from it to add the column-mapped properties.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSCLQD", Umid = 100860014, IsWorkFlow = false)]
    public class CableQuoteItemTable : EntityManager
    {
    }

    /// <summary>
    /// Every property is a plain field wrapper whose ColumnMap ties it to a database field and a
    /// control name. Model, spec, standard and voltage level are marked IsKey. Each of those four
    /// has an OLD_ twin of the same length that allows null and has PrintVisible false.
    /// </summary>
    public class CLYL : CableQuoteItemTable
    {
        private string _XLXSCLQD_BJDID;
        [ColumnMap(DbField = "XLXSCLQD_BJDID", CtrlName = "txtBJDID", Type = FieldType.String, DbTitle = "报价单ID", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 40)]
        public string QuoteId
        {
            get { return _XLXSCLQD_BJDID; }
            set { _XLXSCLQD_BJDID = value; }
        }
        private string _XLXSCLQD_XLXHID;
        /// <summary>
        /// Model, spec and standard are keys that do not allow null and default to an empty string.
        /// </summary>
        [ColumnMap(DbField = "XLXSCLQD_XLXHID", CtrlName = "cbxXLXHID", Type = FieldType.String, DbTitle = "型号", DefaultValue = "",
        IsAllowNull = false, IsKey = true, Length = 40)]
        public string ModelId
        {
            get { return _XLXSCLQD_XLXHID; }
            set { _XLXSCLQD_XLXHID = value; }
        }
        private string _OLD_XLXSCLQD_XLXHID;
        [ColumnMap(DbField = "OLD_XLXSCLQD_XLXHID", CtrlName = "txtOLD_XLXHID", Type = FieldType.String, DbTitle = "原型号", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 40, PrintVisible = false)]
        public string OldModelId
        {
            get { return _OLD_XLXSCLQD_XLXHID; }
            set { _OLD_XLXSCLQD_XLXHID = value; }
        }
        private string _XLXSCLQD_XLGGID;
        [ColumnMap(DbField = "XLXSCLQD_XLGGID", CtrlName = "txtXLGGID", Type = FieldType.String, DbTitle = "规格", DefaultValue = "",
        IsAllowNull = false, IsKey = true, Length = 60)]
        public string SpecId
        {
            get { return _XLXSCLQD_XLGGID; }
            set { _XLXSCLQD_XLGGID = value; }
        }
        private string _OLD_XLXSCLQD_XLGGID;
        [ColumnMap(DbField = "OLD_XLXSCLQD_XLGGID", CtrlName = "txtOLD_XLGGID", Type = FieldType.String, DbTitle = "原规格", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 60, PrintVisible = false)]
        public string OldSpecId
        {
            get { return _OLD_XLXSCLQD_XLGGID; }
            set { _OLD_XLXSCLQD_XLGGID = value; }
        }
        private string _XLXSCLQD_XLBZID;
        [ColumnMap(DbField = "XLXSCLQD_XLBZID", CtrlName = "cbxXLBZID", Type = FieldType.String, DbTitle = "标准", DefaultValue = "",
        IsAllowNull = false, IsKey = true, Length = 10)]
        public string StandardId
        {
            get { return _XLXSCLQD_XLBZID; }
            set { _XLXSCLQD_XLBZID = value; }
        }
        private string _OLD_XLXSCLQD_XLBZID;
        [ColumnMap(DbField = "OLD_XLXSCLQD_XLBZID", CtrlName = "txtOLD_XLBZID", Type = FieldType.String, DbTitle = "原标准", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OldStandardId
        {
            get { return _OLD_XLXSCLQD_XLBZID; }
            set { _OLD_XLXSCLQD_XLBZID = value; }
        }
        private string _XLXSCLQD_DYDJID;
        /// <summary>
        /// This key differs from the other three: it allows null and defaults to a single space
        /// instead of an empty string.
        /// </summary>
        [ColumnMap(DbField = "XLXSCLQD_DYDJID", CtrlName = "cbxDYDJID", Type = FieldType.String, DbTitle = "电压等级", DefaultValue = " ",
        IsAllowNull = true, IsKey = true, Length = 20)]
        public string VoltageLevelId
        {
            get { return _XLXSCLQD_DYDJID; }
            set { _XLXSCLQD_DYDJID = value; }
        }
        private string _OLD_XLXSCLQD_DYDJID;
        [ColumnMap(DbField = "OLD_XLXSCLQD_DYDJID", CtrlName = "txtOLD_DYDJID", Type = FieldType.String, DbTitle = "原电压等级", DefaultValue = " ",
        IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OldVoltageLevelId
        {
            get { return _OLD_XLXSCLQD_DYDJID; }
            set { _OLD_XLXSCLQD_DYDJID = value; }
        }
        private string _XLXSCLQD_JGCZBID;
        [ColumnMap(DbField = "XLXSCLQD_JGCZBID", CtrlName = "txtJGCZBID", Type = FieldType.String, DbTitle = "结构尺重表号", DefaultValue = "",
        IsAllowNull = false, IsKey = false, Length = 10)]
        public string StructWeightTableId
        {
            get { return _XLXSCLQD_JGCZBID; }
            set { _XLXSCLQD_JGCZBID = value; }
        }
        private string _XLXSCLQD_JGCZBBBID;
        [ColumnMap(DbField = "XLXSCLQD_JGCZBBBID", CtrlName = "txtJGCZBBBID", Type = FieldType.String, DbTitle = "结构尺重表版本号", DefaultValue = "",
        IsAllowNull = false, IsKey = false, Length = 10)]
        public string StructWeightTableVersionId
        {
            get { return _XLXSCLQD_JGCZBBBID; }
            set { _XLXSCLQD_JGCZBBBID = value; }
        }
        private string _XLXSCLQD_CPMLID;
        /// <summary>
        /// Length 2, not nullable, and defaulting to a single space, like the voltage level key.
        /// </summary>
        [ColumnMap(DbField = "XLXSCLQD_CPMLID", CtrlName = "cbxCPMLID", Type = FieldType.String, DbTitle = "产品目录", DefaultValue = " ",
        IsAllowNull = false, IsKey = false, Length = 2)]
        public string ProductCategoryId
        {
            get { return _XLXSCLQD_CPMLID; }
            set { _XLXSCLQD_CPMLID = value; }
        }
        private string _XLXSCLQD_WPID;
        [ColumnMap(DbField = "XLXSCLQD_WPID", CtrlName = "txtWPID", Type = FieldType.String, DbTitle = "流程状态", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 4)]
        public string FlowStatusId
        {
            get { return _XLXSCLQD_WPID; }
            set { _XLXSCLQD_WPID = value; }
        }
        private string _XLXSCLQD_WLID;
        [ColumnMap(DbField = "XLXSCLQD_WLID", CtrlName = "txtXLWLID", Type = FieldType.String, DbTitle = "物料编码", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 20)]
        public string MaterialId
        {
            get { return _XLXSCLQD_WLID; }
            set { _XLXSCLQD_WLID = value; }
        }
        private string _WL_MC;
        /// <summary>
        /// These material fields use the WL_ field prefix instead of the XLXSCLQD_ prefix used by
        /// the other columns.
        /// </summary>
        [ColumnMap(DbField = "WL_MC", CtrlName = "txtWLMC", Type = FieldType.String, DbTitle = "物料名称", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 80)]
        public string MaterialName
        {
            get { return _WL_MC; }
            set { _WL_MC = value; }
        }
        private string _WL_GG;
        [ColumnMap(DbField = "WL_GG", CtrlName = "txtWLGG", Type = FieldType.String, DbTitle = "规格型号", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 80)]
        public string MaterialSpec
        {
            get { return _WL_GG; }
            set { _WL_GG = value; }
        }
        private string _WL_TZ;
        [ColumnMap(DbField = "WL_TZ", CtrlName = "txtWLTZ", Type = FieldType.String, DbTitle = "图号", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 50)]
        public string DrawingNo
        {
            get { return _WL_TZ; }
            set { _WL_TZ = value; }
        }
        private string _WL_CL;
        [ColumnMap(DbField = "WL_CL", CtrlName = "txtWLCL", Type = FieldType.String, DbTitle = "材质", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 30)]
        public string MaterialQuality
        {
            get { return _WL_CL; }
            set { _WL_CL = value; }
        }
        private string _WL_JLDW;
        [ColumnMap(DbField = "WL_JLDW", CtrlName = "txtJLDW", Type = FieldType.String, DbTitle = "计量单位", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 8)]
        public string MeasureUnit
        {
            get { return _WL_JLDW; }
            set { _WL_JLDW = value; }
        }
        private string _XLXSCLQD_GCID;
        [ColumnMap(DbField = "XLXSCLQD_GCID", CtrlName = "cbxGCID", Type = FieldType.String, DbTitle = "工厂", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 4)]
        public string PlantId
        {
            get { return _XLXSCLQD_GCID; }
            set { _XLXSCLQD_GCID = value; }
        }
        private string _XLXSCLQD_BZ;
        [ColumnMap(DbField = "XLXSCLQD_BZ", CtrlName = "txtBZ", Type = FieldType.String, DbTitle = "备注", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 250)]
        public string Remark
        {
            get { return _XLXSCLQD_BZ; }
            set { _XLXSCLQD_BZ = value; }
        }
        private string _XLXSCLQD_WHR;
        [ColumnMap(DbField = "XLXSCLQD_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 30)]
        public string MaintainerName
        {
            get { return _XLXSCLQD_WHR; }
            set { _XLXSCLQD_WHR = value; }
        }
        private string _XLXSCLQD_WHRID;
        [ColumnMap(DbField = "XLXSCLQD_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string MaintainerId
        {
            get { return _XLXSCLQD_WHRID; }
            set { _XLXSCLQD_WHRID = value; }
        }
        private string _XLXSCLQD_WHSJ;
        /// <summary>
        /// The mapping declares FieldType.DateTime with length 8, but the property itself is typed
        /// as string.
        /// </summary>
        [ColumnMap(DbField = "XLXSCLQD_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 8)]
        public string MaintainTime
        {
            get { return _XLXSCLQD_WHSJ; }
            set { _XLXSCLQD_WHSJ = value; }
        }
    }

    /// <summary>
    /// The dialog's own confirm and cancel buttons drive all the work, since Page_Load turns off
    /// the master card's standard buttons.
    /// </summary>
    public class CLWL_DRInfo : SingleCardBase
    {
        protected System.Web.UI.WebControls.Table ResultTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel MaterialNameLabel;
        protected gtComboBox PlantDropDown;
        protected gtLabel GtLabel1;
        protected gtCheckedDropDownList ProductCategoryDropDown;
        protected gtLabel GtLabel2;
        protected gtCheckedDropDownList MaterialCategoryDropDown;

        /// <summary>
        /// This entity is handed to the base as CurEntity, but the import writes through direct SQL
        /// and never reads or fills it.
        /// </summary>
        private CableMaterialImport entity = new CableMaterialImport();
        /// <summary>
        /// The new modifier hides the inherited Master and casts Page.Master. The cast throws
        /// InvalidCastException if the page runs under a master of any other type.
        /// </summary>
        new public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)Page.Master;
            }
        }

        /// <summary>
        /// The identity, size, entity and button flags are set on every request, ahead of InitPage.
        /// Only the list filling is limited to the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860013;
            UMName = "线缆销售报价材料物料";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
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
            // The lists are filled only on the first request, so a postback from the confirm
            // button keeps the user's selections instead of reloading fresh items.
            if (!IsPostBack)
            {
                InitControl();
            }
        }
        private void InitControl()
        {
            // ISNULL maps a null GC_TYBZ to a space, so only plants explicitly flagged 'Y' are
            // left out; plants with null or other flags appear.
            TComboBox.SetComboBox("DBERP", PlantDropDown, "select GC_GCID,GC_GCMC from GC where 1=1 and ISNULL(GC_TYBZ,' ')<>'Y' order by GC_GCID ", false);
            // Both category lists are cleared and then filled from one query, so they always offer
            // identical items. One filters the product material and the other filters the
            // component material.
            ProductCategoryDropDown.ClearItems();
            MaterialCategoryDropDown.ClearItems();

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            // The same exclusion rule as the plant query applies here, keeping PL rows whose
            // PL_TYBZ is not 'Y'.
            sql.Add("select PL_PIID,PL_MC from PL where 1=1 and ISNULL(PL_TYBZ,' ')<>'Y' ");
            sql.Add(" order by PL_PIID ");
            DataSet ds = database.OpenDataSet(sql);
            // Each PL row becomes one item in each list, with the trimmed PL_MC as the text and
            // the trimmed PL_PIID as the value. If the query returns no rows, both lists stay
            // empty and the confirm handler will always stop at the category check.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ProductCategoryDropDown.Items.Add(new ListItem(ds.Tables[0].Rows[i]["PL_MC"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["PL_PIID"].ToString().Trim()));
                MaterialCategoryDropDown.Items.Add(new ListItem(ds.Tables[0].Rows[i]["PL_MC"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["PL_PIID"].ToString().Trim()));
            }

        }
        /// <summary>
        /// The three checks run in order and stop at the first empty selection, so the user sees at
        /// most one message per click. No SQL runs unless plant, product category and material
        /// category are all chosen.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            if (PlantDropDown.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("工厂不允许为空！");
                return;
            }
            if (ProductCategoryDropDown.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("产品物料类别不允许为空！");
                return;
            }
            if (MaterialCategoryDropDown.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("材料物料类别不允许为空！");
                return;
            }

            // The whole import is one INSERT…SELECT executed once. Rows are copied inside the
            // database, and nothing is looped over in the page.
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            sql.Add(" insert into XLXSBJCLWL(XLXSBJCLWL_WLID, XLXSBJCLWL_BJCLID, XLXSBJCLWL_BZ, ");
            sql.Add(" XLXSBJCLWL_WHRID, XLXSBJCLWL_WHR, XLXSBJCLWL_WHSJ) ");
            // Only the material ID comes from the query. The BJCLID and BZ columns get empty
            // strings, and the maintainer fields come from the bound parameters.
            sql.Add(" select  WLID,'','',:pWHRID,:pWHR,:pWHSJ ");
            sql.Add(" from ");
            sql.Add(" ( ");
            // DISTINCT collapses repeats, because one material can appear in CLYLJSJG under
            // several product materials. Without it, the same ID would be inserted more than once
            // in a single run.
            sql.Add(" select distinct  CLYLJSJG_WLID as WLID ");
            // WL is joined twice. Alias a is the product material (CLYLJSJG_CPWLID), and alias b
            // is the component material (CLYLJSJG_WLID), so each can be filtered by its own
            // category.
            sql.Add(" from CLYLJSJG,WL a,WL b ");
            sql.Add(" where CLYLJSJG_GCID=:pGCID ");
            sql.Add(" and a.WL_WLID=CLYLJSJG_CPWLID ");
            // The category conditions come from CMISproDataBase.GetWhereLead and are added as SQL
            // text built from the selected value. The plant and maintainer values, by contrast,
            // are bound parameters.
            sql.Add(" and " + CMISproDataBase.GetWhereLead("a.WL_PIID", ProductCategoryDropDown.SelectedValue.Trim()));
            sql.Add(" and b.WL_WLID=CLYLJSJG_WLID ");
            sql.Add(" and " + CMISproDataBase.GetWhereLead("b.WL_PIID", MaterialCategoryDropDown.SelectedValue.Trim()));
            sql.Add(" ) c ");
            // This clause skips IDs already in XLXSBJCLWL, so repeat imports only add new ones.
            // For example, if the subquery yields W1 and W2 and W1 is already stored, only W2 is
            // inserted.
            sql.Add(" where not exists ");
            sql.Add(" ( ");
            sql.Add(" select 1 ");
            sql.Add(" from XLXSBJCLWL ");
            sql.Add(" where XLXSBJCLWL_WLID=WLID ");
            sql.Add(" ) ");
            // The maintainer ID and name come from the session, and the timestamp is the web
            // server's current local time, not the database clock.
            sql.ParamByName("pWHRID").Value = tSession.UserId;
            sql.ParamByName("pWHR").Value = tSession.UserName;
            sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
            sql.ParamByName("pGCID").Value = PlantDropDown.SelectedValue.Trim();
            database.ExecSQL(sql);

            // The completion message and close happen whenever ExecSQL returns, including when
            // zero rows were inserted.
            ShowMessage("导入完成！");
            CloseWindow();
        }

        /// <summary>
        /// Cancel closes the window without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Holds the four key values that CLYL marks with IsKey (model, spec, standard, voltage level),
    /// plus the WFID, WFINST and WPID values. Nothing in the shown pages sets or reads it.
    /// </summary>
    public class CLYLKey
    {
        private string m_xlxhid;
        public string KeyModelId
        {
            get { return m_xlxhid; }
            set { m_xlxhid = value; }
        }
        private string m_xlggid;
        public string KeySpecId
        {
            get { return m_xlggid; }
            set { m_xlggid = value; }
        }
        private string m_xlbzid;
        public string KeyStandardId
        {
            get { return m_xlbzid; }
            set { m_xlbzid = value; }
        }
        private string m_dydjid;
        public string KeyVoltageLevelId
        {
            get { return m_dydjid; }
            set { m_dydjid = value; }
        }
        private string m_wfid;
        public string WFID
        {
            get { return m_wfid; }
            set { m_wfid = value; }
        }
        /// <summary>
        /// WFINST is stored as a double, while every other member here is a string.
        /// </summary>
        private double m_wfinst;
        public double WFINST
        {
            get { return m_wfinst; }
            set { m_wfinst = value; }
        }
        private string m_wpid;
        public string WPID
        {
            get { return m_wpid; }
            set { m_wpid = value; }
        }
    }
}

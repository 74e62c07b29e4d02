/*
 * Edits one row of XLXSJGBDXKCB, keyed by a model id picked in a combo box and a numeric core
 * structure value, together with an expanded structure value. The base card class drives loading
 * and saving; this page supplies the row key, stamps the session user and time, and rejects
 * structure values that are not above 0 or are unchanged. After each save it writes expanded
 * divided by original structure into XLXSJGBDXKCB_KCXS. Two hidden fields carry the key of the
 * last loaded or saved row across postbacks, because the visible key fields can be edited.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    using BraraRia.N_MODEL.Page;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPRO.Caching;
    using BraraRia.N_CONTROL;


	public class ModelMappingInfo : SingleCardBase
	{
        protected gtLabel GtLabel7;
        protected gtComboBox ModelComboBox;
        protected gtLabel GtLabel43;
        protected gtTextBox StructureTextBox;
        protected gtLabel GtLabel1;
        protected gtTextBox ExpandedStructureTextBox;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel3;
        protected gtDateTime WriteTime;
        protected HiddenField txtWHRID;
        /// <summary>
        /// With txtOLDXXJGID, keeps the model id and structure of the row as last loaded or saved,
        /// so a postback can reload that row even after the user has typed new key values.
        /// </summary>
        protected HiddenField OldModelId;
        protected HiddenField txtOLDXXJGID;

        private DXKCBEntity entity = new DXKCBEntity();

        public MasterSingleCard Master { get { return (MasterSingleCard)this.Page.Master; } }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860038;
            UMName = "报价单型号加点对照表";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 300;
            PageWidth = 400;

            this.Master.EnableAttachBtn = false;//浏览模式下的"附件"按钮
            InitPage();  // 页面初始化
        }

        /// <summary>
        /// 记录显示实体对象。
        /// 记录集查询后，查询数据量不为 0 时，首次加载记录要自动调用，以后不被调用。
        /// 每个具体实体中需要增加该方法的具体实现。
        /// </summary>
        protected override void LoadRecord()
        {
            // The first request takes the row key from the page parameters; later postbacks take
            // it from the hidden fields, not from the editable combo box and text box.
            if (this.IsPostBack == false)
            {
                CurEntity.Param.Add("XLXSJGBDXKCB_XLXHID", PageParam.GetRTrimString("XLXSJGBDXKCB_XLXHID"));
                CurEntity.Param.Add("XLXSJGBDXKCB_XXJGID", PageParam.GetRTrimString("XLXSJGBDXKCB_XXJGID"));
            }
            else
            {
                CurEntity.Param.Add("XLXSJGBDXKCB_XLXHID", OldModelId.Value.Trim());
                CurEntity.Param.Add("XLXSJGBDXKCB_XXJGID", txtOLDXXJGID.Value.Trim());
            }

            base.LoadRecord();

            // Records the key of the row just loaded so the next postback finds the same row.
            OldModelId.Value = ModelComboBox.SelectedValue.Trim();
            txtOLDXXJGID.Value = StructureTextBox.Text.Trim();
        }

        /// <summary>
        /// 具体的记录实体对象的新建动作。
        /// 每个具体的记录实体对象可以增加该方法的具体实现。
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            WriteTime.Value = CMISproConvert.ConvertTime(DateTime.Now);

            // A new row has no stored key yet, so the hidden key fields are emptied.
            OldModelId.Value = "";
            txtOLDXXJGID.Value = "";
        }


        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            WriteTime.Value = CMISproConvert.ConvertTime(DateTime.Now);
            // The copy keeps model and structure but must get a new expanded structure, which
            // DataLogicValid then requires.
            ExpandedStructureTextBox.Text = "";
        }


        /// <summary>
        /// 检查是否满足对当前数据进行保存所需的所有逻辑性条件。
        /// 在保存前需要调用该方法， 你可以在该方法中增加验证的代码。
        /// </summary>
        protected override bool DataLogicValid()
        {
            string xxjgid = StructureTextBox.Text.Trim();
            string kchxxjgid = ExpandedStructureTextBox.Text.Trim();
            //逻辑检核
            #region 逻辑检核
            if (string.IsNullOrEmpty(kchxxjgid))
            {
                ShowMessage("扩充后芯线结构不允许为空！");
                return false;
            }

            double xlxhGG = 0;
            double xlxhGGH = 0;
            xlxhGG = CMISproConvert.StrToFloat(xxjgid, 0);
            xlxhGGH = CMISproConvert.StrToFloat(kchxxjgid, 0);

            // Both values must convert to numbers above 0 and differ: for example 4 and 6 pass,
            // while 4 and 4 are refused by the equality check.
            if (xlxhGG <= 0)
            {
                ShowMessage("芯线结构仅能填写数值！");
                return false;
            }
            if (xlxhGGH <= 0)
            {
                ShowMessage("扩充后芯线结构仅能填写数值！");
                return false;
            }
            if (xlxhGG == xlxhGGH)
            {
                ShowMessage("扩充后芯线结构与扩充前芯线结构一致不允许保存！");
                return false;
            }
            #endregion //逻辑检核
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            // Maintainer and time are stamped again on every save, so an edit records who saved
            // last rather than who created the row.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            WriteTime.Value = CMISproConvert.ConvertTime(DateTime.Now);

            base.BeforeSave(db, ref ActionIsDone);
        }


        protected override void SetControlState()
        {
            base.SetControlState();
            // Maintainer and time stay disabled in every state, so they change only through the
            // code that sets them from the session.
            txtWHR.Enabled = false;
            WriteTime.Enabled = false;
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The saved values become the new stored key, since an edit may have changed model or
            // structure.
            OldModelId.Value = ModelComboBox.SelectedValue.Trim();
            txtOLDXXJGID.Value = StructureTextBox.Text.Trim();
            // The factor is expanded divided by original structure, rounded to 6 places: structure
            // 3 and expanded 4 store 1.333333. The checks in DataLogicValid keep the divisor above
            // 0.
            double yXXJG =CMISproConvert.StrToFloat(StructureTextBox.Text.Trim());
            double xXXJG =CMISproConvert.StrToFloat(ExpandedStructureTextBox.Text.Trim());
            // The update is matched by the same model id and structure that the row was just saved
            // under.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder m_sql1 = new SqlBuilder(db);
            m_sql1.Clear();
            m_sql1.Add(" update XLXSJGBDXKCB set XLXSJGBDXKCB_KCXS=:pKCXS where XLXSJGBDXKCB_XLXHID=:pXLXHID and XLXSJGBDXKCB_XXJGID=:pXXJGID ");
            m_sql1.ParamByName("pKCXS").Value =NumberUtils.RoundX((xXXJG / yXXJG), 6);
            m_sql1.ParamByName("pXLXHID").Value =ModelComboBox.SelectedValue.Trim(); 
            m_sql1.ParamByName("pXXJGID").Value = StructureTextBox.Text.Trim();
            db.ExecSQL(m_sql1);

            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Fills the model combo box with every model whose XLXHB_TYBZ is not 'Y', a null value
        /// counting as 'N'; the model id serves as both value and text, sorted by id.
        /// </summary>
        protected override void SetComboxItems()
        {
            //绑定型号combox
            TComboBox.SetComboBox("DBERP", ModelComboBox, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);

            base.SetComboxItems();
        }

    }

}

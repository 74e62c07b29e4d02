/*
 * Holds a single-record card page that pairs an original quote product with its revised
 * counterpart: model, specification, standard and voltage level on one side, and the XD-prefixed
 * controls on the other. Page_Load sets the module settings and calls InitPage. The base page then
 * calls the overrides here to load the record by request number and sequence, stamp the maintainer
 * and time, validate, fill the drop-downs and save. Validation rejects a revision identical to the
 * original and any duplicate original product. The change handlers copy each original value into
 * its revised field while that field is still empty.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace BraraRia.CableSalesQuote
{
    public class BJCPXDInfo : N_MODEL.Page.SingleCardBase
    {
        protected N_CONTROL.gtLabel GtLabel3;
        protected N_CONTROL.gtComboBox cbxXLXHID;
        protected N_CONTROL.gtLabel GtLabel1;
        protected N_CONTROL.gtComboBox cbxXDXLXHID;
        protected N_CONTROL.gtLabel GtLabel11;
        protected N_CONTROL.gtTextBox txtXLGGID;
        protected N_CONTROL.gtLabel GtLabel2;
        protected N_CONTROL.gtTextBox txtXDXLGGID;
        protected N_CONTROL.gtLabel GtLabel8;
        protected N_CONTROL.gtComboBox cbxST;
        protected N_CONTROL.gtLabel GtLabel7;
        protected N_CONTROL.gtComboBox cbxXDST;
        protected N_CONTROL.gtLabel GtLabel9;
        protected N_CONTROL.gtComboBox cbxDYDJ;
        protected N_CONTROL.gtLabel GtLabel10;
        protected N_CONTROL.gtComboBox cbxXDDYDJ;
        protected N_CONTROL.gtLabel GtLabel4;
        protected N_CONTROL.gtTextBox txtBZ;
        protected N_CONTROL.gtLabel GtLabel5;
        protected N_CONTROL.gtTextBox txtWHR;
        protected N_CONTROL.gtLabel GtLabel6;
        protected N_CONTROL.gtDateTime datWHSJ;
        protected N_CONTROL.gtNumTextBox txtXH;
        protected N_CONTROL.gtNumTextBox txtBJDXH;
        protected HiddenField txtSQDH;
        protected HiddenField txtWHRID;
        protected HiddenField txtDZSC;

        /// <summary>
        /// Passed to the base class as CurEntity in Page_Load; LoadRecord puts the key values into
        /// its Param collection before the base load runs.
        /// </summary>
        private QuoteProductRevisionEntity entity = new QuoteProductRevisionEntity();

        /// <summary>
        /// 转换Master格式
        /// </summary>
        public new N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These module and size settings are all assigned before InitPage is called.
            UMID = 100860097; UMName = "报价产品修订";
            CurMaster = Master; CurEntity = entity; PageHeight = 400; PageWidth = 500;
            InitPage();
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters. On postbacks it is read
            // back from the hidden request number and the numeric sequence box, which
            // Master_BeforeSaveAction fills for a new record.
            if (!IsPostBack)
            {
                //编号用来判断编辑,(组装windows中的页面增加时涉及表头仅需指定parm中参数（表头不为主键）来添加)
                this.entity.Param.Add("XLXSBJYLZDMX_SQDH", PageParam.GetRTrimString("XLXSBJYLZDMX_SQDH"));
                this.entity.Param.Add("XLXSBJYLZDMX_XH", PageParam.GetRTrimString("XLXSBJYLZDMX_XH"));
            }
            else
            {
                //编号用来判断编辑,(组装windows中的页面增加时涉及表头仅需指定parm中参数（表头不为主键）来添加)
                this.entity.Param.Add("XLXSBJYLZDMX_SQDH", txtSQDH.Value.Trim());
                this.entity.Param.Add("XLXSBJYLZDMX_XH", this.txtXH.Value);
            }
            base.LoadRecord();

        }

        /// <summary>
        /// 启动新页面后触发
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // Stamps the current user's name and id, the current time and a DZSC flag of "N" onto
            // the new record.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            this.txtDZSC.Value = "N";
        }

        /// <summary>
        /// 复制页面
        /// </summary>
        protected override void OnCopyRecorder()
        {
            // Applies the same stamping as OnNewRecorder, but after the base copy, so these values
            // replace whatever the copy brought over.
            base.OnCopyRecorder();
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            this.txtDZSC.Value = "N";
        }

        /// <summary>
        /// 数据库有效性验证，此方法只能用于操作提示信息与属性设置提示信息的公告，禁用用于业务提示
        /// </summary>
        /// <returns>是否能否通过验证，true:数据有效;false:数据库验证无效</returns>
        protected override bool DataLogicValid()
        {
            // Rejects the record only when all four pairs match after trimming. For example, the
            // same model, the same spec "3x2.5", the same standard and the same voltage on both
            // sides gives the message and false. If any one pair differs, the check falls through
            // to the duplicate check.
            if (cbxXLXHID.SelectedValue.Trim().Equals(cbxXDXLXHID.SelectedValue.Trim()) && this.txtXLGGID.Text.Trim().Equals(this.txtXDXLGGID.Text.Trim()))
            {
                if (cbxST.SelectedValue.Trim().Equals(cbxXDST.SelectedValue.Trim()) && cbxDYDJ.SelectedValue.Trim().Equals(cbxXDDYDJ.SelectedValue.Trim()))
                {
                    ShowMessage("修订后产品不允许和修订前产品相同！");
                    return false;
                }
            }
            // The duplicate key is the original model, spec, standard and voltage among rows with
            // request number '0000000000', the value Master_BeforeSaveAction writes. In Edit the
            // current sequence is excluded so a record does not clash with itself; the else
            // branch, used in the other states, checks every such row. The revised fields are not
            // part of this check.
            if (ControlState == TControlState.Edit)
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH='0000000000' and XLXSBJYLZDMX_BJDXLXHID='{0}' and XLXSBJYLZDMX_BJDXLGGID='{1}' and XLXSBJYLZDMX_BJDXLBZID='{2}' and XLXSBJYLZDMX_BJDDYDJID='{3}' and XLXSBJYLZDMX_XH<>{4}",
                    SqlText(this.cbxXLXHID.SelectedValue.Trim()), SqlText(this.txtXLGGID.Text.Trim()), SqlText(cbxST.SelectedValue.Trim()), SqlText(cbxDYDJ.SelectedValue.Trim()), this.txtXH.Value)))
                {
                    ShowMessage("已存在型号、规格、标准、电压等级相同的记录，不允许重复登记！");
                    return false;
                }
            }
            else
            {

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH='0000000000' and XLXSBJYLZDMX_BJDXLXHID='{0}' and XLXSBJYLZDMX_BJDXLGGID='{1}' and XLXSBJYLZDMX_BJDXLBZID='{2}' and XLXSBJYLZDMX_BJDDYDJID='{3}'",
                    SqlText(this.cbxXLXHID.SelectedValue.Trim()), SqlText(this.txtXLGGID.Text.Trim()), SqlText(cbxST.SelectedValue.Trim()), SqlText(cbxDYDJ.SelectedValue.Trim()))))
                {
                    ShowMessage("已存在型号、规格、标准、电压等级相同的记录，不允许重复登记！");
                    return false;
                }
            }
            // The base validation runs only when both checks above pass.
            return base.DataLogicValid();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b. A null argument would throw, so callers pass trimmed strings.
        /// </summary>
        private static string SqlText(string value)
        {
            return value.Replace("'", "''");
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// 保存前的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            //新增
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                // Add and Copy give the record the fixed request number, the "N" flag and the next
                // sequence, computed as the highest existing sequence for that request number plus
                // one (a max of 41 gives 42). BJDXH is set to the same sequence. Edit keeps the
                // existing key.
                this.txtSQDH.Value = "0000000000";
                this.txtDZSC.Value = "N";
                this.txtXH.Value = (double)(CMISproDataBase.GetMaxXH("DBERP", "XLXSBJYLZDMX", "XLXSBJYLZDMX_XH", "XLXSBJYLZDMX_SQDH ='0000000000'") + 1);
                this.txtBJDXH.Value = this.txtXH.Value;
            }

            // The maintainer and time are refreshed on every save, edits included, before the base
            // save action runs.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            return base.Master_BeforeSaveAction(sender, e);
        }

        /// <summary>
        /// 运行保存前的命令（使用 EntityManager.ExecNonquerySQL(db, ref ActionIsDone, "具体Sql语句");）
        /// </summary>
        /// <param name="db">数据库连接</param>
        /// <param name="ActionIsDone">运行是否成功(由于是直接在当前事务中执行数据操作指令，分配 true)</param>
        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);


        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // Maintainer and time are disabled after the base sets the control state, because this
            // code fills them rather than the user.
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;
        }

        /// <summary>
        /// 运行保存后的命令（使用 EntityManager.ExecNonquerySQL(db, ref ActionIsDone, "具体Sql语句");）
        /// </summary>
        /// <param name="db">数据库连接</param>
        /// <param name="ActionIsDone">运行是否成功(由于是直接在当前事务中执行数据操作指令，分配 true)</param>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// 保存记录后的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            return base.Master_AfterSaveAction(sender, e);
        }



        /// <summary>
        /// 运行删除后的命令  
        /// </summary>
        /// <param name="db">数据库连接</param>
        /// <param name="ActionIsDone">运行是否成功(由于是直接在当前事务中执行数据操作指令，分配 true)</param>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {          
            base.AfterDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 设置下拉框
        /// </summary>
        protected override void SetComboxItems()
        {
            // In Browse, each combo is rebuilt with a single item whose text and value are its
            // selected value, so the full lists are not queried.
            if (ControlState == TControlState.Browse)
            {
                this.cbxXLXHID.ClearItems();
                this.cbxXLXHID.Items.Add(new ListItem(this.cbxXLXHID.SelectedValue.Trim(), this.cbxXLXHID.SelectedValue.Trim()));

                cbxDYDJ.ClearItems();                
                cbxDYDJ.Items.Add(new ListItem(cbxDYDJ.SelectedValue.Trim(), cbxDYDJ.SelectedValue.Trim()));

                this.cbxXDXLXHID.ClearItems();
                this.cbxXDXLXHID.Items.Add(new ListItem(this.cbxXDXLXHID.SelectedValue.Trim(), this.cbxXDXLXHID.SelectedValue.Trim()));

                cbxXDDYDJ.ClearItems();                
                cbxXDDYDJ.Items.Add(new ListItem(cbxXDDYDJ.SelectedValue.Trim(), cbxXDDYDJ.SelectedValue.Trim()));

                // The standard combos are instead looked up by their selected id, so the single
                // item carries the standard's name rather than its id.
                TComboBox.SetComboBox("DBERP", this.cbxST, string.Format("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where XLBZ_XLBZID='{0}' order by XLBZ_PX,XLBZ_XLBZID",
                     SqlText(this.cbxST.SelectedValue.Trim())), false);

                TComboBox.SetComboBox("DBERP", this.cbxXDST, string.Format("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where XLBZ_XLBZID='{0}' order by XLBZ_PX,XLBZ_XLBZID",
                     SqlText(this.cbxXDST.SelectedValue.Trim())), false);

            }
            else
            {
                // In other states the full lists are loaded. Rows whose TYBZ is 'Y' are excluded,
                // with a null TYBZ treated as 'N'. The original and revised combos share the same
                // source query.
                TComboBox.SetComboBox("DBERP", this.cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);           
                TComboBox.SetComboBox("DBERP", this.cbxXDXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);

                // Voltage levels are ordered by their XH column, not by id.
                TComboBox.SetComboBox("DBERP", this.cbxDYDJ, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", false);
                TComboBox.SetComboBox("DBERP", this.cbxXDDYDJ, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", false);

                TComboBox.SetComboBox("DBERP", this.cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", false);
                TComboBox.SetComboBox("DBERP", this.cbxXDST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", false); 
            }

            // The base method runs after the items are set.
            base.SetComboxItems();
        }

        /// <summary>
        /// Fills the revised model only while it is empty; once the revised model has a value,
        /// later changes to the original leave it alone.
        /// </summary>
        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.cbxXDXLXHID.SelectedValue.Trim()))
                this.cbxXDXLXHID.SelectedValue = this.cbxXLXHID.SelectedValue.Trim();

        }

        /// <summary>
        /// Applies the same copy-if-empty rule as cbxXLXHID_SelectedIndexChanged, for the
        /// specification text.
        /// </summary>
        protected void txtXLGGID_OnTextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtXDXLGGID.Text.Trim()))
                this.txtXDXLGGID.Text = this.txtXLGGID.Text.Trim();



        }

        /// <summary>
        /// Applies the same copy-if-empty rule for the standard.
        /// </summary>
        protected void cbxST_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.cbxXDST.SelectedValue.Trim()))
                this.cbxXDST.SelectedValue = this.cbxST.SelectedValue.Trim();
        }

        /// <summary>
        /// Applies the same copy-if-empty rule for the voltage level.
        /// </summary>
        protected void cbxDYDJ_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.cbxXDDYDJ.SelectedValue.Trim()))
                this.cbxXDDYDJ.SelectedValue = this.cbxDYDJ.SelectedValue.Trim();
        }
    }
}

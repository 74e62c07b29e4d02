/*
 * Edits one price-adjustment factor row of table XLXSTZYZ under model "BJD" in a single-card
 * dialog whose base class calls these overrides in turn: loading, filling lists, setting control
 * state, validating and saving. Page_Load hands the entity and master to the base and fills the
 * fixed lists once, on the first request. The hidden txtOLD_* fields carry the key and several
 * values as they were loaded, across postbacks. LoadRecord uses them to find the record again,
 * DataLogicValid uses them to spot a rename, and the after-save step compares against them. When
 * the factor's mode or linked factors change, saving rebuilds the stored formula of each quote
 * category that uses the factor and has a formula, through GetBJFLYZXX, GetJSGS and GetJSGSbyJJFS.
 * AfterSave also inserts an XLXSJGB price-table row when the chosen rule has no price table yet.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MODEL.Page;
using System;
using System.Collections.Generic;
using System.Data;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Page class for the factor card; the base SingleCardBase drives the load, validate and save
    /// cycle through the protected overrides below.
    /// </summary>
    public class ConductorVoltageRange : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected gtLabel GtLabel1;
        /// <summary>
        /// Holds the model code; InitControls gives it the single item "BJD", and new or copied
        /// records set it to that value.
        /// </summary>
        protected gtComboBox cbxMXBH;
        protected gtLabel GtLabel3;
        protected gtTextBox txtYZID;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxTJLX;
        protected gtLabel GtLabel7;
        protected gtTextBox txtYZMC;
        protected gtLabel GtLabel14;
        /// <summary>
        /// Checked dropdown whose values 1, 2 and 3 are added in SetComboxItems; DataLogicValid
        /// reads its comma-joined SelectedValue.
        /// </summary>
        protected gtCheckedDropDownList drpMRTJFW;
        protected gtLabel GtLabel12;
        /// <summary>
        /// Checked dropdown of the factors whose value this factor depends on; its SelectedValue is
        /// treated as a comma-separated ID list by DataLogicValid and GetJSGS.
        /// </summary>
        protected gtCheckedDropDownList cbxTYZZYZID;
        /// <summary>
        /// Read-only display of the selected dependency factor's mode; it is disabled in
        /// SetControlState and set only by cbxTYZZYZID_SelectedIndexChanged.
        /// </summary>
        protected gtComboBox cbxTYZZFS;
        protected gtLabel lblJJFS;
        protected gtComboBox cbxTJYZID;
        protected gtComboBox cbxJJFS;
        protected gtLabel lblTJMK;
        protected gtComboBox cbxTJMK;
        protected gtLabel GtLabel11;
        protected gtComboBox cbxTJYS;
        protected gtLabel GtLabel10;
        /// <summary>
        /// Price-table choice; its items depend on the rule in cbxTJYS, and AfterSave creates and
        /// selects a table when the list is empty.
        /// </summary>
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel17;
        /// <summary>
        /// Default rule factor; it is filled by setcbxMRTBYZ with factors of model "JZJ", and only
        /// rules 7, E and A give it choices.
        /// </summary>
        protected gtComboBox cbxMRTBYZ;
        protected gtLabel GtLabel15;
        protected gtNumTextBox txtZXYZZ;
        protected gtLabel GtLabel16;
        protected gtNumTextBox txtZDYZZ;
        protected gtLabel GtLabel9;
        /// <summary>
        /// Display order within the model; DataLogicValid uses it to place this factor among the
        /// others of a quote category.
        /// </summary>
        protected gtNumTextBox txtXSXH;
        protected gtCheckBox chkHCBZ;
        protected gtCheckBox chkBCYTJ;
        protected gtCheckBox chkABJCPJYYZZ;
        protected gtCheckBox chkXSYZJE;
        protected gtCheckBox chkSFFZF;
        protected gtCheckBox chkYZZZD;
        protected gtCheckBox chkYZZBT;
        protected gtCheckBox chkBJSDTZFSYZZ;
        protected gtLabel GtLabel13;
        /// <summary>
        /// Workflow list that may be edited only while chkYZZZD is checked, in both SetControlState
        /// and chkYZZZD_OnCheckedChanged.
        /// </summary>
        protected gtCheckedDropDownList cbxZDWPIDLIST;
        protected gtLabel GtLabel2;
        protected gtCheckedDropDownList cbxWPIDLIST;
        protected gtLabel GtLabel4;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Maintainer user ID, stamped together with txtWHR and datWHSJ on new, copy and before
        /// save.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        /// <summary>
        /// Key value as loaded; LoadRecord passes it to the entity on postbacks, and
        /// Master_BeforeSaveAction overwrites it with the new key on Add or Copy.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtOLD_MXBH;
        protected System.Web.UI.WebControls.HiddenField txtOLD_YZID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_YZMC;
        /// <summary>
        /// Snapshot of the target factor as loaded; NeedChangeJSGS compares it with the current
        /// selection to decide whether formulas must be rebuilt.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtOLD_TJYZID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_TYZZYZID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_JJFS;

        /// <summary>
        /// Entity bound to the card; LoadRecord puts the OLD_ key values into its Param dictionary
        /// before base.LoadRecord runs.
        /// </summary>
        private CablePriceFactorEntity entity = new CablePriceFactorEntity();

        /// <summary>
        /// Hides the base Master property with the concrete master type, so the Enable*Btn switches
        /// in Page_Load can be reached.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// Sets the page identity and dialog size, disables the insert, copy and delete buttons,
        /// fills the fixed lists on the first request only, and then lets InitPage run the base
        /// cycle.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860005;
            this.UMName = "线缆销售报价报价单调价因子";
            this.CurMaster = Master;
            this.CurEntity = this.entity;
            this.PageHeight = 500;//设置对话框高度
            this.PageWidth = 500;

            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;



            // Fixed lists are built once; later postbacks rely on the controls keeping these
            // items.
            if (!IsPostBack)
            {
                InitControls();
            }
            // InitPage must come after CurMaster and CurEntity are assigned, because the base
            // cycle it starts works on them.
            this.InitPage();

        }

        /// <summary>
        /// Runs after the base has set general enabling for the current state. It locks the
        /// maintenance fields, the key and cbxTYZZFS, shows chkSFFZF only when its module is
        /// active, and applies the per-selection enabling rules below.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            // The maintainer name and time are set by code on new, copy and save, so the user
            // never types them.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            txtYZID.Enabled = false;
            // The key parts are read-only here; Add and Copy fill them in code or in the base, so
            // a loaded record cannot change its key.
            cbxMXBH.Enabled = false;
            cbxTYZZFS.Enabled = false;

            //检查功能模块是否启用
            if (TableCache.DSActiveModule.IsActiveModule(100860122))
            {
                chkSFFZF.Visible = true;
            }
            else
                chkSFFZF.Visible = false;

            // In any state but Browse: chkSFFZF follows rule "A", cbxTJLX is locked once
            // YZIDisUsed finds a quote category referencing this factor, and cbxZDWPIDLIST follows
            // chkYZZZD.
            if (ControlState != TControlState.Browse)
            {
                // Rule "A" is the only rule that allows chkSFFZF; cbxTJYS_SelectedIndexChanged
                // also unticks it when the rule moves away from "A".
                if (cbxTJYS.SelectedValue.Equals("A"))
                {
                    chkSFFZF.Enabled = true;
                }
                else
                {
                    chkSFFZF.Enabled = false;
                }

                //调因子值时，判断是否调价时引用时，不允许修改调价类型
                if (YZIDisUsed(txtYZID.Text.Trim()))
                    cbxTJLX.Enabled = false;
                else
                    cbxTJLX.Enabled = true;

                //计算关联调因子
                if (chkYZZZD.Checked == true)
                {
                    // Same rule as chkYZZZD_OnCheckedChanged, repeated here so that state survives
                    // a reload.
                    cbxZDWPIDLIST.Enabled = true;
                }
                else
                {
                    cbxZDWPIDLIST.Enabled = false;
                }

            }

            // Only in Edit, matching cbxTJLX_SelectedIndexChanged, which also acts only in Edit;
            // in Add or Copy this block does not run.
            if (ControlState == TControlState.Edit)
            {
                // Type "2" factors adjust another factor's value rather than the price, so
                // dependency factors, the two flags and the workflow list do not apply and are
                // cleared or disabled.
                if (cbxTJLX.SelectedValue.Trim().Equals("2"))
                {
                    //禁用：调因子值因子；加价标志；不参与调价

                    cbxTYZZYZID.Enabled = false;
                    // Unticking as well as disabling makes sure a type "2" record is saved with
                    // both flags off.
                    chkHCBZ.Checked = false;
                    chkHCBZ.Enabled = false;
                    chkBCYTJ.Checked = false;
                    chkBCYTJ.Enabled = false;

                    //v2.b_201703_b4 外挂文件
                    cbxWPIDLIST.Enabled = false;

                }
                else
                {
                    //先启用
                    cbxTYZZYZID.Enabled = true;
                    // Type "1" re-enables the fields that type "2" disabled; their values are left
                    // as they were.
                    chkHCBZ.Enabled = true;
                    chkBCYTJ.Enabled = true;
                    cbxWPIDLIST.Enabled = true;
                }
            }

            //调价方式，保留两位小数或者四位小数
            if (cbxJJFS.SelectedValue.Trim().Equals("MX") || cbxJJFS.SelectedValue.Trim().Equals("DX"))
            {
                // MX and DX are the coefficient multiply and divide modes, so their bounds get 4
                // decimals and every other mode gets 2; cbxJJFS_SelectedIndexChanged applies the
                // same rule and the two must stay in step.
                txtZDYZZ.DecimalPlaces = 4;
                txtZXYZZ.DecimalPlaces = 4;
            }
            else
            {
                txtZDYZZ.DecimalPlaces = 2;
                txtZXYZZ.DecimalPlaces = 2;
            }

            // A default rule factor applies only to rules 7, E and A. setcbxMRTBYZ fills that
            // list only for these rules.
            if (!cbxTJYS.SelectedValue.Trim().Equals("7") && !cbxTJYS.SelectedValue.Trim().Equals("E") && !cbxTJYS.SelectedValue.Trim().Equals("A"))
                cbxMRTBYZ.Enabled = false;
        }

        /// <summary>
        /// Supplies the base with the key of the record to load, then records the loaded values so
        /// later steps can tell what the user changed.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                // On the first request the key comes from the page parameters; a missing parameter
                // is stored as "" so the Param key always exists.
                if (string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSTZYZ_MXBH")))
                {
                    entity.Param.Add("OLD_XLXSTZYZ_MXBH", "");
                }
                else
                {
                    entity.Param.Add("OLD_XLXSTZYZ_MXBH", PageParam.GetRTrimString("XLXSTZYZ_MXBH"));
                }
                if (string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSTZYZ_YZID")))
                {
                    entity.Param.Add("OLD_XLXSTZYZ_YZID", "");
                }
                else
                {
                    entity.Param.Add("OLD_XLXSTZYZ_YZID", PageParam.GetRTrimString("XLXSTZYZ_YZID"));
                }

            }
            else
            {
                // On postbacks the hidden fields hold the key as loaded, so the same record is
                // found again even though page parameters are read only on the first request.
                entity.Param.Add("OLD_XLXSTZYZ_MXBH", txtOLD_MXBH.Value);
                entity.Param.Add("OLD_XLXSTZYZ_YZID", txtOLD_YZID.Value);
            }
            // The base reads the OLD_ Param values to fetch the row and fill the controls; the
            // snapshot below must come after it, or it would hold empty or stale values.
            base.LoadRecord();

            //加载旧调价、调价因子、调价因子自身计算方式
            txtOLD_MXBH.Value = cbxMXBH.Text.Trim();
            // txtOLD_YZMC lets DataLogicValid skip the duplicate-name check when an edited record
            // keeps its own name.
            txtOLD_YZID.Value = txtYZID.Text.Trim();
            txtOLD_YZMC.Value = txtYZMC.Text.Trim();
            txtOLD_TJYZID.Value = cbxTJYZID.SelectedValue.Trim();
            txtOLD_TYZZYZID.Value = cbxTYZZYZID.SelectedValue.Trim();
            txtOLD_JJFS.Value = cbxJJFS.SelectedValue.Trim();
        }

        /// <summary>
        /// Defaults for a new record: model "BJD", type "1" (price), both flags off, a display
        /// order after all existing ones, and the current user and time as maintainer.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            cbxMXBH.Text = "BJD";
            // getNewXH returns the largest existing order plus 100, so a new factor sorts last;
            // for example, with a largest order of 700 it gets 800.
            txtXSXH.Value = getNewXH();
            //设置新增字段的默认值
            chkBCYTJ.Checked = false;
            chkHCBZ.Checked = false;
            cbxTJLX.SelectedValue = "1";

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        /// <summary>
        /// A copy keeps the copied field values but gets model "BJD", a fresh last-place order and
        /// the current maintainer, so it does not share its source's order.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            cbxMXBH.Text = "BJD";
            txtXSXH.Value = getNewXH();

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Save-time checks, run in order after the base checks; the first failing check shows its
        /// message and returns false, so later checks run only when earlier ones pass.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;

            // The checked dropdown joins its values with commas; "BJ01,BJ02,BJ03" splits into 3
            // parts and is rejected, while "" splits into 1 part and passes.
            string sTYZZYZID = cbxTYZZYZID.SelectedValue;
            if (sTYZZYZID.Split(',').Length > 2)
            {
                ShowMessage("调因子值方式选择因子大于2个，不允许保存！");
                return false;
            }


            // tsql is reused for several queries below, so each use begins with Clear.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            // For Add and Copy both the key (model + ID) and the name must be new within the
            // model.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                // Values are placed into the SQL text through EscapeSql, which doubles single
                // quotes.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='{0}' and XLXSTZYZ_YZID='{1}' ", EscapeSql(cbxMXBH.Text), EscapeSql(txtYZID.Text.Trim()))))
                {
                    ShowMessage("已存在编号相同的记录，不允许保存！");
                    return false;
                }

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='{0}' and XLXSTZYZ_YZMC='{1}' ", EscapeSql(cbxMXBH.Text), EscapeSql(txtYZMC.Text.Trim()))))
                {
                    ShowMessage("调价因子名称已存在，不允许保存！");
                    return false;
                }

            }

            // For Edit the name is checked only when it differs from the loaded name, so the
            // record is not reported as clashing with itself.
            if (ControlState == TControlState.Edit)
            {
                if (!txtYZMC.Text.Trim().Equals(txtOLD_YZMC.Value.Trim()))
                {
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='{0}' and XLXSTZYZ_YZMC='{1}' ", EscapeSql(cbxMXBH.Text), EscapeSql(txtYZMC.Text.Trim()))))
                    {
                        ShowMessage("调价因子名称已存在，不允许保存！");
                        return false;
                    }
                }
            }

            // An empty list is allowed because AfterSave then creates a price table; once tables
            // exist for the rule, one must be picked.
            if (cbxJGBID.ItemsCount > 0)
            {
                if (cbxJGBID.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("调价表为空，不允许保存！");
                    return false;
                }
            }

            // When this factor targets another factor, that factor must exist with the same mode;
            // for example, current mode "JD" with a target stored as "JJ" is rejected. GetJSGS
            // relies on this, because it applies one mode to every factor sharing a target.
            if (!cbxTJYZID.SelectedValue.Trim().Equals(txtYZID.Text.Trim()))
            {
                if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_YZID='{0}' and XLXSTZYZ_JJFS='{1}'", EscapeSql(cbxTJYZID.SelectedValue.Trim()), EscapeSql(cbxJJFS.SelectedValue.Trim()))))
                {
                    ShowMessage(cbxTJYZID.SelectedValue.Trim() + "因子的调价方式与当前" + txtYZID.Text.Trim() + "因子的调价方式不一致，不允许保存！");
                    return false;
                }
            }


            // Rule 6 accepts mode JD only.
            if (cbxTJYS.SelectedValue.Trim().Equals("6"))
            {
                if (!cbxJJFS.SelectedValue.Trim().Equals("JD"))
                {
                    ShowMessage("当前调价因素暂时只支持“乘以(1+加点(%))”一种调价方式！");
                    return false;
                }
            }

            // Rules F, H and K accept mode JJ only.
            if (cbxTJYS.SelectedValue.Trim().Equals("F") || cbxTJYS.SelectedValue.Trim().Equals("H") || cbxTJYS.SelectedValue.Trim().Equals("K"))
            {
                if (!cbxJJFS.SelectedValue.Trim().Equals("JJ"))
                {
                    ShowMessage("当前调价因素暂时只支持“加价(元)”一种调价方式！");
                    return false;
                }
            }

            // Module 102585000 accepts mode JJ only.
            if (cbxTJMK.SelectedValue.Equals("102585000"))
            {
                if (!cbxJJFS.SelectedValue.Trim().Equals("JJ"))
                {
                    ShowMessage("当前调价模块暂时只支持“加价(元)”一种调价方式！");
                    return false;
                }
            }
            // The per-product value check may be ticked only for rules F, E, G, H, 2, 3 and 6; the
            // empty branch is the pass case.
            if (chkABJCPJYYZZ.Checked)
            {
                if (cbxTJYS.SelectedValue.Trim().Equals("F") || cbxTJYS.SelectedValue.Trim().Equals("E") || cbxTJYS.SelectedValue.Trim().Equals("G") ||
                    cbxTJYS.SelectedValue.Trim().Equals("H") || cbxTJYS.SelectedValue.Trim().Equals("2") || cbxTJYS.SelectedValue.Trim().Equals("3") ||
                    cbxTJYS.SelectedValue.Trim().Equals("6"))
                {
                }
                else
                {
                    ShowMessage("按报价产品校验因子值仅调价因素包含报价数量才可以勾选！");
                    return false;
                }
            }

            //序号调整，不满足“加价因子必须全部在加点/扣点因子之前或者之后”的规则，不允许调整顺序
            Dictionary<string, string> jjfsItems = new Dictionary<string, string>();
            // Set to 1 when some quote category breaks the ordering rule; sJGBID then still holds
            // that category's ID for the message.
            int iNum = 0;
            string sJGBID = "";
            tsql.Clear();
            // Quote categories that reference this factor, each listed once.
            tsql.Add(" select  distinct XLXSBJFLYZ_BJFLID from XLXSBJFLYZ ");
            tsql.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID ");
            tsql.Add("     where 1=1  ");
            tsql.Add(" and XLXSBJFLYZ_YZID=:pYZID  ");
            tsql.Add("order by XLXSBJFLYZ_BJFLID   ");
            tsql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
            DataSet dsTemp = db.OpenDataSet(tsql);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                for(int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    sJGBID = dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_BJFLID"].ToString().Trim();

                    // Categories with a formula are skipped; the ordering rule applies only to
                    // categories priced without one.
                    if (IsQYGS(sJGBID))
                    {
                        // 已启用公式的不需要检查
                    }
                    else 
                    {
                        // For one category, jjfsItems is built in display order from the
                        // category's other price-type factors that take part in adjusting, with
                        // this factor inserted at its new position, and the runs of modes are then
                        // checked.
                        jjfsItems.Clear();
                        tsql.Clear();
                        tsql.Add(" select XLXSBJFLYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_XSXH from XLXSBJFLYZ ");
                        tsql.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID ");
                        // Type "2" factors and factors flagged as not taking part are left out,
                        // and this factor is excluded by ID so that it can be placed by its edited
                        // order instead.
                        tsql.Add(" where XLXSBJFLYZ_BJFLID =:pJGBID and XLXSTZYZ_TJLX='1' ");
                        tsql.Add(" and XLXSBJFLYZ_YZID <> :pYZID ");
                        tsql.Add(" and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
                        tsql.Add(" order by XLXSTZYZ_XSXH ");
                        tsql.ParamByName("pJGBID").Value = sJGBID;
                        tsql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
                        DataSet dsShas = db.OpenDataSet(tsql);

                        for (int n = 0; n < dsShas.Tables[0].Rows.Count; n++)
                        {
                            // On equal order the tie is broken by the number after "BJ": with this
                            // factor BJ03 and a row BJ05, both at 300, BJ03 goes first.
                            if (txtXSXH.Value == CMISproConvert.StrToFloat(dsShas.Tables[0].Rows[n]["XLXSTZYZ_XSXH"].ToString().Trim()))
                            {
                                //当前行调过来的“加点/扣点”因素，2021.4.23
                                if (CMISproConvert.StrToFloat(txtYZID.Text.Trim().Replace("BJ", ""))
                                    < CMISproConvert.StrToFloat(dsShas.Tables[0].Rows[n]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""))
                                    && !jjfsItems.ContainsKey(txtYZID.Text.Trim())
                                    && chkBCYTJ.Checked == false)
                                {
                                    // A factor flagged as not taking part is never inserted, in
                                    // this branch or in the two below.
                                    jjfsItems.Add(txtYZID.Text.Trim(), cbxJJFS.SelectedValue.Trim());
                                }
                                // Dictionary.Add throws on a duplicate key; the query excludes
                                // this factor's ID, so the other rows do not collide with it.
                                jjfsItems.Add(dsShas.Tables[0].Rows[n]["XLXSBJFLYZ_YZID"].ToString().Trim(), dsShas.Tables[0].Rows[n]["XLXSTZYZ_JJFS"].ToString().Trim());
                            }
                            else if (txtXSXH.Value < CMISproConvert.StrToFloat(dsShas.Tables[0].Rows[n]["XLXSTZYZ_XSXH"].ToString().Trim()))
                            {
                                // The first row with a larger order is where this factor belongs,
                                // so it is inserted before that row if it has not been inserted
                                // yet.
                                if (!jjfsItems.ContainsKey(txtYZID.Text.Trim()) && chkBCYTJ.Checked == false)
                                {
                                    jjfsItems.Add(txtYZID.Text.Trim(), cbxJJFS.SelectedValue.Trim());
                                }
                                jjfsItems.Add(dsShas.Tables[0].Rows[n]["XLXSBJFLYZ_YZID"].ToString().Trim(), dsShas.Tables[0].Rows[n]["XLXSTZYZ_JJFS"].ToString().Trim());
                            }
                            else
                            {
                                jjfsItems.Add(dsShas.Tables[0].Rows[n]["XLXSBJFLYZ_YZID"].ToString().Trim(), dsShas.Tables[0].Rows[n]["XLXSTZYZ_JJFS"].ToString().Trim());
                            }
                        }
                        // If no row comes after it, this factor goes last.
                        if (!jjfsItems.ContainsKey(txtYZID.Text.Trim()) && chkBCYTJ.Checked == false)
                        {
                            jjfsItems.Add(txtYZID.Text.Trim(), cbxJJFS.SelectedValue.Trim());
                        }

                        // Runs of modes are collapsed: JJ becomes "0", any other mode becomes "1",
                        // and an entry is added only when the kind changes; for example JD, JD,
                        // JJ, KD gives "1","0","1".
                        List<string> list = new List<string>();
                        list.Clear();
                        foreach (KeyValuePair<string, string> item in jjfsItems)
                        {
                            if (item.Value.Equals("JJ"))
                            {
                                if (list.Count == 0)
                                {
                                    // JJ opens a new "0" run only after a "1" run or at the start.
                                    list.Add("0");
                                }
                                else if (list[list.Count - 1] == "1")
                                {
                                    list.Add("0");
                                }
                                else if (list[list.Count - 1] == "0")
                                {
                                }
                            }
                            else
                            {
                                if (list.Count == 0)
                                {
                                    list.Add("1");
                                }
                                else if (list[list.Count - 1] == "1")
                                {
                                    // A repeated non-JJ mode extends the current "1" run.
                                    continue;
                                }
                                else if (list[list.Count - 1] == "0")
                                {
                                    list.Add("1");
                                }
                            }
                        }

                        //暂时需求只允许“加价、加点、扣点”，字符串中最多只允许出现一次“加价”，2021.4.23
                        if (list.Count >= 3)
                        {
                            // Three or more runs means the JJ factors sit between others, as in
                            // "1","0","1"; the first failing category stops the loop.
                            iNum = 1;
                            break;
                        }
                    }
                }
                
                // Checked only when at least one category references this factor.
                if (1 == iNum)
                {
                    ShowMessage("当前因子在报价分类【" + sJGBID + "|" + getBJFLMC(sJGBID) + "】" +
                        "不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许调整顺序！");
                    return false;
                }
            }

            //检查默认调价范围：外购产品和非外购产品不能同时勾选
            string sJTJFW = "," + drpMRTJFW.SelectedValue.Trim() + ",";
            // Values are wrapped in commas so that only whole items match; "1,2,3" becomes
            // ",1,2,3," and is rejected, while "1,2" passes.
            if(sJTJFW.Contains(",2,") && sJTJFW.Contains(",3,"))
            {
                ShowMessage("默认调价范围不允许同时选择外购产品和非外购产品！");
                return false;
            }

            //调价因素为空时，默认调价范围才允许设置
            if (!cbxTJYS.SelectedValue.Trim().Equals("") && !drpMRTJFW.SelectedValue.Trim().Equals(""))
            {
                // The default range and the rule exclude each other; the range may be set only
                // when no rule is chosen.
                ShowMessage("调价因素不为空时，默认调价范围不允许设置！");
                return false;
            }

            //调价因素为空时，调价模块才允许设置
            if (!cbxTJYS.SelectedValue.Trim().Equals("") && !cbxTJMK.SelectedValue.Trim().Equals("0") && !cbxTJMK.SelectedValue.Trim().Equals(""))
            {
                // "0" is the blank entry that InitControls adds to cbxTJMK, so "0" and "" both
                // mean no module.
                ShowMessage("调价因素不为空时，调价模块不允许设置！");
                return false;
            }

            //调价模块为盘费时，调价方式类型只支持加价
            if (cbxTJMK.SelectedValue.Trim().Equals("100860080") && !cbxJJFS.SelectedValue.Trim().Equals("JJ"))
            {
                // Module 100860080 (the quote's reel fee) accepts mode JJ only; the two checks
                // below do the same for modules 100860124 and 100860162.
                ShowMessage("调价模块为线缆销售报价单盘费时，调价方式必须为“加价(元)”！");
                return false;
            }

            //v2.b_b02 调价模块为按包装长度包装方式调盘费,调价方式类型只支持加价
            if (cbxTJMK.SelectedValue.Trim().Equals("100860124") && !cbxJJFS.SelectedValue.Trim().Equals("JJ"))
            {
                ShowMessage("调价模块为按包装长度包装方式调盘费时，调价方式必须为“加价(元)”！");
                return false;
            }

            //V2.b_b09 调价模块为按外径报价数量区间调盘费,调价方式类型只支持加价
            if (cbxTJMK.SelectedValue.Trim().Equals("100860162") && !cbxJJFS.SelectedValue.Trim().Equals("JJ"))
            {
                ShowMessage("调价模块为按产品外径报价数量区间调盘费时，调价方式必须为“加价(元)”！");
                return false;
            }

            //判断盘费类调价模块是否多配，同时只允许有一个盘费模块
            if (cbxTJMK.SelectedValue.Trim().Equals("100860124")||cbxTJMK.SelectedValue.Trim().Equals("100860162"))
            {
                // Among BJD factors only one may use a reel-fee module: choosing 100860124 or
                // 100860162 fails when any other factor uses any of the three.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ WHERE XLXSTZYZ_MXBH='BJD' AND XLXSTZYZ_YZID<>'{0}' AND XLXSTZYZ_TJMDID IN (100860124,100860080,100860162)", EscapeSql(txtYZID.Text.Trim()))))
                {
                    ShowMessage("存在其他调价因子调价模块为线缆销售报价单盘费、按包装长度包装方式调盘费、按产品外径报价数量区间调盘费，不允许保存！");
                    return false;
                }
            }

            if (cbxTJMK.SelectedValue.Trim().Equals("100860080"))
            {
                // Choosing 100860080 fails when another factor uses 100860124 or 100860162.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ WHERE XLXSTZYZ_MXBH='BJD' AND XLXSTZYZ_YZID<>'{0}' AND XLXSTZYZ_TJMDID IN (100860124,100860162)", EscapeSql(txtYZID.Text.Trim()))))
                {
                    ShowMessage("存在其他调价因子调价模块为按包装长度包装方式调盘费，不允许保存！");
                    return false;
                }
            }


            //判断是否修改为上点除、下点乘，是否为已启用公式的调价因子使用
            if (cbxJJFS.SelectedValue.Trim() == "SX")
            {
                // Mode SX is refused for factors used by a formula category, because GetJSGSbyJJFS
                // has no SX case and would leave such a factor out of the rebuilt formula.
                string sqlTempYZ = string.Format(@"select 1 from XLXSBJFL left join XLXSBJFLYZ on XLXSBJFLYZ_BJFLID=XLXSBJFL_BJFLID where XLXSBJFLYZ_YZID='{0}' and isnull(XLXSBJFL_TZQCPBJGS,' ')<>' '", EscapeSql(txtYZID.Text.Trim()));
                if (CMISproDataBase.ExistsRecord("DBERP", sqlTempYZ))
                {
                    ShowMessage("存在启用公式的报价分类使用当前调价因子，不允许修改调价方式为【上点除、下点乘】！");
                    return false;
                }
            }

            if (cbxTJMK.SelectedValue.Trim().Equals("100860080"))
            {
                // The quotation configuration can exclude reel fees from quotes; in that case a
                // reel-fee factor cannot be set up.
                if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y")
                {
                    //包装盘费不计入报价时
                    ShowMessage("已配置盘费不计入报价，不允许配置盘费因子！");
                    return false;
                }
            }

            //判断是否勾选报价手动调整反算因子值
            if (chkBJSDTZFSYZZ.Checked == true)
            { 
                // Only one BJD factor may carry the back-calculation flag; the query names the
                // first other factor that already has it.
                tsql.Clear();
                tsql.Add(@" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and isnull(XLXSTZYZ_BJSDTZFSYZZ,'N') = 'Y' and XLXSTZYZ_YZID <> :pYZID ");
                tsql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
                DataSet dsBJSDTZFSYZZ = db.OpenDataSet(tsql);

                if (dsBJSDTZFSYZZ.Tables[0].Rows.Count > 0)
                {
                    ShowMessage(dsBJSDTZFSYZZ.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim() + "已勾选报价手动调整反算因子值，不允许重复勾选！");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// After the base checks pass, stamps the current user and time as maintainer just before
        /// the row is written.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            //新增或复制保存时
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                // For Add or Copy the hidden key fields take the new key, so the reload after
                // saving finds the row just inserted instead of an empty key.
                txtOLD_MXBH.Value = cbxMXBH.Text.Trim();
                txtOLD_YZID.Value = txtYZID.Text.Trim();
            }

            return true;
        }

        /// <summary>
        /// When the selected rule has no price table, inserts one into XLXSJGB inside the same
        /// save, links it to this factor, and selects it in the list before the base finishes.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            //需要进行调价表判断，不存在就新增
            if (cbxJGBID.ItemsCount == 0)
            {
                // With no rule the table ID is "00000000".
                string sJGBID = "00000000";
                if (!cbxTJYS.SelectedValue.Trim().Equals(""))
                {
                    // The rule code followed by "1" zero-padded to 8 characters; for rule "A",
                    // "1".PadLeft(7,'0') gives "0000001", so the ID is "A0000001".
                    sJGBID = cbxTJYS.SelectedValue.Trim() + "1".PadLeft(8 - cbxTJYS.SelectedValue.Trim().Length, '0');
                }

                SqlBuilder sqlTemp = new SqlBuilder(db);
                sqlTemp.Add("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ,XLXSJGB_MXBH,XLXSJGB_TJYS)");
                sqlTemp.Add(" values(:pJGBID,null,null,:pJGBMC,:pWHRID,:pWHR,:pWHSJ,'BJD',:pTJYS)");
                sqlTemp.ParamByName("pJGBID").Value = sJGBID;
                string jgbmcTemp = "";
                // The table name follows the rule code; an empty rule gets the plain name, and any
                // code not listed gets the custom name.
                if (cbxTJYS.SelectedValue.Trim().Equals("1")) jgbmcTemp = "报价单调价因子价格表-付款方式";
                else if (cbxTJYS.SelectedValue.Trim().Equals("2")) jgbmcTemp = "报价单调价因子价格表-导体材料&电压区间&报价数量区间";
                else if (cbxTJYS.SelectedValue.Trim().Equals("3")) jgbmcTemp = "报价单调价因子价格表-产品用途&电压等级分类&报价数量区间";
                else if (cbxTJYS.SelectedValue.Trim().Equals("4")) jgbmcTemp = "报价单调价因子价格表-型号";
                else if (cbxTJYS.SelectedValue.Trim().Equals("5")) jgbmcTemp = "报价单调价因子价格表-销售区域&型号&标准&电压&主芯截面范围";
                else if (cbxTJYS.SelectedValue.Trim().Equals("6")) jgbmcTemp = "报价单调价因子价格表-报价数量区间调价米数/报价数量";
                else if (cbxTJYS.SelectedValue.Trim().Equals("7")) jgbmcTemp = "报价单调价因子价格表-型号&电压等级&芯线结构&主芯截面范围";
                else if (cbxTJYS.SelectedValue.Trim().Equals("8")) jgbmcTemp = "报价单调价因子价格表-付款期限";
                else if (cbxTJYS.SelectedValue.Trim().Equals("9")) jgbmcTemp = "报价单调价因子价格表-导体材料&产品用途&电压等级分类&产品特性";
                else if (cbxTJYS.SelectedValue.Trim().Equals("A")) jgbmcTemp = "报价单调价因子价格表-型号&规格&电压&标准";
                else if (cbxTJYS.SelectedValue.Trim().Equals("B")) jgbmcTemp = "报价单调价因子价格表-销售单位";
                else if (cbxTJYS.SelectedValue.Trim().Equals("C")) jgbmcTemp = "报价单调价因子价格表-产品目录&主芯截面范围&产品特性调";
                else if (cbxTJYS.SelectedValue.Trim().Equals("D")) jgbmcTemp = "报价单调价因子价格表-颜色&主芯截面范围";
                else if (cbxTJYS.SelectedValue.Trim().Equals("E")) jgbmcTemp = "报价单调价因子价格表-型号&电压&主芯截面范围&报价数量区间";
                else if (cbxTJYS.SelectedValue.Trim().Equals("F")) jgbmcTemp = "报价单调价因子价格表-导体材料&电压&芯线结构&报价数量区间加价/报价数量";
                else if (cbxTJYS.SelectedValue.Trim().Equals("G")) jgbmcTemp = "报价单调价因子价格表-电压&芯线结构&导体&主芯截面&报价数量";
                else if (cbxTJYS.SelectedValue.Trim().Equals("H")) jgbmcTemp = "报价单调价因子价格表-型号&电压等级&颜色&主芯截面范围&报价数量区间加价/报价数量";
                else if (cbxTJYS.SelectedValue.Trim().Equals("I")) jgbmcTemp = "报价单调价因子价格表-工艺分类&导体类型&电压等级&主芯截面范围";
                else if (cbxTJYS.SelectedValue.Trim().Equals("J")) jgbmcTemp = "报价单调价因子价格表-线缆特征类型&特征";
                else if (cbxTJYS.SelectedValue.Trim().Equals("K")) jgbmcTemp = "报价单调价因子价格表-导体类型&电压等级/材料重量";
                else if (cbxTJYS.SelectedValue.Trim().Equals("")) jgbmcTemp = "报价单调价因子价格表";
                else jgbmcTemp = "报价单调价因子价格表-自定义";
                sqlTemp.ParamByName("pJGBMC").Value = jgbmcTemp;
                sqlTemp.ParamByName("pWHRID").Value = tSession.UserId;
                sqlTemp.ParamByName("pWHR").Value = tSession.UserName;
                sqlTemp.ParamByName("pWHSJ").Value = DateTime.Now;
                // An empty rule is stored as a single space.
                sqlTemp.ParamByName("pTJYS").Value = cbxTJYS.SelectedValue.Trim().Equals("") ? " " : cbxTJYS.SelectedValue.Trim();

                db.ExecSQL(sqlTemp);

                // Points this factor at the new table; it runs after the insert so that the
                // referenced table already exists.
                db.ExecSQL(string.Format("update XLXSTZYZ set XLXSTZYZ_JGBID='{0}' where XLXSTZYZ_MXBH='{1}' and XLXSTZYZ_YZID='{2}'", EscapeSql(sJGBID), EscapeSql(cbxMXBH.Text.Trim()), EscapeSql(txtYZID.Text.Trim())));

                // The label matches the "ID|from至to" format of SetComboxItems with both dates
                // empty.
                cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sJGBID + "|--至--|" + jgbmcTemp, sJGBID));
                cbxJGBID.SelectedValue = sJGBID;

                // Refreshes the form area so the new list item shows without a further request.
                FormAreaUpdate();
            }


            base.AfterSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// Notifies the cache that factors changed, rebuilds formulas when needed, refreshes the
        /// snapshot, and notifies the price-table cache because AfterSave may have added a table.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            CacheNotify.TableIsUpdated("DBERP", "XLXSTZYZ");

            // NeedChangeJSGS compares the mode, the dependency factors and the target with the
            // snapshot taken at load; any difference can change formulas that use this factor.
            if (NeedChangeJSGS())
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(db);
                string msgExpression = string.Empty;
                tsql.Clear();
                // Only categories with a non-blank formula are rebuilt; categories without one
                // have no stored formula to change.
                tsql.Add("select XLXSBJFLYZ_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFLYZ " +
                    " left join  XLXSBJFL on XLXSBJFLYZ_BJFLID=XLXSBJFL_BJFLID "+
                    " where XLXSBJFLYZ_YZID=:pYZID and  isnull(XLXSBJFL_TZQCPBJGS,' ') <> ' ' ");
                tsql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
                DataSet dsTemp = db.OpenDataSet(tsql);
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    string sJGBID = dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_BJFLID"].ToString().Trim();
                    string sJGBMC = dsTemp.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim();
                    // The whole formula is regenerated from the category's current factor rows;
                    // GetBJFLYZXX reads them from the database through XLBJDUtils.
                    string sFormula = GetJSGS(sJGBID);
                    tsql.Clear();
                    tsql.Add("update XLXSBJFL set XLXSBJFL_TZQCPBJGS=:pTZQCPBJGS where XLXSBJFL_BJFLID=:pBJFLID");
                    tsql.ParamByName("pTZQCPBJGS").Value = sFormula;
                    tsql.ParamByName("pBJFLID").Value = sJGBID;
                    db.ExecSQL(tsql);
                    // Collects one line per rebuilt category for the single message below.
                    msgExpression += "【" + sJGBID + "|" + sJGBMC + "】已重新生成公式！\r\n";
                }
                ShowMessage(msgExpression);
            }

            //加载旧调价、调价因子、调价因子自身计算方式
            txtOLD_MXBH.Value = cbxMXBH.Text.Trim();
            // The snapshot is refreshed so that a second save without changes does not rebuild
            // formulas again.
            txtOLD_YZID.Value = txtYZID.Text.Trim();
            txtOLD_YZMC.Value = txtYZMC.Text.Trim();
            txtOLD_TJYZID.Value = cbxTJYZID.SelectedValue.Trim();
            txtOLD_TYZZYZID.Value = cbxTYZZYZID.SelectedValue.Trim();
            txtOLD_JJFS.Value = cbxJJFS.SelectedValue.Trim();
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");

            return base.Master_AfterSaveAction(sender, e);
        }

        //设置调价表下拉框内容
        protected override void SetComboxItems()
        {
            // Price tables whose rule equals the current rule are listed as "ID|from至to" plus
            // "|name" when a name exists, with "--" for an empty date.
            List<PriceTableRecord> jgbxxList = XLBJDUtils.GetPriceRecordList("BJD");
            cbxJGBID.ClearItems();
            string sTYS = cbxTJYS.SelectedValue.Trim();

            foreach (PriceTableRecord jgbxxItem in jgbxxList)
            {
                if (jgbxxItem.AdjustRule.Equals(sTYS))
                {
                    string sJGBID = jgbxxItem.PriceTableId;
                    string sYXQS = jgbxxItem.ValidFrom;
                    string sYXQZ = jgbxxItem.ValidTo;
                    string sJGBMC = jgbxxItem.PriceTableName;
                    if (sYXQS.Equals(""))
                        sYXQS = "--";
                    else
                        sYXQS = CMISproConvert.ConvertDate(sYXQS);

                    if (sYXQZ.Equals(""))
                        sYXQZ = "--";
                    else
                        sYXQZ = CMISproConvert.ConvertDate(sYXQZ);

                    if (sJGBMC.Equals(""))
                        cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                    else
                        cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ+"|"+sJGBMC, sJGBID));
                }
            }

            // MustSelect makes the combo required whenever the rule has tables, matching the check
            // in DataLogicValid.
            if (cbxJGBID.ItemsCount > 0)
            {
                cbxJGBID.Tag = gtComboBox.DTagStates.MustSelect;
            }
            else
            {
                cbxJGBID.Tag = gtComboBox.DTagStates.Normal;
            }

            // Browse shows every BJD factor as a target and the full mode list; in Add or Copy
            // neither branch runs, so cbxTJYZID and cbxJJFS keep the items they already have.
            if (this.ControlState == TControlState.Browse)
            {
                //调因子值因子
                TComboBox.SetComboBox("DBERP", cbxTJYZID, "select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' order by XLXSTZYZ_XSXH,ID", false);

                // Refills the dependency-factor choices from the current type "2" factors.
                setcbxTYZZYZID();

                cbxJJFS.ClearItems();
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1+加点(%))", "JD"));
                //调价类型为调因子值时，调价方式改为加点
                if (cbxTJLX.SelectedValue.Trim().Equals("2"))
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("加点", "JJ"));
                else
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("加价(元)", "JJ"));
                // The same value JJ is shown as "加点" for type "2" and as "加价(元)" for type "1".
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1-扣点(%))", "KD"));
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(系数)", "MX"));
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(%)", "MP"));
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(系数)", "DX"));
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("上点除、下点乘", "SX"));
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1-下点(%))", "MD"));
                cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1+上点(%))", "DD"));

            }
            else if (this.ControlState == TControlState.Edit)
            {
                // In Edit a type "2" factor may target only itself and uses only modes JD, JJ and
                // KD, the same as cbxTJLX_SelectedIndexChanged sets up.
                if (cbxTJLX.SelectedValue.Trim().Equals("2"))
                {
                    cbxTJYZID.ClearItems();
                    cbxTJYZID.Items.Add(new System.Web.UI.WebControls.ListItem(txtYZID.Text.Trim(), txtYZID.Text.Trim()));
                    cbxTJYZID.SelectedValue = txtYZID.Text.Trim();

                    cbxJJFS.ClearItems();
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1+加点(%))", "JD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("加点", "JJ"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1-扣点(%))", "KD"));
                }
                else
                {
                    //调因子值因子
                    TComboBox.SetComboBox("DBERP", cbxTJYZID, "select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJLX='1' order by XLXSTZYZ_XSXH,ID", false);

                    // Type "1" in Edit: targets are limited to type "1" factors, and the
                    // dependency list is reloaded.
                    setcbxTYZZYZID();


                    cbxJJFS.ClearItems();
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1+加点(%))", "JD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("加价(元)", "JJ"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1-扣点(%))", "KD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(系数)", "MX"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(%)", "MP"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(系数)", "DX"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("上点除、下点乘", "SX"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1-下点(%))", "MD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1+上点(%))", "DD"));

                }
            }

            // The values 1, 2 and 3 are the ones DataLogicValid searches for in the comma-joined
            // selection.
            drpMRTJFW.ClearItems();
            drpMRTJFW.Items.Add(new System.Web.UI.WebControls.ListItem("有表价产品", "1"));
            drpMRTJFW.Items.Add(new System.Web.UI.WebControls.ListItem("外购产品", "2"));
            drpMRTJFW.Items.Add(new System.Web.UI.WebControls.ListItem("非外购产品", "3"));
            // Refilled every time so the default rule factor's choices follow the current rule.
            setcbxMRTBYZ();
            base.SetComboxItems();
        }

        /// <summary>The default rule factor's choices for the rule chosen.</summary>
        private void setcbxMRTBYZ()
        {
            // The blank first entry lets the field stay empty.
            cbxMRTBYZ.Items.Clear();
            cbxMRTBYZ.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            tsql.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC  ");
            tsql.Add("  from XLXSTZYZ");
            tsql.Add(" where XLXSTZYZ_MXBH = 'JZJ' ");
            // Rules 7 and E take JZJ factors of rule 4 and rule A takes those of rule 1; for any
            // other rule the "1<>1" filter matches nothing, so only the blank entry remains.
            if (cbxTJYS.SelectedValue.Trim().Equals("7") || cbxTJYS.SelectedValue.Trim().Equals("E"))
                tsql.Add("  and XLXSTZYZ_TJYS='4' ");
            else if (cbxTJYS.SelectedValue.Trim().Equals("A"))
                tsql.Add("  and XLXSTZYZ_TJYS='1' ");
            else
                tsql.Add("  and 1<>1 ");
            tsql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            DataSet dsTemp = db.OpenDataSet(tsql);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    string sYZID = dsTemp.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sYZMC = dsTemp.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                    cbxMRTBYZ.Items.Add(new System.Web.UI.WebControls.ListItem(sYZMC, sYZID));
                }
            }
        }

        //初始化下拉框内容
        private void InitControls()
        {
            // The model list holds the single value "BJD", used both as text and value.
            cbxMXBH.ClearItems();
            cbxMXBH.Items.Add(new System.Web.UI.WebControls.ListItem("BJD"));
            cbxMXBH.ShowValue = false;

            cbxTJLX.ClearItems();
            cbxTJLX.Items.Add(new System.Web.UI.WebControls.ListItem("调价格", "1"));
            cbxTJLX.Items.Add(new System.Web.UI.WebControls.ListItem("调因子值", "2"));

            // The full mode list; cbxTYZZFS only displays the dependency factor's mode and is
            // never edited by hand.
            cbxTYZZFS.ClearItems();
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1+加点(%))", "JD"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("加点", "JJ"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1-扣点(%))", "KD"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(系数)", "MX"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(%)", "MP"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(系数)", "DX"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("上点除、下点乘", "SX"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1-下点(%))", "MD"));
            cbxTYZZFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1+上点(%))", "DD"));



            cbxTJMK.ClearItems();
            // Blank module with value "0", which DataLogicValid treats like no module.
            cbxTJMK.Items.Add(new System.Web.UI.WebControls.ListItem("", "0"));
            //检查功能模块是否启用
            if (TableCache.DSActiveModule.IsActiveModule(100860071))
                cbxTJMK.Items.Add(new System.Web.UI.WebControls.ListItem("100860071|线缆销售报价单运费", "100860071"));
            //v2.b b01
            if (TableCache.DSActiveModule.IsActiveModule(100860080))
                cbxTJMK.Items.Add(new System.Web.UI.WebControls.ListItem("100860080|线缆销售报价单盘费", "100860080"));
            //v2.a_b03 按包装长度包装方式调盘费
            if (TableCache.DSActiveModule.IsActiveModule(100860124))
                cbxTJMK.Items.Add(new System.Web.UI.WebControls.ListItem("100860124|按包装长度包装方式调盘费", "100860124"));
            //v2.b_b09 按产品外径报价数量区间调盘费
            if (TableCache.DSActiveModule.IsActiveModule(100860162))
                cbxTJMK.Items.Add(new System.Web.UI.WebControls.ListItem("100860162|按产品外径报价数量区间调盘费", "100860162"));
            // Each module or rule entry is added only when its functional module is active, so the
            // lists vary between installations.
            if (TableCache.DSActiveModule.IsActiveModule(102577028))
                cbxTJMK.Items.Add(new System.Web.UI.WebControls.ListItem("102577028|中标服务费", "102577028"));
            //v2.b_b14 开机费
            if (TableCache.DSActiveModule.IsActiveModule(102585000))
                cbxTJMK.Items.Add(new System.Web.UI.WebControls.ListItem("102585000|开机费", "102585000"));





            cbxTJYS.ClearItems();
            // Blank rule with value "", which is what DataLogicValid, AfterSave and setcbxMRTBYZ
            // test for.
            cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
            //检查功能模块是否启用
            if (TableCache.DSActiveModule.IsActiveModule(100860019))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("1|付款方式", "1"));
            //v2.b_b01 报价数量区间调价
            if (TableCache.DSActiveModule.IsActiveModule(100860021))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("2|导体材料&电压区间&报价数量区间", "2"));
            if (TableCache.DSActiveModule.IsActiveModule(100860022))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("3|产品用途&电压等级分类&报价数量区间", "3"));
            if (TableCache.DSActiveModule.IsActiveModule(100860028))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("4|型号", "4"));
            if (TableCache.DSActiveModule.IsActiveModule(100860029))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("5|销售区域&型号&标准&电压等级&主芯截面范围", "5"));
            if (TableCache.DSActiveModule.IsActiveModule(100860030))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("6|报价数量区间调价米数/报价数量", "6"));
            //v2.b_b02 型号&电压等级&芯线结构&主芯截面范围调价规则表
            if (TableCache.DSActiveModule.IsActiveModule(100860031))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("7|型号&电压等级&芯线结构&主芯截面范围", "7"));
            if (TableCache.DSActiveModule.IsActiveModule(100860039))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("8|付款期限", "8"));
            //v2.b_b17 导体材料&产品用途&电压等级分类&产品特性调价规则表
            if (TableCache.DSActiveModule.IsActiveModule(100860040))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("9|导体材料&产品用途&电压等级分类&产品特性", "9"));
            //V2.b-b18 型号&规格&电压&标准调价规则表
            if (TableCache.DSActiveModule.IsActiveModule(100860041))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("A|型号&规格&电压&标准", "A"));
            if (TableCache.DSActiveModule.IsActiveModule(100860054))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("B|销售单位", "B"));
            //v2.b_b20 产品目录&主芯截面范围&产品特性调价规则表
            if (TableCache.DSActiveModule.IsActiveModule(100860072))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("C|产品目录&主芯截面范围&产品特性", "C"));
            if (TableCache.DSActiveModule.IsActiveModule(100860085))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("D|颜色&主芯截面范围", "D"));
            if (TableCache.DSActiveModule.IsActiveModule(100860086))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("E|型号&电压&主芯截面范围&报价数量区间", "E"));
            //v2.b_b16 导体材料&电压&芯线结构&主芯截面范围&报价数量区间加价/报价数量调价规则表
            if (TableCache.DSActiveModule.IsActiveModule(100860089))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("F|导体材料&电压&芯线结构&报价数量区间加价/报价数量", "F"));
            if (TableCache.DSActiveModule.IsActiveModule(100860133))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("G|电压&芯线结构&导体材料&主芯截面范围&报价数量区间", "G"));
            //v2.b_b19  型号&电压等级&颜色&主芯截面范围&报价数量区间加价/报价数量调价规则表
            if (TableCache.DSActiveModule.IsActiveModule(100860135))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("H|型号&电压等级&颜色&主芯截面范围&报价数量区间加价/报价数量", "H"));
            //v2.b_20210726 工艺分类&导体类型&电压等级&主芯截面范围调价规则表 
            if (TableCache.DSActiveModule.IsActiveModule(100860149))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("I|工艺分类&导体类型&电压等级&主芯截面范围", "I"));
            //v2.b_20210802 线缆特征类型&特征调价规则表
            if (TableCache.DSActiveModule.IsActiveModule(100860150))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("J|线缆特征类型&特征", "J"));
            //v2.b_20210821 导体类型&电压等级/材料重量调价规则表  
            if (TableCache.DSActiveModule.IsActiveModule(100860152))
                cbxTJYS.Items.Add(new System.Web.UI.WebControls.ListItem("K|导体类型&电压等级/材料重量", "K"));
            cbxTJYS.ShowValue = false;


            // Both workflow lists are filled from the same workflow source "XLXSBJ_BJD".
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxWPIDLIST);
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxZDWPIDLIST);
        }

        //返回新序号
        private double getNewXH()
        {
            // Computes the order for a new or copied factor.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            // "like 'BJD'" has no wildcard, so it matches the same rows as equality.
            tsql.Add("select max(XLXSTZYZ_XSXH) from XLXSTZYZ where XLXSTZYZ_MXBH like 'BJD'");
            DataSet dsTemp = db.OpenDataSet(tsql);
            // max over no rows gives NULL, which turns into an empty string, so the first factor
            // gets 100.
            if (!string.IsNullOrEmpty(dsTemp.Tables[0].Rows[0][0].ToString().Trim()))
            {
                return CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0][0].ToString()) + 100;
            }
            else
            {
                return 100;
            }
        }

        //返回报价分类名称，和标识ID拼成SUBTITLE
        private string getBJFLMC(string sBJFLID)
        {
            // Looks up the quote category name for the ordering-rule message; an unknown ID gives
            // "".
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlQuery = new SqlBuilder(db);
            sqlQuery.Clear();
            sqlQuery.Add("SELECT XLXSBJFL_BJFLMC FROM XLXSBJFL WHERE 1=1 and XLXSBJFL_BJFLID = :pBJFLID ");
            sqlQuery.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = db.OpenDataSet(sqlQuery);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        //判断是否需要调整嗲有调价因子的报价分类的计算公式
        private bool NeedChangeJSGS()
        {
            //调价因子自身的计算方式，调价因子的调价方式，调价因子的调价因子值
            if (txtOLD_JJFS.Value.Trim() != cbxJJFS.SelectedValue.Trim() || txtOLD_TYZZYZID.Value.Trim() != cbxTYZZYZID.SelectedValue.Trim() || txtOLD_TJYZID.Value != cbxTJYZID.SelectedValue.Trim())
                return true;
            else
                return false;
        }

        //判断因子是否被引用作为报价分类的调价因子
        private bool YZIDisUsed(string sYZID)
        {
            // A factor counts as used as soon as any quote category row references it, whatever
            // that category's formula state.
            string sqlTemp = string.Format(@"select 1 from  XLXSBJFLYZ  where  XLXSBJFLYZ_YZID='{0}'", EscapeSql(sYZID));
            if (CMISproDataBase.ExistsRecord("DBERP", sqlTemp))
                return true;
            else
                return false;
        }

        //2.a_b13 判断报价分类中，是否被启用公式
        private bool IsQYGS(string sBJFLID)
        {
            // Null is turned into a single space, and SQL Server ignores trailing spaces when
            // comparing, so null, empty and blank formulas all count as no formula.
            if(CMISproDataBase.ExistsRecord("DBERP",string.Format("select 1 from XLXSBJFL where XLXSBJFL_BJFLID='{0}' and isnull(XLXSBJFL_TZQCPBJGS,' ') <> ' ' ", EscapeSql(sBJFLID))))
                return true;
            else
                return false;
        }

        //报价因子调因子值方式设置
        private void setcbxTYZZYZID()
        {
            // Lists type "2" BJD factors other than this one, because a factor cannot depend on
            // itself.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            tsql.Add("select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJLX='2' and XLXSTZYZ_YZID<>'" + EscapeSql(txtYZID.Text.Trim()) + "' order by XLXSTZYZ_XSXH,ID");
            DataSet dsTemp = db.OpenDataSet(tsql);
            // The list is cleared and refilled only when rows are found; with no rows the previous
            // items stay.
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                cbxTYZZYZID.ClearItems();
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    string sYZID = dsTemp.Tables[0].Rows[i]["ID"].ToString().Trim();
                    string sYZMC = dsTemp.Tables[0].Rows[i]["Name"].ToString().Trim();
                    cbxTYZZYZID.Items.Add(new System.Web.UI.WebControls.ListItem(sYZMC, sYZID));
                }
            }
        }

        /// <summary>
        /// 获取调因子的调价反算比例
        /// </summary>
        /// <param name="sYZID">调价因子ID</param>
        /// <param name="dYZZXX">调价比例下限</param>
        /// <param name="dYZZSX">调价比例上限</param>
        public static void GetTJBYZZFW(string sYZID, ref double dYZZXX, ref double dYZZSX)
        {
            // Static lookup of a factor's lower and upper bounds; when the factor is not found,
            // the ref values keep what the caller passed in.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add(" select XLXSTZYZ_TJBZXYZZ,XLXSTZYZ_TJBZDYZZ from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = :pYZID ");
            tsql.ParamByName("pYZID").Value = sYZID;

            DataSet ds = db.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                dYZZXX = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSTZYZ_TJBZXYZZ"].ToString().Trim());
                dYZZSX = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSTZYZ_TJBZDYZZ"].ToString().Trim());
            }
        }

        protected void cbxTJYS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Repeats the price-table listing of SetComboxItems for the new rule; the two copies
            // must keep the same label format and filtering.
            List<PriceTableRecord> jgbxxList = XLBJDUtils.GetPriceRecordList("BJD");
            cbxJGBID.ClearItems();
            string sTYS = cbxTJYS.SelectedValue.Trim();

            foreach (PriceTableRecord jgbxxItem in jgbxxList)
            {
                if (jgbxxItem.AdjustRule.Equals(sTYS))
                {
                    string sJGBID = jgbxxItem.PriceTableId;
                    string sYXQS = jgbxxItem.ValidFrom;
                    string sYXQZ = jgbxxItem.ValidTo;
                    string sJGBMC = jgbxxItem.PriceTableName;
                    if (sYXQS.Equals(""))
                        sYXQS = "--";
                    else
                        sYXQS = CMISproConvert.ConvertDate(sYXQS);

                    if (sYXQZ.Equals(""))
                        sYXQZ = "--";
                    else
                        sYXQZ = CMISproConvert.ConvertDate(sYXQZ);

                    if (sJGBMC.Equals(""))
                        cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                    else
                        cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + "|" + sJGBMC, sJGBID));
                }
            }

            // With no rule chosen the first table is selected automatically; for a real rule the
            // user must pick one.
            if (cbxJGBID.ItemsCount > 0 && cbxTJYS.SelectedValue.Trim().Equals(""))
                cbxJGBID.SelectedIndex = 0;

            if (cbxJGBID.ItemsCount > 0)
            {
                cbxJGBID.Tag = gtComboBox.DTagStates.MustSelect;
            }
            else
            {
                cbxJGBID.Tag = gtComboBox.DTagStates.Normal;
            }

            if (cbxTJYS.SelectedValue.Equals("A"))
            {
                chkSFFZF.Enabled = true;
            }
            else
            {
                // Leaving rule "A" unticks chkSFFZF as well as disabling it, so the flag cannot be
                // saved for another rule.
                chkSFFZF.Checked = false;
                chkSFFZF.Enabled = false;
            }
            // The default rule factor follows the rule as on loading (its choices, and SetControlState's enabling).
            setcbxMRTBYZ();
            // Same rule set as SetControlState's test for cbxMRTBYZ.
            cbxMRTBYZ.Enabled = sTYS.Equals("7") || sTYS.Equals("E") || sTYS.Equals("A");
        }

        protected void cbxTJLX_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Only Edit reacts; in other states the type change is left to the next
            // SetControlState and SetComboxItems.
            if (ControlState == TControlState.Edit)
            {
                if (cbxTJLX.SelectedValue.Trim().Equals("2"))
                {

                    //清空并禁用：调因子值因子；调因子值方式；加价标志；不参与调价；外挂文件
                    cbxTYZZYZID.SelectedValue = "";
                    // The mode display is blanked together with the dependency selection, since
                    // type "2" has no dependencies.
                    cbxTYZZFS.SelectedValue = "";
                    cbxTYZZYZID.Enabled = false;
                    chkHCBZ.Checked = false;
                    chkHCBZ.Enabled = false;
                    chkBCYTJ.Checked = false;
                    chkBCYTJ.Enabled = false;
                    // Clearing the workflow selection keeps a type "2" record from being saved
                    // with one.
                    cbxWPIDLIST.SelectedValue = "";
                    cbxWPIDLIST.Enabled = false;


                    //将调因子值因子 调价因子值 刷新为当前值
                    cbxTJYZID.ClearItems();
                    // A type "2" factor targets itself, so the target list is reduced to this
                    // factor's own ID.
                    cbxTJYZID.Items.Add(new System.Web.UI.WebControls.ListItem(txtYZID.Text.Trim(), txtYZID.Text.Trim()));
                    cbxTJYZID.SelectedValue = txtYZID.Text.Trim();

                    // Type "2" gets the three modes JD, JJ and KD, with JJ shown as "加点".
                    cbxJJFS.ClearItems();
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1+加点(%))", "JD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("加点", "JJ"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1-扣点(%))", "KD"));
                }
                else
                {
                    //启用：调因子值因子；调因子值方式；加价标志；不参与调价
                    cbxTYZZYZID.Enabled = true;
                    // Switching back to type "1" re-enables the fields; values cleared earlier are
                    // not restored.
                    chkHCBZ.Enabled = true;
                    chkBCYTJ.Enabled = true;
                    cbxWPIDLIST.Enabled = true;


                    //调因子值因子
                    setcbxTYZZYZID();

                    //调因子值因子，调因子值刷新，调价方式刷新
                    TComboBox.SetComboBox("DBERP", cbxTJYZID, "select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and (XLXSTZYZ_TJLX='1' or XLXSTZYZ_YZID='" + EscapeSql(txtYZID.Text.Trim()) + "') order by XLXSTZYZ_XSXH,ID", false);

                    // The target query includes this factor's own ID even while its stored type is
                    // still "2", so the self-target chosen under type "2" stays valid; the full
                    // mode list is restored.
                    cbxJJFS.ClearItems();
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1+加点(%))", "JD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("加价(元)", "JJ"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1-扣点(%))", "KD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(系数)", "MX"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(%)", "MP"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(系数)", "DX"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("上点除、下点乘", "SX"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("乘以(1-下点(%))", "MD"));
                    cbxJJFS.Items.Add(new System.Web.UI.WebControls.ListItem("除以(1+上点(%))", "DD"));
                }
            }

        }

        /// <summary>
        /// Keeps cbxZDWPIDLIST usable only while chkYZZZD is ticked, in any editing state.
        /// </summary>
        protected void chkYZZZD_OnCheckedChanged(object sender, EventArgs e)
        {
            //计算关联调因子
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy|| ControlState == TControlState.Edit)
            {
                if (chkYZZZD.Checked == true)
                {
                    cbxZDWPIDLIST.Enabled = true;
                }
                else
                {
                    // Unticking also clears the selection, so no workflow list stays saved with
                    // the flag off.
                    cbxZDWPIDLIST.SelectedValue = "";
                    cbxZDWPIDLIST.Enabled = false;
                }
            }
        }

        protected void cbxTYZZYZID_SelectedIndexChanged(object sender, EventArgs e)
        {

            //调因子值因子选择的时候，调因子值方式刷新设置
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            // Reads the stored mode of the chosen dependency factor to show it in cbxTYZZFS.
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            tsql.Add("select XLXSTZYZ_JJFS from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID");
            // The whole SelectedValue is matched by equality, so a value that names no single BJD
            // factor, such as a comma-joined pair, finds no row.
            tsql.ParamByName("pYZID").Value = cbxTYZZYZID.SelectedValue.Trim();
            DataSet dsTemp = db.OpenDataSet(tsql);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                // A stored mode containing a comma has no single value to show, so the display is
                // blanked and hidden.
                if (dsTemp.Tables[0].Rows[0][0].ToString().Trim().Contains(","))
                {
                    cbxTYZZFS.SelectedValue = "";
                    cbxTYZZFS.Visible = false;

                }
                else
                {
                    cbxTYZZFS.SelectedValue = dsTemp.Tables[0].Rows[0][0].ToString().Trim();
                    cbxTYZZFS.Visible = true;
                }
            }
            else
            {
                // When no row matches, the display is only blanked and its visibility is left as
                // it was.
                cbxTYZZFS.SelectedValue = "";
            }
        }

        /// <summary>
        /// Keeps the bound fields' decimals in step with the chosen mode while the user edits,
        /// using the same rule as SetControlState.
        /// </summary>
        protected void cbxJJFS_SelectedIndexChanged(object sender, EventArgs e)
        {
            //调价因子因子值选择时，调价方式不为空，自动刷新下限因子值和上限因子值的小数位数
            if (cbxJJFS.SelectedValue.Trim().Equals("MX") || cbxJJFS.SelectedValue.Trim().Equals("DX"))
            {
                txtZDYZZ.DecimalPlaces = 4;
                txtZXYZZ.DecimalPlaces = 4;
            }
            else
            {
                txtZDYZZ.DecimalPlaces = 2;
                txtZXYZZ.DecimalPlaces = 2;
            }

        }

        /// <summary>
        /// Builds the ordered term list for one quote category: one item per factor of the category
        /// plus, when the stored formula contains TZZDXJ, one extra JD item. YZJJFS maps each item
        /// ID to its mode for GetJSGS.
        /// </summary>
        private List<SequencedItem> GetBJFLYZXX(string sBJFLID, out Dictionary<string, string> YZJJFS)
        {

            YZJJFS = new Dictionary<string, string>();
            List<SequencedItem> bjflyzxxList = new List<SequencedItem>();

            //绘制调因子公式
            List<CategoryFactorInfo> yzxxList = XLBJDUtils.GetBJFLYZXXByBJFLID(sBJFLID);
            if (yzxxList.Count > 0)
            {
                foreach (CategoryFactorInfo yzxxItem in yzxxList)
                {
                    AdjustFactorInfo entityTZYZ = XLBJDUtils.GetYZXXByYZID(yzxxItem.FactorId);

                    SequencedItem bjflyzxx = new SequencedItem();
                    // Count starts as the factor's own ID, its term in the formula; GetJSGS later
                    // wraps or sums it.
                    bjflyzxx.ItemId = entityTZYZ.XLXSTZYZ_YZID;
                    bjflyzxx.Sequence = CMISproConvert.StrToFloat(entityTZYZ.XLXSTZYZ_XSXH);
                    bjflyzxx.Kind = entityTZYZ.XLXSTZYZ_TJLX;
                    bjflyzxx.TargetItemId = entityTZYZ.XLXSTZYZ_TJYZID;
                    bjflyzxx.TYZZYZID = entityTZYZ.XLXSTZYZ_TYZZYZID;
                    bjflyzxx.Mode = entityTZYZ.XLXSTZYZ_JJFS;
                    bjflyzxx.Count = entityTZYZ.XLXSTZYZ_YZID;//生成公式专用

                    bjflyzxxList.Add(bjflyzxx);
                    // The indexer rather than Add is used, so a repeated ID overwrites instead of
                    // throwing.
                    YZJJFS[bjflyzxx.ItemId] = bjflyzxx.Mode;
                }
            }


            //追加特指下降的系数
            if (IsTZZDXJContained(sBJFLID))
            {
                string sTZZD4K0JSGS = string.Empty;
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(db);
                tsql.Clear();
                tsql.Add("select XLXSBJFL_TZQCPBJGS from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
                tsql.ParamByName("pBJFLID").Value = sBJFLID;
                DataSet dsTemp = db.OpenDataSet(tsql);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    // Stays 0 when no suitable factor is found, which places the TZZDXJ item by
                    // order 0.
                    double sJSXH = 0;
                    string sYZID = "TZZDXJ";
                    sTZZD4K0JSGS = dsTemp.Tables[0].Rows[0][0].ToString().Trim();
                    int ikj = sTZZD4K0JSGS.IndexOf("TZZDXJ");
                    // Searches backwards from TZZDXJ for "BJ"; IsTZZDXJContained has already
                    // confirmed that the formula contains the marker.
                    int ibj = sTZZD4K0JSGS.Substring(0,ikj).LastIndexOf("BJ");

                    while (ibj != -1)
                    {
                        // Four characters from "BJ" are taken as a factor ID; in
                        // "…BJ03…BJ07…TZZDXJ", BJ07 is tried first and then BJ03.
                        string str4k0 = sTZZD4K0JSGS.Substring(ibj, 4);
                        if (XLBJDUtils.GetYZXXByYZID(str4k0).XLXSTZYZ_TJLX == "1" && XLBJDUtils.GetYZXXByYZID(str4k0).XLXSTZYZ_TJYZID.Equals(str4k0))
                        {
                            // The first price-type factor that targets itself gives order + 0.5,
                            // so TZZDXJ sorts just after it; order 300 gives 300.5.
                            sJSXH = CMISproConvert.StrToFloat(XLBJDUtils.GetYZXXByYZID(str4k0).XLXSTZYZ_XSXH, 0) + 0.5;
                            break;
                        }

                        ibj = sTZZD4K0JSGS.Substring(0, ibj).LastIndexOf("BJ");
                    }

                    SequencedItem bjflyzxx = new SequencedItem();
                    bjflyzxx.ItemId = sYZID;
                    bjflyzxx.Sequence = sJSXH;
                    bjflyzxx.Kind = "1";
                    bjflyzxx.TargetItemId = sYZID;
                    bjflyzxx.TYZZYZID = "";
                    // The TZZDXJ item is applied as a percentage markup, JD, targeting itself.
                    bjflyzxx.Mode = "JD";
                    bjflyzxx.Count = sYZID;//生成公式专用

                    bjflyzxxList.Add(bjflyzxx);
                    YZJJFS[bjflyzxx.ItemId] = bjflyzxx.Mode;
                }
            }


            //按计算顺序排序，如序号相等，则按调因子自身在前
            bjflyzxxList.Sort(new BJFLYZXXComparer());

            // Returned already sorted by the comparer.
            return bjflyzxxList;
        }

        /// <summary>
        /// Rebuilds a category formula from "JGBBJ" in three passes: dependency factors wrap each
        /// price factor's term, price factors with the same target are summed, and each group is
        /// then applied to the formula with its mode.
        /// </summary>
        private string GetJSGS(string sBJFLID)
        {
            Dictionary<string, string> drygs = new Dictionary<string, string>();
            List<SequencedItem> pyzxxList = GetBJFLYZXX(sBJFLID, out drygs);


            //从序号最低的调因子自身开始处理
            string formula = "JGBBJ";
            //第一步：处理调因子值因子，先处理加价类
            foreach (var item in pyzxxList)
            {
                // SequencedItem is a reference type (the indexed Count assignments below compile),
                // so changing Count here changes the list's item.
                SequencedItem pyzxx = item;
                // Only price-type items with dependencies are wrapped; for BJ05 depending on BJ09
                // with mode JD, Count becomes "BJ05*(1+BJ09/100)".
                if (!string.IsNullOrEmpty(pyzxx.TYZZYZID) && pyzxx.Kind == "1")
                {
                    string[] yzzzlist = pyzxx.TYZZYZID.Split(',');
                    //先处理调因子值因子，调价因子在调因子值因子前面的把自身因子值已改变
                    for (int i = 0; i < yzzzlist.Length; i++)
                    {
                        // A dependency that is not a factor of this category is skipped, because
                        // its mode is unknown here.
                        if (drygs.ContainsKey(yzzzlist[i]))//调因子值因子加点/扣点除外，调因子值因子应该也要替换之后才能算到计算顺右边那个
                            pyzxx.Count = GetJSGSbyJJFS(pyzxx.Count, yzzzlist[i], drygs[yzzzlist[i]]);
                    }
                }
            }

            //第二步：处理调因子值因子，再处理加价类
            Dictionary<string, SequencedItem> RepeatTJYZ = new Dictionary<string, SequencedItem>();

            foreach (var item in pyzxxList)
            {
                SequencedItem pyzxx = item;
                // Type "2" items never enter the chain themselves; they reach the formula only
                // through the wrapping above.
                if (pyzxx.Kind == "1")
                {
                    if (RepeatTJYZ.ContainsKey(pyzxx.TargetItemId))
                    {
                        // Later items with the same target add their terms to the first one: BJ03
                        // and BJ04 both targeting BJ03 give "(BJ03+BJ04)", applied with BJ03's
                        // mode.
                        RepeatTJYZ[pyzxx.TargetItemId].Count = "(" + RepeatTJYZ[pyzxx.TargetItemId].Count + "+" + pyzxx.Count + ")";
                    }
                    else
                    {
                        // The first item in sorted order represents the group, so its mode and its
                        // position decide where the sum enters.
                        RepeatTJYZ[pyzxx.TargetItemId] = pyzxx;
                    }
                }
            }


            //最后：统一处理加点、扣点、上点
            foreach (var item in RepeatTJYZ.Values)
            {
                SequencedItem pyzxx = item;
                // Applied one group after another; with BJ01 JD and then BJ02 JJ, "JGBBJ" becomes
                // "(JGBBJ*(1+BJ01/100)+BJ02)".
                formula = GetJSGSbyJJFS(formula, pyzxx);
            }

            return formula;

        }

        /// <summary>
        /// Wraps a formula with one term according to a mode; JJ adds in parentheses, the
        /// percentage modes divide the term by 100, and MX and DX use the term as a coefficient.
        /// </summary>
        private string GetJSGSbyJJFS(string sformula, string sYZZGS, string sJJFS)
        {
            switch (sJJFS)
            {
                case "JD":
                    return sformula + "*(1+" + sYZZGS + "/100)";
                case "KD":
                    // For KD with term "BJ02", "X" becomes "X/(1-BJ02/100)".
                    return sformula + "/(1-" + sYZZGS + "/100)";
                case "DD":
                    return sformula + "/(1+" + sYZZGS + "/100)";
                case "MD":
                    return sformula + "*(1-" + sYZZGS + "/100)";
                case "JJ":
                    return "(" + sformula + "+" + sYZZGS + ")";
                case "MX":
                    return sformula + "*" + sYZZGS;
                case "MP":
                    return sformula + "*(" + sYZZGS + "/100.00)";
                case "DX":
                    return sformula + "/(" + sYZZGS + ")";
                // SX and any unknown mode leave the formula unchanged, which is why DataLogicValid
                // refuses SX for factors used by formula categories.
                default:
                    return sformula;
            }
        }

        private string GetJSGSbyJJFS(string sformula, SequencedItem bJFLYZXX)
        {
            // Applies an item's accumulated term with its own mode.
            return GetJSGSbyJJFS(sformula, bJFLYZXX.Count, bJFLYZXX.Mode);
        }

        private bool IsTZZDXJContained(string sBJFLID)
        {
            // Tests whether the category's stored formula contains the TZZDXJ marker anywhere.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJFL where XLXSBJFL_TZQCPBJGS like '%TZZDXJ%' and XLXSBJFL_BJFLID='{0}'", EscapeSql(sBJFLID))))
                return true;
            else
                return false;
        }

        //转义SQL字符串常量中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal, so "a'b" becomes "a''b";
            // null becomes "".
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}

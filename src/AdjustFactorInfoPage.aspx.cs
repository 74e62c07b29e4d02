/*
 * Edits one adjustment-factor record of table XLXSTZYZ under detail code JZJ on a single-card
 * page, overriding hooks of SingleCardBase to load, lay out, validate and save it. Hidden fields
 * keep the keys, name, method, adjust factor and target factor as last loaded or saved. On
 * postbacks LoadRecord feeds the old keys back into the entity's Param, and after a save
 * NeedChangeJSGS compares the other values with the current selections. DataLogicValid runs
 * database checks on uniqueness, on rule and method combinations, and on the order of JJ factors
 * against other methods within each price table (XLXSJGBYZ) that links the factor. AfterSave
 * creates and links a price table in XLXSJGB when none exists for the chosen rule, and regenerates
 * the formulas of the linked formula-enabled price tables when the method or linked factors
 * changed; selection-change handlers keep dependent controls in line with the chosen rule, method
 * and type.
 */
#region 引用命名空间

using System;
using System.Data;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL.EDataField;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Caching;

using System.Collections.Generic;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_PUBLIC.gtFunctionSDC;


#endregion

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Page class registered with the base as CurEntity and CurMaster in Page_Load; its overrides
    /// and helpers below share the controls and hidden fields declared here.
    /// </summary>
    public class AdjustFactorInfoPage : BraraRia.N_MODEL.Page.SingleCardBase 
    {
        #region AutoPageComponents

        protected gtLabel GtLabel1;
        protected gtComboBox DetailCodeBox;
        protected gtLabel GtLabel3;
        protected gtTextBox txtYZID;
        protected gtLabel GtLabel7;
        protected gtTextBox FactorNameBox;
        protected gtLabel GtLabel8;
        protected gtComboBox AdjustTypeBox;
        protected gtLabel GtLabel12;
        protected gtCheckedDropDownList TargetFactorBox;
        protected gtComboBox TargetFactorMethodBox;
        protected gtLabel AdjustMethodLabel;
        protected gtComboBox AdjustFactorBox;
        protected gtComboBox AdjustMethodBox;
        protected gtLabel GtLabel11;
        protected gtComboBox AdjustFactorTypeBox;
        protected gtLabel GtLabel10;
        protected gtComboBox PriceTableBox;
        protected gtLabel GtLabel2;
        protected gtComboBox QuoteMaterialBox;
        protected gtLabel GtLabel17;
        protected gtComboBox DefaultFactorBox;
        protected gtLabel GtLabel9;
        protected gtNumTextBox SortNoBox;
        protected gtCheckBox NonZeroFactorCheck;
        protected gtCheckBox CoverAllProductsCheck;
        protected gtLabel GtLabel4;
        protected gtTextBox RemarkBox;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime ModifiedTimeBox;
        /// <summary>
        /// Holds the maintainer's user id beside the name in txtWHR; set from tSession on new, on
        /// copy and before each save.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Key values as last loaded or saved; on postbacks LoadRecord passes txtOLD_MXBH and
        /// txtOLD_YZID to the entity as OLD_XLXSTZYZ_MXBH and OLD_XLXSTZYZ_YZID.
        /// </summary>
        protected HiddenField txtOLD_MXBH;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Name at load time; DataLogicValid rechecks name uniqueness in Edit only when
        /// FactorNameBox differs from it.
        /// </summary>
        protected HiddenField OldFactorNameField;
        /// <summary>
        /// Load-time adjust factor, method and target factor; NeedChangeJSGS compares them with the
        /// current selections to decide whether price-table formulas must be rebuilt.
        /// </summary>
        protected HiddenField txtOLD_TJYZID;
        protected HiddenField txtOLD_JJFS;
        protected HiddenField txtOLD_TYZZYZID;

        #endregion
        /// <summary>
        /// Record object handed to the base as CurEntity; LoadRecord adds the OLD_ key parameters
        /// to its Param before loading.
        /// </summary>
        CablePriceFactorEntity entity = new CablePriceFactorEntity();

        /// <summary>
        /// Typed view of the master page, used to switch off its insert, copy and delete buttons.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        #region Page

        /// <summary>
        /// Runs on every request: registers module id, title, master and entity with the base, sets
        /// the card size, and builds the fixed combo choices only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        	this.UMID = 100860004;
            UMName = "线缆销售报价价格表调价因子";
            this.CurMaster = Master;
            this.CurEntity = entity;

            this.PageHeight = 400;
            this.PageWidth = 550;

            // Only existing records are edited from this card: the master's new, copy and delete
            // buttons are turned off.
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;

            if (!IsPostBack)
            {                
                // The rule list depends on module activation checks, so the fixed lists are built
                // once rather than on every postback.
                InitControls();
            }            
            InitPage();
        }
        #endregion

        #region SetControlState 设置界面元素的状态
        /// <summary>
        /// Applies enabling rules on top of the base state. Maintainer, time, factor id, detail
        /// code and target method are always read-only; the rest depends on the current rule
        /// (AdjustFactorTypeBox), method (AdjustMethodBox) and type (AdjustTypeBox). The
        /// selection-change handlers further down repeat the rule and method rules when the user
        /// changes a selection.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.ModifiedTimeBox.Enabled = false;
            this.txtYZID.Enabled = false;
            this.DetailCodeBox.Enabled = false;
            this.TargetFactorMethodBox.Enabled = false;

            // Cover-all-products can't be ticked with method SX or with the empty rule;
            // cbxJJFS_SelectedIndexChanged and cbxTJYS_SelectedIndexChanged also untick it in that
            // case.
            if (AdjustMethodBox.SelectedValue.Trim().Equals("SX") || AdjustFactorTypeBox.SelectedValue.Trim().Equals(""))
            {
                CoverAllProductsCheck.Enabled = false;
            }
            // Quote material is open only for rule 1 with method JJ, the same pair DataLogicValid
            // demands whenever a material is chosen.
            if (!AdjustFactorTypeBox.SelectedValue.Trim().Equals("1")||! AdjustMethodBox.SelectedValue.Trim().Equals("JJ"))
            {
                QuoteMaterialBox.Enabled = false;
            }
            // Default factor is open only for rules 1, 4, 8 and 9, the same set
            // cbxTJYS_SelectedIndexChanged uses.
            if (!AdjustFactorTypeBox.SelectedValue.Trim().Equals("1") && 
                !AdjustFactorTypeBox.SelectedValue.Trim().Equals("4") && 
                !AdjustFactorTypeBox.SelectedValue.Trim().Equals("8") && 
                !AdjustFactorTypeBox.SelectedValue.Trim().Equals("9"))
                DefaultFactorBox.Enabled = false;


            // Once any price table links this factor in XLXSJGBYZ its type is locked; an unlinked
            // factor keeps the type editable.
            if (ControlState != TControlState.Browse)
            {
                if (YZIDisUsed(txtYZID.Text.Trim()))
                    AdjustTypeBox.Enabled = false;
                else
                    AdjustTypeBox.Enabled = true;
            }

            // In Edit, type 2 (adjust the factor value) has no target factor to pick, matching
            // what cbxTJLX_SelectedIndexChanged does on a change.
            if (ControlState == TControlState.Edit)
            {                
                if (AdjustTypeBox.SelectedValue.Trim().Equals("2"))
                {
                    TargetFactorBox.Enabled = false;
                }
                else
                {
                    TargetFactorBox.Enabled = true;
                }               
            }
        }
        #endregion

        #region LoadRecord 加载数据库记录
        /// <summary>
        /// Gives the entity the key of the record to load, then snapshots the loaded values into
        /// the hidden fields.
        /// </summary>
        protected override void LoadRecord()
        {
            // First request: keys come from page parameters, and a missing or empty parameter
            // becomes an empty string. Postbacks: keys come from the hidden fields, which
            // Master_BeforeSaveAction points at the new keys before an add or copy is saved.
            if (!IsPostBack)
            {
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
                entity.Param.Add("OLD_XLXSTZYZ_MXBH", txtOLD_MXBH.Value);
                entity.Param.Add("OLD_XLXSTZYZ_YZID", txtOLD_YZID.Value);
            }            
            // Param is filled before this call so the base load runs with the OLD_ keys already in
            // place.
            base.LoadRecord();            
            
            // Baseline for the Edit name check in DataLogicValid and for NeedChangeJSGS after a
            // save.
            txtOLD_MXBH.Value = DetailCodeBox.Text.Trim();
            txtOLD_YZID.Value = txtYZID.Text.Trim();
            OldFactorNameField.Value = FactorNameBox.Text.Trim();
            txtOLD_TJYZID.Value = AdjustFactorBox.SelectedValue.Trim();
            txtOLD_TYZZYZID.Value = TargetFactorBox.SelectedValue.Trim();
            txtOLD_JJFS.Value = AdjustMethodBox.SelectedValue.Trim();
        }
        #endregion
                
        #region OnNewRecorder 新增一条记录时的处理事务        
        /// <summary>
        /// Defaults for a new record: detail code JZJ, a sort number after the current maximum, the
        /// session user as maintainer, the current time, the empty rule and type 1.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            DetailCodeBox.Text = "JZJ";
            SortNoBox.Value = getNewXH();            
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
            // A single space; every check on this box trims it, so it counts as the empty rule.
            AdjustFactorTypeBox.SelectedValue = " ";
            AdjustTypeBox.SelectedValue = "1";
        }
        
        /// <summary>
        /// Same stamps as a new record, but rule and type stay as copied.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();            
            DetailCodeBox.Text = "JZJ";
            SortNoBox.Value = getNewXH();            
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        #endregion

        #region DataLogicValid 数据合法性检验
        /// <summary>
        /// Runs after the base checks; each failing check shows its message and returns false at
        /// once, so the first failure stops the save. Order: keys and name, price table,
        /// checkboxes, quote material, adjust factor method, rule and method pairs, one group for
        /// rules 2/6/7, JJ ordering per price table, then SX against formula tables.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;
            // One builder is reused for several queries below; each use either clears it first or
            // only resets parameter values.
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);

            // A new row must not reuse the key (detail code plus factor id), nor a name already
            // used under the same detail code.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                if (CMISproDataBase.ExistsRecord("DBERP",
                    "select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='"+QuoteSql(DetailCodeBox.Text)+"' and XLXSTZYZ_YZID='"+QuoteSql(txtYZID.Text.Trim())+"' "))
                {
                    ShowMessage("已存在编号相同的记录，不允许保存！");
                    return false;
                }
                if (CMISproDataBase.ExistsRecord("DBERP",
                    "select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='" + QuoteSql(DetailCodeBox.Text) + "' and XLXSTZYZ_YZMC='" + QuoteSql(FactorNameBox.Text.Trim()) + "' "))
                {
                    ShowMessage("调价因子名称已存在，不允许保存！");
                    return false;
                }
            }

            // In Edit the key is read-only, so only a changed name is checked; comparing with
            // OldFactorNameField keeps the record from clashing with its own row.
            if (ControlState == TControlState.Edit)
            {
                if (!FactorNameBox.Text.Trim().Equals(OldFactorNameField.Value.Trim()))
                {
                    if (CMISproDataBase.ExistsRecord("DBERP",
                    "select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='" + QuoteSql(DetailCodeBox.Text) + "' and XLXSTZYZ_YZMC='" + QuoteSql(FactorNameBox.Text.Trim()) + "' "))
                    {
                        ShowMessage("调价因子名称已存在，不允许保存！");
                        return false;
                    }
                }
            }
            // When price tables exist for the rule one must be picked; with an empty list
            // AfterSave creates one instead.
            if (PriceTableBox.ItemsCount > 0 )
            {
                if (PriceTableBox.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("调价表为空，不允许保存！");
                    return false;
                }
            }

            // The non-zero factor option and cover-all-products exclude each other.
            if (NonZeroFactorCheck.Checked && CoverAllProductsCheck.Checked)
            {
                ShowMessage("“因子值不为0”与“覆盖全产品”不能同时勾选！");
                return false;
            }

            if (!QuoteMaterialBox.SelectedValue.Trim().Equals(""))
            {
                if (!(AdjustFactorTypeBox.SelectedValue.Trim().Equals("1")&&AdjustMethodBox.SelectedValue.Trim().Equals("JJ")))
                {
                    ShowMessage("调价因素为1且调价方式为“加价（元）”时才可以指定报价材料！");
                    return false;
                }
            }

            // Choosing another factor as adjust factor requires that factor's XLXSTZYZ_JJFS to
            // equal the current method. Example: current JZ5 with JD and chosen JZ2 stored with JJ
            // finds no row, so the save is refused.
            if (!AdjustFactorBox.SelectedValue.Trim().Equals(txtYZID.Text.Trim()))
            {
                if (!CMISproDataBase.ExistsRecord("DBERP",
                                 string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_YZID='{0}' and XLXSTZYZ_JJFS='{1}'",
                                 QuoteSql(AdjustFactorBox.SelectedValue.Trim()), QuoteSql(AdjustMethodBox.SelectedValue.Trim())
                                 )))
                {
                    ShowMessage(AdjustFactorBox.SelectedValue.Trim()+ "因子的调价方式与当前" +txtYZID.Text.Trim()+"因子的调价方式不一致，不允许保存！");
                    return false;
                }
            }

            // Rule 8 allows only method JJ.
            if (AdjustFactorTypeBox.SelectedValue.Trim().Equals("8")&&
                    !AdjustMethodBox.SelectedValue.Trim().Equals("JJ"))
            {
                ShowMessage("当前调价因素暂时只支持“加价（元）”一种调价方式！");
                return false;
            }
            // Rules 2, 6 and 7 allow only method JD, and among JZJ factors other than this one
            // only one of these three rules may be in use.
            if (AdjustFactorTypeBox.SelectedValue.Trim().Equals("2") ||
                AdjustFactorTypeBox.SelectedValue.Trim().Equals("6") ||
                AdjustFactorTypeBox.SelectedValue.Trim().Equals("7"))
            {
                if (!AdjustMethodBox.SelectedValue.Trim().Equals("JD"))
                {
                    ShowMessage("当前调价因素暂时只支持“乘以(1+加点(%))”一种调价方式！");
                    return false;
                }
                
                // pYZID stays bound while pTJYS is reset for each of the two other rules, so both
                // lookups exclude the current factor.
                sql.Clear();
                sql.Add("select distinct XLXSTZYZ_TJYZID from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS=:pTJYS and XLXSTZYZ_YZID<>:pYZID");
                sql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
                // Example: saving rule 6 first looks for other factors with rule 2, then with rule
                // 7; a row for either refuses the save.
                if (AdjustFactorTypeBox.SelectedValue.Trim().Equals("2"))
                {
                    sql.ParamByName("pTJYS").Value = "6";
                    DataSet ds1 = dbERP.OpenDataSet(sql);
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在设置报价材料损耗率调价因素【6|型号&电压等级&报价材料】，不允许多个调价因素并存！");
                        return false;
                    }
                    sql.ParamByName("pTJYS").Value = "7";
                    DataSet ds2 = dbERP.OpenDataSet(sql);
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在设置报价材料损耗率调价因素【7|报价材料】，不允许多个调价因素并存！");
                        return false;
                    }
                }
                else if (AdjustFactorTypeBox.SelectedValue.Trim().Equals("6"))
                {
                    sql.ParamByName("pTJYS").Value = "2";
                    DataSet ds1 = dbERP.OpenDataSet(sql);
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在设置报价材料损耗率调价因素【2|产品用途&电压等级分类&报价材料】，不允许多个调价因素并存！");
                        return false;
                    }
                    sql.ParamByName("pTJYS").Value = "7";
                    DataSet ds2 = dbERP.OpenDataSet(sql);
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在设置报价材料损耗率调价因素【7|报价材料】，不允许多个调价因素并存！");
                        return false;
                    }
                }
                else
                {
                    sql.ParamByName("pTJYS").Value = "2";
                    DataSet ds1 = dbERP.OpenDataSet(sql);
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在设置报价材料损耗率调价因素【2|产品用途&电压等级分类&报价材料】，不允许多个调价因素并存！");
                        return false;
                    }
                    sql.ParamByName("pTJYS").Value = "6";
                    DataSet ds2 = dbERP.OpenDataSet(sql);
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在设置报价材料损耗率调价因素【6|型号&电压等级&报价材料】，不允许多个调价因素并存！");
                        return false;
                    }
                }

                // All factors with rules 2, 6 or 7 must share one XLXSTZYZ_TJYZID. For a new row,
                // any such factor pointing at an adjust factor other than the one selected refuses
                // the save.
                if (ControlState == TControlState.Add||ControlState == TControlState.Copy)
                {
                    sql.Clear();
                    sql.Add("select distinct XLXSTZYZ_TJYZID from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and (XLXSTZYZ_TJYS='2' or XLXSTZYZ_TJYS='6' or "+
                        " XLXSTZYZ_TJYS='7') and XLXSTZYZ_TJYZID<>:pTJYZID "); 
                    sql.ParamByName("pTJYZID").Value = AdjustFactorBox.SelectedValue.Trim();
                    DataSet ds = dbERP.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("当前调价因素暂时只支持维护一组调价因子！");
                        return false;
                    }
                }
                else
                {
                    // In Edit the current row is excluded; the others may hold at most one
                    // distinct adjust factor, and it must match the selection. Example: the others
                    // hold only JZ1 and JZ1 is selected, so the check passes; a second distinct
                    // value or a different selection fails.
                    sql.Clear();
                    sql.Add("select distinct XLXSTZYZ_TJYZID from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and (XLXSTZYZ_TJYS='2' or XLXSTZYZ_TJYS='6' or "+
                        "XLXSTZYZ_TJYS='7') and XLXSTZYZ_YZID<>:pYZID ");  
                    sql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
                    DataSet ds = dbERP.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 1)
                        {
                            ShowMessage("当前调价因素暂时只支持维护一组调价因子！");
                            return false;
                        }
                        string sTJYZID = ds.Tables[0].Rows[0][0].ToString().Trim();
                        if (!sTJYZID.Equals(AdjustFactorBox.SelectedValue.Trim()))
                        {
                            ShowMessage("当前调价因素暂时只支持维护一组调价因子！");
                            return false;
                        }
                    }
                }
            }

            //校验顺序
            Dictionary<string, string> dicTJYZ = new Dictionary<string, string>();
            // Set to 1 when a price table breaks the JJ ordering rule; JGBID then still names that
            // table for the message.
            int TxtNodeFlag = 0;
            string JGBID = "";
            sql.Clear();
            // Price tables that link the current factor; a factor not yet linked to any table
            // skips the ordering check entirely.
            sql.Add(" select  distinct XLXSJGBYZ_JGBID from XLXSJGBYZ ");
            sql.Add("   left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSJGBYZ_YZID ");
            sql.Add("       where 1=1  ");
            sql.Add("   and XLXSJGBYZ_YZID=:pYZID  ");
            sql.Add("  order by XLXSJGBYZ_JGBID   ");
            sql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
            DataSet dsJGB = dbERP.OpenDataSet(sql);
            if (dsJGB.Tables[0].Rows.Count > 0)
            {
                for (int k = 0; k < dsJGB.Tables[0].Rows.Count; k++)
                {
                    JGBID = dsJGB.Tables[0].Rows[k]["XLXSJGBYZ_JGBID"].ToString().Trim();
                    // Tables for which IsQYGS holds are left out of the ordering check.
                    if (IsQYGS(JGBID)) continue;

                    // Rebuilt per table: the other linked factors in sort order, with the current
                    // factor inserted where its edited sort number places it.
                    dicTJYZ.Clear();
                    //根据价格表调价因子
                    sql.Clear();
                    sql.Add(" select XLXSJGBYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_XSXH from XLXSJGBYZ ");
                    sql.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSJGBYZ_YZID ");
                    sql.Add(" where XLXSJGBYZ_JGBID =:pJGBID ");
                    sql.Add(" and XLXSJGBYZ_YZID <> :pYZID ");
                    // Factors flagged XLXSTZYZ_BCYTJ='Y' take no part in the ordering; a null flag
                    // counts as N.
                    sql.Add(" and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
                    sql.Add(" order by XLXSTZYZ_XSXH ");
                    sql.ParamByName("pJGBID").Value = JGBID;
                    sql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
                    DataSet ds2 = dbERP.OpenDataSet(sql);
                    for (int x = 0; x < ds2.Tables[0].Rows.Count; x++)
                    {
                        // Placement: on an equal sort number the current factor goes first only if
                        // the number left after removing JZ from its id is smaller (JZ3 before
                        // JZ7); on a smaller sort number it goes before the row; otherwise only
                        // the row is added. ContainsKey keeps it from being added twice.
                        if(SortNoBox.Value==CMISproConvert.StrToFloat(ds2.Tables[0].Rows[x]["XLXSTZYZ_XSXH"].ToString().Trim()))
                        {
                            if(CMISproConvert.StrToFloat(txtYZID.Text.Trim().Replace("JZ",""))<CMISproConvert.StrToFloat(ds2.Tables[0].Rows[x]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ",""))
                                && !dicTJYZ.ContainsKey(txtYZID.Text.Trim()))
                            {
                                dicTJYZ.Add(txtYZID.Text.Trim(),AdjustMethodBox.SelectedValue.Trim());
                            }
                            dicTJYZ.Add(ds2.Tables[0].Rows[x]["XLXSJGBYZ_YZID"].ToString().Trim(), ds2.Tables[0].Rows[x]["XLXSTZYZ_JJFS"].ToString().Trim());
                        }
                        else if(SortNoBox.Value<CMISproConvert.StrToFloat(ds2.Tables[0].Rows[x]["XLXSTZYZ_XSXH"].ToString().Trim()))
                        {
                            if (!dicTJYZ.ContainsKey(txtYZID.Text.Trim()))
                            {
                                dicTJYZ.Add(txtYZID.Text.Trim(), AdjustMethodBox.SelectedValue.Trim());
                            }
                            dicTJYZ.Add(ds2.Tables[0].Rows[x]["XLXSJGBYZ_YZID"].ToString().Trim(), ds2.Tables[0].Rows[x]["XLXSTZYZ_JJFS"].ToString().Trim());
                        }
                        else
                        {
                            dicTJYZ.Add(ds2.Tables[0].Rows[x]["XLXSJGBYZ_YZID"].ToString().Trim(), ds2.Tables[0].Rows[x]["XLXSTZYZ_JJFS"].ToString().Trim());
                        }
                    }

                    
                    // If no row sorts after it, the current factor goes last.
                    if (!dicTJYZ.ContainsKey(txtYZID.Text.Trim()))
                    {
                        dicTJYZ.Add(txtYZID.Text.Trim(), AdjustMethodBox.SelectedValue.Trim());
                    }
                    // Run list of method classes: 0 for JJ, 1 for any other method, appended only
                    // when the class differs from the last entry, so consecutive factors of one
                    // class collapse into one entry.
                    List<string> list = new List<string>();
                    list.Clear();
                    // Relies on the dictionary enumerating in the order entries were added, which
                    // is the sort order built above.
                    foreach (KeyValuePair<string, string> kvp in dicTJYZ)
                    {

                        //加价
                        if (kvp.Value.Equals("JJ"))
                        {
                            if (list.Count == 0)
                            {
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
                        //加点/扣点/系数
                        else
                        {
                            if (list.Count == 0)
                            {
                                list.Add("1");
                            }
                            else
                            {
                                if (list[list.Count - 1] == "1")
                                {
                                    continue;
                                }
                                else if (list[list.Count - 1] == "0")
                                {
                                    list.Add("1");
                                }
                            }
                        }
                    }

                    // Three or more runs means JJ factors sit on both sides of some other method.
                    // Example: sort 10 JZ1 JJ, 20 JZ2 JD, 30 JZ4 JJ, and current JZ3 with JD at
                    // 20: JZ2 wins the tie, JZ3 goes before JZ4, giving JJ, JD, JD, JJ, runs
                    // 0,1,0, so the save is refused.
                    if (list.Count >= 3)
                    {
                        // The break stops at the first failing table, whose id stays in JGBID.
                        TxtNodeFlag = 1;
                        break;
                    }

                }
                if (1 == TxtNodeFlag)
                {
                    ShowMessage("当前因子在价格表【"+ JGBID+"|"+ getJGBMC(JGBID) + "】不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许调整顺序！");
                    return false;
                }
            }

            // Method SX is refused when any price table with a non-blank formula (XLXSJGB_JSGS)
            // links this factor.
            if(AdjustMethodBox.SelectedValue.Trim()=="SX")
            {
                var sqlStr = string.Format("select 1 from XLXSJGB left join XLXSJGBYZ on XLXSJGBYZ_JGBID=XLXSJGB_JGBID where XLXSJGBYZ_YZID='{0}' and isnull(XLXSJGB_JSGS,' ')<>' '",
                    QuoteSql(txtYZID.Text.Trim()));
                 if(CMISproDataBase.ExistsRecord("DBERP",sqlStr))
                 {
                     ShowMessage("存在启用公式的价格表使用当前调价因子，不允许修改调价方式为【上点除、下点乘】！");
                     return false;
                 }
            }


            return true;
        }

        #endregion

        #region Master_BeforeSaveAction 在保存前执行
        /// <summary>
        /// Stamps maintainer and time on every save. For an add or copy it moves the old-key fields
        /// onto the new keys, so the postback load in LoadRecord finds the saved record.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;
           
                txtWHR.Text = tSession.UserName;
                txtWHRID.Value = tSession.UserId;
                ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);

                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    txtOLD_MXBH.Value = DetailCodeBox.Text.Trim();
                    txtOLD_YZID.Value = txtYZID.Text.Trim();
                }
                return true;
        }
        #endregion

        #region AfterSave 保存成功后执行
        /// <summary>
        /// Runs with the save's database object. If no price table matched the rule, it first
        /// creates one and links the factor to it; then it signals the factor cache and rebuilds
        /// formulas when NeedChangeJSGS reports a change.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {     
            ///增加一条价格表
            if (PriceTableBox.ItemsCount == 0)
            {
                // New price table id: the rule code followed by 1, left-padded with zeros to eight
                // characters in total. Example: rule 4 gives 4 plus 0000001, i.e. 40000001; rule A
                // gives A0000001; the empty rule keeps 00000000.
                string JGBID = "00000000";
                if (!AdjustFactorTypeBox.SelectedValue.Trim().Equals(""))
                {
                    JGBID = AdjustFactorTypeBox.SelectedValue.Trim()+"1".PadLeft(8 - AdjustFactorTypeBox.SelectedValue.Trim().Length, '0');
                }
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ,XLXSJGB_MXBH,XLXSJGB_TJYS)");
                sql.Add(" values(:pJGBID,null,null,:pJGBMC,:pWHRID,:pWHR,:pWHSJ,'JZJ',:pTJYS)");
                sql.ParamByName("pJGBID").Value = JGBID;
                string JGBMC = "";
                // The table name follows the rule code; an unlisted code gets the custom suffix
                // and the empty rule the bare name.
                if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("1"))
                    JGBMC = "价格表调价因子价格表-型号&规格&电压&标准";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("2"))
                    JGBMC = "价格表调价因子价格表-产品用途&电压等级分类&报价材料";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("3"))
                    JGBMC = "价格表调价因子价格表-销售区域&导体材料&线缆型号&主芯截面";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("4"))
                    JGBMC = "价格表调价因子价格表-型号&电压等级&芯线结构&主芯截面范围";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("5"))
                    JGBMC = "价格表调价因子价格表-型号&电压等级&主芯截面范围&总芯数范围";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("6"))
                    JGBMC = "价格表调价因子价格表-型号&电压等级&报价材料";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("7"))
                    JGBMC = "价格表调价因子价格表-报价材料";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("8"))
                    JGBMC = "价格表调价因子价格表-每吨加价*材料重量";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("9"))
                    JGBMC = "价格表调价因子价格表-型号&规格&电压等级";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("A"))
                    JGBMC = "价格表调价因子价格表-产品目录&规格";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("B"))
                    JGBMC = "价格表调价因子价格表-主芯截面范围";
                else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("C"))
                    JGBMC = "价格表调价因子价格表-产品特性";
                else if (AdjustFactorTypeBox.SelectedValue.Trim().Equals(""))
                    JGBMC = "价格表调价因子价格表";
                else
                    JGBMC = "价格表调价因子价格表-自定义";
                
                sql.ParamByName("pJGBMC").Value = JGBMC;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHSJ").Value = DateTime.Now;
                // The empty rule is stored as a single space.
                sql.ParamByName("pTJYS").Value = (AdjustFactorTypeBox.SelectedValue.Trim().Equals("") ? " " : AdjustFactorTypeBox.SelectedValue.Trim());
                db.ExecSQL(sql);

                // Links the saved factor row to the new table through XLXSTZYZ_JGBID.
                db.ExecSQL(string.Format("update XLXSTZYZ set XLXSTZYZ_JGBID='{0}' where XLXSTZYZ_MXBH='{1}' and XLXSTZYZ_YZID='{2}'",
                    QuoteSql(JGBID), QuoteSql(DetailCodeBox.Text.Trim()), QuoteSql(txtYZID.Text.Trim())));

                // Adds and selects the new table in the combo so the card shows it straight away.
                PriceTableBox.Items.Add(new ListItem(JGBID + "|--至--|" + JGBMC, JGBID));
                PriceTableBox.SelectedValue = (JGBID);
                FormAreaUpdate();
            }
            CacheNotify.TableIsUpdated("DBERP", "XLXSTZYZ"); 
            //刷新计算公式
            if (NeedChangeJSGS())
            {
                // Rewrites XLXSJGB_JSGS for each formula-enabled table linking this factor, using
                // CablePriceFactorPage.GetJSGS, and lists each table in one message; with no such
                // table the message text is empty. The hidden baselines must still hold the
                // load-time values when NeedChangeJSGS runs.
                SqlBuilder sql = new SqlBuilder(db);
                string strMsg = string.Empty;   
                sql.Clear();
                sql.Add("select XLXSJGBYZ_JGBID,XLXSJGB_JGBMC from XLXSJGBYZ  left join  XLXSJGB on XLXSJGB_JGBID=XLXSJGBYZ_JGBID where XLXSJGBYZ_YZID=:pYZID and  isnull(XLXSJGB_JSGS,' ') <> ' ' ");
                sql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
                DataSet ds = db.OpenDataSet(sql);
                for (var i = 0; i < ds.Tables[0].Rows.Count; i++)

                {
                    string JGBID = ds.Tables[0].Rows[i]["XLXSJGBYZ_JGBID"].ToString().Trim();
                    string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                    string strJSGS = CablePriceFactorPage.GetJSGS(JGBID);
                    sql.Clear();
                    sql.Add("update XLXSJGB set XLXSJGB_JSGS=:pXLXSJGB_JSGS where XLXSJGB_JGBID=:pJGBID");
                    sql.ParamByName("pXLXSJGB_JSGS").Value = strJSGS;
                    sql.ParamByName("pJGBID").Value = JGBID;
                    db.ExecSQL(sql);
                    strMsg = strMsg+ "【" + JGBID + "|" + JGBMC + "】已重新生成公式！\r\n";
                }
                ShowMessage(strMsg);
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGB"); 
            }
            base.AfterSave(db, ref ActionIsDone);
        }
        #endregion

        #region Master_AfterSaveAction 
        /// <summary>
        /// Makes the just-saved values the new baseline for the next name check and NeedChangeJSGS,
        /// and signals the price-table cache.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLD_MXBH.Value = DetailCodeBox.Text.Trim();
            txtOLD_YZID.Value = txtYZID.Text.Trim();
            OldFactorNameField.Value = FactorNameBox.Text.Trim();
            txtOLD_TJYZID.Value = AdjustFactorBox.SelectedValue.Trim();
            txtOLD_TYZZYZID.Value = TargetFactorBox.SelectedValue.Trim();
            txtOLD_JJFS.Value = AdjustMethodBox.SelectedValue.Trim();
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB"); 
            return base.Master_AfterSaveAction(sender, e);
        }
        #endregion

        #region SetComboxItems        
        /// <summary>
        /// Rebuilds the combo lists. Type codes: 1 adjusts the price, 2 adjusts the factor value.
        /// Method codes JD, JJ, KD and SX are stored, and their labels are shown in place of the
        /// codes.
        /// </summary>
        protected override void SetComboxItems()
        {
            AdjustTypeBox.ClearItems();
            AdjustTypeBox.Items.Add(new ListItem("调价格", "1"));
            AdjustTypeBox.Items.Add(new ListItem("调因子值", "2"));

            AdjustMethodBox.ClearItems();
            AdjustMethodBox.Items.Add(new ListItem("乘以(1+加点(%))", "JD"));
            AdjustMethodBox.Items.Add(new ListItem("加价(元)", "JJ"));
            AdjustMethodBox.Items.Add(new ListItem("除以(1-扣点(%))", "KD"));
            AdjustMethodBox.Items.Add(new ListItem("上点除、下点乘", "SX"));
            AdjustMethodBox.ShowValue = false;

            // In Browse the target-factor list is always filled; outside Browse it is filled below
            // only when the type isn't 2.
            if(ControlState==TControlState.Browse)
                setcbxTYZZYZID();

            // Type 2 adjusts the factor's own value, so the adjust factor can only be itself;
            // otherwise it lists JZJ factors whose XLXSTZYZ_TJLX isn't 2 (null counts as 1) plus
            // the current factor.
            if (AdjustTypeBox.SelectedValue.Trim().Equals("2"))
            {
                AdjustFactorBox.ClearItems();
                AdjustFactorBox.Items.Add(new ListItem(txtYZID.Text.Trim(), txtYZID.Text.Trim()));
                AdjustFactorBox.SelectedValue = (txtYZID.Text.Trim());
            }
            else
            {
                setcbxTYZZYZID();
                TComboBox.SetComboBox("DBERP", AdjustFactorBox,  "select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and (isnull(XLXSTZYZ_TJLX,'1')<>'2' or XLXSTZYZ_YZID='"+QuoteSql(txtYZID.Text.Trim())+"') order by XLXSTZYZ_XSXH,ID",false);
            }

            // Quote materials with neither XLXSBJCL_BJJZ nor XLXSBJCL_TYBZ set to Y.
            var strSql = "select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL  where XLXSBJCL_BJJZ<>'Y' and XLXSBJCL_TYBZ<>'Y' order by XLXSBJCL_BJCLID";
            TComboBox.SetComboBox("DBERP", QuoteMaterialBox, strSql,true);

            // Price tables whose AdjustRule equals the selected rule; entries read
            // id|from至to|name, with -- for a blank date and no name part when the name is blank.
            // cbxTJYS_SelectedIndexChanged repeats the same build.
            List<PriceTableRecord> list = XLBJDUtils.GetPriceRecordList("JZJ");
            PriceTableBox.ClearItems();
            var tjys = AdjustFactorTypeBox.SelectedValue.Trim();
            foreach (var jgb in list)
            {
                if(jgb.AdjustRule.Equals(tjys))
                {
                    var strJGBID = jgb.PriceTableId;                                        
                    var strYXQS = jgb.ValidFrom;
                    var strYXQZ = jgb.ValidTo;
                    var strJGBMC = jgb.PriceTableName;
                    if (strYXQS.Equals(""))
                        strYXQS = "--";
                    else
                        strYXQS = CMISproConvert.ConvertDate(strYXQS);

                    if (strYXQZ.Equals(""))
                        strYXQZ = "--";
                    else
                        strYXQZ = CMISproConvert.ConvertDate(strYXQZ);

                    if (strJGBMC.Equals(""))
                        PriceTableBox.Items.Add(new ListItem(strJGBID + "|" + strYXQS + "至" + strYXQZ, strJGBID));
                    else
                        PriceTableBox.Items.Add(new ListItem(strJGBID + "|" + strYXQS + "至" + strYXQZ + "|" + strJGBMC, strJGBID));
                }
            }
            if (PriceTableBox.ItemsCount > 0 )
            {
                PriceTableBox.Tag = gtComboBox.DTagStates.Normal;
            }
            else
            {
                PriceTableBox.Tag = gtComboBox.DTagStates.MustSelect;
            }
            setcbxMRTBYZ();
            base.SetComboxItems();
        }

        /// <summary>The default factor's choices for the rule chosen.</summary>
        private void setcbxMRTBYZ()
        {
            DefaultFactorBox.Items.Clear();
            // Blank first item lets the default factor stay unset.
            DefaultFactorBox.Items.Add(new ListItem("", ""));
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlMRTBYZ = new SqlBuilder(dbERP);
            sqlMRTBYZ.Clear();
            sqlMRTBYZ.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC  ");
            sqlMRTBYZ.Add("  from XLXSTZYZ");
            sqlMRTBYZ.Add(" where XLXSTZYZ_MXBH = 'BJD' ");
            // Rule 4 offers BJD factors with XLXSTZYZ_TJYS 7, rules 1 and 8 those with A; every
            // other rule, 9 included, gets 1<>1, so only the blank item remains.
            if (AdjustFactorTypeBox.SelectedValue.Trim().Equals("4"))
                sqlMRTBYZ.Add("  and XLXSTZYZ_TJYS='7' ");
            else if(AdjustFactorTypeBox.SelectedValue.Trim().Equals("1") || AdjustFactorTypeBox.SelectedValue.Trim().Equals("8"))
                sqlMRTBYZ.Add("  and XLXSTZYZ_TJYS='A' ");
            else
                sqlMRTBYZ.Add("  and 1<>1 ");
            sqlMRTBYZ.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            DataSet dsMRTBYZ = dbERP.OpenDataSet(sqlMRTBYZ);
            if (dsMRTBYZ.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dsMRTBYZ.Tables[0].Rows)
                {
                    string strYZID = dr["XLXSTZYZ_YZID"].ToString().Trim();
                    string strYZMC = dr["XLXSTZYZ_YZMC"].ToString().Trim();
                    DefaultFactorBox.Items.Add(new ListItem(strYZMC, strYZID));
                }
            }
        }
        #endregion

        #region InitControls 初始化界面
        /// <summary>
        /// Fills the lists whose items don't depend on the record: detail code, rule and target
        /// method.
        /// </summary>
        private void InitControls()
        {
            DetailCodeBox.ClearItems();
            DetailCodeBox.Items.Add(new ListItem("JZJ"));            
            DetailCodeBox.ShowValue = false;

            AdjustFactorTypeBox.ClearItems();
            // The blank item is the empty rule; each coded rule is offered only when its module
            // check succeeds.
            AdjustFactorTypeBox.Items.Add(new ListItem("", ""));
            if (DSActiveModule.IsActiveModule(100860017))
                AdjustFactorTypeBox.Items.Add(new ListItem("1|型号&规格&电压&标准", "1"));
            if (DSActiveModule.IsActiveModule(102579011))
                AdjustFactorTypeBox.Items.Add(new ListItem("2|产品用途&电压等级分类&报价材料", "2"));
            if (DSActiveModule.IsActiveModule(100860026))
                AdjustFactorTypeBox.Items.Add(new ListItem("3|销售区域&导体材料&线缆型号&主芯截面", "3"));
            if (DSActiveModule.IsActiveModule(100860047))
                AdjustFactorTypeBox.Items.Add(new ListItem("4|型号&电压等级&芯线结构&主芯截面范围", "4"));
            if (DSActiveModule.IsActiveModule(100860058))
                AdjustFactorTypeBox.Items.Add(new ListItem("5|型号&电压等级&主芯截面范围&总芯数范围", "5"));
            if (DSActiveModule.IsActiveModule(102579010))
                AdjustFactorTypeBox.Items.Add(new ListItem("6|型号&电压等级&报价材料", "6"));
            if (DSActiveModule.IsActiveModule(102579009))
                AdjustFactorTypeBox.Items.Add(new ListItem("7|报价材料", "7"));
            if (DSActiveModule.IsActiveModule(100860096))
                AdjustFactorTypeBox.Items.Add(new ListItem("8|每吨加价*材料重量", "8"));
            if (DSActiveModule.IsActiveModule(100860160))
                AdjustFactorTypeBox.Items.Add(new ListItem("9|型号&规格&电压等级", "9"));
            if (DSActiveModule.IsActiveModule(100860164))
                AdjustFactorTypeBox.Items.Add(new ListItem("A|产品目录&规格", "A"));
            if (DSActiveModule.IsActiveModule(100860165))
                AdjustFactorTypeBox.Items.Add(new ListItem("B|主芯截面范围", "B"));
            if (DSActiveModule.IsActiveModule(100860166))
                AdjustFactorTypeBox.Items.Add(new ListItem("C|产品特性", "C"));
            AdjustFactorTypeBox.ShowValue = false;          

            // Target method is read-only and set by cbxTYZZYZID_SelectedIndexChanged; besides JD,
            // JJ and KD it has MX and DX codes.
            TargetFactorMethodBox.ClearItems();
            TargetFactorMethodBox.Items.Add(new ListItem("乘以(1+加点(%))","JD"));
            TargetFactorMethodBox.Items.Add(new ListItem("加点","JJ"));
            TargetFactorMethodBox.Items.Add(new ListItem("除以(1-扣点(%))","KD"));
            TargetFactorMethodBox.Items.Add(new ListItem("乘以(系数)","MX"));
            TargetFactorMethodBox.Items.Add(new ListItem("除以(系数)","DX"));
        }        
        #endregion

        #region getNewXH 获取一个MAX的序号值
        /// <summary>
        /// Next sort number: the highest XLXSTZYZ_XSXH under JZJ plus 10, or 10 when none exists.
        /// Example: a maximum of 30 gives 40.
        /// </summary>
        private double getNewXH()
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);
            sql.Add("select max(XLXSTZYZ_XSXH) from XLXSTZYZ where XLXSTZYZ_MXBH like 'JZJ'");
            DataSet ds = dbERP.OpenDataSet(sql);
            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString().Trim()))
            {
                return (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString()) + 10);
            }
            else
            {
                return 10;
            }
        }
        #endregion

        #region getJGBMC 
        /// <summary>
        /// Price table name from XLBJDUtils, used in the ordering message.
        /// </summary>
        private string getJGBMC(string sJGBID)
        {
            return XLBJDUtils.GetPriceRecordById(sJGBID).PriceTableName;
        }
        #endregion
                
        #region 是否启用公式价格表
        /// <summary>
        /// Returns the IsQYGS result of the price table record; DataLogicValid skips such tables in
        /// the ordering check.
        /// </summary>
        private bool IsQYGS(string sJGBID)
        {
            if (XLBJDUtils.GetPriceRecordById(sJGBID).IsQYGS())
                return true;
            else
                return false;
        }
        #endregion

        #region 是否需要更新价格表的公式
        /// <summary>
        /// True when method, target factor or adjust factor differ from the hidden baselines;
        /// AfterSave then rebuilds formulas.
        /// </summary>
        private bool NeedChangeJSGS()
        {
            if(txtOLD_JJFS.Value.Trim()!=AdjustMethodBox.SelectedValue.Trim()||txtOLD_TYZZYZID.Value.Trim()!=TargetFactorBox.SelectedValue.Trim()
                ||txtOLD_TJYZID.Value!=AdjustFactorBox.SelectedValue.Trim())
                return true;
            else
                return false;
        }
        #endregion

        #region 因子是否被使用【调价格：JJFS;调因子值：TJYZ】
        /// <summary>
        /// True when any XLXSJGBYZ row links the factor to a price table; SetControlState then
        /// locks the type.
        /// </summary>
        private bool YZIDisUsed(string sYZID)
        {
            string strSQL = string.Format("select 1 from  XLXSJGBYZ  where  XLXSJGBYZ_YZID='{0}'",
                QuoteSql(sYZID));
            if (CMISproDataBase.ExistsRecord("DBERP", strSQL))
                return true;
            else
                return false;
        }
        #endregion

        #region QuoteSql
        /// <summary>
        /// Doubles single quotes for values put into SQL literals and turns null into an empty
        /// string. Example: a'b becomes a''b.
        /// </summary>
        private static string QuoteSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

        #region setcbxTYZZYZID
        /// <summary>
        /// Fills the target-factor choices with JZJ factors of type 2 other than the current one;
        /// when the query returns no rows the existing items are left as they are.
        /// </summary>
        private void setcbxTYZZYZID()
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJLX='2' and XLXSTZYZ_YZID<>:pYZID order by XLXSTZYZ_XSXH,ID");
            sql.ParamByName("pYZID").Value = txtYZID.Text.Trim();
            DataSet ds = dbERP.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                TargetFactorBox.ClearItems();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string strID = ds.Tables[0].Rows[i]["ID"].ToString().Trim();
                    string strName = ds.Tables[0].Rows[i]["Name"].ToString().Trim();
                    TargetFactorBox.Items.Add(new ListItem(strName, strID));
                }
            }
        }
        #endregion

        #region 界面控件事件
        /// <summary>
        /// Acts only in Edit. Type 2 clears and locks the target factor and limits the adjust
        /// factor to this factor; other types reopen and refill both lists the way SetComboxItems
        /// does.
        /// </summary>
        protected void cbxTJLX_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            if (ControlState == TControlState.Edit)
            {                
                if (AdjustTypeBox.SelectedValue.Trim().Equals("2"))
                {
                    TargetFactorBox.SelectedValue = "";
                    TargetFactorMethodBox.SelectedValue = "";
                    TargetFactorBox.Enabled = false;

                    AdjustFactorBox.ClearItems();
                    AdjustFactorBox.Items.Add(new ListItem(txtYZID.Text.Trim(), txtYZID.Text.Trim()));
                    AdjustFactorBox.SelectedValue = txtYZID.Text.Trim();
                }
                else
                {
                    TargetFactorBox.Enabled = true;
                    setcbxTYZZYZID();
                    TComboBox.SetComboBox("DBERP", AdjustFactorBox,  "select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and (isnull(XLXSTZYZ_TJLX,'1')<>'2' or XLXSTZYZ_YZID='"+QuoteSql(txtYZID.Text.Trim())+"') order by XLXSTZYZ_XSXH,ID",false);
                   
                }
                
            }            
        }

        /// <summary>
        /// Applies SetControlState's quote-material and cover-all rules at once, and also clears
        /// the value of a control it disables, so DataLogicValid won't meet a material or tick left
        /// from an earlier method.
        /// </summary>
        protected void cbxJJFS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(AdjustMethodBox.SelectedValue.Trim().Equals("JJ")&&AdjustFactorTypeBox.SelectedValue.Trim().Equals("1"))
            {
                QuoteMaterialBox.Enabled = true;
            }
            else
            {
                QuoteMaterialBox.Enabled = false;
                QuoteMaterialBox.SelectedValue = "";
            }
            if (AdjustMethodBox.SelectedValue.Trim().Equals("SX") || AdjustFactorTypeBox.SelectedValue.Trim().Equals(""))
            {
                CoverAllProductsCheck.Checked = false;
                CoverAllProductsCheck.Enabled = false;
            }
            else
            {
                CoverAllProductsCheck.Enabled = true;
            }
        }

        /// <summary>
        /// Same control rules as cbxJJFS_SelectedIndexChanged, then rebuilds the price-table list
        /// for the newly chosen rule.
        /// </summary>
        protected void cbxTJYS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AdjustMethodBox.SelectedValue.Trim().Equals("JJ") && AdjustFactorTypeBox.SelectedValue.Trim().Equals("1"))
            {
                QuoteMaterialBox.Enabled = true;
            }
            else
            {
                QuoteMaterialBox.Enabled = false;
                QuoteMaterialBox.SelectedValue = "";
            }
            if (AdjustMethodBox.SelectedValue.Trim().Equals("SX") || AdjustFactorTypeBox.SelectedValue.Trim().Equals(""))
            {
                CoverAllProductsCheck.Checked = false;
                CoverAllProductsCheck.Enabled = false;
            }
            else
            {
                CoverAllProductsCheck.Enabled = true;
            }

            List<PriceTableRecord> list = XLBJDUtils.GetPriceRecordList("JZJ");
            PriceTableBox.ClearItems();
            var tjys = AdjustFactorTypeBox.SelectedValue.Trim();
            foreach (var jgb in list)
            {
                if (jgb.AdjustRule.Equals(tjys))
                {
                    var strJGBID = jgb.PriceTableId;                    
                    var strYXQS = jgb.ValidFrom;
                    var strYXQZ = jgb.ValidTo;
                    var strJGBMC = jgb.PriceTableName;
                    if (strYXQS.Equals(""))
                        strYXQS = "--";
                    else
                        strYXQS = CMISproConvert.ConvertDate(strYXQS);

                    if (strYXQZ.Equals(""))
                        strYXQZ = "--";
                    else
                        strYXQZ = CMISproConvert.ConvertDate(strYXQZ);

                    if (strJGBMC.Equals(""))
                        PriceTableBox.Items.Add(new ListItem(strJGBID + "|" + strYXQS + "至" + strYXQZ, strJGBID));
                    else
                        PriceTableBox.Items.Add(new ListItem(strJGBID + "|" + strYXQS + "至" + strYXQZ + "|" + strJGBMC, strJGBID));
                }
            }
            // For the empty rule the first table is preselected; for coded rules the user picks
            // one.
            if (PriceTableBox.ItemsCount > 0 &&AdjustFactorTypeBox.SelectedValue.Trim().Equals(""))
                PriceTableBox.SelectedIndex = 0;
            if (PriceTableBox.ItemsCount > 0)
            {
                PriceTableBox.Tag = gtComboBox.DTagStates.Normal;
            }
            else
            {
                PriceTableBox.Tag = gtComboBox.DTagStates.MustSelect;
            }
            // The default factor follows the rule as on loading (its choices, and SetControlState's enabling).
            setcbxMRTBYZ();
            DefaultFactorBox.Enabled = tjys.Equals("1") || tjys.Equals("4") || tjys.Equals("8") || tjys.Equals("9");
        }

        /// <summary>
        /// Copies the chosen target factor's XLXSTZYZ_JJFS into the read-only target method.
        /// </summary>
        protected void cbxTYZZYZID_SelectedIndexChanged(object sender, EventArgs e)
        {
            //根据所选的因子对应调价方式设置当前调价方式
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);
            sql.Add("select XLXSTZYZ_JJFS from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
            sql.ParamByName("pYZID").Value = TargetFactorBox.SelectedValue.Trim();
            DataSet ds = dbERP.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A value with a comma matches no single item, so the method is cleared and
                // hidden; a single code is selected and the box shown again.
                if (ds.Tables[0].Rows[0][0].ToString().Trim().Contains(","))
                {                    
                    TargetFactorMethodBox.SelectedValue = "";
                    TargetFactorMethodBox.Visible = false;
                }
                else
                {
                    TargetFactorMethodBox.SelectedValue = ds.Tables[0].Rows[0][0].ToString().Trim();
                    TargetFactorMethodBox.Visible = true;
                }
            }
            else
            {
                // No row for the chosen target factor: the method is cleared and its visibility
                // left as it was.
                TargetFactorMethodBox.SelectedValue = "";
            }
        }
        #endregion
    }
}

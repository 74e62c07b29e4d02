/*
 * Lets a user replace the quote material on selected size-table column rows, picked either by
 * their current pre-adjustment material or by a size-table column name, and records each change.
 * Every filter control writes its values into the shared entity (material-list flag, table type,
 * material id or column name), then reruns a query and rebinds grdSHD, and every bind checks all
 * rows again. The pre-adjustment name box picks the mode: when it is empty the column-name list is
 * enabled, otherwise the material list is. DataLogicValid checks the picks and asks a yes/no
 * question across two requests, and Master_OnOK then runs all row updates and log inserts in one
 * DBERP transaction and queries again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Common;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL.Language;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调整前报价材料所在尺重表列表 
    /// </summary>
    public partial class AdjustQuoteListPage : OperationBase
    {
        protected Table CustomButton;
        protected gtToolButton btnSelectAll;
        protected gtLabel lblBJCLMC;
        protected gtTextBox txtTZQBJCLMC;
        protected gtLabel GtLabel3;
        protected gtTextBox txtTZHBJCLMC;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxTZQBJCL;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxTZHBJCL;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxCZBLMMC;
        protected gtCheckBox chkYPSCLYL;
        protected gtPageControl Tab;
        protected gtPagePanel pagSHD;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView grdSHD;
        /// <summary>
        /// Query filter object shared with the list set registered in Page_Load. A new one is built
        /// for each request, so every handler copies the control values into it again before it
        /// queries.
        /// </summary>
        StructureSizeTable entity = new StructureSizeTable();
        /// <summary>
        /// Form 的母板
        /// </summary>
        public new MasterOperation Master
        {
            get
            {
                // Casts the base master so the query panel, bill panel and other MasterOperation
                // members can be reached with their own type.
                return ((MasterOperation)base.Master);
            }
        }
        /// <summary> 载入事件 </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860020;//系统组合流程
            this.UMName = "线缆销售报价结构尺重表";//系统组合流程名
            this.CurMaster = Master;
            this.Tabs = this.Tab;
            this.PageHeight = 600;
            this.PageWidth = 750;
            // Binds the tab page, grid, filter entity and update panel together. This runs on
            // every request, not only the first, so the mapping is in place for postbacks too.
            this.AddListSetMap(new ListSet(pagSHD.ID, null, grdSHD, this.entity, UPSHD));
            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                // The standard query panel stays hidden, so the combo boxes and the check box
                // above are the only way to filter the list.
                Master.PnlQuery.Visible = false;  //不允许查询
                Master.PnlBill.GroupingText = "查询条件";
                this.InitControls();
            }
            CustomPageSize = 1000;  //设置当前表的默认每页行数。如果在路由中已经设置此参数，则此参数失效。有效先级为路由设置优先，本行代码其次。
            this.InitPage();
            // Read again on every load because the entity does not keep its values between
            // requests.
            entity.SizeTableType = PageParam.GetRTrimString("CZBLX");//1结构尺重表，2电缆尺重表
            if (!IsPostBack)
            {
                // The first load starts with the material-list flag on, and the check box is
                // ticked to match it.
                entity.RequireMaterialList = "Y";
                chkYPSCLYL.Checked = true;
                // The name box is empty on the first load, so this call switches to column-name
                // mode, fills the column-name list and fills the after-adjustment list with every
                // material.
                txtTZQBJCLMC_OnTextChanged(null, null);
            }
        }
        protected override void Master_OnQuery()
        {
            // The flag is copied from the check box because the entity does not keep it between
            // requests.
            if (chkYPSCLYL.Checked)
                entity.RequireMaterialList = "Y";
            else
                entity.RequireMaterialList = "N";
            entity.SizeTableType = PageParam.GetRTrimString("CZBLX");//1结构尺重表，2电缆尺重表
            if (!IsPostBack)
            {
                // On the first load the query filters only by the pre-adjustment material,
                // whatever that combo box holds.
                entity.MaterialId = cbxTZQBJCL.SelectedValue.Trim();
                base.Master_OnQuery();
            }
            else
            {
                // On a postback a picked column name comes first and the material combo boxes are
                // not looked at.
                if (!cbxCZBLMMC.SelectedValue.Trim().Equals(""))
                {
                    entity.SizeTableName = cbxCZBLMMC.SelectedValue.Trim();
                    base.Master_OnQuery();
                }
                else
                {
                    // Without a column name, both the pre- and after-adjustment materials must be
                    // picked before any query runs; otherwise only a message is shown and the grid
                    // is left as it was.
                    if (!cbxTZQBJCL.SelectedValue.Trim().Equals("") && !cbxTZHBJCL.SelectedValue.Trim().Equals(""))
                    {
                        entity.MaterialId = cbxTZQBJCL.SelectedValue.Trim();
                        base.Master_OnQuery();
                    }
                    else
                    {
                        this.ShowMessage("需把调整前报价材料或者尺重表栏目名称、调整后报价材料设置完整。");
                    }
                }
            }
        }

        /// <summary> gridview 绑定数据</summary>
        protected override void GridDataBind()
        {
            base.GridDataBind();
            // Runs after every bind so every listed row starts checked, and the save then applies
            // to all of them unless the checks are changed.
            btnSelectAll_Click(null, null);//用于检查报价材料是否被复选       
        }
        /// <summary>在“确定”之前自定义的动作</summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        protected override bool Master_OnBeforeOK(object sender, EventArgs e)
        {
            return base.Master_OnBeforeOK(sender, e);
        }
        /// <summary>自定义的数据逻辑性验证</summary>
        protected override bool DataLogicValid()
        {
            // Column-name mode needs only the after-adjustment material. Material mode needs both
            // materials.
            if (!cbxCZBLMMC.SelectedValue.Trim().Equals(""))
            {
                if (cbxTZHBJCL.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("需把调整后报价材料设置完整！");
                    return false;
                }
            }
            else
            {
                if (cbxTZQBJCL.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("需把调整前报价材料设置完整！");
                    return false;
                }
                if (cbxTZHBJCL.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("需把调整后报价材料设置完整！");
                    return false;
                }
            }
            // The "(停用)" suffix comes from the SQL that fills the material lists, which adds it
            // when XLXSBJCL_TYBZ is Y, so this text test rejects a stopped material.
            if (cbxTZHBJCL.SelectedItem.Text.Contains("(停用)"))
            {
                ShowMessage("调整后报价材料已停用！");
                return false;
            }
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // The question is registered on every request and then read. An empty value means it
            // has not been asked yet, so the dialog is shown and this save attempt is cancelled.
            // The user's answer arrives with a later request.
            Confirm.Register("IsQD", "将以“调整后报价材料”替换所选尺重表的报价材料，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return false;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                // A No answer is cleared so the next save asks again.
                Confirm.Clear();//清除确认框里的值
                return false;
            }
            else
            {
                // Only Y clears the stored answer. Any other non-empty answer still goes on to
                // base validation, but its value stays stored.
                if (Confirm.GetValue("IsQD").Trim().Equals("Y")) { Confirm.Clear(); }
                return base.DataLogicValid();
            }
        }
        /// <summary>自定义的保存方法</summary>
        protected override bool Master_OnOK()
        {
            TDatabase dberp = null;
            try
            {
                dberp = TContextDatabases.GetDatabase("DBERP");
                // One transaction covers every checked row's update, log insert and UpdatCLZL
                // call, so the commit happens only if none of them throws.
                dberp.BeginTrans();
                //基本业务逻辑
                UpdateXLJGCZBLM(dberp);
                dberp.CommitTrans();
                this.ShowMessage("调整成功！");
                // Refreshes the grid with the same priority as Master_OnQuery, column name before
                // material, but without asking for both materials.
                if (chkYPSCLYL.Checked)
                    entity.RequireMaterialList = "Y";
                else
                    entity.RequireMaterialList = "N";
                if (!cbxCZBLMMC.SelectedValue.Trim().Equals(""))
                {
                    entity.SizeTableName = cbxCZBLMMC.SelectedValue.Trim();
                    base.Master_OnQuery();
                }
                else
                {
                    entity.MaterialId = cbxTZQBJCL.SelectedValue.Trim();
                    base.Master_OnQuery();
                }
                // Rebinding checks all rows again, which now show the new material.
                GridDataBind();
                return true;
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
                // Rolling back undoes every row changed so far, so a failure partway through
                // leaves nothing applied.
                dberp.RollbackTrans();
                return false;
            }
        }
        /// <summary>替换行栏目类型的显示文本</summary>
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Turns the stored codes Z and F into "code|label" text, such as "Z|主行栏目". Any
                // other value is left unchanged. UpdateXLJGCZBLM cuts at the '|' to get the bare
                // code back.
                if (grdSHD.GetCellByFieldName("XLJGCZBLM_HLMLX", e.Row).Text.Trim().Equals("Z"))
                    grdSHD.GetCellByFieldName("XLJGCZBLM_HLMLX", e.Row).Text = "Z|主行栏目";
                else if (grdSHD.GetCellByFieldName("XLJGCZBLM_HLMLX", e.Row).Text.Trim().Equals("F"))
                    grdSHD.GetCellByFieldName("XLJGCZBLM_HLMLX", e.Row).Text = "F|辅行栏目";
            }
            base.Grid_RowDataBound(sender, e);
        }
        /// <summary>调整前报价材料下拉框</summary>
        protected void cbxTZQBJCL_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            entity.SizeTableType = PageParam.GetRTrimString("CZBLX");
            // Despite its name, this holds the current after-adjustment pick so it can be restored
            // after the list is rebuilt.
            string tzqbjcl = cbxTZHBJCL.SelectedValue.Trim();
            string strSQL = "";
            if (!cbxTZQBJCL.SelectedValue.Trim().Equals(""))
            {
                // Leaves the chosen pre-adjustment material out of the after-adjustment list.
                // Single quotes in the id are doubled so it stays inside the quoted literal.
                strSQL = " select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end from XLXSBJCL where 1 = 1 and   XLXSBJCL_BJCLID <> '" + cbxTZQBJCL.SelectedValue.Trim().Replace("'", "''") + "' ";
                // Sorts by the stop flag so active materials (N or null) come before stopped ones
                // (Y), then by id.
                strSQL += " order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID ";
            }
            else
            {
                strSQL = " select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end from XLXSBJCL where 1 = 1  ";
                strSQL += " order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID ";
            }
            cbxTZHBJCL.ClearItems();
            TComboBox.SetComboBox("DBERP", cbxTZHBJCL, strSQL, false);
            // Puts back the earlier pick. If it is no longer in the list, what the combo box then
            // shows depends on its own behaviour.
            cbxTZHBJCL.SelectedValue = tzqbjcl;

            // Clears the after pick if it still matches the before pick, so the same material is
            // not chosen for both.
            if (cbxTZQBJCL.SelectedValue.Trim().Equals(cbxTZHBJCL.SelectedValue.Trim()))
            {
                cbxTZHBJCL.SelectedValue = "";
            }
            if (chkYPSCLYL.Checked)
                entity.RequireMaterialList = "Y";
            else
                entity.RequireMaterialList = "N";
            // With an after material picked, the override query is used, and it needs both
            // materials or a column name. Without one, the base query runs on the before material
            // alone so the grid still shows the rows that carry it.
            if (!cbxTZHBJCL.SelectedValue.Equals(""))
            {
                Master_OnQuery();
                GridDataBind();
            }
            else
            {
                entity.MaterialId = cbxTZQBJCL.SelectedValue.Trim();
                base.Master_OnQuery();
                GridDataBind();
            }
        }
        /// <summary>
        /// The after-adjustment pick changes only which query path Master_OnQuery takes, so it
        /// resets the filters, queries and rebinds.
        /// </summary>
        protected void cbxTZHBJCL_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            entity.SizeTableType = PageParam.GetRTrimString("CZBLX");
            if (chkYPSCLYL.Checked)
                entity.RequireMaterialList = "Y";
            else
                entity.RequireMaterialList = "N";
            Master_OnQuery();
            GridDataBind();
        }
        /// <summary> 调整前报价材料名称 </summary>  
        protected void txtTZQBJCLMC_OnTextChanged(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);
            // An empty name box means column-name mode. The material combo box is cleared and
            // locked, and the column-name combo box is enabled.
            if (txtTZQBJCLMC.Text.Trim().Equals(""))
            {
                cbxTZQBJCL.Tag = gtComboBox.DTagStates.Disable;
                cbxCZBLMMC.Tag = gtComboBox.DTagStates.Normal;
                cbxTZQBJCL.SelectedValue = "";
                cbxTZQBJCL.ReadOnly = true;
                cbxCZBLMMC.ReadOnly = false;
                cbxCZBLMMC.ClearItems();
                tsql.Clear();
                // Lists each column name that has a row with XLJGCZBLM_zdlmlx = 4 and a null or
                // blank material id.
                tsql.Add(" select distinct XLJGCZBLM_CZBLMMC from XLJGCZBLM where XLJGCZBLM_zdlmlx=4 and isnull(XLJGCZBLM_BJCLID, ' ') = ' '  group by XLJGCZBLM_CZBLMMC  ");
                tsql.Add("  order by XLJGCZBLM_CZBLMMC  ");
                DataSet ds = dberp.OpenDataSet(tsql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Only text is given, so each item's value is the same name, and SelectedValue
                    // can be used as the column name.
                    this.cbxCZBLMMC.Items.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim()));
                }
                cbxCZBLMMC.ShowValue = false;
                // Fills the after-adjustment list again using its own name box, which matters on
                // the first load when that list is still unfiltered.
                txtTZHBJCLMC_OnTextChanged(null, null);
            }
            else
            {
                // Any text means material mode. The column-name choice is cleared and locked, and
                // the material list is filled again from the typed name.
                cbxTZQBJCL.Tag = gtComboBox.DTagStates.Normal;
                cbxCZBLMMC.Tag = gtComboBox.DTagStates.Disable;
                cbxCZBLMMC.SelectedValue = "";
                cbxTZQBJCL.ReadOnly = false;
                cbxCZBLMMC.ReadOnly = true;
                cbxTZQBJCL.ClearItems();
                tsql.Clear();
                tsql.Add(" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end from XLXSBJCL ");
                tsql.Add(" where 1 = 1 and XLXSBJCL_BJCLMC like :pBJCLMC");
                tsql.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
                // The pattern matches the text anywhere in the name. For example, typing "CU"
                // searches with "%CU%".
                tsql.ParamByName("pBJCLMC").Value = "%" + txtTZQBJCLMC.Text.Trim() + "%";
                DataSet ds = dberp.OpenDataSet(tsql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Column 1 (name plus suffix) is shown and column 0 (id) is the value.
                    // Trimming removes the trailing space that the SQL adds for active materials.
                    this.cbxTZQBJCL.Items.Add(new ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                }
            }
        }
        /// <summary> 调整后报价材料名称 </summary>  
        protected void txtTZHBJCLMC_OnTextChanged(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);
            // Fills the after-adjustment list with materials whose name contains the typed text,
            // or with every material when the box is empty. Both use the same ordering with active
            // materials first.
            if (!txtTZHBJCLMC.Text.Trim().Equals(""))
            {
                cbxTZHBJCL.ClearItems();
                tsql.Clear();
                tsql.Add(" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end from XLXSBJCL ");
                tsql.Add(" where 1 = 1 and XLXSBJCL_BJCLMC like :pBJCLMC");
                tsql.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
                tsql.ParamByName("pBJCLMC").Value = "%" + txtTZHBJCLMC.Text.Trim() + "%";
                DataSet ds = dberp.OpenDataSet(tsql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    this.cbxTZHBJCL.Items.Add(new ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                }
            }
            else
            {
                cbxTZHBJCL.ClearItems();
                tsql.Clear();
                tsql.Add(" select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end from XLXSBJCL where 1 = 1  ");
                tsql.Add("  order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID  ");
                DataSet ds = dberp.OpenDataSet(tsql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    this.cbxTZHBJCL.Items.Add(new ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                }
            }
        }
        /// <summary> 调整前尺重表栏目名称 </summary>
        protected void cbxCZBLMMC_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (chkYPSCLYL.Checked)
                entity.RequireMaterialList = "Y";
            else
                entity.RequireMaterialList = "N";
            entity.SizeTableName = cbxCZBLMMC.SelectedValue.Trim();
            entity.SizeTableType = PageParam.GetRTrimString("CZBLX");
            // The base query is called directly, skipping the override's checks, so the column's
            // rows are listed even before an after-adjustment material is picked.
            base.Master_OnQuery();
            GridDataBind();
        }
        protected void chkYPSCLYL_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYPSCLYL.Checked)
                entity.RequireMaterialList = "Y";
            else
                entity.RequireMaterialList = "N";
            entity.SizeTableName = cbxCZBLMMC.SelectedValue.Trim();
            entity.SizeTableType = PageParam.GetRTrimString("CZBLX");
            // The before material becomes the filter unless an after material is picked and the
            // before box is empty. For example, with before "" and after "X", MaterialId is left
            // unset.
            if (cbxTZHBJCL.SelectedValue.Equals(""))
                entity.MaterialId = cbxTZQBJCL.SelectedValue.Trim();
            else if (!cbxTZQBJCL.SelectedValue.Trim().Equals("") && !cbxTZHBJCL.SelectedValue.Trim().Equals(""))
                entity.MaterialId = cbxTZQBJCL.SelectedValue.Trim();
            // The base query is called directly, so the override's check for both materials is
            // skipped.
            base.Master_OnQuery();
            GridDataBind();
        }
        /// <summary>全选grd数据</summary>
        protected void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Counts the rows now in the grid. For example, three rows give "0,1,2" as the
            // checked-row list, and no rows give an empty string.
            int N = 0;
            foreach (GridViewRow Row in grdSHD.Rows)
            {
                N = N + 1;
            }
            string RStr = "";
            for (int i = 0; i < N; i++)
            {
                RStr = RStr + i.ToString().Trim() + ",";
            }
            grdSHD.CheckedRows = RStr.TrimEnd(',');
            FormAreaUpdate();
        }
        private void InitControls()
        {
            TComboBox.SetComboBox("DBERP", this.cbxTZQBJCL,
                                                   "select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end from XLXSBJCL order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID ",
                                                   false);
            TComboBox.SetComboBox("DBERP", this.cbxTZHBJCL,
                                                   "select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end from XLXSBJCL order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID ",
                                                   false);
        }
        /// <summary>
        /// 修改XLJGCZBLM销售结构尺重表栏目物料表
        /// </summary>
        private void UpdateXLJGCZBLM(TDatabase dberp)
        {
            SqlBuilder tsql = new SqlBuilder(dberp);
            // The three picks are read once and used for every checked row.
            string czblmmc = cbxCZBLMMC.SelectedValue.Trim();
            string tzqbjcl = cbxTZQBJCL.SelectedValue.Trim();
            string tzhbjcl = cbxTZHBJCL.SelectedValue.Trim();
            // If the grid has no checkbox column or no checked rows, no SQL runs, and Master_OnOK
            // still commits and reports success.
            if (grdSHD.CheckBox && !string.IsNullOrEmpty(grdSHD.CheckedRows))
            {
                string[] s = grdSHD.CheckedRows.Split(',');
                foreach (string sId in s)
                {
                    // Each entry is a grid row index, like those written by btnSelectAll_Click,
                    // and is used to read that row's key fields.
                    int i = CMISproConvert.StrToInt(sId.Trim());
                    //调整前报价材料
                    if (czblmmc.Equals(""))
                    {
                        tsql.Clear();
                        tsql.Add(" update XLJGCZBLM ");
                        tsql.Add(" set XLJGCZBLM_BJCLID=:pTZHBJCL, ");
                        tsql.Add("       XLJGCZBLM_WHR= :pWHR, ");
                        tsql.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                        tsql.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");
                        tsql.Add(" from XLJGCZBLM ");
                        tsql.Add(" where XLJGCZBLM_BJCLID=:pTZQBJCL  ");
                        tsql.Add(" and XLJGCZBLM_JGCZBID=:pJGCZBID ");
                        tsql.Add(" and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID  ");
                        tsql.Add("  and XLJGCZBLM_CZBLMBH=:pCZBLMBH ");
                        tsql.Add("  and XLJGCZBLM_HLMLX=:pHLMLX ");
                        tsql.ParamByName("pTZHBJCL").Value = tzhbjcl;
                        tsql.ParamByName("pTZQBJCL").Value = tzqbjcl;
                        tsql.ParamByName("pJGCZBID").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_JGCZBID", i);
                        tsql.ParamByName("pJGCZBBBID").Value = grdSHD.GetValueByFieldName("XLJGCZBML_JGCZBBBID", i);
                        tsql.ParamByName("pCZBLMBH").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_CZBLMBH", i);
                        // Turns display text such as "Z|主行栏目" into "Z". A value with no '|' is
                        // used as it is.
                        if (grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i).IndexOf('|') > 0)
                            tsql.ParamByName("pHLMLX").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i).Split('|')[0];
                        else
                            tsql.ParamByName("pHLMLX").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i);
                        tsql.ParamByName("pWHR").Value = CurSession.UserName;
                        tsql.ParamByName("pWHRID").Value = CurSession.UserId;
                        tsql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(tsql);
                    }
                    else
                    {
                        tsql.Clear();
                        tsql.Add(" update XLJGCZBLM ");
                        tsql.Add(" set XLJGCZBLM_BJCLID=:pTZHBJCL,  ");
                        tsql.Add("       XLJGCZBLM_WHR= :pWHR, ");
                        tsql.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                        tsql.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");
                        tsql.Add(" from XLJGCZBLM ");
                        tsql.Add(" where  XLJGCZBLM_JGCZBID=:pJGCZBID ");
                        tsql.Add(" and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID  ");
                        tsql.Add("  and XLJGCZBLM_CZBLMBH=:pCZBLMBH ");
                        tsql.Add("  and XLJGCZBLM_HLMLX=:pHLMLX ");
                        tsql.ParamByName("pTZHBJCL").Value = tzhbjcl;//调整后报价材料
                        tsql.ParamByName("pJGCZBID").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_JGCZBID", i);
                        tsql.ParamByName("pJGCZBBBID").Value = grdSHD.GetValueByFieldName("XLJGCZBML_JGCZBBBID", i);
                        tsql.ParamByName("pCZBLMBH").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_CZBLMBH", i);
                        if (grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i).IndexOf('|') > 0)
                            tsql.ParamByName("pHLMLX").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i).Split('|')[0];
                        else
                            tsql.ParamByName("pHLMLX").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i);
                        tsql.ParamByName("pWHR").Value = CurSession.UserName;
                        tsql.ParamByName("pWHRID").Value = CurSession.UserId;
                        tsql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(tsql);
                    }
                    //销售线缆结构尺重表变更单调整比价材料记录
                    tsql.Clear();
                    tsql.Add(" insert into XLXSBJCLDH(XLXSBJCLDH_XLCLZLID,XLXSBJCLDH_XLCLID,XLXSBJCLDH_BJCLID,XLXSBJCLDH_BZ,XLXSBJCLDH_WHR,XLXSBJCLDH_WHRID,XLXSBJCLDH_WHSJ) ");
                    // The remark joins the size-table id, its name and the fixed tag into one
                    // string.
                    tsql.Add("          select XLJGCZBLM_XLCLZLID,XLJGCZBLM_XLCLID,XLJGCZBLM_BJCLID,:pJGCZBID||:pJGCZBMC||'(栏目设置自动添加)',:pWHR,:pWHRID,:pWHSJ ");
                    tsql.Add("              from XLJGCZBLM ");
                    tsql.Add("              where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    tsql.Add("              and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    tsql.Add("              and XLJGCZBLM_CZBLMBH=:pCZBLMBH ");
                    tsql.Add("               and XLJGCZBLM_HLMLX=:pHLMLX ");
                    // Rows lacking either XLCLZLID or XLCLID are skipped. The NOT EXISTS check
                    // adds nothing when the same type, material and quote-material triple is
                    // already logged.
                    tsql.Add("               and isnull(XLJGCZBLM_XLCLZLID,' ')<>' '  ");
                    tsql.Add("               and isnull(XLJGCZBLM_XLCLID,' ')<>' ' ");
                    tsql.Add("               and not exists(select 1 from XLXSBJCLDH ");
                    tsql.Add("               where XLXSBJCLDH_XLCLZLID=XLJGCZBLM_XLCLZLID ");
                    tsql.Add("               and XLXSBJCLDH_XLCLID=XLJGCZBLM_XLCLID ");
                    tsql.Add("               and XLXSBJCLDH_BJCLID=XLJGCZBLM_BJCLID) ");
                    tsql.ParamByName("pJGCZBID").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_JGCZBID", i);
                    tsql.ParamByName("pJGCZBBBID").Value = grdSHD.GetValueByFieldName("XLJGCZBML_JGCZBBBID", i);
                    tsql.ParamByName("pJGCZBMC").Value = grdSHD.GetValueByFieldName("XLJGCZBML_JGCZBMC", i);
                    tsql.ParamByName("pCZBLMBH").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_CZBLMBH", i);
                    if (grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i).IndexOf('|') > 0)
                        tsql.ParamByName("pHLMLX").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i).Split('|')[0];
                    else
                        tsql.ParamByName("pHLMLX").Value = grdSHD.GetValueByFieldName("XLJGCZBLM_HLMLX", i);
                    tsql.ParamByName("pWHR").Value = CurSession.UserName;
                    tsql.ParamByName("pWHRID").Value = CurSession.UserId;
                    tsql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    dberp.ExecSQL(tsql);
                    // Runs for each checked row after its log insert, with the same transaction's
                    // database and the same SQL builder, and uses that row's size-table id and
                    // version id.
                    CLQDList.UpdatCLZL(dberp, tsql, grdSHD.GetValueByFieldName("XLJGCZBLM_JGCZBID", i), grdSHD.GetValueByFieldName("XLJGCZBML_JGCZBBBID", i));
                }
            }
        }
    }
}

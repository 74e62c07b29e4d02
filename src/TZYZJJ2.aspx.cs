/*
 * Maintains XLXSJGBYZZ2 factor rows for one JGBID under a chosen cbxCPYT, cbxDYDJFL and cbxDTCLID,
 * and separately edits a single factor record on a card page. TZYZJJ2Info fills the combo boxes
 * and shows only the grid columns named in the TJYZList page parameter. It requeries the grid
 * whenever a filter changes. On OK it checks that the chosen key scope does not clash with
 * existing rows, then deletes the rows in that scope and inserts one row per nonzero factor cell
 * inside one DBERP transaction. PriceFactorCardPage loads a record by JGBID and YZID, checks its
 * value against optional bounds and stamps the maintainer before saving.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPROAS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Named query whose only setup is registering one field definition, JGBID, with a caption and
    /// a false flag.
    /// </summary>
    public class PaymentMethodPriceQuery : BraraRia.N_MODEL.Page.TBaseNamedQuery
    {
        public PaymentMethodPriceQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
        }

       
    }


    /// <summary>
    /// Grid page that edits factor values for every quote material under one JGBID, with cbxCPYT
    /// required and cbxDYDJFL and cbxDTCLID optional; a blank optional key is stored as a single
    /// space.
    /// </summary>
    public class TZYZJJ2Info : BraraRia.N_MODEL.Page.OperationBase
    {
        #region 控件生成的实例

        protected System.Web.UI.WebControls.Table CustomButton;
        protected BraraRia.N_CONTROL.gtToolButton btnDel;
        protected BraraRia.N_CONTROL.gtCheckBox chkFromJGCZB;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPYT;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJFL;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxDTCLID;
        protected BraraRia.N_CONTROL.gtPageControl Tab;
        protected BraraRia.N_CONTROL.gtPagePanel pagSHD;
        protected System.Web.UI.UpdatePanel UPSHD;
        protected BraraRia.N_CONTROL.gtAjaxGridView grdSHD;
        protected System.Web.UI.WebControls.HiddenField txtOLD_CPYT;
        protected System.Web.UI.WebControls.HiddenField txtOLD_DYDJFL;
        protected System.Web.UI.WebControls.HiddenField txtOLD_DTCLID;
        #endregion
        /// <summary>
        /// Per-request filter holder: Master_OnQuery copies the page parameter and combo values
        /// into it, and Page_Load registers it as the entity behind grdSHD.
        /// </summary>
        private MaterialLossFactorEntity entity = new MaterialLossFactorEntity();
     
        public BraraRia.N_MODEL.Page.MasterOperation Master
        {
            // Casts the page's master to the operation master so this page can use its query and
            // bill panels.
            get { return (BraraRia.N_MODEL.Page.MasterOperation)this.Page.Master; }
        }

        /// <summary>
        /// Sets page identity and size and registers the grid list set on every request, because
        /// these values are not kept between postbacks; the combo loading, key locking and first
        /// query happen only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860025;
            UMName = "按产品用途电压等级分类导体材料调材料损耗";
            CurMaster = Master;
            Tabs = Tab;
            PageHeight = 600;
            PageWidth = 750;
            // Binds the tab page pagSHD, grid grdSHD, shared entity and update panel UPSHD into
            // one list set.
            AddListSetMap(new ListSet(pagSHD.ID, null, grdSHD, entity, UPSHD));

            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                Master.PnlBill.GroupingText = "单据信息";
                // Must run before the SelectedValue assignments below, since the combo items have
                // to exist before a value can be selected.
                InitControls();
                //修改
                if (!PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT").Equals(""))
                {
                    // A non-empty XLXSJGBYZZ2_CPYT parameter means an existing scope is being
                    // edited: the key is preselected and locked, its value is kept in a hidden
                    // field, and the delete button is shown.
                    cbxCPYT.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT");
                    txtOLD_CPYT.Value = PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT");
                    cbxCPYT.Enabled = false;
                    btnDel.Visible = true;
                }
                else
                {
                    // In new mode there is no fixed scope to delete, so the button is hidden.
                    btnDel.Visible = false;
                }
                // Unlike cbxCPYT, this uses key presence, so a parameter that is present but empty
                // still locks the combo, leaving the blank value selected.
                if (PageParam.ContainsKey("XLXSJGBYZZ2_DYDJFL"))
                {
                    cbxDYDJFL.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ2_DYDJFL");
                    txtOLD_DYDJFL.Value = PageParam.GetRTrimString("XLXSJGBYZZ2_DYDJFL");
                    cbxDYDJFL.Enabled = false;
                }
                if (PageParam.ContainsKey("XLXSJGBYZZ2_DTCLID"))
                {
                    cbxDTCLID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ2_DTCLID");
                    txtOLD_DTCLID.Value = PageParam.GetRTrimString("XLXSJGBYZZ2_DTCLID");
                    cbxDTCLID.Enabled = false;
                }    
            }
            // Column visibility and headers are set on every request, before InitPage, because
            // they come from the TJYZList parameter rather than from view state.
            InitGrdColumn();
            // A large page size keeps the grid's materials on one page in nearly every case, so
            // NewRows covers them when saving.
            CustomPageSize = 1000;
            InitPage();
            if (!IsPostBack)
            {
                // Only the first load queries here; on later postbacks the filter change handlers
                // requery.
                Master_OnQuery();
                GridDataBind();
            }
           
        }


        /// <summary>
        /// Refreshes the shared entity from the page parameter and current filters before the base
        /// query runs, so the base query always sees the latest selections.
        /// </summary>
        protected override void Master_OnQuery()
        {
            entity.sJGBID = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
            entity.ProductUse = cbxCPYT.SelectedValue.Trim();
            entity.VoltageLevelClass = cbxDYDJFL.SelectedValue.Trim();
            entity.sDTCLID = cbxDTCLID.SelectedValue.Trim();
            entity.FromCostMatrix = chkFromJGCZB.Checked;
            base.Master_OnQuery();
        }

        #region OnGridDataBind

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        #endregion

        #region OnBeforeOk

        protected override bool Master_OnBeforeOK(object sender, EventArgs e)
        {
            return base.Master_OnBeforeOK(sender, e);
        }

        #endregion

        #region OnIndexChanged

        /// <summary>
        /// Each filter change runs the same three steps. Master_OnQuery must come first so the
        /// rebind uses the new filters, and then the form area is refreshed.
        /// </summary>
        protected void chkFromJGCZB_CheckedChanged(object sender, EventArgs e)
        {
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }
        /// <summary>
        /// Same refresh sequence as chkFromJGCZB_CheckedChanged, triggered by a new cbxCPYT
        /// selection.
        /// </summary>
        protected void cbxCPYT_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }
        /// <summary>
        /// Same refresh sequence, triggered by a new cbxDYDJFL selection.
        /// </summary>
        protected void cbxDYDJFL_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }

        /// <summary>
        /// Same refresh sequence, triggered by a new cbxDTCLID selection.
        /// </summary>
        protected void cbxDTCLID_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }
        #endregion
     
        #region DataLogicValid

        /// <summary>
        /// Rejects a save with no cbxCPYT or no grid rows. In new mode it also keeps one cbxCPYT
        /// from holding both coarse rows, stored with a blank key, and finer rows split by that
        /// key. For wider scopes it asks the user to confirm the replacement.
        /// </summary>
        protected override bool DataLogicValid()
        {

            if (cbxCPYT.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("产品用途--不允许为空！");
                return false;
            }

            // Master_OnOK writes rows only from NewRows, so an empty collection would save
            // nothing.
            if (grdSHD.NewRows.Count == 0)
            {
                ShowMessage("没有可设置的报价材料！");
                return false;
            }

            string sJGBId = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
            string sCPYT = cbxCPYT.SelectedValue.Trim();
            string sDYDJFL = cbxDYDJFL.SelectedValue.Trim();
            string sDTCLID = cbxDTCLID.SelectedValue.Trim();
            
            string sSQL1 = "";
            string sSQL2 = "";
            string sSQL3 = "";
            string sMsg = "";
            // The scope checks run only in new mode; in edit mode the keys are locked to an
            // existing scope.
            if (PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT").Equals(""))
            {
                // A stored blank key is a single space, so these queries match ' '. sSQL1 finds
                // coarse rows blank in either column, sSQL2 finds rows blank in DYDJFL, and sSQL3
                // finds rows blank in DTCLID.
                sSQL1 = string.Format("select top 1 XLXSJGBYZZ2_JGBID from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='{0}' and XLXSJGBYZZ2_CPYT='{1}' and (XLXSJGBYZZ2_DYDJFL = ' ' or XLXSJGBYZZ2_DTCLID = ' ') ", EscapeSql(sJGBId), EscapeSql(sCPYT));
                sSQL2 = string.Format("select top 1 XLXSJGBYZZ2_JGBID from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='{0}' and XLXSJGBYZZ2_CPYT='{1}' and XLXSJGBYZZ2_DYDJFL = ' ' ", EscapeSql(sJGBId), EscapeSql(sCPYT));
                sSQL3 = string.Format("select top 1 XLXSJGBYZZ2_JGBID from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='{0}' and XLXSJGBYZZ2_CPYT='{1}' and XLXSJGBYZZ2_DTCLID = ' ' ", EscapeSql(sJGBId), EscapeSql(sCPYT));
                // Both optional keys blank means the save will delete every row for this JGBID and
                // cbxCPYT, so only a confirmation is required and no clash check runs.
                if (sDYDJFL.Equals("") && sDTCLID.Equals(""))
                {
                    sMsg = "电压等级分类为空，导体材料为空，将替换当前产品用途下所有已经设置的记录，是否继续？";
                    Confirm.Register("IsQD", sMsg);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    // Two-pass confirmation. The first pass has no answer, so it asks and aborts
                    // the save. On a later pass, N clears and aborts, Y clears and continues, and
                    // any other non-empty answer also continues.
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                    
                }
                else if (sDYDJFL.Equals("") && !sDTCLID.Equals(""))
                {
                    // Saving rows split by cbxDTCLID is blocked if rows already exist for this
                    // cbxCPYT with a blank DTCLID.
                    if (CMISproDataBase.ExistsRecord("DBERP", sSQL3))
                    {
                        ShowMessage("当前产品用途下，已存在不按导体材料设置的记录，如再按导体材料细分将出现两种标准！");
                        return false;
                    }                
                    sMsg = "电压等级分类为空，导体材料不为空，将替换当前产品用途，当前导体材料下所有已经设置的记录，是否继续？";
                    Confirm.Register("IsQD", sMsg);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                }
                else if (!sDYDJFL.Equals("") && sDTCLID.Equals(""))
                {
                    // Saving rows split by cbxDYDJFL is blocked if rows already exist for this
                    // cbxCPYT with a blank DYDJFL.
                    if (CMISproDataBase.ExistsRecord("DBERP", sSQL2))
                    {
                        ShowMessage("当前产品用途下，已存在不按电压等级分类设置的记录，如再按电压等级分类细分将出现两种标准！");
                        return false;
                    }
                    sMsg = "电压等级分类不为空，导体材料为空，将替换当前产品用途，当前电压等级分类下所有已经设置的记录，是否继续？";
                    Confirm.Register("IsQD", sMsg);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                }
                else
                {
                    // Both keys are chosen, so any row with either key blank clashes. For example,
                    // an existing row with DYDJFL ' ' and DTCLID 'C1' blocks saving DYDJFL 'V1'
                    // with DTCLID 'C2'. No confirmation is asked here, because only the exact
                    // scope is replaced.
                    if (CMISproDataBase.ExistsRecord("DBERP", sSQL1))
                    {
                        ShowMessage("当前产品用途下，已存在不按电压等级分类或者不按导体材料设置的记录，如再按电压等级分类或者导体材料细分将出现两种标准！");
                        return false;
                    } 
                }
            }
            return base.DataLogicValid();
           
        }

        #endregion
        
        #region OnOk

        /// <summary>
        /// Runs the delete and insert in one transaction. On success it reports and closes the
        /// window. Any exception shows its message, rolls back if the database was obtained, and
        /// returns false, so a failed insert leaves the old rows in place.
        /// </summary>
        protected override bool Master_OnOK()
        {
            //事务一
            TDatabase DBERP = null;
            try
            {
                DBERP = TContextDatabases.GetDatabase("DBERP");
                DBERP.BeginTrans();

                // Any exception thrown by the delete or the inserts reaches the catch below, which
                // rolls back all of them together.
                InsertXLXSJGBYZZ2(DBERP);

                //事务结束
                DBERP.CommitTrans();
                ShowMessage("设置成功！");
                CloseWindow();
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                //事务结束
                if (DBERP != null)
                    DBERP.RollbackTrans();
                return false;
            }
            return true;
        }
    
        #endregion

        /// <summary>
        /// Data rows get no extra handling here; every row is passed to the base handler.
        /// </summary>
        protected override void Grid_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
            }
            base.Grid_RowDataBound(sender, e); 
        }

        /// <summary>
        /// Deletes only the exact scope shown, using the same two-pass confirmation as
        /// DataLogicValid. The first click asks, N clears, and any other non-empty answer deletes
        /// and closes the window.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            Confirm.Register("IsQD", "将删除当前记录，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");

            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                // This delete runs as a single statement outside any explicit transaction.
                TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlErp = new SqlBuilder(DBERP);
                sqlErp.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DYDJFL=:pDYDJFL and XLXSJGBYZZ2_DTCLID = :pDTCLID");
                sqlErp.ParamByName("pJGBID").Value = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
                sqlErp.ParamByName("pCPYT").Value = cbxCPYT.SelectedValue.Trim();
                // Blank selections are turned into a single space to match how blank keys are
                // stored.
                sqlErp.ParamByName("pDYDJFL").Value = cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim();
                sqlErp.ParamByName("pDTCLID").Value = cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : cbxDTCLID.SelectedValue.Trim();
                DBERP.ExecSQL(sqlErp);
               
                ShowMessage("删除成功！");
                CloseWindow();
            }
        }

        #region Init


        /// <summary>
        /// Loads the three combo boxes from DBERP. The last two get a true flag, which these
        /// selections may legitimately leave empty.
        /// </summary>
        private void InitControls()
        {
            //产品用途
            TComboBox.SetComboBox("DBERP", cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", false);
            
            //电压等级分类
            TComboBox.SetComboBox("DBERP", cbxDYDJFL, "select distinct XLDYDJB_DYDJFL,XLDYDJB_DYDJFL from XLDYDJB "
                + " where 1=1 "
                + " group by XLDYDJB_DYDJFL ", true);

            //导体材料
            TComboBox.SetComboBox("DBERP", cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true);
        }

        /// <summary>
        /// Hides all ten factor columns, then shows only those listed in TJYZList and names their
        /// headers from it. Entries with no matching prefix are ignored, and an empty parameter
        /// leaves every column hidden.
        /// </summary>
        private void InitGrdColumn()
        {
            grdSHD.FindColumnByFieldName("TZYZ_JZ01").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ02").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ03").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ04").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ05").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ06").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ07").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ08").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ09").Visible = false;
            grdSHD.FindColumnByFieldName("TZYZ_JZ10").Visible = false;
            
            // Entries are comma separated as prefix|header. For example, "JZ01|Add(元),JZ03|Rate"
            // shows TZYZ_JZ01 with header "Add(元)" and five decimal places, and shows TZYZ_JZ03
            // with header "Rate".
            string sTZYZList = PageParam.GetRTrimString("TJYZList");
            string[] sLists = sTZYZList.Split(',');
            for (int i = 0; i < sLists.Length; i++)
            {
                if (sLists[i].StartsWith("JZ01|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ01").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ01").HeaderText = sLists[i].Replace("JZ01|", "");
                    // A header ending in (元) gets five decimal places; other headers keep the
                    // column's default.
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ01").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ02|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ02").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ02").HeaderText = sLists[i].Replace("JZ02|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ02").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ03|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ03").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ03").HeaderText = sLists[i].Replace("JZ03|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ03").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ04|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ04").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ04").HeaderText = sLists[i].Replace("JZ04|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ04").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ05|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ05").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ05").HeaderText = sLists[i].Replace("JZ05|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ05").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ06|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ06").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ06").HeaderText = sLists[i].Replace("JZ06|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ06").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ07|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ07").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ07").HeaderText = sLists[i].Replace("JZ07|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ07").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ08|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ08").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ08").HeaderText = sLists[i].Replace("JZ08|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ08").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ09|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ09").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ09").HeaderText = sLists[i].Replace("JZ09|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ09").NumberDecimalPlace = 5;
                }
                else if (sLists[i].StartsWith("JZ10|"))
                {
                    grdSHD.FindColumnByFieldName("TZYZ_JZ10").Visible = true;
                    grdSHD.FindColumnByFieldName("TZYZ_JZ10").HeaderText = sLists[i].Replace("JZ10|", "");
                    if (sLists[i].EndsWith("(元)"))
                        grdSHD.FindColumnByFieldName("TZYZ_JZ10").NumberDecimalPlace = 5;
                }
            }
        }

        /// <summary>
        /// Replaces the rows in the chosen scope. It first deletes them, using the widest matching
        /// filter, then inserts one row per nonzero factor cell of each new grid row. It must run
        /// inside the caller's transaction, so the delete is undone if an insert fails.
        /// </summary>
        private void InsertXLXSJGBYZZ2(TDatabase dberp)
        {
            #region 更新数据

            string sJGBId = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
            string sCPYT = cbxCPYT.SelectedValue.Trim();
            // Blank keys become a single space here, so the branch tests below must Trim before
            // comparing with empty.
            string sDYDJFL = cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " :cbxDYDJFL.SelectedValue.Trim();
            string sDTCLID = cbxDTCLID.SelectedValue.Trim().Equals("") ? " " :cbxDTCLID.SelectedValue.Trim();

            SqlBuilder sqlErp = new SqlBuilder(dberp); 

            // Both keys blank removes every row for this JGBID and cbxCPYT, including rows split
            // by either key.
            if (sDYDJFL.Trim().Equals("") && sDTCLID.Trim().Equals(""))
            {
                //先删除
                sqlErp.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT  ");
                sqlErp.ParamByName("pJGBID").Value = sJGBId;
                sqlErp.ParamByName("pCPYT").Value = sCPYT;
                dberp.ExecSQL(sqlErp);
            }
            else if (sDYDJFL.Trim().Equals(""))
            {
                //先删除
                sqlErp.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DTCLID = :pDTCLID  ");
                // Only DYDJFL is blank, so rows for this DTCLID are removed across all DYDJFL
                // values.
                sqlErp.ParamByName("pJGBID").Value = sJGBId;
                sqlErp.ParamByName("pCPYT").Value = sCPYT;
                sqlErp.ParamByName("pDTCLID").Value = sDTCLID;
                dberp.ExecSQL(sqlErp);
            }
            else if (sDTCLID.Trim().Equals(""))
            {
                //先删除
                sqlErp.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DYDJFL = :pDYDJFL  ");
                // Only DTCLID is blank, so rows for this DYDJFL are removed across all DTCLID
                // values.
                sqlErp.ParamByName("pJGBID").Value = sJGBId;
                sqlErp.ParamByName("pCPYT").Value = sCPYT;
                sqlErp.ParamByName("pDYDJFL").Value = sDYDJFL;
                dberp.ExecSQL(sqlErp);
            }
            else
            {
                //先删除

                sqlErp.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DYDJFL=:pDYDJFL and XLXSJGBYZZ2_DTCLID = :pDTCLID ");
                // Both keys are set, so only the exact scope is removed.
                sqlErp.ParamByName("pJGBID").Value = sJGBId;
                sqlErp.ParamByName("pCPYT").Value = sCPYT;
                sqlErp.ParamByName("pDYDJFL").Value = sDYDJFL;
                sqlErp.ParamByName("pDTCLID").Value = sDTCLID;
                dberp.ExecSQL(sqlErp);
            }

            // Each grid row becomes one INSERT ... SELECT statement, built as one SELECT per
            // nonzero factor column joined by union all.
            foreach (GridViewRow grRow in grdSHD.NewRows)
            {
                // Reuses the builder, so the previous statement's text is cleared before this
                // row's statement is built.
                sqlErp.Clear();
                sqlErp.Add("insert into XLXSJGBYZZ2(XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_BJCLID,XLXSJGBYZZ2_DTCLID,XLXSJGBYZZ2_YZID,XLXSJGBYZZ2_YZZ,XLXSJGBYZZ2_WHR,XLXSJGBYZZ2_WHRID,XLXSJGBYZZ2_WHSJ)");
                bool bFlag = false;
                for (int j = 0; j < grdSHD.Columns.Count; j++)
                {
                    if (grdSHD.Columns[j].DataField.Contains("TZYZ_"))
                    {
                        // Strips the five-character TZYZ_ prefix, so a column bound to TZYZ_JZ03
                        // yields factor id JZ03.
                        string sYZID = grdSHD.Columns[j].DataField.Substring(5);
                        // Empty or non-numeric cells convert to 0 and are skipped, so a zero
                        // factor stores no row.
                        double value = CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("TZYZ_" + sYZID, grRow), 0);
                        if(value != 0)
                        {
                            // The first SELECT starts the statement, and every later one is joined
                            // with union all. For example, values 1.2 in JZ01 and 0 in JZ02 and 3
                            // in JZ03 give two SELECTs.
                            if (bFlag)
                            {
                                sqlErp.Add(" union all ");
                            }
                            else
                            {
                                bFlag = true;
                            }
                            // Every text value passes through EscapeSql, and the maintainer name,
                            // id and current time are added to each row. The factor value is
                            // formatted into the statement as a number.
                            sqlErp.Add(string.Format("select '{0}' as JGBID,'{1}' as CPYT,'{2}' as DYDJFL,'{3}' as BJCLID,'{4}' as DTCLID, '{5}' as YZID,{6} as YZZ,'{7}' as WHR,'{8}' as WHRID,'{9}' as WHSJ ", EscapeSql(sJGBId), EscapeSql(cbxCPYT.SelectedValue.Trim()), EscapeSql(cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim()), EscapeSql(grdSHD.GetValueByFieldName("XLXSBJCL_BJCLID", grRow)), EscapeSql(cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : cbxDTCLID.SelectedValue.Trim()), EscapeSql(sYZID), CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("TZYZ_" + sYZID, grRow), 0), EscapeSql(CurSession.UserName), EscapeSql(CurSession.UserId), DateTime.Now));
                        }
                    }
                }
                //检查语句是否为空
                if (bFlag)
                {
                    // A row with no nonzero factor produces only the column list, so nothing is
                    // executed for it.
                    dberp.ExecSQL(sqlErp);
                }
            }
           #endregion
        }

        /// <summary>
        /// Doubles each single quote for embedding in a quoted SQL literal, so a'b becomes a''b;
        /// null becomes an empty string.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        #endregion
       

    }

    /// <summary>
    /// Card page that edits one factor record. Insert, copy and delete are turned off, so it only
    /// updates an existing record. Identity fields and the mode are read-only, and the value must
    /// stay within optional minimum and maximum bounds.
    /// </summary>
    public class PriceFactorCardPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        #region 控件生成的实例

        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtTextBox txtYZID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtTextBox txtYZMC;
        protected BraraRia.N_CONTROL.gtLabel lblJJFS;
        protected BraraRia.N_CONTROL.gtComboBox cbxJJFS;
        protected BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtYZZ;
        protected System.Web.UI.HtmlControls.HtmlTableRow rowMinMaxC;
        protected BraraRia.N_CONTROL.gtLabel lblMINC;
        protected BraraRia.N_CONTROL.gtTextBox txtMINC;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtTextBox txtMAXC;
        protected System.Web.UI.HtmlControls.HtmlTableRow rowWhrWhsj;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtDateTime datWHSJ;
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        protected System.Web.UI.WebControls.HiddenField txtJGBID;
        #endregion

        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// Record entity registered as CurEntity; LoadRecord fills its Param with the key before
        /// the base load.
        /// </summary>
        QuoteFactorValue entity = new QuoteFactorValue();
     
        #region Page_Load
        /// <summary>
        /// Identity, entity and the master button switches are set on every request. The JJFS items
        /// are added only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860005;
            UMName = "线缆销售报价报价单调价因子";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        #endregion

       
        /// <summary>
        /// After the base state is applied, the key, name, mode and maintainer fields are forced
        /// read-only. The value's decimal places follow the loaded mode: four for MX or DX, and two
        /// for JJ and every other mode.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();  
            cbxJJFS.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            txtYZID.Enabled = false;
            txtYZMC.Enabled = false;
            if (cbxJJFS.SelectedValue.Trim().Equals("JJ"))
            {
                txtYZZ.DecimalPlaces = 2;
            }
            else if (cbxJJFS.SelectedValue.Trim().Equals("MX") || cbxJJFS.SelectedValue.Trim().Equals("DX"))
            {
                txtYZZ.DecimalPlaces = 4;
            }
            else
            {
                txtYZZ.DecimalPlaces = 2;
            }
        }


        /// <summary>
        /// On the first load the key comes from page parameters. On postbacks it comes from the
        /// hidden txtJGBID and the read-only txtYZID, which carry the loaded record's key across
        /// requests.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ_JGBID"));
                entity.Param.Add("XLXSBJDYZZ_YZID", PageParam.GetRTrimString("XLXSBJDYZZ_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ_YZID", txtYZID.Text.Trim());
            }
            base.LoadRecord();
        }


        /// <summary>
        /// Runs the base checks first. An empty bound is skipped, and a non-numeric bound fails
        /// with a message.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;
            if (!txtMINC.Text.Trim().Equals(""))
            {
                double c = 0;
                try
                {
                    c = double.Parse(txtMINC.Text.Trim());
                }
                catch
                {
                    ShowMessage("最小值必须是数字！");
                    return false;
                }

                // Rejects a value below the minimum. For example, minimum 1.5 with value 1.2
                // fails, while 1.5 passes.
                if (c > txtYZZ.Value)
                {
                    ShowMessage("因子值小于最小值，不允许保存！");
                    return false;
                }
            }

            if (!txtMAXC.Text.Trim().Equals(""))
            {
                double c = 0;
                try
                {
                    c = double.Parse(txtMAXC.Text.Trim());
                }
                catch
                {
                    ShowMessage("最大值必须是数字！");
                    return false;
                }

                // Rejects a value above the maximum. For example, maximum 2 with value 2.5 fails.
                if (c < txtYZZ.Value)
                {
                    ShowMessage("因子值大于最大值，不允许保存！");
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Stamps the maintainer name, id and current time only after the base pre-save check
        /// passes, so these fields reflect the latest save.
        /// </summary>
        protected override bool Master_BeforeSaveAction(Object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        #region init


        /// <summary>
        /// Fills the nine JJFS modes with ShowValue off. It sets the initial decimal places from
        /// the JJFS page parameter, since SetControlState later applies the same rule from the
        /// selected mode.
        /// </summary>
        private void InitControls()
        {
            cbxJJFS.ClearItems();
            cbxJJFS.Items.Add(new ListItem("乘以(1+加点(%))", "JD"));
            cbxJJFS.Items.Add(new ListItem("加价(元)", "JJ"));
            cbxJJFS.Items.Add(new ListItem("除以(1-扣点(%))", "KD"));
            cbxJJFS.Items.Add(new ListItem("乘以(系数)", "MX"));
            cbxJJFS.Items.Add(new ListItem("乘以(%)", "MP"));
            cbxJJFS.Items.Add(new ListItem("除以(系数)", "DX"));
            cbxJJFS.Items.Add(new ListItem("上点除、下点乘", "SX"));
            cbxJJFS.Items.Add(new ListItem("乘以(1-下点(%))", "MD"));
            cbxJJFS.Items.Add(new ListItem("除以(1+上点(%))", "DD"));
            cbxJJFS.ShowValue = false;
            // Same rule as in SetControlState: MX and DX use four places, and all other modes use
            // two.
            string sJJFS = PageParam.GetRTrimString("JJFS");
            if (sJJFS.Equals("JJ"))
            {
                txtYZZ.DecimalPlaces = 2;
            }
            else if (sJJFS.Equals("MX") || sJJFS.Equals("DX"))
            {
                txtYZZ.DecimalPlaces = 4;
            }
            else
            {
                txtYZZ.DecimalPlaces = 2;
            }
        }
        #endregion
      
    }
    
}

/*
 * Edits the freight settings of one region for cable sales quotes. These settings are a header row
 * in XLXSBJDQYFZB, which holds the calculation method, a rate value and a lower limit, and one row
 * per weight interval in XLXSBJDQYFB. On first load the page reads the region and method from
 * PageParam, rebuilds the province, city and county selections from the XZQH table, and shows
 * either the unit-price column or the rate column to suit the method. The cascading dropdown
 * handlers reload the child lists and call RefreshGrid, which rebinds the interval grid for the
 * most specific region chosen. On save, DataLogicValid checks the input, then Master_OnOK writes
 * the header and the interval rows in one transaction; btnDel removes the region's settings in
 * another.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Overrides the OperationBase hooks for query, grid binding, validation and OK; Page_Load sets
    /// the module identity, size, tabs and list mapping before it calls InitPage.
    /// </summary>
    public class FreightQuotePage : OperationBase
    {
        protected Table CustomButton;
        protected gtToolButton btnDel;
        protected gtLabel GtLabel3;
        /// <summary>
        /// Province, city and county form a cascade over XZQH, where each row's XZQH_FID names its
        /// parent. The most specific non-empty level is the region that every save, delete and grid
        /// refresh uses.
        /// </summary>
        protected gtComboBox cbxKHSZDPRO;
        protected gtComboBox cbxKHSZDCITY;
        protected gtComboBox cbxKHSZDCOUNTY;
        protected gtLabel lblYJ;
        /// <summary>
        /// Rate value stored in XLXSBJDQYFZB_YSJL; it is shown only when the method is not 1.
        /// </summary>
        protected gtNumTextBox txtYJ;
        protected gtLabel lblDW;
        protected gtLabel GtLabel1;
        /// <summary>
        /// Calculation method: values 1 to 4 are added by InitControls, and a stored header can
        /// also hold the merged text "3,4". Page_Load sets it from PageParam and disables it, so
        /// the user cannot change it on this page.
        /// </summary>
        protected gtCheckedDropDownList cbxYFJSFS;
        protected gtLabel lblDQYFXX;
        /// <summary>
        /// Lower limit stored in XLXSBJDQYFZB_DQYFXX; it is shown only for method 1.
        /// </summary>
        protected gtNumTextBox txtDQYFXX;
        protected gtPageControl Tab;
        protected gtPagePanel pagSHD;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView grdSHD;
        /// <summary>
        /// Region ID of the setting. It is filled from PageParam on first load and overwritten by
        /// DataLogicValid with the current selection, and btnDel_Click uses it as the delete key.
        /// </summary>
        protected HiddenField txtXZQHID;
        /// <summary>
        /// Keeps the region ID the page was opened with.
        /// </summary>
        protected HiddenField txtOLD_XZQHID;

        /// <summary>
        /// List entity registered with the grid through AddListSetMap; Master_OnQuery sets its
        /// RegionCode before the base query runs.
        /// </summary>
        FreightPeriodFactor entity = new FreightPeriodFactor();

        public MasterOperation Master
        {
            // Casts the page's master on every read.
            get { return (MasterOperation)Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860071;//UMID是唯一的，不能重复,否则权限就会出问题。
            this.UMName = "线缆销售报价单运费";//与UMID相对应的模块的名称。用来做权限管理，页面显示。     
            this.CurMaster = Master;
            this.Tabs = Tab;
            this.PageHeight = 500;
            this.PageWidth = 700;
            // Registers the tab page, grid, entity and update panel on every request, because the
            // mapping must exist before InitPage runs at the end of this method.
            this.AddListSetMap(new ListSet(pagSHD.ID, null, grdSHD, entity, UPSHD));
            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                Master.PnlBill.GroupingText = "单据信息";
                //隐藏查询
                Master.PnlQuery.Visible = false;
                Master.BtnQueryVisible = false;

                // Fills the method list and the province list. This must come before the method is
                // selected from PageParam, so that the items exist when SelectedValue is set.
                this.InitControls();

                cbxYFJSFS.SelectedValue = this.PageParam.GetRTrimString("XLXSBJDQYFZB_YFJSFS");
                cbxYFJSFS.Enabled = false;
                // Method 1 prices each weight interval by unit price (YFDJ column) and uses the
                // lower limit. Any other method, including "3,4", shows the rate column (YL) and
                // the region-wide rate value instead.
                if (cbxYFJSFS.SelectedValue.Equals("1"))
                {
                    grdSHD.FindColumnByFieldName("YFDJ").Visible = true;
                    grdSHD.FindColumnByFieldName("YL").Visible = false;

                    lblYJ.Visible = false;
                    txtYJ.Visible = false;
                    lblDW.Visible = false;

                    lblDQYFXX.Visible = true;
                    txtDQYFXX.Visible = true;
                }
                else
                {
                    // Converts the stored rate text to the number shown.
                    txtYJ.Value = CMISproConvert.StrToFloat(this.PageParam.GetRTrimString("XLXSBJDQYFZB_YSJL"));
                    grdSHD.FindColumnByFieldName("YFDJ").Visible = false;
                    grdSHD.FindColumnByFieldName("YL").Visible = true;

                    lblYJ.Visible = true;
                    txtYJ.Visible = true;
                    lblDW.Visible = true;
                    

                    lblDQYFXX.Visible = false;
                    txtDQYFXX.Visible = false;
                }
                
                // A non-empty region ID in PageParam means an existing setting is being edited.
                // Without one, the delete button is hidden and the selection cascade starts empty.
                if (!this.PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID").Equals(""))
                {
                    txtXZQHID.Value = this.PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID");
                    txtOLD_XZQHID.Value = this.PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID");
                    cbxYFJSFS.SelectedValue = this.PageParam.GetRTrimString("XLXSBJDQYFZB_YFJSFS");
                    // The lower limit is copied only when a value was stored, so an empty column
                    // leaves the control at its default.
                    if(!string.IsNullOrEmpty(this.PageParam.GetRTrimString("XLXSBJDQYFZB_DQYFXX").Trim()))
                    {
                        txtDQYFXX.Value = CMISproConvert.StrToFloat(this.PageParam.GetRTrimString("XLXSBJDQYFZB_DQYFXX"));
                    }
                    //读取收货地点信息
                    TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder QrySql = new SqlBuilder(dberp);

                    QrySql.Clear();
                    // Loads the stored region so its level can be worked out from its parent ID.
                    QrySql.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
                    QrySql.ParamByName("pXZQHID").Value = this.txtXZQHID.Value;
                    DataSet tempds = dberp.OpenDataSet(QrySql);
                    if (tempds.Tables[0].Rows.Count > 0)
                    {
                        // Parent 86 is the same parent that InitControls uses for the province
                        // list, so the region is a province: only the province is selected, and
                        // city and county are cleared.
                        if (tempds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().Equals("86"))
                        {
                            this.cbxKHSZDPRO.SelectedValue = tempds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                            this.cbxKHSZDCITY.SelectedValue = "";
                            this.cbxKHSZDCOUNTY.SelectedValue = "";
                        }
                        else if (tempds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().EndsWith("0000"))
                        {
                            this.cbxKHSZDPRO.SelectedValue = tempds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                            this.cbxKHSZDCITY.SelectedValue = tempds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                            this.cbxKHSZDCOUNTY.SelectedValue = "";
                        }
                        else
                        {
                            // Otherwise the region is a county: its parent is the city, and a
                            // second lookup of that city's parent gives the province.
                            this.cbxKHSZDCITY.SelectedValue = tempds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                            this.cbxKHSZDCOUNTY.SelectedValue = tempds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                            //从上级读取省
                            SqlBuilder tempsql1 = new SqlBuilder(dberp);
                            tempsql1.Clear();
                            tempsql1.Add("select XZQH_XZQHID,XZQH_FID from XZQH where XZQH_XZQHID = :pXZQHID ");
                            tempsql1.ParamByName("pXZQHID").Value = this.cbxKHSZDCITY.SelectedValue.Trim();
                            DataSet tempds1 = dberp.OpenDataSet(tempsql1);
                            if (tempds1.Tables[0].Rows.Count > 0)
                            {
                                this.cbxKHSZDPRO.SelectedValue = tempds1.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                            }
                        }
                        // Rebuilds the city list for the selected province and the county list for
                        // the selected city, each headed by a blank item, in ID order. Names that
                        // are blank after trimming are skipped, the same way the change handlers
                        // do.
                        QrySql.Clear();
                        QrySql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                        QrySql.Add(" order by XZQH_XZQHID ");
                        QrySql.ParamByName("pFID").Value = this.cbxKHSZDPRO.SelectedValue.Trim();
                        DataSet tds = dberp.OpenDataSet(QrySql);
                        this.cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                        if (tds.Tables[0].Rows.Count > 0)
                        {
                            for (int jj = 0; jj < tds.Tables[0].Rows.Count; jj++)
                            {
                                if (!tds.Tables[0].Rows[jj]["XZQH_CITY"].ToString().Trim().Equals(""))
                                {
                                    this.cbxKHSZDCITY.Items.Add(new ListItem(tds.Tables[0].Rows[jj]["XZQH_CITY"].ToString().Trim(), tds.Tables[0].Rows[jj]["XZQH_XZQHID"].ToString().Trim()));
                                }
                            }

                        }

                        QrySql.Clear();
                        QrySql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                        QrySql.Add(" order by XZQH_XZQHID ");
                        QrySql.ParamByName("pFID").Value = this.cbxKHSZDCITY.SelectedValue.Trim();
                        DataSet tds1 = dberp.OpenDataSet(QrySql);
                        this.cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                        if (tds1.Tables[0].Rows.Count > 0)
                        {
                            for (int jj = 0; jj < tds1.Tables[0].Rows.Count; jj++)
                            {
                                if (!tds1.Tables[0].Rows[jj]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                                {
                                    this.cbxKHSZDCOUNTY.Items.Add(new ListItem(tds1.Tables[0].Rows[jj]["XZQH_COUNTY"].ToString().Trim(), tds1.Tables[0].Rows[jj]["XZQH_XZQHID"].ToString().Trim()));
                                }
                            }
                        }
                    }

                    // When the page is opened from a quote (FROMBJD set), province and city are
                    // locked and delete is hidden, so the region cannot be changed or removed from
                    // there.
                    btnDel.Visible = true;
                    if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("FROMBJD")))
                    {
                        cbxKHSZDPRO.Enabled = false;
                        cbxKHSZDCITY.Enabled = false;
                        btnDel.Visible = false;
                    }
                }
                else
                    btnDel.Visible = false;
                
            }
            // InitPage runs on every request, after the list mapping and the first-load setup
            // above; the query and grid binding that follow it run only on first load.
            base.InitPage();
            if (!IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();
            }
        }
        protected override void Master_OnQuery()
        {
            // Restricts the list query to the region from PageParam, not to the current dropdown
            // selection.
            entity.RegionCode = this.PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID");
            base.Master_OnQuery();
        }
        protected override void GridDataBind()
        {
            base.GridDataBind();
        }
        protected override bool Master_OnBeforeOK(object sender, EventArgs e)
        {
            return base.Master_OnBeforeOK(sender, e);
        }

        /// <summary>
        /// Rejects a save that has no region or no interval rows, resolves the region to save into
        /// txtXZQHID, and refuses to mix calculation methods for one region, all before the base
        /// validation.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (cbxKHSZDPRO.SelectedValue.Trim().Equals("")
                && cbxKHSZDCITY.SelectedValue.Trim().Equals("")
                && cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("地区--不允许为空！");
                return false;
            }

            // An empty grid means no weight intervals are defined, so there is nothing to save.
            if (grdSHD.NewRows.Count == 0)
            {
                ShowMessage("没有可设置的计重区间！");
                return false;
            }
            // The most specific non-empty level wins: county, then city, then province.
            // Master_OnOK, InsertXLXSBJDQYFB and RefreshGrid repeat the same order.
            if (!cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = cbxKHSZDCOUNTY.SelectedValue.Trim();
            }
            else if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = cbxKHSZDCITY.SelectedValue.Trim();
            }
            else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = cbxKHSZDPRO.SelectedValue.Trim();
            }
            else
                txtXZQHID.Value = "";

            //验证地点，同一地点不能设置不同计算方式
            if (cbxYFJSFS.SelectedValue.Trim().Equals("1"))
            {
                // Method 1 is rejected if the region already has a header with any other method.
                // Any other method is rejected if the region has a header with method 1 or 2.
                // Example: a region stored as "3" may be saved with method 4, which the upsert
                // then merges into "3,4".
                if (ExistsRegionRecord(txtXZQHID.Value, "XLXSBJDQYFZB_YFJSFS <> '1' "))
                {
                    ShowMessage("所选地区已设置其他运费计算方式！");
                    return false; 
                }
                    
            }
            else
            {
                if (ExistsRegionRecord(txtXZQHID.Value, "(XLXSBJDQYFZB_YFJSFS = '1' or  XLXSBJDQYFZB_YFJSFS = '2')"))
                {
                    ShowMessage("所选地区已设置其他运费计算方式！");
                    return false; 
                }
                    
            }

            
            return base.DataLogicValid();
        }

        /// <summary>
        /// 判断地区是否存在满足条件的运费设置
        /// </summary>
        private bool ExistsRegionRecord(string sXZQHID, string sCondition)
        {
            // sCondition is appended as literal SQL after AND, so it must be a complete condition
            // on XLXSBJDQYFZB columns; only the region ID is a bound parameter.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("select 1 from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID = :pXZQHID AND " + sCondition);
            sql.ParamByName("pXZQHID").Value = sXZQHID;
            DataSet ds = dberp.OpenDataSet(sql);
            // Returns true when any row matches; a result without a table counts as no match.
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Writes the header row and then the interval rows inside one transaction, so a failure in
        /// either leaves the database unchanged. The window closes only after the commit.
        /// </summary>
        protected override bool Master_OnOK()
        {
            TDatabase dberp = null;
            try
            {
                //处理收货地点
                string sxzqhid = "";
                // Resolves the region county first, then city, then province; with nothing
                // selected it stays empty, a case DataLogicValid rejects before this runs.
                if (!cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
                {
                    sxzqhid = cbxKHSZDCOUNTY.SelectedValue.Trim();
                }
                else if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                {
                    sxzqhid = cbxKHSZDCITY.SelectedValue.Trim();
                }
                else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                {
                    sxzqhid = cbxKHSZDPRO.SelectedValue.Trim();
                }

                string syffs = cbxYFJSFS.SelectedValue.Trim();
                // The lower limit is passed for every method; the six-argument upsert stores it
                // only on insert or when the stored method is 1.
                double dYFXX = txtDQYFXX.Value;

                dberp = TContextDatabases.GetDatabase("DBERP");
                dberp.BeginTrans();

                InsertUpdateXLXSBJDQYFZB(dberp, sxzqhid, syffs, txtYJ.Value, CurSession,dYFXX);
                // Runs after the header upsert on the same dberp, so both belong to the open
                // transaction.
                InsertXLXSBJDQYFB(dberp);

                dberp.CommitTrans();

                // The success message is skipped when the page was opened from a quote.
                if (string.IsNullOrEmpty(this.PageParam.GetRTrimString("FROMBJD")))
                {
                    ShowMessage("设置成功！");
                }

                //用脚本关闭本窗口
                DialogOperationScript closeScript = new DialogOperationScript(this);
                closeScript.CloseSelf();
                closeScript.Execute();
            }
            catch (Exception err)
            {
                // Shows the error, rolls back the transaction and returns false, so the page stays
                // open with its input.
                ShowMessage(err.Message);
                dberp.RollbackTrans();
                return false;
            }
            return true;
        }
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                
            }
            base.Grid_RowDataBound(sender, e);
        }
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Two-step confirmation. The first click registers the question IsQD and asks it, and
            // the answer arrives on a later postback. "N" clears the answer and stops. Any other
            // non-empty answer goes on to delete; "Y" is cleared first so the next click asks
            // again.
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

                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                // The header change and the rate delete share one transaction.
                dberp.BeginTrans();

                SqlBuilder sql = new SqlBuilder(dberp);
                // A header holding the merged "3,4" is reduced to method 4 instead of being
                // removed; any other header row is deleted.
                if (cbxYFJSFS.SelectedValue.Trim().Equals("3,4"))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJDQYFZB set XLXSBJDQYFZB_YFJSFS = '4' where XLXSBJDQYFZB_XZQHID = :pXZQHID");
                    sql.ParamByName("pXZQHID").Value = txtXZQHID.Value;
                    dberp.ExecSQL(sql);
                }
                else
                {
                    sql.Clear();
                    sql.Add("delete from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID = :pXZQHID");
                    sql.ParamByName("pXZQHID").Value = txtXZQHID.Value;
                    dberp.ExecSQL(sql);
                }

               
                sql.Clear();
                // Removes every rate row of the region, including those with a blank interval key
                // that InsertXLXSBJDQYFB keeps.
                sql.Add("delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID");
                sql.ParamByName("pXZQHID").Value = txtXZQHID.Value;
                dberp.ExecSQL(sql);

                dberp.CommitTrans();

                ShowMessage("删除成功！");
                // Closes the window after the message.
                CloseWindow();
            }
        }

        //省下拉选中事件
        protected void cbxKHSZDPRO_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only on postbacks.
            if (!IsPostBack) return;

            // Changing the province clears the city and the county.
            this.cbxKHSZDCOUNTY.ClearItems();
            this.cbxKHSZDCOUNTY.SelectedValue = "";
            this.cbxKHSZDCITY.ClearItems();
            this.cbxKHSZDCITY.SelectedValue = "";
            // With a province chosen, loads its cities (the XZQH rows whose parent it is) in ID
            // order after a blank item. A blank province leaves both child lists empty.
            if (!this.cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder QrySql = new SqlBuilder(dberp);
                QrySql.Clear();
                QrySql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                QrySql.Add(" order by XZQH_XZQHID ");
                QrySql.ParamByName("pFID").Value = this.cbxKHSZDPRO.SelectedValue.Trim();
                DataSet tds = dberp.OpenDataSet(QrySql);
                this.cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                if (tds.Tables[0].Rows.Count > 0)
                {
                    for (int jj = 0; jj < tds.Tables[0].Rows.Count; jj++)
                    {
                        if (!tds.Tables[0].Rows[jj]["XZQH_CITY"].ToString().Trim().Equals(""))
                        {
                            this.cbxKHSZDCITY.Items.Add(new ListItem(tds.Tables[0].Rows[jj]["XZQH_CITY"].ToString().Trim(), tds.Tables[0].Rows[jj]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                    //如果省下面只有一个市,则默认值
                    if (this.cbxKHSZDCITY.Items.Count == 2)
                    {
                        // Index 1 is the only real city, because index 0 is the blank item.
                        this.cbxKHSZDCITY.SelectedIndex = 1;
                    }
                }
            }
            // Rebinds the grid for the new most specific region.
            this.RefreshGrid();
        }

        //市下拉选中事件
        protected void cbxKHSZDCITY_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack) return;

            this.cbxKHSZDCOUNTY.ClearItems();
            this.cbxKHSZDCOUNTY.SelectedValue = "";
            // Same pattern one level down: clears the county, loads the city's counties after a
            // blank item, and auto-selects when exactly one county exists (two items counting the
            // blank).
            if (!this.cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder QrySql = new SqlBuilder(dberp);
                QrySql.Clear();
                QrySql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                QrySql.Add(" order by XZQH_XZQHID ");
                QrySql.ParamByName("pFID").Value = this.cbxKHSZDCITY.SelectedValue.Trim();
                DataSet tds = dberp.OpenDataSet(QrySql);
                this.cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                if (tds.Tables[0].Rows.Count > 0)
                {
                    for (int jj = 0; jj < tds.Tables[0].Rows.Count; jj++)
                    {
                        if (!tds.Tables[0].Rows[jj]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                        {
                            this.cbxKHSZDCOUNTY.Items.Add(new ListItem(tds.Tables[0].Rows[jj]["XZQH_COUNTY"].ToString().Trim(), tds.Tables[0].Rows[jj]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                    if (this.cbxKHSZDCOUNTY.Items.Count == 2)
                    {
                        this.cbxKHSZDCOUNTY.SelectedIndex = 1;
                    }
                }
            }

            this.RefreshGrid();
        }
        protected void cbxKHSZDCOUNTY_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the grid depends on the county, so the handler just rebinds it.
            this.RefreshGrid();
        }

        private void InitControls()
        {
            // Provinces are the XZQH rows whose parent is 86, the same test Page_Load uses to tell
            // that a stored region is a province.
            TComboBox.SetComboBox("DBERP", cbxKHSZDPRO, "select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_FID = '86' ORDER BY XZQH_XZQHID ", false);
            // Items are cleared first so that repeated calls do not duplicate them.
            cbxYFJSFS.ClearItems();
            cbxYFJSFS.Items.Add(new ListItem("运价运重", "1"));
            cbxYFJSFS.Items.Add(new ListItem("运金比例", "2"));

            cbxYFJSFS.Items.Add(new ListItem("运距运重", "3"));
            cbxYFJSFS.Items.Add(new ListItem("运距运件", "4"));

        }
        /// <summary>
        /// 保存运价
        /// </summary>
        public static void InsertUpdateXLXSBJDQYFZB(TDatabase dberp, string sXZQHID, string sYFJSFS, double dYJ, CMISproSession CurSession)
        {
            SqlBuilder sql = new SqlBuilder(dberp);
            // Reads the stored method for the region to choose between update and insert; only the
            // first returned row is examined.
            sql.Add(" select XLXSBJDQYFZB_YFJSFS from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID = :pXZQHID ");
            sql.ParamByName("pXZQHID").Value = sXZQHID;
            DataSet ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                //原为运价运重，修改
                if (ds.Tables[0].Rows[0]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim().Equals("1"))
                {
                    // A stored method 1 keeps its method; only the rate value and the maintainer
                    // name, ID and time are updated.
                    sql.Clear();
                    sql.Add("update XLXSBJDQYFZB set ");
                    sql.Add(" XLXSBJDQYFZB_YSJL = :XLXSBJDQYFZB_YSJL,XLXSBJDQYFZB_WHR = :XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID = :XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ = :XLXSBJDQYFZB_WHSJ ");
                    sql.ParamByName("XLXSBJDQYFZB_YSJL").Value = dYJ;
                    sql.Add(" where XLXSBJDQYFZB_XZQHID = :XLXSBJDQYFZB_XZQHID ");
                    sql.ParamByName("XLXSBJDQYFZB_WHR").Value = CurSession.UserName;
                    sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = CurSession.UserId;
                    sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                    sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = sXZQHID;
                    dberp.ExecSQL(sql);
                }
                else
                {
                    sql.Clear();
                    sql.Add("update XLXSBJDQYFZB set ");
                    // For any other stored method, a new method that is not contained in the
                    // stored text turns the header into "3,4". Example: stored "4" with new "3"
                    // gives "3,4", while stored "3,4" with new "4" is left alone. An empty new
                    // method is contained in any text, so it never changes the column.
                    if (!ds.Tables[0].Rows[0]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim().Contains(sYFJSFS.Trim()))
                    {
                        sql.Add(" XLXSBJDQYFZB_YFJSFS = :XLXSBJDQYFZB_YFJSFS, ");
                        sql.ParamByName("XLXSBJDQYFZB_YFJSFS").Value = "3,4";
                    }
                    sql.Add("  XLXSBJDQYFZB_YSJL = :XLXSBJDQYFZB_YSJL,XLXSBJDQYFZB_WHR = :XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID = :XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ = :XLXSBJDQYFZB_WHSJ ");
                    sql.ParamByName("XLXSBJDQYFZB_YSJL").Value = dYJ;
                    sql.Add(" where XLXSBJDQYFZB_XZQHID = :XLXSBJDQYFZB_XZQHID ");
                    sql.ParamByName("XLXSBJDQYFZB_WHR").Value = CurSession.UserName;
                    sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = CurSession.UserId;
                    sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                    sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = sXZQHID;
                    dberp.ExecSQL(sql);
                }
            }
            else
            {
                // No header yet: inserts one with the given method, rate and maintainer fields.
                sql.Clear();
                sql.Add("insert into XLXSBJDQYFZB ( ");
                sql.Add(" XLXSBJDQYFZB_XZQHID, XLXSBJDQYFZB_YFJSFS, XLXSBJDQYFZB_YSJL, XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ) ");
                sql.Add(" VALUES(");
                sql.Add(" :XLXSBJDQYFZB_XZQHID, :XLXSBJDQYFZB_YFJSFS, :XLXSBJDQYFZB_YSJL, :XLXSBJDQYFZB_WHR, :XLXSBJDQYFZB_WHRID, :XLXSBJDQYFZB_WHSJ) ");
                sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = sXZQHID;
                sql.ParamByName("XLXSBJDQYFZB_YFJSFS").Value = sYFJSFS;
                sql.ParamByName("XLXSBJDQYFZB_YSJL").Value = dYJ;
                sql.ParamByName("XLXSBJDQYFZB_WHR").Value = CurSession.UserName;
                sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = CurSession.UserId;
                sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sql);
            }

        }

        /// <summary>
        /// 保存运价
        /// </summary>
        public static void InsertUpdateXLXSBJDQYFZB(TDatabase dberp, string sXZQHID, string sYFJSFS, double dYJ, CMISproSession CurSession,double dDQYFXX)
        {
            // Same flow as the five-argument version, with the lower limit added.
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Add(" select XLXSBJDQYFZB_YFJSFS from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID = :pXZQHID ");
            sql.ParamByName("pXZQHID").Value = sXZQHID;
            DataSet ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                //原为运价运重，修改
                if (ds.Tables[0].Rows[0]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim().Equals("1"))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJDQYFZB set ");
                    // Only this branch and the insert store the lower limit; the other update
                    // branch leaves XLXSBJDQYFZB_DQYFXX as it was.
                    sql.Add(" XLXSBJDQYFZB_YSJL = :XLXSBJDQYFZB_YSJL,XLXSBJDQYFZB_WHR = :XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID = :XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ = :XLXSBJDQYFZB_WHSJ,XLXSBJDQYFZB_DQYFXX = :XLXSBJDQYFZB_DQYFXX ");
                    sql.ParamByName("XLXSBJDQYFZB_YSJL").Value = dYJ;
                    sql.Add(" where XLXSBJDQYFZB_XZQHID = :XLXSBJDQYFZB_XZQHID ");
                    sql.ParamByName("XLXSBJDQYFZB_WHR").Value = CurSession.UserName;
                    sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = CurSession.UserId;
                    sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                    sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = sXZQHID;
                    sql.ParamByName("XLXSBJDQYFZB_DQYFXX").Value = dDQYFXX;
                    dberp.ExecSQL(sql);
                }
                else
                {
                    sql.Clear();
                    sql.Add("update XLXSBJDQYFZB set ");
                    // Same merge rule as the five-argument version: a method not contained in the
                    // stored text makes the header "3,4".
                    if (!ds.Tables[0].Rows[0]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim().Contains(sYFJSFS.Trim()))
                    {
                        sql.Add(" XLXSBJDQYFZB_YFJSFS = :XLXSBJDQYFZB_YFJSFS, ");
                        sql.ParamByName("XLXSBJDQYFZB_YFJSFS").Value = "3,4";
                    }
                    sql.Add("  XLXSBJDQYFZB_YSJL = :XLXSBJDQYFZB_YSJL,XLXSBJDQYFZB_WHR = :XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID = :XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ = :XLXSBJDQYFZB_WHSJ ");
                    sql.ParamByName("XLXSBJDQYFZB_YSJL").Value = dYJ;
                    sql.Add(" where XLXSBJDQYFZB_XZQHID = :XLXSBJDQYFZB_XZQHID ");
                    sql.ParamByName("XLXSBJDQYFZB_WHR").Value = CurSession.UserName;
                    sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = CurSession.UserId;
                    sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                    sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = sXZQHID;
                    dberp.ExecSQL(sql);
                }
            }
            else
            {
                // Insert used when the region has no header yet; it carries the lower limit as
                // well.
                sql.Clear();
                sql.Add("insert into XLXSBJDQYFZB ( ");
                sql.Add(" XLXSBJDQYFZB_XZQHID, XLXSBJDQYFZB_YFJSFS, XLXSBJDQYFZB_YSJL, XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ, XLXSBJDQYFZB_DQYFXX) ");
                sql.Add(" VALUES(");
                sql.Add(" :XLXSBJDQYFZB_XZQHID, :XLXSBJDQYFZB_YFJSFS, :XLXSBJDQYFZB_YSJL, :XLXSBJDQYFZB_WHR, :XLXSBJDQYFZB_WHRID, :XLXSBJDQYFZB_WHSJ, :XLXSBJDQYFZB_DQYFXX) ");
                sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = sXZQHID;
                sql.ParamByName("XLXSBJDQYFZB_YFJSFS").Value = sYFJSFS;
                sql.ParamByName("XLXSBJDQYFZB_YSJL").Value = dYJ;
                sql.ParamByName("XLXSBJDQYFZB_WHR").Value = CurSession.UserName;
                sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = CurSession.UserId;
                sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                sql.ParamByName("XLXSBJDQYFZB_DQYFXX").Value = dDQYFXX;
                dberp.ExecSQL(sql);
            }

        }

        /// <summary>
        /// 保存运费单价表
        /// </summary>
        private void InsertXLXSBJDQYFB(TDatabase dberp)
        {
            //处理收货地点
            var sXZQHID = "";
            // Resolves the region by the same county, city, province order as Master_OnOK, so
            // header and rate rows share one key.
            if (!cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                sXZQHID = cbxKHSZDCOUNTY.SelectedValue.Trim();
            }
            else if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                sXZQHID = cbxKHSZDCITY.SelectedValue.Trim();
            }
            else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                sXZQHID = cbxKHSZDPRO.SelectedValue.Trim();
            }

            string sYFJSFS = cbxYFJSFS.SelectedValue.Trim();

            var sql = new SqlBuilder(dberp);
            // Replaces the region's rate rows. It first deletes those whose interval key is not
            // blank, then inserts one row per grid row; rows whose key compares equal to a blank
            // survive.
            sql.Add("delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID and XLXSBJDQYFB_YFJZQH<>' '  ");
            sql.ParamByName("pXZQHID").Value = sXZQHID;
            dberp.ExecSQL(sql);

            bool IsF = false;
            foreach (GridViewRow row in grdSHD.NewRows)
            {
                sql.Clear();
                sql.Add("insert into XLXSBJDQYFB(XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YFDJ,XLXSBJDQYFB_YSFL,XLXSBJDQYFB_WHR,XLXSBJDQYFB_WHRID,XLXSBJDQYFB_WHSJ)");

                // IsF is reset for every row, so the union branch is never taken and each grid row
                // is written by its own insert-select statement.
                IsF = false;
                // Unit price and rate default to 0 when a cell cannot be converted, and both are
                // stored whatever the method.
                double dyfdj = CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("YFDJ", row), 0);
                double dysfl = CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("YL", row), 0);

                if (IsF)
                    sql.Add(" union all ");
                else
                    IsF = true;

                sql.Add("select :pXZQHID as XZQHID,:pYFJZQH as YFJZQH,:pYFDJ as YFDJ,:pYSFL AS YSFL, :pWHR as WHR,:pWHRID as WHRID,:pWHSJ as WHSJ ");
                sql.ParamByName("pXZQHID").Value = sXZQHID;
                // The interval key comes from the grid's XLXSBJYFJZQJ_YFJZQH column, which
                // GetGridTable selects.
                sql.ParamByName("pYFJZQH").Value = grdSHD.GetValueByFieldName("XLXSBJYFJZQJ_YFJZQH", row);
                sql.ParamByName("pYFDJ").Value = dyfdj;
                sql.ParamByName("pYSFL").Value = dysfl;
                sql.ParamByName("pWHR").Value = CurSession.UserName;
                sql.ParamByName("pWHRID").Value = CurSession.UserId;
                sql.ParamByName("pWHSJ").Value = DateTime.Now;

                if (IsF)
                {
                    dberp.ExecSQL(sql);
                }
            }
        }

        /// <summary>
        /// 刷新FORM数据
        /// </summary>
        private void RefreshGrid()
        {
            // Picks the region in the same county, city, province order used when saving, so the
            // grid shows the rows that a save would replace.
            string sXZQHID = "";
            if (!this.cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
                sXZQHID = this.cbxKHSZDCOUNTY.SelectedValue.Trim();
            else if (!this.cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                sXZQHID = this.cbxKHSZDCITY.SelectedValue.Trim();
            else if (!this.cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                sXZQHID = this.cbxKHSZDPRO.SelectedValue.Trim();

            // The data source is set before the column visibility changes below, and it is bound
            // once at the end.
            grdSHD.DataSource = GetGridTable(sXZQHID);
            if(cbxYFJSFS.SelectedValue.Equals("1"))
            {
                grdSHD.FindColumnByFieldName("YFDJ").Visible = true;
                grdSHD.FindColumnByFieldName("YL").Visible = false;
            }
            else
            {
                // For methods other than 1, this also reloads the region's rate value into txtYJ;
                // if the region has no header, the previous value stays.
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqltext = new SqlBuilder(dberp);
                sqltext.Clear();
                sqltext.Add(" select XLXSBJDQYFZB_YSJL FROM  XLXSBJDQYFZB");
                sqltext.Add(" WHERE XLXSBJDQYFZB_XZQHID = :pXZQHID ");
                sqltext.ParamByName("pXZQHID").Value = sXZQHID;
                DataSet tds = dberp.OpenDataSet(sqltext);
                if (tds.Tables[0].Rows.Count > 0)
                    txtYJ.Value = CMISproConvert.StrToFloat(tds.Tables[0].Rows[0]["XLXSBJDQYFZB_YSJL"].ToString().Trim());

                grdSHD.FindColumnByFieldName("YFDJ").Visible = false;
                grdSHD.FindColumnByFieldName("YL").Visible = true;
            }
            grdSHD.DataBind();

            // Marks the grid's save mode as Insert after binding, then refreshes the form area so
            // the new grid and values reach the browser.
            grdSHD.SaveDataInfo.SaveDataFlag = DSaveDataFlag.Insert;

            this.FormAreaUpdate();
        }
        private DataTable GetGridTable(string sXZQHID)
        {
            // Starts empty so that a query returning no table still gives the grid a source.
            DataTable dtTemp = new DataTable();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqltext = new SqlBuilder(dberp);

            sqltext.Clear();
            // Lists every weight interval. The left join adds the region's stored unit price and
            // rate, and isnull turns missing ones into 0. Example: an interval with no rate row
            // for the region shows YFDJ 0 and YL 0.
            sqltext.Add("select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,isnull(XLXSBJDQYFB_YFDJ,0) as YFDJ,isnull(XLXSBJDQYFB_YSFL,0) as YL ");
            sqltext.Add(" from XLXSBJYFJZQJ");
            // Rate rows with a blank interval key are left out of the join, matching the rows that
            // InsertXLXSBJDQYFB deletes and rewrites.
            sqltext.Add(" left join (select XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YFDJ,XLXSBJDQYFB_YSFL from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID and XLXSBJDQYFB_YFJZQH<>' ') a"); 
            sqltext.Add("        on a.XLXSBJDQYFB_YFJZQH=XLXSBJYFJZQJ_YFJZQH");
            sqltext.Add(" where 1=1 ");
            sqltext.Add("order by XLXSBJYFJZQJ_YFJZQH");
            
            sqltext.ParamByName("pXZQHID").Value = sXZQHID;

            DataSet dstemp = dberp.OpenDataSet(sqltext);
            if (dstemp.Tables.Count > 0)
            {
                dtTemp = dstemp.Tables[0];
            }

            return dtTemp;
        }
    }
}

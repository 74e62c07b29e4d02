/*
 * Edits one region's per-interval freight rates for a cable sales quote: a header row in
 * XLXSBJDQYFZB plus one XLXSBJDQYFB4 rate row per interval listed in XLXSBJYFJJQJ. On first load,
 * page parameters pick the region and method, the province, city and county boxes are rebuilt from
 * XZQH, and the grid is filled through the registered list set, which shares the entity whose
 * RegionCode Master_OnQuery sets. Changing a region box refills the boxes below it and reloads the
 * grid for the deepest non-empty level. On OK the input is checked, then header and rates are
 * written in one transaction; btnDel deletes or resets them after confirmation.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class BJYF_YJYJInfo : BraraRia.N_MODEL.Page.OperationBase
    {
        /// <summary>
        /// Shared with the list set registered in Page_Load, so the RegionCode set in
        /// Master_OnQuery is the filter the base query uses for grdSHD.
        /// </summary>
        FreightPeriodSurcharge entity = new FreightPeriodSurcharge();
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnDel;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxKHSZDPRO;
        protected gtComboBox cbxKHSZDCITY;
        protected gtComboBox cbxKHSZDCOUNTY;
        protected gtLabel lblYJ;
        protected gtNumTextBox txtYJ;
        protected gtLabel GtLabel2;
        protected gtLabel GtLabel1;
        protected gtCheckedDropDownList cbxYFJSFS;
        protected gtPageControl Tab;
        protected gtPagePanel pagSHD;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView grdSHD;
        protected HiddenField txtXZQHID;
        protected HiddenField txtOLD_XZQHID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page identity and dialog size must be set before InitPage runs further down, since
            // the base class reads these properties.
            this.UMID = 100860071;
            this.UMName = "线缆销售报价单运费";
            this.CurMaster = Master;
            this.Tabs = Tab;
            this.PageHeight = 500;
            this.PageWidth = 700;
            // Registered on every request, not only the first, so the grid tab is known to the
            // base class on postbacks as well.
            this.AddListSetMap(new ListSet(this.pagSHD.ID, null, this.grdSHD, this.entity, UPSHD));
            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                Master.PnlBill.GroupingText = "单据信息";
                Master.PnlQuery.Visible = false;
                Master.BtnQueryVisible = false;
                InitControls();
                // The method comes from the calling page and is locked here; this dialog only sets
                // the rates for it.
                cbxYFJSFS.SelectedValue = PageParam.GetRTrimString("XLXSBJDQYFZB_YFJSFS");
                cbxYFJSFS.Enabled = false;
                // A non-empty region parameter means an existing setting is being edited;
                // otherwise the page starts blank and has nothing to delete.
                if (!PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID").Equals(""))
                {
                    txtXZQHID.Value = PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID");
                    txtOLD_XZQHID.Value = PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID");
                    cbxYFJSFS.SelectedValue = PageParam.GetRTrimString("XLXSBJDQYFZB_YFJSFS");
                    // Seeds the numeric box from the YSJL parameter; RefreshGrid later replaces it
                    // with the stored value whenever a header row exists for the chosen region.
                    txtYJ.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("XLXSBJDQYFZB_YSJL"));
                    TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sql = new SqlBuilder(dberp);
                    sql.Clear();
                    sql.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
                    sql.ParamByName("pXZQHID").Value = txtXZQHID.Value;
                    DataSet dsXZQH = dberp.OpenDataSet(sql);
                    // The stored region may be a province, city or county, so its parent ID
                    // decides which box it belongs in. Example: parent '86' makes it a province
                    // with city and county blank; a parent ending in '0000' makes it a city under
                    // that parent; anything else is a county, whose parent is the city and whose
                    // grandparent, fetched by the second query, is the province.
                    if (dsXZQH.Tables[0].Rows.Count > 0)
                    {
                        if (dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().Equals("86"))
                        {
                            cbxKHSZDPRO.SelectedValue = dsXZQH.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                            cbxKHSZDCITY.SelectedValue = "";
                            cbxKHSZDCOUNTY.SelectedValue = "";
                        }
                        else if (dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().EndsWith("0000"))
                        {
                            cbxKHSZDPRO.SelectedValue = dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                            cbxKHSZDCITY.SelectedValue = dsXZQH.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                            cbxKHSZDCOUNTY.SelectedValue = "";
                        }
                        else
                        {
                            cbxKHSZDCITY.SelectedValue = dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                            cbxKHSZDCOUNTY.SelectedValue = dsXZQH.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                            SqlBuilder sql2 = new SqlBuilder(dberp);
                            sql2.Clear();
                            sql2.Add("select XZQH_XZQHID,XZQH_FID from XZQH where XZQH_XZQHID = :pXZQHID ");
                            sql2.ParamByName("pXZQHID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                            DataSet ds2 = dberp.OpenDataSet(sql2);
                            if (ds2.Tables[0].Rows.Count > 0)
                            {
                                cbxKHSZDPRO.SelectedValue = ds2.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                            }
                        }
                        // After the three selections are known, the city list is filled with the
                        // children of the province and the county list with the children of the
                        // city. A blank first item keeps "no selection" possible, and rows with an
                        // empty name are skipped.
                        sql.Clear();
                        sql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                        sql.Add(" order by XZQH_XZQHID ");
                        sql.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                        DataSet ds1 = dberp.OpenDataSet(sql);

                        this.cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                            {
                                if (!ds1.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                                {
                                    this.cbxKHSZDCITY.Items.Add(new ListItem(ds1.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(), ds1.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                                }
                            }
                        }

                        sql.Clear();
                        sql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                        sql.Add(" order by XZQH_XZQHID ");
                        sql.ParamByName("pFID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                        DataSet ds = dberp.OpenDataSet(sql);

                        this.cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                if (!ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                                {
                                    this.cbxKHSZDCOUNTY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim(), ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                                }
                            }
                        }
                    }
                    btnDel.Visible = true;
                    // When opened from a quote, the province and city cannot be changed and
                    // deletion is hidden, so the region stays tied to that quote.
                    if (!string.IsNullOrEmpty(PageParam.GetRTrimString("FROMBJD")))
                    {
                        this.cbxKHSZDPRO.Enabled = false;
                        this.cbxKHSZDCITY.Enabled = false;
                        btnDel.Visible = false;
                    }
                }
                else
                {
                    btnDel.Visible = false;
                }
            }
            // InitPage must run after the list set is registered and before the first query and
            // bind, which need the prepared page.
            this.InitPage();
            if (!IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();
            }
        }
        protected override void Master_OnQuery()
        {
            // Filters the base query to the region passed in by the caller, not to the current box
            // selection, so on first load the grid shows the stored setting.
            entity.RegionCode = PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID");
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
        /// Checks run in order: at least one region level chosen, at least one new grid row, then
        /// no conflicting method for the resolved region. Only then is the base validation reached.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (this.cbxKHSZDPRO.SelectedValue.Trim().Equals("")
                && this.cbxKHSZDCITY.SelectedValue.Trim().Equals("")
                && this.cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("地区--不允许为空！");
                return false;
            }
            if (this.grdSHD.NewRows.Count == 0)
            {
                ShowMessage("没有可设置的计件区间！");
                return false;
            }
            // Resolves the deepest non-empty level. Example: province P, city C and county blank
            // give C. The result is kept in txtXZQHID, which btnDel also uses.
            if (!this.cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = this.cbxKHSZDCOUNTY.SelectedValue.Trim();
            }
            else if (!this.cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = this.cbxKHSZDCITY.SelectedValue.Trim();
            }
            else if (!this.cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = this.cbxKHSZDPRO.SelectedValue.Trim();
            }
            else txtXZQHID.Value = "";
            //判断选择的地区是否已经设置其他计算方式了
            TDatabase dbCheck = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlCheck = new SqlBuilder(dbCheck);
            sqlCheck.Clear();
            // A header row for this region with method '1' or '2' blocks saving, because one
            // region may carry only one kind of freight calculation.
            sqlCheck.Add("select 1 from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID=:pXZQHID AND (XLXSBJDQYFZB_YFJSFS = '1' or XLXSBJDQYFZB_YFJSFS = '2')  ");
            sqlCheck.ParamByName("pXZQHID").Value = txtXZQHID.Value;
            DataSet dsCheck = dbCheck.OpenDataSet(sqlCheck);
            if (dsCheck.Tables.Count > 0 && dsCheck.Tables[0].Rows.Count > 0)
            {
                ShowMessage("所选地区已设置其他运费计算方式！");
                return false;
            }
            return base.DataLogicValid();
        }
        /// <summary>
        /// Resolves the region the same way as DataLogicValid, then writes the header through
        /// FreightQuotePage and the rate rows in one transaction. Any exception shows its message,
        /// rolls back and returns false, so the dialog stays open.
        /// </summary>
        protected override bool Master_OnOK()
        {
            TDatabase dberp = null;
            try
            {
                string dqID = "";//地区ID
                if (!this.cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
                {
                    dqID = this.cbxKHSZDCOUNTY.SelectedValue.Trim();
                }
                else if (!this.cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                {
                    dqID = this.cbxKHSZDCITY.SelectedValue.Trim();
                }
                else if (!this.cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                {
                    dqID = this.cbxKHSZDPRO.SelectedValue.Trim();
                }
                string yffs = this.cbxYFJSFS.SelectedValue.Trim();
                dberp = TContextDatabases.GetDatabase("DBERP");
                dberp.BeginTrans();
                FreightQuotePage.InsertUpdateXLXSBJDQYFZB(dberp, dqID, yffs, this.txtYJ.Value, CurSession);
                InsertXLXSBJDQYFB(dberp);
                dberp.CommitTrans();
                // The success message is shown only when the page was not opened from a quote; in
                // both cases the dialog then closes itself.
                if (string.IsNullOrEmpty(PageParam.GetRTrimString("FROMBJD")))
                {
                    ShowMessage("设置成功！");
                }
                DialogOperationScript _script = new DialogOperationScript(this);
                _script.CloseSelf();
                _script.Execute();
            }
            catch (System.Exception ex)
            {
                ShowMessage(ex.Message);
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
        /// <summary>
        /// Runs over two postbacks. With no stored answer it registers the question and asks; a
        /// stored "N" clears it and does nothing. Any other answer clears the confirm and deletes
        /// within one transaction, using the region held in txtXZQHID.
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
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                dberp.BeginTrans();

                SqlBuilder sql = new SqlBuilder(dberp);
                // When the method value is exactly "3,4", the header row is kept and its method is
                // set back to '3'. For any other value the header row is deleted. The rate rows
                // for the region are deleted in both cases.
                if (cbxYFJSFS.SelectedValue.Trim().Equals("3,4"))
                {
                    //修改"运距运重"的红冲都不删除记录，只是清空标识
                    sql.Clear();
                    sql.Add("update XLXSBJDQYFZB set XLXSBJDQYFZB_YFJSFS = '3' where XLXSBJDQYFZB_XZQHID = :pXZQHID");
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
                sql.Add("delete from XLXSBJDQYFB4 where XLXSBJDQYFB4_XZQHID=:pXZQHID"); //无论什么优惠方式，按计件区间设置时先清除以前区间的NEWROW
                sql.ParamByName("pXZQHID").Value = txtXZQHID.Value;
                dberp.ExecSQL(sql);
                dberp.CommitTrans();
                ShowMessage("删除成功！");
                CloseWindow();
            }
        }
        /// <summary>
        /// A new province clears both lower boxes, because their old items belong to the previous
        /// province. It then lists that province's cities and refreshes the grid even when the
        /// province was set to blank.
        /// </summary>
        protected void cbxKHSZDPRO_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack) return;
            this.cbxKHSZDCITY.ClearItems();
            this.cbxKHSZDCITY.SelectedValue = "";
            this.cbxKHSZDCOUNTY.ClearItems();
            this.cbxKHSZDCOUNTY.SelectedValue = "";
            if (!this.cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dberp);
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = this.cbxKHSZDPRO.SelectedValue.Trim();
                DataSet ds = dberp.OpenDataSet(sql);

                this.cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                        {
                            this.cbxKHSZDCITY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(), ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                    // Two items means the blank entry plus exactly one city, so that city is
                    // selected automatically.
                    if (this.cbxKHSZDCITY.Items.Count == 2)
                    {
                        this.cbxKHSZDCITY.SelectedIndex = 1;
                    }
                }
            }
            this.RefreshGrid();
        }

        /// <summary>
        /// Same cascade one level down: clears the county box, lists the counties whose parent is
        /// the chosen city, and auto-selects a county when it is the only one.
        /// </summary>
        protected void cbxKHSZDCITY_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack) return;
            this.cbxKHSZDCOUNTY.ClearItems();
            this.cbxKHSZDCOUNTY.SelectedValue = "";
            if (!this.cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dberp);
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = this.cbxKHSZDCITY.SelectedValue.Trim();
                DataSet ds = dberp.OpenDataSet(sql);

                this.cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                        {
                            this.cbxKHSZDCOUNTY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim(), ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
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
            this.RefreshGrid();
        }

        /// <summary>
        /// The province box holds the XZQH rows whose parent is '86'. The method box gets four
        /// fixed options with values "1" to "4", which the value from the page parameter must
        /// match.
        /// </summary>
        private void InitControls()
        {
            TComboBox.SetComboBox("DBERP", this.cbxKHSZDPRO, "select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_FID = '86' ORDER BY XZQH_XZQHID ", false);
            cbxYFJSFS.ClearItems();
            cbxYFJSFS.Items.Add(new ListItem("运价运重", "1"));
            cbxYFJSFS.Items.Add(new ListItem("运金比例", "2"));
            cbxYFJSFS.Items.Add(new ListItem("运距运重", "3"));
            cbxYFJSFS.Items.Add(new ListItem("运距运件", "4"));
        }

        /// <summary>
        /// Replaces all rate rows of the deepest chosen region with the grid's new rows. Each row
        /// is written by a parameterised insert ... select stamped with the current user's name, ID
        /// and time. The rate is parsed with 0 passed as default. It must run inside the caller's
        /// transaction, so a failure also undoes the delete.
        /// </summary>
        private void InsertXLXSBJDQYFB(TDatabase dberp)
        {
            string sXZQHID = "";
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
            string yffs = cbxYFJSFS.SelectedValue.Trim();

            SqlBuilder sql = new SqlBuilder(dberp);
            //清除以前区间的NEWROW
            sql.Add("delete from XLXSBJDQYFB4 where XLXSBJDQYFB4_XZQHID=:pXZQHID  ");
            sql.ParamByName("pXZQHID").Value = sXZQHID;
            dberp.ExecSQL(sql);

            bool f;
            double dblYSFL;
            foreach (GridViewRow row in grdSHD.NewRows)
            {
                // The builder is reused for every row, so its text is cleared first to keep the
                // previous statement from prefixing the new one.
                sql.Clear();

                sql.Add("insert into XLXSBJDQYFB4(XLXSBJDQYFB4_XZQHID,XLXSBJDQYFB4_YFJJQH,XLXSBJDQYFB4_YSFL,XLXSBJDQYFB4_WHR,XLXSBJDQYFB4_WHRID,XLXSBJDQYFB4_WHSJ)");
                f = false;
                dblYSFL = CMISproConvert.StrToFloat(this.grdSHD.GetValueByFieldName("YSFL", row), 0);
                if (f)
                {
                    sql.Add(" union all ");
                }
                else
                {
                    f = true;
                }
                //这些值分配给字段的根据字段类型决定是不是变量
                sql.Add("select :pXZQHID as XLXSBJDQYFB4_XZQHID,:pYFJJQH as XLXSBJDQYFB4_YFJJQH,:pYSFL as XLXSBJDQYFB4_YSFL,:pWHR as WHR,:pWHRID as WHRID,:pWHSJ as WHSJ ");
                sql.ParamByName("pXZQHID").Value = sXZQHID;
                sql.ParamByName("pYFJJQH").Value = this.grdSHD.GetValueByFieldName("XLXSBJYFJJQJ_YFJJQH", row);
                sql.ParamByName("pYSFL").Value = dblYSFL;
                sql.ParamByName("pWHR").Value = CurSession.UserName;
                sql.ParamByName("pWHRID").Value = CurSession.UserId;
                sql.ParamByName("pWHSJ").Value = DateTime.Now;
                //执行sql
                if (f)
                {
                    dberp.ExecSQL(sql);
                }
            }
        }

        /// <summary>
        /// Reloads the form for the deepest non-empty region level. txtYJ changes only when a
        /// header row exists for that region; otherwise the previous value stays.
        /// </summary>
        private void RefreshGrid()
        {
            string sXZQHID = "";
            if (!this.cbxKHSZDCOUNTY.SelectedValue.Trim().Equals("")) sXZQHID = this.cbxKHSZDCOUNTY.SelectedValue.Trim();
            else if (!this.cbxKHSZDCITY.SelectedValue.Trim().Equals("")) sXZQHID = this.cbxKHSZDCITY.SelectedValue.Trim();
            else if (!this.cbxKHSZDPRO.SelectedValue.Trim().Equals("")) sXZQHID = this.cbxKHSZDPRO.SelectedValue.Trim();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add(" select XLXSBJDQYFZB_YSJL FROM  XLXSBJDQYFZB");
            sql.Add(" WHERE XLXSBJDQYFZB_XZQHID = :pXZQHID ");
            sql.ParamByName("pXZQHID").Value = sXZQHID;

            DataSet ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0) this.txtYJ.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDQYFZB_YSJL"].ToString().Trim());
            grdSHD.DataSource = this.GetGridTable(sXZQHID);
            grdSHD.DataBind();
            // Resets the grid's save flag after rebinding, so the freshly loaded rows start with
            // no pending save state before the form area is redrawn.
            grdSHD.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;//解决cdatagird.dll版本
            this.FormAreaUpdate();
        }

        /// <summary>
        /// Lists every interval from XLXSBJYFJJQJ, left-joined to this region's stored rates, with
        /// a missing rate shown as 0. Rate rows with a blank interval key are left out. When the
        /// query returns no table, an empty DataTable is returned.
        /// </summary>
        private System.Data.DataTable GetGridTable(string sXZQHID)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("select XLXSBJYFJJQJ_YFJJQH,XLXSBJYFJJQJ_YFJJQJMC,isnull(XLXSBJDQYFB4_YSFL,0) as YSFL ");
            sql.Add(" from XLXSBJYFJJQJ");
            sql.Add(" left join (select XLXSBJDQYFB4_YFJJQH,XLXSBJDQYFB4_YSFL from XLXSBJDQYFB4 where XLXSBJDQYFB4_XZQHID=:pXZQHID and XLXSBJDQYFB4_YFJJQH<>' ') a");
            sql.Add("        on a.XLXSBJDQYFB4_YFJJQH=XLXSBJYFJJQJ_YFJJQH");
            sql.Add(" where 1=1 ");
            sql.Add("order by XLXSBJYFJJQJ_YFJJQH");
            sql.ParamByName("pXZQHID").Value = sXZQHID;

            DataSet ds = dberp.OpenDataSet(sql);
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
            }
            return dt;
        }

        /// <summary>
        /// Casts the page's master to MasterOperation, so members such as PnlQuery and
        /// BtnQueryVisible can be reached.
        /// </summary>
        public MasterOperation Master
        {
            get
            {
                return (MasterOperation)base.Master;
            }
        }


    }
}

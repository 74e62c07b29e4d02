/*
 * Shows one stored XLJGCZBNR row in a dialog and lets the user edit its LMNR values through the
 * grid grdCZBNRMX. Page_Load reads three page parameters (XLJGCZBNR_DRHH, JGCZBID, JGCZBBBID) and
 * fills the read-only header controls from the matching row. Master_OnQuery gives entity the same
 * three keys before the grid query runs. On OK, DataLogicValid rejects negative values.
 * Master_OnOK then writes all new grid rows back as a single UPDATE of the matching LMNR columns
 * and the maintainer fields, inside a transaction, and tells the opening window to click its
 * refresh control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.TOOLS;//通用数据处理
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    public class StructureWeightDetailPage : OperationBase
    {
        protected gtLabel GtLabel3;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel4;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel5;
        protected gtNumTextBox txtDRH;
        protected gtLabel GtLabel6;
        protected gtComboBox cbxDYDJ;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel8;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel9;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtJGCZBID;
        protected HiddenField txtJGCZBBBID;
        protected gtPageControl Tab;
        protected gtPagePanel ShdPage;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView grdCZBNRMX;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_ST;
        protected HiddenField txtOLD_DYDJ;
        protected HiddenField txtOLD_DRH;

        /// <summary>
        /// Row entity shared with the list set registered in Page_Load; Master_OnQuery sets its
        /// three key fields before each query.
        /// </summary>
        private StructureWeightRowEntity entity = new StructureWeightRowEntity();
        public MasterOperation Master
        {
            get { return (MasterOperation)Page.Master; }
        }

        public StructureWeightDetailPage()
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These settings are made on every request, ahead of the InitPage call further down.
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";

            CurMaster = Master;
            Tabs = Tab;
            PageWidth = 700;
            PageHeight = 500;

            // Registers the ShdPage tab with its grid, entity and update panel, so the base class
            // queries and binds grdCZBNRMX through entity; done on every request, before InitPage.
            AddListSetMap(new ListSet(ShdPage.ID, null, grdCZBNRMX, entity, UPSHD));

            if (!Page.IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件"; ;
                Master.PnlBill.GroupingText = "材料信息";
                Master.PnlQuery.Visible = false;
                Master.BtnQueryVisible = false;
                Master.BtnReportVisible = false;

                // Disables the header controls, because Master_OnOK saves only the grid values.
                InitControls(); //初始化控件
                string strDRH = PageParam.GetRTrimString("XLJGCZBNR_DRHH");
                string strJGCZBID = PageParam.GetRTrimString("JGCZBID");
                string strJGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");
                // If any of the three keys is empty, the page shows a message and asks to close
                // the window.
                if (strDRH.Equals("") || strJGCZBID.Equals("") || strJGCZBBBID.Equals(""))
                {
                    ShowMessage("记录不存在！");
                    CloseWindowNoQuery();
                }

                // Loads the header row by the three keys; DRHH is bound as an 8-character VarChar,
                // the other two by parameter name.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add(" select XLJGCZBNR_LMNR01, XLJGCZBNR_LMNR02, XLJGCZBNR_DRHH, XLJGCZBNR_LMNR04, XLJGCZBNR_LMNR03, ");
                sql.Add("        XLJGCZBNR_WHR, XLJGCZBNR_WHSJ, XLJGCZBNR_WHRID, XLJGCZBNR_JGCZBID, XLJGCZBNR_JGCZBBBID ");
                sql.Add(" from XLJGCZBNR ");
                sql.Add(" where  XLJGCZBNR_DRHH=:pDRHH and XLJGCZBNR_JGCZBID=:pJGCZBID and XLJGCZBNR_JGCZBBBID=:pJGCZBBBID");
                sql.AddParam("pDRHH", DbColumnType.VarChar, 8, strDRH);
                sql.ParamByName("pJGCZBID").Value = strJGCZBID;
                sql.ParamByName("pJGCZBBBID").Value = strJGCZBBBID;

                DataSet ds = db.OpenDataSet(sql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each combo gets the stored value as its only item, so that value can show as
                    // selected while the control is disabled.
                    cbxXLXHID.ClearItems();
                    cbxXLXHID.Items.Add(new ListItem(ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR01"].ToString().Trim(), ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR01"].ToString().Trim()));
                    cbxDYDJ.ClearItems();
                    cbxDYDJ.Items.Add(new ListItem(ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR04"].ToString().Trim(), ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR04"].ToString().Trim()));
                    cbxXLXHID.SelectedValue = ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR01"].ToString().Trim();
                    txtXLGGID.Text = ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR02"].ToString().Trim();
                    // DRHH is shown in a numeric box; Master_OnOK later uses this numeric value in
                    // its WHERE clause.
                    txtDRH.Value = float.Parse(ds.Tables[0].Rows[0]["XLJGCZBNR_DRHH"].ToString().Trim());
                    cbxDYDJ.SelectedValue = ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR04"].ToString().Trim();
                    cbxST.SelectedValue = ds.Tables[0].Rows[0]["XLJGCZBNR_LMNR03"].ToString().Trim();
                    txtWHR.Text = ds.Tables[0].Rows[0]["XLJGCZBNR_WHR"].ToString().Trim();
                    datWHSJ.Value = ds.Tables[0].Rows[0]["XLJGCZBNR_WHSJ"].ToString().Trim();
                    txtWHRID.Value = ds.Tables[0].Rows[0]["XLJGCZBNR_WHRID"].ToString().Trim();
                    // The hidden fields carry JGCZBID and JGCZBBBID across postbacks; Master_OnOK
                    // binds them in its WHERE clause.
                    txtJGCZBID.Value = ds.Tables[0].Rows[0]["XLJGCZBNR_JGCZBID"].ToString().Trim();
                    txtJGCZBBBID.Value = ds.Tables[0].Rows[0]["XLJGCZBNR_JGCZBBBID"].ToString().Trim();
                }
            }
            InitPage();
            if (!Page.IsPostBack)
            {
                // First load only: fills the ST combo from XLBZ, ordered by XLBZ_PX then
                // XLBZ_XLBZID, then runs the grid query and binds the grid.
                TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", false);
                Master_OnQuery();
                GridDataBind();
            }
        }

        /// <summary>
        /// Copies the same three page parameters that Page_Load uses into the entity filter before
        /// the base query runs, so the grid and the header refer to the same row.
        /// </summary>
        protected override void Master_OnQuery()
        {

            entity.RowNo = PageParam.GetRTrimString("XLJGCZBNR_DRHH");
            entity.CatalogId = PageParam.GetRTrimString("JGCZBID");
            entity.CatalogVersionId = PageParam.GetRTrimString("JGCZBBBID");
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
        /// Checks each new grid row before saving. An empty LMNR counts as 0, and any value below 0
        /// stops the save with a message. For example, "-0.5" fails while "" and "2" pass. The base
        /// checks run only when every row passes.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (grdCZBNRMX.NewRows.Count > 0)
            {
                for (int i = 0; i < grdCZBNRMX.NewRows.Count; i++)
                {
                    string str = grdCZBNRMX.GetValueByFieldName("LMNR", grdCZBNRMX.NewRows[i]).ToString().Trim();
                    if (str.Equals(""))
                        str = "0";
                    float f = float.Parse(str);
                    if (f < 0f)
                    {
                        ShowMessage("材料用量不能小于0");
                        return false;
                    }
                }
            }
            return base.DataLogicValid();
        }

        /// <summary>
        /// Builds one UPDATE for the row matching JGCZBID, JGCZBBBID and DRHH, setting one LMNR
        /// column per new grid row plus WHR, WHSJ and WHRID. With no new rows, nothing is written,
        /// but the commit, the message and the close still happen.
        /// </summary>
        protected override bool Master_OnOK()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            db.BeginTrans();
            try
            {

                if (grdCZBNRMX.NewRows.Count > 0)
                {
                    SqlBuilder colSql = new SqlBuilder(db);
                    // A query whose condition is never true returns no rows but still gives the
                    // table's column list, which is used below to check each built column name.
                    colSql.Add("select * from XLJGCZBNR where 1=0");
                    DataColumnCollection columns = db.OpenDataSet(colSql).Tables[0].Columns;

                    SqlBuilder sql = new SqlBuilder(db);
                    List<string> values = new List<string>();
                    sql.Clear();
                    sql.Add(" update XLJGCZBNR set ");
                    for (int i = 0; i < grdCZBNRMX.NewRows.Count; i++)
                    {
                        // Each grid row carries the column number in XLJGCZBLM_CZBLMBH and the
                        // value in LMNR; the number is appended to XLJGCZBNR_LMNR to name the
                        // target column.
                        string strBH = grdCZBNRMX.GetValueByFieldName("XLJGCZBLM_CZBLMBH", grdCZBNRMX.NewRows[i]).ToString().Trim();
                        string strValue = grdCZBNRMX.GetValueByFieldName("LMNR", grdCZBNRMX.NewRows[i]).ToString().Trim();
                        if (strValue.Equals(""))
                            strValue = "0";
                        values.Add(strValue);
                        string columnName = "XLJGCZBNR_LMNR" + strBH;
                        // A number with no matching column throws, and the catch turns that into a
                        // rollback and an error message. The name is then taken from the column
                        // collection rather than from the grid text.
                        if (!columns.Contains(columnName))
                        {
                            throw new ArgumentException("材料列不存在：" + strBH);
                        }
                        columnName = columns[columnName].ColumnName;
                        // Only the first assignment has no leading comma. For rows numbered 01 and
                        // 05 the text becomes " XLJGCZBNR_LMNR01=:pLMNR0
                        // ,XLJGCZBNR_LMNR05=:pLMNR1", and values holds their two texts at indexes
                        // 0 and 1.
                        if (i != 0)
                        {
                            sql.Add(" ," + columnName + "=:pLMNR" + i);
                        }
                        else
                        {
                            sql.Add(" " + columnName + "=:pLMNR" + i);
                        }
                    }
                    sql.Add(" ,XLJGCZBNR_WHR=:pWHR");
                    sql.Add(" ,XLJGCZBNR_WHSJ=:pWHSJ");
                    sql.Add(" ,XLJGCZBNR_WHRID=:pWHRID");
                    sql.Add(string.Format("where XLJGCZBNR_JGCZBID=:pJGCZBID and XLJGCZBNR_JGCZBBBID=:pJGCZBBBID and XLJGCZBNR_DRHH={0}",
                                          txtDRH.Value));
                    // Parameters are set only after the whole statement text is built; pLMNRi gets
                    // values[i], so index i matches the grid row that produced that column.
                    for (int i = 0; i < values.Count; i++)
                    {
                        sql.ParamByName("pLMNR" + i).Value = values[i];
                    }
                    // The maintainer name, id and time come from the session and the clock, not
                    // from the disabled header controls.
                    sql.ParamByName("pWHR").Value = CurSession.UserName.Trim();
                    sql.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                    sql.ParamByName("pWHRID").Value = CurSession.UserId.Trim();
                    sql.ParamByName("pJGCZBID").Value = txtJGCZBID.Value;
                    sql.ParamByName("pJGCZBBBID").Value = txtJGCZBBBID.Value;
                    db.ExecSQL(sql);
                }
                db.CommitTrans();

                // After the commit, asks the opening window to click the control named by the
                // RefreshCtrlID parameter, shows a success message and closes this dialog; Execute
                // is called after these three calls.
                DialogOperationScript ds = new DialogOperationScript(this);
                ds.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
                ShowMessage("修改成功!");
                ds.CloseSelf();
                ds.Execute();
            }
            catch
            {
                // Any exception inside the try, including a missing column, rolls back the
                // transaction, shows a general error and returns false.
                db.RollbackTrans();
                ShowMessage("操作数据集出错，请和系统管理员联系！");
                return false;
            }


            return true;
        }

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.Grid_RowDataBound(sender, e);
        }



        private void InitControls()
        {
            cbxXLXHID.Enabled = false;
            txtXLGGID.Enabled = false;
            txtDRH.Enabled = false;
            cbxDYDJ.Enabled = false;
            cbxST.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }
    }
}

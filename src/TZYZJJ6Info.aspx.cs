/*
 * Edits the per-material TZYZ values stored in XLXSJGBYZZ6 for one JGBID (a page parameter), one
 * cable model and an optional comma-separated list of voltage-level ids. Page_Load binds LossGrid
 * to a VoltageQuote entity through a ListSet, locks the model and voltage when page parameters
 * supply them, and on the first request runs the query and binds the grid. Changing the model, the
 * voltage or the cost-sheet checkbox re-runs Master_OnQuery, GridDataBind and FormAreaUpdate. On
 * OK, DataLogicValid checks for conflicting rows, and Master_OnOK then deletes and re-inserts rows
 * inside one DBERP transaction. btnDel removes the current combination after a confirm round trip.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Source;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ6Info : OperationBase
    {
        protected Table CustomButton;
        protected gtToolButton btnDel;
        protected gtCheckBox FromCostSheetCheckBox;
        protected gtLabel GtLabel3;
        protected gtComboBox ModelComboBox;
        protected gtLabel GtLabel1;
        protected gtCheckedDropDownList VoltageLevelDropDown;
        protected gtPageControl Tab;
        protected gtPagePanel LossPanel;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView LossGrid;
        /// <summary>
        /// Hidden copies of the model id and voltage-level ids the page was opened with, written on
        /// the first request from the same page parameters that lock the controls.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_DYDJIDS;

        /// <summary>
        /// Query entity whose conditions Master_OnQuery fills before each query; the ListSet in
        /// Page_Load ties it to LossGrid.
        /// </summary>
        private VoltageQuote entity = new VoltageQuote();

        public MasterOperation Master
        {
            get
            {
                return (MasterOperation)Page.Master;
            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860059;
            UMName = "按型号电压等级调材料损耗";

            CurMaster = Master;

            Tabs = Tab;
            PageHeight = 600;
            PageWidth = 750;
            // Registered on every request, before InitPage, so postbacks also have the grid, the
            // entity and the update panel linked.
            AddListSetMap(new ListSet(LossPanel.ID, null, LossGrid, entity, UPSHD));

            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                Master.PnlBill.GroupingText = "单据信息";

                InitControls();

                // Opening with an existing XLXSJGBYZZ6 model means editing that record, so the
                // model is fixed and deletion is offered.
                if (PageParam.ContainsKey("XLXSJGBYZZ6_XLXHID"))
                {
                    ModelComboBox.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ6_XLXHID");
                    txtOLD_XLXHID.Value = PageParam.GetRTrimString("XLXSJGBYZZ6_XLXHID");
                    ModelComboBox.Enabled = false;
                    btnDel.Visible = true;
                }
                else
                    btnDel.Visible = false; 

                // An existing voltage-level list is fixed in the same way. Nothing in this block
                // changes btnDel.
                if (PageParam.ContainsKey("XLXSJGBYZZ6_DYDJIDS"))
                {
                    VoltageLevelDropDown.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ6_DYDJIDS");
                    txtOLD_DYDJIDS.Value = PageParam.GetRTrimString("XLXSJGBYZZ6_DYDJIDS");
                    VoltageLevelDropDown.Enabled = false;
                }

                // A non-empty XLXHID parameter also fixes the model and overrides the value set
                // above. Because the else branch runs whenever XLXHID is empty, this block sets
                // btnDel's visibility last.
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
                {
                    ModelComboBox.SelectedValue = PageParam.GetRTrimString("XLXHID");
                    txtOLD_XLXHID.Value = PageParam.GetRTrimString("XLXHID");
                    ModelComboBox.Enabled = false;
                    btnDel.Visible = true;
                }
                else
                    btnDel.Visible = false; 
            }

            // Grid columns are set up again on every request from the TJYZList parameter.
            InitGrdColumn();

            CustomPageSize = 1000;//自定义分页为大数据量,分页

            InitPage();
            // The first query runs only after InitPage, with the model and voltage selections
            // already applied from the page parameters.
            if (!IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();
            }
        }

        /// <summary>
        /// Copies the current conditions into the entity before the base query runs: JGBID from the
        /// page parameters, the trimmed model and voltage selections, and the checkbox state as
        /// FromOperationTable.
        /// </summary>
        protected override void Master_OnQuery()
        {
            entity.sJGBID = PageParam.GetRTrimString("XLXSJGBYZZ6_JGBID");
            entity.ModelId = ModelComboBox.SelectedValue.Trim();
            entity.VoltageLevelId = VoltageLevelDropDown.SelectedValue.Trim();
            entity.FromOperationTable = FromCostSheetCheckBox.Checked;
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
        /// Checks run in this order: model required, at least one grid row, blank/non-blank voltage
        /// conflict, then per-voltage overlap. The base check runs only if all of these pass, and
        /// the first failure shows a message and returns false.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (ModelComboBox.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("线缆型号--不允许为空！");
                return false;
            }

            // NewRows being empty means there is nothing for InsertXLXSJGBYZZ6 to write.
            if (LossGrid.NewRows.Count == 0)
            {
                this.ShowMessage("没有可设置的报价材料！");
                return false;
            }

            string sJGBID = PageParam.GetRTrimString("XLXSJGBYZZ6_JGBID");
            string sXLXHID = ModelComboBox.SelectedValue.Trim();
            string sDYDJID = VoltageLevelDropDown.SelectedValue.Trim();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);

            //判断记录是否重复此处用于添加记录
            if (sDYDJID.Equals(""))
            {
                // When no voltage is chosen, the save is rejected if this JGBID and model already
                // has a row with a non-blank DYDJIDS. Blank selections are stored as a single
                // space, as InsertXLXSJGBYZZ6 writes them.
                sql.Add("select top 1 XLXSJGBYZZ6_JGBID from XLXSJGBYZZ6 where XLXSJGBYZZ6_JGBID = :pJGBID "
                        + " and XLXSJGBYZZ6_XLXHID = :pXLXHID and XLXSJGBYZZ6_DYDJIDS <> ' '");//型号在设置了电压等级的情况下就不能设置非电压等级的值
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                if (dberp.OpenDataSet(sql).Tables[0].Rows.Count > 0)
                {
                    this.ShowMessage("型号【" + sXLXHID + "】下已存在电压等级不为空的记录，电压等级不允许为空！");
                    return false;
                }
            }
            else
            {
                // When a voltage is chosen, the save is rejected if this JGBID and model already
                // has a row stored with the blank ' ' voltage.
                sql.Add("select top 1 XLXSJGBYZZ6_JGBID from XLXSJGBYZZ6 where XLXSJGBYZZ6_JGBID = :pJGBID "
                        + " and XLXSJGBYZZ6_XLXHID = :pXLXHID and XLXSJGBYZZ6_DYDJIDS = ' '");//型号在设置了非电压等级的情况下就不能设置电压等级的值
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                if (dberp.OpenDataSet(sql).Tables[0].Rows.Count > 0)
                {
                    this.ShowMessage("型号【" + sXLXHID + "】下已存在电压等级为空的记录，电压等级只允许为空！");
                    return false;
                }
            }

            // The selection is split on commas so each id is checked on its own. For example,
            // "A,B" gives two checks; an empty selection splits into one empty item, so the loop
            // still runs once with the pattern "%,,%".
            string[] DYDJS = sDYDJID.Split(',');
            for (int i = 0; i < DYDJS.Length; i++)
            {
                sql.Clear();
                // Rows whose DYDJIDS equals the whole current selection are excluded, because that
                // exact row is deleted and rewritten by InsertXLXSJGBYZZ6.
                sql.Add("select top 1 XLXSJGBYZZ6_JGBID from XLXSJGBYZZ6 where XLXSJGBYZZ6_JGBID = :pJGBID "
                                 + " and XLXSJGBYZZ6_XLXHID = :pXLXHID and XLXSJGBYZZ6_DYDJIDS <> :pDYDJIDS");
                // Wrapping the stored list in commas makes the LIKE match whole ids only. For
                // example, stored "A,B" becomes ",A,B," and matches "%,B,%", while stored "AB"
                // becomes ",AB," and does not.
                sql.Add(" and  ','||XLXSJGBYZZ6_DYDJIDS||',' like :pDYDJLike ");
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pDYDJIDS").Value = sDYDJID;
                sql.ParamByName("pDYDJLike").Value = "%," + DYDJS[i] + ",%";

                if (dberp.OpenDataSet(sql).Tables[0].Rows.Count > 0)
                {
                    this.ShowMessage("型号【" + sXLXHID + "】、电压【" + DYDJS[i] + "】已被设置过，不允许重复设置！");
                    return false;
                }
            }

            return base.DataLogicValid();
        }

        /// <summary>
        /// The delete and re-insert run in one transaction, so a failure part-way leaves the old
        /// rows. On an exception the message is shown, the transaction is rolled back, and false is
        /// returned; on success the window closes before true is returned.
        /// </summary>
        protected override bool Master_OnOK()
        {
            TDatabase dberp = null;
            try
            {
                dberp = TContextDatabases.GetDatabase("DBERP");
                dberp.BeginTrans();
                this.InsertXLXSJGBYZZ6(dberp);
                dberp.CommitTrans();
                this.ShowMessage("设置成功！");
                this.CloseWindow();
            }
            catch (Exception err)
            {
                this.ShowMessage(err.Message);
                dberp.RollbackTrans();
                return false;
            }
            return true;
        }

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e) 
        {
            base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// Re-queries so the grid reflects the FromOperationTable flag.
        /// </summary>
        protected void chkFromJGCZB_CheckedChanged(object sender, EventArgs e)
        {
            this.Master_OnQuery();
            this.GridDataBind();
            this.FormAreaUpdate();
        }

        /// <summary>
        /// The voltage list depends on the model, so it is cleared, selection included, and
        /// reloaded before the grid is re-queried. A blank model loads the voltage ids of every
        /// model.
        /// </summary>
        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e)
        {
            VoltageLevelDropDown.SelectedValue = "";
            VoltageLevelDropDown.ClearItems();
            TDatabase ERPDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(ERPDB);
            sql.Clear();
            // The voltage id serves as both text and value, and XLDYDJB_XH is selected only so the
            // list can be ordered by it. Column 1 becomes the item text and column 0 the value.
            sql.Add("select distinct XLXHDYDJ_DYDJID as ID,XLXHDYDJ_DYDJID as Name,XLDYDJB_XH from  XLXHDYDJ left join XLDYDJB on XLDYDJB_DYDJID = XLXHDYDJ_DYDJID ");
            sql.Add(" where 1=1 ");
            if (!ModelComboBox.SelectedValue.Trim().Equals(""))
            {
                sql.Add(" and XLXHDYDJ_XLXHID  = :pXLXHID ");
                sql.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim();
            }
            sql.Add(" order by XLDYDJB_XH");
            DataSet ds = ERPDB.OpenDataSet(sql);
            for (int Row = 0; Row < ds.Tables[0].Rows.Count; Row++)
            {
                VoltageLevelDropDown.Items.Add(new ListItem(ds.Tables[0].Rows[Row][1].ToString().Trim(), ds.Tables[0].Rows[Row][0].ToString().Trim()));
            }

            this.Master_OnQuery();
            this.GridDataBind();
            this.FormAreaUpdate();
        }

        /// <summary>
        /// Re-queries the grid for the newly chosen voltage levels.
        /// </summary>
        protected void drpDYDJ_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Master_OnQuery();
            this.GridDataBind();
            this.FormAreaUpdate();
        }

        private void InitControls()
        {
            // Lists models whose TYBZ is not 'Y', with the id as both value and text.
            TComboBox.SetComboBox("DBERP", ModelComboBox, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);

            TDatabase ERPDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(ERPDB);
            // The model is preselected here, before Page_Load sets it, so the voltage list below
            // is loaded for that model; the same XLXHID-over-XLXSJGBYZZ6_XLXHID order applies.
            if (PageParam.ContainsKey("XLXSJGBYZZ6_XLXHID"))
                ModelComboBox.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ6_XLXHID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
                ModelComboBox.SelectedValue = PageParam.GetRTrimString("XLXHID");
            VoltageLevelDropDown.ClearItems();
            sql.Clear();
            sql.Add("select distinct XLXHDYDJ_DYDJID as ID,XLXHDYDJ_DYDJID as Name,XLDYDJB_XH  from  XLXHDYDJ left join XLDYDJB on XLDYDJB_DYDJID = XLXHDYDJ_DYDJID ");
            sql.Add(" where 1=1 ");
            if (!ModelComboBox.SelectedValue.Trim().Equals(""))
            {
                sql.Add(" and XLXHDYDJ_XLXHID  = :pXLXHID ");
                sql.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim();
            }
            sql.Add(" order by XLDYDJB_XH");
            sql.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim();
            DataSet ds = ERPDB.OpenDataSet(sql);
            for (int Row = 0; Row < ds.Tables[0].Rows.Count; Row++)
            {
                VoltageLevelDropDown.Items.Add(new ListItem(ds.Tables[0].Rows[Row][1].ToString().Trim(), ds.Tables[0].Rows[Row][0].ToString().Trim()));
            }
        }

        /// <summary>
        /// Hides all ten TZYZ_JZ01–JZ10 columns, then shows those named in TJYZList. Each entry has
        /// the form "JZnn|header"; an entry ending in "(元)" gets 5 decimal places. For example,
        /// "JZ03|X(元)" shows TZYZ_JZ03 with header "X(元)" and 5 decimals. Entries with no matching
        /// prefix are ignored, and an empty list leaves every column hidden.
        /// </summary>
        private void InitGrdColumn()
        {
            LossGrid.FindColumnByFieldName("TZYZ_JZ01").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ02").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ03").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ04").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ05").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ06").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ07").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ08").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ09").Visible = false;
            LossGrid.FindColumnByFieldName("TZYZ_JZ10").Visible = false;
            string TZYZSM = PageParam.GetRTrimString("TJYZList");
            string[] yzname = TZYZSM.Split(',');
            for (int i = 0; i < yzname.Length; i++)
            {
                if (yzname[i].StartsWith("JZ01|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ01").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ01").HeaderText = yzname[i].Replace("JZ01|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ01").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ02|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ02").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ02").HeaderText = yzname[i].Replace("JZ02|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ02").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ03|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ03").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ03").HeaderText = yzname[i].Replace("JZ03|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ03").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ04|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ04").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ04").HeaderText = yzname[i].Replace("JZ04|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ04").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ05|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ05").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ05").HeaderText = yzname[i].Replace("JZ05|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ05").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ06|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ06").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ06").HeaderText = yzname[i].Replace("JZ06|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ06").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ07|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ07").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ07").HeaderText = yzname[i].Replace("JZ07|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ07").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ08|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ08").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ08").HeaderText = yzname[i].Replace("JZ08|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ08").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ09|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ09").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ09").HeaderText = yzname[i].Replace("JZ09|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ09").NumberDecimalPlace = 5;
                }
                else if (yzname[i].StartsWith("JZ10|"))
                {
                    LossGrid.FindColumnByFieldName("TZYZ_JZ10").Visible = true;
                    LossGrid.FindColumnByFieldName("TZYZ_JZ10").HeaderText = yzname[i].Replace("JZ10|", "");
                    if (yzname[i].EndsWith("(元)"))
                        LossGrid.FindColumnByFieldName("TZYZ_JZ10").NumberDecimalPlace = 5;
                }
            }
        }

        /// <summary>
        /// Writes the grid back for the current JGBID, model and voltage selection: it first
        /// deletes the old rows, then runs one INSERT…SELECT per grid row. It runs inside the
        /// caller's transaction on the dberp it is passed.
        /// </summary>
        private void InsertXLXSJGBYZZ6(TDatabase dberp)
        {
            string sJGBID = PageParam.GetRTrimString("XLXSJGBYZZ6_JGBID");
            string sXLXHID = ModelComboBox.SelectedValue.Trim();
            // A blank voltage selection is stored as a single space. DataLogicValid and btnDel
            // compare against that same value.
            string sDYDJID = VoltageLevelDropDown.SelectedValue.Trim().Equals("") ? " " : VoltageLevelDropDown.SelectedValue.Trim();

            //删除原来的值
            SqlBuilder sql = new SqlBuilder(dberp);
            // With the blank voltage, every row for this JGBID and model is deleted, whatever its
            // DYDJIDS. Otherwise only the row whose DYDJIDS exactly matches the selection is
            // deleted.
            if (sDYDJID.Trim().Equals(""))
            {
                sql.Add("delete from XLXSJGBYZZ6 where XLXSJGBYZZ6_JGBID=:pJGBID and XLXSJGBYZZ6_XLXHID=:pXLXHID  ");
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                dberp.ExecSQL(sql);
            }
            else
            {
                sql.Add("delete from XLXSJGBYZZ6 where XLXSJGBYZZ6_JGBID=:pJGBID and XLXSJGBYZZ6_XLXHID=:pXLXHID and XLXSJGBYZZ6_DYDJIDS=:pDYDJ");
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pDYDJ").Value = sDYDJID;
                dberp.ExecSQL(sql);
            }

            //加入值
            foreach (GridViewRow grow in LossGrid.NewRows)
            {
                sql.Clear();
                sql.Add("insert into XLXSJGBYZZ6(XLXSJGBYZZ6_JGBID,XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID,XLXSJGBYZZ6_YZID,XLXSJGBYZZ6_YZZ,XLXSJGBYZZ6_WHR,XLXSJGBYZZ6_WHRID,XLXSJGBYZZ6_WHSJ)");

                bool isExist = false;//是否添加过插入语句
                int paramNo = 0;
                for (int i = 0; i < LossGrid.Columns.Count; i++)
                {
                    // Each TZYZ_ column gives YZID from the text after its first five characters,
                    // for example TZYZ_JZ03 gives JZ03.
                    if (LossGrid.Columns[i].DataField.Contains("TZYZ_"))
                    {
                        string yzid = LossGrid.Columns[i].DataField.Substring(5);
                        double yzz = CMISproConvert.StrToFloat(LossGrid.GetValueByFieldName("TZYZ_" + yzid, grow), 0);
                        // Values that are zero, or that fail to parse and default to 0, produce no
                        // row.
                        if (yzz != 0)
                        {
                            // The first SELECT follows the column list directly, and each later
                            // one is joined with UNION ALL, so one statement inserts every
                            // non-zero value of the grid row.
                            if (isExist)
                            {
                                sql.Add(" union all ");
                            }
                            else
                            {
                                isExist = true;
                            }

                            // The paramNo suffix keeps parameter names unique within the statement
                            // (pJGBID0, pJGBID1, …). YZID, the value and the current time are
                            // placed in the SQL text rather than bound.
                            sql.Add(string.Format("select :pJGBID{0} as JGBID,:pXLXHID{0} as XLXHID,:pDYDJIDS{0} as DYDJIDS,:pBJCLID{0} as BJCLID,'{1}' as YZID,{2} as YZZ,:pWHR{0} as WHR,:pWHRID{0} as WHRID,'{3}' as WHSJ ", 
                                paramNo,
                                yzid,
                                CMISproConvert.StrToFloat(LossGrid.GetValueByFieldName("TZYZ_" + yzid, grow), 0), 
                                System.DateTime.Now));
                            sql.ParamByName("pJGBID" + paramNo).Value = sJGBID;
                            sql.ParamByName("pXLXHID" + paramNo).Value = ModelComboBox.SelectedValue.Trim();
                            sql.ParamByName("pDYDJIDS" + paramNo).Value = VoltageLevelDropDown.SelectedValue.Trim().Equals("") ? " " : VoltageLevelDropDown.SelectedValue.Trim();
                            // BJCLID comes from the grid row, so each inserted value is keyed by
                            // that row's material id plus its YZID.
                            sql.ParamByName("pBJCLID" + paramNo).Value = LossGrid.GetValueByFieldName("XLXSBJCL_BJCLID", grow);
                            sql.ParamByName("pWHR" + paramNo).Value = CurSession.UserName;
                            sql.ParamByName("pWHRID" + paramNo).Value = CurSession.UserId;
                            paramNo++;
                        }
                    }
                }
                // A grid row whose values are all zero leaves only the column list with no SELECT,
                // so nothing is executed for it.
                if (isExist)
                {
                    dberp.ExecSQL(sql);
                }
            }
        }

        /// <summary>
        /// Works over two postbacks. The first click has no answer and asks. A later "N" clears the
        /// answer and stops. Any other answer clears it and deletes the row that exactly matches
        /// JGBID, the model and the voltage ids (blank stored as ' '), then shows a message and
        /// closes the window.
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
                    Confirm.Clear();

                //删除
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dberp);
                // This delete runs on its own, outside any BeginTrans/CommitTrans pair.
                sql.Add("delete from XLXSJGBYZZ6 where XLXSJGBYZZ6_JGBID=:pJGBID and XLXSJGBYZZ6_XLXHID=:pXLXHID and XLXSJGBYZZ6_DYDJIDS=:pDYDJ ");
                sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("XLXSJGBYZZ6_JGBID");
                sql.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim();
                sql.ParamByName("pDYDJ").Value = VoltageLevelDropDown.SelectedValue.Trim().Equals("") ? " " : VoltageLevelDropDown.SelectedValue.Trim();
                dberp.ExecSQL(sql);

                this.ShowMessage("删除成功！");

                this.CloseWindow();
            }
        }
    }
}

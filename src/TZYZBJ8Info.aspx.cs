/*
 * Edits up to twenty numeric factor values stored in table XLXSBJDYZZ8 under one price-table ID
 * (txtJGBID) and one text key (txtFKQXNR), and feeds the same rows to a report as one pivoted
 * record. The page parameter TJYZList, a comma-separated list of entries such as "BJ03|Name(X)",
 * decides which of the boxes txtTJYZ1..txtTJYZ20 get labels, are editable, are checked and are
 * saved. A save runs through DataLogicValid for range and duplicate checks, then
 * Master_BeforeSaveAction to stamp the maintainer and time, then Master_AfterSaveAction, which
 * replaces every row for the key. A blank txtFKQXNR is stored and queried as a single space
 * throughout, so loading, checking, saving and reporting all match the same rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.N_ATTACHMENT;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Page.BusinessCommon;

namespace BraraRia.CableSalesQuote
{
    #region Model
    /// <summary>
    /// Named query with a single field definition, JGBID, not marked as required by the false flag.
    /// </summary>
    public class ConductorMaterialQuoteAdjustQuery : TBaseNamedQuery
    {
        public ConductorMaterialQuoteAdjustQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
        }
    }
    #endregion

    #region Page
    public class TZYZBJ8Info : SingleCardBase
    {
        #region UI Define
        protected gtLabel GtLabel7;
        protected gtTextBox txtFKQXNR;
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Holds the user ID that goes with txtWHR; set on new, copy and before each save.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Price-table ID that keys every read, delete and insert; taken from the XLXSBJDYZZ8_JGBID
        /// page parameter on new or copy.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor ID handed to the base record load on postbacks; reset from the FirstYZID page
        /// parameter on first load and after each save.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Key text as it was last loaded or saved (a space when blank), so a postback can still
        /// find the stored record after the user edits txtFKQXNR.
        /// </summary>
        protected HiddenField txtOLD_FKQXNR;
        #endregion

        #region Business Member
        /// <summary>
        /// Typed view of the master page, used to reach ContentFormControl when looking up the
        /// numbered boxes and labels.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
        /// <summary>
        /// Entity handed to the base card as CurEntity; LoadRecord fills its Param collection with
        /// the record key before the base load.
        /// </summary>
        private PaymentTermPriceEntity entity = new PaymentTermPriceEntity();
        #endregion

        #region Page event
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860039;    //用户模块编码
            UMName = "按付款期限调报价";    //用户模块名称
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;   //页面高度
            PageWidth = 500;   //页面宽度

            // Runs on every request, postbacks included, and before InitPage, so labels and
            // decimal places are always set from the current TJYZList.
            SetTJYZLable();

            if (!IsPostBack)
            {
                // Only on the first request is txtYZID seeded; on later requests it keeps its
                // posted value.
                InitControls();
            }

            InitPage();
        }
        #endregion

        #region Report Dataset
        /// <summary>
        /// Registers one report field per factor of XLXSTZYZ (model 'BJD', type '8'), named TZYZ_
        /// plus the factor ID, in the same order as the columns built in ReportRecordSetAdd.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder pSQL = new SqlBuilder(database);
            pSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='8' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = database.OpenDataSet(pSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string strReportID = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string strReportName = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZ8", strReportID, strReportName, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a one-row pivot: each factor becomes a column that sums only the rows whose
        /// factor ID matches and counts others as 0.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder pSQL = new SqlBuilder(database);

            #region SQL
            SqlBuilder ySQL = new SqlBuilder(database);
            ySQL.Clear();
            ySQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            ySQL.Add("  from XLXSTZYZ");
            ySQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='8' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet ds = database.OpenDataSet(ySQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // For factors BJ01 and BJ02 this adds ",sum(decode(XLXSBJDYZZ8_YZID, 'BJ01',
                // XLXSBJDYZZ8_YZZ, 0)) as TZYZ_BJ01" and the same for BJ02; each piece starts with
                // a comma.
                pSQL.Add(string.Format(",sum(decode(XLXSBJDYZZ8_YZID, '{0}', XLXSBJDYZZ8_YZZ, 0)) as TZYZ_{0}", ds.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The leading "select 1" turns the comma-led pieces into a valid column list; quotes
            // in the key values are doubled because they are spliced into the text, and a blank
            // key becomes a space to match how rows are saved.
            pSQL.Text = "select 1" + pSQL.Text + " from XLXSBJDYZZ8 where XLXSBJDYZZ8_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZ8_FKQXNR= '" + (txtFKQXNR.Text.Trim().Equals("") ? " " : txtFKQXNR.Text.Trim().Replace("'", "''")) + "'";
            #endregion

            AddUserReportSQL("XLXSBJDYZZ8", pSQL);

            base.ReportRecordSetAdd();
        }
        #endregion

        #region Control Management
        /// <summary>
        /// In add, copy and edit states every factor box is first disabled and then only boxes
        /// whose "BJnn|" prefix starts a TJYZList entry are enabled again; maintainer and time stay
        /// read-only in all states.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                gtNumTextBox txt;
                for (int i = 1; i <= 20; i++)
                {
                    txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    txt.Enabled = false;
                }
                string[] strs = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // Index j is padded to two digits, so j = 7 gives "BJ07|" and matches the
                        // entry "BJ07|...", enabling txtTJYZ7.
                        string strs2 = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (strs[i].StartsWith(strs2))
                        {
                            txt.Enabled = true;
                        }
                    }
                }
            }
        }

        protected override void LoadRecord()
        {
            // First load takes the key from page parameters; on postbacks it comes from the hidden
            // fields, using the old key text rather than the edited one so the base load finds the
            // stored record.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ8_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ8_JGBID"));
                entity.Param.Add("XLXSBJDYZZ8_FKQXNR", PageParam.GetRTrimString("XLXSBJDYZZ8_FKQXNR").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZ8_FKQXNR"));
                entity.Param.Add("XLXSBJDYZZ8_YZID", PageParam.GetRTrimString("XLXSBJDYZZ8_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ8_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ8_FKQXNR", txtOLD_FKQXNR.Value.Trim().Equals("") ? " " : txtOLD_FKQXNR.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ8_YZID", txtYZID.Value.Trim());
            }

            base.LoadRecord();

            // Records the key text as loaded, later compared in DataLogicValid to detect a changed
            // key.
            txtOLD_FKQXNR.Value = txtFKQXNR.Text.Trim().Equals("") ? " " : txtFKQXNR.Text.Trim();

            #region SQL
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder pSQL = new SqlBuilder(database);
            pSQL.Clear();
            // Reads every stored factor value for the current price table and key; the 8 fills the
            // table-name template.
            pSQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 8));
            pSQL.Add(string.Format(" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_FKQXNR=:pFKQXNR  order by XLXSBJDYZZ{0}_YZID", 8));
            pSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            pSQL.ParamByName("pFKQXNR").Value = txtFKQXNR.Text.Trim().Equals("") ? " " : txtFKQXNR.Text.Trim();

            DataSet ds = database.OpenDataSet(pSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string strYZID = ds.Tables[0].Rows[i][0].ToString().Trim();
                double dblYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());

                // Only factors in TJYZList are shown; "BJ03" is looked up as "BJ03|" so it cannot
                // match a longer ID.
                if (PageParam.GetRTrimString("TJYZList").Contains(strYZID + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string strYZZH = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        // Maps a factor ID to its box by number, e.g. BJ03 fills txtTJYZ3; the
                        // value is parsed from the row text.
                        if (strYZID.Equals(strYZZH))
                            txt.Value = dblYZZ;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// A new record gets its price-table ID from the page parameter and the current user and
        /// time as maintainer.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ8_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ8_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        #endregion

        #region Data Management
        /// <summary>
        /// Checks each TJYZList entry in turn and stops at the first failure with a message; the
        /// base checks must pass first.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder pSQL = new SqlBuilder(database);

            #region 数据判断
            string[] strs = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < strs.Length; i++)
            {
                // If no box matches the entry, the value stays 0 and is checked as 0.
                double dblYZZXZ = 0;
                double dblYZZSX = 0;
                double dblYZZ = 0;
                for (int j = 1; j <= 20; j++)
                {
                    string strYZZH = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (strs[i].StartsWith(strYZZH))
                    {
                        dblYZZ = txt.Value;
                        break;
                    }
                }
                // Bounds come from the factor ID before the "|"; a bound of 0 or less means no
                // limit on that side. With bounds 0.9 and 1.2, a value of 1.5 fails the upper
                // check and 0.8 fails the lower.
                ConductorVoltageRange.GetTJBYZZFW(strs[i].Split('|')[0], ref dblYZZXZ, ref dblYZZSX);//获取调价因子上下限
                if (dblYZZXZ > 0)
                {
                    if (dblYZZXZ > dblYZZ)
                    {
                        ShowMessage(string.Format("因子值不允许小于最小值{0}！", dblYZZXZ.ToString().Trim()));
                        return false;
                    }
                }
                if (dblYZZSX > 0)
                {
                    if (dblYZZSX < dblYZZ)
                    {
                        ShowMessage(string.Format("因子值不允许大于最大值{0}！", dblYZZSX.ToString().Trim()));
                        return false;
                    }
                }

                // New and copied records must not reuse a price table, factor and key combination
                // that already exists.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    pSQL.Clear();
                    pSQL.Add("select XLXSBJDYZZ8_FKQXNR ");
                    pSQL.Add("from XLXSBJDYZZ8 ");
                    pSQL.Add("where XLXSBJDYZZ8_JGBID=:pJGBID and XLXSBJDYZZ8_YZID=:pYZID and XLXSBJDYZZ8_FKQXNR =:pFKQXNR  ");
                    pSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    pSQL.ParamByName("pYZID").Value = strs[i].Split('|')[0];
                    pSQL.ParamByName("pFKQXNR").Value = txtFKQXNR.Text.Trim().Equals("") ? " " : txtFKQXNR.Text.Trim();
                    DataSet ds = database.OpenDataSet(pSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string strFKQXNR = ds.Tables[0].Rows[0]["XLXSBJDYZZ8_FKQXNR"].ToString().Trim();
                        // The message shows the list entry with "(X)" removed together with the
                        // key text found in the stored row.
                        ShowMessage(string.Format("因子{0}已经维护了【{1}】付款期限，不允许保存！", strs[i].Replace("(X)", ""), strFKQXNR));
                        return false;
                    }
                }
                else
                {
                    // An edit only checks for duplicates when the key text was changed; the stored
                    // old value of a space trims to empty, so a blank key left blank counts as
                    // unchanged.
                    if (!txtOLD_FKQXNR.Value.Trim().Equals(txtFKQXNR.Text.Trim()))
                    {
                        pSQL.Clear();
                        pSQL.Add("select XLXSBJDYZZ8_FKQXNR ");
                        pSQL.Add("from XLXSBJDYZZ8 ");
                        pSQL.Add("where XLXSBJDYZZ8_JGBID=:pJGBID and XLXSBJDYZZ8_YZID=:pYZID and XLXSBJDYZZ8_FKQXNR =:pFKQXNR   ");
                        pSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        pSQL.ParamByName("pYZID").Value = strs[i].Split('|')[0];
                        pSQL.ParamByName("pFKQXNR").Value = txtFKQXNR.Text.Trim().Equals("") ? " " : txtFKQXNR.Text.Trim();
                        DataSet ds = database.OpenDataSet(pSQL);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string strFKQXNR = ds.Tables[0].Rows[0]["XLXSBJDYZZ8_FKQXNR"].ToString().Trim();
                            ShowMessage(string.Format("因子{0}已经维护了【{1}】付款期限，不允许保存！", strs[i].Replace("(X)", ""), strFKQXNR));
                            return false;
                        }
                    }
                }

            }
            #endregion


            return true;
        }

        /// <summary>
        /// Restamps maintainer, user ID and time on every save, overwriting what was shown.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Updates the old key and factor ID first so the reload after saving finds the newly
            // written rows.
            txtOLD_FKQXNR.Value = txtFKQXNR.Text.Trim().Equals("") ? " " : txtFKQXNR.Text.Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string strJGBID = txtJGBID.Value.Trim();
            string strFKQXNR = txtFKQXNR.Text.Trim().Equals("") ? " " : txtFKQXNR.Text.Trim();

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder pSQL = new SqlBuilder(database);

            #region 保存
            pSQL.Clear();
            // Deletes every row for this price table and key before inserting, so the insert loop
            // fully replaces the set and factors dropped from TJYZList lose their rows.
            pSQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_FKQXNR=:pFKQXNR ", 8));
            pSQL.ParamByName("pJGBID").Value = strJGBID;
            pSQL.ParamByName("pFKQXNR").Value = strFKQXNR;
            database.ExecSQL(pSQL);

            #region 更新因子
            string[] strs = PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is taken for the whole save, so every inserted row carries the same
            // maintenance time.
            DateTime now = DateTime.Now;
            for (int i = 0; i < strs.Length; i++)
            {
                pSQL.Clear();
                pSQL.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_FKQXNR, XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 8));
                pSQL.Add(string.Format(" values(:pJGBID,:FKQXNR,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                pSQL.ParamByName("pJGBID").Value = strJGBID;
                pSQL.ParamByName("FKQXNR").Value = strFKQXNR;
                pSQL.ParamByName("pWHR").Value = tSession.UserName;
                pSQL.ParamByName("pWHRID").Value = tSession.UserId;
                pSQL.ParamByName("pWHSJ").Value = now;
                gtNumTextBox txt;
                for (int j = 1; j <= 20; j++)
                {
                    string strYZZH = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    // Inserts one row per TJYZList entry that matches a box, with the factor ID
                    // taken from the prefix, e.g. "BJ05|" becomes "BJ05", and the value from
                    // txtTJYZ5; entries with no matching box insert nothing.
                    if (strs[i].StartsWith(strYZZH))
                    {
                        pSQL.ParamByName("pYZID").Value = strYZZH.TrimEnd('|');
                        pSQL.ParamByName("pYZZ").Value = txt.Value;
                        database.ExecSQL(pSQL);
                    }
                }
            }
            #endregion
            #endregion

            return base.Master_AfterSaveAction(sender, e);
        }
        #endregion

        #region Page Private Method
        protected override void SetComboxItems()
        {
            base.SetComboxItems();

        }


        private void InitControls()
        {
            // First-load value used by LoadRecord as the factor ID for postbacks.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// For each TJYZList entry, the matching label gets the entry text with the "BJnn|" prefix
        /// and any "(X)" removed plus a full-width colon; "BJ02|Name(X)" gives "Name：" and 4
        /// decimal places on txtTJYZ2.
        /// </summary>
        private void SetTJYZLable()
        {
            string[] strs = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < strs.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string strYZZH = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel labTJYZ = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (strs[i].StartsWith(strYZZH))
                    {
                        string str = strs[i].Replace(strYZZH, "").Replace("(X)", "") + "：";
                        labTJYZ.Text = str;
                        // Entries ending in "(%)" or "(元)" get 2 decimal places, those ending in
                        // "(X)" get 4, and any other entry keeps the box's current setting.
                        if (strs[i].EndsWith("(%)") || strs[i].EndsWith("(元)"))
                        {
                            txt.DecimalPlaces = 2;
                        }
                        else if (strs[i].EndsWith("(X)"))
                        {
                            txt.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }
        #endregion

    }
    #endregion
}

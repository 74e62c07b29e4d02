/*
 * Edits one group of factor values in table XLXSBJDYZZ9. A group is keyed by the hidden JGBID plus
 * the four combo selections DTCLID, CPYT, DYDJFL and XLTXID. The comma-separated page parameter
 * TJYZList holds entries that start with "BJnn|". Those entries decide which of the twenty label
 * and number-box pairs get a caption, decimal places and edit rights, and which values are saved.
 * LoadRecord reads the key from page parameters on the first request and from the hidden OLD_
 * fields on postbacks, then fills the boxes from the table. Master_AfterSaveAction deletes every
 * row for the current key and inserts one row per listed factor. A blank CPYT, DYDJFL or XLTXID is
 * always handled as a single space, both when saving and when querying.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-record card page; the SingleCardBase lifecycle calls the overrides below, so each
    /// override calls its base method at the point shown.
    /// </summary>
    public class TZYZBJ9Info : SingleCardBase
    {
        protected gtLabel GtLabel7;
        protected gtComboBox cbxDTCLID;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxCPYT;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJFL;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxXLTXID;
        /// <summary>
        /// The twenty lblTJYZn/txtTJYZn pairs are found by name with FindControl in loops over
        /// 1..20, so the IDs must keep this exact pattern for the casts and lookups to work.
        /// </summary>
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
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        /// <summary>
        /// The OLD_ hidden fields hold the key of the group last loaded or saved; LoadRecord uses
        /// them on postbacks to read the same group again.
        /// </summary>
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_DTCLID;
        protected HiddenField txtOLD_CPYT;
        protected HiddenField txtOLD_DYDJFL;
        protected HiddenField txtOLD_XLTXID;

        /// <summary>
        /// Entity given to the base class as CurEntity; LoadRecord fills its Param collection with
        /// the record key before base.LoadRecord runs.
        /// </summary>
        private AdjustmentFactorEntity entity = new AdjustmentFactorEntity();

        /// <summary>
        /// Hides the base Master with a typed version so ContentFormControl can be reached for the
        /// FindControl lookups.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id, title, entity and page size are set before InitPage so the base class
            // sees them when it initialises.
            UMID = 100860040;
            UMName = "按导体材料产品用途电压分类产品特性调报价";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;

            // Runs on every request, postbacks included, so captions and decimal places come from
            // TJYZList each time and are not applied only on first load.
            SetTJYZLable();

            if (!IsPostBack)
            {
                // Only on the first request: copies FirstYZID into txtYZID, which LoadRecord later
                // reads on postbacks.
                InitControls();
            }

            InitPage();        
        }

        protected override void ReportDataSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            // One report field is registered per factor row with MXBH 'BJD' and TJYS '9', in
            // display order.
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='9' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = DB.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The TZYZ_ prefix must match the column aliases built in ReportRecordSetAdd so
                // each report field finds its column.
                string sYZID = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sYZMC = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZ9", sYZID, sYZMC, "N");
            }
            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            SqlBuilder sqlSource = new SqlBuilder(DB);
            sqlSource.Clear();
            sqlSource.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sqlSource.Add("  from XLXSTZYZ");
            sqlSource.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='9' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet ds = DB.OpenDataSet(sqlSource);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Pivots the rows into columns: each factor id becomes a column that sums YZZ
                // where YZID equals that id and 0 otherwise. For ids BJ01 and BJ02 the fragments
                // are ",sum(decode(...'BJ01'...)) as TZYZ_BJ01,sum(...) as TZYZ_BJ02".
                sql.Add(string.Format(",sum(decode(XLXSBJDYZZ9_YZID, '{0}', XLXSBJDYZZ9_YZZ, 0)) as TZYZ_{0}", ds.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // "select 1" supplies the first select item, so the comma-led fragments can follow it.
            // Key values are inlined with single quotes doubled, using the hidden JGBID and the
            // current combo selections.
            sql.Text = "select 1" + sql.Text + " from XLXSBJDYZZ9 where XLXSBJDYZZ9_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZ9_DTCLID = '" 
                + cbxDTCLID.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJDYZZ9_CPYT = '" + cbxCPYT.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJDYZZ9_DYDJFL= '"
                +cbxDYDJFL.SelectedValue.Trim().Replace("'", "''")+"' and XLXSBJDYZZ9_XLTXID= '"+cbxXLTXID.SelectedValue.Trim().Replace("'", "''")+"'";
            AddUserReportSQL("XLXSBJDYZZ9", sql);
            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// 设置控件状态值
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            // The maintainer name and time are always read-only here; code fills them on new, copy
            // and save.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                // In add, copy and edit states all twenty boxes are disabled first. Only the boxes
                // whose code appears in TJYZList are enabled again.
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox tempControl = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    tempControl.Enabled = false;
                }

                string[] aTJYZList = PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
                for (int p = 0; p < aTJYZList.Length; p++)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        // The code is "BJ" plus the two-digit index plus "|". For i=3 this gives
                        // "BJ03|", which matches an entry such as "BJ03|name(%)".
                        string sTJYZID = "BJ" + i.ToString().PadLeft(2, '0')+"|";
                        gtNumTextBox tempControl = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString().Trim());
                        if (aTJYZList[p].StartsWith(sTJYZID))
                        {
                            tempControl.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重写查看记录
        /// </summary>
        protected override void LoadRecord()
        {
            // First request takes the key from page parameters. Postbacks take it from the hidden
            // JGBID and OLD_ fields, so the group last shown is loaded and not the combos' current
            // values.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ9_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ9_JGBID"));
                entity.Param.Add("XLXSBJDYZZ9_DTCLID", PageParam.GetRTrimString("XLXSBJDYZZ9_DTCLID"));
                // An empty value becomes a single space, the same form the save writes for blank
                // keys.
                entity.Param.Add("XLXSBJDYZZ9_CPYT", PageParam.GetRTrimString("XLXSBJDYZZ9_CPYT").Equals("")? " ":PageParam.GetRTrimString("XLXSBJDYZZ9_CPYT"));
                entity.Param.Add("XLXSBJDYZZ9_DYDJFL", PageParam.GetRTrimString("XLXSBJDYZZ9_DYDJFL").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZ9_DYDJFL"));
                entity.Param.Add("XLXSBJDYZZ9_XLTXID", PageParam.GetRTrimString("XLXSBJDYZZ9_XLTXID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZ9_XLTXID"));
                entity.Param.Add("XLXSBJDYZZ9_YZID", PageParam.GetRTrimString("XLXSBJDYZZ9_YZID"));

            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ9_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ9_DTCLID", txtOLD_DTCLID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ9_CPYT", txtOLD_CPYT.Value.Trim().Equals("") ? " " : txtOLD_CPYT.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ9_DYDJFL", txtOLD_DYDJFL.Value.Trim().Equals("") ? " " : txtOLD_DYDJFL.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ9_XLTXID", txtOLD_XLTXID.Value.Trim().Equals("") ? " " : txtOLD_XLTXID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ9_YZID", txtYZID.Value.Trim());
            }
            // After the base load the combos show the loaded record, so its key is copied into the
            // OLD_ fields for the next postback.
            base.LoadRecord();
            txtOLD_DTCLID.Value = cbxDTCLID.SelectedValue.Trim();
            txtOLD_CPYT.Value = cbxCPYT.SelectedValue.Trim().Equals("") ? " " : cbxCPYT.SelectedValue.Trim();
            txtOLD_DYDJFL.Value = cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim();
            txtOLD_XLTXID.Value = cbxXLTXID.SelectedValue.Trim().Equals("") ? " " : cbxXLTXID.SelectedValue.Trim();

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(DB);
            sql1.Clear();
            // The {0} placeholder is always 9, so every statement here targets XLXSBJDYZZ9 and its
            // columns.
            sql1.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 9));
            sql1.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_DTCLID=:pDTCLID  ", 9));
            sql1.Add(string.Format("     and XLXSBJDYZZ{0}_CPYT=:pCPYT and XLXSBJDYZZ{0}_DYDJFL=:pDYDJFL  ", 9));
            sql1.Add(string.Format("     and XLXSBJDYZZ{0}_XLTXID=:pXLTXID ", 9));
            sql1.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", 9));
            sql1.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            sql1.ParamByName("pDTCLID").Value = cbxDTCLID.SelectedValue.Trim();
            sql1.ParamByName("pCPYT").Value = cbxCPYT.SelectedValue.Trim().Equals("")?" ":cbxCPYT.SelectedValue.Trim();
            sql1.ParamByName("pDYDJFL").Value = cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim();
            sql1.ParamByName("pXLTXID").Value = cbxXLTXID.SelectedValue.Trim().Equals("") ? " " : cbxXLTXID.SelectedValue.Trim();
            DataSet dataSet = DB.OpenDataSet(sql1);

            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                string yzbh = dataSet.Tables[0].Rows[i][0].ToString().Trim();
                // Stored values are turned into doubles with CMISproConvert.StrToFloat before they
                // go into the number boxes.
                double yzz = CMISproConvert.StrToFloat(dataSet.Tables[0].Rows[i][1].ToString().Trim());
                // Only factors listed in TJYZList are shown. Appending "|" to the id (for example
                // "BJ05|") matches the code prefix used in the list entries.
                if (PageParam.GetRTrimString("TJYZList").Contains(yzbh+"|"))
                {
                    // Looks for the box whose code equals the row id; each row fills at most one
                    // of the twenty boxes.
                    for (int j = 1; j <= 20; j++)
                    {
                        string sTJYZBM = "BJ" + j.ToString().PadLeft(2,'0');
                        gtNumTextBox tempControl = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (yzbh.Equals(sTJYZBM))
                        tempControl.Value = yzz;
                    }
                }
            }
        }

        /// <summary>
        /// A new record takes JGBID from the page parameter and stamps the current user and time as
        /// maintainer.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            //添加时的特殊逻辑
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ9_JGBID");
            //添加时录入人 录入时间
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        /// <summary>
        /// A copy gets the same JGBID and maintainer stamping as a new record.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ9_JGBID");
            //添加时录入人 录入时间
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        /// <summary>
        /// 新增/修改/复制 数据合法性
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;

            // Only DTCLID is required; an empty CPYT, DYDJFL or XLTXID passes and is stored as a
            // single space.
            if (cbxDTCLID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("导体材料不允许为空！");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 保存事件
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Once the base check passes, the maintainer fields are refreshed to the current user
            // and time before the save continues.
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            //修改时录入人 录入时间
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            
            return true;
        }
        
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Records the saved key in the OLD_ fields so later postbacks reload this group.
            // txtYZID is reset to FirstYZID.
            txtOLD_DTCLID.Value = cbxDTCLID.SelectedValue.Trim();
            txtOLD_CPYT.Value = cbxCPYT.SelectedValue.Trim().Equals("") ? " " : cbxCPYT.SelectedValue.Trim();
            txtOLD_DYDJFL.Value = cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim();
            txtOLD_XLTXID.Value = cbxXLTXID.SelectedValue.Trim().Equals("") ? " " : cbxXLTXID.SelectedValue.Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            string sJGBID = txtJGBID.Value.Trim();
            string sDTCLID = cbxDTCLID.SelectedValue.Trim();
            string sCPYT = cbxCPYT.SelectedValue.Trim().Equals("") ? " " : cbxCPYT.SelectedValue.Trim();
            string sDYDJFL = cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim();
            string sXLTXID = cbxXLTXID.SelectedValue.Trim().Equals("") ? " " : cbxXLTXID.SelectedValue.Trim();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            // Every row for the current key is deleted first, so the inserts below replace the
            // whole group. Rows are written from the twenty boxes, not through the entity.
            sql.Add(String.Format( "delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_DTCLID=:pDTCLID and XLXSBJDYZZ{0}_CPYT=:pCPYT  and XLXSBJDYZZ{0}_DYDJFL=:pDYDJFL and XLXSBJDYZZ{0}_XLTXID=:pXLTXID  ",
                9));
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pDTCLID").Value = sDTCLID;
            sql.ParamByName("pCPYT").Value = sCPYT;
            sql.ParamByName("pDYDJFL").Value = sDYDJFL;
            sql.ParamByName("pXLTXID").Value = sXLTXID;
            DB.ExecSQL(sql);
            // One timestamp is taken here so every inserted row of this save carries the same
            // WHSJ.
            string[] aTJYZList = PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
            DateTime dtWHSJ = System.DateTime.Now;
            for (int p = 0; p < aTJYZList.Length; p++)
            {
                // The same SqlBuilder is cleared and rebuilt for each list entry. All parameters
                // are set again before each ExecSQL.
                sql.Clear();
                sql.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_DTCLID, XLXSBJDYZZ{0}_CPYT,XLXSBJDYZZ{0}_DYDJFL,XLXSBJDYZZ{0}_XLTXID, ", 9));
                sql.Add(string.Format("                         XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 9));
                sql.Add(string.Format(" values(:pJGBID,:pDTCLID, :pCPYT, :pDYDJFL,:pXLTXID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pDTCLID").Value = sDTCLID;
                sql.ParamByName("pCPYT").Value = sCPYT;
                sql.ParamByName("pDYDJFL").Value = sDYDJFL;
                sql.ParamByName("pXLTXID").Value = sXLTXID;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = dtWHSJ;
                
                // Each list entry matches at most one index and inserts one row; an entry not
                // starting with BJ01..BJ20 inserts nothing. For "BJ07|x(X)", the row gets YZID
                // "BJ07" and the value of txtTJYZ7.
                for (int i = 1; i <= 20; i++)
                {
                    string sTJYZID = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox tempControl = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString().Trim());
                    if (aTJYZList[p].StartsWith(sTJYZID))
                    {
                        // Trimming the trailing "|" turns the match code back into the stored id,
                        // such as "BJ07".
                        sql.ParamByName("pYZID").Value = sTJYZID.TrimEnd(new char[] { '|' });
                        sql.ParamByName("pYZZ").Value = tempControl.Value;
                        DB.ExecSQL(sql);
                    }
                }
            }
            
            // The base after-save action runs only after the factor rows have been written.
            return base.Master_AfterSaveAction(sender, e);
        }
        
        /// <summary>
        /// 设置下拉列表框的内容
        /// </summary>
        protected override void SetComboxItems()
        {
            // The DTCLID list holds only rows whose WLID is a single space, ordered by id.
            TComboBox.SetComboBox("DBERP", cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", false);
            TComboBox.SetComboBox("DBERP", cbxCPYT, "select XLCPYT_CPYT as ID, XLCPYT_CPYTMC as Name from XLCPYT where 1=1 order by XLCPYT_CPYT ", true);
            // Voltage classes are listed once each, leaving out rows with TYBZ 'Y'. A null TYBZ
            // counts as 'N', so those rows stay in the list.
            TComboBox.SetComboBox("DBERP", cbxDYDJFL, "select distinct XLDYDJB_DYDJFL as ID,XLDYDJB_DYDJFL as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID",true);
            // Lists each distinct XLTXID once, leaving out null or single-space values.
            TComboBox.SetComboBox("DBERP", cbxXLTXID, "select distinct XLXHB_XLTXID as ID, XLXHB_XLTXID as Name from XLXHB where 1=1 and  isnull(XLXHB_XLTXID, ' ') <>' ' order by XLXHB_XLTXID", true);
            base.SetComboxItems();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            // Copies FirstYZID into the hidden field that LoadRecord reads on postbacks.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// Builds captions and precision from TJYZList. An entry with its "BJnn|" prefix and any
        /// "(X)" removed, plus a full-width colon, becomes the label: "BJ02|abc(%)" gives
        /// "abc(%)：".
        /// </summary>
        private void SetTJYZLable()
        {
            string[] aTJYZList = PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
            for (int p = 0; p < aTJYZList.Length; p++)
            {
                for (int i = 1; i <= 20; i++)
                {
                    string sTJYZID = "BJ" + i.ToString().PadLeft(2, '0')+"|";
                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString().Trim());
                    gtLabel lblTJYZ = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + i.ToString().Trim());
                    if (aTJYZList[p].StartsWith(sTJYZID))
                    {
                        string sTJYZMC = aTJYZList[p].Replace(sTJYZID, "").Replace("(X)","") + "：";
                        lblTJYZ.Text = sTJYZMC;

                        // Entries ending in "(%)" or "(元)" get 2 decimal places and those ending
                        // in "(X)" get 4. Any other entry keeps the box's existing setting.
                        if (aTJYZList[p].EndsWith("(%)") || aTJYZList[p].EndsWith("(元)"))
                        {
                            txtTJYZ.DecimalPlaces = 2;
                        }
                        else if (aTJYZList[p].EndsWith("(X)"))
                        {
                            txtTJYZ.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empty entity class whose attribute maps it to table XLXSBJDYZZ7 in DBERP under module
    /// 100860031, with workflow and UseWhr off. All its behaviour comes from EntityManager.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDYZZ7", Umid = 100860031, IsWorkFlow = false, UseWhr = false)]
    public class VoltageQuoteTable : EntityManager
    {
    }
}

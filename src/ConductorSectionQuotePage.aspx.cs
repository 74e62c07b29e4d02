/*
 * Edits one set of price-adjustment rows in table XLXSBJDYZZG. Each set is keyed by JGBID,
 * conductor material, voltage grade, core structure, a main-core section range and a
 * quote-quantity range, and carries up to 20 factor values. The comma-separated TJYZList page
 * parameter decides which of the 20 slots are used. Page_Load labels the slots from that list,
 * LoadRecord fills the key and reads each factor's stored value into its slot, and DataLogicValid
 * rejects a key whose ranges overlap another set for any listed factor. Saving sets an update
 * keyed on the previous key kept in the hidden OLD fields, then deletes and reinserts one row per
 * listed factor. Empty text IDs are stored as a single space, and an upper bound of zero means the
 * range has no upper limit.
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
using System.Xml.Linq;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPROAS.Utility;

namespace BraraRia.CableSalesQuote
{
    public class ConductorSectionQuotePage : SingleCardBase
    {
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel3;
        protected gtTextBox txtXXJGID;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxDTCLID;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtZXJMSX;
        protected gtLabel GtLabel4;
        protected gtNumTextBox txtBJSLXX;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtBJSLSX;
        /// <summary>
        /// Unit label for the quote-quantity fields, set in Page_Load, and appended to quantity
        /// ranges in overlap messages.
        /// </summary>
        protected gtLabel lblBJSLDW;
        /// <summary>
        /// The lblTJYZn/txtTJYZn pairs form 20 factor slots. Code finds them by building the name,
        /// such as "txtTJYZ" plus n, and slot n belongs to the factor whose ID is "BJ" followed by
        /// n padded to two digits.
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
        /// <summary>
        /// Holds JGBID, which is taken from the page parameter when a record is created or copied,
        /// and is used in every query as the first key column.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Set to FirstYZID on the first request and after each save. On a postback LoadRecord
        /// passes it as the YZID key.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// The OLD fields keep the key that the record was last loaded or saved under. A postback
        /// reloads by these values, and the edit-time overlap query skips the row that matches
        /// them, because the visible fields may already hold a changed key.
        /// </summary>
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_DTCLID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_XXJGID;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;
        protected HiddenField txtOLD_BJSLXX;
        protected HiddenField txtOLD_BJSLSX;

        /// <summary>
        /// Record object for this page: LoadRecord fills its Param collection before the base load,
        /// and its EntityTable delete and update SQL are replaced before delete and save.
        /// </summary>
        ConductorPriceAdjust entity = new ConductorPriceAdjust();

        /// <summary>
        /// Typed view of the page's master, used to find the factor slots through
        /// ContentFormControl.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860133;
            this.UMName = "按电压芯线结构导体材料主芯截面报价数量";

            this.CurMaster = this.Master;
            this.CurEntity = this.entity;

            this.PageHeight = 450;
            this.PageWidth = 500;

            // Picks the unit shown next to the quantity range. When the value returned for option
            // BJU003 of module 100860000 equals "M", the label is "M"; any other value gives "Km".
            if (XLBJDUtils.GetDefaultBJU003(this.GetOption(100860000, "BJU003")).Equals("M"))
            {
                this.lblBJSLDW.Text = "M";
            }
            else {
                this.lblBJSLDW.Text = "Km";
            }

            // Runs on every request, postbacks included, so slot labels and decimal places are set
            // again each time the page is built.
            SetTJYZLable();

            if (!this.IsPostBack)
            {
                // FirstYZID is copied only on the first request, so a postback keeps whatever
                // txtYZID already holds.
                InitControls();
            }
            InitPage();
        }

        /// <summary>
        /// 报表字段自定义
        /// 重载后自定义新字段，适应动态字段的需要
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(database);

            // Reads factor definitions with MXBH 'BJD' and TJYS 'G', ordered by display order and
            // then ID. ReportRecordSetAdd repeats this query, so the field names added here match
            // the columns it builds.
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='G' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");

            DataSet temp1 = database.OpenDataSet(sql);

            for (int i = 0; i < temp1.Tables[0].Rows.Count; i++)
            {
                // Report field name is "TZYZ_" plus the trimmed factor ID, and its caption is the
                // factor name.
                string FieldName = "TZYZ_" + temp1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string FieldLable = temp1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                //加入自定义字段,若因子名称维护后，后续不允许修改，故添加字段时不必考虑类型是数值或是文本
                AddUserReportField("XLXSBJDYZZG", FieldName, FieldLable, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// 报表记录集自定义
        /// 重载后自定义新字段，适应动态字段的需要
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(database);
            SqlBuilder tempSQL = new SqlBuilder(database);
            tempSQL.Clear();
            tempSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            tempSQL.Add("  from XLXSTZYZ");
            tempSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='G' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            
            DataSet temp1 = database.OpenDataSet(tempSQL);
            for (int i = 0; i < temp1.Tables[0].Rows.Count; i++)
            {
                // Builds one pivot column per factor. For factor ID BJ01 this adds
                // ",sum(decode(XLXSBJDYZZG_YZID, 'BJ01', XLXSBJDYZZG_YZZ, 0)) as TZYZ_BJ01".
                // Oracle decode yields YZZ only on rows of that factor and 0 otherwise, so the sum
                // returns that factor's value in its own column.
                sql.Add(string.Format(",sum(decode(XLXSBJDYZZG_YZID, '{0}', XLXSBJDYZZG_YZZ, 0)) as TZYZ_{0}", temp1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading "select 1" lets every appended fragment start with a comma. Text IDs
            // have single quotes doubled, and an empty ID becomes a single space to match how
            // empty IDs are stored. The numeric bounds are written straight into the text.
            sql.Text = "select 1" + sql.Text + " from XLXSBJDYZZG where XLXSBJDYZZG_JGBID='"
                     + this.txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZG_DTCLID = '" 
                     + (this.cbxDTCLID.SelectedValue.Trim().Equals("")?" ":this.cbxDTCLID.SelectedValue.Trim().Replace("'", "''"))
                     + "' and XLXSBJDYZZG_DYDJID = '" 
                     + (this.cbxDYDJID.SelectedValue.Trim().Equals("")?" ":this.cbxDYDJID.SelectedValue.Trim().Replace("'", "''")) 
                     + "' and XLXSBJDYZZG_XXJGID = '"
                     + (this.txtXXJGID.Text.Trim().Equals("")?" ":this.txtXXJGID.Text.Trim().Replace("'", "''")) 
                     + "' and XLXSBJDYZZG_ZXJMSX= " + this.txtZXJMSX.Value
                     + " and XLXSBJDYZZG_ZXJMXX= " + this.txtZXJMXX.Value
                     + " and XLXSBJDYZZG_BJSLSX= "
                     + this.txtBJSLSX.Value 
                     + " and XLXSBJDYZZG_BJSLXX= " + this.txtBJSLXX.Value + "";

            //加入自定义字段中的计算方式
            AddUserReportSQL("XLXSBJDYZZG", sql);

            base.ReportRecordSetAdd();
        }

        protected override void SetControlState()
        {
            base.SetControlState();

            // Maintainer and maintenance time are filled by the code, so the user cannot edit
            // them.
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;

            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy || 
                this.ControlState == TControlState.Edit)
            {
                // While adding, copying or editing, all 20 slots are disabled first. The loop
                // below then enables only the slots named in TJYZList, so unlisted slots stay
                // read-only.
                for (int j=1;j<=20;j++)
                {
                    gtNumTextBox ntxtlbl = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j);
                    ntxtlbl.Enabled = false;
                }

                string[] TJYZArr = this.PageParam.GetRTrimString("TJYZList").Split(',');

                for (int i=0; i < TJYZArr.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {

                        // For j = 3 the prefix is "BJ03|". The trailing '|' makes the match end at
                        // the ID, so an entry starting "BJ030|" does not enable slot 3.
                        string focusbh = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox ntxtlbl = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (TJYZArr[i].StartsWith(focusbh))
                        {
                            //设为编辑状态
                            ntxtlbl.Enabled = true;
                        }
                    }

                }

            }
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters. On a postback it comes
            // from the hidden OLD fields, which hold the key the record was loaded or saved under,
            // not the visible fields the user may have changed.
            if (!this.IsPostBack)
            {
                //载入记录
                this.entity.Param.Add("XLXSBJDYZZG_JGBID", this.PageParam.GetRTrimString("XLXSBJDYZZG_JGBID"));
                // Empty material, voltage and structure IDs are sent as a single space, the value
                // stored for them.
                this.entity.Param.Add("XLXSBJDYZZG_DTCLID", (this.PageParam.GetRTrimString("XLXSBJDYZZG_DTCLID").Equals("")?" ":this.PageParam.GetRTrimString("XLXSBJDYZZG_DTCLID")));
                this.entity.Param.Add("XLXSBJDYZZG_DYDJID", (this.PageParam.GetRTrimString("XLXSBJDYZZG_DYDJID").Equals("")?" ":this.PageParam.GetRTrimString("XLXSBJDYZZG_DYDJID")));
                this.entity.Param.Add("XLXSBJDYZZG_XXJGID", (this.PageParam.GetRTrimString("XLXSBJDYZZG_XXJGID").Equals("")?" ":this.PageParam.GetRTrimString("XLXSBJDYZZG_XXJGID")));
                this.entity.Param.Add("XLXSBJDYZZG_ZXJMSX", this.PageParam.GetRTrimString("XLXSBJDYZZG_ZXJMSX"));
                this.entity.Param.Add("XLXSBJDYZZG_ZXJMXX", this.PageParam.GetRTrimString("XLXSBJDYZZG_ZXJMXX"));
                this.entity.Param.Add("XLXSBJDYZZG_BJSLSX", this.PageParam.GetRTrimString("XLXSBJDYZZG_BJSLSX"));
                this.entity.Param.Add("XLXSBJDYZZG_BJSLXX", this.PageParam.GetRTrimString("XLXSBJDYZZG_BJSLXX"));
                this.entity.Param.Add("XLXSBJDYZZG_YZID", this.PageParam.GetRTrimString("XLXSBJDYZZG_YZID"));
                
            }
            else {
                //载入记录
                this.entity.Param.Add("XLXSBJDYZZG_JGBID", this.txtJGBID.Value.Trim());
                this.entity.Param.Add("XLXSBJDYZZG_DTCLID", (this.txtOLD_DTCLID.Value.Trim().Equals("")?" ":this.txtOLD_DTCLID.Value.Trim()));
                this.entity.Param.Add("XLXSBJDYZZG_DYDJID", (this.txtOLD_DYDJID.Value.Trim().Equals("")?" ":this.txtOLD_DYDJID.Value.Trim()));
                this.entity.Param.Add("XLXSBJDYZZG_XXJGID", (this.txtOLD_XXJGID.Value.Trim().Equals("")?" ":this.txtOLD_XXJGID.Value.Trim()));
                this.entity.Param.Add("XLXSBJDYZZG_ZXJMSX", this.txtOLD_ZXJMSX.Value);
                this.entity.Param.Add("XLXSBJDYZZG_ZXJMXX", this.txtOLD_ZXJMXX.Value);
                this.entity.Param.Add("XLXSBJDYZZG_BJSLSX", this.txtOLD_BJSLSX.Value);
                this.entity.Param.Add("XLXSBJDYZZG_BJSLXX", this.txtOLD_BJSLXX.Value);
                this.entity.Param.Add("XLXSBJDYZZG_YZID", this.txtYZID.Value.Trim());
            }

            // After the base load fills the visible fields, they are copied into the OLD fields.
            // Later postbacks, the edit-time overlap check and the update statement then refer to
            // this key.
            base.LoadRecord();

            this.txtOLD_DTCLID.Value = (this.cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : this.cbxDTCLID.SelectedValue.Trim());
            this.txtOLD_DYDJID.Value = (this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
            this.txtOLD_XXJGID.Value = (this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim());
            this.txtOLD_ZXJMSX.Value = this.txtZXJMSX.Value.ToString().Trim();
            this.txtOLD_ZXJMXX.Value = this.txtZXJMXX.Value.ToString().Trim();
            this.txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();
            this.txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);

            sql.Clear();
            // Formatting with "G" produces the same table name, XLXSBJDYZZG, so this reads every
            // factor row of the loaded key.
            sql.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", "G"));
            sql.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_DTCLID=:pDTCLID  ", "G"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID ", "G"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_XXJGID=:pXXJGID ", "G"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", "G"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX ", "G"));
            sql.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "G"));

            sql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            sql.ParamByName("pDTCLID").Value = (this.cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : this.cbxDTCLID.SelectedValue.Trim());
            sql.ParamByName("pDYDJID").Value = (this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
            sql.ParamByName("pXXJGID").Value = (this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim());
            sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
            sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
            sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;

            DataSet temp = database.OpenDataSet(sql);
            for (int i = 0; i < temp.Tables[0].Rows.Count; i++)
            {
                string YZID = temp.Tables[0].Rows[i][0].ToString().Trim();
                // The stored value is converted to a number before it is put into a slot.
                double YZZ = CMISproConvert.StrToFloat(temp.Tables[0].Rows[i][1].ToString().Trim());
                // A row is shown only if its ID followed by '|' appears somewhere in TJYZList. The
                // inner loop then finds the slot: a row with YZID "BJ05" sets txtTJYZ5. IDs
                // outside BJ01–BJ20 set no slot.
                if (PageParam.GetRTrimString("TJYZList").Contains(YZID + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {

                        string focusbh = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox ntxtlbl = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (YZID.Equals(focusbh))
                            ntxtlbl.Value = YZZ;
                    }


                }
       
            }
        }


        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record takes JGBID from the page parameter and is stamped with the current
            // user and time.
            this.txtJGBID.Value = this.PageParam.GetRTrimString("XLXSBJDYZZG_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // A copied record gets the same JGBID and a fresh maintainer and time, as a new one
            // does.
            this.txtJGBID.Value = this.PageParam.GetRTrimString("XLXSBJDYZZG_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            
        }

        protected override bool DataLogicValid()
        {
            // Base checks run first. The checks below then stop at the first failure, show its
            // message and return false.
            if (!base.DataLogicValid())
                return false;

            //取消对记录的检查。系统对唯一表达式有控制;业务需要根据需要自行再检查
            //设置不允许为空的项目
            if (this.cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("电压等级不允许为空！");
                return false;
            }
            else if (this.txtXXJGID.Text.Trim().Equals(""))
            {
                ShowMessage("芯线结构不允许为空！");
                return false;
            }
            else if (this.txtZXJMXX.Value < 0)
            {
                ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            else if (this.txtZXJMSX.Value < 0)
            {
                ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }
            else if (this.txtZXJMSX.Value != 0 && this.txtZXJMXX.Value > this.txtZXJMSX.Value)
            {
                ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                return false;
            }
            else if (this.txtBJSLXX.Value < 0)
            {
                ShowMessage("报价数量下限--不允许为负数！");
                return false;
            }
            else if (this.txtBJSLSX.Value < 0)
            {
                ShowMessage("报价数量上限--不允许为负数！");
                return false;
            }
            else if (this.txtBJSLSX.Value != 0 && this.txtBJSLXX.Value > this.txtBJSLSX.Value)
            {
                ShowMessage("报价数量下限不允许超过报价数量上限！");
                return false;
            }

            TDatabase database = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(database);

            // One overlap query runs per TJYZList entry, using the factor ID before the '|'. The
            // first factor that finds a clash stops validation.
            string[] TJYZArr = this.PageParam.GetRTrimString("TJYZList").Split(',');

            for (int i = 0; i < TJYZArr.Length; i++)
            {

                // Adding and copying compare against every matching record. Other states use the
                // branch below, which leaves out the record's own old key.
                if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
                {
                    //检查新增项目不允许与已有项目交集(同一部件，同一调价因子条件下，芯线结构、导体材料相同，判断主芯截面范围不重叠，判断报价数量范围不重叠)
                    sql.Clear();
                    sql.Add("select XLXSBJDYZZG_DTCLID,XLXSBJDYZZG_XXJGID, XLXSBJDYZZG_DYDJID, XLXSBJDYZZG_ZXJMXX,XLXSBJDYZZG_ZXJMSX, XLXSBJDYZZG_BJSLXX,XLXSBJDYZZG_BJSLSX ");
                    sql.Add("from XLXSBJDYZZG ");
                    sql.Add("where XLXSBJDYZZG_JGBID=:pJGBID and XLXSBJDYZZG_YZID=:pYZID ");
                    sql.Add(" and XLXSBJDYZZG_DTCLID=:pDTCLID and XLXSBJDYZZG_DYDJID=:pDYDJID ");
                    sql.Add(" and XLXSBJDYZZG_XXJGID=:pXXJGID  ");
                    // The section ranges overlap when the stored lower bound falls inside the new
                    // range, or the stored nonzero upper bound falls inside it, or the stored
                    // range covers the new lower bound. Bounds are inclusive: a stored 0~10 and a
                    // new 10~20 clash through the second test.
                    sql.Add(" and ((XLXSBJDYZZG_ZXJMXX>=:pZXJMXX ");
                    if (this.txtZXJMSX.Value != 0)
                    {
                        sql.Add("   and XLXSBJDYZZG_ZXJMXX<=:pZXJMSX ");
                    }
                            sql.Add("        ) ");
                        sql.Add("     or (");
                        if (this.txtZXJMSX.Value != 0)
                        {
                            sql.Add("     XLXSBJDYZZG_ZXJMSX>0 and XLXSBJDYZZG_ZXJMSX>=:pZXJMXX and XLXSBJDYZZG_ZXJMSX<=:pZXJMSX ");
                        }
                        else
                        {
                            sql.Add("     (XLXSBJDYZZG_ZXJMSX>0 and XLXSBJDYZZG_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZG_ZXJMSX=0) ");
                        }
                        sql.Add("        ) ");
                        sql.Add("     or (XLXSBJDYZZG_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZG_ZXJMSX=0 or XLXSBJDYZZG_ZXJMSX>=:pZXJMSX))");
                    sql.Add("      ) ");

                    // The quantity tests use strict comparisons at the shared endpoint, so ranges
                    // that only touch are allowed. With a stored 0~100 and a new 100~200,
                    // "0>=100", "100>100" and "100=0 or 100>200" are all false, so no clash is
                    // found.
                    sql.Add(" and ((XLXSBJDYZZG_BJSLXX>=:pBJSLXX ");
                    if (this.txtBJSLSX.Value != 0)
                    {
                        sql.Add("   and XLXSBJDYZZG_BJSLXX<:pBJSLSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (this.txtBJSLSX.Value != 0)
                    {
                        sql.Add("     XLXSBJDYZZG_BJSLSX>0 and XLXSBJDYZZG_BJSLSX>:pBJSLXX and XLXSBJDYZZG_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        sql.Add("     (XLXSBJDYZZG_BJSLSX>0 and XLXSBJDYZZG_BJSLSX>:pBJSLXX) or (XLXSBJDYZZG_BJSLSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZG_BJSLXX<:pBJSLXX and (XLXSBJDYZZG_BJSLSX=0 or XLXSBJDYZZG_BJSLSX>:pBJSLSX))");
                    sql.Add("      ) ");

                    sql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    sql.ParamByName("pYZID").Value = TJYZArr[i].Split('|')[0];
                    sql.ParamByName("pDTCLID").Value = (this.cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : this.cbxDTCLID.SelectedValue.Trim());
                    sql.ParamByName("pDYDJID").Value = (this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
                    sql.ParamByName("pXXJGID").Value = (this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim());
                    sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                    if (this.txtZXJMSX.Value != 0)
                    {
                        sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                    }
                    sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
                    if (this.txtBJSLSX.Value != 0)
                    {
                        sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
                    }

                    DataSet temp = database.OpenDataSet(sql);

                    // Only the first conflicting row is reported. Its section and quantity ranges
                    // are shown as "lower～upper", or as "lower～--" when the stored upper bound is
                    // 0, and the quantity range gets the unit label.
                    if (temp.Tables[0].Rows.Count > 0)
                    {
                        string ZJQJsx = "";
                        string ZJQJsx2 = "";
                        // Describes the conflicting row by its material, voltage grade and core
                        // structure, in the same order the message uses.
                        string YTSX = "（导体材料："+temp.Tables[0].Rows[0]["XLXSBJDYZZG_DTCLID"].ToString().Trim()
                                        + "，电压等级：" + temp.Tables[0].Rows[0]["XLXSBJDYZZG_DYDJID"].ToString().Trim()
                                        + "，芯线结构：" + temp.Tables[0].Rows[0]["XLXSBJDYZZG_XXJGID"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMSX"].ToString()) != 0)
                            ZJQJsx = temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMXX"].ToString().Trim()
                                        + "～" + temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMSX"].ToString().Trim();
                        else
                            ZJQJsx = temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMXX"].ToString().Trim()
                                        + "～--";
                        if (this.txtZXJMSX.Value != 0)
                            ZJQJsx2 = this.txtZXJMXX.Value.ToString().Trim()
                                        + "～" + this.txtZXJMSX.Value.ToString().Trim();
                        else
                            ZJQJsx2 = this.txtZXJMXX.Value.ToString().Trim()
                                        + "～--";
                        string BJSLSX = "";
                        string BJSLSX2 = "";
                        if (CMISproConvert.StrToFloat(temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLSX"].ToString()) != 0)
                            BJSLSX = temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLXX"].ToString().Trim() + "～"
                                        + temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLSX"].ToString().Trim()
                                        + this.lblBJSLDW.Text.Trim();
                        else
                            BJSLSX = temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLXX"].ToString().Trim()
                                     + "～--" + this.lblBJSLDW.Text.Trim();

                        // The factor name in the message is the whole list entry with "(X)"
                        // removed.
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】、报价数量区间【{3}】{2}的记录有交集，不允许保存！", ZJQJsx, TJYZArr[i].Replace("(X)",""),YTSX,BJSLSX));
                        return false;
                    }
                }
                else {
                    
                    //检查修改项目不允许与已有其他项目交集(同一部件，同一调价因子条件下，芯线结构、导体材料相同，判断主芯截面范围不重叠，判断报价数量范围不重叠)
                    sql.Clear();
                    sql.Add("select XLXSBJDYZZG_DTCLID,XLXSBJDYZZG_XXJGID,XLXSBJDYZZG_DYDJID,XLXSBJDYZZG_ZXJMXX,XLXSBJDYZZG_ZXJMSX,XLXSBJDYZZG_BJSLXX,XLXSBJDYZZG_BJSLSX ");
                    sql.Add("from XLXSBJDYZZG ");
                    sql.Add("where XLXSBJDYZZG_JGBID=:pJGBID and XLXSBJDYZZG_YZID=:pYZID ");
                    // Treats a stored row as a different record when any key column differs from
                    // the OLD values. This keeps the row being edited from clashing with itself,
                    // even when its key was changed on screen.
                    sql.Add(" and (XLXSBJDYZZG_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZG_ZXJMSX<>:pOLDZXJMSX ");
                    sql.Add(" or XLXSBJDYZZG_BJSLXX<>:pOLDBJSLXX or XLXSBJDYZZG_BJSLSX<>:pOLDBJSLSX ");
                    sql.Add(" or XLXSBJDYZZG_DTCLID<>:pOLDDTCLID or XLXSBJDYZZG_DYDJID<>:pOLDDYDJID ");
                    sql.Add(" or XLXSBJDYZZG_XXJGID<>:pOLDXXJGID )");
                    sql.Add(" and ((XLXSBJDYZZG_ZXJMXX>=:pZXJMXX ");
                    if (this.txtZXJMSX.Value != 0)
                    {
                        sql.Add("   and XLXSBJDYZZG_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (this.txtZXJMSX.Value != 0)
                    {
                        sql.Add("     XLXSBJDYZZG_ZXJMSX>0 and XLXSBJDYZZG_ZXJMSX>=:pZXJMXX and XLXSBJDYZZG_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        sql.Add("     (XLXSBJDYZZG_ZXJMSX>0 and XLXSBJDYZZG_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZG_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZG_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZG_ZXJMSX=0 or XLXSBJDYZZG_ZXJMSX>=:pZXJMSX))");
                    sql.Add("      ) ");

                    sql.Add(" and ((XLXSBJDYZZG_BJSLXX>=:pBJSLXX ");
                    if (this.txtBJSLSX.Value != 0)
                    {
                        sql.Add("   and XLXSBJDYZZG_BJSLXX<:pBJSLSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (this.txtBJSLSX.Value != 0)
                    {
                        sql.Add("     XLXSBJDYZZG_BJSLSX>0 and XLXSBJDYZZG_BJSLSX>:pBJSLXX and XLXSBJDYZZG_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        sql.Add("     (XLXSBJDYZZG_BJSLSX>0 and XLXSBJDYZZG_BJSLSX>:pBJSLXX) or (XLXSBJDYZZG_BJSLSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZG_BJSLXX<:pBJSLXX and (XLXSBJDYZZG_BJSLSX=0 or XLXSBJDYZZG_BJSLSX>:pBJSLSX))");
                    sql.Add("      ) ");

                    // Only rows with the new material, voltage grade and core structure are
                    // compared, with empty IDs turned into a single space as when stored.
                    sql.Add("      and ( XLXSBJDYZZG_DTCLID=:pDTCLID and XLXSBJDYZZG_DYDJID=:pDYDJID ");
                    sql.Add(" and XLXSBJDYZZG_XXJGID=:pXXJGID )");

                    sql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    sql.ParamByName("pYZID").Value = TJYZArr[i].Split('|')[0];
                    sql.ParamByName("pOLDDTCLID").Value = (this.txtOLD_DTCLID.Value.Trim().Equals("") ? " " : this.txtOLD_DTCLID.Value.Trim());
                    sql.ParamByName("pOLDDYDJID").Value = (this.txtOLD_DYDJID.Value.Trim().Equals("") ? " " : this.txtOLD_DYDJID.Value.Trim());
                    sql.ParamByName("pOLDXXJGID").Value = (this.txtOLD_XXJGID.Value.Trim().Equals("") ? " " : this.txtOLD_XXJGID.Value.Trim());
                    sql.ParamByName("pOLDZXJMXX").Value = this.txtOLD_ZXJMXX.Value;
                    sql.ParamByName("pOLDZXJMSX").Value = this.txtOLD_ZXJMSX.Value;
                    sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                    sql.ParamByName("pOLDBJSLXX").Value = this.txtOLD_BJSLXX.Value;
                    sql.ParamByName("pOLDBJSLSX").Value = this.txtOLD_BJSLSX.Value;
                    sql.ParamByName("pDTCLID").Value = (this.cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : this.cbxDTCLID.SelectedValue.Trim());
                    sql.ParamByName("pDYDJID").Value = (this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
                    sql.ParamByName("pXXJGID").Value = (this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim());
                    sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
                    if (this.txtBJSLSX.Value != 0)
                    {
                        sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
                    }
                    if (this.txtZXJMSX.Value != 0)
                    {
                        sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                    }

                    DataSet temp = database.OpenDataSet(sql);

                    if (temp.Tables[0].Rows.Count > 0)
                    {
                        string ZJQJsx = "";
                        string YTSX = "（导体材料：" + temp.Tables[0].Rows[0]["XLXSBJDYZZG_DTCLID"].ToString().Trim()
                                        + "，电压等级：" + temp.Tables[0].Rows[0]["XLXSBJDYZZG_DYDJID"].ToString().Trim()
                                        + "，芯线结构：" + temp.Tables[0].Rows[0]["XLXSBJDYZZG_XXJGID"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMSX"].ToString()) != 0)
                            ZJQJsx = temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMXX"].ToString().Trim()
                                        + "～" + temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMSX"].ToString().Trim();
                        else
                            ZJQJsx = temp.Tables[0].Rows[0]["XLXSBJDYZZG_ZXJMXX"].ToString().Trim()
                                        + "～--";
                        string BJSLSX = "";
                        if (CMISproConvert.StrToFloat(temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLSX"].ToString()) != 0)
                            BJSLSX = temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLXX"].ToString().Trim() + "～"
                                        + temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLSX"].ToString().Trim()
                                        + this.lblBJSLDW.Text.Trim();
                        else
                            BJSLSX = temp.Tables[0].Rows[0]["XLXSBJDYZZG_BJSLXX"].ToString().Trim()
                                     + "～--" + this.lblBJSLDW.Text.Trim();

                        // Same message as in the add branch, built from the first conflicting row.
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】、报价数量区间【{3}】{2}的记录有交集，不允许保存！", ZJQJsx, TJYZArr[i].Replace("(X)", ""), YTSX, BJSLSX));
                        return false;
                    }
                }
            }

            return true;
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The delete covers every factor row of the current key whose YZID meets the
            // GetWhereEqual condition built from the IDs that GetYZIDList takes from TJYZList.
            string JYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZG where XLXSBJDYZZG_JGBID =:XLXSBJDYZZG_JGBID " +
                                                                          " and XLXSBJDYZZG_DTCLID=:XLXSBJDYZZG_DTCLID" +
                                                                          " and XLXSBJDYZZG_DYDJID=isnull(:XLXSBJDYZZG_DYDJID,' ')" +
                                                                          " and XLXSBJDYZZG_XXJGID=isnull(:XLXSBJDYZZG_XXJGID,' ') " +
                                                                          " and XLXSBJDYZZG_ZXJMSX=:XLXSBJDYZZG_ZXJMSX and XLXSBJDYZZG_ZXJMXX=:XLXSBJDYZZG_ZXJMXX" +
                                                                          " and XLXSBJDYZZG_BJSLSX=:XLXSBJDYZZG_BJSLSX and XLXSBJDYZZG_BJSLXX=:XLXSBJDYZZG_BJSLXX" +
                                                                          " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZG_YZID", JYZIDList)
                                                                          ; 
            
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            //保存前的相关记录检查
            string JYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));

            // Null parameters fall back to a single space for IDs and 0 for numbers. The WHERE
            // clause uses the OLD_ key and the listed factor IDs, so a changed key moves every
            // such row to the new key and gives each the same YZZ. Master_AfterSaveAction then
            // rewrites each factor's own value.
            entity.EntityTable.UpdateSql = " update XLXSBJDYZZG  set XLXSBJDYZZG_JGBID = :XLXSBJDYZZG_JGBID, "
                                            + " XLXSBJDYZZG_DTCLID=isnull(:XLXSBJDYZZG_DTCLID,' '), XLXSBJDYZZG_DYDJID=isnull(:XLXSBJDYZZG_DYDJID,' '),"
                                            + " XLXSBJDYZZG_XXJGID=isnull(:XLXSBJDYZZG_XXJGID,' '),  "
                                            + " XLXSBJDYZZG_ZXJMSX=isnull(:XLXSBJDYZZG_ZXJMSX,0), XLXSBJDYZZG_ZXJMXX=isnull(:XLXSBJDYZZG_ZXJMXX,0),"
                                            + " XLXSBJDYZZG_BJSLSX=isnull(:XLXSBJDYZZG_BJSLSX,0), XLXSBJDYZZG_BJSLXX=isnull(:XLXSBJDYZZG_BJSLXX,0),"
                                            + " XLXSBJDYZZG_YZZ=isnull(:XLXSBJDYZZG_YZZ,0), "
                                            + " XLXSBJDYZZG_WHR=:XLXSBJDYZZG_WHR, XLXSBJDYZZG_WHRID=:XLXSBJDYZZG_WHRID, XLXSBJDYZZG_WHSJ=:XLXSBJDYZZG_WHSJ "
                                            + " where XLXSBJDYZZG_JGBID =:XLXSBJDYZZG_JGBID "
                                            + " and XLXSBJDYZZG_DTCLID =:OLD_XLXSBJDYZZG_DTCLID and XLXSBJDYZZG_DYDJID=:OLD_XLXSBJDYZZG_DYDJID "
                                            + " and XLXSBJDYZZG_XXJGID=:OLD_XLXSBJDYZZG_XXJGID"
                                            + " and XLXSBJDYZZG_ZXJMSX=:OLD_XLXSBJDYZZG_ZXJMSX and XLXSBJDYZZG_ZXJMXX=:OLD_XLXSBJDYZZG_ZXJMXX"
                                            + " and XLXSBJDYZZG_BJSLSX=:OLD_XLXSBJDYZZG_BJSLSX and XLXSBJDYZZG_BJSLXX=:OLD_XLXSBJDYZZG_BJSLXX"
                                            + " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZG_YZID", JYZIDList)
                                            ;

            
            // Stamps the current user and time on the form before the save runs.
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //更新原始值
            this.txtOLD_DTCLID.Value = (this.cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : this.cbxDTCLID.SelectedValue.Trim());
            this.txtOLD_DYDJID.Value = (this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
            this.txtOLD_XXJGID.Value = (this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim());
            this.txtOLD_ZXJMSX.Value = this.txtZXJMSX.Value.ToString().Trim();
            this.txtOLD_ZXJMXX.Value = this.txtZXJMXX.Value.ToString().Trim();
            this.txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();
            this.txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();
            
            // Resets the YZID key to the first listed factor, as on the first request.
            this.txtYZID.Value = this.PageParam.GetRTrimString("FirstYZID");

            string JGBID = this.txtJGBID.Value.Trim();
            string DTCLID = (this.cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : this.cbxDTCLID.SelectedValue.Trim());
            string DYDJID = (this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
            string XXJGID = (this.txtXXJGID.Text.Trim().Equals("")?" ":this.txtXXJGID.Text.Trim());
            TDatabase database = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(database);

            sql.Clear();

            string JYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));

            // Removes all listed factor rows under the new key before reinserting them. Each
            // factor ends up with exactly one row, whether the update moved rows there or not.
            sql.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_DTCLID=:pDTCLID and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and XLXSBJDYZZ{0}_XXJGID=:pXXJGID   and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and  XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", JYZIDList),
                                                "G"));
            sql.ParamByName("pJGBID").Value = JGBID;
            sql.ParamByName("pDTCLID").Value = DTCLID;
            sql.ParamByName("pDYDJID").Value = DYDJID;
            sql.ParamByName("pXXJGID").Value = XXJGID;
            sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
            sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
            sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
            database.ExecSQL(sql);

            string[] TJYZArr = this.PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is taken for the whole save, so every inserted row gets the same
            // maintenance time.
            DateTime TDatTime = System.DateTime.Now;
            for (int i = 0; i < TJYZArr.Length; i++)
            {
                sql.Clear();
                // The insert text is rebuilt for each entry. Key, maintainer and time are bound
                // here, while the factor ID and value are bound in the loop below.
                sql.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_DTCLID, XLXSBJDYZZ{0}_XXJGID,XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_ZXJMSX,XLXSBJDYZZ{0}_ZXJMXX, XLXSBJDYZZ{0}_BJSLSX, XLXSBJDYZZ{0}_BJSLXX, ", "G"));
                sql.Add(string.Format("                         XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "G"));
                sql.Add(string.Format(" values(:pJGBID,:pDTCLID,:pXXJGID, :pDYDJID,:pZXJMSX,:pZXJMXX,:pBJSLSX,:pBJSLXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)",new object[0]));
                sql.ParamByName("pJGBID").Value = JGBID;
                sql.ParamByName("pDTCLID").Value = DTCLID;
                sql.ParamByName("pDYDJID").Value = DYDJID;
                sql.ParamByName("pXXJGID").Value = XXJGID;
                // Numeric bounds are bound as trimmed strings here, where the delete above binds
                // them as numbers.
                sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value.ToString().Trim();
                sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value.ToString().Trim();
                sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value.ToString().Trim();
                sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value.ToString().Trim();
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = TDatTime;
                // An entry starting "BJnn|" inserts one row with YZID "BJnn" and the value of slot
                // nn. An entry that matches no slot inserts nothing.
                for (int j = 1; j <= 20; j++)
                {

                    string focusbh = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox ntxtlbl = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (TJYZArr[i].StartsWith(focusbh))
                    {
                        sql.ParamByName("pYZID").Value =focusbh.TrimEnd('|');
                        sql.ParamByName("pYZZ").Value = ntxtlbl.Value;
                        database.ExecSQL(sql);
                    }
                }   
             }

            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            //导体材料类别来自部件分类定义存盘的最明细级项目
            TComboBox.SetComboBox("DBERP", this.cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", false);

            // The voltage grade ID is used as both value and text. Rows with TYBZ 'Y' are left
            // out, and a null TYBZ counts as 'N'.
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);

            base.SetComboxItems();
        }

        private void InitControls() {
            // Sets the YZID key used when a postback reloads the record.
            this.txtYZID.Value = this.PageParam.GetRTrimString("FirstYZID");
        }

        private void SetTJYZLable() {
            // For the entry "BJ02|Rate(%)", slot 2 gets the label "Rate(%)：" and two decimal
            // places. An entry ending "(X)" loses that suffix in its label and gets four decimal
            // places. Entries that match no slot from BJ01 to BJ20 change nothing.
            string[] TJYZArr = this.PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i=0; i < TJYZArr.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {

                    string focusbh = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox ntxtlbl = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lbllbl = (gtLabel)this.Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (TJYZArr[i].StartsWith(focusbh))
                    {
                        // The label is HTML-encoded because the factor name comes from the page
                        // parameter.
                        string lblval = TJYZArr[i].Replace(focusbh, "").Replace("(X)", "")+"：";
                        lbllbl.Text  = HttpUtility.HtmlEncode(lblval) ;
                        // Decimal places depend on the untrimmed entry's suffix. Entries ending in
                        // any other way keep the slot's existing setting.
                        if (TJYZArr[i].EndsWith("(%)") || TJYZArr[i].EndsWith("(元)"))
                        {
                            ntxtlbl.DecimalPlaces = 2;
                        }
                        else if (TJYZArr[i].EndsWith("(X)")) {
                            ntxtlbl.DecimalPlaces = 4;
                        }

                    }
                }   


            }

        }


    }
}

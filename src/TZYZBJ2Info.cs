/*
 * Edits one set of price-adjustment factor values for a JGBID, keyed by conductor material, a
 * voltage interval and a quote-quantity interval. The page parameter TJYZList is a comma-separated
 * list of entries shaped "BJnn|name", and it decides which of the twenty FactorLabel/FactorInput
 * pairs are labelled, editable, loaded, checked and saved. Voltages are typed in V or kV but held
 * in hidden fields, and written to the database, in volts. An upper bound of 0 means the interval
 * has no upper end. DataLogicValid checks signs, order, per-factor limits and overlap with stored
 * rows. Master_AfterSaveAction then deletes the rows for the exact key and inserts one row per
 * listed factor, and the txtOLD_ hidden fields carry the last loaded or saved key between
 * postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.WebForm;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.CableSalesQuote;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    ///<summary>
    ///按导体材料、电压区间、报价数量区间调报价
    ///</summary>
    public class TZYZBJ2Info : SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; LoadRecord fills its Param
        /// collection with the key columns before base.LoadRecord runs.
        /// </summary>
        VoltageFactorEntity entity = new VoltageFactorEntity();
        protected gtLabel GtLabel1;
        protected gtComboBox ConductorTypeBox;
        protected gtLabel GtLabel3;
        /// <summary>
        /// Shown in the unit chosen in VoltageUnitBox; the value in volts lives in
        /// VoltageLowerValueField.
        /// </summary>
        protected gtNumTextBox VoltageLowerInput;
        protected gtLabel GtLabel2;
        protected gtNumTextBox VoltageUpperInput;
        protected gtComboBox VoltageUnitBox;
        protected gtLabel GtLabel4;
        protected gtNumTextBox QuantityLowerInput;
        protected gtLabel GtLabel10;
        protected gtNumTextBox QuantityUpperInput;
        protected gtLabel QuantityUnitLabel;
        /// <summary>
        /// The twenty label/box pairs are found at runtime with FindControl("FactorLabel" + n) and
        /// FindControl("FactorInput" + n), n = 1..20, so the IDs must keep this exact pattern;
        /// factor code "BJ07" maps to FactorLabel7 and FactorInput7.
        /// </summary>
        protected gtLabel FactorLabel1;
        protected gtNumTextBox FactorInput1;
        protected gtLabel FactorLabel11;
        protected gtNumTextBox FactorInput11;
        protected gtLabel FactorLabel2;
        protected gtNumTextBox FactorInput2;
        protected gtLabel FactorLabel12;
        protected gtNumTextBox FactorInput12;
        protected gtLabel FactorLabel3;
        protected gtNumTextBox FactorInput3;
        protected gtLabel FactorLabel13;
        protected gtNumTextBox FactorInput13;
        protected gtLabel FactorLabel4;
        protected gtNumTextBox FactorInput4;
        protected gtLabel FactorLabel14;
        protected gtNumTextBox FactorInput14;
        protected gtLabel FactorLabel5;
        protected gtNumTextBox FactorInput5;
        protected gtLabel FactorLabel15;
        protected gtNumTextBox FactorInput15;
        protected gtLabel FactorLabel6;
        protected gtNumTextBox FactorInput6;
        protected gtLabel FactorLabel16;
        protected gtNumTextBox FactorInput16;
        protected gtLabel FactorLabel7;
        protected gtNumTextBox FactorInput7;
        protected gtLabel FactorLabel17;
        protected gtNumTextBox FactorInput17;
        protected gtLabel FactorLabel8;
        protected gtNumTextBox FactorInput8;
        protected gtLabel FactorLabel18;
        protected gtNumTextBox FactorInput18;
        protected gtLabel FactorLabel9;
        protected gtNumTextBox FactorInput9;
        protected gtLabel FactorLabel19;
        protected gtNumTextBox FactorInput19;
        protected gtLabel FactorLabel10;
        protected gtNumTextBox FactorInput10;
        protected gtLabel FactorLabel20;
        protected gtNumTextBox FactorInput20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime ModifiedTimeBox;
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        /// <summary>
        /// Key of the factor set; on new and copy it comes from the page parameter
        /// XLXSBJDYZZ2_JGBID, and every query and insert filters or writes with its trimmed value.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtJGBID;
        /// <summary>
        /// Filled from the page parameter FirstYZID on the first request only, and passed as the
        /// XLXSBJDYZZ2_YZID key when LoadRecord runs on a postback.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtYZID;
        /// <summary>
        /// Voltage bounds in volts as strings, e.g. 10 kV typed in the box is kept here as "10000";
        /// these, not the visible boxes, are what the queries bind and what gets stored.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField VoltageLowerValueField;
        protected System.Web.UI.WebControls.HiddenField VoltageUpperValueField;
        protected System.Web.UI.WebControls.HiddenField txtOLD_YZID;
        /// <summary>
        /// Key of the record as last loaded or saved (conductor, voltage bounds in volts, quantity
        /// bounds); LoadRecord uses it on postback and the edit-mode overlap check uses it to leave
        /// the record itself out.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtOLD_DTCLID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_DYXX;
        protected System.Web.UI.WebControls.HiddenField txtOLD_DYSX;
        protected System.Web.UI.WebControls.HiddenField txtOLD_BJSLXX;
        protected System.Web.UI.WebControls.HiddenField txtOLD_BJSLSX;
        /// <summary>
        /// Typed view of the master page; FindControl on its ContentFormControl is how every factor
        /// box and label is reached.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        /// <summary>
        /// Runs on every request; CurMaster and CurEntity must be set before InitPage, and the
        /// factor labels are set before InitPage as well.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //UMID和UMName变量用于设定和体现本功能在功能菜单中的唯一序号。用户可以增加和维护这些二个变量，否则本功能将无法登记和无法分配操作权限。      
            this.UMID = 100860021;
            this.UMName = "按导体材料电压区间报价数量区间调报价";//本功能的中文名称

            //此代码绝不能少       
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 400;//缺省为400
            this.PageWidth = 500;//缺省为600

            // Option BJU003 under function 100860000 picks the quantity unit label: "M" gives "M",
            // any other result gives "Km"; quantities are stored as typed, so the label only
            // affects display and the overlap message.
            if (XLBJDUtils.GetDefaultBJU003(GetOption(100860000, "BJU003")).Equals("M"))
            {
                QuantityUnitLabel.Text = "M";
            }
            else
            {
                QuantityUnitLabel.Text = "Km";
            }

            //设置调价因子显示名称
            this.SetTJYZLable();

            // FirstYZID is copied only on the first request so that a postback keeps whatever
            // txtYZID already holds.
            if (!IsPostBack)
            {
                this.InitControls();
            }

            this.InitPage();//调用本功能初始化功能体，此代码绝不能缺少，也绝对不能调用base.InitPage() 
        }

        //登记内存表需要返回序列的定制，注意此API和"Report1RecordSetAdd"的区别
        protected override void ReportDataSetAdd()
        {
            //打开数据库连接
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder HF = new SqlBuilder(DB);

            // Reads the factor definitions for type '2' of 'BJD', ordered by display order and
            // then id, to register one report column per factor.
            HF.Add(string.Format(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='2' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  "));
            DataSet exds = DB.OpenDataSet(HF);

            for (int i = 0; i < exds.Tables[0].Rows.Count; i++)
            {
                string rds = "TZYZ_" + exds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string cap = exds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();

                // Each factor becomes a numeric field "TZYZ_" + id with its name as caption; these
                // field names must match the column aliases built in ReportRecordSetAdd.
                this.AddUserReportField("XLXSBJDYZZ2", rds, cap, "N");
            }

            // The base call comes last so the fields registered above are included.
            base.ReportDataSetAdd();
        }

        //返回内存表需要返回的序列,注意：内存表字段有唯一性验证
        protected override void ReportRecordSetAdd()
        {
            //打开数据库连接
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder HF = new SqlBuilder(DB);
            SqlBuilder SQL = new SqlBuilder(DB);

            // Same factor list and order as ReportDataSetAdd, so every registered field gets a
            // matching column.
            SQL.Clear();
            SQL.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQL.Add(@"  from XLXSTZYZ");
            SQL.Add(@" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='2' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet exds =DB.OpenDataSet(SQL);
           
            for (int i = 0; i < exds.Tables[0].Rows.Count; i++) 
            {
                // Pivots the stored rows into one column per factor: decode yields the value when
                // the row's YZID matches, otherwise 0, and sum collapses the rows; with factors
                // BJ01 and BJ02 the text becomes ",sum(decode(...'BJ01'...)) as
                // TZYZ_BJ01,sum(decode(...'BJ02'...)) as TZYZ_BJ02".
                HF.Add(string.Format(",sum(decode(XLXSBJDYZZ2_YZID, '{0}', XLXSBJDYZZ2_YZZ, 0)) as TZYZ_{0}", exds.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading "select 1" lets each appended fragment start with a comma; with no
            // factor rows the query is just "select 1 from ...". The filter uses the current key
            // from the controls, with voltage taken from the hidden fields in volts and single
            // quotes doubled in the string values.
            HF.Text = "select 1" + HF.Text + " from XLXSBJDYZZ2 where XLXSBJDYZZ2_JGBID='" + 
                txtJGBID.Value.Trim().Replace("'", "''") + 
                "' and XLXSBJDYZZ2_BJSLSX=  " + QuantityUpperInput.Value + 
                " and XLXSBJDYZZ2_BJSLXX= " + QuantityLowerInput.Value +
                " and XLXSBJDYZZ2_DYSX  =  " + CMISproConvert.StrToFloat(VoltageUpperValueField.Value) + 
                " and XLXSBJDYZZ2_DYXX= " + CMISproConvert.StrToFloat(VoltageLowerValueField.Value) +
                " and XLXSBJDYZZ2_DTCLID= '" + ConductorTypeBox.SelectedValue.Trim().Replace("'", "''") + "'";
            
            // Registers the pivot query under the same name used for the fields in
            // ReportDataSetAdd.
            this.AddUserReportSQL("XLXSBJDYZZ2", HF);//登记报表所部分报表序列，其它都在外部固定

            //再调用父类的方法将序列取回
            base.ReportRecordSetAdd();
        }


        /// <summary>
        /// After the base sets button state, the maintainer and time boxes are made read-only, and
        /// in Add, Copy and Edit only the listed factor boxes become editable.
        /// </summary>
        protected override void SetControlState()
        {
            string ControlName;

            base.SetControlState();//完成按钮状态控制

            this.txtWHR.Enabled = false;//维护人
            this.ModifiedTimeBox.Enabled = false;//维护时间

            if ((this.ControlState == TControlState.Add) || (this.ControlState == TControlState.Copy) || (this.ControlState == TControlState.Edit))
            {
                // All twenty boxes are disabled first; the loop below re-enables a box only when
                // some TJYZList entry starts with its padded "BJnn|" prefix, e.g. "BJ03|name"
                // enables FactorInput3, while "BJ3|name" or a code above 20 enables nothing.
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox txt = (gtNumTextBox)this.Master.ContentFormControl.FindControl("FactorInput" + i);
                    txt.Enabled = false;
                }
                string TJYZList = PageParam.GetRTrimString("TJYZList");
                string[] Tjarray = TJYZList.Split(',');
                for (int k = 0; k < Tjarray.Length; k++) 
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        ControlName = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txt = (gtNumTextBox)this.Master.ContentFormControl.FindControl("FactorInput" + i.ToString().Trim());
                        if (Tjarray[k].StartsWith(ControlName))
                        {
                            txt.Enabled = true;
                        }
                    }
                }
            }
        }


        //读取记录值，将数据库中的字段对应到页面字段，每个单据都可能要重载的
        protected override void LoadRecord()
        {
            // On the first request the key comes from page parameters; on a postback it comes from
            // the txtOLD_ snapshot so the record is found under the key it was last loaded or
            // saved with, even if the boxes were changed. A blank conductor is replaced by one
            // space, the same value Master_BeforeSaveAction stores.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ2_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ2_JGBID"));
                entity.Param.Add("XLXSBJDYZZ2_DTCLID", PageParam.GetRTrimString("XLXSBJDYZZ2_DTCLID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZ2_DTCLID"));
                entity.Param.Add("XLXSBJDYZZ2_DYSX", PageParam.GetRTrimString("XLXSBJDYZZ2_DYSX"));
                entity.Param.Add("XLXSBJDYZZ2_DYXX", PageParam.GetRTrimString("XLXSBJDYZZ2_DYXX"));
                entity.Param.Add("XLXSBJDYZZ2_BJSLSX", PageParam.GetRTrimString("XLXSBJDYZZ2_BJSLSX"));
                entity.Param.Add("XLXSBJDYZZ2_BJSLXX", PageParam.GetRTrimString("XLXSBJDYZZ2_BJSLXX"));
                entity.Param.Add("XLXSBJDYZZ2_YZID", PageParam.GetRTrimString("XLXSBJDYZZ2_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ2_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ2_DTCLID", txtOLD_DTCLID.Value.Trim().Equals("") ? " " : txtOLD_DTCLID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ2_DYSX", txtOLD_DYSX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ2_DYXX", txtOLD_DYXX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ2_BJSLSX", txtOLD_BJSLSX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ2_BJSLXX", txtOLD_BJSLXX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ2_YZID", txtYZID.Value.Trim());
            }

            base.LoadRecord();//也可以采用内部技术使用默认 

            // Converts the volts that base.LoadRecord left in the hidden fields back to the
            // selected unit: "V" shows them unchanged, anything else divides by 1000, so "35000"
            // shows as 35 kV.
            if (VoltageUnitBox.SelectedValue.Trim().Equals("V"))
            {
                this.VoltageLowerInput.Value = CMISproConvert.StrToFloat(this.VoltageLowerValueField.Value);
                this.VoltageUpperInput.Value = CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value);
            }
            else
            {
                this.VoltageLowerInput.Value = CMISproConvert.StrToFloat(this.VoltageLowerValueField.Value) / 1000;
                this.VoltageUpperInput.Value = CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value) / 1000;
            }

            // Snapshots the loaded key so later postbacks and the edit-mode overlap check can
            // refer to it.
            this.txtOLD_DTCLID.Value = this.ConductorTypeBox.SelectedValue.Trim().Equals("") ? " " : this.ConductorTypeBox.SelectedValue.Trim();
            this.txtOLD_DYXX.Value = this.VoltageLowerValueField.Value;
            this.txtOLD_DYSX.Value = this.VoltageUpperValueField.Value;
            this.txtOLD_BJSLXX.Value = this.QuantityLowerInput.Value.ToString().Trim();
            this.txtOLD_BJSLSX.Value = this.QuantityUpperInput.Value.ToString().Trim();

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder HF = new SqlBuilder(DB);

            HF.Clear();

            // Factor values are not part of the base load; this reads every stored factor row for
            // the key, ordered by factor id, with voltage bound in volts. Unlike the delete in
            // Master_AfterSaveAction, it does not filter on the voltage unit.
            HF.Add(string.Format(@" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ",2));
            HF.Add(string.Format(@" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and XLXSBJDYZZ{0}_DYSX =:pDYSX and XLXSBJDYZZ{0}_DYXX =:pDYXX and XLXSBJDYZZ{0}_DTCLID =:pDTCLID order by XLXSBJDYZZ{0}_YZID", 2));
            HF.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            HF.ParamByName("pBJSLSX").Value = QuantityUpperInput.Value;
            HF.ParamByName("pBJSLXX").Value = QuantityLowerInput.Value;
            HF.ParamByName("pDYSX").Value = VoltageUpperValueField.Value;
            HF.ParamByName("pDYXX").Value = VoltageLowerValueField.Value;
            HF.ParamByName("pDTCLID").Value = this.ConductorTypeBox.SelectedValue.Trim().Equals("") ? " " : this.ConductorTypeBox.SelectedValue.Trim();

            DataSet ds = DB.OpenDataSet(HF);
            
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++) 
            {
                string yzid = ds.Tables[0].Rows[i][0].ToString().Trim();
                double yzz = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());

                // A stored factor is shown only if "id|" occurs in TJYZList; its value then goes
                // into the box whose "BJnn" code equals the id, and rows for other factors are
                // skipped.
                if (PageParam.GetRTrimString("TJYZList").Contains(yzid + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string CN = "BJ" + j.ToString().PadLeft(2, '0');//因子名称
                        gtNumTextBox txt = (gtNumTextBox)this.Master.ContentFormControl.FindControl("FactorInput" + j.ToString().Trim());
                        if (yzid.Equals(CN))//如果因子名称相同，则赋值
                            txt.Value = yzz;
                    }
                }
            }
        }

        /// <summary>
        /// Defaults for a new record: the JGBID from the page parameter, the current user as
        /// maintainer, the current time and kV as the voltage unit.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ2_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
            this.VoltageUnitBox.SelectedValue = "kV";
        }

        /// <summary>
        /// Same stamping as a new record, but the voltage unit is left as copied.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ2_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        //保存前校验，主要是输入数据的正确性校验，尽量是单据上的数据而不是数据库中的数据
        protected override bool DataLogicValid()
        {
            // Checks run in order and stop at the first failure with a message; the base checks
            // come first.
            if (!base.DataLogicValid())
                return false;

            if (this.VoltageLowerInput.Value < 0)
            {
                this.ShowMessage("电压下限--不允许为负数！");
                return false;
            }

            if (this.VoltageUpperInput.Value < 0)
            {
                this.ShowMessage("电压上限--不允许为负数！");
                return false;
            }

            if (this.QuantityLowerInput.Value < 0)
            {
                this.ShowMessage("报价数量下限--不允许为负数！");
                return false;
            }

            if (this.QuantityUpperInput.Value < 0)
            {
                this.ShowMessage("报价数量上限--不允许为负数！");
                return false;
            }

            // An upper bound of 0 means open-ended, so the order check is skipped; lower 10 with
            // upper 0 passes, while lower 10 with upper 5 fails.
            if (this.VoltageUpperInput.Value != 0)
            {
                if (this.VoltageLowerInput.Value > this.VoltageUpperInput.Value)
                {
                    this.ShowMessage("电压下限不允许超过电压上限！");
                    return false;
                }
            }

            if (this.QuantityUpperInput.Value != 0)
            {
                if (this.QuantityLowerInput.Value > this.QuantityUpperInput.Value)
                {
                    this.ShowMessage("报价数量下限不允许超过报价数量上限！");
                    return false;
                }
            }

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder HF = new SqlBuilder(DB);
            
            // Per-factor checks loop over TJYZList; an empty list still splits into one empty
            // entry, so the loop body runs once.
            string TJYZList=PageParam.GetRTrimString("TJYZList");
            string[] Tjarray = TJYZList.Split(',');
            for (int k = 0; k < Tjarray.Length; k++) 
            {
                double tjzmin = 0;
                double tjzmax = 0;
                double tjzvalue = 0;
                // This finds the input box for this factor. Entries in TJYZList look like
                // "BJnn|name", and the "BJnn|" prefix picks box FactorInputnn. If no box matches, the
                // value stays 0.
                for(int i=1;i<=20;i++)
                 {
                     string ControlName = "BJ" + i.ToString().PadLeft(2, '0')+"|";	//因子名称
                     gtNumTextBox txt = (gtNumTextBox)this.Master.ContentFormControl.FindControl("FactorInput" + i.ToString().Trim());
                     if (Tjarray[k].StartsWith(ControlName))
                     {
                         tjzvalue = txt.Value;
                         break;
                     }
                 }
                 
                // The limits are looked up by the code before '|' (e.g. "BJ05"); a limit of 0 or
                // less is not enforced. With min 0.5 and max 2, a value of 2.5 is rejected and 1.2
                // passes.
                ConductorVoltageRange.GetTJBYZZFW(Tjarray[k].Split('|')[0], ref tjzmin, ref tjzmax);
                if (tjzmin > 0)
                {
                    if (tjzmin > tjzvalue)
                    {
                        this.ShowMessage("因子值不允许小于最小值" + tjzmin.ToString().Trim() + "！");
                        return false;
                    }
                }
                if (tjzmax > 0)
                {
                    if (tjzmax < tjzvalue)
                    {
                        this.ShowMessage("因子值不允许大于最大值" + tjzmax.ToString().Trim() + "！");
                        return false;
                    }
                }

                // For Add and Copy, a save is refused when a stored row for the same JGBID, factor
                // and conductor overlaps the new interval in both voltage and quantity.
                if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
                {
                    HF.Clear();

                    // The select joins the conductor name so the message can show "id|name" for
                    // the clashing row.
                    HF.Add("select XLXSBJDYZZ2_DYXX,XLXSBJDYZZ2_DYSX,XLXSBJDYZZ2_DYJLDW,XLXSBJDYZZ2_BJSLXX,XLXSBJDYZZ2_BJSLSX,rtrim(XLXSBJDYZZ2_DTCLID)|| '|' || rtrim(XLDTCLB_WLMC) as XLXSBJDYZZ2_DTCLID ");
                    HF.Add("from XLXSBJDYZZ2 ");
                    HF.Add("left join XLDTCLB on XLDTCLB_DTCLID=XLXSBJDYZZ2_DTCLID and XLDTCLB_WLID = ' ' ");
                    HF.Add("where XLXSBJDYZZ2_JGBID=:pJGBID and XLXSBJDYZZ2_YZID=:pYZID and  XLXSBJDYZZ2_DTCLID =:pDTCLID");
                    // Three OR branches cover an overlap: the stored lower bound lies in [new
                    // lower, new upper); the stored upper bound lies in (new lower, new upper]; or
                    // the stored interval encloses the new lower bound. With a new range of
                    // 1000–10000 V, a stored 6000–35000 clashes through the first branch, while a
                    // stored 10000–35000 matches no branch, so ranges that only share an endpoint
                    // may coexist.
                    HF.Add(" and ((XLXSBJDYZZ2_DYXX>=:pDYXX ");
                    if (CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value) != 0)
                    {
                        HF.Add("   and XLXSBJDYZZ2_DYXX<:pDYSX ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (");
                    if (CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value) != 0)
                    {
                        HF.Add("     XLXSBJDYZZ2_DYSX>0 and XLXSBJDYZZ2_DYSX>:pDYXX and XLXSBJDYZZ2_DYSX<=:pDYSX ");
                    }
                    else
                    {
                        // With an open-ended new interval, any stored upper bound above the new
                        // lower bound, or an open stored upper bound of 0, counts as an overlap.
                        HF.Add("     (XLXSBJDYZZ2_DYSX>0 and XLXSBJDYZZ2_DYSX>:pDYXX) or (XLXSBJDYZZ2_DYSX=0) ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (XLXSBJDYZZ2_DYXX<:pDYXX and (XLXSBJDYZZ2_DYSX=0 or XLXSBJDYZZ2_DYSX>:pDYSX))");
                    HF.Add("      ) ");
                    HF.Add(" and ((XLXSBJDYZZ2_BJSLXX>=:pBJSLXX ");
                    if (this.QuantityUpperInput.Value != 0)
                    {
                        HF.Add("   and XLXSBJDYZZ2_BJSLXX<:pBJSLSX ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (");
                    if (this.QuantityUpperInput.Value != 0)
                    {
                        HF.Add("     XLXSBJDYZZ2_BJSLSX>0 and XLXSBJDYZZ2_BJSLSX>:pBJSLXX and XLXSBJDYZZ2_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        HF.Add("     (XLXSBJDYZZ2_BJSLSX>0 and XLXSBJDYZZ2_BJSLSX>:pBJSLXX) or (XLXSBJDYZZ2_BJSLSX=0) ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (XLXSBJDYZZ2_BJSLXX<:pBJSLXX and (XLXSBJDYZZ2_BJSLSX=0 or XLXSBJDYZZ2_BJSLSX>:pBJSLSX))");
                    HF.Add("      ) ");
                    HF.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    HF.ParamByName("pYZID").Value = Tjarray[k].Split('|')[0];
                    HF.ParamByName("pDYXX").Value = this.VoltageLowerValueField.Value;
                    HF.ParamByName("pDTCLID").Value = this.ConductorTypeBox.SelectedValue.Trim().Equals("") ? " " : this.ConductorTypeBox.SelectedValue.Trim();
                    
                    if (CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value) != 0)
                    {
                        HF.ParamByName("pDYSX").Value = this.VoltageUpperValueField.Value;
                    }
                    HF.ParamByName("pBJSLXX").Value = this.QuantityLowerInput.Value;
                    if (this.QuantityUpperInput.Value != 0)
                    {
                        HF.ParamByName("pBJSLSX").Value = this.QuantityUpperInput.Value;
                    }
                    DataSet DS = DB.OpenDataSet(HF);
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        // The message describes the first clashing row in the unit stored with it:
                        // any unit other than "V" divides by 1000, so 6000 with "kV" shows as 6,
                        // and an upper bound of 0 shows as "～--".
                        string dyjldw = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DYJLDW"].ToString().Trim();
                        string dtclid = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DTCLID"].ToString().Trim().Equals("") ? " " : DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DTCLID"].ToString().Trim();
                        double dyxx = CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DYXX"].ToString());
                        double dysx = CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DYSX"].ToString());

                        if (!dyjldw.Equals("V"))
                        {
                            dyxx = dyxx / 1000;
                            dysx = dysx / 1000;
                        }

                        string dystr = "";
                        if (dysx != 0)
                        {
                            dystr = dyxx + "～" + dysx + dyjldw;
                        }
                        else
                            dystr = dyxx + "～--" + dyjldw;

                        // Quantity bounds are shown as stored, followed by the page's current
                        // quantity unit label.
                        string slstr = "";
                        if (CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLSX"].ToString()) != 0)
                            slstr = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLXX"].ToString().Trim() + "～" + DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLSX"].ToString().Trim() + this.QuantityUnitLabel.Text.Trim();
                        else
                            slstr = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLXX"].ToString().Trim() + "～--" + this.QuantityUnitLabel.Text.Trim();

                        // "(X)" is stripped from the factor entry in the message, as it is in the
                        // labels.
                        this.ShowMessage(string.Format("因子{2}与已有导体材料【{3}】、电压区间【{0}】、报价数量区间【{1}】的记录有交集，不允许保存！", dystr, slstr, Tjarray[k].Replace("(X)",""),dtclid));
                        return false;
                    }
                }
                else
                {
                    // Edit uses the same overlap test but ignores the row stored under the old key
                    // from the txtOLD_ fields; a row is excluded only when all five old key values
                    // match, so changing the range does not clash with the record's own rows.
                    HF.Clear();

                    HF.Add("select XLXSBJDYZZ2_DYXX,XLXSBJDYZZ2_DYSX,XLXSBJDYZZ2_DYJLDW,XLXSBJDYZZ2_BJSLXX,XLXSBJDYZZ2_BJSLSX,rtrim(XLXSBJDYZZ2_DTCLID)|| '|' || rtrim(XLDTCLB_WLMC) as XLXSBJDYZZ2_DTCLID ");
                    HF.Add("from XLXSBJDYZZ2 ");
                    HF.Add("left join XLDTCLB on XLDTCLB_DTCLID=XLXSBJDYZZ2_DTCLID and XLDTCLB_WLID = ' ' ");
                    HF.Add("where XLXSBJDYZZ2_JGBID=:pJGBID and XLXSBJDYZZ2_YZID=:pYZID and XLXSBJDYZZ2_DTCLID =:pDTCLID ");
                    HF.Add(" and (XLXSBJDYZZ2_DYXX<>:pOLDDYXX or XLXSBJDYZZ2_DYSX<>:pOLDDYSX or XLXSBJDYZZ2_BJSLXX<>:pOLDBJSLXX or XLXSBJDYZZ2_BJSLSX<>:pOLDBJSLSX or XLXSBJDYZZ2_DTCLID <> :pOLDDTCLID) ");
                    HF.Add(" and ((XLXSBJDYZZ2_DYXX>=:pDYXX ");
                    if (CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value) != 0)
                    {
                        HF.Add("   and XLXSBJDYZZ2_DYXX<:pDYSX ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (");
                    if (CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value) != 0)
                    {
                        HF.Add("     XLXSBJDYZZ2_DYSX>0 and XLXSBJDYZZ2_DYSX>:pDYXX and XLXSBJDYZZ2_DYSX<=:pDYSX ");
                    }
                    else
                    {
                        HF.Add("     (XLXSBJDYZZ2_DYSX>0 and XLXSBJDYZZ2_DYSX>:pDYXX) or (XLXSBJDYZZ2_DYSX=0) ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (XLXSBJDYZZ2_DYXX<:pDYXX and (XLXSBJDYZZ2_DYSX=0 or XLXSBJDYZZ2_DYSX>:pDYSX))");
                    HF.Add("      ) ");
                    HF.Add(" and ((XLXSBJDYZZ2_BJSLXX>=:pBJSLXX ");
                    if (this.QuantityUpperInput.Value != 0)
                    {
                        HF.Add("   and XLXSBJDYZZ2_BJSLXX<:pBJSLSX ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (");
                    if (this.QuantityUpperInput.Value != 0)
                    {
                        HF.Add("     XLXSBJDYZZ2_BJSLSX>0 and XLXSBJDYZZ2_BJSLSX>:pBJSLXX and XLXSBJDYZZ2_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        HF.Add("     (XLXSBJDYZZ2_BJSLSX>0 and XLXSBJDYZZ2_BJSLSX>:pBJSLXX) or (XLXSBJDYZZ2_BJSLSX=0) ");
                    }
                    HF.Add("        ) ");
                    HF.Add("     or (XLXSBJDYZZ2_BJSLXX<:pBJSLXX and (XLXSBJDYZZ2_BJSLSX=0 or XLXSBJDYZZ2_BJSLSX>:pBJSLSX))");
                    HF.Add("      ) ");
                    HF.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    HF.ParamByName("pYZID").Value = Tjarray[k].Split('|')[0];
                    HF.ParamByName("pOLDDYXX").Value = this.txtOLD_DYXX.Value;
                    HF.ParamByName("pOLDDYSX").Value = this.txtOLD_DYSX.Value;
                    HF.ParamByName("pOLDBJSLXX").Value = this.txtOLD_BJSLXX.Value;
                    HF.ParamByName("pOLDBJSLSX").Value = this.txtOLD_BJSLSX.Value;
                    // An empty old conductor is bound as one space, matching how blank conductors
                    // are stored.
                    HF.ParamByName("pOLDDTCLID").Value = this.txtOLD_DTCLID.Value.Equals("") ? " " : this.txtOLD_DTCLID.Value;
                    HF.ParamByName("pDYXX").Value = this.VoltageLowerValueField.Value;
                    HF.ParamByName("pDTCLID").Value = this.ConductorTypeBox.SelectedValue.Trim().Equals("") ? " " : this.ConductorTypeBox.SelectedValue.Trim();
                    
                    if (CMISproConvert.StrToFloat(this.VoltageUpperValueField.Value) != 0)
                    {
                        HF.ParamByName("pDYSX").Value = this.VoltageUpperValueField.Value;
                    }
                    HF.ParamByName("pBJSLXX").Value = this.QuantityLowerInput.Value;
                    if (this.QuantityUpperInput.Value != 0)
                    {
                        HF.ParamByName("pBJSLSX").Value = this.QuantityUpperInput.Value;
                    }
                    DataSet DS = DB.OpenDataSet(HF);
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        string dyjldw = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DYJLDW"].ToString().Trim();
                        string dtclid = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DTCLID"].ToString().Trim().Equals("") ? " " : DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DTCLID"].ToString().Trim();
                        double dyxx = CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DYXX"].ToString());
                        double dysx = CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZ2_DYSX"].ToString());

                        if (!dyjldw.Equals("V"))
                        {
                            dyxx = dyxx / 1000;
                            dysx = dysx / 1000;
                        }

                        string dystr = "";
                        if (dysx != 0)
                        {
                            dystr = dyxx + "～" + dysx + dyjldw;
                        }
                        else
                            dystr = dyxx + "～--" + dyjldw;

                        string slstr = "";
                        if (CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLSX"].ToString()) != 0)
                            slstr = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLXX"].ToString().Trim() + "～" + DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLSX"].ToString().Trim() + this.QuantityUnitLabel.Text.Trim();
                        else
                            slstr = DS.Tables[0].Rows[0]["XLXSBJDYZZ2_BJSLXX"].ToString().Trim() + "～--" + this.QuantityUnitLabel.Text.Trim();

                        this.ShowMessage(string.Format("因子{2}与已有导体材料【{3}】、电压区间【{0}】、报价数量区间【{1}】的记录有交集，不允许保存！", dystr, slstr, Tjarray[k].Replace("(X)",""),dtclid));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Stamps the maintainer and time, then turns the displayed voltages into volts before
        /// saving.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // "V" copies the numbers; any other unit multiplies by 1000, so 0.4 kV is stored as
            // "400" and 0 stays "0" (open-ended).
            if (VoltageUnitBox.SelectedValue.Trim().Equals("V"))
            {
                this.VoltageLowerValueField.Value = this.VoltageLowerInput.Value.ToString().Trim();
                this.VoltageUpperValueField.Value = this.VoltageUpperInput.Value.ToString().Trim();
            }
            else
            {
                this.VoltageLowerValueField.Value = Convert.ToString(this.VoltageLowerInput.Value*1000);
                this.VoltageUpperValueField.Value = Convert.ToString(this.VoltageUpperInput.Value * 1000);
            }

            // A blank conductor is saved as one space, matching the blank-to-space substitution in
            // LoadRecord and the queries.
            if (this.ConductorTypeBox.SelectedValue.Trim().Equals("")) this.ConductorTypeBox.SelectedValue = " ";

            return true;
        }

        /// <summary>
        /// Stores the factor rows after the base record is saved; the txtOLD_ snapshot is refreshed
        /// first so later postbacks and edit checks use the key just saved.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            this.txtOLD_DTCLID.Value = this.ConductorTypeBox.SelectedValue.Trim().Equals("") ? " " : this.ConductorTypeBox.SelectedValue.Trim();
            this.txtOLD_DYXX.Value = this.VoltageLowerValueField.Value;
            this.txtOLD_DYSX.Value = this.VoltageUpperValueField.Value;
            this.txtOLD_BJSLXX.Value = this.QuantityLowerInput.Value.ToString().Trim();
            this.txtOLD_BJSLSX.Value = this.QuantityUpperInput.Value.ToString().Trim();

            string mJGBID = txtJGBID.Value.Trim();

            string minquantity = QuantityLowerInput.Value.ToString().Trim();
            string maxquantity = QuantityUpperInput.Value.ToString().Trim();
            string mindv = VoltageLowerValueField.Value.Trim();
            string maxdv = VoltageUpperValueField.Value.Trim();

            string mDTCLID = ConductorTypeBox.SelectedValue.Trim().Equals("") ? " " : ConductorTypeBox.SelectedValue.Trim();
            string mDYJLDW = VoltageUnitBox.SelectedValue.Trim();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder HF = new SqlBuilder(DB);
            //先将相同区间的调价因子删除
            HF.Clear();
            // Removes every factor row for the exact key, unit included, before re-inserting, so
            // factors no longer in TJYZList are dropped for this key.
            HF.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and  XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and XLXSBJDYZZ{0}_DYSX =:pDYSX and XLXSBJDYZZ{0}_DYXX =:pDYXX and XLXSBJDYZZ{0}_DYJLDW=:pDYJLDW and XLXSBJDYZZ{0}_DTCLID =:pDTCLID ", 2));
            HF.ParamByName("pJGBID").Value = mJGBID;
            HF.ParamByName("pBJSLSX").Value = QuantityUpperInput.Value;
            HF.ParamByName("pBJSLXX").Value = QuantityLowerInput.Value;
            HF.ParamByName("pDYSX").Value = VoltageUpperValueField.Value;
            HF.ParamByName("pDYXX").Value = VoltageLowerValueField.Value;
            HF.ParamByName("pDYJLDW").Value = mDYJLDW;
            HF.ParamByName("pDTCLID").Value = mDTCLID;
            DB.ExecSQL(HF);

            // One insert per TJYZList entry that matches a "BJnn|" prefix; an entry matching no
            // box inserts nothing.
            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] Tjarray = TJYZList.Split(',');
            // Taken once so all inserted rows share the same maintenance time.
            DateTime dt = DateTime.Now;
            for (int k = 0; k < Tjarray.Length; k++) 
            {
                HF.Clear();
            
                HF.Add(string.Format(@"insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_BJSLSX, XLXSBJDYZZ{0}_BJSLXX, XLXSBJDYZZ{0}_DYSX,XLXSBJDYZZ{0}_DYXX,XLXSBJDYZZ{0}_DTCLID,XLXSBJDYZZ{0}_DYJLDW, XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 2));
                HF.Add(string.Format(@" values(:pJGBID,:pBJSLSX, :pBJSLXX, :pDYSX, :pDYXX, :pDTCLID, :pDYJLDW, :pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                HF.ParamByName("pJGBID").Value = mJGBID;
                HF.ParamByName("pBJSLSX").Value = maxquantity;
                HF.ParamByName("pBJSLXX").Value = minquantity;
                HF.ParamByName("pDYSX").Value = maxdv;
                HF.ParamByName("pDYXX").Value = mindv;
                HF.ParamByName("pDTCLID").Value = mDTCLID;
                HF.ParamByName("pDYJLDW").Value = mDYJLDW;
                HF.ParamByName("pWHR").Value = tSession.UserName;
                HF.ParamByName("pWHRID").Value = tSession.UserId;
                HF.ParamByName("pWHSJ").Value = dt;


                // The prefixes differ, so each entry matches at most one box; the stored YZID is
                // the bare code, e.g. "BJ04", and the value is the box's current number.
                for (int i = 1; i <= 20; i++)
                {
                    string ControlName = "BJ" + i.ToString().PadLeft(2, '0')+"|";	//因子名称
                    gtNumTextBox txt = (gtNumTextBox)this.Master.ContentFormControl.FindControl("FactorInput" + i.ToString().Trim());
                    if (Tjarray[k].StartsWith(ControlName))
                     {
                         HF.ParamByName("pYZID").Value = ControlName.TrimEnd('|');
                         HF.ParamByName("pYZZ").Value = txt.Value;
                         DB.ExecSQL(HF);
                     }
                }
            }

            // The base after-save runs only after all factor rows are written, and its result is
            // returned.
            return base.Master_AfterSaveAction(sender, e);
        }

        //为DATA控件设置下拉数据
        protected override void SetComboxItems()
        {
            //设置电压计量单位下拉内容
            this.VoltageUnitBox.ClearItems();
            // Fixed unit choices V and kV; the conductor list uses the same XLDTCLB_WLID = ' '
            // filter as the join in the overlap message.
            this.VoltageUnitBox.Items.Add(new System.Web.UI.WebControls.ListItem("V", "V"));
            this.VoltageUnitBox.Items.Add(new System.Web.UI.WebControls.ListItem("kV", "kV"));
            this.VoltageUnitBox.ShowValue = false;
            //导体材料类别下拉定制
            TComboBox.SetComboBox("DBERP", this.ConductorTypeBox, @"select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true);

            base.SetComboxItems();
        }

        #region 自定义方法
        //初始化控件
        private void InitControls()
        {
            // Runs only on the first request, from Page_Load.
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// For each TJYZList entry "BJnn|name", label nn gets the name with its prefix and "(X)"
        /// removed plus a full-width colon, e.g. "BJ02|name(X)" gives "name：". Entries ending "(%)"
        /// or "(元)" give box nn 2 decimal places, entries ending "(X)" give 4, and others keep the
        /// box default.
        /// </summary>
        private void SetTJYZLable() 
        {
            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] array = TJYZList.Split(',');
            for (int k = 0; k < array.Length; k++ ) 
            {
                for (int i = 1; i <= 20; i++)
                {
                    string ControlName = "BJ" + i.ToString().PadLeft(2, '0')+"|";
                    gtNumTextBox txt = (gtNumTextBox)this.Master.ContentFormControl.FindControl("FactorInput" + i.ToString().Trim());
                    gtLabel gt = (gtLabel)this.Master.ContentFormControl.FindControl("FactorLabel" + i.ToString().Trim());
                    if (array[k].StartsWith(ControlName))
                    {
                        string yzmc =  array[k].Replace(ControlName,"").Replace("(X)","")+ "：";
                        gt.Text = yzmc;

                        if (array[k].EndsWith("(%)") ||  array[k].EndsWith("(元)"))
                        {
                            txt.DecimalPlaces = 2;
                        }
                        else if (array[k].EndsWith("(X)"))
                        {
                            txt.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }
        #endregion

        protected void cbxYZID_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


    }


}

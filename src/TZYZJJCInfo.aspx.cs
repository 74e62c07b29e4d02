/*
 * Edits the adjustment values of up to ten price factors for one price table (key in txtJGBID) and
 * one product characteristic (cbxCPTX), stored as one XLXSJGBYZZC row per factor. The
 * comma-separated TJYZList page parameter of "id|name" entries drives every step: which of the ten
 * label/box pairs get text, which boxes are enabled, which rows are loaded, checked, deleted and
 * re-inserted. LoadRecord lets the base class load the entity, then copies stored values into the
 * boxes. Saving runs DataLogicValid, then Master_BeforeSaveAction, which installs SQL that only
 * moves rows to a new characteristic, then Master_AfterSaveAction, which deletes and re-inserts
 * the listed factors' values. The hidden txtOLD_CPTX carries the characteristic as last loaded or
 * saved across postbacks, so an edit that changes it can still find and move the original rows.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Component;
using BraraRia.N_MISPRO.Service;
using BraraRia.N_WORKFLOW.Service;
using BraraRia.N_PUBLIC2;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_COMPRESS;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 功 能：特征因子系数客户级
    /// </summary>
    public partial class ProductCharacteristicPriceInfo : SingleCardBase
    {
        #region WebControl 定义

        /// <summary>
        /// Ten label/box pairs; pair n serves factor id JZ0n (JZ10 for the tenth), matched by the
        /// id prefixes in TJYZList throughout the class.
        /// </summary>
        protected gtLabel GtLabel3;
        protected gtComboBox cbxCPTX;
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;


        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// txtJGBID holds the price table key used by every query; txtYZID takes the FirstYZID
        /// parameter and keys the reload on postbacks; txtOLD_CPTX keeps the characteristic the
        /// rows were last loaded or saved under.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        protected System.Web.UI.WebControls.HiddenField txtJGBID;
        protected System.Web.UI.WebControls.HiddenField txtYZID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_CPTX;
        #endregion

        #region   Master 设置

        /// <summary>
        /// 页面组合实体
        /// </summary>
        public MasterSingleCard Master { get { return (MasterSingleCard)((System.Web.UI.Page)this).Master; } }


        #endregion

        #region 页面初始化

        /// <summary>
        /// Shared by LoadRecord, which adds its key parameters, and by the delete and save hooks,
        /// which replace the delete and update SQL on its EntityTable.
        /// </summary>
        ProductFeatureAdjustment entity = new ProductFeatureAdjustment();

        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page identity and dialog size are assigned on every request, postbacks included.
            this.UMID = 100860166;
            this.UMName = "按产品特性调表价";

            this.CurMaster = Master;
            this.CurEntity = entity;
            this.PageHeight = 400;
            this.PageWidth = 500;

            // Runs before InitPage on every request, so the labels carry the factor names from
            // TJYZList before any base setup.
            SetTJYZLable();

            //页面初始化顺序
            InitPage();
            // Only on the first request, so txtYZID keeps its posted value on postbacks.
            if (!this.IsPostBack)
            {
                InitControls();

            }
        }

        /// <summary>
        /// 系数指定字段对应字典
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            // Registers one numeric report column per factor of model JZJ with TJYS 'C', named
            // TZYZ_<factor id> and titled with the factor name, in display order. The names must
            // match the aliases built in ReportRecordSetAdd.
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TsQuery = new SqlBuilder(Db);

            TsQuery.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='C' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet dst = Db.OpenDataSet(TsQuery);

            for (int k = 0; k < dst.Tables[0].Rows.Count; k++)
            {
                string NewCol = "TZYZ_" + dst.Tables[0].Rows[k]["XLXSTZYZ_YZID"].ToString().Trim();
                string OldCol = dst.Tables[0].Rows[k]["XLXSTZYZ_YZMC"].ToString().Trim();

                AddUserReportField("XLXSJGBYZZC", NewCol, OldCol, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a pivot query that returns one row with a column per factor for the current table
        /// and characteristic.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {


            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TsQuery = new SqlBuilder(Db);
            SqlBuilder TsDst = new SqlBuilder(Db);

            TsDst.Clear();
            // Same factor set and ordering as ReportDataSetAdd, so each generated column has a
            // registered field.
            TsDst.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            TsDst.Add("  from XLXSTZYZ");
            TsDst.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='C' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dst = Db.OpenDataSet(TsDst);
            for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
            {

                // Each factor adds an Oracle DECODE sum that keeps only that factor's value and
                // counts other rows as 0. With factors JZ01 and JZ02 the text becomes
                // ",sum(decode(XLXSJGBYZZC_YZID, 'JZ01', XLXSJGBYZZC_YZZ, 0)) as
                // TZYZ_JZ01,sum(...'JZ02'...) as TZYZ_JZ02". A factor with no stored row gives 0.
                TsQuery.Add(string.Format(",sum(decode(XLXSJGBYZZC_YZID, '{0}', XLXSJGBYZZC_YZZ, 0)) as TZYZ_{0}", dst.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The accumulated columns are wrapped after the loop: "select 1" in front, then the
            // FROM and WHERE clause, with single quotes in both key values doubled.
            TsQuery.Text = "select 1" + TsQuery.Text + " from XLXSJGBYZZC where XLXSJGBYZZC_JGBID='" + this.txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSJGBYZZC_CPTX='" + this.cbxCPTX.SelectedValue.Trim().Replace("'", "''") + "' ";

            base.AddUserReportSQL("XLXSJGBYZZC", TsQuery);
            base.ReportRecordSetAdd();

        }

        /// <summary>
        /// Maintainer and maintenance time always stay read-only. In add, copy and edit states all
        /// ten boxes are disabled first, then only the factors named in TJYZList are re-enabled
        /// with their decimal places. In other states the base class's control state stands.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            //只读字段
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;

            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy || this.ControlState == TControlState.Edit)
            {
                for (int i = 1; i <= 10; i++)
                {
                    // The boxes are looked up by name inside Master.ContentFormControl, so
                    // txtTJYZ1 to txtTJYZ10 must exist there.
                    gtNumTextBox gnt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);

                    gnt.Enabled = false;
                }
                string sTJYZList = PageParam.GetRTrimString("TJYZList");

                // An empty TJYZList splits into one empty entry that matches no prefix, so every
                // box stays disabled.
                string[] sar = sTJYZList.Split(',');

                for (int k = 0; k < sar.Length; k++)
                {

                    // Entries are matched by their "JZnn|" prefix. Entries with any other id are
                    // ignored.
                    if (sar[k].StartsWith("JZ01|"))
                    {
                        this.txtTJYZ1.DecimalPlaces = GetXSWS("JZ01");
                        this.txtTJYZ1.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ02|"))
                    {
                        this.txtTJYZ2.DecimalPlaces = GetXSWS("JZ02");
                        this.txtTJYZ2.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ03|"))
                    {
                        this.txtTJYZ3.DecimalPlaces = GetXSWS("JZ03");
                        this.txtTJYZ3.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ04|"))
                    {
                        this.txtTJYZ4.DecimalPlaces = GetXSWS("JZ04");
                        this.txtTJYZ4.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ05|"))
                    {
                        this.txtTJYZ5.DecimalPlaces = GetXSWS("JZ05");
                        this.txtTJYZ5.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ06|"))
                    {
                        this.txtTJYZ6.DecimalPlaces = GetXSWS("JZ06");
                        this.txtTJYZ6.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ07|"))
                    {
                        this.txtTJYZ7.DecimalPlaces = GetXSWS("JZ07");
                        this.txtTJYZ7.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ08|"))
                    {
                        this.txtTJYZ8.DecimalPlaces = GetXSWS("JZ08");
                        this.txtTJYZ8.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ09|"))
                    {
                        this.txtTJYZ9.DecimalPlaces = GetXSWS("JZ09");
                        this.txtTJYZ9.Enabled = true;
                    }
                    else if (sar[k].StartsWith("JZ10|"))
                    {
                        this.txtTJYZ10.DecimalPlaces = GetXSWS("JZ10");
                        this.txtTJYZ10.Enabled = true;
                    }

                }

            }

        }

        /// <summary>
        /// On the first request the record key comes from the page parameters. On postbacks it
        /// comes from the hidden fields, so a reload after a save uses the characteristic just
        /// saved.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!this.IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZC_JGBID", PageParam.GetRTrimString("XLXSJGBYZZC_JGBID"));
                entity.Param.Add("XLXSJGBYZZC_CPTX", PageParam.GetRTrimString("XLXSJGBYZZC_CPTX"));
                entity.Param.Add("XLXSJGBYZZC_YZID", PageParam.GetRTrimString("XLXSJGBYZZC_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSJGBYZZC_JGBID", this.txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZC_CPTX", this.txtOLD_CPTX.Value.Trim());
                entity.Param.Add("XLXSJGBYZZC_YZID", this.txtYZID.Value.Trim());
            }

            // After the base load, the shown characteristic is recorded as the old key for a later
            // edit's update and duplicate check.
            base.LoadRecord();

            this.txtOLD_CPTX.Value = this.cbxCPTX.SelectedValue.Trim();
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TsQuery = new SqlBuilder(Db);
            // Reads every factor row stored under the table and characteristic currently selected.
            // The rows fill the boxes directly, separately from the entity load.
            TsQuery.Add("select XLXSJGBYZZC_YZID, XLXSJGBYZZC_YZZ, XLXSJGBYZZC_WHR, XLXSJGBYZZC_WHRID, XLXSJGBYZZC_WHSJ from XLXSJGBYZZC ");
            TsQuery.Add("where XLXSJGBYZZC_JGBID=:pJGBID and XLXSJGBYZZC_CPTX=:pCPTX  order by XLXSJGBYZZC_YZID");

            TsQuery.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            TsQuery.ParamByName("pCPTX").Value = this.cbxCPTX.SelectedValue.Trim();

            DataSet dst = Db.OpenDataSet(TsQuery);
            for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
            {
                string YZID = dst.Tables[0].Rows[i]["XLXSJGBYZZC_YZID"].ToString().Trim();
                // The stored value is converted to a double for the numeric box.
                double YZZ = CMISproConvert.StrToFloat(dst.Tables[0].Rows[i]["XLXSJGBYZZC_YZZ"].ToString().Trim());

                // Filters by substring on the whole list. With TJYZList "JZ01|A,JZ03|B", rows JZ01
                // and JZ03 fill boxes 1 and 3, and a stored JZ02 row is skipped and its box keeps
                // whatever it held.
                if (PageParam.GetRTrimString("TJYZList").Contains(YZID + "|"))
                {
                    
                    if (YZID.Equals("JZ01"))
                    {
                        this.txtTJYZ1.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ1.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ02"))
                    {
                        this.txtTJYZ2.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ2.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ03"))
                    {
                        this.txtTJYZ3.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ3.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ04"))
                    {
                        this.txtTJYZ4.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ4.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ05"))
                    {
                        this.txtTJYZ5.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ5.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ06"))
                    {
                        this.txtTJYZ6.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ6.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ07"))
                    {
                        this.txtTJYZ7.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ7.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ08"))
                    {
                        this.txtTJYZ8.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ8.Value = YZZ;
                    }
                    
                    else if (YZID.Equals("JZ09"))
                    {
                        this.txtTJYZ9.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ9.Value = YZZ;
                    }
                    else if (YZID.Equals("JZ10"))
                    {
                        this.txtTJYZ10.DecimalPlaces = GetXSWS(YZID);
                        this.txtTJYZ10.Value = YZZ;
                    }
                    

                }
            }
        }

        /// <summary>
        /// A new record takes its table key from the page parameters and its maintainer and time
        /// from the session and the clock. The characteristic is preselected only when the
        /// parameter is non-empty.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZC_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            if (!PageParam.GetRTrimString("XLXSJGBYZZC_CPTX").Equals(""))
            {
                this.cbxCPTX.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZC_CPTX");
            }

        }
        /// <summary>
        /// Same stamping as for a new record, but the copied characteristic is left as it is.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZC_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Checks every listed factor for a conflicting stored row. The first conflict shows a
        /// message and returns false before the base validation runs.
        /// </summary>
        protected override bool DataLogicValid()
        {
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TsQuery = new SqlBuilder(Db);

            //检查编码合法性-新增、复制
            // 检查编码合法性-修改
            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] sar = sTJYZList.Split(',');

            for (int k = 0; k < sar.Length; k++)
            {
                if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
                {
                    // Add or copy: any existing row with the same table, characteristic and factor
                    // id (the part before "|") blocks the save.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID='{0}' and XLXSJGBYZZC_CPTX='{1}' and XLXSJGBYZZC_YZID='{2}'", txtJGBID.Value.Trim().Replace("'", "''"), cbxCPTX.SelectedValue.Trim().Replace("'", "''"), sar[k].Split('|')[0].Replace("'", "''"))))
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }

                }
                else
                {
                    // Edit: the query also requires the characteristic to differ from txtOLD_CPTX,
                    // so an edit that keeps its characteristic never conflicts with its own rows.
                    // Moving from X to Y is blocked only if Y already has a row for a listed
                    // factor.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format(@"select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID='{0}' and XLXSJGBYZZC_CPTX='{1}' and XLXSJGBYZZC_YZID='{3}'
                                                                             and XLXSJGBYZZC_CPTX<>'{2}' ", txtJGBID.Value.Trim().Replace("'", "''"), cbxCPTX.SelectedValue.Trim().Replace("'", "''"), txtOLD_CPTX.Value.Trim().Replace("'", "''"), sar[k].Split('|')[0].Replace("'", "''"))))
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
            }
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {

            return base.Master_BeforeEditAction(sender, e);
        }

        /// <summary>
        /// Limits the delete to the listed factors, so rows of other factors under the same table
        /// and characteristic survive.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string sRTrimString = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            this.entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID and XLXSJGBYZZC_CPTX =:XLXSJGBYZZC_CPTX and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID", sRTrimString);

            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// The base check runs first and a failure stops the save.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
            {
                return false;
            }

            string sRTrimString = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            // This update only moves the listed factors' rows from the old characteristic to the
            // new one. Values are written in Master_AfterSaveAction.
            this.entity.EntityTable.UpdateSql = " update XLXSJGBYZZC  set XLXSJGBYZZC_CPTX= :XLXSJGBYZZC_CPTX " +
               "  where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID and XLXSJGBYZZC_CPTX =:OLD_XLXSJGBYZZC_CPTX  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID", sRTrimString);

            // The maintainer and time are refreshed just before saving so the displayed values
            // reflect this save.
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        /// <summary>
        /// Records the saved characteristic as the new old key and resets txtYZID, so a later
        /// postback reloads this record.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, System.EventArgs e)
        {
            this.txtOLD_CPTX.Value = this.cbxCPTX.SelectedValue.Trim();
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            //根据机构保障、产品特性是主键，然后以新产品特性去保存调价幅度
            string sJGBID = this.txtJGBID.Value.Trim();
            string sCPTX = this.cbxCPTX.SelectedValue.Trim();

            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TsCmd = new SqlBuilder(Db);

            TsCmd.Clear();
            //删除已有的保障因子信息
            string sRTrimString = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // Deletes the listed factors' rows under the new key, then re-inserts them. Factor
            // values are therefore written here by replacement, not by the entity update.
            Db.ExecSQL(string.Format("delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID='{0}' and XLXSJGBYZZC_CPTX='{1}'  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID", sRTrimString), sJGBID.Replace("'", "''"), sCPTX.Replace("'", "''")));

            string[] sar = PageParam.GetRTrimString("TJYZList").Split(',');//参加调价的因子
            // One timestamp taken before the loop, so all rows inserted in this save share the
            // same maintenance time.
            DateTime dt = DateTime.Now;
            for (int i = 0; i < sar.Length; i++)
            {

                // The insert text is rebuilt each pass and all parameters are reassigned, so no
                // value carries over from the previous factor.
                TsCmd.Clear();
                TsCmd.Add("insert into XLXSJGBYZZC(XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX,XLXSJGBYZZC_YZID,XLXSJGBYZZC_YZZ,XLXSJGBYZZC_WHR,XLXSJGBYZZC_WHRID,XLXSJGBYZZC_WHSJ)");
                TsCmd.Add(" values(:pJGBID,:pCPTX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");

                TsCmd.ParamByName("pJGBID").Value = sJGBID;
                TsCmd.ParamByName("pCPTX").Value = sCPTX;
                TsCmd.ParamByName("pWHR").Value = tSession.UserName;
                TsCmd.ParamByName("pWHRID").Value = tSession.UserId;
                TsCmd.ParamByName("pWHSJ").Value = dt;

                // Only entries with ids JZ01 to JZ10 produce an insert. Each takes the value of
                // its matching box.
                if (sar[i].StartsWith("JZ01|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ01";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ1.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ02|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ02";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ2.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ03|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ03";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ3.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ04|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ04";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ4.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ05|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ05";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ5.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ06|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ06";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ6.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ07|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ07";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ7.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ08|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ08";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ8.Value;
                    Db.ExecSQL(TsCmd);
                }
               
                else if (sar[i].StartsWith("JZ09|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ09";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ9.Value;
                    Db.ExecSQL(TsCmd);
                }
                else if (sar[i].StartsWith("JZ10|"))
                {
                    TsCmd.ParamByName("pYZID").Value = "JZ10";
                    TsCmd.ParamByName("pYZZ").Value = this.txtTJYZ10.Value;
                    Db.ExecSQL(TsCmd);
                }
                
            }
            // The base after-save runs only once every insert has finished.
            return base.Master_AfterSaveAction(sender, e);
        }
        #endregion

        #region 页面初始设置相关

        /// <summary>
        /// 设置下拉列表项
        /// </summary>
        protected override void SetComboxItems()
        {
            // Offers each distinct characteristic value once, sorted, with the same text as id and
            // display name.
            TComboBox.SetComboBox("DBERP", this.cbxCPTX, "select distinct XLXHCPTXWH_XLXHFJSX as ID, XLXHCPTXWH_XLXHFJSX as Name from XLXHCPTXWH where 1=1  order by XLXHCPTXWH_XLXHFJSX ", false);
            base.SetComboxItems();
        }
        /// <summary>
        /// Seeds txtYZID from the FirstYZID parameter on the first request.
        /// </summary>
        private void InitControls()
        {
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

        }
        #endregion

        #region 页面私有方法

        /// <summary>
        /// Sets each listed factor's label to the text after "JZnn|" plus a full-width colon, for
        /// example "JZ03|B" gives "B：". Labels of unlisted factors are left unchanged.
        /// </summary>
        private void SetTJYZLable()
        {
            string sTJYZList = PageParam.GetRTrimString("TJYZList");

            string[] sar = sTJYZList.Split(',');

            for (int k = 0; k < sar.Length; k++)
            {

                if (sar[k].StartsWith("JZ01|"))
                {
                    this.lblTJYZ1.Text = sar[k].Replace("JZ01|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ02|"))
                {
                    this.lblTJYZ2.Text = sar[k].Replace("JZ02|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ03|"))
                {
                    this.lblTJYZ3.Text = sar[k].Replace("JZ03|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ04|"))
                {
                    this.lblTJYZ4.Text = sar[k].Replace("JZ04|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ05|"))
                {
                    this.lblTJYZ5.Text = sar[k].Replace("JZ05|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ06|"))
                {
                    this.lblTJYZ6.Text = sar[k].Replace("JZ06|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ07|"))
                {
                    this.lblTJYZ7.Text = sar[k].Replace("JZ07|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ08|"))
                {
                    this.lblTJYZ8.Text = sar[k].Replace("JZ08|", "") + "：";
                }
                
                else if (sar[k].StartsWith("JZ09|"))
                {
                    this.lblTJYZ9.Text = sar[k].Replace("JZ09|", "") + "：";
                }
                else if (sar[k].StartsWith("JZ10|"))
                {
                    this.lblTJYZ10.Text = sar[k].Replace("JZ10|", "") + "：";
                }
            }
        }

        /// <summary>
        /// Returns 2 decimal places by default, and 5 when the factor's JJFS value is "JJ". A
        /// factor id not found in the factor table keeps 2.
        /// </summary>
        private int GetXSWS(string sYZID)
        {
            int iXSWS = 2;
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TsQuery = new SqlBuilder(Db);
            TsQuery.Clear();
            TsQuery.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            TsQuery.Add("  from XLXSTZYZ");
            TsQuery.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='C' ");
            TsQuery.Add(" and XLXSTZYZ_YZID = :pYZID ");

            TsQuery.ParamByName("pYZID").Value = sYZID;

            DataSet dst = Db.OpenDataSet(TsQuery);
            if (dst.Tables[0].Rows.Count > 0)
            {
                if (dst.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    iXSWS = 5;

            }
            return iXSWS;
        }
        #endregion
    }
}

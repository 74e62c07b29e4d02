/*
 * Code-behind for a single-record card that edits the numeric factor values stored in XLXSBJDYZZ4
 * for one JGBID and one cable model (XLXHID). The page parameter TJYZList drives it: a
 * comma-separated list whose entries begin with a slot code BJ01 to BJ20 and a bar. Each matching
 * entry labels, formats and enables one of twenty PriceFactorText boxes, and it also decides which
 * factor rows are loaded, checked and written. SingleCardBase calls the overrides through the
 * card's lifecycle: LoadRecord fills the boxes, DataLogicValid rejects a model that already has
 * rows, and the after-save step deletes and reinserts one row per listed factor. Hidden fields
 * carry JGBID, the factor ID and the previous model across postbacks, so an edit can move rows
 * from the old model to the new one.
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
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Report;
using BraraRia.N_MODEL.Data;


namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ4Info : SingleCardBase
    {
        protected gtLabel GtLabel7;
        protected gtComboBox CableModelCombo;
        protected gtLabel PriceFactorLabel1;
        protected gtNumTextBox PriceFactorText1;
        protected gtLabel PriceFactorLabel11;
        protected gtNumTextBox PriceFactorText11;
        protected gtLabel PriceFactorLabel2;
        protected gtNumTextBox PriceFactorText2;
        protected gtLabel PriceFactorLabel12;
        protected gtNumTextBox PriceFactorText12;
        protected gtLabel PriceFactorLabel3;
        protected gtNumTextBox PriceFactorText3;
        protected gtLabel PriceFactorLabel13;
        protected gtNumTextBox PriceFactorText13;
        protected gtLabel PriceFactorLabel4;
        protected gtNumTextBox PriceFactorText4;
        protected gtLabel PriceFactorLabel14;
        protected gtNumTextBox PriceFactorText14;
        protected gtLabel PriceFactorLabel5;
        protected gtNumTextBox PriceFactorText5;
        protected gtLabel PriceFactorLabel15;
        protected gtNumTextBox PriceFactorText15;
        protected gtLabel PriceFactorLabel6;
        protected gtNumTextBox PriceFactorText6;
        protected gtLabel PriceFactorLabel16;
        protected gtNumTextBox PriceFactorText16;
        protected gtLabel PriceFactorLabel7;
        protected gtNumTextBox PriceFactorText7;
        protected gtLabel PriceFactorLabel17;
        protected gtNumTextBox PriceFactorText17;
        protected gtLabel PriceFactorLabel8;
        protected gtNumTextBox PriceFactorText8;
        protected gtLabel PriceFactorLabel18;
        protected gtNumTextBox PriceFactorText18;
        protected gtLabel PriceFactorLabel9;
        protected gtNumTextBox PriceFactorText9;
        protected gtLabel PriceFactorLabel19;
        protected gtNumTextBox PriceFactorText19;
        protected gtLabel PriceFactorLabel10;
        protected gtNumTextBox PriceFactorText10;
        protected gtLabel PriceFactorLabel20;
        protected gtNumTextBox PriceFactorText20;
        protected gtLabel GtLabel5;
        /// <summary>
        /// Shows the current user's name; it is filled from tSession on new, copy and save, and is
        /// never editable.
        /// </summary>
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime MakeTimeBox;
        /// <summary>
        /// Holds tSession.UserId next to the name shown in txtWHR.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// JGBID key of the record; it comes from the XLXSBJDYZZ4_JGBID page parameter on new or
        /// copy and feeds every query and write below.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor ID used as the third key in LoadRecord on postbacks; it is set from the FirstYZID
        /// parameter on first load and again after save.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Model selected when the record was last loaded or saved. DataLogicValid compares it with
        /// the combo to detect a model change, and LoadRecord uses it as the key on postbacks.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;

        /// <summary>
        /// Entity handed to the base class through CurEntity; LoadRecord fills its Param keys, and
        /// the delete and save hooks replace its DeleteSql and UpdateSql.
        /// </summary>
        PriceFactorByModelEntity entity = new PriceFactorByModelEntity();

        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        /// <summary>
        /// SetTJYZLable runs on every request, before InitPage, so labels and decimal places follow
        /// TJYZList on postbacks too; only the FirstYZID seed waits for the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //指定本页面的编码
            UMID = 100860028;
            UMName = "按型号调报价";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight =400; PageWidth = 500;
            SetTJYZLable();
            if (!IsPostBack)
            {
                InitControls();
            }
            //基类页面初始化
            this.InitPage();
        }

        /// <summary>
        /// Registers one numeric report field per factor definition with MXBH 'BJD' and TJYS '4',
        /// in display order, before the base adds its own fields.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            #region 设置动态字段

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='4' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID "); 
            DataSet dt = DB.OpenDataSet(SQL);
            for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
            {
                // Field names take the form TZYZ_ plus the trimmed factor ID, which matches the
                // column aliases built in ReportRecordSetAdd.
                string FName = "TZYZ_" + dt.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string ShowName = dt.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZ4", FName,ShowName, "N");
            }
            
            #endregion

            base.ReportDataSetAdd();
        }
        /// <summary>
        /// Builds a one-row pivot of XLXSBJDYZZ4 for the current JGBID and selected model, with one
        /// summed column per factor definition, and registers it under the same dataset name used
        /// in ReportDataSetAdd.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            #region 设置动态报表

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SelectSQL = new SqlBuilder(DB);
            SqlBuilder SQL1 = new SqlBuilder(DB);
            SQL1.Clear();
            SQL1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQL1.Add("  from XLXSTZYZ");
            SQL1.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='4' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet DSZB = DB.OpenDataSet(SQL1);
            for (int i = 0; i < DSZB.Tables[0].Rows.Count; i++)
            { 
                // Each factor adds a comma-led column. For factor BJ03 this gives
                // ",sum(decode(XLXSBJDYZZ4_YZID, 'BJ03', XLXSBJDYZZ4_YZZ, 0)) as TZYZ_BJ03", which
                // sums only the BJ03 rows and counts every other row as 0.
                SelectSQL.Add(string.Format(",sum(decode(XLXSBJDYZZ4_YZID, '{0}', XLXSBJDYZZ4_YZZ, 0))   as TZYZ_{0}", DSZB.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The literal column 1 gives the leading commas something to follow. The key values
            // are embedded with single quotes doubled so they stay inside their string literals.
            SelectSQL.Text = "select 1" + SelectSQL.Text + " from XLXSBJDYZZ4 where XLXSBJDYZZ4_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZ4_XLXHID=  '" + CableModelCombo.SelectedValue.Trim().Replace("'", "''") + "'";


            AddUserReportSQL("XLXSBJDYZZ4", SelectSQL);

            #endregion
            base.ReportRecordSetAdd();
        }
        protected override void SetControlState()
        {
            // The name and time boxes are locked in every state, because their values are set in
            // code rather than typed.
            base.SetControlState();
            txtWHR.Enabled = false;
            MakeTimeBox.Enabled = false;
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy || this.ControlState == TControlState.Edit)
            {
                // Every slot is disabled first, so only the slots named in TJYZList end up
                // editable. An empty list leaves all twenty locked.
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox TxtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("PriceFactorText" + i);
                    TxtTJYZ.Enabled = false;

                }
                string TJYZList = PageParam.GetRTrimString("TJYZList");
                string[] myFactorList = TJYZList.Split(new char[] { ',' });
                for (int j = 0; j < myFactorList.Length; j++)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        // The zero-padded code plus a bar makes the prefix match one exact slot.
                        // Slot 3 gives "BJ03|", which matches "BJ03|Rate(%)" but not "BJ030|...".
                        string FactorId = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox TxtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("PriceFactorText" + i.ToString().Trim());
                        if (myFactorList[j].StartsWith(FactorId))
                        {
                            TxtTJYZ.Enabled = true;
                        }
                    }
                }
            }

            
        }
        protected override void LoadRecord()
        {
            // On first load the key comes from the page parameters; on postbacks it comes from the
            // hidden fields, using the old model so the stored record is found even after the
            // combo changes.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ4_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ4_JGBID"));
                entity.Param.Add("XLXSBJDYZZ4_XLXHID", PageParam.GetRTrimString("XLXSBJDYZZ4_XLXHID"));
                entity.Param.Add("XLXSBJDYZZ4_YZID", PageParam.GetRTrimString("XLXSBJDYZZ4_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ4_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ4_XLXHID", txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ4_YZID", txtYZID.Value.Trim());
            }
            base.LoadRecord();
            // Captures the model the base load just put in the combo, so later validation and the
            // update can tell whether the user changed it.
            txtOLD_XLXHID.Value = this.CableModelCombo.SelectedValue.Trim();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            SQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ",4));
            // Reads every stored factor value for this JGBID and model, and the loop copies each
            // one into its slot box.
            SQL.Add(string.Format(" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID  order by XLXSBJDYZZ{0}_YZID",4));
            SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            SQL.ParamByName("pXLXHID").Value = this.CableModelCombo.SelectedValue.Trim();

            DataSet dt = DB.OpenDataSet(SQL);
            for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
            {
                 string TJYZID =  dt.Tables[0].Rows[i][0].ToString().Trim();
                 double TJYZValue = CMISproConvert.StrToFloat(dt.Tables[0].Rows[i][1].ToString().Trim());
                 // Only factors listed in TJYZList are shown. A row with YZID BJ05 and value 1.2
                 // sets PriceFactorText5 to 1.2 when the list contains "BJ05|"; rows for other IDs
                 // are ignored.
                 if (PageParam.GetRTrimString("TJYZList").Contains(TJYZID+"|"))
                 {
                     for (int j = 1; j <= 20; j++)
                     {
                         string TJYZ_FactorId = "BJ" + j.ToString().PadLeft(2, '0');
                         gtNumTextBox TxtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("PriceFactorText" + j.ToString().Trim());
                         if (TJYZID.Equals(TJYZ_FactorId))
                            TxtTJYZ.Value = TJYZValue;
                     }
                 }
            }
        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            // A new record takes its JGBID from the page parameter and stamps the current user and
            // time.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ4_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            MakeTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // The model may be preset from XLXSBJDYZZ4_XLXHID when CLYLZDSQ is "Y". A non-empty
            // XLXHID parameter, checked second, overrides that choice.
            if (PageParam.GetRTrimString("CLYLZDSQ") == "Y")
            {
                CableModelCombo.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZ4_XLXHID");
            }
            if (!string.IsNullOrEmpty((PageParam.GetRTrimString("XLXHID"))))
            {
                CableModelCombo.SelectedValue =PageParam.GetRTrimString("XLXHID");
            }
        }

        protected override void OnCopyRecorder()
        {
            // A copy keeps the copied model but takes a fresh JGBID from the parameters and stamps
            // the current user and time.
            base.OnCopyRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ4_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            MakeTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

       
        /// <summary>
        /// Blocks saving when any listed factor already has a row for this JGBID and the selected
        /// model. It shows a message naming the factor, with "(X)" removed, and the model, and
        /// stops at the first hit.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);

            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] myFactorList = TJYZList.Split(new char[] { ',' });
            for (int j = 0; j < myFactorList.Length; j++)
            {
                // Adds and copies are always checked. Edits are checked only when the model
                // differs from txtOLD_XLXHID, so saving an unchanged model does not collide with
                // its own rows.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    SQL.Clear();
                    SQL.Add("select XLXSBJDYZZ4_XLXHID ");
                    SQL.Add("from XLXSBJDYZZ4 ");
                    SQL.Add("where XLXSBJDYZZ4_JGBID=:pJGBID and XLXSBJDYZZ4_YZID=:pYZID and XLXSBJDYZZ4_XLXHID =:pXLXHID  ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // The factor ID is the part of the entry before the first bar; "BJ02|Rate(X)"
                    // gives BJ02.
                    SQL.ParamByName("pYZID").Value = myFactorList[j].Split(new char[] { '|' })[0];
                    SQL.ParamByName("pXLXHID").Value = CableModelCombo.SelectedValue.Trim();
                    DataSet dt = DB.OpenDataSet(SQL);
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        string sXLXHID = dt.Tables[0].Rows[0]["XLXSBJDYZZ4_XLXHID"].ToString().Trim();
                        ShowMessage(string.Format("因子{0}已经维护了{1}线缆型号，不允许保存！",myFactorList[j].Replace("(X)", ""), sXLXHID));
                        return false;
                    }
                 
                }
                else
                {
                    if (!txtOLD_XLXHID.Value.Trim().Equals(this.CableModelCombo.SelectedValue.Trim()))
                    {
                        SQL.Clear();
                        SQL.Add("select XLXSBJDYZZ4_XLXHID ");
                        SQL.Add("from XLXSBJDYZZ4 ");
                        SQL.Add("where XLXSBJDYZZ4_JGBID=:pJGBID and XLXSBJDYZZ4_YZID=:pYZID and XLXSBJDYZZ4_XLXHID =:pXLXHID   ");
                        SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        SQL.ParamByName("pYZID").Value = myFactorList[j].Split(new char[] { '|' })[0];
                        SQL.ParamByName("pXLXHID").Value = this.CableModelCombo.SelectedValue.Trim();
                        DataSet dt = DB.OpenDataSet(SQL);
                        if (dt.Tables[0].Rows.Count > 0)
                        {
                            string sXLXHID = dt.Tables[0].Rows[0]["XLXSBJDYZZ4_XLXHID"].ToString().Trim();
                            ShowMessage(string.Format("因子{0}已经维护了{1}线缆型号，不允许保存！",myFactorList[j].Replace("(X)", ""), sXLXHID));
                            return false;
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Rewrites the delete so it removes this JGBID and model only for the factor IDs that
        /// TZYZBJAInfo.GetYZIDList derives from TJYZList; rows for other factors under the same key
        /// are not matched.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZ4 where XLXSBJDYZZ4_JGBID =:XLXSBJDYZZ4_JGBID and XLXSBJDYZZ4_XLXHID=:XLXSBJDYZZ4_XLXHID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ4_YZID", YZIDList);
            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;
            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The update matches on the old model (:OLD_XLXSBJDYZZ4_XLXHID) and sets the new one,
            // so an edit that changes the model moves the listed factor rows to it. It is assigned
            // only after the base check passes.
            entity.EntityTable.UpdateSql =
            @" update XLXSBJDYZZ4 
   set XLXSBJDYZZ4_JGBID = :XLXSBJDYZZ4_JGBID, XLXSBJDYZZ4_XLXHID=:XLXSBJDYZZ4_XLXHID,  XLXSBJDYZZ4_WHR= :XLXSBJDYZZ4_WHR, XLXSBJDYZZ4_WHRID = :XLXSBJDYZZ4_WHRID, XLXSBJDYZZ4_WHSJ=:XLXSBJDYZZ4_WHSJ 
 where XLXSBJDYZZ4_JGBID =:XLXSBJDYZZ4_JGBID and XLXSBJDYZZ4_XLXHID=:OLD_XLXSBJDYZZ4_XLXHID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ4_YZID", YZIDList); ;
            // The name, ID and time are refreshed before saving, so every save records the current
            // user and moment.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            MakeTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After saving, the saved model becomes the old model, and the factor key is reset, so
            // the next postback's LoadRecord finds the record just written.
            txtOLD_XLXHID.Value = CableModelCombo.SelectedValue.Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            string JGBID = txtJGBID.Value.Trim();

            string XLXHID = CableModelCombo.SelectedValue.Trim();
            TDatabase aDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder aSQL = new SqlBuilder(aDB);
            aSQL.Clear();
            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // Removes the listed factors' rows for this JGBID and current model before
            // reinserting, so each factor keeps a single current value rather than gaining
            // duplicates.
            aSQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", YZIDList), 4));
            aSQL.ParamByName("pJGBID").Value = JGBID;
            aSQL.ParamByName("pXLXHID").Value = XLXHID;
            aDB.ExecSQL(aSQL);


            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] myFactorList = TJYZList.Split(new char[] { ',' });
            // One timestamp is taken for the whole batch, so every inserted row carries the same
            // WHSJ.
            DateTime WHSJ = DateTime.Now;
            for (int j = 0; j < myFactorList.Length; j++)
            {
                aSQL.Clear();
                aSQL.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XLXHID, XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 4));
                aSQL.Add(string.Format(" values(:pJGBID,:XLXHID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)", new object[] { }));
                aSQL.ParamByName("pJGBID").Value = JGBID;
                aSQL.ParamByName("XLXHID").Value = XLXHID;
                aSQL.ParamByName("pWHR").Value = tSession.UserName;
                aSQL.ParamByName("pWHRID").Value = tSession.UserId;
                aSQL.ParamByName("pWHSJ").Value = WHSJ;
                // Only entries that match a slot insert a row, using that box's value and the
                // bar-trimmed code. With "BJ01|A(%),BJ12|B(X)", rows BJ01 and BJ12 are written
                // from PriceFactorText1 and PriceFactorText12.
                for (int i = 1; i <= 20; i++)
                {
                    string TJYZID = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox TxtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("PriceFactorText" + i.ToString().Trim());
                    if (myFactorList[j].StartsWith(TJYZID))
                    {
                        aSQL.ParamByName("pYZID").Value = TJYZID.TrimEnd(new char[] { '|' });
                        aSQL.ParamByName("pYZZ").Value = TxtTJYZ.Value;
                        aDB.ExecSQL(aSQL);

                    }
                }

            }

            return base.Master_AfterSaveAction(sender, e);
        }
        protected override void SetComboxItems()
        {
            // Lists models whose TYBZ is not 'Y' (a null counts as 'N'), using the model ID as
            // both value and text, in ID order.
            TComboBox.SetComboBox("DBERP", CableModelCombo, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            base.SetComboxItems();
        }
       
        #region 自定义


        /// <summary>
        /// Seeds the factor key from FirstYZID, which LoadRecord reads on postbacks.
        /// </summary>
        private void InitControls()
        {
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }
        /// <summary>
        /// Labels each listed slot with its entry text and sets the decimal places from the entry's
        /// suffix. Slots not in the list keep their markup labels.
        /// </summary>
        private void SetTJYZLable()
        {
            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] myFactorList = TJYZList.Split(new char[] { ',' });
            for (int j = 0; j < myFactorList.Length; j++)
            {
                for (int i = 1; i <= 20; i++)
                {
                    string FactorId = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox TxtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("PriceFactorText" + i.ToString().Trim());
                    gtLabel LblTJYZ = (gtLabel)Master.ContentFormControl.FindControl("PriceFactorLabel" + i.ToString().Trim());
                    if (myFactorList[j].StartsWith(FactorId))
                    {
                        // The label text is the entry minus its slot prefix and any "(X)",
                        // followed by a full-width colon. "BJ02|Rate(X)" becomes "Rate：", while a
                        // "(%)" suffix stays visible.
                        string TJYZ = myFactorList[j].Replace(FactorId,"").Replace("(X)","") + "：";
                        LblTJYZ.Text = TJYZ;
                        // The suffix sets precision: "(%)" and "(元)" give 2 decimals, "(X)" gives
                        // 4, and any other suffix leaves the box's own setting.
                        if (myFactorList[j].EndsWith("(%)") ||myFactorList[j].EndsWith("(元)"))
                        {
                            TxtTJYZ.DecimalPlaces = 2;
                        }
                        else if (myFactorList[j].EndsWith("(X)"))
                        {
                            TxtTJYZ.DecimalPlaces = 4;
                        }
                    }
                }

            }
        }



        #endregion
    }



    /// <summary>
    /// Named query that only declares its filter and sort field codes with their captions.
    /// </summary>
    public class SalesPersonQuery : TBaseNamedQuery
    {
        /// <summary>
        /// Registers nine codes: sort mode, disabled flag, sales region, sales department,
        /// salesperson code, name, superior's code, superior's name and user.
        /// </summary>
        public SalesPersonQuery()
        {
            AddFieldDefs("PXFS", "排序方式");
            AddFieldDefs("SFTY", "是否停用");
            AddFieldDefs("XSQY", "销售区域");
            AddFieldDefs("BMID", "销售部门");
            AddFieldDefs("XSYBM", "销售员编码");
            AddFieldDefs("XSYXM", "姓名");
            AddFieldDefs("SJXSYBM", "上级销售员编码");
            AddFieldDefs("SJXSYXM", "上级销售员姓名");
            AddFieldDefs("GH", "用户");
        }
    }
}

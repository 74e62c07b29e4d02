/*
 * Edits, for one price table (JGBID) and one key of model, spec, standard and voltage level, the
 * values of up to twenty price-adjustment factors BJ01 to BJ20 named by the TJYZList page
 * parameter, and feeds a pivoted report of them. TJYZList is a comma list of entries such as
 * "BJ03|name(元)"; the two-digit BJnn prefix ties an entry to the txtTJYZnn and lblTJYZnn controls,
 * and labelling, enabling, loading and saving all walk the list the same way. The OLD_ hidden
 * fields hold the key the record was loaded or last saved with, so an edit that changes the key
 * can still reach the stored rows. Saving validates, lets the base class write the entity, then
 * deletes and reinserts one value row per page factor under the new key.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJAInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        /// <summary>
        /// Entity whose Param values LoadRecord fills to select the record, and whose delete and
        /// update SQL the BeforeDelete and BeforeSave hooks replace.
        /// </summary>
        private TZYZBJ_YZZA entity = new TZYZBJ_YZZA();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860041;
            this.UMName = "按型号规格电压等级标准调报价";
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            this.PageHeight = 400;
            this.PageWidth = 500;
            // SetTJYZLable runs on every request, before InitPage, while InitControls runs only on
            // the first request, so txtYZID keeps its posted value afterwards.
            SetTJYZLable();

            if (!Page.IsPostBack) InitControls();
            InitPage();
        }
        /// <summary>
        /// Master页面类型
        /// </summary>
        public N_MODEL.Page.MasterSingleCard Master
        {
            // Casts the page's master to the single-card master; a page on another master type
            // throws InvalidCastException here, and every FindControl lookup of the factor
            // controls goes through its ContentFormControl.
            get { return (N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }
        protected override void ReportDataSetAdd()
        {
            // Declares one report field per factor of model BJD with TJYS 'A', named TZYZ_ plus
            // the trimmed factor id and captioned with its name, in XSXH then id order; these
            // names match the column aliases that ReportRecordSetAdd builds.
            TDatabase MyDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(MyDatabase);
            MySQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='A' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet dsTZYZ = MyDatabase.OpenDataSet(MySQL);
            for (int i = 0; i < dsTZYZ.Tables[0].Rows.Count; i++)
            {
                string yzid = "TZYZ_" + dsTZYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string yzmc = dsTZYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZA", yzid, yzmc, "N");
            }

            // The base call comes after the factor fields are added.
            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase MyDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL1 = new SqlBuilder(MyDatabase);
            SqlBuilder mySQL = new SqlBuilder(MyDatabase);
            mySQL.Clear();
            mySQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            mySQL.Add("  from XLXSTZYZ");
            mySQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='A' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsTZYZ = MyDatabase.OpenDataSet(mySQL);
            // Each factor adds one pivot column: for ids BJ01 and BJ02 the text becomes
            // ",sum(decode(XLXSBJDYZZA_YZID, 'BJ01', XLXSBJDYZZA_YZZ, 0)) as TZYZ_BJ01,sum(...) as
            // TZYZ_BJ02", summing that factor's value over the key's rows and 0 for every other
            // factor.
            for (int i = 0; i < dsTZYZ.Tables[0].Rows.Count; i++)
            {
                //生成因子字段（动态字段）
                MySQL1.Add(string.Format(",sum(decode(XLXSBJDYZZA_YZID, '{0}', XLXSBJDYZZA_YZZ, 0)) as TZYZ_{0}", dsTZYZ.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading "select 1" absorbs the comma each pivot column starts with, so with no
            // factors the query is just "select 1 from ...". Each key value is trimmed and has its
            // single quotes doubled before it goes inside a quoted literal, and the filter uses
            // the key the controls show, not the OLD_ one.
            MySQL1.Text = "select 1" + MySQL1.Text + " from XLXSBJDYZZA where XLXSBJDYZZA_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZA_XLXHID = '" + cbxXLXHID.SelectedValue.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZA_XLGGID = '" + txtXLGGID.Text.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZA_XLBZID = '" + cbxXLBZID.SelectedValue.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZA_DYDJID = '" + cbxDYDJID.SelectedValue.Trim().Replace("'", "''") + "'";
            // Registered under the same dataset name XLXSBJDYZZA that ReportDataSetAdd used for
            // its fields.
            AddUserReportSQL("XLXSBJDYZZA", MySQL1);

            base.ReportRecordSetAdd();
        }
        protected override void SetControlState()
        {
            base.SetControlState();
            // Maintainer name and time are read-only in every state; OnNewRecorder, OnCopyRecorder
            // and BeforeSave fill them.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            // Factor boxes change only in Add, Copy and Edit; in other states they keep what
            // base.SetControlState set.
            if (ControlState == TControlState.Add ||
                ControlState == TControlState.Copy ||
                ControlState == TControlState.Edit)
            {
                //将默认文本框设置为禁用
                for (int i = 1; i <= 20; i++)
                {
                    // All twenty boxes are disabled first and the list re-enables its own; this
                    // relies on txtTJYZ1 to txtTJYZ20 all existing as gtNumTextBox, as the
                    // designer declares.
                    gtNumTextBox txtTZYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    txtTZYZ.Enabled = false;
                }

                //将需要输入的因子文本框设置为可用
                string sTJYZList = PageParam.GetRTrimString("TJYZList");
                string[] TJYZList;
                TJYZList = sTJYZList.Split(',');
                for (int i = 0; i < TJYZList.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // Only the exact two-digit prefix plus '|' enables a box: "BJ07|..."
                        // enables txtTJYZ7, while "BJ7|..." or an id outside 01 to 20 enables
                        // none, and the '|' keeps BJ01 from matching an entry starting "BJ010|".
                        string sTJYZ = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txtTZYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (TJYZList[i].StartsWith(sTJYZ))
                        {
                            txtTZYZ.Enabled = true;
                        }
                    }
                }
            }
        }
        protected override void LoadRecord()
        {
            // On the first request the key comes from page parameters; on postbacks it comes from
            // the OLD_ hidden fields, the key last loaded or saved, so a changed but unsaved key
            // in the controls does not change which record loads.
            if (!Page.IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZA_JGBID", PageParam.GetRTrimString("XLXSBJDYZZA_JGBID"));
                // Blank key parts become a single space, the same substitution the inserts and
                // duplicate checks use, so a blank part still matches what was stored.
                entity.Param.Add("XLXSBJDYZZA_XLXHID", PageParam.GetRTrimString("XLXSBJDYZZA_XLXHID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZA_XLXHID"));
                entity.Param.Add("XLXSBJDYZZA_XLGGID", PageParam.GetRTrimString("XLXSBJDYZZA_XLGGID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZA_XLGGID"));
                entity.Param.Add("XLXSBJDYZZA_XLBZID", PageParam.GetRTrimString("XLXSBJDYZZA_XLBZID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZA_XLBZID"));
                entity.Param.Add("XLXSBJDYZZA_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZA_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZA_DYDJID"));
                entity.Param.Add("XLXSBJDYZZA_YZID", PageParam.GetRTrimString("XLXSBJDYZZA_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZA_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZA_XLXHID", txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZA_XLGGID", txtOLD_XLGGID.Value.Trim().Equals("") ? " " : txtOLD_XLGGID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZA_XLBZID", txtOLD_XLBZID.Value.Trim().Equals("") ? " " : txtOLD_XLBZID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZA_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZA_YZID", txtYZID.Value.Trim());
            }
            base.LoadRecord();
            // Snapshot of the key the controls now show; DataLogicValid's edit check and the next
            // postback's LoadRecord read it back from the OLD_ fields.
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            TDatabase MyDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(MyDatabase);

            MySQL.Clear();
            // The argument 'A' fills every {0}, so the table is XLXSBJDYZZA, the same table the
            // report, update and reinsert use.
            MySQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 'A'));
            MySQL.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID  ", 'A'));
            MySQL.Add(string.Format("     and XLXSBJDYZZ{0}_XLGGID=:pXLGGID and XLXSBJDYZZ{0}_XLBZID=:pXLBZID  ", 'A'));
            MySQL.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID ", 'A'));
            MySQL.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", 'A'));

            // Parameters use the key the controls hold after base.LoadRecord, with the
            // single-space substitution for blank parts.
            MySQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            MySQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            MySQL.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            MySQL.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
            MySQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            DataSet myDataSet = MyDatabase.OpenDataSet(MySQL);
            for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
            {
                string yzid = myDataSet.Tables[0].Rows[i][0].ToString().Trim();
                double yzz = CMISproConvert.StrToFloat(myDataSet.Tables[0].Rows[i][1].ToString().Trim());

                // A row is shown only when its id appears in TJYZList followed by '|', and then
                // only in the box with the same BJnn number: a row BJ05 with value 1.25 and
                // "BJ05|..." in the list sets txtTJYZ5 to 1.25, while an id outside BJ01 to BJ20
                // reaches no box.
                if (PageParam.GetRTrimString("TJYZList").Contains(yzid + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string sTJYZ = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txtTZYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (yzid.Equals(sTJYZ)) txtTZYZ.Value = yzz;
                    }
                }
            }
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record takes its price table from the page parameter and is stamped with the
            // current user and time.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZA_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            // When YCLQDCXWSZ is "Y" the four key controls are preset from the caller's key; a
            // non-empty XLXHID parameter then overrides the model.
            if (PageParam.GetRTrimString("YCLQDCXWSZ") == "Y")
            {
                this.cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZA_XLXHID");
                this.txtXLGGID.Text = PageParam.GetRTrimString("XLXSBJDYZZA_XLGGID");
                this.cbxXLBZID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZA_XLBZID");
                this.cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZA_DYDJID");
            }

            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // Like a new record, a copy takes the price table from the page parameter and gets a
            // fresh maintainer stamp; other controls stay as base.OnCopyRecorder left them.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZA_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

        }
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            // Option XLJGU007 picks the characters a spec may not contain: 'A' rejects '*', 'x'
            // and 'X', 'B' rejects '×', 'x' and 'X', and any other value skips the check.
            string QZ = GetOption(102579000, "XLJGU007");
            if (QZ.Equals("A"))
            {
                if (txtXLGGID.Text.Contains("*") || txtXLGGID.Text.Contains("x") || txtXLGGID.Text.Contains("X"))
                {
                    ShowMessage("规格中出现*、x、X，不允许保存！");
                    return false;
                }
            }
            else if (QZ.Equals("B"))
            {
                if (txtXLGGID.Text.Contains("×") || txtXLGGID.Text.Contains("x") || txtXLGGID.Text.Contains("X"))
                {
                    ShowMessage("规格中出现×、x、X，不允许保存！");
                    return false;
                }
            }

            //型号
            if (this.cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                // The four key parts are checked in the order model, spec, standard, voltage
                // level, and the first empty one ends validation.
                ShowMessage("型号不允许为空！");
                return false;
            }
            //规格
            if (this.txtXLGGID.Text.Trim().Equals(""))
            {
                ShowMessage("规格不允许为空！");
                return false;
            }
            //标准类型
            if (this.cbxXLBZID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("标准不允许为空！");
                return false;
            }
            //电压等级
            if (this.cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("电压等级不允许为空！");
                return false;
            }

            TDatabase MyDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(MyDatabase);
            string[] TJYZList;
            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            TJYZList = sTJYZList.Split(',');
            // Each TJYZList entry is checked by its part before '|', including ids outside BJ01 to
            // BJ20; the first conflict ends validation. An empty list still runs one lookup with
            // an empty factor id.
            for (int i = 0; i < TJYZList.Length; i++)
            {
                // Add and Copy reject any stored row of the same price table and factor that
                // already has the new key.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    MySQL.Clear();
                    MySQL.Add("select XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID, XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID ");
                    MySQL.Add("from XLXSBJDYZZA ");
                    MySQL.Add("where XLXSBJDYZZA_JGBID=:pJGBID and XLXSBJDYZZA_YZID=:pYZID ");
                    MySQL.Add(" and XLXSBJDYZZA_XLXHID=:pXLXHID and XLXSBJDYZZA_XLGGID=:pXLGGID ");
                    MySQL.Add(" and XLXSBJDYZZA_XLBZID=:pXLBZID  ");
                    MySQL.Add(" and XLXSBJDYZZA_DYDJID=:pDYDJID ");
                    MySQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    MySQL.ParamByName("pYZID").Value = TJYZList[i].Split('|')[0];
                    MySQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
                    MySQL.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
                    MySQL.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
                    MySQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

                    DataSet ds = MyDatabase.OpenDataSet(MySQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // GetXLBZIDMC turns the stored standard id into "id|name" for the message.
                        string strRecord = " 型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZA_XLXHID"].ToString().Trim()
                                         + "，规格：" + ds.Tables[0].Rows[0]["XLXSBJDYZZA_XLGGID"].ToString().Trim()
                                         + "，标准：" + GetXLBZIDMC(ds.Tables[0].Rows[0]["XLXSBJDYZZA_XLBZID"].ToString().Trim())
                                         + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZA_DYDJID"].ToString().Trim()
                                         + "";
                        // The message shows the whole entry with "(X)" removed, so its BJnn|
                        // prefix stays visible.
                        ShowMessage(string.Format("因子{0}已经存在【{1}】的记录，不允许保存！", TJYZList[i].Replace("(X)", ""), strRecord));
                        return false;
                    }
                }
                else
                {
                    MySQL.Clear();
                    MySQL.Add("select XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID, XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID ");
                    MySQL.Add("from XLXSBJDYZZA ");
                    MySQL.Add("where XLXSBJDYZZA_JGBID=:pJGBID and XLXSBJDYZZA_YZID=:pYZID ");
                    // Edit mode looks only for rows that differ from the old key in at least one part
                    // and equal the new key in all four. Keeping an existing key finds nothing.
                    MySQL.Add(" and not (XLXSBJDYZZA_XLXHID = :pOLDXLXHID and XLXSBJDYZZA_XLGGID = :pOLDXLGGID ");
                    MySQL.Add(" and XLXSBJDYZZA_XLBZID = :pOLDXLBZID and XLXSBJDYZZA_DYDJID = :pOLDDYDJID) ");
                    MySQL.Add(" and XLXSBJDYZZA_XLXHID = :pXLXHID and XLXSBJDYZZA_XLGGID = :pXLGGID ");
                    MySQL.Add(" and XLXSBJDYZZA_XLBZID = :pXLBZID  ");
                    MySQL.Add(" and XLXSBJDYZZA_DYDJID = :pDYDJID ");
                    MySQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    MySQL.ParamByName("pYZID").Value = TJYZList[i].Split('|')[0];
                    MySQL.ParamByName("pOLDXLXHID").Value = txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim();
                    MySQL.ParamByName("pOLDXLGGID").Value = txtOLD_XLGGID.Value.Trim().Equals("") ? " " : txtOLD_XLGGID.Value.Trim();
                    MySQL.ParamByName("pOLDXLBZID").Value = txtOLD_XLBZID.Value.Trim().Equals("") ? " " : txtOLD_XLBZID.Value.Trim();
                    MySQL.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();
                    MySQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    MySQL.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
                    MySQL.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
                    MySQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

                    DataSet ds = MyDatabase.OpenDataSet(MySQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string strRecord = " 型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZA_XLXHID"].ToString().Trim()
                                         + "，规格：" + ds.Tables[0].Rows[0]["XLXSBJDYZZA_XLGGID"].ToString().Trim()
                                         + "，标准：" + GetXLBZIDMC(ds.Tables[0].Rows[0]["XLXSBJDYZZA_XLBZID"].ToString().Trim())
                                         + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZA_DYDJID"].ToString().Trim()
                                         + "";
                        ShowMessage(string.Format("因子{0}已经存在【{1}】的记录，不允许保存！", TJYZList[i].Replace("(X)", ""), strRecord));
                        return false;
                    }
                }
            }
            // Reached only when no entry conflicts.
            return true;
        }
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // Delete is narrowed to the same key and to the page's BJ factors, such as
            // "BJ01,BJ03", through the condition GetWhereEqual builds, so other factors of the key
            // are left in place.
            string sYZID = GetPageYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID =:XLXSBJDYZZA_JGBID"
                                         + " and XLXSBJDYZZA_XLXHID=:XLXSBJDYZZA_XLXHID and XLXSBJDYZZA_XLGGID=:XLXSBJDYZZA_XLGGID"
                                         + " and XLXSBJDYZZA_DYDJID=:XLXSBJDYZZA_DYDJID and XLXSBJDYZZA_XLBZID=:XLXSBJDYZZA_XLBZID and "
                                         + CMISproDataBase.GetWhereEqual("XLXSBJDYZZA_YZID", sYZID);
            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The base check runs first; if it fails the SQL and stamps below are not touched.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            string sYZID = GetPageYZIDList(PageParam.GetRTrimString("TJYZList"));

            // The update moves matched rows to the new key: its where clause uses the OLD_ key
            // parameters and the page's factor ids, its set clause the new key, and a null value
            // is stored as 0 through isnull.
            entity.EntityTable.UpdateSql = " update XLXSBJDYZZA"
                                        + "  set XLXSBJDYZZA_JGBID = :XLXSBJDYZZA_JGBID, "
                                        + " XLXSBJDYZZA_XLXHID=:XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID=:XLXSBJDYZZA_XLGGID,  "
                                        + " XLXSBJDYZZA_DYDJID =:XLXSBJDYZZA_DYDJID, XLXSBJDYZZA_XLBZID=:XLXSBJDYZZA_XLBZID,"
                                        + "XLXSBJDYZZA_TJDH=:XLXSBJDYZZA_TJDH, XLXSBJDYZZA_YZZ=isnull(:XLXSBJDYZZA_YZZ,0), "
                                        + " XLXSBJDYZZA_WHR=:XLXSBJDYZZA_WHR,"
                                        + " XLXSBJDYZZA_WHRID=:XLXSBJDYZZA_WHRID,"
                                        + " XLXSBJDYZZA_WHSJ=:XLXSBJDYZZA_WHSJ "
                                        + " where XLXSBJDYZZA_JGBID =:XLXSBJDYZZA_JGBID"
                                        + " and XLXSBJDYZZA_XLXHID =:OLD_XLXSBJDYZZA_XLXHID and XLXSBJDYZZA_XLGGID=:OLD_XLXSBJDYZZA_XLGGID "
                                        + " and XLXSBJDYZZA_DYDJID =:OLD_XLXSBJDYZZA_DYDJID and XLXSBJDYZZA_XLBZID=:OLD_XLXSBJDYZZA_XLBZID and "
                                        + CMISproDataBase.GetWhereEqual("XLXSBJDYZZA_YZID", sYZID);

            // The maintainer controls are refreshed with the current user and time on every save.
            txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save the new key becomes the OLD_ key, so a further edit on this page
            // updates and checks against what was just stored; txtYZID goes back to FirstYZID.
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            // Blank key parts become a single space, matching the load and validation queries.
            string sJGBID = txtJGBID.Value.Trim();
            string sXLXHID = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            string sXLGGID = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            string sXLBZID = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            TDatabase MyDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(MyDatabase);
            //保存时，先删除因子记录再插入
            MySQL.Clear();
            string sYZID = GetPageYZIDList(PageParam.GetRTrimString("TJYZList"));
            // Only rows of the new key whose factor id is in the page's BJ list are removed, so
            // factors of the same key that this page does not carry are kept.
            MySQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID and XLXSBJDYZZ{0}_XLGGID=:pXLGGID  and XLXSBJDYZZ{0}_XLBZID=:pXLBZID and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", sYZID), 'A'));
            MySQL.ParamByName("pJGBID").Value = sJGBID;
            MySQL.ParamByName("pXLXHID").Value = sXLXHID;
            MySQL.ParamByName("pXLGGID").Value = sXLGGID;
            MySQL.ParamByName("pXLBZID").Value = sXLBZID;
            MySQL.ParamByName("pDYDJID").Value = sDYDJID;
            MyDatabase.ExecSQL(MySQL);

            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] TJYZList = sTJYZList.Split(',');
            // One timestamp for the whole loop, so every reinserted row gets the same maintenance
            // time.
            DateTime myTime = DateTime.Now;
            for (int i = 0; i < TJYZList.Length; i++)
            {
                MySQL.Clear();
                MySQL.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XLXHID, XLXSBJDYZZ{0}_XLGGID,XLXSBJDYZZ{0}_XLBZID,XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_TJDH, ", 'A'));
                MySQL.Add(string.Format("                         XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 'A'));
                MySQL.Add(string.Format(" values(:pJGBID,:pXLXHID, :pXLGGID, :pXLBZID,:pDYDJID,:pTJDH,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                MySQL.ParamByName("pJGBID").Value = sJGBID;
                MySQL.ParamByName("pXLXHID").Value = sXLXHID;
                MySQL.ParamByName("pXLGGID").Value = sXLGGID;
                MySQL.ParamByName("pXLBZID").Value = sXLBZID;
                MySQL.ParamByName("pDYDJID").Value = sDYDJID;
                MySQL.ParamByName("pTJDH").Value = txtTJDH.Text.Trim();
                MySQL.ParamByName("pWHR").Value = tSession.UserName;
                MySQL.ParamByName("pWHRID").Value = tSession.UserId;
                MySQL.ParamByName("pWHSJ").Value = myTime;

                // Each entry inserts at most one row: for "BJ07|..." only j = 7 matches, writing
                // factor BJ07 with the value of txtTJYZ7, and entries with any other id insert
                // nothing.
                for (int j = 1; j <= 20; j++)
                {
                    string sTJYZ = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txtTZYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (TJYZList[i].StartsWith(sTJYZ))
                    {
                        // TrimEnd('|') turns the matched prefix back into the bare id, "BJ07|"
                        // into "BJ07".
                        MySQL.ParamByName("pYZID").Value = sTJYZ.TrimEnd('|');
                        MySQL.ParamByName("pYZZ").Value = txtTZYZ.Value;
                        MyDatabase.ExecSQL(MySQL);
                    }
                }
            }

            // sXLGGID holds a single space when the spec is blank, so the Trim test is what skips
            // the spec-history sync in that case.
            if (!string.IsNullOrEmpty(sXLGGID) && !sXLGGID.Trim().Equals(""))
            {
                XLBJDUtils.SyncSpecHistoryOne(MyDatabase, sXLGGID, this.tSession);
            }

            // The base after-save step runs last, after the factor rows are rewritten.
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            // Models exclude rows with XLXHB_TYBZ 'Y', with null treated as 'N', and show the id
            // as their text; standards are limited to ids shorter than 10 characters and ordered
            // by XLBZ_PX; voltage levels are distinct and filtered like models.
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 and len(XLBZ_XLBZID) < 10 order by XLBZ_PX,XLBZ_XLBZID ", false);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", false);
            base.SetComboxItems();
        }

        private void InitControls()
        {
            // Set only on the first request; LoadRecord reads it back on postbacks and the
            // after-save step resets it.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        //设置调价因子的标签
        private void SetTJYZLable()
        {
            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] TJYZList;
            TJYZList = sTJYZList.Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string sTJYZ = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txtTZYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lblTJYZ = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());

                    if (TJYZList[i].StartsWith(sTJYZ))
                    {
                        // Only "(X)" is removed, so "(%)" and "(元)" stay in the label:
                        // "BJ02|name(X)" gives "name：" and "BJ03|name(%)" gives "name(%)：".
                        string sLabelValue = TJYZList[i].Replace(sTJYZ, "").Replace("(X)", "") + "：";

                        lblTJYZ.Text = sLabelValue;
                        // "(%)" or "(元)" take their decimal places from option BJU056 through
                        // int.Parse, which throws if that option is not an integer; "(X)" gives 4;
                        // any other suffix leaves the box's own setting.
                        if (TJYZList[i].EndsWith("(%)") || TJYZList[i].EndsWith("(元)"))
                        {
                            txtTZYZ.DecimalPlaces = int.Parse(GetOption(this.UMID, "BJU056"));
                        }
                        else if (TJYZList[i].EndsWith("(X)"))
                        {
                            txtTZYZ.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }

        private string GetXLBZIDMC(string sXLBZID)
        {
            // Returns "id|name"; an unknown id gives "id|", and an empty id returns just the
            // looked-up name, or "" when no row is found.
            string sXLBZIDMC = "";
            TDatabase MyDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(MyDatabase);
            MySQL.Clear();
            MySQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 and XLBZ_XLBZID =:pXLBZ_XLBZID order by XLBZ_XLBZID ");
            MySQL.ParamByName("pXLBZ_XLBZID").Value = sXLBZID;
            DataSet ds = MyDatabase.OpenDataSet(MySQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sXLBZIDMC = ds.Tables[0].Rows[0]["XLBZ_XLBZLXMC"].ToString().Trim();
            }
            if (!sXLBZID.Equals("")) sXLBZIDMC = sXLBZID + "|" + sXLBZIDMC;
            return sXLBZIDMC;
        }

        /// <summary>
        /// 获取调价因子列表
        /// </summary>
        /// <param name="sTJYZList">调价因子列表</param>
        /// <returns></returns>
        public static string GetYZIDList(string sTJYZList)
        {
            // Returns the part before '|' of every entry, comma-joined in list order:
            // "BJ01|a,XX|b" gives "BJ01,XX". Duplicates are kept and an empty list gives "".
            string sYZIDList = "";
            string[] TJYZList;
            string sTimeTypeID = sTJYZList;
            TJYZList = sTimeTypeID.Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                if (!sYZIDList.Equals("")) sYZIDList += ",";
                sYZIDList = sYZIDList + TJYZList[i].Split('|')[0];
            }
            return sYZIDList;
        }

        //获取本页面维护的调价因子（BJ01～BJ20）列表
        private static string GetPageYZIDList(string sTJYZList)
        {
            // Keeps only ids equal to BJ01 through BJ20, in list order and with duplicates:
            // "BJ01|a,XX|b,BJ12|c" gives "BJ01,BJ12". The result filters the delete, update and
            // reinsert steps; an empty result is still passed on to GetWhereEqual.
            string sYZIDList = "";
            string[] TJYZList = sTJYZList.Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                string sYZID = TJYZList[i].Split('|')[0];
                for (int j = 1; j <= 20; j++)
                {
                    if (sYZID.Equals("BJ" + j.ToString().PadLeft(2, '0')))
                    {
                        if (!sYZIDList.Equals("")) sYZIDList += ",";
                        sYZIDList += sYZID;
                        break;
                    }
                }
            }
            return sYZIDList;
        }
    }
}

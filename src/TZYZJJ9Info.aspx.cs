/*
 * Edits the price adjustment factors held in XLXSJGBYZZ9 for one price table, model, spec and
 * voltage level, where each factor is its own row and up to ten numbered boxes show the values.
 * The page parameter TJYZList is a comma-separated list of entries such as "JZ03|name", and it
 * decides which boxes get labels, become editable, are loaded and are written. LoadRecord copies
 * the loaded key into hidden OLD fields, which the duplicate check and the update's where clause
 * compare against, and Master_AfterSaveAction refreshes them. Saving first sets an update that
 * moves the rows from the old key to the form's key, then deletes and reinserts one row per listed
 * factor. Blank spec and voltage are stored as a single space, so each query swaps empty text for
 * " " before it compares.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Rule;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ9Info : SingleCardBase
    {
        protected gtLabel GtLabel7;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel8;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel2;
        protected gtTextBox txtXXJGID;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtZXJMSX;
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
        protected gtLabel GtLabel3;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Price table id, set from the XLXSJGBYZZ9_JGBID page parameter on new or copy; it is part
        /// of every key in the queries below.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor id that LoadRecord passes on postbacks; it starts as FirstYZID and is reset to it
        /// after each save.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Hold the key as it was last loaded or saved, with blank spec or voltage kept as " ", so
        /// the stored rows can still be found after the user edits the model, spec or voltage.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_XXJGID;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
        /// <summary>
        /// Shared with the base as CurEntity; LoadRecord fills its Param, and the before-delete and
        /// before-save steps set its delete and update statements.
        /// </summary>
        private PriceFactor entity = new PriceFactor();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860160;
            UMName = "按型号规格电压调表价";
            CurMaster = Master;
            CurEntity = entity;
            
            PageHeight = 450;
            PageWidth = 500;
            //初始化调因子名称
            SetTJYZLable();

            if (!IsPostBack)
            {
                //初始化
                InitControls();
            }
            InitPage();
        }
        protected override void ReportDataSetAdd()
        {
            //获取电压单价因子
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dbERP);
            // Only factor definitions with MXBH 'JZJ' and TJYS '9' become report columns, in
            // display order and then by id.
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='9' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet yzDS = dbERP.OpenDataSet(SQL);
            for (int i = 0; i < yzDS.Tables[0].Rows.Count; i++)
            {
                string fieldName = "TZYZ_" + yzDS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(); //开始数字字母也当列名，特加TZYZ_
                string name = yzDS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                // Adds one numeric ("N") field per factor, named TZYZ_ plus the id and captioned
                // with its name; ReportRecordSetAdd builds columns with the same names.
                AddUserReportField("XLXSJGBYZZ9", fieldName, name, "N");
            }

            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dbERP);
            SqlBuilder SQLDT = new SqlBuilder(dbERP);
            SQLDT.Clear();
            SQLDT.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQLDT.Add("  from XLXSTZYZ");
            SQLDT.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='9' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");

            DataSet yzDS = dbERP.OpenDataSet(SQLDT);
            for (int i = 0; i < yzDS.Tables[0].Rows.Count; i++)
            {
                // Each factor becomes a pivot column: decode keeps YZZ only on that factor's row,
                // so the sum over the key's rows is its value, or 0 when the row is missing. For
                // id JZ02 this adds ",sum(decode(XLXSJGBYZZ9_YZID, 'JZ02', XLXSJGBYZZ9_YZZ, 0)) as
                // TZYZ_JZ02".
                SQL.Add(string.Format(",sum(decode(XLXSJGBYZZ9_YZID, '{0}', XLXSJGBYZZ9_YZZ, 0)) as TZYZ_{0}", yzDS.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // An empty spec is matched as the single space used for stored blanks.
            string tmpXLGGID = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();

            // The leading constant 1 lets every factor fragment begin with a comma. Quotes in the
            // key values are doubled before the values go into the string literals.
            SQL.Text = "select 1" + SQL.Text + " from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSJGBYZZ9_XLXHID = '" + cbxXLXHID.SelectedValue.Trim().Replace("'", "''") +
                "' and XLXSJGBYZZ9_XLGGID = '" + tmpXLGGID.Replace("'", "''") + "' and XLXSJGBYZZ9_DYDJID = '" + (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim()).Replace("'", "''") + "'";
            AddUserReportSQL("XLXSJGBYZZ9", SQL);

            base.ReportRecordSetAdd();
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // Maintainer and time are set only by code, in the new, copy and save steps.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                // Disable all ten boxes first, so only factors named in TJYZList end up editable.
                for (int i = 1; i <= 10; i++)
                {
                    gtNumTextBox gtnum = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    gtnum.Enabled = false;
                }

                string[] yzIDs = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < yzIDs.Length; i++)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        // The trailing "|" makes the prefix match the exact code, so entry
                        // "JZ03|name" enables txtTJYZ3 and no other box.
                        string YZName = "JZ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox gtnum = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (yzIDs[i].StartsWith(YZName))
                        {
                            gtnum.Enabled = true;
                        }
                        
                    }
                }

            }
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters. On postbacks it comes
            // from the hidden fields, whose OLD values keep the stored key even if the user has
            // changed the model, spec or voltage.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZ9_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ9_JGBID"));
                entity.Param.Add("XLXSJGBYZZ9_XLXHID", PageParam.GetRTrimString("XLXSJGBYZZ9_XLXHID"));
                // An empty spec or voltage parameter becomes " ", the stored form of a blank.
                entity.Param.Add("XLXSJGBYZZ9_XLGGID", PageParam.GetRTrimString("XLXSJGBYZZ9_XLGGID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ9_XLGGID"));
                entity.Param.Add("XLXSJGBYZZ9_DYDJID", PageParam.GetRTrimString("XLXSJGBYZZ9_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ9_DYDJID"));
                entity.Param.Add("XLXSJGBYZZ9_YZID", PageParam.GetRTrimString("XLXSJGBYZZ9_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSJGBYZZ9_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ9_XLXHID", txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ9_XLGGID", txtOLD_XLGGID.Value.Trim().Equals("") ? " " : txtOLD_XLGGID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ9_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ9_YZID", txtYZID.Value.Trim());
            }
            base.LoadRecord();

            //保存旧型号规格电压等级
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            // The OLD fields now hold the key as loaded; DataLogicValid and the update's where
            // clause use them to find the stored rows after the key is edited.
            string tmpXLGGID = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            txtOLD_XLGGID.Value = tmpXLGGID;
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            //读取其它因子值
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dbERP);
            SQL.Clear();
            // Reads all factor rows for the loaded key so the numbered boxes can be filled.
            SQL.Add(" select XLXSJGBYZZ9_YZID, XLXSJGBYZZ9_YZZ from XLXSJGBYZZ9 ");
            SQL.Add(" where   XLXSJGBYZZ9_JGBID=:pJGBID and XLXSJGBYZZ9_XLXHID=:pXLXHID and XLXSJGBYZZ9_XLGGID=:pXLGGID  ");
            SQL.Add("     and XLXSJGBYZZ9_DYDJID=:pDYDJID ");
            SQL.Add("     order by XLXSJGBYZZ9_YZID");
            SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            SQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            SQL.ParamByName("pXLGGID").Value =  tmpXLGGID;
            SQL.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
            DataSet yzDS = dbERP.OpenDataSet(SQL);
            for (int i = 0; i < yzDS.Tables[0].Rows.Count; i++)
            {
                string yzid = yzDS.Tables[0].Rows[i][0].ToString().Trim();
                double yzz = CMISproConvert.StrToFloat(yzDS.Tables[0].Rows[i][1].ToString().Trim());
                // Only factors listed in TJYZList are shown. For example, row JZ02 with YZZ 1.5
                // puts 1.5 into txtTJYZ2, and ids outside JZ01 to JZ10 are ignored.
                if (PageParam.GetRTrimString("TJYZList").Contains(yzid + "|"))
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        string tempYZID = "JZ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox gtnum = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if(yzid.Equals(tempYZID)) gtnum.Value = yzz;
                    }
                }
            }

        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record is stamped with the page's price table id and the current user and
            // time.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ9_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            //由型号规格创建
            if (PageParam.GetRTrimString("YCLQDCXWSZ").Equals("Y"))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ9_XLXHID");
                txtXLGGID.Text = PageParam.GetRTrimString("XLXSJGBYZZ9_XLGGID");
                cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ9_DYDJID");
            }
            // This runs after the block above, so a non-empty XLXHID parameter overrides any model
            // set there.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
           
            // A copy gets the same price table id and maintainer stamp as a new record.
            // DataLogicValid treats Copy like Add, so saving a copy whose key already exists is
            // refused.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ9_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        protected override bool DataLogicValid()
        {
            // Base validation must pass before the duplicate checks run.
            if (!base.DataLogicValid()) return false;

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dbERP);
            // One check runs per listed factor. The first clash stops the save with a message
            // naming the stored model, spec and voltage and the list entry.
            string[] tjYZID = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < tjYZID.Length; i++)
            {
                // For Add and Copy, any stored row with the same key and factor id is a duplicate.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    SQL.Clear();
                    SQL.Add("select XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID ");
                    SQL.Add("from XLXSJGBYZZ9 ");
                    SQL.Add("where XLXSJGBYZZ9_JGBID=:pJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                    SQL.Add(" and XLXSJGBYZZ9_XLXHID=:pXLXHID and XLXSJGBYZZ9_XLGGID=:pXLGGID and XLXSJGBYZZ9_DYDJID=:pDYDJID ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // The factor id is the part before "|"; for example, "JZ03|name" gives "JZ03".
                    SQL.ParamByName("pYZID").Value = tjYZID[i].Split('|')[0];
                    SQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    string tmpXLGGID = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
                    SQL.ParamByName("pXLGGID").Value = tmpXLGGID;
                    SQL.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());

                    DataSet dstest = dbERP.OpenDataSet(SQL);
                    if (dstest.Tables[0].Rows.Count > 0)
                    {
                        string errRecord = "（型号：" + dstest.Tables[0].Rows[0]["XLXSJGBYZZ9_XLXHID"].ToString().Trim() + "，规格：" + dstest.Tables[0].Rows[0]["XLXSJGBYZZ9_XLGGID"].ToString().Trim()
                            + "，电压等级：" + dstest.Tables[0].Rows[0]["XLXSJGBYZZ9_DYDJID"].ToString().Trim() + "）";
                        ShowMessage(string.Format("因子{1}与已有记录{0}重复，不允许保存！", errRecord, tjYZID[i]));
                        return false;
                    }
                }
                else //修改判断其他主键字段不重复情况下单键是否存在
                {
                    // The OR clause skips rows at the old key, so saving with an unchanged key
                    // always passes. A clash is found only when the key was changed to one that
                    // already has this factor.
                    SQL.Clear();
                    SQL.Add("select XLXSJGBYZZ9_XLXHID,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID ");
                    SQL.Add("from XLXSJGBYZZ9 ");
                    SQL.Add("where XLXSJGBYZZ9_JGBID=:pJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                    SQL.Add(" and (XLXSJGBYZZ9_XLXHID<>:pOLDXLXHID or XLXSJGBYZZ9_XLGGID<>:pOLDXLGGID or XLXSJGBYZZ9_DYDJID<>:pOLDDYDJID) ");
                    SQL.Add(" and XLXSJGBYZZ9_XLXHID=:pXLXHID and XLXSJGBYZZ9_XLGGID=:pXLGGID and XLXSJGBYZZ9_DYDJID=:pDYDJID ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    SQL.ParamByName("pYZID").Value = tjYZID[i].Split('|')[0];
                    SQL.ParamByName("pOLDXLXHID").Value = txtOLD_XLXHID.Value.Trim();
                    // OLD values are compared in the same blank-as-space form in which they were
                    // saved.
                    SQL.ParamByName("pOLDXLGGID").Value = txtOLD_XLGGID.Value.Trim().Equals("") ? " " : txtOLD_XLGGID.Value.Trim();
                    SQL.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();
                    SQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    string tmpXLGGID = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
                    SQL.ParamByName("pXLGGID").Value = tmpXLGGID;
                    SQL.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());

                    DataSet dstest = dbERP.OpenDataSet(SQL);
                    if (dstest.Tables[0].Rows.Count > 0)
                    {
                        string errRecord = "（型号：" + dstest.Tables[0].Rows[0]["XLXSJGBYZZ9_XLXHID"].ToString().Trim() + "，规格：" + dstest.Tables[0].Rows[0]["XLXSJGBYZZ9_XLGGID"].ToString().Trim()
                           + "，电压等级：" + dstest.Tables[0].Rows[0]["XLXSJGBYZZ9_DYDJID"].ToString().Trim() + "）";
                        ShowMessage(string.Format("因子{1}与已有记录{0}重复，不允许保存！", errRecord, tjYZID[i]));
                        return false;
                    }
                }
            }

            return true;
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The delete covers the key's rows whose factor ids are in the list built from
            // TJYZList. isnull turns a null spec or voltage into the single space used for blanks.
            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList")); ;
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID =:XLXSJGBYZZ9_JGBID "+
                " and XLXSJGBYZZ9_XLXHID=:XLXSJGBYZZ9_XLXHID and XLXSJGBYZZ9_XLGGID=isnull(:XLXSJGBYZZ9_XLGGID,' ') and XLXSJGBYZZ9_DYDJID=isnull(:XLXSJGBYZZ9_DYDJID,' ') and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", YZIDList);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Base checks must pass before the update statement is replaced.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList")); ;
            // The set clause writes the form's current key while the where clause matches the OLD_
            // key parameters, so the factor rows move to the new key when the model, spec or
            // voltage changed.
            entity.EntityTable.UpdateSql = " update XLXSJGBYZZ9 " +
                " set XLXSJGBYZZ9_JGBID = :XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_BZ=:XLXSJGBYZZ9_BZ, " +
                " XLXSJGBYZZ9_XLXHID=:XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID=isnull(:XLXSJGBYZZ9_XLGGID,' '), XLXSJGBYZZ9_DYDJID=isnull(:XLXSJGBYZZ9_DYDJID,' '),  " +
                " XLXSJGBYZZ9_YZZ=isnull(:XLXSJGBYZZ9_YZZ,0), " +
                " XLXSJGBYZZ9_WHR=:XLXSJGBYZZ9_WHR, XLXSJGBYZZ9_WHRID=:XLXSJGBYZZ9_WHRID, XLXSJGBYZZ9_WHSJ=:XLXSJGBYZZ9_WHSJ " +
                " where XLXSJGBYZZ9_JGBID =:XLXSJGBYZZ9_JGBID " +
                " and XLXSJGBYZZ9_XLXHID =:OLD_XLXSJGBYZZ9_XLXHID and XLXSJGBYZZ9_XLGGID=:OLD_XLXSJGBYZZ9_XLGGID and XLXSJGBYZZ9_DYDJID=:OLD_XLXSJGBYZZ9_DYDJID " +
                " and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", YZIDList);
            
            //状态
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //保存旧型号规格电压等级
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            // Refreshes the OLD fields to the saved key, so later postbacks load and check against
            // it.
            string tmpXLGGID = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            txtOLD_XLGGID.Value = tmpXLGGID;
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            // Resets the factor id LoadRecord uses on the next postback.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            //保存基准值
            string tempJGBID=txtJGBID.Value.Trim();
            // A blank voltage becomes " ", matching the form used for the spec in tmpXLGGID.
            string tempXLXHID=cbxXLXHID.SelectedValue.Trim();
            string tempDYDJID=cbxDYDJID.SelectedValue.Trim().Equals("")?" ":cbxDYDJID.SelectedValue.Trim();
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dbERP);
            SQL.Clear();
            string tempYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // Deleting first means the inserts below do not add to rows already stored for this
            // key and these factors.
            SQL.Add("delete from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID=:pJGBID and XLXSJGBYZZ9_XLXHID=:pXLXHID and XLXSJGBYZZ9_XLGGID=:pXLGGID and XLXSJGBYZZ9_DYDJID=:pDYDJID ");
            SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ9_YZID", tempYZIDList));
            SQL.ParamByName("pJGBID").Value = tempJGBID;
            SQL.ParamByName("pXLXHID").Value = tempXLXHID;
            SQL.ParamByName("pXLGGID").Value = tmpXLGGID;
            SQL.ParamByName("pDYDJID").Value = tempDYDJID;
            dbERP.ExecSQL(SQL);

            string[] tjYZID = PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is shared by all rows inserted in this save.
            DateTime whsj = DateTime.Now;
            for (int i = 0; i < tjYZID.Length; i++)
            {
                SQL.Clear();
                SQL.Add("insert into XLXSJGBYZZ9(XLXSJGBYZZ9_JGBID, XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID, ");
                SQL.Add("                         XLXSJGBYZZ9_YZID, XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_BZ,XLXSJGBYZZ9_WHR, XLXSJGBYZZ9_WHRID, XLXSJGBYZZ9_WHSJ)");
                SQL.Add(" values(:pJGBID,:pXLXHID, :pXLGGID, :pDYDJID, :pYZID,:pYZZ,:pBZ,:pWHR,:pWHRID,:pWHSJ)");
                SQL.ParamByName("pJGBID").Value = tempJGBID;
                SQL.ParamByName("pXLXHID").Value = tempXLXHID;
                SQL.ParamByName("pXLGGID").Value = tmpXLGGID;
                SQL.ParamByName("pDYDJID").Value = tempDYDJID;
                SQL.ParamByName("pBZ").Value = txtBZ.Text.Trim();
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = whsj;
                // Each list entry inserts at most one row. "JZ03|name" matches j = 3 and writes id
                // JZ03 with the value of txtTJYZ3, while entries outside JZ01 to JZ10 insert
                // nothing.
                for (int j = 1; j <= 10; j++)
                {
                    string YZName = "JZ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox gtnum = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (tjYZID[i].StartsWith(YZName))
                    {
                        SQL.ParamByName("pYZID").Value = YZName.TrimEnd('|');
                        SQL.ParamByName("pYZZ").Value = gtnum.Value;
                        dbERP.ExecSQL(SQL);
                    }
                }
            }

            // The base after-save step runs only once the factor rows have been rewritten.
            return base.Master_AfterSaveAction(sender, e);
        }
        protected override void SetComboxItems()
        {
            //添加型号
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            //添加电压等级
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            base.SetComboxItems();
        }
        /// <summary>
        /// 初始化赋值
        /// </summary>
        private void InitControls()
        {
            // Set only on the first request; on later postbacks LoadRecord passes this value as
            // the factor id.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// Labels the ten boxes from TJYZList: entry "JZ03|name" makes lblTJYZ3 read "name：", and
        /// boxes with no entry keep their label. Decimal places come from XLBJDUtils.JGBYZZDecimal
        /// and are set even when the list is empty, because splitting an empty string still gives
        /// one entry.
        /// </summary>
        private void SetTJYZLable()
        {
            string[] tjYZID = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < tjYZID.Length; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    string YZName = "JZ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox gtnum = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtnum.DecimalPlaces = XLBJDUtils.JGBYZZDecimal;
                    gtLabel label = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (tjYZID[i].StartsWith(YZName))
                    {
                        // Removing the "JZnn|" prefix leaves the factor name for the label.
                        string labelText = tjYZID[i].Replace(YZName, "") + "：";
                        label.Text = labelText;
                    }
                }
            }
        }
    }
}

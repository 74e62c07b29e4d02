/*
 * Edits one set of price adjustment values for a cable price table, keyed by price table id, sales
 * area, conductor material, model and core section, and stored as one XLXSJGBYZZ3 row per factor
 * id. The page parameter TJYZList, a comma-separated list of "ID|label" entries, drives everything
 * about factors JZ01–JZ10: which labels show text, which boxes can be edited, which stored values
 * are loaded and which rows are written on save. The hidden txtOLD_* fields carry the key as it
 * was last loaded or saved across postbacks. LoadRecord uses them to re-find the record, and
 * DataLogicValid uses them to leave the record's own rows out of its duplicate check. After a
 * save, all rows for the key are deleted and one row per listed factor is inserted again, while
 * the report hooks pivot those rows into TZYZ_<id> columns.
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
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-card page whose overrides supply the base class with this record's key, validation,
    /// save side effects, combo lists and report fields.
    /// </summary>
    public class TZYZJJ3Info :
        SingleCardBase
    {
        protected gtLabel GtLabel3;
        protected gtComboBox SalesAreaComboBox;
        protected gtLabel GtLabel1;
        protected gtComboBox ConductorMaterialComboBox;
        protected gtLabel GtLabel8;
        protected gtComboBox ModelComboBox;
        protected gtLabel GtLabel9;
        /// <summary>
        /// Core section is the only numeric key part; it is written unquoted into SQL text and
        /// passed as a raw value to bound parameters.
        /// </summary>
        protected gtNumTextBox CoreSectionBox;
        protected gtLabel PriceAdjustLabel1;
        /// <summary>
        /// Boxes 1–10 belong to factor ids JZ01–JZ10 by the number in the id, not by the entry's
        /// position in TJYZList.
        /// </summary>
        protected gtNumTextBox PriceAdjustBox1;
        protected gtLabel PriceAdjustLabel2;
        protected gtNumTextBox PriceAdjustBox2;
        protected gtLabel PriceAdjustLabel3;
        protected gtNumTextBox PriceAdjustBox3;
        protected gtLabel PriceAdjustLabel4;
        protected gtNumTextBox PriceAdjustBox4;
        protected gtLabel PriceAdjustLabel5;
        protected gtNumTextBox PriceAdjustBox5;
        protected gtLabel PriceAdjustLabel6;
        protected gtNumTextBox PriceAdjustBox6;
        protected gtLabel PriceAdjustLabel7;
        protected gtNumTextBox PriceAdjustBox7;
        protected gtLabel PriceAdjustLabel8;
        protected gtNumTextBox PriceAdjustBox8;
        protected gtLabel PriceAdjustLabel9;
        protected gtNumTextBox PriceAdjustBox9;
        protected gtLabel PriceAdjustLabel10;
        protected gtNumTextBox PriceAdjustBox10;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime ModifiedTimeBox;
        /// <summary>
        /// Holds the maintainer's user id; only txtWHR shows the name.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Price table id, taken from the page parameter XLXSJGBYZZ3_JGBID when a record is created
        /// or copied.
        /// </summary>
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        /// <summary>
        /// The txtOLD_* fields keep the key as it was last loaded or saved, so a later postback can
        /// still find the stored record after the user has changed the key controls.
        /// </summary>
        protected HiddenField txtOLD_XSQYID;
        protected HiddenField txtOLD_DTCLID;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_ZXJM;

        /// <summary>
        /// Before base.LoadRecord runs, its Param collection is filled with the key of the record
        /// to load.
        /// </summary>
        PriceFactorEntry entity = new PriceFactorEntry(); 

        public new MasterSingleCard Master
        {
            get { return ((MasterSingleCard)base.Master); }
        }

        /// <summary>
        /// Runs on every request. Module settings and factor labels are set each time, while the
        /// conductor-material list is filled only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860026;
            UMName = "按销售区域导体材料型号主芯截面调表价";
            this.CurMaster = Master;
            this.CurEntity = (EntityManager)entity;
            this.PageHeight = 400;//页面的高度
            PageWidth = 500;//页面的宽度

            // Labels come only from the page parameter, so they are set again before InitPage on
            // every request, postbacks included.
            SetTJYZLable();

            this.InitPage();
            if (!IsPostBack)
            {
                InitControls();
            }
        }

        /// <summary>
        /// Registers one numeric ("N") report field per factor of model JZJ with TJYS 3, in XSXH
        /// then id order, named TZYZ_&lt;id&gt;. These names must match the column aliases built in
        /// ReportRecordSetAdd.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Qry = new SqlBuilder(Db);
            Qry.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = Db.OpenDataSet(Qry);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string Name = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string DispName = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSJGBYZZ3", Name, DispName, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a one-row pivot of this record's factor values. With factors JZ01 and JZ02 the
        /// text becomes "select 1,sum(decode(XLXSJGBYZZ3_YZID,'JZ01',XLXSJGBYZZ3_YZZ,0)) as
        /// TZYZ_JZ01,sum(...'JZ02'...) as TZYZ_JZ02 from XLXSJGBYZZ3 where ...". Each decode keeps
        /// YZZ only on its own factor's row and yields 0 elsewhere, so each sum is that factor's
        /// value.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Qry = new SqlBuilder(Db);
            SqlBuilder PivotQry = new SqlBuilder(Db);

            PivotQry.Clear();
            PivotQry.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            PivotQry.Add("  from XLXSTZYZ");
            PivotQry.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='3' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet ds = Db.OpenDataSet(PivotQry);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Qry.Add(",sum(decode(XLXSJGBYZZ3_YZID, '" + ds.Tables[0].Rows[i][0].ToString().Trim() + "', XLXSJGBYZZ3_YZZ, 0)) as TZYZ_" + ds.Tables[0].Rows[i][0].ToString().Trim() + "");
            }
            // The leading "select 1" keeps the statement valid when the factor query returns no
            // rows; it then reads just "select 1 from XLXSJGBYZZ3 where ...". Core section goes in
            // unquoted as a number.
            Qry.Text = "select 1" + Qry.Text + " from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "'"
                 + " and XLXSJGBYZZ3_XSQYID='" + SalesAreaComboBox.SelectedValue.Replace("'", "''") + "'"
                 + " and XLXSJGBYZZ3_DTCLID='" + ConductorMaterialComboBox.SelectedValue.Trim().Replace("'", "''") + "'"
                 + " and XLXSJGBYZZ3_XLXHID='" + ModelComboBox.SelectedValue.Replace("'", "''") + "'"
                 + " and XLXSJGBYZZ3_ZXJM=" + CoreSectionBox.Value.ToString()+" ";

            AddUserReportSQL("XLXSJGBYZZ3", Qry);

            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// Maintainer and modified time are never editable. In Add, Copy and Edit, all ten boxes
        /// are first disabled and then only the listed factors are enabled again, so a factor
        /// missing from TJYZList cannot be typed into. In other states, the boxes keep what the
        /// base set.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtWHR.Enabled = false;
            ModifiedTimeBox.Enabled = false;

            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                PriceAdjustBox1.Enabled = false;
                PriceAdjustBox2.Enabled = false;
                PriceAdjustBox3.Enabled = false;
                PriceAdjustBox4.Enabled = false;
                PriceAdjustBox5.Enabled = false;
                PriceAdjustBox6.Enabled = false;
                PriceAdjustBox7.Enabled = false;
                PriceAdjustBox8.Enabled = false;
                PriceAdjustBox9.Enabled = false;
                PriceAdjustBox10.Enabled = false;

                // For example, TJYZList "JZ03|A,JZ07|B" enables boxes 3 and 7 only. An empty list
                // splits into one empty entry, which matches nothing and leaves all ten boxes
                // disabled.
                string[] YZArray = this.PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < YZArray.Length; i++)
                {
                    // The match is on the id plus its "|", so an entry like "JZ1|x" matches no
                    // box. Ids other than JZ01–JZ10 are ignored.
                    if (YZArray[i].StartsWith("JZ01|"))
                    {
                        PriceAdjustBox1.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ02|"))
                    {
                        PriceAdjustBox2.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ03|"))
                    {
                        PriceAdjustBox3.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ04|"))
                    {
                        PriceAdjustBox4.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ05|"))
                    {
                        PriceAdjustBox5.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ06|"))
                    {
                        PriceAdjustBox6.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ07|"))
                    {
                        PriceAdjustBox7.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ08|"))
                    {
                        PriceAdjustBox8.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ09|"))
                    {
                        PriceAdjustBox9.Enabled = true;
                    }
                    else if (YZArray[i].StartsWith("JZ10|"))
                    {
                        PriceAdjustBox10.Enabled = true;
                    }
                }
            }
        }


        /// <summary>
        /// On the first request the key comes from the page parameters. On a postback it comes from
        /// the hidden old-key fields, so the stored record is reloaded even if the user has changed
        /// the key controls. The key is then re-read from the controls and the factor values are
        /// loaded.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZ3_JGBID", this.PageParam.GetRTrimString("XLXSJGBYZZ3_JGBID"));
                // An empty sales area or model becomes a single space. Every query, check and
                // insert in this page applies the same rule, so a blank area or model is stored
                // and matched as " ".
                entity.Param.Add("XLXSJGBYZZ3_XSQYID", this.PageParam.GetRTrimString("XLXSJGBYZZ3_XSQYID").Equals("") ? " " : this.PageParam.GetRTrimString("XLXSJGBYZZ3_XSQYID"));
                entity.Param.Add("XLXSJGBYZZ3_DTCLID", this.PageParam.GetRTrimString("XLXSJGBYZZ3_DTCLID"));
                entity.Param.Add("XLXSJGBYZZ3_XLXHID", this.PageParam.GetRTrimString("XLXSJGBYZZ3_XLXHID").Equals("") ? " " : this.PageParam.GetRTrimString("XLXSJGBYZZ3_XLXHID"));
                entity.Param.Add("XLXSJGBYZZ3_ZXJM", this.PageParam.GetRTrimString("XLXSJGBYZZ3_ZXJM"));
                entity.Param.Add("XLXSJGBYZZ3_YZID", this.PageParam.GetRTrimString("XLXSJGBYZZ3_YZID"));

            }
            else
            {
                //缓存修改前的参数
                entity.Param.Add("XLXSJGBYZZ3_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ3_XSQYID", txtOLD_XSQYID.Value.Trim().Equals("") ? " " : txtOLD_XSQYID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ3_DTCLID", txtOLD_DTCLID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ3_XLXHID", txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ3_ZXJM", txtOLD_ZXJM.Value.Trim());

                // On postbacks the factor id comes from txtYZID, which Master_AfterSaveAction
                // fills from the FirstYZID page parameter.
                entity.Param.Add("XLXSJGBYZZ3_YZID", txtYZID.Value.Trim());
                
            }

            base.LoadRecord();
            
            //缓存修改前的参数
            txtOLD_XSQYID.Value = SalesAreaComboBox.SelectedValue.Trim().Equals("") ? " " : SalesAreaComboBox.SelectedValue.Trim();
            txtOLD_DTCLID.Value = ConductorMaterialComboBox.SelectedValue.Trim();
            txtOLD_XLXHID.Value = ModelComboBox.SelectedValue.Trim().Equals("") ? " " : ModelComboBox.SelectedValue.Trim();
            txtOLD_ZXJM.Value = CoreSectionBox.Value.ToString().Trim();


            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Qry = new SqlBuilder(Db);

            // Reads one row per stored factor for the key now shown. Unlike the report query, this
            // one uses bound parameters.
            Qry.Add("select XLXSJGBYZZ3_YZID, XLXSJGBYZZ3_YZZ from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:pJGBID and XLXSJGBYZZ3_XSQYID=:pXSQYID and XLXSJGBYZZ3_DTCLID=:pDTCLID ");
            Qry.Add(" and XLXSJGBYZZ3_XLXHID=:pXLXHID and XLXSJGBYZZ3_ZXJM=:pZXJM ");
            Qry.Add(" order by XLXSJGBYZZ3_YZID");

            Qry.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            Qry.ParamByName("pXSQYID").Value = SalesAreaComboBox.SelectedValue.Trim().Equals("") ? " " : SalesAreaComboBox.SelectedValue.Trim();
            Qry.ParamByName("pDTCLID").Value = ConductorMaterialComboBox.SelectedValue.Trim();
            Qry.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim().Equals("") ? " " : ModelComboBox.SelectedValue.Trim();
            Qry.ParamByName("pZXJM").Value = CoreSectionBox.Value;

            DataSet ds = Db.OpenDataSet(Qry);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string YZID = ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim();
                // The stored value is converted through its trimmed string form before it is put
                // into a box.
                double YZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZZ"].ToString().Trim());


                // Only factors present in the current TJYZList are shown. A stored row for an
                // unlisted id is skipped, and a listed factor with no row leaves its box as it
                // was. The test is a substring search on the whole list string, using the id plus
                // "|".
                if (PageParam.GetRTrimString("TJYZList").Contains(YZID+"|"))
                {
                    if (YZID.Equals("JZ01")) PriceAdjustBox1.Value = YZZ;
                    else if (YZID.Equals("JZ02")) PriceAdjustBox2.Value = YZZ;
                    else if (YZID.Equals("JZ03")) PriceAdjustBox3.Value = YZZ;
                    else if (YZID.Equals("JZ04")) PriceAdjustBox4.Value = YZZ;
                    else if (YZID.Equals("JZ05")) PriceAdjustBox5.Value = YZZ;
                    else if (YZID.Equals("JZ06")) PriceAdjustBox6.Value = YZZ;
                    else if (YZID.Equals("JZ07")) PriceAdjustBox7.Value = YZZ;
                    else if (YZID.Equals("JZ08")) PriceAdjustBox8.Value = YZZ;
                    else if (YZID.Equals("JZ09")) PriceAdjustBox9.Value = YZZ;
                    else if (YZID.Equals("JZ10")) PriceAdjustBox10.Value = YZZ;
                }
            }
        }
        /// <summary>
        /// A new record takes its price table id from the page parameter, and the current user and
        /// time are shown as maintainer.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            txtJGBID.Value = this.PageParam.GetRTrimString("XLXSJGBYZZ3_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);

        }
        /// <summary>
        /// Copy stamps the same fields as a new record, so the copy shows the current user and time
        /// as maintainer.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtJGBID.Value = this.PageParam.GetRTrimString("XLXSJGBYZZ3_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        /// <summary>
        /// Add and Copy refuse the save if any row already has the full key. Edit refuses it only
        /// when the key is taken by a row whose area, material, model or section differs from the
        /// old key. For example, editing (A, Cu, M1, 95) to section 120 is blocked if a 120 record
        /// exists, but saving with the key unchanged finds nothing, because the OR clause excludes
        /// the record's own rows.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                string databaseName = "DBERP";
                string sql = "select 1 from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID='{0}' and XLXSJGBYZZ3_XSQYID='{1}' and XLXSJGBYZZ3_DTCLID='{2}' and XLXSJGBYZZ3_XLXHID='{3}' and XLXSJGBYZZ3_ZXJM={4}";
                sql = string.Format(sql,
                    txtJGBID.Value.Trim().Replace("'", "''"),
                    (SalesAreaComboBox.SelectedValue.Trim().Equals("") ? " " : SalesAreaComboBox.SelectedValue.Trim()).Replace("'", "''"),
                    ConductorMaterialComboBox.SelectedValue.Trim().Replace("'", "''"),
                    (ModelComboBox.SelectedValue.Trim().Equals("") ? " " : ModelComboBox.SelectedValue.Trim()).Replace("'", "''"),
                    CoreSectionBox.Value);

                // ExistsRecord is true when the query returns a row. The page then shows a message
                // saying a record with the same number exists and stops the save by returning
                // false.
                if (CMISproDataBase.ExistsRecord(databaseName, sql))
                {
                    ShowMessage("已存在编号相同的记录，不允许保存！");
                    return false;
                }
            }
            else
            {
                string databaseName = "DBERP";
                string sql = "select 1 from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID='{0}' and XLXSJGBYZZ3_XSQYID='{1}' and XLXSJGBYZZ3_DTCLID='{2}' and XLXSJGBYZZ3_XLXHID='{3}' and XLXSJGBYZZ3_ZXJM={4}";
                // Price table id is matched in the first clause only. The exclusion compares the
                // four other key parts against the old-key fields.
                sql += @"
                                                                             and (XLXSJGBYZZ3_XSQYID<>'{5}' or XLXSJGBYZZ3_DTCLID<>'{6}' or XLXSJGBYZZ3_XLXHID<>'{7}' or XLXSJGBYZZ3_ZXJM<>{8}) ";

                sql = string.Format(sql,
                    txtJGBID.Value.Trim().Replace("'", "''"),
                    (SalesAreaComboBox.SelectedValue.Trim().Equals("") ? " " : SalesAreaComboBox.SelectedValue.Trim()).Replace("'", "''"),
                    ConductorMaterialComboBox.SelectedValue.Trim().Replace("'", "''"),
                    (ModelComboBox.SelectedValue.Trim().Equals("") ? " " : ModelComboBox.SelectedValue.Trim()).Replace("'", "''"),
                    CoreSectionBox.Value,
                    (txtOLD_XSQYID.Value.Trim().Equals("") ? " " : txtOLD_XSQYID.Value.Trim()).Replace("'", "''"),
                    txtOLD_DTCLID.Value.Trim().Replace("'", "''"),
                    (txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim()).Replace("'", "''"),
                    CMISproConvert.StrToFloat(txtOLD_ZXJM.Value.Trim()));

                if (CMISproDataBase.ExistsRecord(databaseName, sql))
                {
                    ShowMessage("已存在编号相同的记录，不允许保存！");
                    return false;
                }
            }

            return base.DataLogicValid();
        }
        /// <summary>
        /// If the base refuses the save, nothing is stamped. Otherwise the current user, id and
        /// time are written into the controls just before returning true.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }


        /// <summary>
        /// First refreshes the old-key snapshot to the key just saved, so later edits and the
        /// duplicate check treat it as the stored key. It then replaces the key's factor rows with
        /// one row per listed factor, taking each value from its box.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //主子体设置
            txtOLD_XSQYID.Value = SalesAreaComboBox.SelectedValue.Trim().Equals("") ? " " : SalesAreaComboBox.SelectedValue.Trim();
            txtOLD_DTCLID.Value = ConductorMaterialComboBox.SelectedValue.Trim();
            txtOLD_XLXHID.Value = ModelComboBox.SelectedValue.Trim().Equals("") ? " " : ModelComboBox.SelectedValue.Trim();
            txtOLD_ZXJM.Value = CoreSectionBox.Value.ToString().Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Qry = new SqlBuilder(Db);
            
            // Removes every factor row for the saved key, so the inserts below replace the values
            // instead of adding to them.
            Qry.Add("delete from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:pJGBID and XLXSJGBYZZ3_XSQYID =:pXSQYID and XLXSJGBYZZ3_DTCLID =:pDTCLID and XLXSJGBYZZ3_XLXHID=:pXLXHID and XLXSJGBYZZ3_ZXJM=:pZXJM");

            Qry.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            Qry.ParamByName("pXSQYID").Value = SalesAreaComboBox.SelectedValue.Trim().Equals("") ? " " : SalesAreaComboBox.SelectedValue.Trim();
            Qry.ParamByName("pDTCLID").Value = ConductorMaterialComboBox.SelectedValue.Trim();
            Qry.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim().Equals("") ? " " : ModelComboBox.SelectedValue.Trim();
            Qry.ParamByName("pZXJM").Value = CoreSectionBox.Value;

            DataSet ds = Db.OpenDataSet(Qry);

            string[] YZArray = this.PageParam.GetRTrimString("TJYZList").Split(',');

            // One timestamp is taken before the loop, so every row written in this save carries
            // the same WHSJ.
            DateTime WHSJ = DateTime.Now;
            for (int i = 0; i < YZArray.Length; i++)
            {
                // The builder is cleared and rebuilt each time, so its parameters are bound again
                // for each insert.
                Qry.Clear();
                Qry.Add("insert into XLXSJGBYZZ3(XLXSJGBYZZ3_JGBID,XLXSJGBYZZ3_XSQYID,XLXSJGBYZZ3_DTCLID,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM,XLXSJGBYZZ3_YZID,XLXSJGBYZZ3_YZZ,XLXSJGBYZZ3_WHR,XLXSJGBYZZ3_WHRID,XLXSJGBYZZ3_WHSJ)");
                Qry.Add(" values(:pJGBID,:pXSQYID,:pDTCLID,:pXLXHID,:pZXJM,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");

                Qry.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                Qry.ParamByName("pXSQYID").Value = SalesAreaComboBox.SelectedValue.Trim().Equals("") ? " " : SalesAreaComboBox.SelectedValue.Trim();
                Qry.ParamByName("pDTCLID").Value = ConductorMaterialComboBox.SelectedValue.Trim();
                Qry.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim().Equals("") ? " " : ModelComboBox.SelectedValue.Trim();
                Qry.ParamByName("pZXJM").Value = CoreSectionBox.Value;
                Qry.ParamByName("pWHR").Value = tSession.UserName;
                Qry.ParamByName("pWHRID").Value = tSession.UserId;
                Qry.ParamByName("pWHSJ").Value = WHSJ;

                // An entry whose id has no box inserts nothing. An id listed twice in TJYZList is
                // inserted twice.
                if (YZArray[i].StartsWith("JZ01|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ01";
                    // The value is read from the box as it stands, and in Add, Copy and Edit every
                    // listed factor's box was enabled by SetControlState.
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox1.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ02|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ02";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox2.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ03|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ03";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox3.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ04|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ04";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox4.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ05|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ05";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox5.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ06|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ06";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox6.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ07|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ07";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox7.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ08|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ08";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox8.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ09|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ09";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox9.Value;
                    Db.ExecSQL(Qry);
                }
                else if (YZArray[i].StartsWith("JZ10|"))
                {
                    Qry.ParamByName("pYZID").Value = "JZ10";
                    Qry.ParamByName("pYZZ").Value = PriceAdjustBox10.Value;
                    Db.ExecSQL(Qry);
                }

            }
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// In Browse, the sales-area list is narrowed to the selected id so its name can be shown,
        /// and the model list is reduced to the selected id alone. In Add, Copy and Edit, it lists
        /// sales areas whose TYBZ is not 'Y' (null counts as a space) and models of the current
        /// conductor material that are not flagged 'Y'.
        /// </summary>
        protected override void SetComboxItems()
        {
            //设置销售区域
            if (ControlState == TControlState.Browse)
            {
                TComboBox.SetComboBox("DBERP", SalesAreaComboBox, string.Format(@"select XSQY_XSQYID,XSQY_XSQYMC from XSQY where XSQY_XSQYID='{0}' order by XSQY_XSQYID ", SalesAreaComboBox.SelectedValue.Trim().Replace("'", "''")), false);
                ModelComboBox.ClearItems();
                // The model id serves as both value and display text, matching the ID/Name pair
                // used in the edit-state query.
                ModelComboBox.Items.Add(new ListItem(ModelComboBox.SelectedValue.Trim(), ModelComboBox.SelectedValue.Trim()));
            }
            else if (ControlState == TControlState.Copy || ControlState == TControlState.Add || ControlState == TControlState.Edit)
            {
                TComboBox.SetComboBox("DBERP", SalesAreaComboBox, "select XSQY_XSQYID,XSQY_XSQYMC from XSQY where isnull(XSQY_TYBZ,' ')<>'Y' order by XSQY_XSQYID ", true);
                TComboBox.SetComboBox("DBERP", ModelComboBox, string.Format(@"select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_DTCLID='{0}' order by ID ", ConductorMaterialComboBox.SelectedValue.Trim().Replace("'", "''")), true);
            }
            base.SetComboxItems();
        }

        /// <summary>
        /// Conductor materials are limited to rows whose WLID is a single space, listed in DTCLID
        /// order.
        /// </summary>
        private void InitControls()
        {
            //设置导体材料
            TComboBox.SetComboBox("DBERP", ConductorMaterialComboBox, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", false);
            
        }

        /// <summary>
        /// Each label's text is the entry with "JZnn|" removed plus a full-width colon; for
        /// example, "JZ02|Len" gives "Len：". Labels for unlisted factors are left unchanged.
        /// </summary>
        private void SetTJYZLable()
        {
            string[] YZArray = this.PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < YZArray.Length; i++)
            {
                if (YZArray[i].StartsWith("JZ01|"))
                {
                    PriceAdjustLabel1.Text = YZArray[i].Replace("JZ01|", "")+"：";
                }
                else if (YZArray[i].StartsWith("JZ02|"))
                {
                    PriceAdjustLabel2.Text = YZArray[i].Replace("JZ02|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ03|"))
                {
                    PriceAdjustLabel3.Text = YZArray[i].Replace("JZ03|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ04|"))
                {
                    PriceAdjustLabel4.Text = YZArray[i].Replace("JZ04|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ05|"))
                {
                    PriceAdjustLabel5.Text = YZArray[i].Replace("JZ05|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ06|"))
                {
                    PriceAdjustLabel6.Text = YZArray[i].Replace("JZ06|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ07|"))
                {
                    PriceAdjustLabel7.Text = YZArray[i].Replace("JZ07|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ08|"))
                {
                    PriceAdjustLabel8.Text = YZArray[i].Replace("JZ08|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ09|"))
                {
                    PriceAdjustLabel9.Text = YZArray[i].Replace("JZ09|", "") + "：";
                }
                else if (YZArray[i].StartsWith("JZ10|"))
                {
                    PriceAdjustLabel10.Text = YZArray[i].Replace("JZ10|", "") + "：";
                }
            }
        }

        /// <summary>
        /// Reloads the model list whenever the conductor material changes, using the same filter as
        /// SetComboxItems, so only models of the chosen material can be picked.
        /// </summary>
        protected void cbxDTCLID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TComboBox.SetComboBox("DBERP", ModelComboBox, string.Format(@"select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_DTCLID='{0}' order by ID ", ConductorMaterialComboBox.SelectedValue.Trim().Replace("'", "''")), true);
        }
    }

}

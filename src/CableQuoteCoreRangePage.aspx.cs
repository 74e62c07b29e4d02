/*
 * Edits one quote rule of the XLXSBJDYZZH table, keyed by a price table id (txtJGBID), three combo
 * selections, a core-section range and a quote-quantity range, with up to twenty factor values in
 * the txtTJYZ1–20 slots. The comma-separated page parameter TJYZList decides which slots are
 * labelled, enabled, validated and saved. Page_Load labels the slots and the quantity unit.
 * LoadRecord loads the keyed record and then fills the slots from every factor row sharing that
 * key. DataLogicValid refuses ranges that overlap another rule for any listed factor. The save and
 * delete hooks match rows on the key kept in the hidden txtOLD_* fields, and after a save the
 * per-factor rows are rewritten from the slots.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆型号电压等级颜色主芯截面范围报价数量区间规则/报价数量xlxsbjdyzzh
    /// </summary>
    public class CableQuoteCoreRangePage : SingleCardBase
    {
        protected gtLabel GtLabel9;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxXLYSID;
        protected gtLabel GtLabel1;
        /// <summary>
        /// The validation messages use this pair as the lower (txtZXJMXX) and upper (txtZXJMSX)
        /// core-section bounds. An upper bound of 0 means the range has no upper end:
        /// DataLogicValid skips the lower-versus-upper check, and the overlap queries treat a
        /// stored 0 as open-ended.
        /// </summary>
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtZXJMSX;
        protected gtLabel GtLabel4;
        /// <summary>
        /// These are the quote-quantity bounds, handled like the core-section pair: 0 as the upper
        /// bound means open-ended. In the overlap queries these bounds are half-open, so adjacent
        /// quantity ranges may touch without conflict.
        /// </summary>
        protected gtNumTextBox txtBJSLXX;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtBJSLSX;
        /// <summary>
        /// Shows the quantity unit, "M" or "Km", chosen in Page_Load. Its text is also appended to
        /// the quantity ranges in overlap messages.
        /// </summary>
        protected gtLabel lblBJSLDW;
        /// <summary>
        /// The twenty lblTJYZn/txtTJYZn pairs are never used by field name. Loops over 1..20 reach
        /// them through FindControl("lblTJYZ"+n) and FindControl("txtTJYZ"+n) and cast the result.
        /// Renaming or removing one breaks those casts or lookups.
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
        /// Holds the price table id. It is set from the XLXSBJDYZZH_JGBID page parameter on new or
        /// copy, and it scopes every query, update, delete and insert on this page.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Holds the factor id used as part of the entity key on postback. It is set from the
        /// FirstYZID page parameter on the first request and again after each save.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// The txtOLD_* hidden fields keep the key columns as they were last loaded or saved. The
        /// update SQL, the postback LoadRecord and the edit-mode overlap check use them to find the
        /// stored row even after the user has changed those key fields on screen.
        /// </summary>
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_XLYSID;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;
        protected HiddenField txtOLD_BJSLXX;
        protected HiddenField txtOLD_BJSLSX;

        /// <summary>
        /// PriceFactorQuote is the entity the base page loads and saves. LoadRecord fills its Param
        /// with key values, and the before-save and before-delete hooks replace its UpdateSql and
        /// DeleteSql.
        /// </summary>
        private PriceFactorQuote entity = new PriceFactorQuote();

        /// <summary>
        /// These settings are assigned before InitPage, so the base page already knows the menu id,
        /// the master page and the entity when it initialises.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860135;
            UMName = "按型号电压颜色主芯截面范围报价数量区间加价/报价数量";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 450;
            PageWidth = 500;


            // The quantity unit comes from option BJU003 of module 100860000, as normalised by
            // XLBJDUtils.GetDefaultBJU003. Only the exact value "M" gives metres; any other result
            // shows "Km".
            if (XLBJDUtils.GetDefaultBJU003(GetOption(100860000, "BJU003")).Equals("M"))
            {
                lblBJSLDW.Text = "M";
            }
            else
            {
                lblBJSLDW.Text = "Km";
            }

            // This runs on every request, postbacks included, before InitPage. The slot captions
            // and decimal places are therefore applied afresh each time from TJYZList.
            SetTJYZLable();

            // FirstYZID is copied into txtYZID only on the first request. After that the hidden
            // field keeps its posted value until Master_AfterSaveAction resets it.
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }
        /// <summary>
        /// Registers one numeric report field per factor defined in XLXSTZYZ with model BJD and
        /// type H. Each field is named TZYZ_&lt;factor id&gt; and captioned with the factor name,
        /// in display order and then id order. This must happen before the base call, which builds
        /// the report dataset from the registered fields.
        /// </summary>
        protected override void ReportDataSetAdd()
        {

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(dbERP);
            sql1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='H' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet dsTZYZ = dbERP.OpenDataSet(sql1);
            for (int i = 0; i < dsTZYZ.Tables[0].Rows.Count; i++)
            {
                string sFieldNameA = "TZYZ_" + dsTZYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sFieldValue = dsTZYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZH", sFieldNameA, sFieldValue, "N");
            }
            base.ReportDataSetAdd();
        }
        /// <summary>
        /// Builds the report record query, which turns this rule's factor rows into one row. Each
        /// factor from XLXSTZYZ (same filter and order as ReportDataSetAdd) adds a sum(decode(...))
        /// column that picks that factor's value.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder UserSQLA = new SqlBuilder(dbERP);
            SqlBuilder sql1 = new SqlBuilder(dbERP);

            sql1.Clear();
            sql1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sql1.Add("  from XLXSTZYZ");
            sql1.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='H' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");


            DataSet dsTZYZ = dbERP.OpenDataSet(sql1);
            for (int i = 0; i < dsTZYZ.Tables[0].Rows.Count; i++)
            {
                // Each pass appends a column starting with a comma. With factors BJ01 and BJ02 the
                // text becomes ",sum(decode(XLXSBJDYZZH_YZID,'BJ01',XLXSBJDYZZH_YZZ,0)) as
                // TZYZ_BJ01,sum(decode(...'BJ02'...)) as TZYZ_BJ02", and the leading "select 1"
                // makes the column list valid.
                UserSQLA.Add(string.Format(",sum(decode(XLXSBJDYZZH_YZID, '{0}', XLXSBJDYZZH_YZZ, 0)) as TZYZ_{0}", dsTZYZ.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The filter uses the current control values. Text values have single quotes doubled,
            // and an empty model or voltage id becomes a single space, the same substitution the
            // save path stores. The numeric bounds are inserted as their default string form.
            UserSQLA.Text = "select 1" + UserSQLA.Text + " from XLXSBJDYZZH where XLXSBJDYZZH_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZH_XLXHID = '" + (cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim().Replace("'", "''"))
                + "' and XLXSBJDYZZH_DYDJID = '" + (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim().Replace("'", "''"))
                + "' and XLXSBJDYZZH_XLYSID = '" + cbxXLYSID.SelectedValue.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZH_ZXJMSX= " + txtZXJMSX.Value + " and XLXSBJDYZZH_ZXJMXX= " + txtZXJMXX.Value
                + " and XLXSBJDYZZH_BJSLSX= " + txtBJSLSX.Value + " and XLXSBJDYZZH_BJSLXX= " + txtBJSLXX.Value
                + "";
            AddUserReportSQL("XLXSBJDYZZH", UserSQLA);

            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// The maintainer name and time are always read-only. In Add, Copy and Edit every slot is
        /// disabled first, and then only slots named in TJYZList are enabled again. Other states
        /// keep whatever the base implementation set.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                for (int j = 1; j <= 20; j++)
                {
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j);
                    txt.Enabled = false;
                }

                // Each TJYZList entry is expected as "BJnn|caption". For example,
                // "BJ01|A(%),BJ03|B(X)" enables txtTJYZ1 and txtTJYZ3. An entry that matches none
                // of the BJ01..BJ20 prefixes enables nothing.
                string sTJYZList = PageParam.GetRTrimString("TJYZList");
                string[] sTJYZszList = sTJYZList.Split(',');
                for (int i = 0; i < sTJYZszList.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string sBJTJ =  "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (sTJYZszList[i].StartsWith(sBJTJ))
                        {
                            txt.Enabled = true;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Sets the entity key before the base load. On the first request the key comes from page
        /// parameters. On a postback it comes from the hidden old-key fields, so the record is
        /// found even if the user has edited key fields on screen.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZH_JGBID", PageParam.GetRTrimString("XLXSBJDYZZH_JGBID"));
                // An empty model or voltage id is replaced by a single space here and in every
                // other query on this page, so lookups match rows stored with " " in those
                // columns.
                entity.Param.Add("XLXSBJDYZZH_XLXHID", PageParam.GetRTrimString("XLXSBJDYZZH_XLXHID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZH_XLXHID"));
                entity.Param.Add("XLXSBJDYZZH_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZH_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZH_DYDJID"));
                entity.Param.Add("XLXSBJDYZZH_XLYSID", PageParam.GetRTrimString("XLXSBJDYZZH_XLYSID"));
                entity.Param.Add("XLXSBJDYZZH_ZXJMSX", PageParam.GetRTrimString("XLXSBJDYZZH_ZXJMSX"));
                entity.Param.Add("XLXSBJDYZZH_ZXJMXX", PageParam.GetRTrimString("XLXSBJDYZZH_ZXJMXX"));
                entity.Param.Add("XLXSBJDYZZH_BJSLSX", PageParam.GetRTrimString("XLXSBJDYZZH_BJSLSX"));
                entity.Param.Add("XLXSBJDYZZH_BJSLXX", PageParam.GetRTrimString("XLXSBJDYZZH_BJSLXX"));
                entity.Param.Add("XLXSBJDYZZH_YZID", PageParam.GetRTrimString("XLXSBJDYZZH_YZID"));

            }
            else
            {
                entity.Param.Add("XLXSBJDYZZH_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZH_XLXHID", txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZH_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZH_XLYSID", txtOLD_XLYSID.Value.Trim().Equals("") ? " " : txtOLD_XLYSID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZH_ZXJMSX", txtOLD_ZXJMSX.Value);
                entity.Param.Add("XLXSBJDYZZH_ZXJMXX", txtOLD_ZXJMXX.Value);
                entity.Param.Add("XLXSBJDYZZH_BJSLSX", txtOLD_BJSLSX.Value);
                entity.Param.Add("XLXSBJDYZZH_BJSLXX", txtOLD_BJSLXX.Value);
                entity.Param.Add("XLXSBJDYZZH_YZID", txtYZID.Value.Trim());
            }
            // After the base load has filled the controls, the current key is copied into the
            // txtOLD_* fields. A later validation or save then compares against, and updates, the
            // row exactly as loaded.
            base.LoadRecord();

            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_XLYSID.Value = cbxXLYSID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = txtBJSLSX.Value.ToString().Trim();
            txtOLD_BJSLXX.Value = txtBJSLXX.Value.ToString().Trim();

            // Fills the slots with the values of every factor row that shares this key, whatever
            // its factor id. The entity itself loads only the row for txtYZID.
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(dbERP);
            
            sql1.Clear();
            sql1.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ","H"));
            sql1.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID  ", "H"));
            sql1.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and XLXSBJDYZZ{0}_XLYSID=:pXLYSID  ", "H"));
            sql1.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", "H"));
            sql1.Add(string.Format("     and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX ", "H"));
            sql1.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "H"));
            sql1.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            sql1.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            sql1.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            sql1.ParamByName("pXLYSID").Value = cbxXLYSID.SelectedValue.Trim();
            sql1.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            sql1.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            sql1.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
            sql1.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
            
            DataSet dsTZYZZ = dbERP.OpenDataSet(sql1);
            for (int i = 0; i < dsTZYZZ.Tables[0].Rows.Count; i++)
            {
                string sTZYZ = dsTZYZZ.Tables[0].Rows[i][0].ToString().Trim();
                double rTZYZZ = CMISproConvert.StrToFloat(dsTZYZZ.Tables[0].Rows[i][1].ToString().Trim());
                // A row is used only if its factor id followed by "|" occurs in TJYZList. It then
                // goes to the slot with the same BJnn code. For example, a row with id BJ02 and
                // value 1.5 sets txtTJYZ2 to 1.5, while ids not listed are ignored.
                if (PageParam.GetRTrimString("TJYZList").Contains(sTZYZ + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string sTZBH = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());

                        if (sTZYZ.Equals(sTZBH))
                            txt.Value = rTZYZZ;

                    }
                }

            }
        }


        /// <summary>
        /// After the base resets the form, the price table id comes from the page parameter and the
        /// read-only maintainer fields show the current user and time. OnCopyRecorder does the same
        /// for a copied record.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZH_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZH_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Checks run in order, and the first failure shows its message and returns false. The
        /// order is: base rules, a required model id, non-negative bounds, lower not above upper
        /// (only when upper is nonzero), then the overlap check for each factor in TJYZList.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            if (cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("线缆型号不允许为空！");
                return false;
            }
            if (txtZXJMXX.Value < 0)
            {
                ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            if (txtZXJMSX.Value < 0)
            {
                ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }
            // An upper bound of 0 stands for "no upper limit", so a range such as 10 with upper 0
            // is accepted even though the lower bound is larger.
            if (txtZXJMSX.Value != 0)
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }
            if (txtBJSLXX.Value < 0)
            {
                ShowMessage("报价数量下限--不允许为负数！");
                return false;
            }
            if (txtBJSLSX.Value < 0)
            {
                ShowMessage("报价数量上限--不允许为负数！");
                return false;
            }
            if (txtBJSLSX.Value != 0)
            {
                if (txtBJSLXX.Value > txtBJSLSX.Value)
                {
                    ShowMessage("报价数量下限不允许超过报价数量上限！");
                    return false;
                }
            }
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(dbERP);

            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] sTJYZszList = sTJYZList.Split(',');
            for (int i = 0; i < sTJYZszList.Length; i++)
            {
                // In Add and Copy, the new ranges are compared with every rule that has the same
                // price table, factor, model, voltage and colour. Any row returned counts as an
                // overlap.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    sql1.Clear();
                    sql1.Add("select XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID, XLXSBJDYZZH_ZXJMXX,XLXSBJDYZZH_ZXJMSX, XLXSBJDYZZH_BJSLXX,XLXSBJDYZZH_BJSLSX ");
                    sql1.Add("from XLXSBJDYZZH ");
                    sql1.Add("where XLXSBJDYZZH_JGBID=:pJGBID and XLXSBJDYZZH_YZID=:pYZID ");
                    sql1.Add(" and XLXSBJDYZZH_XLXHID=:pXLXHID and XLXSBJDYZZH_DYDJID=:pDYDJID and XLXSBJDYZZH_XLYSID=:pXLYSID ");

                    // A core-section overlap is any of three cases: the stored lower bound lies
                    // inside the new range, the stored upper bound lies inside it, or the stored
                    // range encloses the new one. Bounds are inclusive. For example, stored 0–35
                    // and new 35–70 conflict, because 35 >= 35 and 35 <= 70.
                    sql1.Add(" and ((XLXSBJDYZZH_ZXJMXX>=:pZXJMXX ");
                    if (txtZXJMSX.Value != 0)
                    {
                        sql1.Add("   and XLXSBJDYZZH_ZXJMXX<=:pZXJMSX ");
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (");
                    if (txtZXJMSX.Value != 0)
                    {
                        sql1.Add("     XLXSBJDYZZH_ZXJMSX>0 and XLXSBJDYZZH_ZXJMSX>=:pZXJMXX and XLXSBJDYZZH_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        // With an open-ended new range, a stored range conflicts when its upper
                        // bound is at least the new lower bound, or when it is open-ended itself.
                        sql1.Add("     (XLXSBJDYZZH_ZXJMSX>0 and XLXSBJDYZZH_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZH_ZXJMSX=0) ");                
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (XLXSBJDYZZH_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZH_ZXJMSX=0 or XLXSBJDYZZH_ZXJMSX>=:pZXJMSX))");
                    sql1.Add("      ) ");

                    // The quantity test has the same three cases, but with strict comparisons, so
                    // ranges that only touch are allowed. For example, stored 0–100 and new
                    // 100–200 pass: 0 >= 100 fails, 100 > 100 fails, and the enclosure case needs
                    // 100 > 200.
                    sql1.Add(" and ((XLXSBJDYZZH_BJSLXX>=:pBJSLXX ");
                    if (txtBJSLSX.Value != 0)
                    {
                        sql1.Add("   and XLXSBJDYZZH_BJSLXX<:pBJSLSX ");
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (");
                    if (txtBJSLSX.Value != 0)
                    {
                        sql1.Add("     XLXSBJDYZZH_BJSLSX>0 and XLXSBJDYZZH_BJSLSX>:pBJSLXX and XLXSBJDYZZH_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        sql1.Add("     (XLXSBJDYZZH_BJSLSX>0 and XLXSBJDYZZH_BJSLSX>:pBJSLXX) or (XLXSBJDYZZH_BJSLSX=0) ");
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (XLXSBJDYZZH_BJSLXX<:pBJSLXX and (XLXSBJDYZZH_BJSLSX=0 or XLXSBJDYZZH_BJSLSX>:pBJSLSX))");
                    sql1.Add("      ) ");

                    sql1.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // The factor id is the part of the TJYZList entry before "|". For example,
                    // "BJ03|B(X)" gives BJ03.
                    sql1.ParamByName("pYZID").Value = sTJYZszList[i].Split('|')[0];
                    sql1.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
                    sql1.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
                    sql1.ParamByName("pXLYSID").Value = cbxXLYSID.SelectedValue.Trim();
                    sql1.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (txtZXJMSX.Value != 0)
                    {
                        sql1.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    sql1.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
                    if (txtBJSLSX.Value != 0)
                    {
                        sql1.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
                    }

                    DataSet dsQJZ = dbERP.OpenDataSet(sql1);
                    // Only the first conflicting row is reported. The message shows that row's
                    // model, voltage, colour name (looked up through getYSMC), its core range and
                    // its quantity range with the unit. A 0 upper bound is shown as "--", and the
                    // factor caption is shown with "(X)" removed.
                    if (dsQJZ.Tables[0].Rows.Count > 0)
                    {
                        string sQJZ = "";
                        string sType = "";

                        string sSC = "线缆型号：" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_XLXHID"].ToString().Trim() + ",电压等级：" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_DYDJID"].ToString().Trim()
                            + ",颜色：" + getYSMC(dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_XLYSID"].ToString().Trim());
                        if (CMISproConvert.StrToFloat(dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMSX"].ToString()) != 0)
                            sQJZ = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMXX"].ToString().Trim() + "～" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMSX"].ToString().Trim();
                        else
                            sQJZ = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMXX"].ToString().Trim() + "～--";

                        if (txtZXJMSX.Value != 0)
                            sType = txtZXJMXX.Value.ToString().Trim() + "～" + txtZXJMSX.Value.ToString().Trim();
                        else
                            sType = txtZXJMXX.Value.ToString().Trim() + "～--";

                        string sQJZSL = "";
                        if (CMISproConvert.StrToFloat(dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLSX"].ToString()) != 0)
                            sQJZSL = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLXX"].ToString().Trim() + "～" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLSX"].ToString().Trim() + lblBJSLDW.Text.Trim();
                        else
                            sQJZSL = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLXX"].ToString().Trim() + "～--" + lblBJSLDW.Text.Trim();

                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】、报价数量区间【{3}】{2}的记录有交集，不允许保存！", sQJZ, sTJYZszList[i].Replace("(X)",""), sSC,sQJZSL));
                        return false;
                    }
                }
                else
                {
                    // In Edit, the same overlap test runs, but rows whose seven key columns all
                    // equal the old key are excluded. This stops the record being edited from
                    // matching itself, while a changed key is still checked against the other
                    // rules.
                    sql1.Clear();
                    sql1.Add("select XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_ZXJMXX,XLXSBJDYZZH_ZXJMSX,XLXSBJDYZZH_BJSLXX,XLXSBJDYZZH_BJSLSX ");
                    sql1.Add("from XLXSBJDYZZH ");
                    sql1.Add("where XLXSBJDYZZH_JGBID=:pJGBID and XLXSBJDYZZH_YZID=:pYZID ");
                    // A row is kept when at least one key column differs from the old key. The
                    // price table id is not in this comparison because it is matched directly
                    // through pJGBID.
                    sql1.Add(" and (XLXSBJDYZZH_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZH_ZXJMSX<>:pOLDZXJMSX ");
                    sql1.Add(" or XLXSBJDYZZH_BJSLXX<>:pOLDBJSLXX or XLXSBJDYZZH_BJSLSX<>:pOLDBJSLSX ");
                    sql1.Add(" or XLXSBJDYZZH_XLXHID<>:pOLDXLXHID or XLXSBJDYZZH_DYDJID<>:pOLDDYDJID or XLXSBJDYZZH_XLYSID<>:pOLDXLYSID ) ");

                    sql1.Add(" and ((XLXSBJDYZZH_ZXJMXX>=:pZXJMXX ");
                    if (txtZXJMSX.Value != 0)
                    {
                        sql1.Add("   and XLXSBJDYZZH_ZXJMXX<=:pZXJMSX ");
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (");
                    if (txtZXJMSX.Value != 0)
                    {
                        sql1.Add("     XLXSBJDYZZH_ZXJMSX>0 and XLXSBJDYZZH_ZXJMSX>=:pZXJMXX and XLXSBJDYZZH_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        sql1.Add("     (XLXSBJDYZZH_ZXJMSX>0 and XLXSBJDYZZH_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZH_ZXJMSX=0) ");
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (XLXSBJDYZZH_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZH_ZXJMSX=0 or XLXSBJDYZZH_ZXJMSX>=:pZXJMSX))");
                    sql1.Add("      ) ");

                    sql1.Add(" and ((XLXSBJDYZZH_BJSLXX>=:pBJSLXX ");
                    if (txtBJSLSX.Value != 0)
                    {
                        sql1.Add("   and XLXSBJDYZZH_BJSLXX<:pBJSLSX ");
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (");
                    if (txtBJSLSX.Value != 0)
                    {
                        sql1.Add("     XLXSBJDYZZH_BJSLSX>0 and XLXSBJDYZZH_BJSLSX>:pBJSLXX and XLXSBJDYZZH_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        sql1.Add("     (XLXSBJDYZZH_BJSLSX>0 and XLXSBJDYZZH_BJSLSX>:pBJSLXX) or (XLXSBJDYZZH_BJSLSX=0) ");
                    }
                    sql1.Add("        ) ");
                    sql1.Add("     or (XLXSBJDYZZH_BJSLXX<:pBJSLXX and (XLXSBJDYZZH_BJSLSX=0 or XLXSBJDYZZH_BJSLSX>:pBJSLSX))");
                    sql1.Add("      ) ");

                    sql1.Add("      and XLXSBJDYZZH_XLXHID=:pXLXHID and XLXSBJDYZZH_DYDJID=:pDYDJID and XLXSBJDYZZH_XLYSID=:pXLYSID ");

                    sql1.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    sql1.ParamByName("pYZID").Value = sTJYZszList[i].Split('|')[0];
                    sql1.ParamByName("pOLDXLXHID").Value = txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim();
                    sql1.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();
                    sql1.ParamByName("pOLDXLYSID").Value = txtOLD_XLYSID.Value.Trim();
                    sql1.ParamByName("pOLDZXJMXX").Value = txtOLD_ZXJMXX.Value;
                    sql1.ParamByName("pOLDZXJMSX").Value = txtOLD_ZXJMSX.Value;
                    sql1.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    sql1.ParamByName("pOLDBJSLXX").Value = txtOLD_BJSLXX.Value;
                    sql1.ParamByName("pOLDBJSLSX").Value = txtOLD_BJSLSX.Value;
                    sql1.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
                    sql1.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
                    sql1.ParamByName("pXLYSID").Value = cbxXLYSID.SelectedValue.Trim();
                    sql1.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
                    if (txtBJSLSX.Value != 0)
                    {
                        sql1.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
                    }
                    if (txtZXJMSX.Value != 0)
                    {
                        sql1.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet dsQJZ = dbERP.OpenDataSet(sql1);
                    if (dsQJZ.Tables[0].Rows.Count > 0)
                    {
                        string sQJZ = "";

                        string sSC = "线缆型号：" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_XLXHID"].ToString().Trim() + ",电压等级：" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_DYDJID"].ToString().Trim()
                            + ",颜色：" + getYSMC(dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_XLYSID"].ToString().Trim());

                        if (CMISproConvert.StrToFloat(dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMSX"].ToString()) != 0)
                            sQJZ = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMXX"].ToString().Trim() + "～" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMSX"].ToString().Trim();
                        else
                            sQJZ = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_ZXJMXX"].ToString().Trim() + "～--";


                        string sQJZSL = "";
                        if (CMISproConvert.StrToFloat(dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLSX"].ToString()) != 0)
                            sQJZSL = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLXX"].ToString().Trim() + "～" + dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLSX"].ToString().Trim() + lblBJSLDW.Text.Trim();
                        else
                            sQJZSL = dsQJZ.Tables[0].Rows[0]["XLXSBJDYZZH_BJSLXX"].ToString().Trim() + "～--" + lblBJSLDW.Text.Trim();

                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】、报价数量区间【{3}】{2}的记录有交集，不允许保存！", sQJZ, sTJYZszList[i].Replace("(X)", ""), sSC, sQJZSL));
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Replaces the delete statement so that one delete removes the factor rows of this key for
        /// the ids TZYZBJAInfo.GetYZIDList builds from TJYZList. The id condition is produced by
        /// CMISproDataBase.GetWhereEqual. The key parameters are the entity's own XLXSBJDYZZH_*
        /// parameters.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql =
          " delete from XLXSBJDYZZH where XLXSBJDYZZH_JGBID =:XLXSBJDYZZH_JGBID "
               + " and XLXSBJDYZZH_XLXHID=:XLXSBJDYZZH_XLXHID and XLXSBJDYZZH_DYDJID=:XLXSBJDYZZH_DYDJID and XLXSBJDYZZH_XLYSID=:XLXSBJDYZZH_XLYSID "
                + " and XLXSBJDYZZH_ZXJMSX=:XLXSBJDYZZH_ZXJMSX and XLXSBJDYZZH_ZXJMXX=:XLXSBJDYZZH_ZXJMXX "
                  + " and XLXSBJDYZZH_BJSLSX=:XLXSBJDYZZH_BJSLSX and XLXSBJDYZZH_BJSLXX=:XLXSBJDYZZH_BJSLXX and "
            + CMISproDataBase.GetWhereEqual("XLXSBJDYZZH_YZID", YZIDList);

            return base.Master_BeforeDeleteAction(sender, e);
        }
        /// <summary>
        /// Once the base checks pass, replaces the update statement. It finds rows by the OLD_* key
        /// parameters and writes the new key, value and maintainer fields. isnull turns null ids
        /// into " " and null numbers into 0. The rows updated are limited to the listed factor ids,
        /// as in the delete.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.UpdateSql = " update XLXSBJDYZZH "
                + " set XLXSBJDYZZH_JGBID = :XLXSBJDYZZH_JGBID, "
                + " XLXSBJDYZZH_XLXHID=isnull(:XLXSBJDYZZH_XLXHID,' '),XLXSBJDYZZH_DYDJID=isnull(:XLXSBJDYZZH_DYDJID,' '),XLXSBJDYZZH_XLYSID=:XLXSBJDYZZH_XLYSID,  "
                + " XLXSBJDYZZH_ZXJMSX=isnull(:XLXSBJDYZZH_ZXJMSX,0), XLXSBJDYZZH_ZXJMXX=isnull(:XLXSBJDYZZH_ZXJMXX,0), "
                + " XLXSBJDYZZH_BJSLSX=isnull(:XLXSBJDYZZH_BJSLSX,0), XLXSBJDYZZH_BJSLXX=isnull(:XLXSBJDYZZH_BJSLXX,0),XLXSBJDYZZH_YZZ=isnull(:XLXSBJDYZZH_YZZ,0), "
                + " XLXSBJDYZZH_WHR=:XLXSBJDYZZH_WHR, XLXSBJDYZZH_WHRID=:XLXSBJDYZZH_WHRID, XLXSBJDYZZH_WHSJ=:XLXSBJDYZZH_WHSJ "
                + " where XLXSBJDYZZH_JGBID =:XLXSBJDYZZH_JGBID "
                + " and XLXSBJDYZZH_XLXHID =:OLD_XLXSBJDYZZH_XLXHID and XLXSBJDYZZH_DYDJID =:OLD_XLXSBJDYZZH_DYDJID and XLXSBJDYZZH_XLYSID =:OLD_XLXSBJDYZZH_XLYSID "
                + " and XLXSBJDYZZH_ZXJMSX=:OLD_XLXSBJDYZZH_ZXJMSX and XLXSBJDYZZH_ZXJMXX=:OLD_XLXSBJDYZZH_ZXJMXX "
                + " and XLXSBJDYZZH_BJSLSX=:OLD_XLXSBJDYZZH_BJSLSX and XLXSBJDYZZH_BJSLXX=:OLD_XLXSBJDYZZH_BJSLXX and "
            + CMISproDataBase.GetWhereEqual("XLXSBJDYZZH_YZID", YZIDList);


            // The maintainer name, id and time are set here, before the save, so the values
            // written are those of the user saving now.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }
        /// <summary>
        /// Runs after the entity save. It first moves the old-key fields to the saved key, so a
        /// further validation or save on this page targets the row just written, and resets txtYZID
        /// to FirstYZID.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_XLYSID.Value = cbxXLYSID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
            txtOLD_BJSLXX.Value = txtBJSLXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = txtBJSLSX.Value.ToString().Trim();

            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string sJGBID = txtJGBID.Value.Trim();
            string sXLXHID = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            string sXLYSID = cbxXLYSID.SelectedValue.Trim();
            //更改折现结果表
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(dbERP);
            sql1.Clear();
            string YZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            // Deletes this key's rows for the listed factor ids before they are inserted again. In
            // the format call, {0} is the table suffix "H", {1} the price table id, {2} the model,
            // {3}/{4} the core upper/lower bounds, {5}/{6} the quantity upper/lower bounds, {7}
            // the voltage and {8} the colour.
            dbERP.ExecSQL(string.Format(" delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID='{1}' and XLXSBJDYZZ{0}_XLXHID='{2}' and XLXSBJDYZZ{0}_ZXJMSX={3} and XLXSBJDYZZ{0}_ZXJMXX={4}   and XLXSBJDYZZ{0}_DYDJID='{7}'  and XLXSBJDYZZ{0}_XLYSID='{8}'  and  XLXSBJDYZZ{0}_BJSLSX={5} and XLXSBJDYZZ{0}_BJSLXX={6} and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", YZIDList), "H", sJGBID.Replace("'", "''"), sXLXHID.Replace("'", "''"),txtZXJMSX.Value,txtZXJMXX.Value,txtBJSLSX.Value,txtBJSLXX.Value,sDYDJID.Replace("'", "''"),sXLYSID.Replace("'", "''")));

            // Inserts one row per TJYZList entry whose prefix matches a slot, using that slot's
            // value. All rows share the timestamp f. For example, "BJ01|A(%),BJ05|B(X)" inserts
            // BJ01 with txtTJYZ1's value and BJ05 with txtTJYZ5's value, and entries that match no
            // BJ01..BJ20 prefix insert nothing.
            string[] sTJYZszList = PageParam.GetRTrimString("TJYZList").Split(',');
            DateTime f = DateTime.Now;
            for (int i = 0; i < sTJYZszList.Length; i++)
            {
                sql1.Clear();
                sql1.Add(string.Format(" insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XLXHID,XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_XLYSID,", "H"));
                sql1.Add(string.Format(" XLXSBJDYZZ{0}_ZXJMSX,XLXSBJDYZZ{0}_ZXJMXX, XLXSBJDYZZ{0}_BJSLSX, XLXSBJDYZZ{0}_BJSLXX, ", "H"));
                sql1.Add(string.Format(" XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "H"));
                sql1.Add(" values(:pJGBID,:pXLXHID,:pDYDJID,:pXLYSID,:pZXJMSX,:pZXJMXX,:pBJSLSX,:pBJSLXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                sql1.ParamByName("pJGBID").Value = sJGBID;
                sql1.ParamByName("pXLXHID").Value = sXLXHID;
                sql1.ParamByName("pDYDJID").Value = sDYDJID;
                sql1.ParamByName("pXLYSID").Value = sXLYSID;

                sql1.ParamByName("pZXJMSX").Value = txtZXJMSX.Value.ToString().Trim();
                sql1.ParamByName("pZXJMXX").Value = txtZXJMXX.Value.ToString().Trim();
                sql1.ParamByName("pBJSLSX").Value = txtBJSLSX.Value.ToString().Trim();
                sql1.ParamByName("pBJSLXX").Value = txtBJSLXX.Value.ToString().Trim();

                sql1.ParamByName("pWHR").Value = tSession.UserName;
                sql1.ParamByName("pWHRID").Value = tSession.UserId;
                sql1.ParamByName("pWHSJ").Value = f;

                for (int j = 1; j <= 20; j++)
                {
                    string sTZBH = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (sTJYZszList[i].StartsWith(sTZBH))
                    {
                        // The stored factor id is the slot code without its trailing "|", so
                        // "BJ05|" is stored as BJ05. LoadRecord relies on this form to map rows
                        // back to slots.
                        sql1.ParamByName("pYZID").Value = sTZBH.TrimEnd('|');
                        sql1.ParamByName("pYZZ").Value = txt.Value;
                        dbERP.ExecSQL(sql1);
                    }
                }

            }
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// The model and voltage lists leave out rows whose TYBZ flag is 'Y', and a null flag
        /// counts as 'N'. The model list is ordered by id, the voltage list by its XH column, and
        /// the colour list by id. The colour list shows the colour name while its value is the id.
        /// </summary>
        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            TComboBox.SetComboBox("DBERP", cbxXLYSID, "select XLYSB_XLYSID as ID,XLYSB_XLYSMC as Name from XLYSB where 1=1 order by ID ", true);
            base.SetComboxItems();
        }
        /// <summary>
        /// Runs only on the first request. It seeds the factor id that LoadRecord later passes as
        /// part of the key on postbacks.
        /// </summary>
        private void InitControls()
        {
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }
        /// <summary>
        /// For each TJYZList entry, the matching slot's label becomes the caption with the "BJnn|"
        /// prefix and "(X)" removed, plus a full-width colon, HTML-encoded. For example,
        /// "BJ04|Rate(X)" gives "Rate：" and 4 decimals. A "(%)" or "(元)" suffix gives 2 decimals,
        /// and other suffixes keep the control's default.
        /// </summary>
        private void SetTJYZLable()
        {
            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] szTJYZList = sTJYZList.Split(',');
            for (int i = 0; i < szTJYZList.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string sTZBH = "BJ"  + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lbl = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (szTJYZList[i].StartsWith(sTZBH))
                    {
                        string sTZMC = szTJYZList[i].Replace(sTZBH, "").Replace("(X)", "") + "：";
                        lbl.Text = HttpUtility.HtmlEncode(sTZMC);
                        if (szTJYZList[i].EndsWith("(%)") || szTJYZList[i].EndsWith("(元)"))
                        {
                            txt.DecimalPlaces = 2;
                        }
                        else if (szTJYZList[i].EndsWith("(X)"))
                        {
                            txt.DecimalPlaces = 4;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Returns the colour name for an id from XLYSB, or an empty string when no row matches. It
        /// is used only to build the overlap messages.
        /// </summary>
        private string getYSMC(string sYSID)
        {
            string sRet = "";
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(dbERP);

            sql1.Clear();
            sql1.Add(" select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where XLYSB_XLYSID = :pXLYSID ");
            sql1.ParamByName("pXLYSID").Value = sYSID;
            DataSet dsBDYJC = dbERP.OpenDataSet(sql1);
            if (dsBDYJC.Tables[0].Rows.Count > 0)
            {
                sRet = dsBDYJC.Tables[0].Rows[0]["XLYSB_XLYSMC"].ToString().Trim();
            }
            return sRet;
        }
        /// <summary>
        /// Typed access to the page's master page. All slot lookups go through its
        /// ContentFormControl, so the slots must sit inside that container.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }
    }
}

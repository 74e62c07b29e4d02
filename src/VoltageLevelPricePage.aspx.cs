/*
 * Edits one price-adjustment record in which a single key (price table id, model, spec, standard
 * and voltage level) owns one stored row per adjustment factor. The factor list comes from the
 * page parameter TJYZList as comma-separated "ID|caption" entries. SetTJYZLable, SetControlState
 * and LoadRecord map the entries JZ01 to JZ10 onto ten fixed label and number-box pairs. The
 * hidden txtOLD_* fields hold the key as last loaded or saved: validation, the update statement
 * and the next postback's LoadRecord all depend on it, and Master_AfterSaveAction refreshes it
 * after each save. Saving deletes the listed factor rows under the key, then inserts one row per
 * listed factor. The report hooks run one factor query to add a TZYZ_<id> column per factor and a
 * matching pivot query that fills those columns.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class VoltageLevelPricePage : SingleCardBase
    {
        /// <summary>
        /// The page's entity. LoadRecord adds its key parameters, and the delete and save hooks
        /// replace its DeleteSql and UpdateSql before the base class acts.
        /// </summary>
        private VoltageLevelAdjust entity = new VoltageLevelAdjust();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The numeric id and the display name identify this page to the base class; their
            // values are used as they stand.
            UMID = 100860017;
            UMName = "按型号规格电压等级标准调表价";

            // Master, entity and the page size are set before InitPage so that they are already in
            // place when it runs.
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            // Factor captions are rebuilt from TJYZList on every request, postbacks included, and
            // before InitPage.
            SetTJYZLable();
            InitPage();

            // The standard combo is filled only on the first request; on later requests its items
            // come back from view state.
            if (!IsPostBack)
            {
                //page load actions.
                InitControls();
            }
        }

        /// <summary>
        /// Adds one numeric report field per active factor. Each field is named TZYZ_ plus the
        /// factor id, for example TZYZ_JZ01, which is the alias ReportRecordSetAdd gives the
        /// matching summed column.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDB);
            // The filter and ordering match ReportRecordSetAdd and CreateTZYZMaster, so the report
            // fields and the pivot columns list the same factors in the same order.
            tSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = tDB.OpenDataSet(tSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sField = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sCaption = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSCLQD", sField, sCaption, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a one-row pivot of the current key's factor rows, with one column per active
        /// factor.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDB);
            SqlBuilder tSQL1 = new SqlBuilder(tDB);

            tSQL1.Clear();
            tSQL1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            tSQL1.Add("  from XLXSTZYZ");
            tSQL1.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsTemp = tDB.OpenDataSet(tSQL1);

            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
            {
                // Each factor adds a column holding the sum of YZZ over rows whose YZID equals
                // that factor, and 0 for other rows. For factors JZ01 and JZ02 the text grows to
                // ",sum(decode(XLXSJGBYZZ1_YZID, 'JZ01', XLXSJGBYZZ1_YZZ, 0)) as
                // TZYZ_JZ01,sum(...'JZ02'...) as TZYZ_JZ02".
                tSQL.Add(string.Format(",sum(decode(XLXSJGBYZZ1_YZID, '{0}', XLXSJGBYZZ1_YZZ, 0)) as TZYZ_{0}", dsTemp.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The generated columns each begin with a comma, so the constant "select 1" goes in
            // front to give a valid column list. The key values are joined into the text after
            // QuoteValue doubles any single quotes.
            tSQL.Text = "select 1" + tSQL.Text
                      + " from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID='" + QuoteValue(txtJGBID.Value.Trim())
                      + "' and XLXSJGBYZZ1_XLXHID='" + QuoteValue(cbxXLXHID.SelectedValue.Trim())
                      + "' and XLXSJGBYZZ1_XLGGID='" + QuoteValue(txtXLGGID.Text.Trim())
                      + "' and XLXSJGBYZZ1_XLBZID='" + QuoteValue(cbxST.SelectedValue.Trim())
                      + "' and XLXSJGBYZZ1_DYDJID='" + QuoteValue(cbxDYDJID.SelectedValue)
                      + "' ";

            AddUserReportSQL("XLXSCLQD", tSQL);

            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// After the base sets the general control state, the maintainer name and time are always
        /// read-only. In Add, Copy and Edit the factor boxes are editable only for factors named in
        /// TJYZList.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            //文本框不允许编辑
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                int i = 1;
                gtNumTextBox uiText = null;

                // All ten boxes are disabled first and then enabled again one by one. A box whose
                // factor is missing from the list therefore stays disabled. The cast needs
                // controls with the IDs adjustFactor1Box to adjustFactor10Box in the master's
                // content form.
                for (; i <= 10; i++)
                {
                    uiText = (gtNumTextBox)Master.ContentFormControl.FindControl("adjustFactor" + i + "Box");

                    uiText.Enabled = false;
                }

                string sList = PageParam.GetRTrimString("TJYZList");
                // Given "JZ01|A,JZ03|B", only boxes 1 and 3 are enabled, each with the decimal
                // places from GetXSWS. Entries outside JZ01 to JZ10 match no branch and are
                // ignored.
                string[] arrRow = sList.Split(',');
                for (i = 0; i < arrRow.Length; i++)
                {
                    if (arrRow[i].StartsWith("JZ01|"))
                    {
                        adjustFactor1Box.DecimalPlaces = GetXSWS("JZ01");
                        adjustFactor1Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ02|"))
                    {
                        adjustFactor2Box.DecimalPlaces = GetXSWS("JZ02");
                        adjustFactor2Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ03|"))
                    {
                        adjustFactor3Box.DecimalPlaces = GetXSWS("JZ03");
                        adjustFactor3Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ04|"))
                    {
                        adjustFactor4Box.DecimalPlaces = GetXSWS("JZ04");
                        adjustFactor4Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ05|"))
                    {
                        adjustFactor5Box.DecimalPlaces = GetXSWS("JZ05");
                        adjustFactor5Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ06|"))
                    {
                        adjustFactor6Box.DecimalPlaces = GetXSWS("JZ06");
                        adjustFactor6Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ07|"))
                    {
                        adjustFactor7Box.DecimalPlaces = GetXSWS("JZ07");
                        adjustFactor7Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ08|"))
                    {
                        adjustFactor8Box.DecimalPlaces = GetXSWS("JZ08");
                        adjustFactor8Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ09|"))
                    {
                        adjustFactor9Box.DecimalPlaces = GetXSWS("JZ09");
                        adjustFactor9Box.Enabled = true;
                    }
                    else if (arrRow[i].StartsWith("JZ10|"))
                    {
                        adjustFactor10Box.DecimalPlaces = GetXSWS("JZ10");
                        adjustFactor10Box.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the entity's key parameters before the base load, then fills the factor boxes from
        /// the rows stored under the loaded key.
        /// </summary>
        protected override void LoadRecord()
        {
            //初始化主键值
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZ1_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ1_JGBID"));
                entity.Param.Add("XLXSJGBYZZ1_XLXHID", PageParam.GetRTrimString("XLXSJGBYZZ1_XLXHID"));
                entity.Param.Add("XLXSJGBYZZ1_XLGGID", PageParam.GetRTrimString("XLXSJGBYZZ1_XLGGID"));
                // An empty standard or voltage id becomes a single space, the same value that
                // saves and lookups use for a blank.
                entity.Param.Add("XLXSJGBYZZ1_XLBZID", PageParam.GetRTrimString("XLXSJGBYZZ1_XLBZID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ1_XLBZID"));
                entity.Param.Add("XLXSJGBYZZ1_DYDJID", PageParam.GetRTrimString("XLXSJGBYZZ1_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ1_DYDJID"));
                entity.Param.Add("XLXSJGBYZZ1_YZID", PageParam.GetRTrimString("XLXSJGBYZZ1_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSJGBYZZ1_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ1_XLXHID", txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ1_XLGGID", txtOLD_XLGGID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ1_XLBZID", txtOLD_XLBZID.Value.Trim().Equals("") ? " " : txtOLD_XLBZID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ1_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ1_YZID", txtYZID.Value.Trim());
            }

            base.LoadRecord();

            // Records the key just shown as the old key. DataLogicValid and the update statement
            // compare against it on the next save.
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxST.SelectedValue.Trim().Equals("") ? " " : cbxST.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDB);

            // All factor rows of the key are read. Only rows whose id appears in TJYZList fill a
            // box, and only for JZ01 to JZ10.
            tSQL.Add("select XLXSJGBYZZ1_YZID, XLXSJGBYZZ1_YZZ, XLXSJGBYZZ1_WHR, XLXSJGBYZZ1_WHRID, XLXSJGBYZZ1_WHSJ from XLXSJGBYZZ1 ");
            tSQL.Add("where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID order by XLXSJGBYZZ1_YZID");

            tSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            tSQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            tSQL.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            tSQL.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim().Equals("") ? " " : cbxST.SelectedValue.Trim();
            tSQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            DataSet ds = tDB.OpenDataSet(tSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sYZID = ds.Tables[0].Rows[i]["XLXSJGBYZZ1_YZID"].ToString().Trim();
                // The stored factor value is read as text and converted to a double before it goes
                // into the matching box.
                double dYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ1_YZZ"].ToString().Trim());

                // This is a substring test on "ID|", so the id must be followed by a pipe
                // somewhere in the list text to count.
                if (PageParam.GetRTrimString("TJYZList").Contains(sYZID + "|"))
                {
                    if (sYZID.Equals("JZ01"))
                    {
                        adjustFactor1Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor1Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ02"))
                    {
                        adjustFactor2Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor2Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ03"))
                    {
                        adjustFactor3Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor3Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ04"))
                    {
                        adjustFactor4Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor4Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ05"))
                    {
                        adjustFactor5Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor5Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ06"))
                    {
                        adjustFactor6Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor6Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ07"))
                    {
                        adjustFactor7Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor7Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ08"))
                    {
                        adjustFactor8Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor8Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ09"))
                    {
                        adjustFactor9Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor9Box.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ10"))
                    {
                        adjustFactor10Box.DecimalPlaces = GetXSWS(sYZID);
                        adjustFactor10Box.Value = dYZZ;
                    }
                }
            }
        }

        /// <summary>
        /// A new record takes the price table id from the page parameters and is stamped with the
        /// current user and time.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ1_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // When the flag parameter is "Y", the model, spec, standard and voltage are prefilled
            // from the key parameters.
            if (PageParam.GetRTrimString("YCLQDCXWSZ") == "Y")
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ1_XLXHID");
                txtXLGGID.Text = PageParam.GetRTrimString("XLXSJGBYZZ1_XLGGID");
                cbxST.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ1_XLBZID");
                cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ1_DYDJID");
            }

            // A separate XLXHID parameter, when present, sets the model selection. It is applied
            // last, so it wins over the value set from the flag.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }

        /// <summary>
        /// A copy keeps the copied field values but takes the price table id from the page
        /// parameters and stamps the current user and time again.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ1_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Rejects the save if the spec text holds characters that the current option forbids, or
        /// if any listed factor's row already exists under the target key. Otherwise the base
        /// validation decides.
        /// </summary>
        protected override bool DataLogicValid()
        {
            string sOption = GetOption(102579000, "XLJGU007");
            // Option "A" forbids '*', 'x' and 'X'; option "B" forbids '×', 'x' and 'X'. Any other
            // option skips the spec check.
            if (sOption.Equals("A"))
            {
                if (txtXLGGID.Text.Contains("*") || txtXLGGID.Text.Contains("x") || txtXLGGID.Text.Contains("X"))
                {
                    ShowMessage("规格中出现*、x、X，不允许保存！");
                    return false;
                }
            }
            else if (sOption.Equals("B"))
            {
                if (txtXLGGID.Text.Contains("×") || txtXLGGID.Text.Contains("x") || txtXLGGID.Text.Contains("X"))
                {
                    ShowMessage("规格中出现×、x、X，不允许保存！");
                    return false;
                }
            }

            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDB);

            string sXLBZID = cbxST.SelectedValue.Trim().Equals("") ? " " : cbxST.SelectedValue.Trim();
            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] arrRow = sTJYZList.Split(',');
            // One existence query is run per TJYZList entry. The id is the text before the first
            // '|', so "JZ02|B" checks JZ02.
            for (int i = 0; i < arrRow.Length; i++)
            {
                // Clear resets the builder so that each pass binds its parameters against fresh
                // statement text.
                tSQL.Clear();
                tSQL.Add("select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID and XLXSJGBYZZ1_YZID=:pYZID");

                // Add and Copy create new rows, so any existing row with the same key and factor
                // id is a clash.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    tSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    tSQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    tSQL.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
                    tSQL.ParamByName("pXLBZID").Value = sXLBZID;
                    tSQL.ParamByName("pDYDJID").Value = sDYDJID;
                    tSQL.ParamByName("pYZID").Value = arrRow[i].Split('|')[0];

                    if (tDB.OpenDataSet(tSQL).Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
                else
                {
                    // Edit may keep its own key. A row counts as a clash only if it differs from
                    // the old key in model, spec, standard or voltage, so the record being edited
                    // never blocks its own save. If the key is unchanged, the extra condition
                    // cannot match any row with the same values.
                    tSQL.Add(" and (XLXSJGBYZZ1_XLXHID<>:pOLDXLXHID or XLXSJGBYZZ1_XLGGID<>:pOLDXLGGID or XLXSJGBYZZ1_XLBZID<>:pOLDXLBZID or XLXSJGBYZZ1_DYDJID<>:pOLDDYDJID) ");

                    tSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    tSQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    tSQL.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
                    tSQL.ParamByName("pXLBZID").Value = sXLBZID;
                    tSQL.ParamByName("pDYDJID").Value = sDYDJID;
                    tSQL.ParamByName("pYZID").Value = arrRow[i].Split('|')[0];
                    tSQL.ParamByName("pOLDXLXHID").Value = txtOLD_XLXHID.Value.Trim();
                    tSQL.ParamByName("pOLDXLGGID").Value = txtOLD_XLGGID.Value.Trim();
                    tSQL.ParamByName("pOLDXLBZID").Value = txtOLD_XLBZID.Value.Trim().Equals("") ? " " : txtOLD_XLBZID.Value.Trim();
                    tSQL.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();

                    if (tDB.OpenDataSet(tSQL).Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
            }

            return base.DataLogicValid();
        }

        protected override bool Master_BeforeEditAction(Object sender, EventArgs e)
        {
            return base.Master_BeforeEditAction(sender, e);
        }

        /// <summary>
        /// Limits the delete to the current key and to the factor ids in TJYZList, so rows for
        /// factors outside the list stay in place.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(Object sender, EventArgs e)
        {
            string sYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID and "
                                         + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", sYZIDList);

            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// The base check runs first. If it fails, neither the statement nor the maintainer fields
        /// change.
        /// </summary>
        protected override bool Master_BeforeSaveAction(Object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            string sYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            // The update finds rows by the OLD_ key values and writes the new key values, so a
            // changed key moves the listed factor rows. A null voltage is stored as a single
            // space.
            entity.EntityTable.UpdateSql = " update XLXSJGBYZZ1  set XLXSJGBYZZ1_XLXHID= :XLXSJGBYZZ1_XLXHID, XLXSJGBYZZ1_XLGGID = :XLXSJGBYZZ1_XLGGID,  XLXSJGBYZZ1_XLBZID = :XLXSJGBYZZ1_XLBZID, XLXSJGBYZZ1_DYDJID = isnull(:XLXSJGBYZZ1_DYDJID,' '),XLXSJGBYZZ1_TJDH = :XLXSJGBYZZ1_TJDH "
                                         + "  where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:OLD_XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:OLD_XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:OLD_XLXSJGBYZZ1_XLBZID  and XLXSJGBYZZ1_DYDJID=:OLD_XLXSJGBYZZ1_DYDJID and "
                                         + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", sYZIDList);

            // The maintainer name, id and time are stamped on every save, after the base check has
            // passed.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        /// <summary>
        /// After the base save, replaces this key's rows for the listed factors with fresh rows
        /// built from the number boxes.
        /// </summary>
        protected override bool Master_AfterSaveAction(Object sender, EventArgs e)
        {
            // The old-key fields are updated to the saved key before anything else, so the next
            // postback's LoadRecord and validation work from the saved key. txtYZID takes the
            // FirstYZID parameter.
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxST.SelectedValue.Trim().Equals("") ? " " : cbxST.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string sJGBID = txtJGBID.Value.Trim();
            string sXLXHID = cbxXLXHID.SelectedValue.Trim();
            string sXLGGID = txtXLGGID.Text.Trim();
            string sXLBZID = cbxST.SelectedValue.Trim().Equals("") ? " " : cbxST.SelectedValue.Trim();
            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDB);

            string sYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            // All listed factor rows under the new key are deleted before the inserts. Without
            // this step, the rows moved by UpdateSql would give duplicates.
            tSQL.Clear();
            tSQL.Add("delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID and "
                     + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", sYZIDList));
            tSQL.ParamByName("pJGBID").Value = sJGBID;
            tSQL.ParamByName("pXLXHID").Value = sXLXHID;
            tSQL.ParamByName("pXLGGID").Value = sXLGGID;
            tSQL.ParamByName("pXLBZID").Value = sXLBZID;
            tSQL.ParamByName("pDYDJID").Value = sDYDJID;
            tDB.ExecSQL(tSQL);

            string[] arrRow = PageParam.GetRTrimString("TJYZList").Split(',');
            // The time is taken once, so every row written in this save carries the same
            // maintenance time.
            DateTime dtNow = DateTime.Now;

            // One insert is run per list entry from JZ01 to JZ10, using that box's value. Other
            // entries execute nothing.
            for (int i = 0; i < arrRow.Length; i++)
            {
                tSQL.Clear();
                tSQL.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                tSQL.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pTJDH,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                tSQL.ParamByName("pXLXHID").Value = sXLXHID;
                tSQL.ParamByName("pXLGGID").Value = sXLGGID;
                tSQL.ParamByName("pXLBZID").Value = sXLBZID;
                tSQL.ParamByName("pDYDJID").Value = sDYDJID;
                tSQL.ParamByName("pTJDH").Value = txtTJDH.Text.Trim();
                tSQL.ParamByName("pWHR").Value = tSession.UserName;
                tSQL.ParamByName("pWHRID").Value = tSession.UserId;
                tSQL.ParamByName("pWHSJ").Value = dtNow;

                if (arrRow[i].StartsWith("JZ01|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ01";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor1Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ02|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ02";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor2Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ03|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ03";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor3Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ04|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ04";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor4Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ05|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ05";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor5Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ06|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ06";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor6Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ07|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ07";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor7Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ08|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ08";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor8Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ09|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ09";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor9Box.Value;
                    tDB.ExecSQL(tSQL);
                }
                else if (arrRow[i].StartsWith("JZ10|"))
                {
                    tSQL.ParamByName("pYZID").Value = "JZ10";
                    tSQL.ParamByName("pYZZ").Value = adjustFactor10Box.Value;
                    tDB.ExecSQL(tSQL);
                }
            }

            // The base after-save hook runs only after the factor rows have been written.
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// In Browse the model and voltage combos are reduced to one item holding the current
        /// value. In Add, Copy and Edit they are loaded with full lists.
        /// </summary>
        protected override void SetComboxItems()
        {
            if (ControlState == TControlState.Browse)
            {
                cbxXLXHID.ClearItems();
                cbxXLXHID.Items.Add(new ListItem(cbxXLXHID.SelectedValue.Trim(), cbxXLXHID.SelectedValue.Trim()));

                cbxDYDJID.ClearItems();
                cbxDYDJID.Items.Add(new ListItem(cbxDYDJID.SelectedValue.Trim(), cbxDYDJID.SelectedValue.Trim()));
            }
            else if (ControlState == TControlState.Copy || ControlState == TControlState.Add || ControlState == TControlState.Edit)
            {
                // The lists leave out entries whose TYBZ flag is 'Y' and treat a null flag as 'N'.
                // The second list passes true where the model list passes false.
                TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
                TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", true);
            }

            base.SetComboxItems();
        }

        #region 初始化
        /// <summary>
        /// Fills the standard combo. When a BJDID parameter is present, the list also includes the
        /// standards used by that document's detail rows.
        /// </summary>
        private void InitControls()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");

            if (!sBJDID.Equals(""))
            {
                // The union keeps standards with ids shorter than ten characters, together with
                // every standard the document references, whatever its length. DISTINCT removes
                // the entries that appear in both.
                string sSQL = " SELECT DISTINCT XLBZ_XLBZID, XLBZ_XLBZLXMC FROM ( SELECT XLBZ_XLBZID, XLBZ_XLBZLXMC FROM XLBZ WHERE 1=1 AND LEN(XLBZ_XLBZID) < 10";
                sSQL = sSQL + "  UNION ALL SELECT DISTINCT XLXSBJYLZDMX_XLBZID AS XLBZ_XLBZID, XLBZ_XLBZLXMC FROM XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH=XLXSBJYLZD_SQDH LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSBJYLZDMX_XLBZID WHERE XLXSBJYLZD_BJDID ='" + QuoteValue(sBJDID) + "')  T ORDER BY  XLBZ_XLBZID";
                TComboBox.SetComboBox("DBERP", cbxST, sSQL, true);
            }
            else
            {
                // Without a document only ids shorter than ten characters are listed, ordered by
                // the PX column and then by id.
                TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 and len(XLBZ_XLBZID)<10 order by XLBZ_PX,XLBZ_XLBZID", true);
            }
        }

        /// <summary>
        /// Each list entry sets the matching label to its caption followed by a full-width colon.
        /// For example, "JZ03|B" sets adjustFactor3Label to "B：". Labels without an entry keep
        /// their markup text.
        /// </summary>
        private void SetTJYZLable()
        {
            string sList = PageParam.GetRTrimString("TJYZList");
            string[] arrRow = sList.Split(',');
            for (int i = 0; i < arrRow.Length; i++)
            {
                if (arrRow[i].StartsWith("JZ01|"))
                {
                    adjustFactor1Label.Text = arrRow[i].Replace("JZ01|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ02|"))
                {
                    adjustFactor2Label.Text = arrRow[i].Replace("JZ02|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ03|"))
                {
                    adjustFactor3Label.Text = arrRow[i].Replace("JZ03|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ04|"))
                {
                    adjustFactor4Label.Text = arrRow[i].Replace("JZ04|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ05|"))
                {
                    adjustFactor5Label.Text = arrRow[i].Replace("JZ05|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ06|"))
                {
                    adjustFactor6Label.Text = arrRow[i].Replace("JZ06|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ07|"))
                {
                    adjustFactor7Label.Text = arrRow[i].Replace("JZ07|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ08|"))
                {
                    adjustFactor8Label.Text = arrRow[i].Replace("JZ08|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ09|"))
                {
                    adjustFactor9Label.Text = arrRow[i].Replace("JZ09|", "") + "：";
                }
                else if (arrRow[i].StartsWith("JZ10|"))
                {
                    adjustFactor10Label.Text = arrRow[i].Replace("JZ10|", "") + "：";
                }
            }
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 取调整因子的小数位数
        /// </summary>
        /// <param name="sYZID"></param>
        /// <returns></returns>
        private int GetXSWS(string sYZID)
        {
            // Returns 2 decimal places by default. It returns 5 only when the factor's active row
            // has JJFS "JJ", so an unknown id keeps 2.
            int iXSWS = 2;

            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDB);
            tSQL.Clear();
            tSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            tSQL.Add("  from XLXSTZYZ");
            tSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");
            tSQL.Add(" and XLXSTZYZ_YZID = :pYZID ");
            tSQL.ParamByName("pYZID").Value = sYZID;

            DataSet ds = tDB.OpenDataSet(tSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    iXSWS = 5;
            }

            return iXSWS;
        }

        /// <summary>
        /// Builds a factor entry table inside divTop from the active factors, two factors per row.
        /// If there are no factors, nothing is added.
        /// </summary>
        public void CreateTZYZMaster(CMISproSession tSession, HtmlGenericControl divTop)
        {
            Table tblJYD = new Table();
            tblJYD.ID = "TblJYD";
            tblJYD.HorizontalAlign = HorizontalAlign.Left;
            tblJYD.CellPadding = 0;
            tblJYD.CellSpacing = 0;

            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDB);
            tSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS from XLXSTZYZ ");
            tSQL.Add(" where XLXSTZYZ_MXBH='JZJ' ");
            tSQL.Add("   and XLXSTZYZ_TJYS='1' ");
            tSQL.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet ds = tDB.OpenDataSet(tSQL);

            // Whole pairs come first and a single leftover factor goes on a final row. With 5
            // factors, rows hold (0,1) and (2,3), then factor 4 alone.
            int iCount = ds.Tables[0].Rows.Count;
            if (iCount <= 0)
                return;

            //每行放两个因子
            for (int i = 0; i < iCount / 2; i++)
            {
                TableRow row = new TableRow();
                row.Height = Unit.Pixel(35);
                // The first factor in a row gets a 90px label cell and an 84px unit cell; the
                // second gets 98px and 20px.
                AddFactorCells(row, ds.Tables[0].Rows[2 * i], "90px", "84px");
                AddFactorCells(row, ds.Tables[0].Rows[2 * i + 1], "98px", "20px");
                tblJYD.Rows.Add(row);
            }

            if (iCount % 2 != 0)
            {
                TableRow row = new TableRow();
                row.Height = Unit.Pixel(35);
                AddFactorCells(row, ds.Tables[0].Rows[iCount - 1], "90px", "84px");
                tblJYD.Rows.Add(row);
            }

            divTop.Controls.Add(tblJYD);
        }

        /// <summary>
        /// Adds three cells for one factor: the caption with a full-width colon, a number box, and
        /// a unit suffix.
        /// </summary>
        private static void AddFactorCells(TableRow row, DataRow drFactor, string sLabelWidth, string sUnitWidth)
        {
            string sYZID = drFactor["XLXSTZYZ_YZID"].ToString().Trim();
            string sYZMC = drFactor["XLXSTZYZ_YZMC"].ToString().Trim();
            string sJJFS = drFactor["XLXSTZYZ_JJFS"].ToString().Trim();

            TableCell cellLabel = new TableCell();
            cellLabel.Style.Add(HtmlTextWriterStyle.Width, sLabelWidth);
            cellLabel.HorizontalAlign = HorizontalAlign.Right;
            cellLabel.Text = sYZMC + "：";
            row.Cells.Add(cellLabel);

            TableCell cellInput = new TableCell();
            cellInput.HorizontalAlign = HorizontalAlign.Center;
            gtNumTextBox txtInput = new gtNumTextBox();
            txtInput.Width = Unit.Pixel(80);
            // Each box's ID is "txt_" plus the factor id, and its NAME attribute is the bare
            // factor id. The decimal places follow the same JJ rule as GetXSWS.
            txtInput.ID = string.Format("txt_{0}", sYZID);
            txtInput.DecimalPlaces = sJJFS.Equals("JJ") ? 5 : 2;
            txtInput.Attributes.Add("NAME", sYZID);
            cellInput.Controls.Add(txtInput);
            row.Cells.Add(cellInput);

            TableCell cellUnit = new TableCell();
            cellUnit.Style.Add(HtmlTextWriterStyle.Width, sUnitWidth);
            cellUnit.HorizontalAlign = HorizontalAlign.Left;
            // JJFS "JJ" gets one suffix, "JD" and "KD" get a percent sign, and any other value
            // leaves the unit cell empty.
            if (sJJFS.Equals("JJ"))
                cellUnit.Text = "(元)";
            else if (sJJFS.Equals("JD") || sJJFS.Equals("KD"))
                cellUnit.Text = "(%)";
            row.Cells.Add(cellUnit);
        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal, so "a'b" becomes "a''b".
        /// A null value is returned as null.
        /// </summary>
        private static string QuoteValue(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        #endregion

        #region 属性
        /// <summary>
        /// Casts the page's master page to MasterSingleCard. The cast throws if the page runs under
        /// a different master type.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)Page.Master; }
        }
        #endregion
    }
}

/*
 * Edits one quantity-interval record and its per-factor values. The record is keyed by JGBID,
 * DYDJID, XXJGID, DTCLID and the quote quantity bounds BJSLXX (lower) and BJSLSX (upper, where 0
 * means no upper limit). The page parameter TJYZList is a comma-separated list of entries such as
 * "BJ03|name(%)". It labels and enables the fixed boxes txtTJYZ1–txtTJYZ20 and decides which
 * stored values are loaded, checked for overlapping intervals and written back. Hidden txtOLD_*
 * fields carry the key as last loaded or saved across postbacks, so LoadRecord and the edit-mode
 * overlap check can still find the original record after key fields change on screen. After a
 * save, Master_AfterSaveAction deletes and re-inserts the factor rows for the current key.
 */
using System;
using System.Data;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{ 
    public partial class TZYZBJFInfo : SingleCardBase
    {
        /// <summary>
        /// Typed access to the page's master. Every FindControl lookup for the numbered factor
        /// boxes and labels goes through its ContentFormControl.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }
        /// <summary>
        /// Handed to the base class as CurEntity. LoadRecord fills its Param key values before
        /// calling base.LoadRecord.
        /// </summary>
        private VoltageFactorPriceEntity entity = new VoltageFactorPriceEntity();
        
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860089;
            UMName = "按导体材料电压芯线结构报价数量区间加价/报价数量";
            
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 450;
            PageWidth = 500;

            // The unit label follows option BJU003 of module 100860000 as resolved by
            // XLBJDUtils.GetDefaultBJU003: a result of "M" shows M, anything else shows Km. The
            // label text is also appended to ranges in the overlap error messages.
            if (XLBJDUtils.GetDefaultBJU003(GetOption(100860000, "BJU003")).Equals("M"))
            {
                this.lblBJSLDW.Text = "M";
            }
            else
            {
                this.lblBJSLDW.Text = "Km";
            }
            

            // Runs on every request, postbacks included, and before InitPage, so factor labels and
            // decimal places are rebuilt from TJYZList each time.
            SetTJYZLable();

            if (!IsPostBack)
            {
                // Only the first request seeds txtYZID. On postbacks the hidden value is kept and
                // LoadRecord passes it as the YZID key.
                InitControls();
            }
            
            InitPage();
        }

        /// <summary>
        /// Registers one numeric report column per general factor, taken from XLXSTZYZ rows with
        /// MXBH 'BJD' and TJYS 'F' in XSXH then YZID order. Each column is named TZYZ_ plus the
        /// trimmed factor ID and titled with the factor name.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            //查询通用因子主表
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ltsql = new SqlBuilder(db);
            ltsql.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='F' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = db.OpenDataSet(ltsql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string fldName = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string fldTitle = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                // These field names must equal the column aliases that ReportRecordSetAdd builds
                // from the same factor query, or the report cannot bind the values.
                this.AddUserReportField("XLXSBJDYZZF", fldName, fldTitle, "N");
            }

            base.ReportDataSetAdd();
            return;
        }

        /// <summary>
        /// Builds a one-row pivot of this record's factor values, with one summed column per
        /// general factor. A factor with no stored row for the key yields 0 rather than being left
        /// out.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ltsql = new SqlBuilder(db);

            SqlBuilder tmpTSQL = new SqlBuilder(db);
            tmpTSQL.Clear();
            tmpTSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            tmpTSQL.Add("  from XLXSTZYZ");
            tmpTSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='F' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet tmpTZYZDS = db.OpenDataSet(tmpTSQL);
            for (int i = 0; i < tmpTZYZDS.Tables[0].Rows.Count; i++)
            {
                // For factors BJ01 and BJ02 the fragments are ",sum(decode(XLXSBJDYZZF_YZID,
                // 'BJ01', XLXSBJDYZZF_YZZ, 0)) as TZYZ_BJ01" and the same with BJ02. Summing over
                // the key's rows leaves only the one matching value in each column.
                ltsql.Add(string.Format(",sum(decode(XLXSBJDYZZF_YZID, '{0}', XLXSBJDYZZF_YZZ, 0)) as TZYZ_{0}", tmpTZYZDS.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // Every fragment starts with a comma, so the constant 1 supplies a first select item.
            // The filter on all six key columns is then appended.
            ltsql.Text = "select 1" + ltsql.Text
                + " from XLXSBJDYZZF where XLXSBJDYZZF_JGBID=:pJGBID and XLXSBJDYZZF_DYDJID = :pDYDJID"
                + " and XLXSBJDYZZF_XXJGID= :pXXJGID and XLXSBJDYZZF_DTCLID= :pDTCLID"
                + " and XLXSBJDYZZF_BJSLSX= :pBJSLSX and XLXSBJDYZZF_BJSLXX= :pBJSLXX";
            ltsql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            // A blank voltage grade or XXJGID is matched as a single space, the form in which
            // Master_AfterSaveAction writes blank keys.
            ltsql.ParamByName("pDYDJID").Value = ((cbxDYDJID.SelectedValue.Trim().Equals("")) ? " " : cbxDYDJID.SelectedValue.Trim());
            ltsql.ParamByName("pXXJGID").Value = ((this.txtXXJGID.Text.Trim().Equals("")) ? " " : this.txtXXJGID.Text.Trim());
            ltsql.ParamByName("pDTCLID").Value = cbxDTCLID.SelectedValue.Trim();
            ltsql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            ltsql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;

            AddUserReportSQL("XLXSBJDYZZF", ltsql);

            base.ReportRecordSetAdd();

            return;
        }

        /// <summary>
        /// Maintainer name and time are always read-only. In Add, Copy and Edit, all 20 factor
        /// boxes are disabled first and then only those listed in TJYZList are re-enabled. In other
        /// states the base class alone decides.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    txt.Enabled = false;
                }


                string[] tmpTJYZs = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < tmpTJYZs.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // The two-digit padding plus the trailing "|" make the match exact on the
                        // ID part. Entry "BJ03|name(%)" enables txtTJYZ3 and no other box.
                        string tmpID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (tmpTJYZs[i].StartsWith(tmpID))
                        {
                            txt.Enabled = true;
                        }
                    }
                }

            }
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from page parameters. On postbacks it comes from
            // the hidden txtOLD_* fields and txtYZID, which hold the key as last loaded or saved.
            // This lets the original record be found even when the user has changed the key fields
            // on screen.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZF_JGBID", PageParam.GetRTrimString("XLXSBJDYZZF_JGBID"));
                // Blank DYDJID, XXJGID and DTCLID become a single space, matching how the save
                // path stores blank keys.
                entity.Param.Add("XLXSBJDYZZF_DYDJID", (PageParam.GetRTrimString("XLXSBJDYZZF_DYDJID").Equals("")) ? " " : PageParam.GetRTrimString("XLXSBJDYZZF_DYDJID"));
                entity.Param.Add("XLXSBJDYZZF_XXJGID", (PageParam.GetRTrimString("XLXSBJDYZZF_XXJGID").Equals("")) ? " " : PageParam.GetRTrimString("XLXSBJDYZZF_XXJGID"));
                entity.Param.Add("XLXSBJDYZZF_DTCLID", (PageParam.GetRTrimString("XLXSBJDYZZF_DTCLID").Equals("")) ? " " : PageParam.GetRTrimString("XLXSBJDYZZF_DTCLID"));
                entity.Param.Add("XLXSBJDYZZF_BJSLSX", PageParam.GetRTrimString("XLXSBJDYZZF_BJSLSX"));
                entity.Param.Add("XLXSBJDYZZF_BJSLXX", PageParam.GetRTrimString("XLXSBJDYZZF_BJSLXX"));
                entity.Param.Add("XLXSBJDYZZF_YZID", PageParam.GetRTrimString("XLXSBJDYZZF_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZF_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZF_DYDJID", (txtOLD_DYDJID.Value.Trim().Equals("")) ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZF_XXJGID", (txtOLD_XXJGID.Value.Trim().Equals("")) ? " " : txtOLD_XXJGID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZF_DTCLID", (txtOLD_DTCLID.Value.Trim().Equals("")) ? " " : txtOLD_DTCLID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZF_BJSLSX", txtOLD_BJSLSX.Value);
                entity.Param.Add("XLXSBJDYZZF_BJSLXX", txtOLD_BJSLXX.Value);
                entity.Param.Add("XLXSBJDYZZF_YZID", txtYZID.Value.Trim());
            }
            
            base.LoadRecord();

            // Snapshot of the key now on screen. DataLogicValid uses it in Edit mode to exclude
            // this record from the overlap check, and the next postback uses it to reload the
            // record.
            txtOLD_DYDJID.Value = (cbxDYDJID.SelectedValue.Trim().Equals("")) ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_XXJGID.Value = (txtXXJGID.Text.Trim().Equals("")) ? " " : txtXXJGID.Text.Trim();
            txtOLD_DTCLID.Value = (cbxDTCLID.SelectedValue.Trim().Equals("")) ? " " : cbxDTCLID.SelectedValue.Trim();
            txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();
            txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();

            // Factor values are read with the on-screen key, after base.LoadRecord has filled the
            // controls.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder openTSQL = new SqlBuilder(db);
            openTSQL.Clear();
            openTSQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", "F"));
            openTSQL.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XXJGID=:pXXJGID  ", "F"));
            openTSQL.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID ", "F"));
            openTSQL.Add(string.Format("     and XLXSBJDYZZ{0}_DTCLID=:pDTCLID ", "F"));
            openTSQL.Add(string.Format("     and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX ", "F"));
            openTSQL.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "F"));
            openTSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            openTSQL.ParamByName("pDYDJID").Value = ((cbxDYDJID.SelectedValue.Trim().Equals("")) ? " " : cbxDYDJID.SelectedValue.Trim());
            openTSQL.ParamByName("pDTCLID").Value = ((cbxDTCLID.SelectedValue.Trim().Equals("")) ? " " : cbxDTCLID.SelectedValue.Trim());
            openTSQL.ParamByName("pXXJGID").Value = ((this.txtXXJGID.Text.Trim().Equals("")) ? " " : this.txtXXJGID.Text.Trim());
            openTSQL.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            openTSQL.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
            DataSet ds = db.OpenDataSet(openTSQL);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string yzid = ds.Tables[0].Rows[i][0].ToString().Trim();
                double yzzf = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                
                // Only factors listed in TJYZList are shown; a stored value for an unlisted factor
                // is ignored. The inner loop puts the value into the box whose BJnn equals yzid,
                // for example BJ07 into txtTJYZ7.
                if (PageParam.GetRTrimString("TJYZList").Contains(yzid + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string tmpID = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (yzid.Equals(tmpID)) txt.Value = yzzf;
                    }
                }
            }
            
        }

        /// <summary>
        /// New records take JGBID from the page parameter and are stamped with the current user and
        /// time as maintainer.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZF_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            
        }

        protected override void OnCopyRecorder()
        {
            // Same JGBID and maintainer stamping as a new record, applied after the base copy
            // logic has run.
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZF_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Stops at the first failure with a message. Checks run in this order: empty conductor or
        /// voltage grade, negative bounds, a lower bound above a non-zero upper bound. Last comes
        /// any listed factor whose interval overlaps an existing row with the same JGBID, factor,
        /// conductor, voltage grade and XXJGID.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            if (this.cbxDTCLID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("导体材料不允许为空！");
                return false;
            }

            if (this.cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("电压等级不允许为空！");
                return false;
            }

            if (this.txtBJSLXX.Value < 0)
            {
                ShowMessage("报价数量下限--不允许为负数！");
                return false;
            }

            if (this.txtBJSLSX.Value < 0)
            {
                ShowMessage("报价数量上限--不允许为负数！");
                return false;
            }
            else
            {
                // An upper bound of 0 means open-ended, so the order check applies only to a
                // non-zero upper bound. Lower 500 with upper 0 passes; lower 500 with upper 300
                // fails.
                if (this.txtBJSLSX.Value != 0)
                {
                    if (this.txtBJSLXX.Value > this.txtBJSLSX.Value)
                    {
                        ShowMessage("报价数量下限不允许超过报价数量上限！");
                        return false;
                    }
                }
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder openTSQL = new SqlBuilder(db);
            
            // The overlap query runs once per TJYZList entry, using the part before "|" as the
            // factor ID.
            string[] tmpTJYZs = PageParam.GetRTrimString("TJYZList").Split(',');

            for (int i = 0; i < tmpTJYZs.Length; i++)
            {
                // Add and Copy compare against every existing row. The else branch, taken in any
                // other state, also leaves out the row whose five key columns equal the txtOLD_*
                // snapshot, which is the record being edited.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    openTSQL.Clear();
                    openTSQL.Add(@"select XLXSBJDYZZF_DYDJID, XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID, XLXSBJDYZZF_BJSLXX,XLXSBJDYZZF_BJSLSX ");
                    openTSQL.Add(@"from XLXSBJDYZZF ");
                    openTSQL.Add(@"where XLXSBJDYZZF_JGBID=:pJGBID and XLXSBJDYZZF_YZID=:pYZID ");
                    openTSQL.Add(@" and XLXSBJDYZZF_XXJGID=:pXXJGID and XLXSBJDYZZF_DTCLID=:pDTCLID  and XLXSBJDYZZF_DYDJID=:pDYDJID");
                    // An existing row overlaps if its lower bound lies in [new lower, new upper),
                    // with no top when new upper is 0. It also overlaps if its non-zero upper lies
                    // in (new lower, new upper], or if new upper is 0 and its upper is above new
                    // lower or is itself 0. Finally, it overlaps if it starts below new lower and
                    // ends open or above new upper. Existing 100–500 against new 300–800 overlaps;
                    // against new 500–800 it does not, since bounds may touch.
                    openTSQL.Add(@" and ((XLXSBJDYZZF_BJSLXX>=:pBJSLXX ");

                    if (this.txtBJSLSX.Value != 0)
                    {
                        openTSQL.Add(@"   and XLXSBJDYZZF_BJSLXX<:pBJSLSX ");
                    }

                    openTSQL.Add(@"        ) ");
                    openTSQL.Add(@"     or (");
                    if (this.txtBJSLSX.Value != 0)
                    {
                        openTSQL.Add(@"     XLXSBJDYZZF_BJSLSX>0 and XLXSBJDYZZF_BJSLSX>:pBJSLXX and XLXSBJDYZZF_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        openTSQL.Add(@"     (XLXSBJDYZZF_BJSLSX>0 and XLXSBJDYZZF_BJSLSX>:pBJSLXX) or (XLXSBJDYZZF_BJSLSX=0) ");
                    }
                    openTSQL.Add(@"        ) ");
                    openTSQL.Add(@"     or (XLXSBJDYZZF_BJSLXX<:pBJSLXX and (XLXSBJDYZZF_BJSLSX=0 or XLXSBJDYZZF_BJSLSX>:pBJSLSX))");
                    openTSQL.Add(@"      ) ");

                    openTSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    openTSQL.ParamByName("pYZID").Value = tmpTJYZs[i].Split('|')[0];
                    openTSQL.ParamByName("pDYDJID").Value = ((cbxDYDJID.SelectedValue.Trim().Equals("")) ? " " : cbxDYDJID.SelectedValue.Trim());
                    openTSQL.ParamByName("pXXJGID").Value = ((txtXXJGID.Text.Trim().Equals("")) ? " " : txtXXJGID.Text.Trim());
                    openTSQL.ParamByName("pDTCLID").Value = ((cbxDTCLID.SelectedValue.Trim().Equals("")) ? " " : cbxDTCLID.SelectedValue.Trim());
                    openTSQL.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
                    
                    if (this.txtBJSLSX.Value != 0)
                    {
                        openTSQL.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
                    }
                    DataSet ds = db.OpenDataSet(openTSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // {0} is the TJYZList entry with "(X)" removed, and {1} gives the
                        // conflicting row's conductor, voltage grade and XXJGID. {2} is that row's
                        // range plus the unit label, shown as "500～--Km" when its upper bound is
                        // 0. Only the first conflicting row is reported.
                        ShowMessage(string.Format("因子{0}与已有报价数量区间【{2}】{1}的记录有交集，不允许保存！",
                                tmpTJYZs[i].Replace("(X)", ""),
                                "（导体材料：" +ds.Tables[0].Rows[0]["XLXSBJDYZZF_DTCLID"].ToString().Trim()+ "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZF_DYDJID"].ToString().Trim()
                                + "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSBJDYZZF_XXJGID"].ToString().Trim() + "）",
                                (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLSX"].ToString()) != 0) 
                                ? ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLSX"].ToString().Trim()+this.lblBJSLDW.Text.Trim()
                                    : ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLXX"].ToString().Trim() + "～--"+ this.lblBJSLDW.Text.Trim()));
                        return false;
                    }
                }

                else
                {
                    openTSQL.Clear();
                    openTSQL.Add(@"select XLXSBJDYZZF_DYDJID,XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID,XLXSBJDYZZF_BJSLXX,XLXSBJDYZZF_BJSLSX ");
                    openTSQL.Add(@"from XLXSBJDYZZF ");
                    openTSQL.Add(@"where XLXSBJDYZZF_JGBID=:pJGBID and XLXSBJDYZZF_YZID=:pYZID ");
                    // A row is skipped only when all five of its key columns equal the pre-edit
                    // values. If any one differs, it is a different record and takes part in the
                    // check.
                    openTSQL.Add(@" and (XLXSBJDYZZF_BJSLXX<>:pOLDBJSLXX or XLXSBJDYZZF_BJSLSX<>:pOLDBJSLSX ");
                    openTSQL.Add(@" or XLXSBJDYZZF_XXJGID<>:pOLDXXJGID or XLXSBJDYZZF_DTCLID<>:pOLDDTCLID or XLXSBJDYZZF_DYDJID<>:pOLDDYDJID)");
                    openTSQL.Add(@" and ((XLXSBJDYZZF_BJSLXX>=:pBJSLXX ");

                    if (this.txtBJSLSX.Value != 0)
                    {
                        openTSQL.Add(@"   and XLXSBJDYZZF_BJSLXX<:pBJSLSX ");
                    }

                    openTSQL.Add(@"        ) ");
                    openTSQL.Add(@"     or (");
                    if (this.txtBJSLSX.Value != 0)
                    {
                        openTSQL.Add(@"     XLXSBJDYZZF_BJSLSX>0 and XLXSBJDYZZF_BJSLSX>:pBJSLXX and XLXSBJDYZZF_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        openTSQL.Add(@"     (XLXSBJDYZZF_BJSLSX>0 and XLXSBJDYZZF_BJSLSX>:pBJSLXX) or (XLXSBJDYZZF_BJSLSX=0) ");
                    }
                    openTSQL.Add(@"        ) ");
                    openTSQL.Add(@"     or (XLXSBJDYZZF_BJSLXX<:pBJSLXX and (XLXSBJDYZZF_BJSLSX=0 or XLXSBJDYZZF_BJSLSX>:pBJSLSX))");
                    openTSQL.Add(@"      ) ");

                    // The same-dimension filter comes after the interval test here, but all
                    // conditions are joined by AND at top level, so the result matches the Add
                    // branch.
                    openTSQL.Add(@"      and (XLXSBJDYZZF_DYDJID=:pDYDJID and XLXSBJDYZZF_DTCLID=:pDTCLID ");
                    openTSQL.Add(@" and XLXSBJDYZZF_XXJGID=:pXXJGID) ");

                    openTSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    openTSQL.ParamByName("pYZID").Value = tmpTJYZs[i].Split('|')[0];
                    openTSQL.ParamByName("pOLDDYDJID").Value = ((txtOLD_DYDJID.Value.Trim().Equals("")) ? " " : txtOLD_DYDJID.Value.Trim());
                    openTSQL.ParamByName("pOLDXXJGID").Value = ((txtOLD_XXJGID.Value.Trim().Equals("")) ? " " : txtOLD_XXJGID.Value.Trim());
                    openTSQL.ParamByName("pOLDDTCLID").Value = ((txtOLD_DTCLID.Value.Trim().Equals("")) ? " " : txtOLD_DTCLID.Value.Trim());
                    openTSQL.ParamByName("pOLDBJSLXX").Value = this.txtOLD_BJSLXX.Value;
                    openTSQL.ParamByName("pOLDBJSLSX").Value = this.txtOLD_BJSLSX.Value;

                    openTSQL.ParamByName("pDYDJID").Value = ((cbxDYDJID.SelectedValue.Trim().Equals("")) ? " " : cbxDYDJID.SelectedValue.Trim());
                    openTSQL.ParamByName("pXXJGID").Value = ((txtXXJGID.Text.Trim().Equals("")) ? " " : txtXXJGID.Text.Trim());
                    openTSQL.ParamByName("pDTCLID").Value = ((cbxDTCLID.SelectedValue.Trim().Equals("")) ? " " : cbxDTCLID.SelectedValue.Trim());
                    openTSQL.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;

                    if (this.txtBJSLSX.Value != 0)
                    {
                        openTSQL.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
                    }
                    DataSet ds = db.OpenDataSet(openTSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage(string.Format("因子{0}与已有报价数量区间【{2}】{1}的记录有交集，不允许保存！",
                                tmpTJYZs[i].Replace("(X)", ""),
                                "（导体材料：" + ds.Tables[0].Rows[0]["XLXSBJDYZZF_DTCLID"].ToString().Trim() + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZF_DYDJID"].ToString().Trim()
                                + "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSBJDYZZF_XXJGID"].ToString().Trim() + "）",
                                (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLSX"].ToString()) != 0)
                                ? ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLSX"].ToString().Trim()+this.lblBJSLDW.Text.Trim() 
                                    : ds.Tables[0].Rows[0]["XLXSBJDYZZF_BJSLXX"].ToString().Trim() + "～--"+ this.lblBJSLDW.Text.Trim()));
                        return false;
                    }
                }
            }
            return true;
        }

        protected override bool Master_BeforeSaveAction(object sender, System.EventArgs e)
        {
            // The maintainer name, ID and current time are stamped only when the base pre-save
            // checks pass.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        /// <summary>
        /// Refreshes the txtOLD_* snapshot to the key just saved, so a following edit is checked
        /// and reloaded against it. It also resets txtYZID to FirstYZID.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, System.EventArgs e)
        {
            txtOLD_DYDJID.Value = (cbxDYDJID.SelectedValue.Trim().Equals("")) ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_XXJGID.Value = (this.txtXXJGID.Text.Trim().Equals("")) ? " " : this.txtXXJGID.Text.Trim();
            txtOLD_DTCLID.Value = (cbxDTCLID.SelectedValue.Trim().Equals("")) ? " " : cbxDTCLID.SelectedValue.Trim();
            txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string tmpJGBID = txtJGBID.Value.Trim();
            // Same blank-to-space rule as the lookups, so the rows written here are the ones
            // LoadRecord and the overlap check will find.
            string tmpDYDJID = ((cbxDYDJID.SelectedValue.Trim().Equals("")) ? " " : cbxDYDJID.SelectedValue.Trim());
            string tmpXXJGID = ((this.txtXXJGID.Text.Trim().Equals("")) ? " " : this.txtXXJGID.Text.Trim());
            string tmpDTCLID = ((cbxDTCLID.SelectedValue.Trim().Equals("")) ? " " : cbxDTCLID.SelectedValue.Trim());

            // Factor values are rewritten rather than updated: every XLXSBJDYZZF row for the
            // current key is deleted, then one row is inserted per listed factor.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tmpTSQL = new SqlBuilder(db);
            tmpTSQL.Clear();
            tmpTSQL.Add(string.Format(@"delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XXJGID=:pXXJGID and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and XLXSBJDYZZ{0}_DTCLID=:pDTCLID  and  XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX  ", "F"));
            tmpTSQL.ParamByName("pJGBID").Value = tmpJGBID;
            tmpTSQL.ParamByName("pXXJGID").Value = tmpXXJGID;
            tmpTSQL.ParamByName("pDYDJID").Value = tmpDYDJID;
            tmpTSQL.ParamByName("pDTCLID").Value = tmpDTCLID;
            tmpTSQL.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            tmpTSQL.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
            db.ExecSQL(tmpTSQL);

            string[] tmpTJYZs = PageParam.GetRTrimString("TJYZList").Split(',');

            // Taken once before the loop, so every inserted row carries the same maintenance time.
            DateTime dt = DateTime.Now;
            for (int i = 0; i < tmpTJYZs.Length; i++)
            {
                tmpTSQL.Clear();
                tmpTSQL.Add(string.Format(@"insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XXJGID, XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_DTCLID, XLXSBJDYZZ{0}_BJSLSX, XLXSBJDYZZ{0}_BJSLXX, ", "F"));
                tmpTSQL.Add(string.Format(@"                         XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "F"));
                tmpTSQL.Add(string.Format(@" values(:pJGBID,:pXXJGID, :pDYDJID,:pDTCLID,:pBJSLSX,:pBJSLXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)", new Object[] { }));


                tmpTSQL.ParamByName("pJGBID").Value = tmpJGBID;
                tmpTSQL.ParamByName("pDTCLID").Value = tmpDTCLID;
                tmpTSQL.ParamByName("pDYDJID").Value = tmpDYDJID;
                tmpTSQL.ParamByName("pXXJGID").Value = tmpXXJGID;
                tmpTSQL.ParamByName("pBJSLSX").Value = txtBJSLSX.Value.ToString().Trim();
                tmpTSQL.ParamByName("pBJSLXX").Value = txtBJSLXX.Value.ToString().Trim();
                tmpTSQL.ParamByName("pWHR").Value = tSession.UserName;
                tmpTSQL.ParamByName("pWHRID").Value = tSession.UserId;
                tmpTSQL.ParamByName("pWHSJ").Value = dt;
                
                // Only the box whose "BJnn|" prefix matches the entry is written. Entry
                // "BJ05|name(元)" inserts YZID BJ05 with the value of txtTJYZ5. An entry whose
                // prefix is none of BJ01–BJ20 inserts nothing.
                for (int j = 1; j <= 20; j++)
                {
                    string tmpID = "BJ" + j.ToString().PadLeft(2, '0')+"|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (tmpTJYZs[i].StartsWith(tmpID))
                    {
                        tmpTSQL.ParamByName("pYZID").Value = tmpID.TrimEnd('|');
                        tmpTSQL.ParamByName("pYZZ").Value = txt.Value;
                        
                        db.ExecSQL(tmpTSQL);

                    }
                }
            }
                        
            // The base action runs only after the factor rows are rewritten, and its result
            // becomes this method's result.
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            // Voltage grades come from XLDYDJB, ordered by XH, with the ID used as both value and
            // text. Rows whose TYBZ is 'Y' are excluded, and a null TYBZ counts as 'N'.
            TComboBox.SetComboBox("DBERP", cbxDYDJID,
                                    "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ",
                                    false);

            // Conductors come from XLDTCLB rows whose WLID is a single space, listed by ID with
            // WLMC alongside and deduplicated by distinct.
            TComboBox.SetComboBox("DBERP", cbxDTCLID,
                        "select distinct XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", false);


            base.SetComboxItems();
        }

        private void InitControls()
        {
            // Seeds the YZID key that LoadRecord reads back from txtYZID on postbacks.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// Labels each listed factor box from its TJYZList entry and sets its precision. For entry
        /// "BJ04|name(%)", lblTJYZ4 reads "name(%)：" and txtTJYZ4 gets 2 decimals. A "(元)" suffix
        /// also gives 2 decimals. A "(X)" suffix gives 4 decimals and is removed from the label.
        /// </summary>
        private void SetTJYZLable()
        {
            string[] tmpTJYZs = PageParam.GetRTrimString("TJYZList").Split(',');

            for (int i = 0; i < tmpTJYZs.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string tmpID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lb = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    
                    if (tmpTJYZs[i].StartsWith(tmpID))
                    {
                        string jgzll = tmpTJYZs[i].Replace(tmpID, "").Replace("(X)","") + "：";
                        lb.Text = jgzll;
                        
                        
                        // Other suffixes leave DecimalPlaces unchanged. Boxes with no matching
                        // entry keep their markup label and precision.
                        if (tmpTJYZs[i].EndsWith("(%)") || tmpTJYZs[i].EndsWith("(元)"))
                        {
                            txt.DecimalPlaces = 2;
                        }
                        else if (tmpTJYZs[i].EndsWith("(X)"))
                        {
                            txt.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }
    } 
}

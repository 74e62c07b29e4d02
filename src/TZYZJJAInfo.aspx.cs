/*
 * Edits one price adjustment record, keyed by a price table id, a catalog id and a spec, whose up
 * to ten adjustment factor values (JZ01 to JZ10) are stored as separate rows in XLXSJGBYZZA. Which
 * factors appear comes from the page parameter TJYZList, a comma-separated list of "ID|label"
 * entries. SetTJYZLable, SetControlState, DataLogicValid and Master_AfterSaveAction each split
 * that list and map each ID to its AdjustFactorN box. LoadRecord fills the boxes from existing
 * rows and keeps the loaded catalog and spec in hidden fields, which the edit-time duplicate check
 * compares against. A save first moves the listed rows to the new catalog and spec, then deletes
 * and re-inserts one row per listed factor; the report hooks add one numeric column per configured
 * factor.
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
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Coolite.Ext.Web;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC.UI;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.EXT;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJAInfo : SingleCardBase
    {
        /// <summary>
        /// Record object handed to the base class as CurEntity; LoadRecord fills its key Param
        /// entries, and the before-delete and before-save hooks overwrite its DeleteSql and
        /// UpdateSql.
        /// </summary>
        private PriceAdjustmentTable entity = new PriceAdjustmentTable();

        /// <summary>
        /// Casts the page's master page, so a page hosted under any other master type throws
        /// InvalidCastException on first access.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)(this.Page.Master); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Identity, entity and size are assigned before InitPage runs, and the factor labels
            // are set on every request, postback or not; only InitControls is limited to the first
            // request.
            this.UMID = 100860164;
            this.UMName = "按产品目录规格调表价";
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            this.PageHeight = 400;
            this.PageWidth = 500;

            SetTJYZLable();

            this.InitPage();
            if (!this.IsPostBack)
            {
                InitControls();
            }
        }

        //报表打印处理
        protected override void ReportDataSetAdd()
        {
            // Registers one numeric ("N") report field per configured factor (model JZJ, flag
            // 'A'), in display order then ID; for factor JZ03 the field is TZYZ_JZ03, which must
            // match the alias built for the same factor in ReportRecordSetAdd.
            TDatabase DbBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TmpSql = new SqlBuilder(DbBase);

            TmpSql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='A' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet DsTmp = DbBase.OpenDataSet(TmpSql);
            for (int i = 0; i < DsTmp.Tables[0].Rows.Count; i++)
            {
                string strField = "TZYZ_" + DsTmp.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string strTitle = DsTmp.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();

                this.AddUserReportField("XLXSCLQD", strField, strTitle, "N");
            }
            
            
            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase DbBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TmpSql = new SqlBuilder(DbBase);
            SqlBuilder TmpSql2 = new SqlBuilder(DbBase);

            // Uses the same filter and order as ReportDataSetAdd, so the pivot columns line up
            // one-to-one with the registered report fields.
            TmpSql2.Clear();
            TmpSql2.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            TmpSql2.Add("  from XLXSTZYZ");
            TmpSql2.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='A' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet DsTmp = DbBase.OpenDataSet(TmpSql2);
            for (int i = 0; i < DsTmp.Tables[0].Rows.Count; i++)
            {
                // Pivots factor rows into columns: decode yields YZZ only on the matching factor's
                // row and 0 elsewhere, and sum collapses the key's rows into one; for JZ01 this
                // appends ",sum(decode(XLXSJGBYZZA_YZID, 'JZ01', XLXSJGBYZZA_YZZ, 0)) as
                // TZYZ_JZ01".
                TmpSql.Add(string.Format( ",sum(decode(XLXSJGBYZZA_YZID, '{0}', XLXSJGBYZZA_YZZ, 0)) as TZYZ_{0}",DsTmp.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The leading "select 1" gives each fragment's leading comma something to follow, and
            // with no configured factors the query is just "select 1 from ..."; key values come
            // from the current controls with single quotes doubled, and having only aggregates,
            // the query returns a single row.
            TmpSql.Text = "select 1" + TmpSql.Text + " from XLXSJGBYZZA where XLXSJGBYZZA_JGBID='" + this.txtJGBID.Value.Trim().Replace("'", "''")
                + "' and XLXSJGBYZZA_CPMLID='" + this.CatalogCombo.SelectedValue.Trim().Replace("'", "''")
                + "' and XLXSJGBYZZA_XLGGID='" + this.SpecTextBox.Text.Trim().Replace("'", "''")
                + "' ";

            this.AddUserReportSQL("XLXSCLQD", TmpSql);
            base.ReportRecordSetAdd();
        }

        protected override void SetControlState()
        {
            // Maintainer name and time are always read-only here; they are filled in code by the
            // new, copy and save hooks.
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.MaintainTime.Enabled = false;
            // In add, copy and edit states every one of the ten factor boxes is disabled first,
            // and only those named in TJYZList are enabled again, so unlisted factors can never be
            // typed into.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy || this.ControlState == TControlState.Edit)
            {
                for (int l = 1; l <= 10; l++)
                {
                    // Looks each box up by the ID "AdjustFactor" plus 1..10 inside the master's
                    // content form; the cast throws if any of the ten IDs is missing or is not a
                    // numeric box.
                    N_CONTROL.gtNumTextBox txtTJYZ = (N_CONTROL.gtNumTextBox)this.Master.ContentFormControl.FindControl("AdjustFactor" + l);
                    txtTJYZ.Enabled = false;
                }
                string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
                string[] tjyz = sTJYZList.Split(',');
                for (int i = 0; i < tjyz.Length; i++)
                {
                    // The "|" in the prefix keeps JZ01 from also matching JZ10; an entry without
                    // "|" or with an ID outside JZ01..JZ10 matches no branch and is skipped.
                    if (tjyz[i].StartsWith("JZ01|"))
                    {
                        // Decimal places are set just before enabling, using one database lookup
                        // per listed factor through GetXSWS.
                        this.AdjustFactor1.DecimalPlaces = GetXSWS("JZ01");

                        this.AdjustFactor1.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ02|"))
                    {
                        this.AdjustFactor2.DecimalPlaces = GetXSWS("JZ02");

                        this.AdjustFactor2.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ03|"))
                    {
                        this.AdjustFactor3.DecimalPlaces = GetXSWS("JZ03");

                        this.AdjustFactor3.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ04|"))
                    {
                        this.AdjustFactor4.DecimalPlaces = GetXSWS("JZ04");

                        this.AdjustFactor4.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ05|"))
                    {
                        this.AdjustFactor5.DecimalPlaces = GetXSWS("JZ05");

                        this.AdjustFactor5.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ06|"))
                    {
                        this.AdjustFactor6.DecimalPlaces = GetXSWS("JZ06");

                        this.AdjustFactor6.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ07|"))
                    {
                        this.AdjustFactor7.DecimalPlaces = GetXSWS("JZ07");

                        this.AdjustFactor7.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ08|"))
                    {
                        this.AdjustFactor8.DecimalPlaces = GetXSWS("JZ08");

                        this.AdjustFactor8.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ09|"))
                    {
                        this.AdjustFactor9.DecimalPlaces = GetXSWS("JZ09");

                        this.AdjustFactor9.Enabled = true;
                    }
                    else if (tjyz[i].StartsWith("JZ10|"))
                    {
                        this.AdjustFactor10.DecimalPlaces = GetXSWS("JZ10");

                        this.AdjustFactor10.Enabled = true;
                    }
                }
            }

        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from page parameters; on postbacks it comes from
            // hidden fields, whose catalog and spec hold the last loaded or saved key rather than
            // the values being edited.
            if (!this.IsPostBack)
            {
                this.entity.Param.Add("XLXSJGBYZZA_JGBID", this.PageParam.GetRTrimString("XLXSJGBYZZA_JGBID"));
                this.entity.Param.Add("XLXSJGBYZZA_CPMLID", this.PageParam.GetRTrimString("XLXSJGBYZZA_CPMLID"));
                this.entity.Param.Add("XLXSJGBYZZA_XLGGID", this.PageParam.GetRTrimString("XLXSJGBYZZA_XLGGID"));
                this.entity.Param.Add("XLXSJGBYZZA_YZID", this.PageParam.GetRTrimString("XLXSJGBYZZA_YZID"));
            }
            else
            {
                this.entity.Param.Add("XLXSJGBYZZA_JGBID", this.txtJGBID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZA_CPMLID", this.txtOLD_CPMLID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZA_XLGGID", this.txtOLD_XLGGID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZA_YZID", this.txtYZID.Value.Trim());
            }
            base.LoadRecord();

            // The loaded catalog and spec become the old key; the edit branch of DataLogicValid
            // uses them to tell the record's own rows from other records.
            this.txtOLD_CPMLID.Value = this.CatalogCombo.SelectedValue.Trim();
            this.txtOLD_XLGGID.Value = this.SpecTextBox.Text.Trim();
            TDatabase DbBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TmpSql = new SqlBuilder(DbBase);
            // Reads every factor row for the key; a row fills a box only when TJYZList contains
            // its ID followed by "|", so factors no longer listed stay hidden even if a row
            // exists.
            TmpSql.Add("select XLXSJGBYZZA_YZID, XLXSJGBYZZA_YZZ, XLXSJGBYZZA_WHR, XLXSJGBYZZA_WHRID, XLXSJGBYZZA_WHSJ from XLXSJGBYZZA ");
            TmpSql.Add("where XLXSJGBYZZA_JGBID=:pJGBID and XLXSJGBYZZA_CPMLID=:XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID=:pXLGGID  order by XLXSJGBYZZA_YZID");
            TmpSql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            TmpSql.ParamByName("XLXSJGBYZZA_CPMLID").Value = this.CatalogCombo.SelectedValue.Trim();
            TmpSql.ParamByName("pXLGGID").Value = this.SpecTextBox.Text.Trim();
            DataSet DsTmp = DbBase.OpenDataSet(TmpSql);
            for (int i = 0; i < DsTmp.Tables[0].Rows.Count; i++)
            {
                string sYZID = DsTmp.Tables[0].Rows[i]["XLXSJGBYZZA_YZID"].ToString().Trim();
                // YZZ is read as text and converted with StrToFloat before being put into the
                // numeric box.
                double dbYZZ = CMISproConvert.StrToFloat(DsTmp.Tables[0].Rows[i]["XLXSJGBYZZA_YZZ"].ToString().Trim());
                // The check is a plain substring match on the whole list string, for example ID
                // JZ02 matches "JZ01|a,JZ02|b".
                if (this.PageParam.GetRTrimString("TJYZList").Contains(sYZID + "|"))
                {
                    if (sYZID.Equals("JZ01"))
                    {
                        // Decimal places are set before the value so the value is shown with the
                        // factor's precision of 2 or 5 places.
                        this.AdjustFactor1.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor1.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ02"))
                    {
                        this.AdjustFactor2.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor2.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ03"))
                    {
                        this.AdjustFactor3.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor3.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ04"))
                    {
                        this.AdjustFactor4.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor4.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ05"))
                    {
                        this.AdjustFactor5.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor5.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ06"))
                    {
                        this.AdjustFactor6.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor6.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ07"))
                    {
                        this.AdjustFactor7.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor7.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ08"))
                    {
                        this.AdjustFactor8.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor8.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ09"))
                    {
                        this.AdjustFactor9.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor9.Value = dbYZZ;
                    }
                    else if (sYZID.Equals("JZ10"))
                    {
                        this.AdjustFactor10.DecimalPlaces = GetXSWS(sYZID);

                        this.AdjustFactor10.Value = dbYZZ;
                    }
                }
            }
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record takes its price table id from the page parameter and stamps the current
            // user and time as maintainer.
            this.txtJGBID.Value = this.PageParam.GetRTrimString("XLXSJGBYZZA_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.MaintainTime.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // Catalog and spec are prefilled from page parameters only when the CLYLZDSZ parameter
            // is present; otherwise they keep whatever the base reset left.
            if (this.PageParam.ContainsKey("CLYLZDSZ"))
            {
                this.CatalogCombo.SelectedValue = this.PageParam.GetRTrimString("XLXSJGBYZZA_CPMLID");
                this.SpecTextBox.Text = this.PageParam.GetRTrimString("XLXSJGBYZZA_XLGGID");
            }
        }

        protected override void OnCopyRecorder()
        {
            // Copy re-stamps price table id, maintainer and time but leaves catalog and spec as
            // copied, so the duplicate check in DataLogicValid rejects the copy until the key is
            // changed.
            base.OnCopyRecorder();
            this.txtJGBID.Value = this.PageParam.GetRTrimString("XLXSJGBYZZA_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.MaintainTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override bool DataLogicValid()
        {
            // Option XLJGU007 chooses which characters are banned in the spec: "A" bans '*', 'x'
            // and 'X', "B" bans '×', 'x' and 'X', and any other value skips the check; the
            // untrimmed text is tested.
            string strXLJGU007 = GetOption(102579000, "XLJGU007");
            if (strXLJGU007.Equals("A"))
            {
                if (this.SpecTextBox.Text.Contains("*") || this.SpecTextBox.Text.Contains("x") || this.SpecTextBox.Text.Contains("X"))
                {
                    ShowMessage("规格中出现*、x、X，不允许保存！");
                    return false;
                }
            }
            else if (strXLJGU007.Equals("B"))
            {
                if (this.SpecTextBox.Text.Contains("×") || this.SpecTextBox.Text.Contains("x") || this.SpecTextBox.Text.Contains("X"))
                {
                    ShowMessage("规格中出现×、x、X，不允许保存！");
                    return false;
                }
            }
            TDatabase DbBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TmpSql = new SqlBuilder(DbBase);

            string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] tjyz = sTJYZList.Split(',');
            // One existence query runs per TJYZList entry, using the part before "|" as the factor
            // id, and the first hit stops the save.
            for (int i = 0; i < tjyz.Length; i++)
            {
                // In add or copy, any existing row with the same price table, catalog, spec and
                // factor blocks the save.
                if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
                {
                    TmpSql.Clear();
                    TmpSql.Add("select 1 from XLXSJGBYZZA where XLXSJGBYZZA_JGBID=:pJGBID and XLXSJGBYZZA_CPMLID=:pCPMLID and XLXSJGBYZZA_XLGGID=:pXLGGID and XLXSJGBYZZA_YZID=:pYZID");
                    TmpSql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    TmpSql.ParamByName("pCPMLID").Value = this.CatalogCombo.SelectedValue.Trim();
                    TmpSql.ParamByName("pXLGGID").Value = this.SpecTextBox.Text.Trim();
                    TmpSql.ParamByName("pYZID").Value = tjyz[i].Split('|')[0];
                    if (DbBase.OpenDataSet(TmpSql).Tables[0].Rows.Count > 0)
                    {
                        base.ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
                else
                {
                    TmpSql.Clear();
                    TmpSql.Add("select 1 from XLXSJGBYZZA where XLXSJGBYZZA_JGBID=:pJGBID and XLXSJGBYZZA_CPMLID=:pCPMLID and XLXSJGBYZZA_XLGGID=:pXLGGID  and XLXSJGBYZZA_YZID=:pYZID");
                    // In edit (or any other state) the record's own rows are excluded: a row
                    // blocks only if its catalog or spec differs from the old key. Example: old
                    // key (C1,S1) edited to (C1,S2) is blocked if (C1,S2,JZ01) exists, while
                    // saving with an unchanged key matches only its own rows and passes.
                    TmpSql.Add(" and (XLXSJGBYZZA_CPMLID<>:pOLDCPMLID or XLXSJGBYZZA_XLGGID<>:pOLDXLGGID) ");
                    TmpSql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    TmpSql.ParamByName("pCPMLID").Value = this.CatalogCombo.SelectedValue.Trim();
                    TmpSql.ParamByName("pXLGGID").Value = this.SpecTextBox.Text.Trim();
                    TmpSql.ParamByName("pYZID").Value = tjyz[i].Split('|')[0];
                    TmpSql.ParamByName("pOLDCPMLID").Value = this.txtOLD_CPMLID.Value.Trim();
                    TmpSql.ParamByName("pOLDXLGGID").Value = this.txtOLD_XLGGID.Value.Trim();
                    if (DbBase.OpenDataSet(TmpSql).Tables[0].Rows.Count > 0)
                    {
                        base.ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
            }
            // The base validation runs only after all duplicate checks pass.
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {
            return base.Master_BeforeEditAction(sender, e);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The delete is limited to the key plus the factor IDs derived from TJYZList, so one
            // record's delete covers all its listed factor rows in one statement.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZA where XLXSJGBYZZA_JGBID=:XLXSJGBYZZA_JGBID and XLXSJGBYZZA_CPMLID =:XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID =:XLXSJGBYZZA_XLGGID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZA_YZID", sYZIDList);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // If the base check fails, false is returned before the update SQL or the maintainer
            // stamp is changed.
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;
            string sYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            // The update moves the listed factor rows from the old catalog and spec (the OLD_
            // parameters) to the new ones; the factor values themselves are written by the delete
            // and insert in Master_AfterSaveAction.
            this.entity.EntityTable.UpdateSql = " update XLXSJGBYZZA  set XLXSJGBYZZA_CPMLID= :XLXSJGBYZZA_CPMLID, XLXSJGBYZZA_XLGGID = :XLXSJGBYZZA_XLGGID   where XLXSJGBYZZA_JGBID=:XLXSJGBYZZA_JGBID and XLXSJGBYZZA_CPMLID =:OLD_XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID =:OLD_XLXSJGBYZZA_XLGGID  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZA_YZID", sYZIDList);

            // Maintainer and time are stamped just before the base save writes the record.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.MaintainTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save the old-key hidden fields take the saved catalog and spec, so the next
            // postback's LoadRecord and edit check work against the key just written; txtYZID
            // takes the FirstYZID page parameter.
            this.txtOLD_CPMLID.Value = this.CatalogCombo.SelectedValue.Trim();
            this.txtOLD_XLGGID.Value = this.SpecTextBox.Text.Trim();
            this.txtYZID.Value = this.PageParam.GetRTrimString("FirstYZID");

            string sJGBID = this.txtJGBID.Value.Trim();
            string spCPMLID = this.CatalogCombo.SelectedValue.Trim();
            string spXLGGID = this.SpecTextBox.Text.Trim();

            TDatabase DbBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TmpSql = new SqlBuilder(DbBase);
            TmpSql.Clear();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            // Deletes every listed factor row under the new key before inserting; without this the
            // inserts would duplicate the rows just moved by the update SQL.
            TmpSql.Add("delete from XLXSJGBYZZA where XLXSJGBYZZA_JGBID=:pJGBID and XLXSJGBYZZA_CPMLID=:pCPMLID and XLXSJGBYZZA_XLGGID=:pXLGGID  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZA_YZID", sYZIDList));
            TmpSql.ParamByName("pJGBID").Value = sJGBID;
            TmpSql.ParamByName("pCPMLID").Value = spCPMLID;
            TmpSql.ParamByName("pXLGGID").Value = spXLGGID;
            DbBase.ExecSQL(TmpSql);

            string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] tjyz = sTJYZList.Split(',');
            // One timestamp is taken before the loop so all inserted rows share the same
            // maintenance time.
            DateTime dtNow = DateTime.Now;
            
            for (int i = 0; i < tjyz.Length; i++)
            {
                // Clear runs at the start of each pass so every insert is rebuilt with fresh
                // parameters; entries that match no JZ01..JZ10 branch build the statement but
                // never execute it.
                TmpSql.Clear();
                TmpSql.Add("insert into XLXSJGBYZZA(XLXSJGBYZZA_JGBID,XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID,XLXSJGBYZZA_YZID,XLXSJGBYZZA_YZZ,XLXSJGBYZZA_WHR,XLXSJGBYZZA_WHRID,XLXSJGBYZZA_WHSJ)");
                TmpSql.Add(" values(:pJGBID,:pCPMLID,:pXLGGID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                TmpSql.ParamByName("pJGBID").Value = sJGBID;
                TmpSql.ParamByName("pCPMLID").Value = spCPMLID;
                TmpSql.ParamByName("pXLGGID").Value = spXLGGID;

                TmpSql.ParamByName("pWHR").Value = this.tSession.UserName;
                TmpSql.ParamByName("pWHRID").Value = this.tSession.UserId;
                TmpSql.ParamByName("pWHSJ").Value = dtNow;

                if (tjyz[i].StartsWith("JZ01|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ01";
                    // The box's current value is written as-is, including for factors whose box
                    // was left unedited.
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor1.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ02|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ02";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor2.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ03|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ03";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor3.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ04|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ04";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor4.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ05|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ05";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor5.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ06|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ06";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor6.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ07|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ07";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor7.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ08|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ08";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor8.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ09|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ09";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor9.Value;

                    DbBase.ExecSQL(TmpSql);
                }
                else if (tjyz[i].StartsWith("JZ10|"))
                {
                    TmpSql.ParamByName("pYZID").Value = "JZ10";
                    TmpSql.ParamByName("pYZZ").Value = this.AdjustFactor10.Value;

                    DbBase.ExecSQL(TmpSql);
                }
            }
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            // Fills the catalog list with entries whose TYBZ flag is not 'Y', a null flag counting
            // as 'N', ordered by ID.
            TComboBox.SetComboBox("DBERP", CatalogCombo, "select XLXSCPML_CPMLID as ID,XLXSCPML_CPMLMC as Name from XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' order by ID ", false);
            base.SetComboxItems();
        }
        #region 自定义函数

        private void InitControls()
        {
        }

        /// <summary>
        /// 设置调价预置的文字描述
        /// </summary>
        private void SetTJYZLable()
        {
            // Each label gets the entry text with its "JZnn|" prefix removed plus a full-width
            // colon, e.g. "JZ03|abc" gives "abc："; labels for unlisted factors keep their markup
            // text.
            string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] tjyz = sTJYZList.Split(',');
            for (int i = 0; i < tjyz.Length; i++)
            {
                if (tjyz[i].StartsWith("JZ01|"))
                {
                    this.LblAdjustFactor1.Text = tjyz[i].Replace("JZ01|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ02|"))
                {
                    this.LblAdjustFactor2.Text = tjyz[i].Replace("JZ02|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ03|"))
                {
                    this.LblAdjustFactor3.Text = tjyz[i].Replace("JZ03|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ04|"))
                {
                    this.LblAdjustFactor4.Text = tjyz[i].Replace("JZ04|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ05|"))
                {
                    this.LblAdjustFactor5.Text = tjyz[i].Replace("JZ05|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ06|"))
                {
                    this.LblAdjustFactor6.Text = tjyz[i].Replace("JZ06|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ07|"))
                {
                    this.LblAdjustFactor7.Text = tjyz[i].Replace("JZ07|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ08|"))
                {
                    this.LblAdjustFactor8.Text = tjyz[i].Replace("JZ08|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ09|"))
                {
                    this.LblAdjustFactor9.Text = tjyz[i].Replace("JZ09|", "") + "：";
                }
                else if (tjyz[i].StartsWith("JZ10|"))
                {
                    this.LblAdjustFactor10.Text = tjyz[i].Replace("JZ10|", "") + "：";
                }
            }
        }

        /// <summary>
        /// 获取小数位数
        /// </summary>
        private int GetXSWS(string sYZID)
        {
            // Factors default to 2 decimal places; a factor whose XLXSTZYZ_JJFS is "JJ" gets 5,
            // and an ID with no matching row (model JZJ, flag 'A') keeps 2.
            int iXSWS = 2;
            TDatabase DbBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TmpSql = new SqlBuilder(DbBase);
            TmpSql.Clear();
            TmpSql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            TmpSql.Add("  from XLXSTZYZ");
            TmpSql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='A' ");
            TmpSql.Add(" and XLXSTZYZ_YZID = :pYZID ");
            TmpSql.ParamByName("pYZID").Value = sYZID;

            // Only the first matching row is checked, and each call runs its own query.
            DataSet DsTmp = DbBase.OpenDataSet(TmpSql);
            if (DsTmp.Tables[0].Rows.Count > 0)
            {
                if (DsTmp.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    iXSWS = 5;
            }
            return iXSWS;
        }

        #endregion

    }
}

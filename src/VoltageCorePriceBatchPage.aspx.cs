/*
 * Backs a dialog that writes one factor value into XLXSJGBYZZ4 for each model listed in txtXLXH.
 * Each row is keyed by price table id, voltage level, core structure, main-core section range and
 * chosen adjustment factor. Page_Load configures the card and toolbar, and the overridden hooks
 * fill the combo boxes, set decimal places and seed defaults from PageParam (TJYZList and
 * XLXSJGBYZZ4_JGBID). btnOK_Click validates the inputs, then, inside one DBERP transaction per
 * click, checks each model, looks for an identical-range row, rejects ranges that intersect an
 * existing one, and either merges or only inserts depending on chkSFFG. A failure on any model
 * rolls back the whole batch.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Security;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.User;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Net;
using BraraRia.N_MISPRO.Control;
using BraraRia.N_MISPRO.Report;
using BraraRia.N_MISPRO.Ept;
using BraraRia.N_MISPRO.Count;
using BraraRia.N_MISPRO.Flow;
using BraraRia.N_MISPRO.Sys;
using BraraRia.N_CONTROL;
using System.Data;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 按型号电压芯线结构主芯截面范围调表价
    /// </summary>
    public class VoltageCorePriceBatchPage : SingleCardBase
    {
        #region 控件
        protected System.Web.UI.WebControls.Table Table1;
        protected gtToolButton btnOK;
        protected gtToolButton btnQX;
        protected gtLabel GtLabel7;
        protected gtTextBox txtXLXH;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel2;
        protected gtTextBox txtXXJGID;
        protected gtLabel GtLabel1;
        /// <summary>
        /// Lower bound of the main-core section range; OnNewRecorder resets it to 0 and btnOK_Click
        /// rejects negative values.
        /// </summary>
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        /// <summary>
        /// Upper bound of the range, where 0 means open-ended: the lower-not-above-upper check is
        /// skipped, and the overlap message prints such a range as lower～--.
        /// </summary>
        protected gtNumTextBox txtZXJMSX;
        protected gtLabel lblTJYZ;
        /// <summary>
        /// Factor picker filled from TJYZList; each item's value is the text before the first '|',
        /// and that value is what gets written as XLXSJGBYZZ4_YZID.
        /// </summary>
        protected gtComboBox cbxTJYZ;
        protected gtLabel lblYZZ;
        /// <summary>
        /// Factor value written to XLXSJGBYZZ4_YZZ; SetControlState sets its decimal places.
        /// </summary>
        protected gtNumTextBox txtYZZ;
        /// <summary>
        /// When checked, btnOK_Click merges, so a row with an identical key gets its value updated;
        /// when clear, such a row is left untouched and only rows with new keys are inserted.
        /// </summary>
        protected gtCheckBox chkSFFG;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Holds the price table id copied from PageParam XLXSJGBYZZ4_JGBID; btnOK_Click refuses to
        /// run while it is blank.
        /// </summary>
        protected HiddenField txtJGBID;
        #endregion

        #region 定义本卡片的实体
        /// <summary>
        /// Handed to the base card through CurEntity in Page_Load; btnOK_Click does not go through
        /// it and writes with its own SQL.
        /// </summary>
        private BatchQuoteSettingManager entity = new BatchQuoteSettingManager();
        #endregion
        #region 窗口打开的时候
        protected void Page_Load(object sender, EventArgs e)
        {
            //先给接下来要用的属性赋值
            UMID = 100860047;
            UMName = "按型号电压芯线结构主芯截面范围调表价";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            //按钮的隐藏和显示
            Master.EnableCopyBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableSaveBtn = false;
            Master.EnablePrintBtn = false;
            // InitControls runs only on the first request, while InitPage runs on postbacks as
            // well.
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }
        /// <summary>
        /// Applies the precision from XLBJDUtils.JGBYZZDecimal to the factor value box, then defers
        /// to the base logic.
        /// </summary>
        protected override void SetControlState()
        {
            txtYZZ.DecimalPlaces = XLBJDUtils.JGBYZZDecimal;
            base.SetControlState();
        }
        /// <summary>
        /// Seeds a new record after the base defaults: copies the price table id from PageParam,
        /// resets the lower bound to 0, and preselects a factor only when TJYZList has one entry.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtJGBID.Value = this.PageParam.GetRTrimString("XLXSJGBYZZ4_JGBID");
            this.txtZXJMXX.Value = 0;
            // No comma means a single entry; its text before the first '|' equals the value
            // SetComboxItems gives that item. For example, entry A|B selects value A. With several
            // entries nothing is preselected and the user must pick.
            if (!this.PageParam.GetRTrimString("TJYZList").Contains(","))
            {
                this.cbxTJYZ.SelectedValue = this.PageParam.GetRTrimString("TJYZList").Split('|')[0];
            }
        }
        protected override void SetComboxItems()
        {
            // Voltage levels come from XLDYDJB, skipping rows whose XLDYDJB_TYBZ is 'Y' (null
            // counts as 'N'), ordered by XLDYDJB_XH, with the id used as both value and text.
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            // The factor list is rebuilt from TJYZList on each call, one item per comma-separated
            // entry, whose text is the whole entry and whose value is the part before the first
            // '|'; clearing first keeps items from piling up across calls.
            this.cbxTJYZ.Items.Clear();
            foreach (var item in this.PageParam.GetRTrimString("TJYZList").Split(','))
            {
                this.cbxTJYZ.Items.Add(new ListItem(item, item.Split('|')[0]));
            }
            this.cbxTJYZ.ShowValue = false;
            base.SetComboxItems();
        }
        #endregion

        #region 初始化控件
        private void InitControls()
        {

        }
        #endregion

        private void SetTJYZLable()
        {
            foreach (var item in this.PageParam.GetRTrimString("TJYZList").Split(','))
            {
                for (int i = 1; i <= 10; i++)
                {
                    string sTJYZ = "JZ" + i.ToString().PadLeft(2, '0') + "|";
                    N_CONTROL.gtNumTextBox txtTJYZ = ((gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString().Trim()));
                    gtLabel lblTJYZ = ((gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + i.ToString().Trim()));

                    if (item.StartsWith(sTJYZ))
                    {
                        String Str_YZText = item.Replace(sTJYZ, "") + "：";
                        lblTJYZ.Text = Str_YZText;
                    }
                }
            }
        }
        #region 确定按钮保存
        /// <summary>
        /// Checks run in order: price table id present, model text present, factor chosen, both
        /// bounds non-negative, and lower not above upper. The first failure shows a message and
        /// returns before any database work.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (this.txtJGBID.Value.Trim().Equals(""))
            {
                this.ShowMessage("请先进行查询！");
                return;
            }
            if (this.txtXLXH.Text.Trim().Equals(""))
            {
                this.ShowMessage("型号不允许为空！");
                return;
            }
            if (this.cbxTJYZ.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("调价因子不允许为空！");
                return;
            }
            if (txtZXJMXX.Value < 0)
            {
                this.ShowMessage("主芯截面下限--不允许为负数！");
                return;
            }
            if (txtZXJMSX.Value < 0)
            {
                this.ShowMessage("主芯截面上限--不允许为负数！");
                return;
            }
            // Only a nonzero upper bound is compared, since 0 stands for open-ended. For example,
            // lower 50 with upper 0 passes, while lower 50 with upper 35 is rejected.
            if (txtZXJMSX.Value != 0)
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    this.ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return;
                }
            }
            #region 批量设置
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            // Each comma-separated piece of the model text is processed as its own model, used
            // exactly as split, without trimming.
            string[] XLXHs = this.txtXLXH.Text.Split(',');

            try
            {
                // One transaction covers every model, so stopping on any model undoes rows already
                // written for earlier models in the same click.
                db.BeginTrans();
                for (int i = 0; i < XLXHs.Length; i++)
                {
                    SqlBuilder tsql = new SqlBuilder(db);
                    tsql.Clear();
                    tsql.Add(@"select 1 from XLXHB where XLXHB_XLXHID= :pXLXHID and ISNULL(XLXHB_TYBZ,'N') <> 'Y' ");
                    tsql.ParamByName("pXLXHID").Value = XLXHs[i];
                    // A model must exist in XLXHB with XLXHB_TYBZ not 'Y'; otherwise the batch is
                    // rolled back and the handler returns.
                    if (!(db.OpenDataSet(tsql).Tables[0].Rows.Count > 0))
                    {
                        ShowMessage(XLXHs[i] + "型号不存在或已停用！");
                        db.RollbackTrans();
                        return;
                    }
                    //是否覆盖
                    if (chkSFFG.Checked)
                    {
                        // Looks for a row with exactly the same key: price table, model, voltage,
                        // core structure, both bounds and factor.
                        tsql.Clear();
                        tsql.Add(@"select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID= :pJGBID and XLXSJGBYZZ4_XLXHID= :pXLXHID ");
                        tsql.Add(@" and XLXSJGBYZZ4_DYDJID= :pDYDJID and XLXSJGBYZZ4_XXJGID = :pXXJGID and XLXSJGBYZZ4_ZXJMSX=:pZXJMSX ");
                        tsql.Add(@" and XLXSJGBYZZ4_ZXJMXX = :pZXJMXX and XLXSJGBYZZ4_YZID = :pYZID ");
                        tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                        tsql.ParamByName("pYZID").Value = this.cbxTJYZ.SelectedValue.Trim();
                        tsql.ParamByName("pXLXHID").Value = XLXHs[i];
                        // A blank voltage or core structure is stored and matched as a single
                        // space; every query in this handler applies the same substitution, so the
                        // key lookups find rows this page wrote.
                        tsql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
                        tsql.ParamByName("pXXJGID").Value = this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim();
                        tsql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                        tsql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                        DataSet ds = db.OpenDataSet(tsql);
                        if (!(ds.Tables[0].Rows.Count > 0))  //原来没有相同区间的数据时检查交集
                        {
                            // Finds a row for the same price table, factor, model, voltage and
                            // core structure whose range touches the new one. It matches when the
                            // row's lower bound lies inside the new range, its upper bound lies
                            // inside it, or it encloses the new range, with an existing upper of 0
                            // treated as unbounded. Bounds are inclusive: new 10～50 meets existing
                            // 40～80, 50～80 and 0～0, but not 60～80.
                            tsql.Clear();
                            tsql.Add(@"select XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX ");
                            tsql.Add("from XLXSJGBYZZ4 ");
                            tsql.Add("where XLXSJGBYZZ4_JGBID=:pJGBID and XLXSJGBYZZ4_YZID=:pYZID ");
                            tsql.Add(" and XLXSJGBYZZ4_XLXHID=:pXLXHID and XLXSJGBYZZ4_DYDJID=:pDYDJID ");
                            tsql.Add(@" and XLXSJGBYZZ4_XXJGID=:pXXJGID  ");
                            tsql.Add(" and ((XLXSJGBYZZ4_ZXJMXX>=:pZXJMXX ");
                            if (this.txtZXJMSX.Value != 0)
                            {
                                tsql.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJMSX ");
                            }
                            tsql.Add("        ) ");
                            tsql.Add("     or (");
                            // With the new upper open (0), any row whose upper bound reaches the
                            // new lower bound, or whose own upper is 0, counts as intersecting.
                            if (this.txtZXJMSX.Value != 0)
                            {
                                tsql.Add("     XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX and XLXSJGBYZZ4_ZXJMSX<=:pZXJMSX ");
                            }
                            else
                            {
                                tsql.Add("     (XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX) or (XLXSJGBYZZ4_ZXJMSX=0) ");
                            }
                            tsql.Add("        ) ");
                            tsql.Add("     or (XLXSJGBYZZ4_ZXJMXX<=:pZXJMXX and (XLXSJGBYZZ4_ZXJMSX=0 or XLXSJGBYZZ4_ZXJMSX>=:pZXJMSX))");
                            tsql.Add("      ) ");

                            tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                            tsql.ParamByName("pYZID").Value = this.cbxTJYZ.SelectedValue.Trim();
                            tsql.ParamByName("pXLXHID").Value = XLXHs[i];
                            tsql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
                            tsql.ParamByName("pXXJGID").Value = this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim();
                            tsql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                            if (this.txtZXJMSX.Value != 0)
                            {
                                tsql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                            }
                            ds.Clear();
                            ds = db.OpenDataSet(tsql);
                            // Only the first intersecting row is reported: its range, its model,
                            // voltage and core structure, and the selected factor item's full
                            // text.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                string Str_XJQJ = "";
                                string Str_XJQJMSG = "（型号：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XLXHID"].ToString().Trim()
                                                    + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_DYDJID"].ToString().Trim()
                                                    + "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XXJGID"].ToString().Trim()
                                                    + "）";
                                if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString()) != 0)
                                    Str_XJQJ = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim()
                                                + "～" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim();
                                else
                                    Str_XJQJ = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim()
                                            + "～--";

                                this.ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集！", Str_XJQJ, this.cbxTJYZ.SelectedItem.Text.Trim(), Str_XJQJMSG));
                                // Rolling back here also drops rows already merged for earlier
                                // models in this click.
                                db.RollbackTrans();
                                return;
                            }
                        }

                        // Upsert on the full key. Reaching this point means either an identical
                        // row exists or no range intersects. A match gets its factor value and
                        // maintainer fields replaced; otherwise a new row is inserted.
                        tsql.Clear();
                        tsql.Add(@" merge into XLXSJGBYZZ4 a using ");
                        tsql.Add(@"  (select top 1 :pJGBID as JGBID,:pXLXHID as XLXHID,:pDYDJID as DYDJID, ");
                        tsql.Add(@"   :pXXJGID as XXJGID, :pZXJMSX as ZXJMSX ,:pZXJMXX as ZXJMXX ,:pYZID as YZID) c ");
                        tsql.Add(@"   on(a.XLXSJGBYZZ4_JGBID = c.JGBID ");
                        tsql.Add(@"   and a.XLXSJGBYZZ4_XLXHID = c.XLXHID ");
                        tsql.Add(@"   and a.XLXSJGBYZZ4_DYDJID = c.DYDJID ");
                        tsql.Add(@"   and a.XLXSJGBYZZ4_XXJGID = c.XXJGID ");
                        tsql.Add(@"   and a.XLXSJGBYZZ4_ZXJMSX = c.ZXJMSX ");
                        tsql.Add(@"   and a.XLXSJGBYZZ4_ZXJMXX = c.ZXJMXX ");
                        tsql.Add(@"   and a.XLXSJGBYZZ4_YZID = c.YZID) ");
                        tsql.Add(@"   when matched then update set XLXSJGBYZZ4_YZZ = :pYZZ,XLXSJGBYZZ4_WHR = :pWHR,XLXSJGBYZZ4_WHRID =:pWHRID,XLXSJGBYZZ4_WHSJ =:pWHSJ  ");
                        tsql.Add(@"   when not matched then insert   ");
                        tsql.Add(@"   (XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX, ");
                        tsql.Add(@"   XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ) values ");
                        tsql.Add(@"   (:pJGBID,:pXLXHID,:pDYDJID,:pXXJGID,:pZXJMSX,:pZXJMXX, ");
                        tsql.Add(@"   :pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ) ");
                        tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                        tsql.ParamByName("pYZID").Value = this.cbxTJYZ.SelectedValue.Trim();
                        tsql.ParamByName("pXLXHID").Value = XLXHs[i];
                        tsql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
                        tsql.ParamByName("pXXJGID").Value = this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim();
                        tsql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                        tsql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                        tsql.ParamByName("pYZZ").Value = this.txtYZZ.Value;
                        tsql.ParamByName("pWHR").Value = tSession.UserName;
                        tsql.ParamByName("pWHRID").Value = tSession.UserId;
                        // Maintenance time is the current local time, formatted as a string by the
                        // thread's current culture.
                        tsql.ParamByName("pWHSJ").Value = DateTime.Now.ToString().Trim();
                        db.ExecSQL(tsql);
                    }
                    else
                    {
                        // Without overwrite, the same identical-key lookup decides the outcome: if
                        // the row exists, this model is skipped silently and its stored value
                        // stays as it was.
                        tsql.Clear();
                        tsql.Add(@"select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID= :pJGBID and XLXSJGBYZZ4_XLXHID= :pXLXHID ");
                        tsql.Add(@" and XLXSJGBYZZ4_DYDJID= :pDYDJID and XLXSJGBYZZ4_XXJGID = :pXXJGID and XLXSJGBYZZ4_ZXJMSX=:pZXJMSX ");
                        tsql.Add(@" and XLXSJGBYZZ4_ZXJMXX = :pZXJMXX and XLXSJGBYZZ4_YZID = :pYZID ");
                        tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                        tsql.ParamByName("pYZID").Value = this.cbxTJYZ.SelectedValue.Trim();
                        tsql.ParamByName("pXLXHID").Value = XLXHs[i];
                        tsql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
                        tsql.ParamByName("pXXJGID").Value = this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim();
                        tsql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                        tsql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                        DataSet ds = db.OpenDataSet(tsql);
                        // Same intersection check as the overwrite branch, followed by a plain
                        // insert instead of a merge.
                        if (!(ds.Tables[0].Rows.Count > 0))
                        {
                            tsql.Clear();
                            tsql.Add(@"select XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX ");
                            tsql.Add("from XLXSJGBYZZ4 ");
                            tsql.Add("where XLXSJGBYZZ4_JGBID=:pJGBID and XLXSJGBYZZ4_YZID=:pYZID ");
                            tsql.Add(" and XLXSJGBYZZ4_XLXHID=:pXLXHID and XLXSJGBYZZ4_DYDJID=:pDYDJID ");
                            tsql.Add(@" and XLXSJGBYZZ4_XXJGID=:pXXJGID  ");
                            tsql.Add(" and ((XLXSJGBYZZ4_ZXJMXX>=:pZXJMXX ");
                            if (this.txtZXJMSX.Value != 0)
                            {
                                tsql.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJMSX ");
                            }
                            tsql.Add("        ) ");
                            tsql.Add("     or (");
                            if (this.txtZXJMSX.Value != 0)
                            {
                                tsql.Add("     XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX and XLXSJGBYZZ4_ZXJMSX<=:pZXJMSX ");
                            }
                            else
                            {
                                tsql.Add("     (XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX) or (XLXSJGBYZZ4_ZXJMSX=0) ");
                            }
                            tsql.Add("        ) ");
                            tsql.Add("     or (XLXSJGBYZZ4_ZXJMXX<=:pZXJMXX and (XLXSJGBYZZ4_ZXJMSX=0 or XLXSJGBYZZ4_ZXJMSX>=:pZXJMSX))");
                            tsql.Add("      ) ");

                            tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                            tsql.ParamByName("pYZID").Value = this.cbxTJYZ.SelectedValue.Trim();
                            tsql.ParamByName("pXLXHID").Value = XLXHs[i];
                            tsql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
                            tsql.ParamByName("pXXJGID").Value = this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim();
                            tsql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                            if (this.txtZXJMSX.Value != 0)
                            {
                                tsql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                            }
                            ds.Clear();
                            ds = db.OpenDataSet(tsql);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                string Str_XJQJ = "";
                                string Str_XJQJMSG = "（型号：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XLXHID"].ToString().Trim()
                                                    + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_DYDJID"].ToString().Trim()
                                                    + "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XXJGID"].ToString().Trim()
                                                    + "）";
                                if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString()) != 0)
                                    Str_XJQJ = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim()
                                                + "～" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim();
                                else
                                    Str_XJQJ = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim()
                                            + "～--";

                                this.ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集！", Str_XJQJ, this.cbxTJYZ.SelectedItem.Text.Trim(), Str_XJQJMSG));
                                db.RollbackTrans();
                                return;
                            }

                            tsql.Clear();
                            // Inserts the same columns and maintainer fields as the merge does.
                            tsql.Add("insert into  XLXSJGBYZZ4");
                            tsql.Add(@"   (XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX, ");
                            tsql.Add("   XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ) values ");
                            tsql.Add(@"   (:pJGBID,:pXLXHID,:pDYDJID,:pXXJGID,:pZXJMSX,:pZXJMXX, ");
                            tsql.Add("   :pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ) ");
                            tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                            tsql.ParamByName("pYZID").Value = this.cbxTJYZ.SelectedValue.Trim();
                            tsql.ParamByName("pXLXHID").Value = XLXHs[i];
                            tsql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
                            tsql.ParamByName("pXXJGID").Value = this.txtXXJGID.Text.Trim().Equals("") ? " " : this.txtXXJGID.Text.Trim();
                            tsql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                            tsql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                            tsql.ParamByName("pYZZ").Value = this.txtYZZ.Value;
                            tsql.ParamByName("pWHR").Value = tSession.UserName;
                            tsql.ParamByName("pWHRID").Value = tSession.UserId;
                            tsql.ParamByName("pWHSJ").Value = DateTime.Now.ToString().Trim();
                            db.ExecSQL(tsql);
                        }
                    }
                }
                // Commits only after every model has passed its checks and been written or
                // skipped.
                db.CommitTrans();
                this.ShowMessage("批量设置成功！");
            }
            catch (Exception ex)
            {

                // Any exception from the queries shows its message and undoes the whole batch.
                this.ShowMessage(ex.Message);
                db.RollbackTrans();
            }
            #endregion

        }
        #endregion
        #region 取消按钮做处理
        /// <summary>
        /// Closes this dialog through a generated client script without saving anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            DialogOperationScript doc = new DialogOperationScript(this);
            doc.CloseSelf();
            doc.Execute();
        }
        #endregion

        #region 属性
        /// <summary>
        /// Typed view of the page's master, through which Page_Load sets the toolbar switches; it
        /// shadows the base Master property.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
        #endregion
    }
}

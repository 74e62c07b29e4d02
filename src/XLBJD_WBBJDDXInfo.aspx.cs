/*
 * Single-record card page for one row of XLXSBJDXTHDZQD, identified by XLXSBJDXTHDZQD_XH together
 * with XLXSBJDXTHDZQD_THLX. Page_Load hands the master and a CableSubstitutionManager to
 * SingleCardBase, and the overrides below act as its hooks. LoadRecord supplies the key.
 * OnNewRecorder and OnCopyRecorder seed defaults. SetControlState shows the field rows for the
 * current THLX and locks inputs while browsing. DataLogicValid enforces the required fields and
 * uniqueness for each THLX, and Master_BeforeSaveAction stamps the priority, the maintainer and a
 * new XH. THLX comes from the page parameter on first load and from the hidden txtTHLX after that.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW.Common;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDDXInfo : SingleCardBase
    {
        protected HtmlTableRow trSpTHQX;
        protected HtmlTableRow trRowTHQX;
        protected HtmlTableRow trSpTHHX;
        protected HtmlTableRow trRowTHHX;
        protected HtmlTableRow trSpTHQGG;
        protected HtmlTableRow trRowTHQGG;
        protected HtmlTableRow trSpTHHGG;
        protected HtmlTableRow trRowTHHGG;
        protected HtmlTableRow trSpTHQDY;
        protected HtmlTableRow trRowTHQDY;
        protected HtmlTableRow trSpTHHDY;
        protected HtmlTableRow trRowTHHDY;
        protected HtmlTableRow trSpBZ;
        protected HtmlTableRow trRowBZ;
        protected HtmlTableRow trSpWHR;
        protected HtmlTableRow trRowWHR;
        protected HtmlTableRow trSpWHSJ;
        protected HtmlTableRow trRowWHSJ;
        protected gtLabel lbTHQX;
        protected gtTextBox txtTHQXHZF;
        protected gtLabel lbTHHX;
        protected gtTextBox txtTHHXHZF;
        protected gtLabel lbTHQGG;
        protected gtTextBox txtTHQGGZF;
        protected gtLabel lbTHHGG;
        protected gtTextBox txtTHHGGZF;
        protected gtLabel lbTHQDY;
        protected gtTextBox txtTHQDYDJZF;
        protected gtLabel lbTHHDY;
        protected gtTextBox txtTHHDYDJZF;
        protected gtLabel lbBZ;
        protected gtTextBox txtBZ;
        protected gtLabel lbWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lbWHSJ;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// On postbacks this holds the record's XH. LoadRecord reads the key from it, and
        /// Master_BeforeSaveAction fills it with a fresh number on add or copy.
        /// </summary>
        protected HiddenField txtXH;
        protected HiddenField txtWHRID;
        /// <summary>
        /// This holds the substitution type. When it is empty, CurrentThLx falls back to the page
        /// parameter.
        /// </summary>
        protected HiddenField txtTHLX;
        protected HiddenField txtTHYXJ;
        protected HiddenField txtSFYXL;
        protected HiddenField txtTYBZ;

        /// <summary>
        /// Registered as CurEntity in Page_Load. LoadRecord adds the two key parameters to its
        /// Param collection.
        /// </summary>
        private CableSubstitutionManager entity = new CableSubstitutionManager();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The query page in this module sets the same UMID and UMName.
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurEntity = entity;

            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;
            PageWidth = 620;
            PageHeight = 580;

            InitPage();
        }

        /// <summary>
        /// Returns the trimmed hidden txtTHLX value. If that is empty, for example on the first
        /// request before OnNewRecorder writes it, it returns the XLXSBJDXTHDZQD_THLX page
        /// parameter.
        /// </summary>
        private string CurrentThLx
        {
            get
            {
                string t = txtTHLX.Value.Trim();
                return t.Equals("") ? PageParam.GetRTrimString("XLXSBJDXTHDZQD_THLX") : t;
            }
        }

        /// <summary>
        /// 重载此函数，用于从后台载入记录数据以结构数据集 ,单记录的业务规则请书写在 CurEntity实体类中
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters. On postbacks it comes
            // from the hidden fields, so the same record is reloaded without the parameters.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("XLXSBJDXTHDZQD_XH", PageParam.GetRTrimString("XLXSBJDXTHDZQD_XH"));
                CurEntity.Param.Add("XLXSBJDXTHDZQD_THLX", PageParam.GetRTrimString("XLXSBJDXTHDZQD_THLX"));
            }
            else
            {
                CurEntity.Param.Add("XLXSBJDXTHDZQD_XH", txtXH.Value.Trim());
                CurEntity.Param.Add("XLXSBJDXTHDZQD_THLX", txtTHLX.Value.Trim());
            }
            // Runs after both key parameters are in CurEntity.Param, so the base load can use
            // them.
            base.LoadRecord();
        }

        /// <summary>
        /// 切换到新增状态时覆盖赋值字段初始值
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            
            // Writing th back into txtTHLX lets later postbacks and CurrentThLx read the type from
            // the form.
            string th = CurrentThLx;
            if (th.Equals("")) { th = PageParam.GetRTrimString("XLXSBJDXTHDZQD_THLX"); }
            txtTHLX.Value = th;
            // New records start with the session user as maintainer, the current time, and "N" for
            // both SFYXL and TYBZ.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtSFYXL.Value = "N";
            txtTYBZ.Value = "N";
            // The priority follows the type: GGZZTH gives "0.5" and an unknown type gives "0".
            txtTHYXJ.Value = GetThYxj(th);
        }

        /// <summary>
        /// 切换到复制状态时覆盖赋值字段初始值
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtSFYXL.Value = "N";
            txtTYBZ.Value = "N";
            // The priority is computed from the type already in txtTHLX after the base copy, not
            // from the page parameter.
            txtTHYXJ.Value = GetThYxj(txtTHLX.Value.Trim());
        }

        /// <summary>
        /// 设置控件 可编辑 可访问 只读 可见性等状态
        /// </summary>
        protected override void SetControlState()
        {
            // The three Apply methods run after the base, so their Visible and Enabled settings
            // override whatever the base set.
            base.SetControlState();
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            ApplyThLxFieldRowsVisibility();
            ApplyThLxReplaceBeforeKeyReadOnly();
            ApplyReplaceAfterAndRemarkBrowseLock();
        }

        /// <summary>
        /// 替换后型号/规格/电压、备注：浏览（非编辑/新增/复制）时只读；编辑/新增/复制时仍跟 trSp/trRow 可见性。
        /// </summary>
        private void ApplyReplaceAfterAndRemarkBrowseLock()
        {
            // Both Browse and None count as read-only. Edit, Add and Copy enable the after-fields
            // and the remark.
            bool browse = ControlState == TControlState.Browse || ControlState == TControlState.None;
            txtTHHXHZF.Enabled = !browse;
            txtTHHGGZF.Enabled = !browse;
            txtTHHDYDJZF.Enabled = !browse;
            txtBZ.Enabled = !browse;
        }

        /// <summary>
        /// The null checks allow a pair whose rows are absent from the markup.
        /// </summary>
        private static void SetTrPairVisible(HtmlTableRow trSp, HtmlTableRow trRow, bool visible)
        {
            if (trSp != null) { trSp.Visible = visible; }
            if (trRow != null) { trRow.Visible = visible; }
        }

        private void ApplyThLxFieldRowsVisibility()
        {
            // Only the keys of the dictionary are checked, and the byte values are ignored. A null
            // result hides every data field row but still shows the maintainer and time rows.
            Dictionary<string, byte> vis = XLBJD_WBBJDDXListBase.GetVisibleDataFieldsForThLx(CurrentThLx);
            if (vis == null)
            {
                SetTrPairVisible(trSpTHQX, trRowTHQX, false);
                SetTrPairVisible(trSpTHHX, trRowTHHX, false);
                SetTrPairVisible(trSpTHQGG, trRowTHQGG, false);
                SetTrPairVisible(trSpTHHGG, trRowTHHGG, false);
                SetTrPairVisible(trSpTHQDY, trRowTHQDY, false);
                SetTrPairVisible(trSpTHHDY, trRowTHHDY, false);
                SetTrPairVisible(trSpBZ, trRowBZ, false);
                SetTrPairVisible(trSpWHR, trRowWHR, true);
                SetTrPairVisible(trSpWHSJ, trRowWHSJ, true);
                return;
            }

            // A pair is shown only when its column name is a key in vis. WHR and WHSJ are shown in
            // every case.
            SetTrPairVisible(trSpTHQX, trRowTHQX, vis.ContainsKey("XLXSBJDXTHDZQD_THQXHZF"));
            SetTrPairVisible(trSpTHHX, trRowTHHX, vis.ContainsKey("XLXSBJDXTHDZQD_THHXHZF"));
            SetTrPairVisible(trSpTHQGG, trRowTHQGG, vis.ContainsKey("XLXSBJDXTHDZQD_THQGGZF"));
            SetTrPairVisible(trSpTHHGG, trRowTHHGG, vis.ContainsKey("XLXSBJDXTHDZQD_THHGGZF"));
            SetTrPairVisible(trSpTHQDY, trRowTHQDY, vis.ContainsKey("XLXSBJDXTHDZQD_THQDYDJZF"));
            SetTrPairVisible(trSpTHHDY, trRowTHHDY, vis.ContainsKey("XLXSBJDXTHDZQD_THHDYDJZF"));
            SetTrPairVisible(trSpBZ, trRowBZ, vis.ContainsKey("XLXSBJDXTHDZQD_BZ"));
            SetTrPairVisible(trSpWHR, trRowWHR, true);
            SetTrPairVisible(trSpWHSJ, trRowWHSJ, true);
        }

        /// <summary>
        /// 「替换前」关键数据：非浏览状态下可编辑，浏览时只读。
        /// </summary>
        private void ApplyThLxReplaceBeforeKeyReadOnly()
        {
            // Uses the same browse test as ApplyReplaceAfterAndRemarkBrowseLock, so before-fields
            // and after-fields lock together.
            bool browse = ControlState == TControlState.Browse || ControlState == TControlState.None;
            if (!browse)
            {
                txtTHQXHZF.Enabled = true;
                txtTHQGGZF.Enabled = true;
                txtTHQDYDJZF.Enabled = true;
                return;
            }
            txtTHQXHZF.Enabled = false;
            txtTHQGGZF.Enabled = false;
            txtTHQDYDJZF.Enabled = false;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, and maps null to
        /// "". For example, O'B becomes O''B.
        /// </summary>
        private static string SqlEsc(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// 替换优先级
        /// </summary>
        private static string GetThYxj(string thlx)
        {
            // The priority is returned as text and stored in txtTHYXJ.
            switch (thlx)
            {
                case "XHZZTH": return "1";
                case "GGZZTH": return "0.5";
                case "XHJQTH": return "2";
                case "DYDJJQTH": return "3";
                case "XHZZDYDJJQTHDYDJ": return "4";
                case "XHDYDJJQTH": return "5";
                case "XHGGJQTH": return "6";
                case "XHGGDYDJJQTH": return "7";
                default: return "0";
            }
        }

        /// <summary>
        /// Builds a "select 1" over rows with the same THLX and the same before-values that this
        /// type uses as its key. For example, XHGGJQTH with model A and spec B adds THQXHZF='A' and
        /// THQGGZF='B'.
        /// </summary>
        private bool HasDuplicate(string thlx, string excludeXh)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select 1 from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='")
              .Append(SqlEsc(thlx)).Append("' ");

            switch (thlx)
            {
                // For each type, the key columns used here are exactly the before-fields that
                // DataLogicValid requires for that type.
                case "XHZZTH":
                case "XHJQTH":
                    sb.Append(" and XLXSBJDXTHDZQD_THQXHZF='")
                      .Append(SqlEsc(txtTHQXHZF.Text.Trim())).Append("' ");
                    break;
                case "GGZZTH":
                    sb.Append(" and XLXSBJDXTHDZQD_THQGGZF='")
                      .Append(SqlEsc(txtTHQGGZF.Text.Trim())).Append("' ");
                    break;
                case "DYDJJQTH":
                    sb.Append(" and XLXSBJDXTHDZQD_THQDYDJZF='")
                      .Append(SqlEsc(txtTHQDYDJZF.Text.Trim())).Append("' ");
                    break;
                case "XHZZDYDJJQTHDYDJ":
                    sb.Append(" and XLXSBJDXTHDZQD_THQXHZF='")
                      .Append(SqlEsc(txtTHQXHZF.Text.Trim())).Append("' ");
                    sb.Append(" and XLXSBJDXTHDZQD_THQDYDJZF='")
                      .Append(SqlEsc(txtTHQDYDJZF.Text.Trim())).Append("' ");
                    break;
                case "XHDYDJJQTH":
                    sb.Append(" and XLXSBJDXTHDZQD_THQXHZF='")
                      .Append(SqlEsc(txtTHQXHZF.Text.Trim())).Append("' ");
                    sb.Append(" and XLXSBJDXTHDZQD_THQDYDJZF='")
                      .Append(SqlEsc(txtTHQDYDJZF.Text.Trim())).Append("' ");
                    break;
                case "XHGGJQTH":
                    sb.Append(" and XLXSBJDXTHDZQD_THQXHZF='")
                      .Append(SqlEsc(txtTHQXHZF.Text.Trim())).Append("' ");
                    sb.Append(" and XLXSBJDXTHDZQD_THQGGZF='")
                      .Append(SqlEsc(txtTHQGGZF.Text.Trim())).Append("' ");
                    break;
                case "XHGGDYDJJQTH":
                    sb.Append(" and XLXSBJDXTHDZQD_THQXHZF='")
                      .Append(SqlEsc(txtTHQXHZF.Text.Trim())).Append("' ");
                    sb.Append(" and XLXSBJDXTHDZQD_THQGGZF='")
                      .Append(SqlEsc(txtTHQGGZF.Text.Trim())).Append("' ");
                    sb.Append(" and XLXSBJDXTHDZQD_THQDYDJZF='")
                      .Append(SqlEsc(txtTHQDYDJZF.Text.Trim())).Append("' ");
                    break;
                default:
                    // An unrecognised type returns false without querying the database.
                    return false;
            }

            // The current record, matched by its XH and THLX, is excluded only when excludeXh
            // parses as a long. An empty or non-numeric value adds no exclusion, so an edited
            // record could match itself.
            long excludeXhValue;
            if (!string.IsNullOrEmpty(excludeXh) && long.TryParse(excludeXh, out excludeXhValue))
            {
                sb.Append(" and not (XLXSBJDXTHDZQD_XH=")
                  .Append(excludeXhValue)
                  .Append(" and XLXSBJDXTHDZQD_THLX='")
                  .Append(SqlEsc(thlx)).Append("') ");
            }

            string sql = sb.ToString();
            // Returns true if the query on the DBERP connection finds at least one row.
            return CMISproDataBase.ExistsRecord("DBERP", sql);
        }

        /// <summary>
        /// 数据存盘时做逻辑控制，验证数据合规性
        /// </summary>
        protected override bool DataLogicValid()
        {
            // A type is required. Each case checks its fields in order and stops at the first
            // empty one with a message naming it.
            string th = txtTHLX.Value.Trim();
            if (th.Equals(""))
            {
                ShowMessage("缺少替换类型，请从列表页进入维护。");
                return false;
            }

            switch (th)
            {
                case "XHGGDYDJJQTH":
                    if (txtTHQXHZF.Text.Trim().Equals("")) { ShowMessage("替换前型号不允许为空！"); return false; }
                    if (txtTHQGGZF.Text.Trim().Equals("")) { ShowMessage("替换前规格不允许为空！"); return false; }
                    if (txtTHQDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换前电压等级不允许为空！"); return false; }
                    if (txtTHHXHZF.Text.Trim().Equals("")) { ShowMessage("替换后型号不允许为空！"); return false; }
                    if (txtTHHGGZF.Text.Trim().Equals("")) { ShowMessage("替换后规格不允许为空！"); return false; }
                    if (txtTHHDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换后电压等级不允许为空！"); return false; }
                    break;
                case "XHGGJQTH":
                    if (txtTHQXHZF.Text.Trim().Equals("")) { ShowMessage("替换前型号不允许为空！"); return false; }
                    if (txtTHQGGZF.Text.Trim().Equals("")) { ShowMessage("替换前规格不允许为空！"); return false; }
                    if (txtTHHXHZF.Text.Trim().Equals("")) { ShowMessage("替换后型号不允许为空！"); return false; }
                    if (txtTHHGGZF.Text.Trim().Equals("")) { ShowMessage("替换后规格不允许为空！"); return false; }
                    break;
                case "XHDYDJJQTH":
                    if (txtTHQXHZF.Text.Trim().Equals("")) { ShowMessage("替换前型号不允许为空！"); return false; }
                    if (txtTHQDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换前电压等级不允许为空！"); return false; }
                    if (txtTHHXHZF.Text.Trim().Equals("")) { ShowMessage("替换后型号不允许为空！"); return false; }
                    if (txtTHHDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换后电压等级不允许为空！"); return false; }
                    break;
                case "XHZZDYDJJQTHDYDJ":
                    if (txtTHQXHZF.Text.Trim().Equals("")) { ShowMessage("替换前型号不允许为空！"); return false; }
                    if (txtTHQDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换前电压等级不允许为空！"); return false; }
                    if (txtTHHDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换后电压等级不允许为空！"); return false; }
                    break;
                case "DYDJJQTH":
                    if (txtTHQDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换前电压等级不允许为空！"); return false; }
                    if (txtTHHDYDJZF.Text.Trim().Equals("")) { ShowMessage("替换后电压等级不允许为空！"); return false; }
                    break;
                case "XHJQTH":
                case "XHZZTH":
                    if (txtTHQXHZF.Text.Trim().Equals("")) { ShowMessage("替换前型号不允许为空！"); return false; }
                    if (txtTHHXHZF.Text.Trim().Equals("")) { ShowMessage("替换后型号不允许为空！"); return false; }
                    break;
                case "GGZZTH":
                    if (txtTHQGGZF.Text.Trim().Equals("")) { ShowMessage("替换前规格不允许为空！"); return false; }
                    if (txtTHHGGZF.Text.Trim().Equals("")) { ShowMessage("替换后规格不允许为空！"); return false; }
                    break;
                default:
                    // Types not in the switch are rejected, which matches HasDuplicate returning
                    // false for them.
                    ShowMessage("不支持的替换类型：" + th);
                    return false;
            }

            // Add and Copy check all rows. Edit excludes the record's own XH. In any other state
            // the duplicate check is skipped.
            string excludeXh = "";
            if (ControlState == TControlState.Edit) { excludeXh = txtXH.Value.Trim(); }
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                if (HasDuplicate(th, ""))
                {
                    ShowMessage("已存在相同「替换前」关键字段的规则，不允许重复！");
                    return false;
                }
            }
            else if (ControlState == TControlState.Edit)
            {
                if (HasDuplicate(th, excludeXh))
                {
                    ShowMessage("已存在相同「替换前」关键字段的规则，不允许重复！");
                    return false;
                }
            }

            // Base validation runs only after every local check has passed.
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            string th = txtTHLX.Value.Trim();
            // The priority is recomputed from the type on every save, overwriting any earlier
            // value. Blank SFYXL and TYBZ default to "N".
            txtTHYXJ.Value = GetThYxj(th);
            if (txtSFYXL.Value.Trim().Equals("")) txtSFYXL.Value = "N";
            if (txtTYBZ.Value.Trim().Equals("")) txtTYBZ.Value = "N";

            // The maintainer and time are restamped on every save, not only when a record is
            // created.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // XH is numbered separately for each THLX. The new value is the largest existing XH of
            // that type plus one, so a maximum of 12 gives 13.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                int maxXh = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDXTHDZQD", "XLXSBJDXTHDZQD_XH",
                    "XLXSBJDXTHDZQD_THLX ='" + SqlEsc(th) + "'") + 1;
                txtXH.Value = maxXh.ToString();
            }

            // Runs after all hidden and visible fields have been set, so the base save sees the
            // final values.
            return base.Master_BeforeSaveAction(sender, e);
        }
    }
}

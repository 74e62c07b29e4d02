/*
 * Edits one record of the XLXSBJKZXXSZ table on a single-card page. The record is an extra field
 * definition for cable sales quotes. The base class runs loading, validation, saving and deletion
 * through the hooks overridden here. The data type combo (A 数值型, B 字符型, C 日期型, D 文本型) decides
 * which default-value control is shown, which options can be edited and which slot column the
 * definition takes. The default value passes through one hidden field: Master_BeforeSaveAction
 * copies the visible control into it, and LoadRecord copies it back out. On Add or Copy, LoadKZZD
 * finds the first free slot for the type, or writes the overflow marker that DataLogicValid
 * rejects.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public class CableQuoteExtraPage : SingleCardBase
    {
        protected gtLabel lblKZXXMC;
        protected gtTextBox txtKZXXMC;
        protected gtLabel lblSJLX;
        protected gtComboBox cbxSJLX;
        protected gtLabel lblSRFS;
        protected gtComboBox cbxSRFS;
        protected gtLabel lblSZXQSZ;
        /// <summary>
        /// txtSZXQSZ, txtZFXQSZ and datRQXQSZ are the three default-value editors.
        /// cbxSJLX_SelectedIndexChanged and OnNewRecorder keep exactly one of them displayed.
        /// </summary>
        protected gtNumTextBox txtSZXQSZ;
        protected gtTextBox txtZFXQSZ;
        protected gtDateTimeTextBox datRQXQSZ;
        protected gtLabel lblMJLB;
        protected gtTextBox txtMJLB;
        protected gtLabel lblMJSQL;
        protected gtTextBox txtMJSQL;
        protected gtCheckBox chkBT;
        protected gtCheckBox chkCXTJ;
        protected gtCheckBox chkLBXS;
        protected gtLabel lblWIDTH;
        protected gtNumTextBox txtWIDTH;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtROWS;
        protected gtLabel lblJLDW;
        protected gtTextBox txtJLDW;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtBJSX;
        protected gtLabel GtLabel5;
        protected gtCheckedDropDownList cbxSYBJFL;
        protected gtLabel GtLabel2;
        protected gtCheckedDropDownList cbxWHBZ;
        protected gtLabel GtLabel4;
        protected gtCheckedDropDownList cbxXSBZ;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Holds the maintainer's user id. It is set together with txtWHR from the session on new
        /// and copied records.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Holds the slot column name chosen by LoadKZZD, or "溢出" when every slot of the selected
        /// type is taken. OnNewRecorder clears it.
        /// </summary>
        protected HiddenField txtKZZD;
        /// <summary>
        /// Holds the record number. LoadRecord reads it on postbacks and the duplicate-name query
        /// reads it. Master_BeforeSaveAction fills it with a new number on Add or Copy.
        /// </summary>
        protected HiddenField txtBH;
        /// <summary>
        /// The single carrier of the default value for all four types, whichever editor is visible.
        /// </summary>
        protected HiddenField txtQSZ_hid;

        /// <summary>
        /// Bound as CurEntity in Page_Load. LoadRecord adds the record number to its Param
        /// collection before base.LoadRecord runs.
        /// </summary>
        private XSYBJSQFJXX entity = new XSYBJSQFJXX();

        #region OverridePage
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page identity, master, entity and window size are all assigned before InitPage is
            // called.
            UMID = 100860082;
            UMName = "线缆销售报价附加信息";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 500;
            PageWidth = 700;
            InitPage();
        }

        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                // On the first request the number comes from the page parameter. On later
                // postbacks the number already stored in txtBH is used instead.
                entity.Param.Add("XLXSBJKZXXSZ_BH", PageParam.GetRTrimString("XLXSBJKZXXSZ_BH"));
            }
            else
            {
                entity.Param.Add("XLXSBJKZXXSZ_BH", txtBH.Value.Trim());
            }
            base.LoadRecord();
            // Routes the hidden default to the editor that matches the type. This mirrors the copy
            // in Master_BeforeSaveAction, and any type other than A, B or D, including C, goes to
            // the date editor.
            if (cbxSJLX.SelectedValue.Trim().Equals("A"))
            {
                txtSZXQSZ.Text = txtQSZ_hid.Value.Trim();
            }
            else if (cbxSJLX.SelectedValue.Trim().Equals("B") || cbxSJLX.SelectedValue.Trim().Equals("D"))
            {
                txtZFXQSZ.Text = txtQSZ_hid.Value.Trim();
            }
            else
            {
                datRQXQSZ.Text = txtQSZ_hid.Value.Trim();
            }

        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record starts as type A, so only the numeric editor stays visible. This
            // matches what cbxSJLX_SelectedIndexChanged does for A.
            txtZFXQSZ.Style["display"] = "none";
            datRQXQSZ.Style["display"] = "none";
            // Drops any slot name or overflow marker left over from the previously shown record.
            txtKZZD.Value = "";
            cbxSJLX.SelectedValue = "A";
            cbxSRFS.SelectedValue = "A";
            // Stamps the current session user and time as maintainer. SetControlState keeps these
            // two display fields disabled.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            // A copy keeps the copied values but gets a fresh maintainer stamp.
            // Master_BeforeSaveAction treats Copy like Add, so the copy also receives a new number
            // and slot.
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = Convert.ToString(DateTime.Now);
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // Maintainer name and time are never editable in any state.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            if (ControlState != TControlState.Browse)
            {
                cbxSJLX.Enabled = true;
                // On every state refresh the enable rules follow from the type. Input mode is
                // editable only for B, unit only for A and row count only for D. Width is editable
                // for B and D but not for A or C.
                cbxSRFS.Enabled = cbxSJLX.SelectedValue.Trim().Equals("B");
                txtJLDW.Enabled = cbxSJLX.SelectedValue.Trim().Equals("A");
                txtROWS.Enabled = cbxSJLX.SelectedValue.Trim().Equals("D");
                txtWIDTH.Enabled = !cbxSJLX.SelectedValue.Trim().Equals("A") && !cbxSJLX.SelectedValue.Trim().Equals("C");
                // The enum list and the SQL are mutually exclusive. Each is editable only while
                // the input mode is not A and the other one is empty. Example: mode B, list "X,Y",
                // SQL empty gives list enabled and SQL disabled.
                txtMJLB.Enabled = !cbxSRFS.SelectedValue.Trim().Equals("A") && txtMJSQL.Text.Trim().Equals("");
                txtMJSQL.Enabled = !cbxSRFS.SelectedValue.Trim().Equals("A") && txtMJLB.Text.Trim().Equals("");

                if (ControlState == TControlState.Edit)
                {
                    // The type is locked once the record exists, because the slot in txtKZZD is
                    // only assigned on Add or Copy.
                    cbxSJLX.Enabled = false;
                }
            }
        }



        protected override bool DataLogicValid()
        {
            // Width, row count and edit order must each be zero or more.
            if (txtWIDTH.Value < 0)
            {
                ShowMessage("显示宽度不允许小于零！");
                return false;
            }

            if (txtROWS.Value < 0)
            {
                ShowMessage("显示行数不允许小于零！");
                return false;
            }

            if (txtBJSX.Value < 0)
            {
                ShowMessage("编辑顺序不允许小于零！");
                return false;
            }

            // The enum checks apply only when the input mode is single or multi choice, not A.
            if (!cbxSRFS.SelectedValue.Trim().Equals("A"))
            {
                if (txtMJSQL.Text.Trim().Equals("") && txtMJLB.Text.Trim().Equals(""))
                {
                    ShowMessage("枚举列表与SQL命令不允许同时为空！");
                    return false;
                }

                // Only the string default txtZFXQSZ is checked, and only when both it and the list
                // are non-empty. CRLF is turned into commas first, so values may be given one per
                // line or comma separated.
                if (!txtMJLB.Text.Trim().Equals("") && !txtZFXQSZ.Text.Trim().Equals(""))
                {
                    string[] arr1 = txtMJLB.Text.Trim().Replace("\r\n", ",").Split(',');
                    ArrayList al_1 = new ArrayList(arr1);

                    if (cbxSRFS.SelectedValue.Trim().Equals("C"))
                    {
                        // For multi choice, each comma-separated default item is trimmed and must
                        // match a list item. The list items themselves are not trimmed. Example:
                        // list "X,Y" with default "Y,X" passes, while "Y,Z" fails on Z.
                        string[] arr2 = txtZFXQSZ.Text.Trim().Replace("\r\n", ",").Split(',');
                        ArrayList al_2 = new ArrayList(arr2);
                        for (int i = 0; i < al_2.Count; i++)
                        {
                            if (!al_1.Contains(al_2[i].ToString().Trim()))
                            {
                                ShowMessage("缺省值不在枚举的值域中！");
                                return false;
                            }
                        }
                    }
                    else if (cbxSRFS.SelectedValue.Trim().Equals("B"))
                    {
                        // For single choice, the whole trimmed default must equal one list item.
                        if (!al_1.Contains(txtZFXQSZ.Text.Trim()))
                        {
                            ShowMessage("缺省值不在枚举的值域中！");
                            return false;
                        }
                    }
                }
            }

            // Rejects a name already used by another record. Excluding the record's own number
            // lets an edited record keep its name.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select 1 from XLXSBJKZXXSZ where XLXSBJKZXXSZ_MC = :pMC and XLXSBJKZXXSZ_BH <> :pBH ");
            sql.ParamByName("pMC").Value = txtKZXXMC.Text.Trim();
            sql.ParamByName("pBH").Value = txtBH.Value.Trim();
            DataSet dsExists = db.OpenDataSet(sql);
            if (dsExists.Tables[0].Rows.Count > 0)
            {
                ShowMessage("已存在名称相同的附加信息，不允许保存！");
                return false;
            }

            // LoadKZZD writes "溢出" when no free slot remains. The per-type messages match the slot
            // counts LoadKZZD checks: five numeric, ten string, five date and five text.
            if (txtKZZD.Value.Trim().Equals("溢出"))
            {
                if (cbxSJLX.SelectedValue.Trim().Equals("A"))
                {
                    ShowMessage("数值型附加信息已超过五个！");
                    return false;
                }
                else if (cbxSJLX.SelectedValue.Trim().Equals("B"))
                {
                    ShowMessage("字符型附加信息已超过十个！");
                    return false;
                }
                else if (cbxSJLX.SelectedValue.Trim().Equals("C"))
                {
                    ShowMessage("日期型附加信息已超过五个！");
                    return false;
                }
                else if(cbxSJLX.SelectedValue.Trim().Equals("D"))
                {
                    ShowMessage("文本型附加信息已超过五个！");
                    return false;
                }
            }

            // The page's own checks run first, and the base validation runs only if all of them
            // pass.
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // A new number and slot are assigned only when inserting, so edits keep both.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                txtBH.Value = CMISproDataBase.GetYWBHByN("DBERP", "XLXSBJKZXXSZ", "XLXSBJKZXXSZ_BH", 6);
                // Uses the type selected at save time to pick the slot.
                LoadKZZD(cbxSJLX.SelectedValue.Trim());
            }
            // Copies whichever editor matches the type into the hidden field that the save
            // persists. LoadRecord performs the reverse copy.
            if (cbxSJLX.SelectedValue.Trim().Equals("A"))
            {
                txtQSZ_hid.Value = txtSZXQSZ.Text;
            }
            else if (cbxSJLX.SelectedValue.Trim().Equals("B") || cbxSJLX.SelectedValue.Trim().Equals("D"))
            {
                txtQSZ_hid.Value = txtZFXQSZ.Text;
            }
            else
            {
                txtQSZ_hid.Value = datRQXQSZ.Text;
            }
            return base.Master_BeforeSaveAction(sender, e);
        }

        protected override bool CanDelete()
        {
            // Deletion is refused when XSYBJSQFJXX.bUsed reports that this record number is in
            // use. Otherwise the base decides.
            if (XSYBJSQFJXX.bUsed(txtBH.Value.Trim()))
            {
                return false;
            }
            return base.CanDelete();
        }

        /// <summary>
        /// 可以添加下拉框的赋值项
        /// </summary>
        protected override void SetComboxItems()
        {
            base.SetComboxItems();
            // The codes A–D are what every branch in this page compares against; the labels are
            // only for display.
            cbxSJLX.Items.Add(new ListItem("数值型", "A"));
            cbxSJLX.Items.Add(new ListItem("字符型", "B"));
            cbxSJLX.Items.Add(new ListItem("日期型", "C"));
            cbxSJLX.Items.Add(new ListItem("文本型", "D"));
            cbxSJLX.ShowValue = false;
            cbxSRFS.Items.Add(new ListItem("直接输入", "A"));
            cbxSRFS.Items.Add(new ListItem("单选", "B"));
            cbxSRFS.Items.Add(new ListItem("多选", "C"));
            cbxSRFS.ShowValue = false;

            // Both checked drop-downs are filled from the same workflow process key.
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxWHBZ);
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxXSBZ);

            #region 使用业务分类
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            // In Browse mode all categories are listed, and disabled ones get "(停用)" appended so
            // saved selections still show a name. While editing, only categories whose flag is not
            // 'Y' are offered. isnull treats a missing flag as 'N'.
            if (ControlState == TControlState.Browse)
                sql.Add(" select XLXSBJFL_BJFLID,"
                        + "case isnull(XLXSBJFL_TYBZ,'N') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as BJFLMC"
                        + " from XLXSBJFL where 1=1 order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
            else
                sql.Add(" select XLXSBJFL_BJFLID, XLXSBJFL_BJFLMC"
                        + " from XLXSBJFL where 1=1 and isnull(XLXSBJFL_TYBZ,'N') <> 'Y' order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
            DataSet dsTemp = db.OpenDataSet(sql);
            // Cleared before refilling so a repeated call does not duplicate items.
            cbxSYBJFL.ClearItems();
          
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    // Column 1 (the name) becomes the text and column 0 (the id) becomes the
                    // value, both trimmed.
                    cbxSYBJFL.Items.Add(new ListItem(dsTemp.Tables[0].Rows[i][1].ToString().Trim(),
                        dsTemp.Tables[0].Rows[i][0].ToString().Trim()));
                }
            }
            #endregion
        }

        #endregion

        #region 事件处理
        protected void cbxSRFS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Direct input needs no enum source, so both are wiped and locked.
            if (cbxSRFS.SelectedValue.Trim().Equals("A"))
            {
                txtMJLB.Text = "";
                txtMJSQL.Text = "";
                txtMJLB.Enabled = false;
                txtMJSQL.Enabled = false;
            }
            else
            {
                // Choice modes force the row count to zero and apply the same list/SQL exclusivity
                // as SetControlState.
                txtROWS.Value = 0;
                txtMJLB.Enabled = txtMJSQL.Text.Trim().Equals("");
                txtMJSQL.Enabled = txtMJLB.Text.Trim().Equals("");
            }

            // Row count is editable only for text type with direct input.
            txtROWS.Enabled = cbxSJLX.SelectedValue.Trim().Equals("D") && cbxSRFS.SelectedValue.Trim().Equals("A");
        }

        protected void cbxSJLX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the numeric type keeps a unit, so for other types it is cleared as well as
            // disabled.
            if (!cbxSJLX.SelectedValue.Trim().Equals("A"))
            {
                txtJLDW.Enabled = false;
                txtJLDW.Text = "";
            }
            else
            {
                txtJLDW.Enabled = true;
                txtWIDTH.Enabled = true;
            }

            if (cbxSJLX.SelectedValue.Trim().Equals("B"))
            {
                cbxSRFS.Enabled = true;
                txtWIDTH.Enabled = true;
                txtROWS.Enabled = false;
            }
            else if (cbxSJLX.SelectedValue.Trim().Equals("D"))
            {
                // Text type forces direct input and clears both enum sources. As a result, txtROWS
                // always ends up enabled here.
                cbxSRFS.SelectedValue = "A";
                txtMJLB.Text = "";
                txtMJSQL.Text = "";
                txtMJLB.Enabled = false;
                txtMJSQL.Enabled = false;
                cbxSRFS.Enabled = false;
                txtWIDTH.Enabled = false;
                txtROWS.Enabled = cbxSRFS.SelectedValue.Trim().Equals("A");
            }
            else
            {
                // Numeric and date types also force direct input. The date type additionally fixes
                // the width at 72 and locks it.
                cbxSRFS.SelectedValue = "A";
                cbxSRFS.Enabled = false;
                txtMJLB.Text = "";
                txtMJSQL.Text = "";
                txtMJLB.Enabled = false;
                txtMJSQL.Enabled = false;
                if (cbxSJLX.SelectedValue.Trim().Equals("C"))
                {
                    txtWIDTH.Value = 72;
                    txtWIDTH.Enabled = false;
                }
                txtROWS.Enabled = false;
            }

            // Shows the one editor for the type and clears the hidden ones, so a value typed under
            // a previous type is not kept.
            if (cbxSJLX.SelectedValue.Trim().Equals("A"))
            {
                txtSZXQSZ.Style["display"] = "block";
                txtZFXQSZ.Style["display"] = "none";
                datRQXQSZ.Style["display"] = "none";
                txtZFXQSZ.Text = "";
                datRQXQSZ.Text = "";
            }
            else if (cbxSJLX.SelectedValue.Trim().Equals("B") || cbxSJLX.SelectedValue.Trim().Equals("D"))
            {
                txtSZXQSZ.Style["display"] = "none";
                txtZFXQSZ.Style["display"] = "block";
                datRQXQSZ.Style["display"] = "none";
                txtSZXQSZ.Text = "";
                datRQXQSZ.Text = "";
            }
            else
            {
                txtSZXQSZ.Style["display"] = "none";
                txtZFXQSZ.Style["display"] = "none";
                datRQXQSZ.Style["display"] = "block";
                txtZFXQSZ.Text = "";
                txtSZXQSZ.Text = "";
            }
        }

        protected void txtMJLB_TextChanged(object sender, EventArgs e)
        {
            // An empty list frees the SQL box again; a non-empty list clears and locks it.
            if (txtMJLB.Text.Trim().Equals(""))
            {
                txtMJSQL.Enabled = true;
            }
            else
            {
                txtMJSQL.Text = "";
                txtMJSQL.Enabled = false;
            }
        }

        protected void txtMJSQL_TextChanged(object sender, EventArgs e)
        {
            if (txtMJSQL.Text.Trim().Equals(""))
            {
                // Emptying the SQL re-enables the list only when the type is B.
                if (cbxSJLX.SelectedValue.Trim().Equals("B"))
                    txtMJLB.Enabled = true;
            }
            else
            {
                txtMJLB.Text = "";
                txtMJLB.Enabled = false;
            }
        }

        #endregion

        #region 自定义方法
        //获得空值指定的字段
        private void LoadKZZD(string sSJLX)
        {
            // Comma-joined slot names already used by records of this type, as built by GetKZZD.
            string sKZZD = GetKZZD(sSJLX).Trim();
            string sTemp = "";

            if (sSJLX.Trim().Equals("A"))
            {
                if (sKZZD.Trim().Equals(""))
                {
                    sTemp = "KZSZ01";
                }
                else
                {
                    // Wrapping in commas makes each slot match only as a whole item. Example:
                    // "KZSZ01,KZSZ03" becomes ",KZSZ01,KZSZ03,", and KZSZ02 is the first free
                    // slot.
                    sKZZD = "," + sKZZD.Trim() + ",";
                    if (!sKZZD.Contains(",KZSZ01,"))
                    {
                        sTemp = "KZSZ01";
                    }
                    else if (!sKZZD.Contains(",KZSZ02,"))
                    {
                        sTemp = "KZSZ02";
                    }
                    else if (!sKZZD.Contains(",KZSZ03,"))
                    {
                        sTemp = "KZSZ03";
                    }
                    else if (!sKZZD.Contains(",KZSZ04,"))
                    {
                        sTemp = "KZSZ04";
                    }
                    else if (!sKZZD.Contains(",KZSZ05,"))
                    {
                        sTemp = "KZSZ05";
                    }
                    else
                    {
                        // All five numeric slots are taken, so the overflow marker is stored for
                        // DataLogicValid to reject.
                        sTemp = "溢出";
                    }
                }
            }
            else if (sSJLX.Trim().Equals("B"))
            {
                if (sKZZD.Trim().Equals(""))
                {
                    sTemp = "KZZF01";
                }
                else
                {
                    sKZZD = "," + sKZZD.Trim() + ",";

                    if (!sKZZD.Contains(",KZZF01,"))
                    {
                        sTemp = "KZZF01";
                    }
                    else if (!sKZZD.Contains(",KZZF02,"))
                    {
                        sTemp = "KZZF02";
                    }
                    else if (!sKZZD.Contains(",KZZF03,"))
                    {
                        sTemp = "KZZF03";
                    }
                    else if (!sKZZD.Contains(",KZZF04,"))
                    {
                        sTemp = "KZZF04";
                    }
                    else if (!sKZZD.Contains(",KZZF05,"))
                    {
                        sTemp = "KZZF05";
                    }
                    else if (!sKZZD.Contains(",KZZF06,"))
                    {
                        sTemp = "KZZF06";
                    }
                    else if (!sKZZD.Contains(",KZZF07,"))
                    {
                        sTemp = "KZZF07";
                    }
                    else if (!sKZZD.Contains(",KZZF08,"))
                    {
                        sTemp = "KZZF08";
                    }
                    else if (!sKZZD.Contains(",KZZF09,"))
                    {
                        sTemp = "KZZF09";
                    }
                    else if (!sKZZD.Contains(",KZZF10,"))
                    {
                        sTemp = "KZZF10";
                    }
                    else
                    {
                        // All ten string slots are taken.
                        sTemp = "溢出";
                    }
                }
            }
            else if (sSJLX.Trim().Equals("C"))
            {
                if (sKZZD.Trim().Equals(""))
                {
                    sTemp = "KZRQ01";
                }
                else
                {
                    sKZZD = "," + sKZZD.Trim() + ",";

                    if (!sKZZD.Contains(",KZRQ01,"))
                    {
                        sTemp = "KZRQ01";
                    }
                    else if (!sKZZD.Contains(",KZRQ02,"))
                    {
                        sTemp = "KZRQ02";
                    }
                    else if (!sKZZD.Contains(",KZRQ03,"))
                    {
                        sTemp = "KZRQ03";
                    }
                    else if (!sKZZD.Contains(",KZRQ04,"))
                    {
                        sTemp = "KZRQ04";
                    }
                    else if (!sKZZD.Contains(",KZRQ05,"))
                    {
                        sTemp = "KZRQ05";
                    }
                    else
                    {
                        // All five date slots are taken.
                        sTemp = "溢出";
                    }
                }
            }
            else if (sSJLX.Trim().Equals("D"))
            {
                if (sKZZD.Trim().Equals(""))
                {
                    sTemp = "KZWB01";
                }
                else
                {
                    sKZZD = "," + sKZZD.Trim() + ",";

                    if (!sKZZD.Contains(",KZWB01,"))
                    {
                        sTemp = "KZWB01";
                    }
                    else if (!sKZZD.Contains(",KZWB02,"))
                    {
                        sTemp = "KZWB02";
                    }
                    else if (!sKZZD.Contains(",KZWB03,"))
                    {
                        sTemp = "KZWB03";
                    }
                    else if (!sKZZD.Contains(",KZWB04,"))
                    {
                        sTemp = "KZWB04";
                    }
                    else if (!sKZZD.Contains(",KZWB05,"))
                    {
                        sTemp = "KZWB05";
                    }
                    else
                    {
                        // All five text slots are taken.
                        sTemp = "溢出";
                    }
                }
            }

            // For a type other than A–D, sTemp stays empty.
            txtKZZD.Value = sTemp;
        }

        //获得已使用的空值指定的字段
        private string GetKZZD(string sSJLX)
        {
            string sKZZD = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            // Reads the slot column of every record with the given type.
            sql.Add("select XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ where XLXSBJKZXXSZ_SJLX = :pSJLX ");
            sql.ParamByName("pSJLX").Value = sSJLX;
            DataSet dsTemp = db.OpenDataSet(sql);
            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
            {
                // A comma follows each slot name, and the final one is trimmed off on return. No
                // rows give an empty string, which LoadKZZD treats as "start at 01".
                sKZZD += dsTemp.Tables[0].Rows[i][0].ToString().Trim() + ",";
            }
            return sKZZD.TrimEnd(',');
        }

        /// <summary>
        /// 主记录表单类
        /// </summary>
        public MasterSingleCard Master
        {
            // Casts the base master to MasterSingleCard. Page_Load assigns it to CurMaster.
            get { return (MasterSingleCard)base.Master; }
        }

        #endregion
    }
}

/*
 * Edits one sales price catalog record, keyed by JGBID and MXBH, in a single-card form. It keeps
 * the related price detail, factor, material price and goods price rows in the DBERP database in
 * step with that record. The class overrides SingleCardBase hooks. LoadRecord fills the form and
 * saves pre-edit values in hidden fields. SetComboxItems and SetControlState shape the controls by
 * MXBH and state. DataLogicValid checks input and records the save mode in ctrlState,
 * Master_BeforeSaveAction assigns new IDs, and Master_AfterSaveAction reads ctrlState to copy or
 * seed related rows. The delete hooks first refuse to delete tables that other rows still
 * reference, then remove dependent rows; dropdown handlers rebuild lists and visibility, and the
 * buttons reload the record or open related dialogs.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-card page for one catalog record. Values that must carry over from one postback to
    /// the next (kind, save mode, pre-edit values, copy source) are kept in the HiddenField
    /// members. entity is the only plain field, and a new one is built with each page instance.
    /// </summary>
    public class JGBMLInfo : SingleCardBase
    {
        protected Table layoutTable;
        protected gtToolButton btnXLXSJGBMX;
        protected gtToolButton btnQXTJ;
        protected gtToolButton btnBJJGB;
        protected gtToolButton btnCOPY3;
        protected gtToolButton btnTBZXSJGB;
        protected gtButton btnLoarRecord;
        protected gtLabel GtLabel2;
        protected gtTextBox txtJGBID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxCPMLID;
        protected gtLabel GtLabel6;
        protected gtTextBox txtJGBMC;
        protected LinkButton lblTBJCLID;
        protected gtLabel lblTBJCLIDMH;
        /// <summary>
        /// Shows the tax-inclusive price of the material whose ID GetTLBJCLID returns as sTBJCLID.
        /// LoadRecord and Master_AfterSaveAction fill it from this table's 1900-01-01 XLXSCLHQ row.
        /// When JJLY is D and JGBIDS is empty, Master_AfterSaveAction writes the typed value back.
        /// </summary>
        protected gtNumTextBox txtTBJCLID;
        protected gtLabel lblTBJCLIDDW;
        protected LinkButton lblLBJCLID;
        protected gtLabel lblLBJCLIDMH;
        /// <summary>
        /// Same role as txtTBJCLID, for the second configured material (sLBJCLID). Its value is
        /// written back under the same JJLY D condition.
        /// </summary>
        protected gtNumTextBox txtLBJCLID;
        protected gtLabel lblLBJCLIDDW;
        protected gtLabel GtLabel1;
        protected gtDateTimeTextBox datYXQS;
        protected gtLabel lblJBR;
        protected gtDateTimeTextBox datYXQZ;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxTJYS;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxJJLY;
        protected gtLabel GtLabel5;
        protected gtComboBox cbxBJLY;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxJSBLFS;
        protected HtmlTableRow trWSJGLY;
        protected gtLabel lblWSJGLY;
        protected gtComboBox cbxWSJGLY;
        protected gtLabel lblSL;
        protected gtNumTextBox txtSL;
        protected gtLabel lblFH;
        protected HtmlTableRow trTJR;
        protected gtLabel lblTJR;
        protected gtComboBox cbxTJR;
        protected gtLabel lblTJZT;
        protected gtComboBox cbxTJZT;
        protected HtmlTableRow trTJSJ;
        protected gtLabel lblTJKSSJ;
        protected gtDateTime datTJKSSJ;
        protected gtLabel lblTJWCSJ;
        protected gtDateTime datTJWCSJ;
        protected HtmlTableRow tr1;
        protected gtLabel lblDRZT;
        protected gtComboBox cbxDRZT;
        protected gtLabel GtLabel10;
        protected gtComboBox cbxMXPXFS;
        protected gtLabel GtLabel3;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel42;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel43;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtJSGS;
        protected HiddenField ctrlState;
        /// <summary>
        /// Record kind code; JGB, JGC, JGE, JGF, JZJ, BJD and JGD are all tested in this class. New
        /// and copied records take it from the FLID page parameter, or from XLXSJGB_MXBH when FLID
        /// is empty. It selects which checks, ID scheme and related tables apply.
        /// </summary>
        protected HiddenField txtMXBH;
        /// <summary>
        /// Holds the saved ID after each save. OnCopyRecorder moves it into txtCOPYJGBID so the
        /// source ID is still known after txtJGBID gets a new value.
        /// </summary>
        protected HiddenField txtOLDJGBID;
        /// <summary>
        /// TJYS as loaded or last saved, stored as a single space when empty. DataLogicValid
        /// compares it with the trimmed current choice, so empty and space count as equal.
        /// Master_BeforeSaveAction issues a new JZJ or BJD ID when the two differ.
        /// </summary>
        protected HiddenField txtOLDTJYS;
        /// <summary>
        /// The record's list of referenced price table IDs. When it is empty and JJLY is D, the two
        /// material price boxes become editable and their prices are written on save. The sort mode
        /// is also locked to A in that case.
        /// </summary>
        protected HiddenField txtJGBIDS;
        protected HiddenField txtXSQYIDS;
        /// <summary>
        /// Name as loaded or last saved. AfterSave compares it with the form to decide whether the
        /// name must be copied into XLXSJGBPZJGB.
        /// </summary>
        protected HiddenField txtOLDJGBMC;
        /// <summary>
        /// BJLY as loaded or last saved. DataLogicValid refuses a copy whose BJLY differs from it.
        /// </summary>
        protected HiddenField txtOLDBJLY;
        /// <summary>
        /// Source table ID for a copy. Master_AfterSaveAction reads it as beforeJGBID when
        /// ctrlState is C, CN or CY.
        /// </summary>
        protected HiddenField txtCOPYJGBID;
        /// <summary>
        /// Detail sort mode as loaded or last saved. If cbxMXPXFS differs after a save, the details
        /// are renumbered by UpdateDetailSortOrder.
        /// </summary>
        protected HiddenField txtMXPXFS;

        /// <summary>
        /// Model object given to the base class as CurEntity. LoadRecord adds the two key
        /// parameters to its Param before base.LoadRecord runs.
        /// </summary>
        private PriceTable entity = new PriceTable();

        /// <summary>
        /// Typed view of the page's master page; Page_Load assigns it to CurMaster.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860018;
            this.UMName = "线缆销售报价价格目录";

            //单件注册表单处理时，必须注册表单管理模型类CSingleCardBase的实例，使用自定义模型来管理表单
            CurMaster = this.Master;
            // The existing note requires the model instance to be registered; here master and
            // entity are set before InitPage, which runs last.
            CurEntity = entity;

            PageWidth = 580;
            PageHeight = 450;

            //键值控件20小数
            txtTBJCLID.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtLBJCLID.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            // Module ID, name, page size and the price box precision are all set before InitPage,
            // so InitPage sees them.
            InitPage();
        }

        /*-- 固定处理流程：ControlState保存当前页面状态（0：添加状态，1：修改状态，2：复制添加状态，3：读取状态）*/
        //读取任何一条记录前都需检查用户在当前功能模块上的权限，以下两种情况也需要检查权限
        // (1) 检查是否有新增权 (2) 检查是否有修改权 (3) 检查是否有删除权
        protected override bool CanInsert()
        {
            // Any JGD record is read-only here. Inserting, editing and deleting are all refused
            // before the base permission check runs.
            if (txtMXBH.Value.Trim().Equals("JGD")) return false;
            return base.CanInsert();
        }

        protected override bool CanEdit()
        {
            if (txtMXBH.Value.Trim().Equals("JGD")) return false;
            // The ID 00000000 can't be edited or deleted, whatever rights the user has. The
            // trimmed text is compared.
            if (txtJGBID.Text.Trim().Equals( "00000000"))
            {
                return false;
            }

            return base.CanEdit();
        }


        protected override bool CanDelete()
        {
            if (txtMXBH.Value.Trim().Equals("JGD")) return false;
            if (txtJGBID.Text.Trim().Equals("00000000"))
            {
                return false;
            }

            return base.CanDelete();
        }

        /// <summary>
        /// Applies the base enable rules first, then overrides single controls. Later blocks
        /// overwrite earlier ones. For example, btnXLXSJGBMX.Enabled is first tied to Browse but is
        /// finally set by the MXBH test near the end. Controls the user can't change in any state
        /// are disabled at the top.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            //所有特殊情况下都禁用的控件
            txtJGBID.Enabled = false;
            // The maintainer, adjustment person, adjustment and import statuses, and adjustment
            // times are filled by code (OnNewRecorder, OnCopyRecorder, Master_BeforeSaveAction,
            // btnQXTJ_Click), so they are never editable.
            datWHSJ.Enabled = false;
            txtWHR.Enabled = false;
            cbxTJR.Enabled =false;
            cbxTJZT.Enabled =false;
            cbxDRZT.Enabled = false;
            datTJKSSJ.Enabled = false;
            datTJWCSJ.Enabled = false;
            btnXLXSJGBMX.Enabled = ControlState == TControlState.Browse;
            lblTBJCLID.Enabled = ControlState == TControlState.Browse;
            lblLBJCLID.Enabled = ControlState == TControlState.Browse;

            btnTBZXSJGB.Enabled = ControlState == TControlState.Browse;
            // Cancel is usable only in Browse and only by the user shown in cbxTJR. It is visible
            // only while TJZT is W or J, which the status list labels waiting and computing.
            btnQXTJ.Enabled = ControlState == TControlState.Browse && cbxTJR.SelectedValue.Trim().Equals(tSession.UserId);
            if (cbxTJZT.SelectedValue.Trim().Equals("W") || cbxTJZT.SelectedValue.Trim().Equals("J"))
                btnQXTJ.Visible = true;
            else btnQXTJ.Visible = false;
            btnBJJGB.Enabled = ControlState == TControlState.Browse;
            // The BJJGB button shows only for JGC. TBZXSJGB shows for JGB or JGC when CheckXSJGB
            // passes.
            if (txtMXBH.Value.Trim().Equals("JGC")) btnBJJGB.Visible = true; else btnBJJGB.Visible = false;
            if ((txtMXBH.Value.Trim().Equals("JGB")||txtMXBH.Value.Trim().Equals("JGC"))&& CheckXSJGB())
                btnTBZXSJGB.Visible = true;
            else btnTBZXSJGB.Visible = false;
            txtTBJCLID.Enabled = false;
            txtLBJCLID.Enabled = false;
            // The two material price boxes are editable only outside Browse, for JGB or JGC, when
            // JJLY is D and JGBIDS is empty. These are the conditions under which
            // Master_AfterSaveAction writes their values.
            if (ControlState != TControlState.Browse)
            {
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
                {
                    if (cbxJJLY.SelectedValue.Trim() == "D" && txtJGBIDS.Value.Trim().Equals(""))
                    {
                        txtTBJCLID.Enabled = true;
                        txtLBJCLID.Enabled = true;
                    }
                }
            }

            // When editing, fields that shape prices lock once the table is in use. TJYS locks
            // when XLXSJGBPZJGB refers to the ID or detail rows exist. BJLY and JJLY lock while
            // detail rows exist. CPMLID locks when the table is linked through a JGCIDS list.
            if (ControlState == TControlState.Edit)
            {
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
                {
                    cbxJJLY.Enabled = true;
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBID='{0}'", EscapeSql(txtJGBID.Text.Trim()))))
                    {
                        cbxTJYS.Enabled = false;
                    }
                    string strSQL = string.Format("select TOP 1 XLXSJGBMX_JGBID from XLXSJGBMX where XLXSJGBMX_JGBID='{0}'", EscapeSql(txtJGBID.Text.Trim()));
                    bool existJGBMX = CMISproDataBase.ExistsRecord("DBERP",strSQL );

                    if (existJGBMX)
                    {
                        // BJLY is editable only while the table has no detail rows.
                        cbxBJLY.Enabled = false;
                    }
                    else
                    {
                        cbxBJLY.Enabled = true;
                    }

                    if (existJGBMX)
                    {
                        cbxTJYS.Enabled = false;
                        cbxJJLY.Enabled = false;
                    }
                    // Each list is wrapped in commas before LIKE so only whole entries match. A
                    // JGCIDS of 'A1,B2' becomes ',A1,B2,', which matches '%,B2,%' but not '%,B,%'.
                    // The second test locks CPMLID when this table's own JGCIDS is not blank.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGCIDS,' '))||',' like '{0}'", "%," + EscapeSql(txtJGBID.Text.Trim()) + ",%")) || CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where isnull(XLXSJGB_JGCIDS,' ')<>' ' and XLXSJGB_JGBID='{0}'", EscapeSql(txtJGBID.Text.Trim()))))
                    {
                        cbxCPMLID.Enabled = false;
                    }
                    else cbxCPMLID.Enabled = true;
                }
                else
                {
                    // Kinds other than JGB and JGC never edit JJLY, BJLY or CPMLID after creation.
                    cbxJJLY.Enabled = false;
                    cbxBJLY.Enabled = false;
                    cbxCPMLID.Enabled = false;
                }
            }
            else if (ControlState == TControlState.Copy || ControlState == TControlState.Add)
            {
                // New and copied records may set the name. JJLY, BJLY and CPMLID are editable only
                // for JGB and JGC.
                txtJGBMC.Enabled = true;
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
                {
                    cbxJJLY.Enabled = true;
                    cbxBJLY.Enabled = true;
                    cbxCPMLID.Enabled = true;
                }
                else
                {
                    cbxJJLY.Enabled = false;
                    cbxBJLY.Enabled = false;
                    cbxCPMLID.Enabled = false;
                }
            }

            if (!(ControlState == TControlState.Browse))
            {
                // JSBLFS, whose items are rounding modes, is needed only when BJLY is J. This
                // matches the DataLogicValid rule that BJLY J requires it.
                if (cbxBJLY.SelectedValue.Trim().Equals("J")) cbxJSBLFS.Enabled = true;
                else cbxJSBLFS.Enabled = false;
            }
            // The WSJGLY row and tax rate appear only for TJYS 1 with BJLY J and JJLY A. In every
            // other case the selection is cleared and txtSL is reset to 0, so a hidden value does
            // not stay on the form.
            if (cbxTJYS.SelectedValue.Trim().Equals("1") && cbxBJLY.SelectedValue.Trim().Equals("J") && cbxJJLY.SelectedValue.Equals("A"))
            {
                cbxWSJGLY.ClearItems();
                cbxWSJGLY.Items.Add(new ListItem("1|无税材料价格", "1"));
                cbxWSJGLY.Items.Add(new ListItem("2|含税价格×(1-税率%)", "2"));
                lblWSJGLY.Visible = true;
                cbxWSJGLY.Visible = true;
                lblSL.Visible = true;
                txtSL.Visible = true;
                lblFH.Visible = true;
            }
            else
            {
                cbxWSJGLY.SelectedValue = "";
                txtSL.Value = 0;
                lblWSJGLY.Visible = false;
                cbxWSJGLY.Visible = false;
                lblSL.Visible = false;
                txtSL.Visible = false;
                lblFH.Visible = false;
            }
            // JGE records keep their dates and TJYS locked in every state.
            if (txtMXBH.Value.Trim().Equals("JGE"))
            {
                datYXQS.Enabled = false;
                datYXQZ.Enabled = false;
                cbxTJYS.Enabled = false;
            }
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC") || txtMXBH.Value.Trim().Equals("JGF")) 
            {
                btnXLXSJGBMX.Enabled = true;
            }
            else btnXLXSJGBMX.Enabled = false;
            // JGF records lock all price-source fields and the material price links, whatever the
            // state blocks above set.
            if (txtMXBH.Value.Trim().Equals("JGF")) 
            {
                cbxTJYS.Enabled = false;
                cbxJJLY.Enabled = false;
                cbxBJLY.Enabled = false;
                cbxJSBLFS.Enabled = false;
                lblTBJCLID.Enabled = false;
                lblLBJCLID.Enabled = false;
            }

            // The special copy button shows only for a JGB table with TJYS 3 in Browse.
            if (txtMXBH.Value.Trim().Equals("JGB") && cbxTJYS.SelectedValue.Trim().Equals("3") && ControlState == TControlState.Browse)
            {
                btnCOPY3.Visible = true;
            }
            else btnCOPY3.Visible = false;
            // && binds tighter than ||, so this reads (JJLY D and empty JGBIDS) or BJLY D. This
            // line only disables the control; the dropdown handlers are what enable it again.
            if(cbxJJLY.SelectedValue.Trim().Equals("D") && txtJGBIDS.Value.Trim().Equals("") || cbxBJLY.SelectedValue.Trim().Equals("D")) cbxMXPXFS.Enabled = false;
        }

        /// <summary>
        /// Supplies the record key to the entity and lets base.LoadRecord fill the form. The first
        /// request takes the key from page parameters. Postbacks take it from the form, so a record
        /// that got a new ID on save reloads under that ID.
        /// </summary>
        protected override void LoadRecord()
        {
            if( !IsPostBack)
            {
                entity.Param.Add("XLXSJGB_MXBH", this.PageParam.GetRTrimString("XLXSJGB_MXBH"));
                entity.Param.Add("XLXSJGB_JGBID", this.PageParam.GetRTrimString("XLXSJGB_JGBID"));
            }
            else{
                // On postback the form's MXBH and ID are used instead of the page parameters.
                entity.Param.Add("XLXSJGB_MXBH", txtMXBH.Value.Trim());
                entity.Param.Add("XLXSJGB_JGBID", txtJGBID.Text.Trim());
            }

            /* -- 固定处理流程：加载数据记录（当用一个单件初始化一个表单时，注意修改XLXSJGB属性） --*/
            base.LoadRecord();

            //记录修改前原始记录的键值对重新赋值
            txtOLDTJYS.Value = cbxTJYS.SelectedValue.Trim().Equals("") ? " " : cbxTJYS.SelectedValue.Trim();
            txtOLDJGBMC.Value = txtJGBMC.Text.Trim();
            txtOLDBJLY.Value = cbxBJLY.SelectedValue.Trim();
            txtMXPXFS.Value = cbxMXPXFS.SelectedValue.Trim();

            // Both stay empty unless GetTLBJCLID finds configured material IDs; an empty ID skips
            // its lookup below.
            string sCLID = "";
            string sLJID = "";

            string sJGBID = txtJGBID.Text.Trim();

            // Only JGB and JGC tables show stored material prices.
            if (txtMXBH.Value.Equals("JGB") || txtMXBH.Value.Equals("JGC"))
            {
                var dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                
                GetTLBJCLID(dberp, SQL, ref sCLID, ref sLJID);

                DataSet dsTmp;

                // Reads the tax-inclusive price this table stores for the material. Only the row
                // marked with YXQS 1900-01-01 is used; with no such row the box keeps its current
                // value.
                if (!sCLID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("SELECT XLXSCLHQ_HSJG from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=:pBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00')");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pBJCLID").Value = sCLID;
                    dsTmp = dberp.OpenDataSet(SQL);
                    if (dsTmp.Tables[0].Rows.Count > 0)
                    {
                        // Only the first returned row is used, parsed to a number with
                        // CMISproConvert.StrToFloat.
                        txtTBJCLID.Value = CMISproConvert.StrToFloat(dsTmp.Tables[0].Rows[0][0].ToString().Trim());
                    }
                }

                if (!sLJID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("SELECT XLXSCLHQ_HSJG from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=:pBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00')");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pBJCLID").Value = sLJID;
                    dsTmp = dberp.OpenDataSet(SQL);
                    if (dsTmp.Tables[0].Rows.Count > 0)
                    {
                        txtLBJCLID.Value = CMISproConvert.StrToFloat(dsTmp.Tables[0].Rows[0][0].ToString().Trim());
                    }
                }
            }
        }

        //无特殊情况按默认值处理
        protected override void OnNewRecorder()
        {
            // Defaults for a blank record, applied after the base defaults. The maintainer is the
            // session user, and txtJSGS is emptied. JGB and JGC default to BJLY J and JSBLFS R;
            // other kinds start with both empty.
            base.OnNewRecorder();

            txtJSGS.Value = "";
            //初始化制单人和状态
            txtWHR.Text = tSession.UserName.ToString().Trim();
            txtWHRID.Value = tSession.UserId.ToString().Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
            txtMXBH.Value = this.PageParam.GetRTrimString("FLID");
            // FLID takes priority; XLXSJGB_MXBH is used only when FLID gives nothing.
            if(txtMXBH.Value.Equals(""))txtMXBH.Value = this.PageParam.GetRTrimString("XLXSJGB_MXBH");
            //根据明细编号 初始化价格形成方式等字段
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
            {
                cbxBJLY.SelectedValue = "J";
                cbxJSBLFS.SelectedValue = "R";
            }
            else
            {
                cbxBJLY.SelectedValue = "";
                cbxJSBLFS.SelectedValue = "";
            }
            if (txtMXBH.Value.Trim().Equals("JGF")) 
            {
                // JGF overrides the BJLY default to D, which its locked BJLY field then keeps.
                cbxBJLY.SelectedValue = "D";
            }
            // Opening from BJJGBList presets a TJYS 1 table. The TJYS handler is called directly
            // so JJLY's list is rebuilt for TJYS 1 before BJLY C and the default CPMLID are set.
            if (this.PageParam.GetRTrimString("FROM").Equals("BJJGBList"))
            {
                cbxTJYS.SelectedValue = "1";
                cbxTJYS_SelectedIndexChanged(null, null);
                cbxBJLY.SelectedValue = "C";
                cbxCPMLID.SelectedValue = this.PageParam.GetRTrimString("DefCPMLID");
            }
            // The start date defaults to today except for JGE. When IsDefaultValidFromEnabled is
            // true, the start becomes the fixed date literal below for every kind, JGE included.
            if(!txtMXBH.Value.Trim().Equals("JGE")) datYXQS.Text = CMISproConvert.ConvertDate(DateTime.Today);
            if (IsDefaultValidFromEnabled())
                datYXQS.Text = CMISproConvert.ConvertDate(CMISproConvert.StrToDateTime("2099-01-01").Date);
        }

        protected override void OnCopyRecorder()
        {
            // Turns the loaded record into a copy. The kind is taken again from the page
            // parameters, and the start date is reset. The end date, adjustment person, statuses
            // and times are cleared so the copy does not carry the source's computation state. The
            // maintainer becomes the session user.
            base.OnCopyRecorder();
            txtMXBH.Value = this.PageParam.GetRTrimString("FLID");
            if (txtMXBH.Value.Equals("")) txtMXBH.Value = this.PageParam.GetRTrimString("XLXSJGB_MXBH");
            if (!txtMXBH.Value.Trim().Equals("JGE")) datYXQS.Text = CMISproConvert.ConvertDate(DateTime.Today);
            datYXQZ.Text = "";
            cbxTJR.SelectedValue = "";
            cbxTJZT.SelectedValue = "";
            cbxDRZT.SelectedValue ="";
            datTJKSSJ.Text = "";
            datTJWCSJ.Text = "";

            //初始化制单人和状态
            txtWHR.Text = tSession.UserName.ToString().Trim();
            txtWHRID.Value = tSession.UserId.ToString().Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
            // Master_BeforeSaveAction will replace txtJGBID, so the source ID is kept here for
            // Master_AfterSaveAction to copy from.
            txtCOPYJGBID.Value = txtOLDJGBID.Value;

            if (IsDefaultValidFromEnabled())
                datYXQS.Text = CMISproConvert.ConvertDate(CMISproConvert.StrToDateTime("2099-01-01").Date);
        }

        /* -- 固定处理流程：检查业务数据（不加载任何后台数据）*/
        protected override bool DataLogicValid()
        {
            //请求基类首先进行的逻辑检查通过时才继续否则返回false
                if (!base.DataLogicValid())
                    return false;

            // Checks run in order and stop at the first failure, each with a message. A JGE record
            // may have no start date; for the other kinds the start is required.
            if (datYXQS.Text.Trim().Equals("") && !txtMXBH.Value.Trim().Equals("JGE")) 
                {
                    ShowMessage("有效期始不允许为空！");
                    return false;
                }

                // The range check runs only when both dates are filled; an open end date always
                // passes.
                if (!datYXQS.Text.Trim().Equals("") && !datYXQZ.Text.Trim().Equals(""))
                {
                    if (CMISproConvert.StrToDateTime(datYXQS.Text) > CMISproConvert.StrToDateTime(datYXQZ.Text))
                    {
                        ShowMessage("有效期始不允许大于有效期止！");
                        return false;
                    }
                }

                // TJYS is required for every kind except JZJ, BJD, JGE and JGF.
                if (!txtMXBH.Value.Trim().Equals("JZJ") && !txtMXBH.Value.Trim().Equals("BJD") && !txtMXBH.Value.Trim().Equals("JGE") && !txtMXBH.Value.Trim().Equals("JGF")) 
                {
                    if (cbxTJYS.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("调价因素不允许为空！");
                        return false;
                    }
                }
                // For JGB and JGC, TJYS can't change once detail rows exist. Trim makes an
                // unchanged empty value, stored in txtOLDTJYS as a space, compare equal.
                if (!cbxTJYS.SelectedValue.Trim().Equals(txtOLDTJYS.Value.Trim()) && (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC")))
                {
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID='{0}'", EscapeSql(txtJGBID.Text.Trim()))))
                    {
                        ShowMessage("已有明细记录不能修改调价因素！");
                        return false;
                    }
                }
                //如果原调价因素为2 则不允许修改
                if (txtOLDTJYS.Value.Trim().Equals("2") && !cbxTJYS.SelectedValue.Trim().Equals("2"))
                {
                    // Leaving TJYS 2 is refused when the table already has JGBIDS or XSQYIDS set.
                    // ISNULL(...,' ')<>' ' treats null and blank the same.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where XLXSJGB_MXBH='{0}' and XLXSJGB_JGBID='{1}' and (ISNULL(XLXSJGB_JGBIDS,' ')<>' ' or ISNULL(XLXSJGB_XSQYIDS,' ')<>' ')", EscapeSql(txtMXBH.Value.Trim()), EscapeSql(txtJGBID.Text.Trim()))))
                    {
                        ShowMessage("价格表已维护“基价(出厂价)”或“适用区域”，不允许修改调价因素！");
                        return false;
                    }
                }

                /*-- 根据调价因素控制选项当调价因素为 --*/
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
                {
                    // For JGB and JGC, BJLY and JJLY are both required, and BJLY J also needs
                    // JSBLFS.
                    if (cbxBJLY.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("表价来源不允许为空！");
                        return false;
                    }
                    if (cbxJJLY.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("基价来源不允许为空！");
                        return false;
                    }
                    if (cbxBJLY.SelectedValue.Trim().Equals("J"))
                    {
                        if (cbxJSBLFS.SelectedValue.Trim().Equals(""))
                        {
                            ShowMessage("表价来源为“J|按调价因素计算”，计算保留方式--不允许为空！");
                            return false;
                        }
                    }
                    // BJLY D is refused while XLXSJGBYZ rows exist for this ID.
                    string strCheckSql = string.Format("select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID = '{0}' ", EscapeSql(txtJGBID.Text.Trim()));
                    if (CMISproDataBase.ExistsRecord("DBERP", strCheckSql))
                    {
                        if (cbxBJLY.SelectedValue.Trim().Equals("D"))
                        {
                            ShowMessage("表价来源为直接导入时，不允许设置调价因子，请先删除调价因子！");
                            return false;
                        }
                    }
                    if (cbxBJLY.SelectedValue.Trim().Equals("C"))
                    {
                        if (cbxCPMLID.SelectedValue.Trim().Equals(""))
                        {
                            ShowMessage("“表价来源”为“C|基价价格表表价”时，产品目录不允许为空！");
                            return false;
                        }
                        // BJLY C needs a CPMLID. The save is refused when that catalog is found
                        // with a CPMLLX other than Y; an ID with no catalog row passes this check.
                        string strCheckSql1 = string.Format("SELECT 1 FROM XLXSCPML where ISNULL(XLXSCPML_CPMLLX,' ') <> 'Y' and XLXSCPML_CPMLID = '{0}' ",EscapeSql(cbxCPMLID.SelectedValue.Trim()));
                        if (CMISproDataBase.ExistsRecord("DBERP", strCheckSql1))
                        {
                            ShowMessage("“表价来源”为“C|基价价格表表价”时，必须选择组合产品目录！");
                            return false;
                        }
                    }
                    if (ControlState == TControlState.Copy)
                     {
                         // A copy must keep the BJLY it was loaded with.
                         if(!txtOLDBJLY.Value.Trim().Equals(cbxBJLY.SelectedValue.Trim()))
                        {
                            ShowMessage("只允许复制相同表价来源的价格目录！");
                            return false;
                        }
                    }
                }

                if (ControlState == TControlState.Copy)
                {
                    // A copy starts as C. When IsDefaultValidFromEnabled is true it becomes CN
                    // without asking.
                    ctrlState.Value = "C";
                     /*-- 复制操作时对复制价格表价格有效期处理 -- */
                    if (IsDefaultValidFromEnabled())
                    {
                        ctrlState.Value = "CN";
                    }else{
                            // For kinds other than JGE and JGF, the source ID comes from the JGBID
                            // page parameter. If that source is active on the new start date, the
                            // user is asked whether to end it. Active means it started on or
                            // before that date and is open-ended or ends on or after it. The first
                            // pass registers the question, asks and returns false. The resubmitted
                            // save finds Y (CY, end the source) or N (CN, keep it). A source not
                            // active on that date leaves the mode at C.
                            if (!txtMXBH.Value.Trim().Equals("JGE") && !txtMXBH.Value.Trim().Equals("JGF")) 
                            {
                            string oldJGBID = this.PageParam.GetRTrimString("XLXSJGB_JGBID");
                            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where XLXSJGB_MXBH='{2}' and XLXSJGB_JGBID='{0}' and XLXSJGB_YXQS<='{1}' and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>='{1}')", EscapeSql(oldJGBID), EscapeSql(datYXQS.Text), EscapeSql(txtMXBH.Value.Trim()))))
                            {
                                Confirm.Register("ask", string.Format("被复制价格表[{0}]是否需要自动失效？", oldJGBID));
                                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                                if (Confirm.GetValue("ask").Trim().Equals(""))
                                {
                                    this.Confirm.Ask("ask");
                                    return false;
                                }
                                else if (Confirm.GetValue("ask").Trim().Equals("N"))
                                {
                                    this.Confirm.Clear();
                                    ctrlState.Value = "CN";
                                }
                                else if (Confirm.GetValue("ask").Trim().Equals("Y"))
                                {
                                    this.Confirm.Clear();
                                    ctrlState.Value = "CY";
                                }
                            }
                        }
                    }
                }
                else if (ControlState == TControlState.Add)
                {
                    ctrlState.Value = "I";
                }
                else if (ControlState == TControlState.Edit)
                {
                    ctrlState.Value = "E";
                }

               
                if (txtMXBH.Value.Trim().Equals("JGF"))
                {
                    // JGF tables may not share a start date with another JGF table.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where XLXSJGB_MXBH='{2}' and XLXSJGB_JGBID<>'{0}' and XLXSJGB_YXQS= '{1}'", EscapeSql(txtJGBID.Text.Trim()), EscapeSql(datYXQS.Text), EscapeSql(txtMXBH.Value .Trim()))))
                    {
                        ShowMessage("已存在相同有效期始的价格表，不允许保存！");
                        return false;
                    }

                    var dberp = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder SQL = new SqlBuilder(dberp);

                    //当前价格表有效期止为空时获取有效期始时间重叠的价格表
                    SQL.Add(string.Format("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='{2}' and XLXSJGB_JGBID<>'{0}' and XLXSJGB_YXQS<'{1}' and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>='{1}')", EscapeSql(txtJGBID.Text.Trim()), EscapeSql(datYXQS.Text), EscapeSql(txtMXBH.Value.Trim())));
                    DataSet ds = dberp.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        //设置有效期止为有效期始-1
                        string oldJGBID = ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                        Confirm.Register("ask", string.Format("有效期重叠的价格表[{0}]需要自动设置有效期止，是否确认？", oldJGBID));
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        if (Confirm.GetValue("ask").Trim().Equals(""))
                        {
                            this.Confirm.Ask("ask");
                            return false;
                        }
                        else if (Confirm.GetValue("ask").Trim().Equals("N"))
                        {
                            this.Confirm.Clear();
                            return false;
                        }
                        else if (Confirm.GetValue("ask").Trim().Equals("Y"))
                        {
                            ctrlState.Value = "IY";
                            this.Confirm.Clear();
                        }
                    }
                    if (ControlState == TControlState.Copy)
                    {
                        // A JGF copy always ends as CY, replacing IY. Master_AfterSaveAction then
                        // ends the copy source, not the overlapping table found above.
                        ctrlState.Value = "CY";
                    }
                }
               
                //除此之外根据默认约定检查数据合法性
                return true;
        }

        public static string NextPriceTableId()
        {
             // JGB, JGC, JGE and JGF share one ID sequence per month. An ID is a four-character
             // prefix, the two-digit year and two-digit month, followed by a four-digit counter.
             string bbh =  DateTime.Now.Year.ToString().Substring(2, 2) + DateTime.Now.Month.ToString().PadLeft(2, '0');

             var dberp = TContextDatabases.GetDatabase("DBERP");
             SqlBuilder SQL = new SqlBuilder(dberp);

             // The highest ID with the current prefix, across all four kinds, gives the counter.
             SQL.Add("select max(XLXSJGB_JGBID) from XLXSJGB where XLXSJGB_MXBH in ('JGB','JGC','JGE','JGF') and XLXSJGB_JGBID like :pPrefix");
             // String plus char gives the prefix followed by %, a LIKE pattern that matches IDs
             // starting with it.
             SQL.ParamByName("pPrefix").Value = bbh + '%';
             DataSet ds = dberp.OpenDataSet(SQL);

             double max; 
               
              if (!string.IsNullOrEmpty( ds.Tables[0].Rows[0][0].ToString().Trim()))
              {
                  // Characters five to eight hold the counter. For prefix P and highest ID P0041,
                  // 0041 is parsed as 41 and the result is P0042. No match gives P0001. Past 9999
                  // the counter part grows to five digits.
                  max = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString().Trim().Substring(4,4));

                  return bbh + Convert.ToString(max + 1).PadLeft(4, '0');
              }
              else
              {
                  return bbh + "0001";
              }
        }

        private string getNewTJBBH(string sMXBH,string sTJYS)
        {
            // IDs for JZJ and BJD start with the TJYS code, followed by a seven-digit counter kept
            // per MXBH and TJYS.
            string bbh = "00000001";
            // An empty TJYS is stored and searched as a single space, the same convention
            // txtOLDTJYS uses.
            sTJYS = sTJYS.Trim().Equals("")?" ":sTJYS.Trim();
           
            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("select max(SUBSTRING(XLXSJGB_JGBID,2,7)) from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_TJYS = :pTJYS");
            SQL.ParamByName("pMXBH").Value = sMXBH;
            SQL.ParamByName("pTJYS").Value = sTJYS;
            DataSet ds = dberp.OpenDataSet(SQL);

            double max;

            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString().Trim()))
            {
                max = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString().Trim());
                // The counter is the highest value of characters two to eight plus one. For TJYS 3
                // with highest 0000012 the result is 30000013; with no rows it is 30000001. A
                // blank TJYS gets prefix 0, giving 00000001 for the first one.
                if (sTJYS.Trim().Equals("")) bbh = "0" + Convert.ToString(max + 1).PadLeft(7, '0');
                else bbh = sTJYS + Convert.ToString(max + 1).PadLeft(7, '0');
            }
            else
            {
                if (sTJYS.Trim().Equals("")) bbh = "00000001";
                else bbh = sTJYS.Trim() + "0000001";
            }
            return bbh;
        }


        /*-- 固定处理流程：检查事务前的操作 --*/
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // New IDs are assigned just before saving. On Add or Copy, the price table kinds use
            // NextPriceTableId and JZJ and BJD use getNewTJBBH.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC") || txtMXBH.Value.Trim().Equals("JGE") || txtMXBH.Value.Trim().Equals("JGF"))
               
                    txtJGBID.Text = NextPriceTableId();
                else if (txtMXBH.Value.Trim().Equals("JZJ") || txtMXBH.Value.Trim().Equals("BJD"))
                    txtJGBID.Text = getNewTJBBH(txtMXBH.Value.Trim(), cbxTJYS.SelectedValue.Trim());
            }
            else
            { 
                 // When a JZJ or BJD edit changes TJYS, the record gets a new ID, because the
                 // first character of those IDs is the TJYS code.
                 if (txtMXBH.Value.Trim().Equals("JZJ") || txtMXBH.Value.Trim().Equals("BJD"))
                 {
                     if (!txtOLDTJYS.Value.Trim().Equals(cbxTJYS.SelectedValue.Trim()))
                     {
                         txtJGBID.Text = getNewTJBBH(txtMXBH.Value.Trim(), cbxTJYS.SelectedValue.Trim());
                     }
                 }
            }

            // The maintainer fields are refreshed on every save, whatever the state.
            txtWHR.Text = tSession.UserName.Trim();
            txtWHRID.Value   = tSession.UserId.Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());


            return base.Master_BeforeSaveAction(sender, e);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            // For an edited JGB or JGC table, a changed name is copied into the XLXSJGBPZJGB rows
            // that reference the ID. The comparison uses the name saved by LoadRecord or the
            // previous save.
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
            {
                if (!txtOLDJGBMC.Value.Equals(txtJGBMC.Text.Trim()) && this.ControlState == TControlState.Edit)
                {
                    SQL.Clear();
                    SQL.Add(" update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBMC=:pJGBMC where XLXSJGBPZJGB_JGBID=:pJGBID ");
                    SQL.ParamByName("pJGBMC").Value = txtJGBMC.Text.Trim();
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                    dberp.ExecSQL(SQL);
                }
                
            }
            base.AfterSave(db, ref ActionIsDone);
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //记录修改前原始记录的键值对重新赋值
            txtOLDJGBID.Value = txtJGBID.Text.Trim();
            // The saved values are refreshed first so the next save compares against what was just
            // stored. The steps below read the form values just saved.
            txtOLDJGBMC.Value = txtJGBMC.Text.Trim();
            txtOLDTJYS.Value = cbxTJYS.SelectedValue.Trim().Equals("") ? " " : cbxTJYS.SelectedValue.Trim();
            txtOLDBJLY.Value = cbxBJLY.SelectedValue.Trim();

            //(1)价格表基价来源为"直接导入"时，仍需自动计算材料价格
            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            string sJGBID = txtJGBID.Text.Trim();
            string sJGLY = cbxJJLY.SelectedValue.Trim();
            string sTJYS = cbxTJYS.SelectedValue.Trim();
            string sCLID = "";
            string sLJID = "";
            // Gets the IDs of the two configured materials. Either one stays empty when it is not
            // configured, and its block is skipped.
            GetTLBJCLID(dberp, SQL, ref sCLID, ref sLJID);

            // (1) With JJLY D and no JGBIDS, the typed prices replace this table's 1900-01-01 rows
            // for the two materials. The insert selects from XLXSBJCL, so a material missing there
            // ends with its old row deleted and nothing inserted.
            if (sJGLY.Equals("D") && txtJGBIDS.Value.Trim().Equals(""))
            {
                if (!sCLID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("delete from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=:pBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00') ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pBJCLID").Value = sCLID;
                    dberp.ExecSQL(SQL);
                    SQL.Clear();
                    SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
                    SQL.Add("                     XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,");
                    SQL.Add("                     XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ) ");
                    // The untaxed price is round(HSJG/(1+ZZSL/100),3); for example, 113 with a
                    // ZZSL of 13.00 gives 100.000. JGYBJCLID1 is blank and JGBL1 is 1.
                    SQL.Add("select :pJGBID as JGBID,XLXSBJCL_BJCLID as BJCLID,:pHSJG as HSJG,round(:pHSJG/(1+XLXSBJCL_ZZSL/100),3) as CLJG,0.0 as WSJGF,0.0 as HSJGF,");
                    SQL.Add("       ' ' as JGYBJCLID1,:pHSJG as HSJG1,round(:pHSJG/(1+XLXSBJCL_ZZSL/100),3)  as WSJG1,1 as JGBL1, ");
                    SQL.Add("       convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                    SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                    SQL.Add("from XLXSBJCL ");
                    SQL.Add("where XLXSBJCL_BJCLID=:pBJCLID  ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pHSJG").Value = txtTBJCLID.Value;//只复制含税价格
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    SQL.ParamByName("pBJCLID").Value = sCLID;
                    dberp.ExecSQL(SQL);
                }

                if (!sLJID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("delete from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=:pBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00') ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pBJCLID").Value = sLJID;
                    dberp.ExecSQL(SQL);
                    SQL.Clear();
                    SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
                    SQL.Add("                     XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,");
                    SQL.Add("                     XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ) ");
                    SQL.Add("select :pJGBID as JGBID,XLXSBJCL_BJCLID as BJCLID,:pHSJG as HSJG,round(:pHSJG/(1+XLXSBJCL_ZZSL/100),3) as CLJG,0.0 as WSJGF,0.0 as HSJGF,");
                    SQL.Add("       ' ' as JGYBJCLID1,:pHSJG as HSJG1,round(:pHSJG/(1+XLXSBJCL_ZZSL/100),3)  as WSJG1,1 as JGBL1, ");
                    SQL.Add("       convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                    SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                    SQL.Add("from XLXSBJCL ");
                    SQL.Add("where XLXSBJCL_BJCLID=:pBJCLID  ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    // The second material takes its price from txtLBJCLID, the same way as the
                    // first.
                    SQL.ParamByName("pHSJG").Value = txtLBJCLID.Value;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    SQL.ParamByName("pBJCLID").Value = sLJID;
                    dberp.ExecSQL(SQL);
                }
            }

            //(2)添加状态复制价格明细、价格要点
            if (ctrlState.Value.Equals("C") || ctrlState.Value.Equals("CN") || ctrlState.Value.Equals("CY"))
            {
                // The copy source is the ID kept in txtCOPYJGBID; txtJGBID already holds the new
                // ID assigned before saving.
                string beforeJGBID = txtCOPYJGBID.Value;

                //基价价格表
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
                {
                    //复制基价价格表的价格明细表
                    if (!sJGLY.Equals("D"))
                    {
                        // Details are copied only when JJLY isn't D. Each copied row gets the
                        // form's dates and the current maintainer, while XH and the price and spec
                        // columns keep their source values.
                        SQL.Clear();
                        SQL.Add("insert into XLXSJGBMX(XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM,");
                        SQL.Add("                      XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLXSJGBMX_SYXH,XLXSJGBMX_BZ,XLXSJGBMX_JLDW,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ,XLXSJGBMX_XSXH)");
                        SQL.Add("               select :pJGBID,XLXSJGBMX_XH,:pYXQS,:pYXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM,");
                        SQL.Add("                      XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,:pWHR,:pWHRID,:pWHSJ,XLXSJGBMX_SYXH,XLXSJGBMX_BZ,XLXSJGBMX_JLDW,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ,XLXSJGBMX_XSXH");
                        SQL.Add("                 from XLXSJGBMX where XLXSJGBMX_JGBID=:pbeforeJGBID ");
                        SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                        SQL.ParamByName("pYXQS").Value = datYXQS.Text;
                        SQL.ParamByName("pYXQZ").Value = datYXQZ.Text;
                        SQL.ParamByName("pWHR").Value = tSession.UserName.ToString().Trim();
                        SQL.ParamByName("pWHRID").Value = tSession.UserId.ToString().Trim();
                        SQL.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
                        SQL.ParamByName("pbeforeJGBID").Value = beforeJGBID;
                        dberp.ExecSQL(SQL);

                        //复制基价价格表的“颜色厚度级差值”
                        SQL.Clear();
                        // The XLXSJGBYZZ0 rows are copied unchanged apart from the JGBID.
                        SQL.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,");
                        SQL.Add("                                                                          XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10)");
                        SQL.Add("               select :pJGBID,XLXSJGBYZZ0_XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05, ");
                        SQL.Add("                                                              XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10  ");
                        SQL.Add("   from XLXSJGBYZZ0 ");
                        SQL.Add("  where XLXSJGBYZZ0_JGBID=:pbeforeJGBID ");
                        SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                        SQL.ParamByName("pbeforeJGBID").Value = beforeJGBID;
                        dberp.ExecSQL(SQL);
                        //复制基价价格表的材料价格（当前价格表不为区域价才复制）
                        if (!sTJYS.Equals("2"))
                        {
                            // Seeds one 1900-01-01 material price row for each named material in
                            // XLXSBJCL, skipped when TJYS is 2. The left join gives zero or blank
                            // values where the source had no row. NOT EXISTS skips materials the
                            // new table already has, so running it again adds no duplicates.
                            SQL.Clear();
                            SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
                            SQL.Add("                     XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,");
                            SQL.Add("                     XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ) ");
                            SQL.Add("select :pJGBID as JGBID,XLXSBJCL_BJCLID as BJCLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,isnull(WSJGF,0.0) as WSJGF,isnull(HSJGF,0.0) as HSJGF,");
                            SQL.Add("       isnull(JGYBJCLID1,' ') as JGYBJCLID1,isnull(HSJG1,0.0) as HSJG1,isnull(WSJG1,0.0) as WSJG1,isnull(JGBL1,0.0) as JGBL1, ");
                            SQL.Add("       convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                            SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                            SQL.Add("from XLXSBJCL left join ");
                            SQL.Add("(");
                            SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJG as HSJG,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_WSJGF as WSJGF, XLXSCLHQ_HSJGF as HSJGF, ");
                            SQL.Add("       XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSCLHQ_HSJG1 as HSJG1,XLXSCLHQ_WSJG1 as WSJG1,XLXSCLHQ_JGBL1 as JGBL1 ");
                            SQL.Add("from XLXSCLHQ ");
                            SQL.Add("where XLXSCLHQ_JGBID=:pOLDJGBID ");
                            SQL.Add("and XLXSCLHQ_YXQS=convert(datetime,'1900-01-01 00:00:00') ");
                            SQL.Add(") a on BJCLID=XLXSBJCL_BJCLID ");
                            SQL.Add("where isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
                            SQL.Add("and not exists (select 1 from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID and XLXSCLHQ_YXQS=convert(datetime,'1900-01-01 00:00:00')) ");
                            SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                            SQL.ParamByName("pOLDJGBID").Value = beforeJGBID;
                            dberp.ExecSQL(SQL);

                            // Goods prices are copied the same way when
                            // XLBJDUtils.HasOrgGoodsPrice returns true for the new ID. Only goods
                            // of materials whose BJHQ is 2 are included.
                            if (XLBJDUtils.HasOrgGoodsPrice(txtJGBID.Text.Trim()))
                            {
                                SQL.Clear();
                                SQL.Add("insert into XLXSWLHQ(XLXSWLHQ_JGBID,XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,");
                                SQL.Add("                     XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_HSJG1,XLXSWLHQ_WSJG1,XLXSWLHQ_JGBL1,");
                                SQL.Add("                     XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,XLXSWLHQ_BZ,XLXSWLHQ_WHRID,XLXSWLHQ_WHR,XLXSWLHQ_WHSJ) ");
                                SQL.Add("select :pJGBID as JGBID,XLXSBJCLWL_WLID as WLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,isnull(WSJGF,0.0) as WSJGF,isnull(HSJGF,0.0) as HSJGF,");
                                SQL.Add("       isnull(JGYBJCLID1,' ') as JGYBJCLID1,isnull(HSJG1,0.0) as HSJG1,isnull(WSJG1,0.0) as WSJG1,isnull(JGBL1,0.0) as JGBL1, ");
                                SQL.Add("       convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                                SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                                SQL.Add("from XLXSBJCLWL left join ");
                                SQL.Add("(");
                                SQL.Add("select XLXSWLHQ_WLID as WLID,XLXSWLHQ_HSJG as HSJG,XLXSWLHQ_WSJG as CLJG,XLXSWLHQ_WSJGF as WSJGF, XLXSWLHQ_HSJGF as HSJGF, ");
                                SQL.Add("       XLXSWLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSWLHQ_HSJG1 as HSJG1,XLXSWLHQ_WSJG1 as WSJG1,XLXSWLHQ_JGBL1 as JGBL1 ");
                                SQL.Add("from XLXSWLHQ ");
                                SQL.Add("where XLXSWLHQ_JGBID=:pOLDJGBID ");
                                SQL.Add("and XLXSWLHQ_YXQS=convert(datetime,'1900-01-01 00:00:00') ");
                                SQL.Add(") a on WLID=XLXSBJCLWL_WLID ");
                                SQL.Add("where exists(select 1 from XLXSBJCL where XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID and XLXSBJCL_BJHQ='2') ");
                                SQL.Add("and not exists (select 1 from XLXSWLHQ where XLXSWLHQ_JGBID=:pJGBID and XLXSWLHQ_WLID=XLXSBJCLWL_WLID and XLXSWLHQ_YXQS=convert(datetime,'1900-01-01 00:00:00')) ");
                                SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                                SQL.ParamByName("pWHR").Value = tSession.UserName;
                                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                                SQL.ParamByName("pOLDJGBID").Value = beforeJGBID;
                                dberp.ExecSQL(SQL);
                            }
                        }
                    }
                }
                else if (txtMXBH.Value.Trim().Equals("JGF"))
                {
                    //复制返点价格表的价格明细表
                    SQL.Clear();
                    // A JGF copy copies details and XLXSJGBYZZ0 rows whatever JJLY is set to, but
                    // seeds no material or goods prices.
                    SQL.Add("insert into XLXSJGBMX(XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM,");
                    SQL.Add("                      XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLXSJGBMX_SYXH,XLXSJGBMX_BZ,XLXSJGBMX_JLDW,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ,XLXSJGBMX_XSXH)");
                    SQL.Add("               select :pJGBID,XLXSJGBMX_XH,:pYXQS,:pYXQZ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM,");
                    SQL.Add("                      XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,:pWHR,:pWHRID,:pWHSJ,XLXSJGBMX_SYXH,XLXSJGBMX_BZ,XLXSJGBMX_JLDW,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ,XLXSJGBMX_XSXH");
                    SQL.Add("                 from XLXSJGBMX where XLXSJGBMX_JGBID=:pbeforeJGBID ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                    SQL.ParamByName("pYXQS").Value = datYXQS.Text;
                    SQL.ParamByName("pYXQZ").Value = datYXQZ.Text;
                    SQL.ParamByName("pWHR").Value = tSession.UserName.ToString().Trim();
                    SQL.ParamByName("pWHRID").Value = tSession.UserId.ToString().Trim();
                    SQL.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
                    SQL.ParamByName("pbeforeJGBID").Value = beforeJGBID;
                    dberp.ExecSQL(SQL);

                     //复制基价价格表的“颜色厚度级差值”
                    SQL.Clear();
                    SQL.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,");
                    SQL.Add("                                                                          XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10)");
                    SQL.Add("               select :pJGBID,XLXSJGBYZZ0_XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05, ");
                    SQL.Add("                                                              XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10  ");
                    SQL.Add("   from XLXSJGBYZZ0 ");
                    SQL.Add("  where XLXSJGBYZZ0_JGBID=:pbeforeJGBID ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                    SQL.ParamByName("pbeforeJGBID").Value = beforeJGBID;
                    dberp.ExecSQL(SQL);
                }

                
                if (ctrlState.Value.Equals("CY"))
                {
                    //刷新复制价格表有效期止
                    SQL.Clear();
                    SQL.Add("update XLXSJGB set XLXSJGB_YXQZ=:pRQ where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                    // CY ends the source table at the day before today's server date; a save on
                    // day 15 ends the source on day 14. For JGB, JGF and JGC, the source's details
                    // get the same end date.
                    SQL.ParamByName("pRQ").Value = DateTime.Today.AddDays(-1);
                    SQL.ParamByName("pMXBH").Value = txtMXBH.Value.Trim();
                    SQL.ParamByName("pJGBID").Value = beforeJGBID;
                    dberp.ExecSQL(SQL);
                    if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGF") || txtMXBH.Value.Trim().Equals("JGC"))
                    {
                        SQL.Clear();
                        SQL.Add("update XLXSJGBMX set XLXSJGBMX_YXQZ=:XLXSJGBMX_YXQZ where XLXSJGBMX_JGBID=:XLXSJGBMX_JGBID");
                        SQL.ParamByName("XLXSJGBMX_YXQZ").Value = DateTime.Today.AddDays(-1);
                        SQL.ParamByName("XLXSJGBMX_JGBID").Value = beforeJGBID;
                        dberp.ExecSQL(SQL);
                    }
                }

                //复制价格表要点
                SQL.Clear();
                // XLXSJGBYZ rows are copied for every copy mode and kind. Unlike the other copies,
                // they keep the source's maintainer fields. The cached XLXSJGBYZ table is then
                // marked as updated.
                SQL.Add("insert into XLXSJGBYZ(XLXSJGBYZ_JGBID,XLXSJGBYZ_YZID,XLXSJGBYZ_BZ,XLXSJGBYZ_WHR,XLXSJGBYZ_WHRID,XLXSJGBYZ_WHSJ)");
                SQL.Add("               select :pJGBID,XLXSJGBYZ_YZID, XLXSJGBYZ_BZ, XLXSJGBYZ_WHR,XLXSJGBYZ_WHRID,XLXSJGBYZ_WHSJ from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pbeforeJGBID");
                SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                SQL.ParamByName("pbeforeJGBID").Value = beforeJGBID;
                dberp.ExecSQL(SQL);
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGBYZ");
            }
            else if (ctrlState.Value.Equals("I"))
            {
                // A new JGB or JGC table without JJLY D gets one 1900-01-01 price for each named
                // material whose TYBZ isn't Y. The prices are taken from the rows under JGBID
                // 'ZZZZZZZZ'.
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
                {
                    if (!sJGLY.Equals("D"))
                    {
                        //自动新增价格表材料价格
                        SQL.Clear();
                        SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                        SQL.Add("                     XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1, ");
                        SQL.Add("                     XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ) ");
                        SQL.Add("select :pJGBID as JGBID,XLXSBJCL_BJCLID as BJCLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,isnull(WSJGF,0.0) as WSJGF,isnull(HSJGF,0.0) as HSJGF, ");
                        SQL.Add("       isnull(JGYBJCLID1,' ') as JGYBJCLID1,isnull(HSJG1,0.0) as HSJG1,isnull(WSJG1,0.0) as WSJG1,isnull(JGBL1,0.0) as JGBL1, ");
                        SQL.Add("       convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                        SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR, :pWHSJ as WHSJ ");
                        SQL.Add("from XLXSBJCL left join ");
                        SQL.Add("(");
                        SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJG as HSJG,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_WSJGF as WSJGF,XLXSCLHQ_HSJGF as HSJGF, ");
                        SQL.Add("       XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSCLHQ_HSJG1 as HSJG1,XLXSCLHQ_WSJG1 as WSJG1,XLXSCLHQ_JGBL1 as JGBL1 ");
                        SQL.Add("from XLXSCLHQ, ");
                        SQL.Add("(");
                        // For each material, the row with the latest YXQS on or before the new
                        // start is chosen. With an empty end date only open-ended rows count;
                        // otherwise rows still valid on the new end date count. Materials with no
                        // match get zero prices.
                        SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
                        SQL.Add("from XLXSCLHQ ");
                        SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                        SQL.Add("and XLXSCLHQ_YXQS<=:pYXQS ");
                        if (datYXQZ.Text.Trim().Equals(""))
                            SQL.Add("and XLXSCLHQ_YXQZ is null ");
                        else SQL.Add("and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pYXQZ) ");
                        SQL.Add("group by XLXSCLHQ_BJCLID ");
                        SQL.Add(") a ");
                        SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                        SQL.Add("and XLXSCLHQ_BJCLID=BJCLID ");
                        SQL.Add("and XLXSCLHQ_YXQS=maxYXQS ");
                        SQL.Add(") b on BJCLID=XLXSBJCL_BJCLID ");
                        SQL.Add("where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                        SQL.Add("and not exists (select 1 from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID and XLXSCLHQ_YXQS=convert(datetime,'1900-01-01 00:00:00')) ");
                        SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                        SQL.ParamByName("pWHRID").Value = tSession.UserId;
                        SQL.ParamByName("pWHR").Value = tSession.UserName;
                        SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                        SQL.ParamByName("pYXQS").Value = datYXQS.Text.Trim();
                        if (!datYXQZ.Text.Trim().Equals("")) SQL.ParamByName("pYXQZ").Value = datYXQZ.Text.Trim();
                        dberp.ExecSQL(SQL);

                        if (XLBJDUtils.HasOrgGoodsPrice(txtJGBID.Text.Trim()))
                        {
                            SQL.Clear();
                            // Goods prices for a new table use the same date rule, taken from
                            // XLXSWLHQ rows whose JGBID is a single space.
                            SQL.Add("insert into XLXSWLHQ(XLXSWLHQ_JGBID,XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF, ");
                            SQL.Add("                     XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_HSJG1,XLXSWLHQ_WSJG1,XLXSWLHQ_JGBL1,");
                            SQL.Add("                     XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,XLXSWLHQ_BZ,XLXSWLHQ_WHRID,XLXSWLHQ_WHR,XLXSWLHQ_WHSJ) ");
                            SQL.Add("select :pJGBID as JGBID,XLXSBJCLWL_WLID as WLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,isnull(WSJGF,0.0) as WSJGF,isnull(HSJGF,0.0) as HSJGF, ");
                            SQL.Add("       isnull(JGYBJCLID1,' ') as JGYBJCLID1,isnull(HSJG1,0.0) as HSJG1,isnull(WSJG1,0.0) as WSJG1,isnull(JGBL1,0.0) as JGBL1, ");
                            SQL.Add("       convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                            SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR, :pWHSJ as WHSJ ");
                            SQL.Add("from XLXSBJCLWL left join ");
                            SQL.Add("(");
                            SQL.Add("select XLXSWLHQ_WLID as WLID,XLXSWLHQ_HSJG as HSJG,XLXSWLHQ_WSJG as CLJG,XLXSWLHQ_WSJGF as WSJGF,XLXSWLHQ_HSJGF as HSJGF, ");
                            SQL.Add("       XLXSWLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSWLHQ_HSJG1 as HSJG1,XLXSWLHQ_WSJG1 as WSJG1,XLXSWLHQ_JGBL1 as JGBL1 ");
                            SQL.Add("from XLXSWLHQ, ");
                            SQL.Add("(");
                            SQL.Add("select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS ");
                            SQL.Add("from XLXSWLHQ ");
                            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
                            SQL.Add("and XLXSWLHQ_YXQS<=:pYXQS ");
                            if (datYXQZ.Text.Trim().Equals(""))
                                SQL.Add("and XLXSWLHQ_YXQZ is null ");
                            else SQL.Add("and (XLXSWLHQ_YXQZ is null or XLXSWLHQ_YXQZ>=:pYXQZ) ");
                            SQL.Add("group by XLXSWLHQ_WLID ");
                            SQL.Add(") a ");
                            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
                            SQL.Add("and XLXSWLHQ_WLID=WLID ");
                            SQL.Add("and XLXSWLHQ_YXQS=maxYXQS ");
                            SQL.Add(") b on WLID=XLXSBJCLWL_WLID ");
                            SQL.Add("where exists(select 1 from XLXSBJCL where XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID and XLXSBJCL_BJHQ='2') ");
                            SQL.Add("and not exists (select 1 from XLXSWLHQ where XLXSWLHQ_JGBID=:pJGBID and XLXSWLHQ_WLID=XLXSBJCLWL_WLID and XLXSWLHQ_YXQS=convert(datetime,'1900-01-01 00:00:00')) ");
                            SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                            SQL.ParamByName("pYXQS").Value = datYXQS.Text.Trim();
                            if (!datYXQZ.Text.Trim().Equals("")) SQL.ParamByName("pYXQZ").Value = datYXQZ.Text.Trim();
                            dberp.ExecSQL(SQL);
                        }
                    }
                }
            }
            else if (ctrlState.Value.Equals("IY"))
            {
                //设置有效期重叠的价格表有效期止为有效期始-1
                SQL.Clear();
                // IY repeats DataLogicValid's overlap query after saving. It ends the first
                // overlapping table and its details on the day before the new start, so a start on
                // day 10 ends it on day 9.
                SQL.Add(string.Format("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='{2}' and XLXSJGB_JGBID<>'{0}' and XLXSJGB_YXQS<'{1}' and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>='{1}')", EscapeSql(txtJGBID.Text.Trim()), EscapeSql(datYXQS.Text), EscapeSql(txtMXBH.Value.Trim())));
                DataSet ds = dberp.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string oldJGBID = ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                    SQL.Clear();
                    SQL.Add("update XLXSJGB set XLXSJGB_YXQZ=:pRQ where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                    SQL.ParamByName("pRQ").Value = CMISproConvert.StrToDateTime(datYXQS.Text).AddDays(-1);
                    SQL.ParamByName("pMXBH").Value = txtMXBH.Value.Trim();
                    SQL.ParamByName("pJGBID").Value = oldJGBID;
                    dberp.ExecSQL(SQL);

                    SQL.Clear();
                    SQL.Add("update XLXSJGBMX set XLXSJGBMX_YXQZ=:XLXSJGBMX_YXQZ where XLXSJGBMX_JGBID=:XLXSJGBMX_JGBID");
                    SQL.ParamByName("XLXSJGBMX_YXQZ").Value = CMISproConvert.StrToDateTime(datYXQS.Text).AddDays(-1);
                    SQL.ParamByName("XLXSJGBMX_JGBID").Value = oldJGBID;
                    dberp.ExecSQL(SQL);
                }
            }

            //明细排序方式变更后自动更新明细序号
            if (!txtMXPXFS.Value.Trim().Equals(cbxMXPXFS.SelectedValue.Trim())) UpdateDetailSortOrder(dberp, txtJGBID.Text.Trim(), txtMXBH.Value.Trim(), cbxMXPXFS.SelectedValue.Trim());
            // The remembered mode is updated after renumbering, so a later save without a change
            // does not renumber again.
            txtMXPXFS.Value = cbxMXPXFS.SelectedValue.Trim();
            //返点价格表存在更晚有效期始的价格表时刷新当前价格表的有效期止
            if (txtMXBH.Value.Trim().Equals("JGF")) 
            {
                // A JGF table followed by a later-starting JGF table is capped at the day before
                // that start, in the database and on the form. The query has no ORDER BY, so when
                // there are several later tables the first row returned decides.
                SQL.Clear();
                SQL.Add(string.Format("select XLXSJGB_YXQS from XLXSJGB where XLXSJGB_MXBH='{2}' and XLXSJGB_JGBID<>'{0}' and XLXSJGB_YXQS>'{1}' ", EscapeSql(txtJGBID.Text.Trim()), EscapeSql(datYXQS.Text), EscapeSql(txtMXBH.Value.Trim())));
                DataSet ds = dberp.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DateTime dt = CMISproConvert.StrToDateTime(ds.Tables[0].Rows[0]["XLXSJGB_YXQS"].ToString().Trim());
                 

                    SQL.Clear();
                    SQL.Add("update XLXSJGB set XLXSJGB_YXQZ=:pRQ where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                    SQL.ParamByName("pRQ").Value = dt.AddDays(-1);
                    SQL.ParamByName("pMXBH").Value = txtMXBH.Value.Trim();
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                    dberp.ExecSQL(SQL);

                    SQL.Clear();
                    SQL.Add("update XLXSJGBMX set XLXSJGBMX_YXQZ=:XLXSJGBMX_YXQZ where XLXSJGBMX_JGBID=:XLXSJGBMX_JGBID");
                    SQL.ParamByName("XLXSJGBMX_YXQZ").Value = dt.AddDays(-1);
                    SQL.ParamByName("XLXSJGBMX_JGBID").Value = txtJGBID.Text.Trim();
                    dberp.ExecSQL(SQL);
                    datYXQZ.Text = dt.AddDays(-1).ToShortDateString().Trim();
                    ShowMessage("已更新当前价格表有效期止避免有效期重叠！");

                }
            }

            //检查并根据需要刷新基价价格表明细的有效期
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGF") || txtMXBH.Value.Trim().Equals("JGC"))
            {
                // Detail dates are rewritten only when some distinct detail date pair differs from
                // the form. For a blank end date the parameter is cleared instead of given a
                // value.
                if (YXQChanged())
                {
                    SQL.Clear();
                    SQL.Add("update XLXSJGBMX set XLXSJGBMX_YXQS=:XLXSJGBMX_YXQS, XLXSJGBMX_YXQZ=:XLXSJGBMX_YXQZ where XLXSJGBMX_JGBID=:XLXSJGBMX_JGBID");
                    SQL.ParamByName("XLXSJGBMX_YXQS").Value = CMISproConvert.StrToDateTime(datYXQS.Text);
                    if (datYXQZ.Text.Trim().Equals(""))
                        SQL.ParamByName("XLXSJGBMX_YXQZ").Clear();
                    else SQL.ParamByName("XLXSJGBMX_YXQZ").Value = CMISproConvert.StrToDateTime(datYXQZ.Text.Trim());
                    SQL.ParamByName("XLXSJGBMX_JGBID").Value = txtJGBID.Text.Trim();
                    dberp.ExecSQL(SQL);
                }
                // Reloads the stored material prices into the boxes, as LoadRecord does.
                if (!sCLID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("SELECT XLXSCLHQ_HSJG from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=:pBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00')");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pBJCLID").Value = sCLID;
                    DataSet dsTmp = dberp.OpenDataSet(SQL);
                    if (dsTmp.Tables[0].Rows.Count > 0)
                    {
                        txtTBJCLID.Value = CMISproConvert.StrToFloat(dsTmp.Tables[0].Rows[0][0].ToString().Trim());
                    }
                }

                if (!sLJID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("SELECT XLXSCLHQ_HSJG from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=:pBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00')");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pBJCLID").Value = sLJID;
                    DataSet dsTmp = dberp.OpenDataSet(SQL);
                    if (dsTmp.Tables[0].Rows.Count > 0)
                    {
                        txtLBJCLID.Value = CMISproConvert.StrToFloat(dsTmp.Tables[0].Rows[0][0].ToString().Trim());
                    }
                }
            }

            // XLXSJGB is marked as updated for cached readers before the base completes the save.
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            return base.Master_AfterSaveAction(sender, e);
        }

        //删除价格目录后同步删除价格明细、调价因子值、材料价格等相关记录
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // For the price table kinds, rows keyed by this JGBID are deleted from the detail,
            // factor, material price, goods price and other dependent tables. XLXSJGBPZJGB rows
            // are kept, but their ID and name are set to null.
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC") || txtMXBH.Value.Trim().Equals("JGE") || txtMXBH.Value.Trim().Equals("JGF"))
            {
                var dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                SQL.Clear();
                SQL.Add("delete from XLXSJGBMX where XLXSJGBMX_JGBID = :XLXSJGBMX_JGBID ");
                SQL.ParamByName("XLXSJGBMX_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);
                SQL.Clear();
                SQL.Add("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID = :XLXSJGBYZZ0_JGBID ");
                SQL.ParamByName("XLXSJGBYZZ0_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);
                SQL.Clear();
                SQL.Add("delete from XLXSJGBYZ where XLXSJGBYZ_JGBID = :XLXSJGBYZ_JGBID ");
                SQL.ParamByName("XLXSJGBYZ_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);
                SQL.Clear();
                SQL.Add("delete from XLXSCLHQ where XLXSCLHQ_JGBID = :XLXSCLHQ_JGBID ");
                SQL.ParamByName("XLXSCLHQ_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);
                SQL.Clear();
                SQL.Add("delete from XLXSWLHQ where XLXSWLHQ_JGBID = :XLXSWLHQ_JGBID ");
                SQL.ParamByName("XLXSWLHQ_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);
                SQL.Clear();
                SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=null,XLXSJGBPZJGB_JGBMC=null where XLXSJGBPZJGB_JGBID=:pJGBID");
                SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);

                SQL.Clear();
                // XLXSJGBCLHQFD is matched on MXBH as well as JGBID.
                SQL.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                SQL.ParamByName("pMXBH").Value = txtMXBH.Value.Trim();
                SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add("delete from XLXSJGBCLQD where XLXSJGBCLQD_JGBID = :XLXSJGBCLQD_JGBID ");
                SQL.ParamByName("XLXSJGBCLQD_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);
                SQL.Clear();
                SQL.Add("delete from XLXSJGBCLQDWL where XLXSJGBCLQDWL_JGBID = :XLXSJGBCLQDWL_JGBID ");
                SQL.ParamByName("XLXSJGBCLQDWL_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add("delete from XLXSJGBYLLM where XLXSJGBYLLM_JGBID = :XLXSJGBYLLM_JGBID ");
                SQL.ParamByName("XLXSJGBYLLM_JGBID").Value = txtJGBID.Text.Trim();
                dberp.ExecSQL(SQL);
            }

            if (txtMXBH.Value.Trim().Equals("JZJ"))
            {
                var dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                // JZJ factor values sit in seven tables, XLXSJGBYZZ1 to XLXSJGBYZZ7, and each is
                // cleared for this ID.
                for (int i = 1; i <= 7; i++)
                {
                    SQL.Clear();
                    SQL.Add(string.Format("delete from XLXSJGBYZZ{0} where XLXSJGBYZZ{0}_JGBID = :pJGBID " ,i.ToString().Trim()));
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                    dberp.ExecSQL(SQL);
                }
            }

            if (txtMXBH.Value.Trim().Equals("BJD"))
            {
                var dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                // BJD uses fourteen tables whose suffixes run 1 to 9, then A to E. i 10 maps to A
                // and i 14 to E, so i 12 deletes from XLXSBJDYZZC.
                for (int i = 1; i <= 14; i++)
                {
                    string thijs = i.ToString().Trim();
                    switch (i)
                    {
                        case 10: thijs = "A"; break;
                        case 11: thijs = "B"; break;
                        case 12: thijs = "C"; break;
                        case 13: thijs = "D"; break;
                        case 14: thijs = "E"; break;
                    }

                    SQL.Clear();
                    SQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID = :pJGBID ",thijs));
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
                    dberp.ExecSQL(SQL);
                }
            }

                    // Both cached tables are marked as updated for every kind, including kinds for
                    // which none of the deletes above ran.
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGBYZ");
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            return base.Master_AfterDeleteAction(sender, e);
        }

        //删除价格目录时需要判断是否被使用过
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // Price table kinds can't be deleted while referenced. JGB and JGE are blocked by any
            // XLXSBJD row. All four kinds are blocked when another table lists the ID in its
            // JGBIDS or JGCIDS, matched as a whole comma-separated entry. Existing details only
            // need a confirmation, which uses the same ask-then-resubmit pattern as
            // DataLogicValid.
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC") || txtMXBH.Value.Trim().Equals("JGE") || txtMXBH.Value.Trim().Equals("JGF"))
            {
                if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGE"))
                {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJD where XLXSBJD_JGBID='{0}'", EscapeSql(txtJGBID.Text.Trim()))))
                {
                    ShowMessage("已被报价单使用，不允许删除！");
                    return false;
                }
                }

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSJGB_JGBID from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like '{0}'", "%," + EscapeSql(txtJGBID.Text.Trim()) + ",%")))
                {
                    ShowMessage("已被其他价格表作为所依出厂价，不允许删除！");
                    return false;
                }

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGCIDS,' '))||',' like '{0}'", "%," + EscapeSql(txtJGBID.Text.Trim()) + ",%")))
                {
                    ShowMessage("已被报价价格表引用，不允许删除！");
                    return false;
                }
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID='{0}' ", EscapeSql(txtJGBID.Text.Trim()))))
                {
                    Confirm.Register("CheckDel", "存在价格表明细记录，确定删除？");
                    if (Confirm.GetValue("CheckDel").Trim().Equals(""))
                    {
                        this.Confirm.Ask("CheckDel");
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("N"))
                    {
                        this.Confirm.Clear();
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("Y"))
                    {
                        this.Confirm.Clear();
                    }
                }
            }
            else
            {
                if (txtMXBH.Value.Trim().Equals("JZJ"))
                {
                    // A JZJ table can't be deleted while any adjustment factor points at this ID
                    // with MXBH JZJ; every factor ID from GetALLYZIDDic is looked up in turn.
                    // Otherwise the deletion always asks first, because the factor value tables
                    // are cleared as well.
                    var Dic = XLBJDUtils.GetALLYZIDDic();
                    foreach (string id in Dic.Keys) 
                    {
                        string yzid = id;
                           AdjustFactorInfo yzrow = XLBJDUtils.GetYZXXByYZID(yzid);

                        if (!string.IsNullOrEmpty( yzrow .XLXSTZYZ_JGBID) && yzrow.XLXSTZYZ_JGBID.Equals(this.txtJGBID.Text.Trim()) && yzrow.XLXSTZYZ_MXBH == "JZJ")
                        {
                            ShowMessage("被价格表调价因子使用，不允许删除！");
                            return false;
                        }
                    }

                    Confirm.Register("CheckDel", "将同步删除当前调价表设置的因子值记录，是否继续？");
                    if (Confirm.GetValue("CheckDel").Trim().Equals(""))
                    {
                        this.Confirm.Ask("CheckDel");
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("N"))
                    {
                        this.Confirm.Clear();
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("Y"))
                    {
                        this.Confirm.Clear();
                    }
                }
                else if (txtMXBH.Value.Trim().Equals("BJD"))
                {
                    // BJD follows the same rule, checking for factors whose MXBH is BJD.
                    var Dic = XLBJDUtils.GetALLYZIDDic();
                    foreach (string id in Dic.Keys)
                    {
                        string yzid = id;
                         AdjustFactorInfo yzrow = XLBJDUtils.GetYZXXByYZID(yzid);
                        if (!string.IsNullOrEmpty( yzrow.XLXSTZYZ_JGBID) && yzrow.XLXSTZYZ_JGBID.Equals(this.txtJGBID.Text.Trim()) && yzrow.XLXSTZYZ_MXBH == "BJD")
                        {
                            ShowMessage("被报价单调价因子使用，不允许删除！");
                            return false;
                        }
                    }
                    Confirm.Register("CheckDel", "将同步删除当前调价表设置的因子值记录，是否继续？");
                    if (Confirm.GetValue("CheckDel").Trim().Equals(""))
                    {
                        this.Confirm.Ask("CheckDel");
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("N"))
                    {
                        this.Confirm.Clear();
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("Y"))
                    {
                        this.Confirm.Clear();
                    }
                }
            }

            return base.Master_BeforeDeleteAction(sender, e);
        }

        //重取下拉控件
        protected override void SetComboxItems()
        {
            // JGB offers TJYS 1 to 3, while JGC and JGF offer only 1.
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC") || txtMXBH.Value.Trim().Equals("JGF"))
            {
                cbxTJYS.ClearItems();
                cbxTJYS.Items.Add(new ListItem("1|表价(出厂价)=基价(材料价)&调价", "1"));
                if (txtMXBH.Value.Trim().Equals("JGB"))
                {
                    cbxTJYS.Items.Add(new ListItem("2|表价(区域价)=基价(出厂价)&调价", "2"));
                    cbxTJYS.Items.Add(new ListItem("3|表价(现行价)=基价(出厂价+材料价价差)&调价", "3"));
                }

                // In Browse, JJLY lists all four sources so any stored value can be shown. While
                // editing, the TJYS handler fills it with only the sources that the chosen TJYS
                // allows.
                if (this.ControlState == TControlState.Browse)
                {
                    cbxJJLY.ClearItems();
                    cbxJJLY.Items.Add(new ListItem("A|sum(材料用量*材料价格)", "A"));
                    cbxJJLY.Items.Add(new ListItem("B|出厂价", "B"));
                    cbxJJLY.Items.Add(new ListItem("C|出厂价+材料价价差", "C"));
                    cbxJJLY.Items.Add(new ListItem("D|直接导入", "D"));
                }
                else
                {
                    cbxTJYS_SelectedIndexChanged(null, null);
                }

                // BJLY C is offered only to JGB, so only JGB can hit the catalog checks in
                // DataLogicValid.
                cbxBJLY.ClearItems(); cbxBJLY.Items.Add(new ListItem("J|按调价因素计算", "J")); cbxBJLY.Items.Add(new ListItem("D|直接导入", "D"));
                if (txtMXBH.Value.Trim().Equals("JGB"))
                {
                    cbxBJLY.Items.Add(new ListItem("C|基价价格表表价", "C"));
                }

                cbxJSBLFS.ClearItems();
                cbxJSBLFS.Items.Add(new ListItem("R|四舍五入法", "R"));
                cbxJSBLFS.Items.Add(new ListItem("C1|进一法(材料价各分项进一)", "C1"));
                cbxJSBLFS.Items.Add(new ListItem("C2|进一法(材料价汇总进一)", "C2"));
                cbxJSBLFS.Items.Add(new ListItem("C3|材料价汇总进一+表价进一到十位", "C3"));

                cbxWSJGLY.ClearItems(); cbxWSJGLY.Items.Add(new ListItem("1|无税材料价格", "1")); cbxWSJGLY.Items.Add(new ListItem("2|含税价格×(1-税率%)", "2"));

                // In Browse only the stored catalog is loaded, which is enough to show it. While
                // editing, JGB lists catalogs whose CPMLLX is Y and JGC lists the others, both
                // leaving out TYBZ Y. Option BJU016, when set, narrows either list.
                if (this.ControlState == TControlState.Browse)
                {
                    TComboBox.SetComboBox("DBERP", cbxCPMLID, string.Format("select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML where XLXSCPML_CPMLID='{0}'",EscapeSql(cbxCPMLID.SelectedValue.Trim())), true);
                }
                else
                {
                    if (txtMXBH.Value.Trim().Equals("JGB"))
                    {
                        if (!GetOption("BJU016").Equals(""))
                        {
                            TComboBox.SetComboBox("DBERP", cbxCPMLID, @"select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML 
                                                                    where isnull(XLXSCPML_CPMLLX,' ')='Y' and isnull(XLXSCPML_TYBZ,' ')<>'Y'
                                                                      and " + CMISproDataBase.GetWhereEqual("XLXSCPML_CPMLID", GetOption("BJU016")) + " order by XLXSCPML_CPMLID", true);
                        }
                        else
                        {
                            TComboBox.SetComboBox("DBERP", cbxCPMLID, @"select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML 
                                                                    where isnull(XLXSCPML_CPMLLX,' ')='Y' and isnull(XLXSCPML_TYBZ,' ')<>'Y'
                                                                    order by XLXSCPML_CPMLID", true);
                        }
                    }
                    else if (txtMXBH.Value.Trim().Equals("JGC"))
                    {
                        //基础权限控产品目录 20181126
                        if (!GetOption("BJU016").Equals(""))
                        {
                            TComboBox.SetComboBox("DBERP", cbxCPMLID, @"select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML 
                                                                    where isnull(XLXSCPML_CPMLLX,' ')<>'Y' and isnull(XLXSCPML_TYBZ,' ')<>'Y'
                                                                    and " + CMISproDataBase.GetWhereEqual("XLXSCPML_CPMLID", GetOption("BJU016")) + " order by XLXSCPML_CPMLID", true);
                        }
                        else
                        {
                            TComboBox.SetComboBox("DBERP", cbxCPMLID, @"select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML 
                                                                    where isnull(XLXSCPML_CPMLLX,' ')<>'Y' and isnull(XLXSCPML_TYBZ,' ')<>'Y'
                                                                    order by XLXSCPML_CPMLID", true);
                        }
                    }
                }
            }

            else if (txtMXBH.Value.Trim().Equals("JZJ"))
            {
                // JZJ and BJD lists start with a blank item and add each TJYS only when its module
                // is active, so which codes appear depends on the active modules.
                cbxTJYS.ClearItems();
                cbxTJYS.Items.Add(new ListItem("", ""));
                if (DSActiveModule.IsActiveModule(100860017))
                    cbxTJYS.Items.Add(new ListItem("1|型号&规格&电压&标准", "1"));
                if (DSActiveModule.IsActiveModule(102579011))
                    cbxTJYS.Items.Add(new ListItem("2|产品用途&电压等级分类&报价材料", "2"));
                if (DSActiveModule.IsActiveModule(100860026))
                    cbxTJYS.Items.Add(new ListItem("3|销售区域&导体材料&线缆型号&主芯截面", "3"));
                if (DSActiveModule.IsActiveModule(100860047))
                    cbxTJYS.Items.Add(new ListItem("4|型号&电压等级&芯线结构&主芯截面范围", "4"));
                if (DSActiveModule.IsActiveModule(100860058))
                    cbxTJYS.Items.Add(new ListItem("5|型号&电压等级&主芯截面范围&总芯数范围", "5"));
                if (DSActiveModule.IsActiveModule(102579010))
                    cbxTJYS.Items.Add(new ListItem("6|型号&电压等级&报价材料", "6"));
                if (DSActiveModule.IsActiveModule(102579009))
                    cbxTJYS.Items.Add(new ListItem("7|报价材料", "7"));
                if (DSActiveModule.IsActiveModule(100860096))
                    cbxTJYS.Items.Add(new ListItem("8|每吨加价*材料重量", "8"));

            }
            else if (txtMXBH.Value.Trim().Equals("BJD"))
            {
                cbxTJYS.ClearItems();
                cbxTJYS.Items.Add(new ListItem("", ""));
                if (DSActiveModule.IsActiveModule(100860019))
                    cbxTJYS.Items.Add(new ListItem("1|付款方式", "1"));
                if (DSActiveModule.IsActiveModule(100860021))
                    cbxTJYS.Items.Add(new ListItem("2|导体材料&电压区间&报价数量区间", "2"));
                if (DSActiveModule.IsActiveModule(100860022))
                    cbxTJYS.Items.Add(new ListItem("3|产品用途&电压等级分类&报价数量区间", "3"));
                if (DSActiveModule.IsActiveModule(100860028))
                    cbxTJYS.Items.Add(new ListItem("4|型号", "4"));
                if (DSActiveModule.IsActiveModule(100860029))
                    cbxTJYS.Items.Add(new ListItem("5|销售区域&型号&标准&电压等级&主芯截面范围", "5"));
                if (DSActiveModule.IsActiveModule(100860030))
                    cbxTJYS.Items.Add(new ListItem("6|报价数量区间调价米数/报价数量", "6"));
                if (DSActiveModule.IsActiveModule(100860031))
                    cbxTJYS.Items.Add(new ListItem("7|型号&电压等级&芯线结构&主芯截面范围", "7"));
                if (DSActiveModule.IsActiveModule(100860039))
                    cbxTJYS.Items.Add(new ListItem("8|付款期限", "8"));
                if (DSActiveModule.IsActiveModule(100860040))
                    cbxTJYS.Items.Add(new ListItem("9|导体材料&产品用途&电压等级分类&产品特性", "9"));
                if (DSActiveModule.IsActiveModule(100860041))
                    cbxTJYS.Items.Add(new ListItem("A|型号&规格&电压&标准", "A"));
                if (DSActiveModule.IsActiveModule(100860054))
                    cbxTJYS.Items.Add(new ListItem("B|销售单位", "B"));
                if (DSActiveModule.IsActiveModule(100860072))
                    cbxTJYS.Items.Add(new ListItem("C|产品目录&主芯截面范围&产品特性", "C"));
                if (DSActiveModule.IsActiveModule(100860085))
                    cbxTJYS.Items.Add(new ListItem("D|颜色", "D"));
                if (DSActiveModule.IsActiveModule(100860086))
                    cbxTJYS.Items.Add(new ListItem("E|型号&电压等级&主芯截面范围&报价数量区间", "E"));
                if (DSActiveModule.IsActiveModule(100860089))
                    cbxTJYS.Items.Add(new ListItem("F|电压等级&芯线结构&报价数量区间加价/报价数量", "F"));
            }

            // The status lists are rebuilt for every kind. Their codes W, J and C are the values
            // that SetControlState tests and btnQXTJ_Click sets.
            cbxTJZT.ClearItems(); cbxTJZT.Items.Add(new ListItem("", "")); cbxTJZT.Items.Add(new ListItem("等待", "W")); cbxTJZT.Items.Add(new ListItem("计算", "J")); cbxTJZT.Items.Add(new ListItem("成功", "S")); cbxTJZT.Items.Add(new ListItem("失败", "F")); cbxTJZT.Items.Add(new ListItem("取消", "C"));
            cbxDRZT.ClearItems(); cbxDRZT.Items.Add(new ListItem("", "")); cbxDRZT.Items.Add(new ListItem("等待", "W")); cbxDRZT.Items.Add(new ListItem("导入", "J")); cbxDRZT.Items.Add(new ListItem("成功", "S")); cbxDRZT.Items.Add(new ListItem("失败", "F")); cbxDRZT.Items.Add(new ListItem("取消", "C"));
            cbxMXPXFS.ClearItems(); cbxMXPXFS.Items.Add(new ListItem("序号", "A")); cbxMXPXFS.Items.Add(new ListItem("型号+标准+规格序号+电压等级", "B")); cbxMXPXFS.Items.Add(new ListItem("型号+电压等级+规格序号+标准", "C")); cbxMXPXFS.Items.Add(new ListItem("标准+型号+规格序号+电压等级", "D"));cbxMXPXFS.Items.Add(new ListItem("型号+电压等级+标准+规格", "E"));cbxMXPXFS.Items.Add(new ListItem("型号+电压等级+芯数截面", "F"));
            StaffDirectory.SetComboBox_GH(cbxTJR, "",true, true);
            base.SetComboxItems();

        }

        #region "界面辅助函数"

        //转义SQL字符串常量中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL literal, for example
            // a'b becomes a''b. null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private bool YXQChanged()
        {
            // Compares each distinct start and end pair in this table's details with the form's
            // date text, as strings. Any mismatch returns true; a table with no details returns
            // false. A null end date reads as an empty string, which matches a blank form field.
            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select distinct XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID ");
            SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim();
            DataSet dsTmp = dberp.OpenDataSet(SQL);
            for (int i = 0; i < dsTmp.Tables[0].Rows.Count; i++)
            {
                string gnYXQS = dsTmp.Tables[0].Rows[i]["XLXSJGBMX_YXQS"].ToString().Trim();
                string gnYXQZ = dsTmp.Tables[0].Rows[i]["XLXSJGBMX_YXQZ"].ToString().Trim();
                if (!gnYXQS.Equals(datYXQS.Text.Trim()) || !gnYXQZ.Equals(datYXQZ.Text.Trim()))
                {
                    return true;
                }
            }
            return false;
        }

        public static void GetTLBJCLID(TDatabase dberp, SqlBuilder SQL, ref string sTBJCLID, ref string sLBJCLID)
        {
            // Reads the two material IDs from the quotation config of function 100860018, the same
            // ID Page_Load uses as UMID. Each ref is set only when the config value is non-empty,
            // so callers start with empty strings to tell that a value is absent.
            const int functionUMID = 100860018;
            BidFormConfig XLXSBJPZ_Info = XLBJDUtils.GetQuotationConfig(functionUMID);
            if (!string.IsNullOrEmpty(XLXSBJPZ_Info.BaseMaterialId)) sTBJCLID = XLXSBJPZ_Info.BaseMaterialId;
            if (!string.IsNullOrEmpty(XLXSBJPZ_Info.ListMaterialId)) sLBJCLID = XLXSBJPZ_Info.ListMaterialId;

        }

        //基价价格表是否默认使用时间
        public static bool IsDefaultValidFromEnabled()
        {
            // True only when the config attribute is exactly Y. OnNewRecorder and OnCopyRecorder
            // then use the fixed start date, and DataLogicValid does not ask about ending the copy
            // source.
            const int functionUMID = 100860018;
            BidFormConfig XLXSBJPZ_Info = XLBJDUtils.GetQuotationConfig(functionUMID);
            if (XLXSBJPZ_Info.PriceTableDefaultAttribute == "Y")
                return true;
            return false;
        }

        //刷新价格明细序号
        public static void UpdateDetailSortOrder(TDatabase dberp, string sJGBID, string sMXBH, string sPXFS)
        {
            // Stores the mode on the header, then renumbers XSXH for every detail row of the table
            // using row_number over the chosen ordering. Rows are matched back by JGBID and XH.
            var SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" update XLXSJGB set XLXSJGB_MXPXFS = :pPXFS where XLXSJGB_JGBID = :pJGBID and XLXSJGB_MXBH = :pMXBH ");
            SQL.ParamByName("pPXFS").Value = sPXFS;
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pMXBH").Value = sMXBH;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add(" merge into XLXSJGBMX tag ");
            SQL.Add(" using ( ");
            SQL.Add(" select XLXSJGBMX_JGBID,XLXSJGBMX_XH ,");
            // Mode A keeps XH order: details with XH 3, 5 and 9 get XSXH 1, 2 and 3. B, C and D
            // sort by model, standard, spec sequence and voltage in the order their labels give. E
            // and F add structure and conductor columns. Any other value uses B's ordering.
            if (sPXFS.Equals("A"))SQL.Add(" row_number() over(order by XLXSJGBMX_XH) as XH");
            else if(sPXFS.Equals("B"))SQL.Add(" row_number() over(order by XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID,XLGGB_XH,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID) as XH ");
            else if(sPXFS.Equals("C"))SQL.Add(" row_number() over(order by XLXSJGBMX_XLXHID,XLXSJGBMX_DYDJID,XLGGB_XH,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID) as XH ");
            else if(sPXFS.Equals("D"))SQL.Add(" row_number() over(order by XLXSJGBMX_XLBZID,XLXSJGBMX_XLXHID,XLGGB_XH,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID) as XH ");
            else if(sPXFS.Equals("E"))SQL.Add(@" row_number() over(order by   XLXSJGBMX_XLXHID,XLXSJGBMX_DYDJID,XLXSJGBMX_XLBZID,
                                                        XLXXJGB_SFXD7,XLXXJGB_SFXD6,XLXXJGB_SFXD5,XLXXJGB_SFXD4,XLXXJGB_SFXD3,XLXXJGB_SFXD2,XLXXJGB_SFXD1,XLXXJGB_SL7,XLXXJGB_SL6,
                                                        XLXXJGB_SL5,XLXXJGB_SL4,XLXXJGB_SL3,XLXXJGB_SL2,XLXXJGB_SL1,
             
                                           XLDTJMZHB_DTJM1,XLDTJMZHB_DTJM2,XLDTJMZHB_DTJM3,XLDTJMZHB_DTJM4,XLDTJMZHB_DTJM5,XLDTJMZHB_DTJM6,XLDTJMZHB_DTJM7,XLXSJGBMX_XLGGID) as XH ");
            else if (sPXFS.Equals("F")) SQL.Add(@" row_number() over(order by   XLXSJGBMX_XLXHID,XLXSJGBMX_DYDJID,
                                                        XLXXJGB_SFXD7,XLXXJGB_SFXD6,XLXXJGB_SFXD5,XLXXJGB_SFXD4,XLXXJGB_SFXD3,XLXXJGB_SFXD2,XLXXJGB_SFXD1,XLXXJGB_SL7,XLXXJGB_SL6,
                                                        XLXXJGB_SL5,XLXXJGB_SL4,XLXXJGB_SL3,XLXXJGB_SL2,XLXXJGB_SL1,
                                                        XLDTJMZHB_DTJM1,XLDTJMZHB_DTJM2,XLDTJMZHB_DTJM3,XLDTJMZHB_DTJM4,XLDTJMZHB_DTJM5,XLDTJMZHB_DTJM6,XLDTJMZHB_DTJM7,XLXSJGBMX_XLGGID) as XH,XLXSJGBMX_XLBZID ");
            else SQL.Add(" row_number() over(order by XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID,XLGGB_XH,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID) as XH ");
            SQL.Add(" from XLXSJGBMX ");
            // Modes other than A need the spec sequence, so details are joined through
            // XLXSBJXLGGTHB to XLGGB. The XLGGB join also matches XLGGJDGZ, which defaults to '0'
            // when the model has none.
            if (!sPXFS.Equals("A"))
            {
            SQL.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
            SQL.Add("  left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
            SQL.Add("  left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            }
             // E and F also sort by XLXXJGB and XLDTJMZHB columns reached from the spec row.
             if (sPXFS.Equals("E") || sPXFS.Equals("F"))
            {
                //柔性辐射屏蔽电缆报价需求
                SQL.Add(" left join XLXXJGB on XLXXJGB_XXJGID=XLGGB_XXJGID ");
                SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
            }
            SQL.Add(" where 1=1 and XLXSJGBMX_JGBID = :pJGBID ");
            SQL.Add(" ) sor ");
            SQL.Add(" on (sor.XLXSJGBMX_JGBID = tag.XLXSJGBMX_JGBID and sor.XLXSJGBMX_XH = tag.XLXSJGBMX_XH ) ");
            SQL.Add(" when matched then update set tag.XLXSJGBMX_XSXH = sor.XH ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(SQL);
        }

        public static void UpdateDetailSortOrderByMode(TDatabase dberp, string sJGBID, string sMXBH)
        {
            // Reapplies a table's stored sort mode. An empty MXBH filters by ID alone, and when no
            // header row is found nothing is renumbered.
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select XLXSJGB_MXPXFS from XLXSJGB where XLXSJGB_JGBID = :pJGBID ");
            if (!sMXBH.Trim().Equals(""))
            {
                SQL.Add(" and XLXSJGB_MXBH = :pMXBH ");
                SQL.ParamByName("pMXBH").Value = sMXBH;
            }
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sPXFS = ds.Tables[0].Rows[0]["XLXSJGB_MXPXFS"].ToString().Trim();
                 UpdateDetailSortOrder(dberp, sJGBID, sMXBH, sPXFS);
            }
        }

        /// <summary>
        /// True when module 100458003 is active and the session user has its Open right.
        /// </summary>
        private bool CheckXSJGB()
        {
            //获取用户在功能模块上的权限
            UserRight rightInfo = OpRightUtils.GetUserRight(tSession.UserId, 100458003);

            //判断功能模块是否有效并判断权限是否满足用户操作要求
            return DSActiveModule.IsActiveModule(100458003) && rightInfo.Open;
        }

        protected void cbxBJLY_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching BJLY away from J clears and locks JSBLFS.
            if (cbxBJLY.SelectedValue.Trim().Equals("J"))
                cbxJSBLFS.Enabled = true;
            else
            {
                cbxJSBLFS.SelectedValue = "";
                cbxJSBLFS.Enabled = false;
            }
            int ikrow = 0;
            // txtBZ shrinks to leave room for other rows. It has 4 rows normally, 2 with TJYS 1
            // (status rows shown), and 1 when the WSJGLY row is shown as well.
            txtBZ.Rows = 4;
            if (cbxTJYS.SelectedValue.Trim().Equals("1")) 
            {
                ikrow = ikrow + 2;
                txtBZ.Rows = 4 - ikrow;
            }

            if (cbxTJYS.SelectedValue.Trim().Equals("1"))
            {
                if (cbxBJLY.SelectedValue.Trim().Equals("J") && cbxJJLY.SelectedValue.Equals("A"))
                {
                    cbxWSJGLY.ClearItems(); 
                    cbxWSJGLY.Items.Add(new ListItem("1|无税材料价格", "1")); 
                    cbxWSJGLY.Items.Add(new ListItem("2|含税价格×(1-税率%)", "2"));
                    // When nothing is chosen, WSJGLY defaults to 1.
                    if (cbxWSJGLY.SelectedValue.Equals("")) cbxWSJGLY.SelectedValue = "1"; 
                    lblWSJGLY.Visible = true;
                    cbxWSJGLY.Visible = true; 
                    lblSL.Visible = true; 
                    txtSL.Visible = true; 
                    lblFH.Visible = true;
                    trWSJGLY.Visible = true;
                    ikrow = ikrow + 1;
                    txtBZ.Rows = 4 - ikrow;
                }
                else
                {
                    cbxWSJGLY.SelectedValue = "";
                    txtSL.Value = 0;
                    lblWSJGLY.Visible = false;
                    cbxWSJGLY.Visible = false;
                    lblSL.Visible = false;
                    txtSL.Visible = false;
                    lblFH.Visible = false;
                    trWSJGLY.Visible = false;
                }
            }
            else
            {
                cbxWSJGLY.SelectedValue = "";
                txtSL.Value = 0;
                lblWSJGLY.Visible = false;
                cbxWSJGLY.Visible = false;
                lblSL.Visible = false;
                txtSL.Visible = false;
                lblFH.Visible = false;
                trWSJGLY.Visible = false;
            }

            // On postbacks, direct import (JJLY D without JGBIDS, or BJLY D) forces sort mode A
            // and locks it. Otherwise the mode is unlocked, and a new record defaults to B.
            if (IsPostBack)
            {

                if (cbxJJLY.SelectedValue.Trim().Equals("D") && txtJGBIDS.Value.Trim().Equals("") || cbxBJLY.SelectedValue.Trim().Equals("D"))
                {
                    cbxMXPXFS.Enabled = false;
                    cbxMXPXFS.SelectedValue = "A";
                }
                else
                {
                    cbxMXPXFS.Enabled = true;
                    if (ControlState == TControlState.Add)
                        cbxMXPXFS.SelectedValue = "B";
                }
            }
        }

        protected void cbxTJYS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hides the adjustment status rows first; only TJYS 1 shows them again.
            lblTJR.Visible = false;
            lblTJZT.Visible = false;
            cbxTJR.Visible = false;
            cbxTJZT.Visible = false;
            cbxDRZT.Visible = false;
            lblTJKSSJ.Visible = false;
            lblTJWCSJ.Visible = false;
            datTJKSSJ.Visible = false;
            datTJWCSJ.Visible = false;
            trTJR.Visible = false;
            trTJSJ.Visible = false;
            int ikrow = 0;
            txtBZ.Rows = 4;
            // For JGB and JGC, JJLY is rebuilt with only the sources TJYS allows. 0 gives A; 1
            // gives A and D; 2 gives B; 3 gives C. Any other TJYS leaves JJLY empty.
            if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
            {
                cbxJJLY.ClearItems();
                if (cbxTJYS.SelectedValue.Trim().Equals("0"))
                {
                    cbxJJLY.Items.Add(new ListItem("A|sum(材料用量*材料价格)", "A"));
                    if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                    {
                        cbxJJLY.SelectedValue = "A";
                    }
                    else if (ControlState == TControlState.Edit)
                    {
                        cbxJJLY.SelectedValue = "A";
                    }
                }
                else if (cbxTJYS.SelectedValue.Trim().Equals("1"))
                {
                    lblTJR.Visible = true;
                    lblTJZT.Visible = true;
                    cbxTJR.Visible = true;
                    cbxTJZT.Visible = true;
                    cbxDRZT.Visible = true;
                    lblTJKSSJ.Visible = true;
                    lblTJWCSJ.Visible = true;
                    datTJKSSJ.Visible = true;
                    datTJWCSJ.Visible = true;
                    trTJR.Visible = true;
                    trTJSJ.Visible = true;
                    ikrow = ikrow + 2;
                    txtBZ.Rows = 4 - ikrow;
                    cbxJJLY.Items.Add(new ListItem("A|sum(材料用量*材料价格)", "A"));
                    cbxJJLY.Items.Add(new ListItem("D|直接导入", "D"));
                    // Under TJYS 1, A is preselected only when adding. The other TJYS values
                    // preselect their single source when adding, copying or editing.
                    if (ControlState == TControlState.Add)
                    {
                        cbxJJLY.SelectedValue = "A";
                    }
                }
                else if (cbxTJYS.SelectedValue.Trim().Equals("2"))
                {
                    cbxJJLY.Items.Add(new ListItem("B|出厂价", "B"));
                    if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                    {
                        cbxJJLY.SelectedValue = "B";
                    }
                    else if (ControlState == TControlState.Edit)
                    {
                        cbxJJLY.SelectedValue = "B";
                    }
                }
                else if (cbxTJYS.SelectedValue.Trim().Equals("3"))
                {
                    cbxJJLY.Items.Add(new ListItem("C|出厂价+材料价价差", "C"));
                    if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                    {
                        cbxJJLY.SelectedValue = "C";
                    }
                    else if (ControlState == TControlState.Edit)
                    {
                        cbxJJLY.SelectedValue = "C";
                    }
                }
            }

            if (cbxTJYS.SelectedValue.Trim().Equals("1"))
            {
                if (cbxBJLY.SelectedValue.Trim().Equals("J") && cbxJJLY.SelectedValue.Equals("A"))
                {
                    cbxWSJGLY.ClearItems(); cbxWSJGLY.Items.Add(new ListItem("1|无税材料价格", "1")); cbxWSJGLY.Items.Add(new ListItem("2|含税价格×(1-税率%)", "2"));
                    if (cbxWSJGLY.SelectedValue.Equals("")) cbxWSJGLY.SelectedValue = "1";
                    lblWSJGLY.Visible = true;
                    cbxWSJGLY.Visible = true; lblSL.Visible = true; txtSL.Visible = true; lblFH.Visible = true;
                    trWSJGLY.Visible = true;
                    ikrow = ikrow + 1;
                    txtBZ.Rows = 4 - ikrow;
                }
                else
                {
                    cbxWSJGLY.SelectedValue = "";
                    txtSL.Value = 0;
                    lblWSJGLY.Visible = false;
                    cbxWSJGLY.Visible = false;
                    lblSL.Visible = false;
                    txtSL.Visible = false;
                    lblFH.Visible = false;
                    trWSJGLY.Visible = false;
                }
            }
            else
            {
                cbxWSJGLY.SelectedValue = "";
                txtSL.Value = 0;
                lblWSJGLY.Visible = false;
                cbxWSJGLY.Visible = false;
                lblSL.Visible = false;
                txtSL.Visible = false;
                lblFH.Visible = false;
                trWSJGLY.Visible = false;
            }
            // Applies the same sort mode rule as the BJLY handler, using the JJLY just rebuilt.
            if (IsPostBack)
            {

                if (cbxJJLY.SelectedValue.Trim().Equals("D") && txtJGBIDS.Value.Trim().Equals("") || cbxBJLY.SelectedValue.Trim().Equals("D"))
                {
                    cbxMXPXFS.Enabled = false;
                    cbxMXPXFS.SelectedValue = "A";
                }
                else
                {
                    cbxMXPXFS.Enabled = true;
                    if (ControlState == TControlState.Add)
                        cbxMXPXFS.SelectedValue = "B";
                }
            }
        }

        protected void cbxJJLY_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same txtBZ and WSJGLY rules as the BJLY handler, driven by the new JJLY.
            int ikrow = 0;
            txtBZ.Rows = 4;
            if (cbxTJYS.SelectedValue.Trim().Equals("1"))
            {
                ikrow = ikrow + 2;
                txtBZ.Rows = 4 - ikrow;
            }
            if (cbxTJYS.SelectedValue.Trim().Equals("1"))
            {
                if (cbxBJLY.SelectedValue.Trim().Equals("J") && cbxJJLY.SelectedValue.Equals("A"))
                {
                    cbxWSJGLY.ClearItems(); cbxWSJGLY.Items.Add(new ListItem("1|无税材料价格", "1")); cbxWSJGLY.Items.Add(new ListItem("2|含税价格×(1-税率%)", "2"));
                    if (cbxWSJGLY.SelectedValue.Equals("")) cbxWSJGLY.SelectedValue = "1";
                    lblWSJGLY.Visible = true;
                    cbxWSJGLY.Visible = true; lblSL.Visible = true; txtSL.Visible = true; lblFH.Visible = true;
                    trWSJGLY.Visible = true;
                    ikrow = ikrow + 1;
                    txtBZ.Rows = 4 - ikrow;
                }
                else
                {
                    cbxWSJGLY.SelectedValue = "";
                    txtSL.Value = 0;
                    lblWSJGLY.Visible = false;
                    cbxWSJGLY.Visible = false;
                    lblSL.Visible = false;
                    txtSL.Visible = false;
                    lblFH.Visible = false;
                    trWSJGLY.Visible = false;
                }
            }
            else
            {
                cbxWSJGLY.SelectedValue = "";
                txtSL.Value = 0;
                lblWSJGLY.Visible = false;
                cbxWSJGLY.Visible = false;
                lblSL.Visible = false;
                txtSL.Visible = false;
                lblFH.Visible = false;
                trWSJGLY.Visible = false;
            }
            // Choosing D with no JGBIDS unlocks the material price boxes outside Browse, for JGB
            // and JGC.
            if (cbxJJLY.SelectedValue.Trim() == "D" && txtJGBIDS.Value.Trim().Equals(""))
            {
                txtTBJCLID.Enabled = false;
                txtLBJCLID.Enabled = false;
                if (ControlState != TControlState.Browse)
                {
                    if (txtMXBH.Value.Trim().Equals("JGB") || txtMXBH.Value.Trim().Equals("JGC"))
                    {
                        txtTBJCLID.Enabled = true;
                        txtLBJCLID.Enabled = true;
                    }
                }
            }
            if (IsPostBack)
            {
                if (cbxJJLY.SelectedValue.Trim().Equals("D") && txtJGBIDS.Value.Trim().Equals("") || cbxBJLY.SelectedValue.Trim().Equals("D"))
                {
                    cbxMXPXFS.Enabled = false;
                    cbxMXPXFS.SelectedValue = "A";
                }
                else
                {
                    cbxMXPXFS.Enabled = true;
                    if (ControlState == TControlState.Add)
                        cbxMXPXFS.SelectedValue = "B";
                }
            }

        }

        protected void llblTBJCLID_Click(object sender, EventArgs e)
        {
            // Looks up the saved table's CPMLLX and JGBIDS, which stay blank when no saved row
            // matches. It then opens the material price list for function 100860001 with the
            // form's current BJLY, TJYS and JSBLFS.
            string sMXBH = txtMXBH.Value;
            string sJGBID = txtJGBID.Text.Trim();
            string sCPMLLX = "";
            string sJGBIDS = "";
            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            //获取价格表的产品目录类型及所依价格表
            SQL.Clear();
            SQL.Add(" SELECT XLXSCPML_CPMLLX,XLXSJGB_JGBIDS FROM XLXSJGB ");
            SQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSJGB_CPMLID ");
            SQL.Add(" where 1=1 and  XLXSJGB_JGBID = :pJGBID ");
            SQL.Add("  and  XLXSJGB_MXBH = :pMXBH ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0) 
            { 
                sCPMLLX = ds.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                sJGBIDS = ds.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
            }

            //打开材料明细界面
            TPageParams pp = new TPageParams();
            pp.UrlPath = "XLJGB_CLJGTZList.aspx";
            pp.AddString("FromJGBML", "FromJGBML");
            pp.AddString("XLXSJGBMX_JGBID", sJGBID);
            pp.AddString("MXBH", sMXBH);
            pp.AddString("BJLY", cbxBJLY.SelectedValue.Trim());
            pp.AddString("CPMLLX", sCPMLLX);
            pp.AddString("XLXSJGBMX_JGBIDS", sJGBIDS);
            pp.AddString("TJYS", cbxTJYS.SelectedValue.Trim());
            pp.AddString("JSBLFS", cbxJSBLFS.SelectedValue.Trim());
            // btnLoarRecord's client ID goes to the dialog call; btnLoarRecord_Click reloads and
            // redraws the record.
            this.OpenFuncModuleDialog(100860001, pp, btnLoarRecord.ClientID);
        }

        protected void lblLBJCLID_Click(object sender, EventArgs e)
        {
            // Opens the same dialog with the same parameters as llblTBJCLID_Click.
            string sMXBH = txtMXBH.Value;
            string sJGBID = txtJGBID.Text.Trim();
            string sCPMLLX = "";
            string sJGBIDS = "";
            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            //获取价格表的产品目录类型及所依价格表
            SQL.Clear();
            SQL.Add(" SELECT XLXSCPML_CPMLLX,XLXSJGB_JGBIDS FROM XLXSJGB ");
            SQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSJGB_CPMLID ");
            SQL.Add(" where 1=1 and  XLXSJGB_JGBID = :pJGBID ");
            SQL.Add("  and  XLXSJGB_MXBH = :pMXBH ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sCPMLLX = ds.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                sJGBIDS = ds.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
            }

            //打开材料明细界面
            TPageParams pp = new TPageParams();
            pp.UrlPath = "XLJGB_CLJGTZList.aspx";
            pp.AddString("FromJGBML", "FromJGBML");
            pp.AddString("XLXSJGBMX_JGBID", sJGBID);
            pp.AddString("MXBH", sMXBH);
            pp.AddString("JSBLFS", cbxJSBLFS.SelectedValue.Trim());
            pp.AddString("BJLY", cbxBJLY.SelectedValue.Trim());
            pp.AddString("CPMLLX", sCPMLLX);
            pp.AddString("XLXSJGBMX_JGBIDS", sJGBIDS);
            pp.AddString("TJYS", cbxTJYS.SelectedValue.Trim());
            this.OpenFuncModuleDialog(100860001, pp, btnLoarRecord.ClientID);
        }


        protected void btnXLXSJGBMX_Click(object sender, EventArgs e)
        {
            // Opens the detail list for this ID and MXBH under function 100860001.
            string sMXBH = txtMXBH.Value;
            string sJGBID = txtJGBID.Text.Trim();
            TPageParams pp = new TPageParams();
            pp.UrlPath = "XLJGB_JGBMXList.aspx";
            pp.AddString("FromJGBML", "FromJGBML");
            pp.AddString("JGBID", sJGBID);
            pp.AddString("MXBH", sMXBH);
            this.OpenFuncModuleDialog(100860001,pp, btnLoarRecord.ClientID);
        }

        protected void btnLoarRecord_Click(object sender, EventArgs e)
        {
            // Reloads from the database and redraws the form. SetControlState runs after
            // LoadRecord and RefreshForm because it reads the loaded values; the menu and form
            // areas are refreshed last.
            LoadRecord();
            /*-- 固定处理流程：刷新表单 --*/
            RefreshForm();
            SetControlState();

            //更新工具菜单
            MenuAreaUpdate();

            //更新表单界面
            FormAreaUpdate();
        }

        protected void btnQXTJ_Click(object sender, EventArgs e)
        {
            // Sets TJZT to C, labelled cancel in the status list. The cached table is marked as
            // updated and the record is reloaded; with C the cancel button becomes hidden.
            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" update XLXSJGB set XLXSJGB_TJZT='C' where XLXSJGB_JGBID = :pJGBID and XLXSJGB_MXBH= :pMXBH ");
            SQL.ParamByName("pJGBID").Value = txtJGBID.Text.Trim(); ;
            SQL.ParamByName("pMXBH").Value = txtMXBH.Value.Trim();
            dberp.ExecSQL(SQL);
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            btnLoarRecord_Click(null, null);
        }

        protected void btnBJJGB_Click(object sender, EventArgs e)
        {
            // Reads this table's CPMLID from the database, not from the form.
            string sMXBH = txtMXBH.Value;
            string sJGBID = txtJGBID.Text.Trim();

            var dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add(" select XLXSJGB_CPMLID from XLXSJGB where XLXSJGB_JGBID = :pJGBID and XLXSJGB_MXBH= :pMXBH ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string singleCPMLID = ds.Tables[0].Rows[0]["XLXSJGB_CPMLID"].ToString().Trim();
                if (singleCPMLID.Equals(""))
                {
                    this.ShowMessage("请先维护产品目录！");
                }
                else
                {
                    SQL.Clear();
                    // Finds the combined catalogs whose CPMLIDS list contains that CPMLID as a
                    // whole entry. 'P1,P2' is wrapped as ',P1,P2,', which matches '%,P2,%'.
                    SQL.Add("select XLXSCPML_CPMLID from XLXSCPML where ','||rtrim(isnull(XLXSCPML_CPMLIDS,' '))||',' like :pCPMLID order by XLXSCPML_CPMLID");
                    SQL.ParamByName("pCPMLID").Value = "%," + singleCPMLID + ",%";
                    DataSet dss = dberp.OpenDataSet(SQL);
                    string multiCPMLIDS = "";
                    for (int i = 0; i < dss.Tables[0].Rows.Count; i++)
                    {
                        multiCPMLIDS = multiCPMLIDS + dss.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim() + ",";
                    }
                    // The IDs are joined with commas and the trailing comma is removed. An empty
                    // CPMLID, no matching catalog, or a missing record each show a message instead
                    // of opening the dialog.
                    multiCPMLIDS = multiCPMLIDS.TrimEnd(',');
                    if (!multiCPMLIDS.Equals(""))
                    {
                        TPageParams pp = new TPageParams();
                        pp.UrlPath = "JGBML_BJJGBList.aspx";
                        pp.AddString("JGBID", sJGBID);
                        pp.AddString("MXBH", sMXBH);
                        pp.AddString("singleCPMLID", singleCPMLID);
                        pp.AddString("multiCPMLIDS", multiCPMLIDS);
                        this.OpenDialog(pp);
                    }
                    else
                    {
                        this.ShowMessage("未找到包含当前产品目录的组合产品目录！");
                    }
                }
            }
            else
            {
                this.ShowMessage("当前记录不存在，请刷新后重试！");
            }
        }

        protected void btnCOPY3_Click(object sender, EventArgs e)
        {
            // Passes both material prices as text, together with the ID, to JGBML_YJFZInfo. This
            // button shows only for a JGB table with TJYS 3 in Browse.
            TPageParams pp = new TPageParams();
            pp.UrlPath = "JGBML_YJFZInfo.aspx";
            pp.AddString("TJ", txtTBJCLID.Value.ToString());
            pp.AddString("LJ", txtLBJCLID.Value.ToString());
            pp.AddString("JGBID", txtJGBID.Text.Trim());
            this.OpenDialog(pp);
        }

        protected void btnTBZXSJGB_Click(object sender, EventArgs e)
        {
            // Passes the form's current ID, name, kind and date text, as shown and not reread, to
            // JGBML_TBZXSJGBInfo.
            string sMXBH = txtMXBH.Value;
            string sJGBID = txtJGBID.Text.Trim();
            string sJGBMC = txtJGBMC.Text.Trim();
            string sYXQS = datYXQS.Text.Trim();
            string sYXQZ = datYXQZ.Text.Trim();
            
                TPageParams pp = new TPageParams();
                pp.UrlPath = "JGBML_TBZXSJGBInfo.aspx";
                pp.AddString("JGBID", sJGBID);
                pp.AddString("JGBMC", sJGBMC);
                pp.AddString("MXBH", sMXBH);
                pp.AddString("YXQS", sYXQS);
                pp.AddString("YXQZ", sYXQZ);
                this.OpenDialog(pp);
        }
        #endregion
    }
}

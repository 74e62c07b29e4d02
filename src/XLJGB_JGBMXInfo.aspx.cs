/*
 * Runs the card page for one detail row of a cable price table. The page holds the row's four key
 * fields (cbxXLXHID, txtXLGGID, cbxST, cbxDYDJ), its costs and prices, and a grid of
 * adjustment-factor boxes rebuilt inside divTZYZ on every request. Choosing a model runs
 * cbxXLXHID_SelectedIndexChanged, which loads costs and factor values and then calls
 * _txt_TextChanged. That routine turns costs and factors into taxed and untaxed prices, and every
 * factor box posts back into it. Hidden fields carry the price table id, the row number as loaded,
 * and six-decimal copies of costs and prices across postbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.CableSalesQuote;
using BraraRia.N_PUBLIC.SCBS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单价格明细子表
    /// </summary>
    public class XLJGB_JGBMXInfo : SingleCardBase
    {
        /// <summary>
        /// Record object handed to the base page as CurEntity. LoadRecord puts the price table id
        /// and the loaded row number into its Param before the base loads the row.
        /// </summary>
        PriceDetail entity = new PriceDetail();

        protected Table CustomButton;
        protected gtToolButton btnPrevious;
        protected gtToolButton btnNEXT;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtXH;
        protected gtLabel GtLabel2;
        protected gtTextBox txtJLDW;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel7;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJ;
        protected gtLabel lblWSCLCB;
        protected LinkButton linkWSCLCB;
        protected gtLabel lblWSCLCBMH;
        protected gtNumTextBox txtWSCLCB;
        protected gtLabel lblCLCB;
        protected LinkButton linkCLCB;
        protected gtLabel lblCLCBMH;
        protected gtNumTextBox txtCLCB;
        protected gtLabel GtLabel12;
        protected gtDateTimeTextBox datYXQS;
        protected gtLabel GtLabel19;
        protected gtDateTimeTextBox datYXQZ;
        protected HtmlGenericControl divTZYZ;
        protected gtLabel lblWSCPJJ;
        protected LinkButton linkWSCPJJ;
        protected gtLabel lblWSCPJJMH;
        protected gtNumTextBox txtWSCPJJ;
        protected gtLabel lblCPJJ;
        protected LinkButton linkCPJJ;
        protected gtLabel lblCPJJMH;
        protected gtNumTextBox txtCPJJ;
        protected gtLabel GtLabel4;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Price table id of the current row. Most queries, the factor loading and the delete
        /// cleanup key on its trimmed value, so it must be set before any of them run.
        /// OnNewRecorder and OnCopyRecorder fill it from the XLXSJGBMX_JGBID page parameter.
        /// </summary>
        protected HiddenField txtJGBID;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Row number as last loaded or saved. On postbacks LoadRecord uses it to reload the same
        /// row, and the Edit-mode duplicate check excludes the row with this number so a row does
        /// not clash with itself.
        /// </summary>
        protected HiddenField txtOLD_XH;
        /// <summary>
        /// Set to "0" for new and copied rows. Master_BeforeDeleteAction refuses deletion while
        /// another row's SYXH equals this row's XH.
        /// </summary>
        protected HiddenField txtSYXH;
        /// <summary>
        /// These four hidden fields hold costs and prices as strings rounded to six decimals,
        /// beside the visible boxes that round to the BJU002 setting. Master_BeforeSaveAction
        /// either zeroes them or scales them by the unit before the row is stored.
        /// </summary>
        protected HiddenField txtHSJJM;
        protected HiddenField txtHSBJM;
        protected HiddenField txtWSJJM;
        protected HiddenField txtWSBJM;

        /// <summary>
        /// Typed view of the master page. The explicit cast throws InvalidCastException if the page
        /// runs under a master of another type. Page_Load hands it to the base as CurMaster and
        /// uses it to switch the toolbar buttons.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleCard)Page.Master;
            }
        }

        /// <summary>
        /// Page identity, entity, sizes, decimal places and visibility are all assigned before
        /// base.InitPage is called near the end. The factor grid is created on every request, not
        /// only the first. This keeps the dynamic factor boxes present on postbacks, so their
        /// posted values and TextChanged events reach them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860001;
            UMName = "线缆销售报价价格表";

            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 500;       //以下参数可根据你自己的设计调整,但"元数据管理"中定义的页面大小要相应调整
            PageWidth = 700;

            // Built without default values here. LoadRecord later fills the boxes from the stored
            // row, and OnNewRecorder and OnCopyRecorder rebuild the grid with defaults.
            CreateTZYZMaster(tSession, divTZYZ, false);

            // Decimal places for the four cost and price boxes come from option BJU002: an empty
            // option gives 5, and the result is clamped to 0..8, so "12" gives 8 and "-3" gives 0.
            // The same rule is repeated in cbxXLXHID_SelectedIndexChanged, CreateTZYZMaster and
            // _txt_TextChanged, and all copies must stay in step.
            int iDecimalWSBJ = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iDecimalWSBJ < 0) iDecimalWSBJ = 0;
            else if (iDecimalWSBJ > 8) iDecimalWSBJ = 8;
            txtWSCLCB.DecimalPlaces = iDecimalWSBJ;
            txtCLCB.DecimalPlaces = iDecimalWSBJ;
            txtWSCPJJ.DecimalPlaces = iDecimalWSBJ;
            txtCPJJ.DecimalPlaces = iDecimalWSBJ;

            // With BJLY "C" or a non-empty JGBIDS parameter, the insert, copy, edit, save, cancel
            // and delete buttons are switched off, leaving the card read-only.
            if (PageParam.GetRTrimString("BJLY").Equals("C") || !PageParam.GetRTrimString("JGBIDS").Equals(""))
            {
                Master.EnableInsertBtn = false;
                Master.EnableCopyBtn = false;
                Master.EnableEditBtn = false;
                Master.EnableSaveBtn = false;
                Master.EnableCancelBtn = false;
                Master.EnableDeleteBtn = false;
            }

            // TJYS "0" shows the two price links with their MH labels and hides the plain price
            // labels. Any other value shows only the plain labels, so exactly one of each pair is
            // visible.
            if (PageParam.GetRTrimString("TJYS").Equals("0"))
            {
                linkWSCPJJ.Visible = true;
                linkCPJJ.Visible = true;
                lblWSCPJJMH.Visible = true;
                lblCPJJMH.Visible = true;
                lblWSCPJJ.Visible = false;
                lblCPJJ.Visible = false;
            }
            else
            {
                linkWSCPJJ.Visible = false;
                linkCPJJ.Visible = false;
                lblWSCPJJMH.Visible = false;
                lblCPJJMH.Visible = false;
                lblWSCPJJ.Visible = true;
                lblCPJJ.Visible = true;
            }

            // Cost links appear only when TJYS is "1", BJLY is not "D" and JJLY is "A". For
            // example, TJYS "1", BJLY "A", JJLY "B" falls back to the plain labels, as does any
            // TJYS other than "1".
            if (PageParam.GetRTrimString("TJYS").Equals("1"))
            {
                if (PageParam.GetRTrimString("BJLY").Equals("D") || !PageParam.GetRTrimString("JJLY").Equals("A"))
                {
                    linkWSCLCB.Visible = false;
                    linkCLCB.Visible = false;
                    lblWSCLCBMH.Visible = false;
                    lblCLCBMH.Visible = false;
                    lblWSCLCB.Visible = true;
                    lblCLCB.Visible = true;
                }
                else
                {
                    linkWSCLCB.Visible = true;
                    linkCLCB.Visible = true;
                    lblWSCLCBMH.Visible = true;
                    lblCLCBMH.Visible = true;
                    lblWSCLCB.Visible = false;
                    lblCLCB.Visible = false;
                }
            }
            else
            {
                linkWSCLCB.Visible = false;
                linkCLCB.Visible = false;
                lblWSCLCBMH.Visible = false;
                lblCLCBMH.Visible = false;
                lblWSCLCB.Visible = true;
                lblCLCB.Visible = true;
            }

            // The standards list in cbxST is loaded by InitControls on the first request only and
            // is not rebuilt on postbacks.
            base.InitPage();

            if (!IsPostBack)
            {
                InitControls();  // 初始化系统下拉选项内容

            }
        }

        /// <summary>
        /// 报表处理前，在数据集中添加自定义字段
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            // Declares one numeric report field per price-group factor, named "TZYZ_" plus the
            // trimmed factor id, with the factor name as caption; a factor JZ03 becomes field
            // TZYZ_JZ03. ReportRecordSetAdd must produce columns under exactly these names.
            List<AdjustFactorInfo> lstTZYZXX = XLBJDUtils.GetPriceGroupProcessesSorted(txtJGBID.Value.Trim());
            foreach (AdjustFactorInfo tzyz in lstTZYZXX)
            {
                string sFieldName = "TZYZ_" + tzyz.XLXSTZYZ_YZID.Trim();
                string sDisplayName = tzyz.XLXSTZYZ_YZMC.Trim();
                AddUserReportField("XLXSJGBMX", sFieldName, sDisplayName, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// 报表处理后，向数据集指定表内添加记录
        /// 在SQL表达式中增加自定义函数
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            // Builds the record query for the fields declared in ReportDataSetAdd. Each factor
            // adds a column from XLXSJGBYZZ0 whose suffix is the factor id with "JZ" removed,
            // aliased back to TZYZ_ plus the id, so JZ03 yields ",XLXSJGBYZZ0_YZZ03 as TZYZ_JZ03".
            // The leading "select 1" gives the list a first column so every added column can start
            // with a comma. With no factors, the query selects only that constant.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQLBatchValues = new SqlBuilder(db);
            List<AdjustFactorInfo> lstTZYZXX = XLBJDUtils.GetPriceGroupProcessesSorted(txtJGBID.Value.Trim());
            foreach (AdjustFactorInfo tzyz in lstTZYZXX)
            {
                tSQLBatchValues.Add(string.Format(",XLXSJGBYZZ0_YZZ{0} as TZYZ_{1}", tzyz.XLXSTZYZ_YZID.Trim().Replace("JZ", ""), tzyz.XLXSTZYZ_YZID.Trim()));
            }

            // Restricts the query to this row by price table id and current XH; single quotes in
            // the id are doubled inside the literal.
            tSQLBatchValues.Text = "select 1" + tSQLBatchValues.Text
                                 + " from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''")
                                 + "' and XLXSJGBYZZ0_XH=" + txtXH.Value;
            AddUserReportSQL("XLXSJGBMX", tSQLBatchValues);

            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// The base state is applied first, then the page-specific overrides. The date, maintainer,
        /// XH and remark boxes are disabled here in every state, while the four trace links stay
        /// enabled. The cost boxes are touched only outside Browse, where they are editable just
        /// when JJLY is "D"; in Browse they keep whatever the base set. The dynamic factor boxes
        /// are handled last through SetControlStateBySt.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            linkWSCLCB.Enabled = true;
            linkCLCB.Enabled = true;
            linkWSCPJJ.Enabled = true;
            linkCPJJ.Enabled = true;
            txtXH.Enabled = false;
            datYXQS.Enabled = false;
            datYXQZ.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            // When the page is opened with FromXLXSBJYLZDMX, the four key fields are locked and
            // the Previous/Next buttons appear. Both buttons are enabled only in Browse, so they
            // are unavailable while a row is being added or edited.
            if (PageParam.ContainsKey("FromXLXSBJYLZDMX"))
            {
                 cbxXLXHID.Enabled = false;
                 txtXLGGID.Enabled = false;
                 cbxST.Enabled = false;
                 cbxDYDJ.Enabled = false;
                 btnNEXT.Visible = true;
                 btnPrevious.Visible = true;
            }
            else
            {
                btnNEXT.Visible = false;
                btnPrevious.Visible = false;
            }

            btnNEXT.Enabled = (ControlState == BraraRia.N_MISPRO.TControlState.Browse);
            btnPrevious.Enabled = (ControlState == BraraRia.N_MISPRO.TControlState.Browse);

            if (ControlState != BraraRia.N_MISPRO.TControlState.Browse)
            {
                if (PageParam.GetRTrimString("JJLY").Equals("D"))
                {
                    txtWSCLCB.Enabled = true;
                    txtCLCB.Enabled = true;
                }
                else
                {
                    txtWSCLCB.Enabled = false;
                    txtCLCB.Enabled = false;
                }
            }
            txtBZ.Enabled = false;

            // When the price table's QuoteSource is "J", both price boxes stay disabled, but
            // _txt_TextChanged still recomputes their values.
            PriceTableRecord JGBEntity = XLBJDUtils.GetPriceRecordById(txtJGBID.Value.Trim());
            if (JGBEntity.QuoteSource == "J")
            {
                txtWSCPJJ.Enabled = false;
                txtCPJJ.Enabled = false;
            }

            PriceDetail.SetControlStateBySt(ControlState, this.divTZYZ.Controls);
        }

        /// <summary>
        /// On the first request the row is located from page parameters; on postbacks it is located
        /// from the hidden txtJGBID and txtOLD_XH, so the row that was shown is reloaded. After the
        /// base load, txtOLD_XH is refreshed to the loaded XH. The factor boxes are then filled
        /// from storage for the same price table id and XH.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBMX_JGBID", PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
                entity.Param.Add("OLD_XLXSJGBMX_XH", PageParam.GetRTrimString("XLXSJGBMX_XH"));
            }
            else
            {
                entity.Param.Add("XLXSJGBMX_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("OLD_XLXSJGBMX_XH", txtOLD_XH.Value);
            }

            base.LoadRecord();

            txtOLD_XH.Value = txtXH.Value.ToString().Trim();

            PriceDetail.FillDataToCtls(txtJGBID.Value.Trim(), txtXH.Value, divTZYZ.Controls);
        }

        /// <summary>
        /// 增加报价价格组成
        /// </summary>
        protected override void OnNewRecorder()
        {
            // Prepares a blank row. The price table id comes from the page parameter, the validity
            // dates from the price record chosen by MXBH, and the maintainer and time from the
            // session. The grid is cleared and rebuilt with defaults, so no factor values from the
            // previously shown row remain. Clearing first also prevents a second TblJYD table with
            // the same control IDs.
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBMX_JGBID");

            PriceTableRecord JGBEntity = XLBJDUtils.GetPriceRecord(txtJGBID.Value.Trim(), PageParam.GetRTrimString("MXBH"));
            datYXQS.Text = JGBEntity.ValidFrom;
            datYXQZ.Text = JGBEntity.ValidTo;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            txtSYXH.Value = "0";

            // The unit defaults to option BJU003, which cbxXLXHID_SelectedIndexChanged also uses
            // when converting weight units.
            txtJLDW.Text = GetOption("BJU003");

            this.divTZYZ.Controls.Clear();
            CreateTZYZMaster(tSession, divTZYZ, true);

            if (PageParam.ContainsKey("FromXLXSBJYLZDMX"))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSBJYLZDMX_XLXHID");
                txtXLGGID.Text = PageParam.GetRTrimString("XLXSBJYLZDMX_XLGGID");
                cbxST.SelectedValue = PageParam.GetRTrimString("XLXSBJYLZDMX_XLBZID");
                cbxDYDJ.SelectedValue = PageParam.GetRTrimString("XLXSBJYLZDMX_DYDJID");

                // Passing null sender and arguments makes the cost lookup run on the first
                // request. The handler accepts this only when the page was opened from
                // FromXLXSBJYLZDMX or with a preset XLXHID.
                cbxXLXHID_SelectedIndexChanged(null, null);
            }

            // This block runs after the FromXLXSBJYLZDMX block. When both parameters are present,
            // the lookup runs twice and the XLXHID parameter decides the final model.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");

                cbxXLXHID_SelectedIndexChanged(null, null);
            }

        }

        protected override void OnCopyRecorder()
        {
            // Works like OnNewRecorder, except that the key, unit and price values are left as the
            // base copy set them. Only the factor grid is reset to the price table's defaults, so
            // the source row's factor values are not carried over. No cost lookup runs.
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBMX_JGBID");

            PriceTableRecord JGBEntity = XLBJDUtils.GetPriceRecord(txtJGBID.Value.Trim(), PageParam.GetRTrimString("MXBH"));
            datYXQS.Text = JGBEntity.ValidFrom;
            datYXQZ.Text = JGBEntity.ValidTo;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            txtSYXH.Value = "0";

            this.divTZYZ.Controls.Clear();
            CreateTZYZMaster(tSession, divTZYZ, true);
        }

        /// <summary>
        /// 数据合法性检查
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            // The checks run in order and stop at the first failure, each showing its own message.
            if (!base.DataLogicValid()) return false;

            if (txtJLDW.Text.Trim().Equals(""))
            {
                ShowMessage("计量单位不允许为空！");
                return false;
            }

            // Unless the quotation config reports split units enabled, only length units pass: KM
            // or M in any letter case, 千米, 米, or a key of the dictionary from GetLenJLDWTD. With
            // split units enabled, any non-empty unit is accepted.
            if (!XLBJDUtils.GetQuotationConfig(100860018).IsSplitUnitEnabled())
            {
                Dictionary<string, double> LenJLDW;
                LenJLDW = XLBJDUtils.GetLenJLDWTD();
                if (!txtJLDW.Text.Trim().ToUpper().Equals("KM") 
                    && !txtJLDW.Text.Trim().ToUpper().Equals("M")
                    && !txtJLDW.Text.Trim().Equals("千米")
                    && !txtJLDW.Text.Trim().Equals("米") 
                    && !LenJLDW.ContainsKey(txtJLDW.Text.Trim()))
                {
                    ShowMessage("计量单位只允许为长度单位！");
                    return false;
                }
            }

            // Zero prices pass; only negatives are rejected. _txt_TextChanged makes a price
            // negative when a required factor box is 0, so such a row is stopped here.
            if (txtCPJJ.Value < 0)
            {
                ShowMessage("含税表价不允许小于0！");
                return false;
            }

            if (txtWSCPJJ.Value < 0)
            {
                ShowMessage("无税表价不允许小于0！");
                return false;
            }

            // In Edit, the row's own stored XH from txtOLD_XH is excluded, so the row does not
            // match itself. In Add and Copy the row has no number yet, and every row of the price
            // table is compared. A match means the same price table id and all four keys.
            if (ControlState == BraraRia.N_MISPRO.TControlState.Edit)
            {
                if (CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID='{0}' and XLXSJGBMX_XLXHID='{1}' and XLXSJGBMX_XLGGID='{2}' and XLXSJGBMX_XLBZID='{3}' and XLXSJGBMX_DYDJID='{4}' and XLXSJGBMX_XH<>{5}",
                                                                         txtJGBID.Value.Trim().Replace("'", "''"),
                                                                         cbxXLXHID.SelectedValue.Trim().Replace("'", "''"),
                                                                         txtXLGGID.Text.Trim().Replace("'", "''"),
                                                                         cbxST.SelectedValue.Trim().Replace("'", "''"),
                                                                         cbxDYDJ.SelectedValue.Trim().Replace("'", "''"),
                                                                         CMISproConvert.StrToFloat(txtOLD_XH.Value)
                                                                     )))
                {
                    ShowMessage("已存在型号、规格、标准、电压等级相同的记录，不允许重复登记！");
                    return false;

                }
            }
            else
            {
                if (CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID='{0}' and XLXSJGBMX_XLXHID='{1}' and XLXSJGBMX_XLGGID='{2}' and XLXSJGBMX_XLBZID='{3}' and XLXSJGBMX_DYDJID='{4}'",
                                                                                             txtJGBID.Value.Trim().Replace("'", "''"),
                                                                                             cbxXLXHID.SelectedValue.Trim().Replace("'", "''"),
                                                                                             txtXLGGID.Text.Trim().Replace("'", "''"),
                                                                                             cbxST.SelectedValue.Trim().Replace("'", "''"),
                                                                                             cbxDYDJ.SelectedValue.Trim().Replace("'", "''")
                                                                                         )))
                {
                    ShowMessage("已存在型号、规格、标准、电压等级相同的记录，不允许重复登记！");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Editing is refused in two cases: a quotation detail on a quotation that uses this price
        /// table has the same four keys as this row, or the price record's AdjustStatus is "W" or
        /// "J". Only when both checks pass does the base decide.
        /// </summary>
        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {
            if (CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from XLXSBJDMX left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID where XLXSBJD_JGBID='{0}' and XLXSBJDMX_XLXHID='{1}' and XLXSBJDMX_XLGGID='{2}' and XLXSBJDMX_XLBZID='{3}' and XLXSBJDMX_DYDJID='{4}'",
                                                                txtJGBID.Value.Trim().Replace("'", "''"),
                                                                cbxXLXHID.SelectedValue.Trim().Replace("'", "''"),
                                                                txtXLGGID.Text.Trim().Replace("'", "''"),
                                                                cbxST.SelectedValue.Trim().Replace("'", "''"),
                                                                cbxDYDJ.SelectedValue.Replace("'", "''")
                                                            )))
            {
                ShowMessage("已被报价单使用，不允许编辑！");
                return false;
            }

            PriceTableRecord JGBEntity = XLBJDUtils.GetPriceRecord(txtJGBID.Value.Trim(), PageParam.GetRTrimString("MXBH"));
            if (JGBEntity.AdjustStatus == "W" || JGBEntity.AdjustStatus == "J")
            {
                ShowMessage("正在同步计算中，不允许编辑！");
                return false;
            }

            return base.Master_BeforeEditAction(sender, e);
        }

        /// <summary>
        /// The quotation-usage check is skipped when the price table's AdjustRule, read by
        /// GetJGBTJYS, is "2". Deletion is also refused while any row of the same price table has
        /// SYXH equal to this XH, or while AdjustStatus is "W" or "J".
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            if (!GetJGBTJYS(txtJGBID.Value.Trim()).Equals("2"))
            {
                if (CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from XLXSBJDMX left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID where XLXSBJD_JGBID='{0}' and XLXSBJDMX_XLXHID='{1}' and XLXSBJDMX_XLGGID='{2}' and XLXSBJDMX_XLBZID='{3}' and XLXSBJDMX_DYDJID='{4}'",
                                                                    txtJGBID.Value.Trim().Replace("'", "''"),
                                                                    cbxXLXHID.SelectedValue.Trim().Replace("'", "''"),
                                                                    txtXLGGID.Text.Trim().Replace("'", "''"),
                                                                    cbxST.SelectedValue.Trim().Replace("'", "''"),
                                                                    cbxDYDJ.SelectedValue.Replace("'", "''")
                                                                )))
                {
                    ShowMessage("已被报价单使用，不允许删除！");
                    return false;
                }
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(db);
            tSQL.Clear();
            tSQL.Add("select top 1 XLXSJGBMX_XH from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_SYXH=:pXH");
            tSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            tSQL.ParamByName("pXH").Value = txtXH.Value.ToString().Trim();
            DataSet DS = db.OpenDataSet(tSQL);
            if (DS.Tables[0].Rows.Count > 0)
            {
                ShowMessage("当前记录已有衍生记录，不允许删除！");
                return false;
            }

            PriceTableRecord JGBEntity = XLBJDUtils.GetPriceRecord(txtJGBID.Value.Trim(), PageParam.GetRTrimString("MXBH"));
            if (JGBEntity.AdjustStatus == "W" || JGBEntity.AdjustStatus == "J")
            {
                ShowMessage("正在同步计算中，不允许删除！");
                return false;
            }

            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// Runs only after the base accepts the save. It stamps the maintainer and time, then
        /// normalises the unit spelling: any case of "km" becomes "Km" and "m" becomes "M", which
        /// the KM comparisons below still match after upper-casing.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) 
                return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            if ((txtJLDW.Text.Trim().ToUpper().Equals("KM"))) txtJLDW.Text = "Km";
            else if (txtJLDW.Text.Trim().ToUpper().Equals("M")) txtJLDW.Text = "M";

            if (ControlState == BraraRia.N_MISPRO.TControlState.Add || ControlState == BraraRia.N_MISPRO.TControlState.Copy)
            {
                // New and copied rows take their XH from getMaxXH for the price table. txtOLD_XH
                // follows, so Master_AfterSaveAction and later reloads use the new number.
                txtXH.Value = PriceDetail.getMaxXH(txtJGBID.Value);
                txtOLD_XH.Value = txtXH.Value.ToString().Trim();
            }

            // A unit missing from CastUnitList zeroes all four hidden values. Otherwise, KM and 千米
            // scale them by 0.001 and other units keep them as they are, each rounded to six
            // decimals. For example, a hidden cost "1234.5" with unit Km is stored as "1.2345".
            if (!XLBJDUtils.CastUnitList.Contains(txtJLDW.Text.Trim().ToUpper()))
            {
                txtWSJJM.Value = "0";
                txtHSJJM.Value = "0";
                txtWSBJM.Value = "0";
                txtHSBJM.Value = "0";
            }
            else
            {
                double BL = 1;
                if (txtJLDW.Text.Trim().ToUpper().Equals("KM") || txtJLDW.Text.Trim().ToUpper().Equals("千米"))
                {
                    BL = 0.001;
                }

                txtWSJJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtWSJJM.Value) * BL, 6).ToString().Trim();
                txtHSJJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtHSJJM.Value) * BL, 6).ToString().Trim();
                txtWSBJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtWSBJM.Value) * BL, 6).ToString().Trim();
                txtHSBJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtHSBJM.Value) * BL, 6).ToString().Trim();
            }

            return true;

        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Keeps txtOLD_XH on the saved number, then writes the factor box values under this
            // price table id and XH.
            txtOLD_XH.Value = txtXH.Value.ToString().Trim();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            PriceDetail.SaveTZYZ(db, txtJGBID.Value.Trim(), txtXH.Value, divTZYZ.Controls, tSession);

            //同步填写线缆规格统一表内材料单价
            XLBJDUtils.SyncSpecHistoryOne(db, txtXLGGID.Text.Trim(), tSession);

            // Only added or copied rows trigger a re-sort of the price table's detail order.
            if (ControlState == BraraRia.N_MISPRO.TControlState.Add || ControlState == BraraRia.N_MISPRO.TControlState.Copy)
            {
                JGBMLInfo.UpdateDetailSortOrderByMode(db, txtJGBID.Value.Trim(), "");
            }

            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Deletes this row's factor values, material list rows and material list item rows by
        /// price table id and XH. The XLXSJGBYLLM cleanup must run after the XLXSJGBCLQD delete. It
        /// removes rows of the whole price table that no remaining XLXSJGBCLQD row matches on
        /// JGCZBID, JGCZBBBID and JJFPSJ.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            db.ExecSQL(String.Format("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID ='{0}' and XLXSJGBYZZ0_XH={1}", txtJGBID.Value.Trim().Replace("'", "''"), txtXH.Value));
            db.ExecSQL(String.Format("delete from XLXSJGBCLQD where XLXSJGBCLQD_JGBID ='{0}' and XLXSJGBCLQD_XH={1}", txtJGBID.Value.Trim().Replace("'", "''"), txtXH.Value));

            db.ExecSQL(String.Format("delete from XLXSJGBCLQDWL where XLXSJGBCLQDWL_JGBID ='{0}' and XLXSJGBCLQDWL_XH={1}", txtJGBID.Value.Trim().Replace("'", "''"), txtXH.Value));

            db.ExecSQL(String.Format("delete from XLXSJGBYLLM where XLXSJGBYLLM_JGBID='{0}' " +
                                     " and not exists(select 1 from XLXSJGBCLQD where XLXSJGBCLQD_JGBID=XLXSJGBYLLM_JGBID and XLXSJGBYLLM_JGCZBID=XLXSJGBCLQD_JGCZBID and XLXSJGBYLLM_JGCZBBBID=XLXSJGBCLQD_JGCZBBBID and XLXSJGBYLLM_JJFPSJ=XLXSJGBCLQD_JJFPSJ)", 
                                     txtJGBID.Value.Trim().Replace("'", "''")));

            base.AfterDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// In Browse, each list is reduced to its one selected value, so the stored key shows
        /// without loading the full list. Outside Browse, the model list holds models whose TYBZ is
        /// not 'Y'. The voltage list holds distinct, non-blank voltage ids whose TYBZ is not 'Y'.
        /// Both are ordered by id.
        /// </summary>
        protected override void SetComboxItems()
        {

            if (ControlState == BraraRia.N_MISPRO.TControlState.Browse)
            {
                
                cbxXLXHID.ClearItems();
                cbxXLXHID.Items.Add(new ListItem(cbxXLXHID.SelectedValue.Trim(), cbxXLXHID.SelectedValue.Trim()));

                cbxDYDJ.ClearItems();
                cbxDYDJ.Items.Add(new ListItem(cbxDYDJ.SelectedValue.Trim(), cbxDYDJ.SelectedValue.Trim()));
            }
            else
            {
                TComboBox.SetComboBox("DBERP",
                                            cbxXLXHID,
                                            "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB" +
                                            " where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ",
                                            false);
                TComboBox.SetComboBox("DBERP",
                                            cbxDYDJ,
                                           "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,' ')<>'Y' and isnull(XLDYDJB_DYDJID,' ')<>' ' order by ID",
                                            true);
            }

            base.SetComboxItems();
        }

        /// <summary>
        /// Supplies the GETHSBJ report function, matched after trimming and upper-casing the name.
        /// Params is split on commas, and the first five parts go to GetHSBJ untrimmed; with fewer
        /// than five, as in "a,b,c", the value is "0". Other function names leave ValueType and
        /// Value untouched.
        /// </summary>
        protected override void OnReportUnknownFunction(string Name, string Params, ref string ValueType, ref string Value, TDatabase db)
        {
            string[] ParamsList = Params.Split(',');
            if (Name.Trim().ToUpper() == "GETHSBJ")
            {
                ValueType = "N";
                if (ParamsList.Length >= 5)
                {
                    Value = XLBJDUtils.GetHSBJ(ParamsList[0], ParamsList[1], ParamsList[2], ParamsList[3], ParamsList[4]).ToString();
                }
                else
                {
                    Value = "0";
                }
            }

        }

        /// <summary>
        /// 初始化系统下拉选项内容
        /// </summary>
        private void InitControls()
        {
            // Fills cbxST with standards whose DZSC is 'N' or null, ordered by PX and then by id.
            TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 " +
                                                    " and isnull(XLBZ_DZSC,'N')='N'" +
                                                    " order by XLBZ_PX,XLBZ_XLBZID",
                                     false);
        }

        /// <summary>
        /// Returns the AdjustRule of the price record found with MXBH "JGB";
        /// Master_BeforeDeleteAction compares it with "2".
        /// </summary>
        private string GetJGBTJYS(string sJGBID)
        {
            PriceTableRecord jgbEntity = XLBJDUtils.GetPriceRecord(sJGBID, "JGB");
            return jgbEntity.AdjustRule;
        }

        /// <summary>
        /// Walks the factor grid depth-first through Table, TableRow and TableCell children; other
        /// control types are not entered. At the first gtNumTextBox whose NAME attribute is a key
        /// of dicJGBTJYZ and whose value is 0, it sets iJGBTJYZYC to -1. For example, a required
        /// JZ02 left at 0 yields -1. The check on entry makes every later call return at once when
        /// the flag is already -1.
        /// </summary>
        private void JGBBTYZIsZero(ControlCollection Upctrls, string sJGBID, Dictionary<string, string> dicJGBTJYZ, ref int iJGBTJYZYC)
        {
            if ( iJGBTJYZYC == -1) return;
            foreach (Control ctl in Upctrls)
            {
                if (ctl is Table || ctl is TableRow || ctl is TableCell)
                {
                    JGBBTYZIsZero(ctl.Controls, sJGBID, dicJGBTJYZ, ref iJGBTJYZYC);
                }
                else if (ctl is gtNumTextBox)
                {
                    gtNumTextBox txt = (gtNumTextBox)ctl;
                    if (dicJGBTJYZ.ContainsKey(txt.Attributes["NAME"].Trim()) &&txt.Value == 0)
                    {
                        iJGBTJYZYC = -1;
                        return ;
                    }
                }
            }
        }

        /// <summary>
        /// Loads costs and factor values for the chosen keys, then recomputes prices. It runs from
        /// the model combo and directly from OnNewRecorder. On the first request it proceeds only
        /// when FromXLXSBJYLZDMX or XLXHID is among the page parameters. It does nothing in Browse
        /// or when the price record's QuoteSource is "D".
        /// </summary>
        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!PageParam.ContainsKey("FromXLXSBJYLZDMX") && string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                 // Except when the page was opened from FromXLXSBJYLZDMX or with a preset XLXHID,
                 // a call on the first request is ignored.
                 if (!IsPostBack) return;
            }
           
            if (ControlState == BraraRia.N_MISPRO.TControlState.Browse) return;

            PriceTableRecord JGBEntity = XLBJDUtils.GetPriceRecordById(txtJGBID.Value.Trim());

            if (JGBEntity.QuoteSource == "D")
            {
                return;
            }

            // Unit conversion ratio: 1 unless the unit is in sJCJLDWList_Weg, in which case
            // GetJLDWHSBL_JG computes it from BJU003, the unit and the four keys. Costs and JJ
            // factor values below are multiplied by it.
            double dblJLDWHSBL = 1;
            if (XLBJDUtils.sJCJLDWList_Weg.Contains(txtJLDW.Text.Trim().ToUpper()))
                dblJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(GetOption("BJU003"), txtJLDW.Text.Trim(), GetOption("BJU003"),
                            cbxXLXHID.SelectedValue.Trim(), txtXLGGID.Text.Trim(), cbxST.SelectedValue.Trim(), cbxDYDJ.SelectedValue.Trim());

            // Model, spec and standard must all be set, while the voltage may be empty. If any of
            // the three is blank, the else branch clears costs and prices.
            if (!cbxXLXHID.SelectedValue.Trim().Equals("") && !txtXLGGID.Text.Trim().Equals("") && !cbxST.SelectedValue.Trim().Equals(""))
            {
                // Costs are looked up unless JJLY is "D"; with FromXLXSBJYLZDMX they are looked up
                // in either case. With JJLY "D", the lookup passes an empty price table id.
                if (!PageParam.GetRTrimString("JJLY").Equals("D") || PageParam.ContainsKey("FromXLXSBJYLZDMX"))
                {
                    Dictionary<string, double> DicCLCB = new Dictionary<string, double>();
                    if (PageParam.GetRTrimString("JJLY").Equals("D"))
                        DicCLCB = XLBJDUtils.GetCLCB("", cbxXLXHID.SelectedValue.Trim(), txtXLGGID.Text.Trim(), cbxST.SelectedValue.Trim(), cbxDYDJ.SelectedValue.Trim());
                    else
                        DicCLCB = XLBJDUtils.GetCLCB(txtJGBID.Value.Trim(), cbxXLXHID.SelectedValue.Trim(), txtXLGGID.Text.Trim(), cbxST.SelectedValue.Trim(), cbxDYDJ.SelectedValue.Trim());

                    // The dictionary from GetCLCB must hold both WSCLCB and CLCB; a missing key
                    // throws KeyNotFoundException.
                    txtWSCLCB.Value = DicCLCB["WSCLCB"];
                    txtCLCB.Value = DicCLCB["CLCB"];
                                        
                    //各种公式金额取位
                    int iDecimalWSBJ = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
                    if (iDecimalWSBJ < 0) iDecimalWSBJ = 0;
                    else if (iDecimalWSBJ > 8) iDecimalWSBJ = 8;

                    // 材料基价通过表格钢件材料明细表取得，材料基价明细通过规格材料统一表取得，保证精度冲突小
                    txtWSJJM.Value = NumberUtils.RoundX(txtWSCLCB.Value, 6).ToString().Trim();
                    txtHSJJM.Value = NumberUtils.RoundX(txtCLCB.Value, 6).ToString().Trim();
                

                    // The unscaled costs go into the hidden fields at six decimals before the
                    // boxes are scaled by the unit ratio and rounded to the BJU002 places. For
                    // example, with ratio 1 and 5 places, a CLCB of 12.3456789 shows as 12.34568,
                    // while txtHSJJM holds "12.345679".
                    txtWSCLCB.Value = NumberUtils.RoundX(txtWSCLCB.Value * dblJLDWHSBL, iDecimalWSBJ);
                    txtCLCB.Value = NumberUtils.RoundX(txtCLCB.Value * dblJLDWHSBL, iDecimalWSBJ);
                }

                //根据调整元素判断优先级别 发布订货额外材料价格级别微调时会用到
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                // Reads values for factors of this price table with MXBH 'JZJ' and TJYS '1' from
                // XLXSJGBYZZ1, for the exact four keys; a missing row gives 0. JJ factors are
                // multiplied by the unit ratio and rounded to five places, and the others are
                // written as stored.
                SqlBuilder tSQLComm = new SqlBuilder(db);
                tSQLComm.Add("select XLXSTZYZ_YZID,isnull(XLXSJGBYZZ1_YZZ,0) as YZZ,XLXSTZYZ_JJFS from XLXSJGBYZ");
                tSQLComm.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
                tSQLComm.Add(" left join XLXSJGBYZZ1 on XLXSJGBYZZ1_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ1_YZID=XLXSTZYZ_YZID");
                tSQLComm.Add("                          and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID");
                tSQLComm.Add("                          and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID");
                tSQLComm.Add(" where XLXSJGBYZ_JGBID=:pJGBID and XLXSTZYZ_MXBH='JZJ'");
                tSQLComm.Add("   and XLXSTZYZ_TJYS='1'");
                tSQLComm.Add(" order by XLXSTZYZ_YZID");
                tSQLComm.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                tSQLComm.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                tSQLComm.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
                tSQLComm.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();
                tSQLComm.ParamByName("pDYDJID").Value = cbxDYDJ.SelectedValue.Trim();
                DataSet dsTemp = db.OpenDataSet(tSQLComm);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i< dsTemp.Tables[0].Rows.Count; i++)
                    {
                        if (dsTemp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                            PriceDetail.SetValueToCtls(dsTemp.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                                                    NumberUtils.RoundX(CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[i]["YZZ"].ToString()) * dblJLDWHSBL, 5),
                                                    this.divTZYZ.Controls);
                        else
                            PriceDetail.SetValueToCtls(dsTemp.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                                                       CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[i]["YZZ"].ToString()),
                                                       this.divTZYZ.Controls);
                    }
                }

                //非标优先级别7级：无规格价 调整元素 从线缆规格统一表获取
                List<AdjustFactorInfo> lstTZYZ = XLBJDUtils.GetPriceGroupProcessesSorted(txtJGBID.Value.Trim());
                // TJYS "4" values are fetched only when some factor of the price group has TJYS
                // "4". GetXXJGIDByXLGGID must return XXJGID and ZXJM for the spec. GetJGBYZZ4 then
                // gives values keyed by factor id, and JJ factors are scaled by the unit ratio as
                // above. These writes come after the TJYS '1' writes, so they win for any factor
                // present in both.
                bool blFlag = false;
                foreach (AdjustFactorInfo tzyzxx in lstTZYZ)
                {
                    if (tzyzxx.XLXSTZYZ_TJYS == "4")
                    {
                        blFlag = true;
                        break;
                    }
                }

                if (blFlag)
                {
                    Dictionary<string, string> dicXXJGIDZXJM = XLBJDUtils.GetXXJGIDByXLGGID(txtXLGGID.Text.Trim(), cbxXLXHID.SelectedValue.Trim());
                    Dictionary<string, double> dicYZZ4 = new Dictionary<string, double>();
                    dicYZZ4 = PriceDetail.GetJGBYZZ4(cbxXLXHID.SelectedValue.Trim(), cbxDYDJ.SelectedValue.Trim(),
                                                     dicXXJGIDZXJM["XXJGID"], CMISproConvert.StrToFloat(dicXXJGIDZXJM["ZXJM"]));
                    foreach (string YZID in dicYZZ4.Keys)
                    {
                        if (XLBJDUtils.GetYZXXByYZID(YZID).XLXSTZYZ_JJFS == "JJ")
                            PriceDetail.SetValueToCtls(YZID, NumberUtils.RoundX(dicYZZ4[YZID] * dblJLDWHSBL, 5), this.divTZYZ.Controls);
                        else
                            PriceDetail.SetValueToCtls(YZID, dicYZZ4[YZID], this.divTZYZ.Controls);
                    }
                }


                //非标优先级别8级：线缆尺重 调整元素
                tSQLComm.Clear();
                // TJYS '8' values come from XLXSJGBYZZ8, and the select depends on the unit. 吨 or
                // T takes the stored value; another unit in sJCJLDWList_Weg divides it by 1000;
                // any other unit multiplies it by CLZL from the material list and divides by 1000,
                // so 500 with CLZL 2 gives 1. These writes come last and take precedence.
                if (XLBJDUtils.sJCJLDWList_Weg.Contains(txtJLDW.Text.Trim().ToUpper()))
                {
                    if (txtJLDW.Text.Trim().Equals("吨") || txtJLDW.Text.Trim().ToUpper().Equals("T"))
                        tSQLComm.Add("select XLXSTZYZ_YZID,isnull(XLXSJGBYZZ8_YZZ,0) as YZZ from XLXSJGBYZ");
                    else
                        tSQLComm.Add("select XLXSTZYZ_YZID,isnull(XLXSJGBYZZ8_YZZ/1000,0) as YZZ from XLXSJGBYZ");
                }
                else
                    tSQLComm.Add("select XLXSTZYZ_YZID,isnull(XLXSJGBYZZ8_YZZ * XLXSCLQD_CLZL/1000,0) as YZZ from XLXSJGBYZ");
                tSQLComm.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
                tSQLComm.Add(" left join XLXSJGBYZZ8 on XLXSJGBYZZ8_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ8_YZID=XLXSTZYZ_YZID");
                tSQLComm.Add("                          and XLXSJGBYZZ8_XLXHID=:pXLXHID and XLXSJGBYZZ8_XLGGID=:pXLGGID");
                tSQLComm.Add("                          and XLXSJGBYZZ8_XLBZID=:pXLBZID and XLXSJGBYZZ8_DYDJID=:pDYDJID");
                tSQLComm.Add(" left join XLXSCLQD ON XLXSCLQD_XLXHID = XLXSJGBYZZ8_XLXHID AND XLXSCLQD_XLGGID = XLXSJGBYZZ8_XLGGID AND XLXSCLQD_XLBZID = XLXSJGBYZZ8_XLBZID AND XLXSCLQD_DYDJID = XLXSJGBYZZ8_DYDJID ");
                tSQLComm.Add(" where XLXSJGBYZ_JGBID=:pJGBID and XLXSTZYZ_MXBH='JZJ'");
                tSQLComm.Add("   and XLXSTZYZ_TJYS='8'");
                tSQLComm.Add(" order by XLXSTZYZ_YZID");
                tSQLComm.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                tSQLComm.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                tSQLComm.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
                tSQLComm.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();
                tSQLComm.ParamByName("pDYDJID").Value = cbxDYDJ.SelectedValue.Trim();
                dsTemp = db.OpenDataSet(tSQLComm);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                    {
                        PriceDetail.SetValueToCtls(dsTemp.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                                                    CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[i]["YZZ"].ToString()),
                                                   this.divTZYZ.Controls);
                    }
                }

                // For a unit that is neither a length unit nor in sJCJLDWList_Weg, factor boxes
                // JZ01 to JZ10 are set to 0, after all the lookups above.
                if (!txtJLDW.Text.Trim().ToUpper().Equals("M")
                    && !txtJLDW.Text.Trim().ToUpper().Equals("KM")
                    && !txtJLDW.Text.Trim().ToUpper().Equals("米")
                    && !txtJLDW.Text.Trim().ToUpper().Equals("千米")
                    && !XLBJDUtils.sJCJLDWList_Weg.Contains(txtJLDW.Text.Trim().ToUpper()))
                {
                    PriceDetail.SetValueToCtls("JZ01", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ02", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ03", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ04", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ05", 0, this.divTZYZ.Controls);

                    PriceDetail.SetValueToCtls("JZ06", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ07", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ08", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ09", 0, this.divTZYZ.Controls);
                    PriceDetail.SetValueToCtls("JZ10", 0, this.divTZYZ.Controls);
                }

                // Prices are recomputed only after every cost and factor box holds its new value.
                _txt_TextChanged(null, null);

            }
            else
            {
                // With JJLY "D", any costs and prices already entered are kept.
                if (!PageParam.GetRTrimString("JJLY").Equals("D"))
                {
                    txtWSCLCB.Value = 0;
                    txtCLCB.Value = 0;
                    txtWSJJM.Value = "0";
                    txtHSJJM.Value = "0";
                    txtCPJJ.Value = 0;
                    txtWSCPJJ.Value = 0;
                    txtWSBJM.Value = "0";
                    txtHSBJM.Value = "0";
                }
            }
        }

        /// <summary>
        /// 创建价格组成栏目控件
        /// </summary>
        /// <param name="tSession"></param>
        /// <param name="divTop"></param>
        /// <param name="bNeedMRZ">是否需要获取默认值</param>
        public void CreateTZYZMaster(CMISproSession tSession, HtmlGenericControl divTop, bool bNeedMRZ)
        {
            // Builds the factor grid as a table with two factors per row, each made of a caption,
            // a number box and a unit suffix cell. The factors are those with MXBH 'JZJ' linked to
            // the price table through XLXSJGBYZ, in XSXH order, and the table id is read from the
            // XLXSJGBMX_JGBID page parameter. Five factors give Floor(5/2) = 2 paired rows plus
            // one single row; with no factors, nothing is added to divTop.
            Table tbl = new Table();
            tbl.ID = "TblJYD";
            tbl.HorizontalAlign = HorizontalAlign.Left;
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQLComm = new SqlBuilder(db);
            tSQLComm.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, isnull(XLXSJGBYZZ_YZZ,0) as XLXSJGBYZZ_YZZ, XLXSTZYZ_JJFS, XLXSTZYZ_TJYS from XLXSTZYZ ");
            tSQLComm.Add(" left join XLXSJGBYZZ on XLXSJGBYZZ_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ_YZID=XLXSTZYZ_YZID" );
            tSQLComm.Add(" where XLXSTZYZ_MXBH='JZJ'");
            tSQLComm.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID)");
            tSQLComm.Add(" order by XLXSTZYZ_XSXH");
            tSQLComm.ParamByName("pJGBID").Value = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            DataSet DS = db.OpenDataSet(tSQLComm);

            if (DS.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < Math.Floor((double)DS.Tables[0].Rows.Count / 2); i++)
                {
                    TableRow tr = new TableRow();
                    tr.Height = Unit.Pixel(35);
                    string YZID = DS.Tables[0].Rows[2 * i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string YZMC = DS.Tables[0].Rows[2 * i]["XLXSTZYZ_YZMC"].ToString().Trim();
                    double YZZ = CMISproConvert.StrToFloat(DS.Tables[0].Rows[2 * i]["XLXSJGBYZZ_YZZ"].ToString());
                    string JJFS = DS.Tables[0].Rows[2 * i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    string TJYS = DS.Tables[0].Rows[2 * i]["XLXSTZYZ_TJYS"].ToString().Trim();

                    TableCell tblC1 = new TableCell();
                    tblC1.Style.Add(HtmlTextWriterStyle.Width, "90px");
                    tblC1.HorizontalAlign = HorizontalAlign.Right;
                    tblC1.Text = YZMC.Trim() + "：";
                    tr.Cells.Add(tblC1);

                    TableCell tblC2 = new TableCell();
                    tblC2.HorizontalAlign = HorizontalAlign.Center;
                    // Each box gets the ID "txt_" plus the factor id, and carries NAME and TJYS
                    // attributes that JGBBTYZIsZero reads. JJ boxes use the BJU002 places clamped
                    // to 0..8; others use JGBYZZDecimal. Defaults are filled only when bNeedMRZ is
                    // true, and AutoPostBack sends each change to _txt_TextChanged.
                    gtNumTextBox txt = new gtNumTextBox();
                    txt.Width = Unit.Pixel(80);
                    txt.ID = string.Format("txt_{0}", YZID);
                    if (JJFS.Equals("JJ"))
                        txt.DecimalPlaces = Math.Min(8, Math.Max(0, string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"))));
                    else
                        txt.DecimalPlaces = XLBJDUtils.JGBYZZDecimal;
                    txt.Attributes.Add("NAME", YZID);
                    txt.Attributes.Add("TJYS", TJYS);
                    if (bNeedMRZ) txt.Value = YZZ;
                    txt.TextChanged += new EventHandler(_txt_TextChanged);
                    txt.AutoPostBack = true;
                    tblC2.Controls.Add(txt);
                    tblC2.HorizontalAlign = HorizontalAlign.Center;
                    tr.Controls.Add(tblC2);

                    TableCell tblC5 = new TableCell();
                    tblC5.Style.Add(HtmlTextWriterStyle.Width, "110px");
                    tblC5.HorizontalAlign = HorizontalAlign.Left;
                    // The suffix is "(元)" for JJ factors, "(%)" for JD, KD and SX, and empty for
                    // any other JJFS.
                    if (JJFS.Equals("JJ"))
                        tblC5.Text = "(元)";
                    else if (JJFS.Equals("JD") || JJFS.Equals("KD") || JJFS.Equals("SX"))
                        tblC5.Text = "(%)";
                    tr.Cells.Add(tblC5);


                    // The second factor of the pair is built the same way as the first.
                    string YZID2 = DS.Tables[0].Rows[2 * i + 1]["XLXSTZYZ_YZID"].ToString().Trim();
                    string YZMC2 = DS.Tables[0].Rows[2 * i + 1]["XLXSTZYZ_YZMC"].ToString().Trim();
                    double YZZ2 = CMISproConvert.StrToFloat(DS.Tables[0].Rows[2 * i + 1]["XLXSJGBYZZ_YZZ"].ToString());
                    string JJFS2 = DS.Tables[0].Rows[2 * i + 1]["XLXSTZYZ_JJFS"].ToString().Trim();
                    string TJYS2 = DS.Tables[0].Rows[2 * i + 1]["XLXSTZYZ_TJYS"].ToString().Trim();

                    TableCell tblC3 = new TableCell();
                    tblC3.Style.Add(HtmlTextWriterStyle.Width, "98px");
                    tblC3.HorizontalAlign = HorizontalAlign.Right;
                    tblC3.Text = YZMC2.Trim() + "：";
                    tr.Cells.Add(tblC3);

                    TableCell tblC4 = new TableCell();
                    tblC4.HorizontalAlign = HorizontalAlign.Center;
                    gtNumTextBox txt2 = new gtNumTextBox();
                    txt2.Width = Unit.Pixel(80);
                    txt2.ID = string.Format("txt_{0}", YZID2);
                    if (JJFS2.Equals("JJ"))
                        txt2.DecimalPlaces = Math.Min(8, Math.Max(0, string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"))));
                    else
                        txt2.DecimalPlaces = XLBJDUtils.JGBYZZDecimal;
                    txt2.Attributes.Add("NAME", YZID2);
                    txt2.Attributes.Add("TJYS", TJYS2);
                    if (bNeedMRZ) txt2.Value = YZZ2;
                    txt2.TextChanged += new EventHandler(_txt_TextChanged);
                    txt2.AutoPostBack = true;
                    tblC4.Controls.Add(txt2);
                    tblC4.HorizontalAlign = HorizontalAlign.Center;
                    tr.Controls.Add(tblC4);

                    TableCell tblC6 = new TableCell();
                    tblC6.Style.Add(HtmlTextWriterStyle.Width, "20px");
                    tblC6.HorizontalAlign = HorizontalAlign.Left;
                    if (JJFS2.Equals("JJ"))
                        tblC6.Text = "(元)";
                    else if (JJFS2.Equals("JD") || JJFS2.Equals("KD") || JJFS2.Equals("SX"))
                        tblC6.Text = "(%)";
                    tr.Cells.Add(tblC6);

                    tbl.Rows.Add(tr);
                }

                // An odd factor count leaves the last factor in a row of its own.
                if (DS.Tables[0].Rows.Count % 2 != 0)
                {
                    string YZID = DS.Tables[0].Rows[DS.Tables[0].Rows.Count - 1]["XLXSTZYZ_YZID"].ToString().Trim();
                    string YZMC = DS.Tables[0].Rows[DS.Tables[0].Rows.Count - 1]["XLXSTZYZ_YZMC"].ToString().Trim();
                    double YZZ = CMISproConvert.StrToFloat(DS.Tables[0].Rows[DS.Tables[0].Rows.Count - 1]["XLXSJGBYZZ_YZZ"].ToString());
                    string JJFS = DS.Tables[0].Rows[DS.Tables[0].Rows.Count - 1]["XLXSTZYZ_JJFS"].ToString().Trim();
                    string TJYS = DS.Tables[0].Rows[DS.Tables[0].Rows.Count - 1]["XLXSTZYZ_TJYS"].ToString().Trim();

                    TableRow tr = new TableRow();
                    tr.Height = Unit.Pixel(35);
                    TableCell tblC1 = new TableCell();
                    tblC1.Style.Add(HtmlTextWriterStyle.Width, "90px");
                    tblC1.HorizontalAlign = HorizontalAlign.Right;
                    tblC1.Text = YZMC.Trim() + "：";
                    tr.Cells.Add(tblC1);

                    TableCell tblC2 = new TableCell();
                    tblC2.HorizontalAlign = HorizontalAlign.Center;
                    gtNumTextBox txt = new gtNumTextBox();
                    txt.Width = Unit.Pixel(80);
                    txt.ID = string.Format("txt_{0}", YZID);
                    if (JJFS.Equals("JJ"))
                        txt.DecimalPlaces = Math.Min(8, Math.Max(0, string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"))));
                    else
                        txt.DecimalPlaces = XLBJDUtils.JGBYZZDecimal;
                    txt.Attributes.Add("NAME", YZID);
                    txt.Attributes.Add("TJYS", TJYS );
                    if (bNeedMRZ) txt.Value = YZZ;
                    txt.TextChanged += new EventHandler(_txt_TextChanged);
                    txt.AutoPostBack = true;
                    tblC2.Controls.Add(txt);
                    tblC2.HorizontalAlign = HorizontalAlign.Center;
                    tr.Controls.Add(tblC2);

                    TableCell tblC5 = new TableCell();
                    tblC5.Style.Add(HtmlTextWriterStyle.Width, "84px");
                    tblC5.HorizontalAlign = HorizontalAlign.Left;
                    if (JJFS.Equals("JJ"))
                        tblC5.Text = "(元)";
                    else if (JJFS.Equals("JD") || JJFS.Equals("KD") || JJFS.Equals("SX"))
                        tblC5.Text = "(%)";
                    tr.Cells.Add(tblC5);

                    tbl.Rows.Add(tr);
                }

                divTop.Controls.Add(tbl);
            }
        }

        /// <summary>
        /// 调整元素值改变，此事件处理程序为所有调整元素共用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _txt_TextChanged(object sender, EventArgs e)
        {
            // Recomputes both prices from the costs and the current factor boxes. First, each
            // factor id is added to a comma-terminated list chosen by its JJFS. dicYZ_TJYZID
            // collects, under each TJYZID, the comma-terminated ids that share it. getTZYZZ
            // receives that map together with the grid and fills dicValueList.
            string YZID_JDID = "", YZID_KDID = "", YZID_JJID = "", YZID_SXID = "";
            Dictionary<string, string> dicYZ_TJYZID = new Dictionary<string, string>();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQLComm = new SqlBuilder(db);

            List<AdjustFactorInfo> lstTZYZXX = XLBJDUtils.GetPriceGroupProcessesSorted(PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
            foreach (AdjustFactorInfo tzyz in lstTZYZXX)
            {
                //百分比
                if (tzyz.XLXSTZYZ_JJFS.Trim().Equals("JD"))
                {
                    YZID_JDID += tzyz.XLXSTZYZ_YZID.Trim() + ",";
                }
                else if (tzyz.XLXSTZYZ_JJFS.Trim().Equals("KD"))
                {
                    YZID_KDID += tzyz.XLXSTZYZ_YZID.Trim() + ",";
                }
                else if (tzyz.XLXSTZYZ_JJFS.Trim().Equals("JJ"))
                {
                    YZID_JJID += tzyz.XLXSTZYZ_YZID.Trim() + ",";
                }
                else if (tzyz.XLXSTZYZ_JJFS.Trim().Equals("SX"))
                {
                    YZID_SXID += tzyz.XLXSTZYZ_YZID.Trim() + ",";
                }
                string _YZID = tzyz.XLXSTZYZ_TJYZID.Trim();
                string _TZYZ = tzyz.XLXSTZYZ_YZID.Trim();
                if (dicYZ_TJYZID.ContainsKey(_YZID))
                {
                    dicYZ_TJYZID[_YZID]= dicYZ_TJYZID[_YZID].Trim()
                                       + _TZYZ + ",";
                }
                else
                {
                    dicYZ_TJYZID.Add(_YZID,
                                     _TZYZ + ","
                                     );
                }
            }

            int iDecimalWSBJ = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iDecimalWSBJ < 0) iDecimalWSBJ = 0;
            else if (iDecimalWSBJ > 8) iDecimalWSBJ = 8;

            // Each JD value v multiplies dPer by 1+v/100, each KD value divides dCut by 1-v/100,
            // and JJ values add to dAmount. SX divides dSX by 1-v/100 when v >= 0 and multiplies
            // it by 1+v/100 when v is negative. Example: JD 10, KD 20, SX -10 and JJ values 3 and
            // 2 give dPer 1.1, dCut 1.25, dSX 0.9 and dAmount 5.
            double dPer = 1, dCut = 1, dAmount = 0, dSX = 1;

            Dictionary<string, double> dicValueList = new Dictionary<string, double>();
            PriceDetail.getTZYZZ(this.divTZYZ.Controls, dicYZ_TJYZID, ref dicValueList);

            foreach (string YZID in dicValueList.Keys)
            {
                string _YZID = YZID;
                // The trailing comma stops JZ1 from matching inside JZ10's entry, because the list
                // "JZ10," does not contain "JZ1,".
                if (YZID_JDID.Contains(_YZID.Trim() + ","))
                {
                    dPer *= (1 + dicValueList[YZID] / 100);
                }
                else if (YZID_KDID.Contains(_YZID.Trim() + ","))
                {
                    dCut /= (1 - dicValueList[YZID] / 100);
                }
                else if (YZID_JJID.Contains(_YZID.Trim() + ","))
                {
                    dAmount += dicValueList[YZID];
                }
                else if (YZID_SXID.Contains(_YZID.Trim() + ","))
                {
                    if (dicValueList[YZID] >= 0)
                    {
                        dSX /= (1 - dicValueList[YZID] / 100);
                    }
                    else
                    {
                        dSX *= (1 + dicValueList[YZID] / 100);
                    }
                }
            }

            // Starts at 1 and becomes -1 when a required factor box is 0; the price lines below
            // use it to flip the sign.
            int iJGBTJYZYC = 1;
            Dictionary<string, string> dicJGBTJYZ = XLBJDInfo.GetJGBBTYZ(PageParam.GetRTrimString("XLXSJGBMX_JGBID"));//获取调整元素是否必填的项目
            JGBBTYZIsZero(divTZYZ.Controls, PageParam.GetRTrimString("XLXSJGBMX_JGBID"), dicJGBTJYZ, ref iJGBTJYZYC);//判断所有基础单价中的必填项目是否为0
            
            // A cost of zero or less gives a zero price. For length units, JJFirst_JGBYZ decides
            // whether dAmount is added to the cost before the factors or added at the end. For
            // cost 100 with the example factors (product 1.2375), that gives 129.9375 or 128.75.
            // For other units the price equals the cost and the hidden value is copied.
            if (txtWSCLCB.Value <= 0)
            {
                txtWSCPJJ.Value = 0;
                txtWSBJM.Value = "0";
            }
            else
            {
                if (txtJLDW.Text.Trim().ToUpper().Equals("M") || txtJLDW.Text.Trim().ToUpper().Equals("KM") || 
                    txtJLDW.Text.Trim().ToUpper().Equals("米") || txtJLDW.Text.Trim().ToUpper().Equals("千米"))
                {
                    if (XLBJDUtils.JJFirst_JGBYZ(PageParam.GetRTrimString("XLXSJGBMX_JGBID")))
                    {
                        txtWSCPJJ.Value = NumberUtils.RoundX((txtWSCLCB.Value + dAmount) * dPer * dCut * dSX , iDecimalWSBJ);
                        txtWSBJM.Value = NumberUtils.RoundX((CMISproConvert.StrToFloat(txtWSJJM.Value) + dAmount) * dPer * dCut * dSX, 6).ToString().Trim();
                    }
                    else
                    {
                        txtWSCPJJ.Value = NumberUtils.RoundX(txtWSCLCB.Value * dPer * dCut * dSX + dAmount, iDecimalWSBJ);
                        txtWSBJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtWSJJM.Value) * dPer * dCut * dSX + dAmount, 6).ToString().Trim();
                    }
                }
                else
                {
                    txtWSCPJJ.Value = txtWSCLCB.Value;
                    txtWSBJM.Value = txtWSJJM.Value;
                }
                // A required factor left at zero makes the price negative, for example 128.75
                // becomes -128.75, which DataLogicValid then rejects.
                if(iJGBTJYZYC == -1) txtWSCPJJ.Value = Math.Abs(txtWSCPJJ.Value) * iJGBTJYZYC; //判断所有基础单价中的必填项目是否为0
            }

            // Repeats the calculation for the taxed side, starting from txtCLCB and txtHSJJM.
            if (txtCLCB.Value <= 0)
            {
                txtCPJJ.Value = 0;
                txtHSBJM.Value = "0";
            }
            else
            {
                if (txtJLDW.Text.Trim().ToUpper().Equals("M") || txtJLDW.Text.Trim().ToUpper().Equals("KM") 
                    || txtJLDW.Text.Trim().ToUpper().Equals("米") || txtJLDW.Text.Trim().ToUpper().Equals("千米"))
                {
                    if (XLBJDUtils.JJFirst_JGBYZ(PageParam.GetRTrimString("XLXSJGBMX_JGBID")))
                    {
                        txtCPJJ.Value = NumberUtils.RoundX((txtCLCB.Value + dAmount) * dPer * dCut * dSX , iDecimalWSBJ); 
                        txtHSBJM.Value = NumberUtils.RoundX((CMISproConvert.StrToFloat(txtHSJJM.Value) + dAmount) * dPer * dCut * dSX , 6).ToString().Trim();
                    }
                    else
                    {
                        txtCPJJ.Value = NumberUtils.RoundX(txtCLCB.Value * dPer * dCut * dSX + dAmount, iDecimalWSBJ);
                        txtHSBJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtHSJJM.Value) * dPer * dCut * dSX + dAmount, 6).ToString().Trim();
                    }
                }
                else
                {
                    txtCPJJ.Value = txtCLCB.Value;
                    txtHSBJM.Value = txtHSJJM.Value;
                }
                if (iJGBTJYZYC == -1) txtCPJJ.Value = Math.Abs(txtCPJJ.Value) * iJGBTJYZYC;//判断所有基础单价中的必填项目是否为0
            }

            //按设定税率由含税价重新计算无税价格
            PriceTableRecord JGBEntity = XLBJDUtils.GetPriceRecordById(PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
            // Applies only when AdjustRule is "1", ReferenceSource "A", QuoteSource "J" and
            // UnsetPriceSource "2". The untaxed cost, price and hidden values are then overwritten
            // with the taxed ones times (1 - MakeQuantity/100). For example, with MakeQuantity
            // "13", a taxed price of 200 gives 174.
            if (JGBEntity.AdjustRule == "1" && JGBEntity.ReferenceSource=="A" && JGBEntity.QuoteSource=="J" && JGBEntity.UnsetPriceSource == "2")
            {
                double dTax = CMISproConvert.StrToFloat(JGBEntity.MakeQuantity, 0);
                txtWSCLCB.Value = NumberUtils.RoundX(txtCLCB.Value * (1 - dTax/100), iDecimalWSBJ);
                txtWSCPJJ.Value = NumberUtils.RoundX(txtCPJJ.Value * (1 - dTax/100), iDecimalWSBJ);
                txtWSJJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtHSJJM.Value) * (1 - dTax/100), 6).ToString().Trim();
                txtWSBJM.Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(txtHSBJM.Value) * (1 - dTax / 100), 6).ToString().Trim();
            }

            // Reapplies the control state to the factor boxes after their values have changed.
            PriceDetail.SetControlStateBySt(ControlState, this.divTZYZ.Controls);
        }

        //无税基价追溯
        protected void btnWSCLCB_Click(object sender, EventArgs e)
        {
            // Opens the untaxed base-price trace dialog, but only if the material list for the
            // four keys has usage columns with a non-blank CLQDL and materials with a non-blank
            // BJHQ; otherwise a message is shown. NeedBasePriceAllocation picks
            // XLJGB_CLJGTZInfo.aspx, keyed by XH, or XLJGB_JJZS.aspx, keyed by the four keys.
            // JGBID is passed empty when JJLY is "D".
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQLComm = new SqlBuilder(db);
            tSQLComm.Clear();
            tSQLComm.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX");
            tSQLComm.Add(" from XLJGCZBLM");
            tSQLComm.Add(" left join XLXSCLQD on XLXSCLQD_JGCZBID=XLJGCZBLM_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID " );
            tSQLComm.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            tSQLComm.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
            tSQLComm.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            tSQLComm.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' ' and isnull(XLXSBJCL_BJHQ,' ') <>' ' ");
            tSQLComm.Add(" order by XLJGCZBLM_CLQDL");
            tSQLComm.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            tSQLComm.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            tSQLComm.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();
            tSQLComm.ParamByName("pDYDJID").Value = cbxDYDJ.SelectedValue.Trim();
            DataSet DS = db.OpenDataSet(tSQLComm);
            if (DS.Tables[0].Rows.Count > 0)
            {
                TPageParams dlgParam = new TPageParams();
                dlgParam.CallAction = BraraRia.N_MISPRO.TPageCallAction.Dialog;
                if(MaterialMarketPriceList.NeedBasePriceAllocation())
                {
                    dlgParam.UrlPath = "XLJGB_CLJGTZInfo.aspx";
                    dlgParam.AddString("XH", txtXH.Value.ToString ().Trim ());
                }
                else
                {
                    dlgParam.UrlPath = "XLJGB_JJZS.aspx";
                    dlgParam.AddString("XLXHID", cbxXLXHID.SelectedValue.Trim());
                    dlgParam.AddString("XLGGID", txtXLGGID.Text.Trim());
                    dlgParam.AddString("XLBZID", cbxST.SelectedValue.Trim());
                    dlgParam.AddString("DYDJID", cbxDYDJ.SelectedValue);
                }
                dlgParam.Title = "无税基价追溯";
                if (PageParam.GetRTrimString("JJLY").Equals("D")) dlgParam.AddString("JGBID", "");
                else dlgParam.AddString("JGBID", txtJGBID.Value.Trim());
                dlgParam.AddString("HSBZ", "N");
                OpenDialog(dlgParam);
            }
            else
            {
                ShowMessage("未找到所属尺重表的材料用量栏目或材料用量栏目材料无效！");
            }
        }

        //含税基价追溯
        protected void btnCLCB_Click(object sender, EventArgs e)
        {
            // Same checks and dialog as btnWSCLCB_Click, except for the title and HSBZ "Y" in
            // place of "N".
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQLComm = new SqlBuilder(db);
            tSQLComm.Clear();
            tSQLComm.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX");
            tSQLComm.Add(" from XLJGCZBLM");
            tSQLComm.Add(" left join XLXSCLQD on XLXSCLQD_JGCZBID=XLJGCZBLM_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID " );
            tSQLComm.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            tSQLComm.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
            tSQLComm.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            tSQLComm.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' '  and isnull(XLXSBJCL_BJHQ,' ') <>' ' ");
            tSQLComm.Add(" order by XLJGCZBLM_CLQDL");
            tSQLComm.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            tSQLComm.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            tSQLComm.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();
            tSQLComm.ParamByName("pDYDJID").Value = cbxDYDJ.SelectedValue.Trim();
            DataSet DS = db.OpenDataSet(tSQLComm);
            if (DS.Tables[0].Rows.Count > 0)
            {
                TPageParams dlgParam = new TPageParams();
                dlgParam.CallAction = BraraRia.N_MISPRO.TPageCallAction.Dialog;
                if (MaterialMarketPriceList.NeedBasePriceAllocation())
                {
                    dlgParam.UrlPath = "XLJGB_CLJGTZInfo.aspx";
                    dlgParam.AddString("XH", txtXH.Value.ToString().Trim());
                }
                else
                {
                    dlgParam.UrlPath = "XLJGB_JJZS.aspx";
                    dlgParam.AddString("XLXHID", cbxXLXHID.SelectedValue.Trim());
                    dlgParam.AddString("XLGGID", txtXLGGID.Text.Trim());
                    dlgParam.AddString("XLBZID", cbxST.SelectedValue.Trim());
                    dlgParam.AddString("DYDJID", cbxDYDJ.SelectedValue);
                }
                dlgParam.Title = "含税基价追溯";
                if (PageParam.GetRTrimString("JJLY").Equals("D")) dlgParam.AddString("JGBID", "");
                else dlgParam.AddString("JGBID", txtJGBID.Value.Trim());
                dlgParam.AddString("HSBZ", "Y");
                OpenDialog(dlgParam);
            }
            else
            {
                ShowMessage("未找到所属尺重表的材料用量栏目或材料用量栏目材料无效！");
            }
        }
        
        /// <summary>
        /// A hand-entered untaxed cost becomes the new six-decimal hidden base before prices are
        /// recomputed, so later factor edits start from it.
        /// </summary>
        public void txtWSCLCB_OnTextChanged(object sender, EventArgs e)
        {
            txtWSJJM.Value = NumberUtils.RoundX(txtWSCLCB.Value, 6).ToString().Trim();
            _txt_TextChanged(null, null);
        }

        /// <summary>
        /// Taxed counterpart of txtWSCLCB_OnTextChanged, feeding txtHSJJM before recomputing.
        /// </summary>
        public void txtCLCB_OnTextChanged(object sender, EventArgs e)
        {
            txtHSJJM.Value = NumberUtils.RoundX(txtCLCB.Value, 6).ToString().Trim();
            _txt_TextChanged(null, null);
        }

        /// <summary>
        /// A hand-entered untaxed price is copied into the cost box and both hidden values without
        /// recomputing. The next factor change therefore applies the factors on top of this price
        /// as though it were the cost.
        /// </summary>
        public void txtWSCPJJ_TextChanged(object sender, EventArgs e)
        {
            txtWSBJM.Value = NumberUtils.RoundX(txtWSCPJJ.Value, 6).ToString().Trim();
            txtWSCLCB.Value = txtWSCPJJ.Value;
            txtWSJJM.Value = NumberUtils.RoundX(txtWSCLCB.Value, 6).ToString().Trim();
        }

        /// <summary>
        /// Taxed counterpart of txtWSCPJJ_TextChanged, copying txtCPJJ into txtCLCB and the two
        /// taxed hidden values.
        /// </summary>
        public void txtCPJJ_TextChanged(object sender, EventArgs e)
        {
            txtHSBJM.Value = NumberUtils.RoundX(txtCPJJ.Value, 6).ToString().Trim();
            txtCLCB.Value = txtCPJJ.Value;
            txtHSJJM.Value = NumberUtils.RoundX(txtCLCB.Value, 6).ToString().Trim();
        }

        /// <summary>
        /// When Bord contains "PB", only a message is shown. Otherwise "P" is written into the
        /// opener's control whose client id arrived as txtTypeClientID, and this dialog closes.
        /// </summary>
        protected void btnPrevious_Click(object sender, EventArgs e)
        {
            if (PageParam.GetRTrimString("Bord").Contains("PB"))
            {
                ShowMessage("当前记录为第一条！");
            }
            else
            {
                DialogOperationScript s = new DialogOperationScript(this);
                s.SetOwnerControlValue(PageParam.GetRTrimString("txtTypeClientID"), "P");
                s.CloseSelf();
                s.Execute();
            }

        }

        /// <summary>
        /// Mirror of btnPrevious_Click: "NB" in Bord only shows a message; otherwise "N" is written
        /// to the same opener control and the dialog closes.
        /// </summary>
        protected void btnNEXT_Click(object sender, EventArgs e)
        {
            if (PageParam.GetRTrimString("Bord").Contains("NB"))
            {
                ShowMessage("当前记录为最后一条！");
            }
            else
            {
                DialogOperationScript s = new DialogOperationScript(this);
                s.SetOwnerControlValue(PageParam.GetRTrimString("txtTypeClientID"), "N");
                s.CloseSelf();
                s.Execute();
            }
        }
    }
}

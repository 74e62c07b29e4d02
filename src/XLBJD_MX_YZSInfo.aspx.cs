/*
 * Serves a dialog for batch price adjustment on a cable sales quote and hands the user's choices
 * back to the window that opened it. Page_Load turns off every master toolbar button and, on first
 * load only, InitControl fills the scope list, hides the quote up/down float options the
 * configuration does not offer, and shows one factor row per factor found for the quote category,
 * up to 20. Each row's checkbox handler enables its value box and fills it with a default from
 * GetDefYZZ, and each WG/FWG checkbox pair clears its partner. btnOK_Click validates the choices
 * against one another and against each factor's stored minimum and maximum. It then packs the
 * checked rows into one string, writes all results into owner-window controls whose ids come from
 * page parameters, clicks the owner's refresh button and closes the dialog.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS.Tools;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.UserControl;
using BraraRia.N_MISPRO.UI;
using BraraRia.N_MISPRO.Function;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Organization;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_MX_YZSInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        /// <summary>
        /// Hides the base Master with a typed view of Page.Master; the cast throws if the page runs
        /// under a master of any other type.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {

            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }
        /// <summary>
        /// Empty record passed to the base class as CurEntity; nothing in this file reads or fills
        /// it.
        /// </summary>
        ErpTableRecord entity = new ErpTableRecord();
        /// <summary>
        /// Runs on every request, postbacks included, so the buttons are switched off and InitPage
        /// runs each time. InitControl runs only on the first request; on postbacks, row
        /// visibility, captions and factor ids depend on control state carried over from that first
        /// render.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and name are set before InitPage is called further down, so the base class
            // sees them.
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";
            this.CurMaster = Master;
            this.CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            // All nine master toolbar buttons are disabled, so the page's own btnOK and btnQX
            // handlers are the only way to finish or leave the dialog.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 按钮权限
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            
        }

        /// <summary>
        /// Builds the dialog from page parameters and the database. It covers the scope list, the
        /// up/down float options, the 20 factor rows and the float formula captions. Call it only
        /// on the first load: it clears and re-adds the scope items and overwrites checkbox states
        /// with database defaults.
        /// </summary>
        private void InitControl()
        {
            cbxTJFW.ClearItems();
            // "Checked records" (value N) is offered only when the PLSZAll parameter is exactly
            // "N" after the right-trim; "Whole quote" (value Y) is always offered.
            if (PageParam.GetRTrimString("PLSZAll").Equals("N")) cbxTJFW.Items.Add(new ListItem("勾选记录", "N"));
            cbxTJFW.Items.Add(new ListItem("整单记录", "Y"));
            // With a single item it is preselected; with two, nothing is selected here, and
            // btnOK_Click refuses an empty scope value.
            if (cbxTJFW.ItemsCount == 1) cbxTJFW.SelectedIndex = 0;

            // Option codes are matched together with their surrounding commas, so a code is found
            // only when the returned string wraps every entry in commas; e.g. ",BJXF,BJSF," shows
            // both options.
            string sTJKXX = XLBJDUtils.GetPLTJKXX();       //批量调价可选项
            if (!sTJKXX.Contains(",BJXF,"))
            {
                chkBJXF.Style["display"] = "none";
                txtBJXFYZZ.Style["display"] = "none";
                lblBJXFYZZ.Style["display"] = "none";
            }
            if (!sTJKXX.Contains(",BJSF,"))
            {
                chkBJSF.Style["display"] = "none";
                txtBJSFYZZ.Style["display"] = "none";
                lblBJSFYZZ.Style["display"] = "none";
            }
            // The two shared rows are hidden only when neither float option is offered.
            if (!sTJKXX.Contains(",BJXF,") && !sTJKXX.Contains(",BJSF,"))
            {
                tr1.Style["display"] = "none";
                tr2.Style["display"] = "none";
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sbSQL = new SqlBuilder(db);

            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sYZWPID = PageParam.GetRTrimString("YZWPIDList");
            string sReadonlyYZX = PageParam.GetRTrimString("ReadOnlyYZ");
            string sZDWPID = PageParam.GetRTrimString("ZDWPIDList");
            string sWPID = PageParam.GetRTrimString("WPID");
            // Falls back to "表价" when the JGBBJBM parameter is empty; the value becomes the
            // caption suffix of each row's chkYBJ checkbox.
            string sJGBBJBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM")) ? "表价" : PageParam.GetRTrimString("JGBBJBM");
            string[] aryYZ = sReadonlyYZX.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] aryZDWP = sZDWPID.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            // All 20 factor rows start hidden. The loop below shows one row per returned factor,
            // in query order, up to 20. Result row i drives the controls with suffix i padded to two digits,
            // so row 1 uses "01".
            trYZZ01.Style["display"] = "none"; trYZZ02.Style["display"] = "none"; trYZZ03.Style["display"] = "none";
            trYZZ04.Style["display"] = "none"; trYZZ05.Style["display"] = "none"; trYZZ06.Style["display"] = "none";
            trYZZ07.Style["display"] = "none"; trYZZ08.Style["display"] = "none"; trYZZ09.Style["display"] = "none";
            trYZZ10.Style["display"] = "none"; trYZZ11.Style["display"] = "none"; trYZZ12.Style["display"] = "none";
            trYZZ13.Style["display"] = "none"; trYZZ14.Style["display"] = "none"; trYZZ15.Style["display"] = "none";
            trYZZ16.Style["display"] = "none"; trYZZ17.Style["display"] = "none"; trYZZ18.Style["display"] = "none";
            trYZZ19.Style["display"] = "none"; trYZZ20.Style["display"] = "none";
            sbSQL.Clear();
            // Reads the factors linked to the quote category BJFLID together with their 'BJD'
            // settings. A setting is kept only when TJYS is blank, TJMDID is 0 and BCYTJ is not
            // 'Y'. Because those conditions test joined columns, a factor with no matching
            // XLXSTZYZ row fails TJMDID=0 and is dropped despite the left join.
            sbSQL.Add("select XLXSBJFLYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MRTJFW,XLXSTZYZ_JJFS,isnull(XLXSTZYZ_BCYTJ,'N') as XLXSTZYZ_BCYTJ from XLXSBJFLYZ");
            sbSQL.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID");
            sbSQL.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID");
            sbSQL.Add("   and isnull(XLXSTZYZ_TJYS,' ') = ' ' and XLXSTZYZ_TJMDID=0 and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y'");
            sbSQL.Add(" and (isnull(XLXSTZYZ_YZZZD, 'N')='N' or    ");
            // A factor marked YZZZD='Y' is kept only if its ZDWPIDLIST is non-blank and does not
            // contain the current WPID. The list is wrapped in commas and matched against
            // "%,WPID,%": list "12,35" becomes ",12,35,", so WPID 35 excludes the factor while
            // WPID 3 does not.
            sbSQL.Add("                       ( isnull(XLXSTZYZ_YZZZD, 'N')='Y' and isnull(XLXSTZYZ_ZDWPIDLIST,' ')<>' ' and ','||rtrim(isnull(XLXSTZYZ_ZDWPIDLIST,' '))||',' not like :pCurWPID )  ");
            sbSQL.Add("       )   ");
            // The order decides which factor lands on row 01: display order first, then factor id
            // as the tie-breaker.
            sbSQL.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            sbSQL.ParamByName("pBJFLID").Value = sBJFLID;
            sbSQL.ParamByName("pCurWPID").Value = "%," + sWPID + ",%";
            var ds = db.OpenDataSet(sbSQL);
            // Row i of the result fills the controls with suffix i; any factors past the 20th are
            // not shown.
            for (int iRow = 1; iRow <= ds.Tables[0].Rows.Count && iRow <= 20; iRow++)
            {
                string sYZID = ds.Tables[0].Rows[iRow - 1]["XLXSBJFLYZ_YZID"].ToString().Trim();
                string sYZMC = ds.Tables[0].Rows[iRow - 1]["XLXSTZYZ_YZMC"].ToString().Trim();
                string sYZJJFS = ds.Tables[0].Rows[iRow - 1]["XLXSTZYZ_JJFS"].ToString().Trim();
                string sYZMRLB = "," + ds.Tables[0].Rows[iRow - 1]["XLXSTZYZ_MRTJFW"].ToString().Trim() + ",";
                // Controls are looked up by name and cast directly, so each of the 20 suffixes
                // needs all eight controls present in the markup.
                gtCheckBox chkYZZ = (gtCheckBox)Master.ContentFormControl.FindControl("chkYZZ" + iRow.ToString().PadLeft(2, '0'));
                gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtYZZ" + iRow.ToString().PadLeft(2, '0'));
                gtLabel lblYZZ = (gtLabel)Master.ContentFormControl.FindControl("lblYZZ" + iRow.ToString().PadLeft(2, '0'));
                HiddenField txtYZID = (HiddenField)Master.ContentFormControl.FindControl("txtYZID" + iRow.ToString().PadLeft(2, '0'));
                HtmlTableRow trYZZ = (HtmlTableRow)Master.ContentFormControl.FindControl("trYZZ" + iRow.ToString().PadLeft(2, '0'));
                gtCheckBox chkYBJ = (gtCheckBox)Master.ContentFormControl.FindControl("chkYBJ" + iRow.ToString().PadLeft(2, '0'));
                gtCheckBox chkWG = (gtCheckBox)Master.ContentFormControl.FindControl("chkWG" + iRow.ToString().PadLeft(2, '0'));
                gtCheckBox chkFWG = (gtCheckBox)Master.ContentFormControl.FindControl("chkFWG" + iRow.ToString().PadLeft(2, '0'));
                trYZZ.Style["display"] = "block";
                // The hidden field keeps the factor id across postbacks; the row handlers pass it
                // to GetDefYZZ and btnOK_Click matches against it.
                txtYZID.Value = sYZID;
                chkYZZ.Text = sYZMC + "：";
                // The JJFS mode picks the unit: JD, KD, SX, DD, MD and MP show "%". JJ shows "元"
                // only when the factor's TJLX is "1". MX and DX keep no label but accept four
                // decimal places. Any other mode leaves the markup defaults untouched.
                if (sYZJJFS.Equals("JD") || sYZJJFS.Equals("KD") || sYZJJFS.Equals("SX") || sYZJJFS.Equals("DD") || sYZJJFS.Equals("MD") || sYZJJFS.Equals("MP"))
                {
                    lblYZZ.Text = "%";

                }
                else if (sYZJJFS.Equals("JJ"))
                {
                    if (XLBJDUtils.GetYZXXByYZID(sYZID).XLXSTZYZ_TJLX == "1") lblYZZ.Text = "元";
                }
                else if (sYZJJFS.Equals("MX") || sYZJJFS.Equals("DX"))
                {
                    txtYZZ.DecimalPlaces = 4;
                }
                // The value box stays disabled until the row's checkbox is ticked, which triggers
                // the matching chkYZZnn handler.
                txtYZZ.Enabled = false;
                // MRTJFW is wrapped in commas before matching, so "1,3" becomes ",1,3," and ticks
                // chkYBJ and chkFWG but not chkWG; "11" would match none of them.
                if (sYZMRLB.Contains(",1,")) chkYBJ.Checked = true;
                if (sYZMRLB.Contains(",2,")) chkWG.Checked = true;
                if (sYZMRLB.Contains(",3,")) chkFWG.Checked = true;
                chkYBJ.Text = "有" + sJGBBJBM;
            }
            // The float value boxes start disabled; chkBJXF_OnCheckedChanged and
            // chkBJSF_OnCheckedChanged enable them.
            txtBJXFYZZ.Enabled = false;
            txtBJSFYZZ.Enabled = false;
            // Only the caption text depends on these modes. Mode "UM" shows the multiply-by-(1+x)
            // formula for the up float, and any other value shows divide-by-(1-x). Mode "DD" shows
            // divide-by-(1+x) for the down float, and any other value shows multiply-by-(1-x).
            string sBJSFTJFS = XLBJDUtils.GetQuoteSummaryMode();       //报价上浮调价方式
            if (sBJSFTJFS.Equals("UM"))
                chkBJSF.Text = "报价上浮：新报价=原报价*(1+";
            else
                chkBJSF.Text = "报价上浮：新报价=原报价/(1-";
            string sBJXFTJFS = XLBJDUtils.GetQuoteDetailMode();      //报价下浮调价方式
            if (sBJXFTJFS.Equals("DD"))
                chkBJXF.Text = "报价下浮：新报价=原报价/(1+";
            else
                chkBJXF.Text = "报价下浮：新报价=原报价*(1-";
        }


        /// <summary>
        /// Returns the default value of one factor. The query finds the factor's 'BJD' setting and
        /// left-joins its stored value on the same JGBID and YZID. Only the first returned row is
        /// used, and 0 is returned when the query yields no rows.
        /// </summary>
        private double GetDefYZZ(string sYZID)
        {
            double dYZZ = 0.00d;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sbSQL = new SqlBuilder(db);
            sbSQL.Add("select XLXSBJDYZZ_YZZ from XLXSTZYZ");
            sbSQL.Add(" left join XLXSBJDYZZ on XLXSBJDYZZ_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ_YZID=XLXSTZYZ_YZID");
            sbSQL.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID ");
            sbSQL.ParamByName("pYZID").Value = sYZID;          
            var ds = db.OpenDataSet(sbSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                dYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZ_YZZ"].ToString().Trim());
            }
            return dYZZ;
        }

        /// <summary>
        /// Ticking enables the down-float box. Unticking resets it to 0 and disables it, so an
        /// unticked option passes 0 to the owner window from btnOK_Click.
        /// </summary>
        protected void chkBJXF_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkBJXF.Checked)
            {
                txtBJXFYZZ.Enabled = true;
            }
            else
            {
                txtBJXFYZZ.Value = 0;
                txtBJXFYZZ.Enabled = false;
            }
        }
        /// <summary>
        /// Same pattern for the up float: enable on tick, reset to 0 and disable on untick.
        /// </summary>
        protected void chkBJSF_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkBJSF.Checked)
            {
                txtBJSFYZZ.Enabled = true;
            }
            else 
            {
                txtBJSFYZZ.Value = 0;
                txtBJSFYZZ.Enabled = false;
            }
        }
        /// <summary>
        /// Ticking enables the row's box and reloads the default from GetDefYZZ, replacing anything
        /// typed before. Unticking resets it to 0 and disables it. Handlers 02 to 20 repeat this
        /// exactly for their own suffix.
        /// </summary>
        protected void chkYZZ01_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ01.Checked)
            {
                txtYZZ01.Enabled = true;
                txtYZZ01.Value = GetDefYZZ(txtYZID01.Value);
            }
            else
            {
                txtYZZ01.Value = 0;
                txtYZZ01.Enabled = false;
            }
        }
        protected void chkYZZ02_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ02.Checked)
            {
                txtYZZ02.Enabled = true;
                txtYZZ02.Value = GetDefYZZ(txtYZID02.Value);
            }
            else
            {
                txtYZZ02.Value = 0;
                txtYZZ02.Enabled = false;
            }
        }
        protected void chkYZZ03_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ03.Checked)
            {
                txtYZZ03.Enabled = true;
                txtYZZ03.Value = GetDefYZZ(txtYZID03.Value);
            }
            else
            {
                txtYZZ03.Value = 0;
                txtYZZ03.Enabled = false;
            }
        }
        protected void chkYZZ04_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ04.Checked)
            {
                txtYZZ04.Enabled = true;
                txtYZZ04.Value = GetDefYZZ(txtYZID04.Value);
            }
            else
            {
                txtYZZ04.Value = 0;
                txtYZZ04.Enabled = false;
            }
        }
        protected void chkYZZ05_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ05.Checked)
            {
                txtYZZ05.Enabled = true;
                txtYZZ05.Value = GetDefYZZ(txtYZID05.Value);
            }
            else
            {
                txtYZZ05.Value = 0;
                txtYZZ05.Enabled = false;
            }
        }
        protected void chkYZZ06_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ06.Checked)
            {
                txtYZZ06.Enabled = true;
                txtYZZ06.Value = GetDefYZZ(txtYZID06.Value);
            }
            else
            {
                txtYZZ06.Value = 0;
                txtYZZ06.Enabled = false;
            }
        }
        protected void chkYZZ07_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ07.Checked)
            {
                txtYZZ07.Enabled = true;
                txtYZZ07.Value = GetDefYZZ(txtYZID07.Value);
            }
            else
            {
                txtYZZ07.Value = 0;
                txtYZZ07.Enabled = false;
            }
        }
        protected void chkYZZ08_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ08.Checked)
            {
                txtYZZ08.Enabled = true;
                txtYZZ08.Value = GetDefYZZ(txtYZID08.Value);
            }
            else
            {
                txtYZZ08.Value = 0;
                txtYZZ08.Enabled = false;
            }
        }
        protected void chkYZZ09_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ09.Checked)
            {
                txtYZZ09.Enabled = true;
                txtYZZ09.Value = GetDefYZZ(txtYZID09.Value);
            }
            else
            {
                txtYZZ09.Value = 0;
                txtYZZ09.Enabled = false;
            }
        }
        protected void chkYZZ10_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ10.Checked)
            {
                txtYZZ10.Enabled = true;
                txtYZZ10.Value = GetDefYZZ(txtYZID10.Value);
            }
            else
            {
                txtYZZ10.Value = 0;
                txtYZZ10.Enabled = false;
            }
        }
        /// <summary>
        /// WG and FWG on the same row exclude each other: ticking one clears the other, while
        /// unticking leaves its partner as it is. Rows 01 to 20 each have this pair of handlers.
        /// </summary>
        protected void chkWG01_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG01.Checked) chkFWG01.Checked = false;
        }
        protected void chkWG02_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG02.Checked) chkFWG02.Checked = false;
        }
        protected void chkWG03_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG03.Checked) chkFWG03.Checked = false;
        }
        protected void chkWG04_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG04.Checked) chkFWG04.Checked = false;
        }
        protected void chkWG05_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG05.Checked) chkFWG05.Checked = false;
        }
        protected void chkWG06_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG06.Checked) chkFWG06.Checked = false;
        }
        protected void chkWG07_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG07.Checked) chkFWG07.Checked = false;
        }
        protected void chkWG08_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG08.Checked) chkFWG08.Checked = false;
        }
        protected void chkWG09_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG09.Checked) chkFWG09.Checked = false;
        }
        protected void chkWG10_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG10.Checked) chkFWG10.Checked = false;
        }
        /// <summary>
        /// Mirror of the WG handlers: ticking FWG on row 01 clears WG on row 01.
        /// </summary>
        protected void chkFWG01_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG01.Checked) chkWG01.Checked = false;
        }
        protected void chkFWG02_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG02.Checked) chkWG02.Checked = false;
        }
        protected void chkFWG03_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG03.Checked) chkWG03.Checked = false;
        }
        protected void chkFWG04_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG04.Checked) chkWG04.Checked = false;
        }
        protected void chkFWG05_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG05.Checked) chkWG05.Checked = false;
        }
        protected void chkFWG06_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG06.Checked) chkWG06.Checked = false;
        }
        protected void chkFWG07_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG07.Checked) chkWG07.Checked = false;
        }
        protected void chkFWG08_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG08.Checked) chkWG08.Checked = false;
        }
        protected void chkFWG09_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG09.Checked) chkWG09.Checked = false;
        }
        protected void chkFWG10_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG10.Checked) chkWG10.Checked = false;
        }
        /// <summary>
        /// Rows 11 to 20 follow the same enable, load-default and reset logic as rows 01 to 10.
        /// </summary>
        protected void chkYZZ11_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ11.Checked)
            {
                txtYZZ11.Enabled = true;
                txtYZZ11.Value = GetDefYZZ(txtYZID11.Value);
            }
            else
            {
                txtYZZ11.Value = 0;
                txtYZZ11.Enabled = false;
            }
        }
        protected void chkYZZ12_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ12.Checked)
            {
                txtYZZ12.Enabled = true;
                txtYZZ12.Value = GetDefYZZ(txtYZID12.Value);
            }
            else
            {
                txtYZZ12.Value = 0;
                txtYZZ12.Enabled = false;
            }
        }
        protected void chkYZZ13_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ13.Checked)
            {
                txtYZZ13.Enabled = true;
                txtYZZ13.Value = GetDefYZZ(txtYZID13.Value);
            }
            else
            {
                txtYZZ13.Value = 0;
                txtYZZ13.Enabled = false;
            }
        }
        protected void chkYZZ14_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ14.Checked)
            {
                txtYZZ14.Enabled = true;
                txtYZZ14.Value = GetDefYZZ(txtYZID14.Value);
            }
            else
            {
                txtYZZ14.Value = 0;
                txtYZZ14.Enabled = false;
            }
        }
        protected void chkYZZ15_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ15.Checked)
            {
                txtYZZ15.Enabled = true;
                txtYZZ15.Value = GetDefYZZ(txtYZID15.Value);
            }
            else
            {
                txtYZZ15.Value = 0;
                txtYZZ15.Enabled = false;
            }
        }
        protected void chkYZZ16_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ16.Checked)
            {
                txtYZZ16.Enabled = true;
                txtYZZ16.Value = GetDefYZZ(txtYZID16.Value);
            }
            else
            {
                txtYZZ16.Value = 0;
                txtYZZ16.Enabled = false;
            }
        }
        protected void chkYZZ17_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ17.Checked)
            {
                txtYZZ17.Enabled = true;
                txtYZZ17.Value = GetDefYZZ(txtYZID17.Value);
            }
            else
            {
                txtYZZ17.Value = 0;
                txtYZZ17.Enabled = false;
            }
        }
        protected void chkYZZ18_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ18.Checked)
            {
                txtYZZ18.Enabled = true;
                txtYZZ18.Value = GetDefYZZ(txtYZID18.Value);
            }
            else
            {
                txtYZZ18.Value = 0;
                txtYZZ18.Enabled = false;
            }
        }
        protected void chkYZZ19_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ19.Checked)
            {
                txtYZZ19.Enabled = true;
                txtYZZ19.Value = GetDefYZZ(txtYZID19.Value);
            }
            else
            {
                txtYZZ19.Value = 0;
                txtYZZ19.Enabled = false;
            }
        }
        protected void chkYZZ20_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkYZZ20.Checked)
            {
                txtYZZ20.Enabled = true;
                txtYZZ20.Value = GetDefYZZ(txtYZID20.Value);
            }
            else
            {
                txtYZZ20.Value = 0;
                txtYZZ20.Enabled = false;
            }
        }

        /// <summary>
        /// WG handlers for rows 11 to 20, same mutual clearing as rows 01 to 10.
        /// </summary>
        protected void chkWG11_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG11.Checked) chkFWG11.Checked = false;
        }
        protected void chkWG12_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG12.Checked) chkFWG12.Checked = false;
        }
        protected void chkWG13_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG13.Checked) chkFWG13.Checked = false;
        }
        protected void chkWG14_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG14.Checked) chkFWG14.Checked = false;
        }
        protected void chkWG15_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG15.Checked) chkFWG15.Checked = false;
        }
        protected void chkWG16_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG16.Checked) chkFWG16.Checked = false;
        }
        protected void chkWG17_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG17.Checked) chkFWG17.Checked = false;
        }
        protected void chkWG18_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG18.Checked) chkFWG18.Checked = false;
        }
        protected void chkWG19_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG19.Checked) chkFWG19.Checked = false;
        }
        protected void chkWG20_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkWG20.Checked) chkFWG20.Checked = false;
        }
        /// <summary>
        /// FWG handlers for rows 11 to 20, mirroring their WG partners.
        /// </summary>
        protected void chkFWG11_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG11.Checked) chkWG11.Checked = false;
        }
        protected void chkFWG12_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG12.Checked) chkWG12.Checked = false;
        }
        protected void chkFWG13_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG13.Checked) chkWG13.Checked = false;
        }
        protected void chkFWG14_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG14.Checked) chkWG14.Checked = false;
        }
        protected void chkFWG15_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG15.Checked) chkWG15.Checked = false;
        }
        protected void chkFWG16_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG16.Checked) chkWG16.Checked = false;
        }
        protected void chkFWG17_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG17.Checked) chkWG17.Checked = false;
        }
        protected void chkFWG18_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG18.Checked) chkWG18.Checked = false;
        }
        protected void chkFWG19_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG19.Checked) chkWG19.Checked = false;
        }
        protected void chkFWG20_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkFWG20.Checked) chkWG20.Checked = false;
        }
        /// <summary>
        /// Validates, then sends results to the owner window. The checks run in a fixed order:
        /// empty scope, both floats ticked, a float ticked together with any factor, float range,
        /// then each factor's min/max. The first failure shows a message and returns, so nothing is
        /// written back.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (cbxTJFW.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价范围--不允许为空！");
                return;
            }
            if (chkBJSF.Checked)
            {
                if (chkBJXF.Checked)
                {
                    ShowMessage("报价下浮和报价上浮不允许同时选中！");
                    return;
                }
            }
            bool bChecked = false;       //是否有调整选项
            // All 20 checkboxes are scanned, whether or not InitControl showed their row.
            for (int iRow = 1; iRow <= 20; iRow++)
            {
                gtCheckBox chkYZZ = (gtCheckBox)Master.ContentFormControl.FindControl("chkYZZ" + iRow.ToString().PadLeft(2, '0'));
                if (chkYZZ.Checked)
                {
                    bChecked = true;
                }
            }
            // Float adjustment and per-factor adjustment are exclusive: ticking either float
            // alongside any factor row is refused.
            if (bChecked && (chkBJSF.Checked || chkBJXF.Checked))
            {
                ShowMessage("报价上下浮和调价不允许同时选中！");
                return;
            }

            if (chkBJXF.Checked)
            {
                // Both ends are excluded: 0 and 100 are rejected, while 0.5 and 99.9 pass.
                if ((txtBJXFYZZ.Value <= 0.00) || (txtBJXFYZZ.Value >= 100.00))
                {
                    ShowMessage("下浮系数只允许在0 - 100之间！");
                    return;
                }
            }
            if (chkBJSF.Checked)
            {
                if ((txtBJSFYZZ.Value <= 0.00) || (txtBJSFYZZ.Value >= 100.00))
                {
                    ShowMessage("上浮系数只允许在0 - 100之间！");
                    return;
                }
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sbSQL = new SqlBuilder(db);
            sbSQL.Clear();
            // Loads the min/max of every 'BJD' factor setting that is not BCYTJ='Y' and has a
            // blank TJYS, without limiting it to the quote category. Each setting row is then
            // matched against the ticked dialog rows by factor id.
            sbSQL.Add("select XLXSTZYZ_YZID, XLXSBJDYZZ_YZZ,XLXSBJDYZZ_MINC,XLXSBJDYZZ_MAXC,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,isnull(XLXSTZYZ_BCYTJ,'N') as XLXSTZYZ_BCYTJ from XLXSTZYZ");
            sbSQL.Add(" left join XLXSBJDYZZ on XLXSBJDYZZ_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ_YZID=XLXSTZYZ_YZID");
            sbSQL.Add(" where XLXSTZYZ_MXBH='BJD' and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' and isnull(XLXSTZYZ_TJYS,' ')=' '  ");
            var ds = db.OpenDataSet(sbSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int row = 0; row < ds.Tables[0].Rows.Count; row++)
                {
                    string sYZID = ds.Tables[0].Rows[row]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sYZMC = ds.Tables[0].Rows[row]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string sYZZ = ds.Tables[0].Rows[row]["XLXSBJDYZZ_YZZ"].ToString().Trim();
                    string sYZMIN = ds.Tables[0].Rows[row]["XLXSBJDYZZ_MINC"].ToString().Trim();
                    string sYZMAX = ds.Tables[0].Rows[row]["XLXSBJDYZZ_MAXC"].ToString().Trim();

                    for (int ix = 1; ix <= 20; ix++)
                    {
                        gtCheckBox chkYZZ = (gtCheckBox)Master.ContentFormControl.FindControl("chkYZZ" + ix.ToString().PadLeft(2, '0'));
                        gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtYZZ" + ix.ToString().PadLeft(2, '0'));
                        HiddenField txtYZID = (HiddenField)Master.ContentFormControl.FindControl("txtYZID" + ix.ToString().PadLeft(2, '0'));
                        if (chkYZZ.Checked)
                        {
                            if (txtYZID.Value.Equals(sYZID))
                            {
                                // An empty bound means no limit. Example: with MINC "1" and MAXC
                                // "10", a value of 0.5 fails the minimum check, 12 fails the
                                // maximum check, and 10 passes because the comparisons are strict.
                                if (!sYZMIN.Equals(""))
                                {
                                    if (txtYZZ.Value < CMISproConvert.StrToFloat(sYZMIN, 0.0))
                                    {
                                        ShowMessage(string.Format("{0}不允许低于设置的调价最小值{1}！", sYZMC, sYZMIN));
                                        return;
                                    }
                                }
                                if (!sYZMAX.Equals(""))
                                {
                                    if (txtYZZ.Value > CMISproConvert.StrToFloat(sYZMAX, 0.0))
                                    {
                                        ShowMessage(string.Format("{0}不允许高于设置的调价最大值{1}！", sYZMC, sYZMAX));
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // Each ticked row adds "|id|value|YBJ,WG,FWG", with the three flags as Y or N. Rows
            // have no separator of their own, so the result reads in groups of three pipe fields.
            // Two rows give "7|5|Y,N,N|9|2.5|N,Y,N".
            string sYZWPID = "";
            string sYZWPIDRow = "";
            for (int iRow = 1; iRow <= 20; iRow++)
            {
                gtCheckBox chkYZZ = (gtCheckBox)Master.ContentFormControl.FindControl("chkYZZ" + iRow.ToString().PadLeft(2, '0'));
                gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtYZZ" + iRow.ToString().PadLeft(2, '0'));
                HiddenField txtYZID = (HiddenField)Master.ContentFormControl.FindControl("txtYZID" + iRow.ToString().PadLeft(2, '0'));
                gtCheckBox chkYBJ = (gtCheckBox)Master.ContentFormControl.FindControl("chkYBJ" + iRow.ToString().PadLeft(2, '0'));
                gtCheckBox chkWG = (gtCheckBox)Master.ContentFormControl.FindControl("chkWG" + iRow.ToString().PadLeft(2, '0'));
                gtCheckBox chkFWG = (gtCheckBox)Master.ContentFormControl.FindControl("chkFWG" + iRow.ToString().PadLeft(2, '0'));
                // The flag triple is built for every row but appended only for ticked rows.
                sYZWPIDRow = (chkYBJ.Checked ? "Y" : "N") + "," + (chkWG.Checked ? "Y" : "N") + "," + (chkFWG.Checked ? "Y" : "N");
                if (chkYZZ.Checked)
                {
                    sYZWPID = sYZWPID + "|" + txtYZID.Value + "|" + txtYZZ.Value.ToString().Trim() + "|" + sYZWPIDRow;
                }
            }
            // Removes the leading pipe from the first row; with no row ticked the string stays "".
            sYZWPID = sYZWPID.TrimStart('|').TrimEnd('|');
            // The owner controls and the refresh button are named by page parameters. Their values
            // are all set before the refresh button is clicked, so the owner's refresh handler
            // sees the new float values, factor list and scope. Execute is the last call, after
            // CloseSelf.
            DialogOperationScript s = new DialogOperationScript(this);
            s.SetOwnerControlValue(PageParam.GetRTrimString("txtBJXFCID"), txtBJXFYZZ.Value.ToString());
            s.SetOwnerControlValue(PageParam.GetRTrimString("txtBJSFCID"), txtBJSFYZZ.Value.ToString());
            s.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), sYZWPID);
            s.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), cbxTJFW.SelectedValue.Trim());
            s.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJPLTJ"));
            s.CloseSelf();
            s.Execute();
        }
        /// <summary>
        /// Cancel closes the dialog without writing anything back to the owner window.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

    }
}

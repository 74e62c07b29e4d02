/*
 * Routes a pick from the quote-line operations menu to the matching action on the XLBJDInfo page.
 * The handler first loads the settings record for the category chosen in CategoryCombo and works
 * out the YXLRBJCP flag, then switches on the menu value. Most branches fill a TPageParams bag,
 * point it at an .aspx page and open it as a dialog, usually handing over the client ID of a
 * refresh button on this page. For the import pages the bag holds the quote's header fields (quote
 * ID, date, price tables, region, tax flag and so on) plus category settings. The remaining
 * branches call methods of the class directly, and a value that matches no case does nothing.
 */
using System;	

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC.NetPage;
using BraraRia.N_COMPRESS;
using BraraRia.CableSalesQuote;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.APP;

using BraraRia.N_MISPROAS;

using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC.N_EXCELLIB;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Handles one menu pick, where value is the menu item's key. The category lookup and the
        /// YXLRBJCP check both run before the switch. So they run even for keys such as ZJBJ,
        /// JGMBDC or GXCPML that never read their results, and even for a key that matches no case.
        /// </summary>
        protected void btnMXOper_MenuItemClick(object sender, string value)
        {
            // modelBJFLXX holds the selected category's settings and is read by most branches
            // without a null check. The next line already dereferences it, so GetBJFLXX must
            // return an object for whatever CategoryCombo holds, or any menu pick ends in a
            // NullReferenceException.
            ComponentCategoryInfo modelBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            // isContainWH combines the category's LRBJCPWPID setting with the trimmed txtWPID
            // value. Only the WLDR, WBBJD and WBPIC branches use it, sending it on as YXLRBJCP "Y"
            // or "N".
            bool isContainWH = YXLRBJCP(modelBJFLXX.XLXSBJFL_LRBJCPWPID,this.txtWPID.Value.Trim());
            // A C# switch on a string matches by ordinal, case-sensitive equality, so a key of
            // "zjbj" would fall through to default.
            switch (value)
            {
                // ZJBJ reuses the plain button handler with null for both sender and event args,
                // so btnMXOper_Click sees no real event source on this path.
                case "ZJBJ":
                    btnMXOper_Click(null, null);
                    break;
                // WJDR opens DRBJDMX.aspx. Unlike QDDR it sends no JLDW option, but it does send
                // the XSYXJ, XSYZ, XSYSCP, XSBH and XSCPBJXJ category settings.
                case "WJDR":
                    TPageParams pps1 = new TPageParams();
                    pps1.UrlPath = "DRBJDMX.aspx";
                    pps1.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps1.AddString("BJDID", this.txtBJDID.Text.Trim());
                    // BJRQ is passed as the date box's raw Text without Trim, unlike the ID and
                    // combo values around it; the same holds in every branch that sends BJRQ.
                    pps1.AddString("BJRQ", this.datQuotationDate.Text);
                    pps1.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps1.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps1.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps1.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps1.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps1.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps1.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps1.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    // HSBZ turns the tax-inclusive check box into "Y" or "N". The same conversion
                    // is repeated in each import branch, and in TQJGDFDR under the key BJHS.
                    pps1.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    // Key names and model properties are not always the same word: JCLLX is filled
                    // from XLXSBJFL_BJJCLLX, not from a property named JCLLX. Renaming either side
                    // means keeping both in step in every branch.
                    pps1.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps1.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps1.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    pps1.AddString("XSYXJ", modelBJFLXX.XLXSBJFL_XSYXJ);
                    pps1.AddString("XSYZ", modelBJFLXX.XLXSBJFL_XSYZ);
                    pps1.AddString("XSYSCP", modelBJFLXX.XLXSBJFL_XSYSCP);
                    // XSBH is fed from XLXSBJFL_XSFBH, whose name differs from the key. The same
                    // pairing recurs in the WBBJD, GWCP, BYDCP and "1" branches.
                    pps1.AddString("XSBH", modelBJFLXX.XLXSBJFL_XSFBH);
                    pps1.AddString("XSCPBJXJ", modelBJFLXX.XLXSBJFL_XSCPBJXJ);
                    // NeedUpdBJDHQCLCB is only ever added, never set to "N", so the dialog sees it
                    // missing rather than "N". It appears when the category's TZCLHQ flag is
                    // exactly "Y" under a case-sensitive Equals and a matching history row exists.
                    // Because Equals is called on TZCLHQ itself, a null setting would throw here.
                    // The same block repeats in ten branches.
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        // ExistsRecord is given the DBERP connection name and a query for the
                        // first history row of this quote; only whether a row comes back matters.
                        // Doubling each single quote keeps an ID such as AB'1 inside the literal
                        // as 'AB''1'.
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps1.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    // TBJCLID and LBJCLID come straight from the category settings after the
                    // history check. The dialog gets both IDs whether or not NeedUpdBJDHQCLCB was
                    // set.
                    pps1.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps1.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    // TJ and LJ take the current Value of txtTJ and txtLJ as text. They are read
                    // at click time, so the dialog sees whatever the page last posted back.
                    pps1.AddString("TJ", this.txtTJ.Value.ToString());
                    pps1.AddString("LJ", this.txtLJ.Value.ToString());
                    pps1.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    // OpenDialogClickBtn receives the parameters plus the client ID of
                    // btnRefreshCLHQTZ. The WJDR, QDDR, WLDR, GSDR, WXCJD, WBPIC and HTDR branches
                    // all hand over this same button, so a change to that button's handling
                    // affects every one of them.
                    OpenDialogClickBtn(pps1, this.btnRefreshCLHQTZ.ClientID);
                    break;
                // FZDR chooses between XLWBBJD_BZXZ.aspx and two other page methods, based on the
                // text of option BJU038 and the selected category.
                case "FZDR":
                    // isNewVersion holds the raw text of option BJU038, as read through the base
                    // page's GetOption.
                    string isNewVersion = base.GetOption("BJU038");
                    // With BJU038 null or empty, every category takes the else path below.
                    bool isOldVersion = string.IsNullOrEmpty(isNewVersion);
                    if (!isOldVersion)
                    {
                        // With the option set, a category takes the XLWBBJD_BZXZ path only if its
                        // trimmed ID occurs somewhere in the option text. Contains is a plain
                        // substring test. With option "A01,A02", category "A01" matches and "A03"
                        // does not, but a shorter ID such as "A0" also matches.
                        isOldVersion = !isNewVersion.Contains(this.CategoryCombo.SelectedValue.Trim());
                    }
                    if (!isOldVersion)
                    {
                        TPageParams pps2 = new TPageParams();
                        pps2.UrlPath = "XLWBBJD_BZXZ.aspx";
                        // Instead of quote data, this dialog receives the client ID of txtMRBZID,
                        // a field on this page, and btnZDBZ is the button handed over with it.
                        pps2.AddString("txtMRBZID", this.txtMRBZID.ClientID);
                        OpenDialogClickBtn(pps2, this.btnZDBZ.ClientID);
                    }
                    else
                    {
                        // On the else path, txtIsWebCtrl must hold exactly "Y" to reach OpenBB.
                        // Any other value, including an empty one, goes to OpenFZDRXInfo.
                        if (this.txtIsWebCtrl.Value.Equals("Y"))
                        {
                            OpenBB();
                        }
                        else
                        {
                            OpenFZDRXInfo();
                        }
                    }
                    break;
                // QDDR opens XLBJD_PLDRList.aspx with the header fields plus JLDW. It does not
                // send the XSYXJ, XSYZ, XSYSCP, XSBH and XSCPBJXJ settings that WJDR sends.
                case "QDDR":
                    TPageParams pps3 = new TPageParams();
                    pps3.UrlPath = "XLBJD_PLDRList.aspx";
                    pps3.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps3.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps3.AddString("BJRQ", this.datQuotationDate.Text);
                    // JLDW carries option BJU003 as read at click time rather than a value from a
                    // page control. The QDDR, WLDR, WBBJD, WBPIC, GWCP, BYDCP, KHWLDR and "1"
                    // branches send it.
                    pps3.AddString("JLDW", base.GetOption("BJU003"));
                    pps3.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps3.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps3.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps3.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps3.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps3.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps3.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps3.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps3.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps3.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps3.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps3.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps3.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps3.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps3.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps3.AddString("TJ", this.txtTJ.Value.ToString());
                    pps3.AddString("LJ", this.txtLJ.Value.ToString());
                    pps3.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    OpenDialogClickBtn(pps3, this.btnRefreshCLHQTZ.ClientID);
                    break;
                // WLDR opens XLBJD_WBXLWLDRList.aspx. Besides KHWLDR, it is the only branch that
                // also sends BJLJJCLLX next to LJJCLLX, and it is one of three that pass YXLRBJCP.
                case "WLDR":
                    TPageParams pps4 = new TPageParams();
                    pps4.UrlPath = "XLBJD_WBXLWLDRList.aspx";
                    pps4.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps4.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps4.AddString("BJRQ", this.datQuotationDate.Text);
                    pps4.AddString("JLDW", base.GetOption("BJU003"));
                    pps4.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps4.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps4.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps4.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps4.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps4.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps4.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps4.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps4.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps4.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps4.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps4.AddString("BJLJJCLLX", modelBJFLXX.XLXSBJFL_BJLJJCLLX);
                    pps4.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    pps4.AddString("YXLRBJCP", isContainWH ? "Y" : "N");
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps4.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps4.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps4.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps4.AddString("TJ", this.txtTJ.Value.ToString());
                    pps4.AddString("LJ", this.txtLJ.Value.ToString());
                    pps4.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    // OpenModuleDialog takes a numeric module identifier ahead of the parameters,
                    // and this code passes the number through unchanged.
                    OpenModuleDialog(100860073, pps4, this.btnRefreshCLHQTZ.ClientID);
                    break;
                // GSDR opens XLBJD_PZGSList.aspx. It lists BJRQ before the IDs, sends no JLDW, and
                // is the only branch that sends ZDXJJCLLX.
                case "GSDR":
                    TPageParams pps5 = new TPageParams();
                    pps5.UrlPath = "XLBJD_PZGSList.aspx";
                    pps5.AddString("BJRQ", this.datQuotationDate.Text);
                    pps5.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps5.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps5.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps5.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps5.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps5.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps5.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps5.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps5.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps5.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps5.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps5.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps5.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps5.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    pps5.AddString("ZDXJJCLLX", modelBJFLXX.XLXSBJFL_ZDXJJCLLX);
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps5.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps5.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps5.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps5.AddString("TJ", this.txtTJ.Value.ToString());
                    pps5.AddString("LJ", this.txtLJ.Value.ToString());
                    pps5.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    // GSDR keeps the plain OpenDialogClickBtn call and hands over the same refresh
                    // button as WJDR and QDDR.
                    OpenDialogClickBtn(pps5, this.btnRefreshCLHQTZ.ClientID);
                    break;
                // WBBJD combines the QDDR-style header set with YXLRBJCP and the five category
                // settings. It also stamps the import time and hands over btnRefreshWBBJD instead
                // of btnRefreshCLHQTZ.
                case "WBBJD":
                    TPageParams pps6 = new TPageParams();
                    pps6.UrlPath = "XLBJD_WBBJDDRList.aspx";
                    pps6.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps6.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps6.AddString("BJRQ", this.datQuotationDate.Text);
                    pps6.AddString("JLDW", base.GetOption("BJU003"));
                    pps6.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps6.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps6.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps6.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps6.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps6.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps6.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps6.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps6.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps6.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps6.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps6.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    pps6.AddString("YXLRBJCP", isContainWH ? "Y" : "N");
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps6.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps6.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps6.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps6.AddString("TJ", this.txtTJ.Value.ToString());
                    pps6.AddString("LJ", this.txtLJ.Value.ToString());
                    pps6.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    pps6.AddString("XSYXJ", modelBJFLXX.XLXSBJFL_XSYXJ);
                    pps6.AddString("XSYZ", modelBJFLXX.XLXSBJFL_XSYZ);
                    pps6.AddString("XSYSCP", modelBJFLXX.XLXSBJFL_XSYSCP);
                    pps6.AddString("XSBH", modelBJFLXX.XLXSBJFL_XSFBH);
                    pps6.AddString("XSCPBJXJ", modelBJFLXX.XLXSBJFL_XSCPBJXJ);
                    // txtDRSJ gets the server's current time, converted by
                    // CMISproConvert.ConvertTime, before the dialog opens. Every branch that hands
                    // over btnRefreshWBBJD (WBBJD, GWCP, BYDCP, KHWLDR and "1") sets it first in
                    // the same way, so the stamp and that button go together.
                    this.txtDRSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
                    OpenModuleDialog(100860043, pps6, this.btnRefreshWBBJD.ClientID);
                    break;
                // WXCJD sends only the trimmed quote ID to WXXLCJDList.aspx through a module
                // dialog, with btnRefreshCLHQTZ as its button.
                case "WXCJD":
                    TPageParams pps = new TPageParams();
                    pps.UrlPath = "WXXLCJDList.aspx";
                    pps.AddString("BJDID", txtBJDID.Text.Trim());
                    OpenModuleDialog(100860099, pps, btnRefreshCLHQTZ.ClientID);
                    break;
                // WBPIC sends WLDR's key set minus BJLJJCLLX and opens XLBJD_WBPICDRList.aspx
                // through its own module number.
                case "WBPIC":
                    TPageParams pps7 = new TPageParams();
                    pps7.UrlPath = "XLBJD_WBPICDRList.aspx";
                    pps7.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps7.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps7.AddString("BJRQ", this.datQuotationDate.Text);
                    pps7.AddString("JLDW", base.GetOption("BJU003"));
                    pps7.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps7.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps7.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps7.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps7.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps7.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps7.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps7.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps7.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps7.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps7.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps7.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    pps7.AddString("YXLRBJCP", isContainWH ? "Y" : "N");
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps7.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps7.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps7.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps7.AddString("TJ", this.txtTJ.Value.ToString());
                    pps7.AddString("LJ", this.txtLJ.Value.ToString());
                    pps7.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    OpenModuleDialog(100860053, pps7, this.btnRefreshCLHQTZ.ClientID.ToString());
                    break;
                // GWCP and BYDCP share one key set, which is the WBBJD set without YXLRBJCP. They
                // differ only in their page and module number.
                case "GWCP":
                    TPageParams pps8 = new TPageParams();
                    // The relative path climbs out of this page's folder into components/N_XLBJDR,
                    // unlike the bare page names used by the earlier branches.
                    pps8.UrlPath = "../components/N_XLBJDR/GWCPDRList.aspx";
                    pps8.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps8.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps8.AddString("BJRQ", this.datQuotationDate.Text);
                    pps8.AddString("JLDW", base.GetOption("BJU003"));
                    pps8.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps8.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps8.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps8.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps8.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps8.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps8.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps8.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps8.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps8.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps8.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps8.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps8.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps8.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps8.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps8.AddString("TJ", this.txtTJ.Value.ToString());
                    pps8.AddString("LJ", this.txtLJ.Value.ToString());
                    pps8.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    pps8.AddString("XSYXJ", modelBJFLXX.XLXSBJFL_XSYXJ);
                    pps8.AddString("XSYZ", modelBJFLXX.XLXSBJFL_XSYZ);
                    pps8.AddString("XSYSCP", modelBJFLXX.XLXSBJFL_XSYSCP);
                    pps8.AddString("XSBH", modelBJFLXX.XLXSBJFL_XSFBH);
                    pps8.AddString("XSCPBJXJ", modelBJFLXX.XLXSBJFL_XSCPBJXJ);
                    this.txtDRSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
                    OpenModuleDialog(102591003, pps8, this.btnRefreshWBBJD.ClientID);
                    break;
                case "BYDCP":
                    TPageParams pps9 = new TPageParams();
                    pps9.UrlPath = "../components/N_XLBJDR/BYDCPDRList.aspx";
                    pps9.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps9.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps9.AddString("BJRQ", this.datQuotationDate.Text);
                    pps9.AddString("JLDW", base.GetOption("BJU003"));
                    pps9.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps9.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps9.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps9.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps9.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps9.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps9.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps9.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps9.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps9.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps9.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps9.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps9.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps9.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps9.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps9.AddString("TJ", this.txtTJ.Value.ToString());
                    pps9.AddString("LJ", this.txtLJ.Value.ToString());
                    pps9.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    pps9.AddString("XSYXJ", modelBJFLXX.XLXSBJFL_XSYXJ);
                    pps9.AddString("XSYZ", modelBJFLXX.XLXSBJFL_XSYZ);
                    pps9.AddString("XSYSCP", modelBJFLXX.XLXSBJFL_XSYSCP);
                    pps9.AddString("XSBH", modelBJFLXX.XLXSBJFL_XSFBH);
                    pps9.AddString("XSCPBJXJ", modelBJFLXX.XLXSBJFL_XSCPBJXJ);
                    this.txtDRSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
                    OpenModuleDialog(102591004, pps9, this.btnRefreshWBBJD.ClientID);
                    break;
                // KHWLDR sends BJLJJCLLX as WLDR does, but only XSYSCP of the five category
                // settings and no YXLRBJCP. It opens AKHWLDRList.aspx.
                case "KHWLDR":
                    TPageParams pps10 = new TPageParams();
                    pps10.UrlPath = "../components/N_XLBJDR/AKHWLDRList.aspx";
                    pps10.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps10.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps10.AddString("BJRQ", this.datQuotationDate.Text);
                    pps10.AddString("JLDW", base.GetOption("BJU003"));
                    pps10.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps10.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps10.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps10.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps10.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps10.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps10.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps10.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps10.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps10.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps10.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps10.AddString("BJLJJCLLX", modelBJFLXX.XLXSBJFL_BJLJJCLLX);
                    pps10.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps10.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps10.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps10.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps10.AddString("TJ", this.txtTJ.Value.ToString());
                    pps10.AddString("LJ", this.txtLJ.Value.ToString());
                    pps10.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    pps10.AddString("XSYSCP", modelBJFLXX.XLXSBJFL_XSYSCP);
                    this.txtDRSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
                    OpenModuleDialog(102591005, pps10, this.btnRefreshWBBJD.ClientID);
                    break;
                // TQJGDFDR sets no UrlPath and relies on the module number given to
                // OpenModuleDialog. It sends ImportMode "Y", the quote ID, and the tax flag under
                // the key BJHS rather than HSBZ.
                case "TQJGDFDR":
                    TPageParams pps11 = new TPageParams();
                    pps11.AddString("ImportMode", "Y");
                    pps11.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps11.AddString("BJHS", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    // btnRefreshOper's client ID is sent twice: once inside the parameters as
                    // btnRefreshCID and once as the button argument of OpenModuleDialog.
                    pps11.AddString("btnRefreshCID", this.btnRefreshOper.ClientID);
                    OpenModuleDialog(100860109, pps11, this.btnRefreshOper.ClientID);
                    break;
                // The JGMBDC, JZBJHS, SZCPML and GXCPML branches build no parameter list here and
                // hand straight to methods of the class.
                case "JGMBDC":
                    ExportByJGMB();
                    break;
                case "JZBJHS":
                    // UpdateByJZBJHS receives the current tax-inclusive state and a literal true
                    // as its second argument.
                    UpdateByJZBJHS(this.TaxInclusiveCheck.Checked, true);
                    break;
                // OpenCPML starts from a fresh, empty TPageParams; nothing from this page is added
                // to it here.
                case "SZCPML":
                    OpenCPML(new TPageParams());
                    break;
                // HTDR opens XLBJD_HTBDJGDRInfo.aspx with only the trimmed quote ID.
                case "HTDR":
                    TPageParams pps12 = new TPageParams();
                    pps12.UrlPath = "XLBJD_HTBDJGDRInfo.aspx";
                    pps12.AddString("BJDID", this.txtBJDID.Text.Trim());
                    OpenDialogClickBtn(pps12, this.btnRefreshCLHQTZ.ClientID);
                    break;
                // TZBZ records in txtPLSZAll whether any grid row is checked, then opens
                // XLBJD_MX_BJCPInfo.aspx with plain OpenDialog. No button argument is handed over;
                // btnRefreshPLTZBZ's client ID travels as a parameter instead.
                case "TZBZ":
                    // isCheckedRow is true only when the grid shows check boxes and CheckedRows is
                    // non-empty. With check boxes off, CheckedRows is not consulted and the result
                    // is false.
                    bool isCheckedRow = grdQuotationItems.CheckBox ? !string.IsNullOrEmpty(grdQuotationItems.CheckedRows) : false;
                    // No checked row gives "Y" and at least one gives "N". The hidden field keeps
                    // the value on the page as well as passing it on as PLSZAll.
                    if (!isCheckedRow)
                    {
                        this.txtPLSZAll.Value = "Y";
                    }
                    else
                        this.txtPLSZAll.Value = "N";
                    TPageParams pps13 = new TPageParams();
                    pps13.UrlPath = "XLBJD_MX_BJCPInfo.aspx";
                    pps13.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps13.AddString("PLSZAll", this.txtPLSZAll.Value);
                    pps13.AddString("BJDID", this.txtBJDID.Text.Trim());
                    // Three page elements are passed by client ID as plain string values:
                    // txtPLSZBZID, txtPLSZAll and btnRefreshPLTZBZ.
                    pps13.AddString("txtPLSZBZID", this.txtPLSZBZID.ClientID);
                    pps13.AddString("txtPLSZAllCID", this.txtPLSZAll.ClientID);
                    pps13.AddString("btnRefreshPLTZBZ", this.btnRefreshPLTZBZ.ClientID);
                    OpenDialog(pps13);
                    break;
                // Key "1" opens XLBJD_JYDRInfo.aspx with the same key set as GWCP and BYDCP and
                // stamps txtDRSJ. It uses OpenDialogClickBtn with btnRefreshWBBJD rather than a
                // module dialog.
                case "1":
                    TPageParams pps14 = new TPageParams();
                    pps14.UrlPath = "XLBJD_JYDRInfo.aspx";
                    pps14.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
                    pps14.AddString("BJDID", this.txtBJDID.Text.Trim());
                    pps14.AddString("BJRQ", this.datQuotationDate.Text);
                    pps14.AddString("JLDW", base.GetOption("BJU003"));
                    pps14.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
                    pps14.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
                    pps14.AddString("BJLY", this.txtBJLY.Text.Trim());
                    pps14.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
                    pps14.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
                    pps14.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
                    pps14.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
                    pps14.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
                    pps14.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
                    pps14.AddString("JCLLX", modelBJFLXX.XLXSBJFL_BJJCLLX);
                    pps14.AddString("LJJCLLX", modelBJFLXX.XLXSBJFL_LJJCLLX);
                    pps14.AddString("BJDHQLY", modelBJFLXX.XLXSBJFL_BJDHQLY);
                    if (modelBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                            pps14.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    pps14.AddString("TBJCLID", modelBJFLXX.XLXSBJFL_TBJCLID);
                    pps14.AddString("LBJCLID", modelBJFLXX.XLXSBJFL_LBJCLID);
                    pps14.AddString("TJ", this.txtTJ.Value.ToString());
                    pps14.AddString("LJ", this.txtLJ.Value.ToString());
                    pps14.AddString("CPBJMRXSWS", modelBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    pps14.AddString("XSYXJ", modelBJFLXX.XLXSBJFL_XSYXJ);
                    pps14.AddString("XSYZ", modelBJFLXX.XLXSBJFL_XSYZ);
                    pps14.AddString("XSYSCP", modelBJFLXX.XLXSBJFL_XSYSCP);
                    pps14.AddString("XSBH", modelBJFLXX.XLXSBJFL_XSFBH);
                    pps14.AddString("XSCPBJXJ", modelBJFLXX.XLXSBJFL_XSCPBJXJ);
                    this.txtDRSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
                    OpenDialogClickBtn(pps14, this.btnRefreshWBBJD.ClientID);
                    break;
                // GXCPML_Click is called with no arguments and no parameter list.
                case "GXCPML":
                    GXCPML_Click();
                    break;
                // An unknown menu value is ignored without any message, after the category lookup
                // and YXLRBJCP check have already run.
                default:
                    break;
            }
        }

    }
}

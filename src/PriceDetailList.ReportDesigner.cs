/*
 * Builds a report-layout XML template for the price list, compresses and Base64-encodes it, and
 * opens a dialog hosting an ActiveX report control loaded in design mode with that layout. Which
 * template is used depends on two hidden field values, and the choice is also recorded in bALLD. A
 * script handed to the dialog posts the edited layout back on save, together with the current
 * price table, category, option and validity values, then refreshes the opening page and closes
 * the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Net;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Page;
using BraraRia.N_PUBLIC.Util;
using BraraRia.N_PUBLIC.WebControl;
using BraraRia.N_PUBLIC.Page2;
using BraraRia.N_PUBLIC.WebControl2;
using BraraRia.N_PUBLIC.WebDataAccess;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.WebControl;
using BraraRia.N_MODEL.WebDataAccess;
using BraraRia.N_MODEL.WebFlow;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.WebControl;
using BraraRia.N_MISPRO.WebDataAccess;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
	public partial class PriceDetailList: SingleGridBase
    {
        #region 报表

        /// <summary>
        /// Takes no arguments and returns nothing; its results are the bALLD flag and the opened
        /// dialog.
        /// </summary>
        protected void OpenBB()
        {
            // sWizard and sReportWizard are never filled here, so the dialog receives empty
            // strings for them.
            String sWizard = "";
            String sSave = "";
            String sReportWizard = "";
            string sEncodedReport = "";
            string sBBYS = "";
            // Both trimmed values must equal "D" exactly; Equals is case-sensitive, so "d" or an
            // empty field falls through to the shorter template.
            if (txtBJLY.Value.Trim().Equals("D") && PriceSource.Value.Trim().Equals("D"))
            {
                // Records which template was picked so later steps can tell the two layouts apart.
                bALLD = true;
                // This header row has nine cells in columns 1 to 9: the seven of the other
                // template plus tax-inclusive and tax-exclusive base price columns placed before
                // the list prices.
                sBBYS = "<?xml version=\"1.0\" encoding=\"GB2312\"?><Report Version=\"1.3\" Name=\"新报表\" Created=\"2015-08-20 08:59:13\" Modified=\"2015-08-20 08:59:13\" PaperWidth=\"8268\" PaperHeight=\"11693\" RowCount=\"1\" ColumnCount=\"7\"><DataSets></DataSets><Variables></Variables><AliasList></AliasList><Images></Images><Rows></Rows><Columns><Column Column=\"4\" Width=\"1271\"/></Columns><Cells><Style Type=\"A\" DisplayFormat=\"\" FontName=\"宋体\" FontSize=\"9\" FontColor=\"#000000\" FontBold=\"N\" FontItalic=\"N\" FontUnderline=\"N\" FontStrikeout=\"N\" LeftBorderStyle=\"0\" LeftBorderColor=\"#000000\" LeftBorderWidth=\"0\" TopBorderStyle=\"0\" TopBorderColor=\"#000000\" TopBorderWidth=\"0\" RightBorderStyle=\"0\" RightBorderColor=\"#000000\" RightBorderWidth=\"0\" BottomBorderStyle=\"0\" BottomBorderColor=\"#000000\" BottomBorderWidth=\"0\" DiagLT2RBStyle=\"0\" DiagLT2RBColor=\"#000000\" DiagLT2RBWidth=\"0\" DiagLB2RTStyle=\"0\" DiagLB2RTColor=\"#000000\" DiagLB2RTWidth=\"0\" Color=\"#FFFFFF\" Transparent=\"N\" Pattern=\"1\" PatternColor=\"#000000\" HAlignment=\"A\" VAlignment=\"C\" LeftMargin=\"39\" TopMargin=\"39\" RightMargin=\"39\" BottomMargin=\"39\" ThreePartText=\"N\" TextControl=\"C\" LineSpace=\"1\" Locked=\"N\" Preview=\"Y\" Print=\"Y\" SmallFontWordWrap=\"N\" FormatFont=\"N\"><Cell Row=\"0\" Column=\"0\" Name=\"新报表\"/></Style><Style FontSize=\"12\" FontBold=\"Y\" HAlignment=\"C\"><Cell Row=\"1\" Column=\"1\" Value=\"型号\"/><Cell Row=\"1\" Column=\"2\" Value=\"规格\"/><Cell Row=\"1\" Column=\"3\" Value=\"标准\"/><Cell Row=\"1\" Column=\"4\" Value=\"电压等级\"/><Cell Row=\"1\" Column=\"5\" Value=\"计量单位\"/><Cell Row=\"1\" Column=\"6\" Value=\"含税基价\"/><Cell Row=\"1\" Column=\"7\" Value=\"无税基价\"/><Cell Row=\"1\" Column=\"8\" Value=\"含税表价\"/><Cell Row=\"1\" Column=\"9\" Value=\"无税表价\"/></Style></Cells></Report>";
            }
            else
            {
                bALLD = false;
                // This header row has seven cells in columns 1 to 7 and lists only the
                // tax-inclusive and tax-exclusive list prices.
                sBBYS = "<?xml version=\"1.0\" encoding=\"GB2312\"?><Report Version=\"1.3\" Name=\"新报表\" Created=\"2015-08-20 08:59:13\" Modified=\"2015-08-20 08:59:13\" PaperWidth=\"8268\" PaperHeight=\"11693\" RowCount=\"1\" ColumnCount=\"7\"><DataSets></DataSets><Variables></Variables><AliasList></AliasList><Images></Images><Rows></Rows><Columns><Column Column=\"4\" Width=\"1271\"/></Columns><Cells><Style Type=\"A\" DisplayFormat=\"\" FontName=\"宋体\" FontSize=\"9\" FontColor=\"#000000\" FontBold=\"N\" FontItalic=\"N\" FontUnderline=\"N\" FontStrikeout=\"N\" LeftBorderStyle=\"0\" LeftBorderColor=\"#000000\" LeftBorderWidth=\"0\" TopBorderStyle=\"0\" TopBorderColor=\"#000000\" TopBorderWidth=\"0\" RightBorderStyle=\"0\" RightBorderColor=\"#000000\" RightBorderWidth=\"0\" BottomBorderStyle=\"0\" BottomBorderColor=\"#000000\" BottomBorderWidth=\"0\" DiagLT2RBStyle=\"0\" DiagLT2RBColor=\"#000000\" DiagLT2RBWidth=\"0\" DiagLB2RTStyle=\"0\" DiagLB2RTColor=\"#000000\" DiagLB2RTWidth=\"0\" Color=\"#FFFFFF\" Transparent=\"N\" Pattern=\"1\" PatternColor=\"#000000\" HAlignment=\"A\" VAlignment=\"C\" LeftMargin=\"39\" TopMargin=\"39\" RightMargin=\"39\" BottomMargin=\"39\" ThreePartText=\"N\" TextControl=\"C\" LineSpace=\"1\" Locked=\"N\" Preview=\"Y\" Print=\"Y\" SmallFontWordWrap=\"N\" FormatFont=\"N\"><Cell Row=\"0\" Column=\"0\" Name=\"新报表\"/></Style><Style FontSize=\"12\" FontBold=\"Y\" HAlignment=\"C\"><Cell Row=\"1\" Column=\"1\" Value=\"型号\"/><Cell Row=\"1\" Column=\"2\" Value=\"规格\"/><Cell Row=\"1\" Column=\"3\" Value=\"标准\"/><Cell Row=\"1\" Column=\"4\" Value=\"电压等级\"/><Cell Row=\"1\" Column=\"5\" Value=\"计量单位\"/><Cell Row=\"1\" Column=\"6\" Value=\"含税表价\"/><Cell Row=\"1\" Column=\"7\" Value=\"无税表价\"/></Style></Cells></Report>";
            }
            byte[] bBBYS = new byte[0];
            // Encoding.Default is the server's ANSI code page, so the bytes of the Chinese text
            // depend on that machine setting rather than on the GB2312 named in the XML
            // declaration.
            bBBYS = System.Text.Encoding.Default.GetBytes(sBBYS);
            byte[] bCompress = BraraRia.N_COMPRESS.ZlibCompress.CompressBytes(bBBYS);
            // The Base64 alphabet holds only letters, digits, '+', '/' and '=', so the result can
            // sit inside the single-quoted JavaScript literal below without escaping.
            sEncodedReport = System.Convert.ToBase64String(bCompress);
            // Only the script building and dialog opening are guarded; a failure while encoding or
            // compressing above is not caught here.
            try
            {
                // Sets OperationType before EncodedReport so the control loads the layout in
                // design mode.
                String sRun = String.Format("document.all.ActiveXBBForBBYS.OperationType = 'DesignReport';" +
                                           "document.all.ActiveXBBForBBYS.EncodedReport = '{0}';",
                                           sEncodedReport);
                // Runs on the control's OnSave event. AddPostParam1 builds a form-encoded body:
                // AddPostParam1("", "A", "x y") gives "A=x%20y", and a later call adds "&B=..."
                // after it. Server values go through JavaScriptStringEncode so quotes in them
                // cannot end the literal. The callback clicks the owner page's refresh button and
                // closes the window before it looks at the response, then alerts only on timeout
                // or abort.
                sSave = " <script language='JavaScript' for='ActiveXBBForBBYS' event='OnSave'>   function AddPostParam1" +
                        "(sParamsPref, sParamName, sParamValue)   {  if (sParamsPref.length > 0)  sParamsPref += '&'" +
                        ";  return sParamsPref + encodeURIComponent(sParamName) + '=' +  encodeURIComponent(sParamVa" +
                        "lue);  }  function ShowCodeClassDialog1(executor, eventArgs)  {        top._GT_CURRENT.ow" +
                        "ner.document.getElementById('ctl00_CPHButton_btnRefresh').click();    top._GT_CURRENT.own" +
                        "er.GT_MinWindow._close();  if (executor.get_responseAvailable())  {  }  else  {    if (exec" +
                        "utor.get_timedOut())     {        alert('连接超时！');    }    else if (executor.get_abort" +
                        "ed())    {        alert('操作被终止！');    }         }  }  function SaveBB(sBBYS)  {      va" +
                        "r sParams = '';  sParams = AddPostParam1(sParams, 'BBYS', sBBYS);  sParams = AddPostParam1" +
                        "(sParams, 'JGBID', '" + HttpUtility.JavaScriptStringEncode(txtJGBID.Value.Trim()) + "');  sParams = AddPostParam1(sParams, 'JGC" +
                        "IDS', '" + HttpUtility.JavaScriptStringEncode(CategoryIds.Value.Trim()) + "');  sParams = AddPostParam1(sParams, 'BJU003', '" + HttpUtility.JavaScriptStringEncode(GetOption("BJU003")) + "');  sParams = AddPostParam1(sParams, 'sDefaultXLBZID', '" + HttpUtility.JavaScriptStringEncode(XLBJDUtils.GetDefaultXLBZID()) + "');  sParams = AddPostParam1(sParams, 'YXQS', '" + HttpUtility.JavaScriptStringEncode(ValidFrom.Value.Trim()) + "');  sParams = AddPostParam1(sParams, 'YXQZ', '" + HttpUtility.JavaScriptStringEncode(ValidTo.Value.Trim()) + "');  var wRequest =" +
                        "  new Sys.Net.WebRequest();  wRequest.set_url('../../components/N_XLXSBJ/XLJGB_JGBMXList.a" +
                        "spx');  wRequest.set_httpVerb('POST');  wRequest.set_body(sParams);  wRequest.add_completed" +
                        "(ShowCodeClassDialog1);  wRequest.invoke();  }    SaveBB(ActiveXBBForBBYS.EncodedReport);" +
                        "  </script>  ";
                TPageParams pageParams = new TPageParams();
                pageParams.Title = "按复制内容导入";
                pageParams.UrlPath = "../N_MODEL/Dialog/BBYS_YSSJ.aspx";
                // A flag passed to the designer page; "Y" is the only value used here.
                pageParams.AddString("BBLink", "Y");
                // Trimmed here; the Save script is passed untrimmed.
                pageParams.AddExtString("sRun", sRun.Trim());
                pageParams.AddExtString("Save", sSave);
                pageParams.AddExtString("Wizard", sWizard);
                pageParams.AddExtString("ReportWizard", sReportWizard);
                pageParams.AddString("FormTitle", "报表样式");
                // Opens the designer page as a function-module dialog with the parameters gathered
                // above.
                OpenFuncModuleDialog(100210034, pageParams);
            }
            catch
            {
                // Any exception from building the parameters or opening the dialog is discarded
                // and replaced by this single generic message.
                ShowMessage("打开报表失败！");
            }
        }
        #endregion
    }
}

/*
 * Builds a report-designer template for the selected quote category, then opens a designer dialog
 * whose save script posts the designed report and the page's current quote fields back to this
 * page. The layout's header columns are chosen from the category's flags, and the XML is
 * zlib-compressed and Base64-encoded before it is embedded in script. Other helpers hide
 * detail-grid columns by option, rebuild two-character search fragments for a quote, copy
 * price-table factor rows onto a quote, and run factor-value checks. After those checks, the code
 * goes on to a same-product price comparison and an automatic analysis step. The database helpers
 * run on a caller's TDatabase and SqlBuilder and clear the builder before use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPROAS;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region "报表操作"
        //打开报表
        protected void OpenBB()
        {
            // Marks the current user's entry as "N" before the designer opens, updating an
            // existing entry or adding one so Add never sees a duplicate key on a repeat open.
            if (dicReadBBYS.ContainsKey(CurSession.UserId))
            {
                dicReadBBYS[CurSession.UserId] = "N";
            }
            else
            {
                dicReadBBYS.Add(CurSession.UserId, "N");
            }
            // sWizard and sReportWizard are never assigned below, so the dialog always receives
            // them as empty strings.
            string sWizard = "";
            string sSaveConfrim = "";
            string sReportWizard = "";
            string sEncodedReport = "";

            // The category flags read here decide which optional header columns the template gets
            // and feed the category values embedded in the save script.
            ComponentCategoryInfo curBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            // Row 1 always has seven fixed header cells in columns 1 to 7. The second Style
            // element is left open so the cells appended below share its bold, centred 12-point
            // header style, and it is closed after the last column.
            string sCLHQsReport = "<?xml version=\"1.0\" encoding=\"GB2312\"?><Report Version=\"1.3\" Name=\"新报表\" Created=\"2015-08-20 08:59:13\" Modified=\"2015-08-20 08:59:13\" PaperWidth=\"8268\" PaperHeight=\"11693\" RowCount=\"1\" ColumnCount=\"7\"><DataSets></DataSets><Variables></Variables><AliasList></AliasList><Images></Images><Rows></Rows><Columns><Column Column=\"4\" Width=\"1271\"/></Columns><Cells><Style Type=\"A\" DisplayFormat=\"\" FontName=\"宋体\" FontSize=\"9\" FontColor=\"#000000\" FontBold=\"N\" FontItalic=\"N\" FontUnderline=\"N\" FontStrikeout=\"N\" LeftBorderStyle=\"0\" LeftBorderColor=\"#000000\" LeftBorderWidth=\"0\" TopBorderStyle=\"0\" TopBorderColor=\"#000000\" TopBorderWidth=\"0\" RightBorderStyle=\"0\" RightBorderColor=\"#000000\" RightBorderWidth=\"0\" BottomBorderStyle=\"0\" BottomBorderColor=\"#000000\" BottomBorderWidth=\"0\" DiagLT2RBStyle=\"0\" DiagLT2RBColor=\"#000000\" DiagLT2RBWidth=\"0\" DiagLB2RTStyle=\"0\" DiagLB2RTColor=\"#000000\" DiagLB2RTWidth=\"0\" Color=\"#FFFFFF\" Transparent=\"N\" Pattern=\"1\" PatternColor=\"#000000\" HAlignment=\"A\" VAlignment=\"C\" LeftMargin=\"39\" TopMargin=\"39\" RightMargin=\"39\" BottomMargin=\"39\" ThreePartText=\"N\" TextControl=\"C\" LineSpace=\"1\" Locked=\"N\" Preview=\"Y\" Print=\"Y\" SmallFontWordWrap=\"N\" FormatFont=\"N\"><Cell Row=\"0\" Column=\"0\" Name=\"新报表\"/></Style><Style FontSize=\"12\" FontBold=\"Y\" HAlignment=\"C\"><Cell Row=\"1\" Column=\"1\" Value=\"型号\"/><Cell Row=\"1\" Column=\"2\" Value=\"规格\"/><Cell Row=\"1\" Column=\"3\" Value=\"标准\"/><Cell Row=\"1\" Column=\"4\" Value=\"电压等级\"/><Cell Row=\"1\" Column=\"5\" Value=\"计量单位\"/><Cell Row=\"1\" Column=\"6\" Value=\"报价数量\"/><Cell Row=\"1\" Column=\"7\" Value=\"报价\"/> ";
            // iCol holds the last used column, and each optional header increments it before
            // formatting. For example, with only the first two flags set, those headers take
            // columns 8 and 9, the two unconditional ones take 10 and 11, and the header ends at
            // column 11.
            int iCol = 7;
            if (curBJFLXX.XSYXJChecked())
            {
                iCol = iCol + 1;
                sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"意向价\"/> ", iCol.ToString());
            }
            if (curBJFLXX.XSYZChecked())
            {
                iCol = iCol + 1;
                sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"印字\"/> ", iCol.ToString());
            }
            // These two headers are added whatever the category flags are, so every template has
            // at least nine columns.
            iCol = iCol + 1;
            sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"备注\"/> ", iCol.ToString());
            iCol = iCol + 1;
            sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"报价产品\"/> ", iCol.ToString());
            if (curBJFLXX.XSYSCPChecked())
            {
                iCol = iCol + 1;
                sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"原始产品\"/> ", iCol.ToString());
            }
            if (curBJFLXX.XSBHChecked())
            {
                iCol = iCol + 1;
                sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"包号\"/> ", iCol.ToString());
            }
            // This flag adds two adjacent columns at once, so iCol advances by two inside the
            // branch.
            if (curBJFLXX.XSCPBJXJChecked())
            {
                iCol = iCol + 1;
                sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"产品报价限价\"/> ", iCol.ToString());
                iCol = iCol + 1;
                sCLHQsReport = sCLHQsReport + String.Format("<Cell Row=\"1\" Column=\"{0}\" Value=\"报价金额限价\"/> ", iCol.ToString());
            }

            sCLHQsReport = sCLHQsReport + "</Style></Cells></Report>";

            // The empty array is replaced by the encoded bytes on the next line. Encoding.Default
            // is the server's ANSI code page, while the XML declaration names GB2312.
            Byte[] sCLHQsByte = new Byte[0];
            //得到行高和列宽确定的Report内容
            sCLHQsByte = System.Text.Encoding.Default.GetBytes(sCLHQsReport);
            //ZLIB压缩Report内容
            Byte[] sCLHQsCompessByte = BraraRia.N_COMPRESS.ZlibCompress.CompressBytes(sCLHQsByte);     //报表内容ZLIB压缩
            //BASE64转换报表内容
            sEncodedReport = System.Convert.ToBase64String(sCLHQsCompessByte);

            //构造本次要打印的报表
            try
            {
                // This snippet is run by the dialog to switch the ActiveX control into design mode
                // and load the report. Base64 output uses only letters, digits, '+', '/' and '=',
                // so it sits inside the single-quoted literal without escaping.
                string sRun = String.Format("document.all.ActiveXBBForBBYS.OperationType = 'DesignReport';document.all.ActiveXBBForBBYS.EncodedReport = '{0}';", sEncodedReport);

                // This script is bound to the control's OnSave event. It URL-encodes the designed
                // report together with the page values captured when OpenBB ran, not when the user
                // saves, and POSTs them to XLBJDInfo.aspx. The completion callback clicks the
                // opener's refresh button and closes the window before looking at the response,
                // and it alerts only on a timeout or an abort.
                sSaveConfrim = " <script language='JavaScript' for='ActiveXBBForBBYS' event='OnSave'> " +
          "  function AddPostParam1(sParamsPref, sParamName, sParamValue) " +
		  "  { " +
			"  if (sParamsPref.length > 0) " +
				"  sParamsPref += '&'; " +
			"  return sParamsPref + encodeURIComponent(sParamName) + '=' + " +
				"  encodeURIComponent(sParamValue); " +
		  "  } " +
          " " +
		  "  function ShowCodeClassDialog1(executor, eventArgs) " +
		  "  { " +
          "      top._GT_CURRENT.owner.document.getElementById('ctl00_CPHButton_btnRefreshCLHQTZ').click(); " +
          "  top._GT_CURRENT.owner.GT_MinWindow._close();" +
			"  if (executor.get_responseAvailable()) " +
			"  { " +
			"  } " +
            "  else  " +
            "  {  " +
				"  if (executor.get_timedOut()) " +
				"  { " +
			  "  alert('连接超时！');" +
				"  } " +
				"  else if (executor.get_aborted()) " +
				"  { " +
			  "  alert('操作被终止！');" +
				"  } " +
              "  }" +
		  "  } " +
          " " +
		  "  function SaveBB(sBBYS)" +
		  "  { " +
		  "      var sParams = ''; " +
          "  sParams = AddPostParam1(sParams, 'BBYS', sBBYS); " +
          "  sParams = AddPostParam1(sParams, 'BJFLID', '" + JsStringEncode(this.CategoryCombo.SelectedValue.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'BJDID', '" + JsStringEncode(this.txtBJDID.Text.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'BJRQ', '" + JsStringEncode(this.datQuotationDate.Text) + "'); " +
          "  sParams = AddPostParam1(sParams, 'JGBID', '" + JsStringEncode(this.cbxJGBID.SelectedValue.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'JGCIDS', '" + JsStringEncode(this.txtJGCIDS.Text.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'BJLY', '" + JsStringEncode(this.txtBJLY.Text.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'JSBLFS', '" + JsStringEncode(this.txtJSBLFS.Text.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'XSQYID', '" + JsStringEncode(this.cbxXSQYID.SelectedValue.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'PJLX', '" + JsStringEncode(this.cbxPJLX.SelectedValue.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'FKQXNR', '" + JsStringEncode(this.cbxFKQXNR.SelectedValue.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'SYDWID', '" + JsStringEncode(this.cbxSYDWID.SelectedValue.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'BJU003', '" + JsStringEncode(GetOption("BJU003")) + "'); " +
          "  sParams = AddPostParam1(sParams, 'HSBZ', '" + (this.TaxInclusiveCheck.Checked ? "Y" : "N") + "'); " +
          "  sParams = AddPostParam1(sParams, 'sDefaultXLBZID', '" + JsStringEncode(XLBJDUtils.GetDefaultXLBZID()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'TBJCLID', '" + JsStringEncode(curBJFLXX.XLXSBJFL_TBJCLID.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'LBJCLID', '" + JsStringEncode(curBJFLXX.XLXSBJFL_LBJCLID.Trim()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'TJ', '" + JsStringEncode(this.txtTJ.Value.ToString()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'LJ', '" + JsStringEncode(this.txtLJ.Value.ToString()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'txtMRBZID', '" + JsStringEncode(this.txtMRBZID.Value.ToString()) + "'); " +
          "  sParams = AddPostParam1(sParams, 'CPBJMRXSWS', '" + JsStringEncode(curBJFLXX.XLXSBJFL_CPBJMRXSWS.Trim()) + "'); " + 
          "  var wRequest =  new Sys.Net.WebRequest(); " +
		  "  wRequest.set_url('" + "../../components/N_XLXSBJ/XLBJDInfo.aspx" + "'); " +
		  "  wRequest.set_httpVerb('POST'); " +
		  "  wRequest.set_body(sParams); " +
		  "  wRequest.add_completed(ShowCodeClassDialog1); " +
		  "  wRequest.invoke(); " +
		  "  } " +
          "  SaveBB(ActiveXBBForBBYS.EncodedReport); " +
          "  </script> ";
                // The designer page receives the run snippet, the save script and the two empty
                // wizard strings as extended parameters.
                TPageParams p = new TPageParams();
                p.Title = "按复制内容导入";
                p.UrlPath = "../N_MODEL/Dialog/BBYS_YSSJ.aspx";
                p.AddString("BBLink", "Y");
                p.AddExtString("sRun", sRun.Trim());
                p.AddExtString("Save", sSaveConfrim);
                p.AddExtString("Wizard", sWizard);
                p.AddExtString("ReportWizard", sReportWizard);
                p.AddString("FormTitle", "报表样式");
                OpenFuncModuleDialog(100210034, p);
            }
            catch
            {
                // Any exception while building the scripts or opening the dialog only shows a
                // message. The user's "N" entry set above stays in place.
                ShowMessage("打开报表失败！");
            }
        }


        private static string JsStringEncode(string sValue)
        {
            if (sValue == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(sValue.Length);
            foreach (char c in sValue)
            {
                if (c < 0x20 || c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Applies only in Edit state when option BJU012 is non-empty and does not contain the
        /// category id; the test is a substring match on the option text. In that case every grid
        /// column whose DataField is not in the list built below is hidden. This method never makes
        /// columns visible again.
        /// </summary>
        private void SetGridVisible_BJFLID(string sBJFLID)
        {
            // The category info comes from the combo's current value, not from sBJFLID, and it is
            // read before the empty-id check returns.
            ComponentCategoryInfo curBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            if (sBJFLID.Equals("")) { return; }
            if (ControlState == TControlState.Edit)
            {
                //当没有权限时,隐藏一些列
                string sBJU012 = GetOption("BJU012");
                if (!(sBJU012.Contains(sBJFLID)) && !sBJU012.Equals(""))
                {
                    // The dictionary is used as a set of allowed field names, and each key equals
                    // its value.
                    Dictionary<string, string> dicFieldList = new Dictionary<string, string>();
                    dicFieldList.Add("XLXSBJDMX_XSSX", "XLXSBJDMX_XSSX");
                    dicFieldList.Add("XLXSBJDMX_XLXHID", "XLXSBJDMX_XLXHID");
                    dicFieldList.Add("XLXSBJDMX_XLGGID", "XLXSBJDMX_XLGGID");
                    dicFieldList.Add("XLXSBJDMX_XLBZID", "XLXSBJDMX_XLBZID");
                    dicFieldList.Add("XLBZ_XLBZMS", "XLBZ_XLBZMS");
                    dicFieldList.Add("XLXSBJDMX_DYDJID", "XLXSBJDMX_DYDJID");
                    dicFieldList.Add("XLXSBJDMX_BJCP", "XLXSBJDMX_BJCP");
                    dicFieldList.Add("XLXSBJDMX_JLDW", "XLXSBJDMX_JLDW");
                    dicFieldList.Add("XLXSBJDMX_BJSL", "XLXSBJDMX_BJSL");
                    dicFieldList.Add("XLXSBJDMX_CPBJ", "XLXSBJDMX_CPBJ");
                    // With this flag the two adjustment amount columns are allowed alongside the
                    // quote amount; without it only the amount column stays.
                    if (curBJFLXX.XSTZBJJEChecked())
                    {
                        dicFieldList.Add("XLXSBJDMX_TZQBJJE", "XLXSBJDMX_TZQBJJE");
                        dicFieldList.Add("XLXSBJDMX_TZBJJE", "XLXSBJDMX_TZBJJE");
                        dicFieldList.Add("XLXSBJDMX_BJJE", "XLXSBJDMX_BJJE");      
                    }
                    else
                    {
                        dicFieldList.Add("XLXSBJDMX_BJJE", "XLXSBJDMX_BJJE"); 
                    }
                    if (curBJFLXX.XSZDXJ())
                    {
                        dicFieldList.Add("XLXSBJDMX_ZDXJ", "XLXSBJDMX_ZDXJ");
                        // The calculation column is allowed only when the category also defines a
                        // calculation type for the ceiling price.
                        if (!curBJFLXX.XLXSBJFL_ZDXJJCLLX.Trim().Equals("")) dicFieldList.Add("XLXSBJDMX_ZDXJJCL", "XLXSBJDMX_ZDXJJCL"); 
                    }
                    dicFieldList.Add("XLXSBJDMX_BZ", "XLXSBJDMX_BZ");
                    dicFieldList.Add("XLXSBJDMX_WHR", "XLXSBJDMX_WHR");
                    dicFieldList.Add("XLXSBJDMX_WHSJ", "XLXSBJDMX_WHSJ");
                    for (int i = 0; i < grdQuotationItems.Columns.Count; i++)
                    {
                        if (!dicFieldList.ContainsKey(grdQuotationItems.Columns[i].DataField))
                        {
                            grdQuotationItems.Columns[i].Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts as an upsert, so a field reported twice keeps its last value.
        /// </summary>
        private void AddChangedField(Dictionary<string, string> dicChangedField, string sEventField, string sEventValue)
        {
            if (dicChangedField.ContainsKey(sEventField))
                dicChangedField[sEventField] = sEventValue;
            else dicChangedField.Add(sEventField, sEventValue);
        }

        /// <summary>
        /// Deletes every fragment row of the quote. No commit happens here, so the caller's
        /// database object decides when the change is persisted.
        /// </summary>
        private void DelXLXSBJZDCZ(TDatabase dberp, SqlBuilder SQL, string sBJDID)
        {
            SQL.Clear();
            SQL.Add("delete from XLXSBJZDCZ where XLXSBJZDCZ_BJDID = :pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// Regex "." matches every character except '\n', so newlines are dropped and the
        /// characters on either side of one become neighbours. Overlapping two-character pairs are
        /// then uppercased and deduplicated. For example, "abca" yields AB, BC and CA. A
        /// one-character or empty text inserts nothing. A pair holding one space, such as "A ", is
        /// kept, because only all-blank pairs are skipped.
        /// </summary>
        private void InsXLXSBJZDCZ(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sXM, CMISproSession CurSession)
        {
            if (!sXM.Equals(""))
            {
                List<string> listXM = new List<string>();
                List<string> listWord2 = new List<string>();
                listXM.Clear();
                listWord2.Clear();
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(".");
                foreach (System.Text.RegularExpressions.Match match in r.Matches(sXM))
                {
                    listXM.Add(match.Value);
                }
                string sNXM = "";
                for (int i = 1; i < listXM.Count; i++)
                {
                    sNXM = listXM[i - 1] + listXM[i];
                    sNXM = sNXM.ToUpper();
                    if (!listWord2.Contains(sNXM) && !sNXM.Trim().Equals(""))
                    {
                        listWord2.Add(sNXM);
                    }
                }
                // One parameterised insert is prepared, then executed once per pair with only the
                // fragment value changed. All rows therefore share the same user and timestamp.
                SQL.Clear();
                SQL.Add(" insert into XLXSBJZDCZ(XLXSBJZDCZ_BJDID, XLXSBJZDCZ_XMCZ, XLXSBJZDCZ_WHR, XLXSBJZDCZ_WHRID, XLXSBJZDCZ_WHSJ) ");
                SQL.Add(" values(:XLXSBJZDCZ_BJDID, :XLXSBJZDCZ_XMCZ, :XLXSBJZDCZ_WHR, :XLXSBJZDCZ_WHRID, :XLXSBJZDCZ_WHSJ) ");
                SQL.ParamByName("XLXSBJZDCZ_BJDID").Value = sBJDID;
                SQL.ParamByName("XLXSBJZDCZ_WHR").Value = CurSession.UserName;
                SQL.ParamByName("XLXSBJZDCZ_WHRID").Value = CurSession.UserId;
                SQL.ParamByName("XLXSBJZDCZ_WHSJ").Value = System.DateTime.Now;
                for (int j = 0; j < listWord2.Count; j++)
                {
                    SQL.ParamByName("XLXSBJZDCZ_XMCZ").Value = listWord2[j];
                    dberp.ExecSQL(SQL);
                }
            }
        }

        /// <summary>
        /// Splits on both ':' and ';' and reads the tokens as key/value pairs, stepping i by two
        /// per loop. For example, "A:1;B:2" gives A→1 and B→2. An odd trailing token is ignored,
        /// Hashtable.Add throws on a repeated key, and blank input gives an empty table.
        /// </summary>
        private Hashtable GetHashtableValue(string sSQLParam)
        {
            Hashtable ht = new Hashtable();
            ht.Clear();
            if (!sSQLParam.Trim().Equals(""))
            {
                string[] sArray = sSQLParam.Split(':', ';');
                for (int i = 0; i + 1 < sArray.Length; i++)
                {
                    ht.Add(sArray[i], sArray[i + 1]);
                    i = i + 1;
                }
            }
            return ht;
        }

        /// <summary>
        /// Copies every factor row of the price table that has no quote id (null or blank) into
        /// rows stamped with this quote id. A row is inserted only when the five-column combination
        /// of price table, factor, product category and the two bounds is not already present for
        /// the quote. With no WHEN MATCHED branch, existing quote rows are left unchanged, so
        /// repeating the call adds nothing. It opens its own "DBERP" database and builder rather
        /// than using the caller's.
        /// </summary>
        private void TBBJDYZZ_C(string sBJDID, string sJGBID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add(" merge into XLXSBJDYZZC tar ");
            SQL.Add(" using ");
            SQL.Add(" (select XLXSBJDYZZC_JGBID as JGBID,XLXSBJDYZZC_YZID as YZID,XLXSBJDYZZC_CPMLID as CPMLID,XLXSBJDYZZC_ZXJMSX as ZXJMSX ,XLXSBJDYZZC_ZXJMXX as ZXJMXX, ");
            SQL.Add(" XLXSBJDYZZC_CPMLYZZ as CPMLYZZ, XLXSBJDYZZC_RDTYZZ as RDTYZZ,XLXSBJDYZZC_NHYZZ as NHYZZ,XLXSBJDYZZC_PBYZZ as PBYZZ ");
            SQL.Add(" from XLXSBJDYZZC where XLXSBJDYZZC_JGBID=:pJGBID and ISNULL(XLXSBJDYZZC_BJDID, ' ') = ' '");
            SQL.Add(" ) a ");
            SQL.Add(" on ( XLXSBJDYZZC_JGBID = a.JGBID and XLXSBJDYZZC_YZID = a.YZID and XLXSBJDYZZC_CPMLID = a.CPMLID and XLXSBJDYZZC_ZXJMSX = a.ZXJMSX and XLXSBJDYZZC_ZXJMXX = a.ZXJMXX ");
            SQL.Add(" and XLXSBJDYZZC_BJDID = :pBJDID )");
            SQL.Add(" when not matched then ");
            SQL.Add(" insert (XLXSBJDYZZC_JGBID, XLXSBJDYZZC_BJDID, XLXSBJDYZZC_CPMLID,XLXSBJDYZZC_ZXJMSX,XLXSBJDYZZC_ZXJMXX,XLXSBJDYZZC_YZID,");
            SQL.Add(" XLXSBJDYZZC_CPMLYZZ, XLXSBJDYZZC_RDTYZZ,XLXSBJDYZZC_PBYZZ,XLXSBJDYZZC_NHYZZ,XLXSBJDYZZC_WHR, XLXSBJDYZZC_WHRID, XLXSBJDYZZC_WHSJ )");
            SQL.Add(" values(a.JGBID,:pBJDID,a.CPMLID,a.ZXJMSX,a.ZXJMXX,a.YZID,a.CPMLYZZ,a.RDTYZZ,a.PBYZZ,a.NHYZZ,:pWHR,:pWHRID,:pWHSJ )");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pWHR").Value = CurSession.UserName;
            SQL.ParamByName("pWHRID").Value = CurSession.UserId;
            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// When the factor check returns anything, only the check dialog opens and the later steps
        /// do not run on this call. Otherwise the same-product price comparison and the automatic
        /// analysis follow.
        /// </summary>
        private void ShowBJSLYZZCheckOrZDFX(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU003, string sXTCPBJYZ)
        {
            ComponentCategoryInfo curBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            Dictionary<string, string> dicBJSLYZZCheck = XLBJDCalcUtils.BJSLYZZCheck(dberp, SQL, sBJDID, sBJFLID, sBJU003);
            if (dicBJSLYZZCheck.Count > 0)
            {
                TPageParams p = new TPageParams();
                p.UrlPath = "XLBJD_YZZCheck.aspx";
                p.Title = "因子值校验";
                p.AddString("BJDID", sBJDID);
                p.AddString("BJFLID", sBJFLID);
                p.AddString("BJBM", curBJFLXX.XLXSBJFL_BJBM.Trim());
                // Each list key is forwarded under a renamed parameter only when the check
                // returned it, so absent lists are simply not passed.
                if (dicBJSLYZZCheck.ContainsKey("sTJYSList2")) p.AddString("sYZIDList2", dicBJSLYZZCheck["sTJYSList2"]);
                if (dicBJSLYZZCheck.ContainsKey("sTJYSList3")) p.AddString("sYZIDList3", dicBJSLYZZCheck["sTJYSList3"]);
                if (dicBJSLYZZCheck.ContainsKey("sTJYSList6")) p.AddString("sYZIDList6", dicBJSLYZZCheck["sTJYSList6"]);
                if (dicBJSLYZZCheck.ContainsKey("sTJYSListE")) p.AddString("sYZIDListE", dicBJSLYZZCheck["sTJYSListE"]);
                if (dicBJSLYZZCheck.ContainsKey("sTJYSListG")) p.AddString("sYZIDListG", dicBJSLYZZCheck["sTJYSListG"]);
                if (dicBJSLYZZCheck.ContainsKey("sTJYSListF")) p.AddString("sYZIDListF", dicBJSLYZZCheck["sTJYSListF"]);
                if (dicBJSLYZZCheck.ContainsKey("sTJYSListH")) p.AddString("sYZIDListH", dicBJSLYZZCheck["sTJYSListH"]);
                // Passes btnRefreshYZZCheck's client id to the dialog opener.
                OpenDialogClickBtn(p, btnRefreshYZZCheck.ClientID);
            }
            else
            {
                // The value "N" turns the comparison off. Any other value is passed on, and sXH is
                // filled by reference with the display numbers of rows whose identical products
                // carry different prices.
                if (!curBJFLXX.XLXSBJFL_XTCPBJYZ.Trim().Equals("N"))
                {
                    string sXH = "";
                    XLBJD_BDOBill.JudgeDifBJCP(sBJDID, sBJU003, ref sXH, curBJFLXX.XLXSBJFL_XTCPBJYZ.Trim());
                    if (!sXH.Equals(""))
                    {
                        ShowMessage("如下显示序号的相同报价产品的报价不同！\r\n" + sXH);
                    }
                }
                // The automatic analysis runs only when the configuration's AutoField is "Y".
                BidFormConfig curXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860068);
                if (curXLXSBJPZXX.AutoField == "Y")
                {
                    SQL.Clear();
                    // This query uses the page's quote id text box rather than the sBJDID
                    // argument, and it finds a row only when the quote's confirmation field is
                    // null or blank.
                    SQL.Add("select XLXSBJD_ZDQRRGH from XLXSBJD where XLXSBJD_BJDID = :pBJDID and isnull(XLXSBJD_ZDQRRGH,' ') = ' ' ");
                    SQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                    DataSet dsJZRQ = dberp.OpenDataSet(SQL);
                    if (dsJZRQ.Tables[0].Rows.Count > 0)
                    {
                        // The click handler is called directly with null sender and arguments, so
                        // it must not rely on either.
                        btnZDFX_Click(null, null);
                    }
                }
            }
        }
        #endregion
    }
}

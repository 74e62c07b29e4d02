/*
 * Lists the detail lines of one quote whose list price is negative or whose material cost is zero,
 * and explains why. GetSql builds the query from the BJDID page parameter, and the grid and the
 * export both use it. The grid makes the price cell of some rows a client link and turns the
 * reason codes into text with BuildExceptionText. The export does the same conversion on a fresh
 * dataset. A button opens a material cost dialog from the values in hidden fields plus the
 * incoming page parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote{
//单表MasterList   为线缆销售报价单明细页进入负表价分析页面
public class XLBJD_FBJXQList : SingleGridBase
{
  protected Table AddTable;
  protected gtButton CostQueryButton;
  protected gtGridView ContentGrid;
  protected HiddenField SeriesIdField;
  protected HiddenField SpecIdField;
  protected HiddenField StandardIdField;
  protected HiddenField VoltageIdField;
  protected HiddenField SerialNoField;

  private NegativeListPriceAnalysisEntity entity=new NegativeListPriceAnalysisEntity();
  public new MasterSingleGrid Master
  {
     get { return (MasterSingleGrid)base.Master; }
  }
  private System.Collections.Generic.Dictionary<string, string> dicJGBTJYZ = new System.Collections.Generic.Dictionary<string, string>();
  /// <summary>
  /// Number of decimal places used when padding the clickable price text; Page_Load reads it from
  /// option BJU002.
  /// </summary>
  private int iXSWS = 5;

  //界面装载
  protected void Page_Load(object sender, EventArgs e)
  {
      UMID = 100860000;
      UMName = "线缆销售报价单";
      CurMaster = Master;
      ModuleGV = ContentGrid;
      CurEntity = entity;
      PageHeight = 600;
      PageWidth = 750;

      DataKeyNames = new string[] { "XLXSBJDMX_XH", "XLXSBJDMX_XSSX", "XLXSBJDMX_JSYCBZ" };
      Master.EnableNewBtn = false; Master.EnableCopyBtn = false; Master.EnableViewBtn = false; Master.EnableEditBtn = false;
      Master.EnableDeleteBtn = false; Master.EnableQueryBtn = false;
      // An empty option gives 5, and the result is clamped to 0..8, so "12" becomes 8.
      iXSWS = String.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
      if (iXSWS < 0) iXSWS = 0;
      else if (iXSWS > 8) iXSWS = 8;
      string sJGBBJBM=XLBJDUtils.GetJGBBJBM(PageParam.GetRTrimString("BJFLID"));
      // The list price column header is replaced only when GetJGBBJBM returns a non-empty name for
      // the BJFLID parameter.
      if (!sJGBBJBM.Equals(""))  ContentGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJ").HeaderText=XLBJDUtils.GetJGBBJBM(PageParam.GetRTrimString("BJFLID")); 
      InitPage();
      ModuleGV.OnClientDblClick = "return false;";  
      if (!IsPostBack)
      {
          Master_OnStandardQuery(null, null);
      }
  }
  //根据查询条件，绑定DataGridView的DataSource
  protected override void Master_OnStandardQuery(object sender, EventArgs e)
  { 
       // The entity is created with each page instance, so the query SQL has to be set again
       // before every query or page change.
       entity.EntityTable.QuerySelSql = GetSql();
       base.Master_OnStandardQuery(sender, e);
       entity.GridDataBind(ContentGrid, tSession);
  }


  //用户点按GridView翻页按钮
  protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
  {
      entity.EntityTable.QuerySelSql=GetSql();
      base.moduleGV_PageIndexChanging(sender, e);
      ContentGrid.SelectedIndex = -1;
  }
  //GV 行数据输出界面控制
  protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
  {
      InitDic();
      if (e.Row.RowType == DataControlRowType.DataRow)
      {
          // The link test reads the raw reason codes in cell 8, so it has to run before cell 8 is
          // turned into text below. Rows qualify when the codes contain "A" or when cell 7 parses
          // to zero.
          if ((e.Row.Cells[8].Text.Contains("A")) || (CMISproConvert.StrToInt(e.Row.Cells[7].Text.Trim()) == 0))
          {
              TableCell tCell=e.Row.Cells[7];
              

              // The padded cell 7 text goes inside a format string. Placeholders 0 to 3 receive
              // cells 1 to 4 and placeholder 4 the row's XH data key, each escaped for a
              // JavaScript string and then for an HTML attribute.
              tCell.Text = "<A href='#' onclick=\"CellClick('{0}','{1}','{2}','{3}','{4}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[7].Text.Trim(),iXSWS) + "</U></A>";
              tCell.Text = String.Format(tCell.Text,JsArg(e.Row.Cells[1].Text.Trim()),JsArg(e.Row.Cells[2].Text.Trim()),JsArg(e.Row.Cells[3].Text.Trim()),JsArg(e.Row.Cells[4].Text.Trim()),HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim())));
          }
          // GridView renders an empty cell as "&nbsp;", so both that and blank are skipped before
          // decoding.
          if (e.Row.Cells[8].Text.Trim() != "" && e.Row.Cells[8].Text.Trim()!="&nbsp;")
          {
              e.Row.Cells[8].Text = BuildExceptionText(e.Row.Cells[8].Text.Trim(), dicJGBTJYZ);
          }
      }
      base.moduleGV_RowDataBound(sender,e);
  }
  //增加输出字段
  protected override void ReportDataSetAdd()
  {    
      AddUserReportField("JSYCBZ","XLXSBJDMX_JSYCBZ","负表价原因","S");
      base.ReportDataSetAdd();
  }

  /// <summary>
  /// Runs GetSql again on DBERP and converts each non-blank reason code to text in place. The
  /// result is registered under "JSYCBZ", the same name ReportDataSetAdd uses for the field.
  /// </summary>
  protected override void ReportRecordSetAdd()
  {
      InitDic();
      TDatabase db = TContextDatabases.GetDatabase("DBERP");      
      SqlBuilder sqlText = new SqlBuilder(db);      
      sqlText.Text = GetSql();
      DataSet ds = db.OpenDataSet(sqlText);
      if (ds.Tables[0].Rows.Count > 0)
      {
          // i counts along with the foreach, so each converted value goes back to the row it came
          // from.
          int i = 0;
          foreach (DataRow dRow in ds.Tables[0].Rows)
          {
              string sJSYCBZ = dRow["XLXSBJDMX_JSYCBZ"].ToString().Trim();
              if (!String.IsNullOrEmpty(sJSYCBZ))
              {
                  ds.Tables[0].Rows[i]["XLXSBJDMX_JSYCBZ"] = BuildExceptionText(sJSYCBZ, dicJGBTJYZ);
              }
              i++;
          }
          
      }
      AddUserReportDataSet("JSYCBZ", ds);          
      base.ReportRecordSetAdd();
  }

  private string GetSql()
  {
      System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
      sbSql.AppendLine(" select XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_JGBBJ,XLXSBJDMX_XLGGID,rtrim(XLXSBJDMX_XLBZID) ||'|'|| rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSBJDMX_DYDJID,");
      sbSql.AppendLine(" XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_JSYCBZ ");
      sbSql.AppendLine(" from XLXSBJDMX ");
      sbSql.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
      // Quotes in BJDID are doubled. The rows are ordered by XLXSBJDMX_XSSX, the same order the
      // grid shows.
      sbSql.AppendLine(" where XLXSBJDMX_BJDID = '" + PageParam.GetRTrimString("BJDID").Trim().Replace("'", "''") + "' and (XLXSBJDMX_JGBBJ < 0 OR XLXSBJDMX_BJDHQCLCB=0) order by XLXSBJDMX_XSSX ");
      return sbSql.ToString();
  }

  /// <summary>
  /// 负表价原因是存放情况的数组编号,对应基准价组成情况表
  /// </summary>
  /// <param name="sJSYCBZ"></param>
  /// <param name="dicJGBTJYZ"></param>
  /// <returns></returns>
  public static string BuildExceptionText(string sJSYCBZ, Dictionary<string, string> dicJGBTJYZ)
  {
      // Comma-separated codes are handled one at a time and blank items are skipped. "A" adds
      // fixed text. A token containing F is looked up with its trailing Fs trimmed and adds the
      // "尚未覆盖本产品" suffix; other tokens add "缺失异常". "0" maps to key JZ10 and any other number n to
      // "JZ0" + n. For example, "0,3F" looks up JZ10 and then JZ03, and "10" looks up JZ010. Keys
      // missing from the dictionary add nothing. A comma is added before a non-blank token only
      // when the output is already non-empty.
      if (sJSYCBZ.Equals("")) return ""; 
      string sOut = "";
      string[] sArr = sJSYCBZ.Split(',');
      foreach (string str in sArr)
      {
          if (!str.Trim().Equals(""))
          {
              if (!sOut.Equals("")) sOut += ",";
              if (str.Trim().Equals("A"))
              {
                  sOut += "材料价缺失/有用量栏目未指定材料";
              }
              string sJSYCID = "";
              if (str.Contains("F"))
              {
                  string nstr = str.TrimEnd('F');
                  if (nstr.Trim().Equals("0")) sJSYCID = "JZ10";
                  else
                  {
                      sJSYCID = "JZ0" + nstr;
                  }
                  if (dicJGBTJYZ.ContainsKey(sJSYCID))
                  {
                      sOut = sOut + dicJGBTJYZ[sJSYCID] + "尚未覆盖本产品";
                  }
              }
              else
              {
                  if (str.Trim().Equals("0")) sJSYCID = "JZ10";
                  else
                  {
                      sJSYCID = "JZ0" + str;
                  }
                  if (dicJGBTJYZ.ContainsKey(sJSYCID))
                  {
                      sOut = sOut + dicJGBTJYZ[sJSYCID]+"缺失异常";
                  }
              }        
          }
      }
      return sOut;
      
  }

  private static string JsArg(string sCellText)
  {
      // The grid cell text is HTML-encoded, so it is decoded first, then escaped for a JavaScript
      // string literal, then encoded for the onclick attribute.
      return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(sCellText)));
  }

  private void InitDic()
  {
      // Loads the dictionary only while it is empty. An empty result is fetched again on the next
      // call.
      if (dicJGBTJYZ.Count > 0) return;
      dicJGBTJYZ=XLBJDUtils.GetJzjNodeDictionary();
  }

  //打开材料成本查询
  protected void btnCXQSCL_Click(object sender, EventArgs e)
  {
      // The hidden fields hold the series, spec, standard, voltage and serial number sent with the
      // postback. They are passed on with the quote parameters to XLBJD_CXQSCLList.aspx, which
      // opens as a dialog under the same UMID.
      string sXLXHID = SeriesIdField.Value.Trim();
      string sXLGGID = SpecIdField.Value.Trim();
      string sXLBZID = StandardIdField.Value.Trim();
      string sDYDJID = VoltageIdField.Value.Trim();
      string sXH = SerialNoField.Value.Trim();
      TPageParams pageParams = new TPageParams();
      pageParams.UrlPath = "XLBJD_CXQSCLList.aspx";
      pageParams.AddString("XLXHID", sXLXHID);
      pageParams.AddString("XLGGID", sXLGGID);
      pageParams.AddString("XLBZID", sXLBZID);
      pageParams.AddString("DYDJID", sDYDJID);
      pageParams.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
      pageParams.AddString("XH", sXH);
      pageParams.AddString("BJRQ", PageParam.GetRTrimString("BJRQ"));
      pageParams.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
      pageParams.AddString("JGBID", PageParam.GetRTrimString("JGBID"));
      pageParams.AddString("JGBIDS", PageParam.GetRTrimString("JGBIDS"));
      pageParams.AddString("HSBZ", PageParam.GetRTrimString("HSBZ"));
      pageParams.AddString("BJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
      pageParams.AddString("TBJCLID", PageParam.GetRTrimString("TBJCLID"));
      pageParams.AddString("LBJCLID", PageParam.GetRTrimString("LBJCLID"));
      pageParams.AddString("TJ", PageParam.GetRTrimString("TJ"));
      pageParams.AddString("LJ", PageParam.GetRTrimString("LJ"));
      OpenModuleDialog(100860000, pageParams);
  }
}
}

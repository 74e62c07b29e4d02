/*
 * Builds the computed fields of one quote detail row and writes them into dicResultPairs,
 * mirroring each one through AddChangedField into dicChangedField. It first gathers adjustment
 * values from XLBJDUtils lookups, one dictionary per adjustment category, and fetches a category
 * only when TJYSList names it. Two passes over the QueryGrid columns between sConColumnsCount and
 * Count - sAddColumnsCount then map those values onto column keys and fold them into dicTJYZ. That
 * order matters, because the price pipeline reads only dicTJYZ. A row with a real sBJDXH is
 * re-priced only when a stored adjustment value differs from the fresh one; otherwise a new row is
 * priced from the price table, PageParam settings and the same pipeline.
 */
using System;
using BraraRia.N_CONTROL;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;	//模板OperationBase.cs的引用
using BraraRia.N_MODEL;	//模板OperationBase.cs的引用

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
namespace BraraRia.CableSalesQuote
{
  //销量销售报价单 - XLXSBJD功能(新建,拷贝新建,修改)查询部份的MX增加一个报价项目
  public partial class XLBJD_MXOper : OperationBase
  {
    /// <summary>
    /// Doubles every single quote so the value can sit inside a single-quoted literal in the query
    /// strings built below; for example ab'c becomes ab''c. A null input is returned unchanged
    /// rather than turned into an empty string.
    /// </summary>
    private static string SqlEscape(string sValue)
    {
      // The null test comes first because calling Replace on a null reference would throw.
      return sValue == null ? sValue : sValue.Replace("'", "''");
    }

    //销量销售报价单 - XLXSBJD功能(新建)查询部份的MX()增加一个报价项目
    private void PLAddMXByBJSL(TDatabase dberp, SqlBuilder SQL, double dBJSL, string sJLDW, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sXLYSID, string sBJFLID, string sPJLX, string sFKQXNR, string sSYDWID, int tmpXSWS, string sCPBJMRXSWS, string sBJDXH, Dictionary<string, string> dicYZZValue, Dictionary<string, string> dicResultPairs, Dictionary<string, string> dicChangedField, double dJGBBJ, double dCLCB, double dCPBJ, double dBJDHQCLCB, double dTZQCPBJ, double dTZJG, double dTZJE, string sBJCP, string sWGCPBZ, bool bHSBZ, string sBZ, string sorYZZ01, string sorYZZ02, string sorYZZ03, string sorYZZ04, string sorYZZ05, string sorYZZ06, string sorYZZ07, string sorYZZ08, string sorYZZ09, string sorYZZ10, string sorYZZ11, string sorYZZ12, string sorYZZ13, string sorYZZ14, string sorYZZ15, string sorYZZ16, string sorYZZ17, string sorYZZ18, string sorYZZ19, string sorYZZ20, string sorTZZDXJ, ref int iNewXH, ref bool bNeedUpdateXLXSBJD, string sJGFBZ, string sBJDID)
    {
      //价格币币种ID
      string sJGBBZID = GetOption("BJU003");
      //拆分正常分批发货规则配置选项1-按拆分方式决定发货执行单的价格等信息来源ID
      string sCHZCFPFHZXXLYSB1_CFFSQD = GetOption("BJU018");

      //报价方案信息
      ComponentCategoryInfo _BJFLXX = XLBJDUtils.GetBJFLXX(sBJFLID);
      //价格表参数信息 
      string sJGBCSXX_JJLY = XLBJDUtils.GetPriceRecordById(PageParam.GetRTrimString("JGBID")).ReferenceSource;

      // Starts at 1 only as a placeholder; the next statement overwrites it with the ratio for
      // sJLDW under the price currency option BJU003.
      double dJLDWHLBL_SLDH = 1;  //数量单位换
      //根据报价数量得到标准数量公斤、件、箱
      dJLDWHLBL_SLDH = XLBJDUtils.GetJLDWHSBL_SL(sJLDW, sJGBBZID);  //数量单位换
      // Standard quantity, which is the quoted quantity times the unit ratio: 5 units at a ratio
      // of 1000 give 5000. Categories 2, 3, E, G, F, H, K and 6 receive this value, while the
      // CPWJPF lookup receives the raw dBJSL.
      double dBZSLKG = dBJSL * dJLDWHLBL_SLDH;    //根据报价数量得到标准数量公斤

      //根据系列规格ID,系列型号ID, 得到信息价格ID
      Dictionary<string, string> dictXXJG = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
      // The dictionary indexer throws KeyNotFoundException if the lookup result lacks "ZXJM", so
      // GetXXJGIDByXLGGID must always return both keys. sZXJM is parsed with StrToFloat each time
      // it is passed to the E, G, H, 5, 7 and C lookups.
      string sZXJM = dictXXJG["ZXJM"];
      // The information price ID is passed only to the G, F and 7 lookups.
      string sXXJGID = dictXXJG["XXJGID"];

      // A non-empty sBJDXH other than "0" marks an existing detail row. For such a row the
      // caller's sXLYSID is kept as passed, and only a new row gets the default from XLBJDInfo.
      // sXLYSID later feeds the H and D lookups.
      if (!sBJDXH.Equals("") && !sBJDXH.Equals("0"))
      {
      }
      else
      {
        // Overwrites the parameter for new rows, so any sXLYSID the caller passes for a new row is
        // ignored.
        sXLYSID = XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID);
      }

      // This value is read only by the category 5 lookup.
      string sXSQYID = PageParam.GetRTrimString("XSQYID");  //税期ID
      // A comma-delimited list of enabled adjustment categories. Every check below searches for
      // ",X,", so the list must carry a leading and a trailing comma. For example, ",1,3,E,"
      // enables 1, 3 and E. The delimiters also stop "B" from matching inside ",BZPF,".
      string sTJYSList = PageParam.GetRTrimString("TJYSList");

      // Decides whether the summed JJ additive adjustments are applied before the multiplicative
      // steps or after them, in both pricing pipelines further down.
      bool bJJFirst = XLBJDUtils.JJFirst_BJDYZ(sBJFLID);  //是否将调价调整量调整值先进行计算
      string sBJDYZ = "";

      #region 获取本报价单中价格依据的中间计算过程各调整项的数据

      //0-记录含法规和报价方案中所用的价格依据相关信息
      Dictionary<string, double> dicALLYZ0 = XLBJDUtils.GetBJDYZZ0(sBJFLID, sWGCPBZ.Equals("Y"), false, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID);
      //1-工业调整幅度公式ID 
      Dictionary<string, double> dicALLYZ1 = new Dictionary<string, double>();
      // Category 0 is always fetched, and every other category starts as an empty dictionary. When
      // a category is not listed, its ContainsKey checks below simply miss, and that dictionary's
      // comparison loop in the existing-row branch does nothing.
      if (sTJYSList.Contains(",1,"))
      {
        // Unlike most lookups, this one also receives sPJLX. It returns a map keyed by price-basis
        // ID, just as every other GetBJDYZZ* call does.
        dicALLYZ1 = XLBJDUtils.GetBJDYZZ1(sBJFLID, sPJLX, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID);
      }
      //2-调价调整幅度公式ID
      Dictionary<string, double> dicALLYZ2 = new Dictionary<string, double>();
      if (sTJYSList.Contains(",2,"))
      {
        // Receives the standard quantity dBZSLKG, so its values can change with the converted
        // quantity as well as with the product keys.
        dicALLYZ2 = XLBJDUtils.GetBJDYZZ2(sBJFLID, sDYDJID, dBZSLKG, sXLXHID, sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID, sBJDID);
      }
      //3-量差折合幅度公式ID
      Dictionary<string, double> dicALLYZ3 = new Dictionary<string, double>();
      if (sTJYSList.Contains(",3,"))
      {
        // Also depends on dBZSLKG. It is one of the inputs that change when the unit ratio for
        // sJLDW changes.
        dicALLYZ3 = XLBJDUtils.GetBJDYZZ3(sBJFLID, dBZSLKG, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, GetOption("BJU003"), sBJDID);
      }
      //E-完成量调整幅度ID
      Dictionary<string, double> dicALLYZZE = new Dictionary<string, double>();
      if (sTJYSList.Contains(",E,"))
      {
        // Receives the parsed ZXJM value together with the standard quantity.
        dicALLYZZE = XLBJDUtils.GetBJDYZZE(sBJFLID, sXLXHID, sDYDJID, CMISproConvert.StrToFloat(sZXJM), dBZSLKG, sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID, sBJDID);
      }
      //G-质量调整幅度公式ID
      Dictionary<string, double> dicALLYZZG = new Dictionary<string, double>();
      if (sTJYSList.Contains(",G,"))
      {
        // The only lookup that receives both sXXJGID and the parsed ZXJM value.
        dicALLYZZG = XLBJDUtils.GetBJDYZZG(sBJFLID, sXLXHID, sDYDJID, sXXJGID, CMISproConvert.StrToFloat(sZXJM), dBZSLKG, sJLDW, GetOption("BJU003"), sBJDID);
      }

      //F-信息价格调整幅度
      Dictionary<string, double> dicALLYZZF = new Dictionary<string, double>();
      if (sTJYSList.Contains(",F,"))
      {
        // Receives sXXJGID but not ZXJM, unlike the G lookup above.
        dicALLYZZF = XLBJDUtils.GetBJDYZZF(sBJFLID, sXLXHID, sDYDJID, sXXJGID, dBZSLKG, sJLDW, GetOption("BJU003"), sBJDID);
      }

      //H-依据的作价带系数调整幅度
      Dictionary<string, double> dicALLYZZH = new Dictionary<string, double>();
      if (sTJYSList.Contains(",H,"))
      {
        // Uses sXLYSID, which for new rows is the default assigned above.
        dicALLYZZH = XLBJDUtils.GetBJDYZZH(sBJFLID, sXLXHID, sDYDJID, sXLYSID, CMISproConvert.StrToFloat(sZXJM), dBZSLKG, sJLDW, GetOption("BJU003"), sBJDID);
      }
      //K-专项调整幅度系数
      Dictionary<string, double> dicALLYZZK = new Dictionary<string, double>();
      if (sTJYSList.Contains(",K,"))
      {
        // Driven by the category, dBZSLKG, the unit and the product keys.
        dicALLYZZK = XLBJDUtils.GetBJDYZZK(sBJFLID, dBZSLKG, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID);
      }
      //4-汇率调整项
      Dictionary<string, double> dicALLYZZ4 = new Dictionary<string, double>();
      // Takes no quantity argument, so its values do not change with dBJSL.
      if (sTJYSList.Contains(",4,"))
      {
        dicALLYZZ4 = XLBJDUtils.GetBJDYZZ4(sBJFLID, sXLXHID, sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID, sDYDJID, sBJDID);
      }
      //5-基础资源费用系数   
      Dictionary<string, double> dicALLYZZ5 = new Dictionary<string, double>();
      if (sTJYSList.Contains(",5,"))
      {
        // The only lookup that receives the sXSQYID page value.
        dicALLYZZ5 = XLBJDUtils.GetBJDYZZ5(sBJFLID, sXSQYID, sXLXHID, sXLBZID, sDYDJID, CMISproConvert.StrToFloat(sZXJM), sJLDW, GetOption("BJU003"), sXLGGID, sBJDID);
      }
      //6-运费调整幅度ID   
      Dictionary<string, double> dicALLYZZ6 = new Dictionary<string, double>();
      if (sTJYSList.Contains(",6,"))
      {
        // Takes only the category, the standard quantity, the unit, the currency option and the
        // quote ID, with no product keys.
        dicALLYZZ6 = XLBJDUtils.GetBJDYZZ6(sBJFLID, dBZSLKG, sJLDW, GetOption("BJU003"), sBJDID);
      }
      //7-信用加价费用系数   
      Dictionary<string, double> dicALLYZZ7 = new Dictionary<string, double>();
      if (sTJYSList.Contains(",7,"))
      {
        // Receives sXXJGID and the parsed ZXJM value.
        dicALLYZZ7 = XLBJDUtils.GetBJDYZZ7(sBJFLID, sXLXHID, sDYDJID, sXXJGID, CMISproConvert.StrToFloat(sZXJM), sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID, sBJDID);
      }
      //8-付款期限调整项   
      Dictionary<string, double> dicALLYZZ8 = new Dictionary<string, double>();
      if (sTJYSList.Contains(",8,"))
      {
        // The payment-term text sFKQXNR passed in by the caller is the input that sets this
        // category apart.
        dicALLYZZ8 = XLBJDUtils.GetBJDYZZ8(sBJFLID, sFKQXNR, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID);
      }
      //9-信用增加项目  
      Dictionary<string, double> dicALLYZZ9 = new Dictionary<string, double>();
      if (sTJYSList.Contains(",9,"))
      {
        // Fetched only when ",9," is listed.
        dicALLYZZ9 = XLBJDUtils.GetBJDYZZ9(sBJFLID, sXLXHID, sDYDJID, sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID, sBJDID);
      }
      //A-拍卖比例调整幅度   
      Dictionary<string, double> dicALLYZZA = new Dictionary<string, double>();
      if (sTJYSList.Contains(",A,"))
      {
        // Fetched only when ",A," is listed.
        dicALLYZZA = XLBJDUtils.GetBJDYZZA(sBJFLID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, GetOption("BJU003"), sBJDID);
      }
      //BZPF-标准配方调整项
      Dictionary<string, double> dicALLYZZBZPF = new Dictionary<string, double>();
      // Declared once and shared by the BZPF and CPWJPF blocks. Each block reassigns it before
      // use, so no value carries over from one block to the other.
      string sPFYZID;
      // The key returned by GetPrimaryNodeKey is split on '|' and only its first segment is used.
      // For example, "P1|x" becomes "P1". An empty key leaves the BZPF dictionary empty.
      if (sTJYSList.Contains(",BZPF,"))
      {
        sPFYZID = XLBJDUtils.GetPrimaryNodeKey(sBJFLID);
        if (!sPFYZID.Equals(""))
        {
          sPFYZID = sPFYZID.Split('|')[0];
          // Uses sJGBBZID, which is the same option value as the GetOption("BJU003") passed to the
          // other lookups.
          dicALLYZZBZPF = XLBJDUtils.GetBJDBZPFYZZ(sPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sJGBBZID, sBJDID);
        }
      }
      //CPWJPF-产品物件配方调整项
      Dictionary<string, double> dicALLYZZCPWJPF = new Dictionary<string, double>();
      if (sTJYSList.Contains(",CPWJPF,"))
      {
        // Uses the secondary node key and the same first-segment rule as the BZPF block.
        sPFYZID = XLBJDUtils.GetSecondaryNodeKey(sBJFLID);
        if (!sPFYZID.Equals(""))
        {
          sPFYZID = sPFYZID.Split('|')[0];
          // Unlike the other lookups, this one receives the raw quoted quantity dBJSL instead of
          // dBZSLKG.
          dicALLYZZCPWJPF = XLBJDUtils.GetBJDCPWJPFYZZ(sPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sJGBBZID, sBJDID, dBJSL);
        }
      }
      //B-销售单位调整项   
      Dictionary<string, double> dicALLYZZB = new Dictionary<string, double>();
      if (sTJYSList.Contains(",B,"))
      {
        // The only lookup that receives the caller's sSYDWID.
        dicALLYZZB = XLBJDUtils.GetBJDYZZB(sBJFLID, sSYDWID, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID);
      }
      //C-非标准货价格调整项  
      Dictionary<string, double> dicALLYZZC = new Dictionary<string, double>();
      if (sTJYSList.Contains(",C,"))
      {
        // Reads the quote ID from PageParam instead of the sBJDID parameter. It also passes that
        // ID as the first argument, while the other lookups pass it last.
        dicALLYZZC = XLBJDUtils.GetBJDYZZC(this.PageParam.GetRTrimString("BJDID").Trim(), sBJFLID, sXLXHID, sDYDJID, CMISproConvert.StrToFloat(sZXJM), sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID);
      }

      //D-依据的用户优势调整量
      Dictionary<string, double> dicALLYZZD = new Dictionary<string, double>();
      if (sTJYSList.Contains(",D,"))
      {
        // Fetched only when ",D," is listed. It uses sXLYSID, which was resolved earlier.
        dicALLYZZD = XLBJDUtils.GetBJDYZZD(sBJFLID, sXLYSID, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID);
      }

      //报价方案使用的所有添加的价格依据
      Dictionary<string, string> dicTJYZAll = XLBJDUtils.GetTJYZIDXX("BJD");
      //报价方案使用的所有添加的价格依据对应的添加量
      Dictionary<string, double> dicTJYZ = new Dictionary<string, double>();
      //报价方案使用的所有添加的价格依据对应的填运到运费依据ID
      Dictionary<string, string> dicTYZZ = XLBJDUtils.GetTYZZYZIDXX("BJD");
      // Collects, per column key, the adjustment values that GetTYZZ needs in the second pass. It
      // must be filled completely before that pass starts.
      Dictionary<string, double> dicALLYZ_TYZZ = new Dictionary<string, double>();

      // The loop index and the two column strings are reused by every column loop in this method.
      int i;
      string sColumnsID;
      string sColumnsText;

      //获取公式是要调整量进行调整的价格依据的调整量
      for (i = sConColumnsCount; i < QueryGrid.Columns.Count - sAddColumnsCount; i++)
      {
        // DataField follows the "TZYZ_<id>" form, and Substring(5) keeps the ID: "TZYZ_A1" gives
        // "A1". This matches the "TZYZ_" + ID keys used with dicYZZValue and dicResultPairs. A
        // DataField shorter than five characters would throw.
        sColumnsID = QueryGrid.Columns[i].DataField;
        // The cleaned header, for example "Rate(%)" becomes "Rate". It is not read in this pass;
        // the pricing loops match the same cleaned text against the BJDYZ page value.
        sColumnsText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
        // Only columns for which dicValueContained(dicTYZZ, key) is true contribute to
        // dicALLYZ_TYZZ.
        if (XLBJDInfo.dicValueContained(dicTYZZ, sColumnsID.Substring(5)))
        {
          // The else-if chain sets a fixed order of precedence: CPWJPF, BZPF, 0, 1, 2, 3, E, G, F,
          // H, K, 4, 5, 6, 7, 8, 9, A, B, C, D. A key present in several dictionaries takes its
          // value from the first one in this order, so reordering the branches changes the
          // results.
          if (dicALLYZZCPWJPF.ContainsKey(sColumnsID.Substring(5)))
          {
            // The first column with a key adds it, and later columns with the same key add to it.
            // Two columns keyed X, each worth 2, leave 4 in the dictionary.
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZCPWJPF[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZCPWJPF[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZBZPF.ContainsKey(sColumnsID.Substring(5)))
          {
            // BZPF comes second here but first in the new-row column loop. Keep each chain's order
            // in mind when moving a branch.
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZBZPF[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZBZPF[sColumnsID.Substring(5)];
          }
          else if (dicALLYZ0.ContainsKey(sColumnsID.Substring(5)))
          {
            // Category 0 entries are always fetched, so they take part here whenever no formula
            // dictionary claims the key first.
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZ0[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZ0[sColumnsID.Substring(5)];
          }
          else if (dicALLYZ1.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZ1[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZ1[sColumnsID.Substring(5)];
          }
          else if (dicALLYZ2.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZ2[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZ2[sColumnsID.Substring(5)];
          }
          else if (dicALLYZ3.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZ3[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZ3[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZE.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZE[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZE[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZG.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZG[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZG[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZF.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZF[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZF[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZH.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZH[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZH[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZK.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZK[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZK[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZ4.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZ4[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZ4[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZ5.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZ5[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZ5[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZ6.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZ6[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZ6[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZ7.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZ7[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZ7[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZ8.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZ8[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZ8[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZ9.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZ9[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZ9[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZA.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZA[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZA[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZB.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZB[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZB[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZC.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZC[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZC[sColumnsID.Substring(5)];
          }
          else if (dicALLYZZD.ContainsKey(sColumnsID.Substring(5)))
          {
            if (!dicALLYZ_TYZZ.ContainsKey(sColumnsID.Substring(5))) dicALLYZ_TYZZ.Add(sColumnsID.Substring(5), dicALLYZZD[sColumnsID.Substring(5)]);
            else dicALLYZ_TYZZ[sColumnsID.Substring(5)] += dicALLYZZD[sColumnsID.Substring(5)];
          }
        }
      }
      //调整添加量后的调整量返写到dicTJYZ
      for (i = sConColumnsCount; i < QueryGrid.Columns.Count - sAddColumnsCount; i++)
      {
        // The second pass rereads the same column range and turns per-column values into
        // per-target values in dicTJYZ.
        sColumnsID = QueryGrid.Columns[i].DataField;
        sColumnsText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
        // dicTJYZAll maps a column key to the target key that receives its value. Columns without
        // an entry there are ignored.
        if (dicTJYZAll.ContainsKey(sColumnsID.Substring(5)))
        {
          // The target key under which this column's value is summed in dicTJYZ.
          string sTYZVale = dicTJYZAll[sColumnsID.Substring(5)];
          if (dicALLYZZCPWJPF.ContainsKey(sColumnsID.Substring(5)))
          {
            // The raw adjustment value, taken from the highest-precedence dictionary that holds
            // the key.
            double dYZVale = dicALLYZZCPWJPF[sColumnsID.Substring(5)];
            // The dicTYZZ indexer throws when the key is absent. Every column key that is in
            // dicTJYZAll and matched by an adjustment dictionary must therefore also be in
            // dicTYZZ.
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            // An empty string keeps the raw value. Otherwise GetTYZZ recomputes the value from the
            // string and from dicALLYZ_TYZZ, which is why the first pass has to finish first.
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }
            // A target key that satisfies dicValueContained on dicTYZZ gets nothing written here.
            // Other targets accumulate, so two columns aimed at target T with 1.5 and 2 leave
            // dicTJYZ[T] at 3.5.
            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZBZPF.ContainsKey(sColumnsID.Substring(5)))
          {
            // Same steps as the branch above, reading from the BZPF dictionary. Every branch of
            // this chain repeats the read, recompute and accumulate sequence.
            double dYZVale = dicALLYZZBZPF[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }
            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZ0.ContainsKey(sColumnsID.Substring(5)))
          {
            // Category 0 entry. Like every branch, it can be replaced through GetTYZZ before it is
            // summed.
            double dYZVale = dicALLYZ0[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }
            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZ1.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZ1[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZ2.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZ2[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZ3.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZ3[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZE.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZE[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZG.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZG[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZF.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZF[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZH.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZH[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZK.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZK[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZ4.ContainsKey(sColumnsID.Substring(5)))
          {
            // The category 4 branch, with the same recompute and accumulate steps as the branches
            // before it.
            double dYZVale = dicALLYZZ4[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }

          }
          else if (dicALLYZZ5.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZ5[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }

          }
          else if (dicALLYZZ6.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZ6[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }

          }
          else if (dicALLYZZ7.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZ7[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }

          }
          else if (dicALLYZZ8.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZ8[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }

          }
          else if (dicALLYZZ9.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZ9[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZA.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZA[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZB.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZB[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZC.ContainsKey(sColumnsID.Substring(5)))
          {
            double dYZVale = dicALLYZZC[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
          else if (dicALLYZZD.ContainsKey(sColumnsID.Substring(5)))
          {
            // Last in precedence: a D value is used only when no earlier dictionary holds the key.
            double dYZVale = dicALLYZZD[sColumnsID.Substring(5)];
            string sTYZStr = dicTYZZ[sColumnsID.Substring(5)];
            if (!sTYZStr.Equals(""))
            {
              dYZVale = XLBJDInfo.GetTYZZ(sTYZStr, dYZVale, dicALLYZ_TYZZ);
            }

            if (!XLBJDInfo.dicValueContained(dicTYZZ, sTYZVale))
            {
              if (!dicTJYZ.ContainsKey(sTYZVale)) dicTJYZ.Add(sTYZVale, dYZVale);
              else dicTJYZ[sTYZVale] += dYZVale;
            }
          }
        }
      }
      #endregion

      #region 如果直接拷贝已存在的报价单,调整项的值可能和报价方案带出的结果不同,已价格依据的公式ID或者字段取值的公式是否发生变化来判断是否需要更新
      // Existing-row branch, using the same sBJDXH test as before. It compares freshly computed
      // adjustment values with the stored ones and re-prices only when at least one differs.
      if (!sBJDXH.Equals("") && !sBJDXH.Equals("0"))
      {
        // Set by any mismatch in the comparison loops below. It decides whether dCPBJ is
        // recomputed or kept as passed in.
        bool bNeedUPdBJ = false;
        //0-工位辅料价格依据ID
        foreach (string sYZGSID in dicALLYZ0.Keys)
        {
          // The stored value comes from dicYZZValue under "TZYZ_" + ID, and the indexer throws if
          // that key is missing. The doubles are compared exactly, so even a tiny difference
          // counts as a change.
          if (dicALLYZ0[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {//0-工位辅料价格依据ID
            // Looked up only after a mismatch is found. Split('|')[0] on an empty key yields "",
            // and the Trim checks below treat that as no node key.
            string sBZPF = XLBJDUtils.GetPrimaryNodeKey(sBJFLID).Split('|')[0];
            string sCPWJPF = XLBJDUtils.GetSecondaryNodeKey(sBJFLID).Split('|')[0];
            // A category 0 ID equal to the BZPF node key is passed over here and is neither
            // flagged nor written.
            if (!sBZPF.Trim().Equals("") && sYZGSID.Equals(sBZPF))
            {
              continue;
            }
            // The same rule applies to the CPWJPF node key.
            if (!sCPWJPF.Trim().Equals("") && sYZGSID.Equals(sCPWJPF))
            {
              continue;
            }
            bNeedUPdBJ = true;
            // Dictionary.Add throws on a duplicate key. An ID may therefore be written once at
            // most across all the comparison loops, and dicResultPairs must arrive without these
            // keys.
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZ0[sYZGSID].ToString());
            // Records the same value in dicChangedField. GetTZQCPBJ below reads that dictionary,
            // so the changed values reach the price formula.
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZ0[sYZGSID].ToString());
          }
        }
        //1-工业调整幅度公式ID 
        foreach (string sYZGSID in dicALLYZ1.Keys)
        {
          // Each category from here on is compared the same way, but without the node-key
          // exemption.
          if (dicALLYZ1[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZ1[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZ1[sYZGSID].ToString());
          }
        }
        //2-调价调整幅度公式ID
        foreach (string sYZGSID in dicALLYZ2.Keys)
        {
          if (dicALLYZ2[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZ2[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZ2[sYZGSID].ToString());
          }
        }
        //3-量差折合幅度公式ID
        foreach (string sYZGSID in dicALLYZ3.Keys)
        {
          if (dicALLYZ3[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZ3[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZ3[sYZGSID].ToString());
          }
        }
        //E-完成量调整幅度ID
        foreach (string sYZGSID in dicALLYZZE.Keys)
        {
          if (dicALLYZZE[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZE[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZE[sYZGSID].ToString());
          }
        }
        //G-质量调整幅度公式ID
        foreach (string sYZGSID in dicALLYZZG.Keys)
        {
          if (dicALLYZZG[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZG[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZG[sYZGSID].ToString());
          }
        }
        //F-信息价格调整幅度
        foreach (string sYZGSID in dicALLYZZF.Keys)
        {
          if (dicALLYZZF[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZF[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZF[sYZGSID].ToString());
          }
        }
        //H-依据的作价带系数调整幅度
        foreach (string sYZGSID in dicALLYZZH.Keys)
        {
          if (dicALLYZZH[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZH[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZH[sYZGSID].ToString());
          }
        }
        //K-专项调整幅度系数ID
        foreach (string sYZGSID in dicALLYZZK.Keys)
        {
          if (dicALLYZZK[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZK[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZK[sYZGSID].ToString());
          }
        }
        //4-汇率调整项ID
        foreach (string sYZGSID in dicALLYZZ4.Keys)
        {
          if (dicALLYZZ4[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZ4[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZ4[sYZGSID].ToString());
          }
        }
        //5-基础资源费用系数   
        foreach (string sYZGSID in dicALLYZZ5.Keys)
        {
          if (dicALLYZZ5[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZ5[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZ5[sYZGSID].ToString());
          }
        }
        //6-运费调整幅度系数ID   
        foreach (string sYZGSID in dicALLYZZ6.Keys)
        {
          if (dicALLYZZ6[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZ6[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZ6[sYZGSID].ToString());
          }
        }
        //7-依据销量信用加价出厂价费用系数  
        foreach (string sYZGSID in dicALLYZZ7.Keys)
        {
          if (dicALLYZZ7[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZ7[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZ7[sYZGSID].ToString());
          }
        }
        //8-付款期限调整项  
        foreach (string sYZGSID in dicALLYZZ8.Keys)
        {
          if (dicALLYZZ8[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZ8[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZ8[sYZGSID].ToString());
          }
        }
        //9-信用加价价格增加项  
        foreach (string sYZGSID in dicALLYZZ9.Keys)
        {
          if (dicALLYZZ9[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZ9[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZ9[sYZGSID].ToString());
          }
        }
        //A-拍卖比例调整幅度   
        foreach (string sYZGSID in dicALLYZZA.Keys)
        {
          if (dicALLYZZA[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZA[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZA[sYZGSID].ToString());
          }
        }
        //BZPF-标准配方调整项
        foreach (string sYZGSID in dicALLYZZBZPF.Keys)
        {
          // BZPF and CPWJPF values are compared here with no exemption, even though category 0
          // skips their node-key IDs.
          if (dicALLYZZBZPF[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZBZPF[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZBZPF[sYZGSID].ToString());
          }
        }
        //CPWJPF-产品物件配方调整项
        foreach (string sYZGSID in dicALLYZZCPWJPF.Keys)
        {
          if (dicALLYZZCPWJPF[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZCPWJPF[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZCPWJPF[sYZGSID].ToString());
          }
        }
        //B-销售单位调整项   
        foreach (string sYZGSID in dicALLYZZB.Keys)
        {
          if (dicALLYZZB[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZB[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZB[sYZGSID].ToString());
          }
        }
        //C-非标准货价格调整项  
        foreach (string sYZGSID in dicALLYZZC.Keys)
        {
          if (dicALLYZZC[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZC[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZC[sYZGSID].ToString());
          }
        }
        //D-用户优势调整量    
        foreach (string sYZGSID in dicALLYZZD.Keys)
        {
          if (dicALLYZZD[sYZGSID] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sYZGSID]))
          {
            bNeedUPdBJ = true;
            dicResultPairs.Add("TZYZ_" + sYZGSID, dicALLYZZD[sYZGSID].ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sYZGSID, dicALLYZZD[sYZGSID].ToString());
          }
        }
        // Runs only when something changed. Otherwise dCPBJ keeps the caller's value, and only the
        // amounts and ratios below are recomputed from it.
        if (bNeedUPdBJ == true)
        {
          // A non-empty formula for the category takes over the price. In that case the column-tag
          // pipeline in the else branch is skipped entirely.
          string sTZZDXJ = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
          if (!sTZZDXJ.Equals(""))
          {
            // The inputs are the caller's list price dJGBBJ, the twenty sorYZZ values, the
            // changed-field map, the formula and sorTZZDXJ.
            dCPBJ = XLBJDUtils.GetTZQCPBJ(dJGBBJ.ToString(), sorYZZ01, sorYZZ02, sorYZZ03, sorYZZ04, sorYZZ05, sorYZZ06, sorYZZ07, sorYZZ08, sorYZZ09, sorYZZ10, sorYZZ11, sorYZZ12, sorYZZ13, sorYZZ14, sorYZZ15, sorYZZ16, sorYZZ17, sorYZZ18, sorYZZ19, sorYZZ20, dicChangedField, sTZZDXJ, sorTZZDXJ);
          }
          else
          {
            // The tag pipeline starts from the list price. A list price of 0 skips every
            // adjustment and leaves the price at 0.
            dCPBJ = dJGBBJ;
            if (dCPBJ != 0)
            {
              // Total of all columns tagged JJ. These are added to the price instead of
              // multiplied.
              double dTJYZ = 0;
              // A column counts as JJ when the BJDYZ page value contains "ID|header(JJ)". For
              // example, "K1|Text(JJ)" with dicTJYZ[K1] = 5 adds 5. The match is a plain substring
              // search.
              for (i = sConColumnsCount ; i < QueryGrid.Columns.Count - sAddColumnsCount; i++)
              {
                sColumnsID = QueryGrid.Columns[i].DataField;
                sColumnsText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(JJ)"))
                {
                  // Columns whose target never reached dicTJYZ add nothing.
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dTJYZ += dicTJYZ[sColumnsID.Substring(5)];
                }
              }

              // Order matters. With a base of 100, JJ of 5 and JD of 10, adding first gives
              // (100+5)*1.1 = 115.5, and adding last gives 100*1.1+5 = 115.
              if (bJJFirst)
              {
                dCPBJ += dTJYZ;
              }
              // Applies one tag per column, checked in the order JD, KD, DD, MD, MP, MX, DX, SX.
              // The first tag found in BJDYZ for a column wins.
              for (i = sConColumnsCount; i < QueryGrid.Columns.Count - sAddColumnsCount; i++)
              {
                sColumnsID = QueryGrid.Columns[i].DataField;
                sColumnsText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(JD)"))
                {
                  // JD raises the price by a percent: 100 with 10 becomes 110.
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (1 + dicTJYZ[sColumnsID.Substring(5)] / 100);
                }
                else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(KD)"))
                {
                  // KD divides by (1 - v/100): 100 with 20 becomes 125.
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ / (1 - dicTJYZ[sColumnsID.Substring(5)] / 100);
                }
                else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(DD)"))
                {
                  // DD divides by (1 + v/100), the inverse of JD: 110 with 10 becomes 100.
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ / (1 + dicTJYZ[sColumnsID.Substring(5)] / 100);
                }
                else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(MD)"))
                {
                  // MD lowers the price by a percent: 100 with 10 becomes 90.
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (1 - dicTJYZ[sColumnsID.Substring(5)] / 100);
                }
                else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(MP)"))
                {
                  // MP takes a percent of the price: 100 with 80 becomes 80.
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (dicTJYZ[sColumnsID.Substring(5)] / 100);
                }
                else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(MX)"))
                {
                  // MX multiplies by the raw value: 100 with 1.2 becomes 120.
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (dicTJYZ[sColumnsID.Substring(5)]);
                }
                else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(DX)"))
                {
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5)))
                  {
                    // DX divides by the raw value, and a value of 0 sets the price to 0 instead of
                    // dividing.
                    if (dicTJYZ[sColumnsID.Substring(5)] != 0)
                    {
                      dCPBJ = dCPBJ / (dicTJYZ[sColumnsID.Substring(5)]);
                    }
                    else
                    {
                      dCPBJ = dCPBJ * 0;
                    }
                  }
                }
                else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(SX)"))
                {
                  if (dicTJYZ.ContainsKey(sColumnsID.Substring(5)))
                  {
                    // SX uses the sign of the value. A value of 0 or more divides by (1 - v/100),
                    // so 100 with 20 becomes 125. A negative value multiplies by (1 + v/100), so
                    // 100 with -10 becomes 90.
                    if (dicTJYZ[sColumnsID.Substring(5)] >= 0)
                    {
                      dCPBJ = dCPBJ / (1 - dicTJYZ[sColumnsID.Substring(5)] / 100);
                    }
                    else
                    {
                      dCPBJ = dCPBJ * (1 + dicTJYZ[sColumnsID.Substring(5)] / 100);
                    }
                  }
                }
              }

              // The case where bJJFirst is false: the JJ total is added after all the percent
              // steps.
              if (!bJJFirst)
              {
                dCPBJ += dTJYZ;
              }
            }
          }

          // BTYZ is a comma list of target IDs. If any of them has a value of 0 in dicTJYZ, the
          // whole price drops to 0.
          string sTYZ = PageParam.GetRTrimString("BTYZ");
          if (!sTYZ.Equals(""))
          {
            string[] sBTYZIDList = sTYZ.Split(',');
            foreach (string tmpsBTYZID in sBTYZIDList)
            {
              // The dicTJYZ indexer throws for an ID that is not present, so every BTYZ ID must
              // have been written in the second pass.
              if (dicTJYZ[tmpsBTYZID] == 0)
              {
                // Math.Abs before multiplying by 0 returns positive zero, even when the price was
                // negative.
                dCPBJ = Math.Abs(dCPBJ) * 0;
                break;
              }
            }
          }

          // Rounds to the larger of the two digit counts. With sCPBJMRXSWS of 2 and tmpXSWS of 4,
          // the price keeps 4 decimals.
          dCPBJ = NumberUtils.RoundX(dCPBJ, CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS);
          // The rounded value before the percent adjustment is kept as TZQCPBJ, and the caller's
          // dTZQCPBJ is replaced by it.
          dTZQCPBJ = dCPBJ;
          dicResultPairs.Add("XLXSBJDMX_TZQCPBJ", dTZQCPBJ.ToString().Trim());
          AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dTZQCPBJ.ToString().Trim());

          // Applies the percent adjustment dTZJG, then rounds with RoundSZ to sCPBJMRXSWS digits
          // only: 100 with 5 becomes 105.
          dCPBJ = XLBJDUtils.RoundSZ(dCPBJ * (1 + dTZJG / 100), CMISproConvert.StrToInt(sCPBJMRXSWS));
          dicResultPairs.Add("XLXSBJDMX_CPBJ", dCPBJ.ToString());
          AddChangedField(dicChangedField, "XLXSBJDMX_CPBJ", dCPBJ.ToString().Trim());
        }
        //数量*产品报价
        double dTZQBJJE = NumberUtils.RoundX(dBJSL * dCPBJ, 2);
        //调整后金额
        double dSUMBJJE = dTZQBJJE + dTZJE;
        //价格增减 (正负已方向)
        double dJGBBJJCE = 0;
        // JCLLX selects the sign of the rounded list-price difference. Modes 1 and 4 give total
        // minus list amount, and mode 2 gives the reverse. With 10 units at 12 and a total of 130,
        // mode 1 gives 10 and mode 2 gives -10. Any other mode leaves 0.
        if (PageParam.GetRTrimString("JCLLX").Equals("1"))
        dJGBBJJCE = dSUMBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
        else if (PageParam.GetRTrimString("JCLLX").Equals("2"))
          dJGBBJJCE = NumberUtils.RoundX(dJGBBJ * dBJSL, 2) - dSUMBJJE;
        else if (PageParam.GetRTrimString("JCLLX").Equals("4"))
        dJGBBJJCE = dSUMBJJE-NumberUtils.RoundX(dJGBBJ * dBJSL, 2);

        //价格增减 (正负已方向)
        double dJGBBJJC = 0;
        // The same difference, computed without rounding the list amount. It feeds the percent
        // ratio below.
        if (PageParam.GetRTrimString("JCLLX").Equals("1"))
          dJGBBJJC = dSUMBJJE - dJGBBJ * dBJSL;
        else if (PageParam.GetRTrimString("JCLLX").Equals("2"))
          dJGBBJJC = dJGBBJ * dBJSL - dSUMBJJE;
        else if (PageParam.GetRTrimString("JCLLX").Equals("4"))
        dJGBBJJC = dSUMBJJE - dJGBBJ * dBJSL;

        // Unrounded list amount, used as the divisor for modes 2 and 4.
        double dJGBBJJE = dJGBBJ * dBJSL;
        double dJGBBJJE2 = NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
        // With the numbers above, mode 1 gives 10/130*100 = 7.69, mode 2 gives -10/120*100 =
        // -8.33, mode 3 gives 120/130*100 = 92.31 and mode 4 gives 10/120*100 = 8.33. A zero
        // divisor leaves the ratio at 0.
        double dJGBBJJCL = 0;
        if (PageParam.GetRTrimString("JCLLX").Equals("1"))
        {
          if (dSUMBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJC * 100 / dSUMBJJE, 2);
        }
        else if (PageParam.GetRTrimString("JCLLX").Equals("2"))
        {
          if (dJGBBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJC * 100 / dJGBBJJE, 2);
        }
        else if (PageParam.GetRTrimString("JCLLX").Equals("3"))
        {
          if (dSUMBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJE * 100 / dSUMBJJE, 2);
        }
        //摘要的价格导向
        else if (PageParam.GetRTrimString("JCLLX").Equals("4"))
        {
          if (dJGBBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJC * 100 / dJGBBJJE, 2);
        }


        //成本价增减 (正负已方向)
        double dCLCBJC = 0;
        // LJJCLLX selects the cost comparison. In this branch dCLCB and dBJDHQCLCB are the
        // caller's values, not recomputed ones.
        double dCLCBJCL = 0;
        if (PageParam.GetRTrimString("LJJCLLX").Equals("1"))
        {
          // Mode 1 compares against dCLCB. With a total of 130 and 10 units at 9, the difference
          // is 40 and the ratio is 30.77.
          dCLCBJC = dSUMBJJE - dCLCB * dBJSL;
          if (dSUMBJJE != 0) dCLCBJCL = NumberUtils.RoundX(dCLCBJC * 100 / dSUMBJJE, 2);
        }
        else if (PageParam.GetRTrimString("LJJCLLX").Equals("2"))
        {
          // Mode 2 does the same against the quote-day cost dBJDHQCLCB, with the total as the
          // divisor.
          dCLCBJC = dSUMBJJE - dBJDHQCLCB * dBJSL;
          if (dSUMBJJE != 0) dCLCBJCL = NumberUtils.RoundX(dCLCBJC * 100 / dSUMBJJE, 2);
        }
        else if (PageParam.GetRTrimString("LJJCLLX").Equals("3"))
        {
          // Mode 3 divides by the cost amount instead. With the numbers above that gives 40/90*100
          // = 44.44.
          dCLCBJC = dSUMBJJE - dBJDHQCLCB * dBJSL;
          if (dBJDHQCLCB * dBJSL != 0) dCLCBJCL = NumberUtils.RoundX((dCLCBJC * 100) / (dBJDHQCLCB * dBJSL), 2);
        }
        else if (PageParam.GetRTrimString("LJJCLLX").Equals("4"))
        {
          // Mode 4 stores the cost amount itself and its share of the total, 90 and 69.23 with the
          // numbers above.
          dCLCBJC = dBJDHQCLCB * dBJSL;
          if (dSUMBJJE != 0) dCLCBJCL = NumberUtils.RoundX(dCLCBJC * 100 / dSUMBJJE, 2);
        }

        // The existing-row branch writes only these ratios, the amounts, CLZL and TZHDJ. The XH,
        // JGBBJ, JGBJJ and cost fields stay untouched.
        dicResultPairs.Add("XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString());
        dicResultPairs.Add("XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString());
        dicResultPairs.Add("XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString().Trim());

        //吨产品碳排
        double dBJDHQTCPT = XLBJDUtils.GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
        // Ratio used for the CLZL quantity, chosen by whether sJLDW is in sJCJLDWList_Weg.
        double dJLDWHSBL = 1;
        // For units in that list, the GetCLZL result is discarded and CLZL becomes quantity times
        // unit ratio. For other units, the looked-up value is multiplied by the quantity and by
        // the price-unit ratio.
        if (!(XLBJDUtils.sJCJLDWList_Weg.IndexOf(sJLDW.ToUpper()) < 0))
        {
          dJLDWHSBL = XLBJDUtils.GetCLZL_BJDJLDW(sJLDW);  //数量单位换
          dBJDHQTCPT = dBJSL * dJLDWHSBL;    //根据报价数量得到标准数量公斤
        }
        else
        {
          dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJGBBZID, sJLDW);  //数量单位换
          dBJDHQTCPT *= dBJSL;
          dBJDHQTCPT *= dJLDWHSBL;
        }
        dicResultPairs.Add("XLXSBJDMX_CLZL", dBJDHQTCPT.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_CLZL", dBJDHQTCPT.ToString().Trim());

        // Signals the caller through the ref parameter. It is set on both branches, whether or not
        // anything changed.
        bNeedUpdateXLXSBJD = true;
        dicResultPairs.Add("XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString());
        dicResultPairs.Add("XLXSBJDMX_BJJE", dSUMBJJE.ToString());

        //投资区调价额 / 报价数量 = 投资区调价 换单价
        double dTZHDJ = 0; 
        // A zero quantity leaves the unit amount at 0 instead of dividing by zero. Otherwise, a
        // total of 130 over 10 units gives 13.
        if (dBJSL != 0) {
            dTZHDJ = dSUMBJJE / dBJSL;
        }
        dicResultPairs.Add("TZHDJ", dTZHDJ.ToString().Trim());

        AddChangedField(dicChangedField, "XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_BJJE", dSUMBJJE.ToString().Trim());

        AddChangedField(dicChangedField, "TZHDJ", dTZHDJ.ToString().Trim());
      }
      else
      {
        #region 如果是新建就根据价格依据进行报价数据的产生
        // These four strings are filled by whichever pricing route below applies and parsed with a
        // default of 0 afterward. An empty string therefore ends up as 0.
        string sBJGJJ = "";
        string sJGBJJ = "";
        string sCLCB = "";
        string sBJDHQCLCB = "";
        // Set when a cost lookup reports JgIsZero = 1. It negates the affected prices and costs.
        bool bJGFISZero = false;

        //销项数据集
        DataSet dsJGBBTYZ = new DataSet();
        //报价方式
        string sJGBTJYS = "";
        // Filled only on the JGE table route. It holds the formula pieces JSGS, JJFirst, JJ, JD,
        // KD and SX, plus the per-ID values checked below.
        Dictionary<string, string> dictYZLXXH = new Dictionary<string, string>();
        // Key inputs passed to GetJGBTZYZ_JGE on the JGE route.
        Dictionary<string, string> dictXXJGGSYZ = new Dictionary<string, string>();

        //先取某个JGBID值
        string sJGBID = PageParam.GetRTrimString("JGBID");
        //当前价格表记录的计量单位
        string sJGBJLDW = XLBJDUtils.GetJGBJLDW(sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBBZID, sCHZCFPFHZXXLYSB1_CFFSQD);
        //当前价格表中计量单位对应的折算计量单位
        string sCSZSDWJLDWID = XLBJDUtils.GetsJSDW(sJGBJLDW, sJGBBZID);
        //价格表中计量单位与报价单中计量单位转换率
        double dJLDWHSBL = 1;

        //序号
        iNewXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + SqlEscape(PageParam.GetRTrimString("BJDID")) + "'") + 1;
        // The next display order after the current maximum for this quote: a maximum of 7 gives 8.
        // iNewXH above uses the same max-plus-one rule and goes back to the caller through ref.
        int iNewXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + SqlEscape(PageParam.GetRTrimString("BJDID")) + "'") + 1;

        // sJSFSBZ is filled here, but nothing else in this method reads it.
        string sCPML_ID = string.Empty;
        string sJSFSBZ = string.Empty;
        // Skipped when no model ID is given, which leaves both strings empty.
        if (!sXLXHID.Equals(""))
        {
          //产品大类默认优先级：1、型号规格id、2、型号id  (系统函数)
          XLBJDUtils.GetDefaultCPMLDic(sXLXHID, sDYDJID, ref CpmlDictionary);
          // Looks for "MODELID|DYDJID" first and falls back to "MODELID|". TryGetValue sets the
          // out value to null on a miss, so both misses leave sCPML_ID null.
          if (!CpmlDictionary.TryGetValue(sXLXHID.ToUpper() + "|" + sDYDJID, out sCPML_ID))
          {
            if (!CpmlDictionary.TryGetValue(sXLXHID.ToUpper() + "|", out sCPML_ID))
            {
            }
          }

          // Split('|')[1] requires at least one '|' in the found value. For example, "C1|Y" gives
          // "Y".
          if (sCPML_ID != null) 
            sJSFSBZ = sCPML_ID.Split('|')[1].Trim();
        }

        // Writes every computed adjustment value for visible columns so the new row shows them.
        // Hidden columns are skipped.
        string sBYYZ = "";
        for (i = sConColumnsCount; i < QueryGrid.Columns.Count - sAddColumnsCount; i++)
        {
          if (!QueryGrid.Columns[i].Visible) continue;
          sBYYZ = QueryGrid.Columns[i].DataField.Substring(5);
          // The stored value is only a fallback. It is overwritten whenever a dictionary holds the
          // ID, and it is never written to the result. The dicYZZValue indexer throws if a visible
          // column's key is missing.
          double dYZZ = CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sBYYZ].ToString(), 0);
          // Here BZPF comes before CPWJPF, the reverse of the order in the two accumulation
          // passes.
          if (dicALLYZZBZPF.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZBZPF[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZCPWJPF.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZCPWJPF[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZ0.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZ0[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZ1.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZ1[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZ2.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZ2[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZ3.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZ3[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZE.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZE[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZG.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZG[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZF.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZF[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZH.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZH[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZK.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZK[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZ4.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZ4[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZ5.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZ5[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZ6.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZ6[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZ7.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZ7[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZ8.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZ8[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZ9.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZ9[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZA.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZA[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZB.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZB[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZC.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZC[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
          else if (dicALLYZZD.ContainsKey(sBYYZ))
          {
            dYZZ = dicALLYZZD[sBYYZ];
            dicResultPairs.Add("TZYZ_" + sBYYZ, dYZZ.ToString());
            AddChangedField(dicChangedField, "TZYZ_" + sBYYZ, dYZZ.ToString());
          }
        }

        //用于设定两个计算方式的盈亏字段
        string sJGBZDRQ = PageParam.GetRTrimString("BJRQ");
        // Becomes -1 on the JGE route when a required value is 0 or -9999. The list price is then
        // forced negative after the unit conversion.
        int iJCBHSL = 1;

        #region 报价方式:01-从价格表直接取得
        // Route 01, price group rates. dZDZHCCXS becomes the list price, and dXSSDYS becomes the
        // base price and both costs.
        if (sJGFBZ.Equals("Y"))
        {
          double dXSSDYS = 0;
          double dZDZHCCXS = 0;
          string sHZHDW = "";

          // Filled through ref. The third value, sHZHDW, is the unit of these rates and drives the
          // ratio choice below.
          XLBJDUtils.GetPriceGroupRates(sJGBZDRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, bHSBZ, sCHZCFPFHZXXLYSB1_CFFSQD, ref dXSSDYS, ref dZDZHCCXS, ref sHZHDW);

          // When both units are in BaseUnitList, the ratio call also gets the currency and the
          // product keys. Otherwise the two-unit form is used.
          if (XLBJDUtils.BaseUnitList.IndexOf(sHZHDW.ToUpper()) >= 0 && XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
          {
            dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sHZHDW, sJLDW, sJGBBZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
          }
          else
          {
            dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sHZHDW, sJLDW);
          }

          // Stored as strings and parsed again later, after the route-independent rounding and
          // conversion.
          sBJGJJ = dZDZHCCXS.ToString().Trim();
          sJGBJJ = dXSSDYS.ToString().Trim();
          sCLCB = dXSSDYS.ToString().Trim();
          sBJDHQCLCB = dXSSDYS.ToString().Trim();
        }
        #endregion
        #region 带入物价分离优先级
        else if (sWGCPBZ.Equals("Y"))
        {
          // With the flag set to "Y", everything is 0. Because the base price dJGBJJ is 0, the
          // list price is then also cleared below.
          dJLDWHSBL = 1;
          sJGBJJ = "0";
          sCLCB = "0";
          sBJGJJ = "0";
          sBJDHQCLCB = "0";
        }
        #endregion
        #region 报价方式:02-从价格表设定的QDGS进行计算得到
        else
        {
          // Route 02 for a regular price table. The else branch further down handles the JGE
          // table.
          if (!XLBJDUtils.IsJGEJGB(PageParam.GetRTrimString("JGBID")))
          {
            // The ratio is chosen the same way as in route 01, from the table's converted unit and
            // the quote unit.
            if (XLBJDUtils.BaseUnitList.IndexOf(sCSZSDWJLDWID.ToUpper()) >= 0 && XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
            {
              dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sCSZSDWJLDWID, sJLDW, sJGBBZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            }
            else
            {
              dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJGBJLDW, sJLDW);
            }

            //报价方案条件是否有计价参数特殊设置
            string sJGCIDS = PageParam.GetRTrimString("JGCIDS");

            //BJLY:报价来源，D当天实时计算,B价格表优先，C报价日期优先
            string sBJLY = PageParam.GetRTrimString("BJLY");
            //报价单的BJDHQ的成本来源标注
            string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");

            //JGBTJYS:价格表使用的计算方式1，2，3
            if (PageParam.GetRTrimString("JGBTJYS").Equals("3"))
            {
              // Calculation mode 3 hands the whole computation to CalculateQuotedPrices, which
              // fills the four price strings through ref.
              string sTBJCLID = PageParam.GetRTrimString("TBJCLID");
              string sLBJCLID = PageParam.GetRTrimString("LBJCLID");
              string sTJStr = PageParam.GetRTrimString("TJ");
              string sLJStr = PageParam.GetRTrimString("LJ");
              Dictionary<string, double> dicJLFYY;
              dicJLFYY = new Dictionary<string, double>();

              XLBJDUtils.CalculateQuotedPrices(sXLXHID, sXLGGID, sXLBZID, sDYDJID, PageParam.GetRTrimString("BJDID"), PageParam.GetRTrimString("BJRQ"), bHSBZ, tmpXSWS, sJGBID, PageParam.GetRTrimString("JGBIDS"), sJLDW, sJGBBZID, sCHZCFPFHZXXLYSB1_CFFSQD, PageParam.GetRTrimString("JSBLFS"), sTBJCLID, sLBJCLID, sTJStr, sLJStr, PageParam.GetRTrimString("NeedUpdBJDHQCLCB").Equals("Y"), ref sBJGJJ, ref sJGBJJ, ref sBJDHQCLCB, ref sCLCB, ref dicJLFYY);

              // This ratio converts from the quote unit to the table unit, the reverse of the call
              // order used for dJLDWHSBL. dJLDWHSBL is still applied after rounding below, so both
              // conversions reach the result.
              double dJLDWHSBL_2 = XLBJDUtils.GetJLDWHSBL_JG(sJLDW, sJGBJLDW);
              // Each string is parsed with a default of 0, scaled, and turned back into a string:
              // 12.5 with a ratio of 2 becomes 25.
              sBJGJJ = Convert.ToString(CMISproConvert.StrToFloat(sBJGJJ, 0) * dJLDWHSBL_2);
              sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB, 0) * dJLDWHSBL_2);
              sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB, 0) * dJLDWHSBL_2);
              sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ, 0) * dJLDWHSBL_2);
            }
            else
            {
              // Saves the original product keys. Later calls may replace sXLXHID and the others
              // through ref, and these copies are used to restore them.
              string sJGBCompute = sXLXHID;
              string sJGBZH = sXLGGID;
              string sJGBZP = sXLBZID;
              string sJGBYD = sDYDJID;

              // Filled only when calculation mode 1 finds a matching detail. The two ratios
              // default to 1, so they change nothing otherwise.
              int iFromJGBMXSYXH = 0;
              double dHSBL = 1;
              double dHBBL = 1;
              bool bEXITSYJG = false;
              if (PageParam.GetRTrimString("JGBTJYS").Equals("1"))
              {
                // Reports whether another table detail applies and fills its ordinal and the two
                // ratios.
                bEXITSYJG = XLBJDUtils.ExistedSYJGBMX(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, ref iFromJGBMXSYXH, ref dHSBL, ref dHBBL);
              }
              // Sources D and C take prices from the table directly. When the converted unit is a
              // base unit, the cost is then recomputed by GetCLCB_BJHQ.
              if (sBJLY.Equals("D") || sBJLY.Equals("C"))
              {
                XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bHSBZ, sCHZCFPFHZXXLYSB1_CFFSQD, ref sBJGJJ, ref sJGBJJ, ref sCLCB);
                if (!(XLBJDUtils.BaseUnitList.IndexOf(sCSZSDWJLDWID.ToUpper()) < 0))
                {
                  // Temporarily switches the keys to the matched detail so that the cost lookup
                  // uses that detail's product.
                  if (bEXITSYJG)
                    XLBJDUtils.GetPriceDetailByOrdinal(sJGBID, iFromJGBMXSYXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
                  Dictionary<string, double> dicCLCB = XLBJDUtils.GetCLCB_BJHQ(sBJFLID, sJGBID, sJGBZDRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBJLDW, sJGBBZID);
                  // Restores the caller's keys right after the lookup, so the code that follows
                  // sees the original product.
                  if (bEXITSYJG)
                  {
                    sXLXHID = sJGBCompute;
                    sXLGGID = sJGBZH;
                    sXLBZID = sJGBZP;
                    sDYDJID = sJGBYD;
                  }
                  // JgIsZero = 1 sets the flag. The indexer requires the lookup to return that
                  // key, and the key chosen below as well.
                  bJGFISZero = dicCLCB["JgIsZero"] == 1;
                  // Taxed quotes take CLCB and untaxed quotes take WSCLCB.
                  if (bHSBZ) sCLCB = dicCLCB["CLCB"].ToString();
                  else sCLCB = dicCLCB["WSCLCB"].ToString();
                }
              }
              else
              {
                // The other sources use GetFromJGB_BJRHQ only when the unit is a base unit and the
                // quote category has rows in XLXSBJFLBJRHQCL. Otherwise they use plain GetFromJGB.
                if (!(XLBJDUtils.BaseUnitList.IndexOf(sCSZSDWJLDWID.ToUpper()) < 0))
                {
                  if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", SqlEscape(sBJFLID))))
                  {
                    // The decimal-digit argument is CalcDecimalDigits when the split option is "Y"
                    // and the table unit is in CastUnitList. Otherwise it is the BJU002 option.
                    if (sCHZCFPFHZXXLYSB1_CFFSQD.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJGBJLDW.ToUpper()))
                    {
                      XLBJDUtils.GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, PageParam.GetRTrimString("BJRQ"), bHSBZ, XLBJDUtils.CalcDecimalDigits.ToString().Trim(), sBJFLID, sJGBJLDW, sJGBBZID, ref sBJGJJ, ref sJGBJJ, ref sCLCB, ref bJGFISZero);
                    }
                    else
                    {
                      XLBJDUtils.GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, PageParam.GetRTrimString("BJRQ"), bHSBZ, GetOption(100860000, "BJU002"), sBJFLID, sJGBJLDW, sJGBBZID, ref sBJGJJ, ref sJGBJJ, ref sCLCB, ref bJGFISZero);
                    }
                  }
                  else
                  {
                    XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bHSBZ, sCHZCFPFHZXXLYSB1_CFFSQD, ref sBJGJJ, ref sJGBJJ, ref sCLCB);
                  }
                }
                else
                {
                  XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bHSBZ, sCHZCFPFHZXXLYSB1_CFFSQD, ref sBJGJJ, ref sJGBJJ, ref sCLCB);
                }
              }

              // True when XLXSCLQD holds a row with WPID 'ZZZZ' for these keys. When true, it
              // blocks the key substitution and the cost overrides that follow.
              bool bZMINAPPS = false;
              // An empty DYDJID is compared as a single space, not as an empty literal.
              if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}'", SqlEscape(sXLXHID), SqlEscape(sXLGGID), SqlEscape(sXLBZID), sDYDJID.Equals("") ? " " : SqlEscape(sDYDJID))))
              {
                bZMINAPPS = true;
              }
              // Switches to the matched detail's keys again, after first copying the current keys
              // into the saved copies. The cost lookups below therefore use the substituted
              // product.
              if (bEXITSYJG && !bZMINAPPS)
              {
                sJGBCompute = sXLXHID;
                sJGBZH = sXLGGID;
                sJGBZP = sXLBZID;
                sJGBYD = sDYDJID;
                XLBJDUtils.GetPriceDetailByOrdinal(sJGBID, iFromJGBMXSYXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
              }

              // With BJDHQLY set to "1", the quote-day cost is taken from sCLCB and negated when
              // the zero flag is set: 8 becomes -8. Any other value uses GetCLCB_BJRHQ and a unit
              // ratio.
              if (sBJDHQLY.Trim().Equals("1"))
              {
                if (bJGFISZero) sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * -1);
                else sBJDHQCLCB = sCLCB;
              }
              else
              {
                // Resets bJGFISZero from this lookup, replacing any value set earlier.
                Dictionary<string, double> dicCLCB = XLBJDUtils.GetCLCB_BJRHQ(sJGBZDRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                bJGFISZero = dicCLCB["JgIsZero"] == 1;
                if (bJGFISZero)
                {
                  if (bHSBZ) sBJDHQCLCB = Convert.ToString(dicCLCB["CLCB"] * -1);
                  else sBJDHQCLCB = Convert.ToString(dicCLCB["WSCLCB"] * -1);
                }
                else
                {
                  if (bHSBZ) sBJDHQCLCB = dicCLCB["CLCB"].ToString();
                  else sBJDHQCLCB = dicCLCB["WSCLCB"].ToString();

                }

                //Base:报价日发货价*当前选择的报价方案的计量单位换算斤/报价方案的方案计量单位换算斤
                double dTmpHSBL_Tmp = XLBJDUtils.GetJLDWHSBL_JG(sJGBBZID, sJGBJLDW, sJGBBZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                // Scales the quote-day cost by the ratio from the price currency option to the
                // table unit.
                sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dTmpHSBL_Tmp);
              }

              // A "Y" for NeedUpdBJDHQCLCB replaces the quote-day cost with the GetCLCB_BJDHQ
              // value for this quote and date.
              if (PageParam.GetRTrimString("NeedUpdBJDHQCLCB").Equals("Y"))
              {
                Dictionary<string, double> dicCLCB = XLBJDUtils.GetCLCB_BJDHQ(PageParam.GetRTrimString("BJDID"), PageParam.GetRTrimString("BJRQ"), sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                if (bHSBZ) sBJDHQCLCB = dicCLCB["CLCB"].ToString(); else sBJDHQCLCB = dicCLCB["WSCLCB"].ToString();

                //Base:报价日发货价*当前选择的报价方案的计量单位换算斤/报价方案的方案计量单位换算斤
                double dTmpHSBL_Tmp = XLBJDUtils.GetJLDWHSBL_JG(sJGBBZID, sJGBJLDW, sJGBBZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                // The prices are recalculated from that cost only when the category flag
                // ABJDHQJSBJ is "Y" and the price record's ReferenceSource is "A".
                if (_BJFLXX.XLXSBJFL_ABJDHQJSBJ == "Y" && sJGBCSXX_JJLY == "A")
                {
                  // Applies when the table has a detail for these keys, or when the category's
                  // FJGBCPBJSBJ flag is "N".
                  if (XLBJDUtils.ISExistJGBMX(sJGBID, sJGCIDS, sXLXHID, sXLGGID, sXLBZID, sDYDJID) || _BJFLXX.XLXSBJFL_FJGBCPBJSBJ == "N")
                  {
                    // The base price becomes the unscaled quote-day cost, which is why it is
                    // copied before that cost is scaled below.
                    sJGBJJ = sBJDHQCLCB;
                    // The list price comes from GetCPJJbyCLCB. It is applied to the rounded base,
                    // rounded again, and multiplied by dHSBL, which stays 1 unless a detail match
                    // set it.
                    sBJGJJ = Convert.ToString(NumberUtils.RoundX(XLBJDUtils.GetCPJJbyCLCB(NumberUtils.RoundX(CMISproConvert.StrToFloat(sJGBJJ), tmpXSWS), PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("JGCIDS"), sXLXHID, sXLGGID, sXLBZID, sDYDJID), tmpXSWS) * dHSBL);
                    sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ) * dTmpHSBL_Tmp);
                    sBJGJJ = Convert.ToString(CMISproConvert.StrToFloat(sBJGJJ) * dTmpHSBL_Tmp);
                  }
                }

                // Scaling happens here, after the copy, so the base price and the cost are each
                // scaled exactly once.
                sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dTmpHSBL_Tmp);
              }

              #region 发货执行单带入调整
              // The mode returned by GetCPLJGS selects which ratio, if any, adjusts the costs
              // below.
              string sCHZCFPFHZXXLYS = XLBJDUtils.GetCPLJGS();
              // Restores the caller's keys whenever a substitution happened. In modes 2 and 4,
              // both costs are also scaled by the matched detail's ratio.
              if (bEXITSYJG && !bZMINAPPS)
              {
                sXLXHID = sJGBCompute;
                sXLGGID = sJGBZH;
                sXLBZID = sJGBZP;
                sDYDJID = sJGBYD;
                // Mode 2 uses dHSBL: a cost of 10 with 1.2 becomes 12.
                if (sCHZCFPFHZXXLYS=="2")
                {
                  sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dHSBL);
                  sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * dHSBL);
                }
                // Mode 4 uses dHBBL instead of dHSBL.
                if (sCHZCFPFHZXXLYS=="4")
                {
                  sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dHBBL);
                  sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * dHBBL);
                }
              }

              // Mode 3 replaces the quote-day cost with GetQuoteCostValue, whether or not a detail
              // matched. Only bZMINAPPS blocks it.
              if (!bZMINAPPS && sCHZCFPFHZXXLYS=="3")
              {
                double dchqCLCHChzDJ = XLBJDUtils.GetQuoteCostValue(PageParam.GetRTrimString("BJDID"), PageParam.GetRTrimString("BJRQ"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, bHSBZ, sJGBJLDW, sJGBBZID);
                sBJDHQCLCB = Convert.ToString(dchqCLCHChzDJ);
              }
              #endregion
            }
          }
          else
          {
            // JGE table route. It uses the same base-unit test for the ratio, but with the price
            // currency option as the source unit.
            if (XLBJDUtils.BaseUnitList.IndexOf(sCSZSDWJLDWID.ToUpper()) >= 0 && XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
            {
              dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJGBBZID, sJLDW, sJGBBZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            }
            else
            {
              dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJGBBZID, sJLDW);
            }

            string stmpLBJCLID = PageParam.GetRTrimString("TBJCLID");
            string stmpLBJCLID2 = PageParam.GetRTrimString("LBJCLID");
            string sTJStr = PageParam.GetRTrimString("TJ");
            string sLJStr = PageParam.GetRTrimString("LJ");
            // All costs on this route come from GetCLCB_JGE, which is given the two material IDs,
            // the TJ and LJ strings and the update flag.
            Dictionary<string, double> dicCLCB = XLBJDUtils.GetCLCB_JGE(PageParam.GetRTrimString("BJRQ"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, stmpLBJCLID, stmpLBJCLID2, sTJStr, sLJStr, bHSBZ, PageParam.GetRTrimString("NeedUpdBJDHQCLCB").Equals("Y"), PageParam.GetRTrimString("BJDID"));
            // The base price is set to the cost, and the quote-day cost is negated when the zero
            // flag is set.
            bJGFISZero = dicCLCB["JgIsZero"] == 1;
            sCLCB = dicCLCB["CLCB"].ToString();
            sJGBJJ = sCLCB;
            if (bJGFISZero)
            {
              sBJDHQCLCB = Convert.ToString(dicCLCB["CLCB"] * -1);
            }
            else
            {
              sBJDHQCLCB = sCLCB;
            }

            // Clear keeps the five Add calls from throwing if the dictionary already holds these
            // keys.
            dictXXJGGSYZ.Clear();
            dictXXJGGSYZ.Add("XLXHID", sXLXHID);
            dictXXJGGSYZ.Add("XLGGID", sXLGGID);
            dictXXJGGSYZ.Add("XLBZID", sXLBZID);
            dictXXJGGSYZ.Add("DYDJID", sDYDJID);
            dictXXJGGSYZ.Add("BJDJLDWHSBL", dJLDWHSBL.ToString().Trim());

            //XLBJD JGB表取对应的价格表字典翻译项
            XLBJDUtils.GetdsJGBYZ_JGE(PageParam.GetRTrimString("JGBID"), ref dsJGBBTYZ);

            //JGBTJYS:价格表使用的计算方式1，2，3
            sJGBTJYS = XLBJDUtils.GetJGBTJYSSByBJFLID(sBJFLID);

            //取出当前的报价条件下的需要添加的价格依据项目
            dictYZLXXH = XLBJDUtils.GetJGBTZYZ_JGE(PageParam.GetRTrimString("JGBID"), "0", dsJGBBTYZ, dictXXJGGSYZ);

            // Any listed key whose value in dictYZLXXH is 0 marks the list price for negation. The
            // indexer requires every listed key to be in dictYZLXXH.
            Dictionary<string, string> dictPairs = XLBJDInfo.GetJGBBTYZ(PageParam.GetRTrimString("JGBID"));
            if (dictPairs.Count > 0)
            {
              foreach (string sKey in dictPairs.Keys)
              {
                if (CMISproConvert.StrToFloat(dictYZLXXH[sKey]) == 0)
                {
                  iJCBHSL = -1;
                  break;
                }
              }
            }

            // The same check for this second list, with the sentinel -9999 in place of 0.
            Dictionary<string, string> dictPairs2 = XLBJDInfo.GetJGBFGQCPYZ(PageParam.GetRTrimString("JGBID"));
            if (dictPairs2.Count > 0)
            {
              foreach (string sKey in dictPairs2.Keys)
              {
                if (CMISproConvert.StrToFloat(dictYZLXXH[sKey]) == -9999)
                {
                  iJCBHSL = -1;
                  break;
                }
              }
            }
            // Cost rounded to tmpXSWS. It stays the list price unless calculation mode 1 evaluates
            // a formula.
            string sTempJGBJJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB), tmpXSWS).ToString().Trim();
            double dTempJGBJJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(sTempJGBJJ), tmpXSWS);

            // Mode 1 builds an arithmetic string and evaluates it. The dictionary values are
            // inserted as text, so they must be valid expression fragments.
            if (sJGBTJYS.Equals("1"))
            {
              string sCompute = "";
              // A non-empty JSGS formula replaces the built one, with every "JGBJJ" token swapped
              // for the rounded base.
              string sJGBJSGS = dictYZLXXH["JSGS"].Trim();
              if (sJGBJSGS.Equals(""))
              {
                if (dictYZLXXH["JJFirst"].Equals("1"))
                {
                  // JJ is added first: with a base of 100, JJ of 5 and JD of 1.1 (KD and SX of 1),
                  // (100+5)*1.1*1*1 = 115.5.
                  sCompute = "(" + sTempJGBJJ + "+" + dictYZLXXH["JJ"] + ")*(" + dictYZLXXH["JD"] + ")*(" + dictYZLXXH["KD"] + ")*(" + dictYZLXXH["SX"] + ")";
                }
                else
                {
                  // JJ is added last: 100*1.1*1*1+5 = 115.
                  sCompute = sTempJGBJJ + "*(" + dictYZLXXH["JD"] + ")*(" + dictYZLXXH["KD"] + ")*(" + dictYZLXXH["SX"] + ")+(" + dictYZLXXH["JJ"] + ")";
                }
              }
              else
              {
                sCompute = sJGBJSGS.Replace("JGBJJ", sTempJGBJJ);
              }
              // Any exception during evaluation sets the list price to 0 instead of stopping the
              // calculation.
              gtExpression cExpress = new gtExpression();
              try
              {
                dTempJGBJJ = NumberUtils.RoundX(cExpress.Evaluate(sCompute), 15);
              }
              catch
              {
                dTempJGBJJ = 0;
              }
            }

            // The zero flag negates the list price, the cost and the base price together. The
            // quote-day cost was already negated above.
            if (bJGFISZero)
            {
              sBJGJJ = Convert.ToString(dTempJGBJJ * -1);
              sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * -1);
              sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ) * -1);
            }
            else
            {
              sBJGJJ = dTempJGBJJ.ToString().Trim();
            }
          }
        }
        #endregion
        // From here on, every route continues with the same code. The four strings are parsed with
        // a default of 0.
        double dJGBBJJ = CMISproConvert.StrToFloat(sBJGJJ, 0);
        double dJGBJJ = CMISproConvert.StrToFloat(sJGBJJ, 0);
        dCLCB = CMISproConvert.StrToFloat(sCLCB, 0);
        dBJDHQCLCB = CMISproConvert.StrToFloat(sBJDHQCLCB, 0);
        // With the split option at "Y" and the table unit in CastUnitList, values are converted
        // first and rounded second. Otherwise they are rounded first. For example, 1.234 with a
        // ratio of 3 gives 3.70 when converted first and 1.23*3 = 3.69 when rounded first.
        if (sCHZCFPFHZXXLYSB1_CFFSQD.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJGBJLDW.ToUpper()))
        {
          dJGBBJJ *= dJLDWHSBL;
          dJGBJJ *= dJLDWHSBL;
          dCLCB *= dJLDWHSBL;
          dBJDHQCLCB *= dJLDWHSBL;

          // Rounding comes after conversion on this path, so the converted values have exactly
          // tmpXSWS decimals.
          dJGBBJJ = NumberUtils.RoundX(dJGBBJJ, tmpXSWS);
          dJGBJJ = NumberUtils.RoundX(dJGBJJ, tmpXSWS);
          dCLCB = NumberUtils.RoundX(dCLCB, tmpXSWS);
          dBJDHQCLCB = NumberUtils.RoundX(dBJDHQCLCB, tmpXSWS);
        }
        else
        {
          //先取整，再调整比，否则，调整价格会因为换成结算单位后的小数进位，导致价格增加，违背调整价格的初衷
          dJGBBJJ = NumberUtils.RoundX(dJGBBJJ, tmpXSWS);
          dJGBJJ = NumberUtils.RoundX(dJGBJJ, tmpXSWS);
          dCLCB = NumberUtils.RoundX(dCLCB, tmpXSWS);
          dBJDHQCLCB = NumberUtils.RoundX(dBJDHQCLCB, tmpXSWS);

          // Conversion comes after rounding on this path, so the results can have more decimals
          // than tmpXSWS.
          dJGBBJJ *= dJLDWHSBL;
          dJGBJJ *= dJLDWHSBL;
          dCLCB *= dJLDWHSBL;
          dBJDHQCLCB *= dJLDWHSBL;
        }

        // Math.Abs makes the list price negative whatever its sign: 50 becomes -50.
        if (iJCBHSL == -1) dJGBBJJ = Math.Abs(dJGBBJJ) * -1;

        //价格表基价为0,则该价格作废
        if (dJGBJJ == 0) dJGBBJJ = 0;

        // The new-row pricing uses the same formula and tag pipeline as the existing-row branch.
        // It starts from the list price just computed rather than from the caller's dJGBBJ.
        string sTZZDXJ = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
        if (!sTZZDXJ.Equals(""))
        {
          dCPBJ = XLBJDUtils.GetTZQCPBJ(dJGBBJJ.ToString(), sorYZZ01, sorYZZ02, sorYZZ03, sorYZZ04, sorYZZ05, sorYZZ06, sorYZZ07, sorYZZ08, sorYZZ09, sorYZZ10, sorYZZ11, sorYZZ12, sorYZZ13, sorYZZ14, sorYZZ15, sorYZZ16, sorYZZ17, sorYZZ18, sorYZZ19, sorYZZ20, dicChangedField, sTZZDXJ, sorTZZDXJ);
        }
        else
        {
          // A list price of 0, including one cleared because the base price is 0, skips every
          // adjustment.
          dCPBJ = dJGBBJJ;

          if (dCPBJ != 0)
          {
            double dTJYZ = 0; ;
            // Sums the JJ-tagged columns exactly as the existing-row branch does.
            for (i = sConColumnsCount; i < QueryGrid.Columns.Count - sAddColumnsCount; i++)
            {
              sColumnsID = QueryGrid.Columns[i].DataField;
              sColumnsText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
              if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(JJ)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dTJYZ += dicTJYZ[sColumnsID.Substring(5)];
              }
            }

            // The bJJFirst order applies here too: JJ is added before the percent tags when it is
            // set.
            if (bJJFirst)
            {
              dCPBJ += dTJYZ;
            }
            // Same tag order and formulas as above: JD, KD, DD, MD, MP, MX, DX, SX.
            for (i = sConColumnsCount; i < QueryGrid.Columns.Count - sAddColumnsCount; i++)
            {
              sColumnsID = QueryGrid.Columns[i].DataField;
              sColumnsText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
              if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(JD)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (1 + dicTJYZ[sColumnsID.Substring(5)] / 100);
              }
              else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(KD)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ / (1 - dicTJYZ[sColumnsID.Substring(5)] / 100);
              }
              else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(DD)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ / (1 + dicTJYZ[sColumnsID.Substring(5)] / 100);
              }
              else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(MD)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (1 - dicTJYZ[sColumnsID.Substring(5)] / 100);
              }
              else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(MP)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (dicTJYZ[sColumnsID.Substring(5)] / 100);
              }
              else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(MX)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5))) dCPBJ = dCPBJ * (dicTJYZ[sColumnsID.Substring(5)]);
              }
              else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(DX)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5)))
                {
                  if (dicTJYZ[sColumnsID.Substring(5)] != 0)
                  {
                    dCPBJ = dCPBJ / (dicTJYZ[sColumnsID.Substring(5)]);
                  }
                  else
                  {
                    dCPBJ = dCPBJ * 0;
                  }
                }
              }
              else if (PageParam.GetRTrimString("BJDYZ").Contains(sColumnsID.Substring(5) + "|" + sColumnsText + "(SX)"))
              {
                if (dicTJYZ.ContainsKey(sColumnsID.Substring(5)))
                {
                  if (dicTJYZ[sColumnsID.Substring(5)] >= 0) { dCPBJ = dCPBJ / (1 - dicTJYZ[sColumnsID.Substring(5)] / 100); }
                  else { dCPBJ = dCPBJ * (1 + dicTJYZ[sColumnsID.Substring(5)] / 100); }
                }
              }
            }
            // Otherwise the JJ total is added after all percent tags.
            if (!bJJFirst)
            {
              dCPBJ += dTJYZ;
            }
          }
        }

        // The same BTYZ zero rule. Every ID listed must be a key in dicTJYZ.
        string sTYZ2 = PageParam.GetRTrimString("BTYZ");
        if (!sTYZ2.Equals(""))
        {
          string[] sBTYZIDList = sTYZ2.Split(',');
          foreach (string tmpsBTYZID in sBTYZIDList)
          {
            if (dicTJYZ[tmpsBTYZID] == 0)
            {
              dCPBJ = Math.Abs(dCPBJ) * 0;
              break;
            }
          }
        }

        // Rounded to the larger digit count. Here TZQCPBJ is written from dCPBJ, and the caller's
        // dTZQCPBJ is left as passed.
        dCPBJ = NumberUtils.RoundX(dCPBJ, CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS);
        dicResultPairs.Add("XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());
        // Applies the dTZJG percent adjustment and rounds to sCPBJMRXSWS digits, as the
        // existing-row branch does.
        dCPBJ = XLBJDUtils.RoundSZ(dCPBJ * (1 + dTZJG / 100), CMISproConvert.StrToInt(sCPBJMRXSWS));

        //数量*产品报价
        double dTZQBJJE = NumberUtils.RoundX(dBJSL * dCPBJ, 2);
        //调整后金额
        double dSUMBJJE = dTZQBJJE + dTZJE;

        //价格增减 (正负已方向)
        double dJGBBJJCE = 0;
        // Same JCLLX modes as before, measured against the newly computed list price.
        if (PageParam.GetRTrimString("JCLLX").Equals("1"))
        dJGBBJJCE = dSUMBJJE - NumberUtils.RoundX(CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL, 2);
        else if (PageParam.GetRTrimString("JCLLX").Equals("2"))
          dJGBBJJCE = NumberUtils.RoundX(CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL, 2) - dSUMBJJE;
        else if (PageParam.GetRTrimString("JCLLX").Equals("4"))
        dJGBBJJCE = dSUMBJJE-NumberUtils.RoundX(CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL, 2);

        //价格增减 (正负已方向)
        double dJGBBJJC = 0;
        if (PageParam.GetRTrimString("JCLLX").Equals("1"))
          dJGBBJJC = dSUMBJJE - CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL;
        else if (PageParam.GetRTrimString("JCLLX").Equals("2"))
          dJGBBJJC = CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL - dSUMBJJE;
        else if (PageParam.GetRTrimString("JCLLX").Equals("4"))
        dJGBBJJC = dSUMBJJE - CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL;

        // Unrounded list amount, the divisor for modes 2 and 4.
        double dJGBBJJE = CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL;
        double dJGBBJJE2 = NumberUtils.RoundX(CMISproConvert.StrToFloat(dJGBBJJ.ToString(), 0) * dBJSL, 2);
        double dJGBBJJCL = 0;
        if (PageParam.GetRTrimString("JCLLX").Equals("1"))
        {
          if (dSUMBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJC * 100 / dSUMBJJE, 2);
        }
        else if (PageParam.GetRTrimString("JCLLX").Equals("2"))
        {
          if (dJGBBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJC * 100 / dJGBBJJE, 2);
        }
        else if (PageParam.GetRTrimString("JCLLX").Equals("3"))
        {
          if (dSUMBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJE * 100 / dSUMBJJE, 2);
        }
        //摘要的价格导向
        else if (PageParam.GetRTrimString("JCLLX").Equals("4"))
        {
          if (dJGBBJJE != 0) dJGBBJJCL = NumberUtils.RoundX(dJGBBJJC * 100 / dJGBBJJE, 2);
        }


        //成本价增减 (正负已方向)
        double dCLCBJC = 0;
        double dCLCBJCL = 0;
        // Same LJJCLLX modes, using the cost values converted and rounded above.
        if (PageParam.GetRTrimString("LJJCLLX").Equals("1"))
        {
          dCLCBJC = dSUMBJJE - CMISproConvert.StrToFloat(dCLCB.ToString(), 0) * dBJSL;
          if (dSUMBJJE != 0) dCLCBJCL = NumberUtils.RoundX(dCLCBJC * 100 / dSUMBJJE, 2);
        }
        else if (PageParam.GetRTrimString("LJJCLLX").Equals("2"))
        {
          dCLCBJC = dSUMBJJE - CMISproConvert.StrToFloat(dBJDHQCLCB.ToString(), 0) * dBJSL;
          if (dSUMBJJE != 0) dCLCBJCL = NumberUtils.RoundX(dCLCBJC * 100 / dSUMBJJE, 2);
        }
        else if (PageParam.GetRTrimString("LJJCLLX").Equals("3"))
        {
          dCLCBJC = dSUMBJJE - CMISproConvert.StrToFloat(dBJDHQCLCB.ToString(), 0) * dBJSL;
          if (CMISproConvert.StrToFloat(dBJDHQCLCB.ToString(), 0) * dBJSL != 0) dCLCBJCL = NumberUtils.RoundX((dCLCBJC * 100) / (CMISproConvert.StrToFloat(dBJDHQCLCB.ToString(), 0) * dBJSL), 2);
        }
        else if (PageParam.GetRTrimString("LJJCLLX").Equals("4"))
        {
          dCLCBJC = CMISproConvert.StrToFloat(dBJDHQCLCB.ToString(), 0) * dBJSL;
          if (dSUMBJJE != 0) dCLCBJCL = NumberUtils.RoundX(dCLCBJC * 100 / dSUMBJJE, 2);
        }

        //毛利率
        double dBJDHQGMLL = 0;
        // Gross margin in percent from the computed list price dJGBBJJ and the quote-day cost. Example: list
        // 100 and cost 80 give 20.
        if (dBJSL * dJGBBJJ != 0)
        {
          // A zero quantity or a zero list price leaves the margin at 0. The margin is computed
          // for the new-row route only.
          dBJDHQGMLL = NumberUtils.RoundX((dBJSL * dJGBBJJ - dBJSL * dBJDHQCLCB) / (dBJSL * dJGBBJJ) * 100, 2);
        }

        //吨产品碳排
        double dBJDHQTCPT = XLBJDUtils.GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
        // Same CLZL rule as the existing-row branch, with its own ratio variable.
        double dJLDWHSBL2 = 1;
        if (!(XLBJDUtils.sJCJLDWList_Weg.IndexOf(sJLDW.ToUpper()) < 0))
        {
          dJLDWHSBL2 = XLBJDUtils.GetCLZL_BJDJLDW(sJLDW);  //数量单位换
          dBJDHQTCPT = dBJSL * dJLDWHSBL2;    //根据报价数量得到标准数量公斤
        }
        else
        {
          dJLDWHSBL2 = XLBJDUtils.GetJLDWHSBL_JG(sJGBBZID, sJLDW);  //数量单位换
          dBJDHQTCPT *= dBJSL;
          dBJDHQTCPT *= dJLDWHSBL2;
        }


        // Tells the caller through ref that the quote header needs updating.
        bNeedUpdateXLXSBJD = true;
        // Writes the new sequence number. Every Add below throws if dicResultPairs already holds
        // the key, including TZYZ_ keys added in the column loop.
        dicResultPairs.Add("XLXSBJDMX_XH", iNewXH.ToString());
        dicResultPairs.Add("XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString());
        dicResultPairs.Add("XLXSBJDMX_BJJE", dSUMBJJE.ToString());

        //投资区调价额 / 报价数量 = 投资区调价 换单价
        double dTZHDJ = 0;
        // A zero quantity leaves the unit amount at 0.
        if (dBJSL != 0)
        {
          dTZHDJ = dSUMBJJE / dBJSL;
        }
        dicResultPairs.Add("TZHDJ", dTZHDJ.ToString().Trim());

        // The new-row route also stores the list price, the final price, the base price and both
        // costs, none of which the existing-row route writes.
        dicResultPairs.Add("XLXSBJDMX_JGBBJ", dJGBBJJ.ToString());
        dicResultPairs.Add("XLXSBJDMX_CPBJ", dCPBJ.ToString());
        // The values written here are the ones after the unit conversion and rounding
        // applied to the double values above.
        dicResultPairs.Add("XLXSBJDMX_JGBJJ", dJGBJJ.ToString());
        dicResultPairs.Add("XLXSBJDMX_CLCB", dCLCB.ToString());
        dicResultPairs.Add("XLXSBJDMX_BJDHQCLCB", dBJDHQCLCB.ToString());

        dicResultPairs.Add("XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString());
        dicResultPairs.Add("XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString());
        dicResultPairs.Add("XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString());
        dicResultPairs.Add("XLXSBJDMX_JGBBJLJJCL", dBJDHQGMLL.ToString());
        dicResultPairs.Add("XLXSBJDMX_CLZL", (dBJDHQTCPT).ToString());

        // Mirrors each stored result into dicChangedField, the same pairing used throughout the
        // method.
        AddChangedField(dicChangedField, "XLXSBJDMX_XH", iNewXH.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_BJJE", dSUMBJJE.ToString());

        AddChangedField(dicChangedField, "TZHDJ", dTZHDJ.ToString().Trim());

        AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJ", dJGBBJJ.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_CPBJ", dCPBJ.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_JGBJJ", dJGBJJ.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_CLCB", dCLCB.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_BJDHQCLCB", dBJDHQCLCB.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString().Trim());
        AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJLJJCL", dBJDHQGMLL.ToString());
        AddChangedField(dicChangedField, "XLXSBJDMX_CLZL", (dBJDHQTCPT).ToString().Trim());
        #endregion
      }
      #endregion
    }

  }
}

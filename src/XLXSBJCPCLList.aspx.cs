/*
 * Shows, for the quotation given by the BJDID page parameter, the kilograms of each material per
 * detail row, with one grid column per material. InitGrid runs on each load and fills two
 * dictionaries keyed by material ID, one holding a generated column key and one the material name,
 * but only for materials found in the quotation's 80 slots. GetSQLDataSet uses these dictionaries
 * to add the material columns and to sum each slot's scaled quantity into them. The query, paging
 * and report overrides all take their rows from GetSQLDataSet.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Common;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Exceptions;
using BraraRia.N_MISPRO.MessageBox;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Session;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
  public class XLBJD_JGECLZLList : BraraRia.N_MODEL.Page.SingleGridBase
  {
    protected BraraRia.N_CONTROL.gtGridView ContentGrid;

    private SalesQuoteProcessEntity entity = new SalesQuoteProcessEntity();

    //报价材料Grid上面的列名索引关系
    Dictionary<string, string> dicBJCLCloums_Index = new Dictionary<string, string>();

    //报价材料Grid上面的列名称关系
    Dictionary<string, string> dicBJCLCloums_Iname = new Dictionary<string, string>();

    /// <summary>
    /// Sets the base-page state that the query and paging handlers rely on. InitGrid runs before
    /// any query so the material dictionaries are filled, and because they are per-instance fields
    /// this happens again on every postback.
    /// </summary>
    protected void Page_Load(Object sender, EventArgs e)
    {

      UMID = 100860057;
      UMName = "报价产品材料重量详情";

      CurMaster = Master;
      ModuleGV = ContentGrid;
      CurEntity = entity;

      PageHeight = 600;
      PageWidth = 750;
      Master.EnableNewBtn = false;
      Master.EnableCopyBtn = false;
      Master.EnableViewBtn = false;
      Master.EnableEditBtn = false;  
      Master.EnableDeleteBtn = false;
      Master.EnableQueryBtn = false;

      InitPage();
      ModuleGV.OnClientDblClick = "return false;";

      InitGrid();
      if (!IsPostBack)
      {
        Master_OnStandardQuery(null, null);
      }
    }

    protected override void Master_OnStandardQuery(object sender, EventArgs e)
    {
      //GridView展示SQL--为了能够强制产生列
      entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
      base.Master_OnStandardQuery(sender, e);
      // The base query ran against a select that returns no rows; the rows actually bound come
      // from GetSQLDataSet and are passed with their row count.
      DataSet contentDataSet = GetSQLDataSet();
      entity.GridDataBind(ContentGrid, tSession);
      entity.GridDataBind(ContentGrid, contentDataSet.Tables[0], contentDataSet.Tables[0].Rows.Count);

      ContentGrid.DataSource = contentDataSet;
    }

    protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
      //GridView展示SQL--为了能够强制产生列
      entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
      // Clears the selection so a row index from the previous page is not carried onto the new
      // one.
      ContentGrid.SelectedIndex = -1;
      base.moduleGV_PageIndexChanging(sender, e);//普通
      DataSet contentDataSet = GetSQLDataSet();

      //检查是否有增加统计合计功能
      if (entity.ShowRecordCount)
      {
        GetLMTJColumn(ContentGrid);
      }
      entity.GridDataBind(ContentGrid, tSession);
      entity.GridDataBind(ContentGrid, contentDataSet.Tables[0], contentDataSet.Tables[0].Rows.Count);

      ContentGrid.DataSource = contentDataSet;
    }

    /*报表打印数据集*/
    protected override void ReportRecordSetAdd()
    {
      DataSet contentDataSet = GetSQLDataSet();
      // Uses the same dataset name as ReportDataSetAdd, so these rows line up with the fields
      // registered there.
      AddUserReportDataSet("CX_XLXSBJDMX_CLZL", contentDataSet);
      base.ReportRecordSetAdd();
    }

    /*报表字段*/
    protected override void ReportDataSetAdd()
    {
      // Called before the columns are walked: if the grid does not yet have its material columns,
      // this call adds them, so they are included in the field list.
      DataSet contentDataSet = GetSQLDataSet();
      for (int i = 0; i < ContentGrid.Columns.Count; i++)
      {
        // Each grid column must be a BoundField or the cast throws; every field is registered with
        // type S.
        string sFieldID = ((BoundField)ContentGrid.Columns[i]).DataField.Trim();
        string sCaption = ContentGrid.Columns[i].HeaderText;
        AddUserReportField("CX_XLXSBJDMX_CLZL", sFieldID, sCaption, "S");

      }

      base.ReportDataSetAdd();
    }


    private DataSet GetSQLDataSet()
    {
      string sBJDID = PageParam.GetRTrimString("BJDID");
      //计量单位换算关系
      string sJLDW_HSBL = GetOption(100860014, "BJU003");
      //重量乘以的系数
      double fNtZl = 1;
      //计量单位
      string sJLDW = "";
      //对应材料ID
      string sBJCL_BJCLID = "";

      TDatabase DB = TContextDatabases.GetDatabase("DBERP");
      SqlBuilder sqldata = new SqlBuilder(DB);
      DataSet DS_Content = new DataSet();
      sqldata.Clear();
      //GridView展示SQL--为了能够强制产生列
      sqldata.Add("select XLXSBJDMX_XSSX, XLXSBJDMX_XH, XLXSBJDMX_BJDID, ");
      sqldata.Add("  XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,rtrim(XLXSBJDMX_XLBZID)|| '|'|| rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSBJDMX_DYDJID, ");
      sqldata.Add("  XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL ");
      // Appends 80 slot pairs numbered with two digits, for example i = 7 gives XLXSBJDCLCB_CLID07
      // and XLXSBJDCLCB_CLSL07.
      for(int i=1;i<=80;i++)
      {
        sqldata.Add(string.Format(" ,XLXSBJDCLCB_CLID{0},XLXSBJDCLCB_CLSL{0} " , i.ToString().PadLeft(2, '0').Trim()));
      }
      sqldata.Add("  ,1 as px from  XLXSBJDCLCB  ");
      // The query starts from the material cost rows and left joins the detail line on quotation
      // ID and sequence number, so a cost row without a detail line still appears.
      sqldata.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJDCLCB_BJDID and XLXSBJDMX_XH = XLXSBJDCLCB_XH ");
      sqldata.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID "); 
      sqldata.Add(" where XLXSBJDCLCB_BJDID = :pBJDID ");
      sqldata.Add(" order by XLXSBJDMX_XSSX ");
      sqldata.ParamByName("pBJDID").Value = sBJDID;
      DS_Content = DB.OpenDataSet(sqldata);

      //动态添加报价单产品材料列 
      if (ContentGrid.ColumnsEx.Count > 8) //界面已初始化过
      {
        // More than eight extended columns means the material columns are already on the grid. In
        // that case only the DataTable gets a column per material, named by its generated key;
        // otherwise the grid column is added as well.
        foreach (var pair in dicBJCLCloums_Index)
        {
          string sKey = pair.Key;
          DS_Content.Tables[0].Columns.Add(dicBJCLCloums_Index[sKey]);
        }
      }
      else
      {
        foreach (var pair in dicBJCLCloums_Index)
        {
          string sKey = pair.Key;
          DS_Content.Tables[0].Columns.Add(dicBJCLCloums_Index[sKey]);
          // Each material column has the material name plus (Kg) as its header, six decimals, a
          // width of 120 and ShowZero off.
          AddColumn(dicBJCLCloums_Index[sKey], dicBJCLCloums_Iname[sKey] + "(Kg)", 6, 120, true, false, "");
        }
      }

      for (int i = 1; i <= DS_Content.Tables[0].Rows.Count; i++)
      {
        //根据产品代换系数计算单产品材料平均重量
        sJLDW = DS_Content.Tables[0].Rows[i - 1]["XLXSBJDMX_JLDW"].ToString().Trim();
        string sBJSL = DS_Content.Tables[0].Rows[i - 1]["XLXSBJDMX_BJSL"].ToString().Trim();
        // The per-row factor is the unit conversion ratio taken from the option string times the
        // quoted quantity; a ratio of 2 and a BJSL of 3 give 6.
        fNtZl = XLBJDUtils.GetJLDWHSBL_SL(sJLDW, sJLDW_HSBL) * CMISproConvert.StrToFloat(sBJSL);

        //转换材料类型和的重量
        for (int k = 1; k <= 80; k++)
        {
          string sBJCL = DS_Content.Tables[0].Rows[i - 1][string.Format("XLXSBJDCLCB_CLID{0}", k.ToString().Trim().PadLeft(2,'0'))].ToString().Trim();
          // Keeps the text before the first '|', so A01|x gives A01. Empty slots never match,
          // because InitGrid skips empty values when it builds the keys.
          sBJCL_BJCLID = sBJCL.Split('|').GetValue(0).ToString().Trim();
          if (dicBJCLCloums_Index.ContainsKey(sBJCL_BJCLID))
          {
            // Adds the slot quantity times the factor into that material's column, so slots naming
            // the same material accumulate: with a factor of 6, quantities 1.5 and 0.5 add 9 and
            // 3.
            DS_Content.Tables[0].Rows[i - 1][dicBJCLCloums_Index[sBJCL_BJCLID]] 
              = CMISproConvert.StrToFloat(DS_Content.Tables[0].Rows[i - 1][dicBJCLCloums_Index[sBJCL_BJCLID]].ToString().Trim())
              + CMISproConvert.StrToFloat(DS_Content.Tables[0].Rows[i - 1][string.Format("XLXSBJDCLCB_CLSL{0}", k.ToString().Trim().PadLeft(2, '0'))].ToString().Trim()) 
              * fNtZl;//计算选择了单位的数量
          }
        }

      }
      return DS_Content;
    }

    private void InitGrid()
    {
      dicBJCLCloums_Index.Clear();
      dicBJCLCloums_Iname.Clear();

      string sBJDID = PageParam.GetRTrimString("BJDID");

      //报价材料主数据
      Dictionary<string, string> dicBJCL_Index = new Dictionary<string, string>();
      dicBJCL_Index.Clear();

      //其中一个单产品材料统计情况列表
      Dictionary<string, string> dicBJCL_Tj = new Dictionary<string, string>();
      dicBJCL_Tj.Clear();

      string SQLDATA = "";
      string sBJCL_BJCLID = "";

      //查询报价材料
      TDatabase DB = TContextDatabases.GetDatabase("DBERP");
      SqlBuilder sqldata = new SqlBuilder(DB);
      sqldata.Clear();
      // Reads every material ID and name in ID order; each material's position in this list later
      // decides its column key.
      sqldata.Add(" select distinct XLXSBJCL_BJCLID ,XLXSBJCL_BJCLMC from XLXSBJCL order by XLXSBJCL_BJCLID ");
      DataSet DS_Source = DB.OpenDataSet(sqldata);
      if (DS_Source.Tables[0].Rows.Count > 0)
      {
        //先装入报价材料列表，有些材料会被多个单产品公用
        foreach (DataRow DR in DS_Source.Tables[0].Rows)
        {
          // Dictionary.Add throws if a trimmed ID repeats, and distinct applies to the ID and name
          // together.
          dicBJCL_Index.Add(DR[0].ToString().Trim(), DR[1].ToString().Trim());

        }
      }

      //查询单产品使用的材料类型
      sqldata.Clear();
      sqldata.Add("select XLXSBJDCLCB_BJDID, XLXSBJDCLCB_XH");
      for (int i = 1; i <= 80; i++)
      {
        sqldata.Add(string.Format(",XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim()));
      }
      sqldata.Add(" from XLXSBJDCLCB ");
      sqldata.Add(" where XLXSBJDCLCB_BJDID=:pBJDID ");
      sqldata.ParamByName("pBJDID").Value = sBJDID;
      DS_Source = DB.OpenDataSet(sqldata);

      if (DS_Source.Tables[0].Rows.Count > 0)
      {
        foreach (DataRow DR in DS_Source.Tables[0].Rows)
        {
          for (int i = 1; i <= 80; i++)
          {
            SQLDATA = DR[string.Format("XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim();
            if (SQLDATA.Equals(""))
            {
              continue;
            }
            if (SQLDATA.Contains("|"))
            {
              sBJCL_BJCLID = SQLDATA.Split('|')[0];
            }
            else
            {
              sBJCL_BJCLID = SQLDATA;
            }

            // Records each material used anywhere in the quotation once, however many slots or
            // rows name it.
            if (!dicBJCL_Tj.ContainsKey(sBJCL_BJCLID))
            {
              dicBJCL_Tj.Add(sBJCL_BJCLID, sBJCL_BJCLID);
            }

          }
        }

        // j counts every master material, used or not, so the key reflects the position in the
        // master list: the third material gets GetPseCode(2) even when it is the only one used.
        int j = 0;
        foreach (string sKey in dicBJCL_Index.Keys)
        {
          // Materials the quotation never uses get no entry and therefore no column.
          if (dicBJCL_Tj.ContainsKey(sKey))
          {
            string indexKey = XLBJDUtils.GetPseCode(j);
            dicBJCLCloums_Index.Add(sKey, indexKey);
            dicBJCLCloums_Iname.Add(sKey, dicBJCL_Index[sKey]);
          }

          j++;
        }
      }

    }

    /// <summary>
    /// Adds a visible BoundField and a matching extended column definition that carries the number
    /// formatting.
    /// </summary>
    private void AddColumn(string sDataField, string HeadText, Int32 NumberDecimalPlace, Int32 Width, Boolean ShowSubBit, Boolean ShowZero, string sHintTitle)
    {
      BoundField column = new BoundField();
      column.DataField = sDataField;
      column.HeaderText = HeadText;
      column.ItemStyle.Width = Width;
      column.HeaderStyle.Width = Width;
      column.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
      ContentGrid.Columns.Add(column);

      //加入gtgridview属性，否则数值没有格式化
      gtGridView_Column geColuun = new gtGridView_Column();

      geColuun.DataField = sDataField;
      geColuun.EditType = BraraRia.N_CONTROL.TEditType.Text;
      geColuun.NumberDecimalPlace = NumberDecimalPlace;
      geColuun.ShowSubBit = ShowSubBit;
      geColuun.ShowZero = ShowZero;
      geColuun.ShowHint = true;
      if (!sHintTitle.Equals(""))
      {
        geColuun.HintTitle = sHintTitle;
      }

      // Because each definition is inserted at index 0, the extended definitions end up in the
      // reverse of the order in which the columns were added.
      ContentGrid.ColumnsEx.Insert(0, geColuun);
    }


    public new BraraRia.N_MODEL.Page.MasterSingleGrid Master
    {
      get { return ((BraraRia.N_MODEL.Page.MasterSingleGrid)Page.Master); }
    }
  }
}

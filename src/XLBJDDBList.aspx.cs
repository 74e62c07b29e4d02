/*
 * Builds a side-by-side grid that compares the detail lines of one main quotation with any number
 * of comparison quotations. The main ID and the comma-separated comparison IDs live in
 * mainQuoteIdField and compareQuoteIdsField. They are filled from the "CXBJDID" page parameter on
 * first load, and later from selection dialogs or the swap menu. GetDBMXDataSet reads both fields,
 * builds one dynamic SQL statement with a left join per comparison quotation plus a totals row,
 * and appends matching grid columns. The query, paging, refresh and report paths all reload
 * through it. Row binding colours comparison cells red according to filter values from the query
 * entity, and the cell callback greys alternating column groups. Three role flags in hidden
 * fields, set on first load, feed the visibility of the trace button.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_PUBLIC.UrlQuery;
using BraraRia.N_MISPRO.Utils;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.FormLayout;
using BraraRia.N_MISPRO.Data;
using System.Drawing;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
public partial class XLBJDDBList : SingleGridBase
{
/// <summary>
/// Hides the base Master with a typed view; the cast throws if the page runs under a master page of
/// another type.
/// </summary>
public new MasterSingleGrid Master
{
get{ return (MasterSingleGrid)((Page)this).Master;}
}

/// <summary>
/// The order matters: CurMaster must be set before SetControlState uses it. SetControlState fills
/// the hidden quotation fields on first load, and the immediate query below reads them through
/// GetDBMXDataSet.
/// </summary>
protected void Page_Load(object sender,EventArgs e)
{
UMID=100860042;
UMName="报价单对比分析";
CurMaster = Master;
ModuleGV=grdGrid;
CurEntity = entity;
CurQueryEntity = queryentity;
sQueryURLTarget="XLBJDDBQuery.aspx";
PageHeight=500;
PageWidth=700;


// btnLJZS_Click reads these five keys from the selected row. XLXSBJDMX_XH is the main detail's
// sequence number, which is 0 on the totals row.
string[] myDataKeyNames ={"XLXSBJDMX_XLXHID","XLXSBJDMX_XLGGID","XLXSBJDMX_DYDJID","XLXSBJDMX_XLBZID","XLXSBJDMX_XH"};
DataKeyNames = myDataKeyNames;

SetControlState();


//取分厂的报价数量的小数位数
iXSWS = string.IsNullOrEmpty(GetOption(100860001, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860001, "BJU002"));

// Clamps the decimal places to the range 0..8. An option value of "12" gives 8 and "-1" gives 0.
// When the option is empty, 5 is used.
if(iXSWS<0)
{
    iXSWS = 0;
}
else if (iXSWS>8)
{
    iXSWS = 8;
}

InitPage();

// Grid double-clicks are swallowed on the client; the view and edit buttons are disabled in
// SetControlState.
ModuleGV.OnClientDblClick = "return false;";

if (!IsPostBack)
{
    // Both branches run the same query. It runs on first load when the page is set to execute by
    // default or when quotation IDs were passed in.
    if (IsDefaultExecute)
    {
        Master_OnStandardQuery(null, null);
    }
    else
    {
        if (!PageParam.GetRTrimString("CXBJDID").Equals(""))
        {
            Master_OnStandardQuery(null, null);
        }
    }
    
    // The flags start at "N" and become "Y" only for a configured role the current user holds in
    // USERROLE.
    XJYFlag.Value = "N";
    SJYFlag.Value = "N";
    HJYFlag.Value = "N";

    //获得当前登录人员的人员ID
    UserInfo curryxx;
    // RYID of this staff record is the user key matched against URUSERID below.
    curryxx = StaffDirectory.GetRYXXByGH(tSession.UserId);

    string sXJYRoldID;
    string sSJYRoldID;
    string sHJYRoldID;
    sXJYRoldID = string.Empty;
    sSJYRoldID = string.Empty;
    sHJYRoldID = string.Empty;

    BidFormConfig xPZ;
    // Any role id that is not configured stays an empty string.
    xPZ = XLBJDUtils.GetQuotationConfig(100860000);

    if (!String.IsNullOrEmpty(xPZ.SubordinateRoleId))
        sXJYRoldID = xPZ.SubordinateRoleId;

    if (!String.IsNullOrEmpty(xPZ.SuperiorRoleId))
        sSJYRoldID = xPZ.SuperiorRoleId;

    if (!String.IsNullOrEmpty(xPZ.PeerRoleId))
        sHJYRoldID = xPZ.PeerRoleId;

    if (CMISproDataBase.ExistsRecord("DBERP", " select 1 from USERROLE where " + CMISproDataBase.GetWhereEqual("URUSERID", curryxx.RYID) + " and " + CMISproDataBase.GetWhereEqual("URROLEID", sXJYRoldID)))
    {
        XJYFlag.Value = "Y";
    }
    if (CMISproDataBase.ExistsRecord("DBERP", " select 1 from USERROLE where " + CMISproDataBase.GetWhereEqual("URUSERID", curryxx.RYID) + " and " + CMISproDataBase.GetWhereEqual("URROLEID", sSJYRoldID)))
    {
        SJYFlag.Value = "Y";
    }
    if (CMISproDataBase.ExistsRecord("DBERP", " select 1 from USERROLE where " + CMISproDataBase.GetWhereEqual("URUSERID", curryxx.RYID) + " and " + CMISproDataBase.GetWhereEqual("URROLEID", sHJYRoldID)))
    {
        HJYFlag.Value = "Y";
    }
    btnTraceLink.Visible = GetbtnLJZSXS();

    // The caption comes from the first raw entry of the parameter. The width is computed first,
    // from the same string passed by ref, so the caption receives whatever that call leaves in it.
    if (!PageParam.GetRTrimString("CXBJDID").Equals(""))
    {
        string sBJDHQLJBM;
        sBJDHQLJBM = GetBJDHQLJBM(PageParam.GetRTrimString("CXBJDID").Split(',')[0]);
        if (!sBJDHQLJBM.Equals(""))
        {
            sBJDHQLJBM = sBJDHQLJBM + "追溯";
            btnTraceLink.Width = XLBJDUtils.GetBtnLength(ref sBJDHQLJBM);
            btnTraceLink.Caption = sBJDHQLJBM;
        }
    }
}

}
/// <summary>
/// The base query is pointed at a statement whose 1&lt;&gt;1 condition returns no rows, so the
/// standard query path runs without loading data. The real rows come from GetDBMXDataSet, which
/// must run after the base call because it initialises the entity's condition and appends the
/// dynamic columns.
/// </summary>
protected override void Master_OnStandardQuery(object sender, EventArgs e)
{

entity.EntityTable.QuerySelSql = "select TOP 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
base.Master_OnStandardQuery(sender, e);




DataSet ds;
ds = GetDBMXDataSet();

entity.GridDataBind(grdGrid, tSession);
// With no rows, or no table (no main quotation chosen), the grid keeps the empty result of the
// session bind above.
if (ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0) entity.GridDataBind(grdGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
grdGrid.DataSource=ds;



}
/// <summary>
/// Reads four filter values from the query entity with all spaces, tabs and line breaks removed.
/// Each cell of a comparison group is matched against the main quotation's cell of the same kind in
/// columns 5 to 8. Under "相同" equal cells turn red; under "不同" differing cells turn red; any other
/// value leaves the cells uncoloured. The comparison uses the rendered cell text.
/// </summary>
protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
{
string sBJSL;
string sJGBBJ;
string sCPBJ;
string sBJJE;
int i;

sBJSL = base.CurQueryEntity.FieldByName("BJSL").Value.Trim().Replace("\n", "").Replace(" ", "").Replace("	", "").Replace("\r", "");
sJGBBJ = base.CurQueryEntity.FieldByName("BiaoJ").Value.Trim().Replace("\n", "").Replace(" ", "").Replace("	", "").Replace("\r", "");
sCPBJ = base.CurQueryEntity.FieldByName("BaoJ").Value.Trim().Replace("\n", "").Replace(" ", "").Replace("	", "").Replace("\r", "");
sBJJE = base.CurQueryEntity.FieldByName("BJJE").Value.Trim().Replace("\n", "").Replace(" ", "").Replace("	", "").Replace("\r", "");

if(e.Row.RowType==DataControlRowType.DataRow)
{
    int iCount;
    iCount = ((GridView)grdGrid).Columns.Count;
    // Comparison columns repeat in groups of five. i=10 gives (10-3)%5=2 and pairs with cell 5.
    // i=11, 12 and 13 pair with cells 6, 7 and 8. i=14 gives 1, which is the next group's sequence
    // column, so it is skipped; i=15 starts the next group at 2.
    for(i=10;i<iCount;i++)
    {
        if((i-3)%5==2)
        {
            if(sBJSL=="相同")
            {
                if(e.Row.Cells[i].Text.Trim()==e.Row.Cells[5].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
            else if (sBJSL == "不同")
            {
                if (e.Row.Cells[i].Text.Trim() != e.Row.Cells[5].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
        }
        else if((i - 3) % 5 == 3)
        {
            if (sJGBBJ == "相同")
            {
                if (e.Row.Cells[i].Text.Trim() == e.Row.Cells[6].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
            else if (sJGBBJ == "不同")
            {
                if (e.Row.Cells[i].Text.Trim() != e.Row.Cells[6].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
        }
        else if ((i - 3) % 5 == 4)
        {
            if (sCPBJ == "相同")
            {
                if (e.Row.Cells[i].Text.Trim() == e.Row.Cells[7].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
            else if (sCPBJ == "不同")
            {
                if (e.Row.Cells[i].Text.Trim() != e.Row.Cells[7].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
        }
        else if ((i - 3) % 5 == 0)
        {
            if (sBJJE == "相同")
            {
                if (e.Row.Cells[i].Text.Trim() == e.Row.Cells[8].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
            else if (sBJJE == "不同")
            {
                if (e.Row.Cells[i].Text.Trim() != e.Row.Cells[8].Text.Trim())
                {
                    e.Row.Cells[i].Style.Add(System.Web.UI.HtmlTextWriterStyle.Color, "#ff0000");
                }
            }
        }
    }
}
// The base handler runs after the colouring, on every row type.
base.moduleGV_RowDataBound(sender, e);
}

/// <summary>
/// This is the same reload as the standard query, with the selection cleared first so no stale row
/// index survives. The menu swap and btnOPEN_Click call it directly with null arguments to refresh
/// the grid.
/// </summary>
protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
{




entity.EntityTable.QuerySelSql = "select TOP 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
grdGrid.SelectedIndex = -1;
base.moduleGV_PageIndexChanging(sender, e);




DataSet ds;
ds = GetDBMXDataSet();

entity.GridDataBind(grdGrid, tSession);
if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) entity.GridDataBind(grdGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
grdGrid.DataSource=ds;



}

/// <summary>
/// Registers two report datasets: the comparison rows under "CX_XLXSBJDMX", and a one-row table
/// holding the full quotation ID list under "DBBJDLIST".
/// </summary>
protected override void ReportRecordSetAdd()
{

DataSet ds;
ds = GetDBMXDataSet();
AddUserReportDataSet("CX_XLXSBJDMX", ds);

DataSet ds1 = new DataSet("DBBJDLIST");
AddUserReportDataSet("DBBJDLIST", ds1);
DataTable dt = new DataTable("table");
dt.Columns.Add("DBBJDID", typeof(string));
ds1.Tables.Add(dt);
DataRow dr = dt.NewRow();
// With main "A" and comparisons "B,C" the row holds "A,B,C"; with no comparisons it holds "A".
if (compareQuoteIdsField.Value.Equals(""))
{
    dr["DBBJDID"] = mainQuoteIdField.Value;
}
else
{
    dr["DBBJDID"] = mainQuoteIdField.Value + "," + compareQuoteIdsField.Value;
}

dt.Rows.Add(dr);



base.ReportRecordSetAdd();
}

/// <summary>
/// GetDBMXDataSet runs first because it appends the dynamic columns, which the loop then registers
/// as report fields.
/// </summary>
protected override void ReportDataSetAdd()
{


DataSet ds;
ds = GetDBMXDataSet();
for (int i = 0; i < ((GridView)grdGrid).Columns.Count; i++)
{
    // Every grid column must be a BoundField; any other field type makes this cast throw
    // InvalidCastException.
    string DataField=((BoundField)((GridView)grdGrid).Columns[i]).DataField.Trim();
    string FieldName=((GridView)grdGrid).Columns[i].HeaderText;
    AddUserReportField("CX_XLXSBJDMX", DataField, FieldName, "S");
}

AddUserReportField("DBBJDLIST", "DBBJDID", "对比报价单清单", "S");



base.ReportDataSetAdd();
}

/// <summary>
/// Returns the trimmed value from the quotation's category, or an empty string when the quotation
/// has no matching row.
/// </summary>
private string GetBJDHQLJBM(string sCurBJDID)
{
    TDatabase myDatabase;
    SqlBuilder mySql;
    DataSet ds;
    
    myDatabase = TContextDatabases.GetDatabase("DBERP");
    mySql = new SqlBuilder(myDatabase);

    mySql.Clear();
    // Only the category row of the given quotation is returned.
    mySql.Add("SELECT XLXSBJFL_BJDHQLJBM FROM XLXSBJFL INNER JOIN XLXSBJD ON XLXSBJD_BJFLID = XLXSBJFL_BJFLID WHERE XLXSBJD_BJDID=:pBJDID ");
    mySql.ParamByName("pBJDID").Value = sCurBJDID;
    ds = myDatabase.OpenDataSet(mySql);

    if (ds.Tables[0].Rows.Count > 0)
    {
        return ds.Tables[0].Rows[0]["XLXSBJFL_BJDHQLJBM"].ToString().Trim();
    }
                
return "";
}

/// <summary>
/// Disables all record-level buttons on the master. The sub-list button is shown only when
/// quotation IDs were passed in the parameter.
/// </summary>
private void SetControlState()
{
    CurMaster.EnableNewBtn = false;
    CurMaster.EnableCopyBtn = false;
    CurMaster.EnableEditBtn = false;
    CurMaster.EnableDeleteBtn = false;
    CurMaster.EnableWorkflowBtn = false;
    CurMaster.EnableViewBtn = false;

    if (!PageParam.GetRTrimString("CXBJDID").Equals(""))
    {
        btnSubQuoteList.Visible = true;
    }
    else
    {
        btnSubQuoteList.Visible = false;
    }

    // This runs on every load, before the role flags are set on first load; the first load sets it
    // again once the flags are set.
    btnTraceLink.Visible=GetbtnLJZSXS();


    // On first load the first ID becomes the main quotation and the rest become the comparison
    // list. For example, "A,,B,C" gives main "A" and comparisons "B,C" because empty entries are
    // dropped. On postbacks the hidden fields keep the values posted back by the client, so dialog
    // and menu changes persist.
    if (!IsPostBack)
    {
        if(!PageParam.GetRTrimString("CXBJDID").Equals(""))
        {
            string sCurBJDIDS;
            string[] sCurBJDIDList;
            sCurBJDIDS = PageParam.GetRTrimString("CXBJDID");
            sCurBJDIDList = sCurBJDIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            
            mainQuoteIdField.Value = sCurBJDIDList[0];
            // When only one ID is given, the count is 0 and the comparison list becomes empty.
            compareQuoteIdsField.Value = string.Join(",",sCurBJDIDList,1,sCurBJDIDList.Length-1);
        }
    }
        
}

/// <summary>
/// Decides whether the trace button is shown, using the first quotation in the page parameter. It
/// returns false unless the quotation's category answers XSBJDHQLJ() true and the user may open
/// module 100860044. When JLRBJCP is "Y", it returns false in three cases: there is no workflow,
/// the workflow step is "0010", or the applicant is the current user. Otherwise it returns true
/// when JLRBJCP is not "Y". When JLRBJCP is "Y", it returns false only if "btnLJ" appears in the
/// hidden list from GetHidJSLMList.
/// </summary>
private bool GetbtnLJZSXS()
{
    if (!PageParam.GetRTrimString("CXBJDID").Equals(""))
    {
        string sZBJDID;
        string sBJFLID;
        string sWPID;
        string sSQRID;

        sZBJDID = "";
        sBJFLID = "";
        sWPID = "";
        sSQRID = "";
        string sCurBJDIDS = PageParam.GetRTrimString("CXBJDID");
        string[] sCurBJDIDList;
        sCurBJDIDList = sCurBJDIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (sCurBJDIDList.Length > 0)
        {
            sZBJDID = sCurBJDIDList[0].Trim();
        }

        TDatabase myDatabase;
        SqlBuilder mySql;

        
        myDatabase = TContextDatabases.GetDatabase("DBERP");
        mySql = new SqlBuilder(myDatabase);
        mySql.Clear();
        mySql.Add("SELECT XLXSBJD_BJFLID,XLXSBJD_WPID,XLXSBJD_SQRID FROM XLXSBJD WHERE XLXSBJD_BJDID=:pBJDID ");
        mySql.ParamByName("pBJDID").Value = sZBJDID;
        DataSet ds;
        ds = myDatabase.OpenDataSet(mySql);

        // If the quotation is not found, category, workflow and applicant stay empty.
        if (ds.Tables[0].Rows.Count > 0)
        {
            sBJFLID = ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            sWPID = ds.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
            sSQRID = ds.Tables[0].Rows[0]["XLXSBJD_SQRID"].ToString().Trim();
        }

        ComponentCategoryInfo BJFL;
        string sJLRBJCP;
        string sJSLMList;
        BJFL = XLBJDUtils.GetBJFLXX(sBJFLID);
        sJLRBJCP = BJFL.XLXSBJFL_JLRBJCP;
        // The three role flags are passed as booleans, so their current hidden-field values affect
        // the result.
        sJSLMList = XLBJDUtils.GetHidJSLMList(sBJFLID, XJYFlag.Value.Equals("Y"), SJYFlag.Value.Equals("Y"), HJYFlag.Value.Equals("Y"));

        if (BJFL.XSBJDHQLJ() && CheckModule("100860044"))
        {
            if (sWPID.Equals(""))
            {
                if (sJLRBJCP.Equals("Y"))
                {
                    return false;
                }
            }
            else
            {
                string sWFSTATE;
                // The workflow step id of the quotation's workflow instance is looked up under
                // "XLXSBJ_BJD".
                sWFSTATE = BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID("XLXSBJ_BJD", sWPID);
                if (sWFSTATE.Equals("0010"))
                {
                    if (sJLRBJCP.Equals("Y"))
                    {
                        return false;
                    }
                }
                else
                {
                    if (sSQRID.Equals(tSession.RYID.Trim()))
                    {
                        if (sJLRBJCP.Equals("Y"))
                        {
                            return false;
                        }
                    }
                }
            }

            if (!sJLRBJCP.Equals("Y"))
            {
                if (BJFL.XSBJDHQLJ())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //判断是否有讨论权限
                if (!sJSLMList.Trim().Equals(""))
                {
                    string[] sBtnList;
                    // Entries are trimmed before matching, so "btnA, btnLJ" still hides the
                    // button.
                    sBtnList = sJSLMList.Split(new char[] { ',' });
                    for (int i = 0; i < sBtnList.Length; i++)
                    {
                        string strBtn = sBtnList[i].Trim();
                        switch (strBtn)
                        {
                            case "btnLJ":
                                return false;
                        }
                    }
                }
                return true;
            }
        }
        else
        {
            return false;
        }
    }
    else
    {
        return false;
    }
}

/// <summary>
/// Returns an empty DataSet with no tables after showing a message when no main quotation is set;
/// callers check Tables.Count before binding. Otherwise it runs a single query and appends the grid
/// columns for the main group and each comparison group.
/// </summary>
private DataSet GetDBMXDataSet()
{
    base.InitEntityByCondition();


    string sFIELD_XH = "";
    

    TDatabase myDatabase;
    SqlBuilder mySql;
    myDatabase = TContextDatabases.GetDatabase("DBERP");
    mySql = new SqlBuilder(myDatabase);

    string sBJDIDS;
    if (mainQuoteIdField.Value.Equals(""))
    {
        base.ShowMessage("请选择主报价单后再查询！");
        DataSet ds1;
        ds1 = new DataSet();
        return ds1;
    }
    else
    {
        if (compareQuoteIdsField.Value.Equals(""))
        {
            sBJDIDS = mainQuoteIdField.Value;
        }
        else
        {
            sBJDIDS = mainQuoteIdField.Value + "," + compareQuoteIdsField.Value; ;
        }
        string[] sCurBJDIDList;
        // Index 0 is the main quotation and indexes 1..n are comparisons; every loop below starts
        // at 1.
        sCurBJDIDList = sBJDIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        string sSELECT;
        string sSELECTX;
        sSELECT = @"    select 
                                    b.XH,b.XLXSBJDMX_XLXHID,b.XLXSBJDMX_XLGGID,b.XLXSBJDMX_XLBZID,b.XH as XLXSBJDMX_XH,
                                    rtrim(b.XLXSBJDMX_XLBZID)+'|'+rtrim(XLBZ_XLBZLXMC) as XLBZID,
                                    case when b.ID=1 then b.XLXSBJDMX_DYDJID when b.ID=2 then '合计' end as XLXSBJDMX_DYDJID,
                                    b.BJSL,b.JGBBJ,b.CPBJ,b.BJJE  ";
        sSELECTX = "";
        for (int i = 1; i < sCurBJDIDList.Length; i++)
        {
            // Comparison aliases append "0" and the index. Index 1 gives XH01 and BJSL01, and
            // index 12 gives XH012. GetCellParams relies on this naming.
            sSELECTX = @" ,b.XH0{0},b.BJSL0{0},b.JGBBJ0{0},b.CPBJ0{0},b.BJJE0{0} ";
            sSELECTX = string.Format(sSELECTX, i.ToString());
            sSELECT = sSELECT + sSELECTX;
        }



        // The middle layer cross-joins the detail rows with IDX rows 1 and 2. Row 1 groups by the
        // full keys, so it keeps one row per main detail line. Row 2 blanks every key, so all
        // lines collapse into one totals row. Quantity and amount are summed in both; list price
        // and quote are summed only for row 1, so they read 0 on the totals row.
        sSELECT = sSELECT + " from (select IDX_ID as ID, ";
        sSELECTX = @" case when IDX_ID=1 then a.XH when IDX_ID=2 then 0 end as XH,
                              case when IDX_ID=1 then a.XLXSBJDMX_XLXHID when IDX_ID=2 then '' end as XLXSBJDMX_XLXHID,
                              case when IDX_ID=1 then a.XLXSBJDMX_XLGGID when IDX_ID=2 then '' end as XLXSBJDMX_XLGGID,
                              case when IDX_ID=1 then a.XLXSBJDMX_DYDJID when IDX_ID=2 then '' end as XLXSBJDMX_DYDJID,
                              case when IDX_ID=1 then a.XLXSBJDMX_XLBZID when IDX_ID=2 then '' end as XLXSBJDMX_XLBZID,
                              sum(a.BJSL) as BJSL,
                              sum(case when IDX_ID=1 then a.JGBBJ else 0 end) as JGBBJ,
                              sum(case when IDX_ID=1 then a.CPBJ else 0 end) as CPBJ,
                              sum(a.BJJE) as BJJE ";
        sSELECT = sSELECT + sSELECTX;
        for (int i = 1; i < sCurBJDIDList.Length; i++)
        {
            sSELECTX = @" ,case when IDX_ID=1 then a.XH0{0} when IDX_ID=2 then 0 end as XH0{0},
                                  sum(a.BJSL0{0}) as BJSL0{0},
                                  sum(case when IDX_ID=1 then a.JGBBJ0{0} else 0 end) as JGBBJ0{0},
                                  sum(case when IDX_ID=1 then a.CPBJ0{0} else 0 end) as CPBJ0{0},
                                  sum(a.BJJE0{0}) as BJJE0{0} ";
            sSELECTX = string.Format(sSELECTX, i.ToString());
            sSELECT = sSELECT + sSELECTX;
        }

        sSELECT = sSELECT + " from ( select  ";
        // Here XH is the main detail's own sequence number. The ROW_NUMBER column named XH inside
        // a0 is used only for the joins.
        sSELECT = sSELECT + @"
                                a0.XLXSBJDMX_XH as XH,
                                a0.XLXSBJDMX_XLXHID ,
                                a0.XLXSBJDMX_XLGGID ,
                                a0.XLXSBJDMX_DYDJID ,
                                a0.XLXSBJDMX_XLBZID ,
                                a0.XLXSBJDMX_BJSL as BJSL,
                                a0.XLXSBJDMX_JGBBJ as JGBBJ,
                                a0.XLXSBJDMX_CPBJ as CPBJ,
                                a0.XLXSBJDMX_BJJE as BJJE  ";

        for (int i = 1; i < sCurBJDIDList.Length; i++)
        {
            sSELECTX = @"   ,isnull(a{0}.XLXSBJDMX_XH,0) as XH0{0},
                                    isnull(a{0}.XLXSBJDMX_BJSL,0) as BJSL0{0},
                                    isnull(a{0}.XLXSBJDMX_JGBBJ,0) as JGBBJ0{0},
                                    isnull(a{0}.XLXSBJDMX_CPBJ,0) as CPBJ0{0},
                                    isnull(a{0}.XLXSBJDMX_BJJE,0) as BJJE0{0} ";
            sSELECTX = string.Format(sSELECTX, i.ToString());
            sSELECT = sSELECT + sSELECTX;
        }
        sSELECT = sSELECT + " from ( ";

        string sSQLTABLE;
        sSQLTABLE = "";
        // ROW_NUMBER numbers lines within each group of equal XLXHID, XLGGID, DYDJID and XLBZID
        // values, ordered by sequence number, so repeated products pair first-with-first across
        // quotations.
        sSQLTABLE = @"SELECT 
					XLXSBJDMX_XH,
					XLXSBJDMX_XLXHID,
					XLXSBJDMX_XLGGID,
					XLXSBJDMX_DYDJID,
					XLXSBJDMX_XLBZID,
					XLXSBJDMX_BJSL,
					XLXSBJDMX_JGBBJ,
					XLXSBJDMX_CPBJ,
					XLXSBJDMX_BJJE,
				    ROW_NUMBER() OVER(PARTITION BY XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLBZID ORDER BY XLXSBJDMX_XH) AS XH
					FROM XLXSBJDMX
					WHERE XLXSBJDMX_BJDID = '{0}'
				) a0";
        // The quotation ID is embedded as a literal with single quotes doubled.
        sSELECT = sSELECT + string.Format(sSQLTABLE, sCurBJDIDList[0].Replace("'", "''"));

        for (int i = 1; i < sCurBJDIDList.Length; i++)
        {
            // Each comparison quotation is left-joined on the four keys plus its row number. A
            // main line with no match gets 0 in that quotation's columns through isnull. For
            // example, if main A has two lines of one product and B has one, only A's first line
            // finds B's values.
            sSQLTABLE = @" left join (
					        SELECT 
					        XLXSBJDMX_XH,
					        XLXSBJDMX_XLXHID,
					        XLXSBJDMX_XLGGID,
					        XLXSBJDMX_DYDJID,
					        XLXSBJDMX_XLBZID,
					        XLXSBJDMX_BJSL,
					        XLXSBJDMX_JGBBJ,
					        XLXSBJDMX_CPBJ,
					        XLXSBJDMX_BJJE,
				            ROW_NUMBER() 
					        OVER(
					        PARTITION BY 
					        XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLBZID ORDER BY XLXSBJDMX_XH) AS XH
					        FROM XLXSBJDMX
					        WHERE XLXSBJDMX_BJDID = '{0}'
				        ) a{1} 
                        ON a{1}.XLXSBJDMX_XLXHID =a0.XLXSBJDMX_XLXHID
				        and a{1}.XLXSBJDMX_XLGGID=a0.XLXSBJDMX_XLGGID
				        and a{1}.XLXSBJDMX_DYDJID=a0.XLXSBJDMX_DYDJID
				        and a{1}.XLXSBJDMX_XLBZID=a0.XLXSBJDMX_XLBZID
				        AND a{1}.XH = a0.XH";

            sSQLTABLE = string.Format(sSQLTABLE, sCurBJDIDList[i].Replace("'", "''"), i.ToString());
            sSELECT = sSELECT + sSQLTABLE;
        }

        // Each comparison's sequence column joins the grouping, so row 1 still yields exactly one
        // row per main line.
        sSELECT = sSELECT + "  ) a,IDX where IDX_ID>=1 and IDX_ID<=2 group by IDX_ID,  ";
        sSELECTX = @"case when IDX_ID=1 then a.XH when IDX_ID=2 then 0 end,
                        case when IDX_ID=1 then a.XLXSBJDMX_XLXHID when IDX_ID=2 then '' end,
                        case when IDX_ID=1 then a.XLXSBJDMX_XLGGID when IDX_ID=2 then '' end,
                        case when IDX_ID=1 then a.XLXSBJDMX_DYDJID when IDX_ID=2 then '' end,
                        case when IDX_ID=1 then a.XLXSBJDMX_XLBZID when IDX_ID=2 then '' end  ";
        sSELECT = sSELECT + sSELECTX;

        for (int i = 1; i < sCurBJDIDList.Length; i++)
        {
            sSELECTX = @" ,case when IDX_ID=1 then a.XH0{0} when IDX_ID=2 then 0 end ";
            sSELECTX = string.Format(sSELECTX, i.ToString());
            sSELECT = sSELECT + sSELECTX;
        }
        // The outer layer labels the totals row's DYDJID column with '合计' and looks up the XLBZ
        // name. Ordering by ID then XH lists detail rows by main sequence and puts the totals row
        // last.
        sSELECT = sSELECT + " ) b left join XLBZ on XLBZ_XLBZID=b.XLXSBJDMX_XLBZID order by ID,XH ";

        mySql.Add(sSELECT);

        DataSet ds;
        ds = myDatabase.OpenDataSet(mySql);


        string sWidth = "";
        sFIELD_XH = "XH";
        // Each group's sequence column is headed by its quotation ID. Sequence columns show 0
        // decimals, quantities 3, and prices and amounts iXSWS.
        AddColumn(sFIELD_XH, sCurBJDIDList[0], 0, 80, true,false ,sWidth);

        sFIELD_XH = "BJSL";
        AddColumn(sFIELD_XH, "报价数量", 3, 80, true,false ,sWidth);

        sFIELD_XH = "JGBBJ";
        AddColumn(sFIELD_XH, "表价", iXSWS, 80, true,false ,sWidth);

        sFIELD_XH = "CPBJ";
        AddColumn(sFIELD_XH, "报价", iXSWS, 80, true,false ,sWidth);

        sFIELD_XH = "BJJE";
        AddColumn(sFIELD_XH, "报价金额", iXSWS, 80, true,false ,sWidth);

        for (int i = 1; i < sCurBJDIDList.Length; i++)
        {
            sFIELD_XH = "XH0{0}";
            sFIELD_XH = string.Format(sFIELD_XH, i.ToString());
            AddColumn(sFIELD_XH, sCurBJDIDList[i], 0, 80, true,false ,sWidth);

            sFIELD_XH = "BJSL0{0}";
            sFIELD_XH = string.Format(sFIELD_XH, i.ToString());
            AddColumn(sFIELD_XH, "报价数量", 3, 80, true,false ,sWidth);

            sFIELD_XH = "JGBBJ0{0}";
            sFIELD_XH = string.Format(sFIELD_XH, i.ToString());
            AddColumn(sFIELD_XH, "表价", iXSWS, 80, true,false ,sWidth);

            sFIELD_XH = "CPBJ0{0}";
            sFIELD_XH = string.Format(sFIELD_XH, i.ToString());
            AddColumn(sFIELD_XH, "报价", iXSWS, 80, true,false ,sWidth);

            sFIELD_XH = "BJJE0{0}";
            sFIELD_XH = string.Format(sFIELD_XH, i.ToString());
            AddColumn(sFIELD_XH, "报价金额", iXSWS, 80, true,false ,sWidth);
        }

        return ds;
    }
}

/// <summary>
/// Adds a right-aligned fixed-width BoundField to Columns, plus a numeric format descriptor for the
/// same DataField. The descriptor goes at position 0 of ColumnsEx, so ColumnsEx holds them in
/// reverse order of Columns.
/// </summary>
private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace,int Width, bool ShowSubBit, bool ShowZero, string sHintTitle)
{
    BoundField column = new BoundField();
    column.DataField = sDataField;
    column.HeaderText = HeadText;
    column.ItemStyle.Width = Unit.Pixel(Width);
    column.HeaderStyle.Width = Unit.Pixel(Width);
    column.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
    grdGrid.Columns.Add(column);

    gtGridView_Column gc;
    gc = new gtGridView_Column();
    gc.DataField = sDataField;
    gc.EditType = BraraRia.N_CONTROL.TEditType.Number;
    gc.NumberDecimalPlace = NumberDecimalPlace;
    gc.ShowSubBit = ShowSubBit;
    gc.ShowZero = ShowZero;
    gc.ShowHint = true;
    gc.HintTitle = sHintTitle;
    grdGrid.ColumnsEx.Insert(0, gc);
}

/// <summary>
/// True only when the module parsed from sUMID is active and the user's right on it has Open set.
/// </summary>
private bool CheckModule(string sUMID)
{
    int UserID;
    UserRight myUserRight;
    bool Active;
    UserID = CMISproConvert.StrToInt(sUMID);
    myUserRight = OpRightUtils.GetUserRight(tSession.UserId, UserID);
    Active = DSActiveModule.IsActiveModule(UserID)  && (myUserRight.Open);
    return Active;
}

/// <summary>
/// Takes the IDs from the page parameter, not from the hidden fields. "A, B ,C" passes CurBJDID "A"
/// and LevBJDID "B,C".
/// </summary>
protected void btnZJEDB_Click(object sender, EventArgs e)
{
    string sCurBJDID;
    string sLevBJDID;
    sCurBJDID = "";
    sLevBJDID = "";
    if (!PageParam.GetRTrimString("CXBJDID").Equals(""))
    {
        string sCurBJDIDS;
        string[] sCurBJDIDList;
        sCurBJDIDS = PageParam.GetRTrimString("CXBJDID");
        sCurBJDIDList = sCurBJDIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (sCurBJDIDList.Length > 0)
        {
            sCurBJDID = sCurBJDIDList[0].Trim();
            for (int i = 1; i < sCurBJDIDList.Length; i++)
            {
                sLevBJDID = sLevBJDID + sCurBJDIDList[i].Trim() + ",";
            }
            sLevBJDID = sLevBJDID.TrimEnd(new char[] { ',' });
        }
    }

    TPageParams sParams;
    sParams = new TPageParams();
    sParams.UrlPath = "XLBJDDB_ZJEList.aspx";
    sParams.AddString("CurBJDID", sCurBJDID);
    sParams.AddString("LevBJDID", sLevBJDID);


    OpenDialog(sParams);
}

/// <summary>
/// The dialog receives the client IDs of the hidden fields it may fill and of txtOPEN. btnOPEN is
/// passed as the control to trigger afterwards.
/// </summary>
protected void btnZBJD_Click(object sender, EventArgs e)
{
    TPageParams pageParams;
    pageParams = new TPageParams();
    pageParams.UrlPath = "XLBJD_BDBJSelList.aspx";
    pageParams.Title = "选择主报价单";
    pageParams.AddString("txtZBJDIDJL", mainQuoteIdField.ClientID);
    pageParams.AddString("BJDLX", "ZBJD");
    pageParams.AddString("txtBJFLID", txtBJFLID.ClientID);
    pageParams.AddString("txtKH", customerCodeField.ClientID);
    pageParams.AddString("txtXM", txtXM.ClientID);
    pageParams.AddString("txtOPEN", txtOPEN.ClientID);
    OpenFuncModuleDialog(100860000, pageParams, btnOPEN.ClientID);
}

/// <summary>
/// The main quotation's category, customer and project name are looked up and passed as filter
/// values. Only the comparison field and txtOPEN go over as client IDs.
/// </summary>
protected void btnDBBJD_Click(object sender, EventArgs e)
{
    string sBJFLID;
    string sKH;
    string sXM;
    if (mainQuoteIdField.Value.Equals(""))
    {
        base.ShowMessage("请先选择主报价单！");
    }
    else
    {
        sBJFLID = "";
        sKH = "";
        sXM = "";
        TDatabase myDatabase;
        SqlBuilder mySql;
        myDatabase = TContextDatabases.GetDatabase("DBERP");
        mySql = new SqlBuilder(myDatabase);
        mySql.Clear();
        mySql.Add("SELECT XLXSBJD_BJFLID, XLXSBJD_KH, XLXSBJD_XMMC ");
        mySql.Add("FROM XLXSBJD ");
        mySql.Add("WHERE XLXSBJD_BJDID = :pBJDID");
        mySql.ParamByName("pBJDID").Value = mainQuoteIdField.Value;
        DataSet ds;
        ds = myDatabase.OpenDataSet(mySql);

        if (ds.Tables[0].Rows.Count > 0)
        {
            sBJFLID = ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            sKH = ds.Tables[0].Rows[0]["XLXSBJD_KH"].ToString().Trim();
            sXM = ds.Tables[0].Rows[0]["XLXSBJD_XMMC"].ToString().Trim();
        }

        TPageParams pageParams;
        pageParams = new TPageParams();
        pageParams.UrlPath = "XLBJD_BDBJSelList.aspx";
        pageParams.Title = "选择对比报价单";
        pageParams.AddString("txtDBBJDIDJL", compareQuoteIdsField.ClientID);
        pageParams.AddString("BJDLX", "DBBJD");
        pageParams.AddString("txtBJFLID", sBJFLID);
        pageParams.AddString("txtKH", sKH);
        pageParams.AddString("txtXM", sXM);
        pageParams.AddString("txtOPEN", txtOPEN.ClientID);
        OpenFuncModuleDialog(100860000, pageParams, btnOPEN.ClientID);
    }
}

/// <summary>
/// Rebuilds the menu on each open with one node for the current main ID, or no node when none is
/// set.
/// </summary>
protected void btnZBJD_DropDown(object sender, EventArgs e)
{
    string sCurBJDID = "";

    this.btnMainQuoteSelect.Nodes.Clear();


    sCurBJDID = mainQuoteIdField.Value;
    if (sCurBJDID != "") this.btnMainQuoteSelect.Nodes.Add(new gtTreeNode(sCurBJDID, sCurBJDID));

    MenuAreaUpdate();
}

protected void btnDBBJD_DropDown(object sender, EventArgs e)
{
    //当下拉列表显示，将实时读取，加载已选模块
    string sCurBJDID = "";

    this.btnDBBJD.Nodes.Clear();

    sCurBJDID = compareQuoteIdsField.Value;
    string[] sCurBJDIDList;
    sCurBJDIDList = sCurBJDID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    // Each comparison ID gets two nodes. The first has the ID as its value and opens that
    // quotation; the second has the list index as its value and swaps that quotation with the main
    // one.
    for (int i = 0; i < sCurBJDIDList.Length; i++)
    {
        btnDBBJD.Nodes.Add(new gtTreeNode(sCurBJDIDList[i], sCurBJDIDList[i]));
        //切换为主报价单
        btnDBBJD.Nodes.Add(new gtTreeNode(i.ToString(), "切换为主报价单", sCurBJDIDList[i]));
    }

    MenuAreaUpdate();
}

/// <summary>
/// Opens the quotation in view mode. The workflow id and instance stay empty when the quotation is
/// not found.
/// </summary>
protected void btnZBJD_MenuItemClick(object sender, string sValue)
{
    string sBJDID = sValue.Trim();
    string sWFID;
    string sWFINST;
    sWFID = "";
    sWFINST = "";
    TDatabase myDatabase;
    SqlBuilder mySql;

    myDatabase = TContextDatabases.GetDatabase("DBERP");
    mySql = new SqlBuilder(myDatabase);
    mySql.Clear();
    mySql.Add(" SELECT XLXSBJD_BJDID,XLXSBJD_WFID,XLXSBJD_WFINST FROM XLXSBJD WHERE XLXSBJD_BJDID = :pBJDID ");
    mySql.ParamByName("pBJDID").Value = sBJDID;
    DataSet ds1 = myDatabase.OpenDataSet(mySql);
    if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
    {
        sWFID = ds1.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
        sWFINST = ds1.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
    }
    TPageParams tpp = new TPageParams();
    tpp.UrlPath = "XLBJDInfo.aspx";
    tpp.AddString("XLXSBJD_BJDID", sBJDID);
    tpp.AddString("WFID", sWFID);
    tpp.AddString("WFINST", sWFINST);
    tpp.CallAction = TPageCallAction.View;
    OpenFuncModuleDialog(100860000, tpp);
}

/// <summary>
/// Values "0" to "3" are read as swap indexes and anything else as a quotation ID to view, so only
/// the first four comparisons can be swapped. With main "A", comparisons "B,C,D" and value "1", the
/// result is main "C" and comparisons "B,A,D", followed by a grid reload.
/// </summary>
protected void btnDBBJD_MenuItemClick(object sender, string sValue)
{
    string sBJDID;
    sBJDID = "";
    if (sValue.Trim() == "0" || sValue.Trim() == "1" || sValue.Trim() == "2" || sValue.Trim() == "3")
    {
        string sZCBJDID;
        string sCBJDID;
        string[] sCBJDIDList;
        string sCHCBJDID;

        sZCBJDID = mainQuoteIdField.Value.Trim();
        sCBJDID = compareQuoteIdsField.Value.Trim();
        sCBJDIDList = sCBJDID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        sCHCBJDID = sCBJDIDList[int.Parse(sValue.Trim())];
        sCBJDIDList[int.Parse(sValue.Trim())] = sZCBJDID;
        mainQuoteIdField.Value = sCHCBJDID;
        compareQuoteIdsField.Value = string.Join(",", sCBJDIDList);
        moduleGV_PageIndexChanging(null, null);
    }
    else
    {
        sBJDID = sValue.Trim();
        string sWFID;
        string sWFINST;
        sWFID = "";
        sWFINST = "";
        TDatabase myDatabase;
        SqlBuilder mySql;

        myDatabase = TContextDatabases.GetDatabase("DBERP");
        mySql = new SqlBuilder(myDatabase);
        mySql.Clear();
        mySql.Add(" SELECT XLXSBJD_BJDID,XLXSBJD_WFID,XLXSBJD_WFINST FROM XLXSBJD WHERE XLXSBJD_BJDID = :pBJDID ");
        mySql.ParamByName("pBJDID").Value = sBJDID;
        DataSet ds1 = myDatabase.OpenDataSet(mySql);
        if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
        {
            sWFID = ds1.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
            sWFINST = ds1.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
        }
        TPageParams tpp = new TPageParams();
        tpp.UrlPath = "XLBJDInfo.aspx";
        tpp.AddString("XLXSBJD_BJDID", sBJDID);
        tpp.AddString("WFID", sWFID);
        tpp.AddString("WFINST", sWFINST);
        tpp.CallAction = TPageCallAction.View;
        OpenFuncModuleDialog(100860000, tpp);
    }
}

/// <summary>
/// Refreshes only when txtOPEN holds "run", then resets it to "norun" so a later postback does not
/// refresh again.
/// </summary>
protected void btnOPEN_Click(object sender, EventArgs e)
{
    if (txtOPEN.Value == "run")
    {
        moduleGV_PageIndexChanging(null, null);
        txtOPEN.Value = "norun";
    }
}

/// <summary>
/// Needs a selected row. A sequence number of "0" means the totals row, and empty means no value,
/// so both stop with a message. The quotation used is the first ID in the page parameter.
/// </summary>
protected void btnLJZS_Click(object sender, EventArgs e)
{
    if (grdGrid.SelectedIndex < 0)
    {
        base.ShowMessage("请选择一条需要追溯的报价产品！");
    }
    else
    {
        string sXLXHID;
        string sXLGGID;
        string sXLBZID;
        string sDYDJID;
        string sXH;
        sXLXHID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJDMX_XLXHID"].ToString().Trim();
        sXLGGID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJDMX_XLGGID"].ToString().Trim();
        sXLBZID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJDMX_XLBZID"].ToString().Trim();
        sDYDJID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJDMX_DYDJID"].ToString().Trim();
        sXH = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJDMX_XH"].ToString().Trim();
        string sBJDID;
        string[] sCurBJDIDList;
        sBJDID = "";
        if (!PageParam.GetRTrimString("CXBJDID").Equals(""))
        {
            string sCurBJDIDS = PageParam.GetRTrimString("CXBJDID");
            sCurBJDIDList = sCurBJDIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sCurBJDIDList.Length > 0)
            {
               sBJDID = sCurBJDIDList[0].Trim();
            }
        }
        if (sXH.Equals("0") || sXH.Equals(""))
        {
            base.ShowMessage(sBJDID + "报价单明细不存在当前报价产品！");
        }
        else
        {


            TDatabase myDatabase;
            SqlBuilder mySql;
            myDatabase = TContextDatabases.GetDatabase("DBERP");
            mySql = new SqlBuilder(myDatabase);
            mySql.Clear();
            mySql.Add("SELECT XLXSBJD_JZBJHS,XLXSJGB_TJYS,XLXSBJD_GYSID,XLXSBJD_YSJDID,XLXSJGB_BJLY,XLXSBJD_TJ,XLXSBJD_LJ, ");
            mySql.Add(" XLXSJGB_JGBIDS,XLXSJGB_JSBLFS,XLXSJGB_MXBH,XLXSBJD_JGBID,XLXSBJD_BJRQ,XLXSBJD_BJFLID FROM XLXSBJD ");
            mySql.Add(" LEFT JOIN XLXSJGB ON XLXSJGB_JGBID=XLXSBJD_JGBID ");
            mySql.Add(" WHERE XLXSBJD_BJDID=:pBJDID ");
            mySql.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds;
            ds = myDatabase.OpenDataSet(mySql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ComponentCategoryInfo BJFL;
                BJFL = XLBJDUtils.GetBJFLXX(ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim());

                TPageParams tpp = new TPageParams();

                // The list page is chosen by whether the quotation's price table satisfies
                // IsJGEJGB.
                if (XLBJDUtils.IsJGEJGB(ds.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim()))
                    tpp.UrlPath = "XLBJD_JGECBZSList.aspx";
                else
                    tpp.UrlPath = "XLBJD_CBZSList.aspx";

                tpp.Title = "报价单行情料价追溯";
                tpp.AddString("BJDID", sBJDID);
                tpp.AddString("XH", sXH);
                tpp.AddString("BJRQ", ds.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim());
                tpp.AddString("BJFLID", ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim());
                tpp.AddString("JGBID", ds.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim());
                // Each pass tests the first row's XLXSJGB_MXBH. When it is "JGB", the four
                // price-table values are added and the loop stops; otherwise empty values are
                // added.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim().Equals("JGB"))
                    {
                        tpp.AddString("JGBIDS", ds.Tables[0].Rows[i]["XLXSJGB_JGBIDS"].ToString().Trim());
                        tpp.AddString("JSBLFS", ds.Tables[0].Rows[i]["XLXSJGB_JSBLFS"].ToString().Trim());
                        tpp.AddString("JGBTJYS", ds.Tables[0].Rows[i]["XLXSJGB_TJYS"].ToString().Trim());
                        tpp.AddString("BJLY", ds.Tables[0].Rows[i]["XLXSJGB_BJLY"].ToString().Trim());
                        break;
                    }
                    else
                    {
                        tpp.AddString("JGBIDS", "");
                        tpp.AddString("JSBLFS", "");
                        tpp.AddString("JGBTJYS", "");
                        tpp.AddString("BJLY", "");
                    }
                }
                tpp.AddString("HSBZ", ds.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim());
                tpp.AddString("XLXHID", sXLXHID);
                tpp.AddString("XLGGID", sXLGGID);
                tpp.AddString("XLBZID", sXLBZID);
                tpp.AddString("DYDJID", sDYDJID);
                tpp.AddString("BJDHQLY", BJFL.XLXSBJFL_BJDHQLY);
                tpp.AddString("TBJCLID", BJFL.XLXSBJFL_TBJCLID);
                tpp.AddString("LBJCLID", BJFL.XLXSBJFL_LBJCLID);
                tpp.AddString("TJ", ds.Tables[0].Rows[0]["XLXSBJD_TJ"].ToString().Trim());
                tpp.AddString("LJ", ds.Tables[0].Rows[0]["XLXSBJD_LJ"].ToString().Trim());
                tpp.AddString("JCLLX", BJFL.XLXSBJFL_BJJCLLX);
                tpp.AddString("LJJCLLX", BJFL.XLXSBJFL_LJJCLLX);
                // When the category has no decimal setting, option "BJU002" of module 100860000 is
                // used.
                if (BJFL.XLXSBJFL_CPBJMRXSWS.Equals(""))
                    BJFL.XLXSBJFL_CPBJMRXSWS = GetOption(100860000, "BJU002");
                tpp.AddString("CPBJMRXSWS", BJFL.XLXSBJFL_CPBJMRXSWS);
                tpp.AddString("TZCLHQ", BJFL.XLXSBJFL_TZCLHQ);
                tpp.AddString("CANEDIT", "N");
                tpp.AddString("ZDXJJCLLX", BJFL.XLXSBJFL_ZDXJJCLLX);
                tpp.AddString("JYF", BJFL.XLXSBJFL_JYF);
                tpp.AddString("YSJDID", ds.Tables[0].Rows[0]["XLXSBJD_YSJDID"].ToString().Trim());
                tpp.AddString("GYSID", ds.Tables[0].Rows[0]["XLXSBJD_GYSID"].ToString().Trim());
                tpp.AddString("YFWLID", BJFL.XLXSBJFL_YFWLID);
                tpp.AddString("BJHYF", BJFL.XLXSBJFL_BJHYF);
                // Opens the same module whose right CheckModule tests before the trace button is
                // shown. CANEDIT "N" above opens it read-only.
                OpenModuleDialog(100860044, tpp);
            }
        }
        
    }
    
}

#region "设置单元格的背景色"

/// <summary>
/// The main group is always grey. A comparison field is greyed when its number after the single '0'
/// is even: "BJSL02" splits to ["BJSL","2"] and turns grey, while "BJSL01" does not, and "XH010"
/// gives three parts and is skipped. A name with three or more '_' parts is greyed when its third
/// part converts to an even number.
/// </summary>
protected void grdGrid_GetCellParams(object sender, TableCell Cell, string FieldName)
{
    if (FieldName.Split(new char[] { '_' }).Length >= 3)
    {
        if (CMISproConvert.StrToFloat(FieldName.Split(new char[] { '_' })[2]) % 2 == 0)
        {
            grdGrid.ImportCellColor = Color.LightGray;
        }
    }

    if (FieldName.Split(new char[] { '0' }).Length == 2)
    {
        if (CMISproConvert.StrToFloat(FieldName.Split(new char[] { '0' })[1]) % 2 == 0)
        {
            grdGrid.ImportCellColor = Color.LightGray;
        }
    }

    if (FieldName.ToString() == "XH" || FieldName.ToString() == "BJSL" || FieldName.ToString() == "JGBBJ"
        || FieldName.ToString() == "CPBJ" || FieldName.ToString() == "BJJE")
    {
        grdGrid.ImportCellColor = Color.LightGray;
    }
}
#endregion

/// <summary>
/// Assigned to CurEntity in Page_Load. Master_OnStandardQuery and paging bind the grid through this
/// entity.
/// </summary>
SalesQuoteDetailEntity entity = new SalesQuoteDetailEntity();
/// <summary>
/// Supplies the filter values that moduleGV_RowDataBound reads to colour cells.
/// </summary>
QuoteFieldsQuery queryentity = new QuoteFieldsQuery();
/// <summary>
/// Decimal places for price and amount columns, recomputed from the option on every Page_Load.
/// </summary>
int iXSWS = 5;
}
}

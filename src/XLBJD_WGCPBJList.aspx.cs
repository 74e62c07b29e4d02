/*
 * On first load the grid lists the chosen lines of quote BJDID. On OK, every row marked as edited
 * is written through DRWLJCP.SetLinePrice. After that, XLBJD_CLHQTZList.UpdateLJJCL and
 * XLBJDUtils.UpdateXLXSBJD run once for the whole quote. All three steps share one transaction on
 * DBERP, so an exception anywhere rolls back every line already written and keeps the window open.
 * The options these calls need arrive as page parameters from the opener.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 外购产品（WGCPTZBZ = Y：外购产品标志的明细）或无表价产品（N：表价为 0 的明细）的报价：逐行填料价与表价，
    /// 确定后写回明细（产品报价、金额同导入无料价产品），禁超比例与报价单合计重算，关闭时点击报价单的刷新按钮
    /// </summary>
    public class XLBJD_WGCPBJList : OperationBase
    {
        protected ScriptManager ScriptManager1;
        protected gtAjaxGridView grdWGCP;

        public MasterOperation Master
        {
            get { return (MasterOperation)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            // WGCPTZBZ picks both the title here and the line filter below; any value other than Y
            // means the no-table-price list.
            UMName = PageParam.GetRTrimString("WGCPTZBZ").Equals("Y") ? "外购产品" : "无表价产品";
            CurMaster = Master;
            PageHeight = 500;
            PageWidth = 800;
            Master.BtnQueryVisible = false;
            Master.BtnReportVisible = false;
            InitPage();
            grdWGCP.EnabledToolBar = false;
            if (!IsPostBack)
            {
                Master.PnlQuery.Visible = false;
                // A JGBBJBM parameter, when given, becomes the header of the JGBBJ column.
                if (!PageParam.GetRTrimString("JGBBJBM").Equals(""))
                    grdWGCP.FindColumnByFieldName("XLXSBJDMX_JGBBJ").HeaderText = PageParam.GetRTrimString("JGBBJBM");
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(db);
                SQL.Add("select XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_BJSL,");
                SQL.Add("       XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID ");
                // Y selects lines flagged XLXSBJDMX_WGCPBZ = 'Y'. Otherwise isnull counts a null
                // JGBBJ as 0, so lines with a null or a zero JGBBJ both appear.
                if (PageParam.GetRTrimString("WGCPTZBZ").Equals("Y"))
                    SQL.Add(" and XLXSBJDMX_WGCPBZ='Y' ");
                else
                    SQL.Add(" and isnull(XLXSBJDMX_JGBBJ,0)=0 ");
                SQL.Add(" order by XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
                SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                grdWGCP.DataSource = db.OpenDataSet(SQL).Tables[0];
                grdWGCP.DataBind();
            }
        }

        protected override bool Master_OnOK()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            try
            {
                db.BeginTrans();
                foreach (GridViewRow row in grdWGCP.NewRows)
                {
                    // Only rows whose EditAction is E are written; the others stay as stored.
                    if (row.Attributes["EditAction"] != "E")
                        continue;
                    // A blank or unreadable cell counts as 0, so clearing a price writes 0, while
                    // " 12.5 " gives 12.5.
                    Func<string, double> Num = f => CMISproConvert.StrToFloat(grdWGCP.GetValueByFieldName(f, row).Trim(), 0);
                    // The line to update is picked out by its XH value read from the row.
                    DRWLJCP.SetLinePrice(db, SQL, sBJDID, Num("XLXSBJDMX_XH"), Num("XLXSBJDMX_CLCB"), Num("XLXSBJDMX_JGBBJ"),
                        CMISproConvert.StrToInt(PageParam.GetRTrimString("CPBJMRXSWS")), CurSession.UserName, CurSession.UserId, false);
                }
                // These recalculations run once, after all edited lines and within the same
                // transaction, so they commit or roll back together with the line writes.
                XLBJD_CLHQTZList.UpdateLJJCL(db, SQL, sBJDID, PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"),
                    PageParam.GetRTrimString("CPBJMRXSWS"), GetOption("BJU002"));
                XLBJDUtils.UpdateXLXSBJD(db, SQL, sBJDID, PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"),
                    PageParam.GetRTrimString("ZDXJJCLLX"), PageParam.GetRTrimString("JYF"), PageParam.GetRTrimString("YSJDID"),
                    PageParam.GetRTrimString("GYSID"), PageParam.GetRTrimString("YFWLID"), PageParam.GetRTrimString("BJHYF"));
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                ShowMessage("报价出现错误：" + ex.Message);
                // Returning false after a failure keeps the window open.
                return false;
            }
            // After the commit the page closes its own window, and it returns false on this path
            // too.
            CloseWindow();
            return false;
        }
    }
}

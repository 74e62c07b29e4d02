/*
 * Shows and edits the XLXSBJDMXZP rows of one quote line, chosen by the BJDID and XH page
 * parameters, in an editable grid where the user sets each row's PJCZ code and PJCC size. Each
 * edit of either column is written straight to the database in QueryGrid_CalculateField, echoed
 * back to the grid, and followed by UpdatePJPPQK, which rebuilds the line's summary string in
 * XLXSBJDMXFD. The segment button parses the txtFDYQ expression, checks its total against the
 * quoted metres, then runs PJPP, PJFD and PPYSFL in one transaction. The clear button deletes the
 * line's XLXSBJDMXZP and XLXSBJDMXFD rows after a confirmation round trip. InitControl fills the
 * hidden fields on first load, and the query and both buttons read those fields.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC.Print;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class FreightPieceListPage : BraraRia.N_MODEL.Page.OperationBase
    {
        //界面实体
        private QuoteDetailPictures entity = new QuoteDetailPictures();

        //窗口打开事件
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860084;
            UMName = "按运距运重运距运件调运费";
            Tabs = Tab;
            CurMaster = Master;
            PageWidth = 700;
            PageHeight = 500;

            // Registers panel, grid, entity and update panel as one list set; entity is the object
            // whose fields Master_OnQuery sets just before it calls the base query.
            AddListSetMap(new ListSet(YFJJZP.ID, null, QueryGrid, entity, UPYFJJZP));

            CustomPageSize = 1500;
            InitPage();

            Master.BtnReportVisible = false;
            Master.BtnOK.Visible = false;
            Master.BtnCancel.Visible = false;
            Master.PnlQuery.Visible = false;

            // Rows are edited in place with the grid toolbar and the OK and Cancel buttons hidden,
            // because each cell change is saved on its own through QueryGrid_CalculateField.
            QueryGrid.EnabledToolBar = false;
            QueryGrid.ReadOnly = false;

            // InitControl must run before Master_OnQuery, since the query reads txtXLWJ and
            // txtZXWQBS, which InitControl fills; on postbacks these hidden fields keep their
            // posted values.
            if (IsPostBack == false)
            {
                InitControl();
                Master_OnQuery();
                GridDataBind();
            }
        }

        //设置查询条件
        protected override void Master_OnQuery()
        {
            QueryAreaUpdate();

            // Quote id, line number and region come from page parameters as trimmed text, and the
            // diameter and bend multiple come from the hidden fields.
            entity.sBJDID = PageParam.GetRTrimString("XLXSBJDMX_BJDID");
            entity.QuoteSeq = PageParam.GetRTrimString("XLXSBJDMX_XH");
            entity.FileCode = txtXLWJ.Value.Trim();
            entity.CenterCode = txtZXWQBS.Value.Trim();
            entity.RegionId = PageParam.GetRTrimString("XZQHID");

            base.Master_OnQuery();
        }

        /// <summary>
        /// Handles only the PJCZ and PJCC columns, and any other field name does nothing. For each
        /// column it updates the single XLXSBJDMXZP row keyed by BJDID, BJDXH and ZPXH, returns the
        /// changed cells through e.ResultPairs, and then refreshes the line summary.
        /// </summary>
        protected void QueryGrid_CalculateField(object sender, BraraRia.N_CONTROL.CalculateFieldEventArgs e)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            string sPJCZ = "", sBJDID = "", sBJDXH = "";
            string sZPXH = "", sZPPJCD = "", sXZQHID = "";
            double dPJWJ = 0, dPJNJ = 0, dPJKD = 0, dYSFL = 0;

            if(e.EventFieldName.Equals("XLXSBJDMXZP_PJCZ"))
            {
                //匹盘要去掉后面垛边的信息
                sPJCZ = e.RowData["XLXSBJDMXZP_PJCZ"].ToString().Trim();
                // Keeps only the text before the first '|', so 'TMP|x' becomes 'TMP'; an empty
                // value stays empty and is written as is.
                if(sPJCZ.Equals("") == false)
                    sPJCZ = sPJCZ.Split('|')[0];
                sBJDID = e.RowData["XLXSBJDMXZP_BJDID"].ToString().Trim();
                sBJDXH = e.RowData["XLXSBJDMXZP_BJDXH"].ToString().Trim();
                sZPXH = e.RowData["XLXSBJDMXZP_ZPXH"].ToString().Trim();

                SQL.Clear();
                // A new code resets the three size values and YSFL to 0, because the PJCC dropdown
                // is filtered by code and the old size may not belong to the new one.
                SQL.Add(" update XLXSBJDMXZP set XLXSBJDMXZP_PJCZ = :pPJCZ,XLXSBJDMXZP_PJWJ = 0, XLXSBJDMXZP_PJNJ = 0, XLXSBJDMXZP_PJKD = 0,XLXSBJDMXZP_YSFL = 0 ");
                SQL.Add(" where XLXSBJDMXZP_BJDID = :pBJDID and XLXSBJDMXZP_BJDXH = :pBJDXH and XLXSBJDMXZP_ZPXH = :pZPXH ");
                SQL.ParamByName("pPJCZ").Value = sPJCZ;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // BJDXH and ZPXH are keyed numerically, so their cell text goes through StrToFloat
                // before binding.
                SQL.ParamByName("pBJDXH").Value = CMISproConvert.StrToFloat(sBJDXH);
                SQL.ParamByName("pZPXH").Value = CMISproConvert.StrToFloat(sZPXH);
                DBERP.ExecSQL(SQL);

                e.ResultPairs.Add("XLXSBJDMXZP_PJWJ", "0");
                e.ResultPairs.Add("XLXSBJDMXZP_PJNJ", "0");
                e.ResultPairs.Add("XLXSBJDMXZP_PJKD", "0");
                // PJCC is not part of the update; it is sent back empty so the size cell shows no
                // choice until the user picks one for the new code.
                e.ResultPairs.Add("PJCC", "");
                e.ResultPairs.Add("XLXSBJDMXZP_YSFL", "0");

                // Runs after the row update, so the rebuilt summary reads the values just written.
                UpdatePJPPQK(sBJDID, CMISproConvert.StrToFloat(sBJDXH));
            }
            else if (e.EventFieldName.Equals("PJCC"))
            {
                sZPPJCD = e.RowData["PJCC"].ToString().Trim();

                sBJDID = e.RowData["XLXSBJDMXZP_BJDID"].ToString().Trim();
                sBJDXH = e.RowData["XLXSBJDMXZP_BJDXH"].ToString().Trim();
                sZPXH = e.RowData["XLXSBJDMXZP_ZPXH"].ToString().Trim();

                sPJCZ = e.RowData["XLXSBJDMXZP_PJCZ"].ToString().Trim();
                if (sPJCZ.Equals("") == false)
                    sPJCZ = sPJCZ.Split('|')[0];
                sXZQHID = e.RowData["XZQHID"].ToString().Trim();
                if (sZPPJCD.Equals("") == false)
                    sZPPJCD = sZPPJCD.Split('|')[0];
                // The size text is split on '×', matching the form the PJCC dropdown builds:
                // '1600×800×1000' gives PJWJ 1600, PJNJ 800 and PJKD 1000.
                dPJWJ = CMISproConvert.StrToFloat(sZPPJCD.Split('×')[0].Trim());
                dPJNJ = CMISproConvert.StrToFloat(sZPPJCD.Split('×')[1].Trim());
                dPJKD = CMISproConvert.StrToFloat(sZPPJCD.Split('×')[2].Trim());
                // YSFL depends on the region, the code cut at '|' and the outer size PJWJ, and it
                // is 0 when no range row matches.
                dYSFL = GetYSFL(sXZQHID, sPJCZ, dPJWJ);

                SQL.Clear();
                SQL.Add(" update XLXSBJDMXZP set XLXSBJDMXZP_PJWJ = :pPJWJ, XLXSBJDMXZP_PJNJ = :pPJNJ, XLXSBJDMXZP_PJKD = :pPJKD,XLXSBJDMXZP_YSFL = :pYSFL ");
                SQL.Add(" where XLXSBJDMXZP_BJDID = :pBJDID and XLXSBJDMXZP_BJDXH = :pBJDXH and XLXSBJDMXZP_ZPXH = :pZPXH ");
                SQL.ParamByName("pPJWJ").Value = dPJWJ;
                SQL.ParamByName("pPJNJ").Value = dPJNJ;
                SQL.ParamByName("pPJKD").Value = dPJKD;
                SQL.ParamByName("pYSFL").Value = dYSFL;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJDXH").Value = CMISproConvert.StrToFloat(sBJDXH);
                SQL.ParamByName("pZPXH").Value = CMISproConvert.StrToFloat(sZPXH);
                DBERP.ExecSQL(SQL);

                // Values go back in the default double format, so 1600 is returned as '1600'.
                e.ResultPairs.Add("XLXSBJDMXZP_PJWJ", dPJWJ.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMXZP_PJNJ", dPJNJ.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMXZP_PJKD", dPJKD.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMXZP_YSFL", dYSFL.ToString().Trim());

                UpdatePJPPQK(sBJDID, CMISproConvert.StrToFloat(sBJDXH));
            }
        }

        /// <summary>
        /// Fills the dropdown lists per row. For PJCZ it offers the distinct codes from
        /// XLXSBJYFJJQJ with display names, and for PJCC it offers the sizes listed for that row's
        /// diameter, code and bend multiple.
        /// </summary>
        protected void QueryGrid_OnGetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            if (e.EventFieldName == "XLXSBJDMXZP_PJCZ")
            {
                e.DropDownItems.Clear();

                SQL.Clear();
                // Only codes present in XLXSBJYFJJQJ are offered; GetYSFL and PPYSFL join that
                // table on the code, so any other code could never get a YSFL.
                SQL.Add(" select distinct XLXSBJYFJJQJ_PJCZ from XLXSBJYFJJQJ where 1=1 ");
                DataSet DSTmp = DBERP.OpenDataSet(SQL);
                if (DSTmp.Tables[0].Rows.Count > 0)
                {
                    // This map repeats the table in GetPackTypeName, so both must change together.
                    // Every code read from the table needs an entry here, because the indexer
                    // below is used without a lookup check.
                    Dictionary<string, string> PJCZList = new Dictionary<string, string>();
                    PJCZList.Add("TMP", "铁木盘");
                    PJCZList.Add("QTP", "全铁盘");
                    PJCZList.Add("QMP", "全木盘");
                    PJCZList.Add("CKTMP", "出口铁木盘");
                    PJCZList.Add("JGTMP", "加固铁木盘");
                    PJCZList.Add("JGCKTMP", "加固出口铁木盘");

                    for (int i = 0; i < DSTmp.Tables[0].Rows.Count; i++)
                    {
                        // The text is the display name and the value is the raw code, which is
                        // what CalculateField later reads from XLXSBJDMXZP_PJCZ.
                        e.DropDownItems.Add(new ListItem(PJCZList[DSTmp.Tables[0].Rows[i]["XLXSBJYFJJQJ_PJCZ"].ToString().Trim()],
                            DSTmp.Tables[0].Rows[i]["XLXSBJYFJJQJ_PJCZ"].ToString().Trim()));
                    }
                }
            }
            else if (e.EventFieldName == "PJCC")
            {
                string sPJCZ = e.RowData["XLXSBJDMXZP_PJCZ"].ToString().Trim();
                if (sPJCZ.Equals("") == false)
                    sPJCZ = sPJCZ.Split('|')[0];
                // Diameter and bend multiple are taken from the row's own query columns, not from
                // the hidden fields.
                string sXLWJ = e.RowData["XLWJ"].ToString().Trim();
                string sZXWQBS = e.RowData["ZXWQBS"].ToString().Trim();
                List<XLZPPJBLModel> ZPPJBLList = XLUtils.getXLZPPJBLList(sXLWJ, "", "", "", "", sPJCZ, sZXWQBS);
                e.DropDownItems.Clear();

                foreach (XLZPPJBLModel XLZPP in ZPPJBLList)
                {
                    // Text and value are the same 'WJ×NJ×KD' string, the exact form CalculateField
                    // splits on '×'.
                    e.DropDownItems.Add(new ListItem(XLZPP.XLZPCD_PJWJ + "×" + XLZPP.XLZPCD_PJNJ + "×" + XLZPP.XLZPCD_PJKD,
                        XLZPP.XLZPCD_PJWJ + "×" + XLZPP.XLZPCD_PJNJ + "×" + XLZPP.XLZPCD_PJKD));
                }
            }
        }

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Adds nothing to the base row binding.
            base.Grid_RowDataBound(sender, e);
        }

        //按分段装盘按钮点击事件
        protected void btnAFDZP_Click(object sender, EventArgs e)
        {
            // Keys are running segment numbers 1, 2, 3 and so on, and each value is one
            // 'length*count' term as typed.
            Dictionary<double, string> FDYQList = new Dictionary<double, string>();//分段要求
            double dFDXH = 1;
            // Running total of length × count over all terms; it must end equal to the quoted
            // metres.
            double dFDYQMSZH = 0;

            string sOneFDYQ;
            string[] arrOneFDYQ;
            double dDC, dDS;

            // Accepts 'L1*N1+L2*N2+…' or a single 'L*N'. Each term must contain '*' and parse to a
            // non-zero length and count, or the format message is shown and nothing is written.
            // For example, '500*2+300*1' yields {1:'500*2', 2:'300*1'} and a total of 1300.
            if (txtFDYQ.Text.Trim().Contains("+") == true)
            {
                string[] arrFDYQ = txtFDYQ.Text.Trim().Split('+');
                for (int i = 0; i < arrFDYQ.Length; i++)
                {
                    sOneFDYQ = arrFDYQ[i];
                    if (sOneFDYQ.Contains("*") == false)
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    arrOneFDYQ = sOneFDYQ.Split('*');
                    // Unparsable text turns into 0 through the default argument, and the zero
                    // check then rejects it.
                    dDC = CMISproConvert.StrToFloat(arrOneFDYQ[0], 0);
                    dDS = CMISproConvert.StrToFloat(arrOneFDYQ[1], 0);
                    if (dDC == 0 || dDS==0)
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    if (FDYQList.ContainsKey(dDC) == true)
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    FDYQList.Add(dFDXH, sOneFDYQ);
                    dFDXH += 1;
                    dFDYQMSZH += dDC * dDS;
                }
            }
            else
            {
                if (txtFDYQ.Text.Trim().Contains("*") == false)
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                arrOneFDYQ = txtFDYQ.Text.Trim().Split('*');
                dDC = CMISproConvert.StrToFloat(arrOneFDYQ[0], 0);
                dDS = CMISproConvert.StrToFloat(arrOneFDYQ[1], 0);
                if (dDC == 0 || dDS == 0)
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                if (FDYQList.ContainsKey(dDC) == true)
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                FDYQList.Add(dFDXH, txtFDYQ.Text.Trim());
                dFDXH += 1;
                dFDYQMSZH += dDC * dDS;
            }

            // The comparison is exact on doubles: with '500*2+300*1', BJMS must be exactly 1300.
            if (dFDYQMSZH != txtBJMS.Value)
            {
                ShowMessage("分段要求表达式数值必须与报价米数相同！");
                return;
            }

            //执行分段装盘
            string sErrMsg = "";
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            try
            {
                // PJPP, PJFD and PPYSFL share this transaction and SQL builder, so an exception in
                // any of them, or a non-empty sErrMsg, rolls all three back.
                DBERP.BeginTrans();

                string sBJDID = PageParam.GetRTrimString("XLXSBJDMX_BJDID");
                string sBJDXH = PageParam.GetRTrimString("XLXSBJDMX_XH");
                // These four values come from the hidden fields that InitControl filled on first
                // load.
                double dZDZPCD = CMISproConvert.StrToFloat(txtZDZPCD.Value);
                double dZXZPCD = CMISproConvert.StrToFloat(txtZXZPCD.Value);
                double dXLWJ = CMISproConvert.StrToFloat(txtXLWJ.Value);
                double dZXWQBS = CMISproConvert.StrToFloat(txtZXWQBS.Value);
                double dFDResult1 = 0, dFDResult2 = 0;

                //先匹配盘子
                BJPF_ZPList.PJPP(DBERP, SQL, sBJDID, sBJDXH, FDYQList, dZDZPCD, dZXZPCD, dXLWJ, dZXWQBS,
                    txtBJMS.Value, txtDWZL.Value, base.GetOption(100860000, "BJU003"), CurSession, "Y", ref sErrMsg);

                //再执行按分段计算运费
                BJPF_ZPList.PJFD(DBERP, SQL, sBJDID, sBJDXH, txtFDYQ.Text.Trim(), dXLWJ, dZXWQBS, CurSession, ref sErrMsg, ref dFDResult1, ref dFDResult2);

                // Runs after matching and segmenting and sets YSFL for all of the line's rows in
                // one statement, using the region parameter.
                PPYSFL(DBERP, SQL, sBJDID, sBJDXH, PageParam.GetRTrimString("XZQHID"));

                // Messages reported through sErrMsg are raised as an exception so they take the
                // rollback path, which also undoes PPYSFL.
                if (sErrMsg.Equals("") == false)
                    throw new Exception(sErrMsg);
                
                DBERP.CommitTrans();
                ShowMessage("按分段装盘完成！");
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                DBERP.RollbackTrans();
            }

            // The grid and areas are refreshed whether the transaction committed or rolled back.
            btnRefresh_Click(null, null);
        }

        //清空匹配记录按钮点击事件
        protected void btnQKZP_Click(object sender, EventArgs e)
        {
            // Two-pass confirmation. The first click finds no answer and asks, and the reply comes
            // back on a postback that re-enters this handler. 'N' clears the answer and stops. Any
            // other non-empty answer goes ahead, and 'Y' also clears the stored answer.
            Confirm.Register("IsQD", "将清空当前序号的分段要求和匹盘记录，是否继续？");
            Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            { Confirm.Ask("IsQD"); }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            { Confirm.Clear(); }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                //开始执行操作
                TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DBERP);

                try
                {
                    DBERP.BeginTrans();

                    string sBJDID = PageParam.GetRTrimString("XLXSBJDMX_BJDID");
                    double dXH = CMISproConvert.StrToFloat(PageParam.GetRTrimString("XLXSBJDMX_XH"));

                    SQL.Clear();
                    // Both deletes are keyed by quote id and line number and share one
                    // transaction, so the piece rows and the line's FDYQ row go together.
                    SQL.Add(" delete from XLXSBJDMXZP where XLXSBJDMXZP_BJDID = :pBJDID and XLXSBJDMXZP_BJDXH = :pXH ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pXH").Value = dXH;
                    DBERP.ExecSQL(SQL);

                    SQL.Clear();
                    SQL.Add(" delete from XLXSBJDMXFD where XLXSBJDMXFD_BJDID = :pBJDID and XLXSBJDMXFD_BJDXH = :pXH ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pXH").Value = dXH;
                    DBERP.ExecSQL(SQL);

                    DBERP.CommitTrans();
                    // The expression box is emptied only after commit, to match the deleted
                    // XLXSBJDMXFD row.
                    txtFDYQ.Text = "";
                    ShowMessage("运费清空完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    DBERP.RollbackTrans();
                }

                // Inside the confirmed branch, so the page refreshes only after the delete was
                // attempted.
                btnRefresh_Click(null, null);
            }
        }

        //刷新按钮点击事件
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Both buttons also call this directly with null arguments, which is fine because
            // sender and e are not used.
            Master_OnQuery();
            GridDataBind();

            BillAreaUpdate();
            FormAreaUpdate();
        }

        //盘具材质代码转换为名称
        public static string GetPackTypeName(string sPJCZ)
        {
            string sValue = "";

            // Any code not listed, including an empty one or one still carrying '|' text, returns
            // an empty string.
            switch (sPJCZ)
            {
                case "TMP":
                    sValue = "铁木盘";
                    break;
                case "QTP":
                    sValue = "全铁盘";
                    break;
                case "QMP":
                    sValue = "全木盘";
                    break;
                case "CKTMP":
                    sValue = "出口铁木盘";
                    break;
                case "JGTMP":
                    sValue = "加固铁木盘";
                    break;
                case "JGCKTMP":
                    sValue = "加固出口铁木盘";
                    break;
            }

            return sValue;

        }

        //获得匹盘记录后的运费料费比
        public static double GetYSFL(string sXZQHID, string sPJCZ, double dPJWJ)
        {
            // Returns the YSFL of the first row whose code matches and whose diameter range
            // contains dPJWJ, or 0 if no row matches. The lower bound is inclusive and the upper
            // bound exclusive, and an upper bound of 0 means no upper limit: with XX 1000 and SX
            // 1600, 1000 matches and 1600 does not.
            double dValue = 0;

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            SQL.Clear();
            SQL.Add(" select XLXSBJDQYFB4_YSFL from XLXSBJDQYFB4 ");
            SQL.Add(" left join XLXSBJYFJJQJ on XLXSBJYFJJQJ_YFJJQH = XLXSBJDQYFB4_YFJJQH ");
            SQL.Add(" where XLXSBJDQYFB4_XZQHID = :pXZQHID and XLXSBJYFJJQJ_PJCZ = :pPJCZ and XLXSBJYFJJQJ_PJWJXX <= :pPJWJ and (XLXSBJYFJJQJ_PJWJSX=0 or XLXSBJYFJJQJ_PJWJSX>:pPJWJ) ");
            SQL.ParamByName("pXZQHID").Value = sXZQHID;
            SQL.ParamByName("pPJCZ").Value = sPJCZ;
            SQL.ParamByName("pPJWJ").Value = dPJWJ;

            DataSet DSTmp = DBERP.OpenDataSet(SQL);
            if (DSTmp.Tables[0].Rows.Count > 0)
            {
                // If several ranges match, the first row returned is used; the query has no ORDER
                // BY.
                dValue = CMISproConvert.StrToFloat(DSTmp.Tables[0].Rows[0]["XLXSBJDQYFB4_YSFL"].ToString().Trim());
            }

            return dValue;
        }

        //匹配盘子后的运费料费比
        public static void PPYSFL(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJDXH, string sXZQHID)
        {
            // Applies the same range rule as GetYSFL to every XLXSBJDMXZP row of the line in a
            // single MERGE, and rows with no matching range keep their current YSFL. It uses the
            // caller's database and builder so it runs inside the caller's transaction, and it
            // clears SQL first, discarding anything the caller left in it.
            SQL.Clear();
            SQL.Add(" merge into XLXSBJDMXZP tag ");
            SQL.Add(" using ( ");
            SQL.Add(" select XLXSBJYFJJQJ_PJCZ,XLXSBJYFJJQJ_PJWJXX,XLXSBJYFJJQJ_PJWJSX,XLXSBJDQYFB4_YSFL from XLXSBJDQYFB4 ");
            SQL.Add(" left join XLXSBJYFJJQJ on XLXSBJYFJJQJ_YFJJQH = XLXSBJDQYFB4_YFJJQH ");
            SQL.Add(" where XLXSBJDQYFB4_XZQHID = :pXZQHID ");
            SQL.Add(" ) sor ");
            SQL.Add(" on ( tag.XLXSBJDMXZP_PJCZ = sor.XLXSBJYFJJQJ_PJCZ ");
            SQL.Add(" and tag.XLXSBJDMXZP_PJWJ >= sor.XLXSBJYFJJQJ_PJWJXX ");
            SQL.Add(" and (sor.XLXSBJYFJJQJ_PJWJSX=0 or sor.XLXSBJYFJJQJ_PJWJSX>tag.XLXSBJDMXZP_PJWJ) ");
            SQL.Add(" and tag.XLXSBJDMXZP_BJDID = :pBJDID and tag.XLXSBJDMXZP_BJDXH = :pBJDXH ) ");
            SQL.Add(" when matched then update set XLXSBJDMXZP_YSFL = sor.XLXSBJDQYFB4_YSFL ");
            SQL.ParamByName("pXZQHID").Value = sXZQHID;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pBJDXH").Value = CMISproConvert.StrToFloat(sBJDXH);

            dberp.ExecSQL(SQL);
        }

        //  初始化控件部分
        private void InitControl()
        {
            //(1)长度计量单位对比
            Dictionary<string, double> DWSXList = XLBJDUtils.GetLenJLDWTD();

            //(2)查询数据库,主要获取机型、件别、单件米数，报价件别的信息
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            SQL.Clear();
            SQL.Add(" select XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_ZXWQBS,");
            SQL.Add(" (case when upper(isnull(XLXSBJDMX_JLDW,' ')) in ('KM', '千米') then 1000 when upper(isnull(XLXSBJDMX_JLDW,' ')) in ('M', '米') then 1 ");

            // After the fixed KM/千米 → 1000 and M/米 → 1 branches, one WHEN branch and one parameter
            // pJLDW0, pJLDW1 and so on are added per unit from the dictionary, making DWXS the
            // metres per unit; an unknown unit gives 0.
            int iJLDW = 0;
            foreach (string sUnit in DWSXList.Keys)
            {
                SQL.Add(string.Format(" when XLXSBJDMX_JLDW=:pJLDW{0} then {1} ", iJLDW, DWSXList[sUnit]));
                iJLDW++;
            }

            SQL.Add(" else 0 end ) as DWXS, XLXSBJDMX_BJSL, ");
            // Yields 'ID|name', or a single space when no XLBZ row joins.
            SQL.Add(" case when isnull(XLBZ_XLBZID,' ') = ' ' then ' ' else rtrim(XLBZ_XLBZID) || '|' || rtrim(XLBZ_XLBZLXMC) end as XLBZ ");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
            SQL.Add(" left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH ");
            SQL.Add(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            SQL.Add(" where XLXSBJDMX_BJDID =:pBJDID and XLXSBJDMX_XH = :pXH ");
            SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("XLXSBJDMX_BJDID");
            SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("XLXSBJDMX_XH"));

            // Walks the same keys in the same order as the first loop, so parameter i binds the
            // unit used in branch i; the two loops must stay in step.
            iJLDW = 0;
            foreach (string sUnit in DWSXList.Keys)
            {
                SQL.ParamByName("pJLDW" + iJLDW).Value = sUnit;
                iJLDW++;
            }

            DataSet DSTmp = DBERP.OpenDataSet(SQL);

            // When the line is not found, every control keeps its default value.
            if (DSTmp.Tables[0].Rows.Count > 0)
            {
                //1、机型
                string sXLXH = DSTmp.Tables[0].Rows[0]["XLXSBJDMX_XLXHID"].ToString().Trim();
                string sXLGG = DSTmp.Tables[0].Rows[0]["XLXSBJDMX_XLGGID"].ToString().Trim();
                string sXLBZ = DSTmp.Tables[0].Rows[0]["XLXSBJDMX_XLBZID"].ToString().Trim();
                string sDYDJ = DSTmp.Tables[0].Rows[0]["XLXSBJDMX_DYDJID"].ToString().Trim();
                double dCLZL = XLBJDUtils.GetCLZL(sXLXH, sXLGG, sXLBZ, sDYDJ);
                string sJXMC = XLBJDUtils.BuildProductGroupKey(sXLXH, sXLGG, sDYDJ);

                //2、销售属性
                string sXSSX = DSTmp.Tables[0].Rows[0]["XLXSBJDMX_XSSX"].ToString().Trim();

                //3、件别代码
                string sXLBZ_XLBZID = DSTmp.Tables[0].Rows[0]["XLBZ"].ToString().Trim();

                //4、显示销售属性和报价产品
                lblXSSX.Text = "【" + sXSSX + "】";
                txtQuoteProduct.Text = sJXMC + " " + sXLBZ_XLBZID;

                //5、米数
                double dDWXS = CMISproConvert.StrToFloat(DSTmp.Tables[0].Rows[0]["DWXS"].ToString().Trim());
                double dBJSL= CMISproConvert.StrToFloat(DSTmp.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim());
                // Quoted metres = quantity × unit factor; for example, 2.5 in KM gives 2.5 × 1000
                // = 2500.
                double dBJMS = dBJSL * dDWXS;

                //6、分段要求、线缆外径和最小弯曲半径倍数
                string sFDYQ = DSTmp.Tables[0].Rows[0]["XLXSBJDMXFD_XLFDYQ"].ToString().Trim();
                double dXLWJ = CMISproConvert.StrToFloat(DSTmp.Tables[0].Rows[0]["XLXSBJDMXFD_XLWJ"].ToString().Trim());
                double dZXWQBS = CMISproConvert.StrToFloat(DSTmp.Tables[0].Rows[0]["XLXSBJDMXFD_ZXWQBS"].ToString().Trim());

                // Library values are always fetched but used only when the line has no saved FDYQ;
                // a saved FDYQ keeps the saved diameter and bend multiple. The result must contain
                // the keys "XLWJ" and "ZXWQBS".
                Dictionary<string, double> TmpLibList = BJPF_ZPList.GetXLWJ_ZXWQBS(sXLXH, sXLGG, sXLBZ, sDYDJ);
                double dTmpXLWJ = TmpLibList["XLWJ"];
                double dTmpZXWQBS = TmpLibList["ZXWQBS"];
                if (sFDYQ.Equals("") == true)
                {
                    dXLWJ = dTmpXLWJ;
                    dZXWQBS = dTmpZXWQBS;
                }

                txtFDYQ.Text = sFDYQ;
                txtXLWJ.Value = dXLWJ.ToString().Trim();
                txtZXWQBS.Value = dZXWQBS.ToString().Trim();
                txtBJMS.Value = dBJMS;
                txtDWZL.Value = dCLZL.ToString().Trim();

                //7、查询最大装盘长度，最小装盘长度
                double dZXZPCD = 0, dZDZPCD = 0;

                List<XLZPPJBLModel> ZPPJBLList = new List<XLZPPJBLModel>();
                ZPPJBLList.Clear();
                ZPPJBLList = XLUtils.getXLZPPJBLList(dXLWJ.ToString(), "", "", "", "", "", dZXWQBS.ToString());
                // Across all listed sizes, ZXZPCD becomes the smallest minimum and ZDZPCD the
                // largest maximum. The first item seeds the minimum, while the maximum starts at
                // 0, so an empty list leaves both at 0. For example, minima 300 and 200 with
                // maxima 800 and 1200 give 200 and 1200.
                for (int i = 0; i < ZPPJBLList.Count; i++)
                {
                    if (i == 0)
                        dZXZPCD = CMISproConvert.StrToFloat(ZPPJBLList[i].XLZPCD_ZXZPCD);
                    if (dZXZPCD > CMISproConvert.StrToFloat(ZPPJBLList[i].XLZPCD_ZXZPCD))
                        dZXZPCD = CMISproConvert.StrToFloat(ZPPJBLList[i].XLZPCD_ZXZPCD);
                    if (dZDZPCD < CMISproConvert.StrToFloat(ZPPJBLList[i].XLZPCD_ZDZPCD))
                        dZDZPCD = CMISproConvert.StrToFloat(ZPPJBLList[i].XLZPCD_ZDZPCD);
                }
                txtZDZPCD.Value = dZDZPCD.ToString().Trim();
                txtZXZPCD.Value = dZXZPCD.ToString().Trim();
            }
        }

        //更新匹盘匹配情况
        private void UpdatePJPPQK(string sBJDID, double dBJDXH)
        {
            // Rebuilds the line summary from all of its XLXSBJDMXZP rows. Each row becomes
            // 'name[WJ*NJ*KD]*DS', or '[]*DS' when it has no code, and the parts are joined with
            // '+', for example '铁木盘[1600*800*1000]*2+[]*1'. Parts follow the order the select
            // returns, which has no ORDER BY.
            string sValue = "";

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            SQL.Clear();
            SQL.Add(" SELECT ");
            SQL.Add(" XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
            SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJHS,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ ");
            SQL.Add(" FROM XLXSBJDMXZP ");
            SQL.Add(" WHERE XLXSBJDMXZP_BJDID = :pBJDID AND XLXSBJDMXZP_BJDXH = :pXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = dBJDXH;

            DataSet DSTmp = DBERP.OpenDataSet(SQL);
            if (DSTmp.Tables[0].Rows.Count > 0)
            {
                string sPJCZ, sPJWJ, sPJNJ, sPJKD;
                string sDS_Tmp, sPJHS_Tmp;

                foreach (DataRow DRTmp in DSTmp.Tables[0].Rows)
                {
                    sPJCZ = DRTmp["XLXSBJDMXZP_PJCZ"].ToString().Trim();
                    sPJWJ = DRTmp["XLXSBJDMXZP_PJWJ"].ToString().Trim();
                    sPJNJ = DRTmp["XLXSBJDMXZP_PJNJ"].ToString().Trim();
                    sPJKD = DRTmp["XLXSBJDMXZP_PJKD"].ToString().Trim();
                    sDS_Tmp = DRTmp["XLXSBJDMXZP_DS"].ToString().Trim();
                    sPJHS_Tmp = DRTmp["XLXSBJDMXZP_PJHS"].ToString().Trim();

                    // The '+' goes in only before the second and later parts, so the string never
                    // starts with '+'.
                    if (sValue.Equals("") == false)
                        sValue += "+";

                    if (sPJCZ.Equals("") == false)
                        sValue = sValue + GetPackTypeName(sPJCZ)
                            + "[" + sPJWJ.Trim() + "*" + sPJNJ.Trim() + "*" + sPJKD.Trim() + "]*" + sDS_Tmp.Trim();
                    else
                        sValue += "[]*" + sDS_Tmp.Trim();
                }
            }

            // Written even when no rows were found, which stores an empty summary.
            SQL.Clear();
            SQL.Add(" update XLXSBJDMXFD set XLXSBJDMXFD_PJPPQK = :pPJPPQK where XLXSBJDMXFD_BJDID = :pBJDID and XLXSBJDMXFD_BJDXH = :pXH ");
            SQL.ParamByName("pPJPPQK").Value = sValue;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = dBJDXH;
            DBERP.ExecSQL(SQL);
        }

        //当前母版页
        public N_MODEL.Page.MasterOperation Master
        {
            // Casts the page's master page, so the page must use a MasterOperation master or this
            // cast throws.
            get { return (N_MODEL.Page.MasterOperation)this.Page.Master; }
        }
    }
}

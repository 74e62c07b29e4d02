/*
 * Shows a grid of split rows for one line and writes its new rows to XLXSBJFKCFMX in one DBERP
 * transaction. Page_Load registers the grid and entity with the base page; on first load it fills
 * the filter from page parameters and binds the grid. On OK, each new grid row goes to DOCF, which
 * checks the line's remaining quantity and then updates, deletes or inserts one split row. An
 * exception in any row rolls back the whole batch and shows its message.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MODEL.Page;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class CXBJD_CFList : OperationBase
    {
        /// <summary>
        /// Filter values that Master_OnQuery fills from page parameters; it is passed into the
        /// ListSet, so the base class's query and binding read it.
        /// </summary>
        private QuoteFeedbackDetailEntity entity = new QuoteFeedbackDetailEntity();
        protected gtPageControl Tab;
        protected gtPagePanel PagePanel;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView SplitGrid;
        public MasterOperation Master =>
            (MasterOperation)(object)base.Master;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.UMID = 100860046;
            this.UMName = "线缆销售报价反馈";
            base.CurMaster = this.Master;
            base.Tabs = this.Tab;
            base.PageWidth = 700;
            base.PageHeight = 500;
            // The ListSet ties the panel, grid, entity and update panel together, and it is
            // registered before InitPage so the base setup can see it.
            base.AddListSetMap(new ListSet(this.PagePanel.ID, null, this.SplitGrid, this.entity, this.UPSHD));
            // The query panel and the query and report buttons are hidden on first load because
            // the filter comes only from page parameters.
            if (!base.IsPostBack)
            {
                this.Master.PnlQuery.GroupingText = "拆分";
                this.Master.PnlBill.GroupingText = "拆分";
                this.Master.PnlQuery.Visible = false;
                this.Master.BtnQueryVisible = false;
                this.Master.BtnReportVisible = false;
            }
            base.InitPage();
            // Querying and binding happen only on first load; postbacks keep the grid's existing
            // state.
            if (!base.IsPostBack)
            {
                this.Master_OnQuery();
                this.GridDataBind();
            }
        }

        protected override void Master_OnQuery()
        {
            this.entity.BJDID = base.PageParam.GetRTrimString("BJDID");
            this.entity.QuoteLineNo = base.PageParam.GetRTrimString("BJDXH");
            this.entity.SeriesId = base.PageParam.GetRTrimString("XLXHID");
            // The parameter's '*' is swapped for '×', so "3*2.5" becomes "3×2.5" before filtering.
            this.entity.SpecId = base.PageParam.GetRTrimString("XLGGID").Replace('*', '×');
            this.entity.StandardId = base.PageParam.GetRTrimString("XLBZID");
            this.entity.PriceLevelId = base.PageParam.GetRTrimString("DYDJID");
            base.Master_OnQuery();
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        protected override bool Master_OnBeforeOK(object sender, EventArgs e) => 
            base.Master_OnBeforeOK(sender, e);

        protected override bool DataLogicValid() => 
            base.DataLogicValid();

        protected override bool Master_OnOK()
        {
            // One transaction covers every row, so if a later row fails the quantity check, the
            // rows already written in this loop are undone as well.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            dberp.BeginTrans();
            try
            {
                SqlBuilder sql = new SqlBuilder(dberp);
                if (this.SplitGrid.NewRows.Count > 0)
                {
                    for (int i = 0; i < this.SplitGrid.NewRows.Count; i++)
                    {
                        // BJDID and BJDXH come from page parameters, so every row in the loop is
                        // tied to the same line.
                        string sBJDID = base.PageParam.GetRTrimString("BJDID");
                        string sBJDXH = base.PageParam.GetRTrimString("BJDXH");
                        string sCFXH = this.SplitGrid.GetValueByFieldName("XLXSBJFKCFMX_CFXH", this.SplitGrid.NewRows[i]).ToString().Trim();
                        string sXLYSID = this.SplitGrid.GetValueByFieldName("XLXLB_XLYSID", this.SplitGrid.NewRows[i]).ToString().Trim();
                        string sWLID = this.SplitGrid.GetValueByFieldName("XLXLB_WLID", this.SplitGrid.NewRows[i]).ToString().Trim();
                        // An empty or unparsable CFSL becomes 0.0. In DOCF that deletes an
                        // existing split or skips a new one.
                        double sSL = CMISproConvert.StrToFloat(this.SplitGrid.GetValueByFieldName("CFSL", this.SplitGrid.NewRows[i]).ToString().Trim(), 0.0);
                        this.DOCF(dberp, sql, sBJDID, sBJDXH, sCFXH, sXLYSID, sWLID, sSL);
                    }
                }
                // The dialog script, which clicks the owner's refresh control, shows the message
                // and closes the dialog, runs before CommitTrans. A commit failure therefore still
                // reaches the catch below.
                DialogOperationScript script = new DialogOperationScript(this);
                script.ClickOwnerButton(base.PageParam.GetRTrimString("RefreshCtrlID"));
                base.ShowMessage("拆分成功!");
                script.CloseSelf();
                script.Execute();
                dberp.CommitTrans();
            }
            catch (Exception exception)
            {
                // The shown text is the exception message, for example the over-quantity message
                // thrown in DOCF.
                dberp.RollbackTrans();
                base.ShowMessage(exception.Message);
            }
            // The method returns true on both success and failure.
            return true;
        }

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// Handles one grid row. It reads the line's unit price, checks the quantity still
        /// available for splitting, and then writes the split row chosen by CFXH and the quantity.
        /// </summary>
        private void DOCF(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJDXH, string sCFXH, string sXLYSID, string sWLID, double sSL)
        {
            int xh;
            DataSet set;
            // If no line matches, the price stays 0.0, so any ZBJE written is 0.
            double num = 0.0;
            SQL.Clear();
            SQL.Add("select XLXSBJDMX_CPBJ from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID AND XLXSBJDMX_XH=:pBJDXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pBJDXH").Value = sBJDXH;
            DataSet set2 = dberp.OpenDataSet(SQL);
            if (set2.Tables[0].Rows.Count > 0)
            {
                num = CMISproConvert.StrToFloat(set2.Tables[0].Rows[0]["XLXSBJDMX_CPBJ"].ToString(), 0.0);
            }
            SQL.Clear();
            // Remaining quantity is ZBSL minus the sum of the other splits; ISNULL covers a line
            // that has no splits yet. Example: ZBSL 100 with splits 101=30 and 102=50. Editing 102
            // to 60 gives 100−30=70, which passes. A new split of 30 gives 100−80=20, which is
            // less than 30 and throws.
            SQL.Add(" SELECT XLXSBJDMX_ZBSL - ISNULL(HJCFSL,0) AS CFSL FROM XLXSBJDMX ");
            SQL.Add(" LEFT JOIN (SELECT XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_BJDXH,SUM(XLXSBJFKCFMX_CFSL) AS HJCFSL FROM XLXSBJFKCFMX ");
            SQL.Add("   WHERE XLXSBJFKCFMX_BJDID=:pBJDID AND XLXSBJFKCFMX_BJDXH=:pBJDXH ");
            // When the row already has a CFXH, its own stored quantity is left out of the sum so
            // it is not counted twice.
            if (!sCFXH.Equals("") && !sCFXH.Equals("0"))
            {
                SQL.Add(" AND XLXSBJFKCFMX_CFXH <> :pCFXH ");
                SQL.ParamByName("pCFXH").Value = sCFXH;
            }
            SQL.Add("   GROUP BY XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_BJDXH) A ");
            SQL.Add(" ON XLXSBJFKCFMX_BJDID=XLXSBJDMX_BJDID AND XLXSBJFKCFMX_BJDXH=XLXSBJDMX_XH ");
            SQL.Add("   WHERE XLXSBJDMX_BJDID=:pBJDID AND XLXSBJDMX_XH=:pBJDXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pBJDXH").Value = sBJDXH;
            set = dberp.OpenDataSet(SQL);
            // The check runs only when the line row exists; with no matching row, nothing is
            // checked.
            if ((set.Tables[0].Rows.Count > 0) && (CMISproConvert.StrToFloat(set.Tables[0].Rows[0]["CFSL"].ToString()) < sSL))
            {
                throw new Exception("拆分数量总和超过中标数量，请调整拆分数量！");
            }
            // A blank or "0" CFXH marks a row that has not been saved yet, so it goes to the
            // insert branch.
            if (!sCFXH.Equals("") && !sCFXH.Equals("0"))
            {
                // A nonzero quantity sets CFSL and ZBSL to the same value and sets ZBJE to
                // quantity × price, for example 60 × 12.5 = 750. A zero quantity deletes the split
                // instead.
                if (sSL != 0.0)
                {
                    SQL.Clear();
                    SQL.Add(" UPDATE XLXSBJFKCFMX SET XLXSBJFKCFMX_CFSL=:pCFSL ,XLXSBJFKCFMX_ZBSL=:pCFSL ,XLXSBJFKCFMX_ZBJE=:pZBJE \r\n                            where XLXSBJFKCFMX_BJDID=:pBJDID and XLXSBJFKCFMX_BJDXH=:pBJDXH and XLXSBJFKCFMX_CFXH=:pCFXH ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pBJDXH").Value = sBJDXH;
                    SQL.ParamByName("pCFXH").Value = sCFXH;
                    SQL.ParamByName("pCFSL").Value = sSL;
                    SQL.ParamByName("pZBJE").Value = sSL * num;
                }
                else
                {
                    SQL.Clear();
                    SQL.Add("delete from XLXSBJFKCFMX where XLXSBJFKCFMX_BJDID=:pBJDID and XLXSBJFKCFMX_BJDXH=:pBJDXH and XLXSBJFKCFMX_CFXH=:pCFXH ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pBJDXH").Value = sBJDXH;
                    SQL.ParamByName("pCFXH").Value = sCFXH;
                }
                dberp.ExecSQL(SQL);
            }
            else
            {
                // A new row with zero quantity writes nothing.
                if (sSL == 0.0)
                {
                    return;
                }
                SQL.Clear();
                SQL.Add(" INSERT INTO XLXSBJFKCFMX\r\n                            ( \r\n                                XLXSBJFKCFMX_BJDID,\r\n                                XLXSBJFKCFMX_BJDXH,\r\n                                XLXSBJFKCFMX_CFXH,\r\n                                XLXSBJFKCFMX_XLYSID,\r\n                                XLXSBJFKCFMX_WLID,\r\n                                XLXSBJFKCFMX_CFSL,\r\n                                XLXSBJFKCFMX_ZBSL,\r\n                                XLXSBJFKCFMX_ZBJE,\r\n                                XLXSBJFKCFMX_WHR,\r\n                                XLXSBJFKCFMX_WHSJ,\r\n                                XLXSBJFKCFMX_WHRID\r\n                            ) VALUES (\r\n                                :XLXSBJFKCFMX_BJDID,\r\n                                :XLXSBJFKCFMX_BJDXH,\r\n                                :XLXSBJFKCFMX_CFXH,\r\n                                :XLXSBJFKCFMX_XLYSID,\r\n                                :XLXSBJFKCFMX_WLID,\r\n                                :XLXSBJFKCFMX_CFSL,\r\n                                :XLXSBJFKCFMX_ZBSL,\r\n                                :XLXSBJFKCFMX_ZBJE,\r\n                                :XLXSBJFKCFMX_WHR,\r\n                                :XLXSBJFKCFMX_WHSJ,\r\n                                :XLXSBJFKCFMX_WHRID\r\n                            )");
                // The next CFXH is one more than the largest CFXH for this line. The BJDID value
                // has its quotes doubled because it is placed directly inside the condition text.
                xh = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJFKCFMX", "XLXSBJFKCFMX_CFXH", $"XLXSBJFKCFMX_BJDID ='{(sBJDID ?? "").Replace("'", "''")}' AND XLXSBJFKCFMX_BJDXH ={CMISproConvert.StrToInt(sBJDXH)}") + 1;
                SQL.ParamByName("XLXSBJFKCFMX_BJDID").Value = sBJDID;
                SQL.ParamByName("XLXSBJFKCFMX_BJDXH").Value = sBJDXH;
                // A result of 1 is treated as the first split and offset by BJDXH × 100, so BJDXH
                // 3 gives 301. Later splits continue from the maximum, giving 302.
                if (xh == 1)
                {
                    xh += CMISproConvert.StrToInt(sBJDXH) * 100;
                }
                SQL.ParamByName("XLXSBJFKCFMX_CFXH").Value = xh;
                SQL.ParamByName("XLXSBJFKCFMX_XLYSID").Value = sXLYSID;
                SQL.ParamByName("XLXSBJFKCFMX_WLID").Value = sWLID;
                SQL.ParamByName("XLXSBJFKCFMX_CFSL").Value = sSL;
                SQL.ParamByName("XLXSBJFKCFMX_ZBSL").Value = sSL;
                SQL.ParamByName("XLXSBJFKCFMX_ZBJE").Value = sSL * num;
                // The maintenance fields come from the current session's user and the server's
                // current time.
                SQL.ParamByName("XLXSBJFKCFMX_WHR").Value = base.CurSession.UserName;
                SQL.ParamByName("XLXSBJFKCFMX_WHSJ").Value = DateTime.Now;
                SQL.ParamByName("XLXSBJFKCFMX_WHRID").Value = base.CurSession.UserId;
                dberp.ExecSQL(SQL);
            }
        }
    }
}

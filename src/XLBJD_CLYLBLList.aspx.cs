/*
 * Lets a user view and edit the usage ratio of each material in a cable sales quote's material
 * cost rows, then saves the ratios and recalculates the quote. On the first request it seeds the
 * ratio table, and Master_OnQuery loads the grid through the shared entity, filtered by the BJDID
 * and XH page parameters. Batch setting opens a dialog for the checked rows, and its callback
 * rebuilds the grid from literal values without writing to the database. Master_OnOK checks the
 * ratios, writes each one into every numbered ratio column that holds its material, and
 * recalculates in the same transaction. It then refreshes the opener and closes the dialog.
 */
using System;
using System.Data;
using System.Globalization;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_CLYLBLList : BraraRia.N_MODEL.Page.OperationBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected BraraRia.N_CONTROL.gtToolButton btnPLSZ;
        protected BraraRia.N_CONTROL.gtButton btnCallBack;
        protected BraraRia.N_CONTROL.gtPageControl Tab;
        protected BraraRia.N_CONTROL.gtPagePanel pagSHD;
        protected System.Web.UI.UpdatePanel UPSHD;
        protected BraraRia.N_CONTROL.gtAjaxGridView grdSHD;
        protected System.Web.UI.WebControls.HiddenField txtCLYLBL;

        /// <summary>
        /// Casts the base master to MasterOperation, so a page hosted under any other master type
        /// throws InvalidCastException here.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterOperation Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterOperation)base.Master;
            }
        }

        /// <summary>
        /// Shared by the list set registered in Page_Load and by Master_OnQuery, which fills its
        /// filter fields before the base query runs.
        /// </summary>
        private XLBJD_CLYLBL entity = new XLBJD_CLYLBL();

        protected void Page_Load(object sender, EventArgs e)
        {

            UMID = 100860010;
            UMName = "线缆销售报价单表价";

            this.CurMaster = this.Master;
            this.Tabs = this.Tab;

            PageHeight = 500;
            PageWidth = 700;

            this.CurMaster.BtnQueryVisible = false;
            this.CurMaster.BtnReportVisible = false;

            this.AddListSetMap(new BraraRia.N_MODEL.Page.ListSet(this.pagSHD.ID, null, this.grdSHD, entity, this.UPSHD));

            this.InitPage();
            this.grdSHD.EnabledToolBar = false;

            this.CurMaster.PnlBill.Visible = false;
            this.CurMaster.PnlQuery.Visible = false;


            // Only on the first request are the ratio rows for BJDID and BJFLID inserted and the
            // grid queried and bound; postbacks skip all three steps.
            if (!this.IsPostBack)
            {
                XLBJDUtils.InsertIntoBJDCLYLBL(TContextDatabases.GetDatabase("DBERP"), this.PageParam.GetRTrimString("BJDID"), this.PageParam.GetRTrimString("BJFLID"));
                Master_OnQuery();
                this.GridDataBind();
            }
        }




        protected override void Master_OnQuery()
        {
            entity.sBJDID = this.PageParam.GetRTrimString("BJDID");
            entity.SequenceNo = this.PageParam.GetRTrimString("XH");
            // Maps each material ID to a string of ratio, quantity, price and slot list, built by
            // GetDicCLYL for the same BJDID, XH and BJFLID.
            entity.DicCLYL = this.GetDicCLYL(this.PageParam.GetRTrimString("BJDID"), this.PageParam.GetRTrimString("XH"), this.PageParam.GetRTrimString("BJFLID"));

            base.Master_OnQuery();
            grdSHD.SelectedIndex = -1;

        }

        protected override void GridDataBind()
        {
            base.GridDataBind();


        }


        protected override bool DataLogicValid()
        {

            return base.DataLogicValid();

        }

        protected override bool Master_OnOK()
        {

            bool okResult = base.Master_OnOK();
            if (!okResult)
            {
                return false;
            }

            string sBJDID = this.PageParam.GetRTrimString("BJDID");
            string sXH = this.PageParam.GetRTrimString("XH");



            // XH may hold several sequence numbers separated by commas. If either key is empty or
            // the grid has no rows, the method returns false without writing.
            if (sBJDID.Equals("") || sXH.Equals("") || this.grdSHD.NewRows.Count == 0)
            {
                return false;
            }

            // Every ratio must lie in (0, 1]: 1 passes, while 1.2 and 0 are rejected. The first
            // bad row stops the save before any transaction opens.
            for (int i = 0; i < this.grdSHD.NewRows.Count; i++)
            {
                double ylbl = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.grdSHD.GetValueByFieldName("CLYLBL", this.grdSHD.NewRows[i]).ToString());

                if (ylbl > 1)
                {
                    ShowMessage("材料用量比例不允许大于1！");
                    return false;
                }

                if (ylbl <= 0)
                {
                    ShowMessage("材料用量比例不允许小于等于0！");
                    return false;
                }
            }




            TDatabase db = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");

            try
            {
                db.BeginTrans();
                BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(db);

                // Rebuilt from the database inside the save, giving each material ID the string
                // 'ratio|qty|price|xh,slot;xh,slot'.
                Dictionary<string, string> dicCLYL = this.GetDicCLYL(sBJDID, sXH, this.PageParam.GetRTrimString("BJFLID"));

                // Runs one UPDATE per sequence number in XH. Each UPDATE targets the BJDCLYLBL
                // rows whose XH is in the value GetMultiYSList returns for that number.
                foreach (string sXHTemp in sXH.Split(','))
                {
                    string sCLYLXX = XLBJDCalcUtils.GetMultiYSList(sBJDID, sXHTemp);

                    SQL.Clear();
                    // Assigning BJDID to itself gives the SET clause a first item, so each ratio
                    // column can be appended with a leading comma.
                    SQL.Add("update BJDCLYLBL set BJDCLYLBL_BJDID = :pBJDID ");
                    for (int i = 0; i < this.grdSHD.NewRows.Count; i++)
                    {
                        string sBJCLID = this.grdSHD.GetValueByFieldName("XLXSBJCL_BJCLID", this.grdSHD.NewRows[i]).ToString().Trim();//材料ID
                        double ylbl = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.grdSHD.GetValueByFieldName("CLYLBL", this.grdSHD.NewRows[i]).ToString());//用料比例

                        // Throws KeyNotFoundException if a grid material is missing from dicCLYL;
                        // the catch below then rolls back the whole transaction.
                        string sCLYL = dicCLYL[sBJCLID];
                        // Index 3 is the slot list. For example, '0.5|12|3.4|1,03;2,07' yields
                        // '1,03;2,07', which GetDicCLYLXX turns into {1: 03, 2: 07}.
                        string sBJCLKCID = sCLYL.Split('|')[3];

                        Dictionary<string, string> dicCLYLXX = this.GetDicCLYLXX(sBJCLKCID);

                        // A material that is absent from this sequence number adds no columns. For
                        // sequence 1 in the example above, the single clause
                        // ',BJDCLYLBL_YLBL03=0.5' is added.
                        if (dicCLYLXX.ContainsKey(sXHTemp))
                        {
                            string sYLBLFZ = dicCLYLXX[sXHTemp];
                            foreach (string sYLBLFZFZ in sYLBLFZ.Split(','))
                            {
                                // InvariantCulture keeps the decimal point as '.', so under a
                                // comma-decimal culture 0.5 is still written as 0.5 and not 0,5.
                                SQL.Add(string.Format(CultureInfo.InvariantCulture, ",BJDCLYLBL_YLBL{0}={1} ", sYLBLFZFZ, ylbl));
                            }


                        }
                    }

                    SQL.Add("where BJDCLYLBL_BJDID=:pBJDID and " + CMISproDataBase.GetWhereEqual("BJDCLYLBL_XH", sCLYLXX));
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    db.ExecSQL(SQL);
                }


                string sMsg = "";
                // Recalculates costs and quotes on the same db and transaction; any message it
                // returns is treated as a failure.
                XLBJDCalcUtils.CalcAfterYLBLChange(db, SQL, sBJDID, 0, sXH,
                    base.GetOption(100860000, "BJU002"),
                    base.GetOption(100860000, "BJU003"),
                    base.GetOption(100860000, "BJU018"),
                    CurSession.UserId,
                    CurSession.UserName,
                    ref sMsg);
                if (!sMsg.Equals(""))
                {
                    throw new Exception(sMsg);
                }
                // Commits only after both the updates and the recalculation have succeeded.
                db.CommitTrans();

                ShowMessage("已根据最新材料用量比例重新计算所选记录的材料成本，并结合调整因子重算了无税基准报价、含税基准报价、线缆产品报价等！");
                //刷新成本主表
                DialogOperationScript DOS = new DialogOperationScript(this);
                // Clicks the opener's button whose client ID came in as btnRefreshCID, then closes
                // this dialog.
                DOS.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshCID"));
                DOS.CloseSelf();
                DOS.Execute();
            }
            catch (Exception e)
            {
                ShowMessage(e.Message);
                // Any exception, including a missing dictionary key or the recalculation message,
                // shows its text and undoes every UPDATE of this save.
                db.RollbackTrans();
                return false;
            }



            // A successful save also returns false here; the dialog is closed by the script queued
            // above.
            return false;
        }





        protected override void Grid_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {


            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {

                
            }



            base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// 根据表号获取当前表下所有材料
        /// Dictionary.key=材料ID,value = 用料比例|材料数量|材料单价|序号,组号;序号,组号
        /// </summary>
        private Dictionary<string, string> GetDicCLYL(string sBJDID, string sXH, string sBJBJFLID)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            TDatabase db = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            SQL.Add(" select XLXSBJDCLCB_BJDID,XLXSBJDCLCB_XH ");
            // Reads 80 numbered slots per row, each with a material ID, ratio, quantity and price.
            // Suffixes are two digits, so slot 3 becomes CLID03 and YLBL03.
            for (int i = 1; i <= 80; i++)
            {
                SQL.Add(" ,XLXSBJDCLCB_CLID" + i.ToString().PadLeft(2, '0') + ",BJDCLYLBL_YLBL" + i.ToString().PadLeft(2, '0'));
                SQL.Add(" ,XLXSBJDCLCB_CLSL" + i.ToString().PadLeft(2, '0') + ",XLXSBJDCLCB_CLDJ" + i.ToString().PadLeft(2, '0'));
            }
            SQL.Add(" from XLXSBJDCLCB ");
            // Because of the left join, a cost row with no ratio row is still returned; its YLBL
            // values are null and read as empty strings.
            SQL.Add(" left join BJDCLYLBL on BJDCLYLBL_BJDID = XLXSBJDCLCB_BJDID and BJDCLYLBL_XH  = XLXSBJDCLCB_XH ");
            SQL.Add(" where XLXSBJDCLCB_BJDID= :pBJDID and " + CMISproDataBase.GetWhereEqual("XLXSBJDCLCB_XH", sXH));
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = sXH;
            DataSet dsTemp = db.OpenDataSet(SQL);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {

                string xh;
                string clsl;
                string clid;
                string ylbl;
                string cldj;
                foreach (DataRow drTemp in dsTemp.Tables[0].Rows)
                {
                    xh = drTemp["XLXSBJDCLCB_XH"].ToString().Trim();
                    for (int i = 1; i <= 80; i++)
                    {
                        //CLSLYY
                        clsl = drTemp["XLXSBJDCLCB_CLSL" + i.ToString().PadLeft(2, '0')].ToString().Trim();
                        // Only the exact text '0' marks an unused slot; other spellings of zero
                        // are kept.
                        if (clsl.Equals("0"))
                        {
                            continue;
                        }
                        //CLIDYY
                        clid = drTemp["XLXSBJDCLCB_CLID" + i.ToString().PadLeft(2, '0')].ToString().Trim();
                        // Only the part before the first '|' is kept as the material ID.
                        if (clid.Contains("|"))
                        {
                            clid = clid.Split('|')[0];
                        }

                        if (clid.Equals(""))
                        {
                            continue;
                        }
                        //YLBLYY
                        ylbl = drTemp["BJDCLYLBL_YLBL" + i.ToString().PadLeft(2, '0')].ToString().Trim();
                        //CLDJYY
                        cldj = drTemp["XLXSBJDCLCB_CLDJ" + i.ToString().PadLeft(2, '0')].ToString().Trim();


                        // The first slot seen for a material fixes its ratio, quantity and price.
                        // Later slots for the same ID only append ';xh,slot', so '0.5|12|3.4|1,03'
                        // becomes '0.5|12|3.4|1,03;2,07'.
                        if (!result.ContainsKey(clid))
                        {
                            result.Add(clid, ylbl + "|" + clsl + "|" + cldj + "|" + xh + "," + i.ToString().PadLeft(2, '0'));
                        }
                        else
                        {
                            string sValue = result[clid];
                            sValue = sValue + ";" + xh + "," + i.ToString().PadLeft(2, '0');
                            result[clid] = sValue;

                        }

                    }
                    //end for

                }


            }
            return result;
        }

        /// <summary>
        /// 获取材料的用量信息Dictonary
        /// 获取key=序号，message=分组的字符串 01,02
        /// </summary>
        private Dictionary<string, string> GetDicCLYLXX(string sCLYLXX)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Each item must have the form 'xh,slot'; an item without a comma throws
            // IndexOutOfRangeException. Repeated sequence numbers merge, so '1,03;1,05;2,07' gives
            // {1: '03,05', 2: '07'}.
            string[] ss = sCLYLXX.Split(';');
            foreach (string ssTemp in ss)
            {
                string sXHXX = ssTemp.Split(',')[0];
                string sFZXX = ssTemp.Split(',')[1];

                if (!result.ContainsKey(sXHXX))
                    result.Add(sXHXX, sFZXX);
                else
                {
                    string sFZ = result[sXHXX];
                    sFZ += "," + sFZXX;
                    result[sXHXX] = sFZ;
                }

            }
            return result;
        }


        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            // CheckedRows is a comma-separated string of row indexes, and an empty string means no
            // row is ticked.
            if (this.grdSHD.CheckedRows.Equals(""))
            {
                ShowMessage("请勾选需要批量设置的材料！");
                return;
            }
            TPageParams param = new TPageParams();
            param.UrlPath = "XLBJD_CLYLBLInfo.aspx";
            // Passes the current batch value and the client IDs of the hidden field and the
            // callback button to the dialog.
            param.AddString("CLYLBL", this.txtCLYLBL.Value );
            param.AddString("txtCLYLBLCID", this.txtCLYLBL.ClientID );
            param.AddString("btnCallBackCID", this.btnCallBack.ClientID);


            base.OpenDialog(param);
        }

        protected void btnCallBack_Click(object sender, EventArgs e)
        {

            string[] sCheckRows = this.grdSHD.CheckedRows.Split(',');
            // Wrapping the indexes in commas makes the match exact. With '1,12' the string becomes
            // ',1,12,', so row 2 searches for ',2,' and is not matched inside 12.
            string sCheckRowsStr = "," + this.grdSHD.CheckedRows.Trim() + ",";

            TDatabase db = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            for (int i = 0; i < this.grdSHD.NewRows.Count; i++)
            {
                double clyl = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.grdSHD.GetValueByFieldName("CLYLBL", this.grdSHD.NewRows[i]));

                if (sCheckRowsStr.Contains("," + i.ToString().Trim() + ","))
                {
                    // Checked rows take the batch value from txtCLYLBL; all other rows keep their
                    // grid ratio.
                    clyl = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.txtCLYLBL.Value);
                }

                if (i > 0)
                {
                    SQL.Add(" union all ");
                }

                // Turns each row into a one-row SELECT from IDX where IDX_ID = 1, joined with
                // UNION ALL. Text fields have their quotes doubled, and numbers use
                // InvariantCulture so the literals parse.
                SQL.Add(string.Format(CultureInfo.InvariantCulture,
                    "select '{0}' as XLXSBJCL_BJCLID,'{1}' as XLXSBJCL_BJCLMC,{2} as CLYLBL,{3} as CLYL,{4} as CLJG from IDX where IDX_ID = 1 ",
                    this.grdSHD.GetValueByFieldName("XLXSBJCL_BJCLID", this.grdSHD.NewRows[i]).Trim().Replace("'", "''"),
                    this.grdSHD.GetValueByFieldName("XLXSBJCL_BJCLMC", this.grdSHD.NewRows[i]).Trim().Replace("'", "''"),
                    clyl,
                    BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.grdSHD.GetValueByFieldName("CLYL", this.grdSHD.NewRows[i]).Trim()),
                    BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(this.grdSHD.GetValueByFieldName("CLJG", this.grdSHD.NewRows[i]).Trim())
                    ));
            }

            // Nothing is written here: the grid is rebound to these literal rows, and the new
            // ratios are stored only when OK saves them.
            DataSet ds = db.OpenDataSet(SQL);
            this.grdSHD.DataSource = ds;
            this.grdSHD.DataBind();



            FormAreaUpdate();

        }


    }
}

/*
 * Lets the user assign a material from the WL table to one quote detail row, which is identified
 * by the page parameters BJDID and BJDXH. Typing a material ID fills the name, spec, drawing and
 * material fields from WL. Confirming first validates the material. When the quotation config's
 * DisplayBidLevel is "Y", it then inserts or updates an XLXSBJXDWL mapping keyed by the row's
 * model, spec, standard, voltage-level and, optionally, color IDs. It then writes the material
 * onto XLXSBJDMX, and also onto XLXSBJFKCFMX when PolicySurcharge is "Y". When an existing mapping
 * names a different material, a yes/no question is asked through Confirm and answered on a later
 * pass through the confirm handler. After a successful save, the page clicks the owner's refresh
 * control and closes itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class CXBJD_WLTZInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblWLID;
        protected gtTextBox txtWLID;
        protected gtLabel lblWLMC;
        protected gtTextBox txtWLMC;
        protected gtLabel lblGGXH;
        protected gtTextBox txtGGXH;
        protected gtLabel lblTH;
        protected gtTextBox txtTH;
        protected gtLabel lblCZ;
        protected gtTextBox txtCZ;

        /// <summary>
        /// Handed to the base page as CurEntity on every load.
        /// </summary>
        private QuoteLineMaterialEntity entity = new QuoteLineMaterialEntity();
        /// <summary>
        /// A direct cast, so a master page of any other type throws InvalidCastException.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)Page.Master; }
        }

        /// <summary>
        /// Every Master toolbar button is switched off, so only this page's own buttons act.
        /// InitControl runs only on the first request, so values typed by the user survive
        /// postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860046;
            UMName = "线缆销售报价反馈";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }
        /// <summary>
        /// For txtWLID, appends a lookup query after a "!!" separator to the base value; the query
        /// lists materials whose WL_TYBZ is not "Y" as CODE/MESSAGE pairs. Every other component
        /// gets the base result unchanged.
        /// </summary>
        protected override string CodeClass(string ComponentID)
        {
            string result = base.CodeClass(ComponentID);

            if (ComponentID.ToUpper().Equals("TXTWLID"))
            {
                result += "!!select WL_WLID as CODE, WL_MC as MESSAGE from WL where 1 = 1  " +
                    "    and isnull(WL_TYBZ,'N')<>'Y'" +
                    "order by CODE ";
            }
            return result;
        }

        /// <summary>
        /// When a WLID page parameter is given, it prefills the ID and calls the change handler
        /// directly so the descriptive fields are already filled when the dialog opens; the handler
        /// ignores its null arguments.
        /// </summary>
        private void InitControl()
        {
            if (PageParam.GetRTrimString("WLID") != "")
            {
                txtWLID.Text = PageParam.GetRTrimString("WLID");
                txtWLID_OnTextChanged(null,null);
            }


        }

        /// <summary>
        /// Returns the material mapped to a product combination, or "" when no row matches. The
        /// color ID is part of the key only when ExistsBJCPYS is true. If several rows match, for
        /// example two rows that differ only in XLYSID while the flag is false, the first row
        /// returned wins.
        /// </summary>
        private string GetWLIDbyXDWL(string sXLXHID,string sXLGGID,string sXLBZID,string sDYDJID,string sXLYSID,bool ExistsBJCPYS)
        {
            string result = "";

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            SQL.Add(" select XLXSBJXDWL_WLID from XLXSBJXDWL ");
            SQL.Add(" where XLXSBJXDWL_XLXHID = :pXLXHID and XLXSBJXDWL_XLGGID = :pXLGGID and XLXSBJXDWL_XLBZID = :pXLBZID and XLXSBJXDWL_DYDJID = :pDYDJID ");
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pXLGGID").Value = sXLGGID;
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;

            // The color condition and its parameter are added together, so the parameter exists
            // only when the SQL uses it.
            if (ExistsBJCPYS)
            {
                SQL.Add(" and XLXSBJXDWL_XLYSID = :pXLYSID ");
                SQL.ParamByName("pXLYSID").Value = sXLYSID;
            }
            DataSet ds = DB.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["XLXSBJXDWL_WLID"].ToString().Trim();
            }

            return result;
        }

        /// <summary>
        /// Builds the display text used in the confirm prompt: ID, "|", then name, spec, drawing
        /// number and material, each separated by two spaces. It returns "" when the ID is unknown.
        /// </summary>
        private string GetWLXX(string sWLID)
        {
            string result = "";

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            SQL.Add("select WL_WLID,WL_MC,WL_GG,WL_CL,WL_TZ from WL ");
            SQL.Add("where 1=1 and WL_WLID=:pWLID ");
            SQL.ParamByName("pWLID").Value = sWLID;
            DataSet ds = DB.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["WL_WLID"].ToString().Trim() +
                    "|" + ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim() +
                    "  " + ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim() +
                    "  " + ds.Tables[0].Rows[0]["WL_TZ"].ToString().Trim() +
                    "  " + ds.Tables[0].Rows[0]["WL_CL"].ToString().Trim();

                // Strips trailing separators left by empty fields. For example, ID "A1" with name
                // "Cu" and nothing else gives "A1|Cu" plus six spaces, which trims to "A1|Cu".
                result = result.Trim();
            }




            return result;
        }

        /// <summary>
        /// Fills the four read-only descriptions from WL, or clears them when the ID is unknown or
        /// empty. btnOK_Click treats an empty txtWLMC as "material does not exist", so this handler
        /// must have run for the current ID.
        /// </summary>
        protected void txtWLID_OnTextChanged(Object sender, EventArgs e)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            SQL.Add("select WL_WLID,WL_MC,WL_GG,WL_CL,WL_TZ from WL ");
            SQL.Add("where 1=1 and WL_WLID=:pWLID ");
            SQL.ParamByName("pWLID").Value = txtWLID.Text.Trim();
            DataSet ds = DB.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtWLMC.Text = ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim();
                txtGGXH.Text = ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
                txtTH.Text = ds.Tables[0].Rows[0]["WL_TZ"].ToString().Trim();
                txtCZ.Text = ds.Tables[0].Rows[0]["WL_CL"].ToString().Trim();
            }
            else
            {
                txtWLMC.Text = "";
                txtGGXH.Text = "";
                txtTH.Text = "";
                txtCZ.Text = "";
            }
        }

        /// <summary>
        /// Validates the material, optionally maintains the product-to-material mapping, then
        /// writes the material onto the quote row. Each early return leaves the dialog open. An
        /// empty material ID skips the validation and the mapping step and writes "" to the row.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (!txtWLID.Text.Trim().Equals(""))
            {
                if (txtWLMC.Text.Trim().Equals(""))
                {
                    ShowMessage("物料不存在！");
                    return;
                }

                // The ID is concatenated into the SQL text, so single quotes are doubled to keep
                // the literal intact. A material flagged as stopped (WL_TYBZ = "Y") is refused.
                if (CMISproDataBase.ExistsRecord("DBERP","select 1 from WL where  WL_WLID = '" +
                    txtWLID.Text.Trim().Replace("'", "''") + "' and isnull(WL_TYBZ,'N') = 'Y'"))
                {
                    ShowMessage("物料已停用！");
                    return;
                }
            }

            
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJDXH = PageParam.GetRTrimString("BJDXH");
            string sCFXH = PageParam.GetRTrimString("CFXH");
            string sXDXLXHID = "";
            string sXLGGID = "";
            string sXLBZID = "";
            string sDYDJID = "";
            string sXLYSID = "";
            bool ExistsBJCPYS = false;
            // The flag is true when XLXSBJCPYS holds at least one row. It decides whether the
            // color ID takes part in the mapping key, both in the lookup and in the update.
            if (CMISproDataBase.ExistsRecord("DBERP","select top 1 XLXSBJCPYS_CPYT from XLXSBJCPYS where 1=1"))
            {
                ExistsBJCPYS = true;
            }

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            // Reads the product IDs of the row. The spec ID comes from the substitution table
            // through a left join, so it is "" when no substitution row exists, because DBNull
            // converts to an empty string.
            SQL.Add(" select XLXSBJDMX_XDXLXHID,XLXSBJXLGGTHB_XLGGIDCH as XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID ");
            SQL.Add(" from XLXSBJDMX  ");
            SQL.Add(" left join XLYSB on XLYSB_XLYSID=XLXSBJDMX_XLYSID");
            SQL.Add(" left join XLBZ on XLBZ_XLBZID=XLXSBJDMX_XLBZID");
            SQL.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID");
            SQL.Add(" where 1=1  ");
            SQL.Add(" and XLXSBJDMX_BJDID =:pBJDID ");
            SQL.Add(" and XLXSBJDMX_XH =:pXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            // The row number arrives as text and is converted to a number for the XH column. The
            // same conversion is used in the final update so both address the same row.
            SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sBJDXH);
            DataSet ds = DB.OpenDataSet(SQL);
            // If the row is not found, every product ID stays "", and the mapping is looked up or
            // inserted with empty keys.
            if (ds.Tables[0].Rows.Count > 0)
            {
                sXDXLXHID = ds.Tables[0].Rows[0]["XLXSBJDMX_XDXLXHID"].ToString().Trim();
                sXLGGID = ds.Tables[0].Rows[0]["XLGGID"].ToString().Trim();
                sXLBZID = ds.Tables[0].Rows[0]["XLXSBJDMX_XLBZID"].ToString().Trim();
                sDYDJID = ds.Tables[0].Rows[0]["XLXSBJDMX_DYDJID"].ToString().Trim();
                sXLYSID = ds.Tables[0].Rows[0]["XLXSBJDMX_XLYSID"].ToString().Trim();
            }


            if (!txtWLID.Text.Trim().Equals(""))
            {
                // Mapping maintenance happens only when the quotation config for this module ID
                // has DisplayBidLevel "Y". Otherwise the flow goes straight to the row update.
                BidFormConfig m_XLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860046);
                if (m_XLXSBJPZXX.DisplayBidLevel.Equals("Y"))
                {
                    string sWLID = GetWLIDbyXDWL(sXDXLXHID, sXLGGID, sXLBZID, sDYDJID, sXLYSID, ExistsBJCPYS);
                    // An existing mapping is changed only when it differs from the chosen
                    // material, and only after confirmation. A missing mapping is inserted without
                    // asking.
                    if (!sWLID.Equals(""))
                    {
                        if (!sWLID.Equals(txtWLID.Text.Trim()))
                        {
                            string sold = GetWLXX(sWLID);
                            // On the first pass the answer is empty, so the else branch below
                            // registers the question, shows it and returns. When the handler runs
                            // again, "N" clears the answer and abandons the whole save, and "Y"
                            // clears it and rewrites the mapping.
                            if (Confirm.GetValue("ask").Trim().Equals("N"))
                            {
                                Confirm.Clear();
                                return;
                            }

                            if (Confirm.GetValue("ask").Trim().Equals("Y"))
                            {
                                Confirm.Clear();
                                try
                                {
                                    // The mapping update runs in its own transaction. A failure
                                    // shows the error, rolls back and stops before the row is
                                    // touched.
                                    DB.BeginTrans();
                                    SQL.Clear();
                                    SQL.Add(" update  XLXSBJXDWL ");
                                    SQL.Add(" set XLXSBJXDWL_WLID =:pWLID, ");
                                    SQL.Add(" XLXSBJXDWL_WHR=:XLXSBJXDWL_WHR, ");
                                    SQL.Add(" XLXSBJXDWL_WHRID=:XLXSBJXDWL_WHRID, ");
                                    SQL.Add(" XLXSBJXDWL_WHSJ=:XLXSBJXDWL_WHSJ ");
                                    SQL.Add(" where 1=1  ");
                                    SQL.Add(" and XLXSBJXDWL_XLXHID=:pXLXHID and XLXSBJXDWL_XLGGID = :pXLGGID and XLXSBJXDWL_XLBZID = :pXLBZID and XLXSBJXDWL_DYDJID = :pDYDJID ");
                                    if (ExistsBJCPYS)
                                    {
                                        SQL.Add(" and XLXSBJXDWL_XLYSID = :pXLYSID  ");
                                        SQL.ParamByName("pXLYSID").Value = sXLYSID;
                                    }

                              
                                    SQL.ParamByName("pXLXHID").Value = sXDXLXHID;
                                    SQL.ParamByName("pXLGGID").Value = sXLGGID;
                                    SQL.ParamByName("pXLBZID").Value = sXLBZID;
                                    SQL.ParamByName("pDYDJID").Value = sDYDJID;
                                    SQL.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                                    // The maintainer name, user ID and current time are stamped on
                                    // the mapping row.
                                    SQL.ParamByName("XLXSBJXDWL_WHR").Value = tSession.UserName;
                                    SQL.ParamByName("XLXSBJXDWL_WHRID").Value = tSession.UserId;
                                    SQL.ParamByName("XLXSBJXDWL_WHSJ").Value = DateTime.Now;
                                    DB.ExecSQL(SQL);

                                    DB.CommitTrans();
                                    
                                }
                                catch (Exception eee)
                                {
                                    ShowMessage(eee.Message);
                                    DB.RollbackTrans();
                                    return;
                                }
                            }
                            else
                            {
                                // The prompt embeds the currently mapped material text from
                                // GetWLXX so the user can compare it with the new choice.
                                Confirm.Register("ask", "当前报价产品已对应物料【" + sold + "】，与您选择的物料不一致，是否继续并对应到所选物料上？");
                                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                                if (Confirm.GetValue("ask").Trim().Equals(""))
                                {
                                    Confirm.Ask("ask");
                                    return;
                                }
                                
                            }
                            
                        }
                    }
                    else
                    {
                        // No mapping exists yet, so one is inserted. The color ID is always stored
                        // here, even when ExistsBJCPYS is false.
                        try
                        {
                            DB.BeginTrans();
                            SQL.Clear();
                            SQL.Add(" insert into XLXSBJXDWL(XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID,XLXSBJXDWL_WLID,");
                            SQL.Add(" XLXSBJXDWL_WHR,XLXSBJXDWL_WHRID,XLXSBJXDWL_WHSJ) ");
                            SQL.Add(" values(:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pXLYSID,:pWLID,:XLXSBJXDWL_WHR,:XLXSBJXDWL_WHRID,:XLXSBJXDWL_WHSJ ) ");

                            SQL.ParamByName("pXLXHID").Value = sXDXLXHID;
                            SQL.ParamByName("pXLGGID").Value = sXLGGID;
                            SQL.ParamByName("pXLBZID").Value = sXLBZID;
                            SQL.ParamByName("pDYDJID").Value = sDYDJID;
                            SQL.ParamByName("pXLYSID").Value = sXLYSID;
                            SQL.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                            SQL.ParamByName("XLXSBJXDWL_WHR").Value = tSession.UserName;
                            SQL.ParamByName("XLXSBJXDWL_WHRID").Value = tSession.UserId;
                            SQL.ParamByName("XLXSBJXDWL_WHSJ").Value = DateTime.Now;
                            DB.ExecSQL(SQL);

                            DB.CommitTrans();
                        }
                        catch (Exception eee)
                        {
                            ShowMessage(eee.Message);
                            DB.RollbackTrans();
                            return;
                        }
                    }
                }
            }



            // The row update is a separate transaction that starts after any mapping change has
            // been committed. A failure here rolls back only the row and price-detail updates.
            SqlBuilder SQLupd = new SqlBuilder(DB);
            try
            {
                DB.BeginTrans();
                SQLupd.Clear();
                SQLupd.Add(" update XLXSBJDMX   ");
                SQLupd.Add("  set XLXSBJDMX_WLID =:pWLID, ");
                // Records who assigned the material and when, using the session user name, user ID
                // and current time.
                SQLupd.Add("   XLXSBJDMX_WLZDR=:XLXSBJDMX_WLZDR, ");
                SQLupd.Add("   XLXSBJDMX_WLZDRGH=:XLXSBJDMX_WLZDRGH, ");
                SQLupd.Add("    XLXSBJDMX_WLZDSJ=:XLXSBJDMX_WLZDSJ ");
                SQLupd.Add("where 1=1  ");
                SQLupd.Add(" and XLXSBJDMX_BJDID =:pBJDID ");
                SQLupd.Add(" and XLXSBJDMX_XH =:pXH ");
                SQLupd.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                SQLupd.ParamByName("XLXSBJDMX_WLZDR").Value = tSession.UserName;
                SQLupd.ParamByName("XLXSBJDMX_WLZDRGH").Value = tSession.UserId;
                SQLupd.ParamByName("XLXSBJDMX_WLZDSJ").Value = DateTime.Now;
                SQLupd.ParamByName("pBJDID").Value = sBJDID;
                SQLupd.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sBJDXH);
                DB.ExecSQL(SQLupd);
                // The config is read again. When PolicySurcharge is "Y", the same material is
                // copied to the price-detail line identified by BJDID, row number and the CFXH
                // page parameter.
                if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                {
                    SQLupd.Clear();
                    SQLupd.Add(" update XLXSBJFKCFMX   ");
                    SQLupd.Add("  set XLXSBJFKCFMX_WLID =:pWLID ");
                    SQLupd.Add("where 1=1  ");
                    SQLupd.Add(" and XLXSBJFKCFMX_BJDID =:pBJDID ");
                    SQLupd.Add(" and XLXSBJFKCFMX_BJDXH =:pXH ");
                    SQLupd.Add(" and XLXSBJFKCFMX_CFXH =:pCFXH ");
                    SQLupd.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                    SQLupd.ParamByName("pCFXH").Value = sCFXH;
                    SQLupd.ParamByName("pBJDID").Value = sBJDID;
                    SQLupd.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sBJDXH);
                    DB.ExecSQL(SQLupd);
                }
               


                DB.CommitTrans();
            }
            catch (Exception eee)
            {
                ShowMessage(eee.Message);
                DB.RollbackTrans();
                return;
            }
            #region 调用带参数的回调函数，完成在当前窗口调用提交。
            // Once the save has committed, the page clicks the owner-page control whose ID arrived
            // as RefreshCtrlID, then closes this dialog.
            DialogOperationScript ajScript = new DialogOperationScript(this);
            ajScript.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            ajScript.CloseSelf();
            ajScript.Execute();
            #endregion
            
        }

        /// <summary>
        /// Closes without saving anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

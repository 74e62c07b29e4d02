/*
 * Imports the detail lines of one contract into a quote. The user types a number into txtHTDJH,
 * and its text-changed handler shows the matching HT_MC. btnQD_Click reads the HTMX rows for that
 * number, joined to cable attributes, and inserts one XLXSBJDMX row for each of them under the
 * BJDID kept in txtBJDID. The inserts, the XLXSBJXLGGTHB sync and the follow-up calculation share
 * one transaction, so any failure rolls back the whole import. btnQX_Click closes the window
 * without writing anything.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_HTBDJGDRInfo : SingleCardBase
    {
        /// <summary>
        /// Casts the page master, so a host page with another master type throws
        /// InvalidCastException.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;

            // All standard card buttons are off; the page acts only through btnQD and btnQX.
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
            // BJDID is copied to the hidden field once, and the click handler reads it from there
            // on later postbacks.
            if (!IsPostBack)
            {
                txtBJDID.Value = PageParam.GetRTrimString("BJDID");

            }
        }
        /// <summary>
        /// Field initializers run before Page_Load, so this is never null when it is assigned as
        /// CurEntity.
        /// </summary>
        private DRWLJCPEntity entity = new DRWLJCPEntity();

        protected void btnQD_Click(object sender, EventArgs e)
        {
            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);

            oSQL.Clear();
            // Contract lines are read in HTMX_XH order; when XSBJXHTH maps a line's XLXHID to a
            // non-blank replacement, that value is used, and otherwise the XLXLB value stays.
            oSQL.Add("select HTMX_WLID,HTMX_XQSL,HTMX_JLDW,HTMX_HSJG,HTMX_DZSC, \r\n");
            oSQL.Add("                              case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,\r\n");
            oSQL.Add("                              XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID\r\n");
            oSQL.Add("                        from HTMX \r\n");
            oSQL.Add("                        left join XLXLB on XLXLB_WLID=HTMX_WLID \r\n");
            oSQL.Add("                        left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID   \r\n");
            oSQL.Add("                        where HTMX_JJDID=:pJJDID order by HTMX_XH ");
            oSQL.ParamByName("pJJDID").Value = txtHTDJH.Text.Trim();
            DataSet ods = oDatabase.OpenDataSet(oSQL);
            // When there are no lines, nothing is written and the user is asked to check the
            // number.
            if (!(ods.Tables[0].Rows.Count > 0))
            {
                ShowMessage("当前合同登记号不存在明细记录，请检查！");
                return;
            }

            int MaxXH_BEFIns = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + txtBJDID.Value.Trim().Replace("'", "''") + "'") + 1;
            int iXH = MaxXH_BEFIns;
            int iXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + txtBJDID.Value.Trim().Replace("'", "''") + "'") + 1;

            // Read once, then applied to every line's XLGGID through GetStaXLGGID.
            string sXSNFFS = tSession.GetOption(102579000, "XLJGU007");
                 
            try
            {
                // Every insert, the sync and the calculation run inside this transaction, and the
                // catch block rolls all of them back.
                oDatabase.BeginTrans();
                oSQL.Clear();
                // The statement text is built once; only the parameter values change per row, and
                // ExecSQL runs it once for each contract line.
                oSQL.Add(" insert into XLXSBJDMX( ");
                oSQL.Add("      XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
                oSQL.Add("      XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                oSQL.Add("      XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJSDBZ,XLXSBJDMX_CPBJ, ");
                oSQL.Add("      XLXSBJDMX_DZSC,XLXSBJDMX_WHR,XLXSBJDMX_WHRID,XLXSBJDMX_WHSJ,");
                oSQL.Add("      XLXSBJDMX_WLID) ");
                oSQL.Add(" values(");
                oSQL.Add("      :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID, ");
                // A null DYDJID is stored as a single space.
                oSQL.Add("      :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP, :XLXSBJDMX_BJCPSD,:XLXSBJDMX_WGCPBZ, ");
                oSQL.Add("      :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL,:XLXSBJDMX_BJSDBZ,:XLXSBJDMX_CPBJ, ");
                oSQL.Add("      :XLXSBJDMX_DZSC,:XLXSBJDMX_WHR, :XLXSBJDMX_WHRID, :XLXSBJDMX_WHSJ,");
                oSQL.Add("      :XLXSBJDMX_WLID) ");
                
                     
                       
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    string sXHID = ods.Tables[0].Rows[i]["XLXLB_XLXHID"].ToString().Trim();
                    string sGGID = XLBJDUtils.GetStaXLGGID(ods.Tables[0].Rows[i]["XLXLB_XLGGID"].ToString().Trim(), sXSNFFS);

                    string sBZID = ods.Tables[0].Rows[i]["XLXLB_XLBZID"].ToString().Trim();
                    string sDYDJ = ods.Tables[0].Rows[i]["XLXLB_DYDJID"].ToString().Trim();
                    string sYSID = ods.Tables[0].Rows[i]["XLXLB_XLYSID"].ToString().Trim();

                    string sJLDW = ods.Tables[0].Rows[i]["HTMX_JLDW"].ToString().Trim();
                    double dBJSL = CMISproConvert.StrToFloat(ods.Tables[0].Rows[i]["HTMX_XQSL"].ToString().Trim(), 0);
                    double dCPBJ = CMISproConvert.StrToFloat(ods.Tables[0].Rows[i]["HTMX_HSJG"].ToString().Trim(), 0);
                    string sWLID = ods.Tables[0].Rows[i]["HTMX_WLID"].ToString().Trim();                    

                    // Blank model or size IDs are stored as "/", and the product key below is
                    // built from these substituted values.
                    if (sXHID.Equals(""))
                        sXHID = "/";
                    if (sGGID.Equals(""))
                        sGGID = "/";
                    string sBJCPXX = XLBJDUtils.BuildProductGroupKey(sXHID, sGGID, sDYDJ);//报价产品的信息

                    oSQL.ParamByName("XLXSBJDMX_BJDID").Value = txtBJDID.Value.Trim();
                    // Post-increment stores the current numbers and then advances them, so lines
                    // get consecutive XH and XSSX values in HTMX_XH order.
                    oSQL.ParamByName("XLXSBJDMX_XH").Value = iXH++;
                    oSQL.ParamByName("XLXSBJDMX_XSSX").Value = iXSSX++;
                    oSQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXHID;
                    oSQL.ParamByName("XLXSBJDMX_XLGGID").Value = sGGID;
                    oSQL.ParamByName("XLXSBJDMX_XLBZID").Value = sBZID;
                    oSQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJ;
                    oSQL.ParamByName("XLXSBJDMX_XLYSID").Value = sYSID;
                    oSQL.ParamByName("XLXSBJDMX_BJCP").Value = sBJCPXX;
                    // Every imported line gets fixed flags: "N" for BJCPSD and WGCPBZ, and "Y" for
                    // BJSDBZ.
                    oSQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                    oSQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";
                    oSQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                    oSQL.ParamByName("XLXSBJDMX_BJSL").Value = dBJSL;
                    oSQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "Y";
                    oSQL.ParamByName("XLXSBJDMX_CPBJ").Value = dCPBJ; 
                    // DZSC is "Y" only when XLBJDUtils.IsAutoDiscounted accepts the line's
                    // standard ID.
                    if (XLBJDUtils.IsAutoDiscounted(sBZID))
                    {
                        oSQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                    }
                    else
                    {
                        oSQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                    }
                    // The maintainer's name, ID and the server time are stamped on each row.
                    oSQL.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                    oSQL.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                    oSQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                    oSQL.ParamByName("XLXSBJDMX_WLID").Value = sWLID;
     

                    oDatabase.ExecSQL(oSQL);
                }

                // Runs after all inserts inside the same transaction, starting from the first
                // imported XH.
                XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(oDatabase, tSession, txtBJDID.Value.Trim(), "", MaxXH_BEFIns);

                //计算
                string sCalcErrInfo = string.Empty;
                XLBJDCalcUtils.CalcBJDMXAfterIns(oDatabase, oSQL, txtBJDID.Value.Trim(), MaxXH_BEFIns, tSession.GetOption(100860000, "BJU002"), tSession.GetOption(100860000, "BJU003"), tSession.GetOption(100860000, "BJU018"), tSession.UserId, tSession.UserName, ref sCalcErrInfo);
                // A non-empty error text from the calculation becomes an exception, so the catch
                // block rolls back the import.
                if (!sCalcErrInfo.Equals(""))
                {
                    throw new Exception("计算异常！异常信息：" + sCalcErrInfo);
                }


                // The commit happens only after the inserts, sync and calculation all succeed; the
                // message and window close come after it.
                oDatabase.CommitTrans();

                ShowMessage("导入明细成功！");
                base.CloseWindow();
            }
            catch (Exception ee)
            {
                // Rolls back, then throws a new Exception that holds only the trimmed message of
                // the original.
                oDatabase.RollbackTrans();
                throw new Exception(ee.Message.Trim());
            }
       
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            base.CloseWindow();

        }
        /// <summary>
        /// Shows the contract name for the typed number, or clears it when HT has no such row;
        /// nothing is written.
        /// </summary>
        protected void txtHTDJH_OnTextChanged(object sender, EventArgs e)
        {
            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);

            oSQL.Clear();
            oSQL.Add(" select HT_MC from HT where HT_JJDID=:pJJDID ");
            oSQL.ParamByName("pJJDID").Value = txtHTDJH.Text.Trim();
            DataSet ods = oDatabase.OpenDataSet(oSQL);
            if (ods.Tables[0].Rows.Count > 0)
                txtHTMC.Text = ods.Tables[0].Rows[0][0].ToString().Trim();
            else
                txtHTMC.Text = "";

        }

     


    }
}

/*
 * Edits one stored value for a single quote-product factor and then recalculates the quote detail
 * rows it affects. On first load, InitControl finds the factor row in XLXSTZYZ and picks the unit
 * label and decimal places from its XLXSTZYZ_JJFS code. It also preloads any value already saved
 * in XLXSBJDYZZA for the product key taken from the page parameters. The factor IDs and the
 * txtHasYZJL flag travel in hidden fields to btnOK_Click. That handler inserts or updates the
 * value, collects the matching XLXSBJDMX_XH numbers and runs the recalculation in one transaction
 * before closing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Draw;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 类名：「报价产品工艺工序」
    /// </summary>
    public class BJCPFZGX_SZFZFInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected BraraRia.N_CONTROL.gtLabel lblYZID;
        protected BraraRia.N_CONTROL.gtNumTextBox txtYZZ;
        protected BraraRia.N_CONTROL.gtLabel lblDW;
        /// <summary>
        /// These hidden fields keep the factor that InitControl found across the postback, because
        /// btnOK_Click reads YZID, JGBID and TJYS from them instead of querying again.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtYZJGBID;
        protected HiddenField txtTJYS;
        /// <summary>
        /// Holds "Y" when InitControl found a saved value and "N" otherwise; btnOK_Click uses it to
        /// choose between UPDATE and INSERT.
        /// </summary>
        protected HiddenField txtHasYZJL;

        //定义页面主表控件
        public MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; the SQL in this file reads and
        /// writes without going through it.
        /// </summary>
        private QuoteReserveEntity entity = new QuoteReserveEntity();


        #region 初始化页面
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860122;
            UMName = "报价产品工艺工序";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;
            // The attach, cancel, copy, delete, edit, insert, print, refresh and save toolbar
            // buttons are all switched off, which leaves the writing to btnOK_Click.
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

            // Controls are filled only on the first request; on the OK postback a reload would
            // overwrite the typed value and the hidden fields with the stored ones.
            if (!IsPostBack)
            {
                InitControl();

            }
        }
        #endregion

        private void InitControl()
        {
            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            // '*' is turned into '×' so the spec matches the form compared in SQL; for example
            // "3*2.5" becomes "3×2.5".
            string sXLGGID = PageParam.GetRTrimString("XLGGID").Replace('*', '×');
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");

            // Defaults to "N", so when no stored value is found btnOK_Click inserts a new row.
            txtHasYZJL.Value = "N";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(db);

            MySQL.Clear();
            // Reads the factor definition; ISNULL makes a null XLXSTZYZ_QYGYGXXD count as 'N', so
            // only rows marked 'Y' qualify.
            MySQL.Add(" SELECT XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_TJYS,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS FROM XLXSTZYZ WHERE XLXSTZYZ_MXBH='BJD' AND XLXSTZYZ_TJYS='A' AND ISNULL(XLXSTZYZ_QYGYGXXD,'N')='Y' ");
            DataSet ds = db.OpenDataSet(MySQL);
            // With no row, the labels and hidden fields stay empty and no stored value is loaded;
            // with several rows, only the first is used.
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblYZID.Text = ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
                string sJJFS = ds.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                string sYZID = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();

                txtYZJGBID.Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                txtTJYS.Value = ds.Tables[0].Rows[0]["XLXSTZYZ_TJYS"].ToString().Trim();

                txtYZID.Value = sYZID;

                // The unit label follows the XLXSTZYZ_JJFS code: JD, KD, SX, DD and MD show "%";
                // JJ shows "元" only when the factor's XLXSTZYZ_TJLX is "1"; MX and DX show nothing
                // but allow four decimals; any other code leaves lblDW unchanged.
                if (sJJFS.Equals("JD") || sJJFS.Equals("KD") || sJJFS.Equals("SX") || sJJFS.Equals("DD") || sJJFS.Equals("MD"))
                {
                    lblDW.Text = "%";
                }
                else if (sJJFS.Equals("JJ"))
                {
                    if (XLBJDUtils.GetYZXXByYZID(sYZID).XLXSTZYZ_TJLX == "1")
                        lblDW.Text = "元";
                    else
                        lblDW.Text = "";
                }
                else if (sJJFS.Equals("MX") || sJJFS.Equals("DX"))
                {
                    lblDW.Text = "";
                    txtYZZ.DecimalPlaces = 4;
                }

                //明细主键为XLXSBJDMX_BJDID, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID
                bool bUseXLXSBJXLGGTHB = XLBJDUtils.IsSpecHistorySyncEnabled();
                // Looks up an already saved value for this factor and product key; how the spec is
                // matched depends on IsSpecHistorySyncEnabled.
                MySQL.Clear();
                MySQL.Add(" select XLXSBJDYZZA_YZZ from XLXSBJDYZZA ");
                if (bUseXLXSBJXLGGTHB)
                {
                    MySQL.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGID = XLXSBJDYZZA_XLGGID ");
                }
                MySQL.Add(" where XLXSBJDYZZA_JGBID=:pJGBID AND XLXSBJDYZZA_YZID=:pYZID AND XLXSBJDYZZA_XLXHID=:pXLXHID ");
                if (bUseXLXSBJXLGGTHB)
                {
                    // With the flag on, the spec is compared through the joined
                    // XLXSBJXLGGTHB_XLGGIDCH, and a spec without a joined row is compared as a
                    // single space.
                    MySQL.Add(" AND isnull(XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGIDCH,' ')=:pXLGGID ");
                }
                else
                {
                    // With the flag off, the stored spec has '*' swapped for '×' during the
                    // comparison, so a stored "3*2.5" matches the parameter "3×2.5".
                    MySQL.Add(" AND REPLACE(XLXSBJDYZZA_XLGGID,'*','×')=:pXLGGID ");
                }
                MySQL.Add(" AND XLXSBJDYZZA_XLBZID=:pXLBZID AND XLXSBJDYZZA_DYDJID=:pDYDJID ");


                MySQL.ParamByName("pJGBID").Value = txtYZJGBID.Value;
                MySQL.ParamByName("pYZID").Value = sYZID;
                MySQL.ParamByName("pXLXHID").Value = sXLXHID;
                MySQL.ParamByName("pXLGGID").Value = sXLGGID;
                MySQL.ParamByName("pXLBZID").Value = sXLBZID;
                MySQL.ParamByName("pDYDJID").Value = sDYDJID;


                ds = db.OpenDataSet(MySQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // A saved value is shown and the flag is set to "Y", so btnOK_Click updates
                    // that row instead of inserting a second one.
                    txtYZZ.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZA_YZZ"].ToString().Trim());
                    txtHasYZJL.Value = "Y";
                }
            }


        }

        /// <summary>
        /// Writes the typed value and recalculates inside one transaction; if any step reports an
        /// error, the whole change is rolled back and the dialog stays open showing the message.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            // Converted the same way as in InitControl, so the key written here matches the one
            // InitControl read.
            string sXLGGID = PageParam.GetRTrimString("XLGGID").Replace('*', '×');
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(db);

            MySQL.Clear();

            //明细主键为XLXSBJDMX_BJDID, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID
            bool bUseXLXSBJXLGGTHB = XLBJDUtils.IsSpecHistorySyncEnabled();
            // The transaction starts before the write so that the value change, the spec sync and
            // the recalculation are committed or rolled back together.
            db.BeginTrans();
            // txtHasYZJL, set by InitControl, decides between updating the existing row and
            // inserting a new one.
            if (txtHasYZJL.Value.Equals("Y"))
            {
                MySQL.Add("UPDATE XLXSBJDYZZA SET XLXSBJDYZZA_YZZ=:pYZZ,XLXSBJDYZZA_WHR=:pWHR,XLXSBJDYZZA_WHRID=:pWHRID,XLXSBJDYZZA_WHSJ=:pWHSJ ");
                MySQL.Add(" where XLXSBJDYZZA_JGBID=:pJGBID AND XLXSBJDYZZA_YZID=:pYZID AND XLXSBJDYZZA_XLXHID=:pXLXHID ");
                if (bUseXLXSBJXLGGTHB)
                {
                    // A row matches when any XLXSBJXLGGTHB entry for its stored spec carries the
                    // converted spec in XLXSBJXLGGTHB_XLGGIDCH.
                    MySQL.Add(" AND exists(select 1 from XLXSBJXLGGTHB where XLXSBJXLGGTHB_XLGGID = XLXSBJDYZZA_XLGGID and XLXSBJXLGGTHB_XLGGIDCH=:pXLGGID) ");
                }
                else
                {
                    MySQL.Add(" AND REPLACE(XLXSBJDYZZA_XLGGID,'*','×')=:pXLGGID ");
                }
                MySQL.Add(" AND XLXSBJDYZZA_XLBZID=:pXLBZID AND XLXSBJDYZZA_DYDJID=:pDYDJID ");

                MySQL.ParamByName("pJGBID").Value = txtYZJGBID.Value;
                MySQL.ParamByName("pYZID").Value = txtYZID.Value;
                MySQL.ParamByName("pXLXHID").Value = sXLXHID;
                MySQL.ParamByName("pXLGGID").Value = sXLGGID;
                MySQL.ParamByName("pXLBZID").Value = sXLBZID;
                MySQL.ParamByName("pDYDJID").Value = sDYDJID;
                MySQL.ParamByName("pYZZ").Value = txtYZZ.Value;
                MySQL.ParamByName("pWHR").Value = tSession.UserName;
                MySQL.ParamByName("pWHRID").Value = tSession.UserId;
                MySQL.ParamByName("pWHSJ").Value = DateTime.Now;

                db.ExecSQL(MySQL);

                //同步到XLXSBJXLGGTHB表
                if (!string.IsNullOrEmpty(sXLGGID) && !sXLGGID.Trim().Equals(""))
                {
                    // Runs after the write on both branches, only for a non-empty spec, and is
                    // given the same db as the write.
                    XLBJDUtils.SyncSpecHistoryOne(db, sXLGGID, tSession);
                }
            }
            else
            {
                // The insert stores the spec in its converted '×' form.
                MySQL.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                MySQL.Add(" VALUES(:XLXSBJDYZZA_JGBID,:XLXSBJDYZZA_YZID,:XLXSBJDYZZA_XLXHID,:XLXSBJDYZZA_XLGGID,:XLXSBJDYZZA_XLBZID,:XLXSBJDYZZA_DYDJID,:XLXSBJDYZZA_YZZ,:XLXSBJDYZZA_WHR,:XLXSBJDYZZA_WHRID,:XLXSBJDYZZA_WHSJ) ");

                MySQL.ParamByName("XLXSBJDYZZA_JGBID").Value = txtYZJGBID.Value;
                MySQL.ParamByName("XLXSBJDYZZA_YZID").Value = txtYZID.Value;
                MySQL.ParamByName("XLXSBJDYZZA_XLXHID").Value = sXLXHID;
                MySQL.ParamByName("XLXSBJDYZZA_XLGGID").Value = sXLGGID;
                MySQL.ParamByName("XLXSBJDYZZA_XLBZID").Value = sXLBZID;
                MySQL.ParamByName("XLXSBJDYZZA_DYDJID").Value = sDYDJID;
                MySQL.ParamByName("XLXSBJDYZZA_YZZ").Value = txtYZZ.Value;
                MySQL.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
                MySQL.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
                MySQL.ParamByName("XLXSBJDYZZA_WHSJ").Value = DateTime.Now;

                db.ExecSQL(MySQL);


                //同步到XLXSBJXLGGTHB表
                if (!string.IsNullOrEmpty(sXLGGID) && !sXLGGID.Trim().Equals(""))
                {
                    XLBJDUtils.SyncSpecHistoryOne(db, sXLGGID, tSession);
                }
            }

            string sIDList = "";
            MySQL.Clear();
            // Collects the sequence numbers of the quote's detail rows for this product. Here the
            // spec is always matched through XLXSBJXLGGTHB_XLGGIDCH, whatever
            // IsSpecHistorySyncEnabled returned, so a detail row without a matching XLXSBJXLGGTHB
            // entry is not included.
            MySQL.Add(" select XLXSBJDMX_XH from XLXSBJDMX left join XLXSBJXLGGTHB on XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID");
            MySQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XLXHID=:pXLXHID AND XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGIDCH =:pXLGGID ");
            MySQL.Add(" AND XLXSBJDMX_XLBZID=:pXLBZID AND XLXSBJDMX_DYDJID=:pDYDJID ");
            MySQL.ParamByName("pBJDID").Value = sBJDID;
            MySQL.ParamByName("pXLXHID").Value = sXLXHID;
            MySQL.ParamByName("pXLGGID").Value = sXLGGID;
            MySQL.ParamByName("pXLBZID").Value = sXLBZID;
            MySQL.ParamByName("pDYDJID").Value = sDYDJID;

            DataSet ds = db.OpenDataSet(MySQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sIDList += ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
            }

            // Builds a comma-separated list; for example, rows 5 and 7 give "5,7", and with no
            // rows the list stays empty.
            sIDList = sIDList.TrimEnd(',');

            string sErr = "";
            try
            {
                Dictionary<string, string> dicYZZ = new Dictionary<string, string>();
                // The key is "sTJYSList" plus the factor's TJYS, which the first query in
                // InitControl limits to 'A', so it becomes "sTJYSListA" and maps to the factor ID.
                dicYZZ.Add("sTJYSList" + txtTJYS.Value.Trim(), txtYZID.Value.Trim());
                // Both helpers report problems through sErr, which is checked after they run; the
                // BJU002 and BJU003 options come from GetOption(100860000, ...).
                XLBJDUtils.AddXLXSBJDYZZ0(db, sBJDID, sBJFLID, GetOption(100860000, "BJU003"), dicYZZ, false, sIDList, 0, false, false, false, ref sErr);

                XLBJDCalcUtils.CalcAfterBJDYZZChange(db, MySQL, sBJDID, 1, sIDList, false, false, false, "", DateTime.MinValue, GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), tSession.UserId, tSession.UserName, ref sErr);

                if (!sErr.Trim().Equals(""))
                {
                    // A non-empty sErr is raised as an exception so it takes the same rollback
                    // path as any exception thrown inside the block.
                    throw new Exception(sErr);
                }
                // The commit is reached only when both helpers leave sErr empty.
                db.CommitTrans();
            }
            catch (Exception exp)
            {
                db.RollbackTrans();
                ShowMessage(exp.Message);
                // Returning here keeps the dialog open after the rollback so the user sees the
                // message.
                return;
            }



            //关闭页面	
            DialogOperationScript script = new DialogOperationScript(this);

            // Writes "CLOSE" into the opener's control named by the txtOpen page parameter, then
            // closes this dialog.
            script.SetOwnerControlValue(PageParam.GetRTrimString("txtOpen"), "CLOSE");

            script.CloseSelf();
            script.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything; nothing is saved before OK, so there is nothing to
            // undo.
            CloseWindow();
        }
    }
}

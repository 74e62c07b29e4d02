/*
 * Shows a small dialog for adjusting one quotation material's no-tax and tax-included prices
 * within a sales price table, and saves them as price history rows. On the first request
 * InitControls looks the material up in XLXSBJCL together with any materials mapped to it, picks
 * one of three cases, and shows table2, table3 or neither, filling the number boxes from page
 * parameters. While the user edits, the OnTextChanged handlers keep each no-tax value and its
 * tax-included partner in step through the tax rate box and, for table2, the JGBL1 parameter.
 * btnQR_Click hands every box value to UpdateJGFLD_V, which repeats the case test, validates,
 * writes V_XLXSCLHQ rows keyed also by the session's RYID and the CLVID parameter, and in case 1
 * carries the price over to the mapped materials and their XLXSWLHQ item rows; the dialog then
 * reports any message, clicks the caller's callback button and closes. UpdateJGFLD runs the same
 * steps against XLXSCLHQ without the session and version keys.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using System.Drawing.Printing;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.CommUtils;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utility;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单，价格的
    /// </summary>
    public class PriceFieldInfo : SingleCardBase
    {
        protected System.Web.UI.WebControls.Table tbl1;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        /// <summary>
        /// table2 holds the case-0 layout (the JGL boxes, both material combo boxes and the base
        /// prices) and table3 holds the case-1 layout (the JGYL boxes); InitControls makes at most
        /// one of them visible, but btnQR_Click reads the boxes of both regardless.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable table2;
        protected gtLabel GtLabel4;
        /// <summary>
        /// Both material combo boxes are filled with every XLXSBJCL row in case 0 and only display
        /// the mapping; btnQR_Click never reads their selection.
        /// </summary>
        protected gtComboBox cbxJGYLID;
        protected gtLabel lblZZSL;
        /// <summary>
        /// Tax rate for table2, read as a percentage by the JGL change handlers: a value of 13
        /// gives a factor of 1 + 13 / 100 = 1.13.
        /// </summary>
        protected gtNumTextBox txtJGLZZSL;
        protected gtLabel lblZZSLTag;
        protected gtLabel GtLabel13;
        /// <summary>
        /// The JC base prices are filled from the JCCLJG and JCHSJG parameters and only feed the
        /// JGL handlers, where they are multiplied by JGBL1; they are not passed to the save.
        /// </summary>
        protected gtNumTextBox txtJCCLJG;
        protected gtLabel GtLabel14;
        protected gtLabel GtLabel15;
        protected gtNumTextBox txtJCHSJG;
        protected gtLabel GtLabel16;
        protected gtLabel GtLabel12;
        protected gtComboBox cbxJGLID;
        protected gtLabel lblWSJGF;
        /// <summary>
        /// Editing either add-on amount (WSJGF no-tax, HSJGF tax-included) triggers a handler that
        /// recomputes the other add-on and both JGL totals; both add-ons are saved to the WSJGF and
        /// HSJGF columns in case 0.
        /// </summary>
        protected gtNumTextBox txtJGLWSJGF;
        protected gtLabel lblWSJGFRMB;
        protected gtLabel lblHSJGF;
        protected gtNumTextBox txtJGLHSJGF;
        protected gtLabel lblHSJGFRMB;
        protected gtLabel GtLabel1;
        /// <summary>
        /// The JGL totals are derived as add-on plus base price times JGBL1, and they become the
        /// WSJG and HSJG columns of the material's own row in case 0.
        /// </summary>
        protected gtNumTextBox txtJGLCLJG;
        protected gtLabel GtLabel2;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtJGLHSJG;
        protected gtLabel GtLabel5;
        protected System.Web.UI.HtmlControls.HtmlTable table3;
        protected gtLabel GtLabel7;
        /// <summary>
        /// Tax rate for table3, used the same way as txtJGLZZSL but only by the JGYL handlers.
        /// </summary>
        protected gtNumTextBox txtJGYLZZSL;
        protected gtLabel GtLabel8;
        protected gtLabel GtLabel6;
        /// <summary>
        /// The JGYL prices are the values saved in case 1: they become the WSJG/HSJG of the
        /// material's own row and the WSJG1/HSJG1 of every mapped material; in case 0 they are
        /// stored in the own row's WSJG1/HSJG1.
        /// </summary>
        protected gtNumTextBox txtJGYLCLJG;
        protected gtLabel GtLabel9;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtJGYLHSJG;
        protected gtLabel GtLabel11;

        /// <summary>
        /// Empty entity handed to the base class as CurEntity; this class reads none of its
        /// members.
        /// </summary>
        private CableMappingDetail entity = new CableMappingDetail();

        /// <summary>
        /// Hides the inherited Master with a typed view, so the button switches in Page_Load can be
        /// set directly.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                // The cast throws InvalidCastException if the page runs under a master page of
                // another type.
                return (MasterSingleCard)((System.Web.UI.Page)this).Master;
            }
        }


        /// <summary>
        /// Runs on every request: it sets the page identity, size, toolbar state and number
        /// precision, then lets InitPage run. It fills the controls only on the first request, so
        /// postbacks from the change handlers or btnQR keep the values the user typed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //  权限码
            //  ===============================================================
            UMID = 100860001;
            UMName = "线缆销售报价价格表";
            //  ===============================================================
            //  页面初始化
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;

            //  页面按钮
            Master.EnableAttachBtn = false;
            // With the line above, all nine master toolbar buttons are switched off, leaving btnQR
            // and btnQX as the dialog's only actions.
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Eight price boxes get the same XLBJDUtils.BJCLPriceDecimal value that the change
            // handlers pass to NumberUtils.RoundX; the two tax rate boxes are left unchanged here.
            txtJCCLJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtJCHSJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtJGLWSJGF.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtJGLHSJGF.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtJGLCLJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtJGLHSJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtJGYLCLJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtJGYLHSJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            InitPage();

            // Filling only on the first request matters: InitControls overwrites every box from
            // the page parameters, which would discard edits and handler results on each postback.
            if (!IsPostBack)
            {
                InitControls();


            }//  end of IsPostBack
        }

        /// <summary>
        /// Decides which price layout to show for the material given by the BJCLID parameter and
        /// fills it from page parameters. Its case test is the same one UpdateJGFLD_V repeats at
        /// save time, and that method picks the box values to store by the case it finds itself.
        /// </summary>
        private void InitControls()
        {
            // iAdj ends as 0 when the material's own row maps to another material, 1 when it maps
            // to none, and 2 when XLXSBJCL has no matching row at all; an empty BJCLID skips the
            // lookup and leaves it at 0.
            int iAdj = 0;// 0：无调整（唯一）；1：多个调整；2：加点

            DataSet ds = null;
            string sBJCLID = PageParam.GetRTrimString("BJCLID");
            string sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");

            // The builder is reused for every query in this method, with Clear called before each
            // new statement.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            // 检查关联
            if (!sBJCLID.Equals(""))
            {
                SQL.Clear();
                // Returns the material's own row plus every row whose JGYBJCLID points at it,
                // ordered by that mapping column.
                SQL.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where (XLXSBJCL_BJCLID = :pBJCLID or XLXSBJCL_JGYBJCLID = :pBJCLID) order by XLXSBJCL_JGYBJCLID ");
                SQL.ParamByName("pBJCLID").Value = sBJCLID;
                ds = DBERP.OpenDataSet(SQL);

                // Rows matched through JGYBJCLID carry the non-empty id, so an empty mapping can
                // only come from the material's own row. Example, as (BJCLID, JGYBJCLID) for
                // BJCLID A: rows (A, empty) and (B, A) give iAdj 1; a single row (A, X) gives 0.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["XLXSBJCL_JGYBJCLID"].ToString().Trim().Equals(""))
                        {
                            iAdj = 1;
                        }
                    }
                }
                else
                {
                    // No row for the id means case 2, and both tables are hidden below.
                    iAdj = 2;
                }
            }

            // Case 0: the material's row names another material in JGYBJCLID, so the full layout
            // with add-ons, base prices and the mapping combo boxes is shown.
            if (0 == iAdj)
            {
                table2.Style["display"] = "block";
                table3.Style["display"] = "none";


                // Each value comes from a right-trimmed page parameter converted by
                // CMISproConvert.StrToFloat.
                txtJGLZZSL.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("ZZSL"));
                txtJGLCLJG.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("CLJG"));
                txtJGLHSJG.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("HSJG"));

                txtJGLWSJGF.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("WSJGF"));
                txtJGLHSJGF.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("HSJGF"));
                string sJGYBJCLID = ds.Tables[0].Rows[0]["XLXSBJCL_JGYBJCLID"].ToString().Trim();

                // Both combo boxes list every XLXSBJCL material ordered by id.
                TComboBox.SetComboBox("DBERP", cbxJGYLID, "select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where 1=1 order by XLXSBJCL_BJCLID", false);
                TComboBox.SetComboBox("DBERP", cbxJGLID, "select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where 1=1 order by XLXSBJCL_BJCLID", false);
                // The first row after ordering by JGYBJCLID supplies the mapped material; in case
                // 0 every returned row has a non-empty mapping, so this is the smallest mapping
                // value found.
                cbxJGYLID.SelectedValue = ds.Tables[0].Rows[0]["XLXSBJCL_JGYBJCLID"].ToString().Trim();
                cbxJGLID.SelectedValue = sBJCLID;

                // Base prices used by the JGL change handlers; they are shown but not saved.
                txtJCCLJG.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("JCCLJG"));
                txtJCHSJG.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("JCHSJG"));
            }
            else if (1 == iAdj)
            {
                // Case 1: the material maps to no other, so only the plain no-tax and tax-included
                // pair in table3 is shown; on save this pair is copied to the materials mapped to
                // it.
                table2.Style["display"] = "none";
                table3.Style["display"] = "block";

                txtJGYLZZSL.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("ZZSL"));
                txtJGYLCLJG.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("CLJG"));
                txtJGYLHSJG.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("HSJG"));

            }
            else
            {
                // Case 2: nothing is shown, and UpdateJGFLD_V writes nothing for this case either.
                table2.Style["display"] = "none";
                table3.Style["display"] = "none";
            }
        }

        /// <summary>
        /// Saves the dialog's values through UpdateJGFLD_V, then returns control to the opening
        /// page whatever the outcome.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {

            // The same parameters that opened the dialog select the price table, the material and
            // the version row; CLVID scopes every V_XLXSCLHQ row touched by the save.
            string sBJCLID = PageParam.GetRTrimString("BJCLID");
            string sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            string sCLVID = PageParam.GetRTrimString("CLVID");
            // JGYBJCLID1 and JGBL1 are stored only in case 0: the insert writes both, while the
            // update writes JGBL1 only.
            string sJGYBJCLID1 = PageParam.GetRTrimString("JGYBJCLID1");
            double fJGBL1 = CMISproConvert.StrToFloat(PageParam.GetRTrimString("JGBL1"));


            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);


            // Both box sets are passed: UpdateJGFLD_V uses the JGL values in case 0 and the JGYL
            // values in case 1, and in case 0 it also keeps the JGYL values in WSJG1/HSJG1. The
            // session's UserName and UserId become the maintainer columns.
            UpdJGFLDData returnDat = UpdateJGFLD_V(DBERP, SQL, sJGBID, sBJCLID, sCLVID, tSession, txtJGLCLJG.Value, txtJGLHSJG.Value, txtJGLWSJGF.Value, txtJGLHSJGF.Value, txtJGYLCLJG.Value, txtJGYLHSJG.Value, tSession.UserName, tSession.UserId, sJGYBJCLID1, fJGBL1);
            // The message can be a validation or error text or, in case 1, the list of linked
            // materials; any non-empty message is shown.
            if (!returnDat.Message.Trim().Equals(""))
                ShowMessage(returnDat.Message);

            // The script clicks the opener's button named by CallBackCtrlID, closes this dialog,
            // and is emitted by Execute; it runs even when the save failed.
            DialogOperationScript operationScript = new DialogOperationScript(this);
            operationScript.ClickOwnerButton(PageParam.GetRTrimString("CallBackCtrlID"));
            operationScript.CloseSelf();
            operationScript.Execute();
        }
        /// <summary>
        /// 材料价格调整
        /// </summary>
        /// <param name="fJGLCLJG">无税（调价）</param>
        /// <param name="fJGLHSJG">含税（调价）</param>
        /// <param name="fJGYLCLJG">无税</param>
        /// <param name="fJGYLHSJG">含税</param>
        public static UpdJGFLDData UpdateJGFLD(TDatabase dberp, SqlBuilder SQL,
            string sJGBID, string sBJCLID,
            double fJGLCLJG, double fJGLHSJG, double fJGLWSJGF, double fJGLHSJGF, double fJGYLCLJG, double fJGYLHSJG,
            string sWHR, string sWHRID,
            string sJGYBJCLID1, double fJGBL1)
        {
            // Adjusts a material's price history in XLXSCLHQ for one price table and reports the
            // result. It classifies the material like InitControls, validates the prices for that
            // case, then updates or inserts the material's own row. In case 1 it pushes the new
            // prices to every mapped material and, where enabled, to their XLXSWLHQ item rows.
            // Case 2 writes nothing and returns Success true with an empty message.
            UpdJGFLDData returnDat = new UpdJGFLDData();
            returnDat.Success = true;
            returnDat.Message = "";

            int iAdj = 0;// 0：无调整；1：多个调整；2：加点
            DataSet ds = null;

            #region  检测关联联动

            // Same classification as InitControls; the query also returns XLXSBJCL_BJHQ, which the
            // case-1 loop checks for each mapped material.
            if (!sBJCLID.Equals(""))
            {
                #region  更新同【虚拟】的报价材料数据

                //  获取当前报价材料
                SQL.Clear();
                SQL.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ from XLXSBJCL where (XLXSBJCL_BJCLID = :pBJCLID or XLXSBJCL_JGYBJCLID = :pBJCLID) order by XLXSBJCL_JGYBJCLID ");
                SQL.ParamByName("pBJCLID").Value = sBJCLID;
                ds = dberp.OpenDataSet(SQL);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["XLXSBJCL_JGYBJCLID"].ToString().Trim().Equals(""))
                        {
                            iAdj = 1;
                        }
                    }
                }
                else
                {
                    iAdj = 2;
                }
            }
            #endregion

            #endregion
            #region  保存上传报价价格表材料数据

            // Every failure inside, including database errors, is turned into Success false with
            // the exception text appended to the message; nothing is rethrown.
            try
            {

                #region  保存关联报价材料数据

                //  检测销售报价价格历史记载是否有生效\实效期记录
                SQL.Clear();
                // dsHQ tells whether the material already has a history row for this price table,
                // whatever its start date; the XLXSCLHQ_YXQS of its first row becomes the key for
                // the updates below.
                SQL.Add("select XLXSCLHQ_YXQS from XLXSCLHQ where XLXSCLHQ_JGBID =:pJGBID and XLXSCLHQ_BJCLID = :pBJCLID    ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pBJCLID").Value = sBJCLID;
                DataSet dsHQ = dberp.OpenDataSet(SQL);

                if (0 == iAdj)
                {
                    // Only the two prices written to WSJG and HSJG are checked; a negative value
                    // returns before any write.
                    if (fJGLCLJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "无税材料价格不允许小于0！";
                        return returnDat;
                    }

                    if (fJGLHSJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "含税材料价格不允许小于0！";
                        return returnDat;
                    }
                    // Existing row: every price column is overwritten, including WSJG1/HSJG1 and
                    // JGBL1, while XLXSCLHQ_JGYBJCLID1 keeps its stored value.
                    if (dsHQ.Tables[0].Rows.Count > 0)
                    {
                        SQL.Clear();
                        SQL.Add(" update XLXSCLHQ ");
                        SQL.Add(" set XLXSCLHQ_WSJG = :XLXSCLHQ_WSJG,XLXSCLHQ_HSJG=:XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF= :XLXSCLHQ_WSJGF, XLXSCLHQ_HSJGF=:XLXSCLHQ_HSJGF, ");
                        SQL.Add(" XLXSCLHQ_HSJG1=:XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1=:XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1=:XLXSCLHQ_JGBL1, ");
                        SQL.Add(" XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                        SQL.Add("  where XLXSCLHQ_JGBID =:pJGBID and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");
                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJGF").Value = fJGLWSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJGF").Value = fJGLHSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJG1").Value = fJGYLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJG1").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_JGBL1").Value = fJGBL1;
                        // dsHQ has no ORDER BY, so with several rows for this price table and
                        // material the date taken is the first one the database returns, and only
                        // rows with that date are updated.
                        SQL.ParamByName("pRQ").Value = dsHQ.Tables[0].Rows[0][0].ToString().Trim();
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        SQL.ParamByName("pBJCLID").Value = sBJCLID;
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(SQL);
                    }
                    else
                    {
                        //  插入销售报价价格历史记载
                        SQL.Clear();
                        // No row yet: one is inserted with all prices, the mapping id and the
                        // ratio from the parameters, plus an empty remark and the maintainer data.
                        SQL.Add(" insert into XLXSCLHQ(  ");
                        SQL.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID, XLXSCLHQ_WSJG,XLXSCLHQ_HSJG, XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                        SQL.Add("  XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,XLXSCLHQ_JGYBJCLID1, ");
                        SQL.Add("  XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ,XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                        SQL.Add(" values(");
                        SQL.Add("  :XLXSCLHQ_BJCLID,:XLXSCLHQ_JGBID, :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, :XLXSCLHQ_WSJGF, :XLXSCLHQ_HSJGF,");
                        SQL.Add("  :XLXSCLHQ_HSJG1,:XLXSCLHQ_WSJG1,:XLXSCLHQ_JGBL1,:XLXSCLHQ_JGYBJCLID1, ");
                        SQL.Add("  :XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ,:XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                        SQL.ParamByName("XLXSCLHQ_BJCLID").Value = sBJCLID;
                        SQL.ParamByName("XLXSCLHQ_JGBID").Value = sJGBID;

                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJGF").Value = fJGLWSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJGF").Value = fJGLHSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJG1").Value = fJGYLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJG1").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_JGBL1").Value = fJGBL1;
                        SQL.ParamByName("XLXSCLHQ_JGYBJCLID1").Value = sJGYBJCLID1;

                        // Start and end date get the same fixed literal that the case-1 loop later
                        // uses to find rows, so rows inserted here are found by that lookup.
                        SQL.ParamByName("XLXSCLHQ_YXQS").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_YXQZ").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_BZ").Value = "";
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(SQL);
                    }
                }
                else if (1 == iAdj)
                {
                    // Case 1 checks and writes the JGYL prices instead, since table3 is the layout
                    // shown for this case.
                    if (fJGYLCLJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "无税材料价格不允许小于0！";
                        return returnDat;
                    }

                    if (fJGYLHSJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "含税材料价格不允许小于0！";
                        return returnDat;
                    }
                    //  处理调整（材料）数据


                    if (dsHQ.Tables[0].Rows.Count > 0)
                    {
                        // Only WSJG, HSJG and the maintainer columns change; the add-ons,
                        // WSJG1/HSJG1 and the ratio stay as stored.
                        SQL.Clear();
                        SQL.Add(" update XLXSCLHQ ");
                        SQL.Add(" set XLXSCLHQ_WSJG = :XLXSCLHQ_WSJG,XLXSCLHQ_HSJG=:XLXSCLHQ_HSJG, ");
                        SQL.Add(" XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                        SQL.Add("  where XLXSCLHQ_JGBID =:pJGBID and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");
                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;
                        SQL.ParamByName("pRQ").Value = dsHQ.Tables[0].Rows[0][0].ToString().Trim();
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        SQL.ParamByName("pBJCLID").Value = sBJCLID;
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(SQL);
                    }
                    else
                    {
                        // 插入生成销售报价材料价格历史记载
                        SQL.Clear();
                        // The insert sets only the two prices, the dates, the remark and the
                        // maintainer columns; the add-ons, WSJG1/HSJG1 and the ratio are not
                        // supplied.
                        SQL.Add(" insert into XLXSCLHQ(  ");
                        SQL.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID, XLXSCLHQ_WSJG,XLXSCLHQ_HSJG, XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ,");
                        SQL.Add("  XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                        SQL.Add(" values(");
                        SQL.Add("  :XLXSCLHQ_BJCLID,:XLXSCLHQ_JGBID, :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, :XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ,");
                        SQL.Add("  :XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                        SQL.ParamByName("XLXSCLHQ_BJCLID").Value = sBJCLID;
                        SQL.ParamByName("XLXSCLHQ_JGBID").Value = sJGBID;
                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;

                        SQL.ParamByName("XLXSCLHQ_YXQS").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_YXQZ").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_BZ").Value = "";
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(SQL);
                    }

                    // Collects the names of the mapped materials that are updated, each followed
                    // by the separator, for the result message.
                    string allBJCLMC = "";
                    string tmpBJCLID = "";
                    // Checked once for the price table before the loop; it decides whether item
                    // rows are adjusted for materials whose BJHQ is 2.
                    bool bIsHQWL = XLBJDUtils.HasOrgGoodsPrice(sJGBID);// 是否存在物料行情
                    // ds is non-null here because case 1 can only be reached after the lookup ran;
                    // it holds the own row and the mapped rows.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        #region 有多个虚拟报价材料
                        // Each row except the material's own one (the one with an empty JGYBJCLID)
                        // is linked: its history row for the fixed date receives the new prices as
                        // WSJG1/HSJG1, and then its WSJG/HSJG are recomputed from them.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            tmpBJCLID = ds.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim();

                            if (!ds.Tables[0].Rows[i]["XLXSBJCL_JGYBJCLID"].ToString().Trim().Equals(""))
                            {// 有映射到当前要调价的材料，需联动
                                allBJCLMC = allBJCLMC + ds.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim() + "、";
                                SQL.Clear();
                                SQL.Add("select 1 from XLXSCLHQ where XLXSCLHQ_JGBID =:pJGBID and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID    ");
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                                SQL.ParamByName("pRQ").Value = "1900-01-01 00:00:00.000";
                                SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                DataSet ds1 = dberp.OpenDataSet(SQL);
                                // Existing row for the fixed date: only the base price pair
                                // WSJG1/HSJG1 and the maintainer columns are replaced, keeping its
                                // add-ons and ratio.
                                if (ds1.Tables[0].Rows.Count > 0)
                                {
                                    SQL.Clear();
                                    SQL.Add(" update XLXSCLHQ ");
                                    SQL.Add(" set XLXSCLHQ_WSJG1 = :XLXSCLHQ_WSJG,XLXSCLHQ_HSJG1=:XLXSCLHQ_HSJG, ");
                                    SQL.Add("   XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                                    SQL.Add("  where XLXSCLHQ_JGBID =:pJGBID and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");
                                    SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                                    SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;
                                    SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                                    SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                                    SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                                    SQL.ParamByName("pRQ").Value = "1900-01-01 00:00:00.000";
                                    SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                    SQL.ParamByName("pJGBID").Value = sJGBID;
                                    dberp.ExecSQL(SQL);

                                }
                                else
                                {
                                    SQL.Clear();
                                    // Missing row: it is built by INSERT ... SELECT from XLXSCLHQ
                                    // rows with the same price table, mapped material and fixed
                                    // date, taking the new base prices and copying the add-ons,
                                    // mapping id and ratio; one row is inserted per source row the
                                    // SELECT finds.
                                    SQL.Add(" insert into XLXSCLHQ(  ");
                                    SQL.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID, XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                                    SQL.Add("  XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_JGBL1,");
                                    SQL.Add("  XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ,XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                                    SQL.Add("   SELECT :pBJCLID,:pJGBID, :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, ");
                                    // isnull turns missing add-ons and ratio into 0, so the
                                    // recompute below never multiplies or adds a NULL for rows
                                    // created here.
                                    SQL.Add("  isnull(XLXSCLHQ_WSJGF,0),isnull(XLXSCLHQ_HSJGF,0), ");
                                    SQL.Add("  XLXSCLHQ_JGYBJCLID1, isnull(XLXSCLHQ_JGBL1,0), ");
                                    SQL.Add("  :pYXQS, :XLXSCLHQ_YXQZ,");
                                    SQL.Add("  :XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ from XLXSCLHQ ");
                                    SQL.Add("  where XLXSCLHQ_JGBID=:pJGBID ");
                                    SQL.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                                    SQL.Add("   and XLXSCLHQ_YXQS= :pYXQS");
                                    SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                                    SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;
                                    SQL.ParamByName("pYXQS").Value = "1900-01-01 00:00:00.000";
                                    SQL.ParamByName("XLXSCLHQ_YXQZ").Value = "1900-01-01 00:00:00.000";
                                    SQL.ParamByName("XLXSCLHQ_BZ").Value = "";
                                    SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                                    SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                                    SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                                    SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                    SQL.ParamByName("pJGBID").Value = sJGBID;

                                    dberp.ExecSQL(SQL);
                                }

                                //调整无税价
                                SQL.Clear();
                                // Derives the totals from the stored columns: WSJG = WSJG1 * JGBL1
                                // + WSJGF. Example: WSJG1 10, JGBL1 1.2 and WSJGF 3 give 15; a
                                // ratio of 0 leaves just the add-on. This must run after the
                                // update or insert above so it uses the new WSJG1/HSJG1.
                                SQL.Add(" update XLXSCLHQ set XLXSCLHQ_WSJG=XLXSCLHQ_WSJG1*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF, ");
                                SQL.Add(" \t\t\t\t\t  XLXSCLHQ_HSJG=XLXSCLHQ_HSJG1*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF ");
                                SQL.Add("  where XLXSCLHQ_JGBID =:pJGBID and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");
                                SQL.ParamByName("pRQ").Value = "1900-01-01 00:00:00.000";
                                SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                                dberp.ExecSQL(SQL);

                                // Materials whose BJHQ is the string 2 also carry the change to
                                // their items, but only when the price table has item prices
                                // (bIsHQWL).
                                if (ds.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                                {//启用物料行情关联，其材料下的物料价格也调整
                                    if (bIsHQWL)
                                    {
                                        SQL.Clear();
                                        // Items are those linked to the mapped material through
                                        // XLXSBJCLWL; all their XLXSWLHQ rows for this price table
                                        // get the new base price pair, with no date filter.
                                        SQL.Add("update XLXSWLHQ set XLXSWLHQ_HSJG1=:pJGYLHSJG,XLXSWLHQ_WSJG1=:pJGYLWSJG,");
                                        SQL.Add(" XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ ");
                                        SQL.Add("where XLXSWLHQ_JGBID=:pJGBID ");
                                        SQL.Add("  and exists(select 1 from XLXSBJCLWL where XLXSBJCLWL_WLID=XLXSWLHQ_WLID and XLXSBJCLWL_BJCLID=:pBJCLID)");
                                        SQL.ParamByName("pJGYLHSJG").Value = fJGYLHSJG;
                                        SQL.ParamByName("pJGYLWSJG").Value = fJGYLCLJG;
                                        SQL.ParamByName("XLXSWLHQ_WHR").Value = sWHR;
                                        SQL.ParamByName("XLXSWLHQ_WHRID").Value = sWHRID;
                                        SQL.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                                        SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                        SQL.ParamByName("pJGBID").Value = sJGBID;
                                        dberp.ExecSQL(SQL);

                                        SQL.Clear();
                                        // Same formula as for the material row, applied to the
                                        // item rows after their base prices were replaced, using
                                        // each item row's own ratio and add-on.
                                        SQL.Add(" update XLXSWLHQ set XLXSWLHQ_WSJG=XLXSWLHQ_WSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF, ");
                                        SQL.Add(" \t\t\t\t\t  XLXSWLHQ_HSJG=XLXSWLHQ_HSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF ");
                                        SQL.Add("where XLXSWLHQ_JGBID=:pJGBID ");
                                        SQL.Add("  and exists(select 1 from XLXSBJCLWL where XLXSBJCLWL_WLID=XLXSWLHQ_WLID and XLXSBJCLWL_BJCLID=:pBJCLID)");
                                        SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                        SQL.ParamByName("pJGBID").Value = sJGBID;
                                        dberp.ExecSQL(SQL);
                                    }


                                }

                            }
                        }
                        #endregion

                        // Drops the trailing separator, so A、B、 becomes A、B; an empty result means
                        // no material was linked, and the message stays empty.
                        string ss = allBJCLMC.TrimEnd('、');
                        if (!ss.Equals(""))
                        {
                            returnDat.Success = true;
                            returnDat.Message = "已同步完成如下报价材料的行情联动！" + ss + "。";
                        }
                    }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // The message carries the exception's full text after the fixed prefix.
                returnDat.Success = false;
                returnDat.Message = "调整出现错误，请联系系统管理员！" + ex;
            }
            #endregion
            // Reached on success, in case 2 and after a caught exception; the validation failures
            // return earlier.
            return returnDat;
        }

        /// <summary>
        /// 材料价格调整
        /// </summary>
        /// <param name="fJGLCLJG">无税（调价）</param>
        /// <param name="fJGLHSJG">含税（调价）</param>
        /// <param name="fJGYLCLJG">无税</param>
        /// <param name="fJGYLHSJG">含税</param>
        public static UpdJGFLDData UpdateJGFLD_V(TDatabase dberp, SqlBuilder SQL,
            string sJGBID,
            string sBJCLID,
            string sCLVID,
            CMISproSession tSession,
            double fJGLCLJG, double fJGLHSJG, double fJGLWSJGF,
            double fJGLHSJGF, double fJGYLCLJG, double fJGYLHSJG,
            string sWHR, string sWHRID,
            string sJGYBJCLID1, double fJGBL1)
        {
            // Same steps as UpdateJGFLD, except that the material's own row and the linked
            // material rows live in V_XLXSCLHQ and are keyed additionally by the session's RYID
            // (V_XLXSCLHQ_TZRYID) and sCLVID (V_XLXSCLHQ_ID). Inserted rows also record RYID,
            // UserId and UserName. Item rows in XLXSWLHQ are updated without those keys.
            UpdJGFLDData returnDat = new UpdJGFLDData();
            returnDat.Success = true;
            returnDat.Message = "";

            int iAdj = 0;// 0：无调整；1：多个调整；2：加点
            DataSet ds = null;

            #region  检测关联联动

            // The classification reads XLXSBJCL exactly as UpdateJGFLD and InitControls do.
            if (!sBJCLID.Equals(""))
            {
                #region  更新同【虚拟】的报价材料数据

                //  获取当前报价材料
                SQL.Clear();
                SQL.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ from XLXSBJCL where (XLXSBJCL_BJCLID = :pBJCLID or XLXSBJCL_JGYBJCLID = :pBJCLID) order by XLXSBJCL_JGYBJCLID ");
                SQL.ParamByName("pBJCLID").Value = sBJCLID;
                ds = dberp.OpenDataSet(SQL);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["XLXSBJCL_JGYBJCLID"].ToString().Trim().Equals(""))
                        {
                            iAdj = 1;
                        }
                    }
                }
                else
                {
                    iAdj = 2;
                }
            }
            #endregion

            #endregion
            #region  保存上传报价价格表材料数据

            try
            {

                #region  保存关联报价材料数据

                //  检测销售报价价格历史记载是否有生效\实效期记录
                SQL.Clear();
                // Looks only at rows for this session's RYID and the CLVID parameter, so each user
                // and version keeps separate rows; another user's row for the same material is not
                // found, and a new row gets inserted instead.
                SQL.Add("select V_XLXSCLHQ_YXQS from V_XLXSCLHQ where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID  ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pBJCLID").Value = sBJCLID;
                SQL.ParamByName("pTZRYID").Value = tSession.RYID;
                SQL.ParamByName("pCLVID").Value = sCLVID;
                DataSet dsHQ = dberp.OpenDataSet(SQL);

                if (0 == iAdj)
                {
                    if (fJGLCLJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "无税材料价格不允许小于0！";
                        return returnDat;
                    }

                    if (fJGLHSJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "含税材料价格不允许小于0！";
                        return returnDat;
                    }
                    // Existing scoped row: all price columns and the ratio are overwritten as in
                    // UpdateJGFLD, and the WHERE repeats the RYID and CLVID keys so only this
                    // user's version row changes.
                    if (dsHQ.Tables[0].Rows.Count > 0)
                    {
                        SQL.Clear();
                        SQL.Add(" update V_XLXSCLHQ ");
                        SQL.Add(" set V_XLXSCLHQ_WSJG = :XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG=:XLXSCLHQ_HSJG,V_XLXSCLHQ_WSJGF= :XLXSCLHQ_WSJGF, V_XLXSCLHQ_HSJGF=:XLXSCLHQ_HSJGF, ");
                        SQL.Add(" V_XLXSCLHQ_HSJG1=:XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJG1=:XLXSCLHQ_WSJG1,V_XLXSCLHQ_JGBL1=:XLXSCLHQ_JGBL1, ");
                        SQL.Add(" V_XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR = :XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                        SQL.Add("  where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_YXQS= :pRQ and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID ");
                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJGF").Value = fJGLWSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJGF").Value = fJGLHSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJG1").Value = fJGYLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJG1").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_JGBL1").Value = fJGBL1;
                        // The date key comes from the first scoped row, as in UpdateJGFLD.
                        SQL.ParamByName("pRQ").Value = dsHQ.Tables[0].Rows[0][0].ToString().Trim();
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        SQL.ParamByName("pBJCLID").Value = sBJCLID;
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("pTZRYID").Value = tSession.RYID;
                        SQL.ParamByName("pCLVID").Value = sCLVID;
                        dberp.ExecSQL(SQL);
                    }
                    else
                    {
                        //  插入销售报价价格历史记载
                        SQL.Clear();
                        // A new scoped row records CLVID in V_XLXSCLHQ_ID and the adjusting user's
                        // RYID, UserId and UserName alongside the prices.
                        SQL.Add(" insert into V_XLXSCLHQ(  ");
                        SQL.Add("  V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_JGBID, V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG, V_XLXSCLHQ_WSJGF,V_XLXSCLHQ_HSJGF, ");
                        SQL.Add("  V_XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJG1,V_XLXSCLHQ_JGBL1,V_XLXSCLHQ_JGYBJCLID1, ");
                        SQL.Add("  V_XLXSCLHQ_YXQS, V_XLXSCLHQ_YXQZ,V_XLXSCLHQ_BZ,");
                        SQL.Add("  V_XLXSCLHQ_ID,V_XLXSCLHQ_TZRYID,V_XLXSCLHQ_TZRYGH,V_XLXSCLHQ_TZRYMC,V_XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ  )");
                        SQL.Add(" values(");
                        SQL.Add("  :XLXSCLHQ_BJCLID,:XLXSCLHQ_JGBID, :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, :XLXSCLHQ_WSJGF, :XLXSCLHQ_HSJGF,");
                        SQL.Add("  :XLXSCLHQ_HSJG1,:XLXSCLHQ_WSJG1,:XLXSCLHQ_JGBL1,:XLXSCLHQ_JGYBJCLID1, ");
                        SQL.Add("  :XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ,");
                        SQL.Add("  :XLXSCLHQ_BZ,:V_XLXSCLHQ_ID,:V_XLXSCLHQ_TZRYID,:V_XLXSCLHQ_TZRYGH,:V_XLXSCLHQ_TZRYMC,:XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                        SQL.ParamByName("XLXSCLHQ_BJCLID").Value = sBJCLID;
                        SQL.ParamByName("XLXSCLHQ_JGBID").Value = sJGBID;
                        SQL.ParamByName("V_XLXSCLHQ_ID").Value = sCLVID;
                        SQL.ParamByName("V_XLXSCLHQ_TZRYID").Value = tSession.RYID;
                        SQL.ParamByName("V_XLXSCLHQ_TZRYGH").Value = tSession.UserId;
                        SQL.ParamByName("V_XLXSCLHQ_TZRYMC").Value = tSession.UserName;

                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJGF").Value = fJGLWSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJGF").Value = fJGLHSJGF;
                        SQL.ParamByName("XLXSCLHQ_HSJG1").Value = fJGYLHSJG;
                        SQL.ParamByName("XLXSCLHQ_WSJG1").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_JGBL1").Value = fJGBL1;
                        SQL.ParamByName("XLXSCLHQ_JGYBJCLID1").Value = sJGYBJCLID1;

                        SQL.ParamByName("XLXSCLHQ_YXQS").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_YXQZ").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_BZ").Value = "";
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(SQL);
                    }
                }
                else if (1 == iAdj)
                {
                    // Case 1 again validates and writes the JGYL prices.
                    if (fJGYLCLJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "无税材料价格不允许小于0！";
                        return returnDat;
                    }

                    if (fJGYLHSJG < 0)
                    {
                        returnDat.Success = false;
                        returnDat.Message = "含税材料价格不允许小于0！";
                        return returnDat;
                    }
                    //  处理调整（材料）数据


                    if (dsHQ.Tables[0].Rows.Count > 0)
                    {
                        // Only WSJG/HSJG and the maintainer columns of the scoped row change.
                        SQL.Clear();
                        SQL.Add(" update V_XLXSCLHQ ");
                        SQL.Add(" set V_XLXSCLHQ_WSJG = :XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG=:XLXSCLHQ_HSJG, ");
                        SQL.Add(" V_XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR = :XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                        SQL.Add("  where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_YXQS= :pRQ and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID ");
                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;
                        SQL.ParamByName("pRQ").Value = dsHQ.Tables[0].Rows[0][0].ToString().Trim();
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        SQL.ParamByName("pBJCLID").Value = sBJCLID;
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("pTZRYID").Value = tSession.RYID;
                        SQL.ParamByName("pCLVID").Value = sCLVID;
                        dberp.ExecSQL(SQL);
                    }
                    else
                    {
                        // 插入生成销售报价材料价格历史记载
                        SQL.Clear();
                        // The insert sets the two prices plus the scope and user columns; the
                        // add-ons, WSJG1/HSJG1 and the ratio are not supplied.
                        SQL.Add(" insert into V_XLXSCLHQ(  ");
                        SQL.Add("  V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_JGBID, V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG, V_XLXSCLHQ_YXQS, V_XLXSCLHQ_YXQZ,V_XLXSCLHQ_BZ,");
                        SQL.Add("  V_XLXSCLHQ_ID,V_XLXSCLHQ_TZRYID,V_XLXSCLHQ_TZRYGH,V_XLXSCLHQ_TZRYMC,V_XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ  )");
                        SQL.Add(" values(");
                        SQL.Add("  :XLXSCLHQ_BJCLID,:XLXSCLHQ_JGBID, :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG,:XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ,");
                        SQL.Add("  :XLXSCLHQ_BZ,:V_XLXSCLHQ_ID,:V_XLXSCLHQ_TZRYID,:V_XLXSCLHQ_TZRYGH,:V_XLXSCLHQ_TZRYMC,:XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                        SQL.ParamByName("XLXSCLHQ_BJCLID").Value = sBJCLID;
                        SQL.ParamByName("XLXSCLHQ_JGBID").Value = sJGBID;
                        SQL.ParamByName("V_XLXSCLHQ_ID").Value = sCLVID;
                        SQL.ParamByName("V_XLXSCLHQ_TZRYID").Value = tSession.RYID;
                        SQL.ParamByName("V_XLXSCLHQ_TZRYGH").Value = tSession.UserId;
                        SQL.ParamByName("V_XLXSCLHQ_TZRYMC").Value = tSession.UserName;
                        SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                        SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;

                        SQL.ParamByName("XLXSCLHQ_YXQS").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_YXQZ").Value = "1900-01-01 00:00:00.000";
                        SQL.ParamByName("XLXSCLHQ_BZ").Value = "";
                        SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                        SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                        SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(SQL);
                    }

                    string allBJCLMC = "";
                    string tmpBJCLID = "";
                    // Item-price flag for the price table, taken once before the loop.
                    bool bIsHQWL = XLBJDUtils.HasOrgGoodsPrice(sJGBID);// 是否存在物料行情
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        #region 有多个虚拟报价材料
                        // Every mapped material (one with a non-empty JGYBJCLID) gets its own
                        // scoped V_XLXSCLHQ row updated or created, and then recomputed.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            tmpBJCLID = ds.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim();

                            if (!ds.Tables[0].Rows[i]["XLXSBJCL_JGYBJCLID"].ToString().Trim().Equals(""))
                            {// 有映射到当前要调价的材料，需联动
                                allBJCLMC = allBJCLMC + ds.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim() + "、";
                                SQL.Clear();
                                // The existence check uses the fixed date, this RYID and this
                                // CLVID, so a mapped material's row belonging to another user or
                                // version does not count.
                                SQL.Add("select 1 from V_XLXSCLHQ where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_YXQS= :pRQ and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID    ");
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                                SQL.ParamByName("pRQ").Value = "1900-01-01 00:00:00.000";
                                SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                SQL.ParamByName("pTZRYID").Value = tSession.RYID;
                                SQL.ParamByName("pCLVID").Value = sCLVID;
                                DataSet ds1 = dberp.OpenDataSet(SQL);
                                if (ds1.Tables[0].Rows.Count > 0)
                                {
                                    SQL.Clear();
                                    SQL.Add(" update V_XLXSCLHQ ");
                                    SQL.Add(" set V_XLXSCLHQ_WSJG1 = :XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG1=:XLXSCLHQ_HSJG, ");
                                    SQL.Add("   V_XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR = :XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                                    SQL.Add("  where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_YXQS= :pRQ and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID ");
                                    SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                                    SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;
                                    SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                                    SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                                    SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                                    SQL.ParamByName("pRQ").Value = "1900-01-01 00:00:00.000";
                                    SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                    SQL.ParamByName("pJGBID").Value = sJGBID;
                                    SQL.ParamByName("pTZRYID").Value = tSession.RYID;
                                    SQL.ParamByName("pCLVID").Value = sCLVID;
                                    dberp.ExecSQL(SQL);

                                }
                                else
                                {
                                    // Missing scoped row: it is copied from the base XLXSCLHQ row
                                    // of the mapped material for the same price table and fixed
                                    // date, with the new base prices, the copied add-ons, mapping
                                    // id and ratio, and this session's scope. If no base row
                                    // exists, the SELECT returns nothing, no scoped row is
                                    // created, and the recompute below changes nothing for that
                                    // material.
                                    SQL.Clear();
                                    SQL.Add(" insert into V_XLXSCLHQ(  ");
                                    SQL.Add("  V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_JGBID, V_XLXSCLHQ_WSJG1,V_XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJGF,V_XLXSCLHQ_HSJGF, ");
                                    SQL.Add("  V_XLXSCLHQ_JGYBJCLID1,V_XLXSCLHQ_JGBL1,");
                                    SQL.Add("  V_XLXSCLHQ_YXQS, V_XLXSCLHQ_YXQZ,");
                                    SQL.Add("  V_XLXSCLHQ_BZ, V_XLXSCLHQ_ID,V_XLXSCLHQ_TZRYID,V_XLXSCLHQ_TZRYGH,V_XLXSCLHQ_TZRYMC, V_XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ  )");
                                    SQL.Add("   SELECT :pBJCLID,:pJGBID, :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, ");
                                    // isnull defaults missing add-ons and ratio in the copied base
                                    // row to 0.
                                    SQL.Add("  isnull(XLXSCLHQ_WSJGF,0),isnull(XLXSCLHQ_HSJGF,0), ");
                                    SQL.Add("  XLXSCLHQ_JGYBJCLID1, isnull(XLXSCLHQ_JGBL1,0), ");
                                    SQL.Add("  :pYXQS, :XLXSCLHQ_YXQZ,");
                                    SQL.Add("  :XLXSCLHQ_BZ, :V_XLXSCLHQ_ID,:V_XLXSCLHQ_TZRYID,:V_XLXSCLHQ_TZRYGH,:V_XLXSCLHQ_TZRYMC,:XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ from XLXSCLHQ ");
                                    SQL.Add("  where XLXSCLHQ_JGBID=:pJGBID ");
                                    SQL.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                                    SQL.Add("   and XLXSCLHQ_YXQS= :pYXQS");
                                    SQL.ParamByName("XLXSCLHQ_WSJG").Value = fJGYLCLJG;
                                    SQL.ParamByName("XLXSCLHQ_HSJG").Value = fJGYLHSJG;
                                    SQL.ParamByName("pYXQS").Value = "1900-01-01 00:00:00.000";
                                    SQL.ParamByName("XLXSCLHQ_YXQZ").Value = "1900-01-01 00:00:00.000";
                                    SQL.ParamByName("XLXSCLHQ_BZ").Value = "";
                                    SQL.ParamByName("XLXSCLHQ_WHR").Value = sWHR;
                                    SQL.ParamByName("XLXSCLHQ_WHRID").Value = sWHRID;
                                    SQL.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                                    SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                    SQL.ParamByName("pJGBID").Value = sJGBID;
                                    SQL.ParamByName("V_XLXSCLHQ_ID").Value = sCLVID;
                                    SQL.ParamByName("V_XLXSCLHQ_TZRYID").Value = tSession.RYID;
                                    SQL.ParamByName("V_XLXSCLHQ_TZRYGH").Value = tSession.UserId;
                                    SQL.ParamByName("V_XLXSCLHQ_TZRYMC").Value = tSession.UserName;

                                    dberp.ExecSQL(SQL);
                                }

                                //调整无税价
                                SQL.Clear();
                                // Recompute within the scoped row: WSJG = WSJG1 * JGBL1 + WSJGF.
                                // Example: WSJG1 20, JGBL1 1 and WSJGF 0 give 20.
                                SQL.Add(" update V_XLXSCLHQ set V_XLXSCLHQ_WSJG=V_XLXSCLHQ_WSJG1*V_XLXSCLHQ_JGBL1+V_XLXSCLHQ_WSJGF, ");
                                SQL.Add(" \t\t\t\t\t    V_XLXSCLHQ_HSJG=V_XLXSCLHQ_HSJG1*V_XLXSCLHQ_JGBL1+V_XLXSCLHQ_HSJGF ");
                                SQL.Add("  where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_YXQS= :pRQ and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID ");
                                SQL.ParamByName("pRQ").Value = "1900-01-01 00:00:00.000";
                                SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                                SQL.ParamByName("pTZRYID").Value = tSession.RYID;
                                SQL.ParamByName("pCLVID").Value = sCLVID;
                                dberp.ExecSQL(SQL);

                                // A BJHQ of 2 plus item prices on the price table extends the
                                // change to the material's items.
                                if (ds.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                                {//启用物料行情关联，其材料下的物料价格也调整
                                    if (bIsHQWL)
                                    {
                                        // These item updates go to XLXSWLHQ with no RYID, CLVID or
                                        // date key, so they apply to all item rows of the mapped
                                        // material in this price table.
                                        SQL.Clear();
                                        SQL.Add("update XLXSWLHQ set XLXSWLHQ_HSJG1=:pJGYLHSJG,XLXSWLHQ_WSJG1=:pJGYLWSJG,");
                                        SQL.Add(" XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ ");
                                        SQL.Add("where XLXSWLHQ_JGBID=:pJGBID ");
                                        SQL.Add("  and exists(select 1 from XLXSBJCLWL where XLXSBJCLWL_WLID=XLXSWLHQ_WLID and XLXSBJCLWL_BJCLID=:pBJCLID)");
                                        SQL.ParamByName("pJGYLHSJG").Value = fJGYLHSJG;
                                        SQL.ParamByName("pJGYLWSJG").Value = fJGYLCLJG;
                                        SQL.ParamByName("XLXSWLHQ_WHR").Value = sWHR;
                                        SQL.ParamByName("XLXSWLHQ_WHRID").Value = sWHRID;
                                        SQL.ParamByName("XLXSWLHQ_WHSJ").Value = DateTime.Now;
                                        SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                        SQL.ParamByName("pJGBID").Value = sJGBID;
                                        dberp.ExecSQL(SQL);


                                        // Item totals are recomputed from their own ratio and
                                        // add-ons after the base prices are replaced.
                                        SQL.Clear();
                                        SQL.Add(" update XLXSWLHQ set XLXSWLHQ_WSJG=XLXSWLHQ_WSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF, ");
                                        SQL.Add(" \t\t\t\t\t  XLXSWLHQ_HSJG=XLXSWLHQ_HSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF ");
                                        SQL.Add("where XLXSWLHQ_JGBID=:pJGBID ");
                                        SQL.Add("  and exists(select 1 from XLXSBJCLWL where XLXSBJCLWL_WLID=XLXSWLHQ_WLID and XLXSBJCLWL_BJCLID=:pBJCLID)");
                                        SQL.ParamByName("pBJCLID").Value = tmpBJCLID;
                                        SQL.ParamByName("pJGBID").Value = sJGBID;
                                        dberp.ExecSQL(SQL);
                                    }

                                }

                            }
                        }
                        #endregion

                        // The message lists the linked material names without the trailing
                        // separator; it stays empty if no row was linked.
                        string ss = allBJCLMC.TrimEnd('、');
                        if (!ss.Equals(""))
                        {
                            returnDat.Success = true;
                            returnDat.Message = "已同步完成如下报价材料的行情联动！" + ss + "。";
                        }
                    }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // Caught errors give Success false and the exception text; this method does not
                // undo statements already executed.
                returnDat.Success = false;
                returnDat.Message = "调整出现错误，请联系系统管理员！" + ex;
            }
            #endregion
            return returnDat;
        }
        /// <summary>
        /// Closes the dialog without saving and without clicking the opener's callback button.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Editing the no-tax add-on recomputes the no-tax total, the tax-included add-on and then
        /// the tax-included total, in that order, since the last line uses the add-on computed just
        /// before it. Example: WSJGF 10, rate 13, JGBL1 1, JCCLJG 50 and JCHSJG 56.5 give CLJG 60,
        /// HSJGF 11.3 and HSJG 67.8.
        /// </summary>
        protected void txtJGLWSJGF_OnTextChanged(object sender, EventArgs e)
        {
            // The ratio is read from the page parameters on each call rather than from a box, so
            // it cannot be changed in this dialog.
            double fJGBL1 = CMISproConvert.StrToFloat(PageParam.GetRTrimString("JGBL1"));

            txtJGLCLJG.Value = NumberUtils.RoundX(txtJGLWSJGF.Value + txtJCCLJG.Value * fJGBL1, XLBJDUtils.BJCLPriceDecimal);
            txtJGLHSJGF.Value = NumberUtils.RoundX(txtJGLWSJGF.Value * (1 + txtJGLZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
            txtJGLHSJG.Value = NumberUtils.RoundX(txtJGLHSJGF.Value + txtJCHSJG.Value * fJGBL1, XLBJDUtils.BJCLPriceDecimal);

        }

        /// <summary>
        /// Works in the reverse direction from the tax-included add-on: first the tax-included
        /// total, then the no-tax add-on by dividing out the rate, then the no-tax total from that
        /// new add-on. Example: HSJGF 11.3, rate 13, JGBL1 1, JCCLJG 50 and JCHSJG 56.5 give HSJG
        /// 67.8, WSJGF 10 and CLJG 60.
        /// </summary>
        protected void txtJGLHSJGF_OnTextChanged(object sender, EventArgs e)
        {
            double fJGBL1 = CMISproConvert.StrToFloat(PageParam.GetRTrimString("JGBL1"));

            txtJGLHSJG.Value = NumberUtils.RoundX(txtJGLHSJGF.Value + txtJCHSJG.Value * fJGBL1, XLBJDUtils.BJCLPriceDecimal);
            // Divides by 1 + rate / 100; a rate of -100 makes the divisor zero, and the double
            // division yields infinity rather than throwing.
            txtJGLWSJGF.Value = NumberUtils.RoundX(txtJGLHSJGF.Value / (1 + txtJGLZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
            txtJGLCLJG.Value = NumberUtils.RoundX(txtJGLWSJGF.Value + txtJCCLJG.Value * fJGBL1, XLBJDUtils.BJCLPriceDecimal);

        }

        /// <summary>
        /// table3 pair: tax-included = no-tax * (1 + rate / 100), rounded, so 100 at rate 13 gives
        /// 113.
        /// </summary>
        protected void txtJGYLCLJG_OnTextChanged(object sender, EventArgs e)
        {
            txtJGYLHSJG.Value = NumberUtils.RoundX(txtJGYLCLJG.Value * (1 + txtJGYLZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
        }

        /// <summary>
        /// Inverse of the handler above: 113 at rate 13 gives 100, and a rate of -100 divides by
        /// zero.
        /// </summary>
        protected void txtJGYLHSJG_OnTextChanged(object sender, EventArgs e)
        {
            txtJGYLCLJG.Value = NumberUtils.RoundX(txtJGYLHSJG.Value / (1 + txtJGYLZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);

        }




    }
}

/*
 * Builds a sales price list from a cable quote price list. The page loads or creates a JGBML
 * header for a code and period, then copies derived per-material prices from XLXSJGBMX into JGB.
 * Page_Load sets up the master on every request. InitControl fills defaults once and calls the
 * change handlers, which reload the header fields and lock them when a header already exists.
 * btnQR_Click runs one transaction that may close the customer's current header and insert a new
 * one, then calls one of two static copy methods chosen by a quotation config flag; both flag
 * conflicting materials in V_JGB under a fresh id, insert the rest into JGB, then delete the
 * flags.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-card dialog page whose edit state lives in the controls below. The currency, name and
    /// customer boxes become read-only whenever the code and period entered match an existing JGBML
    /// row.
    /// </summary>
    public class SalesPriceListEditPage : SingleCardBase
    {
        protected Table ResultTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel PriceListCodeLabel;
        protected gtTextBox PriceListCodeBox;
        protected gtLabel PriceListNameLabel;
        protected gtTextBox PriceListNameBox;
        protected gtLabel PeriodLabel;
        protected gtNumTextBox PeriodBox;
        /// <summary>
        /// Text copy of PeriodBox. It is the control bound to the :QH parameter of the
        /// PriceListCodeBox lookup, so InitControl and OntxtQH_Changed keep it in step with
        /// PeriodBox.
        /// </summary>
        protected gtTextBox PeriodCodeBox;
        protected gtLabel CurrencyLabel;
        protected gtComboBox CurrencyCombo;
        protected gtLabel lblKHID;
        protected gtTextBox txtKHID;
        protected gtLabel CustomerNameLabel;
        protected gtTextBox CustomerNameBox;
        protected gtCheckBox ReturnExchangeCheck;

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; nothing else in this class reads it.
        /// </summary>
        private PriceTableSelectEntity entity = new PriceTableSelectEntity();
        /// <summary>
        /// Hides the base Master with the concrete MasterSingleCard type so the toolbar switches
        /// can be set. The direct cast throws InvalidCastException if the page runs under a
        /// different master.
        /// </summary>
        new public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        /// <summary>
        /// Runs on every request, postbacks included, so the base properties and toolbar switches
        /// are set again before InitPage each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and display name are set on each request for the base class to use.
            this.UMID = 100860018;// 功能ID
            this.UMName = "线缆销售报价价格目录";// 功能名称
            this.CurMaster = Master;
            this.CurEntity = entity;
            // Dialog height and width handed to the base class.
            this.PageHeight = 400;
            this.PageWidth = 500;
            // Switches off the nine master toolbar buttons listed here, which leaves the confirm
            // and cancel handlers of this class as the page's actions.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            // InitPage is called on every request, while InitControl runs only on the first GET.
            // Postbacks therefore keep what the user typed instead of being reset to the defaults.
            this.InitPage();
            if (!IsPostBack)
            {
                this.InitControl();
            }
        }

        /// <summary>
        /// 控件代码类
        /// </summary>
        /// <param name="ComponentID">控件ID</param>
        /// <returns>SQL语句</returns>
        protected override string CodeClass(string ComponentID)
        {
            // Extends the base code-lookup text per control. For the two controls handled here, a
            // "!!" marker and a select returning CODE and MESSAGE columns are appended. Any other
            // ComponentID gets the base text unchanged.
            string sql = base.CodeClass(ComponentID);
            // Lists price list codes only for the period in :QH, which CodeSQLParam binds to
            // PeriodCodeBox, so changing the period changes which codes this lookup offers.
            if (ComponentID == "PriceListCodeBox") { sql += @"!!select JGBML_JGBID as CODE, JGBML_JGBMC as MESSAGE 
                             from JGBML where JGBML_QH = :QH order by JGBML_JGBID "; }

            // Offers customers whose KH_TYBZ is not 'Y'. A null flag counts as 'N' through isnull,
            // so customers with no flag set are listed.
            if (ComponentID == "txtKHID") { sql += @"!!select KH_KHID as CODE, KH_MC as MESSAGE 
                             from KH where isnull(KH_TYBZ,'N') <> 'Y' order by KH_KHID "; }
            return sql;
        }

        /// <summary>
        /// 构造SQL语句需要的动态参数
        /// </summary>
        /// <returns>Dictionary:参数名,控件</returns>
        protected override System.Collections.Generic.Dictionary<string, Control> CodeSQLParam()
        {
            // Starts from the base parameter map and adds one entry. Dictionary.Add throws
            // ArgumentException if the base map already holds a "QH" key.
            System.Collections.Generic.Dictionary<string, Control> ParamT = base.CodeSQLParam();
            // The value comes from the PeriodCodeBox text rather than the numeric PeriodBox, so
            // that text box must be updated whenever the period changes.
            ParamT.Add("QH", PeriodCodeBox);
            return ParamT;
        }

        /// <summary>
        /// First-load setup. It fills and defaults the controls, then reuses OntxtJGBBM_Changed to
        /// pull an existing header for the code passed in the page parameters.
        /// </summary>
        private void InitControl() {
            // The customer name is display-only; OntxtKHID_Changed fills it from KH.
            this.CustomerNameBox.Enabled = false;

            string sqlhbdm = "select HB_HBID,HB_MC from HB order by HB_HBID  ";
            // Loads the currency list from HB in HB_HBID order on the DBERP connection. The first
            // entry is then picked as the default until a found header overrides it.
            TComboBox.SetComboBox("DBERP", CurrencyCombo, sqlhbdm, false);
            CurrencyCombo.SelectedIndex = 0;
            
            // The period defaults to 1 in both the numeric box and its text copy, so the lookup
            // parameter and the header queries agree from the start.
            this.PeriodBox.Value = 1.0;
            this.PeriodCodeBox.Text = "1";

            
            // Takes the code from the JGBID page parameter and runs the code-change handler
            // directly with null arguments. That handler looks up the JGBML row for this code and
            // period 1.
            this.PriceListCodeBox.Text = PageParam.GetRTrimString("JGBID");
            OntxtJGBBM_Changed(null,null);

            // The JGBMC page parameter is used only when no header was found, since a found header
            // has already filled the name box.
            if (this.PriceListNameBox.Text.Equals("")) this.PriceListNameBox.Text = PageParam.GetRTrimString("JGBMC");

            //是否启用线缆销售价格一体，是的话则默认勾选包含来自线号捆绑组的销售价格目录和来自线号替换关系组的销售价格目录
            if (GetOption("BJU031").Equals("Y"))
            {
                // When option BJU031 is 'Y', the checkbox is shown and ticked by default.
                // Otherwise it is hidden, and btnQR_Click ignores it because it requires both the
                // option and the tick.
                this.ReturnExchangeCheck.Visible = true;
                this.ReturnExchangeCheck.Checked = true;
            }
            else
                this.ReturnExchangeCheck.Visible = false;
        }

        /// <summary>
        /// 线缆销售价格目录明细
        /// </summary>
        /// <param name="dberp">TDatabase</param>
        /// <param name="SQL">SqlBuilder</param>
        /// <param name="sXSJGBID">String</param>
        /// <param name="QH">double</param>
        /// <param name="sJGBID">String</param>
        /// <param name="tRYXX">UserInfo</param>
        /// <param name="bWBKC">bool:是否包含外部捆绑组成的报价</param>
        public static void InsertSalesPriceDetails(TDatabase dberp, SqlBuilder SQL, string sXSJGBID, double QH, string sJGBID, UserInfo tRYXX, bool bWBKC)
        {
            // The builder is shared with the caller and between steps, so each statement starts
            // with Clear to drop the previous statement.
            SQL.Clear();
            // Reads the customer, currency and date range of the target header; only the first row
            // returned is used.
            SQL.Add(" select JGBML_KHID,JGBML_HBID,JGBML_QYRQ,JGBML_TYRQ from JGBML where JGBML_JGBID = :pXSJGBID and JGBML_QH = :pQH ");
            SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
            SQL.ParamByName("pQH").Value = QH;
            DataSet Data = dberp.OpenDataSet(SQL);
            // If the target header does not exist, the method writes nothing and returns. The
            // currency and dates of every inserted row come from this header row.
            if (Data.Tables[0].Rows.Count > 0)
            {
                // New batch id, one above the current highest V_JGB_ID. Every flag row from this
                // call carries it, and the later not-exists checks and the final delete filter on
                // it.
                int iID = CMISproDataBase.GetMaxXH("DBERP", "V_JGB", "V_JGB_ID", "") + 1;
                string sHBID = Data.Tables[0].Rows[0]["JGBML_HBID"].ToString().Trim();
                DateTime sTART = CMISproConvert.StrToDateTime(Data.Tables[0].Rows[0]["JGBML_QYRQ"].ToString().Trim());
                // The raw end-date text is kept so that an empty JGBML_TYRQ can later be written
                // as a null JGB_END instead of the converted value.
                string sENDstr = Data.Tables[0].Rows[0]["JGBML_TYRQ"].ToString().Trim();
                DateTime sEND = CMISproConvert.StrToDateTime(Data.Tables[0].Rows[0]["JGBML_TYRQ"].ToString().Trim());

                // 检查捆绑组价格是否一致运算过程
                SQL.Clear();
                // Flag pass over direct matches. For each source row, the material is
                // XLXSBJXDWL_WLID when non-blank, else XLXLB_WLID. Its unit price is
                // XLXSJGBMX_HSBJ divided by the first non-zero factor of TDA, then TDB, else 1.
                // Example: HSBJ 120 with a TDA factor of 1000 gives 0.12. With no TDA match and a
                // TDB factor of 100 it gives 1.2. With neither it stays 120.
                SQL.Add(" insert into V_JGB( V_JGB_ID,V_JGB_JGBID,V_JGB_HBID,V_JGB_QH,V_JGB_WLID ) ");
                SQL.Add(" select :pID as VID,:pXSJGBID as XSJGBID,:pHBID as JGB_HBID,:pQH as QH,JGB_WLID");
                SQL.Add(" from( ");
                // The same CASE choosing XLXSBJXDWL_WLID over XLXLB_WLID appears in the joins, the
                // filters and the not-exists checks. Every copy must stay identical, or rows would
                // be compared under different materials.
                SQL.Add(" select distinct(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS ");
                SQL.Add(" else CONVERT(float,1)end)as JGB_JG0 ");
                SQL.Add(" from XLXSJGBMX ");
                //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1 on XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                SQL.Add(" left join XLXSBJXDWL on XLXSJGBMX_XLXHID=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                // When XLXSBJXLGGTHB has no row for the source XLGGID, isnull turns the missing
                // XLGGIDCH into ' '. Only XLXSBJXDWL and XLXLB rows whose XLGGID is ' ' can then
                // match.
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                SQL.Add(" left join XLXLB on XLXSJGBMX_XLXHID=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)");
                // TDA is the factor row tied to this exact material. TDB is the row with a blank
                // JLDWTD_WLID for the same unit pair, and it is used only when TDA gives no
                // non-zero factor.
                SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");
                // Keeps only rows that resolve to a material present in WL whose WL_TYBZ is not
                // 'Y', and that pass the NE test on XLXSJGBMX_HSBJ.
                SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ')");
                SQL.Add(" and isnull(WL_WLID,' ') <>  ' ' and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");
                // Materials already in JGB for this list, period and currency are left out, so
                // they are neither flagged nor inserted again.
                SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                SQL.Add(" )TempJGB where 1=1 ");
                // The inner distinct collapses equal prices per material, so a material lands in
                // V_JGB only when its source rows give two or more different prices. Example:
                // material A reached by two rows priced 1.2 and 1.5 is flagged; two rows both at
                // 1.2 are not.
                SQL.Add(" group by JGB_WLID ");
                SQL.Add(" having count(distinct JGB_JG0)>1 ");

                // pID ties each flag row to this call; the remaining parameters repeat the header
                // keys used in the not-exists check.
                SQL.ParamByName("pID").Value = iID;
                SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                SQL.ParamByName("pQH").Value = QH;
                SQL.ParamByName("pHBID").Value = sHBID;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(SQL);

                // Second flag pass, run only when bWBKC is true. The source XLXSJGBMX_XLXHID is
                // mapped through XLWBBJDXHDZB to XLWBBJDXHDZB_WBXLXHID, and materials are looked
                // up under that mapped id with the same price rule. Conflicts are counted within
                // this pass alone, not against direct matches.
                if (bWBKC)
                {
                    SQL.Clear();
                    SQL.Add(" insert into V_JGB( V_JGB_ID,V_JGB_JGBID,V_JGB_HBID,V_JGB_QH,V_JGB_WLID ) ");
                    SQL.Add(" select :pID as VID,:pXSJGBID as XSJGBID,:pHBID as JGB_HBID,:pQH as QH,JGB_WLID");
                    SQL.Add(" from( ");
                    SQL.Add(" select distinct(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                    SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS ");
                    SQL.Add(" else CONVERT(float,1)end)as JGB_JG0 ");
                    SQL.Add(" from XLXSJGBMX ");
                    //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                    SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2 on XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                    SQL.Add(" left join XLWBBJDXHDZB on XLWBBJDXHDZB_XLXHID = XLXSJGBMX_XLXHID ");
                    SQL.Add(" left join XLXSBJXDWL on XLWBBJDXHDZB_WBXLXHID=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                    SQL.Add(" left join XLXLB on XLWBBJDXHDZB_WBXLXHID=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                    SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)");
                    SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                    SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");
                    SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ')");
                    // Drops source rows that have no XLWBBJDXHDZB mapping, so this pass adds only
                    // mapped matches.
                    SQL.Add(" and isnull(XLWBBJDXHDZB_XLXHID,' ') <> ' ' ");
                    SQL.Add(" and isnull(WL_WLID,' ') <>  ' ' and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");
                    SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                    SQL.Add(" )TempJGB where 1=1 ");
                    SQL.Add(" group by JGB_WLID ");
                    SQL.Add(" having count(distinct JGB_JG0)>1 ");

                    SQL.ParamByName("pID").Value = iID;
                    SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                    SQL.ParamByName("pQH").Value = QH;
                    SQL.ParamByName("pHBID").Value = sHBID;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SQL);
                }

                // 插入报价单明细
                SQL.Clear();
                // Direct insert. It writes one JGB row per distinct material and price that is
                // neither in JGB already nor flagged in this batch. JG0 and JZJG are both set to
                // the derived price, HSXS is fixed at 1 and the unit is taken from WL_JLDW.
                SQL.Add(" insert into JGB (JGB_JGBID,JGB_QH,JGB_WLID,JGB_HBID,JGB_START,JGB_END,");
                SQL.Add(" JGB_JLDW,JGB_HSXS,JGB_JG0,JGB_JZJG,JGB_WHRID,JGB_WHR,JGB_WHSJ)");
                SQL.Add(" select distinct :pXSJGBID as XSJGBID,:pQH as QH,");
                // The material column repeats the CASE from the flag passes, so the flags and the
                // inserted rows refer to the same materials.
                SQL.Add(" (case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                SQL.Add(" :pHBID as JGB_HBID,:pSTART as JGB_START,:pEND as JGB_END,WL_JLDW as JGB_JLDW,CONVERT(float,1)as JGB_HSXS,");
                SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JG0,");
                SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JZJG,");
                SQL.Add(" :pWHRID,:pWHR,:pWHSJ ");
                SQL.Add(" from XLXSJGBMX");
                //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX3 on XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                SQL.Add(" left join XLXSBJXDWL on XLXSJGBMX_XLXHID=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                SQL.Add(" left join XLXLB on XLXSJGBMX_XLXHID=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) ");
                SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");
                SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ') and isnull(WL_WLID,' ') <>  ' '  ");
                SQL.Add(" and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");

                SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                // Both flag passes ran before this insert, so a material flagged by either pass is
                // skipped here and in the mapped insert.
                SQL.Add(" and not exists(select 1 from V_JGB where V_JGB_JGBID= :pXSJGBID and V_JGB_QH=:pQH and V_JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)and V_JGB_HBID=:pHBID and V_JGB_ID=:pID ) ");

                SQL.ParamByName("pID").Value = iID;
                SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                SQL.ParamByName("pQH").Value = QH;
                SQL.ParamByName("pHBID").Value = sHBID;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pSTART").Value = sTART;
                // A blank header end date becomes a null JGB_END; otherwise the converted date is
                // used.
                if (!sENDstr.Equals("")) SQL.ParamByName("pEND").Value = sEND; else SQL.ParamByName("pEND").Value = null;
                // The maintainer name and id come from the UserInfo passed in, and the timestamp
                // is taken separately for each insert.
                SQL.ParamByName("pWHR").Value = tRYXX.XM;
                SQL.ParamByName("pWHRID").Value = tRYXX.GH;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);

                // The mapped insert runs after the direct one, so its not-exists check on JGB sees
                // the rows just written. A material reachable both ways keeps the direct price.
                if (bWBKC)
                {
                    SQL.Clear();
                    SQL.Add(" insert into JGB (JGB_JGBID,JGB_QH,JGB_WLID,JGB_HBID,JGB_START,JGB_END,");
                    SQL.Add(" JGB_JLDW,JGB_HSXS,JGB_JG0,JGB_JZJG,JGB_WHRID,JGB_WHR,JGB_WHSJ)");
                    SQL.Add(" select distinct :pXSJGBID as XSJGBID,:pQH as QH,");
                    SQL.Add(" (case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                    SQL.Add(" :pHBID as JGB_HBID,:pSTART as JGB_START,:pEND as JGB_END,WL_JLDW as JGB_JLDW,CONVERT(float,1)as JGB_HSXS,");
                    SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JG0,");
                    SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JZJG,");
                    SQL.Add(" :pWHRID,:pWHR,:pWHSJ ");
                    SQL.Add(" from XLXSJGBMX");
                    //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                    SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX4 on XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                    SQL.Add(" left join XLWBBJDXHDZB on XLWBBJDXHDZB_XLXHID = XLXSJGBMX_XLXHID ");
                    SQL.Add(" left join XLXSBJXDWL on XLWBBJDXHDZB_WBXLXHID=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                    SQL.Add(" left join XLXLB on XLWBBJDXHDZB_WBXLXHID=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                    SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) ");
                    SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                    SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");
                    SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ') and isnull(WL_WLID,' ') <>  ' '  ");
                    SQL.Add(" and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");

                    SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                    SQL.Add(" and not exists(select 1 from V_JGB where V_JGB_JGBID= :pXSJGBID and V_JGB_QH=:pQH and V_JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)and V_JGB_HBID=:pHBID and V_JGB_ID=:pID ) ");

                    SQL.ParamByName("pID").Value = iID;
                    SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                    SQL.ParamByName("pQH").Value = QH;
                    SQL.ParamByName("pHBID").Value = sHBID;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pSTART").Value = sTART;
                    if (!sENDstr.Equals("")) SQL.ParamByName("pEND").Value = sEND; else SQL.ParamByName("pEND").Value = null;
                    SQL.ParamByName("pWHR").Value = tRYXX.XM;
                    SQL.ParamByName("pWHRID").Value = tRYXX.GH;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                }

                SQL.Clear();
                // Removes this batch's flag rows by iID. If an earlier statement throws, this
                // delete is skipped, and the caller's rollback discards the flag rows along with
                // everything else.
                SQL.Add(" delete from V_JGB where V_JGB_ID = :pID and V_JGB_JGBID = :pXSJGBID and V_JGB_QH = :pQH ");
                SQL.ParamByName("pID").Value = iID;
                SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                SQL.ParamByName("pQH").Value = QH;
                dberp.ExecSQL(SQL);
            }
        }

        /// <summary>
        /// 线缆销售价格目录明细（替换关系）
        /// </summary>
        /// <param name="dberp">TDatabase</param>
        /// <param name="SQL">SqlBuilder</param>
        /// <param name="sXSJGBID">String</param>
        /// <param name="QH">double</param>
        /// <param name="sJGBID">String</param>
        /// <param name="tRYXX">UserInfo</param>
        /// <param name="bWBKC">bool:是否包含外部捆绑组成的报价</param>
        public static void InsertSalesPriceDetailsByReturnRelation(TDatabase dberp, SqlBuilder SQL, string sXSJGBID, double QH, string sJGBID, UserInfo tRYXX, bool bWBKC)
        {
            SQL.Clear();
            SQL.Add(" select JGBML_KHID,JGBML_HBID,JGBML_QYRQ,JGBML_TYRQ from JGBML where JGBML_JGBID = :pXSJGBID and JGBML_QH = :pQH ");
            SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
            SQL.ParamByName("pQH").Value = QH;
            DataSet Data = dberp.OpenDataSet(SQL);
            if (Data.Tables[0].Rows.Count > 0)
            {
                // Batch id as in InsertSalesPriceDetails. Its flag rows share V_JGB with other
                // calls and are told apart by this id together with the list and period.
                int iID = CMISproDataBase.GetMaxXH("DBERP", "V_JGB", "V_JGB_ID", "") + 1;
                string sHBID = Data.Tables[0].Rows[0]["JGBML_HBID"].ToString().Trim();
                DateTime sTART = CMISproConvert.StrToDateTime(Data.Tables[0].Rows[0]["JGBML_QYRQ"].ToString().Trim());
                string sENDstr = Data.Tables[0].Rows[0]["JGBML_TYRQ"].ToString().Trim();
                DateTime sEND = CMISproConvert.StrToDateTime(Data.Tables[0].Rows[0]["JGBML_TYRQ"].ToString().Trim());

                // 检查捆绑组价格是否一致运算过程
                SQL.Clear();
                SQL.Add(" insert into V_JGB( V_JGB_ID,V_JGB_JGBID,V_JGB_HBID,V_JGB_QH,V_JGB_WLID ) ");
                SQL.Add(" select :pID as VID,:pXSJGBID as XSJGBID,:pHBID as JGB_HBID,:pQH as QH,JGB_WLID");
                SQL.Add(" from( ");
                SQL.Add(" select distinct(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS ");
                SQL.Add(" else CONVERT(float,1)end)as JGB_JG0 ");
                SQL.Add(" from XLXSJGBMX ");
                //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1 on XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                SQL.Add(" left join XLXSBJXDWL on XLXSJGBMX_XLXHID=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                SQL.Add(" left join XLXLB on XLXSJGBMX_XLXHID=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)");
                SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");
                SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ')");
                SQL.Add(" and isnull(WL_WLID,' ') <>  ' ' and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");
                // The same exclusion as in the other method: materials already in JGB for this
                // list, period and currency are neither flagged nor inserted.
                SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                SQL.Add(" )TempJGB where 1=1 ");
                SQL.Add(" group by JGB_WLID ");
                SQL.Add(" having count(distinct JGB_JG0)>1 ");

                SQL.ParamByName("pID").Value = iID;
                SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                SQL.ParamByName("pQH").Value = QH;
                SQL.ParamByName("pHBID").Value = sHBID;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(SQL);

                if (bWBKC)
                {
                    SQL.Clear();
                    SQL.Add(" insert into V_JGB( V_JGB_ID,V_JGB_JGBID,V_JGB_HBID,V_JGB_QH,V_JGB_WLID ) ");
                    SQL.Add(" select :pID as VID,:pXSJGBID as XSJGBID,:pHBID as JGB_HBID,:pQH as QH,JGB_WLID");
                    SQL.Add(" from( ");
                    SQL.Add(" select distinct(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                    SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS ");
                    SQL.Add(" else CONVERT(float,1)end)as JGB_JG0 ");
                    SQL.Add(" from XLXSJGBMX ");
                    //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                    SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2 on XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                    // The mapped pass links a source XLXHID to XLXSBJDXTHDZQD rows whose THHXHZF
                    // equals it, whose THLX is 'XHJQTH' and whose TYBZ is not 'Y' (a null counts
                    // as 'N'). Materials are then looked up under THQXHZF.
                    SQL.Add(" left join XLXSBJDXTHDZQD on XLXSBJDXTHDZQD_THHXHZF=XLXSJGBMX_XLXHID ");
                    SQL.Add(" and XLXSBJDXTHDZQD_THLX='XHJQTH' and isnull(XLXSBJDXTHDZQD_TYBZ,'N')<>'Y' ");
                    SQL.Add(" left join XLXSBJXDWL on XLXSBJDXTHDZQD_THQXHZF=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                    SQL.Add(" left join XLXLB on XLXSBJDXTHDZQD_THQXHZF=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                    SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)");
                    SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                    SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");
                    SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ')");
                    // Source rows without such a row are dropped, so this pass flags only
                    // conflicts among mapped matches.
                    SQL.Add(" and isnull(XLXSBJDXTHDZQD_THHXHZF,' ') <> ' ' ");
                    SQL.Add(" and isnull(WL_WLID,' ') <>  ' ' and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");
                    SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                    SQL.Add(" )TempJGB where 1=1 ");
                    SQL.Add(" group by JGB_WLID ");
                    SQL.Add(" having count(distinct JGB_JG0)>1 ");

                    SQL.ParamByName("pID").Value = iID;
                    SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                    SQL.ParamByName("pQH").Value = QH;
                    SQL.ParamByName("pHBID").Value = sHBID;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SQL);
                }

                // 插入报价单明细
                SQL.Clear();
                // Direct insert, identical to the one in InsertSalesPriceDetails. It skips
                // materials already in JGB or flagged by either pass of this batch.
                SQL.Add(" insert into JGB (JGB_JGBID,JGB_QH,JGB_WLID,JGB_HBID,JGB_START,JGB_END,");
                SQL.Add(" JGB_JLDW,JGB_HSXS,JGB_JG0,JGB_JZJG,JGB_WHRID,JGB_WHR,JGB_WHSJ)");
                SQL.Add(" select distinct :pXSJGBID as XSJGBID,:pQH as QH,");
                SQL.Add(" (case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                SQL.Add(" :pHBID as JGB_HBID,:pSTART as JGB_START,:pEND as JGB_END,WL_JLDW as JGB_JLDW,CONVERT(float,1)as JGB_HSXS,");
                SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JG0,");
                SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JZJG,");
                SQL.Add(" :pWHRID,:pWHR,:pWHSJ ");
                SQL.Add(" from XLXSJGBMX");
                //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX3 on XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                SQL.Add(" left join XLXSBJXDWL on XLXSJGBMX_XLXHID=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                SQL.Add(" left join XLXLB on XLXSJGBMX_XLXHID=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) ");
                SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");

                SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ') and isnull(WL_WLID,' ') <>  ' '  ");
                SQL.Add(" and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");

                SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                SQL.Add(" and not exists(select 1 from V_JGB where V_JGB_JGBID= :pXSJGBID and V_JGB_QH=:pQH and V_JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)and V_JGB_HBID=:pHBID and V_JGB_ID=:pID ) ");

                SQL.ParamByName("pID").Value = iID;
                SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                SQL.ParamByName("pQH").Value = QH;
                SQL.ParamByName("pHBID").Value = sHBID;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pSTART").Value = sTART;
                if (!sENDstr.Equals("")) SQL.ParamByName("pEND").Value = sEND; else SQL.ParamByName("pEND").Value = null;
                SQL.ParamByName("pWHR").Value = tRYXX.XM;
                SQL.ParamByName("pWHRID").Value = tRYXX.GH;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);

                // The mapped insert comes after the direct insert, so for a material reachable
                // both ways the direct price wins, as in the other method.
                if (bWBKC)
                {
                    SQL.Clear();
                    SQL.Add(" insert into JGB (JGB_JGBID,JGB_QH,JGB_WLID,JGB_HBID,JGB_START,JGB_END,");
                    SQL.Add(" JGB_JLDW,JGB_HSXS,JGB_JG0,JGB_JZJG,JGB_WHRID,JGB_WHR,JGB_WHSJ)");
                    SQL.Add(" select distinct :pXSJGBID as XSJGBID,:pQH as QH,");
                    SQL.Add(" (case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)as JGB_WLID,");
                    SQL.Add(" :pHBID as JGB_HBID,:pSTART as JGB_START,:pEND as JGB_END,WL_JLDW as JGB_JLDW,CONVERT(float,1)as JGB_HSXS,");
                    SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JG0,");
                    SQL.Add(" XLXSJGBMX_HSBJ/(case when isnull(TDA.JLDWTD_HSXS,0) <> 0 then TDA.JLDWTD_HSXS when isnull(TDB.JLDWTD_HSXS,0) <> 0 then TDB.JLDWTD_HSXS else CONVERT(float,1)end)as JGB_JZJG,");
                    SQL.Add(" :pWHRID,:pWHR,:pWHSJ ");
                    SQL.Add(" from XLXSJGBMX");
                    //可以包括替换，无需替换的话，XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGIDCH是和自己相连的
                    SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX4 on XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                    // Same XLXSBJDXTHDZQD filter as the mapped flag pass. Keep the two identical
                    // so the flagged materials are the ones this insert would produce.
                    SQL.Add(" left join XLXSBJDXTHDZQD on XLXSBJDXTHDZQD_THHXHZF=XLXSJGBMX_XLXHID ");
                    SQL.Add(" and XLXSBJDXTHDZQD_THLX='XHJQTH' and isnull(XLXSBJDXTHDZQD_TYBZ,'N')<>'Y' ");
                    SQL.Add(" left join XLXSBJXDWL on XLXSBJDXTHDZQD_THQXHZF=XLXSBJXDWL_XLXHID and XLXSJGBMX_DYDJID=XLXSBJXDWL_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXSBJXDWL_XLBZID and isnull(XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXSBJXDWL_XLGGID ");
                    SQL.Add(" left join XLXLB on XLXSBJDXTHDZQD_THQXHZF=XLXLB_XLXHID and XLXSJGBMX_DYDJID=XLXLB_DYDJID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID=XLXLB_XLBZID and isnull(XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID ");
                    SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) ");
                    SQL.Add(" left join JLDWTD TDA on TDA.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDA.JLDWTD_JLDW=WL_JLDW and TDA.JLDWTD_WLID=WL_WLID ");
                    SQL.Add(" left join JLDWTD TDB on TDB.JLDWTD_TDJLDW=XLXSJGBMX_JLDW and TDB.JLDWTD_JLDW=WL_JLDW and isnull(TDB.JLDWTD_WLID,' ') = ' ' ");

                    SQL.Add(" where 1=1 and XLXSJGBMX_JGBID= :pJGBID and(isnull(XLXLB_WLID,' ') <> ' ' or isnull(XLXSBJXDWL_WLID,' ') <> ' ') and isnull(WL_WLID,' ') <>  ' '  ");
                    SQL.Add(" and isnull(WL_TYBZ,'N')<>'Y' and NE(XLXSJGBMX_HSBJ,0) ");

                    SQL.Add(" and not exists(select 1 from JGB where JGB_JGBID= :pXSJGBID and JGB_QH=:pQH and JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<>' ' then XLXSBJXDWL_WLID else XLXLB_WLID end) and JGB_HBID=:pHBID )");
                    SQL.Add(" and not exists(select 1 from V_JGB where V_JGB_JGBID= :pXSJGBID and V_JGB_QH=:pQH and V_JGB_WLID=(case when isnull(XLXSBJXDWL_WLID,' ')<> ' ' then XLXSBJXDWL_WLID else XLXLB_WLID end)and V_JGB_HBID=:pHBID and V_JGB_ID=:pID ) ");

                    SQL.ParamByName("pID").Value = iID;
                    SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                    SQL.ParamByName("pQH").Value = QH;
                    SQL.ParamByName("pHBID").Value = sHBID;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pSTART").Value = sTART;
                    if (!sENDstr.Equals("")) SQL.ParamByName("pEND").Value = sEND; else SQL.ParamByName("pEND").Value = null;
                    SQL.ParamByName("pWHR").Value = tRYXX.XM;
                    SQL.ParamByName("pWHRID").Value = tRYXX.GH;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                }

                // Clears this batch's flag rows before the caller commits.
                SQL.Clear();
                SQL.Add(" delete from V_JGB where V_JGB_ID = :pID and V_JGB_JGBID = :pXSJGBID and V_JGB_QH = :pQH ");
                SQL.ParamByName("pID").Value = iID;
                SQL.ParamByName("pXSJGBID").Value = sXSJGBID;
                SQL.ParamByName("pQH").Value = QH;
                dberp.ExecSQL(SQL);
            }
        }

        /// <summary>
        /// Confirm handler. It checks the code and name, stopping with a message at the first empty
        /// one. Then, in one DBERP transaction, it creates the header if needed and copies the
        /// detail rows.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            if (this.PriceListCodeBox.Text.Trim().Equals(""))
            {
                this.ShowMessage("销售价格表编号不允许为空！");
            }
            else if (this.PriceListNameBox.Text.Trim().Equals(""))
            {
                this.ShowMessage("销售价格表名称不允许为空！");
            }
            else
            {
                // From the page parameters, JGBID is the source list whose XLXSJGBMX rows are
                // copied, YXQS is the start date and YXQZ is an optional end date.
                string MXBH = this.PageParam.GetRTrimString("MXBH");
                string JGBID = this.PageParam.GetRTrimString("JGBID");
                DateTime YXQS = CMISproConvert.StrToDateTime(this.PageParam.GetRTrimString("YXQS"));
                DateTime YXQZ;
                // Stays at default(DateTime) when YXQZ is empty. In that case the header insert
                // writes null instead, so this default is never stored.
                YXQZ = new DateTime();
                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("YXQZ"))) YXQZ = CMISproConvert.StrToDateTime(this.PageParam.GetRTrimString("YXQZ"));

                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                try
                {
                    // Everything from here to CommitTrans shares this transaction, which the date
                    // check and the catch block roll back.
                    dberp.BeginTrans();
                  
                    // Looked up by the session user id. Its XM and GH fill the maintainer columns
                    // of the JGB rows, while the JGBML header takes tSession values directly.
                    UserInfo RYXX = StaffDirectory.GetRYXXByGH(tSession.UserId);
                    //检查数据库是否存在该报价单
                    SQL.Clear();
                    // Existence test on the code typed in PriceListCodeBox and the numeric period.
                    SQL.Add(" select 1 from JGBML where JGBML_JGBID = :pJGBID and JGBML_QH = :pQH ");
                    SQL.ParamByName("pJGBID").Value = this.PriceListCodeBox.Text.Trim();
                    SQL.ParamByName("pQH").Value = this.PeriodBox.Value;
                    // A header is created only when none exists for this code and period. An
                    // existing header is kept as it is, and only its missing details are added.
                    if (dberp.OpenDataSet(SQL).Tables[0].Rows.Count == 0)
                    {
                        string OLDJGBID = "";
                        double OLDQH = 0.0;
                        SQL.Clear();
                        // Finds this customer's header that is active today: started on or before
                        // today and ending after yesterday, with a null end read as far in the
                        // future. The latest start comes first.
                        SQL.Add(" select JGBML_JGBID,JGBML_QH,JGBML_QYRQ from JGBML where isnull(JGBML_KHID, ' ') = :pKHID and JGBML_QYRQ <= :pQYRQ and isnull(JGBML_TYRQ ,convert(datetime,'2999-01-01 00:00:00')) > :pTYRQ order by JGBML_QYRQ desc ");
                        SQL.ParamByName("pKHID").Value = this.txtKHID.Text.Trim();
                        // Both dates are cut to midnight by formatting today as a short date
                        // string and parsing it back. So pTYRQ is the previous midnight: a header
                        // ending today qualifies, one ending yesterday does not.
                        SQL.ParamByName("pQYRQ").Value = CMISproConvert.StrToDateTime(DateTime.Now.ToShortDateString());
                        SQL.ParamByName("pTYRQ").Value = CMISproConvert.StrToDateTime(DateTime.Now.ToShortDateString()).AddDays(-1);
                        DataSet Data = dberp.OpenDataSet(SQL);
                        if (Data.Tables[0].Rows.Count > 0)
                        {
                            DateTime OLDQYRQ = CMISproConvert.StrToDateTime(Data.Tables[0].Rows[0]["JGBML_QYRQ"].ToString().Trim());
                            // A new list may not start before the current one started. The user
                            // sees the message, and the transaction is rolled back with nothing
                            // written.
                            if (OLDQYRQ > YXQS)
                            {
                                this.ShowMessage("价格表有效期始小于同客户销售价格表启用日期！");
                                dberp.RollbackTrans();
                                return;
                            }
                            OLDJGBID = Data.Tables[0].Rows[0]["JGBML_JGBID"].ToString().Trim();
                            OLDQH = CMISproConvert.StrToFloat(Data.Tables[0].Rows[0]["JGBML_QH"].ToString().Trim());
                        }
                        // Empty when no active header was found, in which case nothing is closed.
                        if (!OLDJGBID.Equals(""))
                        {
                            // The current header is closed one day before the new start and marked
                            // TYBZ 'Y', and its JGB rows get the same end date. Example: a new
                            // start on the 15th closes the old list on the 14th.
                            DateTime OLDTYRQ = YXQS.AddDays(-1);
                            SQL.Clear();
                            SQL.Add(" update JGBML set JGBML_TYRQ = :pTYRQ,JGBML_TYBZ = 'Y' where JGBML_JGBID =:pJGBID and JGBML_QH =:pQH ");
                            SQL.ParamByName("pTYRQ").Value = OLDTYRQ;
                            SQL.ParamByName("pJGBID").Value = OLDJGBID;
                            SQL.ParamByName("pQH").Value = OLDQH;
                            dberp.ExecSQL(SQL);
                            SQL.Clear();
                            SQL.Add(" update JGB set JGB_END = :pTYRQ where JGB_JGBID =:pJGBID and JGB_QH =:pQH ");
                            SQL.ParamByName("pTYRQ").Value = OLDTYRQ;
                            SQL.ParamByName("pJGBID").Value = OLDJGBID;
                            SQL.ParamByName("pQH").Value = OLDQH;
                            dberp.ExecSQL(SQL);
                        }

                        SQL.Clear();
                        // New header row: code, period, customer, name and currency from the form,
                        // maintainer from the session, start YXQS, and end YXQZ or null. The other
                        // five columns get fixed literal values.
                        SQL.Add(" insert into JGBML (JGBML_JGBID,JGBML_QH,JGBML_KHID,JGBML_JGBMC,JGBML_HBID,JGBML_WHRID,JGBML_WHR,JGBML_WHSJ,");
                        SQL.Add(" JGBML_TYBZ,JGBML_WFID,JGBML_WFINST,JGBML_WPID,JGBML_ZT,JGBML_QYRQ,JGBML_TYRQ)");
                        SQL.Add(" values (:JGBML_JGBID,:JGBML_QH,:JGBML_KHID,:JGBML_JGBMC,:JGBML_HBID,:JGBML_WHRID,:JGBML_WHR,:JGBML_WHSJ, ");
                        SQL.Add(" 'N',' ',0,'ZZZZ','F',:JGBML_QYRQ,:JGBML_TYRQ) ");
                        SQL.ParamByName("JGBML_JGBID").Value = this.PriceListCodeBox.Text.Trim();
                        // The period is stored as PeriodBox.Value, the same value every later
                        // query uses, not as the PeriodCodeBox text.
                        SQL.ParamByName("JGBML_QH").Value = this.PeriodBox.Value;
                        SQL.ParamByName("JGBML_KHID").Value = this.txtKHID.Text.Trim();
                        SQL.ParamByName("JGBML_JGBMC").Value = this.PriceListNameBox.Text.Trim();
                        SQL.ParamByName("JGBML_HBID").Value = CurrencyCombo.SelectedValue.Trim();
                        SQL.ParamByName("JGBML_WHRID").Value = tSession.UserId;
                        SQL.ParamByName("JGBML_WHR").Value = tSession.UserName;
                        SQL.ParamByName("JGBML_WHSJ").Value = DateTime.Now;
                        SQL.ParamByName("JGBML_QYRQ").Value = YXQS;
                        if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("YXQZ"))) SQL.ParamByName("JGBML_TYRQ").Value = YXQZ; else SQL.ParamByName("JGBML_TYRQ").Value = null;
                        dberp.ExecSQL(SQL);
                    }
                    
                    //是否需要转换捆绑组的价格
                    bool bWBKC = GetOption("BJU031").Equals("Y") && this.ReturnExchangeCheck.Checked;                    
                    
                    //是否启用线缆报价对线替换关系表组成的询价记录
                    bool bQYBJDXTH = XLBJDUtils.GetQuotationConfig(100860043).BidRoundingRule.Trim().Equals("Y");


                    // Both methods take the code and period from the form, so inside this same
                    // transaction they read either the header just inserted or the existing one.
                    if (bQYBJDXTH)
                        InsertSalesPriceDetailsByReturnRelation(dberp, SQL, this.PriceListCodeBox.Text.Trim(), this.PeriodBox.Value, JGBID, RYXX, bWBKC);
                    else
                        InsertSalesPriceDetails(dberp, SQL, this.PriceListCodeBox.Text.Trim(), this.PeriodBox.Value, JGBID, RYXX, bWBKC);   
                

                    // The commit comes before the success message and the close script, so the
                    // dialog closes only after the data is stored.
                    dberp.CommitTrans();
                    this.ShowMessage("同步成功！");
                    DialogOperationScript dos = new DialogOperationScript(this);
                    dos.CloseSelf();

                    dos.Execute();
                }
                catch (Exception ex)
                {
                    this.ShowMessage("同步失败！错误原因：" + ex);
                    dberp.RollbackTrans();
                }
            }
        }

        /// <summary>
        /// Cancel closes the window without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

        /// <summary>
        /// Loads the header for the entered code and current period. A match copies its currency,
        /// name and customer into the form, refreshes the customer name and locks those three
        /// boxes. No match unlocks them but leaves their earlier values in place.
        /// </summary>
        protected void OntxtJGBBM_Changed(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select JGBML_KHID,JGBML_HBID,JGBML_JGBMC from JGBML where JGBML_JGBID = :pJGBID and JGBML_QH = :pQH ");
            SQL.ParamByName("pJGBID").Value = this.PriceListCodeBox.Text.Trim();
            SQL.ParamByName("pQH").Value = this.PeriodBox.Value;
            DataSet Data = dberp.OpenDataSet(SQL);
            if (Data.Tables[0].Rows.Count > 0)
            {
                this.CurrencyCombo.SelectedValue = Data.Tables[0].Rows[0]["JGBML_HBID"].ToString().Trim();
                this.PriceListNameBox.Text = Data.Tables[0].Rows[0]["JGBML_JGBMC"].ToString().Trim();
                this.txtKHID.Text = Data.Tables[0].Rows[0]["JGBML_KHID"].ToString().Trim();

                // Called directly with null arguments to refresh CustomerNameBox from the customer
                // id just set.
                OntxtKHID_Changed(null, null);
                // Locking keeps an existing header's values from being edited. btnQR_Click inserts
                // a header only when none exists, so edits here would not be saved anyway.
                this.CurrencyCombo.Enabled = false;
                this.PriceListNameBox.Enabled = false;
                this.txtKHID.Enabled = false;
            }
            else
            {
                this.CurrencyCombo.Enabled = true;
                this.PriceListNameBox.Enabled = true;
                this.txtKHID.Enabled = true;
            }

        }

        /// <summary>
        /// Shows KH_MC for the entered customer id, or clears the name when no KH row matches.
        /// </summary>
        protected void OntxtKHID_Changed(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select KH_MC from KH where KH_KHID = :pKHID ");
            SQL.ParamByName("pKHID").Value = this.txtKHID.Text.Trim();
            DataSet Data = dberp.OpenDataSet(SQL);
            if (Data.Tables[0].Rows.Count > 0)
            {
                this.CustomerNameBox.Text = Data.Tables[0].Rows[0]["KH_MC"].ToString().Trim();
            }
            else
            {
                this.CustomerNameBox.Text = "";
            }
        }

        /// <summary>
        /// Period change handler. It copies the new value into PeriodCodeBox first, so the code
        /// lookup's :QH follows the period, then reloads the header exactly as OntxtJGBBM_Changed
        /// does. Example: PeriodBox 2 gives the text "2", and a code that exists only for period 1
        /// then unlocks the boxes.
        /// </summary>
        protected void OntxtQH_Changed(object sender, EventArgs e)
        {
            this.PeriodCodeBox.Text = this.PeriodBox.Value.ToString().Trim();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select JGBML_KHID,JGBML_HBID,JGBML_JGBMC from JGBML where JGBML_JGBID = :pJGBID and JGBML_QH = :pQH ");
            SQL.ParamByName("pJGBID").Value = this.PriceListCodeBox.Text.Trim();
            SQL.ParamByName("pQH").Value = this.PeriodBox.Value;
            DataSet Data = dberp.OpenDataSet(SQL);
            if (Data.Tables[0].Rows.Count > 0)
            {
                this.CurrencyCombo.SelectedValue = Data.Tables[0].Rows[0]["JGBML_HBID"].ToString().Trim();
                this.PriceListNameBox.Text = Data.Tables[0].Rows[0]["JGBML_JGBMC"].ToString().Trim();
                this.txtKHID.Text = Data.Tables[0].Rows[0]["JGBML_KHID"].ToString().Trim();

                OntxtKHID_Changed(null, null);
                this.CurrencyCombo.Enabled = false;
                this.PriceListNameBox.Enabled = false;
                this.txtKHID.Enabled = false;
            }
            else
            {
                this.CurrencyCombo.Enabled = true;
                this.PriceListNameBox.Enabled = true;
                this.txtKHID.Enabled = true;
            }
        }
    }
}

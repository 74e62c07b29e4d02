/*
 * Backs a small dialog that sets the copper (铜价) and aluminium (铝价) prices for one sales quote,
 * identified by the BJDID page parameter, and then recomputes that quote. On first load,
 * InitControl fills the fields from the quote row, the page parameters and the reference prices
 * for the chosen date. Changing the date refreshes those reference prices. On confirm, btnQR_Click
 * may first snapshot other material prices in one transaction. A second transaction then writes
 * the prices, runs the recalculation chain chosen by MXBH and the category settings, and may
 * rename the quote number in every related table. The result reaches the opening window through a
 * DialogOperationScript that sets a control, clicks a refresh button and closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_TLJInfo : SingleCardBase
    {
        /// <summary>
        /// Binds the page's entity to table XLXSBJD in the DBERP database, under the same UMID that
        /// Page_Load sets, with workflow and attachments switched off; the class adds nothing
        /// beyond what the attribute and EntityManager supply.
        /// </summary>
        [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
        public class TljQuoteEntity : EntityManager
        {
            public TljQuoteEntity()
                : base()
            {
            }
        }
        /// <summary>
        /// Handed to CurEntity in Page_Load; the handlers in this class read and write XLXSBJD
        /// through explicit SQL instead.
        /// </summary>
        private TljQuoteEntity entity = new TljQuoteEntity();
        /// <summary>
        /// Hides the base Master behind a typed view so that the Enable...Btn switches in Page_Load
        /// can be set without a cast each time; the cast throws if the page is hosted by another
        /// master type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        /// <summary>
        /// Runs on every request. The identity, entity and master settings are assigned before
        /// InitPage is called, while control values are filled only on the first request so that
        /// user edits survive postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //【1】设置本页初始信息
            UMID = 100860000;
            UMName = "线缆销售报价单";

            CurMaster = (MasterSingleCard)this.Master;         //设置当前MasterPage，在需要操作MasterPage中的控件时使用

            CurEntity = entity;   //设置当前表体对象,在使用CurMaster.SourceTable.SelectedValue时使用

            PageHeight = 200;
            PageWidth = 420;

            //【2】初始化MasterPage
            Master.EnableAttachBtn = false;
            // Every toolbar button of the single-card master is disabled, so the dialog's own
            // btnQR and btnQX buttons are the only actions left.
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            //MasterPage基础初始化
            InitPage();

            //【3】首次打开执行
            if (!Page.IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// The four reference fields hold looked-up prices and their maintenance times. They are
        /// disabled after the base state logic, so whatever that logic enables, the user can only
        /// copy these values through lblGetToday and cannot edit them.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            txtTodayTJ.Enabled = false;
            txtTodayLJ.Enabled = false;
            txtTJWHSJ.Enabled = false;
            txtLJWHSJ.Enabled = false;
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitControl()
        {
            // Defaults the price date to today in the server's short date format. The same text is
            // later passed to GetTLJByRQ, used as the :pBJRQ parameter and parsed by
            // StrToDateTime.
            datLJRQ.Text = System.DateTime.Now.ToShortDateString();

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            // Reads the date already stored for this quote's copper and aluminium prices.
            SQL.Clear();
            SQL.Add("select XLXSBJD_TLJTZRQ from XLXSBJD where XLXSBJD_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
            DataSet DS = DBERP.OpenDataSet(SQL);

            if (DS.Tables[0].Rows.Count > 0)
            {
                // A blank stored date keeps today's date and leaves the labels unchanged. A stored
                // date replaces it and switches the labels to the date-price wording, without the
                // comparison with today's prices that datLJRQ_TextChanged makes.
                if (!DS.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                {
                    datLJRQ.Text = DS.Tables[0].Rows[0][0].ToString().Trim();
                    lblTodayTJ.Text = "铜价：";
                    chkQTCLQZXJ.Text = "其他材料取日期价";
                    lblGetToday.Text = "取日期铜铝价";
                }
            }

            // All four price boxes share the precision set in XLBJDUtils.BJCLPriceDecimal.
            txtTJ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtLJ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtTodayTJ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtTodayLJ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            // The editable prices start from the TJ and LJ values passed in by the caller, not
            // from the reference prices looked up below.
            txtTJ.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("TJ"));
            txtLJ.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("LJ"));

            //显示今日铜铝价
            Dictionary<string, string> bjfl;
            // Looks up the reference copper and aluminium prices for the date, the quote category
            // and the tax flag (HSBZ "Y" gives true). A price string that cannot be converted
            // shows 0 through the fallback argument.
            bjfl = XLBJDInfo.GetTLJByRQ(datLJRQ.Text, PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("HSBZ").Equals("Y"));
            txtTodayTJ.Value = CMISproConvert.StrToFloat(bjfl["TJ"],0);
            txtTodayLJ.Value = CMISproConvert.StrToFloat(bjfl["LJ"],0);
            txtTJWHSJ.Text = bjfl["TJWHSJ"];
            txtLJWHSJ.Text = bjfl["LJWHSJ"];

            // The other-materials checkbox applies only to the JGE model. There it is shown, and
            // pre-checked when the category's XLXSBJFL_TLJTZGXQTCL is 'Y'. For any other MXBH it
            // is hidden and unchecked, so btnQR_Click skips the material price snapshot.
            if (PageParam.GetRTrimString("MXBH").Equals("JGE"))
            {
                // BJFLID is inlined into the SQL text with its single quotes doubled, so the value
                // stays inside the literal.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJFL where XLXSBJFL_TLJTZGXQTCL ='Y' and XLXSBJFL_BJFLID ='{0}'", PageParam.GetRTrimString("BJFLID").Replace("'", "''"))))
                {
                    chkQTCLQZXJ.Checked = true;
                }
                else
                    chkQTCLQZXJ.Checked = false;
                chkQTCLQZXJ.Visible = true;
            }
            else
            {
                chkQTCLQZXJ.Checked = false;
                chkQTCLQZXJ.Visible = false;
            }
            // Reads the lock flag, with a null column read as 'N'. The letters match what
            // btnQR_Click writes: 'Y' ticks both boxes, 'T' only copper, 'L' only aluminium, and
            // any other value leaves both boxes as they are.
            SQL.Clear();
            SQL.Add("select isnull(XLXSBJD_TLJZD,'N') as TLJZD from XLXSBJD where XLXSBJD_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
            DS = DBERP.OpenDataSet(SQL);

            if (DS.Tables[0].Rows.Count > 0)
            {
                string zdtlj = DS.Tables[0].Rows[0][0].ToString().Trim();
                if (zdtlj.Equals("Y"))
                {
                    chkZDTJ.Checked = true;
                    chkZDLJ.Checked = true;
                }
                else if (zdtlj.Equals("T"))
                {
                    chkZDTJ.Checked = true;
                }
                else if (zdtlj.Equals("L"))
                {
                    chkZDLJ.Checked = true;
                }
            }
        }




        /// <summary>
        /// 插入报价单物料行情表
        /// </summary>
        private void InsertXLXSBJDWLHQ(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sWLIDList)
        {
            // Upserts one XLXSBJDWLHQ row for quote sBJDID for each listed material, using the
            // generic price list (blank XLXSWLHQ_JGBID). For each material, the subquery takes the
            // row with the latest start date not after datLJRQ whose end date is on or after it or
            // open. A material with no such row still gets a row with both prices 0, through the
            // left join and isnull. Matched rows get new prices and maintainer fields; new rows
            // also get 0 in WSJGF and HSJGF.
            SQL.Clear();
            SQL.Add("merge into XLXSBJDWLHQ ");
            SQL.Add("using ");
            SQL.Add("( ");

            SQL.Add("select :pBJDID as BJDID,XLXSBJCLWL_WLID as WLID, ");
            SQL.Add("isnull(XLXSWLHQ_WSJG,0) as WSJG, ");
            SQL.Add("isnull(XLXSWLHQ_HSJG,0) as HSJG ");
            SQL.Add("from XLXSBJCLWL ");
            SQL.Add("left join ");
            SQL.Add(" (select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG");
            SQL.Add("   from XLXSWLHQ,");
            SQL.Add("   (");
            SQL.Add("    select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS");
            SQL.Add("     from XLXSWLHQ");
            SQL.Add("    where XLXSWLHQ_JGBID=' '");
            SQL.Add("      and XLXSWLHQ_YXQS<=:pBJRQ and(XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null)");
            SQL.Add("     group by XLXSWLHQ_WLID");
            SQL.Add("   ) a ");
            SQL.Add("  where XLXSWLHQ_JGBID=' ' ");
            SQL.Add("  and XLXSWLHQ_WLID=WLID ");
            SQL.Add("  and XLXSWLHQ_YXQS=maxYXQS ");
            SQL.Add(" ) c on XLXSWLHQ_WLID=XLXSBJCLWL_WLID ");
            // Restricts the source to the materials in the comma-separated list from GetWLIDList,
            // turned into a condition by GetWhereEqual.
            SQL.Add("where " + CMISproDataBase.GetWhereEqual("XLXSBJCLWL_WLID", sWLIDList));
            SQL.Add(") B on (XLXSBJDWLHQ_BJDID=B.BJDID and XLXSBJDWLHQ_WLID=B.WLID) ");
            
            SQL.Add("when matched then ");
            SQL.Add("update set XLXSBJDWLHQ_WSJG=B.WSJG,XLXSBJDWLHQ_HSJG=B.HSJG, ");
            SQL.Add("           XLXSBJDWLHQ_WHR=:pWHR,XLXSBJDWLHQ_WHRID=:pWHRID,XLXSBJDWLHQ_WHSJ=:pWHSJ ");
            
            SQL.Add("when not matched then ");
            SQL.Add("insert (XLXSBJDWLHQ_BJDID,XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_WSJG,XLXSBJDWLHQ_HSJG,XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_HSJGF,XLXSBJDWLHQ_WHR,XLXSBJDWLHQ_WHRID,XLXSBJDWLHQ_WHSJ) ");
            SQL.Add("values (B.BJDID,B.WLID,B.WSJG,B.HSJG,0,0,:pWHR,:pWHRID,:pWHSJ) ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            // The price date comes from the date box, the same text btnQR_Click passes to
            // GetWLIDList.
            SQL.ParamByName("pBJRQ").Value = datLJRQ.Text;
            SQL.ParamByName("pWHR").Value = tSession.UserName;
            SQL.ParamByName("pWHRID").Value = tSession.UserId;
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;

            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// Returns the comma-separated ids of the materials that btnQR_Click snapshots, or an empty
        /// string when none qualify. It considers only materials used by this quote's detail rows,
        /// and of those only the ones whose XLXSBJCL row has no XLXSBJCL_JGYBJCLID, so JGYBJCLXX
        /// comes back blank. Example: rows A01 with a blank JGYBJCLXX and A02 with 'C1|name' give
        /// "A01". A WLID listed under two categories is appended twice.
        /// </summary>
        private string GetWLIDList(TDatabase dberp, SqlBuilder SQL,string sBJDID,string sBJRQ)
        {
            string WLIDList = "";

            SQL.Clear();
            // Each price column falls back from the quote's own XLXSBJDWLHQ row to the generic
            // effective price (bjrwlhq) when the quote has no row. JGYBJCLXX is 'id|name' of the
            // linked category, or a single space when there is no link.
            SQL.Add("select XLXSBJCLWL_WLID,rtrim(isnull(WL_MC,' ')) || ' ' || rtrim(isnull(WL_GG,' ')) || ' ' || rtrim(isnull(WL_CL,' ')) as WLMC, ");
            SQL.Add("case when XLXSBJDWLHQ_WLID is null then bjrwlhq.WSJGF else XLXSBJDWLHQ_WSJGF end as WSJGF, ");
            SQL.Add("case when XLXSBJDWLHQ_WLID is null then bjrwlhq.CLJG else XLXSBJDWLHQ_WSJG end as WSJG, ");
            SQL.Add("a.XLXSBJCL_ZZSL, ");
            SQL.Add("case when XLXSBJDWLHQ_WLID is null then bjrwlhq.HSJGF else XLXSBJDWLHQ_HSJGF end as HSJGF, ");
            SQL.Add("case when XLXSBJDWLHQ_WLID is null then bjrwlhq.HSJG else XLXSBJDWLHQ_HSJG end as HSJG, ");
            SQL.Add(" case when isnull(a.XLXSBJCL_JGYBJCLID,' ') = ' ' then ' ' else  rtrim(a.XLXSBJCL_JGYBJCLID) ||'|'|| rtrim(b.XLXSBJCL_BJCLMC) end as JGYBJCLXX,");
            SQL.Add(" case when isnull(a.XLXSBJCL_JGYBJCLID,' ') = ' ' then 0.0 else  XLXSBJDCLHQ_WSJG end as JGYBJCLID_WSJG,");
            SQL.Add(" case when isnull(a.XLXSBJCL_JGYBJCLID,' ') = ' ' then 0.0 else  XLXSBJDCLHQ_HSJG end as JGYBJCLID_HSJG,");
            SQL.Add("XLXSBJDWLHQ_WHR,XLXSBJDWLHQ_WHRID,XLXSBJDWLHQ_WHSJ ");
            SQL.Add("from XLXSBJCLWL ");
            SQL.Add("left join XLXSBJCL a on a.XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
            SQL.Add("left join XLXSBJCL b on b.XLXSBJCL_BJCLID = a.XLXSBJCL_JGYBJCLID ");
            SQL.Add("left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=isnull( a.XLXSBJCL_JGYBJCLID, ' ')  ");
            SQL.Add("left join XLXSBJDWLHQ on XLXSBJDWLHQ_BJDID=:pBJDID and XLXSBJDWLHQ_WLID=XLXSBJCLWL_WLID ");
            SQL.Add("left join ");
            SQL.Add("( ");
            SQL.Add("select WLID,XLXSWLHQ_WSJG as CLJG,XLXSWLHQ_HSJG as HSJG, ");
            SQL.Add("       XLXSWLHQ_WSJGF as WSJGF,XLXSWLHQ_HSJGF as HSJGF ");
            SQL.Add("from XLXSWLHQ, ");
            SQL.Add("( ");
            SQL.Add("select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS ");
            SQL.Add("from XLXSWLHQ ");
            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
            SQL.Add("and XLXSWLHQ_YXQS<=:pBJRQ and(XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null) ");
            SQL.Add("group by XLXSWLHQ_WLID ");
            SQL.Add(") a ");
            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
            SQL.Add("and XLXSWLHQ_WLID=WLID ");
            SQL.Add("and XLXSWLHQ_YXQS=maxYXQS ");
            SQL.Add(") bjrwlhq on bjrwlhq.WLID=XLXSBJCLWL_WLID ");
            SQL.Add("left join WL on WL_WLID=XLXSBJCLWL_WLID ");
            SQL.Add("where 1 = 1 ");

            // The subquery maps each detail row's material list to material ids. XLJGCZBLM_CLQDL
            // holds a column label such as '第05列', and the CASE picks the matching
            // XLXSCLQDWL_WLID05; any other label yields a blank id.
            SQL.Add("  and XLXSBJCLWL_WLID in ");
            SQL.Add("  (");
            SQL.Add("    select distinct case XLJGCZBLM_CLQDL ");
            // Emits 80 WHEN branches, one for each numbered WLID column. The D2 format gives the
            // two-digit suffix, so i = 7 produces '第07列', mapped to XLXSCLQDWL_WLID07.
            for (int i = 1; i <= 80; i++)
                SQL.Add("when '" + string.Format("第{0:D2}列", i) + "' then XLXSCLQDWL_WLID" + string.Format("{0:D2}", i));
            SQL.Add("    else ' ' end as WLID ");
            SQL.Add("    from XLXSBJDMX");
            SQL.Add("    left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ')");
            SQL.Add("    left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID");
            SQL.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            SQL.Add("    left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH");
            // Restricts the ids to this quote's detail rows, non-blank column labels, list rows
            // with XLXSCLQD_WPID 'ZZZZ' and categories with XLXSBJCL_BJHQ '2'.
            SQL.Add("    where XLXSBJDMX_BJDID=:pBJDID");
            SQL.Add("      and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            SQL.Add("      and XLXSCLQD_WPID='ZZZZ'");
            SQL.Add("      and XLXSBJCL_BJHQ='2'");
            SQL.Add("  ) ");
            SQL.Add("order by XLXSBJCLWL_BJCLID,XLXSBJCLWL_WLID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pBJRQ").Value = sBJRQ;
            DataSet DS = dberp.OpenDataSet(SQL);

            if (DS.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    // Materials linked to another category through JGYBJCLID are left out of the
                    // list.
                    if(DS.Tables[0].Rows[i]["JGYBJCLXX"].ToString().Trim().Equals(""))
                        WLIDList += DS.Tables[0].Rows[i]["XLXSBJCLWL_WLID"].ToString().Trim() + ",";
                }
            }

            // Drops the comma added after the last id; with no qualifying rows the result is an
            // empty string.
            return WLIDList.TrimEnd(',');
        }

        /// <summary>
        /// 取当日铜铝价
        /// </summary>
        protected void lblGetToday_Click(object sender, EventArgs e)
        {
            // Copies the reference prices shown for the chosen date into the editable fields;
            // nothing is saved until confirm.
            txtTJ.Value = txtTodayTJ.Value;
            txtLJ.Value = txtTodayLJ.Value;
        }

        /// <summary>
        /// 确认事件
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // A price has to be non-zero only when its category id was passed in (TBJCLID for
            // copper, LBJCLID for aluminium). If both fail the message reads 铜价、铝价不允许为0！ and
            // nothing is written.
            string tjbjclid = PageParam.GetRTrimString("TBJCLID").Trim();
            string ljbjclid = PageParam.GetRTrimString("LBJCLID").Trim();

            string strMsg = "";
            if (!tjbjclid.Equals(""))
            {
                if (txtTJ.Value == 0)
                    strMsg += "铜价";
            }
            if (!ljbjclid.Equals(""))
            {
                if (txtLJ.Value == 0)
                {
                    if (!strMsg.Equals(""))
                        strMsg += "、";
                    strMsg += "铝价";
                }
            }
            if (!strMsg.Equals(""))
            {
                ShowMessage(strMsg + "不允许为0！");
                return;
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);


            // The optional material price snapshot runs in its own transaction, which commits
            // before the main update starts, so a later failure leaves these rows in place. A
            // failure here rolls back, shows the error and returns before the quote header is
            // touched.
            if (chkQTCLQZXJ.Checked)
            {
                try
                {
                    // InsertXLXSBJDCLHQ_WLHQ receives the TJ and LJ values the dialog was opened
                    // with, not the edited txtTJ and txtLJ. The edited prices reach the database
                    // only in the second transaction.
                    dberp.BeginTrans();
                    //增加报价单铜铝料行情
                    XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(dberp, SQL, PageParam.GetRTrimString("BJDHQLY")
                                                                , PageParam.GetRTrimString("BJDID")
                                                                , datLJRQ.Text
                                                                , (PageParam.GetRTrimString("HSBZ").Equals("Y"))
                                                                , tjbjclid
                                                                , ljbjclid
                                                                , CMISproConvert.StrToFloat(PageParam.GetRTrimString("TJ"))
                                                                , CMISproConvert.StrToFloat(PageParam.GetRTrimString("LJ"))
                                                                , tSession.UserName
                                                                , tSession.UserId
                                                                , PageParam.GetRTrimString("JGBID")
                                                                );
                    //增加报价单物料行情表
                    string WLIDList = GetWLIDList(dberp, SQL, PageParam.GetRTrimString("BJDID"), datLJRQ.Text);
                    // Both steps share this SqlBuilder and this transaction. The id list depends
                    // on the quote's detail rows and categories, and the upserted prices depend on
                    // datLJRQ.
                    InsertXLXSBJDWLHQ(dberp, SQL, PageParam.GetRTrimString("BJDID"), WLIDList);

                    dberp.CommitTrans();
                }
                catch (Exception e1)
                {
                    dberp.RollbackTrans();
                    ShowMessage(e1.Message);
                    return;
                }
            }

            // Collects text from the calculation routines through ref, so the catch block can show
            // it together with the exception message.
            string sMessage = "";
            try
            {
                dberp.BeginTrans();
                //报价报价单铜铝价
                string sZDTLJ = "N";
                // Packs the two lock boxes into one letter: 'Y' for both ticked, 'T' for copper
                // only, 'L' for aluminium only, 'N' for neither. InitControl decodes the same
                // letters.
                if (chkZDTJ.Checked && chkZDLJ.Checked)
                    sZDTLJ = "Y";
                else if (chkZDTJ.Checked)
                    sZDTLJ = "T";
                else if (chkZDLJ.Checked)
                    sZDTLJ = "L";

                SQL.Clear();
                SQL.Add("update XLXSBJD set XLXSBJD_TJ=:pTJ,XLXSBJD_LJ=:pLJ,XLXSBJD_TLJTZRQ=:pRQ,XLXSBJD_TLJZD=:pZDTLJ ");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pTJ").Value = txtTJ.Value;
                SQL.ParamByName("pLJ").Value = txtLJ.Value;
                SQL.ParamByName("pZDTLJ").Value = sZDTLJ;
                // A blank date is stored as null instead of being parsed.
                if(!datLJRQ.Text.Equals(""))
                    SQL.ParamByName("pRQ").Value = CMISproConvert.StrToDateTime(datLJRQ.Text);
                else
                    SQL.ParamByName("pRQ").Value = null;
                SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                dberp.ExecSQL(SQL);

                // With the other-materials box ticked, the quote's material prices are forced to
                // the values for datLJRQ before UpdateBJDHQByTLJ applies the edited copper and
                // aluminium prices.
                if (chkQTCLQZXJ.Checked)
                    //强制更新报价单行情价
                    XLBJDUtils.UpdateQuoteMaterialPrices(dberp, SQL,PageParam.GetRTrimString("BJDID"),PageParam.GetRTrimString("TBJCLID"),PageParam.GetRTrimString("LBJCLID"),datLJRQ.Text,tSession.UserId,tSession.UserName);

                //铜铝报价单行情价
                XLBJDUtils.UpdateBJDHQByTLJ(dberp, SQL,PageParam.GetRTrimString("BJDID"),PageParam.GetRTrimString("TBJCLID"),PageParam.GetRTrimString("LBJCLID"),txtTJ.Value,txtLJ.Value,(PageParam.GetRTrimString("HSBZ").Equals("Y")),tSession.UserId,tSession.UserName);

                // Holds the success message chosen by the branch below, shown in the opening
                // window after commit.
                string sMsg = "";
                // The JGE model, and the JGB model when JGBTJYS is '3', take the full
                // recalculation. Every other case recomputes material costs and then the formula
                // fields step by step.
                if (PageParam.GetRTrimString("MXBH").Equals("JGE") || (PageParam.GetRTrimString("MXBH").Equals("JGB") && PageParam.GetRTrimString("JGBTJYS").Equals("3")))
                {
                    //重新计算
                    XLBJDCalcUtils.CalcAfterBJDHQChange(dberp, SQL, PageParam.GetRTrimString("BJDID"), 1
                        , this.GetOption("BJU002"), this.GetOption("BJU003"), this.GetOption("BJU018"), this.tSession.UserId, this.tSession.UserName
                        , CalcAction.ReCalc, ref sMessage, this.datLJRQ.Text, chkQTCLQZXJ.Checked);
                    sMsg = "已重新完成报价计算！";
                }
                else
                {
                    //重新计算
                    XLBJDCalcUtils.CalcBJDHQCLCB(dberp, SQL, PageParam.GetRTrimString("BJDID"), 1
                               , PageParam.GetRTrimString("HSBZ").Equals("Y")
                               , PageParam.GetRTrimString("JGBID")
                               , PageParam.GetRTrimString("JGBIDS")
                               , PageParam.GetRTrimString("JSBLFS")
                               , this.GetOption("BJU002"), this.GetOption("BJU003"), this.GetOption("BJU018"), this.tSession.UserId, this.tSession.UserName
                               , ref sMessage);

                    // The category-driven path runs only when the price record's ReferenceSource
                    // is 'A' and the category's XLXSBJFL_ABJDHQJSBJ is 'Y'; otherwise the
                    // page-parameter path in the else branch runs.
                    string bjfljj = XLBJDUtils.GetPriceRecordById(PageParam.GetRTrimString("JGBID")).ReferenceSource;
                    string tzchqbj = XLBJDUtils.GetBJFLXX(PageParam.GetRTrimString("BJFLID")).XLXSBJFL_ABJDHQJSBJ;
                    //如果是基于概算的报价单，会针对概算报价单的每种材料类型进行计算赋值
                    if (tzchqbj== "Y" && bjfljj == "A")
                    {
                        //计算采材成本、金价依赖
                        string bjdid = PageParam.GetRTrimString("BJDID");//报价单

                        // Reloads the quote header together with its price table and category, so
                        // the following steps use stored settings rather than page parameters.
                        SQL.Clear();
                        SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS, ");
                        SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
                        SQL.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,");
                        SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
                        SQL.Add(" from XLXSBJD ");
                        SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");//关联价格表
                        SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");//关联报价类
                        SQL.Add(" where XLXSBJD_BJDID=:pBJDID");//报价单
                        SQL.ParamByName("pBJDID").Value = bjdid;
                        DataSet ds1 = dberp.OpenDataSet(SQL);

                        if (ds1.Tables[0].Rows.Count == 0)
                        {
                            return;//报价单为空，则退出
                        }
                        // Decimal places come from option BJU002, 5 when it is unset, clamped to
                        // 0..8: "12" gives 8 and "-1" gives 0. Only UpdateBJDMX gets the clamped
                        // number; the formula updates below receive the raw option text.
                        int ndec;
                        string sDecimal = GetOption("BJU002");
                        if (string.IsNullOrEmpty(sDecimal))
                            ndec = 5;
                        else
                            ndec = CMISproConvert.StrToInt(sDecimal);
                        if (ndec < 0) ndec = 0;
                        if (ndec > 8) ndec = 8;

                        // JZBJHS 'Y' becomes true for InsertCLCBandJJYZ; any other value,
                        // including null, gives false.
                        bool bJZBJHS = (ds1.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y"));

                        string sBJRQ = ds1.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();

                        string sJGBID = ds1.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();

                        string sBJFLID = ds1.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();

                        string sBJJCLLX = ds1.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                        string sLJJCLLX = ds1.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                        string sCPBJMRXSWS = ds1.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();

                        string sZDXJGS = ds1.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                        string sJSJGS = ds1.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();

                        // The material cost and price dependency rows are inserted before
                        // UpdateBJDMX refreshes the detail lines.
                        XLBJDInfo.InsertCLCBandJJYZ(dberp, SQL, TControlState.Edit, bjdid, sJGBID, sBJRQ, this.tSession.UserId, this.tSession.UserName, this.GetOption("BJU003"), bJZBJHS);
                        // 更新报价单明细行情价、采材成本、材料最终计算反算
                        XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, bjdid, ndec, sBJJCLLX, sLJJCLLX, sCPBJMRXSWS, "", 1);

                        // ZDXJGS is recomputed when it mentions CLCB, JGBJJ, JGBBJ or CPBJ. JSJGS
                        // is recomputed when it mentions any of these or when ZDXJGS was just
                        // updated. Example: a ZDXJGS of "CPBJ*1.1" with an empty JSJGS runs both
                        // updates.
                        bool bZDXJ = false;
                        if (sZDXJGS.Contains("CLCB") || sZDXJGS.Contains("JGBJJ") || sZDXJGS.Contains("JGBBJ") || sZDXJGS.Contains("CPBJ"))
                        {
                            XLBJDUtils.UpdateZDXJGS(dberp, SQL, bjdid, sBJFLID, sDecimal, "", 1);
                            bZDXJ = true;
                        }
                        if (sJSJGS.Contains("CLCB") || sJSJGS.Contains("JGBJJ") || sJSJGS.Contains("JGBBJ") || sJSJGS.Contains("CPBJ") || bZDXJ)
                        {
                            //计算价格示范
                            XLBJDUtils.UpdateJSJGS(dberp, SQL, bjdid, sBJFLID, sDecimal, "", 1);
                        }
                    }
                    else
                    {
                        //更新临时价格依赖
                        XLBJD_CLHQTZList.UpdateLJJCL(dberp, SQL, PageParam.GetRTrimString("BJDID")
                                                                , PageParam.GetRTrimString("JCLLX")
                                                                , PageParam.GetRTrimString("LJJCLLX")
                                                                , PageParam.GetRTrimString("CPBJMRXSWS")
                                                                , GetOption("BJU002"));
                        //更新被连接的价格材料类型
                        XLBJD_CLHQTZList.UpdateBJLJJCL(dberp, SQL, PageParam.GetRTrimString("BJDID")
                                                               , PageParam.GetRTrimString("BJLJJCLLX"));

                        //更新直接输出和计算公式项金额

                        SQL.Clear();
                        // In this path only CPBJ in the formulas triggers a recomputation, with
                        // the same rule that a ZDXJGS update forces the JSJGS one; a missing
                        // category row skips both.
                        SQL.Add("select XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
                        SQL.ParamByName("pBJFLID").Value = PageParam.GetRTrimString("BJFLID");
                        DataSet jgsDS = dberp.OpenDataSet(SQL);

                        if (jgsDS.Tables[0].Rows.Count > 0)
                        {
                            bool bZDXJ = false;
                            if (jgsDS.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim().Contains("CPBJ"))
                            {
                                XLBJDUtils.UpdateZDXJGS(dberp, SQL, PageParam.GetRTrimString("BJDID"), PageParam.GetRTrimString("BJFLID"), GetOption("BJU002"),"", 1);
                                bZDXJ = true;
                            }
                            if (jgsDS.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim().Contains("CPBJ") || bZDXJ)
                            {
                                //计算价格示范
                                XLBJDUtils.UpdateJSJGS(dberp, SQL, PageParam.GetRTrimString("BJDID"), PageParam.GetRTrimString("BJFLID"), GetOption("BJU002"),"", 1);
                            }
                        }
                    }
                    
                    //修改报价单表加工费text字段
                    XLBJDUtils.UpdateXLXSBJD(dberp, SQL, PageParam.GetRTrimString("BJDID")
                                                       , PageParam.GetRTrimString("JCLLX")
                                                       , PageParam.GetRTrimString("LJJCLLX")
                                                       , PageParam.GetRTrimString("ZDXJJCLLX")
                                                       , PageParam.GetRTrimString("JYF")
                                                       , PageParam.GetRTrimString("YSJDID")
                                                       , PageParam.GetRTrimString("GYSID")
                                                       , PageParam.GetRTrimString("YFWLID")
                                                       , PageParam.GetRTrimString("BJHYF"));
                    
                    // UpdateXLXSBJD above runs after either inner path, but not after the JGE/JGB
                    // full recalculation.
                    sMsg = "已重新完成报价单行情料价计算！";
                }

                //报价单号命名
                string sNewBJDID_TZM = string.Empty;
                // Renaming happens only when the numbering rule list for this page's UMID contains
                // TJ.
                string TZMBMB=XLBJDUtils.GetBMYSLIST(UMID);
                if (TZMBMB.Contains("TJ"))
                {
                    //按铜铝价中的铜价*10命名
                    double Temp = NumberUtils.RoundX(txtTJ.Value, 1) * 10;
                    // The new number keeps all but the last three characters of the old one and
                    // appends BuildTallyCode of the copper price, rounded by RoundX to one place
                    // and multiplied by 10, so 68.3 gives 683. The result is cut to 20 characters.
                    // An id shorter than three characters makes Substring throw, and the catch
                    // block then rolls everything back.
                    string strbjdid = PageParam.GetRTrimString("BJDID");
                    sNewBJDID_TZM = strbjdid.Substring(0, strbjdid.Length - 3) + XLBJDUtils.BuildTallyCode(Temp);
                    if (sNewBJDID_TZM.Length > 20)
                        sNewBJDID_TZM = sNewBJDID_TZM.Substring(0, 20);

                    // These renames run in the same transaction, one call per table (each call
                    // takes the request's DBERP database). Every table keyed by the quote number is moved
                    // from the old value to the new one, so that the detail rows still match the
                    // header.
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJD", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDMX", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDYZZ0", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDMXFD", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDMXZP", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDCLCB", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDJJYZ", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDCLHQ", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDWLHQ", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDBDMX", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLWBBJDML", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLWBBJDLM", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLWBBJDNR", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLWBBJDMX", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDYZZC", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJZDCZ", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJKZXX", sNewBJDID_TZM, strbjdid);
                    //柜预价单
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJDGYJD", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJYLZD", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJFKCFMX", sNewBJDID_TZM, strbjdid);
                    //材料预警
                    XLBJDInfo.UpdateSQL_BJDID("BJDCLYLBL", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("CLYLZDFP", sNewBJDID_TZM, strbjdid);
                    //AI卷线关系
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJAIWDJXRW", sNewBJDID_TZM, strbjdid);
                    XLBJDInfo.UpdateSQL_BJDID("XLXSBJAIWD", sNewBJDID_TZM, strbjdid);
                }
                // All price and cost updates and the renames are committed together here.
                dberp.CommitTrans();

                // After the commit the opening window receives the new quote number, empty when no
                // rename ran, in the control named by txtNEWBJDID. Its btnRefreshCLHQTZ button is
                // then clicked, the message is shown and the dialog closes. Execute is called
                // last, after all these steps are set.
                DialogOperationScript dialogOperateScript = new DialogOperationScript(this);
                dialogOperateScript.SetOwnerControlValue(this.PageParam.GetRTrimString("txtNEWBJDID"), sNewBJDID_TZM);
                dialogOperateScript.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshCLHQTZ"));
                dialogOperateScript.ShowMessage(sMsg);
                dialogOperateScript.CloseSelf();
                dialogOperateScript.Execute();
            }
            catch (Exception e1)
            {
                // An error in any step of the main transaction, the calculations included, rolls
                // back the header update, the price changes and the renames together. sMessage
                // adds whatever the calculation routines reported before the error.
                ShowMessage(sMessage + " " + e1.Message);
                dberp.RollbackTrans();
            }
        }

        //取消事件
        protected void btnQX_Click(object sender, EventArgs e)
        {
           // Closes without saving.
           CloseWindow();
        }
        /// <summary>
        /// Runs when the date box changes. It reloads the reference prices for the new date and
        /// compares them with today's to choose the label wording.
        /// </summary>
        protected void datLJRQ_TextChanged(object sender, EventArgs e)
        {

            //显示报价日期铜铝价
            Dictionary<string, string> bjfl;
            bjfl = XLBJDInfo.GetTLJByRQ(datLJRQ.Text, PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("HSBZ").Equals("Y"));
            txtTodayTJ.Value = CMISproConvert.StrToFloat(bjfl["TJ"], 0);
            txtTodayLJ.Value = CMISproConvert.StrToFloat(bjfl["LJ"], 0);
            txtTJWHSJ.Text = bjfl["TJWHSJ"];
            txtLJWHSJ.Text = bjfl["LJWHSJ"];


            //获取当前铜铝价
            Dictionary<string, string> tljNow;
            tljNow = XLBJDInfo.GetTLJByRQ(System.DateTime.Now.ToShortDateString(), PageParam.GetRTrimString("BJFLID"), PageParam.GetRTrimString("HSBZ").Equals("Y"));
            // The comparison is made on the returned strings, so the 'latest' wording appears only
            // when both prices match today's text. For example, a date whose copper price equals
            // today's but whose aluminium price differs gets the date wording.
            if (tljNow["TJ"].Equals(bjfl["TJ"]) && tljNow["LJ"].Equals(bjfl["LJ"]))
            {
                lblTodayTJ.Text = "【最新】铜价：";
                chkQTCLQZXJ.Text = "其他材料取最新价";
                lblGetToday.Text = "取最新铜铝价";
            }
            else
            {
                lblTodayTJ.Text = "铜价：";
                chkQTCLQZXJ.Text = "其他材料取日期价";
                lblGetToday.Text = "取日期铜铝价";
            }


        
        }
    }
}

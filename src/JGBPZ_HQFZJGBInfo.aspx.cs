/*
 * Derives a new price table from one row of a price catalog configuration, working as a small
 * dialog that takes every input from PageParam except the name typed into txtJGBMC. Page_Load sets
 * up the base page and switches off all the master toolbar buttons, so the page's own confirm and
 * cancel buttons are the only actions. btnQR_Click chooses one of two paths by whether a JGBID was
 * passed in. If none was passed, it creates a fresh table and links it to the configuration row.
 * If one was passed, it asks a Yes/No question over a round trip, then creates a new table and
 * moves the old table's links, mappings and references onto it. Both paths run in one transaction,
 * and both end by flagging the XLXSJGB cache, clicking the opener's refresh button and closing the
 * dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Printing;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Data;
using BraraRia.N_MODEL.Page;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Drawing.Imaging;

//线缆报价价格表派生
namespace BraraRia.CableSalesQuote
{
    public partial class JGBPZ_HQFZJGBInfo : SingleCardBase
    {
        /// <summary>
        /// Config entity handed to the base page through CurEntity in Page_Load; this page never
        /// reads or fills it directly.
        /// </summary>
        PriceCatalogConfig entity = new PriceCatalogConfig();

        /// <summary>
        /// Hides the base Master property with one cast to MasterSingleCard, so that Page_Load can
        /// reach the Enable*Btn flags without casting each time.
        /// </summary>
        new public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// Runs on every request, postbacks included, so the base settings and button states are
        /// applied again before any click handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860036;
            UMName = "线缆销售报价价格目录配置";
            // The typed master and the config entity are handed to the base class before InitPage
            // runs below, so InitPage sees them.
            CurMaster = Master;
            CurEntity = entity;

            //调整到适合的尺寸
            PageHeight = 180;
            PageWidth = 420;

            //初始化按钮
            Master.EnableAttachBtn = false;
            // All nine toolbar buttons of the master are turned off; saving happens only through
            // btnQR_Click, and closing only through btnQX_Click or the script at the end of that
            // handler.
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Called last, after the identifiers, the size and the button flags above have been
            // set.
            InitPage();
        }

        /// <summary>
        /// Both paths build every statement on one shared SqlBuilder, calling Clear and then
        /// setting parameters by name before each ExecSQL. A path's statements form a single
        /// transaction: an exception shows its message and rolls back, and the code after the
        /// branches still runs.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name stops the handler here, before any database object
            // is created and without closing the dialog.
            if (txtJGBMC.Text.Trim().Equals(""))
            {
                ShowMessage("价格表名称--不允许为空！");
                return;
            }
            // Every statement below runs on this DBERP connection, inside whichever transaction
            // the chosen path opens.
            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);

            // An empty JGBID selects the path that derives a new table; a non-empty JGBID selects
            // the replace path. JGBMC appears only in the confirmation text.
            string JGBID = PageParam.GetRTrimString("JGBID");
            string JGBMC = PageParam.GetRTrimString("JGBMC");
            if (JGBID.Equals(""))
            {
                //新派生
                try
                {
                    DB.BeginTrans();
                    string NEWJGCIDS = "";
                    // Only when CPMLLX is "Y" are the linked table IDs worked out; in any other
                    // case NEWJGCIDS stays an empty string and is stored as such.
                    if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))
                    {
                        string mMessage = "";
                        NEWJGCIDS = PriceTableConfig.GetJGCIDS(DB, SQL, PageParam.GetRTrimString("JGBPZDH"), PageParam.GetRTrimString("CLHQZH"), PageParam.GetRTrimString("CPMLIDS"), PageParam.GetRTrimString("BJCLIDS"), ref mMessage);
                        // A non-empty message from GetJGCIDS ends the transaction with a commit,
                        // not a rollback, and returns before the cache notice and the dialog
                        // close, so the dialog stays open showing the message.
                        if (!mMessage.Equals(""))
                        {
                            ShowMessage(mMessage);
                            DB.CommitTrans();
                            return;
                        }
                    }

                    // The one new ID is written into the configuration row, the header, the
                    // mapping rows and the seeded cost rows below.
                    string mJGBID = JGBMLInfo.NextPriceTableId();
                    //要更新的价格表目录信息
                    SQL.Clear();
                    // Points the configuration row, matched on configuration number JGBPZDH plus
                    // group CLHQZH, at the new table ID and the typed name.
                    SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=:pJGBID,XLXSJGBPZJGB_JGBMC=:pJGBMC where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_CLHQZH=:pCLHQZH");
                    SQL.ParamByName("pJGBID").Value = mJGBID;
                    SQL.ParamByName("pJGBMC").Value = txtJGBMC.Text.Trim();
                    SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                    SQL.ParamByName("pCLHQZH").Value = PageParam.GetRTrimString("CLHQZH");
                    DB.ExecSQL(SQL);

                    //要新增的价格表
                    SQL.Clear();
                    // Header row of the new table. YXQS gets today's date as a short date string,
                    // while WHSJ gets the full current time.
                    SQL.Add("insert into XLXSJGB(XLXSJGB_MXBH,XLXSJGB_JGBID,XLXSJGB_JGBMC,XLXSJGB_YXQS,XLXSJGB_TJYS,XLXSJGB_JJLY,XLXSJGB_BJLY,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ,XLXSJGB_JGCIDS,XLXSJGB_CPMLID) ");
                    SQL.Add("values(:XLXSJGB_MXBH,:XLXSJGB_JGBID,:XLXSJGB_JGBMC,:XLXSJGB_YXQS,:XLXSJGB_TJYS,:XLXSJGB_JJLY,:XLXSJGB_BJLY,:XLXSJGB_WHRID,:XLXSJGB_WHR,:XLXSJGB_WHSJ,:XLXSJGB_JGCIDS,:XLXSJGB_CPMLID)");
                    SQL.ParamByName("XLXSJGB_MXBH").Value = PageParam.GetRTrimString("MXBH");
                    SQL.ParamByName("XLXSJGB_JGBID").Value = mJGBID;
                    SQL.ParamByName("XLXSJGB_JGBMC").Value = txtJGBMC.Text.Trim();
                    SQL.ParamByName("XLXSJGB_YXQS").Value = System.DateTime.Now.ToShortDateString();
                    // BJLY is "C" for a catalog-based derive (CPMLLX "Y") and "J" otherwise; the
                    // replace path below always writes "J".
                    if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))
                    {
                        SQL.ParamByName("XLXSJGB_BJLY").Value = "C";
                    }
                    else
                    {
                        SQL.ParamByName("XLXSJGB_BJLY").Value = "J";
                    }
                    SQL.ParamByName("XLXSJGB_TJYS").Value = PageParam.GetRTrimString("TJYS");
                    // JJLY is not passed in but derived from the TJYS parameter through
                    // PriceTableConfig.GetJJLY.
                    SQL.ParamByName("XLXSJGB_JJLY").Value = PriceTableConfig.GetJJLY(PageParam.GetRTrimString("TJYS"));
                    SQL.ParamByName("XLXSJGB_WHRID").Value = tSession.UserId;
                    SQL.ParamByName("XLXSJGB_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSJGB_WHSJ").Value = System.DateTime.Now;
                    SQL.ParamByName("XLXSJGB_JGCIDS").Value = NEWJGCIDS;
                    SQL.ParamByName("XLXSJGB_CPMLID").Value = PageParam.GetRTrimString("CPMLID");
                    DB.ExecSQL(SQL);

                    //添加成本=>报价产品金额对应数据
                    SQL.Clear();
                    // Copies the range mappings into the new table. Each configuration mapping row
                    // for this JGBPZDH and CLHQZH is joined to XLXSCLHQFD on both BJCLID and
                    // CLHQDH, and every matching pair yields one row stamped with the new ID, MXBH
                    // and the current user. With no match, nothing is inserted and no error is
                    // raised.
                    SQL.Add("insert into XLXSJGBCLHQFD(XLXSJGBCLHQFD_MXBH,XLXSJGBCLHQFD_JGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,XLXSJGBCLHQFD_WHRID,XLXSJGBCLHQFD_WHR,XLXSJGBCLHQFD_WHSJ) ");
                    SQL.Add("select :pMXBH,:pJGBID,XLXSCLHQFD_BJCLID,XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ,:pWHRID,:pWHR,:pWHSJ");
                    SQL.Add(" from XLXSJGBPZCLHQFD,XLXSCLHQFD");
                    SQL.Add(" where XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                    SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH=:pCLHQZH");
                    SQL.Add("   and XLXSCLHQFD_BJCLID=XLXSJGBPZCLHQFD_BJCLID");
                    SQL.Add("   and XLXSCLHQFD_CLHQDH=XLXSJGBPZCLHQFD_CLHQDH");
                    SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    SQL.ParamByName("pJGBID").Value = mJGBID;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                    SQL.ParamByName("pCLHQZH").Value = PageParam.GetRTrimString("CLHQZH");
                    DB.ExecSQL(SQL);

                    //派生报价或者基价价格表时，若不存在当前主物料产品的报价成本，则数据取【ZZZZZZZZ】的来添加
                    if (PageParam.GetRTrimString("MXBH").Equals("JGB")
                        || PageParam.GetRTrimString("MXBH").Equals("JGC"))
                    {
                        SQL.Clear();
                        // Seeds one cost row per XLXSBJCL item that has a non-blank name and a
                        // TYBZ other than "Y". For each item it takes the ZZZZZZZZ row with no
                        // YXQZ and the latest YXQS not after today. For example, with open rows
                        // starting in January and March and today in May, the March prices are
                        // copied. An item with no such row gets 0.0 for both prices. Both validity
                        // dates are set to 1900-01-01. Two open rows sharing the same latest YXQS
                        // would both be joined, so the item would get two rows.
                        SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ) ");
                        SQL.Add("select :pJGBID as JGBID,XLXSBJCL_BJCLID as BJCLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                        SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                        SQL.Add("from XLXSBJCL left join ");
                        SQL.Add("(");
                        SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJG as HSJG,XLXSCLHQ_WSJG as CLJG ");
                        SQL.Add("from XLXSCLHQ, ");
                        SQL.Add("(");
                        SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
                        SQL.Add("from XLXSCLHQ ");
                        SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                        SQL.Add("and XLXSCLHQ_YXQS<=:pYXQS ");
                        SQL.Add("and XLXSCLHQ_YXQZ is null ");
                        SQL.Add("group by XLXSCLHQ_BJCLID ");
                        SQL.Add(") a ");
                        SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                        SQL.Add("and XLXSCLHQ_BJCLID=BJCLID ");
                        SQL.Add("and XLXSCLHQ_YXQS=maxYXQS ");
                        SQL.Add(") b on BJCLID=XLXSBJCL_BJCLID ");
                        SQL.Add("where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                        // Skips an item that already has a 1900-01-01 row under the new ID, so the
                        // seed adds nothing for an item that is already present.
                        SQL.Add("and not exists (select 1 from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID and XLXSCLHQ_YXQS='1900-01-01 00:00:00.000') ");
                        SQL.ParamByName("pJGBID").Value = mJGBID;
                        SQL.ParamByName("pWHRID").Value = tSession.UserId;
                        SQL.ParamByName("pWHR").Value = tSession.UserName;
                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        SQL.ParamByName("pYXQS").Value = System.DateTime.Now.ToShortDateString();
                        DB.ExecSQL(SQL);

                        // Goods prices are seeded only when XLBJDUtils.HasOrgGoodsPrice returns
                        // true for the new ID.
                        if (XLBJDUtils.HasOrgGoodsPrice(mJGBID))
                        {
                            SQL.Clear();
                            // Same pattern as the cost seed, but per goods ID of XLXSBJCLWL, and
                            // only for goods whose item has BJHQ "2". The source rows are those
                            // whose JGBID is a single space, taking the open row with the latest
                            // YXQS not after today, and 0.0 when there is none.
                            SQL.Add("insert into XLXSWLHQ(XLXSWLHQ_JGBID,XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG,XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,XLXSWLHQ_BZ,XLXSWLHQ_WHRID,XLXSWLHQ_WHR,XLXSWLHQ_WHSJ) ");
                            SQL.Add("select :pJGBID as JGBID,XLXSBJCLWL_WLID as WLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                            SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                            SQL.Add("from XLXSBJCLWL left join ");
                            SQL.Add("(");
                            SQL.Add("select XLXSWLHQ_WLID as WLID,XLXSWLHQ_HSJG as HSJG,XLXSWLHQ_WSJG as CLJG ");
                            SQL.Add("from XLXSWLHQ, ");
                            SQL.Add("(");
                            SQL.Add("select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS ");
                            SQL.Add("from XLXSWLHQ ");
                            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
                            SQL.Add("and XLXSWLHQ_YXQS<=:pYXQS ");
                            SQL.Add("and XLXSWLHQ_YXQZ is null ");
                            SQL.Add("group by XLXSWLHQ_WLID ");
                            SQL.Add(") a ");
                            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
                            SQL.Add("and XLXSWLHQ_WLID=WLID ");
                            SQL.Add("and XLXSWLHQ_YXQS=maxYXQS ");
                            SQL.Add(") b on WLID=XLXSBJCLWL_WLID ");
                            SQL.Add("where exists(select 1 from XLXSBJCL where XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID and XLXSBJCL_BJHQ='2') ");
                            SQL.Add("and not exists (select 1 from XLXSWLHQ where XLXSWLHQ_JGBID=:pJGBID and XLXSWLHQ_WLID=XLXSBJCLWL_WLID and XLXSWLHQ_YXQS='1900-01-01 00:00:00.000') ");
                            SQL.ParamByName("pJGBID").Value = mJGBID;
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                            SQL.ParamByName("pYXQS").Value = System.DateTime.Now.ToShortDateString();
                            DB.ExecSQL(SQL);
                        }
                    }

                    // Commits before the message, so the message shows only after all the
                    // statements above have succeeded.
                    DB.CommitTrans();

                    // Only MXBH "JGB" gets the quote-table wording; every other value, "JGC"
                    // included, gets the base-price wording.
                    if (PageParam.GetRTrimString("MXBH").Equals("JGB"))
                    {
                        ShowMessage("已成功派生报价价格表：" + mJGBID + "|" + txtJGBMC.Text.Trim());
                    }
                    else
                    {
                        ShowMessage("已成功派生基价价格表：" + mJGBID + "|" + txtJGBMC.Text.Trim());
                    }
                }
                catch (Exception error)
                {
                    // The message is shown before the rollback. The handler then carries on to the
                    // cache notice and the dialog close, even though nothing was saved.
                    ShowMessage(error.Message);
                    DB.RollbackTrans();
                }
            }
            else
            {
                //替换原价格表
                string mMessagex = "";
                mMessagex = "是否需要用新派生的价格表替换原价格表【" + JGBID + "|" + JGBMC + "】？";
                // The answer comes back over a round trip. While IsQD is still empty, the question
                // is asked and the handler stops. "N" clears the answer and stops, and "Y" clears
                // it and goes on. Any other value also goes on, without clearing.
                Confirm.Register("IsQD", mMessagex);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                try
                {
                    DB.BeginTrans();
                    // A single space here, unlike the empty string of the other path; it is
                    // written both to the new header and to the old table's header further down.
                    string NEWJGCIDS = " ";
                    string JGBMCx = txtJGBMC.Text.Trim();
                    string mJGBID = JGBMLInfo.NextPriceTableId();
                    //要新增的价格表
                    SQL.Clear();
                    SQL.Add("insert into XLXSJGB(XLXSJGB_MXBH,XLXSJGB_JGBID,XLXSJGB_JGBMC,XLXSJGB_YXQS,XLXSJGB_TJYS,XLXSJGB_JJLY,XLXSJGB_BJLY,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ,XLXSJGB_JGCIDS,XLXSJGB_CPMLID) ");
                    SQL.Add("values(:XLXSJGB_MXBH,:XLXSJGB_JGBID,:XLXSJGB_JGBMC,:XLXSJGB_YXQS,:XLXSJGB_TJYS,:XLXSJGB_JJLY,:XLXSJGB_BJLY,:XLXSJGB_WHRID,:XLXSJGB_WHR,:XLXSJGB_WHSJ,:XLXSJGB_JGCIDS,:XLXSJGB_CPMLID)");
                    SQL.ParamByName("XLXSJGB_MXBH").Value = PageParam.GetRTrimString("MXBH");
                    SQL.ParamByName("XLXSJGB_JGBID").Value = mJGBID;
                    SQL.ParamByName("XLXSJGB_JGBMC").Value = txtJGBMC.Text.Trim();
                    SQL.ParamByName("XLXSJGB_YXQS").Value = System.DateTime.Now.ToShortDateString();
                    // Fixed at "J" on this path, whatever CPMLLX holds.
                    SQL.ParamByName("XLXSJGB_BJLY").Value = "J";
                    SQL.ParamByName("XLXSJGB_TJYS").Value = PageParam.GetRTrimString("TJYS");
                    SQL.ParamByName("XLXSJGB_JJLY").Value = PriceTableConfig.GetJJLY(PageParam.GetRTrimString("TJYS"));
                    SQL.ParamByName("XLXSJGB_WHRID").Value = tSession.UserId;
                    SQL.ParamByName("XLXSJGB_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSJGB_WHSJ").Value = System.DateTime.Now;
                    SQL.ParamByName("XLXSJGB_JGCIDS").Value = NEWJGCIDS;
                    SQL.ParamByName("XLXSJGB_CPMLID").Value = PageParam.GetRTrimString("CPMLID");
                    DB.ExecSQL(SQL);

                    //要更新的价格表目录信息
                    SQL.Clear();
                    // This statement repoints only the row of this configuration group; the update
                    // before the mapping copy further down repoints any other row of the same
                    // configuration number that still holds the old ID.
                    SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=:pJGBID,XLXSJGBPZJGB_JGBMC=:pJGBMC where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_CLHQZH=:pCLHQZH");
                    SQL.ParamByName("pJGBID").Value = mJGBID;
                    SQL.ParamByName("pJGBMC").Value = txtJGBMC.Text.Trim();
                    SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                    SQL.ParamByName("pCLHQZH").Value = PageParam.GetRTrimString("CLHQZH");
                    DB.ExecSQL(SQL);

                    //派生报价或者基价价格表时，若不存在当前主物料产品的报价成本，则数据取【ZZZZZZZZ】的来添加
                    if (PageParam.GetRTrimString("MXBH").Equals("JGB")
                        || PageParam.GetRTrimString("MXBH").Equals("JGC"))
                    {
                        // Same seeding of cost rows as on the new-derive path, keyed to the new
                        // ID: the latest open ZZZZZZZZ prices, 0.0 when there are none, and both
                        // dates set to 1900-01-01.
                        SQL.Clear();
                        SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ) ");
                        SQL.Add("select :pJGBID as JGBID,XLXSBJCL_BJCLID as BJCLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                        SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                        SQL.Add("from XLXSBJCL left join ");
                        SQL.Add("(");
                        SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJG as HSJG,XLXSCLHQ_WSJG as CLJG ");
                        SQL.Add("from XLXSCLHQ, ");
                        SQL.Add("(");
                        SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
                        SQL.Add("from XLXSCLHQ ");
                        SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                        SQL.Add("and XLXSCLHQ_YXQS<=:pYXQS ");
                        SQL.Add("and XLXSCLHQ_YXQZ is null ");
                        SQL.Add("group by XLXSCLHQ_BJCLID ");
                        SQL.Add(") a ");
                        SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                        SQL.Add("and XLXSCLHQ_BJCLID=BJCLID ");
                        SQL.Add("and XLXSCLHQ_YXQS=maxYXQS ");
                        SQL.Add(") b on BJCLID=XLXSBJCL_BJCLID ");
                        SQL.Add("where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                        SQL.Add("and not exists (select 1 from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID and XLXSCLHQ_YXQS='1900-01-01 00:00:00.000') ");
                        SQL.ParamByName("pJGBID").Value = mJGBID;
                        SQL.ParamByName("pWHRID").Value = tSession.UserId;
                        SQL.ParamByName("pWHR").Value = tSession.UserName;
                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        SQL.ParamByName("pYXQS").Value = System.DateTime.Now.ToShortDateString();
                        DB.ExecSQL(SQL);

                        // Goods prices are seeded only when HasOrgGoodsPrice returns true for the
                        // new ID; the query matches the one on the new-derive path.
                        if (XLBJDUtils.HasOrgGoodsPrice(mJGBID))
                        {
                            SQL.Clear();
                            SQL.Add("insert into XLXSWLHQ(XLXSWLHQ_JGBID,XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG,XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,XLXSWLHQ_BZ,XLXSWLHQ_WHRID,XLXSWLHQ_WHR,XLXSWLHQ_WHSJ) ");
                            SQL.Add("select :pJGBID as JGBID,XLXSBJCLWL_WLID as WLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,");
                            SQL.Add("       ' ' as BZ,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
                            SQL.Add("from XLXSBJCLWL left join ");
                            SQL.Add("(");
                            SQL.Add("select XLXSWLHQ_WLID as WLID,XLXSWLHQ_HSJG as HSJG,XLXSWLHQ_WSJG as CLJG ");
                            SQL.Add("from XLXSWLHQ, ");
                            SQL.Add("(");
                            SQL.Add("select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS ");
                            SQL.Add("from XLXSWLHQ ");
                            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
                            SQL.Add("and XLXSWLHQ_YXQS<=:pYXQS ");
                            SQL.Add("and XLXSWLHQ_YXQZ is null ");
                            SQL.Add("group by XLXSWLHQ_WLID ");
                            SQL.Add(") a ");
                            SQL.Add("where XLXSWLHQ_JGBID=' ' ");
                            SQL.Add("and XLXSWLHQ_WLID=WLID ");
                            SQL.Add("and XLXSWLHQ_YXQS=maxYXQS ");
                            SQL.Add(") b on WLID=XLXSBJCLWL_WLID ");
                            SQL.Add("where exists(select 1 from XLXSBJCL where XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID and XLXSBJCL_BJHQ='2') ");
                            SQL.Add("and not exists (select 1 from XLXSWLHQ where XLXSWLHQ_JGBID=:pJGBID and XLXSWLHQ_WLID=XLXSBJCLWL_WLID and XLXSWLHQ_YXQS='1900-01-01 00:00:00.000') ");
                            SQL.ParamByName("pJGBID").Value = mJGBID;
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                            SQL.ParamByName("pYXQS").Value = System.DateTime.Now.ToShortDateString();
                            DB.ExecSQL(SQL);
                        }
                    }

                    SQL.Clear();
                    SQL.Clear();
                    // Matches on configuration number and old table ID rather than on group, so
                    // every row of this configuration that pointed at the old table now points at
                    // the new one, under the typed name.
                    SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=:pJGBID,XLXSJGBPZJGB_JGBMC=:pJGBMC where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_JGBID = :pOLDJGBID ");
                    SQL.ParamByName("pJGBID").Value = mJGBID;
                    SQL.ParamByName("pJGBMC").Value = JGBMCx;
                    SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                    SQL.ParamByName("pOLDJGBID").Value = JGBID;
                    DB.ExecSQL(SQL);

                    //要添加新的对应关系数据
                    SQL.Clear();
                    // Removes any mapping rows already filed under the new ID for this MXBH, so
                    // the copy below cannot add a second set.
                    SQL.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                    SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    SQL.ParamByName("pJGBID").Value = mJGBID;
                    DB.ExecSQL(SQL);

                    SQL.Clear();
                    // Copies the old table's mapping rows to the new ID. MXBH and the range values
                    // are kept, and the maintainer and time are stamped afresh. This copy has to
                    // come before the delete below, or there would be nothing left to copy.
                    SQL.Add("insert into XLXSJGBCLHQFD(XLXSJGBCLHQFD_MXBH,XLXSJGBCLHQFD_JGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,XLXSJGBCLHQFD_WHRID,XLXSJGBCLHQFD_WHR,XLXSJGBCLHQFD_WHSJ) ");
                    SQL.Add("select XLXSJGBCLHQFD_MXBH,:pNEWJGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,:pWHRID,:pWHR,:pWHSJ");
                    SQL.Add(" from XLXSJGBCLHQFD");
                    SQL.Add(" where XLXSJGBCLHQFD_MXBH=:pMXBH");
                    SQL.Add("   and XLXSJGBCLHQFD_JGBID=:pOLDJGBID");
                    SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    SQL.ParamByName("pOLDJGBID").Value = JGBID;
                    SQL.ParamByName("pNEWJGBID").Value = mJGBID;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    DB.ExecSQL(SQL);

                    //清除旧的对应关系数据
                    SQL.Clear();
                    // With the mappings now held under the new ID, the old table's rows for this
                    // MXBH are removed.
                    SQL.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                    SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    SQL.ParamByName("pJGBID").Value = JGBID;
                    DB.ExecSQL(SQL);

                    //清除旧价格表 - 产品目录ID
                    SQL.Clear();
                    // The old header keeps its row, but its catalog ID becomes null and its
                    // linked-ID list becomes the single space held in NEWJGCIDS.
                    SQL.Add("update XLXSJGB set XLXSJGB_CPMLID=null,XLXSJGB_JGCIDS=:pJGCIDS where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                    SQL.ParamByName("pCPMLID").Value = PageParam.GetRTrimString("CPMLID");
                    SQL.ParamByName("pJGBID").Value = JGBID;
                    SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    SQL.ParamByName("pJGCIDS").Value = NEWJGCIDS;
                    DB.ExecSQL(SQL);

                    //替换其它价格表套价关联的价格表
                    SQL.Clear();
                    // Every JGB table whose comma list of linked tables holds the old ID has that
                    // whole ID swapped for the new one (an ID that is part of a longer ID is left
                    // alone); the second REPLACE catches the ID listed twice in a row, and the
                    // wrapping commas are cut off again.
                    string sJGCIDS = "REPLACE(REPLACE(','||XLXSJGB_JGCIDS||',', ','||:pOLDJGBID||',', ','||:pNEWJGBID||','), ','||:pOLDJGBID||',', ','||:pNEWJGBID||',')";
                    // For example, a list "A1,OLD,B2" is wrapped to ",A1,OLD,B2,". The replace
                    // turns that into ",A1,NEW,B2,", and taking the substring from position 2 with
                    // length len-2 gives "A1,NEW,B2". A list holding only "OLD" becomes "NEW".
                    SQL.Add(" update XLXSJGB set XLXSJGB_JGCIDS = substring(" + sJGCIDS + ", 2, len(" + sJGCIDS + ") - 2)");
                    // The LIKE test uses the same comma wrapping, so a row is touched only when
                    // the old ID is one whole entry of its list.
                    SQL.Add(" where ','||XLXSJGB_JGCIDS||',' like '%,'||:pOLDJGBID||',%' and XLXSJGB_MXBH='JGB'  ");
                    SQL.ParamByName("pOLDJGBID").Value = JGBID;
                    SQL.ParamByName("pNEWJGBID").Value = mJGBID;
                    DB.ExecSQL(SQL);

                    // Everything from the new header to the rewritten lists is committed together;
                    // any exception before this point undoes all of it.
                    DB.CommitTrans();

                    ShowMessage("已成功派生基价价格表并完成替换：" + mJGBID + "|" + txtJGBMC.Text.Trim());
                }
                catch (Exception error)
                {
                    ShowMessage(error.Message);
                    DB.RollbackTrans();
                }
            }
            // Runs after both paths and after a caught exception alike, flagging XLXSJGB in DBERP
            // as updated whether or not anything was saved.
            BraraRia.N_MISPRO.Caching.CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");

            // The script clicks the opener's button whose client ID came in as btnRefresh1CID, so
            // the opener reloads, then closes this dialog; Execute emits both steps in that order.
            DialogOperationScript OpScript = new DialogOperationScript(this);
            OpScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
            OpScript.CloseSelf();
            OpScript.Execute();
        }

        /// <summary>
        /// Closes the dialog without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

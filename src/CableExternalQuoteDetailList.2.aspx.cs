using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 外部报价单明细导入报价单：页面参数 WBBJDID（外部报价单）、SELBJDID（外部报价单所挂的报价单）、
    /// BJDID（导入到的报价单）、BJSJLY（数据来源，BJWL 时校验物料编码）。
    /// </summary>
    public partial class CableExternalQuoteDetailList
    {
        protected gtTextBox txtWBBJDID;
        /// <summary>导入完成后关闭本页（"Y"）</summary>
        protected HiddenField txtCloseFlag;
        /// <summary>是否重新导入（"Y"：按外部报价单修订已导入的报价单明细）</summary>
        protected HiddenField ImportQueryFlag;
        /// <summary>导入确认窗口关闭后点击，执行 btnDRMX_Click</summary>
        protected gtButton ImportDetailButton;

        private string sWBBJDID = "";
        private string sSELBJDID = "";
        private string sBJSJLY = "";

        private List<string> lstXLXHID = new List<string>();
        private List<string> lstXLGGID = new List<string>();
        private List<string> lstDYDJID = new List<string>();

        public MasterOperation Master
        {
            get { return (MasterOperation)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            PageWidth = 600;
            PageHeight = 300;

            sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            sSELBJDID = XLBJDUtils.FetEmptyStr(PageParam.GetRTrimString("SELBJDID"));
            sBJSJLY = PageParam.GetRTrimString("BJSJLY");

            InitPage();
            if (!IsPostBack)
            {
                txtWBBJDID.Text = sWBBJDID;
                txtCloseFlag.Value = "";
                ImportQueryFlag.Value = PageParam.GetRTrimString("SFCXDR");
            }
        }

        /// <summary>
        /// 导入外部报价单明细：ImportQueryFlag 为 "Y" 时修订已导入的报价单明细（Reimport），否则生成报价单明细
        /// （InsertBidMx），都在一个事务中；txtCloseFlag 为 "Y" 时导入后关闭本页
        /// </summary>
        protected void btnDRMX_Click(object sender, EventArgs e)
        {
            string sWBBJDID = txtWBBJDID.Text.Trim();
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sMsg = "";
            if (ImportQueryFlag.Value.Trim().Equals("Y"))
            {
                // Reimport keeps its own transaction.
                XLWBBJDUtils.Reimport(GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), GetOption(100860000, "BJU018"),
                    PageParam.GetRTrimString("BJLY"), PageParam.GetRTrimString("BJFLID"),
                    PageParam.GetRTrimString("BJDHQLY"), PageParam.GetRTrimString("BJRQ"),
                    PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("JGCIDS"),
                    PageParam.GetRTrimString("XSQYID"), PageParam.GetRTrimString("HSBZ"),
                    PageParam.GetRTrimString("TBJCLID"), PageParam.GetRTrimString("LBJCLID"),
                    PageParam.GetRTrimString("TJ"), PageParam.GetRTrimString("LJ"),
                    PageParam.GetRTrimString("NeedUpdBJDHQCLCB"), PageParam.GetRTrimString("JCLLX"),
                    PageParam.GetRTrimString("LJJCLLX"), PageParam.GetRTrimString("BJLJJCLLX"),
                    PageParam.GetRTrimString("PJLX"), PageParam.GetRTrimString("FKQXNR"),
                    PageParam.GetRTrimString("SYDWID"), PageParam.GetRTrimString("CPBJMRXSWS"),
                    sWBBJDID, sSELBJDID, sBJDID, sBJSJLY, tSession, ref sMsg);
            }
            else
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();
                    XLWBBJDUtils.InsertBidMx(db, SQL, sWBBJDID, sSELBJDID, tSession, ref sMsg);
                    if (!sMsg.Equals(""))
                        throw new Exception(sMsg);
                    db.CommitTrans();
                }
                catch (Exception ex)
                {
                    db.RollbackTrans();
                    sMsg = ex.Message;
                }
            }
            if (!sMsg.Equals(""))
            {
                ShowMessage(sMsg);
                return;
            }
            if (txtCloseFlag.Value.Trim().Equals("Y"))
            {
                txtCloseFlag.Value = "";
                CloseWindow();
            }
            else
                ShowMessage("导入成功！");
        }
    }
}

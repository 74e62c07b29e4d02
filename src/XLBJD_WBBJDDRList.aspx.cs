/*
 * Lists the import records (XLWBBJDML rows) of one quote or contract and drives the dialogs that
 * import, inspect, open and delete them. A copy import takes two round trips. First, OpenBB builds
 * a compressed report holding only a header row, opens the designer and arms a per-user flag. Then
 * the designer's save script posts the edited report back to this page, where Page_Load hands it
 * to ReadBBYS. ReadBBYS writes each report row as XLWBBJDNR, starts a new record every Rcount
 * rows, and calls ComplementXLWBBJDML for columns and details, all in one transaction. Refresh
 * handlers reselect the new record using the user|time stamp kept in txtTimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.W;
using BraraRia.N_CONTROL;
using System.Data;
using System.Data.SqlClient;
using BraraRia.N_PUBLIC.Security;
using BraraRia.N_MISPROAS.Compress;//调用压缩机制
using BraraRia.N_COMPRESS.Models;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid page whose rows are keyed by WBBJDID, BJDID, BlueFlag and MLFZH. Most handlers
    /// read the selected row's keys from ContentGrid.DataKeys and pass them to a child dialog,
    /// together with this page's own parameters unchanged.
    /// </summary>
    public class XLBJD_WBBJDDRList : SingleGridBase
    {
        protected Table ButtonTable;
        protected gtToolButton btnQR;
        protected gtToolButton btnFZNRDR;
        protected gtToolButton btnDR;
        protected gtToolButton btnWBBJDNR;
        protected gtToolButton btnWBBJDMX;
        protected gtToolButton btnSCDRNR;
        protected gtToolButton btnXHTH;
        protected gtButton btnCallBack;
        protected gtButton btnCallBack1;
        protected gtButton btnCallBack2;
        protected gtButton btnOpen;
        protected gtButton btnOpenMXByFZNR;
        protected gtButton btnOpenMXJL;
        protected gtButton btnAutoClose;
        protected gtButton btnOpenFZR;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Hidden fields carry values between client script and postbacks. txtOpen's client id is
        /// handed to the detail list and btnAutoClose_Click reads it. txtSource receives a dialog's
        /// return value for btnOpenMXJL_Click. txtTimeSpan holds the user|time stamp of the latest
        /// copy import. txtIsWebCtrl chooses the report-designer path in btnFZNRDR_Click.
        /// </summary>
        protected HiddenField txtOpen;
        protected HiddenField txtSource;
        protected HiddenField txtTimeSpan;
        protected HiddenField txtIsWebCtrl;

        /// <summary>
        /// Number of content rows per import record when a copy import is split. It is static, so
        /// it holds what the most recent Page_Load read from option BJU069, and the static
        /// ComplementXLWBBJDML uses the same value for its row ranges.
        /// </summary>
        static int Rcount = 0;//行数

        /// <summary>
        /// One-shot flag per user, keyed by user id. OpenBB stores "N" when it opens the designer.
        /// ReadBBYS imports only when it finds "N" and flips it to "Y", so a second post of the
        /// same save is ignored until OpenBB runs again.
        /// </summary>
        public static Dictionary<string, string> dicReadBBYS = new Dictionary<string, string>();

        /// <summary>
        /// Every check and change of dicReadBBYS takes this lock, because the dictionary is static
        /// and shared by all requests of the application.
        /// </summary>
        private static readonly object dicReadBBYSLock = new object();

        //声明实体
        private XLBJD_WBBJDDREntity entity = new XLBJD_WBBJDDREntity();

        /// <summary>
        /// 报价单ID
        /// </summary>
        private string sXLBJDID = "";

        /// <summary>
        /// 内容类别：栏目列表
        /// </summary>
        private Dictionary<string, string> dicLMBH = new Dictionary<string, string>();

        /// <summary>
        /// 重载Master
        /// </summary>
        public new MasterSingleGrid Master
        {
            // Casts the base Master so that Page_Load can reach the Enable*Btn switches. The page
            // must run under a MasterSingleGrid master, or this cast throws InvalidCastException.
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //设置询问模块参数
            UMID = 100860043;
            // Runs on every request. Module settings and DataKeyNames come first, because the
            // handlers and moduleGV_RowDataBound read the id keys and BlueFlag from them. All
            // standard master buttons are disabled, so only this page's own toolbar acts on the
            // grid.
            UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            ModuleGV = this.ContentGrid;
            CurEntity = this.entity;
            PageHeight = 600;
            PageWidth = 750;
            // DataKeys
            this.DataKeyNames = new string[] { "XLWBBJDML_WBBJDID", "XLWBBJDML_BJDID", "BlueFlag", "XLWBBJDML_MLFZH" };
            // 设置Master按钮
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableQueryBtn = false;          

            // BJDID is read only after InitPage. A blank value leaves sXLBJDID empty; InitGridView
            // then switches the grid to contract mode, and GetQuerySql filters on the blank quote
            // id.
            InitPage();//首先执行初始化，程序内部取到id变量传参
            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                sXLBJDID = PageParam.GetRTrimString("BJDID");
            }
            // The split size is read again from option BJU069 on every request, before
            // InitGridView, the first query or ReadBBYS below can run.
            Rcount = CMISproConvert.StrToInt(tSession.GetOption(100860043, "BJU069"));
            InitGridView(sXLBJDID);
            // Only the first load queries here; later postbacks requery through the refresh
            // handlers or through paging.
            if (!this.IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }

            //打开报表控件
            if (Request.Form["BBYS"] != null)
            {
                // A BBYS form field means this request is the background POST made by the SaveBB
                // script that OpenBB puts into the designer. It carries the compressed report and
                // the context values OpenBB embedded in that script, and ReadBBYS writes them to
                // the database.
                string sRep = Request.Form["BBYS"].ToString();
                string sBJDID = Request.Form["BJDID"].ToString();
                string sTimeSpan = Request.Form["TimeSpan"].ToString();
                string sXSYXJ = Request.Form["XSYXJ"].ToString();
                string sXSYZ = Request.Form["XSYZ"].ToString();
                string sXSYSCP = Request.Form["XSYSCP"].ToString();
                string sXSBH = Request.Form["XSBH"].ToString();
                string sXSCPBJXJ = Request.Form["XSCPBJXJ"].ToString();
                string sHTBH = Request.Form["HTBH"].ToString();
                ReadBBYS(sRep, sBJDID, sTimeSpan, sXSYXJ, sXSYZ, sXSYSCP, sXSBH, sHTBH, sXSCPBJXJ);
            }
            
            // When option BJU045 holds a list of user ids separated by commas, semicolons, bars or
            // spaces, the replace button is shown only to listed users. For example, "u01; u02"
            // splits into u01 and u02, so user u02 sees the button. When the option is empty, the
            // button keeps its markup visibility.
            if (!String.IsNullOrEmpty(GetOption(tSession.SubWebId, tSession.LoginDB, "BJU045")))
            {
                if (GetOption(tSession.SubWebId, tSession.LoginDB, "BJU045").Split(new char[] { ',', ';', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Contains(tSession.UserId))
                {
                    this.btnXHTH.Visible = true;
                }
                else
                {
                    this.btnXHTH.Visible = false;
                }
            }
        }

        /// <summary>
        /// 标准查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {

            // The query text and its parameters are set on the entity before the base handler
            // runs, so the base query uses them; afterwards the grid is bound from the entity.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);

        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Rows whose BlueFlag is "Y" get a highlight background. GetQuerySql sets that
                // flag when an XLXSBJDMX row refers to the same quote and record, and
                // btnSCDRNR_Click refuses to delete such records.
                if (ContentGrid.DataKeys[e.Row.RowIndex]["BlueFlag"].ToString().Trim() == "Y")
                    e.Row.BackColor = System.Drawing.ColorTranslator.FromHtml("#87CEFA");
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebuilds the query and clears the selection before the base paging handler runs. The
            // refresh handlers call this with null arguments just to requery, so any change here
            // affects every refresh on the page.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);

        }

        protected void btnXHTH_Click(object sender, EventArgs e)
        {
            // Opens the model replacement list with empty WBBJDID and SELBJDID and SFYC "Y", and
            // passes btnCallBack1's client id as the button that list should click.
            TPageParams tParm = new TPageParams();
            tParm.UrlPath = "XLBJD_WBBJDMX_XHTHList.aspx";
            tParm.Title = "型号替换";
            tParm.AddExtString("DRHHList", "");
            tParm.AddString("WBBJDID", "");
            tParm.AddString("SELBJDID", "");
            tParm.AddString("SFYC", "Y");
            tParm.AddString("btnCallBack", btnCallBack1.ClientID);
            OpenDialog(tParm);
        }

        /// <summary>
        /// 导入处理记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDR_OnClick(object sender, EventArgs e)
        {
            
                // Opens the Excel import dialog with this page's quote context passed through
                // unchanged. When the dialog returns, btnCallBack is clicked, and its handler
                // requeries the grid.
                TPageParams tParm = new TPageParams();
                tParm.UrlPath = "XLBJD_WBBJDDRInfo.aspx";
                tParm.Title = "导入Excel文件";
                tParm.AddString("BJRQ", this.PageParam.GetRTrimString("BJRQ"));
                tParm.AddString("BJFLID", this.PageParam.GetRTrimString("BJFLID"));
                tParm.AddString("BJDID", this.PageParam.GetRTrimString("BJDID"));
                tParm.AddString("JGBID", this.PageParam.GetRTrimString("JGBID"));
                tParm.AddString("JGCIDS", this.PageParam.GetRTrimString("JGCIDS"));
                tParm.AddString("BJLY", this.PageParam.GetRTrimString("BJLY"));
                tParm.AddString("XSQYID", this.PageParam.GetRTrimString("XSQYID"));
                tParm.AddString("PJLX", this.PageParam.GetRTrimString("PJLX"));
                tParm.AddString("FKQXNR", this.PageParam.GetRTrimString("FKQXNR"));
                tParm.AddString("HSBZ", this.PageParam.GetRTrimString("HSBZ"));
                tParm.AddString("JCLLX", this.PageParam.GetRTrimString("JCLLX"));
                tParm.AddString("LJJCLLX", this.PageParam.GetRTrimString("LJJCLLX"));
            // A null or empty HTBH parameter is sent as an empty string, so the dialog always
            // receives the HTBH key.
            string htbh = "";
            if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH")))
                htbh = this.PageParam.GetRTrimString("HTBH");
            tParm.AddString("HTBH", htbh);
            tParm.AddString("NeedUpdBJDHQCLCB", this.PageParam.GetRTrimString("NeedUpdBJDHQCLCB")); 
                OpenDialogClickBtn(tParm, btnCallBack.ClientID);
           
        }

        protected void btnFZNRDR_Click(object sender, EventArgs e)
        {
            //备份内容页的用户ID+“|”+当前时间
            string sNeiR_TimeSpan = tSession.UserId + "|" + DateTime.Now.ToString().Trim();
            // The stamp "user id|current time" identifies this import. It is written into
            // txtTimeSpan on the client and posted back by SaveBB as TimeSpan. ReadBBYS stores it
            // as XLWBBJDML_DRSJ, and the refresh handlers later split it on "|" to find the new
            // record. It is JavaScript-encoded because it sits inside a quoted script string.
            string btnUpdPicTree_Script = "document.getElementById('" + txtTimeSpan.ClientID.Trim() + "').value = '" + HttpUtility.JavaScriptStringEncode(sNeiR_TimeSpan) + "';";
            AjaxRunScript(this, "setTreePic", btnUpdPicTree_Script);
            //使用网页控件打开报表设计界面
            if (txtIsWebCtrl.Value.Equals("Y"))
            {
                // A txtIsWebCtrl value of "Y" imports through the report designer in OpenBB. Any
                // other value opens the XLBJD_WBBJDXDRInfo dialog with the same stamp; when that
                // dialog returns it clicks btnOpenFZR, which refreshes the grid and opens the new
                // record.
                OpenBB(PageParam.GetRTrimString("BJDID"), sNeiR_TimeSpan);
            }
            else
            {
                TPageParams tParm = new TPageParams();
                tParm.Title = "复制内容导入";
                tParm.UrlPath = "XLBJD_WBBJDXDRInfo.aspx";
                tParm.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
                tParm.AddString("XSYXJ", this.PageParam.GetRTrimString("XSYXJ"));
                tParm.AddString("XSYZ", this.PageParam.GetRTrimString("XSYZ"));
                tParm.AddString("XSYSCP", this.PageParam.GetRTrimString("XSYSCP"));
                tParm.AddString("XSBH", this.PageParam.GetRTrimString("XSBH"));
                tParm.AddString("XSCPBJXJ", this.PageParam.GetRTrimString("XSCPBJXJ"));
                string htbh = "";
                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH")))
                    htbh = this.PageParam.GetRTrimString("HTBH");
                tParm.AddString("HTBH", htbh);
                tParm.AddString("txtTimeSpan", sNeiR_TimeSpan);
                OpenDialogClickBtn(tParm, btnOpenFZR.ClientID);
            }

        }

        /// <summary>
        /// 查看处理内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnWBBJDNR_Click(object sender, EventArgs e)
        {
            // Every row action needs a selected grid row. SelectedIndex is -1 after any refresh
            // through moduleGV_PageIndexChanging, so the user has to select a row again after a
            // refresh.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            //写入解决方案信息
            string sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            // A blank BJDID key is sent as a single space. That is the value ReadBBYS stores for
            // imports made without a quote, so lookups in the child pages match those rows.
            string sSelBJDID = (ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim().Equals("") ? " " : ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim());
            string sMLFZH = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_MLFZH"].ToString().Trim();
            TPageParams tParm = new TPageParams();
            tParm.UrlPath = "XLBJD_WBBJDNRList.aspx";
            tParm.Title = "查看导入内容";
            tParm.AddString("BJRQ", this.PageParam.GetRTrimString("BJRQ"));
            tParm.AddString("BJFLID", this.PageParam.GetRTrimString("BJFLID"));
            tParm.AddString("BJDID", this.PageParam.GetRTrimString("BJDID"));
            tParm.AddString("JGBID", this.PageParam.GetRTrimString("JGBID"));
            tParm.AddString("JGCIDS", this.PageParam.GetRTrimString("JGCIDS"));
            tParm.AddString("BJLY", this.PageParam.GetRTrimString("BJLY"));
            tParm.AddString("XSQYID", this.PageParam.GetRTrimString("XSQYID"));
            tParm.AddString("PJLX", this.PageParam.GetRTrimString("PJLX"));
            tParm.AddString("FKQXNR", this.PageParam.GetRTrimString("FKQXNR"));
            tParm.AddString("SYDWID", this.PageParam.GetRTrimString("SYDWID"));
            tParm.AddString("HSBZ", this.PageParam.GetRTrimString("HSBZ"));
            tParm.AddString("JCLLX", this.PageParam.GetRTrimString("JCLLX"));
            tParm.AddString("LJJCLLX", this.PageParam.GetRTrimString("LJJCLLX"));
            tParm.AddString("NeedUpdBJDHQCLCB", this.PageParam.GetRTrimString("NeedUpdBJDHQCLCB")); 
            tParm.AddString("BJDHQLY", this.PageParam.GetRTrimString("BJDHQLY"));
            tParm.AddString("TBJCLID", this.PageParam.GetRTrimString("TBJCLID"));
            tParm.AddString("LBJCLID", this.PageParam.GetRTrimString("LBJCLID"));
            tParm.AddString("TJ", this.PageParam.GetRTrimString("TJ"));
            tParm.AddString("LJ", this.PageParam.GetRTrimString("LJ"));
            tParm.AddString("XSYXJ", this.PageParam.GetRTrimString("XSYXJ"));
            tParm.AddString("XSYZ", this.PageParam.GetRTrimString("XSYZ"));
            tParm.AddString("XSYSCP", this.PageParam.GetRTrimString("XSYSCP"));
            tParm.AddString("XSBH", this.PageParam.GetRTrimString("XSBH"));
            tParm.AddString("XSCPBJXJ", this.PageParam.GetRTrimString("XSCPBJXJ"));
            tParm.AddString("WBBJDID", sWBBJDID);
            tParm.AddString("SELBJDID", sSelBJDID);
            tParm.AddString("MLFZH", sMLFZH);
            string functionback = txtSource.ClientID;
            // The callback copies the dialog's return value into txtSource, or a single space when
            // nothing usable is returned, and then clicks btnOpenMXJL. That handler opens the
            // detail list only when the value is OPEN.
            string sCbkFunction = "function CallBackOpenMXFun(returnValue) { if (returnValue!='undefined'&&returnValue!=null) {  document.getElementById('" + functionback + "').value = returnValue; document.getElementById('" + btnOpenMXJL.ClientID.ToString() + "').click(); } else {  document.getElementById('" + functionback + "').value = ' '; document.getElementById('" + btnOpenMXJL.ClientID.ToString() + "').click();};     };";
            OpenDialogWithCallBack(tParm, "CallBackOpenMXFun", sCbkFunction);
        }



        /// <summary>
        /// 显示处理内容细节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnWBBJDMX_Click(object sender, EventArgs e)
        {
            // Opens the detail list of the selected record only after a chain of checks; each
            // failing check shows a message and stops the handler.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            //写入解决方案信息
            string sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            string sSelBJDID = (ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim().Equals("") ? " " : ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim());
            string sSql = "";
            // First check: at least one XLWBBJDLM column of this record must have a non-blank
            // XLWBBJDLM_ZDLMLX, meaning a column code has been assigned.
            sSql = "select top 1 XLWBBJDLM_LMBH from XLWBBJDLM where XLWBBJDLM_WBBJDID=:pWBBJDID   and XLWBBJDLM_BJDID=:pBJDID and isnull(XLWBBJDLM_ZDLMLX,' ')<>' ' ";
            if (!ExistsWBBJDRecord(sSql, sWBBJDID, sSelBJDID))
            {
                ShowMessage("请先在查看导入内容中指定外部报价单栏目！");
                return;
            }
            //////////////////////判断内容是否生成明细//////////////////////////////
            if (!sXLBJDID.Equals(""))
            {
                // With a quote id, a record whose XLWBBJDML_EXCEL and XLWBBJDML_SHEET are both
                // blank passes at once. Any other record must already have XLWBBJDMX detail rows.
                sSql = "select top 1 XLWBBJDML_WBBJDID from XLWBBJDML where XLWBBJDML_WBBJDID=:pWBBJDID and XLWBBJDML_BJDID=:pBJDID  and isnull(XLWBBJDML_EXCEL,' ') = ' ' and isnull(XLWBBJDML_SHEET,' ') = ' ' ";
                if (!ExistsWBBJDRecord(sSql, sWBBJDID, sSelBJDID))
                {
                    sSql = "select top 1 XLWBBJDMX_WBBJDID from XLWBBJDMX where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ";
                    if (!ExistsWBBJDRecord(sSql, sWBBJDID, sSelBJDID))
                    {
                        ShowMessage("请先在查看导入内容中生成外部报价单明细！");
                        return;
                    }
                }
            }
            else  //判断外部报价单的合同价格修改是否生成明细
            {
                String sMsg_ = "";
                // Without a quote id, the detail generation is handed to
                // XLBJD_WBBJDNRList.DobtnWBBJDMX_Click. Only a non-empty message returned through
                // sMsg_ stops this handler.
                bool bDobtn = XLBJD_WBBJDNRList.DobtnWBBJDMX_Click(sWBBJDID, sSelBJDID, dicLMBH, tSession, GetOption(100860000, "BJU003"), XLBJDUtils.GetDefaultXLBZID(), ref sMsg_);
                if (!sMsg_.Equals(""))
                {
                    ShowMessage(sMsg_);
                    return;
                }
            }
            // Defaults for when no XLWBBJDML row is found: group number 0, and an opened flag of
            // "Y", which leaves First_Open out.
            string sMLFZH = "0";
            string sFirst_Open = "Y";
            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sDS = new SqlBuilder(tDB);
            // Reads the record's group number MLFZH and its YCL flag. First_Open is passed only
            // when YCL is "N", the value InsertWBBJDML gives every new record.
            sDS.Add("select top 1 XLWBBJDML_MLFZH,XLWBBJDML_YCL from XLWBBJDML where XLWBBJDML_WBBJDID=:pWBBJDID and XLWBBJDML_BJDID=:pBJDID ");
            sDS.ParamByName("pWBBJDID").Value = sWBBJDID;
            sDS.ParamByName("pBJDID").Value = sSelBJDID;
            DataSet dsTemp = tDB.OpenDataSet(sDS);

            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                sMLFZH = dsTemp.Tables[0].Rows[0][0].ToString().Trim();
                sFirst_Open = dsTemp.Tables[0].Rows[0][1].ToString().Trim();
            }

            //写入解决方案信息
            TPageParams tParm = new TPageParams();
            tParm.UrlPath = "CableExternalQuoteDetailList.aspx";
            tParm.AddString("BJRQ", this.PageParam.GetRTrimString("BJRQ"));
            tParm.AddString("BJFLID", this.PageParam.GetRTrimString("BJFLID"));
            tParm.AddString("BJDID", this.PageParam.GetRTrimString("BJDID"));
            tParm.AddString("JGBID", this.PageParam.GetRTrimString("JGBID"));
            tParm.AddString("JGCIDS", this.PageParam.GetRTrimString("JGCIDS"));
            tParm.AddString("BJLY", this.PageParam.GetRTrimString("BJLY"));
            tParm.AddString("XSQYID", this.PageParam.GetRTrimString("XSQYID"));
            tParm.AddString("PJLX", this.PageParam.GetRTrimString("PJLX"));
            tParm.AddString("FKQXNR", this.PageParam.GetRTrimString("FKQXNR"));
            tParm.AddString("SYDWID", this.PageParam.GetRTrimString("SYDWID"));
            tParm.AddString("HSBZ", this.PageParam.GetRTrimString("HSBZ"));
            tParm.AddString("JCLLX", this.PageParam.GetRTrimString("JCLLX"));
            tParm.AddString("LJJCLLX", this.PageParam.GetRTrimString("LJJCLLX"));
            tParm.AddString("NeedUpdBJDHQCLCB", this.PageParam.GetRTrimString("NeedUpdBJDHQCLCB")); 
            tParm.AddString("BJDHQLY", this.PageParam.GetRTrimString("BJDHQLY"));
            tParm.AddString("TBJCLID", this.PageParam.GetRTrimString("TBJCLID"));
            tParm.AddString("LBJCLID", this.PageParam.GetRTrimString("LBJCLID"));
            tParm.AddString("TJ", this.PageParam.GetRTrimString("TJ"));
            tParm.AddString("LJ", this.PageParam.GetRTrimString("LJ"));
            tParm.AddString("CPBJMRXSWS", this.PageParam.GetRTrimString("CPBJMRXSWS"));
            tParm.AddString("XSYXJ", this.PageParam.GetRTrimString("XSYXJ"));
            tParm.AddString("XSYZ", this.PageParam.GetRTrimString("XSYZ"));
            tParm.AddString("XSYSCP", this.PageParam.GetRTrimString("XSYSCP"));
            tParm.AddString("XSBH", this.PageParam.GetRTrimString("XSBH"));
            tParm.AddString("XSCPBJXJ", this.PageParam.GetRTrimString("XSCPBJXJ"));
            tParm.AddString("YXLRBJCP", this.PageParam.GetRTrimString("YXLRBJCP"));
            tParm.AddString("WBBJDID", sWBBJDID);
            tParm.AddString("MLFZH", sMLFZH);
            if (sFirst_Open=="N")
            tParm.AddExtString("First_Open", "First_Open");
            tParm.AddString("SELBJDID", sSelBJDID);
            // txtOpen's client id is handed to the detail list. When the list closes it clicks
            // btnAutoClose, which closes this window only if txtOpen then reads CLOSE.
            tParm.AddString("txtOpen", this.txtOpen.ClientID);
            if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH")))
            {
                tParm.AddString("HTBH", this.PageParam.GetRTrimString("HTBH"));
            }
            OpenDialogClickBtn(tParm, btnAutoClose.ClientID);
        }


        protected void btnOpen_Click(object sender, EventArgs e)
        {
            // Opens the detail list of the selected row without the checks of btnWBBJDMX_Click,
            // and always sets First_Open. MLFZH comes from the grid key, not from a new query.
            string sWBBJDID = "";//写入解决方案信息
            string sSelBJDID = "";
            string sMLFZH = "";
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            sSelBJDID = (ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim().Equals("") ? " " : ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim());
            sMLFZH = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_MLFZH"].ToString().Trim();
            //写入解决方案信息
            TPageParams tParm = new TPageParams();
            tParm.UrlPath = "CableExternalQuoteDetailList.aspx";
            tParm.AddString("BJRQ", this.PageParam.GetRTrimString("BJRQ"));
            tParm.AddString("BJFLID", this.PageParam.GetRTrimString("BJFLID"));
            tParm.AddString("BJDID", this.PageParam.GetRTrimString("BJDID"));
            tParm.AddString("JGBID", this.PageParam.GetRTrimString("JGBID"));
            tParm.AddString("JGCIDS", this.PageParam.GetRTrimString("JGCIDS"));
            tParm.AddString("BJLY", this.PageParam.GetRTrimString("BJLY"));
            tParm.AddString("XSQYID", this.PageParam.GetRTrimString("XSQYID"));
            tParm.AddString("PJLX", this.PageParam.GetRTrimString("PJLX"));
            tParm.AddString("FKQXNR", this.PageParam.GetRTrimString("FKQXNR"));
            tParm.AddString("SYDWID", this.PageParam.GetRTrimString("SYDWID"));
            tParm.AddString("HSBZ", this.PageParam.GetRTrimString("HSBZ"));
            tParm.AddString("JCLLX", this.PageParam.GetRTrimString("JCLLX"));
            tParm.AddString("LJJCLLX", this.PageParam.GetRTrimString("LJJCLLX"));
            tParm.AddString("NeedUpdBJDHQCLCB", this.PageParam.GetRTrimString("NeedUpdBJDHQCLCB")); 
            tParm.AddString("BJDHQLY", this.PageParam.GetRTrimString("BJDHQLY"));
            tParm.AddString("TBJCLID", this.PageParam.GetRTrimString("TBJCLID"));
            tParm.AddString("LBJCLID", this.PageParam.GetRTrimString("LBJCLID"));
            tParm.AddString("TJ", this.PageParam.GetRTrimString("TJ"));
            tParm.AddString("LJ", this.PageParam.GetRTrimString("LJ"));
            tParm.AddString("CPBJMRXSWS", this.PageParam.GetRTrimString("CPBJMRXSWS"));
            tParm.AddString("XSYXJ", this.PageParam.GetRTrimString("XSYXJ"));
            tParm.AddString("XSYZ", this.PageParam.GetRTrimString("XSYZ"));
            tParm.AddString("XSYSCP", this.PageParam.GetRTrimString("XSYSCP"));
            tParm.AddString("XSBH", this.PageParam.GetRTrimString("XSBH"));
            tParm.AddString("XSCPBJXJ", this.PageParam.GetRTrimString("XSCPBJXJ"));
            tParm.AddString("YXLRBJCP", this.PageParam.GetRTrimString("YXLRBJCP"));
            tParm.AddString("WBBJDID", sWBBJDID);
            tParm.AddString("SELBJDID", sSelBJDID);
            tParm.AddString("MLFZH", sMLFZH);
            tParm.AddExtString("First_Open", "First_Open");
            tParm.AddString("txtOpen", this.txtOpen.ClientID);
            if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH")))
            {
                tParm.AddString("HTBH", this.PageParam.GetRTrimString("HTBH"));
            }
            OpenDialogClickBtn(tParm, btnAutoClose.ClientID);
        }


        protected void btnOpenMXByFZNR_Click(object sender, EventArgs e)
        {
            string sWBBJDID = "";//写入解决方案信息
            string sSelBJDID = "";
            string sMLFZH = "0";
            // Does nothing until a copy import has stamped txtTimeSpan. The stamp splits on "|"
            // into user id and time text. Both this lookup and ReadBBYS parse the time text with
            // StrToDateTime, so the DRSJ equality finds the records of that import.
            if (!txtTimeSpan.Value.Trim().Equals(""))
            {
                TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sDS = new SqlBuilder(tDB);
                sDS.Clear();
                // When one import produced several split records, the one with the lowest
                // XLWBBJDML_WBBJDID is opened. If no record matches, the handler returns without a
                // message.
                sDS.Add("select top 1 XLWBBJDML_WBBJDID,XLWBBJDML_MLFZH from XLWBBJDML  where  XLWBBJDML_DRSJ = :pDRSJ and XLWBBJDML_WHRID = :pWHRID order by XLWBBJDML_WBBJDID ");
                sDS.ParamByName("pWHRID").Value = txtTimeSpan.Value.Split('|')[0];
                sDS.ParamByName("pDRSJ").Value = CMISproConvert.StrToDateTime(txtTimeSpan.Value.Split('|')[1]);
                DataSet dsTemp = tDB.OpenDataSet(sDS);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    sWBBJDID = dsTemp.Tables[0].Rows[0][0].ToString().Trim();
                    sMLFZH = dsTemp.Tables[0].Rows[0][1].ToString().Trim();
                }
                else
                {
                    return;
                }
                // A blank quote id becomes a single space, matching the value ReadBBYS stored for
                // imports without a quote.
                sSelBJDID = (PageParam.GetRTrimString("BJDID").Equals("") ? " " : PageParam.GetRTrimString("BJDID")); ;
                //写入解决方案信息
                TPageParams tParm = new TPageParams();
                tParm.UrlPath = "CableExternalQuoteDetailList.aspx";
                tParm.AddString("BJRQ", this.PageParam.GetRTrimString("BJRQ"));
                tParm.AddString("BJFLID", this.PageParam.GetRTrimString("BJFLID"));
                tParm.AddString("BJDID", this.PageParam.GetRTrimString("BJDID"));
                tParm.AddString("JGBID", this.PageParam.GetRTrimString("JGBID"));
                tParm.AddString("JGCIDS", this.PageParam.GetRTrimString("JGCIDS"));
                tParm.AddString("BJLY", this.PageParam.GetRTrimString("BJLY"));
                tParm.AddString("XSQYID", this.PageParam.GetRTrimString("XSQYID"));
                tParm.AddString("PJLX", this.PageParam.GetRTrimString("PJLX"));
                tParm.AddString("FKQXNR", this.PageParam.GetRTrimString("FKQXNR"));
                tParm.AddString("SYDWID", this.PageParam.GetRTrimString("SYDWID"));
                tParm.AddString("HSBZ", this.PageParam.GetRTrimString("HSBZ"));
                tParm.AddString("JCLLX", this.PageParam.GetRTrimString("JCLLX"));
                tParm.AddString("LJJCLLX", this.PageParam.GetRTrimString("LJJCLLX"));
                tParm.AddString("NeedUpdBJDHQCLCB", this.PageParam.GetRTrimString("NeedUpdBJDHQCLCB")); 
                tParm.AddString("BJDHQLY", this.PageParam.GetRTrimString("BJDHQLY"));
                tParm.AddString("TBJCLID", this.PageParam.GetRTrimString("TBJCLID"));
                tParm.AddString("LBJCLID", this.PageParam.GetRTrimString("LBJCLID"));
                tParm.AddString("TJ", this.PageParam.GetRTrimString("TJ"));
                tParm.AddString("LJ", this.PageParam.GetRTrimString("LJ"));
                tParm.AddString("CPBJMRXSWS", this.PageParam.GetRTrimString("CPBJMRXSWS"));
                tParm.AddString("XSYXJ", this.PageParam.GetRTrimString("XSYXJ"));
                tParm.AddString("XSYZ", this.PageParam.GetRTrimString("XSYZ"));
                tParm.AddString("XSYSCP", this.PageParam.GetRTrimString("XSYSCP"));
                tParm.AddString("XSBH", this.PageParam.GetRTrimString("XSBH"));
                tParm.AddString("XSCPBJXJ", this.PageParam.GetRTrimString("XSCPBJXJ"));
                tParm.AddString("YXLRBJCP", this.PageParam.GetRTrimString("YXLRBJCP"));
                tParm.AddString("WBBJDID", sWBBJDID);
                tParm.AddString("MLFZH", sMLFZH);
                tParm.AddString("SELBJDID", sSelBJDID);
                tParm.AddExtString("First_Open", "First_Open");
                tParm.AddString("txtOpen", this.txtOpen.ClientID);
                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH")))
                {
                    tParm.AddString("HTBH", this.PageParam.GetRTrimString("HTBH"));
                }
                
                OpenDialogClickBtn(tParm, btnAutoClose.ClientID);
            }
        }

        protected void btnOpenMXJL_Click(object sender, EventArgs e)
        {
            // Reached from the content-list callback. Only the returned text OPEN goes on to
            // btnOpen_Click, which then uses the row still selected in the grid.
            if (txtSource.Value.Trim().Equals("OPEN"))
            {
                btnOpen_Click(null, null);
            }
        }

        protected void btnOpenFZR_Click(object sender, EventArgs e)
        {
            // Requeries first so the grid holds the new import's rows, then opens the new import's
            // detail list found through the txtTimeSpan stamp.
            moduleGV_PageIndexChanging(null, null);
            btnOpenMXByFZNR_Click(null, null);
        }

        protected void btnAutoClose_Click(object sender, EventArgs e)
        {
            // Closes the window only when the detail list has left CLOSE in txtOpen; any other
            // value keeps the window open.
            if (txtOpen.Value.Trim().Equals("CLOSE"))
            {
                CloseWindow(); //关闭窗口
            }
        }


        public static void Reimport(string sBJU002, string sBJU003, string sBJLY, string sBJFLID, string sBJDHQLY, string sBJRQ, string sJGBID, string sJGCIDS, string sXSQYID, string sHSBZ, string sTBJCLID, string sLBJCLID, string sTJ, string sLJ, string sNeedUpdBJDHQCLCB, string sJCLLX, string sLJJCLLX, string sPJLX, string sFKQXNR, string sSYDWID, string sCPBJMRXSWS, string sWBBJDID, string sSELBJDID, String sBJDID, CMISproSession tSession, ref String sMsg)
        {

        }

        /// <summary>
        /// 删除导入内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSCDRNR_Click(object sender, EventArgs e)
        {
            // Deleting a record removes its rows from XLWBBJDML, XLWBBJDLM, XLWBBJDNR and
            // XLWBBJDMX inside one dbERP transaction. Any exception rolls all four deletes back
            // and shows the exception text.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }


            //写入解决方案信息
            string sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            string sSelBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim();
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tDS = new SqlBuilder(dbERP);
            // Records with a blank quote id skip the XLXSBJDMX check of the other branch and go
            // straight to confirmation.
            if (sSelBJDID.Equals(""))//不用生成外部报价单的
            {
                // Confirmation spans two postbacks. An empty answer asks the question and returns,
                // and the user's answer re-enters this handler. "N" clears the answer and stops;
                // "Y" clears it and falls through to the delete. The grid refresh at the end runs
                // only after a delete attempt.
                Confirm.Register("IsQD", "是否确认删除导入内容？");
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
                    dbERP.BeginTrans();
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDML ");
                    tDS.Add("  where XLWBBJDML_WBBJDID=:pWBBJDID and XLWBBJDML_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDLM ");
                    tDS.Add("  where XLWBBJDLM_WBBJDID=:pWBBJDID and XLWBBJDLM_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDNR ");
                    tDS.Add("  where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDMX ");
                    tDS.Add("  where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    dbERP.CommitTrans();
                }
                catch (Exception ex)
                {
                    ShowMessage("删除失败！" + ex);
                    dbERP.RollbackTrans();
                }
            }
            else
            {
                // If any XLXSBJDMX row refers to this record and quote (the same test that sets
                // BlueFlag), deletion is refused before confirmation is asked.
                string sSql = @"select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where 1 = 1 and XLXSBJDMX_WBBJDID= :pWBBJDID  and XLXSBJDMX_BJDID= :pBJDID";
                if (ExistsWBBJDRecord(sSql, sWBBJDID, sSelBJDID)) 
                {
                    ShowMessage("已经导入报价单，不允许删除！");
                    return;
                }
                Confirm.Register("IsQD", "是否确认删除导入内容？");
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
                    dbERP.BeginTrans();
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDML ");
                    tDS.Add("  where XLWBBJDML_WBBJDID=:pWBBJDID and XLWBBJDML_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDLM ");
                    tDS.Add("  where XLWBBJDLM_WBBJDID=:pWBBJDID and XLWBBJDLM_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDNR ");
                    tDS.Add("  where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    tDS.Clear();
                    tDS.Add("delete from XLWBBJDMX ");
                    tDS.Add("  where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
                    tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tDS.ParamByName("pBJDID").Value = sSelBJDID;
                    dbERP.ExecSQL(tDS);
                    dbERP.CommitTrans();
                }
                catch (Exception ex)
                {
                    ShowMessage("删除失败！" + ex);
                    dbERP.RollbackTrans();
                }
            }
            // Requeries the grid after the delete attempt, whether it committed or rolled back.
            btnCallBack_Click(null, null);
        }


        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCallBack_Click(object sender, EventArgs e)
        {
            // Requeries the grid through moduleGV_PageIndexChanging; it is the callback button of
            // the Excel import dialog and runs after every delete.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// 刷新数据并定位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCallBack2_Click(object sender, EventArgs e)
        {

            // Runs after a designer save has been imported. It requeries the grid, then finds the
            // record created by the stamped import and selects it.
            moduleGV_PageIndexChanging(null, null);
            string sWBBJDID = "";//写入解决方案信息
            string sSelBJDID = "";
            string sMLFZH = "0";
            if (!txtTimeSpan.Value.Trim().Equals(""))
            {
                TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sDS = new SqlBuilder(tDB);
                sDS.Clear();
                sDS.Add("select top 1 XLWBBJDML_WBBJDID,XLWBBJDML_MLFZH from XLWBBJDML  where  XLWBBJDML_DRSJ = :pDRSJ and XLWBBJDML_WHRID = :pWHRID order by XLWBBJDML_WBBJDID ");
                sDS.ParamByName("pWHRID").Value = txtTimeSpan.Value.Split('|')[0];
                sDS.ParamByName("pDRSJ").Value = CMISproConvert.StrToDateTime(txtTimeSpan.Value.Split('|')[1]);
                DataSet dsTemp = tDB.OpenDataSet(sDS);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    sWBBJDID = dsTemp.Tables[0].Rows[0][0].ToString().Trim();
                    sMLFZH = dsTemp.Tables[0].Rows[0][1].ToString().Trim();
                }
                else
                {
                    return;
                }
                sSelBJDID = PageParam.GetRTrimString("BJDID").Equals("") ? " " : PageParam.GetRTrimString("BJDID"); 
                //查询结果集
                int iRow = -1;
                // Repeats GetQuerySql's filters and ordering, without the BlueFlag join, so the
                // loop index below follows the order in which the grid query returns records.
                sDS.Clear();
                sDS.Add("SELECT XLWBBJDML_WBBJDID,XLWBBJDML_BJDID,XLWBBJDML_WBBJDMC,XLWBBJDML_EXCEL,XLWBBJDML_SHEET,XLWBBJDML_DRSJ,");
                sDS.Add("  case when isnull(HTGD_HTBH,' ')=' ' then HT_HTBH else HTGD_HTBH end as HTBH, case when isnull(HTGD_HTBH,' ')=' ' then HT_MC else HTGD_MC end as HTMC,XLWBBJDML_HTBH, ");
                sDS.Add("  XLWBBJDML_WHR,XLWBBJDML_WHSJ ");
                sDS.Add("  from XLWBBJDML ");
                sDS.Add("  left join HTGD on HTGD_HTBH=XLWBBJDML_HTBH ");
                sDS.Add("  left join HT on HT_HTBH=XLWBBJDML_HTBH and isnull(HT_HTBG,'N')='N'");
                sDS.Add("      where 1=1 ");
                sDS.Add("  and (XLWBBJDML_SJLY = 'BJCP' or XLWBBJDML_SJLY = 'XSHT') ");

                sDS.Add("  and XLWBBJDML_BJDID =:pBJDID ");

                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH"))) {
                    sDS.Add(" and XLWBBJDML_HTBH = :pHTBH ");
                    sDS.ParamByName("pHTBH").Value = XLBJDUtils.FetEmptyStr(this.PageParam.GetRTrimString("HTBH"));
                }
                sDS.Add("  order by XLWBBJDML_WBBJDID ");
                sDS.ParamByName("pBJDID").Value = XLBJDUtils.FetEmptyStr(sSelBJDID);
                DataSet ds = tDB.OpenDataSet(sDS);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // iRow stays -1 when the new record is not in the list, which leaves the grid
                    // with no selection.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string sKey = ds.Tables[0].Rows[i]["XLWBBJDML_WBBJDID"].ToString().Trim();
                        if (sKey.Equals(sWBBJDID))
                        {
                            iRow = i;
                            break;
                        }
                    }
                }
                ContentGrid.SelectedIndex = iRow;
            }
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            
        }

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double-clicking a row acts like the detail button, including all of its checks.
            btnWBBJDMX_Click(null, null);
        }

        /// <summary>
        /// 获得查询语句
        /// </summary>
        /// <returns></returns>
        private string GetQuerySql()
        {
            // Builds the grid query: one row per XLWBBJDML record of the current quote whose SJLY
            // is BJCP or XSHT. Contract number and name come from HTGD when HTGD_HTBH is
            // non-blank, otherwise from HT rows whose HT_HTBG is null or "N". BlueFlag is "Y" when
            // the XLXSBJDMX subquery finds the same quote and record.
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("SELECT XLWBBJDML_WBBJDID,XLWBBJDML_BJDID,XLWBBJDML_WBBJDMC,XLWBBJDML_EXCEL,XLWBBJDML_SHEET,XLWBBJDML_DRSJ,");
            sSql.AppendLine("  case when isnull(HTGD_HTBH,' ')=' ' then HT_HTBH else HTGD_HTBH end as HTBH, case when isnull(HTGD_HTBH,' ')=' ' then HT_MC else HTGD_MC end as HTMC,XLWBBJDML_HTBH, ");
            sSql.AppendLine("  XLWBBJDML_WHR,XLWBBJDML_WHSJ,case when isnull(XLXSBJDMX_WBBJDID,' ')<>' '  then 'Y' else 'N' end as BlueFlag,XLWBBJDML_MLFZH,XLWBBJDML_FS,XLWBBJDML_FSXH ");
            sSql.AppendLine("  from XLWBBJDML ");
            sSql.AppendLine("  left join HTGD on HTGD_HTBH=XLWBBJDML_HTBH ");
            sSql.AppendLine("  left join HT on HT_HTBH=XLWBBJDML_HTBH and isnull(HT_HTBG,'N')='N'");

            sSql.AppendLine("  left join  (");
            // The subquery is limited by the same :pBJDID as the outer filter. DISTINCT leaves at
            // most one joined row per record, so the left join never duplicates grid rows.
            sSql.AppendLine("              SELECT  distinct XLXSBJDMX_BJDID, XLXSBJDMX_WBBJDID FROM XLXSBJDMX  where XLXSBJDMX_BJDID=:pBJDID");
            sSql.AppendLine("              ) b on b.XLXSBJDMX_BJDID=XLWBBJDML_BJDID and b.XLXSBJDMX_WBBJDID= XLWBBJDML_WBBJDID");

            sSql.AppendLine("      where 1=1 ");
            sSql.AppendLine("  and (XLWBBJDML_SJLY = 'BJCP' or XLWBBJDML_SJLY = 'XSHT') ");

            sSql.AppendLine("  and XLWBBJDML_BJDID =:pBJDID ");
            // The contract filter and its parameter are added only when an HTBH page parameter is
            // present. Values go into entity.Param rather than into the SQL text.
            if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH")))
            {
                sSql.AppendLine("  and XLWBBJDML_HTBH = :pHTBH ");
                entity.Param.Add("pHTBH", XLBJDUtils.FetEmptyStr(this.PageParam.GetRTrimString("HTBH")));
            }
            entity.Param.Add("pBJDID", XLBJDUtils.FetEmptyStr(sXLBJDID));
            sSql.AppendLine("  order by XLWBBJDML_WBBJDID ");

            return sSql.ToString();
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitGridView(string sXLBJDID)
        {
            // A blank quote id means the page works on contract imports: the contract columns are
            // shown and the detail button gets the product caption at width 130. Otherwise the
            // contract columns are hidden and the quote-detail caption uses width 142.
            if (sXLBJDID.Equals(""))
            {
                ContentGrid.FindColumnByFieldName("HTBH").Visible = true;
                ContentGrid.FindColumnByFieldName("HTMC").Visible = true;
                btnWBBJDMX.Caption = "查看外部线缆产品";
                btnWBBJDMX.Width = new Unit(130);
            }
            else
            {
                ContentGrid.FindColumnByFieldName("HTBH").Visible = false;
                ContentGrid.FindColumnByFieldName("HTMC").Visible = false;
                btnWBBJDMX.Caption = "查看外部报价单明细";
                btnWBBJDMX.Width = new Unit(142);
            }
        }

        /// <summary>
        /// 出BBYS　报表
        /// </summary>
        /// <param name="sBJDID"></param>

        protected void OpenBB(string sBJDID, string sTimeSpan)
        {
            //首先设置写入的参数
            lock (dicReadBBYSLock)
            {
                // Arms the one-shot flag before the designer opens, so ReadBBYS imports exactly
                // one later save post from this user.
                if (dicReadBBYS.ContainsKey(tSession.UserId))
                {
                    dicReadBBYS[tSession.UserId] = "N";
                }
                else
                {
                    dicReadBBYS.Add(tSession.UserId, "N");
                }
            }
            //acx控件
            string strClientReportWizard = "";
            string strClientWizard = "";
            string strSave = "";
            string strReportEncoded = "";
            //BBYS设置
            BidFormConfig tPZXX = XLBJDUtils.GetQuotationConfig(100860000);
            string sCPML = tPZXX.SalesProductCategory;
            string sXSPWQD = tPZXX.SalesPositionList;
            string sXSYZ = this.PageParam.GetRTrimString("XSYZ");
            string sXSYXJ = this.PageParam.GetRTrimString("XSYXJ");
            string sXSYSCP = this.PageParam.GetRTrimString("XSYSCP");
            string sXSBH = this.PageParam.GetRTrimString("XSBH");
            string sXSCPBJXJ = this.PageParam.GetRTrimString("XSCPBJXJ");
            bool bXsGWBM = XLBJDUtils.HasAnyQuoteLinkRecords();
            string sHTBH = "";
            if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH")))
            {
                sHTBH = this.PageParam.GetRTrimString("HTBH");
            }
            // dicAllGDLM supplies the header titles, while dicDRLM decides which codes become
            // columns and in what order.
            Dictionary<string, string> dicAllGDLM = GetGDLM();
            Dictionary<string, string> dicDRLM = GetDRLM(sXSYXJ, sXSYSCP, sXSYZ, sXSBH, sXSCPBJXJ, sCPML, sXSPWQD, bXsGWBM, sBJDID);
            ComponentCategoryInfo tFL = XLBJDUtils.GetBJFLXXByBJDID(sBJDID);
            // A non-blank JMBGSBM of the quote's category replaces the title of code O, and codes
            // from GetBidYzzLmMapFor add or override titles; GetAllGDLM builds the same map.
            if (!string.IsNullOrEmpty(tFL.XLXSBJFL_JMBGSBM.Trim()))
            {
                dicAllGDLM["O"] = tFL.XLXSBJFL_JMBGSBM.Trim();
            }
            //追加外部报价单中已有的
            Dictionary<String, String> dicWBBJDYZZ = XLWBBJDUtils.GetBidYzzLmMapFor(sBJDID);
            foreach (KeyValuePair<string, string> kvp in dicWBBJDYZZ)
                dicAllGDLM[kvp.Key] = kvp.Value;
            //说明：写入的字段必须按1,8,9,3,2,A,4,5,6,7,B,D,F,C,E,G,H,I,J,K,L,M,N,O,P
            int iColNum = 1;
            //设置报价单标题
            String strBBYS_Nr = "<?xml version=\"1.0\" encoding=\"GB2312\"?>";
            // The report starts with an XML header and empty Rows and DataSets sections. Only
            // column widths and a single header row are filled in, so the user enters data from
            // row 2 downward, which is where ReadBBYS starts reading.
            strBBYS_Nr += "<Report Version=\"1.3\" Name=\"新报表\" Created=\"2015-08-20 08:59:13\" Modified=\"2015-08-20  08:59:13\" PaperWidth=\"8268\" PaperHeight=\"11693\" RowCount=\"1\" ColumnCount=  \"9\">";
            strBBYS_Nr += "<DataSets></DataSets><Variables></Variables><AliasList></AliasList><Images></Images><Rows></Rows><Columns>";
            //设置宽度
            foreach (string key in dicDRLM.Keys)
            {
                string sKey = key;
                // Codes 8, G, H, I, K and N get width 1300. iColNum still advances for every code,
                // so a column's number is its code's position in dicDRLM. For example, with codes
                // 1,8,9,... code 8 is column 2.
                if (sKey.Equals("8") || sKey.Equals("G") || sKey.Equals("H") || sKey.Equals("I") || sKey.Equals("K") || sKey.Equals("N"))
                    strBBYS_Nr += " <Column Column=\"" + iColNum.ToString().Trim() + "\" Width= \"1300\"/>";
                iColNum++;
            }
            strBBYS_Nr += "  </Columns><Cells>";
            strBBYS_Nr += "<Style Type=\"A\" DisplayFormat=\"\" FontName=\"宋体\" FontSize=\"9\" FontColor=\"#000000\" FontBold=\"N\"   FontItalic=\"N\" FontUnderline=\"N\" FontStrikeout=\"N\" LeftBorderStyle=\"0\" LeftBorderColor=\"#000000\" LeftBorderWidth=\"0\"   TopBorderStyle=\"0\" TopBorderColor=\"#000000\" TopBorderWidth=\"0\" RightBorderStyle=\"0\" RightBorderColor=\"#000000\" RightBorderWidth=  \"0\" BottomBorderStyle=\"0\" BottomBorderColor=\"#000000\" BottomBorderWidth=\"0\" DiagLT2RBStyle=\"0\" DiagLT2RBColor=\"#000000\"   DiagLT2RBWidth=\"0\" DiagLB2RTStyle=\"0\" DiagLB2RTColor=\"#000000\" DiagLB2RTWidth=\"0\" Color=\"#FFFFFF\" Transparent=\"N\" Pattern=\"1\"   PatternColor=\"#000000\" HAlignment=\"A\" VAlignment=\"C\" LeftMargin=\"39\" TopMargin=\"39\" RightMargin=\"39\" BottomMargin=\"39\"   ThreePartText=\"N\" TextControl=\"C\" LineSpace=\"1\" Locked=\"N\" Preview=\"Y\" Print=\"Y\" SmallFontWordWrap=\"N\" FormatFont=\"N\"><Cell Row=\"0\" Column=\"0\" Name=\"新报表\"/></Style>  ";

            strBBYS_Nr += "<Style FontSize=\"12\" FontBold=\"Y\" HAlignment=\"C\"> ";
            iColNum = 1;
            foreach (string key in dicDRLM.Keys)
            {
                string sKey = key;
                string sWidth = "";
                if (sKey.Equals("8") || sKey.Equals("N")) sWidth = " width=\"180\"";
                // Each header cell sits in Row 1, at the column number of its code, with the
                // code's title as Value. Codes 8 and N also get a width attribute of 180.
                strBBYS_Nr += " <Cell Row=\"1\" Column=\"" + iColNum.ToString().Trim() + "\" Value=\"" + dicAllGDLM[sKey] + "\"" + sWidth + "/> ";
                iColNum++;
            }
            strBBYS_Nr += "</Style></Cells></Report>";

            //压缩,请用zip,viso压缩，不用rar压缩
            byte[] bts = new byte[0];
            // The report is encoded with Encoding.Default, zlib-compressed and Base64-encoded.
            // ReadBBYS reverses exactly these steps, so both sides must keep the same encoding and
            // compressor.
            bts = System.Text.Encoding.Default.GetBytes(strBBYS_Nr);
            byte[] btESS = new byte[0];
            btESS = ZlibCompress.CompressBytes(bts);
            strReportEncoded = System.Convert.ToBase64String(btESS);
            try
            {
                //获得返回参数
                string functionback = txtSource.ClientID;
                //Open BBYS
                string sRun = String.Format("document.all.ActiveXBBForBBYS.OperationType = 'DesignReport';document.all.ActiveXBBForBBYS.EncodedReport = '{0}';",
                          strReportEncoded);

                // Script bound to the control's OnSave event. SaveBB form-encodes the edited
                // report and the context values, each JavaScript-encoded into the script, and
                // POSTs them to this page, where Page_Load sees BBYS and calls ReadBBYS. When the
                // request completes, the script clicks the owner page's callback element and
                // closes the designer window, alerting on timeout or abort.
                strSave = " <script language='JavaScript' for='ActiveXBBForBBYS' event='OnSave'>";
                strSave+=" function AddPostParam1(sParamsPref, sParamName, sParamValue) "
                +" { "
                +" if (sParamsPref.length > 0)" 
                +" sParamsPref += '&';" 
                +" return sParamsPref + encodeURIComponent(sParamName) + '=' +" 
                +" encodeURIComponent(sParamValue);" 
                +" } "
                +" function ShowCodeClassDialog1(executor, eventArgs) " 
                +" { "  
                +"   top._GT_CURRENT.owner.document.getElementById('ctl00_CPHButton_btnCallBack2').click();"
                  + " top._GT_CURRENT.owner.GT_MinWindow._close();"
                +" if (executor.get_responseAvailable()) " 
                +" { " 
                +" } " 
                +" else " 
                +" { " 
                +"   if (executor.get_timedOut()) "  
                +"    { " 
                +"       alert('连接超时！');" 
                +"    }" 
                +"   else if (executor.get_aborted()) " 
                +"    { "
                +"       alert('操作被终止！'); "
                + "    } "
                +"     } "
                +" } "
                +" function SaveBB(sBBYS)" 
                +" { "
                +" var sParams = ''; "
                +" sParams = AddPostParam1(sParams, 'BBYS', sBBYS);"  
                + " sParams = AddPostParam1(sParams, 'BJDID', '" + HttpUtility.JavaScriptStringEncode(sBJDID) + "');"
                + " sParams = AddPostParam1(sParams, 'TimeSpan', '" + HttpUtility.JavaScriptStringEncode(sTimeSpan) + "');"  
                +" sParams = AddPostParam1(sParams, 'XSYXJ', '" + HttpUtility.JavaScriptStringEncode(sXSYXJ) + "');" 
                +" sParams = AddPostParam1(sParams, 'XSYZ', '" + HttpUtility.JavaScriptStringEncode(sXSYZ) + "');"
                +" sParams = AddPostParam1(sParams, 'XSYSCP', '" + HttpUtility.JavaScriptStringEncode(sXSYSCP) + "');" 
                +" sParams = AddPostParam1(sParams, 'XSBH', '" + HttpUtility.JavaScriptStringEncode(sXSBH) + "');"    
                + " sParams = AddPostParam1(sParams, 'HTBH', '" + HttpUtility.JavaScriptStringEncode(sHTBH) + "');"
                +" sParams = AddPostParam1(sParams, 'XSCPBJXJ', '" + HttpUtility.JavaScriptStringEncode(sXSCPBJXJ) + "');" 
                +" var wRequest =  new Sys.Net.WebRequest(); " 
                +" wRequest.set_url('../../components/N_XLXSBJ/XLBJD_WBBJDDRList.aspx'); " 
                +" wRequest.set_httpVerb('POST'); " 
               +" wRequest.set_body(sParams); " 
               +" wRequest.add_completed(ShowCodeClassDialog1);" 
              +" wRequest.invoke(); "   
            	+" } "   
                +" SaveBB(ActiveXBBForBBYS.EncodedReport); "   
            	+" </script> ";
                // The designer page receives the load script as sRun and the save script as Save.
                // When its dialog closes, the callback clicks btnOpenFZR, which requeries and
                // opens the new record.
                TPageParams tParm = new TPageParams();
                tParm.Title = "复制内容导入";
                tParm.UrlPath = "../N_MODEL/Dialog/BBYS_YSSJ.aspx";
                tParm.AddString("BBLink", "Y");
                tParm.AddExtString("sRun", sRun.Trim());
                tParm.AddExtString("Save", strSave);
                tParm.AddExtString("Wizard", strClientWizard);
                tParm.AddExtString("ReportWizard", strClientReportWizard);
                tParm.AddString("FormTitle", "报表样式");
                //弹出窗体回调
                string sCbkFunction = "function CallBackOpenMXFun() { document.getElementById('" + btnOpenFZR.ClientID.ToString() + "').click(); }";
                OpenFuncModuleDialogWithCallBack(100210034, tParm, "CallBackOpenMXFun", sCbkFunction);
            }
            catch
            {
                // A failure while building the scripts or opening the dialog only shows a message;
                // the flag armed above stays "N".
                ShowMessage("打开报表失败！");
            }
        }

        public void ReadBBYS(string sRep, string sBJDID, string sTimeSpan, string sXSYXJ, string sXSYZ, string sXSYSCP, string sXSBH, string sHTBH, string sXSCPBJXJ)
        {
            bool bReadFlag = false;
            // Checks and flips the flag in one locked step, so only one of two concurrent posts
            // from the same user can pass. A post that finds no armed flag returns without doing
            // anything.
            lock (dicReadBBYSLock)
            {
                if (dicReadBBYS.ContainsKey(tSession.UserId) && dicReadBBYS[tSession.UserId] == "N")
                {
                    dicReadBBYS[tSession.UserId] = "Y";
                    bReadFlag = true;
                }
            }
            if (bReadFlag)
            {
                Dictionary<String, String> dicLMBH = new Dictionary<String, String>();//获得栏目列表
                BidFormConfig tPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                string sCPML = tPZXX.SalesProductCategory;
                string sXSPWQD = tPZXX.SalesPositionList;
                Boolean bXsGWBM = XLBJDUtils.HasAnyQuoteLinkRecords();
                dicLMBH.Clear();
                // Maps a report column number, as text, to the insert parameter of that content
                // column: column 1 goes to XLWBBJDNR_LMNR01, and so on up to 25. Cells in any
                // other column are not stored.
                dicLMBH.Add("1", "XLWBBJDNR_LMNR01");
                dicLMBH.Add("2", "XLWBBJDNR_LMNR02");
                dicLMBH.Add("3", "XLWBBJDNR_LMNR03");
                dicLMBH.Add("4", "XLWBBJDNR_LMNR04");
                dicLMBH.Add("5", "XLWBBJDNR_LMNR05");
                dicLMBH.Add("6", "XLWBBJDNR_LMNR06");
                dicLMBH.Add("7", "XLWBBJDNR_LMNR07");
                dicLMBH.Add("8", "XLWBBJDNR_LMNR08");
                dicLMBH.Add("9", "XLWBBJDNR_LMNR09");
                dicLMBH.Add("10", "XLWBBJDNR_LMNR10");
                dicLMBH.Add("11", "XLWBBJDNR_LMNR11");
                dicLMBH.Add("12", "XLWBBJDNR_LMNR12");
                dicLMBH.Add("13", "XLWBBJDNR_LMNR13");
                dicLMBH.Add("14", "XLWBBJDNR_LMNR14");
                dicLMBH.Add("15", "XLWBBJDNR_LMNR15");
                dicLMBH.Add("16", "XLWBBJDNR_LMNR16");
                dicLMBH.Add("17", "XLWBBJDNR_LMNR17");
                dicLMBH.Add("18", "XLWBBJDNR_LMNR18");
                dicLMBH.Add("19", "XLWBBJDNR_LMNR19");
                dicLMBH.Add("20", "XLWBBJDNR_LMNR20");
                dicLMBH.Add("21", "XLWBBJDNR_LMNR21");
                dicLMBH.Add("22", "XLWBBJDNR_LMNR22");
                dicLMBH.Add("23", "XLWBBJDNR_LMNR23");
                dicLMBH.Add("24", "XLWBBJDNR_LMNR24");
                dicLMBH.Add("25", "XLWBBJDNR_LMNR25");//专用

                List<string> lCol = new List<string>();
                lCol.Clear();


                int iCol = 0; //实际列号
                int iCol5 = -1;
                int iCol6 = -1;
                int iColB = -1;
                int iColG = -1;
                int iColH = -1;

                Dictionary<String, String> dicDRLM = GetDRLM(sXSYXJ, sXSYSCP, sXSYZ, sXSBH, sXSCPBJXJ, sCPML, sXSPWQD, bXsGWBM,  sBJDID);

                // Finds the report column numbers of codes 5, 6, B, G and H by walking dicDRLM in
                // the order OpenBB used for the columns. For example, with codes
                // 1,8,9,3,2,A,4,5,6,7,F, code 5 is column 8 and code 6 is column 9. Codes that are
                // absent keep -1, which no cell column matches.
                foreach (string key in dicDRLM.Keys)
                {
                    string sKey = key;
                    iCol++;
                    if (sKey.Equals("5"))
                        iCol5 = iCol;
                    if (sKey.Equals("6"))
                        iCol6 = iCol;
                    if (sKey.Equals("B"))
                        iColB = iCol;
                    if (sKey.Equals("G"))
                        iColG = iCol;
                    if (sKey.Equals("H"))
                        iColH = iCol;
                }
                //准备写XLWBBJDNR 的数据
                #region 准备写XLWBBJDNR 的数据
                Dictionary<Int32, Boolean> dicZDL = new Dictionary<Int32, bool>();//规格型号助手写的栏目
                // Columns whose code comes from GetBidYzzLmMapFor are also stored as numbers;
                // dicZDL holds their column numbers.
                Dictionary<String, String> dicYZZ = XLWBBJDUtils.GetBidYzzLmMapFor(sBJDID);
                iCol = 0;
                foreach (string key in dicDRLM.Keys)
                {
                    string sKey = key;
                    iCol++;
                    if (dicYZZ.ContainsKey(sKey))
                        if (!dicZDL.ContainsKey(iCol)) dicZDL.Add(iCol, true);
                }
                String sRow = "";//读取的行
                String sCol = "";
                String sValue = "";
                // Imports without a quote id are stored under a single space, the value the grid
                // handlers send as SELBJDID.
                if (sBJDID.Equals(""))//新增时对应新行
                {
                    sBJDID = " ";
                }
                // bExistDR becomes true after the first inserted row and shows that a record
                // exists. sWBBJDID collects every created record id as ",id1,id2". sOldRow_T keeps
                // the highest row number written. iZFS counts the split records, starting at 1.
                bool bExistDR = false;//开始记录导入的信息记为true
                String sWBBJDID = "";//导入时一个新的ID
                String sDRSJ = "";
                Double sOldRow_T = 0;//读取到的最大行号
                //增加数据导入分报价单功能
                String sNewWBBJDID = "";
                int iZFS = 1;
                #endregion


                // The time part of the stamp becomes DRSJ of every record created here; the stamp
                // lookups in btnOpenMXByFZNR_Click and btnCallBack2_Click match on it.
                sDRSJ = sTimeSpan.Split('|')[1];
                byte[] btESS = Convert.FromBase64String(sRep);
                byte[] btS = new byte[0];
                btS = ZlibCompress.DecompressBytes(btESS);
                sRep = System.Text.Encoding.Default.GetString(btS, 0, btS.Length);
                // An empty decoded report writes nothing.
                if (!string.IsNullOrEmpty(sRep.Trim()))//有记录
                {
                    TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder tDS = new SqlBuilder(dbERP);
                    try
                    {
                        // Everything below, including ComplementXLWBBJDML for each record, runs
                        // inside this transaction. An exception rolls it back and only shows the
                        // exception's message.
                        dbERP.BeginTrans();


                        tDS.Clear();
                        tDS.Add("insert into XLWBBJDNR(");
                        tDS.Add("  XLWBBJDNR_BJDID, XLWBBJDNR_WBBJDID, XLWBBJDNR_DRHH, ");
                        tDS.Add("  XLWBBJDNR_LMNR01, XLWBBJDNR_LMNR02, XLWBBJDNR_LMNR03, XLWBBJDNR_LMNR04, XLWBBJDNR_LMNR05, XLWBBJDNR_LMNR06,");
                        tDS.Add("  XLWBBJDNR_LMNR07, XLWBBJDNR_LMNR08, XLWBBJDNR_LMNR09,XLWBBJDNR_LMNR10,XLWBBJDNR_LMNR11,XLWBBJDNR_LMNR12, ");
                        tDS.Add("  XLWBBJDNR_LMNR13,XLWBBJDNR_LMNR14,XLWBBJDNR_LMNR15,XLWBBJDNR_LMNR16,XLWBBJDNR_LMNR17,XLWBBJDNR_LMNR18,");
                        tDS.Add("  XLWBBJDNR_LMNR19,XLWBBJDNR_LMNR20,XLWBBJDNR_LMNR21,XLWBBJDNR_LMNR22,XLWBBJDNR_LMNR23,XLWBBJDNR_LMNR24,XLWBBJDNR_LMNR25)");
                        tDS.Add("values (:XLWBBJDNR_BJDID, :XLWBBJDNR_WBBJDID, :XLWBBJDNR_DRHH, ");
                        // One parameterised insert is reused for every row. Before each ExecSQL
                        // all 25 content parameters are set, unused ones to an empty string, and
                        // isnull turns any null value into a single space.
                        tDS.Add("  isnull(:XLWBBJDNR_LMNR01,' '), isnull(:XLWBBJDNR_LMNR02,' '), isnull(:XLWBBJDNR_LMNR03,' '), isnull(:XLWBBJDNR_LMNR04,' '), isnull(:XLWBBJDNR_LMNR05,' '), isnull(:XLWBBJDNR_LMNR06,' '),");
                        tDS.Add("  isnull(:XLWBBJDNR_LMNR07,' '), isnull(:XLWBBJDNR_LMNR08,' '), isnull(:XLWBBJDNR_LMNR09,' '), isnull(:XLWBBJDNR_LMNR10,' '), isnull(:XLWBBJDNR_LMNR11,' '), isnull(:XLWBBJDNR_LMNR12,' '),");
                        tDS.Add("  isnull(:XLWBBJDNR_LMNR13,' '), isnull(:XLWBBJDNR_LMNR14,' '), isnull(:XLWBBJDNR_LMNR15,' '), isnull(:XLWBBJDNR_LMNR16,' '), isnull(:XLWBBJDNR_LMNR17,' '), isnull(:XLWBBJDNR_LMNR18,' '),");
                        tDS.Add("  isnull(:XLWBBJDNR_LMNR19,' '), isnull(:XLWBBJDNR_LMNR20,' '), isnull(:XLWBBJDNR_LMNR21,' '), isnull(:XLWBBJDNR_LMNR22,' '), isnull(:XLWBBJDNR_LMNR23,' '), isnull(:XLWBBJDNR_LMNR24,' '),");
                        tDS.Add("  isnull(:XLWBBJDNR_LMNR25,' '))");
                        #region 转换数据
                        // The report is read as Report/Cells. Its children are Style groups, each
                        // holding Cell elements with Row, Column and Value attributes. Consecutive
                        // cells with the same Row value are treated as one row.
                        XmlDocument _xml = new XmlDocument();
                        _xml.LoadXml(sRep);
                        XmlNode root = _xml.SelectSingleNode("Report");
                        XmlNodeList nltable = root.SelectNodes("Cells");
                        // iRCount is the last row number written, starting at 1 for the header
                        // row. It is used to detect gaps between rows and split boundaries.
                        int iRCount = 1;//读取成功的行数
                        foreach (XmlNode n1 in nltable)
                        {
                            for (int i = 0; i < n1.ChildNodes.Count; i++)
                            {
                                XmlNode data = n1.ChildNodes[i];
                                if (data.ChildNodes.Count > 0)
                                {
                                    int j = 0;
                                    for (; j < data.ChildNodes.Count; j++)
                                    {
                                        sRow = data.ChildNodes[j].Attributes["Row"].Value.Trim();
                                        sCol = data.ChildNodes[j].Attributes["Column"].Value.Trim();
                                        // Skips the cells of rows 0 and 1, the report's own cell
                                        // and the header, and keeps the first cell at row 2 or
                                        // more as the pending cell. If a group has no such cell, j
                                        // runs past the end, the next loop does not run, and the
                                        // final check skips the group because sRow is then below
                                        // 2.
                                        if (CMISproConvert.StrToFloat(sRow) >= 2)
                                        {
                                            sValue = data.ChildNodes[j].Attributes["Value"].Value.Trim();
                                            break;
                                        }
                                    }
                                    //然后写入内容
                                    lCol.Clear();
                                    for (j++; j < data.ChildNodes.Count; j++)//这里j是++的，与上句结合
                                    {
                                        // Each pass looks at the next cell while the previous one
                                        // is pending. A different Row means the pending cell was
                                        // the last of its row, so it is stored and the whole row
                                        // is inserted. The same Row only stores the pending cell's
                                        // value. Either way, the pending cell then moves on to the
                                        // cell just read.
                                        if (!sRow.Equals(data.ChildNodes[j].Attributes["Row"].Value.Trim()))
                                        {
                                            if (dicLMBH.ContainsKey(sCol))
                                            {
                                                // Columns 5 and 6, column B when shown, columns G
                                                // and H when shown, and the columns in dicZDL are
                                                // stored as StrToFloat(value).ToString(), so "12.50"
                                                // is saved as "12.5". All other columns keep the
                                                // trimmed text.
                                                if (sCol.Equals(iCol5.ToString()) || sCol.Equals(iCol6.ToString().Trim()))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else if (sXSYXJ == "Y" && sCol.Equals(iColB.ToString()))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else if (sXSCPBJXJ == "Y" && (sCol.Equals(iColG.ToString()) || sCol.Equals(iColH.ToString())))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else if (dicZDL.ContainsKey(CMISproConvert.StrToInt(sCol)))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = sValue;

                                                // lCol records which content columns were set for
                                                // the current row, so the clearing loop below resets
                                                // only the others.
                                                lCol.Add(sCol);
                                            }
                                            // The first row flushed in the whole import creates
                                            // the first record before anything is inserted.
                                            if (!bExistDR)
                                            {
                                                sNewWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                                                sWBBJDID = sWBBJDID + "," + sNewWBBJDID;
                                                InsertWBBJDML(sBJDID, sNewWBBJDID, sHTBH, sDRSJ,  tSession);
                                            }
                                            // Clears every content parameter not set for this row,
                                            // since the SqlBuilder still holds the values of the
                                            // previous row.
                                            for (int k = 1; k <= dicLMBH.Count; k++)
                                            {
                                                if (!lCol.Contains(k.ToString().Trim()))
                                                {
                                                    tDS.ParamByName(dicLMBH[k.ToString().Trim()]).Value = "";
                                                }
                                            }

                                            // Split boundary: once a row number passes 1 +
                                            // Rcount*iZFS, the current record is closed and a new
                                            // one is created. With Rcount 100, rows 2..101 go to
                                            // record 1; row 102 exceeds 101, so record 2 starts
                                            // and takes rows 102..201.
                                            if (CMISproConvert.StrToInt(sRow) > (1 + Rcount * iZFS))
                                            {
                                                // Rows missing before the boundary are first filled
                                                // with blank rows in the record being closed.
                                                // InsertBlankRow(iRCount, 2 + Rcount*iZFS) writes
                                                // iRCount+1 through 1 + Rcount*iZFS; with a last row
                                                // of 95 and Rcount 100, that gives blank rows
                                                // 96..101.
                                                if ((1 + Rcount * iZFS - iRCount) > 1)
                                                    InsertBlankRow(sBJDID, sNewWBBJDID, iRCount, 2 + Rcount * iZFS);
                                                iRCount = 1 + Rcount * iZFS;
                                                iZFS++;
                                                sNewWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                                                sWBBJDID = sWBBJDID + "," + sNewWBBJDID;
                                                InsertWBBJDML(sBJDID, sNewWBBJDID, sHTBH, sDRSJ,  tSession);
                                            }
                                            // Gaps inside a record are filled as well: after row
                                            // 5, a next row 8 first produces blank rows 6 and 7.
                                            // The content row keeps its report row number as DRHH.
                                            if ((CMISproConvert.StrToInt(sRow) - iRCount) > 1)
                                                InsertBlankRow(sBJDID, sNewWBBJDID, iRCount, CMISproConvert.StrToInt(sRow));//在中间插入不包括此行
                                            tDS.ParamByName("XLWBBJDNR_BJDID").Value = sBJDID;
                                            tDS.ParamByName("XLWBBJDNR_WBBJDID").Value = sNewWBBJDID;
                                            tDS.ParamByName("XLWBBJDNR_DRHH").Value = CMISproConvert.StrToFloat(sRow);
                                            dbERP.ExecSQL(tDS);
                                            iRCount = CMISproConvert.StrToInt(sRow);
                                            lCol.Clear();
                                            bExistDR = true;//默认此行有内容
                                        }
                                        else
                                        {
                                            if (dicLMBH.ContainsKey(sCol))
                                            {
                                                if (sCol.Equals(iCol5.ToString()) || sCol.Equals(iCol6.ToString().Trim()))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else if (sXSYXJ == "Y" && sCol.Equals(iColB.ToString()))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else if (sXSCPBJXJ == "Y" && (sCol.Equals(iColG.ToString()) || sCol.Equals(iColH.ToString())))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else if (dicZDL.ContainsKey(CMISproConvert.StrToInt(sCol)))
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                                else
                                                    tDS.ParamByName(dicLMBH[sCol]).Value = sValue;

                                                lCol.Add(sCol);
                                            }
                                        }
                                        sRow = data.ChildNodes[j].Attributes["Row"].Value.Trim();
                                        sCol = data.ChildNodes[j].Attributes["Column"].Value.Trim();
                                        sValue = data.ChildNodes[j].Attributes["Value"].Value.Trim();
                                    }

                                    //最后一行
                                    if (CMISproConvert.StrToFloat(sRow) >= 2)
                                    {
                                        // The pending cell left after the loop finishes the last
                                        // row of this Style group and is flushed the same way.
                                        // Only this final flush updates sOldRow_T, the row number
                                        // later used as the end of the last record's range.
                                        if (dicLMBH.ContainsKey(sCol))//如果存在加入无内容的
                                        {
                                            if (sCol.Equals(iCol5.ToString()) || sCol.Equals(iCol6.ToString().Trim()))
                                                tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                            else if (sXSYXJ == "Y" && sCol.Equals(iColB.ToString()))
                                                tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                            else if (sXSCPBJXJ == "Y" && (sCol.Equals(iColG.ToString()) || sCol.Equals(iColH.ToString())))
                                                tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                            else if (dicZDL.ContainsKey(CMISproConvert.StrToInt(sCol)))
                                                tDS.ParamByName(dicLMBH[sCol]).Value = CMISproConvert.StrToFloat(sValue).ToString().Trim();
                                            else
                                                tDS.ParamByName(dicLMBH[sCol]).Value = sValue;

                                            lCol.Add(sCol);
                                        }
                                        if (!bExistDR)
                                        {
                                            sNewWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                                            sWBBJDID = sWBBJDID + "," + sNewWBBJDID;
                                            InsertWBBJDML(sBJDID, sNewWBBJDID, sHTBH, sDRSJ,  tSession);
                                        }
                                        for (int k = 1; k <= dicLMBH.Count; k++)
                                        {
                                            if (!lCol.Contains(k.ToString().Trim()))
                                            {
                                                tDS.ParamByName(dicLMBH[k.ToString().Trim()]).Value = "";
                                            }
                                        }
                                        if (CMISproConvert.StrToInt(sRow) > (1 + Rcount * iZFS))
                                        {
                                            if ((1 + Rcount * iZFS - iRCount) > 1)
                                                InsertBlankRow(sBJDID, sNewWBBJDID, iRCount, 2 + Rcount * iZFS);
                                            iRCount = 1 + Rcount * iZFS;
                                            iZFS++;
                                            sNewWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                                            sWBBJDID = sWBBJDID + "," + sNewWBBJDID;
                                            InsertWBBJDML(sBJDID, sNewWBBJDID, sHTBH, sDRSJ,  tSession);
                                        }
                                        if ((CMISproConvert.StrToInt(sRow) - iRCount) > 1)
                                            InsertBlankRow(sBJDID, sNewWBBJDID, iRCount, CMISproConvert.StrToInt(sRow));//在中间插入不包括此行
                                        tDS.ParamByName("XLWBBJDNR_BJDID").Value = sBJDID;
                                        tDS.ParamByName("XLWBBJDNR_WBBJDID").Value = sNewWBBJDID;
                                        tDS.ParamByName("XLWBBJDNR_DRHH").Value = CMISproConvert.StrToFloat(sRow);
                                        dbERP.ExecSQL(tDS);
                                        iRCount = CMISproConvert.StrToInt(sRow);
                                        lCol.Clear();
                                        bExistDR = true;//默认此行有内容
                                        if (CMISproConvert.StrToFloat(sRow) > sOldRow_T)
                                        {
                                            sOldRow_T = CMISproConvert.StrToFloat(sRow);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        //说明：补全细的栏目，识别工作表内容不完整的问题
                        if (bExistDR)
                        {
                            // After all rows, each created record gets its columns, ranges and
                            // details. All records of this import share group number MLFZH, the
                            // current maximum plus one, and iZFS passes the total split count. For
                            // example, ids ",a,b" give records a and b as parts 1 and 2 of 2.
                            string[] XDR_WBBJDID = sWBBJDID.TrimStart(',').Split(',');
                            int MLFZH_CUR = CMISproDataBase.GetMaxXH("DBERP", "XLWBBJDML", "XLWBBJDML_MLFZH", "") + 1;
                            for (int i = 0; i < XDR_WBBJDID.Length; i++)
                                ComplementXLWBBJDML(XDR_WBBJDID[i], sBJDID, sDRSJ, sOldRow_T.ToString().Trim(), i + 1, iZFS, MLFZH_CUR, sXSYXJ, sXSYZ, sXSYSCP, sXSBH, sXSCPBJXJ, tSession);
                        }

                        dbERP.CommitTrans();
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a message thrown by ComplementXLWBBJDML, undoes
                        // every row and record of this import. The flag stays "Y", so the same
                        // save is not imported again.
                        bExistDR = false;
                        dbERP.RollbackTrans();
                        ShowMessage(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 补全栏目,XLWBBJDML
        /// </summary>
        /// <param name="sWBBJDID"></param>
        /// <param name="sXLBJDID"></param>
        public static void ComplementXLWBBJDML(String sWBBJDID, String sXLBJDID, String sDateTime, String sRow, int iDRtimes, int iZFS, int iMLFZH, String sXSYXJ, String sXSYZ, String sXSYSCP, String sXSBH, string sXSCPBJXJ, CMISproSession tSession)
        {
            // Passes "N" for sXFZDR, which gives row ranges starting at row 2, the same boundaries
            // ReadBBYS uses when it splits.
            ComplementXLWBBJDML(sWBBJDID, sXLBJDID, sDateTime, sRow, iDRtimes, iZFS, iMLFZH, sXSYXJ, sXSYZ, sXSYSCP, sXSBH, sXSCPBJXJ, "N", tSession);
        }
        /// <summary>
        /// 补全栏目,XLWBBJDML
        /// </summary>
        /// <param name="sWBBJDID"></param>
        /// <param name="sXLBJDID"></param>
        public static void ComplementXLWBBJDML(String sWBBJDID, String sXLBJDID, String sDateTime, String sRow, int iDRtimes, int iZFS, int iMLFZH, String sXSYXJ, String sXSYZ, String sXSYSCP, String sXSBH, string sXSCPBJXJ, string sXFZDR, CMISproSession tSession)
        {

            string sName = "复制内容导入：" + tSession.UserName + "-" + DateTime.Now.ToString().Trim();
            string sMesg = "";

            //获得栏目列表
            Dictionary<String, String> dicLMBH = new Dictionary<String, String>();
            // Builds an ordered code-to-title map with the same choice and order of codes as
            // GetDRLM. That way the XLWBBJDLM_LMBH numbers "01", "02", ... line up with the report
            // columns and with the XLWBBJDNR_LMNRnn columns that ReadBBYS filled.
            BidFormConfig tPZXX = XLBJDUtils.GetQuotationConfig(100860000);
            ComponentCategoryInfo tFL = XLBJDUtils.GetBJFLXXByBJDID(sXLBJDID);
            String sCPML = tPZXX.SalesProductCategory;
            String sXSPWQD = tPZXX.SalesPositionList;
            Boolean bXsGWBM = XLBJDUtils.HasAnyQuoteLinkRecords();

            dicLMBH.Clear();

            BidFormConfig tPZXX_DR = XLBJDUtils.GetQuotationConfig(100860043);

            Dictionary<string, string> dicAllGDLM = GetGDLM();

            //dicLMBH是要导入的栏目信息
            dicLMBH.Clear();
            string FZNRDRLM = tPZXX_DR.AuxiliaryInputColumn;
            // Configured codes come first. A comma is appended so that every code, the last one
            // included, can be removed by replacing "X,", and codes whose feature is off are
            // dropped. For example, "B,7" with sXSYXJ not "Y" becomes "7," and then just 7.
            if (!FZNRDRLM.Equals(""))
            {
                FZNRDRLM += ",";
                if (!sXSYXJ.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("B,", ""); }
                if (!sXSYSCP.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("D,", ""); }
                if (!sXSYZ.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("C,", ""); }
                if (!sXSBH.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("E,", ""); }
                if (!sXSCPBJXJ.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("G,", ""); FZNRDRLM = FZNRDRLM.Replace("H,", ""); }
                if (!sCPML.Equals("Z")) { FZNRDRLM = FZNRDRLM.Replace("I,", ""); FZNRDRLM = FZNRDRLM.Replace("J,", ""); }
                if (!sXSPWQD.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("K,", ""); FZNRDRLM = FZNRDRLM.Replace("L,", ""); FZNRDRLM = FZNRDRLM.Replace("M,", ""); }
                if (!bXsGWBM) { FZNRDRLM = FZNRDRLM.Replace("N,", ""); }
                if (tFL.XLXSBJFL_JMBGSYZID.Equals("")) { FZNRDRLM = FZNRDRLM.Replace("O,", ""); }
                if (!tFL.XLXSBJFL_XSLSBJ.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("P,", ""); }

                // Each remaining code must exist in GetGDLM's list and appear only once. Otherwise
                // the lookup throws KeyNotFoundException or Add throws ArgumentException, either
                // of which aborts the whole import.
                string[] Arr = FZNRDRLM.TrimEnd(',').Split(',');
                foreach (string s in Arr)
                {
                    dicLMBH.Add(s, dicAllGDLM[s]);
                }
            }
            // The fixed codes follow, where enabled and not already configured, in the order
            // 1,8,9,3,2,A,4,5,6,B,D,7,F,C,E,G,H,I,J,K,L,M,N,O,P, which is the same order GetDRLM
            // uses.
            if (!dicLMBH.ContainsKey("1")) dicLMBH.Add("1", "报价产品");
            if (!dicLMBH.ContainsKey("8")) dicLMBH.Add("8", "型号/型号-电压");
            if (!dicLMBH.ContainsKey("9")) dicLMBH.Add("9", "规格");
            if (!dicLMBH.ContainsKey("3")) dicLMBH.Add("3", "标准");
            if (!dicLMBH.ContainsKey("2")) dicLMBH.Add("2", "电压等级");
            if (!dicLMBH.ContainsKey("A")) dicLMBH.Add("A", "颜色");
            if (!dicLMBH.ContainsKey("4")) dicLMBH.Add("4", "计量单位");
            if (!dicLMBH.ContainsKey("5")) dicLMBH.Add("5", "报价数量");
            if (!dicLMBH.ContainsKey("6")) dicLMBH.Add("6", "报价");
            if (sXSYXJ.Equals("Y"))
            {
                if (!dicLMBH.ContainsKey("B")) dicLMBH.Add("B", "意向价");
            }
            if (sXSYSCP.Equals("Y"))
            {
                if (!dicLMBH.ContainsKey("D")) dicLMBH.Add("D", "原始产品");
            }
            if (!dicLMBH.ContainsKey("7")) dicLMBH.Add("7", "备注");
            if (!dicLMBH.ContainsKey("F")) dicLMBH.Add("F", "外购");
            if (sXSYZ.Equals("Y"))
            {
                if (!dicLMBH.ContainsKey("C")) dicLMBH.Add("C", "印字");
            }
            if (sXSBH.Equals("Y"))
            {
                if (!dicLMBH.ContainsKey("E")) dicLMBH.Add("E", "包号");
            }
            if (sXSCPBJXJ.Equals("Y"))
            {
                if (!dicLMBH.ContainsKey("G")) dicLMBH.Add("G", "产品报价限价");
                if (!dicLMBH.ContainsKey("H")) dicLMBH.Add("H", "报价金额限价");
            }
            if (sCPML == "Z")
            {
                if (!dicLMBH.ContainsKey("I")) dicLMBH.Add("I", "组合产品目录");
                if (!dicLMBH.ContainsKey("J")) dicLMBH.Add("J", "产品目录");
            }
            if (sXSPWQD == "Y")
            {
                if (!dicLMBH.ContainsKey("K")) dicLMBH.Add("K", "配网清单ID");
                if (!dicLMBH.ContainsKey("L")) dicLMBH.Add("L", "物料名称");
                if (!dicLMBH.ContainsKey("M")) dicLMBH.Add("M", "描述");
            }
            if (bXsGWBM)
            {
                if (!dicLMBH.ContainsKey("N")) dicLMBH.Add("N", "国网物料编码");
            }
            if (!tFL.XLXSBJFL_JMBGSYZID.Equals(""))
            {
                if (!dicLMBH.ContainsKey("O")) dicLMBH.Add("O", "截面比公式");
            }
            if (!string.IsNullOrEmpty(tFL.XLXSBJFL_JMBGSBM.Trim()))
            {
                // Code O's title is replaced by the category's JMBGSBM when that value is present
                // and code O is in the map.
                if (dicLMBH.ContainsKey("O")) dicLMBH["O"] = tFL.XLXSBJFL_JMBGSBM.Trim();
            }
            if (tFL.XLXSBJFL_XSLSBJ.Equals("Y"))
            {
                if (!dicLMBH.ContainsKey("P")) dicLMBH.Add("P", "临时表价");
            }
            // Codes from GetBidYzzLmMapFor come last, each with its own title.
            Dictionary<String, String> dicWBBJDYZZ = XLWBBJDUtils.GetBidYzzLmMapFor(sXLBJDID);
            foreach (KeyValuePair<string, string> kvp in dicWBBJDYZZ)
            {
                if (!dicLMBH.ContainsKey(kvp.Key)) dicLMBH.Add(kvp.Key, kvp.Value);
            }
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tDS = new SqlBuilder(dbERP);
            tDS.Clear();
            tDS.Clear();
            // Writes the record's split fields and its content row range.
            tDS.Add("update XLWBBJDML set ");
            tDS.Add(" XLWBBJDML_MLFZH=:pMLFZH ,");
            tDS.Add(" XLWBBJDML_FS=:pFS,   ");
            tDS.Add(" XLWBBJDML_FSXH=:pFSXH,   ");
            tDS.Add(" XLWBBJDML_NRHHS=:pNRHHS,   ");
            tDS.Add(" XLWBBJDML_NRHHZ=:pNRHHZ   ");

            tDS.Add("  where XLWBBJDML_BJDID=:pBJDID and XLWBBJDML_WBBJDID=:pWBBJDID ");
            tDS.ParamByName("pBJDID").Value = sXLBJDID;
            tDS.ParamByName("pWBBJDID").Value = sWBBJDID;

            // A single-record import gets MLFZH, FS and FSXH all set to 0. A split import stores
            // the shared group number, the total split count and this record's position.
            if (iZFS == 1)
            {
                tDS.ParamByName("pMLFZH").Value = 0;
                tDS.ParamByName("pFS").Value = 0;
                tDS.ParamByName("pFSXH").Value = 0;
            }
            else
            {
                tDS.ParamByName("pMLFZH").Value = iMLFZH;
                tDS.ParamByName("pFS").Value = iZFS;
                tDS.ParamByName("pFSXH").Value = iDRtimes;
            }

            // Row ranges, with Rcount 100, three records and a last row of 250. With sXFZDR "N"
            // they are 2..101, 102..201 and 202..250, matching ReadBBYS's boundaries. With "Y"
            // they start one row earlier: 1..100, 101..200 and 201..250. The last record always
            // ends at sRow.
            if (sXFZDR.Equals("Y"))
            {
                if (iDRtimes < iZFS)
                {
                    tDS.ParamByName("pNRHHS").Value = 1 + Rcount * (iDRtimes - 1);
                    tDS.ParamByName("pNRHHZ").Value = Rcount * iDRtimes;
                }
                else
                {
                    tDS.ParamByName("pNRHHS").Value = 1 + Rcount * (iDRtimes - 1);
                    tDS.ParamByName("pNRHHZ").Value = CMISproConvert.StrToInt(sRow);
                }
            }
            else
            {
                if (iDRtimes < iZFS)
                {
                    tDS.ParamByName("pNRHHS").Value = 2 + Rcount * (iDRtimes - 1);
                    tDS.ParamByName("pNRHHZ").Value = 1 + Rcount * iDRtimes;
                }
                else
                {
                    tDS.ParamByName("pNRHHS").Value = 2 + Rcount * (iDRtimes - 1);
                    tDS.ParamByName("pNRHHZ").Value = CMISproConvert.StrToInt(sRow);
                }
            }
            dbERP.ExecSQL(tDS);
            tDS.Clear();
            tDS.Add("insert into XLWBBJDLM ( ");
            tDS.Add("  XLWBBJDLM_BJDID,XLWBBJDLM_WBBJDID,XLWBBJDLM_LMBH,XLWBBJDLM_LMMC,XLWBBJDLM_ZDLMLX,XLWBBJDLM_WHR,XLWBBJDLM_WHRID,XLWBBJDLM_WHSJ) ");
            tDS.Add("values ( ");
            tDS.Add("  :pBJDID,:pWBBJDID,:pLMBH,:pLMMC,:pZDLMLX,:pWHR,:pWHRID,:pWHSJ) ");
            // One XLWBBJDLM row per code, in map order. LMBH is the position padded to two digits
            // ("01", "02", ...), LMMC is the title, ZDLMLX is the code, and WHSJ is the same
            // import time the record's DRSJ holds.
            int iLMH = 1;
            foreach (KeyValuePair<String, String> item in dicLMBH)
            {
                tDS.ParamByName("pBJDID").Value = sXLBJDID;
                tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
                tDS.ParamByName("pLMBH").Value = iLMH.ToString().Trim().PadLeft(2, '0');
                tDS.ParamByName("pLMMC").Value = item.Value;
                tDS.ParamByName("pZDLMLX").Value = item.Key;
                tDS.ParamByName("pWHRID").Value = tSession.UserId;
                tDS.ParamByName("pWHR").Value = tSession.UserName;
                tDS.ParamByName("pWHSJ").Value = CMISproConvert.StrToDateTime(sDateTime);
                dbERP.ExecSQL(tDS);
                iLMH++;
            }

            //产生明细
            XLWBBJDUtils.InsertBidMx(dbERP, tDS, sWBBJDID, sXLBJDID, tSession, ref sMesg);

            // InsertBidMx reports problems through sMesg. Turning a message into an exception
            // makes ReadBBYS roll back the whole import.
            if (!sMesg.Equals(""))
            {
                throw new Exception(sMesg);
            }
        }

        /// <summary>
        /// 获得国网导入列(GDDRLM)的全列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetGDLM()
        {
            // Full code-to-title list. The header row of OpenBB and the configured codes in
            // ComplementXLWBBJDML take their titles from it, so any configured code must be one of
            // these keys.
            Dictionary<string, string> dicAllGDLM = new Dictionary<string, string>();
            dicAllGDLM.Clear();
            dicAllGDLM.Add("1", "报价产品");
            dicAllGDLM.Add("8", "型号/型号-电压");
            dicAllGDLM.Add("9", "规格");
            dicAllGDLM.Add("3", "标准");
            dicAllGDLM.Add("2", "电压等级");
            dicAllGDLM.Add("A", "颜色");
            dicAllGDLM.Add("4", "计量单位");
            dicAllGDLM.Add("5", "报价数量");
            dicAllGDLM.Add("6", "报价");
            dicAllGDLM.Add("B", "意向价");
            dicAllGDLM.Add("D", "原始产品");
            dicAllGDLM.Add("7", "备注");
            dicAllGDLM.Add("F", "外购");
            dicAllGDLM.Add("C", "印字");
            dicAllGDLM.Add("E", "包号");
            dicAllGDLM.Add("G", "产品报价限价");
            dicAllGDLM.Add("H", "报价金额限价");
            dicAllGDLM.Add("I", "组合产品目录");
            dicAllGDLM.Add("J", "产品目录");
            dicAllGDLM.Add("K", "配网清单ID");
            dicAllGDLM.Add("L", "物料名称");
            dicAllGDLM.Add("M", "描述");
            dicAllGDLM.Add("N", "国网物料编码");
            dicAllGDLM.Add("O", "截面比公式");
            dicAllGDLM.Add("P", "临时表价");

            return dicAllGDLM;
        }

        /// <summary>
        /// 获得导入列(DRLM)的全列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetDRLM(string sXSYXJ, string sXSYSCP, string sXSYZ, string sXSBH, string sXSCPBJXJ, string sCPML, string sXSPWQD, bool bXsGWBM, string sBJDID)
        {

            // Returns the ordered set of codes that become report columns; every value is "0", so
            // only the keys and their order matter. Codes from the module's AuxiliaryInputColumn
            // option come first, filtered by the display flags, then the fixed codes not yet
            // present, then codes from GetBidYzzLmMapFor.
            BidFormConfig tPZXX_DR = XLBJDUtils.GetQuotationConfig(100860043);
            ComponentCategoryInfo tFL = XLBJDUtils.GetBJFLXXByBJDID(sBJDID);
            //获得栏目列表
            Dictionary<String, String> dicDRLM = new Dictionary<String, String>();

            dicDRLM.Clear();
            string FZNRDRLM = tPZXX_DR.AuxiliaryInputColumn;
            // An empty option yields only the fixed codes; with every flag off these are
            // 1,8,9,3,2,A,4,5,6,7,F. For a filtering example, "N,1,C" with bXsGWBM false and sXSYZ
            // not "Y" becomes "N,1,C," and then "1,", leaving 1 as the only configured code.
            if (!FZNRDRLM.Equals(""))
            {
                FZNRDRLM += ",";
                if (!sXSYXJ.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("B,", ""); }
                if (!sXSYSCP.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("D,", ""); }
                if (!sXSYZ.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("C,", ""); }
                if (!sXSBH.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("E,", ""); }
                if (!sXSCPBJXJ.Equals("Y"))
                {
                    FZNRDRLM = FZNRDRLM.Replace("G,", "");
                    FZNRDRLM = FZNRDRLM.Replace("H,", "");
                }
                
                if (!sCPML.Equals("Z"))
                {
                    FZNRDRLM = FZNRDRLM.Replace("I,", "");
                    FZNRDRLM = FZNRDRLM.Replace("J,", "");
                }
                if (!sXSPWQD.Equals("Y"))
                {
                    FZNRDRLM = FZNRDRLM.Replace("K,", "");
                    FZNRDRLM = FZNRDRLM.Replace("L,", "");
                    FZNRDRLM = FZNRDRLM.Replace("M,", "");
                }
                
                if (!bXsGWBM) { FZNRDRLM = FZNRDRLM.Replace("N,", ""); }
                // Code O requires a non-blank JMBGSYZID on the quote's category, and code P
                // requires its XSLSBJ to be "Y".
                if (tFL.XLXSBJFL_JMBGSYZID.Trim().Equals("")) { FZNRDRLM = FZNRDRLM.Replace("O,", ""); }
                if (!tFL.XLXSBJFL_XSLSBJ.Equals("Y")) { FZNRDRLM = FZNRDRLM.Replace("P,", ""); }

                string[] Arr = FZNRDRLM.TrimEnd(',').Split(',');
                foreach (string s in Arr)
                {
                    dicDRLM.Add(s, "0");
                }
            }
            if (!dicDRLM.ContainsKey("1")) dicDRLM.Add("1", "0");
            if (!dicDRLM.ContainsKey("8")) dicDRLM.Add("8", "0");
            if (!dicDRLM.ContainsKey("9")) dicDRLM.Add("9", "0");
            if (!dicDRLM.ContainsKey("3")) dicDRLM.Add("3", "0");
            if (!dicDRLM.ContainsKey("2")) dicDRLM.Add("2", "0");
            if (!dicDRLM.ContainsKey("A")) dicDRLM.Add("A", "0");
            if (!dicDRLM.ContainsKey("4")) dicDRLM.Add("4", "0");
            if (!dicDRLM.ContainsKey("5")) dicDRLM.Add("5", "0");
            if (!dicDRLM.ContainsKey("6")) dicDRLM.Add("6", "0");
            if (sXSYXJ.Equals("Y")) { if (!dicDRLM.ContainsKey("B")) dicDRLM.Add("B", "0"); }
            if (sXSYSCP.Equals("Y"))
            {
                if (!dicDRLM.ContainsKey("D")) dicDRLM.Add("D", "0");
            }
            if (!dicDRLM.ContainsKey("7")) dicDRLM.Add("7", "0");
            if (!dicDRLM.ContainsKey("F")) dicDRLM.Add("F", "0");
            if (sXSYZ.Equals("Y"))
            {
                if (!dicDRLM.ContainsKey("C")) dicDRLM.Add("C", "0");
            }
            if (sXSBH.Equals("Y"))
            {
                if (!dicDRLM.ContainsKey("E")) dicDRLM.Add("E", "0");
            }
            if (sXSCPBJXJ.Equals("Y"))
            {
                if (!dicDRLM.ContainsKey("G")) dicDRLM.Add("G", "0");
                if (!dicDRLM.ContainsKey("H")) dicDRLM.Add("H", "0");
            }
            if (sCPML == "Z")
            {
                if (!dicDRLM.ContainsKey("I")) dicDRLM.Add("I", "0");
                if (!dicDRLM.ContainsKey("J")) dicDRLM.Add("J", "0");
            }
            if (sXSPWQD == "Y")
            {
                if (!dicDRLM.ContainsKey("K")) dicDRLM.Add("K", "0");
                if (!dicDRLM.ContainsKey("L")) dicDRLM.Add("L", "0");
                if (!dicDRLM.ContainsKey("M")) dicDRLM.Add("M", "0");
            }
            if (bXsGWBM)
            {
                if (!dicDRLM.ContainsKey("N")) dicDRLM.Add("N", "0");
            }
            if (!tFL.XLXSBJFL_JMBGSYZID.Trim().Equals(""))
            {
                if (!dicDRLM.ContainsKey("O")) dicDRLM.Add("O", "0");
            }
            if (tFL.XLXSBJFL_XSLSBJ.Equals("Y"))
            {
                if (!dicDRLM.ContainsKey("P")) dicDRLM.Add("P", "0");
            }
            // Codes from GetBidYzzLmMapFor are appended after all others, so they take the highest
            // column numbers.
            AppendWBBJDYZZToDRLM(dicDRLM, sBJDID);
            return dicDRLM;
        }

        public static void AppendWBBJDYZZToDRLM(Dictionary<string, string> dicDRLM, string sBJDID)
        {
            // Adds each code from GetBidYzzLmMapFor that is not already a key, with value "0".
            // Existing entries and their order stay unchanged.
            Dictionary<String, String> dicWBBJDYZZ = XLWBBJDUtils.GetBidYzzLmMapFor(sBJDID);
            foreach (KeyValuePair<string, string> kvp in dicWBBJDYZZ)
            {
                if (!dicDRLM.ContainsKey(kvp.Key)) dicDRLM.Add(kvp.Key, "0");
            }
        }

        /// <summary>
        /// 获得所有的栏目代码（内容代码、外部报价单扩展代码）
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetAllGDLM(string sBJDID)
        {
            // Titles for every code: the fixed list, code O renamed by the category's JMBGSBM when
            // set, and titles from GetBidYzzLmMapFor overriding or extending the list. This is the
            // same title map OpenBB builds for its header row.
            Dictionary<string, string> dicAllGDLM = GetGDLM();
            ComponentCategoryInfo tFL = XLBJDUtils.GetBJFLXXByBJDID(sBJDID);
            if (!string.IsNullOrEmpty(tFL.XLXSBJFL_JMBGSBM.Trim()))
            {
                dicAllGDLM["O"] = tFL.XLXSBJFL_JMBGSBM.Trim();
            }
            Dictionary<String, String> dicWBBJDYZZ = XLWBBJDUtils.GetBidYzzLmMapFor(sBJDID);
            foreach (KeyValuePair<string, string> kvp in dicWBBJDYZZ)
                dicAllGDLM[kvp.Key] = kvp.Value;
            return dicAllGDLM;
        }

        /// <summary>
        /// 插入空行
        /// </summary>
        private void InsertBlankRow(string sBJDID, string sWBBJDID, int start, int end) 
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tDS = new SqlBuilder(dbERP);
            
            // Inserts key-only XLWBBJDNR rows numbered start+1 through end-1; both bounds are
            // exclusive. Start 3 and end 6 give rows 4 and 5, and an end of start+1 or less
            // inserts nothing.
            for(int i = start+1;i < end;i++)
            {
                tDS.Clear();
                tDS.Add("insert into XLWBBJDNR(");
                tDS.Add("  XLWBBJDNR_BJDID, XLWBBJDNR_WBBJDID, XLWBBJDNR_DRHH )");
                tDS.Add("values (:XLWBBJDNR_BJDID, :XLWBBJDNR_WBBJDID, :XLWBBJDNR_DRHH)");

                tDS.ParamByName("XLWBBJDNR_BJDID").Value = sBJDID;
                tDS.ParamByName("XLWBBJDNR_WBBJDID").Value = sWBBJDID;
                tDS.ParamByName("XLWBBJDNR_DRHH").Value = i;
                dbERP.ExecSQL(tDS);
            }
        }

        /// <summary>
        /// 新增外部报价单栏目信息
        /// </summary>
        public static void InsertWBBJDML(string sXLBJDID, string sWBBJDID,string sHTBH, string sDateTime, CMISproSession tSession) {
            // Creates one import record. SJLY is "BJCP" for a non-blank quote id and "XSHT" when
            // the id is blank or a single space. The row range is 1..1 until ComplementXLWBBJDML
            // sets the content range, YCL is "N", DRSJ is parsed from sDateTime, and the
            // maintenance fields come from the session.
            string sName = "复制内容导入：" + tSession.UserName + "-" + DateTime.Now.ToString().Trim();

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tDS = new SqlBuilder(dbERP);
            tDS.Clear();
            tDS.Add("insert into XLWBBJDML");
            tDS.Add("     ( XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_SJLY,XLWBBJDML_WBBJDMC, ");
            tDS.Add("       XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ, ");
            // The HTBH column and its parameter are added only for a non-empty contract number,
            // which keeps the column list and the value list aligned.
            if (!string.IsNullOrEmpty(sHTBH))
            {
                tDS.Add(" XLWBBJDML_HTBH, ");
            }
            tDS.Add("       XLWBBJDML_DRSJ,XLWBBJDML_YCL,XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ ) ");
            tDS.Add(" values ");
            tDS.Add("     ( :pBJDID,:pWBBJDID,:pSJLY,:pWBBJDMC, ");
            tDS.Add("       :pLMHHS,:pLMHHZ, ");
            if (!string.IsNullOrEmpty(sHTBH))
            {
                tDS.Add(" :pHTBH, ");
                tDS.ParamByName("pHTBH").Value = sHTBH;
            }
            tDS.Add("       :pDRSJ, :pYCL, :pWHR,:pWHRID,:pWHSJ ) ");
            tDS.ParamByName("pBJDID").Value = sXLBJDID;
            tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
            if (!sXLBJDID.Trim().Equals(""))
            {
                tDS.ParamByName("pSJLY").Value = "BJCP";
            }
            else
            {
                tDS.ParamByName("pSJLY").Value = "XSHT";
            }
            tDS.ParamByName("pWBBJDMC").Value = sName;
            tDS.ParamByName("pLMHHS").Value = 1;
            tDS.ParamByName("pLMHHZ").Value = 1;
            tDS.ParamByName("pDRSJ").Value = CMISproConvert.StrToDateTime(sDateTime);
            tDS.ParamByName("pYCL").Value = "N";
            tDS.ParamByName("pWHR").Value = tSession.UserName;
            tDS.ParamByName("pWHRID").Value = tSession.UserId;
            tDS.ParamByName("pWHSJ").Value = System.DateTime.Now;
            dbERP.ExecSQL(tDS);
        }

        /// <summary>
        /// 按外部报价单ID和报价单ID判断记录是否存在
        /// </summary>
        private static bool ExistsWBBJDRecord(string sSql, string sWBBJDID, string sBJDID)
        {
            // The SQL text must use exactly the parameters :pWBBJDID and :pBJDID. The method
            // returns true when the query yields at least one row, which is why callers only need
            // "select top 1".
            TDatabase tDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tDS = new SqlBuilder(tDB);
            tDS.Add(sSql);
            tDS.ParamByName("pWBBJDID").Value = sWBBJDID;
            tDS.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = tDB.OpenDataSet(tDS);
            return ds.Tables[0].Rows.Count > 0;
        }
    }
}

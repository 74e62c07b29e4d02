/*
 * Shows a small read-only dialog that lists imported external quote lines whose product
 * combination is missing from the chosen price table or usage list, and lets the caller stop the
 * import. Page_Load fixes the dialog size, turns off every master toolbar button and calls
 * InitPage. On first load only, InitControl builds one query from page parameters and writes each
 * unmatched row into the text box. It also builds the warning from the sign1 to sign3 flags. btnQD
 * only closes the dialog. btnQX first writes values into the opener's controls, whose ids arrive
 * as page parameters, and then closes.
 */
using System;
using System.Linq;
using System.Data;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Runtime;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Attach;
using BraraRia.N_MODEL.FXGZ;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class DRASKInfo : SingleCardBase
    {
        #region  窗体控件定义
        protected System.Web.UI.WebControls.Table ContentTable;
        protected gtLabel WarningLabel;
        protected gtLabel MissingListLabel;
        protected gtTextBox txtSM;
        #endregion

        #region  窗体参数定义
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; this page reads nothing from it.
        /// </summary>
        private QuoteDetailRecord entity = new QuoteDetailRecord();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)(this.Page.Master); }
        }
        #endregion

        #region  窗体初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            CurEntity = this.entity;
            // The dialog size is in pixels; the text box height below is derived from PageHeight.
            PageHeight = 180;
            PageWidth = 400;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            Master.IsWorkFlow = false;
            // Runs on every request, after the master flags and sizes are set.
            InitPage();

            if (!Page.IsPostBack)
            {
                // For example, a PageHeight of 300 gives "130px". With the 180 set above the test
                // is false and the box keeps its markup height.
                if (PageHeight > 180) txtSM.Height = System.Web.UI.WebControls.Unit.Parse((Convert.ToString(PageHeight - 170)) + "px");
                InitControl();
            }
        }

        //初始化控件
        private void InitControl()
        {
            txtSM.Enabled = false;

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            string sLXLB = "";
            // These two ids are bound to :pWBBJDID and :pBJDID further down.
            string sWBBJDID = PageParam.GetRTrimString("sWBBJDID");
            string sXLBJDID = PageParam.GetRTrimString("sXLBJDID");

            // Each flag counts only when it equals 1. isign4 is set below but is not read for the
            // warning text.
            Int32 isign1 = CMISproConvert.StrToInt(PageParam.GetRTrimString("sign1"));
            Int32 isign2 = CMISproConvert.StrToInt(PageParam.GetRTrimString("sign2"));
            Int32 isign3 = CMISproConvert.StrToInt(PageParam.GetRTrimString("sign3"));
            Int32 isign4 = CMISproConvert.StrToInt(PageParam.GetRTrimString("sign4"));

            string sInfo = "";
            sSQL.Clear();
            sSQL.Add(" select XLWBBJDMX_DRHH,XLWBBJDMX_BJCP,XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_DYDJID  from XLWBBJDMX ");
            // The always-true condition lets every later clause start with "and".
            sSQL.Add("   where 1 = 1 ");
            sSQL.Add("  and XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
            //排除ASK清单存在的组合
            string sJGBID = PageParam.GetRTrimString("sJGBID");
            string sJGFID = PageParam.GetRTrimString("sJGFID");
            string sJGCIDS = PageParam.GetRTrimString("sJGCIDS");
            // This is set only on the branch that adds :pJGBID, so pJGBID gets a value below
            // exactly when the SQL names it. When IsJGEJGB holds, the check runs against XLXSCLQD
            // rows with WPID 'ZZZZ' instead of a price table.
            bool bJGBIDParam = false;

            //2023.12.27 用量版报价：增加对无用量项的验证：前提是：检查的是用量报价单价格表价结果表！                    
            if (XLBJDUtils.IsJGEJGB(sJGBID))
                sSQL.Add(" and not exists (select 1 from XLXSCLQD WHERE XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_XLXHID=XLWBBJDMX_XLXHID and XLXSCLQD_XLGGID = XLWBBJDMX_XLGGID and XLXSCLQD_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSCLQD_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
            else
            {
                // An empty sJGCIDS compares against the single sJGBID parameter. Otherwise the
                // JGBID condition is built by CMISproDataBase.GetWhereEqual from sJGCIDS and
                // written straight into the SQL text.
                if (sJGCIDS.Equals(""))
                {
                    // isnull(...,' ') lets a null standard or voltage on the detail row match a
                    // row stored with a single space.
                    sSQL.Add(" and not exists (select 1 from XLXSJGBMX WHERE XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                    bJGBIDParam = true;
                }
                else
                {
                    sSQL.Add(" and not exists (select 1 from XLXSJGBMX WHERE " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS) + " and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                }
            }
            //2023.12.27 排除辅机
            if (!sJGFID.Equals(""))
                sSQL.Add(" and not exists (select 1 from XLXSJGBMX WHERE XLXSJGBMX_JGBID = :pJGFID and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");

            sSQL.Add("order by XLWBBJDMX_DRHH ");
            sSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            sSQL.ParamByName("pBJDID").Value = sXLBJDID;
            if (bJGBIDParam)
                sSQL.ParamByName("pJGBID").Value = sJGBID;
            // Same pairing as pJGBID: the value is set only when the sJGFID clause was added.
            if (!sJGFID.Equals(""))
                sSQL.ParamByName("pJGFID").Value = sJGFID;
            DataSet ds = dberp.OpenDataSet(sSQL);
            // Every row returned is an unmatched line. Each becomes "[DRHH]", three &nbsp;,
            // "[BJCP]", three &nbsp; and then model, spec and voltage, with rows joined by CRLF
            // and no trailing break.
            if (ds.Tables[0].Rows.Count > 0)
            {
                isign4 = 1;
                foreach (DataRow Drow in ds.Tables[0].Rows)
                {
                    string sBJCP = Drow["XLWBBJDMX_BJCP"].ToString().Trim();
                    string sDRHH = Drow["XLWBBJDMX_DRHH"].ToString().Trim();
                    string sXLXH = Drow["XLWBBJDMX_XLXHID"].ToString().Trim();
                    string sXLGG = Drow["XLWBBJDMX_XLGGID"].ToString().Trim();
                    string sDYDJ = Drow["XLWBBJDMX_DYDJID"].ToString().Trim();
                    if (!sInfo.Equals("")) sInfo = sInfo + "\r\n";
                    sInfo = sInfo + "[" + sDRHH + "]" + "&nbsp;&nbsp;&nbsp;" + "[" + sBJCP + "]" + "&nbsp;&nbsp;&nbsp;" + sXLXH + "&nbsp;&nbsp;&nbsp;" + sXLGG + "&nbsp;&nbsp;&nbsp;" + sDYDJ;
                }
            }

            //1--型号，2--规格，3--电压等级，4--线缆产品            
            if (isign1 == 1)
            {
                sLXLB = sLXLB + "型号、";
            }
            if (isign2 == 1)
            {
                sLXLB = sLXLB + "规格、";
            }
            if (isign3 == 1)
            {
                sLXLB = sLXLB + "电压等级、";
            }
            // Trace: sign1=1 and sign3=1 give "型号、电压等级、", and TrimEnd drops the final comma. If no
            // flag is set, the category part is empty.
            WarningLabel.Text = "部分报价产品存在" + sLXLB.TrimEnd('、') + "不合规，是否终止导入，使用“不合规查询”查看哪些不合规？";
            // The list heading is set only when at least one row was found. For price tables it
            // names the GetJGBBJBM result for BJFLID and falls back to a generic heading when that
            // result is empty.
            if (!sInfo.Equals(""))
            {
                if (!XLBJDUtils.IsJGEJGB(PageParam.GetRTrimString("sJGBID")))
                {
                    //附无价格表清单
                    string sBJFLID = PageParam.GetRTrimString("BJFLID");
                    string sBJFLMC = XLBJDUtils.GetJGBBJBM(sBJFLID);
                    if (sBJFLMC.Equals(""))
                    {
                        MissingListLabel.Text = "附无表价清单：";
                    }
                    else
                        MissingListLabel.Text = "附无" + sBJFLMC + "清单：";
                }
                else
                    MissingListLabel.Text = "无用量清单：";
            }
            // Trace: each "&nbsp;" first becomes " ;" and the semicolon is then removed, so
            // "[10]&nbsp;&nbsp;&nbsp;[A]" shows as "[10]   [A]".
            txtSM.Text = sInfo.Replace("&nbsp", " ").Replace(";", "");//弹出窗口中的&nbsp;几次保存之后变成  ; 于是乎修改下
        }
        #endregion

        #region  窗体事件
        //关闭按钮
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // Closes without writing anything back to the opener.
            CloseWindow();
        }
        //取消导入
        protected void btnQX_Click(object sender, EventArgs e)
        {
            DialogOperationScript DialogScript = new DialogOperationScript(this);

            // CloseFlag holds the id of an opener control, which receives "Y". txtSFCXDR names a
            // second control that gets the SFCXDR parameter passed back unchanged.
            DialogScript.SetOwnerControlValue(PageParam.GetRTrimString("CloseFlag"), "Y");
            DialogScript.SetOwnerControlValue(PageParam.GetRTrimString("txtSFCXDR"), PageParam.GetRTrimString("SFCXDR"));

            // Execute comes last, after all steps have been added to DialogScript.
            DialogScript.CloseSelf();
            DialogScript.Execute();
        }
        #endregion
    }
}

/*
 * Imports the detail rows of an external quote (XLWBBJDMX rows keyed by WBBJDID and the selected
 * BJDID) into the quote detail table XLXSBJDMX, then passes them to XLWBBJDUtils.Reimport for
 * revision and pricing. Page_Load reloads the query parameters into the string fields on every
 * request and seeds the hidden fields only on the first load. btnDRBJDMX_Click validates the
 * external rows first: material matching when the data source is BJWL, then model, spec and
 * voltage lookups, then price-table coverage. If any check flags a row, it opens DRASKInfo.aspx
 * with ImportDetailButton's client id; otherwise it sets the close flag and calls btnDRMX_Click
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class CableExternalQuoteDetailList : OperationBase
    {
        /// <summary>
        /// Set from the WBBJDID parameter on the first load only. Both import handlers read the id
        /// back from this box, trimmed.
        /// </summary>
        protected gtTextBox txtWBBJDID;
        /// <summary>导入完成后关闭本页（"Y"）</summary>
        protected HiddenField txtCloseFlag;
        /// <summary>是否重新导入（"Y"：按外部报价单修订已导入的报价单明细）</summary>
        protected HiddenField ImportQueryFlag;
        /// <summary>导入确认窗口关闭后点击，执行 btnDRMX_Click</summary>
        protected gtButton ImportDetailButton;

        /// <summary>
        /// These three fields are refilled from the query string in every Page_Load, so click
        /// handlers running on a postback see them. sSELBJDID passes through XLBJDUtils.FetEmptyStr
        /// first, and sBJSJLY equal to "BJWL" turns on the material check.
        /// </summary>
        private string sWBBJDID = "";
        private string sSELBJDID = "";
        private string sBJSJLY = "";

        /// <summary>
        /// Filled during btnDRBJDMX_Click. The lookups compare upper-cased model and voltage ids,
        /// and spec ids in both the '*' and '×' forms.
        /// </summary>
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

            // These are read again on postbacks too, so a click handler never sees empty fields.
            sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            sSELBJDID = XLBJDUtils.FetEmptyStr(PageParam.GetRTrimString("SELBJDID"));
            sBJSJLY = PageParam.GetRTrimString("BJSJLY");

            InitPage();
            if (!IsPostBack)
            {
                txtWBBJDID.Text = sWBBJDID;
                txtCloseFlag.Value = "";
                // Seeded only on the first load. Its client id goes to DRASKInfo.aspx as
                // txtSFCXDR, and the value posted back is what btnDRMX_Click tests.
                ImportQueryFlag.Value = PageParam.GetRTrimString("SFCXDR");
            }
        }

        /// <summary>
        /// 导入外部报价单明细：ImportQueryFlag 不为 "Y" 时先生成报价单明细（外部报价单明细中有型号、规格而报价单还没有的行，
        /// 接在报价单已有行之后），再由 Reimport 按外部报价单明细修订、计价；txtCloseFlag 为 "Y" 时导入后关闭本页
        /// </summary>
        protected void btnDRMX_Click(object sender, EventArgs e)
        {
            // This local shadows the field and takes the text box value instead.
            string sWBBJDID = txtWBBJDID.Text.Trim();
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sMsg = "";
            // The insert runs only when a target BJDID is given and this is not a re-import.
            // Otherwise Reimport alone works on the detail rows that already exist.
            if (!ImportQueryFlag.Value.Trim().Equals("Y") && !sBJDID.Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(db);
                SQL.Add("insert into XLXSBJDMX(XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_WBBJDID,XLXSBJDMX_DRHH) ");
                // XH and XSSX each continue from the current maximum in the target quote. For
                // example, with max XH 5 and new rows of DRHH 10, 20 and 30, those rows get XH 6,
                // 7 and 8. An empty quote starts at 1 because of isnull.
                SQL.Add(" select :pBJDID,(select isnull(max(XLXSBJDMX_XH),0) from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID)+row_number() over(order by XLWBBJDMX_DRHH), ");
                SQL.Add("   (select isnull(max(XLXSBJDMX_XSSX),0) from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID)+row_number() over(order by XLWBBJDMX_DRHH),XLWBBJDMX_WBBJDID,XLWBBJDMX_DRHH ");
                SQL.Add("  from XLWBBJDMX where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pSELBJDID ");
                // Comparing isnull(...,' ') with ' ' drops rows whose model or spec is NULL, empty
                // or all blanks.
                SQL.Add("   and isnull(XLWBBJDMX_XLXHID,' ')<>' ' and isnull(XLWBBJDMX_XLGGID,' ')<>' ' ");
                // Rows already imported with the same WBBJDID and DRHH are skipped, so repeating
                // the import adds no duplicates.
                SQL.Add("   and not exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_WBBJDID=XLWBBJDMX_WBBJDID and XLXSBJDMX_DRHH=XLWBBJDMX_DRHH) ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pSELBJDID").Value = sSELBJDID;
                db.ExecSQL(SQL);
            }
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
            // A non-empty message from Reimport stops here. The close flag is left untouched and
            // the page stays open.
            if (!sMsg.Equals(""))
            {
                ShowMessage(sMsg);
                return;
            }
            // The flag is cleared before closing, so a later postback cannot close the window a
            // second time.
            if (txtCloseFlag.Value.Trim().Equals("Y"))
            {
                txtCloseFlag.Value = "";
                CloseWindow();
            }
            else
                ShowMessage("导入成功！");
        }

        /// <summary>
        /// Checks the external rows before importing. Material mismatches abort with a message,
        /// while lookup or price gaps only raise flags for the confirmation dialog.
        /// </summary>
        protected void btnDRBJDMX_Click(object sender, EventArgs e)
        {

            string sWBBJDID = txtWBBJDID.Text.Trim();

            string sSELBJDID = XLBJDUtils.FetEmptyStr(PageParam.GetRTrimString("SELBJDID")); 

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            //判断导出文件表是否满足物料表关系--线行规格符合
            string msg = "";
            // The material check runs only when the quote data source is BJWL.
            if (sBJSJLY.Equals("BJWL"))
            {
                SQL.Clear();
                // Returns rows whose material id has no XLXLB entry matching it on model, spec,
                // standard, voltage and colour. The model is substituted through XSBJXHTH when a
                // replacement exists, and the spec is compared through XLXSBJXLGGTHB's XLGGIDCH
                // column.
                SQL.Add("select XLWBBJDMX_DRHH");
                SQL.Add("   from XLWBBJDMX  ");
                SQL.Add("where XLWBBJDMX_WBBJDID=:pWBBJDID   ");
                SQL.Add("  and XLWBBJDMX_BJDID=:pBJDID ");
                SQL.Add("  and isnull(XLWBBJDMX_WLID,' ')<>' '  ");
                SQL.Add("  and not exists(select 1 from XLXLB   ");
                SQL.Add("    left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID   ");
                SQL.Add("    left join XLXSBJXLGGTHB XLXSBJXLGGTHB_BJWL on XLXSBJXLGGTHB_BJWL.XLXSBJXLGGTHB_XLGGID=XLWBBJDMX_XLGGID ");
                SQL.Add("    where XLWBBJDMX_WLID=XLXLB_WLID  ");
                SQL.Add("          and XLWBBJDMX_XLXHID=case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end   ");
                SQL.Add("          and isnull(XLXSBJXLGGTHB_BJWL.XLXSBJXLGGTHB_XLGGIDCH,' ')=XLXLB_XLGGID  ");
                SQL.Add("          and XLWBBJDMX_XLBZID=XLXLB_XLBZID  ");
                SQL.Add("          and XLWBBJDMX_DYDJID=XLXLB_DYDJID   ");
                SQL.Add("          and XLWBBJDMX_XLYSID=XLXLB_XLYSID)   ");
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pBJDID").Value = sSELBJDID;

                DataSet dsCheck = DBERP.OpenDataSet(SQL);
                // Only the first mismatching DRHH is reported, and the whole import is abandoned.
                if (dsCheck.Tables[0].Rows.Count > 0)
                {
                    msg += "行号【" + dsCheck.Tables[0].Rows[0][0].ToString().Trim() + "】的物料编码与型号、规格、标准、电压等级、颜色不匹配，不是合法的线缆物料，请修正或清空物料编码后重试！";
                    ShowMessage(msg);
                    return;
                }
            }

            //文本报价导出文件明细
            SQL.Clear();
            SQL.Add("select XLWBBJDMX_BJDID,XLWBBJDMX_WBBJDID,XLWBBJDMX_WLID, XLWBBJDMX_DRHH, ");
            SQL.Add("   XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_XLBZID,XLWBBJDMX_DYDJID,XLWBBJDMX_XLYSID,XLWBBJDMX_BJCP,  ");
            SQL.Add("   XLWBBJDMX_JLDW,XLWBBJDMX_BJSL,XLWBBJDMX_CPBJ,XLWBBJDMX_BZ,   ");
            SQL.Add("   XLWBBJDMX_WHR,XLWBBJDMX_WHRID,XLWBBJDMX_WHSJ   ");
            SQL.Add(" from XLWBBJDMX ");
            SQL.Add("  where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pBJDID").Value = sSELBJDID;
            DataSet ds = DBERP.OpenDataSet(SQL);


            // The SqlBuilder is shared with these helpers, so SQL is cleared again before it is
            // reused below.
            GetXLXHIDList(DBERP, SQL, ref lstXLXHID);
            GetXLGGIDList(DBERP, SQL, ref lstXLGGID);
            GetDYDJIDList(DBERP, SQL, ref lstDYDJID);
            string XLWBBJDMX_DRHH = "";
            string XLWBBJDMX_BJCP = "";
            string XLWBBJDMX_XLXHID = "";

            string XLWBBJDMX_XLGGID = "";
            string XLWBBJDMX_DYDJID = "";

            // The flags mark, in order: an unknown model, an unknown spec, an unknown voltage
            // level, and a row with no price entry.
            int iSign1 = 0;
            int iSign2 = 0;
            int iSign3 = 0;
            int iSign4 = 0;

            SQL.Clear();
            SQL.Add(" select XLWBBJDMX_DRHH,XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_DYDJID  from XLWBBJDMX ");
            // Starting with 1 = 1 lets every following condition be appended with "and".
            SQL.Add("   where 1 = 1 ");
            SQL.Add("  and XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");

            string sJGBID = PageParam.GetRTrimString("JGBID").Trim();//价格模板编号
            string sJGFID = XLBJDUtils.GetJGFID(PageParam.GetRTrimString("BJRQ"));
            string jgcpid = GetJGCIDS(sJGBID, "JGB");
            // When IsJGEJGB holds for the template, price coverage is checked against XLXSCLQD
            // instead of XLXSJGBMX.
            bool bJGEJGB = XLBJDUtils.IsJGEJGB(sJGBID);
            if (bJGEJGB)
                SQL.Add(" and not exists (select 1 from XLXSCLQD WHERE XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_XLXHID=XLWBBJDMX_XLXHID and XLXSCLQD_XLGGID = XLWBBJDMX_XLGGID and XLXSCLQD_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSCLQD_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
            else
            {
                // With no template list from GetJGCIDS, the single template is bound through
                // pJGBID. Otherwise the list is written into the SQL by GetWhereEqual.
                if (jgcpid.Equals(""))
                {
                    SQL.Add(" and not exists (select 1 from XLXSJGBMX WHERE XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                }
                else
                {
                    SQL.Add(" and not exists (select 1 from XLXSJGBMX WHERE " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgcpid) + " and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
                }
            }
            // This adds a second not-exists, so a row is flagged only when neither the template
            // nor the sJGFID table prices it.
            if (!sJGFID.Equals(""))
                SQL.Add(" and not exists (select 1 from XLXSJGBMX WHERE XLXSJGBMX_JGBID = :pJGFID and XLXSJGBMX_XLXHID=XLWBBJDMX_XLXHID and XLXSJGBMX_XLGGID = XLWBBJDMX_XLGGID and XLXSJGBMX_XLBZID=isnull(XLWBBJDMX_XLBZID,' ') and XLXSJGBMX_DYDJID=isnull(XLWBBJDMX_DYDJID,' ')) ");
            
                SQL.Add("order by XLWBBJDMX_DRHH ");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pBJDID").Value = sSELBJDID;
            // Parameter binding must follow the branches above. pJGBID exists only in the
            // single-template clause, and pJGFID only when sJGFID is set.
            if (!bJGEJGB && jgcpid.Equals(""))
                SQL.ParamByName("pJGBID").Value = sJGBID;
            if (!sJGFID.Equals(""))
                SQL.ParamByName("pJGFID").Value = sJGFID;
            DataSet dsCheckSpec = DBERP.OpenDataSet(SQL);
            // One unpriced row is enough to set the flag.
            if (dsCheckSpec.Tables[0].Rows.Count > 0)
            {
                iSign4 = 1;
            }
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                XLWBBJDMX_DRHH = ds.Tables[0].Rows[i]["XLWBBJDMX_DRHH"].ToString().Trim();
                XLWBBJDMX_BJCP = ds.Tables[0].Rows[i]["XLWBBJDMX_BJCP"].ToString().Trim();
                XLWBBJDMX_XLXHID = ds.Tables[0].Rows[i]["XLWBBJDMX_XLXHID"].ToString().Trim();
                XLWBBJDMX_XLGGID = ds.Tables[0].Rows[i]["XLWBBJDMX_XLGGID"].ToString().Trim();
                XLWBBJDMX_DYDJID = ds.Tables[0].Rows[i]["XLWBBJDMX_DYDJID"].ToString().Trim();

                // Rows with an empty BJCP are left out of the lookup checks, and so are empty ids.
                if (!XLWBBJDMX_BJCP.Equals(""))
                {
                    if (!lstXLXHID.Contains(XLWBBJDMX_XLXHID.ToUpper()) && !XLWBBJDMX_XLXHID.Equals(""))
                    {
                        iSign1 = 1;
                    }
                    // A spec passes if the list holds either form. For example, "3*2.5" is looked
                    // up both as "3×2.5" and as "3*2.5".
                    if (!lstXLGGID.Contains(XLWBBJDMX_XLGGID.Replace('*', '×')) && !lstXLGGID.Contains(XLWBBJDMX_XLGGID.Replace('×', '*')) && !XLWBBJDMX_XLGGID.Equals(""))
                    {
                        iSign2 = 1;
                    }
                    if (!lstDYDJID.Contains(XLWBBJDMX_DYDJID.ToUpper()) && !XLWBBJDMX_DYDJID.Equals(""))
                    {
                        iSign3 = 1;
                    }
                }

                //三个标志位都为1时，迭代退出
                if (1 == iSign1 && 1 == iSign2 && 1 == iSign3)
                {
                    break;
                }
            }
            // Any raised flag sends the decision to DRASKInfo.aspx instead of importing at once.
            if (1 == iSign1 || 1 == iSign2 || 1 == iSign3 || 1 == iSign4)
            {
                TPageParams PageParams = new TPageParams();
                PageParams.UrlPath = "DRASKInfo.aspx";
                PageParams.AddString("sign1", iSign1.ToString());
                PageParams.AddString("sign2", iSign2.ToString());
                PageParams.AddString("sign3", iSign3.ToString());
                PageParams.AddString("sign4", iSign4.ToString());
                PageParams.AddString("sJGBID", sJGBID);
                PageParams.AddString("sJGFID", sJGFID);
                PageParams.AddString("sJGCIDS", jgcpid);
                PageParams.AddString("sWBBJDID", sWBBJDID);
                PageParams.AddString("sXLBJDID", sSELBJDID);
                // Client ids of the hidden fields are passed so the dialog can write the close and
                // re-import flags back into this page.
                PageParams.AddString("CloseFlag", txtCloseFlag.ClientID);
                PageParams.AddString("SFCXDR", ImportQueryFlag.Value);
                PageParams.AddString("txtSFCXDR", ImportQueryFlag.ClientID);
                OpenDialogClickBtn(PageParams, ImportDetailButton.ClientID);
            }
            else
            {
                // With nothing flagged, the import runs in this same request and the page closes
                // afterwards. btnDRMX_Click does not use its sender or event arguments, so passing
                // null is harmless.
                txtCloseFlag.Value = "Y";
                btnDRMX_Click(null, null);
            }
        }
        /// <summary>
        /// Opens the contract-item import dialog with the ids loaded in Page_Load. HTBH is passed
        /// only when the page received a non-empty value.
        /// </summary>
        protected void btnDRXSHTBD_Click(object sender, EventArgs e)
        {
            TPageParams pageparams = new TPageParams();
            pageparams.UrlPath = "XLBJD_WBBJDMX_HTBDInfo.aspx";
            pageparams.Title = "导入销售合同线缆标的";
            pageparams.AddString("WBBJDID", sWBBJDID);
            pageparams.AddString("SELBJDID", sSELBJDID);
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("HTBH")))
            {
                pageparams.AddString("HTBH", PageParam.GetRTrimString("HTBH"));
            }
            OpenDialog(pageparams);
        }
    }
}

/*
 * Turns a quote into a new HT record in the DBERP database, and supplies the lookups that step
 * needs. GetContractIdByQuote finds the HT row already tied to a quote ID. If none exists, it
 * returns a marker string carrying the first XSHTFL category. InsertXSHT validates the quote's
 * customer, department, salesperson and name, takes a new HT_JJDID from NextContractId and a
 * number from XSHTUtils.GetNewHTBH, copies the quote's attachments, and writes the HT header, HTMX
 * details and workflow fields in one transaction. Results travel as strings: a new ID on success,
 * or text starting with Error### on failure. Each helper opens its own DBERP handle, and the
 * helpers share no fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售价单BO
    /// </summary>
    public partial class BidReportService : BraraRia.N_MODEL.ModelBase.BOBase
    {
        /// <summary>
        /// 获取单据对应的立项ID
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        /// <returns></returns>
        public string GetContractIdByQuote(string sBJDID)
        {
            // The result has three shapes: an existing HT_JJDID; "NewBJFL#<id>,<name>" built from
            // the first XSHTFL row; or the plain "New" when that table is empty. Callers must tell
            // them apart by the prefix.
            string sHTID = "";
            TDatabase oDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(oDBERP);

            oSQL.Clear();
            // The derived table A keeps, for each distinct HT_HTBH (null numbers folded into one
            // blank group), the largest HT_JJDID among rows whose HT_WPID is not 'ZZZY'. Joining
            // back on maxJJDID leaves only that latest row per number. Example: rows 0001 and 0007
            // that share one HT_HTBH leave just 0007.
            oSQL.Add(" select HT_JJDID from HT,(select max(HT_JJDID)as maxJJDID from HT where HT_WPID<>'ZZZY' group by ISNULL(HT_HTBH, ' '))A  ");
            // A quote matches in two ways: as HT_BGQBJDID on a row whose HT_WPID is set and is not
            // 'ZZZZ', or directly as HT_BJDID.
            oSQL.Add(" where maxJJDID=HT_JJDID and ((HT_BGQBJDID=:pBJDID and ISNULL(HT_WPID,'ZZZZ')<>'ZZZZ') or (HT_BJDID=:pBJDID) ) ");
            // sBJDID must not be null, because Trim is called on it before binding.
            oSQL.ParamByName("pBJDID").Value = sBJDID.Trim();
            DataSet ds = oDBERP.OpenDataSet(oSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is read. The query has no ORDER BY, so when several latest
                // rows match, which one comes first is not fixed.
                sHTID = ds.Tables[0].Rows[0]["HT_JJDID"].ToString().Trim();
            }
            else
            {
                //筛选【合同分类】及名称，取排序第一个
                oSQL.Clear();
                // Ordering by XSHTFL_XSHTFLID makes the fallback category the one with the
                // smallest ID. That is the same entry GetXSHTFL lists first.
                oSQL.Add(" select XSHTFL_XSHTFLID,XSHTFL_XSHTFLMC from XSHTFL where 1=1 order by XSHTFL_XSHTFLID  ");
                DataSet ds1 = oDBERP.OpenDataSet(oSQL);

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // Example: a first category row with ID 01 and name N yields "NewBJFL#01,N",
                    // with both values trimmed.
                    sHTID = "NewBJFL#" + ds1.Tables[0].Rows[0]["XSHTFL_XSHTFLID"].ToString().Trim() + "," + ds1.Tables[0].Rows[0]["XSHTFL_XSHTFLMC"].ToString().Trim();
                }
                else
                {
                    // "New" is returned only when there is neither a matching HT row nor any
                    // XSHTFL row.
                    sHTID = "New";
                }
            }

            return sHTID;
        }
        /// <summary>
        /// 获取销售合同分类下拉列表
        /// </summary>
        /// <returns></returns>
        public List<CodeInfo> GetXSHTFL()
        {
            List<CodeInfo> list = new List<CodeInfo>();

            // rtrim strips padding in SQL. The aliases CodeID and CodeMC are the column names this
            // query hands to setCodeList, in XSHTFL_XSHTFLID order.
            string sSQL = "select rtrim(XSHTFL_XSHTFLID)as CodeID, rtrim(XSHTFL_XSHTFLMC) as CodeMC from XSHTFL where 1=1 order by XSHTFL_XSHTFLID";

            setCodeList(sSQL, ref list);

            return list;
        }

        /// <summary>
        /// 通过客户ID获取客户名称
        /// </summary>
        /// <param name="sKHID">客户ID</param>
        /// <returns></returns>
        private string GetCustomerName(string sKHID)
        {
            string sKHMC = "";
            TDatabase oDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(oDBERP);

            oSQL.Clear();
            // If several KH rows share the ID, sorting by isnull(KH_TYBZ,'N') puts rows flagged
            // 'N' or null ahead of 'Y'. The first row read therefore prefers a customer whose flag
            // is not 'Y'.
            oSQL.Add("select KH_MC from KH where KH_KHID=:pKHID order by isnull(KH_TYBZ,'N'),KH_KHID");
            oSQL.ParamByName("pKHID").Value = sKHID;
            DataSet ds = oDBERP.OpenDataSet(oSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                sKHMC = ds.Tables[0].Rows[0]["KH_MC"].ToString().Trim();
            }
            // Returns an empty string when no KH row matches.
            return sKHMC;
        }

        /// <summary>
        /// 通过客户名称获取客户ID
        /// </summary>
        /// <param name="sKHMC">客户名称</param>
        /// <returns></returns>
        private string GetKHID(string sKHMC)
        {
            string sKHID = "";
            TDatabase oDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(oDBERP);

            oSQL.Clear();
            // KH_MC is matched exactly, and several KH rows may share it. The ordering picks the
            // row whose KH_TYBZ sorts first (null counted as 'N', ahead of 'Y'), then the lowest
            // KH_KHID.
            oSQL.Add("select KH_KHID from KH where KH_MC=:pKHMC order by isnull(KH_TYBZ,'N'),KH_KHID");
            oSQL.ParamByName("pKHMC").Value = sKHMC;
            DataSet ds = oDBERP.OpenDataSet(oSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                sKHID = ds.Tables[0].Rows[0]["KH_KHID"].ToString().Trim();
            }
            // An empty result means no match. InsertXSHT then rejects the quote as having no
            // customer ID.
            return sKHID;
        }

        /// <summary>
        /// 生成线缆销售合同
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        /// <param name="sXSHTFLID">合同分类ID</param>
        /// <returns></returns>
        public string InsertXSHT(string sBJDID, string sXSHTFLID)
        {
            // ret ends up as the new HT_JJDID on success, or as a string starting with Error### on
            // a rejected or failed insert.
            string ret = "";
            // sHTBG is only consulted when no BJD row exists, to decide whether the quote may fall
            // back to XLXSBJD.
            string sHTBG = GetContractControlCode(sBJDID);

            TDatabase oDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(oDBERP);
            oSQL.Clear();
            // Returns one row per quote: BJD left-joined to BM for BM_SYDWID, to XLXSBJD for the
            // region, and to a per-quote sum of BJDMX_ZBJE named HTJE. ISNULL turns a quote
            // without detail rows into 0. Example: details of 100 and 250 give ZBZJE 350.
            oSQL.Add(" select BJD_BJDID,BJD_KHID,BJD_KHMC,BJD_BJRQ,BJD_BMID,BJD_TXY,ISNULL(HTJE,0) as ZBZJE,BJD_TBID,convert(char(100),BJD_KHMC) as HTMC, BJD_XMID,BJD_XMJC,BM_SYDWID, ");
            oSQL.Add(" BJD_FKFS, XLXSBJD_XZQHID,BJD_SHDD,BJD_LXR,BJD_TEL,BJD_YSFS,BJD_DOCGRPID,BJD_FJS ");
            oSQL.Add(" from BJD  ");
            oSQL.Add(" left join BM on BM_BMID = BJD_BMID ");
            oSQL.Add(" left join XLXSBJD on XLXSBJD_BJDID= BJD_BJDID ");
            oSQL.Add(" left join (select BJDMX_BJDID,sum(BJDMX_ZBJE) as HTJE  ");
            oSQL.Add(" from BJDMX where 1=1 group by BJDMX_BJDID)A on BJDMX_BJDID=BJD_BJDID  ");
            oSQL.Add(" where BJD_BJDID = :pBJDID");

            oSQL.ParamByName("pBJDID").Value = sBJDID.Trim();
            DataSet ds = oDBERP.OpenDataSet(oSQL);

            // Quotes with a BJD row take this branch. Otherwise the data come from XLXSBJD in the
            // else branch below.
            if (ds.Tables[0].Rows.Count > 0)
            {
                //获取报价明细数据

                string sKHID = ds.Tables[0].Rows[0]["BJD_KHID"].ToString().Trim();
                string sXSBMID = ds.Tables[0].Rows[0]["BJD_BMID"].ToString().Trim();
                string sXSZRR = ds.Tables[0].Rows[0]["BJD_TXY"].ToString().Trim();
                // HTMC is BJD_KHMC cast to char(100), so it holds at most 100 characters,
                // blank-padded. Trim removes the padding before the emptiness check.
                string sHTMC = ds.Tables[0].Rows[0]["HTMC"].ToString().Trim();


                //判断数据
                if (sKHID.Equals(""))
                {
                    ret = "Error###客户编码不允许为空！";
                    return ret;
                }

                // The ID is placed in the SQL text, so single quotes are doubled to keep it one
                // string literal. The customer passes only if its KH_TYBZ is not 'Y'.
                if (!CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from KH where KH_KHID = '{0}' and isnull(KH_TYBZ,'N') <> 'Y'", sKHID.Replace("'", "''"))))
                {
                    ret = "Error###客户已停用或不存在，不允许确定！";
                    return ret;
                }

                if (sXSBMID.Equals(""))
                {
                    ret = "Error###销售部门不允许为空！";
                    return ret;
                }

                if (sXSZRR.Equals(""))
                {
                    ret = "Error###销售员不允许为空！";
                    return ret;
                }
                // The salesperson must exist as an XSY_TXY value. Quotes in the value are doubled
                // in the same way as for the customer check.
                if (!CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from XSY  where XSY_TXY = '{0}'", sXSZRR.Replace("'", "''"))))
                {
                    ret = "Error###销售员不存在，不允许确认！";
                    return ret;
                }
                if (sHTMC.Equals(""))
                {
                    ret = "Error###合同名称不允许为空！";
                    return ret;
                }
                //生成立项编码
                string sJJDID = NextContractId();

                //生成合同编码
                string sErrMsg = "";

                // GetNewHTBH receives the category, salesperson, customer, today's date and
                // department. It reports failure through sErrMsg rather than through its return
                // value.
                string sHTBH = XSHTUtils.GetNewHTBH(sXSHTFLID, "", "", sXSZRR, sKHID, DateTime.Now.Date, sXSBMID, "", ref sErrMsg);
                if (!sErrMsg.Equals(""))
                {
                    // This throw sits before the try block below. It therefore reaches the caller
                    // as an exception, not as an Error### string.
                    throw new Exception(sErrMsg);
                }
                //保存附件
                double dOldDocGrpID = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["BJD_DOCGRPID"].ToString().Trim());
                double DocId = 0;
                double iFJS = 0;
                // With a group ID of 0 or less, no files are touched, and DocId and iFJS both stay
                // 0.
                if (dOldDocGrpID > 0)
                {
                    iFJS = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["BJD_FJS"].ToString().Trim());
                    List<double> fileIds = new List<double>();
                    N_MISPROAS.MISproAS.DocFileInfo[] docInfos = N_MISPROAS.MISproAS.FileService.GetFilesInfo(dOldDocGrpID);
                    // BJD_FJS sets how many entries are taken from docInfos, in the order
                    // GetFilesInfo returns them. Example: an FJS of 2 takes docInfos[0] and
                    // docInfos[1].
                    for (int i = 0; i < iFJS; i++)
                    {
                        fileIds.Add(docInfos[i].FileId);
                    }
                    N_MISPROAS.MISproAS.DocFileResult rest = N_MISPROAS.MISproAS.FileService.CopyFiles(fileIds.ToArray(), 0);
                    DocId = rest.GroupId;
                }
                // The HT insert, the HTMX insert and the workflow update below either commit
                // together or roll back together. The file copy above runs before BeginTrans.
                oDBERP.BeginTrans();

                try
                {
                    //新增合同
                    oSQL.Clear();
                    oSQL.Add("insert into HT ");
                    oSQL.Add("(HT_JJDID, HT_XSHTFLID, HT_HTBH, HT_TBID,HT_SYDWID, ");
                    oSQL.Add("HT_KHIDE, HT_MC, HT_HTJE, HT_HTYF, HT_XSBMID, ");
                    oSQL.Add("HT_DLRQ, HT_GDRQ, HT_HTBZ, HT_FJS, HT_WHR,");
                    oSQL.Add("HT_WHSJ, HT_KHHTBH, HT_DABH, HT_DLBMID, ");
                    oSQL.Add("HT_XSZRR, HT_GD, HT_DOCGRPID, HT_WHRID, HT_DLRGH, ");
                    oSQL.Add("HT_DLR, HT_DLRID, HT_HTFLBM, HT_HYID, HT_XMMC, ");
                    oSQL.Add("HT_XKXH, HT_BZHT, HT_SCDL,HT_BJDID,HT_HTBG, ");
                    oSQL.Add("HT_FKFS, HT_XZQHID, HT_HTBDLX, HT_DJRQ,  ");
                    oSQL.Add("HT_SHDD,HT_LXR,HT_LXDH,HT_YSFS,HT_KGRQ,HT_WGRQ) ");
                    oSQL.Add("values( ");
                    // Fixed values in this list: HT_HTYF is 0. HT_GDRQ, HT_HTBZ, HT_KHHTBH,
                    // HT_DABH and HT_HYID are NULL. HT_DLBMID and HT_HTFLBM are a blank. HT_GD,
                    // HT_XKXH, HT_BZHT, HT_SCDL and HT_HTBG are 'N'. HT_HTBDLX is '1'. The 44
                    // columns and 44 values must stay in the same order.
                    oSQL.Add(":HT_JJDID,:HT_XSHTFLID,:HT_HTBH,:HT_TBID,:pSYDWID, ");
                    oSQL.Add(":HT_KHIDE,:HT_MC,:HT_HTJE,0,:HT_XSBMID, ");
                    oSQL.Add(":HT_DLRQ,NULL,NULL,:HT_FJS,:HT_WHR, ");
                    oSQL.Add(":HT_WHSJ,NULL,NULL, ' ', ");
                    oSQL.Add(":HT_XSZRR,'N',:HT_DOCGRPID,:HT_WHRID,:HT_DLRGH, ");
                    oSQL.Add(":HT_DLR,:HT_DLRID,' ',NULL,:HT_XMMC, ");
                    oSQL.Add(" 'N','N','N',:HT_BJDID,'N', ");
                    oSQL.Add(" :pFKFS, :pXZQHID,'1',:HT_DJRQ, ");
                    oSQL.Add(":HT_SHDD, :HT_LXR, :HT_LXDH, :HT_YSFS, :HT_KGRQ, :HT_WGRQ ) ");

                    oSQL.ParamByName("HT_JJDID").Value = sJJDID;
                    oSQL.ParamByName("HT_XSHTFLID").Value = sXSHTFLID.Trim();
                    oSQL.ParamByName("HT_HTBH").Value = sHTBH;
                    oSQL.ParamByName("HT_TBID").Value = ds.Tables[0].Rows[0]["BJD_TBID"].ToString().Trim();
                    oSQL.ParamByName("pSYDWID").Value = ds.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim();
                    oSQL.ParamByName("HT_KHIDE").Value = sKHID;
                    oSQL.ParamByName("HT_MC").Value = sHTMC;
                    // The header amount is the summed ZBZJE from the query above, which is 0 when
                    // the quote has no detail rows.
                    oSQL.ParamByName("HT_HTJE").Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["ZBZJE"].ToString().Trim());
                    oSQL.ParamByName("HT_XSBMID").Value = sXSBMID;
                    oSQL.ParamByName("HT_XSZRR").Value = sXSZRR;
                    oSQL.ParamByName("HT_XMMC").Value = ds.Tables[0].Rows[0]["BJD_XMJC"].ToString().Trim();
                    oSQL.ParamByName("HT_BJDID").Value = sBJDID;
                    oSQL.ParamByName("HT_SHDD").Value = ds.Tables[0].Rows[0]["BJD_SHDD"].ToString().Trim();
                    oSQL.ParamByName("HT_LXR").Value = ds.Tables[0].Rows[0]["BJD_LXR"].ToString().Trim();
                    oSQL.ParamByName("HT_LXDH").Value = ds.Tables[0].Rows[0]["BJD_TEL"].ToString().Trim();
                    oSQL.ParamByName("HT_YSFS").Value = ds.Tables[0].Rows[0]["BJD_YSFS"].ToString().Trim();
                    // HT_KGRQ and the two registration dates are today's short date string.
                    // HT_WGRQ is one month later, and AddMonths clamps to the month's end, so a
                    // start on day 31 gives the next month's last day.
                    oSQL.ParamByName("HT_KGRQ").Value = DateTime.Now.ToShortDateString().Trim();
                    oSQL.ParamByName("HT_WGRQ").Value = DateTime.Now.AddMonths(1).ToShortDateString().Trim();
                    oSQL.ParamByName("pFKFS").Value = ds.Tables[0].Rows[0]["BJD_FKFS"].ToString().Trim();
                    oSQL.ParamByName("pXZQHID").Value = ds.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim();
                    oSQL.ParamByName("HT_DLRQ").Value = DateTime.Now.ToShortDateString().Trim();
                    oSQL.ParamByName("HT_DJRQ").Value = DateTime.Now.ToShortDateString().Trim();
                    // The creator and maintainer columns come from tSession. HT_DLRGH and HT_WHRID
                    // both take UserId, while HT_DLRID takes RYID.
                    oSQL.ParamByName("HT_DLRGH").Value = tSession.UserId;
                    oSQL.ParamByName("HT_DLR").Value = tSession.UserName;
                    oSQL.ParamByName("HT_DLRID").Value = tSession.RYID;
                    oSQL.ParamByName("HT_WHR").Value = tSession.UserName;
                    oSQL.ParamByName("HT_WHRID").Value = tSession.UserId;
                    oSQL.ParamByName("HT_WHSJ").Value = DateTime.Now;
                    oSQL.ParamByName("HT_DOCGRPID").Value = DocId;
                    oSQL.ParamByName("HT_FJS").Value = iFJS;
                    oDBERP.ExecSQL(oSQL);

                    //新增合同明细
                    oSQL.Clear();
                    oSQL.Add("insert into HTMX ");
                    oSQL.Add("(HTMX_JJDID,HTMX_ZHTBH, HTMX_XH, HTMX_WLID, HTMX_JLDW, ");
                    oSQL.Add("HTMX_HSXS,HTMX_XQSL,HTMX_ZZSL, ");
                    oSQL.Add("HTMX_BJDID,HTMX_BJDXH,HTMX_DZSC, ");
                    oSQL.Add("HTMX_HSJG, HTMX_HSJE, HTMX_WSJG, HTMX_WSJE, ");
                    oSQL.Add("HTMX_BZ, HTMX_WHR,HTMX_WHRID,HTMX_WHSJ) ");
                    oSQL.Add("select  ");
                    oSQL.Add(":pJJDID,:pHTBH,ROW_NUMBER() over(order by BJDMX_BJDXH),BJDMX_WLID,BJDMX_JLDW, ");
                    oSQL.Add("BJDMX_HSXS,BJDMX_ZBSL,WL_ZZSL, ");
                    oSQL.Add("BJDMX_BJDID,BJDMX_BJDXH,BJDMX_DZSC, ");
                    // BJDMX_BJWS decides how BJDMX_JG relates to the WL_ZZSL percentage. If the
                    // flag is not 'Y', JG is HTMX_HSJG and is divided by (1+rate/100) for
                    // HTMX_WSJG. If it is 'Y', JG is HTMX_WSJG and is multiplied for HSJG.
                    // HTMX_WSJE is ZBJE divided the same way, rounded to 2 places. Example: JG
                    // 113, rate 13 and flag 'N' give 113 and 100.
                    oSQL.Add("case when BJDMX_BJWS<>'Y' then BJDMX_JG else BJDMX_JG*(1+WL_ZZSL/100) end ,BJDMX_ZBJE,case when BJDMX_BJWS<>'Y' then BJDMX_JG/(1+WL_ZZSL/100) else BJDMX_JG end,round(BJDMX_ZBJE/(1+WL_ZZSL/100),2), ");
                    oSQL.Add(":BJDMX_BZ,:XSHTBD_WHR, :XSHTBD_WHRID, :XSHTBD_WHSJ ");
                    oSQL.Add("from BJDMX,WL ");
                    // The inner join to WL means only BJDMX rows with a matching WL_WLID become
                    // HTMX rows.
                    oSQL.Add("where BJDMX_BJDID=:pBJDID and BJDMX_WLID=WL_WLID and NE(BJDMX_ZBSL,0) ");

                    oSQL.ParamByName("pJJDID").Value = sJJDID;
                    oSQL.ParamByName("pHTBH").Value = sHTBH;
                    oSQL.ParamByName("pBJDID").Value = sBJDID;
                    oSQL.ParamByName("BJDMX_BZ").Value = "";
                    oSQL.ParamByName("XSHTBD_WHR").Value = tSession.UserName;
                    oSQL.ParamByName("XSHTBD_WHRID").Value = tSession.UserId;
                    oSQL.ParamByName("XSHTBD_WHSJ").Value = DateTime.Now;
                    oDBERP.ExecSQL(oSQL);

                    // 启动工作流，并将当前报价单基本信息关联至合同信息中
                    TWorkflow oWorkflow = new TWorkflow(tSession, new System.Web.Caching.Cache());
                    oWorkflow.Enabled = true;
                    // WFNewInst must run before the update below, because that update reads WFID,
                    // WPID, Awaiter, Handler and WFInst from oWorkflow.
                    oWorkflow.WFNewInst(oWorkflow.GetWFID("XSHTDJ"), tSession.UserId);

                    oSQL.Clear();
                    // The update is keyed on the HT_JJDID just inserted, so it touches exactly the
                    // new header row.
                    oSQL.Add("update HT set HT_WFID = :pWFID, HT_WPID = :pWPID, HT_WFAWAITER= :pWFAWAITER,HT_WFHANDLER = :pWFHANDLER,HT_WFINST = :pWFINST, HT_ACTNAME = :pACTNAME where HT_JJDID=:pJJDID ");
                    oSQL.ParamByName("pWFID").Value = oWorkflow.WFID;
                    oSQL.ParamByName("pWPID").Value = oWorkflow.WPID;
                    oSQL.ParamByName("pWFAWAITER").Value = oWorkflow.Awaiter;
                    oSQL.ParamByName("pWFHANDLER").Value = oWorkflow.Handler;
                    oSQL.ParamByName("pWFINST").Value = oWorkflow.WFInst;
                    oSQL.ParamByName("pACTNAME").Value = oWorkflow.GetWFActionName(TWFAction.Submit);
                    oSQL.ParamByName("pJJDID").Value = sJJDID;
                    oDBERP.ExecSQL(oSQL);

                    // The caller receives the new HT_JJDID only after this commit succeeds.
                    oDBERP.CommitTrans();

                    ret = sJJDID;
                }
                catch (Exception ex)
                {
                    // Any failure inside the try rolls back all three statements. It comes back as
                    // Error### plus the exception message instead of propagating.
                    oDBERP.RollbackTrans();
                    ret = "Error###" + ex.Message;
                }
            }
            else
            {
                // With no BJD row, a control code of "1" stops creation with an error string. Any
                // other code reads the quote from XLXSBJD instead.
                if (sHTBG.Equals("1"))
                    ret = "Error###当前线缆销售报价单未进行报价反馈！";
                else
                {
                    oSQL.Clear();
                    // The fallback reads customer ID and name, department, salesperson, region and
                    // attachment fields. HTMC is XLXSBJD_KH cast to char(100).
                    oSQL.Add(" select XLXSBJD_KHID,XLXSBJD_KH,convert(char(100),XLXSBJD_KH) as HTMC,XLXSBJD_XSBMID,XLXSBJD_TXY,XLXSBJD_XZQHID,XLXSBJD_DOCGRPID,XLXSBJD_FJS from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");

                    oSQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                    ds = oDBERP.OpenDataSet(oSQL);
                    //获取报价明细数据
                    string sKHID = ds.Tables[0].Rows[0]["XLXSBJD_KHID"].ToString().Trim();
                    string sKH = ds.Tables[0].Rows[0]["XLXSBJD_KH"].ToString().Trim();
                    string sXSBMID = ds.Tables[0].Rows[0]["XLXSBJD_XSBMID"].ToString().Trim();
                    string sXSZRR = ds.Tables[0].Rows[0]["XLXSBJD_TXY"].ToString().Trim();
                    string sHTMC = ds.Tables[0].Rows[0]["HTMC"].ToString().Trim();

                    // The customer ID and name fill each other in. A missing ID is looked up by
                    // name through GetKHID, and a missing name is looked up by ID through
                    // GetCustomerName, so the quote needs at least one of the two.
                    if (sKHID.Equals(""))
                    {
                        if (!sKH.Equals(""))
                        {
                            sKHID = GetKHID(sKH);
                        }
                    }

                    if (sKH.Equals(""))
                    {
                        if (!sKHID.Equals(""))
                        {
                            sKH = GetCustomerName(sKHID);
                        }
                    }
                    // HTMC is empty here only when XLXSBJD_KH was blank. It then takes the name
                    // looked up above, cut to 100 characters to match the char(100) length.
                    if (sHTMC.Equals(""))
                    {
                        if (sKH.Length > 100)
                            sHTMC = sKH.Substring(0, 100);
                        else
                            sHTMC = sKH;
                    }

                    //判断数据
                    if (sKHID.Equals(""))
                    {
                        ret = "Error###客户编码不允许为空！";
                        return ret;
                    }


                    // These checks repeat the BJD branch against the possibly looked-up ID.
                    if (!CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from KH where KH_KHID = '{0}' and isnull(KH_TYBZ,'N') <> 'Y'", sKHID.Replace("'", "''"))))
                    {
                        ret = "Error###客户已停用或不存在，不允许确定！";
                        return ret;
                    }

                    if (sXSBMID.Equals(""))
                    {
                        ret = "Error###销售部门不允许为空！";
                        return ret;
                    }

                    if (sXSZRR.Equals(""))
                    {
                        ret = "Error###销售员不允许为空！";
                        return ret;
                    }
                    if (!CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from XSY  where XSY_TXY = '{0}'", sXSZRR.Replace("'", "''"))))
                    {
                        ret = "Error###销售员不存在，不允许确认！";
                        return ret;
                    }
                    // In this branch sHTMC comes from the customer name, so the emptiness message
                    // names the customer.
                    if (sHTMC.Equals(""))
                    {
                        ret = "Error###客户名称不允许为空！";
                        return ret;
                    }
                    //生成立项编码
                    string sJJDID = NextContractId();

                    //生成合同编码
                    string sErrMsg = "";

                    // An error from GetNewHTBH again throws before the try block, as in the BJD
                    // branch.
                    string sHTBH = XSHTUtils.GetNewHTBH(sXSHTFLID, "", "", sXSZRR, sKHID, DateTime.Now.Date, sXSBMID, "", ref sErrMsg);
                    if (!sErrMsg.Equals(""))
                    {
                        throw new Exception(sErrMsg);
                    }

                    //保存附件
                    double dOldDocGrpID = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_DOCGRPID"].ToString().Trim());
                    double DocId = 0;
                    double iFJS = 0;
                    if (dOldDocGrpID > 0)
                    {
                        iFJS = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_FJS"].ToString().Trim());
                        List<double> fileIds = new List<double>();
                        N_MISPROAS.MISproAS.DocFileInfo[] docInfos = N_MISPROAS.MISproAS.FileService.GetFilesInfo(dOldDocGrpID);
                        for (int i = 0; i < iFJS; i++)
                        {
                            fileIds.Add(docInfos[i].FileId);
                        }
                        N_MISPROAS.MISproAS.DocFileResult rest = N_MISPROAS.MISproAS.FileService.CopyFiles(fileIds.ToArray(), 0);
                        DocId = rest.GroupId;
                    }

                    oDBERP.BeginTrans();

                    try
                    {
                        //新增合同
                        oSQL.Clear();
                        // This insert sets fewer columns than the BJD branch: there is no HT_HTJE,
                        // HT_SYDWID, HT_TBID, HT_FKFS or contact column. No HTMX insert follows
                        // it.
                        oSQL.Add("insert into HT ");
                        oSQL.Add("(HT_JJDID, HT_XSHTFLID, HT_HTBH,HT_KHIDE,HT_MC,HT_XSBMID,HT_XSZRR,HT_BJDID,HT_KGRQ,HT_WGRQ,HT_XZQHID,HT_DLRQ,HT_DJRQ,");
                        oSQL.Add("HT_DLRGH,HT_DLR,HT_DLRID,HT_WHR,HT_WHRID,HT_WHSJ,HT_DOCGRPID,HT_FJS) ");
                        oSQL.Add("values( ");
                        oSQL.Add(":HT_JJDID,:HT_XSHTFLID,:HT_HTBH,:HT_KHIDE,:HT_MC,:HT_XSBMID,:HT_XSZRR,:HT_BJDID,:HT_KGRQ,:HT_WGRQ,:HT_XZQHID,:HT_DLRQ,:HT_DJRQ,");
                        oSQL.Add(":HT_DLRGH,:HT_DLR,:HT_DLRID,:HT_WHR,:HT_WHRID,:HT_WHSJ,:HT_DOCGRPID,:HT_FJS)  ");

                        oSQL.ParamByName("HT_JJDID").Value = sJJDID;
                        oSQL.ParamByName("HT_XSHTFLID").Value = sXSHTFLID.Trim();
                        oSQL.ParamByName("HT_HTBH").Value = sHTBH;
                        oSQL.ParamByName("HT_KHIDE").Value = sKHID;
                        oSQL.ParamByName("HT_MC").Value = sHTMC;
                        oSQL.ParamByName("HT_XSBMID").Value = sXSBMID;
                        oSQL.ParamByName("HT_XSZRR").Value = sXSZRR;
                        oSQL.ParamByName("HT_BJDID").Value = sBJDID;
                        oSQL.ParamByName("HT_KGRQ").Value = DateTime.Now.ToShortDateString().Trim();
                        oSQL.ParamByName("HT_WGRQ").Value = DateTime.Now.AddMonths(1).ToShortDateString().Trim();
                        oSQL.ParamByName("HT_XZQHID").Value = ds.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim();
                        oSQL.ParamByName("HT_DLRQ").Value = DateTime.Now.ToShortDateString().Trim();
                        oSQL.ParamByName("HT_DJRQ").Value = DateTime.Now.ToShortDateString().Trim();
                        oSQL.ParamByName("HT_DLRGH").Value = tSession.UserId;
                        oSQL.ParamByName("HT_DLR").Value = tSession.UserName;
                        oSQL.ParamByName("HT_DLRID").Value = tSession.RYID;
                        oSQL.ParamByName("HT_WHR").Value = tSession.UserName;
                        oSQL.ParamByName("HT_WHRID").Value = tSession.UserId;
                        oSQL.ParamByName("HT_WHSJ").Value = DateTime.Now;
                        oSQL.ParamByName("HT_DOCGRPID").Value = DocId;
                        oSQL.ParamByName("HT_FJS").Value = iFJS;
                        oDBERP.ExecSQL(oSQL);

                        // 启动工作流，并将当前报价单基本信息关联至合同信息中
                        TWorkflow oWorkflow = new TWorkflow(tSession, new System.Web.Caching.Cache());
                        oWorkflow.Enabled = true;
                        oWorkflow.WFNewInst(oWorkflow.GetWFID("XSHTDJ"), tSession.UserId);

                        oSQL.Clear();
                        oSQL.Add("update HT set HT_WFID = :pWFID, HT_WPID = :pWPID, HT_WFAWAITER= :pWFAWAITER,HT_WFHANDLER = :pWFHANDLER,HT_WFINST = :pWFINST, HT_ACTNAME = :pACTNAME where HT_JJDID=:pJJDID ");
                        oSQL.ParamByName("pWFID").Value = oWorkflow.WFID;
                        oSQL.ParamByName("pWPID").Value = oWorkflow.WPID;
                        oSQL.ParamByName("pWFAWAITER").Value = oWorkflow.Awaiter;
                        oSQL.ParamByName("pWFHANDLER").Value = oWorkflow.Handler;
                        oSQL.ParamByName("pWFINST").Value = oWorkflow.WFInst;
                        oSQL.ParamByName("pACTNAME").Value = oWorkflow.GetWFActionName(TWFAction.Submit);
                        oSQL.ParamByName("pJJDID").Value = sJJDID;
                        oDBERP.ExecSQL(oSQL);

                        // The commit covers the HT insert and the workflow update of this branch.
                        oDBERP.CommitTrans();

                        ret = sJJDID;
                    }
                    catch (Exception ex)
                    {
                        oDBERP.RollbackTrans();
                        ret = "Error###" + ex.Message;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 生成立项单号
        /// </summary>
        /// <returns></returns>
        private string NextContractId()
        { 
            // IDs are built from the four-digit year, the two-digit month and a four-digit
            // counter, ten characters in all. The counter restarts when the year-month prefix
            // changes.
            TDatabase oDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(oDBERP);
            oSQL.Clear();
            oSQL.Add("select MAX(HT_JJDID) as ID from HT ");
            oSQL.Add("where HT_JJDID like '" + System.DateTime.Now.Year.ToString() +
                        System.DateTime.Now.Month.ToString().PadLeft(2, '0') + "%'");
            // len(HT_JJDID)=10 leaves out IDs of other lengths. MAX compares strings, so a longer
            // ID with the same prefix could otherwise outrank the real maximum.
            oSQL.Add("  and len(HT_JJDID)=10");
            DataSet ds1 = oDBERP.OpenDataSet(oSQL);

            // MAX over no matching rows still returns one row with a null ID, which reads as an
            // empty string and falls through to 0001.
            if (ds1.Tables[0].Rows.Count > 0 && !ds1.Tables[0].Rows[0]["ID"].ToString().Trim().Equals(""))
            {
                // Substring(6) drops the six-character year-month prefix. Example: a maximum
                // ending in 0041 gives 41+1 = 42, which is returned after the prefix as "0042".
                int ID = CMISproConvert.StrToInt(ds1.Tables[0].Rows[0]["ID"].ToString().Trim().Substring(6)) + 1;
                return System.DateTime.Now.Year.ToString() +
                    System.DateTime.Now.Month.ToString().PadLeft(2, '0') +
                    ID.ToString().PadLeft(4, '0');
            }
            else
            {
                // The first ID for a prefix always ends in 0001.
                return System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString().PadLeft(2, '0') + "0001";
            }
        }

        /// <summary>
        /// 通过销售员编码取助记码
        /// </summary>
        /// <param name="sTXY">销售员编码</param>
        /// <returns></returns>
        private string GetSalesmanMnemonic(string sTXY)
        {
            string sZJM = "";
            TDatabase oDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(oDBERP);

            // Looks up XSY_ZJM by the trimmed salesperson code, so sTXY must not be null.
            oSQL.Add("select XSY_ZJM from XSY where XSY_TXY = :pTXY");
            oSQL.ParamByName("pTXY").Value = sTXY.Trim();
            DataSet ds = oDBERP.OpenDataSet(oSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                sZJM = ds.Tables[0].Rows[0]["XSY_ZJM"].ToString().Trim();
            }

            // Returns an empty string when no XSY row matches.
            return sZJM;
        }

        //获取块化电缆默认打印语言
        private string GetMRDYYS()
        {
            string strMRDYYS = "N";
            //线缆系统基础配置信息
            BidFormConfig oXLXSBJPZ = XLBJDUtils.GetQuotationConfig(100860060);
            // Returns "Y" only when VersionSerialNo is neither null, empty nor "0". Otherwise the
            // default "N" stays.
            if (oXLXSBJPZ.VersionSerialNo != "0" && !string.IsNullOrEmpty(oXLXSBJPZ.VersionSerialNo))
                strMRDYYS = "Y";
            return strMRDYYS;
        }


        /// <summary>
        /// 通过公司ID筛选
        /// </summary>
        /// <param name="sSYDWID">公司ID</param>
        /// <returns>公司名称</returns>
        private string GetCompanyName(string sSYDWID)
        {
            string sDWMC = "";
            TDatabase oDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(oDBERP);

            oSQL.Add("select GS_GSMC from GS where GS_SYDWID = :pSYDWID");
            // The company ID is trimmed before binding, so sSYDWID must not be null.
            oSQL.ParamByName("pSYDWID").Value = sSYDWID.Trim();
            DataSet ds = oDBERP.OpenDataSet(oSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                sDWMC = ds.Tables[0].Rows[0]["GS_GSMC"].ToString().Trim();
            }

            // Returns an empty string when no GS row has this ID.
            return sDWMC;
        }

        /// <summary>
        /// 加载附加信息设置内容
        /// </summary>
        /// <returns>附加信息设置内容</returns>
        private DataSet LoadAttachmentSettings()
        {
            // Rows are sorted by XLXSBJKZXXSZ_BJSX, then BH, and BT defaults to 'N' when null.
            // Callers see the short aliases (BH, MC, SJLX, DYZD, BT, SRFS, KZXXWIDTH, KZXXROWS,
            // JLDW, XSBZ, WHBZ) as column names, while XLXSBJKZXXSZ_SYBJFLID keeps its full name.
            string strSQL = @"select XLXSBJKZXXSZ_BH as BH, XLXSBJKZXXSZ_MC as MC, XLXSBJKZXXSZ_SJLX as SJLX, XLXSBJKZXXSZ_DYZD as DYZD, isnull(XLXSBJKZXXSZ_BT,'N') as BT,
                                   XLXSBJKZXXSZ_SRFS as SRFS, XLXSBJKZXXSZ_WIDTH as KZXXWIDTH,XLXSBJKZXXSZ_ROWS as KZXXROWS, XLXSBJKZXXSZ_JLDW as JLDW,
                                   XLXSBJKZXXSZ_XSBZ as XSBZ,XLXSBJKZXXSZ_WHBZ as WHBZ,XLXSBJKZXXSZ_SYBJFLID
                              from XLXSBJKZXXSZ 
                             where 1=1 order by XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_BH ";
            TDatabase DBODA = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oSQL = new SqlBuilder(DBODA);
            oSQL.Clear();
            oSQL.Add(strSQL);

            DataSet dsFJXXSZ = DBODA.OpenDataSet(oSQL);

            // The whole DataSet is returned, and its first table holds these settings rows.
            return dsFJXXSZ;
        }
    }
}

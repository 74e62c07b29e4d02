/*
 * Exposes Ajax-callable static methods that list, insert, update and delete attachment records
 * through AttachmentBO. Each FJXXModel is wrapped in an ifjxxInfo so the client receives workflow
 * edit and delete flags and the business object's state message. Other methods query the DBERP
 * database directly. They read a quote header's workflow position and awaiter list to decide
 * whether the current session user may delete or edit its extension data, and they load extension
 * field settings filtered by that position and by quote category. The dropdown helpers turn stored
 * option text into code/name pairs for client controls.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Security.Authentication;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Data;
using BraraRia.N_MISPRO.Ext;
using BraraRia.N_PUBLIC2.BO;
using BraraRia.N_PUBLIC.BO;
using BraraRia.N_PUBLIC.DAL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Client-facing attachment record: the model's fields plus workflow rights, and a state
    /// message that is filled after a business-object call.
    /// </summary>
    public class ifjxxInfo : FJXXModel
    {
        /// <summary>
        /// Defaults to a rights object built without a workflow id; the model constructor replaces
        /// it.
        /// </summary>
        private BraraRia.N_WORKFLOW.WorkFlowRights _WFRights = new BraraRia.N_WORKFLOW.WorkFlowRights();
        public BraraRia.N_WORKFLOW.WorkFlowRights WFRights
        {
            get { return _WFRights; }
            set { _WFRights = value; }
        }

        /// <summary>
        /// 状态标识，用于从数据层传递数据到界面层
        /// </summary>
        private StateResult _StateResult = new StateResult();
        public StateResult StateMessage
        {
            get { return _StateResult; }
            set { _StateResult = value; }
        }

        public ifjxxInfo()
        {
        }

        /// <summary>
        /// 根据模型复制出新的信息相
        /// </summary>
        /// <param name="MO">模型</param>
        public ifjxxInfo(FJXXModel MO)
        {
            // Copies the model's fields first, then builds rights from its workflow id and
            // instance, then sets both edit and delete to true, which overrides whatever the
            // rights object computed for them.
            this.CopyModelProperty(MO);
            WFRights = new BraraRia.N_WORKFLOW.WorkFlowRights(MO.WFID, MO.WFINST);
            WFRights.CanEdit = true;
            WFRights.CanDelete = true;
        }
    }

    /// <summary>
    /// Plain wrapper, so the attachment list serializes as an object with an Infos member.
    /// </summary>
    public class ifjxxInfoList
    {
        private List<ifjxxInfo> _Infos = new List<ifjxxInfo>();
        public List<ifjxxInfo> Infos
        {
            get { return _Infos; }
            set { _Infos = value; }
        }
    }

    public class QuoteAttachmentService : ServiceBase
    {
        [AjaxMethod]
        public static InfoList<ifjxxInfo> GetIFJXXList(int iNUM, int iRec)
        {
            // Moves the caller's record position down by one before paging, e.g. a request for
            // record 1 asks the business object for offset 0.
            iRec--;

            InfoList<ifjxxInfo> uInfoList = new InfoList<ifjxxInfo>();
            AttachmentBO uBO = new AttachmentBO();

            int iTotal = 0;
            List<FJXXModel> MOList = uBO.GetIFJXXList(iRec, iNUM, out iTotal);
            uInfoList.TotalInfos = iTotal;
            // Total count and insert permission are set before the range check, so an out-of-range
            // page still reports them.
            uInfoList.CanInsert = uBO.CanInsert();

            // A position past the end, e.g. offset 20 with 20 records in total, returns the empty
            // list instead of adding anything the business object returned.
            if (iRec >= iTotal)
            {
                return uInfoList;
            }

            ifjxxInfo info = null;
            foreach (FJXXModel MO in MOList)
            {
                info = new ifjxxInfo(MO);
                uInfoList.Infos.Add(info);
            }

            return uInfoList;
        }

        [AjaxMethod]
        public static ifjxxInfo InsertRecord(ifjxxInfo info)
        {
            ifjxxInfo uinfo = new ifjxxInfo();
            AttachmentBO uBO = new AttachmentBO();
            // The model must be set before Save, and the Add state makes Save insert a new record.
            uBO.SetModel(info);
            uBO.ControlState = TControlState.Add;
            uBO.Save();
            // The model is read back after Save, so the reply carries it as it stands after
            // saving, together with the state and message.
            FJXXModel MO = (FJXXModel)uBO.GetModel();
            uinfo = new ifjxxInfo(MO);
            uinfo.StateMessage.State = uBO.StateMessage.State;
            uinfo.StateMessage.Message = uBO.StateMessage.Message;
            return uinfo;
        }

        [AjaxMethod]
        public static ifjxxInfo UpdateRecord(ifjxxInfo info)
        {
            ifjxxInfo uinfo = new ifjxxInfo();
            AttachmentBO uBO = new AttachmentBO();
            uBO.SetModel(info);
            // Same flow as InsertRecord, except that the Edit state makes Save update the existing
            // record.
            uBO.ControlState = TControlState.Edit;
            uBO.Save();
            FJXXModel MO = (FJXXModel)uBO.GetModel();
            uinfo = new ifjxxInfo(MO);
            uinfo.StateMessage.State = uBO.StateMessage.State;
            uinfo.StateMessage.Message = uBO.StateMessage.Message;
            return uinfo;
        }

        [AjaxMethod]
        public static ifjxxInfo DeleteRecord(ifjxxInfo info)
        {
            ifjxxInfo uinfo = new ifjxxInfo();
            AttachmentBO uBO = new AttachmentBO();
            uBO.ControlState = TControlState.Delete;
            uBO.SetModel(info);
            // Only state and message are copied back, so the returned info carries no record
            // fields.
            uBO.Delete();
            uinfo.StateMessage.State = uBO.StateMessage.State;
            uinfo.StateMessage.Message = uBO.StateMessage.Message;
            return uinfo;
        }

        [AjaxMethod]
        public static bool Delete(string sBJDID)
        {
            // Removes all extension rows of one quote from XLXSBJKZXX after checking the quote
            // header; the header row itself is not deleted.
            TDatabase uDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder uSql = new SqlBuilder(uDB);
            uSql.Clear();
            uSql.Add(" select XLXSBJD_WPID,XLXSBJD_WFAWAITER from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            uSql.ParamByName("pBJDID").Value = sBJDID.Trim();
            DataSet data = uDB.OpenDataSet(uSql);
            // When no header row is found, the checks are skipped and the delete still runs.
            if (data.Tables[0].Rows.Count > 0)
            {
                string wpid = data.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
                string wfawaiter = data.Tables[0].Rows[0]["XLXSBJD_WFAWAITER"].ToString().Trim();
                CMISproSession uSession = CMISproSessionManager.GetCurrentSession();
                // The awaiter check matches only when ids in the stored list are enclosed in
                // commas at both ends, e.g. user 7 matches ',3,7,' but not '3,7'.
                if (wpid.Equals("ZZZZ") || !wfawaiter.Contains("," + uSession.UserId + ","))  //审批完成或不是受理人，不能删除
                {
                    return false;
                }
            }
            uSql.Clear();
            uSql.Add("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
            uSql.ParamByName("pBJDID").Value = sBJDID.Trim();
            try
            {
                uDB.ExecSQL(uSql);
                return true;
            }
            catch 
            {
                return false;
            }
        }

        [AjaxMethod]
        public static bool IsExistFJXX(string sBJDID)
        {
            // The existence check for the quote's attachments is delegated entirely to the
            // business object.
            AttachmentBO uBO = new AttachmentBO();
            return uBO.IsExistFJXX(sBJDID);
        }

        /// <summary>
        /// 按条件检索
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static ifjxxInfoList GetWFJXXList(string sBJDID)
        {
            ifjxxInfoList uInfoList = new ifjxxInfoList();
            BraraRia.N_MISPRO.CMISproSession uSession = BraraRia.N_MISPRO.CMISproSessionManager.GetCurrentSession();

            AttachmentBO uBO = new AttachmentBO();
            // The ifjxxInfo constructor enables edit and delete on every attachment of the quote.
            List<FJXXModel> MOList = uBO.GetWFJXXList(sBJDID);

            ifjxxInfo info = null;
            foreach (FJXXModel MO in MOList)
            {
                info = new ifjxxInfo(MO);
                uInfoList.Infos.Add(info);
            }

            return uInfoList;
        }

        #region 取新旧辅助信息结构值，用于动态生成多个控件
        [AjaxMethod]
        public static List<SZXXInfo> GetWSZXXList(string sBJDID, string sBJFLID)
        {
            List<SZXXInfo> uInfoList = new List<SZXXInfo>();
            // Names of SZXXInfo properties filled by reflection; each must match a column alias in
            // the query, except WIDTH and ROWS, which read KZXXWIDTH and KZXXROWS.
            string szXZ = "Code,Name,DataType,PrintField,Title,InputMode,WIDTH,ROWS,Unit,Category";
            // A null title flag reads as N; rows come back ordered by display sequence and then by
            // code, and the result keeps that order.
            string uSql = "select XLXSBJKZXXSZ_BH as Code, XLXSBJKZXXSZ_MC as Name, XLXSBJKZXXSZ_SJLX as DataType, XLXSBJKZXXSZ_DYZD as PrintField, isnull(XLXSBJKZXXSZ_BT,'N') as Title,\r\n                                   XLXSBJKZXXSZ_SRFS as InputMode, XLXSBJKZXXSZ_WIDTH as KZXXWIDTH,XLXSBJKZXXSZ_MJLB as Category,\r\n                                   XLXSBJKZXXSZ_ROWS as KZXXROWS, XLXSBJKZXXSZ_JLDW as Unit,XLXSBJKZXXSZ_XSBZ as XSBZ,XLXSBJKZXXSZ_WHBZ as WHBZ,XLXSBJKZXXSZ_SYBJFLID\r\n                              from XLXSBJKZXXSZ \r\n                             where 1=1 order by XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_BH ";

            CMISproSession uSession = CMISproSessionManager.GetCurrentSession();

            TDatabase uDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder uSql1 = new SqlBuilder(uDB);

            // Position used for filtering when the quote header is not found.
            string sWPID = "0010";

            uSql1.Clear();
            uSql1.Add(" select XLXSBJD_WPID,XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            uSql1.ParamByName("pBJDID").Value = sBJDID;
            DataSet data1 = uDB.OpenDataSet(uSql1);
            if (data1.Tables[0].Rows.Count > 0)
            {
                sWPID = data1.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
                // An empty category argument falls back to the header's category, while a
                // non-empty one is kept as given.
                if (sBJFLID.Equals(""))
                    sBJFLID = data1.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            }

            uSql1.Clear();
            uSql1.Add(uSql);
            DataSet data = uDB.OpenDataSet(uSql1);

            SZXXInfo info = null;
            for (int i = 0; i < data.Tables[0].Rows.Count; i++)
            {
                string sXSBZ = data.Tables[0].Rows[i]["XSBZ"].ToString().Trim();
                string sKZXXWPXSBZ = "," + sXSBZ + ",";

                // An empty XSBZ shows the setting at every position; otherwise it is a comma list,
                // e.g. '0010,0020' becomes ',0010,0020,' and keeps the row only when sWPID is 0010
                // or 0020.
                if (!sXSBZ.Equals("") && !sKZXXWPXSBZ.Contains("," + sWPID + ","))
                {
                    continue;
                }

                string sKZXXSYBJFLID = data.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                string sKZXXSYBJFLIDXSBZ = "," + sKZXXSYBJFLID + ",";

                // Same wrapping test on the category list: an empty list applies to all
                // categories, otherwise sBJFLID must equal one of its entries.
                if (!sKZXXSYBJFLID.Equals("") && !sKZXXSYBJFLIDXSBZ.Contains("," + sBJFLID + ","))
                {
                    continue;
                }

                info = new SZXXInfo();
                string[] szxzlist = szXZ.Split(',');
                foreach (string per in szxzlist)
                {
                    // Width and row count are converted to int and every other field is copied as
                    // trimmed text; a name in szXZ without a matching property makes GetProperty
                    // return null and SetValue throw, so new names need both a property and a
                    // column.
                    if (per.Equals("WIDTH"))
                        info.GetType().GetProperty(per).SetValue(info, CMISproConvert.StrToInt(data.Tables[0].Rows[i]["KZXXWIDTH"].ToString().Trim()), null);
                    else if (per.Equals("ROWS"))
                        info.GetType().GetProperty(per).SetValue(info, CMISproConvert.StrToInt(data.Tables[0].Rows[i]["KZXXROWS"].ToString().Trim()), null);
                    else
                        info.GetType().GetProperty(per).SetValue(info, data.Tables[0].Rows[i][per].ToString().Trim(), null);
                }
                uInfoList.Add(info);
            }

            return uInfoList;
        }
        #endregion

        /// <summary>
        /// 按键值检索返回信息相
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        [AjaxMethod]
        public ifjxxInfo GetInfobyKey(string Key)
        {
            // Loads one quote's extension values into a new ifjxxInfo and sets its edit and delete
            // rights from the quote header for the current session user.
            BraraRia.N_MISPRO.CMISproSession uSession = BraraRia.N_MISPRO.CMISproSessionManager.GetCurrentSession();
            // Property names to fill, spelled like the column aliases in the select; since the
            // list has no trailing comma, the split yields exactly these names.
            string szXZ = "BJDID,";
            szXZ = szXZ + "ExtraText01,ExtraText02,ExtraText03,ExtraText04,ExtraText05,ExtraText06,ExtraText07,ExtraText08,ExtraText09,ExtraText10,";
            szXZ = szXZ + "ExtraNumber01,ExtraNumber02,ExtraNumber03,ExtraNumber04,ExtraNumber05,ExtraDate01,ExtraDate02,ExtraDate03,ExtraDate04,ExtraDate05,";
            szXZ = szXZ + "ExtraMemo01,ExtraMemo02,ExtraMemo03,ExtraMemo04,ExtraMemo05,";
            szXZ = szXZ + "WHR,WHSJ";

            TDatabase uDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder uSql = new SqlBuilder(uDB);

            uSql.Clear();
            uSql.Add("select XLXSBJKZXX_BJDID as BJDID, ");
            uSql.Add("  XLXSBJKZXX_KZZF01 as ExtraText01, XLXSBJKZXX_KZZF02 as ExtraText02, XLXSBJKZXX_KZZF03 as ExtraText03, XLXSBJKZXX_KZZF04 as ExtraText04, XLXSBJKZXX_KZZF05 as ExtraText05, ");
            uSql.Add("  XLXSBJKZXX_KZZF06 as ExtraText06, XLXSBJKZXX_KZZF07 as ExtraText07, XLXSBJKZXX_KZZF08 as ExtraText08, XLXSBJKZXX_KZZF09 as ExtraText09, XLXSBJKZXX_KZZF10 as ExtraText10, ");
            uSql.Add("  XLXSBJKZXX_KZSZ01 as ExtraNumber01, XLXSBJKZXX_KZSZ02 as ExtraNumber02, XLXSBJKZXX_KZSZ03 as ExtraNumber03, XLXSBJKZXX_KZSZ04 as ExtraNumber04, XLXSBJKZXX_KZSZ05 as ExtraNumber05, ");
            uSql.Add("  XLXSBJKZXX_KZRQ01 as ExtraDate01, XLXSBJKZXX_KZRQ02 as ExtraDate02, XLXSBJKZXX_KZRQ03 as ExtraDate03, XLXSBJKZXX_KZRQ04 as ExtraDate04, XLXSBJKZXX_KZRQ05 as ExtraDate05, ");
            uSql.Add("  XLXSBJKZXX_KZWB01 as ExtraMemo01, XLXSBJKZXX_KZWB02 as ExtraMemo02, XLXSBJKZXX_KZWB03 as ExtraMemo03, XLXSBJKZXX_KZWB04 as ExtraMemo04, XLXSBJKZXX_KZWB05 as ExtraMemo05, ");
            uSql.Add("  XLXSBJKZXX_WHR as WHR,XLXSBJKZXX_WHSJ as WHSJ,XLXSBJD_WPID,XLXSBJD_WFAWAITER  ");
            uSql.Add("  from XLXSBJKZXX ");
            // The left join keeps extension rows that have no header, in which case position and
            // awaiter read as empty strings.
            uSql.Add("  left join XLXSBJD on XLXSBJD_BJDID = XLXSBJKZXX_BJDID ");
            uSql.Add(" where XLXSBJKZXX_BJDID = :pBJDID ");
            uSql.Add(" order by XLXSBJKZXX_BJDID ");
            uSql.ParamByName("pBJDID").Value = Key;
            DataSet data = uDB.OpenDataSet(uSql);
            ifjxxInfo uifjxxInfo = new ifjxxInfo();

            string wpid = "";
            string wfawaiter = "";
            // Only the first row is read; when no row is found, every property keeps its default.
            if (data.Tables[0].Rows.Count > 0)
            {
                string[] szxzlist = szXZ.Split(',');
                foreach (string per in szxzlist)
                {
                    // Names containing Number are parsed with StrToFloat and names containing Date
                    // with ConvertDate; BJDID, WHR, WHSJ and the Text and Memo fields stay
                    // strings.
                    if(per.IndexOf("Number") >= 0)
                        uifjxxInfo.GetType().GetProperty(per).SetValue(uifjxxInfo, CMISproConvert.StrToFloat(data.Tables[0].Rows[0][per].ToString().Trim()), null);
                    else if(per.IndexOf("Date") >= 0)
                        uifjxxInfo.GetType().GetProperty(per).SetValue(uifjxxInfo, CMISproConvert.ConvertDate(data.Tables[0].Rows[0][per].ToString().Trim()), null);
                    else 
                        uifjxxInfo.GetType().GetProperty(per).SetValue(uifjxxInfo, data.Tables[0].Rows[0][per].ToString().Trim(), null);
                }
                wpid = data.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
                wfawaiter = data.Tables[0].Rows[0]["XLXSBJD_WFAWAITER"].ToString().Trim();
            }

            // Rights start enabled and each check below can only turn them off, so editing needs
            // both checks to pass.
            uifjxxInfo.WFRights.CanEdit = true;
            uifjxxInfo.WFRights.CanDelete = true;

            if (wpid.Equals("ZZZZ"))  //审批完成，不能修改、删除
            {
                uifjxxInfo.WFRights.CanEdit = false;
                uifjxxInfo.WFRights.CanDelete = false;
            }

            // With no row or an empty awaiter list this test fails, e.g. '' never contains ',7,',
            // so both rights end up false.
            if (!wfawaiter.Contains("," + uSession.UserId + ","))  //不是受理人，不能修改、删除
            {
                uifjxxInfo.WFRights.CanEdit = false;
                uifjxxInfo.WFRights.CanDelete = false;
            }

            return uifjxxInfo;
        }

        #region 取下拉项目
        /// <summary>
        /// 取下拉项目
        /// </summary>
        /// <param name="sMJLB"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetCBXList(string sMJLB)
        {
            List<CodeInfo> uInfoList = new List<CodeInfo>();
            // Null input throws at Trim, and empty or blank input yields an empty list.
            if (!sMJLB.Trim().Equals(""))
            {
                CodeInfo uCodeInfo = new CodeInfo();
                uCodeInfo.CodeID = "";
                uCodeInfo.CodeMC = "";
                // A blank first entry lets a single-choice dropdown start with no value selected.
                uInfoList.Add(uCodeInfo);
                // Line breaks and commas both separate options, e.g. 'A\r\nB,C' gives A, B and C
                // after the blank; empty pieces, as in 'A,,B', still become empty entries.
                string[] sMJDH = sMJLB.Trim().Replace("\r\n",",").Split(',');
                foreach (string per in sMJDH)
                {
                    uCodeInfo = new CodeInfo();
                    uCodeInfo.CodeID = per.Trim();
                    uCodeInfo.CodeMC = per.Trim();
                    uInfoList.Add(uCodeInfo);
                }
            }
            return uInfoList;
        }
        #endregion

        #region 多选下拉项目
        /// <summary>
        /// 多选下拉项目
        /// </summary>
        /// <param name="sMJLB"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetMultiCBXList(string sMJLB)
        {
            List<CodeInfo> uInfoList = new List<CodeInfo>();
            if (!sMJLB.Trim().Equals(""))
            {
                // Same split as GetCBXList but without the leading blank entry, so every entry is
                // a real option.
                string[] sMJDH = sMJLB.Trim().Replace("\r\n", ",").Split(',');
                foreach (string per in sMJDH)
                {
                    CodeInfo uCodeInfo = new CodeInfo();
                    uCodeInfo.CodeID = per.Trim();
                    uCodeInfo.CodeMC = per.Trim();
                    uInfoList.Add(uCodeInfo);
                }
            }
            return uInfoList;
        }
        #endregion
    }
}

/*
 * Decodes an encrypted code, given either as a whole URL or as the bare value, into a quote id, an
 * applicant and a date, and keeps the three in the current user's session. DecodeRequest fills
 * that session cache, or blanks it when decoding fails. GetFWMYZList reads the cache back as a
 * one-row list, so it shows values only after a decode in the same session, and ClearFWMYZCache
 * blanks the cache again. GetInfobyKey builds a blank record without reading the cache.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Xml.Serialization;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Defines;
using BraraRia.N_WORKFLOW.DataAccess;
using BraraRia.N_PUBLIC.DBOper;
using BraraRia.N_PUBLIC.DBOper.DataAccess;
using BraraRia.N_PUBLIC.SysTrace;
using BraraRia.N_PUBLIC.SysCfgOper;
using System.Data.Common;
using BraraRia.N_MISPRO.Web;
using BraraRia.N_PUBLIC.ImmGlobal;
using BraraRia.N_PUBLIC.NoSession;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_MODEL.Dialog;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 防伪码信息类
    /// </summary>
    public class DecodedRequest
    {
        /// <summary>
        /// The three text fields hold the comma-separated parts of the decrypted text, in this
        /// order; Success is true only when decryption and splitting finished without an exception.
        /// </summary>
        public string BJDID { get; set; }
        public string Applicant { get; set; }
        public string ReportDate { get; set; }
        public bool Success { get; set; }
    }

    /// <summary>
    /// 防伪码校验服务
    /// </summary>
    public class FWMSMService : ServiceBase
    {
        //缓存的防伪码信息（按用户会话保存）
        private const string _cachedBJDIDKey = "FWMYZ_BJDID";
        private const string _cachedSQRKey = "FWMYZ_SQR";
        private const string _cachedBJRQKey = "FWMYZ_BJRQ";

        /// <summary>
        /// Returns null outside an HTTP request or when the request has no session; SetCache then
        /// stores nothing, and GetCache returns empty strings.
        /// </summary>
        private static HttpSessionState CurrentSession()
        {
            HttpContext context = HttpContext.Current;
            return context != null ? context.Session : null;
        }

        private static void SetCache(string bjdid, string sqr, string bjrq)
        {
            HttpSessionState session = CurrentSession();
            if (session == null) return;
            session[_cachedBJDIDKey] = bjdid;
            session[_cachedSQRKey] = sqr;
            session[_cachedBJRQKey] = bjrq;
        }

        private static string GetCache(string name)
        {
            HttpSessionState session = CurrentSession();
            if (session == null) return "";
            // A missing entry, or one that is not a string, reads as an empty string, so the list
            // record's fields are never null.
            return (session[name] as string) ?? "";
        }


        /// <summary>
        /// 解密防伪码
        /// </summary>
        [AjaxMethod]
        public static DecodedRequest DecodeRequest(string sFWMJM)
        {
            // These defaults make a failed call return Success false with empty strings instead of
            // nulls.
            DecodedRequest rInfo = new DecodedRequest();
            rInfo.Success = false;
            rInfo.BJDID = "";
            rInfo.Applicant = "";
            rInfo.ReportDate = "";

            try
            {
                // 从URL中提取防伪码
                string toDecryptCde = "";
                int keyIndex;
                // Everything after the marker, to the end of the string, is taken, including any
                // later query parameters. For page?data=Q1%3D the marker sits at index 4, so the
                // code starts at index 10. A null argument throws here and ends in the catch
                // block.
                if (sFWMJM.Contains("?data="))
                {
                    keyIndex = sFWMJM.IndexOf("?data=");
                    toDecryptCde = sFWMJM.Substring(keyIndex + 6);
                }
                else if (sFWMJM.Contains("data="))
                {
                    keyIndex = sFWMJM.IndexOf("data=");
                    toDecryptCde = sFWMJM.Substring(keyIndex + 5);
                }
                else
                {
                    // Without either marker the whole argument is the code. It is then
                    // URL-decoded, where a plus sign becomes a space, and decrypted; any exception
                    // from these steps ends in the catch block.
                    toDecryptCde = sFWMJM;
                }

                // URL解码
                string urldecTxT = HttpUtility.UrlDecode(toDecryptCde);

                // 使用相同密钥解密
                string s = AttachDocDlg.DecryptString(urldecTxT, "ENCRYPTION_KEY_PLACEHOLDER");

                // 格式：报价单ID,申请人,报价日期
                string[] parts = s.Split(',');
                // Split always yields at least one element, so BJDID is always set. For decrypted
                // text A,B the date stays empty, and parts after the third are ignored.
                if (parts.Length >= 1) rInfo.BJDID = parts[0];
                if (parts.Length >= 2) rInfo.Applicant = parts[1];
                if (parts.Length >= 3) rInfo.ReportDate = parts[2];

                // Success does not depend on how many parts were found; text without commas still
                // succeeds, with the whole text as BJDID.
                rInfo.Success = true;

                // 缓存防伪码信息
                SetCache(rInfo.BJDID, rInfo.Applicant, rInfo.ReportDate);
            }
            catch (Exception)
            {
                // Blanking the cache on failure keeps an earlier successful decode from showing in
                // the next GetFWMYZList.
                SetCache("", "", "");
                rInfo.Success = false;
            }

            return rInfo;
        }

        /// <summary>
        /// 根据Key获取信息
        /// </summary>
        [AjaxMethod]
        public static FWMYZInfo GetInfobyKey(string Key)
        {
            // Returns a new record with empty fields, all four rights false and state 0, whatever
            // Key holds.
            FWMYZInfo rValue = new FWMYZInfo();
            rValue.BJDID = "";
            rValue.Applicant = "";
            rValue.ReportDate = "";
            rValue.WFRights = new WorkFlowRights();
            rValue.WFRights.CanEdit = false;
            rValue.WFRights.CanDelete = false;
            rValue.WFRights.CanSubmit = false;
            rValue.WFRights.CanTrace = false;
            rValue.StateMessage = new StateResult();
            rValue.StateMessage.State = 0;
            rValue.StateMessage.Message = "";

            return rValue;
        }

        /// <summary>
        /// 获取防伪码记录列表
        /// </summary>
        [AjaxMethod]
        public static InfoList<FWMYZInfo> GetFWMYZList(string Key)
        {
            InfoList<FWMYZInfo> rInfo = new InfoList<FWMYZInfo>();
            // Always exactly one row, built from the session cache with every right false, and the
            // list reports CanInsert false.
            rInfo.TotalInfos = 1;
            rInfo.CanInsert = false;

            FWMYZInfo rValue = new FWMYZInfo();
            rValue.BJDID = GetCache(_cachedBJDIDKey);
            rValue.Applicant = GetCache(_cachedSQRKey);
            rValue.ReportDate = GetCache(_cachedBJRQKey);
            rValue.WFRights = new WorkFlowRights();
            rValue.WFRights.CanEdit = false;
            rValue.WFRights.CanDelete = false;
            rValue.WFRights.CanSubmit = false;
            rValue.WFRights.CanTrace = false;
            rValue.StateMessage = new StateResult();
            rValue.StateMessage.State = 0;
            rValue.StateMessage.Message = "";
            rInfo.Infos.Add(rValue);
            return rInfo;
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        [AjaxMethod]
        public static void ClearFWMYZCache()
        {
            // Writes empty strings rather than removing the keys; GetCache returns the same empty
            // string in both cases.
            SetCache("", "", "");
        }


    }

    /// <summary>
    /// 防伪码因子信息类
    /// </summary>
    public class FWMYZInfo : ModelBase
    {
        public string BJDID { get; set; }
        public string Applicant { get; set; }
        public string ReportDate { get; set; }
        /// <summary>
        /// Both members start with fresh objects, so a new record has non-null rights and state
        /// until a setter replaces them.
        /// </summary>
        private WorkFlowRights _WFRights = new WorkFlowRights();
        public WorkFlowRights WFRights
        {
            get { return _WFRights; }
            set { _WFRights = value; }
        }
        private StateResult _StateResult = new StateResult();
        public StateResult StateMessage
        {
            get { return _StateResult; }
            set { _StateResult = value; }
        }

        /// <summary>
        /// Every instance returns the same key, which is also the prefix of the session keys above.
        /// </summary>
        public string GetRecordKey()
        {
            return "FWMYZ";
        }
    }
}

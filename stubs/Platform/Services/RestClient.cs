// Stand-in for the platform's REST client to an outside system (RestClientUtils): sends a
// document of a module to the address set in appSettings "ExternalSystemUrl" as a JSON POST and
// reports how it went. With no address set nothing is sent and the answer says so.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraraRia.N_MISPRO.Utility
{
    /// <summary>Outcome of a call to the outside system.</summary>
    public class ResultObject
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        /// <summary>The answer's text as received.</summary>
        public string Content { get; set; } = "";
    }

    public class RestClientUtils
    {
        public const string UrlSetting = "ExternalSystemUrl";

        /// <summary>
        /// Sends document id of module umid with operation (I insert, D withdraw) and the further
        /// keys. The call succeeds when the system answers 2xx, and its JSON answer, if it has a
        /// "success" field, does not say false (its "message" then tells why).
        /// </summary>
        public ResultObject DataSendFS(int umid, string operation, string id, string key2, string key3, string key4, string kind)
        {
            string url = null;
            try { url = ConfigurationManager.AppSettings[UrlSetting]; } catch (ConfigurationErrorsException) { }
            if (string.IsNullOrWhiteSpace(url))
                return new ResultObject { ErrorMessage = "未配置外部系统接口地址（" + UrlSetting + "）。" };

            string body = new JObject
            {
                ["umid"] = umid, ["operation"] = operation ?? "", ["id"] = id ?? "",
                ["key2"] = key2 ?? "", ["key3"] = key3 ?? "", ["key4"] = key4 ?? "", ["kind"] = kind ?? "",
            }.ToString(Formatting.None);
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";
                req.ContentType = "application/json; charset=utf-8";
                req.Timeout = 30000;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (Stream s = req.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                using (StreamReader r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                    return Answer(r.ReadToEnd());
            }
            catch (WebException e)
            {
                return new ResultObject { ErrorMessage = e.Message };
            }
        }

        private static ResultObject Answer(string text)
        {
            ResultObject ret = new ResultObject { Success = true, Content = text ?? "" };
            try
            {
                if (JToken.Parse(text) is JObject o && o.GetValue("success", StringComparison.OrdinalIgnoreCase) is JToken ok
                    && ok.Type == JTokenType.Boolean && !(bool)ok)
                {
                    ret.Success = false;
                    ret.ErrorMessage = (string)o.GetValue("message", StringComparison.OrdinalIgnoreCase) ?? "";
                }
            }
            catch (JsonException) { }
            return ret;
        }
    }
}

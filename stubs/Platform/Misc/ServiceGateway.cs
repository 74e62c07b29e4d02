// Stand-in for the platform's service gateway: other programs call the services the program's
// Mac registers (AddAjaxService) over HTTP. One handler takes the service (module id or name)
// and the method, calls the service's [AjaxMethod] or public static method of that name with
// JSON arguments, and answers JSON.
//   GET/POST ServiceGateway.ashx?service=100860060&method=WFSubmit   body: {"sWFID":"...", ...} or [...]
//   (arguments may also come as query-string or form fields named like the parameters)
//   answer: {"ok":true,"result":...,"out":{...}} or {"ok":false,"error":"..."}
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using BraraRia.N_MISPRO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraraRia.N_MISPROAS
{
    public class ServiceGateway : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest req = context.Request;
            string body;
            using (var reader = new StreamReader(req.InputStream, req.ContentEncoding))
                body = reader.ReadToEnd();
            string service = req.QueryString["service"] ?? req.QueryString["umid"] ?? req.Form["service"] ?? "";
            string method = req.QueryString["method"] ?? req.Form["method"] ?? "";
            string args = body.TrimStart().StartsWith("{") || body.TrimStart().StartsWith("[") ? body : FieldsAsJson(req);

            GatewayAnswer answer;
            try
            {
                answer = Call(BraraRia.N_MISPRO.Mac.Current, service, method, args, CMISproSessionManager.GetCurrentSession() != null);
            }
            catch (Exception e)
            {
                // Bad JSON, or the program's module set could not be loaded.
                answer = Error(e is JsonException ? 400 : 500, e.Message);
            }
            context.Response.StatusCode = answer.Status;
            context.Response.ContentType = "application/json";
            context.Response.ContentEncoding = System.Text.Encoding.UTF8;
            context.Response.Write(answer.Json);
        }

        private static string FieldsAsJson(HttpRequest req)
        {
            var o = new JObject();
            foreach (var coll in new[] { req.QueryString, req.Form })
                foreach (string k in coll.AllKeys)
                    if (k != null && k != "service" && k != "umid" && k != "method") o[k] = coll[k];
            return o.ToString(Formatting.None);
        }

        public sealed class GatewayAnswer
        {
            public int Status;
            public string Json;
        }

        /// <summary>Calls method of the service registered in mac under serviceKey (module id,
        /// registered name or type name) with the JSON arguments (an object by parameter name or
        /// an array by position).</summary>
        public static GatewayAnswer Call(BraraRia.N_MISPRO.Mac mac, string serviceKey, string methodName, string jsonArgs, bool signedIn)
        {
            Type type = FindService(mac, serviceKey);
            if (type == null) return Error(404, "没有服务：" + serviceKey);

            JToken args = string.IsNullOrWhiteSpace(jsonArgs) ? new JObject() : JToken.Parse(jsonArgs);
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .Where(x => string.Equals(x.Name, methodName, StringComparison.OrdinalIgnoreCase) && (IsAjaxMethod(x) || x.IsStatic))
                .Where(x => Fits(x, args))
                .OrderBy(x => x.GetParameters().Length)
                .FirstOrDefault();
            if (m == null) return Error(404, "服务" + type.Name + "没有可按这些参数调用的方法：" + methodName);
            if (AuthRequired(m) && !signedIn) return Error(401, "未登录");

            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                JToken v = args is JArray a ? (i < a.Count ? a[i] : null) : ((JObject)args).GetValue(ps[i].Name, StringComparison.OrdinalIgnoreCase);
                Type pt = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType;
                if (ps[i].IsOut && v == null) values[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (v == null) values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
                else
                {
                    try { values[i] = v.ToObject(pt); }
                    catch (Exception e) { return Error(400, "参数" + ps[i].Name + "不是" + pt.Name + "：" + e.Message); }
                }
            }

            object result;
            try
            {
                object target = m.IsStatic ? null : Activator.CreateInstance(type);
                result = m.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                return Error(500, (e.InnerException ?? e).Message);
            }

            var answer = new JObject { ["ok"] = true, ["result"] = ToJson(result) };
            var outs = new JObject();
            for (int i = 0; i < ps.Length; i++)
                if (ps[i].ParameterType.IsByRef) outs[ps[i].Name] = ToJson(values[i]);
            if (outs.Count > 0) answer["out"] = outs;
            return new GatewayAnswer { Status = 200, Json = answer.ToString(Formatting.None) };
        }

        /// <summary>Answers leave out back references (a model that points to its parent) rather than fail.</summary>
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

        private static JToken ToJson(object value)
        {
            return value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer);
        }

        private static Type FindService(BraraRia.N_MISPRO.Mac mac, string key)
        {
            key = (key ?? "").Trim();
            if (mac == null || key == "") return null;
            foreach (BraraRia.N_MISPRO.Mac.AjaxService s in mac.AjaxServices)
            {
                if (s.Type == null) continue;
                if (s.UMID.ToString() == key || string.Equals(s.Name, key, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(s.Type.Name, key, StringComparison.OrdinalIgnoreCase))
                    return s.Type;
            }
            return null;
        }

        private static Attribute AjaxAttribute(MethodInfo m)
        {
            return m.GetCustomAttributes(true).OfType<Attribute>().FirstOrDefault(a => a.GetType().Name == "AjaxMethodAttribute");
        }

        private static bool IsAjaxMethod(MethodInfo m) { return AjaxAttribute(m) != null; }

        /// <summary>[AjaxMethod(AuthRequried = false)] lets a caller in without signing in;
        /// everything else needs a signed-in user.</summary>
        private static bool AuthRequired(MethodInfo m)
        {
            Attribute a = AjaxAttribute(m);
            if (a == null) return true;
            PropertyInfo p = a.GetType().GetProperty("AuthRequried");
            object v = p != null ? p.GetValue(a) : null;
            return !(v is bool b) || b;
        }

        private static bool Fits(MethodInfo m, JToken args)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (args is JArray a)
                return a.Count <= ps.Length && ps.Skip(a.Count).All(p => p.IsOut || p.HasDefaultValue);
            if (!(args is JObject o)) return false;
            var names = new HashSet<string>(ps.Select(p => p.Name), StringComparer.OrdinalIgnoreCase);
            if (o.Properties().Any(p => !names.Contains(p.Name))) return false;
            return ps.All(p => p.IsOut || p.HasDefaultValue || o.GetValue(p.Name, StringComparison.OrdinalIgnoreCase) != null);
        }

        private static GatewayAnswer Error(int status, string message)
        {
            return new GatewayAnswer { Status = status, Json = new JObject { ["ok"] = false, ["error"] = message }.ToString(Formatting.None) };
        }
    }
}

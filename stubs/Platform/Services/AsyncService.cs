// Stand-in for the platform's background job queue (AsyncService): a page hands a method of a
// service its Mac registers, with named arguments, to run after the request. Each job runs on a
// thread of its own as the user who queued it; how it went is kept in its ServiceProgress.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPROAS.Services
{
    /// <summary>Arguments of a queued job, by the parameter names of the method it calls.</summary>
    public class ServiceParams : Dictionary<string, object>
    {
        public ServiceParams() : base(StringComparer.OrdinalIgnoreCase) { }
    }

    /// <summary>State of a queued job.</summary>
    public class ServiceProgress
    {
        public const string Queued = "Queued", Running = "Running", Done = "Done", Failed = "Failed";

        public string Id { get; } = Guid.NewGuid().ToString("N");
        public string Service { get; internal set; }
        public string Method { get; internal set; }
        public string State { get; internal set; } = Queued;
        /// <summary>Why the job failed ("" while it has not).</summary>
        public string Message { get; internal set; } = "";
        /// <summary>Set once the job has ended, either way.</summary>
        public ManualResetEvent Finished { get; } = new ManualResetEvent(false);
    }

    public static class AsyncService
    {
        /// <summary>
        /// Queues method of the service registered under umid with the given arguments. A module
        /// with no such service or method is refused at once.
        /// </summary>
        public static ServiceProgress Enqueue(string group, int umid, string method, ServiceParams args)
        {
            Type type = ServiceType(umid);
            if (type == null) throw new InvalidOperationException("没有注册模块" + umid + "的服务（" + group + "）。");
            args = args ?? new ServiceParams();
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .FirstOrDefault(x => string.Equals(x.Name, method, StringComparison.OrdinalIgnoreCase)
                    && x.GetParameters().All(p => args.ContainsKey(p.Name) || p.HasDefaultValue));
            if (m == null) throw new InvalidOperationException("服务" + type.Name + "没有可按这些参数调用的方法：" + method);

            object[] values = m.GetParameters().Select(p => Argument(p, args)).ToArray();
            string userId = CMISproSessionManager.GetCurrentSession()?.UserId;
            ServiceProgress progress = new ServiceProgress { Service = type.Name, Method = m.Name };
            Thread t = new Thread(() => Run(progress, m, type, values, userId)) { IsBackground = true, Name = "AsyncService " + m.Name };
            // Queued by a request, the job starts once that request has ended (what the request
            // writes after queueing it, e.g. the job's waiting state, is then written).
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            if (context == null) t.Start();
            else
            {
                List<Thread> queued = context.Items[QueuedKey] as List<Thread>;
                if (queued == null) context.Items[QueuedKey] = queued = new List<Thread>();
                queued.Add(t);
            }
            return progress;
        }

        private const string QueuedKey = "AsyncService.Queued";

        /// <summary>Starts the jobs the ended request queued.</summary>
        public static void StartQueued(System.Web.HttpContext context)
        {
            List<Thread> queued = context.Items[QueuedKey] as List<Thread>;
            context.Items.Remove(QueuedKey);
            if (queued != null) foreach (Thread t in queued) t.Start();
        }

        private static void Run(ServiceProgress progress, MethodInfo m, Type type, object[] values, string userId)
        {
            progress.State = ServiceProgress.Running;
            try
            {
                if (!string.IsNullOrEmpty(userId)) CMISproSessionManager.SignIn(userId);
                m.Invoke(m.IsStatic ? null : Activator.CreateInstance(type), values);
                progress.State = ServiceProgress.Done;
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                progress.Message = inner.Message;
                progress.State = ServiceProgress.Failed;
            }
            finally
            {
                TContextDatabases.ReleaseThread();
                progress.Finished.Set();
            }
        }

        private static object Argument(ParameterInfo p, ServiceParams args)
        {
            if (!args.TryGetValue(p.Name, out object v)) return p.DefaultValue;
            if (v == null || p.ParameterType.IsInstanceOfType(v)) return v;
            return Convert.ChangeType(v, p.ParameterType, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static Type ServiceType(int umid)
        {
            Mac mac = Mac.Current;
            Type t = mac.Modules.Where(x => x.UMID == umid && x.ServiceType != null).Select(x => x.ServiceType).FirstOrDefault();
            return t ?? mac.AjaxServices.Where(x => x.UMID == umid && x.Type != null).Select(x => x.Type).FirstOrDefault();
        }
    }
}

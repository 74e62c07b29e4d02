// Stand-in for the platform's logging: a module's logger (LogManager.GetMacLogger) appends
// its trace lines to a file per module under the application's App_Data/Log folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BraraRia.N_MISPROAS.Logging
{
    public interface ILog
    {
        void TraceFormat(string format, params object[] args);
    }

    public static class LogManager
    {
        private static readonly Dictionary<string, ILog> loggers = new Dictionary<string, ILog>();

        /// <summary>The logger of module <paramref name="macId"/>; <paramref name="name"/> names the log
        /// within the module; <paramref name="date"/> is the module's date as the program passes it.</summary>
        public static ILog GetMacLogger(string macId, string name, string date)
        {
            string key = macId + "_" + name;
            lock (loggers)
            {
                if (!loggers.TryGetValue(key, out ILog log))
                {
                    string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Log");
                    log = new FileLog(Path.Combine(dir, key + ".log"));
                    loggers[key] = log;
                }
                return log;
            }
        }

        private class FileLog : ILog
        {
            private readonly string path;

            public FileLog(string path) { this.path = path; }

            public void TraceFormat(string format, params object[] args)
            {
                string text = args == null || args.Length == 0 ? format : string.Format(format, args);
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine;
                lock (this)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.AppendAllText(path, line, Encoding.UTF8);
                }
            }
        }
    }
}

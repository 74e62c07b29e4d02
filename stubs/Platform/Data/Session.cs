// Stand-in for the platform's signed-in session (CMISproSession, CMISproSessionManager): the
// user named by Session["UserId"], read from SYSUSER, and the options of SYSOPTION.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;

namespace BraraRia.N_MISPRO
{
    /// <summary>The signed-in user of a browser session and the options the program reads.</summary>
    [Serializable]
    public class CMISproSession
    {
        public CMISproSession() { }

        public CMISproSession(TableCache.User user)
        {
            UserId = user.UserId;
            UserName = user.Name;
            RYID = user.RYID;
            BMID = user.RzBmId;
            DbId = user.DbId;
        }

        public string UserId { get; set; } = "";
        public string UserName { get; set; } = "";
        /// <summary>Staff id (人员) of the user.</summary>
        public string RYID { get; set; } = "";
        /// <summary>Department of the user.</summary>
        public string BMID { get; set; } = "";
        /// <summary>Business unit the user works in; "" for platform-wide work.</summary>
        public string DbId { get; set; } = "";
        /// <summary>Option group the program's options are read from (SYSOPTION_UMID); 0 = take any group.</summary>
        public int SubWebId { get; set; }
        /// <summary>Name of the database the user signed in to.</summary>
        public string LoginDB { get; set; } = "DBERP";

        /// <summary>Value of an option of a module (SYSOPTION_UMID); "" when it is not set.</summary>
        public string GetOption(int umid, string opid) => SysOptions.Get(umid, opid);

        public string GetOption(string opid) => SysOptions.Get(SubWebId, opid);

        public string GetOption(int subWebId, string loginDb, string opid) => SysOptions.Get(subWebId, opid);

        private readonly Dictionary<int, double> _numbers = new Dictionary<int, double>();
        private readonly Dictionary<int, string> _strings = new Dictionary<int, string>();

        /// <summary>
        /// Computed number slot of the session (report formulas GETN): with an expression, the
        /// expression is worked out, kept in the slot and returned; without one, the slot's
        /// value (0 when empty).
        /// </summary>
        public double GetN(int index, string expression)
        {
            if (string.IsNullOrWhiteSpace(expression)) return _numbers.TryGetValue(index, out double kept) ? kept : 0;
            double v = double.TryParse(expression.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double n)
                ? n : new Utility.gtExpression().Evaluate(expression);
            _numbers[index] = v;
            return v;
        }

        /// <summary>Computed text slot of the session (report formulas GETS), kept like GetN.</summary>
        public string GetS(int index, string value)
        {
            if (string.IsNullOrEmpty(value)) return _strings.TryGetValue(index, out string kept) ? kept : "";
            _strings[index] = value;
            return value;
        }

        /// <summary>
        /// Value of another module's data agent for report formulas. The stand-in runs no other
        /// modules, so every agent answers an empty text.
        /// </summary>
        public object DataAgentGetValue(int amid, string parameters) => "";

        /// <summary>A user of SYSUSER by id, or null.</summary>
        public TableCache.User GetUser(string userId) => UserUtils.GetUser(userId);

        /// <summary>The user's rights on a module.</summary>
        public void GetRights(int umid, out bool canQuery, out bool canEdit, out bool canCheck, out bool canAudit)
        {
            UserRight r = OpRightUtils.GetUserRight(UserId, umid);
            canQuery = r.Open;
            canEdit = r.Insert && r.Update;
            canCheck = r.Check;
            canAudit = r.Audit;
        }
    }

    /// <summary>Finds the session of the current request from Session["UserId"].</summary>
    public static class CMISproSessionManager
    {
        private const string SessionKey = "BraraRia.N_MISPRO.CMISproSession";
        [ThreadStatic] private static CMISproSession _threadSession;

        /// <summary>The signed-in user's session, or null when nobody is signed in.</summary>
        public static CMISproSession GetCurrentSession()
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx == null || ctx.Session == null) return _threadSession;
            string userId = ctx.Session["UserId"] as string;
            if (string.IsNullOrEmpty(userId)) return null;
            if (ctx.Session[SessionKey] is CMISproSession s && s.UserId == userId) return s;
            TableCache.User u = UserUtils.GetUser(userId);
            if (u == null) return null;
            s = new CMISproSession(u);
            ctx.Session[SessionKey] = s;
            return s;
        }

        /// <summary>Signs a user in for work outside a web request (services, tests); null signs out.</summary>
        public static CMISproSession SignIn(string userId)
        {
            TableCache.User u = userId == null ? null : UserUtils.GetUser(userId);
            if (userId != null && u == null) throw new ArgumentException("Unknown user " + userId);
            CMISproSession s = u == null ? null : new CMISproSession(u);
            HttpContext ctx = HttpContext.Current;
            if (ctx != null && ctx.Session != null)
            {
                ctx.Session["UserId"] = userId;
                ctx.Session[SessionKey] = s;
            }
            else
            {
                _threadSession = s;
            }
            return s;
        }
    }

    /// <summary>Options of SYSOPTION.</summary>
    public static class SysOptions
    {
        /// <summary>The option of the given group, else the same option of any group; "" when not set.</summary>
        public static string Get(int umid, string opid)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select SYSOPTION_VALUE from SYSOPTION where SYSOPTION_OPID=:pOPID");
            sql.Add("order by case when SYSOPTION_UMID=:pUMID then 0 else 1 end, SYSOPTION_UMID limit 1");
            sql.ParamByName("pOPID").Value = opid;
            sql.ParamByName("pUMID").Value = umid;
            object v = db.ExecScalar(sql);
            return v == null ? "" : v.ToString().TrimEnd();
        }
    }
}

// Stand-in for the platform's user messages (TMsg): a message of a module to a list of users,
// kept one row per receiver in the table SYSMSG, which the first message creates.
using System;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO.Utility
{
    public class TMsg
    {
        /// <summary>Kind of message (the MSGTAKEIN_MSGCLASS users subscribe to).</summary>
        public string MsgClass { get; set; } = "";
        /// <summary>Module that sends the message.</summary>
        public string UMID { get; set; } = "";
        /// <summary>Module the receiver opens from the message.</summary>
        public int MsgUmid { get; set; }
        public int MsgNumid { get; set; }
        public string MsgContent { get; set; } = "";
        public string MsgURL { get; set; } = "";
        /// <summary>Business keys of the message, e.g. "[BJDID=...]".</summary>
        public string MsgYWID { get; set; } = "";
        /// <summary>User ids, comma separated.</summary>
        public string ReceiveUsers { get; set; } = "";

        private const string Table =
            "create table if not exists SYSMSG (SYSMSG_ID serial primary key, SYSMSG_CLASS varchar(50), SYSMSG_UMID varchar(20), " +
            "SYSMSG_MSGUMID int, SYSMSG_NUMID int, SYSMSG_CONTENT text, SYSMSG_URL text, SYSMSG_YWID varchar(200), " +
            "SYSMSG_SENDERID varchar(20), SYSMSG_SENDER varchar(50), SYSMSG_RECEIVER varchar(20), SYSMSG_SJ timestamp, SYSMSG_YD char(1) default 'N')";

        /// <summary>Stores the message for each receiver (each once); returns how many got it.</summary>
        public int SendMsg(CMISproSession session, string senderName)
        {
            List<string> receivers = new List<string>();
            foreach (string u in (ReceiveUsers ?? "").Split(',', ';'))
                if (u.Trim().Length > 0 && !receivers.Contains(u.Trim())) receivers.Add(u.Trim());
            if (receivers.Count == 0) return 0;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            db.ExecSQL(Table);
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("insert into SYSMSG (SYSMSG_CLASS, SYSMSG_UMID, SYSMSG_MSGUMID, SYSMSG_NUMID, SYSMSG_CONTENT, SYSMSG_URL, SYSMSG_YWID,");
            sql.Add(" SYSMSG_SENDERID, SYSMSG_SENDER, SYSMSG_RECEIVER, SYSMSG_SJ)");
            sql.Add(" values (:pCLASS, :pUMID, :pMSGUMID, :pNUMID, :pCONTENT, :pURL, :pYWID, :pSENDERID, :pSENDER, :pRECEIVER, :pSJ)");
            foreach (string receiver in receivers)
            {
                sql.ParamByName("pCLASS").Value = MsgClass ?? "";
                sql.ParamByName("pUMID").Value = UMID ?? "";
                sql.ParamByName("pMSGUMID").Value = MsgUmid;
                sql.ParamByName("pNUMID").Value = MsgNumid;
                sql.ParamByName("pCONTENT").Value = MsgContent ?? "";
                sql.ParamByName("pURL").Value = MsgURL ?? "";
                sql.ParamByName("pYWID").Value = MsgYWID ?? "";
                sql.ParamByName("pSENDERID").Value = session == null ? "" : session.UserId;
                sql.ParamByName("pSENDER").Value = senderName ?? "";
                sql.ParamByName("pRECEIVER").Value = receiver;
                sql.ParamByName("pSJ").Value = DateTime.Now;
                db.ExecSQL(sql);
            }
            return receivers.Count;
        }
    }
}

// Stand-in for the platform's page helpers the pages reach under N_MISPRO.Utility: TGtGridView
// (a list column shows names for the codes a statement gives) and TGtPager (the page size a user
// chose for a pager, kept per user, module and page in SYSPAGESIZE; a public size is kept for
// user "" and serves users who have none of their own).
using System;
using System.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO.Utility
{
    public static class TGtGridView
    {
        /// <summary>The column shows, for each code, the name a row of sql gives (first column the
        /// code, second the name).</summary>
        public static void SetGrdColItems(string dbName, gtGridView_Column column, string sql)
        {
            if (column == null) return;
            DataTable t = TContextDatabases.GetDatabase(dbName).OpenDataSet(sql).Tables[0];
            column.Items.Clear();
            foreach (DataRow r in t.Rows)
            {
                string code = Convert.ToString(r[0]).Trim();
                if (!column.Items.ContainsKey(code)) column.Items.Add(code, t.Columns.Count > 1 ? Convert.ToString(r[1]).Trim() : code);
            }
        }
    }

    public static class TGtPager
    {
        private static bool _tableReady;

        private static void EnsureTable(TDatabase db)
        {
            if (_tableReady) return;
            db.ExecSQL("create table if not exists SYSPAGESIZE (SYSPAGESIZE_USERID varchar(20) not null, SYSPAGESIZE_UMID integer not null, "
                + "SYSPAGESIZE_PAGE varchar(100) not null, SYSPAGESIZE_SIZE integer not null, primary key (SYSPAGESIZE_USERID, SYSPAGESIZE_UMID, SYSPAGESIZE_PAGE))");
            _tableReady = true;
        }

        /// <summary>Sets the pager's page size to the one the user kept for the page, else the public one.</summary>
        public static void LoadPageSize(TDatabase db, string userId, int umid, string pageName, gtPager pager)
        {
            EnsureTable(db);
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select SYSPAGESIZE_SIZE from SYSPAGESIZE where SYSPAGESIZE_UMID = :pUMID and SYSPAGESIZE_PAGE = :pPAGE");
            sql.Add(" and SYSPAGESIZE_USERID in (:pUSER, '') order by case when SYSPAGESIZE_USERID = '' then 1 else 0 end");
            sql.ParamByName("pUMID").Value = umid;
            sql.ParamByName("pPAGE").Value = pageName ?? "";
            sql.ParamByName("pUSER").Value = (userId ?? "").Trim();
            object size = db.ExecScalar(sql);
            if (size != null) pager.PageSize = Convert.ToInt32(size);
        }

        /// <summary>Keeps the pager's page size for the user (for everybody when the pager is set public).</summary>
        public static void SavePageSize(TDatabase db, string userId, int umid, string pageName, gtPager pager)
        {
            EnsureTable(db);
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("insert into SYSPAGESIZE (SYSPAGESIZE_USERID, SYSPAGESIZE_UMID, SYSPAGESIZE_PAGE, SYSPAGESIZE_SIZE) values (:pUSER, :pUMID, :pPAGE, :pSIZE)");
            sql.Add(" on conflict (SYSPAGESIZE_USERID, SYSPAGESIZE_UMID, SYSPAGESIZE_PAGE) do update set SYSPAGESIZE_SIZE = excluded.SYSPAGESIZE_SIZE");
            sql.ParamByName("pUSER").Value = pager.IsPublic ? "" : (userId ?? "").Trim();
            sql.ParamByName("pUMID").Value = umid;
            sql.ParamByName("pPAGE").Value = pageName ?? "";
            sql.ParamByName("pSIZE").Value = pager.PageSize;
            db.ExecSQL(sql);
        }
    }
}

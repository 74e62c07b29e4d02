// Stand-in for the platform's data caches: DbDataCacheBase (one shared, filled instance per cache
// key and sub key, refilled after a table it reads is reported changed) and CacheNotify.
using System;
using System.Collections.Generic;

namespace BraraRia.N_MISPRO.Caching
{
    /// <summary>Change notices for cached tables.</summary>
    public static class CacheNotify
    {
        private static readonly Dictionary<string, long> Versions = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reports that a table changed: caches that read it are refilled on their next use. A
        /// notice given inside a transaction counts again when the transaction commits, so no
        /// cache keeps what other requests read before the commit.
        /// </summary>
        public static void TableIsUpdated(string dbName, string tableName)
        {
            Bump(dbName, tableName);
            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase(dbName);
            if (db.InTransaction) db.AfterCommit(() => Bump(dbName, tableName));
        }

        private static void Bump(string dbName, string tableName)
        {
            lock (Versions)
            {
                string key = Key(dbName, tableName);
                Versions.TryGetValue(key, out long v);
                Versions[key] = v + 1;
            }
        }

        /// <summary>Change count of a table since start.</summary>
        public static long Version(string dbName, string tableName)
        {
            lock (Versions) return Versions.TryGetValue(Key(dbName, tableName), out long v) ? v : 0;
        }

        private static string Key(string dbName, string tableName) => (dbName ?? "").Trim() + "." + (tableName ?? "").Trim();
    }
}

namespace BraraRia.N_MISPROAS.Caching
{
    using BraraRia.N_MISPRO.Caching;

    /// <summary>
    /// Base of the program's table caches. A derived class names its database, cache key and the
    /// tables it reads (comma-separated) and fills its own fields in FillData; GetData gives the
    /// shared filled instance for a sub key.
    /// </summary>
    public abstract class DbDataCacheBase
    {
        private static readonly Dictionary<string, DbDataCacheBase> Filled = new Dictionary<string, DbDataCacheBase>();
        private long[] _versions;

        protected DbDataCacheBase(string dbName, string cacheKey, string tableNames)
        {
            DbName = dbName;
            CacheKey = cacheKey;
            TableNames = (tableNames ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string DbName { get; }
        public string CacheKey { get; }
        public string[] TableNames { get; }
        public virtual bool CacheEnabled => true;

        /// <summary>Loads the cached data of the sub key into this instance's fields.</summary>
        protected abstract void FillData(string subKey);

        public DbDataCacheBase GetData() => GetData(null);

        /// <summary>The shared instance for the sub key, filled now if none is filled or a table it reads changed since.</summary>
        public DbDataCacheBase GetData(string subKey)
        {
            string key = GetType().FullName + "|" + CacheKey + "|" + (subKey ?? "");
            long[] now = CurrentVersions();
            lock (Filled)
            {
                if (Filled.TryGetValue(key, out DbDataCacheBase cached) && Same(cached._versions, now)) return cached;
            }
            DbDataCacheBase fresh = (DbDataCacheBase)Activator.CreateInstance(GetType(), true);
            fresh.FillData(subKey);
            fresh._versions = now;
            lock (Filled) Filled[key] = fresh;
            return fresh;
        }

        private long[] CurrentVersions()
        {
            long[] v = new long[TableNames.Length];
            for (int i = 0; i < v.Length; i++) v[i] = CacheNotify.Version(DbName, TableNames[i].Trim());
            return v;
        }

        private static bool Same(long[] a, long[] b)
        {
            if (a == null || a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }
    }
}

// Tests of the data layer's handling of two T-SQL habits of the code: merge's update set list
// naming the target alias, and empty text given for a number.
using System;
using System.Data;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    public class MergeAndEmptyNumberTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh instance of the class, so GetDatabase("DBERP") is called once per
        /// test, and the constructor and Dispose run around every test.
        /// </summary>
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public MergeAndEmptyNumberTests()
        {
            // This runs before every test. The table is created if absent and then emptied, so
            // rows left by a run whose Dispose never happened cannot change the counts below.
            db.ExecSQL("create table if not exists T_DATATEST2 (T_ID int, T_MC varchar(20), T_SL numeric(18,4))");
            db.ExecSQL("delete from T_DATATEST2");
            // There are two seed rows: T_ID 0 with ('A', 1) and T_ID 1 with ('B', 2). Both tests
            // rely on exactly these values.
            db.ExecSQL("insert into T_DATATEST2 values (0, 'A', 1), (1, 'B', 2)");
        }

        public void Dispose() => db.ExecSQL("drop table if exists T_DATATEST2");

        [Fact]
        public void MergeUpdatesTheColumnsItsSetListNamesThroughTheTargetAlias()
        {
            SqlBuilder sql = new SqlBuilder(db);
            // The source row's ID 1 matches seed row 1, so only the matched branch runs and the
            // insert branch adds nothing.
            sql.Add(" merge into T_DATATEST2 tar using (select 1 as ID, 'C' as MC) sor on (tar.T_ID = sor.ID) ");
            sql.Add(" when matched then update set tar.T_MC = sor.MC, tar.T_SL = isnull(tar.T_SL, 0) + 1 ");
            sql.Add(" when not matched then insert (T_ID, T_MC) values (sor.ID, sor.MC);");
            db.ExecSQL(sql);
            DataRow r = db.OpenDataSet("select T_MC, T_SL from T_DATATEST2 where T_ID = 1").Tables[0].Rows[0];
            Assert.Equal("C", r["T_MC"]);
            // Traced: T_SL was 2, isnull(2, 0) + 1 gives 3, and T_MC 'B' becomes 'C'. The
            // numeric(18,4) column comes back as a decimal, hence 3m.
            Assert.Equal(3m, r["T_SL"]);
        }

        [Fact]
        public void EmptyTextForANumberIsTakenAsZeroInAComparisonAndAWrite()
        {
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("update T_DATATEST2 set T_SL = :pSL where T_ID = :pID and T_MC = :pMC");
            sql.ParamByName("pSL").Value = "";
            // The empty pID must act as 0 so the WHERE picks seed row 0 ('A'). The empty pSL
            // writes 0 over its 1, and exactly one row is counted.
            sql.ParamByName("pID").Value = "";
            sql.ParamByName("pMC").Value = "A";
            Assert.Equal(1, db.ExecSQL(sql));
            Assert.Equal(0m, db.ExecScalar(new SqlBuilder(db) { Text = "select T_SL from T_DATATEST2 where T_ID = 0" }));

            // A value that is no number at all still fails as before.
            sql.ParamByName("pID").Value = "x";
            Assert.Throws<TDatabaseException>(() => db.ExecSQL(sql));
        }
    }
}

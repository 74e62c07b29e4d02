// Tests of members written in src/ from their callers (XLBJD_BDOBill's submit checks), against the
// local PostgreSQL; each test runs in a transaction that is rolled back.
using System;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Calls static checks of XLBJD_BDOBill on quote rows written inside a transaction that the
    /// constructor opens and Dispose rolls back, so nothing a test inserts or deletes outlives it.
    /// Because of that rollback, these tests need no cleanup list. Quote inserts a header row
    /// holding only the fields these checks read.
    /// </summary>
    public class SrcMembersTests : IDisposable
    {
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public SrcMembersTests() { db.BeginTrans(); }

        public void Dispose() { db.RollbackTrans(); }

        /// <summary>
        /// Values go in as bound parameters, so the Chinese text and the DateTime need no quoting
        /// in the statement text.
        /// </summary>
        private void Quote(string id, string kh, string xmmc, double zje, DateTime bjrq)
        {
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("insert into XLXSBJD (XLXSBJD_BJDID, XLXSBJD_KH, XLXSBJD_XMMC, XLXSBJD_ZJE, XLXSBJD_BJRQ) values (:pID, :pKH, :pXMMC, :pZJE, :pRQ)");
            sql.ParamByName("pID").Value = id;
            sql.ParamByName("pKH").Value = kh;
            sql.ParamByName("pXMMC").Value = xmmc;
            sql.ParamByName("pZJE").Value = zje;
            sql.ParamByName("pRQ").Value = bjrq;
            db.ExecSQL(sql);
        }

        [Fact]
        public void AutoCollisionGivesTheConfiguredTypesHitWithinTheMonths()
        {
            // Deleting first leaves only this test's settings row for the check to read. The
            // rollback brings back any row that existed before.
            db.ExecSQL("delete from XLXSBJPZ where XLXSBJPZ_MDID = 100860068");
            // The settings list collision types '2,3' with a window of 3 months.
            db.ExecSQL("insert into XLXSBJPZ (XLXSBJPZ_MDID, XLXSBJPZ_ZDZDLX, XLXSBJPZ_ZDZDYF) values (100860068, '2,3', 3)");
            Quote("T-ZD-1", "甲公司", "一号工程", 0, new DateTime(2026, 6, 1));
            Quote("T-ZD-2", "甲公司", "二号工程", 0, new DateTime(2026, 5, 1));
            Quote("T-ZD-3", "乙公司", "一号工程", 0, new DateTime(2025, 1, 1));

            // same customer one month earlier; the same project only outside the 3 months
            Assert.Equal("2", XLBJD_BDOBill.getZDZDLX("T-ZD-1"));
        }

        [Fact]
        public void SubmitIsRefusedWhenTheTotalDiffersFromTheLines()
        {
            Quote("T-ZJE-1", "甲公司", "一号工程", 300, DateTime.Today);
            // The lines add up to 100 + 150 = 250 against a header total of 300.
            db.ExecSQL("insert into XLXSBJDMX (XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_BJJE) values ('T-ZJE-1', 1, 100), ('T-ZJE-1', 2, 150)");
            string sMsg = "";
            XLBJD_BDOBill.JudgeDifBJZJE("T-ZJE-1", ref sMsg);
            Assert.Contains("不一致", sMsg);

            db.ExecSQL("update XLXSBJD set XLXSBJD_ZJE = 250 where XLXSBJD_BJDID = 'T-ZJE-1'");
            // sMsg still holds the earlier message here, and it comes back as "", so the method
            // clears it itself when the totals match.
            XLBJD_BDOBill.JudgeDifBJZJE("T-ZJE-1", ref sMsg);
            Assert.Equal("", sMsg);
        }
    }
}

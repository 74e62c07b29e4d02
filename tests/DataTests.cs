// Tests of the data layer the jobs rest on: `:name` binding, transactions and the T-SQL rewrite,
// against the local PostgreSQL (CABLEQUOTE_DB or the default connection).
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Each test runs against the scratch table T_DATATEST, which the constructor creates and
    /// empties and Dispose drops. xUnit builds a new instance for every test and disposes it
    /// afterwards, so every test starts with no rows.
    /// </summary>
    public class DataTests : IDisposable
    {
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public DataTests()
        {
            // With if not exists the constructor still works when an earlier run left the table
            // behind, and the delete then clears any rows left in it.
            db.ExecSQL("create table if not exists T_DATATEST (T_ID varchar(20) primary key, T_NUM numeric(18,4), T_RQ timestamp)");
            db.ExecSQL("delete from T_DATATEST");
        }

        public void Dispose() => db.ExecSQL("drop table if exists T_DATATEST");

        /// <summary>
        /// Binds all three values by :name, so the column type decides how a string or an int is
        /// stored, not the .NET type of num. Every row gets the same timestamp, which one test
        /// reads back.
        /// </summary>
        private void Insert(string id, object num)
        {
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("insert into T_DATATEST (T_ID, T_NUM, T_RQ) values (:pID, :pNUM, :pRQ)");
            sql.ParamByName("pID").Value = id;
            sql.ParamByName("pNUM").Value = num;
            sql.ParamByName("pRQ").Value = CMISproConvert.ConvertTime(new DateTime(2026, 1, 2, 3, 4, 5));
            db.ExecSQL(sql);
        }

        [Fact]
        public void NamedParametersBindByNameAndTextConvertsToColumnType()
        {
            // The text 12.5 goes into the numeric column and comes back as the decimal 12.5. B is
            // given the int 3.
            Insert("A", "12.5");
            Insert("B", 3);
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select T_ID, T_NUM, T_RQ from T_DATATEST where T_NUM > :pMIN and T_ID <> :pNOT order by T_ID");
            // pNOT is bound before pMIN although pMIN comes first in the text, so only binding by
            // name gives the expected row. A (12.5) and B (3) both exceed the text 1, and T_ID <>
            // 'B' leaves only A.
            sql.ParamByName("pNOT").Value = "B";
            sql.ParamByName("pMIN").Value = "1";
            DataTable t = db.OpenDataSet(sql).Tables[0];
            Assert.Single(t.Rows);
            Assert.Equal(12.5m, t.Rows[0]["T_NUM"]);
            Assert.Equal("T_RQ", t.Columns[2].ColumnName);
            // The timestamp column gives back the same DateTime that Insert wrote through
            // ConvertTime.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), t.Rows[0]["T_RQ"]);
        }

        [Fact]
        public void ParametersInAnInsertSelectListTakeTheTargetColumnTypes()
        {
            Insert("A", 1);
            SqlBuilder sql = new SqlBuilder(db);
            // pID appears twice and is bound once, so one name fills every place it occurs. The
            // bare parameters in the select list take their types from the target columns.
            sql.Add("insert into T_DATATEST (T_ID, T_NUM, T_RQ) select :pID, T_NUM + :pADD, :pRQ from T_DATATEST where T_ID = :pFROM and T_ID <> :pID");
            sql.ParamByName("pID").Value = "B";
            sql.ParamByName("pADD").Value = 2.5;
            sql.ParamByName("pRQ").Value = new DateTime(2026, 3, 4);
            sql.ParamByName("pFROM").Value = "A";
            // Only A exists and A <> 'B', so exactly one row is copied and ExecSQL returns that
            // count. Its T_NUM is 1 + 2.5 = 3.5.
            Assert.Equal(1, db.ExecSQL(sql));
            DataRow r = db.OpenDataSet("select T_NUM, T_RQ from T_DATATEST where T_ID = 'B'").Tables[0].Rows[0];
            Assert.Equal(3.5m, r["T_NUM"]);
            Assert.Equal(new DateTime(2026, 3, 4), r["T_RQ"]);
        }

        [Fact]
        public void RollbackUndoesWritesOfTheTransaction()
        {
            Insert("A", 1);
            // The insert of B and the update to 9 both run inside the transaction. After the
            // rollback only A, still at 1, remains.
            db.BeginTrans();
            Insert("B", 2);
            db.ExecSQL("update T_DATATEST set T_NUM = 9");
            Assert.True(db.InTransaction);
            db.RollbackTrans();
            DataTable t = db.OpenDataSet("select T_ID, T_NUM from T_DATATEST").Tables[0];
            Assert.Single(t.Rows);
            Assert.Equal(1m, t.Rows[0]["T_NUM"]);
        }

        [Fact]
        public void AFailedStatementInsideATransactionLeavesTheRestToCommit()
        {
            db.BeginTrans();
            Insert("A", 1);
            // The second A breaks the primary key. In PostgreSQL a failed statement normally
            // aborts the whole transaction, so the two committed rows (A and B) require the data
            // layer to keep the transaction usable past the error.
            Assert.Throws<TDatabaseException>(() => Insert("A", 2));
            Insert("B", 3);
            db.CommitTrans();
            Assert.Equal(2, db.OpenDataSet("select T_ID from T_DATATEST").Tables[0].Rows.Count);
        }

        [Fact]
        public void SelectTopInSubqueryAndConvertWithDateStyleAreRewritten()
        {
            Insert("A", 1);
            Insert("B", 2);
            Insert("C", 3);
            // T-SQL that the rewrite must turn into PostgreSQL: top in the outer query and in a
            // subquery, convert with style 120 cut to ten characters (the yyyy-mm-dd part), a
            // bracketed column name and with(nolock).
            DataTable t = db.OpenDataSet(
                "select top 2 T_ID, convert(varchar(10), T_RQ, 120) as RQ, [T_NUM] from T_DATATEST with(nolock) " +
                "where T_NUM >= (select top 1 T_NUM from T_DATATEST order by T_NUM) order by T_NUM desc").Tables[0];
            // The subquery yields the smallest T_NUM, 1, so all three rows qualify. Top 2 by T_NUM
            // descending keeps C (3) and B (2), with C first.
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("C", t.Rows[0]["T_ID"]);
            Assert.Equal("2026-01-02", t.Rows[0]["RQ"]);
        }

        [Fact]
        public void FactorValueOfPriceTableSkipsFactorsAdjustedByTableTwo()
        {
            // XLBJDUtils.GetFactorValueById reads XLXSJGBYZZ joined to XLXSTZYZ on the schema's tables.
            try
            {
                // Two factors on price table T_JGB: T_YZ1 with TJYS 1 and value 2.5, and T_YZ2
                // with TJYS 2 and value 7. The other XLXSTZYZ columns are left to their defaults.
                foreach (var (yzid, tjys, yzz) in new[] { ("T_YZ1", "1", "2.5"), ("T_YZ2", "2", "7") })
                {
                    SqlBuilder sql = new SqlBuilder(db);
                    sql.Add("insert into XLXSTZYZ (XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_JGBID, XLXSTZYZ_TJYS) values ('JZJ', :pYZID, 'T_JGB', :pTJYS)");
                    sql.ParamByName("pYZID").Value = yzid;
                    sql.ParamByName("pTJYS").Value = tjys;
                    db.ExecSQL(sql);
                    // Clear empties the builder so the second statement is built on it. Its
                    // parameters are bound again by name after the new text is added.
                    sql.Clear();
                    sql.Add("insert into XLXSJGBYZZ (XLXSJGBYZZ_JGBID, XLXSJGBYZZ_YZID, XLXSJGBYZZ_YZZ) values ('T_JGB', :pYZID, :pYZZ)");
                    sql.ParamByName("pYZID").Value = yzid;
                    sql.ParamByName("pYZZ").Value = yzz;
                    db.ExecSQL(sql);
                }
                // T_YZ1 comes back as text with four decimals. T_YZ2, adjusted by table two,
                // yields the empty string although a value is stored for it.
                Assert.Equal("2.5000", XLBJDUtils.GetFactorValueById("T_YZ1"));
                Assert.Equal("", XLBJDUtils.GetFactorValueById("T_YZ2"));
            }
            finally
            {
                // These rows live in shared schema tables, not in the scratch table, so the
                // finally removes them even when an assertion failed.
                db.ExecSQL("delete from XLXSJGBYZZ where XLXSJGBYZZ_JGBID = 'T_JGB'");
                db.ExecSQL("delete from XLXSTZYZ where XLXSTZYZ_JGBID = 'T_JGB'");
            }
        }

        [Fact]
        public void VoltageLevelFactorsSavedFromTheFormLoadBackIntoIt()
        {
            // VoltageLevelAdjust writes one XLXSJGBYZZ1 row per active JZJ factor and loads them back.
            try
            {
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("insert into XLXSTZYZ (XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_JGBID, XLXSTZYZ_TJYS, XLXSTZYZ_XSXH) values ('JZJ', 'T_V1', 'T_JGB', '1', 0)");
                db.ExecSQL(sql);
                // The form holds one number box whose NAME attribute is the factor id. Through
                // that attribute SaveTZYZ pairs the box with factor T_V1 and stores 1.25.
                Panel form = new Panel();
                gtNumTextBox box = new gtNumTextBox { Value = 1.25 };
                box.Attributes["NAME"] = "T_V1";
                form.Controls.Add(box);
                CMISproSession session = new CMISproSession { UserId = "T_U1", UserName = "测试员" };

                Assert.True(VoltageLevelAdjust.SaveTZYZ(db, "T_JGB", "T_XH", "T_GG", "T_BZ", "", form.Controls, session));

                DataTable t = db.OpenDataSet("select XLXSJGBYZZ1_DYDJID, XLXSJGBYZZ1_YZZ from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = 'T_JGB' and XLXSJGBYZZ1_YZID = 'T_V1'").Tables[0];
                // With the fifth argument empty, the saved row's voltage level column holds a
                // single space.
                Assert.Equal(" ", t.Rows[0]["XLXSJGBYZZ1_DYDJID"]);
                Assert.Equal(1.25m, t.Rows[0]["XLXSJGBYZZ1_YZZ"]);

                // A fresh box with the same NAME and no value. FillDataToCtls must fill it from
                // the saved row and put the saving user's name from the session into whr.
                Panel again = new Panel();
                gtNumTextBox loaded = new gtNumTextBox();
                loaded.Attributes["NAME"] = "T_V1";
                again.Controls.Add(loaded);
                gtTextBox whr = new gtTextBox();
                VoltageLevelAdjust.FillDataToCtls("T_JGB", "T_XH", "T_GG", "T_BZ", "", again.Controls, whr, new HiddenField(), new gtDateTime());
                Assert.Equal(1.25, loaded.Value);
                Assert.Equal("测试员", whr.Text);
            }
            finally
            {
                db.ExecSQL("delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = 'T_JGB'");
                db.ExecSQL("delete from XLXSTZYZ where XLXSTZYZ_JGBID = 'T_JGB'");
            }
        }

        [Fact]
        public void FactorBoxesAreReadOnlyWhileViewedAndOpenWhileEdited()
        {
            // The price line card and the voltage level card set their factor boxes by the card's state.
            gtNumTextBox box = new gtNumTextBox();
            box.Attributes["TJYS"] = "";
            Panel form = new Panel();
            form.Controls.Add(box);
            // Each setter starts from Browse, so the second must disable the box again after the
            // first left it enabled by Edit.
            foreach (Action<TControlState> set in new Action<TControlState>[] {
                ct => PriceDetail.SetControlStateBySt(ct, form.Controls), ct => VoltageLevelAdjust.SetControlStateBySt(ct, form.Controls) })
            {
                set(TControlState.Browse);
                Assert.False(box.Enabled);
                set(TControlState.Edit);
                Assert.True(box.Enabled);
            }
        }

        [Fact]
        public void ConvertHelpersTakeBlankOrInvalidTextAsZero()
        {
            // Blank and non-numeric text give 0. "7.9" as an int gives 7, cut rather than rounded.
            // 2.345 to two places gives 2.35, the half rounded up.
            Assert.Equal(0, CMISproConvert.StrToFloat(""));
            Assert.Equal(0, CMISproConvert.StrToInt("abc"));
            Assert.Equal(7, CMISproConvert.StrToInt("7.9"));
            Assert.Equal(2.35, NumberUtils.RoundX(2.345, 2));
        }
    }
}

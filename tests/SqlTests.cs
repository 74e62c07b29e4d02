// The program's own T-SQL statements run on PostgreSQL (db/schema.sql, stubs/sql/tsql.sql and the
// data layer's rewrite), each through the src/ method that issues it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    public class SqlTests : IDisposable
    {
        /// <summary>
        /// Every statement the tests issue themselves goes through this one handle on the database
        /// named DBERP.
        /// </summary>
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        /// <summary>
        /// Each delete matches rows by an id that starts with SQLT, the prefix the tests give their
        /// own ids. Rows keyed otherwise are reached through another column: the price row of
        /// ConvertKeepsAPriceWithoutEndDateInForce has table id 'ZZZZZZZZ' and the item price of
        /// the item-priced test has table id ' ', so XLXSCLHQ is cleared by material id and
        /// XLXSWLHQ by item id.
        /// </summary>
        private static readonly string[] Cleanup =
        {
            "delete from XLXSCLQD where XLXSCLQD_XLXHID like 'SQLT%'",
            "delete from XLXHB where XLXHB_XLXHID like 'SQLT%'",
            "delete from XLJGCZBLM where XLJGCZBLM_JGCZBID like 'SQLT%'",
            "delete from XLXSTZYZ where XLXSTZYZ_YZID like 'SQLT%'",
            "delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_YZID like 'SQLT%'",
            "delete from XLWBBJDMX where XLWBBJDMX_BJDID like 'SQLT%'",
            "delete from XLXSBJCL where XLXSBJCL_BJCLID like 'SQLT%'",
            "delete from XLXSCLHQ where XLXSCLHQ_BJCLID like 'SQLT%'",
            "delete from XLXSBJKZXXSZ where XLXSBJKZXXSZ_BH like 'SQLT%'",
            "delete from XLXSBJKZXX where XLXSBJKZXX_BJDID like 'SQLT%'",
            "delete from XLXSBJDYZZC where XLXSBJDYZZC_JGBID like 'SQLT%'",
            "delete from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID like 'SQLT%'",
            "delete from XLXSBJDYZZE where XLXSBJDYZZE_JGBID like 'SQLT%'",
            "delete from XLXSBJDMX where XLXSBJDMX_BJDID like 'SQLT%'",
            "delete from XLXSJGBMX where XLXSJGBMX_JGBID like 'SQLT%'",
            "delete from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID like 'SQLT%'",
            "delete from XLXSBJXLGGTHB where XLXSBJXLGGTHB_XLGGID like 'SQLT%'",
            "delete from XLXSCLQDWL where XLXSCLQDWL_JGCZBID like 'SQLT%'",
            "delete from XLXSWLHQ where XLXSWLHQ_WLID like 'SQLT%'",
            "delete from XLXSBJCLWL where XLXSBJCLWL_WLID like 'SQLT%'",
            "delete from XLXSBJFL where XLXSBJFL_BJFLID like 'SQLT%'",
            "delete from BJDCLYLBL where BJDCLYLBL_BJDID like 'SQLT%'",
        };

        /// <summary>
        /// xUnit builds a fresh instance for each test and disposes it afterwards. Clearing in the
        /// constructor as well means rows left by a run that stopped before Dispose cannot break
        /// the next test's inserts or row counts.
        /// </summary>
        public SqlTests() => Dispose();

        public void Dispose()
        {
            // Each delete is sent as a separate statement, and a table with no SQLT rows simply
            // loses nothing.
            foreach (string sql in Cleanup) db.ExecSQL(sql);
        }

        /// <summary>Runs a statement of the test's own set-up, its values bound as :p0, :p1, ...</summary>
        private void Exec(string text, params object[] values)
        {
            // The statement is built in a SqlBuilder so that the :pN markers become named
            // parameters rather than text pasted into the SQL.
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(text);
            // The i-th value fills the parameter named pi. A name used several times in the text
            // takes one value: the first insert of MergeSetsTheLossRatesOfTheMaterialsList binds "
            // " once for three columns.
            for (int i = 0; i < values.Length; i++) sql.ParamByName("p" + i).Value = values[i];
            db.ExecSQL(sql);
        }

        /// <summary>The first column of a query's rows, joined by "|".</summary>
        private string Column(string text) => string.Join("|", db.OpenDataSet(text).Tables[0].Select().Select(r => r[0].ToString()));

        [Fact]
        public void MergeSetsTheLossRatesOfTheMaterialsList()
        {
            // The list row starts with 9 in loss column 01, so the test can see whether the merge
            // leaves an unmapped column alone or overwrites it.
            Exec("insert into XLXSCLQD (XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_WPID, XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID, XLXSCLQD_SHL01)"
                + " values (:p0, :p1, :p1, :p1, 'ZZZZ', :p2, '1', 9)", "SQLTX", " ", "SQLT1");
            // Product use 'SQT' is the value the factor row below carries in XLXSJGBYZZ2_CPYT.
            Exec("insert into XLXHB (XLXHB_XLXHID, XLXHB_CPYT) values (:p0, 'SQT')", "SQLTX");
            // Column 第03列 of structure table SQLT1 version 1 is tied to material SQLTC, the same
            // material the factor value row names.
            Exec("insert into XLJGCZBLM (XLJGCZBLM_JGCZBID, XLJGCZBLM_JGCZBBBID, XLJGCZBLM_CLQDL, XLJGCZBLM_BJCLID) values (:p0, '1', :p1, :p2)", "SQLT1", "第03列", "SQLTC");
            Exec("insert into XLXSTZYZ (XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_TJYS, XLXSTZYZ_JGBID) values ('JZJ', :p0, '2', :p1)", "SQLTY", "SQLTJ");
            // Factor value 1.5 for factor SQLTY, material SQLTC and use SQT, with blank voltage
            // class and blank core material bound through :p2.
            Exec("insert into XLXSJGBYZZ2 (XLXSJGBYZZ2_JGBID, XLXSJGBYZZ2_YZID, XLXSJGBYZZ2_CPYT, XLXSJGBYZZ2_DYDJFL, XLXSJGBYZZ2_DTCLID, XLXSJGBYZZ2_BJCLID, XLXSJGBYZZ2_YZZ)"
                + " values (:p0, :p1, 'SQT', :p2, :p2, :p3, 1.5)", "SQLTJ", "SQLTY", " ", "SQLTC");

            // After the call, column 03 holds the 1.5 of the factor row, column 01 has dropped
            // from 9 to 0 and column 80 stays 0. The update therefore writes every loss column of
            // the row, not only the one that is mapped.
            CLQDList.UpdateSHL(db, new SqlBuilder(db), "SQLT1", "1", "2");

            DataRow r = db.OpenDataSet("select XLXSCLQD_SHL01, XLXSCLQD_SHL03, XLXSCLQD_SHL80 from XLXSCLQD where XLXSCLQD_XLXHID = 'SQLTX'").Tables[0].Rows[0];
            // The columns come back as decimal, so the expected values are decimal literals. A
            // boxed double 0 would not be equal to them.
            Assert.Equal(0m, r["XLXSCLQD_SHL01"]);
            Assert.Equal(1.5m, r["XLXSCLQD_SHL03"]);
            Assert.Equal(0m, r["XLXSCLQD_SHL80"]);
        }

        [Fact]
        public void SelectTopOneFindsALineOfTheOutsideQuote()
        {
            QuotePicture quote = new QuotePicture();
            quote.SetField("XLWBBJDML_BJDID", "SQLT1");
            quote.SetField("XLWBBJDML_WBBJDID", "T1");
            // With no line of outside quote T1 stored yet, the quote can still be edited.
            Assert.True(quote.CanEdit());

            Exec("insert into XLWBBJDMX (XLWBBJDMX_BJDID, XLWBBJDMX_WBBJDID, XLWBBJDMX_DRHH) values (:p0, :p1, 1)", "SQLT1", "T1");
            // A single line with the same quote and outside quote ids is enough to make CanEdit
            // false.
            Assert.False(quote.CanEdit());
        }

        [Fact]
        public void ConvertKeepsAPriceWithoutEndDateInForce()
        {
            Exec("insert into XLXSBJCL (XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC) values (:p0, :p1)", "SQLTC", "Copper");
            // No end date: isnull(XLXSCLHQ_YXQZ, convert(datetime, '9999-12-31')) keeps the price in force.
            Exec("insert into XLXSCLHQ (XLXSCLHQ_JGBID, XLXSCLHQ_BJCLID, XLXSCLHQ_YXQS, XLXSCLHQ_WSJG, XLXSCLHQ_HSJG, XLXSCLHQ_JGBL1) values ('ZZZZZZZZ', :p0, :p1, 10, 11.3, 0.5)",
                "SQLTC", new DateTime(2020, 1, 1));

            // The only price row for SQLTC carries table id 'ZZZZZZZZ', not SQLTJ. The single row
            // expected for SQLTJ version 1 can therefore only come from that row.
            DataRow[] rows = new MaterialPriceQuery { sJGBID = "SQLTJ", sVID = "1" }.Query().Select("XLXSCLHQ_BJCLID = 'SQLTC'");

            Assert.Single(rows);
            // 11.3 is the price with tax given in the insert, and 0.5 is its ratio, read back
            // unchanged.
            Assert.Equal(11.3m, rows[0]["XLXSCLHQ_HSJG"]);
            Assert.Equal(0.5m, rows[0]["XLXSCLHQ_JGBL1"]);
        }

        [Fact]
        public void IsnullCountsANullNumberAsZero()
        {
            // Setting SQLTS points at field KZSZ05 of the quote's extra-information row.
            Exec("insert into XLXSBJKZXXSZ (XLXSBJKZXXSZ_BH, XLXSBJKZXXSZ_DYZD) values (:p0, 'KZSZ05')", "SQLTS");
            Exec("insert into XLXSBJKZXX (XLXSBJKZXX_BJDID) values (:p0)", "SQLT1");
            // The row exists but KZSZ05 is still null, so the setting does not yet count as used.
            Assert.False(XSYBJSQFJXX.bUsed("SQLTS"));

            Exec("update XLXSBJKZXX set XLXSBJKZXX_KZSZ05 = 2.5 where XLXSBJKZXX_BJDID = :p0", "SQLT1");
            // Once the field holds 2.5, the same call reports the setting as used.
            Assert.True(XSYBJSQFJXX.bUsed("SQLTS"));
        }

        [Fact]
        public void IsnullCountsANullTextAsBlank()
        {
            Exec("insert into XLXSBJKZXXSZ (XLXSBJKZXXSZ_BH, XLXSBJKZXXSZ_DYZD) values (:p0, 'KZZF10')", "SQLTS");
            Exec("insert into XLXSBJKZXX (XLXSBJKZXX_BJDID) values (:p0)", "SQLT1");
            // With KZZF10 still null, the setting is not used. Writing "A" below makes it used.
            Assert.False(XSYBJSQFJXX.bUsed("SQLTS"));

            Exec("update XLXSBJKZXX set XLXSBJKZXX_KZZF10 = :p0 where XLXSBJKZXX_BJDID = :p1", "A", "SQLT1");
            Assert.True(XSYBJSQFJXX.bUsed("SQLTS"));
        }

        [Fact]
        public void MaterialCostOfASpecComesBackWithinDecimalRange()
        {
            // Quantity * price * (1 + loss / 100) * ratio: PostgreSQL gives it 32 decimals.
            Exec("insert into XLXSCLQD (XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_WPID, XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID, XLXSCLQD_SL01, XLXSCLQD_SHL01, XLXSCLQD_CLJGBL01)"
                + " values (:p0, '3x95', 'GB', ' ', 'ZZZZ', :p1, '1', 2.5, 3, 1)", "SQLTX", "SQLT1");
            Exec("insert into XLJGCZBLM (XLJGCZBLM_JGCZBID, XLJGCZBLM_JGCZBBBID, XLJGCZBLM_CLQDL, XLJGCZBLM_BJCLID) values (:p0, '1', :p1, :p2)", "SQLT1", "第01列", "SQLTC");
            Exec("insert into XLXSBJCL (XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC) values (:p0, 'Copper')", "SQLTC");
            // A price of 10 without tax and 11.3 with tax in table SQLTJ, from 2020-01-01 on.
            // Together with quantity 2.5, loss 3 and ratio 1 in the list row, these are the inputs
            // of the cost.
            Exec("insert into XLXSCLHQ (XLXSCLHQ_JGBID, XLXSCLHQ_BJCLID, XLXSCLHQ_YXQS, XLXSCLHQ_WSJG, XLXSCLHQ_HSJG) values ('SQLTJ', :p0, :p1, 10, 11.3)", "SQLTC", new DateTime(2020, 1, 1));

            var cost = XLBJDUtils.GetCLCB("SQLTJ", "SQLTX", "3x95", "GB", "");

            // 2.5 × 11.3 × 1.03 = 29.0975. Both sides are rounded to 6 decimals, so the long
            // fraction the database returns still matches.
            Assert.Equal(29.0975, cost["CLCB"], 6);
            // Without tax: 2.5 × 10 × 1.03 = 25.75.
            Assert.Equal(25.75, cost["WSCLCB"], 6);
        }

        [Fact]
        public void MaterialCostCountsItemPricedColumnsWhenTheLastColumnsAreKeptAtZeroPrice()
        {
            // 第01列 and 第03列 are kept at zero price (BJRCLCB 'Y'); 第02列 is priced per item: 2 * 11.3.
            Exec("insert into XLXSCLQD (XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_WPID, XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID, XLXSCLQD_JGCZBXH, XLXSCLQD_DRHH, XLXSCLQD_SL01, XLXSCLQD_SL02)"
                + " values (:p0, '3x95', 'GB', ' ', 'ZZZZ', :p1, '1', 1, 1, 1, 2)", "SQLTX", "SQLT1");
            // Column 第02列 is the only one with BJRCLCB 'N', and its material has BJHQ '2'. Columns
            // 01 and 03 are marked 'Y'.
            foreach (var (col, bjclid, bjhq, bjrclcb) in new[] { ("第01列", "SQLTC", "1", "Y"), ("第02列", "SQLTW", "2", "N"), ("第03列", "SQLTV", "2", "Y") })
            {
                Exec("insert into XLJGCZBLM (XLJGCZBLM_JGCZBID, XLJGCZBLM_JGCZBBBID, XLJGCZBLM_CLQDL, XLJGCZBLM_BJCLID, XLJGCZBLM_BJRCLCB) values ('SQLT1', '1', :p0, :p1, :p2)", col, bjclid, bjrclcb);
                Exec("insert into XLXSBJCL (XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC, XLXSBJCL_BJHQ) values (:p0, 'M', :p1)", bjclid, bjhq);
            }
            Exec("insert into XLXSCLQDWL (XLXSCLQDWL_JGCZBID, XLXSCLQDWL_JGCZBBBID, XLXSCLQDWL_JGCZBXH, XLXSCLQDWL_DRHH, XLXSCLQDWL_WLID02) values ('SQLT1', '1', 1, 1, 'SQLTW1')");
            // This ties item SQLTW1 to material SQLTW, the material of column 02.
            Exec("insert into XLXSBJCLWL (XLXSBJCLWL_WLID, XLXSBJCLWL_BJCLID) values ('SQLTW1', 'SQLTW')");
            Exec("insert into XLXSWLHQ (XLXSWLHQ_JGBID, XLXSWLHQ_WLID, XLXSWLHQ_YXQS, XLXSWLHQ_WSJG, XLXSWLHQ_HSJG) values (' ', 'SQLTW1', :p0, 10, 11.3)", new DateTime(2020, 1, 1));

            // Each of the three cost methods must give 22.6, which is SL02 2 × item price 11.3.
            // The quantity 1 in column 01 adds nothing.
            Assert.Equal(22.6, XLBJDUtils.GetCLCB_BJDHQ("SQLTB", "2026-01-01", "SQLTX", "3x95", "GB", "")["CLCB"], 6);
            Assert.Equal(22.6, XLBJDUtils.GetCLCB_BJRHQ("2026-01-01", "SQLTX", "3x95", "GB", "")["CLCB"], 6);
            Assert.Equal(22.6, XLBJDUtils.GetCLCB_JGE("2026-01-01", "SQLTX", "3x95", "GB", "", "", "", "0", "0", true, false, "")["CLCB"], 6);
        }

        [Fact]
        public void TheLastSxGroupOfAPriceTableIsAMultiplierLikeTheOthers()
        {
            // One SX group (id 1): its summed factor 5 gives 1 / (1 - 5 / 100).
            var rows = new DataTable();
            // Columns.Add with only a name makes string columns, so every value below is text.
            foreach (string c in new[] { "XLXSTZYZ_TJYS", "XLXSJGBYZ_YZID", "XLXSTZYZ_TJYZID", "XLXSTZYZ_JJFS" }) rows.Columns.Add(c);
            // TJYZID "1" is the group id that shows up in the placeholder SXYZZ_1 of the returned
            // expression.
            rows.Rows.Add("", "JZ01", "1", "SX");
            var ds = new DataSet();
            ds.Tables.Add(rows);
            var line = new Dictionary<string, string> { ["XLXHID"] = "SQLTX", ["XLGGID"] = "3x95", ["XLBZID"] = "GB", ["DYDJID"] = " " };

            // The result maps "SX" to SQL expression text, not to a number.
            string sx = XLBJDUtils.GetJGBTZYZ_JGE("SQLTJ", "1", ds, line)["SX"];

            // Putting 5 in place of the placeholder and letting PostgreSQL evaluate the text gives
            // 1 / (1 − 0.05) ≈ 1.052632. This checks that the expression itself runs and
            // multiplies on the real database.
            Assert.Equal(1 / 0.95, Convert.ToDouble(db.OpenDataSet("select " + sx.Replace("SXYZZ_1", "5")).Tables[0].Rows[0][0]), 6);
        }

        [Fact]
        public void DeletingTheUsageRatiosOfAQuoteRemovesItsRows()
        {
            // Category SQLTF has TZYLBL 'Y'.
            Exec("insert into XLXSBJFL (XLXSBJFL_BJFLID, XLXSBJFL_BJFLMC, XLXSBJFL_TZYLBL) values (:p0, 'T', 'Y')", "SQLTF");
            // The cache is told that XLXSBJFL changed right after the insert and before the delete
            // call below runs.
            CacheNotify.TableIsUpdated("DBERP", "XLXSBJFL");
            Exec("insert into BJDCLYLBL (BJDCLYLBL_BJDID, BJDCLYLBL_XH) values (:p0, 1)", "SQLTB");

            XLBJDUtils.DeleteBJDCLYLBL(db, "SQLTB", "SQLTF", "");

            // The test passes when no ratio row of quote SQLTB is left.
            Assert.Equal(0, db.OpenDataSet("select 1 from BJDCLYLBL where BJDCLYLBL_BJDID = 'SQLTB'").Tables[0].Rows.Count);
        }

        [Fact]
        public void AFactorRowOfAllQuotesIsDeletedByTheListsBlankQuoteId()
        {
            // The list keeps "all quotes" as ' ' and deletes with the quote id box's '' (TZYZBJCList.BeforeDelete).
            Exec("insert into XLXSBJDYZZC (XLXSBJDYZZC_JGBID, XLXSBJDYZZC_BJDID, XLXSBJDYZZC_CPMLID, XLXSBJDYZZC_ZXJMSX, XLXSBJDYZZC_ZXJMXX, XLXSBJDYZZC_YZID) values (:p0, ' ', 'T1', 0, 0, 'SQLTY')", "SQLTJ");
            var entity = new QuoteFactorEntity();
            entity.Param.Add("XLXSBJDYZZC_JGBID", "SQLTJ");
            // The stored row holds ' ', yet the key is given as '', the way the list passes it.
            entity.Param.Add("XLXSBJDYZZC_BJDID", "");
            entity.Param.Add("XLXSBJDYZZC_CPMLID", "T1");
            entity.Param.Add("XLXSBJDYZZC_ZXJMSX", "0");
            entity.Param.Add("XLXSBJDYZZC_ZXJMXX", "0");

            // One deleted row shows that '' matched the stored ' '.
            Assert.Equal(1, entity.Delete(db));
        }

        [Fact]
        public void AFactorValueIsUpdatedAndDeletedAloneAmongTheFactorsOfItsModelSpecAndVoltage()
        {
            // Two factors share the same table, model, spec and voltage, so an update or delete
            // keyed too loosely would reach JZ02 too.
            foreach (var (yzid, yzz) in new[] { ("JZ01", 1), ("JZ02", 2) })
                Exec("insert into XLXSJGBYZZ9 (XLXSJGBYZZ9_JGBID, XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID, XLXSJGBYZZ9_YZID, XLXSJGBYZZ9_YZZ)"
                    + " values ('SQLTJ', 'SQLTX', ' ', ' ', :p0, :p1)", yzid, yzz);

            // The card keeps the key as loaded in its OLD_ fields (TZYZJJ9Info.LoadRecord).
            var factor = new PriceFactor();
            foreach (var (field, v) in new[] { ("JGBID", "SQLTJ"), ("XLXHID", "SQLTX"), ("XLGGID", " "), ("DYDJID", " "), ("YZID", "JZ01") })
                factor.Param.Add("XLXSJGBYZZ9_" + field, v);
            Assert.True(factor.LoadEntity(db));
            // The old key values equal the loaded ones, so the update finds the row under the key
            // it had when loaded.
            factor.OldModelId = "SQLTX";
            factor.OldSpecificationId = " ";
            factor.OldVoltageLevelId = " ";
            factor.FactorValue = "5";
            Assert.Equal(1, factor.Update(db));
            // Only JZ01 changes from 1 to 5. The values are read as text with four decimals.
            Assert.Equal("5.0000|2.0000", Column("select XLXSJGBYZZ9_YZZ from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID = 'SQLTJ' order by XLXSJGBYZZ9_YZID"));
            Assert.Equal(1, factor.Delete(db));
            // Only JZ02 remains after the delete.
            Assert.Equal("JZ02", Column("select XLXSJGBYZZ9_YZID from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID = 'SQLTJ'"));
        }

        [Fact]
        public void AFactorValueOfAZoneIsUpdatedAloneAmongTheFactorsOfTheZone()
        {
            // Both factors share one zone: cross-section 10 to 95 and quantity 0 to 100.
            foreach (var (yzid, yzz) in new[] { ("BJ01", 1), ("BJ02", 2) })
                Exec("insert into XLXSBJDYZZE (XLXSBJDYZZE_JGBID, XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_BJSLSX, XLXSBJDYZZE_BJSLXX, XLXSBJDYZZE_YZID, XLXSBJDYZZE_YZZ)"
                    + " values ('SQLTJ', 'SQLTX', '0.6/1kV', 95, 10, 100, 0, :p0, :p1)", yzid, yzz);

            // The card keeps the zone as loaded in its OLD_ fields (VoltageSectionQuoteInfo.LoadRecord).
            var zone = new PriceFactorZone();
            // The key spans the zone's four bounds as well as the factor id.
            foreach (var (field, v) in new[] { ("JGBID", "SQLTJ"), ("XLXHID", "SQLTX"), ("DYDJID", "0.6/1kV"), ("ZXJMSX", "95"), ("ZXJMXX", "10"), ("BJSLSX", "100"), ("BJSLXX", "0"), ("YZID", "BJ01") })
                zone.Param.Add("XLXSBJDYZZE_" + field, v);
            Assert.True(zone.LoadEntity(db));
            zone.OriginalModelId = "SQLTX";
            zone.OriginalVoltageLevelId = "0.6/1kV";
            zone.OriginalCoreSectionUpperLimit = "95";
            zone.OriginalCoreSectionLowerLimit = "10";
            zone.OriginalQuoteQuantityUpperLimit = "100";
            zone.OriginalQuoteQuantityLowerLimit = "0";
            zone.FactorValue = "5";
            Assert.Equal(1, zone.Update(db));
            // Only BJ01 takes the new value. BJ02 keeps 2.
            Assert.Equal("5.0000|2.0000", Column("select XLXSBJDYZZE_YZZ from XLXSBJDYZZE where XLXSBJDYZZE_JGBID = 'SQLTJ' order by XLXSBJDYZZE_YZID"));
        }

        [Fact]
        public void AQuoteLinesCustomProductionFlagIsLoadedAndSaved()
        {
            var line = new QuotationItem { XLXSBJDMX_BJDID = "SQLTB", XLXSBJDMX_XH = "1", XLXSBJDMX_XLXHID = "YJV", XLXSBJDMX_DZSC = "Y" };
            // Insert reports one row written.
            Assert.Equal(1, line.Insert(db));

            // Only the key is set here. LoadEntity must fill the rest, DZSC included.
            var loaded = new QuotationItem { XLXSBJDMX_BJDID = "SQLTB", XLXSBJDMX_XH = "1" };
            Assert.True(loaded.LoadEntity(db));
            Assert.Equal("Y", loaded.XLXSBJDMX_DZSC);
            loaded.XLXSBJDMX_DZSC = "N";
            Assert.Equal(1, loaded.Update(db));
            // The saved 'N' is read back straight from the table.
            Assert.Equal("N", Column("select XLXSBJDMX_DZSC from XLXSBJDMX where XLXSBJDMX_BJDID = 'SQLTB'"));
        }

        [Fact]
        public void ModelPointExpansionReplacesTheRowsOfAnEarlierExpansion()
        {
            // Row 2 (SQLTB, SYXH 1) is the row an earlier expansion derived from row 1.
            foreach (var (xh, xlxhid, syxh) in new[] { (1, "SQLTA", 0), (2, "SQLTB", 1) })
                Exec("insert into XLXSJGBMX (XLXSJGBMX_JGBID, XLXSJGBMX_XH, XLXSJGBMX_XLXHID, XLXSJGBMX_XLGGID, XLXSJGBMX_XLBZID, XLXSJGBMX_DYDJID, XLXSJGBMX_YXQS,"
                    + " XLXSJGBMX_WSBJ, XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJM, XLXSJGBMX_HSBJM, XLXSJGBMX_SYXH) values ('SQLTJ', :p0, :p1, 'SQLT3x95', 'GB', ' ', :p2, 100, 113, 100, 113, :p3)",
                    xh, xlxhid, new DateTime(2020, 1, 1), syxh);
            // This maps model SQLTA to SQLTB with factor 1.1.
            Exec("insert into XLXSJGBXHDZB (XLXSJGBXHDZB_JGBXLXHID, XLXSJGBXHDZB_BJDXLXHID, XLXSJGBXHDZB_DYDJID, XLXSJGBXHDZB_DZHDYDJID, XLXSJGBXHDZB_XXJGID, XLXSJGBXHDZB_ZXJMXX, XLXSJGBXHDZB_ZXJMSX, XLXSJGBXHDZB_YZZ)"
                + " values (:p0, :p1, ' ', ' ', ' ', 0, 0, 1.1)", "SQLTA", "SQLTB");
            string dxkc = "", xhjdkc = "";

            PriceDetailList.ExpandModelPoints(db, new SqlBuilder(db), "SQLTJ", "", "2", "测试员", "T_U1", ref dxkc, ref xhjdkc, "");

            // An empty second out string is what the test expects back after the expansion.
            Assert.Equal("", xhjdkc);
            DataRow[] rows = db.OpenDataSet("select XLXSJGBMX_XLXHID, XLXSJGBMX_SYXH, XLXSJGBMX_WSBJ, XLXSJGBMX_HSBJM from XLXSJGBMX where XLXSJGBMX_JGBID = 'SQLTJ' order by XLXSJGBMX_XH").Tables[0].Select();
            // There are still two rows, so the earlier row 2 was replaced rather than a third row
            // added.
            Assert.Equal(2, rows.Length);
            Assert.Equal("SQLTB", rows[1]["XLXSJGBMX_XLXHID"].ToString().Trim());
            Assert.Equal(1m, rows[1]["XLXSJGBMX_SYXH"]);
            // 113 × 1.1 = 124.3. This is the source row's HSBJM times the mapping's factor, where
            // the old row held 113.
            Assert.Equal(124.3m, (decimal)rows[1]["XLXSJGBMX_HSBJM"]);
        }
    }
}

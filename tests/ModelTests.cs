// Tests of the page model's entities through a real entity of the program (ApplicableProductUsage,
// module 100860021): its TableMap SQL loads, changes, saves and deletes a row of XLXSBJDYZZ2BSY1
// in the local PostgreSQL, and its query SQL lists it, narrowed by a query form's condition.
using System;
using System.Data;
using System.Linq;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    public class ModelTests : IDisposable
    {
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        /// <summary>
        /// Rows keyed ZT1 or ZT2 are removed before and after every test, so a failed run leaves
        /// nothing that alters the next test's inserts or lists.
        /// </summary>
        public ModelTests() => Clean();

        public void Dispose() => Clean();

        private void Clean() => db.ExecSQL("delete from XLXSBJDYZZ2BSY1 where XLXSBJDYZZ2BSY1_CPYT in ('ZT1', 'ZT2')");

        /// <summary>
        /// Only the key is filled, and LoadEntity reads the rest. A false result, meaning no row
        /// for that key, becomes null so tests can assert absence.
        /// </summary>
        private static ApplicableProductUsage Load(TDatabase db, string cpyt)
        {
            var e = new ApplicableProductUsage { ProductUsage = cpyt };
            return e.LoadEntity(db) ? e : null;
        }

        /// <summary>
        /// Runs the entity's list query and keeps the rows whose CPYT, once trimmed, equals the
        /// key. The trim lets a blank-padded stored value compare equal.
        /// </summary>
        private static DataRow[] Listed(ApplicableProductUsage e, TDatabase db, string cpyt) =>
            e.QueryDataSet(db).Tables[0].Rows.Cast<DataRow>()
                .Where(r => r["XLXSBJDYZZ2BSY1_CPYT"].ToString().Trim() == cpyt).ToArray();

        [Fact]
        public void EntityInsertsLoadsUpdatesKeyListsAndDeletesThroughItsTableMapSql()
        {
            var e = new ApplicableProductUsage
            {
                ProductUsage = "ZT1", Remark = "first", Maintainer = "tester",
                XLXSBJDYZZ2BSY1_WHRID = "T01", MaintainTime = "2026-01-02 03:04:05"
            };
            // One row is inserted. The other four properties go into the same row, and the load
            // below checks them.
            Assert.Equal(1, e.Insert(db));

            ApplicableProductUsage loaded = Load(db, "ZT1");
            Assert.NotNull(loaded);
            Assert.Equal("first", loaded.Remark);
            // The load fills OldProductUsage with the key it read. Without it, the key change
            // below could not find its row.
            Assert.Equal("ZT1", loaded.OldProductUsage);
            Assert.Equal("2026-01-02 03:04:05", loaded.MaintainTime);

            // The update's WHERE uses the loaded key (old_…), so the key itself can change.
            loaded.ProductUsage = "ZT2";
            loaded.Remark = "";
            Assert.Equal(1, loaded.Update(db));
            // ZT1 being gone while ZT2 loads shows the row was moved, not copied. The trimmed
            // empty Remark shows an empty text is written rather than left as "first".
            Assert.Null(Load(db, "ZT1"));
            Assert.Equal("", Load(db, "ZT2").Remark.Trim());
            Assert.Single(Listed(loaded, db, "ZT2"));

            // Delete removes the row now keyed ZT2. Both the entity load and the list query must
            // then lose it.
            Assert.Equal(1, loaded.Delete(db));
            Assert.Null(Load(db, "ZT2"));
            Assert.Empty(Listed(loaded, db, "ZT2"));
        }

        [Fact]
        public void ControlsRoundTripAndRequiredOrOverlongColumnsAreRefusedWithTheirTitle()
        {
            var form = new System.Web.UI.WebControls.Panel();
            var cpyt = new BraraRia.N_CONTROL.gtTextBox { ID = "cbxCPYT" };
            var bz = new BraraRia.N_CONTROL.gtTextBox { ID = "txtBZ" };
            form.Controls.Add(cpyt);
            form.Controls.Add(bz);

            var e = new ApplicableProductUsage { ProductUsage = "ZT1", Remark = "shown" };
            // The entity looks up cbxCPYT and txtBZ among the panel's controls and writes
            // ProductUsage and Remark into them.
            e.SetControlValues(form);
            Assert.Equal("ZT1", cpyt.Text);
            Assert.Equal("shown", bz.Text);

            cpyt.Text = "";
            // Each check first reads the box back with GetControlValues, so the entity holds the
            // text just typed before CheckData runs.
            e.GetControlValues(form);
            Assert.Equal("产品用途--不允许为空！", e.CheckData(form));
            cpyt.Text = "ZT123";
            e.GetControlValues(form);
            // ZT123 has five characters against the limit of 4 in the message. Each message starts
            // with the field's title.
            Assert.Equal("产品用途--长度不能超过4！", e.CheckData(form));
            cpyt.Text = "ZT1";
            e.GetControlValues(form);
            // An empty string means every rule passed.
            Assert.Equal("", e.CheckData(form));
        }

        [Fact]
        public void QueryConditionNarrowsTheListBeforeItsOrderBy()
        {
            new ApplicableProductUsage { ProductUsage = "ZT1", Remark = "a" }.Insert(db);
            new ApplicableProductUsage { ProductUsage = "ZT2", Remark = "b" }.Insert(db);
            var query = new TBaseNamedQuery();
            // Only CPYT gets a value. The valueless 型号 field must not narrow the list, or the
            // single ZT2 row expected below would be lost.
            query.AddFieldDefs("CPYT", "产品用途").Value = "ZT2";
            query.AddFieldDefs("XLXHID", "型号");

            var list = new ApplicableProductUsage();
            list.ApplyQueryConditions(query);

            // The condition must be placed before the ORDER BY, which stays the last clause,
            // trailing blank included.
            Assert.EndsWith("order by XLXSBJDYZZ2BSY1_CPYT ", list.EntityTable.QuerySelSql);
            DataTable rows = list.QueryDataSet(db).Tables[0];
            Assert.Single(rows.Rows);
            Assert.Equal("ZT2", rows.Rows[0]["XLXSBJDYZZ2BSY1_CPYT"].ToString().Trim());
        }
    }
}

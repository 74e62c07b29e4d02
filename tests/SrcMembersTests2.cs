// Tests of replacement rules of the external quotation import (CableExternalQuoteDetailList).
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Checks two static rewrite rules of CableExternalQuoteDetailList on DataSets built in memory,
    /// without touching a database.
    /// </summary>
    public class SrcMembersTests2
    {
        /// <summary>
        /// Builds one table with the given column filled from values, and blank OLD_XLXHID and
        /// OLD_XLGGID columns for the rules to write the originals into.
        /// </summary>
        private static DataSet Rows(string column, params string[] values)
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add();
            dt.Columns.Add(column);
            dt.Columns.Add("OLD_XLXHID");
            dt.Columns.Add("OLD_XLGGID");
            foreach (string v in values)
                dt.Rows.Add(v, "", "");
            return ds;
        }

        [Fact]
        public void ModelPrefixRuleReplacesOnlyIntoAQuotedModelAndKeepsTheOriginal()
        {
            DataSet ds = Rows("XLWBBJDMX_XLXHID", "ZR-YJV", "ZR-KVV", "YJV");
            CableExternalQuoteDetailList.TZXH_1(new List<string> { "ZC-YJV" }, ref ds);

            DataTable dt = ds.Tables[0];
            // Only ZR-YJV changes, because its swapped name ZC-YJV is in the list; the original
            // goes to OLD_XLXHID. ZR-KVV has no ZC-KVV in the list, and YJV has no prefix.
            Assert.Equal("ZC-YJV", dt.Rows[0]["XLWBBJDMX_XLXHID"]);
            Assert.Equal("ZR-YJV", dt.Rows[0]["OLD_XLXHID"]);
            Assert.Equal("ZR-KVV", dt.Rows[1]["XLWBBJDMX_XLXHID"]);
            Assert.Equal("YJV", dt.Rows[2]["XLWBBJDMX_XLXHID"]);
        }

        [Fact]
        public void SameCoreSpecMergesOnlyWhenAllSectionsAreEqual()
        {
            DataSet ds = Rows("XLWBBJDMX_XLGGID", "3×240+1×240", "3×240+1×120");
            CableExternalQuoteDetailList.TZGG_5(ref ds);

            // Both sections of 3×240+1×240 are 240, so the four cores merge into 4×240. The 120
            // section keeps the second spec as it is.
            Assert.Equal("4×240", ds.Tables[0].Rows[0]["XLWBBJDMX_XLGGID"]);
            Assert.Equal("3×240+1×120", ds.Tables[0].Rows[1]["XLWBBJDMX_XLGGID"]);
        }
    }
}

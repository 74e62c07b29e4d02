// Tests of the quotes' extra-information list (AttachmentBO.GetIFJXXList): the list is cut to the
// page asked for, and each row's extension columns reach the model's slots.
using System;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    public class Rt2Tests : IDisposable
    {
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public Rt2Tests()
        {
            Clean();
            // Ids that sort first, so the two rows head the list ordered by quote id.
            db.ExecSQL("insert into XLXSBJD (XLXSBJD_BJDID) values ('0000RT2A'), ('0000RT2B')");
            db.ExecSQL("insert into XLXSBJKZXX (XLXSBJKZXX_BJDID, XLXSBJKZXX_KZZF01, XLXSBJKZXX_KZSZ01) values "
                + "('0000RT2A', 'first', 1), ('0000RT2B', 'second', 2.5)");
        }

        public void Dispose() => Clean();

        private void Clean()
        {
            db.ExecSQL("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID like '0000RT2%'");
            db.ExecSQL("delete from XLXSBJD where XLXSBJD_BJDID like '0000RT2%'");
        }

        [Fact]
        public void TheSecondPageOfOneRowHoldsTheSecondQuoteWithItsExtraValues()
        {
            int total;
            var page = new AttachmentBO().GetIFJXXList(1, 1, out total);
            Assert.True(total >= 2);
            FJXXModel m = Assert.Single(page);
            Assert.Equal("0000RT2B", m.BJDID.Trim());
            Assert.Equal("second", m.ExtraText01.Trim());
            Assert.Equal(2.5, m.ExtraNumber01);
        }
    }
}

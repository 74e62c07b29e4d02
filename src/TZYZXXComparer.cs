/*
 * Two comparers for sorting lists: adjustment-factor records by a numeric sequence field and then
 * by id, and price-table records by id alone.
 */
using System.Collections.Generic;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class TZYZXXComparer : IComparer<AdjustFactorInfo>
    {
        public int Compare(AdjustFactorInfo x, AdjustFactorInfo y)
        {
            double fXSXHNumX = CMISproConvert.StrToFloat(x.XLXSTZYZ_XSXH, 0);
            double fXSXHNumY = CMISproConvert.StrToFloat(y.XLXSTZYZ_XSXH, 0);
            // Parsing to numbers makes "2" sort before "10", which a string comparison would
            // reverse; equal sequences fall back to comparing ids.
            return (fXSXHNumX == fXSXHNumY) ? x.XLXSTZYZ_YZID.CompareTo(y.XLXSTZYZ_YZID) : fXSXHNumX.CompareTo(fXSXHNumY);
        }
    }

    public class JGBIDComparer : IComparer<PriceTableRecord>
    {
        public int Compare(PriceTableRecord x, PriceTableRecord y)
        {
            return x.PriceTableId.CompareTo(y.PriceTableId);
        }
    }
}

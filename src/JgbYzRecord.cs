/*
 * Holds a pair of IDs, JgbId and YzId, as plain strings that start empty and change only through
 * their setters.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 结构报价单明细
    /// </summary>
    public class JgbYzRecord
    {
        private string _XLXSJGBYZ_JGBID = string.Empty;
        private string _XLXSJGBYZ_YZID = string.Empty;

        public string JgbId
        {
            get { return _XLXSJGBYZ_JGBID; }
            set { _XLXSJGBYZ_JGBID = value; }
        }

        public string YzId
        {
            get { return _XLXSJGBYZ_YZID; }
            set { _XLXSJGBYZ_YZID = value; }
        }
    }
}

/*
 * Holds one record as a flat set of string values and answers yes/no questions about some of them.
 * Every value sits in a private backing field that starts as an empty string. Each field is
 * exposed through a plain get/set property with no checks or conversion. The methods at the end
 * read those same fields. Most return true only when a field holds exactly "Y", while others test
 * whether a field is non-empty or holds particular codes such as "1" to "4". XSTZZDXJ builds on
 * XSZDXJ, sXSLJ turns the result of XSLJ back into a "Y"/"N" string, and no call order is needed
 * because each check reflects whatever was last assigned.
 */
using System;
using System.Timers;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// XLXSBJFL
    /// </summary>
    public class ComponentCategoryInfo
    {

        #region "字段名"
        /// <summary>
        /// Every backing field starts as string.Empty rather than null. A new instance can
        /// therefore go straight to the check methods below: each flag check returns false and each
        /// emptiness check reports the field as not set.
        /// </summary>
        private string _XLXSBJFL_BJFLID = string.Empty;
        private string _XLXSBJFL_BJFLMC = string.Empty;
        private string _XLXSBJFL_QYRQ = string.Empty;
        private string _XLXSBJFL_TYBZ = string.Empty;
        private string _XLXSBJFL_TYRQ = string.Empty;
        private string _XLXSBJFL_BZ = string.Empty;
        private string _XLXSBJFL_WHR = string.Empty;
        private string _XLXSBJFL_WHRID = string.Empty;
        private string _XLXSBJFL_WHSJ = string.Empty;
        private string _XLXSBJFL_XSQYIDS = string.Empty;
        private string _XLXSBJFL_JGBTJYSS = string.Empty;
        /// <summary>
        /// Read by MRCKCChecked, which treats exactly "Y" as on and every other value as off.
        /// </summary>
        private string _XLXSBJFL_MRCKC = string.Empty;
        private string _XLXSBJFL_JGBIDS = string.Empty;
        private string _XLXSBJFL_CPMLID = string.Empty;
        private string _XLXSBJFL_XSJGBJJ = string.Empty;
        private string _XLXSBJFL_XSJGBBJJCE = string.Empty;
        /// <summary>
        /// Read by XSJCL, which only tests whether this holds any text at all; the content of the
        /// code is not inspected.
        /// </summary>
        private string _XLXSBJFL_BJJCLLX = string.Empty;
        /// <summary>
        /// The only field tested against specific codes. XSLJ looks for "1", XSBJDHQLJ for "2", "3"
        /// or "4", and XSLJJCL for any non-empty value, so one value can make two of them true at
        /// once.
        /// </summary>
        private string _XLXSBJFL_LJJCLLX = string.Empty;
        private string _XLXSBJFL_TZCLHQ = string.Empty;
        private string _XLXSBJFL_TZWLHQ = string.Empty;
        private string _XLXSBJFL_TZJGBBJ = string.Empty;
        private string _XLXSBJFL_JGBBJZDWPID = string.Empty;
        private string _XLXSBJFL_TZBJBJBB = string.Empty;
        private string _XLXSBJFL_XSTZCPBJ = string.Empty;
        private string _XLXSBJFL_XSTZBJJE = string.Empty;
        private string _XLXSBJFL_SDJGBCLHQFW = string.Empty;
        private string _XLXSBJFL_BJDHQLY = string.Empty;
        private string _XLXSBJFL_BJCPFZJS = string.Empty;
        private string _XLXSBJFL_XHABJCSDP = string.Empty;
        private string _XLXSBJFL_JYF = string.Empty;
        private string _XLXSBJFL_YFWLID = string.Empty;
        private string _XLXSBJFL_BJHYF = string.Empty;
        private string _XLXSBJFL_MXBH = string.Empty;
        private string _XLXSBJFL_TBJCLID = string.Empty;
        private string _XLXSBJFL_LBJCLID = string.Empty;
        private string _XLXSBJFL_ZLGZCLS = string.Empty;
        private string _XLXSBJFL_BJDYBJTXS = string.Empty;
        private string _XLXSBJFL_BJQSTXS = string.Empty;
        private string _XLXSBJFL_XJDYBJTXS = string.Empty;
        private string _XLXSBJFL_CPBJMRXSWS = string.Empty;
        private string _XLXSBJFL_XTCPBJYZ = string.Empty;
        private string _XLXSBJFL_ZDXJGS = string.Empty;
        private string _XLXSBJFL_XSZDXJ = string.Empty;
        /// <summary>
        /// Feeds XSZDXJ directly and XSTZZDXJ indirectly; while it stays empty, XSTZZDXJ returns
        /// false whatever _XLXSBJFL_XSTZZDXJ holds.
        /// </summary>
        private string _XLXSBJFL_ZDXJJCLLX = string.Empty;
        private string _XLXSBJFL_JLRBJCP = string.Empty;
        private string _XLXSBJFL_JGBBJBM = string.Empty;
        private string _XLXSBJFL_JLBJDHQ = string.Empty;
        private string _XLXSBJFL_ABJDHQJSBJ = string.Empty;
        private string _XLXSBJFL_FJGBCPBJSBJ = string.Empty;
        private string _XLXSBJFL_XHGGYMHJS = string.Empty;
        private string _XLXSBJFL_XSXH = string.Empty;
        private string _XLXSBJFL_BJFLTZM = string.Empty;
        private string _XLXSBJFL_LJJCLPLTJFW = string.Empty;
        private string _XLXSBJFL_BABZFGDY = string.Empty;
        private string _XLXSBJFL_JMBGSYZID = string.Empty;
        private string _XLXSBJFL_TZQCPBJGS = string.Empty;
        private string _XLXSBJFL_XSYXJ = string.Empty;
        private string _XLXSBJFL_XSXLBZMS = string.Empty;
        private string _XLXSBJFL_TZBJDHQLJ = string.Empty;
        private string _XLXSBJFL_TZBJ = string.Empty;
        private string _XLXSBJFL_LRBJCPWPID = string.Empty;
        private string _XLXSBJFL_CPBJZDWPID = string.Empty;
        private string _XLXSBJFL_JGMBGRPID = string.Empty;
        private string _XLXSBJFL_ZDXJJCLXX = string.Empty;
        private string _XLXSBJFL_ZDXJJCLTXS = string.Empty;
        /// <summary>
        /// Read only for emptiness by XSBJLJJCL. It is a separate field from _XLXSBJFL_LJJCLLX, so
        /// checks on the two fields can disagree.
        /// </summary>
        private string _XLXSBJFL_BJLJJCLLX = string.Empty;
        private string _XLXSBJFL_XSYZ = string.Empty;
        /// <summary>
        /// Read by XSBHChecked, whose name differs from this field's suffix.
        /// </summary>
        private string _XLXSBJFL_XSFBH = string.Empty;
        private string _XLXSBJFL_XSCPBJXJ = string.Empty;
        private string _XLXSBJFL_XSYSCP = string.Empty;
        private string _XLXSBJFL_ZDXJQZBJDFL = string.Empty;
        private string _XLXSBJFL_TLJTZGXQTCL = string.Empty;
        private string _XLXSBJFL_BJDHQLJBM = string.Empty;
        private string _XLXSBJFL_BJBM = string.Empty;
        /// <summary>
        /// Read by two methods: XSTZZDXJChecked looks at this value alone, while XSTZZDXJ also
        /// requires _XLXSBJFL_ZDXJJCLLX to be non-empty.
        /// </summary>
        private string _XLXSBJFL_XSTZZDXJ = string.Empty;
        /// <summary>
        /// Read by XSJSJ, which only asks whether the field is non-empty.
        /// </summary>
        private string _XLXSBJFL_JSJGS = string.Empty;
        private string _XLXSBJFL_JJZJGBXH = string.Empty;
        private string _XLXSBJFL_YXJJCLLX = string.Empty;
        private string _XLXSBJFL_XSYLRYZID = string.Empty;
        private string _XLXSBJFL_XSYKJJGHJ = string.Empty;
        private string _XLXSBJFL_XSYKJJGLM = string.Empty;
        private string _XLXSBJFL_TZYLBL = string.Empty;
        private string _XLXSBJFL_JSJBM = string.Empty;
        private string _XLXSBJFL_JSJXSWS = string.Empty;
        private string _XLXSBJFL_JSJJCLLX = string.Empty;
        private string _XLXSBJFL_MYHSSX = string.Empty;
        private string _XLXSBJFL_BJJCLBJRQDWCP = string.Empty;
        private string _XLXSBJFL_LJJCLBJRQDWCP = string.Empty;
        private string _XLXSBJFL_ZDXJJCLBJRQDWCP = string.Empty;
        private string _XLXSBJFL_JMBGSBM = string.Empty;
        private string _XLXSBJFL_XSLSBJ = string.Empty;
        private string _XLXSBJFL_ST = string.Empty;
        #endregion
        #region "属性"
        /// <summary>
        /// Each property below follows the same pattern: the setter stores the value as given, with
        /// no trimming, case change or null check, and the getter returns it unchanged. The checks
        /// at the end compare with ordinal, case-sensitive Equals, so a stored "y" or " Y" counts
        /// as off.
        /// </summary>
        public string XLXSBJFL_BJFLID
        {
            set { this._XLXSBJFL_BJFLID = value; }
            get { return this._XLXSBJFL_BJFLID; }
        }
        public string XLXSBJFL_BJFLMC
        {
            set { this._XLXSBJFL_BJFLMC = value; }
            get { return this._XLXSBJFL_BJFLMC; }
        }
        public string XLXSBJFL_QYRQ
        {
            set { this._XLXSBJFL_QYRQ = value; }
            get { return this._XLXSBJFL_QYRQ; }
        }
        public string XLXSBJFL_TYBZ
        {
            set { this._XLXSBJFL_TYBZ = value; }
            get { return this._XLXSBJFL_TYBZ; }
        }
        public string XLXSBJFL_TYRQ
        {
            set { this._XLXSBJFL_TYRQ = value; }
            get { return this._XLXSBJFL_TYRQ; }
        }
        public string XLXSBJFL_BZ
        {
            set { this._XLXSBJFL_BZ = value; }
            get { return this._XLXSBJFL_BZ; }
        }
        public string XLXSBJFL_WHR
        {
            set { this._XLXSBJFL_WHR = value; }
            get { return this._XLXSBJFL_WHR; }
        }
        public string XLXSBJFL_WHRID
        {
            set { this._XLXSBJFL_WHRID = value; }
            get { return this._XLXSBJFL_WHRID; }
        }
        public string XLXSBJFL_WHSJ
        {
            set { this._XLXSBJFL_WHSJ = value; }
            get { return this._XLXSBJFL_WHSJ; }
        }
        public string XLXSBJFL_XSQYIDS
        {
            set { this._XLXSBJFL_XSQYIDS = value; }
            get { return this._XLXSBJFL_XSQYIDS; }
        }
        public string XLXSBJFL_JGBTJYSS
        {
            set { this._XLXSBJFL_JGBTJYSS = value; }
            get { return this._XLXSBJFL_JGBTJYSS; }
        }
        /// <summary>
        /// The flag methods read the fields through these properties with nothing cached, so
        /// whatever is assigned here is what MRCKCChecked sees on its next call.
        /// </summary>
        public string XLXSBJFL_MRCKC
        {
            set { this._XLXSBJFL_MRCKC = value; }
            get { return this._XLXSBJFL_MRCKC; }
        }
        public string XLXSBJFL_JGBIDS
        {
            set { this._XLXSBJFL_JGBIDS = value; }
            get { return this._XLXSBJFL_JGBIDS; }
        }
        public string XLXSBJFL_CPMLID
        {
            set { this._XLXSBJFL_CPMLID = value; }
            get { return this._XLXSBJFL_CPMLID; }
        }
        public string XLXSBJFL_XSJGBJJ
        {
            set { this._XLXSBJFL_XSJGBJJ = value; }
            get { return this._XLXSBJFL_XSJGBJJ; }
        }
        public string XLXSBJFL_XSJGBBJJCE
        {
            set { this._XLXSBJFL_XSJGBBJJCE = value; }
            get { return this._XLXSBJFL_XSJGBBJJCE; }
        }
        /// <summary>
        /// Assigning string.Empty here switches XSJCL to false; any other text, even a single
        /// space, switches it to true.
        /// </summary>
        public string XLXSBJFL_BJJCLLX
        {
            set { this._XLXSBJFL_BJJCLLX = value; }
            get { return this._XLXSBJFL_BJJCLLX; }
        }
        /// <summary>
        /// Changing this one value moves three checks at once. For example, "1" makes XSLJ and
        /// XSLJJCL true, "3" makes XSBJDHQLJ and XSLJJCL true, and "" makes all three false.
        /// </summary>
        public string XLXSBJFL_LJJCLLX
        {
            set { this._XLXSBJFL_LJJCLLX = value; }
            get { return this._XLXSBJFL_LJJCLLX; }
        }
        public string XLXSBJFL_TZCLHQ
        {
            set { this._XLXSBJFL_TZCLHQ = value; }
            get { return this._XLXSBJFL_TZCLHQ; }
        }
        public string XLXSBJFL_TZWLHQ
        {
            set { this._XLXSBJFL_TZWLHQ = value; }
            get { return this._XLXSBJFL_TZWLHQ; }
        }
        public string XLXSBJFL_TZJGBBJ
        {
            set { this._XLXSBJFL_TZJGBBJ = value; }
            get { return this._XLXSBJFL_TZJGBBJ; }
        }
        public string XLXSBJFL_JGBBJZDWPID
        {
            set { this._XLXSBJFL_JGBBJZDWPID = value; }
            get { return this._XLXSBJFL_JGBBJZDWPID; }
        }
        public string XLXSBJFL_TZBJBJBB
        {
            set { this._XLXSBJFL_TZBJBJBB = value; }
            get { return this._XLXSBJFL_TZBJBJBB; }
        }
        public string XLXSBJFL_XSTZCPBJ
        {
            set { this._XLXSBJFL_XSTZCPBJ = value; }
            get { return this._XLXSBJFL_XSTZCPBJ; }
        }
        public string XLXSBJFL_XSTZBJJE
        {
            set { this._XLXSBJFL_XSTZBJJE = value; }
            get { return this._XLXSBJFL_XSTZBJJE; }
        }
        public string XLXSBJFL_SDJGBCLHQFW
        {
            set { this._XLXSBJFL_SDJGBCLHQFW = value; }
            get { return this._XLXSBJFL_SDJGBCLHQFW; }
        }
        public string XLXSBJFL_BJDHQLY
        {
            set { this._XLXSBJFL_BJDHQLY = value; }
            get { return this._XLXSBJFL_BJDHQLY; }
        }
        public string XLXSBJFL_BJCPFZJS
        {
            set { this._XLXSBJFL_BJCPFZJS = value; }
            get { return this._XLXSBJFL_BJCPFZJS; }
        }
        public string XLXSBJFL_XHABJCSDP
        {
            set { this._XLXSBJFL_XHABJCSDP = value; }
            get { return this._XLXSBJFL_XHABJCSDP; }
        }
        public string XLXSBJFL_JYF
        {
            set { this._XLXSBJFL_JYF = value; }
            get { return this._XLXSBJFL_JYF; }
        }
        public string XLXSBJFL_YFWLID
        {
            set { this._XLXSBJFL_YFWLID = value; }
            get { return this._XLXSBJFL_YFWLID; }
        }
        public string XLXSBJFL_BJHYF
        {
            set { this._XLXSBJFL_BJHYF = value; }
            get { return this._XLXSBJFL_BJHYF; }
        }
        public string XLXSBJFL_MXBH
        {
            set { this._XLXSBJFL_MXBH = value; }
            get { return this._XLXSBJFL_MXBH; }
        }
        public string XLXSBJFL_TBJCLID
        {
            set { this._XLXSBJFL_TBJCLID = value; }
            get { return this._XLXSBJFL_TBJCLID; }
        }
        public string XLXSBJFL_LBJCLID
        {
            set { this._XLXSBJFL_LBJCLID = value; }
            get { return this._XLXSBJFL_LBJCLID; }
        }
        public string XLXSBJFL_ZLGZCLS
        {
            set { this._XLXSBJFL_ZLGZCLS = value; }
            get { return this._XLXSBJFL_ZLGZCLS; }
        }
        public string XLXSBJFL_BJDYBJTXS
        {
            set { this._XLXSBJFL_BJDYBJTXS = value; }
            get { return this._XLXSBJFL_BJDYBJTXS; }
        }
        public string XLXSBJFL_BJQSTXS
        {
            set { this._XLXSBJFL_BJQSTXS = value; }
            get { return this._XLXSBJFL_BJQSTXS; }
        }
        public string XLXSBJFL_XJDYBJTXS
        {
            set { this._XLXSBJFL_XJDYBJTXS = value; }
            get { return this._XLXSBJFL_XJDYBJTXS; }
        }
        public string XLXSBJFL_CPBJMRXSWS
        {
            set { this._XLXSBJFL_CPBJMRXSWS = value; }
            get { return this._XLXSBJFL_CPBJMRXSWS; }
        }
        public string XLXSBJFL_XTCPBJYZ
        {
            set { this._XLXSBJFL_XTCPBJYZ = value; }
            get { return this._XLXSBJFL_XTCPBJYZ; }
        }
        public string XLXSBJFL_ZDXJGS
        {
            set { this._XLXSBJFL_ZDXJGS = value; }
            get { return this._XLXSBJFL_ZDXJGS; }
        }
        public string XLXSBJFL_XSZDXJ
        {
            set { this._XLXSBJFL_XSZDXJ = value; }
            get { return this._XLXSBJFL_XSZDXJ; }
        }
        /// <summary>
        /// Controls XSZDXJ and, through it, XSTZZDXJ; setting it to string.Empty turns both off.
        /// </summary>
        public string XLXSBJFL_ZDXJJCLLX
        {
            set { this._XLXSBJFL_ZDXJJCLLX = value; }
            get { return this._XLXSBJFL_ZDXJJCLLX; }
        }
        public string XLXSBJFL_JLRBJCP
        {
            set { this._XLXSBJFL_JLRBJCP = value; }
            get { return this._XLXSBJFL_JLRBJCP; }
        }
        public string XLXSBJFL_JGBBJBM
        {
            set { this._XLXSBJFL_JGBBJBM = value; }
            get { return this._XLXSBJFL_JGBBJBM; }
        }
        public string XLXSBJFL_JLBJDHQ
        {
            set { this._XLXSBJFL_JLBJDHQ = value; }
            get { return this._XLXSBJFL_JLBJDHQ; }
        }
        public string XLXSBJFL_ABJDHQJSBJ
        {
            set { this._XLXSBJFL_ABJDHQJSBJ = value; }
            get { return this._XLXSBJFL_ABJDHQJSBJ; }
        }
        public string XLXSBJFL_FJGBCPBJSBJ
        {
            set { this._XLXSBJFL_FJGBCPBJSBJ = value; }
            get { return this._XLXSBJFL_FJGBCPBJSBJ; }
        }
        public string XLXSBJFL_XHGGYMHJS
        {
            set { this._XLXSBJFL_XHGGYMHJS = value; }
            get { return this._XLXSBJFL_XHGGYMHJS; }
        }
        public string XLXSBJFL_XSXH
        {
            set { this._XLXSBJFL_XSXH = value; }
            get { return this._XLXSBJFL_XSXH; }
        }
        public string XLXSBJFL_BJFLTZM
        {
            set { this._XLXSBJFL_BJFLTZM = value; }
            get { return this._XLXSBJFL_BJFLTZM; }
        }
        public string XLXSBJFL_LJJCLPLTJFW
        {
            set { this._XLXSBJFL_LJJCLPLTJFW = value; }
            get { return this._XLXSBJFL_LJJCLPLTJFW; }
        }
        public string XLXSBJFL_BABZFGDY
        {
            set { this._XLXSBJFL_BABZFGDY = value; }
            get { return this._XLXSBJFL_BABZFGDY; }
        }
        public string XLXSBJFL_JMBGSYZID
        {
            set { this._XLXSBJFL_JMBGSYZID = value; }
            get { return this._XLXSBJFL_JMBGSYZID; }
        }
        public string XLXSBJFL_TZQCPBJGS
        {
            set { this._XLXSBJFL_TZQCPBJGS = value; }
            get { return this._XLXSBJFL_TZQCPBJGS; }
        }
        public string XLXSBJFL_XSYXJ
        {
            set { this._XLXSBJFL_XSYXJ = value; }
            get { return this._XLXSBJFL_XSYXJ; }
        }
        /// <summary>
        /// Read by the XSXLBZMS method, the one "Y" flag check whose name carries no Checked
        /// suffix.
        /// </summary>
        public string XLXSBJFL_XSXLBZMS
        {
            set { this._XLXSBJFL_XSXLBZMS = value; }
            get { return this._XLXSBJFL_XSXLBZMS; }
        }
        public string XLXSBJFL_TZBJDHQLJ
        {
            set { this._XLXSBJFL_TZBJDHQLJ = value; }
            get { return this._XLXSBJFL_TZBJDHQLJ; }
        }
        public string XLXSBJFL_TZBJ
        {
            set { this._XLXSBJFL_TZBJ = value; }
            get { return this._XLXSBJFL_TZBJ; }
        }
        public string XLXSBJFL_LRBJCPWPID
        {
            set { this._XLXSBJFL_LRBJCPWPID = value; }
            get { return this._XLXSBJFL_LRBJCPWPID; }
        }
        public string XLXSBJFL_CPBJZDWPID
        {
            set { this._XLXSBJFL_CPBJZDWPID = value; }
            get { return this._XLXSBJFL_CPBJZDWPID; }
        }
        public string XLXSBJFL_JGMBGRPID
        {
            set { this._XLXSBJFL_JGMBGRPID = value; }
            get { return this._XLXSBJFL_JGMBGRPID; }
        }
        public string XLXSBJFL_ZDXJJCLXX
        {
            set { this._XLXSBJFL_ZDXJJCLXX = value; }
            get { return this._XLXSBJFL_ZDXJJCLXX; }
        }
        public string XLXSBJFL_ZDXJJCLTXS
        {
            set { this._XLXSBJFL_ZDXJJCLTXS = value; }
            get { return this._XLXSBJFL_ZDXJJCLTXS; }
        }
        /// <summary>
        /// Distinct from XLXSBJFL_LJJCLLX; only XSBJLJJCL reads this value, and only for emptiness.
        /// </summary>
        public string XLXSBJFL_BJLJJCLLX
        {
            set { this._XLXSBJFL_BJLJJCLLX = value; }
            get { return this._XLXSBJFL_BJLJJCLLX; }
        }
        public string XLXSBJFL_XSYZ
        {
            set { this._XLXSBJFL_XSYZ = value; }
            get { return this._XLXSBJFL_XSYZ; }
        }
        /// <summary>
        /// The value behind XSBHChecked, compared with "Y".
        /// </summary>
        public string XLXSBJFL_XSFBH
        {
            set { this._XLXSBJFL_XSFBH = value; }
            get { return this._XLXSBJFL_XSFBH; }
        }
        public string XLXSBJFL_XSCPBJXJ
        {
            set { this._XLXSBJFL_XSCPBJXJ = value; }
            get { return this._XLXSBJFL_XSCPBJXJ; }
        }
        public string XLXSBJFL_XSYSCP
        {
            set { this._XLXSBJFL_XSYSCP = value; }
            get { return this._XLXSBJFL_XSYSCP; }
        }
        public string XLXSBJFL_ZDXJQZBJDFL
        {
            set { this._XLXSBJFL_ZDXJQZBJDFL = value; }
            get { return this._XLXSBJFL_ZDXJQZBJDFL; }
        }
        public string XLXSBJFL_TLJTZGXQTCL
        {
            set { this._XLXSBJFL_TLJTZGXQTCL = value; }
            get { return this._XLXSBJFL_TLJTZGXQTCL; }
        }
        public string XLXSBJFL_BJDHQLJBM
        {
            set { this._XLXSBJFL_BJDHQLJBM = value; }
            get { return this._XLXSBJFL_BJDHQLJBM; }
        }
        public string XLXSBJFL_BJBM
        {
            set { this._XLXSBJFL_BJBM = value; }
            get { return this._XLXSBJFL_BJBM; }
        }
        /// <summary>
        /// Holds the raw flag. XSTZZDXJChecked reads only this value, while XSTZZDXJ also needs
        /// XLXSBJFL_ZDXJJCLLX to be set.
        /// </summary>
        public string XLXSBJFL_XSTZZDXJ
        {
            set { this._XLXSBJFL_XSTZZDXJ = value; }
            get { return this._XLXSBJFL_XSTZZDXJ; }
        }
        /// <summary>
        /// Any non-empty text here makes XSJSJ return true.
        /// </summary>
        public string XLXSBJFL_JSJGS
        {
            set { this._XLXSBJFL_JSJGS = value; }
            get { return this._XLXSBJFL_JSJGS; }
        }
        public string XLXSBJFL_JJZJGBXH
        {
            set { this._XLXSBJFL_JJZJGBXH = value; }
            get { return this._XLXSBJFL_JJZJGBXH; }
        }
        public string XLXSBJFL_YXJJCLLX
        {
            set { this._XLXSBJFL_YXJJCLLX = value; }
            get { return this._XLXSBJFL_YXJJCLLX; }
        }
        public string XLXSBJFL_XSYLRYZID
        {
            set { this._XLXSBJFL_XSYLRYZID = value; }
            get { return this._XLXSBJFL_XSYLRYZID; }
        }
        public string XLXSBJFL_XSYKJJGHJ
        {
            set { this._XLXSBJFL_XSYKJJGHJ = value; }
            get { return this._XLXSBJFL_XSYKJJGHJ; }
        }
        public string XLXSBJFL_XSYKJJGLM
        {
            set { this._XLXSBJFL_XSYKJJGLM = value; }
            get { return this._XLXSBJFL_XSYKJJGLM; }
        }
        public string XLXSBJFL_TZYLBL
        {
            set { this._XLXSBJFL_TZYLBL = value; }
            get { return this._XLXSBJFL_TZYLBL; }
        }
        public string XLXSBJFL_JSJBM
        {
            set { this._XLXSBJFL_JSJBM = value; }
            get { return this._XLXSBJFL_JSJBM; }
        }
        public string XLXSBJFL_JSJXSWS
        {
            set { this._XLXSBJFL_JSJXSWS = value; }
            get { return this._XLXSBJFL_JSJXSWS; }
        }
        public string XLXSBJFL_JSJJCLLX
        {
            set { this._XLXSBJFL_JSJJCLLX = value; }
            get { return this._XLXSBJFL_JSJJCLLX; }
        }
        public string XLXSBJFL_MYHSSX
        {
            set { this._XLXSBJFL_MYHSSX = value; }
            get { return this._XLXSBJFL_MYHSSX; }
        }
        public string XLXSBJFL_BJJCLBJRQDWCP
        {
            set { this._XLXSBJFL_BJJCLBJRQDWCP = value; }
            get { return this._XLXSBJFL_BJJCLBJRQDWCP; }
        }
        public string XLXSBJFL_LJJCLBJRQDWCP
        {
            set { this._XLXSBJFL_LJJCLBJRQDWCP = value; }
            get { return this._XLXSBJFL_LJJCLBJRQDWCP; }
        }
        public string XLXSBJFL_ZDXJJCLBJRQDWCP
        {
            set { this._XLXSBJFL_ZDXJJCLBJRQDWCP = value; }
            get { return this._XLXSBJFL_ZDXJJCLBJRQDWCP; }
        }
        public string XLXSBJFL_JMBGSBM
        {
            set { this._XLXSBJFL_JMBGSBM = value; }
            get { return this._XLXSBJFL_JMBGSBM; }
        }
        public string XLXSBJFL_XSLSBJ
        {
            set { this._XLXSBJFL_XSLSBJ = value; }
            get { return this._XLXSBJFL_XSLSBJ; }
        }
        /// <summary>
        /// Last of the pass-through properties; it stores and returns the value untouched, like the
        /// rest.
        /// </summary>
        public string XLXSBJFL_ST
        {
            set { this._XLXSBJFL_ST = value; }
            get { return this._XLXSBJFL_ST; }
        }
        #endregion

        #region "选中控件"
        /// <summary>
        /// Returns true only when the field is exactly "Y" under ordinal, case-sensitive
        /// comparison; "y", "Yes", "N" and the initial empty string all give false. If null was
        /// assigned through the setter, Equals is called on null and a NullReferenceException is
        /// thrown, so callers keep these values as strings. The Checked methods that follow apply
        /// the same test to other fields.
        /// </summary>
        public bool XSXLBZMS()
        {
            if (XLXSBJFL_XSXLBZMS.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same "Y" test on XLXSBJFL_JJZJGBXH: "Y" gives true, while "N" or "" gives false.
        /// </summary>
        public bool JJZJGBXHChecked()
        {
            if (XLXSBJFL_JJZJGBXH.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Looks only at the stored flag. Unlike the XSTZZDXJ method, it returns true for "Y" even
        /// when XLXSBJFL_ZDXJJCLLX is empty.
        /// </summary>
        public bool XSTZZDXJChecked()
        {
            if (XLXSBJFL_XSTZZDXJ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_TLJTZGXQTCL.
        /// </summary>
        public bool TLJTZGXQTCLChecked()
        {
            if (XLXSBJFL_TLJTZGXQTCL.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSYSCP.
        /// </summary>
        public bool XSYSCPChecked()
        {
            if (XLXSBJFL_XSYSCP.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Tests XLXSBJFL_XSFBH; no field in this class carries the name XSBH.
        /// </summary>
        public bool XSBHChecked()
        {
            if (XLXSBJFL_XSFBH.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSCPBJXJ.
        /// </summary>
        public bool XSCPBJXJChecked()
        {
            if (XLXSBJFL_XSCPBJXJ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSYZ.
        /// </summary>
        public bool XSYZChecked()
        {
            if (XLXSBJFL_XSYZ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSYXJ.
        /// </summary>
        public bool XSYXJChecked()
        {
            if (XLXSBJFL_XSYXJ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_BABZFGDY.
        /// </summary>
        public bool BABZFGDYChecked()
        {
            if (XLXSBJFL_BABZFGDY.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XHGGYMHJS.
        /// </summary>
        public bool XHGGYMHJSChecked()
        {
            if (XLXSBJFL_XHGGYMHJS.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_JLBJDHQ.
        /// </summary>
        public bool JLBJDHQChecked()
        {
            if (XLXSBJFL_JLBJDHQ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_JLRBJCP.
        /// </summary>
        public bool JLRBJCPChecked()
        {
            if (XLXSBJFL_JLRBJCP.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Tests the XLXSBJFL_XSZDXJ flag field. The XSZDXJ method below is a different check: it
        /// asks whether XLXSBJFL_ZDXJJCLLX is non-empty.
        /// </summary>
        public bool XSZDXJChecked()
        {
            if (XLXSBJFL_XSZDXJ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XTCPBJYZ.
        /// </summary>
        public bool XTCPBJYZChecked()
        {
            if (XLXSBJFL_XTCPBJYZ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_MRCKC.
        /// </summary>
        public bool MRCKCChecked()
        {
            if (XLXSBJFL_MRCKC.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSJGBJJ.
        /// </summary>
        public bool XSJGBJJChecked()
        {
            if (XLXSBJFL_XSJGBJJ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSJGBBJJCE.
        /// </summary>
        public bool XSJGBBJJCEChecked()
        {
            if (XLXSBJFL_XSJGBBJJCE.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_TZCLHQ.
        /// </summary>
        public bool TZCLHQChecked()
        {
            if (XLXSBJFL_TZCLHQ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_TZWLHQ.
        /// </summary>
        public bool TZWLHQChecked()
        {
            if (XLXSBJFL_TZWLHQ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSTZCPBJ.
        /// </summary>
        public bool XSTZCPBJChecked()
        {
            if (XLXSBJFL_XSTZCPBJ.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_XSTZBJJE.
        /// </summary>
        public bool XSTZBJJEChecked()
        {
            if (XLXSBJFL_XSTZBJJE.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// Same exact "Y" test on XLXSBJFL_SDJGBCLHQFW; this is the last of the "Y" flag checks.
        /// </summary>
        public bool SDJGBCLHQFWChecked()
        {
            if (XLXSBJFL_SDJGBCLHQFW.Equals("Y"))
                return true;
            else return false;
        }
        /// <summary>
        /// An emptiness test rather than a flag test: it returns true for any non-empty value,
        /// including "0", "N" or a single space, and false only for string.Empty.
        /// </summary>
        public bool XSBJLJJCL()
        {
            if (XLXSBJFL_BJLJJCLLX.Equals(""))
                return false;
            else return true;
        }
        /// <summary>
        /// True for exactly "2", "3" or "4"; "1", "5", "" and "02" give false. The three Equals
        /// calls run left to right and stop at the first match, so "3" is compared twice before
        /// returning true.
        /// </summary>
        public bool XSBJDHQLJ()
        {
            if (XLXSBJFL_LJJCLLX.Equals("2") || XLXSBJFL_LJJCLLX.Equals("3") || XLXSBJFL_LJJCLLX.Equals("4"))
                return true;
            else return false;
        }
        /// <summary>
        /// True only for "1", which is outside the set XSBJDHQLJ accepts, so XSLJ and XSBJDHQLJ are
        /// never both true for the same value.
        /// </summary>
        public bool XSLJ()
        {
            if (XLXSBJFL_LJJCLLX.Equals("1"))
                return true;
            else return false;
        }
        /// <summary>
        /// The broadest test on the same field. For "1" it agrees with XSLJ, and for "2" to "4"
        /// with XSBJDHQLJ. For any other non-empty value such as "5", it is the only one of the
        /// three to return true.
        /// </summary>
        public bool XSLJJCL()
        {
            if (XLXSBJFL_LJJCLLX.Equals(""))
                return false;
            else return true;
        }
        /// <summary>
        /// True whenever XLXSBJFL_BJJCLLX holds any text; the value itself is not checked against
        /// any code list.
        /// </summary>
        public bool XSJCL()
        {
            if (XLXSBJFL_BJJCLLX.Equals(""))
                return false;
            else return true;
        }
        /// <summary>
        /// Checks XLXSBJFL_ZDXJJCLLX for text, not the XLXSBJFL_XSZDXJ flag that XSZDXJChecked
        /// reads.
        /// </summary>
        public bool XSZDXJ()
        {
            if (XLXSBJFL_ZDXJJCLLX.Equals(""))
                return false;
            else return true;
        }
        /// <summary>
        /// True only when both conditions hold: XSZDXJ reports XLXSBJFL_ZDXJJCLLX as non-empty, and
        /// XLXSBJFL_XSTZZDXJ is exactly "Y". The || short-circuits, so with an empty
        /// XLXSBJFL_ZDXJJCLLX the flag is never read. For example, ZDXJJCLLX "2" with flag "Y"
        /// gives true, while ZDXJJCLLX "" with flag "Y" gives false.
        /// </summary>
        public bool XSTZZDXJ()
        {
            if (!XSZDXJ() || !XLXSBJFL_XSTZZDXJ.Equals("Y"))
                return false;
            else return true;
        }
        /// <summary>
        /// True when XLXSBJFL_JSJGS holds any text, whatever that text is.
        /// </summary>
        public bool XSJSJ()
        {
            if (XLXSBJFL_JSJGS.Equals(""))
                return false;
            else return true;
        }
        /// <summary>
        /// String form of XSLJ: it returns "Y" only when XLXSBJFL_LJJCLLX is "1", and "N" for every
        /// other value, including "" and "2". The output uses the same "Y" convention that the flag
        /// checks above test for.
        /// </summary>
        public string sXSLJ()
        {
            if (XSLJ())
                return "Y";
            else return "N";
        }
        #endregion


    }
}

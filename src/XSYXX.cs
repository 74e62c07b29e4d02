/*
 * Plain holder for salesperson details; the five strings start as null, and nothing checks them.
 */
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销售员信息：按客户带出的销售员、助记码、联系方式、公司部门；BGBZ为Y时表示找到了负责的销售员
    /// </summary>
    public class XSYXX
    {
        public string BGBZ { get; set; }
        public string TXY { get; set; }
        public string XSYZJM { get; set; }
        public string LXFS { get; set; }
        public string XSYGSBM { get; set; }
    }
}

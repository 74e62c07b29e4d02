/*
 * Plain data holder for one price-adjustment factor: four string properties and one double
 * property, each a direct get/set over its own backing field with no validation or conversion.
 */
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调价因子类
    /// </summary>
    public class AdjustmentEntry
    {
        /// <summary>
        /// Every string field starts as an empty string rather than null, so a new instance can be
        /// read and compared without null checks until a caller assigns null through a setter.
        /// </summary>
        private string _GYFLBM = string.Empty;

        /// <summary>
        /// 公用方法编码
        /// </summary>
        public string ProcessCategoryCode
        {
            get
            {
                return _GYFLBM;
            }
            set
            {
                _GYFLBM = value;
            }
        }

        private string _TZLX = string.Empty;

        /// <summary>
        /// 调价因子类型
        /// </summary>
        public string AdjustmentType
        {
            get
            {
                return _TZLX;
            }
            set
            {
                _TZLX = value;
            }
        }

        private string _TZ = string.Empty;

        /// <summary>
        /// 调价因子
        /// </summary>
        public string Adjustment
        {
            get
            {
                return _TZ;
            }
            set
            {
                _TZ = value;
            }
        }

        private string _XHBBH = string.Empty;

        /// <summary>
        /// 型号标编号
        /// </summary>
        public string ModelVersionCode
        {
            get
            {
                return _XHBBH;
            }
            set
            {
                _XHBBH = value;
            }
        }

        /// <summary>
        /// The numeric value starts at zero, so an instance whose value was never set reads as 0.
        /// </summary>
        private double _YZZ = 0.00;

        /// <summary>
        /// 因子值
        /// </summary>
        public double FactorValue
        {
            get
            {
                return _YZZ;
            }
            set
            {
                _YZZ = value;
            }
        }
    }
}

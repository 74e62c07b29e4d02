/*
 * Plain data holder describing one data-set column as a numeric range: its name, its position in
 * the set, a minimum and a maximum, and a flag for a column that could not be read as a range.
 * Each property is a simple get/set over a private field, with defaults of empty string, 0, 0.0
 * and false. The class does no parsing or checking of its own; callers fill in and interpret the
 * values.
 */
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.ADO;

using BraraRia.N_MODEL.Page;
using System.Data.Common;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.UI;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;

using System.Web.Script.Serialization;

namespace BraraRia.CableSalesQuote
{
    public class WeightIntervalColumn
    {
        /// <summary>
        /// 字段名称
        /// </summary>
        private string columnName = string.Empty;
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        /// <summary>
        /// 字段在数据集中排序号
        /// </summary>
        private int columnIndex = 0;
        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        /// <summary>
        /// 此字段下的最小value.
        /// </summary>
        private double minValue = 0.0;
        /// <summary>
        /// Both bounds start at 0.0, so a column whose bounds were never set reads as the range 0
        /// to 0.
        /// </summary>
        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        /// <summary>
        /// 此字段下的最大Value.
        /// </summary>
        private double maxValue = 0.0;
        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// 是否无法被解析成范围.
        /// </summary>
        private bool isUnparsed = false;
        /// <summary>
        /// This flag is independent of MinValue and MaxValue; setting it leaves the bounds at
        /// whatever they already hold.
        /// </summary>
        public bool IsUnparsed
        {
            get { return isUnparsed; }
            set { isUnparsed = value; }
        }

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public WeightIntervalColumn()
        {

        }
        #endregion
    }
}

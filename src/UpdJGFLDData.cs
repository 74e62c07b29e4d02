/*
 * Plain result holder pairing a success flag with message text for the caller.
 */
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 更新价格表价格浮动返回数据
    /// </summary>
    public class UpdJGFLDData
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}

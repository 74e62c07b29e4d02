/*
 * Declares a named query whose only code is a constructor that registers field definitions through
 * the inherited AddFieldDefs, each a short code with a Chinese caption, in a fixed order.
 */
using System.Data.SqlClient;
using System.Web;
using System.IO.Compression;



using Newtonsoft.Json;

using BraraRia.N_MODEL.Page;

using Newtonsoft.Json.Linq;
using System.Dynamic;


namespace BraraRia.CableSalesQuote
{
    public class PriceDetailListQuery : TBaseNamedQuery
    {
        #region 构造函数
        public PriceDetailListQuery()
        {
            // This is the only field given a third argument, false; every other field uses the
            // two-argument call.
            this.AddFieldDefs("MXBH", "分类", false);
            this.AddFieldDefs("JGBID", "价格表");
            this.AddFieldDefs("XLXHID", "型号");
            // Its caption marks it as the exact-match variant of XLXHID, as XLGGIDJQPP is for
            // XLGGID.
            this.AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            this.AddFieldDefs("DTCLID", "导体材料");
            this.AddFieldDefs("XLGGID", "规格");

            this.AddFieldDefs("XLGGIDJQPP", "规格精确匹配");

            this.AddFieldDefs("ST", "标准");
            this.AddFieldDefs("DYDJ", "电压等级");
            this.AddFieldDefs("JGCZBID2", "结构尺重表号");
            this.AddFieldDefs("JGCZBID", "结构尺重表编码");
            this.AddFieldDefs("JGCZBBBID", "结构尺重表版本号");
            this.AddFieldDefs("JGHC", "价格核查");
            this.AddFieldDefs("LZYZ", "零值因子");

            this.AddFieldDefs("WCLQD", "无材料清单");
            this.AddFieldDefs("WGCP", "外购产品");
            this.AddFieldDefs("XLCP", "线缆产品");

            this.AddFieldDefs("WJGBYS1", "无价格表因素1");

        }


        #endregion
    }

}

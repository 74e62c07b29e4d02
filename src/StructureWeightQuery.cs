/*
 * Registers the codes and captions of the fields this named query exposes, all in the constructor
 * through the inherited AddFieldDefs call.
 */
using BraraRia.N_PUBLIC2;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Model;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价体结构尺重的清单查询的返回列信息 数据容器
    /// </summary>
    public class StructureWeightQuery : TBaseNamedQuery
    {
        /// <summary>
        /// Each call pairs a field code with its caption, giving sixteen definitions in call order.
        /// </summary>
        public StructureWeightQuery()
            : base()
        {
            this.AddFieldDefs("JGCZBID", "结构尺重表编码");
            this.AddFieldDefs("JGCZBBBID", "结构尺重表版本号");
            this.AddFieldDefs("JGCZBID2", "结构尺重表号");
            this.AddFieldDefs("CPMLID", "产品目录");
            this.AddFieldDefs("XLXHID", "型号");
            // By their captions, XLXHIDJQPP and XLGGIDJQPP are exact-match variants of the model
            // and specification fields just before them.
            this.AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            this.AddFieldDefs("XLGGID", "规格");
            this.AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            this.AddFieldDefs("ST", "标准");
            this.AddFieldDefs("BZMC", "标准名称");
            this.AddFieldDefs("DYDJ", "电压等级");
            this.AddFieldDefs("PXFS", "排序方式");
            this.AddFieldDefs("XSBJCLWL", "显示报价材料物料");
            this.AddFieldDefs("FJDDZB", "非加点对照表");
            this.AddFieldDefs("JCXFDZBZ", "仅查询非定制标准");
            this.AddFieldDefs("GYFLSSGC", "工艺分类所属工厂");
        }
    }
}

/*
 * Declares the filter set for searching quote records and two entity classes mapped to the XLXSBJD
 * table in DBERP. BidInquiryQuery registers each filter in its constructor as a key and a display
 * caption. The two entity classes hold no members of their own: they carry only the table-mapping
 * attribute and inherit their behavior from EntityManager.
 */
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class BidInquiryQuery : TBaseNamedQuery
    {
        public BidInquiryQuery()
        {
            // Only the first two fields pass a third argument of false; every later field uses the
            // two-argument form.
            AddFieldDefs("CXDX", "查询对象", false);
            AddFieldDefs("BJFLID", "报价分类", false);
            AddFieldDefs("STATE", "流程状态");
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
            AddFieldDefs("SQRGH", "申请人");
            AddFieldDefs("FKZT", "反馈状态");
            AddFieldDefs("FKRQS", "反馈日期始");
            AddFieldDefs("FKRQZ", "反馈日期止");
            AddFieldDefs("ZB", "中标");
            AddFieldDefs("BJDID", "报价单号");
            AddFieldDefs("BJDIDJQPP", "报价单号精确匹配");
            AddFieldDefs("XSDW", "销售单位");
            AddFieldDefs("XSQY", "销售区域");
            AddFieldDefs("XSBM", "销售部门");
            AddFieldDefs("TXY", "销售员");
            AddFieldDefs("KH", "客户");
            AddFieldDefs("KHLXR", "客户联系人");
            AddFieldDefs("XM", "项目");
            AddFieldDefs("FKQX", "付款期限");
            AddFieldDefs("BJZJES", "报价总金额始");
            AddFieldDefs("BJZJEZ", "报价总金额止");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            AddFieldDefs("XLBZID", "标准");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("BJCP", "报价产品");
            AddFieldDefs("CPYT", "产品用途");
            AddFieldDefs("CPML", "产品目录");
            AddFieldDefs("PXFS", "排序方式");
            AddFieldDefs("BJSLS", "报价数量>=");
            AddFieldDefs("BJSLZ", "报价数量<=");
            AddFieldDefs("DZSC", "定制生产");
            AddFieldDefs("DCBJCXSY", "多次报价查询所有");
            // Adds forty fields, a start and an end bound for each of twenty factors.
            // i.ToString("00") zero-pads the number, so i=1 gives the keys TJYZ01S and TJYZ01Z and
            // i=20 gives TJYZ20S and TJYZ20Z.
            for (int i = 1; i <= 20; i++)
            {
                string sNum = i.ToString("00");
                AddFieldDefs("TJYZ" + sNum + "S", "调价因子" + sNum + "值始");
                AddFieldDefs("TJYZ" + sNum + "Z", "调价因子" + sNum + "值止");
            }
        }
    }

    /// <summary>
    /// Maps the same table and Umid as the next class. It also sets QuerySelSql to an empty string,
    /// which is the only difference between the two attributes.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false, QuerySelSql = "")]
    public class BidTotalAmountEntity : EntityManager
    {
    }

    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class BidMaterialFetchEntity : EntityManager
    {
    }
}

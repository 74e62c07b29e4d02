/*
 * Named query whose constructor registers five fields in a fixed order, each as a column name with
 * its display title.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
  public class PriceCategoryQuery : TBaseNamedQuery
  {
    public PriceCategoryQuery()
    {
      AddFieldDefs("FLID", "分类", false);
      AddFieldDefs("CPMLID", "产品目录");
      AddFieldDefs("SYCCJ", "所依出厂价");
      AddFieldDefs("CKRQ", "参考日期");
      AddFieldDefs("PXFS", "排序方式");
    }
  }
}

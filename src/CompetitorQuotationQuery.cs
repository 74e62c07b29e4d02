/*
 * Registers six query fields, each with an identifier and a display caption, through the base
 * class's AddFieldDefs as soon as the query is constructed.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
  // 竞品报价
  public class CompetitorQuotationQuery : TBaseNamedQuery
  {
    public CompetitorQuotationQuery()
      : base()
    {
      base.AddFieldDefs("KH", "KH", false);
      base.AddFieldDefs("XM", "项目", false);
      base.AddFieldDefs("BJRQS", "报价日期始", false);
      base.AddFieldDefs("BJRQZ", "报价日期止", false);
      base.AddFieldDefs("BJDHS", "报价单号", false);
      base.AddFieldDefs("ZBBJDID", "竞品报价单", false);

    }
  }
}

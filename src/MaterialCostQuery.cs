/*
 * Registers six field codes with their display labels as the named fields of this query object.
 * The constructor does all of its work.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
   public class MaterialCostQuery : TBaseNamedQuery
   {
      public MaterialCostQuery()
      {
         AddFieldDefs("XSFBJYY", "显示负表价原因");
         AddFieldDefs("ZSBJZC", "展示表价组成");
         AddFieldDefs("ZSJJZC", "展示基价组成");
         AddFieldDefs("ISJGE", "是否是JGE价格表");
         AddFieldDefs("XSCLCB", "显示材料成本");
         AddFieldDefs("GYBZ", "显示工艺备注");
      }
   }
}

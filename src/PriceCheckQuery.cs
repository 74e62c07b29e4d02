/*
 * Defines a named query over TBaseNamedQuery whose constructor registers eight field names, each
 * paired with a display title, in the order listed. Beyond these definitions, made once per
 * instance, the code adds no logic.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Data;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Proxy;


//--路径名用命名空间
namespace BraraRia.CableSalesQuote
{
      /// <summary>
      /// Summary description for PriceCheckQuery
      /// 必须和数据库中的字段匹配
      /// </summary>
    public class PriceCheckQuery : TBaseNamedQuery
      {
          public PriceCheckQuery()
              : base()
          {      
              AddFieldDefs("CJBH", "查价编号");
              AddFieldDefs("GH","工号");
              AddFieldDefs("CJRQS", "查价日期始");
              AddFieldDefs("CJRQZ", "查价日期止");
              AddFieldDefs("ZT", "状态");
              AddFieldDefs("SSQY", "所属企业");
              AddFieldDefs("CJHY", "查价会员");
              AddFieldDefs("DRBZ", "导入标志");
          }

      }
}

/*
 * Defines a named-query entity with one field, CLQDTX, titled as a reminder about uncovered
 * material lists.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Util; 



namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 快速检索实体
    /// </summary>
    public class TZYZBJ_M : TBaseNamedQuery
    {
        public TZYZBJ_M()
        {
             
            AddFieldDefs("CLQDTX", "调价表未涵盖已有材料清单提醒");

      
          
          
        }
    }
}

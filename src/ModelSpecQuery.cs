/*
 * Declares a named query whose constructor registers five query fields, each paired with a Chinese
 * display title, through AddFieldDefs.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class ModelSpecQuery : TBaseNamedQuery
    {
        public ModelSpecQuery()
        {
            //---增加查询字段及中文标题定义---//
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("ST", "标准");
            AddFieldDefs("DYDJ", "电压等级");
            AddFieldDefs("PS", "派生");
        }
    }    
}

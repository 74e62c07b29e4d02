/*
 * Declares a named query whose constructor registers field definitions, each a code and a label.
 * Going by the labels, the fields cover the collided and colliding quotation numbers, the workflow
 * state, and filters such as year, quote date range, customer, project, salesperson and sort
 * order.
 */
using System.Data.SqlClient;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
namespace BraraRia.CableSalesQuote
{
    public class CollisionQuery:TBaseNamedQuery
    {
        public CollisionQuery() : base()
        {
            // Only ZDLX and BZBJDH pass false as a third argument; every other field uses the base
            // method's default for that parameter.
            AddFieldDefs("ZDLX", "撞单类型", false);
            AddFieldDefs("ZDYY", "撞单种类(不显示)"); 
            AddFieldDefs("BZBJDH", "报价单号(被撞)", false); 
            AddFieldDefs("SFYXXG", "报价单号(被撞)是否允许修改");
            AddFieldDefs("ZCBJDH", "报价单号(撞出)");
            AddFieldDefs("STATE", "流程状态");

            AddFieldDefs("ND", "年度");
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
            AddFieldDefs("KH", "客户");
            AddFieldDefs("KHLXR", "客户联系人");
            AddFieldDefs("KHDH", "客户电话");
            AddFieldDefs("XM", "项目");
            AddFieldDefs("TXY", "销售员");
            AddFieldDefs("BAXMKH", "备案项目客户");
            AddFieldDefs("BACKRQ", "备案参考日期");
            AddFieldDefs("BAXMTXY", "备案项目销售员");
            AddFieldDefs("BJFL", "报价分类");
            AddFieldDefs("BJY", "不校验");
            AddFieldDefs("PCXTBJD", "排除相同报价单");
            AddFieldDefs("BJRQDX", "报价日期倒序");
            AddFieldDefs("PXYXJ", "排序优先级");
            AddFieldDefs("YFK", "已反馈"); 

        }
    }
}

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// PriceTableSelectEntity 的摘要说明
    /// </summary>
    [TableMap( DB = "DBERP",//数据库名称
               DbTableName = "XLXSJGB",//表名
               Umid=100860018, //Umid
               IsWorkFlow = false, //是否启用工作流
               IsAttach = false, //是否启用附件存储
               UseWhr=false,    //不需要考虑保存权限
               QuerySelSql = "")] //为完整显示做的硬性过滤,该属性对任何情况KeyWordQuery均有效
    public class PriceTableSelectEntity:EntityManager
    {
    }
}

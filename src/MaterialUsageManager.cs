using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Services;
using System.Data.SqlClient;

using BraraRia.N_MISPROAS.Pub;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销售报价系统-》线缆报价系统———》《按型号查看报价资料表》主方法类定义
    /// </summary>
    [TableMap(Umid = 100860122, DB = "DBERP", DbTableName = "XLXSBJYLZDMX", IsWorkFlow = false, UseWhr = false)]
    public class MaterialUsageManager : EntityManager
    {


        #region 结尾

        #endregion
    }
}

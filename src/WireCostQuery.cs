/*
 * Named query whose constructor registers nine filter fields with TBaseNamedQuery. They are the
 * structure table code and its version, model, specification, standard, voltage level, a
 * tax-inclusive price flag, a flag to show product material cost, and the sort mode.
 */
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.ADO;
using BraraRia.N_MODEL.ModelBase;
// ASP.NET 2008-01-11 增加以下引用
using System.Data.SqlClient;
using System.Web.Security;

using BraraRia.N_MODEL.Page;
using System.Data.Common;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.UI;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class WireCostQuery : TBaseNamedQuery
    {
        #region 构造函数

        public WireCostQuery()
        {
            #region AddFieldDefs

            // Only this first field passes false as the third argument; the other eight use the
            // base default.
            AddFieldDefs("JGCZBID", "结构尺重表编码", false);
            AddFieldDefs("JGCZBBBID", "结构尺重表版本号");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("ST", "标准");
            AddFieldDefs("DYDJ", "电压等级");
            AddFieldDefs("HSJGBZ", "含税价格标志");
            AddFieldDefs("XSWLCB", "显示线缆产品物料成本");
            AddFieldDefs("PXFS", "排序方式");
            #endregion;
        }
        #endregion;
    }
}

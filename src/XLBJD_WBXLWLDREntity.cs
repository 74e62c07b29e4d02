using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.SystemParam;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆报价单-外包线缆委料单导入的实体类
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDML",Umid = 100860073, UseWhr = false,IsWorkFlow = false)]
    public class XLBJD_WBXLWLDREntity: EntityManager
    {
    }
}

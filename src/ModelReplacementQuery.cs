/*
 * Named query whose constructor registers two filter fields with TBaseNamedQuery: the model before
 * replacement (THQXH) and the model after replacement (THHXH). Both pass false as the third
 * argument.
 */
using System.Web;
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.ADO;

using BraraRia.N_MODEL.Page;
using System.Data.Common;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.UI;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class ModelReplacementQuery : TBaseNamedQuery
    {
        #region 构造函数

        public ModelReplacementQuery()
        {
            #region AddFieldDefs

            AddFieldDefs("THQXH", "替换前型号", false);

            AddFieldDefs("THHXH", "替换后型号", false);
            #endregion;
        }
        #endregion;
    }
}

/*
 * Reports whether a quote category has at least one of ten fixed total or calculated columns
 * flagged hidden, by querying the column settings table in the ERP database.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Linq;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region 自定义方法
        /// <summary>
        /// 判断是否隐藏计算栏位
        /// </summary>
        private Boolean IsCategoryHidden(String sBJFLID)
        {
            Boolean bResult = false;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            // A null flag counts as 'N', so only rows explicitly set to 'Y' match.
            sql.Add(" select 1 from XLXSBJFLJSLM where XLXSBJFLJSLM_BJFLID = :pBJFLID and isnull(XLXSBJFLJSLM_YCBZ,'N') = 'Y' ");
            sql.Add(" and (XLXSBJFLJSLM_LMID = 'lblZDXJZJE' or  XLXSBJFLJSLM_LMID = 'lblZDXJJCL' or XLXSBJFLJSLM_LMID = 'lblLJZJE' ");
            sql.Add(" or XLXSBJFLJSLM_LMID = 'lblLJJCL' or XLXSBJFLJSLM_LMID = 'lblJJZJE' or XLXSBJFLJSLM_LMID = 'lblBJJCL' ");
            sql.Add(" or XLXSBJFLJSLM_LMID = 'lblBJZJE' or XLXSBJFLJSLM_LMID = 'lblBJLJJCL' or XLXSBJFLJSLM_LMID = 'lblJSJZJE' or XLXSBJFLJSLM_LMID = 'lblJSJJCL')");
            // The category id is bound as the pBJFLID parameter rather than written into the SQL
            // text.
            sql.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = db.OpenDataSet(sql);

            // A single matching row is enough, so this returns true when any one of the listed
            // columns is hidden, not only when all are.
            if (ds.Tables[0].Rows.Count > 0)
            {
                bResult = true;
            }
            return bResult;
            
        }
        #endregion
    }
}

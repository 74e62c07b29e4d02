/*
 * Runs a price adjustment for one price list and sales detail, tracking progress in the XLXSJGB
 * status column. AsyncDoJGBTJ first claims a waiting row, then, in one DBERP transaction, applies
 * either a direct adjustment or a cost recalculation, expands sub-detail points when indexed
 * detail rows exist, and optionally propagates to related sales items. On commit the row gets a
 * success status and finish time; on any exception the work is rolled back and the row gets a
 * failure status.
 */
using System;
using System.Collections.Generic;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_MISPROAS.Web;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using static BraraRia.CableSalesQuote.Mac;
using BraraRia.N_MISPRO.Caching;

namespace BraraRia.CableSalesQuote
{
    public class XSJGBTJService : ServiceBase
    {
        #region 异步调价
        /// <summary>
        /// Returns nothing, so callers learn the outcome only from the XLXSJGB status and time
        /// columns.
        /// </summary>
        [AjaxMethod]
        public static void AsyncDoJGBTJ(PriceListSubmitArgs objJGB)
        {
            LogicContext currLc = LogicContext.Current;
            CMISproSession currSes = CMISproSessionManager.GetCurrentSession();
            TDatabase dbPub = TContextDatabases.GetDatabase("DBERP");
            // One builder is reused for every statement, so each use starts with Clear to drop
            // earlier text and parameters.
            SqlBuilder tsql = new SqlBuilder(dbPub);
            tsql.Clear();
            tsql.Add("update XLXSJGB set XLXSJGB_TJZT='J',");
            tsql.Add("       XLXSJGB_TJKSSJ=:pTJKSSJ");
            tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
            tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
            // Only a row whose status is 'W' is claimed; a null status becomes ' ' and does not
            // match, so a row already past 'W' is left unchanged here.
            tsql.Add("   and isnull(XLXSJGB_TJZT,' ')='W'");
            tsql.ParamByName("pMXBH").Value = objJGB.DetailNo;
            tsql.ParamByName("pJGBID").Value = objJGB.JGBID;
            tsql.ParamByName("pTJKSSJ").Value = MISproUtils.GetServerTime();
            // Runs before BeginTrans, so a later rollback does not undo the in-progress marker or
            // its start time.
            dbPub.ExecSQL(tsql);

            bool bResult = true;
            try
            {
                // All adjustment work below shares this transaction and is committed or rolled
                // back as one.
                dbPub.BeginTrans();
                string wblogmsg = "";
                // Only "D" selects the direct adjustment; any other source, such as "C", takes the
                // cost branch, and a null source throws here and ends in the failure path.
                if (objJGB.AdjustSource.Equals("D"))
                {
                    //调价
                    MaterialMarketPriceList.SaveOrderDetail(dbPub, objJGB.DetailNo, objJGB.JGBID, false, objJGB.DecimalPlaces, objJGB.SettlementRatioMode,
                        currSes.UserId, currSes.UserName, objJGB.BatchNo);
                }
                else
                {
                    // Picks the DoCLCB overload that also takes the calc table and version ids.
                    if (objJGB.UpdateByCalcTable)
                        MaterialMarketPriceList.DoCLCB(dbPub, objJGB.DetailNo, objJGB.JGBID, currSes.UserId, currSes.UserName,
                            objJGB.CalcTableId, objJGB.CalcTableVersionId, objJGB.DecimalPlaces, objJGB.SettlementRatioMode, objJGB.BatchNo);
                    else
                        MaterialMarketPriceList.DoCLCB(dbPub, objJGB.DetailNo, objJGB.JGBID, currSes.UserId, currSes.UserName,
                            objJGB.DecimalPlaces, objJGB.SettlementRatioMode, objJGB.BatchNo);
                }
                //含下属明细信息
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format(@"select 1 from XLXSJGBMX where XLXSJGBMX_SYXH<>0 and XLXSJGBMX_JGBID={0}", long.Parse(objJGB.JGBID))))
                {
                    // Reached only when detail rows with non-zero XLXSJGBMX_SYXH exist for this
                    // list; JGBID must parse as a long in that query or the run fails. The call
                    // may append to wblogmsg and also receives the shared tsql builder.
                    PriceDetailList.ExpandModelPointsWithMessage(dbPub, tsql, objJGB.JGBID, objJGB.SettlementRatioMode, objJGB.DecimalPlaces.ToString(), currSes.UserName, currSes.UserId, ref wblogmsg, objJGB.ReferenceCode);
                }
                // Propagation needs both the flag and a non-null map; each key is a related detail
                // number whose value is passed through to TryUpdateCostPrices.
                if (objJGB.bNeedTB && objJGB.RelatedPriceLists != null)
                {
                    foreach (string sMXBH in objJGB.RelatedPriceLists.Keys)
                    {
                        MaterialMarketPriceList.TryUpdateCostPrices(dbPub, objJGB.DetailNo, sMXBH, objJGB.RelatedPriceLists[sMXBH], objJGB.DecimalPlaces, objJGB.SettlementRatioMode, currSes.UserId, currSes.UserName, objJGB.BatchNo);
                    }
                }
                // Commit precedes the trace, so expansion messages are logged only for a committed
                // run.
                dbPub.CommitTrans();
                if (!wblogmsg.Equals(""))
                {
                    string sblog = "同步完成！" + wblogmsg;
                    MacLog.TraceFormat(string.Format("价格表{0}：{1}", objJGB.JGBID, sblog));
                }
            }
            catch (Exception NE)
            {
                // Any exception above, including parse or null failures, is traced with the list
                // id before the rollback.
                bResult = false;
                MacLog.TraceFormat(string.Format("价格表{0}调价_异常：{1}", objJGB.JGBID, NE.Message));
                dbPub.RollbackTrans();
            }
            finally
            {
                // Runs after commit or rollback; the success update also stamps the finish time,
                // the failure update sets no time, and neither filters on the current status.
                if (bResult)
                {
                    tsql.Clear();
                    tsql.Add("update XLXSJGB set XLXSJGB_TJZT='S',");
                    tsql.Add("       XLXSJGB_TJWCSJ=:pTJWCSJ");
                    tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
                    tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
                    tsql.ParamByName("pMXBH").Value = objJGB.DetailNo;
                    tsql.ParamByName("pJGBID").Value = objJGB.JGBID;
                    tsql.ParamByName("pTJWCSJ").Value = MISproUtils.GetServerTime();
                    dbPub.ExecSQL(tsql);
                }
                else
                {
                    tsql.Clear();
                    tsql.Add("update XLXSJGB set XLXSJGB_TJZT='F'");
                    tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
                    tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
                    tsql.ParamByName("pMXBH").Value = objJGB.DetailNo;
                    tsql.ParamByName("pJGBID").Value = objJGB.JGBID;
                    dbPub.ExecSQL(tsql);
                }
            }

            // Tells the cache layer XLXSJGB changed, after the status update, whatever the
            // outcome.
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
        }
        #endregion
    }

    /// <summary>
    /// Request values for AsyncDoJGBTJ; DetailNo and JGBID together identify the XLXSJGB row whose
    /// status is tracked.
    /// </summary>
    public class PriceListSubmitArgs
    {
        private string _JGBID;
        /// <summary>价格表ID</summary>
        public string JGBID
        {
            get { return _JGBID; }
            set { _JGBID = value; }
        }

        private string _DetailNo;
        /// <summary>销售明细号</summary>
        public string DetailNo
        {
            get { return _DetailNo; }
            set { _DetailNo = value; }
        }

        private string _AdjustSource;
        /// <summary>调价来源：C-成本；D-调价</summary>
        public string AdjustSource
        {
            get { return _AdjustSource; }
            set { _AdjustSource = value; }
        }

        /// <summary>
        /// Passed as an int to the adjustment calls and in string form to the detail expansion.
        /// </summary>
        private int _DecimalPlaces;
        /// <summary>（根据价格表调价时）有效小数位数</summary>
        public int DecimalPlaces
        {
            get { return _DecimalPlaces; }
            set { _DecimalPlaces = value; }
        }

        private string _CalcTableId;
        /// <summary>（根据计成表成本需要递归更新时）计成表ID</summary>
        public string CalcTableId
        {
            get { return _CalcTableId; }
            set { _CalcTableId = value; }
        }

        private string _CalcTableVersionId;
        /// <summary>（根据计成表成本需要递归更新时）计成表版本ID</summary>
        public string CalcTableVersionId
        {
            get { return _CalcTableVersionId; }
            set { _CalcTableVersionId = value; }
        }

        private string _SettlementRatioMode;
        /// <summary>（根据计成表成本需要递归更新时）计算比例方式</summary>
        public string SettlementRatioMode
        {
            get { return _SettlementRatioMode; }
            set { _SettlementRatioMode = value; }
        }

        /// <summary>
        /// Null by default, which skips propagation even when bNeedTB is true.
        /// </summary>
        private Dictionary<string, string> _RelatedPriceLists = null;
        /// <summary>（更新车间成本）需要递归更新的关联其他销售项</summary>
        public Dictionary<string, string> RelatedPriceLists
        {
            get { return _RelatedPriceLists; }
            set { _RelatedPriceLists = value; }
        }

        private bool _UpdateByCalcTable = false;
        /// <summary>（根据计成表成本需要递归更新时）计成表成本只在当前工艺段找，否则找所有工艺段</summary>
        public bool UpdateByCalcTable
        {
            get { return _UpdateByCalcTable; }
            set { _UpdateByCalcTable = value; }
        }

        private bool _bNeedTB = false;
        /// <summary>是否对当前调价的关联销售号递归调价</summary>
        public bool bNeedTB
        {
            get { return _bNeedTB; }
            set { _bNeedTB = value; }
        }

        /// <summary>
        /// Read only by the detail expansion step.
        /// </summary>
        private string _ReferenceCode;
        public string ReferenceCode
        {
            get { return _ReferenceCode; }
            set { _ReferenceCode = value; }
        }

        /// <summary>
        /// Passed to every adjustment and propagation call.
        /// </summary>
        private string _BatchNo;
        public string BatchNo
        {
            get { return _BatchNo; }
            set { _BatchNo = value; }
        }
    }
}

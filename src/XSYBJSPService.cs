/*
 * Serves the sales-quote approval screens as static Ajax endpoints. Each endpoint creates a new
 * BidReportService, hands it the request arguments and turns what it returns into client-side info
 * objects. The list methods build a paged InfoList, and each row carries its own edit and delete
 * permissions. Record methods go through SetModel, then a control state, then Save or Delete. The
 * five workflow actions rebuild a model from the workflow id and instance number before acting. No
 * state is shared between calls: every method builds its service from scratch, and the named-query
 * list runs its own SQL against the DBERP database.
 */
using System;
using System.Web;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPROAS.Web;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Every endpoint here creates its own BidReportService, so nothing set on one call (model,
    /// control state, state message) carries over to the next.
    /// </summary>
    public class XSYBJSPService : ServiceBase
    {
        /// <summary>
        /// 分页查询按权限状态可修改
        /// </summary>
        /// <param name="iNUM">页长</param>
        /// <param name="iRec">页码</param>
        /// <param name="BJRQS">始</param>
        /// <param name="BJRQZ">止</param>
        /// <param name="BJZJES">始</param>
        /// <param name="BJZJEZ">止</param>
        /// <param name="KH">客户</param>
        /// <param name="XM">楼盘</param>
        /// <param name="BJDID">报价单</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPInfo> GetWXSYBJSPList(int iNUM, int iRec, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID)
        {
            // This overload is for callers that don't need the applicant filter. It forwards every
            // argument unchanged and passes null for SQR.
            return GetWXSYBJSPList(iNUM, iRec, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, null);
        }

        /// <summary>
        /// 分页查询按权限状态可修改
        /// </summary>
        /// <param name="iNUM">页长</param>
        /// <param name="iRec">页码</param>
        /// <param name="BJRQS">始</param>
        /// <param name="BJRQZ">止</param>
        /// <param name="BJZJES">始</param>
        /// <param name="BJZJEZ">止</param>
        /// <param name="KH">客户</param>
        /// <param name="XM">楼盘</param>
        /// <param name="BJDID">报价单</param>
        /// <param name="SQR">制单人（编辑或删除时传入，其他为null）</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPInfo> GetWXSYBJSPList(int iNUM, int iRec, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, string SQR)
        {
            // The client sends a page number counting from 1, and the service is called with it
            // counting from 0. For example, a request for page 1 reaches BO.GetWXSYBJSPList as 0.
            iRec--;
            InfoList<XSYBJSPInfo> lstRecords = new InfoList<XSYBJSPInfo>();
            BidReportService BO = new BidReportService();
            //数据库查询结果
            int iTotalRecords;
            // The query returns only the models for this page and reports the full match count
            // through iTotalRecords. SQR is passed last, after the out parameter, which differs
            // from the order of this method's own parameters.
            List<XSYBJSPModel> moList = BO.GetWXSYBJSPList(iRec, iNUM, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, out iTotalRecords,SQR);
            Mac.MacLog.TraceFormat("GetWXSYBJSPList-after");
            //总条数
            lstRecords.TotalInfos = iTotalRecords;
            // Insert permission is asked of the service once for the whole list. Dispatch and
            // deliver are set to true here regardless of the rows returned.
            lstRecords.CanInsert = BO.CanInsert();
            lstRecords.CanDispatch = true;
            lstRecords.CanDeliver = true;
            //如果可见数量不足所有数量返回
            if (iRec >= iTotalRecords)
            {
                // The list is returned with its total and flags but no rows when the zero-based
                // index is not below the total. For example, with iTotalRecords = 0 and page 1
                // (index 0), the check 0 >= 0 holds and the client gets an empty page.
                return lstRecords;
            }
            Mac.MacLog.TraceFormat(" foreach (XSYBJSPModel MO in moList)-begin");
            // Edit and delete rights are worked out per model, so rows on the same page can carry
            // different flags. The trace calls before and after the loop bracket the time spent
            // building the rows.
            foreach (XSYBJSPModel MO in moList)
            {
                XSYBJSPInfo viewInfo = new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
                lstRecords.Infos.Add(viewInfo);
            }
            Mac.MacLog.TraceFormat(" foreach (XSYBJSPModel MO in moList)-after");
            return lstRecords;
        }


        /// <summary>
        /// 分页查询按权限状态可修改
        /// </summary>
        /// <param name="iNUM">页长</param>
        /// <param name="iRec">页码</param>
        /// <param name="BJRQS">始</param>
        /// <param name="BJRQZ">止</param>
        /// <param name="BJZJES">始</param>
        /// <param name="BJZJEZ">止</param>
        /// <param name="KH">客户</param>
        /// <param name="XM">楼盘</param>
        /// <param name="BJDID">报价单</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPInfo> GetHXSYBJSPList(int iNUM, int iRec, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID)
        {
            // Same forwarding pattern as the W list: SQR defaults to null and the other arguments
            // pass through unchanged.
            return GetHXSYBJSPList(iNUM, iRec, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, null);
        }

        /// <summary>
        /// 分页查询按权限状态可修改
        /// </summary>
        /// <param name="iNUM">页长</param>
        /// <param name="iRec">页码</param>
        /// <param name="BJRQS">始</param>
        /// <param name="BJRQZ">止</param>
        /// <param name="BJZJES">始</param>
        /// <param name="BJZJEZ">止</param>
        /// <param name="KH">客户</param>
        /// <param name="XM">楼盘</param>
        /// <param name="BJDID">报价单</param>
        /// <param name="SQR">申请人(在制单，通过 调用)</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPInfo> GetHXSYBJSPList(int iNUM, int iRec, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, string SQR)
        {
            // Converts the 1-based page number to the 0-based index the service query takes, as in
            // the W variant.
            iRec--;
            InfoList<XSYBJSPInfo> lstRecords = new InfoList<XSYBJSPInfo>();
            BidReportService BO = new BidReportService();
            //数据库查询结果
            int iTotalRecords;
            // Differs from the W variant only in calling GetHXSYBJSPList on the service. Totals,
            // flags, the early return and the row building are identical, but this variant writes
            // no trace lines.
            List<XSYBJSPModel> moList = BO.GetHXSYBJSPList(iRec, iNUM, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, out iTotalRecords,SQR);
            //总条数
            lstRecords.TotalInfos = iTotalRecords;
            lstRecords.CanInsert = BO.CanInsert();
            lstRecords.CanDispatch = true;
            lstRecords.CanDeliver = true;
            //如果可见数量不足所有数量返回
            if (iRec >= iTotalRecords)
            {
                // Returns totals and flags with no rows when the zero-based index is not below
                // iTotalRecords.
                return lstRecords;
            }

            // Each row is wrapped with CanEdit and CanDelete evaluated against that row's model.
            foreach (XSYBJSPModel MO in moList)
            {
                XSYBJSPInfo viewInfo = new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
                lstRecords.Infos.Add(viewInfo);
            }
            return lstRecords;
        }


        /// <summary>
        /// 分页查询按权限状态可修改
        /// </summary>
        /// <param name="iNUM">页长</param>
        /// <param name="iRec">页码</param>
        /// <param name="BJRQS">始</param>
        /// <param name="BJRQZ">止</param>
        /// <param name="BJZJES">始</param>
        /// <param name="BJZJEZ">止</param>
        /// <param name="KH">客户</param>
        /// <param name="XM">楼盘</param>
        /// <param name="BJDID">报价单</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPInfo> GetAXSYBJSPList(int iNUM, int iRec, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID)
        {
            // Same null-SQR forwarding as the W and H list overloads.
            return GetAXSYBJSPList(iNUM, iRec, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, null);
        }

        /// <summary>
        /// 分页查询按权限状态可修改
        /// </summary>
        /// <param name="iNUM">页长</param>
        /// <param name="iRec">页码</param>
        /// <param name="BJRQS">始</param>
        /// <param name="BJRQZ">止</param>
        /// <param name="BJZJES">始</param>
        /// <param name="BJZJEZ">止</param>
        /// <param name="KH">客户</param>
        /// <param name="XM">楼盘</param>
        /// <param name="BJDID">报价单</param>
        /// <param name="SQR">申请人(在制单，通过 调用)</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPInfo> GetAXSYBJSPList(int iNUM, int iRec, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, string SQR)
        {
            // The 1-based page number becomes a 0-based index before the query, as in the other
            // list methods.
            iRec--;
            InfoList<XSYBJSPInfo> lstRecords = new InfoList<XSYBJSPInfo>();
            BidReportService BO = new BidReportService();
            //数据库查询结果
            int iTotalRecords;
            // Only the service call differs from the W and H variants (GetAXSYBJSPList). Paging,
            // flags and per-row permissions are built the same way.
            List<XSYBJSPModel> moList = BO.GetAXSYBJSPList(iRec, iNUM, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, out iTotalRecords, SQR);
            //总条数
            lstRecords.TotalInfos = iTotalRecords;
            lstRecords.CanInsert = BO.CanInsert();
            lstRecords.CanDispatch = true;
            lstRecords.CanDeliver = true;
            //如果可见数量不足所有数量返回
            if (iRec >= iTotalRecords)
            {
                // Returns totals and flags with no rows when the zero-based index is not below
                // iTotalRecords.
                return lstRecords;
            }

            foreach (XSYBJSPModel MO in moList)
            {
                XSYBJSPInfo viewInfo = new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
                lstRecords.Infos.Add(viewInfo);
            }
            return lstRecords;
        }

        /// <summary>
        /// 分页查询按权限状态可修改
        /// </summary>
        /// <param name="iNUM">页长</param>
        /// <param name="iRec">页码</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPInfo> GetXSYBJSPListByFA(int iNUM, int iRec, string sNQNAME)
        {
            // The module id here is resolved at run time through GetNetMdIdOfRefMdId. The
            // named-query methods further down use a fixed literal instead.
            int sMODULECODE = GetNetMdIdOfRefMdId();

            iRec--;
            InfoList<XSYBJSPInfo> lstRecords = new InfoList<XSYBJSPInfo>();
            BidReportService BO = new BidReportService();
            //数据库查询结果
            int iTotalRecords;
            // Filters by a saved named query (sNQNAME) under the class name "XSYBJSQList", not by
            // the explicit date, amount, customer and project arguments the other list methods
            // take. The page index and total work as in those methods.
            List<XSYBJSPModel> moList = BO.GetXSYBJSPListByFA(iRec, iNUM, sMODULECODE, sNQNAME,"XSYBJSQList", out iTotalRecords);
            //总条数
            lstRecords.TotalInfos = iTotalRecords;
            lstRecords.CanInsert = BO.CanInsert();
            lstRecords.CanDispatch = true;
            lstRecords.CanDeliver = true;
            //如果可见数量不足所有数量返回
            if (iRec >= iTotalRecords)
            {
                // Same empty-page return as the other list methods, when the zero-based index is
                // not below the total.
                return lstRecords;
            }

            foreach (XSYBJSPModel MO in moList)
            {
                XSYBJSPInfo viewInfo = new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
                lstRecords.Infos.Add(viewInfo);
            }
            return lstRecords;
        }

        /// <summary>
        /// 制单用
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static XSYBJSPInfo OnNewRecorder()
        {
            // Asks the service for a blank model to start a new document.
            BidReportService BO = new BidReportService();
            XSYBJSPModel MO = BO.OnNewRecorder();
            // A null model from the service is passed to the client as null. Otherwise the model
            // is wrapped with its own edit and delete flags.
            if (MO != null)
            {
                return new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
            }
            else
                return null;


        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static XSYBJSPInfo InsertRecord(XSYBJSPInfo info)
        {
            // This empty info is replaced below by one built from the saved model, so only the
            // replacement reaches the client.
            XSYBJSPInfo insertInfo = new XSYBJSPInfo();
            BidReportService BO = new BidReportService();
            // The client's info is loaded into the service before the control state is set and
            // Save is called.
            BO.SetModel(info);
            // Setting the control state before Save is the only thing in this method that differs
            // from UpdateRecord, which sets Edit at the same point.
            BO.ControlState = TControlState.Add;
            BO.Save();
            // The model is read back from the service after Save rather than reusing the client's
            // info. Any values the service filled in during the save therefore reach the client.
            // The cast assumes GetModel yields an XSYBJSPModel.
            XSYBJSPModel MO = (XSYBJSPModel)BO.GetModel();
            insertInfo = new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
            // The outcome of the save is reported through the state and message copied from the
            // service, not through an exception or the return type.
            insertInfo.StateMessage.State = BO.StateMessage.State;
            insertInfo.StateMessage.Message = BO.StateMessage.Message;
            return insertInfo;
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static XSYBJSPInfo UpdateRecord(XSYBJSPInfo info)
        {
            XSYBJSPInfo updateInfo = new XSYBJSPInfo();
            BidReportService BO = new BidReportService();
            BO.SetModel(info);
            // Same sequence as InsertRecord (SetModel, control state, Save, read back), with the
            // state set to Edit.
            BO.ControlState = TControlState.Edit;
            BO.Save();
            XSYBJSPModel MO = (XSYBJSPModel)BO.GetModel();
            updateInfo = new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
            updateInfo.StateMessage.State = BO.StateMessage.State;
            updateInfo.StateMessage.Message = BO.StateMessage.Message;
            return updateInfo;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static XSYBJSPInfo DeleteRecord(XSYBJSPInfo info)
        {
            // Nothing is read back after a delete. The client receives this otherwise empty info
            // carrying only the state message.
            XSYBJSPInfo deleteInfo = new XSYBJSPInfo();
            BidReportService BO = new BidReportService();
            BO.SetModel(info);
            BO.ControlState = TControlState.Delete;
            // Delete is called instead of Save, after the control state has been set to Delete.
            BO.Delete();
            // State and message show the client whether the delete went through.
            deleteInfo.StateMessage.State = BO.StateMessage.State;
            deleteInfo.StateMessage.Message = BO.StateMessage.Message;
            return deleteInfo;

        }

        /// <summary>
        /// 根据Key获取记录
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static XSYBJSPInfo GetInfobyKey(string Key)
        {
            BidReportService BO = new BidReportService();
            // A null model from the lookup by key gives the client null rather than an empty info.
            XSYBJSPModel MO = (XSYBJSPModel)BO.GetSingleModel(Key);
            if (MO != null)
            {
                return new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
            }
            else
                return null;
        }

        /// <summary>
        /// 根据工作流GetInfobyWF
        /// </summary>
        /// <param name="sWFID"></param>
        /// <param name="dWFINST"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static XSYBJSPInfo GetInfobyWF(string sWFID, double dWFINST)
        {
            BidReportService BO = new BidReportService();
            // Looks the record up by workflow id and instance number instead of by key. A miss
            // returns null, as in GetInfobyKey.
            XSYBJSPModel MO = (XSYBJSPModel)BO.GetSingleModel(sWFID, dWFINST);
            if (MO != null)
            {
                return new XSYBJSPInfo(MO, BO.CanEdit(MO), BO.CanDelete(MO));
            }
            else
                return null;
        }


        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sWFID"></param>
        /// <param name="dWFINST"></param>
        /// <param name="sNextWPID"></param>
        /// <param name="sNextAwaiter"></param>
        /// <param name="sCLYJ"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static WorkFlowResult WFSubmit(string sWFID, double dWFINST, string sNextWPID, string sNextAwaiter, string sCLYJ)
        {
            WorkFlowResult rtn = new WorkFlowResult();
            BidReportService BO = new BidReportService();
            // The workflow actions build a model from just the workflow id and instance number and
            // do not load the record first. Whatever the service's Submit needs beyond these two
            // values it must find for itself.
            XSYBJSPModel MO = new XSYBJSPModel(sWFID, dWFINST);
            BO.SetModel(MO);
            // The service's WorkFlowResult is returned as is. The empty result created above is
            // only a placeholder that this assignment replaces.
            rtn = BO.Submit(sNextWPID, sNextAwaiter, sCLYJ);
            return rtn;
        }

        /// <summary>
        /// 退回
        /// </summary>
        /// <param name="sWFID"></param>
        /// <param name="dWFINST"></param>
        /// <param name="sNextWPID"></param>
        /// <param name="sNextAwaiter"></param>
        /// <param name="sCLYJ"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static WorkFlowResult WFReturn(string sWFID, double dWFINST, string sNextWPID, string sNextAwaiter, string sCLYJ)
        {
            WorkFlowResult rtn = new WorkFlowResult();
            BidReportService BO = new BidReportService();
            XSYBJSPModel MO = new XSYBJSPModel(sWFID, dWFINST);
            BO.SetModel(MO);
            // Same construction as WFSubmit. The next step, the next awaiter and the handling
            // remark are handed to the service's Return.
            rtn = BO.Return(sNextWPID, sNextAwaiter, sCLYJ);
            return rtn;
        }

        /// <summary>
        /// 取回
        /// </summary>
        /// <param name="sWFID"></param>
        /// <param name="dWFINST"></param>
        /// <param name="sCLYJ"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static WorkFlowResult WFPullback(string sWFID, double dWFINST, string sCLYJ)
        {
            WorkFlowResult rtn = new WorkFlowResult();
            BidReportService BO = new BidReportService();
            XSYBJSPModel MO = new XSYBJSPModel(sWFID, dWFINST);
            BO.SetModel(MO);
            // Pullback takes only the handling remark, with no next step or awaiter, because the
            // shown call passes none.
            rtn = BO.Pullback(sCLYJ);
            return rtn;
        }

        /// <summary>
        /// 指派
        /// </summary>
        /// <param name="sWFID"></param>
        /// <param name="dWFINST"></param>
        /// <param name="sNextWPID"></param>
        /// <param name="sNextAwaiter"></param>
        /// <param name="sCLYJ"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static WorkFlowResult WFDispatch(string sWFID, double dWFINST, string sNextWPID, string sNextAwaiter, string sCLYJ)
        {
            WorkFlowResult rtn = new WorkFlowResult();
            BidReportService BO = new BidReportService();
            XSYBJSPModel MO = new XSYBJSPModel(sWFID, dWFINST);
            BO.SetModel(MO);
            // Same pattern as submit and return, calling the service's Dispatch with the next
            // step, awaiter and remark.
            rtn = BO.Dispatch(sNextWPID, sNextAwaiter, sCLYJ);
            return rtn;
        }

        /// <summary>
        /// 传递
        /// </summary>
        /// <param name="sWFID"></param>
        /// <param name="dWFINST"></param>
        /// <param name="sNextWPID"></param>
        /// <param name="sNextAwaiter"></param>
        /// <param name="sCLYJ"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static WorkFlowResult WFDeliver(string sWFID, double dWFINST, string sNextWPID, string sNextAwaiter, string sCLYJ)
        {
            WorkFlowResult rtn = new WorkFlowResult();
            BidReportService BO = new BidReportService();
            XSYBJSPModel MO = new XSYBJSPModel(sWFID, dWFINST);
            BO.SetModel(MO);
            // Same pattern again, calling the service's Deliver.
            rtn = BO.Deliver(sNextWPID, sNextAwaiter, sCLYJ);
            return rtn;
        }

        #region 页面初始化

        /// <summary>
        /// 获取销售员信息
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static string GetXSYXX()
        {
            BidReportService BO = new BidReportService();
            // The salesman information comes back from the service as a single string, which is
            // passed through unchanged.
            return BO.GetSalesmanInfo();
        }

        /// <summary>
        /// 报价方案改变时(根据时间和方案)
        /// </summary>
        /// <param name="BJFLID">方案Key</param>
        /// <param name="BJRQ">报价日期</param>
        /// <param name="JZBJHS">建筑报价户数</param>
        /// <returns></returns>
        [AjaxMethod]
        public static string BJFLCHanged(string BJFLID, string BJRQ, string JZBJHS)
        {
            BidReportService BO = new BidReportService();
            // The scheme id, quote date and household count are passed to the service as strings,
            // with no parsing here, and its string result is returned unchanged.
            return BO.BJFLCHanged(BJFLID, BJRQ, JZBJHS);
        }

        /// <summary>
        /// 获取价格表
        /// </summary>
        /// <param name="BJFLID"></param>
        /// <param name="BJRQ"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static string GetJGBID(string BJFLID, string BJRQ)
        {
            BidReportService BO = new BidReportService();
            return BO.GetJGBID(BJFLID, BJRQ);
        }

        /// <summary>
        /// 报价方案
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetBJFLList()
        {
            BidReportService BO = new BidReportService();
            return BO.GetBJFLList();
        }

        /// <summary>
        /// 销售单位
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetXSDWList()
        {
            BidReportService BO = new BidReportService();
            return BO.GetXSDWList();
        }

        /// <summary>
        /// 报价公式编码列表
        /// </summary>
        /// <param name="SYDWID">使用单位ID(即界面上销售单位) </param>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetBJGSBMList(string SYDWID)
        {
            BidReportService BO = new BidReportService();
            // The unit id filters the formula-code list. No check is made here, so an empty or
            // null id goes straight to the service.
            return BO.GetBJGSBMList(SYDWID);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="KH">客户</param>
        /// <param name="KHLY">客户来源</param>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetKHList(string KH, string KHLY)
        {
            BidReportService BO = new BidReportService();
            return BO.GetKHList(KH, KHLY);
        }

        /// <summary>
        /// 获取楼盘列表
        /// </summary>
        /// <param name="XM">楼盘</param>
        /// <param name="XMLY">楼盘来源</param>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetXMList(string XM, string XMLY)
        {
            BidReportService BO = new BidReportService();
            return BO.GetXMList(XM, XMLY);
        }


        /// <summary>
        /// 财税对象
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetXMSZDSFList()
        {
            BidReportService BO = new BidReportService();
            return BO.GetXMSZDSFList();
        }

        /// <summary>
        /// 成数方案
        /// </summary>
        /// <param name="FID">成数方案分类(即财税对象)</param>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetXMSZDCSList(string FID)
        {
            BidReportService BO = new BidReportService();
            // The list depends on the FID chosen from GetXMSZDSFList, so the client calls that one
            // first and passes the chosen id here.
            return BO.GetXMSZDCSList(FID);
        }

        /// <summary>
        /// 优惠方式显示列表
        /// </summary>
        /// <param name="FID">成数方案</param>
        /// <returns></returns>
        [AjaxMethod]
        public static CodeInfo GetMRXMSZCS(string FID)
        {
            BidReportService BO = new BidReportService();
            // Returns a single CodeInfo for the given FID rather than a list.
            return BO.GetMRXMSZCS(FID);
        }

        /// <summary>
        /// 销售员
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetXSYList()
        {
            BidReportService BO = new BidReportService();
            return BO.GetXSYList();
        }

        /// <summary>
        /// 同行 员的默认报备方式
        /// </summary>
        /// <param name="TXY">同行员</param>
        /// <returns></returns>
        [AjaxMethod]
        public static CodeInfo GetXSYBMLXFS(string TXY)
        {
            BidReportService BO = new BidReportService();
            // Returns a single CodeInfo for the given TXY value rather than a list.
            return BO.GetXSYBMLXFS(TXY);
        }
        #endregion
        #region 明细信息
        /// <summary>
        /// Takes the new customer, the previously selected customer and TXY, and returns the XSYXX
        /// the service works out from them.
        /// </summary>
        [AjaxMethod]
        public static XSYXX GetXSYXXbyKH(string sKH, string sOldKH, string TXY)
        {
            BidReportService BO = new BidReportService();
            return BO.GetXSYXXbyKH(sKH, sOldKH, TXY);
        }

        /// <summary>
        /// 获取销售报价单的明细内容
        /// </summary>
        /// <param name="BJDID"></param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<QuoteItemInfo> GetXSBJSPMXInfoList(string BJDID)
        {
            BidReportService BO = new BidReportService();
            // Unlike the list methods above, the service builds the whole InfoList itself, so this
            // page adds no paging or permission flags.
            return BO.GetXSBJSPMXInfoList(BJDID);
        }

        /// <summary>
        /// 获取销售报价审批的检查列
        /// </summary>
        /// <param name="BJDID">报价单</param>
        /// <param name="BJFL">报价方案(报价金额检查报价方案定价正负10%)</param>
        /// <param name="HZFS">合作方式</param>
        /// <param name="XSMX">销售面积</param>
        /// <param name="XSXJ">销售考核现金(自动带出)</param>
        /// <returns></returns>
        [AjaxMethod]
        public static InfoList<XSYBJSPJCLInfo> GetXSBJSPJCLInfoList(string BJDID, string BJFL, string HZFS, string XSMX, string XSXJ)
        {
            BidReportService BO = new BidReportService();
            // All five values go to the service as strings. Per the parameter notes, the quote
            // scheme is used to check the quoted amount against the scheme price within 10% either
            // side.
            return BO.GetXSBJSPJCLInfoList(BJDID, BJFL, HZFS, XSMX, XSXJ);
        }
        #endregion
        #region 命名查询

        /// <summary>
        /// 命名查询列表
        /// </summary>
        /// <param name="sNQCLASSNAME">命名查询类标识</param>
        /// <returns></returns>
        [AjaxMethod]
        public static List<string> GetNamedQueryList(string sNQCLASSNAME)
        {
            // A fixed module id is used here. The same literal appears in GetMNamedQuery and
            // GetMNamedQueryByNQNAME, so all three read named queries under one module.
            int sMODULECODE = 100860008;
            List<string> outList = new List<string>();
            // Clearing the list just created has no effect. The list starts empty either way.
            outList.Clear();
            // The query opens its own database handle by the name "DBERP" instead of going through
            // BidReportService like the other endpoints.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql1 = new SqlBuilder(db);

            // The SQL below is a UNION ALL of two sets. The first holds the current user's own
            // queries plus public ones; the second holds queries linked to the user's roles
            // through NAMEDQUERYMX and USERROLE.
            tSql1.Clear();
            //用户命名查询和公共命名查询
            tSql1.Add("select NQNAME,case when ISNULL(NQPUBLIC,'N') = 'Y' then 2 else 1 end as PX,case when ISNULL(NQDEFAULT,'N') = 'Y' then 1 else 2 end as MR,NQXH  ");
            // In the select above, ISNULL makes a missing NQPUBLIC or NQDEFAULT count as 'N'. MR
            // is 1 for default queries and 2 otherwise; PX is 1 for private queries and 2 for
            // public ones.
            tSql1.Add("  from NAMEDQUERY ");
            // A row qualifies for the first set if it belongs to the current user id or is public.
            // Other users' private queries are left out.
            tSql1.Add(" where (NQUSRID = :pUSERID or ISNULL(NQPUBLIC,'N') = 'Y' ) ");
            tSql1.Add("   and NQMDID = :pMDID ");
            tSql1.Add("   and NQCLASSNAME = :pClassName ");
            // UNION ALL keeps duplicate names when a query matches both sets. The loop below
            // removes them.
            tSql1.Add(" union all ");
            //角色命名查询
            tSql1.Add(" select NAMEDQUERY.NQNAME,case when ISNULL(NAMEDQUERY.NQPUBLIC,'N') = 'Y' then 2 else 1 end as PX,case when ISNULL(NAMEDQUERY.NQDEFAULT,'N') = 'Y' then 1 else 2 end as MR,NQXH ");
            tSql1.Add(" from NAMEDQUERY,NAMEDQUERYMX,USERROLE ");
            // The role set joins on class name, module id and query name. It keeps queries whose
            // role ROID matches a URROLEID held by the user given as pRYID.
            tSql1.Add(" where NAMEDQUERY.NQCLASSNAME = NAMEDQUERYMX.NQCLASSNAME and NAMEDQUERY.NQMDID = NAMEDQUERYMX.NQMDID and NAMEDQUERY.NQNAME =NAMEDQUERYMX.NQNAME  and URROLEID =  ROID ");
            tSql1.Add(" and URUSERID = :pRYID ");
            tSql1.Add(" and NAMEDQUERY.NQMDID = :pMDID ");
            tSql1.Add(" and NAMEDQUERY.NQCLASSNAME = :pClassName ");
            // Default queries come first (MR 1 before 2), then private before public (PX 1 before
            // 2), then by NQXH. For example, a public default query sorts ahead of a private
            // non-default one.
            tSql1.Add(" order by MR,PX,NQXH ");
            // The user id is trimmed before binding, but the role-set filter uses the session's
            // RYID, a separate value bound to pRYID.
            tSql1.ParamByName("pUSERID").Value = CMISproSessionManager.GetCurrentSession().UserId.Trim();
            tSql1.ParamByName("pMDID").Value = sMODULECODE;
            tSql1.ParamByName("pClassName").Value = sNQCLASSNAME;
            tSql1.ParamByName("pRYID").Value = CMISproSessionManager.GetCurrentSession().RYID;
            // Only the first table of the DataSet is read, taking the name from column 0 of each
            // row.
            DataSet ds = db.OpenDataSet(tSql1);
            // On an empty result the loop is skipped and an empty list is returned.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int iI = 0; iI < ds.Tables[0].Rows.Count; iI++)
                {
                    // Names are trimmed and added only once, so the first occurrence in sort order
                    // wins. If a query comes back from both the user set and the role set, it
                    // keeps its earlier position.
                    if (!outList.Contains(ds.Tables[0].Rows[iI][0].ToString().Trim()))
                        outList.Add(ds.Tables[0].Rows[iI][0].ToString().Trim());
                }
            }
            return outList;
        }

        /// <summary>
        /// 获取命名查询
        /// </summary>
        /// <param name="sNQCLASSNAME">命名查询类标识</param>
        /// <returns></returns>
        [AjaxMethod]
        public static MNamedQuery GetMNamedQuery(string sNQCLASSNAME)
        {
            // Uses the same fixed module id as GetNamedQueryList and passes the class name through
            // to the service.
            int sMODULECODE = 100860008;
            BidReportService BO = new BidReportService();
            return BO.GetMNamedQuery(sMODULECODE, sNQCLASSNAME);
        }

        /// <summary>
        /// 根据命名查询标识获取命名查询详细
        /// </summary>
        /// <param name="sNQCLASSNAME">命名查询类标识</param>
        /// <param name="sNQNAME">命名查询名称</param>
        /// <returns></returns>
        [AjaxMethod]
        public static MNamedQuery GetMNamedQueryByNQNAME(string sNQCLASSNAME, string sNQNAME)
        {
            // Also uses the fixed module id. It differs from GetMNamedQuery only by passing a
            // specific query name.
            int sMODULECODE = 100860008;
            BidReportService BO = new BidReportService();
            return BO.GetMNamedQueryByNQNAME(sMODULECODE,sNQCLASSNAME, sNQNAME);
        }
        #endregion

        #region 其他方法
        /// <summary>
        /// 复制销售报表单
        /// </summary>
        /// <param name="BJDID">销售报价单</param>
        /// <returns>新单单号</returns>
        [AjaxMethod]
        public static string CopyXLBJD(string BJDID)
        {
            BidReportService BO = new BidReportService();
            // Per the return note, the string is the number of the new document that the copy
            // creates.
            return BO.CopyXLBJD(BJDID);
        }
        /// <summary>
        /// 获取销售合同分类
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public static List<CodeInfo> GetXSHTFL()
        {
            BidReportService BO = new BidReportService();
            return BO.GetXSHTFL();
        }

        /// <summary>
        /// 获取当前报价单的 周边项目竞价单ID
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        /// <returns></returns>
        [AjaxMethod]
        public static string GetBJQYJJDID(string sBJDID)
        {
            BidReportService BO = new BidReportService();
            // Forwards to the service's GetContractIdByQuote.
            return BO.GetContractIdByQuote(sBJDID);
        }
        /// <summary>
        /// 根据报价单生成销售合同
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        /// <param name="sXSHTFLID">销售合同分类ID</param>
        /// <returns></returns>
        [AjaxMethod]
        public static string InsertXSHT(string sBJDID,string sXSHTFLID)
        {
            BidReportService BO = new BidReportService();
            // Sends the quote id and contract category id to the service and returns its string
            // result unchanged.
            return BO.InsertXSHT(sBJDID, sXSHTFLID);
        }


        /// <summary>
        /// This endpoint and the next three are instance methods, unlike the static endpoints
        /// above. They still create their own service each call and read no fields.
        /// </summary>
        [AjaxMethod]
        public double ReportPDF(string sBJDID)
        {
            BidReportService BO = new BidReportService();
            // The service's numeric result for the given quote id is returned as a double.
            return BO.ReportPDF(sBJDID);
        }

        /// <summary>
        /// 根据报备样式序号生成报备单PDF
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="sBBYSXH"></param>
        /// <returns></returns>
        [AjaxMethod]
        public double ReportPDFByBBYSXH(string sBJDID,string sBBYSXH)
        {
            BidReportService BO = new BidReportService();
            // Same as ReportPDF, with a format serial number passed along to choose the layout.
            return BO.ReportPDFByBBYSXH(sBJDID,sBBYSXH);
        }

        /// <summary>
        /// 获取报备样式序号【销售员报表配置那的默认设置】
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public string GetBBYSXH()
        {
            // Reads a quotation configuration selected by a fixed numeric id and returns its
            // VersionSerialNo. The client can pass that value to ReportPDFByBBYSXH.
            return XLBJDUtils.GetQuotationConfig(100860060).VersionSerialNo;
        }
        /// <summary>
        /// 获取报表样式列表
        /// </summary>
        /// <returns></returns>
        [AjaxMethod]
        public List<CodeInfo> GetListBBYS()
        {
            BidReportService BO = new BidReportService();
            return BO.GetListBBYS();
        }
        #endregion
        #region 前端文件导入导出
        /// <summary>
        /// 根据报价单id获取文件列表
        /// </summary>
        /// <param name="groupId">附件编号</param>
        /// <returns>文件信息</returns>
        [AjaxMethod]
        public static N_MISPRO.MISPROAS.DocFileInfo[] GetFilesInfoOnlyAttach(double groupId)
        {

            // Calls FileService directly without a BidReportService and returns the array
            // unchanged after tracing.
            N_MISPRO.MISPROAS.DocFileInfo[] fis = N_MISPRO.MISPROAS.FileService.GetFilesInfoOnlyAttach(groupId);
            // Trace lines record the group id and the number of files found.
            Mac.MacLog.TraceFormat("GetFilesInfoOnlyAttach-groupId：{0}", groupId.ToString());
            Mac.MacLog.TraceFormat("GetFilesInfoOnlyAttach-fis.Length：{0}", fis.Length.ToString());
            // The first file's id and name are traced only when the array has at least one entry,
            // so indexing fis[0] cannot run past an empty array.
            if (fis.Length > 0)
            {
                Mac.MacLog.TraceFormat("GetFilesInfoOnlyAttach-fis[0].FileId：{0}", fis[0].FileId.ToString());
                Mac.MacLog.TraceFormat("GetFilesInfoOnlyAttach-fis[0].FileName：{0}", fis[0].FileName);
            }
            return fis;
        }
        #endregion
    }
}

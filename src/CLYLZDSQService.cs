/*
 * Serves paged lists and single records of CLYLZDSQ models, plus workflow submit, return and
 * pullback, through static methods that each create a new MaterialUsageRequestBO and forward to
 * it. The list and lookup methods wrap every model the BO returns in a CLYLZDSQFWInfo, which
 * copies the model's properties and attaches a WorkFlowRights built from the model's workflow id
 * and instance. Paging takes a 1-based start position from the caller and hands a 0-based one to
 * the BO. The workflow methods build a model from only the workflow id and instance, and set it on
 * the BO before calling the action. No state is kept between calls, and
 * MaterialRequestDetailManager is a table mapping with no members of its own.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using System.Web.Script.Serialization;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.CableSalesQuote;


namespace BraraRia.CableSalesQuote
{
    #region class CLYLZDSQFWInfo
    /// <summary>
    /// Returned to callers: the model's fields plus workflow rights and a state message. Both start
    /// as new default instances, so neither is null after the parameterless constructor.
    /// </summary>
    public class CLYLZDSQFWInfo : CLYLZDSQModel
    {

        private WorkFlowRights _WFRights = new WorkFlowRights();
        public WorkFlowRights WFRights { get { return _WFRights; } set { _WFRights = value; } }

        private StateResult _StateResult = new StateResult();
        public StateResult StateMessage { get { return _StateResult; } set { _StateResult = value; } }

        public CLYLZDSQFWInfo()
        {

        }
        public CLYLZDSQFWInfo(CLYLZDSQModel MO, bool CanEdit, bool CanDelete)
        {
            base.CopyModelProperty(MO);
            this.MXInfos = MO.MXInfos;

            // Ties the rights to the model's workflow id and instance, replacing the default
            // instance from the field initializer.
            WFRights = new WorkFlowRights(MO.WFID, MO.WFINST);
            WFRights.CanEdit = false;
            WFRights.CanDelete = false;
        }
    }
    #endregion

    #region class CLYLZDSQMXInfo

    /// <summary>
    /// Counterpart of CLYLZDSQFWInfo for CLYLZDSQMXModel. Unlike that class, its rights object is
    /// created without a workflow id or instance.
    /// </summary>
    public class CLYLZDSQMXInfo : CLYLZDSQMXModel
    {
        private StateResult _StateResult = new StateResult();
        public StateResult StateMessage { get { return _StateResult; } set { _StateResult = value; } }

        private WorkFlowRights _WFRights = new WorkFlowRights();
        public WorkFlowRights WFRights { get { return _WFRights; } set { _WFRights = value; } }

        public CLYLZDSQMXInfo()
        {

        }

        public CLYLZDSQMXInfo(CLYLZDSQMXModel MO, bool CanMXEdit, bool CanMXDelete)
        {
            base.CopyModelProperty(MO);
            WFRights = new WorkFlowRights();
            WFRights.CanEdit = false;
            WFRights.CanDelete = false;
        }
    }
    #endregion

    #region class CLYLZDSQService
    public class CLYLZDSQService : BraraRia.N_MODEL.ModelBase.ServiceBase
    {

        #region GetWCLYLZDSQList
        [AjaxMethod]
        public static InfoList<CLYLZDSQFWInfo> GetWCLYLZDSQList(Int32 iNUM, Int32 iRec)
        {
            // The caller counts records from 1 and the BO counts from 0, so a start of 1 becomes 0
            // and a start of 21 becomes 20.
            iRec = iRec - 1;
            InfoList<CLYLZDSQFWInfo> infoList = new InfoList<CLYLZDSQFWInfo>();

            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();
            Int32 Records;
            List<CLYLZDSQModel> Models = DBO.GetWCLYLZDSQList(iRec, iNUM, out Records);
            infoList.TotalInfos = Records;
            infoList.CanInsert = DBO.CanInsert();
            // Start past the end: with Records = 20 and a 0-based start of 20, the list comes back
            // with TotalInfos and CanInsert set but no items. With Records = 0 and a caller start
            // of 1, the check is 0 >= 0 and the list is likewise empty.
            if (iRec >= Records)
                return infoList;
            CLYLZDSQFWInfo modelInfo;
            foreach (CLYLZDSQModel Model in Models)
            {
                modelInfo = new CLYLZDSQFWInfo(Model, DBO.CanEdit(Model), DBO.CanDelete(Model));
                infoList.Infos.Add(modelInfo);
            }
            return infoList;
        }
        #endregion

        #region GetHCLYLZDSQList
        /// <summary>
        /// Same paging steps as GetWCLYLZDSQList; only the BO list method it calls differs.
        /// </summary>
        [AjaxMethod]
        public static InfoList<CLYLZDSQFWInfo> GetHCLYLZDSQList(Int32 iNUM, Int32 iRec)
        {
            iRec = iRec - 1;
            InfoList<CLYLZDSQFWInfo> infoList = new InfoList<CLYLZDSQFWInfo>();

            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();
            Int32 Records;
            List<CLYLZDSQModel> Models = DBO.GetHCLYLZDSQList(iRec, iNUM, out Records);
            infoList.TotalInfos = Records;
            infoList.CanInsert = DBO.CanInsert();
            if (iRec >= Records)
                return infoList;
            CLYLZDSQFWInfo modelInfo;
            foreach (CLYLZDSQModel Model in Models)
            {
                modelInfo = new CLYLZDSQFWInfo(Model, DBO.CanEdit(Model), DBO.CanDelete(Model));
                infoList.Infos.Add(modelInfo);
            }
            return infoList;

        }
        #endregion

        #region GetInfobyKey
        [AjaxMethod]
        public static CLYLZDSQFWInfo GetInfobyKey(String Key)
        {
            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();

            // A null from the BO passes the cast and gives the caller null. A non-null object of
            // another type would throw InvalidCastException here.
            CLYLZDSQModel Model = (CLYLZDSQModel)DBO.GetSingleModel(Key);
            if (Model != null)
            {
                return new CLYLZDSQFWInfo(Model, DBO.CanEdit(Model), DBO.CanDelete(Model));

            }
            return null;
        }
        #endregion

        #region GetInfoByWF
        [AjaxMethod]
        public static CLYLZDSQFWInfo GetInfobyWF(string sWFID, Double dWFINST)
        {
            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();

            // Looks up by workflow id and instance instead of by key, and returns null when the BO
            // finds nothing.
            CLYLZDSQModel Model = (CLYLZDSQModel)DBO.GetSingleModel(sWFID, dWFINST);
            if (Model != null)
            {
                return new CLYLZDSQFWInfo(Model, DBO.CanEdit(Model), DBO.CanDelete(Model));

            }
            return null;
        }
        #endregion

        #region GetDataListByFA

        [AjaxMethod]
        public static InfoList<CLYLZDSQFWInfo> GetDataListByFA(int iNUM, int iRec, string sNQNAME)
        {
            int iMdID = GetNetMdIdOfRefMdId();
            iRec = iRec - 1;
            InfoList<CLYLZDSQFWInfo> infoList = new InfoList<CLYLZDSQFWInfo>();

            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();
            Int32 Records;
            // Passes the computed id, the caller's sNQNAME and the fixed list name "CLYLZDSQList"
            // to the BO. Paging and the empty-page check then match the other list methods.
            List<CLYLZDSQModel> Models = DBO.GetCLYLZDSQListByFA(iRec, iNUM, iMdID, sNQNAME, "CLYLZDSQList", out Records);
            infoList.TotalInfos = Records;
            infoList.CanInsert = DBO.CanInsert();
            if (iRec >= Records)
                return infoList;
            CLYLZDSQFWInfo modelInfo;
            foreach (CLYLZDSQModel Model in Models)
            {
                modelInfo = new CLYLZDSQFWInfo(Model, DBO.CanEdit(Model), DBO.CanDelete(Model));
                infoList.Infos.Add(modelInfo);
            }
            return infoList;
        }
        #endregion

        #region WFSubmit
        [AjaxMethod]
        public static WorkFlowResult WFSubmit(String sWFID, Double dWFINST,
                                              String sNextWPID, String sNextAwaiter, String sCLYJ)
        {
            WorkFlowResult result = new WorkFlowResult();
            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();
            // The model carries only the workflow id and instance. Submit takes no model argument,
            // so SetModel must run first to give the BO the instance it acts on.
            CLYLZDSQModel Model = new CLYLZDSQModel(sWFID, dWFINST);
            DBO.SetModel(Model);
            result = DBO.Submit(sNextWPID, sNextAwaiter, sCLYJ);

            return result;
        }
        #endregion

        #region WFReturn
        [AjaxMethod]
        public static WorkFlowResult WFReturn(String sWFID, Double dWFINST,
                                              String sNextWPID, String sNextAwaiter, String sCLYJ)
        {
            WorkFlowResult result = new WorkFlowResult();
            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();
            CLYLZDSQModel Model = new CLYLZDSQModel(sWFID, dWFINST);
            DBO.SetModel(Model);
            // Same setup as WFSubmit, then Return with the same next work point, awaiter and sCLYJ
            // arguments.
            result = DBO.Return(sNextWPID, sNextAwaiter, sCLYJ);
            return result;
        }

        #endregion

        #region WFPullback
        [AjaxMethod]
        public static WorkFlowResult WFPullback(String sWFID, Double dWFINST, String sCLYJ)
        {
            WorkFlowResult result = new WorkFlowResult();
            MaterialUsageRequestBO DBO = new MaterialUsageRequestBO();
            CLYLZDSQModel Model = new CLYLZDSQModel(sWFID, dWFINST);
            DBO.SetModel(Model);
            // After the same model setup, Pullback needs only sCLYJ, with no next work point or
            // awaiter.
            result = DBO.Pullback(sCLYJ);
            return result;
        }
        #endregion
    }
    #endregion

    #region class MaterialRequestDetailManager
    /// <summary>
    /// No members of its own. The attribute maps it to XLXSBJYLZDMX in DBERP under Umid 100860064
    /// with workflow off, and EntityManager supplies the behaviour.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJYLZDMX", Umid = 100860064, IsWorkFlow = false)]
    public class MaterialRequestDetailManager : EntityManager
    {
        public MaterialRequestDetailManager() { }
    }
    #endregion
}

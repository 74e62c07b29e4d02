namespace BraraRia.CableSalesQuote {
    
    
    public partial class CXBJDList {
        
        /// <summary>
        /// CustomButton 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Table CustomButton;

        /// <summary>
        /// btnBatchSet 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtToolButton btnBatchSet;
        
        /// <summary>
        /// btnQuoteConfirm 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtToolButton btnQuoteConfirm;

        /// <summary>
        /// btnCF 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtToolButton btnCF;

        /// <summary>
        /// btnCancelSplit 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtToolButton btnCancelSplit;

        /// <summary>
        /// btnQuoteFeedback 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnQuoteFeedback;

        /// <summary>
        /// btnSetOrderModel 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnSetOrderModel;

        /// <summary>
        /// btnSetOrderStandard 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnSetOrderStandard;

        /// <summary>
        /// btnSetProductionType 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnSetProductionType;

        /// <summary>
        /// btnColorAdjust 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnColorAdjust;

        /// <summary>
        /// btnMaterialAdjust 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnMaterialAdjust;

        /// <summary>
        /// btnRefresh 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;

        /// <summary>
        /// btnRefreshAndQR 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnRefreshAndQR;

        /// <summary>
        /// btnRefreshZT 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnRefreshZT;

        /// <summary>
        /// btnSetOrderModelBatch 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtButton btnSetOrderModelBatch;

        /// <summary>
        /// lblSalesDept 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtLabel lblSalesDept;

        /// <summary>
        /// txtSalesDept 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtTextBox txtSalesDept;

        /// <summary>
        /// lblSalesArea 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtLabel lblSalesArea;

        /// <summary>
        /// txtSalesArea 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtTextBox txtSalesArea;

        /// <summary>
        /// grdContentGrid 控件。
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;

        /// <summary>
        /// txtInfo 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtInfo;

        /// <summary>
        /// txtSelBJDID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtSelBJDID;

        /// <summary>
        /// txtSelBJDXH 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtSelBJDXH;

        /// <summary>
        /// txtSelSplitNo 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtSelSplitNo;

        /// <summary>
        /// txtSelWLID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtSelWLID;

        /// <summary>
        /// txtNeedConfirm 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtNeedConfirm;

        /// <summary>
        /// txtModelId 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtModelId;

        /// <summary>
        /// txtStandardId 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtStandardId;

        /// <summary>
        /// txtOrderModelLineNo 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtOrderModelLineNo;

        /// <summary>
        /// txtProductionType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtProductionType;

        /// <summary>
        /// txtAppendFeedback 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtAppendFeedback;
    }
}

/*
 * Holds one configuration record as a flat set of string values, each exposed by a get/set
 * property over a private field that starts as string.Empty. A few methods read the same fields.
 * The yes/no checks compare a flag field with exact literals. GetJLDWS merges two unit lists into
 * one de-duplicated, comma-led string. GetPLTJKXX wraps the batch-condition text in commas.
 * Nothing is validated, parsed or converted, so whatever a caller assigns, including null, comes
 * back unchanged. Properties and methods share the same backing fields, so a setter's change shows
 * at once in any method that reads that field, and the order of setter calls never matters.
 */
using System;
using System.Data.Common;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线路销售报价配置表.
    /// </summary>
    public class BidFormConfig
    {
        /// <summary>
        /// Every property in this class has this shape: the getter returns its private field and
        /// the setter overwrites it, with no trimming, parsing, range check or change notification.
        /// Until a setter runs, the value is string.Empty from the field initializer. A setter
        /// given null stores null, though, so a reader cannot assume the result is non-null just
        /// because the defaults are empty strings.
        /// </summary>
        public string TargetId
        {
            get
            {
                return _targetId;
            }
            set
            {
                _targetId = value;
            }
        }
        /// <summary>
        /// Held as one string even though the name is plural; this class never splits it, so any
        /// separator and its meaning are left to whoever writes and reads it.
        /// </summary>
        public string BidCategoryIds
        {
            get
            {
                return _bidCategoryIds;
            }
            set
            {
                _bidCategoryIds = value;
            }
        }
        public string CustomerSource
        {
            get
            {
                return _customerSource;
            }
            set
            {
                _customerSource = value;
            }
        }
        public string Modifier
        {
            get
            {
                return _modifier;
            }
            set
            {
                _modifier = value;
            }
        }
        public string ModifierId
        {
            get
            {
                return _modifierId;
            }
            set
            {
                _modifierId = value;
            }
        }
        /// <summary>
        /// The time is kept as text, not as a DateTime, so no format is enforced and no conversion
        /// happens. A caller that needs a date must parse it and handle the empty default, which no
        /// date parser accepts.
        /// </summary>
        public string ModifiedTime
        {
            get
            {
                return _modifiedTime;
            }
            set
            {
                _modifiedTime = value;
            }
        }
        public string ProjectSource
        {
            get
            {
                return _projectSource;
            }
            set
            {
                _projectSource = value;
            }
        }
        public string CustomerTitle
        {
            get
            {
                return _customerTitle;
            }
            set
            {
                _customerTitle = value;
            }
        }
        /// <summary>
        /// The decimal-place count is stored as a string. A caller that needs an integer must parse
        /// it, and the empty default throws a FormatException from int.Parse, so int.TryParse or an
        /// explicit fallback is needed.
        /// </summary>
        public string ExternalBidDecimalPlaces
        {
            get
            {
                return _externalBidDecimalPlaces;
            }
            set
            {
                _externalBidDecimalPlaces = value;
            }
        }
        /// <summary>
        /// The rounding rule is opaque text here; this class does not interpret it or relate it to
        /// the decimal-place setting above.
        /// </summary>
        public string BidRoundingRule
        {
            get
            {
                return _bidRoundingRule;
            }
            set
            {
                _bidRoundingRule = value;
            }
        }
        public string ExternalBidOperator
        {
            get
            {
                return _externalBidOperator;
            }
            set
            {
                _externalBidOperator = value;
            }
        }
        public string ProjectTitle
        {
            get
            {
                return _projectTitle;
            }
            set
            {
                _projectTitle = value;
            }
        }
        public string MaterialFeeMethod
        {
            get
            {
                return _materialFeeMethod;
            }
            set
            {
                _materialFeeMethod = value;
            }
        }
        public string DetailBidCalcMode
        {
            get
            {
                return _detailBidCalcMode;
            }
            set
            {
                _detailBidCalcMode = value;
            }
        }
        /// <summary>
        /// Like the other id-list properties, this is not split or checked here, so a malformed
        /// list is stored and returned as given.
        /// </summary>
        public string FieldDeptIds
        {
            get
            {
                return _fieldDeptIds;
            }
            set
            {
                _fieldDeptIds = value;
            }
        }
        public string CustomerRequirement
        {
            get
            {
                return _customerRequirement;
            }
            set
            {
                _customerRequirement = value;
            }
        }
        public string ProjectRequirement
        {
            get
            {
                return _projectRequirement;
            }
            set
            {
                _projectRequirement = value;
            }
        }
        /// <summary>
        /// GetBMYSLIST returns this same backing field, so a value set here is exactly what that
        /// method returns, null included.
        /// </summary>
        public string StaffList
        {
            get
            {
                return _staffList;
            }
            set
            {
                _staffList = value;
            }
        }
        public string ProjectArchiveLink
        {
            get
            {
                return _projectArchiveLink;
            }
            set
            {
                _projectArchiveLink = value;
            }
        }
        public string CustomerNotificationRule
        {
            get
            {
                return _customerNotificationRule;
            }
            set
            {
                _customerNotificationRule = value;
            }
        }
        public string CustomerNameSurcharge
        {
            get
            {
                return _customerNameSurcharge;
            }
            set
            {
                _customerNameSurcharge = value;
            }
        }
        public string ContactSurcharge
        {
            get
            {
                return _contactSurcharge;
            }
            set
            {
                _contactSurcharge = value;
            }
        }
        public string PhoneSurcharge
        {
            get
            {
                return _phoneSurcharge;
            }
            set
            {
                _phoneSurcharge = value;
            }
        }
        public string ProjectNameSurcharge
        {
            get
            {
                return _projectNameSurcharge;
            }
            set
            {
                _projectNameSurcharge = value;
            }
        }
        public string ProjectNameAdditionalSurcharge
        {
            get
            {
                return _projectNameAdditionalSurcharge;
            }
            set
            {
                _projectNameAdditionalSurcharge = value;
            }
        }
        /// <summary>
        /// Formula settings such as this one are kept as raw text; nothing in this class parses,
        /// validates or evaluates them, so a syntax error only surfaces in whatever code evaluates
        /// the string.
        /// </summary>
        public string ProjectNameSurchargeFormula
        {
            get
            {
                return _projectNameSurchargeFormula;
            }
            set
            {
                _projectNameSurchargeFormula = value;
            }
        }
        public string ProjectNameSpecialSurcharge
        {
            get
            {
                return _projectNameSpecialSurcharge;
            }
            set
            {
                _projectNameSpecialSurcharge = value;
            }
        }
        public string ProductSurcharge
        {
            get
            {
                return _productSurcharge;
            }
            set
            {
                _productSurcharge = value;
            }
        }
        /// <summary>
        /// Ratio settings are strings, not numbers. For example, "0.05" and "5%" are both stored as
        /// given, and no conversion or range check applies.
        /// </summary>
        public string ProductSurchargeRatio
        {
            get
            {
                return _productSurchargeRatio;
            }
            set
            {
                _productSurchargeRatio = value;
            }
        }
        public string ProductSurchargeFormula
        {
            get
            {
                return _productSurchargeFormula;
            }
            set
            {
                _productSurchargeFormula = value;
            }
        }
        public string ProductFloatSurcharge
        {
            get
            {
                return _productFloatSurcharge;
            }
            set
            {
                _productFloatSurcharge = value;
            }
        }
        public string DetailNameRatio
        {
            get
            {
                return _detailNameRatio;
            }
            set
            {
                _detailNameRatio = value;
            }
        }
        public string DetailFloatPoints
        {
            get
            {
                return _detailFloatPoints;
            }
            set
            {
                _detailFloatPoints = value;
            }
        }
        /// <summary>
        /// The up and down float ratios are stored separately and never compared or combined in
        /// this class, so nothing stops the two from disagreeing.
        /// </summary>
        public string UpFloatSurchargeRatio
        {
            get
            {
                return _upFloatSurchargeRatio;
            }
            set
            {
                _upFloatSurchargeRatio = value;
            }
        }
        public string DownFloatSurchargeRatio
        {
            get
            {
                return _downFloatSurchargeRatio;
            }
            set
            {
                _downFloatSurchargeRatio = value;
            }
        }
        public string ProductQuantitySurcharge
        {
            get
            {
                return _productQuantitySurcharge;
            }
            set
            {
                _productQuantitySurcharge = value;
            }
        }
        public string ProductQuantitySurchargeFormula
        {
            get
            {
                return _productQuantitySurchargeFormula;
            }
            set
            {
                _productQuantitySurchargeFormula = value;
            }
        }
        public string ProductQuantitySurchargeRatio
        {
            get
            {
                return _productQuantitySurchargeRatio;
            }
            set
            {
                _productQuantitySurchargeRatio = value;
            }
        }
        public string SpecSurcharge
        {
            get
            {
                return _specSurcharge;
            }
            set
            {
                _specSurcharge = value;
            }
        }
        public string SpecSurchargeRatio
        {
            get
            {
                return _specSurchargeRatio;
            }
            set
            {
                _specSurchargeRatio = value;
            }
        }
        public string SimilarItemCustomerNameSurcharge
        {
            get
            {
                return _similarItemCustomerNameSurcharge;
            }
            set
            {
                _similarItemCustomerNameSurcharge = value;
            }
        }
        public string SimilarItemNameSurcharge
        {
            get
            {
                return _similarItemNameSurcharge;
            }
            set
            {
                _similarItemNameSurcharge = value;
            }
        }
        public string SimilarItemNameSameSurcharge
        {
            get
            {
                return _similarItemNameSameSurcharge;
            }
            set
            {
                _similarItemNameSameSurcharge = value;
            }
        }
        public string ExternalBrandRequirement
        {
            get
            {
                return _externalBrandRequirement;
            }
            set
            {
                _externalBrandRequirement = value;
            }
        }
        public string BaseMaterialId
        {
            get
            {
                return _baseMaterialId;
            }
            set
            {
                _baseMaterialId = value;
            }
        }
        public string ListMaterialId
        {
            get
            {
                return _listMaterialId;
            }
            set
            {
                _listMaterialId = value;
            }
        }
        public string CombinedMaterialId
        {
            get
            {
                return _combinedMaterialId;
            }
            set
            {
                _combinedMaterialId = value;
            }
        }
        public string DataSourceBidProduct
        {
            get
            {
                return _dataSourceBidProduct;
            }
            set
            {
                _dataSourceBidProduct = value;
            }
        }
        /// <summary>
        /// The default margin is text; the empty default is not a number, so a reader that parses
        /// it must pick its own fallback.
        /// </summary>
        public string DefaultGrossMargin
        {
            get
            {
                return _defaultGrossMargin;
            }
            set
            {
                _defaultGrossMargin = value;
            }
        }
        /// <summary>
        /// The small and large thresholds are independent strings. Nothing here checks that either
        /// parses as a number or that the small one is below the large one, so a swapped or empty
        /// pair is accepted without error.
        /// </summary>
        public string SmallQuantityThreshold
        {
            get
            {
                return _smallQuantityThreshold;
            }
            set
            {
                _smallQuantityThreshold = value;
            }
        }
        public string LargeQuantityThreshold
        {
            get
            {
                return _largeQuantityThreshold;
            }
            set
            {
                _largeQuantityThreshold = value;
            }
        }
        /// <summary>
        /// IsSplitUnitEnabled treats only the exact text "Y" as on. "y", "Yes", "1", null and the
        /// empty default all count as off.
        /// </summary>
        public string SplitUnitEnabled
        {
            get
            {
                return _splitUnitEnabled;
            }
            set
            {
                _splitUnitEnabled = value;
            }
        }
        /// <summary>
        /// GetJLDWS splits this value on commas only. A semicolon inside it stays part of one unit
        /// entry, unlike in CustomMeasureUnits.
        /// </summary>
        public string MeasureUnits
        {
            get
            {
                return _measureUnits;
            }
            set
            {
                _measureUnits = value;
            }
        }
        /// <summary>
        /// GetJLDWS splits this value on semicolons, not commas, and appends its entries after
        /// those of MeasureUnits. For example, "box;roll" adds ",box,roll" when neither unit is
        /// already present.
        /// </summary>
        public string CustomMeasureUnits
        {
            get
            {
                return _customMeasureUnits;
            }
            set
            {
                _customMeasureUnits = value;
            }
        }
        /// <summary>
        /// ExistXSCPML returns true only when this is exactly "Y" or "Z". Any other text, lower
        /// case included, gives false.
        /// </summary>
        public string SalesProductCategory
        {
            get
            {
                return _salesProductCategory;
            }
            set
            {
                _salesProductCategory = value;
            }
        }
        /// <summary>
        /// HasSupplyCustomer returns true only for the exact value "Y".
        /// </summary>
        public string SalesSupplyCustomer
        {
            get
            {
                return _salesSupplyCustomer;
            }
            set
            {
                _salesSupplyCustomer = value;
            }
        }
        public string ProductCategoryIds
        {
            get
            {
                return _productCategoryIds;
            }
            set
            {
                _productCategoryIds = value;
            }
        }
        public string DirectSupplyMaterialId
        {
            get
            {
                return _directSupplyMaterialId;
            }
            set
            {
                _directSupplyMaterialId = value;
            }
        }
        public string IndirectSupplyMaterialId
        {
            get
            {
                return _indirectSupplyMaterialId;
            }
            set
            {
                _indirectSupplyMaterialId = value;
            }
        }
        /// <summary>
        /// Stored verbatim; the class does not evaluate this formula or check it against any field
        /// names.
        /// </summary>
        public string BidEntryFormula
        {
            get
            {
                return _bidEntryFormula;
            }
            set
            {
                _bidEntryFormula = value;
            }
        }
        /// <summary>
        /// GetAttDocFilter returns this same field unchanged, so the property and that method
        /// always agree.
        /// </summary>
        public string AttachmentFilter
        {
            get
            {
                return _attachmentFilter;
            }
            set
            {
                _attachmentFilter = value;
            }
        }
        public string AppCalcMethod
        {
            get
            {
                return _appCalcMethod;
            }
            set
            {
                _appCalcMethod = value;
            }
        }
        /// <summary>
        /// GetBidSubmitMode returns this same field, so the property and the method are
        /// interchangeable.
        /// </summary>
        public string BidSubmitMode
        {
            get
            {
                return _bidSubmitMode;
            }
            set
            {
                _bidSubmitMode = value;
            }
        }
        /// <summary>
        /// GetBidAdditionalSubmitMode reads this same field and returns it unchanged.
        /// </summary>
        public string BidAdditionalSubmitMode
        {
            get
            {
                return _bidAdditionalSubmitMode;
            }
            set
            {
                _bidAdditionalSubmitMode = value;
            }
        }
        public string AutoAcceptRate
        {
            get
            {
                return _autoAcceptRate;
            }
            set
            {
                _autoAcceptRate = value;
            }
        }
        /// <summary>
        /// GetDefaultXLBZID returns this same backing field.
        /// </summary>
        public string DefaultSeriesId
        {
            get
            {
                return _defaultSeriesId;
            }
            set
            {
                _defaultSeriesId = value;
            }
        }
        public string DetailSelectionInfo
        {
            get
            {
                return _detailSelectionInfo;
            }
            set
            {
                _detailSelectionInfo = value;
            }
        }
        public string NotifyAccessList
        {
            get
            {
                return _notifyAccessList;
            }
            set
            {
                _notifyAccessList = value;
            }
        }
        /// <summary>
        /// GetPLTJKXX returns this value with a comma added on each side. Store it without outer
        /// commas, or the result will contain doubled commas such as ",,A,".
        /// </summary>
        public string BatchCondition
        {
            get
            {
                return _batchCondition;
            }
            set
            {
                _batchCondition = value;
            }
        }
        public string SubmitRequirePriceTable
        {
            get
            {
                return _submitRequirePriceTable;
            }
            set
            {
                _submitRequirePriceTable = value;
            }
        }
        public string AutoField
        {
            get
            {
                return _autoField;
            }
            set
            {
                _autoField = value;
            }
        }
        public string OutlierPriceRule
        {
            get
            {
                return _outlierPriceRule;
            }
            set
            {
                _outlierPriceRule = value;
            }
        }
        public string ProductAuxCalc
        {
            get
            {
                return _productAuxCalc;
            }
            set
            {
                _productAuxCalc = value;
            }
        }
        public string ProjectCustomerNameLimit
        {
            get
            {
                return _projectCustomerNameLimit;
            }
            set
            {
                _projectCustomerNameLimit = value;
            }
        }
        public string CustomerNameItemSurcharge
        {
            get
            {
                return _customerNameItemSurcharge;
            }
            set
            {
                _customerNameItemSurcharge = value;
            }
        }
        /// <summary>
        /// The year is kept as a string, so comparing two years here is a text comparison, not a
        /// numeric one.
        /// </summary>
        public string BidYear
        {
            get
            {
                return _bidYear;
            }
            set
            {
                _bidYear = value;
            }
        }
        public string PriceTableId
        {
            get
            {
                return _priceTableId;
            }
            set
            {
                _priceTableId = value;
            }
        }
        public string VersionSerialNo
        {
            get
            {
                return _versionSerialNo;
            }
            set
            {
                _versionSerialNo = value;
            }
        }
        public string DefaultCalcMode
        {
            get
            {
                return _defaultCalcMode;
            }
            set
            {
                _defaultCalcMode = value;
            }
        }
        /// <summary>
        /// RequiresInvoiceSplit is true only when this is exactly "Y".
        /// </summary>
        public string InvoiceSplitFlag
        {
            get
            {
                return _invoiceSplitFlag;
            }
            set
            {
                _invoiceSplitFlag = value;
            }
        }
        public string MeasureConversionPolicy
        {
            get
            {
                return _measureConversionPolicy;
            }
            set
            {
                _measureConversionPolicy = value;
            }
        }
        public string SubordinateRoleId
        {
            get
            {
                return _subordinateRoleId;
            }
            set
            {
                _subordinateRoleId = value;
            }
        }
        public string SuperiorRoleId
        {
            get
            {
                return _superiorRoleId;
            }
            set
            {
                _superiorRoleId = value;
            }
        }
        public string PeerRoleId
        {
            get
            {
                return _peerRoleId;
            }
            set
            {
                _peerRoleId = value;
            }
        }
        public string WxCompanyPriceTableId
        {
            get
            {
                return _wxCompanyPriceTableId;
            }
            set
            {
                _wxCompanyPriceTableId = value;
            }
        }
        public string AdjustRatioValueId
        {
            get
            {
                return _adjustRatioValueId;
            }
            set
            {
                _adjustRatioValueId = value;
            }
        }
        public string CustomerDiscountValueId
        {
            get
            {
                return _customerDiscountValueId;
            }
            set
            {
                _customerDiscountValueId = value;
            }
        }
        public string AdjustRatioValueType
        {
            get
            {
                return _adjustRatioValueType;
            }
            set
            {
                _adjustRatioValueType = value;
            }
        }
        public string DiscountValueType
        {
            get
            {
                return _discountValueType;
            }
            set
            {
                _discountValueType = value;
            }
        }
        public string ThreeVersionPaymentFlag
        {
            get
            {
                return _threeVersionPaymentFlag;
            }
            set
            {
                _threeVersionPaymentFlag = value;
            }
        }
        public string PaymentFieldCategory
        {
            get
            {
                return _paymentFieldCategory;
            }
            set
            {
                _paymentFieldCategory = value;
            }
        }
        public string DefaultUnitPrice
        {
            get
            {
                return _defaultUnitPrice;
            }
            set
            {
                _defaultUnitPrice = value;
            }
        }
        public string PriceTableDefaultAttribute
        {
            get
            {
                return _priceTableDefaultAttribute;
            }
            set
            {
                _priceTableDefaultAttribute = value;
            }
        }
        public string DiscountEnterCode
        {
            get
            {
                return _discountEnterCode;
            }
            set
            {
                _discountEnterCode = value;
            }
        }
        public string AuxiliaryCategoryFlag
        {
            get
            {
                return _auxiliaryCategoryFlag;
            }
            set
            {
                _auxiliaryCategoryFlag = value;
            }
        }
        public string BidUnitSubtotal
        {
            get
            {
                return _bidUnitSubtotal;
            }
            set
            {
                _bidUnitSubtotal = value;
            }
        }
        public string ExchangeAllowedFlag
        {
            get
            {
                return _exchangeAllowedFlag;
            }
            set
            {
                _exchangeAllowedFlag = value;
            }
        }
        public string ProductCostFormula1
        {
            get
            {
                return _productCostFormula1;
            }
            set
            {
                _productCostFormula1 = value;
            }
        }
        public string ProductSurchargeSeriesFlag
        {
            get
            {
                return _productSurchargeSeriesFlag;
            }
            set
            {
                _productSurchargeSeriesFlag = value;
            }
        }
        public string NetStockAdjustFieldIds
        {
            get
            {
                return _netStockAdjustFieldIds;
            }
            set
            {
                _netStockAdjustFieldIds = value;
            }
        }
        public string NetStockAdjustFormula
        {
            get
            {
                return _netStockAdjustFormula;
            }
            set
            {
                _netStockAdjustFormula = value;
            }
        }
        public string PriceTableAdjustFieldIds
        {
            get
            {
                return _priceTableAdjustFieldIds;
            }
            set
            {
                _priceTableAdjustFieldIds = value;
            }
        }
        public string PriceTableAdjustFormula
        {
            get
            {
                return _priceTableAdjustFormula;
            }
            set
            {
                _priceTableAdjustFormula = value;
            }
        }
        public string PriceControlField
        {
            get
            {
                return _priceControlField;
            }
            set
            {
                _priceControlField = value;
            }
        }
        public string CustomerLevelControlField
        {
            get
            {
                return _customerLevelControlField;
            }
            set
            {
                _customerLevelControlField = value;
            }
        }
        public string PriceTableGroupControlField
        {
            get
            {
                return _priceTableGroupControlField;
            }
            set
            {
                _priceTableGroupControlField = value;
            }
        }
        public string PeriodAdjustMin
        {
            get
            {
                return _periodAdjustMin;
            }
            set
            {
                _periodAdjustMin = value;
            }
        }
        public string PeriodAdjustPrice
        {
            get
            {
                return _periodAdjustPrice;
            }
            set
            {
                _periodAdjustPrice = value;
            }
        }
        public string EffectiveAdjustResponsible
        {
            get
            {
                return _effectiveAdjustResponsible;
            }
            set
            {
                _effectiveAdjustResponsible = value;
            }
        }
        public string DefaultTaskOwner
        {
            get
            {
                return _defaultTaskOwner;
            }
            set
            {
                _defaultTaskOwner = value;
            }
        }
        public string AutoFieldType
        {
            get
            {
                return _autoFieldType;
            }
            set
            {
                _autoFieldType = value;
            }
        }
        public string AutoFieldUsage
        {
            get
            {
                return _autoFieldUsage;
            }
            set
            {
                _autoFieldUsage = value;
            }
        }
        public string AutoConfirmTaskId
        {
            get
            {
                return _autoConfirmTaskId;
            }
            set
            {
                _autoConfirmTaskId = value;
            }
        }
        public string RecordSummaryMethod
        {
            get
            {
                return _recordSummaryMethod;
            }
            set
            {
                _recordSummaryMethod = value;
            }
        }
        public string ReserveAutoDetailFlag
        {
            get
            {
                return _reserveAutoDetailFlag;
            }
            set
            {
                _reserveAutoDetailFlag = value;
            }
        }
        public string BidQuantityDefaultValue
        {
            get
            {
                return _bidQuantityDefaultValue;
            }
            set
            {
                _bidQuantityDefaultValue = value;
            }
        }
        public string WholesaleBidPrice
        {
            get
            {
                return _wholesaleBidPrice;
            }
            set
            {
                _wholesaleBidPrice = value;
            }
        }
        public string PaymentLogisticsMatch
        {
            get
            {
                return _paymentLogisticsMatch;
            }
            set
            {
                _paymentLogisticsMatch = value;
            }
        }
        public string StandardMatchKey
        {
            get
            {
                return _standardMatchKey;
            }
            set
            {
                _standardMatchKey = value;
            }
        }
        /// <summary>
        /// Another time value held as plain text, with no format enforced and no conversion.
        /// </summary>
        public string MeasureBidCompleteTime
        {
            get
            {
                return _measureBidCompleteTime;
            }
            set
            {
                _measureBidCompleteTime = value;
            }
        }
        public string SalesStandardInfo
        {
            get
            {
                return _salesStandardInfo;
            }
            set
            {
                _salesStandardInfo = value;
            }
        }
        public string DefaultProductUse
        {
            get
            {
                return _defaultProductUse;
            }
            set
            {
                _defaultProductUse = value;
            }
        }
        public string SalesPositionList
        {
            get
            {
                return _salesPositionList;
            }
            set
            {
                _salesPositionList = value;
            }
        }
        public string DisplayBidLevel
        {
            get
            {
                return _displayBidLevel;
            }
            set
            {
                _displayBidLevel = value;
            }
        }
        public string EffectiveWithdrawalCap
        {
            get
            {
                return _effectiveWithdrawalCap;
            }
            set
            {
                _effectiveWithdrawalCap = value;
            }
        }
        public string ProductLabelSymbol
        {
            get
            {
                return _productLabelSymbol;
            }
            set
            {
                _productLabelSymbol = value;
            }
        }
        public string TabProductLabelSymbol
        {
            get
            {
                return _tabProductLabelSymbol;
            }
            set
            {
                _tabProductLabelSymbol = value;
            }
        }
        public string CustomerNameSalesRatio
        {
            get
            {
                return _customerNameSalesRatio;
            }
            set
            {
                _customerNameSalesRatio = value;
            }
        }
        public string ConsumptionFeeInput
        {
            get
            {
                return _consumptionFeeInput;
            }
            set
            {
                _consumptionFeeInput = value;
            }
        }
        public string AuxiliaryInputColumn
        {
            get
            {
                return _auxiliaryInputColumn;
            }
            set
            {
                _auxiliaryInputColumn = value;
            }
        }
        public string SubmitGroupSplitRatio
        {
            get
            {
                return _submitGroupSplitRatio;
            }
            set
            {
                _submitGroupSplitRatio = value;
            }
        }
        public string PolicySurcharge
        {
            get
            {
                return _policySurcharge;
            }
            set
            {
                _policySurcharge = value;
            }
        }
        public string PrepaidCalcFormula
        {
            get
            {
                return _prepaidCalcFormula;
            }
            set
            {
                _prepaidCalcFormula = value;
            }
        }
        public string AverageQualityPriceFlag
        {
            get
            {
                return _averageQualityPriceFlag;
            }
            set
            {
                _averageQualityPriceFlag = value;
            }
        }
        public string RepeatProductTagFlag
        {
            get
            {
                return _repeatProductTagFlag;
            }
            set
            {
                _repeatProductTagFlag = value;
            }
        }
        public string AdjustTargetItem
        {
            get
            {
                return _adjustTargetItem;
            }
            set
            {
                _adjustTargetItem = value;
            }
        }

        public string AdjustTargetCustomer
        {
            get
            {
                return _adjustTargetCustomer;
            }
            set
            {
                _adjustTargetCustomer = value;
            }
        }
        /// <summary>
        /// Like ExternalBidDecimalPlaces, this count is text that a caller must parse, with the
        /// empty default handled separately.
        /// </summary>
        public string ProcessPriceDecimalPlaces
        {
            get
            {
                return _processPriceDecimalPlaces;
            }
            set
            {
                _processPriceDecimalPlaces = value;
            }
        }



        /// <summary>
        /// Returns the staff-list field directly, the same value the StaffList getter gives. There
        /// is no copy or transformation, and null comes back if null was assigned.
        /// </summary>
        public string GetBMYSLIST()
        {
            return _staffList;
        }

        /// <summary>
        /// Merges MeasureUnits (comma-separated) and CustomMeasureUnits (semicolon-separated) into
        /// one string. Each kept unit carries a leading comma, and first-seen order is preserved.
        /// Example: MeasureUnits "kg,m,kg,自定义" and CustomMeasureUnits "m;box". The first loop gives
        /// ",kg", then ",kg,m". The second kg is found in ",kg,m," and skipped, and 自定义 is dropped.
        /// The second loop skips m and appends box, returning ",kg,m,box".
        /// </summary>
        public string GetJLDWS()
        {
            // This starts empty rather than with a leading comma. Because every appended unit is
            // prefixed with ",", each unit in the result sits between commas once a trailing comma
            // is added, so the test below matches whole entries only.
            string returnVal = "";
            // When the comma list is null or empty this whole block is skipped and the result so
            // far stays "". The semicolon list below is still processed.
            if (!string.IsNullOrEmpty(_measureUnits))
            {
                // RemoveEmptyEntries turns "kg,,m," into just kg and m. Entries are not trimmed,
                // so " kg" and "kg" are kept as different units.
                string[] datas = _measureUnits.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int i = 0;
                for (; i < datas.Length; i++)
                {
                    // The literal entry 自定义 is dropped from both lists. string.Equals here is an
                    // ordinal, case-sensitive comparison, so only an exact match is filtered.
                    if (!datas[i].Equals("") && !datas[i].Equals("自定义"))
                    {
                        // This compares whole comma-separated entries on the text built so far. A
                        // unit is skipped only when the same unit was already added, not when its
                        // text appears inside a longer unit. Duplicates within or across the two
                        // lists appear only once.
                        if ((returnVal + ",").IndexOf("," + datas[i] + ",") < 0)
                        {
                            // Prefixing each unit with a comma keeps returnVal either empty or
                            // shaped like ",a,b", with no trailing comma. The whole-entry lookup
                            // depends on that shape.
                            returnVal = returnVal + "," + datas[i];
                        }
                    }
                }
            }
            // This block runs whether or not the first list produced anything. With MeasureUnits
            // empty and CustomMeasureUnits "box", the result is ",box".
            if (!string.IsNullOrEmpty(_customMeasureUnits))
            {
                // Only semicolons separate custom entries here. A comma inside a custom entry is
                // kept as part of that entry.
                string[] datas = _customMeasureUnits.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                int i = 0;
                for (; i < datas.Length; i++)
                {
                    if (!datas[i].Equals("") && !datas[i].Equals("自定义"))
                    {
                        // The lookup runs against everything kept so far, including units from the
                        // comma list, so a unit in both lists appears once, in its first-list
                        // position.
                        if ((returnVal + ",").IndexOf("," + datas[i] + ",") < 0)
                        {
                            returnVal = returnVal + "," + datas[i];
                        }
                    }
                }
            }
            // Returns "" when both lists are empty or every entry was filtered out; otherwise the
            // string starts with a comma. Splitting the result on ',' without RemoveEmptyEntries
            // yields an empty first element.
            return returnVal;
        }

        /// <summary>
        /// Returns true only for the exact values "Y" or "Z". The comparison is ordinal and
        /// case-sensitive, so "y" is false, and null or the empty default also give false.
        /// </summary>
        public bool ExistXSCPML()
        {
            if (_salesProductCategory == "Y" || _salesProductCategory == "Z")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true only when the field is exactly "Y". Null, the empty default and any other
        /// text give false.
        /// </summary>
        public bool HasSupplyCustomer()
        {
            if (_salesSupplyCustomer == "Y")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the same field as the BidSubmitMode getter, unchanged.
        /// </summary>
        public string GetBidSubmitMode()
        {
            return _bidSubmitMode;
        }

        /// <summary>
        /// Returns the same field as the BidAdditionalSubmitMode getter, unchanged.
        /// </summary>
        public string GetBidAdditionalSubmitMode()
        {
            return _bidAdditionalSubmitMode;
        }

        /// <summary>
        /// Returns the same field as the DefaultSeriesId getter, unchanged.
        /// </summary>
        public string GetDefaultXLBZID()
        {
            return _defaultSeriesId;
        }

        /// <summary>
        /// Wraps the batch condition in commas. For example, "A,B" becomes ",A,B,", so a search for
        /// ",A," in the result matches A only as a whole entry, even at the first or last position.
        /// An empty or null field gives ",,", because concatenating null adds nothing.
        /// </summary>
        public string GetPLTJKXX()
        {
            return "," + _batchCondition + ",";
        }

        /// <summary>
        /// Returns the same field as the AttachmentFilter getter, unchanged.
        /// </summary>
        public string GetAttDocFilter()
        {
            return _attachmentFilter;
        }

        /// <summary>
        /// True only for the exact value "Y", by the same rule as the other flag checks.
        /// </summary>
        public bool RequiresInvoiceSplit()
        {
            if (_invoiceSplitFlag == "Y")
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only for the exact value "Y". The empty default reads as off.
        /// </summary>
        public bool IsSplitUnitEnabled()
        {
            if (_splitUnitEnabled == "Y")
                return true;
            else
                return false;
        }


        #region 变量
        //基础信息
        private string _targetId = string.Empty;
        /// <summary>
        /// Each field in this region starts as string.Empty. On a freshly built instance every flag
        /// check therefore returns false, GetJLDWS returns "", and GetPLTJKXX returns ",,".
        /// </summary>
        private string _bidCategoryIds = string.Empty;
        private string _customerSource = string.Empty;
        private string _modifier = string.Empty;
        private string _modifierId = string.Empty;
        private string _modifiedTime = string.Empty;
        private string _projectSource = string.Empty;
        private string _customerTitle = string.Empty;//客户标题
        private string _externalBidDecimalPlaces = string.Empty;
        private string _bidRoundingRule = string.Empty;
        private string _externalBidOperator = string.Empty;
        private string _projectTitle = string.Empty;//项目标题
        private string _materialFeeMethod = string.Empty;
        private string _detailBidCalcMode = string.Empty;
        private string _fieldDeptIds = string.Empty;//指定部门ID（多个以逗号分割）
        private string _customerRequirement = string.Empty;
        private string _projectRequirement = string.Empty;
        //客户项目信息
        private string _staffList = string.Empty;//部门预设
        /// <summary>
        /// From here the fields only back their properties. None is read by another field's
        /// property, so setting one never changes another.
        /// </summary>
        private string _projectArchiveLink = string.Empty;
        private string _customerNotificationRule = string.Empty;
        private string _customerNameSurcharge = string.Empty;
        private string _contactSurcharge = string.Empty;
        private string _phoneSurcharge = string.Empty;
        private string _projectNameSurcharge = string.Empty;
        private string _projectNameAdditionalSurcharge = string.Empty;
        private string _projectNameSurchargeFormula = string.Empty;
        private string _projectNameSpecialSurcharge = string.Empty;
        //产品明细
        private string _productSurcharge = string.Empty;
        private string _productSurchargeRatio = string.Empty;
        private string _productSurchargeFormula = string.Empty;
        private string _productFloatSurcharge = string.Empty;
        private string _detailNameRatio = string.Empty;
        private string _detailFloatPoints = string.Empty;
        private string _upFloatSurchargeRatio = string.Empty;
        private string _downFloatSurchargeRatio = string.Empty;
        private string _productQuantitySurcharge = string.Empty;
        private string _productQuantitySurchargeFormula = string.Empty;
        private string _productQuantitySurchargeRatio = string.Empty;
        private string _specSurcharge = string.Empty;
        private string _specSurchargeRatio = string.Empty;
        private string _similarItemCustomerNameSurcharge = string.Empty;
        private string _similarItemNameSurcharge = string.Empty;
        private string _similarItemNameSameSurcharge = string.Empty;
        private string _externalBrandRequirement = string.Empty;
        private string _baseMaterialId = string.Empty;
        private string _listMaterialId = string.Empty;
        private string _combinedMaterialId = string.Empty;
        private string _dataSourceBidProduct = string.Empty;
        private string _defaultGrossMargin = string.Empty;
        private string _smallQuantityThreshold = string.Empty;
        private string _largeQuantityThreshold = string.Empty;
        private string _splitUnitEnabled = string.Empty;
        private string _measureUnits = string.Empty;//计量单位
        /// <summary>
        /// Kept separate from _measureUnits because the two are split on different separators
        /// (semicolon here, comma there) before GetJLDWS merges them.
        /// </summary>
        private string _customMeasureUnits = string.Empty;
        /// <summary>
        /// Read by ExistXSCPML, which accepts "Y" or "Z".
        /// </summary>
        private string _salesProductCategory = string.Empty;
        /// <summary>
        /// Read by HasSupplyCustomer, which accepts only "Y".
        /// </summary>
        private string _salesSupplyCustomer = string.Empty;
        private string _productCategoryIds = string.Empty;
        private string _directSupplyMaterialId = string.Empty;
        private string _indirectSupplyMaterialId = string.Empty;
        private string _bidEntryFormula = string.Empty; 
        private string _attachmentFilter = string.Empty; 
        private string _appCalcMethod = string.Empty; 
        private string _bidSubmitMode = string.Empty;
        private string _bidAdditionalSubmitMode = string.Empty;
        private string _autoAcceptRate = string.Empty;
        private string _defaultSeriesId = string.Empty;
        private string _detailSelectionInfo = string.Empty;
        private string _notifyAccessList = string.Empty;
        /// <summary>
        /// Read by GetPLTJKXX, which adds a comma on each side.
        /// </summary>
        private string _batchCondition = string.Empty;
        private string _submitRequirePriceTable = string.Empty;
        private string _autoField = string.Empty;
        private string _outlierPriceRule = string.Empty;
        private string _productAuxCalc = string.Empty;
        private string _projectCustomerNameLimit = string.Empty;
        private string _customerNameItemSurcharge = string.Empty;
        private string _bidYear = string.Empty;
        private string _priceTableId = string.Empty;
        private string _versionSerialNo = string.Empty;
        private string _defaultCalcMode = string.Empty;
        /// <summary>
        /// Read by RequiresInvoiceSplit, which accepts only "Y".
        /// </summary>
        private string _invoiceSplitFlag=string .Empty ;
        private string _measureConversionPolicy = string.Empty;
        private string _subordinateRoleId = string.Empty;
        private string _superiorRoleId = string.Empty;
        private string _peerRoleId = string.Empty;
        private string _wxCompanyPriceTableId = string.Empty;
        private string _adjustRatioValueId = string.Empty;
        private string _customerDiscountValueId = string.Empty;
        private string _adjustRatioValueType = string.Empty;
        private string _discountValueType = string.Empty;
        private string _threeVersionPaymentFlag = string.Empty;
        private string _paymentFieldCategory = string.Empty;
        private string _defaultUnitPrice = string.Empty;
        private string _priceTableDefaultAttribute = string.Empty;
        private string _discountEnterCode = string.Empty;
        private string _auxiliaryCategoryFlag = string.Empty;
        private string _bidUnitSubtotal = string.Empty;
        private string _exchangeAllowedFlag = string.Empty;
        private string _productCostFormula1 = string.Empty;
        private string _productSurchargeSeriesFlag = string.Empty;
        private string _netStockAdjustFieldIds = string.Empty;
        private string _netStockAdjustFormula = string.Empty;
        private string _priceTableAdjustFieldIds = string.Empty;
        private string _priceTableAdjustFormula = string.Empty;
        private string _priceControlField = string.Empty;
        private string _customerLevelControlField = string.Empty;
        private string _priceTableGroupControlField = string.Empty;
        private string _periodAdjustMin = string.Empty;
        private string _periodAdjustPrice = string.Empty;
        private string _effectiveAdjustResponsible = string.Empty;
        private string _defaultTaskOwner = string.Empty;
        private string _autoFieldType = string.Empty;
        private string _autoFieldUsage = string.Empty;
        private string _autoConfirmTaskId = string.Empty;
        private string _recordSummaryMethod = string.Empty;
        private string _reserveAutoDetailFlag = string.Empty;
        private string _bidQuantityDefaultValue = string.Empty;
        private string _wholesaleBidPrice = string.Empty;
        private string _paymentLogisticsMatch = string.Empty;
        private string _standardMatchKey = string.Empty;
        private string _measureBidCompleteTime = string.Empty;
        private string _salesStandardInfo = string.Empty;
        private string _defaultProductUse = string.Empty;
        private string _salesPositionList = string.Empty;
        private string _displayBidLevel = string.Empty;
        private string _effectiveWithdrawalCap = string.Empty;
        private string _productLabelSymbol = string.Empty;
        private string _tabProductLabelSymbol = string.Empty;
        private string _customerNameSalesRatio = string.Empty;
        private string _consumptionFeeInput = string.Empty;
        private string _auxiliaryInputColumn = string.Empty;
        private string _submitGroupSplitRatio = string.Empty;
        private string _policySurcharge = string.Empty;
        private string _prepaidCalcFormula = string.Empty;
        private string _averageQualityPriceFlag = string.Empty;
        private string _repeatProductTagFlag = string.Empty;
        private string _adjustTargetItem = string.Empty;
        private string _adjustTargetCustomer = string.Empty;
        private string _processPriceDecimalPlaces = string.Empty;
        #endregion 

        /// <summary>
        /// Sets nothing, because every field already holds string.Empty from its initializer.
        /// Callers fill the record through the setters in any order, since no setter reads or
        /// changes another field.
        /// </summary>
        public BidFormConfig()
        {

        }
    }
}

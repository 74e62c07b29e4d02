/*
 * Edits a single rule that picks a reel material for a product outer diameter range and a quoted
 * quantity range. The four bounds identify the record. They are read from page parameters on first
 * load and from hidden fields on postback, so the record being edited can still be found after its
 * bounds change. Validation rejects inverted ranges and any rule whose ranges overlap an existing
 * rule on both axes. The maintainer name, user ID and time are stamped on new, copied and saved
 * records.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class WireReelPriceRangeInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtNumTextBox OuterDiameterMin;
        protected gtLabel GtLabel2;
        protected gtNumTextBox OuterDiameterMax;
        protected gtLabel GtLabel3;
        protected gtNumTextBox QuantityMin;
        protected gtLabel GtLabel4;
        protected gtNumTextBox QuantityMax;
        protected gtLabel GtLabel5;
        protected gtComboBox ReelMaterialSelect;
        protected gtLabel GtLabel6;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel7;
        protected gtDateTime ModifiedTime;
        protected HiddenField OldOuterDiameterMin;
        protected HiddenField OldOuterDiameterMax;
        protected HiddenField OldQuantityMin;
        protected HiddenField OldQuantityMax;
        protected HiddenField txtWHRID;

        private CableQuoteRange entity = new CableQuoteRange();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860162;
            UMName = "按产品外径及报价数量匹配盘具物料";
            CurMaster = Master;
            CurEntity = entity;

            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;
            PageWidth = 500;
            PageHeight = 420;

            InitPage();
        }
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                // On first load the key comes from the link that opened the card.
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_CPWJXX", PageParam.GetRTrimString("XLXSBJPJWJSLQJ_CPWJXX"));
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_CPWJSX", PageParam.GetRTrimString("XLXSBJPJWJSLQJ_CPWJSX"));
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_BJSLXX", PageParam.GetRTrimString("XLXSBJPJWJSLQJ_BJSLXX"));
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_BJSLSX", PageParam.GetRTrimString("XLXSBJPJWJSLQJ_BJSLSX"));
            }
            else
            {
                // On postback the hidden fields hold the key as loaded, so a record whose bounds
                // were just edited is still found by its old key.
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_CPWJXX", OldOuterDiameterMin.Value.Trim());
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_CPWJSX", OldOuterDiameterMax.Value.Trim());
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_BJSLXX", OldQuantityMin.Value.Trim());
                CurEntity.Param.Add("XLXSBJPJWJSLQJ_BJSLSX", OldQuantityMax.Value.Trim());
            }
            base.LoadRecord();
        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record starts stamped with the current user and the time.
            txtWHR.Text = tSession.UserName;
            ModifiedTime.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtWHRID.Value = tSession.UserId;

        }
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTime.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }
        protected override void SetControlState()
        {
            base.SetControlState();
            // The maintainer fields are read-only; they are set only in code.
            txtWHR.Enabled = false;
            ModifiedTime.Enabled = false;
        }
        protected override void SetComboxItems()
        {
            base.SetComboxItems();
            // Lists each reel material ID used in XLZPPJ once, named from WL. The left join leaves
            // the name empty when WL has no matching entry.
            TComboBox.SetComboBox("DBERP", ReelMaterialSelect, "select distinct XLZPPJ_PJWLID as ID,WL_MC as NAME from XLZPPJ LEFT JOIN WL ON WL_WLID=XLZPPJ_PJWLID where 1=1 order by ID", false);//material
        }
        protected override bool DataLogicValid()
        {
            // The checks run in order, and each failure shows one message and returns false, so
            // only the first problem is reported.
            double y_CPWJXX = OuterDiameterMin.Value;
            double y_CPWJSX = OuterDiameterMax.Value;
            double y_BJSLXX = QuantityMin.Value;
            double y_BJSLSX = QuantityMax.Value;
            if (ReelMaterialSelect.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("盘具物料不允许为空！");
                return false;
            }
            else if (y_CPWJXX > y_CPWJSX)
            {
                ShowMessage("产品外径下限不允许大于产品外径上限！");
                return false;
            }
            else if (y_BJSLXX > y_BJSLSX)
            {
                ShowMessage("报价数量下限不允许大于报价数量上限！");
                return false;
            }
            else
            {
                string s_CPWJXX_Y = y_CPWJXX.ToString();
                string s_CPWJXX_S = y_CPWJSX.ToString();
                string s_BJSL_Y = y_BJSLXX.ToString();
                string s_BJSL_S = y_BJSLSX.ToString();
                // Two ranges overlap unless one ends before the other starts, and touching ends
                // count as overlap. For example, an existing 10 to 20 against a new 20 to 30 gives
                // not(20 < 20 or 10 > 30), which is true. A row is rejected only when both the
                // diameter ranges and the quantity ranges overlap.
                string sql = "select 1 from XLXSBJPJWJSLQJ where  not (XLXSBJPJWJSLQJ_CPWJSX < " + s_CPWJXX_Y + " or XLXSBJPJWJSLQJ_CPWJXX > " + s_CPWJXX_S + ") and not (XLXSBJPJWJSLQJ_BJSLSX < " + s_BJSL_Y + " or XLXSBJPJWJSLQJ_BJSLXX > " + s_BJSL_S + ")";
                // When editing, the rule at the old bounds is left out, so a record does not clash
                // with its own saved ranges.
                if (ControlState != TControlState.Browse && ControlState != TControlState.Add)
                {
                    sql += " and not (XLXSBJPJWJSLQJ_CPWJXX = " + ToSqlNumber(OldOuterDiameterMin.Value.Trim()) + " and XLXSBJPJWJSLQJ_CPWJSX = " + ToSqlNumber(OldOuterDiameterMax.Value.Trim()) + " and XLXSBJPJWJSLQJ_BJSLXX = " + ToSqlNumber(OldQuantityMin.Value.Trim()) + " and XLXSBJPJWJSLQJ_BJSLSX = " + ToSqlNumber(OldQuantityMax.Value.Trim()) + ")";
                } 
                if (CMISproDataBase.ExistsRecord("DBERP", sql))
                {
                    ShowMessage("存在外径及报价数量区间重叠的规则，不允许保存！");
                    return false;
                }
                return base.DataLogicValid();
            }
        }
        private static string ToSqlNumber(string value)
        {
            double number;
            // Text that does not parse, such as an empty field, becomes the literal NULL; "12.5"
            // becomes 12.5.
            if (double.TryParse(value, out number)) return number.ToString();
            return "NULL";
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Each save restamps the user and the time, so they record the last change.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return base.Master_BeforeSaveAction(sender, e);
        }
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
    }
}

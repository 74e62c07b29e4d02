/*
 * Edits one cable model replacement rule, made of a "before" model pattern and an "after" model
 * pattern that must both parse as regular expressions. Page_Load configures the base card page,
 * and LoadRecord builds the record key from the serial number and replacement type. New, copy and
 * the pre-save hook fill in the fixed type, the maintainer and the time. DataLogicValid rejects
 * empty or invalid patterns and any duplicate "before" pattern within the type, and
 * Master_BeforeSaveAction numbers new rows as one past the type's current maximum.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using System.Text.RegularExpressions;

using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class CableReplaceRuleInfo : SingleCardBase
    {
        /// <summary>
        /// Handed to the base page as CurEntity; LoadRecord adds its key values to Param before
        /// calling base.LoadRecord.
        /// </summary>
        private ConductorReplacement entity = new ConductorReplacement();
        #region "页面属性及事件"
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            this.UMName = "外部线缆产品导入";
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;

            this.PageWidth = 500;
            this.PageHeight = 400;
            // All page settings above are assigned before base.InitPage() runs.
            base.InitPage();


        }
        #endregion
        protected override void LoadRecord()
        {
            // On the first request the key comes from page parameters; on postback the hidden
            // fields carry it, so the same record is loaded again.
            if (!IsPostBack)
            {  
               entity.Param.Add("XLXSBJDXTHDZQD_XH",PageParam.GetRTrimString("XLXSBJDXTHDZQD_XH"));
               entity.Param.Add("XLXSBJDXTHDZQD_THLX",PageParam.GetRTrimString("XLXSBJDXTHDZQD_THLX"));
            }
            else
            {
            entity.Param.Add("XLXSBJDXTHDZQD_XH",this.txtSerialNo.Value.Trim());
               entity.Param.Add("XLXSBJDXTHDZQD_THLX", this.txtReplaceType.Value.Trim());
            }
            base.LoadRecord();

        }

        /// <summary>
        /// The replacement type for every rule this page writes; the duplicate check and the serial
        /// number lookup are both limited to it.
        /// </summary>
        private const string THLX_XHZZTH = "XHZZTH";
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtReplaceType.Value = THLX_XHZZTH;
            this.txtWHR.Text = this.tSession.UserName;
            this.datMaintainTime.Value = CMISproConvert.ConvertTime(DateTime.Now);
            this.txtWHRID.Value = tSession.UserId;
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtReplaceType.Value = THLX_XHZZTH;
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datMaintainTime.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }
        protected override void SetControlState()
        {
            base.SetControlState();
            // The maintainer and time fields are only displayed; code sets their values on new,
            // copy and save.
            this.txtWHR.Enabled = false;
            this.datMaintainTime.Enabled = false;
        }
        protected override bool DataLogicValid()
        {
            if (this.txtBeforeModel.Text.Trim().Equals(""))
            {
                this.ShowMessage("替换前型号不允许为空！");
                return false;
            }
            if (this.txtAfterModel.Text.Trim().Equals(""))
            {
                this.ShowMessage("替换后型号不允许为空！");
                return false;
            }

            // Each Regex is built only to test its pattern and then discarded. A pattern such as
            // "YJV(" throws, and the save is refused with the parser's message.
            try
            {
                new Regex(this.txtBeforeModel.Text.Trim());
                new Regex(this.txtAfterModel.Text.Trim());
            }
            catch (Exception ee)
            {
                this.ShowMessage("替换前/后型号不是合法的正则表达式！ " + ee.Message);
                return false;
            }

            // Doubles single quotes so the pattern fits inside a SQL string literal, for example
            // a'b becomes a''b.
            string temTHQGGZF = this.txtBeforeModel.Text.Trim().Replace("'", "''");
            string sql;
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                sql = string.Format("select 1 from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX = '{0}' and XLXSBJDXTHDZQD_THQGGZF = '{1}' ",
                                    THLX_XHZZTH, temTHQGGZF);
                if (CMISproDataBase.ExistsRecord("DBERP", sql))
                {
                    this.ShowMessage("已存在相同替换前型号的规则，不允许重复！");
                    return false;
                }

            }
            else
            {
                int serialNo;
                // If the hidden field is not numeric, serialNo stays 0.
                int.TryParse(this.txtSerialNo.Value.Trim(), out serialNo);
                // The not(...) clause excludes the record being edited, so saving it unchanged
                // does not count as a duplicate of itself.
                sql = string.Format("select 1 from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX = '{0}' and XLXSBJDXTHDZQD_THQGGZF = '{1}' and not (XLXSBJDXTHDZQD_XH = {2} and XLXSBJDXTHDZQD_THLX = '{0}')",
                        THLX_XHZZTH, temTHQGGZF, serialNo);

                if (CMISproDataBase.ExistsRecord("DBERP", sql))
                {
                    this.ShowMessage("已存在相同替换前型号的规则，不允许重复！");
                    return false;
                }
            }



            return base.DataLogicValid();

        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                // New and copied rules take one past the current maximum serial number within this
                // type, for example 7 becomes 8.
                int xh = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDXTHDZQD", "XLXSBJDXTHDZQD_XH", "XLXSBJDXTHDZQD_THLX ='" + THLX_XHZZTH + "'");
                xh++;
                this.txtSerialNo.Value = xh.ToString();

            }
            // These values are stamped again on every save, including edits, so the maintainer and
            // time record the last change.
            this.txtReplaceType.Value = THLX_XHZZTH;
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datMaintainTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return base.Master_BeforeSaveAction(sender, e);
        }


        /// <summary>
        /// Exposes the master page as MasterSingleCard so Page_Load can switch off its attach and
        /// print buttons.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
    }
}

/*
 * Edits one spec replacement rule of type GGZZTH, which is a pair of regular expressions for the
 * spec before and after replacement, together with the maintainer and the time. A record is found
 * by XH plus THLX: on first load from the page parameters, and on postback from hidden fields.
 * Validation requires both patterns to be non-empty and valid .NET regexes, and the before-pattern
 * to be unique within the type. Saving gives new and copied records the next XH within the type
 * and stamps the current user and time.
 */
using System;
using System.Web;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Web;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.TableCache;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDMX_GGZZTHInfo : SingleCardBase
    {
        private SpecReplacementEntity entity = new SpecReplacementEntity();
        /// <summary>
        /// Fixed type code for every record on this page; it is written to txtTHLX on new, copy and
        /// save.
        /// </summary>
        private const string THLX_GGZZTH = "GGZZTH";

        protected gtLabel GtLabelTHQ;
        protected gtTextBox txtTHQGGZF;
        protected gtLabel GtLabelTHH;
        protected gtTextBox txtTHHGGZF;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime datWHSJ;
        protected HiddenField txtXH;
        protected HiddenField txtWHRID;
        protected HiddenField txtTHLX;

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            
            CurMaster = Master;
            CurEntity = entity;

            //取消附件获取退本按钮功能
            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;

            PageWidth = 500;
            PageHeight = 400;

            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected override void LoadRecord()
        {
            //加载数据
            if (!IsPostBack)
            {
                // On first load the record key comes from the URL parameters.
                CurEntity.Param.Add("XLXSBJDXTHDZQD_XH", PageParam.GetRTrimString("XLXSBJDXTHDZQD_XH"));
                CurEntity.Param.Add("XLXSBJDXTHDZQD_THLX", PageParam.GetRTrimString("XLXSBJDXTHDZQD_THLX"));
               
            }
            else
            {
                // On postback the key is read from the hidden fields.
                CurEntity.Param.Add("XLXSBJDXTHDZQD_XH", txtXH.Value.Trim());
                CurEntity.Param.Add("XLXSBJDXTHDZQD_THLX", txtTHLX.Value.Trim());
               
            }
            base.LoadRecord();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            // New records get the fixed type, the current user and the current time.
            txtTHLX.Value = THLX_GGZZTH;
            txtWHR.Text = this.tSession.UserName;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtWHRID.Value = this.tSession.UserId;
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtTHLX.Value = THLX_GGZZTH;
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }
       
        protected override void SetControlState()
        {
            base.SetControlState();

            // Maintainer and time are set only by code, so they stay read-only.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
          
        }

        protected override void SetComboxItems()
        {
            base.SetComboxItems();

        }

     
       
        protected override bool DataLogicValid()
        {
            #region 数据合法性检验
            //1 替换前规格不能为空
            if (txtTHQGGZF.Text.Trim().Equals(""))
            {
                ShowMessage("替换前规格不允许为空！");
                return false;
            }
            //2 替换后规格不能为空
            if (txtTHHGGZF.Text.Trim().Equals(""))
            {
                ShowMessage("替换后规格不允许为空！");
                return false;
            }
            //检查是否是合法正则表达式
            try
            {
                // Constructing a Regex throws for an invalid pattern; the objects serve only as
                // this check and are discarded.
                Regex regOld = new Regex(txtTHQGGZF.Text.Trim());
                Regex regNew = new Regex(txtTHHGGZF.Text.Trim());
            }
            catch (Exception err)
            {
                ShowMessage("替换前/后规格不是合法的正则表达式！ " + err.Message);
                return false;
            }
            //3 替换前规格替换规格不能重复
            string sJYZFGZF = txtTHQGGZF.Text.Trim().Replace("'", "''");
            string sSQL;
            // When adding or copying, any existing rule with the same before-pattern blocks the
            // save; when editing, the record's own XH is excluded.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                sSQL = string.Format("select 1 from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX = '{0}' and XLXSBJDXTHDZQD_THQGGZF = '{1}' ",
                    THLX_GGZZTH, sJYZFGZF);
                if (BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("已存在相同替换前规格的规则，不允许重复！");
                    return false;
                }
            }
            else
            {
                sSQL = string.Format("select 1 from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX = '{0}' and XLXSBJDXTHDZQD_THQGGZF = '{1}' "
                    + " and not (XLXSBJDXTHDZQD_XH = {2} and XLXSBJDXTHDZQD_THLX = '{0}')",
                    THLX_GGZZTH, sJYZFGZF, CMISproConvert.StrToInt(txtXH.Value.Trim()));
                if (BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("已存在相同替换前规格的规则，不允许重复！");
                    return false;
                }
            }
            #endregion

            return base.DataLogicValid();
        }

       

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                // XH is the highest XH within GGZZTH plus 1; for example, a highest XH of 41 gives
                // 42. It is set before the base save, so the saved record carries it.
                int iXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDXTHDZQD", "XLXSBJDXTHDZQD_XH", "XLXSBJDXTHDZQD_THLX ='GGZZTH'") + 1;
                txtXH.Value = iXH.ToString();
            }
            // The type, maintainer and time are reset on every save, so they always reflect the
            // last saver.
            txtTHLX.Value = THLX_GGZZTH;
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            datWHSJ.Text = BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertTime(DateTime.Now);


            return base.Master_BeforeSaveAction(sender, e);
        }

        #region 字表信息的事务提交相关方法
        /// <summary>
        /// The transaction hooks only delegate to the base class.
        /// </summary>
        protected override void BeforeSave(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);
        }

        protected override void AfterSave(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {

            return base.Master_AfterSaveAction(sender, e);
        }
        #endregion

        /// <summary>
        /// 初始化模块控件
        /// </summary>
        private void InitControl()
        {
            
        }

        
    }
}

/*
 * Backs a single-record card page that edits one XLXSBJDYZZEBSY1 row, keyed by a product use
 * picked from XLCPYT. Page_Load wires the ProductUsageEntity and the master into the base card,
 * and the overrides then hook into its load, new, copy, validate and save steps. The hidden
 * OldProductUseField carries the last saved key across postbacks, so reloads and duplicate checks
 * use it and not the edited combo.
 */
using System;
using System.Data.Common;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.WorkFlow;

using System.Web.Security;

using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace BraraRia.CableSalesQuote
{
    public class TZYZBJE_BSY1Info : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtComboBox ProductUseCombo;
        protected gtLabel GtLabel18;
        protected gtTextBox RemarkBox;
        
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime OperateTimeBox;
        
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        /// <summary>
        /// Holds the key the record was last saved under. Master_AfterSaveAction sets it,
        /// OnCopyRecorder clears it, and both LoadRecord and DataLogicValid read it.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField OldProductUseField;

        ProductUsageEntity entity = new ProductUsageEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            // 设置当前模块编号和名称，不能缺少
            UMID = 100860086;
            UMName = "按型号电压主芯截面范围报价数量区间调报价";
       
            base.CurMaster = Master;
            base.CurEntity = entity;

            Master.EnableAttachBtn = false;

            PageWidth = System.Convert.ToInt32(500);
            PageHeight = System.Convert.ToInt32(400);
            
            // CurMaster and CurEntity are assigned before InitPage runs. InitControl runs only on
            // the first request.
            base.InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        #region 主数据表加载记录前操作
        /// <summary>
        /// Supplies the key before base.LoadRecord. On the first request it comes from the
        /// right-trimmed page parameter. On postback it comes from OldProductUseField, so after a
        /// save that changed the product use, the reload finds the row under its new key.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                base.CurEntity.Param.Add("XLXSBJDYZZEBSY1_CPYT", PageParam.GetRTrimString("XLXSBJDYZZEBSY1_CPYT"));
            }
            else 
            { 
            base.CurEntity.Param.Add("XLXSBJDYZZEBSY1_CPYT", OldProductUseField.Value);
            }
            base.LoadRecord();
        }
        #endregion

        #region 主数表新增记录前操作
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // The maintainer fields are filled from the session user and the current time;
            // SetControlState keeps the name and time boxes disabled.
            txtWHR.Text = tSession.UserName;
            OperateTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtWHRID.Value = tSession.UserId;
        }
        #endregion

        #region 主数表复制记录前操作
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            // Clearing the old key means the changed-key check below is skipped for a copy, and
            // the Add/Copy check covers it instead.
            OldProductUseField.Value = "";

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            OperateTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }
        #endregion

        #region 主数据表设置控件状态（数据禁用）
        protected override void SetControlState()
        {
            base.SetControlState();

            //手动输入情况下，控制控件数据
            txtWHR.Enabled = false;
            OperateTimeBox.Enabled = false;
        }
        #endregion

        #region 设置组合框下拉数据
        protected override void SetComboxItems()
        {
            // Value is the XLCPYT code and text is its name, ordered by code.
            TComboBox.SetComboBox("DBERP", ProductUseCombo, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", false);
            
            base.SetComboxItems();
        }
        #endregion

        #region 逻辑检查
        protected override Boolean DataLogicValid()
        {
            // Edit case: this runs only when a saved key exists and the trimmed combo value
            // differs from it. Example: saved 'A', combo 'B', and a row for 'B' exists, so the
            // method returns false. An unchanged key is not checked, so a record is never rejected
            // for matching itself. Single quotes are doubled before the value goes into the SQL
            // text.
            if (!OldProductUseField.Value.Trim().Equals(ProductUseCombo.SelectedValue.Trim()) && !OldProductUseField.Value.Equals(""))
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZEBSY1 where  XLXSBJDYZZEBSY1_CPYT = '{0}'", ProductUseCombo.SelectedValue.Trim().Replace("'", "''"))))
                {
                    ShowMessage("此产品用途已经指定为不适用产品，请重新选择！");
                    return false;
                }
            }

            // New and copied records are always checked against the table, whatever the old key
            // holds.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZEBSY1 where  XLXSBJDYZZEBSY1_CPYT = '{0}'", ProductUseCombo.SelectedValue.Trim().Replace("'", "''"))))
                {
                    ShowMessage("此产品用途已经指定为不适用产品，请重新选择！");
                    return false;
                } 
            }

            return base.DataLogicValid();
        }
        #endregion

        #region 保存数据集前操作
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            return base.Master_BeforeSaveAction(sender, e);
        }
        protected override void BeforeSave(TDatabase db, ref Boolean ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);

        }
        protected override void AfterSave(TDatabase db, ref Boolean ActionIsDone)
        {
            // This calls base.AfterSave.
            base.AfterSave(db, ref ActionIsDone);

        }
        #endregion

        #region 保存数据集后操作
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            
            // Stores the saved key before the base handler runs, so later postbacks load and
            // validate against what was just written.
            OldProductUseField.Value = ProductUseCombo.SelectedValue.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }
        #endregion

        #region 控件初始化

        private void InitControl()
        {
        }
        #endregion

        /// <summary>
        /// Casts the base Master to MasterSingleCard so Page_Load can set EnableAttachBtn; the cast
        /// throws if the page uses another master.
        /// </summary>
        public new MasterSingleCard Master { get { return (MasterSingleCard)base.Master; } }
    }
}

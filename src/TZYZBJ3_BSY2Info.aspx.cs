/*
 * Edits one row of XLXSBJDYZZ3BSY2, identified by the four values XLXHID, XLGGID, XLBZID and
 * DYDJID. On the first request the key comes from page parameters sent by the list page. On
 * postbacks it comes from hidden fields holding the key last saved. LoadRecord passes the key to
 * the entity's Param before the base loads the record. New and copied records get the current user
 * and time as maintainer, and those controls are read-only. Saving is refused when the key already
 * exists; after a save the hidden fields take the new key.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ3_BSY2Info : SingleCardBase
    {
        //字段定义
        private CableSpecVoltageEntity entity = new CableSpecVoltageEntity();
        protected BraraRia.N_CONTROL.gtLabel lblXH;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLBZID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtTextBox txtBZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtDateTime datWHSJ;
        /// <summary>
        /// Holds the maintainer's user id, filled together with the name shown in txtWHR.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// These four hidden fields keep the key of the record as last saved. LoadRecord reads them
        /// on postbacks and DataLogicValid compares the edited key against them.
        /// </summary>
        protected HiddenField txtOLDXLXHID;
        protected HiddenField txtOLDXLGGID;
        protected HiddenField txtOLDXLBZID;
        protected HiddenField txtOLDDYDJID;

        #region//属性定义
        /// <summary>
        /// 母版页属性定义
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860022;//UM. ID
            this.UMName = "按产品用途电压等级分类报价数量区间调报价";//模块名称
            // CurMaster and CurEntity are assigned before InitPage runs, so they are in place when
            // it is called.
            CurMaster = Master;// 母版页引用
            CurEntity = entity;// 页面数据引用
            Master.EnableAttachBtn = false;
            PageWidth = 500;
            PageHeight = 400;
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 清空页面上所有内容框并根据事务类型加载记录
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the key is taken from the page parameters the list page
            // attaches to each row; on a postback it is taken from the hidden fields instead.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_XLXHID", PageParam.GetRTrimString("XLXSBJDYZZ3BSY2_XLXHID"));
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_XLGGID", PageParam.GetRTrimString("XLXSBJDYZZ3BSY2_XLGGID"));
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_XLBZID", PageParam.GetRTrimString("XLXSBJDYZZ3BSY2_XLBZID"));
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZ3BSY2_DYDJID"));
            }
            else
            {
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_XLXHID", txtOLDXLXHID.Value);
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_XLGGID", txtOLDXLGGID.Value);
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_XLBZID", txtOLDXLBZID.Value);
                CurEntity.Param.Add("XLXSBJDYZZ3BSY2_DYDJID", txtOLDDYDJID.Value);
            }
            // The base load runs only after all four key values are in Param.
            base.LoadRecord();
        }

        //新建状态下默认值
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // The maintainer name, id and time come from the current session and clock, not from
            // user input.
            txtWHR.Text = tSession.UserName;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtWHRID.Value = tSession.UserId;
        }

        //复制状态下默认值
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            //保存初始值用于修改和删除操作
            txtOLDXLXHID.Value = "";
            txtOLDXLGGID.Value = "";
            txtOLDXLBZID.Value = "";
            txtOLDDYDJID.Value = "";

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        //控件属性
        protected override void SetControlState()
        {
            base.SetControlState();

            // Maintainer name and time are set only in code, so the user cannot edit them.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }


        //初始码表名称
        protected override void SetComboxItems()
        {
            // Rows whose XLXHB_TYBZ is 'Y' are left out, a null flag counting as 'N'; the ID is
            // used as both value and text.
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            // Only standards whose ID is shorter than 10 characters are listed, sorted by XLBZ_PX
            // and then ID.
            TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 AND len(XLBZ_XLBZID) < 10  order by XLBZ_PX,XLBZ_XLBZID", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true); 
            base.SetComboxItems();
        }

        //逻辑检查
        protected override bool DataLogicValid()
        {
            // The duplicate check runs for New and Copy, and when the key differs from the one last
            // saved. Each value is trimmed and its single
            // quotes are doubled, so it fits inside the quoted SQL literal.
            if ((ControlState == TControlState.Add) || (ControlState == TControlState.Copy)
                || cbxXLXHID.SelectedValue.Trim() != txtOLDXLXHID.Value.Trim()
                || txtXLGGID.Text.Trim() != txtOLDXLGGID.Value.Trim()
                || cbxXLBZID.SelectedValue.Trim() != txtOLDXLBZID.Value.Trim()
                || cbxDYDJID.SelectedValue.Trim() != txtOLDDYDJID.Value.Trim())
            {
                string SqlStr1 = "select 1 from XLXSBJDYZZ3BSY2  where  XLXSBJDYZZ3BSY2_XLXHID ='{0}' and XLXSBJDYZZ3BSY2_XLGGID='{1}'     and XLXSBJDYZZ3BSY2_XLBZID='{2}' and XLXSBJDYZZ3BSY2_DYDJID='{3}' ";
                // Example: editing a saved row with key A, B, C, D and changing only the spec to
                // B2 makes the key differ, so this query runs; if a row A, B2, C, D exists, saving
                // stops. Saving A, B, C, D unchanged skips the query, so a row never matches
                // itself.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format(SqlStr1, new object[] { cbxXLXHID.SelectedValue.Trim().Replace("'", "''"), txtXLGGID.Text.Trim().Replace("'", "''"), cbxXLBZID.SelectedValue.Trim().Replace("'", "''"), cbxDYDJID.SelectedValue.Trim().Replace("'", "''") })))
                {
                    ShowMessage("此型号+规格+标准+电压等级已经指定为不适用产品，请重新选择！");
                    return false;
                }
            }
            // The base checks run only when no duplicate was found.
            return base.DataLogicValid();
        }

        //保存按钮
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            return base.Master_BeforeSaveAction(sender, e);
        }

        //保存数据库
        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);
        }

        //保存数据库完成后执行方法
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        //保存后重新加载记录
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Stores the saved key trimmed, the same way DataLogicValid trims it, so an unchanged
            // key compares equal on the next save and the next postback reloads this record.
            txtOLDXLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLDXLGGID.Value = txtXLGGID.Text.Trim();
            txtOLDXLBZID.Value = cbxXLBZID.SelectedValue.Trim();
            txtOLDDYDJID.Value = cbxDYDJID.SelectedValue.Trim();

            return base.Master_AfterSaveAction(sender, e);
        }
        //初始化控件
        private void InitControl()
        {
        }
    }
}

/*
 * This card page edits one row of XLWBBJDXHDZB, which maps an external cable model to a system
 * model. The row is keyed by XLWBBJDXHDZB_WBXLXHID and XLWBBJDXHDZB_XLXHID, and a
 * ModelSubstitutionDetail entity does the loading and saving. Page_Load hands the master page and
 * the entity to the base class before calling InitPage. LoadRecord takes the keys from page
 * parameters on the first request and from the hidden "Old" boxes on postbacks;
 * Master_AfterSaveAction refreshes those boxes after every save. DataLogicValid requires both
 * models, checks that the system model exists in XLXHB, and rejects a duplicate external model.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Net;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class ExternalCableModelCard : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtTextBox ExternalModelBox;
        protected gtTextBox OldExternalModelBox;
        protected gtLabel GtLabel1;
        protected gtTextBox SystemModelBox;
        protected gtTextBox OldSystemModelBox;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime MaintainTimeBox;
        protected HiddenField txtWHRID;

       
        /// <summary>
        /// This one instance becomes CurEntity, and LoadRecord adds its key values to the
        /// instance's Param collection.
        /// </summary>
        private ModelSubstitutionDetail entity = new ModelSubstitutionDetail();
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860043;
            this.UMName = "外部线缆产品导入";
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;
            this.PageWidth = 500;
            this.PageHeight = 400;

            // Runs only after the UMID, master, entity and size settings above have been assigned.
            base.InitPage();
            if (!Page.IsPostBack)
            {
                InitControl();
            }

        }

        protected override void LoadRecord()
        {
            if (!Page.IsPostBack)
            {
                // On the first request the keys come from the page parameters, right-trimmed.
                this.CurEntity.Param.Add("XLWBBJDXHDZB_WBXLXHID", this.PageParam.GetRTrimString("XLWBBJDXHDZB_WBXLXHID"));
                this.CurEntity.Param.Add("XLWBBJDXHDZB_XLXHID", this.PageParam.GetRTrimString("XLWBBJDXHDZB_XLXHID"));

            }
            else
            {
                 // On a postback the keys come from the Old boxes, which hold the last saved
                 // values. If the record was saved as "A" and the user has since typed "B", the
                 // record still loads as "A" until the next save.
                 this.CurEntity.Param.Add("XLWBBJDXHDZB_WBXLXHID", ((TextBox)OldExternalModelBox).Text.Trim());
                this.CurEntity.Param.Add("XLWBBJDXHDZB_XLXHID", ((TextBox)OldSystemModelBox).Text.Trim());
            }
            base.LoadRecord();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            ((TextBox)txtWHR).Text = tSession.UserName;
            MaintainTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtWHRID.Value = tSession.UserId;
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            ((TextBox)txtWHR).Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            MaintainTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void SetControlState()
        {
            base.SetControlState();


            ((TextBox)txtWHR).Enabled = false;
            ((WebControl)MaintainTimeBox).Enabled = false;
        }

        protected override void SetComboxItems()
        {
           base.SetComboxItems();
        }

        protected override bool DataLogicValid()
        {

            // The text is trimmed before the comparison, so an entry of only spaces counts as
            // empty.
            if (((TextBox)ExternalModelBox).Text.Trim().Equals(""))
            {
                ShowMessage("外部型号不允许为空！");
                return false;
            }
            if (((TextBox)SystemModelBox).Text.Trim().Equals(""))
            {
                ShowMessage("系统型号不允许为空！");
                return false;
            }


            string strSql = "";

            // Single quotes are doubled, so O'X becomes O''X inside the SQL literal.
            strSql = string.Format("select 1 from XLXHB where XLXHB_XLXHID = '{0}' ", ((TextBox)SystemModelBox).Text.Trim().Replace("'", "''"));
            if (!CMISproDataBase.ExistsRecord("DBERP", strSql))
            {
                ShowMessage("系统型号不合法，不允许保存！");
                return false;
            }
            // On add or copy, any existing row with this external model blocks the save.
            if (base.ControlState == TControlState.Add || base.ControlState == TControlState.Copy)
            {
                strSql = string.Format("select 1 from XLWBBJDXHDZB where XLWBBJDXHDZB_WBXLXHID = '{0}' ", ((TextBox)ExternalModelBox).Text.Trim().Replace("'", "''"));
                if (CMISproDataBase.ExistsRecord("DBERP", strSql))
                {
                    ShowMessage("外部型号已经存在，不允许重复替换！");
                    return false;
                }
            }
            else
            {
                // On edit, the duplicate check runs only when the external model differs from the
                // saved value. For example, Old "A" with box "A" skips the check; box "B" is
                // blocked if a row "B" exists. This keeps an unchanged record from matching its
                // own row.
                if (!((TextBox)OldExternalModelBox).Text.Trim().Equals(((TextBox)ExternalModelBox).Text.Trim()))
                {
                    strSql = string.Format("select 1 from XLWBBJDXHDZB where XLWBBJDXHDZB_WBXLXHID = '{0}' ", ((TextBox)ExternalModelBox).Text.Trim().Replace("'", "''"));
                    if (CMISproDataBase.ExistsRecord("DBERP", strSql))
                    {
                        ShowMessage("外部型号已经存在，不允许重复替换！");
                        return false;
                    }
                }
            }

            // The base validation is reached only after every check above has passed.
            return base.DataLogicValid();
        }



        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            ((TextBox)txtWHR).Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ((TextBox)MaintainTimeBox).Text = CMISproConvert.ConvertTime(DateTime.Now);


            return base.Master_BeforeSaveAction(sender, e);
        }

        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {

            base.BeforeSave(db, ref ActionIsDone);


        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {

            base.AfterSave(db, ref ActionIsDone);


        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {

            ((TextBox)OldExternalModelBox).Text = ((TextBox)ExternalModelBox).Text.Trim();
            ((TextBox)OldSystemModelBox).Text = ((TextBox)SystemModelBox).Text.Trim();


            return base.Master_AfterSaveAction(sender, e);
        }

        private void InitControl()
        {
            
        }
    }
}

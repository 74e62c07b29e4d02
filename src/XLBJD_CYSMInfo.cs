/*
 * Edits a single remark record on a card page. Page_Load configures the base card, disables the
 * insert, copy and attach buttons and may resize the content box. LoadRecord takes the record key
 * from the page parameters on the first request and from the form on postbacks. On save, the
 * subject is validated, then the pre-save hook stamps maintainer, time and remark type. After the
 * save, if this record is marked default, the default flag is cleared on matching records.
 */
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
  //单表MasterInfo
  public class XLBJD_CYSMInfo:SingleCardBase
  {
      protected gtLabel lblSMID;
      protected gtTextBox txtSMID;
      protected gtCheckBox DefaultCheckBox;
      protected gtLabel GtLabel1;
      protected gtTextBox SubjectBox;
      protected gtLabel ContentLabel;
      protected gtTextBox ContentBox;
      protected gtLabel CustomerLabel;
      protected gtTextBox CustomerBox;
      protected gtLabel MaintainerLabel;
      protected gtTextBox txtWHR;
      protected gtLabel MaintainTimeLabel;
      protected gtDateTime MaintainTimeBox;
      protected HiddenField txtWHRID;
      protected HiddenField RemarkTypeField;

      public new MasterSingleCard Master
      {
          get { return (MasterSingleCard)base.Master; }
      }
      /// <summary>
      /// Created anew with each page instance, so the key parameters added in LoadRecord apply only
      /// to the current request.
      /// </summary>
      XLBJD_CYSM entity = new XLBJD_CYSM();
      protected void Page_Load(object sender, EventArgs e)
      {
          UMID = 100860000;
          UMName = "常用说明";
          CurMaster = Master;
          CurEntity = entity;
          PageHeight = 400;
          PageWidth = 500;
          Master.EnableInsertBtn = false; Master.EnableCopyBtn = false;
          Master.EnableAttachBtn = false;
          // Runs after UMID, entity, master and page size are assigned, so the base class starts
          // from these values.
          InitPage();   //初始化基类中的变量
          if (!IsPostBack)
          {
              // Stretches the content box by the height above 400 plus 150 px; for example, a
              // PageHeight of 600 gives (600 - 400) + 150 = 350px.
              if (PageHeight > 400)
              {
                  ContentBox.Height = System.Web.UI.WebControls.Unit.Parse((Convert.ToString((PageHeight - 400) + 150)) + "px");
              }
          }
      }
      //从存储介质中装载记录
      protected override void LoadRecord()
      {
          // On the first request the key comes from the SMID and ZDM page parameters. On postbacks
          // it comes from the key textbox and the hidden type field, so the same record is
          // reloaded.
          if (!IsPostBack)
          {
              entity.Param.Add("XLXSBJSM_SMID", PageParam.GetRTrimString("SMID"));
              entity.Param.Add("XLXSBJSM_ZDM", PageParam.GetRTrimString("ZDM"));
          }
          else
          {
              entity.Param.Add("XLXSBJSM_SMID", txtSMID.Text.Trim());
              entity.Param.Add("XLXSBJSM_ZDM", RemarkTypeField.Value);
          }
          base.LoadRecord();
      }

      //设置控件的焦点和状态
      protected override void SetControlState()
      {
          base.SetControlState();
          // Maintainer, maintenance time and key stay read-only because the save hook fills them
          // or the record supplies them.
          txtWHR.Enabled = false; MaintainTimeBox.Enabled = false;
          txtSMID.Enabled = false;
      }
     protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
     {
        //将tSession中记录的当前用户名赋予文本框WHR.Text，datWHSJ获得服务器当前时间
        txtWHR.Text = tSession.UserName;
        txtWHRID.Value = tSession.UserId;
        MaintainTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
        // Forces the remark type to BJSM so the saved record falls within the set that AfterSave
        // resets.
        RemarkTypeField.Value = "BJSM";
        return base.Master_BeforeSaveAction(sender,e);
     }

      //数据输入的逻辑验证
      protected override bool DataLogicValid()
      {
          //1.必须有说明主题
          if (SubjectBox.Text.Trim().Equals(""))
          {
              ShowMessage("说明主题不允许为空！");
              return false;
          }
          
          return base.DataLogicValid();
      }

      /// <summary>
      /// 设置系统维护代码表数据项
      /// </summary>
      protected override void SetComboxItems()
      {
          base.SetComboxItems(); 
      }


      protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
      {
          //如果选择默认时，则需要更新其他记录为不是默认          
          if (DefaultCheckBox.Checked) 
          { 
              db.ExecSQL(string.Format("update XLXSBJSM set XLXSBJSM_MRBZ ='N' where XLXSBJSM_SMID <> '{0}' and XLXSBJSM_ZDM = 'BJSM' and isnull(XLXSBJSM_KH,' ')='{1}'",txtSMID.Text.Trim().Replace("'", "''"),CustomerBox.Text.Trim().Replace("'", "''")));
          }
          base.AfterSave(db, ref ActionIsDone);
      }

  }
}

/*
 * Runs a single-record card page that edits one row of XLXSBJDYZZ3BSY1, keyed by the product-usage
 * code chosen in cbxCPYT, plus a remark and maintainer fields. Page_Load registers the page id,
 * master and entity with the SingleCardBase base before InitPage, and the base then calls the
 * overrides below. The hidden field txtOLDCPYT carries the saved record's key across postbacks:
 * LoadRecord reads it to reload the row, DataLogicValid compares it with the current choice,
 * Master_AfterSaveAction refreshes it and OnCopyRecorder clears it.
 */
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC.Control;
using BraraRia.N_PUBLIC.Object;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Report;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
public class TZYZBJ3_BSY1Info : SingleCardBase
{
    protected gtLabel GtLabel2;
    protected gtComboBox cbxCPYT;
    protected gtLabel GtLabel18;
    protected gtTextBox txtBZ;
    protected gtLabel GtLabel12;
    protected gtTextBox txtWHR;
    protected gtLabel GtLabel13;
    protected gtDateTime datWHSJ;
    protected HiddenField txtWHRID;
    protected HiddenField txtOLDCPYT;

    ProductUsageRecord entity = new ProductUsageRecord();    

    public new MasterSingleCard Master
    {
        get
        {
            return (MasterSingleCard)base.Master;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        UMID = 100860022;
        UMName = "按产品用途电压等级分类报价数量区间调报价";
        CurMaster = Master;
        CurEntity = entity;
        Master.EnableAttachBtn = false;
        PageWidth = 500;
        PageHeight = 400;
        InitPage();
        if (!IsPostBack)
        {//加载控件数据
            InitControl();
        }
    }
    #region 基本操作类不同操作处理
    protected override void LoadRecord()
    {
        if (!IsPostBack)
        {
            // On the first request the key comes from the page parameter; on postback it comes
            // from txtOLDCPYT, so after a save that changed the code the row is reloaded by its
            // new value.
            CurEntity.Param.Add("XLXSBJDYZZ3BSY1_CPYT", PageParam.GetRTrimString("XLXSBJDYZZ3BSY1_CPYT"));
        }
        else
        {
            
            CurEntity.Param.Add("XLXSBJDYZZ3BSY1_CPYT", txtOLDCPYT.Value);
        }
        base.LoadRecord();
    }

    protected override void OnNewRecorder()
    {
        base.OnNewRecorder();//设置当前主表为新增状态

        this.txtWHR.Text = tSession.UserName;
        this.datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
        this.txtWHRID.Value = tSession.UserId;
    }

    protected override void OnCopyRecorder()
    {
        base.OnCopyRecorder();
        //清空隐藏域的数据
        txtOLDCPYT.Value = "";



        // New and copied records both take the session user and the current time as maintainer,
        // and SetControlState disables these fields so they cannot be typed over.
        this.txtWHR.Text = tSession.UserName;
        this.txtWHRID.Value = tSession.UserId;//记录维护人工号
        this.datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
    }
    /// <summary>
    /// 设置控件的状态
    /// </summary>
    protected override void SetControlState()
    {
        base.SetControlState();
        this.txtWHR.Enabled =false;
        this.datWHSJ.Enabled = false;
     
    }
    /// <summary>
    /// 设置下拉选择的项
    /// </summary>
    protected override void SetComboxItems()
    {
 
        TComboBox.SetComboBox("DBERP", this.cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", false);
        base.SetComboxItems();
    }

    protected override bool DataLogicValid()
    {
        // Runs only when a loaded record's code was changed: with old "A" and selected "B", a row
        // already holding "B" blocks the save. An empty old value, as after a copy, skips this
        // check, and the Add/Copy branch below covers it.
        if (!txtOLDCPYT.Value.Trim().Equals(cbxCPYT.SelectedValue.Trim()) && !txtOLDCPYT.Value.Equals(""))
        {
            // Single quotes are doubled so the selected value stays inside the string literal.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ3BSY1 where  XLXSBJDYZZ3BSY1_CPYT = '{0}'", cbxCPYT.SelectedValue.Trim().Replace("'", "''"))))
            {
                ShowMessage("此产品用途已经指定为不适用产品，请重新选择！"); return false;
            }
        }
        if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
        {
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ3BSY1 where  XLXSBJDYZZ3BSY1_CPYT = '{0}'", cbxCPYT.SelectedValue.Trim().Replace("'", "''"))))
            {
                ShowMessage("此产品用途已经指定为不适用产品，请重新选择！"); return false;
            }
        }
        return base.DataLogicValid();
    }

    protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
    {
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
        // Stores the saved code as the new baseline for LoadRecord and for the next DataLogicValid
        // comparison.
        txtOLDCPYT.Value = cbxCPYT.SelectedValue.Trim();
       
        return base.Master_AfterSaveAction(sender, e);
    }


   #endregion
    private void InitControl()
    {
    }
}
}

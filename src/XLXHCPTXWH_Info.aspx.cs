/*
 * Backs a card page for one XLXHCPTXWH row keyed by the pair XLXHCPTXWH_XLXHID and
 * XLXHCPTXWH_XLXHFJSX. LoadRecord takes that pair from the page parameters on the first request
 * and from the controls on postbacks. New, copied and saved records get the current user and time
 * stamped into fields the user cannot edit. DataLogicValid rejects a pair that already exists. The
 * model combo lists active XLXHB rows except in Edit mode, where it holds a single item.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
	public class ModelAttributeInfo : SingleCardBase
	{
        protected gtLabel GtLabel1;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel2;
        protected gtTextBox txtXLXHFJSX;
        protected gtLabel GtLabel3;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel4;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtOLD_XLXHFJSX;

        private ProductModelAttribute entity = new ProductModelAttribute();

		protected void Page_Load(object sender, EventArgs e)
		{
			UMID=100860167;
			UMName="线缆型号附加属性维护"; 
		 
			CurMaster=this.Master;
			CurEntity=entity;
            PageHeight = 260;
			PageWidth=360;
			this.InitPage();
		}

		#region 方法

		public MasterSingleCard Master
		{
		  get
		  {
			return (MasterSingleCard)this.Page.Master;
		  }
		}

		/// <summary>
		/// Runs on every request, and the base load reads whichever pair has been added to
		/// entity.Param.
		/// </summary>
		protected override void LoadRecord()
		{ 
			// On the first request the key comes from the caller's page parameters. On a postback
			// it comes from the current controls, so after a save the page reloads the pair just
			// entered.
			if (!this.IsPostBack)
			{
				entity.Param.Add("XLXHCPTXWH_XLXHID", PageParam.GetRTrimString("XLXHCPTXWH_XLXHID"));
				entity.Param.Add("XLXHCPTXWH_XLXHFJSX", PageParam.GetRTrimString("XLXHCPTXWH_XLXHFJSX"));
			}
			else
			{
                entity.Param.Add("XLXHCPTXWH_XLXHID", cbxXLXHID.SelectedValue.Trim());
                entity.Param.Add("XLXHCPTXWH_XLXHFJSX", txtXLXHFJSX.Text.Trim());
			}
			base.LoadRecord();
		}

		protected override void OnNewRecorder()
		{
			base.OnNewRecorder();

			// The stamps are set after the base call, so a new record shows the current user and
			// the current time.
			this.txtWHR.Text = tSession.UserName;
			txtWHRID.Value = tSession.UserId;
			this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
		}
		protected override void OnCopyRecorder()
		{
			// A copy is stamped as well, so it never carries over the source row's maintainer or
			// time.
			base.OnCopyRecorder();
			this.txtWHR.Text = tSession.UserName;
			txtWHRID.Value = tSession.UserId;
			this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
		}

		protected override bool DataLogicValid()
		{
			// The duplicate check runs in every mode except read-only, but not for an edit that
			// keeps its pair, which would find its own row.
			if(this.ControlState!=TControlState.Browse && !(this.ControlState==TControlState.Edit && txtXLXHFJSX.Text.Trim()==txtOLD_XLXHFJSX.Value.Trim()))
			{
                // For example, editing model A from attribute X to Y looks for (A, Y) and fails if
                // that pair exists, while an edit that keeps X skips the query. Only the attribute
                // text is compared with the old value, because in Edit mode the model combo offers
                // just one item.
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                SQL.Clear();
                SQL.Add("select 1 from XLXHCPTXWH where XLXHCPTXWH_XLXHID=:pXLXHID and XLXHCPTXWH_XLXHFJSX=:pXLXHFJSX");
                SQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                SQL.ParamByName("pXLXHFJSX").Value = txtXLXHFJSX.Text.Trim();
                DataSet dsExists = dberp.OpenDataSet(SQL);
                if (dsExists.Tables[0].Rows.Count > 0)
                {
                    ShowMessage("已存在型号、附加属性相同的记录，不允许重复登记！"); 
                    return false;
                }
			}
			return base.DataLogicValid();
		}
		protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
		{
			// The stamps are overwritten right before every save, so the stored maintainer and
			// time always reflect the latest save.
			this.txtWHR.Text = tSession.UserName;
			txtWHRID.Value = tSession.UserId;
			this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
			return base.Master_BeforeSaveAction(sender, e);
		}

		protected override void SetControlState()
		{ 
			base.SetControlState();
			// The stamp fields are never editable. The key fields lock only in Browse mode, so in
			// any other mode, Edit included, the model combo and the attribute text remain
			// enabled.
			this.txtWHR.Enabled=false;
			this.datWHSJ.Enabled=false;
			if(this.ControlState==TControlState.Browse)
			{
				cbxXLXHID.Enabled = false;
                txtXLXHFJSX.Enabled = false;
			}
		}

		protected override void SetComboxItems()
		{
			// In Edit mode the list is reduced to a single item built from the combo's current
			// value, so a record cannot be switched to another model. Other modes load every XLXHB
			// row whose XLXHB_TYBZ is not 'Y'.
			if(this.ControlState==TControlState.Edit)
			{ 
				cbxXLXHID.ClearItems();
				cbxXLXHID.Items.Add(new ListItem(cbxXLXHID.SelectedValue.Trim(),cbxXLXHID.SelectedValue.Trim()));
			}
			else
			{
                TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false); 
			}
		 base.SetComboxItems();
		}
		#endregion
    }
}

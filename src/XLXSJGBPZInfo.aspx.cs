/*
 * Maintains one cable sales quote price-list configuration record as a single-card page on the
 * DBERP database; the base class drives load, new, copy, validate, save and delete through the
 * overridden hooks. The record key is built from price table kind, pricing rule and product
 * catalog, so the page keeps the loaded key and material selection in hidden fields across
 * postbacks. Validation allows one configuration per catalog and, for merged catalogs, requires
 * the materials already configured for its sub-catalogs. Once derived price rows exist the key
 * fields lock and deletion is refused, and a changed key or material list on save, or a delete,
 * removes dependent rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;



namespace BraraRia.CableSalesQuote
{
	public class PriceListConfigPage :SingleCardBase
	{
		protected gtLabel LABEL;
		protected gtTextBox PriceListCode;
		protected gtLabel GtLabel1;
		protected gtComboBox PriceTableKind;
		protected gtLabel GtLabel6;
		protected gtComboBox PricingRule;
		protected gtLabel GtLabel7;
		protected gtComboBox ProductCatalog;
		protected gtLabel GtLabel3;
		protected gtCheckedDropDownList MaterialIds;
		protected gtLabel GtLabel11;
		protected gtTextBox Remark;
		protected gtLabel GtLabel18;
		protected gtTextBox txtWHR;
		protected gtLabel GtLabel5;
		protected gtDateTime MaintainTime;
		/// <summary>
		/// Carries the maintainer's user id beside the read-only name box.
		/// </summary>
		protected HiddenField txtWHRID;
		/// <summary>
		/// Holds the key the record was loaded or last saved under. LoadRecord re-reads by it on
		/// postback, and DataLogicValid and AfterSave compare against it, because PriceListCode may
		/// be rebuilt before saving.
		/// </summary>
		protected HiddenField OldPriceListCode;
		/// <summary>
		/// Holds the material selection as loaded or last saved, so AfterSave can tell whether the
		/// selection changed.
		/// </summary>
		protected HiddenField txtOLDBJCLIDS;

		/// <summary>
		/// The entity handed to the base as CurEntity; its Param carries the key that LoadRecord
		/// reads by.
		/// </summary>
		private PriceTableConfig entity =new PriceTableConfig();
		public BraraRia.N_MODEL.Page.MasterSingleCard Master
		{
			get { return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master; }
		}
		protected  void Page_Load(object sender, EventArgs e)
		{
			UMID =100860036;
			UMName ="线缆销售报价价格目录配置" ;
			// CurMaster and CurEntity are assigned ahead of InitPage, which runs last on every
			// request.
			CurMaster = Master;
			CurEntity = entity;
			this.PageHeight =400;
			this.PageWidth  =500;
			 
			Master.EnableAttachBtn =false;
			// The fixed kind and rule lists are filled only on the first request.
			if(!IsPostBack)
			{
				InitControls();
			}
			
			InitPage();
		}

		protected  override void LoadRecord()
		{
			// On first load the key comes from the page parameter; on postback it comes from
			// OldPriceListCode, since PriceListCode may already hold a rebuilt key.
			if( !IsPostBack)
			{
				CurEntity.Param.Add("XLXSJGBPZ_JGBPZDH",PageParam.GetRTrimString("XLXSJGBPZ_JGBPZDH"));
			}
			else
			{
         		CurEntity.Param.Add("XLXSJGBPZ_JGBPZDH",OldPriceListCode.Value.Trim());
			}
			
			base.LoadRecord();
			//防止业务员修改数据后，被其他业务员修改了
		   	txtOLDBJCLIDS.Value = MaterialIds.SelectedValue.Trim();
		}

		//----新记录---
		protected override void OnNewRecorder()
		{
			// New records are stamped with the current user and time, and Master_BeforeSaveAction
			// restamps them on every save.
			base.OnNewRecorder();
			//新增修改者信息
			txtWHR.Text = tSession.UserName;
			txtWHRID.Value = tSession.UserId;
			MaintainTime.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
		}
		//---复制---			
		protected override void OnCopyRecorder()
		{
			// Copied records get the same current-user and time stamp as new ones.
			base.OnCopyRecorder();
			//新增修改者信息
			txtWHR.Text = tSession.UserName;
			txtWHRID.Value = tSession.UserId;
			MaintainTime.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
		}
		//---Insert,delete,Update前的数据逻辑检测------		 
		protected override bool DataLogicValid()
		{
			TDatabase db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder strsql = new SqlBuilder(db);
			strsql.Clear();
			// A product catalog may have only one configuration. In edit mode the record's own row
			// is excluded by its old key, so re-saving an unchanged record passes.
			strsql.Add("select 1 from XLXSJGBPZ where XLXSJGBPZ_CPMLID=:pCPMLID");
			if(ControlState== TControlState.Edit )
			{
				strsql.Add(" and XLXSJGBPZ_JGBPZDH<>:pJGBPZDH");
				strsql.ParamByName("pJGBPZDH").Value = OldPriceListCode.Value.Trim();
			}
			strsql.ParamByName("pCPMLID").Value = ProductCatalog.SelectedValue.Trim();
			DataSet dset = db.OpenDataSet(strsql);
			if(dset.Tables[0].Rows.Count>0)
			{
				ShowMessage("同一产品目录不允许维护多条配置记录！");
				return false;
			}
			
			strsql.Clear();
			// The second check reads the catalog's type flag and its list of sub-catalog ids.
			strsql.Add("select XLXSCPML_CPMLLX,XLXSCPML_CPMLIDS");
			strsql.Add(" from XLXSCPML");
			strsql.Add(" where XLXSCPML_CPMLID=:pCPMLID");
			strsql.ParamByName("pCPMLID").Value = ProductCatalog.SelectedValue.Trim();
			DataSet dset1 = db.OpenDataSet(strsql);
			if(dset1.Tables[0].Rows.Count>0)
			{
				string strCPMLLX =dset1.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
				string strCPMLIDS = dset1.Tables[0].Rows[0]["XLXSCPML_CPMLIDS"].ToString().Trim();
				
				//合并目录需要判断明细目录是否在配置里
				if(strCPMLLX.Equals("Y"))
				{
					// With no materials selected, the sub-catalog check is skipped entirely.
					if(!MaterialIds.SelectedValue.Trim().Equals(""))
					{
						// Wrapping in commas makes Contains match whole ids only. A selection of
						// A1,A12 gives ,A1,A12, which contains ,A12, but not ,A2, so a configured
						// material A2 is rejected, and A1 alone cannot match inside A12.
						string strBJCLIDS=","+MaterialIds.SelectedValue.Trim()+",";
						strsql.Clear();
						// Loads the other configurations whose catalog is in the sub-catalog list.
						// Each of their material ids must appear in this selection, or the save
						// stops at the first missing one.
						strsql.Add("select XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_CPMLID,XLXSJGBPZ_BJCLIDS" +
							" from XLXSJGBPZ where " +
							CMISproDataBase.GetWhereEqual("XLXSJGBPZ_CPMLID",strCPMLIDS));
						if(ControlState== TControlState.Edit )
						{
							strsql.Add(" and XLXSJGBPZ_JGBPZDH<>:pJGBPZDH");
							strsql.ParamByName("pJGBPZDH").Value = OldPriceListCode.Value.Trim();
						}
						strsql.Add(" order by XLXSJGBPZ_JGBPZDH");
						DataSet dset2 = db.OpenDataSet(strsql);
						for(int i=0;i<dset2.Tables[0].Rows.Count;i++)
						{
							string strJGBPZDH =dset2.Tables[0].Rows[i]["XLXSJGBPZ_JGBPZDH"].ToString().Trim();
							string strCPMLID =dset2.Tables[0].Rows[i]["XLXSJGBPZ_CPMLID"].ToString().Trim();
							string strBJCLIDS1 =dset2.Tables[0].Rows[i]["XLXSJGBPZ_BJCLIDS"].ToString().Trim();
							string[] astrBJCLID =strBJCLIDS1.Split(',');
							for(int j=0;j<astrBJCLID.Length;j++)
							{
								if(!strBJCLIDS.Contains(","+astrBJCLID[j].Trim()+","))
								{
									ShowMessage("漏选产品目录["+strCPMLID+"]对应配置记录["+strJGBPZDH+"]包含的行情分段材料["+astrBJCLID[j].Trim()+"]，不允许保存！");
									return false;
								}
							}
						}
					}
				}
			}
			// Base validation runs only after both checks pass.
			return base.DataLogicValid();
		}

		//---------- 删前 --------
		protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
		{
			string strJGBPZDH=PriceListCode.Text.Trim();
			TDatabase db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder strsql = new SqlBuilder(db);
			// A price row with a non-blank price table id means a price table was derived from
			// this configuration, and such a configuration cannot be deleted.
			strsql.Add("select top 1 XLXSJGBPZJGB_CLHQZH"+
				" from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = :pJGBPZDH" +
				" and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '");
			strsql.ParamByName("pJGBPZDH").Value = strJGBPZDH;
			if(db.OpenDataSet(strsql).Tables[0].Rows.Count>0)
			{
				ShowMessage("已派生价格表，不允许删除！");
				return false;
			}
			return base.Master_BeforeDeleteAction(sender,e);
		}
        
		//----------- 保存前 ----------
		protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
		{
			// The key is the concatenation of kind, rule and catalog values; for example JGB plus
			// 1 plus catalog C01 gives JGB1C01, so changing any of them changes the key.
			PriceListCode.Text = PriceTableKind.SelectedValue.Trim()+PricingRule.SelectedValue.Trim()
			+ProductCatalog.SelectedValue.Trim();
    
			//新增修改者信息
			txtWHR.Text = tSession.UserName;
			txtWHRID.Value = tSession.UserId;
			MaintainTime.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
			return base.Master_BeforeSaveAction(sender, e);
		}
        
		//---------- 控件状态及是否可用--------
		protected override void SetControlState()
		{
			base.SetControlState();
			PriceListCode.Enabled=false;
			txtWHR.Enabled=false;
			MaintainTime.Enabled=false;
			// Kind, rule and catalog make up the key and the materials drive the segment rows, so
			// once a derived price row exists all four are locked. The lookup uses the key as
			// currently loaded.
			if(this.ControlState== TControlState.Edit)
			{
			   //维护过价格表后，不允许修改报价明细目录、分段材料
			   TDatabase db = TContextDatabases.GetDatabase("DBERP");
			   SqlBuilder strsql = new SqlBuilder(db);
			   strsql.Add("select top 1 XLXSJGBPZJGB_CLHQZH"+
			   	" from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = :pJGBPZDH" +
			   	" and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '");
			   strsql.ParamByName("pJGBPZDH").Value = PriceListCode.Text.Trim();
			   if (db.OpenDataSet(strsql).Tables[0].Rows.Count>0)
			   {
			   	ProductCatalog.Enabled =false;
			   	MaterialIds.Enabled =false;
			   	PriceTableKind.Enabled =false;
			   	PricingRule.Enabled =false;
			   }
			}
		}
		//---------- 存储后 --------
		protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
		{
		    SqlBuilder strsql =new SqlBuilder(db);
			if(this.ControlState==TControlState.Edit)
			{
				// Material rows and price-table rows are removed by the old key when the material
				// selection or the key changed. This runs on the save's database.
				if(!txtOLDBJCLIDS.Value.Equals(MaterialIds.SelectedValue.Trim())
					|| !OldPriceListCode.Value.Trim().Equals(PriceListCode.Text.Trim()))
				{
					//需要删除对应的行情回钻信息
					strsql.Clear();
					strsql.Add("delete from XLXSJGBPZCLHQFD where XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
					strsql.ParamByName("pJGBPZDH").Value =OldPriceListCode.Value.Trim();
					db.ExecSQL(strsql);
					//需要删除对应的价格表详情信息
					strsql.Clear();
					strsql.Add("delete from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
					strsql.ParamByName("pJGBPZDH").Value =OldPriceListCode.Value.Trim();
					db.ExecSQL(strsql);
				}
			}
			// The base save runs after the cleanup, on the same db.
			base.AfterSave(db,ref ActionIsDone);
		}
		
		protected override bool Master_AfterSaveAction(object sender, EventArgs e)
		{
			// After a successful save the snapshots move to the saved values, so the next save on
			// the same page compares against them.
			txtOLDBJCLIDS.Value =MaterialIds.SelectedValue.Trim();
			OldPriceListCode.Value =PriceListCode.Text.Trim();
			return base.Master_AfterSaveAction(sender, e);
		}
		//-----------删后-------
		protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
		{
			// The base delete runs first; the dependent rows are then removed by the deleted
			// record's key.
			base.AfterDelete(db,ref ActionIsDone);
			SqlBuilder strsql =new SqlBuilder(db);
            //需要删除对应的价格表详情信息
			strsql.Add("delete from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
			strsql.ParamByName("pJGBPZDH").Value =PriceListCode.Text.Trim();
			db.ExecSQL(strsql);
		    //需要删除对应的行情回钻信息
			strsql.Clear();
			strsql.Add("delete from XLXSJGBPZCLHQFD where XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
			strsql.ParamByName("pJGBPZDH").Value =PriceListCode.Text.Trim();
			db.ExecSQL(strsql);
		}

		//-------设置cbx的items------
		protected override void SetComboxItems()
		{
			TDatabase db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder strsql = new SqlBuilder(db);
			// In browse mode each list is loaded with only the currently selected entries, so
			// their names show even for entries the edit lists exclude. The catalog id is
			// quote-escaped into the SQL text.
			if(ControlState==TControlState.Browse)
			{
				TComboBox.SetComboBox("DBERP",ProductCatalog,
					string.Format("select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML"+
				      	" where XLXSCPML_CPMLID='{0}' order by XLXSCPML_CPMLID",ProductCatalog.SelectedValue.Trim().Replace("'","''")),false);
				strsql.Clear();
				strsql.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where 1=1 ");
				strsql.Add(" and "+CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID",MaterialIds.SelectedValue.Trim()));
				strsql.Add(" order by XLXSBJCL_BJCLID");
				DataSet dset =db.OpenDataSet(strsql);
				MaterialIds.ClearItems();
				for(int i=0;i<dset.Tables[0].Rows.Count;i++)
				{
					MaterialIds.Items.Add(new ListItem(dset.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim(),
					                               dset.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim()));
				}
			}
			else
			{
			   // For editing, catalogs flagged in TYBZ are excluded and SJY must be 'Y'; materials
			   // must carry the CLHQFD flag and must not be flagged in TYBZ.
			   TComboBox.SetComboBox("DBERP",ProductCatalog,"select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML"+
			   	" where isnull(XLXSCPML_TYBZ,' ')<>'Y' and XLXSCPML_SJY = 'Y' order by XLXSCPML_CPMLID",false);
			   strsql.Clear();
			   strsql.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_CLHQFD='Y' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
			   strsql.Add(" order by XLXSBJCL_BJCLID");
			   DataSet dset =db.OpenDataSet(strsql);
			   MaterialIds.ClearItems();
			   for(int i=0;i<dset.Tables[0].Rows.Count;i++)
			   {
			   	MaterialIds.Items.Add(new ListItem(dset.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim(),
			   	                                  dset.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim()));
			   }
			}
			base.SetComboxItems();
		}
		
		private void InitControls()
		{
			// The item values JGB/JGC and 1/2 become the leading part of the key built in
			// Master_BeforeSaveAction.
			PriceTableKind.ClearItems();
			PriceTableKind.Items.Add(new ListItem("报价价格表","JGB"));
			PriceTableKind.Items.Add(new ListItem("基价价格表","JGC"));
			PricingRule.ClearItems();
			PricingRule.Items.Add(new ListItem("表价(出厂价)=基价(材料价)&调价","1"));
			PricingRule.Items.Add(new ListItem("表价(区域价)=基价(出厂价)&调价","2"));
		}
		

	}

		/// <summary>
		/// Entity mapped to table XLXSJGBCLHQFD in DBERP with module id 100860018, no workflow and
		/// UseWhr set. Its behavior comes entirely from EntityManager.
		/// </summary>
		[TableMap(DB ="DBERP",DbTableName ="XLXSJGBCLHQFD",
	 			Umid = 100860018,IsWorkFlow =false, UseWhr = true )]
	public class PriceListMaterialSegment :EntityManager
	{
	 
 
    }
}

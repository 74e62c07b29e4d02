/*
 * Edits one XLXSBJFLKH row, which pairs a category ID with a customer ID, inside a
 * MasterSingleCard page. The row is loaded by the category ID and customer ID, taken from page
 * parameters on the first request and from the hidden category field and txtOLDKHID on postbacks.
 * New and copied records get the current user and time as maintainer defaults. txtKHID's change
 * handler fills the read-only name by looking the ID up in KH. Before save, the ID must be
 * non-empty and must resolve to a name, and an ID that differs from a non-empty txtOLDKHID must
 * not already be paired with the category; after save, txtOLDKHID takes the saved ID.
 */
using System;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;


namespace BraraRia.CableSalesQuote
{
	/// <summary>
	///  报价表分类-适用客户Info
	/// </summary>
	public class BJFL_KHInfo : SingleCardBase
	{
        /// <summary>
        /// 客户
        /// </summary>
        protected gtLabel GtLabel2;
        /// <summary>
        /// 客户ID
        /// </summary>
        protected gtTextBox txtKHID;
        /// <summary>
        /// 旧客户ID
        /// </summary>
        protected gtTextBox txtOLDKHID;
        /// <summary>
        /// 客户名称
        /// </summary>
        protected gtLabel GtLabel5;
        /// <summary>
        /// 客户名称
        /// </summary>
        protected gtTextBox txtKHMC;
        /// <summary>
        /// 备注
        /// </summary>
        protected gtLabel GtLabel18;
        /// <summary>
        /// 备注
        /// </summary>
        protected gtTextBox txtBZ;
        /// <summary>
        /// 维护人
        /// </summary>
        protected gtLabel GtLabel12;
        /// <summary>
        /// 维护人
        /// </summary>
        protected gtTextBox txtWHR;
        /// <summary>
        /// 维护时间
        /// </summary>
        protected gtLabel GtLabel13;
        /// <summary>
        /// 维护时间
        /// </summary>
        protected gtDateTime datWHSJ;
        /// <summary>
        /// 维护人编号
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// 报价单-分类ID
        /// </summary>
        protected HiddenField txtBJDFLID;

		/// <summary>
		/// Casts the page's master to MasterSingleCard, so a page placed under any other master
		/// throws InvalidCastException the first time this is read.
		/// </summary>
		public MasterSingleCard Master
		{
			get { return (MasterSingleCard)this.Page.Master; }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Identity, master, entity and page size are all assigned before base.InitPage is
			// called, so InitPage sees this page's values and not defaults.
			UMID = 100860023;
			UMName = "适用客户";
			CurMaster = Master;
			// entity is created by its field initializer, which runs before any event handler, so
			// CurEntity is never null here.
			CurEntity = entity;

			Master.EnableAttachBtn = false;

            PageWidth = 500;
            PageHeight = 400;
           
			base.InitPage();
            // The hidden category field is seeded only on the first request; on postbacks its
            // posted value is kept.
            if (!Page.IsPostBack)
            {
                InitControl();
            }
		}

		private QuoteCategoryCustomer entity = new QuoteCategoryCustomer();

        #region 重载方法
		protected override void LoadRecord()
		{
			// On postbacks the key comes from the hidden category field and txtOLDKHID rather than
			// txtKHID, so a reload fetches the row as last saved even if the user has typed a
			// different customer ID.
			if (!Page.IsPostBack)
			{
				//载入表头数据
				CurEntity.Param.Add("XLXSBJFLKH_BJFLID", PageParam.GetRTrimString("XLXSBJFLKH_BJFLID"));
                CurEntity.Param.Add("XLXSBJFLKH_KHID", PageParam.GetRTrimString("XLXSBJFLKH_KHID"));	
			}
			else
			{
				CurEntity.Param.Add("XLXSBJFLKH_BJFLID", txtBJDFLID.Value);
                CurEntity.Param.Add("XLXSBJFLKH_KHID", txtOLDKHID.Text);	
			}
			base.LoadRecord();
		}

		

		/// <summary>
		/// 新建一个任务
		/// </summary>
		protected override void OnNewRecorder()
		{
			base.OnNewRecorder();

			//将传入参数保存到隐藏控件中
            txtBJDFLID.Value = PageParam.GetRTrimString("FromBJFLID");
            
			//填入默认值
			txtWHR.Text=tSession.UserName;
			datWHSJ.Value=CMISproConvert.ConvertTime(DateTime.Now);
			txtWHRID.Value = tSession.UserId;

		}

		protected override void OnCopyRecorder()
		{
			base.OnCopyRecorder();
            // Clearing the name makes DataLogicValid reject the copy until a customer ID is
            // entered again and its change handler finds a name.
            txtKHMC.Text = "";
			txtWHR.Text=tSession.UserName;
			txtWHRID.Value = tSession.UserId;
			datWHSJ.Value=CMISproConvert.ConvertTime(DateTime.Now);
		}

        /// <summary>
        /// 设置控件编辑性
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            // These three are filled only by code, through the defaults and the name lookup, so
            // the user cannot edit them.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            txtKHMC.Enabled = false;
        }

        /// <summary>
        /// 设置综合代码
        /// </summary>
        protected override void SetComboxItems()
        {
            base.SetComboxItems(); 
        }

        /// <summary>
        /// 数据逻辑校验
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            
            // Checks run in order: empty ID, then empty name (GetKHMC found no KH row for the ID),
            // then duplicate pairing. The first failure shows its message and stops the save.
            if (txtKHID.Text.Trim().Equals(""))
            {
                ShowMessage("客户--不允许为空！");
                return false;
            }
            else if (txtKHMC.Text.Trim().Equals(""))
            {
                ShowMessage("客户不存在！");
                return false;
            }
            else
            {
                // The duplicate query runs only when an old ID exists and differs from the new
                // one. Example: old C001 and new C002 queries for C002, while an empty old ID, or
                // old C002 with new C002, skips the query.
                if ((!txtOLDKHID.Text.Trim().Equals(txtKHID.Text.Trim())) && (!txtOLDKHID.Text.Trim().Equals("")))
                {
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sql = new SqlBuilder(db);
                    sql.Add("select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=:pBJFLID and XLXSBJFLKH_KHID=:pKHID ");
                    sql.ParamByName("pBJFLID").Value = txtBJDFLID.Value;
                    sql.ParamByName("pKHID").Value = txtKHID.Text.Trim();
                    if (db.OpenDataSet(sql).Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("此客户已是该报价单分类适用客户，请重新选择！");
                        return false;
                    }                    
                }
                // Base validation runs only after every check here has passed.
                return base.DataLogicValid();
            }
            
        }

        /// <summary>
        /// before action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // For Add and Copy, a non-empty FromBJFLID overwrites the hidden category so the saved
            // row carries it; an empty parameter leaves the existing hidden value.
            if ((ControlState == TControlState.Add) || (ControlState == TControlState.Copy))
            {
                if(!PageParam.GetRTrimString("FromBJFLID").Equals(""))
                    txtBJDFLID.Value = PageParam.GetRTrimString("FromBJFLID");
            }
            return base.Master_BeforeSaveAction(sender, e);
        }


		protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
		{
			base.BeforeSave(db, ref ActionIsDone);
		}

		/// <summary>
		/// This calls base.AfterSave.
		/// </summary>
		protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
		{
			 
			base.AfterSave(db, ref ActionIsDone);
		}

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Recording the saved ID makes later postback loads and duplicate checks use the key
            // that is now in the table.
            txtOLDKHID.Text = txtKHID.Text.Trim();
            
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override string CodeClass(string ComponentID)
        {
            string sqlFilter = base.CodeClass(ComponentID);
            // The component ID is compared case-insensitively. The customer lookup SQL is appended
            // after a !! marker to whatever base returned, and it lists only KH rows whose KH_TYBZ
            // is not Y, with null treated as N.
            if (ComponentID.ToUpper().Equals("TXTKHID"))
            {
                sqlFilter += @"!!select KH_KHID as CODE, KH_MC as MESSAGE from KH where 1 = 1 " +
                      "     and isnull(KH_TYBZ,'N')<>'Y'" +  //停业标志
                              "order by CODE ";

            }
            return sqlFilter;
        }
        #endregion

        /// <summary>
        /// 客户ID文本框值改变事件
        /// </summary>
        protected void txtKHID_OnTextChanged(object sender, EventArgs e)
        {
            // Runs on each change of txtKHID; an unknown ID leaves the name empty, which
            // DataLogicValid then rejects.
            txtKHMC.Text = GetKHMC(txtKHID.Text.Trim());
        }

        /// <summary>
        /// 获取客户名称
        /// </summary>
        /// <param name="sKHID"></param>
        /// <returns></returns>
        private string GetKHMC(string sKHID)
        {
            // Returns the trimmed KH_MC of the first matching row, or an empty string when no row
            // matches.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select KH_MC from KH where KH_KHID=:pKHID ");
            sql.ParamByName("pKHID").Value = sKHID.Trim();
            System.Data.DataSet ds = db.OpenDataSet(sql);
            string sResult = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                sResult = ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return sResult;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
             txtBJDFLID.Value = PageParam.GetRTrimString("FromBJFLID");
        }
    }
}

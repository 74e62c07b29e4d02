/*
 * Card dialog that starts a new-customer application (a KHSQ record) from a pre-sales customer in
 * KHXX with the same name. The name is prefilled from the KHKC page parameter. The user can edit
 * it, fill txtSH and AddressBox, and add attachments. On confirm, btnQR_Click checks four
 * conditions in turn and stops with a message at the first one that fails. It then opens a
 * transaction, inserts the KHSQ row, starts a KH_KHSQ workflow instance and tries to submit it to
 * the next step. Finally it commits and closes the dialog. Every toolbar button on the master is
 * turned off, so only the page's own confirm and cancel buttons act.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.RefClass;
using BraraRia.N_MISPRO.Data;
using mispro = BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.Entity;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using utility = BraraRia.N_MISPRO.Utility;


namespace BraraRia.CableSalesQuote
{
	public class CustomerRequestInfo : SingleCardBase
	{
		protected Table LayoutTable;
		protected gtToolButton ConfirmButton;
		protected gtToolButton CancelButton;
		protected gtAttachList altAttachList;
		protected gtLabel CustomerNameLabel;
		protected gtTextBox CustomerNameBox;
		protected gtLabel GtLabel1;
		protected gtTextBox txtSH;
		protected gtLabel GtLabel2;
		protected gtTextBox AddressBox;

		protected void Page_Load(object sender, EventArgs e)
		{
			UMID = 100860046;
			this.UMName = "线缆销售报价反馈";
			this.CurMaster = this.Master;
			this.CurEntity = (EntityManager) this.entity;
			this.PageHeight = 400;
			this.PageWidth = 500;
			// Each master toolbar button is turned off here. The page's own gtToolButtons are then
			// the only way to act.
			this.Master.EnableAttachBtn = false;
			this.Master.EnableCancelBtn = false;
			this.Master.EnableCopyBtn = false;
			this.Master.EnableDeleteBtn = false;
			this.Master.EnableEditBtn = false;
			this.Master.EnableInsertBtn = false;
			this.Master.EnablePrintBtn = false;
			this.Master.EnableRefreshBtn = false;
			this.Master.EnableSaveBtn = false;
			
			InitPage();
			// The name is prefilled only on the first request. On postback the user's edited text
			// stays in the box and is not reset from the page parameter.
			if (!this.IsPostBack)
			{
				this.InitControl();
			}
			// Runs on every request, postbacks included, so the attachment list is bound to KHSQ
			// each time.
			this.SyncAttachControl();
		}
		
		private void InitControl()
		{
			this.CustomerNameBox.Text = this.PageParam.GetRTrimString("KHMC");
		}
		
		/// <summary>
		/// Returns HB_HBID from the first HB row flagged HB_BWB='Y', trimmed, or an empty string
		/// when there is none. If several rows are flagged, the first row the database returns is
		/// used. The result fills KHSQ_HBID in the insert.
		/// </summary>
		private String GetBWB()
		{
			TDatabase db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(db);
			String str = "";
			sql.Clear();
			sql.Add("select HB_HBID,HB_HL from HB where HB_BWB='Y'");
			DataSet ds = db.OpenDataSet(sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				str = ds.Tables[0].Rows[0]["HB_HBID"].ToString().Trim();
			}
			return str;
		}
		private void SyncAttachControl()
		{
			// 定义附件控件与页面工作表对应的字段
			this.altAttachList.DocGroupField = "KHSQ_DOCGRPID";
			// 定义附件数据删除时使用的条件；设置结果为false，可禁止物理删除
			this.altAttachList.UpdCondition = "1<>1";
			// 定义附件普通查询和累加器查询使用的当前主单据的工作表名
			this.altAttachList.WorkTableName = "KHSQ";
			// Hides the option to add attachments from existing documents, so files can only be
			// uploaded here.
			this.altAttachList.AddAttachFromDocsVisible = false;
		}
		protected void btnQR_Click(object sender, EventArgs e)
		{
			// Each check uses the trimmed name with single quotes doubled, so O'Neil is matched as
			// 'O''Neil'. The KHXX row must exist because the insert below copies its fields.
			if( !mispro.Utility.CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from KHXX where KHXX_MC='{0}'", this.CustomerNameBox.Text.Trim().Replace("'", "''"))))
			{
				this.ShowMessage("缺少同名的售前客户记录，不支持发起新客户申请！");
				return;
			}
			if( mispro.Utility.CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from KH where KH_MC='{0}'", this.CustomerNameBox.Text.Trim().Replace("'", "''"))) )
			{
				this.ShowMessage("已有同名客户记录，无允许发起新客户申请！");
				return;
			}
			// An application with the same name blocks a new one unless its KHSQ_WPID is 'ZZZY'. A
			// null WPID becomes ' ' through isnull and therefore also blocks.
			if( mispro.Utility.CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from KHSQ where KHSQ_KHMC='{0}' and isnull(KHSQ_WPID,' ')<>'ZZZY'", this.CustomerNameBox.Text.Trim().Replace("'", "''"))) )
			{
				this.ShowMessage("已有同名申请记录，不允许重复申请！");
				return;
			}
			if( !gtWorkflow.Utils.QYWFByWFVID("KH_KHSQ"))
			{
				this.ShowMessage("100432045|新客户申请模块工作流未启用！");
				return;
			}

			// The application number is generated before the transaction opens. It becomes
			// KHSQ_SQDH and is the key of both later updates.
			String strSQDH = mispro.Utility.CMISproDataBase.GetYWBHByNY("DBERP","KHSQ","KHSQ_SQDH",4);
			TDatabase db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder sql = new SqlBuilder(db);
			double dwDocGrpId;
			double fjs;
			
			try
			{
				// One transaction covers the insert and both workflow updates, and the catch block
				// rolls all of them back.
				db.BeginTrans();
				
				// 生成申请主实体
				sql.Add("insert into KHSQ");
				sql.Add("(KHSQ_SQDH, KHSQ_SQR, KHSQ_SQRQ, KHSQ_KHID, KHSQ_KHMC, KHSQ_JC, ");
				sql.Add("KHSQ_YWMC, KHSQ_DZ, KHSQ_TEL,  ");
				sql.Add("KHSQ_FAX, KHSQ_EMAIL, KHSQ_YH, KHSQ_YHZH, ");
				sql.Add("KHSQ_SH,  KHSQ_FRDB, KHSQ_LXR, KHSQ_HBID, KHSQ_DQ, KHSQ_ABC, KHSQ_FL, ");
				sql.Add("KHSQ_TXY, KHSQ_DJ, KHSQ_JGBID, KHSQ_KHLX, KHSQ_MGSID, KHSQ_XSLX, ");
				sql.Add("KHSQ_YSLT, KHSQ_BZ, KHSQ_BGSM, KHSQ_ZKL, KHSQ_ZIP, KHSQ_ZJM,KHSQ_ZKFS, ");
				sql.Add("KHSQ_YSQX, KHSQ_WHR, KHSQ_WHRID, KHSQ_WHSJ, ");
				sql.Add("KHSQ_DOCGRPID, KHSQ_FJS, KHSQ_MOBILE, KHSQ_KPDWID, ");
				sql.Add("KHSQ_HM, KHSQ_ZCZB, KHSQ_ZCRQ, KHSQ_KHDJID, ");
				sql.Add("KHSQ_KHQYLX, KHSQ_HYID, KHSQ_TYSHXYDM, KHSQ_SJZB, KHSQ_JYFW, KHSQ_CBRS, KHSQ_SCFS) ");
				
				// The insert is a select of top 1 from KHXX, so at most one row goes in even when
				// several KHXX rows share the name. The left join keeps the KHXX row when no KHDQ
				// region matches, and KHDQ_DQID is then null.
				sql.Add("select top 1 :KHSQ_SQDH,:KHSQ_SQR, :KHSQ_SQRQ, :KHSQ_KHID, :KHSQ_KHMC, :KHSQ_JC,");
                // TEL is KHXX_ZJHM alone when KHXX_DHQH is null or blank. Otherwise both parts are
                // trimmed and joined with a dash, for example '010' and '12345678' give
                // '010-12345678'.
                sql.Add("' ', :pDZ,case when  isnull(KHXX_DHQH,' ')=' '  then KHXX_ZJHM  ");
                sql.Add("when  isnull(KHXX_DHQH,' ')<>' '  then  ltrim(rtrim(KHXX_DHQH))||'-'||ltrim(rtrim(KHXX_ZJHM)) end as TEL, ");
				sql.Add("KHXX_CZHM, KHXX_DZYJ, ' ', ' ',  ");
				sql.Add(" :pSH, ' ', ' ', :KHSQ_HBID, KHDQ_DQID, ' ',KHXX_FLID, ");
				sql.Add("KHXX_FZR, 'N', ' ', 'G', :KHSQ_MGSID, 'S', ");
				sql.Add("0, ' ', '根据售前客户申请', 0, KHXX_YZBM, :KHSQ_ZJM, ' ', ");
				sql.Add("0, :KHSQ_WHR, :KHSQ_WHRID, :KHSQ_WHSJ, ");
				sql.Add(":pDOCGRPID, :pFJS, ' ', :KHSQ_KPDWID, ");
				sql.Add("' ', 0, :KHSQ_ZCRQ, ' ',  ");
				sql.Add("KHXX_LX, KHXX_SSHY, ' ', 0, KHXX_YWJS, 0, 'S' ");
                sql.Add(" from KHXX ");
				sql.Add(" left join KHDQ on KHDQ_XZQHID=KHXX_XZQH and KHDQ_MJBZ='Y'  ");
				sql.Add(" where KHXX_MC=:pKHMC ");
				
				sql.ParamByName("KHSQ_SQDH").Value = strSQDH;
				sql.ParamByName("KHSQ_SQR").Value = tSession.UserName;
				sql.ParamByName("KHSQ_SQRQ").Value = System.DateTime.Now.ToShortDateString();
				// KHSQ_KHID is empty. KHSQ_MGSID and KHSQ_KPDWID copy it below, so they are empty
				// too.
				sql.ParamByName("KHSQ_KHID").Value = "";
				sql.ParamByName("KHSQ_KHMC").Value = this.CustomerNameBox.Text.Trim();
				sql.ParamByName("KHSQ_JC").Value = XLBJDUtils.SubStringFunc( this.CustomerNameBox.Text.Trim(), 30);
				sql.ParamByName("KHSQ_HBID").Value = this.GetBWB();
				sql.ParamByName("KHSQ_MGSID").Value = sql.ParamByName("KHSQ_KHID").Value;
				sql.ParamByName("KHSQ_ZJM").Value = utility.CMISproConvert.ConvertZJM(this.CustomerNameBox.Text.Trim());
				sql.ParamByName("KHSQ_WHR").Value = tSession.UserName;
				sql.ParamByName("KHSQ_WHRID").Value = tSession.UserId;
				sql.ParamByName("KHSQ_WHSJ").Value = System.DateTime.Now;
				sql.ParamByName("KHSQ_KPDWID").Value = sql.ParamByName("KHSQ_KHID").Value;
				sql.ParamByName("KHSQ_ZCRQ").Value = System.DateTime.Now.ToShortDateString();
				sql.ParamByName("pKHMC").Value = this.CustomerNameBox.Text.Trim();
				sql.ParamByName("pSH").Value = this.txtSH.Text.Trim();
				sql.ParamByName("pDZ").Value = this.AddressBox.Text.Trim();
				// A DocGroupId of 0 means nothing was attached, and the attachment count stays 0.
				// Otherwise the count is the number of files FileService reports for that group.
				dwDocGrpId = this.altAttachList.DocGroupId;
				fjs = 0;
				if( dwDocGrpId != 0 )
				{
					mispro.DocFileInfo[] fileinfo = mispro.FileService.GetFilesInfo(dwDocGrpId);
					fjs = fileinfo.Length;
				}
				sql.ParamByName("pDOCGRPID").Value = dwDocGrpId;
				sql.ParamByName("pFJS").Value = fjs;
				db.ExecSQL(sql);
				// 生成待审实体
				gtWorkflow wf = new gtWorkflow(this.tSession, this.Cache);
                wf.UMID = 100432045;
				wf.CurUserID = tSession.UserId;
				wf.WFNewInst(wf.GetWFID("KH_KHSQ"), tSession.UserId);
				db.ExecSQL(string.Format("update KHSQ set KHSQ_WPID='{0}', KHSQ_WFAWAITER='{1}', KHSQ_WFHANDLER='{2}' ,KHSQ_WFINST={3},KHSQ_WFID='{4}',KHSQ_ACTNAME='{5}' where KHSQ_SQDH='{6}' ",
				                         wf.WPID, wf.Awaiter, wf.Handler, wf.WFInst, wf.WFID, wf.GetWFActionName(TWFAction.Send), strSQDH));
				//试着接受
				string sWFID = wf.WFID;
				double dWFInst = wf.WFInst;
				string curWPID = wf.WPID;
				string stepToWPID = string.Empty;
				string awaiterName = string.Empty;
				string awaiterNames = string.Empty;
				bool flag = false;
				TStrings nextWPList = new TStrings();
				// The next-step list is loaded as text into TStrings. Only when it has more than
				// one entry is the entry at index 1 taken as the target step, with its value as
				// the awaiter name. Otherwise stepToWPID stays empty, nothing is submitted and
				// flag stays false.
				nextWPList.Text = wf.WFGetNextWFP(sWFID, curWPID);
				if( nextWPList.Count > 1 )
				{
					stepToWPID = nextWPList.Names(1).Trim();
					awaiterName = nextWPList.Values(stepToWPID);
				}
				if( !stepToWPID.Trim().Equals("") )
				{
					wf.CurUserID = tSession.UserId;
					TWFActionParam wfparam = new TWFActionParam();
					wfparam.sNextWFID = sWFID;
					wfparam.sNextWPID = stepToWPID;
					wfparam.sNextNotifier = "";
					wf.WFInfo(sWFID, dWFInst, wf.CurUserID);
					// For the step ZZZZ the awaiter is left empty and flag stays false, so the
					// record is not submitted.
					if(!stepToWPID.Trim().Equals("ZZZZ"))
					{
						wfparam.sNextAwaiter = wf.WFGetNextAwaiter(sWFID, stepToWPID);
						awaiterNames = wf.UserInfo.GetUserNames(wfparam.sNextAwaiter);
						// Submission happens only when the awaiter list is non-empty and at most
						// 250 characters long. Otherwise the record stays at its first step.
						if( wfparam.sNextAwaiter.Trim().Equals("") || wfparam.sNextAwaiter.Trim().Length > 250 )
							flag = false;
						else
							flag = true;
						
					}	
					else
						wfparam.sNextAwaiter = "";
					if( flag )
					{
						wfparam.sOpinion = "";
						// The workflow state is "9" when the target is a stop step and "0"
						// otherwise. The step state is "9" when WFWorkIsDone reports the current
						// user's work as finished.
						if( !wf.WFIsStopWPID(sWFID, stepToWPID) )
							wfparam.sWFState = "0";
						else
							wfparam.sWFState = "9";
						if ( wf.WFWorkIsDone(sWFID, dWFInst, wf.CurUserID)  )
						{
							wfparam.sWPState = "9";
						}else
						{
							wfparam.sWPState = "0";
						}
						wf.WFSubmit(sWFID, dWFInst, wf.CurUserID, wfparam);
						// Writes the post-submit step, awaiter and handler back onto the same KHSQ
						// row, found by its application number.
						db.ExecSQL(string.Format("update KHSQ set KHSQ_WPID='{0}', KHSQ_WFAWAITER='{1}', KHSQ_WFHANDLER='{2}' ,KHSQ_WFINST={3},KHSQ_WFID='{4}',KHSQ_ACTNAME='{5}' where KHSQ_SQDH='{6}' ",
				                         wf.WPID, wf.Awaiter, wf.Handler, wf.WFInst, wf.WFID, wf.GetWFActionName(TWFAction.Send), strSQDH));
									
					}
				}
				// The commit happens before any message is shown. When submitted, the message
				// names the resolved awaiters and the awaiter name taken from the step list.
				db.CommitTrans();
				if( flag )
				{
					this.ShowMessage("已生成【100432045|新客户申请】记录并提交给【" + awaiterNames + "】" + awaiterName + "！");
				}
				else
					this.ShowMessage("已生成【100432045|新客户申请】记录！");
			}
			catch (Exception ex)
			{
				// Any failure from the insert through the submit lands here. The message includes
				// the whole exception text, the transaction is rolled back, and the dialog stays
				// open.
				ShowMessage("发起申请失败，原因：" + ex);
				db.RollbackTrans();
				return;
			}
			//本方案: 为简化操作，自动发起后就直接推出
			this.ShowMessage("申请成功！");
			// On success a second message is shown and a client script closes this dialog.
			DialogOperationScript dos = new DialogOperationScript(this);
			dos.CloseSelf();
			dos.Execute();
		}
		
		protected void btnQX_Click(object sender, EventArgs e)
		{
			this.CloseWindow();
		}
		///<summary>
		///This property is used to access MasterPage '/main_m.master'
		///</summary>
		public new MasterSingleCard Master
		{
			get
			{
				// Casts the base master to MasterSingleCard, so the Enable*Btn flags set in
				// Page_Load are reachable.
				return (MasterSingleCard)base.Master;
			}
		}
		/// <summary>
		/// Created when the page object is constructed, so it already exists when Page_Load hands
		/// it to CurEntity.
		/// </summary>
		private QuoteFeedbackEntity entity = new QuoteFeedbackEntity();
	}
}

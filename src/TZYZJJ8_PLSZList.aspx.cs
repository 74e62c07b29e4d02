/*
 * Dialog for setting factors in bulk. Master_OnQuery loads the factor rows for the price table,
 * TJYS and YZID taken from page parameters. The user checks rows and presses OK. After the base OK
 * and a yes/no confirmation, the checked rows are packed into one string. That string is written
 * into an owner-page control, the owner's refresh button is clicked, and the dialog closes.
 * Master_OnOK returns false on every path, including the success path.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
	public partial class TZYZJJ8_PLSZList : OperationBase
	{
		public new MasterOperation Master
		{
			get{
				return (MasterOperation)this.Page.Master;
			}
		}

		#region 实体
		private MaterialFactorSettingEntity entity = new MaterialFactorSettingEntity();
		#endregion

		#region 自动生成的代码
		protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID=100860096;
            this.UMName="按材料重量每吨加价调表价";

            this.CurMaster=Master;
            this.Tabs = Tab;
            PageHeight=400;
            PageWidth=500;
            // This binds FactorGrid to the entity and the update panel through the base list
            // logic.
            this.AddListSetMap(new ListSet(this.ListPagePanel.ID,null,this.FactorGrid,entity,this.UPSHD));
            
			Master.BtnQueryVisible=false ;
			Master.BtnReportVisible=false ;

            InitPage();

			//清掉表格上方的工具条
			FactorGrid.EnabledToolBar = false ;

			// The initial query and bind run only on the first request; postbacks keep the grid
			// and its checks.
			if (!this.IsPostBack)
            {
                InitControl();

				Master_OnQuery();
                GridDataBind();       

            }

        }

		protected override void Master_OnQuery()
		{
			entity.sJGBID=PageParam.GetRTrimString("JGBID");
			entity.sTJYS=PageParam.GetRTrimString("TJYS");
			entity.sYZID=PageParam.GetRTrimString("YZID");
		
			// The base query runs first, and then SelectedIndex is reset to -1 so that no row is
			// left selected.
			base.Master_OnQuery();

			//设置工作区为默认的
			FactorGrid.SelectedIndex=-1;
		}

		protected override void GridDataBind()
		{
            //强制Grid客户端刷新
            base.GridDataBind();
        }

		/// <summary>
		/// 数据逻辑检查
		/// </summary>
		protected override bool DataLogicValid()
		{
			//数据检查
			if(this.FactorGrid.CheckedRows.Trim().Equals(""))
			{
				// CheckedRows is a comma-separated string, so a blank value means that no row is
				// checked.
				ShowMessage("请勾选需要设置的因子！");
				return false;
			}

			return base.DataLogicValid();
		}

		protected override bool Master_OnOK()
		{
			// The base OK runs before the confirmation; if it fails, nothing is asked or sent.
			bool IsSave=base.Master_OnOK();
			if (!IsSave)
				return false;

			//让确认框开启
			string MsgText= "";
			// Only the wording of the question depends on the SelIndexs parameter; the rows that
			// are sent always come from CheckedRows.
			if(this.PageParam.GetRTrimString("SelIndexs").Equals(""))
			{
				MsgText="将批量更新所查记录的因子值，是否继续？";
			}
			else
			{
				MsgText="将批量更新勾选记录的因子值，是否继续？";
			}

			Confirm.Register("IsQD",MsgText);
			Confirm.ShowBtnText=N_MODEL.Page.TConfirm.cBtnText.YesNo;
			// On the first call no answer is stored, so the question is asked and the method
			// returns false. On a later call the stored answer is read.
			if(Confirm.GetValue("IsQD").Trim().Equals(""))
			{
				//发出确认框
				Confirm.Ask("IsQD");
				return false;
			}
			else
			{
				// "N" clears the answer and cancels, and "Y" clears it and continues. Any other
				// non-empty value also continues, but without clearing.
				if(Confirm.GetValue("IsQD").Trim().Equals("N"))
				{
					Confirm.Clear();
					return false;
				}
				if(Confirm.GetValue("IsQD").Trim().Equals("Y"))
				{
					Confirm.Clear();
				}

				string strChecked=FactorGrid.CheckedRows.Trim();
				string[] aryChecked;

				char[] charSeparator={','};
				// Each entry is converted to an int and used as an index into NewRows. For
				// example, "0,2" selects rows 0 and 2.
				aryChecked=strChecked.Split(charSeparator);

				string  Effects="";
				foreach(string sCRow in aryChecked)
				{
					//产生新的因子集合
					string sYZ=FactorGrid.GetValueByFieldName("XLXSTZYZ_YZID",FactorGrid.NewRows[CMISproConvert.StrToInt(sCRow)]).Trim();
					string sYZZ=FactorGrid.GetValueByFieldName("YZZ",FactorGrid.NewRows[CMISproConvert.StrToInt(sCRow)]).Trim();
					string sXDZ=FactorGrid.GetValueByFieldName("XDZ",FactorGrid.NewRows[CMISproConvert.StrToInt(sCRow)]).Trim();
					
					// Rows with a blank YZID are left out of Effects but are still logged below.
					if(!sYZ.Equals(""))
					{
						// Each row adds "YZID|YZZ|XDZ,". For example, rows (JZ01, 1.5, 1) and
						// (JZ03, 2, blank) give "JZ01|1.5|1,JZ03|2|," before the trailing comma is
						// trimmed.
						Effects+=sYZ+"|"+sYZZ+"|"+sXDZ+",";
					}

					//通知修改了因子
					Mac.MacLog.TraceFormat(string.Format("{0}于{1}批量设置了{2}的因子值为{3}，相对值勾选状态为{4}",CurSession.UserName,DateTime.Now.ToString(),sYZ,sYZZ,sXDZ));
				}

				Effects=Effects.TrimEnd(',');


				// The control ID and button ID come from page parameters. The value is set before
				// the click is queued, and Execute sends all three steps.
				DialogOperationScript js=new DialogOperationScript(this.Page);
				js.SetOwnerControlValue(PageParam.GetRTrimString("TJYZValueCID"),Effects);
				js.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));

				js.CloseSelf();
				js.Execute();
				//End 通讯


				return false;
			}

		}


		#endregion

		#region 绑定DataGrid
		protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow && this.Tab.ActiveTabIndex==1)
			{
			}
			base.Grid_RowDataBound(sender,e);
		}
		#endregion

		#region 控件初始化
		private void InitControl()
		{
			//隐藏查询条件页
			Master.PnlQuery.Visible=false;
			// Hiding both panels leaves only the factor grid visible.
			Master.PnlBill.Visible=false;
		}
		#endregion
	}
}

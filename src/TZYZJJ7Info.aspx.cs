/*
 * Edits the per-material factor values of one price table. The price table ID and sort mode come
 * from page parameters. Master_OnQuery copies them into MaterialYieldEntity before the base query
 * fills MaterialGrid. InitGrdColumn runs on every load and shows only the factor columns listed in
 * TJYZList. On OK, Master_OnOK opens one DBERP transaction. Inside it, InsertXLXSJGBYZZ7 deletes
 * all XLXSJGBYZZ7 rows for that price table and inserts one row for each non-zero factor cell of
 * each grid row. Any failure rolls back both the delete and the inserts.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
	public partial class TZYZJJ7Info : OperationBase
	{
		public new MasterOperation Master
		{
			get
			{
				return (MasterOperation)this.Page.Master;
			}
		}

		#region 实体
		/// <summary>
		/// Master_OnQuery fills sJGBID and SortMode just before the base query reads this entity.
		/// </summary>
		private MaterialYieldEntity entity=new MaterialYieldEntity();
		#endregion
		
		protected void Page_Load(object sender, EventArgs e)
		{
            this.UMID=100860065;
            this.UMName="按报价材料调材料损耗";

            this.CurMaster=Master;
            this.Tabs = Tab;
            PageHeight=600;
            PageWidth=750;
            // This registers MaterialGrid with the entity and the update panel, so the base list
            // logic binds this grid.
            this.AddListSetMap(new ListSet(this.ListPagePanel.ID,null,this.MaterialGrid,entity,this.UPSHD));
			
			//初始化GRID的列
			InitGrdColumn();

			//工作区数据记录数可以较大
			CustomPageSize=1000;

			//没有查询
			Master.PnlQuery.Visible=false;
			Master.PnlBill.Visible=false;
			Master.BtnQueryVisible=false;

			// InitGrdColumn runs before InitPage on every request, so the column visibility and
			// headers are in place on postbacks too.
			InitPage();

			// The query and bind run only on the first request; a postback skips the re-query.
			if(!this.IsPostBack)
			{
				Master_OnQuery();
				GridDataBind();
			}
		}


		protected override void Master_OnQuery()
		{
			// InsertXLXSJGBYZZ7 reads the same XLXSJGBYZZ7_JGBID parameter, so the query and the
			// save act on the same price table.
			entity.sJGBID=PageParam.GetRTrimString("XLXSJGBYZZ7_JGBID");
			entity.SortMode=PageParam.GetRTrimString("PXFS");

			base.Master_OnQuery();
		}

		protected override void GridDataBind()
		{
            //强制Grid客户端刷新
            base.GridDataBind();
        }

		protected override bool Master_OnBeforeOK(object sender, EventArgs e)
		{
			// Both branches return the base result, so this override adds no rule.
			bool IsSave=base.Master_OnBeforeOK(sender,e);
			if (!IsSave)
				return false;

			return IsSave;
		}

		/// <summary>
		/// 数据逻辑检查
		/// </summary>
		protected override bool DataLogicValid()
		{
			//数据检查
			if(MaterialGrid.NewRows.Count==0)
			{
				// The save needs at least one row in NewRows; with an empty grid the
				// delete-then-insert never runs.
				ShowMessage("没有可设置的报价材料！");
				return false;
			}
		

			return base.DataLogicValid();
		}

		protected override bool Master_OnOK()
		{
			// The variable is declared outside the try block so the catch block can roll back the
			// transaction.
			TDatabase dberp=null;
			try
			{
				dberp=TContextDatabases.GetDatabase("DBERP");
				dberp.BeginTrans();

				// The delete and all inserts share one transaction. If an insert fails, the
				// rollback also undoes the delete, so the old factor rows stay.
				InsertXLXSJGBYZZ7(dberp);

				dberp.CommitTrans();
				ShowMessage("设置成功！");
				CloseWindow();
			}
			catch(Exception ex)
			{
				// The error text is shown to the user, the transaction is undone, and false tells
				// the base flow that the save did not happen.
				ShowMessage(ex.Message);
				dberp.RollbackTrans();
				return false;
			}

			return true;
			
		}

		
		#region 绑定DataGrid
		protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
			if (e.Row.RowType == DataControlRowType.DataRow)
            {

			}
			base.Grid_RowDataBound(sender,e);
		}
		#endregion

		#region 初始化列信息
		/// <summary>
		/// All ten TZYZ_JZ01 to TZYZ_JZ10 columns are hidden first; then only those named in the
		/// comma-separated TJYZList parameter are shown. For example, "JZ03|Copper(元),JZ07|Loss"
		/// shows JZ03 with header "Copper(元)" and 5 decimal places, and JZ07 with header "Loss" and
		/// the default format.
		/// </summary>
		private void InitGrdColumn()
		{
			//隐藏列
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ01").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ02").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ03").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ04").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ05").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ06").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ07").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ08").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ09").Visible=false;
			MaterialGrid.FindColumnByFieldName("TZYZ_JZ10").Visible=false;

			// An empty TJYZList splits into one empty entry, which matches no prefix, so all ten
			// factor columns stay hidden.
			string TJYZList=PageParam.GetRTrimString("TJYZList");
			string[] arrTJYZ;
			char[] Separator={','};
			arrTJYZ=TJYZList.Split(Separator);

			// Entries with any other prefix are ignored. If a code repeats, the later entry's
			// header overwrites the earlier one.
			for(int i=0; i<arrTJYZ.Length; i++)
			{
				if(arrTJYZ[i].StartsWith("JZ01|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ01").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ01").HeaderText=arrTJYZ[i].Replace("JZ01|","");
					// Only headers that end in "(元)" get 5 decimal places; other columns keep the
					// grid's own setting.
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ01").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ02|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ02").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ02").HeaderText=arrTJYZ[i].Replace("JZ02|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ02").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ03|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ03").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ03").HeaderText=arrTJYZ[i].Replace("JZ03|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ03").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ04|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ04").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ04").HeaderText=arrTJYZ[i].Replace("JZ04|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ04").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ05|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ05").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ05").HeaderText=arrTJYZ[i].Replace("JZ05|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ05").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ06|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ06").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ06").HeaderText=arrTJYZ[i].Replace("JZ06|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ06").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ07|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ07").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ07").HeaderText=arrTJYZ[i].Replace("JZ07|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ07").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ08|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ08").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ08").HeaderText=arrTJYZ[i].Replace("JZ08|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ08").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ09|"))
				{
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ09").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ09").HeaderText=arrTJYZ[i].Replace("JZ09|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ09").NumberDecimalPlace=5;
				}
				else if(arrTJYZ[i].StartsWith("JZ10|"))
				{					
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ10").Visible=true;
					MaterialGrid.FindColumnByFieldName("TZYZ_JZ10").HeaderText=arrTJYZ[i].Replace("JZ10|","");
					if(arrTJYZ[i].EndsWith("(元)"))
						MaterialGrid.FindColumnByFieldName("TZYZ_JZ10").NumberDecimalPlace=5;
				}
			}
		}
		#endregion

		//增加调调价因子表XLXSJGBYZZ7的记录
		private void InsertXLXSJGBYZZ7(TDatabase dberp)
		{
			// The price table ID comes from the same parameter that Master_OnQuery used, so only
			// that table's rows are replaced.
			string strJGBID=PageParam.GetRTrimString("XLXSJGBYZZ7_JGBID");

			//先把原来的删除
			SqlBuilder SqlTxt=new SqlBuilder(dberp);			
			// All existing rows for the price table are removed first. A material whose factor is
			// now 0 or blank, or that is no longer in the grid, therefore ends up with no row.
			SqlTxt.Add("delete from XLXSJGBYZZ7 where XLXSJGBYZZ7_JGBID=:pJGBID  " );
			SqlTxt.ParamByName("pJGBID").Value=strJGBID;
			dberp.ExecSQL(SqlTxt);

			//插入新的
			foreach(System.Web.UI.WebControls.GridViewRow dr in MaterialGrid.NewRows)
			{
				// The builder is reused, and it is cleared before each grid row so that each row
				// gets its own statement.
				SqlTxt.Clear();
				// The columns are filled from a UNION ALL of single-row SELECTs, one for each
				// non-zero factor cell. This gives one INSERT statement for each material row.
				SqlTxt.Add("insert into XLXSJGBYZZ7(XLXSJGBYZZ7_JGBID,XLXSJGBYZZ7_BJCLID,XLXSJGBYZZ7_YZID,XLXSJGBYZZ7_YZZ,XLXSJGBYZZ7_WHR,XLXSJGBYZZ7_WHRID,XLXSJGBYZZ7_WHSJ)");
				
				bool m_bSaved=false;
				for(int i=0;i<MaterialGrid.Columns.Count;i++)
				{
					// Any column whose DataField contains "TZYZ_" is treated as a factor,
					// including hidden ones. Substring(5) drops the five-character "TZYZ_" prefix,
					// so "TZYZ_JZ04" yields the factor ID "JZ04".
					if(MaterialGrid.Columns[i].DataField.Contains("TZYZ_"))
					{
						string TZYZ=MaterialGrid.Columns[i].DataField.Substring(5);
						// A cell whose converted value is 0 is not stored, which is why the delete
						// above is needed to clear old values.
						double dZ=CMISproConvert.StrToFloat(MaterialGrid.GetValueByFieldName("TZYZ_"+TZYZ,dr),0);
						//产生新的Serial
						if(dZ!=0)  //值为0时不插入
						{
							// m_bSaved marks whether a SELECT is already in the statement. The
							// first SELECT gets no "union all" in front and each later one does.
							if(m_bSaved)
							{
								SqlTxt.Add(" union all ");
							}
							else
							{
								m_bSaved=true;
							}
							// Parameter names carry the column index, so each SELECT in the union
							// has distinct names. For example, column 4 uses :pJGBID4 through
							// :pWHSJ4.
							SqlTxt.Add(string.Format("select :pJGBID{0} as JGBID,:pBJCLID{0} as BJCLID,:pYZID{0} as YZID,:pYZZ{0} as YZZ,:pWHR{0} as WHR,:pWHRID{0} as WHRID,:pWHSJ{0} as WHSJ ",i));
							SqlTxt.ParamByName("pJGBID"+i).Value=strJGBID;
							SqlTxt.ParamByName("pBJCLID"+i).Value=MaterialGrid.GetValueByFieldName("XLXSBJCL_BJCLID",dr);
							SqlTxt.ParamByName("pYZID"+i).Value=TZYZ;
							// The cell is converted again in the same way as dZ, so the stored
							// value equals the one tested above.
							SqlTxt.ParamByName("pYZZ"+i).Value=CMISproConvert.StrToFloat(MaterialGrid.GetValueByFieldName("TZYZ_"+TZYZ,dr),0);
							SqlTxt.ParamByName("pWHR"+i).Value=CurSession.UserName;
							SqlTxt.ParamByName("pWHRID"+i).Value=CurSession.UserId;
							// The timestamp is passed as a string from DateTime.Now.ToString(), so
							// its text format follows the server culture.
							SqlTxt.ParamByName("pWHSJ"+i).Value=DateTime.Now.ToString();
						}
					}
				}
				// A row whose factors are all 0 would leave only the INSERT column list, so such a
				// row runs no statement.
				if(m_bSaved)
				{
					dberp.ExecSQL(SqlTxt); 
				}
			}
		}
	}
}

/*
 * Dialog that imports an uploaded XLS file into XLBJPJDWZL, the reel unit-weight table. It reads
 * sheet1 with six named columns. Each row is checked, and valid rows are inserted or updated
 * inside one transaction, while every problem is collected. If any row has an error, the whole
 * import is rolled back. A copy of the sheet with an added 错误信息 column is then written to the temp
 * folder, and its path is handed back to the opener. A clean import commits, deletes the uploaded
 * file and closes the dialog.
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
using utility = BraraRia.N_MISPRO.Utility;
using System.Text;
using BraraRia.N_CONTROL;
using System.IO;

namespace BraraRia.CableSalesQuote
{
	public class WeightImportPage : SingleCardBase
	{
		protected Table LayoutTable;
		protected gtToolButton ImportButton;
		protected gtToolButton CancelButton;
		protected gtLabel FileLabel;
		protected gtAsyncFileUpload fupdPost;

		private WeightUnitEntity entity = new WeightUnitEntity();
		
		protected void Page_Load(object sender, EventArgs e)
		{
            UMID = 100860132;
			this.UMName = "导入数据";
			this.CurMaster =this.Master;
			this.CurEntity =(EntityManager)entity;
			this.PageHeight = 180;
			this.PageWidth = 420;
			this.Master.EnableAttachBtn = false;
			this.Master.EnableCancelBtn = false;
			this.Master.EnableCopyBtn = false;
			this.Master.EnableDeleteBtn = false;
			this.Master.EnableEditBtn = false;
			this.Master.EnableInsertBtn = false;
			this.Master.EnablePrintBtn = false;
			this.Master.EnableRefreshBtn = false;
			this.Master.EnableSaveBtn = false;
			// The upload is kept as a temp file and limited to the XLS filter.
			this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
			this.fupdPost.Filter = "XLS";
			InitPage();
		}
		protected void btnQD_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.fupdPost.FilePath.Trim()))
			{
				this.ShowMessage("请选择需要导入的文件！");
				return;
			}
			try
			{
				StringBuilder ErrMsg = new StringBuilder();
				try
				{
					string sFileName = this.fupdPost.FilePath;
					string sFiledsName = "型号,电压等级,规格,标准,盘具单位重量,报价产品计量单位";
					string sErrMess = "";
					// ReadExcel expects the six column names in this order. Any error text it
					// returns is turned into a format exception, which the outer handler shows as
					// a message.
					DataSet ds = TExcelData.ReadExcel(sFileName.Trim(), "sheet1", sFiledsName, false, ref sErrMess);
					if( !sErrMess.Trim().Equals(""))
					{
						throw new Exception("导入文件的内容格式不正确，请按帮助文档中要求的内容格式调整导入文件！");
					}
					
					TDatabase db = TContextDatabases.GetDatabase("DBERP");
					SqlBuilder sql = new SqlBuilder(db);
					// One transaction covers every row, so the import is all or nothing.
					db.BeginTrans();
					// Holds the index of the row being processed, so the catch block can attach
					// the exception text to that row. It is set back to -1 after the loop, so the
					// summary exception is not attached to any row.
					int iCurRow = -1;
                    try
                    {
						// The extra column carries each row's messages into the error workbook.
						ds.Tables[0].Columns.Add("错误信息",typeof(string));
						//遍历所有行
						for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
						{
							iCurRow = i;
							string strVerifyMsg = "";
							// The columns are read by position 0 to 5, in the order of
							// sFiledsName.
							string XLBJDYLZB_XLXHID= ds.Tables[0].Rows[i][0].ToString().Trim();
							string XLBJDYLZB_DYDJID = ds.Tables[0].Rows[i][1].ToString().Trim();
							string XLBJDYLZB_XLGGID = ds.Tables[0].Rows[i][2].ToString().Trim();
							string XLBJDYLZB_XLBZID = ds.Tables[0].Rows[i][3].ToString().Trim();
							string XLBJDYLZB_PJDWZL= ds.Tables[0].Rows[i][4].ToString().Trim();
							string XLBJDYLZB_BJCPJLDW= ds.Tables[0].Rows[i][5].ToString().Trim();
							//验证记录
							if (XLBJDYLZB_XLXHID.Equals(""))
							{
								string sErrMsg = "型号为空；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}
							if (XLBJDYLZB_DYDJID.Equals(""))
							{
								string sErrMsg = "电压等级为空；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}
							else if (XLBJDYLZB_DYDJID.ToUpper().Contains("KV") && !XLBJDYLZB_DYDJID.Contains("kV"))
							{
								string sErrMsg = "电压等级单位大小写错误，应为kV；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}
							if (XLBJDYLZB_XLGGID.Equals(""))
							{
								string sErrMsg = "规格为空；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}
							if (XLBJDYLZB_XLBZID.Equals(""))
							{
								string sErrMsg = "标准为空；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}
							
							//验证基础数据是否存在
							if(!utility.CMISproDataBase.ExistsRecord("DBERP","select top 1  XLXHB_XLXHID from XLXHB where XLXHB_XLXHID='"+XLBJDYLZB_XLXHID.Replace("'", "''")+"'"))
							{
								string sErrMsg = "型号不存在,请检查；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}
							if(!utility.CMISproDataBase.ExistsRecord("DBERP","select top 1  XLDYDJB_DYDJID from XLDYDJB where XLDYDJB_DYDJID='"+XLBJDYLZB_DYDJID.Replace("'", "''")+"'"))
							{
								string sErrMsg = "电压等级不存在,请检查；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}
							if(!utility.CMISproDataBase.ExistsRecord("DBERP","select top 1  XLBZ_XLBZID from XLBZ where XLBZ_XLBZID='"+XLBJDYLZB_XLBZID.Replace("'", "''")+"'"))
							{
								string sErrMsg = "标准不存在,请检查；";
								strVerifyMsg += sErrMsg;
								ErrMsg.AppendLine(sErrMsg);
							}

			
							// Looks for an existing row with the same model, voltage, spec and
							// standard to choose between insert and update. Both statements use
							// the same parameter names, so the assignments below serve either one.
							string sqlstr="select top 1 XLBJPJDWZL_XLXHID from XLBJPJDWZL \r\n                                        where XLBJPJDWZL_XLXHID='{0}' and XLBJPJDWZL_DYDJID='{1}' and XLBJPJDWZL_XLGGID='{2}' and \r\n                                        XLBJPJDWZL_XLBZID='{3}' ";
							sqlstr= string.Format(sqlstr, XLBJDYLZB_XLXHID.Replace("'", "''"), XLBJDYLZB_DYDJID.Replace("'", "''"), XLBJDYLZB_XLGGID.Replace("'", "''"), XLBJDYLZB_XLBZID.Replace("'", "''"));
							if (!utility.CMISproDataBase.ExistsRecord("DBERP", sqlstr))
							{
								sql.Clear();
								sql.Add("insert into XLBJPJDWZL(XLBJPJDWZL_XLXHID, XLBJPJDWZL_DYDJID, XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLBZID, XLBJPJDWZL_PJDWZL,XLBJPJDWZL_BJCPJLDW ,XLBJPJDWZL_WHR, XLBJPJDWZL_WHRID, XLBJPJDWZL_WHSJ)");
								sql.Add(" values(:XLBJPJDWZL_XLXHID, :XLBJPJDWZL_DYDJID, :XLBJPJDWZL_XLGGID, :XLBJPJDWZL_XLBZID, :XLBJPJDWZL_PJDWZL,:XLBJPJDWZL_BJCPJLDW, :XLBJPJDWZL_WHR, :XLBJPJDWZL_WHRID, :XLBJPJDWZL_WHSJ)");
							}
							else
							{
								sql.Clear();
								sql.Add("update XLBJPJDWZL set ");
								sql.Add("XLBJPJDWZL_PJDWZL =:XLBJPJDWZL_PJDWZL,");
								sql.Add("XLBJPJDWZL_BJCPJLDW =:XLBJPJDWZL_BJCPJLDW,");
								sql.Add("XLBJPJDWZL_WHR =:XLBJPJDWZL_WHR,");
								sql.Add("XLBJPJDWZL_WHRID =:XLBJPJDWZL_WHRID,");
								sql.Add("XLBJPJDWZL_WHSJ=:XLBJPJDWZL_WHSJ ");
								sql.Add(" where XLBJPJDWZL_XLXHID =:XLBJPJDWZL_XLXHID and XLBJPJDWZL_DYDJID =:XLBJPJDWZL_DYDJID and XLBJPJDWZL_XLGGID =:XLBJPJDWZL_XLGGID and XLBJPJDWZL_XLBZID =:XLBJPJDWZL_XLBZID");
							}
							sql.ParamByName("XLBJPJDWZL_XLXHID").Value = XLBJDYLZB_XLXHID;
							sql.ParamByName("XLBJPJDWZL_DYDJID").Value = XLBJDYLZB_DYDJID;
							sql.ParamByName("XLBJPJDWZL_XLGGID").Value = XLBJDYLZB_XLGGID;
							sql.ParamByName("XLBJPJDWZL_XLBZID").Value = XLBJDYLZB_XLBZID;
							sql.ParamByName("XLBJPJDWZL_PJDWZL").Value = XLBJDYLZB_PJDWZL;
							sql.ParamByName("XLBJPJDWZL_BJCPJLDW").Value = XLBJDYLZB_BJCPJLDW;
							sql.ParamByName("XLBJPJDWZL_WHRID").Value = this.tSession.UserId;
							sql.ParamByName("XLBJPJDWZL_WHR").Value = this.tSession.UserName;
							sql.ParamByName("XLBJPJDWZL_WHSJ").Value = utility.CMISproConvert.ConvertTime(System.DateTime.Now);
							// The statement runs only for a row with no verification message.
							// Invalid rows are skipped, but the loop continues so that every row
							// gets its messages.
							if (string.IsNullOrEmpty(strVerifyMsg))
								db.ExecSQL(sql);
							ds.Tables[0].Rows[i]["错误信息"]=strVerifyMsg;
						}
						
						iCurRow = -1;
						string sExcelErrMsg = ErrMsg.ToString();
						// A single error anywhere rolls back all rows already written. For
						// example, with ten rows where row 7 has no model, nothing is saved.
						if (sExcelErrMsg != "")
						{
							throw new Exception(sExcelErrMsg);
						}
						db.CommitTrans();
						this.ShowMessage("导入成功！");
					}
					catch (Exception ex)
					{
						// After rollback, an exception raised while a row was being processed is
						// added to that row's message.
						db.RollbackTrans();
						if (iCurRow >= 0)
							ds.Tables[0].Rows[iCurRow]["错误信息"] = Convert.ToString(ds.Tables[0].Rows[iCurRow]["错误信息"]) + ex.Message;
						string sSrcFileName = "线缆报价盘具单位重量导入.xls";
						// A GUID prefix keeps each error file name unique in the temp folder.
						string str_NewFilePath = mispro.FileService.CombineTempPath(Guid.NewGuid().ToString() + sSrcFileName);
						string str_errmsg = "";
						TExcelData.CreateExcel_NPOI(str_NewFilePath, ds,ref str_errmsg);
						// Only when the workbook was written is its path, with forward slashes,
						// set on the opener control named by the ClientExportFileURL parameter
						// before the dialog closes. If writing fails, the method returns with no
						// message.
						if (string.IsNullOrEmpty(str_errmsg))
						{
							DialogOperationScript dos = new DialogOperationScript(this);
							dos.SetOwnerControlValue(this.PageParam.GetRTrimString("ClientExportFileURL"), str_NewFilePath.Replace("\\", "/"));
							dos.CloseSelf();
							dos.Execute();
						}
						return;
					}
				}
				catch (Exception eee)
				{
					ShowMessage("导入失败，错误信息：" + eee.Message);
					return;
				}
				// The uploaded temp file is deleted only on the success path.
				File.Delete(this.fupdPost.FilePath.Trim());
			}
			catch (Exception eee)
			{
				ShowMessage("导入失败，错误信息：" + eee.Message);
				return;
			}
			// Closes the dialog without asking the opener to re-query.
			CloseWindowNoQuery();
		}
		protected void btnQX_Click(object sender, EventArgs e)
		{
			this.CloseWindowNoQuery();
		}
		///<summary>
		///This property is used to access MasterPage '/main_m.master'
		///</summary>
		public new MasterSingleCard Master
		{
			get
			{
				return (MasterSingleCard)base.Master;
			}
		}
	}
}

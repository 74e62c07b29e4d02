/*
 * Builds a PDF of one bid from a stored, compressed report template and files it in a document
 * group whose id is written back to the bid header row. ReportPDF and ReportPDFByBBYSXH read the
 * bid's current group id and choose a template sequence number. They then call GetBBNR, which
 * decompresses the template and fills it with the detail rows from GetBidDetailDataSet and the
 * header row from GetBidDataSet. The filled result goes to Report2Pdf, which renders it to a temp
 * file, deletes the first file of the old group and adds the new file. ReportOnUnknownFunction
 * seeds context variables before passing unresolved template functions to the four-argument
 * ReportOnUnknownFunction.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_COMPRESS;
using BraraRia.N_MISPROAS.MISproAS;
namespace BraraRia.CableSalesQuote {
	//-----------------------------------------------------------------------
	public partial class BidReportService:BOBase {

		//-----------------------------------------
		private DataSet GetBidDetailDataSet(String sBJDID) {
			//生成【XLXSBJDMX】类型数据集结构

			#region 小数位数
			String sDecNumber = tSession.GetOption(100860000, "BJU002");
			// The decimal places used for TZHDJ come from option BJU002. When that option is empty
			// the default is 5.
			int iDecNumber = string.IsNullOrEmpty(sDecNumber) ? 5 : CMISproConvert.StrToInt(sDecNumber);
			// Clamp to the range 0 to 8, so an option of "12" becomes 8 and "-1" becomes 0.
			// Because the value is then an int in that range, only a single digit is formatted
			// into the SQL below.
			if (iDecNumber < 0)
			{
				iDecNumber = 0;
			}
			else if (iDecNumber > 8)
			{
				iDecNumber = 8;
			}
			#endregion

			// Each query in this class runs against the DBERP database.
			TDatabase Db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder SQLText = new SqlBuilder(Db);
			// The inner query numbers the lines by display order XLXSBJDMX_XSSX, then line number
			// XH, and the outer query orders by that number. TZHDJ is amount divided by quantity,
			// rounded to iDecNumber places, or 0 when quantity is 0; for example 100 / 3 with 5
			// places gives 33.33333. HasCPMLID takes the catalog from the model row that matches
			// the line's voltage grade. If that row is missing it uses the model row whose voltage
			// is ' ', and it yields "id|name" or ' '. UpdJJYZList is a pipe-joined list of ten
			// factor values plus YSJDZ, and it is blank when the price table's detail number is
			// 'JGB'.
			SQLText.Add(string.Format(
				@"select XLXSBJDMX_BJDID,XLXSBJDMX_XH, OLD_XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,
                 XLXSBJDMX_XLYSID,XLXSBJDMX_WLID, XLXSBJDMX_CPMLMC,HasCPMLID,XLXSBJDMX_BJCP,XLWLXX,
                 XLXSBJDMX_WGCPBZ,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB,XLXSBJDMX_JGBJJ,XLXSBJDMX_JGBBJ,
                 TZYZ_BJ01,TZYZ_BJ02,TZYZ_BJ03,TZYZ_BJ04,TZYZ_BJ05,TZYZ_BJ06,TZYZ_BJ07,TZYZ_BJ08,TZYZ_BJ09,TZYZ_BJ10,
                 XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,
                 TZHDJ, XLXSBJDMX_CLZL,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,
                 XLXSBJDMX_BZ,XLXSBJDMX_BJCPSD,XLXSBJDMX_BJSDBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_WHRID,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ, 
                 HasCLQD,HasYLDZSQ,UpdJJYZList,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,'N' as PFYSQKBZ,HasFDJL 
                 from
                 (select ROW_NUMBER()over(order by XLXSBJDMX_XSSX,XLXSBJDMX_XH) as RNum,
                        XLXSBJDMX_BJDID,XLXSBJDMX_XH, XLXSBJDMX_XH as OLD_XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, 
                 rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,
                 rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC)  as XLXSBJDMX_XLYSID,XLXSBJDMX_WLID, XLXSBJDMX_CPMLMC, 
                 case 
                       (case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  
                       when ' ' then ' ' else  
                   rtrim(case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  || '|'|| rtrim(XLXSCPML_CPMLMC) end as HasCPMLID, 
                 XLXSBJDMX_BJCP,' ' as XLWLXX,
                 ISNULL(XLXSBJDMX_WGCPBZ,'N') as XLXSBJDMX_WGCPBZ,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB,XLXSBJDMX_JGBJJ,XLXSBJDMX_JGBBJ,
                 XLXSBJDYZZ0_YZZ01 as TZYZ_BJ01,XLXSBJDYZZ0_YZZ02 as TZYZ_BJ02,XLXSBJDYZZ0_YZZ03 as TZYZ_BJ03,XLXSBJDYZZ0_YZZ04 as TZYZ_BJ04,XLXSBJDYZZ0_YZZ05 as TZYZ_BJ05,
                 XLXSBJDYZZ0_YZZ06 as TZYZ_BJ06,XLXSBJDYZZ0_YZZ07 as TZYZ_BJ07,XLXSBJDYZZ0_YZZ08 as TZYZ_BJ08,XLXSBJDYZZ0_YZZ09 as TZYZ_BJ09,XLXSBJDYZZ0_YZZ10 as TZYZ_BJ10,
                 XLXSBJDYZZ0_YZZ11 as TZYZ_BJ11,XLXSBJDYZZ0_YZZ12 as TZYZ_BJ12,XLXSBJDYZZ0_YZZ13 as TZYZ_BJ13,XLXSBJDYZZ0_YZZ14 as TZYZ_BJ14,XLXSBJDYZZ0_YZZ15 as TZYZ_BJ15,
                 XLXSBJDYZZ0_YZZ16 as TZYZ_BJ16,XLXSBJDYZZ0_YZZ17 as TZYZ_BJ17,XLXSBJDYZZ0_YZZ18 as TZYZ_BJ18,XLXSBJDYZZ0_YZZ19 as TZYZ_BJ19,XLXSBJDYZZ0_YZZ20 as TZYZ_BJ20,
                 XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,
                 case when XLXSBJDMX_BJSL=0 then 0 else RoundFix(XLXSBJDMX_BJJE/XLXSBJDMX_BJSL,{0}) end as TZHDJ, XLXSBJDMX_CLZL,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,
                 XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,
                 XLXSBJDMX_BZ,XLXSBJDMX_BJCPSD,XLXSBJDMX_BJSDBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_WHRID,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ, 
                 case when isnull(XLXSCLQD_WPID,' ')='ZZZZ' then 'Y' else 'N' end as HasCLQD, 
                   case when ((ISNULL(XLXSBJYLZD_WPID,' ')= '0060' or ISNULL(XLXSBJYLZD_WPID,' ')= 'ZZZZ') and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='Y' and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0) then 'N' 
                        when (ISNULL(XLXSBJYLZD_WPID,' ')<> ' ' and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0) then 'Y' 
                               else 'N' end as HasYLDZSQ, 
                 case when isnull(XLXSJGB_MXBH,' ')='JGB' then ' ' else rtrim(convert(char,XLXSBJDJJYZ_YZZ01))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ02))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ03))
                      ||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ04))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ05))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ06))
                      ||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ07))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ08))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ09))
                      ||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ10))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YSJDZ)) end as UpdJJYZList,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,case when isnull(XLXSBJDMXFD_BJDID,' ') = ' ' then 'N' else 'Y' end as HasFDJL
                 from XLXSBJDMX 
                 left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  
                 left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  
                 left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH 
                 left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH 
                 left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID
                 left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID
                 left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ')
                 left join ( select XLXSBJYLZD_BJDID,XLXSBJYLZD_SQDH,XLXSBJYLZD_WPID,XLXSBJYLZDMX_BJDXH,XLXSBJYLZDMX_BZDBZ 
                 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where 1=1 ) YLZDMX on XLXSBJYLZD_BJDID = XLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH  
                 left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  
                 left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '   
                 left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end  
                 left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH 
                 where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ) BJD where 1=1 order by RNum ", iDecNumber.ToString()));
            // The bid id is bound as a parameter rather than formatted into the text.
            SQLText.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
			// GetBBNR reads only Tables[0] of this result.
			return Db.OpenDataSet(SQLText);
		}

		//--------------------
		private DataSet GetBidDataSet(String sBJDID) {
			//生成【XLXSBJD】类型数据集结构

			#region 查SQL
			TDatabase Db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder SQLText = new SqlBuilder(Db);
			// This returns the header row of one bid. GetBBNR turns its first row into report
			// variables.
			SQLText.Add(@" select XLXSBJD_BJDID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJFLID, XLXSBJD_KHID, XLXSBJD_XSQYID, XLXSBJD_WPID,XLXSBJD_SYDWID, XLXSBJD_BJRQ, XLXSBJD_XSJLMC,
                       XLXSBJD_TXY, XLXSBJD_XSBMID, XLXSBJD_KH, XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_CZ, XLXSBJD_PJLX, XLXSBJD_JZBJHS, XLXSBJD_XMMC, XLXSBJD_XXDZ, XLXSBJD_FKSM, XLXSBJD_BZ,
                       XLXSBJD_ZJE,XLXSBJD_ZZL,XLXSBJD_LRL,XLXSBJD_SQR,XLXSBJD_SQRGH,XLXSBJD_SQRID,XLXSBJD_FKQXNR,XLXSBJD_BJSM,XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_CZJSXY,XLXSBJD_KHDH,XLXSBJD_SQRQ,
                       XLXSBJD_XZQHID,XLXSBJD_XMID,XLXSBJD_YBJDIDS,XLXSBJD_ZT,XLXSBJD_YSJDID,XLXSBJD_GYSID,XLXSBJD_YSFY,XLXSBJD_ZB,XLXSBJD_ZBJE, XLXSBJD_WHR, XLXSBJD_WHSJ, XLXSBJD_FJS 
                       from XLXSBJD 
                       where XLXSBJD_BJDID = :pBJDID 
                       order by XLXSBJD_BJDID ");
			SQLText.ParamByName("pBJDID").Value = sBJDID;
			#endregion

			return Db.OpenDataSet(SQLText);
		}
		//--------------------
		/// <summary>
		/// 获取合同报价单判断规则
		/// </summary>
		/// <param name="sBJDID"></param>
		/// <returns></returns>
		private string GetContractControlCode(String sBJDID)
		{
			// This stays empty when the bid row does not exist. It is also empty when the bid
			// exists but no XSHTKZ row matches its unit, because the left join then yields a null,
			// which converts to an empty string.
			String sHTBJDKZ = "";
			TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLText = new SqlBuilder(Db);
            SQLText.Clear();
            SQLText.Add(" select XSHTKZ_HTBJDKZ from XLXSBJD ");
			SQLText.Add(" left join XSHTKZ on XSHTKZ_SYDWID = XLXSBJD_SYDWID ");
            SQLText.Add(" where XLXSBJD_BJDID = :pBJDID ");
            SQLText.ParamByName("pBJDID").Value = sBJDID;
            DataSet dataSet = Db.OpenDataSet(SQLText);
			if(dataSet.Tables[0].Rows.Count>0)
			{
				sHTBJDKZ = dataSet.Tables[0].Rows[0]["XSHTKZ_HTBJDKZ"].ToString().Trim();
			}
			return sHTBJDKZ;
		}
		//--------------------
		public double ReportPDF(String sBJDID){
			// A value of 0 means the bid has no document group yet. Report2Pdf then skips the
			// deletion step and passes 0 to AddFile.
			double dOldDocGrpId=0;
			double dBBYSXH=0;
			
			#region 获得原pdf
			TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLText = new SqlBuilder(Db);          
			SQLText.Clear();
			SQLText.Add(" select XLXSBJD_BBYSDOCID from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
			SQLText.ParamByName("pBJDID").Value = sBJDID;
			DataSet tempDS = Db.OpenDataSet(SQLText);
			if(tempDS.Tables[0].Rows.Count>0)
			{
				// The group id is read before rendering so the old file can be replaced inside the
				// same group.
				dOldDocGrpId = CMISproConvert.StrToFloat(tempDS.Tables[0].Rows[0]["XLXSBJD_BBYSDOCID"].ToString().Trim());			
			}
			#endregion

			#region 获得报表样式序号
			// The template sequence number comes from the VersionSerialNo of quotation config
			// 100860060.
			dBBYSXH = CMISproConvert.StrToFloat(XLBJDUtils.GetQuotationConfig(100860060).VersionSerialNo,0);
			#endregion
			
			// The returned group id replaces the old one. It may differ from the old one, because
			// it is taken from what AddFile reports.
			dOldDocGrpId = Report2Pdf(GetBBNR(sBJDID,dBBYSXH),dOldDocGrpId,sBJDID);

			#region 保存新pdf
            SQLText.Clear();
			// Persist the group id so the next export finds and replaces this PDF. If no bid row
			// matches, the update changes nothing.
			SQLText.Add(" update XLXSBJD set XLXSBJD_BBYSDOCID = :pDOCGRPID where XLXSBJD_BJDID = :pBJDID ");
			SQLText.ParamByName("pDOCGRPID").Value = dOldDocGrpId;
			SQLText.ParamByName("pBJDID").Value = sBJDID;
			Db.ExecSQL(SQLText);
			#endregion


			return dOldDocGrpId;
		}
		//--------------------
		/// <summary>
		/// 根据报表样式序号生成报价单pdf
		/// </summary>
		/// <param name="sBJDID"></param>
		/// <param name="sBBYSXH"></param>
		/// <returns></returns>
		public double ReportPDFByBBYSXH(String sBJDID, String sBBYSXH) {
			// This follows the same steps as ReportPDF. The only difference is that the template
			// sequence number is supplied by the caller as a string instead of being read from
			// config.
			double dOldDocGrpId = 0;
			double dBBYSXH = 0;

			#region 获得原pdf
			TDatabase Db = TContextDatabases.GetDatabase("DBERP");
			SqlBuilder SQLText = new SqlBuilder(Db);
			SQLText.Clear();
			SQLText.Add(" select XLXSBJD_BBYSDOCID from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
			SQLText.ParamByName("pBJDID").Value = sBJDID;
			DataSet tempDS = Db.OpenDataSet(SQLText);
			if (tempDS.Tables[0].Rows.Count > 0)
			{
				dOldDocGrpId = CMISproConvert.StrToFloat(tempDS.Tables[0].Rows[0]["XLXSBJD_BBYSDOCID"].ToString().Trim());
			}
			#endregion

			#region 获得报表样式序号
			// The caller's string is converted here, with 0 as the second argument to StrToFloat.
			dBBYSXH = CMISproConvert.StrToFloat(sBBYSXH, 0);
			#endregion

			// Rendering happens before the update below, so a failure while building or storing
			// the PDF leaves the stored group id unchanged.
			dOldDocGrpId = Report2Pdf(GetBBNR(sBJDID, dBBYSXH), dOldDocGrpId, sBJDID);

			#region 保存新pdf
			SQLText.Clear();
			SQLText.Add(" update XLXSBJD set XLXSBJD_BBYSDOCID = :pDOCGRPID where XLXSBJD_BJDID = :pBJDID ");
			SQLText.ParamByName("pDOCGRPID").Value = dOldDocGrpId;
			SQLText.ParamByName("pBJDID").Value = sBJDID;
			Db.ExecSQL(SQLText);
			#endregion


			return dOldDocGrpId;
		}
		//--------------------
		public static double Report2Pdf(String sReportXML,double dDOCGRPID,String sBJDID){
			#region 将报表存储为pdf
			// Temp PDFs are written under work\temp in the application base directory. The
			// directory is created on first use.
			String path = AppDomain.CurrentDomain.BaseDirectory + "\\work\\temp";
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			// The GUID name keeps concurrent exports from writing to the same file.
			String szFileName = path + "\\[" + Guid.NewGuid().ToString() + "].pdf";
			FileStream fs = new FileStream(szFileName, FileMode.OpenOrCreate);
			try
			{
				// The rendered PDF is written into fs, and that same stream is handed to AddFile
				// below.
				ReportService.Rpt2Pdf(sReportXML, fs);
				#region 删除原pdf
				double dOldFileId = 0;
				// The file service is queried only when a group id was passed in. Only the first
				// file of that group is taken as the one to delete.
				if(dDOCGRPID != 0){
					Mac.MacLog.TraceFormat("工号：{0}，报价单号：{1}，传入文档组号：{2}", CMISproSessionManager.GetCurrentSession().UserId, sBJDID,dDOCGRPID.ToString());
					DocFileInfo[] OldInfos = FileService.GetFilesInfo(dDOCGRPID);
					if (OldInfos.Length > 0)
					{
						dOldFileId = OldInfos[0].FileId;
					}
				}
				// When the group is empty or there is no group, nothing is deleted and the new
				// file is simply added.
				if(dOldFileId!=0){
					FileService.DeleteFile(dDOCGRPID,dOldFileId);
					Mac.MacLog.TraceFormat("工号：{0}，报价单号：{1}，删除文件ID：{2}", CMISproSessionManager.GetCurrentSession().UserId,sBJDID, dOldFileId.ToString());
				}
				#endregion
				// AddFile gets the incoming group id, which is 0 when there is none. The GroupId
				// it returns becomes the method's result.
				DocFileInfo finfo = FileService.AddFile(fs, Guid.NewGuid().ToString() + ".pdf", dDOCGRPID);
				fs.Close();
				dDOCGRPID = finfo.GroupId;
				#region 日志
				Mac.MacLog.TraceFormat("工号：{0}，报价单号：{1}，返回文档组号：{2}", CMISproSessionManager.GetCurrentSession().UserId,sBJDID, dDOCGRPID.ToString());
				Mac.MacLog.TraceFormat("工号：{0}，报价单号：{1}，返回文件ID：{2}", CMISproSessionManager.GetCurrentSession().UserId,sBJDID, finfo.FileId.ToString());
				Mac.MacLog.TraceFormat("工号：{0}，报价单号：{1}，返回文件名称：{2}", CMISproSessionManager.GetCurrentSession().UserId,sBJDID, finfo.FileName);
				#endregion
			}
			finally
			{
				// The finally block closes the stream even when rendering or a file service call
				// throws. The exception then propagates and no group id is returned.
				fs.Close();
			}
			#endregion
			
			return dDOCGRPID;
		}
		//--------------------
		public String GetBBNR(String sBJDID,double dXH){
            // This stays empty when no template exists for the module, form and sequence, and that
            // empty string is what Report2Pdf receives.
            String sXML = string.Empty;
			TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLText = new SqlBuilder(Db);
          
			#region 生成xml
			SQLText.Clear();
			// The template is looked up by module 100860000, form XLBJDInfo and the sequence
			// number dXH.
			SQLText.Add("select BBYS_NR from BBYS where BBYS_UMID = 100860000 and BBYS_FORMID = 'XLBJDInfo' and BBYS_XH = :pXH ");
			SQLText.ParamByName("pXH").Value = dXH;
            DataSet DataSet = Db.OpenDataSet(SQLText);
			if (DataSet.Tables[0].Rows.Count > 0)
			{
				// A null column converts to an empty string here. That raises the exception below
				// before the byte[] cast, which would fail on a database null.
				String Content =  DataSet.Tables[0].Rows[0][0].ToString().Trim();
				if(Content.Equals("")) throw new Exception("报表样式内容为空，无法导出pdf！");
				byte[] UnZlibBs = new byte[0];
				byte[] gzipBs = new byte[0];
				byte[] UnGzipBs = new byte[0];
				
				gzipBs = (byte[])DataSet.Tables[0].Rows[0][0];
				// IsZlib picks the decompressor. Any content without the two-byte prefix it checks
				// goes to ZipCompress.
				if(IsZlib(gzipBs)){
					UnGzipBs = ZlibCompress.DecompressBytes(gzipBs);
				}else{
					UnGzipBs = ZipCompress.DecompressBytes(gzipBs);
				}
				// The bytes are decoded with the platform default encoding, so the template must
				// have been stored in that encoding to read correctly.
				Content = Encoding.Default.GetString(UnGzipBs, 0, UnGzipBs.Length);
				// Every single quote in the template text becomes a double quote before it reaches
				// the report engine.
				Content = Content.Replace("'","\"");
				
				TReportComClass rp = new TReportComClass(CMISproSessionManager.GetCurrentSession(), TContextDatabases.GetDatabase("DBERP"));
                // Template functions and variables that the engine cannot resolve are routed back
                // to this class's handlers.
                rp.OnReportUnknownFunction += new TReportComClass.TOnReportUnknownFunction(ReportOnUnknownFunction);
				rp.OnReportUnknownVariable += new TReportComClass.TOnReportUnknownVariable(ReportOnUnknownVariable);
				//添加变量
				DataSet ReportDs;
				ReportDs = GetBidDetailDataSet(sBJDID);
				// When the bid has no detail lines, the XLXSBJDMX dataset is not registered and no
				// detail variables exist.
				if(ReportDs.Tables[0].Rows.Count>0)
				{
					rp.AddUserReportDataSet("XLXSBJDMX",ReportDs);
					// Only the first row's values become plain variables. They are trimmed strings
					// of type "S", named by column name. All rows stay available through the
					// registered dataset.
					rp.ReportRecordSetAdd();
					for(int i=0;i<ReportDs.Tables[0].Columns.Count;i++)
					{
						rp.AllVariableValue.Add(ReportDs.Tables[0].Columns[i].ColumnName,
							new TReportComClass.StrMap(ReportDs.Tables[0].Columns[i].ColumnName, ReportDs.Tables[0].Rows[0][i].ToString().Trim(), "S"));
					}
				}
				ReportDs = GetBidDataSet(sBJDID);
				// The header dataset is registered the same way under XLXSBJD. Its columns go into
				// the same variable map as the detail columns.
				if(ReportDs.Tables[0].Rows.Count>0)
				{
					rp.AddUserReportDataSet("XLXSBJD",ReportDs);
					rp.ReportRecordSetAdd();
					for(int i=0;i<ReportDs.Tables[0].Columns.Count;i++)
					{
						rp.AllVariableValue.Add(ReportDs.Tables[0].Columns[i].ColumnName,
							new TReportComClass.StrMap(ReportDs.Tables[0].Columns[i].ColumnName, ReportDs.Tables[0].Rows[0][i].ToString().Trim(), "S"));
					}
				}

				//保存xml
				sXML = rp.GetReportResult(Content);
			}
			#endregion
			
			return sXML;
		}
		//----------------------
		private bool IsZlib(byte[] SourceBytes){
			// This returns true only when there are more than two bytes and the first two are 120
			// and 156. A length of exactly two gives false.
			bool Flag = false;
			if(SourceBytes.Length > 2){
				if(SourceBytes[0].Equals((byte)120) && SourceBytes[1].Equals((byte)156)){
					Flag = true;
				}else if(SourceBytes[0].Equals((byte)80) && SourceBytes[1].Equals((byte)75)){
					Flag = false;
				}
			}
			return Flag;
		}
		//--------------------
		private void ReportOnUnknownFunction(String Name, String Params, ref String ValueType, ref String Value, TDatabase db) {
			// The defaults set below are year and month 0, empty ids, and default DateTime values
			// for START and END.
			int BBYear = 0;
			String BBDWID = String.Empty;
			String BBID = String.Empty;
			DateTime END = new DateTime();
			DateTime START = new DateTime();
			int BBMonth = 0;
			int BBQH = 0;
			bool SYBBQJ = false;

			// The context variables are set before each forwarded call, so the four-argument
			// handler sees these defaults rather than values from an earlier report.
			TLogicContext.Current.SetContextVar("BBYear", BBYear.ToString());
			TLogicContext.Current.SetContextVar("BBDWID", BBDWID);
			TLogicContext.Current.SetContextVar("BBID", BBID);
			TLogicContext.Current.SetContextVar("END", END.ToString());
			TLogicContext.Current.SetContextVar("START", START.ToString());
			TLogicContext.Current.SetContextVar("BBMonth", BBMonth.ToString());
			TLogicContext.Current.SetContextVar("BBQH", BBQH.ToString());
			// The flag is stored as "Y" or "N"; here it is always "N".
			TLogicContext.Current.SetContextVar("SYBBQJ", SYBBQJ ? "Y" : "N");
			// ValueType and Value are passed by ref, so whatever the four-argument handler sets
			// goes back to the report engine. The db argument is not forwarded.
			ReportOnUnknownFunction(Name, Params, ref ValueType, ref Value);
		}
		//--------------------
	}
}

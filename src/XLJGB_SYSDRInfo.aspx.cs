/*
 * Imports a spreadsheet of cable products into the detail rows of one price table, all inside a
 * single database transaction. Page_Load sets up the dialog and the upload control. btnQD_Click
 * reads the uploaded sheet, loads the standard-code lookup, checks the header columns with
 * ExcelColumnValid and passes the rows to insertJGBMX. insertJGBMX normalises each row into a
 * staging batch in V_XSBJJSJGB, stops the import when a model/spec/standard/voltage combination
 * repeats, drops combinations absent from the material list, merges the rest into XLXSJGBMX and
 * then deletes the batch. Any exception rolls everything back, and skipped rows are reported
 * through sErrorMessage.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC.N_VALIDA;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Exchange;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPROAS;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆报价价格表导入
    /// </summary>
    
    public class XLJGB_SYSDRInfo : N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table PreviewTable;
        protected N_CONTROL.gtToolButton ImportButton;
        protected N_CONTROL.gtToolButton CloseButton;
        protected N_CONTROL.gtLabel FileNameLabel;
        protected N_CONTROL.gtAsyncFileUpload fupdPost;
        protected N_CONTROL.gtLabel GtLabel1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.HiddenField txtBJDID;

        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load.
        /// </summary>
        private XLJGB_SYSDREntity entity = new XLJGB_SYSDREntity();
        /// <summary>
        /// Reset to 0 at the start of insertJGBMX and incremented once per sheet row, including
        /// rows that are later skipped or rolled back.
        /// </summary>
        private int sSucessDr = 0;                                                                                     //记录导入操作执行数据查询结果
        /// <summary>
        /// Stays empty unless insertJGBMX skips rows missing from the material list; btnQD_Click
        /// appends it to the completion message.
        /// </summary>
        private string sErrorMessage = "";                                                                             //记录导入操作执行数据查询结果

        /// <summary>
        /// Runs on every load, postbacks included, because there is no IsPostBack test. It sets the
        /// page identity, the entity, a 180 by 420 size, temporary-file uploads and the allowed
        /// extensions, turns off every standard button of the master card, and calls InitPage last.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860001;
            this.UMName = "线缆销售报价价格表";

            this.CurMaster = base.Master;
            this.CurEntity = (EntityManager)entity;

            base.PageHeight = 180;
            base.PageWidth = 420;

            //附件保存类型：临时文件本地
            fupdPost.FileSaveType = N_CONTROL.gtAsyncFileUpload.DFileSaveType.Temp;

            // On an X86 runtime only XLS is accepted; btnQD_Click uses the same test to choose
            // ReadFromExcelFile over ReadWJ, so the upload filter and the reader stay paired.
            if (AppRuntime.BitType == AppBitType.X86)
            {
                fupdPost.Filter = "XLS";
            }
            else
            {
                fupdPost.Filter = "XLS,XLSX";
            }

            //初始化界面按钮
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;         
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            base.InitPage();
        }
        /// <summary>
        /// Gives a typed view of base.Master; the cast throws InvalidCastException if the page's
        /// master is not a MasterSingleCard.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // An empty FilePath means nothing was uploaded, so the handler returns before any
            // transaction is opened.
            if (fupdPost.FilePath.Equals(""))
            {
                base.ShowMessage("请选择需要导入的文件！");
                return;
            }

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");                              //获取数据库句柄
            SqlBuilder sSQL = new SqlBuilder(DBERP);

            // Everything from reading the file to the final staging cleanup shares one
            // transaction. Any exception, including the header and duplicate errors thrown below,
            // lands in the catch, which rolls back and shows only the exception message.
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                DBERP.BeginTrans();
                DataSet dataExcel = new DataSet();

                if (AppRuntime.BitType == AppBitType.X86)
                {
                    dataExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");   
                }
                else
                {
                    ReadWJ(fupdPost.FilePath ,ref dataExcel);
                }


                //记录线缆标准代号的对应关系
                Dictionary<string, string> dicDRMXBZ = new Dictionary<string, string>();
                // Maps each trimmed XLBZ standard ID to its type name for GetBZXLZBZID;
                // Dictionary.Add throws on a repeated trimmed ID, which aborts the import through
                // the catch.
                dicDRMXBZ.Clear();
                sSQL.Clear();
                sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
                DataSet ds1 = DBERP.OpenDataSet(sSQL);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                    {
                        dicDRMXBZ.Add(ds1.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(),
                            ds1.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                    }
                }

                // The header check runs after the file is read but before any insert, so a sheet
                // in the wrong format writes nothing.
                ExcelColumnValid(dataExcel);                                                                     //栏目是否合法

                insertJGBMX(DBERP, sSQL, dataExcel, dicDRMXBZ);
               
                // The commit comes only after insertJGBMX has merged the rows and deleted its
                // staging batch.
                DBERP.CommitTrans();

                if (!sErrorMessage.Equals(""))
                {
                    base.ShowMessage("导入完成！\r\n" + sErrorMessage);
                }
                else
                {
                     base.ShowMessage("导入完成！");
                }              
                
                DialogOperationScript script = new DialogOperationScript(this);
                // Clicks the opener's button whose ID comes from the page parameter btnRefreshCID,
                // then closes this dialog; both actions are queued on the script and sent by
                // Execute.
                script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));    //返回并刷新
                script.CloseSelf();              //关闭本对话框
                script.Execute();
            }
            catch (Exception ex)
            {
                // Clearing the progress title and rolling back leave the price table exactly as it
                // was before the click.
                lblTitle.Text = "";
                DBERP.RollbackTrans();
                base.ShowMessage(ex.Message);
                return;
            }
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            base.CloseWindow();
        }
        /// <summary>
        /// 将导入文件的数据插入到XLXSJGBMX中
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="sSQL"></param>
        /// <param name="ds"></param>
        /// <param name="dicDRMXBZ"></param>
        /// <returns></returns>
        private void insertJGBMX(TDatabase dberp, N_MISPRO.Data.SqlBuilder sSQL, DataSet ds, Dictionary<string, string> dicDRMXBZ)
        {
            // Works in phases over one staging batch. bjdid tags every row written to V_XSBJJSJGB,
            // the BJDID column of that table holds JGBID, and each later step selects its rows by
            // bjdid. The steps are staging, duplicate check, material-list filter, merge, optional
            // cost recalculation and cleanup.
            string XLXHID = "";
            string XLGGID = "";
            string XLBZID = "G";                                                                                //默认为G
            string XLDYDJID = "";
            string XLLDW = "";
            int maxxh = 1;                                                                                     //报价单最大序号
            this.sSucessDr = 0;                                                                                //成功导入记录数

            // Option BJU002 sets the number of unit-price decimal places. Empty gives 5; otherwise
            // the converted value is clamped to 0..8, so "10" becomes 8 and "-1" becomes 0. Only
            // the BJU066 recalculation calls use it.
            int iPrecision = string.IsNullOrEmpty(base.GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(base.GetOption("BJU002"));  //单价小数位数，缺省5位
            if (iPrecision < 0) iPrecision = 0;
            else if (iPrecision > 8) iPrecision = 8;

            // Chooses which of the two unit-normalisation branches the row loop applies.
            bool SFQYFCDJLDW = XLBJDUtils.GetQuotationConfig(100860018).IsSplitUnitEnabled();             //是否启用非常料报价长度单位
            Dictionary<string, double> dicLenJLDWTD = XLBJDUtils.GetLenJLDWTD();                     //获取长度计量单位特定的关系列表

			//插入XLXSJGBMX
            string YXQS = PageParam.GetRTrimString("YXQS");
            string YXQZ = PageParam.GetRTrimString("YXQZ");


            // Fallback unit for rows whose unit is empty or, when SFQYFCDJLDW is off, not a
            // recognised length unit.
            string RJLDW = PageParam.GetRTrimString("BJU003");                                                 //长料单价计量单位
            string sDefaultXLBZID = PageParam.GetRTrimString("sDefaultXLBZID");

            string JJLY = PageParam.GetRTrimString("JJLY");
            string BJLY = PageParam.GetRTrimString("BJLY");

            string JGBID = PageParam.GetRTrimString("JGBID");
            // Spec formatting mode from option XLJGU007: A turns multiplication markers into ×, B
            // turns them into *, and any other value leaves the spec text unchanged.
            string BJGS = base.GetOption(102579000, "XLJGU007");                                //获取长料报价规格构成方式
            // Merged rows are numbered row_number()+maxxh. If getMaxXH returns 11, maxxh is 10 and
            // new detail rows get XH 11, 12, 13 and so on.
            maxxh = PriceDetail.getMaxXH(JGBID) - 1;                                                       //查询当前最大序号
            // A fresh ID tags this import's staging rows so they can be selected and removed as
            // one batch.
            int bjdid = CMISproDataBase.NewID("DBERP", "V_XSBJJSJGB");    //获取自增ID作为BJDID

         

            //插入报价价格表
            int AXH = 1;
            // Every sheet row is staged with zero prices and with AXH counting up from 1 in file
            // order; the merge's row_number() orders by that sequence.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                sSucessDr += 1;

                //向报价单表尾部插入数据
                XLXHID = sGetCellTest(row, 0).Trim();                         //获取导入文件中规格构成上的型号 
                XLGGID = sGetCellTest(row, 1).Trim();                                                                             //获取导入文件中规格构成上的规格                
                // The chained replaces funnel every marker into one symbol. Under A, "3x2.5",
                // "3X2.5" and "3*2.5" all become "3×2.5"; under B, those inputs and "3×2.5" all
                // become "3*2.5".
                if (BJGS.Equals("A"))
                    XLGGID = XLGGID.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                else if (BJGS.Equals("B"))
                    XLGGID = XLGGID.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                
                // Resolves the standard through the XLBZ lookup and sDefaultXLBZID; when that
                // yields an empty string, the raw cell text is kept.
                XLBZID = XLBJDUtils.GetBZXLZBZID(sGetCellTest(row, 2).Trim(), sDefaultXLBZID, dicDRMXBZ);
                if (XLBZID.Equals("")) XLBZID = sGetCellTest(row, 2).Trim();
                
                // Normalises the casing of the voltage, so "10KV" and "10kv" both become "10kV".
                XLDYDJID = sGetCellTest(row, 3).Trim().Replace('K', 'k').Replace('v', 'V');                                       //获取导入文件中规格构成上的电压等级 ;
                XLLDW = sGetCellTest(row, 4).Trim();                                       //获取导入文件中的计量单位 ;


                // With split units off, any unit other than KM or M in any case, 千米, 米 or a key of
                // dicLenJLDWTD becomes RJLDW, so "" or "PCS" turns into RJLDW. "km" becomes "Km"
                // and "m" becomes "M". With split units on, only an empty unit becomes RJLDW, KM
                // and M are normalised the same way, and everything else is kept.
                if (!SFQYFCDJLDW)
                {
                    //没有启用，长度单位为空，或者不是km,M,米时，赋值为长料单位 ;Km ,
                    if ((!XLLDW.ToUpper().Equals("KM")) && (!XLLDW.ToUpper().Equals("M")) 
                        && (!XLLDW.Equals("千米")) && (!XLLDW.Equals("米")) && (!dicLenJLDWTD.ContainsKey(XLLDW)))
                        XLLDW = RJLDW;

                    else if (XLLDW.ToUpper().Equals("KM"))
                        XLLDW = "Km" ;
                    else if (XLLDW.ToUpper().Equals("M"))
                        XLLDW = "M" ;

                }
                else
                {
                    //启用了，长度单位为空，则赋值为长料单位 ;其它保持原样
                    if (XLLDW.Equals("")) 
                        XLLDW = RJLDW;

                    else if (XLLDW.ToUpper().Equals("KM"))
                        XLLDW = "Km";
                    else if (XLLDW.ToUpper().Equals("M"))
                        XLLDW = "M";
                }

                sSQL.Clear();
                // In each staging row, the ID column holds the batch ID, BJDID holds JGBID, and
                // all four price columns start at 0.
                sSQL.Add(@"insert into V_XSBJJSJGB (V_XSBJJSJGB_ID,V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID,V_XSBJJSJGB_JGBJLDW,V_XSBJJSJGB_JGBJJ,V_XSBJJSJGB_JGBBJ,V_XSBJJSJGB_CLCB,V_XSBJJSJGB_BJDHQCLCB )
                                            values(:pID,:pJGBID,:pXH,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pJGBJLDW,:pJGBJJ,:pJGBBJ,:pHSBJ,:pWSBJ)");
                sSQL.ParamByName("pID").Value = bjdid;
                sSQL.ParamByName("pJGBID").Value = JGBID;
                sSQL.ParamByName("pXH").Value = AXH++; 
                sSQL.ParamByName("pXLXHID").Value = XLXHID;
                sSQL.ParamByName("pXLGGID").Value = XLGGID;
                sSQL.ParamByName("pXLBZID").Value = XLBZID;
                sSQL.ParamByName("pDYDJID").Value = XLDYDJID; 
                sSQL.ParamByName("pJGBJLDW").Value = XLLDW;
                sSQL.ParamByName("pJGBJJ").Value = 0;
                sSQL.ParamByName("pJGBBJ").Value = 0;
                sSQL.ParamByName("pHSBJ").Value = 0;
                sSQL.ParamByName("pWSBJ").Value = 0;
                dberp.ExecSQL(sSQL);                                                                    //执行数据库操作

            }

             //排除规格构成中，四要素重复的数据
             sSQL.Clear();
             // The four-element key is model, spec, standard and voltage; grouping the batch by it
             // finds any combination that was staged more than once.
             sSQL.Add(" SELECT V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID ");
             sSQL.Add(" FROM V_XSBJJSJGB where V_XSBJJSJGB_ID = :pID and V_XSBJJSJGB_BJDID=:pJGBID ");
             sSQL.Add(" GROUP BY V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID HAVING COUNT(1) > 1 ");
             sSQL.ParamByName("pID").Value = bjdid;
             sSQL.ParamByName("pJGBID").Value = JGBID;
             DataSet dsRepeat = dberp.OpenDataSet(sSQL);

             // On a duplicate, the batch is deleted and the exception names only the first
             // duplicated combination; btnQD_Click then rolls back, so nothing from this file is
             // kept.
             if (dsRepeat.Tables[0].Rows.Count > 0)
             {
                 sSQL.Clear();
                 sSQL.Add("delete from V_XSBJJSJGB ");
                 sSQL.Add("  where V_XSBJJSJGB_ID=:pID");
                 sSQL.Add("    and V_XSBJJSJGB_BJDID=:pJGBID");
                 sSQL.ParamByName("pID").Value = bjdid ;
                 sSQL.ParamByName("pJGBID").Value = JGBID;
                 dberp.ExecSQL(sSQL);

                 string OXLXHID = dsRepeat.Tables[0].Rows[0]["V_XSBJJSJGB_XLXHID"].ToString().Trim();
                 string OXLGGID = dsRepeat.Tables[0].Rows[0]["V_XSBJJSJGB_XLGGID"].ToString().Trim();
                 string OXLBZID = dsRepeat.Tables[0].Rows[0]["V_XSBJJSJGB_XLBZID"].ToString().Trim();
                 string OXLDYDJID = dsRepeat.Tables[0].Rows[0]["V_XSBJJSJGB_DYDJID"].ToString().Trim();


                 throw new Exception("导入数据中存在相同报价产品[" + OXLXHID + "  " + OXLGGID + "  " + OXLBZID + "  " + OXLDYDJID + "]，导入失败！");
             }

            //排除没在材料清单中存在的剔除
            sSQL.Clear();
            // Lists staged rows whose combination has no row in XLXSCLQD with WPID 'ZZZZ'. Specs
            // are compared after × is mapped to *, and a null voltage on either side compares as
            // empty.
            sSQL.Add(@"
                    SELECT
                        V.V_XSBJJSJGB_XLXHID,
                        V.V_XSBJJSJGB_XLGGID,
                        V.V_XSBJJSJGB_XLBZID,
                        V.V_XSBJJSJGB_DYDJID
                    FROM V_XSBJJSJGB V
                    WHERE V.V_XSBJJSJGB_ID = :pID
                    AND NOT EXISTS
                    (
                        SELECT 1
                        FROM XLXSCLQD Q
                        WHERE Q.XLXSCLQD_XLXHID = V.V_XSBJJSJGB_XLXHID
                        AND REPLACE(Q.XLXSCLQD_XLGGID,'×','*')= REPLACE(V.V_XSBJJSJGB_XLGGID,'×','*')
                        AND Q.XLXSCLQD_XLBZID = V.V_XSBJJSJGB_XLBZID
                        AND ISNULL(Q.XLXSCLQD_DYDJID,'') = ISNULL(V.V_XSBJJSJGB_DYDJID,'' ) AND XLXSCLQD_WPID='ZZZZ'
                    )");
            sSQL.ParamByName("pID").Value = bjdid;
            DataSet dsNIn = dberp.OpenDataSet(sSQL);

            if (dsNIn.Tables[0].Rows.Count > 0)
            {
                StringBuilder sbMsg = new StringBuilder();
                int AMaxIdx = 0;
                // At most 20 combinations are listed; the "......" line is added once the 20th has
                // been listed.
                foreach (DataRow row in dsNIn.Tables[0].Rows)
                {
                    AMaxIdx += 1;
                    sbMsg.AppendLine(row["V_XSBJJSJGB_XLXHID"].ToString().Trim() + "  " + row["V_XSBJJSJGB_XLGGID"].ToString().Trim() + "  " + row["V_XSBJJSJGB_XLBZID"].ToString().Trim() + "  " + row["V_XSBJJSJGB_DYDJID"].ToString().Trim());
                    if (AMaxIdx >= 20)
                    {
                        sbMsg.AppendLine("......");
                        break;
                    }
                }


                sSQL.Clear();
                // Removes the rows listed above, so the merge sees only combinations present in
                // the material list; they are reported as skipped instead of failing the import.
                sSQL.Add(@"
                    DELETE
                    FROM V_XSBJJSJGB 
                    WHERE V_XSBJJSJGB_ID = :pID
                    AND NOT EXISTS
                    (
                        SELECT 1
                        FROM XLXSCLQD Q
                        WHERE Q.XLXSCLQD_XLXHID = V_XSBJJSJGB_XLXHID
                        AND REPLACE(Q.XLXSCLQD_XLGGID,'×','*')= REPLACE(V_XSBJJSJGB_XLGGID,'×','*')
                        AND Q.XLXSCLQD_XLBZID = V_XSBJJSJGB_XLBZID
                        AND ISNULL(Q.XLXSCLQD_DYDJID,'') = ISNULL(V_XSBJJSJGB_DYDJID,'' ) AND XLXSCLQD_WPID='ZZZZ'
                    )");
                sSQL.ParamByName("pID").Value = bjdid;               
                dberp.OpenDataSet(sSQL);

                // Overwrites the field; btnQD_Click shows it after the commit.
                this.sErrorMessage = "存在以下四要素不在材料清单中，已跳过！\r\n" + sbMsg.ToString();                
            }

            //将数据加入报价单明细表中
            sSQL.Clear();
            // Matches existing details of JGBID on the four-element key. Matched rows only get
            // their maintainer name, ID and time refreshed; prices and XH are left alone. New
            // combinations are inserted with XH = row_number()+maxxh, a blank voltage when null,
            // the validity dates and the staged zero prices. dJQJGXS is 0.001 for KM/千米, 1 for M/米
            // and 0 otherwise, so each *M column is the staged price times that factor, rounded to
            // 6 places, which is 0 here.
            sSQL.Add(@" merge into XLXSJGBMX tar 
                            using (   select row_number() over( order by V_XSBJJSJGB_BJDXH )+:pMaxXH as XH,
                                            V_XSBJJSJGB_XLXHID as XLXHID,
	                                        V_XSBJJSJGB_XLGGID as XLGGID,
	                                        V_XSBJJSJGB_XLBZID as XLBZID,
	                                        V_XSBJJSJGB_DYDJID as DYDJID,
	                                        V_XSBJJSJGB_JGBJLDW as JLDW,
	                                        V_XSBJJSJGB_JGBJJ as JGBJJ,
	                                        V_XSBJJSJGB_JGBBJ as JGBBJ,
                                            V_XSBJJSJGB_CLCB as HSBJ,
                                            V_XSBJJSJGB_BJDHQCLCB as WSBJ,
                                            case  when upper(V_XSBJJSJGB_JGBJLDW) in ('KM','千米') then 0.001  when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米') then 1 else 0 end as dJQJGXS
                                      from  V_XSBJJSJGB 
                                      where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pJGBID 
                                     ) sor 
                             on ( 
                                  tar.XLXSJGBMX_JGBID=:pJGBID
                                  and tar.XLXSJGBMX_XLXHID =sor.XLXHID
                                  and tar.XLXSJGBMX_XLGGID =sor.XLGGID
                                  and tar.XLXSJGBMX_XLBZID =sor.XLBZID
                                  and tar.XLXSJGBMX_DYDJID =sor.DYDJID
                                    )
                              when matched then update set        XLXSJGBMX_WHR = :XLXSJGBMX_WHR, XLXSJGBMX_WHRID=:XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ=:XLXSJGBMX_WHSJ  
                  when not matched then  insert ( 
                              XLXSJGBMX_JGBID, XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_JLDW, 
                              XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,
                              XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM        )
                  values(
                          :pJGBID,sor.XH,sor.XLXHID,sor.XLGGID,sor.XLBZID,isnull(sor.DYDJID,' '),sor.JLDW, 
                          :XLXSJGBMX_YXQS,:XLXSJGBMX_YXQZ,sor.JGBBJ,sor.JGBJJ,sor.HSBJ,sor.WSBJ,:XLXSJGBMX_BZ,:XLXSJGBMX_WHR,:XLXSJGBMX_WHRID,:XLXSJGBMX_WHSJ, 
                            RoundFix(sor.JGBJJ* sor.dJQJGXS,6), RoundFix(sor.HSBJ* sor.dJQJGXS,6), RoundFix(sor.JGBBJ* sor.dJQJGXS,6),RoundFix(sor.WSBJ* sor.dJQJGXS,6)  )");

            sSQL.ParamByName("pMaxXH").Value = maxxh;
            sSQL.ParamByName("pID").Value = bjdid;
            sSQL.ParamByName("pJGBID").Value = JGBID;

            sSQL.ParamByName("XLXSJGBMX_YXQS").Value = YXQS;
            // An empty YXQZ is written as null; YXQS is passed through as given.
            sSQL.ParamByName("XLXSJGBMX_YXQZ").Value = YXQZ.Equals("") ? null : YXQZ;
            sSQL.ParamByName("XLXSJGBMX_BZ").Value = "";

            sSQL.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
            sSQL.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
            sSQL.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);

            dberp.ExecSQL(sSQL);
            // Runs after the merge and inside the same transaction, using JGBID re-read from the
            // page parameters.
            XLBJDUtils.SyncSpecHistoryByPriceGroup(dberp, tSession, PageParam.GetRTrimString("JGBID"));

            //当前控制参数启用是否按材料清单报价控制
            if (base.GetOption(100860001, "BJU066").Equals("Y"))
            {
                // When option BJU066 is Y, material-list costs are recalculated for JGBID using
                // maxxh, iPrecision, JSBLFS and RJLDW, and the details are then re-sorted by the
                // MXBH mode.
                MaterialMarketPriceList.UpdateCLCB(dberp, sSQL, JGBID, iPrecision, PageParam.GetRTrimString("JSBLFS"), tSession.UserId, tSession.UserName, maxxh, RJLDW);
                MaterialMarketPriceList.SaveOrderDetail(dberp, PageParam.GetRTrimString("MXBH"), JGBID, true, iPrecision, PageParam.GetRTrimString("JSBLFS"), tSession.UserId, tSession.UserName, (double)maxxh, RJLDW);
                MaterialMarketPriceList.ReCalcWSJG(dberp, sSQL, JGBID, PageParam.GetRTrimString("MXBH"), iPrecision, maxxh);

                JGBMLInfo.UpdateDetailSortOrderByMode(dberp, JGBID, PageParam.GetRTrimString("MXBH"));
            }

            // The staging batch is deleted last, after every step that reads it, so a successful
            // import leaves no staging rows behind.
            sSQL.Clear();
            sSQL.Add("delete from V_XSBJJSJGB ");
            sSQL.Add("  where V_XSBJJSJGB_ID=:pID");
            sSQL.Add("    and V_XSBJJSJGB_BJDID=:pJGBID");
            sSQL.ParamByName("pID").Value = bjdid;
            sSQL.ParamByName("pJGBID").Value = JGBID;
            dberp.ExecSQL(sSQL);
        }

        /// <summary>
        /// 判断选择的标准中栏目是否合法
        /// 当改变导入文件格式后这个方法要及时更新
        /// </summary>
        /// <param name="ds"></param>
        private void ExcelColumnValid(DataSet ds)
        {
            // Header names are checked by position, in the same order as the cell indexes 0–4 that
            // insertJGBMX reads. Only the first five columns are compared after trimming, and
            // extra columns are ignored. A sheet with fewer than five columns fails at Columns[i],
            // and that error is rethrown just like a mismatch.
            Dictionary<string, string> configText = new Dictionary<string, string>();        //获取上传文件的标准格式栏目
            configText.Add("0", "型号");
            configText.Add("1", "规格");
            configText.Add("2", "标准");
            configText.Add("3", "电压等级");
            configText.Add("4", "计量单位");


            for (int i = 0; i < configText.Count; i++)
            {
                try
                {
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(configText[i.ToString()].Trim()))
                    {
                        throw new Exception("栏目[" + ds.Tables[0].Columns[i].ColumnName + "]与导入文件要求的栏目格式不一致！");
                    }
                }
                catch (Exception es)
                {
                    // The rethrown exception keeps only the message, which btnQD_Click shows to
                    // the user.
                    throw new Exception(es.Message);
                }
            }
        }
        /// <summary>
        /// 根据输入的文件数据
        /// </summary>
        /// <param name="sPath">文件路径</param>
        /// <param name="aDataExcel">输出数据集</param>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string msg = "";
            // ReadExcel reports problems through msg; any non-blank msg is turned into an
            // exception, so btnQD_Click rolls back and shows the reason.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref msg);

            if(!msg.Trim().Equals(""))
			{
                throw new Exception("文件读取失败！具体原因：" + msg);
            }
        }

        /// <summary>
        /// 导入时去除单元格内的回车换行
        /// </summary>
        /// <param name="Row">数据行</param>
        /// <param name="ColumnIndex">列字段FID</param>
        /// <returns></returns>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Trims the cell, then removes CRLF and LF, so "YJV\r\n22" becomes "YJV22"; a lone CR
            // inside the text stays. A DBNull cell yields an empty string.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        /// <summary>
        /// Rewrites a semicolon-separated key=value string into standard keywords. For example,
        /// "Server Name=db1;Database Name=erp" with a driver other than ORACLE gives
        /// "Server=db1;Database=erp;". ORACLE uses Data Source for the server instead, and every
        /// output pair ends with a semicolon.
        /// </summary>
        public static string GetStdConnStr(string sDriverName, string sJSConnStr)
        {
            string retStr = "";
            string pConnectStr = sJSConnStr;
            string[] cssb = pConnectStr.Split(';');
            foreach (string ssb in cssb)      //cssb为参数;分割的数组
            {

                // Keys must match exactly, so segments with other spelling, spacing or case are
                // skipped. A recognised key needs a value after '=', otherwise sbw[1] is out of
                // range.
                string[] sbw = ssb.Split('=');          //sbw为每个参数=号分割后的数组
                if (sbw[0] == "Server Name")
                {
                    if (sDriverName == "ORACLE")
                    {
                        retStr = retStr + "Data Source=" + sbw[1] + ";";
                    }
                    else
                    {
                        retStr = retStr + "Server=" + sbw[1] + ";";
                    }
                }
                else if (sbw[0] == "Database Name")
                {
                    retStr = retStr + "Database=" + sbw[1] + ";";
                }
                else if (sbw[0] == "User Name")
                {
                    retStr = retStr + "User ID=" + sbw[1] + ";";
                }
                else if (sbw[0] == "Password")
                {
                    retStr = retStr + "Password=" + sbw[1] + ";";
                }

            }
            return retStr;
        }
    }
}

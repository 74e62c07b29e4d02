/*
 * Runs a dialog that splits one quote material's price range into segments. Page_Load sets up the
 * single-card base and master. OnNewRecorder fills the read-only tax rate txtSL from XLXSBJCL for
 * the BJCLID page parameter and sets the segment count to 1. The four TextChanged handlers use
 * that rate to keep each tax-included (HSJ) price and its tax-free (CLJ) partner in step.
 * btnQD_Click checks the inputs and asks for confirmation across postbacks. It then replaces the
 * XLXSCLHQFD rows of that BJCLID with pFDS computed segments in one transaction, asks the opener
 * to refresh, and closes itself.
 */
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC.Utility;
using Label=BraraRia.N_CONTROL.gtLabel;
using TextBox=BraraRia.N_CONTROL.gtTextBox;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// A single-card page used as a dialog. The material it works on and the opener's refresh
    /// button both come from PageParam, not from the bound entity.
    /// </summary>
    public class XLXSBJCL_HQFDSZInfo : SingleCardBase
    {

        #region 控件声明

        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected Label GtLabel1;
        protected gtNumTextBox txtHSJGS;
        protected Label GtLabel7;
        protected gtNumTextBox txtHSJGZ;
        protected Label GtLabel4;
        protected gtNumTextBox txtSL;
        protected Label Gtlabel5;
        protected Label GtLabel3;
        protected gtNumTextBox txtCLJGS;
        protected Label GtLabel8;
        protected gtNumTextBox txtCLJGZ;
        protected Label lblFDS;
        protected gtNumTextBox txtFDS;
        protected HiddenField txtOldBJCLID;
        protected HiddenField txtOldCLQDL;
        protected HiddenField txtWHRID;
        #endregion
        #region 属性声明

        /// <summary>
        /// 主页。
        /// </summary>
        public MasterSingleCard Master
        {
            // Casts Page.Master, so the cast throws if the page runs under a master page of
            // another type.
            get { return (MasterSingleCard)Page.Master; }
        }

        #endregion

        
        /// <summary>
        /// Passed to the base as CurEntity. The segment rows themselves are written with direct SQL
        /// in btnQD_Click, not through this entity.
        /// </summary>
        private XLBJD_DREntity entity = new XLBJD_DREntity();

        /// <summary>
        /// Runs on every request, including postbacks, before any control event handler, so the
        /// setup and decimal places are in place when a handler runs.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860012;
            UMName = "线缆销售报价材料";
            //*基本的赋值，可不进行修改*/
            CurMaster = Master;
            CurEntity = entity;
            //*-------------设置页面长度和宽度，以象素为单位--------------*/
            PageHeight = 400;
            PageWidth = 500;

            // All nine standard master buttons are turned off, which leaves btnQD and btnQX to
            // drive the dialog.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
                       
            // The four price boxes use BJCLPriceDecimal, the same precision that the TextChanged
            // handlers round to and that btnQD_Click passes to RoundFix.
            txtHSJGS.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSJGZ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtCLJGS.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtCLJGZ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            /*初始化页面*/
            InitPage();
            
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // txtSL is display-only: OnNewRecorder sets its value, and the price conversions read
            // it.
            txtSL.Enabled = false;
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            //原材料子项税率                                              
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sBuff = new SqlBuilder(Database);
            sBuff.Clear();
            sBuff.Add("   select XLXSBJCL_ZZSL  from XLXSBJCL ");
            sBuff.Add("           where XLXSBJCL_BJCLID=:pBJCLID");
            sBuff.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("BJCLID");
            DataSet ds = Database.OpenDataSet(sBuff);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtSL.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString().Trim());
            }
            // A new record starts with one segment, which passes the 1..250 range check in
            // btnQD_Click.
            txtFDS.Value = 1;

        }

        protected void btnQD_Click(object sender, System.EventArgs e)
        {
            // Checks run in this order: segment count within 1..250, both tax-included bounds
            // positive, then each end not below its start. The CLJ bounds are only checked for
            // order, not for being positive.
            if (txtFDS.Value <= 0)
            {
                ShowMessage("分段数不允许为0或负数！");
                return;
            }
            if (txtFDS.Value > 250)
            {
                ShowMessage("分段数不允许超过250！");
                return;
            }

            if (txtHSJGS.Value <= 0)
            {
                ShowMessage("含税价格始不允许为0或负数！");
                return;
            }

            if (txtHSJGZ.Value <= 0)
            {
                ShowMessage("含税价格终不允许为0或负数！");
                return;
            }

            if (txtCLJGZ.Value<txtCLJGS.Value)
            {
                ShowMessage("无税价格终不允许小于无税价格始！");
                return;
            }

            if (txtHSJGZ.Value < txtHSJGS.Value)
            {
                ShowMessage("含税价格终不允许小于含税价格始！");
                return;
            }
            // The confirmation spans postbacks. An empty answer shows the question and stops. On a
            // later postback the answer is present: 'N' clears and stops, 'Y' clears and goes on,
            // and any other non-empty answer goes on without clearing.
            Confirm.Register("IsQD", "原材料行情分段将被删除，是否重新分段？");
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else
                {
                    if(Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                }
            }          


            // The same BJCLID page parameter keys both the delete and every inserted row.
            string vBJCLID = PageParam.GetRTrimString("BJCLID");
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sBuff = new SqlBuilder(Database);


            // All existing segments for this material are removed first, so the insert below
            // replaces the whole set instead of appending to it. The delete and the insert run in
            // one transaction, so a failed insert keeps the old segments.
            Database.BeginTrans();
            sBuff.Clear();
            sBuff.Add("   delete from XLXSCLHQFD where  XLXSCLHQFD_BJCLID=:XLXSCLHQFD_BJCLID ");
            sBuff.ParamByName("XLXSCLHQFD_BJCLID").Value = vBJCLID;

            Database.ExecSQL(sBuff);


            try
            {
                //插入原材料行情分段  
                sBuff.Clear();
                // INSERT ... SELECT: each XH row from the subquery becomes one segment with its
                // code, four price bounds and maintainer fields.
                sBuff.Add(" insert into XLXSCLHQFD( ");
                sBuff.Add("          XLXSCLHQFD_BJCLID,XLXSCLHQFD_CLHQDH, ");
                sBuff.Add("          XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ, ");
                sBuff.Add("          XLXSCLHQFD_WHRID,XLXSCLHQFD_WHR,XLXSCLHQFD_WHSJ ");
                sBuff.Add("          ) ");
                sBuff.Add("  select :pBJCLID as BJCLID, ");
                 #region --行情单号生成,10进制转36进制-----
               
                // CLHQDH is two base-36 digits, the first from XH/36 and the second from
                // MOD(XH,36), with whole-number division on the integer XH. For example XH=10
                // gives '0A', XH=37 gives '11' and XH=250 gives '6Y'.
                sBuff.Add("      case ");
                sBuff.Add("          when XH/36= 0 then '0' when XH/36= 1 then '1' when XH/36= 2 then '2' when XH/36= 3 then '3' when XH/36= 4 then '4'	");
                sBuff.Add("		    when XH/36= 5 then '5' when XH/36= 6 then '6' when XH/36= 7 then '7' when XH/36= 8 then '8' when XH/36= 9 then '9'	");
                sBuff.Add("		    when XH/36=10 then 'A' when XH/36=11 then 'B' when XH/36=12 then 'C' when XH/36=13 then 'D' when XH/36=14 then 'E'	");
                sBuff.Add("		    when XH/36=15 then 'F' when XH/36=16 then 'G' when XH/36=17 then 'H' when XH/36=18 then 'I' when XH/36=19 then 'J'	");
                sBuff.Add("		    when XH/36=20 then 'K' when XH/36=21 then 'L' when XH/36=22 then 'M' when XH/36=23 then 'N' when XH/36=24 then 'O'	");
                sBuff.Add("		    when XH/36=25 then 'P' when XH/36=26 then 'Q' when XH/36=27 then 'R' when XH/36=28 then 'S' when XH/36=29 then 'T'	");
                sBuff.Add("		    when XH/36=30 then 'U' when XH/36=31 then 'V' when XH/36=32 then 'W' when XH/36=33 then 'X' when XH/36=34 then 'Y'	");
                sBuff.Add("		    when XH/36=35 then 'Z' ");
                sBuff.Add("		    else null ");
                sBuff.Add("      end + ");

                sBuff.Add("      case  ");
                sBuff.Add("		    when MOD(XH,36)= 0 then '0' when MOD(XH,36)= 1 then '1' when MOD(XH,36)= 2 then '2' when MOD(XH,36)= 3 then '3' when MOD(XH,36)= 4 then '4'	");
                sBuff.Add("		    when MOD(XH,36)= 5 then '5' when MOD(XH,36)= 6 then '6' when MOD(XH,36)= 7 then '7' when MOD(XH,36)= 8 then '8' when MOD(XH,36)= 9 then '9'	");
                sBuff.Add("		    when MOD(XH,36)=10 then 'A' when MOD(XH,36)=11 then 'B' when MOD(XH,36)=12 then 'C' when MOD(XH,36)=13 then 'D' when MOD(XH,36)=14 then 'E'	");
                sBuff.Add("		    when MOD(XH,36)=15 then 'F' when MOD(XH,36)=16 then 'G' when MOD(XH,36)=17 then 'H' when MOD(XH,36)=18 then 'I' when MOD(XH,36)=19 then 'J'	");
                sBuff.Add("		    when MOD(XH,36)=20 then 'K' when MOD(XH,36)=21 then 'L' when MOD(XH,36)=22 then 'M' when MOD(XH,36)=23 then 'N' when MOD(XH,36)=24 then 'O'	");
                sBuff.Add("		    when MOD(XH,36)=25 then 'P' when MOD(XH,36)=26 then 'Q' when MOD(XH,36)=27 then 'R' when MOD(XH,36)=28 then 'S' when MOD(XH,36)=29 then 'T'	");
                sBuff.Add("		    when MOD(XH,36)=30 then 'U' when MOD(XH,36)=31 then 'V' when MOD(XH,36)=32 then 'W' when MOD(XH,36)=33 then 'X' when MOD(XH,36)=34 then 'Y'	");
                sBuff.Add("		    when MOD(XH,36)=35 then 'Z' ");
                sBuff.Add("		    else null ");
                sBuff.Add("		 end as CLHQDH, ");
                #endregion


               

                // sTemp1 (ModifiedNum) and sTemp2 (BJCLPriceDecimal) are pasted into the SQL text
                // as literals, while the prices and the count go in as parameters.
                string sTemp1 = XLBJDUtils.ModifiedNum.ToString().Trim();
                string sTemp2 = XLBJDUtils.BJCLPriceDecimal.ToString().Trim();

                // Segment XH covers offsets (XH-1)*(Z-S)/FDS to XH*(Z-S)/FDS above HSJGS. Every
                // start after the first also adds ModifiedNum, so it sits past the previous end.
                // Example with HSJGS=100, HSJGZ=200, pFDS=4 and ModifiedNum written as d:
                // 100..125, 125+d..150, 150+d..175, 175+d..200.
                sBuff.Add("      case  ");
                sBuff.Add("      when XH=1 then RoundFix(:pHSJGS+RoundFix((XH-1)*(:pHSJGZ-:pHSJGS)/:pFDS," + sTemp2 + ")," + sTemp2 + ")  ");
                sBuff.Add("      else RoundFix(:pHSJGS+RoundFix((XH-1)*(:pHSJGZ-:pHSJGS)/:pFDS," + sTemp2 + ")+" + sTemp1 + "," + sTemp2 + ")  ");
                sBuff.Add("      end as HSJGS,  ");

                // For XH=pFDS the offset is the whole range HSJGZ-HSJGS, so the last segment ends
                // at HSJGZ.
                sBuff.Add("      RoundFix(:pHSJGS+RoundFix((XH)*(:pHSJGZ-:pHSJGS)/:pFDS," + sTemp2 + ")," + sTemp2 + ") as HSJGZ,  ");

                // The CLJ bounds follow the same scheme, using CLJGS and CLJGZ.
                sBuff.Add("      case  ");
                sBuff.Add("      when XH=1 then RoundFix(:pCLJGS+RoundFix((XH-1)*(:pCLJGZ-:pCLJGS)/:pFDS," + sTemp2 + ")," + sTemp2 + ")  ");
                sBuff.Add("      else RoundFix(:pCLJGS+RoundFix((XH-1)*(:pCLJGZ-:pCLJGS)/:pFDS," + sTemp2 + ")+" + sTemp1 + "," + sTemp2 + ")  ");
                sBuff.Add("      end as CLJGS,  ");

                sBuff.Add("      RoundFix(:pCLJGS+RoundFix((XH)*(:pCLJGZ-:pCLJGS)/:pFDS," + sTemp2 + ")," + sTemp2 + ") as CLJGZ,  ");

                sBuff.Add("      :pWHRID as WHRID, :pWHR as WHR, :pWHSJ as WHSJ  ");
                sBuff.Add("      from  ");
                sBuff.Add("      (  ");
                // Each IDX row with IDX_ID not above pFDS becomes one segment number XH, so the
                // number of segments depends on the rows IDX holds.
                sBuff.Add("          select convert(integer,IDX_ID) as XH  ");
                sBuff.Add("          from IDX  ");
                sBuff.Add("          where IDX_ID<=:pFDS   ");
                sBuff.Add("      ) a ");

       
                sBuff.ParamByName("pBJCLID").Value = vBJCLID;
                sBuff.ParamByName("pFDS").Value = txtFDS.Value;
                sBuff.ParamByName("pHSJGS").Value = txtHSJGS.Value;
                sBuff.ParamByName("pHSJGZ").Value = txtHSJGZ.Value;
                sBuff.ParamByName("pCLJGS").Value = txtCLJGS.Value;
                sBuff.ParamByName("pCLJGZ").Value = txtCLJGZ.Value;
                // Every inserted row gets the current user and the current server time as its
                // maintainer fields.
                sBuff.ParamByName("pWHRID").Value = tSession.UserId;
                sBuff.ParamByName("pWHR").Value = tSession.UserName;
                sBuff.ParamByName("pWHSJ").Value = System.DateTime.Now;
                Database.ExecSQL(sBuff);
                // The commit is reached only after the insert has succeeded.
                Database.CommitTrans();

                ShowMessage("材料行情分段成功！");

            }
            catch (System.Exception E)
            {
                // A failed insert is reported and the window is closed. The rollback undoes the
                // delete, so the old segments stay.
                Database.RollbackTrans();
                ShowMessage("分段失败:" + E);
                CloseWindow();
            }


            // Reached both on success and after the catch. It clicks the opener's button whose id
            // arrives as btnRefresh1CID, so the parent reloads, then closes this dialog.
            DialogOperationScript script = new DialogOperationScript(this);
            script.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
            script.CloseSelf();
            script.Execute();
        }

        protected void btnQX_Click(object sender, System.EventArgs e)
        {
            // Closes the dialog without reading or writing any data.
            CloseWindow();
        }
        /// <summary>
        /// Returns the largest XLXSCLHQFD_CLHQDH for BJCLID as text. MAX with no GROUP BY still
        /// yields one row, so with no segments the DBNull value comes back as an empty string.
        /// </summary>
        public string getMAXDH(){
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");      
            SqlBuilder sBuff = new SqlBuilder(Database);
            
            sBuff.Clear();
            sBuff.Add("  select max(XLXSCLHQFD_CLHQDH)as MAXXH from XLXSCLHQFD where XLXSCLHQFD_BJCLID=:pBJCLID");
            string vBJCLID=PageParam.GetRTrimString("BJCLID");
            sBuff.ParamByName("pBJCLID").Value = vBJCLID;
            DataSet ds = Database.OpenDataSet(sBuff);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取下一级编号
        /// </summary>  
        /// <param name="aID">2位长三十六进制，09 >> 0A >> 0Z >> 10 >> 1Z >> 20 >> ZY >> ZZ</param>
        /// <returns></returns>
        public string GetNextID(string aID)
        {
            // A null or empty code means there is no code yet, so numbering starts at 01.
            if (string.IsNullOrEmpty(aID))
            {
                return "01"; //生成第一个编号
            }

            string vID = "";

            // Codes that CMISproConvert.StrToInt reads as below 9 just add one and pad to two
            // digits: 05 gives 06, and 08 gives 09.
            if (CMISproConvert.StrToInt(aID, 10) < 9)
            {
                vID = (CMISproConvert.StrToInt(aID) + 1).ToString().PadLeft(2, '0');
            }
            else
            {
                // Other codes are stepped from right to left like an odometer, through 0-9 and
                // then A-Z, with iCarryOver holding the carry.
                int iCurChar = 2;//从列表最右边开始向左计算
                int iCarryOver = 1;//进位
                string ReID = "";//要返回的编号

                //十进charCode
                char _9 = '9';
                int Char9 = _9;

                char _Z = 'Z';
                int CharZ = _Z;

                char _A = 'A';
                int CharA = _A;

                char _0 = '0';
                int Char0 = _0;

                while (iCurChar != 0)
                {
                    char[] sCurChars = aID.Substring(iCurChar - 1, 1).ToCharArray();
                    char sCurChar = sCurChars[0];//取要递增的字符
                    int CharCode = sCurChar;

                    // Once the carry is used up, the remaining characters to the left are copied
                    // unchanged.
                    if (iCarryOver == 0)
                    {
                        ReID = sCurChar + ReID;
                        iCurChar -= 1;
                        continue;
                    }

                    // Any character other than '9' or 'Z' adds the carry to its char code, so '3'
                    // becomes '4' and 'C' becomes 'D'.
                    if (CharCode != Char9 && CharCode != CharZ)
                    {
                        int _34 = CharCode + iCarryOver;
                        ReID = (char)_34 + ReID;
                        iCarryOver = 0;
                    }
                    else if (CharCode == Char9)
                    {
                        // '9' steps to 'A' and ends the carry, so 09 gives 0A.
                        int _34 = CharA + iCarryOver - 1;
                        ReID = (char)_34 + ReID;
                        iCarryOver = 0;
                    }
                    else if (CharCode == CharZ)
                    {
                        // 'Z' wraps to '0' and keeps the carry for the character to its left, so
                        // 0Z gives 10 and 1Z gives 20.
                        int _34 = iCarryOver - 1 + Char0;
                        ReID = (char)_34 + ReID;
                        iCarryOver = 1;
                    }
                    else
                    {
                        throw new System.Exception("数据溢出");
                    }


                    iCurChar -= 1;
                }
                vID = ReID;
            }



            return vID;
        }

        protected void txtHSJGS_TextChanged(object sender, System.EventArgs e)
        {
            double hsj, cmj;
            hsj = txtHSJGS.Value;
            // The tax-free price is the tax-included price divided by 1 plus the rate as a
            // percentage. For example, HSJGS 113 with txtSL 13 gives 113/1.13 = 100, rounded to
            // BJCLPriceDecimal.
            cmj = hsj / (1 + txtSL.Value / 100);
            txtCLJGS.Value =  NumberUtils.RoundX(cmj,  XLBJDUtils.BJCLPriceDecimal);   
        }
        protected void txtHSJGZ_TextChanged(object sender, System.EventArgs e)
        {
            double hsj, cmj;
            hsj = txtHSJGZ.Value;
            // The same conversion as for the start bound, from HSJGZ into CLJGZ.
            cmj = hsj / (1 + txtSL.Value / 100);
            txtCLJGZ.Value = NumberUtils.RoundX(cmj, XLBJDUtils.BJCLPriceDecimal); 
        }
        protected void txtCLJGS_TextChanged(object sender, System.EventArgs e)
        {
            double hsj, cmj;
            cmj = txtCLJGS.Value;
            // The reverse direction multiplies by 1 plus the rate, so CLJGS 100 with txtSL 13
            // gives 113 for HSJGS.
            hsj = cmj * (1 + txtSL.Value / 100);
            txtHSJGS.Value = NumberUtils.RoundX(hsj, XLBJDUtils.BJCLPriceDecimal); 

        }
        protected void txtCLJGZ_TextChanged(object sender, System.EventArgs e)
        {
            double hsj, cmj;
            cmj = txtCLJGZ.Value;
            // The same reverse conversion, from CLJGZ into HSJGZ.
            hsj = cmj * (1 + txtSL.Value / 100);
            txtHSJGZ.Value = NumberUtils.RoundX(hsj, XLBJDUtils.BJCLPriceDecimal); 
        }
    }
}

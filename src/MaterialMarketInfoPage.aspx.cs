/*
 * Maintains one material's market price row in the XLXSWLHQ table for cable sales quoting, on a
 * single-card page where insert, copy and delete are turned off. Page_Load sets up the card.
 * InitControls fills the history grid and, from the chosen quote material's XLXSBJCL_JGYBJCLID,
 * shows either processing-fee fields or purchase-price fields. In edit state, SetControlState runs
 * set_BeforeEdit, which fills in the latest prices and moves the start date to today. AfterSave
 * then either updates a row that starts on that date or inserts a new row and closes the previous
 * open one. Hidden fields carry keys and base-material prices between postbacks, and the
 * text-changed handlers keep the paired prices in step through txtZZSL.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class MaterialMarketInfoPage : SingleCardBase
    {
        protected Table CustomButton;
        protected gtToolButton btnGXCGJG;
        protected gtLabel GtLabel9;
        /// <summary>
        /// Material key; the history grid, the price lookups and both AfterSave statements all
        /// filter XLXSWLHQ by its trimmed text.
        /// </summary>
        protected gtTextBox txtWLID;
        protected gtLabel GtLabel2;
        protected gtTextBox txtWLMC;
        protected gtLabel GtLabel6;
        protected gtTextBox txtWLGG;
        protected gtLabel GtLabel10;
        protected gtTextBox txtWLTZ;
        protected gtLabel GtLabel14;
        protected gtTextBox txtWLCL;
        protected gtLabel lblZZSL;
        /// <summary>
        /// Rate held as a percentage; every tax-free to tax-inclusive conversion on the page
        /// divides it by 100. It is refilled from XLXSBJCL_ZZSL whenever
        /// cbxBJCL_OnSelectedIndexChanged runs.
        /// </summary>
        protected gtNumTextBox txtZZSL;
        protected gtLabel lblZZSLTag;
        protected gtLabel GtLabel4;
        protected gtNumTextBox txtWSJG;
        protected gtLabel GtLabel3;
        protected gtLabel lblWSJGF;
        /// <summary>
        /// The fee box and the purchase-price box below share the lblWSJGF slot; InitControls shows
        /// at most one of them by setting its CSS display to block and the other to none.
        /// </summary>
        protected gtNumTextBox txtWSJGF;
        protected gtNumTextBox txtWSCGJG;
        protected gtLabel lblWSJGFRMB;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtHSJG;
        protected gtLabel GtLabel5;
        protected gtLabel lblHSJGF;
        protected gtNumTextBox txtHSJGF;
        protected gtNumTextBox txtHSCGJG;
        protected gtLabel lblHSJGFRMB;
        protected gtLabel GtLabel7;
        protected gtDateTimeTextBox validFromDate;
        protected gtLabel GtLabel8;
        protected gtDateTimeTextBox validToDate;
        protected gtLabel GtLabel15;
        protected gtComboBox cbxBJCL;
        protected gtLabel GtLabel11;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime recordTime;
        protected gtAjaxGridView grdHisHQ;
        /// <summary>
        /// Material key, start date and end date as last loaded or saved; on a postback LoadRecord
        /// passes the key and start date to the entity as OLD_ parameters so base.LoadRecord can
        /// find the row again.
        /// </summary>
        protected HiddenField txtOLD_WLID;
        protected HiddenField txtOLD_YXQS;
        protected HiddenField txtOLD_YXQZ;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Base-material prices and their ratio, filled by set_BeforeEdit from XLXSCLHQ; the fee
        /// handlers add price times ratio to the fee, and AfterSave stores these values on the row.
        /// </summary>
        protected HiddenField txtJGYLWSJG1;
        protected HiddenField txtJGYLHSJG1;
        /// <summary>
        /// When trimmed to "Y", Page_Load turns off the edit button and btnGXCGJG_Click refuses to
        /// run.
        /// </summary>
        protected HiddenField txtTYBZ;
        protected HiddenField txtJGBL1;
        /// <summary>
        /// The quote material's XLXSBJCL_JGYBJCLID as read by set_BeforeEdit; blank means the
        /// material has no linked base material.
        /// </summary>
        protected HiddenField txtJGYBJCLID1;

        /// <summary>
        /// Registered as CurEntity in Page_Load, so the base card loads and saves through it;
        /// LoadRecord adds the OLD_ key parameters to its Param collection.
        /// </summary>
        private MaterialQuote entity = new MaterialQuote();
        /// <summary>
        /// Only used in InitControls, where its selection query is set to one that returns no rows;
        /// the grid is filled directly from a separate query.
        /// </summary>
        private MaterialQuoteHistory entity_his = new MaterialQuoteHistory();

        /// <summary>
        /// Hides the base Master so the page can reach MasterSingleCard button switches through a
        /// cast of Page.Master.
        /// </summary>
        new public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and caption of this page, set on every request before base.InitPage runs.
            this.UMID = 100860032;
            this.UMName = "线缆销售报价物料行情";
            this.CurMaster = Master;
            this.CurEntity = entity;
            this.PageHeight = 600;
            this.PageWidth = 750;


            // Only editing is left to the user; rows are created in AfterSave rather than through
            // the insert button.
            Master.EnableInsertBtn = false; //新增按钮无效
            Master.EnableCopyBtn = false; //复制按钮无效
            Master.EnableDeleteBtn = false; //删除按钮无效

            // Decimal places must be set on every price box before base.InitPage, so that loaded
            // values show with the same precision that the handlers round to.
            txtWSJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtWSJGF.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtWSCGJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSJGF.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSCGJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            base.InitPage(); //调用基类代码

            // A stopped quote material locks the record, so the check has to come after
            // base.InitPage has filled the hidden field.
            if ((txtTYBZ.Value).Trim().Equals("Y"))
                Master.EnableEditBtn = false; //编辑按钮无效

            // InitControls needs the loaded material key and quote material, so it runs after
            // base.InitPage.
            InitControls();

            // The history grid columns use the same price precision as the input boxes.
            grdHisHQ.FindColumnByFieldName("HIS_WSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdHisHQ.FindColumnByFieldName("HIS_WSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdHisHQ.FindColumnByFieldName("HIS_WSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdHisHQ.FindColumnByFieldName("HIS_HSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdHisHQ.FindColumnByFieldName("HIS_HSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdHisHQ.FindColumnByFieldName("HIS_HSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
        }//end

        //--根据当前控制状态设置控件状态
        protected override void SetControlState()
        {
            // The base sets the general enabled state first; the lines below then lock fields that
            // are read-only whatever the state.
            base.SetControlState();

            txtWLID.Enabled = false;
            txtWLMC.Enabled = false;
            txtWLGG.Enabled = false;
            txtWLTZ.Enabled = false;
            txtWLCL.Enabled = false;
            txtZZSL.Enabled = false;
            txtWHR.Enabled = false;
            recordTime.Enabled = false;
            cbxBJCL.Enabled = false;
            btnGXCGJG.Enabled = false;
            // The purchase-price refresh button is usable only while editing, and the next two
            // checks may turn it off again.
            if(ControlState == TControlState.Edit)
            {
                btnGXCGJG.Enabled = true;
            }

            // A visible fee box means the quote material has a linked base material, so there is
            // no purchase price to refresh.
            if (txtWSJGF.Style["display"] == "block")  // 加工费文本框的状态
            {
                btnGXCGJG.Enabled = false;
            }
                


            // Users without rights to module 100486007 do not see the refresh button at all, not
            // merely a disabled one.
            if (!MaterialQuote.CheckModule("100486007", tSession.UserId))//  当前人没有采购价格维护员的权限
            {
                btnGXCGJG.Visible = false;
            }
            
            // Start and end dates are never typed in; set_BeforeEdit and AfterSave manage them.
            validFromDate.Enabled = false;
            validToDate.Enabled = false;

            if(ControlState == TControlState.Edit)
            {
                // set_BeforeEdit fills prices and moves the start date to today before the date
                // comparison below reads validFromDate.
                set_BeforeEdit();

                DateTime DNewday = DateTime.Now.Date;
                DateTime DYXQS = CMISproConvert.StrToDateTime(validFromDate.Text.Trim());
                if (DYXQS < DNewday)
                {
                    txtWSJG.Enabled = false;
                    txtHSJG.Enabled = false;
                }
            }

            // These are the same BJU013 checks that InitControls makes, so fields locked there
            // stay locked after the base has reset control states.
            string BJU013 = GetOption("BJU013");
            if (ControlState == TControlState.Edit)
            {
                if (BJU013.Equals("1")) // 1   产品的采购价格自物料对应报价材料的极限值；
                {
                    // The label text tells which mode InitControls chose; "无税采购价格" means the
                    // purchase-price boxes are the ones showing.
                    if (lblWSJGF.Text == "无税采购价格")
                    {
                        txtWSCGJG.Enabled = false;
                        txtHSCGJG.Enabled = false;
                        btnGXCGJG.Enabled = false;
                    }
                }
                else if (BJU013.Equals("2"))// 2   取销售环节的最近价格
                {
                    txtWSJG.Enabled = false;
                    txtHSJG.Enabled = false;
                }
            }
        }//end

        //装入子单据数据
        protected override void LoadRecord()      //装入子单据数据
        {
            // On the first request the row key comes from page parameters; on later postbacks it
            // comes from the hidden fields written after the last load or save.
            if(!IsPostBack)
            {
                // A missing parameter is passed on as an empty string, not left out, so the OLD_
                // key is always present in entity.Param.
                if (string.IsNullOrEmpty(this.PageParam.GetRTrimString("XLXSWLHQ_WLID")))
                {                    
                    entity.Param.Add("OLD_XLXSWLHQ_WLID", "");                  
                }
                else
                {                    
                    entity.Param.Add("OLD_XLXSWLHQ_WLID", this.PageParam.GetRTrimString("XLXSWLHQ_WLID"));
                }


                if (string.IsNullOrEmpty(this.PageParam.GetRTrimString("XLXSWLHQ_YXQS")))
                {                   
                    entity.Param.Add("OLD_XLXSWLHQ_YXQS", "");
                }
                else
                {
                    entity.Param.Add("OLD_XLXSWLHQ_YXQS", this.PageParam.GetRTrimString("XLXSWLHQ_YXQS"));
                }
            }
            else
            {
                // These hidden fields hold the key of the row as it was loaded, so a record whose
                // start date set_BeforeEdit has since changed is still found.
                entity.Param.Add("OLD_XLXSWLHQ_WLID", txtOLD_WLID.Value);
                entity.Param.Add("OLD_XLXSWLHQ_YXQS", txtOLD_YXQS.Value);
            }

            // After the base load, the hidden fields are refreshed from the loaded controls, and
            // the selection handler is called directly to refill the tax rate for the loaded quote
            // material.
            base.LoadRecord();
            txtOLD_YXQS.Value = validFromDate.Text.Trim();
            txtOLD_YXQZ.Value = validToDate.Text.Trim();
            txtOLD_WLID.Value = txtWLID.Text.Trim();
            cbxBJCL_OnSelectedIndexChanged(cbxBJCL, EventArgs.Empty);
        }//end

        //--在新增记录时
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder(); //--调用基类代码
            // A new or copied record starts today and is stamped with the current user and time;
            // the same four fields are set again before each save.
            validFromDate.Text = CMISproConvert.ConvertDate(DateTime.Today);
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            recordTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }//end

        //--在进入复制状态时
        protected override void OnCopyRecorder()
        {
            validFromDate.Text = CMISproConvert.ConvertDate(DateTime.Today);
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            recordTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }//end

        /// <summary>
        /// The base checks run first, and each check below stops at the first failure with a
        /// message.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;

            //--在此处添加数据逻辑检查
            if (txtHSJG.Value < 0)
            {
                ShowMessage("含税材料价格不允许小于0！");
                return false;
            }

            if (txtWSJG.Value < 0)
            {
                ShowMessage("无税材料价格不允许小于0！");
                return false;
            }

            if (txtZZSL.Value < 0)
            {
                ShowMessage("增值税率不允许小于0！");
                return false;
            }


            // The selected quote material must still exist in XLXSBJCL at save time, even though
            // the list was filled from that table when the page was built.
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select 1 from XLXSBJCL where XLXSBJCL_BJCLID=:pBJCLID ");
            sql.ParamByName("pBJCLID").Value = cbxBJCL.SelectedValue.Trim();
            if (Db.OpenDataSet(sql).Tables[0].Rows.Count == 0)
            {
                ShowMessage("报价材料不存在，不允许保存！");
                return false;
            }

            return true;
        }//end

        /// <summary>
        /// Stamps the maintainer and time just before saving, so the stored row records who saved
        /// it and when, not who opened it.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;
            {
                // The extra braces only group these statements; they run whenever the base check
                // passes.
                txtWHR.Text = tSession.UserName;
                txtWHRID.Value = tSession.UserId;
                recordTime.Text = CMISproConvert.ConvertTime(DateTime.Now);

                return true;
            }
        }//end

        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);
        }//end

        /// <summary>
        /// Only the edit state writes here. The UI keeps a single row per material and start date,
        /// so the code either updates that row or inserts a new one.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            if (ControlState == TControlState.Edit)
            {
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                // Looks for a row of this material with the single-space XLXSWLHQ_JGBID value that
                // starts on the chosen start date.
                sql.Add("select 1 from XLXSWLHQ where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID    ");
                sql.ParamByName("pRQ").Value = validFromDate.Text.Trim();
                sql.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                DataSet ds1 = db.OpenDataSet(sql);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // Such a row exists, so it is overwritten in place with every price, the
                    // base-material values, the dates, the remark and the maintainer stamp.
                    sql.Clear();
                    sql.Add(" update XLXSWLHQ ");
                    sql.Add(" set XLXSWLHQ_WSJG = :XLXSWLHQ_WSJG,XLXSWLHQ_HSJG=:XLXSWLHQ_HSJG,XLXSWLHQ_HSJGF=:XLXSWLHQ_HSJGF,XLXSWLHQ_WSJGF=:XLXSWLHQ_WSJGF, ");
                    sql.Add(" XLXSWLHQ_HSCGJG=:XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG=:XLXSWLHQ_WSCGJG,XLXSWLHQ_WSJG1=:XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1=:XLXSWLHQ_HSJG1, ");
                    sql.Add(" XLXSWLHQ_JGBL1=:XLXSWLHQ_JGBL1,XLXSWLHQ_JGYBJCLID1=:XLXSWLHQ_JGYBJCLID1, ");
                    sql.Add(" XLXSWLHQ_YXQS = :XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ = :XLXSWLHQ_YXQZ, XLXSWLHQ_BZ = :XLXSWLHQ_BZ, XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ");
                    sql.Add("  where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID ");
                    sql.ParamByName("XLXSWLHQ_WSJG").Value = txtWSJG.Value;
                    sql.ParamByName("XLXSWLHQ_HSJG").Value = txtHSJG.Value;
                    sql.ParamByName("XLXSWLHQ_WSJGF").Value = txtWSJGF.Value;
                    sql.ParamByName("XLXSWLHQ_HSJGF").Value = txtHSJGF.Value;
                    sql.ParamByName("XLXSWLHQ_WSCGJG").Value = txtWSCGJG.Value;
                    sql.ParamByName("XLXSWLHQ_HSCGJG").Value = txtHSCGJG.Value;
                    sql.ParamByName("XLXSWLHQ_WSJG1").Value = CMISproConvert.StrToFloat(txtJGYLWSJG1.Value);
                    sql.ParamByName("XLXSWLHQ_HSJG1").Value = CMISproConvert.StrToFloat(txtJGYLHSJG1.Value);
                    sql.ParamByName("XLXSWLHQ_JGBL1").Value = CMISproConvert.StrToFloat(txtJGBL1.Value);
                    sql.ParamByName("XLXSWLHQ_JGYBJCLID1").Value = txtJGYBJCLID1.Value.Trim();
                    sql.ParamByName("XLXSWLHQ_YXQS").Value = validFromDate.Text;
                    // An empty end date is sent as a cleared parameter instead of an empty string,
                    // which leaves the row open-ended.
                    if (validToDate.Text.Equals(""))
                    {
                        sql.ParamByName("XLXSWLHQ_YXQZ").Clear();
                    }
                    else
                    {
                        sql.ParamByName("XLXSWLHQ_YXQZ").Value = validToDate.Text;
                    }
                    sql.ParamByName("XLXSWLHQ_BZ").Value = txtBZ.Text;
                    sql.ParamByName("XLXSWLHQ_WHR").Value = txtWHR.Text;
                    sql.ParamByName("XLXSWLHQ_WHRID").Value = txtWHRID.Value;
                    sql.ParamByName("XLXSWLHQ_WHSJ").Value = recordTime.Text;
                    sql.ParamByName("pRQ").Value = validFromDate.Text.Trim();
                    sql.ParamByName("pWLID").Value = txtWLID.Text.Trim();

                    db.ExecSQL(sql);
                }
                else
                {
                    // No row starts on this date, so a new row is inserted with the same
                    // single-space XLXSWLHQ_JGBID used by every query on this page.
                    sql.Clear();
                    sql.Add(" insert into XLXSWLHQ(  ");
                    sql.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID, XLXSWLHQ_WSJG,XLXSWLHQ_HSJG, XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF, XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ,");
                    sql.Add("  XLXSWLHQ_HSCGJG,XLXSWLHQ_WSCGJG,XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1,XLXSWLHQ_JGBL1,XLXSWLHQ_JGYBJCLID1, ");
                    sql.Add("  XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ  )");
                    sql.Add(" values(");
                    sql.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG,:XLXSWLHQ_HSJG, :XLXSWLHQ_WSJGF, :XLXSWLHQ_HSJGF, :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ,");
                    sql.Add("  :XLXSWLHQ_HSCGJG,:XLXSWLHQ_WSCGJG,:XLXSWLHQ_WSJG1,:XLXSWLHQ_HSJG1,:XLXSWLHQ_JGBL1,:XLXSWLHQ_JGYBJCLID1, ");
                    sql.Add("  :XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ )");
                    sql.ParamByName("XLXSWLHQ_WSJG").Value = txtWSJG.Value;
                    sql.ParamByName("XLXSWLHQ_HSJG").Value = txtHSJG.Value;
                    sql.ParamByName("XLXSWLHQ_WSJGF").Value = txtWSJGF.Value;
                    sql.ParamByName("XLXSWLHQ_HSJGF").Value = txtHSJGF.Value;
                    sql.ParamByName("XLXSWLHQ_WSCGJG").Value = txtWSCGJG.Value;
                    sql.ParamByName("XLXSWLHQ_HSCGJG").Value = txtHSCGJG.Value;
                    sql.ParamByName("XLXSWLHQ_WSJG1").Value = CMISproConvert.StrToFloat(txtJGYLWSJG1.Value);
                    sql.ParamByName("XLXSWLHQ_HSJG1").Value = CMISproConvert.StrToFloat(txtJGYLHSJG1.Value);
                    sql.ParamByName("XLXSWLHQ_JGBL1").Value = CMISproConvert.StrToFloat(txtJGBL1.Value);
                    sql.ParamByName("XLXSWLHQ_JGYBJCLID1").Value = txtJGYBJCLID1.Value.Trim();
                    sql.ParamByName("XLXSWLHQ_YXQS").Value = validFromDate.Text;
                    if (validToDate.Text.Equals(""))
                    {
                        sql.ParamByName("XLXSWLHQ_YXQZ").Clear();
                    }
                    else
                    {
                        sql.ParamByName("XLXSWLHQ_YXQZ").Value = validToDate.Text;
                    }
                    sql.ParamByName("XLXSWLHQ_BZ").Value = txtBZ.Text;
                    sql.ParamByName("XLXSWLHQ_WHR").Value = txtWHR.Text;
                    sql.ParamByName("XLXSWLHQ_WHRID").Value = txtWHRID.Value;
                    sql.ParamByName("XLXSWLHQ_WHSJ").Value = recordTime.Text;
                    sql.ParamByName("XLXSWLHQ_WLID").Value = txtWLID.Text.Trim();

                    db.ExecSQL(sql);

                    // Closes the previous period: the newest earlier row with no end date gets the
                    // day before the new start. Example: new start on day D, with open rows
                    // starting at D-30 and D-10; the subquery picks D-10 and its end becomes D-1.
                    // If the D-10 row already has an end date, nothing changes.
                    sql.Clear();
                    sql.Add(" update XLXSWLHQ set XLXSWLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                    sql.Add("  where XLXSWLHQ_JGBID=' '");
                    sql.Add("   and XLXSWLHQ_WLID=:pWLID");
                    sql.Add("   and XLXSWLHQ_YXQS=");
                    sql.Add("  (");
                    sql.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                    sql.Add("       from XLXSWLHQ");
                    sql.Add("       where XLXSWLHQ_JGBID=' ' ");
                    sql.Add("       and XLXSWLHQ_WLID=:pWLID");
                    sql.Add("       and XLXSWLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                    sql.Add("   )");
                    sql.Add("   and XLXSWLHQ_YXQZ is null ");
                    sql.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                    sql.ParamByName("pYXQS").Value = validFromDate.Text;
                    db.ExecSQL(sql);
                }
            }
            // The base runs after the custom writes, in every state.
            base.AfterSave(db, ref ActionIsDone);
        }//end

        /// <summary>
        /// The hidden keys must be updated before LoadRecord, because on a postback LoadRecord
        /// reads them to find the saved row under its new start date.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLD_YXQS.Value = validFromDate.Text.Trim();
            txtOLD_YXQZ.Value = validToDate.Text.Trim();
            txtOLD_WLID.Value = txtWLID.Text.Trim();
            //--在此加入单据显示的信息更新--
            InitControls();
            LoadRecord();
            RefreshForm();
            SetControlState();
            FormAreaUpdate();
            MenuAreaUpdate();

            //--在此加入父页面其他信息的更新--
            return base.Master_AfterSaveAction(sender, e);
        }//end

        //--返回自定义代码类型
        protected override string CodeClass(string ComponentID)
        {
            //--根据用户界面构件定义自定义代码--
            return base.CodeClass(ComponentID);
        } //end 

        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {
            return base.Master_BeforeEditAction(sender, e);
        }//end

        /// <summary>
        /// Fills the quote material list with materials whose name is not blank, ordered by id. The
        /// display text joins id, name and "Kg" with "|", and the value is the trimmed id.
        /// </summary>
        protected override void SetComboxItems()
        {
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Db);

            //--报价材料
            cbxBJCL.ClearItems();
            sql.Clear();
            sql.Add(" select XLXSBJCL_BJCLID, ");
            sql.Add(" case");
            sql.Add(" when isnull(XLXSBJCL_BJCLMC,' ')=' ' then rtrim(XLXSBJCL_BJCLID)||'|'||'(尚未使用)' else rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC)||'|'||'Kg' end ");
            sql.Add(" from XLXSBJCL");
            sql.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' '");
            sql.Add(" order by XLXSBJCL_BJCLID");

            DataSet ds = Db.OpenDataSet(sql);

            // A blank first entry lets the list show no choice when the loaded id has no match.
            cbxBJCL.Items.Add(new ListItem("", ""));
            for (int a = 0; a < ds.Tables[0].Rows.Count; a++)
            {
                cbxBJCL.Items.Add(new ListItem(ds.Tables[0].Rows[a][1].ToString().Trim(), ds.Tables[0].Rows[a][0].ToString().Trim()));
            }
            // Only the joined text is shown; the id stays as the item value.
            cbxBJCL.ShowValue = false;

            base.SetComboxItems();
        }//end


        /// <summary>
        /// Does nothing when no material key is loaded. Otherwise it refreshes the history grid and
        /// picks which price fields are shown for the current quote material.
        /// </summary>
        private void InitControls()
        {

            if (!(txtWLID.Text.Trim()).Equals(""))
            {
                TDatabase Db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(Db);


                sql.Clear();
                // Nulls in the price columns come back as 0.0 and nulls in remark and maintainer
                // as a blank, so the grid shows numbers and text for every row, newest start date
                // first.
                sql.Add("   select XLXSWLHQ_YXQS as HIS_YXQS,  XLXSWLHQ_YXQZ as HIS_YXQZ, isnull(XLXSWLHQ_WSJGF,0.0) as HIS_WSJGF, isnull(XLXSWLHQ_WSCGJG,0.0) as HIS_WSCGJG, isnull(XLXSWLHQ_WSJG,0.0) as HIS_WSJG,");
                sql.Add("       isnull(XLXSWLHQ_HSJGF,0.0) as HIS_HSJGF, isnull(XLXSWLHQ_HSCGJG,0.0) as HIS_HSCGJG, isnull(XLXSWLHQ_HSJG,0.0) as HIS_HSJG, isnull(XLXSWLHQ_BZ, ' ') as HIS_BZ, isnull(XLXSWLHQ_WHR, ' ') as HIS_WHR,XLXSWLHQ_WHRID as HIS_WHRID, XLXSWLHQ_WHSJ as HIS_WHSJ ");                              
                sql.Add("   from XLXSWLHQ");
                sql.Add("   where XLXSWLHQ_WLID =:pXLXSWLHQ_WLID and  XLXSWLHQ_JGBID =' ' ");
                sql.Add("    order by XLXSWLHQ_YXQS desc");
                sql.ParamByName("pXLXSWLHQ_WLID").Value = txtWLID.Text.Trim();
                DataSet HQ_Data = Db.OpenDataSet(sql);

                // A condition that is never true gives entity_his a query that yields no rows, so
                // it contributes nothing to the grid.
                entity_his.EntityTable.QuerySelSql = "select 1 from system where 1<>1";

                // 历史行情
                if (HQ_Data != null)
                {
                    // The grid is emptied before the rows are inserted, so history from an earlier
                    // material does not remain.
                    grdHisHQ.DataSource = null;
                    grdHisHQ.DataBind();
                    grdHisHQ.InsertRows(HQ_Data);
                }
                    

                // 加工费与采购价格的显示与否

                sql.Clear();
                // Reads the linked base material of the selected quote material; the first column
                // decides the field mode below.
                sql.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID ");
                sql.ParamByName("pBJCLID").Value = cbxBJCL.SelectedValue.Trim();
                DataSet JGF_Data = Db.OpenDataSet(sql);
                if (JGF_Data.Tables[0].Rows.Count > 0)
                {
                    // No linked base material: the page works with purchase prices, so fee columns
                    // and boxes are hidden and purchase-price ones are shown under relabelled
                    // captions.
                    if (JGF_Data.Tables[0].Rows[0][0].ToString().Trim().Equals(""))  // 报价材料没有对应的基础材料
                    {
                        grdHisHQ.FindColumnByFieldName("HIS_WSJGF").Visible = false;
                        grdHisHQ.FindColumnByFieldName("HIS_HSJGF").Visible = false;
                        grdHisHQ.FindColumnByFieldName("HIS_WSCGJG").Visible = true;
                        grdHisHQ.FindColumnByFieldName("HIS_HSCGJG").Visible = true;

                        // 采购价格共同点采购价格的文本框显示，加工费的文本框隐藏
                        lblWSJGF.Text = "无税采购价格";
                        txtWSJGF.Style["display"] = "none";
                        txtWSCGJG.Style["display"] = "block";
                        lblHSJGF.Text = "含税采购价格";
                        txtHSJGF.Style["display"] = "none";
                        txtHSCGJG.Style["display"] = "block";
                    }
                    else
                    {
                        // Linked base material: the page works with processing fees. The material
                        // prices are then derived in the fee handlers as fee plus base price times
                        // ratio, so both boxes are made read-only.
                        grdHisHQ.FindColumnByFieldName("HIS_WSJGF").Visible = true;
                        grdHisHQ.FindColumnByFieldName("HIS_HSJGF").Visible = true;
                        grdHisHQ.FindColumnByFieldName("HIS_WSCGJG").Visible = false;
                        grdHisHQ.FindColumnByFieldName("HIS_HSCGJG").Visible = false;

                        // 不能编辑的地方这样设置
                        txtWSJG.Enabled = false;
                        txtWSJG.ReadOnly = true;
                        txtHSJG.Enabled = false;
                        txtHSJG.ReadOnly = true;
                        // 加工费共同点加工费的文本框显示，采购价格文本框隐藏
                        lblWSJGF.Text = "无税加工费";
                        txtWSJGF.Style["display"] = "block";
                        txtWSCGJG.Style["display"] = "none";
                        lblHSJGF.Text = "含税加工费";
                        txtHSJGF.Style["display"] = "block";
                        txtHSCGJG.Style["display"] = "none";
                    }
                }
                else
                {
                    // The quote material was not found, so neither fee nor purchase-price fields
                    // are shown and their labels are hidden as well.
                    grdHisHQ.FindColumnByFieldName("HIS_WSJGF").Visible = false;
                    grdHisHQ.FindColumnByFieldName("HIS_HSJGF").Visible = false;
                    grdHisHQ.FindColumnByFieldName("HIS_WSCGJG").Visible = false;
                    grdHisHQ.FindColumnByFieldName("HIS_HSCGJG").Visible = false;

                    lblWSJGF.Visible = false;
                    txtWSJGF.Style["display"] = "none";
                    txtWSCGJG.Style["display"] = "none";
                    lblWSJGFRMB.Visible = false;
                    lblHSJGF.Visible = false;
                    txtHSJGF.Style["display"] = "none";
                    txtHSCGJG.Style["display"] = "none";
                    lblHSJGFRMB.Visible = false;
                }
                
                // 1   产品的采购价格自物料对应报价材料的极限值；
                // 2   取销售环节的最近价格

                string BJU013 = GetOption("BJU013");
                // Applies the BJU013 locks here as well, so they take effect when this runs from
                // Page_Load or after a save while in edit state.
                if (ControlState == TControlState.Edit)
                {
                    if (BJU013.Equals("1")) // 1   产品的采购价格自物料对应报价材料的极限值；
                    {
                        if (lblWSJGF.Text == "无税采购价格")
                        {
                            txtWSCGJG.Enabled = false;
                            txtHSCGJG.Enabled = false;
                            btnGXCGJG.Enabled = false;
                        }
                    }
                    else if (BJU013.Equals("2"))// 2   取销售环节的最近价格
                    {
                        txtWSJG.Enabled = false;
                        txtHSJG.Enabled = false;
                    }
                }
            }
        }//end

        /// <summary>
        /// Runs on entering edit state. It fills the hidden base-material fields and current prices
        /// from the newest rows that have already started, may set a default purchase price, and
        /// then resets the date range.
        /// </summary>
        private void set_BeforeEdit()
        {
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Db);

            sql.Clear();
            sql.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID ");
            sql.ParamByName("pBJCLID").Value = cbxBJCL.SelectedValue.Trim();
            DataSet JGF_Data = Db.OpenDataSet(sql);

            if (JGF_Data.Tables[0].Rows.Count > 0)
            {
                // Stored in a hidden field so AfterSave can write it to XLXSWLHQ_JGYBJCLID1 on a
                // later postback.
                txtJGYBJCLID1.Value = JGF_Data.Tables[0].Rows[0][0].ToString().Trim();
                if (txtJGYBJCLID1.Value.Trim().Equals("")) // 报价材料没有对应的基础材料
                {
                    //带出物料历史行情中最新价格
                    sql.Clear();
                    // Takes the row with the latest start date not after the current moment, so a
                    // period that starts in the future is not used as the current price.
                    sql.Add("   select XLXSWLHQ_WSJG,XLXSWLHQ_HSJG");
                    sql.Add("   from XLXSWLHQ ");
                    sql.Add("   where XLXSWLHQ_JGBID=' ' ");
                    sql.Add("   and XLXSWLHQ_WLID=:pWLID  ");
                    sql.Add("  and XLXSWLHQ_YXQS=");
                    sql.Add("   (");
                    sql.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                    sql.Add("           from XLXSWLHQ");
                    sql.Add("       where XLXSWLHQ_JGBID=' '");
                    sql.Add("           and XLXSWLHQ_WLID=:pWLID");
                    sql.Add("           and XLXSWLHQ_YXQS<=:pYXQS");
                    sql.Add("   )");

                    sql.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                    sql.ParamByName("pYXQS").Value = (System.DateTime.Now).ToString();

                    DataSet WLHQ_Data = Db.OpenDataSet(sql);
                    // 如果期限控制后 能查到最近的历史行情则带出 查不到时 则报价材料和加工费基础材料均取默认
                    if (WLHQ_Data.Tables[0].Rows.Count > 0)
                    {
                        txtHSJG.Value = CMISproConvert.StrToFloat((WLHQ_Data.Tables[0].Rows[0]["XLXSWLHQ_HSJG"]).ToString().Trim());
                        txtWSJG.Value = CMISproConvert.StrToFloat((WLHQ_Data.Tables[0].Rows[0]["XLXSWLHQ_WSJG"]).ToString().Trim());
                    }   
                }
                else
                {
                    //报价材料有对应的基础材料
                    //带出物料历史行情中最新价格
                    sql.Clear();
                    // Same current-row lookup as in the branch above, for the material's own
                    // prices.
                    sql.Add("   select XLXSWLHQ_WSJG,XLXSWLHQ_HSJG");
                    sql.Add("   from XLXSWLHQ ");
                    sql.Add("   where XLXSWLHQ_JGBID=' ' ");
                    sql.Add("   and XLXSWLHQ_WLID=:pWLID  ");
                    sql.Add("  and XLXSWLHQ_YXQS=");
                    sql.Add("   (");
                    sql.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                    sql.Add("           from XLXSWLHQ");
                    sql.Add("       where XLXSWLHQ_JGBID=' '");
                    sql.Add("           and XLXSWLHQ_WLID=:pWLID");
                    sql.Add("           and XLXSWLHQ_YXQS<=:pYXQS");
                    sql.Add("   )");

                    sql.ParamByName("pWLID").Value = txtWLID.Text.Trim();
                    sql.ParamByName("pYXQS").Value = (System.DateTime.Now).ToString();

                    DataSet WLHQ_Data = Db.OpenDataSet(sql);
                    if (WLHQ_Data.Tables[0].Rows.Count > 0)
                    {
                        txtHSJG.Value = CMISproConvert.StrToFloat((WLHQ_Data.Tables[0].Rows[0]["XLXSWLHQ_HSJG"]).ToString().Trim());
                        txtWSJG.Value = CMISproConvert.StrToFloat((WLHQ_Data.Tables[0].Rows[0]["XLXSWLHQ_WSJG"]).ToString().Trim());
                    }

                    sql.Clear();
                    // Reads the newest already-started row of the linked base material from
                    // XLXSCLHQ, under the fixed XLXSCLHQ_JGBID value 'ZZZZZZZZ'.
                    sql.Add("   select XLXSCLHQ_WSJG,XLXSCLHQ_HSJG");
                    sql.Add("   from XLXSCLHQ ");
                    sql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                    sql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID  ");
                    sql.Add("  and XLXSCLHQ_YXQS=");
                    sql.Add("   (");
                    sql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                    sql.Add("           from XLXSCLHQ");
                    sql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    sql.Add("           and XLXSCLHQ_BJCLID=:pBJCLID");
                    sql.Add("           and XLXSCLHQ_YXQS<=:pYXQS");
                    sql.Add("   )");

                    sql.ParamByName("pBJCLID").Value = txtJGYBJCLID1.Value.Trim();
                    sql.ParamByName("pYXQS").Value = (System.DateTime.Now).ToString();

                    DataSet JGYLHQ_Data = Db.OpenDataSet(sql);
                    // 如果期限控制后 能查到最近的历史行情则带出 查不到时 则报价材料和加工费基础材料均取默认
                    if (JGYLHQ_Data.Tables[0].Rows.Count > 0)
                    {
                        // The base prices are kept as strings in hidden fields and parsed with
                        // StrToFloat whenever they are used. The ratio is set to 1, so each fee
                        // handler adds the full base price.
                        txtJGYLHSJG1.Value = (JGYLHQ_Data.Tables[0].Rows[0]["XLXSCLHQ_HSJG"]).ToString().Trim();
                        txtJGYLWSJG1.Value = (JGYLHQ_Data.Tables[0].Rows[0]["XLXSCLHQ_WSJG"]).ToString().Trim();
                        txtJGBL1.Value = "1";
                    }   
                }
            }

            // Both dates are turned into strings in the same way; they match only when the loaded
            // start date is today with no time part.
            DateTime DNewday = DateTime.Now.Date;
            string Nowtime = DNewday.ToString().Trim();

            DateTime DYXQS = CMISproConvert.StrToDateTime(validFromDate.Text.Trim());
            string tempTime = DYXQS.ToString().Trim();

            string BJU013 = GetOption("BJU013");
            // A default purchase price is fetched when the start date is blank or not today, the
            // purchase-price box is showing, the user has module 100486007 rights and BJU013 is
            // not "1".
            if (validFromDate.Text.Trim().Equals("")  || !(Nowtime.Equals(tempTime)))
            {
               if (txtHSCGJG.Style["display"] == "block")
                {
                    if (MaterialQuote.CheckModule("100486007", tSession.UserId) && !BJU013.Equals("1")) // 1   产品的采购价格自物料对应报价材料的极限值；
                    {
                        //带出默认无税采购价格
                        string strWl = txtWLID.Text.Trim();//物料代码
                        // Uses option CGU009 of module 100486007 as the price type for
                        // MaterialQuote.GetCGPri; the first argument picks the tax-inclusive
                        // (true) or tax-free (false) price.
                        string strType = GetOption(100486007, "CGU009");
                        txtHSCGJG.Value = MaterialQuote.GetCGPri(true, strWl, strType);//获得采购价格
                        txtWSCGJG.Value = MaterialQuote.GetCGPri(false, strWl, strType);//获得采购价格

                        FormAreaUpdate();
                    }
                } 
            }

            // The start date moves to today and the end date is cleared. A save then goes to the
            // insert-and-close branch unless a row already starts on this date.
            validFromDate.Text = CMISproConvert.ConvertDate(DateTime.Today);
            // An empty end date makes AfterSave clear the end-date parameter, so the saved row is
            // open-ended.
            validToDate.Text = "";
        }

        /// <summary>
        /// Sets the tax rate from the selected quote material's XLXSBJCL_ZZSL. If the material is
        /// not found, the rate becomes 0, which makes each pair of prices equal in the handlers
        /// below.
        /// </summary>
        protected void cbxBJCL_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase Db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select XLXSBJCL_BJCLMC,XLXSBJCL_ZZSL from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID");
            sql.ParamByName("pBJCLID").Value = cbxBJCL.SelectedValue.Trim();
            DataSet data = Db.OpenDataSet(sql);
            
            if (data.Tables[0].Rows.Count > 0)
            {
                txtZZSL.Value = CMISproConvert.StrToFloat(data.Tables[0].Rows[0][1].ToString().Trim());
            }
            else
            {
                txtZZSL.Value = 0.0;
            }
        }

        protected void txtWSJG_OnTextChanged(object sender, EventArgs e)
        {
            // Tax-inclusive price = tax-free price × (1 + rate/100), rounded to BJCLPriceDecimal
            // places. Example: 100 at rate 13 gives 113.
            txtHSJG.Value = NumberUtils.RoundX(txtWSJG.Value * (1 + txtZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtHSJG_OnTextChanged(object sender, EventArgs e)
        {
            // Reverse of the handler above: 113 at rate 13 gives 113 / 1.13 = 100. Rounding each
            // way can leave the last decimal place off by one unit after a round trip.
            txtWSJG.Value = NumberUtils.RoundX(txtHSJG.Value / (1 + txtZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
        }

        /// <summary>
        /// The tax-free material price is the tax-free fee plus the base material's tax-free price
        /// times the ratio. The tax-inclusive fee comes from the tax rate, and the tax-inclusive
        /// price from that fee plus the base tax-inclusive price times the ratio. Example: fee 20,
        /// base prices 50 and 56.5, ratio 1, rate 13: price 70, tax-inclusive fee 22.6,
        /// tax-inclusive price 79.1.
        /// </summary>
        protected void txtWSJGF_OnTextChanged(object sender, EventArgs e)
        {
            txtWSJG.Value = NumberUtils.RoundX(txtWSJGF.Value + (CMISproConvert.StrToFloat(txtJGYLWSJG1.Value) * CMISproConvert.StrToFloat(txtJGBL1.Value)), XLBJDUtils.BJCLPriceDecimal);
            txtHSJGF.Value = NumberUtils.RoundX(txtWSJGF.Value * (1 + txtZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
            txtHSJG.Value = NumberUtils.RoundX(txtHSJGF.Value + (CMISproConvert.StrToFloat(txtJGYLHSJG1.Value) * CMISproConvert.StrToFloat(txtJGBL1.Value)), XLBJDUtils.BJCLPriceDecimal);
        }

        /// <summary>
        /// Mirror of the tax-free fee handler: with a tax-inclusive fee of 22.6, base prices 56.5
        /// and 50, ratio 1 and rate 13, this gives 79.1, then a tax-free fee of 20, then 70.
        /// </summary>
        protected void txtHSJGF_OnTextChanged(object sender, EventArgs e)
        {
            txtHSJG.Value = NumberUtils.RoundX(txtHSJGF.Value + (CMISproConvert.StrToFloat(txtJGYLHSJG1.Value) * CMISproConvert.StrToFloat(txtJGBL1.Value)), XLBJDUtils.BJCLPriceDecimal);
            txtWSJGF.Value = NumberUtils.RoundX(txtHSJGF.Value / (1 + txtZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
            txtWSJG.Value = NumberUtils.RoundX(txtWSJGF.Value + (CMISproConvert.StrToFloat(txtJGYLWSJG1.Value) * CMISproConvert.StrToFloat(txtJGBL1.Value)), XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtWSCGJG_OnTextChanged(object sender, EventArgs e)
        {
            // The purchase-price pair follows the same rate rule: 200 tax-free at rate 13 gives
            // 226.
            txtHSCGJG.Value = NumberUtils.RoundX(txtWSCGJG.Value * (1 + txtZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtHSCGJG_OnTextChanged(object sender, EventArgs e)
        {
            // 226 tax-inclusive at rate 13 gives 200 tax-free, rounded to BJCLPriceDecimal places.
            txtWSCGJG.Value = NumberUtils.RoundX(txtHSCGJG.Value / (1 + txtZZSL.Value / 100), XLBJDUtils.BJCLPriceDecimal);
        }

        // 更新采购价格
        protected void btnGXCGJG_Click(object sender, EventArgs e)
        {
            // 报价材料被终止使用不能执行
            if ((txtTYBZ.Value).Trim().Equals("Y"))
            {
                // A stopped quote material blocks the refresh before any confirmation is asked.
                ShowMessage("物料对应的报价材料已停用！");
                return;
            }

            // The confirmation takes two round trips. The first click registers the question and
            // asks, and the answer comes back on a later postback that runs this handler again.
            string strMsg = "将用最新进价更新采购价格，是否继续？";

            Confirm.Register("IsQD", strMsg);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;

            //--用户未作出选择时，输出提示about对话框
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                // No answer yet, so the question is sent to the browser and nothing else happens
                // on this request.
                Confirm.Ask("IsQD");
                return;
            }
            //--用户选择取消
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                // Clearing the stored answer makes the next click ask again instead of reusing
                // this choice.
                Confirm.Clear();
                return;
            }
            //--用户选择是，执行代码
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                // Any answer other than blank or "N" reaches the refresh below; "Y" also clears
                // the stored answer first.
                Confirm.Clear();
            }

            //带出默认无税采购价格
            string strWl = txtWLID.Text.Trim();//物料代码
            // Same lookup as the default in set_BeforeEdit, but it overwrites both purchase prices
            // whatever the start date or BJU013 option; FormAreaUpdate then redraws the form with
            // them.
            string strType = GetOption(100486007, "CGU009");
            txtHSCGJG.Value = MaterialQuote.GetCGPri(true, strWl, strType);//获得采购价格
            txtWSCGJG.Value = MaterialQuote.GetCGPri(false, strWl, strType);//获得采购价格

            FormAreaUpdate();
        }//end
    }
}

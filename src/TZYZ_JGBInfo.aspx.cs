/*
 * Runs a single-record edit page for a factor price table and hands its AdjustFactorPriceTable
 * entity and master page to the SingleCardBase machinery. The record key comes from page
 * parameters on the first request and from the price table number box and a hidden detail code on
 * postback. New and copied records start with today's date and the current user as maintainer.
 * Before each save the maintainer fields are refreshed, and for an added record getNewBH builds
 * the next eight-character number from the adjustment prefix. After a save or delete, the XLXSJGB
 * table is reported as updated to CacheNotify.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using N_MODEL.Page;
    using N_CONTROL;
    using N_MISPRO;
    using N_MISPRO.Caching;
    using N_MISPRO.Utility;
    using N_MISPRO.Data;

    ///<Summary>
    ///线缆销售报价价格表调价因子价格表
    ///</Summary>
    public class TZYZ_JGBInfo : SingleCardBase
    {
        private AdjustFactorPriceTable entity = new AdjustFactorPriceTable();
        protected gtLabel GtLabel2;
        protected gtTextBox txtJGBID;
        protected gtLabel GtLabel6;
        protected gtTextBox txtJGBMC;
        protected gtLabel GtLabel1;
        protected gtDateTimeTextBox datYXQS;
        protected gtLabel lblJBR;
        protected gtDateTimeTextBox datYXQZ;
        protected gtLabel GtLabel3;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel42;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel43;
        protected gtDateTime datWHSJ;
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        /// <summary>
        /// The detail code and adjustment prefix are kept in hidden fields so postbacks can read
        /// them: LoadRecord uses txtMXBH, and the number generation uses both.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtMXBH;
        protected System.Web.UI.WebControls.HiddenField txtTJYS;
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }

        /// <summary>
        /// All base-page settings are assigned before InitPage is called, and the master's insert
        /// and copy buttons are switched off.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860004;
            this.UMName = "线缆销售报价价格表调价因子";
            CurMaster = Master;
            CurEntity = entity;
            PageWidth = 500;
            PageHeight = 400;
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            InitPage();
        }
        /// <summary>
        /// Code fills in the number, maintenance time and maintainer in OnNewRecorder,
        /// OnCopyRecorder and Master_BeforeSaveAction, so their boxes are disabled.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            txtJGBID.Enabled = false;
            datWHSJ.Enabled = false;
            txtWHR.Enabled = false;
        }
        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters; on a postback it is
            // read back from txtMXBH and txtJGBID. Both paths add the same two parameter names
            // before the base load runs.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGB_MXBH", PageParam.GetRTrimString("XLXSJGB_MXBH"));
                entity.Param.Add("XLXSJGB_JGBID", PageParam.GetRTrimString("XLXSJGB_JGBID"));
            }
            else
            {
                entity.Param.Add("XLXSJGB_MXBH", txtMXBH.Value.Trim());
                entity.Param.Add("XLXSJGB_JGBID", txtJGBID.Text.Trim());
            }
            base.LoadRecord();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtMXBH.Value = PageParam.GetRTrimString("MXBH");
            txtTJYS.Value = PageParam.GetRTrimString("TJYS");
            datYXQS.Text = CMISproConvert.ConvertDate(System.DateTime.Today);
            txtWHR.Text = tSession.UserName.ToString().Trim();
            txtWHRID.Value = tSession.UserId.ToString().Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now.ToString());
            // The default name depends on the detail code: 'JZJ' gives the price-list prefix and
            // 'BJD' the quote prefix, each followed by the TJYSMC parameter. Any other code leaves
            // the name unset here.
            if (PageParam.GetRTrimString("MXBH").Equals("JZJ"))
                txtJGBMC.Text = "价格表调价因子价格表-" + PageParam.GetRTrimString("TJYSMC");
            else if (PageParam.GetRTrimString("MXBH").Equals("BJD"))
                txtJGBMC.Text = "报价单调价因子价格表-" + PageParam.GetRTrimString("TJYSMC");

        }
        protected override void OnCopyRecorder()
        {
            // Unlike OnNewRecorder, this also clears the end date and does not set a default name.
            base.OnCopyRecorder();
            txtMXBH.Value = PageParam.GetRTrimString("MXBH");
            txtTJYS.Value = PageParam.GetRTrimString("TJYS");
            datYXQS.Text = CMISproConvert.ConvertDate(System.DateTime.Today);
            datYXQZ.Text = "";
            txtWHR.Text = tSession.UserName.ToString().Trim();
            txtWHRID.Value = tSession.UserId.ToString().Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now.ToString());
        }

        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;
            // The order check runs only when both dates are filled. Equal dates pass, and a blank
            // date on either side skips the check.
            if (!datYXQS.Text.Trim().Equals("") && !datYXQZ.Text.Trim().Equals(""))
            {
                if (CMISproConvert.StrToDateTime(datYXQS.Text) > CMISproConvert.StrToDateTime(datYXQZ.Text))
                {
                    ShowMessage("有效期始不允许大于有效期止！");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 保存前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeSaveAction(object sender, System.EventArgs e)
        {
            // The number is generated only for an added record and just before the base save, so
            // it reflects the highest number stored at that moment. Maintainer and time are
            // refreshed on every save.
            if (ControlState == TControlState.Add)
            {
                txtJGBID.Text = getNewBH(txtMXBH.Value.Trim(), txtTJYS.Value);
            }
            txtWHR.Text = tSession.UserName.Trim();
            txtWHRID.Value = tSession.UserId.Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now.ToString());
            return base.Master_BeforeSaveAction(sender, e);
        }

        /// <summary>
        /// 保存后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterSaveAction(object sender, System.EventArgs e)
        {
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            return base.Master_AfterSaveAction(sender, e);
        }
        protected override bool Master_AfterDeleteAction(object sender, System.EventArgs e)
        {
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            return base.Master_AfterDeleteAction(sender, e);
        }

        /// <summary>
        /// Builds the next 8-character number for a detail code and prefix: take the highest stored
        /// number, drop the prefix, add 1 and left-pad with zeros. For prefix "A", a max of
        /// "A0000012" gives "0000012", then 12, then "A" plus "13" padded to 7 characters, which is
        /// "A0000013". With no stored row the result is "A0000001".
        /// </summary>
        private string getNewBH(string sMXBH,string sTJYS)
        {
            // A blank prefix is searched as a single space, so the substring below drops one
            // character, and the returned number uses "0" as its prefix. For example, a max of
            // "00000007" gives 7, then "00000008".
            sTJYS = sTJYS.Trim().Equals("") ? " " : sTJYS.Trim();
            var D = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            var SQL = new SqlBuilder(D);
            SQL.Add("select max(XLXSJGB_JGBID) from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_TJYS=:pTJYS");
            SQL.ParamByName("pMXBH").Value = sMXBH;
            SQL.ParamByName("pTJYS").Value = sTJYS;
            var Ds1 = D.OpenDataSet(SQL);
            // max over no matching rows yields one row holding NULL, whose string form is empty,
            // so the else branch starts numbering at 1.
            if (!string.IsNullOrEmpty(Ds1.Tables[0].Rows[0][0].ToString().Trim()))
            {
                var sMaxBillID = Ds1.Tables[0].Rows[0][0].ToString().Trim().Substring(sTJYS.Length);
                double dMaxBillID = CMISproConvert.StrToFloat(sMaxBillID);

                if (sTJYS.Equals(" "))
                    sTJYS = "0";
                return sTJYS+Convert.ToString(dMaxBillID + 1).PadLeft(8 - sTJYS.Length, '0');
            }
            else
            {
                if (sTJYS.Equals(" "))
                    sTJYS = "0";
                return sTJYS + Convert.ToString(1).PadLeft(8 - sTJYS.Length, '0');
            }
        }
    }
}

/*
 * Edits one price range row of a quote material in XLXSCLHQFD, keyed by material id BJCLID and
 * range code CLHQDH. Tax-inclusive and tax-exclusive prices are kept in step through the tax rate
 * read on first load. The keys the row was loaded with travel through hidden fields across
 * postbacks and into the save parameters. After each save, getGX and getGZ rewrite bounds on the
 * rows whose codes MaterialQuoteRangeEntity.Transform gives for offsets -1 and 1. InitControls
 * turns off editing when the material is already used in a price table setup.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLXSBJCL_HQFDInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtTextBox txtBJCLID;
        protected gtLabel GtLabel3;
        protected gtTextBox txtCLHQDH;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtHSJGS;
        protected gtLabel GtLabel7;
        protected gtNumTextBox txtHSJGZ;
        protected gtLabel GtLabel4;
        protected gtNumTextBox txtSL;
        protected gtLabel Gtlabel5;
        protected gtLabel GtLabel6;
        protected gtNumTextBox txtCLJGS;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtCLJGZ;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        protected HiddenField txtOLDCLHQDH;
        protected HiddenField txtOLDBJCLID;
        protected HiddenField txtWHRID;

        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }

        private MaterialQuoteRangeEntity entity = new MaterialQuoteRangeEntity();
     
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860012;
            UMName = "线缆销售报价材料";//线缆销售报价
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            Master.EnableAttachBtn = false;
            this.PageHeight = 400;
            this.PageWidth = 500;
            this.Master.EnableInsertBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;

            if (!Page.IsPostBack)
            {
                this.InitControls();
            }

            // Decimal places are reassigned on every request from XLBJDUtils.BJCLPriceDecimal, the
            // same precision the TextChanged handlers round to.
            txtHSJGS.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSJGZ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtCLJGS.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtCLJGZ.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            base.InitPage();
        }

        protected override bool DataLogicValid()
        {
            return base.DataLogicValid();
        }

        //本单位增加或修改时，都取信息
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Stamps the current user's name, id and time into the maintainer fields on each save,
            // insert or edit. These fields are disabled in SetControlState, so users cannot type
            // into them.
            bool b = base.Master_BeforeSaveAction(sender, e);
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // On edit, the keys the row was loaded with go into the entity parameters as OLDCLHQDH
            // and OLDBJCLID, beside the keys now shown on screen.
            if (base.ControlState == TControlState.Edit)
            {
                this.entity.Param.Add("XLXSCLHQFD_OLDCLHQDH", this.txtOLDCLHQDH.Value.Trim());
                this.entity.Param.Add("XLXSCLHQFD_OLDBJCLID", this.txtOLDBJCLID.Value.Trim());
            }

            return b;
        }


        //从后台读取数据
        protected override void LoadRecord()
        {
            // On the first request the keys come from the page parameters; on postbacks they come
            // from the hidden fields. After base.LoadRecord, the hidden fields are set from the
            // displayed keys for the next postback.
            if (!Page.IsPostBack)
            {
                this.entity.Param.Add("XLXSCLHQFD_CLHQDH", this.PageParam.GetRTrimString("CLHQDH"));
                this.entity.Param.Add("XLXSCLHQFD_BJCLID", this.PageParam.GetRTrimString("BJCLID"));
            }
            else
            {
                this.entity.Param.Add("XLXSCLHQFD_CLHQDH", this.txtOLDCLHQDH.Value.Trim());
                this.entity.Param.Add("XLXSCLHQFD_BJCLID", this.txtOLDBJCLID.Value.Trim());
            }

            base.LoadRecord();

            this.txtOLDCLHQDH.Value = this.txtCLHQDH.Text.Trim();
            this.txtOLDBJCLID.Value = this.txtBJCLID.Text.Trim();
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The hidden keys are refreshed first, because getGX and getGZ take this row's code
            // from txtOLDCLHQDH.
            this.txtOLDCLHQDH.Value = this.txtCLHQDH.Text.Trim();
            this.txtOLDBJCLID.Value = this.txtBJCLID.Text.Trim();

            // getGX sets one neighbour's Z values from this row's S prices, and getGZ sets the
            // other neighbour's S values from this row's Z prices. Both run before the base
            // after-save step.
            this.getGX(this.txtOLDCLHQDH.Value);
            this.getGZ(this.txtOLDCLHQDH.Value);

            return base.Master_AfterSaveAction(sender, e);
        }
  
        protected override void SetControlState()
        {
            base.SetControlState();

            // The keys, tax rate and maintainer fields are read-only in every control state; their
            // values come from page parameters, the database or BeforeSave.
            this.datWHSJ.Enabled = false;
            this.txtWHR.Enabled = false;
            this.txtBJCLID.Enabled = false;
            this.txtSL.Enabled = false;
            this.txtCLHQDH.Enabled = false;

        }

        /// <summary>
        /// 根据税率和报价材料的确认的值算出估算值
        /// </summary>
        protected void txtHSJGS_TextChanged(object sender, EventArgs e)
        {
            // The tax-exclusive price is the tax-inclusive price / (1 + SL/100), rounded to
            // BJCLPriceDecimal. HSJGS 113 with SL 13 gives 113 / 1.13 = 100; SL 0 leaves the price
            // unchanged.
            double tempHSJGS;
            tempHSJGS = txtHSJGS.Value / (1 + (txtSL.Value / 100));
            this.txtCLJGS.Value = NumberUtils.RoundX(tempHSJGS, XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtHSJGZ_TextChanged(object sender, EventArgs e)
        {
            // Same formula as txtHSJGS_TextChanged, for the Z price pair.
            double tempHSJGZ;
            tempHSJGZ = txtHSJGZ.Value / (1 + (txtSL.Value / 100));
            this.txtCLJGZ.Value = NumberUtils.RoundX(tempHSJGZ, XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtCLJGS_TextChanged(object sender, EventArgs e)
        {
            // Reverse direction: tax-inclusive = tax-exclusive × (1 + SL/100), so 100 at SL 13
            // gives 113. Because each direction rounds, a round trip can differ in the last
            // decimal.
            double tempHSJGS;
            tempHSJGS = txtCLJGS.Value * (1 + (txtSL.Value / 100));
            this.txtHSJGS.Value = NumberUtils.RoundX(tempHSJGS, XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtCLJGZ_TextChanged(object sender, EventArgs e)
        {
            double tempHSJGZ;
            // Same as txtCLJGS_TextChanged, for the Z price pair.
            tempHSJGZ = txtCLJGZ.Value * (1 + (txtSL.Value / 100));
            this.txtHSJGZ.Value = NumberUtils.RoundX(tempHSJGZ, XLBJDUtils.BJCLPriceDecimal);
        }
        private void InitControls()
        {
            // Reads the tax rate XLXSBJCL_ZZSL for the given range code and material. If no row
            // matches, txtSL keeps its current value and the price conversions use that.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            SQL.Add("   select XLXSBJCL_ZZSL  from XLXSBJCL left join  XLXSCLHQFD on XLXSBJCL_BJCLID=XLXSCLHQFD_BJCLID ");
            SQL.Add("           where XLXSCLHQFD_CLHQDH=:pCLHQDH and XLXSBJCL_BJCLID=:pBJCLID");
            SQL.ParamByName("pCLHQDH").Value = base.PageParam.GetRTrimString("CLHQDH");
            SQL.ParamByName("pBJCLID").Value = base.PageParam.GetRTrimString("BJCLID");
            DataSet dataset = db.OpenDataSet(SQL);
            if (dataset.Tables[0].Rows.Count > 0)
            {
                this.txtSL.Value = CMISproConvert.StrToFloat(dataset.Tables[0].Rows[0][0].ToString().Trim());
            }

            SQL.Clear();
            dataset = null;
            // If any price table setup row for this material belongs to a setup whose XLXSJGBPZJGB
            // row has a non-blank JGBID, edit, save and cancel are turned off, so the range can
            // only be viewed.
            SQL.Add("   select top 1 XLXSJGBPZCLHQFD_BJCLID from XLXSJGBPZCLHQFD ");
            SQL.Add("           where XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
            SQL.Add(" and exists(select 1 from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH=XLXSJGBPZCLHQFD_JGBPZDH and XLXSJGBPZJGB_CLHQZH=XLXSJGBPZCLHQFD_CLHQZH and isnull(XLXSJGBPZJGB_JGBID,' ')<>' ')");
            SQL.ParamByName("pBJCLID").Value = base.PageParam.GetRTrimString("BJCLID");
            dataset = db.OpenDataSet(SQL);
            if (dataset.Tables[0].Rows.Count > 0)
            {
                this.Master.EnableEditBtn = false;
                this.Master.EnableSaveBtn = false;
                this.Master.EnableCancelBtn = false;
            }
        }

        private void getGX(string sCLHQDH)
        {

            // Skipped for code "01". Otherwise, the material's row at code Transform(sCLHQDH, -1)
            // gets HSJGZ and CLJGZ set to this row's S prices minus XLBJDUtils.ModifiedNum; e.g.
            // HSJGS 100 gives 100 − ModifiedNum. BJCLID comes from the page parameters, not the
            // text box.
            if (!sCLHQDH.Equals("01"))
            {
                double HSJGZ = 0;
                double CLJGZ = 0;

                HSJGZ = txtHSJGS.Value - XLBJDUtils.ModifiedNum;
                CLJGZ = txtCLJGS.Value - XLBJDUtils.ModifiedNum;

                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add("update XLXSCLHQFD set XLXSCLHQFD_HSJGZ=:pHSJGZ,XLXSCLHQFD_CLJGZ=:pCLJGZ");
                sql.Add(" where XLXSCLHQFD_BJCLID=:pBJCLID and XLXSCLHQFD_CLHQDH=:pCLHQDH");
                sql.ParamByName("pHSJGZ").Value = HSJGZ;
                sql.ParamByName("pCLJGZ").Value = CLJGZ;
                sql.ParamByName("pBJCLID").Value = base.PageParam.GetRTrimString("BJCLID");
                sql.ParamByName("pCLHQDH").Value = MaterialQuoteRangeEntity.Transform(sCLHQDH, -1);
                db.ExecSQL(sql);
            }
        }

        private void getGZ(string sCLHQDH)
        {
            // Mirror of getGX: skipped for code "ZZ". Otherwise, the row at Transform(sCLHQDH, 1)
            // gets HSJGS and CLJGS set to this row's Z prices plus ModifiedNum; e.g. HSJGZ 200
            // gives 200 + ModifiedNum. Parameters pHSJGS and pCLJGS carry the values held in the
            // locals named HSJGZ and CLJGZ.
            if (!sCLHQDH.Equals("ZZ"))
            {
                double HSJGZ = 0;
                double CLJGZ = 0;

                HSJGZ = txtHSJGZ.Value + XLBJDUtils.ModifiedNum;
                CLJGZ = txtCLJGZ.Value + XLBJDUtils.ModifiedNum;

                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add("update XLXSCLHQFD set XLXSCLHQFD_HSJGS=:pHSJGS,XLXSCLHQFD_CLJGS=:pCLJGS");
                sql.Add(" where XLXSCLHQFD_BJCLID=:pBJCLID and XLXSCLHQFD_CLHQDH=:pCLHQDH");
                sql.ParamByName("pHSJGS").Value = HSJGZ;
                sql.ParamByName("pCLJGS").Value = CLJGZ;
                sql.ParamByName("pBJCLID").Value = base.PageParam.GetRTrimString("BJCLID");
                sql.ParamByName("pCLHQDH").Value = MaterialQuoteRangeEntity.Transform(sCLHQDH, 1);
                db.ExecSQL(sql);
            }
        }
    }
}

/*
 * Shows one price table detail record read-only. Page_Load disables every editing button on the
 * master card and hides the divTZYZ block, and SetControlState disables five more fields after the
 * base settings are applied. LoadRecord passes the record key to the entity, taking it from page
 * parameters on the first request and from hidden fields on postbacks, then lets the base class
 * load the record. After loading, the shown sequence number is copied into txtOLD_XH so the next
 * postback finds the same record.
 */
using System;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    public class CX_JGBMXInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtXH;
        protected gtLabel GtLabel3;
        protected gtTextBox txtXLXHID;
        protected gtLabel GtLabel7;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel8;
        protected gtTextBox txtST;
        protected gtLabel GtLabel9;
        protected gtTextBox txtDYDJ;
        protected gtLabel GtLabel12;
        protected gtDateTimeTextBox datYXQS;
        protected gtLabel GtLabel19;
        protected gtDateTimeTextBox datYXQZ;
        protected HtmlGenericControl divTZYZ;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtWSCPJJ;
        protected gtLabel GtLabel11;
        protected gtNumTextBox txtCPJJ;
        protected gtLabel GtLabel4;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtJGBID;
        protected HiddenField txtWHRID;
        protected HiddenField txtOLD_XH;

        PriceListItem entity = new PriceListItem();

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        #region 初始化
        protected  void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860009;
            UMName = "线缆销售报价价格表查询";

            CurMaster = Master;
            CurEntity = entity;
         
            PageHeight = 400;
            PageWidth = 500;

            this.Master.EnableInsertBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableSaveBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.divTZYZ.Visible = false;


            InitPage();
        }
        #endregion

        protected override void SetControlState()
        {
            // The base state is applied first, so the lines below override it for these fields.
            base.SetControlState();

            this.txtXH.Enabled = false;
            this.datYXQS.Enabled = false;
            this.datYXQZ.Enabled = false;
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;
       }

        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                // On the first request, the price table id and sequence number come from the URL
                // parameters.
                entity.Param.Add("XLXSJGBMX_JGBID", PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
                entity.Param.Add("OLD_XLXSJGBMX_XH", PageParam.GetRTrimString("XLXSJGBMX_XH"));

            }
            else
            {
                // Postbacks take the key from the hidden fields written on the earlier request.
                entity.Param.Add("XLXSJGBMX_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("OLD_XLXSJGBMX_XH", txtOLD_XH.Value);
            }

          

            base.LoadRecord();

             // This runs after base.LoadRecord, so txtXH already holds the loaded number.
             txtOLD_XH.Value = this.txtXH.Value.ToString().Trim();
        }

        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

           

            return true;
        }
       
              
        /// <summary>
        /// Splits a size string on ×, * and + and converts the piece at pos. Example: "3×2.5+1×1.5"
        /// with pos 1 gives "2.5", then 2.5. Any exception, such as pos 4 past the last piece or a
        /// null string, returns 0.
        /// </summary>
        private double GetNum(string sXLGGID, int pos)
        {
            try
            {
                return CMISproConvert.StrToFloat( sXLGGID.Split('×', '*', '+')[pos].ToString(), 0);

            }
            catch
            {
                return 0;
            }
        }
    }
}

/*
 * Runs a small dialog in which the user picks a cable model and then a voltage grade, both drawn
 * from one price list, and hands the choices back to the page that opened it. The price-list id
 * and the client IDs of the opener's target controls all arrive as page parameters. On first load
 * the model list is filled from the price-list detail rows. Each model change refills the voltage
 * list with the grades found for that model in the same price list. Confirming writes both choices
 * and a "Y" flag into the opener and closes the dialog; cancelling closes it and writes nothing.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;

using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;

using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    public partial class XLJGB_PLSZXHInfo : SingleCardBase
    {
        private PriceListRuleManager entity = new PriceListRuleManager();

        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860001;
            UMName = "线缆销售报价价格表";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 300;
            PageWidth = 420;

            /*下面是常规操作*/
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // InitPage runs on every request, but the model list is filled only on first load, so
            // postbacks keep the loaded items and the current choice.
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            DialogOperationScript tDialogBox = new DialogOperationScript(Page);
            tDialogBox.SetOwnerControlValue(PageParam.GetRTrimString("XLXHIDClientID"), cbxXLXHID.SelectedValue.Trim());
            tDialogBox.SetOwnerControlValue(PageParam.GetRTrimString("DYDJIDClientID"), cbxDYDJID.SelectedValue.Trim());
            // Marks the choice as confirmed in the opener; the cancel path never sets this value.
            tDialogBox.SetOwnerControlValue(PageParam.GetRTrimString("QRZTClientID"), "Y");

            tDialogBox.CloseSelf();
            tDialogBox.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        private void InitControl()
        {
            string JGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Both columns hold the model id, so each item shows and submits the same text. The
            // distinct keyword keeps one entry per model even when the price list has many rows
            // for it.
            tSql.Add("select distinct XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLXHID from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID  order by XLXHID");
            tSql.ParamByName("pJGBID").Value = JGBID;
            DataSet DS = db.OpenDataSet(tSql);
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                cbxXLXHID.Items.Add(new ListItem(DS.Tables[0].Rows[i]["XLXHID"].ToString().Trim(), DS.Tables[0].Rows[i]["XLXSJGBMX_XLXHID"].ToString().Trim()));
            }
            cbxXLXHID.ShowValue = false;
        }

        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first drops the grades of the previously chosen model. If nothing matches
            // the model and price list, the list stays empty.
            cbxDYDJID.ClearItems();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            DataSet DS = DB.OpenDataSet("select distinct XLDYDJB_DYDJID from XLDYDJB where XLDYDJB_DYDJID in (select XLXSJGBMX_DYDJID from XLXSJGBMX where "
                + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", cbxXLXHID.SelectedValue.Trim()) + " and "
                + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", PageParam.GetRTrimString("XLXSJGBMX_JGBID")) + ") order by XLDYDJB_DYDJID");
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                cbxDYDJID.Items.Add(new ListItem(DS.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim(), DS.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim()));
            }
        }
    }
}

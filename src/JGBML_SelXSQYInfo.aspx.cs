/*
 * Dialog for choosing which sales regions one price-list row applies to. On the first load it
 * fills a checked drop-down with sales regions whose XSQY_TYBZ is not "Y". It then preselects the
 * value stored in XLXSJGB_XSQYIDS for the row given by the page parameters JGBID and MXBH.
 * Confirming writes the selection back, signals the cache that XLXSJGB changed, and closes the
 * dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
namespace BraraRia.CableSalesQuote
{
    public class JGBML_SelXSQYInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table tbl1;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected gtLabel lblSYQY;
        protected gtCheckedDropDownList cbxSYQY;
        protected System.Web.UI.WebControls.HiddenField txtCLMC;

        /// <summary>
        /// Handed to the base page as CurEntity.
        /// </summary>
        private PriceListSelector entity = new PriceListSelector();

        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)Page.Master; }
        }

        /// <summary>
        /// The toolbar is fully disabled. The two first-load blocks size the drop-down and then
        /// load its items and the stored selection.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860018;
            UMName = "适用区域";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            InitPage();
            if (!IsPostBack)
            {
                // The width leaves room for the label and margins: 420 - 65 - 55 = 300 pixels with
                // the current PageWidth.
                cbxSYQY.Width = Unit.Pixel(PageWidth - 65 - 55);
            }
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        private void InitControl()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();

            SQL.Add("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where ISNULL(XSQY_TYBZ,'N')<>'Y' order by XSQY_XSQYID");
            DataSet ds = DB.OpenDataSet(SQL);

            //绑定适用区域下拉框
            cbxSYQY.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string mXSQYID = ds.Tables[0].Rows[i]["XSQY_XSQYID"].ToString().Trim();
                string mXSQY = ds.Tables[0].Rows[i]["XSQY_XSQYMC"].ToString().Trim();
                // The item text shows "ID|name", and the value is the region ID alone, which is
                // what gets stored.
                cbxSYQY.Items.Add(new System.Web.UI.WebControls.ListItem(mXSQYID + "|" + mXSQY + "", mXSQYID));
            }

            SQL.Clear();
            ds.Clear();
            SQL.Add("select XLXSJGB_XSQYIDS from XLXSJGB where XLXSJGB_JGBID= :pJGBID  and XLXSJGB_MXBH= :pMXBH");
            SQL.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            ds = DB.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The stored column value is assigned as the selected value, so whatever was saved
                // by btnQR_Click is restored as-is.
                cbxSYQY.SelectedValue = ds.Tables[0].Rows[0]["XLXSJGB_XSQYIDS"].ToString().Trim();
            }
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            // The stored selection may be at most 250 characters. A longer selection is not saved,
            // and a message asks the user to adjust it.
            if (cbxSYQY.SelectedValue.Trim().Length <= 250)
            {
                try
                {
                    DB.BeginTrans();
                    //保存到数据数据库
                    SQL.Clear();
                    SQL.Add("update XLXSJGB set XLXSJGB_XSQYIDS= :pXSQYIDS ");
                    SQL.Add("  where XLXSJGB_JGBID= :pJGBID ");
                    SQL.Add("  and XLXSJGB_MXBH= :pMXBH ");
                    SQL.ParamByName("pXSQYIDS").Value = cbxSYQY.SelectedValue.Trim();
                    SQL.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                    SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    DB.ExecSQL(SQL);

                    DB.CommitTrans();

                    //实时刷新缓存
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    ShowMessage("调整成功！");

                }
                catch (Exception eee)
                {
                    // The full exception text is appended to the message, and the transaction is
                    // rolled back.
                    ShowMessage("选择适用区域出错，请联系系统管理员！错误原因：" + eee);
                    DB.RollbackTrans();
                }
            }
            else
                if (cbxSYQY.SelectedValue.Trim().Length > 250)
                {
                    ShowMessage("选择的适用区域过多，请调整！");
                }
            // The dialog closes in every case, including after a rejected selection or a failed
            // save.
            DialogOperationScript CScript = new DialogOperationScript(this);
            CScript.CloseSelf();
            CScript.Execute();
        }

        /// <summary>
        /// Closes without saving.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

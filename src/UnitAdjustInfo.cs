/*
 * Dialog card page with two modes, chosen by whether PageParam contains FromJGBMX. In unit mode it
 * shows a scope list and a unit list. On confirm it updates XLXSJGBMX_JLDW either for every detail
 * row of the JGBID or for the rows listed in XHs. Otherwise it shows an adjust price and a list
 * price taken from the TJ and LJ parameters, and on confirm it calls XLBJDUtils.CopyJGBID3 to
 * build a new price table and reports its ID. Confirm and cancel both close the window themselves,
 * since every master toolbar button is turned off.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.NotEntity;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 输入价格目录运价计重系数
    /// </summary>
    public class UnitAdjustInfo : SingleCardBase
    {
        protected System.Web.UI.WebControls.Table MainTable;
        protected BraraRia.N_CONTROL.gtToolButton btnConfirm;
        protected BraraRia.N_CONTROL.gtToolButton btnCancel;
        protected System.Web.UI.HtmlControls.HtmlTableRow AdjustPriceRow;
        protected BraraRia.N_CONTROL.gtLabel lblAdjustPrice;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustPrice;
        protected BraraRia.N_CONTROL.gtLabel lblListPrice;
        protected BraraRia.N_CONTROL.gtNumTextBox ListPrice;
        protected System.Web.UI.HtmlControls.HtmlTableRow UnitRow1;
        protected BraraRia.N_CONTROL.gtLabel lblScope;
        protected BraraRia.N_CONTROL.gtComboBox cbxAdjustScope;
        protected System.Web.UI.HtmlControls.HtmlTableRow UnitRow3;
        protected System.Web.UI.HtmlControls.HtmlTableRow UnitRow2;
        protected BraraRia.N_CONTROL.gtLabel lblUnit;
        protected BraraRia.N_CONTROL.gtComboBox cbxUnit;

        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleCard)this.Page.Master;
            }
        }

        private UnitAdjustEntity entity = new UnitAdjustEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860018;
            UMName = "线缆销售报价价格目录";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn =false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn =false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            InitPage();

            // Controls are filled only on the first request, so the user's choices survive
            // postbacks.
            if (!IsPostBack)
            {
                InitControl();
            }

        }

        private void InitControl()
        {
            // Both boxes use the shared price precision, set before their values are assigned.
            AdjustPrice.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            ListPrice.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            AdjustPrice.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("TJ"));
            ListPrice.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("LJ"));

            // Unit rows stay hidden unless the page is opened in unit mode.
            UnitRow1.Visible = false;
            UnitRow2.Visible = false;
            UnitRow3.Visible = false;

            if (PageParam.ContainsKey("FromJGBMX"))
            {
                this.Title = "调整计量单位";
                cbxAdjustScope.ClearItems();

                // The scope list always gets exactly one item: PLSZAll "N" gives checked records
                // (value "N"), and any other value gives the whole document (value "Y").
                if (PageParam.GetRTrimString("PLSZAll").Equals("N"))
                    cbxAdjustScope.Items.Add(new System.Web.UI.WebControls.ListItem("勾选记录", "N"));
                else
                    cbxAdjustScope.Items.Add(new System.Web.UI.WebControls.ListItem("整单记录", "Y"));
                if (cbxAdjustScope.ItemsCount == 1)
                    cbxAdjustScope.SelectedIndex = 0;

                cbxUnit.ClearItems();
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("米", "米"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("千米", "千米"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("M", "M"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("Km", "Km"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("Kg", "Kg"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("千克", "千克"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("公斤", "公斤"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("吨", "吨"));
                cbxUnit.Items.Add(new System.Web.UI.WebControls.ListItem("T", "T"));
                // The first unit (米) is selected by default.
                cbxUnit.SelectedIndex = 0;

                UnitRow1.Visible = true;
                UnitRow2.Visible = true;
                UnitRow3.Visible = true;

                // In unit mode the adjust-price row is hidden; the list-price row keeps its
                // original visibility.
                AdjustPriceRow.Visible = false;
            }
        }

        /// <summary>
        /// Maps the entity to table XLXSBJD on the DBERP database, with no workflow, attachments or
        /// maintainer fields.
        /// </summary>
        [TableMap(
            DB = "DBERP",
            DbTableName = "XLXSBJD",
            Umid = 100860000,
            IsWorkFlow = false,
            IsAttach = false,
            UseWhr = false)
        ]
        public class UnitAdjustEntity : EntityManager
        {
            public UnitAdjustEntity()
            {

            }
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            if (PageParam.ContainsKey("FromJGBMX"))
            {
                if (cbxUnit.SelectedValue.Trim().Equals(""))
                {
                    this.ShowMessage("计量单位不允许为空！");
                }
                else
                {
                    string sJGBID = PageParam.GetRTrimString("JGBID");
                    string sXHs = PageParam.GetRTrimString("XHs");

                    TDatabase OdbERP = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder SQL = new SqlBuilder(OdbERP);

                    SQL.Clear();
                    // Scope "Y" updates every detail row of the price table. Scope "N" also limits
                    // the update to the XLXSJGBMX_XH values in XHs, through a where clause built
                    // by GetWhereEqual rather than a bind parameter.
                    if (cbxAdjustScope.SelectedValue.Equals("Y"))
                    {
                        SQL.Add("update XLXSJGBMX set XLXSJGBMX_JLDW=:pJLDW ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID ");

                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("pJLDW").Value = cbxUnit.SelectedValue.Trim();
                    }
                    else
                    {
                        SQL.Add("update XLXSJGBMX set XLXSJGBMX_JLDW=:pJLDW ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID ");
                        SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XH", sXHs));

                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("pJLDW").Value = cbxUnit.SelectedValue.Trim();
                    }

                    OdbERP.ExecSQL(SQL);

                    // Only the unit column changes; the message tells the user that prices are not
                    // recalculated here.
                    this.ShowMessage("调整成功，若要重新计算价格，请手动同步价格表！");
                    CloseWindow();
                }
            }
            else
            {
                // Arguments are the adjust price, the list price, the source JGBID, option BJU002
                // of module 100860001, an empty string and option XLJGU007 of module 102579000.
                CopyJGBID3Data Rtn = XLBJDUtils.CopyJGBID3(AdjustPrice.Value, ListPrice.Value, PageParam.GetRTrimString("JGBID"),
                    GetOption(100860001, "BJU002"), "", GetOption(102579000, "XLJGU007"));
                if (Rtn.Success)
                {
                    // A successful copy can still carry a message, which is appended after the new
                    // ID.
                    if (string.IsNullOrEmpty(Rtn.ErrorMessage))
                        this.ShowMessage("一键复制完成，已生成新价格目录【" + Rtn.NewJGBID + "】");
                    else
                        this.ShowMessage("一键复制完成，已生成新价格目录【" + Rtn.NewJGBID + "】" + Rtn.ErrorMessage);

                    CloseWindow();
                }
                else
                {
                    // On failure the window stays open so the user can change the prices and try
                    // again.
                    this.ShowMessage("一键复制失败：" + Rtn.ErrorMessage);
                }
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything.
            CloseWindow();
        }
    }
}

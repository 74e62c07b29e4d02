/*
 * A dialog page where the user picks a material and enters a usage ratio, then hands both values
 * back to the page that opened it. On first load it turns off every toolbar button of the master
 * page, initializes the base page, fills the material dropdown from the database and sets the
 * ratio to 1. On confirm it checks that a material is chosen and that the ratio lies in (0, 1]. It
 * then writes both values into controls on the owner page, clicks the owner button named by the
 * RefreshCtrlID parameter, and closes itself.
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
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialRatioSettingPage : SingleCardBase
    {
        /// <summary>
        /// Hides the base Master property so callers get the master typed as MasterSingleCard; the
        /// cast throws if the page uses a different master.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        MaterialListSettings entity = new MaterialListSettings();
        protected void Page_Load(object sender, EventArgs e)
        {
            base.UMID = 100860002;
            this.UMName = "设置材料用量比例";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 400;
            this.PageWidth = 500;

            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            base.InitPage();
            if (!Page.IsPostBack)
            {
                //初始化控件
                this.InitControl();


                // The default of 1 is set only on the first request, so a value the user has typed
                // survives postbacks.
                txtCLJGBL.Value = 1;
            }
 
        }
        /// <summary>
        /// 初始化材料名称下拉框
        /// </summary>
        private void InitControl()
        {
            //材料名称下拉框
            if (!PageParam.GetRTrimString("JGCZBID").Equals(""))
            {
                // The dropdown is filled only when the JGCZBID page parameter is non-empty, and it
                // is emptied first so its items are not added twice.
                this.MaterialNameDropDown.ClearItems();
                TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DB);
                SQL.Clear();
                // The ID is the second and third characters of the list column, so a value of
                // "A12" gives the ID "12".
                SQL.Add("select SUBSTRING(XLJGCZBLM_CLQDL,2,2) as ID,XLJGCZBLM_CLQDL,XLXSBJCL_BJCLID, "); //取材料清单列两位
                // The name falls back to XLJGCZBLM_CZBLMMC when the row has no linked material ID
                // (null or blank).
                SQL.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then XLJGCZBLM_CZBLMMC else XLXSBJCL_BJCLMC end as CLMC ");//取材料名称
                SQL.Add(" from XLJGCZBLM left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID ");
                SQL.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID =:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                SQL.Add(" order by XLJGCZBLM_CLQDL");
                SQL.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");


                DataSet QueryDataSet = DB.OpenDataSet(SQL);
                for (int i = 0; i < QueryDataSet.Tables[0].Rows.Count; i++)
                {
                    // Each item is shown as "list column:material ID|name", for example
                    // "A12:M01|Copper". Its value is the two-character ID, which the confirm
                    // handler passes back.
                    this.MaterialNameDropDown.Items.Add(new ListItem(QueryDataSet.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim() + ":" + QueryDataSet.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim()
                        + "|" + QueryDataSet.Tables[0].Rows[i]["CLMC"].ToString().Trim(), QueryDataSet.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
                this.MaterialNameDropDown.ShowValue = false;
            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {

            // The checks run in order, so only the first failure is shown. For example, 0.5
            // passes, while 0 and 1.2 are rejected.
            if (this.MaterialNameDropDown.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("材料名称不允许为空！");
            }
            else if (this.txtCLJGBL.Value <= 0)
            {
                ShowMessage("材料用量比例不允许小于等于0！");
            }
            else if (this.txtCLJGBL.Value > 1)
            {
                ShowMessage("材料用量比例不允许大于1！");
            }
            else
            {
                DialogOperationScript script = new DialogOperationScript(this);
                // The owner page's controls are addressed by their rendered client IDs, so these
                // strings must match the IDs on that page.
                script.SetOwnerControlValue("ctl00_CPHForm_txtCLMXList", this.MaterialNameDropDown.SelectedValue.Trim());
                script.SetOwnerControlValue("ctl00_CPHForm_txtCLJGBL", txtCLJGBL.Value.ToString());
                script.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
                script.CloseSelf();
                script.Execute();

            }


        }
        /// <summary>
        /// 取消
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }
    }
}

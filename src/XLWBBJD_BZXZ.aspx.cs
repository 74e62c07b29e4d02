/*
 * Shows a small dialog where the user picks a cable standard from a combo box. The combo box lists
 * XLBZ rows whose DZSC flag is 'N' or null, ordered by XLBZ_PX and then ID. On OK, the chosen ID
 * is written into the owner page control named by the txtMRBZID parameter, and the dialog closes.
 */
using System;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Maps the page to XLXSBJDMX for the base class. The class adds no members.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false)]
    public class XLWBBJD_BZXZEntity : EntityManager
    { }

    public class CableStandardPicker : SingleCardBase
    {
        protected Table MainTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected HtmlTableRow FirstRow;
        protected HtmlTableRow SecondRow;
        protected gtLabel StandardLabel;
        protected gtComboBox StandardComboBox;

        XLWBBJD_BZXZEntity entity = new XLWBBJD_BZXZEntity();

        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";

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

            // The combo box is filled only on the first request, so postbacks such as the OK click
            // do not reload the list.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        private void InitControl()
        {
            TComboBox.SetComboBox("DBERP", StandardComboBox, @" select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as Name from XLBZ where 1=1 and isnull(XLBZ_DZSC,'N')='N' order by XLBZ_PX,ID ", true);

        }

        /// <summary>
        /// A blank selection shows a message and keeps the dialog open. Nothing is sent to the
        /// owner page until a value is chosen.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (StandardComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("线缆标准--不允许为空！");
                return;
            }
            else
            {
                DialogOperationScript ops = new DialogOperationScript(this);
                ops.SetOwnerControlValue(PageParam.GetRTrimString("txtMRBZID"), StandardComboBox.SelectedValue.Trim());

                ops.CloseSelf();
                ops.Execute();
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}

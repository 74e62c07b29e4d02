/*
 * Sets up a small card dialog for the base page class with every toolbar button turned off. On
 * first load it fills the material name label from the BJCL page parameter.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    public class CLWL_NEWInfo : SingleCardBase
    {
        protected Table MaterialTable;
        protected gtToolButton SaveButton;
        protected gtLabel MaterialNameLabel;
        protected gtTextBox NewMaterialNameBox;

        private CLWL_NEW entity = new CLWL_NEW();
        protected void Page_Load(object sender, EventArgs e)
        {
            // These base members are assigned before InitPage so that the base setup sees this
            // module id, master, entity and size.
            UMID = 100860013;
            UMName = "线缆销售报价材料物料";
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
                this.InitControls();
            }
        }
        
        private void InitControls()
        {
            // BJCL is trimmed on both sides before the suffix is added, so a BJCL of " A" shows
            // "A材料名称：".
            MaterialNameLabel.Text = PageParam.GetRTrimString("BJCL").Trim() + "材料名称：";
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
        }

        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)Page.Master;
            }
        }
    }
}

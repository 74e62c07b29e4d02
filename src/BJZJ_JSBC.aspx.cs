/*
 * Backs a small dialog that edits the freight formula text of the XLXSBJYFJZQJ rows matching one
 * YFJZQH. The caller passes YFJSFS, YFJZQH, an optional starting formula in YFJSGS and
 * btnRefreshCID as page parameters. YFJSFS decides which token links are shown and which column
 * the formula is written to. The link buttons append Chinese tokens to the text box. btnOK_Click
 * checks length and syntax, writes the text, then clicks the caller's refresh button and closes
 * the dialog. Every standard master toolbar button is switched off, so only the page's own buttons
 * act.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public class FreightFormulaInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnConfirm;
        protected gtToolButton btnCancel;
        protected gtLabel GtLabel24;
        protected LinkButton LinkYJ;
        protected LinkButton LinkYJU;
        protected LinkButton LinkYL;
        protected LinkButton LinkYZ;
        protected gtLabel lblYFJSGS;
        protected gtTextBox txtYFJSGS;
        protected gtLabel GtLabel2;
        protected gtLabel GtLabel1;

        private WeightZoneView entity = new WeightZoneView();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
            CurMaster = Master;
            CurEntity = entity; 
            Master.EnableAttachBtn = false;
            PageWidth = 420;
            PageHeight = 180;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            // Method "1" shows only the 运价 link; any other value, an empty one included, shows 运距
            // and 运率 instead. LinkYZ is not toggled here, so 运重 stays available in both modes.
            if (PageParam.GetRTrimString("YFJSFS").Equals("1"))
            {
                LinkYJ.Visible = true;
                LinkYJU.Visible = false;
                LinkYL.Visible = false;
            }
            else
            {
                LinkYJ.Visible = false;
                LinkYJU.Visible = true;
                LinkYL.Visible = true;
            }
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected void LinkYJ_Click(Object sender, EventArgs e)
        {
            // Each click appends its token to the end of the current text. Operators and numbers
            // are typed by the user.
            txtYFJSGS.Text = txtYFJSGS.Text + "运价";
        }
        protected void LinkYJU_Click(Object sender, EventArgs e)
        {
            txtYFJSGS.Text = txtYFJSGS.Text + "运距";
        }
        protected void LinkYL_Click(Object sender, EventArgs e)
        {
            txtYFJSGS.Text = txtYFJSGS.Text + "运率";
        }

        protected void LinkYZ_Click(Object sender, EventArgs e)
        {
            txtYFJSGS.Text = txtYFJSGS.Text + "运重";
        }

        protected void btnOK_Click(Object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            string YFJZQH = PageParam.GetRTrimString("YFJZQH");
            // An empty formula skips validation and is still saved, so the column is set to an
            // empty string.
            if(!txtYFJSGS.Text.Trim().Equals(""))
            {
                // The trimmed text is compared with its cut-down form. If cutting to 60 changes
                // the text, the formula is too long and nothing is saved.
                string temp = XLBJDUtils.SubStringFunc(txtYFJSGS.Text.Trim(), 60);
                if(!temp.Equals(txtYFJSGS.Text.Trim()))
                {
                    ShowMessage("公式超长！");
                    return; 
                }
                gtExpression exp = new gtExpression();
                // Spaces are removed and each token becomes a fixed number so the expression
                // evaluator can parse the text. For example, "运价 × 运重" becomes "7.1*9.4", which
                // evaluates to 66.74. This replaced copy is used only for the check; the text
                // box's original wording is what gets saved.
                temp = temp.Replace(" ","").Replace("运价", "7.1").Replace("运重", "9.4")
                    .Replace("运率","7.1").Replace("运距","9.4").Replace("×", "*");
                try 
                {
                    // The rounded result is discarded; only whether Evaluate throws matters. Any
                    // exception, whatever its cause, is reported as a syntax error and stops the
                    // save.
                    double d1 = NumberUtils.RoundX(exp.Evaluate(temp), 4);  
                }
                catch
                {
                    ShowMessage("公式存在语法错误！"); 
                    return;
                }
            }
            // Method "1" writes XLXSBJYFJZQJ_YFJSGS and every other method writes
            // XLXSBJYFJZQJ_YFJSGS3. Both updates hit all rows whose XLXSBJYFJZQJ_YFJZQH equals the
            // passed YFJZQH.
            if (PageParam.GetRTrimString("YFJSFS").Equals("1"))
            {
                SQL.Clear();
                SQL.Add(" UPDATE XLXSBJYFJZQJ SET XLXSBJYFJZQJ_YFJSGS = :pXLXSBJYFJZQJ_YFJSGS ");
                SQL.Add("where XLXSBJYFJZQJ_YFJZQH = :pXLXSBJYFJZQJ_YFJZQH ");
                SQL.ParamByName("pXLXSBJYFJZQJ_YFJSGS").Value = txtYFJSGS.Text.Trim();
                SQL.ParamByName("pXLXSBJYFJZQJ_YFJZQH").Value = YFJZQH;
                dberp.ExecSQL(SQL);
            }
            else
            {
                SQL.Clear();
                SQL.Add(" UPDATE XLXSBJYFJZQJ SET XLXSBJYFJZQJ_YFJSGS3 = :pXLXSBJYFJZQJ_YFJSGS3 ");
                SQL.Add("where XLXSBJYFJZQJ_YFJZQH = :pXLXSBJYFJZQJ_YFJZQH ");
                SQL.ParamByName("pXLXSBJYFJZQJ_YFJSGS3").Value = txtYFJSGS.Text.Trim();
                SQL.ParamByName("pXLXSBJYFJZQJ_YFJZQH").Value = YFJZQH;
                dberp.ExecSQL(SQL);
            }
            // The script first clicks the owner's button whose client ID came in btnRefreshCID and
            // then closes this dialog; Execute emits both steps together.
            DialogOperationScript script = new DialogOperationScript(this);
            script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            script.CloseSelf();
            script.Execute();
        }

        protected void btnQX_Click(Object sender, EventArgs e)
        {
            // Closes the dialog without writing anything.
            CloseWindow();
        }

        private void InitControl()
        {
            // If no starting formula was passed, the text box is left untouched.
            if (!PageParam.GetRTrimString("YFJSGS").Equals(""))
            {
                txtYFJSGS.Text = PageParam.GetRTrimString("YFJSGS");
            }
        }

        /// <summary>
        /// Casts the hosting master page; the cast throws if this page runs under a master of
        /// another type.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }
    }
}

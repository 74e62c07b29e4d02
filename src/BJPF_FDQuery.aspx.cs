/*
 * Sets up a query page over CableReelFeeQuery. Each request hands the page's id, caption, master
 * page, query table and entity to the SingleQueryBase base and then calls InitPage. Only the first
 * request fills the insulation-form combo and the voltage-grade dropdown from DBERP. Two handlers
 * keep the model text box and its exact-match check box in step, so exact match is forced on
 * whenever two or more comma-separated models are listed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价单盘费查询
    /// </summary>
    public partial class BJPF_FDQuery : SingleQueryBase
    {
        private CableReelFeeQuery queryentity = new CableReelFeeQuery();
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            // These are set on every request, postbacks included, and before InitPage, so they are
            // in place when it runs.
            this.UMID = 100860080;
            UMName = "线缆销售报价单盘费";
            this.CurMaster = this.Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;

            // Lists are built only on the first request, so a postback does not clear the items or
            // the user's choices.
            if (!IsPostBack)
            {
                InitControl();
            }
            this.InitPage();
        }

        private void InitControl()
        {
            //绝缘形式 影响盘费计算的形式
            TComboBox.SetComboBox("DBERP", TypeComboBox, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);

            //电压等级
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            // Rows whose TYBZ is 'Y' are skipped, and a null TYBZ counts as 'N'. The grade id is
            // used as both the shown text and the value.
            sql.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH,ID ");
            DataSet dsDYDJ = db.OpenDataSet(sql);
            GradeDropDown.Items.Clear();
            for (int i = 0; i < dsDYDJ.Tables[0].Rows.Count; i++)
            {
                string value = dsDYDJ.Tables[0].Rows[i]["ID"].ToString().Trim();
                string text = dsDYDJ.Tables[0].Rows[i]["Name"].ToString().Trim();
                GradeDropDown.Items.Add(new ListItem(text, value));
            }
        }

        //绝缘型号
        protected void txtXLXHID_OnTextChanged(object Sender, EventArgs e)
        {
            if (!this.ModelTextBox.Text.Trim().Equals(""))
            {
                //小写逗号
                string s = ModelTextBox.Text.Trim();
                // Only the ASCII comma splits entries, and empty pieces are dropped. "A,B" gives 2
                // and turns exact match on, while "A," or "A,," gives 1 and leaves the box as it
                // is.
                string[] szArry = s.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (!(szArry.Length < 2))
                {
                    if (!ModelCheckBox.Checked)
                    {
                        ModelCheckBox.Checked = true;
                    }
                }

            }
        }

        //精确匹配
        protected void chkXLXHIDJQPP_OnCheckedChanged(object Sender, EventArgs e)
        {
            //小写逗号
            string s = ModelTextBox.Text.Trim();
            string[] szArry = s.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // This re-runs the text check when two or more models are listed, and that check
            // turns the box back on, so unchecking is kept only with fewer than two models.
            if (szArry.Length >= 2)
            {
                txtXLXHID_OnTextChanged(null, null);
            }

        }



    }
}

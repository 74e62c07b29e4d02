/*
 * A query page for sales-quote feedback that supplies its filter controls to the SingleQueryBase
 * framework. Page_Load first hands the base class its identity (UMID, UMName), the master page,
 * the filter table and the query entity, and only then calls InitPage. The filter lists are filled
 * by InitControl on the first request only. Three lists are fixed, and four are read from the
 * DBERP database. The list from XLXSBJFL can be narrowed by the BJU012 option.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL.Converter;
using BraraRia.N_WORKFLOW.Client;
using BraraRia.N_MISPRO.Utility;


namespace BraraRia.CableSalesQuote
{
    public class QuoteFeedbackQuery : global::BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxCXFW;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel11;
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList cbxBJFL;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtTextBox txtBJDID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtDateTimeTextBox datBJRQS;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtDateTimeTextBox datBJRQZ;
        protected global::BraraRia.N_CONTROL.gtLabel lblXSBM;
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList cbxBMID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList cbxTXY;
        protected global::BraraRia.N_CONTROL.gtLabel lblXSQYID;
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList cxbXSQY;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected global::BraraRia.N_CONTROL.gtTextBox txtKH;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXM;
        protected global::System.Web.UI.WebControls.TableCell TableCell6;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkSFZB;
        protected global::System.Web.UI.WebControls.TableCell TableCell7;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkSFQDHT;
        protected global::System.Web.UI.WebControls.TableCell TableCell8;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkSFXDD;
        protected global::System.Web.UI.WebControls.TableCell TableCell9;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkSFFH;
        protected global::System.Web.UI.WebControls.TableCell TableCell10;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkYHK;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxPXFS;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxHZFS;

        /// <summary>
        /// 页面事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments must come before base.InitPage, because InitPage works from
            // CurMaster, CurQueryTable and CurQueryEntity.
            this.UMID = 100860134;
            this.UMName = "线缆销售报价反馈统计";
            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = this.queryentity;
            // The lists are filled once, on the first request, so a postback does not rebuild them
            // or throw away the user's choices.
            if (!IsPostBack)
            {
                InitControl();
            }
            base.InitPage();
        }

        /// <summary>
        /// Fills the filter combo boxes. Each one is cleared first, so calling this again does not
        /// add duplicate items. The four database lists read Tables[0] of each result, so every
        /// query is expected to return a table, even if it has no rows.
        /// </summary>
        private void InitControl()
        {
            cbxCXFW.ClearItems();
            // The fixed codes WQR, YQR and ALL are the values submitted, while the Chinese text is
            // only shown to the user.
            cbxCXFW.Items.Add(new ListItem("未反馈报价单","WQR"));
            cbxCXFW.Items.Add(new ListItem("已反馈报价单","YQR"));
            cbxCXFW.Items.Add(new ListItem("全部","ALL"));
            cbxCXFW.ShowValue = false;

            cbxHZFS.ClearItems();
            // The blank first entry lets the user choose no grouping at all.
            cbxHZFS.Items.Add(new ListItem("",""));
            cbxHZFS.Items.Add(new ListItem("客户","KH"));
            cbxHZFS.ShowValue = false;

            cbxPXFS.ClearItems();
            // For each sort option the value equals the displayed text, so any code that reads the
            // selected value receives the label text itself.
            cbxPXFS.Items.Add(new ListItem("报价单号倒序↓", "报价单号倒序↓"));
            cbxPXFS.Items.Add(new ListItem("报价单号正序↑", "报价单号正序↑"));
            cbxPXFS.Items.Add(new ListItem("报价日期倒序↓", "报价日期倒序↓"));
            cbxPXFS.Items.Add(new ListItem("报价日期正序↑", "报价日期正序↑"));
            
            // One database handle and one SqlBuilder serve all four lookups. Clear resets the SQL
            // text before each new statement.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tmpSQL = new SqlBuilder(dberp);
            tmpSQL.Clear();
            tmpSQL.Add("select XSY_TXY,XSY_ZJM from XSY where 1=1 order by XSY_ZJM");
            DataSet objDataSet = dberp.OpenDataSet(tmpSQL);
            cbxTXY.ClearItems();
            if (objDataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                {
                    string sTXY = objDataSet.Tables[0].Rows[i][0].ToString().Trim();
                    string sZJM = objDataSet.Tables[0].Rows[i][1].ToString().Trim();
                    // When the stored XSY_ZJM is blank, ConvertZJM builds it from XSY_TXY. Each
                    // item shows as "ZJM|TXY" and submits TXY. For example, a row with TXY "ABC"
                    // and ZJM "K1" shows "K1|ABC" and submits "ABC".
                    if (sZJM.Equals("")) sZJM = CMISproConvert.ConvertZJM(sTXY).Trim();
                    cbxTXY.Items.Add(new ListItem(sZJM+"|"+sTXY, sTXY));
                }
            }

            tmpSQL.Clear();
            tmpSQL.Add("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 order by XSQY_XSQYID ");
            DataSet objDataSet1 = dberp.OpenDataSet(tmpSQL);
            cxbXSQY.ClearItems();

            for (int i = 0; i < objDataSet1.Tables[0].Rows.Count; i++)
            {
                // The sales-region list shows XSQY_XSQYMC and submits XSQY_XSQYID, ordered by ID.
                cxbXSQY.Items.Add(new ListItem(objDataSet1.Tables[0].Rows[i]["XSQY_XSQYMC"].ToString().Trim(), objDataSet1.Tables[0].Rows[i]["XSQY_XSQYID"].ToString().Trim()));
            }

            tmpSQL.Clear();
            tmpSQL.Add("select BM_BMID,BM_MC from BM where 1=1 order by BM_BMID ");
            DataSet objDataSet2 = dberp.OpenDataSet(tmpSQL);
            cbxBMID.ClearItems();

            for (int i = 0; i < objDataSet2.Tables[0].Rows.Count; i++)
            {
                // The department list shows BM_MC and submits BM_BMID, ordered by ID.
                cbxBMID.Items.Add(new ListItem(objDataSet2.Tables[0].Rows[i]["BM_MC"].ToString().Trim(), objDataSet2.Tables[0].Rows[i]["BM_BMID"].ToString().Trim()));
            }

            tmpSQL.Clear();
            // isnull maps a null XLXSBJFL_TYBZ to a space, so null rows take the else branch. Only
            // rows whose flag is 'Y' get the "(停用)" suffix on their trimmed name.
            tmpSQL.Add(" select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL where 1 = 1 ");
            if (!String.IsNullOrEmpty(GetOption("BJU012").Trim()))
            {
                // When option BJU012 is set, only categories matching it through GetWhereEqual are
                // listed, plus rows with an empty ID. The parenthesis opened here is closed on the
                // next line, so the OR does not escape the filter.
                tmpSQL.Add(" and (" + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012").Trim()));
                tmpSQL.Add("      or isnull(XLXSBJFL_BJFLID, ' ') = ' ')");
            }
            // Categories are ordered by XLXSBJFL_XSXH, with the ID breaking ties.
            tmpSQL.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
            DataSet objDataSet3 = dberp.OpenDataSet(tmpSQL);
            cbxBJFL.ClearItems();

            for (int i = 0; i < objDataSet3.Tables[0].Rows.Count; i++)
            {
                cbxBJFL.Items.Add(new ListItem(objDataSet3.Tables[0].Rows[i]["Name"].ToString().Trim(), objDataSet3.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim()));
            }

        }

        /// <summary>
        /// Gives typed access to the master page; the cast fails if the page uses a different
        /// master type.
        /// </summary>
        public new MasterSingleQuery Master { get { return (MasterSingleQuery)base.Master; } }

        /// <summary>
        /// Created with the page and handed to the base through CurQueryEntity in Page_Load.
        /// </summary>
        private SalesQuoteFeedbackQueryEntity queryentity = new SalesQuoteFeedbackQueryEntity();
    }
}

/*
 * Backs a query page where the user picks which other quotes in XLXSBJD to compare with the
 * current one. The current quote's id, customer code and XM value arrive as the page parameters
 * BJDID, KH and XM. On the first request InitControl fills the multi-select cbxBJDHS with the
 * quotes already recorded in XLXSBJDBDMX for this quote plus up to ten further candidates.
 * datBJRQ_Change rebuilds the same list when the date bounds change. Before the query runs,
 * QueryLogicValid refuses any selection that leaves out a quote already recorded as compared.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价比定 XLBJD_BDBJ
    /// </summary>
    public class XLBJD_BDBJQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtTextBox txtKH;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtTextBox txtXM;
        protected BraraRia.N_CONTROL.gtLabel GtLabel19;
        protected BraraRia.N_CONTROL.gtDateTimeTextBox datBJRQS;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtDateTimeTextBox datBJRQZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtCheckedDropDownList cbxBJDHS;
        protected System.Web.UI.WebControls.LinkButton lblZJE;
        protected BraraRia.N_CONTROL.gtLabel lblZBBJDIDMH;
        protected BraraRia.N_CONTROL.gtTextBox txtZBBJDID;
        /// <summary>
        /// Hides the base Master with a typed view of it; the cast throws InvalidCastException if
        /// the page runs under a master of another type.
        /// </summary>
        new public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)base.Master; }
        }

        /// <summary>
        /// 页面加载方法
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The identifiers, query table and entity are assigned before base.InitPage() runs.
            // InitControl is called only on the first request, so a postback does not rebuild the
            // list here and the user's picks are kept.
            UMID = 100860000;
            UMName = @"线缆销售报价单";
            this.CurMaster = Master;
            base.CurQueryTable = QueryTalbe;
            base.CurQueryEntity = queryentity;
            base.InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// Fails with a message when any quote id already recorded as compared for BJDID is missing
        /// from the comma-separated selection; otherwise it defers to the base check. Example:
        /// recorded {A, B} and selection "A,C" remove A, ignore C and leave B, so the message lists
        /// B and the query is blocked.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            string strBJDIDS = cbxBJDHS.SelectedValue.Trim();
            //检查新选择的比价单是否包括了原先参与过的比价单 XLXSBJDBDMX_BDBJDID 比价单
            string strBJDID = PageParam.GetRTrimString("BJDID");
            string[] arr;
            string strErr = "";
            List<string> listBJD = new List<string>();
            listBJD.Clear();
            //获取已参与比价的比价单
            sql.Clear();
            // Reads the compared quote ids for the current quote, skipping rows whose compared id
            // is null or blank. Like the list query, rows whose XLXSBJDBDMX_BDBZ is '0' are skipped.
            sql.Add(" SELECT distinct XLXSBJDBDMX_BDBJDID FROM XLXSBJDBDMX WHERE XLXSBJDBDMX_BJDID = :pXLXSBJDBDMX_BJDID and XLXSBJDBDMX_BDBZ<>'0' and isnull(XLXSBJDBDMX_BDBJDID,' ' ) <> ' ' ");
            sql.ParamByName("pXLXSBJDBDMX_BJDID").Value = strBJDID;
            DataSet ds = database.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    listBJD.Add(ds.Tables[0].Rows[i]["XLXSBJDBDMX_BDBJDID"].ToString().Trim());
                }
            }
            //检查新选择的比价单是否包括了原先参与过的比价单
            arr = strBJDIDS.Trim().Split(',');
            for (int i = 0; i < arr.Length; i++)
            { 
                if (listBJD.Contains(arr[i]))
                {
                    listBJD.Remove(arr[i]);
                }
            }
            // The left-over ids are joined with commas, and the trailing comma is cut off for the
            // message.
            if (listBJD.Count > 0)
            {
                for (int i = 0; i < listBJD.Count; i++)
                {
                    strErr = strErr + listBJD[i].ToString() + ",";
                }
                ShowMessage("以下报价单已经参与比价，必须选中：" + strErr.TrimEnd(','));
                return false;
            }
            // Reached only when every recorded id was selected.
            return base.QueryLogicValid();
        }

        //给比价单号加参数嵌过来
        private void InitControl()
        {
            // Builds the candidate list from two queries joined by UNION ALL. The first returns
            // the quotes already recorded in XLXSBJDBDMX for BJDID, where BDBZ is not '0' and the
            // compared id is not blank, each with its XLXSBJD_BJRQ. The second returns up to ten
            // other quotes.
            String client_xm = PageParam.GetRTrimString("XM");
            String client_code = PageParam.GetRTrimString("KH");
            String BJFLID = PageParam.GetRTrimString("BJFLID");
            String BJDID = PageParam.GetRTrimString("BJDID");
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            sql.Add(" select distinct XLXSBJDBDMX_BDBJDID as BJDID,XLXSBJD_BJRQ as BJRQ ");
            sql.Add(" from XLXSBJDBDMX,XLXSBJD  ");
            sql.Add(" where XLXSBJDBDMX_BJDID=:pBJDID  ");
            sql.Add("   and XLXSBJDBDMX_BDBZ<>'0'  ");
            sql.Add("   and isnull(XLXSBJDBDMX_BDBJDID,' ') <> ' '  ");
            sql.Add("   and XLXSBJD_BJDID=XLXSBJDBDMX_BDBJDID  ");
            sql.Add(" union all ");
            // Candidates must share KH and XMMC with the page parameters and differ from BJDID,
            // and they appear only if the current quote exists as b. The exists clause keeps a
            // quote only if at least one of its XLXSBJDMX lines matches a line of the current
            // quote on all five of XLXHID, XLGGID, XLBZID, DYDJID and XLYSID. The not exists
            // clause drops quotes the first branch already returns.
            sql.Add(" select top 10 a.XLXSBJD_BJDID as BJDID,a.XLXSBJD_BJRQ as BJRQ ");
            sql.Add(" from XLXSBJD a,XLXSBJD b  ");
            sql.Add(" where b.XLXSBJD_BJDID=:pBJDID  ");
            sql.Add("   and a.XLXSBJD_KH=:pKH  ");
            sql.Add("   and a.XLXSBJD_XMMC=:pXM  ");
            sql.Add("   and a.XLXSBJD_BJDID<>:pBJDID ");
            // A date bound is added only when its box has text, and its parameter is bound further
            // down under the same test, so each bound name is present in the SQL text.
            if (!datBJRQS.Text.Trim().Equals(""))
                sql.Add("   and a.XLXSBJD_BJRQ>=:pBJRQS  ");
            if (!datBJRQZ.Text.Trim().Equals(""))
                sql.Add("   and a.XLXSBJD_BJRQ<=:pBJRQZ  ");
            sql.Add("   and exists  ");
            sql.Add(" ( ");
            sql.Add(" select 1 ");
            sql.Add(" from XLXSBJDMX c,XLXSBJDMX d ");
            sql.Add(" where c.XLXSBJDMX_BJDID=a.XLXSBJD_BJDID ");
            sql.Add("   and c.XLXSBJDMX_XLXHID=d.XLXSBJDMX_XLXHID ");
            sql.Add("   and c.XLXSBJDMX_XLGGID=d.XLXSBJDMX_XLGGID ");
            sql.Add("   and c.XLXSBJDMX_XLBZID=d.XLXSBJDMX_XLBZID ");
            sql.Add("   and c.XLXSBJDMX_DYDJID=d.XLXSBJDMX_DYDJID ");
            sql.Add("   and c.XLXSBJDMX_XLYSID=d.XLXSBJDMX_XLYSID ");
            sql.Add("   and d.XLXSBJDMX_BJDID=:pBJDID  ");
            sql.Add(" ) ");
            sql.Add("   and not exists  ");
            sql.Add(" ( ");
            sql.Add(" select 1 ");
            sql.Add(" from XLXSBJDBDMX ");
            sql.Add(" where XLXSBJDBDMX_BJDID=:pBJDID ");
            sql.Add("   and XLXSBJDBDMX_BDBZ<>'0' ");
            sql.Add("   and isnull(XLXSBJDBDMX_BDBJDID,' ' ) <> ' ' ");
            sql.Add("   and XLXSBJDBDMX_BDBJDID=a.XLXSBJD_BJDID ");
            sql.Add(" ) ");
            // This ordering applies to the whole union: the newest BJRQ comes first, with ties
            // broken by descending id.
            sql.Add(" order by BJRQ desc, BJDID desc ");
            sql.ParamByName("pBJDID").Value = BJDID;
            if (!datBJRQS.Text.Trim().Equals(""))
                sql.ParamByName("pBJRQS").Value = datBJRQS.Text;
            if (!datBJRQZ.Text.Trim().Equals(""))
                sql.ParamByName("pBJRQZ").Value = datBJRQZ.Text;
            sql.ParamByName("pKH").Value = client_code;
            sql.ParamByName("pXM").Value = client_xm;
            DataSet dataSet = database.OpenDataSet(sql);
            string strSQl = sql.Text;
            // Clearing first leaves only this query's rows in the list; with no rows the list
            // stays empty and ShowValue is left unchanged.
            cbxBJDHS.ClearItems();
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    // Each item shows the id, a "|" and the first ten characters of the date text,
                    // and its value is the trimmed id, which QueryLogicValid compares with the
                    // recorded ids. Date text shorter than ten characters, such as the empty text
                    // of a null BJRQ, makes Substring throw ArgumentOutOfRangeException.
                    cbxBJDHS.Items.Add(new System.Web.UI.WebControls.ListItem(dataSet.Tables[0].Rows[i]["BJDID"].ToString().Trim() + "|" + (dataSet.Tables[0].Rows[i]["BJRQ"].ToString().Trim().Substring(0, 10)), dataSet.Tables[0].Rows[i]["BJDID"].ToString().Trim()));
                }
                cbxBJDHS.ShowValue = false;
            }
        }

        //打开报价比定
        protected void lblZBBJDID_Click(object sender, EventArgs e)
        {
            String client_xm = PageParam.GetRTrimString("XM");
            String client_code = PageParam.GetRTrimString("KH");
            String BJFLID = PageParam.GetRTrimString("BJFLID");
            String BJDID = PageParam.GetRTrimString("BJDID");
            String BJRQZ = PageParam.GetRTrimString("BJRQZ");
            //打开相关的比价单
            TPageParams pageParams = new TPageParams();
            // Opens XLBJD_BDBJSelList.aspx as a dialog and passes it the current BJDID and the
            // client-side id of txtZBBJDID. The other page parameters read above are not passed
            // on.
            pageParams.UrlPath = "XLBJD_BDBJSelList.aspx";
            pageParams.AddString("BJDID", BJDID);
            pageParams.AddString("txtZBBJDIDCID", txtZBBJDID.ClientID);
            OpenDialog(pageParams);
        }

        //比价日期变化后带出可比比价单文件
        protected void datBJRQ_Change(object sender, EventArgs e)
        {
            // Repeats InitControl's query and list building with the current date box values, so
            // the candidates follow the new date range. The two copies must be kept in step when
            // either one changes. Clearing the items here also drops any earlier selection in
            // cbxBJDHS.
            String client_xm = PageParam.GetRTrimString("XM");
            String client_code = PageParam.GetRTrimString("KH");
            String BJFLID = PageParam.GetRTrimString("BJFLID");
            String BJDID = PageParam.GetRTrimString("BJDID");
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            sql.Add(" select distinct XLXSBJDBDMX_BDBJDID as BJDID,XLXSBJD_BJRQ as BJRQ ");
            sql.Add(" from XLXSBJDBDMX,XLXSBJD  ");
            sql.Add(" where XLXSBJDBDMX_BJDID=:pBJDID  ");
            sql.Add("   and XLXSBJDBDMX_BDBZ<>'0'  ");
            sql.Add("   and isnull(XLXSBJDBDMX_BDBJDID,' ') <> ' '  ");
            sql.Add("   and XLXSBJD_BJDID=XLXSBJDBDMX_BDBJDID  ");
            sql.Add(" union all ");
            sql.Add(" select top 10 a.XLXSBJD_BJDID as BJDID,a.XLXSBJD_BJRQ as BJRQ ");
            sql.Add(" from XLXSBJD a,XLXSBJD b  ");
            sql.Add(" where b.XLXSBJD_BJDID=:pBJDID  ");
            sql.Add("   and a.XLXSBJD_KH=:pKH  ");
            sql.Add("   and a.XLXSBJD_XMMC=:pXM  ");
            sql.Add("   and a.XLXSBJD_BJDID<>:pBJDID ");
            if (!datBJRQS.Text.Trim().Equals(""))
                sql.Add("   and a.XLXSBJD_BJRQ>=:pBJRQS  ");
            if (!datBJRQZ.Text.Trim().Equals(""))
                sql.Add("   and a.XLXSBJD_BJRQ<=:pBJRQZ  ");
            sql.Add("   and exists  ");
            sql.Add(" ( ");
            sql.Add(" select 1 ");
            sql.Add(" from XLXSBJDMX c,XLXSBJDMX d ");
            sql.Add(" where c.XLXSBJDMX_BJDID=a.XLXSBJD_BJDID ");
            sql.Add("   and c.XLXSBJDMX_XLXHID=d.XLXSBJDMX_XLXHID ");
            sql.Add("   and c.XLXSBJDMX_XLGGID=d.XLXSBJDMX_XLGGID ");
            sql.Add("   and c.XLXSBJDMX_XLBZID=d.XLXSBJDMX_XLBZID ");
            sql.Add("   and c.XLXSBJDMX_DYDJID=d.XLXSBJDMX_DYDJID ");
            sql.Add("   and c.XLXSBJDMX_XLYSID=d.XLXSBJDMX_XLYSID ");
            sql.Add("   and d.XLXSBJDMX_BJDID=:pBJDID  ");
            sql.Add(" ) ");
            sql.Add("   and not exists  ");
            sql.Add(" ( ");
            sql.Add(" select 1 ");
            sql.Add(" from XLXSBJDBDMX ");
            sql.Add(" where XLXSBJDBDMX_BJDID=:pBJDID ");
            sql.Add("   and XLXSBJDBDMX_BDBZ<>'0' ");
            sql.Add("   and isnull(XLXSBJDBDMX_BDBJDID,' ' ) <> ' ' ");
            sql.Add("   and XLXSBJDBDMX_BDBJDID=a.XLXSBJD_BJDID ");
            sql.Add(" ) ");
            sql.Add(" order by BJRQ desc, BJDID desc ");
            sql.ParamByName("pBJDID").Value = BJDID;
            if (!datBJRQS.Text.Trim().Equals(""))
                sql.ParamByName("pBJRQS").Value = datBJRQS.Text;
            if (!datBJRQZ.Text.Trim().Equals(""))
                sql.ParamByName("pBJRQZ").Value = datBJRQZ.Text;
            sql.ParamByName("pKH").Value = client_code;
            sql.ParamByName("pXM").Value = client_xm;
            DataSet dataSet = database.OpenDataSet(sql);
            string strSQl = sql.Text;
            cbxBJDHS.ClearItems();
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    cbxBJDHS.Items.Add(new System.Web.UI.WebControls.ListItem(dataSet.Tables[0].Rows[i]["BJDID"].ToString().Trim() + "|" + (dataSet.Tables[0].Rows[i]["BJRQ"].ToString().Trim().Substring(0, 10)), dataSet.Tables[0].Rows[i]["BJDID"].ToString().Trim()));
                }
                cbxBJDHS.ShowValue = false;
            }
        }

        /// <summary>
        /// This field is created with the page, so it is not null when Page_Load passes it to the
        /// base as CurQueryEntity.
        /// </summary>
        private CompetitorQuotationQuery queryentity = new CompetitorQuotationQuery();
    }
}

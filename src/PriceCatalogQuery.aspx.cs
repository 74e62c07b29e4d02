/*
 * A query page that, on every load, hands the base class its module id, name, master page, query
 * table and query entity before calling InitPage. On the first request only, it fills
 * CatalogIdComboBox with the price table ids configured under the JGBPZDH page parameter, named
 * for the MXBH detail number.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Function;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public class PriceCatalogQuery : SingleQueryBase
    {
        private PriceTableQuery queryentity = new PriceTableQuery();
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox CatalogIdComboBox; 

        public MasterSingleQuery Master
        {
            get
            {
                // The cast throws if the page's master is not a MasterSingleQuery.
                return (MasterSingleQuery)this.Page.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, because InitPage runs afterwards and reads
            // them.
            base.UMID = 100860036;
            UMName = "线缆销售报价价格目录配置";
            base.CurMaster = Master;
            base.CurQueryTable = QueryTalbe;
            base.CurQueryEntity = queryentity;
            //页面属性设置
            if (!IsPostBack)
            {
                InitControl();
            }
            base.InitPage();
        }

        private void InitControl()
        {
             //初始化价格编码
            string editJGBPZDH = PageParam.GetRTrimString("JGBPZDH");
            string editMXBH = PageParam.GetRTrimString("MXBH");
            TDatabase DB_Cde = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlstr1 = new SqlBuilder(DB_Cde);
            sqlstr1.Clear();
            sqlstr1.Add(" SELECT XLXSJGBPZJGB_JGBID,XLXSJGB_JGBMC FROM XLXSJGBPZJGB  ");
            // MXBH sits in the join, not the where clause, so ids with no matching XLXSJGB row
            // still appear, with a null name.
            sqlstr1.Add("    left join XLXSJGB on XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=XLXSJGBPZJGB_JGBID ");
            // isnull maps null ids to ' ', so both null and blank ids are dropped.
            sqlstr1.Add("   where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and isnull(XLXSJGBPZJGB_JGBID,' ')<>' ' ");
            sqlstr1.Add("   group by XLXSJGBPZJGB_JGBID,XLXSJGB_JGBMC ");
            sqlstr1.Add("   order by XLXSJGBPZJGB_JGBID ");
            sqlstr1.ParamByName("pJGBPZDH").Value = editJGBPZDH;
            sqlstr1.ParamByName("pMXBH").Value = editMXBH;
            DataSet DA_Cde = DB_Cde.OpenDataSet(sqlstr1);
            //价格编号选择            
            CatalogIdComboBox.ClearItems();
            // The blank first item allows no selection.
            CatalogIdComboBox.Items.Add(new ListItem("", ""));
            for (int i = 0; i < DA_Cde.Tables[0].Rows.Count; i++)
            {
                // The text is "id|name" and the value the id alone. A null name becomes an empty
                // string, so id A01 shows as "A01|".
                CatalogIdComboBox.Items.Add(new ListItem(DA_Cde.Tables[0].Rows[i]["XLXSJGBPZJGB_JGBID"].ToString().Trim() + "|" +
                    DA_Cde.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim(), DA_Cde.Tables[0].Rows[i]["XLXSJGBPZJGB_JGBID"].ToString().Trim()));
            }
        }
    }
}

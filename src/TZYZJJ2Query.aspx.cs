/*
 * Query form whose first request fills three combo boxes: price tables from XLXSJGB where
 * XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='2', entries from XLCPYT, and distinct XLDYDJB_DYDJFL values
 * from XLDYDJB. Each request passes the master, query table and query entity to SingleQueryBase
 * through the Cur* properties before InitPage. QueryLogicValid refuses to query until a price
 * table is chosen; only that combo is checked here.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.FormControl;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ2Query : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxJGBID;
        protected gtLabel lblCPYT;
        protected gtComboBox cbxCPYT;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxDYDJFL;

        private MaterialLossByProductUseQuery queryentity = new MaterialLossByProductUseQuery();
        public new MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860025;
            UMName = "按产品用途电压等级分类导体材料调材料损耗";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            if (!IsPostBack)
            {
                // Combos are filled once, on the first request; later postbacks rely on them
                // keeping their items.
                InitControl();
            }
            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // A blank price table shows the message and skips the base checks.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='2' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(SQL);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Missing validity dates become "--", so a row with ID J02 and no dates is listed
                // as "J02|--至--", plus "|name" when a name exists; the item value is the ID alone.
                if (YXQS.Equals("")) YXQS = "--"; else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--"; else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                if (JGBMC.Equals(""))
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                else
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
            }
            TComboBox.SetComboBox("DBERP", cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", true);//产品用途
            // The same column is selected twice so value and text are both the class, and grouping
            // by it leaves one item per class.
            TComboBox.SetComboBox("DBERP", cbxDYDJFL, "select distinct XLDYDJB_DYDJFL,XLDYDJB_DYDJFL from XLDYDJB  where 1=1  group by XLDYDJB_DYDJFL ", true);
        }
    }
}

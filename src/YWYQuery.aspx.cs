/*
 * Sets up the salesperson query page: Page_Load hands the query table and a SalesPersonQuery
 * entity to the base query page and, on the first request only, fills the filter lists before
 * InitPage runs. InitControl loads sort codes, a stopped-state choice, sales areas, departments
 * and a user combo from the DBERP database.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public class YWYQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel2;
        protected gtComboBox SortOrderList;
        protected gtLabel GtLabel4;
        protected gtComboBox StoppedList;
        protected gtLabel GtLabel1;
        protected gtCheckedDropDownList AreaList;
        protected gtLabel GtLabel3;
        protected gtCheckedDropDownList DeptList;
        protected gtLabel RepCodeLabel;
        protected gtTextBox RepCodeBox;
        protected gtLabel GtLabel5;
        protected gtTextBox txtXM;
        protected gtLabel GtLabel6;
        protected gtTextBox ParentCodeBox;
        protected gtLabel GtLabel7;
        protected gtTextBox ParentNameBox;
        protected gtLabel GtLabel8;
        protected gtComboBox UserList;

        private SalesPersonQuery queryentity = new SalesPersonQuery();
        /// <summary>
        /// Retypes Master as MasterSingleQuery; the direct cast throws if another master type is
        /// used.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleQuery)base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860006;
            this.UMName = "查询";
            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = this.queryentity;

            // The lists are filled before InitPage, and only on the first request.
            if (!IsPostBack)
            {
                this.InitControl();
            }
            this.InitPage();
        }

        private void InitControl()
        {
            this.SortOrderList.ClearItems();
            // Each item pairs a caption with a short sort code as its value; for example, 区域+销售员编码
            // carries QYXSY.
            this.SortOrderList.Items.Add(new ListItem("销售员编码", "BH"));
            this.SortOrderList.Items.Add(new ListItem("姓名", "XM"));
            this.SortOrderList.Items.Add(new ListItem("区域+销售员编码", "QYXSY"));
            this.SortOrderList.Items.Add(new ListItem("部门+销售员编码", "BMXSY"));
            this.StoppedList.ClearItems();
            // The blank first item lets the stopped filter be left unset, while Y and N pick
            // stopped or active staff.
            this.StoppedList.Items.Add(new ListItem("", ""));
            this.StoppedList.Items.Add(new ListItem("已停用", "Y"));
            this.StoppedList.Items.Add(new ListItem("未停用", "N"));


            TDatabase oBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(oBase);
            sql.Clear();
            // Every sales area is loaded, ordered by id, with its name as text and its id as
            // value.
            sql.Add("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 order by XSQY_XSQYID");
            DataSet ds = oBase.OpenDataSet(sql);

            this.AreaList.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                this.AreaList.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XSQY_XSQYMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XSQY_XSQYID"].ToString().Trim()));
            }


            sql.Clear();
            // Departments are limited to rows with BM_MJBZ 'Y' and BM_TYBZ other than 'Y'; a null
            // BM_TYBZ fails the <> test in SQL and is also left out.
            sql.Add("select BM_BMID,BM_MC from BM where BM_MJBZ='Y' and BM_TYBZ<>'Y' ");
            // When option HJU006 is set, the list is further narrowed to the department ids it
            // gives, through GetWhereEqual.
            if (!this.GetOption("HJU006").Equals("")) sql.Add(" and " + CMISproDataBase.GetWhereEqual("BM_BMID",this.GetOption("HJU006")));
            sql.Add(" order by BM_BMID");
            DataSet ds1 = oBase.OpenDataSet(sql);

            this.DeptList.ClearItems();
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                this.DeptList.Items.Add(new ListItem(ds1.Tables[0].Rows[i]["BM_MC"].ToString().Trim(), ds1.Tables[0].Rows[i]["BM_BMID"].ToString().Trim()));
            }

            // Fills UserList from the staff directory, keeping only staff whose RSRYJBXX_USER is
            // 'Y'; a null value counts as 'N' and is excluded.
            BraraRia.N_PUBLIC.StaffDirectory.SetComboBox_BMRY_GH(this.UserList, " isnull(RSRYJBXX_USER,'N') = 'Y'", "", false, true, "");
        }
    }
}

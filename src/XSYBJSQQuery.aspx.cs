/*
 * A Web Forms query page built on SingleQueryBase. On each load it gives the base class its
 * permission code, display name, master page, criteria table and query entity, then runs InitPage.
 * On the first request only, InitControl fills the drop-down criteria from workflow helpers, the
 * staff directory and two DBERP tables.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_PUBLIC.DGC;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Exception;

namespace BraraRia.CableSalesQuote
{
    public class XSYBJSQQuery : SingleQueryBase
    {
        /// <summary>
        /// The query entity handed to the base class as CurQueryEntity on every load.
        /// </summary>
        XSYBJSQ_M queryentity = new XSYBJSQ_M();

        /******************************
         * 定义页面元素变量
        ******************************/

        protected Table QueryTalbe;
        protected gtLabel lblSW;
        protected gtComboBox cbxSW;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDCLR;
        protected TableRow TableRow4;
        protected TableCell TableCell10;
        protected TableCell TableCell11;
        protected gtLabel GtLabel10;
        protected TableCell TableCell12;
        protected gtCheckedDropDownList cbxWFState;
        protected gtLabel GtLabel1;
        protected gtDateTimeTextBox datBJRQS;
        protected gtLabel GtLabel2;
        protected gtDateTimeTextBox datBJRQZ;
        protected gtLabel GtLabel6;
        protected gtTextBox txtKH;
        protected gtLabel GtLabel8;
        protected gtTextBox txtXM;
        protected gtLabel GtLabel4;
        protected gtTextBox txtBJBZ;
        protected gtLabel GtLabel11;
        protected gtComboBox cbxTXY;
        protected gtLabel GtLabel12;
        protected gtCheckedDropDownList cbxXSBM;
        protected gtLabel GtLabel3;
        protected gtTextBox txtBJDID;

        /*************************
        * 页面初始
        * 需重写方法
        *************************/
        public MasterSingleQuery Master
        {
            // Casts the page's master; if the page uses another master type, this throws
            // InvalidCastException.
            get { return ((MasterSingleQuery)Page.Master); }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860061;       //此处需要给定页权限代码
            UMName = "查询";

            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            // Lists are filled only on the first request, so a postback keeps what the user
            // picked.
            if (!IsPostBack)
            {
                InitControl();
            }

            // Runs on every request, after the base-class properties above are assigned.
            InitPage();
        }

        /*************************
        * 页面绑定数据方法
        *************************/
        private void InitControl()
        {
            WorkFlowUtils.SetCombox_WFSW(UMID, tSession, cbxSW);               //设置所有岗位

            StaffDirectory.SetComboBox_GH(cbxDCLR, "", true, true);

            // The workflow state list is loaded for the "XLXSBJ_BJD" process.
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxWFState);

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            sql.Add("select XSY_TXY,XSY_ZJM from XSY where 1=1 order by XSY_ZJM");
            System.Data.DataSet dsD = db.OpenDataSet(sql);
            cbxTXY.ClearItems();
            // The blank first entry is added only when XSY has rows. Each item shows "ZJM|TXY" and
            // submits TXY.
            if (dsD.Tables[0].Rows.Count > 0)
            {
                cbxTXY.Items.Add(new ListItem("", ""));
                for (int j = 0; j < dsD.Tables[0].Rows.Count; j++)
                {
                    string sTXY = dsD.Tables[0].Rows[j][0].ToString().Trim();
                    string sZJM = dsD.Tables[0].Rows[j][1].ToString().Trim();
                    if (sZJM.Equals(""))
                    {
                        // When no stored ZJM exists, one is derived from the TXY text.
                        sZJM = CMISproConvert.ConvertZJM(sTXY).Trim();
                    }
                    cbxTXY.Items.Add(new ListItem(sZJM + "|" + sTXY, sTXY));
                }
            }
            sql.Clear();
            dsD.Clear();

            sql.Add(" SELECT BM_BMID,BM_MC FROM BM where 1=1 ");
            // When option HJU006 is non-empty, the department list is narrowed by an equality
            // condition built from it. Otherwise every BM row is listed, ordered by BM_BMID.
            if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("BM_BMID", GetOption("HJU006").Trim()));
            }
            sql.Add(" order by BM_BMID ");
            dsD = db.OpenDataSet(sql);
            cbxXSBM.ClearItems();
            // Unlike the TXY list, this list gets no blank entry; it shows BM_MC and submits
            // BM_BMID.
            for (int j = 0; j < dsD.Tables[0].Rows.Count; j++)
            {
                string sBH = dsD.Tables[0].Rows[j]["BM_BMID"].ToString().Trim();
                string sMC = dsD.Tables[0].Rows[j]["BM_MC"].ToString().Trim();
                cbxXSBM.Items.Add(new ListItem(sMC, sBH));
            }
        }
    }
}

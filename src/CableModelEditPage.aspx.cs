/*
 * Loads the cable model of one imported price-list detail row, splits it into a product-family
 * part and a digit-free base model, and lets the user confirm these before adding the model to
 * XLXHB. Page_Load sets the page identity, turns off the master's toolbar buttons and reads three
 * query parameters into fields. It fills the controls only on the first request, so values posted
 * back are not overwritten. btnOK_Click validates the inputs, then in one transaction inserts the
 * model if it is absent and makes sure the 'NNNN' product-use row exists. On success it refreshes
 * the owner page and closes the dialog.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Security;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;

/// <summary>
/// 信息界面代码（包括初始化设置）
/// </summary>
namespace BraraRia.CableSalesQuote
{
    public partial class CableModelEditPage : SingleCardBase
    {
        #region 变量
        /// <summary>
        /// 数据
        /// </summary>
        CableModelEntity entity = new CableModelEntity();

        /// <summary>
        /// 外部标价单ID
        /// </summary>
        string sWBBJDID = "";

        /// <summary>
        /// 当前选择的标价单号
        /// </summary>
        string sSELBJDID = "";

        /// <summary>
        /// 当前操作的导入任务
        /// </summary>
        string sDRHHList = "";
        #endregion

        #region 接口
        /// <summary>
        /// Master
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                // The cast throws InvalidCastException if the page's master is not a
                // MasterSingleCard.
                return (MasterSingleCard)Page.Master;
            }
        }
        #endregion
        #region 页面初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID matches the Umid on CableModelEntity's TableMap, which maps XLWBBJDMX, the
            // table queried below.
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurEntity = entity;

            //页面高度
            PageHeight = 400;
            PageWidth = 500;

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            // An empty SELBJDID becomes a single space, so the query below compares
            // XLWBBJDMX_BJDID with " " rather than with "".
            sSELBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            sDRHHList = PageParam.GetRTrimString("DRHHList");

            // InitPage runs on every request, InitControl only on the first, so a postback keeps
            // what the user typed into the boxes.
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            TDatabase pDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ts = new SqlBuilder(pDBERP);
            //添加非线缆产品用途
            cbxCPYT.ClearItems();
            // This is the only product-use option; btnOK_Click makes sure the matching 'NNNN' row
            // exists in XLCPYT.
            cbxCPYT.Items.Add(new ListItem("非线缆产品", "NNNN"));
            cbxCPYT.SelectedIndex = 0;

            cbxGGJDGZ.ClearItems();
            // The values "0" to "7" are what btnOK_Click writes to XLXHB_XLGGJDGZ.
            cbxGGJDGZ.Items.Add(new ListItem("mm2-芯数截面", "0"));
            cbxGGJDGZ.Items.Add(new ListItem("mm2-绞型线", "1"));
            cbxGGJDGZ.Items.Add(new ListItem("mm-信号线", "2"));
            cbxGGJDGZ.Items.Add(new ListItem("mm2-矿缆", "3"));
            cbxGGJDGZ.Items.Add(new ListItem("mm-矿缆", "4"));
            cbxGGJDGZ.Items.Add(new ListItem("射频电缆", "5"));
            cbxGGJDGZ.Items.Add(new ListItem("安装线", "6"));
            cbxGGJDGZ.Items.Add(new ListItem("绕粗线", "7"));
            cbxGGJDGZ.SelectedIndex = 0;

            ts.Clear();
            ts.Add("   select XLWBBJDMX_XLXHID  ");
            ts.Add("          from XLWBBJDMX ");
            ts.Add("   where 1 = 1 ");
            ts.Add(" and XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
            ts.Add(" and XLWBBJDMX_DRHH = :pDRHH ");
            ts.ParamByName("pWBBJDID").Value=sWBBJDID;
            ts.ParamByName("pBJDID").Value=sSELBJDID;
            ts.ParamByName("pDRHH").Value=sDRHHList;
            DataSet dsInfo = pDBERP.OpenDataSet(ts);
            // Only the first matching row is used; with no match the model box keeps its current
            // text.
            if (dsInfo.Tables[0].Rows.Count > 0)
            {
                txtXLXHID.Text = dsInfo.Tables[0].Rows[0]["XLWBBJDMX_XLXHID"].ToString().Trim();
            }

            //线缆型号
            string sXLXHID = txtXLXHID.Text.Trim();
            string sXLJBXHID = "";
            string sCPTX = "";
            if (!sXLXHID.Equals(""))
            {
                //其他规格2-0.25mm2（55/0.25）TR引-4C
                if (sXLXHID.LastIndexOf('-') > 0)
                {
                    // The split is at the last '-'. For "ABC-2X3": family "ABC", tail "2X3", base
                    // model "X". A '-' at index 0 fails the > 0 test, so "-4C" goes to the else
                    // branch and gives "-C".
                    sCPTX = sXLXHID.Substring(0, sXLXHID.LastIndexOf('-'));
                    sXLJBXHID = sXLXHID.Substring(sXLXHID.LastIndexOf('-') + 1, sXLXHID.Length - sXLXHID.LastIndexOf('-') - 1);
                    sXLJBXHID = RemoveNumber(sXLJBXHID);
                }
                else
                {
                    sXLJBXHID= RemoveNumber(sXLXHID);
                }
            }
            // An ID with no '-' leaves the family box empty.
            txtCPTX.Text = sCPTX;
            txtXLJBXHID.Text = sXLJBXHID;

            //获取规格解读设置项
            ts.Clear();
            ts.Add("  select XLXHB_CPYT,XLXHB_XLGGJDGZ,XLXHB_RDT from XLXHB WHERE XLXHB_XLJBXHID = :pXLJBXHID   ");
            ts.ParamByName("pXLJBXHID").Value=sXLJBXHID;
            DataSet dsXLXH = pDBERP.OpenDataSet(ts);
            if (dsXLXH.Tables[0].Rows.Count > 0)
            {
                // Only the first row's XLXHB_RDT is read, and the box is checked only when it is
                // exactly "Y" after trimming. With no row the box keeps its current state.
                chkDTLX.Checked = dsXLXH.Tables[0].Rows[0]["XLXHB_RDT"].ToString().Trim().Equals("Y");
            }
        }

        public static string RemoveNumber(string key)
        {
            // Without RegexOptions.ECMAScript, \d matches any Unicode decimal digit. "K2Y3"
            // becomes "KY". A null key throws ArgumentNullException.
            return Regex.Replace(key, @"\d", "");
        }


        /// <summary>
        /// 提交数据并新增线缆型号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            //进行数据判断
            if (cbxGGJDGZ.SelectedValue.Equals(""))
            {
                // The checks run in order and stop at the first failure, so only one message is
                // shown.
                ShowMessage("规格解读规则不允许为空！");
                return;
            }

            if (cbxCPYT.SelectedValue.Equals(""))
            {
                ShowMessage("产品用途不允许为空！");
                return;
            }

            // The ID is trimmed here and in every later use, so an ID made only of spaces counts
            // as empty.
            if (txtXLXHID.Text.Trim().Equals(""))
            {
                ShowMessage("线缆型号不允许为空！");
                return;
            }

            TDatabase pDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ts = new SqlBuilder(pDBERP);
            try
            {
                // Both inserts are in one transaction, so they are committed or rolled back
                // together.
                pDBERP.BeginTrans();
                /* 1）判断‗线缆规格解读设置表‘是否存在外部产品型号，不存在则插入线缆规格解读设置；已存在则不插入；*/
                ts.Clear();
                ts.Add("select  top 1 XLXHB_XLXHID from XLXHB where XLXHB_XLXHID = :pXLXHID ");
                ts.ParamByName("pXLXHID").Value = txtXLXHID.Text.Trim();
                DataSet dsExists = pDBERP.OpenDataSet(ts);
                // The match is on the full model ID. If a row already exists, nothing is updated,
                // and the family, base model, combos and checkbox on this page are ignored.
                if (dsExists.Tables[0].Rows.Count == 0)
                {
                    ts.Clear();
                    ts.Add("insert into XLXHB(XLXHB_XLXHID,XLXHB_XLXHMC,XLXHB_XLTXID,XLXHB_CPYT,XLXHB_XLJBXHID,XLXHB_RDT,");
                    ts.Add("                  XLXHB_WHR,XLXHB_WHRID,XLXHB_WHSJ,XLXHB_XLGGJDGZ,XLXHB_QYRQ,XLXHB_XLXHBH,XLXHB_TYBZ)");
                    ts.Add("           values(:XLXHB_XLXHID,:XLXHB_XLXHMC,:XLXHB_XLTXID,:XLXHB_CPYT,:XLXHB_XLJBXHID,:XLXHB_RDT,");
                    ts.Add("                  :XLXHB_WHR,:XLXHB_WHRID,:XLXHB_WHSJ,:XLXHB_XLGGJDGZ,:XLXHB_QYRQ,:XLXHB_XLXHBH,'N')");
                    ts.ParamByName("XLXHB_XLXHID").Value=(txtXLXHID.Text.Trim());
                    // The model name is set equal to the model ID.
                    ts.ParamByName("XLXHB_XLXHMC").Value=(txtXLXHID.Text.Trim());
                    ts.ParamByName("XLXHB_XLTXID").Value=(txtCPTX.Text.Trim());
                    ts.ParamByName("XLXHB_CPYT").Value=(cbxCPYT.SelectedValue.Trim());
                    ts.ParamByName("XLXHB_XLJBXHID").Value=(txtXLJBXHID.Text.Trim());
                    ts.ParamByName("XLXHB_XLGGJDGZ").Value=(cbxGGJDGZ.SelectedValue.Trim());
                    ts.ParamByName("XLXHB_XLXHBH").Value="";
                    // The checkbox is stored as "Y" or "N". InitControl reads the same column back
                    // when it sets the box.
                    if (chkDTLX.Checked)
                    {
                        ts.ParamByName("XLXHB_RDT").Value="Y";
                    }
                    else
                    {
                        ts.ParamByName("XLXHB_RDT").Value="N";
                    }

                    ts.ParamByName("XLXHB_QYRQ").Value=CMISproConvert.ConvertDate(DateTime.Now);
                    ts.ParamByName("XLXHB_WHR").Value=tSession.UserName;
                    ts.ParamByName("XLXHB_WHRID").Value=tSession.UserId;
                    ts.ParamByName("XLXHB_WHSJ").Value=DateTime.Now.ToString();

                    pDBERP.ExecSQL(ts);
                }

                ts.Clear();
                // This check runs whether or not the model was inserted. It makes sure the 'NNNN'
                // value offered by cbxCPYT has its row in XLCPYT.
                ts.Add("select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where XLCPYT_CPYT = 'NNNN' ");
                DataSet dsCPYT = pDBERP.OpenDataSet(ts);
                if (dsCPYT.Tables[0].Rows.Count == 0)
                {
                    ts.Clear();
                    ts.Add(" insert into XLCPYT(XLCPYT_CPYT,XLCPYT_CPYTMC,XLCPYT_WHR,XLCPYT_WHRID,XLCPYT_WHSJ,XLCPYT_XSSX)");
                    ts.Add(" values(:XLCPYT_CPYT,:XLCPYT_CPYTMC,:XLCPYT_WHR,:XLCPYT_WHRID,:XLCPYT_WHSJ,:XLCPYT_XSSX)");
                    ts.ParamByName("XLCPYT_CPYT").Value=("NNNN");
                    ts.ParamByName("XLCPYT_CPYTMC").Value=("非线缆产品");
                    ts.ParamByName("XLCPYT_WHR").Value=tSession.UserName;
                    ts.ParamByName("XLCPYT_WHRID").Value=tSession.UserId;
                    ts.ParamByName("XLCPYT_WHSJ").Value=DateTime.Now;
                    ts.ParamByName("XLCPYT_XSSX").Value=0;
                    pDBERP.ExecSQL(ts);
                }

                pDBERP.CommitTrans();
            }
            catch (Exception exp)
            {
                // Any exception rolls back both inserts. It shows the full exception text and
                // returns with the dialog still open.
                pDBERP.RollbackTrans();
                ShowAboutInfo("新增失败，错误信息：" + exp);
                return;
            }

            // This is reached only after a commit. The owner button's ID comes from the
            // btnRefreshXLXHIDBHFCX query parameter, and the two actions are queued before Execute
            // is called.
            DialogOperationScript doScript = new DialogOperationScript(this);
            doScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshXLXHIDBHFCX"));
            doScript.CloseSelf();
            doScript.Execute();
        }
        #endregion

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything.
            CloseWindow();
        }
    }
}

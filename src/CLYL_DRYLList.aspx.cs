/*
 * Lists material-usage rows for cable sales quotes, filtered by factory, product item and product
 * or material ID, name and spec, and in edit mode lets the user change the quantities and save
 * them. Page_Load registers the grid with the page base and picks read-only or edit mode from the
 * CanE page parameter. It also locks filters preset by a calling page and runs the query through
 * Master_OnQuery, which copies the filter controls onto the shared entity. Master_OnOK asks a
 * yes/no question, then in one transaction replaces the edited rows in XLXSCLWLYL. On a yes it
 * also recomputes the 80 quantity columns of XLXSCLQD for the factory. CableQuoteQuery only
 * declares named query fields with their captions.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Page.Workflow;
namespace BraraRia.CableSalesQuote
{
    public class CLYL_DRYLList : OperationBase
    {
        #region 控件声明

        protected gtLabel GtLabel6;
        /// <summary>
        /// Factory selector. It must have a value to query (QueryValid), and its value is the pGCID
        /// parameter of every delete and update run on save.
        /// </summary>
        protected gtComboBox cbxGCID;
        protected gtLabel GtLabel7;
        /// <summary>
        /// Filled in InitControls from table PL; its value goes to entity.ProductItemId.
        /// </summary>
        protected gtCheckedDropDownList cbxPIID;
        protected gtLabel GtLabel16;
        protected gtTextBox txtCP_WLID;
        protected gtLabel GtLabel2;
        protected gtTextBox txtCPWLMC;
        protected gtLabel GtLabel3;
        protected gtTextBox txtCPWLGG;
        protected gtLabel GtLabel1;
        protected gtTextBox txtWLID;
        protected gtLabel GtLabel4;
        protected gtTextBox txtWLMC;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWLGG;
        protected gtPageControl Tab;
        protected gtPagePanel MaterialPage;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView MaterialGrid;

        #endregion 控件声明

        #region 私有属性

        public MasterOperation Master
        {
            get { return (MasterOperation)(this.Page.Master); }
        }

        /// <summary>
        /// Query entity shared by the ListSet registered in Page_Load and by Master_OnQuery, which
        /// overwrites its filter fields before each base query.
        /// </summary>
        CLYL_DRYL entity = new CLYL_DRYL();

        #endregion 私有属性

        #region 事件响应

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860014;
            this.UMName = "线缆销售报价材料用量";

            CurMaster = this.Master;
            Tabs = Tab;

            PageHeight = 600;
            PageWidth = 750;

            // Runs on every request, postbacks included, so the base page can bind the tab, grid,
            // entity and update panel together.
            AddListSetMap(new ListSet(MaterialPage.ID, null, MaterialGrid, entity, UPSHD));

            if (!this.IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                InitControls();
            }

            // Edit mode turns the pager off and raises the page size to 1000 so the rows come up
            // on one page. It locks the ID and description columns, leaving the rest, including
            // the quantity SL read on save, editable.
            if (PageParam.GetRTrimString("CanE").Equals("Y"))
            {
                MaterialGrid.ShowPager = false;
                MaterialGrid.ReadOnly = false;
                MaterialGrid.EnabledToolBar = false;
                MaterialGrid.FindColumnByFieldName("CLYLJSJG_CPWLID").ReadOnly = true;
                MaterialGrid.FindColumnByFieldName("CPWLXX").ReadOnly = true;
                MaterialGrid.FindColumnByFieldName("CLYLJSJG_WLID").ReadOnly = true;
                MaterialGrid.FindColumnByFieldName("WLXX").ReadOnly = true;
                MaterialGrid.FindColumnByFieldName("BJCL").ReadOnly = true;
                CustomPageSize = 1000;
            }
            else
            {
                // Browse mode hides OK and Cancel, so Master_OnOK cannot be triggered from this
                // page.
                CurMaster.BtnOK.Visible = false;
                CurMaster.BtnCancel.Visible = false;
                MaterialGrid.ShowPager = true;
                MaterialGrid.ReadOnly = true;
                MaterialGrid.EnabledToolBar = true;
            }

            // When opened from either of these callers, factory and product material come from
            // page parameters and are locked so the user cannot widen the query.
            if (PageParam.GetRTrimString("FromPage").Equals("CLYL_CLYLList") || PageParam.GetRTrimString("FromPage").Equals("CLYLList"))
            {
                cbxGCID.SelectedValue = PageParam.GetRTrimString("GCID");
                txtCP_WLID.Text = PageParam.GetRTrimString("CPWLID");
                cbxGCID.Enabled = false;
                txtCP_WLID.Enabled = false;
                txtCP_WLID.Tag = gtTextBox.DTagStates.LockedInBackcolor;
            }

            this.InitPage();
            CurMaster.PnlBill.Visible = false;

            if (this.IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();
            }
            else
            {
                if (!cbxGCID.SelectedValue.Trim().Equals(""))
                {
                    Master_OnQuery();
                    GridDataBind();
                }
            }
        }

        /// <summary>
        /// Every filter is trimmed; an empty control passes an empty string to the entity.
        /// </summary>
        protected override void Master_OnQuery()
        {
            //查询
            entity.sGCID = cbxGCID.SelectedValue.Trim();
            entity.ProductItemId = cbxPIID.SelectedValue.Trim();
            entity.sCPWLID = txtCP_WLID.Text.Trim();
            entity.ProductMaterialName = txtCPWLMC.Text.Trim();
            entity.ProductMaterialSpec = txtCPWLGG.Text.Trim();
            entity.sWLID = txtWLID.Text.Trim();
            entity.MaterialName = txtWLMC.Text.Trim();
            entity.MaterialSpec = txtWLGG.Text.Trim();
            entity.sFromPage = PageParam.GetRTrimString("FromPage");
            base.Master_OnQuery();
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        /// <summary>
        /// Stops the query with a message when no factory is chosen; otherwise defers to the base
        /// checks.
        /// </summary>
        protected override Boolean QueryValid()
        {
            if (cbxGCID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择工厂进行查询！");
                return false;
            }
            return base.QueryValid();
        }

        protected override Boolean DataLogicValid()
        {
            return base.DataLogicValid();
        }

        /// <summary>
        /// Two-round save. On the first call with no answer yet, it asks the question and returns
        /// false. The dialog's reply brings the page back, and the second call reads Y or N, clears
        /// the answer and writes. Any other answer leaves isQD empty, which is handled like N.
        /// </summary>
        protected override Boolean Master_OnOK()
        {
            Boolean blnResult = base.Master_OnOK();
            if (!blnResult)
                return false;

            #region 询问是否需要保存数量到线缆产品表的物料材料数量列上
            String isQD = "";
            Confirm.Register("IsQD", "是否需要用最新材料物料用量更新各线缆产品的材料用量？");
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return false;
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    isQD = "N";
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                    isQD = "Y";
                }
            }
            #endregion

            #region 写数据库
            // Both writes share one transaction: an exception in either rolls both back and shows
            // the error text, and the method still returns true.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            try
            {
                dberp.BeginTrans();

                #region 写线缆产材料物料表
                InsertXLXSCLWLYL(dberp, sSQL);
                #endregion 写线缆产材料物料表

                #region 保存数量到线缆产品表的物料列上
                if (isQD.Equals("Y"))
                {
                    UpdateXLXSCLQD(dberp, sSQL);
                }
                #endregion 保存数量到线缆产品表的物料列上

                dberp.CommitTrans();
                if (isQD.Equals("Y"))
                    ShowMessage("完成材料物料用量调整，并同步更新了各线缆产品的材料用量！");
                else
                    ShowMessage("完成材料物料用量调整！");
                // The window closes only after a successful commit.
                CloseWindow();

            }
            catch (Exception ex)
            {
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
            #endregion 写数据库
            return true;
        }
        #region Grid: OnRowDataBound

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
            }

            base.Grid_RowDataBound(sender, e);
        }
        #endregion Grid: OnRowDataBound

        #endregion 事件响应

        #region 私有函数

        /// <summary>
        /// Loads the product-item and factory lists. Rows whose PL_TYBZ or GC_TYBZ is 'Y' are left
        /// out, and a NULL flag counts as 'N'.
        /// </summary>
        private void InitControls()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            String sSQL = "select PL_PIID,PL_MC from PL where 1=1 and isnull(PL_TYBZ,'N')<>'Y' order by PL_PIID ";
            DataSet ds = dberp.OpenDataSet(sSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String sPIID = ds.Tables[0].Rows[i]["PL_PIID"].ToString().Trim();
                String sMC = ds.Tables[0].Rows[i]["PL_MC"].ToString().Trim();
                cbxPIID.Items.Add(new ListItem(sMC, sPIID));
            }

            TComboBox.SetComboBox("DBERP", cbxGCID,
                "select GC_GCID,GC_GCMC from GC where isnull(GC_TYBZ,'N')<>'Y' order by GC_GCID ", false);
            if (cbxGCID.ItemsCount == 1) cbxGCID.SelectedIndex = 0;
        }
        /// <summary>
        /// Rewrites SL01..SL80 of XLXSCLQD for the whole factory, not just the edited rows. A
        /// subquery groups XLXSCLWLYL by product material and pivots the quantities into 80 sums.
        /// Column SLnn adds up quantities whose material maps through XLXSBJCLWL to quote material
        /// 'BJCL'+nn+'0000'. For example, j=7 gives XLXSCLQD_SL07=SL07 fed by 'BJCL070000'.
        /// </summary>
        private void UpdateXLXSCLQD(TDatabase dberp, SqlBuilder sSQL)
        {
            sSQL.Clear();
            sSQL.Add("update XLXSCLQD set ");
            // The loop stops at 79 because each entry ends with a comma; SL80 is appended
            // separately to close the list without one.
            for (Int32 j = 1; j < 80; j++)
            {
                sSQL.Add(String.Format("XLXSCLQD_SL{0}=SL{0},", j.ToString().PadLeft(2, '0')));
            }
            sSQL.Add("XLXSCLQD_SL80=SL80 ");
            sSQL.Add(" from (");
            sSQL.Add("select XLXSCLWLYL_CPWLID as WLID, ");
            for (Int32 j = 1; j < 80; j++)
            {
                sSQL.Add(String.Format("sum(case when XLXSBJCLWL_BJCLID='{0}' then XLXSCLWLYL_SL else 0.0 end) as SL{1}, ",
                    "BJCL" + j.ToString().PadLeft(2, '0') + "0000", j.ToString().PadLeft(2, '0')));
            }
            sSQL.Add("sum(case when XLXSBJCLWL_BJCLID='BJCL800000' then XLXSCLWLYL_SL else 0.0 end) as SL80 ");
            sSQL.Add(" from XLXSCLWLYL,XLXSBJCLWL ");
            sSQL.Add(" where XLXSCLWLYL_GCID=:pGCID ");
            sSQL.Add("   and XLXSCLWLYL_WLID=XLXSBJCLWL_WLID ");
            sSQL.Add("group by XLXSCLWLYL_CPWLID");
            sSQL.Add(") a ");
            // Matches each product row by XLXSCLQD_WLID against the grouped product-material ID.
            sSQL.Add("where XLXSCLQD_GCID=:pGCID and a.WLID=XLXSCLQD_WLID ");
            sSQL.ParamByName("pGCID").Value = cbxGCID.SelectedValue.Trim();
            dberp.ExecSQL(sSQL);
        }
        /// <summary>
        /// Replaces XLXSCLWLYL rows for the grid's new rows. Each row with both IDs set adds an
        /// OR'd (product, material) delete condition and a UNION ALL select line. Every 500 counted
        /// rows, it deletes the existing pairs for the factory and then inserts the batch. Whatever
        /// remains is flushed after the loop. For 1200 rows, batches go out at rows 500 and 1000,
        /// and the last 200 go after the loop.
        /// </summary>
        private void InsertXLXSCLWLYL(TDatabase dberp, SqlBuilder sSQL)
        {
            int NotSaveRecords = 500;//未保存记录数
            // Starts at 1 and counts every grid row, including rows skipped for an empty ID, so
            // batch boundaries follow grid position.
            int CurRecords = 1;//当前记录数
            SqlBuilder sSQL1 = new SqlBuilder(dberp);
            String sDelete = "";
            String sInsert = "";
            String sGCID = EscapeSql(cbxGCID.SelectedValue.Trim());
            String sWHR = EscapeSql(CurSession.UserName);
            String sWHRID = EscapeSql(CurSession.UserId);
            // The timestamp is inserted as text in the server's current culture format.
            String sWHSJ = EscapeSql(System.DateTime.Now.ToString());
            foreach (GridViewRow R in this.MaterialGrid.NewRows)
            {
                String sCPWLID = EscapeSql(MaterialGrid.GetValueByFieldName("CLYLJSJG_CPWLID", R).Trim());
                String sWLID = EscapeSql(MaterialGrid.GetValueByFieldName("CLYLJSJG_WLID", R).Trim());
                // An unparsable or empty quantity becomes 0.
                double dSL = CMISproConvert.StrToFloat(MaterialGrid.GetValueByFieldName("SL", R), 0d);
                if (!sCPWLID.Equals("") && !sWLID.Equals(""))
                {
                    if (sDelete.Trim().Equals(""))
                        sDelete = String.Format("(XLXSCLWLYL_CPWLID='{0}' and XLXSCLWLYL_WLID='{1}')", sCPWLID, sWLID);
                    else sDelete += String.Format(" or (XLXSCLWLYL_CPWLID='{0}' and XLXSCLWLYL_WLID='{1}')", sCPWLID, sWLID);
                    if (sInsert.Trim().Equals(""))
                    {
                        sInsert = String.Format("select '{0}' as GC,'{1}' as CPWL,'{2}' as WL,{3} as SL,'{4}' as WHR,'{5}' as WHRID,'{6}' as WHSJ ",
                            sGCID, sCPWLID, sWLID, dSL, sWHR, sWHRID, sWHSJ);
                    }
                    else
                    {
                        sInsert = sInsert + "\r\n union all \r\n";
                        sInsert = sInsert + String.Format("select '{0}' as GC,'{1}' as CPWL,'{2}' as WL,{3} as SL,'{4}' as WHR,'{5}' as WHRID,'{6}' as WHSJ ",
                            sGCID, sCPWLID, sWLID, dSL, sWHR, sWHRID, sWHSJ);
                    }
                }
                // True only at multiples of 500; the first test adds nothing to the modulo check.
                if (CurRecords >= NotSaveRecords && CurRecords % NotSaveRecords == 0)
                {
                    // Delete runs before insert so each pair ends up replaced rather than doubled.
                    if (!sDelete.Trim().Equals(""))
                    {
                        sSQL1.Clear();
                        sSQL1.Add("delete from XLXSCLWLYL where XLXSCLWLYL_GCID=:pGCID ");
                        sSQL1.Add(" and (" + sDelete + ")");
                        sSQL1.ParamByName("pGCID").Value = cbxGCID.SelectedValue.Trim();
                        dberp.ExecSQL(sSQL1);
                        sDelete = "";
                    }

                    if (!sInsert.Trim().Equals(""))
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSCLWLYL(XLXSCLWLYL_GCID,XLXSCLWLYL_CPWLID,XLXSCLWLYL_WLID,XLXSCLWLYL_SL,XLXSCLWLYL_WHR,XLXSCLWLYL_WHRID,XLXSCLWLYL_WHSJ) ");
                        sSQL.Add(sInsert);
                        dberp.ExecSQL(sSQL);
                        sInsert = "";
                    }
                }
                CurRecords++;
            }
            if (!sDelete.Trim().Equals(""))
            {
                sSQL1.Clear();
                sSQL1.Add("delete from XLXSCLWLYL where XLXSCLWLYL_GCID=:pGCID ");
                sSQL1.Add(" and (" + sDelete + ")");
                sSQL1.ParamByName("pGCID").Value = cbxGCID.SelectedValue.Trim();
                dberp.ExecSQL(sSQL1);
                sDelete = "";
            }
            if (!sInsert.Trim().Equals(""))
            {
                sSQL.Clear();
                sSQL.Add("insert into XLXSCLWLYL(XLXSCLWLYL_GCID,XLXSCLWLYL_CPWLID,XLXSCLWLYL_WLID,XLXSCLWLYL_SL,XLXSCLWLYL_WHR,XLXSCLWLYL_WHRID,XLXSCLWLYL_WHSJ) ");
                sSQL.Add(sInsert);
                dberp.ExecSQL(sSQL);
                sInsert = "";
            }
        }
        /// <summary>
        /// Doubles single quotes so values can sit inside the quoted literals built above; null
        /// becomes an empty string.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion 私有函数
    }
    /// <summary>
    /// Field definitions for a named query. JGCZBID alone passes a third argument of false.
    /// </summary>
    public class CableQuoteQuery : TBaseNamedQuery
    {
        #region 构造函数

        public CableQuoteQuery()
        {
            AddFieldDefs("JGCZBID", "结构尺重表编码", false);
            AddFieldDefs("JGCZBBBID", "结构尺重表版本号");
            AddFieldDefs("JGCZBID2", "结构尺重表号");
            AddFieldDefs("CPMLID", "产品目录");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            AddFieldDefs("ST", "标准");
            AddFieldDefs("DYDJ", "电压等级");
            AddFieldDefs("PXFS", "排序方式");
            AddFieldDefs("XSBJCLWL", "显示报价材料物料");
        }
        #endregion
    }
}

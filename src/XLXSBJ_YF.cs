/*
 * Provides the WebForms page classes and named query definitions for the cable sales quotation
 * module. FreightModelQuery and ProductQuoteQuery only register query field keys with captions.
 * FreightPieceRateList shows freight piece-rate zones in a grid, rebuilds its SQL before every
 * bind, and refuses to delete a zone that a rate row still references. BJFL_ZDXJGSInfo is a
 * formula-editing dialog: link buttons append tokens to a text box, and OK validates the factor
 * setup, length and syntax, writes one of two formula columns of XLXSBJFL, notifies the cache and
 * refreshes the opener. ModelAttributeQuery fills a model drop-down for a filter page.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Business;
using BraraRia.N_MODEL.Page;

using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;


namespace BraraRia.CableSalesQuote
{   
    /// <summary>
    /// Registers six field keys, each with a display caption, through the inherited AddFieldDefs;
    /// the model and spec keys each have a paired exact-match key.
    /// </summary>
    public class FreightModelQuery : TBaseNamedQuery
    {
		public FreightModelQuery()
        {

            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XLBZID", "标准");
        
        
        } 
    }

    /// <summary>
    /// 线缆计件区间
    /// </summary>
    public class FreightPieceRateList : SingleGridBase
    {
        /// <summary>
        /// Shared by every handler below; its EntityTable.QuerySelSql is reassigned from GetSQL
        /// before each bind, so the grid always reloads from that one query.
        /// </summary>
        private PieceZone entity = new PieceZone();
         protected gtGridView grdContentGrid;




        /// <summary>
        /// The module identity, master, grid, entity, target page and DataKeyNames are all set
        /// before base.InitPage, which works from them; the first load then runs the standard query
        /// to fill the grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071; UMName = "线缆销售报价单运费";
            CurMaster = Master;
            ModuleGV = grdContentGrid;

            CurEntity = entity;

            //格式控件定义
            sURLTarget = "BJYFJJQJInfo.aspx";
            PageHeight = 400;
            PageWidth = 500;
            Master.EnableQueryBtn = false;

            // The single data key is read back by name in BeforeDelete, Master_BeforeDeleteAction
            // and moduleGV_RowDataBound, so renaming the column means changing all four places.
            DataKeyNames = new String[] { "XLXSBJYFJJQJ_YFJJQH" };

            if (!IsPostBack)
            {

            }
            base.InitPage();


            // Runs only on the first request; postbacks do not requery here, and the grid is
            // rebound by the delete and paging handlers instead.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }


        /// <summary>
        /// The SQL is set before the base query runs so that the base query uses it; the grid is
        /// then bound through the entity with the current session.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdContentGrid, tSession);
        }

        /// <summary>
        /// Passes the selected row's trimmed key to the entity as a parameter before the base
        /// delete, so a row must already be selected when this runs.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSBJYFJJQJ_YFJJQH", grdContentGrid.SelectedDataKey["XLXSBJYFJJQJ_YFJJQH"].ToString().Trim());
         
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Vetoes the delete when the base check fails or when XLXSBJDQYFB4 has any row with this
        /// zone number. Single quotes in the key are doubled so that it stays inside the SQL
        /// literal; for example, key A'B is sent as 'A''B'.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            bool val = base.Master_BeforeDeleteAction(sender, e);
            if (val == false) return false;

            if (CMISproDataBase.ExistsRecord("DBERP", string.Format(@"select 1 from XLXSBJDQYFB4 where XLXSBJDQYFB4_YFJJQH='{0}'", grdContentGrid.SelectedDataKey["XLXSBJYFJJQJ_YFJJQH"].ToString().Trim().Replace("'", "''"))) == true)
            {
                ShowMessage("计件区间已维护运率，不允许删除！");
                return false;
            }


            return val;
        }



        /// <summary>
        /// After a successful delete, reloads the grid and clears the selection so no selected
        /// index points at the removed row.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (base.Master_AfterDeleteAction(sender, e) == false) return false;
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;

        }


        /// <summary>
        /// For data rows only, the row's key is added to LinkPageParam before the base handler
        /// runs, so that the value is already in place when the base handler executes.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJYFJJQJ_YFJJQH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYFJJQJ_YFJJQH"].ToString().Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Sets the SQL and clears the selection before the base paging, so the old selected index
        /// is not applied to a different row on the new page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Builds a fixed query with no filter conditions, ordered by zone number. The CASE turns
        /// each packaging material code into its Chinese label and any other code into an empty
        /// string, and it keeps the column alias, so the grid shows the label in place of the code.
        /// </summary>
        private string GetSQL()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("select XLXSBJYFJJQJ_YFJJQH,XLXSBJYFJJQJ_YFJJQJMC,XLXSBJYFJJQJ_PJWJSX,");
            sb.AppendLine(" case XLXSBJYFJJQJ_PJCZ  when 'TMP' then '铁木盘'  when 'QTP' then '全铁盘' when 'QMP' then '全木盘'  when 'CKTMP' then '出口铁木盘' ");
            sb.AppendLine("  when 'JGTMP' then '加固铁木盘' when 'JGCKTMP' then '加固出口铁木盘' else '' end as  XLXSBJYFJJQJ_PJCZ,");
            sb.AppendLine("       XLXSBJYFJJQJ_PJWJXX,XLXSBJYFJJQJ_YFJSGS,XLXSBJYFJJQJ_WHR,XLXSBJYFJJQJ_WHRID,XLXSBJYFJJQJ_WHSJ ");
            sb.AppendLine("from XLXSBJYFJJQJ ");
            sb.AppendLine("where 1=1 ");
            sb.AppendLine("order by XLXSBJYFJJQJ_YFJJQH");
            return sb.ToString();
            
        }
        #region 属性
        /// <summary>
        /// Casts the page's master page; a page that uses a different master throws
        /// InvalidCastException on first access.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)((System.Web.UI.Page)this).Master;
            }
        }




        #endregion 属性


    }


    /// <summary>
    /// 线缆销售报价分类公式设置
    /// </summary>
    public class BJFL_ZDXJGSInfo : SingleCardBase
    {
        /// <summary>
        /// Assigned as CurEntity for the base class; the formula itself is saved with direct SQL in
        /// btnOK_Click, not through this entity.
        /// </summary>
        private QuoteCategoryEntity entity = new QuoteCategoryEntity();
         protected Table CalcTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel GtLabel24;

        protected LinkButton LinkCLCB;
        protected LinkButton BaseJudgeLink;
        protected LinkButton LinkJGBBJ;
        protected LinkButton LinkCPBJ;




        protected LinkButton MinPriceLink;
        protected HtmlTableRow Row1;

        protected HtmlTableRow PieceRateRow1;
        protected LinkButton LinkJJ01;
        protected LinkButton LinkJJ02;
        protected LinkButton LinkJJ03;
        protected LinkButton LinkJJ04;
        protected LinkButton LinkJJ05;
        protected HtmlTableRow Row2;

        protected HtmlTableRow PieceRateRow2;
        protected LinkButton LinkJJ06;
        protected LinkButton LinkJJ07;
        protected LinkButton LinkJJ08;
        protected LinkButton LinkJJ09;
        protected LinkButton LinkJJ10;

        protected LinkButton LinkYZ01;
        protected LinkButton LinkYZ02;
        protected LinkButton LinkYZ03;
        protected LinkButton LinkYZ04;
        protected LinkButton LinkYZ05;
        protected LinkButton LinkYZ06;
        protected LinkButton LinkYZ07;
        protected LinkButton LinkYZ08;
        protected LinkButton LinkYZ09;
        protected LinkButton LinkYZ10;
        protected LinkButton LinkYZ11;
        protected LinkButton LinkYZ12;
        protected LinkButton LinkYZ13;
        protected LinkButton LinkYZ14;
        protected LinkButton LinkYZ15;
        protected LinkButton LinkYZ16;
        protected LinkButton LinkYZ17;
        protected LinkButton LinkYZ18;
        protected LinkButton LinkYZ19;
        protected LinkButton LinkYZ20;

        protected gtLabel MinPriceLabel;
        protected gtTextBox FormulaTextBox;
        protected gtLabel GtLabel2;

        protected gtLabel GtLabel1;
        protected HiddenField txtValue;




        /// <summary>
        /// Key of the category being edited, taken from page parameter BJFLID. It is set again in
        /// btnOK_Click, and that value is the one used in the UPDATE.
        /// </summary>
        string sBJFLID = "";



        /// <summary>
        /// Two page parameters select the mode: the presence of JSJGS means the settlement formula
        /// (title, MinPriceLink, label text and saved column), and MXBH equal to JGE means a larger
        /// dialog with the extra factor rows shown. All master toolbar buttons are turned off, so
        /// only this page's OK and cancel handlers act.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860023; UMName = "线缆销售报价分类";
            CurMaster = Master;
            CurEntity = entity;

            Master.EnableAttachBtn = false;

            if (PageParam.ContainsKey("JSJGS"))
            {
                Title="结算价公式";
            }


            if (PageParam.GetRTrimString("MXBH").Equals("JGE"))
            {
                PageWidth = 700;
                PageHeight = 600;

            }
            else
            {
                PageWidth = 500;
                PageHeight = 500;
            }

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;


            base.InitPage();


            // Runs on every request, postbacks included: everything optional is hidden first, then
            // shown again below according to the mode.
            MinPriceLink.Visible = false;

            Row1.Visible = false;
            Row2.Visible = false;

            PieceRateRow1.Visible = false;
            PieceRateRow2.Visible = false;


            sBJFLID = PageParam.GetRTrimString("BJFLID");

            if (PageParam.GetRTrimString("MXBH").Equals("JGE"))
            {
                Row1.Visible = true;
                Row2.Visible = true;
                PieceRateRow1.Visible = true;
                PieceRateRow2.Visible = true;
            }

            if (PageParam.ContainsKey("JSJGS"))
            {
                MinPriceLink.Visible = true;
                MinPriceLabel.Text = "结算价公式：";
            }

            // InitControl runs only on the first load, so on postback the text box keeps what the
            // user has built.
            if (!IsPostBack)
            {
                InitControl();

            }
        }


        /// <summary>
        /// Each click handler appends a token to the end of the formula with no separator, so the
        /// user must type operators in between; for example, "成本×" followed by a click on the
        /// list-price link gives "成本×表价".
        /// </summary>
        protected void LinkCLCB_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + "成本";
        }

        protected void LinkJGBJJ_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + "基价";

        }

        protected void LinkJGBBJ_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + "表价";

        }

        protected void LinkCPBJ_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + "报价";
        }


        protected void LinkZDXJ_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + "最低限价";
        }

        /// <summary>
        /// Appends the link's own trimmed caption, which InitControl sets from the factor
        /// dictionary only in JGE mode.
        /// </summary>
        protected void LinkJJ01_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ01.Text.Trim();
        }

        protected void LinkJJ02_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ02.Text.Trim();

        }

        protected void LinkJJ03_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ03.Text.Trim();

        }

        protected void LinkJJ04_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ04.Text.Trim();
        }

        protected void LinkJJ05_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ05.Text.Trim();
        }

        protected void LinkJJ06_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ06.Text.Trim();
        }


        protected void LinkJJ07_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ07.Text.Trim();
        }

        protected void LinkJJ08_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ08.Text.Trim();
        }

        protected void LinkJJ09_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ09.Text.Trim();
        }

        protected void LinkJJ10_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkJJ10.Text.Trim();
        }





        /// <summary>
        /// Appends the link's own trimmed caption, which InitControl sets from the factor
        /// dictionary's BJ keys.
        /// </summary>
        protected void LinkYZ01_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ01.Text.Trim();
        }




        protected void LinkYZ02_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ02.Text.Trim();
        }

        protected void LinkYZ03_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ03.Text.Trim();
        }

        protected void LinkYZ04_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ04.Text.Trim();
        }

        protected void LinkYZ05_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ05.Text.Trim();
        }

        protected void LinkYZ06_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ06.Text.Trim();
        }
        protected void LinkYZ07_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ07.Text.Trim();
        }

        protected void LinkYZ08_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ08.Text.Trim();
        }

        protected void LinkYZ09_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ09.Text.Trim();
        }

        protected void LinkYZ10_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ10.Text.Trim();
        }
        protected void LinkYZ11_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ11.Text.Trim();
        }
        protected void LinkYZ12_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ12.Text.Trim();
        }
        protected void LinkYZ13_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ13.Text.Trim();
        }
        protected void LinkYZ14_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ14.Text.Trim();
        }
        protected void LinkYZ15_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ15.Text.Trim();
        }
        protected void LinkYZ16_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ16.Text.Trim();
        }
        protected void LinkYZ17_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ17.Text.Trim();
        }
        protected void LinkYZ18_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ18.Text.Trim();
        }
        protected void LinkYZ19_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ19.Text.Trim();
        }
        protected void LinkYZ20_Click(object sender, EventArgs e)
        {
            FormulaTextBox.Text = FormulaTextBox.Text + LinkYZ20.Text.Trim();
        }



        /// <summary>
        /// The order is: check factor names, encode the formula, check its length, test-evaluate
        /// it, and only then save, notify the cache and refresh the opener. Any failed check shows
        /// a message and returns before anything is written.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();

            sBJFLID = PageParam.GetRTrimString("BJFLID");



            //有因子设置的用公式计算
            if (!FormulaTextBox.Text.Trim().Equals(""))
            {
                // Counts rows per distinct XLXSTZYZ_YZMC for BJD, so the number of result rows
                // equals the number of distinct names. Exactly 20 are required; for example, 20
                // factors where two share a name give 19 groups, and the save is rejected.
                sql.Clear();
                sql.Add("select count(1) from XLXSTZYZ ");
                sql.Add("where XLXSTZYZ_MXBH ='BJD' ");
                sql.Add(" group by XLXSTZYZ_YZMC ");
                DataSet dsyz = db.OpenDataSet(sql);

                //为解决公式中引用因子名称只有一个字符时，无法引用，扩展因子名称为特定的BJ01，BJ02...BJ20格式（20个为固定表数量）
                if (dsyz.Tables[0].Rows.Count != 20)
                {
                    ShowMessage("报价单因子名称存在重复！");
                    return;
                }


                // The same distinct-name check for the JZJ factors, which requires exactly 10
                // groups in JGE mode.
                if (PageParam.GetRTrimString("MXBH").Equals("JGE"))
                {
                    sql.Clear();
                    sql.Add("select count(1) from XLXSTZYZ ");
                    sql.Add("where XLXSTZYZ_MXBH ='JZJ' ");
                    sql.Add(" group by XLXSTZYZ_YZMC ");
                    DataSet dsyz1 = db.OpenDataSet(sql);

                    if (dsyz1.Tables[0].Rows.Count != 10)
                    {
                        ShowMessage("价格表因子名称存在重复！");
                        return;
                    }


                }



                // Converts the displayed formula to its coded form in the hidden field. If
                // XLBJDUtils.SubStringFunc with limit 250 returns anything different, the formula
                // is treated as too long and is not saved.
                txtValue.Value = QuotationCategoryEntity.GetZDXJGSBM(this.FormulaTextBox.Text.Trim());
                string evalvalue = txtValue.Value;

                evalvalue = XLBJDUtils.SubStringFunc(txtValue.Value, 250);

                if (!evalvalue.Equals(txtValue.Value))
                {
                    ShowMessage("公式超长！");
                    return;
                }

                gtExpression exp = new gtExpression();
                // For a trial evaluation, spaces are removed, each code is replaced by a fixed
                // sample number and × by *, so that gtExpression can parse it; for example,
                // CLCB×BJ01 becomes 7.1*1.2, which evaluates to 8.52. The result in fltyj is not
                // used afterwards, so this step only checks that the formula parses.
                evalvalue = evalvalue.Replace(" ", "").Replace("CLCB", "7.1").Replace("JGBJJ", "9.4").Replace("JGBBJ", "5.2").Replace("CPBJ", "11.2").Replace("×", "*").Replace("ZDXJ", "10");

                evalvalue = evalvalue.Replace("BJ01", "1.2").Replace("BJ02", "1.6").Replace("BJ03", "2.3").Replace("BJ04", "3.1").Replace("BJ05", "3.6");
                evalvalue = evalvalue.Replace("BJ06", "4.5").Replace("BJ07", "4.6").Replace("BJ08", "5.1").Replace("BJ09", "6.4").Replace("BJ10", "8.1");
                evalvalue = evalvalue.Replace("BJ11", "1.2").Replace("BJ12", "1.6").Replace("BJ13", "2.3").Replace("BJ14", "3.1").Replace("BJ15", "3.6");
                evalvalue = evalvalue.Replace("BJ16", "4.5").Replace("BJ17", "4.6").Replace("BJ18", "5.1").Replace("BJ19", "6.4").Replace("BJ20", "8.1");

                // The JZnn codes are substituted only in JGE mode, so a JZ code in any other mode
                // stays in the text and the evaluation reaches the catch below.
                if (PageParam.GetRTrimString("MXBH").Equals("JGE"))
                {
                    evalvalue = evalvalue.Replace("JZ01", "1.2").Replace("JZ02", "1.6").Replace("JZ03", "2.3").Replace("JZ04", "3.1").Replace("JZ05", "3.6");
                    evalvalue = evalvalue.Replace("JZ06", "4.5").Replace("JZ07", "4.6").Replace("JZ08", "5.1").Replace("JZ09", "6.4").Replace("JZ10", "8.1");
                }


                // Any exception from Evaluate or RoundX is reported as a syntax error, and nothing
                // is written.
                double fltyj = 0;
                try
                {
                    fltyj = NumberUtils.RoundX(exp.Evaluate(evalvalue), 4);
                }
                catch
                {
                    ShowMessage("公式存在语法错误！");
                    return;
                }




            }
            else
            {
                // An empty formula skips every check and clears the stored value.
                txtValue.Value = "";
            }



            //保存公式
            if (PageParam.ContainsKey("JSJGS"))
            {
                sql.Clear();
                sql.Add(" UPDATE XLXSBJFL SET XLXSBJFL_JSJGS = :pXLXSBJFL_ZDXJGS where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID ");
                sql.ParamByName("pXLXSBJFL_ZDXJGS").Value = txtValue.Value;
                sql.ParamByName("pXLXSBJFL_BJFLID").Value = sBJFLID;
                db.ExecSQL(sql);
            }
            else
            {
                sql.Clear();
                sql.Add(" UPDATE XLXSBJFL SET XLXSBJFL_ZDXJGS = :pXLXSBJFL_ZDXJGS where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID ");
                sql.ParamByName("pXLXSBJFL_ZDXJGS").Value = txtValue.Value;
                sql.ParamByName("pXLXSBJFL_BJFLID").Value = sBJFLID;
                db.ExecSQL(sql);
            }




            // Tells the cache layer that XLXSBJFL changed, after the UPDATE has run.
            CacheNotify.TableIsUpdated("DBERP", "XLXSBJFL");

            // Queues a click on the opener's button whose id came in btnRefreshCID, then a
            // self-close; nothing runs until Execute is called.
            DialogOperationScript dos = new DialogOperationScript(this);
            dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            dos.CloseSelf();


            dos.Execute();




        }


        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without saving anything.
            CloseWindow();
        }

        /// <summary>
        /// 设置页面初始值
        /// </summary>
        private void InitControl()
        {
            // Loads the existing coded formula from the page parameter for the current mode into
            // the hidden field, and its display-name form into the text box; an empty parameter
            // leaves both untouched.
            if (PageParam.ContainsKey("JSJGS"))
            {
                if (!PageParam.GetRTrimString("JSJGS").Equals(""))
                {
                    txtValue.Value = PageParam.GetRTrimString("JSJGS");
                    FormulaTextBox.Text = QuotationCategoryEntity.GetZDXJGSMC(PageParam.GetRTrimString("JSJGS"));
                }

            }
            else
            {
                if (!PageParam.GetRTrimString("ZDXJGS").Equals(""))
                {
                    txtValue.Value = PageParam.GetRTrimString("ZDXJGS");
                    FormulaTextBox.Text = QuotationCategoryEntity.GetZDXJGSMC(PageParam.GetRTrimString("ZDXJGS"));
                }

            }



            //价格表因子名称
            #region 价格表因子名称
            Dictionary<string, string> dic = XLBJDUtils.GetALLYZIDDic();

            // Maps each dictionary key to a link id by removing "BJ", so BJ05 sets LinkYZ05. A JZ
            // key such as JZ03 gives LinkYZJZ03, which is not found, and is skipped.
            foreach (string key in dic.Keys)
            {
                string zt_id = key;
                LinkButton txt = (LinkButton)Master.ContentFormControl.FindControl("LinkYZ" + zt_id.Replace("BJ", "")); //因子名称为BJ01，BJ02...BJ20格式（20个为固定表数量）
                if (txt != null)
                {
                    txt.Text = dic[zt_id];
                }
            }



            // Walks the same dictionary and removes "JZ", so JZ03 sets LinkJJ03, while BJ keys
            // give ids such as LinkJJBJ01 that are not found. Outside JGE mode the JJ links keep
            // their markup captions and their rows stay hidden.
            if (PageParam.GetRTrimString("MXBH").Equals("JGE"))
            {
                foreach (string key in dic.Keys)
                {
                    string zt_id = key;
                    LinkButton txt = (LinkButton)Master.ContentFormControl.FindControl("LinkJJ" + zt_id.Replace("JZ", ""));
                    if (txt != null)
                    {
                        txt.Text = dic[zt_id];
                    }
                }
            }
            #endregion


        }

        /// <summary>
        /// All parts of the pattern are optional, so "-3.5", "", "+" and "." all match, while "1e3"
        /// and "1,5" do not.
        /// </summary>
        public static bool IsNumeric(string value)
        {
            return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
        }






        #region 属性
        public MasterSingleCard Master
        {
            get
            {
                // Casts the page's master page; a page that uses a different master throws
                // InvalidCastException.
                return (MasterSingleCard)((System.Web.UI.Page)this).Master;
            }
        }



        #endregion 属性
    }


  
  
    /// <summary>
    /// 线缆销售报价型号产品体系维护过滤条件
    /// </summary>
    public class ModelAttributeQuery : SingleQueryBase
    {
        /// <summary>
        /// Passed to the base class as CurQueryEntity together with QueryTalbe in Page_Load.
        /// </summary>
        private ModelTypeQueryDefs queryentity = new ModelTypeQueryDefs();
         protected Table QueryTalbe;
        protected gtLabel ModelLabel;
        protected gtComboBox ModelComboBox;

        protected gtLabel AttributeLabel;
        protected gtTextBox AttributeTextBox;
        /// <summary>
        /// InitControl fills the combo box before base.InitPage, and only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860167; UMName = "线缆型号附加属性维护";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            //格式控件定义

            if (!IsPostBack)
            {
                 InitControl();
            }


            base.InitPage();

        }

        private void InitControl()
        {
            // Lists models whose XLXHB_TYBZ is not 'Y', counting null as 'N', with the model ID
            // used as both value and text, sorted by ID.
            TComboBox.SetComboBox("DBERP", ModelComboBox,@"select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);

        }



        #region 属性
        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)((System.Web.UI.Page)this).Master;
            }
        }



        #endregion 属性

    }




    /// <summary>
    /// 线缆 -销售报价单
    /// </summary>
    public class ProductQuoteQuery : TBaseNamedQuery
    {
		/// <summary>
		/// Registers the same model and spec keys as FreightModelQuery, but standard and voltage
		/// use the keys ST and DYDJ in place of XLBZID and DYDJID.
		/// </summary>
		public ProductQuoteQuery()
        {
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            AddFieldDefs("ST", "标准");
            AddFieldDefs("DYDJ", "电压等级");
        }
    }
}

/*
 * Builds a query-only page for one model ID typed into txtXLXHID. For that model it shows rows of
 * links to maintenance dialogs, and each row is shown only when CheckModule passes. Page_Load sets
 * up the page and hides the toolbar buttons; on the first request InitControls fills the category
 * and price-table lists and draws every link row. Changing the category, the price table or the
 * model rebuilds the rows. A link label gains a "√" suffix when the database already holds data
 * for the current model. Each link handler checks the model, then opens a dialog whose callback
 * clicks btnRefresh so the marks are redrawn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.CableSalesQuote;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-card page fixed in query state. Its link rows are driven by the text in txtXLXHID and
    /// the selected values of cbxBJFLID and cbxBJJGB, and it keeps no other state between requests.
    /// Factor links carry composite keys of the form "JGBID,TJYS|YZID[,YZID...]". GetJJYZDic and
    /// GetBJYZDic build these keys; the command handlers and the existence checks split them apart
    /// again.
    /// </summary>
    public class ModelQuotePage : SingleCardBase
    {
        /// <summary>
        /// Controls declared in the markup. Rows whose names end in Space or Line are the spacer
        /// and separator rows, and each is shown or hidden together with its content row.
        /// </summary>
        protected Table CustomButton;
        protected gtButton btnRefresh;
        protected gtLabel lblBJFLID;
        protected gtComboBox cbxBJFLID;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected HtmlTableRow trCPMLSpace;
        protected HtmlTableRow trCPMLLine;
        protected gtLabel lblCPML;
        protected HtmlTableRow trCPML;
        protected LinkButton lblDWZS;
        protected LinkButton lblTJ;
        protected HtmlTableRow trXHJDDZBSpace;
        protected HtmlTableRow trXHJDDZBline;
        protected gtLabel lblXHJDDZ;
        protected HtmlTableRow trXHJDDZB;
        protected LinkButton lblXHJDDZB;
        protected HtmlTableRow trJGMLSpace;
        protected HtmlTableRow trJGMLLine;
        protected gtLabel lblJGB;
        protected HtmlTableRow trJGML;
        protected LinkButton lblBJJGB;
        protected gtLabel lblMH;
        protected gtComboBox cbxBJJGB;
        protected HtmlTableRow trJJYZ1Space;
        protected HtmlTableRow trJJYZ1Line;
        protected gtLabel lblJGBTJYZ;
        protected HtmlTableRow trJJYZ1;
        /// <summary>
        /// lblJJYZ01 to lblJJYZ10 are looked up by name in InitJJYZs as "lblJJYZ" plus a two-digit
        /// slot number. Renaming them breaks that lookup.
        /// </summary>
        protected LinkButton lblJJYZ01;
        protected LinkButton lblJJYZ02;
        protected LinkButton lblJJYZ03;
        protected LinkButton lblJJYZ04;
        protected LinkButton lblJJYZ05;
        protected HtmlTableRow trJJYZ2Space;
        protected HtmlTableRow trJJYZ2;
        protected LinkButton lblJJYZ06;
        protected LinkButton lblJJYZ07;
        protected LinkButton lblJJYZ08;
        protected LinkButton lblJJYZ09;
        protected LinkButton lblJJYZ10;
        protected HtmlTableRow trSYJGB1Space;
        protected HtmlTableRow trSYJGB1Line;
        protected gtLabel lblSYJGB;
        protected HtmlTableRow trSYJGB1;
        /// <summary>
        /// lblSY01 to lblSY20 are looked up by name in InitSYJGBs as "lblSY" plus a two-digit
        /// number. They are laid out in four rows of five.
        /// </summary>
        protected LinkButton lblSY01;
        protected LinkButton lblSY02;
        protected LinkButton lblSY03;
        protected LinkButton lblSY04;
        protected LinkButton lblSY05;
        protected HtmlTableRow trSYJGB2Space;
        protected HtmlTableRow trSYJGB2;
        protected LinkButton lblSY06;
        protected LinkButton lblSY07;
        protected LinkButton lblSY08;
        protected LinkButton lblSY09;
        protected LinkButton lblSY10;
        protected HtmlTableRow trSYJGB3Space;
        protected HtmlTableRow trSYJGB3;
        protected LinkButton lblSY11;
        protected LinkButton lblSY12;
        protected LinkButton lblSY13;
        protected LinkButton lblSY14;
        protected LinkButton lblSY15;
        protected HtmlTableRow trSYJGB4Space;
        protected HtmlTableRow trSYJGB4;
        protected LinkButton lblSY16;
        protected LinkButton lblSY17;
        protected LinkButton lblSY18;
        protected LinkButton lblSY19;
        protected LinkButton lblSY20;
        protected HtmlTableRow trBJYZ1Space;
        protected HtmlTableRow trBJYZ1Line;
        protected gtLabel lblBJDTJYZ;
        protected HtmlTableRow trBJYZ1;
        /// <summary>
        /// lblBJYZ01 to lblBJYZ10 are looked up by name in InitBJYZs in the same way, in two rows
        /// of five.
        /// </summary>
        protected LinkButton lblBJYZ01;
        protected LinkButton lblBJYZ02;
        protected LinkButton lblBJYZ03;
        protected LinkButton lblBJYZ04;
        protected LinkButton lblBJYZ05;
        protected HtmlTableRow trBJYZ2Space;
        protected HtmlTableRow trBJYZ2;
        protected LinkButton lblBJYZ06;
        protected LinkButton lblBJYZ07;
        protected LinkButton lblBJYZ08;
        protected LinkButton lblBJYZ09;
        protected LinkButton lblBJYZ10;

        /// <summary>
        /// Entity handed to the base class as CurEntity in Page_Load. Nothing else in this class
        /// reads it.
        /// </summary>
        private PriceIndexEntity entity = new PriceIndexEntity();

        /// <summary>
        /// The explicit cast throws InvalidCastException if the page's master is not a
        /// MasterSingleCard. Every handler that touches toolbar flags or ContentFormControl goes
        /// through it.
        /// </summary>
        public MasterSingleCard Master
        {       
            get { return (MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// Runs on every request, postbacks included. Module ID, name, master, entity and size are
        /// therefore assigned again each time, before InitPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860100;
            this.UMName = "按型号导航报价";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            
            this.PageHeight = 600;
            this.PageWidth = 1000;


            //屏蔽工具钮
            Master.EnableAttachBtn = false;
            // All editing and printing buttons are disabled because the page only navigates to
            // other modules' dialogs and saves nothing itself.
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableSaveBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnablePrintBtn = false;

            this.InitPage();

            // Query state is set after InitPage on every request.
            this.ControlState = BraraRia.N_MISPRO.TControlState.Query;

            // On postbacks nothing is redrawn here. The event handlers rebuild the rows they
            // affect.
            if (!this.IsPostBack) InitControls();
        }


        #region 自用方法
        
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            // InitCPML and InitXHJDDZB run while txtXLXHID is still empty on the first request, so
            // their existence checks query with an empty model ID.
            InitCPML();
            InitXHJDDZB();
            // GetBJFLID is called separately for the price-table list and for the quote factors
            // instead of reading cbxBJFLID. Each call may run its own query when option BJU019 is
            // empty.
            InitBJFL();
            InitcbxBJJGB(this.GetBJFLID());
            InitBJYZs(this.GetBJFLID());
        }

        /// <summary>
        /// 初始化报价价格表
        /// </summary>
        /// <param name="sBJFLID"></param>
        private void InitcbxBJJGB(string sBJFLID)
        {
            // Everything in the price-table, base-factor and source-table sections is hidden
            // first. Without the module check below, all of those rows stay hidden.
            cbxBJJGB.Visible = false;
            trJGMLLine.Visible = false;
            trJGMLSpace.Visible = false;
            trJGML.Visible = false;

            trJJYZ1.Visible=false;
            trJJYZ2.Visible=false;
            trJJYZ1Line.Visible = false;
            trJJYZ1Space.Visible = false;
            trJJYZ2Space.Visible = false;

            trSYJGB1.Visible = false;
            trSYJGB2.Visible = false;
            trSYJGB3.Visible = false;
            trSYJGB4.Visible = false;
            trSYJGB1Space.Visible = false;
            trSYJGB2Space.Visible = false;
            trSYJGB3Space.Visible = false;
            trSYJGB4Space.Visible = false;
            trSYJGB1Line.Visible = false;

            // Only when module 100860018 passes CheckModule is the combo filled and the dependent
            // rows rebuilt.
            if (this.CheckModule("100860018"))
            {
                cbxBJJGB.Visible =  true;
                trJGMLLine.Visible = true;
                trJGMLSpace.Visible = true;
                trJGML.Visible = true;

                Dictionary<string ,string> dicJj = new Dictionary<string, string>();

                // XLBJDUtils.GetJGBIDByXSQYID is called with empty first and last arguments, the
                // category ID and the current time as a string. Its keys become the item values
                // and its values the displayed texts.
                dicJj = XLBJDUtils.GetJGBIDByXSQYID("",sBJFLID,System.DateTime.Now.ToString(),"");


                cbxBJJGB.ClearItems();
                foreach (KeyValuePair<string ,string> k in dicJj)
                {

                    cbxBJJGB.Items.Add(new ListItem(k.Value, k.Key));
                }
                // Selects the first item so that a price table is always chosen after filling.
                cbxBJJGB.SelectedIndex = 0;
                // Calls the change handler directly with null arguments. The handler ignores both,
                // and it redraws the base-factor and source-table rows for the selected table.
                this.cbxBJJGB_SelectedIndexChanged(null,null);
                cbxBJJGB.Enabled=true;

                // An empty selected value disables the detail link; otherwise the link is enabled
                // and marked when the model is listed in that table.
                if (this.cbxBJJGB.SelectedValue.Trim().Equals(""))
                    this.lblBJJGB.Enabled = false;
                else
                {
                    this.lblBJJGB.Enabled = true;
                    if (this.JGBMLExistXLXHID(this.txtXLXHID.Text.Trim(), this.cbxBJJGB.SelectedValue.Trim()))
                        this.lblBJJGB.Text = "报价价格表√";
                    else
                        this.lblBJJGB.Text = "报价价格表";
                }


                

            }

          
        }

        /// <summary>
        /// 初始化产品目录
        /// </summary>
        private void InitCPML()
        {
            // The product-catalogue row and its spacer rows stay hidden unless module 101421007
            // passes CheckModule.
            trCPML.Visible = false;
            trCPMLLine.Visible = false;
            trCPMLSpace.Visible = false;

            if (this.CheckModule("101421007"))
            {
                trCPML.Visible = true;
                trCPMLLine.Visible = true;
                trCPMLSpace.Visible = true;


                // Each of the two links gets "√" when its own catalogue table already has a row
                // for the trimmed model ID.
                if (this.XHMLExistXLXHID(this.txtXLXHID.Text.Trim()))
                    lblDWZS.Text = "对外展示目录√";
                else
                    lblDWZS.Text = "对外展示目录";

                if (this.TJXHMLExistXLXHID(this.txtXLXHID.Text.Trim()))
                    lblTJ.Text = "调价目录√";
                else
                    lblTJ.Text = "调价目录";
                
            }
        }

        /// <summary>
        /// 初始化报价分类ID数据
        /// </summary>
        private void InitBJFL()
        {

            // Clears the list first so that a repeated call does not append duplicates.
            this.cbxBJFLID.ClearItems();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);

            tSql.Clear();
            // Rows whose TYBZ flag is 'Y' are excluded; a null flag is read as a space and so is
            // kept. Categories that have any rows in XLXSBJFLKH are left out as well.
            tSql.Add("select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,' ')<>'Y'");
            tSql.Add(" and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID) ");
            // When option BJU012 of module 100860000 is set, the list is further limited to the
            // IDs it holds. The filter is built by CMISproDataBase.GetWhereEqual.
            if (!this.GetOption(100860000, "BJU012").Equals(""))
            {
                tSql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", this.GetOption(100860000, "BJU012")));
            }
            // Sorted by XSXH and then by ID. GetBJFLID uses the same filters and ordering, so its
            // fallback is the first entry of this list.
            tSql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID");

            DataSet ds = db.OpenDataSet(tSql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    this.cbxBJFLID.Items.Add(new ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(),ds.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // Preselects the configured or first category. The value is recomputed by GetBJFLID
            // rather than taken from the list just filled.
            this.cbxBJFLID.SelectedValue = this.GetBJFLID();
        }

        /// <summary>
        /// 新型号加点对照表
        /// </summary>
        private void InitXHJDDZB()
        {
            // Same pattern as InitCPML, guarded by module 100860038. The mark reflects whether
            // XLXSJGBXHDZB has rows for the model.
            trXHJDDZB.Visible = false;
            trXHJDDZBline.Visible = false;
            trXHJDDZBSpace.Visible = false;
            if (this.CheckModule("100860038"))
            {
                trXHJDDZB.Visible = true;
                trXHJDDZBline.Visible = true;
                trXHJDDZBSpace.Visible = true;

                if (this.XHJDDZBExistXLXHID(this.txtXLXHID.Text.Trim()))
                    lblXHJDDZB.Text = "型号加点对照表√";
                else
                    lblXHJDDZB.Text = "型号加点对照表";

            }
        }

        /// <summary>
        /// 初始化（基价）否则（出厂价）的调价因子设置
        /// </summary>
        /// <param name="sJGBID"></param>
        private void InitJJYZs(string sJGBID, string sJGCIDS)
        {
            // The factor dictionary is fetched before anything is hidden. It is keyed
            // "JGBID,TJYS|YZIDs", with the joined factor names as values.
            Dictionary<string, string> JJYZDic = GetJJYZDic(sJGBID, sJGCIDS);

            trJJYZ1.Visible = false;
            trJJYZ2.Visible = false;
            trJJYZ1Line.Visible = false;
            trJJYZ1Space.Visible = false;
            trJJYZ2Space.Visible = false;
            // With no factors the rows stay hidden and no link is touched.
            if (!(JJYZDic.Count > 0)) return;
            int iCount = 1;

            foreach (string s in JJYZDic.Keys)
            {
                // On the first key, row 1 is shown and its five links are hidden. Only the slots
                // actually filled below become visible; with three keys, links 04 and 05 stay
                // hidden and row 2 is never shown.
                if (iCount == 1)
                {
                    trJJYZ1.Visible = true;
                    trJJYZ1Line.Visible = true;
                    trJJYZ1Space.Visible = true;

                    lblJJYZ01.Visible = false;
                    lblJJYZ02.Visible = false;
                    lblJJYZ03.Visible = false;
                    lblJJYZ04.Visible = false;
                    lblJJYZ05.Visible = false;
                }
                // Row 2 appears only when a sixth key exists. Its links are then re-shown one by
                // one as slots 06 to 10 are filled.
                if (iCount == 6)
                {
                    trJJYZ2.Visible = true;
                    trJJYZ2Space.Visible = true;

                    lblJJYZ06.Visible = false;
                    lblJJYZ07.Visible = false;
                    lblJJYZ08.Visible = false;
                    lblJJYZ09.Visible = false;
                    lblJJYZ10.Visible = false;
                }

                // Builds the control name from the slot number, so slot 3 gives "lblJJYZ03".
                // FindControl returns null when no control has that name, and the key is then
                // skipped.
                LinkButton o = (LinkButton)Master.ContentFormControl.FindControl("lblJJYZ" + iCount.ToString().PadLeft(2, '0'));
              
                if (o != null)
                {
                    o.Visible = true;
                    // Splits the key for the check. With "P1,4|Y1,Y2" the price table is "P1", the
                    // type is "4" and the factor IDs are "Y1,Y2". The model is checked in the
                    // XLXSJGBYZZ table chosen by that type.
                    if (JJTJBExistXLXHID(this.txtXLXHID.Text.Trim(), s.Split('|')[0].Split(',')[0], s.Split('|')[0].Split(',')[1], s.Split('|')[1]))
                        o.Text = JJYZDic[s] + "√";
                    else
                        o.Text = JJYZDic[s];
                    // The full key travels in CommandArgument to lblJJYZ_command, which splits it
                    // the same way.
                    o.CommandArgument = s;
                }
                iCount++;
            }
        }

        /// <summary>
        /// 初始化所依出厂价价格表
        /// </summary>
        /// <param name="sJGBID"></param>
        private void InitSYJGBs(string sJGBIDS,string sJGCIDS)
        {
            // All four source rows are hidden before the list is read. An empty list therefore
            // leaves the whole section hidden.
            trSYJGB1.Visible = false;
            trSYJGB2.Visible = false;
            trSYJGB3.Visible = false;
            trSYJGB4.Visible = false;
            trSYJGB1Space.Visible = false;
            trSYJGB2Space.Visible = false;
            trSYJGB3Space.Visible = false;
            trSYJGB4Space.Visible = false;
            trSYJGB1Line.Visible = false;
            string sIDS = string.Empty;
            // The JGBIDS list takes precedence over JGCIDS, and the section caption is set to
            // match whichever list is used.
            if (!string.IsNullOrEmpty(sJGBIDS))
            {
                sIDS = sJGBIDS;
                this.lblSYJGB.Text="--所依出厂价价格表---";
            }
            else if (!string.IsNullOrEmpty(sJGCIDS))
            {
                sIDS = sJGCIDS;
                this.lblSYJGB.Text="--所依基价价格表---";
            }
            if (string.IsNullOrEmpty(sIDS)) return;
            // Comma-separated IDs. "A,B,C" gives three links, lblSY01 to lblSY03, in row 1.
            string[] barr=sIDS.Split(',');

            if (barr.Length > 0)
                for (int i = 0; i < barr.Length; i++)
                {
                    int iCount = i + 1;
                    // Rows open at slots 1, 6, 11 and 16. Each opening hides that row's five links
                    // so that only the filled slots are shown; 20 IDs fill all four rows.
                    if (iCount == 1)
                    {
                        trSYJGB1Line.Visible = true;
                        trSYJGB1Space.Visible = true;
                        trSYJGB1.Visible = true;
                        lblSY01.Visible = false;
                        lblSY02.Visible = false;
                        lblSY03.Visible = false;
                        lblSY04.Visible = false;
                        lblSY05.Visible = false;
                    }
                    if (iCount == 6)
                    {
                        trSYJGB2.Visible = true;
                        trSYJGB2Space.Visible = true;
                        lblSY06.Visible = false;
                        lblSY07.Visible = false;
                        lblSY08.Visible = false;
                        lblSY09.Visible = false;
                        lblSY10.Visible = false;
                    }
                    if (iCount == 11)
                    {
                        trSYJGB3.Visible = true;
                        trSYJGB3Space.Visible = true;
                        lblSY11.Visible = false;
                        lblSY12.Visible = false;
                        lblSY13.Visible = false;
                        lblSY14.Visible = false;
                        lblSY15.Visible = false;
                    }
                    if (iCount == 16)
                    {
                        trSYJGB4.Visible = true;
                        trSYJGB4Space.Visible = true;
                        lblSY16.Visible = false;
                        lblSY17.Visible = false;
                        lblSY18.Visible = false;
                        lblSY19.Visible = false;
                        lblSY20.Visible = false;
                    }

                    LinkButton o = (LinkButton)Master.ContentFormControl.FindControl("lblSY" + iCount.ToString().PadLeft(2, '0'));

                    if (o != null)
                    {
                        o.Visible = true;

                        // The mark means the model has a detail row in that source table. The
                        // label text is the table name from GetJGBMCByJGBID, or empty when no
                        // table is found.
                        if (this.JGBMLExistXLXHID(this.txtXLXHID.Text.Trim(), barr[i]))
                            o.Text = this.GetJGBMCByJGBID(barr[i]) + "√";
                        else
                            o.Text = this.GetJGBMCByJGBID(barr[i]);

                        // Appends "|JGC" when the IDs came from JGCIDS and "|JGB" otherwise.
                        // lblSY_command passes this suffix on as the MXBH parameter.
                        if (string.IsNullOrEmpty(sJGBIDS))
                            o.CommandArgument = barr[i] + "|JGC";
                        else
                            o.CommandArgument = barr[i] + "|JGB";
                    }
                }
        }

        /// <summary>
        /// 初始化报价调整因子链接
        /// </summary>
        /// <param name="sBJFLID"></param>
        private void InitBJYZs(string sBJFLID)
        {
            // Both quote-factor rows are hidden before the module check, so without module
            // 100860005 the section never appears.
            trBJYZ1.Visible = false;
            trBJYZ2.Visible = false;
            trBJYZ1Line.Visible = false;
            trBJYZ1Space.Visible = false;
            trBJYZ2Space.Visible = false;
            if (!this.CheckModule("100860005")) return;

            // Factors come from the category's XLXSBJFLYZ links and are grouped by price table
            // into keys, as in GetJJYZDic.
            Dictionary<string, string> BJYZDic = GetBJYZDic(sBJFLID);
            if (!(BJYZDic.Count > 0)) return;

            int iCount = 1;

            foreach (string s in BJYZDic.Keys)
            {
                // Same slot layout as InitJJYZs: row 1 opens at the first key, row 2 at the sixth.
                if (iCount == 1)
                {
                    trBJYZ1Line.Visible = true;
                    trBJYZ1Space.Visible = true;
                    trBJYZ1.Visible = true;
                    lblBJYZ01.Visible = false;
                    lblBJYZ02.Visible = false;
                    lblBJYZ03.Visible = false;
                    lblBJYZ04.Visible = false;
                    lblBJYZ05.Visible = false;
                }
                if (iCount == 6)
                {
                    trBJYZ2.Visible = true;
                    trBJYZ2Space.Visible = true;
                    lblBJYZ06.Visible = false;
                    lblBJYZ07.Visible = false;
                    lblBJYZ08.Visible = false;
                    lblBJYZ09.Visible = false;
                    lblBJYZ10.Visible = false;
                }

                // Name built from the slot number, for example "lblBJYZ07" for the seventh key.
                LinkButton o = (LinkButton)Master.ContentFormControl.FindControl("lblBJYZ" + iCount.ToString().PadLeft(2, '0'));

                if (o != null)
                {                 
                    // The check uses the XLXSBJDYZZ tables chosen by the type part of the key.
                    if (BJTJBExistXLXHID(this.txtXLXHID.Text.Trim(), s.Split('|')[0].Split(',')[0],s.Split('|')[0].Split(',')[1], s.Split('|')[1]))
                        o.Text = BJYZDic[s] + "√";
                    else
                        o.Text = BJYZDic[s];
                    o.Visible = true;
                    o.CommandArgument = s;
                }

                iCount++;
            }
        }

        /// <summary>
        /// 是否已输入型号
        /// </summary>
        /// <returns></returns>
        private bool checkXLXHIDSelected()
        {
            // Whitespace-only input counts as not entered.
            if (string.IsNullOrEmpty(this.txtXLXHID.Text.Trim()))
                return false;
            else
                return true;
        }

        #endregion


        #region gtButton or LinkButton 事件

        /// <summary>
        /// 报价分类ID改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbxBJFLID_OnSelectedIndexChanged(object sender, EventArgs e)
        {
           
            // The category feeds GetJGBIDByXSQYID, so the price-table list is refilled, and
            // through it the base-factor and source rows. The quote factors are then rebuilt for
            // the same category.
            this.InitcbxBJJGB(this.cbxBJFLID.SelectedValue.Trim());
            this.InitBJYZs(this.cbxBJFLID.SelectedValue.Trim());
        }

        /// <summary>
        /// 报价价格表分类发送改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbxBJJGB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Without module 100860018 the handler returns early, leaving the label and all
            // dependent rows as they were.
            if (!this.CheckModule("100860018")) return;
            if (this.JGBMLExistXLXHID(this.txtXLXHID.Text.Trim(), this.cbxBJJGB.SelectedValue.Trim()))
                this.lblBJJGB.Text = "报价价格表√";
            else
                this.lblBJJGB.Text = "报价价格表";

            // Both ID lists of the selected table are read once and passed on. InitJJYZs uses
            // JGCIDS to decide whose factor links to look up.
            string sJGCIDS = this.GetJGCIDs(cbxBJJGB.SelectedValue.Trim());
            string sJGBIDS = this.GetJGBIDs(cbxBJJGB.SelectedValue.Trim());
            this.InitJJYZs(cbxBJJGB.SelectedValue.Trim(), sJGCIDS);
            // When XLBJDUtils.IsJGEJGB is true for the selection, InitSYJGBs is not called and the
            // source rows keep their previous visibility. InitcbxBJJGB hides them before it calls
            // this handler.
            if (XLBJDUtils.IsJGEJGB(cbxBJJGB.SelectedValue.Trim())) return;
            this.InitSYJGBs(sJGBIDS, sJGCIDS);
        }


        /// <summary>
        /// 型号改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtXLXHID_OnTextChanged(object sender, EventArgs e)
        {
            // Redraws every mark for the new model with the same sequence as btnRefresh_Click,
            // minus FormAreaUpdate. The category and price-table lists themselves are not
            // refilled.
            InitCPML();
            this.InitXHJDDZB();
            cbxBJJGB_SelectedIndexChanged(null,null);
    
                this.InitBJYZs(this.cbxBJFLID.SelectedValue.Trim());

        }

        /// <summary>
        /// 产品目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblDWZS_Click(object sender,EventArgs e)
        {
            // Every link handler applies these two checks first: the model must be entered and
            // must exist as an active model in XLXHB. Either failure shows a message and opens
            // nothing.
            if (this.txtXLXHID.Text.Trim().Equals(""))
            {
                this.ShowMessage("请先输入型号！");
                return;
            }

            if (!this.XLXHExist(this.txtXLXHID.Text.Trim())) 
            {
                this.ShowMessage("所输入型号不存在，请检查！");
                return;
            }

            // The dialog gets the catalogue list page with the trimmed model ID as its only
            // parameter.
            TPageParams pp = new TPageParams();
            pp.UrlPath = "../Components/N_XLJC/CPML_XHMLList.aspx";
            pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
            // Defines a browser function CallBackOpenFun that clicks btnRefresh by its client ID.
            // Its name is given to the dialog helper as the callback, and the click leads to
            // btnRefresh_Click, which redraws the marks.
            string script = "function CallBackOpenFun() { document.getElementById('" + this.btnRefresh.ClientID.ToString() + "').click(); }";
            // Opened under module 101421007, the same module whose right InitCPML checks before
            // showing this link.
            OpenFuncModuleDialogWithCallBack(101421007, pp,"CallBackOpenFun", script);
        }

        /// <summary>
        /// 调价目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblTJ_Click(object sender, EventArgs e)
        {
            if (this.txtXLXHID.Text.Trim().Equals(""))
            {
                this.ShowMessage("请先输入型号！");
                return;
            }

            if (!this.XLXHExist(this.txtXLXHID.Text.Trim()))
            {
                this.ShowMessage("所输入型号不存在，请检查！");
                return;
            }

            TPageParams pp = new TPageParams();
            // Same flow as lblDWZS_Click, pointed at the adjustment-catalogue list page.
            pp.UrlPath = "../Components/N_XLJC/CPML_TJXHMLList.aspx";
            pp.AddString("XLXHID",this.txtXLXHID.Text.Trim());
            string script = "function CallBackOpenFun() { document.getElementById('" + this.btnRefresh.ClientID.ToString() + "').click(); }";
            OpenFuncModuleDialogWithCallBack(101421007, pp , "CallBackOpenFun", script);

        }

        /// <summary>
        /// 新型号加点对照表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblXHJDDZB_Click(object sender, EventArgs e)
        {
            if (this.txtXLXHID.Text.Trim().Equals(""))
            {
                this.ShowMessage("请先输入型号！");
                return;
            }

            if (!this.XLXHExist(this.txtXLXHID.Text.Trim()))
            {
                this.ShowMessage("所输入型号不存在，请检查！");
                return;
            }

            TPageParams pp = new TPageParams();
            // Opens the mark-up table list under module 100860038, the module checked by
            // InitXHJDDZB.
            pp.UrlPath = "XHJDDZBList.aspx";
            pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
            string script = "function CallBackOpenFun() { document.getElementById('" + this.btnRefresh.ClientID.ToString() + "').click(); }";
            OpenFuncModuleDialogWithCallBack(100860038, pp, "CallBackOpenFun", script);
        }

       

        /// <summary>
        /// 报价价格表明细
        /// </summary>
        protected void lblBJJGB_Click(object sender, EventArgs e)
        {
            if (this.txtXLXHID.Text.Trim().Equals(""))
            {
                this.ShowMessage("请先输入型号！");
                return;
            }

            if (!this.XLXHExist(this.txtXLXHID.Text.Trim()))
            {
                this.ShowMessage("所输入型号不存在，请检查！");
                return;
            }

            // A price table must be selected, because its ID is sent as JGBID.
            if (this.cbxBJJGB.SelectedValue.Trim().Equals(""))
            {

                this.ShowMessage("请先选择报价价格表！");
                return;
            }

            #region 判断有调价因子的基价价格是否包含该型号

            //判断有调价因子的基价价格是否包含该型号，如果型号不存在则提示
            string sJGCIDS = this.GetJGCIDs(cbxBJJGB.SelectedValue.Trim());
            // When the table has JGCIDS and the model is missing from those tables' details, the
            // dialog is blocked. When only JGBIDS is set, a missing model just shows a message and
            // the dialog still opens.
            string sJGBIDS = this.GetJGBIDs(cbxBJJGB.SelectedValue.Trim());
            if (!string.IsNullOrEmpty(sJGCIDS))
            {
                if (!this.XLXHIDContained(sJGCIDS, this.txtXLXHID.Text.Trim()))
                {
                    this.ShowMessage(string.Format("当前价格表为组合目录价格表，请先在所依基价价格表明细中维护{0}型号报价产品！", this.txtXLXHID.Text.Trim()));
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(sJGBIDS))
            {
                if (!this.XLXHIDContained(sJGBIDS, this.txtXLXHID.Text.Trim()))
                {
                    this.ShowMessage( string.Format("所依价格表明细中未维护{0}型号报价产品！", this.txtXLXHID.Text.Trim()));
                }
            }

            // Rebuilt with the same arguments InitJJYZs used. A model absent from every factor
            // table again only warns.
            Dictionary<string, string> JJYZDic = GetJJYZDic(cbxBJJGB.SelectedValue.Trim(), sJGCIDS);

            if (JJYZDic.Count > 0)
            {
                if (!this.XLXHIDContained(JJYZDic, this.txtXLXHID.Text.Trim()))
                {
                    this.ShowMessage( string.Format("调价因子调价表中未维护{0}型号报价产品！", this.txtXLXHID.Text.Trim()));
                }
            }

            #endregion 判断有调价因子的基价价格是否包含该型号

            TPageParams pp = new TPageParams();
            pp.UrlPath = "XLJGB_JGBMXList.aspx";
            pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
            // MXBH is "JGE" for tables that XLBJDUtils.IsJGEJGB accepts and "JGB" otherwise.
            // lblSY_command uses the same page with "JGB" or "JGC".
            if(XLBJDUtils.IsJGEJGB(cbxBJJGB.SelectedValue.Trim()))
                pp.AddString("MXBH", "JGE");
            else
                pp.AddString("MXBH", "JGB");
            pp.AddString("JGBID", this.cbxBJJGB.SelectedValue.Trim());
            string script = "function CallBackOpenFun() { document.getElementById('" + this.btnRefresh.ClientID.ToString() + "').click(); }";
            OpenFuncModuleDialogWithCallBack(100860001, pp,"CallBackOpenFun", script);
        }

        /// <summary>
        /// 调价因子
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblJJYZ_command(object sender, CommandEventArgs e)
        {
            if (this.txtXLXHID.Text.Trim().Equals(""))
            {
                this.ShowMessage("请先输入型号！");
                return;
            }

            if (!this.XLXHExist(this.txtXLXHID.Text.Trim()))
            {
                this.ShowMessage("所输入型号不存在，请检查！");
                return;
            }

            string script = "function CallBackOpenFun() { document.getElementById('" + this.btnRefresh.ClientID.ToString() + "').click(); }";

            // The argument is the key from GetJJYZDic. For "P1,4|Y1,Y2", sJGBID is "P1", sTJYS is
            // "4" and sXLXHID is "Y1,Y2", which is sent as TJYZID.
            string sArg = e.CommandArgument.ToString().Trim();
            string sXLXHID = sArg.Split('|')[1];
            string sTJYS = sArg.Split('|')[0].Split(',')[1];
            string sJGBID = sArg.Split('|')[0].Split(',')[0];

            TPageParams pp = new TPageParams();

            // The cases cover 1, 4, 5, 6 and 8, the types GetJJYZDic's query allows. Each type
            // opens its own list page under its own module ID; any other type opens nothing.
            switch (sTJYS)
            {
                case "1":
                    pp.UrlPath = "CLQDYZList.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860017, pp, "CallBackOpenFun",script);
                    break;
                case "4":
                    pp.UrlPath = "TZYZJJ4List.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860047, pp, "CallBackOpenFun", script);
                    break;
                case "5":
                    pp.UrlPath = "TZYZJJ5List.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860058, pp, "CallBackOpenFun", script);
                    break;
                case "6":
                    pp.UrlPath = "TZYZJJ6List.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860059, pp, "CallBackOpenFun", script);
                    break;
                case "8":
                    pp.UrlPath = "TZYZJJ8List.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860096, pp, "CallBackOpenFun", script);                              
                    break;
                default:
                    break;
            }


        }
       
        /// <summary>
        //  所依出厂价链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblSY_command(object sender, CommandEventArgs e)
        {
            if (this.txtXLXHID.Text.Trim().Equals(""))
            {
                this.ShowMessage("请先输入型号！");
                return;
            }

            if (!this.XLXHExist(this.txtXLXHID.Text.Trim()))
            {
                this.ShowMessage("所输入型号不存在，请检查！");
                return;
            }

          

            // The argument set by InitSYJGBs is "ID|JGB" or "ID|JGC": the ID becomes JGBID and the
            // suffix becomes MXBH.
            string sArg = e.CommandArgument.ToString().Trim();

            TPageParams pp = new TPageParams();
            pp.UrlPath = "XLJGB_JGBMXList.aspx";
            pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
            pp.AddString("MXBH", sArg.Split('|')[1]);
            pp.AddString("JGBID", sArg.Split('|')[0]);
            string script = "function CallBackOpenFun() { document.getElementById('" + this.btnRefresh.ClientID.ToString() + "').click(); }";
            OpenFuncModuleDialogWithCallBack(100860001, pp, "CallBackOpenFun", script);
        }

        /// <summary>
        /// 报价调整因子
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblBJYZ_command(object sender, CommandEventArgs e)
        {
            if (this.txtXLXHID.Text.Trim().Equals(""))
            {
                this.ShowMessage("请先输入型号！");
                return;
            }

            if (!this.XLXHExist(this.txtXLXHID.Text.Trim()))
            {
                this.ShowMessage("所输入型号不存在，请检查！");
                return;
            }

            string script = "function CallBackOpenFun() { document.getElementById('" + this.btnRefresh.ClientID.ToString() + "').click(); }";

            // Split exactly as in lblJJYZ_command. Here the key comes from GetBJYZDic.
            string sArg = e.CommandArgument.ToString().Trim();
            string sXLXHID = sArg.Split('|')[1];
            string sTJYS = sArg.Split('|')[0].Split(',')[1];
            string sJGBID = sArg.Split('|')[0].Split(',')[0];

            TPageParams pp = new TPageParams();

            // The cases cover 4, 5, 7, A and E, matching GetBJYZDic's filter, with a separate page
            // and module ID for each.
            switch (sTJYS)
            {
                case "4":
                    pp.UrlPath = "TZYZBJ4List.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860028, pp, "CallBackOpenFun", script);
                    break;
                case "5":
                    pp.UrlPath = "TZYZBJ5List.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860029, pp, "CallBackOpenFun", script);
                    break;
                case "7":
                    pp.UrlPath = "TZYZBJ7List.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860031, pp, "CallBackOpenFun", script);
                    break;
                case "A":
                    pp.UrlPath = "TZYZBJAList.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860041, pp, "CallBackOpenFun", script);                    
                    break;
                case "E":
                    pp.UrlPath = "TZYZBJEList.aspx";
                    pp.AddString("JGBID", sJGBID);
                    pp.AddString("TJYZID", sXLXHID);
                    pp.AddString("XLXHID", this.txtXLXHID.Text.Trim());
                    OpenFuncModuleDialogWithCallBack(100860086, pp, "CallBackOpenFun", script);
                    break; 
                default:
                    break;
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {

            // Target of every dialog callback. It reruns the model-dependent redraws but leaves
            // the category and price-table lists untouched.
            InitCPML();
            this.InitXHJDDZB();
            cbxBJJGB_SelectedIndexChanged(null, null);
            this.InitBJYZs(this.cbxBJFLID.SelectedValue.Trim());

            //刷新保存按钮状态
            this.FormAreaUpdate();
        }

        #endregion

        #region 自用方法

        /// <summary>
        /// 核查模块操作权限
        /// </summary>
        /// <param name="sUMID"></param>
        /// <returns></returns>
        private bool CheckModule(string  sUMID)
        {
            // Both conditions must hold: the module is active and the current user's right on it
            // has Open set.
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight ur = OpRightUtils.GetUserRight(this.tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && ur.Open;
        }

        public bool XLXHExist(string sXLXHID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Models whose TYBZ flag is 'Y' count as missing, while a null flag is read as 'N' and
            // counts. The parameter is trimmed before binding.
            tSql.Add("select 1 from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_XLXHID=:pXLXHID");
            tSql.ParamByName("pXLXHID").Value = sXLXHID.Trim();
            return db.OpenDataSet(tSql).Tables[0].Rows.Count > 0;
            
        }

        /// <summary>
        /// 获取基价ID
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <returns></returns>
        private string GetJGCIDs(string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Returns the trimmed first-row value, or "" when the table ID has no row. A null
            // column also gives "", since DBNull converts to an empty string. InitSYJGBs splits
            // the result on commas.
            tSql.Add(" select XLXSJGB_JGCIDS  from XLXSJGB where XLXSJGB_JGBID=:pJGBID ");
            tSql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            { 
                    return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }
        /// <summary>
        /// 获取依据价格表ID
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <returns></returns>
        private string GetJGBIDs(string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Same as GetJGCIDs but reads the JGBIDS column; callers treat the result as a
            // comma-separated list too.
            tSql.Add(" select XLXSJGB_JGBIDS  from XLXSJGB where XLXSJGB_JGBID=:pJGBID ");
            tSql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            { 
                    return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// 型号是否包含
        /// </summary>
        /// <param name="sJGCIDS"></param>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        private bool XLXHIDContained(string sJGCIDS,string sXLXHID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            tSql.Add(" select XLXSJGBMX_XLXHID from XLXSJGBMX where 1=1 and XLXSJGBMX_XLXHID=:pXLXHID ");
            // With an empty list no price-table filter is added, and any detail row for the model
            // makes the result true.
            if (!sJGCIDS.Equals(""))
            {
                tSql.Add("and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS));
            }
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            DataSet ds = db.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 型号是否包含
        /// </summary>
        /// <param name="JJYZDic"></param>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        private bool XLXHIDContained(Dictionary<string, string> JJYZDic, string sXLXHID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            // Returns true at the first factor group whose table holds the model for that price
            // table and those factor IDs. It returns false when none does, including for an empty
            // dictionary.
            foreach (string s in JJYZDic.Keys)
            {
                string sTableName = string.Empty;
                // The type part of the key picks the XLXSJGBYZZ table; a type outside 1, 4, 5, 6
                // and 8 leaves the name empty, and that key is skipped.
                if (s.Split('|')[0].Split(',')[1].Equals("1"))
                    sTableName = "XLXSJGBYZZ1";
                if (s.Split('|')[0].Split(',')[1].Equals("4"))
                    sTableName = "XLXSJGBYZZ4";
                if (s.Split('|')[0].Split(',')[1].Equals("5"))
                    sTableName = "XLXSJGBYZZ5";
                if (s.Split('|')[0].Split(',')[1].Equals("6"))
                    sTableName = "XLXSJGBYZZ6";
                if (s.Split('|')[0].Split(',')[1].Equals("8"))
                    sTableName = "XLXSJGBYZZ8";

                if (!string.IsNullOrEmpty(sTableName))
                {

                    tSql.Clear();
                    // The factor condition is built with the column name "{0}_YZID" and joined to
                    // the text before string.Format runs. The table name is therefore substituted
                    // there too, as long as GetWhereEqual keeps the column name as given.
                    tSql.Add(string.Format(@" select {0}_XLXHID from {0} where 1=1 and {0}_XLXHID=:pXLXHID and {0}_JGBID=:pJGBID  and " + CMISproDataBase.GetWhereEqual("{0}_YZID", s.Split('|')[1]), sTableName));

                    tSql.ParamByName("pXLXHID").Value = sXLXHID;
                    tSql.ParamByName("pJGBID").Value = s.Split('|')[0].Split(',')[0];

                    DataSet ds = db.OpenDataSet(tSql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取调价因子
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <param name="sJGCIDs"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetJJYZDic(string sJGBID, string sJGCIDs)
        {

            Dictionary<string, string> BJYZDic = new Dictionary<string, string>();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Selects factors linked through XLXSJGBYZ, limited to types 1, 4, 5, 6 and 8 with
            // MXBH 'JZJ'. Sorting by JGBID and then YZID keeps each table's factors adjacent for
            // the grouping loop.
            tSql.Add(@"select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JGBID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,XLXSTZYZ_MXBH from XLXSTZYZ
                        where ( exists( select 1 from XLXSJGBYZ 
                                                where XLXSTZYZ_YZID=XLXSJGBYZ_YZID ");
            // With no JGCIDs the links of the price table itself are used; otherwise the links of
            // every table in the JGCIDs list are used.
            if (sJGCIDs.Equals(""))
            {
                tSql.Add("   and XLXSJGBYZ_JGBID=:pJGBID ");
                tSql.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                tSql.Add("   and "+CMISproDataBase.GetWhereEqual("XLXSJGBYZ_JGBID",sJGCIDs));
            }
            tSql.Add(@"       )
                          ) 
                          and(
		                        XLXSTZYZ_TJYS in('1','4','5','6','8') and XLXSTZYZ_MXBH='JZJ'
	                          )
                        order by XLXSTZYZ_JGBID,XLXSTZYZ_YZID");



            // Adjacent rows with the same JGBID merge into one entry. Rows (P1,4,Y1,"a"),
            // (P1,5,Y2,"b") and (P2,4,Y3,"c") give "P1,4|Y1,Y2" mapped to "a、b" and "P2,4|Y3"
            // mapped to "c". The type in a key comes from the group's first row only.
            string sKey = "";
            string sValue = "";
            string sJGBID1 = "";
            DataSet ds = db.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for(int i=0;i<ds.Tables[0].Rows.Count;i++)
                {
                    string sYZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sYZMC = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string sTJYS = ds.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim();
                    string sJGBID0 = ds.Tables[0].Rows[i]["XLXSTZYZ_JGBID"].ToString().Trim();
                    string sJJFS = ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    if (i == 0)
                    {
                        sKey = sJGBID0 + "," + sTJYS + "|" + sYZID;
                        sValue = sYZMC;
                        sJGBID1 = sJGBID0;
                    }
                    else
                    {
                        if (sJGBID1.Equals(sJGBID0))
                        {
                            sValue = sValue + "、" + sYZMC;
                            sKey = sKey + "," + sYZID;
                        }
                        else
                        {
                            // When the group's table changes, the finished group is stored. If the
                            // same key occurs again, the first entry is kept.
                            if (!BJYZDic.ContainsKey(sKey)) BJYZDic.Add(sKey, sValue);
                            sKey = sJGBID0 + "," + sTJYS + "|" + sYZID;
                            sValue = sYZMC; 
                            sJGBID1 = sJGBID0;
                        }
                    }
                }
                // Stores the last group, which the loop never flushes itself. With no rows the
                // dictionary is returned empty.
                if (!BJYZDic.ContainsKey(sKey)) BJYZDic.Add(sKey, sValue);
            }
            return BJYZDic;
        }

        /// <summary>
        /// 获取报价因子
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetBJYZDic(string sBJFLID)
        {

            Dictionary<string, string> BJYZDic = new Dictionary<string, string>();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Selects factors linked to the category through XLXSBJFLYZ, limited to types 4, 5, 7,
            // A and E with MXBH 'BJD'. The same ordering feeds the same grouping as in GetJJYZDic.
            tSql.Add(@"select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JGBID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,XLXSTZYZ_MXBH from XLXSTZYZ
                        where exists ( select 1 from XLXSBJFLYZ 
						                        where  XLXSTZYZ_YZID=XLXSBJFLYZ_YZID and XLXSBJFLYZ_BJFLID=:pBJFLID
				                        ) 
                          
                          and XLXSTZYZ_TJYS in ('4','5','7','A','E') and XLXSTZYZ_MXBH='BJD'
                        order by XLXSTZYZ_JGBID,XLXSTZYZ_YZID");
            tSql.ParamByName("pBJFLID").Value = sBJFLID;

            // Grouping identical to GetJJYZDic: a key is "JGBID,TJYS|YZID1,YZID2,...", and the
            // value holds the names joined with "、".
            string sKey = "";
            string sValue = "";
            string sJGBID1 = "";
            DataSet ds = db.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string sYZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sYZMC = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string sTJYS = ds.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim();
                    string sJGBID0 = ds.Tables[0].Rows[i]["XLXSTZYZ_JGBID"].ToString().Trim();
                    string sJJFS = ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    if (i == 0)
                    {
                        sKey = sJGBID0 + "," + sTJYS + "|" + sYZID;
                        sValue = sYZMC;
                        sJGBID1 = sJGBID0;
                    }
                    else
                    {
                        if (sJGBID1.Equals(sJGBID0))
                        {
                            sValue = sValue + "、" + sYZMC;
                            sKey = sKey + "," + sYZID;
                        }
                        else
                        {
                            if (!BJYZDic.ContainsKey(sKey)) BJYZDic.Add(sKey, sValue);
                            sKey = sJGBID0 + "," + sTJYS + "|" + sYZID;
                            sValue = sYZMC;
                            sJGBID1 = sJGBID0;
                        }
                    }
                }
                if (!BJYZDic.ContainsKey(sKey)) BJYZDic.Add(sKey, sValue);
            }
            return BJYZDic;
        }
        
       /// <summary>
        /// 获取价格表名称
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <returns></returns>
        private string GetJGBMCByJGBID(string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Returns the trimmed table name, or "" when no row exists; InitSYJGBs uses it as a
            // link text.
            tSql.Add(" select XLXSJGB_JGBMC  from XLXSJGB where XLXSJGB_JGBID=:pJGBID ");
            tSql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// 该型号产品目录是否已维护
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        private bool XHMLExistXLXHID(string sXLXHID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Each of these Exist methods runs a "top 1" lookup and returns true when at least one
            // row matches.
            tSql.Add("select top 1 XLXSBJXHML_XLXHID from XLXSBJXHML where XLXSBJXHML_XLXHID=:pXLXHID");
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            if (db.OpenDataSet(tSql).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 该型号调价目录是否已维护
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        private bool TJXHMLExistXLXHID(string sXLXHID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            tSql.Add("select top 1 XLXSBJTJXHML_XLXHID from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=:pXLXHID");
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            if (db.OpenDataSet(tSql).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 该型号加点对照表是否已维护
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        private bool XHJDDZBExistXLXHID(string sXLXHID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Matches the model against the BJDXLXHID column of the mark-up comparison table.
            tSql.Add("select top 1 XLXSJGBXHDZB_BJDXLXHID from XLXSJGBXHDZB where XLXSJGBXHDZB_BJDXLXHID=:pXLXHID");
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            if (db.OpenDataSet(tSql).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 该型号价格表目录是否已维护
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        private bool JGBMLExistXLXHID(string sXLXHID, string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // Both the price table and the model must match one detail row.
            tSql.Add("select top 1 XLXSJGBMX_XLXHID from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=:pXLXHID");
            tSql.ParamByName("pJGBID").Value = sJGBID;
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            if (db.OpenDataSet(tSql).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 该型号调价表目录是否已维护
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        private bool JJTJBExistXLXHID(string sXLXHID, string sJGBID,string sTJYS,string sYZID)
        {
            // Callers pass types taken from GetJJYZDic keys, whose query allows only these five
            // values.
            string sTableName=string.Empty;

            if (sTJYS.Equals("1"))
                sTableName="XLXSJGBYZZ1";
            if (sTJYS.Equals("4"))
                sTableName = "XLXSJGBYZZ4";
            if (sTJYS.Equals("5"))
                sTableName = "XLXSJGBYZZ5";
            if (sTJYS.Equals("6"))
                sTableName = "XLXSJGBYZZ6";
            if (sTJYS.Equals("8"))
                sTableName = "XLXSJGBYZZ8";

            // sYZID can be a list such as "Y1,Y2" taken from a grouped key, and it goes through
            // GetWhereEqual. The table name fills every {0}, including the one inside that
            // condition.
            string sSql = string.Format(@" select {0}_XLXHID from {0} where 1=1 and {0}_XLXHID=:pXLXHID and {0}_JGBID=:pJGBID and " + CMISproDataBase.GetWhereEqual("{0}_YZID",sYZID),sTableName );
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            tSql.Add(sSql);
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            tSql.ParamByName("pJGBID").Value = sJGBID;
                if (db.OpenDataSet(tSql).Tables[0].Rows.Count > 0)
                    return true;
                else
                    return false;
        }

        /// <summary>
        /// 报价调价表是否维护
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sJGBID"></param>
        /// <param name="sTJYS"></param>
        /// <param name="sYZID"></param>
        /// <returns></returns>
        private bool BJTJBExistXLXHID(string sXLXHID, string sJGBID, string sTJYS, string sYZID)
        {
            string sTableName = string.Empty;

            // The quote-factor types 4, 5, 7, A and E map to the XLXSBJDYZZ tables. The query is
            // built the same way as in JJTJBExistXLXHID.
            if (sTJYS.Equals("4"))
                sTableName = "XLXSBJDYZZ4";
            if (sTJYS.Equals("5"))
                sTableName = "XLXSBJDYZZ5";
            if (sTJYS.Equals("7"))
                sTableName = "XLXSBJDYZZ7";
            if (sTJYS.Equals("A"))
                sTableName = "XLXSBJDYZZA";
            if (sTJYS.Equals("E"))
                sTableName = "XLXSBJDYZZE";


            string sSql = string.Format(@" select {0}_XLXHID from {0} where 1=1 and {0}_XLXHID=:pXLXHID and {0}_JGBID=:pJGBID and " + CMISproDataBase.GetWhereEqual("{0}_YZID", sYZID), sTableName);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            tSql.Add(sSql);
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            tSql.ParamByName("pJGBID").Value = sJGBID;
            if (db.OpenDataSet(tSql).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取报价分类ID
        /// </summary>
        /// <returns></returns>
        private string GetBJFLID()
        {
            // Option BJU019, read without a module ID, wins when it is set. Otherwise the first
            // category from the same filtered, ordered query as InitBJFL is used, and the result
            // is "" when that query returns no rows.
            string sBJFLID = this.GetOption("BJU019").Trim();
            if (sBJFLID.Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSql = new SqlBuilder(db);

                tSql.Clear();
                tSql.Add("select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,' ')<>'Y'");
                tSql.Add(" and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID) ");
                if (!this.GetOption(100860000, "BJU012").Equals(""))
                {
                    tSql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", this.GetOption(100860000, "BJU012")));
                }
                tSql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID");
                DataSet ds = db.OpenDataSet(tSql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sBJFLID = ds.Tables[0].Rows[0][0].ToString().Trim();
                }
            }
            return sBJFLID;
        }
        #endregion

    }
}

/*
 * Drives a single-query search page for bid records. On the first request it fills the filter
 * lists from the DBERP database and may lock some filters, depending on the BJDLX page parameter.
 * On every request it hands the master, query entity and query table to the base class and then
 * calls InitPage. Before a query runs, QueryLogicValid checks the target, the category and any
 * multi-value spec or model input, then defers to the base check. The twenty adjustment-factor
 * range rows are all hidden and then only those used by the selected category are shown; this runs
 * on every load and in the category-change handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Dialog;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    public partial class BidQueryPage : SingleQueryBase
    {
        /// <summary>
        /// A new instance is created with each page object and handed to the base class as
        /// CurQueryEntity on every load.
        /// </summary>
        private BidInquiryQuery queryentity = new BidInquiryQuery();
        /// <summary>
        /// Hides the inherited Master with a typed view so MasterSingleQuery members are reachable;
        /// the cast throws InvalidCastException if the page sits on a master of another type.
        /// </summary>
        public new MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)base.Master;
            }

        }

        /// <summary>
        /// Runs on every request, postbacks included; only the list building in InitControls is
        /// limited to the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These base-class properties are set on every request, before InitPage is called
            // below.
            this.UMID = 100860069;
            this.UMName = "查询";
            this.CurMaster = this.Master;
            this.CurQueryEntity = queryentity;
            this.CurQueryTable = this.QueryTalbe;

            if (!this.IsPostBack)
            {
                InitControls();
            }
            
            // Called after the assignments above, so they are already in place for whatever
            // InitPage reads.
            this.InitPage();

            //初始化明细调价因子查询范围控件.
            InitTJYZRangeControls(new SqlBuilder(TContextDatabases.GetDatabase("DBERP")));
        }

        /// <summary>
        /// Stops at the first failing rule, shows its message and returns false, in this order: no
        /// query target, no category, mixed price-table types among several categories, several
        /// specs without spec exact match, several models without model exact match; only when all
        /// pass does the base check decide.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            // Trim before the empty test, so a whitespace-only value counts as no choice.
            if (this.QueryTargetBox.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("请选择查询对象！");
                return false;
            }

            if (this.BidCategoryBox.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("请选择报价分类！");
                return false;
            }

            // Several categories arrive as one comma-separated value; each one is looked up and
            // its XLXSBJFL_MXBH is compared with a reference value. Example: "A,B" where A and B
            // share the same MXBH passes, while a different MXBH for B shows the message and stops
            // the query.
            if (this.BidCategoryBox.SelectedValue.Trim().Contains(","))
            {
                string sTMPMXBH = "";
                foreach(string sValue in this.BidCategoryBox.SelectedValue.Trim().Split(','))
                {
                    ComponentCategoryInfo stXLBJFLXX = XLBJDUtils.GetBJFLXX(sValue);
                    // The reference is taken from the first category with a non-empty MXBH; until
                    // then each lookup simply replaces the empty reference.
                    if (sTMPMXBH.Equals("")) sTMPMXBH = stXLBJFLXX.XLXSBJFL_MXBH;
                    if (!sTMPMXBH.Equals(stXLBJFLXX.XLXSBJFL_MXBH))
                    {
                        this.ShowMessage("报价分类价格表类型必须均为表价实时计算价格表或报价价格表！");
                        return false;
                    }
                }
            }
                        
            
            string theGG = this.SpecText.Text.Trim();
            // Both the ASCII comma and the full-width comma separate specs, and empty pieces are
            // dropped, so "A,，B" counts as two entries and "A," as one.
            string[] arGG = theGG.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
            // A single spec may be matched loosely; two or more require the exact-match box to be
            // ticked.
            if(arGG.Length >= 2 && !this.SpecExactCheck.Checked)
            {
                this.ShowMessage("多规格查询时，规格精确匹配必须勾选！");
                return false;
            }

            string theXH = this.ModelNumberText.Text.Trim();
            // Same splitting rule as for specs: "X1，X2" counts as two models and therefore needs
            // model exact match.
            string[] arXH = theXH.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
            if (arXH.Length >= 2 && !this.ModelNumberExactCheck.Checked)
            {
                this.ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }

            // Reached only when every page-specific rule passes.
            return base.QueryLogicValid();
        }

        /// <summary>
        /// Fills every filter control from fixed lists and DBERP queries, and disables some filters
        /// depending on the BJDLX parameter; Page_Load calls it only on the first request.
        /// </summary>
        private void InitControls()
        {
            // Both quantity unit labels show the same trimmed option value.
            this.QuantityUnitLabel.Text = this.GetOption(100860000, "BJU003").Trim();
            this.QuantityEndUnitLabel.Text = this.GetOption(100860000, "BJU003").Trim();

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);

            string sBJDID = PageParam.GetRTrimString("BJDID");
            // With HBBJ, the target, category, payment status, sales person, customer and contact
            // are disabled; with CFBJ, the target, category and bid-number box with its
            // exact-match check are disabled; any other value, including empty, leaves them all
            // enabled.
            string sBJDLX = PageParam.GetRTrimString("BJDLX");
            //如果是从核报价调传入参数查看报价单的话，那么锁定报价分类，防止报价人员自行修改报价分类.
            if(sBJDLX.Equals("HBBJ"))
            {
                QueryTargetBox.Enabled = false;
                BidCategoryBox.Enabled = false;
                PaymentStatusBox.Enabled = false;
                SalesPersonBox.Enabled = false;
                CustomerText.Enabled = false;
                ContactText.Enabled = false;
            }
                //如果是从创建报价调传入参数查看报价单的话，那么锁定报价分类，防止报价人员自行修改报价分类.
            else if (sBJDLX.Equals("CFBJ"))
            {
                QueryTargetBox.Enabled = false;
                BidCategoryBox.Enabled = false;
                txtBJDID.Enabled = false;
                this.BidIdExactCheck.Enabled = false;
            }

            // Fills the workflow-state checked list for XLXSBJ_BJD through the shared workflow
            // helper.
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", this.cbxWFState);

            //初始化查询对象
            QueryTargetBox.ClearItems();
            // ListItem takes the display text first and the code second, so the query side sees
            // BJD or BJDMX.
            QueryTargetBox.Items.Add(new ListItem("报价单主信息", "BJD"));
            QueryTargetBox.Items.Add(new ListItem("报价单明细信息", "BJDMX"));
            QueryTargetBox.ShowValue = false;

            //初始化反馈状态.
            this.PaymentStatusBox.ClearItems();
            // The empty first item gives the box an empty value as a choice alongside the two
            // status values.
            this.PaymentStatusBox.Items.Add(new ListItem("", ""));
            this.PaymentStatusBox.Items.Add(new ListItem("未反馈", "未反馈"));
            this.PaymentStatusBox.Items.Add(new ListItem("已反馈", "已反馈"));
            this.PaymentStatusBox.ShowValue = false;

            //初始化是否中标标志.
            this.BidResultBox.ClearItems();
            // Result codes are the strings 1, 0, 2 and 3; unlike payment status and customisation,
            // no empty item is added here.
            this.BidResultBox.Items.Add(new ListItem("中标", "1"));
            this.BidResultBox.Items.Add(new ListItem("未中标", "0"));
            this.BidResultBox.Items.Add(new ListItem("废标", "2"));
            this.BidResultBox.Items.Add(new ListItem("弃标", "3"));
            this.BidResultBox.ShowValue = false;

            //初始化定制:
            this.DeliveryCycleBox.ClearItems();
            // Customisation codes are Y and N, with an empty item first.
            this.DeliveryCycleBox.Items.Add(new ListItem("", ""));
            this.DeliveryCycleBox.Items.Add(new ListItem("定制", "Y"));
            this.DeliveryCycleBox.Items.Add(new ListItem("非定制", "N"));
            this.DeliveryCycleBox.ShowValue = false;

            //初始化排序方式: 
            this.SortModeBox.ClearItems();
            // Four sort codes, A to D, each paired with its displayed order; no empty item is
            // added.
            this.SortModeBox.Items.Add(new ListItem("报价单号倒序↓", "A"));
            this.SortModeBox.Items.Add(new ListItem("报价单号正序↑", "B"));
            this.SortModeBox.Items.Add(new ListItem("报价日期倒序↓", "C"));
            this.SortModeBox.Items.Add(new ListItem("报价日期正序↑", "D"));


            //初始化线缆包装
            TComboBox.SetComboBox("DBERP", this.SeriesBox, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 AND len(XLBZ_XLBZID) < 10 order by XLBZ_PX,XLBZ_XLBZID", true);

            // The same column feeds both ID and Name, so the list shows the raw level id as its
            // text.
            TComboBox.SetComboBox("DBERP",this.PriceListBox,"select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ",true);
            
            //初始化产品用途
            TComboBox.SetComboBox("DBERP", this.ProductUsageBox, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", true);

            //初始化产品大类
            TComboBox.SetComboBox("DBERP", this.ProductCategoryBox, "select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML where 1=1 order by XLXSCPML_CPMLID", true);


            //初始化报价分类表
            string sSQL = string.Format(@"select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL where 1 =1  "
                );
           
            //报价员只能查询自己有权查看的报价分类
            if (!this.GetOption("BJU012").Equals(""))
            {
                // When the BJU012 option is set, the category list is narrowed to that value; when
                // it is empty, every category is listed, including those given the 停用 suffix by
                // the case expression.
                sSQL += " and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", this.GetOption("BJU012"));
            }

            //最终排序
            sSQL += " order by XLXSBJFL_XSXH,XLXSBJFL_MXBH,XLXSBJFL_BJFLID ";

            SQL.Clear();
            SQL.Add(sSQL);
            // The query above has its ordering appended last, so the optional filter sits before
            // the order by clause.
            DataSet stSet = DB.OpenDataSet(SQL);
            // With no rows the box is not cleared, so any items it already had remain.
            if(stSet.Tables[0].Rows.Count > 0)
            {
                BidCategoryBox.ClearItems();
                foreach(DataRow stRow in stSet.Tables[0].Rows)
                {
                    // Text is the trimmed Name and value is the trimmed category id, which
                    // QueryLogicValid later reads through SelectedValue.
                    BidCategoryBox.Items.Add(new ListItem(stRow["Name"].ToString().Trim(), stRow["XLXSBJFL_BJFLID"].ToString().Trim()));
                }
            }

            // Only companies whose GS_TYBZ is not Y are listed; a null flag counts as N through
            // isnull.
            sSQL = "select rtrim(GS_SYDWID) as ID,rtrim(GS_GSMC) as MC from GS where 1=1 and isnull(GS_TYBZ,'N')<>'Y' order by GS_SYDWID";
            TComboBox.SetComboBox("DBERP", SalesUnitBox, sSQL, true);
            
            sSQL = "select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 order by XSQY_XSQYID";
            TComboBox.SetComboBox("DBERP", SalesAreaBox, sSQL, true);
            
            sSQL = @" SELECT BM_BMID,BM_MC FROM BM where 1=1 ";
            // When HJU006 is set, the department list is limited to that value; the same option
            // also filters the sales person query below.
            if(!string.IsNullOrEmpty(this.GetOption("HJU006").Trim())) 
            {
                sSQL += " and " + CMISproDataBase.GetWhereEqual("BM_BMID", this.GetOption("HJU006").Trim());
            }
            sSQL +=" order by BM_BMID";
            
            TComboBox.SetComboBox("DBERP", SalesDeptBox, sSQL, true);

            SQL.Clear();
            SQL.Add("select XSY_TXY,XSY_ZJM from XSY where 1=1 ");
            if (!string.IsNullOrEmpty(this.GetOption("HJU006").Trim()))
            {
                // The parenthesis opened here is closed by the next Add. This groups the
                // department match with persons whose XSY_BMID is null or blank, so those persons
                // are listed whatever HJU006 holds.
                SQL.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", this.GetOption("HJU006").Trim()));
                SQL.Add(" or isnull(XSY_BMID, ' ') = ' ') ");
            }
            SQL.Add(" order by XSY_ZJM ");
            stSet = DB.OpenDataSet(SQL);

            // The box is cleared before the row check, so with no rows it ends up empty, without
            // even the leading blank item.
            SalesPersonBox.ClearItems();
            if (stSet.Tables[0].Rows.Count > 0)
            {
                SalesPersonBox.Items.Add(new ListItem("", ""));
                for (int i = 0; i < stSet.Tables[0].Rows.Count; i++)
                {
                    string sTXY = stSet.Tables[0].Rows[i][0].ToString().Trim();
                    string sZJM = stSet.Tables[0].Rows[i][1].ToString().Trim();

                    // When a person has no stored XSY_ZJM, one is computed from XSY_TXY with
                    // ConvertZJM; each item text is then ZJM|TXY and its value is TXY alone.
                    if (sZJM.Equals("")) sZJM = CMISproConvert.ConvertZJM(sTXY).Trim();
                    this.SalesPersonBox.Items.Add(new ListItem(sZJM + "|" + sTXY, sTXY));
                }
            }

            SQL.Clear();
            // Submitters come from the distinct id and name pairs already present on XLXSBJD, so
            // one id stored with two different names yields two items with the same value.
            SQL.Add("select distinct XLXSBJD_SQRGH,XLXSBJD_SQR from XLXSBJD  order by XLXSBJD_SQRGH");
            stSet = DB.OpenDataSet(SQL);
            this.SubmitterBox.ClearItems();
            if (stSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < stSet.Tables[0].Rows.Count; i++)
                {
                    string sGH = stSet.Tables[0].Rows[i]["XLXSBJD_SQRGH"].ToString().Trim();
                    string sMC = stSet.Tables[0].Rows[i]["XLXSBJD_SQR"].ToString().Trim();
                    string sZJM = CMISproConvert.ConvertZJM(sMC).Trim();

                    // Unlike sales persons, the ZJM here is always computed from the name; the
                    // text is ZJM|name|id and the value is the id.
                    this.SubmitterBox.Items.Add(new ListItem(sZJM + "|" + sMC + "|" + sGH, sGH));
                }
            }


            // Sets the factor rows against the category list just filled; Page_Load runs the same
            // routine again after this method returns.
            InitTJYZRangeControls(SQL);
        }

        /// <summary>
        /// 型号的关键字.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void txtXLXHID_OnTextChanged(object Sender,EventArgs e)
        {
            // Can only tick model exact match, never untick it; an empty box or a single model
            // leaves it as the user set it.
            if(!this.ModelNumberText.Text.Trim().Equals(""))
            {
                string theXH = this.ModelNumberText.Text.Trim();
                // Splits with the same two separators that QueryLogicValid uses, so both count the
                // same entries.
                string[] arXH = theXH.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
                // This handler ticks model exact match when two or more models are entered.
                if(arXH.Length >= 2)
                {
                    if(!this.ModelNumberExactCheck.Checked)
                    {
                        this.ModelNumberExactCheck.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// 规格的关键字.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void txtXLGGID_OnTextChanged(object Sender, EventArgs e)
        {
            // Can only tick spec exact match, never untick it; an empty box leaves it unchanged.
            if(!this.SpecText.Text.Trim().Equals(""))
            {
                string theGG = this.SpecText.Text.Trim();
                // Entries are counted after splitting on the ASCII comma and dropping empty
                // pieces, so "A,,B" counts as two.
                string[] arGG = theGG.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if(arGG.Length >= 2)
                {
                    if(!this.SpecExactCheck.Checked)
                    {
                        this.SpecExactCheck.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the factor rows for the newly chosen category with a fresh SqlBuilder on DBERP.
        /// </summary>
        protected void cbxBJFLID_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            InitTJYZRangeControls(SQL);
        }

        /// <summary>
        /// 根据报价分类初始化调价因子的可操作性，这里只要作用是隐藏无关的因子，防止用户错选.
        /// </summary>
        private void InitTJYZRangeControls(SqlBuilder SQL)
        {
            //所有报价因子Field.
            Dictionary<string, string> dicALLYZID = XLBJDUtils.GetBJDYZIDDic();

            //全部置为不可见.
            int iIndex = 1;
            // The first pass hides all twenty rows and resets their labels, so rows shown for a
            // previous category never stay visible. A factor missing from the dictionary gets a
            // numbered fallback name.
            while (iIndex <= 20)
            {
                // Index 1 gives BJ01 and index 20 gives BJ20; the two-digit format matches the
                // BJ__ ids returned by GetBJFLUsedYZID.
                string sYZID = string.Format("BJ{0}", iIndex.ToString("00"));
                string sYZMC = (dicALLYZID.ContainsKey(sYZID)) ? dicALLYZID[sYZID] : string.Format("调价因子{0}",iIndex.ToString("00"));
                SetTJYZVisible(iIndex,false,sYZMC);
                iIndex++;
            }


            string sBJFLID = this.BidCategoryBox.SelectedValue.Trim();
            // With no category selected, every row stays hidden.
            if (string.IsNullOrEmpty(sBJFLID)) return;

            //获取当前报价分类所用的调价因子.
            Dictionary<string, string> dicCUTYZID = GetBJFLUsedYZID(SQL, sBJFLID);

            //将使用过的调价因子进行控制
            iIndex = 1;
            // The second pass shows only the rows whose id the category uses; ids outside BJ01 to
            // BJ20 that the query may return, such as BJ21, are never looked at.
            while (iIndex <= 20)
            {
                string sYZID = string.Format("BJ{0}", iIndex.ToString("00"));
                if(!dicCUTYZID.ContainsKey(sYZID)) {iIndex++;continue;}
               
                string sYZMC = (dicALLYZID.ContainsKey(sYZID)) ? dicALLYZID[sYZID] : string.Format("调价因子{0}", iIndex.ToString("00"));
                SetTJYZVisible(iIndex, true, sYZMC);
                iIndex++;
            }
        }

        /// <summary>
        /// 取得某个报价分类使用过的调价因子.
        /// </summary>
        /// <param name="SQL"></param>
        /// <param name="sBJFLID"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetBJFLUsedYZID(SqlBuilder SQL, string sBJFLID)
        {
            // The SqlBuilder comes from the caller and is cleared first, so any text it held is
            // discarded.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            Dictionary<string, string> dicCUTYZID = new Dictionary<string, string>();

            SQL.Clear();
            SQL.Add(" select distinct XLXSBJFLYZ_YZID from XLXSBJFLYZ ");
            SQL.Add(" where 1 = 1 ");
            SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJFLYZ_BJFLID", sBJFLID));
            // In LIKE, each underscore matches exactly one character, so only BJ followed by two
            // characters is kept.
            SQL.Add("   and XLXSBJFLYZ_YZID like 'BJ__' ");

            DataSet stSet = DB.OpenDataSet(SQL);

            foreach (DataRow stRow in stSet.Tables[0].Rows)
            {
                string sYZID = stRow["XLXSBJFLYZ_YZID"].ToString().Trim();
                // Blank ids are skipped and repeats are ignored; the dictionary maps each id to
                // itself and serves only as a set for ContainsKey.
                if (string.IsNullOrEmpty(sYZID)) continue;
                if (!dicCUTYZID.ContainsKey(sYZID))
                {
                    dicCUTYZID.Add(sYZID, sYZID);
                }
            }
            // Empty when the category has no matching factor rows, which leaves every row hidden
            // in the caller.
            return dicCUTYZID;
        }


        /// <summary>
        /// 设置调价因子一行控件是否可见，以及文本
        /// </summary>
        /// <param name="iIndex"></param>
        /// <param name="bVisible"></param>
        /// <param name="sYZMC"></param>
        private void SetTJYZVisible(int iIndex, bool bVisible, string sYZMC)
        {
            // Each index from 1 to 20 drives its own start and end rows and labels, and any other
            // index matches no case and changes nothing. Example: index 3 with name X shows or
            // hides PriceFactor03Row and PriceFactor03EndRow and sets their labels to X始： and X止：.
            switch (iIndex)
            {
                case 1:
                    this.PriceFactor01Row.Visible = bVisible;
                    this.PriceFactor01EndRow.Visible = bVisible;
                    this.PriceFactor01Label.Text = sYZMC + "始：";
                    this.PriceFactor01EndLabel.Text = sYZMC + "止：";
                    break;
                case 2:
                    this.PriceFactor02Row.Visible = bVisible;
                    this.PriceFactor02EndRow.Visible = bVisible;
                    this.PriceFactor02Label.Text = sYZMC + "始：";
                    this.PriceFactor02EndLabel.Text = sYZMC + "止：";
                    break;
                case 3:
                    this.PriceFactor03Row.Visible = bVisible;
                    this.PriceFactor03EndRow.Visible = bVisible;
                    this.PriceFactor03Label.Text = sYZMC + "始：";
                    this.PriceFactor03EndLabel.Text = sYZMC + "止：";
                    break;
                case 4:
                    this.PriceFactor04Row.Visible = bVisible;
                    this.PriceFactor04EndRow.Visible = bVisible;
                    this.PriceFactor04Label.Text = sYZMC + "始：";
                    this.PriceFactor04EndLabel.Text = sYZMC + "止：";
                    break;
                case 5:
                    this.PriceFactor05Row.Visible = bVisible;
                    this.PriceFactor05EndRow.Visible = bVisible;
                    this.PriceFactor05Label.Text = sYZMC + "始：";
                    this.PriceFactor05EndLabel.Text = sYZMC + "止：";
                    break;
                case 6:
                    this.PriceFactor06Row.Visible = bVisible;
                    this.PriceFactor06EndRow.Visible = bVisible;
                    this.PriceFactor06Label.Text = sYZMC + "始：";
                    this.PriceFactor06EndLabel.Text = sYZMC + "止：";
                    break;
                case 7:
                    this.PriceFactor07Row.Visible = bVisible;
                    this.PriceFactor07EndRow.Visible = bVisible;
                    this.PriceFactor07Label.Text = sYZMC + "始：";
                    this.PriceFactor07EndLabel.Text = sYZMC + "止：";
                    break;
                case 8:
                    this.PriceFactor08Row.Visible = bVisible;
                    this.PriceFactor08EndRow.Visible = bVisible;
                    this.PriceFactor08Label.Text = sYZMC + "始：";
                    this.PriceFactor08EndLabel.Text = sYZMC + "止：";
                    break;
                case 9:
                    this.PriceFactor09Row.Visible = bVisible;
                    this.PriceFactor09EndRow.Visible = bVisible;
                    this.PriceFactor09Label.Text = sYZMC + "始：";
                    this.PriceFactor09EndLabel.Text = sYZMC + "止：";
                    break;
                case 10:
                    this.PriceFactor10Row.Visible = bVisible;
                    this.PriceFactor10EndRow.Visible = bVisible;
                    this.PriceFactor10Label.Text = sYZMC + "始：";
                    this.PriceFactor10EndLabel.Text = sYZMC + "止：";
                    break;
                case 11:
                    this.PriceFactor11Row.Visible = bVisible;
                    this.PriceFactor11EndRow.Visible = bVisible;
                    this.PriceFactor11Label.Text = sYZMC + "始：";
                    this.PriceFactor11EndLabel.Text = sYZMC + "止：";
                    break;
                case 12:
                    this.PriceFactor12Row.Visible = bVisible;
                    this.PriceFactor12EndRow.Visible = bVisible;
                    this.PriceFactor12Label.Text = sYZMC + "始：";
                    this.PriceFactor12EndLabel.Text = sYZMC + "止：";
                    break;
                case 13:
                    this.PriceFactor13Row.Visible = bVisible;
                    this.PriceFactor13EndRow.Visible = bVisible;
                    this.PriceFactor13Label.Text = sYZMC + "始：";
                    this.PriceFactor13EndLabel.Text = sYZMC + "止：";
                    break;
                case 14:
                    this.PriceFactor14Row.Visible = bVisible;
                    this.PriceFactor14EndRow.Visible = bVisible;
                    this.PriceFactor14Label.Text = sYZMC + "始：";
                    this.PriceFactor14EndLabel.Text = sYZMC + "止：";
                    break;
                case 15:
                    this.PriceFactor15Row.Visible = bVisible;
                    this.PriceFactor15EndRow.Visible = bVisible;
                    this.PriceFactor15Label.Text = sYZMC + "始：";
                    this.PriceFactor15EndLabel.Text = sYZMC + "止：";
                    break;
                case 16:
                    this.PriceFactor16Row.Visible = bVisible;
                    this.PriceFactor16EndRow.Visible = bVisible;
                    this.PriceFactor16Label.Text = sYZMC + "始：";
                    this.PriceFactor16EndLabel.Text = sYZMC + "止：";
                    break;
                case 17:
                    this.PriceFactor17Row.Visible = bVisible;
                    this.PriceFactor17EndRow.Visible = bVisible;
                    this.PriceFactor17Label.Text = sYZMC + "始：";
                    this.PriceFactor17EndLabel.Text = sYZMC + "止：";
                    break;
                case 18:
                    this.PriceFactor18Row.Visible = bVisible;
                    this.PriceFactor18EndRow.Visible = bVisible;
                    this.PriceFactor18Label.Text = sYZMC + "始：";
                    this.PriceFactor18EndLabel.Text = sYZMC + "止：";
                    break;
                case 19:
                    this.PriceFactor19Row.Visible = bVisible;
                    this.PriceFactor19EndRow.Visible = bVisible;
                    this.PriceFactor19Label.Text = sYZMC + "始：";
                    this.PriceFactor19EndLabel.Text = sYZMC + "止：";
                    break;
                case 20:
                    this.PriceFactor20Row.Visible = bVisible;
                    this.PriceFactor20EndRow.Visible = bVisible;
                    this.PriceFactor20Label.Text = sYZMC + "始：";
                    this.PriceFactor20EndLabel.Text = sYZMC + "止：";
                    break;
            }
        }

    }
}

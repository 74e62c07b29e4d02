/*
 * Runs a small dialog card that works out the freight for one cable sales quotation and turns it
 * into a percentage of the quotation total. On the first load InitControl reads the quotation's
 * weight, region and summed amount from DBERP, then calls txtZZL_TextChanged. That method finds
 * the freight band with GetYJYZXX, evaluates the band's formula, applies the region's lower limit
 * and then calls txtYFJE_TextChanged to derive the percentage. Two hidden fields carry the region
 * id and the id from GetPFYZID across postbacks. btnOK_Click hands the result back to the opening
 * page, and btnRefresh_Click reruns the chain after the linked freight dialog returns.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.TableCache;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPRO.Web;
    using BraraRia.N_MODEL.Page;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class BJYF_YJYZTJInfo : SingleCardBase
    {
        /// <summary>
        /// Casts the page's master to MasterSingleCard, so hosting this page under any other master
        /// type makes the cast throw.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// Module settings, size and the disabled toolbar buttons are applied on every request, but
        /// InitControl, which reads the database and fills the values, runs only on the first
        /// request, so postbacks keep the user's edits.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单运费";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 400;
            this.PageWidth = 500;
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            this.InitPage();
            if (!this.IsPostBack)
            {
                this.InitControl();
            }
        }

        /// <summary>
        /// After the base state is set, the looked-up and derived fields are made read-only, and
        /// the link to the freight dialog is enabled only when CheckRight passes.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtYFDJ.Enabled = false;
            this.txtJGBBJZJE.Enabled = false;
            this.chkWG.Enabled = false;
            this.chkFWG.Enabled = false;
            this.txtCLZZL.Enabled = false;
            this.txtPJZPZ.Enabled = false;
            if (this.CheckRight())
                this.linkYJ.Enabled = true;
            else
                this.linkYJ.Enabled = false;
        }

        // 初始化
        private void InitControl()
        {
            // 基价比例小数位数
            string sBJU036 = this.GetOption(100860071, "BJU036");
            // The percentage box takes its decimal places from option BJU036, and
            // txtYFJE_TextChanged rounds to the same option.
            this.txtYZZ.DecimalPlaces = CMISproConvert.StrToInt(sBJU036);

            // 载官处理
            this.lblYZID.Text = this.PageParam.GetRTrimString("YZMC") + "：";
            // Wrapping the list in commas makes each check match a whole item: "1,3" becomes
            // ",1,3,", which checks chkYBJ and chkFWG, while "12" matches neither ",1," nor ",2,".
            // These lines only check boxes and never clear them.
            string sMRTJFW = "," + this.PageParam.GetRTrimString("MRTJFW") + ",";
            if (sMRTJFW.Contains(",1,"))
                this.chkYBJ.Checked = true;
            if (sMRTJFW.Contains(",2,"))
                this.chkWG.Checked = true;
            if (sMRTJFW.Contains(",3,"))
                this.chkFWG.Checked = true;
            
            string sBJDID = this.PageParam.GetRTrimString("BJDID");
            // An empty id means GetPFYZID found no match; the average-weight row is then hidden,
            // and its weight is set to zero further down.
            this.txtPFYZID.Value = this.GetPFYZID(sBJDID);
            if (this.txtPFYZID.Value.Equals(""))
            {
                this.trPJ.Style["display"] = "none";
                this.lblPJZPZ.Visible = false;
                this.txtPJZPZ.Visible = false;
                this.lblPJZPZ_DW.Visible = false;
            }

            // 包装加点
            this.txtBZJD.Value = CMISproConvert.StrToFloat(this.GetOption(100860071, "BJU037"));

            // 取得报价点信息
            BidFormConfig packPZInfo = XLBJDUtils.GetQuotationConfig(100860071);
            // This setting picks the price that is summed. "2" multiplies the quantity by
            // XLXSBJDMX_CPBJ, "3" multiplies it by XLXSBJDMX_JGBBJ and scales the sum by
            // DealCoefficient, and any other value uses XLXSBJDMX_JGBBJ unchanged. The same
            // setting later picks the label texts.
            string sYFJSGS = packPZInfo.PrepaidCalcFormula;
            TDatabase db= TContextDatabases.GetDatabase("DBERP");
            SqlBuilder query = new SqlBuilder(db);
            query.Add("select XLXSBJD_ZZL,XLXSBJD_XZQHID, ");

            // 增加厂价价格逻辑
            if (sYFJSGS.Equals("2")) query.Add("sum(XLXSBJDMX_BJSL*XLXSBJDMX_CPBJ) as JGBBJZJE,");
            else if (sYFJSGS.Equals("3")) query.Add("sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * " + XLBJDUtils.DealCoefficient + " as JGBBJZJE,");
            else query.Add("sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as JGBBJZJE,");

            query.Add(" sum(isnull(XLXSBJDMXFD_PJZPZ,0.0)) as PJZPZ");
            query.Add(" from XLXSBJD ");
            // Left joins keep the quotation row even when it has no detail lines, and the grouping
            // gives one row for the single quotation id.
            query.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID=XLXSBJD_BJDID ");
            query.Add(" left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID=XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH=XLXSBJDMX_XH");
            query.Add("where XLXSBJD_BJDID=:pBJDID ");
            query.Add("group by XLXSBJD_ZZL,XLXSBJD_XZQHID");
            query.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(query);
            // When the quotation id matches nothing, no values are filled and no freight is
            // calculated.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // 参考总重量【KG】
                double fCKZL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_ZZL"].ToString());
                // The stored weight is in kilograms and is shown in tonnes, so 2500 becomes 2.5.
                this.txtCLZZL.Value = fCKZL / 1000.0;
                // 平均重配重【KG】
                if (this.txtPFYZID.Value.Equals(""))
                {
                    this.txtPJZPZ.Value = 0.0;
                }
                else
                {
                    double fPJZPZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["PJZPZ"].ToString());                 
                    this.txtPJZPZ.Value = fPJZPZ / 1000.0;
                }

                // 总重量
                this.txtZZL.Value = this.txtCLZZL.Value + this.txtPJZPZ.Value;

                // 行政区划ID
                this.txtXZQHID.Value = ds.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim();
                // 报价点组总金额
                this.txtJGBBJZJE.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["JGBBJZJE"].ToString());
                // 旧总重(吨)
                this.lblOLDZZL.Text = "原值：" + this.txtZZL.Value.ToString("F6");
                // Computes the first freight and percentage from the values just loaded, as if the
                // weight had been edited.
                this.txtZZL_TextChanged(null, null);
            }
            // 表价标志
            string sJGBBJBM = string.IsNullOrEmpty(this.PageParam.GetRTrimString("JGBBJBM")) ? "表价" : this.PageParam.GetRTrimString("JGBBJBM");
            // The checkbox text uses the JGBBJBM parameter, and falls back to 表价 when that
            // parameter is empty.
            this.chkYBJ.Text = "有" + sJGBBJBM;

            // 增加厂价价格逻辑
            if (sYFJSGS.Equals("2"))
            {
                lblBJZJE.Text = "报价总金额：";
            }
            else if (sYFJSGS.Equals("3"))
            {
                lblBJZJE.Text = "厂价总金额：";
            }
        }

        // 运价值计算
        public static Dictionary<string, string> GetYJYZXX(string sXZQHID, double fZZL, string sBJU025)
        {
            // All three keys start as empty strings, so callers can index them even when no band
            // matches.
            Dictionary<string, string> dicYJYZXX = new Dictionary<string, string>();
            dicYJYZXX.Add("YFDJ", "");
            dicYJYZXX.Add("YFJSGS", "");
            dicYJYZXX.Add("DQYFXX", "");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder query = new SqlBuilder(db);
            query.Add("select XLXSBJDQYFB_YFDJ,XLXSBJYFJZQJ_YFJSGS,XLXSBJDQYFZB_DQYFXX ");
            query.Add(" from XLXSBJDQYFB,XLXSBJYFJZQJ,XLXSBJDQYFZB ");
            query.Add("where XLXSBJYFJZQJ_YFJZQH=XLXSBJDQYFB_YFJZQH ");
            query.Add("  and XLXSBJDQYFZB_XZQHID=XLXSBJDQYFB_XZQHID ");
            query.Add("  and XLXSBJDQYFB_XZQHID=:pXZQHID ");
            // BJU025 decides which band owns a weight that sits exactly on a boundary, and an
            // upper limit of 0 leaves the band open-ended. With bands 0–5 and 5–10 and a weight of
            // 5, option "2" (lower edge exclusive, upper inclusive) picks the first band, and any
            // other value picks the second.
            if (sBJU025.Equals("2"))
            {
                query.Add("  and XLXSBJYFJZQJ_YFJZXX<:pZZL ");
                query.Add("  and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>=:pZZL) ");
            }
            else
            {
                query.Add("  and XLXSBJYFJZQJ_YFJZXX<=:pZZL ");
                query.Add("  and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>:pZZL) ");
            }
            // Rows come ordered by band number and only the first is read, so overlapping bands
            // resolve to the lowest number.
            query.Add("order by XLXSBJDQYFB_YFJZQH");
            query.ParamByName("pXZQHID").Value = sXZQHID;
            query.ParamByName("pZZL").Value = fZZL;
            DataSet ds = db.OpenDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                dicYJYZXX["YFDJ"] = ds.Tables[0].Rows[0]["XLXSBJDQYFB_YFDJ"].ToString().Trim();
                dicYJYZXX["YFJSGS"] = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJSGS"].ToString().Trim();
                dicYJYZXX["DQYFXX"] = ds.Tables[0].Rows[0]["XLXSBJDQYFZB_DQYFXX"].ToString().Trim();
            }

            return dicYJYZXX;
        }

        /// <summary>
        /// Returns the first XLXSBJFLYZ_YZID that is tied to the quotation's XLXSBJD_BJFLID and
        /// also appears in XLXSTZYZ for 'BJD' and 100860080. It returns an empty string when there
        /// is none, and the query sets no row order.
        /// </summary>
        private string GetPFYZID(string sBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder query = new SqlBuilder(db);
            query.Add("select XLXSBJFLYZ_YZID");
            query.Add(" from XLXSBJFLYZ");
            query.Add(" where exists(select 1 from XLXSBJD where XLXSBJD_BJDID=:pBJDID and XLXSBJD_BJFLID=XLXSBJFLYZ_BJFLID)");
            query.Add("   and exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJMDID=100860080 and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID)");
            query.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["XLXSBJFLYZ_YZID"].ToString().Trim();
            }
            else
                return "";
        }

        private bool CheckRight()
        {
            // The link is enabled only when the module is active and the user holds the Edit right
            // on 100860071.
            UserRight curUserRight = OpRightUtils.GetUserRight(tSession.UserId, 100860071);

            if ((DSActiveModule.IsActiveModule(100860071))
                && curUserRight.Edit)
                return true;
            else
                return false;
        }

        protected void txtZZL_TextChanged(object sender, EventArgs e)
        {
            // Reads the weight and region from the controls, so the same code serves manual edits,
            // InitControl and btnRefresh_Click.
            Dictionary<string,string> dicYJYZXX = GetYJYZXX(this.txtXZQHID.Value, this.txtZZL.Value, this.GetOption(100860071, "BJU025"));

            this.txtYFDJ.Value = CMISproConvert.StrToFloat(dicYJYZXX["YFDJ"]);
            this.lblYFJSGS.Text = dicYJYZXX["YFJSGS"];
            // Before evaluation, 运价 is replaced with the unit price and 运重 with the weight to six
            // decimals. A formula text such as 运价*运重, with a price of 120 and a weight of 3.0,
            // becomes 120*3.000000 and evaluates to 360.
            string sFormula = lblYFJSGS.Text.Replace("运价", this.txtYFDJ.Value.ToString()).Replace("运重", this.txtZZL.Value.ToString("F6"));
            double fYFJE = 0.0;
            double fDQYFXX = 0.0;
            gtExpression expression = new gtExpression();
            fYFJE = NumberUtils.RoundX(expression.Evaluate(sFormula), 15);
            if (!string.IsNullOrEmpty(dicYJYZXX["DQYFXX"].Trim()))
            {
                fDQYFXX = CMISproConvert.StrToFloat(dicYJYZXX["DQYFXX"]);
            }
            // A smaller computed amount is raised to the region's lower limit. With a limit of
            // 400, the 360 above becomes 400, and the label shows 360.00 with the below-limit
            // note. An empty limit stays 0, so no minimum applies.
            if (fYFJE < fDQYFXX)
            {
                this.txtYFJE.Value = fDQYFXX;
                this.lblOLDYFJE.Text = " = " + fYFJE.ToString("F2") + "小于地区运费下限";
            }
            else
            {
                this.txtYFJE.Value = fYFJE;
                this.lblOLDYFJE.Text = " = " + fYFJE.ToString("F2");
            }
            // Chains into the percentage step, so the percentage follows the new freight amount.
            this.txtYFJE_TextChanged(null, null);
        }

        protected void txtYFJE_TextChanged(object sender, EventArgs e)
        {
            // 基价比例小数位数
            string sBJU036 = this.GetOption(100860071, "BJU036");
            // A zero total sets the percentage to 0 so nothing is divided by zero. Otherwise a
            // freight of 400 on a total of 20000 gives 100*400/20000 = 2, rounded to the BJU036
            // places.
            if (this.txtJGBBJZJE.Value == 0)
                this.txtYZZ.Value = 0;
            else
                this.txtYZZ.Value = NumberUtils.RoundX(100 * this.txtYFJE.Value / this.txtJGBBJZJE.Value, CMISproConvert.StrToInt(sBJU036));
            // 应发表价总金额
            this.txtYFBJZJE.Value = this.txtYZZ.Value;

            // 取得报价点信息
            BidFormConfig packPZInfo = XLBJDUtils.GetQuotationConfig(100860071);
            string sYFJSGS = packPZInfo.PrepaidCalcFormula;

            // 增加厂价价格逻辑
            string sOLDYZZ = "运费金额/表价总金额";
            if (sYFJSGS.Equals("2"))
            {
                sOLDYZZ = "运费金额/报价总金额";
            }
            else if (sYFJSGS.Equals("3"))
            {
                sOLDYZZ = "运费金额/厂价总金额";
            }
            // A nonzero BJU037 value is added as plain points: 2 plus 0.5 gives 2.5, and the label
            // reads 运费金额/表价总金额+包装重量加点 = 2.5%.
            if (this.txtBZJD.Value != 0)
            {
                this.txtYZZ.Value = this.txtYZZ.Value + this.txtBZJD.Value;
                sOLDYZZ += "+包装重量加点";
            }
            sOLDYZZ += " = ";
            this.lblOLDYZZ.Text = sOLDYZZ + this.txtYZZ.Value.ToString() + "%";
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            string sYZID = this.PageParam.GetRTrimString("YZID");
            // Packs the result as id|percentage|three Y/N flags, for example ID|2.5|Y,N,Y when the
            // first and third boxes are checked, and the receiving page has to read exactly this
            // layout.
            string sYZZ = sYZID + "|" + this.txtYZZ.Value.ToString() + "|" + (this.chkYBJ.Checked ? "Y" : "N") + "," + (this.chkWG.Checked ? "Y" : "N") + "," + (this.chkFWG.Checked ? "Y" : "N");
            DialogOperationScript doc = new DialogOperationScript(this);
            // The owner control and button ids come from page parameters. The value is set before
            // the owner's refresh button is clicked, and Execute is called last, after all steps
            // are added.
            doc.SetOwnerControlValue(this.PageParam.GetRTrimString("txtPLSZYZListCID"), sYZZ);
            doc.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshCID"));
            doc.CloseSelf();
            doc.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

        protected void linkYJ_Click(object sender, EventArgs e)
        {
            // Builds the dialog parameters for module 100860071 from the region in the hidden
            // field and a fixed YFJSFS of 1.
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "BJYF_YJYZInfo.aspx";
            pageParam.AddString("XLXSBJDQYFZB_XZQHID", this.txtXZQHID.Value.Trim());
            pageParam.AddString("XLXSBJDQYFZB_YFJSFS", "1");
            // The card shows and saves back the region's lower limit only as it is handed in, as the list hands it.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder query = new SqlBuilder(db);
            query.Add("select XLXSBJDQYFZB_DQYFXX from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID=:pXZQHID and XLXSBJDQYFZB_YFJSFS='1'");
            query.ParamByName("pXZQHID").Value = this.txtXZQHID.Value.Trim();
            DataSet ds = db.OpenDataSet(query);
            // The limit parameter is added only when the region has a row for mode 1.
            if (ds.Tables[0].Rows.Count > 0)
                pageParam.AddString("XLXSBJDQYFZB_DQYFXX", ds.Tables[0].Rows[0]["XLXSBJDQYFZB_DQYFXX"].ToString().Trim());
            pageParam.AddString("FROMBJD", "Y");
            pageParam.AddString("RLBDO", "N");
            // Passes btnRefresh's client id, whose click handler recomputes the freight and
            // percentage.
            this.OpenFuncModuleDialog(100860071, pageParam, this.btnRefresh.ClientID);
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reruns the whole chain from the weight, which also updates the percentage, and then
            // refreshes the form area.
            this.txtZZL_TextChanged(null, null);
            this.FormAreaUpdate();
        }

        // gtToolButton/gtButton
        protected Table FreightTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtButton btnRefresh;
        // gtLabel/gtNumTextBox
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtCLZZL;
        protected gtLabel GtLabel2;
        protected System.Web.UI.HtmlControls.HtmlTableRow trPJ;
        protected gtLabel lblPJZPZ;
        protected gtNumTextBox txtPJZPZ;
        protected gtLabel lblPJZPZ_DW;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtZZL;
        protected gtLabel GtLabel9;
        protected gtLabel lblOLDZZL;
        protected LinkButton linkYJ;
        protected gtLabel linkYJMH;
        protected gtNumTextBox txtYFDJ;
        protected gtLabel GtLabel4;
        protected gtLabel GtLabel5;
        protected gtNumTextBox txtYFJE;
        protected gtLabel GtLabel6;
        protected gtLabel lblYFJSGS;
        protected gtLabel lblOLDYFJE;
        protected gtLabel lblBJZJE;
        /// <summary>
        /// The summed quotation amount, used as the divisor for the percentage.
        /// </summary>
        protected gtNumTextBox txtJGBBJZJE;
        protected gtLabel GtLabel8;
        protected gtLabel GtLabel11;
        protected gtNumTextBox txtYFBJZJE;
        protected gtLabel GtLabel12;
        protected gtLabel GtLabel7;
        /// <summary>
        /// Packaging points loaded from option BJU037 and added to the percentage.
        /// </summary>
        protected gtNumTextBox txtBZJD;
        protected gtLabel GtLabel10;
        protected gtLabel lblYZID;
        protected gtNumTextBox txtYZZ;
        protected gtLabel lblDW;
        protected gtLabel lblOLDYZZ;
        // gtCheckBox
        protected gtCheckBox chkYBJ;
        protected gtCheckBox chkWG;
        protected gtCheckBox chkFWG;
        /// <summary>
        /// Holds the quotation's region id, which the freight lookup and the link read on later
        /// postbacks.
        /// </summary>
        protected HiddenField txtXZQHID;
        /// <summary>
        /// Holds the GetPFYZID result; when it is empty, the average-weight row is hidden and that
        /// weight counts as zero.
        /// </summary>
        protected HiddenField txtPFYZID;

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load.
        /// </summary>
        private MaterialAllocationManager entity = new MaterialAllocationManager();
    }
}

/*
 * Maintains single rows of table XLXSJGBXHDZB. Each row pairs a JGBXLXHID and a BJDXLXHID model
 * with DYDJID, DZHDYDJID, XXJGID, a ZXJMXX–ZXJMSX section range and a composite factor YZZ.
 * LoadRecord and Master_AfterSaveAction keep hidden txtOLD_* fields (the baseline) holding the key
 * columns of the row as last loaded or saved, and DataLogicValid uses them to leave that row out
 * of its duplicate and overlap queries. DataLogicValid rejects bad values and overlapping ranges,
 * then lists other rules for the same BJDXLXHID. Once the user answers Y, it stores a delete in
 * pendingDeleteCmd, which AfterSave runs. Blank IDs are kept as a single space, matching the ' '
 * the SQL compares against, and txt_OnTextChanged recomputes YZZ from percentage fields under the
 * selected calculation mode.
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
//----------引用核心类
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
//-----------------------引用本应用特有的类
using BraraRia.N_PUBLIC.Constants;
using BraraRia.N_COMPRESS;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class XHJDDZBInfo : SingleCardBase
    {
        /// <summary>
        /// Typed view of the page's master page, handed to the base as CurMaster in Page_Load; the
        /// cast throws InvalidCastException if the page runs under a master of another type.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)((Page)this).Master; }
        }

        /// <summary>
        /// Entity handed to the base as CurEntity in Page_Load; LoadRecord fills its Param with the
        /// key columns before the base load reads the row.
        /// </summary>
        CableModelPriceMapping entity = new CableModelPriceMapping();
        // Confirmed delete of extension rules; run in AfterSave once the new row is saved.
        private SqlBuilder pendingDeleteCmd;
        /// <summary>
        /// Runs on every request, postbacks included, so the module settings and InitPage are
        /// applied each time, while InitControls is reached only on the first request. UMID
        /// 100860038 is the same id OnNewRecorder passes to GetQuotationConfig.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //-------------------初始化本页运行参数
            this.UMID = 100860038;                 //载入本模块的功能ID
            this.UMName = "报价单型号加点对照表";
            this.CurMaster = Master;                                        //取得本页specmain所指内容
            this.CurEntity = (BraraRia.N_MODEL.Page.EntityManager)entity;

            this.PageHeight = 500;
            this.PageWidth = 700;

            this.Master.EnableAttachBtn = false;
            this.InitPage();                                                    //初始化单头页面
            if (!this.IsPostBack)
            {
                InitControls();
            }

        }

        /// <summary>
        /// Seeds CurEntity.Param with the seven key columns, then calls base.LoadRecord. On the
        /// first request the values come from page parameters; on a postback they come from the
        /// baseline fields, because the visible controls may already carry the user's edits while
        /// the stored row still has the old key.
        /// </summary>
        protected override void LoadRecord()
        {
            string sDYDJID = "";
            string sDZHDYDJID = "";
            string sXXJGID = "";
            if (!IsPostBack)
            {
                this.CurEntity.Param.Add("XLXSJGBXHDZB_JGBXLXHID", PageParam.GetRTrimString("XLXSJGBXHDZB_JGBXLXHID").Trim());
                this.CurEntity.Param.Add("XLXSJGBXHDZB_BJDXLXHID", PageParam.GetRTrimString("XLXSJGBXHDZB_BJDXLXHID").Trim());
                sDYDJID = PageParam.GetRTrimString("XLXSJGBXHDZB_DYDJID");
                sDZHDYDJID = PageParam.GetRTrimString("XLXSJGBXHDZB_DZHDYDJID");
                sXXJGID = PageParam.GetRTrimString("XLXSJGBXHDZB_XXJGID");
                // Blank IDs become one space so the key lines up with rows stored with ' ' in
                // those columns, which is the form the SQL in DataLogicValid matches on.
                if (sDYDJID.Trim().Equals(""))
                {
                    sDYDJID = " ";
                }
                if (sDZHDYDJID.Trim().Equals(""))
                {
                    sDZHDYDJID = " ";
                }
                if (sXXJGID.Trim().Equals(""))
                {
                    sXXJGID = " ";
                }
                this.CurEntity.Param.Add("XLXSJGBXHDZB_DYDJID", sDYDJID);
                this.CurEntity.Param.Add("XLXSJGBXHDZB_DZHDYDJID", sDZHDYDJID);
                this.CurEntity.Param.Add("XLXSJGBXHDZB_XXJGID", sXXJGID);
                // The section bounds are only trimmed, not blank-substituted, so an empty page
                // parameter stays an empty string here.
                this.CurEntity.Param.Add("XLXSJGBXHDZB_ZXJMXX", PageParam.GetRTrimString("XLXSJGBXHDZB_ZXJMXX").Trim());
                this.CurEntity.Param.Add("XLXSJGBXHDZB_ZXJMSX", PageParam.GetRTrimString("XLXSJGBXHDZB_ZXJMSX").Trim());                
            }
            else
            {
                // Postback: take the key of the row as it was last loaded or saved, not the
                // current control values, so the base loads the stored row even after the user
                // changed a key field.
                this.CurEntity.Param.Add("XLXSJGBXHDZB_JGBXLXHID", txtOLDJGBXLXHID.Value.Trim());
                this.CurEntity.Param.Add("XLXSJGBXHDZB_BJDXLXHID", txtOLDBJDXLXHID.Value.Trim());
                sDYDJID = txtOLD_DYDJID.Value.Trim();
                sDZHDYDJID = txtOLD_DZHDYDJID.Value.Trim();
                sXXJGID = txtOLD_XXJGID.Value.Trim();
                if (sDYDJID.Trim().Equals(""))
                {
                    sDYDJID = " ";
                }
                if (sDZHDYDJID.Trim().Equals(""))
                {
                    sDZHDYDJID = " ";
                }
                if (sXXJGID.Trim().Equals(""))
                {
                    sXXJGID = " ";
                }
                this.CurEntity.Param.Add("XLXSJGBXHDZB_DYDJID", sDYDJID);
                this.CurEntity.Param.Add("XLXSJGBXHDZB_DZHDYDJID", sDZHDYDJID);
                this.CurEntity.Param.Add("XLXSJGBXHDZB_XXJGID", sXXJGID);
                this.CurEntity.Param.Add("XLXSJGBXHDZB_ZXJMXX", txtOLD_ZXJMXX.Value.Trim());
                this.CurEntity.Param.Add("XLXSJGBXHDZB_ZXJMSX", txtOLD_ZXJMSX.Value.Trim()); 
            }

            base.LoadRecord();

            // After the load, the controls hold the stored values; copying them into the baseline
            // gives DataLogicValid the key it must exclude from its overlap and extension queries.
            txtOLDJGBXLXHID.Value = cbxJGBXLXHID.SelectedValue.Trim();
            txtOLDBJDXLXHID.Value = cbxBJDXLXHID.SelectedValue.Trim();
            sDYDJID = this.cbxDYDJID.SelectedValue.Trim();
            sDZHDYDJID = this.cbxDZHDYDJID.SelectedValue.Trim();
            sXXJGID = this.txtXXJGID.Text.Trim();
            if (sDYDJID.Trim().Equals(""))
            {
                sDYDJID = " ";
            }
            if (sDZHDYDJID.Trim().Equals(""))
            {
                sDZHDYDJID = " ";
            }
            if (sXXJGID.Trim().Equals(""))
            {
                sXXJGID = " ";
            }
            this.txtOLD_DYDJID.Value = sDYDJID;
            this.txtOLD_DZHDYDJID.Value = sDZHDYDJID;
            this.txtOLD_XXJGID.Value = sXXJGID;
            // The bounds are kept as text of the numeric control values, so an open upper bound is
            // kept as the text of 0, and DataLogicValid binds these strings as parameters.
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
        }


        /// <summary>
        /// Prepares a blank record: stamps the current user and time, preselects BJDXLXHID from the
        /// XLXHID page parameter when it is present, starts YZZ at 1 and resets the baseline.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                cbxBJDXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
            this.txtYZZ.Value = 1;
            // The default calculation mode comes from the quotation config for this module; when
            // the config has none, KD is chosen.
            BidFormConfig PZ = XLBJDUtils.GetQuotationConfig(100860038);
            if (!String.IsNullOrEmpty(PZ.DefaultCalcMode))
                cbxYZZJSFS.SelectedValue = PZ.DefaultCalcMode;
            else
                cbxYZZJSFS.SelectedValue = "KD";
            // The baseline is emptied so values from a previously shown record do not carry into
            // the new one; the section bounds restart at "0", which DataLogicValid reads as an
            // open range.
            txtOLDJGBXLXHID.Value = "";
            txtOLDBJDXLXHID.Value = "";
            txtOLD_DYDJID.Value = "";
            txtOLD_DZHDYDJID.Value = "";
            txtOLD_XXJGID.Value = "";
            txtOLD_ZXJMSX.Value = "0";
            txtOLD_ZXJMXX.Value = "0";
        }

        /// <summary>
        /// Copies the shown record but restamps maintainer and time and clears DZHDYDJID, so the
        /// copy starts without that value; this method itself does not touch the baseline fields.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            cbxDZHDYDJID.SelectedValue = "";
        }

        /// <summary>
        /// Returns false with a message at the first failed rule, otherwise defers to
        /// base.DataLogicValid. The order is model-pair rule, section bounds, calculation mode,
        /// overlap with same-key rules, and then the extension-rule prompt, which can also return
        /// false while the user is being asked. Current and baseline values are both normalised,
        /// with blank IDs as ' '.
        /// </summary>
        protected override bool DataLogicValid()
        {
            string sDYDJID = "";
            string sDZHDYDJID = "";
            string sXXJGID = "";
            string sJGBXLXHID = cbxJGBXLXHID.SelectedValue.Trim();
            string sBJDXLXHID = cbxBJDXLXHID.SelectedValue.Trim();
            sDYDJID = this.cbxDYDJID.SelectedValue.Trim();
            sDZHDYDJID = this.cbxDZHDYDJID.SelectedValue.Trim();
            sXXJGID = this.txtXXJGID.Text.Trim();
            if (sDYDJID.Trim().Equals(""))
            {
                sDYDJID = " ";
            }
            if (sDZHDYDJID.Trim().Equals(""))
            {
                sDZHDYDJID = " ";
            }
            if (sXXJGID.Trim().Equals(""))
            {
                sXXJGID = " ";
            }
            string sZXJMSX = txtZXJMSX.Value.ToString().Trim();
            string sZXJMXX = txtZXJMXX.Value.ToString().Trim(); ;
            string sOLD_DYDJID = "";
            string sOLD_DZHDYDJID = "";
            string sOLD_XXJGID = "";
            string sJGBXLXHID_OLD = txtOLDJGBXLXHID.Value.Trim();
            string sBJDXLXHID_OLD = txtOLDBJDXLXHID.Value.Trim();
            sOLD_DYDJID = this.txtOLD_DYDJID.Value.Trim();
            sOLD_DZHDYDJID = this.txtOLD_DZHDYDJID.Value.Trim();
            sOLD_XXJGID = this.txtOLD_XXJGID.Value.Trim();
            if (sOLD_DYDJID.Trim().Equals(""))
            {
                sOLD_DYDJID = " ";
            }
            if (sOLD_DZHDYDJID.Trim().Equals(""))
            {
                sOLD_DZHDYDJID = " ";
            }
            if (sOLD_XXJGID.Trim().Equals(""))
            {
                sOLD_XXJGID = " ";
            }
            string sOLD_ZXJMSX = txtOLD_ZXJMSX.Value.Trim();
            string sOLD_ZXJMXX = txtOLD_ZXJMXX.Value.Trim();
            //验证：如果对照后电压等级为空或者等于电压等级，则价格表线缆型号与报价单线缆型号不允许一致
            if (sDZHDYDJID.Trim().Equals("") || sDZHDYDJID.Trim().Equals(sDYDJID))
            {
                // Reached when DZHDYDJID is blank (already ' ', which trims to empty) or equals
                // DYDJID. A model may map to itself only with a DZHDYDJID that is set and differs
                // from DYDJID.
                if (sJGBXLXHID.Equals(sBJDXLXHID))
                {
                    ShowMessage("价格表线缆型号与报价单线缆型号不允许一致！");
                    return false;
                }
            }
            //验证：主芯截面下限不允许为负数
            if (txtZXJMXX.Value < 0)
            {
                // Both bounds must be zero or positive; zero on the upper bound means no upper
                // limit throughout this page.
                ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            //验证：主芯截面上限不允许为负数
            if (txtZXJMSX.Value < 0)
            {
                ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }
            //验证：主芯截面下限不允许超过主芯截面上限
            if (txtZXJMSX.Value != 0)
            {
                // The order check applies only when an upper bound is set. Lower 25 with upper 16
                // is rejected, lower 25 with upper 0 passes, and equal bounds pass.
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }
            //验证：计算方式不允许为空
            if (cbxYZZJSFS.SelectedValue.Trim().Equals(""))
            {
                // Without a mode, txt_OnTextChanged takes none of its branches and YZZ would keep
                // its previous value.
                ShowMessage("计算方式不允许为空！");
                return false;
            }

            //验证：规则唯一性
            //验证重复规则和已有主芯截面区间的交集
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            // One builder is cleared and reused for all the queries below, so each block clears it
            // first and binds every parameter its SQL names.
            SqlBuilder SQLCmd = new SqlBuilder(DB);
            DataSet DataSet;
            string sZXJMCopy, sContent;
            if ((ControlState == BraraRia.N_MISPRO.TControlState.Add) ||
                (ControlState == BraraRia.N_MISPRO.TControlState.Copy))
            {
                // Add or Copy: looks for any row with the same five key IDs whose section range
                // meets the entered one. Ranges are closed and 0 is an open upper end, so sharing
                // an endpoint counts: a new 10–20 meets an existing 0–10.
                SQLCmd.Clear();
                SQLCmd.Add("select XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_DYDJID, XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_ZXJMXX, XLXSJGBXHDZB_ZXJMSX ");
                SQLCmd.Add("from XLXSJGBXHDZB ");
                SQLCmd.Add("where XLXSJGBXHDZB_JGBXLXHID=:pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID=:pBJDXLXHID   ");
                SQLCmd.Add(" and XLXSJGBXHDZB_DYDJID=:pDYDJID and XLXSJGBXHDZB_DZHDYDJID=:pDZHDYDJID and XLXSJGBXHDZB_XXJGID=:pXXJGID ");
                SQLCmd.Add(" and ((XLXSJGBXHDZB_ZXJMXX>=:pZXJMXX ");
                // Clause one: the existing lower bound lies inside the new range; with no new
                // upper bound, it only has to be at or above the new lower bound.
                if (txtZXJMSX.Value != 0)
                {
                    SQLCmd.Add("   and XLXSJGBXHDZB_ZXJMXX<=:pZXJMSX ");
                }
                SQLCmd.Add("        ) ");
                SQLCmd.Add("     or (");
                // Clause two: the existing upper bound lies inside the new range. With no new
                // upper bound, any existing upper bound at or above the new lower bound matches,
                // and so does any open-ended row.
                if (txtZXJMSX.Value != 0)
                {
                    SQLCmd.Add("     XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX<=:pZXJMSX ");
                }
                else
                {
                    SQLCmd.Add("     (XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX) or (XLXSJGBXHDZB_ZXJMSX=0) ");
                }
                SQLCmd.Add("        ) ");
                // Clause three: the existing range contains the new one. Example with a new range
                // of 10–50: an existing 40–0 matches clause one, and an existing 0–5 matches none.
                if (txtZXJMSX.Value != 0)
                    SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and (XLXSJGBXHDZB_ZXJMSX=0 or XLXSJGBXHDZB_ZXJMSX>=:pZXJMSX))");
                else
                    SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX=0)");
                SQLCmd.Add("      ) ");
                SQLCmd.ParamByName("pJGBXLXHID").Value = sJGBXLXHID;
                SQLCmd.ParamByName("pBJDXLXHID").Value = sBJDXLXHID;
                SQLCmd.ParamByName("pDYDJID").Value = sDYDJID;
                SQLCmd.ParamByName("pDZHDYDJID").Value = sDZHDYDJID;
                SQLCmd.ParamByName("pXXJGID").Value = sXXJGID;
                SQLCmd.ParamByName("pZXJMXX").Value = sZXJMXX;
                // pZXJMSX appears in the SQL only when the upper bound is nonzero, so it is bound
                // only then.
                if (txtZXJMSX.Value != 0)
                    SQLCmd.ParamByName("pZXJMSX").Value = sZXJMSX;
                DataSet = DB.OpenDataSet(SQLCmd);
                // Only the first matching row is quoted in the message. Its range is shown as
                // lower～upper, or as lower～-- when its stored upper bound converts to 0.
                if (DataSet.Tables[0].Rows.Count > 0)
                {
                    sZXJMCopy = "";
                    sContent = "（价格表线缆型号：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_JGBXLXHID"].ToString().Trim() +
                        "，报价单线缆型号：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_BJDXLXHID"].ToString().Trim() +
                        "），电压等级：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_DYDJID"].ToString().Trim() +
                        "，对照后电压等级：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_DZHDYDJID"].ToString().Trim() +
                        "，芯线结构：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_XXJGID"].ToString().Trim() + "）"
                        ;
                    if (!CMISproConvert.StrToFloat(DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMSX"].ToString()).Equals(0))
                    {
                        sZXJMCopy = DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim()
                        + "～" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMSX"].ToString().Trim();
                    }
                    else
                    {
                        sZXJMCopy = DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim()
                        + "～--";
                    }                    
                    ShowMessage(String.Format("与已有主芯截面区间【{0}】{1}的记录有交集，不允许保存！",
                        sZXJMCopy, sContent));
                    return false;
                }
            }
            else
            {
                // Edit: the same overlap test, except that a row equal to the baseline in all
                // seven columns is left out, so the row being edited does not collide with itself.
                // The current bounds are bound as numbers here, and the baseline bounds as the
                // text kept in the hidden fields.
                SQLCmd.Clear();
                SQLCmd.Add("select XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID, XLXSJGBXHDZB_ZXJMXX, XLXSJGBXHDZB_ZXJMSX ");
                SQLCmd.Add("from XLXSJGBXHDZB ");
                SQLCmd.Add("where XLXSJGBXHDZB_JGBXLXHID=:pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID=:pBJDXLXHID   ");
                SQLCmd.Add(" and XLXSJGBXHDZB_DYDJID=:pDYDJID and XLXSJGBXHDZB_DZHDYDJID=:pDZHDYDJID and XLXSJGBXHDZB_XXJGID=:pXXJGID");
                // The OR of inequalities is true for every row except one whose seven columns all
                // equal the baseline values.
                SQLCmd.Add(" and (XLXSJGBXHDZB_JGBXLXHID<>:pOLDJGBXLXHID or XLXSJGBXHDZB_BJDXLXHID<>:pOLDBJDXLXHID   ");
                SQLCmd.Add("or XLXSJGBXHDZB_DYDJID<>:pOLDDYDJID or XLXSJGBXHDZB_DZHDYDJID<>:pOLDDZHDYDJID or XLXSJGBXHDZB_XXJGID <>:pOLDXXJGID ");
                SQLCmd.Add("or XLXSJGBXHDZB_ZXJMSX <> :pOLDZXJMSX or XLXSJGBXHDZB_ZXJMXX <> :pOLDZXJMXX ) ");
                SQLCmd.Add(" and ((XLXSJGBXHDZB_ZXJMXX>=:pZXJMXX ");
                if (txtZXJMSX.Value != 0)
                {
                    SQLCmd.Add("   and XLXSJGBXHDZB_ZXJMXX<=:pZXJMSX ");
                }
                SQLCmd.Add("        ) ");
                SQLCmd.Add("     or (");
                if (txtZXJMSX.Value != 0)
                {
                    SQLCmd.Add("     XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX<=:pZXJMSX ");
                }
                else
                {
                    SQLCmd.Add("     (XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX) or (XLXSJGBXHDZB_ZXJMSX=0) ");
                }
                SQLCmd.Add("        ) ");
                if (txtZXJMSX.Value != 0)
                    SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and (XLXSJGBXHDZB_ZXJMSX=0 or XLXSJGBXHDZB_ZXJMSX>=:pZXJMSX))");
                else
                    SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX=0)");
                SQLCmd.Add("      ) ");
                SQLCmd.Add("      and ( XLXSJGBXHDZB_JGBXLXHID=:pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID=:pBJDXLXHID");
                SQLCmd.Add(" and XLXSJGBXHDZB_DYDJID=:pDYDJID )");
                SQLCmd.ParamByName("pJGBXLXHID").Value = sJGBXLXHID;
                SQLCmd.ParamByName("pBJDXLXHID").Value = sBJDXLXHID;
                SQLCmd.ParamByName("pDYDJID").Value = sDYDJID;
                SQLCmd.ParamByName("pDZHDYDJID").Value = sDZHDYDJID;
                SQLCmd.ParamByName("pXXJGID").Value = sXXJGID;
                SQLCmd.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                if (txtZXJMSX.Value != 0)
                    SQLCmd.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                SQLCmd.ParamByName("pOLDJGBXLXHID").Value = sJGBXLXHID_OLD;
                SQLCmd.ParamByName("pOLDBJDXLXHID").Value = sBJDXLXHID_OLD;
                SQLCmd.ParamByName("pOLDDYDJID").Value = sOLD_DYDJID;
                SQLCmd.ParamByName("pOLDDZHDYDJID").Value = sOLD_DZHDYDJID;
                SQLCmd.ParamByName("pOLDXXJGID").Value = sOLD_XXJGID;
                SQLCmd.ParamByName("pOLDZXJMSX").Value = sOLD_ZXJMSX;
                SQLCmd.ParamByName("pOLDZXJMXX").Value = sOLD_ZXJMXX;
                DataSet = DB.OpenDataSet(SQLCmd);
                if (DataSet.Tables[0].Rows.Count > 0)
                {
                    sZXJMCopy = "";
                    sContent = "（价格表线缆型号：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_JGBXLXHID"].ToString().Trim() +
                        "，报价单线缆型号：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_BJDXLXHID"].ToString().Trim() +
                        "），电压等级：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_DYDJID"].ToString().Trim() +
                        "，对照后电压等级：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_DZHDYDJID"].ToString().Trim() +
                        "，芯线结构：" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_XXJGID"].ToString().Trim() + "）"
                        ;
                    if (!CMISproConvert.StrToFloat(DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMSX"].ToString()).Equals(0))
                    {
                        sZXJMCopy = DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim()
                        + "～" + DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMSX"].ToString().Trim();
                    }
                    else
                    {
                        sZXJMCopy = DataSet.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim()
                        + "～--";
                    }
                    ShowMessage(String.Format("与已有主芯截面区间【{0}】{1}的记录有交集，不允许保存！",
                        sZXJMCopy, sContent));
                    return false;
                }

            }

            // Lists extension rules. These are rows for the same BJDXLXHID under a different
            // JGBXLXHID, with the baseline row excluded. When DYDJID is chosen, only rows with
            // that DYDJID or a blank one count. The section overlap is applied only when either
            // bound is nonzero, so entering 0–0 lists every such rule regardless of its range.
            SQLCmd.Clear();
            SQLCmd.Add(" select XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID, XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_YZZ ");
            SQLCmd.Add(" from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID<>:pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID=:pBJDXLXHID");
            SQLCmd.Add(" and (XLXSJGBXHDZB_JGBXLXHID<>:pOLDJGBXLXHID or XLXSJGBXHDZB_BJDXLXHID<>:pOLDBJDXLXHID   ");
            SQLCmd.Add("or XLXSJGBXHDZB_DYDJID<>:pOLDDYDJID  or XLXSJGBXHDZB_DZHDYDJID<>:pOLDDZHDYDJID or XLXSJGBXHDZB_XXJGID <>:pOLDXXJGID ");
            SQLCmd.Add("or XLXSJGBXHDZB_ZXJMSX <> :pOLDZXJMSX or XLXSJGBXHDZB_ZXJMXX <> :pOLDZXJMXX ) ");
            if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                //主表则取空格数据，和当前相同的数据进行取值
                SQLCmd.Add(" and (XLXSJGBXHDZB_DYDJID=' ' or XLXSJGBXHDZB_DYDJID=:pDYDJID)");
                SQLCmd.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            }
            //取2条规则的交集不能为空，(规则1：无芯线结构（芯线结构为空），芯线结构为空=该空格码的所有芯线结构)
            if (txtZXJMXX.Value != 0 || txtZXJMSX.Value != 0)
            {
                SQLCmd.Add(" and ((XLXSJGBXHDZB_ZXJMXX>=:pZXJMXX ");
                if (txtZXJMSX.Value != 0)
                {
                    SQLCmd.Add("   and XLXSJGBXHDZB_ZXJMXX<=:pZXJMSX ");
                }
                SQLCmd.Add("        ) ");
                SQLCmd.Add("     or (");
                if (txtZXJMSX.Value != 0)
                {
                    SQLCmd.Add("     XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX<=:pZXJMSX ");
                }
                else
                {
                    SQLCmd.Add("     (XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX) or (XLXSJGBXHDZB_ZXJMSX=0) ");
                }
                SQLCmd.Add("        ) ");
                if (txtZXJMSX.Value != 0)
                    SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and (XLXSJGBXHDZB_ZXJMSX=0 or XLXSJGBXHDZB_ZXJMSX>=:pZXJMSX))");
                else
                    SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX=0)");
                SQLCmd.Add("      ) ");
                SQLCmd.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                if (txtZXJMSX.Value != 0)
                    SQLCmd.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            }
            // The baseline parameters are always bound here; after OnNewRecorder they are blanks
            // read as ' ' and bounds of "0".
            SQLCmd.ParamByName("pJGBXLXHID").Value = cbxJGBXLXHID.SelectedValue.Trim();
            SQLCmd.ParamByName("pBJDXLXHID").Value = cbxBJDXLXHID.SelectedValue.Trim();
            SQLCmd.ParamByName("pOLDJGBXLXHID").Value = sJGBXLXHID_OLD;
            SQLCmd.ParamByName("pOLDBJDXLXHID").Value = sBJDXLXHID_OLD;
            SQLCmd.ParamByName("pOLDDYDJID").Value = sOLD_DYDJID;
            SQLCmd.ParamByName("pOLDDZHDYDJID").Value = sOLD_DZHDYDJID;
            SQLCmd.ParamByName("pOLDXXJGID").Value = sOLD_XXJGID;
            SQLCmd.ParamByName("pOLDZXJMSX").Value = sOLD_ZXJMSX;
            SQLCmd.ParamByName("pOLDZXJMXX").Value = sOLD_ZXJMXX;
            DataSet = DB.OpenDataSet(SQLCmd);
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                // Builds one HTML line per listed rule. Each line has JGBXLXHID, DYDJID,
                // DZHDYDJID, XXJGID, the range in 【】 and the YZZ padded by strPadRight to six
                // decimals, so 1.05 shows as 1.050000.
                string sContent1 = "";
                for (int idx = 0; idx < DataSet.Tables[0].Rows.Count; idx++)
                {
                    sZXJMCopy = "";
                    if (txtZXJMXX.Value != 0 || txtZXJMSX.Value != 0)
                    {
                        if (!CMISproConvert.StrToFloat(DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_ZXJMSX"].ToString()).Equals(0))
                        {
                            sZXJMCopy = DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim()
                            + "～" + DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_ZXJMSX"].ToString().Trim();
                        }
                        else
                        {
                            sZXJMCopy = DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim()
                            + "～--";
                        }
                    }
                    // The range is shown only when ranges took part in the query, so for 0–0
                    // entries each line lists the IDs alone.
                    if (!sZXJMCopy.Equals(""))
                        sZXJMCopy = "【" + sZXJMCopy + "】";
                    sContent1 = sContent1 + DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_JGBXLXHID"].ToString().Trim()
                        + " " + DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_DYDJID"].ToString().Trim()
                        + " " + DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_DZHDYDJID"].ToString().Trim()
                        + " " + DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_XXJGID"].ToString().Trim()
                        + sZXJMCopy
                        + "（综合点数：" + strPadRight(DataSet.Tables[0].Rows[idx]["XLXSJGBXHDZB_YZZ"].ToString().Trim(), 6) + "）<br>"
                        ;
                }
                if (!sContent1.Equals(""))
                {
                    // The prompt names the listed rules and the new JGBXLXHID, DYDJID, DZHDYDJID
                    // and XXJGID that will replace them; the answer is read back under the key
                    // IsQD.
                    Confirm.Register("IsQD",
                        cbxBJDXLXHID.SelectedValue.Trim() + "已经维护如下扩展规则，继续保存将删除原扩展规则，改由"
                        + cbxJGBXLXHID.SelectedValue.Trim() + " " + cbxDYDJID.SelectedValue.Trim()
                        + " " + cbxDZHDYDJID.SelectedValue.Trim() + " " + this.txtXXJGID.Text.Trim()
                        + "进行扩展是否继续？<br>"
                        + sContent1);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    // With no answer yet, the dialog is raised and this save attempt stops; the
                    // answer is read on a later pass through this method.
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    // An N answer refuses the save, and the delete below is never built.
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                        //删除
                        SQLCmd.Clear();
                        // Builds the delete of the listed extension rules. It runs in AfterSave,
                        // only after the new row is saved. Each blank
                        // column in the stored rows (" ") matches any entered value. The area
                        // intersection is the same as in the listing query.
                        SQLCmd.Add(" delete from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID <> :pJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID = :pBJDXLXHID ");
                        SQLCmd.Add(" and (XLXSJGBXHDZB_JGBXLXHID<>:pOLDJGBXLXHID or XLXSJGBXHDZB_BJDXLXHID<>:pOLDBJDXLXHID   ");
                        SQLCmd.Add("or XLXSJGBXHDZB_DYDJID<>:pOLDDYDJID or XLXSJGBXHDZB_DZHDYDJID<>:pOLDDZHDYDJID or XLXSJGBXHDZB_XXJGID <>:pOLDXXJGID ");
                        SQLCmd.Add("or XLXSJGBXHDZB_ZXJMSX <> :pOLDZXJMSX or XLXSJGBXHDZB_ZXJMXX <> :pOLDZXJMXX ) ");
                        // Besides DYDJID, the delete also narrows by DZHDYDJID and XXJGID when
                        // those are entered, each accepting the stored blank as well.
                        if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
                        {
                            SQLCmd.Add(" and (XLXSJGBXHDZB_DYDJID=' ' or XLXSJGBXHDZB_DYDJID=:pDYDJID)");
                            SQLCmd.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
                        }
                        if (!cbxDZHDYDJID.SelectedValue.Trim().Equals(""))
                        {
                            SQLCmd.Add(" and (XLXSJGBXHDZB_DZHDYDJID=' ' or XLXSJGBXHDZB_DZHDYDJID=:pDZHDYDJID)");
                            SQLCmd.ParamByName("pDZHDYDJID").Value = cbxDZHDYDJID.SelectedValue.Trim();
                        }
                        if (!this.txtXXJGID.Text.Trim().Equals(""))
                        {
                            SQLCmd.Add(" and (XLXSJGBXHDZB_XXJGID=' ' or XLXSJGBXHDZB_XXJGID=:pXXJGID)");
                            SQLCmd.ParamByName("pXXJGID").Value = this.txtXXJGID.Text.Trim();
                        }
                        if (txtZXJMXX.Value != 0 || txtZXJMSX.Value != 0)
                        {
                            SQLCmd.Add(" and ((XLXSJGBXHDZB_ZXJMXX>=:pZXJMXX ");
                            if (txtZXJMSX.Value != 0)
                            {
                                SQLCmd.Add("   and XLXSJGBXHDZB_ZXJMXX<=:pZXJMSX ");
                            }
                            SQLCmd.Add("        ) ");
                            SQLCmd.Add("     or (");
                            if (txtZXJMSX.Value != 0)
                            {
                                SQLCmd.Add("     XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX<=:pZXJMSX ");
                            }
                            else
                            {
                                SQLCmd.Add("     (XLXSJGBXHDZB_ZXJMSX>0 and XLXSJGBXHDZB_ZXJMSX>=:pZXJMXX) or (XLXSJGBXHDZB_ZXJMSX=0) ");
                            }
                            SQLCmd.Add("        ) ");
                            if (txtZXJMSX.Value != 0)
                                SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and (XLXSJGBXHDZB_ZXJMSX=0 or XLXSJGBXHDZB_ZXJMSX>=:pZXJMSX))");
                            else
                                SQLCmd.Add("     or (XLXSJGBXHDZB_ZXJMXX<=:pZXJMXX and XLXSJGBXHDZB_ZXJMSX=0)");
                            SQLCmd.Add("      ) ");
                            SQLCmd.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                            if (txtZXJMSX.Value != 0)
                                SQLCmd.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                        }
                        // Binding the baseline keeps the edited row itself out of the delete, as
                        // in the listing query.
                        SQLCmd.ParamByName("pJGBXLXHID").Value = cbxJGBXLXHID.SelectedValue.Trim();
                        SQLCmd.ParamByName("pBJDXLXHID").Value = cbxBJDXLXHID.SelectedValue.Trim();
                        SQLCmd.ParamByName("pOLDJGBXLXHID").Value = sJGBXLXHID_OLD;
                        SQLCmd.ParamByName("pOLDBJDXLXHID").Value = sBJDXLXHID_OLD;
                        SQLCmd.ParamByName("pOLDDYDJID").Value = sOLD_DYDJID;
                        SQLCmd.ParamByName("pOLDDZHDYDJID").Value = sOLD_DZHDYDJID;
                        SQLCmd.ParamByName("pOLDXXJGID").Value = sOLD_XXJGID;
                        SQLCmd.ParamByName("pOLDZXJMSX").Value = sOLD_ZXJMSX;
                        SQLCmd.ParamByName("pOLDZXJMXX").Value = sOLD_ZXJMXX;
                        // From here on SQLCmd holds the delete, and nothing else in this method
                        // changes it before base.DataLogicValid.
                        pendingDeleteCmd = SQLCmd;
                    }
                }
            }
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeDeleteAction(Object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// Restamps maintainer and time on every save before base.BeforeSave runs, so they name
        /// whoever saved last rather than who created the record.
        /// </summary>
        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            base.BeforeSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// Maintainer and time are stamped by the page, and YZZ is computed in txt_OnTextChanged,
        /// so all three are read-only. DZHDYDJID stays disabled while DYDJID is blank, matching
        /// cbxDYDJID_OnSelectedIndexChanged.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;
            this.txtYZZ.Enabled = false;
            if (cbxDYDJID.SelectedValue.Trim().Equals(""))
                this.cbxDZHDYDJID.Enabled = false;
        }

        /// <summary>
        /// Runs the delete prepared by DataLogicValid on the database passed to the save, then
        /// clears the field so a later save does not repeat it; with nothing pending, only the base
        /// runs.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            if (pendingDeleteCmd != null)
            {
                db.ExecSQL(pendingDeleteCmd);
                pendingDeleteCmd = null;
            }
            base.AfterSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// Moves the baseline to the values just saved, so a further save from this page treats the
        /// saved row as the one being edited. Unlike LoadRecord, a blank XXJGID is stored as-is
        /// here; DataLogicValid turns it into ' ' when reading it.
        /// </summary>
        protected override bool Master_AfterSaveAction(Object sender, EventArgs e)
        {
            txtOLDJGBXLXHID.Value = cbxJGBXLXHID.SelectedValue.Trim();
            txtOLDBJDXLXHID.Value = cbxBJDXLXHID.SelectedValue.Trim();
            string sDYDJID = this.cbxDYDJID.SelectedValue.Trim();
            string sDZHDYDJID = this.cbxDZHDYDJID.SelectedValue.Trim();
            string sXXJGID = this.txtXXJGID.Text.Trim();
            if (sDYDJID.Trim().Equals(""))
            {
                sDYDJID = " ";
            }
            if (sDZHDYDJID.Trim().Equals(""))
            {
                sDZHDYDJID = " ";
            }
            this.txtOLD_DYDJID.Value = sDYDJID;
            this.txtOLD_DZHDYDJID.Value = sDZHDYDJID;
            this.txtOLD_XXJGID.Value = sXXJGID;
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim(); 
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Both model lists come from XLXHB, and both DYDJID lists come from XLDYDJB ordered by
        /// XLDYDJB_XH. Rows with TYBZ 'Y' are left out, and a null TYBZ counts as 'N' through
        /// isnull. The last SetComboBox argument is true only for the two DYDJID lists.
        /// </summary>
        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", this.cbxJGBXLXHID,
                "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ",
                false);
            TComboBox.SetComboBox("DBERP", this.cbxBJDXLXHID,
                "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ",
                false);
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID,
                "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ",
                true);
            TComboBox.SetComboBox("DBERP", this.cbxDZHDYDJID,
                "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ",
                true);
            // These four codes are the ones txt_OnTextChanged branches on, and OnNewRecorder falls
            // back to KD among them.
            cbxYZZJSFS.ClearItems();
            cbxYZZJSFS.Items.Add(new ListItem("乘以(1+加点(%))", "JD"));
            cbxYZZJSFS.Items.Add(new ListItem("除以(1-扣点(%))", "KD"));
            cbxYZZJSFS.Items.Add(new ListItem("1+加点之和(%)", "01"));
            cbxYZZJSFS.Items.Add(new ListItem("除以(1-扣点之和(%))", "KH"));
            cbxYZZJSFS.ShowValue = false;

            base.SetComboxItems();
        }

        private void InitControls()
        {
            
        }
        /// <summary>
        /// Pads the decimal part of a number string with zeros to x digits for display. With x of
        /// 6, "1.05" gives "1.050000" and "2" gives "2.000000"; with x of 0, "2" stays "2". Longer
        /// decimals are not cut, a string with two or more dots gets ".000000" appended, an empty
        /// string becomes ".000000", and null throws.
        /// </summary>
        public static string strPadRight(string s, int x)
        {
            string stringTmp = s;
            if (stringTmp.Split('.').Length == 2)
            {
                stringTmp = stringTmp.Split('.')[0] + "." + stringTmp.Split('.')[1].PadRight(x, '0');
            }
            else
            {
                string strTemp = "0";
                if (x > 0)
                {
                    strTemp = strTemp.PadRight(x, '0');
                    stringTmp = stringTmp + "." + strTemp;
                }
            }
            return stringTmp;
        }
        /// <summary>
        /// Recomputes YZZ from 22 adjustment fields, each divided by 100, using the mode in
        /// cbxYZZJSFS; the first request returns at once. With two fields at 10 and 20 and the rest
        /// 0, KD gives 1/(0.9×0.8)=1/0.72≈1.3889, JD gives 1.1×1.2=1.32, 01 gives 1+0.3=1.3, and KH
        /// gives 1/(1−0.3)≈1.4286.
        /// </summary>
        protected void txt_OnTextChanged(object sender, EventArgs e)
        {
            if (!IsPostBack)
                return;
            double dXH = this.txtXH.Value / 100;
            double dZA = this.txtZA.Value / 100;
            double dZB = this.txtZB.Value / 100;
            double dZC = this.txtZC.Value / 100;
            double dR = this.txtR.Value / 100;
            double dS = this.txtS.Value / 100;
            double dWDZ = this.txtWDZ.Value / 100;
            double dFY = this.txtFY.Value / 100;
            double dFS = this.txtFS.Value / 100;
            double dDD = this.txtDD.Value / 100;
            double dFSJD = this.txtFSJD.Value / 100;
            double dQX = this.txtQX.Value / 100;
            double dB1B2 = this.txtB1B2.Value / 100;
            double dZS = this.txtZS.Value / 100;
            double dNH = this.txtNH.Value / 100;
            double d22KZ = this.txt22KZ.Value / 100;
            double dP = this.txtP.Value / 100;
            double dF = this.txtF.Value / 100;
            double dIA = this.txtIA.Value / 100;
            double d62KZ = this.txt62KZ.Value / 100;
            double d90 = this.txt90.Value / 100;
            double d105 = this.txt105.Value / 100;

            double dTemp;
            // KD divides 1 by the product of (1 − each point). A zero product, for example any
            // field at 100, falls back to 1 instead of dividing by zero.
            if (this.cbxYZZJSFS.SelectedValue.Trim().Equals("KD"))
            {
                dTemp = (1 - dXH) * (1 - dZA) * (1 - dZB) * (1 - dZC) * (1 - dR) * (1 - dS) * (1 - dWDZ) * (1 - dFY) * (1 - dFS) * (1 - dDD) * (1 - dFSJD) * (1 - dQX) * (1 - d90) * (1 - d105) * (1 - dB1B2) * (1 - dZS) * (1 - dNH) * (1 - d22KZ) * (1 - dP) * (1 - dF) * (1 - dIA) * (1 - d62KZ);
                if (!dTemp.Equals(0))
                {
                    this.txtYZZ.Value = NumberUtils.RoundX(1 / dTemp, 6);
                }
                else
                {
                    this.txtYZZ.Value = 1;
                }
            }
            else if (this.cbxYZZJSFS.SelectedValue.Trim().Equals("JD"))
            {
                // JD multiplies (1 + each point) and has no division, so no zero check is needed
                // before RoundX.
                dTemp = (1 + dXH) * (1 + dZA) * (1 + dZB) * (1 + dZC) * (1 + dR) * (1 + dS) * (1 + dWDZ) * (1 + dFY) * (1 + dFS) * (1 + dDD) * (1 + dFSJD) * (1 + dQX) * (1 + d90) * (1 + d105) *(1 + dB1B2) * (1 + dZS) * (1 + dNH) * (1 + d22KZ) * (1 + dP) * (1 + dF) * (1 + dIA) * (1 + d62KZ);
                this.txtYZZ.Value = NumberUtils.RoundX(dTemp, 6);
            }
            else if (this.cbxYZZJSFS.SelectedValue.Trim().Equals("01"))
            {
                // Mode 01 adds the points to 1 and, unlike the other modes, does not pass the
                // result through RoundX.
                this.txtYZZ.Value = 1 + dXH + dZA + dZB + dZC + dR + dS + dWDZ + dFY + dFS + dDD + dFSJD + dQX + d90 + d105 + dB1B2 + dZS + dNH + d22KZ + dP + dF + dIA + d62KZ;
            }
            else if (this.cbxYZZJSFS.SelectedValue.Trim().Equals("KH"))
            {
                // KH divides 1 by one minus the sum of all points; a divisor of exactly 0 falls
                // back to 1.
                dTemp = 1 - (dXH + dZA + dZB + dZC + dR + dS + dWDZ + dFY + dFS + dDD + dFSJD + dQX + d90 + d105 + dB1B2 + dZS + dNH + d22KZ + dP + dF + dIA + d62KZ);
                if (!dTemp.Equals(0))
                {
                    this.txtYZZ.Value = NumberUtils.RoundX(1 / dTemp, 6);
                }
                else
                {
                    this.txtYZZ.Value = 1;
                }
            }

        }

        /// <summary>
        /// Clearing DYDJID also clears and disables DZHDYDJID, and choosing a DYDJID enables it
        /// again.
        /// </summary>
        protected void cbxDYDJID_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                this.cbxDZHDYDJID.SelectedValue = "";
                this.cbxDZHDYDJID.Enabled = false;
            }
            else
            {
                this.cbxDZHDYDJID.Enabled = true;
            }
        }

        /// <summary>
        /// Narrows the JGBXLXHID list to IDs containing the typed text, so typing "ab" filters with
        /// like '%ab%' and an empty box lists every non-excluded ID. Single quotes are doubled so
        /// the typed text stays inside the SQL string literal.
        /// </summary>
        protected void txtJGBXLXHID_OnTextChanged(object sender, EventArgs e)
        {
            string sSQL = "";
            sSQL += "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where 1=1 ";
            sSQL += " and XLXHB_XLXHID like '%" + txtJGBXLXHID.Text.Trim().Replace("'", "''") + "%'";
            sSQL += " and isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ";

            TComboBox.SetComboBox("DBERP", this.cbxJGBXLXHID, sSQL, false);
        }
        /// <summary>
        /// Same substring filter for the BJDXLXHID list, driven by txtBJDXLXHID.
        /// </summary>
        protected void txtBJDXLXHID_OnTextChanged(object sender, EventArgs e)
        {
            string sSQL = "";
            sSQL += "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where 1=1 ";
            sSQL += " and XLXHB_XLXHID like '%" + txtBJDXLXHID.Text.Trim().Replace("'", "''") + "%'";
            sSQL += " and isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ";

            TComboBox.SetComboBox("DBERP", this.cbxBJDXLXHID, sSQL, false);
        }
    }
}

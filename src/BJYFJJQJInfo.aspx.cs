/*
 * Edits one freight piece-count interval record: a reel material, a lower and an upper piece
 * count, a freight formula text, and the maintainer and time. On the first request Page_Load fills
 * the material list. LoadRecord loads the record using its original key, taken from the page
 * parameter on first load and from the hidden txtOLD_YFJJQH on postback. DataLogicValid checks the
 * bounds, then queries DBERP for intervals of the same material that overlap the new one. The
 * maintainer fields are stamped when a record is created, copied or saved, and the hidden key is
 * refreshed after each save.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class BJYFJJQJInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtTextBox txtYFJJQH;
        protected gtLabel GtLabel3;
        protected gtTextBox txtYFJJQJMC;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxPJCZ;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtPJWJXX;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtPJWJSX;
        protected gtLabel GtLabel7;
        protected gtLabel GtLabel10;
        protected gtTextBox txtYFJSGS;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtOLD_YFJJQH;

        /// <summary>
        /// Handed to the base page as CurEntity; LoadRecord adds the original key to its Param
        /// before the base load runs.
        /// </summary>
        private PieceZone entity = new PieceZone();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        /// <summary>
        /// The material list is built only on the first request; postbacks use what the combo
        /// already holds.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            InitPage();

            if (!IsPostBack)
            {
                initControl();
            }
        }

        #region overides
        /// <summary>
        /// The formula and maintainer fields are filled by code, so they stay read-only in every
        /// state the base page sets.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtYFJSGS.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        /// <summary>
        /// The original key travels in the hidden field between requests, so an edited txtYFJJQH
        /// still locates the stored row.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("OLD_XLXSBJYFJJQJ_YFJJQH", PageParam.GetRTrimString("XLXSBJYFJJQJ_YFJJQH"));
            }
            else
            {
                entity.Param.Add("OLD_XLXSBJYFJJQJ_YFJJQH", txtOLD_YFJJQH.Value);
            }

            base.LoadRecord();

            // The hidden field now holds the key as loaded, which is the key edit-mode validation
            // excludes.
            txtOLD_YFJJQH.Value = txtYFJJQH.Text.Trim();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            // New records start with a fixed default formula; copies keep the formula of their
            // source.
            txtYFJSGS.Text = "运率*运件";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Bounds are rejected when negative, and a nonzero upper bound must exceed the lower one:
        /// 10–10 fails, while 10 with an upper of 0 passes.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;
            
            if (txtPJWJXX.Value < 0)
            {
                ShowMessage("计件区间下限--不允许为负数！");
                return false;
            }

            if (txtPJWJSX.Value < 0)
            {
                ShowMessage("计件区间上限--不允许为负数！");
                return false;
            }

            // An upper bound of 0 means the interval has no upper limit, so the ordering check is
            // skipped and the SQL below treats it as unbounded.
            if (txtPJWJSX.Value != 0)
            {
                if (txtPJWJXX.Value >= txtPJWJSX.Value)
                {
                    ShowMessage("计件区间下限必须小于计件区间上限！");
                    return false;
                }
            }

            TDatabase erp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(erp);

            DataSet ds;
            string strPJQJ;
            // New and copied records have no stored row yet, so they are compared with every
            // interval of the same material.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                SQL.Clear();
                // The first OR clause catches an existing interval that starts inside the new one.
                // With new 100–200 and existing 150–300, 150>=100 and 150<200 match. Existing
                // 200–300 fails because 200<200 is false, so intervals that only touch at a bound
                // may coexist.
                SQL.Add("select XLXSBJYFJJQJ_PJWJXX,XLXSBJYFJJQJ_PJWJSX from XLXSBJYFJJQJ where 1=1 ");
                SQL.Add(" and XLXSBJYFJJQJ_PJCZ = :PJCZ");
                SQL.ParamByName("PJCZ").Value = cbxPJCZ.SelectedValue.Trim();
                SQL.Add(" and ((XLXSBJYFJJQJ_PJWJXX>=:pPJWJXX ");

                if (txtPJWJSX.Value != 0)
                {
                    SQL.Add("   and XLXSBJYFJJQJ_PJWJXX<:pPJWJSX ");
                }
                SQL.Add("        ) ");
                SQL.Add("     or (");
                if (txtPJWJSX.Value != 0)
                {
                    // The second clause catches an existing interval that ends inside the new one.
                    // With new 100–200 and existing 50–120, the checks 120>0, 120>100 and 120<=200
                    // all hold.
                    SQL.Add("     XLXSBJYFJJQJ_PJWJSX>0 and XLXSBJYFJJQJ_PJWJSX>:pPJWJXX and XLXSBJYFJJQJ_PJWJSX<=:pPJWJSX ");
                }
                else
                {
                    // 如果新记录上限为空（远大于下限），那么当旧记录[下限<=新下限或上限>新下限]时，产生交集
                    SQL.Add("     (XLXSBJYFJJQJ_PJWJSX>0 and XLXSBJYFJJQJ_PJWJSX>:pPJWJXX) or (XLXSBJYFJJQJ_PJWJSX=0) ");
                }
                SQL.Add("        ) ");
                // The third clause catches an existing interval that starts below the new lower
                // bound and is open-ended or ends above the new upper bound. With new 100–200, an
                // existing 50 with upper 0 matches.
                SQL.Add("     or (XLXSBJYFJJQJ_PJWJXX<:pPJWJXX and (XLXSBJYFJJQJ_PJWJSX=0 or XLXSBJYFJJQJ_PJWJSX>:pPJWJSX))");
                SQL.Add("      ) ");
                SQL.ParamByName("pPJWJXX").Value = txtPJWJXX.Value;
                if (txtPJWJSX.Value != 0)
                {
                    SQL.ParamByName("pPJWJSX").Value = txtPJWJSX.Value;
                }

                ds = erp.OpenDataSet(SQL);
                // Only the first conflicting row is reported. It is shown as "lower～upper" with an
                // mm suffix, or with "--" as the upper part when that row's upper bound is 0.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    strPJQJ = "";
                    if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJSX"].ToString()) != 0)
                        strPJQJ = ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJSX"].ToString().Trim() + "mm";
                    else
                        strPJQJ = ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJXX"].ToString().Trim() + "～--mm";

                    ShowMessage(string.Format("与已有计件区间【{0}】有交集，不允许保存！", strPJQJ));
                    return false;
                }
            }
            else
            {
                //修改模式
                SQL.Clear();
                // This repeats the same overlap test but skips the row whose key equals the
                // original key, so a record never conflicts with itself, even after its key was
                // changed.
                SQL.Add("select XLXSBJYFJJQJ_PJWJXX,XLXSBJYFJJQJ_PJWJSX from XLXSBJYFJJQJ where XLXSBJYFJJQJ_YFJJQH<>:OLDYFJJQH ");
                SQL.Add(" and XLXSBJYFJJQJ_PJCZ = :PJCZ");
                SQL.ParamByName("PJCZ").Value = cbxPJCZ.SelectedValue.Trim();
                SQL.Add(" and ((XLXSBJYFJJQJ_PJWJXX>=:pPJWJXX ");
                
                if (txtPJWJSX.Value != 0)
                {
                    SQL.Add("   and XLXSBJYFJJQJ_PJWJXX<:pPJWJSX ");
                }
                SQL.Add("        ) ");
                SQL.Add("     or (");

                if (txtPJWJSX.Value != 0)
                {
                    SQL.Add("     XLXSBJYFJJQJ_PJWJSX>0 and XLXSBJYFJJQJ_PJWJSX>:pPJWJXX and XLXSBJYFJJQJ_PJWJSX<=:pPJWJSX ");
                }
                else
                {
                    // 如果新记录上限为空（远大于下限），那么当旧记录[下限<=新下限或上限>新下限]时，产生交集
                    SQL.Add("     (XLXSBJYFJJQJ_PJWJSX>0 and XLXSBJYFJJQJ_PJWJSX>:pPJWJXX) or (XLXSBJYFJJQJ_PJWJSX=0) ");
                }
                SQL.Add("        ) ");
                SQL.Add("     or (XLXSBJYFJJQJ_PJWJXX<:pPJWJXX and (XLXSBJYFJJQJ_PJWJSX=0 or XLXSBJYFJJQJ_PJWJSX>:pPJWJSX))");
                SQL.Add("      ) ");
                SQL.ParamByName("OLDYFJJQH").Value = txtOLD_YFJJQH.Value.Trim();
                SQL.ParamByName("pPJWJXX").Value = txtPJWJXX.Value;
                if (txtPJWJSX.Value != 0)
                {
                    SQL.ParamByName("pPJWJSX").Value = txtPJWJSX.Value;
                }

                ds = erp.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    strPJQJ = "";
                    if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJSX"].ToString()) != 0)
                        strPJQJ = ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJSX"].ToString().Trim() + "mm";
                    else
                        strPJQJ = ds.Tables[0].Rows[0]["XLXSBJYFJJQJ_PJWJXX"].ToString().Trim() + "～--mm";

                    ShowMessage(string.Format("与已有计件区间【{0}】有交集，不允许保存！", strPJQJ));
                    return false;
                }
                
            }
            

            return true;
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            // The maintainer and time are set again at every save, so they show the last editor
            // rather than the creator.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After saving, the hidden field takes the saved key, so a further save in the same
            // page excludes the right row.
            txtOLD_YFJJQH.Value = txtYFJJQH.Text.Trim();

            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }
        #endregion

        private void initControl()
        {
            // Each item pairs display text with a code. The code is the value DataLogicValid
            // compares with XLXSBJYFJJQJ_PJCZ.
            cbxPJCZ.ClearItems();
            cbxPJCZ.Items.Add(new System.Web.UI.WebControls.ListItem("铁木盘", "TMP"));
            cbxPJCZ.Items.Add(new System.Web.UI.WebControls.ListItem("全铁盘", "QTP"));
            cbxPJCZ.Items.Add(new System.Web.UI.WebControls.ListItem("全木盘", "QMP"));
            cbxPJCZ.Items.Add(new System.Web.UI.WebControls.ListItem("出口铁木盘", "CKTMP"));
            cbxPJCZ.Items.Add(new System.Web.UI.WebControls.ListItem("加固铁木盘", "JGTMP"));
            cbxPJCZ.Items.Add(new System.Web.UI.WebControls.ListItem("加固出口铁木盘", "JGCKTMP"));

            cbxPJCZ.ShowValue = false;
        }
        
    }
}

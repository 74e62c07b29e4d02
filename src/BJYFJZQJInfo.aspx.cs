/*
 * Drives a single-record edit page for weight-bracket freight records, and also declares a
 * table-mapped entity for quote photos. Page_Load registers the entity and master with the base
 * class, then chooses which formula box to show from the YFJSFS page parameter. LoadRecord and the
 * save hooks pass the record's zone code between requests through a hidden field. The base class
 * uses that code to reload the record, and validation uses it to leave the record's own row out.
 * DataLogicValid rejects a bracket that is negative, inverted, or overlaps a stored bracket, and
 * it treats an upper bound of 0 as open-ended.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Data.SqlTypes;
using BraraRia.N_MODEL.DataGate;
using BraraRia.N_MODEL.Page;
using Newtonsoft.Json;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The base class loads, saves and validates through CurEntity, CurMaster and the overrides
    /// below, which must call their base versions first.
    /// </summary>
    public class WeightZoneFreightPage : SingleCardBase
    {
        protected Table FreightTable;
        protected gtButton btnRefresh;
        protected gtLabel GtLabel1;
        protected gtTextBox ZoneCodeBox;
        protected gtLabel GtLabel3;
        protected gtTextBox ZoneNameBox;
        protected gtLabel GtLabel8;
        protected gtNumTextBox MinWeightBox;
        protected gtLabel GtLabelWeight;
        protected gtNumTextBox MaxWeightBox;
        protected gtLabel GtLabel7;
        protected gtLabel GtLabel10;
        protected gtTextBox PriceFormulaBox;
        protected gtTextBox DistanceFormulaBox;
        protected gtButton SettingsButton;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime UpdateTimeBox;
        /// <summary>
        /// Carries the maintainer's user id next to the name shown in txtWHR, and is restamped
        /// whenever a record is created, copied or saved.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Holds the zone code of the record as it was last loaded or saved, so that a code edited
        /// in ZoneCodeBox still leads back to the stored row.
        /// </summary>
        protected HiddenField OldZoneCodeField;

        //实体类
        WeightZone entity = new WeightZone();

        protected void Page_Load(object sender, EventArgs e)
        {            
            // These are set on every request, postbacks included, before InitPage uses them.
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
            CurMaster = Master;  //数据查询工具条
            CurEntity = entity;

            this.PageHeight = 400;
            this.PageWidth = 500;

            string YFJSFS = PageParam.GetRTrimString("YFJSFS");  //运费计算方式 1：按运重计价 2：重量公式
            if (!IsPostBack)
            {
                if (YFJSFS.Equals("1"))   //运费计算方式 1：按运重计价 2：重量公式
                {
                    PriceFormulaBox.Visible = true;
                    DistanceFormulaBox.Visible = false;
                }
                else
                {
                    PriceFormulaBox.Visible = false;
                    DistanceFormulaBox.Visible = true;
                }

                if (GetOption("BJU025").Equals("2"))  //报价模块计重方式。1：按运费区间重量计算  2：以数值计算。
                {
                    this.GtLabelWeight.Text = "吨 < 重量 <= ";
                }
            }

            InitPage();

        }


        /// <summary>
        /// 设置控件的状态（必须设置）
        /// </summary>
        protected override void SetControlState()
        {

            base.SetControlState();

            PriceFormulaBox.Enabled = false;
            DistanceFormulaBox.Enabled = false;
            txtWHR.Enabled = false;
            UpdateTimeBox.Enabled = false;
            // The formula box, the maintainer and the time are filled only by code; the settings
            // dialog is open only while an existing record is being edited.
            SettingsButton.Enabled = (ControlState == BraraRia.N_MISPRO.TControlState.Edit);
        }

        /// <summary>
        /// 取记录集时必须加载
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters; on later postbacks it
            // comes from the hidden field, because by then the zone code text box may hold an
            // unsaved edit.
            if (!IsPostBack)
            {
                entity.Param.Add("OLD_XLXSBJYFJZQJ_YFJZQH", PageParam.GetRTrimString("XLXSBJYFJZQJ_YFJZQH"));
            }
            else
            {
                entity.Param.Add("OLD_XLXSBJYFJZQJ_YFJZQH",OldZoneCodeField.Value);
            }
            base.LoadRecord();

            // Records the key that was just loaded, so the next postback reloads the same row.
            OldZoneCodeField.Value=this.ZoneCodeBox.Text.Trim();

        }

        /// <summary>
        /// 新增的时候赋值
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // Default formula texts for a new record; the settings dialog can change them later.
            PriceFormulaBox.Text = "运价*运重";
            DistanceFormulaBox.Text = "运距*运率*运重";

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            UpdateTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);

        }

        /// <summary>
        /// 复制的时候赋值
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            UpdateTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// 检查数据的有效性，用在保存数据的时候
        /// </summary>
        protected override bool DataLogicValid()
        {
            // Checks run in order, and the first failure shows a message and stops the save.
            if (!base.DataLogicValid()) return false;

            if (this.MinWeightBox.Value < 0)
            {
                base.ShowMessage("计重区间下限--不允许为负数！");
                return false;
            }

            if (this.MaxWeightBox.Value < 0)
            {
                base.ShowMessage("计重区间上限--不允许为负数！");
                return false;
            }

            // An upper bound of 0 means no upper limit, so the order check is skipped, for example
            // 5 and 0 passes while 10 and 5 fails.
            if (this.MaxWeightBox.Value != 0)
            {
                if (this.MinWeightBox.Value >= this.MaxWeightBox.Value)
                {
                    base.ShowMessage("计重区间下限必须小于计重区间上限！");
                    return false;
                }
            }
            
            //检查重量区间是否有包含被添加的区间
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);

            // The three OR clauses flag a stored range that starts inside the new range, ends
            // inside it, or encloses it. For a new 5 to 10, a stored 8 to 12 matches the first
            // clause, while a stored 0 to 5 matches none, because its upper bound 5 is not above
            // 5, so adjacent brackets are allowed.
            if ((ControlState == TControlState.Add) || (ControlState == TControlState.Copy))
            {
                tsql.Clear();
                tsql.Add("select XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX from XLXSBJYFJZQJ where 1=1 ");
                tsql.Add(" and ((XLXSBJYFJZQJ_YFJZXX>=:pYFJZXX ");
                // Without an upper bound the start of a stored range is checked only against the
                // new lower bound.
                if (this.MaxWeightBox.Value != 0)
                {
                    tsql.Add("   and XLXSBJYFJZQJ_YFJZXX<:pYFJZSX ");
                }
                tsql.Add("        ) ");
                tsql.Add("     or (");
                if (this.MaxWeightBox.Value != 0)
                {
                    tsql.Add("     XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX and XLXSBJYFJZQJ_YFJZSX<=:pYFJZSX ");
                }
                else
                {
                    // For an open-ended new range, this clause also matches any stored range whose
                    // upper bound is 0.
                    tsql.Add("     (XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX) or (XLXSBJYFJZQJ_YFJZSX=0) ");
                }
                tsql.Add("        ) ");
                tsql.Add("     or (XLXSBJYFJZQJ_YFJZXX<:pYFJZXX and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>:pYFJZSX))");
                tsql.Add("      ) ");
                tsql.ParamByName("pYFJZXX").Value = this.MinWeightBox.Value;
                if (this.MaxWeightBox.Value != 0)
                {
                    tsql.ParamByName("pYFJZSX").Value = this.MaxWeightBox.Value;
                }

                DataSet ds = db.OpenDataSet(tsql);

                // Only the first matching row is named in the message, and an upper bound of 0 is
                // shown as "--".
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string tmpMsg = "";

                    if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString()) != 0)
                        tmpMsg = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString().Trim() + "吨";
                    else
                        tmpMsg = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～--吨";

                    base.ShowMessage(String.Format("与已有计重区间【{0}】有交集，不允许保存！", tmpMsg));
                    return false;
                }
            }
            else
            {
                tsql.Clear();
                // In the edit branch the record's own stored row is left out by its old code, so a
                // record can be saved over its own range even after its zone code has changed.
                tsql.Add("select XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH<>:OLDYFJZQH ");
                tsql.Add(" and ((XLXSBJYFJZQJ_YFJZXX>=:pYFJZXX ");
                if (this.MaxWeightBox.Value != 0)
                {
                    tsql.Add("   and XLXSBJYFJZQJ_YFJZXX<:pYFJZSX ");
                }
                tsql.Add("        ) ");
                tsql.Add("     or (");
                if (this.MaxWeightBox.Value != 0)
                {
                    tsql.Add("     XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX and XLXSBJYFJZQJ_YFJZSX<=:pYFJZSX ");
                }
                else
                {
                    tsql.Add("     (XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX) or (XLXSBJYFJZQJ_YFJZSX=0) ");
                }
                tsql.Add("        ) ");
                tsql.Add("     or (XLXSBJYFJZQJ_YFJZXX<:pYFJZXX and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>:pYFJZSX))");
                tsql.Add("      ) ");
                tsql.ParamByName("OLDYFJZQH").Value = OldZoneCodeField.Value.Trim();
                tsql.ParamByName("pYFJZXX").Value = this.MinWeightBox.Value;
                if (this.MaxWeightBox.Value != 0)
                {
                    tsql.ParamByName("pYFJZSX").Value = this.MaxWeightBox.Value;
                }

                DataSet ds = db.OpenDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    string tmpMsg = "";

                    if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString()) != 0)
                        tmpMsg = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString().Trim() + "吨";
                    else
                        tmpMsg = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～--吨";

                    base.ShowMessage(String.Format("与已有计重区间【{0}】有交集，不允许保存！", tmpMsg));
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// 在保存数据之前被调用
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) { return false; }

            // The maintainer and time are restamped at save, so they show who saved the record
            // last, whatever new or copy set.
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.UpdateTimeBox.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            return true;
        }

        /// <summary>
        /// 保存后执行的动作,在OnSaveRecorder()参数设置好之后调用
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save the stored key may have changed, so the hidden field takes the saved
            // code and later reloads and checks find the row under it.
            OldZoneCodeField.Value = this.ZoneCodeBox.Text.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        protected void btnSZ_Click(object sender, EventArgs e)
        {
            // Passes the zone code, the formula of the active mode, and the refresh button's
            // client ID to the dialog, so that the dialog can press that button to reload this
            // page.
            TPageParams ppJSGS = new TPageParams();
            ppJSGS.UrlPath = "BJYFJZQJ_JSGSInfo.aspx";
            ppJSGS.AddString("YFJZQH", this.ZoneCodeBox.Text.Trim());
            if (PageParam.GetRTrimString("YFJSFS").Equals("1"))  //运费计算方式 1：按运重计价 2：重量公式
                ppJSGS.AddString("YFJSGS", this.PriceFormulaBox.Text.Trim());
            else
                ppJSGS.AddString("YFJSGS", this.DistanceFormulaBox.Text.Trim());
            ppJSGS.AddString("YFJSFS", PageParam.GetRTrimString("YFJSFS"));  //运费计算方式 1：按运重计价 2：重量公式
            ppJSGS.AddString("btnRefreshCID", this.btnRefresh.ClientID);
            OpenDialog(ppJSGS);
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reload order matters: the record is read first, then the form is redrawn and control
            // states reapplied, and only then are the form and menu areas sent back to the
            // browser.
            LoadRecord();
            RefreshForm();
            SetControlState();
            FormAreaUpdate();
            MenuAreaUpdate();
        }

        public MasterSingleCard Master
        {
            get
            {
                // The cast throws if the page's master is not a MasterSingleCard.
                return (MasterSingleCard)Page.Master;
            }
        }
    }





    /// <summary>
    /// Has no members of its own; table, database and module number come from the TableMap
    /// attribute, which turns off workflow and the maintainer stamp, and EntityManager does the
    /// work.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMXZP", Umid = 100860080, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class QuotePhoto : EntityManager
    {
    }


}

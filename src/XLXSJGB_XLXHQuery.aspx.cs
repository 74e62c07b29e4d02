/*
 * Drives a query page for cable price tables through a chain of dropdowns: cbxFL picks a category,
 * which fills cbxJGB with price tables, and the chosen table fills cbxXH, cbxBZ and cbxDYDJ from
 * XLXSJGBMX rows in the DBERP database. Each selection handler first clears the selections below
 * it and then rebuilds their items, so a lower box never keeps a value from an earlier choice.
 * Page_Load hands the master, query entity and QueryTalbe to the base class on every request
 * before base.InitPage runs. On the first request only, the static lists are built before InitPage
 * and cbxJGB is filled after it. QueryLogicValid enforces the cbxXSFS-dependent selection rules
 * before deferring to the base check.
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
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class CablePriceQuery : SingleQueryBase
    {        
        /// <summary>
        /// A new entity is created with each page instance and given to the base as CurQueryEntity
        /// on every load.
        /// </summary>
        private CableModelPriceQueryEntity queryentity = new CableModelPriceQueryEntity();

        /// <summary>
        /// The cast throws InvalidCastException if the page's master is not a MasterSingleQuery.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860037;
            this.UMName = "查询";

            // These are assigned on postbacks too, because the page object is rebuilt for each
            // request and the base reads them during InitPage.
            base.CurMaster = Master;
            base.CurQueryEntity = queryentity;
            base.CurQueryTable = QueryTalbe;

            if (!this.IsPostBack)
            {
                // Runs only on the first request, so postbacks do not rebuild the lists here or
                // reset what the user picked.
                this.InitControls();
            }
            base.InitPage();
            // cbxFL_Select ignores its sender and arguments, so null is passed; if cbxFL has no
            // selected value it does nothing.
            if (!this.IsPostBack)
                this.cbxFL_Select(null, null);
        }

        /// <summary>
        /// Stops at the first failed check, shows its message and returns false; only a selection
        /// passing every check for its cbxXSFS mode reaches the base validation.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (this.cbxJGB.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择价格表！");
                return false;
            }
            else
            {
                // Mode "1" accepts several cbxXH values as a comma-separated string: "A,B,C"
                // splits into 3 and passes, while 254 values are rejected.
                if (this.cbxXSFS.SelectedValue.Trim().Equals("1"))
                {
                    if (this.cbxXH.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("按型号列示表价时，型号不允许为空（可多选）！");
                        return false;
                    }
                    // Empty entries count as well, so "A,,B" splits into 3.
                    if (this.cbxXH.SelectedValue.Trim().Split(',').Length > 253)
                    {
                        ShowMessage(string.Format("已选{0}个型号，请控制在253以内！", this.cbxXH.SelectedValue.Trim().Split(',').Length));
                        return false;
                    }
                }
                else if (this.cbxXSFS.SelectedValue.Trim().Equals("2"))
                {
                    // Mode "2" requires exactly one cbxXH value, detected only by the absence of a
                    // comma, plus non-empty cbxBZ and cbxDYDJ.
                    if (this.cbxXH.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("按主芯截面列示表价时，型号不允许为空（不可多选）！");
                        return false;
                    }
                    if (this.cbxXH.SelectedValue.Trim().Contains(","))
                    {
                        ShowMessage("按主芯截面列示表价时，型号不允许多选！");
                        return false;
                    }
                    if (this.cbxBZ.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("按主芯截面列示表价时，标准不允许为空！");
                        return false;
                    }
                    if (this.cbxDYDJ.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("按主芯截面列示表价时，电压等级不允许为空！");
                        return false;
                    } 
                }
                else if (this.cbxXSFS.SelectedValue.Trim().Equals("3"))
                {
                    // Mode "3" applies the same four checks as mode "2" and differs only in its
                    // messages.
                    if (this.cbxXH.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("按规格列示表价时，型号不允许为空（不可多选）！");
                        return false;
                    }
                    if (this.cbxXH.SelectedValue.Trim().Contains(","))
                    {
                        ShowMessage("按规格列示表价时，型号不允许多选！");
                        return false;
                    }
                    if (this.cbxBZ.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("按规格列示表价时，标准不允许为空！");
                        return false;
                    }
                    if (this.cbxDYDJ.SelectedValue.Trim().Equals(""))
                    {
                        ShowMessage("按规格列示表价时，电压等级不允许为空！");
                        return false;
                    }
                }

                // Any other cbxXSFS value skips the mode checks and goes straight to the base
                // rule.
                return base.QueryLogicValid();              
            }
            
        }

        /// <summary>
        /// The cbxFL values "JGB" and "JGC" become the XLXSJGB_MXBH filter in cbxFL_Select.
        /// </summary>
        private void InitControls()
        {
            this.cbxFL.ClearItems();
            this.cbxFL.Items.Add(new ListItem("报价价格表", "JGB"));
            this.cbxFL.Items.Add(new ListItem("基价价格表", "JGC"));

            this.cbxXSFS.ClearItems();
            this.cbxXSFS.Items.Add(new ListItem("按型号列示表价", "1"));
            this.cbxXSFS.Items.Add(new ListItem("按主芯截面列示表价", "2"));
            this.cbxXSFS.Items.Add(new ListItem("按规格列示表价", "3"));
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal: O'K becomes
        /// O''K, and null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Lists price tables whose XLXSJGB_MXBH matches the cbxFL value, ordered by id. A leading
        /// blank item means no table is chosen until the user picks one, which trips
        /// QueryLogicValid's first check.
        /// </summary>
        protected void cbxFL_Select(object sender, EventArgs e)
        {
            if (!this.cbxFL.SelectedValue.Trim().Equals(""))
            {
                TDatabase Dbase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(Dbase);
                SQL.Add(@"SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='" + SqlText(cbxFL.SelectedValue) + "' order by XLXSJGB_JGBID");
                DataSet ds = Dbase.OpenDataSet(SQL);
                this.cbxJGB.ClearItems();
                this.cbxJGB.Items.Add(new ListItem("", ""));
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The text joins the id, the converted start and end values and an optional
                    // name with "|". A row with id P01, an empty start and no name shows "P01|--至"
                    // followed by the converted end, with P01 as the value.
                    string JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                    string YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                    string YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                    string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                    if (YXQS.Equals(""))
                        YXQS = "--";
                    else
                        YXQS = CMISproConvert.ConvertDate(YXQS);
                    if (YXQZ.Equals(""))
                        YXQZ = "--";
                    else
                        YXQZ = CMISproConvert.ConvertDate(YXQZ);
                    if (JGBMC.Equals(""))
                    {
                        this.cbxJGB.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                    }
                    else
                    {
                        this.cbxJGB.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
                    }
                }

                this.cbxJGB.ShowValue = false;
            }
        }

        /// <summary>
        /// Selections are reset before the items are rebuilt, so no stale cbxXH, cbxBZ or cbxDYDJ
        /// value survives a change of table. An empty table choice just empties all three lists.
        /// </summary>
        protected void cbxJGB_Select(object sender, EventArgs e)
        {
            this.cbxXH.SelectedValue = "";
            this.cbxBZ.SelectedValue = "";
            this.cbxDYDJ.SelectedValue = "";

            if (!this.cbxJGB.SelectedValue.Trim().Equals(""))
            {
                TDatabase Dbase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(Dbase);
                // Distinct ids serve as both text and value, so each id appears once however many
                // rows share it.
                SQL.Add("select distinct XLXSJGBMX_XLXHID as ID,XLXSJGBMX_XLXHID as Name from XLXSJGBMX where XLXSJGBMX_JGBID ='" + SqlText(this.cbxJGB.SelectedValue.Trim()) + "' order by ID");
                DataSet ds = Dbase.OpenDataSet(SQL);
                this.cbxXH.ClearItems();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    this.cbxXH.Items.Add(new ListItem(ds.Tables[0].Rows[i]["Name"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
                this.cbxXH.ShowValue = false;

                this.cbxBZ.ClearItems();                                
                // isnull(...,' ')<>' ' drops rows whose XLXSJGBMX_XLBZID is null or blank. Options
                // are ordered by XLBZ_PX and then by id.
                TComboBox.SetComboBox("DBERP", this.cbxBZ, "select  distinct XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX from XLXSJGBMX left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID where XLXSJGBMX_JGBID ='"+ SqlText(this.cbxJGB.SelectedValue.Trim()) + "' and isnull(XLXSJGBMX_XLBZID,' ')<>' ' order by XLBZ_PX,XLBZ_XLBZID", true);
                
                this.cbxDYDJ.ClearItems();
                // The filter tests the joined XLDYDJB_DYDJID, so only values with a matching
                // XLDYDJB row are offered.
                TComboBox.SetComboBox("DBERP", this.cbxDYDJ, "select distinct XLXSJGBMX_DYDJID as ID,XLXSJGBMX_DYDJID as Name from XLXSJGBMX left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBMX_DYDJID where XLXSJGBMX_JGBID ='" + SqlText(this.cbxJGB.SelectedValue.Trim()) + "' and isnull(XLDYDJB_DYDJID,' ')<>' ' order by ID", true);
                this.cbxDYDJ.ShowValue = false;
            }
            else
            {
                cbxXH.ClearItems();
                cbxBZ.ClearItems();
                cbxDYDJ.ClearItems();
            }
        }

        /// <summary>
        /// Narrows cbxBZ and cbxDYDJ to rows of the chosen table that match the cbxXH value or
        /// values through GetWhereEqual. Clearing cbxXH restores the table-wide lists.
        /// </summary>
        protected void cbxXH_Select(object sender, EventArgs e)
        {
            this.cbxBZ.SelectedValue = "";
            this.cbxDYDJ.SelectedValue = "";

            if (!this.cbxXH.SelectedValue.Trim().Equals(""))
            {
                this.cbxBZ.ClearItems();                
                TComboBox.SetComboBox("DBERP", this.cbxBZ, "select distinct XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX from XLXSJGBMX left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID where XLXSJGBMX_JGBID ='" + SqlText(this.cbxJGB.SelectedValue.Trim()) + "' and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", this.cbxXH.SelectedValue.Trim()) + " and isnull(XLXSJGBMX_XLBZID,' ')<>' ' order by XLBZ_PX,XLBZ_XLBZID", true);                
                this.cbxDYDJ.ClearItems();
                TComboBox.SetComboBox("DBERP", this.cbxDYDJ, "select distinct XLXSJGBMX_DYDJID as ID,XLXSJGBMX_DYDJID as Name from XLXSJGBMX left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBMX_DYDJID where XLXSJGBMX_JGBID ='" + SqlText(this.cbxJGB.SelectedValue.Trim()) + "' and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", this.cbxXH.SelectedValue.Trim()) + " and isnull(XLDYDJB_DYDJID,' ')<>' ' order by ID", true);                
                this.cbxDYDJ.ShowValue = false;
                // A count of 2 is treated as one real option beside the first item, so index 1 is
                // selected automatically; with more options the user must choose.
                if (this.cbxBZ.ItemsCount == 2)
                {
                    this.cbxBZ.SelectedIndex = 1;
                }
                if (this.cbxDYDJ.ItemsCount == 2)
                {
                    this.cbxDYDJ.SelectedIndex = 1;
                }
            }
            else
            {
                // Same table-wide queries as cbxJGB_Select, with no automatic selection on this
                // path.
                this.cbxBZ.ClearItems();
                TComboBox.SetComboBox("DBERP", this.cbxBZ, "select distinct XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX from XLXSJGBMX left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID where XLXSJGBMX_JGBID ='" + SqlText(this.cbxJGB.SelectedValue.Trim()) + "' and isnull(XLXSJGBMX_XLBZID,' ')<>' ' order by XLBZ_PX,XLBZ_XLBZID", true);                                
                this.cbxDYDJ.ClearItems();
                TComboBox.SetComboBox("DBERP", this.cbxDYDJ, "select distinct XLXSJGBMX_DYDJID as ID,XLXSJGBMX_DYDJID as Name from XLXSJGBMX left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBMX_DYDJID where XLXSJGBMX_JGBID ='" + SqlText(this.cbxJGB.SelectedValue.Trim()) + "' and isnull(XLDYDJB_DYDJID,' ')<>' ' order by ID", true);                
                this.cbxDYDJ.ShowValue = false;
            }
        }

    }
}

/*
 * Runs a query page over price table detail rows, with a plain data holder class beside it.
 * Page_Load registers the query table and query entity with SingleQueryBase and fills the filter
 * drop-downs from the DBERP database on the first request only. The selection handlers then
 * rebuild dependent lists. A detail-code change reloads PriceTableList. A price-table change
 * reloads InsulationList and calls setCbxJGCZB, which rebuilds AdjustTableList from the current
 * model, spec, adjust id, construction and voltage filters. When the earlier choice survives,
 * cbxJGCZB_SelectedIndexChanged copies its batch part into AdjustBatchBox. QueryLogicValid blocks
 * a query that lists several comma-separated models or specs unless the matching exact-match box
 * is checked.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Presenter;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Plain holder of one price table row: every property reads or writes its own private field,
    /// with no checks or conversions.
    /// </summary>
    public class PriceTableRow
    {
        private string _JGBID;
        private string _MXBH;
        private string _JSBLFS;
        /// <summary>
        /// DecimalPlaces starts at 0 until set; Quantity also defaults to 0, as an int field.
        /// </summary>
        private int _iXSWS = 0;
        private string _JGCZBID;
        private string _CPMLID;
        private string _XLXHIDJQPP;
        private string _XLXHID;
        private string _XLGGIDJQPP;
        private string _XLGGID;
        private string _ST;
        private string _DYDJ;
        private string _FJDDZB;
        private string _JCXFDZBZ;
        private string _YXQS;
        private string _YXQZ;
        private string _BJU003;
        private int _SL;
        public PriceTableRow()
        {

        }
        public string JGBID
        {
            set
            {
                this._JGBID = value;
            }
            get
            {
                return this._JGBID;
            }
        }
        public string DetailCode
        {
            set
            {
                this._MXBH = value;
            }
            get
            {
                return this._MXBH;
            }
        }
        public string CalcMethod
        {
            set
            {
                this._JSBLFS = value;

            }
            get
            {
                return this._JSBLFS;
            }
        }
        public int DecimalPlaces
        {
            set
            {
                this._iXSWS = value;

            }
            get
            {
                return this._iXSWS;
            }
        }
        public string AdjustTableId
        {
            set
            {
                this._JGCZBID = value;
            }
            get
            {
                return this._JGCZBID;
            }
        }
        public string CPMLID
        {
            set
            {
                this._CPMLID = value;
            }
            get
            {
                return this._CPMLID;
            }
        }
        public string ModelExactMatch
        {
            set
            {
                this._XLXHIDJQPP = value;
            }
            get
            {
                return this._XLXHIDJQPP;
            }
        }
        public string ModelId
        {
            set
            {
                this._XLXHID = value;
            }
            get
            {
                return this._XLXHID;
            }
        }
        public string SpecExactMatch
        {
            set
            {
                this._XLGGIDJQPP = value;
            }
            get
            {
                return this._XLGGIDJQPP;
            }
        }
        public string SpecId
        {
            set
            {
                this._XLGGID = value;
            }
            get
            {
                return this._XLGGID;
            }
        }
        public string ConstructionType
        {
            set
            {
                this._ST = value;
            }
            get
            {
                return this._ST;
            }
        }
        public string VoltageGrade
        {
            set
            {
                this._DYDJ = value;
            }
            get
            {
                return this._DYDJ;
            }
        }
        public string AddonDeliveryCode
        {
            set
            {
                this._FJDDZB = value;
            }
            get
            {
                return this._FJDDZB;
            }
        }
        public string BaseFactorValue
        {
            set
            {
                this._JCXFDZBZ = value;
            }
            get
            {
                return this._JCXFDZBZ;
            }
        }
        public string ValidFrom
        {
            set
            {
                this._YXQS = value;
            }
            get
            {
                return this._YXQS;
            }
        }
        public string ValidTo
        {
            set
            {
                this._YXQZ = value;
            }
            get
            {
                return this._YXQZ;
            }
        }
        public string ExtraOption
        {
            set
            {
                this._BJU003 = value;
            }
            get
            {
                return this._BJU003;
            }
        }
        public int Quantity
        {
            set
            {
                this._SL = value;
            }
            get
            {
                return this._SL;
            }
        }
    }
    /// <summary>
    /// Query page driven by SingleQueryBase; its event handlers keep the drop-downs consistent with
    /// each other and with the text filters.
    /// </summary>
    public class CablePriceDetailQuery : SingleQueryBase
    {
        /// <summary>
        /// Handed to the base class as CurQueryTable in Page_Load.
        /// </summary>
        protected Table QueryTalbe;
        protected TableRow CategoryRow;
        protected gtLabel DetailCodeLabel;
        protected gtComboBox DetailCodeList;
        /// <summary>
        /// Inside this class the name PriceTableRow refers to this TableRow field, not to the
        /// PriceTableRow class, so Page_Load hides this row.
        /// </summary>
        protected TableRow PriceTableRow;
        protected gtLabel lblJGBID;
        protected gtComboBox PriceTableList;
        protected gtLabel ModelLabel;
        protected gtTextBox ModelBox;
        protected TableCell TableCell3;
        protected gtCheckBox ModelExactCheck;
        protected gtLabel GtLabel12;
        protected gtComboBox MaterialList;
        protected gtLabel SpecLabel;
        protected gtTextBox SpecBox;
        protected gtCheckBox SpecExactCheck;
        protected gtLabel GtLabel1;
        protected gtComboBox ConstructionList;
        protected gtLabel GtLabel2;
        protected gtComboBox VoltageList;
        protected gtLabel GtLabel7;
        protected gtTextBox AdjustIdBox;
        protected gtLabel GtLabel5;
        protected gtComboBox AdjustTableList;
        protected gtLabel GtLabel6;
        protected gtTextBox AdjustBatchBox;
        protected gtLabel GtLabel8;
        protected gtComboBox PriceRelationList;
        protected gtLabel GtLabel9;
        protected gtComboBox InsulationList;
        protected gtLabel GtLabel4;
        protected gtComboBox ListPresenceList;
        protected gtLabel GtLabel3;
        protected gtComboBox ExtraPriceList;
        protected gtLabel GtLabel10;
        protected gtComboBox OutsourcedList;
        protected gtLabel GtLabel11;
        protected gtComboBox CableProductList;

        /// <summary>
        /// Created with the page instance and handed to the base class as CurQueryEntity on every
        /// request, postbacks included.
        /// </summary>
        private PriceDetailListQuery queryentity = new PriceDetailListQuery();

        /// <summary>
        /// Sets the base-class properties first, fills lists on the first request only, then calls
        /// InitPage, then applies the optional page parameters.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860001;
            UMName = "线缆销售报价价格表";

            // The Master property below casts the master page, so the page must run under a
            // MasterSingleQuery master.
            CurMaster = this.Master;

            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // InitControl is not rerun on postbacks, so the list items it adds are not rebuilt
            // there.
            if (IsPostBack == false)
            {
                InitControl();

            }

            // Runs on every request, after the first-request list fill, so InitPage sees populated
            // lists on the first load.
            InitPage();


            if (IsPostBack == false)
            {
                // When opened with the FromJGBML parameter, the detail-code and price-table rows
                // are hidden and the price table is fixed from the JGBID parameter.
                if (this.PageParam.ContainsKey("FromJGBML") == true)
                {
                    PriceTableRow.Visible = false;
                    CategoryRow.Visible = false;
                    // The list holds the price tables loaded by InitControl for the detail code
                    // selected there, so JGBID is matched against those values.
                    PriceTableList.SelectedValue = PageParam.GetRTrimString("JGBID");
                }

            }
        }

        /// <summary>
        /// Hides the base Master with a typed version; the cast throws InvalidCastException if the
        /// master page is of another type.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }


        /// <summary>
        /// Splits each box on commas, dropping empty parts. For example "A,B" gives two values and
        /// fails the check when its exact box is unchecked, while "A,," gives one value and passes.
        /// The base validation only runs when both checks pass.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            string sXH =SpecBox.Text.Trim();
            string[] sXH1 = sXH.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // The text from SpecBox is checked against SpecExactCheck here, and the text from
            // ModelBox against ModelExactCheck below.
            if (sXH1.Length >= 2 && SpecExactCheck.Checked == false)
            {
                ShowMessage("多规格查询时，规格精确匹配必须勾选！");
                return false;
            }
            string sGG = ModelBox.Text.Trim();
            string[] sGG1 = sGG.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sGG1.Length >= 2 && ModelExactCheck.Checked == false)
            {
                ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }
            // Returns false before the base check, and the message is shown only for the first
            // failing box.
            return base.QueryLogicValid();
        }

        /// <summary>
        /// The base class's combo refresh rebuilds only AdjustTableList here, through setCbxJGCZB.
        /// </summary>
        protected override void SetComboxItems()
        {
          
            setCbxJGCZB();
        }
        /// <summary>
        /// Fills the fixed choice lists and the database-backed lists once; the price table query
        /// uses whichever detail code is selected after its list is filled.
        /// </summary>
        private void InitControl()
        {
            //明细编号
            DetailCodeList.ClearItems();
            // Values JGB, JGC and JGF are the detail codes passed to the price table queries as
            // pMXBH.
            DetailCodeList.Items.Add(new ListItem("报价价格表", "JGB"));
            DetailCodeList.Items.Add(new ListItem("基价价格表", "JGC"));
            DetailCodeList.Items.Add(new ListItem("优先取价价格表", "JGF"));


            //价格调整策略
            PriceRelationList.ClearItems();
            // The leading empty item gives the filter an "any" choice; the lists below do the
            // same.
            PriceRelationList.Items.Add(new ListItem("", ""));
            PriceRelationList.Items.Add(new ListItem("表价<0", "1"));
            PriceRelationList.Items.Add(new ListItem("表价<基价", "2"));
            PriceRelationList.Items.Add(new ListItem("表价=基价", "3"));
            PriceRelationList.Items.Add(new ListItem("表价>基价", "4"));
            //层级区段
            ListPresenceList.ClearItems();
            ListPresenceList.Items.Add(new ListItem("", ""));
            ListPresenceList.Items.Add(new ListItem("有", "1"));
            ListPresenceList.Items.Add(new ListItem("无", "2"));
            ListPresenceList.ShowValue = false;
            //网改产品
            OutsourcedList.ClearItems();
            OutsourcedList.Items.Add(new ListItem("", ""));
            OutsourcedList.Items.Add(new ListItem("是", "1"));
            OutsourcedList.Items.Add(new ListItem("否", "2"));
            OutsourcedList.ShowValue = false;
            //线缆产品
            CableProductList.ClearItems();
            CableProductList.Items.Add(new ListItem("", ""));
            CableProductList.Items.Add(new ListItem("有", "1"));
            CableProductList.Items.Add(new ListItem("无", "2"));
            CableProductList.ShowValue = false;
            //基价调整因子
            TComboBox.SetComboBox("DBERP", ExtraPriceList, "select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' AND XLXSTZYZ_TJYS='1' ORDER BY XLXSTZYZ_YZID", true);
            //ST
            TComboBox.SetComboBox("DBERP", ConstructionList, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where isnull(XLBZ_DZSC,'N')='N'  order by XLBZ_PX,XLBZ_XLBZID", true);
            /// <summary>
            /// 电压等级
            /// </summary>
            TComboBox.SetComboBox("DBERP", VoltageList, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
           
             /// <summary>
            /// 填充材料编码
            /// </summary>
            TComboBox.SetComboBox("DBERP", MaterialList, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true);
           
            #region 报价表加载
            // All lists in this page read from the DBERP database.
            TDatabase dbaccess = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(dbaccess);
            mysql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB ");
            mysql.Add("where XLXSJGB_MXBH=:pMXBH ");
            // When option BJU016 has a value, only price tables with a blank CPMLID or a CPMLID
            // matching that option are listed.
            if (!GetOption("BJU016").Equals(""))
            {
                mysql.Add(" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", GetOption("BJU016")) + ") ");
            }
            // Sorted by id only, unlike cbxMXBH_SelectedIndexChanged, which sorts by validity
            // dates first.
            mysql.Add("order by XLXSJGB_JGBID");
            mysql.ParamByName("pMXBH").Value = DetailCodeList.SelectedValue.Trim();
            DataSet myDataSet = dbaccess.OpenDataSet(mysql);
            PriceTableList.ClearItems();
            // Each item's value is the bare table id. Its text is "id|start至end", with "|name"
            // appended when a name exists, for example "P1|--至--|name" when both dates are blank.
            for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
            {
                string JGBID = myDataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = myDataSet.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = myDataSet.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = myDataSet.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // A blank date shows as "--"; any other date goes through
                // CMISproConvert.ConvertDate for display.
                if (YXQS.Equals("")) YXQS = "--"; else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--"; else YXQZ = CMISproConvert.ConvertDate(YXQZ);


                if (JGBMC.Equals(""))
                {
                    PriceTableList.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                }
                else
                {
                    PriceTableList.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
                }

            }
            #endregion

            //加载价格层次表
            mysql.Clear();
            // Lists every adjust table and version found in XLXSCLQD rows with WPID 'ZZZZ',
            // whatever price table is chosen; the left join leaves the name blank when the catalog
            // has no row.
            mysql.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
            mysql.Add("from ");
            mysql.Add("( ");
            mysql.Add(" select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID  as JGCZBBBID");
            mysql.Add(" from XLXSCLQD where 1=1 and XLXSCLQD_WPID ='ZZZZ' ");
            mysql.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            mysql.Add("order by JGCZBID");
            // Reuses the same SqlBuilder after Clear, so no parameters from the price table query
            // are needed here.
            myDataSet = dbaccess.OpenDataSet(mysql);
            AdjustTableList.ClearItems();
            AdjustTableList.Items.Add(new ListItem("", ""));
            for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
            {
                string JGCZBBBID = myDataSet.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                // Value is "id|version" and text is "id|name|version". For example id T1, version
                // 2 gives the value "T1|2", which cbxJGCZB_SelectedIndexChanged splits to get the
                // version.
                AdjustTableList.Items.Add(new ListItem(myDataSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + myDataSet.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim() + "|" + JGCZBBBID,
                    myDataSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + JGCZBBBID));
            }



        }

        /// <summary>
        /// 根据基价表编号得到所有JGCIDS
        /// </summary>
        private string GetJGCIDS(string sJGBID,string sMXBH)
        {
            // Builds a comma list starting with the given price table id. When the table row
            // exists, its stored XLXSJGB_JGCIDS is appended. For example "P1" with stored "B1,B2"
            // gives "P1,B1,B2". "P1" with a blank stored value gives "P1," and is trimmed to "P1".
            string retString = sJGBID;
            TDatabase dbaccess = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(dbaccess);
            mysql.Add("SELECT XLXSJGB_JGCIDS from XLXSJGB ");
            mysql.Add("where XLXSJGB_MXBH=:pMXBH ");
            mysql.Add(" and XLXSJGB_JGBID = :pJGBID ");
            mysql.ParamByName("pMXBH").Value = sMXBH;
            mysql.ParamByName("pJGBID").Value = sJGBID;
            DataSet myDataSet = dbaccess.OpenDataSet(mysql);
            // With no matching row, only sJGBID is returned.
            if (myDataSet.Tables[0].Rows.Count > 0)
            {
                retString = retString+","+myDataSet.Tables[0].Rows[0][0].ToString().Trim();
            }

            // Removes the commas left by a blank id or a blank stored list; both blank yields an
            // empty string.
            retString=retString.TrimStart(',').TrimEnd(',');
            return retString;
        }
        /// <summary>
        /// 按参数添加in条件
        /// </summary>
        private void AddWhereIn(SqlBuilder mysql, string sField, string[] sValues, string sParam)
        {
            // Adds one bound parameter per value instead of putting values in the SQL text. For
            // example field X, values A and B, and prefix pX give " and X in (:pX0,:pX1)" with
            // pX0=A and pX1=B. The callers here always pass at least two values.
            string sIn = "";
            for (int k = 0; k < sValues.Length; k++)
            {
                sIn += (k == 0 ? ":" : ",:") + sParam + k.ToString();
            }
            // The numbered names differ from the single-value parameter names used in setCbxJGCZB,
            // so both forms never clash in one builder.
            mysql.Add("  and " + sField + " in (" + sIn + ")");
            for (int k = 0; k < sValues.Length; k++)
            {
                mysql.ParamByName(sParam + k.ToString()).Value = sValues[k];
            }
        }
        /// <summary>
        /// 检查结果价格层次列表
        /// </summary>
        private void setCbxJGCZB()
        {
            // The price table id plus its linked ids from GetJGCIDS decide which detail rows
            // count.
            string sJGCIDS = GetJGCIDS(PriceTableList.SelectedValue.Trim(), DetailCodeList.SelectedValue.Trim());

            // The old choice is saved before the clear so that it can be restored if it is still
            // offered.
            string Old_JGCZB = AdjustTableList.SelectedValue.Trim();
            int iTemp = 0;
            AdjustTableList.ClearItems();
            TDatabase dbaccess = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(dbaccess);
            mysql.Clear();
            // Keeps catalog entries (id plus version) having at least one matching detail row;
            // every filter below is added inside the EXISTS subquery, so each one narrows the
            // detail rows, not the catalog.
            mysql.Add("select distinct XLJGCZBML_JGCZBID as JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,XLJGCZBML_JGCZBBBID as JGCZBBBID ");
            mysql.Add(" from  XLJGCZBML ");
            mysql.Add(" where exists( ");
            mysql.Add("  select 1 ");
            mysql.Add("   from XLXSJGBMX");
            // A detail row with a null voltage joins on a single space, because of the isnull on
            // the detail side.
            mysql.Add("   left join XLXSCLQD on XLXSCLQD_XLXHID = XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID = XLXSJGBMX_XLGGID");
            mysql.Add("                     and XLXSCLQD_XLBZID = XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID =  isnull(XLXSJGBMX_DYDJID,' ')");
            mysql.Add("   left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID");
            // The id list from GetJGCIDS goes to CMISproDataBase.GetWhereEqual, which builds this
            // condition.
            mysql.Add("  where " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS));
            // The row must carry the same adjust table id and version as the catalog entry.
            mysql.Add("    and XLXSCLQD_WPID ='ZZZZ' and XLXSCLQD_JGCZBID=XLJGCZBML_JGCZBID  and XLXSCLQD_JGCZBBBID=XLJGCZBML_JGCZBBBID ");
          
            //型号
            if (!(ModelBox.Text.Trim().Equals("")))
            {
                // Model filter: two or more comma values use IN; one value uses "=" when exact and
                // "like %value%" otherwise, for example "YJV" gives "%YJV%".
                string sXH = ModelBox.Text.Trim();
                string[] sXH1 = sXH.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (sXH1.Length >= 2)
                {
                    if (ModelExactCheck.Checked == false)
                    {
                        // Several models force the exact box on so the screen matches the IN match
                        // that is used.
                        ModelExactCheck.Checked = true;
                    }
                    AddWhereIn(mysql, "XLXSCLQD_XLXHID", sXH1, "pXLXHID");
                }
                else
                {
                    if (ModelExactCheck.Checked)
                    {
                        mysql.Add("  and XLXSCLQD_XLXHID = :pXLXHID ");
                        mysql.ParamByName("pXLXHID").Value = sXH;
                    }
                    else
                    {
                        mysql.Add("  and XLXSCLQD_XLXHID like :pXLXHID ");
                        mysql.ParamByName("pXLXHID").Value = "%" + sXH + "%";
                    }
                }                
            }
            //规格
            if (!(SpecBox.Text.Trim().Equals("")))
            {
                string sGG = SpecBox.Text.Trim();
                string[] sGG1 = sGG.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Spec filter: the same three ways as the model filter, but on the spec text
                // field, and several values leave SpecExactCheck unchanged.
                if (sGG1.Length >= 2)
                {
                    // Each '*' becomes '×' before matching, for example "3*95" is matched as
                    // "3×95"; the split count is the same as the check above, since the swap adds
                    // no commas.
                    AddWhereIn(mysql, "XLXSBJXLGGTHB_XLGGIDCH", sGG.Replace('*', '×').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), "pXLGGID");
                }
                else
                {
                    if (SpecExactCheck.Checked)
                    {
                        mysql.Add("  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        mysql.ParamByName("pXLGGID").Value = SpecBox.Text.Trim().Replace('*', '×');
                    }
                    else
                    {
                        mysql.Add("  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                        mysql.ParamByName("pXLGGID").Value = "%" + SpecBox.Text.Trim().Replace('*', '×') + "%";
                    }
                }
               

            }
            //价格调整策略
            if (!(AdjustIdBox.Text.Trim().Equals("")))
            {
                // Adjust id, construction and voltage each filter only when non-blank.
                mysql.Add("  and XLXSCLQD_JGCZBID = :pJGCZBID");
                mysql.ParamByName("pJGCZBID").Value = AdjustIdBox.Text.Trim();
            }
            //ST
            if (!(ConstructionList.SelectedValue.Trim().Equals("")))
            {
                mysql.Add("  and XLXSCLQD_XLBZID = :pXLBZID");
                mysql.ParamByName("pXLBZID").Value = ConstructionList.SelectedValue.Trim();
            }
            //电压等级
            if (!(VoltageList.SelectedValue.Trim().Equals("")))
            {
                mysql.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                mysql.ParamByName("pDYDJID").Value = VoltageList.SelectedValue.Trim();
            }
            // Closes the EXISTS subquery; anything added after this applies to the catalog rows.
            mysql.Add(" ) ");



            mysql.Add("order by XLJGCZBML_JGCZBID");
            DataSet myDataSet = dbaccess.OpenDataSet(mysql);
            // With no rows the list is left fully empty, without even the blank item.
            if (myDataSet.Tables[0].Rows.Count > 0)
            {
                // The blank item comes first, as in InitControl.
                AdjustTableList.Items.Add(new ListItem("", ""));
                for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
                {
                    string JGCZBBBID = myDataSet.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                    AdjustTableList.Items.Add(new ListItem(myDataSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + myDataSet.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim() + "|" + JGCZBBBID,
                        myDataSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + JGCZBBBID));
                    // Compares the old value with the same "id|version" form, so the same id with
                    // another version does not count as found.
                    if (Old_JGCZB.Equals(myDataSet.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + JGCZBBBID))
                    {
                        iTemp = 1;
                    }

                }
                // If the old choice is gone, nothing is selected, and AdjustBatchBox keeps
                // whatever text it had.
                if (iTemp == 1)
                {
                    // Calling the handler directly refills AdjustBatchBox from the restored
                    // choice.
                    AdjustTableList.SelectedValue = Old_JGCZB;
                    cbxJGCZB_SelectedIndexChanged(null, null);
                }
            }

        }
        #region 事件
        /// <summary>
        /// Reloads PriceTableList for the newly chosen detail code, with the same BJU016 filter and
        /// item format as InitControl; InsulationList and AdjustTableList are not touched here.
        /// </summary>
        protected void cbxMXBH_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region 报价表加载
            TDatabase dbaccess = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(dbaccess);
            mysql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB ");
            mysql.Add("where XLXSJGB_MXBH=:pMXBH ");
            if (!GetOption("BJU016").Equals(""))
            {
                mysql.Add(" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", GetOption("BJU016")) + ") ");
            }
            // Newest start date first; among equal starts, a null end date counts as 9999-12-31
            // and so sorts before any real end date; then by id.
            mysql.Add("order by XLXSJGB_YXQS desc,ISNULL(XLXSJGB_YXQZ,'9999-12-31') desc,XLXSJGB_JGBID ");
            mysql.ParamByName("pMXBH").Value = DetailCodeList.SelectedValue.Trim();
            DataSet myDataSet = dbaccess.OpenDataSet(mysql);
            PriceTableList.ClearItems();
            for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
            {
                string JGBID = myDataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = myDataSet.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = myDataSet.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = myDataSet.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                if (YXQS.Equals("")) YXQS = "--"; else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--"; else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                if (JGBMC.Equals(""))
                {
                    PriceTableList.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                }
                else
                {
                    PriceTableList.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
                }

            }
            #endregion
        }
        /// <summary>
        /// A new price table changes both the factor list and the set of ids used by setCbxJGCZB,
        /// so both are rebuilt.
        /// </summary>
        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            //加载增减因子
            InsulationList.ClearItems();
            InsulationList.Items.Add(new ListItem("", ""));
            // A blank price table leaves only the blank item.
            if (!PriceTableList.SelectedValue.Trim().Equals(""))
            {
                // Factor names become the item text and factor ids become the values, in the order
                // this helper returns.
                List<AdjustFactorInfo> sList = XLBJDUtils.GetPriceGroupProcessesSorted(PriceTableList.SelectedValue.Trim());
                foreach (AdjustFactorInfo sYZXX in sList)
                {
                    InsulationList.Items.Add(new ListItem(sYZXX.XLXSTZYZ_YZMC.Trim(), sYZXX.XLXSTZYZ_YZID.Trim()));
                }
            }
            // Goes through the text-changed handler, so the adjust list is rebuilt on postbacks
            // only.
            txtXLXHID_OnTextChanged(null, null);
        }
        /// <summary>
        /// Blank choice clears AdjustBatchBox; otherwise the part after the first '|' is copied,
        /// for example "T1|2" gives "2".
        /// </summary>
        protected void cbxJGCZB_SelectedIndexChanged(object Sender, EventArgs e)
        {
            if (!AdjustTableList.SelectedValue.Trim().Equals(""))
            {
                // Both list builders put a '|' in every non-blank value, so index 1 always exists
                // here.
                AdjustBatchBox.Text = AdjustTableList.SelectedValue.Trim().Split('|')[1];
            }
            else AdjustBatchBox.Text = "";
        }
        /// <summary>
        /// 触发去检查产品结构
        /// </summary>
        protected void txtXLXHID_OnTextChanged(object Sender, EventArgs e)
        {
            // On the first request setCbxJGCZB is skipped, and AdjustTableList keeps the full list
            // built by InitControl.
            if (IsPostBack)
                setCbxJGCZB();
        }
        protected void txtXLGGID_OnTextChanged(Object Sender,EventArgs e)
        {
            if (IsPostBack)
                setCbxJGCZB();
        }
        /// <summary>
        /// With several models the query uses IN whatever the box says, and setCbxJGCZB checks the
        /// box again, so toggling it changes nothing and the rebuild is skipped.
        /// </summary>
        protected void chkXLXHIDJQPP_OnCheckedChanged(Object Sender, EventArgs e)
        {
            string sXH = ModelBox.Text.Trim();
            string[] sXH1 = sXH.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Uses the same comma split with empty parts removed as setCbxJGCZB, so both agree on
            // what counts as several values.
            if (sXH1.Length >= 2)
            {
                return;
            }
            txtXLXHID_OnTextChanged(null, null);
        }
        /// <summary>
        /// Same rule for specs: several values always use IN, so the rebuild is skipped.
        /// </summary>
        protected void chkXLGGIDJQPP_OnCheckedChanged(Object Sender, EventArgs e)
        {
            string sXH = SpecBox.Text.Trim();
            string[] sXH1 = sXH.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Only a single spec, or an empty box, reaches the rebuild below.
            if (sXH1.Length >= 2)
            {
                return;
            }
            txtXLGGID_OnTextChanged(null, null);
        }
        #endregion
    }
}

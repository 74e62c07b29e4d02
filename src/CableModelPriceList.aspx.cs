/*
 * Lists cable sale prices from XLXSJGBMX as a grid whose columns are built at run time, in one of
 * three layouts chosen by the query field XSFS. Page_Load wires the page into its SingleGridBase
 * host and, on the first request, seeds the filter. The query and paging handlers point the base
 * query at a select that matches nothing, then bind the DataSet that GetTable builds. GetTable
 * copies the filter into the p* fields through TakeQueryFilter, clears and re-adds the grid
 * columns, and fills a string-only DataTable whose column names match those grid columns. The
 * report hooks reuse the same pieces under the name CX_JGB: ReportDataSetAdd declares fields from
 * Getfield and ReportRecordSetAdd supplies GetTable's data, so Getfield has to describe the same
 * columns GetTable builds for a given filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Definition;
using BraraRia.N_MISPRO.Utility;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.SqlTypes;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆型号销售价格表查询
    /// </summary>
    public class CableModelPriceList : SingleGridBase
    {
        /// <summary>
        /// Label pairs, an lbl caption and a txt value, for the XH, DYDJ and BZ filters. Page_Load
        /// hides all six on the first request. The query and paging handlers show them only when
        /// XSFS is "2" or "3" and hide them otherwise.
        /// </summary>
        protected gtLabel lblXDXH;
        protected gtLabel txtXDXH;
        protected gtLabel lblBZ;
        protected gtLabel txtBZ;
        protected gtLabel lblDYDJ;
        protected gtLabel txtDYDJ;

        #region 代码分析器支持字段
        /// <summary>
        /// Typed view of the base Master. Page_Load hands it to CurMaster and uses it to turn off
        /// the copy, delete, new, edit and view buttons.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// GetTable empties this grid's Columns and refills them on every call, so its column set
        /// changes with the layout and with the models or structures found.
        /// </summary>
        protected gtGridView grdContentGrid;
        protected HiddenField txtFirstYZID;
        protected HiddenField txtTJYZList;

        /// <summary>
        /// Supplies EntityTable, whose QuerySelSql both handlers overwrite, and the GridDataBind
        /// calls that put data into grdContentGrid.
        /// </summary>
        private QuoteDetailManager entity = new QuoteDetailManager();
        /// <summary>
        /// Holds the filter fields FL, JGB, XSFS, XH, BZ, DYDJ and HSBJ, which the page reads
        /// through CurQueryEntity.FieldByName.
        /// </summary>
        private CableModelPriceQueryEntity queryentity = new CableModelPriceQueryEntity();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID is the same module number that GetTable passes to GetOption when it reads the
            // BJU002 setting.
            UMID = 100860037;
            UMName = "线缆型号销售价格表查询";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = (EntityManager)entity;
            CurQueryEntity = (TBaseNamedQuery)queryentity;
            // sQueryURLTarget names the page that collects the filter. sURLTarget is left empty.
            sQueryURLTarget = "CablePriceQuery.aspx";
            sURLTarget = "";
            PageWidth = 750;
            PageHeight = 600;

            #region 设置初始化查询条件
            // Defaults are written only on the first request. XSFS "1" selects GetTable's standard
            // layout, and HSBJ "True" makes every layout read XLXSJGBMX_HSBJ prices instead of
            // XLXSJGBMX_WSBJ.
            if (!IsPostBack)
            {
                CurQueryEntity.FieldByName("FL").Value = "JGB";
                CurQueryEntity.FieldByName("XSFS").Value = "1";
                CurQueryEntity.FieldByName("HSBJ").Value = "True";
            }
            #endregion

            // The grid is read-only on this page: copy, delete, new, edit and view are all
            // switched off before InitPage runs.
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            InitPage();
            // The grid's client-side double-click handler returns false, which cancels the
            // double-click.
            ModuleGV.OnClientDblClick = "return false;";

            // The filter labels start hidden. Only the query and paging handlers make them
            // visible, and only for XSFS "2" or "3".
            if (!this.IsPostBack)
            {
                this.lblXDXH.Visible = false;
                this.lblDYDJ.Visible = false;
                this.lblBZ.Visible = false;
                this.txtXDXH.Visible = false;
                this.txtBZ.Visible = false;
                this.txtDYDJ.Visible = false;
            }
            if (!IsPostBack)
            {
                // When IsDefaultExecute is set, the first request runs the query at once.
                // Master_OnStandardQuery passes its null sender and args on to the base handler.
                if (IsDefaultExecute)
                {
                    Master_OnStandardQuery(null, null);
                }
            }
        }

        /// <summary>
        /// 执行查询动作
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            //初始化Entity
            this.InitEntityByCondition();

            // For layouts "2" and "3" the labels are shown and filled from the filter. A label is
            // written only when its field is non-empty, so an empty field leaves that label's text
            // unchanged. Example: BZ "B01" is shown as "B01|" followed by the text GetBZ returns,
            // or as "B01|" alone when GetBZ finds no row.
            if ((CurQueryEntity.FieldByName("XSFS").Value.Trim().Equals("2")) || (CurQueryEntity.FieldByName("XSFS").Value.Trim().Equals("3")))
            {
                this.lblXDXH.Visible = true;
                this.lblDYDJ.Visible = true;
                this.lblBZ.Visible = true;
                this.txtXDXH.Visible = true;
                this.txtBZ.Visible = true;
                this.txtDYDJ.Visible = true;
                if (!CurQueryEntity.FieldByName("XH").Value.Trim().Equals(""))
                    this.txtXDXH.Text = CurQueryEntity.FieldByName("XH").Value.Trim();
                if (!CurQueryEntity.FieldByName("DYDJ").Value.Trim().Equals(""))
                    this.txtDYDJ.Text = CurQueryEntity.FieldByName("DYDJ").Value.Trim();
                if (!CurQueryEntity.FieldByName("BZ").Value.Trim().Equals(""))
                    this.txtBZ.Text = CurQueryEntity.FieldByName("BZ").Value.Trim() + "|" + GetBZ(CurQueryEntity.FieldByName("BZ").Value.Trim());
            }
            else
            {
                this.lblXDXH.Visible = false;
                this.lblDYDJ.Visible = false;
                this.lblBZ.Visible = false;
                this.txtXDXH.Visible = false;
                this.txtBZ.Visible = false;
                this.txtDYDJ.Visible = false;
            } 

            //执行查询
            entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBMX where 1<>1";
            // The select stored just above has the condition 1<>1, which never holds, so it
            // matches no rows. The grid's visible content comes from GetTable below.
            base.Master_OnStandardQuery(sender, e);

            // GetTable clears and rebuilds grdContentGrid's columns and stores the filter in the
            // p* fields. Both binds therefore see the columns of the current layout.
            DataSet ds = GetTable();
            // The first bind is done with tSession. The second binds table 0 of GetTable's DataSet
            // together with its row count. DataSource is then left pointing at the same DataSet.
            entity.GridDataBind(grdContentGrid, tSession);
            entity.GridDataBind(grdContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            grdContentGrid.DataSource = ds;
        }

        /// <summary>
        /// 执行翻页动作
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //初始化Entity
            this.InitEntityByCondition();

            // The label handling is the same as in Master_OnStandardQuery. A page change rebuilds
            // the grid from the database just as a new query does.
            if ((CurQueryEntity.FieldByName("XSFS").Value.Trim().Equals("2")) || (CurQueryEntity.FieldByName("XSFS").Value.Trim().Equals("3")))
            {
                this.lblXDXH.Visible = true;
                this.lblDYDJ.Visible = true;
                this.lblBZ.Visible = true;
                this.txtXDXH.Visible = true;
                this.txtBZ.Visible = true;
                this.txtDYDJ.Visible = true;
                if (!CurQueryEntity.FieldByName("XH").Value.Trim().Equals(""))
                    this.txtXDXH.Text = CurQueryEntity.FieldByName("XH").Value.Trim();
                if (!CurQueryEntity.FieldByName("DYDJ").Value.Trim().Equals(""))
                    this.txtDYDJ.Text = CurQueryEntity.FieldByName("DYDJ").Value.Trim();
                if (!CurQueryEntity.FieldByName("BZ").Value.Trim().Equals(""))
                    this.txtBZ.Text = CurQueryEntity.FieldByName("BZ").Value.Trim() + "|" + GetBZ(CurQueryEntity.FieldByName("BZ").Value.Trim());
            }
            else
            {
                this.lblXDXH.Visible = false;
                this.lblDYDJ.Visible = false;
                this.lblBZ.Visible = false;
                this.txtXDXH.Visible = false;
                this.txtBZ.Visible = false;
                this.txtDYDJ.Visible = false;
            }

            //执行查询
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBMX where 1<>1";
            // Base paging runs against the select that matches nothing. SelectedIndex -1 then
            // clears any row selection before the rebuilt data is bound.
            base.moduleGV_PageIndexChanging(sender, e);
            grdContentGrid.SelectedIndex = -1;

            // GetTable does no paging of its own. Every page change reads and pivots all rows for
            // the filter again.
            DataSet ds = GetTable();
            this.entity.GridDataBind(grdContentGrid, tSession);
            this.entity.GridDataBind(grdContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            grdContentGrid.DataSource = ds;
        }

        /// <summary>
        /// Adds nothing to the base row handling.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Runs the same InitEntityByCondition step as the query handler before GetTable. GetTable
        /// also rebuilds the grid columns as a side effect.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            //初始化Entity
            this.InitEntityByCondition();
            DataSet ds = GetTable();
            // The name CX_JGB has to match the one ReportDataSetAdd uses when it declares the
            // fields for this data.
            AddUserReportDataSet("CX_JGB", ds);
            base.ReportRecordSetAdd();
        }

        protected override void ReportDataSetAdd()
        {
            // Getfield returns "field,caption;field,caption;...". A caption must contain neither
            // ',' nor ';', or the split below misreads it. An empty result adds no fields.
            // The report asks for its fields before its data, so the filter Getfield reads is
            // taken from the current query here, as GetTable takes it.
            TakeQueryFilter();
            string ret = Getfield();
            if (!ret.Equals(""))
            {
                string[] arrField = ret.Split(';');
                foreach (string str in arrField)
                {
                    // Every field is declared with type "S", which fits GetTable's DataTable,
                    // whose columns are all strings.
                    AddUserReportField("CX_JGB", str.Split(',')[0], str.Split(',')[1], "S");
                }
            }
            base.ReportDataSetAdd();
        }

        #region Procedure 方法
        /// <summary>
        /// 获得芯线型号标准
        /// </summary>
        /// <returns></returns>
        private string GetBZ(string XLBZID)
        {
            // Looks up XLBZ_XLBZLXMC for one XLBZ_XLBZID, passing the id as a bound parameter. It
            // returns the trimmed first column of the first row, or an empty string when no row
            // matches.
            TDatabase tContextDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tContextDB);
            tSQL.Clear();
            tSQL.Add("select XLBZ_XLBZLXMC from XLBZ where XLBZ_XLBZID=:pXLBZID");
            tSQL.ParamByName("pXLBZID").Value = XLBZID;
            string Result = "";
            DataSet DS1 = tContextDB.OpenDataSet(tSQL);
            if (DS1.Tables[0].Rows.Count > 0)
                Result = DS1.Tables[0].Rows[0][0].ToString().Trim();
            return Result;
        }

        /// <summary>
        /// 获得查询数据2
        /// </summary>
        /// <returns></returns>
        private DataSet GetTable2()
        {
            // Builds the same three layouts as GetTable. The difference is layout "1": it reads
            // detail rows directly instead of a grouped pivot, takes model headers from the ids
            // found in those rows, and adds price columns with the left-aligned AddColumn.
            grdContentGrid.Columns.Clear();

            //如果未设置权限数量，则默认为5
            int n = string.IsNullOrEmpty(GetOption(100860037, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860037, "BJU002"));
            // n is limited to the range 0..8 and is the digit count passed to NumberUtils.RoundX
            // for every price. With BJU002 unset it is 5; a setting of "12" becomes 8 and "-1"
            // becomes 0.
            if (n < 0)
                n = 0;
            else if (n > 8)
                n = 8;

            // Takes the filter into fields of this page instance. The report field builders read
            // them later in the same request.
            TakeQueryFilter();

            TDatabase tContextDB2 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL2 = new SqlBuilder(tContextDB2);
            tSQL2.Clear();
            tSQL2.Add("select XLXSCPML_CPMLLX,XLXSJGB_JGCIDS");
            tSQL2.Add(" from XLXSJGB");
            tSQL2.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
            tSQL2.Add(" where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
            // The matching XLXSJGB header row decides where detail rows come from. When
            // XLXSCPML_CPMLLX is "Y", the condition is built from XLXSJGB_JGCIDS; otherwise it
            // uses pJGBID alone. With no header row, FLLX stays empty and the pJGBID path is
            // taken.
            tSQL2.ParamByName("pMXBH").Value = pFL;
            tSQL2.ParamByName("pJGBID").Value = pJGBID;
            DataSet DS2 = tContextDB2.OpenDataSet(tSQL2);
            string FLLX = "";
            string JGCIDS = "";

            //如果产品类型为全id
            if (DS2.Tables[0].Rows.Count > 0)
            {
                FLLX = DS2.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                JGCIDS = DS2.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
            }

            DataTable dt2 = new DataTable();
            //按标准 || 型号罗列 
            if (pXSFS.Equals("1"))
            {
                tSQL2.Clear();
                // The BZ column comes back as "id|name". XLGGB is joined on the GG id and also on
                // the model's XLXHB_XLGGJDGZ, with '0' used when the model has none, so each GG id
                // picks the XLGGB row for that rule.
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID,XLDYDJB_XH  ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add(" left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" left join XLDYDJB on XLDYDJB_DYDJID = XLXSJGBMX_DYDJID where 1=1");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                // pXH may hold several comma-separated ids and goes through GetWhereEqual. BZ and
                // DYDJ are single values and are bound as parameters.
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLBZID,XLGGB_XH,XLDYDJB_XH,XLXSJGBMX_DYDJID,XLXSJGBMX_XLXHID");

                DataSet DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    dt2.Columns.Add("XLXSJGBMX_XLBZID", typeof(string));
                    AddColumn("XLXSJGBMX_XLBZID", "标准", 100);
                    dt2.Columns.Add("XLXSJGBMX_DYDJID", typeof(string));
                    AddColumn("XLXSJGBMX_DYDJID", "电压等级", 100);
                    dt2.Columns.Add("XLXSJGBMX_XLGGID", typeof(string));
                    AddColumn("XLXSJGBMX_XLGGID", "规格", 100);

                    string strBZLX = "";
                    string titlestr = "";
                    string xlxhid = "";
                    string t_xlxhid = "";
                    int j = 0;
                    string k = "";

                    //构建型号列标题
                    Dictionary<string, string> nTable = new Dictionary<string, string>();
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        xlxhid = dr["XLXSJGBMX_XLXHID"].ToString().Trim();

                        // Each model id enters titlestr once. The t_xlxhid check skips runs of the
                        // same id. The search for "&id&", with ampersands as delimiters, skips ids
                        // seen earlier, so "A1" is not taken as present just because "&A10&" is.
                        if (!xlxhid.Equals(t_xlxhid) && !titlestr.Contains("&" + xlxhid + "&"))
                        {
                            t_xlxhid = dr["XLXSJGBMX_XLXHID"].ToString().Trim();

                            if (!titlestr.Equals(""))
                                titlestr += ",";
                            titlestr = titlestr + "&" + t_xlxhid + "&";
                        }

                        // Rows are grouped under the key "BZ|name,DYDJ,GG". Each price found for
                        // the key is appended as ",&id&:price", with the price left empty when it
                        // rounds to 0. Example: models A and B priced 12.5 and 0 give
                        // ",&A&:12.5,&B&:".
                        string key = dr["XLXSJGBMX_XLBZID"].ToString().Trim() + "," + dr["XLXSJGBMX_DYDJID"].ToString().Trim() + "," + dr["XLXSJGBMX_XLGGID"].ToString().Trim();
                        if (nTable.ContainsKey(key))
                        {
                            strBZLX = nTable[key];
                            //添加芯线型号的值
                            if (pHSBJ.Equals("True"))
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                                if (hsbj != 0)
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:" + hsbj;
                                else
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:";
                            }
                            else
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                                if (hsbj != 0)
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:" + hsbj;
                                else
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:";
                            }
                            nTable[key] = strBZLX;
                        }
                        else
                        {
                            strBZLX = "";
                            if (pHSBJ.Equals("True"))
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                                if (hsbj != 0)
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:" + hsbj;
                                else
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:";
                            }
                            else
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                                if (hsbj != 0)
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:" + hsbj;
                                else
                                    strBZLX = strBZLX + ",&" + xlxhid + "&:";
                            }
                            nTable.Add(key, strBZLX);
                        }
                    }

                    // Ampersands are removed, and SortTitle dedupes the ids and orders them as
                    // text. Each id then becomes one column, XLXSJGBMX_XLXHID0, 1, and so on,
                    // headed by the id, with an empty nHead slot under the key "&id&".
                    titlestr = titlestr.Replace("&","");
                    titlestr = SortTitle(titlestr);
                    j = 0;
                    Dictionary<string, string> nHead = new Dictionary<string, string>();
                    foreach (string str in titlestr.Split(','))
                    {
                        k = str;
                        dt2.Columns.Add("XLXSJGBMX_XLXHID" + j.ToString(), typeof(string));
                        AddColumn("XLXSJGBMX_XLXHID" + j.ToString(), k, 100);

                        nHead.Add("&" + k + "&", "");
                        j++;
                    }

                    // AddSpe restores the ampersands so that each titlestr entry matches its nHead
                    // key, for example "A,B" becomes "&A&,&B&".
                    titlestr = AddSpe(titlestr);
                    // For each key, nHead is reset, filled from the key's entries, and read in
                    // title order. Every row therefore gets one cell per title, empty where the
                    // key has no price. The leading comma of each value yields an empty first
                    // entry; its prefix "" is not an nHead key, so it is skipped.
                    foreach (KeyValuePair<string, string> kvp in nTable)
                    {
                        string Key = kvp.Key;
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            nHead[xlxhid] = "";
                        }
                        foreach (string str in kvp.Value.Split(','))
                        {
                            xlxhid = str;
                            //筛选出楼主需要
                            string tmp = xlxhid;
                            // A later entry for the same model overwrites an earlier one, so when
                            // several detail rows share a key and a model, the last one's price is
                            // shown.
                            if (nHead.ContainsKey(tmp.Split(':')[0]))
                            {
                                nHead[tmp.Split(':')[0]] = tmp.Split(':')[1];
                            }
                        }
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            Key = Key + "," + nHead[xlxhid];
                        }

                        //只添加需要展示的字段值
                        DataRow dr3 = dt2.NewRow();
                        // Key.Split(',') has to give exactly three fixed cells plus one per title
                        // for ItemArray to fit. BZ, its XLBZ_XLBZLXMC text, DYDJ and GG must
                        // therefore contain no comma.
                        dr3.ItemArray = Key.Split(',');
                        dt2.Rows.Add(dr3);
                    }
                }     
            }
            //按芯线结构罗列
            else if (pXSFS.Equals("2"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DataSet DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    dt2.Columns.Add("XLGGB_XXJGID", typeof(string));
                    AddColumn("XLGGB_XXJGID", "芯线结构", 100);

                    string strBZLX = "";
                    string titlestr = "";
                    int j = 0;
                    string k = "";
                    string xlxhid = "";
                    //构建型号列标题
                    string t_strChar = "";

                    Dictionary<string, string> nTable = new Dictionary<string, string>();
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        // The column value k is the part of XLGGB_DTJMZHID before the first '/',
                        // or the whole value; "2.5/1.5" gives "2.5".
                        if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                            k = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                        else
                            k = dr["XLGGB_DTJMZHID"].ToString().Trim();

                        if (!k.Equals(t_strChar) && !titlestr.Contains("&" + k + "&"))
                        {
                            if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                                t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                            else
                                t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim();

                            if (!titlestr.Equals(""))
                                titlestr += ",";
                            titlestr = titlestr + "&" + t_strChar + "&";
                        }

                        // Rows are grouped by XLGGB_XXJGID alone. The first price for each k is
                        // kept. A further row with the same k only adds a '*' after "&k&", so
                        // "&2.5&:10" becomes "&2.5&*:10". Unlike layout "1", a zero price is kept
                        // as "0", and the first entry has no leading comma.
                        string key = dr["XLGGB_XXJGID"].ToString().Trim();
                        if (nTable.ContainsKey(key))
                        {
                            strBZLX = nTable[key];
                            //添加芯线型号的值
                            if (pHSBJ.Equals("True"))
                            {
                                if (!strBZLX.Contains("&" + k + "&"))
                                {
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                                    strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                }
                                else
                                {
                                    strBZLX = strBZLX.Replace("&" + k + "&", "&" + k + "&*");
                                }
                            }
                            else
                            {                                
                                if (!strBZLX.Contains("&" + k + "&"))
                                {
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                                    strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                }
                                else
                                {
                                    strBZLX = strBZLX.Replace("&" + k + "&", "&" + k + "&*");
                                }
                            }
                            nTable[key] = strBZLX;
                        }
                        else
                        {
                            strBZLX = "";
                            if (pHSBJ.Equals("True"))
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                                strBZLX = strBZLX + "&" + k + "&:" + hsbj;
                            }
                            else
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                                strBZLX = strBZLX + "&" + k + "&:" + hsbj;
                            }
                            nTable.Add(key, strBZLX);
                        }
                    }
                    // SortString orders the k values by numeric value rather than as text, so "10"
                    // comes after "2.5".
                    titlestr = SortString(titlestr.Replace("&", ""));
                    j = 0;
                    Dictionary<string, string> nHead = new Dictionary<string, string>();
                    foreach (string str in titlestr.Split(','))
                    {
                        k = str;
                        dt2.Columns.Add("XLGGB_DTJMZHID" + j.ToString(), typeof(string));
                        AddColumn("XLGGB_DTJMZHID" + j.ToString(), k, 100);

                        nHead.Add("&" + k + "&", "");
                        j++;
                    }

                    titlestr = AddSpe(titlestr);
                    foreach (KeyValuePair<string, string> kvp in nTable)
                    {
                        string Key = kvp.Key;
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            nHead[xlxhid] = "";
                        }
                        foreach (string str in kvp.Value.Split(','))
                        {
                            xlxhid = str;
                            string tmp = xlxhid;
                            // Stars sit between the key and the price, as in "&2.5&**:10". They
                            // are moved to the end, giving "&2.5&:10**", so the part before ':'
                            // matches the nHead key. The cell then shows the price followed by one
                            // star for each extra row with the same k.
                            if (xlxhid.Contains("*"))
                            {
                                int nlength = xlxhid.Length - xlxhid.Replace("*", "").Length;
                                tmp = xlxhid.Replace("*", "");
                                for (int i = 0; i < nlength; i++)
                                {
                                    tmp += "*";
                                }
                            }
                            //只获取需要展示的字段
                            if (nHead.ContainsKey(tmp.Split(':')[0]))
                            {
                                nHead[tmp.Split(':')[0]] = tmp.Split(':')[1];
                            }
                        }
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            Key = Key + "," + nHead[xlxhid];
                        }

                        //只添加需要展示的字段值
                        DataRow dr3 = dt2.NewRow();
                        dr3.ItemArray = Key.Split(',');
                        dt2.Rows.Add(dr3);
                    }
                }
            }
            //按规格罗列
            else if (pXSFS.Equals("3"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DataSet DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    //稍后构建规格 和 含税表价的title  每个型号6列
                    int j = 1;
                    // Up to five GG/price column pairs are added. The loop stops at the first j
                    // whose square reaches the row count. If it never stops, it leaves j at 6,
                    // which is cut back to 5 below. Example: 7 rows stop at j 3 because 9 >= 7; 30
                    // rows run out and end with 5.
                    for (j = 1; j < 6; ++j)
                    {
                        if (pHSBJ.Equals("True"))
                        {
                            dt2.Columns.Add("XLXSJGBMX_XLGGID" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_XLGGID" + j.ToString(), "规格", 100);
                            dt2.Columns.Add("XLXSJGBMX_HSBJ" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_HSBJ" + j.ToString(), "含税表价", 100);
                        }
                        else
                        {
                            dt2.Columns.Add("XLXSJGBMX_XLGGID" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_XLGGID" + j.ToString(), "规格", 100);
                            dt2.Columns.Add("XLXSJGBMX_WSBJ" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_WSBJ" + j.ToString(), "无税表价", 100);
                        }
                        //如果循环次数的平方大于记录数退出
                        if (j * j >= DS.Tables[0].Rows.Count)
                        {
                            break;
                        }
                    }

                    if (j == 6)
                        j = j - 1;

                    string strBZLX = "";
                    int k = 1;
                    // n2 is one more than the number of rows per column pair, which is ceil(rows /
                    // j). Example: 7 rows with j 3 give 7/3 = 2 with remainder 1, so 3 rows per
                    // pair and n2 is 4.
                    int n2 = DS.Tables[0].Rows.Count / j;
                    if (DS.Tables[0].Rows.Count % j > 0)
                        n2 = n2 + 1;
                    n2 = n2 + 1;
                    string[] listStr = new string[j];
                    string kvp4 = "";
                    string xlxhid = "";
                    int m = 0;
                    // Rows are dealt out in query order and fill one pair's list of "GG:price"
                    // items before moving to the next. k counts positions 1..n2-1; reaching n2
                    // stores the list in listStr[m] and starts the next one.
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        //计算列表达式 -- 切换到下一列
                        if (k == n2)
                        {
                            k = 1;
                            listStr[m] = strBZLX;
                            m++;
                            strBZLX = "";
                        }

                        if (!strBZLX.Equals(""))
                        {
                            strBZLX = strBZLX + ",";
                        }

                        //添加芯线型号的值
                        if (pHSBJ.Equals("True"))
                        {
                            double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                            strBZLX = strBZLX + dr["XLXSJGBMX_XLGGID"].ToString().Trim() + ":" + hsbj;
                        }
                        else
                        {
                            double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                            strBZLX = strBZLX + dr["XLXSJGBMX_XLGGID"].ToString().Trim() + ":" + hsbj;
                        }
                        k = k + 1;
                    }

                    //加上最后一位
                    if (k == n2)
                    {
                        listStr[m] = strBZLX;
                    }
                    else
                    {
                        for (int i = 0; i < n2 - k; ++i)
                        {
                            strBZLX = strBZLX + ",:";
                        }

                        listStr[m] = strBZLX;
                    }

                    // Grid row i takes item i from each pair's list and splits it at ':' into a GG
                    // cell and a price cell, 2*j cells in all. GG ids must contain no ',' or ':'
                    // for the cells to line up with the columns.
                    for (int i = 0; i < n2 - 1; ++i)
                    {
                        //只添加需要展示的字段值
                        DataRow dr3 = dt2.NewRow();

                        kvp4 = "";
                        xlxhid = "";
                        for (int x = 0; x < j; ++x)
                        {
                            if (x + 1 == j)
                            {
                                kvp4 = listStr[x].Split(',')[i];
                                xlxhid = xlxhid + kvp4.Split(':')[0] + "," + kvp4.Split(':')[1];
                            }
                            else
                            {
                                kvp4 = listStr[x].Split(',')[i];
                                xlxhid = xlxhid + kvp4.Split(':')[0] + "," + kvp4.Split(':')[1] + ",";
                            }
                        }

                        dr3.ItemArray = xlxhid.Split(',');
                        dt2.Rows.Add(dr3);
                    }
                }     
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dt2);
            return ds;
        }

        /// <summary>
        /// 获得查询数据
        /// </summary>
        /// <returns></returns>
        private DataSet GetTable()
        {
            // Each layout adds every DataTable column and its grid column in the same order with
            // the same name, so each BoundField's DataField finds its data.
            grdContentGrid.Columns.Clear();

            //如果未设置权限数量，则默认为5
            int n = string.IsNullOrEmpty(GetOption(100860037, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860037, "BJU002"));
            if (n < 0)
                n = 0;
            else if (n > 8)
                n = 8;

            // Stored in instance fields for Getfield. The stored values are whatever the
            // latest GetTable call on this page used.
            TakeQueryFilter();

            // listXH numbers the distinct ids in pXH from 1 in first-seen order: "A,B,A,C" gives A
            // 1, B 2, C 3. An empty pXH yields one entry, the empty string, numbered 1. These
            // numbers name the pivot columns below.
            Dictionary<string, int> listXH = new Dictionary<string, int>();
            string[] listXLXHID = pXH.Split(',');
            int index = 1;
            for (int i = 0; i < listXLXHID.Length; i++)
            {
                if (!listXH.ContainsKey(listXLXHID[i]))
                {
                    listXH.Add(listXLXHID[i], index++);
                }
            }

            TDatabase tContextDB2 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL2 = new SqlBuilder(tContextDB2);
            tSQL2.Clear();
            tSQL2.Add("select XLXSCPML_CPMLLX,XLXSJGB_JGCIDS");
            tSQL2.Add(" from XLXSJGB");
            tSQL2.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
            tSQL2.Add(" where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
            tSQL2.ParamByName("pMXBH").Value = pFL;
            tSQL2.ParamByName("pJGBID").Value = pJGBID;
            DataSet DS2 = tContextDB2.OpenDataSet(tSQL2);
            string FLLX = "";
            string JGCIDS = "";

            //如果产品类型为全id
            if (DS2.Tables[0].Rows.Count > 0)
            {
                FLLX = DS2.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                JGCIDS = DS2.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
            }

            DataTable dt2 = new DataTable();
            //按标准 || 型号罗列 
            if (pXSFS.Equals("1"))
            {
                tSQL2.Clear();
                tSQL2.Add("select rtrim(XLBZID)+'|'+rtrim(XLBZ_XLBZLXMC) as XLBZID, DYDJID,XLGGID  ");
                
                foreach (string key in listXH.Keys)
                {
                    // Each requested model gets a pair of outer columns named by its number padded
                    // to four digits; model 3 is read as HSBJ0003 and WSBJ0003.
                    tSQL2.Add(string.Format(",HSBJ{0},WSBJ{0} ", listXH[key].ToString().PadLeft(4, '0')));
                }
                tSQL2.Add(" from ( ");

                // The inner select groups detail rows by BZ, GG and DYDJ and folds each model's
                // rows into its own HSBJnnnn and WSBJnnnn sums, which are 0 where the model has no
                // row. The smallest XLXHB_XLGGJDGZ in the group, with '0' standing for null,
                // chooses the XLGGB row joined outside.
                tSQL2.Add(" select  XLXSJGBMX_XLBZID as XLBZID,XLXSJGBMX_DYDJID as DYDJID,XLXSJGBMX_XLGGID as XLGGID, min(isnull(XLXHB_XLGGJDGZ,'0')) as XLGGJDGZ  ");
                foreach (string key in listXH.Keys)
                {
                    // The model id is placed in the SQL text as a literal, with each single quote
                    // doubled so the id stays a single literal.
                    tSQL2.Add(string.Format(",sum(case when XLXSJGBMX_XLXHID='{1}' then XLXSJGBMX_HSBJ else 0 end) as HSBJ{0},sum(case when XLXSJGBMX_XLXHID='{1}' then XLXSJGBMX_WSBJ else 0 end) as WSBJ{0} ", listXH[key].ToString().PadLeft(4, '0'), key.Replace("'", "''")));
                }
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");


                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                // A product listed in several of the JGCIDS tables takes one row, that of the lowest
                // table id (then the lowest XH), as the quote's price lookup does.
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + XLBJDCalcUtils.CostListRowsOnePerProduct(JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" group by XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID ) a ");
                // After grouping, the outer joins add the XLBZ_XLBZLXMC text for the "id|name"
                // column and the XLGGB_XH and XLDYDJB_XH ordinals used by the order by.
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLBZID ");
                tSQL2.Add(" left join XLGGB on XLGGB_XLGGID = XLGGID and XLGGB_XLGGJDGZ = XLGGJDGZ ");
                tSQL2.Add(" left join XLDYDJB on XLDYDJB_DYDJID = DYDJID ");

                tSQL2.Add(" order by XLBZID,XLGGB_XH,XLDYDJB_XH,DYDJID ");

                DataSet DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    dt2.Columns.Add("XLXSJGBMX_XLBZID", typeof(string));
                    AddColumn("XLXSJGBMX_XLBZID", "标准", 100);
                    dt2.Columns.Add("XLXSJGBMX_DYDJID", typeof(string));
                    AddColumn("XLXSJGBMX_DYDJID", "电压等级", 100);
                    dt2.Columns.Add("XLXSJGBMX_XLGGID", typeof(string));
                    AddColumn("XLXSJGBMX_XLGGID", "规格", 100);

                    string strBZLX = "";
                    string titlestr = "";
                    string xlxhid = "";
                    string t_xlxhid = "";
                    int j = 0;
                    string k = "";

                    //构建型号列标题
                    Dictionary<string, string> nTable = new Dictionary<string, string>();
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        // Each result row walks the whole listXH. Titles therefore come from the
                        // requested ids rather than from the rows, and every key gets one entry
                        // per requested model.
                        foreach (string item in listXH.Keys)
                        {
                            k = item;
                            xlxhid = k;

                            if (!xlxhid.Equals(t_xlxhid) && !titlestr.Contains("&" + xlxhid + "&"))
                            {
                                t_xlxhid = k;

                                if (!titlestr.Equals(""))
                                    titlestr += ",";
                                titlestr = titlestr + "&" + t_xlxhid + "&";
                            }

                            // A key seen again has its entries appended a second time. In the fill
                            // step below, the later entry for a model wins.
                            string key = dr["XLBZID"].ToString().Trim() + "," + dr["DYDJID"].ToString().Trim() + "," + dr["XLGGID"].ToString().Trim();
                            if (nTable.ContainsKey(key))
                            {
                                strBZLX = nTable[key];
                                //添加芯线型号的值
                                if (pHSBJ.Equals("True"))
                                {
                                    // The price column is found through the model's number: for a
                                    // model numbered 2, HSBJ0002 or WSBJ0002 depending on pHSBJ. A
                                    // sum that rounds to 0 leaves the cell empty.
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["HSBJ" + listXH[k].ToString().PadLeft(4, '0')].ToString().Trim()), n);
                                    if (hsbj != 0)
                                        strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                    else
                                        strBZLX = strBZLX + ",&" + k + "&:";
                                }
                                else
                                {
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["WSBJ" + listXH[k].ToString().PadLeft(4, '0')].ToString().Trim()), n);
                                    if (hsbj != 0)
                                        strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                    else
                                        strBZLX = strBZLX + ",&" + k + "&:";
                                }
                                nTable[key] = strBZLX;
                            }
                            else
                            {
                                strBZLX = "";
                                if (pHSBJ.Equals("True"))
                                {
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["HSBJ" + listXH[k].ToString().PadLeft(4, '0')].ToString().Trim()), n);
                                    if (hsbj != 0)
                                        strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                    else
                                        strBZLX = strBZLX + ",&" + k + "&:";
                                }
                                else
                                {
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["WSBJ" + listXH[k].ToString().PadLeft(4, '0')].ToString().Trim()), n);
                                    if (hsbj != 0)
                                        strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                    else
                                        strBZLX = strBZLX + ",&" + k + "&:";
                                }
                                nTable.Add(key, strBZLX);
                            }
                        }
                    }

                    titlestr = titlestr.Replace("&", "");
                    titlestr = SortTitle(titlestr);
                    j = 0;
                    Dictionary<string, string> nHead = new Dictionary<string, string>();
                    foreach (string str in titlestr.Split(','))
                    {
                        k = str;
                        dt2.Columns.Add("XLXSJGBMX_XLXHID" + j.ToString(), typeof(string));
                        // Price columns use AddColumn2, so their cells are right-aligned. The
                        // fixed BZ, DYDJ and GG columns above stay left-aligned.
                        AddColumn2("XLXSJGBMX_XLXHID" + j.ToString(), k, 100);

                        nHead.Add("&" + k + "&", "");
                        j++;
                    }

                    titlestr = AddSpe(titlestr);
                    foreach (KeyValuePair<string, string> kvp in nTable)
                    {
                        string Key = kvp.Key;
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            nHead[xlxhid] = "";
                        }
                        foreach (string str in kvp.Value.Split(','))
                        {
                            xlxhid = str;
                            //筛选出楼主需要
                            string tmp = xlxhid;
                            if (nHead.ContainsKey(tmp.Split(':')[0]))
                            {
                                nHead[tmp.Split(':')[0]] = tmp.Split(':')[1];
                            }
                        }
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            Key = Key + "," + nHead[xlxhid];
                        }

                        //只添加需要展示的字段值
                        DataRow dr3 = dt2.NewRow();
                        // As in GetTable2, ItemArray must receive exactly three fixed cells plus
                        // one per title, so none of the key parts may contain a comma.
                        dr3.ItemArray = Key.Split(',');
                        dt2.Rows.Add(dr3);
                    }
                }
            }
            //按芯线结构罗列
            else if (pXSFS.Equals("2"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DataSet DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    // This layout has one fixed column, XLGGB_XXJGID, followed by one column per
                    // distinct leading part of XLGGB_DTJMZHID.
                    dt2.Columns.Add("XLGGB_XXJGID", typeof(string));
                    AddColumn("XLGGB_XXJGID", "芯线结构", 100);

                    string strBZLX = "";
                    string titlestr = "";
                    string t_strChar = "";
                    string xlxhid = "";

                    Dictionary<string, string> nTable = new Dictionary<string, string>();
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        string k = "";
                        if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                            k = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                        else
                            k = dr["XLGGB_DTJMZHID"].ToString().Trim();

                        if (!k.Equals(t_strChar) && !titlestr.Contains("&" + k + "&"))
                        {
                            if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                                t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                            else
                                t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim();

                            if (!titlestr.Equals(""))
                                titlestr += ",";
                            titlestr = titlestr + "&" + t_strChar + "&";
                        }

                        // Example: three rows for one XLGGB_XXJGID with k values "4", "6" and "4",
                        // priced 8, 9 and 7, build "&4&*:8,&6&:9". The second "4" row keeps the
                        // price 8 and adds the star.
                        string key = dr["XLGGB_XXJGID"].ToString().Trim();
                        if (nTable.ContainsKey(key))
                        {
                            strBZLX = nTable[key];
                            //添加芯线型号的值
                            if (pHSBJ.Equals("True"))
                            {
                                if (!strBZLX.Contains("&" + k + "&"))
                                {
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                                    strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                }
                                else
                                {
                                    strBZLX = strBZLX.Replace("&" + k + "&", "&" + k + "&*");
                                }
                            }
                            else
                            {
                                if (!strBZLX.Contains("&" + k + "&"))
                                {
                                    double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                                    strBZLX = strBZLX + ",&" + k + "&:" + hsbj;
                                }
                                else
                                {
                                    strBZLX = strBZLX.Replace("&" + k + "&", "&" + k + "&*");
                                }
                            }
                            nTable[key] = strBZLX;
                        }
                        else
                        {
                            strBZLX = "";
                            if (pHSBJ.Equals("True"))
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                                strBZLX = strBZLX + "&" + k + "&:" + hsbj;
                            }
                            else
                            {
                                double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                                strBZLX = strBZLX + "&" + k + "&:" + hsbj;
                            }
                            nTable.Add(key, strBZLX);
                        }
                    }
                    // Example: titles "6,4,10" become "4,6,10". The columns are XLGGB_DTJMZHID0, 1
                    // and 2, headed "4", "6" and "10".
                    titlestr = SortString(titlestr.Replace("&", ""));
                    int j = 0;
                    Dictionary<string, string> nHead = new Dictionary<string, string>();
                    string k2 = "";
                    foreach (string str in titlestr.Split(','))
                    {
                        k2 = str;
                        dt2.Columns.Add("XLGGB_DTJMZHID" + j.ToString(), typeof(string));
                        AddColumn("XLGGB_DTJMZHID" + j.ToString(), k2, 100);

                        nHead.Add("&" + k2 + "&", "");
                        j++;
                    }

                    titlestr = AddSpe(titlestr);
                    foreach (KeyValuePair<string, string> kvp in nTable)
                    {
                        string Key = kvp.Key;
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            nHead[xlxhid] = "";
                        }
                        foreach (string str in kvp.Value.Split(','))
                        {
                            xlxhid = str;
                            string tmp = xlxhid;
                            // The star count is carried from the middle of the entry to its end.
                            // In the example above, the "4" cell reads "8*" and the "6" cell reads
                            // "9".
                            if (xlxhid.Contains("*"))
                            {
                                int nlength = xlxhid.Length - xlxhid.Replace("*", "").Length;
                                tmp = xlxhid.Replace("*", "");
                                for (int i = 0; i < nlength; i++)
                                {
                                    tmp += "*";
                                }
                            }
                            //只获取需要展示的字段
                            if (nHead.ContainsKey(tmp.Split(':')[0]))
                            {
                                nHead[tmp.Split(':')[0]] = tmp.Split(':')[1];
                            }
                        }
                        foreach (string str in titlestr.Split(','))
                        {
                            xlxhid = str;
                            Key = Key + "," + nHead[xlxhid];
                        }

                        //只添加需要展示的字段值
                        DataRow dr3 = dt2.NewRow();
                        dr3.ItemArray = Key.Split(',');
                        dt2.Rows.Add(dr3);
                    }
                }
            }
            //按规格罗列
            else if (pXSFS.Equals("3"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DataSet DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    //稍后构建规格 和 含税表价的title  每个型号6列
                    int j = 1;
                    // Example with 10 rows: j 3 gives 9 < 10, and j 4 gives 16 >= 10 and stops.
                    // That makes four column pairs, headed "规格" and then either "含税表价" or "无税表价"
                    // depending on pHSBJ.
                    for (j = 1; j < 6; ++j)
                    {
                        if (pHSBJ.Equals("True"))
                        {
                            dt2.Columns.Add("XLXSJGBMX_XLGGID" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_XLGGID" + j.ToString(), "规格", 100);
                            dt2.Columns.Add("XLXSJGBMX_HSBJ" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_HSBJ" + j.ToString(), "含税表价", 100);
                        }
                        else
                        {
                            dt2.Columns.Add("XLXSJGBMX_XLGGID" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_XLGGID" + j.ToString(), "规格", 100);
                            dt2.Columns.Add("XLXSJGBMX_WSBJ" + j.ToString(), typeof(string));
                            AddColumn("XLXSJGBMX_WSBJ" + j.ToString(), "无税表价", 100);
                        }
                        //如果循环次数的平方大于记录数退出
                        if (j * j >= DS.Tables[0].Rows.Count)
                        {
                            break;
                        }
                    }

                    if (j == 6)
                        j = j - 1;

                    string strBZLX = "";
                    int k = 1;
                    // With 10 rows and j 4: ceil(10/4) is 3 rows per pair, so n2 is 4. The lists
                    // hold 3, 3, 3 and 1 items, and the last one is padded with two ":" items.
                    int n2 = DS.Tables[0].Rows.Count / j;
                    if (DS.Tables[0].Rows.Count % j > 0)
                        n2 = n2 + 1;
                    n2 = n2 + 1;
                    string[] listStr = new string[j];
                    string kvp4 = "";
                    string xlxhid = "";
                    int m = 0;
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        //计算列表达式 -- 切换到下一列
                        if (k == n2)
                        {
                            k = 1;
                            listStr[m] = strBZLX;
                            m++;
                            strBZLX = "";
                        }

                        if (!strBZLX.Equals(""))
                        {
                            strBZLX = strBZLX + ",";
                        }

                        //添加芯线型号的值
                        if (pHSBJ.Equals("True"))
                        {
                            double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_HSBJ"].ToString().Trim()), n);
                            strBZLX = strBZLX + dr["XLXSJGBMX_XLGGID"].ToString().Trim() + ":" + hsbj;
                        }
                        else
                        {
                            double hsbj = NumberUtils.RoundX(CMISproConvert.StrToFloat(dr["XLXSJGBMX_WSBJ"].ToString().Trim()), n);
                            strBZLX = strBZLX + dr["XLXSJGBMX_XLGGID"].ToString().Trim() + ":" + hsbj;
                        }
                        k = k + 1;
                    }

                    //加上最后一位
                    if (k == n2)
                    {
                        listStr[m] = strBZLX;
                    }
                    else
                    {
                        for (int i = 0; i < n2 - k; ++i)
                        {
                            strBZLX = strBZLX + ",:";
                        }

                        listStr[m] = strBZLX;
                    }

                    // The grid gets n2-1 rows, three in the 10-row example. Each row reads the
                    // same position from every list, so the first column pair holds rows 1 to 3 of
                    // the query and the fourth holds row 10 and then blanks.
                    for (int i = 0; i < n2 - 1; ++i)
                    {
                        //只添加需要展示的字段值
                        DataRow dr3 = dt2.NewRow();

                        kvp4 = "";
                        xlxhid = "";
                        for (int x = 0; x < j; ++x)
                        {
                            if (x + 1 == j)
                            {
                                kvp4 = listStr[x].Split(',')[i];
                                xlxhid = xlxhid + kvp4.Split(':')[0] + "," + kvp4.Split(':')[1];
                            }
                            else
                            {
                                kvp4 = listStr[x].Split(',')[i];
                                xlxhid = xlxhid + kvp4.Split(':')[0] + "," + kvp4.Split(':')[1] + ",";
                            }
                        }

                        dr3.ItemArray = xlxhid.Split(',');
                        dt2.Rows.Add(dr3);
                    }
                }
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dt2);
            return ds;
        }
        #endregion

        #region 获得报表字段
        private string pFL = "";
        private string pJGBID = "";
        private string pXSFS = "";
        private string pXH = "";
        private string pBZ = "";
        private string pDYDJ = "";
        private string pHSBJ = "";

        /// <summary>
        /// Takes the query filter into the fields that GetTable and the report field builders read.
        /// </summary>
        private void TakeQueryFilter()
        {
            // Each value is trimmed. Callers compare pXSFS with "1", "2" and "3" and pHSBJ with
            // "True" exactly. Any other XSFS gives an empty DataTable with no columns, and any
            // HSBJ other than "True" selects WSBJ prices.
            pFL = CurQueryEntity.FieldByName("FL").Value.Trim();
            pJGBID = CurQueryEntity.FieldByName("JGB").Value.Trim();
            pXSFS = CurQueryEntity.FieldByName("XSFS").Value.Trim();
            pXH = CurQueryEntity.FieldByName("XH").Value.Trim();
            pBZ = CurQueryEntity.FieldByName("BZ").Value.Trim();
            pDYDJ = CurQueryEntity.FieldByName("DYDJ").Value.Trim();
            pHSBJ = CurQueryEntity.FieldByName("HSBJ").Value.Trim();
        }

        /// <summary>
        /// 获得报表字段--2
        /// </summary>
        /// <returns></returns>
        private string Getfield2()
        {
            // Builds the "field,caption;field,caption" list for the three layouts without touching
            // the grid. In layout "1" the model headers come from the ids found in the detail
            // rows, even when pXH is set.
            string sQuery = string.Empty;

            TDatabase tContextDB2 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL2 = new SqlBuilder(tContextDB2);
            tSQL2.Clear();
            tSQL2.Add("select XLXSCPML_CPMLLX,XLXSJGB_JGCIDS");
            tSQL2.Add(" from XLXSJGB");
            tSQL2.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
            tSQL2.Add(" where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
            // Uses the filter values stored by the latest GetTable call on this page, not its
            // current query entity.
            tSQL2.ParamByName("pMXBH").Value = pFL;
            tSQL2.ParamByName("pJGBID").Value = pJGBID;
            DataSet DS2 = tContextDB2.OpenDataSet(tSQL2);
            string FLLX = "";
            string JGCIDS = "";

            //如果产品类型为全id
            if (DS2.Tables[0].Rows.Count > 0)
            {
                FLLX = DS2.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                JGCIDS = DS2.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
            }

            DataSet DS;
            //按标准 || 型号罗列 
            if (pXSFS.Equals("1"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    // The three fixed fields come first, so every model field after them is
                    // appended with a leading ';'.
                    sQuery += "XLXSJGBMX_XLBZID,标准;XLXSJGBMX_DYDJID,电压等级;XLXSJGBMX_XLGGID,规格";

                    string titlestr = "";
                    string xlxhid = "";
                    string t_xlxhid = "";
                    int j = 0;
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        xlxhid = dr["XLXSJGBMX_XLXHID"].ToString().Trim();
                        if (!xlxhid.Equals(t_xlxhid) && !titlestr.Contains("&" + xlxhid + "&"))
                        {
                            t_xlxhid = dr["XLXSJGBMX_XLXHID"].ToString().Trim();
                            if (!titlestr.Equals(""))
                                titlestr += ",";
                            titlestr = titlestr + "&" + t_xlxhid + "&";
                        }
                    }
                    titlestr = titlestr.Replace("&", "");
                    titlestr = SortTitle(titlestr);
                    j = 0;
                    foreach (string str in titlestr.Split(','))
                    {
                        xlxhid = str;
                        // Headers follow the same SortTitle order that GetTable2 uses, so field
                        // XLXSJGBMX_XLXHIDj is captioned with the j-th sorted id.
                        sQuery = sQuery + ";XLXSJGBMX_XLXHID" + j.ToString() + "," + xlxhid;
                        j++;
                    }
                }
            }
            //按芯线结构罗列 -- 无动态表头
            else if (pXSFS.Equals("2"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    // Captions come from the same leading part of XLGGB_DTJMZHID and the same
                    // SortString order as the data layouts, which keeps index j and its caption in
                    // step.
                    sQuery += "XLGGB_XXJGID,芯线结构";

                    string titlestr = "";
                    string t_strChar = "";
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        string k = "";

                        if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                            k = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                        else
                            k = dr["XLGGB_DTJMZHID"].ToString().Trim();

                        if (!k.Equals(t_strChar) && !titlestr.Contains("&" + k + "&"))
                        {
                            if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                                t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                            else
                                t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim();

                            if (!titlestr.Equals(""))
                                titlestr += ",";
                            titlestr = titlestr + "&" + t_strChar + "&";
                        }
                    }
                    titlestr = SortString(titlestr.Replace("&", ""));
                    int j = 0;
                    foreach (string str in titlestr.Split(','))
                    {
                        string k = str;
                        sQuery = sQuery + ";XLGGB_DTJMZHID" + j.ToString() + "," + k;

                        j++;
                    }
                }
            }
            //按规格罗列 -- 无动态表头2
            else if (pXSFS.Equals("3"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    //稍后构建规格 和 含税表价的title  每个型号6列
                    int j = 1;
                    // Repeats the data layouts' stop rule, so the number of pairs declared equals
                    // the number of column pairs built. sQuery starts empty here, hence the ';'
                    // guard before each pair.
                    for (j = 1; j < 6; ++j)
                    {
                        if (pHSBJ.Equals("True"))
                        {
                            if (!sQuery.Equals(""))
                                sQuery += ";";
                            sQuery += "XLXSJGBMX_XLGGID" + j.ToString() + ",规格;" + "XLXSJGBMX_HSBJ" + j.ToString() + ",含税表价";
                        }
                        else
                        {
                            if (!sQuery.Equals(""))
                                sQuery += ";";
                            sQuery += "XLXSJGBMX_XLGGID" + j.ToString() + ",规格;" + "XLXSJGBMX_WSBJ" + j.ToString() + ",无税表价";
                        }
                        //如果循环次数的平方大于记录数退出
                        if (j * j >= DS.Tables[0].Rows.Count)
                        {
                            break;
                        }
                    }
                }
            }
            return sQuery;
        }

        /// <summary>
        /// 获得报表字段
        /// </summary>
        /// <returns></returns>
        private string Getfield()
        {
            // Returns an empty string when the layout is not "1", "2" or "3" or when the query
            // returns no rows; ReportDataSetAdd then adds no fields.
            string sQuery = string.Empty;

            TDatabase tContextDB2 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL2 = new SqlBuilder(tContextDB2);
            tSQL2.Clear();
            tSQL2.Add("select XLXSCPML_CPMLLX,XLXSJGB_JGCIDS");
            tSQL2.Add(" from XLXSJGB");
            tSQL2.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
            tSQL2.Add(" where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
            // Reads the filter stored from the current query (by ReportDataSetAdd or GetTable), so
            // it describes the same columns as GetTable for that query.
            tSQL2.ParamByName("pMXBH").Value = pFL;
            tSQL2.ParamByName("pJGBID").Value = pJGBID;
            DataSet DS2 = tContextDB2.OpenDataSet(tSQL2);
            string FLLX = "";
            string JGCIDS = "";

            //如果产品类型为全id
            if (DS2.Tables[0].Rows.Count > 0)
            {
                FLLX = DS2.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                JGCIDS = DS2.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
            }

            DataSet DS;
            //按标准 || 型号罗列 
            if (pXSFS.Equals("1"))
            {
                tSQL2.Clear();
                // Without a model filter, model headers here come from the ids present in the detail
                // rows. With a filter they come from the requested ids, as in GetTable's standard
                // layout.
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {

                    // The three fixed fields have the same names as GetTable's first three
                    // DataTable columns.
                    sQuery += "XLXSJGBMX_XLBZID,标准;XLXSJGBMX_DYDJID,电压等级;XLXSJGBMX_XLGGID,规格";

                    string titlestr = "";
                    string xlxhid = "";
                    string t_xlxhid = "";
                    int j = 0;
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        xlxhid = dr["XLXSJGBMX_XLXHID"].ToString().Trim();
                        if (!xlxhid.Equals(t_xlxhid) && !titlestr.Contains("&" + xlxhid + "&"))
                        {
                            t_xlxhid = dr["XLXSJGBMX_XLXHID"].ToString().Trim();
                            if (!titlestr.Equals(""))
                                titlestr += ",";
                            titlestr = titlestr + "&" + t_xlxhid + "&";
                        }
                    }
                    // Example: pXH "C,A,C" becomes "A,C" after SortTitle. GetTable's listXH gives
                    // the same set and order, so the field names XLXSJGBMX_XLXHID0 and 1 carry the
                    // captions "A" and "C" in both.
                    if (!pXH.Equals(""))
                        titlestr = pXH;
                    titlestr = titlestr.Replace("&", "");
                    titlestr = SortTitle(titlestr);
                    j = 0;
                    // j restarts at 0 so that field names match the XLXSJGBMX_XLXHIDj columns
                    // GetTable numbers from 0.
                    foreach (string str in titlestr.Split(','))
                    {
                        xlxhid = str;
                        sQuery = sQuery + ";XLXSJGBMX_XLXHID" + j.ToString() + "," + xlxhid;
                        j++;
                    }
                }
            }
            //按芯线结构罗列 -- 无动态表头
            else if (pXSFS.Equals("2"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    // Structure captions use the leading part of XLGGB_DTJMZHID, as GetTable's
                    // layout "2" does. The fields follow XLGGB_XXJGID as XLGGB_DTJMZHID0, 1, and
                    // so on.
                    sQuery += "XLGGB_XXJGID,芯线结构";

                    string titlestr = "";
                    string t_strChar = "";
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        string k = "";

                            if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                                k = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                            else
                                k = dr["XLGGB_DTJMZHID"].ToString().Trim();

                        if (!k.Equals(t_strChar) && !titlestr.Contains("&" + k + "&"))
                        {
                                if (dr["XLGGB_DTJMZHID"].ToString().Trim().Contains("/"))
                                    t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim().Split('/')[0];
                                else
                                    t_strChar = dr["XLGGB_DTJMZHID"].ToString().Trim();
                            
                            if (!titlestr.Equals(""))
                                titlestr += ",";
                            titlestr = titlestr + "&" + t_strChar + "&";
                        }

                    }
                    // SortString puts the captions in the same numeric order that GetTable used to
                    // number its columns.
                    titlestr = SortString(titlestr.Replace("&", ""));
                    int j = 0;
                    foreach (string str in titlestr.Split(','))
                    {
                        string k = str;
                        sQuery = sQuery + ";XLGGB_DTJMZHID" + j.ToString() + "," + k;

                        j++;
                    }
                }
            }
            //按规格罗列 -- 无动态表头2
            else if (pXSFS.Equals("3"))
            {
                tSQL2.Clear();
                tSQL2.Add("select distinct XLXSJGBMX_XLXHID,XLXSJGBMX_XLBZID ||'|'||XLBZ_XLBZLXMC as XLXSJGBMX_XLBZID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLGGB_XH,XLGGB_XXJGID,XLGGB_DTJMZHID ");
                tSQL2.Add(" from XLXSJGBMX ");
                tSQL2.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID");
                tSQL2.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID");
                tSQL2.Add("  left join XLGGB on XLGGB_XLGGID = XLXSJGBMX_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                tSQL2.Add(" where 1=1 ");

                //产品类型是JGCI时特殊处理
                if (FLLX.Equals("Y"))
                {
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", JGCIDS));
                }
                else
                {
                    tSQL2.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    tSQL2.ParamByName("pJGBID").Value = pJGBID;
                }
                if (!pXH.Equals(""))
                    tSQL2.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", pXH));
                if (!pBZ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_XLBZID =:pBZ");
                    tSQL2.ParamByName("pBZ").Value = pBZ;
                }
                if (!pDYDJ.Equals(""))
                {
                    tSQL2.Add(" and XLXSJGBMX_DYDJID=:pDYDJ");
                    tSQL2.ParamByName("pDYDJ").Value = pDYDJ;
                }
                tSQL2.Add(" order by XLXSJGBMX_XLXHID,XLGGB_XH");
                DS = tContextDB2.OpenDataSet(tSQL2);
                if (DS.Tables[0].Rows.Count > 0)
                {
                    //稍后构建规格 和 含税表价的title  每个型号6列
                    int j = 1;
                    // Declares as many GG/price pairs as GetTable builds for the same row count;
                    // with 7 rows that is three pairs, named XLXSJGBMX_XLGGID1..3 and
                    // XLXSJGBMX_HSBJ1..3 or XLXSJGBMX_WSBJ1..3.
                    for (j = 1; j < 6; ++j)
                    {
                        if (pHSBJ.Equals("True"))
                        {
                            if (!sQuery.Equals(""))
                                sQuery += ";";
                            sQuery += "XLXSJGBMX_XLGGID" + j.ToString() + ",规格;" + "XLXSJGBMX_HSBJ" + j.ToString() + ",含税表价";
                        }
                        else
                        {
                            if (!sQuery.Equals(""))
                                sQuery += ";";
                            sQuery += "XLXSJGBMX_XLGGID" + j.ToString() + ",规格;" + "XLXSJGBMX_WSBJ" + j.ToString() + ",无税表价";
                        }
                        //如果循环次数的平方大于记录数退出
                        if (j * j >= DS.Tables[0].Rows.Count)
                        {
                            break;
                        }
                    }
                }
            }
            // Each returned entry holds exactly one comma, between the field name and its caption,
            // which is the form ReportDataSetAdd splits.
            return sQuery;
        }
        #endregion

        #region 方法

        /// <summary>
        /// 将逗号分隔字符串数值化，按数值大小升序排列，再转换为字符串。
        /// </summary>
        /// <param name="str">逗号分隔字符串</param>
        /// <returns></returns>
        private string SortString(string str)
        {
            // Sorts the comma-separated values by numeric value, ascending, using recursion. One
            // pass carries the smallest value seen in temp and writes every other value into max;
            // the rest is then sorted the same way. Example "3,1,2": temp 3; 1 is smaller, so 3
            // goes to max and temp becomes 1; 2 is not smaller and goes to max. The result is "1,"
            // plus the sort of "3,2", which gives "2,3".
            if (str.Split(',').Length > 1)
            {
                double[] a = new double[str.Split(',').Length - 1];
                string max = "";//较大的数
                double temp = CMISproConvert.StrToFloat(str.Split(',')[0].Trim()); ;//暂时存放数
                for (int i = 1; i < str.Split(',').Length; i++)
                {
                    //找出最大的数
                    if (!max.Equals(""))
                        max = max + ",";
                    if (temp > CMISproConvert.StrToFloat(str.Split(',')[i].Trim()))
                    {
                        max += temp.ToString();
                        temp = CMISproConvert.StrToFloat(str.Split(',')[i].Trim());
                    }
                    else
                    {
                        max = max + str.Split(',')[i].Trim();
                    }
                }
                // Values that passed through temp are written back with double.ToString, the
                // others as their trimmed text. A single value is returned unchanged, and an empty
                // string comes back empty.
                return temp.ToString() + "," + SortString(max);
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// 增加逗号分隔字段的前后一个标记符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string AddSpe(string str)
        {
            // Wraps every comma-separated entry in ampersands: "4,6" becomes "&4&,&6&", the form
            // used for nHead keys.
            str = str.Replace(",", "&,&");
            str = "&" + str + "&";

            return str;
        }

        /// <summary>
        /// 将逗号分隔字符串按查询排列后输出
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string SortTitle2(string str)
        {
            // Builds a parenthesised list of quoted ids with each single quote doubled: "A,B"
            // gives ('A','B').
            string temp = "";
            foreach (string str1 in str.Split(','))
            {
                if (temp.Equals(""))
                {
                    temp = temp + "('" + str1.Replace("'", "''") + "'";
                }
                else
                {
                    temp = temp + ",'" + str1.Replace("'", "''") + "'";
                }
            }

            temp += ")";

            TDatabase tContextDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tContextDB);
            tSQL.Clear();

            //按照查询指定的顺序进行排序
            tSQL.Add("select distinct XLXSJGBMX_XLXHID from XLXSJGBMX where 1=1 and XLXSJGBMX_XLXHID in " + temp + " order by XLXSJGBMX_XLXHID");

            // The result keeps only ids that occur in XLXSJGBMX, once each, in the database's
            // order on XLXSJGBMX_XLXHID. When none is found, it returns an empty string.
            DataSet DS = tContextDB.OpenDataSet(tSQL);
            temp = "";
            if (DS.Tables[0].Rows.Count > 0)
            {
                //构建型号列标题
                foreach (DataRow dr in DS.Tables[0].Rows)
                {
                    if (!temp.Equals(""))
                        temp += ",";
                    temp += dr["XLXSJGBMX_XLXHID"].ToString().Trim();
                }
            }

            return temp;
        }

        /// <summary>
        /// Trims each comma-separated entry, drops empty entries and duplicates, and sorts with the
        /// default string comparer, so ids are ordered as text: "10,9,10" gives "10,9". It returns
        /// an empty string when nothing remains.
        /// </summary>
        private string SortTitle(string str)
        {
            string[] list = str.Split(',');
            List<string> temp = new List<string>();
            foreach (string s in list)
            {
                string key = s.Trim();
                if (string.IsNullOrEmpty(key))
                    continue;
                if (!temp.Contains(key))
                {
                    temp.Add(key);
                }
            }
            temp.Sort();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < temp.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(",");
                }
                sb.Append(temp[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 添加最小栏宽
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // Builds a column whose ColumnsEx entry has EditType CheckBox. Like the other
            // overloads, it appends to Columns and inserts into ColumnsEx at index 0.
            System.Web.UI.WebControls.BoundField tBoundField = new System.Web.UI.WebControls.BoundField();
            tBoundField.DataField = sDataField;
            tBoundField.HeaderText = HeadText;
            tBoundField.ItemStyle.Width = Width;
            tBoundField.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(tBoundField);

            gtGridView_Column tColumn = new gtGridView_Column();
            tColumn.DataField = sDataField;
            tColumn.EditType = TEditType.CheckBox;
            grdContentGrid.ColumnsEx.Insert(0, tColumn);
        }

        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // Appends the BoundField to Columns but inserts the gtGridView_Column at index 0 of
            // ColumnsEx. ColumnsEx therefore ends up in the reverse order of Columns, both keyed
            // by the same DataField.
            System.Web.UI.WebControls.BoundField tBoundField = new System.Web.UI.WebControls.BoundField();
            tBoundField.DataField = sDataField;
            tBoundField.HeaderText = HeadText;
            tBoundField.ItemStyle.Width = Width;
            tBoundField.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(tBoundField);

            gtGridView_Column tColumn = new gtGridView_Column();
            tColumn.DataField = sDataField;
            tColumn.EditType = TEditType.Text;
            tColumn.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, tColumn);
        }

        /// <summary>
        /// Same as the three-argument AddColumn except that the cells are right-aligned. GetTable
        /// uses it for the price columns of layout "1".
        /// </summary>
        private void AddColumn2(string sDataField, string HeadText, int Width)
        {
            System.Web.UI.WebControls.BoundField tBoundField = new System.Web.UI.WebControls.BoundField();
            tBoundField.DataField = sDataField;
            tBoundField.HeaderText = HeadText;
            tBoundField.ItemStyle.Width = Width;
            tBoundField.HeaderStyle.Width = Width;
            tBoundField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(tBoundField);

            gtGridView_Column tColumn = new gtGridView_Column();
            tColumn.DataField = sDataField;
            tColumn.EditType = TEditType.Text;
            tColumn.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, tColumn);
        }

        /// <summary>
        /// Right-aligned column with EditType Number and NumberDecimalPlace digits on its ColumnsEx
        /// entry.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            System.Web.UI.WebControls.BoundField tBoundField = new System.Web.UI.WebControls.BoundField();
            tBoundField.DataField = sDataField;
            tBoundField.HeaderText = HeadText;
            tBoundField.ItemStyle.Width = Width;
            tBoundField.HeaderStyle.Width = Width;
            tBoundField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(tBoundField);

            gtGridView_Column tColumn = new gtGridView_Column();
            tColumn.DataField = sDataField;
            tColumn.EditType = TEditType.Number;
            tColumn.ShowHint = true;
            tColumn.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, tColumn);
        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            System.Web.UI.WebControls.BoundField tBoundField = new System.Web.UI.WebControls.BoundField();
            tBoundField.DataField = sDataField;
            tBoundField.HeaderText = HeadText;
            // The width depends on the kind: 125 for DateTime and 72 for any other kind, applied
            // to both cell and header.
            tBoundField.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            tBoundField.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            grdContentGrid.Columns.Add(tBoundField);

            gtGridView_Column tColumn = new gtGridView_Column();
            tColumn.DataField = sDataField;
            tColumn.EditType = TEditType.DateTime;
            tColumn.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, tColumn);
        }


        #endregion
    }
}

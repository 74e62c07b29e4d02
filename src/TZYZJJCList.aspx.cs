/*
 * Shows a grid for one JGBID with one row per CPTX and one numeric column per YZ entry, pivoted
 * from the XLXSJGBYZZC value rows. Page_Load wires the page into SingleGridBase, picks a JGBID
 * and, when one is known, runs Master_OnStandardQuery. Every query, every page change and every
 * refresh after a delete goes through GetSQL. GetSQL first calls InitGridView, which reloads the
 * YZ entries into dsTJYSA, adds the grid columns and refills the hidden fields txtTJYZList and
 * txtFirstYZID, so anything that reads those fields must run after it. A row opens
 * TZYZJJCInfo.aspx with its keys and the YZ list.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data.SQLManager;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Compile;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Authorization;
using BraraRia.N_MISPRO.TableCache;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJCList : SingleGridBase
    {
        public MasterSingleGrid Master
        {
            get
            {
                return this.Page.Master as MasterSingleGrid;
            }
        }
        protected Table CustomButton;
        protected gtGridView ContentGrid;

        /// <summary>
        /// The entity's QuerySelSql, DeleteSql and Param are overwritten on each request by GetSQL
        /// and BeforeDelete, before the base class runs them.
        /// </summary>
        private ProductFeatureAdjustment entity = new ProductFeatureAdjustment();
        private ProductFeatureAdjustmentQuery qryEntity = new ProductFeatureAdjustmentQuery();

        protected global::System.Web.UI.WebControls.HiddenField txtFirstYZID;
        protected global::System.Web.UI.WebControls.HiddenField txtTJYZList;
        protected global::System.Web.UI.WebControls.HiddenField txtTJYZValue;
        /// <summary>
        /// Holds no table until InitGridView replaces it with the loaded YZ rows, whose column 0 is
        /// XLXSTZYZ_YZID. GetSQL indexes Tables[0], so InitGridView must run before that.
        /// </summary>
        private DataSet dsTJYSA = new DataSet();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.UMID = 100860166;
            UMName = "按产品特性调表价";

            CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = qryEntity;
            sURLTarget = "TZYZJJCInfo.aspx";
            sQueryURLTarget = "TZYZJJCQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // The row keys are JGBID, CPTX and minYZID, the lowest YZID present for that CPTX. The
            // row links and OpenInfo read all three back.
            DataKeyNames = new string[] { 
                    "XLXSJGBYZZC_JGBID"
                    , "XLXSJGBYZZC_CPTX"
                    , "minYZID"
            };
            // The JGBID column is hidden because every row carries the same queried JGBID.
            ContentGrid.FindColumnByFieldName("XLXSJGBYZZC_JGBID").Visible = false;
            // Runs on first load only. A JGBID from the URL wins; otherwise GetDefaultJGBID
            // supplies one, or an empty string when none exists. The value must be set before the
            // query below reads it.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }
            //显示内容进行的删除操作
            CanDeleteCheckedRows = true;

            base.InitPage();
            InitControl();

            // The query runs at once when a JGBID came in the URL or IsDefaultExecute is set.
            // Otherwise New and Copy only show an alert until a query has been run.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                { 
                    if (IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        /// <summary>
        /// 标准查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL must run first, because besides building the pivot SQL it rebuilds the YZ
            // columns and the hidden fields that are read further down.
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(ContentGrid, tSession);

            // An empty JGBID means GetSQL filtered with 1<>1, so the grid is empty and New and
            // Copy stay blocked. Otherwise those buttons open the card form in INSERT or COPY
            // mode.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }
            // The parameters for the new-record form are built after GetSQL, so TJYZList and
            // FirstYZID reflect the YZ entries that were just loaded.
            TPageParams pageParams = new TPageParams();

            pageParams.AddString("XLXSJGBYZZC_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());

            SetNewFormParam(pageParams);
        }
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Replaces the delete SQL so that it removes the value rows for the selected JGBID and
            // CPTX, restricted by a YZID condition built from txtTJYZList. The key values come
            // from the selected row's data keys.
            string YZList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID and XLXSJGBYZZC_CPTX =:XLXSJGBYZZC_CPTX "
                +" and " +CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID",YZList);
            entity.Param.Add("XLXSJGBYZZC_JGBID", ContentGrid.SelectedDataKey["XLXSJGBYZZC_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZC_CPTX", ContentGrid.SelectedDataKey["XLXSJGBYZZC_CPTX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is re-queried and rebound only after the base class reports the delete as
            // done. Clearing the selection stops a stale index from pointing at a removed row.
            if (base.Master_AfterDeleteAction(sender, e))
            {
                entity.EntityTable.QuerySelSql = GetSQL();
                entity.GridDataBind(ContentGrid, tSession);

                //当前行索引
                ContentGrid.SelectedIndex = -1;
                return true;
            }
            return false;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // GetSQL runs again before paging, so the query text and the YZ columns are rebuilt
            // for the page about to be shown. The selection is cleared because row indexes restart
            // on the new page.
            entity.EntityTable.QuerySelSql = GetSQL();
            //当前行索引
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's link carries that row's own keys, with minYZID sent as
                // XLXSJGBYZZC_YZID, plus the current YZ list. This matches what OpenInfo sends.
                LinkPageParam.AddString("XLXSJGBYZZC_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZC_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZC_CPTX", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZC_CPTX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZC_YZID", ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        private void InitControl()
        { }
        /// <summary>
        /// Returns true only when TJYZID holds exactly one non-empty value with no comma and SQDH
        /// is empty. For example, TJYZID "A" gives true, while "A,B" or an empty value gives false.
        /// When true, WHR and WHSJ are selected, grouped on and shown as columns.
        /// </summary>
        private bool XSWHR()
        {
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",")
                && string.IsNullOrEmpty(PageParam.GetRTrimString("SQDH")))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Converts the UMID with CMISproConvert.StrToInt, then returns true only when that module
        /// is active and the session user has the Open right on it.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight MRights = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return (DSActiveModule.IsActiveModule(iUMID) && MRights.Open);
        }

        private string GetSQL()
        {
            // InitGridView must run before the loops below, because they iterate over dsTJYSA,
            // which InitGridView fills.
            InitEntityByCondition();
            InitGridView();

            // This is read after InitGridView, so the YZID filter uses the list that was just
            // loaded.
            string strYZIDWhere = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            StringBuilder SQL = new StringBuilder();
            // At the outer level, the bound JGBID is echoed as a column so every row carries its
            // key. When XSWHR is false, WHR and WHSJ are blank literals, which keeps the set of
            // columns the same.
            SQL.AppendLine( @"select :pJGBID as XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX ");
            SQL.AppendLine(@" ,minYZID");
            if (XSWHR())
            {
                SQL.AppendLine(@" , WHR, WHSJ ");
            }
            else
            {
                SQL.AppendLine(@" ,' ' as WHR, ' ' as WHSJ "); 
            }
            // Adds one TZYZ_<YZID> column per loaded YZ entry. With no entries, only the key and
            // WHR/WHSJ columns remain.
            for (int i = 0; i < dsTJYSA.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(string.Format(",TZYZ_{0}", dsTJYSA.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from ");
            SQL.AppendLine(" ( ");
            // The middle level groups by CPTX, and also by WHR and WHSJ when XSWHR is true. It
            // keeps the lowest YZID and pivots each value with SUM over CASE. For example, inner
            // rows (P,01,3) and (P,02,5) with entries 01 and 02 give one row P with minYZID 01,
            // TZYZ_01 3 and TZYZ_02 5, and an entry with no row for P gives 0.
            SQL.AppendLine(@" select XLXSJGBYZZC_CPTX,min(XLXSJGBYZZC_YZID) as minYZID ");
            if (XSWHR())
            {
                SQL.AppendLine(@" ,WHR,WHSJ ");
            }

            for (int i = 0; i < dsTJYSA.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(string.Format(",sum(CASE XLXSJGBYZZC_YZID WHEN '{0}' THEN XLXSJGBYZZC_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYSA.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from ");
            SQL.AppendLine(" (");
            // DISTINCT at the inner level drops identical value rows before they are summed, so a
            // duplicated row is counted only once.
            SQL.AppendLine(@"   select distinct XLXSJGBYZZC_CPTX,XLXSJGBYZZC_YZID,XLXSJGBYZZC_YZZ");
            if (XSWHR())
            {
                SQL.AppendLine(@" ,XLXSJGBYZZC_WHR as WHR,XLXSJGBYZZC_WHSJ as WHSJ ");
            }
            SQL.AppendLine(@"    from XLXSJGBYZZC YZZ1");
            // Without a JGBID, the always-false 1<>1 returns no rows at all, instead of the rows
            // of every JGBID.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                SQL.AppendLine(" where 1<>1 ");
            }
            else
            {
                SQL.AppendLine(@" where YZZ1.XLXSJGBYZZC_JGBID = :pJGBID ");
            }

            // The CPTX filter and its pCPTX parameter are added only when the query form has a
            // CPTX value.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPTX").Value.Trim()))
            {
                SQL.AppendLine( " and YZZ1.XLXSJGBYZZC_CPTX = :pCPTX ");
                entity.Param.Add("pCPTX", CurQueryEntity.FieldByName("CPTX").Value.Trim());
            }
            if (!string.IsNullOrEmpty(strYZIDWhere))
            {
                SQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZC_YZID", strYZIDWhere));
            }
            
            SQL.AppendLine("   ) tmp");
            SQL.AppendLine(" group by XLXSJGBYZZC_CPTX ");
            if (XSWHR())
            {
                SQL.AppendLine(@" , WHR, WHSJ ");
            }
            SQL.AppendLine(" ) a ");
            SQL.AppendLine(" where 1=1 "); 
            SQL.AppendLine( " order by XLXSJGBYZZC_CPTX ");

            // pJGBID is bound in every case, because the outer select references it even when the
            // inner filter is 1<>1.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return SQL.ToString();
        }
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder aTSQL = new SqlBuilder(db);
            aTSQL.Clear();
            // Loads the XLXSTZYZ entries of the queried JGBID that have MXBH 'JZJ' and TJYS 'C',
            // narrowed by the TJYZID page parameter when it is given. Their order fixes the column
            // order and decides which YZID goes into txtFirstYZID.
            aTSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            aTSQL.Add("  from XLXSTZYZ");
            aTSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='C' ");
            aTSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                aTSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            aTSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            aTSQL.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet YZIDDS = db.OpenDataSet(aTSQL);
            dsTJYSA = YZIDDS;
            // The list is rebuilt from scratch on every call. txtFirstYZID is set only when at
            // least one entry exists, so with none it keeps its earlier value.
            txtTJYZList.Value = "";
            string strYZMC;
            int iFormat;
            for (int i = 0; i < YZIDDS.Tables[0].Rows.Count; i++)
            {
                if (i == 0) txtFirstYZID.Value = YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                strYZMC = "";
                // JJFS 'JJ' gives 5 decimals and a (元) header suffix, 'JD' or 'KD' gives 2
                // decimals and (%), and any other value gives 2 decimals with no suffix.
                iFormat = 2;
                if (YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    iFormat = 5;
                    strYZMC = "(元)";
                }
                else if (YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD")
                        || YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    strYZMC = "(%)";
                }
                AddColumn("TZYZ_" + YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + strYZMC, iFormat, 80);

                // Builds the list as "YZID|header,YZID|header". For example, 01 named X with JJFS
                // JJ and 02 named Y with KD give "01|X(元),02|Y(%)" once the trailing comma is
                // trimmed.
                txtTJYZList.Value = txtTJYZList.Value + YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|"
                                                      + YZIDDS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + strYZMC + ",";
            }
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(new char[] { ',' });

            // These columns are added only when XSWHR is true, matching the WHR and WHSJ columns
            // that GetSQL selects in that case.
            if (XSWHR())
            {
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
            }
        }

        /// <summary>
        /// Returns the lowest JGBID in XLXSJGB with MXBH 'JZJ' and TJYS 'C', or an empty string
        /// when there is none. An empty result leaves the grid empty and New and Copy blocked.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder aTSQL = new SqlBuilder(db);
            aTSQL.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='C' order by XLXSJGB_JGBID");
            DataSet XLXSTZYZDS = db.OpenDataSet(aTSQL);
            if (XLXSTZYZDS.Tables[0].Rows.Count > 0)
            {
                return XLXSTZYZDS.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }
        /// <summary>
        /// Looks up XLXSTZYZ_YZMC by MXBH and YZID. It returns the first matching row's value, or
        /// an empty string when nothing matches.
        /// </summary>
        public static string GetTJYZMC(string sTJYZID, string sMXBH)
        {
            string strMC = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder aTSQL = new SqlBuilder(db);
            aTSQL.Clear();
            aTSQL.Add(" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = :pMXBH and XLXSTZYZ_YZID = :pYZID ");
            aTSQL.ParamByName("pMXBH").Value = sMXBH;
            aTSQL.ParamByName("pYZID").Value = sTJYZID;
            DataSet XLXSTZYZDS = db.OpenDataSet(aTSQL);
            if (XLXSTZYZDS.Tables[0].Rows.Count > 0)
            {
                strMC = XLXSTZYZDS.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }
            return strMC;
        }

        /// <summary>
        /// Needs a selected row. It reads that row's three data keys, sends minYZID as
        /// XLXSJGBYZZC_YZID and opens TZYZJJCInfo.aspx as a dialog with the given call action.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "TZYZJJCInfo.aspx";
            pageParams.AddString("XLXSJGBYZZC_JGBID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZC_JGBID"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZC_CPTX", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZC_CPTX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZC_YZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.CallAction = tpCallAction;
            OpenDialog(pageParams);
        }
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            OpenInfo(TPageCallAction.View);
        }
        /// <summary>
        /// Every overload appends a BoundField to Columns and inserts matching editor metadata at
        /// the front of ColumnsEx. This overload always sets the CheckBox edit type.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.CheckBox;
            ContentGrid.ColumnsEx.Insert(0, gc);
        }
        /// <summary>
        /// Adds a text column with hints, used here for WHR.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.Text;
            gc.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, gc);
        }
        /// <summary>
        /// Numeric YZ columns are right-aligned and show NumberDecimalPlace decimals, which
        /// InitGridView sets to 5 or 2.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.Number;
            gc.ShowHint = true;
            gc.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, gc);
        }
        /// <summary>
        /// The width is 125 for the DateTime kind and 72 for any other kind.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            bfield.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.DateTime;
            gc.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, gc);
        }
    }
}

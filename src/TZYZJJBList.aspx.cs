/*
 * Lists price-adjustment factor values grouped by core cross-section range (XLXSJGBYZZB_ZXJMS to
 * XLXSJGBYZZB_ZXJMZ) for one adjustment table, with one grid column per factor. Each query calls
 * GetSQL, which first runs InitGridView: it loads the factor rows into dsTJYSA, adds a numeric
 * column per factor and fills the hidden fields. GetSQL then pivots XLXSJGBYZZB rows into
 * TZYZ_<id> columns that match those grid columns. Row links, double-click and the new/copy form
 * all receive the same keys and factor list. Deleting a row removes every factor value for that
 * range.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJBList : SingleGridBase
    {
        /// <summary>
        /// Server controls bound from the page markup; the hidden fields carry the factor layout to
        /// the client and to linked pages.
        /// </summary>
        protected Table CustomButton;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Set in InitGridView to the ID of the first factor row; it is not cleared when no factor
        /// rows come back.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated "ID|name(unit)" entries rebuilt by InitGridView on every query; GetSQL
        /// reads it back for the YZID filter.
        /// </summary>
        protected HiddenField txtTJYZList;
        protected HiddenField txtTJYZValue;

        /// <summary>
        /// Shared by the base grid logic: GetSQL and BeforeDelete write SQL and parameters into
        /// entity, and the query fields are read from qryEntity.
        /// </summary>
        CoreSectionPriceAdjustmentTable entity = new CoreSectionPriceAdjustmentTable();
        CoreSectionPriceAdjustmentQuery qryEntity = new CoreSectionPriceAdjustmentQuery();
        /// <summary>
        /// Starts with no tables; GetSQL indexes Tables[0], so it is only usable after InitGridView
        /// has replaced it.
        /// </summary>
        DataSet dsTJYSA = new DataSet();

        /// <summary>
        /// Gives the base master page its concrete type so the standard New and Copy buttons can be
        /// reached.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module number and caption passed to the base page; the caption reads "adjust list
            // price by main-core cross-section range".
            this.UMID = 100860165;     //模块编号
            UMName = "按主芯截面范围调表价";

            this.CurMaster = this.Master;

            this.ModuleGV = this.ContentGrid;

            this.CurEntity = entity;
            this.CurQueryEntity = qryEntity;

            this.sURLTarget = "TZYZJJBInfo.aspx";
            this.sQueryURLTarget = "TZYZJJBQuery.aspx";
            this.PageHeight = 600;      //设置详细窗口的高度
            this.PageWidth = 750;       //设置详细窗口的宽度

            // minYZID is a key so row links and the detail dialog can pass one concrete factor ID
            // for each range row.
            this.DataKeyNames = new string[] { "XLXSJGBYZZB_JGBID", "XLXSJGBYZZB_ZXJMS", "XLXSJGBYZZB_ZXJMZ", "minYZID" };

            // JGBID is the same :pJGBID constant on every row, so the column is hidden while the
            // value stays available as a data key.
            ContentGrid.FindColumnByFieldName("XLXSJGBYZZB_JGBID").Visible = false;

            if (!IsPostBack)
            {
                // On first load the table ID comes from the JGBID page parameter, or else from the
                // lowest matching table ID; it must be set before the first query because GetSQL
                // reads it.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();  //默认加载第一个调价表
            }

            //允许批量删除
            this.CanDeleteCheckedRows = true;

            this.InitPage();

            InitControl();

            if (!IsPostBack)
            {
                // Runs the query at once when a table was passed in. Otherwise it runs only if
                // IsDefaultExecute is set, and until then New and Copy only show an alert.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    this.Master_OnStandardQuery(null, null);
                else
                {
                    if (IsDefaultExecute)
                        this.Master_OnStandardQuery(null, null);
                    else
                    {
                        // Alert text: "please query an adjustment table first".
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL must run before the base query so the query uses the rebuilt SQL, parameters
            // and dynamic columns.
            entity.EntityTable.QuerySelSql = this.GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(this.ContentGrid, tSession);

            // Without a table ID, New and Copy would open a form with nothing to attach to, so
            // they are blocked with the alert.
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

            // The new/copy form gets the table ID, the factor list and the first factor ID, all
            // refreshed by GetSQL earlier in this call.
            TPageParams tpParam = new TPageParams();
            tpParam.AddString("XLXSJGBYZZB_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            tpParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            tpParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(tpParam);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The factor list is rebuilt from the database for the selected row's table rather
            // than read from the hidden field. The delete is therefore limited to the factors
            // currently configured, or the TJYZID parameter if given.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(
                GetTJYZList(ContentGrid.SelectedDataKey["XLXSJGBYZZB_JGBID"].ToString().Trim()));

            // One grid row stands for all factor rows of one range, so this deletes every
            // XLXSJGBYZZB row matching the table, both range bounds and any of the listed factor
            // IDs.
            entity.EntityTable.DeleteSql = @" delete from XLXSJGBYZZB" +
                                           @" where XLXSJGBYZZB_JGBID=:XLXSJGBYZZB_JGBID" +
                                           @" and XLXSJGBYZZB_ZXJMS =:XLXSJGBYZZB_ZXJMS" +
                                           @" and XLXSJGBYZZB_ZXJMZ =:XLXSJGBYZZB_ZXJMZ" +
                                           @"  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZB_YZID", sYZIDList);

            entity.Param.Add("XLXSJGBYZZB_JGBID",
                (ContentGrid.SelectedDataKey["XLXSJGBYZZB_JGBID"].ToString().Trim()));

            entity.Param.Add("XLXSJGBYZZB_ZXJMS",
              (ContentGrid.SelectedDataKey["XLXSJGBYZZB_ZXJMS"].ToString().Trim()));

            entity.Param.Add("XLXSJGBYZZB_ZXJMZ",
                (ContentGrid.SelectedDataKey["XLXSJGBYZZB_ZXJMZ"].ToString().Trim()));

            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is rebound only after the base delete succeeds. Clearing the selection
            // avoids pointing at a shifted or removed row index.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;

            entity.EntityTable.QuerySelSql = this.GetSQL();
            entity.GridDataBind(this.ContentGrid, tSession);

            ContentGrid.SelectedIndex = -1;

            return true;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL and dynamic columns are rebuilt before the base paging handler rebinds, and
            // the selection is cleared because indices refer to the old page.
            entity.EntityTable.QuerySelSql = this.GetSQL();

            ContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Every data row's link carries the same keys as OpenInfo, with minYZID sent as
                // XLXSJGBYZZB_YZID.
                LinkPageParam.AddString("XLXSJGBYZZB_JGBID",
                    ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZB_JGBID"].ToString().Trim());

                LinkPageParam.AddString("XLXSJGBYZZB_ZXJMS",
                    ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZB_ZXJMS"].ToString().Trim());

                LinkPageParam.AddString("XLXSJGBYZZB_ZXJMZ",
                    ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZB_ZXJMZ"].ToString().Trim());

                LinkPageParam.AddString("XLXSJGBYZZB_YZID",
                    ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());

                LinkPageParam.AddString("TJYZList",
                    txtTJYZList.Value.Trim());

            }
            base.moduleGV_RowDataBound(sender, e);
        }

        private void InitControl()
        {

        }

        /// <summary>
        /// True only for a single TJYZID (non-empty, no comma) and an empty SQDH. In that case
        /// maintainer and maintenance time are selected, grouped on and shown.
        /// </summary>
        private Boolean XSWHR()
        {
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",") && string.IsNullOrEmpty(PageParam.GetRTrimString("SQDH")))
                return true;

            return false;
        }

        /// <summary>
        /// Grants access only if the module number is active and the current user's right for it
        /// has Open set; a non-numeric string goes through StrToInt.
        /// </summary>
        private Boolean CheckModule(string sUMID)
        {
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight iRight = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && iRight.Open;
        }

        /// <summary>
        /// Builds a three-level query. The inner DISTINCT picks factor rows for the table and
        /// filters. The middle level groups by range and turns each factor into a sum(CASE) column.
        /// The outer level adds the table ID as a constant.
        /// </summary>
        private String GetSQL()
        {
            // InitGridView must run before the loops below, since it fills dsTJYSA and
            // txtTJYZList.
            InitEntityByCondition();

            InitGridView();

            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendLine(@"select :pJGBID as XLXSJGBYZZB_JGBID,XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ ");

            sbSql.AppendLine(@" ,minYZID");

            // Without a single maintainer context, blank WHR/WHSJ columns are still returned so
            // the result shape stays fixed.
            if (XSWHR())
            {
                sbSql.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
                sbSql.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }

            for (int j = 0; j < dsTJYSA.Tables[0].Rows.Count; j++)
            {
                sbSql.AppendLine(string.Format(@",TZYZ_{0}", dsTJYSA.Tables[0].Rows[j][0].ToString().Trim()));
            }

            sbSql.AppendLine(" from ");
            sbSql.AppendLine(" ( ");
            sbSql.AppendLine(" select XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ,min(XLXSJGBYZZB_YZID) as minYZID ");

            if (XSWHR())
            {
                sbSql.AppendLine(" ,WHR,WHSJ ");
            }

            for (int j = 0; j < dsTJYSA.Tables[0].Rows.Count; j++)
            {
                // For factor ID F1 this gives TZYZ_F1 = sum of XLXSJGBYZZB_YZZ over rows with YZID
                // 'F1', 0 otherwise. It yields one value per range, matching the grid column added
                // in InitGridView.
                sbSql.AppendLine(string.Format(@",sum(CASE XLXSJGBYZZB_YZID WHEN '{0}' THEN XLXSJGBYZZB_YZZ ELSE 0 END) as TZYZ_{0}",
                    dsTJYSA.Tables[0].Rows[j][0].ToString().Trim()));
            }

            sbSql.AppendLine(" from ");
            sbSql.AppendLine(" (");
            sbSql.AppendLine(@"   select distinct XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ,XLXSJGBYZZB_YZID,XLXSJGBYZZB_YZZ");

            if (XSWHR())
            {
                sbSql.AppendLine(@" ,XLXSJGBYZZB_WHR as WHR,XLXSJGBYZZB_WHSJ as WHSJ ");
            }

            sbSql.AppendLine(@"    from XLXSJGBYZZB YZZ1");

            // With no table ID, 1<>1 returns no rows instead of every table's rows.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sbSql.AppendLine(" where 1<>1 ");
            }
            else
            {
                sbSql.AppendLine(@" where YZZ1.XLXSJGBYZZB_JGBID = :pJGBID ");

            }

            // Each range bound applies only when it is neither "0" nor empty. The DY fields add a
            // >= bound and the XY fields a <= bound on their column.
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" &&
                CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
            {
                sbSql.AppendLine(@" and YZZ1.XLXSJGBYZZB_ZXJMS >= :pZXJMSDY ");
                entity.Param.Add("pZXJMSDY", (CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim()));
            }
            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" &&
                CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                sbSql.AppendLine(" and YZZ1.XLXSJGBYZZB_ZXJMS <= :pZXJMSXY ");
                entity.Param.Add("pZXJMSXY", (CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim()));
            }
            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" &&
                CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                sbSql.AppendLine(" and YZZ1.XLXSJGBYZZB_ZXJMZ >= :pZXJMZDY ");
                entity.Param.Add("pZXJMZDY", (CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim()));
            }
            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" &&
                CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                sbSql.AppendLine(" and YZZ1.XLXSJGBYZZB_ZXJMZ <= :pZXJMZXY ");
                entity.Param.Add("pZXJMZXY", (CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim()));
            }

            // Limits rows to the factors shown in the grid; an empty list leaves the factor ID
            // unfiltered.
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sbSql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZB_YZID", sYZIDList));
            }

            sbSql.AppendLine("   ) tmp");
            sbSql.AppendLine(" group by XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ ");

            // WHR and WHSJ must also be grouped here because the middle select returns them
            // outside any aggregate.
            if (XSWHR())
            {
                sbSql.AppendLine(" , WHR, WHSJ ");
            }

            sbSql.AppendLine(" ) a ");
            sbSql.AppendLine(" where 1=1 ");
            sbSql.AppendLine(" order by XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ ");

            // pJGBID is always added, even when the 1<>1 branch does not reference it in the WHERE
            // clause.
            entity.Param.Add("pJGBID", (CurQueryEntity.FieldByName("JGBID").Value.Trim()));

            return sbSql.ToString();
        }

        /// <summary>
        /// Returns the factors of table sJGBID with fixed model 'JZJ' and type 'B', ordered by ID
        /// then XLXSTZYZ_XSXH. A TJYZID page parameter, possibly comma-separated, narrows the set.
        /// </summary>
        private DataSet OpenTJYZDataSet(string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();

            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='B' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID" );
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");

            sql.ParamByName("pJGBID").Value = sJGBID;

            return db.OpenDataSet(sql);
        }

        /// <summary>
        /// Produces the same "ID|name(unit)" text as InitGridView. For example, ID F1, name N and
        /// method JJ give "F1|N(元)", and a second row with KD is appended as ",F2|M(%)".
        /// </summary>
        private string GetTJYZList(string sJGBID)
        {
            DataSet tmpDs = OpenTJYZDataSet(sJGBID);
            StringBuilder sbList = new StringBuilder();
            foreach (DataRow row in tmpDs.Tables[0].Rows)
            {
                string sJJFS = row["XLXSTZYZ_JJFS"].ToString().Trim();
                string sUnit = sJJFS.Equals("JJ") ? "(元)" : ((sJJFS.Equals("JD") || sJJFS.Equals("KD")) ? "(%)" : "");
                if (sbList.Length > 0)
                    sbList.Append(",");
                sbList.Append(row["XLXSTZYZ_YZID"].ToString().Trim()).Append("|")
                      .Append(row["XLXSTZYZ_YZMC"].ToString().Trim()).Append(sUnit);
            }
            return sbList.ToString();
        }

        /// <summary>
        /// Runs on every query because grid columns are added dynamically and must match the pivot
        /// columns GetSQL generates.
        /// </summary>
        private void InitGridView()
        {
            DataSet tmpDs = OpenTJYZDataSet(CurQueryEntity.FieldByName("JGBID").Value.Trim());
            dsTJYSA = tmpDs;
            txtTJYZList.Value = "";
            for (int j = 0; j < tmpDs.Tables[0].Rows.Count; j++)
            {
                if (j == 0)
                    txtFirstYZID.Value = tmpDs.Tables[0].Rows[j]["XLXSTZYZ_YZID"].ToString().Trim();

                string sUnit = "";
                // JJ factors show five decimals with a "(元)" suffix. JD and KD factors show two
                // decimals with "(%)", and any other method shows two decimals with no suffix.
                int iNDP = 2;
                if (tmpDs.Tables[0].Rows[j]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    iNDP = 5;
                    sUnit = "(元)";
                }
                else if (tmpDs.Tables[0].Rows[j]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") ||
                         tmpDs.Tables[0].Rows[j]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    sUnit = "(%)";
                }
                // The data field TZYZ_<id> must equal the alias built in GetSQL, or the column
                // binds to nothing.
                AddColumn("TZYZ_" + tmpDs.Tables[0].Rows[j]["XLXSTZYZ_YZID"].ToString().Trim(),
                    tmpDs.Tables[0].Rows[j]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit,
                    iNDP, 80);

                txtTJYZList.Value += tmpDs.Tables[0].Rows[j]["XLXSTZYZ_YZID"].ToString().Trim() + "|" +
                                      tmpDs.Tables[0].Rows[j]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit + ",";
            }
            // Entries are appended with a trailing comma, so the last one is stripped; zero
            // factors leave an empty string.
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');

            if (XSWHR())
            {
                // Headers read "maintainer" and "maintenance time"; they are added only when
                // GetSQL also selects WHR and WHSJ.
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
            }
        }

        /// <summary>
        /// Picks the lowest table ID with the same model and type filter as OpenTJYZDataSet, or ""
        /// when none exist.
        /// </summary>
        private String GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Add(@"SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='B' order by XLXSJGB_JGBID");
            DataSet myDs = db.OpenDataSet(sql);
            if (myDs.Tables[0].Rows.Count > 0)
            {
                return myDs.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// Looks up a factor name by model and factor ID, returning the first match or "" when none
        /// is found.
        /// </summary>
        public static string GetTJYZMC(string sTJYZID, string sMXBH)
        {
            string sYZMC = "";

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            SQL.Add(" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = :pMXBH and XLXSTZYZ_YZID = :pYZID ");
            SQL.ParamByName("pMXBH").Value = sMXBH;
            SQL.ParamByName("pYZID").Value = sTJYZID;
            DataSet tmpDs = DB.OpenDataSet(SQL);
            if (tmpDs.Tables[0].Rows.Count > 0)
            {
                sYZMC = tmpDs.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }
            return sYZMC;
        }

        #region 双击进入信息窗口

        /// <summary>
        /// Reads keys from the selected row, so a row must be selected. Like the row links, it
        /// sends minYZID as the factor ID along with the current factor list.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            TPageParams tpParams = new TPageParams();
            tpParams.UrlPath = "TZYZJJBInfo.aspx";
            tpParams.AddString("XLXSJGBYZZB_JGBID",
                ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZB_JGBID"].ToString().Trim());
            tpParams.AddString("XLXSJGBYZZB_ZXJMS",
                ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZB_ZXJMS"].ToString().Trim());
            tpParams.AddString("XLXSJGBYZZB_ZXJMZ",
                ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZB_ZXJMZ"].ToString().Trim());
            tpParams.AddString("XLXSJGBYZZB_YZID",
                ContentGrid.DataKeys[ContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            tpParams.AddString("TJYZList",
                txtTJYZList.Value.Trim());
            tpParams.CallAction = tpCallAction;
            OpenDialog(tpParams);
        }

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // A double-click opens the detail page in query mode.
            OpenInfo(TPageCallAction.Query);
        }

        #endregion

        #region 动态添加Grid字段

        /// <summary>
        /// Adds a display column and its extended column with CheckBox editing. Every AddColumn
        /// overload inserts into ColumnsEx at index 0, so ColumnsEx ends up in reverse order of
        /// Columns.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, Int32 Width, TEditType CheckBox)
        {
            BoundField bdfColumn = new BoundField();   //定义显示列
            bdfColumn.DataField = sDataField;
            bdfColumn.HeaderText = HeadText;

            //设置列宽度
            bdfColumn.ItemStyle.Width = Width;
            bdfColumn.HeaderStyle.Width = Width;

            ContentGrid.Columns.Add(bdfColumn);

            gtGridView_Column MyColumn = new gtGridView_Column();

            MyColumn.DataField = sDataField;
            MyColumn.EditType = TEditType.CheckBox;
            ContentGrid.ColumnsEx.Insert(0, MyColumn);
        }

        /// <summary>
        /// Text column with hints shown, used for the maintainer.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, Int32 Width)
        {
            BoundField bdfColumn = new BoundField();   //定义显示列
            bdfColumn.DataField = sDataField;
            bdfColumn.HeaderText = HeadText;

            //设置列宽度
            bdfColumn.ItemStyle.Width = Width;
            bdfColumn.HeaderStyle.Width = Width;

            ContentGrid.Columns.Add(bdfColumn);

            gtGridView_Column MyColumn = new gtGridView_Column();

            MyColumn.DataField = sDataField;
            MyColumn.EditType = TEditType.Text;
            MyColumn.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, MyColumn);
        }

        /// <summary>
        /// Right-aligned numeric column with the given decimal places, used for each factor value.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, Int32 NumberDecimalPlace, Int32 Width)
        {
            BoundField bdfColumn = new BoundField();   //定义显示列
            bdfColumn.DataField = sDataField;
            bdfColumn.HeaderText = HeadText;

            //设置列宽度
            bdfColumn.ItemStyle.Width = Width;
            bdfColumn.HeaderStyle.Width = Width;

            bdfColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Right;

            ContentGrid.Columns.Add(bdfColumn);

            gtGridView_Column MyColumn = new gtGridView_Column();

            MyColumn.DataField = sDataField;
            MyColumn.EditType = TEditType.Number;
            MyColumn.ShowHint = true;
            MyColumn.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, MyColumn);
        }
        /// <summary>
        /// DateTime columns are 125 wide and other date kinds 72, for both header and item.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bdfColumn = new BoundField();   //定义显示列
            bdfColumn.DataField = sDataField;
            bdfColumn.HeaderText = HeadText;

            //设置列宽度
            bdfColumn.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            bdfColumn.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);

            ContentGrid.Columns.Add(bdfColumn);

            gtGridView_Column MyColumn = new gtGridView_Column();

            MyColumn.DataField = sDataField;
            MyColumn.EditType = TEditType.DateTime;
            MyColumn.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, MyColumn);
        }
        #endregion
    }
}

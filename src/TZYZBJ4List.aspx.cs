/*
 * Lists the adjustment-factor values for one price table (JGBID), one grid row per XLXHID with a
 * pivoted numeric column for each factor. InitGridView loads the factor definitions into dsTJYS1,
 * appends one grid column per factor and fills the hidden fields TjYzListField and txtFirstYZID.
 * GetSQL reads that state to build the pivot query and its bound parameters. Query, post-delete
 * refresh and paging all rebuild the SQL before binding. When a CLYLZDDH number is set, models
 * from XLXSBJYLZDMX that have no stored factor value are unioned in, and copy, edit, delete and
 * view are disabled. Row links, new-form parameters and the detail dialog all send the same keys
 * and factor list to TZYZBJ4Info.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

//引用库文件
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Text;
using System.Data.SqlClient;
using BraraRia.N_MISPRO.Resources;
using System.Data.OleDb;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid list page whose query text is generated at run time, because the set of grid
    /// columns depends on the factors defined for the selected price table.
    /// </summary>
    public class TZYZBJ4List : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds the first factor ID returned by InitGridView; GetSQL uses it as the YZID for
        /// unioned models that have no stored row, and it is passed on to the detail page.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds the factor list as "YZID|name(sign)" entries joined by commas, rebuilt by every
        /// InitGridView call; TZYZBJAInfo.GetYZIDList turns it into the YZID filter used by the
        /// query, the delete and GetCLFirstYZ.
        /// </summary>
        protected HiddenField TjYzListField;

        private PriceFactorByModelEntity entity = new PriceFactorByModelEntity();
        private MaterialUsageFactorQuery queryentity = new MaterialUsageFactorQuery();
        /// <summary>
        /// Empty until InitGridView runs; GetSQL reads Tables[0] from it, which is why GetSQL calls
        /// InitGridView before it builds any factor column.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();
        #region 页面级操作
        /// <summary>
        /// The page settings below must be assigned before InitPage, and on first load the JGBID
        /// and CLYLZDDH query fields are filled before InitPage as well.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //====需要写的
            UMID = 100860028; //必须写
            UMName = "按型号调报价"; //必须写 功能菜单名称
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJ4Info.aspx"; //详细页面文件名
            sQueryURLTarget = "TZYZBJ4Query.aspx"; //查询页面文件名
            PageHeight = 600;// 必须写
            PageWidth = 750; // 必须写
            #region 设定查询结果GRID的键值
            // minYZID is the smallest factor ID stored for the row's model; it is the YZID handed
            // to the detail page when a row is opened.
            string[] strKey = new string[] { "XLXSBJDYZZ4_JGBID", "minYZID", "XLXSBJDYZZ4_XLXHID" };
            DataKeyNames = strKey;
            #endregion
            // Hidden because every row shows the same queried JGBID.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ4_JGBID").Visible = false;


            if (!Page.IsPostBack)
            {

                // A JGBID from the URL wins; otherwise the lowest matching price table ID is used,
                // or "" when none exists.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                { CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID"); }
                else
                { CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID(); }

                // The SQDH URL parameter is stored as the CLYLZDDH query field, which switches
                // GetSQL and InitControl into requisition mode.
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                { CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim(); }
            }

            InitPage();
            if (!Page.IsPostBack)
            {
                // A JGBID passed in the URL always runs the query; otherwise it runs only when
                // IsDefaultExecute is set, and New and Copy just show an alert until a query has
                // run.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else
                {
                    if (IsDefaultExecute)
                    {
                        Master_OnStandardQuery(null, null);
                    }
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                        
                    }
                }
            }
        }
        /// <summary>
        /// QuerySelSql must be set before the base query runs so that the base class executes the
        /// generated pivot SQL; GetSQL also fills TjYzListField and txtFirstYZID, which the
        /// parameters built below read.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);

            // Without a JGBID the query returns no rows (GetSQL adds "1<>1"), so New and Copy only
            // alert instead of opening the card form.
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
            InitControl();

            // Parameters for the new/copy form: the price table, the current factor list, the
            // first factor, and the XLXHID from the URL when one was given.
            TPageParams tp = new TPageParams();
            tp.AddString("XLXSBJDYZZ4_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            tp.AddString("TJYZList", TjYzListField.Value.Trim());
            tp.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
            {
                tp.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            }
            SetNewFormParam(tp);
        }

        /// <summary>
        /// Deletes the whole grid row: every stored value of the selected model in this price table
        /// whose YZID is among the currently listed factors, not a single factor value.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string sejSQL = TZYZBJAInfo.GetYZIDList(TjYzListField.Value.Trim());
            entity.EntityTable.DeleteSql =
                " delete from XLXSBJDYZZ4 where XLXSBJDYZZ4_JGBID =:XLXSBJDYZZ4_JGBID and XLXSBJDYZZ4_XLXHID=:XLXSBJDYZZ4_XLXHID and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ4_YZID", sejSQL);
            entity.Param.Add("XLXSBJDYZZ4_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ4_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ4_XLXHID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ4_XLXHID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// After a successful delete the query is rebuilt and rebound, and the selection is cleared
        /// because the old index may now point at a different row or past the end.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        /// <summary>
        /// Each data row's link carries its JGBID, XLXHID and minYZID keys plus the factor list and
        /// first factor, matching what OpenInfo passes.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                LinkPageParam.AddString("XLXSBJDYZZ4_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ4_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ4_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ4_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ4_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", TjYzListField.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
                
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// The query text is regenerated before the base paging runs so the new page is fetched
        /// with the same filters, and the selection is cleared because row indexes change between
        /// pages.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region 私有过程与函数
        /// <summary>
        /// Builds a two-level query: the inner part groups by XLXHID and turns each factor into a
        /// conditional SUM column, and the outer part filters on those columns. For factors A and
        /// B, a model with stored values A=1.5 and none for B yields TZYZ_A=1.5 and TZYZ_B=0.
        /// </summary>
        private string GetSQL()
        {
            InitEntityByCondition();
            InitGridView();


            string sejSQL = TZYZBJAInfo.GetYZIDList(TjYzListField.Value.Trim());
            StringBuilder strEJSUM = new StringBuilder();

            // JGBID is selected as the bound constant :pJGBID, because the grouping is by XLXHID
            // only and every row belongs to the queried price table.
            strEJSUM.AppendLine("select :pJGBID as XLXSBJDYZZ4_JGBID,XLXSBJDYZZ4_XLXHID as XLXHID, XLXSBJDYZZ4_XLXHID");
            strEJSUM.AppendLine(" ,minYZID");

            // One outer column per factor row, in the order InitGridView loaded them, so the names
            // match the grid columns AddColumn created.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                strEJSUM.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            strEJSUM.AppendLine(" from ");
            strEJSUM.AppendLine(" ( ");
            strEJSUM.AppendLine(" select XLXSBJDYZZ4_XLXHID,min(XLXSBJDYZZ4_YZID) as minYZID ");

            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // A factor with no stored row for the model sums to 0, so zero here means either
                // not set or stored as 0.
                strEJSUM.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ4_YZID WHEN '{0}' THEN XLXSBJDYZZ4_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // Requisition mode: the inner source is a union of the stored values of models listed
            // in the requisition and the requisition models that have no matching stored value, so
            // those models still get a grid row.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                strEJSUM.AppendLine("  from (  ");

                strEJSUM.AppendLine("  select :pJGBID as  XLXSBJDYZZ4_JGBID, XLXSBJDYZZ4_XLXHID,XLXSBJDYZZ4_YZID,XLXSBJDYZZ4_YZZ from XLXSBJDYZZ4 where  XLXSBJDYZZ4_JGBID = :pJGBID ");
                strEJSUM.AppendLine("  and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ4_XLXHID) ");
                
                if (!string.IsNullOrEmpty(sejSQL))
                {
                    strEJSUM.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ4_YZID", sejSQL));
                }


                strEJSUM.AppendLine("  union  ");
                strEJSUM.AppendLine("  select :pJGBID as  XLXSBJDYZZ4_JGBID, XLXSBJYLZDMX_XLXHID as XLXSBJDYZZ4_XLXHID  ");
                // The left join finds no match for such a model, so YZID is null, becomes ' '
                // through isnull, and is replaced by pFirstYZID with a value of 0; grouping then
                // gives it minYZID equal to the first factor.
                strEJSUM.AppendLine("  ,case when isnull(XLXSBJDYZZ4_YZID,' ') = ' ' then  :pFirstYZID else  XLXSBJDYZZ4_YZID end as XLXSBJDYZZ4_YZID, isnull(XLXSBJDYZZ4_YZZ,0) as XLXSBJDYZZ4_YZZ  ");
                strEJSUM.AppendLine("   from XLXSBJYLZDMX   ");
                strEJSUM.AppendLine("   left join XLXSBJDYZZ4   ");
                strEJSUM.AppendLine("  on XLXSBJDYZZ4_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSBJDYZZ4_JGBID = :pJGBID  ");

                if (!string.IsNullOrEmpty(sejSQL))
                {
                    strEJSUM.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ4_YZID", sejSQL));
                }

                // Only unmatched requisition models are kept in this half, so models already
                // returned by the first half are not added twice.
                strEJSUM.AppendLine("  where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJDYZZ4_YZID,' ') = ' '  ");

                strEJSUM.AppendLine("  ) YZZ4 ");
                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
            }
            else
                strEJSUM.AppendLine(" from XLXSBJDYZZ4 ");

            // An empty JGBID makes the filter always false, so the grid binds with no rows instead
            // of mixing price tables.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                strEJSUM.AppendLine(" where 1<>1 ");
            }
            else
            {
                strEJSUM.AppendLine(" where XLXSBJDYZZ4_JGBID = :pJGBID ");
            }

            // Restricts the grouped values to the listed factors so that minYZID and the sums
            // ignore factors that are not shown.
            if (!string.IsNullOrEmpty(sejSQL))
            {
                strEJSUM.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ4_YZID", sejSQL));
            }
            // Contains-style match on the model: for an XLXH of "YJV", pXLXH becomes "%YJV%". The
            // parameter is bound below even when this condition is absent.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXH").Value.Trim()))
            {
                strEJSUM.AppendLine(" and XLXSBJDYZZ4_XLXHID LIKE :pXLXH  ");
            }
            strEJSUM.AppendLine(" group by XLXSBJDYZZ4_XLXHID ");

            strEJSUM.AppendLine(" ) a ");
            strEJSUM.AppendLine(" where 1=1 ");

            string sWhere = "";
            // YZZYSZ keeps rows where any chosen factor is nonzero. A factor counts as chosen when
            // its ID appears anywhere in the YZZYSZ text; for "A,C" with factors A, B and C the
            // filter is "TZYZ_A <> 0 or TZYZ_C <> 0".
            if (!CurQueryEntity.FieldByName("YZZYSZ").Value.Trim().Equals(""))
            {
                if (dsTJYS1.Tables[0].Rows.Count > 0)
                {
                    sWhere = "";
                    for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
                    {
                        if (CurQueryEntity.FieldByName("YZZYSZ").Value.Trim().Contains(dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()))
                        {
                            if (!sWhere.Equals("")) sWhere += " or ";
                            sWhere += string.Format("  TZYZ_{0} <> 0  ", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim());
                        }
                    }
                    if (!sWhere.Equals(""))
                    {
                        strEJSUM.AppendLine(" and ( ");
                        strEJSUM.AppendLine(sWhere);
                        strEJSUM.AppendLine(" )");
                    }
                }

            }
            // YZZWSZ works the same way but keeps rows where any chosen factor equals 0; when both
            // fields are set, the two groups are joined with AND.
            if (!CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Equals(""))
            {
                if (dsTJYS1.Tables[0].Rows.Count > 0)
                {
                    sWhere = "";
                    for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
                    {
                        if (CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Contains(dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()))
                        {
                            if (!sWhere.Equals("")) sWhere += " or ";
                            sWhere += string.Format("  TZYZ_{0} = 0  ", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim());
                        }
                    }
                    if (!sWhere.Equals(""))
                    {
                        strEJSUM.AppendLine(" and ( ");
                        strEJSUM.AppendLine(sWhere);
                        strEJSUM.AppendLine(" )");
                    }
                }
            }

            strEJSUM.AppendLine(" order by XLXSBJDYZZ4_XLXHID");
            // Parameters are added only after the text is complete; pSQDH and pFirstYZID are added
            // only in requisition mode.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            entity.Param.Add("pXLXH", "%" + CurQueryEntity.FieldByName("XLXH").Value.Trim() + "%");

            return strEJSUM.ToString();
        }

        /// <summary>
        /// Reads the factors of the queried price table (MXBH 'BJD', TJYS '4'), optionally narrowed
        /// by the TJYZID URL parameter, and for each one appends a grid column and a factor list
        /// entry. Columns are appended on every call.
        /// </summary>
        private void InitGridView()
        {
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ts = new SqlBuilder(tdb);
            ts.Clear();
            ts.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            ts.Add("  from XLXSTZYZ");
            ts.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='4' ");
            ts.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                ts.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            ts.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            ts.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = tdb.OpenDataSet(ts);
            dsTJYS1 = ds;
            TjYzListField.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Only the first row sets txtFirstYZID; when no factor rows come back, the field
                // keeps its earlier value while TjYzListField becomes empty.
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sSignType = "";
                int iNumberDecimalPlace = 0;
                // JJFS chooses the unit and precision: JJ gives "(元)" with 2 decimals, MX or DX
                // give "(X)" with 4 decimals, and anything else gives "(%)" with 2 decimals. "(X)"
                // is dropped from the column header but kept in the list entry.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sSignType = "(元)";
                    iNumberDecimalPlace = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sSignType = "(X)";
                    iNumberDecimalPlace = 4;
                }
                else
                {
                    sSignType = "(%)";
                    iNumberDecimalPlace = 2;
                }

                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sSignType.Replace("(X)", ""), iNumberDecimalPlace, 80);
                TjYzListField.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sSignType + ",";
            }
            // Removes the trailing comma; with no factors the list stays "".
            TjYzListField.Value = TjYzListField.Value.TrimEnd(',');
        }

        /// <summary>
        /// Returns the lowest price table ID with MXBH 'BJD' and TJYS '4', or "" when there is
        /// none.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ts = new SqlBuilder(tdb);
            ts.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='4' order by XLXSJGB_JGBID");

            DataSet ds = tdb.OpenDataSet(ts);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// In requisition mode the row actions are turned off: the right flags only on first load,
        /// and the buttons on every call. Outside that mode the buttons are enabled again.
        /// </summary>
        private void InitControl()
        {
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {

                if (!Page.IsPostBack)
                {
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                   
                }
                Master.StandardCopyButton.Enabled = false;
                Master.StandardEditButton.Enabled = false;
                Master.StandardDeleteButton.Enabled = false;
                Master.StandardViewButton.Enabled = false;
            }
            else
            {
                Master.StandardCopyButton.Enabled = true;
                Master.StandardEditButton.Enabled = true;
                Master.StandardDeleteButton.Enabled = true;
                Master.StandardViewButton.Enabled = true;
            }
        }

        /// <summary>
        /// Needs a selected row. Returns a stored YZID for the selected model and price table among
        /// the listed factors, or "" when the model has no stored value, meaning its row came only
        /// from the requisition half of the union.
        /// </summary>
        private string GetCLFirstYZ()
        {
            string sJGBID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ4_JGBID"].ToString().Trim();
            string sXLXHID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ4_XLXHID"].ToString().Trim();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(TjYzListField.Value.Trim());
            string sSQL = "select XLXSBJDYZZ4_YZID from XLXSBJDYZZ4 where XLXSBJDYZZ4_XLXHID = :pXLXHID and XLXSBJDYZZ4_JGBID = :pJGBID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ4_YZID", sYZIDList);

            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ts = new SqlBuilder(tdb);
            ts.Add(sSQL);
            ts.ParamByName("pXLXHID").Value = sXLXHID;
            ts.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = tdb.OpenDataSet(ts);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// Opens the detail page for the selected row, using minYZID as the YZID; CLYLZDSQ is
        /// passed through as given.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sCLYLZDSQ)
        {
            TPageParams tpParam = new TPageParams();
            tpParam.UrlPath = "TZYZBJ4Info.aspx";
            tpParam.AddString("XLXSBJDYZZ4_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ4_JGBID"].ToString().Trim());
            tpParam.AddString("XLXSBJDYZZ4_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ4_XLXHID"].ToString().Trim());
            tpParam.AddString("XLXSBJDYZZ4_YZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            tpParam.AddString("TJYZList", TjYzListField.Value.Trim());
            tpParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            tpParam.AddString("CLYLZDSQ", sCLYLZDSQ);
            tpParam.CallAction = tpCallAction;
            OpenDialog(tpParam);
        }

        /// <summary>
        /// Same as the overload above, except that the YZID is supplied by the caller rather than
        /// taken from minYZID.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sCLYLZDSQ, string sYZID)
        {
            
            TPageParams tpParam = new TPageParams();
            tpParam.UrlPath = "TZYZBJ4Info.aspx";
            tpParam.AddString("XLXSBJDYZZ4_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ4_JGBID"].ToString().Trim());
            tpParam.AddString("XLXSBJDYZZ4_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ4_XLXHID"].ToString().Trim());
            tpParam.AddString("XLXSBJDYZZ4_YZID",sYZID);
            tpParam.AddString("TJYZList", TjYzListField.Value.Trim());
            tpParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            tpParam.AddString("CLYLZDSQ", sCLYLZDSQ);
            tpParam.CallAction = tpCallAction;
            OpenDialog(tpParam);
        }

        /// <summary>
        /// 表体区双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Refreshes the query fields so CLYLZDDH reflects the current conditions. In
            // requisition mode, a model with stored values is edited at that YZID with "N", while
            // a model without any is opened for Add with "Y"; otherwise the row is edited at its
            // minYZID.
            InitEntityByCondition();
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                string sCLFirstYZ = GetCLFirstYZ();
                if (!sCLFirstYZ.Equals(""))
                    OpenInfo(TPageCallAction.Edit, "N",sCLFirstYZ);
                else
                    OpenInfo(TPageCallAction.Add, "Y");
            }
            else
                OpenInfo(TPageCallAction.Edit, "N");
        }

        /// <summary>
        /// 增加数据库非绑定列（数值型）
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        /// <param name="NumberDecimalPlace"></param>
        /// <param name="Width"></param>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Adds the visible right-aligned bound column for a generated TZYZ_ field; its
            // DataField must match a column alias produced by GetSQL.
            BoundField NewCul = new BoundField();
            NewCul.DataField = sDataField;
            NewCul.HeaderText = HeadText;
            NewCul.ItemStyle.Width = Width;
            NewCul.HeaderStyle.Width = Width;
            NewCul.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(NewCul);

            // The matching extended column carries the numeric edit type and decimal places; it is
            // inserted at the front of ColumnsEx rather than appended.
            gtGridView_Column col1 = new gtGridView_Column();
            col1.DataField = sDataField; //必须写
            col1.EditType = TEditType.Number;
            col1.ShowHint = true;
            col1.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, col1);
        }
        #endregion

        //主控件
        public MasterSingleGrid Master
        {
            // The page is expected to run under a MasterSingleGrid master; with any other master
            // this cast throws.
            get { return (MasterSingleGrid)Page.Master; }
        }

    }
}

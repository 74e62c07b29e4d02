/*
 * Lists the lines of one quotation, given by the BJDID page parameter, that still need material
 * usage set. It lets the user assign a responsible person to those lines and turns the chosen
 * lines into a new XLXSBJYLZD request that is sent into a workflow. On first load InsertV rebuilds
 * the V_XLXSBJYLZDMX rows for the quotation, choosing each line's person from configuration and
 * lookup tables. The grid query from GetQuerySql then joins those rows to show the person.
 * GetQuerySql and InsertV apply the same line filter, driven by the configured MaterialFeeMethod,
 * so both see the same set of lines. btnPLSZZDR hands the chosen line numbers to a child dialog
 * that edits the persons and refreshes this grid through btnRefresh, while btnOK writes the
 * header, workflow and detail rows in one transaction and then tries to move the new workflow on
 * to its next step.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.MISPROAS;
using System.Text;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid page built on SingleGridBase; the base class owns paging, the query sub-page and
    /// the grid binding, and this class supplies the SQL and the button handlers.
    /// </summary>
    public class CLYLZDSQOper : SingleGridBase
    {
        protected Table Table1;
        protected gtToolButton btnOK;
        protected gtToolButton btnQX;
        protected gtToolButton btnPLSZZDR;
        protected gtButton btnRefresh;
        protected gtLabel GtLabel38;
        protected gtAttachList altAttachList;
        protected gtGridView ContentGrid;

        /// <summary>
        /// entity carries the grid SQL and its pBJDID parameter, which GetQuerySql fills;
        /// queryentity holds the user's query conditions (XLXHID, XLXHIDJQPP, DYDJ, ZXJMS, ZXJMZ,
        /// ZDRWSZ) that GetQuerySql reads back through CurQueryEntity.
        /// </summary>
        MaterialRequestEntity entity = new MaterialRequestEntity();
        MaterialRequestQueryModel queryentity = new MaterialRequestQueryModel();

        /// <summary>
        /// Typed access to the master page so the toolbar switches below can be set; the cast fails
        /// if the page is placed on another master.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID, the entities, the grid and the page size must all be set before InitPage runs
            // further down, since they are handed to the base class here.
            this.UMID =100860064;  //材料用量制定申请
            this.UMName = "材料用量制定申请";
            this.CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurQueryEntity = queryentity;
            this.CurEntity = entity;  // 当前实体对象

            //查询的子页面地址
            this.sQueryURLTarget = "CLYLZDSQOperQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;

            // 数据KEY
            this.DataKeyNames = new string[] { "XLXSBJDMX_BJDID", "XLXSBJDMX_XH" };

            // Only the buttons on this page act on the grid, so every standard toolbar action of
            // the master is switched off.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnablePrintBtn = false;

            if (!IsPostBack)
            {
                // On first load exact matching of XLXHID is on by default, so GetQuerySql uses =
                // or IN instead of LIKE until the user clears the option.
                CurQueryEntity.FieldByName("XLXHIDJQPP").Value = "True";
            }

            // Passes the quotation id on to the query sub-page, so the conditions page works
            // against the same quotation.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("BJDID")))
            {
                TPageParams tPageParamsXLXSBJDID = new TPageParams();
                tPageParamsXLXSBJDID.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
                this.QueryPageParam = tPageParamsXLXSBJDID;
            }

            this.InitPage();

            // Double-clicking a row does nothing on the client, because the view, edit and open
            // actions are disabled.
            this.ModuleGV.OnClientDblClick = "return false;";

            //查询
            if (!IsPostBack)
            {
                // InsertV must run before the first query: the grid query left-joins
                // V_XLXSBJYLZDMX to show the responsible person, and InsertV rebuilds those rows
                // for this quotation.
                InsertV();
                this.Master_OnStandardQuery(null, null);
            }

            // Runs on every request, postbacks included, so the attachment control keeps its table
            // and field settings after a refresh.
            SyncAttachControl();
        }

        /// <summary>
        /// The base handler runs first, and the SQL from GetQuerySql is set afterwards, so the grid
        /// is bound with this page's own query and its pBJDID parameter.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);

            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }

        /// <summary>
        /// The SQL is rebuilt from the current conditions before the base handler changes the page,
        /// so the new page keeps the same filter.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = GetQuerySql();

            // Clears the selection, so a row index picked on the old page is not read by btnOK or
            // btnPLSZZDR against rows of the new page.
            ContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 取要查询的SQL语句
        /// </summary>
        /// <returns>返回SQL语句，如果查询条件不全则返回空字符串</returns>
        string GetQuerySql()
        {
            // Loads the user's conditions into CurQueryEntity; every FieldByName read below
            // depends on this step.
            this.InitEntityByCondition();  // 初始化查询实体，根据查询实体生成查询SQL语句

            string sXLXSBJPZ_CLYLZJFS = "";
            // The MaterialFeeMethod of quotation config 100860014 picks the line filter further
            // down; when it is empty the string stays "" and falls into the branch that returns no
            // rows.
            BidFormConfig xlxsbjpz = XLBJDUtils.GetQuotationConfig(100860014);
            if (!string.IsNullOrEmpty(xlxsbjpz.MaterialFeeMethod))
                sXLXSBJPZ_CLYLZJFS = xlxsbjpz.MaterialFeeMethod;

            string sWhereBJDIDEqual = PageParam.GetRTrimString("BJDID");    // 报价单ID

            string sSql = "";

            StringBuilder returnstring = new StringBuilder();
            // ZDR shows the person as "GH|name" joined from RSRYJBXX, or a blank when no name is
            // found, for example when the view row has no person.
            returnstring.AppendLine("select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,case when isnull(RSRYJBXX_RYMC,' ')=' ' then ' 'else rtrim(RSRYJBXX_GH)||'|'||RSRYJBXX_RYMC end as ZDR,");
            returnstring.AppendLine("       XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_BZ,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ,");
            // XLBZ shows "XLBZID|XLBZLXMC", or a blank when the line has no XLBZID.
            returnstring.AppendLine("       case isnull(XLXSBJDMX_XLBZID,' ') when ' ' then ' ' else rtrim(XLXSBJDMX_XLBZID)||'|'||XLBZ_XLBZLXMC end as XLBZ ");
            returnstring.AppendLine("from XLXSBJDMX ");
            returnstring.AppendLine("left join XLBZ on XLBZ_XLBZID=XLXSBJDMX_XLBZID ");
            // The join to V_XLXSBJYLZDMX on quotation id and line number gives each line its
            // responsible person from the rows InsertV wrote; lines without a view row get nulls
            // there.
            returnstring.AppendLine("left join V_XLXSBJYLZDMX on V_XLXSBJYLZDMX_BJDID=XLXSBJDMX_BJDID and  V_XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ");
            returnstring.AppendLine("left join RSRYJBXX on RSRYJBXX_GH=V_XLXSBJYLZDMX_ZDRGH ");
            returnstring.AppendLine(" left join(select XLGGB_XLGGID as XLGGID,XLGGB_XXJGID,");
            // ZXJM is the numeric value of XLGGB_DTJMZHID, taking only the part before the first
            // '/'. For example, "2.5/1.5" becomes 2.5 and "4" becomes 4. The ZXJMS and ZXJMZ range
            // conditions below filter on this column.
            returnstring.AppendLine("           case when charindex('/',XLGGB_DTJMZHID)<=0 then convert(float,XLGGB_DTJMZHID) else convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID))) end as ZXJM,");
            returnstring.AppendLine("           MIN(XLGGB_XH) as minXH from XLGGB where 1=1");
            // The line's XLGGID has '*' replaced by '×' before matching, so specifications written
            // with either sign find the same XLGGB row.
            returnstring.AppendLine("           GROUP BY XLGGB_XLGGID,XLGGB_XXJGID,XLGGB_DTJMZHID) tmpXLGGB on XLGGID=REPLACE(XLXSBJDMX_XLGGID,'*','×')");
            returnstring.AppendLine("where 1=1  ");
            // Lines flagged WGCPBZ = 'Y' are always left out; a null flag counts as 'N' and is
            // kept.
            returnstring.AppendLine("and isnull(XLXSBJDMX_WGCPBZ,'N') <> 'Y' ");
            // The filter follows MaterialFeeMethod. "2" keeps lines with no XLXSCLQD row with WPID
            // 'ZZZZ' on the same four keys, "3" keeps lines with JGBBJ = 0, "2,3" keeps either,
            // and "4" keeps lines whose XLXSBJDYZZ0 row has YZZ02 or YZZ03 equal to 0. InsertV
            // repeats this block and must stay in step with it.
            if (sXLXSBJPZ_CLYLZJFS.Equals("2"))
            {
                returnstring.AppendLine("and not exists (select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID =XLXSBJDMX_XLGGID  ");
                returnstring.AppendLine("                       and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID and XLXSCLQD_WPID ='ZZZZ'  )  ");
            }
            else if (sXLXSBJPZ_CLYLZJFS.Equals("3"))
            {
                returnstring.AppendLine("  and XLXSBJDMX_JGBBJ = 0 ");
            }
            else if (sXLXSBJPZ_CLYLZJFS.Equals("2,3"))
            {
                returnstring.AppendLine("and (not exists (select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID =XLXSBJDMX_XLGGID  ");
                returnstring.AppendLine("                       and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID and XLXSCLQD_WPID ='ZZZZ'  ) OR XLXSBJDMX_JGBBJ = 0 )  ");
            }
            else if (sXLXSBJPZ_CLYLZJFS.Equals("4"))
            {
                returnstring.AppendLine("and exists (select 1 from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH =XLXSBJDMX_XH  ");
                returnstring.AppendLine("                       and (XLXSBJDYZZ0_YZZ02=0 or XLXSBJDYZZ0_YZZ03=0))  ");
            }
            else
            {
                // Any other MaterialFeeMethod value, the empty one included, makes the query
                // return no rows.
                returnstring.AppendLine("  and 1<>1 ");
            }
            // With a quotation id the lines are limited to it through the pBJDID parameter;
            // without one the query returns nothing. btnOK and btnPLSZZDR set the same parameter
            // again on their own SqlBuilder when they run this SQL.
            if (!sWhereBJDIDEqual.Equals(""))
            {
                returnstring.AppendLine("and XLXSBJDMX_BJDID=:pBJDID ");
                entity.Param.Add("pBJDID", sWhereBJDIDEqual);
            }
            else
            {
                returnstring.AppendLine("and 1<>1 ");
            }

            // When exact matching is off, XLXHID is a substring match. For example, "YJV" becomes
            // like '%YJV%', with apostrophes doubled.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    returnstring.AppendLine(string.Format(" \r\n and XLXSBJDMX_XLXHID like '{0}' ", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim().Replace("'", "''") + "%"));
                }
            }
            else
            {
                // When exact matching is on, the input is split on commas with empty parts
                // dropped. "A,B" gives an IN list of 'A' and 'B', while a single value such as "A"
                // gives = 'A'.
                string sinput = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!String.IsNullOrEmpty(sinput))
                {
                    string[] sArrayTmp = sinput.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (sArrayTmp.Length >= 2)
                    {
                        returnstring.AppendLine(" \r\n  and " + GetWhereInQuoted("XLXSBJDMX_XLXHID", sArrayTmp));
                    }
                    else
                    {
                        returnstring.AppendLine(string.Format("  \r\n and XLXSBJDMX_XLXHID = '{0}' ", sinput.Replace("'", "''")));
                    }
                }
            }

            // DYDJ, when given, must match the line's DYDJID exactly.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                returnstring.AppendLine(string.Format(" and XLXSBJDMX_DYDJID = '{0}'  ", CurQueryEntity.FieldByName("DYDJ").Value.Trim().Replace("'", "''")));
            }
            double dZXJMS;
            // ZXJMS is a lower bound on ZXJM. It is skipped when blank, "0" or not a number in
            // invariant format, so "1.5" adds ZXJM>=1.5 while "1,5" adds nothing.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZXJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZXJMS").Value.Trim().Equals("0")
                && double.TryParse(CurQueryEntity.FieldByName("ZXJMS").Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dZXJMS))
            {
                returnstring.AppendLine(string.Format(" and ZXJM>={0} ", dZXJMS.ToString(CultureInfo.InvariantCulture)));
            }
            double dZXJMZ;
            // ZXJMZ is the upper bound, checked the same way; with both bounds set, for example
            // 1.5 and 10, only lines with ZXJM from 1.5 to 10 inclusive stay.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZXJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZXJMZ").Value.Trim().Equals("0")
                && double.TryParse(CurQueryEntity.FieldByName("ZXJMZ").Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dZXJMZ))
            {
                returnstring.AppendLine(string.Format(" and ZXJM<={0} ", dZXJMZ.ToString(CultureInfo.InvariantCulture)));
            }

            // 制定人未设置条件
            if (CurQueryEntity.FieldByName("ZDRWSZ").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                // The checkbox limits the grid to lines whose view row has no person; lines with
                // no view row at all also pass, since the left join gives null.
                returnstring.AppendLine(" and isnull(V_XLXSBJYLZDMX_ZDRGH,' ')=' ' ");
            }


            // Rows come in the quotation's display order XSSX, which is also the order of
            // ContentGrid.DataKeys that the buttons read by index.
            returnstring.AppendLine(" order by XLXSBJDMX_XSSX ");

            sSql = returnstring.ToString();

            return sSql;
        }

        /// <summary>
        /// Trims each value, drops blank ones and quotes the rest with apostrophes doubled. For
        /// example, field F with values " A ", " " and "O'B" gives " F in ('A','O''B') ". If no
        /// value is left it returns " 1&lt;&gt;1 ", so the caller's condition matches nothing.
        /// </summary>
        private string GetWhereInQuoted(string sField, string[] sValues)
        {
            string[] sItems = sValues.Select(s => s.Trim()).Where(s => s.Length > 0)
                .Select(s => "'" + s.Replace("'", "''") + "'").ToArray();
            if (sItems.Length == 0)
                return " 1<>1 ";
            return " " + sField + " in (" + string.Join(",", sItems) + ") ";
        }

        /// <summary>
        /// Returns the AutoAcceptRate field of quotation config 100860064, which the code below
        /// treats as a comma-separated list of staff numbers (GH).
        /// </summary>
        private string GetZDRGHList()
        {
            BidFormConfig xLXSBJPZXX=XLBJDUtils.GetQuotationConfig(100860064);
            return xLXSBJPZXX.AutoAcceptRate;
        }

        /// <summary>
        /// Finds the staff number for a cable line through XLXSCLQD (WPID 'ZZZZ') and XLJGCZBML,
        /// leaving out XLBZ rows with DZSC = 'Y' and blank numbers. Exactly one distinct number is
        /// returned as is, whether or not it is in the configured list. With several numbers, only
        /// those in the list count. One listed number is returned, two different listed numbers
        /// give "", and zero rows or no listed match also give "".
        /// </summary>
        private string GetZDRGHByCZB(string sXLXHID, string sXLGGID, string sXLBZID,string sDYDJID)
        {
            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSqlTmp = new SqlBuilder(dbErp);
            tSqlTmp.Clear();
            tSqlTmp.Add(@"select distinct isnull(RSRYJBXX_GH,' ') as ZDRGH from XLXSCLQD 
                        left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID 
                        left join RSRYJBXX on XLJGCZBML_FZR=RSRYJBXX_RYMC
                        left join XLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID
                        where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID  and XLXSCLQD_DYDJID=:pDYDJID and XLXSCLQD_WPID='ZZZZ' and XLBZ_DZSC<>'Y' and isnull(RSRYJBXX_GH,' ')<>' '  ");
            tSqlTmp.ParamByName("pXLXHID").Value = sXLXHID;
            tSqlTmp.ParamByName("pXLGGID").Value = sXLGGID;
            tSqlTmp.ParamByName("pDYDJID").Value = sDYDJID;

            // The list is wrapped in commas so the check matches whole entries. For example,
            // ",001,002," contains ",001," but not ",01,".
            string sZDRGHs = "," + GetZDRGHList() + ",";
            string sZDRGH = string.Empty;
            DataSet dsZDRGH = dbErp.OpenDataSet(tSqlTmp);
            if (dsZDRGH.Tables[0].Rows.Count == 1)
                return dsZDRGH.Tables[0].Rows[0][0].ToString().Trim();
            else if (dsZDRGH.Tables[0].Rows.Count > 1)
            {
                for (int i = 0; i < dsZDRGH.Tables[0].Rows.Count; i++)
                {
                    string sTmpZDRGH = dsZDRGH.Tables[0].Rows[i][0].ToString().Trim();
                    if (sZDRGHs.Contains("," + sTmpZDRGH + ","))
                    {
                        // The rows are distinct, so a second listed number is always a different
                        // one, and the person is then ambiguous, giving "".
                        if (sZDRGH.Equals(""))
                            sZDRGH = sTmpZDRGH;
                        else if (!sZDRGH.Equals(sTmpZDRGH))
                            return "";
                    }
                }
            }

            return sZDRGH;
        }

        /// <summary>
        /// Looks up the staff number of the person recorded for the product catalogue name through
        /// XLXSCPML; only a single matching row gives a result, and zero or several rows give "".
        /// </summary>
        private string GetZDRGHByCPML(string sCPMLMC)
        {
            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSqlTmp = new SqlBuilder(dbErp);
            tSqlTmp.Clear();
            tSqlTmp.Add(@"select isnull(RSRYJBXX_GH,' ') as ZDRGH from XLXSCPML 
                      left join RSRYJBXX on XLXSCPML_FZR=RSRYJBXX_RYMC
                      where XLXSCPML_CPMLMC=:pCPMLMC");
            tSqlTmp.ParamByName("pCPMLMC").Value = sCPMLMC;

            DataSet dsZDRGH = dbErp.OpenDataSet(tSqlTmp);
            if (dsZDRGH.Tables[0].Rows.Count == 1)
                return dsZDRGH.Tables[0].Rows[0][0].ToString().Trim();
            else
                return "";

            
        }

        /// <summary>
        /// 异步控件工作前先把主键值传递过去
        /// </summary>
        private void SyncAttachControl()
        {
            //异步控件设置。特别注意，异步控件客户端在JAVASCRIPT设置，服务器端也要设置，以防止刷新该页面时出
            //现问题，导致无法初始化文件主键，进而无法加载列表。
            altAttachList.DocGroupField = "XLXSBJYLZD_DOCGRPID";
            // The attachment control is told which table and field hold the document group; btnOK
            // later reads the group it produced from DocGroupId.
            altAttachList.UpdCondition = "1<>1";

            altAttachList.WorkTableName = "XLXSBJYLZD";
            altAttachList.AddAttachFromDocsVisible = false;
        }

        /// <summary>
        /// 从报价单明细生成存放制定人的视图数据
        /// </summary>
        void InsertV()
        {
            // Uses the same config and BJDID inputs as GetQuerySql, so the view rows match the
            // lines the grid can show.
            this.InitEntityByCondition();  // 初始化查询实体，根据查询实体生成查询SQL语句

            string sXLXSBJPZ_CLYLZJFS = "";
            BidFormConfig xlxsbjpz = XLBJDUtils.GetQuotationConfig(100860014);
            if (!string.IsNullOrEmpty(xlxsbjpz.MaterialFeeMethod))
                sXLXSBJPZ_CLYLZJFS = xlxsbjpz.MaterialFeeMethod;

            string sWhereBJDIDEqual = PageParam.GetRTrimString("BJDID");    // 报价单ID

            // A single staff number in the config list is the default person for every line; a
            // list with several numbers gives no default, so the person is left blank unless a
            // lookup below finds one.
            string sDefZDRGHList = GetZDRGHList();
            if (sDefZDRGHList.Contains(","))
                sDefZDRGHList = "";

            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSqlTmp = new SqlBuilder(dbErp);
            tSqlTmp.Clear();
            // Drops the quotation's old view rows first, so reloading the page rebuilds them from
            // the current configuration and lookups. Any persons set through the batch dialog for
            // this quotation are replaced as well.
            tSqlTmp.Add("delete from V_XLXSBJYLZDMX where V_XLXSBJYLZDMX_BJDID=:pBJDID");
            tSqlTmp.ParamByName("pBJDID").Value = sWhereBJDIDEqual;
            dbErp.ExecSQL(tSqlTmp);

            tSqlTmp.Clear();
            tSqlTmp.Add(@" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_CPMLMC 
                 from  XLXSBJDMX 
                 left join XLBZ on XLBZ_XLBZID=XLXSBJDMX_XLBZID ");
            tSqlTmp.Add(" where 1=1  ");
            tSqlTmp.Add(" and isnull(XLXSBJDMX_WGCPBZ,'N') <> 'Y' ");
            // Same MaterialFeeMethod filter as GetQuerySql; keep both blocks identical, or the
            // grid will show lines that have no view row, or the reverse.
            if (sXLXSBJPZ_CLYLZJFS.Equals("2"))
            {
                tSqlTmp.Add(" and not exists (select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID =XLXSBJDMX_XLGGID  ");
                tSqlTmp.Add(" 			       and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID and XLXSCLQD_WPID ='ZZZZ'  )  ");
            }
            else if (sXLXSBJPZ_CLYLZJFS.Equals("3"))
            {
                tSqlTmp.Add("  and XLXSBJDMX_JGBBJ = 0 ");
            }
            else if (sXLXSBJPZ_CLYLZJFS.Equals("2,3"))
            {
                tSqlTmp.Add(" and (not exists (select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID =XLXSBJDMX_XLGGID  ");
                tSqlTmp.Add(" 			       and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID and XLXSCLQD_WPID ='ZZZZ'  ) OR XLXSBJDMX_JGBBJ = 0 )  ");
            }
            else if (sXLXSBJPZ_CLYLZJFS.Equals("4"))
            {
                tSqlTmp.Add(" and exists (select 1 from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH =XLXSBJDMX_XH  ");
                tSqlTmp.Add(" 			  and (XLXSBJDYZZ0_YZZ02=0 or XLXSBJDYZZ0_YZZ03=0))  ");
            }
            else
            {
                tSqlTmp.Add("  and 1<>1 ");
            }
            if (!sWhereBJDIDEqual.Equals(""))
            {
                tSqlTmp.Add("and XLXSBJDMX_BJDID=:pBJDID ");
                tSqlTmp.ParamByName("pBJDID").Value = sWhereBJDIDEqual;
            }
            else
            {
                tSqlTmp.Add("and 1<>1 ");
            }

            // Only the line keys and CPMLMC are read here; the insert statement below is built
            // once and run for each row with new parameter values.
            DataSet ds = dbErp.OpenDataSet(tSqlTmp);

            tSqlTmp.Clear();
            tSqlTmp.Add(" insert into V_XLXSBJYLZDMX(V_XLXSBJYLZDMX_BJDID,V_XLXSBJYLZDMX_BJDXH,V_XLXSBJYLZDMX_ZDRGH) values ");
            tSqlTmp.Add("(:pBJDID,:pBJDXH,:pZDRGH ) ");

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each line starts from the default person and may be overwritten by the lookup
                // chosen by DefaultTaskOwner.
                string sZDRGH = sDefZDRGHList;

                string sXLXHID = ds.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim();
                string sXLGGID = ds.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim();
                string sXLBZID = ds.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim();
                string sDYDJID = ds.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim();
                string sCPMLMC = ds.Tables[0].Rows[i]["XLXSBJDMX_CPMLMC"].ToString().Trim();
                string sZDRGHFromCPML = string.Empty;

                // With DefaultTaskOwner "1" the result of GetZDRGHByCZB replaces the default, even
                // when it is "". With "2" the catalogue person is used only if it appears in the
                // configured list, and otherwise the default stays. Any other value keeps the
                // default.
                if (XLBJDUtils.GetQuotationConfig(100860064).DefaultTaskOwner.Equals("1"))
                {
                    sZDRGH = GetZDRGHByCZB(sXLXHID, sXLGGID, sXLBZID, sDYDJID); 
                }
                else if(XLBJDUtils.GetQuotationConfig(100860064).DefaultTaskOwner.Equals("2"))
                {
                    sZDRGHFromCPML = GetZDRGHByCPML(sCPMLMC);

                    string sZDRGHs = "," + GetZDRGHList() + ",";
                    if (sZDRGHs.Contains("," + sZDRGHFromCPML + ","))
                    {
                        sZDRGH = sZDRGHFromCPML;
                    }

                }
                // The line number XH is converted to an integer for the BJDXH parameter; the
                // person may be "", which the grid and the confirm check in btnOK treat as no
                // person.
                tSqlTmp.ParamByName("pBJDID").Value = sWhereBJDIDEqual;
                tSqlTmp.ParamByName("pBJDXH").Value = CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim());
                tSqlTmp.ParamByName("pZDRGH").Value = sZDRGH;
                
                dbErp.ExecSQL(tSqlTmp);
            }

        }

        /// <summary>
        /// 生成材料用量制定申请
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // An empty grid, not an empty selection, is what gives the "请选择记录！" message; with rows
            // present and nothing selected the whole filtered list is used.
            if (ContentGrid.DataKeys.Count > 0)
            {
                bool bAll = false;
                if ((!ContentGrid.CheckBox || string.IsNullOrEmpty(ContentGrid.CheckedRowIndexs)) && ContentGrid.SelectedIndex < 0) //当选择全部时，查询还在执行，导致有数据时却显示：请选择记录！
                {
                    bAll = true;
                }

                string[] selectedRowIndex;
                // Checked rows take priority over the single selected row; the indexes are
                // positions in ContentGrid.DataKeys, so they refer to the current page only.
                if (ContentGrid.CheckBox && !string.IsNullOrEmpty(ContentGrid.CheckedRowIndexs))
                    selectedRowIndex = ContentGrid.CheckedRowIndexs.Split(',');
                else
                {
                    selectedRowIndex = new string[1];
                    selectedRowIndex[0] = ContentGrid.SelectedIndex.ToString();
                }

                int iResult = 0;

                string sXLXSBJDID = PageParam.GetRTrimString("BJDID");

                // The request number SQDH is taken before the transaction starts, and it is the
                // key used by every later update of the header row.
                string sSQDH = CMISproDataBase.GetYWBHByNY("DBERP", "XLXSBJYLZD", "XLXSBJYLZD_SQDH", 4);
                DataSet ds = new DataSet();
                TDatabase dbTmp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSqlTmp = new SqlBuilder(dbTmp);

                try
                {
                    // The header insert, the workflow start and the detail insert below are
                    // committed together; an exception or a "no" at the confirm step rolls all of
                    // them back.
                    dbTmp.BeginTrans();

                    //写入用量制定申请主表
                    tSqlTmp.Clear();
                    tSqlTmp.Add(" insert into XLXSBJYLZD");
                    tSqlTmp.Add("   (   ");
                    tSqlTmp.Add("    XLXSBJYLZD_SQDH,XLXSBJYLZD_SQRGH,XLXSBJYLZD_SQSJ, ");
                    tSqlTmp.Add("    XLXSBJYLZD_WCSJ,XLXSBJYLZD_BJDID,XLXSBJYLZD_BZ, ");
                    tSqlTmp.Add("    XLXSBJYLZD_FJS,XLXSBJYLZD_DOCGRPID, ");
                    tSqlTmp.Add("    XLXSBJYLZD_WHR,XLXSBJYLZD_WHRID,XLXSBJYLZD_WHSJ ");
                    tSqlTmp.Add("   )   ");
                    tSqlTmp.Add(" values(");
                    tSqlTmp.Add("    :XLXSBJYLZD_SQDH,:XLXSBJYLZD_SQRGH,:XLXSBJYLZD_SQSJ, ");
                    tSqlTmp.Add("    :XLXSBJYLZD_WCSJ,:XLXSBJYLZD_BJDID,:XLXSBJYLZD_BZ, ");
                    tSqlTmp.Add("    :XLXSBJYLZD_FJS,:XLXSBJYLZD_DOCGRPID, ");
                    tSqlTmp.Add("    :XLXSBJYLZD_WHR,:XLXSBJYLZD_WHRID,:XLXSBJYLZD_WHSJ ");
                    tSqlTmp.Add("   )   ");
                    tSqlTmp.ParamByName("XLXSBJYLZD_SQDH").Value = sSQDH;
                    tSqlTmp.ParamByName("XLXSBJYLZD_SQRGH").Value = tSession.UserId;
                    tSqlTmp.ParamByName("XLXSBJYLZD_SQSJ").Value = DateTime.Now;
                    tSqlTmp.ParamByName("XLXSBJYLZD_WCSJ").Value = null;
                    tSqlTmp.ParamByName("XLXSBJYLZD_BJDID").Value = sXLXSBJDID;
                    tSqlTmp.ParamByName("XLXSBJYLZD_BZ").Value = "";
                    // DocGroupId is 0 when no attachment was added, and then the attachment count
                    // stays 0; otherwise the count is the number of files in that group.
                    double dFjid = altAttachList.DocGroupId;
                    double dFjs = 0;
                    if (dFjid != 0) //当有附件时，取该附件组的附件数，否则为0
                    {
                        DocFileInfo[] docs = FileService.GetFilesInfo(dFjid);
                        dFjs = docs.Length;
                    }
                    tSqlTmp.ParamByName("XLXSBJYLZD_FJS").Value = dFjs;
                    tSqlTmp.ParamByName("XLXSBJYLZD_DOCGRPID").Value = dFjid;
                    tSqlTmp.ParamByName("XLXSBJYLZD_WHR").Value = tSession.UserName;
                    tSqlTmp.ParamByName("XLXSBJYLZD_WHRID").Value = tSession.UserId;
                    tSqlTmp.ParamByName("XLXSBJYLZD_WHSJ").Value = DateTime.Now;
                    dbTmp.ExecSQL(tSqlTmp);

                    //主表启动工作流送审
                    #region 工作流送审

                    TWorkflow bwf_1;

                    bwf_1 = new TWorkflow(tSession, new System.Web.Caching.Cache());
                    bwf_1.UMID = this.UMID;
                    // Creates a new workflow instance for XLXSBJYLZD started by the current user;
                    // its ids, step, awaiter and handler are copied onto the header row right
                    // after, keyed by SQDH.
                    bwf_1.WFNewInst(bwf_1.GetWFID("XLXSBJYLZD"), tSession.UserId);

                    dbTmp.ExecSQL(string.Format("update XLXSBJYLZD set XLXSBJYLZD_WFID='{0}', XLXSBJYLZD_WPID='{1}', XLXSBJYLZD_WFAWAITER='{2}',XLXSBJYLZD_WFHANDLER='{3}',XLXSBJYLZD_WFINST=isnull({4},0),XLXSBJYLZD_ACTNAME='{5}' where XLXSBJYLZD_SQDH='{6}' ",
                        bwf_1.WFID, bwf_1.WPID, bwf_1.Awaiter, bwf_1.Handler, bwf_1.WFInst, bwf_1.GetWFActionName(TWFAction.Send), sSQDH));

                    #endregion

                    string sXHList = "";
                    // In "all" mode the grid SQL is run again with the current conditions, so
                    // every matching line of the quotation is taken, not only the rows on the
                    // visible page.
                    if (bAll==true)
                    {
                        
                        tSqlTmp.Clear();
                        tSqlTmp.Add(GetQuerySql());
                        tSqlTmp.ParamByName("pBJDID").Value = sXLXSBJDID;
                        ds = dbTmp.OpenDataSet(tSqlTmp);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                sXHList = sXHList + ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                            }
                        }
                    }
                    else
                    {
                        // Each chosen grid index is mapped to its line number XH through the data
                        // keys, giving for example "2,5," before the trailing comma is trimmed.
                        for (int i = 0; i < selectedRowIndex.Length; i++)
                        {
                            sXHList = sXHList + ContentGrid.DataKeys[CMISproConvert.StrToInt(selectedRowIndex[i])]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                        }
                    }
                    sXHList = sXHList.TrimEnd(new char[] { ',' });
                    // Stops to ask when any chosen line still has no responsible person in
                    // V_XLXSBJYLZDMX. Confirm is a round trip: the first pass shows the question
                    // and returns, and the user's Y or N arrives on a later postback that runs
                    // this handler again. Returning here rolls back the transaction first, so the
                    // header row and workflow instance made above in the same pass are not kept.
                    if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from V_XLXSBJYLZDMX where V_XLXSBJYLZDMX_BJDID='" + sXLXSBJDID.Replace("'", "''") + "' and isnull(V_XLXSBJYLZDMX_ZDRGH,' ')=' ' and" + CMISproDataBase.GetWhereEqual("V_XLXSBJYLZDMX_BJDXH", sXHList)))
                    {
                        string sHint = "存在制定人为空的记录，是否继续？";
                        Confirm.Register("IsQD",sHint);
                        Confirm.ShowBtnText=TConfirm.cBtnText.YesNo;
                        if (Confirm.GetValue("IsQD").Trim().Equals(""))
                        {
                            dbTmp.RollbackTrans();
                            Confirm.Ask("IsQD");
                            return;
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                        {
                            dbTmp.RollbackTrans();
                            Confirm.Clear();
                            return;
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                        {
                            Confirm.Clear();
                        }
                    }

                    //写入用量制定申请明细表

                    tSqlTmp.Clear();
                    // Copies each chosen quotation line into the request detail table, numbering
                    // the rows 1, 2, 3 by quotation line number through row_number and taking the
                    // person from V_XLXSBJYLZDMX.
                    tSqlTmp.Add("insert into XLXSBJYLZDMX(");
                    tSqlTmp.Add("   XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH, ");
                    tSqlTmp.Add("   XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_BJDXDXLBZID, ");
                    tSqlTmp.Add("   XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_BZDBZ,XLXSBJYLZDMX_DZSC, ");
                    tSqlTmp.Add("   XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID, ");
                    tSqlTmp.Add("   XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ ");
                    tSqlTmp.Add(" ) ");
                    tSqlTmp.Add(" select :pSQDH, row_number() over(order by XLXSBJDMX_XH) as XH,XLXSBJDMX_XH, ");
                    tSqlTmp.Add("           XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XDXLBZID,  ");
                    tSqlTmp.Add("      V_XLXSBJYLZDMX_ZDRGH, 'N', XLXSBJDMX_DZSC, ");
                    // The cable fields are copied only when the cable model exists in XLXHB;
                    // otherwise they are written as empty strings, while the BJD-prefixed columns
                    // always keep the quotation's own values.
                    tSqlTmp.Add("      case when XLXHB_XLXHID is null then '' else XLXSBJDMX_XLXHID end ,  ");
                    tSqlTmp.Add("      case when XLXHB_XLXHID is null then '' else XLXSBJDMX_XLGGID end ,  ");
                    tSqlTmp.Add("      case when XLXHB_XLXHID is null then '' else XLXSBJDMX_XLBZID end ,   ");
                    tSqlTmp.Add("      case when XLXHB_XLXHID is null then '' else XLXSBJDMX_DYDJID end ,  ");
                    tSqlTmp.Add("      case when XLXHB_XLXHID is null then '' else XLXSBJDMX_XDXLBZID end , ");
                    tSqlTmp.Add("      XLXSBJDMX_BZ, :pWHR, :pWHRID, :pWHSJ ");
                    tSqlTmp.Add("  from XLXSBJDMX  ");
                    tSqlTmp.Add("  left join XLXHB on XLXHB_XLXHID=XLXSBJDMX_XLXHID ");
                    tSqlTmp.Add("  left join V_XLXSBJYLZDMX on V_XLXSBJYLZDMX_BJDID=XLXSBJDMX_BJDID and V_XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH  ");
                    tSqlTmp.Add("  where 1 = 1 ");
                    tSqlTmp.Add("  and XLXSBJDMX_BJDID = :pBJDID ");
                    // The chosen line numbers restrict the insert through
                    // CMISproDataBase.GetWhereEqual, the same helper used in the confirm check
                    // above.
                    tSqlTmp.Add("  and   " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH",sXHList));
                    tSqlTmp.ParamByName("pSQDH").Value = sSQDH;
                    tSqlTmp.ParamByName("pBJDID").Value = sXLXSBJDID;
                    tSqlTmp.ParamByName("pWHR").Value = tSession.UserName;
                    tSqlTmp.ParamByName("pWHRID").Value = tSession.UserId;
                    tSqlTmp.ParamByName("pWHSJ").Value = DateTime.Now;
                    dbTmp.ExecSQL(tSqlTmp);

                    iResult = 1;

                    // The commit happens before the workflow is moved on, so the request and its
                    // lines remain saved even if the steps below stop with a result other than 1.
                    dbTmp.CommitTrans();

                    if (iResult == 1)//入库审核
                    {
                        #region 入库审核
                        string sWFID;
                        double dWFInst;
                        string sAwaiter;

                        // The instance values are captured before WFInfo and WFSubmit, which work
                        // on the same bwf_1 object.
                        sWFID = bwf_1.WFID;
                        dWFInst = bwf_1.WFInst;
                        sAwaiter = bwf_1.Awaiter;

                        string sNextAwaiter = "";

                        bwf_1.Enabled = true;

                        string sCurUserId = "";
                        try
                        {
                            // The awaiter is a comma-wrapped list. For example, ",U01,U02," gives
                            // "U01" at index 1. When the split yields fewer than two parts, the
                            // current user is used instead.
                            sCurUserId = sAwaiter.Split(',')[1];
                        }
                        catch
                        {
                            sCurUserId = tSession.UserId;
                        }

                        bwf_1.CurUserID = sCurUserId;

                        //启动新的申请单工作流
                        bwf_1.WFInfo(sWFID, dWFInst, sCurUserId);

                        //设置工作流状态
                        TWFActionParam wfactionparam = new TWFActionParam();
                        wfactionparam.sOpinion = "";
                        wfactionparam.sNextWFID = sWFID;

                        string sNextWPID = "";
                        TStrings tstrings = new TStrings();
                        // The next step is read from the entry at index 1 of the list of steps
                        // after the start step. With one entry or fewer it stays "", and an
                        // exception while reading it sets result 2.
                        tstrings.Text = bwf_1.WFGetNextWFP(sWFID, bwf_1.WFGetStartWPID(sWFID));
                        try
                        {
                            if (tstrings.Count > 1)
                            {
                                sNextWPID = tstrings.Names(1).Trim();
                            }
                        }
                        catch
                        {
                            iResult = 2;
                        }

                        if (iResult == 1)
                        {
                            wfactionparam.sNextWPID = sNextWPID;
                            wfactionparam.sNextNotifier = "";

                            // Result 3 means the next step has no awaiter or an awaiter string
                            // longer than 250 characters, and result 4 means the next step is
                            // 'ZZZZ'; in both cases the request is not submitted here.
                            if (!sNextWPID.Trim().Equals("ZZZZ"))
                            {
                                sNextAwaiter = bwf_1.WFGetNextAwaiter(sWFID, sNextWPID);
                                if (sNextAwaiter.Trim().Equals("") || sNextAwaiter.Trim().Length > 250)
                                {
                                    iResult = 3;
                                }
                            }
                            else
                            {
                                iResult = 4;
                            }

                            if (iResult == 1)
                            {
                                // The awaiter is passed on wrapped in commas, the same format that
                                // the split above reads.
                                wfactionparam.sNextAwaiter = "," + sNextAwaiter + ",";

                                // The flow state is "9" when the next step is a stop step and "0"
                                // otherwise; the step state is "9" once the current user's work on
                                // this instance is done.
                                if (!bwf_1.WFIsStopWPID(sWFID, sNextWPID))
                                    wfactionparam.sWFState = "0";
                                else
                                    wfactionparam.sWFState = "9";

                                if (bwf_1.WFWorkIsDone(sWFID, dWFInst, sCurUserId))
                                {
                                    wfactionparam.sWPState = "9";
                                }
                                else
                                {
                                    wfactionparam.sWPState = "0";
                                }

                                //提交子流程申请
                                bwf_1.WFSubmit(sWFID, dWFInst, sCurUserId, wfactionparam);
                                // After submitting, the header row is updated again with the
                                // instance's new step, awaiter and handler, and with the action
                                // name for Agree.
                                bwf_1.dbe.ExecSQL(string.Format("update XLXSBJYLZD set XLXSBJYLZD_WPID='{0}', XLXSBJYLZD_WFAWAITER='{1}', XLXSBJYLZD_WFHANDLER='{2}' ,XLXSBJYLZD_WFINST={3},XLXSBJYLZD_WFID='{4}',XLXSBJYLZD_ACTNAME='{5}' where XLXSBJYLZD_SQDH='{6}'  ",
                                bwf_1.WPID, bwf_1.Awaiter, bwf_1.Handler, bwf_1.WFInst, bwf_1.WFID, bwf_1.GetWFActionName(TWFAction.Agree), sSQDH));

                                // When the step reached maps to "0055", UpdateHZBZ runs for this
                                // request; a non-empty sStepName it returns is raised as an
                                // exception, so the catch below shows it in the failure message.
                                string sCurWPIdLegacy = TWorkflow.Utils.WFGetBZSWID(bwf_1.WFID, bwf_1.WPID);
                                if (sCurWPIdLegacy.Equals("0055"))
                                {
                                    string sStepName = "";
                                    MaterialUsageRecordEntity.UpdateHZBZ(tSqlTmp, dbTmp, sSQDH, ref sStepName);
                                    if (!sStepName.Equals(""))
                                    {
                                        throw new Exception(sStepName);
                                    }
                                }
                            }
                        }
                        #endregion
                    }

                    // Any result other than 1 leaves the request at its start step. The header is
                    // read back by SQDH and CLYLZDSQInfo.aspx is opened in edit mode with SQDH,
                    // WFID and WFINST, so the user can finish it by hand.
                    if (iResult != 1)
                    {
                        this.CloseWindow();
                        tSqlTmp.Clear();
                        tSqlTmp.Add(" select XLXSBJYLZD_SQDH,XLXSBJYLZD_WFID,XLXSBJYLZD_WFINST from XLXSBJYLZD where XLXSBJYLZD_SQDH=:pXLXSBJYLZD_SQDH ");
                        tSqlTmp.ParamByName("pXLXSBJYLZD_SQDH").Value = sSQDH;
                        ds = dbTmp.OpenDataSet(tSqlTmp);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            TPageParams tPageSQD = new TPageParams();
                            tPageSQD.CallAction = TPageCallAction.Edit;
                            tPageSQD.UrlPath = "CLYLZDSQInfo.aspx";
                            tPageSQD.AddString("XLXSBJYLZD_SQDH", ds.Tables[0].Rows[0]["XLXSBJYLZD_SQDH"].ToString().Trim());
                            tPageSQD.AddString("WFID", ds.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim());
                            tPageSQD.AddString("WFINST", ds.Tables[0].Rows[0]["XLXSBJYLZD_WFINST"].ToString().Trim());
                            OpenModuleDialog(this.UMID, tPageSQD);
                        }
                    }
                    else
                    {
                        // Result 1 means the request was created and submitted to its next step,
                        // so this window closes with a success message.
                        this.CloseWindow();
                        ShowMessage("已生成材料用量制定申请！");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from any step, including the workflow calls and UpdateHZBZ, end
                    // up here and are shown with their message.
                    dbTmp.RollbackTrans();
                    ShowMessage("生成失败，原因：" + ex.Message);
                }
            }
            else
            {
                ShowMessage("请选择记录！");
            }
        }

        /// <summary>
        /// 取消取数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without writing anything; the V_XLXSBJYLZDMX rows rebuilt on load
            // are kept.
            this.CloseWindow();
        }

        /// <summary>
        /// 批量设置制定人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPLSZZDR_Click(object sender, EventArgs e)
        {
            // Selection rules match btnOK: checked rows first, then the selected row, and with
            // neither, every line matching the current conditions.
            if (ContentGrid.DataKeys.Count > 0)
            {
                bool bAll = false;
                if ((!ContentGrid.CheckBox || string.IsNullOrEmpty(ContentGrid.CheckedRowIndexs)) && ContentGrid.SelectedIndex < 0) //当选择全部时，查询还在执行，导致有数据时却显示：请选择记录！
                {
                    bAll = true;
                }

                string[] selectedRowIndex;
                if (ContentGrid.CheckBox && !string.IsNullOrEmpty(ContentGrid.CheckedRowIndexs))
                    selectedRowIndex = ContentGrid.CheckedRowIndexs.Split(',');
                else
                {
                    selectedRowIndex = new string[1];
                    selectedRowIndex[0] = ContentGrid.SelectedIndex.ToString();
                }

                string sXHList = "";
                // "All" mode runs the grid query again with the current conditions, so lines on
                // other grid pages are included.
                if (bAll == true)
                {
                    TDatabase dbErpTmp = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder tSql = new SqlBuilder(dbErpTmp);
                    tSql.Clear();
                    tSql.Add(GetQuerySql());
                    tSql.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                    DataSet ds = dbErpTmp.OpenDataSet(tSql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sXHList = sXHList + ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < selectedRowIndex.Length; i++)
                    {
                        sXHList = sXHList + ContentGrid.DataKeys[CMISproConvert.StrToInt(selectedRowIndex[i])]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                    }
                }

                // The line list is passed to the dialog with its trailing comma, for example
                // "2,5,", together with the quotation id.
                TPageParams tPagePLSZZDR = new TPageParams();
                tPagePLSZZDR.UrlPath = "CLYLZDSQOper_ZDRInfo.aspx";
                tPagePLSZZDR.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
                tPagePLSZZDR.AddString("XHList", sXHList);
                // FlagDRMXAll tells the dialog whether the list came from "all" mode ("True") or
                // from an explicit selection ("False").
                tPagePLSZZDR.AddString("FlagDRMXAll", bAll.ToString().Trim());
                // The refresh button's client id is handed over so the dialog can trigger
                // btnRefresh once the persons are saved, and the grid then shows the new values.
                tPagePLSZZDR.AddString("btnRefreshClientID", this.btnRefresh.ClientID);

                OpenDialog(tPagePLSZZDR);
            }
            else
            {
                ShowMessage("请选择记录！");
            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler to rebuild the SQL from the current conditions and clear
            // the selection before the grid is bound again; the event arguments are passed as
            // null.
            moduleGV_PageIndexChanging(null, null);
        }
    }
}

/*
 * Backs a list page for the XLXSBJCLWL material-item records, built on SingleGridBase: Page_Load
 * wires the grid, entities and target pages into the base class, and each requery rebuilds the SQL
 * through GetSQL before binding the grid. GetSQL turns the query entity's fields into filters, and
 * for the PSQK filter it asks getPSCLWL for IDs found in XLXSCLQDWL, then inlines them through
 * GetWhereEqual or GetWhereNotEqual. Toolbar handlers open dialogs, bulk-import IDs from
 * XLXSCLQDWL, or set XLXSBJCLWL_BJCLID on checked rows. Each of these ends by calling
 * moduleGV_PageIndexChanging(null, null) to rebuild the SQL and refresh the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Data;

namespace BraraRia.CableSalesQuote
{
	public partial class CLWLList : SingleGridBase 
	{
        //接口
        #region Master
        //强制类型转换
        public MasterSingleGrid Master
        {
            // The cast throws InvalidCastException if the page runs under a master page of any
            // other type.
            get { return (MasterSingleGrid)this.Page.Master; }
        }
        #endregion

		//字段变量
		private QuoteMaterial entity = new QuoteMaterial();
		//要求：必须使用此种命名方式
		private MaterialItemQuery qryEntity = new MaterialItemQuery();




		//CLWLList 页加载事件
		protected void Page_Load(object sender, System.EventArgs e)
		{
			UMID = 100860013;   //详见service系统id、菜单id说明
			UMName = "线缆销售报价材料物料"; //会自动显示在浏览器的Title
			
			//页面必须属性	
			CurMaster = Master;
			// These assignments hand the page's grid and entity instances to the base class, so
			// they must come before InitPage.
			ModuleGV = grdContentGrid;
			CurEntity = entity;
			CurQueryEntity = qryEntity;

            // The detail page and the query page the base class opens from this list.
            sURLTarget = "CLWLInfo.aspx";
            sQueryURLTarget="CLWLQuery.aspx";

			//弹出窗口大小
			PageHeight = 600;
			PageWidth = 750;
			
            //数据集主键(一般不需要修改，特殊情况如：一个查询界面任选相似条件的不同记录)
            DataKeyNames = new string[] {"XLXSBJCLWL_WLID"}; 
            
            //单一表操作默认自动删除，否则通过BeforeDelete手工删除
			CanDeleteCheckedRows = true;   //直接删除时支持复选


			//必须调用用来初始化界面以及相关事件函数
			InitPage();

            // The grid is filled only on the first request; postbacks rebind through the delete,
            // paging and refresh handlers instead.
            if (!IsPostBack)
            {
                // Null sender and args are passed because the handler only forwards them to the
                // base implementation.
                Master_OnStandardQuery(null, null);
            }
            
		}

        #region 系统隐藏的事件代码

        #region 查询
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The query fields must be loaded before GetSQL reads them through CurQueryEntity, and
            // the SQL must be on the entity before the base query and GridDataBind run.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdContentGrid, tSession);
        }
        #endregion
        #region 删除
        //单一表数删除操作中界面抓取的记部分(事务部分)
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Passes the key of the selected row to the entity as OLD_XLXSBJCLWL_WLID before the
            // base delete runs in the same database transaction.
            entity.Param.Add("OLD_XLXSBJCLWL_WLID", grdContentGrid.SelectedDataKey["XLXSBJCLWL_WLID"].ToString()); 
            base.BeforeDelete(db, ref ActionIsDone);
        }
       
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }


        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The requery after a delete runs only when the base action reports success; a false
            // result is passed straight back.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;  //一定要继续保留

            //数据查询
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Clears the selection so it cannot point at a row that the rebinding has shifted.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        #endregion
        #region 编辑、删除、查看 参数设置
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row adds its trimmed key to LinkPageParam before the base handler
                // runs, so the row's edit and view links carry the key.
                LinkPageParam.AddString("XLXSBJCLWL_WLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJCLWL_WLID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion
        #region 分页
		protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
            // Paging runs the query again, so the SQL and its parameters are rebuilt from the
            // current query fields first; the selection is cleared because row indexes restart on
            // the new page.
            InitEntityByCondition();  
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
		}
        #endregion






        #endregion



        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            // After the base delete, removes the XLXSWLHQ rows for the same material ID whose
            // XLXSWLHQ_JGBID is a single space, using the same db so the work stays in that
            // delete's transaction.
            base.AfterDelete(db, ref ActionIsDone);
            string sIDs;
            sIDs = grdContentGrid.SelectedDataKey["XLXSBJCLWL_WLID"].ToString();
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("delete from  XLXSWLHQ where 1 = 1 and XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=:pWLID");
            sql.ParamByName("pWLID").Value = sIDs;
            db.ExecSQL(sql);
        }


        //取查询SQL
        private string GetSQL()
        {
            // Builds the list query; every filter whose query field is blank is left out, and each
            // filter adds a named parameter to entity.Param.
            System.Text.StringBuilder sqlText = new System.Text.StringBuilder();

            sqlText.AppendLine(" select XLXSBJCLWL_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW,  ");
            // The XLXSBJCLWL_BJCLID column is replaced by a display text: a blank ID gives ' ', an
            // ID with no name gives "ID|(尚未使用)", otherwise "ID|name|Kg", e.g. C01 with Copper
            // gives "C01|Copper|Kg".
            sqlText.AppendLine(" (case when isnull(XLXSBJCLWL_BJCLID,' ')= ' ' then ' '  ");
            sqlText.AppendLine("    else ( case when isnull(XLXSBJCL_BJCLMC,' ')=' 'then rtrim(XLXSBJCL_BJCLID)||'|'||'(尚未使用)' else rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC)||'|'||'Kg' end ) ");
            sqlText.AppendLine("  end ) as XLXSBJCLWL_BJCLID, XLXSBJCL_BJCLMC,");
            sqlText.AppendLine(" XLXSBJCLWL_BZ,XLXSBJCLWL_WHRID,XLXSBJCLWL_WHR,XLXSBJCLWL_WHSJ ");
            sqlText.AppendLine(" from XLXSBJCLWL  ");
            sqlText.AppendLine(" left join WL on WL_WLID=XLXSBJCLWL_WLID ");
            sqlText.AppendLine(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
            sqlText.AppendLine(" where 1=1 ");
            // BJCL is compared untrimmed and matched exactly, while the fields below are trimmed
            // and matched as substrings, e.g. WLMC "cable" becomes the pattern "%cable%".
            if (!CurQueryEntity.FieldByName("BJCL").Value.Equals(""))
            {
                sqlText.AppendLine(" and XLXSBJCLWL_BJCLID = :pBJCL ");
                entity.Param.Add("pBJCL", CurQueryEntity.FieldByName("BJCL").Value);
            }
            if (!CurQueryEntity.FieldByName("WLID").Value.Trim().Equals(""))
            {
                sqlText.AppendLine(" and XLXSBJCLWL_WLID like :pWLID ");
                entity.Param.Add("pWLID","%"+ CurQueryEntity.FieldByName("WLID").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("WLMC").Value.Trim().Equals(""))
            {
                sqlText.AppendLine(" and WL_MC like :pWLMC ");
                entity.Param.Add("pWLMC", "%" + CurQueryEntity.FieldByName("WLMC").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("GGXH").Value.Trim().Equals(""))
            {
                sqlText.AppendLine(" and WL_GG like :pGGXH ");
                entity.Param.Add("pGGXH", "%" + CurQueryEntity.FieldByName("GGXH").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("TH").Value.Trim().Equals(""))
            {
                sqlText.AppendLine(" and WL_TZ like :pTH ");
                entity.Param.Add("pTH", "%" + CurQueryEntity.FieldByName("TH").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("CZ").Value.Trim().Equals(""))
            {
                sqlText.AppendLine(" and WL_CL like :pCZ ");
                entity.Param.Add("pCZ", "%" + CurQueryEntity.FieldByName("CZ").Value.Trim() + "%");
            }
            // PSQK splits the list into material IDs that appear in XLXSCLQDWL and those that do
            // not; any other non-blank value still runs getPSCLWL but adds no filter.
            if (!CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals(""))
            {
                string swlid="";
                getPSCLWL(ref swlid);
                if (CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals("已派生材料物料"))
                {
                    // The collected IDs are written into the SQL text as literals through
                    // GetWhereEqual, not as parameters.
                    sqlText.AppendLine(" and  " + GetWhereEqual("XLXSBJCLWL_WLID", swlid));
                }
                else if (CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals("未派生材料物料"))
                {
                    sqlText.AppendLine(" and  " + GetWhereNotEqual("XLXSBJCLWL_WLID", swlid));
                }
            }
            sqlText.AppendLine(" order by XLXSBJCLWL_WLID ");

            return sqlText.ToString();
        }


        /// <summary>
        /// 获取已派生材料物料
        /// </summary>
        /// <param name="sWLIDList">物料代码列表</param>
        private void getPSCLWL(ref string sWLIDList)
        {
            // Collects every non-blank material ID from the 80 columns XLXSCLQDWL_WLID01 to
            // XLXSCLQDWL_WLID80 into a comma-separated list in sWLIDList; the list stays unchanged
            // when PSQK is blank or no rows come back.
            InitEntityByCondition();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlText = new SqlBuilder(db);
            sqlText.Clear();
            if (!CurQueryEntity.FieldByName("PSQK").Value.ToString().Trim().Equals(""))
            {
                sqlText.Add("  select WLID00 from  ( ");
                // One SELECT per column, joined by UNION ALL; PadLeft gives the two-digit suffix,
                // e.g. 7 gives WLID07.
                for (int i = 1; i <= 80; i++)
                {
                    if (i > 1)
                    {
                        sqlText.Add(" union all  ");
                    }
                    sqlText.Add("  select distinct ISNULL(XLXSCLQDWL_WLID" + i.ToString().PadLeft(2, '0') + ",' ') as WLID00 from  XLXSCLQDWL where 1 = 1   ");
                }
                // Nulls were turned into ' ' above, so this outer filter drops them along with
                // real blanks.
                sqlText.Add(" ) c where 1=1 and c.WLID00 <> ' ' ");


                DataSet ds = db.OpenDataSet(sqlText);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i][0].ToString().Trim().Equals(""))
                        {
                        sWLIDList = sWLIDList + ds.Tables[0].Rows[i][0].ToString().Trim() + ",";
                        }
                    }
                    // Removes the trailing comma left by the loop, e.g. "A,B," becomes "A,B".
                    sWLIDList = sWLIDList.TrimStart(',').TrimEnd(',');
                }
            }
        }
        public string GetWhereEqual(string p_FieldName, string p_Values)
        {
            // Doubles single quotes, then turns each comma into an OR term, e.g. field F with
            // "A,B" gives "(F='A' or F='B')".
            p_Values = p_Values.Replace("'", "''");
            p_Values = p_Values.Replace(",", "' or " + p_FieldName + "='");
            p_Values = p_FieldName + "='" + p_Values + "'";
            p_Values = "(" + p_Values + ")";
            return p_Values;
        }
        public string GetWhereNotEqual(string p_FieldName, string p_Values)
        {
            // Same as GetWhereEqual but with <> joined by AND, e.g. "A,B" gives "(F<>'A' and
            // F<>'B')", which keeps the rows that match none of the IDs.
            p_Values = p_Values.Replace("'", "''");
            p_Values = p_Values.Replace(",", "' and " + p_FieldName + "<>'");
            p_Values = p_FieldName + "<>'" + p_Values + "'";
            p_Values = "(" + p_Values + ")";
            return p_Values;
        }

        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams pageParams = new TPageParams();
            //指定被打开的页面
            pageParams.UrlPath = "CLWL_DRInfo.aspx";
            // Gives OpenDialogClickBtn the client ID of btnRefreshDR, whose handler rebinds the
            // grid.
            OpenDialogClickBtn(pageParams, btnRefreshDR.ClientID.ToString());
        }
        protected void btnJGCZBDR_Click(object sender, EventArgs e)
        {
            string sErrorInfo = "将按照派生材料用量时，报价材料匹配的物料导入至材料物料，是否继续？";
            Confirm.Register("IsQD", sErrorInfo);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // Two-step confirm: while IsQD has no answer the question is asked and nothing runs;
            // "N" clears it and stops; any other answer runs the import, and a "Y" is cleared
            // first so the next click asks again.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }


                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                string sjgczbid = "";
                string sjgczbbb = "";
                string sxlid = "";
                string smc = "";
                string scllm = "";
                string scllz = "";
                string sjzmc = "";
                string sclforplm = "";
                string sclforpllz = "";
                List<string> list = new List<string>();   //存放材料物料
                int icLQDL = 0;  //材料清单栏
                // The number of XLXSCLQDWL_WLIDnn columns to read, capped at 80 to match the 80
                // columns getPSCLWL reads.
                icLQDL = XLBJDUtils.GetMaxCLQDL("", "", "");
                if (icLQDL > 80)
                {
                    icLQDL = 80;
                }

                try
                {
                    sql.Clear();
                    // The IDs already in XLXSBJCLWL go into list so the import skips them and
                    // never inserts the same ID twice in one run.
                    sql.Add("  select XLXSBJCLWL_WLID from XLXSBJCLWL  ");
                    DataSet dst = db.OpenDataSet(sql);
                    for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
                    {
                        list.Add(dst.Tables[0].Rows[i][0].ToString().Trim());   //物料代码
                    }

                    sql.Clear();
                    sql.Add(" select XLJGCZBLM_BJCLID,XLJGCZBLM_CLQDL,");
                    // Strips 第 and 列 from the column label so it can be compared with a two-digit
                    // column number, e.g. "第03列" becomes "03".
                    sql.Add("   replace(replace(XLJGCZBLM_CLQDL,'第',''),'列','') as CLQDL,");
                    sql.Add("   XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBML_JGCZBMC   ");
                    sql.Add(" from XLJGCZBLM");
                    sql.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID = XLJGCZBLM_JGCZBID    ");
                    sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID = XLJGCZBLM_BJCLID    ");
                    sql.Add(" where 1 = 1 ");
                    // Only layout rows with these type codes, a non-blank quote material, and a
                    // quote material whose XLXSBJCL_BJHQ is '2' can supply a quote material for an
                    // imported ID.
                    sql.Add(" and XLJGCZBLM_HLMLX = 'Z'    ");
                    sql.Add(" and XLJGCZBLM_ZDLMLX = '4'    ");
                    sql.Add(" and ISNULL(XLJGCZBLM_BJCLID, ' ') <> ' '    ");
                    sql.Add(" and XLXSBJCL_BJHQ = '2'     ");
                    sql.Add(" order by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH     ");
                    DataSet ds = db.OpenDataSet(sql);
                    sql.Clear();
                    sql.Add("   select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH,XLXSCLQDWL_JGCZBXH as JGCZBXH,  ");
                    // Columns 0 to 3 of this result are the four ID fields, and the trailing
                    // constant 1 absorbs the comma after the last WLID column.
                    for (int i = 1; i <= icLQDL; i++)
                    {
                        sql.Add("  XLXSCLQDWL_WLID" + i.ToString().PadLeft(2, '0') + ", ");
                    }
                    sql.Add("  1 FROM XLXSCLQDWL ");
                    sql.Add("  where 1 =1 ");
                    sql.Add("   order by JGCZBID, JGCZBBBID, JGCZBXH, DRHH ");
                    DataSet dss = db.OpenDataSet(sql);
                    if (dss != null && dss.Tables.Count > 0 && dss.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dss.Tables[0].Rows.Count; i++)
                        {
                            sjgczbid = dss.Tables[0].Rows[i]["JGCZBID"].ToString().Trim();
                            sjgczbbb = dss.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                            sxlid = dss.Tables[0].Rows[i]["DRHH"].ToString().Trim();
                            smc = dss.Tables[0].Rows[i]["JGCZBXH"].ToString().Trim();
                            // j runs over the WLID columns only, from index 4 up to the one before
                            // the trailing constant.
                            for (int j = 4; j < dss.Tables[0].Columns.Count - 1; j++)
                            {
                                sclforplm = dss.Tables[0].Rows[i][j].ToString().Trim();
                                // Turns the column index back into the column number, e.g. j = 4
                                // gives "01", the same form as CLQDL above.
                                sclforpllz = (j - 3).ToString().Trim().PadLeft(2, '0');
                                // Blank IDs and IDs already in list are skipped; an ID with no
                                // matching layout row is not inserted and not added to list, so a
                                // later row can still import it.
                                if (!list.Contains(sclforplm) && !sclforplm.Equals(""))
                                {
                                    for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                                    {
                                        // The first layout row with the same structure table,
                                        // version and column number supplies the quote material
                                        // and the name written into the note.
                                        if (ds.Tables[0].Rows[k]["XLJGCZBLM_JGCZBID"].ToString().Trim().Equals(sjgczbid) &&
                                            ds.Tables[0].Rows[k]["XLJGCZBLM_JGCZBBBID"].ToString().Trim().Equals(sjgczbbb) &&
                                            ds.Tables[0].Rows[k]["CLQDL"].ToString().Trim().Equals(sclforpllz))
                                        {
                                            scllm = ds.Tables[0].Rows[k]["XLJGCZBLM_BJCLID"].ToString().Trim();
                                            sjzmc = ds.Tables[0].Rows[k]["XLJGCZBML_JGCZBMC"].ToString().Trim();
                                            sql.Clear();
                                            sql.Add(" insert into XLXSBJCLWL(XLXSBJCLWL_WLID,XLXSBJCLWL_BZ,XLXSBJCLWL_WHR,XLXSBJCLWL_WHRID,XLXSBJCLWL_WHSJ,XLXSBJCLWL_BJCLID) ");
                                            sql.Add("values(:pWLID,:pBZ,:pWHR,:pWHRID,:pWHSJ,:pBJCLID)    ");
                                            sql.ParamByName("pWLID").Value = sclforplm;
                                            sql.ParamByName("pBZ").Value = "产生自：" + sjgczbid + "|" + sjzmc;
                                            sql.ParamByName("pWHR").Value = this.tSession.UserName;
                                            sql.ParamByName("pWHRID").Value = this.tSession.UserId;
                                            sql.ParamByName("pWHSJ").Value = DateTime.Now.ToString();
                                            sql.ParamByName("pBJCLID").Value = scllm;
                                            db.ExecSQL(sql);
                                            // Adds the new ID to list and stops searching, so the
                                            // ID is inserted once even if it appears in other
                                            // rows.
                                            list.Add(sclforplm);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception ends the import with the full exception text shown, and the
                    // grid is not refreshed.
                    ShowMessage("导入出现错误，错误信息：" + ex.ToString().Trim());
                    return;
                }
                ShowMessage("导入完成!");
                btnRefreshDR_Click(null, null);
            }
        }


        protected void btnRefreshDR_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler to rebuild the SQL, clear the selection and rebind the
            // grid.
            this.moduleGV_PageIndexChanging(null, null);
        }

        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            txtBJCLID.Value = "";
            // The dialog opens only if there are checked rows or, without them, a selected row.
            if (!grdContentGrid.CheckBox || String.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                if (grdContentGrid.SelectedIndex < 0)
                {
                    ShowMessage("请勾选处理记录！");
                    return;
                }
            }
            TPageParams pageParams = new TPageParams();
            //指定被打开的页面
            pageParams.UrlPath = "CLWL_PLSZInfo.aspx";
            // Sends the client ID of btnRefresh1 to the dialog; txtBJCLID was cleared above so
            // that handler sees only a value set after this click.
            pageParams.AddString("RefreshCtrlID", btnRefresh1.ClientID.Trim());
            OpenDialog(pageParams);
        }

        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            // Nothing is updated while txtBJCLID is blank, but the grid is still requeried below.
            if (!String.IsNullOrEmpty(txtBJCLID.Value.Trim()))
            {
                string[] sAarry;
                // Checked rows take priority; otherwise the single selected row index is used.
                if (grdContentGrid.CheckBox && !String.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
                {
                    sAarry = grdContentGrid.CheckedRowIndexs.Split(',');
                }
                else
                {
                    sAarry = new string[] { grdContentGrid.SelectedIndex.ToString() };
                }
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                db.BeginTrans();
                try
                {
                    string[] sWLIDs = new string[sAarry.Length];
                    string sWhere = "";
                    for (int i = 0; i < sAarry.Length; i++)
                    {
                        sWLIDs[i] = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sAarry[i])]["XLXSBJCLWL_WLID"].ToString().Trim();
                        // Builds one parameter per row, e.g. two rows give
                        // "(XLXSBJCLWL_WLID=:pWLID0 or XLXSBJCLWL_WLID=:pWLID1)".
                        sWhere = sWhere + (i > 0 ? " or " : "") + "XLXSBJCLWL_WLID=:pWLID" + i.ToString();
                    }
                    sWhere = "(" + sWhere + ")";

                    SqlBuilder sql = new SqlBuilder(db);
                    // When option XTF010 is "Y" the update reaches only rows whose maintainer ID
                    // is the current user; other chosen rows are left unchanged without an error.
                    if (GetOption("XTF010").Equals("Y"))
                    {
                        sql.Add("update XLXSBJCLWL set XLXSBJCLWL_BJCLID=:pBJCLID where XLXSBJCLWL_WHRID=:pWHRID and " + sWhere);
                        sql.ParamByName("pWHRID").Value = tSession.UserId;
                    }
                    else
                        sql.Add("update XLXSBJCLWL set XLXSBJCLWL_BJCLID=:pBJCLID where " + sWhere);
                    for (int i = 0; i < sWLIDs.Length; i++)
                    {
                        sql.ParamByName("pWLID" + i.ToString()).Value = sWLIDs[i];
                    }
                    sql.ParamByName("pBJCLID").Value = txtBJCLID.Value.Trim();
                    db.ExecSQL(sql);
                    db.CommitTrans();
                }
                catch (Exception err)
                {
                    txtBJCLID.Value = "";
                    // On failure the hidden value is cleared, the update is rolled back and the
                    // grid is left as it was.
                    db.RollbackTrans();
                    this.ShowMessage(err.Message);
                    return;
                }
            }
            txtBJCLID.Value = "";
            // Clears the value so a later refresh does not apply it again, then rebinds the grid
            // and updates the form area.
            this.moduleGV_PageIndexChanging(null, null);
            FormAreaUpdate();
        }

        protected void btnXLJGCZB_Click(object sender, EventArgs e)
        {
            //最多只允许勾选1条记录
            if (!grdContentGrid.CheckBox || String.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                // A selected row is enough when nothing is checked; with neither the handler
                // stops.
                if (grdContentGrid.SelectedIndex < 0)
                {
                    ShowMessage("请选择需要查看记录！");
                    return;
                }
            }
            string sWLID = "";
            string[] sIDS = grdContentGrid.CheckedRowIndexs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Two or more checked rows are refused before any ID is read.
            if (sIDS.Length >= 2)
            {
                ShowMessage("最多只允许勾选一条物料查看对应的结构尺重表信息！");
                return;
            }
            else
            {
                // A selected row takes priority over a single checked row when picking the WLID
                // sent to CLWL_XLJGCZBList.aspx.
                if (grdContentGrid.SelectedIndex >= 0)
                {
                    sWLID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJCLWL_WLID"].ToString().Trim(); ;
                }
                else
                {
                    sWLID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sIDS[0])]["XLXSBJCLWL_WLID"].ToString().Trim(); ;
                }
                TPageParams pageParams = new TPageParams();
                //指定被打开的页面
                pageParams.UrlPath = "CLWL_XLJGCZBList.aspx";
                pageParams.AddString("WLID", sWLID);
                OpenDialog(pageParams);
            }
        }
    }
}

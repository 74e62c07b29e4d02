/*
 * Lists each XLXSCLQDWL row that holds the material from page parameter WLID in any of its 80
 * material slots, joined with matching column definitions from XLJGCZBLM. GetQuerySql first finds
 * those rows. For each table and version, it works out which slot numbers hold the material and
 * turns them into column labels. These labels then pick the definition columns in the final SQL.
 * That SQL is rebuilt on the first load and on each page change, and the entity binds it to the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class CLWL_XLJGCZBList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        private StructureSizeEntity entity = new StructureSizeEntity();
        protected gtGridView ContentGrid;

        /// <summary>
        /// 获取页面Master
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return base.Master as MasterSingleGrid;
            }
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860013;
            this.UMName = "线缆销售报价材料物料";
            //初始化上层Master
            this.CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = entity;
            this.PageHeight = 600;
            this.PageWidth = 750;
            // JGCZBID is the grid key even though one table can appear with several versions and
            // rows.
            this.DataKeyNames = new[] { "JGCZBID" };//设置键值


            //屏蔽工具栏按钮
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;

            this.InitPage();

            // Double-click is cancelled on the client, and the new, view, edit and delete buttons
            // are off, so the grid only displays.
            this.ModuleGV.OnClientDblClick = "return false;";

            if (!this.IsPostBack)
            {
                // Runs the query on the first load only; paging rebuilds the SQL itself in
                // moduleGV_PageIndexChanging.
                this.Master_OnStandardQuery(null, null);//只是进入界面才进行查询
            }
        }

        /// <summary>
        /// 标准查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);
            // The SQL is set after the base handler and before binding, so GridDataBind uses text
            // built for the current WLID.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            this.entity.GridDataBind(this.ContentGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The entity SQL is rebuilt before the base paging handler, so the new page is read
            // with the same query; the selection is reset to none.
            entity.EntityTable.QuerySelSql = GetQuerySql();            
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);            
        }

        /// <summary>
        /// Builds the grid SQL in two phases. The first phase queries the database now. It finds
        /// the distinct table, version, DRHH and JGCZBXH keys whose slots hold WLID, then the slot
        /// positions for each key. The second phase only assembles text and adds parameters to
        /// entity.Param for the grid to run later.
        /// </summary>
        private string GetQuerySql()
        {
            Dictionary<string, string> WLInfo = new Dictionary<string, string>();
            WLInfo.Clear();

            string WLID = this.PageParam.GetRTrimString("WLID");
            string JGCZBID = "";
            string JGCZBBBID = "";
            string DRHH = "";
            string JGCZBXH = "";
            string col = "";

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);

            sSQL.Clear();
            sSQL.Add(" select a.JGCZBID, a.JGCZBBBID, a.DRHH, a.JGCZBXH from  ( ");
            sSQL.Add("   select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH,XLXSCLQDWL_JGCZBXH as JGCZBXH FROM XLXSCLQDWL where 1 =1  and ( ");
            // Slots XLXSCLQDWL_WLID01..80 are joined by OR, with a null slot read as a blank; the
            // i != 80 check keeps a trailing OR out.
            for (int i = 1; i <= 80; i++)
            {
                sSQL.Add("  ISNULL(XLXSCLQDWL_WLID" + i.ToString().PadLeft(2, '0') + ",' ') = :pWLID  ");
                if (i != 80)
                    sSQL.Add(" or   ");
            }
            sSQL.Add(" ) group by XLXSCLQDWL_JGCZBID ,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_DRHH,XLXSCLQDWL_JGCZBXH   ");
            sSQL.Add(") a order by JGCZBID, JGCZBBBID, DRHH ");
            sSQL.ParamByName("pWLID").Value = WLID;
            DataSet ds = dberp.OpenDataSet(sSQL);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    JGCZBID = ds.Tables[0].Rows[i]["JGCZBID"].ToString().Trim();
                    JGCZBBBID = ds.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                    DRHH = ds.Tables[0].Rows[i]["DRHH"].ToString().Trim();
                    JGCZBXH = ds.Tables[0].Rows[i]["JGCZBXH"].ToString().Trim();

                    sSQL.Clear();
                    sSQL.Add(" SELECT  ");
                    // Reads all 80 slots of one row in slot order, so result column k-1 is slot k.
                    for (int j = 1; j <= 80; j++)
                    {
                        if(j != 80)
                        {
                            sSQL.Add("  ISNULL(XLXSCLQDWL_WLID" + j.ToString().PadLeft(2, '0') + ",' '),   ");
                        }
                        else
                        {
                            sSQL.Add("  ISNULL(XLXSCLQDWL_WLID" + j.ToString().PadLeft(2, '0') + ",' ')   ");
                        }
                    }
                    sSQL.Add(" FROM XLXSCLQDWL WHERE XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID = :pJGCZBBBID ");
                    sSQL.Add("   and XLXSCLQDWL_DRHH =:pDRHH and XLXSCLQDWL_JGCZBXH =:pJGCZBXH  ");

                    sSQL.ParamByName("pJGCZBID").Value = JGCZBID;
                    sSQL.ParamByName("pJGCZBBBID").Value = JGCZBBBID ;
                    sSQL.ParamByName("pDRHH").Value = DRHH;
                    sSQL.ParamByName("pJGCZBXH").Value = JGCZBXH;

                    DataSet info = dberp.OpenDataSet(sSQL);
                    if (info != null && info.Tables.Count > 0 && info.Tables[0].Rows.Count > 0)
                    {
                        // Slot numbers holding WLID, compared as trimmed text, are collected as
                        // two-digit strings. E.g. slots 5 and 12 give '05,12,', which is trimmed
                        // to '05,12', becomes '05列,第12' and ends as '第05列,第12列'.
                        for (int k = 1;k<= info.Tables[0].Columns.Count;k++)
                        {
                            if(info.Tables[0].Rows[0][k - 1].ToString().Trim().Equals(WLID))
                            {
                                col = col + k.ToString().PadLeft(2, '0') + ",";
                            }
                        }
                        col = col.TrimStart(',').TrimEnd(',');
                        col = col.Replace(",", "列,第");
                        col = "第" + col + "列";

                        // Only the first row found for each table and version contributes labels;
                        // later rows of the same pair with other DRHH or JGCZBXH values are
                        // skipped even if the material sits in other slots.
                        if(!WLInfo.ContainsKey(JGCZBID + "|" + JGCZBBBID))
                        {
                            WLInfo.Add(JGCZBID + "|" + JGCZBBBID, col);
                        }

                        // col is reset here so the labels of one row do not carry into the next.
                        col = "";
                    }
                }
            }
            
            System.Text.StringBuilder StrSql = new System.Text.StringBuilder();
            StrSql.AppendLine(" select a.JGCZBID, a.JGCZBBBID, a.JGCZBXH, a.DRHH,b.CZBLMBH,b.CZBLMMC,b.JGCZBMC,");
            StrSql.AppendLine("   b.CLQDL,b.XLCLZLID,b.XLJGCZBLM_XLCLID,b.BJCL ");
            StrSql.AppendLine(" from (  ");
            StrSql.AppendLine("   select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH,XLXSCLQDWL_JGCZBXH as JGCZBXH FROM XLXSCLQDWL where 1 =1  and ( ");
            for (int i = 1; i <= 80; i++)
            {
                StrSql.AppendLine("  ISNULL(XLXSCLQDWL_WLID" + i.ToString().PadLeft(2, '0') + ",' ') = :pWLID  ");
                if (i != 80)
                    StrSql.AppendLine(" or   ");
            }
            StrSql.AppendLine(" ) group by XLXSCLQDWL_JGCZBID ,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_DRHH,XLXSCLQDWL_JGCZBXH   ");
            // pWLID goes into the entity parameters because the same slot filter is repeated in
            // the final SQL.
            entity.Param.Add("pWLID", WLID);
            StrSql.AppendLine(" ) a left join   ");
            StrSql.AppendLine(" (   ");
            StrSql.AppendLine("  select XLJGCZBLM_JGCZBID as JGCZBID, XLJGCZBML_JGCZBMC as JGCZBMC,XLJGCZBLM_JGCZBBBID AS JGCZBBBID, ");
            StrSql.AppendLine("       XLJGCZBLM_CZBLMBH AS CZBLMBH,XLJGCZBLM_CZBLMMC AS CZBLMMC,XLJGCZBLM_CLQDL AS CLQDL, ");
            // || joins id and name into 'id|name' display text; rtrim drops trailing blanks before
            // joining.
            StrSql.AppendLine("       XLJGCZBLM_XLCLZLID AS XLCLZLID,rtrim(XLJGCZBLM_XLCLID)||'|'||rtrim(CL.XLCLMC)  as XLJGCZBLM_XLCLID,XLJGCZBLM_XLCLID AS XLCLID, ");
            StrSql.AppendLine("        case isnull(XLJGCZBLM_BJCLID,' ') when ' ' then ' ' else rtrim(XLJGCZBLM_BJCLID)||'|'||XLXSBJCL_BJCLMC end as BJCL  ");
            StrSql.AppendLine("     from XLJGCZBLM ");
            StrSql.AppendLine("     left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID ");
            StrSql.AppendLine("     left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID ");
            StrSql.AppendLine("     left join ( ");
            // The nine material tables are stacked with a kind code, keeping only rows whose own
            // WLID column is blank, to look up the material name; kind 'DTCP' is matched as
            // 'DTCL'.
            StrSql.AppendLine("            select 'DTCL' as XLCLZLID,XLDTCLB_DTCLID as XLCLID,XLDTCLB_XLXTCLID as XLXTCLID,XLDTCLB_WLMC as XLCLMC from XLDTCLB where XLDTCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'JYCL' as XLCLZLID,XLJYCLB_JYCLID as XLCLID,XLJYCLB_XLXTCLID as XLXTCLID,XLJYCLB_WLMC as XLCLMC from XLJYCLB where XLJYCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'HTCL' as XLCLZLID,XLHTCLB_HTCLID as XLCLID,XLHTCLB_XLXTCLID as XLXTCLID,XLHTCLB_WLMC as XLCLMC from XLHTCLB where XLHTCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'KZCL' as XLCLZLID,XLKZCLB_KZCLID as XLCLID,XLKZCLB_XLXTCLID as XLXTCLID,XLKZCLB_WLMC as XLCLMC from XLKZCLB where XLKZCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'WHCL' as XLCLZLID,XLWHCLB_WHCLID as XLCLID,XLWHCLB_XLXTCLID as XLXTCLID,XLWHCLB_WLMC as XLCLMC from XLWHCLB where XLWHCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'PBCL' as XLCLZLID,XLPBCLB_PBCLID as XLCLID,XLPBCLB_XLXTCLID as XLXTCLID,XLPBCLB_WLMC as XLCLMC from XLPBCLB where XLPBCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'TCCL' as XLCLZLID,XLTCCLB_TCCLID as XLCLID,XLTCCLB_XLXTCLID as XLXTCLID,XLTCCLB_WLMC as XLCLMC from XLTCCLB where XLTCCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'RBCL' as XLCLZLID,XLRBCLB_RBCLID as XLCLID,XLRBCLB_XLXTCLID as XLXTCLID,XLRBCLB_WLMC as XLCLMC from XLRBCLB where XLRBCLB_WLID=' ' ");
            StrSql.AppendLine("                    union all ");
            StrSql.AppendLine("                   select 'FZCL' as XLCLZLID,XLFZCLB_FZCLID as XLCLID,XLFZCLB_XLXTCLID as XLXTCLID,XLFZCLB_WLMC as XLCLMC from XLFZCLB where XLFZCLB_WLID=' ' ");
            StrSql.AppendLine("               ) CL on  CL.XLCLZLID=case when XLJGCZBLM_XLCLZLID='DTCP' then 'DTCL' else XLJGCZBLM_XLCLZLID end and CL.XLCLID = XLJGCZBLM_XLCLID ");
            StrSql.AppendLine("       where 1 = 1 ");
            StrSql.AppendLine("       and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            // Keeps only definition columns with a non-blank CLQDL label, ZDLMLX '4' and a
            // quotation material whose XLXSBJCL_BJHQ is '2'; testing XLXSBJCL in the where makes
            // that left join act as a required match.
            StrSql.AppendLine("       and XLJGCZBLM_ZDLMLX='4' ");
            StrSql.AppendLine("       and XLXSBJCL_BJHQ = '2' ");
            // Starting with 1<>1 lets each table and version be appended as an OR term; with no
            // entries the subquery returns nothing and the left join leaves b's columns null for
            // every row of a.
            StrSql.AppendLine("       and (1<>1  ");
            int e = 1;
            foreach (KeyValuePair<string, string> kvp in WLInfo)
            {
                StrSql.AppendLine("      or (XLJGCZBLM_JGCZBID = :pJGCZBID" + e.ToString().Trim()
                    + " and XLJGCZBLM_JGCZBBBID =:pJGCZBBBID" + e.ToString().Trim());
                // Each term limits one table and version to the CLQDL labels built above, through
                // CMISproDataBase.GetWhereEqual; parameter names are numbered 1, 2, ... by e so
                // they stay distinct.
                StrSql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLJGCZBLM_CLQDL", kvp.Value));
                StrSql.AppendLine("       )  ");
                this.entity.Param.Add("pJGCZBID" + e.ToString().Trim(), kvp.Key.Split('|')[0]);
                this.entity.Param.Add("pJGCZBBBID" + e.ToString().Trim(), kvp.Key.Split('|')[1]);
                e++;
            }
            StrSql.AppendLine("       ) ");
            // The left join keeps every row of a; a row with several matching definition columns
            // appears once per column.
            StrSql.AppendLine(" ) b on b.JGCZBID = a.JGCZBID and b.JGCZBBBID = a.JGCZBBBID   ");
            StrSql.AppendLine("       order by JGCZBID,JGCZBBBID,JGCZBXH, DRHH,CZBLMBH  ");

            return StrSql.ToString();
        }

    }
}

using System;
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 结构尺重表目录：each row one XLJGCZBML table; opens its card, its columns (JGCZBLMList) and
    /// the Excel import (StructureWeightImportPage).
    /// </summary>
    public class JGCZBMLList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnJGCZBLM;
        protected gtToolButton btnDR;
        protected gtButton btnRefresh;
        protected gtGridView grdJGCZBML;
        protected HiddenField txtDRSJ;
        protected HiddenField txtDRLX;
        protected HiddenField txtJGCZBID;

        private StructureGaugeTable entity = new StructureGaugeTable();
        private CableWeightTableQuery queryentity = new CableWeightTableQuery();

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";
            CurMaster = Master;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            ModuleGV = grdJGCZBML;
            PageHeight = 600;
            PageWidth = 750;
            sURLTarget = "CableWeightTableInfo.aspx";
            sQueryURLTarget = "JGCZBMLQuery.aspx";
            // Tables are made by 导入; their card only shows one.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            // The card loads its record by XLJGCZBML_JGCZBID; the buttons read the others.
            DataKeyNames = new string[] { "XLJGCZBML_JGCZBID", "XLJGCZBML_JGCZBBBID", "XLJGCZBML_JGCZBMC", "XLJGCZBML_CZBJLDW",
                "XLJGCZBML_EXCEL", "XLJGCZBML_SHEET" };
            InitPage();
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdJGCZBML, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLJGCZBML_JGCZBID", grdJGCZBML.DataKeys[grdJGCZBML.SelectedIndex]["XLJGCZBML_JGCZBID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>The table's columns, contents and model index go with it, as 导入 clears them.</summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
            string sJGCZBID = grdJGCZBML.DataKeys[grdJGCZBML.SelectedIndex]["XLJGCZBML_JGCZBID"].ToString().Trim();
            SqlBuilder sSQL = new SqlBuilder(db);
            foreach (string sTable in new string[] { "XLJGCZBLM", "XLJGCZBNR", "XLXHJGCZBML", "XLXHJGCZBNR" })
            {
                sSQL.Clear();
                sSQL.Add("delete from " + sTable + " where " + sTable + "_JGCZBID=:pJGCZBID");
                sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                db.ExecSQL(sSQL);
            }
        }

        /// <summary>
        /// The tables with the query form's conditions (CableWeightTableQuery); a table saved by the
        /// card has no type and counts as 自主策划 (Z).
        /// </summary>
        private string GetQuerySql()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBBBID,XLJGCZBML_JGCZBMC,XLJGCZBML_CZBLX,XLJGCZBML_CZBJLDW, ");
            sb.AppendLine("        case XLJGCZBML_CZBJLDW when '1' then 'Kg/Km' when '2' then 'Kg/m' else ' ' end as CZBJLDW, ");
            sb.AppendLine("        XLJGCZBML_XLGGDW,XLJGCZBML_CPMLID,XLJGCZBML_FZR,XLJGCZBML_EXCEL,XLJGCZBML_SHEET,XLJGCZBML_DRSJ, ");
            sb.AppendLine("        XLJGCZBML_WHR,XLJGCZBML_WHSJ ");
            sb.AppendLine("   from XLJGCZBML where 1 = 1 ");
            if (!queryentity.FieldByName("CZBLX").IsEmpty)
            {
                sb.AppendLine("    and isnull(XLJGCZBML_CZBLX,'Z') = :pCZBLX ");
                entity.Param.Add("pCZBLX", queryentity.FieldByName("CZBLX").Value.Trim());
            }
            if (!queryentity.FieldByName("JGCZBID").IsEmpty)
            {
                sb.AppendLine("    and XLJGCZBML_JGCZBID like :pJGCZBID ");
                entity.Param.Add("pJGCZBID", "%" + queryentity.FieldByName("JGCZBID").Value.Trim() + "%");
            }
            if (!queryentity.FieldByName("JGCZBMC").IsEmpty)
            {
                sb.AppendLine("    and XLJGCZBML_JGCZBMC like :pJGCZBMC ");
                entity.Param.Add("pJGCZBMC", "%" + queryentity.FieldByName("JGCZBMC").Value.Trim() + "%");
            }
            if (!queryentity.FieldByName("CPMLID").IsEmpty)
            {
                sb.AppendLine("    and XLJGCZBML_CPMLID = :pCPMLID ");
                entity.Param.Add("pCPMLID", queryentity.FieldByName("CPMLID").Value.Trim());
            }
            // 线缆型号: the table kept for that model, or one holding it (its XLXHJGCZBML rows); 标准 likewise.
            if (!queryentity.FieldByName("SYXLXHID").IsEmpty)
            {
                sb.AppendLine("    and (XLJGCZBML_SYXLXHID = :pSYXLXHID or exists(select 1 from XLXHJGCZBML ");
                sb.AppendLine("                where XLXHJGCZBML_JGCZBID = XLJGCZBML_JGCZBID and XLXHJGCZBML_XLXHID = :pSYXLXHID)) ");
                entity.Param.Add("pSYXLXHID", queryentity.FieldByName("SYXLXHID").Value.Trim());
            }
            if (!queryentity.FieldByName("XLBZID").IsEmpty)
            {
                sb.AppendLine("    and exists(select 1 from XLXHJGCZBML where XLXHJGCZBML_JGCZBID = XLJGCZBML_JGCZBID and XLXHJGCZBML_XLBZID = :pXLBZID) ");
                entity.Param.Add("pXLBZID", queryentity.FieldByName("XLBZID").Value.Trim());
            }
            // 报价材料编码/名称: tables with a material column whose quote material's code/name holds the text.
            if (!queryentity.FieldByName("BJCLID").IsEmpty)
            {
                sb.AppendLine("    and exists(select 1 from XLJGCZBLM where XLJGCZBLM_JGCZBID = XLJGCZBML_JGCZBID and XLJGCZBLM_BJCLID like :pBJCLBM) ");
                entity.Param.Add("pBJCLBM", "%" + queryentity.FieldByName("BJCLID").Value.Trim() + "%");
            }
            if (!queryentity.FieldByName("BJCLMC").IsEmpty)
            {
                sb.AppendLine("    and exists(select 1 from XLJGCZBLM inner join XLXSBJCL on XLXSBJCL_BJCLID = XLJGCZBLM_BJCLID ");
                sb.AppendLine("                where XLJGCZBLM_JGCZBID = XLJGCZBML_JGCZBID and XLXSBJCL_BJCLMC like :pBJCLMC) ");
                entity.Param.Add("pBJCLMC", "%" + queryentity.FieldByName("BJCLMC").Value.Trim() + "%");
            }
            // 材料用量派生情况: 已派生, the table has material usage records (XLXSCLQD) made from it; 未派生, none.
            if (queryentity.FieldByName("CLYLPSQK").Value.Trim().Equals("已派生"))
                sb.AppendLine("    and exists(select 1 from XLXSCLQD where XLXSCLQD_JGCZBID = XLJGCZBML_JGCZBID) ");
            else if (queryentity.FieldByName("CLYLPSQK").Value.Trim().Equals("未派生"))
                sb.AppendLine("    and not exists(select 1 from XLXSCLQD where XLXSCLQD_JGCZBID = XLJGCZBML_JGCZBID) ");
            // 报价材料: tables with a material column of that quote material; 未设置: one without any.
            if (queryentity.FieldByName("BJCL").Value.Trim().Equals("未设置"))
            {
                sb.AppendLine("    and exists(select 1 from XLJGCZBLM where XLJGCZBLM_JGCZBID = XLJGCZBML_JGCZBID ");
                sb.AppendLine("                and isnull(XLJGCZBLM_CLQDL,' ') <> ' ' and isnull(XLJGCZBLM_BJCLID,' ') = ' ') ");
            }
            else if (!queryentity.FieldByName("BJCL").IsEmpty)
            {
                sb.AppendLine("    and exists(select 1 from XLJGCZBLM where XLJGCZBLM_JGCZBID = XLJGCZBML_JGCZBID and XLJGCZBLM_BJCLID = :pBJCLID) ");
                entity.Param.Add("pBJCLID", queryentity.FieldByName("BJCL").Value.Trim());
            }
            if (queryentity.FieldByName("PXFS").Value.Trim().Equals("1"))
                sb.AppendLine("  order by XLJGCZBML_DRSJ desc,XLJGCZBML_JGCZBID ");
            else
                sb.AppendLine("  order by XLJGCZBML_JGCZBID ");
            return sb.ToString();
        }

        /// <summary>栏目: the columns of the selected table.</summary>
        protected void btnJGCZBLM_Click(object sender, EventArgs e)
        {
            if (grdJGCZBML.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            DataKey key = grdJGCZBML.DataKeys[grdJGCZBML.SelectedIndex];
            TPageParams param = new TPageParams();
            param.UrlPath = "JGCZBLMList.aspx";
            param.AddString("JGCZBID", key["XLJGCZBML_JGCZBID"].ToString().Trim());
            // A table saved by the card has no version yet; its columns are then listed whatever
            // version the import wrote them under.
            if (!key["XLJGCZBML_JGCZBBBID"].ToString().Trim().Equals(""))
                param.AddString("JGCZBBBID", key["XLJGCZBML_JGCZBBBID"].ToString().Trim());
            param.AddString("JGCZBMC", key["XLJGCZBML_JGCZBMC"].ToString().Trim());
            OpenDialog(param);
        }

        /// <summary>
        /// 导入: material usage by quote material name (BJCLMCACT) into the selected table, or, with
        /// none selected, into a table the import makes; it writes the import time, the mode and
        /// the table back into the hidden fields and the list is queried again.
        /// </summary>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams param = new TPageParams();
            param.UrlPath = "StructureWeightImportPage.aspx";
            param.AddString("DRLX", "BJCLMCACT");
            if (grdJGCZBML.SelectedIndex >= 0)
            {
                DataKey key = grdJGCZBML.DataKeys[grdJGCZBML.SelectedIndex];
                param.AddString("JGCZBID", key["XLJGCZBML_JGCZBID"].ToString().Trim());
                param.AddString("JGCZBBBID", key["XLJGCZBML_JGCZBBBID"].ToString().Trim());
                param.AddString("CZBJLDW", key["XLJGCZBML_CZBJLDW"].ToString().Trim());
                param.AddString("EXCEL", key["XLJGCZBML_EXCEL"].ToString().Trim());
                param.AddString("SHEET", key["XLJGCZBML_SHEET"].ToString().Trim());
            }
            param.AddString("txtCallBackDRSJCID", txtDRSJ.ClientID);
            param.AddString("txtCallBackFlagCID", txtDRLX.ClientID);
            param.AddString("txtCallBackJGCZBIDCID", txtJGCZBID.ClientID);
            OpenDialogClickBtn(param, btnRefresh.ClientID);
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            Master_OnStandardQuery(null, null);
        }
    }
}

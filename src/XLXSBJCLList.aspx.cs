/*
 * Lists cable sales quote materials in a grid and guards their deletion. Page_Load configures the
 * inherited single-grid page and runs the standard query only on the first request. The standard
 * query, paging and the after-delete step each prepare the entity, then build the select text with
 * GetQuerySelSQL, which also pushes filter values into entity.Param. Before a delete, six
 * reference checks run in turn, and the first match shows a message and cancels. After the delete,
 * dependent rows in two tables are removed by the same key. A button opens a segment dialog for
 * the selected material.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.View;

namespace BraraRia.CableSalesQuote
{
	//线缆销售报价材料列表页面档
	public partial class XLXSBJCLList : N_MODEL.Page.SingleGridBase
	{
		/// <summary>
		/// Shared by every handler: its EntityTable.QuerySelSql and Param are refilled each time
		/// the grid is rebuilt, and Param also carries the key for a delete.
		/// </summary>
		private CableQuoteMaterialEntity entity = new CableQuoteMaterialEntity();
		/// <summary>
		/// Holds the filter fields read by GetQuerySelSQL: BJCLID, BJCLMC, BJCL, WQR, JGCZBLMUsed
		/// and PXFS.
		/// </summary>
		private QuoteMaterialQuery queryentity = new QuoteMaterialQuery();

		/// <summary>
		/// An explicit cast, so an InvalidCastException is thrown if the page runs under a master
		/// of another type.
		/// </summary>
		public N_MODEL.Page.MasterSingleGrid Master
		{
			get {
				return (N_MODEL.Page.MasterSingleGrid)Page.Master;
			}
		}
		protected void Page_Load(object sender, EventArgs e)
		{
			UMID = 100860012;
			UMName = T("线缆销售报价材料");

			CurMaster = Master;
			ModuleGV = grdContentGrid;

			CurEntity = entity;
			CurQueryEntity = queryentity;

			sURLTarget = "XLXSBJCLInfo.aspx";
			sQueryURLTarget = "XLXSBJCLQuery.aspx";

			PageHeight = 400;
			PageWidth = 500;

			// Every SelectedDataKey and DataKeys lookup below reads this key name, so renaming the
			// column means changing all of them.
			DataKeyNames = new string[] { "XLXSBJCL_BJCLID" };

			CanDeleteCheckedRows = true;
			// The prompt tells the user that dependent market and segment rows go too, which
			// AfterDelete carries out.
			ConfirmDelete(T("报价材料将删除，包含报价材料行情、材料行情分段，是否继续？"));

			if (!IsPostBack)
			{
				// Sort mode 0 orders by material id in GetQuerySelSQL. It is set only on the first
				// request so that a postback keeps the user's choice.
				CurQueryEntity.FieldByName("PXFS").Value = "0";
			}


			InitPage();
     
      // Fills the choice items of the XLXSBJCL_ZCSCPZ column from distinct XLZCSC rows in DBERP,
      // ordered by id. This runs on every request, postbacks included.
      TGtGridView.SetGrdColItems("DBERP", grdContentGrid.FindColumnExByFieldName("XLXSBJCL_ZCSCPZ"), 
                                " SELECT distinct XLZCSC_ZCSCID,XLZCSC_ZCSCMC FROM XLZCSC order by XLZCSC_ZCSCID ");
      
			// Only the first request loads data here; later requests rebind through the query,
			// paging and delete handlers.
			if (!IsPostBack)
				Master_OnStandardQuery(null, null);
		}

    protected override void Master_OnStandardQuery(object sender, EventArgs e)
    {
       // GetQuerySelSQL adds parameters to entity.Param, so the entity is prepared first, and the
       // SQL is assigned before the base query and the bind use it.
       this.InitEntityByCondition();
			 entity.EntityTable.QuerySelSql = this.GetQuerySelSQL(); 
       base.Master_OnStandardQuery(sender, e);
			 entity.GridDataBind(grdContentGrid, tSession);
    }

    protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
      InitEntityByCondition();
			entity.EntityTable.QuerySelSql = GetQuerySelSQL();  

			// Clears the selection so that an index from the old page does not point at a
			// different row on the new page.
			grdContentGrid.SelectedIndex = -1;

			base.moduleGV_PageIndexChanging(sender, e);
    }

   

    protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
    {
        // Passes the selected row's key to the delete through the entity's parameters.
        entity.Param.Add("XLXSBJCL_BJCLID", grdContentGrid.SelectedDataKey["XLXSBJCL_BJCLID"].ToString());
        base.BeforeDelete(db, ref ActionIsDone);
    }
    /// <summary>
    /// Returning false cancels the delete. The checks run in a fixed order, and the first one that
    /// finds a reference shows its message and stops, so at most one reason is reported.
    /// </summary>
    protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
    {
        bool b = base.Master_BeforeDeleteAction(sender, e);
        if (b == false) return false;
        string strsel = "";
        string sError1 = "";
        string sError2 = "";
        string sError3 = "";
        string sError4 = "";
        string sBJCLID = grdContentGrid.SelectedDataKey["XLXSBJCL_BJCLID"].ToString().Trim();
        // Blocks deletion when another material row names this one in XLXSBJCL_JGYBJCLID. Single
        // quotes in the key are doubled before formatting.
        strsel = string.Format(" select XLXSBJCL_BJCLID from XLXSBJCL   where XLXSBJCL_JGYBJCLID = '{0}' ", sBJCLID.Replace("'", "''"));
        if (CMISproDataBase.ExistsRecord("DBERP", strsel))
        {
            this.ShowMessage(string.Format("报价材料【{0}】已被当作加工原料使用，不允许删除！", sBJCLID));
            return false;
        }          
         
      	TDatabase db = TContextDatabases.GetDatabase("DBERP");
				SqlBuilder sql = new SqlBuilder(db);

				sql.Clear();
				// Finds XLJGCZBLM rows for this material, joined to XLJGCZBML on both the table id
				// and the version column.
				sql.Add("   select XLJGCZBLM_JGCZBID,XLJGCZBML_JGCZBMC,   ");
				sql.Add("         XLJGCZBLM_JGCZBBBID AS XLJGCZBLM_JGCZBBBID,  ");
        sql.Add("       XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC ");
				sql.Add("       from XLJGCZBLM,XLJGCZBML ");
        sql.Add("           where XLJGCZBLM_JGCZBID=XLJGCZBML_JGCZBID");
				sql.Add("       and XLJGCZBML_JGCZBBBID = XLJGCZBLM_JGCZBBBID ");
				sql.Add("       and XLJGCZBLM_BJCLID=:pBJCLID ");
				sql.Add("   order by XLJGCZBLM_JGCZBID ");
				sql.ParamByName("pBJCLID").Value = sBJCLID;
				DataSet mydataset = db.OpenDataSet(sql);
				if (mydataset.Tables[0].Rows.Count > 0)
				{
					sError1 = "报价材料涉及如下尺重表，不允许删除：" + "\r\n";

					// Each referencing row adds one line of five trimmed fields joined by "|"; for
					// example, row (T1, name, V2, 03, x) gives "T1|name|V2|03|x".
					for (int i = 0; i < mydataset.Tables[0].Rows.Count; i++)
					{
						sError1 = sError1 + mydataset.Tables[0].Rows[i][0].ToString().Trim() + "|"
                                            + mydataset.Tables[0].Rows[i][1].ToString().Trim() + "|" 
                                            + mydataset.Tables[0].Rows[i][2].ToString().Trim() + "|"
                                            + mydataset.Tables[0].Rows[i][3].ToString().Trim() + "|"
                                            + mydataset.Tables[0].Rows[i][4].ToString().Trim() + "\r\n";
					}
					this.ShowMessage(sError1);
					return false;
				}
				mydataset.Clear();

        sql.Clear();
        // Finds material lines in XLXSBJCLWL for this quote material, joined with WL for name,
        // spec and other columns.
        sql.Add("   select  XLXSBJCLWL_WLID,WL_MC,WL_GG, ");
        sql.Add("       WL_TZ,WL_CL  ");
        sql.Add("       from XLXSBJCLWL,WL ");
        sql.Add("           where XLXSBJCLWL_WLID=WL_WLID");
        sql.Add("       and XLXSBJCLWL_BJCLID=:pBJCLID ");
        sql.Add("   order by XLXSBJCLWL_WLID ");
        sql.ParamByName("pBJCLID").Value = sBJCLID;
        mydataset = db.OpenDataSet(sql);
        if (mydataset.Tables[0].Rows.Count > 0)
        {
          sError2 = "报价材料涉及如下报价材料物料，不允许删除：" + "\r\n";

          for (int i = 0; i < mydataset.Tables[0].Rows.Count; i++)
          {
            sError2 = sError2 + mydataset.Tables[0].Rows[i][0].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][1].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][2].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][3].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][4].ToString().Trim() + "\r\n";
          }
          this.ShowMessage(sError2);
          return false;
        }
        mydataset.Clear();

        sql.Clear();
        // Finds adjustment-factor settings that use this material, limited to factors whose
        // XLXSTZYZ_MXBH is 'JZJ'. Six fields are listed for each row.
        sql.Add("   select XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLCPYT_CPYTMC,");
        sql.Add("       XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_YZID,XLXSTZYZ_YZMC ");
        sql.Add("       from XLXSJGBYZZ2,XLCPYT,XLXSTZYZ ");
        sql.Add("           where XLXSJGBYZZ2_CPYT=XLCPYT_CPYT ");
        sql.Add("        and XLXSJGBYZZ2_YZID=XLXSTZYZ_YZID and XLXSTZYZ_MXBH='JZJ' and XLXSJGBYZZ2_BJCLID=:pBJCLID ");
        sql.Add("   order by XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_YZID ");
        sql.ParamByName("pBJCLID").Value = sBJCLID;
        mydataset = db.OpenDataSet(sql);
        if (mydataset.Tables[0].Rows.Count > 0)
        {
          sError3 = "报价材料涉及如下销售价格表调价因子值设置，不允许删除：" + "\r\n";

          for (int i = 0; i < mydataset.Tables[0].Rows.Count; i++)
          {
            sError3 = sError3 + mydataset.Tables[0].Rows[i][0].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][1].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][2].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][3].ToString().Trim() + "|"
                                                + mydataset.Tables[0].Rows[i][4].ToString().Trim() + "|"
                                                 + mydataset.Tables[0].Rows[i][5].ToString().Trim() + "\r\n";
          }
          this.ShowMessage(sError3);
          return false;
        }
        mydataset.Clear();

        sql.Clear();
        // Matches any XLXSJGBPZ row whose XLXSJGBPZ_BJCLIDS text contains the id anywhere, because
        // the parameter is wrapped in % on both sides.
        sql.Add("   select top 1 XLXSJGBPZ_JGBPZDH from XLXSJGBPZ ");
        sql.Add("           where XLXSJGBPZ_BJCLIDS like :pBJCLID");
        sql.ParamByName("pBJCLID").Value = "%" + sBJCLID + "%";
        mydataset = db.OpenDataSet(sql);
        if (mydataset.Tables[0].Rows.Count > 0)
        {
          sError4 = "此报价材料已经被价格目录配置使用，不允许删除！"+"\r\n";
          
          this.ShowMessage(sError4);
          return false;
        }
        mydataset.Clear();

        sql.Clear();
        // The last check reuses sError4 for its own message.
        sql.Add("   select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL ");
        sql.Add("            where XLXSBJFLBJRHQCL_BJCLID = :pBJCLID");
        sql.ParamByName("pBJCLID").Value =sBJCLID;
        mydataset = db.OpenDataSet(sql);
        if (mydataset.Tables[0].Rows.Count > 0)
        {
            sError4 = "此报价材料已经被报价分类引用，不允许删除！" + "\r\n";

            this.ShowMessage(sError4);
            return false;
        }
        mydataset.Clear();
      

				 // Reaching this point means every check found nothing, so b is true.
				 return b;
    }

    protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
    {
      // When the base step fails, the grid is neither rebuilt nor rebound.
      if (!base.Master_AfterDeleteAction(sender, e))
          return false;

			InitEntityByCondition();
			entity.EntityTable.QuerySelSql = GetQuerySelSQL(); 
			entity.GridDataBind(grdContentGrid, tSession);

			// The deleted row no longer exists, so the selection is cleared after the rebind.
			grdContentGrid.SelectedIndex = -1;

      return true;
    }

    protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
    {
        // Removes the material's rows from XLXSCLHQ and XLXSCLHQFD on the same db object the
        // delete was given, using the still-selected key, before the base step runs.
        db.ExecSQL(string.Format("delete from XLXSCLHQ where XLXSCLHQ_BJCLID ='{0}' ", grdContentGrid.SelectedDataKey["XLXSBJCL_BJCLID"].ToString().Trim().Replace("'", "''")));
        db.ExecSQL(string.Format("delete from XLXSCLHQFD where XLXSCLHQFD_BJCLID ='{0}' ", grdContentGrid.SelectedDataKey["XLXSBJCL_BJCLID"].ToString().Trim().Replace("'", "''")));
			base.AfterDelete(db, ref ActionIsDone);
		}

    protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
    {
      if (e.Row.RowType == DataControlRowType.DataRow)
      {
        // Only data rows add their trimmed key to LinkPageParam under BJCLID; header and footer
        // rows are skipped.
        LinkPageParam.AddString("BJCLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJCL_BJCLID"].ToString().Trim());
      }

      base.moduleGV_RowDataBound(sender, e);
    }

   
    /// <summary>
    /// Builds the grid's select text from the query entity's fields. As a side effect it adds each
    /// active filter value to entity.Param, so the text and the parameters have to be produced
    /// together.
    /// </summary>
    private string GetQuerySelSQL()
    {
      StringBuilder strsel = new StringBuilder();

      // JLDW is the constant 'Kg' for every row. A self-join on XLXSBJCL supplies the name of the
      // referenced material.
      strsel.AppendLine(" select A.XLXSBJCL_BJCLID, A.XLXSBJCL_BJCLMC,'Kg' as JLDW,A.XLXSBJCL_BJHQ,A.XLXSBJCL_BJJZ,A.XLXSBJCL_JTZ,A.XLXSBJCL_JLZ,A.XLXSBJCL_CLHQFD,");
      // XLXSBJCL_JGYBJCLID appears twice: first the raw id, then an "id|name" string under the
      // same alias; for example, "M01" and "Copper" give "M01|Copper".
      strsel.AppendLine(" A.XLXSBJCL_ZZSL, A.XLXSBJCL_JGYBJCLID, rtrim(A.XLXSBJCL_JGYBJCLID) || '|'|| rtrim(B.XLXSBJCL_BJCLMC) AS  XLXSBJCL_JGYBJCLID, A.XLXSBJCL_CGY,A.XLXSBJCL_HQBDPL,A.XLXSBJCL_ZCSCPZ,A.XLXSBJCL_ZCSCID, ");
      // A null XLXSBJCL_TYBZ is shown as 'N'.
      strsel.AppendLine(" A.XLXSBJCL_SFQR, A.XLXSBJCL_QYRQ,isnull(A.XLXSBJCL_TYBZ,'N') as XLXSBJCL_TYBZ,A.XLXSBJCL_TYRQ,A.XLXSBJCL_BZ, A.XLXSBJCL_WHRID, A.XLXSBJCL_WHR, A.XLXSBJCL_WHSJ ");
      strsel.AppendLine(" from XLXSBJCL A ");
      strsel.AppendLine(" LEFT JOIN XLXSBJCL B  ON B.XLXSBJCL_BJCLID = A.XLXSBJCL_JGYBJCLID ");
      // "1=1" lets every optional filter below begin with "and".
      strsel.AppendLine(" where 1=1 ");


			// A substring match; entering "CU" binds "%CU%".
			if (CurQueryEntity.FieldByName("BJCLID").Value.Trim().Equals("") == false)
			{
        strsel.AppendLine("                   and A.XLXSBJCL_BJCLID like :BJCLID "); 

				entity.Param.Add("BJCLID",  "%"+CurQueryEntity.FieldByName("BJCLID").Value.Trim()+"%");
			}

			if (CurQueryEntity.FieldByName("BJCLMC").Value.Trim().Equals("") == false)
			{
        strsel.AppendLine("                   and A.XLXSBJCL_BJCLMC like :pBJCLMC "); 

				entity.Param.Add("pBJCLMC",  "%"+CurQueryEntity.FieldByName("BJCLMC").Value.Trim()+"%");
			}

			if (CurQueryEntity.FieldByName("BJCL").Value.Trim().Equals("") == false)
			{ 

        // Unlike the two filters above, BJCL requires an exact id.
        strsel.AppendLine("           and A.XLXSBJCL_BJCLID = :pBJCL");

				entity.Param.Add("pBJCL", CurQueryEntity.FieldByName("BJCL").Value.Trim());
			}

      // Any casing of "true" limits the list to rows whose XLXSBJCL_SFQR is 'N'.
      if (CurQueryEntity.FieldByName("WQR").Value.Trim().ToUpper().Equals("TRUE"))
			{ 

        strsel.AppendLine("           and A.XLXSBJCL_SFQR='N' ");
			}

      // "Y" keeps only materials with an XLJGCZBLM row, and "N" keeps only those without one. Any
      // other value adds no filter.
      if (CurQueryEntity.FieldByName("JGCZBLMUsed").Value.Trim().Equals("Y"))
      {
          strsel.AppendLine(" and exists(select top 1 XLJGCZBLM_JGCZBID from XLJGCZBLM where XLJGCZBLM_BJCLID=A.XLXSBJCL_BJCLID)");
      }
      else if (CurQueryEntity.FieldByName("JGCZBLMUsed").Value.Trim().Equals("N"))
      {
          strsel.AppendLine(" and not exists(select top 1 XLJGCZBLM_JGCZBID from XLJGCZBLM where XLJGCZBLM_BJCLID=A.XLXSBJCL_BJCLID)");
      }

      // PXFS "1" orders by name. "0" and every other value, including empty, order by id.
      if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("0"))
			{ 
        //记录号
        strsel.AppendLine("           order by A.XLXSBJCL_BJCLID "); 
			}
			else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("1"))
			{
				strsel.AppendLine("           order by A.XLXSBJCL_BJCLMC  ");
			}
			else
      {
        strsel.AppendLine("           order by A.XLXSBJCL_BJCLID "); 
      }
				
      return strsel.ToString();
    }


    protected void btnCLHQFD_Click(object sender, EventArgs e)
    {

      // A negative SelectedIndex means no row is selected.
      if (grdContentGrid.SelectedIndex < 0)
      {
          ShowMessage("请选择处理记录");
          return;
      }

      // The dialog is offered only when the selected material's XLXSBJCL_CLHQFD flag is 'Y'.
      if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJCL where XLXSBJCL_CLHQFD='Y' and  XLXSBJCL_BJCLID='{0}'", grdContentGrid.SelectedDataKey["XLXSBJCL_BJCLID"].ToString().Trim().Replace("'", "''"))))
      {
          ShowMessage("所选报价材料无材料行情分段需要！");
            return;
      }
      bool used = false;
      string sBJCLID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJCL_BJCLID"].ToString().Trim();

      TDatabase db = TContextDatabases.GetDatabase("DBERP");
      SqlBuilder sql = new SqlBuilder(db);

      sql.Clear();
      sql.Add("   select top 1 XLXSJGBPZCLHQFD_BJCLID from XLXSJGBPZCLHQFD ");
      sql.Add("           where XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
      // used becomes true when a segment row for this material belongs to a configuration whose
      // matching XLXSJGBPZJGB row, with the same number and group, has a non-blank
      // XLXSJGBPZJGB_JGBID. isnull maps null to a blank, so null and blank both count as unset.
      sql.Add(" and exists(select 1 from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH=XLXSJGBPZCLHQFD_JGBPZDH and XLXSJGBPZJGB_CLHQZH=XLXSJGBPZCLHQFD_CLHQZH and isnull(XLXSJGBPZJGB_JGBID,' ')<>' ')");
      sql.ParamByName("pBJCLID").Value = sBJCLID;
      DataSet mydataset = db.OpenDataSet(sql);

      if (mydataset.Tables[0].Rows.Count > 0)
      {
        used = true;
      }

      // Rejects an empty trimmed key before the dialog opens.
      if (string.IsNullOrEmpty(sBJCLID))
      {
          ShowMessage("材料编码为空！！");
          return;
      }
      // Opens XLXSBJCL_HQFDList.aspx as a dialog and passes BJCLID and the USED flag computed
      // above.
      TPageParams param = new TPageParams();
      param.CallAction = TPageCallAction.Dialog;
      param.UrlPath = "XLXSBJCL_HQFDList.aspx";
      param.AddString("BJCLID", sBJCLID);
      param.AddBool("USED", used);
      OpenDialog(param);
    }
	}
}

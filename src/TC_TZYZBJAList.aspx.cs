/*
 * Shows and edits the XLXSBJDYZZA factor values of one JGBID as a pivoted grid. InitGridView reads
 * the factor list from XLXSTZYZ, adds one numeric column per factor and fills the hidden fields
 * txtTJYZList and txtFirstYZID. GetSQL then groups the rows by XLXHID, XLGGID, XLBZID, DYDJID and
 * TJDH, with one summed TZYZ_ column per factor. The YCLQDCXWSZ and CLYLZDDH conditions switch the
 * row source to XLXSCLQD or XLXSBJYLZDMX and make the grid read-only. Batch dialogs write into
 * txtTJYZValue and post back through btnRefresh1, which applies every write in one transaction.
 * Other buttons fill rows from XLXSCLQD, copy values to XLXSJGBYZZ1, or expand rows from TJYZJDKCB
 * rules.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using System.Data;
using BraraRia.N_MISPRO.Utility;
using System.Text;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调价因子按型号规格定制化PAGE
    /// </summary>
    public partial class TZYZBJAList : SingleGridBase
    {
        /// <summary>
        /// Entity whose EntityTable carries the grid's select and delete SQL, and whose Param
        /// collection receives the bind values that GetSQL and BeforeDelete add. Page_Load hands it
        /// to the base page as CurEntity.
        /// </summary>
        TZYZBJ_YZZA entity = new TZYZBJ_YZZA();
        /// <summary>
        /// Holds the query conditions. Every filter in GetSQL and in the batch handlers reads its
        /// fields through FieldByName. Boolean options are kept as the strings "True" and "False",
        /// not as bool values.
        /// </summary>
        PriceRuleModel queryentity = new PriceRuleModel();
        /// <summary>
        /// Starts with no tables, so Tables[0] can only be read after InitGridView replaces it with
        /// the XLXSTZYZ result. Column 0 of each row is the YZID that GetSQL turns into a TZYZ_
        /// column.
        /// </summary>
        DataSet dsTJYS1 = new DataSet(); // 定义一个数据集保存调价因子

        public MasterSingleGrid Master
        {
            // Exposes the master page as MasterSingleGrid so the standard toolbar buttons and the
            // Right* flags can be set. The cast throws if the page is hosted by a master of
            // another type.
            get { return (MasterSingleGrid)(object)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID also keys the GetOption lookup that sets the decimal places of JJ-type factor
            // columns in InitGridView.
            base.UMID = 100860041;
            UMName = "按型号规格电压等级标准调报价";

            // These base-page hooks are assigned on every request, postbacks included, not only on
            // the first load.
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJAInfo.aspx";
            sQueryURLTarget = "TZYZBJAQuery.aspx";
            PageHeight = 600;            
            PageWidth = 750;
            // Key names must match the aliases in GetSQL's outer select; minYZID and TJDH exist
            // only as aliases there. BeforeDelete, RowDataBound, OpenInfo, GetCLFirstYZ and
            // btnRefresh1_Click all read row values through these names.
            DataKeyNames = new string[] { "XLXSBJDYZZA_JGBID", "minYZID", "XLXSBJDYZZA_XLXHID", "XLXSBJDYZZA_XLGGID", "XLXSBJDYZZA_XLBZID", "XLXSBJDYZZA_DYDJID", "TJDH"};
            // The JGBID key stays in the data but its column is hidden, because every row carries
            // the same bound :pJGBID value.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZA_JGBID").Visible = false;
            // Defaults are applied only on the first request, so postbacks do not overwrite the
            // conditions with URL values again.
            if (!IsPostBack)
            {
                // JGBID comes from the URL when one is given, otherwise from GetDefaultJGBID. That
                // call may return "", and GetSQL then selects nothing.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else 
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                // These options are stored as the strings "False" and "True", and GetSQL compares
                // them after ToUpper. With XLXHIDJQPP set to "True", the XLXHID filter becomes an
                // exact or list match instead of a substring LIKE.
                CurQueryEntity.FieldByName("YZZWSZ").Value = "False";
                CurQueryEntity.FieldByName("RDT").Value = "False";
                CurQueryEntity.FieldByName("XLXHIDJQPP").Value = "True";
                if (!PageParam.GetRTrimString("CPML").Equals(""))
                    CurQueryEntity.FieldByName("CPMLID").Value = PageParam.GetRTrimString("CPML");
                // YCLQDCXWSZ set to "True" makes GetSQL read the XLXSCLQD rows that still lack
                // factor records, and InitControl then disables editing. When the URL does not
                // supply it, it defaults to "False".
                if (!PageParam.GetRTrimString("YCLQDCXWSZ").Equals(""))
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = PageParam.GetRTrimString("YCLQDCXWSZ");
                else
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = "False";
                // The SQDH URL value is stored as CLYLZDDH. A non-empty value switches GetSQL to
                // the XLXSBJYLZDMX rows of that SQDH and also disables editing.
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                    CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim();
                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                    CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
            }
            // Checked rows may be deleted. InitPage runs only after the hooks and query defaults
            // above are in place.
            CanDeleteCheckedRows = true;
            InitPage();            
            // With a JGBID in the URL, the query runs at once. Without one, it runs only when
            // IsDefaultExecute is set; otherwise New and Copy only show an alert until a query has
            // been made.
            if (!IsPostBack)
            {
                if(!PageParam.GetRTrimString("JGBID").Equals(""))
                    this.Master_OnStandardQuery(null, null);
                else
                {
                    if (IsDefaultExecute)
                        this.Master_OnStandardQuery(null, null);
                    else
                    {
                        // The btnTBSJ visibility is still set when no query runs, so it depends on
                        // the URL values alone at this point.
                        setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        #region 公共方法
        /// <summary>
        /// Runs a query: builds the SQL from the current conditions, lets the base handler run,
        /// binds the grid, then sets the button scripts. It also passes the current JGBID and
        /// factor list to the new-record form.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {           
            InitEntityByCondition();
            // GetSQL must be assigned before the base handler runs. GetSQL also rebuilds the
            // dynamic factor columns and the hidden factor list as a side effect.
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
            // New and Copy open the card form only when a JGBID is set; with none, they just show
            // an alert.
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
            // Button visibility is re-evaluated after every query, using the JGBID that was just
            // queried.
            setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
            InitControl();
            // The new-form parameters carry txtTJYZList and txtFirstYZID exactly as GetSQL's
            // InitGridView call just filled them, so they match the columns on screen.
            TPageParams Params = new TPageParams();
            Params.AddString("XLXSBJDYZZA_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            Params.AddString("TJYZList", txtTJYZList.Value.Trim());
            Params.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            // XLXHID is forwarded only when it came through the URL, not when it was typed into
            // the query conditions.
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                Params.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(Params);
        }

        /// <summary>
        /// 删除前设置删除语句
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The delete removes every listed factor for the selected row's
            // XLXHID/XLGGID/XLBZID/DYDJID combination within the JGBID, not just minYZID.
            // GetYZIDList turns the hidden factor list into the value handed to GetWhereEqual.
            string pYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID =:XLXSBJDYZZA_JGBID  and XLXSBJDYZZA_XLXHID=:XLXSBJDYZZA_XLXHID and XLXSBJDYZZA_XLGGID=:XLXSBJDYZZA_XLGGID and XLXSBJDYZZA_DYDJID=:XLXSBJDYZZA_DYDJID and XLXSBJDYZZA_XLBZID=:XLXSBJDYZZA_XLBZID and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZA_YZID", pYZIDList);
            // Bind values come from SelectedDataKey, so a row must be selected. Their names match
            // the :XLXSBJDYZZA_ placeholders in DeleteSql above.
            entity.Param.Add("XLXSBJDYZZA_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZA_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZA_XLXHID", grdContentGrid.SelectedDataKey["XLXSBJDYZZA_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZA_XLGGID", grdContentGrid.SelectedDataKey["XLXSBJDYZZA_XLGGID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZA_XLBZID", grdContentGrid.SelectedDataKey["XLXSBJDYZZA_XLBZID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZA_DYDJID", grdContentGrid.SelectedDataKey["XLXSBJDYZZA_DYDJID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 删除后重新绑定数据
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is rebound only when the base delete succeeded. The SQL is rebuilt because
            // the dynamic factor columns and bind values are rebuilt along with it.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Selection is cleared so no index points at a row that vanished in the delete.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        /// <summary>
        /// For each data row, loads LinkPageParam with that row's keys before the base handler
        /// runs. minYZID is passed as XLXSBJDYZZA_YZID, and the factor list and first factor travel
        /// along so the linked form knows all the columns.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZA_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZA_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZA_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZA_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZA_XLGGID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZA_XLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZA_XLBZID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZA_XLBZID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZA_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZA_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZA_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilding the SQL here re-adds the factor columns through InitGridView before the base
        /// handler pages the grid. The batch handlers also call this with null arguments as a plain
        /// refresh.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            // Selection is cleared so an index from the old page is not applied to the new one.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitControl()
        {
            // Rows from XLXSCLQD or from a CLYLZDDH list are read-only. The standard buttons are
            // disabled on every call, while the Right* flags are cleared only on the first
            // request.
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                if (!IsPostBack)
                {
                    Master.RightNewBtn = false;
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }
                Master.StandardNewButton.Enabled = false;
                Master.StandardCopyButton.Enabled = false;
                Master.StandardEditButton.Enabled = false;
                Master.StandardDeleteButton.Enabled = false;
                Master.StandardViewButton.Enabled = false;
            }
            else
            {
                // In the editable case, all five standard buttons are enabled again, which undoes
                // a disable left by an earlier query on the same page.
                Master.StandardNewButton.Enabled = true;
                Master.StandardCopyButton.Enabled = true;
                Master.StandardEditButton.Enabled = true;
                Master.StandardDeleteButton.Enabled = true;
                Master.StandardViewButton.Enabled = true;
            }
        }

        /// <summary>
        /// 验证模块权限
        /// </summary>
        /// <param name="sUMID"></param>
        /// <returns></returns>
        private Boolean CheckModule(string sUMID)
        {
            // StrToInt converts the id. Access needs both an active module and the Open right from
            // the user's rights for that id.
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight ur = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && ur.Open;
        }

        /// <summary>
        /// 设置按钮显隐
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {
            //如果调价因子为单因子并且调价单号为空时显示同步价格表按钮
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")) && !PageParam.GetRTrimString("TJYZID").Contains(",")
                && CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim().Equals("") && CheckModule("100860017")&& !PageParam.ContainsKey("XLXHID"))
                btnTBSJ.Visible = true;
            else btnTBSJ.Visible = false;
        }

        /// <summary>
        /// 返回SQL
        /// </summary>
        /// <returns></returns>
        private string GetSQL()
        {
            // InitGridView must run before anything else here. It refills dsTJYS1 and txtTJYZList,
            // which the column loops and the YZID filters below read.
            InitEntityByCondition();
            InitGridView();
            // This list is derived from the hidden field that InitGridView has just rebuilt.
            string pYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            StringBuilder sb = new StringBuilder();
            // Outer select: JGBID is the bound :pJGBID, not a column. XLBZID is shown as the id
            // and the XLBZ name joined by '|', so standard S1 named N reads "S1|N".
            sb.AppendLine(" select :pJGBID as XLXSBJDYZZA_JGBID, XLXSBJDYZZA_XLXHID as XLXHID,XLXSBJDYZZA_XLGGID as XLGGID,  ");
            sb.AppendLine(" RTRIM(XLXSBJDYZZA_XLBZID)|| '|' || RTRIM(XLBZ_XLBZLXMC) as XLBZID,XLXSBJDYZZA_DYDJID as DYDJID, ");
            sb.AppendLine(" XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID, ");
            sb.AppendLine(" XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_TJDH AS TJDH ");
            // 增加对产品目录的获取
            sb.AppendLineFormat(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC ");
            // minYZID is the smallest factor id that has a record for the row. OpenInfo and
            // RowDataBound pass it on as the row's YZID.
            sb.AppendLine(" ,minYZID");
            // One outer column per factor, in XLXSTZYZ order, matching the grid columns
            // InitGridView added.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sb.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            // The inner select groups one row per XLXHID/XLGGID/XLBZID/DYDJID/TJDH. A null TJDH
            // becomes ' ' so such rows group and key consistently.
            sb.AppendLine(" select  XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID, XLXSBJDYZZA_XLBZID, XLXSBJDYZZA_DYDJID,ISNULL(XLXSBJDYZZA_TJDH,' ') AS XLXSBJDYZZA_TJDH,min(XLXSBJDYZZA_YZID) as minYZID ");
            // A catalog row AA that matches the exact DYDJID wins. Otherwise BB, the row stored
            // with a blank DYDJID, supplies CPMLID.
            sb.AppendLine(",case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID");
            // Pivot: each factor column sums only the records of that YZID. For example, records
            // (F1, 1.5) and (F2, 3) for one combination give TZYZ_F1 = 1.5 and TZYZ_F2 = 3; a
            // factor with no record shows 0.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZA_YZID WHEN '{0}' THEN XLXSBJDYZZA_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The row source YZZA has three forms: XLXSCLQD rows still missing factor records, the
            // XLXSBJYLZDMX rows of a CLYLZDDH joined to existing values, or XLXSBJDYZZA itself.
            // All three expose the same XLXSBJDYZZA_ column names, so the joins and filters below
            // apply unchanged.
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
            {
                // Entries of txtTJYZList look like "id|name(unit)", and the id is the part before
                // the first '|'. An empty list still yields one empty entry after Split.
                string[] yzList = txtTJYZList.Value.Split(',');
                sb.AppendLine(" ,XLXSCLQD_XH as CLQDXH from (");
                // XLXSCLQD rows get the first factor id as a placeholder YZID and YZZ 0, so each
                // appears once in the pivot with every column at 0. Quotes are doubled inside the
                // literal.
                sb.AppendLine(string.Format(" select :pJGBID as XLXSBJDYZZA_JGBID,XLXSCLQD_XLXHID as XLXSBJDYZZA_XLXHID,XLXSCLQD_XLGGID as XLXSBJDYZZA_XLGGID,XLXSCLQD_XLBZID as XLXSBJDYZZA_XLBZID,XLXSCLQD_DYDJID as XLXSBJDYZZA_DYDJID,' '  AS  XLXSBJDYZZA_TJDH,'{0}' as XLXSBJDYZZA_YZID,0 as XLXSBJDYZZA_YZZ,XLXSCLQD_XH", txtFirstYZID.Value.Trim().Replace("'", "''")));
                sb.AppendLine("   from XLXSCLQD ");
                sb.AppendLine("   where 1=1 ");
                // One NOT EXISTS is added per listed factor, so a XLXSCLQD combination is kept
                // only when none of the listed factors has a record for it yet.
                for (int i = 0; i < yzList.Length; i++)
                {
                    sb.AppendLine(" and not exists(select 1 from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_XLXHID=XLXSCLQD_XLXHID and XLXSBJDYZZA_XLGGID=XLXSCLQD_XLGGID");
                    sb.AppendLine(string.Format(" and XLXSBJDYZZA_YZID='{0}' ", yzList[i].Split('|')[0].Replace("'", "''")));
                    sb.AppendLine("                     and XLXSBJDYZZA_XLBZID=XLXSCLQD_XLBZID and XLXSBJDYZZA_DYDJID=XLXSCLQD_DYDJID)");
                }
                // Restricts the source to XLXSCLQD rows whose WPID is the literal 'ZZZZ'.
                sb.AppendLine(" and XLXSCLQD_WPID='ZZZZ' ) YZZA");
            }
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                // This mode has no XLXSCLQD sequence, so CLQDXH is 0.
                sb.AppendLine(" ,0 as CLQDXH from ( ");
                sb.AppendLine("  select :pJGBID as XLXSBJDYZZA_JGBID,XLXSBJYLZDMX_XLXHID as XLXSBJDYZZA_XLXHID,");
                sb.AppendLine("         XLXSBJYLZDMX_XLGGID as XLXSBJDYZZA_XLGGID,XLXSBJYLZDMX_XLBZID as XLXSBJDYZZA_XLBZID,");
                sb.AppendLine("         XLXSBJYLZDMX_DYDJID as XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_TJDH,");
                //如果不存在以及空，则默认值为第一个YZ,有的话则取数据库中YZ
                sb.AppendLineFormat(" case when isnull(XLXSBJDYZZA_YZID,' ') = ' ' then  '{0}' else  XLXSBJDYZZA_YZID end as XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ", txtFirstYZID.Value.Trim().Replace("'", "''"));
                sb.AppendLine("         from (");
                // Distinct is needed because one combination can repeat within a SQDH. The left
                // join keeps combinations that have no value yet; they get a null YZID and YZZ 0.
                sb.AppendLine("         select distinct ");
                sb.AppendLine("         XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJDYZZA_JGBID,XLXSBJDYZZA_YZID,isnull(XLXSBJDYZZA_YZZ,0) as XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH  ");
                sb.AppendLine("         from XLXSBJYLZDMX   ");
                // The JGBID test sits in the join, not in the WHERE, so missing values do not drop
                // the SQDH row.
                sb.AppendLine("         left join XLXSBJDYZZA on XLXSBJDYZZA_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSBJDYZZA_XLGGID = XLXSBJYLZDMX_XLGGID   ");
                sb.AppendLine("                               and XLXSBJDYZZA_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSBJDYZZA_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSBJDYZZA_JGBID = :pJGBID   ");
                //根据调价因子过滤数据
                if (!string.IsNullOrEmpty(pYZIDList))
                {
                    // The factor filter also sits in the join condition. Records of unlisted
                    // factors are ignored, while the SQDH row itself stays.
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZA_YZID", pYZIDList));
                }
                sb.AppendLine("         where XLXSBJYLZDMX_SQDH = :pSQDH  ");
                sb.AppendLine("         ) ab ");
                sb.AppendLine("         ) YZZA ");
                // pSQDH is bound only in this branch, the only one whose SQL uses it.
                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
            }
            else
                sb.AppendLine(" ,0 as CLQDXH from XLXSBJDYZZA YZZA");
            //型号&规格&电压&标准排序时,只关联一次型号表
            bool bXLXSBJXLGGTHB = XLBJDUtils.IsSpecHistorySyncEnabled();
            // XLXHB and XLDYDJB are joined once here so the XLXHB_ and XLDYDJB_ filters below can
            // use them.
            sb.AppendLine(" left join XLXHB on XLXHB_XLXHID=YZZA.XLXSBJDYZZA_XLXHID");
            sb.AppendLine(" left join XLDYDJB on XLDYDJB_DYDJID=YZZA.XLXSBJDYZZA_DYDJID");
            // With the spec history option on, XLGGB is reached through XLXSBJXLGGTHB's mapped
            // spec id. Otherwise the spec id is matched after replacing '*' with '×', so "3*2.5"
            // looks up "3×2.5". Both paths also require XLGGJDGZ to match, treating a null XLXHB
            // value as '0'.
            if (bXLXSBJXLGGTHB)
            {
                sb.AppendLine(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGID = YZZA.XLXSBJDYZZA_XLGGID");
                sb.AppendLine(" left join XLGGB on XLGGB_XLGGID=XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            }
            else 
            {
                sb.AppendLine(" left join XLGGB on XLGGB_XLGGID=REPLACE(YZZA.XLXSBJDYZZA_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");          
            }
            
            // XLDTJMZHB supplies DTJM1 for the ZJMS/ZJMZ range filters.
            sb.AppendLine(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID "); 
            //增加 产品目录
            sb.AppendLine("   left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZA.XLXSBJDYZZA_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZA.XLXSBJDYZZA_DYDJID, ' ')  ");
            // BB is the fallback catalog row, the one stored with a blank DYDJID.
            sb.AppendLine("   left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZA.XLXSBJDYZZA_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   ");
            // Without a JGBID, 1<>1 makes the query return no rows instead of rows from every
            // JGBID.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where YZZA.XLXSBJDYZZA_JGBID = :pJGBID ");
            }
            // When XLXHIDJQPP is not "TRUE", XLXHID is a substring match, so "A1" also finds
            // "XA12". Otherwise it is an exact match, or a list match when the value holds two or
            // more comma-separated ids.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sb.AppendLine(" \r\n and YZZA.XLXSBJDYZZA_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                string sXLXHIDStr = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if(!string.IsNullOrEmpty(sXLXHIDStr))
                {
                    string[] sXLXHIDArr = sXLXHIDStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // For example, "A1,B2" splits into two entries and goes to GetWhereEqual as a
                    // list, while "A1" is bound as :pXLXHID.
                    if (sXLXHIDArr.Length >= 2)
                    {
                        sb.AppendLine(" \r\n  and " + CMISproDataBase.GetWhereEqual("YZZA.XLXSBJDYZZA_XLXHID", sXLXHIDStr));
                    }
                    else
                    {
                        sb.AppendLine("  \r\n and YZZA.XLXSBJDYZZA_XLXHID = :pXLXHID ");
                        entity.Param.Add("pXLXHID", sXLXHIDStr);
                    }
                }
            }
            // DYDJID goes through GetWhereEqual and applies to the source rows before grouping.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZA.XLXSBJDYZZA_DYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim()));
            }
            // TJDH narrows the source rows. With the XLXSCLQD source, every TJDH is ' '.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
            {
                sb.AppendLine(" and YZZA.XLXSBJDYZZA_TJDH = :pTJDH ");
                entity.Param.Add("pTJDH", CurQueryEntity.FieldByName("TJDH").Value.Trim());
            }
            // CPYT, XLTXID, CZCL, RDT and DTCLID all filter on the joined XLXHB row, so a model
            // without an XLXHB row fails any of them.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
            {
                sb.AppendLine(" and XLXHB_CPYT = :pCPYT ");
                entity.Param.Add("pCPYT", CurQueryEntity.FieldByName("CPYT").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXHB_XLTXID", CurQueryEntity.FieldByName("XLTXID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CZCL").Value.Trim()))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXHB_KZCLID", CurQueryEntity.FieldByName("CZCL").Value.Trim()));
            }
            // RDT set to "TRUE" keeps only rows with XLXHB_RDT = 'Y', treating null as 'N'.
            if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and isnull(XLXHB_RDT,'N')='Y' ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                sb.AppendLine(" and XLXHB_DTCLID = :pDTCLID ");
                entity.Param.Add("pDTCLID", CurQueryEntity.FieldByName("DTCLID").Value.Trim());
            }
            // DYDJFL filters on the joined XLDYDJB row, and XLJGID filters on the joined XLGGB
            // row.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
            {
                sb.AppendLine(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                entity.Param.Add("pDYDJFL", CurQueryEntity.FieldByName("DYDJFL").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
            {
                sb.AppendLine(" and XLGGB_XXJGID = :pXLJGID ");
                entity.Param.Add("pXLJGID", CurQueryEntity.FieldByName("XLJGID").Value.Trim());
            }
            // XLGG is a substring match on the stored spec id.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGG").Value.Trim()))
            {
                sb.AppendLine(" and YZZA.XLXSBJDYZZA_XLGGID like :pXLGGID ");
                entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGG").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLBZID").Value.Trim()))
            {
                sb.AppendLine(" and YZZA.XLXSBJDYZZA_XLBZID = :pXLBZID ");
                entity.Param.Add("pXLBZID", CurQueryEntity.FieldByName("XLBZID").Value.Trim());
            }
            // Keeps only the records of listed factors, so unlisted factors neither create rows
            // nor affect minYZID.
            if (!string.IsNullOrEmpty(pYZIDList))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZA.XLXSBJDYZZA_YZID", pYZIDList));
            }
            //增加对截面的过滤
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
            {
                // ZJMS and ZJMZ bound DTJM1 inclusively; empty or "0" means no bound. For example,
                // ZJMS 10 and ZJMZ 50 keep 10 through 50, and a spec without an XLDTJMZHB match,
                // whose DTJM1 is null, drops out.
                sb.AppendLine(" and XLDTJMZHB_DTJM1>=:pZJMS ");
                entity.Param.Add("pZJMS", CurQueryEntity.FieldByName("ZJMS").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
            {
                sb.AppendLine(" and XLDTJMZHB_DTJM1<=:pZJMZ ");
                entity.Param.Add("pZJMZ", CurQueryEntity.FieldByName("ZJMZ").Value.Trim());
            }
            //只有调价表为空的型号和规格
            if (CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().ToUpper().Equals("TRUE"))
            {
                // YZZWSZ set to "TRUE" keeps only records whose value is 0 for one of the listed
                // factors. Because this filter runs before grouping, a combination appears when
                // any listed factor holds 0, and its columns then sum only those zero records.
                // With no factors, the filter is skipped.
                if (dsTJYS1.Tables[0].Rows.Count > 0)
                {
                    sb.AppendLine(" and (");
                for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
                {
                    if(i==0)
                        sb.AppendLine(string.Format(" (YZZA.XLXSBJDYZZA_YZID='{0}' and YZZA.XLXSBJDYZZA_YZZ=0) ", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
                    else
                        sb.AppendLine(string.Format(" or (YZZA.XLXSBJDYZZA_YZID='{0}' and YZZA.XLXSBJDYZZA_YZZ=0) ", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
                }
                sb.AppendLine(" )");
                }
            }
            // TJDH and both catalog ids are in the GROUP BY because they are selected without
            // aggregation. In XLXSCLQD mode, the sequence XLXSCLQD_XH is added for ordering.
            sb.AppendLine(" group by YZZA.XLXSBJDYZZA_XLXHID, YZZA.XLXSBJDYZZA_XLGGID, YZZA.XLXSBJDYZZA_XLBZID,YZZA.XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_TJDH,AA.XLXSBJTJXHML_CPMLID,BB.XLXSBJTJXHML_CPMLID ");
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                sb.AppendLine(" ,YZZA.XLXSCLQD_XH ");
            sb.AppendLine(" ) a ");
            // XLBZ supplies the standard name for the "id|name" display column.
            sb.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSBJDYZZA_XLBZID ");
            // Outside XLXSCLQD mode, XLXSCLQD is joined only so rows can be ordered by
            // XLXSCLQD_XH. In that mode the inner query already carries CLQDXH.
            if (!CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                sb.AppendLine(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDYZZA_XLXHID and XLXSCLQD_XLGGID=XLXSBJDYZZA_XLGGID and XLXSCLQD_XLBZID=XLXSBJDYZZA_XLBZID and XLXSCLQD_DYDJID=XLXSBJDYZZA_DYDJID");
            #region 增加对材料清单目录的过滤
            // XLXSCPML is joined on the resolved CPMLID, so the catalog name and the CPMLID filter
            // use the same value.
            sb.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID ");
            sb.AppendLine(" where 1=1 ");
            // An empty CPMLID applies no filter. The literal 空 keeps rows without a catalog, and
            // any other value must match exactly.
            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    sb.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '");
                }
                else
                {
                    sb.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=:pCPMLID");
                    entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value);
                }
            }
            #endregion
            // Rows sort by XLXHID, then by the XLXSCLQD sequence, taken from the joined XLXSCLQD
            // or from CLQDXH depending on the mode.
            if (!CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                sb.AppendLine(" order by XLXSBJDYZZA_XLXHID,XLXSCLQD_XH");
            else
                sb.AppendLine(" order by XLXSBJDYZZA_XLXHID,CLQDXH");
            // :pJGBID appears in the outer select, the source queries and the WHERE, so it is
            // bound once for all of them.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return sb.ToString();
        }

        /// <summary>
        /// 动态初始化GridView列
        /// </summary>
        private void InitGridView()
        {
            // Reads the factors of this JGBID with MXBH 'BJD' and TJYS 'A', ordered by YZID and
            // then XSXH. This order fixes the grid column order and which factor counts as the
            // first.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Clear();
            qry.Add(" select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            qry.Add(" from XLXSTZYZ");
            qry.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='A' ");
            qry.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            // A TJYZID URL value restricts the factors. It may hold several ids, which
            // GetWhereEqual receives as given.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                //设置不同的调价因子
                qry.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            qry.Add(" order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH ");
            qry.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(qry);
            // Kept in the field so GetSQL can loop over the same factor rows right after this
            // call.
            dsTJYS1 = ds;
            // Cleared before appending because the hidden field keeps its posted value; otherwise
            // each call would add the factors again.
            txtTJYZList.Value = ""; //初始化
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The first factor becomes txtFirstYZID. It serves as the placeholder YZID for
                // rows without records and as the guard in btnDRCLQD_Click.
                if(i==0)
                    this.txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string JJMS = "";

                // JJFS sets the unit suffix and the decimals. "JJ" gives "(元)" with decimals from
                // the BJU056 option, and int.Parse throws if that option is not a number. "MX" and
                // "DX" give "(X)" with 4 decimals; anything else gives "(%)" with 2.
                int dec = 2;
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    JJMS = "(元)";
                    dec = int.Parse(GetOption(base.UMID, "BJU056"));
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    JJMS = "(X)";
                    dec = 4;
                }
                else
                {
                    JJMS = "(%)";
                    dec = 2;
                }
                // Column TZYZ_<id> matches the alias that GetSQL emits. The header drops "(X)" but
                // keeps the other suffixes, so a DX factor N is headed "N" while a JJ factor N
                // reads "N(元)". Each column is 80 wide.
                AddColumn(string.Format("TZYZ_{0}", ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + JJMS.Replace("(X)", ""), dec, 80);
                // Builds "id|name(unit)," entries. Two factors, F1 of type JJ and F2 of another
                // type, give "F1|N1(元),F2|N2(%)" once the trailing comma is trimmed.
                txtTJYZList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + JJMS + ",";
            }
            this.txtTJYZList.Value = txtTJYZList.Value.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// 取得默认的调价表
        /// </summary>
        private string GetDefaultJGBID()
        {
            // Returns the lowest XLXSJGB JGBID with MXBH 'BJD' and TJYS 'A', or "" when there is
            // none, which GetSQL then turns into an empty result.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='A' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// 打开详细
        /// </summary>
        /// <param name="tpCallAction"></param>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ)
        {
            // Opens TZYZBJAInfo.aspx for the selected row. It reads DataKeys at SelectedIndex, so
            // a row must be selected. minYZID is sent as the row's YZID, together with the factor
            // list and the read-only flag.
            TPageParams Params = new TPageParams();
            Params.UrlPath = "TZYZBJAInfo.aspx";
            Params.AddString("XLXSBJDYZZA_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_JGBID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLXHID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_XLGGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLGGID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_XLBZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLBZID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_DYDJID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_YZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            Params.AddString("TJYZList", txtTJYZList.Value.Trim());
            Params.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            Params.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            Params.CallAction = tpCallAction;
            OpenDialog(Params);
        }

        /// <summary>
        /// Same as the overload above, but with an explicit YZID, used when GetCLFirstYZ found a
        /// stored factor for the row.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ, string sYZID)
        {
            TPageParams Params = new TPageParams();
            Params.UrlPath = "TZYZBJAInfo.aspx";
            Params.AddString("XLXSBJDYZZA_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_JGBID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLXHID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_XLGGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLGGID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_XLBZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLBZID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_DYDJID"].ToString().Trim());
            Params.AddString("XLXSBJDYZZA_YZID", sYZID);
            Params.AddString("TJYZList", txtTJYZList.Value.Trim());
            Params.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            Params.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            Params.CallAction = tpCallAction;
            OpenDialog(Params);
        }

        /// <summary>
        /// Looks up a stored YZID among the listed factors for the selected row's combination
        /// within its JGBID. It returns the first row the query yields, or "" when the combination
        /// has no record of those factors yet.
        /// </summary>
        private string GetCLFirstYZ()
        {
            string sJGBID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_JGBID"].ToString().Trim();
            string sXLXHID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLXHID"].ToString().Trim();
            string sXLGGID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLGGID"].ToString().Trim();
            string sXLBZID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_XLBZID"].ToString().Trim();
            string sDYDJID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZA_DYDJID"].ToString().Trim();
            string sYZList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            string sSQL = @"select XLXSBJDYZZA_YZID from XLXSBJDYZZA where XLXSBJDYZZA_XLXHID = :pXLXHID and XLXSBJDYZZA_XLGGID = :pXLGGID
                                            and XLXSBJDYZZA_XLBZID = :pXLBZID and XLXSBJDYZZA_DYDJID =:pDYDJID  and XLXSBJDYZZA_JGBID = :pJGBID and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZA_YZID", sYZList);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Add(sSQL);
            qry.ParamByName("pXLXHID").Value = sXLXHID;
            qry.ParamByName("pXLGGID").Value = sXLGGID;
            qry.ParamByName("pXLBZID").Value = sXLBZID;
            qry.ParamByName("pDYDJID").Value = sDYDJID;
            qry.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// 检查是否存在调价因子加点扩充的规则
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <param name="sYZID"></param>
        /// <returns></returns>
        private DataSet CheckTJYZJDKC(string sJGBID,string sYZID)
        {
            // Returns at most one TJYZJDKCB rule of factor sYZID whose expansion would collide. In
            // such a rule, the source model (KCQ) and the target model (KCH) both already hold
            // records of this factor for the same spec and standard. The target DYDJID is the
            // rule's KCHDYDJID or, when that is blank, the source DYDJID.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Clear();
            qry.Add("   select top 1 TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,b.XLXSBJDYZZA_XLGGID,b.XLXSBJDYZZA_XLBZID,b.XLXSBJDYZZA_DYDJID ");
            qry.Add("       from TJYZJDKCB ");
            // Alias a is the source model's record and b is the target model's existing record.
            // Both are left joins, but the WHERE comparisons on a and b drop any rule that lacks
            // either.
            qry.Add("      left join XLXSBJDYZZA a on a.XLXSBJDYZZA_JGBID=:pJGBID and a.XLXSBJDYZZA_XLXHID=TJYZJDKCB_KCQXLXHID and a.XLXSBJDYZZA_YZID=:pYZID ");
            qry.Add("      left join XLXSBJDYZZA b on b.XLXSBJDYZZA_JGBID=:pJGBID and b.XLXSBJDYZZA_XLXHID=TJYZJDKCB_KCHXLXHID and b.XLXSBJDYZZA_YZID=:pYZID ");
            qry.Add("      left join XLXHB on XLXHB_XLXHID=a.XLXSBJDYZZA_XLXHID ");
            // Here the spec for the section and structure tests is always matched through the '*'
            // to '×' replacement.
            qry.Add("      left join XLGGB on XLGGB_XLGGID=REPLACE(a.XLXSBJDYZZA_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            qry.Add("      left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
            qry.Add("          where TJYZJDKCB_YZID =:pYZID and a.XLXSBJDYZZA_XLGGID=b.XLXSBJDYZZA_XLGGID ");
            qry.Add("                  and a.XLXSBJDYZZA_XLBZID=b.XLXSBJDYZZA_XLBZID ");
            qry.Add("                  and (case when (TJYZJDKCB_KCHDYDJID <>' ') then TJYZJDKCB_KCHDYDJID else a.XLXSBJDYZZA_DYDJID  end )=b.XLXSBJDYZZA_DYDJID");
            // The voltage case scores 1 when the rule's DYDJID equals the source DYDJID, and 2
            // when the rule's is blank and the source's is not. Anything else scores -999 and is
            // excluded.
            qry.Add("     and      (  ");
            qry.Add("                  case  WHEN  TJYZJDKCB_DYDJID=isnull(a.XLXSBJDYZZA_DYDJID,' ') then 1  ");
            qry.Add("                  when TJYZJDKCB_DYDJID= ' ' and  isnull(a.XLXSBJDYZZA_DYDJID,' ') <> ' ' then 2    ");
            qry.Add("                  else -999 end   ");
            qry.Add("           ) <> -999 ");
            // The section DTJM1, taken as 0 when missing, must be at least ZXJMXX and at most
            // ZXJMSX, where ZXJMSX 0 means no upper bound. For example, XX 10 with SX 0 matches
            // any section from 10, and XX 10 with SX 50 matches 10 to 50.
            qry.Add("    and TJYZJDKCB_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((TJYZJDKCB_ZXJMSX<>0 and TJYZJDKCB_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or TJYZJDKCB_ZXJMSX=0)");
            qry.Add(" and ( ");
            // The rule's XXJGID must match the spec's XXJGID, or be ' ' to match any.
            qry.Add(" TJYZJDKCB_XXJGID=isnull(XLGGB_XXJGID,' ') or TJYZJDKCB_XXJGID=' ' ");
            qry.Add(" )");
            //增加判断，已经是扩充数据不再进行扩充
            qry.Add("                  and isnull(b.XLXSBJDYZZA_JDKCBZ,'N') = 'N'  ");
            // Target records already flagged JDKCBZ 'Y' are not counted. The rows that
            // btnTJYZJDKC_Click deletes before re-expanding therefore never block it.
            qry.ParamByName("pJGBID").Value = sJGBID;
            qry.ParamByName("pYZID").Value = sYZID;
            return db.OpenDataSet(qry);
        }
        #endregion

        #region 页面交互事件      
        /// <summary>
        /// Opens the detail dialog in a mode chosen by the row source. XLXSCLQD rows open
        /// view-only. CLYLZDDH rows open in Add mode with their stored factor, or view-only when
        /// none is stored. Ordinary rows open for editing.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            InitEntityByCondition();
            // InitEntityByCondition runs first so the mode tests read the current conditions.
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                OpenInfo(TPageCallAction.View, "Y");
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                string sFirstYZ = GetCLFirstYZ();
                if (!sFirstYZ.Equals(""))
                    OpenInfo(TPageCallAction.Add, "N", sFirstYZ);
                else
                    OpenInfo(TPageCallAction.View, "Y");
            }
            else
                OpenInfo(TPageCallAction.Edit, "N");
        }

        /// <summary>
        /// 页面点击刷新时调用
        /// </summary>
        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            // Applies the factor values that a batch dialog left in txtTJYZValue, as
            // comma-separated "id|value|flag" entries. A flag of "Y" adds the value to the stored
            // YZZ; anything else replaces it. Checked rows are handled one by one; with none
            // checked, the whole filtered set is updated.
            InitEntityByCondition();
            #region 批量设置
            // CheckedRowIndexs is a comma-separated list of row indexes, and "" means nothing is
            // checked.
            if (!grdContentGrid.CheckedRowIndexs.Equals(""))   //如果有选中的记录，则设置选中的记录，否则是设置全部记录
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder qry = new SqlBuilder(db);
                try
                {
                    // All writes for all rows and factors share one transaction. Any exception
                    // rolls back the whole batch and shows its message.
                    db.BeginTrans();
                    string[] ArrIndex = grdContentGrid.CheckedRowIndexs.Split(new char[] { ',' });
                    for (int i = 0; i < ArrIndex.Length; i++)
                    {
                        // Indexes go through StrToInt and index DataKeys, so they refer to rows of
                        // the currently bound page.
                        string pJGBID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(ArrIndex[i])]["XLXSBJDYZZA_JGBID"].ToString().Trim();
                        string pXLXHID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(ArrIndex[i])]["XLXSBJDYZZA_XLXHID"].ToString().Trim();
                        string pXLGGID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(ArrIndex[i])]["XLXSBJDYZZA_XLGGID"].ToString().Trim();
                        string pXLBZID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(ArrIndex[i])]["XLXSBJDYZZA_XLBZID"].ToString().Trim();
                        string pDYDJID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(ArrIndex[i])]["XLXSBJDYZZA_DYDJID"].ToString().Trim();
                        string pTJDH = grdContentGrid.DataKeys[CMISproConvert.StrToInt(ArrIndex[i])]["TJDH"].ToString().Trim();
                        // Blank entries, such as the one after a trailing comma, are skipped
                        // below.
                        string[] pTJYZ = txtTJYZValue.Value.Split(',');
                        for (int j = 0; j < pTJYZ.Length; j++)
                        {
                            if (!pTJYZ[j].Trim().Equals(""))
                            {
                                // no_Existed is set only in CLYLZDDH mode, where a row may come
                                // from XLXSBJYLZDMX without a stored record. In the other modes it
                                // stays false.
                                bool no_Existed = false;
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                                {
                                    // Values are embedded as literals with their quotes doubled,
                                    // and ExistsRecord then checks for this combination's record
                                    // of the factor.
                                    string sqlCL = @"select 1 from XLXSBJDYZZA where XLXSBJDYZZA_XLXHID = '{0}' and XLXSBJDYZZA_XLGGID = '{1}'
                                            and XLXSBJDYZZA_XLBZID = '{2}' and XLXSBJDYZZA_DYDJID ='{3}'  and XLXSBJDYZZA_JGBID = '{4}' and XLXSBJDYZZA_YZID = '{5}' ";
                                    sqlCL = string.Format(sqlCL, pXLXHID.Replace("'", "''"), pXLGGID.Replace("'", "''"), pXLBZID.Replace("'", "''"), pDYDJID.Replace("'", "''"), pJGBID.Replace("'", "''"), pTJYZ[j].Split('|')[0].Trim().Replace("'", "''"));
                                    if (!CMISproDataBase.ExistsRecord("DBERP", sqlCL))
                                        no_Existed = true;
                                }
                                // Inserts when the row comes from XLXSCLQD or has no record yet;
                                // this insert leaves TJDH unset. Otherwise the existing record is
                                // replaced or added to.
                                if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || no_Existed)
                                {
                                    qry.Clear();
                                    qry.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                                    qry.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                    qry.ParamByName("pJGBID").Value = pJGBID;
                                    qry.ParamByName("pXLXHID").Value = pXLXHID;
                                    qry.ParamByName("pXLGGID").Value = pXLGGID;
                                    qry.ParamByName("pXLBZID").Value = pXLBZID;
                                    qry.ParamByName("pDYDJID").Value = pDYDJID;
                                    qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                    // A value that StrToFloat cannot parse becomes 0.
                                    qry.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(pTJYZ[j].Split('|')[1], 0);
                                    qry.ParamByName("pWHR").Value = tSession.UserName;
                                    qry.ParamByName("pWHRID").Value = tSession.UserId;
                                    qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                    db.ExecSQL(qry);
                                    //同步线型型号&规格&电压&标准关系表
                                    if (!string.IsNullOrEmpty(pXLGGID) && !pXLGGID.Trim().Equals(""))
                                    {
                                        // The spec sync runs for each inserted spec inside the
                                        // same transaction, through the db handle.
                                        XLBJDUtils.SyncSpecHistoryOne(db, pXLGGID, tSession);
                                    }

                                }
                                else
                                {
                                    // Replace: the record is deleted and inserted again with the
                                    // new value and the row's TJDH key, so TJDH is kept.
                                    if (!pTJYZ[j].Split('|')[2].Equals("Y"))
                                    {
                                        qry.Clear();
                                        qry.Add("delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID=:pJGBID and XLXSBJDYZZA_XLXHID=:pXLXHID and XLXSBJDYZZA_XLGGID=:pXLGGID ");
                                        qry.Add("   and XLXSBJDYZZA_XLBZID=:pXLBZID and XLXSBJDYZZA_DYDJID=:pDYDJID ");
                                        qry.Add("   and XLXSBJDYZZA_YZID=:pYZID");
                                        qry.ParamByName("pJGBID").Value = pJGBID;
                                        qry.ParamByName("pXLXHID").Value = pXLXHID;
                                        qry.ParamByName("pXLGGID").Value = pXLGGID;
                                        qry.ParamByName("pXLBZID").Value = pXLBZID;
                                        qry.ParamByName("pDYDJID").Value = pDYDJID;
                                        qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                        db.ExecSQL(qry);

                                        qry.Clear();
                                        qry.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                                        qry.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pTJDH,:pWHR,:pWHRID,:pWHSJ)");
                                        qry.ParamByName("pJGBID").Value = pJGBID;
                                        qry.ParamByName("pXLXHID").Value = pXLXHID;
                                        qry.ParamByName("pXLGGID").Value = pXLGGID;
                                        qry.ParamByName("pXLBZID").Value = pXLBZID;
                                        qry.ParamByName("pDYDJID").Value = pDYDJID;
                                        qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                        qry.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(pTJYZ[j].Split('|')[1], 0);
                                        qry.ParamByName("pTJDH").Value = pTJDH;
                                        qry.ParamByName("pWHR").Value = tSession.UserName;
                                        qry.ParamByName("pWHRID").Value = tSession.UserId;
                                        qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                        db.ExecSQL(qry);
                                    }
                                    else
                                    {
                                        // Add: a "Y" entry increases the stored value. For
                                        // example, stored 2 with entry "F1|3|Y" gives 5, while
                                        // "F1|3|N" would leave 3.
                                        qry.Clear();
                                        qry.Add("update XLXSBJDYZZA set XLXSBJDYZZA_YZZ=XLXSBJDYZZA_YZZ+:pYZZ,XLXSBJDYZZA_WHR=:pWHR,XLXSBJDYZZA_WHRID=:pWHRID,XLXSBJDYZZA_WHSJ=:pWHSJ");
                                        qry.Add(" where XLXSBJDYZZA_JGBID=:pJGBID and XLXSBJDYZZA_XLXHID=:pXLXHID and XLXSBJDYZZA_XLGGID=:pXLGGID");
                                        qry.Add("   and XLXSBJDYZZA_XLBZID=:pXLBZID and XLXSBJDYZZA_DYDJID=:pDYDJID ");
                                        qry.Add("   and XLXSBJDYZZA_YZID=:pYZID");
                                        qry.ParamByName("pJGBID").Value = pJGBID;
                                        qry.ParamByName("pXLXHID").Value = pXLXHID;
                                        qry.ParamByName("pXLGGID").Value = pXLGGID;
                                        qry.ParamByName("pXLBZID").Value = pXLBZID;
                                        qry.ParamByName("pDYDJID").Value = pDYDJID;
                                        qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                        qry.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(pTJYZ[j].Split('|')[1], 0);
                                        qry.ParamByName("pWHR").Value = tSession.UserName;
                                        qry.ParamByName("pWHRID").Value = tSession.UserId;
                                        qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                        db.ExecSQL(qry);
                                    }
                                }

                            }
                        }
                    }
                    // SyncSpecHistoryAll runs after the commit, so it is outside the transaction.
                    db.CommitTrans();
                    //批量同步，以防特殊情况下重复
                    XLBJDUtils.SyncSpecHistoryAll(db, tSession);
                    this.ShowMessage("设置完成！");
                }
                catch (Exception exp)
                {
                    // The message is shown before RollbackTrans undoes the uncommitted writes.
                    this.ShowMessage(exp.Message);
                    db.RollbackTrans();
                }
            }
            #endregion
            #region 未选择行，对当前查询过滤出来的数据进行批量设置
            else
            {
                // Unchecked case: every non-empty factor entry is applied to all rows that match
                // the current filters, in a mode chosen the same way as GetSQL's source.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder qry = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();
                    string[] pTJYZ = txtTJYZValue.Value.Split(',');
                    for (int j = 0; j < pTJYZ.Length; j++)
                    {
                        if (!pTJYZ[j].Trim().Equals(""))
                        {
                            // CLYLZDDH mode works in two steps: insert the missing records, then
                            // merge the value into the filtered ones.
                            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                            {
                                qry.Clear();
                                qry.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                                // Inserts a 0-valued record of this factor for every combination
                                // of the SQDH that has none. This step ignores the other filters,
                                // so combinations outside them also get a 0 record.
                                qry.Add(" select distinct :pJGBID ,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,:pYZID, 0,XLXSBJDYZZA_TJDH,:pWHR,:pWHRID,:pWHSJ ");
                                qry.Add("  from XLXSBJYLZDMX ");
                                qry.Add("  left join XLXSBJDYZZA on XLXSBJDYZZA_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSBJDYZZA_XLGGID = XLXSBJYLZDMX_XLGGID ");
                                qry.Add("  and XLXSBJDYZZA_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSBJDYZZA_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSBJDYZZA_JGBID = :pJGBID  and XLXSBJDYZZA_YZID= :pYZID");
                                // isnull(YZID,' ') = ' ' keeps only the combinations where the
                                // left join found no record of this factor.
                                qry.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJDYZZA_YZID,' ') = ' ' ");
                                qry.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                qry.ParamByName("pWHR").Value = tSession.UserName;
                                qry.ParamByName("pWHRID").Value = tSession.UserId;
                                qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                qry.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(qry);

                                qry.Clear();
                                // The MERGE has only a WHEN MATCHED clause, so it updates the
                                // records that were just ensured and inserts nothing.
                                qry.Add(" merge into");
                                qry.Add(" XLXSBJDYZZA tar");
                                qry.Add(" using(");
                                qry.Add(" select distinct XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJDYZZA_JGBID,XLXSBJDYZZA_YZID, isnull(XLXSBJDYZZA_YZZ,0) as XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH");
                                qry.Add(" from XLXSBJYLZDMX ");
                                qry.Add(" left join XLXSBJDYZZA on XLXSBJDYZZA_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSBJDYZZA_XLGGID = XLXSBJYLZDMX_XLGGID");
                                qry.Add(" and XLXSBJDYZZA_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSBJDYZZA_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID= :pYZID ");
                                qry.Add(" left join XLXHB on XLXHB_XLXHID=XLXSBJYLZDMX_XLXHID");
                                qry.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSBJYLZDMX_DYDJID");
                                qry.Add(" left join XLGGB on XLGGB_XLGGID=replace(XLXSBJYLZDMX_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                                // The filters below repeat GetSQL's conditions on the XLXSBJYLZDMX
                                // side, and each is bound only when used.
                                qry.Add(" where XLXSBJYLZDMX_SQDH = :pSQDH ");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    qry.Add(" and XLXSBJYLZDMX_XLXHID = :pXLXHID ");
                                    qry.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    qry.Add(" and XLXSBJYLZDMX_DYDJID = :pDYDJID ");
                                    qry.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    qry.Add(" and XLXSBJDYZZA_TJDH = :pTJDH ");
                                    qry.ParamByName("pTJDH").Value = CurQueryEntity.FieldByName("TJDH").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_CPYT = :pCPYT ");
                                    qry.ParamByName("pCPYT").Value = CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_XLTXID = :pXLTXID ");
                                    qry.ParamByName("pXLTXID").Value = CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    qry.Add(" and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_DTCLID = :pDTCLID ");
                                    qry.ParamByName("pDTCLID").Value = CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    qry.Add(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                                    qry.ParamByName("pDYDJFL").Value = CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    qry.Add(" and XLGGB_XXJGID = :pXLJGID ");
                                    qry.ParamByName("pXLJGID").Value = CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                }
                                if(!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    // The section is read from the XLGGB_DTJMZHID text. Without a
                                    // '/', the whole value is converted to float; with a '/', only
                                    // the part before it is. For example, "95/50" compares 95 and
                                    // "120" compares 120.
                                    qry.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    qry.Add("and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    qry.Add("       ) ");
                                    qry.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    qry.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    qry.Add("          ) ");
                                    qry.Add("     ) ");
                                    qry.ParamByName("pZJMS").Value = CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }
                                    
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    qry.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    qry.Add("and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    qry.Add("       ) ");
                                    qry.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    qry.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    qry.Add("          ) ");
                                    qry.Add("     ) ");
                                    qry.ParamByName("pZJMZ").Value = CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }
                                    
                                // 增加 产品目录
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    // 空 selects models with no catalog row for either their DYDJID
                                    // or the blank DYDJID. Any other value needs a catalog row
                                    // with that CPMLID for one of them.
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        qry.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJYLZDMX_DYDJID,' '))");
                                        qry.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        qry.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJYLZDMX_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        qry.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        qry.Add("     )");
                                        qry.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }

                                }
                                qry.Add(" ) sor ");
                                // The match uses JGBID, the four key ids and the factor id; TJDH
                                // is not part of it.
                                qry.Add(" on  (tar.XLXSBJDYZZA_JGBID = :pJGBID");
                                qry.Add(" and tar.XLXSBJDYZZA_XLXHID = sor.XLXSBJYLZDMX_XLXHID");
                                qry.Add("  and tar.XLXSBJDYZZA_XLGGID = sor.XLXSBJYLZDMX_XLGGID");
                                qry.Add(" and tar.XLXSBJDYZZA_XLBZID = sor.XLXSBJYLZDMX_XLBZID");
                                qry.Add(" and tar.XLXSBJDYZZA_DYDJID = sor.XLXSBJYLZDMX_DYDJID");
                                qry.Add("   and tar.XLXSBJDYZZA_YZID = sor.XLXSBJDYZZA_YZID )");
                                qry.Add("   when matched then update set  ");
                                // Same replace-or-add choice as for checked rows, decided by the
                                // third part of the entry.
                                if (!pTJYZ[j].Split('|')[2].Equals("Y"))
                                    qry.Add(" tar.XLXSBJDYZZA_YZZ =:pYZZ,");
                                else
                                    qry.Add(" tar.XLXSBJDYZZA_YZZ =tar.XLXSBJDYZZA_YZZ +:pYZZ,");
                                qry.Add(" tar.XLXSBJDYZZA_WHR=:pWHR,tar.XLXSBJDYZZA_WHRID=:pWHRID,tar.XLXSBJDYZZA_WHSJ=:pWHSJ ");
                                qry.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                qry.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(pTJYZ[j].Split('|')[1], 0);
                                qry.ParamByName("pWHR").Value = tSession.UserName;
                                qry.ParamByName("pWHRID").Value = tSession.UserId;
                                qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                qry.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(qry);
                            }
                            else if(CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                            {
                                // XLXSCLQD mode inserts the value directly for matching WPID
                                // 'ZZZZ' combinations that lack this factor. Existing records are
                                // left untouched.
                                qry.Clear();
                                qry.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                                qry.Add(" select :pJGBID ,XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_XLBZID ,XLXSCLQD_DYDJID , :pYZID ,:pYZZ ,:pWHR,:pWHRID,:pWHSJ");
                                qry.Add("   from XLXSCLQD ");
                                qry.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                                qry.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                                // In this mode the spec is always reached through XLXSBJXLGGTHB.
                                qry.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
                                qry.Add(" left join XLGGB on XLGGB_XLGGID=XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                                qry.Add(" where not exists(select 1 from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID=:pYZID and XLXSBJDYZZA_XLXHID=XLXSCLQD_XLXHID and XLXSBJDYZZA_XLGGID=XLXSCLQD_XLGGID");
                                qry.Add("                     and XLXSBJDYZZA_XLBZID=XLXSCLQD_XLBZID and XLXSBJDYZZA_DYDJID=XLXSCLQD_DYDJID)");
                                qry.Add(" and XLXSCLQD_WPID='ZZZZ'");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    qry.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
                                    qry.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    qry.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
                                    qry.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    // XLXSCLQD rows carry no TJDH, so any TJDH filter makes this
                                    // insert match nothing.
                                    qry.Add(" and 1<>1 ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_CPYT = :pCPYT ");
                                    qry.ParamByName("pCPYT").Value = CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_XLTXID = :pXLTXID ");
                                    qry.ParamByName("pXLTXID").Value = CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    qry.Add(" and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_DTCLID = :pDTCLID ");
                                    qry.ParamByName("pDTCLID").Value = CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    qry.Add(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                                    qry.ParamByName("pDYDJFL").Value = CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    qry.Add(" and XLGGB_XXJGID = :pXLJGID ");
                                    qry.ParamByName("pXLJGID").Value = CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    qry.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    qry.Add("and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    qry.Add("       ) ");
                                    qry.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    qry.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    qry.Add("          ) ");
                                    qry.Add("     ) ");
                                    qry.ParamByName("pZJMS").Value = CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    qry.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    qry.Add("and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    qry.Add("       ) ");
                                    qry.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    qry.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    qry.Add("          ) ");
                                    qry.Add("     ) ");
                                    qry.ParamByName("pZJMZ").Value = CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        qry.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' '))");
                                        qry.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        qry.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        qry.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        qry.Add("     )");
                                        qry.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }

                                }
                                // Grouping on the four key ids keeps one insert per combination
                                // even when XLXSCLQD repeats it.
                                qry.Add(" group by XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_XLBZID ,XLXSCLQD_DYDJID ");
                                qry.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                qry.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(pTJYZ[j].Split('|')[1], 0);
                                qry.ParamByName("pWHR").Value = tSession.UserName;
                                qry.ParamByName("pWHRID").Value = tSession.UserId;
                                qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                db.ExecSQL(qry);
                            }
                            else
                            {
                                // Default mode, first step: gives every combination of this JGBID
                                // that has other factors a 0-valued record of this factor, so the
                                // update below can reach it.
                                qry.Clear();
                                qry.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                                // TJDH is copied from a sibling record, and distinct collapses the
                                // several sibling factors of one combination into one insert.
                                qry.Add(" select distinct :pJGBID,a.XLXSBJDYZZA_XLXHID, a.XLXSBJDYZZA_XLGGID, a.XLXSBJDYZZA_XLBZID, a.XLXSBJDYZZA_DYDJID,:pYZID,0,a.XLXSBJDYZZA_TJDH,:pWHR,:pWHRID,:pWHSJ ");
                                qry.Add(" from XLXSBJDYZZA a");
                                qry.Add(" where a.XLXSBJDYZZA_JGBID = :pJGBID ");
                                qry.Add("   and a.XLXSBJDYZZA_YZID<>:pYZID");
                                qry.Add("   and not exists(select 1 from XLXSBJDYZZA b where b.XLXSBJDYZZA_JGBID=:pJGBID and b.XLXSBJDYZZA_XLXHID=a.XLXSBJDYZZA_XLXHID and b.XLXSBJDYZZA_XLGGID=a.XLXSBJDYZZA_XLGGID ");
                                qry.Add("                    and b.XLXSBJDYZZA_XLBZID=a.XLXSBJDYZZA_XLBZID and b.XLXSBJDYZZA_DYDJID=a.XLXSBJDYZZA_DYDJID and b.XLXSBJDYZZA_YZID=:pYZID)");
                                qry.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                qry.ParamByName("pWHR").Value = tSession.UserName;
                                qry.ParamByName("pWHRID").Value = tSession.UserId;
                                qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                db.ExecSQL(qry);

                                qry.Clear();
                                qry.Add("update XLXSBJDYZZA set ");
                                if (!pTJYZ[j].Split('|')[2].Equals("Y"))
                                    qry.Add(" XLXSBJDYZZA_YZZ=:pYZZ,");
                                else
                                    qry.Add(" XLXSBJDYZZA_YZZ=XLXSBJDYZZA_YZZ+:pYZZ,");
                                qry.Add(" XLXSBJDYZZA_WHR=:pWHR,XLXSBJDYZZA_WHRID=:pWHRID,XLXSBJDYZZA_WHSJ=:pWHSJ");
                                qry.Add(" from");
                                // The subquery a applies all filters and returns the matching key
                                // combinations. The outer WHERE then ties each record of this
                                // factor to one of them.
                                qry.Add(" (select XLXSBJDYZZA_XLXHID as XLXHID, XLXSBJDYZZA_XLGGID as XLGGID, XLXSBJDYZZA_XLBZID as XLBZID, XLXSBJDYZZA_DYDJID as DYDJID");
                                //型号&规格&电压&标准排序时,只关联一次型号表
                                bool bXLXSBJXLGGTHB = XLBJDUtils.IsSpecHistorySyncEnabled();
                                qry.Add("    from XLXSBJDYZZA");
                                qry.Add(" left join XLXHB on XLXHB_XLXHID=XLXSBJDYZZA_XLXHID");
                                qry.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSBJDYZZA_DYDJID");
                                // The spec lookup follows the same option as in GetSQL.
                                if (bXLXSBJXLGGTHB)
                                {
                                    qry.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGID = XLXSBJDYZZA_XLGGID");
                                    qry.Add(" left join XLGGB on XLGGB_XLGGID=XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                                }
                                else
                                {
                                    qry.Add(" left join XLGGB on XLGGB_XLGGID=replace(XLXSBJDYZZA_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                                }
                                qry.Add(" where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID=:pYZID ");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    qry.Add(" and XLXSBJDYZZA_XLXHID = :pXLXHID ");
                                    qry.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    qry.Add(" and XLXSBJDYZZA_DYDJID = :pDYDJID ");
                                    qry.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    qry.Add(" and XLXSBJDYZZA_TJDH = :pTJDH ");
                                    qry.ParamByName("pTJDH").Value = CurQueryEntity.FieldByName("TJDH").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_CPYT = :pCPYT ");
                                    qry.ParamByName("pCPYT").Value = CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_XLTXID = :pXLTXID ");
                                    qry.ParamByName("pXLTXID").Value = CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                }
                                //只有调价表为空的型号和规格
                                if (CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    // YZZWSZ set to "TRUE" limits the update to records of this
                                    // factor whose value is still 0.
                                    qry.Add(" and (XLXSBJDYZZA_YZID=:pYZID and XLXSBJDYZZA_YZZ=0) ");
                                }

                                if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    qry.Add(" and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    qry.Add(" and XLXHB_DTCLID = :pDTCLID ");
                                    qry.ParamByName("pDTCLID").Value = CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    qry.Add(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                                    qry.ParamByName("pDYDJFL").Value = CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    qry.Add(" and XLGGB_XXJGID = :pXLJGID ");
                                    qry.ParamByName("pXLJGID").Value = CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                }
                                //增加对截面的过滤
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    qry.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    qry.Add("and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    qry.Add("       ) ");
                                    qry.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    qry.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    qry.Add("          ) ");
                                    qry.Add("     ) ");
                                    qry.ParamByName("pZJMS").Value = CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    qry.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    qry.Add("and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    qry.Add("       ) ");
                                    qry.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    qry.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    qry.Add("          ) ");
                                    qry.Add("     ) ");
                                    qry.ParamByName("pZJMZ").Value = CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }
                                //增加 产品目录
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        qry.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZA_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZA_DYDJID,' '))");
                                        qry.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZA_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        qry.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZA_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZA_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        qry.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZA_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        qry.Add("     )");
                                        qry.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }

                                }
                                qry.Add(" ) a");
                                qry.Add(" where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID=:pYZID ");
                                qry.Add("   and XLXSBJDYZZA_XLXHID=a.XLXHID and XLXSBJDYZZA_XLGGID=a.XLGGID and XLXSBJDYZZA_XLBZID=a.XLBZID and XLXSBJDYZZA_DYDJID=a.DYDJID");
                                qry.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                qry.ParamByName("pYZID").Value = pTJYZ[j].Split('|')[0].Trim();
                                qry.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(pTJYZ[j].Split('|')[1], 0);
                                qry.ParamByName("pWHR").Value = tSession.UserName;
                                qry.ParamByName("pWHRID").Value = tSession.UserId;
                                qry.ParamByName("pWHSJ").Value = DateTime.Now;
                                db.ExecSQL(qry);
                            }
                        }
                    }
                    db.CommitTrans();
                    //批量同步，以防特殊情况下重复
                    XLBJDUtils.SyncSpecHistoryAll(db, tSession);
                    this.ShowMessage("设置完成！");
                }
                catch (Exception exp)
                {
                    this.ShowMessage(exp.Message);
                    db.RollbackTrans();
                }
            }
            #endregion
            // Reloads the grid whether the batch succeeded or not.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// 批量设置的菜单事件
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            // Opens the batch dialog, which needs a queried JGBID.
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            // Cleared so a stale value cannot be applied when btnRefresh1 fires again.
            txtTJYZValue.Value = "";
            TPageParams Params = new TPageParams();
            Params.UrlPath = "TZYZBJA_PLSZList.aspx";
            Params.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            Params.AddString("SelIndexs", grdContentGrid.CheckedRowIndexs);
            // The dialog gets the client ids of the hidden value field and of btnRefresh1, which
            // pair with btnRefresh1_Click reading txtTJYZValue. SelIndexs carries the rows that
            // are checked now.
            Params.AddString("TJYZValueCID", txtTJYZValue.ClientID);
            Params.AddString("btnRefresh1CID", btnRefresh1.ClientID);
            Params.AddString("TJYS", "A");
            Params.AddString("YZID", PageParam.GetRTrimString("TJYZID"));
            OpenDialog(Params);
        }

        /// <summary>
        /// 导入外部文件菜单
        /// </summary>
        protected void btnDRWJ_Click(object sender, EventArgs e)
        {
            // Opens DRBJDYZZA.aspx. The refresh button passed is btnRefresh2, whose click only
            // reloads the grid.
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            TPageParams Params = new TPageParams();
            Params.UrlPath = "DRBJDYZZA.aspx";
            Params.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            Params.AddString("btnRefresh1CID", btnRefresh2.ClientID);
            OpenDialog(Params);
        }

        protected void btnDRWJ_MenuItemClick(object sender, string ItemIndex)
        {
            // Only the DRCLQD menu item is handled; other indexes do nothing.
            switch (ItemIndex)
            {
                case "DRCLQD":
                    btnDRCLQD_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// 对导入的单据进行显示
        /// </summary>
        protected void btnRefresh2_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// 导入客户产品线清单的设置
        /// </summary>
        protected void btnDRCLQD_Click(object sender, EventArgs e)
        {
            // After a confirmation, adds 0-valued records from XLXSCLQD for every listed factor.
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            // An empty first factor means InitGridView found no factors.
            if (this.txtFirstYZID.Value.Trim().Equals(""))
            {
                ShowMessage("没有适用的调价因子！");
                return;
            }
            Confirm.Register("IsQD", "将按照材料清单数据补齐待设置记录，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // When GetValue is empty, the question is only asked. On "N", the answer is cleared
            // and nothing happens. Any other answer proceeds, and the answer is cleared when it is
            // "Y".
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
                //确认记录选择
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                try
                {
                    db.BeginTrans();
                    SqlBuilder qry = new SqlBuilder(db);
                    #region 根据清单进行数据增加

                    // Each listed factor is inserted separately; its id is the part before '|',
                    // taken without trimming.
                    string[] pTJYZID = this.txtTJYZList.Value.Split(',');
                    for (int i = 0; i < pTJYZID.Length; i++)
                    {
                        qry.Clear();
                        qry.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                        qry.Add(" select :pJGBID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,:pYZID,0,:pWHR,:pWHRID,:pWHSJ ");
                        qry.Add("   from XLXSCLQD ");
                        // A null WPID is treated as 'ZZZZ' here.
                        qry.Add(" where isnull(XLXSCLQD_WPID,'ZZZZ')='ZZZZ'");
                        // The NOT EXISTS makes repeated imports add only the combinations still
                        // missing that factor.
                        qry.Add("   and not exists(select 1 from XLXSBJDYZZA where XLXSBJDYZZA_JGBID=:pJGBID and XLXSBJDYZZA_YZID=:pYZID and XLXSBJDYZZA_XLXHID=XLXSCLQD_XLXHID and XLXSBJDYZZA_XLGGID=XLXSCLQD_XLGGID");
                        qry.Add("                     and XLXSBJDYZZA_XLBZID=XLXSCLQD_XLBZID and XLXSBJDYZZA_DYDJID=XLXSCLQD_DYDJID)");
                        
                        qry.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                        qry.ParamByName("pYZID").Value = pTJYZID[i].Split('|')[0];
                        qry.ParamByName("pWHR").Value = tSession.UserName;
                        qry.ParamByName("pWHRID").Value = tSession.UserId;
                        qry.ParamByName("pWHSJ").Value = DateTime.Now;
                        db.ExecSQL(qry);
                    }
                    #endregion

                    db.CommitTrans();
                    //同步线缆型号规格标准表,以防特殊清单条件下的遗漏
                    XLBJDUtils.SyncSpecHistoryAll(db, tSession);
                    this.ShowMessage("导入材料清单数据完成！");
                    // The grid is reloaded only on success. On error, the message is shown and the
                    // changes are rolled back.
                    moduleGV_PageIndexChanging(null, null);
                }
                catch (Exception exp)
                {
                    this.ShowMessage(exp.Message);
                    db.RollbackTrans();
                }
            }
        }

        /// <summary>
        /// 同步价格表
        /// </summary>
        protected void btnTBSJ_Click(object sender, EventArgs e)
        {
            // Copies this JGBID's values of the page's TJYZID into XLXSJGBYZZ1, for the XLXSTZYZ
            // entry with MXBH 'JZJ' and TJYS '1'.
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            //先验证是否存在对应的调价因子
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            qry.Clear();
            qry.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS = '1' ");
            DataSet ds = db.OpenDataSet(qry);
            // No target shows a message only, one target asks for confirmation and copies, and
            // several targets hand over to a selection dialog.
            if (ds.Tables[0].Rows.Count == 0)
            {
                ShowMessage("不存在调价因素为【1|型号&规格&电压&标准】的价格表调价因子！");
                return;
            }
            else if (ds.Tables[0].Rows.Count == 1)
            {
                string pYZID = PageParam.GetRTrimString("TJYZID");
                // The factor name is looked up only to word the confirmation.
                string YZMC = CLQDYZList.GetFactorName(pYZID, "BJD");
                string msg = "将同步【" + YZMC + "】报价单因子调价表数据至【" + ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim() + "】价格表因子调价表，是否确认？";
                Confirm.Register("IsQD", msg);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                // Same confirmation round trip as in btnDRCLQD_Click, except that only an explicit
                // "Y" proceeds.
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                    //确认记录选择
                    try
                    {
                        db.BeginTrans();
                        qry.Clear();
                        // This is a replace, not a merge: all target records of that JGBID and
                        // YZID are deleted before the copy.
                        qry.Add(" delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID = :pYZID  ");
                        qry.ParamByName("pJGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        qry.ParamByName("pYZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        db.ExecSQL(qry);
                        qry.Clear();
                        // The insert column order, with DYDJID before XLBZID, matches the select
                        // list.
                        qry.Add(" insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                        qry.Add(" select :XLXSJGBYZZ1_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,:XLXSJGBYZZ1_YZID,XLXSBJDYZZA_YZZ,:XLXSJGBYZZ1_WHR,:XLXSJGBYZZ1_WHRID,:XLXSJGBYZZ1_WHSJ from XLXSBJDYZZA ");
                        qry.Add(" where XLXSBJDYZZA_JGBID = :XLXSBJDYZZA_JGBID and XLXSBJDYZZA_YZID = :XLXSBJDYZZA_YZID ");
                        qry.ParamByName("XLXSJGBYZZ1_JGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        qry.ParamByName("XLXSJGBYZZ1_YZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        qry.ParamByName("XLXSBJDYZZA_JGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                        qry.ParamByName("XLXSBJDYZZA_YZID").Value = pYZID;
                        qry.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                        qry.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                        qry.ParamByName("XLXSJGBYZZ1_WHSJ").Value = DateTime.Now;
                        db.ExecSQL(qry);
                        //同步线型报价与型号&规格&电压&等级&标准表的关系用于排序
                        XLBJDUtils.SyncSpecHistoryByGroupYzz1(db, tSession);
                        // The sync runs before the commit, so a failure there rolls back the copy
                        // as well.
                        db.CommitTrans();
                        this.ShowMessage("同步成功！");
                    }
                    catch (Exception exp)
                    {
                        this.ShowMessage(exp.Message);
                        db.RollbackTrans();
                    }
                }

            }
            else if (ds.Tables[0].Rows.Count > 1)
            {
                string pYZID = PageParam.GetRTrimString("TJYZID");
                string YZMC = CLQDYZList.GetFactorName(pYZID, "BJD");
                TPageParams Params = new TPageParams();
                // With several targets, TZYZJJ_YZXZInfo.aspx receives the JGBID and the factor id
                // and name so the user can choose.
                Params.UrlPath = "TZYZJJ_YZXZInfo.aspx";
                Params.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                Params.AddString("TJYZID", pYZID);
                Params.AddString("TJYZMC", YZMC);
                Params.AddString("LY", "BJD");
                OpenDialog(Params);
            }
        }

        /// <summary>
        /// 扩充调价因子
        /// </summary>
        protected void btnTJYZJDKC_Click(object sender, EventArgs e)
        {
            // Expands this factor's records from the source model to the target model following
            // the TJYZJDKCB rules, recomputing any earlier expansion.
            InitEntityByCondition();
            string pJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string pYZID = PageParam.GetRTrimString("TJYZID");
            if (pJGBID.Equals(""))
            {
                ShowMessage("请先查询调价表！");
                return;
            }
            // Exactly one TJYZID is required; an empty or comma-separated value stops here.
            if (pYZID.Equals("") || pYZID.Contains(","))
            {
                ShowMessage("请从线缆销售报价价格表调价因子模块打开！");
                return;
            }
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            // The transaction starts before the try block, so the conflict exception below is
            // caught and rolled back.
            db.BeginTrans();
            try
            {
                // Any rule that would create a duplicate aborts the run. The exception carries one
                // sample: source and target models with spec, standard and DYDJID.
                DataSet dt = this.CheckTJYZJDKC(pJGBID, pYZID);
                if (dt.Tables[0].Rows.Count > 0)
                {
                    string TJYZJDKCB_KCQXLXHID = dt.Tables[0].Rows[0]["TJYZJDKCB_KCQXLXHID"].ToString().Trim();
                    string TJYZJDKCB_KCHXLXHID = dt.Tables[0].Rows[0]["TJYZJDKCB_KCHXLXHID"].ToString().Trim();
                    string XLGGID = dt.Tables[0].Rows[0]["XLXSBJDYZZA_XLGGID"].ToString().Trim();
                    string XLBZID = dt.Tables[0].Rows[0]["XLXSBJDYZZA_XLBZID"].ToString().Trim();
                    string DYDJID = dt.Tables[0].Rows[0]["XLXSBJDYZZA_DYDJID"].ToString().Trim();
                    throw new Exception(string.Format("若依{0}扩充{1}，将会产生重复产品，比如：{1}、{2}、{3}、{4}，操作终止！", TJYZJDKCB_KCQXLXHID, TJYZJDKCB_KCHXLXHID, XLGGID, XLBZID, DYDJID));
                }
                qry.Clear();
                // Earlier expansion rows of this factor (JDKCBZ 'Y') are removed first, so a
                // re-run recreates them from current values instead of stacking new ones on top.
                qry.Add(" delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_JDKCBZ='Y' and XLXSBJDYZZA_YZID=:pYZID ");
                qry.ParamByName("pJGBID").Value = pJGBID;
                qry.ParamByName("pYZID").Value = pYZID;
                db.ExecSQL(qry);
                // GetFactorExpansionMode chooses how the rule's JDZ applies: "M" multiplies, "D"
                // divides, and anything else copies the value.
                string pJSFS = CLQDYZList.GetFactorExpansionMode(pYZID);
                qry.Clear();
                #region 计算调价因子加点扩充表
                qry.Add(" insert into XLXSBJDYZZA  ");
                qry.Add("   ( ");
                qry.Add("       XLXSBJDYZZA_JGBID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH,XLXSBJDYZZA_JDKCBZ,  ");
                qry.Add("       XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_DYDJID,  ");
                qry.Add("       XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ  ");
                qry.Add("    )  ");
                // New rows are flagged JDKCBZ 'Y' and keep the source TJDH.
                qry.Add(" select :pJGBID,:pYZID,YZZ,TJDH,'Y',  ");
                qry.Add("        XLXHID,XLGGID,XLBZID,DYDJID,");
                qry.Add("        :pWHR,:pWHRID,:pWHSJ ");
                qry.Add(" from");
                qry.Add(" (");
                qry.Add("  select distinct TJDH,");
                qry.Add("         TJYZJDKCB_KCHXLXHID as XLXHID,XLGGID,XLBZID,");
                // The target DYDJID is the rule's KCHDYDJID, or the source DYDJID when that is
                // blank.
                qry.Add("         (case when (TJYZJDKCB_KCHDYDJID <>' ') then TJYZJDKCB_KCHDYDJID else JGBDYDJID end ) as DYDJID,");
                // M: YZZ times JDZ when the rule's voltage matches (equal, or a blank rule against
                // a non-blank source), otherwise 0. For example, YZZ 4 with JDZ 1.5 gives 6.
                if (pJSFS.Equals("M"))
                {
                    qry.Add("          (  ");
                    qry.Add("                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  ");
                    qry.Add("                  when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  ");
                    qry.Add("                  else 0 end   ");
                    qry.Add("           )*YZZ ");
                }
                else if (pJSFS.Equals("D"))
                {
                    // D: YZZ divided by the same JDZ through RoundFix with 2 places, or 0 when JDZ
                    // is 0, so no division by zero occurs. For example, YZZ 3 with JDZ 1.5 passes
                    // 2 to RoundFix.
                    qry.Add("       case when (  ");
                    qry.Add("                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  ");
                    qry.Add("                  when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  ");
                    qry.Add("                  else 0 end   ");
                    qry.Add("           ) = 0 then 0 else RoundFix(YZZ/ (  ");
                    qry.Add("                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  ");
                    qry.Add("                  when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  ");
                    qry.Add("                  else 0 end   ");
                    qry.Add("           ),2) end ");
                }
                else
                {
                    qry.Add("           1*YZZ ");
                }
                qry.Add("           as YZZ ");
                qry.Add(" from");
                qry.Add("    (");
                // jgbmx holds the distinct source records of this factor in the JGBID, with DYDJID
                // (' ' for null), XXJGID and DTJM1 (0 when missing).
                qry.Add("     select distinct XLXSBJDYZZA_XLXHID as JGBXLXHID,XLXSBJDYZZA_XLGGID as XLGGID,XLXSBJDYZZA_XLBZID as XLBZID,");
                qry.Add("            isnull(XLXSBJDYZZA_DYDJID,' ') as JGBDYDJID,isnull(XLGGB_XXJGID,' ') as XXJGID, isnull(XLDTJMZHB_DTJM1,0) as ZXJM,");
                qry.Add("            XLXSBJDYZZA_TJDH as TJDH,XLXSBJDYZZA_YZZ as YZZ ");
                //型号&规格&电压&标准排序时,只关联一次型号表
                bool bXLXSBJXLGGTHB = XLBJDUtils.IsSpecHistorySyncEnabled();
                qry.Add("       from XLXSBJDYZZA");
                qry.Add("       left join XLXHB on XLXHB_XLXHID=XLXSBJDYZZA_XLXHID ");
                // The spec lookup follows the same option as in GetSQL: the XLXSBJXLGGTHB mapping
                // or the '*' to '×' replacement.
                if (bXLXSBJXLGGTHB)
                {
                    qry.Add("      left join XLXSBJXLGGTHB on XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGID = XLXSBJDYZZA_XLGGID");
                    qry.Add("      left join XLGGB on  XLGGB_XLGGID=XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                }
                else
                {
                    qry.Add("      left join XLGGB on  XLGGB_XLGGID=REPLACE(XLXSBJDYZZA_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                }
                qry.Add("      left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
                qry.Add("      where XLXSBJDYZZA_JGBID=:pJGBID and  XLXSBJDYZZA_YZID=:pYZID ");
                qry.Add("     ) jgbmx");
                // TJYZJDKCB is left joined on the source model, but the conditions below require a
                // rule, so records without a matching rule produce nothing.
                qry.Add(" left join TJYZJDKCB on TJYZJDKCB_YZID =:pYZID and TJYZJDKCB_KCQXLXHID=JGBXLXHID");
                qry.Add(" where 1=1");
                qry.Add("     and      (  ");
                // Same voltage rule as in CheckTJYZJDKC: 1 for an equal DYDJID, 2 for a blank rule
                // DYDJID against a non-blank source, and otherwise excluded.
                qry.Add("                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then 1  ");
                qry.Add("                  when TJYZJDKCB_DYDJID= ' ' and  JGBDYDJID<> ' ' then 2    ");
                qry.Add("                  else -999 end   ");
                qry.Add("           ) <> -999 ");
                // The section and structure tests mirror CheckTJYZJDKC, with ZXJMSX 0 meaning no
                // upper bound.
                qry.Add("   and TJYZJDKCB_ZXJMXX<= ZXJM and ((TJYZJDKCB_ZXJMSX<>0 and TJYZJDKCB_ZXJMSX>=ZXJM) or TJYZJDKCB_ZXJMSX=0)");
                qry.Add("   and (TJYZJDKCB_XXJGID=XXJGID or TJYZJDKCB_XXJGID=' ')");
                qry.Add(" ) DZB");
                // The XLDYDJB join adds no filter, since the WHERE is just 1=1.
                qry.Add(" left join XLDYDJB on XLDYDJB_DYDJID=DYDJID");
                qry.Add(" where 1=1");
                qry.ParamByName("pYZID").Value = pYZID;
                qry.ParamByName("pWHRID").Value = tSession.UserId;
                qry.ParamByName("pWHR").Value = tSession.UserName;
                qry.ParamByName("pWHSJ").Value = DateTime.Now;
                qry.ParamByName("pJGBID").Value = pJGBID;
                db.ExecSQL(qry);
                #endregion
                db.CommitTrans();
                this.ShowMessage("按调价因子加点扩充表扩充成功！");
                moduleGV_PageIndexChanging(null, null);
            }
            catch (Exception exp)
            {
                // Rollback comes first, then the message with the exception text, which includes
                // the duplicate sample.
                db.RollbackTrans();
                this.ShowMessage("按调价因子加点扩充表扩充出现异常：" + exp.Message);
            }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Each AddColumn overload adds a BoundField to Columns and a matching gtGridView_Column to
        /// ColumnsEx; this one gives the extension entry the CheckBox edit type.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField vn = new BoundField();
            vn.DataField = sDataField;
            vn.HeaderText = HeadText;
            vn.ItemStyle.Width = Width;
            vn.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(vn);

            gtGridView_Column cn = new gtGridView_Column();
            cn.DataField = sDataField;
            cn.EditType = TEditType.CheckBox;
            // Inserted at index 0 rather than appended, so ColumnsEx holds the extension entries
            // in the reverse order of the calls.
            grdContentGrid.ColumnsEx.Insert(0, cn);
        }

        /// <summary>
        /// Text column whose extension entry shows a hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField vn = new BoundField();
            vn.DataField = sDataField;
            vn.HeaderText = HeadText;
            vn.ItemStyle.Width = Width;
            vn.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(vn);

            gtGridView_Column cn = new gtGridView_Column();
            cn.DataField = sDataField;
            cn.EditType = TEditType.Text;
            cn.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, cn);
        }

        /// <summary>
        /// Overload used by InitGridView: a right-aligned numeric column with the given number of
        /// decimal places.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField vn = new BoundField();
            vn.DataField = sDataField;
            vn.HeaderText = HeadText;
            vn.ItemStyle.Width = Width;
            vn.HeaderStyle.Width = Width;
            vn.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(vn);

            gtGridView_Column cn = new gtGridView_Column();
            cn.DataField = sDataField;
            cn.EditType = TEditType.Number;
            cn.ShowHint = true;
            cn.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, cn);
        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField vn = new BoundField();
            vn.DataField = sDataField;
            vn.HeaderText = HeadText;
            // DateTime fields get a width of 125, and other date kinds get 72.
            vn.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            vn.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            grdContentGrid.Columns.Add(vn);

            gtGridView_Column cn = new gtGridView_Column();
            cn.DataField = sDataField;
            cn.EditType = TEditType.DateTime;
            cn.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, cn);
        }
        #endregion


    }
}

/*
 * Shows the weight of each quote material as a dynamic grid column, one row per detail line of the
 * quote BJDID. InitGrid and GetSQLDataSet run the same material query in the same order and name
 * one column per distinct BJCLID+HLMLX key with XLBJDUtils.GetPseCode of the key's first row
 * index, so grid columns and data columns line up. GetSQLDataSet loads the detail lines with 80
 * converted quantity columns and a zero placeholder per material. InsData then sums the referenced
 * quantity columns into each material column. The standard query, paging and both report hooks all
 * rebuild data through GetSQLDataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.HRNote;
using BraraRia.N_MISPRO.Code;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_MISPRO.Interface;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MISPROAS.TOA;
using BraraRia.N_WORKFLOW;

using BraraRia.N_MODEL.Page;
using BraraRia.CableSalesQuote;
using BraraRia.N_MODEL.Filter;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.WorkFlow;
using BraraRia.N_PUBLIC.Page.WorkFlow;
using BraraRia.N_PUBLIC.Page.Attach;
using BraraRia.N_CONTROL.Page.Builder;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Entity for table XLXSCLQD under module 100860044; it adds no members and serves as CurEntity
    /// and as the grid binder.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSCLQD", Umid = 100860044, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class QuoteMaterialEntity : EntityManager
    {
        #region Constructors
        #endregion

    }

    #region 报价材料重量
    /// <summary>
    /// 报价材料重量
    /// </summary>
    public class XLBJD_CLZLList : SingleGridBase
    {
        protected gtGridView ContentGrid;

        QuoteMaterialEntity entity = new QuoteMaterialEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page's module id 100860057 differs from the entity's TableMap id 100860044.
            UMID = 100860057;
            UMName = "报价产品材料重量详情";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;

            this.PageHeight = 600;
            this.PageWidth = 750;

            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;

            InitPage();
            // Returning false from the client double-click handler cancels it. InitGrid runs on
            // every request, postbacks included, so the dynamic material columns exist before any
            // binding or paging.
            ModuleGV.OnClientDblClick = "return false;";
            InitGrid();
            if (!IsPostBack)
            {
                // First load runs the query directly with null sender and arguments.
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            // The base query step runs SQL that can never return rows (1<>1); the rows shown come
            // from GetSQLDataSet, bound afterwards.
            entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
            base.Master_OnStandardQuery(sender, e);
            DataSet dsQry = GetSQLDataSet();
            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, dsQry.Tables[0], dsQry.Tables[0].Rows.Count);
            ContentGrid.DataSource = dsQry;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
            // Selection is cleared, then paging repeats the same empty base query and full rebuild
            // as the standard query.
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
            DataSet dsQry = GetSQLDataSet();
            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, dsQry.Tables[0], dsQry.Tables[0].Rows.Count);
            ContentGrid.DataSource = dsQry;
        }
        protected override void ReportRecordSetAdd()
        {
            // Each report call re-runs every query in GetSQLDataSet and registers the result under
            // CX_XLXSBJDMX_CLZL.
            DataSet DataSetQry = this.GetSQLDataSet();
            AddUserReportDataSet("CX_XLXSBJDMX_CLZL", DataSetQry);
            base.ReportRecordSetAdd();
        }

        protected override void ReportDataSetAdd()
        {
            DataSet DataSetQry = this.GetSQLDataSet();
            // Each grid column becomes a report field named by its DataField, with its header as
            // caption; a column that is not a BoundField makes the cast throw.
            for (int i = 0; i < ContentGrid.Columns.Count; i++)
            {
                string strField = ((BoundField)ContentGrid.Columns[i]).DataField.Trim();
                string strName = ContentGrid.Columns[i].HeaderText;
                AddUserReportField("CX_XLXSBJDMX_CLZL", strField, strName, "S");
            }
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds the data in three steps: collect material keys, run one SELECT with computed
        /// quantity columns, then fill material weights row by row through InsData.
        /// </summary>
        private DataSet GetSQLDataSet()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string strJGCZBID = "";
            string strJGCZBBBID = "";

            //循环材料
            string strBJCLID = "";
            string strHLMLX = "";
            List<string> lstBJCLHLMLX = new List<string>();
            lstBJCLHLMLX.Clear();
            Dictionary<string, string> dicTmpBJCLHLMLX = new Dictionary<string, string>();
            dicTmpBJCLHLMLX.Clear();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("     SELECT XLJGCZBLM_BJCLID,XLXSBJCL_BJCLMC,XLJGCZBLM_HLMLX FROM XLXSBJDMX");
            SQL.Add("     LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID = XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND isnull(XLXSCLQD_DYDJID,' ') = isnull(XLXSBJDMX_DYDJID,' ') ");
            SQL.Add("     LEFT JOIN XLJGCZBLM ON XLJGCZBLM_JGCZBID = XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID  ");
            SQL.Add("     LEFT JOIN XLXSBJCL ON XLXSBJCL_BJCLID = XLJGCZBLM_BJCLID  ");
            // Only rows with a filled column reference XLJGCZBLM_CLQDL and XLXSCLQD_WPID equal to
            // 'ZZZZ' produce keys.
            SQL.Add("     WHERE XLXSBJDMX_BJDID = :pBJDID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' and XLXSCLQD_WPID = 'ZZZZ'");
            // The order must match InitGrid exactly, because column names come from the row index
            // where a key first appears; another order would put values under other names.
            SQL.Add(" order  by XLJGCZBLM_BJCLID,XLJGCZBLM_HLMLX desc     ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp != null && dsTemp.Tables.Count>0 && dsTemp.Tables[0].Rows.Count>0)
            {
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    strBJCLID = dsTemp.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim();
                    strHLMLX = dsTemp.Tables[0].Rows[i]["XLJGCZBLM_HLMLX"].ToString().Trim();
                    // The key is the plain concatenation, e.g. BJCLID 'A1' and HLMLX 'B' give
                    // 'A1B'; only the first occurrence of a key names a column.
                    string sKey = strBJCLID + strHLMLX;
                    if (!lstBJCLHLMLX.Contains(sKey))
                    {
                        lstBJCLHLMLX.Add(sKey);
                        if (!dicTmpBJCLHLMLX.ContainsKey(sKey))
                        {
                            dicTmpBJCLHLMLX.Add(sKey, XLBJDUtils.GetPseCode(i));
                        }
                    }
                }                
            }

            string sJLDWHSConvert = "";
            // Option BJU003 of module 100860014 picks the length base: for 'Km' or '千米' the factor
            // converts each line's unit to Km, otherwise to M. Example: Km base, a line in 'M'
            // with BJSL 500 gives 0.001 * 500 = 0.5.
            string strBJUnitWeightName = base.GetOption(100860014, "BJU003");
            Dictionary<string, double> dicLenJLDWTD = XLBJDUtils.GetLenJLDWTD();
            if (strBJUnitWeightName.Equals("Km") || strBJUnitWeightName.Equals("千米"))
            {
                sJLDWHSConvert = " ( case when XLXSBJDMX_JLDW in ('Km', '千米') then 1 \r\n                               when XLXSBJDMX_JLDW in ('M', '米') then 0.001 ";
                // Extra units from GetLenJLDWTD become further WHEN branches with quotes doubled,
                // scaled by 0.001 on the Km base. Any unit matching no branch gets 0, so its
                // weights are 0. CASE takes the first match, so a key equal to one of the fixed
                // units never applies.
                foreach (string sKey in dicLenJLDWTD.Keys)
                {
                    string sJLDW = sKey;
                    sJLDWHSConvert += string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sJLDW.Replace("'", "''"), dicLenJLDWTD[sJLDW]);
                }
                sJLDWHSConvert += " else 0 end ) ";
            }
            else
            {
                sJLDWHSConvert = " ( case when XLXSBJDMX_JLDW in ('Km', '千米') then 1000 \r\n                               when XLXSBJDMX_JLDW in ('M', '米') then 1 ";
                foreach (string sKey in dicLenJLDWTD.Keys)
                {
                    string sJLDW = sKey;
                    sJLDWHSConvert += string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sJLDW.Replace("'", "''"), dicLenJLDWTD[sJLDW]);
                }
                sJLDWHSConvert += " else 0 end ) ";
            }


            SQL.Clear();
            // XLBZ joins the BZID and its type name with '|'.
            SQL.Add("select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,");
            SQL.Add("       XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSCLQD_JGCZBID as JGCZBID,XLXSCLQD_JGCZBBBID as JGCZBBBID,");
            // One 0.0 placeholder per material key, named by its column code, gives InsData a
            // numeric column to accumulate into.
            foreach (KeyValuePair<string, string> kvp in dicTmpBJCLHLMLX)
            {
                SQL.Add(" 0.0 as " + kvp.Value + ", ");
            }
            SQL.Add(" 0.0 as px0, ");
            // Column XLXSCLQD_SLnn (01..80) holds factor * BJSL * SLnn * CLJGBLnn * (1 +
            // SHLnn/100). Example: M base, unit 'Km' (1000), BJSL 2, SL 0.5, CLJGBL 1, SHL 2 gives
            // 1000*2*0.5*1*1.02 = 1020.
            for (int i = 1; i <= 80; i++)
            {
                SQL.Add(sJLDWHSConvert + " * XLXSBJDMX_BJSL*XLXSCLQD_SL" + i.ToString().PadLeft(2, '0') + " *XLXSCLQD_CLJGBL" + i.ToString().PadLeft(2, '0') + "*(1+XLXSCLQD_SHL" + i.ToString().PadLeft(2, '0') + "/100) as XLXSCLQD_SL" + i.ToString().PadLeft(2, '0') + ", ");
            }
            // px1 follows the last generated column, so that column's trailing comma is valid.
            SQL.Add(" 0.0 as px1 ");
            SQL.Add(" from XLXSBJDMX");
            SQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
            // Left joins keep lines with no XLXSCLQD match; their JGCZBID is empty, so InsData
            // leaves their material columns at 0.0.
            SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID");
            SQL.Add("                   and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and isnull(XLXSCLQD_DYDJID,' ') = isnull(XLXSBJDMX_DYDJID,' ') and XLXSCLQD_WPID = 'ZZZZ'");
            SQL.Add("     WHERE XLXSBJDMX_BJDID = :pBJDID  ");
            SQL.Add(" order by XLXSBJDMX_XSSX");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsQry = dberp.OpenDataSet(SQL);
            if (dsQry != null && dsQry.Tables.Count > 0 && dsQry.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsQry.Tables[0].Rows.Count; i++)
                {
                    strJGCZBID = dsQry.Tables[0].Rows[i]["JGCZBID"].ToString().Trim();
                    strJGCZBBBID = dsQry.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                    // Rows are changed in place in dsQry, which is returned and bound.
                    InsData(dberp, SQL, i, strJGCZBID, strJGCZBBBID, dsQry, dicTmpBJCLHLMLX);                   
                }
            }

            return dsQry;
        }


        /// <summary>
        /// For row i, takes the XLJGCZBLM rows of the line's JGCZBID and JGCZBBBID with
        /// XLJGCZBLM_ZDLMLX '4' and adds each row's referenced quantity into its material column.
        /// Rows sharing a key add up in one column, and keys missing from dic are ignored.
        /// </summary>
        private void InsData(TDatabase dberp, SqlBuilder SQL, int i, string sJGCZBID, string sJGCZBBBID, DataSet dsQry, Dictionary<string, string> dic)
        {
            if (!sJGCZBID.Trim().Equals(""))
            {
                SQL.Clear();
                SQL.Add(" select XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_BJCLID,XLJGCZBLM_HLMLX,XLJGCZBLM_CLQDL from XLJGCZBLM  ");
                SQL.Add(" where XLJGCZBLM_JGCZBID = :pJGCZBID and XLJGCZBLM_JGCZBBBID =:pJGCZBBBID and XLJGCZBLM_ZDLMLX ='4'  ");
                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet dsTemp = dberp.OpenDataSet(SQL);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    for (int m = 0; m < dsTemp.Tables[0].Rows.Count; m++)
                    {
                        string sKey = dsTemp.Tables[0].Rows[m]["XLJGCZBLM_BJCLID"].ToString().Trim() + dsTemp.Tables[0].Rows[m]["XLJGCZBLM_HLMLX"].ToString().Trim();
                        if (dic.ContainsKey(sKey))
                        {
                            string strPSECode = dic[sKey];
                            // Removes '第' and '列' from XLJGCZBLM_CLQDL and appends the rest to
                            // XLXSCLQD_SL; e.g. a remainder 07 reads XLXSCLQD_SL07, and a name
                            // outside 01..80 makes the lookup throw. The result is added to the
                            // existing cell.
                            dsQry.Tables[0].Rows[i][strPSECode] = CMISproConvert.StrToFloat(dsQry.Tables[0].Rows[i][strPSECode].ToString().Trim()) + CMISproConvert.StrToFloat(dsQry.Tables[0].Rows[i]["XLXSCLQD_SL" + dsTemp.Tables[0].Rows[m]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")].ToString().Trim());
                        }
                    }                   
                }
            }           
        }

        /// <summary>
        /// Builds one grid column per material key from the same query as GetSQLDataSet; here the
        /// dictionary maps the column code to the material name used in the header.
        /// </summary>
        private void InitGrid()
        {
            //循环材料
            string strBJCLID = "";
            string strHLMLX = "";
            List<string> lstBJCLHLMLX = new List<string>();
            lstBJCLHLMLX.Clear();
            Dictionary<string, string> dicTmpBJCLHLMLX = new Dictionary<string, string>();
            dicTmpBJCLHLMLX.Clear();
            string sBJDID = PageParam.GetRTrimString("BJDID");

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("     SELECT XLJGCZBLM_BJCLID,XLXSBJCL_BJCLMC,XLJGCZBLM_HLMLX FROM XLXSBJDMX");
            SQL.Add("     LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID = XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND isnull(XLXSCLQD_DYDJID,' ') = isnull(XLXSBJDMX_DYDJID,' ') ");
            SQL.Add("     LEFT JOIN XLJGCZBLM ON XLJGCZBLM_JGCZBID = XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID  ");
            SQL.Add("     LEFT JOIN XLXSBJCL ON XLXSBJCL_BJCLID = XLJGCZBLM_BJCLID  ");
            SQL.Add("     WHERE XLXSBJDMX_BJDID = :pBJDID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' and XLXSCLQD_WPID = 'ZZZZ'");
            SQL.Add(" order  by XLJGCZBLM_BJCLID,XLJGCZBLM_HLMLX desc     ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp != null &&dsTemp.Tables.Count>0 && dsTemp.Tables[0].Rows.Count>0)
            {
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    strBJCLID = dsTemp.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim();
                    strHLMLX = dsTemp.Tables[0].Rows[i]["XLJGCZBLM_HLMLX"].ToString().Trim();
                    string sKey = strBJCLID + strHLMLX;
                    if (!lstBJCLHLMLX.Contains(sKey))
                    {
                        lstBJCLHLMLX.Add(sKey);
                            // The key is replaced by the column code for the same first-seen row
                            // index GetSQLDataSet uses, keeping the names identical.
                            sKey = XLBJDUtils.GetPseCode(i);
                        if (!dicTmpBJCLHLMLX.ContainsKey(sKey))
                        {
                            dicTmpBJCLHLMLX.Add(sKey, dsTemp.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim());
                        }
                    }
                }
            }
            foreach (KeyValuePair<string, string> kvp in dicTmpBJCLHLMLX)
            {
                // The header is the material name plus '(Kg)', with 6 decimals, width 120,
                // ShowSubBit on and ShowZero off.
                this.AddColumn(kvp.Key, kvp.Value + "(Kg)", 6, 120, true, false, "");
            }
        }

        /// <summary>
        /// Adds a right-aligned BoundField for display plus a gtGridView_Column for the same
        /// DataField carrying number type, decimals and hint settings; the extra column is inserted
        /// at index 0 of ColumnsEx, not appended.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool ShowSubBit, bool ShowZero, string sHintTitle)
        {
            BoundField myField = new BoundField();
            myField.DataField = sDataField;
            myField.HeaderText = HeadText;
            myField.ItemStyle.Width = Width;
            myField.HeaderStyle.Width = Width;
            myField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(myField);

            gtGridView_Column gtfield = new gtGridView_Column();
            gtfield.DataField = sDataField;
            gtfield.EditType = TEditType.Number;
            gtfield.NumberDecimalPlace = NumberDecimalPlace;
            gtfield.ShowSubBit = ShowSubBit;
            gtfield.ShowZero = ShowZero;
            gtfield.ShowHint = true;
            if (!sHintTitle.Equals(""))
            {
                gtfield.HintTitle = sHintTitle;
            }
            ContentGrid.ColumnsEx.Insert(0, gtfield);
        }

        #region Override
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }
        #endregion
    }
    #endregion

}

/*
 * Lists the price-adjustment factor rows of the 'BJD' model in one grid, shows each row's price
 * table as a clickable link, and opens the detail dialog that matches the row's TJYS code.
 * Page_Load hands the grid, entities, target pages and window size to SingleGridBase before
 * InitPage runs. The first load, queries, sorting, paging and post-delete rebinds all rebuild the
 * select text through GetSQL before binding. GetSQL can run extra DBERP queries to work out a
 * per-row CLQDTX flag, and that flag sets the link colour and the YCLQDCXWSZ dialog parameter.
 * OpenAdjustDialog is reached from the btnTJB drop-down menu for the selected row and from
 * btnJGBTZ_Click, which reads four hidden fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System.Collections.Generic;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    public class TZYZBJList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        /// <summary>
        /// Its client id becomes sRefreshClientID in Page_Load, and its click handler rebinds the
        /// grid while keeping the current selection.
        /// </summary>
        protected gtButton btnGRWJGRefer;
        protected gtButton btnJGBTZ;
        protected gtToolButton btnTJB;
        protected gtToolButton btnBJFL;
        protected gtGridView grdContentGrid;
        protected HiddenField txtJGBID;
        protected HiddenField txtTJYS;
        protected HiddenField txtTJYZID;
        protected HiddenField txtCLQDTX;

        /// <summary>
        /// Each rebind sets this entity's QuerySelSql to GetSQL's text first. BeforeDelete also
        /// puts the selected row's keys into its Param collection.
        /// </summary>
        private CablePriceFactorEntity entity = new CablePriceFactorEntity();
        /// <summary>
        /// Query-condition entity registered as CurQueryEntity. GetSQL reads only its CLQDTX field,
        /// which switches the extra flag queries on.
        /// </summary>
        private TZYZBJ_M queryentity = new TZYZBJ_M();

        /// <summary>
        /// Typed view of the page's master, so its button switches and the base's CurMaster can be
        /// set without casts.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master; }
        }

        /// <summary>
        /// Every base property is assigned before base.InitPage runs, so the base starts with this
        /// page's grid, entities and dialog targets.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id. btnBJFL_MenuItemClick also passes it to the dialog it opens.
            UMID = 100860005;
            UMName = "线缆销售报价报价单调价因子";
            base.CurMaster = Master;
            base.ModuleGV = grdContentGrid;
            base.CurEntity = entity;
            base.CurQueryEntity = queryentity;
            // Pages the base opens for row details and for the query form.
            sURLTarget = "TZYZBJInfo.aspx";
            sQueryURLTarget = "TZYZBJQuery.aspx";

            // 设置窗口尺寸
            PageHeight = 600;
            PageWidth  = 750;

            //屏蔽不需要的按钮
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;

            // The base is given this hidden button's client id as its refresh trigger, and
            // btnGRWJGRefer_Click does the rebind.
            sRefreshClientID = btnGRWJGRefer.ClientID;

            // Every name read from DataKeys in this class must be listed here, and GetSQL's select
            // must return each one. CLQDTX is not a table column; it is the alias GetSQL builds,
            // either as a constant or as a CASE expression.
            DataKeyNames = new string[] { "XLXSTZYZ_MXBH", "XLXSTZYZ_YZID", "XLXSTZYZ_TJYS", "XLXSJGB_YXQS", "XLXSJGB_YXQZ", "XLXSJGB_JGBMC", "XLXSJGB_BZ", "XLXSTZYZ_YZMC", "XLXSTZYZ_WPIDLIST", "XLXSTZYZ_ZDWPIDLIST", "CLQDTX"};

            base.InitPage();

            // Fills the lookup items of the XLXSTZYZ_TYZZYZID column on every load. Each
            // XLXSTZYZ_TJYZID is paired with a label chosen from XLXSTZYZ_JJFS, and codes outside
            // the CASE list show the raw JJFS value.
            TGtGridView.SetGrdColItems("DBERP", grdContentGrid.FindColumnExByFieldName("XLXSTZYZ_TYZZYZID"), "select XLXSTZYZ_TJYZID,(case XLXSTZYZ_JJFS when 'JD' then '乘以(1+加点(%))'  when 'MD' then '乘以(1-下点(%))' when 'JJ' then '加点' when 'KD' then '除以(1-扣点(%))' when 'DD' then '除以(1+上点(%))' else XLXSTZYZ_JJFS end) as Name from XLXSTZYZ ");

            // Runs the standard query only on the first request. Postbacks rebind through the
            // event handlers below.
            if (!Page.IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// QuerySelSql is replaced after InitEntityByCondition and before the base query runs.
        /// GridDataBind then binds the grid again with that same select.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        /// <summary>
        /// Needs a selected row, because both keys are read from SelectedDataKey. MXBH and YZID are
        /// added to entity.Param before the base delete runs.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSTZYZ_MXBH", grdContentGrid.SelectedDataKey["XLXSTZYZ_MXBH"].ToString());
            entity.Param.Add("XLXSTZYZ_YZID", grdContentGrid.SelectedDataKey["XLXSTZYZ_YZID"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        
        /// <summary>
        /// A false result from the base stops here and leaves the grid as it was. Otherwise the
        /// grid is requeried with the page's own select.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false; ;
            }

            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();

            entity.GridDataBind(grdContentGrid, tSession);

            // Clears the selection so no row stays selected after the deleted record leaves the
            // list.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        //排序
        protected override void moduleGV_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Refreshes QuerySelSql before the base sorting handler, in the same way as the query
            // and paging paths.
            InitEntityByCondition();

            string sSql = GetSQL();

            entity.EntityTable.QuerySelSql = sSql;
            base.moduleGV_Sorting(sender, e);
        }

        //绑定后
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are rewritten. Header, footer and pager rows go straight to the base
            // handler.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column positions are found by field name, so reordering the grid columns does
                // not break the cell rewrites below.
                int iColJGBID = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSTZYZ_JGBID"));
                int iColWPIDLIST = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSTZYZ_WPIDLIST"));
                int iColZDWPIDLIST = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSTZYZ_ZDWPIDLIST"));
                string sTJYS = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_TJYS"].ToString();
                string sTJYZID = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_YZID"].ToString().Trim();
                // The raw price-table id is read from the cell before the cell text is rewritten.
                // CellClick therefore receives the bare id, not the display label.
                string sJGBID = e.Row.Cells[iColJGBID].Text.Trim();
                string sCLQDTX = grdContentGrid.DataKeys[e.Row.RowIndex]["CLQDTX"].ToString().Trim();
                string sYXQS = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_YXQS"].ToString().Trim();
                string sYXQZ = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_YXQZ"].ToString().Trim();
                string sJGBMC = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty date, which also comes from a null value of the left join in GetSQL,
                // shows as "--" and is not converted.
                if (sYXQS.Equals(""))
                    sYXQS = "--";
                else
                    sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals(""))
                    sYXQZ = "--";
                else
                    sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
                
                // Cell becomes id|from至to, with |name added when the name is not empty. Example:
                // id P01, both dates empty, no name gives "P01|--至--".
                if(sJGBMC.Equals(""))
                    e.Row.Cells[iColJGBID].Text = e.Row.Cells[iColJGBID].Text.Trim() + "|" + sYXQS + "至" + sYXQZ ;
                else
                    e.Row.Cells[iColJGBID].Text = e.Row.Cells[iColJGBID].Text.Trim() +"|"+ sYXQS + "至" + sYXQZ +"|"+ sJGBMC  ;
               
                // Replaces the comma-separated id lists with their display names through
                // GetWPNames, which rebuilds its lookup list on each call.
                e.Row.Cells[iColWPIDLIST].Text = GetWPNames(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_WPIDLIST"].ToString().Trim());
                e.Row.Cells[iColZDWPIDLIST].Text = GetWPNames(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_ZDWPIDLIST"].ToString().Trim());

                // A row whose CLQDTX flag is 'Y' gets an orange-yellow link, and every other row
                // gets a blue one. Both links call CellClick with the id, TJYS, factor id and
                // flag.
                if (sCLQDTX.Equals("Y"))
                {
                    e.Row.Cells[iColJGBID].Text = string.Format("<A href='#' style=\"color:#ffbd09;\" onclick=\"CellClick('{0}','{1}','{2}','{3}') \"><U>" + e.Row.Cells[iColJGBID].Text.Trim() + "</U></A>", sJGBID, sTJYS, sTJYZID, sCLQDTX);
                }
                else
                {
                    e.Row.Cells[iColJGBID].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('{0}','{1}','{2}','{3}') \"><U>" + e.Row.Cells[iColJGBID].Text.Trim() + "</U></A>", sJGBID, sTJYS, sTJYZID, sCLQDTX);
                }
                // Adds each data row's MXBH and YZID to LinkPageParam.
                LinkPageParam.AddString("XLXSTZYZ_MXBH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_MXBH"].ToString().Trim());
                LinkPageParam.AddString("XLXSTZYZ_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_YZID"].ToString().Trim());
            }

            // The base handler runs after the cells have been customised.
            base.moduleGV_RowDataBound(sender, e);
        }

        //换页
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebuilds the select before the base paging handler. btnGRWJGRefer_Click also calls
            // this method with null sender and null args as its way to rebind.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            // The selection is cleared on every page change. btnGRWJGRefer_Click therefore saves
            // the index and restores it afterwards.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Splits the list on commas and drops empty parts. Each id is then matched against the
        /// trimmed item values loaded for "XLXSBJ_BJD". Example: "W1,,W2" with both ids known gives
        /// "name1,name2". Ids with no match are left out, names follow the input order, and empty
        /// input returns "".
        /// </summary>
        private string GetWPNames(string WPIDLIST)
        {
            string sAllWPName = "";
            string szsa = WPIDLIST;
            string[] szArr = szsa.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            ListItemCollection mLICBJD = new ListItemCollection();
            N_MODEL.Dialog.WorkFlowUtils.SetListItemCollection_WFYWSW("XLXSBJ_BJD", mLICBJD);

            foreach (string sz in szArr)
            {
                for (int i = 0; i < mLICBJD.Count; i++)
                {
                    if (mLICBJD[i].Value.Trim().Equals(sz))
                    {
                        // A trailing comma is added after every name, and the TrimEnd on return
                        // removes the last one.
                        sAllWPName += mLICBJD[i].Text.Trim() + ",";
                    }
                }
            }

            return sAllWPName.TrimEnd(new char[] { ',' });
        }

        //查询
        private string GetSQL()
        {
            // These dictionaries are used as key sets of factor ids, and their values are never
            // read. dict holds ids for TJYS '7', dict2 for 'A', and dict7A for 'E'.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            Dictionary<string, string> dict2 = new Dictionary<string, string>();
            Dictionary<string, string> dict7A = new Dictionary<string, string>();
            // The flag queries run only when the field, trimmed and upper-cased, equals "TRUE".
            // Otherwise all three sets stay empty and every row gets 'N'.
            if (base.CurQueryEntity.FieldByName("CLQDTX").Value.Trim().ToUpper().Equals("TRUE"))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql2 = new SqlBuilder(db);

                sql2.Clear();
                // Selects 'BJD' factors of rule '7' that have at least one XLXSCLQD row with WPID
                // 'ZZZZ' not covered by XLXSBJDYZZ7. Coverage needs the same price table, factor
                // and XLXHID, plus either the same DYDJID or a DYDJID of ' '.
                sql2.Add("select XLXSTZYZ_YZID from XLXSTZYZ");
                sql2.Add(" where XLXSTZYZ_TJYS = '7' and XLXSTZYZ_MXBH='BJD'");
                sql2.Add("   and exists(select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ'");
                sql2.Add("                and not exists(select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ7_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSCLQD_DYDJID=XLXSBJDYZZ7_DYDJID)");
                sql2.Add("                and not exists(select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ7_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJDYZZ7_DYDJID=' ')");
                sql2.Add("             )");

                DataSet ds9 = db.OpenDataSet(sql2);
                for (int i = 0; i < ds9.Tables[0].Rows.Count; i++)
                {
                    dict.Add(ds9.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "");
                }


                sql2.Clear();
                // Rule 'A' coverage needs all four of XLXHID, XLGGID, XLBZID and DYDJID to match
                // exactly. There is no blank-value fallback here.
                sql2.Add("select XLXSTZYZ_YZID from XLXSTZYZ");
                sql2.Add(" where XLXSTZYZ_TJYS = 'A' and XLXSTZYZ_MXBH='BJD'");
                sql2.Add("   and exists(select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ'");
                sql2.Add("                and not exists(select 1 from XLXSBJDYZZA where XLXSBJDYZZA_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZA_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSBJDYZZA_XLXHID and XLXSCLQD_XLGGID=XLXSBJDYZZA_XLGGID ");
                sql2.Add("                               and XLXSCLQD_XLBZID=XLXSBJDYZZA_XLBZID and XLXSCLQD_DYDJID=XLXSBJDYZZA_DYDJID)");
                sql2.Add("             )");

                DataSet ds10 = db.OpenDataSet(sql2);
                for (int i = 0; i < ds10.Tables[0].Rows.Count; i++)
                {
                    dict2.Add(ds10.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "");
                }

                sql2.Clear();
                sql2.Add("select XLXSTZYZ_YZID from XLXSTZYZ");
                //型号、电压等级、主芯截面范围、报价数量区间修改金额
                sql2.Add(" where XLXSTZYZ_TJYS = 'E' and XLXSTZYZ_MXBH='BJD'");
                sql2.Add("   and exists(select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ'");
                // Rule 'E' coverage is tried three ways: an exact XLXHID and DYDJID match, a
                // matching XLXHID with a blank DYDJID, or a row where both are blank.
                sql2.Add("                and not exists(select 1 from XLXSBJDYZZE where XLXSBJDYZZE_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZE_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSBJDYZZE_XLXHID and XLXSCLQD_DYDJID=XLXSBJDYZZE_DYDJID)");
                sql2.Add("                and not exists(select 1 from XLXSBJDYZZE where XLXSBJDYZZE_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZE_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSCLQD_XLXHID=XLXSBJDYZZE_XLXHID and XLXSBJDYZZE_DYDJID=' ')");
                sql2.Add("                and not exists(select 1 from XLXSBJDYZZE where XLXSBJDYZZE_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZE_YZID=XLXSTZYZ_YZID");
                sql2.Add("                               and XLXSBJDYZZE_XLXHID=' ' and XLXSBJDYZZE_DYDJID=' ')");
                sql2.Add("             )");

                DataSet ds7A = db.OpenDataSet(sql2);
                for (int i = 0; i < ds7A.Tables[0].Rows.Count; i++)
                {
                    dict7A.Add(ds7A.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "");
                }
            }

            String sCLQDTX = "";
            // Example: dict holding F1 and dict2 holding F2 give "case XLXSTZYZ_YZID when 'F1'
            // then 'Y' when 'F2' then 'Y'  else 'N' end as CLQDTX,". Single quotes in the ids are
            // doubled so they stay inside the SQL literal.
            if ((dict.Keys.Count > 0) || (dict2.Keys.Count > 0) || (dict7A.Keys.Count > 0))
            {
                sCLQDTX = " case XLXSTZYZ_YZID ";
                foreach (String sKey in dict.Keys)
                {
                    String skey = sKey.Replace("'", "''");
                    sCLQDTX += String.Format("when '{0}' then 'Y' ", skey);
                }
                foreach (String sKey in dict2.Keys)
                {
                    String skey = sKey.Replace("'", "''");
                    sCLQDTX += String.Format("when '{0}' then 'Y' ", skey);
                }
                foreach (String sKey in dict7A.Keys)
                {
                    String skey = sKey.Replace("'", "''");
                    sCLQDTX += String.Format("when '{0}' then 'Y' ", skey);
                }

                sCLQDTX += " else 'N' end as CLQDTX,";
            }
            else
            {
                // With nothing to flag, a constant column is still produced, so the CLQDTX data
                // key always exists.
                sCLQDTX = " 'N' as CLQDTX,";
            }
            
            String sSql = "";
            // The left join keeps factors that have no price-table row, and those show empty dates
            // and name. JJFS is built as the trimmed TJYZID, then '|', then a label. For 'JJ' the
            // label depends on TJLX being '1'.
            sSql="select XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC, "+ sCLQDTX +"\r\n"
               + " rtrim(XLXSTZYZ_TJYZID)||'|'||(case XLXSTZYZ_JJFS when 'JD' then '乘以(1+加点(%))' when 'MD' then '乘以(1-下点(%))' when 'JJ' then ( case XLXSTZYZ_TJLX when '1' then  '加价(元)' else '加点' end ) when 'KD' then '除以(1-扣点(%))' when 'DD' then '除以(1+下点(%))'  when 'MP' then '乘以(%)' when 'MX' then '乘以(系数)' when 'DX' then '除以(系数)' when 'SX' then '上点除、下点乘' else XLXSTZYZ_JJFS end) as JJFS, \r\n"
               + " XLXSTZYZ_BCYTJ,XLXSTZYZ_XSXH, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,XLXSTZYZ_TJYS,\r\n"
               + " XLXSTZYZ_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_BZ,XLXSJGB_JGBMC,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,  XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD,XLXSTZYZ_ABJCPJYYZZ "
               + "  from XLXSTZYZ left join XLXSJGB on XLXSJGB_MXBH='BJD' and XLXSTZYZ_TJYS=XLXSJGB_TJYS and XLXSJGB_JGBID=XLXSTZYZ_JGBID \r\n"
               + " where XLXSTZYZ_MXBH='BJD'  "
               + " order by XLXSTZYZ_MXBH, XLXSTZYZ_XSXH, XLXSTZYZ_YZID \r\n";
            return sSql;
        }

        /// <summary>
        /// Chooses the dialog by exact match on sTJYS, with no trimming. Every branch passes JGBID.
        /// Rules '7' and 'A' also pass the factor id, and rules '7', 'A' and 'E' pass YCLQDCXWSZ as
        /// "True" only when the flag is 'Y'. A code with no branch opens nothing.
        /// </summary>
        protected void OpenAdjustDialog(string sJGBID, string sTJYS, string sTJYZID, string sCLQDTX)
        {
            TPageParams jxdParam;
            // A single-space code opens a plain dialog. Every other code opens its list page under
            // its own function-module id.
            if (sTJYS.Equals(" "))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ_YZZList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenDialog(jxdParam);
            }
            else if (sTJYS.Equals("1"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJMXList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860019, jxdParam);
            }
            else if (sTJYS.Equals("2"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ2List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860021, jxdParam);
            }
            else if (sTJYS.Equals("3"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ3List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860022, jxdParam);
            }
            else if (sTJYS.Equals("4"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ4List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860028, jxdParam);
            }
            else if (sTJYS.Equals("5"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ5List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860029, jxdParam);
            }
             
            else if (sTJYS.Equals("6"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ6List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860030, jxdParam);
            }
            else if (sTJYS.Equals("7"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ7List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                jxdParam.AddString("TJYZID", sTJYZID);

                // The flag from GetSQL reaches the rule-7 page as a text boolean. Rules 'A' and
                // 'E' below do the same.
                if (sCLQDTX.Equals("Y"))
                    jxdParam.AddString("YCLQDCXWSZ", "True");
                else
                    jxdParam.AddString("YCLQDCXWSZ", "False");

                base.OpenFuncModuleDialog(100860031, jxdParam);
            }
            else if (sTJYS.Equals("8"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ8List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860039, jxdParam);
            }
            else if (sTJYS.Equals("9"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJ9List.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860040, jxdParam);
            }
            else if (sTJYS.Equals("A"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJAList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                jxdParam.AddString("TJYZID", sTJYZID);

                if (sCLQDTX.Equals("Y"))
                    jxdParam.AddString("YCLQDCXWSZ", "True");
                else
                    jxdParam.AddString("YCLQDCXWSZ", "False");

                base.OpenFuncModuleDialog(100860041, jxdParam);
            }
            else if (sTJYS.Equals("B"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJBList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860054, jxdParam);
            }
            else if (sTJYS.Equals("C"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJCList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                // Rule 'C' is the only branch that also passes an empty BJDID.
                jxdParam.AddString("BJDID", "");
                base.OpenFuncModuleDialog(100860072, jxdParam);
            }

            else if (sTJYS.Equals("D"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJDList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860085, jxdParam);
            }
             
            else if (sTJYS.Equals("E"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJEList.aspx";
                jxdParam.AddString("JGBID", sJGBID); 

                if (sCLQDTX.Equals("Y"))
                    jxdParam.AddString("YCLQDCXWSZ", "True");
                else
                    jxdParam.AddString("YCLQDCXWSZ", "False");

                base.OpenFuncModuleDialog(100860086, jxdParam);
            }
            else if (sTJYS.Equals("F"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJFList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860089, jxdParam);
            }
            else if (sTJYS.Equals("G"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJGList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860133, jxdParam);
            } 
            else if (sTJYS.Equals("H"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJHList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860135, jxdParam);
            } 
            else if (sTJYS.Equals("I"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJIList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860149, jxdParam);
            }
            else if (sTJYS.Equals("J"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJJList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860150, jxdParam);
            }

            else if (sTJYS.Equals("K"))
            {
                jxdParam = new TPageParams();
                jxdParam.UrlPath = "TZYZBJKList.aspx";
                jxdParam.AddString("JGBID", sJGBID);
                base.OpenFuncModuleDialog(100860152, jxdParam);
            }
        }

        /// <summary>
        /// Without a selected row this returns quietly and leaves the old menu items in place.
        /// Otherwise the menu is rebuilt from the 'BJD' price records.
        /// </summary>
        protected void btnTJB_OnDropDown(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                return;
            }

            btnTJB.Nodes.Clear();
            List<PriceTableRecord> myJGBMLXXlist = XLBJDUtils.GetPriceRecordList("BJD");
            string sTJYS = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_TJYS"].ToString().Trim(); 
            foreach (PriceTableRecord jgbml in myJGBMLXXlist)
            {
                // Only price tables whose AdjustRule equals the selected row's trimmed TJYS become
                // menu items.
                if (jgbml.AdjustRule.Equals(sTJYS))
                {
                    string JGBID = jgbml.PriceTableId;
                    string YXQS = jgbml.ValidFrom;
                    string YXQZ = jgbml.ValidTo;
                    string JGBMC = jgbml.PriceTableName;
                    if (YXQS.Equals(""))
                        YXQS = "--";
                    else
                        YXQS = CMISproConvert.ConvertDate(YXQS);
                    if (YXQZ.Equals(""))
                        YXQZ = "--";
                    else
                        YXQZ = CMISproConvert.ConvertDate(YXQZ);
                    // Builds the same label format as the grid cell. Example: id P02, no dates, no
                    // name gives "P02|--至--".
                    string ChongXinTZCeng = "";
                    if(JGBMC.Equals(""))
                        ChongXinTZCeng = JGBID + "|" + YXQS + "至" + YXQZ ;
                    else
                        ChongXinTZCeng = JGBID + "|" + YXQS + "至" + YXQZ +"|"+ JGBMC;
                    // The node value is the bare price-table id, and it comes back as ItemIndex in
                    // btnTJB_MenuItemClick.
                    btnTJB.Nodes.Add(new gtTreeNode(JGBID, ChongXinTZCeng));
                }
            }

            // Refreshes the menu area so the rebuilt nodes appear.
            this.MenuAreaUpdate();
        }

        /// <summary>
        /// Opens TZYZ_JGBInfo.aspx in Add mode for the selected row's rule. The trimmed TJYS picks
        /// a descriptive label, and an unknown code leaves the label empty.
        /// </summary>
        protected void btnTJB_Click(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            string sTJYS = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_TJYS"].ToString();

            string str = "";
            if (sTJYS.Trim().Equals("1"))
            {
                str = "付款方式";
            }
            else if (sTJYS.Trim().Equals("2"))
            {
                str = "导体材料&电压区间&报价数量区间";
            }
            else if (sTJYS.Trim().Equals("3"))
            {
                str = "产品用途&电压等级分类&报价数量区间";
            }
            else if (sTJYS.Trim().Equals("4"))
            {
                str = "型号";
            }
            else if (sTJYS.Trim().Equals("5"))
            {
                str = "销售区域&型号&标准&电压等级&主芯截面范围";
            }
            else if (sTJYS.Trim().Equals("6"))
            {
                str = "报价数量区间调价米数/报价数量";
            }
            else if (sTJYS.Trim().Equals("7"))
            {
                str = "型号&电压等级&芯线结构&主芯截面范围";
            }
            else if (sTJYS.Trim().Equals("8"))
            {
                str = "付款期限";
            }
            else if (sTJYS.Trim().Equals("9"))
            {
                str = "导体材料&产品用途&电压等级分类&产品特性";
            }
            else if (sTJYS.Trim().Equals("A"))
            {
                str = "型号&规格&电压&标准";
            }
            else if (sTJYS.Trim().Equals("B"))
            {
                str = "销售单位";
            }
            else if (sTJYS.Trim().Equals("C"))
            {
                str = "产品目录&主芯截面范围&产品特性";
            }
            else if (sTJYS.Trim().Equals("D"))
            {
                str = "颜色&主芯截面范围";
            }
            else if (sTJYS.Trim().Equals("E"))
            {
                str = "型号&电压等级&主芯截面范围&报价数量区间";
            }
            else if (sTJYS.Trim().Equals("F"))
            {
                str = "导体材料&电压&芯线结构&报价数量区间加价/报价数量";
            }
            else if (sTJYS.Trim().Equals("G"))
            {
                str = "电压等级&芯线结构&导体材料&主芯截面范围&报价数量区间";
            }
            else if (sTJYS.Trim().Equals("H"))
            {
                str = "型号&电压等级&颜色&主芯截面范围&报价数量区间加价/报价数量";
            }
            else if (sTJYS.Trim().Equals("I"))
            {
                str = "工艺分类&导体类型&电压等级&主芯截面范围";
            }
            else if (sTJYS.Trim().Equals("J"))
            {
                str = "线缆特征类型&特征"; 
            }
            else if (sTJYS.Trim().Equals("K"))
            {
                str = "导体类型&电压等级/材料重量";
            } 

            TPageParams jxdParam = new TPageParams();
            jxdParam.UrlPath = "TZYZ_JGBInfo.aspx";
            jxdParam.CallAction = TPageCallAction.Add;
            jxdParam.AddString("MXBH", "BJD");
            // TJYS goes to the dialog untrimmed, while only the label lookup above uses the
            // trimmed value.
            jxdParam.AddString("TJYS", sTJYS);
            jxdParam.AddString("TJYSMC", str);
            base.OpenDialog(jxdParam);
        }

        /// <summary>
        /// ItemIndex is the price-table id stored as the node value by btnTJB_OnDropDown. The
        /// factor's other values come from the selected grid row.
        /// </summary>
        protected void btnTJB_MenuItemClick(object sender, String ItemIndex)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            string sJGBID = ItemIndex;  
            // Left untrimmed because OpenAdjustDialog matches a single-space code exactly.
            // Trimming would turn it into an empty string that no branch accepts.
            string sTJYS = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_TJYS"].ToString();
            string sTJYZID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_YZID"].ToString().Trim();
            string sCLQDTX = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["CLQDTX"].ToString().Trim();

            OpenAdjustDialog(sJGBID, sTJYS, sTJYZID, sCLQDTX);
        }

        /// <summary>
        /// Lists the quote categories linked to the selected factor through XLXSBJFLYZ. Links are
        /// skipped when the factor's BCYTJ is 'Y', and a null BCYTJ counts as 'N'.
        /// </summary>
        protected void btnBJFL_OnDropDown(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择一条记录！");
                return;
            }
            string sYZID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSTZYZ_YZID"].ToString().Trim();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(" select distinct XLXSBJFLYZ_BJFLID from XLXSBJFLYZ ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID ");
            sql.Add(" where 1=1  ");
            // The factor id is bound as a parameter rather than pasted into the SQL text.
            sql.Add(" and XLXSBJFLYZ_YZID = :pXLXSBJFLYZ_YZID ");
            sql.Add(" and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
            sql.Add("  order by XLXSBJFLYZ_BJFLID ");
            sql.ParamByName("pXLXSBJFLYZ_YZID").Value = sYZID;
            DataSet ds = db.OpenDataSet(sql);

            btnBJFL.Nodes.Clear();
            // One lookup runs per category id, reusing the builder after ds has been read. Ids
            // with no XLXSBJFL row add no menu item.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sql.Clear();
                sql.Add(" select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC  from XLXSBJFL ");
                sql.Add(" where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID ");
                sql.ParamByName("pXLXSBJFL_BJFLID").Value = ds.Tables[0].Rows[i]["XLXSBJFLYZ_BJFLID"].ToString().Trim();
                DataSet dss = db.OpenDataSet(sql);
                if (dss.Tables[0].Rows.Count > 0)
                    btnBJFL.Nodes.Add(new gtTreeNode(dss.Tables[0].Rows[0]["XLXSBJFL_BJFLID"].ToString().Trim(), dss.Tables[0].Rows[0]["XLXSBJFL_BJFLID"].ToString().Trim() + "|" + dss.Tables[0].Rows[0]["XLXSBJFL_BJFLMC"].ToString().Trim() ));
            }
            this.MenuAreaUpdate();
        }

        /// <summary>
        /// ItemIndex is the category id set as the node value in btnBJFL_OnDropDown. The page opens
        /// in View mode under module 102577001, carrying this page's UMID.
        /// </summary>
        protected void btnBJFL_MenuItemClick(object sender, String ItemIndex)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            string sBJFLID = ItemIndex; 

            TPageParams jxdParam = new TPageParams();
            jxdParam.UMID = UMID;
            jxdParam.UrlPath = "../Components/N_XLBJPZ/BJFLInfo.aspx";
            jxdParam.CallAction = TPageCallAction.View;
            jxdParam.AddString("XLXSBJFL_BJFLID", sBJFLID);  
            base.OpenFuncModuleDialog(102577001, jxdParam);
        }

        //重新调整层刷新页面
        protected void btnGRWJGRefer_Click(object sender, EventArgs e)
        {
            // The paging handler resets SelectedIndex to -1, so the index is saved first and
            // restored after the rebind.
            int iSelectIndex = grdContentGrid.SelectedIndex;
            moduleGV_PageIndexChanging(null, null);
            grdContentGrid.SelectedIndex = iSelectIndex;
        }

        protected void btnJGBTZ_Click(object sender, EventArgs e)
        {
            // These hidden fields supply the same four values as the row links. TJYS is not
            // trimmed, so the single-space code still reaches its branch in OpenAdjustDialog.
            string sJGBID = txtJGBID.Value.Trim();
            string sTJYS = txtTJYS.Value;
            string sTJYZID = txtTJYZID.Value.Trim();
            string sCLQDTX = txtCLQDTX.Value.Trim();
            OpenAdjustDialog(sJGBID, sTJYS, sTJYZID, sCLQDTX);
        }
    }
}

/*
 * Shows, read-only, the material cost breakdown of one quote line chosen by the BJDID and XH page
 * parameters, with a header label built from the XLXHID, XLGGID, XLBZID and DYDJID parameters.
 * Page_Load turns off the query, attach, new, view, edit, copy and delete buttons, and on first
 * load runs the standard query and fills lblBJCP. The query handler and the paging handler both
 * point the entity's own select at a query that yields no rows, let the base class run, and then
 * bind the DataSet that GetTableFromJGE builds from XLXSBJDCLCB. For each filled material slot,
 * that method calls GetWLXX and GetBJCLMC to add display text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using Newtonsoft.Json;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System.Data.OleDb;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_CXQSCLList : SingleGridBase
    {
        /// <summary>
        /// Casts the page's master to MasterSingleGrid, so a host page with another master type
        /// throws InvalidCastException here.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)this.Page.Master; }
        }

        /// <summary>
        /// Assigned as CurEntity in Page_Load; the handlers below overwrite its QuerySelSql before
        /// each base call.
        /// </summary>
        private MaterialListManager entity = new MaterialListManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The base-class settings are filled in before InitPage is called below.
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;

            PageWidth = 700;
            PageHeight = 500;

            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;            
            


            InitPage();
            ModuleGV.OnClientDblClick = "return false;";
            // px0 is set to 0 in every row built by GetTableFromJGE, so the column is hidden.
            grdContentGrid.FindColumnByFieldName("px0").Visible = false;          

            // Data and the header label are built only on first load; after that, the grid is
            // rebuilt through the query and paging handlers.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
                lblBJCP.Text = GetBJCP();
            }           
            // Runs on every request, postbacks included, so the price column always shows
            // XLBJDUtils.BJCLPriceDecimal places.
            grdContentGrid.FindColumnExByFieldName("CLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;  
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // 1<>1 is false for every row, so the entity's own query returns nothing and the
            // grid's rows come only from GetTable.
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";
            base.Master_OnStandardQuery(sender, e);            
            DataSet ods = GetTable();
            entity.GridDataBind(grdContentGrid, tSession);
            entity.GridDataBind(grdContentGrid, ods.Tables[0], ods.Tables[0].Rows.Count);
            grdContentGrid.DataSource = ods;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Uses the same empty select as the query handler, so paging also rebuilds its rows
            // from GetTable.
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);
            // Clears the selected row so that a selection from the previous page does not carry
            // over.
            grdContentGrid.SelectedIndex = -1;            
            DataSet ods = GetTable();
            entity.GridDataBind(grdContentGrid, tSession);
            entity.GridDataBind(grdContentGrid, ods.Tables[0], ods.Tables[0].Rows.Count);
            grdContentGrid.DataSource = ods;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                
            }
            base.moduleGV_RowDataBound(sender, e);
        }


        private DataSet GetTable()
        {
            return GetTableFromJGE();                
        }  
       
        /// <summary>
        /// Turns the single cost row of one quote line (BJDID plus XH) into one grid row per
        /// material slot; no matching row gives a DataSet with one empty table.
        /// </summary>
        private DataSet GetTableFromJGE()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sXH = PageParam.GetRTrimString("XH");

            var oDs = new DataSet();
            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);
            
            oSQL.Clear();
            oSQL.Add("select XLXSBJDCLCB_BJDID, XLXSBJDCLCB_XH");
            // Selects 80 numbered slots, each with quantity, material ID and unit price columns;
            // the number is padded to two digits, so i=7 gives XLXSBJDCLCB_CLSL07 and i=80 gives
            // XLXSBJDCLCB_CLSL80, for 242 columns in all.
            for (int i = 1; i <= 80; i++)
            {
                oSQL.Add(string.Format(",XLXSBJDCLCB_CLSL{0}",i.ToString().PadLeft(2, '0').Trim()));
                oSQL.Add(string.Format(",XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim()));
                oSQL.Add(string.Format(",XLXSBJDCLCB_CLDJ{0}", i.ToString().PadLeft(2, '0').Trim()));
            }
            oSQL.Add(" from XLXSBJDCLCB ");
            oSQL.Add(" where XLXSBJDCLCB_BJDID=:pBJDID and XLXSBJDCLCB_XH=:pXH  ");
            oSQL.ParamByName("pBJDID").Value = sBJDID;
            oSQL.ParamByName("pXH").Value = sXH;
            DataSet odsTmp = oDatabase.OpenDataSet(oSQL);

            // Whenever the query returns a table, the result holds exactly one table, even when
            // that table has no rows.
            if (odsTmp.Tables.Count > 0)
            {
                DataTable odt = new DataTable();
                odt.Columns.Add("BJCLID", typeof(string));//报价材料ID
                odt.Columns.Add("BJCLMC", typeof(string));//报价材料名称
                odt.Columns.Add("WLXX", typeof(string));//物料信息
                // CLJG keeps the stored price as text, while CLSL and CLCB are numeric.
                odt.Columns.Add("CLJG", typeof(string));//材料价格
                odt.Columns.Add("CLSL", typeof(double));//材料数量
                odt.Columns.Add("px0", typeof(double));
                odt.Columns.Add("CLCB", typeof(double));//材料成本

                // The row-count test ends the loop at once when no row matched, which leaves odt
                // empty; otherwise only row 0 is read.
                for (int i = 1; i <= 80 && odsTmp.Tables[0].Rows.Count > 0; i++)
                {
                    string sMATERIALID = odsTmp.Tables[0].Rows[0][string.Format("XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim();//材料ID
                    if (sMATERIALID.Equals(""))
                        continue;
                    else
                    {
                        string sBJCLID="";////材料ID
                        string sWLID = "";///物料ID
                        // A slot ID such as "A|B" gives BJCLID A and WLID B, and any text after a
                        // second bar is ignored; without a bar, WLID stays empty.
                        if (sMATERIALID.Contains("|"))
                        {
                            sBJCLID = sMATERIALID.Split('|')[0];
                            sWLID = sMATERIALID.Split('|')[1];
                        }
                        else
                            sBJCLID = sMATERIALID;

                        //各种信息
                        string sWLXX = GetWLXX(sWLID);
                        // Both lookups fall back instead of failing: GetWLXX returns the bare ID
                        // and GetBJCLMC returns an empty name.
                        string sBJCLMC = GetBJCLMC(sBJCLID);
                        string sCLSL = odsTmp.Tables[0].Rows[0][string.Format("XLXSBJDCLCB_CLSL{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim();
                        double dCLSL = CMISproConvert.StrToFloat(sCLSL);
                        string sCLJG = odsTmp.Tables[0].Rows[0][string.Format("XLXSBJDCLCB_CLDJ{0}", i.ToString().PadLeft(2, '0').Trim())].ToString().Trim();
                        // Cost is quantity times unit price rounded to six decimals, so 2.5 and
                        // 3.2 give 8; the result is turned into text here and parsed again when
                        // the row is filled.
                        string sCLCB = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLSL) * CMISproConvert.StrToFloat(sCLJG),6).ToString().Trim();

                        // Only slots with a positive quantity become grid rows, so zero and
                        // negative quantities are dropped.
                        if (dCLSL > 0)
                        {
                            DataRow odr = odt.NewRow();
                            odr["BJCLID"] = sBJCLID;                            
                            odr["BJCLMC"] = sBJCLMC;
                            odr["WLXX"] = sWLXX;
                            odr["CLJG"] = sCLJG;
                            odr["CLSL"] = dCLSL;
                            odr["px0"] = 0;
                            odr["CLCB"] = CMISproConvert.StrToFloat(sCLCB);
                            odt.Rows.Add(odr);
                        }
                    }
                }
                // The table is added even when it is empty.
                oDs.Tables.Add(odt);
            }

            return oDs;
        }




        #region "材料物料信息获取"
        /// <summary>
        /// Returns "WLID|WL_MC|WL_GG" for a material found in WL, or only the trimmed ID when no
        /// row matches.
        /// </summary>
        private string GetWLXX(string sWLID)
        {
            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);

            oSQL.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            oSQL.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet odsTmp = oDatabase.OpenDataSet(oSQL);
            if(odsTmp.Tables[0].Rows.Count > 0)
            {
                return sWLID.Trim() + "|" + odsTmp.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + odsTmp.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            }
            else
            {
                return sWLID.Trim();
            }
        }

        /// <summary>
        /// 获取报价产品的信息：型号 规格 标准 电压等级
        /// </summary>
        /// <returns></returns>
        private string GetBJCP()
        {
            string sBJCP = "";
            string sXL = PageParam.GetRTrimString("XLXHID");
            string sGG = PageParam.GetRTrimString("XLGGID");
            // The standard is shown as the "ID|name" text from GetXLBZXX, which is empty when no
            // XLBZ row matches.
            string sBZ = GetXLBZXX(PageParam.GetRTrimString("XLBZID"));
            string sDY = PageParam.GetRTrimString("DYDJID");

            // Each part that is present is HTML-encoded and preceded by two &nbsp; entities; empty
            // parts add nothing, so four empty parts give "".
            if (!sXL.Equals(""))
            {
                sBJCP = sBJCP + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sXL);
            }
            if (!sGG.Equals(""))
            {
                sBJCP = sBJCP + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sGG);
            }
            if (!sBZ.Equals(""))
            {
                sBJCP = sBJCP + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sBZ);
            }
            if (!sDY.Equals(""))
            {
                sBJCP = sBJCP + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sDY);
            }
            // Trim removes only real whitespace, so the leading &nbsp; text stays and any
            // non-empty result begins with it.
            sBJCP = sBJCP.Trim();
            return sBJCP;
        }

        /// <summary>
        /// 获取线缆标准信息：XLBZ_XLBZID|XLBZ_XLBZLXMC
        /// </summary>
        private string GetXLBZXX(string sXLBZID)
        {
            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);

            oSQL.Clear();
            // Both parts are right-trimmed in the database and joined with a bar, so the one
            // returned column reads ID|name.
            oSQL.Add(" select rtrim(XLBZ_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ_XLBZID from XLBZ where XLBZ_XLBZID= :pXLBZID  ");
            oSQL.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet ods = oDatabase.OpenDataSet(oSQL);
            if (ods.Tables[0].Rows.Count > 0)
            {
                return ods.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Pads the decimal part with zeros to width x: "1.5" with x=3 gives "1.500" and "12" with
        /// x=2 gives "12.00", while "1.2345" with x=2 is left as is, because PadRight never
        /// shortens a string.
        /// </summary>
        private string strPadRight(string s, int x)
        {
            string sTmp = s;
            if (sTmp.Split('.').Length == 2)
            {
                sTmp = sTmp.Split('.')[0] + "." + sTmp.Split('.')[1].PadRight(x, '0');
            }
            else
            {
                // When there is no decimal point and x is 0, the string is returned unchanged.
                string sTmp1 = "0";
                if (x > 0)
                {
                    sTmp1 = sTmp1.PadRight(x, '0');
                    sTmp = sTmp + "." + sTmp1;
                }
            }
            return sTmp;
        }  

        /// <summary>
        /// 获取报价材料的名称
        /// </summary>
        /// <returns></returns>
        private string GetBJCLMC(string sBJCLID)
        {
            var oDatabase = TContextDatabases.GetDatabase("DBERP");
            var oSQL = new SqlBuilder(oDatabase);

            // Returns the trimmed name, or an empty string when no XLXSBJCL row has that ID.
            oSQL.Add(" select XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJCLID=:pBJCLID ");
            oSQL.ParamByName("pBJCLID").Value = sBJCLID.Trim();
            DataSet ods = oDatabase.OpenDataSet(oSQL);
            if (ods.Tables[0].Rows.Count > 0)
                return ods.Tables[0].Rows[0]["XLXSBJCL_BJCLMC"].ToString().Trim();
            else
                return "";
        }
        #endregion
    }
}

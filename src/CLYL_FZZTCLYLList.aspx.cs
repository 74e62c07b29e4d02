/*
 * Provides an editing dialog where a user enters material quantities, and for some materials a
 * chosen material item, for the rows stored in XLXSCLQD that belong to one template version, work
 * item and user. On every request, Page_Load loads the template's column list into dsCLYLLM. That
 * list decides the dynamic grid columns (InitGrid), the blank-valued query (EntityGetQuerySQL) and
 * how each grid cell maps back to a storage slot when saving. Master_OnOK first validates every
 * edited row and then writes everything in one transaction: the 80 quantity slots of XLXSCLQD, and
 * the material records in XLXSCLQDWL. The position of a row in dsCLYLLM is the only link between a
 * grid field "V{i}" and its template column, so every method must index the same freshly loaded
 * dataset.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class CLYL_FZZTCLYLList : OperationBase
    {
        /// <summary>
        /// Entity behind the grid; its getSQL event is redirected to EntityGetQuerySQL, so this
        /// page supplies the grid's query text.
        /// </summary>
        private CLYL_FZZTCLYL entity = new CLYL_FZZTCLYL();
        /// <summary>
        /// Template columns for the current JGCZBID/JGCZBBBID, one row per column. Row i backs grid
        /// field "V{i}" and, where XLXSBJCL_BJHQ is "2", also "V{i}_CLWL".
        /// </summary>
        private DataSet dsCLYLLM = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860014; //设置该页面的UMID功能菜单号
            this.UMName = "线缆销售报价材料用量";

            this.CurMaster = Master;
            Tabs = Tab;
            PageHeight = 500;
            PageWidth = 700;
            this.CurMaster.BtnQueryVisible = false;
            this.CurMaster.BtnReportVisible = false;

            // The handler is attached before the list set is registered and the page is
            // initialised, so any query these start is built by EntityGetQuerySQL.
            entity.getSQL += new CLYL_FZZTCLYL.getQuerySQL(this.EntityGetQuerySQL);
            AddListSetMap(
                new ListSet(pagFZZTCLYL.ID, null, grdFZZTCLYL,
                               entity, UPFZZTCLYL));

            InitPage();

            //调用方法将数据元素转为类型为DataSet的私有变量
            string p_JGCZBID = PageParam.GetRTrimString("JGCZBID");
            string p_JGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");
            // Reloaded on postbacks too, because Master_OnOK and the drop-down handler index into
            // it by the number in a V field name. It must be filled before the first query, since
            // EntityGetQuerySQL builds the grid columns from it.
            dsCLYLLM = GetJGCZBCLYLLM(p_JGCZBID, p_JGCZBBBID);

            grdFZZTCLYL.EnabledToolBar = false;

            this.CurMaster.PnlQuery.Visible = false;



            // The initial query and bind happen only on first load; on postbacks the grid keeps
            // the values the user has edited.
            if (!IsPostBack)
            {
                this.Master_OnQuery();
                GridDataBind();
            }
        }
        #region Master_OnQuery
        protected override void Master_OnQuery()
        {
            base.Master_OnQuery();
            // Clears any row selection left from an earlier result.
            grdFZZTCLYL.SelectedIndex = -1;
        }
        #endregion

        #region GridDataBind
        protected override void GridDataBind()
        {
            base.GridDataBind();
        }
        #endregion
        #region DataLogicValid
        protected override bool DataLogicValid()
        {
            return base.DataLogicValid();
        }
        #endregion
        #region Master_OnOK
        /// <summary>
        /// Saves the dialog. Phase one validates all rows with no database writes, so a bad cell
        /// aborts before anything changes. Phase two runs inside one transaction: it updates the
        /// quantity slots, then, if the template has material columns, replaces or deletes each
        /// row's material record. It returns false on every path; after a successful save it closes
        /// the dialog itself through a client script.
        /// </summary>
        protected override bool Master_OnOK()
        {
            bool firstResult = base.Master_OnOK();
            if (firstResult == false) return false;

            CMISproSession Session = CMISproApp.GetSession();
            TDatabase Databases = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Databases);

            string sXLXHID = "";
            string sXLGGID = "";
            string sXLBZID = "";
            string sDYDJID = "";
            string sJGCZBID = PageParam.GetRTrimString("JGCZBID");
            string sJGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");
            string sCZBJLDW = PageParam.GetRTrimString("CZBJLDW");
            string sWPID = PageParam.GetRTrimString("WPID");
            string sUSERID = PageParam.GetRTrimString("USERID");

            // Maps parameter names SL01..SL80 to the value written into the matching XLXSCLQD_SLnn
            // column. Slots that no template column fills stay 0.
            Dictionary<string, double> dicCLYLLJ = new Dictionary<string, double>();
            Dictionary<string, string> dicXLBZ = new Dictionary<string, string>();

            // Seeding all 80 keys lets the save loop assign by key and the parameter loop read
            // every slot without a missing-key error.
            for (int i = 1; i <= 80; i++)
            {
                dicCLYLLJ.Add("SL" + i.ToString().PadLeft(2, '0'), 0);
            }
            // Conversion factor applied to each entered quantity. It compares the BJU003 option
            // with the text after the first '/' in CZBJLDW, so CZBJLDW is expected to contain a
            // slash. Example: the option is "KM" and the unit ends in "/M", so dCon = 1000 and an
            // entry of 2.5 is stored as 2500. The reverse pair gives 0.001; any other pair leaves
            // 1.
            double dCon= 1;     
            if (XLBJDUtils.GetDefaultBJU003(this.GetOption("BJU003")).ToUpper().Equals("KM") && sCZBJLDW.Split('/')[1].ToUpper().Equals("M"))
            { dCon = 1000; }
            else
            {
                if (XLBJDUtils.GetDefaultBJU003(this.GetOption("BJU003")).ToUpper().Equals("M") && sCZBJLDW.Split('/')[1].ToUpper().Equals("KM"))
                {
                    dCon = 0.001;
                }
            }

            // With no rows in NewRows there is nothing to validate or save.
            if (grdFZZTCLYL.NewRows.Count == 0)
            {
                return false;
            }

            // Validation pass: every template column of every edited row is checked before the
            // transaction starts. Messages use 1-based row numbers (iRow = j + 1).
            for (int j = 0; j < grdFZZTCLYL.NewRows.Count; j++)
            {
                for (int i = 0; i < dsCLYLLM.Tables[0].Rows.Count; i++)
                {
                    string v = "V" + i.ToString().Trim();
                    string sBJCLID=dsCLYLLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim();
                    string sBJCLMC=dsCLYLLM.Tables[0].Rows[i]["CLMC"].ToString().Trim();
                    double d = CMISproConvert.StrToFloat(grdFZZTCLYL.GetValueByFieldName(v.Trim(), grdFZZTCLYL.NewRows[j]).ToString());
                    int iRow = j + 1;
                    if (d < 0)
                    {
                        this.ShowMessage("第" + iRow.ToString().Trim() + "行，" + sBJCLMC + "尺重表用量不允许小于0！");
                        return false;
                    }
                    // Columns whose BJHQ is "2" need a chosen material once their quantity is
                    // above zero. A zero quantity with a blank material is accepted.
                    if (dsCLYLLM.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2") &&
                        grdFZZTCLYL.GetValueByFieldName(v.Trim() + "_CLWL", grdFZZTCLYL.NewRows[j]).ToString().Trim().Equals("")&&
                        d>0)
                    {
                        this.ShowMessage(string.Format("第" + iRow.ToString().Trim() + "行，{0}|{1}--需要指定材料物料！", sBJCLID, sBJCLMC));
                        return false;
                    }
                }
            }

            try
            {
                // Everything up to CommitTrans shares this transaction; any exception reaches the
                // catch, which rolls back all updates, deletes and inserts of this save.
                Databases.BeginTrans();

                dicXLBZ.Clear();
                SQL.Clear();
                // Loads the id-to-name table that GetBZXLZBZID uses to turn the grid's combined
                // "id|name" standard value back into the id stored in the key. A duplicate id
                // would make Add throw and roll back the save.
                SQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
                DataSet dsXLBZ = Databases.OpenDataSet(SQL);
                if (dsXLBZ.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsXLBZ.Tables[0].Rows.Count; i++)
                    {
                        dicXLBZ.Add(dsXLBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), dsXLBZ.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                    }
                }

                SQL.Clear();
                // The statement is built once and only its parameters are rebound for each grid
                // row. The four ID fields identify the target row, and maintainer name, id and
                // time are stamped on each update.
                SQL.Add("update XLXSCLQD set ");
                SQL.Add(" XLXSCLQD_SL01=:SL01,XLXSCLQD_SL02=:SL02,XLXSCLQD_SL03=:SL03,XLXSCLQD_SL04=:SL04,XLXSCLQD_SL05=:SL05,XLXSCLQD_SL06=:SL06,XLXSCLQD_SL07=:SL07,XLXSCLQD_SL08=:SL08,XLXSCLQD_SL09=:SL09,XLXSCLQD_SL10=:SL10,");
                SQL.Add(" XLXSCLQD_SL11=:SL11,XLXSCLQD_SL12=:SL12,XLXSCLQD_SL13=:SL13,XLXSCLQD_SL14=:SL14,XLXSCLQD_SL15=:SL15,XLXSCLQD_SL16=:SL16,XLXSCLQD_SL17=:SL17,XLXSCLQD_SL18=:SL18,XLXSCLQD_SL19=:SL19,XLXSCLQD_SL20=:SL20,");
                SQL.Add(" XLXSCLQD_SL21=:SL21,XLXSCLQD_SL22=:SL22,XLXSCLQD_SL23=:SL23,XLXSCLQD_SL24=:SL24,XLXSCLQD_SL25=:SL25,XLXSCLQD_SL26=:SL26,XLXSCLQD_SL27=:SL27,XLXSCLQD_SL28=:SL28,XLXSCLQD_SL29=:SL29,XLXSCLQD_SL30=:SL30,");
                SQL.Add(" XLXSCLQD_SL31=:SL31,XLXSCLQD_SL32=:SL32,XLXSCLQD_SL33=:SL33,XLXSCLQD_SL34=:SL34,XLXSCLQD_SL35=:SL35,XLXSCLQD_SL36=:SL36,XLXSCLQD_SL37=:SL37,XLXSCLQD_SL38=:SL38,XLXSCLQD_SL39=:SL39,XLXSCLQD_SL40=:SL40,");
                SQL.Add(" XLXSCLQD_SL41=:SL41,XLXSCLQD_SL42=:SL42,XLXSCLQD_SL43=:SL43,XLXSCLQD_SL44=:SL44,XLXSCLQD_SL45=:SL45,XLXSCLQD_SL46=:SL46,XLXSCLQD_SL47=:SL47,XLXSCLQD_SL48=:SL48,XLXSCLQD_SL49=:SL49,XLXSCLQD_SL50=:SL50,");
                SQL.Add(" XLXSCLQD_SL51=:SL51,XLXSCLQD_SL52=:SL52,XLXSCLQD_SL53=:SL53,XLXSCLQD_SL54=:SL54,XLXSCLQD_SL55=:SL55,XLXSCLQD_SL56=:SL56,XLXSCLQD_SL57=:SL57,XLXSCLQD_SL58=:SL58,XLXSCLQD_SL59=:SL59,XLXSCLQD_SL60=:SL60,");
                SQL.Add(" XLXSCLQD_SL61=:SL61,XLXSCLQD_SL62=:SL62,XLXSCLQD_SL63=:SL63,XLXSCLQD_SL64=:SL64,XLXSCLQD_SL65=:SL65,XLXSCLQD_SL66=:SL66,XLXSCLQD_SL67=:SL67,XLXSCLQD_SL68=:SL68,XLXSCLQD_SL69=:SL69,XLXSCLQD_SL70=:SL70,");
                SQL.Add(" XLXSCLQD_SL71=:SL71,XLXSCLQD_SL72=:SL72,XLXSCLQD_SL73=:SL73,XLXSCLQD_SL74=:SL74,XLXSCLQD_SL75=:SL75,XLXSCLQD_SL76=:SL76,XLXSCLQD_SL77=:SL77,XLXSCLQD_SL78=:SL78,XLXSCLQD_SL79=:SL79,XLXSCLQD_SL80=:SL80,");
                SQL.Add(" XLXSCLQD_WHR=:XLXSCLQD_WHR,XLXSCLQD_WHRID=:XLXSCLQD_WHRID,XLXSCLQD_WHSJ=:XLXSCLQD_WHSJ");
                SQL.Add(" where XLXSCLQD_XLXHID=:XLXSCLQD_XLXHID");
                SQL.Add("   and XLXSCLQD_XLGGID=:XLXSCLQD_XLGGID");
                SQL.Add("   and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID");
                SQL.Add("   and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID");

                for (int j = 0; j < grdFZZTCLYL.NewRows.Count; j++)
                {
                    sXLXHID = grdFZZTCLYL.GetValueByFieldName("XLXSCLQD_XLXHID", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                    sXLGGID = grdFZZTCLYL.GetValueByFieldName("XLXSCLQD_XLGGID", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                    sXLBZID = grdFZZTCLYL.GetValueByFieldName("XLBZ", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                    // The grid shows XLBZ as "id|name" (see EntityGetQuerySQL), so it is passed
                    // through GetBZXLZBZID with the name table before being used as a key.
                    sXLBZID = XLBJDUtils.GetBZXLZBZID(sXLBZID, "", dicXLBZ);
                    sDYDJID = grdFZZTCLYL.GetValueByFieldName("XLXSCLQD_DYDJID", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                    // Normalises the voltage text to a lowercase k and an uppercase V, e.g. "10KV"
                    // becomes "10kV". A blank value becomes a single space, so it still matches a
                    // stored blank key.
                    sDYDJID = sDYDJID.Replace('K', 'k').Replace('v', 'V');
                    sDYDJID = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                    SQL.ParamByName("XLXSCLQD_XLXHID").Value = sXLXHID;
                    SQL.ParamByName("XLXSCLQD_XLGGID").Value = sXLGGID;
                    SQL.ParamByName("XLXSCLQD_XLBZID").Value = sXLBZID;
                    SQL.ParamByName("XLXSCLQD_DYDJID").Value = sDYDJID;

                    for (int n = 0; n < dsCLYLLM.Tables[0].Rows.Count; n++)
                    {
                        string v = "V" + n.ToString().Trim();
                        string sBJCLID = dsCLYLLM.Tables[0].Rows[n]["XLJGCZBLM_BJCLID"].ToString().Trim();
                        double d = CMISproConvert.StrToFloat(grdFZZTCLYL.GetValueByFieldName(v.Trim(), grdFZZTCLYL.NewRows[j]).ToString(),0);
                        // Routes the value to the slot named by the column's CLQDL label with "第"
                        // and "列" removed. For example, "第05列" gives "SL05", and 3.2 with dCon
                        // 1000 stores 3200. A label that does not reduce to a two-digit 01–80
                        // number adds a key that the parameter loop never reads, so that value is
                        // not written.
                        dicCLYLLJ["SL" + dsCLYLLM.Tables[0].Rows[n]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")] = d * dCon;
                    }

                    // The update runs only if a matching row exists under the same filters as the
                    // grid query, including WPID and the user id wrapped in commas inside
                    // WFAWAITER. For example, ",12,34," matches user 34. Values are escaped
                    // because they are inlined into the text.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQD where XLXSCLQD_JGCZBID='{0}' and XLXSCLQD_JGCZBBBID='{1}' and XLXSCLQD_WPID='{2}' and XLXSCLQD_WFAWAITER like '{3}' and XLXSCLQD_XLXHID='{4}' and XLXSCLQD_XLGGID='{5}' and XLXSCLQD_XLBZID='{6}' and XLXSCLQD_DYDJID='{7}'", EscapeSqlText(sJGCZBID), EscapeSqlText(sJGCZBBBID), EscapeSqlText(sWPID), "%," + EscapeSqlText(sUSERID) + ",%", EscapeSqlText(sXLXHID), EscapeSqlText(sXLGGID), EscapeSqlText(sXLBZID), EscapeSqlText(sDYDJID))))
                    {
                        for (int i = 1; i <= 80; i++)
                        {
                            SQL.ParamByName("SL" + i.ToString().PadLeft(2, '0')).Value = dicCLYLLJ["SL" + i.ToString().PadLeft(2, '0')];
                        }
                        SQL.ParamByName("XLXSCLQD_WHR").Value = Session.UserName;
                        SQL.ParamByName("XLXSCLQD_WHRID").Value = Session.UserId;
                        SQL.ParamByName("XLXSCLQD_WHSJ").Value = DateTime.Now;
                        Databases.ExecSQL(SQL);
                        // Resets every slot to 0 so the next grid row starts from a clean set of
                        // values.
                        dicCLYLLJ.Clear();
                        for (int i = 1; i <= 80; i++)
                        {
                            dicCLYLLJ.Add("SL" + i.ToString().PadLeft(2, '0'), 0);
                        }
                    }
                }

                // Chooses which completion message is shown after the commit.
                bool bHaveWLID = false; //是否有材料物料

                // Material records are touched only if at least one column of this template
                // version requires a material (BJHQ "2").
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format(
                          " select 1 from XLJGCZBLM "
                        + " left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID"
                        + " where XLJGCZBLM_JGCZBID='{0}' and XLJGCZBLM_JGCZBBBID='{1}' and XLXSBJCL_BJHQ='2'"
                        , EscapeSqlText(sJGCZBID), EscapeSqlText(sJGCZBBBID))))
                {
                    for (int j = 0; j < grdFZZTCLYL.NewRows.Count; j++)
                    {
                        bool bHasCLWL = false;

                        sXLXHID = grdFZZTCLYL.GetValueByFieldName("XLXSCLQD_XLXHID", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                        sXLGGID = grdFZZTCLYL.GetValueByFieldName("XLXSCLQD_XLGGID", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                        sXLBZID = grdFZZTCLYL.GetValueByFieldName("XLBZ", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                        sXLBZID = XLBJDUtils.GetBZXLZBZID(sXLBZID, "", dicXLBZ);
                        sDYDJID = grdFZZTCLYL.GetValueByFieldName("XLXSCLQD_DYDJID", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                        sDYDJID = sDYDJID.Replace('K', 'k').Replace('v', 'V');
                        sDYDJID = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();

                        for (int i = 0; i < dsCLYLLM.Tables[0].Rows.Count; i++)
                        {
                            string v = "V" + i.ToString().Trim();
                            string sBJCLID = dsCLYLLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim();
                            // One non-blank material cell in the row is enough to rewrite that
                            // row's whole material record.
                            if (!grdFZZTCLYL.GetValueByFieldName(v.Trim() + "_CLWL", grdFZZTCLYL.NewRows[j]).ToString().Trim().Equals(""))
                                bHasCLWL = true;
                        }

                        if (bHasCLWL)
                        {
                            bHaveWLID = true;

                            // 先在材料用量清单中找已经储存号和倒入行号
                            SQL.Clear();
                            // Looks up the stored row's sequence number and import line number,
                            // which together with the template ids key its XLXSCLQDWL record. The
                            // lookup filters only on the four ID fields, and Rows[0] needs at
                            // least one match; with none it throws and the whole save rolls back.
                            SQL.Add("select XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                            SQL.ParamByName("pXLXHID").Value = sXLXHID;
                            SQL.ParamByName("pXLGGID").Value = sXLGGID;
                            SQL.ParamByName("pXLBZID").Value = sXLBZID;
                            SQL.ParamByName("pDYDJID").Value = sDYDJID;
                            DataSet dsJGCZB_XH_DRHH = Databases.OpenDataSet(SQL);

                            double nXLXSCLQD_JGCZBXH = CMISproConvert.StrToFloat(dsJGCZB_XH_DRHH.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString());
                            double nXLXSCLQD_DRHH_origin = CMISproConvert.StrToFloat(dsJGCZB_XH_DRHH.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString());
                            double nXLXSCLQD_DRHH = nXLXSCLQD_DRHH_origin;
                            // 对倒入行号为0的，修改为比最小的负数小1的值
                            if (nXLXSCLQD_DRHH == 0)
                            {
                                SQL.Clear();
                                SQL.Add("select min(XLXSCLQD_DRHH) as minDRHH ");
                                SQL.Add(" from XLXSCLQD");
                                SQL.Add(" where XLXSCLQD_JGCZBID=:pJGCZBID");
                                SQL.Add("   and XLXSCLQD_DRHH<0");
                                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                                DataSet dsCLQD_minDRHH = Databases.OpenDataSet(SQL);
                                if (dsCLQD_minDRHH.Tables[0].Rows.Count > 0)
                                {
                                    // Example: existing negative import line numbers -1 and -3
                                    // give a minimum of -3, so this row gets -4.
                                    nXLXSCLQD_DRHH = CMISproConvert.StrToFloat(dsCLQD_minDRHH.Tables[0].Rows[0][0].ToString())-1;
                                }
                                else
                                {
                                    nXLXSCLQD_DRHH = -1;

                                }

                                // Writes the new line number back so the XLXSCLQD row and the
                                // XLXSCLQDWL record inserted below share the same key.
                                SQL.Clear();
                                SQL.Add("update XLXSCLQD set XLXSCLQD_JGCZBXH=:pJGCZBXH,XLXSCLQD_DRHH=:pDRHH ");
                                SQL.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
                                SQL.ParamByName("pJGCZBXH").Value = nXLXSCLQD_JGCZBXH;
                                SQL.ParamByName("pDRHH").Value = nXLXSCLQD_DRHH;
                                SQL.ParamByName("pXLXHID").Value = sXLXHID;
                                SQL.ParamByName("pXLGGID").Value = sXLGGID;
                                SQL.ParamByName("pXLBZID").Value = sXLBZID;
                                SQL.ParamByName("pDYDJID").Value = sDYDJID;
                                Databases.ExecSQL(SQL);
                            }
                            //防止复登，保存之前，先删除倒入材料用量物料的记录
                            SQL.Clear();
                            // Removes the row's previous material record by the full four-part
                            // key, so the insert below leaves exactly one record.
                            SQL.Add("delete from XLXSCLQDWL where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID");
                            SQL.Add("   and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH");
                            SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                            SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            SQL.ParamByName("pJGCZBXH").Value = nXLXSCLQD_JGCZBXH;
                            SQL.ParamByName("pDRHH").Value = nXLXSCLQD_DRHH;
                            Databases.ExecSQL(SQL);

                            
                            SQL.Clear();
                            // The column list is generated from the template: one
                            // XLXSCLQDWL_WLID{nn} per template column, in the same row order as
                            // the values loop below. For example, "第05列" becomes
                            // XLXSCLQDWL_WLID05, so both loops must walk dsCLYLLM identically.
                            SQL.Add("insert into XLXSCLQDWL(XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH");
                            for (int i = 0; i < dsCLYLLM.Tables[0].Rows.Count; i++)
                            {
                                string sCLQDL = dsCLYLLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "");
                                SQL.Add(string.Format(",XLXSCLQDWL_WLID{0} ", sCLQDL));
                            }
                            SQL.Add(") ");
                            SQL.Add("values (:pJGCZBID,:pJGCZBBBID,:pJGCZBXH,:pDRHH");
                            for (int i = 0; i < dsCLYLLM.Tables[0].Rows.Count; i++)
                            {
                                string v = "V" + i.ToString().Trim();
                                string sBJCLID = dsCLYLLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim();
                                string sWLInfo = grdFZZTCLYL.GetValueByFieldName(v.Trim() + "_CLWL", grdFZZTCLYL.NewRows[j]).ToString().Trim();
                                // The cell holds the drop-down value; only the text before the
                                // first '|' is kept, so "W01|x" becomes "W01" and a blank cell
                                // stays blank.
                                string sWLID = sWLInfo.Trim().Equals("") ? "" : sWLInfo.Trim().Split('|')[0];
                                // Material ids are placed into the text as quoted literals with
                                // embedded single quotes doubled, not passed as parameters.
                                SQL.Add(string.Format(",'{0}' ", EscapeSqlText(sWLID)));
                            }
                            SQL.Add(") ");
                            SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                            SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            SQL.ParamByName("pJGCZBXH").Value = nXLXSCLQD_JGCZBXH;
                            SQL.ParamByName("pDRHH").Value = nXLXSCLQD_DRHH;
                            Databases.ExecSQL(SQL);
                        

                        }
                        else
                        {
                            // The row has no material chosen, so every material record joined to
                            // the matching XLXSCLQD row (same template, version, sequence and
                            // import line) is deleted.
                            SQL.Clear();
                            SQL.Add("delete from XLXSCLQDWL ");
                            SQL.Add("where exists(select 1 from XLXSCLQD ");
                            SQL.Add("              where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                            SQL.Add("                and XLXSCLQD_JGCZBID=XLXSCLQDWL_JGCZBID and XLXSCLQD_JGCZBBBID=XLXSCLQDWL_JGCZBBBID and XLXSCLQD_JGCZBXH=XLXSCLQDWL_JGCZBXH and XLXSCLQD_DRHH=XLXSCLQDWL_DRHH");
                            SQL.Add("             )");
                            SQL.ParamByName("pXLXHID").Value = sXLXHID;
                            SQL.ParamByName("pXLGGID").Value = sXLGGID;
                            SQL.ParamByName("pXLBZID").Value = sXLBZID;
                            SQL.ParamByName("pDYDJID").Value = sDYDJID;
                            Databases.ExecSQL(SQL);                           
                        }
                    }
                }           
                Databases.CommitTrans();
                if (bHaveWLID)
                    this.ShowMessage("已完成材料用量+材料物料的设置！");
                else
                    this.ShowMessage("已完成材料用量的设置！");
                // After the commit, the client script clicks the owner page's refresh button when
                // its id was passed in, then closes this dialog.
                DialogOperationScript script = new DialogOperationScript(this);
                if (!PageParam.GetRTrimString("btnRefreshCID").Equals(""))
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                script.CloseSelf();
                script.Execute();
            }
            catch (Exception ex)
            {
                // The message is shown before the rollback, so the user sees the original error
                // text.
                this.ShowMessage(ex.Message);
                Databases.RollbackTrans();
                return false;
            }

            // Reached only after a successful commit; the dialog has already been scheduled to
            // close by the script above.
            return false;
        }
        #endregion

        #region Grid_RowDataBound
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow && Tab.ActiveTabIndex == 1)
            {
            }

            base.Grid_RowDataBound(sender, e);
        }
        #endregion

        #region EntityGetQuerySQL
        /// <summary>
        /// Builds the grid query. It first adds the dynamic columns, then selects the stored rows
        /// with an empty-string placeholder for each quantity and material field, so every edit
        /// cell starts blank rather than showing stored values.
        /// </summary>
        private void EntityGetQuerySQL(SqlBuilder SQL)
        {
            string sJGCZBID = PageParam.GetRTrimString("JGCZBID");
            string sJGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");
            string sCZBJLDW = PageParam.GetRTrimString("CZBJLDW");
            string sWPID = PageParam.GetRTrimString("WPID");
            string sUSERID = PageParam.GetRTrimString("USERID");

            // Columns are added each time this runs, in the same order as the placeholder fields
            // below, so grid column "V{i}" lines up with dsCLYLLM row i.
            InitGrid(dsCLYLLM);

            // XLBZ is returned as "id|name" for display, and JLDW repeats the passed unit on every
            // row; the unit is inlined as an escaped literal.
            SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,RTRIM(XLXSCLQD_XLBZID) ||'|'|| XLBZ_XLBZLXMC as XLBZ,'" + EscapeSqlText(sCZBJLDW) + "' as JLDW ");
            for (int i = 0; i < dsCLYLLM.Tables[0].Rows.Count; i++)
            {
                string v = "V" + i.ToString().Trim();
                SQL.Add(",'' as " + v.Trim() + "");
                if (dsCLYLLM.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                {
                    SQL.Add(",'' as " + v.Trim() + "_CLWL");
                }
            }
            SQL.Add(" from XLXSCLQD ");
            // Finds the smallest XLGGB_XH per spec id, matching after '*' is replaced by '×' in
            // the stored spec. The result is used only as a sort key, so specs follow that
            // sequence within a model and standard.
            SQL.Add(" left join (select XLGGB_XLGGID as XLGGID,MIN(XLGGB_XH) as minXH from XLGGB where 1=1 GROUP BY XLGGB_XLGGID ) tmpXLGGB  ");
            SQL.Add(" \t\t\ton XLGGID = REPLACE(XLXSCLQD_XLGGID , '*','×') ");
            SQL.Add(" left join XLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID ");
            SQL.Add(" where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID=:pWPID and XLXSCLQD_WFAWAITER like :pWFAWAITER ");
            SQL.Add(" order by XLXSCLQD_XLXHID,XLXSCLQD_XLBZID,minXH,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID ");
            SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            SQL.ParamByName("pWPID").Value = sWPID;
            // The user id is wrapped in commas so that only a whole entry of the comma-separated
            // list matches; for example, user 3 does not match ",13,".
            SQL.ParamByName("pWFAWAITER").Value = "%," + sUSERID + ",%";
        }
        #endregion

        #region 公用静态方法GetJGCZBCLYLLM(string sJGCZBID, string sJGCZBBBID)
        /// <summary>
        /// Returns one row per template column that has a non-blank CLQDL label, ordered by that
        /// label. The row position becomes the V index used throughout the page. CLMC is the linked
        /// material name, or the template's own column name when no XLXSBJCL row matches.
        /// </summary>
        public static DataSet GetJGCZBCLYLLM(string sJGCZBID, string sJGCZBBBID)
        {
            TDatabase Databases = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Databases);

            SQL.Add(" select XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBLM_CLQDL, ");
            SQL.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then XLJGCZBLM_CZBLMMC else XLXSBJCL_BJCLMC end as CLMC");
            SQL.Add(" from XLJGCZBLM ");
            SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            SQL.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            SQL.Add(" order by XLJGCZBLM_CLQDL ");
            SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            return Databases.OpenDataSet(SQL);
        }
        #endregion

        #region InitGrid(DataSet dsCLYLLM)
        /// <summary>
        /// Adds five read-only text columns, then for each template row a numeric "V{i}" column
        /// with 6 decimals and width 100. For rows with BJHQ "2" it also adds a "V{i}_CLWL"
        /// drop-down whose items come from grdFZZTCLYL_GetDropDownColumnItems.
        /// </summary>
        private void InitGrid(DataSet dsCLYLLM)
        {

            AddColumn("XLXSCLQD_XLXHID", "型号", 120, true);
            AddColumn("XLXSCLQD_XLGGID", "规格", 120, true);
            AddColumn("XLBZ", "标准", 80, true);
            AddColumn("XLXSCLQD_DYDJID", "电压等级", 80, true);
            AddColumn("JLDW", "计量单位", 50, true);

            for (int i = 0; i < dsCLYLLM.Tables[0].Rows.Count; i++)
            {
                string v = "V" + i.ToString().Trim();
                AddColumn(v.Trim(), dsCLYLLM.Tables[0].Rows[i]["CLMC"].ToString().Trim(), 6, 100);
                if (dsCLYLLM.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                {
                    AddColumn(v.Trim() + "_CLWL", "材料物料", 200, "");
                }
            }
        }
        #endregion

        #region AddColumn(string sDataField, string HeadText, int Width, bool ReadOnly)
        /// <summary>
        /// Adds a plain text column, optionally read-only.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, bool ReadOnly)
        {

            gtAjaxGridViewColumn newColumn = new gtAjaxGridViewColumn();
            newColumn.HeaderText = HeadText;
            newColumn.DataField = sDataField;
            newColumn.Width = Width;
            newColumn.EditType = TEditType.Text;
            newColumn.ReadOnly = ReadOnly;
            grdFZZTCLYL.Columns.Add(newColumn);
        }

        #endregion

        #region AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        /// <summary>
        /// Adds an editable number column; the third argument sets the decimal places and the
        /// fourth sets the width.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {

            gtAjaxGridViewColumn newColumn = new gtAjaxGridViewColumn();
            newColumn.HeaderText = HeadText;
            newColumn.DataField = sDataField;
            newColumn.Width = Width;
            newColumn.EditType = TEditType.Number;
            newColumn.NumberDecimalPlace = NumberDecimalPlace;
            grdFZZTCLYL.Columns.Add(newColumn);
        }

        #endregion

        #region AddColumn(string sDataField, string HeadText, int Width, string p_SQL)
        /// <summary>
        /// Adds a drop-down column; its items are filled on demand by the GetDropDownColumnItems
        /// handler.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, string p_SQL)
        {
            gtAjaxGridViewColumn newColumn = new gtAjaxGridViewColumn();
            newColumn.HeaderText = HeadText;
            newColumn.DataField = sDataField;
            newColumn.Width = Width;
            newColumn.EditType = TEditType.DropDownList;
            grdFZZTCLYL.Columns.Add(newColumn);
        }
        #endregion

        #region grdFZZTCLYL_GetDropDownColumnItems
        /// <summary>
        /// Fills a material drop-down on demand. A field name such as "V3_CLWL" is cut at '_' to
        /// "V3", then the digits after the first character give index 3, and dsCLYLLM row 3
        /// supplies the material id. A blank first item lets the user clear the choice; with no
        /// matching materials the list stays empty.
        /// </summary>
        protected void grdFZZTCLYL_GetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {
            if (e.EventFieldName.Contains("CLWL"))
            {
                string sEvFN = e.EventFieldName;
                string sF = sEvFN.Split('_')[0].Trim();
                int n = CMISproConvert.StrToInt(sF.Substring(1));
                string sBJCLID = dsCLYLLM.Tables[0].Rows[n]["XLJGCZBLM_BJCLID"].ToString().Trim();
                TDatabase Databases = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(Databases);
                SQL.Clear();
                SQL.Add("select XLXSBJCLWL_WLID, ");
                // Display text joins name, spec and two more fields, each right-trimmed and
                // separated by two spaces, with nulls shown as blanks.
                SQL.Add("rtrim(rtrim(rtrim(rtrim(isnull(WL_MC,' '))||'  '||rtrim(isnull(WL_GG,' ')))||'  '||rtrim(isnull(WL_TZ,' ')))||'  '||rtrim(isnull(WL_CL,' '))) as Name ");
                SQL.Add("from XLXSBJCLWL ");
                SQL.Add("left join WL on WL_WLID=XLXSBJCLWL_WLID ");
                SQL.Add("left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
                SQL.Add("where XLXSBJCLWL_BJCLID=:pBJCLID ");
                SQL.Add("  and XLXSBJCL_BJHQ='2' ");
                SQL.Add("order by XLXSBJCLWL_WLID");
                SQL.ParamByName("pBJCLID").Value = sBJCLID;
                DataSet ds = Databases.OpenDataSet(SQL);
                e.DropDownItems.Clear();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    e.DropDownItems.Add(new ListItem("", ""));
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i]["Name"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJCLWL_WLID"].ToString().Trim()));
                }
            }
        }
        #endregion

        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. "a'b"
            // becomes "a''b"; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        public MasterOperation Master
        {
            get
            {
                // Exposes the master page as MasterOperation, which Page_Load stores in CurMaster;
                // any other master type fails the cast.
                return (MasterOperation)base.Master;
            }
        }
    }
}

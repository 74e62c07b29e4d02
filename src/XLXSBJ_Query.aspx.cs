/*
 * Builds a filter form for a price query: Page_Load wires the query table and entity into the base
 * page and, on first load, InitControl fills each list from DBERP lookup tables. Picking a price
 * table (cbxJGBID) reloads the product catalog list and then, on postbacks, the cbxJGCZB list,
 * which setCbxJGCZB derives from the current price table, model, spec, XLBZ and voltage level
 * entries; SetComboxItems also routes to it. QueryLogicValid requires a price table and exact
 * model matching when several comma-separated models are given. The material-code text box and the
 * material-list checkbox clear each other through their change handlers.
 */
using System;
using BraraRia.N_MODEL.Page;
using System.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public class VoltageLevelPriceQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel14;
        protected gtComboBox cbxCPMLID;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected TableCell TableCell3;
        protected gtCheckBox ExactModelCheck;
        protected gtLabel GtLabel12;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel13;
        protected gtComboBox cbxXLBZ;
        protected gtLabel GtLabel9;
        protected gtCheckedDropDownList drpDYDJID;
        protected gtLabel GtLabel17;
        protected gtCheckedDropDownList cbxJGCZB;
        protected gtLabel GtLabel15;
        protected gtComboBox cbxTJDH;
        protected gtCheckBox chkYCLQDCXWSZ;
        protected gtLabel GtLabel16;
        protected gtTextBox txtCLYLZDDH;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxCPYT;
        protected gtLabel GtLabel10;
        protected gtCheckedDropDownList drpXLTXID;
        protected gtCheckBox chkRDT;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxDTCLID;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxDYDJFL;
        protected gtLabel GtLabel5;
        protected gtTextBox txtXLJGID;
        protected gtLabel GtLabel6;
        protected gtNumTextBox txtZJMS;
        protected gtLabel GtLabel7;
        protected gtNumTextBox txtZJMZ;
        protected gtLabel GtLabel11;
        protected gtCheckedDropDownList drpKZCL;
        protected gtLabel GtLabel8;
        protected gtCheckedDropDownList drpYZZWSZ;
        protected gtLabel GtLabelYZZYSZ;
        protected gtCheckedDropDownList drpYZZYSZ;

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860017; UMName = "按型号规格电压等级标准调表价"; 
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            if (!this.IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        #region 重载函数
        protected override bool QueryLogicValid()
        {
            // An empty price table blocks the query before any other check.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            //是否精确匹配对应的多型号的 查询操作
            string s= this.txtXLXHID.Text.Trim();
            // Empty entries are dropped, so "A,B" counts as two models and forces the check, while
            // "A," counts as one and passes unchecked.
            string[] Sss = s.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (Sss.Length >= 2 && !ExactModelCheck.Checked)
            {
                ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                return false;
            }
            return base.QueryLogicValid();
        }
        #endregion

        protected override void SetComboxItems()
        {
            // Routes the base page's combo refresh to the dependent cbxJGCZB list.
            setCbxJGCZB();
        }
        /// <summary>
        /// Assigned to CurQueryEntity in Page_Load; the field initializer runs before that, so it
        /// is never null there.
        /// </summary>
        private MaterialListQuery queryentity = new MaterialListQuery();

        #region --界面相关操作

        //初始化控件
        private void InitControl()
        {

            // Runs only on the first load; every list is cleared before refilling, so the lists
            // hold only the rows of the current queries.
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");//先要连接数据库   

            //调表价
            SqlBuilder tSQL = new SqlBuilder(tDatabase);
            tSQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='1' order by XLXSJGB_JGBID");
            DataSet dataset = tDatabase.OpenDataSet(tSQL);
            cbxJGBID.ClearItems();
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string sValue = dataset.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();

                string sYxqs = dataset.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sYxqz = dataset.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sJGBMC = dataset.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty start or end dates show as "--", so an item reads "ID|start至end" plus
                // "|name" when a name exists; the value is always the bare JGBID.
                if (sYxqs.Equals("")) sYxqs = "--";
                else sYxqs = CMISproConvert.ConvertDate(sYxqs);
                if (sYxqz.Equals("")) sYxqz = "--";
                else sYxqz = CMISproConvert.ConvertDate(sYxqz);
                if (sJGBMC.Equals(""))
                {
                    cbxJGBID.Items.Add(new ListItem(sValue + "|" + sYxqs + "至" + sYxqz, sValue));
                }
                else
                {
                    cbxJGBID.Items.Add(new ListItem(sValue + "|" + sYxqs + "至" + sYxqz + "|" + sJGBMC, sValue));
                }
            }

            //电压等级种类
            tSQL.Clear();
            dataset.Clear();
            // The ID and display text come from the same column, so each voltage-level item shows
            // its own ID.
            tSQL.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ");
            dataset = tDatabase.OpenDataSet(tSQL);
            drpDYDJID.Items.Clear();
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string key = dataset.Tables[0].Rows[i]["ID"].ToString().Trim();
                string value = dataset.Tables[0].Rows[i]["Name"].ToString().Trim();
                drpDYDJID.Items.Add(new System.Web.UI.WebControls.ListItem(value, key));
            }

            //线芯形态
            tSQL.Clear();
            dataset.Clear();
            tSQL.Add("select distinct XLXHB_XLTXID from XLXHB where 1=1 order by XLXHB_XLTXID ");
            dataset = tDatabase.OpenDataSet(tSQL);
            drpXLTXID.Items.Clear();
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string key = dataset.Tables[0].Rows[i]["XLXHB_XLTXID"].ToString().Trim();
                if (!key.Equals(""))//去掉线形态为空的情况
                    drpXLTXID.Items.Add(new System.Web.UI.WebControls.ListItem(key, key));
            }
            // The core-form list items use the same string for text and value.
            drpXLTXID.ShowValue = false;

            //控制材料
            tSQL.Clear();
            dataset.Clear();
            tSQL.Add("select XLKZCLB_KZCLID,XLKZCLB_WLMC from XLKZCLB where XLKZCLB_WLID =' '  order by XLKZCLB_KZCLID ");
            dataset = tDatabase.OpenDataSet(tSQL);
            drpKZCL.Items.Clear();
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string key = dataset.Tables[0].Rows[i]["XLKZCLB_KZCLID"].ToString().Trim();
                string value = dataset.Tables[0].Rows[i]["XLKZCLB_WLMC"].ToString().Trim();
                drpKZCL.Items.Add(new System.Web.UI.WebControls.ListItem(value, key));
            }

            //样芯缘芯设置  【样芯调整影响样芯规格样线规格测算】
            tSQL.Clear();
            dataset.Clear();
            // One query result fills both drpYZZWSZ and drpYZZYSZ with identical items, skipping
            // rows with an empty ID.
            tSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS "); 
            tSQL.Add("  from XLXSTZYZ"); 
            tSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");
            tSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            dataset = tDatabase.OpenDataSet(tSQL);
            this.drpYZZWSZ.Items.Clear();
            this.drpYZZYSZ.Items.Clear();
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string key = dataset.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string value = dataset.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                if (!key.Equals(""))
                {
                    this.drpYZZWSZ.Items.Add(new ListItem(value, key));
                    this.drpYZZYSZ.Items.Add(new ListItem(value, key));
                }
            }

            //初始化产品目录
            cbxJGBID_SelectedIndexChanged(null, null);
            //产品用途
            TComboBox.SetComboBox("DBERP", this.cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", true);
            //导体材料
            TComboBox.SetComboBox("DBERP", this.cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true);
            //电压等级分类
            TComboBox.SetComboBox("DBERP", this.cbxDYDJFL , "select distinct XLDYDJB_DYDJFL as ID,XLDYDJB_DYDJFL as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID", true);
            //线路材料标志
            TComboBox.SetComboBox("DBERP", this.cbxXLBZ, " select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as Name from XLBZ where 1=1 and len(XLBZ_XLBZID)<10 order by XLBZ_DZSC,XLBZ_PX,ID ", true);
            //调价单号，全部列出
            TComboBox.SetComboBox("DBERP", this.cbxTJDH, "select distinct XLXSJGBYZZ1_TJDH AS ID,XLXSJGBYZZ1_TJDH AS MC from XLXSJGBYZZ1 where 1=1 and isnull(XLXSJGBYZZ1_TJDH,' ') <> ' ' order by XLXSJGBYZZ1_TJDH", true);
        }

        //1.调价表  
        protected void cbxJGBID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Lists distinct product catalogs reachable from the chosen price table's entries.
            // Each entry's model is mapped through XLXSBJTJXHML, preferring a mapping for the
            // entry's own voltage level (AA) and falling back to a mapping with a blank voltage
            // level (BB); entries whose catalog is blank are excluded.
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDatabase);
            tSQL.Clear();
            tSQL.Add("SELECT DISTINCT  XLXSCPML_CPMLID,XLXSCPML_CPMLMC");
            tSQL.Add(" FROM XLXSJGBYZZ1 ");
            tSQL.Add(" LEFT JOIN XLXSBJTJXHML AA ON AA.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ1_XLXHID AND AA.XLXSBJTJXHML_DYDJID = isnull( XLXSJGBYZZ1_DYDJID, ' ' )");
            tSQL.Add(" LEFT JOIN XLXSBJTJXHML BB ON BB.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ1_XLXHID AND BB.XLXSBJTJXHML_DYDJID = ' '");
            tSQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end");
            
            
            tSQL.Add(" where XLXSJGBYZZ1_JGBID=:pJGBID and ISNULL(XLXSCPML_CPMLID, ' ') <>' '");
            tSQL.Add(" ORDER BY XLXSCPML_CPMLID");
            tSQL.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
            DataSet dataset = tDatabase.OpenDataSet(tSQL);
            cbxCPMLID.ClearItems();
            // The list always starts with an empty item and a literal "空" item before the database
            // rows.
            cbxCPMLID.Items.Add(new System.Web.UI.WebControls.ListItem("", ""));
            cbxCPMLID.Items.Add(new System.Web.UI.WebControls.ListItem("空", "空"));
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string sValue = dataset.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim();
                string sText = dataset.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                if (!sValue.Equals(""))
                    cbxCPMLID.Items.Add(new System.Web.UI.WebControls.ListItem(sText, sValue));
            }
            // Changing the price table also refreshes the dependent cbxJGCZB list on postbacks.
            txtXLXHID_OnTextChanged(null, null);
        }
        /// <summary>
        /// 材料代号发生改变：有值时取消并禁用按材料清单查询的勾选，无值时恢复可用
        /// </summary>
        protected void txtCLYLZDDH_OnTextChanged(object Sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCLYLZDDH.Text.Trim()))
            {
                chkYCLQDCXWSZ.Checked = false;
                chkYCLQDCXWSZ.Enabled = false;
            }
            else
            {
                // Clearing the code only re-enables the checkbox; it does not re-check it.
                chkYCLQDCXWSZ.Enabled = true;
            }
        }
        protected void chkYCLQDCXWSZ_OnCheckedChanged(object Sender, EventArgs e)
        {
            // Checking the box empties the material code, so these two handlers keep both filters
            // from being set at once.
            if (chkYCLQDCXWSZ.Checked) this.txtCLYLZDDH.Text = "";
        }
        //3.型号
        protected void txtXLXHID_OnTextChanged(object Sender, EventArgs e)
        {
            // The cbxJGCZB list depends on model text, so it is rebuilt on each postback change.
            if (this.IsPostBack) setCbxJGCZB();
        }
        //3.规格
        protected void txtXLGGID_OnTextChanged(object Sender, EventArgs e)
        {
            if (this.IsPostBack) setCbxJGCZB();
        }
        protected void chkXLXHIDJQPP_OnCheckedChanged(object Sender, EventArgs e)
        {
            string s = this.txtXLXHID.Text.Trim();
            string[] ss = s.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // With two or more models no refresh is needed here, since setCbxJGCZB forces exact
            // matching on in that case anyway.
            if (ss.Length < 2)
            {
                txtXLXHID_OnTextChanged(null, null);
            }
        }
        /// <summary>
        /// Rebuilds cbxJGCZB from the current filters and keeps the previous selection when it
        /// still exists. The old value, in the form "JGCZBID|version", is saved before the list is
        /// cleared. The query keeps a catalog entry only if some XLXSJGBYZZ1 row of the chosen
        /// price table joins to an XLXSCLQD row with WPID 'ZZZZ' and the same JGCZB ID and version,
        /// narrowed by each non-empty filter. If no rows come back the list stays empty.
        /// </summary>
        private void setCbxJGCZB()
        {
            string sJGCZBIDSelected = this.cbxJGCZB.SelectedValue.Trim();
            int iFlagFindSelectValue = 0;
            this.cbxJGCZB.ClearItems();
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDatabase);
            tSQL.Clear();
            tSQL.Add("select distinct XLJGCZBML_JGCZBID as JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,XLJGCZBML_JGCZBBBID as JGCZBBBID ");
            tSQL.Add(" from  XLJGCZBML ");
            tSQL.Add(" where exists( ");
            tSQL.Add("  select 1 ");
            tSQL.Add("   from XLXSJGBYZZ1 ");
            tSQL.Add("   left join XLXSCLQD on XLXSCLQD_XLXHID = XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID = XLXSJGBYZZ1_XLGGID");
            tSQL.Add("                     and XLXSCLQD_XLBZID = XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID =  isnull(XLXSJGBYZZ1_DYDJID,' ')");
            tSQL.Add("  where  XLXSJGBYZZ1_JGBID=:pJGBID ");
            tSQL.Add("    and XLXSCLQD_WPID ='ZZZZ' and XLXSCLQD_JGCZBID=XLJGCZBML_JGCZBID  and XLXSCLQD_JGCZBBBID=XLJGCZBML_JGCZBBBID ");
            if (!this.txtXLXHID.Text.Trim().Equals(""))
            {
                string s = this.txtXLXHID.Text.Trim();
                string[] ss = s.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Two or more comma-separated models switch exact matching on and filter with
                // CMISproDataBase.GetWhereEqual over the whole input string.
                if (ss.Length >= 2)
                {
                    if (!ExactModelCheck.Checked)
                    {
                        ExactModelCheck.Checked = true;
                    }
                    tSQL.Add("  and " + CMISproDataBase.GetWhereEqual(" XLXSCLQD_XLXHID", s));
                }
                else
                {
                    // A single model matches exactly when the box is checked, otherwise as a
                    // substring through like '%model%'.
                    if (ExactModelCheck.Checked)
                    {
                        tSQL.Add("  and XLXSCLQD_XLXHID = :pXLXHID ");
                        tSQL.ParamByName("pXLXHID").Value = s;
                    }
                    else
                    {
                        tSQL.Add("  and XLXSCLQD_XLXHID like :pXLXHID ");
                        tSQL.ParamByName("pXLXHID").Value = "%" + s + "%";
                    }
                }
            }
            if (!this.txtXLGGID.Text.Trim().Equals(""))
            {
                string s= this.txtXLGGID.Text.Trim();
                string[] ss = s.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (ss.Length >= 2)
                {
                    // '*' is turned into '×' on both the column and the input, so typing "3*2.5"
                    // matches a stored "3×2.5" and the reverse.
                    tSQL.Add("  and " + CMISproDataBase.GetWhereEqual(" replace(XLXSCLQD_XLGGID,'*','×')", s.Replace('*', '×')));
                }
                else
                {
                    tSQL.Add("  and replace(XLXSCLQD_XLGGID,'*','×') like :pXLGGID ");
                    tSQL.ParamByName("pXLGGID").Value = "%" + (this.txtXLGGID.Text.Trim().Replace('*', '×')) + "%";
                }
            }
            if (!this.cbxXLBZ.SelectedValue.Trim().Equals(""))
            {
                tSQL.Add("  and XLXSCLQD_XLBZID = :pXLBZID");
                tSQL.ParamByName("pXLBZID").Value = this.cbxXLBZ.SelectedValue.Trim();
            }

            if (!this.drpDYDJID.SelectedValue.Trim().Equals(""))
            {
                tSQL.Add("  and XLXSCLQD_DYDJID = :pDYDJID");
                tSQL.ParamByName("pDYDJID").Value = this.drpDYDJID.SelectedValue.Trim();
            }
            tSQL.Add(" ) ");
            tSQL.Add("order by XLJGCZBML_JGCZBID");
            // pJGBID was referenced in the WHERE text added earlier; its value is set here once
            // the whole statement is built.
            tSQL.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
            DataSet dataset = tDatabase.OpenDataSet(tSQL);
            if (dataset.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                {
                    string sJGCZBBBIDtemp = dataset.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                    // Items show "ID|name|version" but carry "ID|version" as value, the same form
                    // saved before the list was cleared.
                    this.cbxJGCZB.Items.Add(new System.Web.UI.WebControls.ListItem(dataset.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + dataset.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim() + "|" + sJGCZBBBIDtemp,
                        dataset.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + sJGCZBBBIDtemp));
                    if (sJGCZBIDSelected.Equals(dataset.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + sJGCZBBBIDtemp))
                    {
                        iFlagFindSelectValue = 1;
                    }
                }
                // For example, if "A01|2" was selected and is still among the results it is
                // selected again; otherwise this method selects nothing itself.
                if (iFlagFindSelectValue == 1)
                {
                    this.cbxJGCZB.SelectedValue = sJGCZBIDSelected;
                }
            }
        }
        #endregion
    }
}

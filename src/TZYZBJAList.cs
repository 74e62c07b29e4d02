/*
 * Lists cable-model material rows that still lack a sales material list, and edits one quote
 * material record. CLYL_DR builds the lookup SQL from its filter fields; the rows are grouped per
 * effective model, spec, standard, voltage and material name. CLWLInfo is a single-record card.
 * Typing a material id fills read-only details from WL. Choosing a quote material whose name is
 * unset opens a naming dialog, refreshes the combo and clicks save again. PriceRuleModel and
 * MaterialUsageSummaryEntity only declare query fields and a table mapping.
 */
using System;
using System.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Named-query field definitions. Each call pairs a field code with its display caption. JGBID
    /// is the only one given a third argument, false.
    /// </summary>
    public class PriceRuleModel : TBaseNamedQuery
    {
        public PriceRuleModel()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("CPMLID", "产品目录");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("CPYT", "产品用途");
            AddFieldDefs("XLTXID", "产品特性");
            AddFieldDefs("RDT", "软导体");
            AddFieldDefs("DTCLID", "导体材料");
            AddFieldDefs("DYDJFL", "电压等级分类");
            AddFieldDefs("XLJGID", "芯线结构");
            AddFieldDefs("ZJMS", "主芯截面范围始");
            AddFieldDefs("ZJMZ", "主芯截面范围止");
            AddFieldDefs("YZZWSZ", "因子值未设置");
            AddFieldDefs("CZCL", "铠装材料");
            AddFieldDefs("XLGG", "线缆规格");
            AddFieldDefs("XLBZID", "线缆标准");
            AddFieldDefs("YCLQDCXWSZ", "依材料清单查询未设置记录");
            AddFieldDefs("TJDH", "调价代号");
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");
        }
    }

    #region "线缆销售报价材料物料"
    /// <summary>
    /// Maps the entity to table CPWLCLYLHZ in DBERP under Umid 100860045. It adds no members of its
    /// own.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "CPWLCLYLHZ", Umid = 100860045, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class MaterialUsageSummaryEntity : EntityManager
    {
        public MaterialUsageSummaryEntity()
        {
        }
    }
    #endregion

    #region "材料物料"

    /// <summary>
    /// Entity over XLXLB. The public string fields are filters for SetQuerySql. An empty string
    /// means "no filter", except for sPIID.
    /// </summary>
    [BraraRia.N_MODEL.Page.EntityType(Db = "DBERP", Table = "XLXLB", IsWf = false, IsWhr = false, IsAttach = false)]
    public class CLYL_DR : EntityObject
    {
        /// <summary>
        /// Required filter. When it is empty, SetQuerySql adds "1&lt;&gt;1", so the query returns
        /// no rows at all.
        /// </summary>
        public string sPIID = "";
        public string sWLID = "";
        public string sWLMC = "";
        public string sGGXH = "";
        public string sTH = "";
        public string sCZ = "";
        public string sXLXHID = "";
        public string sXLGGID = "";
        public string sXLBZID = "";
        public string sDYDJID = "";

        /// <summary>
        /// Builds the lookup SQL on top of the base builder. The effective model is
        /// XSBJXHTH_BJXLXHID when that column is neither null nor ' ', otherwise XLXLB_XLXHID. For
        /// example, with model 'A' and no replacement row the result is 'A'; with replacement 'B'
        /// it is 'B'. The same expression is repeated in the select, the not-exists check, the
        /// model filter and the group by, so a change must be made in all four places.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder sql = base.SetQuerySql();
            sql.Add("select case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID) as XLXLB_WLID,WL_MC, ");
            // Display columns: 'id|name' built with rtrim and ||, or ' ' when the id is blank.
            sql.Add(" case when isnull(WL_PIID,' ')=' ' then ' ' else rtrim(WL_PIID)||'|'||PL_MC end as WLLB, ");
            sql.Add(" case when isnull(XLXLB_XLBZID,' ')=' ' then ' ' else rtrim(XLXLB_XLBZID)||'|'||XLBZ_XLBZLXMC end as XLBZ ");
            sql.Add(" from XLXLB ");
            sql.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
            sql.Add(" left join WL on WL_WLID=XLXLB_WLID ");
            sql.Add(" left join PL on PL_PIID=WL_PIID ");
            sql.Add(" left join XLBZ on XLBZ_XLBZID=XLXLB_XLBZID ");
            sql.Add(" where 1=1 ");
            // Drops any combination that already has a row in XLXSCLQD for the same effective
            // model, spec, standard and voltage. A null voltage is compared as ' '.
            sql.Add("   and not exists(select 1 from XLXSCLQD where XLXSCLQD_XLXHID=case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end and XLXSCLQD_XLGGID=XLXLB_XLGGID and XLXSCLQD_XLBZID=XLXLB_XLBZID and XLXSCLQD_DYDJID=isnull(XLXLB_DYDJID,' '))");

            if (!sPIID.Equals(""))
            {
                // The category condition text comes from CMISproDataBase.GetWhereLead on WL_PIID.
                sql.Add(" and " + CMISproDataBase.GetWhereLead("WL_PIID", sPIID));
            }
            else
                sql.Add(" and 1<>1 ");


            if (!sWLID.Equals(""))
            {
                // The LIKE filters wrap the input in %, so they match anywhere in the field. For
                // example, sWLID "12" becomes "%12%". Model, standard and voltage use exact
                // equality instead.
                sql.Add(" and XLXLB_WLID like :pWLID ");
                sql.ParamByName("pWLID").Value = "%" + sWLID + "%";
            }

            if (!sWLMC.Equals(""))
            {
                sql.Add(" and WL_MC like :pWLMC ");
                sql.ParamByName("pWLMC").Value = "%" + sWLMC + "%";
            }

            if (!sGGXH.Equals(""))
            {
                sql.Add(" and WL_GG like :pGGXH ");
                sql.ParamByName("pGGXH").Value = "%" + sGGXH + "%";
            }
            if (!sTH.Equals(""))
            {
                sql.Add(" and WL_TZ like :pTH ");
                sql.ParamByName("pTH").Value = "%" + sTH + "%";
            }
            if (!sCZ.Equals(""))
            {
                sql.Add(" and WL_CL like :pCZ ");
                sql.ParamByName("pCZ").Value = "%" + sCZ + "%";
            }
            if (!sXLXHID.Equals(""))
            {
                sql.Add(" and case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end = :pXLXHID ");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
            }
            if (!sXLGGID.Equals(""))
            {
                sql.Add(" and XLXLB_XLGGID like :pXLGGID ");
                sql.ParamByName("pXLGGID").Value = "%" + sXLGGID + "%";
            }

            if (!sXLBZID.Equals(""))
            {
                sql.Add(" and XLXLB_XLBZID = :pXLBZID ");
                sql.ParamByName("pXLBZID").Value = sXLBZID;
            }

            if (!sDYDJID.Equals(""))
            {
                sql.Add(" and XLXLB_DYDJID = :pDYDJID ");
                sql.ParamByName("pDYDJID").Value = sDYDJID;
            }


            // Each group gives one row per material name within a model, spec, standard and
            // voltage combination. min(XLXLB_WLID) picks the smallest id as its representative,
            // and the rows are ordered by that alias.
            sql.Add(" group by case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,WL_MC,WL_PIID,PL_MC,XLBZ_XLBZLXMC ");
            sql.Add(" order by XLXLB_WLID ");
            return sql;
        }


        /// <summary>
        /// Clears both the columns and the rows of Entites before the base query runs. This way a
        /// result set shaped by an earlier query is not mixed into this one.
        /// </summary>
        public override bool Querying(SqlBuilder sql)
        {
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);
        }
    }
    #endregion

    #region "线缆销售报价材料物料"
    /// <summary>
    /// 线缆销售报价材料物料
    /// </summary>
    public class CLWLInfo : SingleCardBase
    {
        protected Table CustomButton;
        protected gtButton btnRefreshCLMC;
        protected gtLabel GtLabel9;
        protected gtTextBox txtWLID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtWLMC;
        protected gtLabel GtLabel3;
        protected gtTextBox txtWLGG;
        protected gtLabel GtLabel4;
        protected gtTextBox txtWLTZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWLCL;
        protected gtLabel GtLabel6;
        protected gtTextBox txtJLDW;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxBJCL;
        protected gtLabel GtLabel11;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime datWHSJ;
        protected HiddenField txtOLD_WLID;
        protected HiddenField txtWHRID;
        protected HiddenField txtCLMC;

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID, names, master, entity and page size are all set before InitPage, which is
            // called last. The entity field is already non-null here because field initialisers
            // run before Page_Load.
            UMID = 100860013;
            UMName = "线缆销售报价材料物料";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            InitPage();
        }

        #region "页面克隆属性"
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        private QuoteMaterial entity = new QuoteMaterial();

        #endregion

        /// <summary>
        /// The material detail boxes are filled by txtWLID_TextChanged and the maintainer fields by
        /// code. The user therefore cannot edit either.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            txtWLMC.Enabled = false;
            txtWLGG.Enabled = false;
            txtWLTZ.Enabled = false;
            txtWLCL.Enabled = false;
            txtJLDW.Enabled = false;

            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        /// <summary>
        /// Passes the key the record had before editing as OLD_XLXSBJCLWL_WLID. On first load it
        /// comes from the page parameter, and a missing parameter becomes "". On postback it comes
        /// from the hidden txtOLD_WLID. After loading, the hidden field takes the current WLID, so
        /// a WLID the user later changes still carries the stored key.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!this.IsPostBack)
            {
                //此方法根据页面传参保存记录之前的主键信息
                if (String.IsNullOrEmpty(PageParam.GetRTrimString("XLXSBJCLWL_WLID")))
                {
                    entity.Param.Add("OLD_XLXSBJCLWL_WLID", "");
                }
                else
                {
                    entity.Param.Add("OLD_XLXSBJCLWL_WLID", PageParam.GetRTrimString("XLXSBJCLWL_WLID"));
                }
            }
            else
            {
                entity.Param.Add("OLD_XLXSBJCLWL_WLID", txtOLD_WLID.Value);
            }
           
            base.LoadRecord();

            //获取最新主键信息
            this.txtOLD_WLID.Value = txtWLID.Text.Trim();
        }

        /// <summary>
        /// 新增记录时写入新记录的初始化内容，如填入默认日期、默认人员、初始状态等
        /// </summary>
        protected override void OnNewRecorder()
        {
            // New and copied records are stamped with the session user and the current time.
            // Master_BeforeSaveAction stamps them again at save.
            base.OnNewRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
   
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }


       #region "获取物料名称、规格、图号、材料"
        protected void txtWLID_TextChanged(object sender, EventArgs e)
        {
            // Looks up the material, excluding rows whose WL_TYBZ is 'Y'; a null value counts as
            // 'N'. When rows are found, the first row fills the five read-only boxes. Otherwise
            // the boxes are cleared, and that empty txtWLMC later makes DataLogicValid reject the
            // save.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Add("select WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW from WL  where WL_WLID = :pWLID and isnull(WL_TYBZ,'N')<>'Y' ");
            sql.ParamByName("pWLID").Value = txtWLID.Text.Trim();
            DataSet ds = DBERP.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtWLMC.Text = ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim();
                txtWLGG.Text = ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
                txtWLTZ.Text = ds.Tables[0].Rows[0]["WL_TZ"].ToString().Trim();
                txtWLCL.Text = ds.Tables[0].Rows[0]["WL_CL"].ToString().Trim();
                txtJLDW.Text = ds.Tables[0].Rows[0]["WL_JLDW"].ToString().Trim();
            }
            else
            {
                txtWLMC.Text = "";
                txtWLGG.Text = "";
                txtWLTZ.Text = "";
                txtWLCL.Text = "";
                txtJLDW.Text = "";
            }

        }
        #endregion
        
        #region "物料的保存、修改、删除、复制"

        /// <summary>
        /// 新增或修改时提交校验
        /// 如果返回假，页面中断提交；返回真，页面正常保存提交
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;

            if(txtWLMC.Text.Trim().Equals(""))
            {
                ShowMessage("物料不存在或已停用！");
                return false;
            }

            // Items ending in "(尚未使用)" have no BJCLMC. Only the Edit-state combo can list one,
            // because the other states filter unnamed rows out. txtCLMC is cleared first, so only
            // a value written during this dialog lets btnRefreshCLMC_Click continue. The dialog
            // receives txtCLMC's client id and the selected id. Returning false stops this save;
            // the save is retried from btnRefreshCLMC_Click.
            if (cbxBJCL.SelectedItem.Text.Trim().EndsWith("(尚未使用)"))
            {
                txtCLMC.Value = "";
                TPageParams sendItem = new TPageParams();
                sendItem.UrlPath = "CLWL_NEWInfo.aspx";
                sendItem.AddString("CLMCClientID", txtCLMC.ClientID);
                sendItem.AddString("BJCL", cbxBJCL.SelectedValue.Trim());
                this.OpenDialogClickBtn(sendItem, this.btnRefreshCLMC.ClientID.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// 保存之前的客户端方法的数据校验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
            {
                return false;
            }

            // Overwrites the maintainer name, id and time on every save, including edits.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

            return true;
        }

        /// <summary>
        /// 保存之后的客户端方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //此方法根据页面传参保存记录之前的主键信息
            this.txtOLD_WLID.Value = txtWLID.Text.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// 删除后事件
        /// </summary>
        /// <param name="db">数据库对象</param>
        /// <param name="ActionIsDone">是否执行删除的标记</param>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            // After the base delete, removes the XLXSWLHQ rows for this WLID whose XLXSWLHQ_JGBID
            // is ' '. It uses the same db object as the delete.
            base.AfterDelete(db, ref ActionIsDone);
            //删除材料物料后，删除该物料的物料行情数据
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("delete from XLXSWLHQ where 1=1 and XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=:pWLID");
            sql.ParamByName("pWLID").Value = txtWLID.Text.Trim();
            db.ExecSQL(sql);
        }
        #endregion


        #region "控件赋值"

        /// <summary>
        /// The combo items are rebuilt before base.SetComboxItems runs.
        /// </summary>
        protected override void SetComboxItems()
        {
            //客户端控件赋值
            InitControls();
            
            base.SetComboxItems();
        }

        private void InitControls()
        {
            //客户端控件赋值
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SqlBJCL = new SqlBuilder(DBERP);

            // The selected id is read before ClearItems, because clearing the items also loses the
            // selection. In Edit state it is the only id queried.
            string sBJCLID = cbxBJCL.SelectedValue.Trim();
            cbxBJCL.ClearItems();
            SqlBJCL.Clear();
            SqlBJCL.Add(" select XLXSBJCL_BJCLID, ");
            SqlBJCL.Add(" case");
            // Item text is 'id|(尚未使用)' when the name is blank, and 'id|name|Kg' otherwise.
            // DataLogicValid tests for that suffix.
            SqlBJCL.Add(" when isnull(XLXSBJCL_BJCLMC,' ')=' ' then rtrim(XLXSBJCL_BJCLID)||'|'||'(尚未使用)' else rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC)||'|'||'Kg' end ");
            SqlBJCL.Add(" from XLXSBJCL");

            if (ControlState == TControlState.Edit)
            {
                SqlBJCL.Add(" where XLXSBJCL_BJCLID = :pBJCLID ");
                SqlBJCL.ParamByName("pBJCLID").Value = sBJCLID;
            }
            else
            {
                // Outside Edit, only materials that have a name, are not stopped and have
                // XLXSBJCL_BJHQ = '2' are offered.
                SqlBJCL.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' '");

                SqlBJCL.Add(" and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                SqlBJCL.Add(" and XLXSBJCL_BJHQ = '2' ");
            }
            SqlBJCL.Add(" order by XLXSBJCL_BJCLID");
            DataSet dsBJCL = DBERP.OpenDataSet(SqlBJCL);
            // A blank first item is added ahead of the rows. Column 1 becomes the text and column
            // 0 the value.
            cbxBJCL.Items.Add(new ListItem("", ""));
            for (int i = 0; i < dsBJCL.Tables[0].Rows.Count; i++)
            {
                cbxBJCL.Items.Add(new ListItem(dsBJCL.Tables[0].Rows[i][1].ToString().Trim(), dsBJCL.Tables[0].Rows[i][0].ToString().Trim()));
            }
            cbxBJCL.ShowValue = false;
        }

        /// <summary>
        /// Proceeds only when the dialog has written a value into txtCLMC. It rebuilds the combo so
        /// the item now shows its name, redraws the form area, and then clicks the element
        /// 'ctl00_btnSaveButton' on the client. In the repeated DataLogicValid the suffix check no
        /// longer holds.
        /// </summary>
        protected void btnRefreshCLMC_Click(object sender, EventArgs e)
        {
            if (!txtCLMC.Value.Trim().Equals(""))
            {
                InitControls();
                this.FormAreaUpdate();

                DialogOperationScript script = new DialogOperationScript(this.Page);
                script.AddScript("document.getElementById('ctl00_btnSaveButton').click();");
                script.Execute();
            }
        }
        #endregion
    }
    #endregion
}

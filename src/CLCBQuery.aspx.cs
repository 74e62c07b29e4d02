/*
 * Drives a 结构尺重表 query page. Each request registers the page with the SingleQueryBase base before
 * InitPage, and the first request fills the table, model, insulation-form, grade and sort lists
 * from DBERP. Table combo values take the form "ID|BBID", and both handlers split or rebuild that
 * form. Choosing a model looks up the first matching table under the current spec, form and grade
 * filters and selects it. It then runs the table handler, which fills the version box and reorders
 * the model list so that models from the chosen table come first, marked "(*)". A query is refused
 * while no table is chosen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 尺重表查询定义
    /// </summary>
    public partial class CLCBQuery : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }

        private WireCostQuery queryentity = new WireCostQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860034;
            UMName = "查询";
            this.CurMaster = this.Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }
            this.InitPage();
        }
        #region 重载
        /// <summary>
        /// If no 结构尺重表 is chosen, this shows a message and stops the query. The base validation
        /// runs only after that check passes.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (JgczbComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("结构尺重表--不允许为空！"); return false;
            }

            return base.QueryLogicValid();
        }
        #endregion

        private void InitControl()
        {
            //结构尺重表
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // The inner query yields each distinct pair of JGCZBID and JGCZBBBID from XLXSCLQD.
            // The left join adds the name, which stays empty when XLJGCZBML has no row for that
            // id.
            sql.Add("select JGCZBID,XLJGCZBML_JGCZBMC as JGCZBMC,JGCZBBBID ");
            sql.Add("from ");
            sql.Add("( ");
            sql.Add(" select distinct XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID  as JGCZBBBID");
            sql.Add(" from XLXSCLQD where 1=1");
            sql.Add(") a left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID ");
            sql.Add("order by JGCZBID");
            DataSet ds = db.OpenDataSet(sql);
            JgczbComboBox.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                //ID|Name|BBID
                string bbid = ds.Tables[0].Rows[i]["JGCZBBBID"].ToString().Trim();
                // Text is ID|Name|BBID, but the value is ID|BBID, which is the form the handlers
                // split. Id "J1", name "A" and version "2" give text "J1|A|2" and value "J1|2". A
                // missing name gives the text "J1||2".
                JgczbComboBox.Items.Add(new ListItem(ds.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["JGCZBMC"].ToString().Trim()+"|"+bbid,
                    ds.Tables[0].Rows[i]["JGCZBID"].ToString().Trim() + "|" + bbid));
            }

            //絶縁型号
            TComboBox.SetComboBox("DBERP", ModelComboBox, "select XLXHB_XLXHID as ID,(rtrim(XLXHB_XLXHID) || case when isnull(XLXHB_TYBZ,'N') = 'N' then '' else '(已停用)' end) as Name from XLXHB " +
                " where XLXHB_XLXHID in(select distinct XLXSCLQD_XLXHID as XLXHB_XLXHID from XLXSCLQD where 1=1 and XLXSCLQD_WPID = 'ZZZZ') order by XLXHB_TYBZ,ID", true);
            //绝缘形式
            TComboBox.SetComboBox("DBERP", TypeComboBox, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);

            // The model list above shows only ids found in XLXSCLQD with WPID 'ZZZZ' and tags
            // inactive ones with "(已停用)". The grade list, by contrast, takes every distinct grade
            // id with no filter.
            TComboBox.SetComboBox("DBERP", GradeComboBox, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
            //型号+序号---------
            SortComboBox.ClearItems();
            // Each sort option uses the same string for its text and its value.
            SortComboBox.Items.Add(new ListItem("型号+序号", "型号+序号"));
            SortComboBox.Items.Add(new ListItem("尺重表内容导入行号", "尺重表内容导入行号"));
        }

        //尺重表选择
        protected void cbxJGCZB_SelectedIndexChanged(object Sender, EventArgs e)
        {
            // An empty selection leaves the version box and the model list untouched.
            if (!JgczbComboBox.SelectedValue.Trim().Equals(""))
            {
                // Part [1] of "ID|BBID" is the version. The id in part [0] is bound to pJGCZBID
                // below.
                JgczbBbidTextBox.Text=JgczbComboBox.SelectedValue.Trim().Split('|')[1];

                //保存下当前ID
                string curxhid=ModelComboBox.SelectedValue.Trim();
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("select ID,Name,PX from ");
                // PX 1 gathers models used in the selected table and version and names them with a
                // "(*)" suffix. PX 2 gathers models used in any other table or version. Sorting by
                // PX puts every PX 1 row first, and a model used in both parts comes back once in
                // each.
                sql.Add("( select 1 as PX,isnull(XLXHB_TYBZ,'N') as TYBZ,XLXHB_XLXHID as ID,(rtrim(XLXHB_XLXHID)||case when isnull(XLXHB_TYBZ,'N')='N' then '' else '(已停用)' end)||'(*)' as Name ");
                sql.Add("from XLXHB ");
                sql.Add("where XLXHB_XLXHID in(select distinct XLXSCLQD_XLXHID as XLXHB_XLXHID from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID) ");
                sql.Add("union all ");
                sql.Add("select 2 as PX,isnull(XLXHB_TYBZ,'N') as TYBZ,XLXHB_XLXHID as ID,(rtrim(XLXHB_XLXHID)||case when isnull(XLXHB_TYBZ,'N')='N' then '' else '(已停用)' end) as Name ");
                sql.Add("from XLXHB ");
                sql.Add("where XLXHB_XLXHID in(select distinct XLXSCLQD_XLXHID as XLXHB_XLXHID from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and (XLXSCLQD_JGCZBID<>:pJGCZBID or XLXSCLQD_JGCZBBBID<>:pJGCZBBBID)) ");
                sql.Add(") a ");
                sql.Add("order by PX,TYBZ,ID ");
                sql.ParamByName("pJGCZBID").Value = JgczbComboBox.SelectedValue.Trim().Split('|')[0];
                sql.ParamByName("pJGCZBBBID").Value = JgczbBbidTextBox.Text.Trim();
                DataSet ds = db.OpenDataSet(sql);
                ModelComboBox.ClearItems();
                // The blank first item lets the list show no model.
                ModelComboBox.Items.Add(new ListItem("", ""));
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                    {
                        // ListItem equality compares text and value, so a PX 2 row is skipped when
                        // its starred twin was already added. A model M1 found in both parts
                        // yields only "M1(*)".
                        if(!ModelComboBox.Items.Contains(new ListItem(ds.Tables[0].Rows[i]["Name"].ToString().Trim() + "(*)", ds.Tables[0].Rows[i]["ID"].ToString().Trim())))
                        ModelComboBox.Items.Add(new ListItem(ds.Tables[0].Rows[i]["Name"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                    else
                        ModelComboBox.Items.Add(new ListItem(ds.Tables[0].Rows[i]["Name"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
                //恢复原来的重设的列表的
                ModelComboBox.SelectedValue = curxhid;
            }
        }

        //绝缘型号
        protected void cbxXLXHID_SelectedIndexChanged(object Sender, EventArgs e)
        {
            if (IsPostBack)
            {
                if (!ModelComboBox.SelectedValue.Trim().Equals(""))
                {
                    //取对应的结构尺重表
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sql = new SqlBuilder(db);
                    sql.Add("select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID  as JGCZBBBID ");
                    sql.Add(" from XLXSCLQD");
                    sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID");
                    // The spec, form and grade boxes narrow the lookup only when they are filled.
                    // Each adds one AND clause with its own parameter.
                    if(!SpecTextBox.Text.Trim().Equals(""))
                    {
                        if (SpecTextBox.Text.Trim().Contains("*"))
                        {
                            // A spec typed with '*' also matches stored specs that use '×'. For
                            // example, "3*2.5" searches both %3*2.5% and %3×2.5%.
                            sql.Add("  and (XLXSCLQD_XLGGID like :pXLGG or XLXSCLQD_XLGGID like :pXLGG2)");
                            sql.ParamByName("pXLGG").Value = "%" + SpecTextBox.Text.Trim() + "%";
                            sql.ParamByName("pXLGG2").Value = "%" + SpecTextBox.Text.Trim().Replace("*", "×") + "%";
                        }
                        else
                        {
                            sql.Add("  and XLXSCLQD_XLGGID like :pXLGGID ");
                            sql.ParamByName("pXLGGID").Value = "%" + SpecTextBox.Text.Trim() + "%";
                        }

                    }
                    if (!TypeComboBox.SelectedValue.Trim().Equals(""))
                    {
                        sql.Add(" and XLXSCLQD_XLBZID = :pST ");
                        sql.ParamByName("pST").Value = TypeComboBox.SelectedValue.Trim();
                    }
                    if (!GradeComboBox.SelectedValue.Trim().Equals(""))
                    {
                        sql.Add(" and XLXSCLQD_DYDJID = :pDYDJ ");
                        sql.ParamByName("pDYDJ").Value = GradeComboBox.SelectedValue.Trim();
                    }
                    sql.Add(" order by XLXSCLQD_JGCZBID");
                    sql.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim();
                    DataSet ds = db.OpenDataSet(sql);
                    // When no row matches, the table selection stays as it was.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string bbid=ds.Tables[0].Rows[0]["JGCZBBBID"].ToString().Trim();
                        // Only the first row, the one with the lowest JGCZBID, is used. Its value
                        // is rebuilt in the "ID|BBID" form of the combo items.
                        JgczbComboBox.SelectedValue = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim() + "|" +
                        bbid;
                        // The handler is called directly so that the version box and the model
                        // list follow the new table, and it then restores the current model
                        // selection.
                        cbxJGCZB_SelectedIndexChanged(null, null);
                    }
                }
            }

        }


    }
}

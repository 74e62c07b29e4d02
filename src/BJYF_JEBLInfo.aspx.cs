/*
 * Edits one freight-ratio record keyed by an administrative region, which the user picks through
 * cascading province, city and county dropdowns filled from the XZQH table of the DBERP database.
 * On load, the stored region id is walked up through its parent ids to set all three levels and
 * refill the lower lists. The change handlers refill those lists when the user picks a province or
 * city. Before saving, the most specific chosen level becomes the region id, and validation
 * rejects an empty region or one that already has a row with a calculation mode other than 2. A
 * hidden field carries the region id the record was loaded or last saved with, so later loads can
 * find the record by that old id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Interface;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class BJYF_JEBLInfo : SingleCardBase
    {
        /// <summary>
        /// Handed to the base page as CurEntity; LoadRecord puts the old region id into its Param
        /// before each base load.
        /// </summary>
        private RegionFreightRatio entity = new RegionFreightRatio();

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID, the entity, the master and the page size are set before InitPage so the base
            // page has them. The region and calculation-mode lists are filled only on the first
            // request.
            this.UMID = 100860071;
            this.UMName = "线缆销售报价单运费";
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            this.PageHeight = 500;
            this.PageWidth = 700;
            if (IsPostBack == false)
            {
                this.InitControls();
            }
            this.InitPage();
        }

        //设置页面控件状态
        protected override void SetControlState()
        {
            // After the base sets its states, the calculation mode and the maintainer name and
            // time are locked. The mode comes from the page parameter on a new record, and the
            // maintainer fields are stamped in code on new, copy and save.
            base.SetControlState();
            //设置控件可用状态
            cbxYFJSFS.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        protected override void LoadRecord()
        {
            // The record to read is looked up by the old region id. On the first request it comes
            // from the XLXSBJDQYFZB_XZQHID page parameter; on postbacks it comes from the hidden
            // field that LoadRecord and Master_AfterSaveAction keep current.
            if (IsPostBack == false)
                entity.Param.Add("OLDXZQHID", this.PageParam.GetRTrimString("XLXSBJDQYFZB_XZQHID"));
            else
                entity.Param.Add("OLDXZQHID", txtOLDXZQHID.Value);
            base.LoadRecord();
            // Remember the loaded region id as the key for the next postback's load.
            txtOLDXZQHID.Value = txtXZQHID.Value.Trim();
            #region 获取行政区划信息从数据库获得
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);
            sql.Clear();
            sql.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
            sql.ParamByName("pXZQHID").Value = txtXZQHID.Value;
            DataSet dsXZQH = dbERP.OpenDataSet(sql);
            if (dsXZQH.Tables[0].Rows.Count > 0)
            {
                string cityId = "";
                string countyId = "";
                // A parent of 86, the same parent InitControls uses to list provinces, marks the
                // row as a province. The province is selected directly and city and county stay
                // empty, so cityId is still empty for the lists below.
                if (dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().Equals("86"))
                {
                    cbxKHSZDPRO.SelectedValue = dsXZQH.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                    cbxKHSZDCITY.SelectedValue = "";
                    cbxKHSZDCOUNTY.SelectedValue = "";
                }
                else if (dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().EndsWith("0000"))
                {
                    // A parent ending in 0000 is treated as a province, so the row is a city. For
                    // example, parent 320000 selects province 320000, the city becomes the row's
                    // own id, and no county is set.
                    cbxKHSZDPRO.SelectedValue = dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                    cityId = dsXZQH.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                    cbxKHSZDCOUNTY.SelectedValue = "";
                }
                else
                {
                    // Otherwise the row is a county and its parent is the city. A second lookup of
                    // that city's parent gives the province; if the city row is missing, the
                    // province selection is left unchanged.
                    cityId = dsXZQH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                    countyId = dsXZQH.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                    SqlBuilder sqlCity = new SqlBuilder(dbERP);
                    sqlCity.Clear();
                    sqlCity.Add("select XZQH_XZQHID,XZQH_FID from XZQH where XZQH_XZQHID = :pXZQHID ");
                    sqlCity.ParamByName("pXZQHID").Value = cityId;
                    DataSet dsXZQH1 = dbERP.OpenDataSet(sqlCity);
                    if (dsXZQH1.Tables[0].Rows.Count > 0)
                    {
                        cbxKHSZDPRO.SelectedValue = dsXZQH1.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                    }
                }

                // Rebuild the city list under the selected province with a leading blank item,
                // skipping rows whose city name is blank, then select cityId. This repeats what
                // cbxKHSZDPRO_OnSelectedIndexChanged does, so the loaded record shows the matching
                // choices.
                sql.Clear(); sql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                DataSet ds2 = dbERP.OpenDataSet(sql);
                cbxKHSZDCITY.ClearItems();
                cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                if (ds2.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                    {
                        if (!ds2.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCITY.Items.Add(new ListItem(ds2.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(),
                                ds2.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                }

                cbxKHSZDCITY.SelectedValue = cityId;
                // Counties are rebuilt the same way under the selected city. When cityId is empty,
                // the query runs with an empty parent id.
                sql.Clear(); sql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                DataSet ds3 = dbERP.OpenDataSet(sql);
                cbxKHSZDCOUNTY.ClearItems();
                cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                if (ds3.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                    {
                        if (!ds3.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCOUNTY.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim(),
                                ds3.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                }
                cbxKHSZDCOUNTY.SelectedValue = countyId;
            }
            #endregion
        }

        //新增记录
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record takes its calculation mode from the XLXSBJDQYFZB_YFJSFS page parameter
            // and is stamped with the current user and time.
            cbxYFJSFS.SelectedValue = this.PageParam.GetRTrimString("XLXSBJDQYFZB_YFJSFS");
            //维护人等
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        //复制记录
        protected override void OnCopyRecorder()
        {
            // Unlike OnNewRecorder, the calculation mode is not set here; only the maintainer
            // fields are restamped.
            base.OnCopyRecorder();
            //维护人等
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        //数据合法性检查
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;
            // At least one of the three levels must be chosen.
            if (cbxKHSZDPRO.SelectedValue.Trim().Equals("") && cbxKHSZDCITY.SelectedValue.Trim().Equals("") && cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("地区--不允许为空！");
                return false;
            }
            // Rejects the region if XLXSBJDQYFZB already has a row for txtXZQHID whose mode is not
            // '2', the value of the 运金比例 item in cbxYFJSFS. The check reads txtXZQHID, not the
            // dropdowns, and the id goes into the SQL text with single quotes doubled.
            var exists = CMISproDataBase.ExistsRecord("DBERP",
                            String.Format("select 1 from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID='{0}' AND XLXSBJDQYFZB_YFJSFS <> '2' ", txtXZQHID.Value.Replace("'", "''")));
            if (exists)
            {
                ShowMessage("所选地区已设置其他运费计算方式！");
                return false;
            }

            return true;
        }

        //保存之前的处理
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;
            // The maintainer fields are restamped on every save, so they show the last editor and
            // time.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            // The stored region id is the most specific level chosen: county, then city, then
            // province. A county pick stores the county id even when a city is also set, and
            // nothing chosen stores an empty string.
            if (!cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = cbxKHSZDCOUNTY.SelectedValue.Trim();
            }
            else if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = cbxKHSZDCITY.SelectedValue.Trim();
            }
            else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                txtXZQHID.Value = cbxKHSZDPRO.SelectedValue.Trim();
            }
            else
                txtXZQHID.Value = "";
            return true;
        }

        //保存之后的处理
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The saved region id becomes the old key before the base handler runs, so later loads
            // find the record under its new region.
            txtOLDXZQHID.Value = txtXZQHID.Value.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }


        /// <summary>
        /// Typed access to the page's master, which must be a MasterSingleCard or the cast throws;
        /// Page_Load passes it as CurMaster.
        /// </summary>
        public MasterSingleCard Master { get { return (MasterSingleCard)Page.Master; } }

        //改变客户所属省份，重置城市下拉列表
        protected void cbxKHSZDPRO_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only on postbacks. Both lower lists are emptied first so a county from the
            // previous province cannot stay selected.
            if (!IsPostBack)
                return;
            cbxKHSZDCITY.ClearItems();
            cbxKHSZDCOUNTY.ClearItems();
            cbxKHSZDCOUNTY.SelectedValue = "";
            if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dbERP);
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                DataSet ds = dbERP.OpenDataSet(sql);
                // A blank first item lets the user clear the city; blank city names are skipped.
                cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCITY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(),
                                ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                    // Two items means the blank one plus exactly one city, which is then selected
                    // automatically.
                    if (cbxKHSZDCITY.Items.Count == 2)
                    {
                        cbxKHSZDCITY.SelectedIndex = 1;
                    }
                }

            }
            else
            {
                // With no province chosen, both lower lists stay empty.
                cbxKHSZDCITY.SelectedValue = "";
            }
        }
        //改变客户所属城市，重置城区下拉列表
        protected void cbxKHSZDCITY_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack)
                return;
            // Only the county list is rebuilt; the province and city choices are kept.
            cbxKHSZDCOUNTY.ClearItems();
            if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dbERP);
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                DataSet ds = dbERP.OpenDataSet(sql);
                cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCOUNTY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim(),
                                ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));

                        }
                    }

                    // As with cities, a single real county is selected automatically.
                    if (cbxKHSZDCOUNTY.Items.Count == 2)
                    {
                        cbxKHSZDCOUNTY.SelectedIndex = 1;
                    }


                }

            }
            else
            {
                cbxKHSZDCOUNTY.SelectedValue = "";
            }
        }

        /// <summary>
        /// Called from Page_Load on the first request only. Provinces are the XZQH rows whose
        /// parent is 86. The calculation modes 1 to 4 are fixed items, and existing rows with '2'
        /// are the only ones DataLogicValid does not count against a region.
        /// </summary>
        private void InitControls()
        {
            //客户所属省份
            TComboBox.SetComboBox("DBERP", cbxKHSZDPRO, "select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_FID = '86' ORDER BY XZQH_XZQHID ", false);
            //运费计算方式
            cbxYFJSFS.ClearItems();
            cbxYFJSFS.Items.Add(new ListItem("运价运重", "1"));
            cbxYFJSFS.Items.Add(new ListItem("运金比例", "2"));
            cbxYFJSFS.Items.Add(new ListItem("运距运重", "3"));
            cbxYFJSFS.Items.Add(new ListItem("运距运件", "4"));
        }
    }
}
